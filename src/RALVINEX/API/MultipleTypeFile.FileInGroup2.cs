/*
 * Fetches uploaded file groups for a branch from the stored procedure
 * RALVINEX.proc_GetUploadedFileDetails2 and returns them inside a ResponseMultiTypeFileBO. Both
 * methods take their connection string from the "Setting" hashtable in application state, so they
 * must run inside an HTTP request. Each one builds the same seven filter parameters from the
 * request, choosing which to send as DBNull by the ActionResult keyword. Each then maps every
 * result row to a FileGroupList and wraps the whole list in a single MultiTypeFileBO.
 * GetFileinGroup2New also marks each file editable or not, by comparing its upload time plus a
 * per-branch minute count with the current time.
 */
using BusinessLayer.RALVINEX.BO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using System.Web;
using dal;
using System.Configuration;
using Newtonsoft.Json;
using System.Globalization;


namespace BusinessLayer.RALVINEX.API
{
    public partial class MultipleTypeFile
    {
        /// <summary>
        /// Returns the file groups matching the filters in objMTF. Each item's EditStatus is true
        /// only while the current time is before uploadDate plus the branch's minute count. The
        /// result code and message come from the procedure's output parameters. Any exception
        /// instead gives code "0" with the exception text.
        /// </summary>
        public ResponseMultiTypeFileBO GetFileinGroup2New(MultiTypeFileBO objMTF)
        {
            // The response is created before the try, so it is returned in every case; on failure
            // only the fields the catch block sets are filled.
            ResponseMultiTypeFileBO objResponse = new ResponseMultiTypeFileBO();

            // Everything that can fail is inside this try: a missing HTTP context or setting, an
            // unparseable date, a database error, or a missing or null column. All of these end in
            // the same "0" response.
            try
            {
                DataSet Ds = new DataSet();
                Hashtable Settings;

                // HttpContext.Current is null outside a request, and a missing "Setting" entry
                // leaves Settings null; either way the next line throws and the catch reports it.
                Settings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor MyCommand = new CommandExecutor((string)Settings["ConnectionString"], true);
                // The minute count is read once for the branch, before the query, and reused for
                // every row's edit deadline below.
                int minute = returnEditHomeworkPermission(objMTF.BranchId);
                // This single name is passed to ExecuteDataSet along with the DataSet. The rows
                // below are still read by position, from Ds.Tables[0].
                string[] ParameterList = new string[]
                {
                    "Student Master"
                };

                // Every branch below adds the same parameters in the same order (BranchId,
                // ClassId, SectionId, CategoryCode, FromDate, ToDate, CreateBy). The branches
                // differ only in which of these carry request values and which carry DBNull.
                SpParameters sp1 = new SpParameters(RdbmsType.SqlServer);
                // The action text goes to the procedure as given, while the branch choice below
                // compares it lowercased; a null ActionResult throws at the first comparison and
                // ends in the catch.
                sp1.Add("@Action", DbType.String, objMTF.ActionResult, ParameterDirection.Input);
                // "betweendate" filters by branch, date range and creator, and sends no category,
                // class or section.
                if (objMTF.ActionResult.ToLower() == "betweendate")
                {
                    sp1.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    sp1.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp1.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                    sp1.Add("@CategoryCode", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    // Only an empty string counts as "no date range". A null FromDate falls into
                    // the else branch, where ParseExact throws. ToDate is never checked on its
                    // own, so an empty ToDate with a set FromDate also throws.
                    if (objMTF.FromDate == "")
                    {
                        sp1.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        sp1.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        // Input must be day-month-year with dashes and two-digit day and month.
                        // ParseExact rejects any other layout, such as slashes or a single-digit
                        // day, with a FormatException.
                        DateTime dtFrom = DateTime.ParseExact(objMTF.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        DateTime dtTo = DateTime.ParseExact(objMTF.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        // The parsed dates are rewritten as year-month-day strings and passed as
                        // DbType.String, not as date values, so the procedure receives text.
                        sp1.Add("@FromDate", DbType.String, dtFrom.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        sp1.Add("@ToDate", DbType.String, dtTo.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    // Only the "betweendate" and "byuser" actions pass the creator id; every other
                    // action sends DBNull for it.
                    sp1.Add("@CreateBy", DbType.Int32, objMTF.CreatedBy, ParameterDirection.Input);

                }

                else if (objMTF.ActionResult.ToLower() == "branch")
                {
                    sp1.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    sp1.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp1.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                    // Unlike "betweendate", this action and all later ones pass the request's
                    // CategoryCode.
                    sp1.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);
                    if (objMTF.FromDate == "")
                    {
                        sp1.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        sp1.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        DateTime dtFrom = DateTime.ParseExact(objMTF.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        DateTime dtTo = DateTime.ParseExact(objMTF.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        sp1.Add("@FromDate", DbType.String, dtFrom.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        sp1.Add("@ToDate", DbType.String, dtTo.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    sp1.Add("@CreateBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);


                }
                else if (objMTF.ActionResult.ToLower() == "class")
                {
                    sp1.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    sp1.Add("@ClassId", DbType.Int32, objMTF.ClassId, ParameterDirection.Input);
                    sp1.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                    sp1.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);

                    if (objMTF.FromDate == "")
                    {
                        sp1.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        sp1.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        DateTime dtFrom = DateTime.ParseExact(objMTF.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        DateTime dtTo = DateTime.ParseExact(objMTF.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        sp1.Add("@FromDate", DbType.String, dtFrom.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        sp1.Add("@ToDate", DbType.String, dtTo.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    sp1.Add("@CreateBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);


                }
                else if (objMTF.ActionResult.ToLower() == "section")
                {

                    sp1.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    sp1.Add("@ClassId", DbType.Int32, objMTF.ClassId, ParameterDirection.Input);
                    sp1.Add("@SectionId", DbType.Int32, objMTF.SectionId, ParameterDirection.Input);

                    sp1.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);
                    if (objMTF.FromDate == "")
                    {
                        sp1.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        sp1.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        DateTime dtFrom = DateTime.ParseExact(objMTF.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        DateTime dtTo = DateTime.ParseExact(objMTF.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        sp1.Add("@FromDate", DbType.String, dtFrom.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        sp1.Add("@ToDate", DbType.String, dtTo.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    sp1.Add("@CreateBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                }
                else if (objMTF.ActionResult.ToLower() == "byuser")
                {
                    sp1.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    sp1.Add("@ClassId", DbType.Int32, objMTF.ClassId, ParameterDirection.Input);
                    sp1.Add("@SectionId", DbType.Int32, objMTF.SectionId, ParameterDirection.Input);

                    sp1.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);
                    if (objMTF.FromDate == "")
                    {
                        sp1.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        sp1.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        DateTime dtFrom = DateTime.ParseExact(objMTF.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        DateTime dtTo = DateTime.ParseExact(objMTF.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        sp1.Add("@FromDate", DbType.String, dtFrom.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        sp1.Add("@ToDate", DbType.String, dtTo.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    sp1.Add("@CreateBy", DbType.Int32, objMTF.CreatedBy, ParameterDirection.Input);

                }
                else
                {
                    sp1.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    sp1.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp1.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                    sp1.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);
                    if (objMTF.FromDate == "")
                    {
                        sp1.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        sp1.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        DateTime dtFrom = DateTime.ParseExact(objMTF.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        DateTime dtTo = DateTime.ParseExact(objMTF.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        sp1.Add("@FromDate", DbType.String, dtFrom.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        sp1.Add("@ToDate", DbType.String, dtTo.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    sp1.Add("@CreateBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                }
                // The two output parameters start at 0 and empty text; the procedure's status code
                // and message are read back from them after execution.
                sp1.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp1.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Fills Ds from the procedure's result sets and writes the output values back into
                // sp1.
                MyCommand.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.proc_GetUploadedFileDetails2", Ds, ParameterList, sp1);
                // The status code is turned into a string, so success below is tested by comparing
                // with the text "1".
                String res = Convert.ToString(sp1.GetOutputParamValue("@Rcode"));
                String responseMessage = Convert.ToString(sp1.GetOutputParamValue("@Rmessage"));
                // The procedure's code and message are copied into the response whether or not
                // rows follow, so a caller sees its own failure message as well.
                objResponse.responseCode = res;
                objResponse.responseMessage = responseMessage;
                // Rows are mapped only when the status is "1" and the first table has rows.
                // Otherwise RecordCount and responseObject keep whatever the new response held. If
                // the procedure returned no table at all, Tables[0] throws and the catch answers
                // "0".
                if (res == "1" && Ds != null && Ds.Tables[0].Rows.Count > 0)
                {
                    List<FileGroupList> fileGrupList = new List<FileGroupList>();
                    foreach (System.Data.DataRow dr in Ds.Tables[0].Rows)
                    {
                        // A DBNull or unparseable uploadDate throws here, and the whole call then
                        // fails rather than skipping the row.
                        DateTime curTime = Convert.ToDateTime(dr["uploadDate"]);
                        // Example: an upload at 10:00 with a minute count of 30 gives a deadline
                        // of 10:30. At 10:29 the status is true; from 10:30 on it is false. A
                        // count of zero or less makes the status false at once unless the upload
                        // time is in the future.
                        DateTime newTime = curTime.AddMinutes(minute); // Add Minutes
                        // DateTime.Now is the server's local time and is compared directly with
                        // the stored value, with no time-zone conversion.
                        bool status = DateTime.Now >= newTime ? false : true;

                        // Every named column must be present in the result, or the indexer throws
                        // and the call fails. Convert.ToString turns DBNull into an empty string,
                        // but Convert.ToInt32 on a DBNull fileId throws.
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
                            FileId = Convert.ToInt32(dr["fileId"]),
                            SenderName = Convert.ToString(dr["SenderName"]),
                            StudentNotReply = Convert.ToString(dr["StudentNotReply"]),
                            StudentReply = Convert.ToString(dr["StudentReply"]),

                            MagazinePath = Convert.ToString(dr["MagazinePath"]),
                            EditStatus = status,


                        });


                    };


                    // The whole row list is wrapped in one MultiTypeFileBO, and that object is
                    // placed in a one-element list, so responseObject always holds exactly one
                    // entry on success.
                    List<MultiTypeFileBO> lstMutileType = new List<MultiTypeFileBO>();

                    lstMutileType.Add(new MultiTypeFileBO { filegrouplist = fileGrupList });


                    // RecordCount is the number of result rows, which equals the number of items
                    // in filegrouplist.
                    objResponse.RecordCount = Ds.Tables[0].Rows.Count;
                    objResponse.responseObject = lstMutileType;
                }
            }
            catch (Exception ex)
            {

                // The catch answers "0" with the exception message and no records. responseObject
                // is not set on this path, since its only assignment is the last step of the try.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.RecordCount = 0;
            }

            return objResponse;
        }

        /// <summary>
        /// Runs the same query with the same parameter rules as GetFileinGroup2New but does not
        /// read the branch minute count. Its items therefore leave EditStatus at whatever
        /// FileGroupList gives it by default.
        /// </summary>
        public ResponseMultiTypeFileBO GetFileinGroup2(MultiTypeFileBO objMTF)
        {
            ResponseMultiTypeFileBO objResponse = new ResponseMultiTypeFileBO();

            try
            {
                DataSet Ds = new DataSet();
                Hashtable Settings;

                // As in the method above, this needs a live HTTP context with the "Setting" entry
                // loaded into application state.
                Settings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor MyCommand = new CommandExecutor((string)Settings["ConnectionString"], true);
                string[] ParameterList = new string[]
                {
                    "Student Master"
                };

                SpParameters sp1 = new SpParameters(RdbmsType.SqlServer);
                // ActionResult must be non-null; its lowercased value picks one of the parameter
                // branches below, and the original text is what the procedure receives.
                sp1.Add("@Action", DbType.String, objMTF.ActionResult, ParameterDirection.Input);
                if (objMTF.ActionResult.ToLower() == "betweendate")
                {
                    sp1.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    sp1.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp1.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                    sp1.Add("@CategoryCode", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    // The same date rule applies here: only "" skips the range, and a non-empty
                    // FromDate needs a ToDate in the same day-month-year form.
                    if (objMTF.FromDate == "")
                    {
                        sp1.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        sp1.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        DateTime dtFrom = DateTime.ParseExact(objMTF.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        DateTime dtTo = DateTime.ParseExact(objMTF.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        sp1.Add("@FromDate", DbType.String, dtFrom.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        sp1.Add("@ToDate", DbType.String, dtTo.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    // As above, the creator id is sent only for "betweendate" and, further down,
                    // "byuser".
                    sp1.Add("@CreateBy", DbType.Int32, objMTF.CreatedBy, ParameterDirection.Input);

                }

                else if (objMTF.ActionResult.ToLower() == "branch")
                {
                    sp1.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    sp1.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp1.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                    sp1.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);
                    if (objMTF.FromDate == "")
                    {
                        sp1.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        sp1.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        DateTime dtFrom = DateTime.ParseExact(objMTF.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        DateTime dtTo = DateTime.ParseExact(objMTF.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        sp1.Add("@FromDate", DbType.String, dtFrom.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        sp1.Add("@ToDate", DbType.String, dtTo.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    // Creator is null here, so a "branch" query is not limited to one user's
                    // uploads.
                    sp1.Add("@CreateBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);


                }
                else if (objMTF.ActionResult.ToLower() == "class")
                {
                    sp1.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    sp1.Add("@ClassId", DbType.Int32, objMTF.ClassId, ParameterDirection.Input);
                    sp1.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                    sp1.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);

                    if (objMTF.FromDate == "")
                    {
                        sp1.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        sp1.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        DateTime dtFrom = DateTime.ParseExact(objMTF.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        DateTime dtTo = DateTime.ParseExact(objMTF.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        sp1.Add("@FromDate", DbType.String, dtFrom.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        sp1.Add("@ToDate", DbType.String, dtTo.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    sp1.Add("@CreateBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);


                }
                else if (objMTF.ActionResult.ToLower() == "section")
                {

                    sp1.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    sp1.Add("@ClassId", DbType.Int32, objMTF.ClassId, ParameterDirection.Input);
                    sp1.Add("@SectionId", DbType.Int32, objMTF.SectionId, ParameterDirection.Input);

                    sp1.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);
                    if (objMTF.FromDate == "")
                    {
                        sp1.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        sp1.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        DateTime dtFrom = DateTime.ParseExact(objMTF.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        DateTime dtTo = DateTime.ParseExact(objMTF.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        sp1.Add("@FromDate", DbType.String, dtFrom.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        sp1.Add("@ToDate", DbType.String, dtTo.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    sp1.Add("@CreateBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                }
                else if (objMTF.ActionResult.ToLower() == "byuser")
                {
                    sp1.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    sp1.Add("@ClassId", DbType.Int32, objMTF.ClassId, ParameterDirection.Input);
                    sp1.Add("@SectionId", DbType.Int32, objMTF.SectionId, ParameterDirection.Input);

                    sp1.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);
                    if (objMTF.FromDate == "")
                    {
                        sp1.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        sp1.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        DateTime dtFrom = DateTime.ParseExact(objMTF.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        DateTime dtTo = DateTime.ParseExact(objMTF.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        sp1.Add("@FromDate", DbType.String, dtFrom.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        sp1.Add("@ToDate", DbType.String, dtTo.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    // Sends the request's CreatedBy together with the branch, class, section and
                    // category filters.
                    sp1.Add("@CreateBy", DbType.Int32, objMTF.CreatedBy, ParameterDirection.Input);

                }
                else
                {
                    sp1.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    sp1.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp1.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                    sp1.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);
                    if (objMTF.FromDate == "")
                    {
                        sp1.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        sp1.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        DateTime dtFrom = DateTime.ParseExact(objMTF.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        DateTime dtTo = DateTime.ParseExact(objMTF.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        sp1.Add("@FromDate", DbType.String, dtFrom.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        sp1.Add("@ToDate", DbType.String, dtTo.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    sp1.Add("@CreateBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                }
                // The output parameters are declared after all inputs, in the same order as in
                // GetFileinGroup2New.
                sp1.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp1.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                MyCommand.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.proc_GetUploadedFileDetails2", Ds, ParameterList, sp1);
                String res = Convert.ToString(sp1.GetOutputParamValue("@Rcode"));
                String responseMessage = Convert.ToString(sp1.GetOutputParamValue("@Rmessage"));
                objResponse.responseCode = res;
                objResponse.responseMessage = responseMessage;
                // The success test matches the one above: status "1" and at least one row in the
                // first table.
                if (res == "1" && Ds != null && Ds.Tables[0].Rows.Count > 0)
                {
                    List<FileGroupList> fileGrupList = new List<FileGroupList>();
                    // The column mapping is the same as in GetFileinGroup2New, including
                    // MagazinePath; only the edit-window calculation and EditStatus are left out.
                    foreach (DataRow dr in Ds.Tables[0].Rows)
                    {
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
                            FileId = Convert.ToInt32(dr["fileId"]),
                            SenderName = Convert.ToString(dr["SenderName"]),
                            StudentNotReply = Convert.ToString(dr["StudentNotReply"]),
                            StudentReply = Convert.ToString(dr["StudentReply"]),

                            MagazinePath = Convert.ToString(dr["MagazinePath"])


                        });


                    };


                    // The one-element wrapping matches the method above, so callers can read both
                    // responses the same way.
                    List<MultiTypeFileBO> lstMutileType = new List<MultiTypeFileBO>();

                    lstMutileType.Add(new MultiTypeFileBO { filegrouplist = fileGrupList });


                    objResponse.RecordCount = Ds.Tables[0].Rows.Count;
                    objResponse.responseObject = lstMutileType;
                }
            }
            catch (Exception ex)
            {

                // Failures are reported in the same shape as in GetFileinGroup2New: code "0", the
                // exception text as message, and a record count of zero.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.RecordCount = 0;
            }

            return objResponse;
        }
    }
}
