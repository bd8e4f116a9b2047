/*
 * Adds, updates, deletes or lists school subcategories by calling
 * [dbo].[AddUpdateGetSchoolSubCategory] with inputs chosen from the lower-cased Action. It maps
 * the first result table into SchoolSubCategoryBO objects that also carry the parent CategoryName
 * and BranchName. The list, the row count and the procedure's @Rcode and @Rmessage outputs come
 * back in a ResponseSchoolSubCategoryBO. Callers use the shared instance created on first read of
 * _getInstance, and each call that reaches result handling replaces objSchoolSubCategoryBOList on
 * it. Any exception produces a response with code "0" instead of propagating.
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
    public class SchoolSubCategory
    {
        private static SchoolSubCategory schoolSubCategory;
        /// <summary>
        /// Lazily creates one instance and returns it on every later read, so
        /// objSchoolSubCategoryBOList is shared among callers.
        /// </summary>
        public static SchoolSubCategory _getInstance
        {
            get
            {
                if (schoolSubCategory == null)
                {
                    schoolSubCategory = new SchoolSubCategory();
                }
                return schoolSubCategory;
            }
        }

        /// <summary>
        /// Set by each call to the list it is about to fill; it is empty after a call whose result
        /// had no rows.
        /// </summary>
        public List<SchoolSubCategoryBO> objSchoolSubCategoryBOList { get; set; }

        #region CRUD


        /// <summary>
        /// Action, compared case-insensitively, selects the inputs: "save" and "update" send every
        /// subcategory field, "delete" sends the ids and IsActive, and any other action sends
        /// CategoryId and BranchId with the rest null. Every branch sends the caller's CategoryId
        /// and BranchId. A null Action throws on ToLower and returns the failure response.
        /// </summary>
        public ResponseSchoolSubCategoryBO AddUpdateGetSchoolSubCategory(SchoolSubCategoryBO objSchoolSubCategoryBO)
        {
            ResponseSchoolSubCategoryBO resSchoolSubCategoryBO = new ResponseSchoolSubCategoryBO();
            try
            {
                Hashtable hst = new Hashtable();
                // Needs HttpContext.Current and the "Setting" Hashtable in application state for
                // the connection string; if either is missing the exception is caught and the
                // failure response returned.
                CommandExecutor cmdExe = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] table_names = { "Question Master" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                //-----------------Input variables--------
                sp.Add("@Action", DbType.String, objSchoolSubCategoryBO.Action, ParameterDirection.Input);
                if (objSchoolSubCategoryBO.Action.ToLower() == "save" || objSchoolSubCategoryBO.Action.ToLower() == "update")
                {
                    if (objSchoolSubCategoryBO.Action.ToLower() == "save")
                    {
                        // Save leaves SubCategoryId null and ignores the caller's value; update
                        // sends it to name the row being changed.
                        sp.Add("@SubCategoryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        sp.Add("@SubCategoryId", DbType.Int32, objSchoolSubCategoryBO.SubCategoryId, ParameterDirection.Input);
                    }
                    sp.Add("@SubCategoryName", DbType.String, objSchoolSubCategoryBO.SubCategoryName, ParameterDirection.Input);
                    sp.Add("@SubCategoryImage", DbType.String, objSchoolSubCategoryBO.SubCategoryImage, ParameterDirection.Input);
                    sp.Add("@CategoryId", DbType.Int32, objSchoolSubCategoryBO.CategoryId, ParameterDirection.Input);
                    sp.Add("@BranchId", DbType.Int32, objSchoolSubCategoryBO.BranchId, ParameterDirection.Input);
                    // This branch passes the caller's IsActive on save and update, while CreatedOn
                    // and UpdatedOn are still sent as null.
                    sp.Add("@IsActive", DbType.Int32, objSchoolSubCategoryBO.IsActive, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.String, objSchoolSubCategoryBO.CreatedBy, ParameterDirection.Input);
                    sp.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@UpdatedBy", DbType.String, objSchoolSubCategoryBO.UpdatedBy, ParameterDirection.Input);
                    sp.Add("@UpdatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);

                }
                else if (objSchoolSubCategoryBO.Action.ToLower() == "Delete".ToLower())
                {
                    // Delete sends SubCategoryId, CategoryId, BranchId and IsActive from the
                    // request and omits @UpdatedBy and @UpdatedOn, so it adds eight parameters
                    // where the other two branches add ten.
                    sp.Add("@SubCategoryId", DbType.Int32, objSchoolSubCategoryBO.SubCategoryId, ParameterDirection.Input);
                    sp.Add("@CategoryId", DbType.Int32, objSchoolSubCategoryBO.CategoryId, ParameterDirection.Input);
                    sp.Add("@BranchId", DbType.Int32, objSchoolSubCategoryBO.BranchId, ParameterDirection.Input);
                    sp.Add("@SubCategoryName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@SubCategoryImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@IsActive", DbType.Int32, objSchoolSubCategoryBO.IsActive, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    sp.Add("@SubCategoryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@SubCategoryName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@SubCategoryImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // For a list request the caller's CategoryId and BranchId are the only values
                    // sent, e.g. CategoryId 2 and BranchId 4 pass 2 and 4 with nulls for the other
                    // eight fields.
                    sp.Add("@CategoryId", DbType.Int32, objSchoolSubCategoryBO.CategoryId, ParameterDirection.Input);
                    sp.Add("@BranchId", DbType.Int32, objSchoolSubCategoryBO.BranchId, ParameterDirection.Input);
                    sp.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@UpdatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@UpdatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                // Named @IpAddress here, with a capital I, and added for every action.
                sp.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                //-----------------Output variables--------
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // Both outputs are read back after execution; @Rcode is turned into a string for
                // responseCode, e.g. 1 becomes "1".
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                //----------------------------------------

                cmdExe.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[AddUpdateGetSchoolSubCategory]", ds, table_names, sp);
                // get Output from sp 
                string Rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                // The local list has the same name as the property, so the next line needs this.
                // to reach the property. Without it the local would be assigned to itself and the
                // property would keep the previous call's list.
                List<SchoolSubCategoryBO> objSchoolSubCategoryBOList = new List<SchoolSubCategoryBO>();
                this.objSchoolSubCategoryBOList = objSchoolSubCategoryBOList;
                if (ds != null)
                {
                    // Only the first table is read. With no rows, responseObject stays unset,
                    // RecordCount is 0, and the procedure's message is replaced by "Data Not
                    // Available" while its Rcode is kept.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow drw in ds.Tables[0].Rows)
                        {
                            // Integer columns throw on DBNull through Convert.ToInt32 and a
                            // missing column throws on lookup; either one abandons the rows read
                            // so far and returns the failure response. String columns map DBNull
                            // to an empty string.
                            objSchoolSubCategoryBOList.Add(new SchoolSubCategoryBO()
                            {
                                SubCategoryId = Convert.ToInt32(drw["SubCategoryId"]),
                                SubCategoryName = Convert.ToString(drw["SubCategoryName"]),
                                SubCategoryImage = Convert.ToString(drw["SubCategoryImage"]),
                                CategoryId = Convert.ToInt32(drw["CategoryId"]),
                                BranchId = Convert.ToInt32(drw["BranchId"]),
                                BranchName = Convert.ToString(drw["BranchName"]),
                                CategoryName = Convert.ToString(drw["CategoryName"]),
                                IsActive = Convert.ToInt32(drw["IsActive"]),
                                CreatedBy = Convert.ToString(drw["CreatedBy"]),
                                CreatedOn = Convert.ToString(drw["CreatedOn"]),
                                UpdatedBy = Convert.ToString(drw["UpdatedBy"]),
                                UpdatedOn = Convert.ToString(drw["UpdatedOn"]),
                                IpAddress = Convert.ToString(drw["IpAddress"]),
                            });
                        }
                        resSchoolSubCategoryBO.responseObject = objSchoolSubCategoryBOList;
                        resSchoolSubCategoryBO.responseCode = Rcode;
                        // RecordCount is the row count of the first table, so for 5 rows the list
                        // and RecordCount both hold 5.
                        resSchoolSubCategoryBO.RecordCount = ds.Tables[0].Rows.Count;
                        resSchoolSubCategoryBO.responseMessage = Rmessage;
                    }
                    else
                    {
                        resSchoolSubCategoryBO.responseCode = Rcode;
                        resSchoolSubCategoryBO.responseMessage = "Data Not Available";
                        resSchoolSubCategoryBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception)
            {
                // Any exception ends here with responseCode "0", RecordCount 0 and no list in
                // responseObject.
                resSchoolSubCategoryBO.responseCode = "0";
                resSchoolSubCategoryBO.RecordCount = 0;
                resSchoolSubCategoryBO.responseMessage = "Data Not Available";
            }

            return resSchoolSubCategoryBO;
        }
        #endregion
    }
}
