/*
 * Serves assignment data for a parent-facing layer. It turns an AssignmentBO request into a SQL
 * Server stored-procedure call and returns a ResponseAssignmentBO. Every method follows the same
 * path: read the connection string from the application-wide settings Hashtable, build an
 * SpParameters set that ends with the outputs @Rcode and @Rmessage, run the procedure through
 * CommandExecutor.ExecuteDataSet, then read the outputs back. The read methods copy each row of
 * the first result table into a typed list and wrap it in one AssignmentBO inside responseObject,
 * while the two save methods return only a code and message. No exception leaves a method: each
 * catches everything and reports responseCode "0" with the exception text.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.Parent.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;

namespace BusinessLayer.Parent.API
{
    /// <summary>
    /// Each method builds its own settings lookup, executor and parameter set inside the call, so
    /// the methods do not depend on one another and may be called in any order.
    /// </summary>
    public class Assignment
    {
        /// <summary>
        /// Backing field for the shared instance. It starts null and is filled on the first read of
        /// _getInstance, then kept for the life of the application domain because it is static.
        /// </summary>
        private static Assignment assignment;

        /// <summary>
        /// Callers reach the methods through this property, which creates the object lazily and
        /// then keeps handing back that same object.
        /// </summary>
        public static Assignment _getInstance
        {
            get
            {

                // Only the first read finds null and constructs the instance. Every later read
                // skips this block and returns the object already stored, so all callers share it.
                if (assignment == null)
                {
                    assignment = new Assignment();
                }
                return assignment;
            }

        }

        /// <summary>
        /// Saves one upload of assignment files for a student. The comma-separated filePathList is
        /// expanded into a one-column table and sent as a single structured parameter. The
        /// procedure therefore receives all paths in one call, together with the student, file id,
        /// title, description, category code and the caller's IP. On success the response carries
        /// the procedure's code and message, and RecordCount equals the number of paths sent.
        /// </summary>
        public ResponseAssignmentBO SaveStudentAssignment(AssignmentBO objAssignmentBO)
        {
            ResponseAssignmentBO objResponseAssignmentBO = new ResponseAssignmentBO();
            try
            {
                CommonMethods objCommonMethods = new CommonMethods();
                DataSet ds;
                // The table has a single column named FilePath. Because it is passed as a
                // structured value, its shape must match the table type the procedure declares for
                // @FilePath; adding or renaming a column here breaks the call.
                DataTable dtFile = new DataTable();
                dtFile.Columns.Add("FilePath");
                // Only an exactly empty string skips the split. A null filePathList passes this
                // test, Split then throws NullReferenceException, and the catch below turns that
                // into code "0" with the exception message.
                if (objAssignmentBO.filePathList != string.Empty)
                {
                    // Split keeps empty pieces and surrounding spaces. "a.pdf,b.pdf" gives two
                    // rows, while "a.pdf,,b.pdf" or a trailing comma also adds rows holding an
                    // empty string, and " b.pdf" keeps its leading space.
                    var filePaths = objAssignmentBO.filePathList.Split(',');
                    int count = 1;
                    for (int i = 0; i < filePaths.Length; i++)
                    {
                        var filePath = filePaths[i];
                        // Each piece becomes one row, in the order it appeared in the list.
                        dtFile.Rows.Add(filePath);
                        count++;
                    }
                }

                // With no rows the procedure is never called and a fixed error message is returned
                // instead, so an empty path list saves nothing at all.
                if (dtFile.Rows.Count > 0)
                {
                    Hashtable objSettings = new Hashtable();
                    // Application["Setting"] is expected to be a Hashtable holding a
                    // ConnectionString entry. If that Hashtable is missing, or no HTTP request is
                    // current, reading the entry throws and the catch below reports it as code
                    // "0".
                    objSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                    // A new executor is created per call from the connection string just read, so
                    // nothing from a previous call is reused.
                    CommandExecutor objCommandExecutor = new CommandExecutor((string)objSettings["ConnectionString"], true); string[] saList;
                    saList = new string[]{"Student Master"};
                    SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                    objSpParameters.Add("@StudentId", DbType.String, objAssignmentBO.StudentId, ParameterDirection.Input);
                    objSpParameters.Add("@FileId", DbType.String, objAssignmentBO.FileId, ParameterDirection.Input);
                    // AddSQL with SqlDbType.Structured sends the whole DataTable as a table-valued
                    // parameter rather than a scalar, which is how several paths fit into one
                    // parameter.
                    objSpParameters.AddSQL("@FilePath", SqlDbType.Structured, dtFile, ParameterDirection.Input);

                    objSpParameters.Add("@FileTitle", DbType.String, objAssignmentBO.FileTitle, ParameterDirection.Input);
                    objSpParameters.Add("@FileDescription", DbType.String, objAssignmentBO.FileDescription, ParameterDirection.Input);
                    objSpParameters.Add("@FileCategoryCode", DbType.String, objAssignmentBO.FIleCategoryCode, ParameterDirection.Input);

                    // The caller's address is taken from CommonMethods.GetIPAddress at the moment
                    // of the save and stored with the upload.
                    objSpParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    // Both outputs must be declared before execution so the executor can fill
                    // them. The values 0 and "" are only what is sent in; the procedure supplies
                    // the real ones.
                    objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                    objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                    ds = new DataSet();
                    // The outcome of the save is taken from the two output parameters read right
                    // after this call.
                    objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Parent.proc_SaveAssignment", ds, saList, objSpParameters);
                    // Convert.ToString turns the Int16 code into text, so an output value of 1
                    // becomes "1". responseCode is therefore always a string, and callers compare
                    // it as text.
                    string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                    string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                    objResponseAssignmentBO.responseCode = Rcode;
                    objResponseAssignmentBO.responseMessage = Rmessage;
                    // RecordCount reports how many paths were sent, not how many the procedure
                    // stored. Three comma-separated paths give 3 whatever Rcode says.
                    objResponseAssignmentBO.RecordCount = dtFile.Rows.Count;
                }
                else
                {
                    // Reached only when filePathList is exactly empty. The code "0" here matches
                    // the code the catch uses for failures.
                    objResponseAssignmentBO.responseCode = "0";
                    objResponseAssignmentBO.responseMessage = "Some error occured while file upload please contact technical team";
                    objResponseAssignmentBO.RecordCount = 0;
                }
                

            }
            catch (Exception ex)
            {

                // Any failure yields code "0", the exception message and a zero count, whether it
                // comes from settings, the split, parameter building or the database call. The
                // caller never sees the exception itself.
                objResponseAssignmentBO.responseCode = "0";
                objResponseAssignmentBO.responseMessage = ex.Message;
                objResponseAssignmentBO.RecordCount = 0;
            }
            return objResponseAssignmentBO;
        }

        public List<AssignmentGroupList> objAssignmentGroupList { get; set; }

        public ResponseAssignmentBO GetAssignmentGroupList(AssignmentBO objAssignmentBO)
        {
            ResponseAssignmentBO objResponseAssignmentBO = new ResponseAssignmentBO();
            try
            {
                Hashtable objSettings = new Hashtable();
                // Settings are looked up on every call, so a replaced Application["Setting"]
                // Hashtable takes effect on the next request.
                objSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((string)objSettings["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] saList;
                saList = new string[] { "Student Master" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // @Action is sent with its original casing, while the branches compare a
                // lower-cased copy, so "PageLoad" and "pageload" pick the same branch. A null
                // Action throws at the first ToLower and is reported through the catch.
                objSpParameters.Add("@Action", DbType.String, objAssignmentBO.Action, ParameterDirection.Input);
                if (objAssignmentBO.Action.ToLower() == "pageload")
                {
                    // pageload filters by branch only. Class, section and both dates go as DBNull,
                    // even though the dates are typed as strings.
                    objSpParameters.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, objAssignmentBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objAssignmentBO.Action.ToLower() == "date")
                {
                    // date filters by the date range alone; branch, class and section all go as
                    // DBNull.
                    objSpParameters.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);


                    // Dates must arrive exactly in dd-MM-yyyy. ParseExact throws FormatException
                    // for any other layout and ArgumentNullException for null, and either ends the
                    // call with code "0" and the parser's message.
                    DateTime fromDate = DateTime.ParseExact(objAssignmentBO.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime toDate = DateTime.ParseExact(objAssignmentBO.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);

                    // The parsed dates are sent again as yyyy-MM-dd text, so a value written day
                    // first reaches the procedure year first. The parse also rejects impossible
                    // days before the database is touched.
                    objSpParameters.Add("@FromDate", DbType.String, fromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    objSpParameters.Add("@ToDate", DbType.String, toDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else if (objAssignmentBO.Action.ToLower() == "branch")
                {
                    // branch combines the branch id with the date range, leaving class and section
                    // null.
                    objSpParameters.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, objAssignmentBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    DateTime fromDate = DateTime.ParseExact(objAssignmentBO.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime toDate = DateTime.ParseExact(objAssignmentBO.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);

                    objSpParameters.Add("@FromDate", DbType.String, fromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    objSpParameters.Add("@ToDate", DbType.String, toDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else if (objAssignmentBO.Action.ToLower() == "class")
                {
                    // class narrows the branch filter to one class, still with the date range.
                    objSpParameters.Add("@ClassId", DbType.Int32, objAssignmentBO.ClassId, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, objAssignmentBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    DateTime fromDate = DateTime.ParseExact(objAssignmentBO.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime toDate = DateTime.ParseExact(objAssignmentBO.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);

                    objSpParameters.Add("@FromDate", DbType.String, fromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    objSpParameters.Add("@ToDate", DbType.String, toDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else if (objAssignmentBO.Action.ToLower() == "section")
                {
                    // section narrows further to one section; class and branch are sent as well,
                    // so the three ids must belong together.
                    objSpParameters.Add("@ClassId", DbType.Int32, objAssignmentBO.ClassId, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, objAssignmentBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@SectionId", DbType.Int32, objAssignmentBO.SectionId, ParameterDirection.Input);
                    DateTime fromDate = DateTime.ParseExact(objAssignmentBO.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime toDate = DateTime.ParseExact(objAssignmentBO.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);

                    objSpParameters.Add("@FromDate", DbType.String, fromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    objSpParameters.Add("@ToDate", DbType.String, toDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else if (objAssignmentBO.Action.ToLower() == "subject")
                {
                    // subject keeps all three ids and the range, and is the only action that sends
                    // @SubjectId, passed as a string.
                    objSpParameters.Add("@ClassId", DbType.Int32, objAssignmentBO.ClassId, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, objAssignmentBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@SectionId", DbType.Int32, objAssignmentBO.SectionId, ParameterDirection.Input);
                    DateTime fromDate = DateTime.ParseExact(objAssignmentBO.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime toDate = DateTime.ParseExact(objAssignmentBO.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);

                    objSpParameters.Add("@FromDate", DbType.String, fromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    objSpParameters.Add("@ToDate", DbType.String, toDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    objSpParameters.Add("@SubjectId", DbType.String, objAssignmentBO.SubjectId, ParameterDirection.Input);
                }



                // An Action outside the six names reaches this point with only @Action set, so the
                // procedure receives no filter values at all. The two outputs are added in every
                // case.
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Result rows are read from ds.Tables[0]. If the procedure returns no result set,
                // indexing it throws IndexOutOfRangeException and the catch reports code "0".
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.GetStudentAssignmentinGroup", ds, saList, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                // A fresh list is built for each call; it stays empty when the first table has no
                // rows.
                List<AssignmentGroupList> objAssignmentGroupList = new List<AssignmentGroupList>();
                if (ds != null)
                {
                    // An empty first table sets the not-found message but is not treated as an
                    // error. The list stays empty and responseCode still comes from Rcode below.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Columns are read by name, so a column renamed or dropped in the
                            // procedure makes the row access throw ArgumentException and fails the
                            // whole call. RollNo alone tolerates a database null and becomes 0. A
                            // null StudentId, FileId or totalFile makes Convert.ToInt32 throw
                            // InvalidCastException, while null text columns become empty strings.
                            objAssignmentGroupList.Add(new AssignmentGroupList()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                RollNo = dr["RollNo"] == DBNull.Value || dr["RollNo"] == null ? 0 : Convert.ToInt32(dr["RollNo"]),
                                StudentFilePath = Convert.ToString(dr["StudentFilePath"]),
                                FileId = Convert.ToInt32(dr["FileId"]),
                                AssignmentPath = Convert.ToString(dr["AssignmentPath"]),
                                StudentUploaddate = Convert.ToString(dr["StudentUploaddate"]),
                                AssignmentDate = Convert.ToString(dr["AssignmentDate"]),
                                FileTitle = Convert.ToString(dr["FileTitle"]),
                                FileDescription = Convert.ToString(dr["FileDescription"]),
                                totalFile= Convert.ToInt32(dr["totalFile"])

                            });
                        }
                    }
                    else
                        objResponseAssignmentBO.responseMessage = "Student assignment record not exist in database";
                }
                else
                {
                    objResponseAssignmentBO.responseCode = "0";
                    objResponseAssignmentBO.responseMessage = "Something bed happend";
                    objResponseAssignmentBO.RecordCount = 0;
                }

                // The rows are wrapped in a single AssignmentBO whose assignmentGroupList holds
                // them, so responseObject has one element even when no rows came back.
                List<AssignmentBO> AssignmentListObj = new List<AssignmentBO>();
                AssignmentListObj.Add(new AssignmentBO() { assignmentGroupList = objAssignmentGroupList });

                // Rcode decides the final code regardless of row count. RecordCount equals the
                // first table's row count, so 12 rows give 12 and an empty table gives 0.
                objResponseAssignmentBO.responseCode = Rcode;
                objResponseAssignmentBO.RecordCount = ds.Tables[0].Rows.Count;
                objResponseAssignmentBO.responseObject = AssignmentListObj;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // A failure before responseObject is assigned leaves it unset, so callers should
                // check responseCode before reading the list.
                objResponseAssignmentBO.responseCode = "0";
                objResponseAssignmentBO.responseMessage = ex.Message;
            }
            return objResponseAssignmentBO;
        }


        public List<AssignmentList> objAssignmentList { get; set; }

        /// <summary>
        /// Fetches the files of one assignment for one student from
        /// PTCSMS.GetStudentAssignmentGroupList, keyed by FileId and StudentId. It returns them as
        /// AssignmentList entries inside one AssignmentBO. The flow, the empty-table message and
        /// the error handling match GetAssignmentGroupList, but there is no Action branching.
        /// </summary>
        public ResponseAssignmentBO GetAssignmentList(AssignmentBO objAssignmentBO)
        {
            ResponseAssignmentBO objResponseAssignmentBO = new ResponseAssignmentBO();
            try
            {
                Hashtable objSettings = new Hashtable();
                objSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((string)objSettings["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] saList;
                saList = new string[] { "Student Master" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // Both keys are always sent as Int32 and there is no branch, so every call applies
                // the same two-key filter.
                objSpParameters.Add("@FileId", DbType.Int32, objAssignmentBO.FileId, ParameterDirection.Input);
                objSpParameters.Add("@StudentId", DbType.Int32, objAssignmentBO.StudentId, ParameterDirection.Input);

                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // As elsewhere, only the first table of the result is used for rows.
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.GetStudentAssignmentGroupList", ds, saList, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<AssignmentList> objAssignmentList = new List<AssignmentList>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Id becomes an int and must not be null. FilePath, FileTitle,
                            // FileDescription, UploadDate and FileType are copied as text, with
                            // database nulls turning into empty strings.
                            objAssignmentList.Add(new AssignmentList()
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                FilePath = Convert.ToString(dr["FilePath"]),
                                FileTitle = Convert.ToString(dr["FileTitle"]),
                                FileDescription = Convert.ToString(dr["FileDescription"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                FileType = Convert.ToString(dr["FileType"]),
                            });
                        }
                    }
                    else
                        objResponseAssignmentBO.responseMessage = "Student assignment record not exist in database";
                }
                else
                {
                    objResponseAssignmentBO.responseCode = "0";
                    objResponseAssignmentBO.responseMessage = "Something bed happend";
                    objResponseAssignmentBO.RecordCount = 0;
                }

                List<AssignmentBO> AssignmentListObj = new List<AssignmentBO>();
                // Only assignmentList is filled on the wrapping AssignmentBO; its other list slots
                // are left as a new AssignmentBO has them.
                AssignmentListObj.Add(new AssignmentBO() { assignmentList = objAssignmentList });

                objResponseAssignmentBO.responseCode = Rcode;
                // On success each row produces exactly one entry, so RecordCount always matches
                // the length of the returned list.
                objResponseAssignmentBO.RecordCount = ds.Tables[0].Rows.Count;
                objResponseAssignmentBO.responseObject = AssignmentListObj;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                objResponseAssignmentBO.responseCode = "0";
                objResponseAssignmentBO.responseMessage = ex.Message;
            }
            return objResponseAssignmentBO;
        }

        /// <summary>
        /// Looks up grouped student submissions for one assignment file by FileId alone, through
        /// PTCSMS.GetStudentAssignmentinGroupByFileId. It produces the same AssignmentGroupList
        /// shape as GetAssignmentGroupList, so the two row mappings must stay in step with each
        /// other and with their procedures' columns.
        /// </summary>
        public ResponseAssignmentBO GetAssignmentGroupListByFileId(AssignmentBO objAssignmentBO)
        {
            ResponseAssignmentBO objResponseAssignmentBO = new ResponseAssignmentBO();
            try
            {
                Hashtable objSettings = new Hashtable();
                objSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((string)objSettings["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] saList;
                saList = new string[] { "Student Master" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // FileId is the only filter; no branch, class, section or date values are sent.
                objSpParameters.Add("@FileId", DbType.Int32, objAssignmentBO.FileId, ParameterDirection.Input);

                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.GetStudentAssignmentinGroupByFileId", ds, saList, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<AssignmentGroupList> objAssignmentGroupList = new List<AssignmentGroupList>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // This mapping uses the same column set and null handling as
                            // GetAssignmentGroupList: only RollNo may be null, and the numeric
                            // columns must hold integers.
                            objAssignmentGroupList.Add(new AssignmentGroupList()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                RollNo = dr["RollNo"] == DBNull.Value || dr["RollNo"] == null ? 0 : Convert.ToInt32(dr["RollNo"]),
                                StudentFilePath = Convert.ToString(dr["StudentFilePath"]),
                                FileId = Convert.ToInt32(dr["FileId"]),
                                AssignmentPath = Convert.ToString(dr["AssignmentPath"]),
                                StudentUploaddate = Convert.ToString(dr["StudentUploaddate"]),
                                AssignmentDate = Convert.ToString(dr["AssignmentDate"]),
                                FileTitle = Convert.ToString(dr["FileTitle"]),
                                FileDescription = Convert.ToString(dr["FileDescription"]),
                                totalFile = Convert.ToInt32(dr["totalFile"])

                            });
                        }
                    }
                    else
                        objResponseAssignmentBO.responseMessage = "Student assignment record not exist in database";
                }
                else
                {
                    objResponseAssignmentBO.responseCode = "0";
                    objResponseAssignmentBO.responseMessage = "Something bed happend";
                    objResponseAssignmentBO.RecordCount = 0;
                }

                List<AssignmentBO> AssignmentListObj = new List<AssignmentBO>();
                // The result goes into assignmentGroupList, the same slot GetAssignmentGroupList
                // fills, so a caller can read either result the same way.
                AssignmentListObj.Add(new AssignmentBO() { assignmentGroupList = objAssignmentGroupList });

                objResponseAssignmentBO.responseCode = Rcode;
                // RecordCount is again the first table's row count, e.g. 0 when the file id
                // matches nothing.
                objResponseAssignmentBO.RecordCount = ds.Tables[0].Rows.Count;
                objResponseAssignmentBO.responseObject = AssignmentListObj;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                objResponseAssignmentBO.responseCode = "0";
                objResponseAssignmentBO.responseMessage = ex.Message;
            }
            return objResponseAssignmentBO;
        }

        public List<AssignmetNotReplyStudentList> objAssignmetNotReplyStudentList { get; set; }

        /// <summary>
        /// Returns the student list produced by PTCSMS.GetStudentListNotReplyForAssignment for the
        /// given FileId. Each student's details are returned as an AssignmetNotReplyStudentList
        /// entry inside one AssignmentBO, with the same code, message and error handling as the
        /// other read methods.
        /// </summary>
        public ResponseAssignmentBO GetAssignmentNotReplyStudentList(AssignmentBO objAssignmentBO)
        {
            ResponseAssignmentBO objResponseAssignmentBO = new ResponseAssignmentBO();
            try
            {
                Hashtable objSettings = new Hashtable();
                objSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((string)objSettings["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] saList;
                saList = new string[] { "Student Master" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // FileId is the only input besides the two outputs.
                objSpParameters.Add("@FileId", DbType.Int32, objAssignmentBO.FileId, ParameterDirection.Input);

                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.GetStudentListNotReplyForAssignment", ds, saList, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<AssignmetNotReplyStudentList> objAssignmetNotReplyStudentList = new List<AssignmetNotReplyStudentList>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // StudentId must be non-null, and RollNo null becomes 0.
                            // AdmissionNumber, EnrollmentNo, Gender, MobileNo1, ImagePath and the
                            // name fields are copied as text, so nulls arrive as empty strings.
                            objAssignmetNotReplyStudentList.Add(new AssignmetNotReplyStudentList()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                RollNo = dr["RollNo"] == DBNull.Value || dr["RollNo"] == null ? 0 : Convert.ToInt32(dr["RollNo"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                Gender = Convert.ToString(dr["Gender"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),

                            });
                        }
                    }
                    else
                        objResponseAssignmentBO.responseMessage = "Student assignment record not exist in database";
                }
                else
                {
                    objResponseAssignmentBO.responseCode = "0";
                    objResponseAssignmentBO.responseMessage = "Something bed happend";
                    objResponseAssignmentBO.RecordCount = 0;
                }

                List<AssignmentBO> AssignmentListObj = new List<AssignmentBO>();
                // The list is stored in assignmetNotReplyStudentList on the wrapper, the slot a
                // caller must read for this method.
                AssignmentListObj.Add(new AssignmentBO() { assignmetNotReplyStudentList = objAssignmetNotReplyStudentList });

                objResponseAssignmentBO.responseCode = Rcode;
                // With no rows, RecordCount is 0 and the not-found message is set, while
                // responseCode still follows Rcode.
                objResponseAssignmentBO.RecordCount = ds.Tables[0].Rows.Count;
                objResponseAssignmentBO.responseObject = AssignmentListObj;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                objResponseAssignmentBO.responseCode = "0";
                objResponseAssignmentBO.responseMessage = ex.Message;
            }
            return objResponseAssignmentBO;
        }

        public List<StudentAssignmentList> objStudentAssignmentList { get; set; }

        /// <summary>
        /// Returns one student's uploads from parent.GetStudentSendAssignmentList, either all of
        /// them or only those in a date range, as chosen by Action. Each row becomes a
        /// StudentAssignmentList entry. This is the only one of the three methods filling that type
        /// that also copies FileCount.
        /// </summary>
        public ResponseAssignmentBO GetStudentSendAssignmentList(AssignmentBO objAssignmentBO)
        {
            ResponseAssignmentBO objResponseAssignmentBO = new ResponseAssignmentBO();
            try
            {
                Hashtable objSettings = new Hashtable();                
                objSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((string)objSettings["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] saList;
                saList = new string[] { "Student Master" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                // Two actions are recognised, compared case-insensitively. pageload sends
                // StudentId with null dates, and betweendate sends StudentId with the range. Any
                // other action sends neither StudentId nor dates, only @Action and the outputs.
                objSpParameters.Add("@Action", DbType.String, objAssignmentBO.Action, ParameterDirection.Input);
                if (objAssignmentBO.Action.ToLower() == "pageload")
                {
                    objSpParameters.Add("@StudentId", DbType.Int32, objAssignmentBO.StudentId, ParameterDirection.Input);
                    objSpParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                  }
                else if (objAssignmentBO.Action.ToLower() == "betweendate")
                {
                    objSpParameters.Add("@StudentId", DbType.Int32, objAssignmentBO.StudentId, ParameterDirection.Input);
                    // The date rules match GetAssignmentGroupList: the input must be exactly
                    // dd-MM-yyyy and is sent again as yyyy-MM-dd. Otherwise the call ends with
                    // code "0" and the parser's message.
                    DateTime fromDate = DateTime.ParseExact(objAssignmentBO.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime toDate = DateTime.ParseExact(objAssignmentBO.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);

                    objSpParameters.Add("@FromDate", DbType.String, fromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    objSpParameters.Add("@ToDate", DbType.String, toDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }

                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // This procedure is named in the parent schema, while most read methods here call
                // PTCSMS procedures, so the schema prefix must be kept as written.
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "parent.GetStudentSendAssignmentList", ds, saList, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<StudentAssignmentList> objStudentAssignmentList = new List<StudentAssignmentList>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // FileCount and GroupNo must be present in this procedure's result. A
                            // null in Id, StudentId, FileId or FileCount makes the whole call fail
                            // through the catch, and GroupNo and UploadDate are kept as text.
                            objStudentAssignmentList.Add(new StudentAssignmentList()
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                FileId = Convert.ToInt32(dr["FileId"]),
                                FileCount = Convert.ToInt32(dr["FileCount"]),
                                FileTitle = Convert.ToString(dr["FileTitle"]),
                                FileDescription = Convert.ToString(dr["FileDescription"]),
                                FilePath = Convert.ToString(dr["FilePath"]),
                                FileType = Convert.ToString(dr["FileType"]),
                                GroupNo = Convert.ToString(dr["GroupNo"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                            });
                        }
                    }
                    else
                        objResponseAssignmentBO.responseMessage = "Student assignment record not exist in database";
                }
                else
                {
                    objResponseAssignmentBO.responseCode = "0";
                    objResponseAssignmentBO.responseMessage = "Something bed happend";
                    objResponseAssignmentBO.RecordCount = 0;
                }

                List<AssignmentBO> AssignmentListObj = new List<AssignmentBO>();
                // The list goes into StudentAssignmentList, the same slot the two upload lookups
                // below use.
                AssignmentListObj.Add(new AssignmentBO() { StudentAssignmentList = objStudentAssignmentList });
                objResponseAssignmentBO.responseCode = Rcode;
                objResponseAssignmentBO.RecordCount = ds.Tables[0].Rows.Count;
                objResponseAssignmentBO.responseObject = AssignmentListObj;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                objResponseAssignmentBO.responseCode = "0";
                objResponseAssignmentBO.responseMessage = ex.Message;
            }
            return objResponseAssignmentBO;
        }

        /// <summary>
        /// Fetches the files one student uploaded for one assignment by sending StudentId and
        /// FileId to parent.getStudentUploadedAssignmentByFileIdandStudentId. Rows map to
        /// StudentAssignmentList entries as in GetStudentSendAssignmentList, except that FileCount
        /// is not read and stays as a new entry has it.
        /// </summary>
        public ResponseAssignmentBO getStudentUploadedAssignmentByFileIdandStudentId(AssignmentBO objAssignmentBO)
        {
            ResponseAssignmentBO objResponseAssignmentBO = new ResponseAssignmentBO();
            try
            {
                Hashtable objSettings = new Hashtable();
                objSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((string)objSettings["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] saList;
                saList = new string[] { "Student Master" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                // Both keys are always sent, and there is no action or date filter for this
                // lookup.
                objSpParameters.Add("@StudentId", DbType.Int32, objAssignmentBO.StudentId, ParameterDirection.Input);
                objSpParameters.Add("@FileId", DbType.Int32, objAssignmentBO.FileId, ParameterDirection.Input);

                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "parent.getStudentUploadedAssignmentByFileIdandStudentId", ds, saList, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<StudentAssignmentList> objStudentAssignmentList = new List<StudentAssignmentList>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // No FileCount column is read here, so the procedure need not return
                            // one. The other nine columns must exist, and the three ids must be
                            // non-null.
                            objStudentAssignmentList.Add(new StudentAssignmentList()
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                FileId = Convert.ToInt32(dr["FileId"]),
                                FileTitle = Convert.ToString(dr["FileTitle"]),
                                FileDescription = Convert.ToString(dr["FileDescription"]),
                                FilePath = Convert.ToString(dr["FilePath"]),
                                FileType = Convert.ToString(dr["FileType"]),
                                GroupNo = Convert.ToString(dr["GroupNo"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                            });
                        }
                    }
                    else
                        objResponseAssignmentBO.responseMessage = "Student assignment record not exist in database";
                }
                else
                {
                    objResponseAssignmentBO.responseCode = "0";
                    objResponseAssignmentBO.responseMessage = "Something bed happend";
                    objResponseAssignmentBO.RecordCount = 0;
                }

                List<AssignmentBO> AssignmentListObj = new List<AssignmentBO>();
                AssignmentListObj.Add(new AssignmentBO() { StudentAssignmentList = objStudentAssignmentList });

                objResponseAssignmentBO.responseCode = Rcode;
                // An empty result gives RecordCount 0, an empty list inside the wrapper and the
                // not-found message.
                objResponseAssignmentBO.RecordCount = ds.Tables[0].Rows.Count;
                objResponseAssignmentBO.responseObject = AssignmentListObj;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                objResponseAssignmentBO.responseCode = "0";
                objResponseAssignmentBO.responseMessage = ex.Message;
            }
            return objResponseAssignmentBO;
        }

        /// <summary>
        /// Fetches every student upload for one assignment file by FileId through
        /// parent.GetStudentUploadedAssignmentByFileId. It maps the same nine columns as the
        /// per-student lookup above.
        /// </summary>
        public ResponseAssignmentBO GetStudentUploadedAssignmentByFileId(AssignmentBO objAssignmentBO)
        {
            ResponseAssignmentBO objResponseAssignmentBO = new ResponseAssignmentBO();
            try
            {
                Hashtable objSettings = new Hashtable();
                objSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((string)objSettings["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] saList;
                saList = new string[] { "Student Master" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                // Only FileId is sent, so rows for all students of that file come back together;
                // StudentId on each entry tells them apart.
                objSpParameters.Add("@FileId", DbType.Int32, objAssignmentBO.FileId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "parent.GetStudentUploadedAssignmentByFileId", ds, saList, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<StudentAssignmentList> objStudentAssignmentList = new List<StudentAssignmentList>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objStudentAssignmentList.Add(new StudentAssignmentList()
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                FileId = Convert.ToInt32(dr["FileId"]),
                                FileTitle = Convert.ToString(dr["FileTitle"]),
                                FileDescription = Convert.ToString(dr["FileDescription"]),
                                FilePath = Convert.ToString(dr["FilePath"]),
                                FileType = Convert.ToString(dr["FileType"]),
                                GroupNo = Convert.ToString(dr["GroupNo"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                            });
                        }
                    }
                    else
                        objResponseAssignmentBO.responseMessage = "Student assignment record not exist in database";
                }
                else
                {
                    objResponseAssignmentBO.responseCode = "0";
                    objResponseAssignmentBO.responseMessage = "Something bed happend";
                    objResponseAssignmentBO.RecordCount = 0;
                }

                List<AssignmentBO> AssignmentListObj = new List<AssignmentBO>();
                AssignmentListObj.Add(new AssignmentBO() { StudentAssignmentList = objStudentAssignmentList });

                objResponseAssignmentBO.responseCode = Rcode;
                // RecordCount counts upload rows, not students, so a student with three files adds
                // 3.
                objResponseAssignmentBO.RecordCount = ds.Tables[0].Rows.Count;
                objResponseAssignmentBO.responseObject = AssignmentListObj;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                objResponseAssignmentBO.responseCode = "0";
                objResponseAssignmentBO.responseMessage = ex.Message;
            }
            return objResponseAssignmentBO;
        }

        /// <summary>
        /// Stores the checked file paths for an assignment through
        /// PTCSMS.SaveUpdatedCheckedAssignment and returns the procedure's code and message. Unlike
        /// SaveStudentAssignment, filePathList is sent unchanged, and an empty string is not
        /// rejected here, so the procedure is called for every request.
        /// </summary>
        public ResponseAssignmentBO SaveUpdatedCheckedAssignment(AssignmentBO objAssignmentBO)
        {
            ResponseAssignmentBO objResponseAssignmentBO = new ResponseAssignmentBO();
            try
            {
                Hashtable objSettings = new Hashtable();
                objSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((string)objSettings["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] saList;
                saList = new string[] { "Student Master" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@FileId", DbType.Int32, objAssignmentBO.FileId, ParameterDirection.Input);
                // The paths go as one DbType.String value rather than a structured table, so no
                // splitting happens on this side.
                objSpParameters.Add("@FilePath", DbType.String, objAssignmentBO.filePathList, ParameterDirection.Input);

                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Only the output parameters are read after this call.
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.SaveUpdatedCheckedAssignment", ds, saList, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                // Both the code and the procedure's own message are returned, while RecordCount
                // and responseObject are not set by this method.
                objResponseAssignmentBO.responseCode = Rcode;
                objResponseAssignmentBO.responseMessage = Rmessage;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Failures give code "0" and the exception message, matching the other methods, so
                // callers can treat every method's responseCode the same way.
                objResponseAssignmentBO.responseCode = "0";
                objResponseAssignmentBO.responseMessage = ex.Message;
            }
            return objResponseAssignmentBO;
        }
    }
}
