/*
 * Saves, lists, updates and changes the status of shared wishes through one stored procedure, then
 * maps its first result table into a typed response. Four action values, matched without regard to
 * case, each choose their own parameter set, and the client IP is added inside each of those
 * branches. An action matching none of them sends only @Action and the two output parameters. The
 * output code and message, a fresh list and its row count go into the response. Any exception
 * becomes code "0" with the exception message.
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
    public class ShareWishesHistory
    {
        //To store multithreading instance
        static ShareWishesHistory shareWishesHistory = null;

        /// <summary>
        /// To Access class for multithreading
        /// </summary>
        public static ShareWishesHistory _getInstance
        {
            get
            {
                if (shareWishesHistory == null)
                {
                    // Created on first access; every later access returns this same object.
                    shareWishesHistory = new ShareWishesHistory();
                }
                return shareWishesHistory;
            }
        }

        /// <summary>
        /// To Get Share Wishes History List 
        /// </summary>
        public List<ShareWishesHistoryBO> objShareWishesHistoryBOList
        {
            get;
            set;
        }

        /// <summary>
        /// To Add Update Get Share Wishes History 
        /// </summary>
        /// <param name="objShareWishesHistoryBO"></param>
        /// <returns>classCommonResponse</returns>
        public ResponseShareWishesHistoryBO AddUpdateGetShareWishesHistory(ShareWishesHistoryBO objShareWishesHistoryBO)
        {
            // Created before the try so the catch can fill and return it.
            ResponseShareWishesHistoryBO classCommonResponse = new ResponseShareWishesHistoryBO();
            try
            {
                // Reads the connection string from the "Setting" hashtable in application state.
                // Any failure here goes to the catch.
                Hashtable htSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExec = new CommandExecutor((string)htSetting["ConnectionString"], true);
                DataSet dsShareWishesHistory = new DataSet();
                // Names the first result table "Share Wishes", though rows are still read by index
                // 0.
                string[] tablenames = { "Share Wishes" };
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                // add parameters
                spParams.Add("@Action", DbType.String, objShareWishesHistoryBO.Action, ParameterDirection.Input);
                // Each comparison lowercases Action, so "Save" and "SAVE" match "save". A null
                // Action throws here and is reported by the catch.
                if (objShareWishesHistoryBO.Action.ToLower() == "save")
                {

                    // "save" sends no Id but does send the caller's BranchId, MemberId and
                    // CreatedBy; IsActive is DBNull.
                    spParams.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@BranchId", DbType.Int32, objShareWishesHistoryBO.BranchId, ParameterDirection.Input);
                    spParams.Add("@MemberId", DbType.Int32, objShareWishesHistoryBO.MemberId, ParameterDirection.Input);
                    spParams.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input); 
                    spParams.Add("@CreatedBy", DbType.Int32, objShareWishesHistoryBO.CreatedBy, ParameterDirection.Input);
                    spParams.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objShareWishesHistoryBO.Action.ToLower() == "get")
                {
                    // "get" passes BranchId and CreatedBy and leaves MemberId, Id and IsActive as
                    // DBNull.
                    spParams.Add("@BranchId", DbType.Int32, objShareWishesHistoryBO.BranchId, ParameterDirection.Input);
                    spParams.Add("@MemberId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@CreatedBy", DbType.Int32, objShareWishesHistoryBO.CreatedBy, ParameterDirection.Input);
                    spParams.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input); 
                }
                else if (objShareWishesHistoryBO.Action.ToLower() == "update")
                {
                    spParams.Add("@BranchId", DbType.Int32, objShareWishesHistoryBO.BranchId, ParameterDirection.Input);
                    spParams.Add("@MemberId", DbType.Int32, objShareWishesHistoryBO.MemberId, ParameterDirection.Input);
                    // "update" differs from "save" only in sending the caller's Id, so 3 is sent
                    // as 3.
                    spParams.Add("@Id", DbType.Int32, objShareWishesHistoryBO.Id, ParameterDirection.Input); 
                    spParams.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input); 
                    spParams.Add("@CreatedBy", DbType.Int32, objShareWishesHistoryBO.CreatedBy, ParameterDirection.Input);
                    spParams.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);

                }
                else if(objShareWishesHistoryBO.Action.ToLower() == "changestatus")
                {
                    spParams.Add("@BranchId", DbType.Int32, objShareWishesHistoryBO.BranchId, ParameterDirection.Input);
                    spParams.Add("@MemberId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@Id", DbType.Int32, objShareWishesHistoryBO.Id, ParameterDirection.Input);
                    // "changestatus" is the only action here that sends the caller's IsActive;
                    // MemberId is DBNull in this branch.
                    spParams.Add("@IsActive", DbType.Int32, objShareWishesHistoryBO.IsActive, ParameterDirection.Input);
                    spParams.Add("@CreatedBy", DbType.Int32, objShareWishesHistoryBO.CreatedBy, ParameterDirection.Input);
                    spParams.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                 
                // The output parameters are added after the branches, so even an unmatched action
                // gets them. Such an action sends neither the IP address nor any data parameter.
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Execute Dataset
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "[valbefen].[AddUpdateGetShareWishesHistory]", dsShareWishesHistory, tablenames, spParams);
                // To get out put parameters
                string responceCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                // Both outputs are converted to text, so an @Rcode of 1 becomes "1".
                string responceMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                List<ShareWishesHistoryBO> objShareWishesHistoryBOList = new List<ShareWishesHistoryBO>();
                if (dsShareWishesHistory != null)
                {
                    // If the dataset holds no table, the Tables[0] indexer throws into the catch.
                    // An empty table takes the else branch.
                    if (dsShareWishesHistory.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsShareWishesHistory.Tables[0].Rows)
                        {
                            // Every row must have all eight columns. Id, BranchId, MemberId,
                            // IsActive and CreatedBy use Convert.ToInt32, which throws on DBNull
                            // and fails the whole call. FramedImage, TotalCount and CreatedOn
                            // become text, empty on DBNull.
                            objShareWishesHistoryBOList.Add(new ShareWishesHistoryBO()
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                MemberId = Convert.ToInt32(dr["MemberId"]),
                                FramedImage = Convert.ToString(dr["FramedImage"]),
                                TotalCount = Convert.ToString(dr["TotalCount"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"]),
                                CreatedBy = Convert.ToInt32(dr["CreatedBy"]),

                            });
                        }
                        classCommonResponse.responseObject = objShareWishesHistoryBOList;
                        classCommonResponse.responseCode = responceCode;
                        // RecordCount is the table's row count and matches the list's length. It
                        // is separate from each row's TotalCount value.
                        classCommonResponse.RecordCount = dsShareWishesHistory.Tables[0].Rows.Count;
                        classCommonResponse.responseMessage = responceMessage;
                    }
                    else
                    {
                        // No rows: the procedure's code and message are passed on and RecordCount
                        // is 0.
                        classCommonResponse.responseCode = responceCode;
                        classCommonResponse.responseMessage = responceMessage;
                        classCommonResponse.RecordCount = 0;
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception yields code "0", count 0 and the exception's message in place of
                // any result.
                classCommonResponse.responseCode = "0";
                classCommonResponse.RecordCount = 0;
                classCommonResponse.responseMessage = ex.Message;
            }
            return classCommonResponse;
        }
    }
}
