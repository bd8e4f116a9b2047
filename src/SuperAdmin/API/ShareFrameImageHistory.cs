/*
 * Records, updates, removes and lists shares of framed images through one stored procedure. It
 * follows a fixed sequence: settings lookup, an action-driven parameter set, execution, then the
 * output code and message. Every action sends the same named parameters, with DBNull wherever a
 * caller value is not used. Rows of the first result table become a fresh list on each call.
 * Failures are caught and returned as code "0" together with the exception's message.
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
    public class ShareFrameImageHistory
    {
        //To store multithreading instance
        static ShareFrameImageHistory shareFrameImageHistory = null;
        /// <summary>
        /// To Access class for multithreading
        /// </summary>
        public static ShareFrameImageHistory _getInstance
        {
            get
            {
                if (shareFrameImageHistory == null)
                {
                    // Built on the first access to _getInstance; later accesses return this same
                    // object.
                    shareFrameImageHistory = new ShareFrameImageHistory();
                }
                return shareFrameImageHistory;
            }
        }

        /// <summary>
        /// To Get Share Frame Image History List 
        /// </summary>
        public List<ShareFrameImageHistoryBO> objShareFrameImageHistoryBOList
        {
            get;
            set;
        }

        /// <summary>
        /// To Get Share Frame Image History Images List 
        /// </summary>
        public List<ShareFrameImageHistoryBO> objShareFrameImageHistoryImagesList
        {
            get;
            set;
        }

        /// <summary>
        /// To Add Update Get ShareFrameImageHistory 
        /// </summary>
        /// <param name="objShareFrameImageHistoryBO"></param>
        /// <returns>classCommonResponse</returns>
        public ResponseShareFrameImageHistoryBO AddUpdateGetShareFrameImageHistory(ShareFrameImageHistoryBO objShareFrameImageHistoryBO)
        {
            // Created before the try so the catch can fill and return the same object.
            ResponseShareFrameImageHistoryBO classCommonResponse = new ResponseShareFrameImageHistoryBO();
            try
            {
                // The connection string comes from the "Setting" hashtable in application state.
                // Without a current HTTP context this step throws, and the catch reports it.
                Hashtable htSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExec = new CommandExecutor((string)htSetting["ConnectionString"], true);
                DataSet dsShareFrameImageHistoy = new DataSet();
                string[] tablenames = { "ShareFrameImageHistory" };
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                // add parameters
                spParams.Add("@Action", DbType.String, objShareFrameImageHistoryBO.Action, ParameterDirection.Input);
                // Action is lowercased before comparison, so "Save" and "SAVE" both match. A null
                // Action throws and is reported through the catch.
                if (objShareFrameImageHistoryBO.Action.ToLower() == "save" || objShareFrameImageHistoryBO.Action.ToLower() == "update")
                {
                    if (objShareFrameImageHistoryBO.Action.ToLower() == "save")
                    {
                        // "save" sends no AssignFrameShareId, while "update" passes the caller's
                        // id, so 12 is sent as 12.
                        spParams.Add("@AssignFrameShareId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        spParams.Add("@AssignFrameShareId", DbType.Int32, objShareFrameImageHistoryBO.AssignFrameShareId, ParameterDirection.Input);
                    }
                    // Id, AppAccessId and ProfileId are sent as strings. ShareTime, IsActive and
                    // CreatedOn are always DBNull, so the caller cannot set them here.
                    spParams.Add("@Id", DbType.String, objShareFrameImageHistoryBO.Id, ParameterDirection.Input);
                    spParams.Add("@AppAccessId", DbType.String, objShareFrameImageHistoryBO.AppAccessId, ParameterDirection.Input);
                    spParams.Add("@ShareTime", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@ProfileId", DbType.String, objShareFrameImageHistoryBO.ProfileId, ParameterDirection.Input);
                    spParams.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@CreatedBy", DbType.Int32, objShareFrameImageHistoryBO.CreatedBy, ParameterDirection.Input);
                    spParams.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    // Outside "save" and "update", only "remove" sends the caller's
                    // AssignFrameShareId. Any other action value sends DBNull for it.
                    if (objShareFrameImageHistoryBO.Action.ToLower() == "remove")
                    {
                        spParams.Add("@AssignFrameShareId", DbType.Int32, objShareFrameImageHistoryBO.AssignFrameShareId, ParameterDirection.Input);
                    }
                    else
                    {
                        spParams.Add("@AssignFrameShareId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    spParams.Add("@Id", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // AppAccessId is the one caller value sent for every action; every other data
                    // parameter in this branch is DBNull.
                    spParams.Add("@AppAccessId", DbType.String, objShareFrameImageHistoryBO.AppAccessId, ParameterDirection.Input);
                    spParams.Add("@ShareTime", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@ProfileId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // The IP address and the @Rcode/@Rmessage output pair are added after either
                // branch, so they go with every action.
                spParams.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Execute Dataset
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[FrameShareHistory]", dsShareFrameImageHistoy, tablenames, spParams);
                // To get out put parameters
                string responceCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                // Both outputs are read as text after execution, so an @Rcode of 1 becomes "1".
                string responceMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                List<ShareFrameImageHistoryBO> objShareFrameImageHistoryBOList = new List<ShareFrameImageHistoryBO>();
                if (dsShareFrameImageHistoy != null)
                {
                    // Tables[0] has to exist: if the dataset holds no table, the indexer throws
                    // and the catch answers with code "0" and the exception message.
                    if (dsShareFrameImageHistoy.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsShareFrameImageHistoy.Tables[0].Rows)
                        {
                            // Every listed column must be present in each row. Convert.ToInt32
                            // throws on DBNull for AssignFrameShareId, IsActive or CreatedBy,
                            // which sends the whole call to the catch. String columns become empty
                            // text on DBNull. PhotoPath reads the "Photo" column.
                            objShareFrameImageHistoryBOList.Add(new ShareFrameImageHistoryBO()
                            {
                                // Table-1

                                AssignFrameShareId = Convert.ToInt32(dr["AssignFrameShareId"]),// shareFrameImage share Id
                                AssignFrameId = Convert.ToString(dr["AssignFrameId"]),  // Assignmentframeid
                                AppAccessId = Convert.ToString(dr["AppAccessId"]),
                                ProfileId = Convert.ToString(dr["ProfileId"]),
                                ShareTime = Convert.ToString(dr["ShareTime"]),
                                Id = Convert.ToString(dr["Id"]), //FrameImage table id
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                Name = Convert.ToString(dr["Name"]),
                                Designation = Convert.ToString(dr["Designation"]),
                                Institution = Convert.ToString(dr["Institution"]),
                                PhotoPath = Convert.ToString(dr["Photo"]),
                                IpAddress = Convert.ToString(dr["IpAddress"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                CreatedBy = Convert.ToInt32(dr["CreatedBy"]),
                            });
                        }
                        classCommonResponse.responseObject = objShareFrameImageHistoryBOList;
                        classCommonResponse.responseCode = responceCode;
                        // RecordCount is the row count, matching the number of items in
                        // responseObject.
                        classCommonResponse.RecordCount = dsShareFrameImageHistoy.Tables[0].Rows.Count;
                        classCommonResponse.responseMessage = responceMessage;
                    }
                    else
                    {
                        classCommonResponse.responseCode = responceCode;
                        // With no rows the procedure's code and message are passed through
                        // unchanged, and responseObject is left unset.
                        classCommonResponse.responseMessage = responceMessage;
                        classCommonResponse.RecordCount = 0;
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception ends here. The response then carries code "0", count 0 and the
                // exception's own message text.
                classCommonResponse.responseCode = "0";
                classCommonResponse.RecordCount = 0;
                classCommonResponse.responseMessage = ex.Message;
            }
            return classCommonResponse;
        }
    }
}
