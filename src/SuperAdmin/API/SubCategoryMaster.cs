/*
 * Wraps three SQL Server stored procedures for sub-category records and their images behind one
 * shared instance reached through _getInstance. Each public method follows the same path. It reads
 * the connection string from application state and turns the request object's Action into a set of
 * named parameters. It then runs the procedure into a DataSet, maps the rows of the first result
 * table into a new list of SubCategoryMasterBO, and copies the @Rcode and @Rmessage output values
 * onto a ResponseSubCategoryMasterBO. The methods write only local variables, so nothing carries
 * over between calls. Any exception raised inside a method's try block becomes a response with
 * code "0" and the exception message instead of being thrown.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.SuperAdmin.BO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.SuperAdmin.API
{
    public class SubCategoryMaster
    {
        /// <summary>
        /// Holds the one instance handed out by _getInstance; it stays null until the getter first
        /// runs.
        /// </summary>
        private static SubCategoryMaster subCategoryMaster;
        public static SubCategoryMaster _getInstance
        {
            get
            {
                // The first read creates the instance and every later read returns that same
                // object, so all callers share it.
                if (subCategoryMaster == null)
                {
                    subCategoryMaster = new SubCategoryMaster();
                }
                return subCategoryMaster;
            }
        }
        /// <summary>
        /// Not filled; every method call builds its own list, so concurrent requests keep their own
        /// rows. Read results from responseObject rather than from this property.
        /// </summary>
        public List<SubCategoryMasterBO> objSubCategoryMasterBOList { get; set; }
        /// <summary>
        /// Saves, updates or reads sub-category rows through [Greeting].[SaveSubCategory], choosing
        /// parameter values by Action. For "save" and "update" in any letter case it sends the
        /// record's fields. For any other Action it sends only SubCategoryId and CategoryId, with
        /// every other field null, and leaves the meaning of that Action to the procedure. The
        /// result carries the procedure's code and message, the mapped rows and their count.
        /// </summary>
        public ResponseSubCategoryMasterBO AddUpdateGetSubCategoryMaster(SubCategoryMasterBO objSubCategoryMasterBO)
        {
            // Created before the try so the catch can still fill it in and the method always has
            // an object to return.
            ResponseSubCategoryMasterBO objresponseCategoryMasterBO = new ResponseSubCategoryMasterBO();
            try
            {
                System.Collections.Hashtable settings = new System.Collections.Hashtable();
                // Works only inside an ASP.NET request whose application state holds a Hashtable
                // under "Setting" with a "ConnectionString" entry. Without one, reading it throws
                // a NullReferenceException that the catch reports with code "0".
                dal.CommandExecutor cmdExecutor = new dal.CommandExecutor((string)((System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                using (DataSet ds = new DataSet())
                {
                    // Passed to ExecuteDataSet with the DataSet; the rows below are still read by
                    // index 0, not by this name.
                    string[] tableAlias = new string[] { ("Group Image") };
                    dal.SpParameters spParams = new dal.SpParameters(dal.RdbmsType.SqlServer);

                    // Action goes to the procedure with the caller's casing, while the branch test
                    // below lower-cases it. The procedure may receive "Save" while this code took
                    // the "save" branch. A null Action throws at ToLower and ends in the catch.
                    spParams.Add("@Action", DbType.String, objSubCategoryMasterBO.Action, ParameterDirection.Input);

                    if (objSubCategoryMasterBO.Action.ToLower() == "save" || objSubCategoryMasterBO.Action.ToLower() == "update")
                    {
                        // A new row has no id yet, so "save" sends null for the procedure to fill.
                        // "update" sends the existing SubCategoryId to pick the row to change.
                        if (objSubCategoryMasterBO.Action.ToLower() == "save") { spParams.Add("@SubCategoryId", System.Data.DbType.Int32, DBNull.Value, System.Data.ParameterDirection.Input); } else { spParams.Add("@SubCategoryId", System.Data.DbType.Int32, objSubCategoryMasterBO.SubCategoryId, System.Data.ParameterDirection.Input); }
                        spParams.Add("@BranchId", System.Data.DbType.Int32, objSubCategoryMasterBO.BranchId, System.Data.ParameterDirection.Input);
                        // CategoryId is a string on the object (it is filled with Convert.ToString
                        // further down) but is sent as Int32, so it has to hold a whole number.
                        spParams.Add("@CategoryId", System.Data.DbType.Int32, objSubCategoryMasterBO.CategoryId, System.Data.ParameterDirection.Input);
                        spParams.Add("@SubCategoryName", System.Data.DbType.String, objSubCategoryMasterBO.SubCategoryName, System.Data.ParameterDirection.Input);
                        spParams.Add("@AppAccessId", System.Data.DbType.Int32, objSubCategoryMasterBO.AppAccessId, System.Data.ParameterDirection.Input);
                        // IsActive, CreatedOn and UpdatedOn are always sent as null from this
                        // branch, so callers cannot set them here. CreatedBy and UpdatedBy are
                        // both sent for save and update alike.
                        spParams.Add("@IsActive", System.Data.DbType.Int32, DBNull.Value, System.Data.ParameterDirection.Input);
                        spParams.Add("@CreatedBy", System.Data.DbType.Int32, objSubCategoryMasterBO.CreatedBy, System.Data.ParameterDirection.Input);
                        spParams.Add("@CreatedOn", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                        spParams.Add("@UpdatedOn", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                        spParams.Add("@UpdatedBy", System.Data.DbType.Int32, objSubCategoryMasterBO.UpdatedBy, System.Data.ParameterDirection.Input);
                    }
                    else
                    {
                        // Every Action other than save and update lands here, including reads.
                        // Only the two ids identify what to act on.
                        spParams.Add("@SubCategoryId", System.Data.DbType.Int32, objSubCategoryMasterBO.SubCategoryId, System.Data.ParameterDirection.Input);
                        spParams.Add("@BranchId", System.Data.DbType.Int32, DBNull.Value, System.Data.ParameterDirection.Input);
                        spParams.Add("@CategoryId", System.Data.DbType.Int32, objSubCategoryMasterBO.CategoryId, System.Data.ParameterDirection.Input);
                        spParams.Add("@SubCategoryName", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                        spParams.Add("@AppAccessId", System.Data.DbType.Int32, DBNull.Value, System.Data.ParameterDirection.Input);
                        spParams.Add("@IsActive", System.Data.DbType.Int32, DBNull.Value, System.Data.ParameterDirection.Input);
                        spParams.Add("@CreatedBy", System.Data.DbType.Int32, DBNull.Value, System.Data.ParameterDirection.Input);
                        spParams.Add("@CreatedOn", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                        spParams.Add("@UpdatedOn", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                        spParams.Add("@UpdatedBy", System.Data.DbType.Int32, DBNull.Value, System.Data.ParameterDirection.Input);
                    }

                    // Sent for every Action, taken from CommonMethods.GetIPAddress.
                    spParams.Add("@IPAddress", System.Data.DbType.String, CommonMethods.GetIPAddress(), System.Data.ParameterDirection.Input);

                    // The procedure reports its outcome through these two outputs; 0 and "" are
                    // only the values sent in.
                    spParams.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                    spParams.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);

                    // The first result set fills ds.Tables[0]. If the procedure returns no result
                    // set, the Tables[0] read below throws and the catch reports code "0".
                    cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[Greeting].[SaveSubCategory]", ds, tableAlias, spParams);

                    // Convert.ToString turns a null or DBNull output into "", so responseCode is
                    // an empty string rather than null when @Rcode comes back unset.
                    string responseCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                    string responseMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                    // This local hides the property of the same name, which nothing in this method
                    // assigns.
                    List<SubCategoryMasterBO> objSubCategoryMasterBOList = new List<SubCategoryMasterBO>();
                    if (ds != null)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                // Each Int32 column goes through Convert.ToInt32, which throws on
                                // DBNull. One null BranchId, IsActive, UpdatedBy or similar value
                                // fails the whole call into the catch, and no rows are returned.
                                // String columns become "" when null.
                                objSubCategoryMasterBOList.Add(new SubCategoryMasterBO()
                                {
                                    BranchId = Convert.ToInt32(dr["BranchId"]),
                                    SubCategoryId = Convert.ToInt32(dr["SubCategoryId"]),
                                    CategoryId = Convert.ToString(dr["CategoryId"]),
                                    SubCategoryName = Convert.ToString(dr["SubCategoryName"]),
                                    AppAccessId = Convert.ToInt32(dr["AppAccessId"]),
                                    IsActive = Convert.ToInt32(dr["IsActive"]),
                                    CreatedBy = Convert.ToInt32(dr["CreatedBy"]),
                                    CreatedOn = Convert.ToString(dr["CreatedOn"]),
                                    UpdatedOn = Convert.ToString(dr["UpdatedOn"]),
                                    UpdatedBy = Convert.ToInt32(dr["UpdatedBy"]),
                                    IpAddress = Convert.ToString(dr["IpAddress"]),
                                    CategoryName = Convert.ToString(dr["CategoryName"]),
                                    CategoryLogo = Convert.ToString(dr["CategoryLogo"]),
                                });
                            }
                            objresponseCategoryMasterBO.responseObject = objSubCategoryMasterBOList;
                            objresponseCategoryMasterBO.responseCode = responseCode;
                            // RecordCount is the row count of the first table only; three returned
                            // rows give three list items and a RecordCount of 3.
                            objresponseCategoryMasterBO.RecordCount = ds.Tables[0].Rows.Count;
                            objresponseCategoryMasterBO.responseMessage = responseMessage;
                        }
                        else
                        {
                            // When no rows come back, callers see the procedure's code and
                            // message with a RecordCount of 0, and responseObject keeps its default.
                            objresponseCategoryMasterBO.responseCode = responseCode;
                            objresponseCategoryMasterBO.responseMessage = responseMessage;
                            objresponseCategoryMasterBO.RecordCount = 0;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // A failure at any step, from reading settings to mapping a row, replaces whatever
                // was set so far with code "0", a zero count and the exception text.
                // responseObject keeps any list already assigned.
                objresponseCategoryMasterBO.responseCode = "0";
                objresponseCategoryMasterBO.RecordCount = 0;
                objresponseCategoryMasterBO.responseMessage = ex.Message;
            }
            // Returned in every case; callers tell success from failure only through responseCode
            // and responseMessage.
            return objresponseCategoryMasterBO;
        }

        public ResponseSubCategoryMasterBO AddUpdateGetSubCategoryImage(SubCategoryMasterBO objSubCategoryMasterBO)
        {
            ResponseSubCategoryMasterBO objresponseCategoryMasterBO = new ResponseSubCategoryMasterBO();
            try
            {
                // Rows for @FileList. SQL Server binds a table-valued parameter by column
                // position, so these four columns must keep this order. itemNo is given no type
                // and so holds strings.
                System.Data.DataTable FileType = new System.Data.DataTable();
                FileType.Columns.AddRange(new DataColumn[4] { new DataColumn("itemNo"),
                                            new DataColumn("FilePath", typeof(string)),new DataColumn("FileType", typeof(string)),
                                            new DataColumn("FileThumbPath", typeof(string)),
                });
                int i = 1;
                // This loop runs before Action is looked at, so filePathList must not be null even
                // for "get" or "deactive"; a null list throws and the catch returns code "0".
                // Items are numbered from 1 and FileThumbPath is left empty. Two entries give rows
                // (1, first path, first type, "") and (2, second path, second type, "").
                foreach (FilePathList fPL in objSubCategoryMasterBO.filePathList)
                {
                    FileType.Rows.Add(i, fPL.FilePath, fPL.FileType, "");
                    i++;
                }

                System.Collections.Hashtable settings = new System.Collections.Hashtable();
                dal.CommandExecutor cmdExecutor = new dal.CommandExecutor((string)((System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                using (DataSet ds = new DataSet())
                {
                    string[] tableAlias = new string[] { ("Group Image") };
                    dal.SpParameters spParams = new dal.SpParameters(dal.RdbmsType.SqlServer);

                    spParams.Add("@Action", DbType.String, objSubCategoryMasterBO.Action, ParameterDirection.Input);

                    // @FileType is null here because each file's type travels in its own @FileList
                    // row. @Id and @FestivalImage are null as no image row exists yet.
                    if (objSubCategoryMasterBO.Action.ToLower() == "save")
                    {
                        spParams.Add("@SubCategoryId", System.Data.DbType.Int32, objSubCategoryMasterBO.SubCategoryId, System.Data.ParameterDirection.Input);
                        spParams.AddSQL("@FileList", System.Data.SqlDbType.Structured, FileType, System.Data.ParameterDirection.Input);
                        spParams.Add("@CategoryId", System.Data.DbType.String, objSubCategoryMasterBO.CategoryId, System.Data.ParameterDirection.Input);
                        spParams.Add("@ImgLanguage", System.Data.DbType.String, objSubCategoryMasterBO.ImgLanguage, System.Data.ParameterDirection.Input);
                        spParams.Add("@FileType", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                        spParams.Add("@IsActive", System.Data.DbType.Int32, objSubCategoryMasterBO.IsActive, System.Data.ParameterDirection.Input);
                        spParams.Add("@CreatedBy", System.Data.DbType.Int32, objSubCategoryMasterBO.CreatedBy, System.Data.ParameterDirection.Input);
                        spParams.Add("@UploadType", System.Data.DbType.String, objSubCategoryMasterBO.UploadType, System.Data.ParameterDirection.Input);
                        spParams.Add("@Id", System.Data.DbType.Int32, DBNull.Value, System.Data.ParameterDirection.Input);
                        spParams.Add("@FestivalImage", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    }
                    else if (objSubCategoryMasterBO.Action.ToLower() == "deactive" || objSubCategoryMasterBO.Action.ToLower() == "get" || objSubCategoryMasterBO.Action.ToLower() == "random")
                    {
                        // Only "deactive" names a single image by Id. "get" and "random" send a
                        // null Id, leaving SubCategoryId as the only id passed.
                        if (objSubCategoryMasterBO.Action.ToLower() == "deactive") { spParams.Add("@Id", System.Data.DbType.Int32, objSubCategoryMasterBO.Id, System.Data.ParameterDirection.Input); } else { spParams.Add("@Id", System.Data.DbType.Int32, DBNull.Value, System.Data.ParameterDirection.Input); }
                        spParams.Add("@SubCategoryId", System.Data.DbType.Int32, objSubCategoryMasterBO.SubCategoryId, System.Data.ParameterDirection.Input);
                        // The file table is still attached for reads and deactivation; it holds
                        // whatever filePathList contained, possibly no rows.
                        spParams.AddSQL("@FileList", System.Data.SqlDbType.Structured, FileType, System.Data.ParameterDirection.Input);
                        spParams.Add("@FileType", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                        spParams.Add("@ImgLanguage", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                        spParams.Add("@IsActive", System.Data.DbType.Int32, DBNull.Value, System.Data.ParameterDirection.Input);
                        spParams.Add("@CreatedBy", System.Data.DbType.Int32, DBNull.Value, System.Data.ParameterDirection.Input);
                        spParams.Add("@UploadType", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                        spParams.Add("@CategoryId", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                        spParams.Add("@FestivalImage", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    }
                    else if (objSubCategoryMasterBO.Action.ToLower() == "update")
                    {
                        // Changes one image chosen by Id. FestivalImage, FileType and ImgLanguage
                        // come from the request object, while CategoryId, IsActive, CreatedBy and
                        // UploadType are sent as null.
                        spParams.Add("@Id", System.Data.DbType.Int32, objSubCategoryMasterBO.Id, System.Data.ParameterDirection.Input);
                        spParams.Add("@CategoryId", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                        spParams.Add("@FestivalImage", System.Data.DbType.String, objSubCategoryMasterBO.FestivalImage, System.Data.ParameterDirection.Input);
                        spParams.Add("@SubCategoryId", System.Data.DbType.Int32, objSubCategoryMasterBO.SubCategoryId, System.Data.ParameterDirection.Input);
                        spParams.Add("@FileType", System.Data.DbType.String, objSubCategoryMasterBO.FileType, System.Data.ParameterDirection.Input);
                        spParams.Add("@ImgLanguage", System.Data.DbType.String, objSubCategoryMasterBO.ImgLanguage, System.Data.ParameterDirection.Input);
                        spParams.AddSQL("@FileList", System.Data.SqlDbType.Structured, FileType, System.Data.ParameterDirection.Input);
                        spParams.Add("@IsActive", System.Data.DbType.Int32, DBNull.Value, System.Data.ParameterDirection.Input);
                        spParams.Add("@CreatedBy", System.Data.DbType.Int32, DBNull.Value, System.Data.ParameterDirection.Input);
                        spParams.Add("@UploadType", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    }

                    // Added after the branch so it is present whichever Action was chosen,
                    // including an unrecognised one.
                    spParams.Add("@IPAddress", System.Data.DbType.String, CommonMethods.GetIPAddress(), System.Data.ParameterDirection.Input);

                    spParams.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                    spParams.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);

                    // Same execution and output-reading steps as the sub-category method, against
                    // the image procedure.
                    cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[AddUpdateGetSubCategoryImage]", ds, tableAlias, spParams);

                    string responseCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                    string responseMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                    List<SubCategoryMasterBO> objSubCategoryMasterBOList = new List<SubCategoryMasterBO>();
                    if (ds != null)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                // Id and SubCategoryId go through Convert.ToInt32, so a null in
                                // either column throws and the call returns code "0" with no rows.
                                // The other columns become "" when null.
                                objSubCategoryMasterBOList.Add(new SubCategoryMasterBO()
                                {
                                    CategoryId = Convert.ToString(dr["CategoryId"]),
                                    CategoryName = Convert.ToString(dr["CategoryName"]),
                                    CategoryLogo = Convert.ToString(dr["CategoryLogo"]),
                                    SubCategoryId = Convert.ToInt32(dr["SubCategoryId"]),
                                    SubCategoryName = Convert.ToString(dr["SubCategoryName"]),
                                    Id = Convert.ToInt32(dr["Id"]),
                                    FestivalImage = Convert.ToString(dr["FestivalImage"]),
                                    FileType = Convert.ToString(dr["FileType"]),
                                    ImgLanguage = Convert.ToString(dr["ImgLanguage"]),
                                    UploadType = Convert.ToString(dr["UploadType"]),
                                });
                            }
                            objresponseCategoryMasterBO.responseObject = objSubCategoryMasterBOList;
                            objresponseCategoryMasterBO.responseCode = responseCode;
                            // The count matches the list length, e.g. five image rows give
                            // RecordCount 5.
                            objresponseCategoryMasterBO.RecordCount = ds.Tables[0].Rows.Count;
                            objresponseCategoryMasterBO.responseMessage = responseMessage;
                        }
                        else
                        {
                            // With an empty first table the caller gets the procedure's code and
                            // message, a count of 0, and responseObject as the constructor left
                            // it.
                            objresponseCategoryMasterBO.responseCode = responseCode;
                            objresponseCategoryMasterBO.responseMessage = responseMessage;
                            objresponseCategoryMasterBO.RecordCount = 0;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a null filePathList or Action, ends here with code "0"
                // and the exception message.
                objresponseCategoryMasterBO.responseCode = "0";
                objresponseCategoryMasterBO.RecordCount = 0;
                objresponseCategoryMasterBO.responseMessage = ex.Message;
            }
            return objresponseCategoryMasterBO;
        }

        /// <summary>
        /// Follows the same flow as AddUpdateGetSubCategoryImage but runs
        /// [dbo].[AddUpdateGetSubCategoryImageV1]. The parameters differ in two ways: Action is
        /// lower-cased once into a local, and the "deactive", "get" and "random" branch also sends
        /// AppAccessId. The "save" and "update" branches send the same parameters as the older
        /// method, and the row mapping and error handling are identical.
        /// </summary>
        public ResponseSubCategoryMasterBO AddUpdateGetSubCategoryImageV1(SubCategoryMasterBO objSubCategoryMasterBO)
        {
            ResponseSubCategoryMasterBO objresponseCategoryMasterBO = new ResponseSubCategoryMasterBO();
            try
            {
                System.Data.DataTable FileType = new System.Data.DataTable();
                FileType.Columns.AddRange(new DataColumn[4] { new DataColumn("itemNo"),
                                            new DataColumn("FilePath", typeof(string)),new DataColumn("FileType", typeof(string)),
                                            new DataColumn("FileThumbPath", typeof(string)),
                });
                int i = 1;
                // As in the older method, this runs before the Action check, so filePathList has
                // to be set even for reads.
                foreach (FilePathList fPL in objSubCategoryMasterBO.filePathList)
                {
                    FileType.Rows.Add(i, fPL.FilePath, fPL.FileType, "");
                    i++;
                }

                System.Collections.Hashtable settings = new System.Collections.Hashtable();
                // Needs the same "Setting" Hashtable in application state; outside a request this
                // throws into the catch.
                dal.CommandExecutor cmdExecutor = new dal.CommandExecutor((string)((System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                using (DataSet ds = new DataSet())
                {
                    string[] tableAlias = new string[] { ("Group Image") };
                    dal.SpParameters spParams = new dal.SpParameters(dal.RdbmsType.SqlServer);

                    spParams.Add("@Action", DbType.String, objSubCategoryMasterBO.Action, ParameterDirection.Input);

                    // Lower-cased once so every branch test compares the same text. @Action above
                    // still carries the caller's original casing.
                    string action = objSubCategoryMasterBO.Action.ToLower();
                    if (action == "save")
                    {
                        spParams.Add("@SubCategoryId", System.Data.DbType.Int32, objSubCategoryMasterBO.SubCategoryId, System.Data.ParameterDirection.Input);
                        spParams.AddSQL("@FileList", System.Data.SqlDbType.Structured, FileType, System.Data.ParameterDirection.Input);
                        spParams.Add("@CategoryId", System.Data.DbType.String, objSubCategoryMasterBO.CategoryId, System.Data.ParameterDirection.Input);
                        spParams.Add("@ImgLanguage", System.Data.DbType.String, objSubCategoryMasterBO.ImgLanguage, System.Data.ParameterDirection.Input);
                        spParams.Add("@FileType", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                        spParams.Add("@IsActive", System.Data.DbType.Int32, objSubCategoryMasterBO.IsActive, System.Data.ParameterDirection.Input);
                        spParams.Add("@CreatedBy", System.Data.DbType.Int32, objSubCategoryMasterBO.CreatedBy, System.Data.ParameterDirection.Input);
                        spParams.Add("@UploadType", System.Data.DbType.String, objSubCategoryMasterBO.UploadType, System.Data.ParameterDirection.Input);
                        spParams.Add("@Id", System.Data.DbType.Int32, DBNull.Value, System.Data.ParameterDirection.Input);
                        spParams.Add("@FestivalImage", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    }
                    else if (action == "deactive" || action == "get" || action == "random")
                    {
                        // Cast to object so both arms of the conditional share a type. Action
                        // "Deactive" with Id 7 sends 7, while "get" or "random" sends null.
                        object imageId = action == "deactive" ? (object)objSubCategoryMasterBO.Id : DBNull.Value;
                        spParams.Add("@Id", System.Data.DbType.Int32, imageId, System.Data.ParameterDirection.Input);
                        spParams.Add("@SubCategoryId", System.Data.DbType.Int32, objSubCategoryMasterBO.SubCategoryId, System.Data.ParameterDirection.Input);
                        // Sent only from this branch; "save" and "update" do not pass AppAccessId
                        // to the V1 procedure.
                        spParams.Add("@AppAccessId", System.Data.DbType.Int32, objSubCategoryMasterBO.AppAccessId, System.Data.ParameterDirection.Input);
                        spParams.AddSQL("@FileList", System.Data.SqlDbType.Structured, FileType, System.Data.ParameterDirection.Input);
                        spParams.Add("@FileType", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                        spParams.Add("@ImgLanguage", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                        spParams.Add("@IsActive", System.Data.DbType.Int32, DBNull.Value, System.Data.ParameterDirection.Input);
                        spParams.Add("@CreatedBy", System.Data.DbType.Int32, DBNull.Value, System.Data.ParameterDirection.Input);
                        spParams.Add("@UploadType", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                        spParams.Add("@CategoryId", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                        spParams.Add("@FestivalImage", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    }
                    else if (action == "update")
                    {
                        spParams.Add("@Id", System.Data.DbType.Int32, objSubCategoryMasterBO.Id, System.Data.ParameterDirection.Input);
                        spParams.Add("@CategoryId", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                        spParams.Add("@FestivalImage", System.Data.DbType.String, objSubCategoryMasterBO.FestivalImage, System.Data.ParameterDirection.Input);
                        spParams.Add("@SubCategoryId", System.Data.DbType.Int32, objSubCategoryMasterBO.SubCategoryId, System.Data.ParameterDirection.Input);
                        spParams.Add("@FileType", System.Data.DbType.String, objSubCategoryMasterBO.FileType, System.Data.ParameterDirection.Input);
                        spParams.Add("@ImgLanguage", System.Data.DbType.String, objSubCategoryMasterBO.ImgLanguage, System.Data.ParameterDirection.Input);
                        // The update branch sends the file table too, built from whatever
                        // filePathList holds.
                        spParams.AddSQL("@FileList", System.Data.SqlDbType.Structured, FileType, System.Data.ParameterDirection.Input);
                        spParams.Add("@IsActive", System.Data.DbType.Int32, DBNull.Value, System.Data.ParameterDirection.Input);
                        spParams.Add("@CreatedBy", System.Data.DbType.Int32, DBNull.Value, System.Data.ParameterDirection.Input);
                        spParams.Add("@UploadType", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    }

                    // Added for every Action after the branch, so an unrecognised Action still
                    // sends it with the outputs.
                    spParams.Add("@IPAddress", System.Data.DbType.String, CommonMethods.GetIPAddress(), System.Data.ParameterDirection.Input);

                    spParams.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                    spParams.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);

                    // Results come back the same way as in the older method: the first result set
                    // in ds.Tables[0] and the outcome in the two output parameters.
                    cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[AddUpdateGetSubCategoryImageV1]", ds, tableAlias, spParams);

                    string responseCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                    string responseMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                    List<SubCategoryMasterBO> objSubCategoryMasterBOList = new List<SubCategoryMasterBO>();
                    if (ds != null)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            // The mapping matches the older image method column for column, so
                            // both procedures must return the same column names in their first
                            // result set.
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                objSubCategoryMasterBOList.Add(new SubCategoryMasterBO()
                                {
                                    CategoryId = Convert.ToString(dr["CategoryId"]),
                                    CategoryName = Convert.ToString(dr["CategoryName"]),
                                    CategoryLogo = Convert.ToString(dr["CategoryLogo"]),
                                    SubCategoryId = Convert.ToInt32(dr["SubCategoryId"]),
                                    SubCategoryName = Convert.ToString(dr["SubCategoryName"]),
                                    Id = Convert.ToInt32(dr["Id"]),
                                    FestivalImage = Convert.ToString(dr["FestivalImage"]),
                                    FileType = Convert.ToString(dr["FileType"]),
                                    ImgLanguage = Convert.ToString(dr["ImgLanguage"]),
                                    UploadType = Convert.ToString(dr["UploadType"]),
                                });
                            }
                            objresponseCategoryMasterBO.responseObject = objSubCategoryMasterBOList;
                            objresponseCategoryMasterBO.responseCode = responseCode;
                            objresponseCategoryMasterBO.RecordCount = ds.Tables[0].Rows.Count;
                            objresponseCategoryMasterBO.responseMessage = responseMessage;
                        }
                        else
                        {
                            // An empty first table still passes the procedure's code and message
                            // through, with a count of 0.
                            objresponseCategoryMasterBO.responseCode = responseCode;
                            objresponseCategoryMasterBO.responseMessage = responseMessage;
                            objresponseCategoryMasterBO.RecordCount = 0;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are folded into the response the same way as the other two methods: code
                // "0", zero count, exception text.
                objresponseCategoryMasterBO.responseCode = "0";
                objresponseCategoryMasterBO.RecordCount = 0;
                objresponseCategoryMasterBO.responseMessage = ex.Message;
            }
            // Always returns the response object, filled either from the procedure's outputs or
            // from the catch.
            return objresponseCategoryMasterBO;
        }
    }
}
