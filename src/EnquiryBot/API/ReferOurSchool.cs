/*
 * Runs one stored procedure that saves, updates, deletes or reads school-referral entries, and
 * turns its rows into a response object. A lazily created shared instance exposes the single
 * method. The method takes the connection string from application state and picks a parameter set
 * by the caller's Action. It runs the procedure, reads the two output parameters, and maps each
 * returned row to a ReferOurSchoolBO. Any exception gives a fixed fallback response, so the caller
 * always gets an object back.
 */
using BusinessLayer.EnquiryBot.BO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.EnquiryBot.API
{
    public class ReferOurSchool
    {
        /// <summary>
        /// Backing field for the shared instance; it stays null until _getInstance is first read.
        /// </summary>
        private static ReferOurSchool referOurSchool;
        /// <summary>
        /// Builds the instance on first access and returns that same object on every later access,
        /// so the list property below is shared by every caller.
        /// </summary>
        public static ReferOurSchool _getInstance
        {
            get
            {
                if (referOurSchool == null)
                {
                    referOurSchool = new ReferOurSchool();
                }
                return referOurSchool;
            }
        }

        /// <summary>
        /// Replaced with a new list on each call that gets past the procedure call, so it holds the
        /// rows of the most recent such call. It is the same list object as that call's
        /// responseObject.
        /// </summary>
        public List<ReferOurSchoolBO> objReferOurSchoolBOList { get; set; }

        /// <summary>
        /// Every branch adds the same parameter names, so the procedure always gets a full set;
        /// values the branch does not use are sent as DBNull.
        /// </summary>
        public ResponseReferOurSchoolBO AddUpdateGetReferOurSchool(ReferOurSchoolBO objReferOurSchoolBO)
        {
            ResponseReferOurSchoolBO objResponse = new ResponseReferOurSchoolBO();


            try
            {
                // Needs HttpContext.Current, so it only works inside a web request; a missing
                // context or setting throws and ends in the catch block.
                Hashtable htSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                dal.CommandExecutor objCmdExecutor = new dal.CommandExecutor(htSetting["ConnectionString"].ToString(), true);
                DataSet ds = new DataSet();
                string[] dsTbl = new string[] { "Question Master" };



                dal.SpParameters spparam = new dal.SpParameters(dal.RdbmsType.SqlServer);
                // Action is sent in the caller's casing; only the checks below lower-case it. A
                // null Action throws on ToLower and ends in the catch block.
                spparam.Add("@Action", DbType.String, objReferOurSchoolBO.Action, ParameterDirection.Input);


                // Matching ignores case, so "Save", "SAVE" and "save" all take this branch.
                if (objReferOurSchoolBO.Action.ToLower() == "save" || objReferOurSchoolBO.Action.ToLower() == "update")
                {

                    if (objReferOurSchoolBO.Action.ToLower() == "save")
                    {
                        // On save no id is sent; the id is then left for the procedure to set.
                        spparam.Add("@SchoolReferId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        spparam.Add("@SchoolReferId", DbType.Int32, objReferOurSchoolBO.SchoolReferId, ParameterDirection.Input);
                    }
                    spparam.Add("@BranchId", DbType.Int32, objReferOurSchoolBO.BranchId, ParameterDirection.Input);
                    spparam.Add("@Tittle", DbType.String, objReferOurSchoolBO.Tittle, ParameterDirection.Input);
                    spparam.Add("@Brochure", DbType.String, objReferOurSchoolBO.Brochure, ParameterDirection.Input);
                    spparam.Add("@Description", DbType.String, objReferOurSchoolBO.Description, ParameterDirection.Input);
                    spparam.Add("@Photo", DbType.String, objReferOurSchoolBO.Photo, ParameterDirection.Input);
                    // IsActive and CreatedOn are sent as DBNull on save and update, whatever the
                    // caller set.
                    spparam.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@CreatedBy", DbType.Int32, objReferOurSchoolBO.CreatedBy, ParameterDirection.Input);
                    spparam.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);

                }
                else if (objReferOurSchoolBO.Action.ToLower() == "Delete".ToLower())
                {
                    // Delete sends only the id, branch and the caller's IsActive; every text field
                    // and CreatedBy go as DBNull.
                    spparam.Add("@SchoolReferId", DbType.Int32, objReferOurSchoolBO.SchoolReferId, ParameterDirection.Input);
                    spparam.Add("@BranchId", DbType.Int32, objReferOurSchoolBO.BranchId, ParameterDirection.Input);
                    spparam.Add("@Brochure", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@Tittle", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@Description", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@Photo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@IsActive", DbType.Int32, objReferOurSchoolBO.IsActive, ParameterDirection.Input);
                    spparam.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);

                }
                
                else
                {
                    // Any other Action, e.g. "get", lands here and sends only BranchId with a
                    // value.
                    spparam.Add("@SchoolReferId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@BranchId", DbType.Int32, objReferOurSchoolBO.BranchId, ParameterDirection.Input);
                    spparam.Add("@Tittle", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@Brochure", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@Description", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@Photo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);

                }

                spparam.Add("@ipAddress", DbType.String, CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);

                // Output parameters; after execution they hold the procedure's result code and
                // message.
                spparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[AddUpdategetSchoolRefer]", ds, dsTbl, spparam);

                // The Int16 result code becomes a string, e.g. 1 becomes "1"; the catch block uses
                // "0".
                string Rcode = Convert.ToString(spparam.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spparam.GetOutputParamValue("@Rmessage"));


                List<ReferOurSchoolBO> referList = new List<ReferOurSchoolBO>();
                objReferOurSchoolBOList = referList;

                if (ds != null)
                {
                    // If the DataSet has no table, Tables[0] throws and the catch block builds the
                    // fallback response.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Convert.ToString turns a DBNull column into an empty string, but
                            // Convert.ToInt32 on DBNull throws InvalidCastException. A null id,
                            // branch or IsActive therefore ends in the catch block.
                            referList.Add(new ReferOurSchoolBO
                            {
                                SchoolReferId = Convert.ToInt32(dr["SchoolReferId"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                Tittle = Convert.ToString(dr["Tittle"]),
                                Description = Convert.ToString(dr["Description"]),
                                Photo = Convert.ToString(dr["Photo"]),
                                WebsiteUrl = Convert.ToString(dr["WebsiteUrl"]),
                                EmailId = Convert.ToString(dr["EmailId"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                Brochure = Convert.ToString(dr["Brochure"]),

                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                CreatedBy = Convert.ToString(dr["CreatedBy"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"]),
                                IpAddress = Convert.ToString(dr["IpAddress"]),
                            });

                        }
                        objResponse.responseObject = referList;
                        // Rmessage is copied only when rows come back.
                        objResponse.responseCode = Rcode;
                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseMessage = Rmessage;
                    }
                    else
                    {
                        // With no rows the procedure's code is kept, but the message is fixed and
                        // responseObject is not set here.
                        objResponse.responseCode = Rcode;
                        objResponse.responseMessage = "Data Not Available";
                        objResponse.RecordCount = 0;
                    }
                }

            }
            catch (Exception)
            {
                // Any failure gives code "0", count 0 and the fixed message; the exception itself
                // is discarded.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = "Data Not Available";

            }

            return objResponse;
        }
    }
}
