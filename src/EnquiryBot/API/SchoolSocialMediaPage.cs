/*
 * Saves, updates, deletes and reads the page links attached to a branch's social-media entries
 * through one stored procedure, choosing per Action which parameters carry the caller's values.
 * AddUpdateGetSchoolSocialMediaPage builds those parameters and adds the caller's IP address and
 * the output code and message. It runs the procedure and maps each returned row, which also
 * carries the entry's Name and MediaIcon, to a SchoolSocialMediaPageBO. The class is reached
 * through a lazily created shared instance, and failures are reported as a code "0" response
 * rather than thrown.
 */
using BusinessLayer.EnquiryBot.BO;
using System;
using System.Collections.Generic;
using dal;
using System.Data;
using System.Collections;
using System.Web;
using BusinessLayer.CommonClass;

namespace BusinessLayer.EnquiryBot.API
{
    public class SchoolSocialMediaPage
    {
        private static SchoolSocialMediaPage schoolSocialMediaPage;

        /// <summary>
        /// Creates the instance on first read and returns that same object afterwards, so all
        /// callers share objSchoolSocialMediaPageBOList.
        /// </summary>
        public static SchoolSocialMediaPage _getInstance
        {
            get
            {
                if (schoolSocialMediaPage == null)
                {
                    schoolSocialMediaPage = new SchoolSocialMediaPage();

                }

                return schoolSocialMediaPage;
            }
        }

        public List<SchoolSocialMediaPageBO> objSchoolSocialMediaPageBOList { get; set; }

        public ResponseSchoolSocialMediaPageBO AddUpdateGetSchoolSocialMediaPage(SchoolSocialMediaPageBO objSchoolSocialMediaPageBO)
        {
            ResponseSchoolSocialMediaPageBO objResponseSchoolSocialMediaPageBO = new ResponseSchoolSocialMediaPageBO();
            try
            {
                Hashtable obj_Hashtable = new Hashtable();

                CommandExecutor ce = new CommandExecutor((string)(((((Hashtable)HttpContext.Current.Application["Setting"])))["ConnectionString"]), true);
                DataSet ds = new DataSet();
                string[] TableNames = new string[]
                {
                 "Question Master",
                };

                SpParameters param = new SpParameters(RdbmsType.SqlServer);
                param.Add("@Action", DbType.String, objSchoolSocialMediaPageBO.Action, ParameterDirection.Input);
                // Action matching is case-insensitive through ToLower, so "Save" and "save" both
                // reach this branch. A null Action throws and the catch returns code "0".
                if (objSchoolSocialMediaPageBO.Action.ToLower() == "save" || objSchoolSocialMediaPageBO.Action.ToLower() == "update")
                {

                    // A save sends UrlId as DBNull regardless of the caller's value, while an
                    // update passes it, e.g. Action "update" with UrlId 12 sends 12.
                    if (objSchoolSocialMediaPageBO.Action.ToLower() == "save")
                        param.Add("@UrlId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    else
                        param.Add("@UrlId", DbType.Int32, objSchoolSocialMediaPageBO.UrlId, ParameterDirection.Input);
                    // Save and update pass DetailId, BranchId, PageUrl and CreatedBy from the
                    // caller. IsActive, CreatedOn and UpdatedOn go as DBNull, and no UpdatedBy
                    // parameter is added.
                    param.Add("@DetailId", DbType.Int32, objSchoolSocialMediaPageBO.DetailId, ParameterDirection.Input);
                    param.Add("@BranchId", DbType.Int32, objSchoolSocialMediaPageBO.BranchId, ParameterDirection.Input);
                    param.Add("@PageUrl", DbType.String, objSchoolSocialMediaPageBO.PageUrl, ParameterDirection.Input);
                    param.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@CreatedBy", DbType.String, objSchoolSocialMediaPageBO.CreatedBy, ParameterDirection.Input);
                    param.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@UpdatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objSchoolSocialMediaPageBO.Action.ToLower() == "Delete".ToLower())
                {
                    // Delete identifies the link by the caller's UrlId, DetailId and BranchId;
                    // PageUrl and the audit fields go as DBNull.
                    param.Add("@UrlId", DbType.Int32, objSchoolSocialMediaPageBO.UrlId, ParameterDirection.Input);
                    param.Add("@DetailId", DbType.Int32, objSchoolSocialMediaPageBO.DetailId, ParameterDirection.Input);
                    param.Add("@BranchId", DbType.Int32, objSchoolSocialMediaPageBO.BranchId, ParameterDirection.Input);
                    param.Add("@PageUrl", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@UpdatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objSchoolSocialMediaPageBO.Action.ToLower() == "getbydetailid".ToLower())
                {
                    // The "getbydetailid" branch, matched in any letter case, sends the caller's
                    // UrlId, DetailId, BranchId and CreatedBy. It differs from the final branch
                    // only in passing DetailId.
                    param.Add("@UrlId", DbType.Int32, objSchoolSocialMediaPageBO.UrlId, ParameterDirection.Input);
                    param.Add("@DetailId", DbType.Int32, objSchoolSocialMediaPageBO.DetailId, ParameterDirection.Input);
                    param.Add("@BranchId", DbType.Int32, objSchoolSocialMediaPageBO.BranchId, ParameterDirection.Input);
                    param.Add("@PageUrl", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@CreatedBy", DbType.String, objSchoolSocialMediaPageBO.CreatedBy, ParameterDirection.Input);
                    param.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@UpdatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    // Any other Action sends UrlId, BranchId and CreatedBy with DetailId as
                    // DBNull. An unrecognised Action such as "get" therefore still runs the
                    // procedure with these inputs.
                    param.Add("@UrlId", DbType.Int32, objSchoolSocialMediaPageBO.UrlId, ParameterDirection.Input);
                    param.Add("@DetailId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@BranchId", DbType.Int32, objSchoolSocialMediaPageBO.BranchId, ParameterDirection.Input);
                    param.Add("@PageUrl", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@CreatedBy", DbType.String, objSchoolSocialMediaPageBO.CreatedBy, ParameterDirection.Input);
                    param.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@UpdatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                // Every Action also sends the caller's IP address from CommonMethods, plus the
                // Rcode and Rmessage outputs whose values are read back after the call.
                param.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ce.ExecuteDataSet(CommandType.StoredProcedure, "[SaveUpdateGetSocialMediaPageLink]", ds, TableNames, param);


                // Rcode comes back as a number and is turned into a string, so 1 becomes "1". A
                // null or DBNull output becomes an empty string through Convert.ToString.
                string rCode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));



                List<SchoolSocialMediaPageBO> lstSchoolSocialMediaPageBO = new List<SchoolSocialMediaPageBO>();
                // The shared property is set to this call's list before rows are added, so after
                // the call it reflects the most recent request.
                objSchoolSocialMediaPageBOList = lstSchoolSocialMediaPageBO;
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // UrlId, DetailId, BranchId and IsActive pass through Convert.ToInt32,
                            // which throws on DBNull, so a single such row sends the whole call to
                            // the catch. Null text columns become empty strings.
                            lstSchoolSocialMediaPageBO.Add(new SchoolSocialMediaPageBO()
                            {
                                UrlId = Convert.ToInt32(dr["UrlId"]),
                                DetailId = Convert.ToInt32(dr["DetailId"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                PageUrl = Convert.ToString(dr["PageUrl"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                Name = Convert.ToString(dr["Name"]),
                                MediaIcon = Convert.ToString(dr["MediaIcon"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                CreatedBy = Convert.ToString(dr["CreatedBy"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"]),
                                UpdatedBy = Convert.ToString(dr["UpdatedBy"]),
                                UpdatedOn = Convert.ToString(dr["UpdatedOn"]),
                                IpAddress = Convert.ToString(dr["IpAddress"])
                            });
                        }

                        // The procedure's message is only passed back when rows are returned; a
                        // save or delete that returns no rows reports "Data Not Available".
                        objResponseSchoolSocialMediaPageBO.responseObject = lstSchoolSocialMediaPageBO;
                        objResponseSchoolSocialMediaPageBO.responseCode = rCode;
                        // RecordCount is the row count of the first table, e.g. two links give 2
                        // and a two-item list.
                        objResponseSchoolSocialMediaPageBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseSchoolSocialMediaPageBO.responseMessage = rMessage;
                    }
                    else
                    {                      
                        // An empty result keeps the procedure's Rcode but not its message. An
                        // update that returns no rows therefore carries whatever code the
                        // procedure set, together with "Data Not Available".
                        objResponseSchoolSocialMediaPageBO.responseCode = rCode;
                        objResponseSchoolSocialMediaPageBO.responseMessage = "Data Not Available";
                        objResponseSchoolSocialMediaPageBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {

                // Any exception lands here with code "0", zero records and no responseObject; the
                // exception's own message is not passed on.
                objResponseSchoolSocialMediaPageBO.responseCode = "0";
                objResponseSchoolSocialMediaPageBO.RecordCount = 0;
                objResponseSchoolSocialMediaPageBO.responseMessage = "Data Not Available";
            }
            return objResponseSchoolSocialMediaPageBO;
        }
    }
}
