/*
 * Reads and writes greeting referral codes through two SQL Server stored procedures and wraps each
 * outcome in a ResponseGreetingReferralCodeBO. A caller takes the shared instance from
 * _getInstance and calls one of two methods. GetGreetingReferralCode forwards six input fields
 * unchanged to [Greeting].[GreetingsTbReffer]. GetGreetingReferralCode_V1 first picks which fields
 * to send from the Action text, then calls [Greeting].[GreetingsTbReffer_V1]. Both build a new
 * executor from the application's "Setting" table, fill a DataSet, read the @Rcode and @Rmessage
 * outputs, and turn each row of the first table into a GreetingReferralCodeBO. Any exception
 * inside either method ends as responseCode "0" with the exception message.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.API
{
    public class GreetingReferralCode
    {
        private static GreetingReferralCode greetingReferralCode;
        /// <summary>
        /// The instance is created on the first read and the same object is returned on every later
        /// read. Both methods keep their working data in locals, so sharing the instance passes
        /// nothing from one call to the next.
        /// </summary>
        public static GreetingReferralCode _getInstance
        {
            get
            {
                if (greetingReferralCode == null)
                {
                    greetingReferralCode = new GreetingReferralCode();
                }
                return greetingReferralCode;
            }
        }

        public List<BO.GreetingReferralCodeBO> objGreetingReferralCodeBOList { get; set; }

        public List<BO.GreetingReferralCodeBO> objGreetingReferralCodeImagesList { get; set; }

        /// <summary>
        /// All six inputs go to the procedure whatever Action holds: Action, SchoolId,
        /// RefferBranchId, RefferId, RefferCode and HashTag. Unlike GetGreetingReferralCode_V1, it
        /// sends no IsActive, CreatedBy or IP address, and it maps only five columns from each row.
        /// </summary>
        public BO.ResponseGreetingReferralCodeBO GetGreetingReferralCode(BO.GreetingReferralCodeBO objGreetingReferralCodeBO)
        {
            BO.ResponseGreetingReferralCodeBO objResponseGreetingReferralCodeBO = new BO.ResponseGreetingReferralCodeBO();
            try
            {
                System.Collections.Hashtable hshOutput = new System.Collections.Hashtable();
                // The connection string comes from the "ConnectionString" key of the Hashtable
                // stored in Application["Setting"], so this needs a live HttpContext.Current. If
                // the context or the setting is missing, the exception thrown here is caught below
                // and the caller gets code "0".
                dal.CommandExecutor cmdExecuter = new dal.CommandExecutor(((System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                System.Data.DataSet dsTemp = new System.Data.DataSet();

                // This name is given to the first result table. The mapping below reads that table
                // by index 0, not by this name.
                string[] tableNames = { "tblGreetingReferralCode" };
                dal.SpParameters sp = new dal.SpParameters(dal.RdbmsType.SqlServer);
                sp.Add("@Action", System.Data.DbType.String, objGreetingReferralCodeBO.Action, System.Data.ParameterDirection.Input);
                sp.Add("@SchoolId", System.Data.DbType.Int32, objGreetingReferralCodeBO.SchoolId, System.Data.ParameterDirection.Input);
                sp.Add("@RefferBranchId", System.Data.DbType.Int32, objGreetingReferralCodeBO.RefferBranchId, System.Data.ParameterDirection.Input);
                sp.Add("@RefferId", System.Data.DbType.Int32, objGreetingReferralCodeBO.RefferId, System.Data.ParameterDirection.Input);
                sp.Add("@RefferCode", System.Data.DbType.String, objGreetingReferralCodeBO.RefferCode, System.Data.ParameterDirection.Input);
                sp.Add("@HashTag", System.Data.DbType.String, objGreetingReferralCodeBO.HashTag, System.Data.ParameterDirection.Input);
                // These two outputs carry the procedure's status. The 0 and "" are only initial
                // values, and they are read back only after the procedure has run.
                sp.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                sp.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);

                cmdExecuter.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "[Greeting].[GreetingsTbReffer]", dsTemp, tableNames, sp);

                // Convert.ToString turns both null and DBNull into an empty string. So if the
                // procedure never sets @Rcode, rcode is "" rather than "0".
                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                #region datatable to model convert
                // The list is rebuilt on every call, local to the call, not kept on the shared
                // instance. The response itself carries its reference to it.
                List<BO.GreetingReferralCodeBO> objGreetingReferralCodeBOList = new List<BO.GreetingReferralCodeBO>();
                if (dsTemp != null)
                {
                    // If the procedure returns no result set, indexing Tables[0] throws and the
                    // catch handles it. With a table but no rows, the else branch runs and
                    // responseObject is not assigned.
                    if (dsTemp.Tables[0].Rows.Count > 0)
                    {
                        foreach (System.Data.DataRow dr in dsTemp.Tables[0].Rows)
                        {
                            // Convert.ToInt32 throws on a DBNull value, so one null id in any row
                            // fails the whole call with code "0". A missing column throws in the
                            // same way. Convert.ToString turns a DBNull RefferCode or HashTag into
                            // "".
                            objGreetingReferralCodeBOList.Add(new BO.GreetingReferralCodeBO
                            {
                                RefferId = Convert.ToInt32(dr["RefferId"]),
                                SchoolId = Convert.ToInt32(dr["SchoolId"]),
                                RefferBranchId = Convert.ToInt32(dr["RefferBranchId"]),
                                RefferCode = Convert.ToString(dr["RefferCode"]),
                                HashTag = Convert.ToString(dr["HashTag"])
                            });
                        }
                        objResponseGreetingReferralCodeBO.responseObject = objGreetingReferralCodeBOList;
                        objResponseGreetingReferralCodeBO.responseCode = rcode;
                        // RecordCount matches the list length: three rows give a three-item list
                        // and RecordCount 3.
                        objResponseGreetingReferralCodeBO.RecordCount = dsTemp.Tables[0].Rows.Count;
                        objResponseGreetingReferralCodeBO.responseMessage = rmessage;
                    }
                    else
                    {
                        // When no rows come back, the procedure's own code and message still reach
                        // the caller. A save or delete that returns nothing is reported by these
                        // values alone.
                        objResponseGreetingReferralCodeBO.responseCode = rcode;
                        objResponseGreetingReferralCodeBO.responseMessage = rmessage;
                        objResponseGreetingReferralCodeBO.RecordCount = 0;
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // The exception text goes to the caller and no rows are returned. The same applies
                // when the failure comes from reading settings, running the procedure or
                // converting a row.
                objResponseGreetingReferralCodeBO.responseCode = "0";
                objResponseGreetingReferralCodeBO.RecordCount = 0;
                objResponseGreetingReferralCodeBO.responseMessage = ex.Message;
            }
            return objResponseGreetingReferralCodeBO;
        }

        #region
        /// <summary>
        /// Sends one fixed set of eight named input parameters for every Action. Only their values
        /// change: fields an action does not use go as DBNull. Action is matched case-insensitively
        /// against save, update, delete, get and getbyuser, and any other text sends every field as
        /// DBNull. It then adds the caller's IP address.
        /// </summary>
        public BO.ResponseGreetingReferralCodeBO GetGreetingReferralCode_V1(BO.GreetingReferralCodeBO objGreetingReferralCodeBO)
        {
            BO.ResponseGreetingReferralCodeBO objResponseGreetingReferralCodeBO = new BO.ResponseGreetingReferralCodeBO();
            try
            {
                System.Collections.Hashtable hshOutput = new System.Collections.Hashtable();
                dal.CommandExecutor cmdExecuter = new dal.CommandExecutor(((System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                System.Data.DataSet dsTemp = new System.Data.DataSet();

                string[] tableNames = { "tblGreetingReferralCode" };
                dal.SpParameters sp = new dal.SpParameters(dal.RdbmsType.SqlServer);
                sp.Add("@Action", System.Data.DbType.String, objGreetingReferralCodeBO.Action, System.Data.ParameterDirection.Input);

                // ToLower makes the match case-insensitive, so "Save" and "SAVE" both take this
                // branch. A null Action throws a NullReferenceException here, which the catch
                // turns into code "0".
                if (objGreetingReferralCodeBO.Action.ToLower() == "save" || objGreetingReferralCodeBO.Action.ToLower() == "update")
                {
                    // A save sends RefferId as DBNull, while an update sends the caller's
                    // RefferId. All other fields in this branch are the same for both actions.
                    if (objGreetingReferralCodeBO.Action.ToLower() == "save")
                    {
                        sp.Add("@RefferId", System.Data.DbType.Int32, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    }
                    else {
                        sp.Add("@RefferId", System.Data.DbType.Int32, objGreetingReferralCodeBO.RefferId, System.Data.ParameterDirection.Input);
                    }
                    sp.Add("@RefferBranchId", System.Data.DbType.Int32, objGreetingReferralCodeBO.RefferBranchId, System.Data.ParameterDirection.Input);
                    sp.Add("@SchoolId", System.Data.DbType.Int32, objGreetingReferralCodeBO.SchoolId, System.Data.ParameterDirection.Input);
                    sp.Add("@RefferCode", System.Data.DbType.String, objGreetingReferralCodeBO.RefferCode, System.Data.ParameterDirection.Input);
                    sp.Add("@HashTag", System.Data.DbType.String, objGreetingReferralCodeBO.HashTag, System.Data.ParameterDirection.Input);
                    sp.Add("@IsActive", System.Data.DbType.Int32, objGreetingReferralCodeBO.IsActive, System.Data.ParameterDirection.Input);
                    sp.Add("@CreatedBy", System.Data.DbType.String, objGreetingReferralCodeBO.CreatedBy, System.Data.ParameterDirection.Input);
                    // CreatedOn is DBNull in every branch, so no date is ever supplied from here.
                    sp.Add("@CreatedOn", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                }
                else if (objGreetingReferralCodeBO.Action.ToLower() == "delete")
                {
                    // A delete sends the id, branch and IsActive values and leaves every
                    // descriptive field as DBNull.
                    sp.Add("@RefferId", System.Data.DbType.Int32, objGreetingReferralCodeBO.RefferId, System.Data.ParameterDirection.Input);
                    sp.Add("@RefferBranchId", System.Data.DbType.Int32, objGreetingReferralCodeBO.RefferBranchId, System.Data.ParameterDirection.Input);
                    sp.Add("@SchoolId", System.Data.DbType.Int32, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@RefferCode", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@HashTag", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@IsActive", System.Data.DbType.Int32, objGreetingReferralCodeBO.IsActive, System.Data.ParameterDirection.Input);
                    sp.Add("@CreatedBy", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@CreatedOn", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                }
                else if (objGreetingReferralCodeBO.Action.ToLower() == "get")
                {
                    // A "get" filters only by RefferBranchId. "getbyuser" below adds CreatedBy to
                    // that filter.
                    sp.Add("@RefferId", System.Data.DbType.Int32, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@RefferBranchId", System.Data.DbType.Int32, objGreetingReferralCodeBO.RefferBranchId, System.Data.ParameterDirection.Input);
                    sp.Add("@SchoolId", System.Data.DbType.Int32, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@RefferCode", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@HashTag", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@IsActive", System.Data.DbType.Int32, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@CreatedBy", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@CreatedOn", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                }
                else if (objGreetingReferralCodeBO.Action.ToLower() == "getbyuser")
                {
                    sp.Add("@RefferId", System.Data.DbType.Int32, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@RefferBranchId", System.Data.DbType.Int32, objGreetingReferralCodeBO.RefferBranchId, System.Data.ParameterDirection.Input);
                    sp.Add("@SchoolId", System.Data.DbType.Int32, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@RefferCode", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@HashTag", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@IsActive", System.Data.DbType.Int32, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@CreatedBy", System.Data.DbType.String, objGreetingReferralCodeBO.CreatedBy, System.Data.ParameterDirection.Input);
                    sp.Add("@CreatedOn", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                }
                else
                {
                    // Any other Action sends all eight fields as DBNull. The order differs from
                    // the other branches, but the names are the same.
                    sp.Add("@SchoolId", System.Data.DbType.Int32, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@RefferBranchId", System.Data.DbType.Int32, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@RefferId", System.Data.DbType.Int32, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@RefferCode", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@HashTag", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@IsActive", System.Data.DbType.Int32, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@CreatedBy", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@CreatedOn", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                }
                // The IP address is added after the branch, so every Action sends it.
                sp.Add("@IpAddress", System.Data.DbType.String, CommonClass.CommonMethods.GetIPAddress(), System.Data.ParameterDirection.Input);
                sp.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                sp.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);

                cmdExecuter.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "[Greeting].[GreetingsTbReffer_V1]", dsTemp, tableNames, sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                #region datatable to model convert
                List<BO.GreetingReferralCodeBO> objGreetingReferralCodeBOList = new List<BO.GreetingReferralCodeBO>();
                if (dsTemp != null)
                {
                    if (dsTemp.Tables[0].Rows.Count > 0)
                    {
                        foreach (System.Data.DataRow dr in dsTemp.Tables[0].Rows)
                        {
                            // Compared with GetGreetingReferralCode, this mapping also reads
                            // BranchName, IsActive and the created and updated audit columns, with
                            // the dates kept as strings. A result set without any one of these
                            // columns throws and ends in code "0". A DBNull IsActive does the
                            // same.
                            objGreetingReferralCodeBOList.Add(new BO.GreetingReferralCodeBO
                            {
                                RefferId = Convert.ToInt32(dr["RefferId"]),
                                SchoolId = Convert.ToInt32(dr["SchoolId"]),
                                RefferBranchId = Convert.ToInt32(dr["RefferBranchId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                RefferCode = Convert.ToString(dr["RefferCode"]),
                                HashTag = Convert.ToString(dr["HashTag"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                CreatedBy = Convert.ToString(dr["CreatedBy"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"]),
                                UpdatedBy = Convert.ToString(dr["UpdatedBy"]),
                                UpdatedOn = Convert.ToString(dr["UpdatedOn"]),
                            });
                        }
                        objResponseGreetingReferralCodeBO.responseObject = objGreetingReferralCodeBOList;
                        objResponseGreetingReferralCodeBO.responseCode = rcode;
                        objResponseGreetingReferralCodeBO.RecordCount = dsTemp.Tables[0].Rows.Count;
                        objResponseGreetingReferralCodeBO.responseMessage = rmessage;

                    }
                    else
                    {
                        objResponseGreetingReferralCodeBO.responseCode = rcode;
                        objResponseGreetingReferralCodeBO.responseMessage = rmessage;
                        objResponseGreetingReferralCodeBO.RecordCount = 0;
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                objResponseGreetingReferralCodeBO.responseCode = "0";
                objResponseGreetingReferralCodeBO.RecordCount = 0;
                objResponseGreetingReferralCodeBO.responseMessage = ex.Message;
            }
            return objResponseGreetingReferralCodeBO;
        }
        #endregion
    }
}
