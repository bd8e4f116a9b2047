/*
 * Saves, updates, deletes and lists school referral records through one stored procedure and
 * returns the rows in a response object. A lazily built shared instance exposes the one method.
 * The caller's Action chooses between five parameter sets: save, update, delete, by branch, and a
 * fallback keyed on AppAccessId. After execution the output code and message are read and every
 * row becomes a SchoolReferanceBO. Any exception on the way is swallowed into a fixed fallback
 * response.
 */
using BusinessLayer.EnquiryBot.BO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.EnquiryBot.API
{
    public class SchoolReferance
    {
        /// <summary>
        /// Null until _getInstance is first read.
        /// </summary>
        private static SchoolReferance schoolReferance;
        /// <summary>
        /// Creates the object once and returns the same one on every later read, so the list
        /// property is shared by all callers.
        /// </summary>
        public static SchoolReferance _getInstance
        {
            get
            {
                if (schoolReferance == null)
                {
                    schoolReferance = new SchoolReferance();
                }
                return schoolReferance;
            }
        }

        /// <summary>
        /// Reset to a new list on each call that gets past execution; it then holds that call's
        /// rows.
        /// </summary>
        public List<SchoolReferanceBO> objSchoolReferanceBOList { get; set; }

        /// <summary>
        /// Each Action path sends its own values for a shared set of parameter names, with DBNull
        /// where a field does not apply.
        /// </summary>
        public ResponseSchoolReferanceBO AddUpdateGetSchoolReferance(SchoolReferanceBO objSchoolReferanceBO)
        {
            ResponseSchoolReferanceBO objResponse = new ResponseSchoolReferanceBO();


            try
            {
                // Reads the connection string from the application-level "Setting" table; outside
                // a web request HttpContext.Current is null and the catch block answers.
                Hashtable htSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                dal.CommandExecutor objCmdExecutor = new dal.CommandExecutor(htSetting["ConnectionString"].ToString(), true);
                DataSet ds = new DataSet();
                // The table name is passed to the data layer along with the DataSet; the code
                // below reads the result only through Tables[0].
                string[] dsTbl = new string[] { "School Referance" };

                dal.SpParameters spparam = new dal.SpParameters(dal.RdbmsType.SqlServer);
                // The Action goes to the procedure in its original casing; the checks below
                // compare it lower-cased, and a null Action throws there.
                spparam.Add("@Action", DbType.String, objSchoolReferanceBO.Action, ParameterDirection.Input);


                if (objSchoolReferanceBO.Action.ToLower() == "save" || objSchoolReferanceBO.Action.ToLower() == "update")
                {

                    // Save sends no ReferId, sends the caller's Remarks and sends ReferDate as
                    // DBNull; it adds no AdmissionDate parameter.
                    if (objSchoolReferanceBO.Action.ToLower() == "save")
                    {
                        spparam.Add("@ReferId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                        spparam.Add("@Remarks", DbType.String, objSchoolReferanceBO.Remarks, ParameterDirection.Input);
                        spparam.Add("@ReferDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    // Update sends the caller's ReferId but Remarks and AdmissionDate as DBNull,
                    // and adds no ReferDate parameter. So the two paths differ by one parameter
                    // name.
                    if (objSchoolReferanceBO.Action.ToLower() == "update")
                    {
                        spparam.Add("@Remarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                        spparam.Add("@ReferId", DbType.Int32, objSchoolReferanceBO.ReferId, ParameterDirection.Input);
                        spparam.Add("@AdmissionDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    // The fields from here on are sent with the caller's values on both save and
                    // update.
                    spparam.Add("@BranchId", DbType.Int32, objSchoolReferanceBO.BranchId, ParameterDirection.Input);
                    spparam.Add("@Name", DbType.String, objSchoolReferanceBO.Name, ParameterDirection.Input);
                    spparam.Add("@MobileNo", DbType.String, objSchoolReferanceBO.MobileNo, ParameterDirection.Input);
                    spparam.Add("@Address", DbType.String, objSchoolReferanceBO.Address, ParameterDirection.Input);
                    spparam.Add("@CurrentSchool", DbType.String, objSchoolReferanceBO.CurrentSchool, ParameterDirection.Input);
                    spparam.Add("@AppAccessId", DbType.Int32, objSchoolReferanceBO.AppAccessId, ParameterDirection.Input);
                    spparam.Add("@ReferStatus", DbType.String, objSchoolReferanceBO.ReferStatus, ParameterDirection.Input);
                    spparam.Add("@OfferApplicable", DbType.String, objSchoolReferanceBO.OfferApplicable, ParameterDirection.Input);
                    // IsActive and CreatedOn are always DBNull on save and update; CreatedBy comes
                    // from the caller.
                    spparam.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@CreatedBy", DbType.Int32, objSchoolReferanceBO.CreatedBy, ParameterDirection.Input);
                    spparam.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);

                }
                else if (objSchoolReferanceBO.Action.ToLower() == "delete")
                {
                    // Delete sends only ReferId, BranchId and the caller's IsActive with values,
                    // and IsActive is sent as a string type on this path.
                    spparam.Add("@ReferId", DbType.Int32, objSchoolReferanceBO.ReferId, ParameterDirection.Input);
                    spparam.Add("@BranchId", DbType.Int32, objSchoolReferanceBO.BranchId, ParameterDirection.Input);
                    spparam.Add("@Name", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@MobileNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@Address", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@CurrentSchool", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@AppAccessId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@ReferStatus", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@Remarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@OfferApplicable", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@IsActive", DbType.String, objSchoolReferanceBO.IsActive, ParameterDirection.Input);
                    spparam.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objSchoolReferanceBO.Action.ToLower() == "getbybranchid")
                {
                    spparam.Add("@ReferId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@BranchId", DbType.Int32, objSchoolReferanceBO.BranchId, ParameterDirection.Input);
                    spparam.Add("@Name", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@MobileNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@Address", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@CurrentSchool", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@AppAccessId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@ReferStatus", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@Remarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@OfferApplicable", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@IsActive", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    // Any other Action sends every field as DBNull except AppAccessId.
                    spparam.Add("@ReferId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@Name", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@MobileNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@Address", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@CurrentSchool", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@AppAccessId", DbType.Int32, objSchoolReferanceBO.AppAccessId, ParameterDirection.Input);
                    spparam.Add("@ReferStatus", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@Remarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@OfferApplicable", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@IsActive", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                spparam.Add("@ipAddress", DbType.String, CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);

                // Output parameters that return the procedure's result code and message.
                spparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[SaveSchooolRefrance]", ds, dsTbl, spparam);

                // Int16 code converted to text, e.g. 1 becomes "1"; the catch block uses "0".
                string Rcode = Convert.ToString(spparam.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spparam.GetOutputParamValue("@Rmessage"));


                // This local list hides the property of the same name, so the next line needs
                // "this." to store it on the instance.
                List<SchoolReferanceBO> objSchoolReferanceBOList = new List<SchoolReferanceBO>();
                this.objSchoolReferanceBOList = objSchoolReferanceBOList;

                if (ds != null)
                {
                    // Indexing Tables[0] throws if the DataSet has no table, and the catch block
                    // then builds the reply.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // DBNull text columns such as Remarks or AdmissionDate become empty
                            // strings. A DBNull in ReferId, BranchId, AppAccessId or IsActive
                            // makes Convert.ToInt32 throw, so the whole call falls to the catch
                            // block.
                            objSchoolReferanceBOList.Add(new SchoolReferanceBO
                            {
                                ReferId = Convert.ToInt32(dr["ReferId"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                Name = Convert.ToString(dr["Name"]),
                                MobileNo = Convert.ToString(dr["MobileNo"]),
                                Address = Convert.ToString(dr["Address"]),
                                CurrentSchool = Convert.ToString(dr["CurrentSchool"]),
                                AppAccessId = Convert.ToInt32(dr["AppAccessId"]),
                                Remarks = Convert.ToString(dr["Remarks"]),
                                ReferStatus = Convert.ToString(dr["ReferStatus"]),
                                OfferApplicable = Convert.ToString(dr["OfferApplicable"]),
                                ReferDate = Convert.ToString(dr["ReferDate"]),
                                AdmissionDate = Convert.ToString(dr["AdmissionDate"]),

                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                CreatedBy = Convert.ToString(dr["CreatedBy"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"]),
                                UpdatedBy = Convert.ToString(dr["UpdatedBy"]),
                                UpdatedOn = Convert.ToString(dr["UpdatedOn"]),
                                IpAddress = Convert.ToString(dr["IpAddress"]),
                            });

                        }
                        // Set only on this path; the empty and failure paths leave responseObject
                        // unassigned here.
                        objResponse.responseObject = objSchoolReferanceBOList;
                        // The message comes from the procedure only when rows exist. Otherwise
                        // the message is fixed here.
                        objResponse.responseCode = Rcode;
                        // RecordCount equals the number of rows mapped, e.g. 3 rows give 3.
                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseMessage = Rmessage;
                    }
                    else
                    {
                        // The procedure's code is still reported when no rows come back.
                        objResponse.responseCode = Rcode;
                        objResponse.responseMessage = "Data Not Available";
                        objResponse.RecordCount = 0;
                    }
                }

            }
            catch (Exception)
            {
                // Every exception, from settings, execution or row conversion, produces code "0",
                // count 0 and the fixed message, and the exception is not kept.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = "Data Not Available";

            }

            return objResponse;
        }
    }
}
