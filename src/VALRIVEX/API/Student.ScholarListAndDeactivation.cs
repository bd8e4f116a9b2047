/*
 * Wraps six SQL Server stored procedures behind the Student API: a filtered student list, pending
 * deactivation requests, a single deactivation, a profile lookup, leaving-certificate data, and a
 * batch of deactivation requests. Each call builds its own CommandExecutor from the connection
 * string in application state and fills an SpParameters set with inputs plus the @Rcode/@Rmessage
 * output pair. It then runs ExecuteDataSet and maps any result rows into business objects. No
 * state is shared between calls, so the methods can be called in any order, but within a call the
 * output parameters are read only after execution.
 */
using BusinessLayer.VALRIVEX.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Web;

namespace BusinessLayer.VALRIVEX.API
{
    /// <summary>
    /// Student operations backed by stored procedures. Every method reports the procedure's Rcode
    /// and Rmessage, or code "0" with the exception message on failure.
    /// </summary>
    public partial class Student : Common
    {

        /// <summary>
        /// Auto-property for a MealList collection; it is null until a caller assigns it.
        /// </summary>
        public List<MealList> objMealList { get; set; }

        /// <summary>
        /// Lists students filtered by class, section, branch, school, student and an optional
        /// admission date range. Each filter value is passed through as given.
        /// </summary>
        public ResponseStudent GetStudentListWithFilterScholar(BO.Student objStudent)
        {
            // Everything from connection setup to row mapping sits inside this try, so no
            // exception reaches the caller.
            try
            {
                Hashtable ht = new Hashtable();
                // A new executor is created per call and is not kept on the instance, so
                // concurrent requests do not share a command object.
                CommandExecutor ce;

                // The connection string is read from application state on every call. The call
                // fails if "Setting" or its "ConnectionString" entry is absent, and that failure
                // is caught below.
                ce = new CommandExecutor((string)((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"], true);

                // Empty target that ExecuteDataSet fills; its result tables take their names in
                // order from tableNames.
                DataSet ds = new DataSet();

                // One name for the single result set this procedure is expected to return.
                string[] tableNames = { "StudentMaster" };
                // Parameter names and order here must match the procedure's signature, since each
                // is added by name with an explicit DbType.
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                // Action is forwarded as text and selects the procedure's behaviour; no value is
                // checked on this side.
                sp.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                // Id filters are sent as Int32 exactly as set, so an unset id goes as 0 rather
                // than NULL, and any "no filter" meaning of 0 is up to the procedure.
                sp.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                sp.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                sp.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                sp.Add("@SchoolId", DbType.Int32, objStudent.SchoolId, ParameterDirection.Input);
                sp.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);

                // IsNullOrEmpty does not treat whitespace as empty, so a value like " " reaches
                // ParseExact and throws a FormatException.
                if (!string.IsNullOrEmpty(objStudent.FromDate1))
                {
                    // Input must be exactly dd-MM-yyyy. For example, "05-03-2024" is sent as
                    // "2024-03-05". Any other format throws FormatException, which the catch
                    // reports as code "0" with the parse message.
                    DateTime dt1 = DateTime.ParseExact(objStudent.FromDate1, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    // The date goes to the procedure as an ISO text string, not as a DbType.Date,
                    // so the procedure has to convert it.
                    sp.Add("@FromDate", DbType.String, dt1.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    // An empty or null FromDate1 sends NULL, so the procedure gets no lower date
                    // bound.
                    sp.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                if (!string.IsNullOrEmpty(objStudent.ToDate1))
                {
                    // Same strict dd-MM-yyyy rule as the lower bound; for example "31-12-2024"
                    // becomes "2024-12-31". Nothing here checks that the from date is not later
                    // than the to date.
                    DateTime dt2 = DateTime.ParseExact(objStudent.ToDate1, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    // Sent as ISO text like the from date, so both bounds reach the procedure in
                    // the same yyyy-MM-dd shape.
                    sp.Add("@ToDate", DbType.String, dt2.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    // An empty or null ToDate1 sends NULL, so the procedure gets no upper date
                    // bound.
                    sp.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }




                // The initial values 0 and "" only set the direction and type; the procedure
                // overwrites them.
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // Output message parameter; whatever text the procedure sets is passed back
                // unchanged as responseMessage.
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Runs the procedure and fills ds; the output parameters hold their values only
                // once this call returns.
                ce.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentListWithFilter1Scholar", ds, tableNames, sp);

                // Output parameters can only be read after ExecuteDataSet has run. Their values
                // pass straight through to the caller.
                string ResponseCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                // Convert.ToString turns a null or DBNull output into "", so a procedure that
                // never sets its outputs yields an empty code and message rather than an
                // exception.
                string ResponseMessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                // Starts empty so that a successful call with no matching rows returns an empty
                // list, not null.
                List<BO.Student> objStudentList = new List<BO.Student>() { };
                if (ds != null)
                {
                    // Rows are mapped only when exactly one table comes back. Any other count
                    // returns an empty list along with the procedure's code and message.
                    if (ds.Tables.Count == 1)
                    {
                        // Rows are mapped in the order the procedure returns them; no sorting is
                        // done here.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Nullable id columns become 0 and nullable date columns become null,
                            // with dates reformatted as dd-MM-yyyy (for example a DOB of
                            // 2010-07-09 becomes "09-07-2010"). Text columns go through
                            // Convert.ToString, so NULL becomes "". StudentMasterId and BranchId
                            // have no null check and throw on NULL. A column missing from the
                            // result throws too, and the catch reports it as code "0".
                            objStudentList.Add(new BO.Student()
                            {
                                GenderId = (dr["GenderId"] != DBNull.Value && dr["GenderId"] != null) ? Convert.ToInt32(dr["GenderId"].ToString()) : 0,
                                CityId = (dr["CityId"] != DBNull.Value && dr["CityId"] != null) ? Convert.ToInt32(dr["CityId"].ToString()) : 0,
                                StateId = (dr["StateMasterId"] != DBNull.Value && dr["StateMasterId"] != null) ? Convert.ToInt32(dr["StateMasterId"].ToString()) : 0,
                                CountryName = Convert.ToString(dr["CountryName"]),
                                CountryId = (dr["CountryMasterId"] != DBNull.Value && dr["CountryMasterId"] != null) ? Convert.ToInt32(dr["CountryMasterId"].ToString()) : 0,
                                DOB = (dr["DOB"] != DBNull.Value && dr["DOB"] != null) ? Convert.ToDateTime(dr["DOB"]).ToString("dd-MM-yyyy") : null,
                                SectionId = (dr["SectionId"] != DBNull.Value && dr["SectionId"] != null) ? Convert.ToInt32(dr["SectionId"].ToString()) : 0,
                                AnniversaryDate = (dr["anniversaryDate"] != DBNull.Value && dr["anniversaryDate"] != null) ? Convert.ToDateTime(dr["anniversaryDate"]).ToString("dd-MM-yyyy") : null,
                                AdmissionDate = (dr["AdmissionDate"] != DBNull.Value && dr["AdmissionDate"] != null) ? Convert.ToDateTime(dr["AdmissionDate"]).ToString("dd-MM-yyyy") : null,
                                StudentId = Convert.ToInt32(dr["StudentMasterId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                Gender = Convert.ToString(dr["Gender"]),
                                CityName = Convert.ToString(dr["CityName"]),
                                State = Convert.ToString(dr["StateName"]),
                                Pincode = Convert.ToString(dr["Pincode"]),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                AddressLine2 = Convert.ToString(dr["AddressLine2"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                LandlineNo = Convert.ToString(dr["LandlineNo"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                SubjectList = Convert.ToString(dr["ClassSubjectList"]),
                                ClassName = Convert.ToString(dr["ClassMasterName"]),
                                ClassId = (dr["ClassMasterId"] != DBNull.Value && dr["ClassMasterId"] != null) ? Convert.ToInt32(dr["ClassMasterId"]) : 0,
                                IsActive = (dr["IsActive"] != DBNull.Value && dr["IsActive"] != null) ? Convert.ToInt32(dr["IsActive"]) : 0,
                                IsDnd = (dr["IsDND"] != DBNull.Value && dr["IsDND"] != null && Convert.ToBoolean(dr["IsDND"])),
                                HaveAppacces = (dr["HaveAppacces"] != DBNull.Value && dr["HaveAppacces"] != null) ? Convert.ToInt32(dr["HaveAppacces"]) : 0,
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                Section = Convert.ToString(dr["SectionName"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                AdmissionNo = Convert.ToString(dr["AdmissionNumber"]),
                                AadharNumber = Convert.ToString(dr["AadharNumber"]),
                                BankAccountNo = Convert.ToString(dr["ParentsAccountNumber"]),
                                CategoryId = (dr["CategoryId"] != DBNull.Value && dr["CategoryId"] != null) ? Convert.ToInt32(dr["CategoryId"]) : 0,
                                CategoryName = Convert.ToString(dr["CategoryName"]),
                                TransportId = (dr["TransportId"] != DBNull.Value && dr["TransportId"] != null) ? Convert.ToInt32(dr["TransportId"]) : 0,
                                TransportName = Convert.ToString(dr["TransportName"]),
                                TerminalId = (dr["TerminalId"] != DBNull.Value && dr["TerminalId"] != null) ? Convert.ToInt32(dr["TerminalId"]) : 0,
                                TerminalName = Convert.ToString(dr["TerminalName"]),
                                FatherJobName = Convert.ToString(dr["FatherJobName"]),
                                FatherMaxQualificationName = Convert.ToString(dr["FatherMaxQualificationName"]),
                                MotherJobName = Convert.ToString(dr["MotherJobName"]),
                                MotherMaxQualificationName = Convert.ToString(dr["MotherMaxQualificationName"]),
                                AdmissionStatus = Convert.ToString(dr["AdmissionStatus"]),
                                FeeGroupId = (dr["FeeGroupId"] != DBNull.Value && dr["FeeGroupId"] != null) ? Convert.ToInt32(dr["FeeGroupId"].ToString()) : 0,
                                FeeGroupName = Convert.ToString(dr["FeeGroup"]),
                                FatherAadharNo = Convert.ToString(dr["FatherAadharNo"]),
                                MotherAadharNo = Convert.ToString(dr["MotherAadharNo"]),
                                FamilyIdNo = Convert.ToString(dr["FamilyIdNo"]),
                                ACID = (dr["ACID"] != DBNull.Value && dr["ACID"] != null) ? Convert.ToInt32(dr["ACID"].ToString()) : 0,
                                HouseName = Convert.ToString(dr["HouseName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                StudentType = Convert.ToString(dr["StudentType"]),
                                SRNNo = Convert.ToString(dr["SRNNo"]),
                                SubCategory = Convert.ToString(dr["SubCategory"]),
                                AppDownload = Convert.ToString(dr["AppDownload"]),
                                SpecialRemarks = Convert.ToString(dr["SpecialRemarks"])
                            });
                        }
                    }
                }
                // A successful call returns the procedure's code and message with the mapped list,
                // even when the code itself signals a problem.
                return new ResponseStudent { responseCode = ResponseCode, responseMessage = ResponseMessage, responseObject = objStudentList };
            }

            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                // Any failure, whether in the connection, the procedure, parsing or mapping, is
                // returned as code "0" with the exception text and no object. Nothing is rethrown.
                return new ResponseStudent { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }


        /// <summary>
        /// Lists deactivation requests for a branch. Action is sent as Int32 here, while the other
        /// procedures take it as a string.
        /// </summary>
        public ResponseStudent getDeactiveStudentRequest(BO.Student objStudent)
        {
            // All work is wrapped so that connection, procedure and mapping errors come back
            // through the shared error shape.
            try
            {
                Hashtable ht = new Hashtable();
                CommandExecutor ce;

                // Same connection lookup as the other methods: the string comes from the "Setting"
                // hashtable in application state.
                ce = new CommandExecutor((string)((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"], true);

                DataSet ds = new DataSet();

                string[] tableNames = { "StudentMaster" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                // Declared as Int32, so the Action value has to be convertible to an integer when
                // the command runs, or execution throws and the catch reports code "0".
                sp.Add("@Action", DbType.Int32, objStudent.Action, ParameterDirection.Input);
                // Only the branch filter is sent; which requests count as pending is decided
                // inside the procedure.
                sp.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Schema-qualified, bracketed procedure name; it is passed through to the executor
                // as written.
                ce.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[getDeactiveStudentRequest]", ds, tableNames, sp);

                // Read only after execution, as in the other methods; NULL outputs become empty
                // strings.
                string ResponseCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                // An empty list is returned when the procedure gives no rows, or when it does not
                // return exactly one table.
                List<BO.Student> objStudentList = new List<BO.Student>() { };
                if (ds != null)
                {
                    if (ds.Tables.Count == 1)
                    {
                        // Columns are converted with no null check. A NULL StudentId or
                        // PendingStatus throws and is reported as code "0".
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Maps each request into a BO.Student, using its SectionName property,
                            // not Section as the list method does. Text columns become "" when
                            // NULL.
                            objStudentList.Add(new BO.Student()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ClassName = Convert.ToString(dr["ClassMasterName"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                Remarks = Convert.ToString(dr["Remarks"]),
                                PendingStatus = Convert.ToInt32(dr["PendingStatus"])
                            });
                        }
                    }
                }
                // Returns the request list together with the procedure's own code and message.
                return new ResponseStudent { responseCode = ResponseCode, responseMessage = ResponseMessage, responseObject = objStudentList };
            }

            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                // A failure gives code "0", the exception text and a null object, so callers
                // cannot tell it from a procedure-reported "0" except by the message.
                return new ResponseStudent { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }

        /// <summary>
        /// Deactivates one student by id. Only the procedure's code and message are returned, with
        /// no rows.
        /// </summary>
        public ResponseStudent DeactiveStudent(BO.Student objStudent)
        {
            // Same error wrapping as the other methods; nothing is rethrown.
            try
            {
                Hashtable ht = new Hashtable();
                CommandExecutor ce;

                // A new executor per call, built from the application-state connection string.
                ce = new CommandExecutor((string)((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"], true);

                // ExecuteDataSet needs a target DataSet; nothing in it is read after the call.
                DataSet ds = new DataSet();

                string[] tableNames = { "StudentMaster" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                // Only the student id is sent. An unset id goes as 0, and whether that matches any
                // student is up to the procedure.
                sp.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The outcome of the deactivation comes back only through @Rcode and @Rmessage.
                ce.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[DeactiveStudent]", ds, tableNames, sp);

                // Convert.ToString keeps the numeric Int16 code as text, for example 1 becomes
                // "1".
                string ResponseCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));


                // With no object returned, callers have to inspect responseCode to know whether
                // the deactivation happened.
                return new ResponseStudent { responseCode = ResponseCode, responseMessage = ResponseMessage, responseObject = null };
            }

            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                // Failures give code "0" and the exception text.
                return new ResponseStudent { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }

        /// <summary>
        /// Looks up a student profile by admission number or student id within a branch. It returns
        /// ResponseStudent2, not ResponseStudent.
        /// </summary>
        public ResponseStudent2 GetStudentDetailsByAdmissionNo(BO.Student objStudent)
        {
            // Declared outside the try so that both the success path and the catch can assign it.
            ResponseStudent2 resp = null;
            try
            {
                Hashtable ht = new Hashtable();
                CommandExecutor ce;

                // Connection string read from application state; if it is missing, the exception
                // is caught below.
                ce = new CommandExecutor((string)((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"], true);

                DataSet ds = new DataSet();
                string[] tableNames = { "StudentMaster" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                // Action is sent as text and may choose whether the admission number or the
                // student id drives the lookup inside the procedure.
                sp.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                sp.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                // The admission number goes as text; a null AdmissionNo is passed as given.
                sp.Add("@Admission", DbType.String, objStudent.AdmissionNo, ParameterDirection.Input);
                // StudentId is declared with DbType.String here, so the numeric id is passed as
                // text, for example 42 as "42".
                sp.Add("@StudentId", DbType.String, objStudent.StudentId, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Runs the lookup; only the first result table is read afterwards.
                ce.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetStudentDetailsByAdmissionNo", ds, tableNames, sp);

                string ResponseCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                // Code and message are used only on the non-empty path below; the empty path
                // replaces them with its own values.
                string ResponseMessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                // Profile rows are collected here before being wrapped in a Student2 entry.
                List<studentprofiledetails> objStudentList2 = new List<studentprofiledetails>() { };

                if (ds != null)
                {
                    // A non-empty result wraps the whole profile list in a single Student2 entry.
                    // RecordCount is the row count of the first table.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Int columns (StudentId, BranchId, ClassId, SectionId) have no null
                            // check and throw on NULL. DOB is copied with Convert.ToString, so if
                            // the column holds a date, its text follows the current culture rather
                            // than the dd-MM-yyyy used by the other methods.
                            objStudentList2.Add(new studentprofiledetails()
                            {
                                StudentId = (Convert.ToInt32(dr["StudentId"])),
                                BranchId = (Convert.ToInt32(dr["BranchId"])),
                                ImagePath = (Convert.ToString(dr["ImagePath"])),
                                FatherImage = (Convert.ToString(dr["FatherImage"])),
                                MotherImage = (Convert.ToString(dr["MotherImage"])),
                                GuardianImage1 = (Convert.ToString(dr["GuardianImage1"])),
                                GuardianImage2 = (Convert.ToString(dr["GuardianImage2"])),
                                StudentName = (Convert.ToString(dr["StudentName"])),
                                AdmissionNumber = (Convert.ToString(dr["AdmissionNumber"])),
                                Guardian1Name = (Convert.ToString(dr["Guardian1Name"])),
                                Guardian1Relation = (Convert.ToString(dr["Guardian1Relation"])),
                                Guardian1Mobile = (Convert.ToString(dr["Guardian1Mobile"])),
                                Guardian2Name = (Convert.ToString(dr["Guardian2Name"])),
                                Guardian2Relation = (Convert.ToString(dr["Guardian2Relation"])),
                                Guardian2Mobile = (Convert.ToString(dr["Guardian2Mobile"])),
                                ClassId = (Convert.ToInt32(dr["ClassId"])),
                                SectionId = (Convert.ToInt32(dr["SectionId"])),
                                ClassName = (Convert.ToString(dr["ClassName"])),
                                SectionName = (Convert.ToString(dr["SectionName"])),
                                FatherName = (Convert.ToString(dr["FatherName"])),
                                MotherName = (Convert.ToString(dr["MotherName"])),
                                RollNo = (Convert.ToString(dr["RollNo"])),
                                DOB = (Convert.ToString(dr["DOB"])),
                                MobileNo1 = (Convert.ToString(dr["MobileNo1"])),
                                MobileNo2 = (Convert.ToString(dr["MobileNo2"])),
                                AddressLine1 = (Convert.ToString(dr["AddressLine1"])),
                                AddressLine2 = (Convert.ToString(dr["AddressLine2"]))
                            });
                        }
                        // The list is wrapped in a one-element list, so the response shape stays a
                        // list even though it holds a single profile set.
                        List<BO.Student2> Student = new List<BO.Student2>() { };
                        // A single Student2 holds the whole profile list in its objStudentList2
                        // property.
                        Student.Add(new Student2() { objStudentList2 = objStudentList2 });

                        resp = new ResponseStudent2();
                        // Counts the rows of the first table, for example 3 profile rows give
                        // RecordCount 3, while responseObject still holds one Student2.
                        resp.RecordCount = ds.Tables[0].Rows.Count;
                        resp.responseCode = ResponseCode;
                        resp.responseMessage = ResponseMessage;
                        // The procedure's own code and message are returned unchanged alongside
                        // the wrapped list.
                        resp.responseObject = Student;
                    }
                    else
                    {
                        // No rows gives code "0" with "record not exists" and leaves
                        // responseObject null. Callers see the same code as an exception, but with
                        // a different message.
                        resp = new ResponseStudent2();
                        // RecordCount is set explicitly to 0 so callers can test it without
                        // looking at responseObject.
                        resp.RecordCount = 0;
                        resp.responseCode = "0";
                        resp.responseMessage = "record not exists";
                    }
                }
                // When ds is null, resp is still null here and null is returned.
                return resp;
            }

            catch (Exception ex)
            {


                // A fresh object is built here, so nothing from a partly finished success path is
                // returned. RecordCount is not set on this path.
                resp = new ResponseStudent2();
                resp.responseCode = "0";
                resp.responseMessage = ex.Message;
                resp.responseObject = null;
                return resp;
            }
        }

        /// <summary>
        /// Builds the data for a school leaving certificate. The procedure returns two tables:
        /// student rows first, then the subject rows.
        /// </summary>
        public ResponseStudent GetStudentDetailForSLCCopy(BO.Student objStudent)
        {
            // Errors from either result table end up in the catch below.
            try
            {
                Hashtable ht = new Hashtable();
                CommandExecutor ce;

                // Same per-call connection setup from application state as the other methods.
                ce = new CommandExecutor((string)((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"], true);

                DataSet ds = new DataSet();

                // Names the two result sets in order: student rows first, then subject rows.
                string[] tableNames = { "StudentMaster", "SubjectList" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                // Both branch and student id are sent as Int32; unset values go as 0.
                sp.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                sp.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // One execution fills both tables; the outputs become readable once it returns.
                ce.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentDetailForSLCCopy", ds, tableNames, sp);

                string ResponseCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                // Passed back with the list on success, whatever code the procedure set.
                string ResponseMessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                List<BO.Student> objStudentList = new List<BO.Student>() { };
                // Both lists are reset before mapping, so a call that fails part-way leaves them
                // partly filled, but the catch returns no object.
                List<StudentSubjectList> objStudentSubjectList = new List<StudentSubjectList>() { };
                if (ds != null)
                {
                    // This check only ensures that at least one table exists, so a result with a
                    // single table still fails at ds.Tables[1] and is reported as code "0".
                    if (ds.Tables.Count > 0)
                    {
                        // Subjects are read before students so each student object can take the
                        // list as it is built. Every student row gets the same list instance,
                        // holding all rows of the second table.
                        foreach (DataRow dr in ds.Tables[1].Rows)
                        {
                            // SubjectId is converted with no null check, so a NULL id throws;
                            // SubjectName becomes "" when NULL.
                            objStudentSubjectList.Add(new StudentSubjectList()
                            {
                                SubjectId = Convert.ToInt32(dr["SubjectId"]),
                                SubjectName = Convert.ToString(dr["SubjectName"]),
                            });

                        }
                        // Id columns here go through Convert.ToInt32 with no null check. A NULL
                        // ClassId, SectionId, BranchId or StudentId throws, and the catch below
                        // turns that into code "0".
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Most text fields become "" when NULL, and DateOfBirth and
                            // AdmissionDate become dd-MM-yyyy or null. DeactivateDate is taken as
                            // plain text through Convert.ToString, not reformatted. Branch details
                            // such as logo, address and affiliation number are repeated on every
                            // student row.
                            objStudentList.Add(new BO.Student()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                AddressLine2 = Convert.ToString(dr["AddressLine2"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                LandlineNo = Convert.ToString(dr["LandlineNo"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                Section = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                Gender = Convert.ToString(dr["Gender"]),
                                CategoryName = Convert.ToString(dr["CategoryName"]),
                                SRNNo = Convert.ToString(dr["SRNNo"]),
                                SubCategory = Convert.ToString(dr["SubCategory"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                Pincode = Convert.ToString(dr["Pincode"]),
                                CityName = Convert.ToString(dr["CityName"]),
                                State = Convert.ToString(dr["StateName"]),
                                CountryName = Convert.ToString(dr["CountryName"]),
                                FatherAadharNo = Convert.ToString(dr["FatherAadharNo"]),
                                MotherAadharNo = Convert.ToString(dr["MotherAadharNo"]),
                                FamilyIdNo = Convert.ToString(dr["FamilyIdNo"]),
                                AdmissionNo = Convert.ToString(dr["AdmissionNumber"]),
                                AadharNumber = Convert.ToString(dr["AadharNumber"]),
                                BankAccountNo = Convert.ToString(dr["ParentsAccountNumber"]),
                                CurrentBatch = Convert.ToString(dr["CurrentBatch"]),
                                DOB = (dr["DateOfBirth"] != DBNull.Value && dr["DateOfBirth"] != null) ? Convert.ToDateTime(dr["DateOfBirth"]).ToString("dd-MM-yyyy") : null,
                                AdmissionDate = (dr["AdmissionDate"] != DBNull.Value && dr["AdmissionDate"] != null) ? Convert.ToDateTime(dr["AdmissionDate"]).ToString("dd-MM-yyyy") : null,
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                BranchAddress = Convert.ToString(dr["BranchAddress"]),
                                BranchPhoneNo = Convert.ToString(dr["BranchPhoneNo"]),
                                BranchEmail = Convert.ToString(dr["BranchEmail"]),
                                AffiliationNo = Convert.ToString(dr["AffiliationNo"]),
                                SchoolCode = Convert.ToString(dr["SchoolCode"]),
                                BranchLogo = Convert.ToString(dr["BranchLogo"]),
                                DeactivateDate = Convert.ToString(dr["DeactivateDate"]),
                                RegistrationXI = Convert.ToString(dr["RegistrationXI"]),
                                RegistrationNoix = Convert.ToString(dr["RegistrationNoix"]),
                                StudentAssignedSubjectList = objStudentSubjectList
                            });
                        }
                    }
                }
                // Returns every mapped student, each carrying the subject list, with the
                // procedure's code and message.
                return new ResponseStudent { responseCode = ResponseCode, responseMessage = ResponseMessage, responseObject = objStudentList };
            }

            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                // The same failure shape as the other methods: code "0", the exception message, no
                // object.
                return new ResponseStudent { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }
        /// <summary>
        /// Records a batch of deactivation requests in one procedure call. It returns only the
        /// procedure's code and message.
        /// </summary>
        public ResponseStudent DeactiveStudentRequest(BO.Student objStudent)
        {
            // All steps, including building the request table, sit inside the try.
            try
            {
                Hashtable ht = new Hashtable();
                CommandExecutor ce;

                // Connection string from application state, as in the other methods.
                ce = new CommandExecutor((string)((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"], true);

                // Target for ExecuteDataSet; no rows are read from it afterwards.
                DataSet ds = new DataSet();
                // In-memory table that carries the request rows to the procedure as one structured
                // parameter.
                DataTable dtDeactivateStudent = new DataTable();

                // Six columns in a fixed order. Rows.Add below fills them by position, so adding,
                // removing or reordering a column here means changing the Rows.Add arguments too.
                dtDeactivateStudent.Columns.Add("StudentId");
                dtDeactivateStudent.Columns.Add("Remarks");
                dtDeactivateStudent.Columns.Add("PendingStatus");
                dtDeactivateStudent.Columns.Add("BranchId");
                dtDeactivateStudent.Columns.Add("CreatedBy");
                dtDeactivateStudent.Columns.Add("Request");

                // A result name is supplied for the executor even though no result table is read.
                string[] tableNames = { "StudentMaster" };
                // Holds the structured parameter plus the two outputs; this procedure takes no
                // @Action.
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);

                // One row per request item. The Rows.Add values follow the column order above. A
                // null DeactivateStudent list throws and comes back as code "0". An empty list
                // sends an empty table.
                foreach (DeactivateStudent dCustomers in objStudent.DeactivateStudent)
                {
                    // Each item carries its own BranchId and CreatedBy, so one call can mix
                    // branches or creators; for example two items become two rows in a single
                    // procedure call.
                    dtDeactivateStudent.Rows.Add(
                        dCustomers.StudentId,
                        dCustomers.Remarks,
                        dCustomers.PendingStatus,
                        dCustomers.BranchId,
                        dCustomers.CreatedBy,
                        dCustomers.Request);
                }


                // Table-valued parameter. Its columns are sent in the order they were added above,
                // so that order has to match the table type the procedure expects. Columns added
                // by name alone are string-typed, so every value is sent as text.
                sp.AddSQL("@DeactivateStudent", SqlDbType.Structured, dtDeactivateStudent, ParameterDirection.Input);
                // Output code, read back after execution as in the other methods.
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // A single execution submits every row in the table together.
                ce.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[DeactiveStudentRequest]", ds, tableNames, sp);

                string ResponseCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                // Code and message are the only results the caller gets from this call.
                string ResponseMessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));


                // No object is returned, so the pending requests can only be seen through
                // getDeactiveStudentRequest.
                return new ResponseStudent { responseCode = ResponseCode, responseMessage = ResponseMessage, responseObject = null };
            }

            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                // Any failure, including a null request list or a table that does not match the
                // expected type, comes back as code "0" with the message.
                return new ResponseStudent { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }
    }
}
