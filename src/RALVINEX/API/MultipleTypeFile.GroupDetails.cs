/*
 * Serves file-group queries and one active-status update for uploaded files by running SQL Server
 * stored procedures through CommandExecutor and SpParameters. Each method reads its connection
 * string from the application-wide "Setting" table of the current HTTP request. It fills input
 * parameters from the request object, appends the @Rcode and @Rmessage outputs and runs the
 * procedure into a new DataSet. The output code and message are copied to the response unchanged.
 * Only when the code is "1" and the first table has rows is that table turned into a row list
 * inside a single MultiTypeFileBO. Exceptions raised inside each try end as code "0" with the
 * exception text, and the methods keep no state between calls, so they can be called in any order.
 */
using BusinessLayer.RALVINEX.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web;

namespace BusinessLayer.RALVINEX.API
{
    /// <summary>
    /// Each public method follows one pattern: it builds stored procedure parameters from a
    /// MultiTypeFileBO, runs the procedure, and maps the first result table into the response.
    /// </summary>
    public partial class MultipleTypeFile
    {
        /// <summary>
        /// Not filled by the methods, which build their own lists on each call.
        /// </summary>
        public List<FileGroupList> fileGrupList { get; set; }

        /// <summary>
        /// Returns file groups for a branch, narrowed by the mode in objMTF.ActionResult. The mode
        /// decides which of BranchId, ClassId, SectionId and CategoryCode carry request values, and
        /// whether the dd-MM-yyyy FromDate and ToDate are converted and sent. Every mode sends the
        /// same six filter parameters, with unused ones as DBNull, so the procedure always receives
        /// a full set. Rows map to FileGroupList items with file counts, totals, category, class
        /// and section names.
        /// </summary>
        public ResponseMultiTypeFileBO GetFileinGroup1(MultiTypeFileBO objMTF)
        {
            // Created before the try, so this object is what comes back on every path, filled
            // either from the procedure outcome or by the catch block.
            ResponseMultiTypeFileBO ObjresMFT = new ResponseMultiTypeFileBO();
            try
            {
                // A new DataSet per call; the procedure's first result table ends up at
                // ds.Tables[0], which is the only table the mapping reads.
                DataSet ds = new DataSet();
                Hashtable hashtable = new Hashtable();

                // Reads the connection string from the "Setting" Hashtable kept in application
                // state. Outside an HTTP request HttpContext.Current is null, this line throws,
                // and the catch turns that into response code "0".
                CommandExecutor cm = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // Passed to ExecuteDataSet with the DataSet, but the code below reaches the result
                // only by index, never by this name.
                string[] tableName = { "Student Master" };

                var param = new SpParameters(RdbmsType.SqlServer);
                // @Action carries the mode string exactly as received, while the branch choice
                // below compares a lowercased copy. So "Class" and "class" pick the same
                // parameters, but the procedure sees the original casing. A null ActionResult
                // fails no later than the ToLower call and ends as code "0".
                param.Add("@Action", DbType.String, objMTF.ActionResult, ParameterDirection.Input);

                // Between-date mode: only the branch and the date range filter, while class,
                // section and category are sent as DBNull.
                if (objMTF.ActionResult.ToLower() == "betweendate")
                {
                    param.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    param.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@CategoryCode", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                    // ParseExact accepts only a two-digit day, two-digit month and four-digit year
                    // joined by hyphens. A slash-separated or null FromDate throws, and the catch
                    // reports code "0" with the parse error text. The invariant culture keeps
                    // parsing independent of the server's regional settings.
                    DateTime fromDate = DateTime.ParseExact(objMTF.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime toDate = DateTime.ParseExact(objMTF.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);

                    // Dates go out as yyyy-MM-dd strings rather than DateTime values. The
                    // day-first input is reordered so day and year swap ends while the month stays
                    // in the middle.
                    param.Add("@FromDate", DbType.String, fromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    param.Add("@ToDate", DbType.String, toDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else if (objMTF.ActionResult.ToLower() == "branch")
                {
                    // Branch mode adds the category filter to the branch and date filters; ClassId
                    // and SectionId stay DBNull.
                    param.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    param.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);

                    DateTime fromDate = DateTime.ParseExact(objMTF.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime toDate = DateTime.ParseExact(objMTF.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);

                    param.Add("@FromDate", DbType.String, fromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    param.Add("@ToDate", DbType.String, toDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else if (objMTF.ActionResult.ToLower() == "class")
                {
                    // Class mode is branch mode plus ClassId. For example, ActionResult "Class"
                    // lowercases to "class", so BranchId, ClassId and CategoryCode carry request
                    // values and only SectionId is DBNull.
                    param.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    param.Add("@ClassId", DbType.Int32, objMTF.ClassId, ParameterDirection.Input);
                    param.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);

                    DateTime fromDate = DateTime.ParseExact(objMTF.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime toDate = DateTime.ParseExact(objMTF.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);

                    param.Add("@FromDate", DbType.String, fromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    param.Add("@ToDate", DbType.String, toDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else if (objMTF.ActionResult.ToLower() == "section")
                {
                    // Section mode is the narrowest: all four ids are sent, with the same date
                    // conversion as the other dated modes.
                    param.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    param.Add("@ClassId", DbType.Int32, objMTF.ClassId, ParameterDirection.Input);
                    param.Add("@SectionId", DbType.Int32, objMTF.SectionId, ParameterDirection.Input);
                    param.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);

                    DateTime fromDate = DateTime.ParseExact(objMTF.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime toDate = DateTime.ParseExact(objMTF.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);

                    param.Add("@FromDate", DbType.String, fromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    param.Add("@ToDate", DbType.String, toDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    // Any other mode string, including an empty one, sends only BranchId, and all
                    // five other filters, dates included, are DBNull. In this case FromDate and
                    // ToDate are neither read nor parsed, so they may be absent or malformed
                    // without failing the call.
                    param.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    param.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@CategoryCode", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                // Output parameters: the procedure sets @Rcode as an Int16 status and @Rmessage as
                // text, and both are read back only after execution.
                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Runs the procedure into ds. The output parameter values exist only after this
                // call returns, which is why @Rcode and @Rmessage are read on the following lines
                // and not earlier.
                cm.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.proc_GetUploadedFileDetails1", ds, tableName, param);

                // Convert.ToString turns the Int16 code into text, so success is tested below as
                // the string "1". Any other code, such as 0, leaves RecordCount and responseObject
                // unassigned by this method.
                string rCode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));

                // Code and message are passed through whatever their value, so a caller gets the
                // procedure's own message even when no rows are mapped.
                ObjresMFT.responseCode = rCode;
                ObjresMFT.responseMessage = rMessage;

                // Rows are mapped only for code "1" with at least one row in the first table. If
                // the code is "1" but the procedure returned no table at all, ds.Tables[0] throws
                // and the catch reports code "0".
                if (rCode == "1" && ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    // A local list that shadows the property of the same name. Rows go only into
                    // this local list, which is then handed to the response.
                    List<FileGroupList> fileGrupList = new List<FileGroupList>();

                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Columns are read by name, and a column missing from the result throws
                        // ArgumentException, failing the whole call with code "0".
                        // Convert.ToString turns a database null into an empty string, so null
                        // text columns arrive as "" rather than null. The upload date column is
                        // read as "uploadDate".
                        fileGrupList.Add(new FileGroupList
                        {
                            FileCount = Convert.ToString(dr["FileCount"]),
                            CategoryName = Convert.ToString(dr["CategoryName"]),
                            totlaStudent = Convert.ToString(dr["totlaStudent"]),
                            fileCategoryCode = Convert.ToString(dr["fileCategoryCode"]),
                            FilePath = Convert.ToString(dr["FilePath"]),
                            FileTitle = Convert.ToString(dr["FileTitle"]),
                            FileDescription = Convert.ToString(dr["FileDescription"]),
                            UploadDate = Convert.ToString(dr["uploadDate"]),
                            ClassName = Convert.ToString(dr["ClassName"]),
                            SectionName = Convert.ToString(dr["SectionName"]),
                        });
                    }

                    // The whole list is wrapped in one MultiTypeFileBO inside a one-element list,
                    // so callers find every row in the filegrouplist of that single element and
                    // not one response entry per row.
                    var responseList = new List<MultiTypeFileBO>()
                    {
                        new MultiTypeFileBO
                        {
                            filegrouplist = fileGrupList
                        }
                    };

                    // RecordCount equals the number of mapped items; for example, three rows give
                    // RecordCount 3 and three FileGroupList entries.
                    ObjresMFT.RecordCount = ds.Tables[0].Rows.Count;
                    ObjresMFT.responseObject = responseList;
                }

            }
            catch (Exception ex)
            {
                // Any exception inside the try lands here: date parse errors, a missing HTTP
                // context or a missing column. The response gets code "0", the exception text as
                // message and RecordCount 0. responseObject is assigned only as the last step of
                // the success path, so after a failure this method never sets it.
                ObjresMFT.responseCode = "0";
                ObjresMFT.responseMessage = ex.Message;
                ObjresMFT.RecordCount = 0;
            }
            return ObjresMFT;
        }


        /// <summary>
        /// Lists the files of one group, identified by title, category code and upload date within
        /// a branch, through proc_GetAllGroupFileDetails. There is no mode switch: all four inputs
        /// go to the procedure as received. Rows map to FileGroupList items with FileId, FileStatus
        /// and FileType, instead of counts and class or section names.
        /// </summary>
        public ResponseMultiTypeFileBO GetFileinGroupDetails(MultiTypeFileBO objMTF)
        {
            ResponseMultiTypeFileBO ObjresMFT = new ResponseMultiTypeFileBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable hashtable = new Hashtable();

                CommandExecutor cm = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] tableName = { "Student Master" };

                var param = new SpParameters(RdbmsType.SqlServer);
                param.Add("@FileTitle", DbType.String, objMTF.FileTitle, ParameterDirection.Input);
                param.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);
                // UploadDate is sent as text exactly as received, with none of the parsing or
                // reordering used in GetFileinGroup1. Its format must already match what the
                // procedure compares against.
                param.Add("@Uploaddate", DbType.String, objMTF.UploadDate, ParameterDirection.Input);
                param.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cm.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.proc_GetAllGroupFileDetails", ds, tableName, param);

                string rCode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));

                ObjresMFT.responseCode = rCode;
                ObjresMFT.responseMessage = rMessage;

                // Same success test as the other methods: code "1" and at least one row, with a
                // missing first table ending as code "0" through the catch.
                if (rCode == "1" && ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    List<FileGroupList> fileGrupList = new List<FileGroupList>();

                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // FileId goes through Convert.ToInt32, so a database null there throws
                        // InvalidCastException and fails the call with code "0". The text columns,
                        // by contrast, simply become empty strings.
                        fileGrupList.Add(new FileGroupList
                        {
                            FileId = Convert.ToInt32(dr["FileId"]),
                            FileStatus = Convert.ToString(dr["FileStatus"]),
                            CategoryName = Convert.ToString(dr["CategoryName"]),
                            totlaStudent = Convert.ToString(dr["totlaStudent"]),
                            fileCategoryCode = Convert.ToString(dr["fileCategoryCode"]),
                            FilePath = Convert.ToString(dr["FilePath"]),
                            FileTitle = Convert.ToString(dr["FileTitle"]),
                            FileDescription = Convert.ToString(dr["FileDescription"]),
                            UploadDate = Convert.ToString(dr["uploadDate"]),
                            FileType = Convert.ToString(dr["FileType"]),
                        });
                    }

                    var responseList = new List<MultiTypeFileBO>()
                    {
                        new MultiTypeFileBO
                        {
                            filegrouplist = fileGrupList
                        }
                    };

                    ObjresMFT.RecordCount = ds.Tables[0].Rows.Count;
                    ObjresMFT.responseObject = responseList;
                }

            }
            catch (Exception ex)
            {
                // Same failure handling as GetFileinGroup1: code "0", the exception text and
                // RecordCount 0.
                ObjresMFT.responseCode = "0";
                ObjresMFT.responseMessage = ex.Message;
                ObjresMFT.RecordCount = 0;
            }
            return ObjresMFT;
        }

        /// <summary>
        /// Takes the same four group filters as GetFileinGroupDetails plus an optional FileId and
        /// calls proc_GetAllGroupFileDetailsNew1. Rows also carry MagazinePath.
        /// </summary>
        public ResponseMultiTypeFileBO GetAllGroupFileDetailsNew1(MultiTypeFileBO objMTF)
        {
            ResponseMultiTypeFileBO ObjresMFT = new ResponseMultiTypeFileBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable hashtable = new Hashtable();

                CommandExecutor cm = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] tableName = { "Student Master" };

                var param = new SpParameters(RdbmsType.SqlServer);
                param.Add("@FileTitle", DbType.String, objMTF.FileTitle, ParameterDirection.Input);
                param.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);
                param.Add("@Uploaddate", DbType.String, objMTF.UploadDate, ParameterDirection.Input);
                param.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);

                // A null FileId is sent explicitly as DBNull.Value, so @FileId is always present
                // in the call; any other value is passed as Int32.
                if (objMTF.FileId == null)
                {
                    param.Add("@FileId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    param.Add("@FileId", DbType.Int32, objMTF.FileId, ParameterDirection.Input);
                }
                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cm.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.proc_GetAllGroupFileDetailsNew1", ds, tableName, param);

                string rCode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));

                ObjresMFT.responseCode = rCode;
                ObjresMFT.responseMessage = rMessage;

                // Mapping runs only on code "1" with rows; otherwise the response holds just the
                // procedure's code and message.
                if (rCode == "1" && ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    List<FileGroupList> fileGrupList = new List<FileGroupList>();

                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // MagazinePath is read like the other text columns. The result set must
                        // include it, or the column lookup throws and the call reports code "0".
                        fileGrupList.Add(new FileGroupList
                        {
                            FileId = Convert.ToInt32(dr["FileId"]),
                            FileStatus = Convert.ToString(dr["FileStatus"]),
                            CategoryName = Convert.ToString(dr["CategoryName"]),
                            totlaStudent = Convert.ToString(dr["totlaStudent"]),
                            fileCategoryCode = Convert.ToString(dr["fileCategoryCode"]),
                            FilePath = Convert.ToString(dr["FilePath"]),
                            FileTitle = Convert.ToString(dr["FileTitle"]),
                            FileDescription = Convert.ToString(dr["FileDescription"]),
                            UploadDate = Convert.ToString(dr["uploadDate"]),
                            FileType = Convert.ToString(dr["FileType"]),
                            MagazinePath = Convert.ToString(dr["MagazinePath"]),
                        });
                    }

                    var responseList = new List<MultiTypeFileBO>()
                    {
                        new MultiTypeFileBO
                        {
                            filegrouplist = fileGrupList
                        }
                    };

                    // RecordCount again counts rows of the first table only, matching the length
                    // of filegrouplist.
                    ObjresMFT.RecordCount = ds.Tables[0].Rows.Count;
                    ObjresMFT.responseObject = responseList;
                }

            }
            catch (Exception ex)
            {
                ObjresMFT.responseCode = "0";
                ObjresMFT.responseMessage = ex.Message;
                ObjresMFT.RecordCount = 0;
            }
            return ObjresMFT;
        }

        /// <summary>
        /// Takes exactly the inputs of GetFileinGroupDetails but calls
        /// proc_GetAllGroupFileDetails1. It also maps StartDate, StartTime, EndDate and EndTime for
        /// each file.
        /// </summary>
        public ResponseMultiTypeFileBO GetFileinGroupDetails1(MultiTypeFileBO objMTF)
        {
            ResponseMultiTypeFileBO ObjresMFT = new ResponseMultiTypeFileBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable hashtable = new Hashtable();

                CommandExecutor cm = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] tableName = { "Student Master" };

                var param = new SpParameters(RdbmsType.SqlServer);
                param.Add("@FileTitle", DbType.String, objMTF.FileTitle, ParameterDirection.Input);
                param.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);
                param.Add("@Uploaddate", DbType.String, objMTF.UploadDate, ParameterDirection.Input);
                param.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cm.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.proc_GetAllGroupFileDetails1", ds, tableName, param);

                string rCode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));

                ObjresMFT.responseCode = rCode;
                ObjresMFT.responseMessage = rMessage;

                if (rCode == "1" && ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    List<FileGroupList> fileGrupList = new List<FileGroupList>();

                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // The four schedule columns pass through Convert.ToString, so they stay as
                        // text in whatever form the procedure returns, with nulls becoming empty
                        // strings and no date or time parsing here.
                        fileGrupList.Add(new FileGroupList
                        {
                            FileId = Convert.ToInt32(dr["FileId"]),
                            FileStatus = Convert.ToString(dr["FileStatus"]),
                            CategoryName = Convert.ToString(dr["CategoryName"]),
                            totlaStudent = Convert.ToString(dr["totlaStudent"]),
                            fileCategoryCode = Convert.ToString(dr["fileCategoryCode"]),
                            FilePath = Convert.ToString(dr["FilePath"]),
                            FileTitle = Convert.ToString(dr["FileTitle"]),
                            FileDescription = Convert.ToString(dr["FileDescription"]),
                            UploadDate = Convert.ToString(dr["uploadDate"]),
                            FileType = Convert.ToString(dr["FileType"]),
                            StartDate = Convert.ToString(dr["StartDate"]),
                            StartTime = Convert.ToString(dr["StartTime"]),
                            EndDate = Convert.ToString(dr["EndDate"]),
                            EndTime = Convert.ToString(dr["EndTime"]),
                        });
                    }

                    var responseList = new List<MultiTypeFileBO>()
                    {
                        new MultiTypeFileBO
                        {
                            filegrouplist = fileGrupList
                        }
                    };

                    ObjresMFT.RecordCount = ds.Tables[0].Rows.Count;
                    ObjresMFT.responseObject = responseList;
                }

            }
            catch (Exception ex)
            {
                ObjresMFT.responseCode = "0";
                ObjresMFT.responseMessage = ex.Message;
                ObjresMFT.RecordCount = 0;
            }
            return ObjresMFT;
        }

        /// <summary>
        /// Sets the active flag of a set of files and returns the rows the procedure reports back.
        /// File ids arrive as one comma-separated string and go to the procedure as a table-valued
        /// parameter, alongside title, category code, upload date and IsActive. Unlike the read
        /// methods, it sends no BranchId.
        /// </summary>
        public ResponseMultiTypeFileBO UpdateFileActiveStatus(MultiTypeFileBO objMTF)
        {
            ResponseMultiTypeFileBO ObjresMFT = new ResponseMultiTypeFileBO();
            try
            {
                // One-column table for @FileIdList. Columns.Add with only a name creates a string
                // column, so ids travel as text and are not checked as numbers on this side.
                DataTable dtList = new DataTable();
                dtList.Columns.Add("FileId");

                // An empty FileIdList leaves the table with zero rows, and the table is still
                // sent. A null FileIdList passes this test, Split then throws, and the call ends
                // with code "0".
                if(objMTF.FileIdList != string.Empty)
                {
                    // Split keeps every piece as it is: "4,7,9" gives rows "4", "7" and "9".
                    // Spaces are not trimmed, so "4, 7" gives " 7", and "4,,9" adds a row holding
                    // an empty string.
                    string[] IDS = objMTF.FileIdList.Split(',');

                    for (int i = 0; i < IDS.Length; i++)
                    {
                        dtList.Rows.Add(IDS[i]);
                    }
                }

                DataSet ds = new DataSet();
                Hashtable hashtable = new Hashtable();

                CommandExecutor cm = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] tableName = { "Student Master" };

                var param = new SpParameters(RdbmsType.SqlServer);
                param.Add("@FileTitle", DbType.String, objMTF.FileTitle, ParameterDirection.Input);
                param.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);
                param.Add("@Uploaddate", DbType.String, objMTF.UploadDate, ParameterDirection.Input);
                // IsActive is sent as DbType.String, whatever type the request object holds it in.
                param.Add("@IsActive", DbType.String, objMTF.IsActive, ParameterDirection.Input);
                // SqlDbType.Structured passes the whole DataTable as one table-valued parameter,
                // so all ids reach the procedure in a single call rather than one call per id.
                param.AddSQL("@FileIdList", SqlDbType.Structured, dtList, ParameterDirection.Input);

                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cm.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.UpdateActiveStatusofFile", ds, tableName, param);

                string rCode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));

                ObjresMFT.responseCode = rCode;
                ObjresMFT.responseMessage = rMessage;

                // On code "1" the returned rows are mapped like the group queries, but without
                // FileType or schedule columns.
                if (rCode == "1" && ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    List<FileGroupList> fileGrupList = new List<FileGroupList>();

                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        fileGrupList.Add(new FileGroupList
                        {
                            FileId = Convert.ToInt32(dr["FileId"]),
                            FileStatus = Convert.ToString(dr["FileStatus"]),
                            CategoryName = Convert.ToString(dr["CategoryName"]),
                            totlaStudent = Convert.ToString(dr["totlaStudent"]),
                            fileCategoryCode = Convert.ToString(dr["fileCategoryCode"]),
                            FilePath = Convert.ToString(dr["FilePath"]),
                            FileTitle = Convert.ToString(dr["FileTitle"]),
                            FileDescription = Convert.ToString(dr["FileDescription"]),
                            UploadDate = Convert.ToString(dr["uploadDate"]),
                        });
                    }

                    var responseList = new List<MultiTypeFileBO>()
                    {
                        new MultiTypeFileBO
                        {
                            filegrouplist = fileGrupList
                        }
                    };

                    ObjresMFT.RecordCount = ds.Tables[0].Rows.Count;
                    ObjresMFT.responseObject = responseList;
                }

            }
            catch (Exception ex)
            {
                // If the failure comes from mapping the returned rows, the procedure has already
                // run. So code "0" here does not by itself mean that no status was changed.
                ObjresMFT.responseCode = "0";
                ObjresMFT.responseMessage = ex.Message;
                ObjresMFT.RecordCount = 0;
            }
            return ObjresMFT;
        }

        /// <summary>
        /// Lists per-student records for a single file through
        /// proc_GetAllStudentFileDetailsByFIleId. Each record carries student identity, class and
        /// section, and read and response state. The result goes into studentList of the wrapper
        /// object instead of filegrouplist.
        /// </summary>
        public ResponseMultiTypeFileBO GetFileStudentHistory(MultiTypeFileBO objMTF)
        {
            ResponseMultiTypeFileBO ObjresMFT = new ResponseMultiTypeFileBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable hashtable = new Hashtable();

                CommandExecutor cm = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] tableName = { "Student Master" };

                var param = new SpParameters(RdbmsType.SqlServer);
                // @FileId is declared as DbType.String here, while GetAllGroupFileDetailsNew1
                // declares the same name as Int32. This method has no DBNull substitution, so the
                // value goes out as held.
                param.Add("@FileId", DbType.String, objMTF.FileId, ParameterDirection.Input);
                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cm.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.proc_GetAllStudentFileDetailsByFIleId", ds, tableName, param);

                string rCode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));

                ObjresMFT.responseCode = rCode;
                ObjresMFT.responseMessage = rMessage;

                if (rCode == "1" && ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    // A FileStudentList collection, not FileGroupList, since each row describes
                    // one student's copy of the file.
                    List<FileStudentList> fileStudentList = new List<FileStudentList>();

                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Four columns use Convert.ToInt32: FileId, studentFileHistoryId,
                        // StudentId and RollNo. A database null in any of them throws and fails
                        // the call with code "0". Null text columns such as ReadDate or
                        // NotificationResponse become empty strings, and IsRead is kept as text
                        // rather than a boolean.
                        fileStudentList.Add(new FileStudentList
                        {
                            FileId = Convert.ToInt32(dr["FileId"]),
                            studentFileHistoryId = Convert.ToInt32(dr["studentFileHistoryId"]),
                            CategoryName = Convert.ToString(dr["CategoryName"]),
                            StudentId  = Convert.ToInt32(dr["StudentId"]),
                            RollNo = Convert.ToInt32(dr["RollNo"]),
                            StudentName = Convert.ToString(dr["StudentName"]),
                            FatherName = Convert.ToString(dr["FatherName"]),
                            MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                            EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                            ImagePath = Convert.ToString(dr["ImagePath"]),
                            ClassName = Convert.ToString(dr["ClassName"]),
                            SectionName = Convert.ToString(dr["SectionName"]),
                            FilePath = Convert.ToString(dr["FilePath"]),
                            FileType = Convert.ToString(dr["FileType"]),
                            FileTitle = Convert.ToString(dr["FileTitle"]),
                            FileDescription = Convert.ToString(dr["FileDescription"]),
                            uploadDate = Convert.ToString(dr["uploadDate"]),
                            NotificationResponse = Convert.ToString(dr["NotificationResponse"]),
                            StudentFileStatus = Convert.ToString(dr["StudentFileStatus"]),
                            IsRead = Convert.ToString(dr["IsRead"]),
                            ReadDate = Convert.ToString(dr["ReadDate"]),
                        });
                    }

                    // As in the group methods, one MultiTypeFileBO wraps the full list, here in
                    // studentList, so a caller reads every student row from that single element.
                    var responseList = new List<MultiTypeFileBO>()
                    {
                        new MultiTypeFileBO
                        {
                            studentList = fileStudentList
                        }
                    };

                    // RecordCount is the number of student rows, which can differ from one per
                    // student only if the procedure returns several rows for one student.
                    ObjresMFT.RecordCount = ds.Tables[0].Rows.Count;
                    ObjresMFT.responseObject = responseList;
                }

            }
            catch (Exception ex)
            {
                // Failures end like the other methods: code "0", the exception text as message,
                // RecordCount 0 and no student list.
                ObjresMFT.responseCode = "0";
                ObjresMFT.responseMessage = ex.Message;
                ObjresMFT.RecordCount = 0;
            }
            return ObjresMFT;
        }
    }
}
