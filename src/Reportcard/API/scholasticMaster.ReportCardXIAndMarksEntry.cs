/*
 * Calls stored procedures in the ReportCard schema to load a class XI final report card, load
 * marks-entry details, save entered marks, and save or read exam lock states. Each method reads
 * the connection string from the "Setting" Hashtable in ASP.NET application state and builds
 * SpParameters. Scalar filters go in as plain parameters, and lists go in as table-valued
 * parameters. Returned DataRows are mapped into BO lists, wrapped in a one-element list of
 * scholasticMasterBO, and placed in a ResponsescholasticMasterBO. Any exception becomes response
 * code "0" with the exception message. The methods share no state with one another and need no
 * particular call order.
 */
using BusinessLayer.Reportcard.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace BusinessLayer.Reportcard.API
{
    public partial class scholasticMaster
    {
        /// <summary>
        /// Runs ReportCard.GetFinalReportCardReportXI for one branch, class, section, student and
        /// term. It packs the seven result sets into one scholasticMasterBO, and the success code
        /// is decided from the result tables rather than from the procedure's outputs.
        /// </summary>
        public ResponsescholasticMasterBO GetFinalReportCardReportXI(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO Array = null;
            try
            {
                Hashtable objSetting = new Hashtable();
                // The settings table must contain a "ConnectionString" string. HttpContext.Current
                // is null outside an ASP.NET request, so calling this method off a request thread
                // throws here and the catch returns code "0".
                objSetting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExecuter = new CommandExecutor((string)objSetting["ConnectionString"], true);
                DataSet objDataSet = new DataSet();
                // The rows below are read by position (Tables[0] through Tables[6]), so the
                // procedure must return its result sets in this order. If it returns fewer,
                // indexing the missing table throws and the catch reports the error instead of a
                // partial result.
                string[] objTableNames = { "SchoolMaster", "ScholasticStudentList", "CoscholasticStudentList", "DisciplineStudentList", "Top5", "Last5", "AllStudent" };

                SpParameters spParams1 = new SpParameters(RdbmsType.SqlServer);
                spParams1.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                spParams1.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                spParams1.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                spParams1.Add("@StudentId", DbType.Int32, objscholasticMasterBO.StudentId, ParameterDirection.Input);
                spParams1.Add("@TermName", DbType.String, objscholasticMasterBO.TermName, ParameterDirection.Input);
                // @Rcode and @Rmessage are output parameters. Their values are only available
                // after the procedure has run and are read through GetOutputParamValue.
                spParams1.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams1.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // ExecuteDataSet fills the objDataSet instance created above, and all the mapping
                // below reads that same instance.
                cmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetFinalReportCardReportXI", objDataSet, objTableNames, spParams1);
                // In this method the response code and message are set from the result tables
                // further down, not from these two output values.
                string vCode = Convert.ToString(spParams1.GetOutputParamValue("@Rcode"));
                string vMessage = Convert.ToString(spParams1.GetOutputParamValue("@Rmessage"));
                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList = new List<ScholasticStudentsMarksList>();
                List<StudentsMarksList> objStudentsMarksList = new List<StudentsMarksList>();
                List<DisciplineMarksList> objDisciplineMarksList = new List<DisciplineMarksList>();
                List<SchoolMasterList> objSchoolMasterList = new List<SchoolMasterList>();
                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList1 = new List<ScholasticStudentsMarksList>();
                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList2 = new List<ScholasticStudentsMarksList>();
                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList3 = new List<ScholasticStudentsMarksList>();

                if (objDataSet != null)
                {
                    // Each block maps rows only when its table has any. An empty table leaves its
                    // list empty, but the list is still attached to the result, so callers get
                    // empty lists rather than nulls.
                    if (objDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in objDataSet.Tables[0].Rows)
                        {
                            // Every school column is read with Convert.ToString, which turns
                            // DBNull into an empty string. A missing address line or logo
                            // therefore arrives as "" and does not fail.
                            objSchoolMasterList.Add(new SchoolMasterList()
                            {
                                BranchId = Convert.ToString(dr["BranchId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                BranchCode = Convert.ToString(dr["BranchCode"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                LandlineNo = Convert.ToString(dr["LandlineNo"]),
                                Pincode = Convert.ToString(dr["Pincode"]),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                AddressLine2 = Convert.ToString(dr["AddressLine2"]),
                                AddressLine3 = Convert.ToString(dr["AddressLine3"]),
                                AddressLine4 = Convert.ToString(dr["AddressLine4"]),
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
                    if (objDataSet.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in objDataSet.Tables[1].Rows)
                        {
                            // Ids and the IsOptional, IsAdditional and IsCompulsory flags use
                            // Convert.ToInt32, which throws on DBNull. One null in any such column
                            // aborts the whole call into the catch. SubjectId comes from the
                            // SubjectMasterID column and TestType from CommonMasterValueName.
                            // Marks, ranks, dates and physical details stay as text exactly as
                            // Convert.ToString formats them.
                            objScholasticStudentsMarksList.Add(new ScholasticStudentsMarksList()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                SubjectId = Convert.ToInt32(dr["SubjectMasterID"]),
                                CommonMasterCode = Convert.ToInt32(dr["CommonMasterCode"]),
                                CommonMasterValueCode = Convert.ToInt32(dr["CommonMasterValueCode"]),
                                SubjectName = Convert.ToString(dr["SubjectName"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                TestType = Convert.ToString(dr["CommonMasterValueName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                TermName = Convert.ToString(dr["TermName"]),
                                MaxMarks = Convert.ToString(dr["MaxMarks"]),
                                MarksObtain = Convert.ToString(dr["MarksObtain"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                AadharNumber = Convert.ToString(dr["AadharNumber"]),
                                DOB = Convert.ToString(dr["DOB"]),
                                BloodGroup = Convert.ToString(dr["BloodGroup"]),
                                Height = Convert.ToString(dr["Height"]),
                                Weight = Convert.ToString(dr["Weight"]),
                                RemarksTerm1 = Convert.ToString(dr["RemarksTerm1"]),
                                CBSESubjectCode = Convert.ToString(dr["CBSESubjectCode"]),
                                Additional = Convert.ToString(dr["Additional"]),
                                IsOptional = Convert.ToInt32(dr["IsOptional"]),
                                IsAdditional = Convert.ToInt32(dr["IsAdditional"]),
                                IsCompulsory = Convert.ToInt32(dr["IsCompulsory"]),
                                SectionRank = Convert.ToString(dr["SectionRank"]),
                                ClassRank = Convert.ToString(dr["ClassRank"]),
                            });
                        }
                    }
                    if (objDataSet.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow dr in objDataSet.Tables[2].Rows)
                        {
                            // Table 2 is mapped into StudentsMarksList with the same columns that
                            // table 3 uses for DisciplineMarksList. Its Marks value is kept as
                            // text, and the item is identified by CommonMasterCode and
                            // CommonMasterValueCode.
                            objStudentsMarksList.Add(new StudentsMarksList()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                CommonMasterCode = Convert.ToInt32(dr["CommonMasterCode"]),
                                CommonMasterValueCode = Convert.ToInt32(dr["CommonMasterValueCode"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                CommonMasterValueName = Convert.ToString(dr["CommonMasterValueName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                TermName = Convert.ToString(dr["TermName"]),
                                Marks = Convert.ToString(dr["Marks"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                            });
                        }
                    }
                    if (objDataSet.Tables[3].Rows.Count > 0)
                    {
                        foreach (DataRow dr in objDataSet.Tables[3].Rows)
                        {
                            // Same column mapping as the block above; only the target type and the
                            // list differ.
                            objDisciplineMarksList.Add(new DisciplineMarksList()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                CommonMasterCode = Convert.ToInt32(dr["CommonMasterCode"]),
                                CommonMasterValueCode = Convert.ToInt32(dr["CommonMasterValueCode"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                CommonMasterValueName = Convert.ToString(dr["CommonMasterValueName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                TermName = Convert.ToString(dr["TermName"]),
                                Marks = Convert.ToString(dr["Marks"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                            });
                        }
                    }
                    if (objDataSet.Tables[4].Rows.Count > 0)
                    {
                        foreach (DataRow dr in objDataSet.Tables[4].Rows)
                        {
                            // The Top5 table uses different column names from table 1:
                            // StudentMasterId, ClassMasterId, Section and Total. Total is stored
                            // in MarksObtain. Properties not set here keep their defaults in each
                            // item.
                            objScholasticStudentsMarksList1.Add(new ScholasticStudentsMarksList()
                            {

                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                StudentId = Convert.ToInt32(dr["StudentMasterId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ClassId = Convert.ToInt32(dr["ClassMasterId"]),
                                ClassName = Convert.ToString(dr["ClassMasterName"]),
                                SectionId = Convert.ToInt32(dr["Section"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                MarksObtain = Convert.ToString(dr["Total"]),
                                Percentage = Convert.ToString(dr["Percentage"]),
                            });
                        }
                    }
                    if (objDataSet.Tables[5].Rows.Count > 0)
                    {
                        foreach (DataRow dr in objDataSet.Tables[5].Rows)
                        {
                            // The Last5 table has the same column layout as the Top5 table and is
                            // mapped the same way into its own list.
                            objScholasticStudentsMarksList2.Add(new ScholasticStudentsMarksList()
                            {

                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                StudentId = Convert.ToInt32(dr["StudentMasterId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ClassId = Convert.ToInt32(dr["ClassMasterId"]),
                                ClassName = Convert.ToString(dr["ClassMasterName"]),
                                SectionId = Convert.ToInt32(dr["Section"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                MarksObtain = Convert.ToString(dr["Total"]),
                                Percentage = Convert.ToString(dr["Percentage"]),
                            });
                        }
                    }
                    if (objDataSet.Tables[6].Rows.Count > 0)
                    {
                        foreach (DataRow dr in objDataSet.Tables[6].Rows)
                        {
                            // Only TotalStudent and percentageBetween are filled for these rows.
                            // TotalStudent goes through Convert.ToInt32, so a DBNull count throws.
                            objScholasticStudentsMarksList3.Add(new ScholasticStudentsMarksList()
                            {

                                TotalStudent = Convert.ToInt32(dr["TotalStudent"]),
                                percentageBetween = Convert.ToString(dr["percentageBetween"]),
                            });
                        }
                    }

                    // The response carries a single scholasticMasterBO holding all seven lists, so
                    // callers read element 0 of responseObject.
                    List<scholasticMasterBO> ObjList = new List<scholasticMasterBO>();
                    ObjList.Add(new scholasticMasterBO()
                    {
                        ScholasticStudentsMarksList = objScholasticStudentsMarksList,
                        SchoolMasterList = objSchoolMasterList,
                        StudentsMarksList = objStudentsMarksList,
                        DisciplineMarksList = objDisciplineMarksList,
                        Top5 = objScholasticStudentsMarksList1,
                        Last5 = objScholasticStudentsMarksList2,
                        AllStudent = objScholasticStudentsMarksList3
                    });

                    Array = new ResponsescholasticMasterBO();
                    Array.responseObject = ObjList;
                    if (objDataSet.Tables.Count > 0)
                    {
                        Array.responseCode = "1";
                        Array.responseMessage = "Show Record";
                        // RecordCount sums only the first four tables. For example, 1 school row,
                        // 40 scholastic rows, 12 rows in table 2 and 6 discipline rows give 59;
                        // rows in Top5, Last5 and AllStudent are not counted.
                        Array.RecordCount = (objDataSet.Tables[0].Rows.Count + objDataSet.Tables[1].Rows.Count + objDataSet.Tables[2].Rows.Count + objDataSet.Tables[3].Rows.Count);
                    }
                    else
                    {
                        Array.responseCode = "0";
                        Array.responseMessage = "Record not found";
                        Array.RecordCount = 0;
                    }
                }
                else
                {
                    Array = new ResponsescholasticMasterBO();
                    Array.responseCode = "0";
                    Array.responseMessage = "Returning value is null";
                    Array.responseObject = null;
                    return Array;
                }
            }
            catch (Exception ex)
            {
                // Any exception ends here, whether from missing settings, a connection failure, a
                // missing table or a bad conversion. Lists already built are dropped, and
                // responseObject is null.
                Array = new ResponsescholasticMasterBO();
                Array.responseCode = "0";
                Array.responseMessage = ex.Message;
                Array.responseObject = null;
                return Array;
            }
            return Array;
        }

        /// <summary>
        /// Runs ReportCard.GetScholasticMarksEntryDetails with the session, class, section,
        /// subject, exam and student filters. It returns each student's marks rows together with
        /// the exam tools assigned for that selection.
        /// </summary>
        public ResponsescholasticMasterBO GetScholasticDetailsForMarksEntry(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO Array = null;
            try
            {
                Hashtable objSetting = new Hashtable();
                // Same settings lookup as in GetFinalReportCardReportXI, with the same dependence
                // on a live HttpContext.
                objSetting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExecuter = new CommandExecutor((string)objSetting["ConnectionString"], true);
                DataSet objDataSet = new DataSet();
                string[] objTableNames = { "StudentList", "AssignedToolsList" };

                SpParameters spParams1 = new SpParameters(RdbmsType.SqlServer);
                // Action is passed to the procedure unchanged, and what the procedure returns for
                // a given Action is decided there. ExamId and StudentId go out as Int64, but
                // ExamId and StudentId are read back with Convert.ToInt32, which throws
                // OverflowException above Int32.MaxValue.
                spParams1.Add("@Action", DbType.String, objscholasticMasterBO.Action, ParameterDirection.Input);
                spParams1.Add("@SchoolId", DbType.Int32, objscholasticMasterBO.SchoolId, ParameterDirection.Input);
                spParams1.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                spParams1.Add("@Session", DbType.String, objscholasticMasterBO.Session, ParameterDirection.Input);
                spParams1.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                spParams1.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                spParams1.Add("@SubjectId", DbType.Int32, objscholasticMasterBO.SubjectId, ParameterDirection.Input);
                spParams1.Add("@ExamId", DbType.Int64, objscholasticMasterBO.ExamId, ParameterDirection.Input);
                spParams1.Add("@StudentId", DbType.Int64, objscholasticMasterBO.StudentId, ParameterDirection.Input);
                spParams1.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams1.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The two table names match the two result sets read below, by position: student
                // rows first, then assigned tools.
                cmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetScholasticMarksEntryDetails", objDataSet, objTableNames, spParams1);
                string vCode = Convert.ToString(spParams1.GetOutputParamValue("@Rcode"));
                string vMessage = Convert.ToString(spParams1.GetOutputParamValue("@Rmessage"));
                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList = new List<ScholasticStudentsMarksList>();
                List<ScholasticAssignedToolsList> objScholasticAssignedToolsList = new List<ScholasticAssignedToolsList>();

                if (objDataSet != null)
                {
                    if (objDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in objDataSet.Tables[0].Rows)
                        {
                            // Each row pairs a student with one exam tool's data: the tool ids,
                            // MarksObtain as text, and AssignedMaxMarks stored in
                            // AssignedMaximumMarks. CreatedBy, ExamId, ExamToolId and
                            // AssignExamToolId are converted with Convert.ToInt32, so DBNull in
                            // any of them throws and the whole call returns code "0".
                            objScholasticStudentsMarksList.Add(new ScholasticStudentsMarksList()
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
                                CreatedBy = Convert.ToInt32(dr["CreatedBy"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                UpdatedOn = Convert.ToString(dr["UpdatedOn"])
                            });
                        }
                    }
                    if (objDataSet.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in objDataSet.Tables[1].Rows)
                        {
                            // This table's subject column is SubjectId, whereas the student table
                            // above uses SubjectMasterID.
                            objScholasticAssignedToolsList.Add(new ScholasticAssignedToolsList()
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
                    List<scholasticMasterBO> ObjList = new List<scholasticMasterBO>();
                    ObjList.Add(new scholasticMasterBO()
                    {
                        ScholasticStudentsMarksList = objScholasticStudentsMarksList,
                        ScholasticAssignedToolsList = objScholasticAssignedToolsList,
                    });

                    Array = new ResponsescholasticMasterBO();
                    Array.responseObject = ObjList;
                    // Success depends only on the student table. With 0 student rows and 3 tool
                    // rows the code is "0" with "Record not found" and RecordCount 0, yet
                    // responseObject still carries the three tools. With 30 students and 3 tools
                    // the code is "1" and RecordCount is 33.
                    if (objDataSet.Tables[0].Rows.Count > 0)
                    {
                        Array.responseCode = "1";
                        Array.responseMessage = "Show Record";
                        Array.RecordCount = (objDataSet.Tables[0].Rows.Count + objDataSet.Tables[1].Rows.Count);
                    }
                    else
                    {
                        Array.responseCode = "0";
                        Array.responseMessage = "Record not found";
                        Array.RecordCount = 0;
                    }
                }
                else
                {
                    Array = new ResponsescholasticMasterBO();
                    Array.responseCode = "0";
                    Array.responseMessage = "Returning value is null";
                    Array.responseObject = null;
                    return Array;
                }
            }
            catch (Exception ex)
            {
                // The catch discards partial lists and returns code "0" with the exception text.
                Array = new ResponsescholasticMasterBO();
                Array.responseCode = "0";
                Array.responseMessage = ex.Message;
                Array.responseObject = null;
                return Array;
            }
            return Array;
        }

        /// <summary>
        /// Turns ScholasticMarksList into a table-valued parameter and runs
        /// ReportCard.SaveScholasticMarksDetails without reading any result set. The procedure's
        /// output code and message are passed straight through as the response.
        /// </summary>
        public ResponsescholasticMasterBO SaveScholasticMarksDetails(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO Array = null;
            try
            {
                // Columns added by name only have DataType string, so every value is stored as
                // text and converted on the server. Structured parameters match columns by
                // position, so this order must stay aligned with the table type the procedure
                // expects.
                DataTable dt = new DataTable();
                dt.Columns.Add("RowNo");
                dt.Columns.Add("StudentId");
                dt.Columns.Add("ClassId");
                dt.Columns.Add("SubjectId");
                dt.Columns.Add("ExamId");
                dt.Columns.Add("ExamToolId");
                dt.Columns.Add("AssignExamToolId");
                dt.Columns.Add("Session");
                dt.Columns.Add("BranchId");
                dt.Columns.Add("CreatedBy");
                dt.Columns.Add("MarksObtain");

                // RowNo numbers the rows from 1 in list order, so three items get 1, 2 and 3. A
                // null ScholasticMarksList makes the foreach throw into the catch. An empty list
                // sends a table with no rows.
                int CountValue = 1;
                foreach (var item in objscholasticMasterBO.ScholasticMarksList)
                {
                    // Session, BranchId and CreatedBy come from each item, not from
                    // objscholasticMasterBO itself, so each row carries its own values.
                    dt.Rows.Add(CountValue, item.StudentId, item.ClassId, item.SubjectId, item.ExamId, item.ExamToolId, item.AssignExamToolId, item.Session, item.BranchId, item.CreatedBy, item.MarksObtain);
                    CountValue = CountValue + 1;
                }

                Hashtable objSetting = new Hashtable();
                objSetting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExecuter = new CommandExecutor((string)objSetting["ConnectionString"], true);
                DataSet objDataSet = new DataSet();
                SpParameters spParams1 = new SpParameters(RdbmsType.SqlServer);
                // AddSQL with SqlDbType.Structured sends dt as a table-valued parameter. This is
                // why a SqlDbType is used here instead of the DbType used for the scalar
                // parameters.
                spParams1.AddSQL("@ScholasticMarksList", SqlDbType.Structured, dt, ParameterDirection.Input);
                spParams1.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams1.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // ExecuteDBQuery is used because only the output parameters are needed after the
                // save.
                cmdExecuter.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.SaveScholasticMarksDetails", spParams1);
                string vCode = Convert.ToString(spParams1.GetOutputParamValue("@Rcode"));
                string vMessage = Convert.ToString(spParams1.GetOutputParamValue("@Rmessage"));

                Array = new ResponsescholasticMasterBO();
                // The response code is @Rcode turned into text; for example, an output of 1
                // becomes "1". A null or DBNull output becomes "" through Convert.ToString.
                Array.responseCode = vCode;
                Array.responseMessage = vMessage;
                Array.responseObject = null;
            }
            catch (Exception ex)
            {
                Array = new ResponsescholasticMasterBO();
                Array.responseCode = "0";
                Array.responseMessage = ex.Message;
                Array.responseObject = null;
                return Array;
            }
            return Array;
        }


        /// <summary>
        /// SaveGetLockUnLockRecord does not read or write this property; the local list of the same
        /// name declared there hides it.
        /// </summary>
        public List<LockUnLockList> objLockUnLockList { get; set; }
        /// <summary>
        /// Sends lock flags as a table-valued parameter, together with the filter values, in one
        /// call to ReportCard.SaveGetLockUnLockRecord, then reads back one table of lock states.
        /// For Action "save", in any letter case, the response carries the procedure's outputs; for
        /// any other Action it reports "1" and "Show Record".
        /// </summary>
        public ResponsescholasticMasterBO SaveGetLockUnLockRecord(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO ResponseObj = null;
            try
            {
                Hashtable objSetting = new Hashtable();
                objSetting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExecuter = new CommandExecutor((string)objSetting["ConnectionString"], true);
                DataSet objDataSet = new DataSet();
                // The single name here is applied to the one lock-state table read below as
                // Tables[0].
                string[] objTableNames = { "SchoolMaster" };

                // As in SaveScholasticMarksDetails, these untyped columns hold text and are
                // matched by position, so their order from RowNo to IsLocked must stay fixed.
                DataTable dt = new DataTable();
                dt.Columns.Add("RowNo");
                dt.Columns.Add("BranchId");
                dt.Columns.Add("Session");
                dt.Columns.Add("ClassId");
                dt.Columns.Add("SectionId");
                dt.Columns.Add("ExamId");                
                dt.Columns.Add("CreatedBy");
                dt.Columns.Add("IsLocked");

                int CountValue = 1;
                // The foreach runs before the procedure call whatever the Action, so
                // LockUnLockList must be non-null even for a read. An empty list sends a table
                // with no rows.
                foreach (var item in objscholasticMasterBO.LockUnLockList)
                {
                    dt.Rows.Add(CountValue, item.BranchId, item.Session, item.ClassId, item.SectionId, item.ExamId, item.CreatedBy, item.IsLocked);
                    CountValue = CountValue + 1;
                }

                SpParameters spParams1 = new SpParameters(RdbmsType.SqlServer);
                spParams1.Add("@Action", DbType.String, objscholasticMasterBO.Action, ParameterDirection.Input);               
                spParams1.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                spParams1.Add("@Session", DbType.String, objscholasticMasterBO.Session, ParameterDirection.Input);
                // ClassId, SectionId and ExamId are sent with DbType.String here, whereas the
                // other methods in this file send them as integers.
                spParams1.Add("@ClassId", DbType.String, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                spParams1.Add("@SectionId", DbType.String, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                spParams1.Add("@ExamId", DbType.String, objscholasticMasterBO.ExamId, ParameterDirection.Input);
                spParams1.Add("@ExamName", DbType.String, objscholasticMasterBO.ExamName, ParameterDirection.Input);
                // BranchId, Session, ClassId, SectionId and ExamId travel twice: once as scalars
                // and once inside each row of the structured table.
                spParams1.AddSQL("@LockUnLockStatusList", SqlDbType.Structured, dt, ParameterDirection.Input);
                spParams1.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams1.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // ExecuteDataSet is used for both save and read actions, because both return the
                // lock-state table.
                cmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.SaveGetLockUnLockRecord", objDataSet, objTableNames, spParams1);
                string vCode = Convert.ToString(spParams1.GetOutputParamValue("@Rcode"));
                string vMessage = Convert.ToString(spParams1.GetOutputParamValue("@Rmessage"));
                // Rows are collected in this local list, which hides the objLockUnLockList
                // property of the class.
                List<LockUnLockList> objLockUnLockList = new List<LockUnLockList>();
                // This list is never filled or returned by this method.
                List<SchoolMasterList> objSchoolMasterList = new List<SchoolMasterList>();

                if (objDataSet != null)
                {
                    if (objDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in objDataSet.Tables[0].Rows)
                        {
                            // IsLocked goes through Convert.ToBoolean, which accepts a SQL bit but
                            // throws on DBNull. ClassId and SectionId are kept as text here, while
                            // BranchId and ExamId are converted to Int32.
                            objLockUnLockList.Add(new LockUnLockList()
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                Session = Convert.ToString(dr["Session"]),
                                ClassId = Convert.ToString(dr["ClassId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SectionId = Convert.ToString(dr["SectionId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                ExamId = Convert.ToInt32(dr["ExamId"]),
                                ExamName = Convert.ToString(dr["ExamName"]),
                                IsLocked = Convert.ToBoolean(dr["IsLocked"]),                               
                                UploadDate = Convert.ToString(dr["UploadDate"])
                            });
                        }
                    }
                    List<scholasticMasterBO> ObjList = new List<scholasticMasterBO>();
                    ObjList.Add(new scholasticMasterBO()
                    {
                        LockUnLockList = objLockUnLockList
                    });

                    ResponseObj = new ResponsescholasticMasterBO();
                    ResponseObj.responseObject = ObjList;
                    if (objDataSet.Tables.Count > 0)
                    {
                        // Action is lowercased before comparing, so "Save" and "SAVE" both take
                        // this branch; for example, Action "Save" with @Rcode 1 gives code "1" and
                        // the procedure's message. A null Action throws here after the procedure
                        // has already run, and the catch then reports code "0".
                        if (objscholasticMasterBO.Action.ToLower() == "save")
                        {
                            ResponseObj.responseCode = vCode;
                            ResponseObj.responseMessage = vMessage;
                        }
                        else
                        {
                            ResponseObj.responseCode = "1";
                            ResponseObj.responseMessage = "Show Record";
                        }
                        // In both branches RecordCount is the number of lock rows returned, for
                        // example 4 rows giving 4.
                        ResponseObj.RecordCount = (objDataSet.Tables[0].Rows.Count);
                    }
                    else
                    {
                        ResponseObj.responseCode = "0";
                        ResponseObj.responseMessage = "Record not found";
                        ResponseObj.RecordCount = 0;
                    }
                }
                else
                {
                    ResponseObj = new ResponsescholasticMasterBO();
                    ResponseObj.responseCode = "0";
                    ResponseObj.responseMessage = "Returning value is null";
                    ResponseObj.responseObject = null;
                    return ResponseObj;
                }
            }
            catch (Exception ex)
            {
                // On any exception the response has code "0", the exception message and a null
                // responseObject.
                ResponseObj = new ResponsescholasticMasterBO();
                ResponseObj.responseCode = "0";
                ResponseObj.responseMessage = ex.Message;
                ResponseObj.responseObject = null;
                return ResponseObj;
            }
            return ResponseObj;
        }
    }

}
