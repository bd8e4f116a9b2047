/*
 * Builds report-card and marks-entry data by calling SQL Server stored procedures in the
 * ReportCard schema through CommandExecutor. The connection string is read per call from the
 * Application["Setting"] hashtable. GetReportCard2022ParticularStudents and
 * GetSemiToolsForMarksEntry send filter parameters, read the returned tables by position into
 * typed lists, and return them in one scholasticMasterBO inside a ResponsescholasticMasterBO.
 * SaveSemiToolMarksDetails goes the other way: it packs the submitted marks into a DataTable,
 * sends it as a table-valued parameter, and passes the procedure's output code and message back to
 * the caller. The methods share no state and can be called in any order; every exception is caught
 * and returned as responseCode "0" with the exception message.
 */
using BusinessLayer.Reportcard.BO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using dal;
using System.Data.OleDb;
using System.Data.Common;
using System.Linq.Expressions;
using static System.Net.WebRequestMethods;
using System.Security.Policy;

namespace BusinessLayer.Reportcard.API
{
    public partial class scholasticMaster
    {
        /// <summary>
        /// Loads every report-card section for a chosen set of students in one procedure call and
        /// maps the eight result tables into eight lists. On success, responseCode is "1" and
        /// RecordCount is the total row count of all eight tables; any failure returns responseCode
        /// "0" and a null responseObject.
        /// </summary>
        public ResponsescholasticMasterBO GetReportCard2022ParticularStudents(scholasticMasterBO objscholasticMasterBO)
        {
            // Stays null until one of the branches below builds a response, so every path assigns
            // it before returning.
            ResponsescholasticMasterBO objResponseBO = null;

            try
            {
                Hashtable ht = new Hashtable();
                // HttpContext.Current is only set inside a web request; outside one, this line
                // throws and the catch below turns that into a "0" response.
                CommandExecutor ce = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                SpParameters p = new SpParameters(RdbmsType.SqlServer);
                DataSet ds = new DataSet();
                string Rcode, Rmessage;

                // RecordCalled
                String[] RecordCalled = {  "SchoolMaster" , "ScholasticStudentList" , "ScholasticHeader" , "CoscholasticStudentList", "DisciplineStudentList",
                   "OtherDetailStudentList", "GradeSubjectStudentList","RemarksList"
                };

                // One-column table holding the requested student ids, sent to the procedure as a
                // table-valued parameter. Duplicate ids become duplicate rows, and an empty
                // StudentIdList sends an empty table. A null list throws in the foreach and ends
                // in the catch.
                DataTable dtstdIds = new DataTable();
                dtstdIds.Columns.Add("studentId");
                foreach (var item in objscholasticMasterBO.StudentIdList)
                {
                    dtstdIds.Rows.Add(item.studentId);
                }

                // Scalar filters passed as given; a zero or unset id is sent as is, and its
                // meaning is left to the procedure.
                p.Add("@Action", DbType.String, objscholasticMasterBO.Action, ParameterDirection.Input);
                p.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                p.Add("@SchoolId", DbType.Int32, objscholasticMasterBO.SchoolId, ParameterDirection.Input);
                p.Add("@Session", DbType.String, objscholasticMasterBO.Session, ParameterDirection.Input);
                p.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                p.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);

                // AddSQL with SqlDbType.Structured is used instead of Add, because a DataTable can
                // only travel as a SQL Server table-valued parameter, not as a generic DbType.
                p.AddSQL("@studentId", SqlDbType.Structured, dtstdIds, ParameterDirection.Input);

                // Output parameters need a starting value and direction so the provider can return
                // the procedure's status code and message after execution.
                p.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                p.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // RecordCalled is passed along with the DataSet. The mapping below reads tables
                // only by index 0 to 7, which follows the order of the names in RecordCalled. If
                // the procedure returns fewer than eight tables, a later Tables[n] lookup throws
                // and the call ends in the catch.
                ce.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetReportCard2022ForParticularStudents", ds, RecordCalled, p);

                Rcode = Convert.ToString(p.GetOutputParamValue("@Rcode"));
                Rmessage = Convert.ToString(p.GetOutputParamValue("@Rmessage"));

                List<SchoolMasterList> objSchoolMasterList = new List<SchoolMasterList>();
                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList = new List<ScholasticStudentsMarksList>();
                List<ScholasticHeaderList> objScholasticHeaderList = new List<ScholasticHeaderList>();
                List<CoscholasticList1> objCoScholasticList = new List<CoscholasticList1>();
                List<DisciplineMarksList> objDisciplineMarksList = new List<DisciplineMarksList>();
                List<StudentsMarksList> objStudentsMarksList = new List<StudentsMarksList>();
                List<RemarksList> objRemarksList = new List<RemarksList>();
                List<GradeSubjectMarksList> objGradeSubjectMarksList = new List<GradeSubjectMarksList>();


                if (ds != null)
                {
                    // Table 0 holds branch and school header details. Every column goes through
                    // Convert.ToString, so a DBNull value becomes an empty string rather than an
                    // error.
                    if (ds.Tables[0].Rows.Count > 0)
                    {

                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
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
                                TeacherSignaturePath = Convert.ToString(dr["TeacherSignaturePath"])
                            });
                        }
                    }
                    // Table 1 pairs student identity fields with one subject, exam and exam tool
                    // mark per row, so the same student can appear in many rows. The source column
                    // SubjectMasterID maps to SubjectId and AssignedMaxMarks maps to
                    // AssignedMaximumMarks. Integer fields use Convert.ToInt32, which throws on
                    // DBNull, so one null id or flag fails the whole call.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow nr in ds.Tables[1].Rows)
                        {
                            objScholasticStudentsMarksList.Add(new ScholasticStudentsMarksList
                            {
                                BranchId = Convert.ToInt32(nr["BranchId"]),
                                StudentId = Convert.ToInt32(nr["StudentId"]),
                                StudentName = Convert.ToString(nr["StudentName"]),
                                AdmissionNumber = Convert.ToString(nr["AdmissionNumber"]),
                                FatherName = Convert.ToString(nr["FatherName"]),
                                MotherName = Convert.ToString(nr["MotherName"]),
                                RollNo = Convert.ToString(nr["RollNo"]),
                                ClassId = Convert.ToInt32(nr["ClassId"]),
                                ClassName = Convert.ToString(nr["ClassName"]),
                                SectionId = Convert.ToInt32(nr["SectionId"]),
                                SectionName = Convert.ToString(nr["SectionName"]),
                                MobileNo1 = Convert.ToString(nr["MobileNo1"]),
                                ImagePath = Convert.ToString(nr["ImagePath"]),
                                AadharNumber = Convert.ToString(nr["AadharNumber"]),
                                DOB = Convert.ToString(nr["DOB"]),
                                BloodGroup = Convert.ToString(nr["BloodGroup"]),
                                Gender = Convert.ToInt32(nr["Gender"]),
                                SubjectId = Convert.ToInt32(nr["SubjectMasterID"]),
                                SubjectName = Convert.ToString(nr["SubjectName"]),
                                CBSESubjectCode = Convert.ToString(nr["CBSESubjectCode"]),
                                IsOptional = Convert.ToInt32(nr["IsOptional"]),
                                IsAdditional = Convert.ToInt32(nr["IsAdditional"]),
                                IsCompulsory = Convert.ToInt32(nr["IsCompulsory"]),
                                ExamId = Convert.ToInt32(nr["ExamId"]),
                                ExamName = Convert.ToString(nr["ExamName"]),
                                ExamCategory = Convert.ToString(nr["ExamCategory"]),
                                ExamToolId = Convert.ToInt32(nr["ExamToolId"]),
                                ExamToolName = Convert.ToString(nr["ExamToolName"]),
                                AssignExamToolId = Convert.ToInt32(nr["AssignExamToolId"]),
                                MarksObtain = Convert.ToString(nr["MarksObtain"]),
                                AssignedMaximumMarks = Convert.ToString(nr["AssignedMaxMarks"]),
                                SectionRank = Convert.ToString(nr["SectionRank"]),
                                ClassRank = Convert.ToString(nr["ClassRank"]),

                            });
                        }
                    }
                    // Table 2 lists the exam and tool columns with their maximum marks for each
                    // class, separate from the per-student rows. It can serve as column headers
                    // against which the rows of table 1 are placed.
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow sr in ds.Tables[2].Rows)
                        {
                            objScholasticHeaderList.Add(new ScholasticHeaderList
                            {
                                ExamId = Convert.ToInt32(sr["ExamId"]),
                                ExamName = Convert.ToString(sr["ExamName"]),
                                ExamToolId = Convert.ToInt32(sr["ExamToolId"]),
                                ExamToolName = Convert.ToString(sr["ExamToolName"]),
                                AssignExamToolId = Convert.ToInt32(sr["AssignExamToolId"]),
                                ClassId = Convert.ToInt32(sr["ClassId"]),
                                AssignedMaxMarks = Convert.ToString(sr["AssignedMaxMarks"])
                            });

                        }
                    }
                    // Table 3, named CoscholasticStudentList in RecordCalled, maps to
                    // CoscholasticList1. Marks stay strings, so grade letters or blanks pass
                    // through without conversion.
                    if (ds.Tables[3].Rows.Count > 0)
                    {
                        foreach (DataRow Cr in ds.Tables[3].Rows)
                        {
                            objCoScholasticList.Add(new CoscholasticList1
                            {
                                StudentId = Convert.ToInt32(Cr["StudentId"]),
                                ExamId = Convert.ToInt32(Cr["ExamId"]),
                                ExamName = Convert.ToString(Cr["ExamName"]),
                                ExamCategory = Convert.ToString(Cr["ExamCategory"]),
                                ExamToolName = Convert.ToString(Cr["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(Cr["ExamToolId"]),
                                MarksObtain = Convert.ToString(Cr["MarksObtain"]),

                            });
                        }
                    }
                    // Table 4 holds discipline marks per student, exam and tool. It has the same
                    // shape as table 3 but without ExamName.
                    if (ds.Tables[4].Rows.Count > 0)
                    {
                        foreach (DataRow Cr in ds.Tables[4].Rows)
                        {
                            objDisciplineMarksList.Add(new DisciplineMarksList
                            {
                                StudentId = Convert.ToInt32(Cr["StudentId"]),
                                ExamId = Convert.ToInt32(Cr["ExamId"]),
                                ExamCategory = Convert.ToString(Cr["ExamCategory"]),
                                ExamToolName = Convert.ToString(Cr["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(Cr["ExamToolId"]),
                                MarksObtain = Convert.ToString(Cr["MarksObtain"]),
                            });
                        }
                    }
                    // Table 5 is named OtherDetailStudentList in RecordCalled but fills
                    // objStudentsMarksList. The index sets the pairing, not the list variable's
                    // name.
                    if (ds.Tables[5].Rows.Count > 0)
                    {
                        foreach (DataRow Cr in ds.Tables[5].Rows)
                        {
                            objStudentsMarksList.Add(new StudentsMarksList
                            {
                                StudentId = Convert.ToInt32(Cr["StudentId"]),
                                ExamId = Convert.ToInt32(Cr["ExamId"]),
                                ExamName = Convert.ToString(Cr["ExamName"]),
                                ExamCategory = Convert.ToString(Cr["ExamCategory"]),
                                ExamToolName = Convert.ToString(Cr["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(Cr["ExamToolId"]),
                                MarksObtain = Convert.ToString(Cr["MarksObtain"]),
                            });
                        }
                    }
                    // Table 6 (GradeSubjectStudentList) comes before remarks in the RecordCalled
                    // order, even though the lists are declared in a different order. Swapping
                    // these index numbers would put remarks rows into the grade list.
                    if (ds.Tables[6].Rows.Count > 0)
                    {
                        foreach (DataRow Cr in ds.Tables[6].Rows)
                        {
                            objGradeSubjectMarksList.Add(new GradeSubjectMarksList
                            {

                                StudentId = Convert.ToInt32(Cr["StudentId"]),
                                ExamId = Convert.ToInt32(Cr["ExamId"]),
                                ExamCategory = Convert.ToString(Cr["ExamCategory"]),
                                ExamToolName = Convert.ToString(Cr["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(Cr["ExamToolId"]),
                                MarksObtain = Convert.ToString(Cr["MarksObtain"]),
                            });
                        }
                    }

                    // Table 7 holds remarks. Unlike the other tables, ClassId and SectionId are
                    // read as strings here, and the remark text itself arrives in the MarksObtain
                    // column.
                    if (ds.Tables[7].Rows.Count > 0)
                    {
                        foreach (DataRow Cr in ds.Tables[7].Rows)
                        {
                            objRemarksList.Add(new RemarksList
                            {
                                BranchId = Convert.ToInt32(Cr["BranchId"]),
                                ExamName = Convert.ToString(Cr["ExamName"]),
                                ExamId = Convert.ToInt32(Cr["ExamId"]),
                                StudentId = Convert.ToInt32(Cr["StudentId"]),
                                ClassId = Convert.ToString(Cr["ClassId"]),
                                SectionId = Convert.ToString(Cr["SectionId"]),
                                MarksObtain = Convert.ToString(Cr["MarksObtain"]),
                                Session = Convert.ToString(Cr["Session"]),
                                ExamCategory = Convert.ToString(Cr["ExamCategory"])
                            });
                        }
                    }


                    // All eight lists go into a single scholasticMasterBO, so responseObject is
                    // always a one-element list when this branch runs. Empty tables produce empty
                    // lists, not nulls.
                    List<scholasticMasterBO> objScholasticMasterBOList = new List<scholasticMasterBO>();
                    objScholasticMasterBOList.Add(new scholasticMasterBO
                    {
                        SchoolMasterList = objSchoolMasterList,
                        ScholasticHeaderList = objScholasticHeaderList,
                        ScholasticStudentsMarksList = objScholasticStudentsMarksList,
                        CoscholasticList = objCoScholasticList,
                        StudentsMarksList = objStudentsMarksList,
                        DisciplineMarksList = objDisciplineMarksList,
                        GradeSubjectMarksList = objGradeSubjectMarksList,
                        RemarksList = objRemarksList
                    });

                    // This response is filled here and returned after the try block, unlike the
                    // early-return branches.
                    objResponseBO = new ResponsescholasticMasterBO();
                    objResponseBO.responseObject = objScholasticMasterBOList;

                    // This is for returning status
                    if (ds.Tables.Count > 0)
                    {
                        objResponseBO.responseCode = "1";
                        objResponseBO.responseMessage = "Show Record";
                        // RecordCount adds up the rows of all eight tables. For example, 1 school
                        // row, 240 mark rows, 6 header rows, 40 co-scholastic, 20 discipline, 20
                        // other, 10 grade-subject and 20 remark rows give 357.
                        objResponseBO.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count + ds.Tables[2].Rows.Count
                            + ds.Tables[3].Rows.Count + ds.Tables[4].Rows.Count + ds.Tables[5].Rows.Count + ds.Tables[6].Rows.Count
                            + ds.Tables[7].Rows.Count;
                    }
                    else
                    {
                        objResponseBO.responseCode = "0";
                        objResponseBO.responseMessage = "Record not found";
                        objResponseBO.RecordCount = 0;
                    }

                }
                else
                {
                    objResponseBO = new ResponsescholasticMasterBO();
                    objResponseBO.responseCode = "0";
                    objResponseBO.responseMessage = "Returning value is null";
                    objResponseBO.responseObject = null;
                    return objResponseBO;
                }
            }
            catch (Exception ex)
            {
                // Any exception thrown above, such as a missing column, a DBNull in an integer
                // field, or a missing table, ends here, and only ex.Message reaches the caller.
                objResponseBO = new ResponsescholasticMasterBO();
                objResponseBO.responseCode = "0";
                objResponseBO.responseMessage = ex.Message;
                objResponseBO.responseObject = null;
                return objResponseBO;
            }
            return objResponseBO;
        }

      
      
        #region Modified the Semi

        /// <summary>
        /// Fetches the students and the assigned semi-tools for one class, section, subject, exam
        /// and exam tool, used to fill a marks-entry grid. Table 0 becomes student rows with any
        /// existing marks, and table 1 becomes the list of semi-tools assigned.
        /// </summary>
        public ResponsescholasticMasterBO GetSemiToolsForMarksEntry(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO objResponseBO = null;

            try
            {
                Hashtable ht = new Hashtable();
                CommandExecutor ce = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                SpParameters p = new SpParameters(RdbmsType.SqlServer);
                DataSet ds = new DataSet();
                string Rcode, Rmessage;

                // RecordCalled
                String[] RecordCalled = { "StudentList", "AssignedToolsList"
                };

                // SubjectId is sent as Int32, while ExamId, StudentId and ExamToolId are sent as
                // Int64. The mapping below reads the same ids back with Convert.ToInt32, which
                // throws if a returned value exceeds the int range.
                p.Add("@Action", DbType.String, objscholasticMasterBO.Action, ParameterDirection.Input);
                p.Add("@SchoolId", DbType.Int32, objscholasticMasterBO.SchoolId, ParameterDirection.Input);
                p.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                p.Add("@Session", DbType.String, objscholasticMasterBO.Session, ParameterDirection.Input);
                p.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                p.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                p.Add("@SubjectId", DbType.Int32, objscholasticMasterBO.SubjectId, ParameterDirection.Input);
                p.Add("@ExamId", DbType.Int64, objscholasticMasterBO.ExamId, ParameterDirection.Input);
                p.Add("@StudentId", DbType.Int64, objscholasticMasterBO.StudentId, ParameterDirection.Input);
                p.Add("@ExamToolId", DbType.Int64, objscholasticMasterBO.ExamToolId, ParameterDirection.Input);

                p.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                p.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The procedure is expected to return the student table first and the
                // assigned-tools table second, matching the order of RecordCalled and the indexes
                // read below.
                ce.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetSemiToolsForMarksEntry", ds, RecordCalled, p);

                Rcode = Convert.ToString(p.GetOutputParamValue("@Rcode"));
                Rmessage = Convert.ToString(p.GetOutputParamValue("@Rmessage"));


                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList = new List<ScholasticStudentsMarksList>();
                List<ScholasticAssignedToolsList> objScholasticAssignedToolsList = new List<ScholasticAssignedToolsList>();


                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // The mark comes from the column named Marks, not MarksObtain, and is
                            // kept as a string. A DBNull mark therefore becomes an empty string,
                            // so students with no mark yet still appear.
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
                                MarksObtain = Convert.ToString(dr["Marks"])
                            });
                        }
                    }

                    // Table 1 describes the semi-tools assigned for the chosen exam, with no
                    // student data. It is mapped into its own list even when table 0 is empty.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[1].Rows)
                        {
                            objScholasticAssignedToolsList.Add(new ScholasticAssignedToolsList
                            {
                                ExamId = Convert.ToInt32(dr["ExamId"]),
                                ExamToolName = Convert.ToString(dr["ExamToolName"]),
                                ExamSemiToolName = Convert.ToString(dr["ExamSemiToolName"]),
                                ExamSemiToolId = Convert.ToInt32(dr["ExamSemiToolId"]),
                                AssignExamToolId = Convert.ToInt32(dr["AssignExamToolId"])
                            });
                        }
                    }

                    // Both lists are wrapped in one scholasticMasterBO; the other list properties
                    // of that object are left unset by this method.
                    List<scholasticMasterBO> objScholasticMasterBOList = new List<scholasticMasterBO>();
                    objScholasticMasterBOList.Add(new scholasticMasterBO
                    {
                        ScholasticStudentsMarksList = objScholasticStudentsMarksList,
                        ScholasticAssignedToolsList = objScholasticAssignedToolsList,

                    });

                    objResponseBO = new ResponsescholasticMasterBO();
                    objResponseBO.responseObject = objScholasticMasterBOList;

                    // This is for returning status
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Success depends only on the student table. If table 0 is empty, the code
                        // is "0" and RecordCount is 0, even though responseObject still holds any
                        // assigned tools read from table 1.
                        objResponseBO.responseCode = "1";
                        objResponseBO.responseMessage = "Show Record";
                        // Counts rows of both tables; for example, 35 student rows plus 4
                        // semi-tool rows give 39.
                        objResponseBO.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count;
                    }
                    else
                    {
                        objResponseBO.responseCode = "0";
                        objResponseBO.responseMessage = "Record not found";
                        objResponseBO.RecordCount = 0;
                    }
                }
                else
                {
                    objResponseBO = new ResponsescholasticMasterBO();
                    objResponseBO.responseCode = "0";
                    objResponseBO.responseMessage = "Returning value is null";
                    objResponseBO.responseObject = null;
                    return objResponseBO;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from parameter building, execution or mapping are reported only
                // through the message text, and responseObject is null.
                objResponseBO = new ResponsescholasticMasterBO();
                objResponseBO.responseCode = "0";
                objResponseBO.responseMessage = ex.Message;
                objResponseBO.responseObject = null;
                return objResponseBO;
            }
            return objResponseBO;
        }

        /// <summary>
        /// Saves a batch of semi-tool marks in one procedure call by sending all rows as a single
        /// table-valued parameter. The response code and message come straight from the procedure's
        /// outputs, so their meaning is set on the database side.
        /// </summary>
        public ResponsescholasticMasterBO SaveSemiToolMarksDetails(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO objResponseBO = null;
            try
            {
                // The column order here is the row layout sent to the procedure, and dt.Rows.Add
                // below fills values by position. Adding, removing or reordering a column means
                // changing both places together. No types are given, so every column is a string
                // column.
                DataTable dt = new DataTable();
                dt.Columns.Add("RowNo");
                dt.Columns.Add("StudentId");
                dt.Columns.Add("ClassId");
                dt.Columns.Add("SubjectId");
                dt.Columns.Add("ExamId");
                dt.Columns.Add("ExamToolId");
                dt.Columns.Add("ExamSemiToolId");
                dt.Columns.Add("AssignExamSemiToolId");
                dt.Columns.Add("Session");
                dt.Columns.Add("BranchId");
                dt.Columns.Add("CreatedBy");
                dt.Columns.Add("MarksObtain");

                // RowNo numbers the submitted items from 1 in list order; for example, three marks
                // get RowNo 1, 2 and 3. An empty ScholasticMarksList sends an empty table, and a
                // null one throws in the foreach and ends in the catch.
                int k = 1;
                foreach (var item in objscholasticMasterBO.ScholasticMarksList)
                {
                    // Arguments must match the column order above. Because the columns are
                    // strings, each value is stored in its string form, and a null MarksObtain
                    // leaves that cell empty.
                    dt.Rows.Add(k, item.StudentId, item.ClassId, item.SubjectId, item.ExamId, item.ExamToolId, item.ExamSemiToolId,
                        item.AssignExamSemiToolId, item.Session, item.BranchId, item.CreatedBy, item.MarksObtain);
                    k++;
                }

                Hashtable ht = new Hashtable();
                CommandExecutor ce = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                SpParameters p;
                string Rcode1, Rmessage1;

                p = new SpParameters(RdbmsType.SqlServer);
                // Only the marks table and the two outputs are sent. Session, branch and creator
                // travel inside each row rather than as separate parameters.
                p.AddSQL("@ScholasticMarksList", SqlDbType.Structured, dt, ParameterDirection.Input);
                p.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                p.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // ExecuteDBQuery is used instead of ExecuteDataSet because no result tables are
                // read back, only the output parameters.
                ce.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.SaveSemiToolMarksDetails", p);

                Rcode1 = Convert.ToString(p.GetOutputParamValue("@Rcode"));
                Rmessage1 = Convert.ToString(p.GetOutputParamValue("@Rmessage"));

                // The procedure's own Rcode and Rmessage become the response as returned. If
                // either output comes back null, Convert.ToString gives an empty string rather
                // than "0".
                objResponseBO = new ResponsescholasticMasterBO();
                objResponseBO.responseCode = Rcode1;
                objResponseBO.responseMessage = Rmessage1;
                objResponseBO.responseObject = null;
            }
            catch (Exception ex)
            {
                // Failures while building the table, connecting or executing are reported as code
                // "0" with the exception text, so the caller cannot tell them apart from a "0" the
                // procedure itself might return.
                objResponseBO = new ResponsescholasticMasterBO();
                objResponseBO.responseCode = "0";
                objResponseBO.responseMessage = ex.Message;
                objResponseBO.responseObject = null;
                return objResponseBO;
            }
            return objResponseBO;
        }
        #endregion

    }



}
