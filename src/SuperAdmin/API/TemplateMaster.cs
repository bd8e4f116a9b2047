#region NameSpaces
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using BusinessLayer.CommonClass;
using BusinessLayer.SuperAdmin.BO;
using dal;




#endregion

namespace BusinessLayer.SuperAdmin.API
{
    /// <summary>
    /// Service for message templates. Each call sends one action to
    /// SuperAdmin.SaveUpdateGetTemplate and returns its result code and message, plus the loaded
    /// rows when the action is "get".
    /// </summary>
    public class TemplateMaster
    {
		#region Common Colleciton and Object
        private static TemplateMaster templateMaster;

        /// <summary>
        /// Lazily creates one shared instance. The null check is not locked, so two first requests
        /// at the same moment can each build their own instance.
        /// </summary>
        public static TemplateMaster _getInstance
        {
            get
            {
                if (templateMaster == null)
                {
                    templateMaster = new TemplateMaster();
                }
                return templateMaster;
            }
        }

        /// <summary>
        /// Not filled; each "get" builds its own list, and the returned response object holds its
        /// reference.
        /// </summary>
        public List<TemplateMasterList> objTemplateMasterList { get; set; }
		#endregion
        public ResponseTemplateMasterBO SaveUpdateGetTemplateMaster(TemplateMasterBO objTemplateMasterBO)
        {
            ResponseTemplateMasterBO objResponseTemplateMasterBO = new ResponseTemplateMasterBO();
            try
            {
                DataSet dataSet = new DataSet();
                DataTable dataTable = new DataTable();
                Hashtable hashData = new Hashtable();
                Hashtable hashtable = (Hashtable)HttpContext.Current.Application["Setting"];
                string key = "ConnectionString";
                CommandExecutor commandExecutor = new CommandExecutor((string)hashtable[key]);
                DataSet dataSet2 = new DataSet();
                string[] array = new string[1]
                {
                "Student Master"
                };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@Action", DbType.String, objTemplateMasterBO.Action);
                string empty = string.Empty;
                string text = "";
                int num = 0;
                int num2 = 0;
                // Every branch walks the whole templateMasterList and keeps only the last item's
                // values. With three items, only the third one is sent. With an empty list, the
                // name is empty, the ids are 0 and the status is inactive.
                if (objTemplateMasterBO.Action.ToLower() == "save")
                {
                    foreach (TemplateMasterList templateMasterList in objTemplateMasterBO.templateMasterList)
                    {
                        empty = templateMasterList.TemplateName;
                        num = templateMasterList.BranchId;
                        text = templateMasterList.IsActive;
                    }
                    // A null id on save lets the procedure assign the new key.
                    spParameters.Add("@TemplateMasterId", DbType.Int32, DBNull.Value);
                    spParameters.Add("@TemplateName", DbType.String, empty);
                    spParameters.Add("@BranchId", DbType.Int32, num);
                    // Any status text other than "active", in any letter case, is stored as 0. For
                    // example, "Active" gives 1 and "Inactive" gives 0.
                    if (text.ToLower() == "active")
                    {
                        spParameters.Add("@IsActive", DbType.Int32, 1);
                    }
                    else
                    {
                        spParameters.Add("@IsActive", DbType.Int32, 0);
                    }
                }
                else if (objTemplateMasterBO.Action.ToLower() == "update")
                {
                    foreach (TemplateMasterList templateMasterList2 in objTemplateMasterBO.templateMasterList)
                    {
                        empty = templateMasterList2.TemplateName;
                        num = templateMasterList2.BranchId;
                        text = templateMasterList2.IsActive;
                        num2 = templateMasterList2.TemplateMasterId;
                    }
                    spParameters.Add("@TemplateMasterId", DbType.Int32, num2);
                    spParameters.Add("@TemplateName", DbType.String, empty);
                    spParameters.Add("@BranchId", DbType.Int32, num);
                    if (text.ToLower() == "active")
                    {
                        spParameters.Add("@IsActive", DbType.Int32, 1);
                    }
                    else
                    {
                        spParameters.Add("@IsActive", DbType.Int32, 0);
                    }
                }
                else if (objTemplateMasterBO.Action.ToLower() == "get")
                {
                    foreach (TemplateMasterList templateMasterList3 in objTemplateMasterBO.templateMasterList)
                    {
                        num = templateMasterList3.BranchId;
                    }
                    spParameters.Add("@TemplateMasterId", DbType.Int32, DBNull.Value);
                    spParameters.Add("@TemplateName", DbType.String, DBNull.Value);
                    spParameters.Add("@BranchId", DbType.Int32, num);
                    spParameters.Add("@IsActive", DbType.Int32, DBNull.Value);
                }
                else if (objTemplateMasterBO.Action.ToLower() == "changestatus")
                {
                    foreach (TemplateMasterList templateMasterList4 in objTemplateMasterBO.templateMasterList)
                    {
                        num2 = templateMasterList4.TemplateMasterId;
                        num = templateMasterList4.BranchId;
                        text = templateMasterList4.IsActive;
                    }
                    spParameters.Add("@TemplateMasterId", DbType.Int32, num2);
                    spParameters.Add("@TemplateName", DbType.String, DBNull.Value);
                    spParameters.Add("@BranchId", DbType.Int32, num);
                    // Unlike save and update, this comparison is case-sensitive. "active" in
                    // lowercase is sent as 0 here.
                    if (text == "Active")
                    {
                        spParameters.Add("@IsActive", DbType.Int32, 1);
                    }
                    else
                    {
                        spParameters.Add("@IsActive", DbType.Int32, 0);
                    }
                }
                // The output parameters must be registered before execution so they can be read
                // back afterwards.
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SuperAdmin.SaveUpdateGetTemplate", dataSet, array, spParameters);
                // Rcode and Rmessage are read as text. A null output becomes an empty string
                // through Convert.ToString.
                string text2 = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string text3 = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                
                if (objTemplateMasterBO.Action.ToLower() == "get")
                {
                    List<TemplateMasterList> objTemplateMasterList = new List<TemplateMasterList>();
                    if (dataSet != null)
                    {
                        // This assumes the procedure always returns at least one table. If it
                        // returns none, Tables[0] throws and the catch reports the error.
                        if (dataSet.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in dataSet.Tables[0].Rows)
                            {
                                objTemplateMasterList.Add(new TemplateMasterList
                                {
                                    TemplateMasterId = Convert.ToInt32(row["TemplateMasterId"]),
                                    TemplateName = Convert.ToString(row["TemplateName"]),
                                    IsActive = Convert.ToString(row["IsActive"]),
                                    BranchId = Convert.ToInt32(row["BranchId"]),
                                    SchoolId = Convert.ToInt32(row["SchoolId"]),
                                    SchoolName = Convert.ToString(row["SchoolName"]),
                                    BranchName = Convert.ToString(row["BranchName"])
                                });
                            }
                            // The rows are wrapped in a one-element list of TemplateMasterBO to
                            // match the response shape.
                            List<TemplateMasterBO> list = new List<TemplateMasterBO>();
                            list.Add(new TemplateMasterBO
                            {
                                templateMasterList = objTemplateMasterList
                            });
                            objResponseTemplateMasterBO.responseCode = text2;
                            objResponseTemplateMasterBO.responseMessage = text3;
                            objResponseTemplateMasterBO.RecordCount = dataSet.Tables[0].Rows.Count;
                            objResponseTemplateMasterBO.responseObject = list;
                        }
                        else
                        {
                            // Here the procedure's own code and message are replaced by a fixed
                            // "0" and a fixed text.
                            objResponseTemplateMasterBO.responseMessage = "Record not exist in database";
                            objResponseTemplateMasterBO.RecordCount = 0;
                            objResponseTemplateMasterBO.responseCode = "0";
                        }
                    }
                }
                else
                {
                    // Non-get actions return only the code and message. RecordCount and
                    // responseObject stay at their defaults.
                    objResponseTemplateMasterBO.responseCode = text2;
                    objResponseTemplateMasterBO.responseMessage = text3;
                }
            }
            catch (Exception ex)
            {
                // Only the exception message reaches the caller. The stack trace object built here
                // is not used.
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
                objResponseTemplateMasterBO.responseCode = "0";
                objResponseTemplateMasterBO.responseMessage = ex.Message;
            }
            return objResponseTemplateMasterBO;
        }
    }

}
