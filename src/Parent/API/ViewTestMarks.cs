/*
 * Serves parent-side queries for one student's test results: the subjects and test types available
 * for filtering, a flat list of marks, and marks grouped per test with per-subject detail. Each
 * method takes the connection string from the application-wide "Setting" hashtable. It runs one
 * stored procedure through CommandExecutor with @StudentId and @Rcode/@Rmessage outputs, then maps
 * result tables into list items by column name. The two marks queries also send @Action plus four
 * filter parameters chosen by the Action value. Results are wrapped in a one-element TestMarksBO
 * list inside ResponseTestMarksBO, with the procedure's code and the first table's row count; any
 * exception becomes code "0" with the exception message.
 */
using dal;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Collections;
using System.Data.Common;
using BusinessLayer.Parent.BO;
namespace BusinessLayer.Parent.API
{
    public class ViewTestMarks
    {
        static private ViewTestMarks viewTestMarks;
        /// <summary>
        /// Creates the shared object on the first read; every later read returns that same object.
        /// </summary>
        static public ViewTestMarks _getInstance
        {
            get
            {
                if (viewTestMarks == null)
                {
                    viewTestMarks = new ViewTestMarks();
                }

                return viewTestMarks;
            }
        }
        public List<SubjectList> objSubjectList { get; set; }
        public List<TestTyleList> objTestTyleList { get; set; }
        /// <summary>
        /// Fills two lookup lists from two result tables: table 0 gives subject names and table 1
        /// gives test type names. Each empty table writes its own "not exist" message, and table 1
        /// is checked after table 0. When both tables are empty, the caller therefore sees only
        /// "TestType Record Not Exist".
        /// </summary>
        public ResponseTestMarksBO GetSubjectAndTestTypeList(TestMarksBO objTestMarksBO)
        {
            ResponseTestMarksBO objResponseTestMarksBO = new ResponseTestMarksBO();
            try
            {
                // Read inside the try, so a null argument ends in the catch with code "0" rather
                // than throwing to the caller.
                int StudentId = objTestMarksBO.StudentId;
                // Requires an active ASP.NET request; without HttpContext.Current the lookup
                // throws and the catch reports it.
                Hashtable Setting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];/*Ipaddress,Username,ConnectionString*/
                CommandExecutor commandExecutor = new CommandExecutor((string)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();
                // Two names because two result sets are read. ds.Tables[1] is indexed below, so a
                // procedure returning only one set makes that indexer throw, and the call reports
                // code "0".
                string[] tbNames = { "Subject Master","TestType" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@StudentId", DbType.Int32, objTestMarksBO.StudentId, ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Parent.getTestSubjectandTestTypeList", ds, tbNames, spParameters);

                string responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                List<SubjectList> objSubjectList = new List<SubjectList>();
                List<TestTyleList> objTestTyleList = new List<TestTyleList>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Only the Subject column is read; a DBNull value becomes an empty
                            // string rather than being skipped.
                            objSubjectList.Add(new SubjectList
                            {
                                Subject = Convert.ToString(dr["Subject"])

                            });
                        }
                    }
                    else
                    {

                        objResponseTestMarksBO.responseMessage = "Subject record Not Exist";

                    }

                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[1].Rows)
                        {
                            // Test types are mapped independently of subjects; the two lists are
                            // not paired row by row.
                            objTestTyleList.Add(new TestTyleList
                            {
                                TestType = Convert.ToString(dr["TestType"])

                            });
                        }
                    }
                    else
                    {

                        objResponseTestMarksBO.responseMessage = "TestType Record Not Exist";

                    }

                }
                else
                {
                    objResponseTestMarksBO.responseCode = "0";
                    objResponseTestMarksBO.responseMessage = "Something bed happend";
                    objResponseTestMarksBO.RecordCount = 0;
                }
                List<TestMarksBO> objTestMarksBO1 = new List<TestMarksBO>();
                // One TestMarksBO carries both lookup lists together with the requested StudentId.
                objTestMarksBO1.Add(new TestMarksBO
                {
                    subjectList = objSubjectList,
                    testTyleList= objTestTyleList,
                    StudentId = StudentId,
                });
                // The procedure's @Rcode is written after the branches above, so it is the code
                // the caller gets on every non-exception return.
                objResponseTestMarksBO.responseCode = responseCode;

                // RecordCount counts subjects only; test type rows do not add to it. For example,
                // 5 subjects and 3 test types give 5.
                objResponseTestMarksBO.RecordCount = ds.Tables[0].Rows.Count;
                objResponseTestMarksBO.responseObject = objTestMarksBO1;
                commandExecutor = null;
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();           // get call stack
                // The message becomes the exception text; RecordCount and responseObject are not
                // assigned on this path.
                objResponseTestMarksBO.responseCode = "0";
                objResponseTestMarksBO.responseMessage = ex.Message;
            }
            return objResponseTestMarksBO;
        }

        public List<TestMarksList> objTestMarksList { get; set; }
        public ResponseTestMarksBO GetTestMarksList(TestMarksBO objTestMarksBO)
        {
            ResponseTestMarksBO objResponseTestMarksBO = new ResponseTestMarksBO();
            try
            {
                int StudentId = objTestMarksBO.StudentId;
                Hashtable Setting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];/*Ipaddress,Username,ConnectionString*/
                CommandExecutor commandExecutor = new CommandExecutor((string)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tbNames = { "Subject Master", "TestType" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@StudentId", DbType.Int32, objTestMarksBO.StudentId, ParameterDirection.Input);
                spParameters.Add("@Action", DbType.String, objTestMarksBO.Action, ParameterDirection.Input);
                // Action is lower-cased only for these comparisons and is sent to the procedure
                // exactly as given; a null Action throws here and the catch returns code "0".
                // "pageload" sends all four filters as DBNull, "subject" sends the date range and
                // subject with a null test type, and "subjectandtesttype" sends all four values.
                // Any other value adds none of the four parameters.
                if (objTestMarksBO.Action.ToLower() == "pageload")
                {
                    spParameters.Add("@Fromdate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Subject", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Todate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@TestType", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                if (objTestMarksBO.Action.ToLower() == "subject")
                {
                    // FromDate and ToDate go out as DbType.String, so their format is whatever the
                    // caller supplied.
                    spParameters.Add("@Fromdate", DbType.String, objTestMarksBO.FromDate, ParameterDirection.Input);
                    spParameters.Add("@Subject", DbType.String, objTestMarksBO.Subject, ParameterDirection.Input);
                    spParameters.Add("@Todate", DbType.String, objTestMarksBO.ToDate, ParameterDirection.Input);
                    spParameters.Add("@TestType", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                if (objTestMarksBO.Action.ToLower() == "subjectandtesttype")
                {
                    spParameters.Add("@Fromdate", DbType.String, objTestMarksBO.FromDate, ParameterDirection.Input);
                    spParameters.Add("@Subject", DbType.String, objTestMarksBO.Subject, ParameterDirection.Input);
                    spParameters.Add("@Todate", DbType.String, objTestMarksBO.ToDate, ParameterDirection.Input);
                    spParameters.Add("@TestType", DbType.String, objTestMarksBO.TestType, ParameterDirection.Input);
                }

                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // tbNames is the same two-name array as in the lookup method, but only
                // ds.Tables[0] is read here.
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Parent.GetTestMarks", ds, tbNames, spParameters);
                string responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string  responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                List<TestMarksList> objTestMarksList = new List<TestMarksList>();
                // The procedure's message is set before mapping so that the empty-table branch
                // below can overwrite it with its own text.
                objResponseTestMarksBO.responseMessage = responseMessage;
                if (ds != null)
                {
                    
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Each row maps seven columns straight to strings, so marks and dates
                            // arrive in the form Convert.ToString gives them, and DBNull becomes
                            // an empty string.
                            objTestMarksList.Add(new TestMarksList
                            {
                                Subject = Convert.ToString(dr["Subject"]),
                                TestType = Convert.ToString(dr["TestType"]),
                                Title = Convert.ToString(dr["Title"]),
                                TestDate = Convert.ToString(dr["TestDate"]),
                                MaxMarks = Convert.ToString(dr["MaxMarks"]),
                                MarksObtain=Convert.ToString(dr["MarksObtain"]),
                                remarks=Convert.ToString(dr["remarks"])
                            });
                        }
                    }
                    else
                    {
                        objResponseTestMarksBO.responseMessage = "Test Marks record Not Exist";
                    }
                    
                }
                else
                {
                    objResponseTestMarksBO.responseCode = "0";
                    objResponseTestMarksBO.responseMessage = "Something bed happend";
                    objResponseTestMarksBO.RecordCount = 0;
                }
                List<TestMarksBO> objTestMarksBO1 = new List<TestMarksBO>();
                objTestMarksBO1.Add(new TestMarksBO
                {
                    testMarksList = objTestMarksList,
                    StudentId = StudentId,
                });
                // As in the lookup method, the procedure code is applied last and reaches the
                // caller even when the table was empty.
                objResponseTestMarksBO.responseCode = responseCode;

                // Equals the number of items placed in testMarksList.
                objResponseTestMarksBO.RecordCount = ds.Tables[0].Rows.Count;
                objResponseTestMarksBO.responseObject = objTestMarksBO1;
                commandExecutor = null;
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();           // get call stack
                // The message becomes the exception text; RecordCount and responseObject are left
                // unassigned.
                objResponseTestMarksBO.responseCode = "0";
                objResponseTestMarksBO.responseMessage = ex.Message;
            }
            return objResponseTestMarksBO;
        }

        public List<TestMarksListNested> objTestMarksListNested { get; set; }
        /// <summary>
        /// Builds a two-level view. Table 0 holds one row per test with type, title, date and
        /// totals, and table 1 holds per-subject marks. Each test row collects the table 1 rows
        /// that share its TestDate and TestType.
        /// </summary>
        public ResponseTestMarksBO GetTestMarksNestedList(TestMarksBO objTestMarksBO)
        {
            ResponseTestMarksBO objResponseTestMarksBO = new ResponseTestMarksBO();
            try
            {
                int StudentId = objTestMarksBO.StudentId;
                Hashtable Setting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];/*Ipaddress,Username,ConnectionString*/
                CommandExecutor commandExecutor = new CommandExecutor((string)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();
                // When table 0 has rows, ds.Tables[1] is indexed inside the loop; if the procedure
                // returns only one set, that throws and the whole call becomes code "0".
                string[] tbNames = { "Subject Master", "TestType" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@StudentId", DbType.Int32, objTestMarksBO.StudentId, ParameterDirection.Input);
                spParameters.Add("@Action", DbType.String, objTestMarksBO.Action, ParameterDirection.Input);
                // Same Action-driven filter choice as in GetTestMarksList, with the same result
                // for null or unrecognised Action values.
                if (objTestMarksBO.Action.ToLower() == "pageload")
                {
                    spParameters.Add("@Fromdate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Subject", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Todate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@TestType", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                if (objTestMarksBO.Action.ToLower() == "subject")
                {
                    spParameters.Add("@Fromdate", DbType.String, objTestMarksBO.FromDate, ParameterDirection.Input);
                    spParameters.Add("@Subject", DbType.String, objTestMarksBO.Subject, ParameterDirection.Input);
                    spParameters.Add("@Todate", DbType.String, objTestMarksBO.ToDate, ParameterDirection.Input);
                    spParameters.Add("@TestType", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                if (objTestMarksBO.Action.ToLower() == "subjectandtesttype")
                {
                    spParameters.Add("@Fromdate", DbType.String, objTestMarksBO.FromDate, ParameterDirection.Input);
                    spParameters.Add("@Subject", DbType.String, objTestMarksBO.Subject, ParameterDirection.Input);
                    spParameters.Add("@Todate", DbType.String, objTestMarksBO.ToDate, ParameterDirection.Input);
                    spParameters.Add("@TestType", DbType.String, objTestMarksBO.TestType, ParameterDirection.Input);
                }

                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Parent.GetTestMarksNested", ds, tbNames, spParameters);
                string responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                // The nested list is rebuilt per test row below.
                List<TestMarksList> objTestMarksList = new List<TestMarksList>();
                List<TestMarksListNested> objTestMarksListNested = null;
                // The procedure's message goes in first; an empty first table replaces it below.
                objResponseTestMarksBO.responseMessage = responseMessage;
                if (ds != null)
                {

                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // A fresh nested list is built for each parent row. If the second
                            // table is empty, no new list is made and the parent gets null.
                            if (ds.Tables[1].Rows.Count > 0)
                            {
                                objTestMarksListNested = new List<TestMarksListNested>();
                                // Every child row is scanned again for every parent row, so the
                                // work grows as parents times children. Child rows that match no
                                // parent appear nowhere in the response.
                                foreach (DataRow dr_1 in ds.Tables[1].Rows)
                                {
                                    // Matching compares the string forms of both columns exactly.
                                    // For example, a parent with TestDate "A" and TestType "Unit"
                                    // takes child rows carrying those same two strings, while a
                                    // child with TestType "unit" or a differently rendered date is
                                    // skipped.
                                    if ((Convert.ToString(dr["TestDate"]) == Convert.ToString(dr_1["TestDate"])) && (Convert.ToString(dr["TestType"]) == Convert.ToString(dr_1["TestType"])))
                                    {
                                        objTestMarksListNested.Add(new TestMarksListNested
                                        {
                                            Subject = Convert.ToString(dr_1["Subject"]),
                                            TestType = Convert.ToString(dr_1["TestType"]),
                                            Title = Convert.ToString(dr_1["Title"]),
                                            TestDate = Convert.ToString(dr_1["TestDate"]),
                                            MaxMarks = Convert.ToString(dr_1["MaxMarks"]),
                                            MarksObtain = Convert.ToString(dr_1["MarksObtain"]),
                                            remarks = Convert.ToString(dr_1["remarks"])
                                        });
                                    }
                                }
                            }
                            // The parent item carries totals rather than a Subject, so per-subject
                            // detail exists only in TestMarksListNested. A parent whose test
                            // matches no child rows gets an empty list when table 1 has rows.
                            objTestMarksList.Add(new TestMarksList
                            {
                                TestType = Convert.ToString(dr["TestType"]),
                                Title = Convert.ToString(dr["Title"]),
                                TestDate = Convert.ToString(dr["TestDate"]),
                                TotalMaxMarks = Convert.ToString(dr["TotalMaxMarks"]),
                                TotalMarksObtain = Convert.ToString(dr["TotalMarksObtain"]),
                                TestMarksListNested = objTestMarksListNested
                            });
                        }
                    }
                    else
                    {
                        // With an empty first table, testMarksList stays empty and RecordCount
                        // below is 0.
                        objResponseTestMarksBO.responseMessage = "Test Marks record Not Exist";
                    }

                }
                else
                {
                    objResponseTestMarksBO.responseCode = "0";
                    objResponseTestMarksBO.responseMessage = "Something bed happend";
                    objResponseTestMarksBO.RecordCount = 0;
                }
                List<TestMarksBO> objTestMarksBO1 = new List<TestMarksBO>();
                objTestMarksBO1.Add(new TestMarksBO
                {
                    testMarksList = objTestMarksList,
                    StudentId = StudentId,
                });
                // The procedure code is applied last, as in the other two methods.
                objResponseTestMarksBO.responseCode = responseCode;

                // Counts tests, not subject rows: 2 tests with 4 subjects each give RecordCount 2.
                objResponseTestMarksBO.RecordCount = ds.Tables[0].Rows.Count;
                objResponseTestMarksBO.responseObject = objTestMarksBO1;
                commandExecutor = null;
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();           // get call stack
                // Same failure shape as the other methods: code "0" and the exception text, with
                // RecordCount and responseObject left unassigned.
                objResponseTestMarksBO.responseCode = "0";
                objResponseTestMarksBO.responseMessage = ex.Message;
            }
            return objResponseTestMarksBO;
        }
    }
}
