/*
 * Adds, updates, deletes or lists school categories through the [dbo].[AddUpdateGetSchoolCategory]
 * stored procedure. Caller values go into the inputs chosen by the lower-cased Action, and the
 * rest are sent as nulls. Rows of the first result table become SchoolCategoryBO objects, each
 * with a SubCategoryCount, and are returned in a ResponseSchoolCategoryBO with the procedure's
 * @Rcode and @Rmessage outputs. The class is reached through the lazily created shared instance in
 * _getInstance. Each call that gets past execution replaces objSchoolCategoryBOList on that
 * instance, and exceptions become a response with code "0".
 */
using BusinessLayer.CommonClass;
using BusinessLayer.EnquiryBot.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.EnquiryBot.API
{
    public class SchoolCategory
    {
        private static SchoolCategory schoolCategory;
        /// <summary>
        /// Builds the instance on first read and returns the same one afterwards, so state set by
        /// one caller, such as objSchoolCategoryBOList, is visible to the next.
        /// </summary>
        public static SchoolCategory _getInstance
        {
            get
            {
                if (schoolCategory == null)
                {
                    schoolCategory = new SchoolCategory();
                }
                return schoolCategory;
            }
        }

        /// <summary>
        /// Points at the list built by the latest call that reached result handling; it stays empty
        /// when that call returned no rows.
        /// </summary>
        public List<SchoolCategoryBO> objSchoolCategoryBOList { get; set; }

        #region CRUD


        /// <summary>
        /// Action chooses the inputs: "save" and "update" send the category fields, "delete" sends
        /// CategoryId, BranchId and IsActive, and anything else sends only BranchId. Matching is
        /// case-insensitive through ToLower; a null Action throws and yields the failure response.
        /// </summary>
        public ResponseSchoolCategoryBO AddUpdateGetSchoolCategory(SchoolCategoryBO objSchoolCategoryBO)
        {
            ResponseSchoolCategoryBO resSchoolCategoryBO = new ResponseSchoolCategoryBO();
            try
            {
                Hashtable hst = new Hashtable();
                // The connection string comes from the "Setting" Hashtable in application state,
                // so the call needs a live ASP.NET request; without one the failure response is
                // returned.
                CommandExecutor cmdExe = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] table_names = { "Question Master" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                //-----------------Input variables--------
                sp.Add("@Action", DbType.String, objSchoolCategoryBO.Action, ParameterDirection.Input);
                if (objSchoolCategoryBO.Action.ToLower() == "save" || objSchoolCategoryBO.Action.ToLower() == "update")
                {
                    if (objSchoolCategoryBO.Action.ToLower() == "save")
                    {
                        // On save the caller's CategoryId is not sent; update uses it to name the
                        // row.
                        sp.Add("@CategoryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        sp.Add("@CategoryId", DbType.Int32, objSchoolCategoryBO.CategoryId, ParameterDirection.Input);
                    }
                    sp.Add("@BranchId", DbType.Int32, objSchoolCategoryBO.BranchId, ParameterDirection.Input);
                    sp.Add("@CategoryName", DbType.String, objSchoolCategoryBO.CategoryName, ParameterDirection.Input);
                    sp.Add("@CategoryImage", DbType.String, objSchoolCategoryBO.CategoryImage, ParameterDirection.Input);
                    // IsActive, CreatedOn and UpdatedOn go as null on save and update, while
                    // CreatedBy and UpdatedBy come from the request object.
                    sp.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.String, objSchoolCategoryBO.CreatedBy, ParameterDirection.Input);
                    sp.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // Only the save and update branch adds @UpdatedBy and @UpdatedOn, so the
                    // delete and default branches send seven category parameters instead of nine.
                    sp.Add("@UpdatedBy", DbType.String, objSchoolCategoryBO.UpdatedBy, ParameterDirection.Input);
                    sp.Add("@UpdatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objSchoolCategoryBO.Action.ToLower() == "Delete".ToLower())
                {
                    // Delete is the one branch that passes the caller's IsActive value, alongside
                    // CategoryId and BranchId.
                    sp.Add("@CategoryId", DbType.Int32, objSchoolCategoryBO.CategoryId, ParameterDirection.Input);
                    sp.Add("@CategoryImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@BranchId", DbType.Int32, objSchoolCategoryBO.BranchId, ParameterDirection.Input);
                    sp.Add("@CategoryName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@IsActive", DbType.Int32, objSchoolCategoryBO.IsActive, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    sp.Add("@CategoryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    // For any other action BranchId is the only caller value sent, e.g. Action
                    // "Get" with BranchId 4 passes 4 and nulls for every other category field.
                    sp.Add("@BranchId", DbType.Int32, objSchoolCategoryBO.BranchId, ParameterDirection.Input);
                    sp.Add("@CategoryName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@CategoryImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                // Sent for every action after the branch parameters and ahead of the two outputs.
                sp.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                //-----------------Output variables--------
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                //----------------------------------------

                cmdExe.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[AddUpdateGetSchoolCategory]", ds, table_names, sp);
                // get Output from sp 
                string Rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                // Outputs are read after execution and converted to strings; responseCode keeps
                // the procedure's value even when no rows come back.
                string Rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                // The list is stored on the property before it is filled, so the property and
                // responseObject end up as the same list.
                List<SchoolCategoryBO> schoolCategoryList = new List<SchoolCategoryBO>();
                objSchoolCategoryBOList = schoolCategoryList;
                if (ds != null)
                {
                    // Only the first table is read. With zero rows, the procedure's message is
                    // replaced by "Data Not Available" and RecordCount is set to 0.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow drw in ds.Tables[0].Rows)
                        {
                            // A DBNull in an integer column such as SubCategoryCount makes
                            // Convert.ToInt32 throw, sending the whole call to the failure
                            // response. String columns turn DBNull into an empty string.
                            schoolCategoryList.Add(new SchoolCategoryBO()
                            {
                                CategoryId = Convert.ToInt32(drw["CategoryId"]),
                                BranchId = Convert.ToInt32(drw["BranchId"]),
                                BranchName = Convert.ToString(drw["BranchName"]),
                                CategoryName = Convert.ToString(drw["CategoryName"]),
                                CategoryImage = Convert.ToString(drw["CategoryImage"]),
                                IsActive = Convert.ToInt32(drw["IsActive"]),
                                CreatedBy = Convert.ToString(drw["CreatedBy"]),
                                CreatedOn = Convert.ToString(drw["CreatedOn"]),
                                UpdatedBy = Convert.ToString(drw["UpdatedBy"]),
                                UpdatedOn = Convert.ToString(drw["UpdatedOn"]),
                                IpAddress = Convert.ToString(drw["IpAddress"]),
                                SubCategoryCount = Convert.ToInt32(drw["SubCategoryCount"]),
                            });
                        }
                        resSchoolCategoryBO.responseObject = schoolCategoryList;
                        resSchoolCategoryBO.responseCode = Rcode;
                        // RecordCount equals the number of rows in the first table, matching the
                        // list length.
                        resSchoolCategoryBO.RecordCount = ds.Tables[0].Rows.Count;
                        resSchoolCategoryBO.responseMessage = Rmessage;
                    }
                    else
                    {
                        resSchoolCategoryBO.responseCode = Rcode;
                        resSchoolCategoryBO.responseMessage = "Data Not Available";
                        resSchoolCategoryBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception)
            {
                // Reached on any exception, with responseCode "0", RecordCount 0 and no
                // responseObject.
                resSchoolCategoryBO.responseCode = "0";
                resSchoolCategoryBO.RecordCount = 0;
                resSchoolCategoryBO.responseMessage = "Data Not Available";
            }

            return resSchoolCategoryBO;
        }
        #endregion
    }
}
