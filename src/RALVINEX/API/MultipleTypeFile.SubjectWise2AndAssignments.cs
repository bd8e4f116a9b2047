/*
 * Fetches file details scoped by branch, class, section, category and subject identifiers by
 * calling one of two SQL Server stored procedures, then reshapes the first result table into a
 * list of FileGroupList rows. Each method reads a connection string from the Hashtable stored
 * under Application["Setting"]. It builds an SpParameters set whose contents depend on the
 * lowercased ActionResult, runs the procedure, and reads back the @Rcode and @Rmessage output
 * parameters. Rows are mapped and wrapped in a single MultiTypeFileBO only when @Rcode comes back
 * as "1" and the first table has rows. An exception inside either try, from the settings lookup to
 * the row mapping, becomes responseCode "0" carrying the exception message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.RALVINEX.BO;
using dal;
using System.Collections;
using System.Configuration;
using System.Web;

namespace BusinessLayer.RALVINEX.API
{
    public partial class MultipleTypeFile
    {

        public ResponseMultiTypeFileBO GetFileinGroup2SubjectWise(MultiTypeFileBO objMTF)
        {

            // make an object for the response methods.
            ResponseMultiTypeFileBO objres = new ResponseMultiTypeFileBO();

            // The settings lookup, parameter building, database call and row mapping all sit
            // inside this try. A missing settings entry, a null ActionResult, a badly formatted
            // date or a missing column therefore each ends in the catch with responseCode "0"
            // instead of escaping as an exception.
            try
            {
                DataSet ds = new DataSet();
                // The application-level Hashtable must hold a string under "ConnectionString". If
                // "Setting" is absent, the cast yields null and the indexer on the next line
                // throws NullReferenceException. If HttpContext.Current is null, for example when
                // called outside a web request, this line itself throws. The catch reports either
                // case.
                Hashtable setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor ce = new CommandExecutor((string)setting["ConnectionString"], true);
                // This single name is passed with the DataSet into ExecuteDataSet. The code below
                // reads only ds.Tables[0].
                string[] tblNames = { "Student Master" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                // @Action carries ActionResult in its original casing. Only the branch choice
                // below lowercases it, so "Branch" and "branch" select the same parameter set but
                // reach the procedure as different strings.
                sp.Add("@Action", DbType.String, objMTF.ActionResult, ParameterDirection.Input);

                // ToLower on a null ActionResult throws NullReferenceException, so callers must
                // always set it. Any value not matched by the named branches falls through to the
                // final else.
                if (objMTF.ActionResult.ToLower() == "betweendate")
                {
                    // For "betweendate", BranchId is the only id forwarded. ClassId, SectionId and
                    // CategoryCode go as DBNull, and @SubjectId is not added in this branch at
                    // all.
                    sp.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    sp.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@CategoryCode", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    // Only FromDate is tested. When it is exactly "", both dates go as DBNull and
                    // ToDate is ignored, whatever it holds. A null FromDate is not equal to "", so
                    // it reaches ParseExact, which throws ArgumentNullException into the catch.
                    if (objMTF.FromDate == "")
                    {
                        sp.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        sp.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);

                    }
                    else{
                        string FromDate = objMTF.FromDate;
                        string ToDate = objMTF.ToDate;
                        // ParseExact with "dd-MM-yyyy" demands a two-digit day and month separated
                        // by dashes. Slashes or a single-digit day throw FormatException and end
                        // in responseCode "0". InvariantCulture keeps the parse independent of the
                        // server's locale.
                        DateTime d = DateTime.ParseExact(FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        DateTime d1 = DateTime.ParseExact(ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        // Reformatting to "yyyy-MM-dd" swaps the ends of the text, so
                        // day-month-year input leaves as year-month-day. The values are added as
                        // DbType.String, not as dates, so the procedure receives this text form.
                        string Curdate = d.ToString("yyyy-MM-dd");
                        string Curdate1 = d1.ToString("yyyy-MM-dd");
                        sp.Add("@FromDate", DbType.String, Curdate, ParameterDirection.Input);
                        sp.Add("@ToDate", DbType.String, Curdate1, ParameterDirection.Input);
                    }
                    // betweendate, byuser and subject forward CreatedBy as @CreateBy. The branch,
                    // class and section actions and the final else send DBNull instead.
                    sp.Add("@CreateBy", DbType.Int32, objMTF.CreatedBy, ParameterDirection.Input);
                }
                else if (objMTF.ActionResult.ToLower() == "branch")
                {
                    sp.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    sp.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    // Unlike betweendate, the branch level forwards the caller's CategoryCode.
                    // ClassId and SectionId stay DBNull, and @SubjectId is again left out.
                    sp.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);
                    if (objMTF.FromDate == "")
                    {
                        sp.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        sp.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);

                    }
                    else
                    {
                        string FromDate = objMTF.FromDate;
                        string ToDate = objMTF.ToDate;
                        DateTime d = DateTime.ParseExact(FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        DateTime d1 = DateTime.ParseExact(ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        string Curdate = d.ToString("yyyy-MM-dd");
                        string Curdate1 = d1.ToString("yyyy-MM-dd");
                        sp.Add("@FromDate", DbType.String, Curdate, ParameterDirection.Input);
                        sp.Add("@ToDate", DbType.String, Curdate1, ParameterDirection.Input);
                    }
                    sp.Add("@CreateBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objMTF.ActionResult.ToLower() == "class")
                {
                    // The class level adds ClassId on top of the branch-level parameters.
                    // SectionId remains DBNull, and @SubjectId is still not added.
                    sp.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    sp.Add("@ClassId", DbType.Int32, objMTF.ClassId, ParameterDirection.Input);
                    sp.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);
                    if (objMTF.FromDate == "")
                    {
                        sp.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        sp.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);

                    }
                    else
                    {
                        string FromDate = objMTF.FromDate;
                        string ToDate = objMTF.ToDate;
                        DateTime d = DateTime.ParseExact(FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        DateTime d1 = DateTime.ParseExact(ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        string Curdate = d.ToString("yyyy-MM-dd");
                        string Curdate1 = d1.ToString("yyyy-MM-dd");
                        sp.Add("@FromDate", DbType.String, Curdate, ParameterDirection.Input);
                        sp.Add("@ToDate", DbType.String, Curdate1, ParameterDirection.Input);
                    }
                    sp.Add("@CreateBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objMTF.ActionResult.ToLower() == "section")
                {
                    sp.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    sp.Add("@ClassId", DbType.Int32, objMTF.ClassId, ParameterDirection.Input);
                    sp.Add("@SectionId", DbType.Int32, objMTF.SectionId, ParameterDirection.Input);
                    sp.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);
                    // From the section level onward, SubjectId is forwarded as a string parameter.
                    // The betweendate, branch and class actions never add it.
                    sp.Add("@SubjectId", DbType.String, objMTF.SubjectId, ParameterDirection.Input);

                    if (objMTF.FromDate == "")
                    {
                        sp.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        sp.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);

                    }
                    else
                    {
                        string FromDate = objMTF.FromDate;
                        string ToDate = objMTF.ToDate;
                        DateTime d = DateTime.ParseExact(FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        DateTime d1 = DateTime.ParseExact(ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        string Curdate = d.ToString("yyyy-MM-dd");
                        string Curdate1 = d1.ToString("yyyy-MM-dd");
                        sp.Add("@FromDate", DbType.String, Curdate, ParameterDirection.Input);
                        sp.Add("@ToDate", DbType.String, Curdate1, ParameterDirection.Input);
                    }

                    sp.Add("@CreateBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objMTF.ActionResult.ToLower() == "byuser")
                {
                    // byuser sends the same ids as section, but it also forwards CreatedBy as
                    // @CreateBy instead of DBNull.
                    sp.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    sp.Add("@ClassId", DbType.Int32, objMTF.ClassId, ParameterDirection.Input);
                    sp.Add("@SectionId", DbType.Int32, objMTF.SectionId, ParameterDirection.Input);
                    sp.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);
                    sp.Add("@SubjectId", DbType.String, objMTF.SubjectId, ParameterDirection.Input);
                    if (objMTF.FromDate == "")
                    {
                        sp.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        sp.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);

                    }
                    else
                    {
                        string FromDate = objMTF.FromDate;
                        string ToDate = objMTF.ToDate;
                        DateTime d = DateTime.ParseExact(FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        DateTime d1 = DateTime.ParseExact(ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        string Curdate = d.ToString("yyyy-MM-dd");
                        string Curdate1 = d1.ToString("yyyy-MM-dd");
                        sp.Add("@FromDate", DbType.String, Curdate, ParameterDirection.Input);
                        sp.Add("@ToDate", DbType.String, Curdate1, ParameterDirection.Input);
                    }
                    
                    sp.Add("@CreateBy", DbType.Int32, objMTF.CreatedBy, ParameterDirection.Input);
                }
                else if (objMTF.ActionResult.ToLower() == "subject")
                {
                    // subject parses both dates without the empty-string check used by the other
                    // actions. An empty or null FromDate or ToDate therefore makes ParseExact
                    // throw, and the call returns responseCode "0". Callers must always supply
                    // both dates in this mode.
                    sp.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    sp.Add("@ClassId", DbType.Int32, objMTF.ClassId, ParameterDirection.Input);
                    sp.Add("@SectionId", DbType.Int32, objMTF.SectionId, ParameterDirection.Input);
                    sp.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);
                    string FromDate = objMTF.FromDate;
                    string ToDate = objMTF.ToDate;
                    DateTime d = DateTime.ParseExact(FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime d1 = DateTime.ParseExact(ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    string Curdate = d.ToString("yyyy-MM-dd");
                    string Curdate1 = d1.ToString("yyyy-MM-dd");
                    sp.Add("@FromDate", DbType.String, Curdate, ParameterDirection.Input);
                    sp.Add("@ToDate", DbType.String, Curdate1, ParameterDirection.Input);
                    sp.Add("@SubjectId", DbType.String, objMTF.SubjectId, ParameterDirection.Input);
                    sp.Add("@CreateBy", DbType.Int32, objMTF.CreatedBy, ParameterDirection.Input);
                }
                else
                {
                    // Any ActionResult not matched above, including an empty string, forwards
                    // every id and SubjectId with @CreateBy as DBNull. This is the same shape as
                    // the section action.
                    sp.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    sp.Add("@ClassId", DbType.Int32, objMTF.ClassId, ParameterDirection.Input);
                    sp.Add("@SectionId", DbType.Int32, objMTF.SectionId, ParameterDirection.Input);
                    sp.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);
                    sp.Add("@SubjectId", DbType.String, objMTF.SubjectId, ParameterDirection.Input);
                    if (objMTF.FromDate == "")
                    {
                        sp.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        sp.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);

                    }
                    else
                    {
                        string FromDate = objMTF.FromDate;
                        string ToDate = objMTF.ToDate;
                        DateTime d = DateTime.ParseExact(FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        DateTime d1 = DateTime.ParseExact(ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        string Curdate = d.ToString("yyyy-MM-dd");
                        string Curdate1 = d1.ToString("yyyy-MM-dd");
                        sp.Add("@FromDate", DbType.String, Curdate, ParameterDirection.Input);
                        sp.Add("@ToDate", DbType.String, Curdate1, ParameterDirection.Input);
                    }
                    sp.Add("@CreateBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                // The two output parameters are added after the branch-specific inputs, so every
                // branch shares them. The 0 and "" given here are only initial values; the method
                // reads the values again after execution.
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The code after this call reads ds.Tables[0] and the output values from this same
                // sp instance, so it relies on this call filling both.
                ce.ExecuteDataSet(CommandType.StoredProcedure, "[RALVINEX].[proc_GetUploadedFileDetails2Working6june2023]", ds, tblNames, sp);
                // Convert.ToString turns a null output value into "" and a numeric 1 into "1", so
                // the success test below is a text comparison. Any code other than "1" skips the
                // mapping but still passes the code and message through.
                var rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                var rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));


                // The procedure's code and message are copied before the success check. A non-"1"
                // code therefore reaches the caller with its message, and responseObject stays
                // unset.
                objres.responseCode = rcode;
                objres.responseMessage = rmessage;


                if (rcode == "1")
                {
                    // Tables[0] throws IndexOutOfRangeException if the procedure returned no
                    // result set, and the catch reports it. With code "1" but zero rows,
                    // responseObject and RecordCount keep the response object's initial values.
                    if (ds != null && ds.Tables[0].Rows.Count > 0)
                    {
                        List<FileGroupList> fileGrupList = new List<FileGroupList>();

                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Each row becomes one FileGroupList. The braces below form a plain
                            // statement block, not an object initializer, so the assignments run
                            // as ordinary statements on filelist.
                            FileGroupList filelist = new FileGroupList();
                            {


                                // Convert.ToString turns DBNull into "", so null text columns
                                // arrive as empty strings. A column missing from the result throws
                                // ArgumentException, which abandons the whole list and returns
                                // responseCode "0".
                                filelist.FileCount = Convert.ToString(dr["FileCount"]);
                                filelist.CategoryName = Convert.ToString(dr["CategoryName"]);
                                filelist.totlaStudent = Convert.ToString(dr["totlaStudent"]);
                                filelist.fileCategoryCode = Convert.ToString(dr["fileCategoryCode"]);
                                filelist.FilePath = Convert.ToString(dr["FilePath"]);
                                filelist.FileTitle = Convert.ToString(dr["FileTitle"]);
                                filelist.FileDescription = Convert.ToString(dr["FileDescription"]);
                                filelist.UploadDate = Convert.ToString(dr["uploadDate"]);
                               
                                filelist.ClassName = Convert.ToString(dr["ClassName"]);
                                filelist.SectionName = Convert.ToString(dr["SectionName"]);
                                // fileId goes through Convert.ToInt32. A DBNull or non-numeric
                                // value throws, and the entire call fails with code "0" rather
                                // than skipping that row.
                                filelist.FileId = Convert.ToInt32(dr["fileId"]);
                                filelist.SenderName = Convert.ToString(dr["SenderName"]);
                                filelist.StudentNotReply = Convert.ToString(dr["StudentNotReply"]);
                                filelist.StudentReply = Convert.ToString(dr["StudentReply"]);
                                filelist.MagazinePath = Convert.ToString(dr["MagazinePath"]);
                                filelist.SubjectName = Convert.ToString(dr["SubjectName"]);


                            };
                            fileGrupList.Add(filelist);


                        }
                        // Every row goes into the filegrouplist of one MultiTypeFileBO, so
                        // responseObject holds a one-element list. For example, 12 result rows
                        // give Lst.Count 1 with 12 entries inside and RecordCount 12.
                        List<MultiTypeFileBO> Lst = new List<MultiTypeFileBO>();
                        Lst.Add(new MultiTypeFileBO()
                        {
                            filegrouplist = fileGrupList


                        });
                        objres.RecordCount = ds.Tables[0].Rows.Count;
                        objres.responseObject = Lst;
                    }

                }

            }
            catch (Exception ex)
            {
                // The catch overwrites the code and message and resets RecordCount to 0.
                // responseObject is assigned only as the last step of a success, so on this path
                // it remains unset.
                objres.responseCode = "0";
                objres.responseMessage = ex.Message;
                objres.RecordCount = 0;
            }
            // The same object is returned on every path, holding either the mapped rows or the
            // error details.
            return objres;
        }
        public ResponseMultiTypeFileBO GetFileinGroupAssignmentSubjectWise(MultiTypeFileBO objMTF)
        {

            // make an object for the response methods.
            ResponseMultiTypeFileBO objres = new ResponseMultiTypeFileBO();

            // As in the first method, every failure from here on is turned into responseCode "0"
            // with the exception message.
            try
            {
                DataSet ds = new DataSet();
                Hashtable setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor ce = new CommandExecutor((string)setting["ConnectionString"], true);
                string[] tblNames = { "Student Master" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@Action", DbType.String, objMTF.ActionResult, ParameterDirection.Input);
                // Unlike the first method, every named action here parses FromDate and ToDate
                // without an empty-string check. Each named action therefore needs both dates in
                // "dd-MM-yyyy" form; only the final else sends DBNull dates.
                if (objMTF.ActionResult.ToLower() == "betweendate")
                {
                    sp.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    sp.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    // betweendate sends CategoryCode as the constant 0, not DBNull or the caller's
                    // value. Unlike the first method's betweendate, it forwards SubjectId.
                    sp.Add("@CategoryCode", DbType.Int32,0, ParameterDirection.Input);
                    sp.Add("@SubjectId", DbType.String, objMTF.SubjectId, ParameterDirection.Input);
                    string FromDate = objMTF.FromDate;
                    string ToDate = objMTF.ToDate;
                    DateTime d = DateTime.ParseExact(FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime d1 = DateTime.ParseExact(ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    string Curdate = d.ToString("yyyy-MM-dd");
                    string Curdate1 = d1.ToString("yyyy-MM-dd");
                    sp.Add("@FromDate", DbType.String, Curdate, ParameterDirection.Input);
                    sp.Add("@ToDate", DbType.String, Curdate1, ParameterDirection.Input);
                }
                else if (objMTF.ActionResult.ToLower() == "branch")
                {
                    // branch and branchwithsubject build identical parameter sets, and so do the
                    // class and section pairs further down. Within each pair only the @Action text
                    // differs, so any difference in results comes from the procedure.
                    sp.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    sp.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);
                    string FromDate = objMTF.FromDate;
                    string ToDate = objMTF.ToDate;
                    DateTime d = DateTime.ParseExact(FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime d1 = DateTime.ParseExact(ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    string Curdate = d.ToString("yyyy-MM-dd");
                    string Curdate1 = d1.ToString("yyyy-MM-dd");
                    sp.Add("@FromDate", DbType.String, Curdate, ParameterDirection.Input);
                    sp.Add("@ToDate", DbType.String, Curdate1, ParameterDirection.Input);
                    sp.Add("@SubjectId", DbType.String, objMTF.SubjectId, ParameterDirection.Input);
                }
                else if (objMTF.ActionResult.ToLower() == "branchwithsubject")
                {
                    // Same branch-level parameters as above, with BranchId and CategoryCode
                    // forwarded and class and section left as DBNull.
                    sp.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    sp.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);
                    string FromDate = objMTF.FromDate;
                    string ToDate = objMTF.ToDate;
                    DateTime d = DateTime.ParseExact(FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime d1 = DateTime.ParseExact(ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    string Curdate = d.ToString("yyyy-MM-dd");
                    string Curdate1 = d1.ToString("yyyy-MM-dd");
                    sp.Add("@FromDate", DbType.String, Curdate, ParameterDirection.Input);
                    sp.Add("@ToDate", DbType.String, Curdate1, ParameterDirection.Input);
                    sp.Add("@SubjectId", DbType.String, objMTF.SubjectId, ParameterDirection.Input);
                }
                else if (objMTF.ActionResult.ToLower() == "class")
                {
                    // Class-level actions forward ClassId and keep SectionId as DBNull. Both dates
                    // are still required.
                    sp.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    sp.Add("@ClassId", DbType.Int32, objMTF.ClassId, ParameterDirection.Input);
                    sp.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);
                    string FromDate = objMTF.FromDate;
                    string ToDate = objMTF.ToDate;
                    DateTime d = DateTime.ParseExact(FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime d1 = DateTime.ParseExact(ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    string Curdate = d.ToString("yyyy-MM-dd");
                    string Curdate1 = d1.ToString("yyyy-MM-dd");
                    sp.Add("@FromDate", DbType.String, Curdate, ParameterDirection.Input);
                    sp.Add("@ToDate", DbType.String, Curdate1, ParameterDirection.Input);
                    sp.Add("@SubjectId", DbType.String, objMTF.SubjectId, ParameterDirection.Input);
                }
                else if (objMTF.ActionResult.ToLower() == "classwithsubject")
                {
                    sp.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    sp.Add("@ClassId", DbType.Int32, objMTF.ClassId, ParameterDirection.Input);
                    sp.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);
                    string FromDate = objMTF.FromDate;
                    string ToDate = objMTF.ToDate;
                    DateTime d = DateTime.ParseExact(FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime d1 = DateTime.ParseExact(ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    string Curdate = d.ToString("yyyy-MM-dd");
                    string Curdate1 = d1.ToString("yyyy-MM-dd");
                    sp.Add("@FromDate", DbType.String, Curdate, ParameterDirection.Input);
                    sp.Add("@ToDate", DbType.String, Curdate1, ParameterDirection.Input);
                    sp.Add("@SubjectId", DbType.String, objMTF.SubjectId, ParameterDirection.Input);
                }
                else if (objMTF.ActionResult.ToLower() == "section")
                {
                    // Section-level actions forward the branch, class and section ids together
                    // with category and subject.
                    sp.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    sp.Add("@ClassId", DbType.Int32, objMTF.ClassId, ParameterDirection.Input);
                    sp.Add("@SectionId", DbType.Int32, objMTF.SectionId, ParameterDirection.Input);
                    sp.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);
                    string FromDate = objMTF.FromDate;
                    string ToDate = objMTF.ToDate;
                    DateTime d = DateTime.ParseExact(FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime d1 = DateTime.ParseExact(ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    string Curdate = d.ToString("yyyy-MM-dd");
                    string Curdate1 = d1.ToString("yyyy-MM-dd");
                    sp.Add("@FromDate", DbType.String, Curdate, ParameterDirection.Input);
                    sp.Add("@ToDate", DbType.String, Curdate1, ParameterDirection.Input);
                    sp.Add("@SubjectId", DbType.String, objMTF.SubjectId, ParameterDirection.Input);
                }
                else if (objMTF.ActionResult.ToLower() == "sectionwithsubject")
                {
                    sp.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    sp.Add("@ClassId", DbType.Int32, objMTF.ClassId, ParameterDirection.Input);
                    sp.Add("@SectionId", DbType.Int32, objMTF.SectionId, ParameterDirection.Input);
                    sp.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);
                    string FromDate = objMTF.FromDate;
                    string ToDate = objMTF.ToDate;
                    DateTime d = DateTime.ParseExact(FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime d1 = DateTime.ParseExact(ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    string Curdate = d.ToString("yyyy-MM-dd");
                    string Curdate1 = d1.ToString("yyyy-MM-dd");
                    sp.Add("@FromDate", DbType.String, Curdate, ParameterDirection.Input);
                    sp.Add("@ToDate", DbType.String, Curdate1, ParameterDirection.Input);
                    sp.Add("@SubjectId", DbType.String, objMTF.SubjectId, ParameterDirection.Input);
                }
                else
                {
                    // Any other ActionResult sends only BranchId and SubjectId, with CategoryCode
                    // 0 and DBNull for class, section and both dates. No date parsing happens on
                    // this path, so missing dates cannot fail here.
                    sp.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    sp.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    // CategoryCode is fixed to 0 in this fallback whatever the caller supplied,
                    // matching the betweendate action.
                    sp.Add("@CategoryCode", DbType.Int32, 0, ParameterDirection.Input);
                    sp.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@SubjectId", DbType.String, objMTF.SubjectId, ParameterDirection.Input);
                }
                // The output parameters are added last so that every branch above shares them.
                // Their values are read back after execution.
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // This is a different procedure from the first method. The mapping below expects
                // its first result set to include FileId, SentBy and ClassName, but it does not
                // read SectionName, SenderName, the reply counts, MagazinePath or SubjectName.
                ce.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.proc_GetUploadedFileDetails", ds, tblNames, sp);
                var rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                var rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));


                // The code and message are copied before the success check, so a non-"1" result
                // reaches the caller with responseObject unset.
                objres.responseCode = rcode;
                objres.responseMessage = rmessage;


                // Same success rule as the first method: only the text "1" leads to mapping.
                if (rcode == "1")
                {
                    // A missing first table throws into the catch. Code "1" with zero rows leaves
                    // responseObject and RecordCount at their initial values.
                    if (ds != null && ds.Tables[0].Rows.Count > 0)
                    {
                        List<FileGroupList> fileGrupList = new List<FileGroupList>();

                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            FileGroupList filelist = new FileGroupList();
                            {


                                // Convert.ToString yields "" for DBNull, while a missing column
                                // throws and fails the whole request.
                                filelist.FileCount = Convert.ToString(dr["FileCount"]);
                                filelist.CategoryName = Convert.ToString(dr["CategoryName"]);
                                filelist.totlaStudent = Convert.ToString(dr["totlaStudent"]);
                                filelist.fileCategoryCode = Convert.ToString(dr["fileCategoryCode"]);
                                filelist.FilePath = Convert.ToString(dr["FilePath"]);
                                filelist.FileTitle = Convert.ToString(dr["FileTitle"]);
                                filelist.FileDescription = Convert.ToString(dr["FileDescription"]);
                                filelist.UploadDate = Convert.ToString(dr["uploadDate"]);
                                // The FileId column is converted with Convert.ToInt32, so DBNull
                                // or non-numeric values throw and fail the whole request. Fields
                                // the first method fills, such as SectionName and SubjectName, are
                                // not assigned here and keep FileGroupList's defaults.
                                filelist.FileId = Convert.ToInt32(dr["FileId"]);
                                // SentBy is filled here, whereas the first method fills SenderName
                                // instead. Callers reading either method must check the matching
                                // field.
                                filelist.SentBy = Convert.ToString(dr["SentBy"]);
                                filelist.ClassName = Convert.ToString(dr["ClassName"]);


                            };
                            fileGrupList.Add(filelist);


                        }
                        // One wrapper object holds every row. For example, 5 rows give one
                        // MultiTypeFileBO containing 5 entries and RecordCount 5.
                        List<MultiTypeFileBO> Lst = new List<MultiTypeFileBO>();
                        Lst.Add(new MultiTypeFileBO()
                        {
                            filegrouplist = fileGrupList


                        });
                        // RecordCount counts the rows of the first table, which equals the number
                        // of entries in filegrouplist.
                        objres.RecordCount = ds.Tables[0].Rows.Count;
                        objres.responseObject = Lst;
                    }

                }

            }
            catch (Exception ex)
            {
                // Failure shape matches the first method: code "0", the exception text,
                // RecordCount 0 and no responseObject.
                objres.responseCode = "0";
                objres.responseMessage = ex.Message;
                objres.RecordCount = 0;
            }
            // The same object is returned on every path, success or failure.
            return objres;
        }


    }
}
