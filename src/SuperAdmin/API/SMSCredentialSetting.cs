/*
 * Saves, updates, switches the status of, or lists SMS credential records through one stored
 * procedure, SuperAdmin.prSaveUpdateGetSMSAPICredential. The request's Action decides which input
 * parameters are filled. The connection string comes from the application-wide "Setting"
 * hashtable, so HttpContext.Current must be available when SaveUpdateGetSMSSetting runs. After the
 * call, the procedure's @Rcode and @Rmessage outputs and the rows of its first result table are
 * copied into a ResponseSMSCredentialSettingBO. Any exception, including a missing setting or an
 * unconvertible column value, is caught and returned as response code "0" with the exception
 * message.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.SuperAdmin.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;

namespace BusinessLayer.SuperAdmin.API

{
    /// <summary>
    /// Reached through the _getInstance property. The method works only with its argument and
    /// locals, so the shared instance carries nothing from one call to the next.
    /// </summary>
    public class SMSCredentialSetting
    {
        private static SMSCredentialSetting sMSCredentialSetting;
        /// <summary>
        /// Built on the first read and reused afterwards for as long as the static field lives.
        /// </summary>
        public static SMSCredentialSetting _getInstance
        {
            get
            {
                if (sMSCredentialSetting == null)
                {
                    sMSCredentialSetting = new SMSCredentialSetting();
                }
                return sMSCredentialSetting;

            }
        }
        /// <summary>
        /// Not set by SaveUpdateGetSMSSetting. The method's local list of the same name shadows
        /// this property, so results are found only in the returned response.
        /// </summary>
        public List<SMSCredentialSettingList> objSMSCredentialSettingList { get; set; }

        public ResponseSMSCredentialSettingBO SaveUpdateGetSMSSetting(SMSCredentialSettingBO objSMSCredentialSettingBO)
        {
            ResponseSMSCredentialSettingBO objResponseSMSCredentialSettingBO = new ResponseSMSCredentialSettingBO();

            try
            {
                DataSet ds = new DataSet();
                Hashtable HtKey = new Hashtable();
                // If the "Setting" entry is absent, the indexer on the next line throws, and the
                // catch reports it.
                HtKey = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExecutor = new CommandExecutor(HtKey["ConnectionString"].ToString(), true);
                DataSet dsSMSCredential = new DataSet();
                String[] strTableName = { "Student Master" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objSMSCredentialSettingBO.Action, ParameterDirection.Input);
                // Sent for every action, reads included, and taken from the current request by
                // CommonMethods.GetIPAddress.
                objSpParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // These defaults are used when the credential list is empty: the strings stay "",
                // the ids stay 0, and the empty IsActive maps to 0 below.
                string tokenkey = "";
                string senderid = "";
                string username = "";
                string password = "";
                string IsActive = "";
                int branchId = 0;
                int Id = 0;
                int SchoolId = 0;
                if (objSMSCredentialSettingBO.Action.ToLower() == "save")
                {

                    // Only the last entry survives the loop. With entries A then B, B's token,
                    // sender, user, password, branch, status and school are sent, and A's values
                    // are dropped.
                    foreach (SMSCredentialSettingList list in objSMSCredentialSettingBO.sMSCredentialSettingList)
                    {
                        tokenkey = list.tokenKey;
                        senderid = list.senderId;
                        username = list.userName;
                        password = list.Password;
                        branchId = list.BranchId;
                        IsActive = list.IsActive;                        
                        SchoolId = list.SchoolId;
                    }
                    // Save passes a null @Id, so no existing record id is sent.
                    objSpParameters.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@TokenKey", DbType.String, tokenkey, ParameterDirection.Input);
                    objSpParameters.Add("@Password", DbType.String, password, ParameterDirection.Input);
                    objSpParameters.Add("@SenderId", DbType.String, senderid, ParameterDirection.Input);
                    objSpParameters.Add("@UserName", DbType.String, username, ParameterDirection.Input);
                    objSpParameters.Add("@SchoolId", DbType.Int32, SchoolId, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, branchId, ParameterDirection.Input);
                    objSpParameters.Add("@CreateBy", DbType.Int32, objSMSCredentialSettingBO.createdBy, ParameterDirection.Input);
                   
                    // Status text is compared case-insensitively. "Active" or "ACTIVE" sends 1,
                    // while "Inactive", "" or any other text sends 0. A null IsActive throws.
                    if (IsActive.ToLower() == "active")
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }
                else if (objSMSCredentialSettingBO.Action.ToLower() == "update")
                {
                    // Same last-entry-wins loop as save, but it also captures Id, which is sent as
                    // @Id below.
                    foreach (SMSCredentialSettingList list in objSMSCredentialSettingBO.sMSCredentialSettingList)
                    {
                        tokenkey = list.tokenKey;
                        senderid = list.senderId;
                        username = list.userName;
                        password = list.Password;
                        branchId = list.BranchId;
                        IsActive = list.IsActive;                        
                        SchoolId = list.SchoolId;
                        Id = list.Id;
                    }
                    objSpParameters.Add("@Id", DbType.Int32, Id, ParameterDirection.Input);
                    objSpParameters.Add("@tokenKey", DbType.String, tokenkey, ParameterDirection.Input);
                    objSpParameters.Add("@senderId", DbType.String, senderid, ParameterDirection.Input);
                    objSpParameters.Add("@userName", DbType.String, username, ParameterDirection.Input);
                    objSpParameters.Add("@Password", DbType.String, password, ParameterDirection.Input);
                    objSpParameters.Add("@schoolId", DbType.Int32, SchoolId, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, branchId, ParameterDirection.Input);
                    objSpParameters.Add("@CreateBy", DbType.Int32, objSMSCredentialSettingBO.createdBy, ParameterDirection.Input);
                    if (IsActive.ToLower() == "active")
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }
                else if (objSMSCredentialSettingBO.Action.ToLower() == "changestatus")
                {
                    // A status change reads only Id and IsActive from the last entry. The
                    // credential, school, branch and creator fields are sent as DBNull.
                    foreach (SMSCredentialSettingList list in objSMSCredentialSettingBO.sMSCredentialSettingList)
                    {
                        IsActive = list.IsActive;
                        Id = list.Id;
                    }
                    objSpParameters.Add("@Id", DbType.Int32, Id, ParameterDirection.Input);
                    objSpParameters.Add("@tokenKey", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@senderId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@userName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Password", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@schoolId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreateBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    if (IsActive.ToLower() == "active")
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }
                else if(objSMSCredentialSettingBO.Action.ToLower() == "get")
                {
                    // A read sends every filter as DBNull, so nothing on this side narrows which
                    // records come back.
                    objSpParameters.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@tokenKey", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@senderId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@UserName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Password", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SchoolId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreateBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                // Output slots for the procedure's status code and message, read back once
                // ExecuteDataSet returns.
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The table-name array and data set are handed to the executor, and the rows are
                // then read from dsSMSCredential.Tables[0].
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SuperAdmin.prSaveUpdateGetSMSAPICredential", dsSMSCredential, strTableName, objSpParameters);
                // Convert.ToString turns a null output into "" and a short value such as 1 into
                // "1".
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<SMSCredentialSettingList> objSMSCredentialSettingList = new List<BO.SMSCredentialSettingList>();
                if (dsSMSCredential != null)
                {
                    // If the procedure returns no result table, Tables[0] throws and the catch
                    // returns code "0".
                    if (dsSMSCredential.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in dsSMSCredential.Tables[0].Rows)
                        {
                            // Each row becomes one SMSCredentialSettingList. Convert.ToString maps
                            // DBNull to "", but a DBNull BranchId, SchoolId or Id makes
                            // Convert.ToInt32 throw, which fails the whole call.
                            objSMSCredentialSettingList.Add(new SMSCredentialSettingList
                            {
                                tokenKey = Convert.ToString(dataRow["tokenKey"]),
                                senderId = Convert.ToString(dataRow["senderId"]),
                                userName = Convert.ToString(dataRow["userName"]),
                                Password = Convert.ToString(dataRow["Password"]),
                                IsActive = Convert.ToString(dataRow["IsActive"]),
                                BranchId = Convert.ToInt32(dataRow["BranchId"]),
                                SchoolId = Convert.ToInt32(dataRow["SchoolId"]),
                                Id = Convert.ToInt32(dataRow["Id"]),
                                BranchName = Convert.ToString(dataRow["BranchName"]),
                                SchoolName = Convert.ToString(dataRow["SchoolName"])
                            });
                        }
                        // The rows are wrapped in a single SMSCredentialSettingBO, so
                        // responseObject holds one element. With 3 rows, RecordCount is 3 while
                        // responseObject has one entry whose list holds the 3 rows.
                        List<SMSCredentialSettingBO> lstsmssetting = new List<SMSCredentialSettingBO>();
                        lstsmssetting.Add(new SMSCredentialSettingBO()
                        {
                            sMSCredentialSettingList = objSMSCredentialSettingList
                        });
                        objResponseSMSCredentialSettingBO.responseCode = responseCode;
                        objResponseSMSCredentialSettingBO.responseMessage = responseMessage;
                        objResponseSMSCredentialSettingBO.RecordCount = dsSMSCredential.Tables[0].Rows.Count;
                        objResponseSMSCredentialSettingBO.responseObject = lstsmssetting;
                    }
                    else
                    {
                        // With no rows, the procedure's @Rcode and @Rmessage are ignored and a
                        // fixed message with code "0" is returned. A save or status change whose
                        // procedure returns no rows therefore reports "0" here.
                        objResponseSMSCredentialSettingBO.responseMessage = "Recorc not exist in database";
                        objResponseSMSCredentialSettingBO.RecordCount = 0;
                        objResponseSMSCredentialSettingBO.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                // RecordCount is not set here, so it keeps the value the new response object
                // started with.
                objResponseSMSCredentialSettingBO.responseCode = "0";
                objResponseSMSCredentialSettingBO.responseMessage = ex.Message;
            }
            return objResponseSMSCredentialSettingBO;
        }
    }
}
