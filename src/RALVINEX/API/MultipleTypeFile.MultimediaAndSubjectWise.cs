/*
 * Runs one of two SQL Server stored procedures to list uploaded multimedia files, and turns the
 * first result table into FileGroupList objects inside a ResponseMultiTypeFileBO. Each method
 * builds its parameter set from the request's ActionResult value, runs the procedure, and reads
 * the @Rcode and @Rmessage output parameters back. Rows are mapped only when @Rcode comes back as
 * "1" and at least one row was returned. Every exception is caught and reported as response code
 * "0", so callers always get a response object and never an exception.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using dal;
using BusinessLayer.RALVINEX.BO;
using System.Collections;
using System.Globalization;

namespace BusinessLayer.RALVINEX.API
{
    /// <summary>
    /// Loads multimedia file listings through stored procedures and maps each returned row to a
    /// FileGroupList.
    /// </summary>
    public partial class MultipleTypeFile
    {


        public ResponseMultiTypeFileBO GetMultimediaFileInGroup(MultiTypeFileBO objMTF)
        {
            // Created before the try block so the catch block can fill in the same instance, and
            // so every path returns an object.
            ResponseMultiTypeFileBO rm = new ResponseMultiTypeFileBO();
            try
            {
                DataSet ds = new DataSet();
                // Reads the connection string from the "Setting" Hashtable stored in the web
                // application state. This needs an active HttpContext; outside a request, this
                // line throws and the call ends in the catch block.
                Hashtable htSetting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                CommandExecutor ce = new CommandExecutor(Convert.ToString(htSetting["ConnectionString"]), true);

                // The procedure's first result set is loaded under this table name, but later code
                // reaches it only as ds.Tables[0].
                String[] spTables = { "Student Master" };
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                // @Action is passed exactly as the caller sent it, while the branch choice below
                // ignores case, so "AdminGet" and "adminget" pick the same branch.
                spParams.Add("@Action", DbType.String, objMTF.ActionResult, ParameterDirection.Input);
                if (objMTF.ActionResult.ToLower() == "admindatewise")
                {
                    spParams.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    spParams.Add("@ClassId", DbType.Int32, objMTF.ClassId, ParameterDirection.Input);
                    spParams.Add("@SectionId", DbType.Int32, objMTF.SectionId, ParameterDirection.Input);
                    spParams.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);
                    // Dates must arrive as dd-MM-yyyy with exactly two-digit day and month, and
                    // are re-emitted as yyyy-MM-dd strings. So a day of 7, month 11 written
                    // "07-11-…" keeps its numbers but ends up year first. A single-digit "7-11-…"
                    // or a null date throws FormatException or ArgumentNullException, which the
                    // catch turns into code "0".
                    DateTime uploadfromdate =DateTime.ParseExact(objMTF.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    DateTime uploadtodate = DateTime.ParseExact(objMTF.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);                   
                    spParams.Add("@FromDate", DbType.String, uploadfromdate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    spParams.Add("@ToDate", DbType.String, uploadtodate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    // Admin actions send @CreateBy as NULL, while the teacher actions below pass
                    // CreatedBy. That value is the only parameter difference between the matching
                    // admin and teacher branches.
                    spParams.Add("@CreateBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);


                }
                else if(objMTF.ActionResult.ToLower() == "adminget")
                {
                    spParams.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    spParams.Add("@ClassId", DbType.Int32, objMTF.ClassId, ParameterDirection.Input);
                    spParams.Add("@SectionId", DbType.Int32, objMTF.SectionId, ParameterDirection.Input);
                    spParams.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);
                    // The non-date admin action still sends @FromDate and @ToDate, but as NULL, so
                    // FromDate and ToDate on the request are not read or parsed here.
                    spParams.Add("@CreateBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);

                }

                else if (objMTF.ActionResult.ToLower() == "teacherdatewise")
                {
                    // Same parameters as "admindatewise" except @CreateBy, which here carries the
                    // caller's CreatedBy value.
                    spParams.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    spParams.Add("@ClassId", DbType.Int32, objMTF.ClassId, ParameterDirection.Input);
                    spParams.Add("@SectionId", DbType.Int32, objMTF.SectionId, ParameterDirection.Input);
                    spParams.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);
                    DateTime uploadfromdate = DateTime.ParseExact(objMTF.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    DateTime uploadtodate = DateTime.ParseExact(objMTF.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    spParams.Add("@FromDate", DbType.String, uploadfromdate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    spParams.Add("@ToDate", DbType.String, uploadtodate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    spParams.Add("@CreateBy", DbType.Int32, objMTF.CreatedBy, ParameterDirection.Input);


                }
                else if(objMTF.ActionResult.ToLower() == "teacherget")
                {
                    // Same parameters as "adminget" except @CreateBy, which carries CreatedBy, so
                    // no date strings are needed.
                    spParams.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    spParams.Add("@ClassId", DbType.Int32, objMTF.ClassId, ParameterDirection.Input);
                    spParams.Add("@SectionId", DbType.Int32, objMTF.SectionId, ParameterDirection.Input);
                    spParams.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);
                    spParams.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@CreateBy", DbType.Int32, objMTF.CreatedBy, ParameterDirection.Input);
                }




                // Output parameters are added after every branch, so they are present whichever
                // action was chosen, including an unrecognised one.
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Fills ds from the procedure. The output values are read afterwards, from the
                // same spParams instance that was passed in.
                ce.ExecuteDataSet(CommandType.StoredProcedure, "GetMultimediaFileInGroup", ds, spTables, spParams);
                // The Int16 output is compared as text, so only a value whose string form is
                // exactly "1" counts as success below.
                string RCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));
                rm.responseCode = RCode;
                rm.responseMessage = Rmessage;
                // For any other code, the procedure's code and message are returned with no
                // responseObject and with RecordCount left at its default.
                if (RCode == "1")
                {
                    // Reading ds.Tables[0] throws if the procedure returned no result set. In that
                    // case the catch replaces the code already stored with "0".
                    if (ds != null && ds.Tables[0].Rows.Count > 0)
                    {
                        List<FileGroupList> fileGrupList = new List<FileGroupList> { };
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Each column is read by name; a missing column throws and fails the
                            // whole call. Convert.ToString turns a database NULL into an empty
                            // string, but the Convert.ToInt32 for fileId throws on NULL, so one
                            // NULL id aborts the entire list.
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
                                StudentReply = Convert.ToString(dr["StudentReply"])
                            });
                        }

                        // The rows are wrapped in a single-element list holding one
                        // MultiTypeFileBO, whose filegrouplist carries every mapped row.
                        var obj = new List<MultiTypeFileBO>();
                        obj.Add(new MultiTypeFileBO
                        {
                            filegrouplist = fileGrupList
                        });

                        // RecordCount equals the number of rows in the first table, which matches
                        // the number of items in fileGrupList.
                        rm.RecordCount = ds.Tables[0].Rows.Count;
                        rm.responseObject = obj;


                    }
                }

            }
            catch (Exception ex)
            {
                // Overwrites any code and message already copied from the procedure.
                // responseObject is not cleared, but nothing sets it before the mapping finishes,
                // so it stays unset whenever this block runs.
                rm.responseCode = "0";
                rm.responseMessage = ex.Message;
                rm.RecordCount = 0;
            }

            return rm;
        }


        public ResponseMultiTypeFileBO GetFileinGroupSubjectWise(MultiTypeFileBO objMTF)
        {
            ResponseMultiTypeFileBO rm = new ResponseMultiTypeFileBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable htSetting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                CommandExecutor ce = new CommandExecutor(Convert.ToString(htSetting["ConnectionString"]), true);

                String[] spTables = { "Student Master" };
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                spParams.Add("@Action", DbType.String, objMTF.ActionResult, ParameterDirection.Input);
                // "betweendate" narrows only by branch, subject and dates. Class and section go as
                // NULL, and @CategoryCode is fixed at 0, ignoring the request's CategoryCode.
                if (objMTF.ActionResult.ToLower() == "betweendate")
                {
                    spParams.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    spParams.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@CategoryCode", DbType.Int32, 0, ParameterDirection.Input);
                    spParams.Add("@SubjectId", DbType.String, objMTF.SubjectId, ParameterDirection.Input);
                    DateTime uploadfromdate = DateTime.ParseExact(objMTF.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    DateTime uploadtodate = DateTime.ParseExact(objMTF.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    spParams.Add("@FromDate", DbType.String, uploadfromdate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    spParams.Add("@ToDate", DbType.String, uploadtodate.ToString("yyyy-MM-dd"), ParameterDirection.Input);



                }
                else if (objMTF.ActionResult.ToLower() == "branch")
                {

                    // "branch" sends class and section as NULL but passes the request's
                    // CategoryCode, so the category filter applies here, unlike in "betweendate".
                    spParams.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    spParams.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);
                    DateTime uploadfromdate = DateTime.ParseExact(objMTF.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    DateTime uploadtodate = DateTime.ParseExact(objMTF.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    spParams.Add("@FromDate", DbType.String, uploadfromdate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    spParams.Add("@ToDate", DbType.String, uploadtodate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    spParams.Add("@SubjectId", DbType.String, objMTF.SubjectId, ParameterDirection.Input);


                }
                else if (objMTF.ActionResult.ToLower() == "class")
                {
                    // "class" adds the ClassId while leaving @SectionId NULL.
                    spParams.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    spParams.Add("@ClassId", DbType.Int32, objMTF.ClassId, ParameterDirection.Input);
                    spParams.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);
                    DateTime uploadfromdate = DateTime.ParseExact(objMTF.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    DateTime uploadtodate = DateTime.ParseExact(objMTF.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    spParams.Add("@FromDate", DbType.String, uploadfromdate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    spParams.Add("@ToDate", DbType.String, uploadtodate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    spParams.Add("@SubjectId", DbType.String, objMTF.SubjectId, ParameterDirection.Input);


                }
                else if (objMTF.ActionResult.ToLower() == "section")
                {
                    // "section" passes branch, class and section ids together with category,
                    // subject and dates.
                    spParams.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    spParams.Add("@ClassId", DbType.Int32, objMTF.ClassId, ParameterDirection.Input);
                    spParams.Add("@SectionId", DbType.Int32, objMTF.SectionId, ParameterDirection.Input);
                    spParams.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);
                    DateTime uploadfromdate = DateTime.ParseExact(objMTF.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    DateTime uploadtodate = DateTime.ParseExact(objMTF.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    spParams.Add("@FromDate", DbType.String, uploadfromdate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    spParams.Add("@ToDate", DbType.String, uploadtodate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    spParams.Add("@SubjectId", DbType.String, objMTF.SubjectId, ParameterDirection.Input);


                }
                else if (objMTF.ActionResult.ToLower() == "subject")
                {
                    // "subject" sends the same parameter values as "section". Any difference
                    // between the two comes only from the @Action string the procedure receives.
                    spParams.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    spParams.Add("@ClassId", DbType.Int32, objMTF.ClassId, ParameterDirection.Input);
                    spParams.Add("@SectionId", DbType.Int32, objMTF.SectionId, ParameterDirection.Input);
                    spParams.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);
                    DateTime uploadfromdate = DateTime.ParseExact(objMTF.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    DateTime uploadtodate = DateTime.ParseExact(objMTF.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    spParams.Add("@FromDate", DbType.String,  uploadfromdate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    spParams.Add("@ToDate", DbType.String, uploadtodate.ToString("yyyy-MM-dd") , ParameterDirection.Input);
                    spParams.Add("@SubjectId", DbType.String, objMTF.SubjectId, ParameterDirection.Input);
                }

                else
                {
                    // The fallback sends the same set as "subject", so an unrecognised or
                    // misspelled action still runs with full filters. The procedure sees the
                    // unrecognised @Action value as it was sent.
                    spParams.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    spParams.Add("@ClassId", DbType.Int32, objMTF.ClassId, ParameterDirection.Input);
                    spParams.Add("@SectionId", DbType.Int32, objMTF.SectionId, ParameterDirection.Input);
                    spParams.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);
                    DateTime uploadfromdate = DateTime.ParseExact(objMTF.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    DateTime uploadtodate = DateTime.ParseExact(objMTF.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    spParams.Add("@FromDate", DbType.String, uploadfromdate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    spParams.Add("@ToDate", DbType.String, uploadtodate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    spParams.Add("@SubjectId", DbType.String, objMTF.SubjectId, ParameterDirection.Input);
                }


                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Results and output codes are handled the same way as in
                // GetMultimediaFileInGroup: only @Rcode "1" together with a non-empty first table
                // produces a responseObject.
                ce.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.proc_GetUploadedFileDetailsbackup31may2023", ds, spTables, spParams);
                string RCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));
                rm.responseCode = RCode;
                rm.responseMessage = Rmessage;
                if (RCode == "1")
                {
                    if (ds != null && ds.Tables[0].Rows.Count > 0)
                    {
                        List<FileGroupList> fileGrupList = new List<FileGroupList> { };
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // This mapping reads a different column set from the other method:
                            // "FileId", "SentBy" and "SubjectName" instead of the section, sender
                            // and reply columns. If the procedure does not return these exact
                            // names, the lookup throws and the call reports code "0".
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
                                FileId = Convert.ToInt32(dr["FileId"]),
                                SentBy = Convert.ToString(dr["SentBy"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SubjectName = Convert.ToString(dr["SubjectName"])

                            });
                        }

                        // The same single-wrapper shape as the other method is used, so callers
                        // read both results through responseObject[0].filegrouplist.
                        var obj = new List<MultiTypeFileBO>();
                        obj.Add(new MultiTypeFileBO
                        {
                            filegrouplist = fileGrupList
                        });

                        rm.RecordCount = ds.Tables[0].Rows.Count;
                        rm.responseObject = obj;


                    }
                }

            }
            catch (Exception ex)
            {
                // Any parsing, database or mapping exception ends here with code "0", the
                // exception text as the message, and a record count of zero.
                rm.responseCode = "0";
                rm.responseMessage = ex.Message;
                rm.RecordCount = 0;
            }

            return rm;
        }
    }
}
