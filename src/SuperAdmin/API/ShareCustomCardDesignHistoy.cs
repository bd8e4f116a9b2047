/*
 * Records and lists shares of custom card designs. It calls one stored procedure with an action
 * code and turns the procedure's first result table into a typed response. The single public
 * method reads the connection string from application state and builds a fixed set of named
 * parameters whose values depend on the action. It then runs the procedure and reads back the
 * output code and message. Each row becomes one business object in a new list, so nothing from an
 * earlier call is carried into a later one. Any failure inside the method is caught and reported
 * as response code "0" instead of being thrown.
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
    public class ShareCustomCardDesignHistoy
    {
        //To store multithreading instance
        static ShareCustomCardDesignHistoy shareCustomCardDesignHistoy = null;
        /// <summary>
        /// To Access class for multithreading
        /// </summary>
        public static ShareCustomCardDesignHistoy _getInstance
        {
            // Creates the instance on the first access and returns that same object on every later
            // access.
            get
            {
                if (shareCustomCardDesignHistoy == null)
                {
                    shareCustomCardDesignHistoy = new ShareCustomCardDesignHistoy();
                }
                return shareCustomCardDesignHistoy;
            }
        }

        /// <summary>
        /// To Get ShareCustomCardDesignHistoy List 
        /// </summary>
        public List<ShareCustomCardDesignHistoyBO> objShareCustomCardDesignHistoyBOList
        {
            get;
            set;
        }

        /// <summary>
        /// To Get ShareCustomCardDesignHistoy Images List 
        /// </summary>
        public List<ShareCustomCardDesignHistoyBO> objShareCustomCardDesignHistoyImagesList
        {
            get;
            set;
        }

        /// <summary>
        /// To Add Update Get ShareCustomCardDesignHistoy 
        /// </summary>
        /// <param name="objShareCustomCardDesignHistoyBO"></param>
        /// <returns>classCommonResponse</returns>
        public ResponseShareCustomCardDesignHistoyBO AddUpdateGetShareCustomCardDesignHistoy(ShareCustomCardDesignHistoyBO objShareCustomCardDesignHistoyBO)
        {
            // Created before the try so that both the normal path and the catch fill and return
            // this one object. Fields the chosen path does not set keep the response type's
            // defaults.
            ResponseShareCustomCardDesignHistoyBO classCommonResponse = new ResponseShareCustomCardDesignHistoyBO();
            try
            {
                // Reads the connection string from the "Setting" hashtable in application state.
                // Outside a web request HttpContext.Current is null, and any failure here lands in
                // the catch, which yields code "0".
                Hashtable htSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExec = new CommandExecutor((string)htSetting["ConnectionString"], true);
                DataSet dsShareCustomCardDesignHistoy = new DataSet();
                // Names the first result table, but the mapping below reads that table by index 0,
                // not by name.
                string[] tablenames = { "ShareCustomCardDesignHistoy" };
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                // add parameters
                spParams.Add("@Action", DbType.String, objShareCustomCardDesignHistoyBO.Action, ParameterDirection.Input);
                // Action is compared after ToLower, so "Share", "SHARE" and "share" all take this
                // branch. A null Action throws here, and the catch returns code "0".
                if (objShareCustomCardDesignHistoyBO.Action.ToLower() == "share" || objShareCustomCardDesignHistoyBO.Action.ToLower() == "update")
                {
                    if (objShareCustomCardDesignHistoyBO.Action.ToLower() == "share")
                    {
                        // On "share" the share id is sent as DBNull. On "update" the caller's
                        // DesignShareId is sent unchanged, so 5 goes through as 5.
                        spParams.Add("@DesignShareId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        spParams.Add("@DesignShareId", DbType.Int32, objShareCustomCardDesignHistoyBO.DesignShareId, ParameterDirection.Input);
                    }

                    spParams.Add("@CustomCardId", DbType.Int32, objShareCustomCardDesignHistoyBO.CustomCardId, ParameterDirection.Input);
                    spParams.Add("@DesignId", DbType.Int32, objShareCustomCardDesignHistoyBO.DesignId, ParameterDirection.Input);
                    spParams.Add("@MergedImage", DbType.String, objShareCustomCardDesignHistoyBO.MergedImage, ParameterDirection.Input);
                    // Sharetime, IsActive and CreatedOn are sent as DBNull on both branches, so
                    // the caller cannot set them through this method.
                    spParams.Add("@Sharetime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@ProfileId", DbType.Int32, objShareCustomCardDesignHistoyBO.ProfileId, ParameterDirection.Input);
                    spParams.Add("@ImageType", DbType.String, objShareCustomCardDesignHistoyBO.ImageType, ParameterDirection.Input);
                    spParams.Add("@AppAccessId", DbType.Int32, objShareCustomCardDesignHistoyBO.AppAccessId, ParameterDirection.Input);
                    spParams.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@CreatedBy", DbType.String, objShareCustomCardDesignHistoyBO.CreatedBy, ParameterDirection.Input);
                    spParams.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    // Any other action, for example "get", still sends the same eleven data
                    // parameters. Only AppAccessId carries a caller value, and the rest are
                    // DBNull.
                    spParams.Add("@DesignShareId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@CustomCardId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@DesignId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@MergedImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@Sharetime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@ProfileId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@ImageType", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@AppAccessId", DbType.Int32, objShareCustomCardDesignHistoyBO.AppAccessId, ParameterDirection.Input);
                    spParams.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // The client IP address and the two output parameters are added after either
                // branch, so they go with every action. @Rcode starts at 0 and @Rmessage at the
                // empty string, and both are read back after execution.
                spParams.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Execute Dataset
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "[Greeting].[GreetingCustomCardDesignShareHistory]", dsShareCustomCardDesignHistoy, tablenames, spParams);
                // To get out put parameters
                string responceCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                // Both outputs are turned into text with Convert.ToString, so an @Rcode of 1
                // becomes "1" in responseCode.
                string responceMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                // The list is rebuilt on each call, local to the call, so with a shared instance a
                // later call does not replace what an earlier one returns.
                List<ShareCustomCardDesignHistoyBO> objShareCustomCardDesignHistoyBOList = new List<ShareCustomCardDesignHistoyBO>();
                if (dsShareCustomCardDesignHistoy != null)
                {
                    // Tables[0] has to exist: if the dataset holds no table, the indexer throws
                    // and the catch answers with code "0". An empty table instead takes the else
                    // branch.
                    if (dsShareCustomCardDesignHistoy.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsShareCustomCardDesignHistoy.Tables[0].Rows)
                        {
                            // Every column named here must be present in each row. Convert.ToInt32
                            // throws on DBNull, so a single row with a null ProfileId,
                            // DesignShareId or other integer column sends the whole call to the
                            // catch. Convert.ToString turns DBNull into an empty string. PhotoPath
                            // is read from the "Photo" column.
                            objShareCustomCardDesignHistoyBOList.Add(new ShareCustomCardDesignHistoyBO()
                            {
                                // Table-1
                                DesignImage = Convert.ToString(dr["DesignImage"]),
                                ProfileId = Convert.ToInt32(dr["ProfileId"]),
                                DesignShareId = Convert.ToInt32(dr["DesignShareId"]),
                                CustomCardId = Convert.ToInt32(dr["CustomCardId"]),
                                DesignId = Convert.ToInt32(dr["DesignId"]),
                                MergedImage = Convert.ToString(dr["MergedImage"]),
                                Sharetime = Convert.ToString(dr["Sharetime"]),
                                ImageType = Convert.ToString(dr["ImageType"]),
                                CardDesignLanguge = Convert.ToString(dr["CardDesignLanguge"]),
                                FormIndex = Convert.ToString(dr["FormIndex"]),
                                AppAccessId = Convert.ToInt32(dr["AppAccessId"]),
                                //ShareCustomCardDesignHistoy group
                                Name = Convert.ToString(dr["Name"]),
                                Designation = Convert.ToString(dr["Designation"]),
                                Institution = Convert.ToString(dr["Institution"]),
                                PhotoPath = Convert.ToString(dr["Photo"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                CreatedBy = Convert.ToString(dr["CreatedBy"]),
                                IpAddress = Convert.ToString(dr["IpAddress"])
                            });
                        }
                        
                        classCommonResponse.responseObject = objShareCustomCardDesignHistoyBOList;
                        classCommonResponse.responseCode = responceCode;
                        // RecordCount is the number of rows read, so it matches the number of
                        // items in responseObject.
                        classCommonResponse.RecordCount = dsShareCustomCardDesignHistoy.Tables[0].Rows.Count;
                        classCommonResponse.responseMessage = responceMessage;
                    }
                    else
                    {
                        classCommonResponse.responseCode = responceCode;
                        // With no rows the procedure's code is kept, but its message is replaced
                        // by a fixed text, and responseObject is not set.
                        classCommonResponse.responseMessage = "Message Not Available";
                        classCommonResponse.RecordCount = 0;
                    }
                }

            }
            catch (Exception)
            {
                // Any exception from the settings lookup, execution or row conversion ends here.
                // Its detail is dropped, and the caller sees code "0", count 0 and the fixed
                // message.
                classCommonResponse.responseCode = "0";
                classCommonResponse.RecordCount = 0;
                classCommonResponse.responseMessage = "Message Not Available";
            }
            return classCommonResponse;
        }
    }
}
