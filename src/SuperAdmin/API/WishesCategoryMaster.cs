#region NameSpaces
using BusinessLayer.SuperAdmin.BO;
using dal;
using BusinessLayer.CommonClass;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Data;
#endregion

namespace BusinessLayer.SuperAdmin.API
{
    /// <summary>
    /// Service for greeting categories per branch, routed through
    /// examptc.AddUpdateGetWishesCategory.
    /// </summary>
    public class WishesCategoryMaster
    {
        #region commonobjectsandcollections
        private static WishesCategoryMaster wishesCategoryMaster;

        public static WishesCategoryMaster _getInstance
        {
            get
            {
                if (wishesCategoryMaster == null)
                {
                    wishesCategoryMaster = new WishesCategoryMaster();
                }
                return wishesCategoryMaster;
            }
        }
        public List<WishesCategoryMasterBO> objWishesCategoryMasterBOList { get; set; }
        #endregion

        #region AddUpdateGetWishesCategoryMaster
        public ResponseWishesCategoryMasterBO AddUpdateGetWishesCategoryMaster(WishesCategoryMasterBO objWishesCategoryMasterBO)
        {
            ResponseWishesCategoryMasterBO objResponseWishesCategoryMasterBO = new ResponseWishesCategoryMasterBO();
            try
            {
                Hashtable hashtable = (Hashtable)HttpContext.Current.Application["Setting"];
                string key = "ConnectionString";
                CommandExecutor commandExecutor = new CommandExecutor((string)hashtable[key]);
                DataSet dataSet = new DataSet();
                string[] array = new string[1]
                {
                "Category Image"
                };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@Action", DbType.String, objWishesCategoryMasterBO.Action);
                // Save passes IsActive through as given and sends a null CategoryId so the
                // procedure assigns the key.
                if (objWishesCategoryMasterBO.Action.ToLower() == "save")
                {
                    spParameters.Add("@BranchId", DbType.Int32, objWishesCategoryMasterBO.BranchId);
                    spParameters.Add("@SchoolId", DbType.Int32, objWishesCategoryMasterBO.SchoolId);
                    spParameters.Add("@GroupId", DbType.Int32, objWishesCategoryMasterBO.GroupId);
                    spParameters.Add("@CategoryId", DbType.Int32, DBNull.Value);
                    spParameters.Add("@CategoryName", DbType.String, objWishesCategoryMasterBO.CategoryName);
                    spParameters.Add("@IsActive", DbType.Int32, objWishesCategoryMasterBO.IsActive);
                    spParameters.Add("@CreatedBy", DbType.Int32, objWishesCategoryMasterBO.CreatedBy);
                    spParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress());
                }
                else if (objWishesCategoryMasterBO.Action.ToLower() == "get")
                {
                    spParameters.Add("@BranchId", DbType.Int32, objWishesCategoryMasterBO.BranchId);
                    spParameters.Add("@SchoolId", DbType.Int32, objWishesCategoryMasterBO.SchoolId);
                    spParameters.Add("@GroupId", DbType.Int32, objWishesCategoryMasterBO.GroupId);
                    spParameters.Add("@CategoryId", DbType.Int32, DBNull.Value);
                    spParameters.Add("@CategoryName", DbType.String, DBNull.Value);
                    spParameters.Add("@IsActive", DbType.Int32, DBNull.Value);
                    spParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value);
                    spParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress());
                }
                else if (objWishesCategoryMasterBO.Action.ToLower() == "update")
                {
                    spParameters.Add("@BranchId", DbType.Int32, objWishesCategoryMasterBO.BranchId);
                    spParameters.Add("@SchoolId", DbType.Int32, objWishesCategoryMasterBO.SchoolId);
                    spParameters.Add("@GroupId", DbType.Int32, objWishesCategoryMasterBO.GroupId);
                    spParameters.Add("@CategoryId", DbType.Int32, objWishesCategoryMasterBO.CategoryId);
                    spParameters.Add("@CategoryName", DbType.String, objWishesCategoryMasterBO.CategoryName);
                    // Update leaves IsActive null, so the status is changed only through
                    // changestatus.
                    spParameters.Add("@IsActive", DbType.Int32, DBNull.Value);
                    spParameters.Add("@CreatedBy", DbType.Int32, objWishesCategoryMasterBO.CreatedBy);
                    spParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress());
                }
                else if (objWishesCategoryMasterBO.Action.ToLower() == "changestatus")
                {
                    spParameters.Add("@BranchId", DbType.Int32, objWishesCategoryMasterBO.BranchId);
                    spParameters.Add("@SchoolId", DbType.Int32, objWishesCategoryMasterBO.SchoolId);
                    spParameters.Add("@GroupId", DbType.Int32, objWishesCategoryMasterBO.GroupId);
                    spParameters.Add("@CategoryId", DbType.Int32, objWishesCategoryMasterBO.CategoryId);
                    spParameters.Add("@CategoryName", DbType.String, DBNull.Value);
                    // Changestatus sends only the ids and the new IsActive. CreatedBy is null
                    // here.
                    spParameters.Add("@IsActive", DbType.Int32, objWishesCategoryMasterBO.IsActive);
                    spParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value);
                    spParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress());
                }
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[examptc].[AddUpdateGetWishesCategory]", dataSet, array, spParameters);
                string text = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string text2 = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));                
                // The list is rebuilt after every action, so write actions also return any rows
                // the procedure selects.
                List<WishesCategoryMasterBO> objWishesCategoryMasterBOList = new List<WishesCategoryMasterBO>();
                if (dataSet != null)
                {
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in dataSet.Tables[0].Rows)
                        {
                            // TotalMember is read as text. Integer columns that come back as
                            // DBNull throw and fail the whole call.
                            objWishesCategoryMasterBOList.Add(new WishesCategoryMasterBO
                            {
                                BranchId = Convert.ToInt32(row["BranchId"]),
                                SchoolId = Convert.ToInt32(row["SchoolId"]),
                                GroupId = Convert.ToInt32(row["GroupId"]),
                                GroupName = Convert.ToString(row["GroupName"]),
                                CategoryId = Convert.ToInt32(row["CategoryId"]),
                                CategoryName = Convert.ToString(row["CategoryName"]),
                                FrameImage = Convert.ToString(row["FrameImage"]),
                                TotalMember = Convert.ToString(row["TotalMember"]),
                                IsActive = Convert.ToInt32(row["IsActive"]),
                                CreatedOn = Convert.ToString(row["CreatedOn"])
                            });
                        }
                        objResponseWishesCategoryMasterBO.responseObject = objWishesCategoryMasterBOList;
                        objResponseWishesCategoryMasterBO.responseCode = text;
                        objResponseWishesCategoryMasterBO.RecordCount = dataSet.Tables[0].Rows.Count;
                        objResponseWishesCategoryMasterBO.responseMessage = text2;
                    }
                    else
                    {
                        objResponseWishesCategoryMasterBO.responseCode = text;
                        objResponseWishesCategoryMasterBO.responseMessage = text2;
                        objResponseWishesCategoryMasterBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                objResponseWishesCategoryMasterBO.responseCode = "0";
                objResponseWishesCategoryMasterBO.RecordCount = 0;
                objResponseWishesCategoryMasterBO.responseMessage = ex.Message;
            }
            return objResponseWishesCategoryMasterBO;
        }
        #endregion
    }
}
