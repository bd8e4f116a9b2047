/*
 * Saves, updates and lists shares of thought images by running one stored procedure and mapping
 * its first result table into a typed response. The action string decides which caller values
 * become parameters; for any other action only AppAccessId is passed and the rest are DBNull. The
 * procedure's output code and message are copied into the response, along with a freshly built
 * list and its row count. Any exception is caught and returned as code "0" with the exception
 * message.
 */
using BusinessLayer.CommonClass;
using System;
using System.Collections.Generic;
using System.Data;
using dal;
using System.Collections;
using System.Web;
using BusinessLayer.SuperAdmin.BO;

namespace BusinessLayer.SuperAdmin.API
{
    public class ShareThoughtHistoy
    {
        //To store multithreading instance
        static ShareThoughtHistoy shareThoughtHistoy = null;
        /// <summary>
        /// To Access class for multithreading
        /// </summary>
        public static ShareThoughtHistoy _getInstance
        {
            get
            {
                if (shareThoughtHistoy == null)
                {
                    // Created on the first access to _getInstance; later accesses reuse it.
                    shareThoughtHistoy = new ShareThoughtHistoy();
                }
                return shareThoughtHistoy;
            }
        }

        /// <summary>
        /// To Get Share Thought Histoy List 
        /// </summary>
        public List<ShareThoughtHistoyBO> objShareThoughtHistoyBOList
        {
            get;
            set;
        }

        /// <summary>
        /// To Get Share Thought Histoy Images List 
        /// </summary>
        public List<ShareThoughtHistoyBO> objShareThoughtHistoyImagesList
        {
            get;
            set;
        }

        /// <summary>
        /// To Add Update Get ShareThoughtHistoy 
        /// </summary>
        /// <param name="objShareThoughtHistoyBO"></param>
        /// <returns>classCommonResponse</returns>
        public ResponseShareThoughtHistoyBO AddUpdateGetShareThoughtHistoy(ShareThoughtHistoyBO objShareThoughtHistoyBO)
        {
            // Created before the try so that both the normal path and the catch return this
            // object.
            ResponseShareThoughtHistoyBO classCommonResponse = new ResponseShareThoughtHistoyBO();
            try
            {
                // Settings come from application state through the current HTTP context. A missing
                // context or a missing setting throws here and is reported by the catch.
                Hashtable htSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExec = new CommandExecutor((string)htSetting["ConnectionString"], true);
                DataSet dsShareThoughtHistoy = new DataSet();
                string[] tablenames = { "ShareThoughtHistoy" };
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                // add parameters
                spParams.Add("@Action", DbType.String, objShareThoughtHistoyBO.Action, ParameterDirection.Input);
                // The action is lowercased first, so case does not matter. A null Action throws
                // here, and the catch reports it.
                if (objShareThoughtHistoyBO.Action.ToLower() == "save" || objShareThoughtHistoyBO.Action.ToLower() == "update")
                {
                    if (objShareThoughtHistoyBO.Action.ToLower() == "save")
                    {
                        // On "save" ShareId goes as DBNull. On "update" the caller's ShareId is
                        // used, so 7 is sent as 7.
                        spParams.Add("@ShareId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        spParams.Add("@ShareId", DbType.Int32, objShareThoughtHistoyBO.ShareId, ParameterDirection.Input);
                    }
                    spParams.Add("@ThoughtId", DbType.String, objShareThoughtHistoyBO.ThoughtId, ParameterDirection.Input);
                    spParams.Add("@Id", DbType.String, objShareThoughtHistoyBO.Id, ParameterDirection.Input);
                    spParams.Add("@ProfileId", DbType.String, objShareThoughtHistoyBO.ProfileId, ParameterDirection.Input);
                    // IsActive is taken from the caller on save and update and is sent with
                    // DbType.String.
                    spParams.Add("@IsActive", DbType.String, objShareThoughtHistoyBO.IsActive, ParameterDirection.Input);
                    spParams.Add("@CreatedBy", DbType.Int32, objShareThoughtHistoyBO.CreatedBy, ParameterDirection.Input);
                    spParams.Add("@AppAccessId", DbType.String, objShareThoughtHistoyBO.AppAccessId, ParameterDirection.Input);
                }
                else
                {
                    // Any other action sends the same seven data parameters with only AppAccessId
                    // filled. The Add calls come in a different order from the branch above, but
                    // each parameter is still added once.
                    spParams.Add("@AppAccessId", DbType.String, objShareThoughtHistoyBO.AppAccessId, ParameterDirection.Input);
                    spParams.Add("@ThoughtId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@Id", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@ShareId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@IsActive", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@ProfileId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                // The client IP and the @Rcode/@Rmessage outputs are added after the branch, so
                // they go with every action.
                spParams.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Execute Dataset
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[AddUpdateGetShareThoughtHistory]", dsShareThoughtHistoy, tablenames, spParams);
                // To get out put parameters
                string responceCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                // Both outputs are read as text after execution, so an @Rcode of 1 becomes "1".
                string responceMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                List<ShareThoughtHistoyBO> objShareThoughtHistoyBOList = new List<ShareThoughtHistoyBO>();
                if (dsShareThoughtHistoy != null)
                {
                    // If the dataset holds no table, Tables[0] throws and the catch replies with
                    // code "0". An empty table takes the else branch.
                    if (dsShareThoughtHistoy.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsShareThoughtHistoy.Tables[0].Rows)
                        {
                            // Each row must carry every listed column. ShareId, IsActive and
                            // CreatedBy go through Convert.ToInt32, which throws on DBNull and
                            // fails the whole call. String columns turn DBNull into empty text.
                            // PhotoPath is read from the "Photo" column.
                            objShareThoughtHistoyBOList.Add(new ShareThoughtHistoyBO()
                            {
                                // Table-1

                                                        ThoughtId = Convert.ToString(dr["ThoughtId"]),
                                                        ThoughtImage = Convert.ToString(dr["ThoughtImage"]),
                                                        ShareId = Convert.ToInt32(dr["ShareId"]),
                                                        ShareTime = Convert.ToString(dr["ShareTime"]),
                                                        IsActive = Convert.ToInt32(dr["IsActive"]),
                                                        CreatedBy = Convert.ToInt32(dr["CreatedBy"]),
                                                        Id = Convert.ToString(dr["Id"]),
                                                        FestivalImage = Convert.ToString(dr["FestivalImage"]),
                                                        ProfileId = Convert.ToString(dr["ProfileId"]),
                                                        AppAccessId = Convert.ToString(dr["AppAccessId"]),
                                                        IpAddress = Convert.ToString(dr["IpAddress"]),
                                                        UploadDate = Convert.ToString(dr["UploadDate"]),
                                                        // ShareThoughtHistoy group
                                                        Name = Convert.ToString(dr["Name"]),
                                                        Designation = Convert.ToString(dr["Designation"]),
                                                        Institution = Convert.ToString(dr["Institution"]),
                                                        PhotoPath = Convert.ToString(dr["Photo"])
                            });
                        }
                        classCommonResponse.responseObject = objShareThoughtHistoyBOList;
                        classCommonResponse.responseCode = responceCode;
                        // RecordCount equals the number of mapped items in responseObject.
                        classCommonResponse.RecordCount = dsShareThoughtHistoy.Tables[0].Rows.Count;
                        classCommonResponse.responseMessage = responceMessage;
                    }
                    else
                    {
                        classCommonResponse.responseCode = responceCode;
                        // With no rows the code and message from the procedure are passed on,
                        // RecordCount is 0 and responseObject is not set.
                        classCommonResponse.responseMessage = responceMessage;
                        classCommonResponse.RecordCount = 0;
                    }
                }

            }
            catch (Exception ex)
            {
                // The catch replaces any partial result with code "0", count 0 and the exception's
                // message.
                classCommonResponse.responseCode = "0";
                classCommonResponse.RecordCount = 0;
                classCommonResponse.responseMessage = ex.Message;
            }
            return classCommonResponse;
        }
    }
}
