/*
 * Runs one stored procedure that saves, updates, deletes or reads school facility images for a
 * branch, and returns the rows in a response object. A lazily created shared instance carries the
 * only method. The method gets the connection string from application state and fills a fixed set
 * of parameters whose values depend on the caller's Action. It then executes the procedure, reads
 * its output code and message, and converts each row into a SchoolFacilityImageBO. Row conversions
 * and setup run inside one try block, so any exception becomes a fixed fallback response.
 */
using BusinessLayer.EnquiryBot.BO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.EnquiryBot.API
{
    public class SchoolFacilityImage
    {
        /// <summary>
        /// Stays null until _getInstance is first read.
        /// </summary>
        private static SchoolFacilityImage schoolFacilityImage;
        /// <summary>
        /// Creates the instance on first use and hands out that same object afterwards, so the list
        /// property is shared by all callers.
        /// </summary>
        public static SchoolFacilityImage _getInstance
        {
            get
            {
                if (schoolFacilityImage == null)
                {
                    schoolFacilityImage = new SchoolFacilityImage();
                }
                return schoolFacilityImage;
            }
        }
        /// <summary>
        /// Given a new list on each call that reaches the mapping step; after the call it is the
        /// same list as responseObject.
        /// </summary>
        public List<SchoolFacilityImageBO> objSchoolFacilityImageBOList { get; set; }

        /// <summary>
        /// The procedure gets the same parameter names on every path; a branch sends DBNull for
        /// each field it does not use.
        /// </summary>
        public ResponseSchoolFacilityImageBO AddUpdateGetSchoolFacilityImage(SchoolFacilityImageBO objSchoolFacilityImageBO)
        {
            ResponseSchoolFacilityImageBO objResponse = new ResponseSchoolFacilityImageBO();


            try
            {
                // Requires a live HttpContext and a "Setting" entry holding "ConnectionString";
                // otherwise the exception goes to the catch block.
                Hashtable htSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                dal.CommandExecutor objCmdExecutor = new dal.CommandExecutor(htSetting["ConnectionString"].ToString(), true);
                DataSet ds = new DataSet();
                string[] dsTbl = new string[] { "Question Master" };

                dal.SpParameters spparam = new dal.SpParameters(dal.RdbmsType.SqlServer);
                // Sent exactly as the caller wrote it; only the comparisons lower-case it, and a
                // null Action throws there.
                spparam.Add("@Action", DbType.String, objSchoolFacilityImageBO.Action, ParameterDirection.Input);
                // Case is ignored, so "Update" and "UPDATE" both match.
                if (objSchoolFacilityImageBO.Action.ToLower() == "save" || objSchoolFacilityImageBO.Action.ToLower() == "update")
                {

                    if (objSchoolFacilityImageBO.Action.ToLower() == "save")
                    {
                        // Save sends no Id, leaving the procedure to assign one.
                        spparam.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        spparam.Add("@Id", DbType.Int32, objSchoolFacilityImageBO.Id, ParameterDirection.Input);
                    }
                    spparam.Add("@BranchId", DbType.Int32, objSchoolFacilityImageBO.BranchId, ParameterDirection.Input);
                    spparam.Add("@Image", DbType.String, objSchoolFacilityImageBO.Image, ParameterDirection.Input);
                    spparam.Add("@Tittle", DbType.String, objSchoolFacilityImageBO.Tittle, ParameterDirection.Input);
                    spparam.Add("@Description", DbType.String, objSchoolFacilityImageBO.Description, ParameterDirection.Input);
                    spparam.Add("@CategoryId", DbType.Int32, objSchoolFacilityImageBO.CategoryId, ParameterDirection.Input);
                    spparam.Add("@SubCategoryId", DbType.Int32, objSchoolFacilityImageBO.SubCategoryId, ParameterDirection.Input);
                    // FileType is passed as given, together with the category and subcategory ids
                    // set just above.
                    spparam.Add("@FileType", DbType.String, objSchoolFacilityImageBO.FileType, ParameterDirection.Input);
                    // IsActive and CreatedOn go as DBNull on save and update, whatever the caller
                    // set.
                    spparam.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@CreatedBy", DbType.String, objSchoolFacilityImageBO.CreatedBy, ParameterDirection.Input);
                    spparam.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);

                }
                else if (objSchoolFacilityImageBO.Action.ToLower() == "Delete".ToLower())
                {
                    // Delete keeps the Id, branch, category, subcategory, IsActive and CreatedBy
                    // values, and sends the text and file fields as DBNull.
                    spparam.Add("@Id", DbType.Int32, objSchoolFacilityImageBO.Id, ParameterDirection.Input);
                    spparam.Add("@BranchId", DbType.Int32, objSchoolFacilityImageBO.BranchId, ParameterDirection.Input);
                    spparam.Add("@Image", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@Tittle", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@Description", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@CategoryId", DbType.Int32, objSchoolFacilityImageBO.CategoryId, ParameterDirection.Input);
                    spparam.Add("@SubCategoryId", DbType.Int32, objSchoolFacilityImageBO.SubCategoryId, ParameterDirection.Input);
                    spparam.Add("@FileType", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@IsActive", DbType.Int32, objSchoolFacilityImageBO.IsActive, ParameterDirection.Input);
                    spparam.Add("@CreatedBy", DbType.String, objSchoolFacilityImageBO.CreatedBy, ParameterDirection.Input);
                    spparam.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);

                }
                else
                {
                    // Any Action that is not save, update or delete, e.g. "get", sends only
                    // BranchId, CategoryId and SubCategoryId with values.
                    spparam.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@BranchId", DbType.Int32, objSchoolFacilityImageBO.BranchId, ParameterDirection.Input);
                    spparam.Add("@Image", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@Tittle", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@Description", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@CategoryId", DbType.Int32, objSchoolFacilityImageBO.CategoryId, ParameterDirection.Input);
                    spparam.Add("@SubCategoryId", DbType.Int32, objSchoolFacilityImageBO.SubCategoryId, ParameterDirection.Input);
                    spparam.Add("@FileType", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spparam.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);

                }

                spparam.Add("@ipAddress", DbType.String, CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);

                // Output parameters that the procedure fills with its result code and message.
                spparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[SchoolFacilitiesImage]", ds, dsTbl, spparam);

                // The Int16 code is turned into text, e.g. 2 becomes "2"; the catch path uses "0".
                string Rcode = Convert.ToString(spparam.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spparam.GetOutputParamValue("@Rmessage"));
                
                
                List<SchoolFacilityImageBO> objList = new List<SchoolFacilityImageBO>();
                // The property gets the list before any rows are added, so it ends with the same
                // contents as responseObject.
                objSchoolFacilityImageBOList = objList;

                if (ds != null)
                {
                    // If the DataSet holds no table, indexing Tables[0] throws and the catch block
                    // answers.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Text columns that are DBNull become empty strings. A DBNull in Id,
                            // BranchId, CategoryId, SubCategoryId or IsActive makes
                            // Convert.ToInt32 throw, which sends the whole call to the catch
                            // block.
                            objList.Add(new SchoolFacilityImageBO
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                BranchName= Convert.ToString(dr["BranchName"]),
                                Image = Convert.ToString(dr["Image"]),
                                Tittle = Convert.ToString(dr["Tittle"]),
                                Description = Convert.ToString(dr["Description"]),
                                FileType = Convert.ToString(dr["FileType"]),
                                CategoryId = Convert.ToInt32(dr["CategoryId"]),
                                CategoryName = Convert.ToString(dr["CategoryName"]),
                                SubCategoryId = Convert.ToInt32(dr["SubCategoryId"]),
                                SubCategoryName = Convert.ToString(dr["SubCategoryName"]),

                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                CreatedBy = Convert.ToString(dr["CreatedBy"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"]),
                                IpAddress = Convert.ToString(dr["IpAddress"]),
                            });

                        }
                        // Only here is responseObject set, and the procedure's own message is used
                        // only on this path.
                        objResponse.responseObject = objList;
                        objResponse.responseCode = Rcode;
                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseMessage = Rmessage;
                    }
                    else
                    {
                        // With no rows the procedure's code is kept, but the message is replaced
                        // by the fixed text.
                        objResponse.responseCode = Rcode;
                        objResponse.responseMessage = "Data Not Available";
                        objResponse.RecordCount = 0;
                    }
                }

            }
            catch (Exception)
            {
                // Any exception yields code "0", a count of 0 and the fixed message; the exception
                // details are dropped.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = "Data Not Available";

            }

            return objResponse;
        }
    }
}
