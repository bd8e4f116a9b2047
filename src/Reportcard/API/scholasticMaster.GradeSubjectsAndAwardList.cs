/*
 * Reads and saves report-card marks through SQL Server stored procedures for two cases:
 * grade-subject marks entry and a subject-wise award list. Each method reads the connection string
 * from the web application's "Setting" table, fills an SpParameters set and runs one procedure
 * through CommandExecutor. The read methods map result tables by position into business-object
 * lists, wrap them in a one-element scholasticMasterBO list and return them in a
 * ResponsescholasticMasterBO with a code and message. The save method flattens the incoming marks
 * into a DataTable and sends it as one table-valued parameter. Any exception becomes a response
 * with code "0" and the exception text, so callers must check responseCode rather than expect a
 * throw.
 */
using BusinessLayer.Reportcard.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.Reportcard.API
{
   public partial class scholasticMaster
    {
        /// <summary>
        /// Sends the class, section, exam and student filters to
        /// ReportCard.GetGradeSubjectsForMarksEntry and expects two result sets back in a fixed
        /// order: per-student marks rows, then the exam tools assigned to the class. Both are
        /// copied into lists and returned together so the marks-entry screen can lay tools out as
        /// columns against student rows.
        /// </summary>
        public ResponsescholasticMasterBO  GetGradeSubjectsForMarksEntry(scholasticMasterBO objscholasticMasterBO)
        {
            // Stays null until a branch assigns it; every path below creates a fresh response
            // before returning, so the caller never receives null.
            ResponsescholasticMasterBO objResponsescholasticMasterBO = null;
            try
            {
                Hashtable _ht = new Hashtable();
                // The connection string is looked up on every call from application state through
                // HttpContext.Current, so this must run on a request thread; with no current
                // context the lookup throws, and the catch below turns that into a code "0"
                // response.
                CommandExecutor cmdMst = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsResult = new DataSet();
                // These names label the result tables, but the code below reads them by index 0
                // and 1, so the procedure must return students first and tools second.
                string[] sTableNames = { "StudentList", "AssignedToolsList"};
                SpParameters spmstr = new SpParameters(RdbmsType.SqlServer);
                // Action is passed through unchanged; the value is whatever the caller put on the
                // business object.
                spmstr.Add("@Action", DbType.String, objscholasticMasterBO.Action, ParameterDirection.Input);
                spmstr.Add("@SchoolId", DbType.Int32, objscholasticMasterBO.SchoolId, ParameterDirection.Input);
                spmstr.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                spmstr.Add("@Session", DbType.String, objscholasticMasterBO.Session, ParameterDirection.Input);
                spmstr.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                spmstr.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                spmstr.Add("@ExamId", DbType.Int64, objscholasticMasterBO.ExamId, ParameterDirection.Input);
                spmstr.Add("@StudentId", DbType.Int64, objscholasticMasterBO.StudentId, ParameterDirection.Input);
                spmstr.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spmstr.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Fills dsResult with the procedure's result sets; any SQL error surfaces as an
                // exception and goes to the catch.
                cmdMst.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetGradeSubjectsForMarksEntry", dsResult, sTableNames, spmstr);
                string OutRCode = Convert.ToString(spmstr.GetOutputParamValue("@Rcode"));
                string OutRMessage = Convert.ToString(spmstr.GetOutputParamValue("@Rmessage"));
                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList = new List<ScholasticStudentsMarksList>();
                List<ScholasticAssignedToolsList> objScholasticAssignedToolsList = new List<ScholasticAssignedToolsList>();
                if (dsResult != null)
                {
                    // If the procedure returns fewer than two result sets, Tables[0] or Tables[1]
                    // throws an index error, which the catch reports as code "0" with that
                    // message.
                    if (dsResult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsResult.Tables[0].Rows)
                        {
                            // Integer columns go through Convert.ToInt32, which throws on DBNull,
                            // so one null id in any row fails the whole call; string columns go
                            // through Convert.ToString, which turns DBNull into an empty string.
                            // MarksObtain stays a string, so blank or non-numeric entries reach
                            // the caller as stored.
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
                                ExamToolName = Convert.ToString(dr["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(dr["ExamToolId"]),
                                AssignExamToolId = Convert.ToInt32(dr["AssignExamToolId"]),
                                MarksObtain = Convert.ToString(dr["MarksObtain"]),



                            });
                        }
                    }
                    // Tool rows are collected separately and are not matched to the students here;
                    // callers relate them through AssignExamToolId and ExamToolId.
                    if (dsResult.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsResult.Tables[1].Rows)
                        {
                            objScholasticAssignedToolsList.Add(new ScholasticAssignedToolsList
                            {

                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                ExamName = Convert.ToString(dr["ExamName"]),
                                ExamId = Convert.ToInt32(dr["ExamId"]),
                                ExamToolName = Convert.ToString(dr["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(dr["ExamToolId"]),
                                AssignExamToolId = Convert.ToInt32(dr["AssignExamToolId"]),
                            });
                        }
                    }
                               // The result is always a one-element list holding both lists, so
                               // callers read element 0.
                               List<scholasticMasterBO> objAdmissionBM007Results = new List<scholasticMasterBO>();
                               objAdmissionBM007Results.Add(new scholasticMasterBO
                                {

                                    ScholasticStudentsMarksList = objScholasticStudentsMarksList,
                                    ScholasticAssignedToolsList = objScholasticAssignedToolsList
                                });
                                objResponsescholasticMasterBO = new ResponsescholasticMasterBO();
                                objResponsescholasticMasterBO.responseObject = objAdmissionBM007Results;
                                // Success depends only on the student table. For example, 30
                                // student rows and 4 tool rows give code "1" and RecordCount 34.
                                // With no students but 4 tools, the code is "0" and RecordCount is
                                // 0, yet responseObject still carries the 4 tools.
                                if (dsResult.Tables[0].Rows.Count > 0)
                                {
                                    objResponsescholasticMasterBO.responseCode = "1";
                                    objResponsescholasticMasterBO.responseMessage = "Show Record";
                                    objResponsescholasticMasterBO.RecordCount = dsResult.Tables[0].Rows.Count + dsResult.Tables[1].Rows.Count;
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
            catch (Exception e)
            {
                // Any failure inside the try, such as a database error, a missing column or a bad
                // cast, ends here; the message text is returned as responseMessage and no data is
                // returned.
                objResponsescholasticMasterBO = new ResponsescholasticMasterBO();
                objResponsescholasticMasterBO.responseCode = "0";
                objResponsescholasticMasterBO.responseMessage = e.Message;
                objResponsescholasticMasterBO.responseObject = null;
                return objResponsescholasticMasterBO;
            }
            return objResponsescholasticMasterBO;
        }

        /// <summary>
        /// Saves a batch of marks in one procedure call. Each entry of ScholasticMarksList becomes
        /// one row of a DataTable passed as a structured parameter to
        /// ReportCard.SaveGradeSubjectDetails, and the procedure's own output code and message
        /// become the response.
        /// </summary>
        public ResponsescholasticMasterBO SaveGradeSubjectDetails(scholasticMasterBO objscholasticMasterBO)
        {

            ResponsescholasticMasterBO objResponsescholasticMasterBO = null;
            try
            {
                // Columns added by name only are string-typed, so every value is stored as text
                // and SQL Server converts it into the table type. Structured parameters are
                // matched by column position, so this column order must stay the same as the table
                // type the procedure declares.
                DataTable dt = new DataTable();
                dt.Columns.Add("RowNo");
                dt.Columns.Add("StudentId");
                dt.Columns.Add("ClassId");
                dt.Columns.Add("ExamId");
                dt.Columns.Add("ExamToolId");
                dt.Columns.Add("AssignExamToolId");
                dt.Columns.Add("Session");
                dt.Columns.Add("BranchId");
                dt.Columns.Add("CreatedBy");
                dt.Columns.Add("MarksObtain");
                // RowNo numbers the rows in list order starting at 1; three marks give rows 1, 2
                // and 3.
                int i = 1;

                // A null ScholasticMarksList throws here and is reported as code "0". An empty
                // list sends an empty table, so what happens then depends on the procedure.
                foreach (ScholasticMarksList objScholasticMarksList in objscholasticMasterBO.ScholasticMarksList)
                {
                    dt.Rows.Add(i, objScholasticMarksList.StudentId, objScholasticMarksList.ClassId, objScholasticMarksList.ExamId, objScholasticMarksList.ExamToolId, objScholasticMarksList.AssignExamToolId, objScholasticMarksList.Session, objScholasticMarksList.BranchId, objScholasticMarksList.CreatedBy, objScholasticMarksList.MarksObtain);
                    i += 1;
                }
                Hashtable _ht = new Hashtable();
                CommandExecutor cmdMst = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                DataSet dsResult = new DataSet();
                SpParameters spmstr = new SpParameters(RdbmsType.SqlServer);
                // The parameter name must match the one the procedure declares, whatever the
                // procedure is called.
                spmstr.AddSQL("@CoScholasticMarksList", SqlDbType.Structured, dt, ParameterDirection.Input);
                spmstr.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spmstr.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Runs without reading a result set; only the two output parameters carry the
                // outcome back.
                cmdMst.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.SaveGradeSubjectDetails", spmstr);
                string OutRCode = Convert.ToString(spmstr.GetOutputParamValue("@Rcode"));
                string OutRMessage = Convert.ToString(spmstr.GetOutputParamValue("@Rmessage"));

                objResponsescholasticMasterBO = new ResponsescholasticMasterBO();
                // Unlike the read methods, the code and message come straight from the procedure's
                // @Rcode and @Rmessage, so their meaning is set by the procedure. The Int16 code
                // is turned into text, so 1 becomes "1", and a DBNull value becomes an empty
                // string through Convert.ToString.
                objResponsescholasticMasterBO.responseCode = OutRCode;
                objResponsescholasticMasterBO.responseMessage = OutRMessage;

                objResponsescholasticMasterBO.responseObject = null;
            }
            catch (Exception e)
            {
                objResponsescholasticMasterBO = new ResponsescholasticMasterBO();
                objResponsescholasticMasterBO.responseCode = "0";
                objResponsescholasticMasterBO.responseMessage = e.Message;
                objResponsescholasticMasterBO.responseObject = null;
                return objResponsescholasticMasterBO;

            }
            return objResponsescholasticMasterBO;
        }

        /// <summary>
        /// Builds the data for a subject-wise award list. It calls
        /// ReportCard.GetAwardListSubjectwise with the same filters as the marks-entry read plus
        /// SubjectId, and expects three result sets in order: school and branch header details,
        /// per-student marks with subject and maximum marks, then the assigned tools per subject.
        /// </summary>
        public ResponsescholasticMasterBO GetAwardListNew(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO objResponsescholasticMasterBO = null;
            try
            {
                Hashtable _ht = new Hashtable();
                CommandExecutor cmdMst = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsResult = new DataSet();
                // As in the marks-entry read, only the order of these tables matters, because they
                // are read by index 0, 1 and 2.
                string[] sTableNames = { "SchoolMasterList", "StudentList", "AssignedToolsList"};
                SpParameters spmstr = new SpParameters(RdbmsType.SqlServer);
                spmstr.Add("@Action", DbType.String, objscholasticMasterBO.Action, ParameterDirection.Input);
                spmstr.Add("@SchoolId", DbType.Int32, objscholasticMasterBO.SchoolId, ParameterDirection.Input);
                spmstr.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                spmstr.Add("@Session", DbType.String, objscholasticMasterBO.Session, ParameterDirection.Input);
                spmstr.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                spmstr.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                // SubjectId narrows the award list to one subject; it is the only input this read
                // adds.
                spmstr.Add("@SubjectId", DbType.Int32, objscholasticMasterBO.SubjectId, ParameterDirection.Input);
                spmstr.Add("@ExamId", DbType.Int64, objscholasticMasterBO.ExamId, ParameterDirection.Input);
                spmstr.Add("@StudentId", DbType.Int64, objscholasticMasterBO.StudentId, ParameterDirection.Input);
                spmstr.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spmstr.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdMst.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetAwardListSubjectwise", dsResult, sTableNames, spmstr);
                string OutRCode = Convert.ToString(spmstr.GetOutputParamValue("@Rcode"));
                string OutRMessage = Convert.ToString(spmstr.GetOutputParamValue("@Rmessage"));
                List<SchoolMasterList> objSchoolMasterList = new List<SchoolMasterList>();
                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList = new List<BusinessLayer.Reportcard.BO.ScholasticStudentsMarksList>();
                List<ScholasticAssignedToolsList> objScholasticAssignedToolsList = new List<BusinessLayer.Reportcard.BO.ScholasticAssignedToolsList>();
                if (dsResult != null)
                {
                    if (dsResult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsResult.Tables[0].Rows)
                        {
                            // Every header field, including BranchId, is kept as a string, so
                            // DBNull values become empty strings instead of failing.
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

                    if (dsResult.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsResult.Tables[1].Rows)
                        {
                            // The subject id is read from the column SubjectMasterID here but from
                            // SubjectId in the tools table, and both tables expose the maximum
                            // marks under AssignedMaxMarks, mapped to AssignedMaximumMarks. A
                            // renamed column in the procedure fails the whole call.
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
                                SubjectName = Convert.ToString(dr["SubjectName"]),
                                SubjectId = Convert.ToInt32(dr["SubjectMasterID"]),
                                ExamName = Convert.ToString(dr["ExamName"]),
                                ExamId = Convert.ToInt32(dr["ExamId"]),
                                ExamToolName = Convert.ToString(dr["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(dr["ExamToolId"]),
                                AssignExamToolId = Convert.ToInt32(dr["AssignExamToolId"]),
                                MarksObtain = Convert.ToString(dr["MarksObtain"]),
                                AssignedMaximumMarks = Convert.ToString(dr["AssignedMaxMarks"]),



                            });
                        }
                    }
                    if (dsResult.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsResult.Tables[2].Rows)
                        {
                            // Tool rows carry the maximum marks for each subject and tool, so
                            // callers can print column headings and totals apart from the student
                            // rows.
                            objScholasticAssignedToolsList.Add(new ScholasticAssignedToolsList
                            {



                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SubjectName = Convert.ToString(dr["SubjectName"]),
                                SubjectId = Convert.ToInt32(dr["SubjectId"]),
                                ExamName = Convert.ToString(dr["ExamName"]),
                                ExamId = Convert.ToInt32(dr["ExamId"]),
                                ExamToolName = Convert.ToString(dr["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(dr["ExamToolId"]),
                                AssignExamToolId = Convert.ToInt32(dr["AssignExamToolId"]),
                                AssignedMaximumMarks = Convert.ToString(dr["AssignedMaxMarks"]),




                            });
                        }
                    }
                    


                                // All three lists go into a single scholasticMasterBO, the same
                                // shape as the marks-entry read but with SchoolMasterList filled
                                // as well.
                                List<scholasticMasterBO> objAdmissionBM007Results = new List<scholasticMasterBO>();
                                objAdmissionBM007Results.Add(new scholasticMasterBO
                                {
                                    SchoolMasterList= objSchoolMasterList,
                                    ScholasticStudentsMarksList= objScholasticStudentsMarksList,
                                    ScholasticAssignedToolsList= objScholasticAssignedToolsList
                                });
                                objResponsescholasticMasterBO = new ResponsescholasticMasterBO();
                                objResponsescholasticMasterBO.responseObject = objAdmissionBM007Results;
                                // Success here depends on the header table, not on the students.
                                // For example, 1 branch row, 40 student rows and 6 tool rows give
                                // code "1" and RecordCount 47. With no branch row, the code is "0"
                                // and the count is 0 even if students were returned, though the
                                // lists are still attached.
                                if (dsResult.Tables[0].Rows.Count > 0)
                                {
                                    objResponsescholasticMasterBO.responseCode = "1";
                                    objResponsescholasticMasterBO.responseMessage = "Show Record";
                                    objResponsescholasticMasterBO.RecordCount = dsResult.Tables[0].Rows.Count + dsResult.Tables[1].Rows.Count + dsResult.Tables[2].Rows.Count;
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
            catch (Exception e)
            {
                // Failures are reported exactly as in the other methods: code "0", the exception
                // message, and no data.
                objResponsescholasticMasterBO = new ResponsescholasticMasterBO();
                objResponsescholasticMasterBO.responseCode = "0";
                objResponsescholasticMasterBO.responseMessage = e.Message;
                objResponsescholasticMasterBO.responseObject = null;
                return objResponsescholasticMasterBO;
            }
            return objResponsescholasticMasterBO;
        }


        /// <summary>
        /// These instance properties are declared on the partial class and start as null; each
        /// scholasticMaster instance has its own lists, which are not shared across requests.
        /// </summary>
        public List<ScholasticHeaderList> objScholasticHeaderList { get; set; }
        public List<CoscholasticList1> objCoScholasticList { get; set; }
        public List<ResultList> objResultList { get; set; }





    }
}
