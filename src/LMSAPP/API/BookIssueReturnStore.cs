/*
 * Runs the library's book issue, return, fine and listing stored procedures and turns their
 * results into ResponseBookIssueReturn objects. Every data method follows the same path. It reads
 * the connection string from the "Setting" hashtable in application state and copies fields of the
 * incoming BookIssueReturn into a fresh SpParameters set. It then runs one procedure into a new
 * DataSet, reads the @rcode and @rmessage outputs, and maps rows of the single result table into
 * new BookIssueReturn objects. Nothing is shared between calls, so the methods can run in any
 * order, and each turns any exception into a response with code "0".
 */
using BusinessLayer.LMSAPP.BO;
using System.Data;

using System.Collections;
using System;
using System.Collections.Generic;
using System.Web;

using System.Configuration;
using System.Net.Http.Headers;
using System.Net.Http;
using Newtonsoft.Json;
using System.Data.SqlClient;
using System.Globalization;


namespace BusinessLayer.LMSAPP.API
{
    public class BookIssueReturnStore
    {
        /// <summary>
        /// Passed to every SpParameters built in this class, so every parameter set is created for
        /// SQL Server; the table-valued parameter in InsertBookIssueReturnByMultiSid also depends
        /// on that choice.
        /// </summary>
        private const dal.RdbmsType DatabaseType = dal.RdbmsType.SqlServer;

        /// <summary>
        /// Backing field for _getInstance. It stays null until the first read of that property,
        /// which creates one instance and keeps it in this static field for the rest of the
        /// application domain.
        /// </summary>
        private static BookIssueReturnStore bookIssuereturnstore;
        /// <summary>
        /// Lazily created shared instance. The methods keep no per-call state on it.
        /// </summary>
        public static BookIssueReturnStore _getInstance
        {
            get
            {
                if (bookIssuereturnstore == null)
                {
                    bookIssuereturnstore = new BookIssueReturnStore();
                }
                return bookIssuereturnstore;
            }
        }
        /// <summary>
        /// Not set by the methods, which build their own list for each response.
        /// </summary>
        private List<BookIssueReturn> objBookIssueReturnList { get; set; }
        /// <summary>
        /// Lists issue and return records through usp_BindBookIssueReturn, filtered by record id,
        /// action, action type, date range, branch and school. FromDate and ToDate go to the
        /// procedure as the caller's raw strings, so their format is whatever the procedure
        /// accepts. GetBookIssueReturnNew calls the same procedure but converts dd-MM-yyyy input
        /// first and sends DBNull for empty dates.
        /// </summary>
        public ResponseBookIssueReturn GetBookIssueReturn(BookIssueReturn bookIssueReturn)
        {
            try
            {
                // Built per call from application state. HttpContext.Current is only set while a
                // request is being handled, so calling this outside a request throws a
                // NullReferenceException; the catch turns that into a code "0" response. A missing
                // "Setting" entry fails the same way, because the indexer is then applied to null.
                dal.CommandExecutor commandExecutor = new dal.CommandExecutor
                                                                ((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // A new DataSet per call, so results from one request can never leak into another
                // even though the class instance itself is shared.
                DataSet Ds = new DataSet();
                // Names the one result table the procedure returns. The code below reads the table
                // by index 0, not by this name, so renaming it does not change which rows are
                // mapped.
                string[] TableNames = new string[] { "AppAccess" };
                dal.SpParameters parameters = new dal.SpParameters(DatabaseType);
                parameters.Add("@bookIssueReturnID", System.Data.DbType.Int64, bookIssueReturn.BookIssueReturnID, System.Data.ParameterDirection.Input);
                parameters.Add("@actionID", System.Data.DbType.Int64, bookIssueReturn.ActionID, System.Data.ParameterDirection.Input);
                parameters.Add("@actionTypeID", System.Data.DbType.Int64, bookIssueReturn.ActionTypeID, System.Data.ParameterDirection.Input);
                parameters.Add("@FromDate", System.Data.DbType.String, bookIssueReturn.FromDate, System.Data.ParameterDirection.Input);
                parameters.Add("@ToDate", System.Data.DbType.String, bookIssueReturn.ToDate, System.Data.ParameterDirection.Input);
                parameters.Add("@BranchId", System.Data.DbType.Int64, bookIssueReturn.BookBranchID, System.Data.ParameterDirection.Input);
                parameters.Add("@SchoolId", System.Data.DbType.Int64, bookIssueReturn.BookSchoolID, System.Data.ParameterDirection.Input);
                // Output parameters are seeded with 0 and an empty string. The procedure
                // overwrites them, and they are read back only after ExecuteDataSet has returned,
                // since their values do not exist before the call.
                parameters.Add("@rcode", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Output);
                parameters.Add("@rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "usp_BindBookIssueReturn", Ds, TableNames, parameters);
                // Converted to a string so the response carries the code as text; for example, an
                // output value of 1 becomes "1". This is the same field the catch block fills with
                // the literal "0".
                var rcode = Convert.ToString(parameters.GetOutputParamValue("@rcode"));

                var rmessage = Convert.ToString(parameters.GetOutputParamValue("@rmessage"));

                List<BookIssueReturn> objBookIssueReturnList = new List<BookIssueReturn>();
                // Rows are mapped only when the procedure returns exactly one result set. With
                // none or with several, the list stays empty, but rcode and rmessage from the
                // procedure are still returned on the success path.
                if (Ds != null && Ds.Tables.Count == 1)
                {

                    foreach (DataRow row in Ds.Tables[0].Rows)
                    {
                        // Convert.ToInt32 and Convert.ToDateTime throw on DBNull, so a null in any
                        // id, flag or CreatedOn column aborts the whole list and yields the error
                        // response. Convert.ToString turns DBNull into an empty string, so null
                        // text columns pass through. A value above 2,147,483,647 in an id column
                        // raises OverflowException, and a missing column name raises
                        // ArgumentException; both are handled by the same catch.
                        objBookIssueReturnList.Add(new BookIssueReturn
                        {
                            BookIssueReturnID = Convert.ToInt32(row["BookIssueReturnID"]),
                            BookID = Convert.ToInt32(row["BookID"]),
                            StudentID = Convert.ToInt32(row["StudentID"]),
                            ActionID = Convert.ToInt32(row["ActionID"]),
                            ActionDate = Convert.ToString(row["ActionDate"]),
                            IssuedDays = Convert.ToString(row["IssuedDays"]),
                            ActionTypeID = Convert.ToInt32(row["ActionTypeID"]),
                            IsActive = Convert.ToInt32(row["IsActive"]),
                            CreatedOn = Convert.ToDateTime(row["CreatedOn"]),
                            CreatedBy = Convert.ToInt32(row["CreatedBy"]),
                            BookName = Convert.ToString(row["BookName"]),
                            BookISBN = Convert.ToString(row["BookISBN"]),
                            StudentName = Convert.ToString(row["StudentName"]),
                            AdmissionNo = Convert.ToString(row["AdmissionNo"]),
                            ActionName = Convert.ToString(row["ActionName"]),
                            ActionTypeName = Convert.ToString(row["ActionTypeName"])
                        });
                    }
                }
                // The code and message come from the procedure unchanged, so a non-success code
                // chosen by the procedure still arrives here together with whatever rows were
                // mapped.
                ResponseBookIssueReturn responseBookIssueReturn = new ResponseBookIssueReturn()
                {
                    responseCode = rcode,
                    responseMessage = rmessage,
                    responseObject = objBookIssueReturnList
                };
                return responseBookIssueReturn;
            }
            catch (Exception ex)
            {
                // Any failure, whether in the connection, a parameter, the procedure or a row
                // conversion, is reported as code "0" with ex.Message. The list is null here
                // rather than empty, so callers must check responseObject for null before reading
                // it.
                ResponseBookIssueReturn responseBookIssueReturn = new ResponseBookIssueReturn()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
                return responseBookIssueReturn;
            }
        }
        public ResponseBookIssueReturn GetBookWiseFine(BookIssueReturn bookIssueReturn)
        {
            try
            {
                dal.CommandExecutor commandExecutor = new dal.CommandExecutor
                                                                ((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet Ds = new DataSet();
                string[] TableNames = new string[] { "AppAccess" };
                dal.SpParameters parameters = new dal.SpParameters(DatabaseType);
                // BookISBN is sent under the generic name @inputparam, and the procedure decides
                // what it is matched against.
                parameters.Add("@inputparam", System.Data.DbType.String, bookIssueReturn.BookISBN, System.Data.ParameterDirection.Input);
                parameters.Add("@fineTypeID", System.Data.DbType.Int32, bookIssueReturn.FineTypeID, System.Data.ParameterDirection.Input);
                parameters.Add("@BranchId", System.Data.DbType.Int32, bookIssueReturn.BookBranchID, System.Data.ParameterDirection.Input);
                parameters.Add("@SchoolId", System.Data.DbType.Int32, bookIssueReturn.BookSchoolID, System.Data.ParameterDirection.Input);
                // @totalFine is the actual result of this call. Its seed of 0 is replaced by the
                // value the procedure computes.
                parameters.Add("@totalFine", System.Data.DbType.Decimal, 0, System.Data.ParameterDirection.Output);
                parameters.Add("@rcode", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Output);
                parameters.Add("@rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                // The DataSet is filled but never read in this method; only the three output
                // parameters carry information back.
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "usp_CalculateFine", Ds, TableNames, parameters);
                var rcode = Convert.ToString(parameters.GetOutputParamValue("@rcode"));

                var rmessage = Convert.ToString(parameters.GetOutputParamValue("@rmessage"));
                // The decimal output is converted to double; for example, 12.50 becomes 12.5.
                // Digits beyond about fifteen significant places can be rounded in this step.
                var totalfine = Convert.ToDouble(parameters.GetOutputParamValue("@totalFine"));

                // On success this list is empty rather than null, which lets callers tell this
                // path apart from the error path, where responseObject is null.
                List<BookIssueReturn> objBookIssueReturnList = new List<BookIssueReturn>();

                ResponseBookIssueReturn responseBookIssueReturn = new ResponseBookIssueReturn()
                {
                    responseCode = rcode,
                    responseMessage = rmessage,
                    FineAmount = totalfine,
                    responseObject = objBookIssueReturnList
                };
                return responseBookIssueReturn;
            }
            catch (Exception ex)
            {
                // FineAmount is not assigned on failure, so callers should check responseCode
                // before trusting it.
                ResponseBookIssueReturn responseBookIssueReturn = new ResponseBookIssueReturn()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
                return responseBookIssueReturn;
            }
        }

        /// <summary>
        /// Same parameters and result shape as GetBookWiseFine, but runs usp_CalculateFineStaff.
        /// The two methods are separate copies, so any change to the shared parameter list has to
        /// be repeated in both.
        /// </summary>
        public ResponseBookIssueReturn GetBookWiseFineTeacher(BookIssueReturn bookIssueReturn)
        {
            try
            {
                dal.CommandExecutor commandExecutor = new dal.CommandExecutor
                                                                ((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet Ds = new DataSet();
                string[] TableNames = new string[] { "AppAccess" };
                dal.SpParameters parameters = new dal.SpParameters(DatabaseType);
                parameters.Add("@inputparam", System.Data.DbType.String, bookIssueReturn.BookISBN, System.Data.ParameterDirection.Input);
                parameters.Add("@fineTypeID", System.Data.DbType.Int32, bookIssueReturn.FineTypeID, System.Data.ParameterDirection.Input);
                parameters.Add("@BranchId", System.Data.DbType.Int32, bookIssueReturn.BookBranchID, System.Data.ParameterDirection.Input);
                parameters.Add("@SchoolId", System.Data.DbType.Int32, bookIssueReturn.BookSchoolID, System.Data.ParameterDirection.Input);
                parameters.Add("@totalFine", System.Data.DbType.Decimal, 0, System.Data.ParameterDirection.Output);
                parameters.Add("@rcode", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Output);
                parameters.Add("@rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                // Only the procedure name differs from GetBookWiseFine; the inputs, the outputs
                // and the conversion of the total to double are identical.
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "usp_CalculateFineStaff", Ds, TableNames, parameters);
                var rcode = Convert.ToString(parameters.GetOutputParamValue("@rcode"));

                var rmessage = Convert.ToString(parameters.GetOutputParamValue("@rmessage"));
                // Converted to double in the same way as the student fine, so the two FineAmount
                // values can be compared directly.
                var totalfine = Convert.ToDouble(parameters.GetOutputParamValue("@totalFine"));

                List<BookIssueReturn> objBookIssueReturnList = new List<BookIssueReturn>();

                ResponseBookIssueReturn responseBookIssueReturn = new ResponseBookIssueReturn()
                {
                    responseCode = rcode,
                    responseMessage = rmessage,
                    FineAmount = totalfine,
                    responseObject = objBookIssueReturnList
                };
                return responseBookIssueReturn;
            }
            catch (Exception ex)
            {
                ResponseBookIssueReturn responseBookIssueReturn = new ResponseBookIssueReturn()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
                return responseBookIssueReturn;
            }
        }


        /// <summary>
        /// Records an issue or a return through usp_InsertBookIssueReturn for a student identified
        /// by AdmissionNo. Action selects the call type, and BookIDs carries the book ids as one
        /// string whose separator is interpreted by the procedure. Branch and school come from
        /// BookIssueBranchId and BookIssueSchoolId, not from the BookBranchID and BookSchoolID
        /// fields that the listing methods send.
        /// </summary>
        public ResponseBookIssueReturn InsertBookIssueReturn(BookIssueReturn bookIssueReturn)
        {
            try
            {
                dal.CommandExecutor commandExecutor = new dal.CommandExecutor
                                                                ((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet Ds = new DataSet();
                string[] TableNames = new string[] { "AppAccess" };
                dal.SpParameters parameters = new dal.SpParameters(DatabaseType);
                // Lower-cased before sending, so "Issue" and "issue" reach the procedure alike.
                // ToLower uses the current culture. A null Action throws here, before any database
                // call, and is returned as the code "0" response.
                parameters.Add("@calltype", System.Data.DbType.String, bookIssueReturn.Action.ToLower(), System.Data.ParameterDirection.Input);
                parameters.Add("@IDNum", System.Data.DbType.Int64, bookIssueReturn.BookIssueReturnID, System.Data.ParameterDirection.Input);
                parameters.Add("@BookID", System.Data.DbType.String, bookIssueReturn.BookIDs, System.Data.ParameterDirection.Input);
                parameters.Add("@AdmissionNo", System.Data.DbType.String, bookIssueReturn.AdmissionNo, System.Data.ParameterDirection.Input);
                parameters.Add("@ActionID", System.Data.DbType.Int64, bookIssueReturn.ActionID, System.Data.ParameterDirection.Input);
                parameters.Add("@ActionTypeID", System.Data.DbType.Int64, bookIssueReturn.ActionTypeID, System.Data.ParameterDirection.Input);
                // The fine flag and amount are passed straight through, and nothing is computed
                // here. The amount is whatever the caller put in TotalFine, for example a value
                // previously obtained from GetBookWiseFine.
                parameters.Add("@isFinePaid", System.Data.DbType.Boolean, bookIssueReturn.IsFinePaid, System.Data.ParameterDirection.Input);
                parameters.Add("@TotalFine", System.Data.DbType.Decimal, bookIssueReturn.TotalFine, System.Data.ParameterDirection.Input);
                parameters.Add("@Remarks", System.Data.DbType.String, bookIssueReturn.Remarks, System.Data.ParameterDirection.Input);
                // CreatedBy from the request is what reaches @loggedinuser; no user information is
                // read from the HTTP context.
                parameters.Add("@loggedinuser", System.Data.DbType.Int64, bookIssueReturn.CreatedBy, System.Data.ParameterDirection.Input);
                parameters.Add("@BranchId", System.Data.DbType.Int64, bookIssueReturn.BookIssueBranchId, System.Data.ParameterDirection.Input);
                parameters.Add("@SchoolId", System.Data.DbType.Int64, bookIssueReturn.BookIssueSchoolId, System.Data.ParameterDirection.Input);
                parameters.Add("@rcode", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Output);
                parameters.Add("@rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);


                // One call both performs the write and returns the result set read below, so no
                // separate query is needed to learn which books were affected.
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "usp_InsertBookIssueReturn", Ds, TableNames, parameters);
                var rcode = Convert.ToString(parameters.GetOutputParamValue("@rcode"));

                var rmessage = Convert.ToString(parameters.GetOutputParamValue("@rmessage"));

                List<BookIssueReturn> objBookIssueReturnList = new List<BookIssueReturn>();
                if (Ds != null && Ds.Tables.Count == 1)
                {

                    // Only BookID is read from each returned row. The other fields of these
                    // objects stay at their defaults, so callers of the write methods get book ids
                    // and nothing more.
                    foreach (DataRow row in Ds.Tables[0].Rows)
                    {
                        objBookIssueReturnList.Add(new BookIssueReturn
                        {
                            BookID = Convert.ToInt32(row["BookID"])
                        });
                    }
                }
                ResponseBookIssueReturn responseBookIssueReturn = new ResponseBookIssueReturn()
                {
                    responseCode = rcode,
                    responseMessage = rmessage,
                    responseObject = objBookIssueReturnList
                };
                return responseBookIssueReturn;
            }
            catch (Exception ex)
            {
                ResponseBookIssueReturn responseBookIssueReturn = new ResponseBookIssueReturn()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
                return responseBookIssueReturn;
            }
        }
        /// <summary>
        /// Lists the books for one admission number through usp_BindStudentIssuedBooks. Unlike the
        /// other listings it sends no branch or school filter. It reads the record id from an IDNum
        /// column instead of BookIssueReturnID and also fills Status, BookIssueType, BookClass and
        /// BookSubject.
        /// </summary>
        public ResponseBookIssueReturn GetStudentIssuedBooks(BookIssueReturn bookIssueReturn)
        {
            try
            {
                dal.CommandExecutor commandExecutor = new dal.CommandExecutor
                                                                ((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet Ds = new DataSet();
                string[] TableNames = new string[] { "AppAccess" };
                dal.SpParameters parameters = new dal.SpParameters(DatabaseType);
                // The admission number is the only filter, so every row the procedure returns for
                // that number is mapped.
                parameters.Add("@admissionNumber", System.Data.DbType.String, bookIssueReturn.AdmissionNo, System.Data.ParameterDirection.Input);
                parameters.Add("@rcode", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Output);
                parameters.Add("@rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "usp_BindStudentIssuedBooks", Ds, TableNames, parameters);
                var rcode = Convert.ToString(parameters.GetOutputParamValue("@rcode"));

                var rmessage = Convert.ToString(parameters.GetOutputParamValue("@rmessage"));

                List<BookIssueReturn> objBookIssueReturnList = new List<BookIssueReturn>();
                // As in the other listings, an unexpected number of result sets leaves the list
                // empty instead of failing.
                if (Ds != null && Ds.Tables.Count == 1)
                {

                    foreach (DataRow row in Ds.Tables[0].Rows)
                    {
                        // IDNum is mapped into BookIssueReturnID, which keeps the object shape the
                        // same as the other listings even though the column name differs. A null
                        // IDNum or CreatedOn makes the conversion throw and fails the whole call.
                        objBookIssueReturnList.Add(new BookIssueReturn
                        {
                            BookIssueReturnID = Convert.ToInt32(row["IDNum"]),
                            BookID = Convert.ToInt32(row["BookID"]),
                            StudentID = Convert.ToInt32(row["StudentID"]),
                            ActionID = Convert.ToInt32(row["ActionID"]),
                            ActionDate = Convert.ToString(row["ActionDate"]),
                            ActionTypeID = Convert.ToInt32(row["ActionTypeID"]),
                            IsActive = Convert.ToInt32(row["IsActive"]),
                            CreatedOn = Convert.ToDateTime(row["CreatedOn"]),
                            CreatedBy = Convert.ToInt32(row["CreatedBy"]),
                            BookName = Convert.ToString(row["BookName"]),
                            BookISBN = Convert.ToString(row["BookISBN"]),
                            StudentName = Convert.ToString(row["StudentName"]),
                            Status = Convert.ToString(row["Status"]),
                            BookIssueType = Convert.ToString(row["BookIssueType"]),
                            BookClass = Convert.ToString(row["BookClass"]),
                            BookSubject = Convert.ToString(row["BookSubject"])
                        }) ;
                    }
                }
                ResponseBookIssueReturn responseBookIssueReturn = new ResponseBookIssueReturn()
                {
                    responseCode = rcode,
                    responseMessage = rmessage,
                    responseObject = objBookIssueReturnList
                };
                return responseBookIssueReturn;
            }
            catch (Exception ex)
            {
                ResponseBookIssueReturn responseBookIssueReturn = new ResponseBookIssueReturn()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
                return responseBookIssueReturn;
            }
        }

        public ResponseBookIssueReturn InsertBookIssueReturnBySid(BookIssueReturn bookIssueReturn)
        {
            try
            {
                dal.CommandExecutor commandExecutor = new dal.CommandExecutor
                                                                ((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet Ds = new DataSet();
                string[] TableNames = new string[] { "AppAccess" };
                dal.SpParameters parameters = new dal.SpParameters(DatabaseType);
                parameters.Add("@calltype", System.Data.DbType.String, bookIssueReturn.Action.ToLower(), System.Data.ParameterDirection.Input);
                parameters.Add("@IDNum", System.Data.DbType.Int64, bookIssueReturn.BookIssueReturnID, System.Data.ParameterDirection.Input);
                parameters.Add("@BookID", System.Data.DbType.String, bookIssueReturn.BookIDs, System.Data.ParameterDirection.Input);
                parameters.Add("@AdmissionNo", System.Data.DbType.String, bookIssueReturn.AdmissionNo, System.Data.ParameterDirection.Input);
                parameters.Add("@StudentID", System.Data.DbType.String, bookIssueReturn.StudentID, System.Data.ParameterDirection.Input);
                parameters.Add("@ActionID", System.Data.DbType.Int64, bookIssueReturn.ActionID, System.Data.ParameterDirection.Input);
                parameters.Add("@ActionTypeID", System.Data.DbType.Int64, bookIssueReturn.ActionTypeID, System.Data.ParameterDirection.Input);
                parameters.Add("@isFinePaid", System.Data.DbType.Boolean, bookIssueReturn.IsFinePaid, System.Data.ParameterDirection.Input);
                parameters.Add("@TotalFine", System.Data.DbType.Decimal, bookIssueReturn.TotalFine, System.Data.ParameterDirection.Input);
                parameters.Add("@Remarks", System.Data.DbType.String, bookIssueReturn.Remarks, System.Data.ParameterDirection.Input);
                parameters.Add("@loggedinuser", System.Data.DbType.Int64, bookIssueReturn.CreatedBy, System.Data.ParameterDirection.Input);
                parameters.Add("@BranchId", System.Data.DbType.Int64, bookIssueReturn.BookIssueBranchId, System.Data.ParameterDirection.Input);
                parameters.Add("@SchoolId", System.Data.DbType.Int64, bookIssueReturn.BookIssueSchoolId, System.Data.ParameterDirection.Input);
                parameters.Add("@rcode", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Output);
                parameters.Add("@rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);


                // The only procedure here that receives both the student id and the admission
                // number for the same write.
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "usp_InsertBookIssueReturn2", Ds, TableNames, parameters);
                var rcode = Convert.ToString(parameters.GetOutputParamValue("@rcode"));

                var rmessage = Convert.ToString(parameters.GetOutputParamValue("@rmessage"));

                List<BookIssueReturn> objBookIssueReturnList = new List<BookIssueReturn>();
                // The result handling matches InsertBookIssueReturn: exactly one result set is
                // required before any BookID is mapped.
                if (Ds != null && Ds.Tables.Count == 1)
                {

                    foreach (DataRow row in Ds.Tables[0].Rows)
                    {
                        objBookIssueReturnList.Add(new BookIssueReturn
                        {
                            BookID = Convert.ToInt32(row["BookID"])
                        });
                    }
                }
                ResponseBookIssueReturn responseBookIssueReturn = new ResponseBookIssueReturn()
                {
                    responseCode = rcode,
                    responseMessage = rmessage,
                    responseObject = objBookIssueReturnList
                };
                return responseBookIssueReturn;
            }
            catch (Exception ex)
            {
                ResponseBookIssueReturn responseBookIssueReturn = new ResponseBookIssueReturn()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
                return responseBookIssueReturn;
            }
        }

        public ResponseBookIssueReturn InsertBookIssueReturnByStaffID(BookIssueReturn bookIssueReturn)
        {
            try
            {
                dal.CommandExecutor commandExecutor = new dal.CommandExecutor
                                                                ((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet Ds = new DataSet();
                string[] TableNames = new string[] { "AppAccess" };
                dal.SpParameters parameters = new dal.SpParameters(DatabaseType);
                // The same lower-casing rule applies as for students, and a null Action fails the
                // call before the database is reached.
                parameters.Add("@calltype", System.Data.DbType.String, bookIssueReturn.Action.ToLower(), System.Data.ParameterDirection.Input);
                parameters.Add("@IDNum", System.Data.DbType.Int64, bookIssueReturn.BookIssueReturnID, System.Data.ParameterDirection.Input);
                parameters.Add("@BookID", System.Data.DbType.String, bookIssueReturn.BookIDs, System.Data.ParameterDirection.Input);
                parameters.Add("@StaffID", System.Data.DbType.Int64, bookIssueReturn.StaffID, System.Data.ParameterDirection.Input);
                parameters.Add("@ActionID", System.Data.DbType.Int64, bookIssueReturn.ActionID, System.Data.ParameterDirection.Input);
                parameters.Add("@ActionTypeID", System.Data.DbType.Int64, bookIssueReturn.ActionTypeID, System.Data.ParameterDirection.Input);
                parameters.Add("@isFinePaid", System.Data.DbType.Boolean, bookIssueReturn.IsFinePaid, System.Data.ParameterDirection.Input);
                parameters.Add("@TotalFine", System.Data.DbType.Decimal, bookIssueReturn.TotalFine, System.Data.ParameterDirection.Input);
                parameters.Add("@Remarks", System.Data.DbType.String, bookIssueReturn.Remarks, System.Data.ParameterDirection.Input);
                parameters.Add("@loggedinuser", System.Data.DbType.Int64, bookIssueReturn.CreatedBy, System.Data.ParameterDirection.Input);
                parameters.Add("@BranchId", System.Data.DbType.Int64, bookIssueReturn.BookIssueBranchId, System.Data.ParameterDirection.Input);
                parameters.Add("@SchoolId", System.Data.DbType.Int64, bookIssueReturn.BookIssueSchoolId, System.Data.ParameterDirection.Input);
                parameters.Add("@rcode", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Output);
                parameters.Add("@rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);


                // Writes go to the staff procedure, but the response shape is the same as for
                // students: a list of BookID-only objects.
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "usp_InsertBookIssueReturnStaff", Ds, TableNames, parameters);
                var rcode = Convert.ToString(parameters.GetOutputParamValue("@rcode"));

                var rmessage = Convert.ToString(parameters.GetOutputParamValue("@rmessage"));

                List<BookIssueReturn> objBookIssueReturnList = new List<BookIssueReturn>();
                if (Ds != null && Ds.Tables.Count == 1)
                {

                    foreach (DataRow row in Ds.Tables[0].Rows)
                    {
                        // Only BookID is filled, so consumers can treat student and staff write
                        // results the same way.
                        objBookIssueReturnList.Add(new BookIssueReturn
                        {
                            BookID = Convert.ToInt32(row["BookID"])
                        });
                    }
                }
                ResponseBookIssueReturn responseBookIssueReturn = new ResponseBookIssueReturn()
                {
                    responseCode = rcode,
                    responseMessage = rmessage,
                    responseObject = objBookIssueReturnList
                };
                return responseBookIssueReturn;
            }
            catch (Exception ex)
            {
                ResponseBookIssueReturn responseBookIssueReturn = new ResponseBookIssueReturn()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
                return responseBookIssueReturn;
            }
        }

        /// <summary>
        /// Staff listing through usp_BindBookIssueReturnTeacher, filtered by record id, action,
        /// action type, branch and school. Unlike GetBookIssueReturn it takes no date range. Its
        /// rows carry the staff id, name and designation instead of the student name and admission
        /// number.
        /// </summary>
        public ResponseBookIssueReturn GetBookIssueReturnStaff(BookIssueReturn bookIssueReturn)
        {
            try
            {
                dal.CommandExecutor commandExecutor = new dal.CommandExecutor
                                                                ((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet Ds = new DataSet();
                string[] TableNames = new string[] { "AppAccess" };
                dal.SpParameters parameters = new dal.SpParameters(DatabaseType);
                parameters.Add("@bookIssueReturnID", System.Data.DbType.Int64, bookIssueReturn.BookIssueReturnID, System.Data.ParameterDirection.Input);
                parameters.Add("@actionID", System.Data.DbType.Int64, bookIssueReturn.ActionID, System.Data.ParameterDirection.Input);
                parameters.Add("@actionTypeID", System.Data.DbType.Int64, bookIssueReturn.ActionTypeID, System.Data.ParameterDirection.Input);
                parameters.Add("@BranchId", System.Data.DbType.Int64, bookIssueReturn.BookBranchID, System.Data.ParameterDirection.Input);
                parameters.Add("@SchoolId", System.Data.DbType.Int64, bookIssueReturn.BookSchoolID, System.Data.ParameterDirection.Input);
                parameters.Add("@rcode", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Output);
                parameters.Add("@rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                // The result table must hold the staff columns read below; any missing name makes
                // the row indexer throw.
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "usp_BindBookIssueReturnTeacher", Ds, TableNames, parameters);
                var rcode = Convert.ToString(parameters.GetOutputParamValue("@rcode"));

                var rmessage = Convert.ToString(parameters.GetOutputParamValue("@rmessage"));

                List<BookIssueReturn> objBookIssueReturnList = new List<BookIssueReturn>();
                if (Ds != null && Ds.Tables.Count == 1)
                {

                    foreach (DataRow row in Ds.Tables[0].Rows)
                    {
                        // The staff id column is looked up as "staffid". DataRow falls back to a
                        // case-insensitive name match, so a column named StaffID also resolves. A
                        // null staffid, or any other null integer column, fails the whole call.
                        objBookIssueReturnList.Add(new BookIssueReturn
                        {
                            BookIssueReturnID = Convert.ToInt32(row["BookIssueReturnID"]),
                            BookID = Convert.ToInt32(row["BookID"]),
                            StaffID = Convert.ToInt32(row["staffid"]),
                            ActionID = Convert.ToInt32(row["ActionID"]),
                            ActionDate = Convert.ToString(row["ActionDate"]),
                            ActionTypeID = Convert.ToInt32(row["ActionTypeID"]),
                            IsActive = Convert.ToInt32(row["IsActive"]),
                            CreatedOn = Convert.ToDateTime(row["CreatedOn"]),
                            CreatedBy = Convert.ToInt32(row["CreatedBy"]),
                            BookName = Convert.ToString(row["BookName"]),
                            BookISBN = Convert.ToString(row["BookISBN"]),
                            StaffName= Convert.ToString(row["StaffName"]),
                            StaffDesignation= Convert.ToString(row["StaffDesignation"]),
                            ActionName = Convert.ToString(row["ActionName"]),
                            ActionTypeName = Convert.ToString(row["ActionTypeName"])
                        });
                    }
                }
                ResponseBookIssueReturn responseBookIssueReturn = new ResponseBookIssueReturn()
                {
                    responseCode = rcode,
                    responseMessage = rmessage,
                    responseObject = objBookIssueReturnList
                };
                return responseBookIssueReturn;
            }
            catch (Exception ex)
            {
                ResponseBookIssueReturn responseBookIssueReturn = new ResponseBookIssueReturn()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
                return responseBookIssueReturn;
            }
        }
        /// <summary>
        /// Builds the issue and return report through Library.BookIssueReturnList for one action,
        /// branch, school and date range. Compared with GetBookIssueReturn it adds accession, class
        /// and due-date fields, and it leaves BookIssueReturnID and ActionTypeID unset on the rows.
        /// </summary>
        public ResponseBookIssueReturn GetBookIssueReturnRecord(BookIssueReturn bookIssueReturn)
        {
            try
            {
                dal.CommandExecutor commandExecutor = new dal.CommandExecutor
                                                                ((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet Ds = new DataSet();
                string[] TableNames = new string[] { "AppAccess" };
                dal.SpParameters parameters = new dal.SpParameters(DatabaseType);
                parameters.Add("@actionID", System.Data.DbType.Int64, bookIssueReturn.ActionID, System.Data.ParameterDirection.Input);
                parameters.Add("@BranchId", System.Data.DbType.Int64, bookIssueReturn.BookBranchID, System.Data.ParameterDirection.Input);
                parameters.Add("@SchoolId", System.Data.DbType.Int64, bookIssueReturn.BookSchoolID, System.Data.ParameterDirection.Input);
                // The dates are sent as the caller's strings without any parsing, unlike
                // GetBookIssueReturnNew.
                parameters.Add("@FromDate", System.Data.DbType.String, bookIssueReturn.FromDate, System.Data.ParameterDirection.Input);
                parameters.Add("@ToDate", System.Data.DbType.String, bookIssueReturn.ToDate, System.Data.ParameterDirection.Input);
                parameters.Add("@rcode", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Output);
                parameters.Add("@rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Library.BookIssueReturnList", Ds, TableNames, parameters);
                var rcode = Convert.ToString(parameters.GetOutputParamValue("@rcode"));

                var rmessage = Convert.ToString(parameters.GetOutputParamValue("@rmessage"));

                List<BookIssueReturn> objBookIssueReturnList = new List<BookIssueReturn>();
                if (Ds != null && Ds.Tables.Count == 1)
                {

                    foreach (DataRow row in Ds.Tables[0].Rows)
                    {
                        // AccessionNumber is read as an integer and AccessionNo as text, from two
                        // separate columns. ClassId goes through Convert.ToInt32, so a row without
                        // a class id fails the whole call. DueDate and DueDateStatus are kept as
                        // strings in whatever form the procedure produces.
                        objBookIssueReturnList.Add(new BookIssueReturn
                        {
                           
                            BookID = Convert.ToInt32(row["BookID"]),
                            StudentID = Convert.ToInt32(row["StudentID"]),
                            ActionID = Convert.ToInt32(row["ActionID"]),
                            ActionDate = Convert.ToString(row["ActionDate"]),
                            IsActive = Convert.ToInt32(row["IsActive"]),
                            CreatedOn = Convert.ToDateTime(row["CreatedOn"]),
                            CreatedBy = Convert.ToInt32(row["CreatedBy"]),
                            BookName = Convert.ToString(row["BookName"]),
                            BookISBN = Convert.ToString(row["BookISBN"]),
                            StudentName = Convert.ToString(row["StudentName"]),
                            AdmissionNo = Convert.ToString(row["AdmissionNo"]),
                            ActionName = Convert.ToString(row["ActionName"]),
                            AccessionNumber = Convert.ToInt32(row["AccessionNumber"]),
                            AccessionNo = Convert.ToString(row["AccessionNo"]),
                            ClassName = Convert.ToString(row["ClassName"]),
                            ClassId = Convert.ToInt32(row["ClassId"]),
                            DueDate= Convert.ToString(row["DueDate"]),
                            DueDateStatus= Convert.ToString(row["DueDateStatus"])
                        });
                    }
                }
                ResponseBookIssueReturn responseBookIssueReturn = new ResponseBookIssueReturn()
                {
                    responseCode = rcode,
                    responseMessage = rmessage,
                    responseObject = objBookIssueReturnList
                };
                return responseBookIssueReturn;
            }
            catch (Exception ex)
            {
                ResponseBookIssueReturn responseBookIssueReturn = new ResponseBookIssueReturn()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
                return responseBookIssueReturn;
            }
        }

        public ResponseBookIssueReturn BookIssueReturnStudent(BookIssueReturn bookIssueReturn)
        {
            try
            {
                dal.CommandExecutor commandExecutor = new dal.CommandExecutor
                                                                ((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet Ds = new DataSet();
                string[] TableNames = new string[] { "AppAccess" };
                dal.SpParameters parameters = new dal.SpParameters(DatabaseType);
                // Here the lower-cased Action goes to a parameter named @Action, not @calltype as
                // in the usp_ write methods. A null Action fails the call in the same way as
                // elsewhere.
                parameters.Add("@Action", System.Data.DbType.String, bookIssueReturn.Action.ToLower(), System.Data.ParameterDirection.Input);
                parameters.Add("@BookID", System.Data.DbType.String, bookIssueReturn.BookIDs, System.Data.ParameterDirection.Input);
                parameters.Add("@StudentID", System.Data.DbType.String, bookIssueReturn.StudentID, System.Data.ParameterDirection.Input);
                parameters.Add("@ActionID", System.Data.DbType.Int64, bookIssueReturn.ActionID, System.Data.ParameterDirection.Input);
                parameters.Add("@isFinePaid", System.Data.DbType.Boolean, bookIssueReturn.IsFinePaid, System.Data.ParameterDirection.Input);
                parameters.Add("@TotalFine", System.Data.DbType.Decimal, bookIssueReturn.TotalFine, System.Data.ParameterDirection.Input);
                parameters.Add("@Remarks", System.Data.DbType.String, bookIssueReturn.Remarks, System.Data.ParameterDirection.Input);
                parameters.Add("@CreatedBy", System.Data.DbType.Int64, bookIssueReturn.CreatedBy, System.Data.ParameterDirection.Input);
                parameters.Add("@BranchId", System.Data.DbType.Int64, bookIssueReturn.BookIssueBranchId, System.Data.ParameterDirection.Input);
                parameters.Add("@SchoolId", System.Data.DbType.Int64, bookIssueReturn.BookIssueSchoolId, System.Data.ParameterDirection.Input);
                parameters.Add("@rcode", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Output);
                parameters.Add("@rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                // Part of the Library-schema procedure set, with a smaller parameter list than
                // usp_InsertBookIssueReturn: there are no IDNum, AdmissionNo or ActionTypeID
                // inputs.
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Library.IssueReturnBook", Ds, TableNames, parameters);
                var rcode = Convert.ToString(parameters.GetOutputParamValue("@rcode"));

                var rmessage = Convert.ToString(parameters.GetOutputParamValue("@rmessage"));

                List<BookIssueReturn> objBookIssueReturnList = new List<BookIssueReturn>();
                if (Ds != null && Ds.Tables.Count == 1)
                {

                    foreach (DataRow row in Ds.Tables[0].Rows)
                    {
                        objBookIssueReturnList.Add(new BookIssueReturn
                        {
                            BookID = Convert.ToInt32(row["BookID"])
                        });
                    }
                }
                ResponseBookIssueReturn responseBookIssueReturn = new ResponseBookIssueReturn()
                {
                    responseCode = rcode,
                    responseMessage = rmessage,
                    responseObject = objBookIssueReturnList
                };
                return responseBookIssueReturn;
            }
            catch (Exception ex)
            {
                ResponseBookIssueReturn responseBookIssueReturn = new ResponseBookIssueReturn()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
                return responseBookIssueReturn;
            }
        }

        public ResponseBookIssueReturn BookIssueReturnStaff(BookIssueReturn bookIssueReturn)
        {
            try
            {
                dal.CommandExecutor commandExecutor = new dal.CommandExecutor
                                                                ((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet Ds = new DataSet();
                string[] TableNames = new string[] { "AppAccess" };
                dal.SpParameters parameters = new dal.SpParameters(DatabaseType);
                parameters.Add("@Action", System.Data.DbType.String, bookIssueReturn.Action.ToLower(), System.Data.ParameterDirection.Input);
                parameters.Add("@BookID", System.Data.DbType.String, bookIssueReturn.BookIDs, System.Data.ParameterDirection.Input);
                parameters.Add("@StaffID", System.Data.DbType.String, bookIssueReturn.StaffID, System.Data.ParameterDirection.Input);
                parameters.Add("@ActionID", System.Data.DbType.Int64, bookIssueReturn.ActionID, System.Data.ParameterDirection.Input);
                parameters.Add("@isFinePaid", System.Data.DbType.Boolean, bookIssueReturn.IsFinePaid, System.Data.ParameterDirection.Input);
                parameters.Add("@TotalFine", System.Data.DbType.Decimal, bookIssueReturn.TotalFine, System.Data.ParameterDirection.Input);
                parameters.Add("@Remarks", System.Data.DbType.String, bookIssueReturn.Remarks, System.Data.ParameterDirection.Input);
                parameters.Add("@CreatedBy", System.Data.DbType.Int64, bookIssueReturn.CreatedBy, System.Data.ParameterDirection.Input);
                parameters.Add("@BranchId", System.Data.DbType.Int64, bookIssueReturn.BookIssueBranchId, System.Data.ParameterDirection.Input);
                parameters.Add("@SchoolId", System.Data.DbType.Int64, bookIssueReturn.BookIssueSchoolId, System.Data.ParameterDirection.Input);
                parameters.Add("@rcode", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Output);
                parameters.Add("@rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                // The response again holds BookID-only objects, built with the same
                // single-result-set check as the student version.
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Library.IssueReturnBookStaff", Ds, TableNames, parameters);
                var rcode = Convert.ToString(parameters.GetOutputParamValue("@rcode"));

                var rmessage = Convert.ToString(parameters.GetOutputParamValue("@rmessage"));

                List<BookIssueReturn> objBookIssueReturnList = new List<BookIssueReturn>();
                if (Ds != null && Ds.Tables.Count == 1)
                {

                    foreach (DataRow row in Ds.Tables[0].Rows)
                    {
                        objBookIssueReturnList.Add(new BookIssueReturn
                        {
                            BookID = Convert.ToInt32(row["BookID"])
                        });
                    }
                }
                ResponseBookIssueReturn responseBookIssueReturn = new ResponseBookIssueReturn()
                {
                    responseCode = rcode,
                    responseMessage = rmessage,
                    responseObject = objBookIssueReturnList
                };
                return responseBookIssueReturn;
            }
            catch (Exception ex)
            {
                ResponseBookIssueReturn responseBookIssueReturn = new ResponseBookIssueReturn()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
                return responseBookIssueReturn;
            }
        }

        /// <summary>
        /// Staff report through Library.BindBookIssueReturnTeacher, using the same action, branch,
        /// school and date filters as GetBookIssueReturnRecord. Its rows combine the staff fields
        /// of GetBookIssueReturnStaff with the accession and due-date fields of the student report.
        /// </summary>
        public ResponseBookIssueReturn GetBookIssueReturnRecordStaff(BookIssueReturn bookIssueReturn)
        {
            try
            {
                dal.CommandExecutor commandExecutor = new dal.CommandExecutor
                                                                ((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet Ds = new DataSet();
                string[] TableNames = new string[] { "AppAccess" };
                dal.SpParameters parameters = new dal.SpParameters(DatabaseType);
                parameters.Add("@actionID", System.Data.DbType.Int64, bookIssueReturn.ActionID, System.Data.ParameterDirection.Input);
                parameters.Add("@BranchId", System.Data.DbType.Int64, bookIssueReturn.BookBranchID, System.Data.ParameterDirection.Input);
                parameters.Add("@SchoolId", System.Data.DbType.Int64, bookIssueReturn.BookSchoolID, System.Data.ParameterDirection.Input);
                parameters.Add("@FromDate", System.Data.DbType.String, bookIssueReturn.FromDate, System.Data.ParameterDirection.Input);
                parameters.Add("@ToDate", System.Data.DbType.String, bookIssueReturn.ToDate, System.Data.ParameterDirection.Input);
                parameters.Add("@rcode", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Output);
                parameters.Add("@rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                // The procedure must return a single table containing both the staff columns and
                // the accession and due-date columns mapped below.
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Library.BindBookIssueReturnTeacher", Ds, TableNames, parameters);
                var rcode = Convert.ToString(parameters.GetOutputParamValue("@rcode"));

                var rmessage = Convert.ToString(parameters.GetOutputParamValue("@rmessage"));

                List<BookIssueReturn> objBookIssueReturnList = new List<BookIssueReturn>();
                if (Ds != null && Ds.Tables.Count == 1)
                {

                    foreach (DataRow row in Ds.Tables[0].Rows)
                    {
                        // Every integer column, including AccessionNumber and staffid, goes
                        // through Convert.ToInt32, so a single null in these columns on any row
                        // makes the whole call fail with code "0".
                        objBookIssueReturnList.Add(new BookIssueReturn
                        {
                            BookIssueReturnID = Convert.ToInt32(row["BookIssueReturnID"]),
                            BookID = Convert.ToInt32(row["BookID"]),
                            StaffID = Convert.ToInt32(row["staffid"]),
                            ActionID = Convert.ToInt32(row["ActionID"]),
                            ActionDate = Convert.ToString(row["ActionDate"]),
                            ActionTypeID = Convert.ToInt32(row["ActionTypeID"]),
                            IsActive = Convert.ToInt32(row["IsActive"]),
                            CreatedOn = Convert.ToDateTime(row["CreatedOn"]),
                            CreatedBy = Convert.ToInt32(row["CreatedBy"]),
                            BookName = Convert.ToString(row["BookName"]),
                            BookISBN = Convert.ToString(row["BookISBN"]),
                            AccessionNumber = Convert.ToInt32(row["AccessionNumber"]),
                            AccessionNo = Convert.ToString(row["AccessionNo"]),
                            StaffName = Convert.ToString(row["StaffName"]),
                            StaffDesignation = Convert.ToString(row["StaffDesignation"]),
                            ActionName = Convert.ToString(row["ActionName"]),
                            ActionTypeName = Convert.ToString(row["ActionTypeName"]),
                            DueDate = Convert.ToString(row["DueDate"]),
                            DueDateStatus = Convert.ToString(row["DueDateStatus"])
                        });
                    }
                }
                ResponseBookIssueReturn responseBookIssueReturn = new ResponseBookIssueReturn()
                {
                    responseCode = rcode,
                    responseMessage = rmessage,
                    responseObject = objBookIssueReturnList
                };
                return responseBookIssueReturn;
            }
            catch (Exception ex)
            {
                ResponseBookIssueReturn responseBookIssueReturn = new ResponseBookIssueReturn()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
                return responseBookIssueReturn;
            }
        }


        public ResponseBookIssueReturn GetRequestedBook(BookIssueReturn bookIssueReturn)
        {
            try
            {
                dal.CommandExecutor commandExecutor = new dal.CommandExecutor
                                                                ((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet Ds = new DataSet();
                string[] TableNames = new string[] { "AppAccess" };
                dal.SpParameters parameters = new dal.SpParameters(DatabaseType);
                parameters.Add("@Action", System.Data.DbType.Int64, bookIssueReturn.ActionID, System.Data.ParameterDirection.Input);
                parameters.Add("@BranchId", System.Data.DbType.Int64, bookIssueReturn.BookBranchID, System.Data.ParameterDirection.Input);
                parameters.Add("@SchoolId", System.Data.DbType.Int64, bookIssueReturn.BookSchoolID, System.Data.ParameterDirection.Input);
                parameters.Add("@rcode", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Output);
                parameters.Add("@rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                // No date or record-id filter is sent; the action, branch and school values are
                // the only criteria.
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Library.GetRequestBook", Ds, TableNames, parameters);
                var rcode = Convert.ToString(parameters.GetOutputParamValue("@rcode"));

                var rmessage = Convert.ToString(parameters.GetOutputParamValue("@rmessage"));

                List<BookIssueReturn> objBookIssueReturnList = new List<BookIssueReturn>();
                if (Ds != null && Ds.Tables.Count == 1)
                {

                    foreach (DataRow row in Ds.Tables[0].Rows)
                    {
                        // Column names differ from the other listings: UniqueBarcodeNo fills
                        // BookISBN, StudentId fills StudentID, and AdmissionNumber fills
                        // AdmissionNo. The object fields therefore do not match the column names
                        // one to one, and renaming a column requires changing the matching key
                        // here.
                        objBookIssueReturnList.Add(new BookIssueReturn
                        {

                            BookID = Convert.ToInt32(row["BookID"]),
                            BookName = Convert.ToString(row["BookName"]),
                            AccessionNumber = Convert.ToInt32(row["AccessionNumber"]),
                            AccessionNo = Convert.ToString(row["AccessionNo"]),
                            BookISBN = Convert.ToString(row["UniqueBarcodeNo"]),
                            StudentID = Convert.ToInt32(row["StudentId"]),
                            StudentName = Convert.ToString(row["StudentName"]),
                            AdmissionNo = Convert.ToString(row["AdmissionNumber"]),
                            ClassName = Convert.ToString(row["ClassName"]),
                            ActionDate = Convert.ToString(row["ActionDate"]),
                        });

                    }
                }
                ResponseBookIssueReturn responseBookIssueReturn = new ResponseBookIssueReturn()
                {
                    responseCode = rcode,
                    responseMessage = rmessage,
                    responseObject = objBookIssueReturnList
                };
                return responseBookIssueReturn;
            }
            catch (Exception ex)
            {
                ResponseBookIssueReturn responseBookIssueReturn = new ResponseBookIssueReturn()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
                return responseBookIssueReturn;
            }
        }



        /// <summary>
        /// Issues or returns books for several students in one procedure call. It packs
        /// bookIssueReturn.studentbooklist into a table-valued parameter for
        /// usp_InsertBookIssueReturnMultiStudent, and sends the remaining fields as scalars, as
        /// InsertBookIssueReturn does.
        /// </summary>
        public ResponseBookIssueReturn InsertBookIssueReturnByMultiSid(BookIssueReturn bookIssueReturn)
        {
            try
            {
                dal.CommandExecutor commandExecutor = new dal.CommandExecutor
                                                                ((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet Ds = new DataSet();

                // Columns added by name only default to the string type. A DataTable passed as a
                // table-valued parameter is matched to the server table type by column position,
                // so this order has to stay RowNo, StudentId, AdmissionNo, AccessionNo,
                // BookStatus.
                var table = new System.Data.DataTable();
                table.Columns.Add("RowNo");
                table.Columns.Add("StudentId");
                table.Columns.Add("AdmissionNo");
                table.Columns.Add("AccessionNo");
                table.Columns.Add("BookStatus");
                // Adds one row per list entry in list order; for example, three entries give three
                // rows. An empty list sends an empty table. A null list throws before the
                // procedure runs and produces the code "0" response.
                foreach(var item in bookIssueReturn.studentbooklist)
                {
                    table.Rows.Add(item.RowNo, item.StudentId,item.AdmissionNo, item.AccessionNo, item.BookStatus);
                }
                string[] TableNames = new string[] { "AppAccess" };
                dal.SpParameters parameters = new dal.SpParameters(DatabaseType);
                parameters.Add("@calltype", System.Data.DbType.String, bookIssueReturn.Action.ToLower(), System.Data.ParameterDirection.Input);
                parameters.Add("@IDNum", System.Data.DbType.Int64, bookIssueReturn.BookIssueReturnID, System.Data.ParameterDirection.Input);
                // AddSQL with SqlDbType.Structured is used because DbType has no member for
                // table-valued data; this is how the whole table reaches the procedure as one
                // parameter.
                parameters.AddSQL("@InsertStudentBook", System.Data.SqlDbType.Structured, table, System.Data.ParameterDirection.Input);
                parameters.Add("@ActionID", System.Data.DbType.Int64, bookIssueReturn.ActionID, System.Data.ParameterDirection.Input);
                parameters.Add("@ActionTypeID", System.Data.DbType.Int64, bookIssueReturn.ActionTypeID, System.Data.ParameterDirection.Input);
                parameters.Add("@isFinePaid", System.Data.DbType.Boolean, bookIssueReturn.IsFinePaid, System.Data.ParameterDirection.Input);
                parameters.Add("@TotalFine", System.Data.DbType.Decimal, bookIssueReturn.TotalFine, System.Data.ParameterDirection.Input);
                parameters.Add("@Remarks", System.Data.DbType.String, bookIssueReturn.Remarks, System.Data.ParameterDirection.Input);
                parameters.Add("@loggedinuser", System.Data.DbType.Int64, bookIssueReturn.CreatedBy, System.Data.ParameterDirection.Input);
                parameters.Add("@BranchId", System.Data.DbType.Int64, bookIssueReturn.BookIssueBranchId, System.Data.ParameterDirection.Input);
                parameters.Add("@SchoolId", System.Data.DbType.Int64, bookIssueReturn.BookIssueSchoolId, System.Data.ParameterDirection.Input);
                parameters.Add("@rcode", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Output);
                parameters.Add("@rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);


                // Every student and book pair is handled in a single round trip, and the returned
                // rows are mapped to BookID-only objects, as in the single-student write.
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "usp_InsertBookIssueReturnMultiStudent", Ds, TableNames, parameters);
                var rcode = Convert.ToString(parameters.GetOutputParamValue("@rcode"));

                var rmessage = Convert.ToString(parameters.GetOutputParamValue("@rmessage"));

                List<BookIssueReturn> objBookIssueReturnList = new List<BookIssueReturn>();
                if (Ds != null && Ds.Tables.Count == 1)
                {

                    foreach (DataRow row in Ds.Tables[0].Rows)
                    {
                        objBookIssueReturnList.Add(new BookIssueReturn
                        {
                            BookID = Convert.ToInt32(row["BookID"])
                        });
                    }
                }
                ResponseBookIssueReturn responseBookIssueReturn = new ResponseBookIssueReturn()
                {
                    responseCode = rcode,
                    responseMessage = rmessage,
                    responseObject = objBookIssueReturnList
                };
                return responseBookIssueReturn;
            }
            catch (Exception ex)
            {
                ResponseBookIssueReturn responseBookIssueReturn = new ResponseBookIssueReturn()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
                return responseBookIssueReturn;
            }
        }

		/// <summary>
		/// Same procedure and row mapping as GetBookIssueReturn. The difference is that FromDate
		/// and ToDate are converted from dd-MM-yyyy to yyyy-MM-dd before sending, and a missing
		/// date is sent as DBNull.
		/// </summary>
		public ResponseBookIssueReturn GetBookIssueReturnNew(BookIssueReturn bookIssueReturn)
		{
			try
			{
				dal.CommandExecutor commandExecutor = new dal.CommandExecutor
																((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
				DataSet Ds = new DataSet();
				string[] TableNames = new string[] { "AppAccess" };
				dal.SpParameters parameters = new dal.SpParameters(DatabaseType);
				parameters.Add("@bookIssueReturnID", System.Data.DbType.Int64, bookIssueReturn.BookIssueReturnID, System.Data.ParameterDirection.Input);
				parameters.Add("@actionID", System.Data.DbType.Int64, bookIssueReturn.ActionID, System.Data.ParameterDirection.Input);
				parameters.Add("@actionTypeID", System.Data.DbType.Int64, bookIssueReturn.ActionTypeID, System.Data.ParameterDirection.Input);
                // A null or empty date means no bound, and DBNull.Value is sent instead of an
                // empty string. Any other value must match dd-MM-yyyy exactly, with a two-digit
                // day and month and hyphens as separators. A single-digit day, slashes or a time
                // part make ParseExact throw FormatException, which the catch returns as code "0".
                if (!string.IsNullOrEmpty(bookIssueReturn.FromDate))
                {
                    var date = DateTime.ParseExact((bookIssueReturn.FromDate), "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    // Rewritten year first with the same digits, so the procedure receives a
                    // year-month-day string no matter how the caller formatted it.
                    // InvariantCulture on the parse keeps the result independent of the server's
                    // culture settings.
                    parameters.Add("@FromDate", System.Data.DbType.String, date.ToString("yyyy-MM-dd"), System.Data.ParameterDirection.Input);


                }
                else
                {
                    parameters.Add("@FromDate", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);

                }
                // ToDate follows the same rules as FromDate. Each bound is checked on its own, so
                // one can be set while the other is empty.
                if (!string.IsNullOrEmpty(bookIssueReturn.ToDate))
                {
                    var date = DateTime.ParseExact((bookIssueReturn.ToDate), "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    parameters.Add("@ToDate", System.Data.DbType.String, date.ToString("yyyy-MM-dd"), System.Data.ParameterDirection.Input);


                }
                else
                {
                    parameters.Add("@ToDate", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);

                }

                parameters.Add("@BranchId", System.Data.DbType.Int64, bookIssueReturn.BookBranchID, System.Data.ParameterDirection.Input);
				parameters.Add("@SchoolId", System.Data.DbType.Int64, bookIssueReturn.BookSchoolID, System.Data.ParameterDirection.Input);
				parameters.Add("@rcode", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Output);
				parameters.Add("@rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
				// The parameter set differs from GetBookIssueReturn only in how the two dates are
				// built; the procedure and the output handling are the same.
				commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "usp_BindBookIssueReturn", Ds, TableNames, parameters);
				var rcode = Convert.ToString(parameters.GetOutputParamValue("@rcode"));

				var rmessage = Convert.ToString(parameters.GetOutputParamValue("@rmessage"));

				List<BookIssueReturn> objBookIssueReturnList = new List<BookIssueReturn>();
				if (Ds != null && Ds.Tables.Count == 1)
				{

					foreach (DataRow row in Ds.Tables[0].Rows)
					{
						// The row mapping matches GetBookIssueReturn field for field, so the two
						// methods return interchangeable lists for the same filters.
						objBookIssueReturnList.Add(new BookIssueReturn
						{
							BookIssueReturnID = Convert.ToInt32(row["BookIssueReturnID"]),
							BookID = Convert.ToInt32(row["BookID"]),
							StudentID = Convert.ToInt32(row["StudentID"]),
							ActionID = Convert.ToInt32(row["ActionID"]),
							ActionDate = Convert.ToString(row["ActionDate"]),
							IssuedDays = Convert.ToString(row["IssuedDays"]),
							ActionTypeID = Convert.ToInt32(row["ActionTypeID"]),
							IsActive = Convert.ToInt32(row["IsActive"]),
							CreatedOn = Convert.ToDateTime(row["CreatedOn"]),
                            CreatedBy = Convert.ToInt32(row["CreatedBy"]),
							BookName = Convert.ToString(row["BookName"]),
							BookISBN = Convert.ToString(row["BookISBN"]),
							StudentName = Convert.ToString(row["StudentName"]),
							AdmissionNo = Convert.ToString(row["AdmissionNo"]),
							ActionName = Convert.ToString(row["ActionName"]),
							ActionTypeName = Convert.ToString(row["ActionTypeName"])
						});
					}
				}
				ResponseBookIssueReturn responseBookIssueReturn = new ResponseBookIssueReturn()
				{
					responseCode = rcode,
					responseMessage = rmessage,
					responseObject = objBookIssueReturnList
				};
				return responseBookIssueReturn;
			}
			catch (Exception ex)
			{
				ResponseBookIssueReturn responseBookIssueReturn = new ResponseBookIssueReturn()
				{
					responseCode = "0",
					responseMessage = ex.Message,
					responseObject = null
				};
				return responseBookIssueReturn;
			}
		}

        /// <summary>
        /// Lists student rows from the GetIssuedBookOnly procedure for a branch, school, class and
        /// section. The rows carry contact fields (father, mother, mobile), the class name and the
        /// AccessionNo, with no book id, action or date fields.
        /// </summary>
        public ResponseBookIssueReturn GetIssuedBookOnly(BookIssueReturn bookIssueReturn)
        {
            try
            {
                dal.CommandExecutor commandExecutor = new dal.CommandExecutor
                                                                ((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet Ds = new DataSet();
                string[] TableNames = new string[] { "AppAccess" };
                dal.SpParameters parameters = new dal.SpParameters(DatabaseType);
                parameters.Add("@BranchId", System.Data.DbType.Int64, bookIssueReturn.BookBranchID, System.Data.ParameterDirection.Input);
                parameters.Add("@SchoolId", System.Data.DbType.Int64, bookIssueReturn.BookSchoolID, System.Data.ParameterDirection.Input);
                // ClassId and SectionId come from the request object and are sent as Int64,
                // matching the branch and school parameters.
                parameters.Add("@ClassId", System.Data.DbType.Int64, bookIssueReturn.ClassId, System.Data.ParameterDirection.Input);
                parameters.Add("@SectionId", System.Data.DbType.Int64, bookIssueReturn.SectionId, System.Data.ParameterDirection.Input);
                parameters.Add("@rcode", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Output);
                parameters.Add("@rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetIssuedBookOnly", Ds, TableNames, parameters);
                var rcode = Convert.ToString(parameters.GetOutputParamValue("@rcode"));

                var rmessage = Convert.ToString(parameters.GetOutputParamValue("@rmessage"));

                List<BookIssueReturn> objBookIssueReturnList = new List<BookIssueReturn>();
                if (Ds != null && Ds.Tables.Count == 1)
                {

                    foreach (DataRow row in Ds.Tables[0].Rows)
                    {
                        // StudentID is the only integer column here, so a null student id is the
                        // only null that fails the call. Null text columns such as MobileNo1
                        // become empty strings.
                        objBookIssueReturnList.Add(new BookIssueReturn
                        {

                            StudentID = Convert.ToInt32(row["StudentID"]),
                            StudentName = Convert.ToString(row["StudentName"]),
                            AdmissionNo = Convert.ToString(row["AdmissionNo"]),
                            AccessionNo = Convert.ToString(row["AccessionNo"]),
                            FatherName = Convert.ToString(row["FatherName"]),
                            MotherName = Convert.ToString(row["MotherName"]),
                            ClassName = Convert.ToString(row["ClassName"]),
                            MobileNo1 = Convert.ToString(row["MobileNo1"]),
                        });

                    }
                }
                ResponseBookIssueReturn responseBookIssueReturn = new ResponseBookIssueReturn()
                {
                    responseCode = rcode,
                    responseMessage = rmessage,
                    responseObject = objBookIssueReturnList
                };
                return responseBookIssueReturn;
            }
            catch (Exception ex)
            {
                ResponseBookIssueReturn responseBookIssueReturn = new ResponseBookIssueReturn()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
                return responseBookIssueReturn;
            }
        }
    }
}
