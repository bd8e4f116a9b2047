/*
 * Sends assign, update and fetch requests for thought categories to SQL Server stored procedures
 * and turns the returned rows into response objects. Both methods run the same way: they build a
 * table-valued list of category ids and order numbers, add a fixed set of scalar parameters chosen
 * by the lower-cased Action, and call one stored procedure. They then read two result tables,
 * categories and festival images, and attach each image to every category row with the same
 * CategoryId. The @Rcode and @Rmessage outputs are copied into the response. Any exception ends in
 * the catch, which reports code "0" and the exception message.
 */
using BusinessLayer.SuperAdmin.BO;
using BusinessLayer.CommonClass;
using dal;
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.API
{
    /// <summary>
    /// Callers reach the methods through _getInstance; the class keeps no per-request state that
    /// the methods depend on between calls.
    /// </summary>
    public class AssignThoughtCategory
    {
        #region "Refrance Variable"

        /// <summary>
        /// The single instance is created lazily without locking; each call builds its result lists
        /// locally, so concurrent requests keep their own.
        /// </summary>
        private static AssignThoughtCategory assignThoughtCategory = null;

        public static AssignThoughtCategory _getInstance
        {
            get
            {
                // The null check and the assignment are not atomic, so two first callers can each
                // create an instance; the one read last is returned to later callers.
                if (assignThoughtCategory == null)
                {
                    assignThoughtCategory = new AssignThoughtCategory();
                }

                return assignThoughtCategory;
            }
        }

        /// <summary>
        /// These list properties live on the shared instance; the methods below reset
        /// objThoughtCategoryList but return their data through local lists instead.
        /// </summary>
        public List<AssignThoughtCategoryBO> objAssignThoughtCategoryBOList { get; set; }
        public List<ThoughtCategoryList> objThoughtCategoryList { get; set; }
        public List<FestivalImageBO> objFestivalImagesList { get; set; }

        #endregion

        /// <summary>
        /// Handles the "save", "update" and other actions against
        /// [dbo].[AssignTrendingThoughtCategory] and returns the stored procedure's code and
        /// message, plus the mapped category rows, each with its matching festival images.
        /// </summary>
        public ResponseAssignThoughtCategoryBO AddUpdateGetAssignThoughtCategory(AssignThoughtCategoryBO objAssignThoughtCategoryBO)
        {
            DataSet dsGetAssignThoughtCategory = new DataSet();
            // The column layout itemNo, CategoryId, OrderNo is sent as a structured parameter, so
            // its order must match the table type the procedure expects. Columns added by name
            // alone default to string, so every value is stored as text.
            DataTable dtThoughtCategoryList = new DataTable();
            dtThoughtCategoryList.Columns.Add("itemNo");
            dtThoughtCategoryList.Columns.Add("CategoryId");
            dtThoughtCategoryList.Columns.Add("OrderNo");
            ResponseAssignThoughtCategoryBO responseAssignThoughtCategory = new ResponseAssignThoughtCategoryBO();
            try
            {
                List<AssignThoughtCategoryBO> objAssignThoughtCategoryBOList = new List<AssignThoughtCategoryBO>();
                objThoughtCategoryList = new List<ThoughtCategoryList>();

                // Reads the connection string from the application-wide "Setting" Hashtable; if
                // that entry or key is missing, the cast or indexer fails and the catch reports
                // it. An Action of null also throws on ToLower and ends in the catch.
                string _connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];

                // Only "save" fills the table-valued list here; for "update" and other actions an
                // empty table with the same columns is still sent. For example, items {CategoryId
                // "5", OrderNo 1} and {"9", 2} become rows ("0","5","1") and ("1","9","2"), with
                // the loop index as itemNo.
                if (objAssignThoughtCategoryBO.Action.ToLower() == "save")
                {
                    for (int i = 0; i < objAssignThoughtCategoryBO.ThoughtCategoryList.Count; i++)
                    {
                        ThoughtCategoryList objThoughtCategoryList_ = objAssignThoughtCategoryBO.ThoughtCategoryList[i];
                        dtThoughtCategoryList.Rows.Add(
                            i,
                            objThoughtCategoryList_.CategoryId,
                            objThoughtCategoryList_.OrderNo);

                    }
                }
                CommandExecutor objCommand = new CommandExecutor(_connectionString, true);
                // These names label the two result tables read below: index 0 holds category
                // assignments and index 1 holds festival images.
                string[] tables = new string[] { "TblAssignThoughtCategory", "FestivalImage" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objAssignThoughtCategoryBO.Action, ParameterDirection.Input);
                objSpParameters.AddSQL("@ThoughtCategoryList", SqlDbType.Structured, dtThoughtCategoryList, ParameterDirection.Input);
                // On "save" the id is sent as null so the procedure can create the record, while
                // "update" passes the existing AssignCategoryId; both send BranchId and CreatedBy.
                if(objAssignThoughtCategoryBO.Action.ToLower() == "save" || objAssignThoughtCategoryBO.Action.ToLower()=="update")
                {
                    if(objAssignThoughtCategoryBO.Action.ToLower()=="save")
                    {
                        objSpParameters.Add("@AssignCategoryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@AssignCategoryId", DbType.Int32, objAssignThoughtCategoryBO.AssignCategoryId, ParameterDirection.Input);
                    }
                    objSpParameters.Add("@BranchId", DbType.String, objAssignThoughtCategoryBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@CategoryId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@OrderNo", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.String, objAssignThoughtCategoryBO.CreatedBy, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedOn", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    // Any action other than save or update, such as a fetch, sends only BranchId
                    // with a value and leaves every other scalar input null.
                    objSpParameters.Add("@AssignCategoryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CategoryId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@OrderNo", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.String, objAssignThoughtCategoryBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedOn", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                }
                objSpParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // @Rcode and @Rmessage are output parameters; their values are read back only
                // after ExecuteDataSet has returned.
                objSpParameters.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[AssignTrendingThoughtCategory]", dsGetAssignThoughtCategory, tables, objSpParameters);
                // Convert.ToString turns a null or DBNull output into an empty string, so the
                // response code may be "" rather than null.
                string p_Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string p_Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                objAssignThoughtCategoryBOList = new List<AssignThoughtCategoryBO>();
                objThoughtCategoryList = new List<ThoughtCategoryList>();

                // With no category rows this block is skipped, so RecordCount keeps whatever value
                // the new response object starts with, and the code, message and empty list are
                // still set below.
                if (dsGetAssignThoughtCategory.Tables[0].Rows.Count > 0 && dsGetAssignThoughtCategory.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in dsGetAssignThoughtCategory.Tables[0].Rows)
                    {

                        // This local hides the property of the same name, so each category row
                        // gets its own fresh image list.
                        List<FestivalImageBO> objFestivalImagesList = new List<FestivalImageBO>();

                        // Indexing Tables[1] throws if the result holds only one table, which the
                        // catch then reports. The nested scan compares every image row with every
                        // category row.
                        if (dsGetAssignThoughtCategory.Tables[1].Rows.Count > 0)
                        {
                            foreach (DataRow dr1 in dsGetAssignThoughtCategory.Tables[1].Rows)
                            {
                                // Both CategoryId values are converted to integers before the
                                // comparison, so "7" and 7 match. A DBNull in either column makes
                                // Convert.ToInt32 throw.
                                if (Convert.ToInt32(dr["CategoryId"]) == Convert.ToInt32(dr1["CategoryId"]))
                                {
                                    // The image's CategoryId and IsActive come from the category
                                    // row dr, while the other image fields come from the image row
                                    // dr1.
                                    objFestivalImagesList.Add(new FestivalImageBO
                                    {
                                        Id = Convert.ToInt32(dr1["Id"]),
                                        ImgLanguage = Convert.ToString(dr1["ImgLanguage"]),
                                        CategoryId = Convert.ToString(dr["CategoryId"]),
                                        FestivalImage = Convert.ToString(dr1["FestivalImage"]),
                                        FileType = Convert.ToString(dr1["FileType"]),
                                        IsActive = Convert.ToInt32(dr["IsActive"]),
                                        CreatedBy = Convert.ToInt32(dr1["CreatedBy"]),

                                    });
                                }
                            }
                        }

                        // Any DBNull in an integer column here (AssignCategoryId, OrderNo,
                        // IsActive) throws and ends the call in the catch. String columns become
                        // "" instead.
                        objAssignThoughtCategoryBOList.Add(new AssignThoughtCategoryBO
                        {

                            AssignCategoryId = Convert.ToInt32(dr["AssignCategoryId"]),
                            CategoryId = Convert.ToString(dr["CategoryId"]),
                            CategoryName = Convert.ToString(dr["CategoryName"]),
                            FestivalImagesList=objFestivalImagesList,
                            CategoryLogo = Convert.ToString(dr["CategoryLogo"]),
                            BranchId = Convert.ToString(dr["BranchId"]),
                            OrderNo = Convert.ToInt32(dr["OrderNo"]),
                            IsActive = Convert.ToInt32(dr["IsActive"]),
                            CreatedBy = Convert.ToString(dr["CreatedBy"]),
                            IpAddress = Convert.ToString(dr["IpAddress"]),
                            CreatedOn = Convert.ToString(dr["CreatedOn"]),


                        });
                    }
                    responseAssignThoughtCategory.responseObject = objAssignThoughtCategoryBOList;
                    responseAssignThoughtCategory.responseCode = p_Rcode;
                    // RecordCount counts category rows only, not images. For example, 3 categories
                    // with 5 images in total gives 3.
                    responseAssignThoughtCategory.RecordCount = dsGetAssignThoughtCategory.Tables[0].Rows.Count;
                    responseAssignThoughtCategory.responseMessage = p_Rmessage;
                }
                // These lines run on both paths, so the code, message and list are returned even
                // when no category rows came back.
                responseAssignThoughtCategory.responseCode = p_Rcode;
                responseAssignThoughtCategory.responseMessage = p_Rmessage;
                responseAssignThoughtCategory.responseObject = objAssignThoughtCategoryBOList;
                return responseAssignThoughtCategory;
            }
            catch (Exception ex)
            {
                // On any exception the response carries code "0", a zero count and the exception
                // text; responseObject is not assigned here.
                responseAssignThoughtCategory.responseCode = "0";
                responseAssignThoughtCategory.RecordCount = 0;
                responseAssignThoughtCategory.responseMessage = ex.Message;
            }
            return responseAssignThoughtCategory;
        }

        public ResponseAssignThoughtCategoryBO AddUpdateGetAssignTrendingThoughtCategory(AssignThoughtCategoryBO objAssignThoughtCategoryBO)
        {
            DataSet dsGetAssignThoughtCategory = new DataSet();
            DataTable dtThoughtCategoryList = new DataTable();
            dtThoughtCategoryList.Columns.Add("itemNo");
            dtThoughtCategoryList.Columns.Add("CategoryId");
            dtThoughtCategoryList.Columns.Add("OrderNo");
            ResponseAssignThoughtCategoryBO responseAssignThoughtCategory = new ResponseAssignThoughtCategoryBO();
            try
            {
                List<AssignThoughtCategoryBO> objAssignThoughtCategoryBOList = new List<AssignThoughtCategoryBO>();
                objThoughtCategoryList = new List<ThoughtCategoryList>();

                string _connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];

                // Unlike the method above, both "save" and "update" send the list rows here, so an
                // update can replace the order of the category list.
                if (objAssignThoughtCategoryBO.Action.ToLower() == "save" || objAssignThoughtCategoryBO.Action.ToLower() == "update")
                {
                    for (int i = 0; i < objAssignThoughtCategoryBO.ThoughtCategoryList.Count; i++)
                    {
                        ThoughtCategoryList objThoughtCategoryList_ = objAssignThoughtCategoryBO.ThoughtCategoryList[i];
                        dtThoughtCategoryList.Rows.Add(
                            i,
                            objThoughtCategoryList_.CategoryId,
                            objThoughtCategoryList_.OrderNo);

                    }
                }
                CommandExecutor objCommand = new CommandExecutor(_connectionString, true);
                // The first result table here is named DashBoardTrendingCategory; index 1 is still
                // the festival image table.
                string[] tables = new string[] { "DashBoardTrendingCategory", "FestivalImage" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objAssignThoughtCategoryBO.Action, ParameterDirection.Input);
                objSpParameters.AddSQL("@ThoughtCategoryList", SqlDbType.Structured, dtThoughtCategoryList, ParameterDirection.Input);
                if (objAssignThoughtCategoryBO.Action.ToLower() == "save" || objAssignThoughtCategoryBO.Action.ToLower() == "update")
                {
                    // "save" sends a null id; "update" sends the object's AssignCategoryId as
                    // @AssignTrendingCategoryId, while "deactivate" below sends
                    // AssignTrendingCategoryId.
                    if (objAssignThoughtCategoryBO.Action.ToLower() == "save")
                    {
                        objSpParameters.Add("@AssignTrendingCategoryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@AssignTrendingCategoryId", DbType.Int32, objAssignThoughtCategoryBO.AssignCategoryId, ParameterDirection.Input);
                    }
                    objSpParameters.Add("@BranchId", DbType.String, objAssignThoughtCategoryBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@CategoryId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@OrderNo", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsShow", DbType.String, objAssignThoughtCategoryBO.IsShow, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.String, objAssignThoughtCategoryBO.CreatedBy, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedOn", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if(objAssignThoughtCategoryBO.Action.ToLower()== "deactivate")
                {
                    objSpParameters.Add("@AssignTrendingCategoryId", DbType.Int32, objAssignThoughtCategoryBO.AssignTrendingCategoryId, ParameterDirection.Input);
                    objSpParameters.Add("@CategoryId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@OrderNo", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.String, objAssignThoughtCategoryBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@IsShow", DbType.String, objAssignThoughtCategoryBO.IsShow, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedOn", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    // Any remaining action, such as a fetch, sends only BranchId with a value,
                    // with IsShow as null.
                    objSpParameters.Add("@AssignTrendingCategoryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CategoryId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@OrderNo", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.String, objAssignThoughtCategoryBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@IsShow", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedOn", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                }
                objSpParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpParameters.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);
                // The parameter set here also carries @IsShow on every branch, which the procedure
                // called by the first method does not receive.
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[AssignDashboardTrendingThoughtCategory]", dsGetAssignThoughtCategory, tables, objSpParameters);
                string p_Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string p_Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                objAssignThoughtCategoryBOList = new List<AssignThoughtCategoryBO>();
                objThoughtCategoryList = new List<ThoughtCategoryList>();

                if (dsGetAssignThoughtCategory.Tables[0].Rows.Count > 0 && dsGetAssignThoughtCategory.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in dsGetAssignThoughtCategory.Tables[0].Rows)
                    {

                        List<FestivalImageBO> objFestivalImagesList = new List<FestivalImageBO>();

                        // As above, each trending category row is matched against every image row
                        // by integer CategoryId, and each row gets its own list.
                        if (dsGetAssignThoughtCategory.Tables[1].Rows.Count > 0)
                        {
                            foreach (DataRow dr1 in dsGetAssignThoughtCategory.Tables[1].Rows)
                            {
                                if (Convert.ToInt32(dr["CategoryId"]) == Convert.ToInt32(dr1["CategoryId"]))
                                {
                                    objFestivalImagesList.Add(new FestivalImageBO
                                    {
                                        Id = Convert.ToInt32(dr1["Id"]),
                                        ImgLanguage = Convert.ToString(dr1["ImgLanguage"]),
                                        CategoryId = Convert.ToString(dr["CategoryId"]),
                                        FestivalImage = Convert.ToString(dr1["FestivalImage"]),
                                        FileType = Convert.ToString(dr1["FileType"]),
                                        IsActive = Convert.ToInt32(dr["IsActive"]),
                                        CreatedBy = Convert.ToInt32(dr1["CreatedBy"]),

                                    });
                                }
                            }
                        }

                        // IsShow is read as a string here, while IsActive is converted to an
                        // integer; a DBNull in IsActive, OrderNo or AssignTrendingCategoryId
                        // throws.
                        objAssignThoughtCategoryBOList.Add(new AssignThoughtCategoryBO
                        {

                            AssignTrendingCategoryId = Convert.ToInt32(dr["AssignTrendingCategoryId"]),
                            CategoryId = Convert.ToString(dr["CategoryId"]),
                            CategoryName = Convert.ToString(dr["CategoryName"]),
                            FestivalImagesList = objFestivalImagesList,
                            CategoryLogo = Convert.ToString(dr["CategoryLogo"]),
                            BranchId = Convert.ToString(dr["BranchId"]),
                            OrderNo = Convert.ToInt32(dr["OrderNo"]),
                            IsShow = Convert.ToString(dr["IsShow"]),
                            IsActive = Convert.ToInt32(dr["IsActive"]),
                            CreatedBy = Convert.ToString(dr["CreatedBy"]),
                            IpAddress = Convert.ToString(dr["IpAddress"]),
                            CreatedOn = Convert.ToString(dr["CreatedOn"]),


                        });
                    }
                    responseAssignThoughtCategory.responseObject = objAssignThoughtCategoryBOList;
                    responseAssignThoughtCategory.responseCode = p_Rcode;
                    // RecordCount is set only when category rows exist, counting trending
                    // categories and not images.
                    responseAssignThoughtCategory.RecordCount = dsGetAssignThoughtCategory.Tables[0].Rows.Count;
                    responseAssignThoughtCategory.responseMessage = p_Rmessage;
                }
                // The code and message are copied again whether or not rows were found, so an
                // empty fetch still returns the procedure's status and an empty list.
                responseAssignThoughtCategory.responseCode = p_Rcode;
                responseAssignThoughtCategory.responseMessage = p_Rmessage;
                responseAssignThoughtCategory.responseObject = objAssignThoughtCategoryBOList;

                return responseAssignThoughtCategory;
            }
            catch (Exception ex)
            {
                // Failures from the connection setting, a missing list on save or update, null
                // columns and database errors all end here as code "0" with the exception message.
                responseAssignThoughtCategory.responseCode = "0";
                responseAssignThoughtCategory.RecordCount = 0;
                responseAssignThoughtCategory.responseMessage = ex.Message;
            }
            return responseAssignThoughtCategory;
        }
    }
}
