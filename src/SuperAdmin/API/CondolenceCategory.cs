/*
 * Runs every condolence card operation through the single stored procedure
 * [dbo].[Sp_CondolenceFrameCategory]. The Action on the request chooses which values are sent.
 * Callers share one instance from _getInstance and call AddCondolenceCategory for every action,
 * not only for adding. The method builds one of three parameter sets: full card details for save
 * or update, only the id for delete, and nulls for anything else. It always adds the caller's IP
 * address and two output parameters. Whatever rows the procedure returns are mapped to
 * CondolenceCategoryBO objects in a ResponseCondolenceCategoryBO. Any exception becomes a response
 * with code "0".
 */
using BusinessLayer.CommonClass;
using BusinessLayer.SuperAdmin.BO;
using dal;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Collections;
using System.Configuration;



namespace BusinessLayer.SuperAdmin.API
{
    public class CondolenceCategory
    {
        #region "Private Area SingleTon"
        private static CondolenceCategory condolenceCategory;
        #endregion;

        #region "Propert Area SingleTon"
        public static CondolenceCategory _getInstance
        {
            get
            {
                // Lazily created on the first read of _getInstance; every later read hands back
                // this same object.
                if (condolenceCategory == null)
                {
                    condolenceCategory = new CondolenceCategory();
                }

                return condolenceCategory;
            }

        }
        #endregion;
        public List<CondolenceCategoryBO> objCondolenceCategoryBOList { get; set; }
        public List<CondolenceCategoryBO> objPopUpMasterImagesList { get; set; }


        /// <summary>
        /// Despite the name, this serves save, update, delete and any other action string. What the
        /// procedure does with each action is decided by the procedure, not here; this method only
        /// shapes the parameters and maps the returned rows.
        /// </summary>
        public ResponseCondolenceCategoryBO AddCondolenceCategory(CondolenceCategoryBO objCondolenceCategoryBO)
        {
            ResponseCondolenceCategoryBO objResponse = new ResponseCondolenceCategoryBO();
            try
            {
                Hashtable objHashTableApplication = new Hashtable();
                objHashTableApplication = (System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                // Requires a live HttpContext and a "Setting" Hashtable with a "ConnectionString"
                // entry. Without them an exception is raised before any parameter is built, and
                // the catch returns code "0".
                CommandExecutor objCE = new CommandExecutor(objHashTableApplication["ConnectionString"].ToString(), true);
                DataSet dsDropDownBranch = new DataSet();
                string[] strTableNames = new string[] { "Condolence Category" };
                //For DB
                SpParameters oSpParameters = new SpParameters(RdbmsType.SqlServer);
                // The raw Action string is sent unchanged, while the branches below compare a
                // lower-cased copy. "Save" and "SAVE" therefore pick the same branch, yet reach
                // the procedure with their original casing.
                oSpParameters.Add("@Action", DbType.String, objCondolenceCategoryBO.Action, ParameterDirection.Input);

                // A null Action throws at ToLower and ends in the catch. No parameters are sent
                // and the procedure is never called.
                if (objCondolenceCategoryBO.Action.ToLower() == "save" || objCondolenceCategoryBO.Action.ToLower() == "update")
                {
                    if (objCondolenceCategoryBO.Action.ToLower() == "save")
                    {
                        // On save the id is sent as NULL, because there is no existing record to
                        // point at yet.
                        oSpParameters.Add("@CondolenceId", DbType.Int32, System.DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        // On update the caller's CondolenceId is sent so the procedure can address
                        // an existing record.
                        oSpParameters.Add("@CondolenceId", DbType.Int32, objCondolenceCategoryBO.CondolenceId, ParameterDirection.Input);
                    }
                    // Save and update send the same card fields from the request; only the id
                    // above differs between them.
                    oSpParameters.Add("@CustomCardId", DbType.Int32, objCondolenceCategoryBO.CustomCardId, ParameterDirection.Input);
                    oSpParameters.Add("@DesignId", DbType.Int32, objCondolenceCategoryBO.DesignId, ParameterDirection.Input);
                    oSpParameters.Add("@PersonName", DbType.String, objCondolenceCategoryBO.PersonName, ParameterDirection.Input);
                    oSpParameters.Add("@PersonImage", DbType.String, objCondolenceCategoryBO.PersonImage, ParameterDirection.Input);
                    // Dates and times are sent as strings with DbType.String, so their format is
                    // whatever the caller put in the request object.
                    oSpParameters.Add("@DateOfBirth", DbType.String, objCondolenceCategoryBO.DateOfBirth, ParameterDirection.Input);
                    oSpParameters.Add("@DateOfDeath", DbType.String, objCondolenceCategoryBO.DateOfDeath, ParameterDirection.Input);
                    oSpParameters.Add("@CondolenceMessage", DbType.String, objCondolenceCategoryBO.CondolenceMessage, ParameterDirection.Input);
                    oSpParameters.Add("@FormIndex", DbType.String, objCondolenceCategoryBO.FormIndex, ParameterDirection.Input);
                    oSpParameters.Add("@DateOfCeremony", DbType.String, objCondolenceCategoryBO.DateOfCeremony, ParameterDirection.Input);
                    oSpParameters.Add("@PrashadTime", DbType.String, objCondolenceCategoryBO.PrashadTime, ParameterDirection.Input);
                    oSpParameters.Add("@PrayerTimeFrom", DbType.String, objCondolenceCategoryBO.PrayerTimeFrom, ParameterDirection.Input);
                    oSpParameters.Add("@PrayerTimeTo", DbType.String, objCondolenceCategoryBO.PrayerTimeTo, ParameterDirection.Input);
                    oSpParameters.Add("@Place", DbType.String, objCondolenceCategoryBO.Place, ParameterDirection.Input);
                    oSpParameters.Add("@Member1", DbType.String, objCondolenceCategoryBO.Member1, ParameterDirection.Input);
                    oSpParameters.Add("@Member2", DbType.String, objCondolenceCategoryBO.Member2, ParameterDirection.Input);
                    oSpParameters.Add("@Member3", DbType.String, objCondolenceCategoryBO.Member3, ParameterDirection.Input);
                    oSpParameters.Add("@Member4", DbType.String, objCondolenceCategoryBO.Member4, ParameterDirection.Input);
                    oSpParameters.Add("@Family1", DbType.String, objCondolenceCategoryBO.Family1, ParameterDirection.Input);
                    oSpParameters.Add("@Family2", DbType.String, objCondolenceCategoryBO.Family2, ParameterDirection.Input);
                    oSpParameters.Add("@Family3", DbType.String, objCondolenceCategoryBO.Family3, ParameterDirection.Input);
                    oSpParameters.Add("@Family4", DbType.String, objCondolenceCategoryBO.Family4, ParameterDirection.Input);
                    oSpParameters.Add("@Message", DbType.String, objCondolenceCategoryBO.Message, ParameterDirection.Input);
                    oSpParameters.Add("@Relation", DbType.String, objCondolenceCategoryBO.Relation, ParameterDirection.Input);
                    // IsActive, CreatedOn and UpdatedOn are sent as NULL even on save and update,
                    // so the request's values for them are never passed.
                    oSpParameters.Add("@IsActive", DbType.Int32, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@CreatedOn", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    // Both CreatedBy and UpdatedBy are sent on save and update. Which one the
                    // procedure uses is left to it.
                    oSpParameters.Add("@CreatedBy", DbType.String, objCondolenceCategoryBO.CreatedBy, ParameterDirection.Input);
                    oSpParameters.Add("@UpdatedOn", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@UpdatedBy", DbType.String, objCondolenceCategoryBO.UpdatedBy, ParameterDirection.Input);
                }
                else if (objCondolenceCategoryBO.Action.ToLower() == "delete")
                {
                    // The id identifies the record to delete; a request with the default id still
                    // sends that value.
                    oSpParameters.Add("@CondolenceId", DbType.Int32, objCondolenceCategoryBO.CondolenceId, ParameterDirection.Input);
                    oSpParameters.Add("@CustomCardId", DbType.Int32, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@DesignId", DbType.Int32, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@PersonName", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@FormIndex", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@PersonImage", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@DateOfBirth", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@DateOfDeath", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@CondolenceMessage", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@DateOfCeremony", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@PrashadTime", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@PrayerTimeFrom", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@PrayerTimeTo", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@Place", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@Member1", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@Member2", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@Member3", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@Member4", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@Family1", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@Family2", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@Family3", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@Family4", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@Message", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@Relation", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@IsActive", DbType.Int32, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@CreatedOn", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    // CreatedBy is the one request value, besides the id, that delete passes on;
                    // UpdatedBy goes as NULL here.
                    oSpParameters.Add("@CreatedBy", DbType.String, objCondolenceCategoryBO.CreatedBy, ParameterDirection.Input);
                    oSpParameters.Add("@UpdatedOn", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@UpdatedBy", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    // Any action other than save, update or delete lands here. Every card field is
                    // sent as NULL, so only Action and CreatedBy carry request data.
                    oSpParameters.Add("@CondolenceId", DbType.Int32, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@CustomCardId", DbType.Int32, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@DesignId", DbType.Int32, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@FormIndex", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@PersonName", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@PersonImage", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@DateOfBirth", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@DateOfDeath", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@CondolenceMessage", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@DateOfCeremony", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@PrashadTime", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@PrayerTimeFrom", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@PrayerTimeTo", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@Place", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@Member1", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@Member2", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@Member3", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@Member4", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@Family1", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@Family2", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@Family3", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@Family4", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@Message", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@Relation", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@IsActive", DbType.Int32, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@CreatedOn", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    // CreatedBy is the only request field this branch passes.
                    oSpParameters.Add("@CreatedBy", DbType.String, objCondolenceCategoryBO.CreatedBy, ParameterDirection.Input);
                    oSpParameters.Add("@UpdatedOn", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@UpdatedBy", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                }
                // Added after the branch, so every action also sends the caller's IP address and
                // the two outputs. The address comes from CommonMethods.GetIPAddress.
                oSpParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                oSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                oSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The label "Condolence Category" names the loaded table, but the result is read
                // back by index 0.
                objCE.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[Sp_CondolenceFrameCategory]", dsDropDownBranch, strTableNames, oSpParameters);
                // Output values are readable only after the procedure has run; a null value
                // becomes an empty string.
                string ResponseCode = Convert.ToString(oSpParameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(oSpParameters.GetOutputParamValue("@Rmessage"));

                List<CondolenceCategoryBO> objCondolenceCategoryBOList = new List<CondolenceCategoryBO>();
                if (dsDropDownBranch != null)
                {
                    // Any action may return rows, and all of them are mapped. With none, the
                    // procedure's code is kept but the message is replaced by a fixed text.
                    if (dsDropDownBranch.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow showCaseRows in dsDropDownBranch.Tables[0].Rows)
                        {
                            // The mapping reads columns that are never sent, such as
                            // BackgroundDesignImage, DesignImage and IpAddress, so the returned
                            // row must carry them. If a column is missing, or CondolenceId,
                            // CustomCardId, DesignId or IsActive is NULL, the read throws and the
                            // catch drops all rows. NULL text columns become empty strings.
                            objCondolenceCategoryBOList.Add(new CondolenceCategoryBO
                            {
                                CondolenceId = Convert.ToInt32(showCaseRows["CondolenceId"]),
                                CustomCardId = Convert.ToInt32(showCaseRows["CustomCardId"]),
                                DesignId = Convert.ToInt32(showCaseRows["DesignId"]),
                                BackgroundDesignImage = Convert.ToString(showCaseRows["BackgroundDesignImage"]),
                                CardDesignLanguge = Convert.ToString(showCaseRows["CardDesignLanguge"]),
                                DesignImage = Convert.ToString(showCaseRows["DesignImage"]),
                                FormIndex = Convert.ToString(showCaseRows["FormIndex"]),
                                PersonName = Convert.ToString(showCaseRows["PersonName"]),
                                PersonImage = Convert.ToString(showCaseRows["PersonImage"]),
                                DateOfBirth = Convert.ToString(showCaseRows["DateOfBirth"]),
                                DateOfDeath = Convert.ToString(showCaseRows["DateOfDeath"]),
                                CondolenceMessage = Convert.ToString(showCaseRows["CondolenceMessage"]),
                                DateOfCeremony = Convert.ToString(showCaseRows["DateOfCeremony"]),
                                PrashadTime = Convert.ToString(showCaseRows["PrashadTime"]),
                                PrayerTimeFrom = Convert.ToString(showCaseRows["PrayerTimeFrom"]),
                                PrayerTimeTo = Convert.ToString(showCaseRows["PrayerTimeTo"]),
                                Place = Convert.ToString(showCaseRows["Place"]),
                                Member1 = Convert.ToString(showCaseRows["Member1"]),
                                Member2 = Convert.ToString(showCaseRows["Member2"]),
                                Member3 = Convert.ToString(showCaseRows["Member3"]),
                                Member4 = Convert.ToString(showCaseRows["Member4"]),
                                Family1 = Convert.ToString(showCaseRows["Family1"]),
                                Family2 = Convert.ToString(showCaseRows["Family2"]),
                                Family3 = Convert.ToString(showCaseRows["Family3"]),
                                Family4 = Convert.ToString(showCaseRows["Family4"]),
                                Message = Convert.ToString(showCaseRows["Message"]),
                                Relation = Convert.ToString(showCaseRows["Relation"]),
                                IsActive = Convert.ToInt32(showCaseRows["IsActive"]),
                                CreatedOn = Convert.ToString(showCaseRows["CreatedOn"]),
                                CreatedBy = Convert.ToString(showCaseRows["CreatedBy"]),
                                IpAddress = Convert.ToString(showCaseRows["IpAddress"]),
                                UpdatedOn = Convert.ToString(showCaseRows["UpdatedOn"]),
                                UpdatedBy = Convert.ToString(showCaseRows["UpdatedBy"])
                            });
                        }


                        // responseObject is the flat list of mapped rows. With 2 rows returned, it
                        // holds 2 items and RecordCount is 2.
                        objResponse.responseObject = objCondolenceCategoryBOList;
                        objResponse.responseCode = ResponseCode;
                        objResponse.RecordCount = dsDropDownBranch.Tables[0].Rows.Count;

                        objResponse.responseMessage = ResponseMessage;
                    }
                    else
                    {
                        // The procedure's code survives an empty result, but its message does not;
                        // callers see the fixed text instead.
                        objResponse.responseCode = ResponseCode;
                        objResponse.responseMessage = "Message Not Available";
                        objResponse.RecordCount = 0;
                    }
                }

            }
            catch (Exception)
            {
                // Every failure, from a missing setting or null Action to a bad row, returns code
                // "0", a count of 0 and the fixed text, with no rows.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = "Message Not Available";
            }
            return objResponse;
        }
    }
}
