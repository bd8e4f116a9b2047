/*
 * Wraps four stored-procedure calls that read students by admission number or by class and
 * section, read or update parent and guardian photos, and search, read or update guardian
 * profiles, turning each result into a response with a code, message, record count and list. Each
 * method reads the connection string from the "Setting" Hashtable in web application state, so it
 * needs a live HTTP request. It fills a fresh DataSet through CommandExecutor and reads the @Rcode
 * and @Rmessage output parameters after the call. Rows of the first table are copied field by
 * field into business objects. Any exception inside a method's try block becomes a response with
 * code "0" and the exception's message, not a rethrow.
 */
namespace BusinessLayer.VALRIVEX.API
{
    using dal;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Net.Http;
    using System.Web;

    public partial class Student : BusinessLayer.VALRIVEX.API.Common
    {
        public BusinessLayer.VALRIVEX.BO.ResponseStudent GetStudentByAdmissionnoandClassid(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {
            // Starts as null and is assigned in one of the branches below or in the catch.
            BusinessLayer.VALRIVEX.BO.ResponseStudent objResponseStudent = null;
            try
            {
                // If HttpContext.Current is null, as on a thread outside a request, or "Setting"
                // or its "ConnectionString" entry is missing, this line or the next throws and the
                // catch returns code "0".
                Hashtable objSetting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];          
                CommandExecutor objExecutor = new CommandExecutor(objSetting["ConnectionString"].ToString(), true);
                DataSet ds = new DataSet();
                string[] arrTables = { "StudentMaster" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // Parameter names must match the stored procedure's parameter names; the order
                // they are added in is the order passed to SpParameters.
                objSpParameters.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@AdmissionNumber", DbType.String, objStudent.AdmissionNo, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                // @Rcode and @Rmessage are outputs whose initial values 0 and "" are only
                // placeholders; their real values are readable only after ExecuteDataSet returns,
                // which is why they are read after the call.
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // arrTables names the first result table "StudentMaster"; only Tables[0] is read
                // below.
                int nRes = objExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetStudentByAdmissionnoandClassid", ds, arrTables, objSpParameters);
                // Convert.ToString turns the Int16 code into its decimal text, e.g. 1 becomes "1";
                // a DBNull value would become an empty string.
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                // A new list is made on every call, so a response never carries students left over
                // from an earlier call.
                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();

                if (ds != null)
                {
                    // Both conditions must hold, exactly one table and at least one row. A result
                    // with two tables falls to the else branch even when the first table has rows.
                    if (ds.Tables.Count == 1 && ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Convert.ToInt32 throws on DBNull, so a null StudentId, ClassId or
                            // SectionId ends the whole call in the catch instead of skipping the
                            // row, while string columns turn DBNull into an empty string. DOB
                            // becomes null when empty, or is formatted day-month-year, e.g. 5
                            // March 2012 gives "05-03-2012". OnlineWebId becomes 0 when empty, or
                            // is parsed from its text, e.g. 1234 gives 1234.
                            objStudentList.Add(new BusinessLayer.VALRIVEX.BO.Student
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                DOB = ((dr["DOB"] == DBNull.Value) || (dr["DOB"] == null)) ? null: Convert.ToDateTime(dr["DOB"]).ToString("dd-MM-yyyy"),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                Section = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                OnlineWebId = ((dr["OnlineWebId"] == DBNull.Value) || (dr["OnlineWebId"] == null)) ? 0 : Convert.ToInt32(dr["OnlineWebId"].ToString()),
                            });
                        }
                        // RecordCount is the table's row count, which equals the list count
                        // because each row adds exactly one Student.
                        objResponseStudent = new BusinessLayer.VALRIVEX.BO.ResponseStudent();
                        objResponseStudent.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseStudent.responseCode = responseCode;
                        objResponseStudent.responseMessage = responseMessage;
                        objResponseStudent.responseObject = objStudentList;
                    }
                    else
                    {
                        // Here any code or message the procedure set is not passed on; the
                        // response always reports "0" with a fixed message and a null list.
                        objResponseStudent = new BusinessLayer.VALRIVEX.BO.ResponseStudent();
                        objResponseStudent.RecordCount = 0;
                        objResponseStudent.responseCode = "0";
                        objResponseStudent.responseMessage = "record not exist";
                        objResponseStudent.responseObject = null;
                    }
                }
                // ds is created above, so by this point one of the two branches has always
                // assigned objResponseStudent and this path does not return null.
                return objResponseStudent;
            }

            catch (Exception objException)
            {
                StackTrace objStackTrace = new StackTrace(objException, true);
                objResponseStudent = new BusinessLayer.VALRIVEX.BO.ResponseStudent();
                objResponseStudent.responseCode = "0";
                // Prefixing "" leaves the message text unchanged; RecordCount is not set on this
                // path.
                objResponseStudent.responseMessage = "" + objException.Message;
                objResponseStudent.responseObject = null;

                return objResponseStudent;
            }
        }

        /// <summary>
        /// Lists students in a branch, class and section with their compulsory, optional and
        /// additional subjects and remarks. Unlike the admission-number lookup, the success path
        /// always passes on the procedure's code and message. A result with no rows still returns
        /// an empty list instead of a null one.
        /// </summary>
        public BusinessLayer.VALRIVEX.BO.ResponseStudent GetStudentSubjectListwithDetails(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {
            try
            {
                Hashtable objSetting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                CommandExecutor objExecutor = new CommandExecutor(objSetting["ConnectionString"].ToString(), true);
                DataSet ds = new DataSet();
                string[] arrTables = { "StudentMaster" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // The order differs from the admission lookup, with BranchId first; names, not
                // order, tie each value to the procedure parameter.
                objSpParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The procedure is called with the dbo schema prefix; the result is again loaded
                // under the table name "StudentMaster".
                int nRes = objExecutor.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetStudentSubjectListwithDetails", ds, arrTables, objSpParameters);
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();

                if (ds != null)
                {
                    // Only a single-table result is read; with zero rows the loop does not run and
                    // objStudentList stays empty.
                    if (ds.Tables.Count == 1)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // ClassName comes from the ClassMasterName column and AdmissionNo from
                            // AdmissionNumber. DOB, ClassId, SectionId and OnlineWebId are not
                            // copied, so they keep the Student defaults. A DBNull StudentId throws
                            // and ends the call in the catch.
                            objStudentList.Add(new BusinessLayer.VALRIVEX.BO.Student
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                ClassName = Convert.ToString(dr["ClassMasterName"]),
                                Section = Convert.ToString(dr["SectionName"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                AdmissionNo = Convert.ToString(dr["AdmissionNumber"]),
                                CompulsorySubject = Convert.ToString(dr["CompulsorySubject"]),
                                OptionalSubject = Convert.ToString(dr["OptionalSubject"]),
                                AdditionalSubject = Convert.ToString(dr["AdditionalSubject"]),
                                Remarks= Convert.ToString(dr["Remarks"])
                            });
                        }
                    }
                }
                // The response is built outside the table checks, so the procedure's code and
                // message come back even when nothing matched, e.g. zero rows give RecordCount 0
                // and an empty list.
                BusinessLayer.VALRIVEX.BO.ResponseStudent objResponseStudent = new BusinessLayer.VALRIVEX.BO.ResponseStudent();
                objResponseStudent.responseCode = responseCode;
                objResponseStudent.responseMessage = responseMessage;
                objResponseStudent.responseObject = objStudentList;
                // RecordCount reads Tables[0] directly; if the procedure returned no table, this
                // indexer throws IndexOutOfRangeException and the catch reports code "0" with that
                // message.
                objResponseStudent.RecordCount = ds.Tables[0].Rows.Count;
                return objResponseStudent;
            }

            catch (Exception objException)
            {
                StackTrace objStackTrace = new StackTrace(objException, true);
                BusinessLayer.VALRIVEX.BO.ResponseStudent objResponseStudent = new BusinessLayer.VALRIVEX.BO.ResponseStudent();
                // Failures are reported only through code "0" and the exception's message;
                // responseObject is null and RecordCount is not set.
                objResponseStudent.responseCode = "0";
                objResponseStudent.responseMessage = "" + objException.Message;
                objResponseStudent.responseObject = null;

                return objResponseStudent;
            }
        }

        public BusinessLayer.VALRIVEX.BO.ResponseStudent SaveUpdateStudentNewImage(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {
            BusinessLayer.VALRIVEX.BO.ResponseStudent objResponseStudent = null;
            try
            {
                Hashtable objSetting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                CommandExecutor objExecutor = new CommandExecutor(objSetting["ConnectionString"].ToString(), true);
                DataSet ds = new DataSet();
                string[] arrTables = { "StudentMaster" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // @Action is sent with its original casing; only the branch choice below is
                // case-insensitive.
                objSpParameters.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                // A null Action throws NullReferenceException here, which the catch reports as
                // code "0" with the exception's message.
                if (objStudent.Action.ToLower() == "get")
                {
                    objSpParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                    // @StudentId is declared InputOutput in every branch, so the procedure may
                    // write a value back, but this method does not read it afterwards.
                    objSpParameters.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.InputOutput);
                    // Each of the three branches adds the same nine named parameters, with DBNull
                    // for those its action does not use, so the procedure gets a full set
                    // whichever branch runs; only the order differs.
                    objSpParameters.Add("@FatherImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@MotherImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@GuardianImage1", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@GuardianImage2", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ImagePath", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objStudent.Action.ToLower() == "update")
                {
                    objSpParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.InputOutput);
                    // The four image values and ImagePath are passed as objStudent holds them; a
                    // null property is handed to SpParameters unchanged.
                    objSpParameters.Add("@FatherImage", DbType.String, objStudent.FatherImage, ParameterDirection.Input);
                    objSpParameters.Add("@MotherImage", DbType.String, objStudent.MotherImage, ParameterDirection.Input);
                    objSpParameters.Add("@GuardianImage1", DbType.String, objStudent.GuardianImage1, ParameterDirection.Input);
                    objSpParameters.Add("@GuardianImage2", DbType.String, objStudent.GuardianImage2, ParameterDirection.Input);
                    objSpParameters.Add("@ImagePath", DbType.String, objStudent.ImagePath, ParameterDirection.Input);
                    // Class and section are sent as DBNull on update, so only branch and student
                    // id identify the target.
                    objSpParameters.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objStudent.Action.ToLower() == "getall")
                {
                    objSpParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                    objSpParameters.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                    // getall sends DBNull for the student id and real values for class and
                    // section.
                    objSpParameters.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.InputOutput);
                    objSpParameters.Add("@FatherImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@MotherImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@GuardianImage1", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@GuardianImage2", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ImagePath", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // The output parameters are added after the branch, so they are present even for
                // an Action that matched no branch.
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                int nRes = objExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_AddUpdateStudentNewImage", ds, arrTables, objSpParameters);
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                // The list is assigned to the objStudentList member before any rows are added, so
                // the member ends up holding this call's rows by reference. It is replaced on
                // every call that reaches this point, including calls that find no rows.
                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                this.objStudentList = objStudentList;

                if (ds != null)
                {

                    // Only the first table's row count decides the outcome, and any further tables
                    // are not read. If no table came back, Tables[0] throws and the catch answers
                    // with code "0".
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // AdmissionNumber is filled here, not AdmissionNo as in the subject
                            // list. Class, section and parent names are not copied, and a DBNull
                            // StudentId or BranchId throws into the catch.
                            objStudentList.Add(new BusinessLayer.VALRIVEX.BO.Student
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                FatherImage = Convert.ToString(dr["FatherImage"]),
                                MotherImage = Convert.ToString(dr["MotherImage"]),
                                GuardianImage1 = Convert.ToString(dr["GuardianImage1"]),
                                GuardianImage2 = Convert.ToString(dr["GuardianImage2"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                            });
                        }
                        // On success the procedure's code and message are returned together with
                        // the row count and the filled list.
                        objResponseStudent = new BusinessLayer.VALRIVEX.BO.ResponseStudent();
                        objResponseStudent.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseStudent.responseCode = responseCode;
                        objResponseStudent.responseMessage = responseMessage;
                        objResponseStudent.responseObject = objStudentList;
                    }
                    else
                    {
                        // This branch sets no responseObject, so it keeps whatever a new
                        // ResponseStudent starts with. The procedure's code and message are
                        // replaced by "0" and "record not exists".
                        objResponseStudent = new BusinessLayer.VALRIVEX.BO.ResponseStudent();
                        objResponseStudent.RecordCount = 0;
                        objResponseStudent.responseCode = "0";
                        objResponseStudent.responseMessage = "record not exists";
                    }
                }
                return objResponseStudent;
            }
            catch (Exception objException)
            {
                // Unlike the two lookups above, this catch builds no StackTrace; it returns code
                // "0" and the exception's message with a null list.
                objResponseStudent = new BusinessLayer.VALRIVEX.BO.ResponseStudent();
                objResponseStudent.responseCode = "0";
                objResponseStudent.responseMessage = "" + objException.Message;
                objResponseStudent.responseObject = null;

                return objResponseStudent;
            }
        }

        /// <summary>
        /// Not filled by SaveUpdateStudentNewImagewithGuardianInformation, which builds and returns
        /// its own list on each call.
        /// </summary>
        public List<BusinessLayer.VALRIVEX.BO.studentprofiledetails> objStudentList2 { get; set; }

        public BusinessLayer.VALRIVEX.BO.ResponseStudent2 SaveUpdateStudentNewImagewithGuardianInformation(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {
            BusinessLayer.VALRIVEX.BO.ResponseStudent2 objResponseStudent = null;
            try
            {
                Hashtable objSetting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                CommandExecutor objExecutor = new CommandExecutor(objSetting["ConnectionString"].ToString(), true);
                DataSet ds = new DataSet();
                string[] arrTables = { "StudentMaster" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                // A null Action throws NullReferenceException here and is reported by the catch as
                // code "0".
                if (objStudent.Action.ToLower() == "get")
                {
                    objSpParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                    // In "get", class and section are sent as DBNull, so only branch and search
                    // value narrow the lookup parameters.
                    objSpParameters.Add("@SearchValue", DbType.String, objStudent.SearchValue, ParameterDirection.Input);
                    objSpParameters.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.InputOutput);
                    objSpParameters.Add("@FatherImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@MotherImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@GuardianImage1", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@GuardianImage2", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ImagePath", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Guardian1Name", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Guardian1Relation", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Guardian1Mobile", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Guardian2Name", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Guardian2Relation", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Guardian2Mobile", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@StudentName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@FatherName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@MotherName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@FatherMob", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@MotherMob", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // These are separate if statements, not one else-if chain, but each compares with
                // a different lowercase word, so at most one block adds parameters. A new block
                // that matched the same word as an existing one would add every name twice.
                if (objStudent.Action.ToLower() == "search")
                {
                    objSpParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@SearchValue", DbType.String, objStudent.SearchValue, ParameterDirection.Input);
                    objSpParameters.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                    objSpParameters.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                    objSpParameters.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.InputOutput);
                    objSpParameters.Add("@FatherImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@MotherImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@GuardianImage1", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@GuardianImage2", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ImagePath", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Guardian1Name", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Guardian1Relation", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Guardian1Mobile", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Guardian2Name", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Guardian2Relation", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Guardian2Mobile", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@StudentName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@FatherName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@MotherName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@FatherMob", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@MotherMob", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // This if pairs with the "update" else-if below, so "update" is tested only when
                // Action is not "getdetail", and "get" or "search" fall through both.
                if (objStudent.Action.ToLower() == "getdetail")
                {
                    // getdetail identifies the student by id and branch and sends everything else,
                    // including the search value, as DBNull.
                    objSpParameters.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.InputOutput);
                    objSpParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SearchValue", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@FatherImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@MotherImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@GuardianImage1", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@GuardianImage2", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ImagePath", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Guardian1Name", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Guardian1Relation", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Guardian1Mobile", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Guardian2Name", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Guardian2Relation", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Guardian2Mobile", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@StudentName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@FatherName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@MotherName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@FatherMob", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@MotherMob", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objStudent.Action.ToLower() == "update")
                {
                    // On update the search value, class and section are sent as DBNull; every
                    // other field comes from objStudent as it stands, including any nulls.
                    objSpParameters.Add("@SearchValue", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.InputOutput);
                    objSpParameters.Add("@FatherImage", DbType.String, objStudent.FatherImage, ParameterDirection.Input);
                    objSpParameters.Add("@MotherImage", DbType.String, objStudent.MotherImage, ParameterDirection.Input);
                    objSpParameters.Add("@GuardianImage1", DbType.String, objStudent.GuardianImage1, ParameterDirection.Input);
                    objSpParameters.Add("@GuardianImage2", DbType.String, objStudent.GuardianImage2, ParameterDirection.Input);
                    objSpParameters.Add("@ImagePath", DbType.String, objStudent.ImagePath, ParameterDirection.Input);
                    objSpParameters.Add("@Guardian1Name", DbType.String, objStudent.Guardian1Name, ParameterDirection.Input);
                    objSpParameters.Add("@Guardian1Relation", DbType.String, objStudent.Guardian1Relation, ParameterDirection.Input);
                    objSpParameters.Add("@Guardian1Mobile", DbType.String, objStudent.Guardian1Mobile, ParameterDirection.Input);
                    objSpParameters.Add("@Guardian2Name", DbType.String, objStudent.Guardian2Name, ParameterDirection.Input);
                    objSpParameters.Add("@Guardian2Relation", DbType.String, objStudent.Guardian2Relation, ParameterDirection.Input);
                    objSpParameters.Add("@Guardian2Mobile", DbType.String, objStudent.Guardian2Mobile, ParameterDirection.Input);
                    objSpParameters.Add("@StudentName", DbType.String, objStudent.StudentName, ParameterDirection.Input);
                    objSpParameters.Add("@FatherName", DbType.String, objStudent.FatherName, ParameterDirection.Input);
                    objSpParameters.Add("@MotherName", DbType.String, objStudent.MotherName, ParameterDirection.Input);
                    // The father and mother mobile parameters are fed from MobileNo1 and MobileNo2
                    // respectively; the mapping below reads the MobileNo1 and MobileNo2 columns
                    // back into the same-named fields.
                    objSpParameters.Add("@FatherMob", DbType.String, objStudent.MobileNo1, ParameterDirection.Input);
                    objSpParameters.Add("@MotherMob", DbType.String, objStudent.MobileNo2, ParameterDirection.Input);
                }
                // Added after the branches, so the two outputs are present even when Action
                // matched none of them.
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The parameter set above and the column list below both have to agree with this
                // one procedure's signature and result columns.
                int nRes = objExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_UpdateStudentNewImagewithGuadianinformation", ds, arrTables, objSpParameters);
                
                // The code and message are read before the rows are examined, but they reach the
                // caller only when at least one row came back.
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.studentprofiledetails> objStudentList2 = new List<BusinessLayer.VALRIVEX.BO.studentprofiledetails>();
                if (ds != null)
                {

                    // Only the first table's row count decides between the success and "record not
                    // exists" branches; if no table came back, Tables[0] throws and the catch
                    // answers.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // DOB is copied as the column's default text form, not formatted
                            // day-month-year as in the admission lookup. StudentId, BranchId,
                            // ClassId and SectionId go through Convert.ToInt32, so a DBNull in any
                            // of them ends the call in the catch, while text columns turn DBNull
                            // into an empty string.
                            objStudentList2.Add(new BusinessLayer.VALRIVEX.BO.studentprofiledetails
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                FatherImage = Convert.ToString(dr["FatherImage"]),
                                MotherImage = Convert.ToString(dr["MotherImage"]),
                                GuardianImage1 = Convert.ToString(dr["GuardianImage1"]),
                                GuardianImage2 = Convert.ToString(dr["GuardianImage2"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                Guardian1Name = Convert.ToString(dr["Guardian1Name"]),
                                Guardian1Relation = Convert.ToString(dr["Guardian1Relation"]),
                                Guardian1Mobile = Convert.ToString(dr["Guardian1Mobile"]),
                                Guardian2Name = Convert.ToString(dr["Guardian2Name"]),
                                Guardian2Relation = Convert.ToString(dr["Guardian2Relation"]),
                                Guardian2Mobile = Convert.ToString(dr["Guardian2Mobile"]),
                                ClassId= Convert.ToInt32(dr["ClassId"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                DOB = Convert.ToString(dr["DOB"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                AddressLine2 = Convert.ToString(dr["AddressLine2"]),
                            });
                        }
                        // All profiles go into a single Student2 wrapper, so responseObject is a
                        // list with one element. For example, three matching rows give RecordCount
                        // 3 and one wrapper whose objStudentList2 holds the three profiles.
                        var studentprofilelist2 = new List<BusinessLayer.VALRIVEX.BO.Student2>();
                        studentprofilelist2.Add(new BusinessLayer. VALRIVEX.BO.Student2
                        {
                            objStudentList2 = objStudentList2,
                        });
                        objResponseStudent = new BusinessLayer.VALRIVEX.BO.ResponseStudent2();
                        objResponseStudent.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseStudent.responseCode = responseCode;
                        objResponseStudent.responseMessage = responseMessage;
                        objResponseStudent.responseObject = studentprofilelist2;
                    }
                    else
                    {
                        // This branch leaves responseObject unset and replaces the procedure's
                        // code and message with "0" and "record not exists".
                        objResponseStudent = new BusinessLayer.VALRIVEX.BO.ResponseStudent2();
                        objResponseStudent.RecordCount = 0;
                        objResponseStudent.responseCode = "0";
                        objResponseStudent.responseMessage = "record not exists";
                    }
                }
                return objResponseStudent;
            }
            catch (Exception objException)
            {
                // Any exception from settings, parameters, the call or a row conversion lands here
                // and returns code "0" with its message and a null responseObject; RecordCount is
                // not set.
                objResponseStudent = new BusinessLayer.VALRIVEX.BO.ResponseStudent2();
                objResponseStudent.responseCode = "0";
                objResponseStudent.responseMessage = "" + objException.Message;
                objResponseStudent.responseObject = null;

                return objResponseStudent;
            }
        }
    }
}
