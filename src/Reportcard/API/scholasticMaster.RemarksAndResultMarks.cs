/*
 * Reads and saves report-card marks by calling SQL Server stored procedures through the dal
 * CommandExecutor, and gathers report-card data for chosen students. Every method reads its
 * connection string from the application-wide "Setting" hashtable of the current HttpContext.
 * Outside a request, HttpContext.Current is null and the call comes back as code "0" with the
 * exception message. The read methods pass filter values from the scholasticMasterBO and copy each
 * returned result set by position into typed lists, or into JSON strings, on a single
 * scholasticMasterBO wrapped in a one-item list. The save methods turn the BO's
 * ScholasticMarksList into a table-valued parameter and return the procedure's own @Rcode and
 * @Rmessage. The methods keep no state between calls, so they can be called in any order.
 */
using BusinessLayer.Reportcard.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
namespace BusinessLayer.Reportcard.API
{
    /// <summary>
    /// Business-layer entry point for report-card marks. Each method calls one stored procedure and
    /// wraps the outcome in a ResponsescholasticMasterBO. None of them throws: any exception
    /// becomes responseCode "0" with the exception message.
    /// </summary>
    public partial class scholasticMaster
    {

        /// <summary>
        /// Runs [ReportCard].[GetRemarksForMarksEntry] with the school, branch, session, class,
        /// section, exam and student values from the BO. It maps the first result set to
        /// ScholasticStudentsMarksList and the second to ScholasticAssignedToolsList, both carried
        /// on one scholasticMasterBO. Success is judged by the first result set alone.
        /// </summary>
        public ResponsescholasticMasterBO GetRemarksDetailsForMarksEntry(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO objResponsescholasticMasterBO = null;
            try
            {
                Hashtable ht = new Hashtable();
                // The connection string comes from the Hashtable stored under
                // Application["Setting"]. If HttpContext.Current or that entry is null, indexing
                // it throws NullReferenceException, and the catch block returns code "0" with that
                // message.
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet returnDS = new DataSet();
                // Result sets are read below by index 0 and 1, so the order in which the procedure
                // returns them decides which list each row lands in.
                string[] tbl_names = new string[] { "StudentList", "AssignedToolsList" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@Action", DbType.String, objscholasticMasterBO.Action, ParameterDirection.Input);
                sp.Add("@SchoolId", DbType.Int32, objscholasticMasterBO.SchoolId, ParameterDirection.Input);
                sp.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                sp.Add("@Session", DbType.String, objscholasticMasterBO.Session, ParameterDirection.Input);
                sp.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                sp.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                // ExamId and StudentId are sent as 64-bit values, but the rows read back convert
                // ExamId and StudentId with Convert.ToInt32. A returned id above Int32.MaxValue
                // throws OverflowException, which the catch turns into code "0".
                sp.Add("@ExamId", DbType.Int64, objscholasticMasterBO.ExamId, ParameterDirection.Input);
                sp.Add("@StudentId", DbType.Int64, objscholasticMasterBO.StudentId, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[ReportCard].[GetRemarksForMarksEntry]", returnDS, tbl_names, sp);

                string responseCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList = new List<ScholasticStudentsMarksList>();
                List<ScholasticAssignedToolsList> objScholasticAssignedToolsList = new List<ScholasticAssignedToolsList>();
                if (returnDS != null)
                {
                    // Tables are indexed with no count check. If returnDS holds fewer than two
                    // tables, the indexer throws IndexOutOfRangeException here or at the second
                    // table, and the caller receives code "0" with that message.
                    if (returnDS.Tables[0].Rows.Count > 0)
                    {
                        DataTable dt = returnDS.Tables[0];
                        foreach (DataRow dr in returnDS.Tables[0].Rows)
                        {
                            // Every row must carry every column named here, or the row indexer
                            // throws ArgumentException. A DBNull in any column read with
                            // Convert.ToInt32, such as CreatedBy, throws InvalidCastException and
                            // fails the whole call. DBNull in a string column becomes an empty
                            // string through Convert.ToString.
                            objScholasticStudentsMarksList.Add(new ScholasticStudentsMarksList
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                ExamName = Convert.ToString(dr["ExamName"]),
                                ExamId = Convert.ToInt32(dr["ExamId"]),
                                MarksObtain = Convert.ToString(dr["MarksObtain"]),
                                CreatedBy = Convert.ToInt32(dr["CreatedBy"]),
                                UpdatedOn = Convert.ToString(dr["UpdatedOn"])
                            });
                        }
                    }
                    // The tools list is filled independently of the student list, so it can hold
                    // entries even when no students came back.
                    if (returnDS.Tables[1].Rows.Count > 0)
                    {
                        DataTable dt = returnDS.Tables[1];
                        foreach (DataRow dr in returnDS.Tables[1].Rows)
                        {
                            objScholasticAssignedToolsList.Add(new ScholasticAssignedToolsList
                            {
                                ExamToolName = Convert.ToString(dr["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(dr["ExamToolId"])
                            });
                        }
                    }

                    // Both lists travel inside a new scholasticMasterBO that is the only element
                    // of responseObject. Callers read the data from element 0, and both lists are
                    // present, possibly empty, whenever this branch is reached.
                    List<scholasticMasterBO> resultDS1 = new List<scholasticMasterBO>();
                    resultDS1.Add(new scholasticMasterBO
                    {
                        ScholasticStudentsMarksList = objScholasticStudentsMarksList,
                        ScholasticAssignedToolsList = objScholasticAssignedToolsList,
                    });
                    objResponsescholasticMasterBO = new ResponsescholasticMasterBO();
                    objResponsescholasticMasterBO.responseObject = resultDS1;

                    // Success depends on the student table alone, while RecordCount adds both
                    // tables. 30 students and 5 tools give code "1" and RecordCount 35. 0 students
                    // and 5 tools give code "0" and RecordCount 0, even though responseObject
                    // still holds the 5 tools.
                    if (returnDS.Tables[0].Rows.Count > 0)
                    {

                        objResponsescholasticMasterBO.responseCode = "1";
                        objResponsescholasticMasterBO.responseMessage = "Show Record";
                        objResponsescholasticMasterBO.RecordCount = returnDS.Tables[0].Rows.Count + returnDS.Tables[1].Rows.Count;
                    }
                    else
                    {
                        objResponsescholasticMasterBO.responseCode = "0";
                        objResponsescholasticMasterBO.responseMessage = "Record not found";
                        objResponsescholasticMasterBO.RecordCount = 0;
                    }
                }
                else
                {
                    objResponsescholasticMasterBO = new ResponsescholasticMasterBO();
                    objResponsescholasticMasterBO.responseCode = "0";
                    objResponsescholasticMasterBO.responseMessage = "Returning value is null";
                    objResponsescholasticMasterBO.responseObject = null;
                    return objResponsescholasticMasterBO;
                }
            }
            catch (Exception ex)
            {
                // Any exception from parameter setup, the database call or row mapping ends here,
                // with a null responseObject and the exception text as message. A failure and an
                // empty result both use code "0", so only the message tells them apart.
                objResponsescholasticMasterBO = new ResponsescholasticMasterBO();
                objResponsescholasticMasterBO.responseCode = "0";
                objResponsescholasticMasterBO.responseMessage = ex.Message;
                objResponsescholasticMasterBO.responseObject = null;
                return objResponsescholasticMasterBO;
            }
            return objResponsescholasticMasterBO;
        }

        public ResponsescholasticMasterBO SaveRemarksMarksDetails(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO objResponsescholasticMasterBO = null;
            try
            {
                // These columns get no DataType, so DataTable makes them strings and each value
                // below is stored as text; SQL Server then converts the values to the column types
                // of the table type the procedure declares. Table-valued parameter columns are
                // matched by position, so this column order must match that table type.
                DataTable dt = new DataTable();
                dt.Columns.Add("RowNo");
                dt.Columns.Add("StudentId");
                dt.Columns.Add("ClassId");
                dt.Columns.Add("ExamId");
                dt.Columns.Add("Session");
                dt.Columns.Add("BranchId");
                dt.Columns.Add("CreatedBy");
                dt.Columns.Add("MarksObtain");
                // RowNo numbers the rows from 1 in list order, so a list of three marks yields
                // RowNo 1, 2 and 3.
                int RowNo = 1;
                // A null ScholasticMarksList throws NullReferenceException and returns code "0".
                // An empty list still calls the procedure, with an empty table.
                foreach (ScholasticMarksList c in objscholasticMasterBO.ScholasticMarksList)
                {
                    // Class, exam, session, branch and creator values are taken from each item,
                    // not from the BO's own fields, so every row carries whatever its entry holds.
                    dt.Rows.Add(RowNo, c.StudentId, c.ClassId, c.ExamId, c.Session, c.BranchId, c.CreatedBy, c.MarksObtain);
                    RowNo++;
                }
                Hashtable ht = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet returnDS = new DataSet();
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                // AddSQL is needed here because the structured (table-valued) type exists only in
                // SqlDbType; DbType, which Add takes, has no Structured member.
                sp.AddSQL("@ReMarksTableList", SqlDbType.Structured, dt, ParameterDirection.Input);
                // Whatever CommonMethods.GetIPAddress returns is passed as @IpAddress. An
                // exception from that helper ends in the catch block like any other failure.
                sp.Add("@IpAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDBQuery reads no result set, so the outcome is known only through the two
                // output parameters read next.
                objCommandExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "[ReportCard].[SaveRemarksMarksDetails]", sp);

                string responseCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                objResponsescholasticMasterBO = new ResponsescholasticMasterBO();
                // Code and message are passed through as the procedure set them. Convert.ToString
                // turns a null or DBNull output into an empty string, so if @Rcode is never
                // assigned, responseCode is "" rather than "0" or "1".
                objResponsescholasticMasterBO.responseCode = responseCode;
                objResponsescholasticMasterBO.responseMessage = responseMessage;
                objResponsescholasticMasterBO.responseObject = null;
            }
            catch (Exception ex)
            {
                objResponsescholasticMasterBO = new ResponsescholasticMasterBO();
                objResponsescholasticMasterBO.responseCode = "0";
                objResponsescholasticMasterBO.responseMessage = ex.Message;
                objResponsescholasticMasterBO.responseObject = null;
                return objResponsescholasticMasterBO;
            }
            return objResponsescholasticMasterBO;
        }

        public ResponsescholasticMasterBO GetSemiToolsForReportCardForParticularStudent(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO objResponsescholasticMasterBO = null;
            try
            {
                Hashtable ht = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet returnDS = new DataSet();
                // Index 0 fills the student marks list, 1 the per-tool marks, 2 the branch details
                // and 3 the remarks. A fifth result set would be ignored, and a missing one makes
                // the indexer throw, ending in code "0".
                string[] tbl_names = new string[] { "StudentList", "OtherDetailStudentList", "SchoolMaster", "RemarksList" };
                // This is a one-column table of student ids. A null StudentIdList throws and
                // returns code "0"; an empty list sends an empty table, and the procedure decides
                // what that returns.
                DataTable dt = new DataTable();
                dt.Columns.Add("studentId");
                foreach (StudentIdList c in objscholasticMasterBO.StudentIdList)
                {
                    dt.Rows.Add(c.studentId);
                }
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@Action", DbType.String, objscholasticMasterBO.Action, ParameterDirection.Input);
                sp.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                sp.Add("@Session", DbType.String, objscholasticMasterBO.Session, ParameterDirection.Input);
                sp.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                sp.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                sp.AddSQL("@studentId", SqlDbType.Structured, dt, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[ReportCard].[GetSemiToolsForReportCardForParticularStudent]", returnDS, tbl_names, sp);

                string responseCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList = new List<ScholasticStudentsMarksList>();
                List<StudentsMarksList> objStudentsMarksList = new List<StudentsMarksList>();
                List<SchoolMasterList> objSchoolMasterList = new List<SchoolMasterList>();
                List<RemarksList> objRemarksList = new List<RemarksList>();
                if (returnDS != null)
                {
                    if (returnDS.Tables[0].Rows.Count > 0)
                    {
                        DataTable dt1 = returnDS.Tables[0];
                        foreach (DataRow dr in returnDS.Tables[0].Rows)
                        {
                            // The marks value here is read from a column named Marks, while the
                            // other tables use MarksObtain, so renaming either side throws
                            // ArgumentException. Every Convert.ToInt32 column, Gender and the tool
                            // and semi-tool ids included, must be non-null for the call to
                            // succeed.
                            objScholasticStudentsMarksList.Add(new ScholasticStudentsMarksList
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SubjectName = Convert.ToString(dr["SubjectName"]),
                                SubjectId = Convert.ToInt32(dr["SubjectId"]),
                                ExamName = Convert.ToString(dr["ExamName"]),
                                ExamId = Convert.ToInt32(dr["ExamId"]),
                                ExamToolName = Convert.ToString(dr["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(dr["ExamToolId"]),
                                ExamSemiToolName = Convert.ToString(dr["ExamSemiToolName"]),
                                ExamSemiToolId = Convert.ToInt32(dr["ExamSemiToolId"]),
                                AssignExamToolId = Convert.ToInt32(dr["AssignExamToolId"]),
                                MarksObtain = Convert.ToString(dr["Marks"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                AadharNumber = Convert.ToString(dr["AadharNumber"]),
                                DOB = Convert.ToString(dr["DOB"]),
                                Gender = Convert.ToInt32(dr["Gender"]),
                                CBSESubjectCode = Convert.ToString(dr["CBSESubjectCode"]),
                                RegistrationNox = Convert.ToString(dr["RegistrationNox"]),
                                RegistrationNoix = Convert.ToString(dr["RegistrationNoix"]),
                                SRNNo = Convert.ToString(dr["SRNNo"]),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                HouseName = Convert.ToString(dr["HouseName"]),
                            });
                        }
                    }
                    // Per-tool rows keep AssignExamToolId and ExamCategory alongside StudentId and
                    // ExamId, which are the fields they share with the first table's rows.
                    if (returnDS.Tables[1].Rows.Count > 0)
                    {
                        DataTable dt1 = returnDS.Tables[1];
                        foreach (DataRow dr in returnDS.Tables[1].Rows)
                        {
                            objStudentsMarksList.Add(new StudentsMarksList
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                ExamId = Convert.ToInt32(dr["ExamId"]),
                                ExamCategory = Convert.ToString(dr["ExamCategory"]),
                                ExamToolName = Convert.ToString(dr["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(dr["ExamToolId"]),
                                AssignExamToolId = Convert.ToInt32(dr["AssignExamToolId"]),
                                MarksObtain = Convert.ToString(dr["MarksObtain"]),
                            });
                        }
                    }

                    if (returnDS.Tables[2].Rows.Count > 0)
                    {
                        DataTable dt2 = returnDS.Tables[2];
                        foreach (DataRow dr in returnDS.Tables[2].Rows)
                        {
                            // Every branch field, BranchId included, is kept as a string. A DBNull
                            // anywhere in this table therefore yields empty text instead of
                            // failing the call.
                            objSchoolMasterList.Add(new SchoolMasterList
                            {
                                BranchId = Convert.ToString(dr["BranchId"]),
                                DisplayBranchName = Convert.ToString(dr["DisplayBranchName"]),
                                BranchCode = Convert.ToString(dr["BranchCode"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                AddressLine2 = Convert.ToString(dr["AddressLine2"]),
                                SocityName = Convert.ToString(dr["SocityName"]),
                                AffilatedBy = Convert.ToString(dr["AffilatedBy"]),
                                AffiliationNo = Convert.ToString(dr["AffiliationNo"]),
                                SchoolCode = Convert.ToString(dr["SchoolCode"]),
                                EmailId = Convert.ToString(dr["EmailId"]),
                                WebsiteUrl = Convert.ToString(dr["WebsiteUrl"]),
                                BranchLogo = Convert.ToString(dr["BranchLogo"]),
                                Palace = Convert.ToString(dr["Palace"]),
                                Releasingdate = Convert.ToString(dr["Releasingdate"]),
                                TeacherSignaturePath = Convert.ToString(dr["TeacherSignaturePath"]),
                            });
                        }
                    }

                    if (returnDS.Tables[3].Rows.Count > 0)
                    {
                        DataTable dt2 = returnDS.Tables[3];
                        foreach (DataRow dr in returnDS.Tables[3].Rows)
                        {
                            // Remarks rows keep ClassId and SectionId as strings, while BranchId,
                            // ExamId and StudentId go through Convert.ToInt32, so only those three
                            // must be non-null.
                            objRemarksList.Add(new RemarksList
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                ExamName = Convert.ToString(dr["ExamName"]),
                                ExamId = Convert.ToInt32(dr["ExamId"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                ClassId = Convert.ToString(dr["ClassId"]),
                                SectionId = Convert.ToString(dr["SectionId"]),
                                MarksObtain = Convert.ToString(dr["MarksObtain"]),
                                Session = Convert.ToString(dr["Session"]),
                                ExamCategory = Convert.ToString(dr["ExamCategory"]),
                            });
                        }
                    }

                    // All four lists, each possibly empty, sit on one scholasticMasterBO that
                    // becomes the single element of responseObject.
                    List<scholasticMasterBO> resultDS1 = new List<scholasticMasterBO>();
                    resultDS1.Add(new scholasticMasterBO
                    {
                        ScholasticStudentsMarksList = objScholasticStudentsMarksList,
                        StudentsMarksList = objStudentsMarksList,
                        SchoolMasterList = objSchoolMasterList,
                        RemarksList = objRemarksList,
                    });
                    objResponsescholasticMasterBO = new ResponsescholasticMasterBO();
                    objResponsescholasticMasterBO.responseObject = resultDS1;

                    // Code "1" again depends only on the first table. RecordCount sums the first
                    // three tables and leaves out the remarks. 120 rows in the first table, 40
                    // per-tool rows, 1 branch row and 10 remarks give RecordCount 161.
                    if (returnDS.Tables[0].Rows.Count > 0)
                    {

                        objResponsescholasticMasterBO.responseCode = "1";
                        objResponsescholasticMasterBO.responseMessage = "Show Record";
                        objResponsescholasticMasterBO.RecordCount = returnDS.Tables[0].Rows.Count + returnDS.Tables[1].Rows.Count + returnDS.Tables[2].Rows.Count;
                    }
                    else
                    {
                        objResponsescholasticMasterBO.responseCode = "0";
                        objResponsescholasticMasterBO.responseMessage = "Record not found";
                        objResponsescholasticMasterBO.RecordCount = 0;
                    }
                }
                else
                {
                    objResponsescholasticMasterBO = new ResponsescholasticMasterBO();
                    objResponsescholasticMasterBO.responseCode = "0";
                    objResponsescholasticMasterBO.responseMessage = "Returning value is null";
                    objResponsescholasticMasterBO.responseObject = null;
                    return objResponsescholasticMasterBO;
                }
            }
            catch (Exception ex)
            {
                // As in the other methods, a failure anywhere above returns code "0" with the
                // exception text and no data.
                objResponsescholasticMasterBO = new ResponsescholasticMasterBO();
                objResponsescholasticMasterBO.responseCode = "0";
                objResponsescholasticMasterBO.responseMessage = ex.Message;
                objResponsescholasticMasterBO.responseObject = null;
                return objResponsescholasticMasterBO;
            }
            return objResponsescholasticMasterBO;
        }

        /// <summary>
        /// Uses the same parameters, result-set layout and row mapping as
        /// GetRemarksDetailsForMarksEntry, but calls [ReportCard].[GetResultForMarksEntry]. Rows
        /// are read with the same column names, so this procedure must expose those columns too.
        /// </summary>
        public ResponsescholasticMasterBO GetResultDetailsForMarksEntry(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO objResponsescholasticMasterBO = null;
            try
            {
                Hashtable ht = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet returnDS = new DataSet();
                string[] tbl_names = new string[] { "StudentList", "AssignedToolsList" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@Action", DbType.String, objscholasticMasterBO.Action, ParameterDirection.Input);
                sp.Add("@SchoolId", DbType.Int32, objscholasticMasterBO.SchoolId, ParameterDirection.Input);
                sp.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                sp.Add("@Session", DbType.String, objscholasticMasterBO.Session, ParameterDirection.Input);
                sp.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                sp.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                // As in the remarks method, the ids go out as Int64 but are read back with
                // Convert.ToInt32, so values above Int32.MaxValue end in code "0".
                sp.Add("@ExamId", DbType.Int64, objscholasticMasterBO.ExamId, ParameterDirection.Input);
                sp.Add("@StudentId", DbType.Int64, objscholasticMasterBO.StudentId, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[ReportCard].[GetResultForMarksEntry]", returnDS, tbl_names, sp);

                string responseCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList = new List<ScholasticStudentsMarksList>();
                List<ScholasticAssignedToolsList> objScholasticAssignedToolsList = new List<ScholasticAssignedToolsList>();
                if (returnDS != null)
                {
                    if (returnDS.Tables[0].Rows.Count > 0)
                    {
                        DataTable dt = returnDS.Tables[0];
                        foreach (DataRow dr in returnDS.Tables[0].Rows)
                        {
                            // Convert.ToInt32 on StudentId, ClassId, SectionId, ExamId and
                            // CreatedBy requires non-null values. MarksObtain and UpdatedOn come
                            // back as text, with DBNull becoming an empty string.
                            objScholasticStudentsMarksList.Add(new ScholasticStudentsMarksList
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                ExamName = Convert.ToString(dr["ExamName"]),
                                ExamId = Convert.ToInt32(dr["ExamId"]),
                                MarksObtain = Convert.ToString(dr["MarksObtain"]),
                                CreatedBy = Convert.ToInt32(dr["CreatedBy"]),
                                UpdatedOn = Convert.ToString(dr["UpdatedOn"])
                            });
                        }
                    }
                    if (returnDS.Tables[1].Rows.Count > 0)
                    {
                        DataTable dt = returnDS.Tables[1];
                        foreach (DataRow dr in returnDS.Tables[1].Rows)
                        {
                            objScholasticAssignedToolsList.Add(new ScholasticAssignedToolsList
                            {
                                ExamToolName = Convert.ToString(dr["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(dr["ExamToolId"])
                            });
                        }
                    }

                    List<scholasticMasterBO> resultDS1 = new List<scholasticMasterBO>();
                    resultDS1.Add(new scholasticMasterBO
                    {
                        ScholasticStudentsMarksList = objScholasticStudentsMarksList,
                        ScholasticAssignedToolsList = objScholasticAssignedToolsList,
                    });
                    objResponsescholasticMasterBO = new ResponsescholasticMasterBO();
                    objResponsescholasticMasterBO.responseObject = resultDS1;

                    // As with remarks, code "1" needs at least one student row, and RecordCount is
                    // students plus tools; for example, 25 students and 4 tools give 29.
                    if (returnDS.Tables[0].Rows.Count > 0)
                    {

                        objResponsescholasticMasterBO.responseCode = "1";
                        objResponsescholasticMasterBO.responseMessage = "Show Record";
                        objResponsescholasticMasterBO.RecordCount = returnDS.Tables[0].Rows.Count + returnDS.Tables[1].Rows.Count;
                    }
                    else
                    {
                        objResponsescholasticMasterBO.responseCode = "0";
                        objResponsescholasticMasterBO.responseMessage = "Record not found";
                        objResponsescholasticMasterBO.RecordCount = 0;
                    }
                }
                else
                {
                    objResponsescholasticMasterBO = new ResponsescholasticMasterBO();
                    objResponsescholasticMasterBO.responseCode = "0";
                    objResponsescholasticMasterBO.responseMessage = "Returning value is null";
                    objResponsescholasticMasterBO.responseObject = null;
                    return objResponsescholasticMasterBO;
                }
            }
            catch (Exception ex)
            {
                objResponsescholasticMasterBO = new ResponsescholasticMasterBO();
                objResponsescholasticMasterBO.responseCode = "0";
                objResponsescholasticMasterBO.responseMessage = ex.Message;
                objResponsescholasticMasterBO.responseObject = null;
                return objResponsescholasticMasterBO;
            }
            return objResponsescholasticMasterBO;
        }
        public ResponsescholasticMasterBO SaveResultMarksDetails(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO objResponsescholasticMasterBO = null;
            try
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("RowNo");
                dt.Columns.Add("StudentId");
                dt.Columns.Add("ClassId");
                dt.Columns.Add("ExamId");
                dt.Columns.Add("Session");
                dt.Columns.Add("BranchId");
                dt.Columns.Add("CreatedBy");
                dt.Columns.Add("MarksObtain");
                // RowNo restarts at 1 on every call, so row numbers are unique only within one
                // batch.
                int RowNo = 1;
                foreach (ScholasticMarksList c in objscholasticMasterBO.ScholasticMarksList)
                {
                    // Rows are added by position in the column order above. Adding or reordering a
                    // column here needs the same change in the procedure's table type.
                    dt.Rows.Add(RowNo, c.StudentId, c.ClassId, c.ExamId, c.Session, c.BranchId, c.CreatedBy, c.MarksObtain);
                    RowNo++;
                }
                Hashtable ht = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet returnDS = new DataSet();
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.AddSQL("@ReMarksTableList", SqlDbType.Structured, dt, ParameterDirection.Input);
                sp.Add("@IpAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // As in the remarks save, no result set is read, so only @Rcode and @Rmessage
                // report the outcome.
                objCommandExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "[ReportCard].[SaveResultMarksDetails]", sp);

                string responseCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                objResponsescholasticMasterBO = new ResponsescholasticMasterBO();
                // The procedure's code and message reach the caller unchanged; only an exception
                // replaces them with "0" and the exception text.
                objResponsescholasticMasterBO.responseCode = responseCode;
                objResponsescholasticMasterBO.responseMessage = responseMessage;
                objResponsescholasticMasterBO.responseObject = null;
            }
            catch (Exception ex)
            {
                objResponsescholasticMasterBO = new ResponsescholasticMasterBO();
                objResponsescholasticMasterBO.responseCode = "0";
                objResponsescholasticMasterBO.responseMessage = ex.Message;
                objResponsescholasticMasterBO.responseObject = null;
                return objResponsescholasticMasterBO;
            }
            return objResponsescholasticMasterBO;
        }

        /// <summary>
        /// These are not filled by any method here. CompilelistForZENRATIA returns JSON strings
        /// instead.
        /// </summary>
        public List<AllCompileList> objAllCompilelist { get; set; }
        public List<AllCompileToollist> objAllCompileToollist { get; set; }

        /// <summary>
        /// Fetches compile-sheet data for one branch, class and section from
        /// [ReportCard].[CompilesheetForZENRATIA]. Unlike the other read methods, it returns the
        /// three result sets as JSON text in UniqueStudentList, CompileList and SubjectList. No
        /// session or exam value is passed, so the procedure alone decides which session and exams
        /// the data covers.
        /// </summary>
        public ResponsescholasticMasterBO CompilelistForZENRATIA(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO objResponsescholasticMasterBO = null;
            try
            {
                Hashtable ht = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet returnDS = new DataSet();
                // Table 0 (SchoolMaster) goes to UniqueStudentList, table 1 (CompileTool) to
                // CompileList and table 2 (CompilesubjectToolcount) to SubjectList.
                string[] tbl_names = new string[] { "SchoolMaster", "CompileTool", "CompilesubjectToolcount" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@Action", DbType.String, objscholasticMasterBO.Action, ParameterDirection.Input);
                sp.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                sp.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                sp.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);

                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[ReportCard].[CompilesheetForZENRATIA]", returnDS, tbl_names, sp);

                string responseCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                string list1 = "";
                string list2 = "";
                string list3 = "";
                // The guard here is on the table count. With no result sets the call returns code
                // "0" and "Returning value is null"; any result set at all leads to code "1"
                // further down, unless an exception intervenes.
                if (returnDS.Tables.Count > 0)
                {
                    // All three tables are serialized only when the first one has rows. If it is
                    // empty, all three strings stay empty even when the other tables hold data.
                    if (returnDS.Tables[0].Rows.Count > 0)
                    {
                        // Newtonsoft.Json writes a DataTable as a JSON array with one object per
                        // row, keyed by column name. Callers parsing these strings therefore
                        // depend directly on the procedure's column names.
                        list1 = Newtonsoft.Json.JsonConvert.SerializeObject(returnDS.Tables[0]);
                        list2 = Newtonsoft.Json.JsonConvert.SerializeObject(returnDS.Tables[1]);
                        list3 = Newtonsoft.Json.JsonConvert.SerializeObject(returnDS.Tables[2]);
                    }
                    // The one-element list is built even when the strings are empty, so callers
                    // always find element 0 when the code is "1".
                    List<scholasticMasterBO> resultDS1 = new List<scholasticMasterBO>();
                    resultDS1.Add(new scholasticMasterBO
                    {
                        UniqueStudentList = list1,
                        CompileList = list2,
                        SubjectList = list3
                    });
                    objResponsescholasticMasterBO = new ResponsescholasticMasterBO();
                    objResponsescholasticMasterBO.responseObject = resultDS1;

                    // This branch is reached only when at least one table exists, so code "1" is
                    // given even when every table is empty. Three empty tables give code "1",
                    // RecordCount 0 and three empty strings.
                    if (returnDS.Tables.Count > 0)
                    {

                        objResponsescholasticMasterBO.responseCode = "1";
                        objResponsescholasticMasterBO.responseMessage = "Show Record";
                        // Tables[1] and Tables[2] are read here whether or not the first table had
                        // rows, so a result with fewer than three tables always fails with code
                        // "0". With three tables, 1 + 12 + 6 rows give RecordCount 19.
                        objResponsescholasticMasterBO.RecordCount = returnDS.Tables[0].Rows.Count + returnDS.Tables[1].Rows.Count + returnDS.Tables[2].Rows.Count;
                    }
                    else
                    {
                        objResponsescholasticMasterBO.responseCode = "0";
                        objResponsescholasticMasterBO.responseMessage = "Record not found";
                        objResponsescholasticMasterBO.RecordCount = 0;
                    }
                }
                else
                {
                    objResponsescholasticMasterBO = new ResponsescholasticMasterBO();
                    objResponsescholasticMasterBO.responseCode = "0";
                    objResponsescholasticMasterBO.responseMessage = "Returning value is null";
                    objResponsescholasticMasterBO.responseObject = null;
                    return objResponsescholasticMasterBO;
                }
            }
            catch (Exception ex)
            {
                // A failure returns code "0" with the exception text and a null responseObject,
                // the same shape every method here uses.
                objResponsescholasticMasterBO = new ResponsescholasticMasterBO();
                objResponsescholasticMasterBO.responseCode = "0";
                objResponsescholasticMasterBO.responseMessage = ex.Message;
                objResponsescholasticMasterBO.responseObject = null;
                return objResponsescholasticMasterBO;
            }
            return objResponsescholasticMasterBO;
        }
    }
}
