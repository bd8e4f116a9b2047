/*
 * Runs one stored procedure for a branch, school, session, class, section and student, and turns
 * its twelve result sets into typed lists for a report card. The request object supplies the
 * procedure's inputs, the connection string comes from the web application's shared "Setting"
 * Hashtable, and each result set is read by its position in the DataSet into its own list. The
 * twelve lists are bundled into one scholasticMasterBO, wrapped in a one-element list and returned
 * inside a ResponsescholasticMasterBO with a response code, message and record count. An exception
 * anywhere along the way, such as a missing result set, a missing column or a null numeric value,
 * is caught and returned as code "0" with the exception text instead of the data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using BusinessLayer.Reportcard.BO;
using dal;

namespace BusinessLayer.Reportcard.API
{
    /// <summary>
    /// Builds the annual report card response from one stored procedure call.
    /// </summary>
    public partial class scholasticMaster
    {
        /// <summary>
        /// Copies the filter values from the request object into the procedure's parameters, fills
        /// a DataSet, and maps each result set into its list. Failures come back as a response
        /// object rather than as an exception, and responseObject holds data only when every
        /// mapping block has finished. The procedure must return at least twelve result sets in the
        /// order read below, since each one is reached by a fixed index.
        /// </summary>
        public ResponsescholasticMasterBO GetReportCard2022(scholasticMasterBO objscholasticMasterBO)
        {
            // Stays null until a branch below builds the response; the path that reaches the final
            // return assigns it after all the mapping.
            ResponsescholasticMasterBO objResponsescholasticMasterBO = null;
            try
            {
                Hashtable Attributes = new Hashtable();
                // The connection string is read from the application-wide "Setting" Hashtable, so
                // this needs a live HttpContext; outside a request, or if that entry is absent,
                // the lookup throws and the catch below turns it into a code "0" response.
                CommandExecutor cmdExecutor = new CommandExecutor((String)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // ExecuteDataSet fills this DataSet in place; the blocks below index its Tables
                // collection by position, not by name.
                DataSet ds = new DataSet();
                // Twelve labels, one for each expected result set, in the same order as the
                // indexes 0 to 11 read below; adding or reordering a result set in the procedure
                // means changing both this array and the matching index.
                string[] TableName = { "SchoolMaster", "ScholasticStudentList", "ScholasticHeader", "CoscholasticStudentList", "DisciplineStudentList", "OtherDetailStudentList", "GradeSubjectStudentList", "Top5", "Last5", "AllStudent", "RemarksList", "ResultList" };
                // Parameters are built for SQL Server and passed to the procedure by name.
                SpParameters objParams = new SpParameters(RdbmsType.SqlServer);
                // The seven inputs are copied from the request object with no checks here, so zero
                // or empty values reach the procedure unchanged.
                objParams.Add("@Action", DbType.String, objscholasticMasterBO.Action, ParameterDirection.Input);
                objParams.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                objParams.Add("@SchoolId", DbType.Int32, objscholasticMasterBO.SchoolId, ParameterDirection.Input);
                objParams.Add("@Session", DbType.String, objscholasticMasterBO.Session, ParameterDirection.Input);
                objParams.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                objParams.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                objParams.Add("@StudentId", DbType.Int32, objscholasticMasterBO.StudentId, ParameterDirection.Input);
                
                // Two output parameters carry the procedure's own status code and message; the
                // values given here only seed the output slots.
                objParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Runs the schema-qualified procedure; its result sets land in ds in the order the
                // procedure emits them.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetReportCard2022Backup", ds, TableName, objParams);
                // Convert.ToString gives an empty string when the output value is null or DBNull.
                var Rcode = Convert.ToString(objParams.GetOutputParamValue("@Rcode"));
                var Rmessage = Convert.ToString(objParams.GetOutputParamValue("@Rmessage"));
                // All twelve lists are created before the tables are read, so an empty result set
                // yields an empty list rather than null.
                List<SchoolMasterList> objSchoolMasterList = new List<SchoolMasterList>();
                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList = new List<ScholasticStudentsMarksList>();
                List<ScholasticHeaderList> objScholasticHeaderList = new List<ScholasticHeaderList>();
                List<CoscholasticList1> objCoScholasticList = new List<CoscholasticList1>();
                List<DisciplineMarksList> objDisciplineMarksList = new List<DisciplineMarksList>();
                List<StudentsMarksList> objStudentsMarksList = new List<StudentsMarksList>();
                // These three reuse ScholasticStudentsMarksList for the ranking and summary result
                // sets, each filling only a few of its properties; they are returned as Top5,
                // Last5 and AllStudent.
                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList1 = new List<ScholasticStudentsMarksList>();
                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList2 = new List<ScholasticStudentsMarksList>();
                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList3 = new List<ScholasticStudentsMarksList>();
                List<GradeSubjectMarksList> objGradeSubjectMarksList = new List<GradeSubjectMarksList>();
                List<RemarksList> objRemarksList = new List<RemarksList>();
                List<ResultList> objResultList = new List<ResultList>();
                if (ds != null)
                {
                    // Every block below follows the same pattern: an empty result set skips the
                    // loop and leaves its list empty, while a missing column, or a DBNull passed
                    // to Convert.ToInt32, throws and abandons the whole response through the
                    // catch. Convert.ToString turns DBNull into an empty string, so text fields
                    // tolerate nulls.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in ds.Tables[0].Rows)
                        {
                            // Every school field is copied as text, including BranchId and
                            // Releasingdate, so no numeric conversion happens in this block; the
                            // column names, spelling included, must match the procedure's output.
                            objSchoolMasterList.Add(new SchoolMasterList()
                            {
                                BranchId = Convert.ToString(item["BranchId"]),
                                DisplayBranchName = Convert.ToString(item["DisplayBranchName"]),
                                BranchCode = Convert.ToString(item["BranchCode"]),
                                MobileNo1 = Convert.ToString(item["MobileNo1"]),
                                MobileNo2 = Convert.ToString(item["MobileNo2"]),
                                AddressLine1 = Convert.ToString(item["AddressLine1"]),
                                AddressLine2 = Convert.ToString(item["AddressLine2"]),
                                SocityName = Convert.ToString(item["SocityName"]),
                                AffilatedBy = Convert.ToString(item["AffilatedBy"]),
                                AffiliationNo = Convert.ToString(item["AffiliationNo"]),
                                SchoolCode = Convert.ToString(item["SchoolCode"]),
                                EmailId = Convert.ToString(item["EmailId"]),
                                WebsiteUrl = Convert.ToString(item["WebsiteUrl"]),
                                BranchLogo = Convert.ToString(item["BranchLogo"]),
                                Palace = Convert.ToString(item["Palace"]),
                                Releasingdate = Convert.ToString(item["Releasingdate"]),
                                TeacherSignaturePath = Convert.ToString(item["TeacherSignaturePath"])
                            });
                        }
                    }

                    // Each row of result set 1 pairs student profile columns with one subject,
                    // exam and exam-tool mark.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow item in ds.Tables[1].Rows)
                        {
                            // Two columns are renamed on the way in: SubjectMasterID fills
                            // SubjectId and AssignedMaxMarks fills AssignedMaximumMarks. The
                            // integer fields, including Gender and the IsOptional, IsAdditional
                            // and IsCompulsory flags, must be non-null, while marks, ranks and
                            // registration numbers are kept as text.
                            objScholasticStudentsMarksList.Add(new ScholasticStudentsMarksList()
                            {
                                BranchId = Convert.ToInt32(item["BranchId"]),
                                StudentId = Convert.ToInt32(item["StudentId"]),
                                StudentName = Convert.ToString(item["StudentName"]),
                                AdmissionNumber = Convert.ToString(item["AdmissionNumber"]),
                                FatherName = Convert.ToString(item["FatherName"]),
                                MotherName = Convert.ToString(item["MotherName"]),
                                RollNo = Convert.ToString(item["RollNo"]),
                                ClassId = Convert.ToInt32(item["ClassId"]),
                                ClassName = Convert.ToString(item["ClassName"]),
                                SectionId = Convert.ToInt32(item["SectionId"]),
                                SectionName = Convert.ToString(item["SectionName"]),
                                MobileNo1 = Convert.ToString(item["MobileNo1"]),
                                ImagePath = Convert.ToString(item["ImagePath"]),
                                AadharNumber = Convert.ToString(item["AadharNumber"]),
                                DOB = Convert.ToString(item["DOB"]),
                                BloodGroup = Convert.ToString(item["BloodGroup"]),
                                Height = Convert.ToString(item["Height"]),
                                Weight = Convert.ToString(item["Weight"]),
                                AddressLine1 = Convert.ToString(item["AddressLine1"]),
                                Gender = Convert.ToInt32(item["Gender"]),
                                SubjectId = Convert.ToInt32(item["SubjectMasterID"]),
                                SubjectName = Convert.ToString(item["SubjectName"]),
                                CBSESubjectCode = Convert.ToString(item["CBSESubjectCode"]),
                                HouseName = Convert.ToString(item["HouseName"]),
                                IsOptional = Convert.ToInt32(item["IsOptional"]),
                                IsAdditional = Convert.ToInt32(item["IsAdditional"]),
                                IsCompulsory = Convert.ToInt32(item["IsCompulsory"]),
                                ExamId = Convert.ToInt32(item["ExamId"]),
                                ExamName = Convert.ToString(item["ExamName"]),
                                ExamMonth = Convert.ToString(item["ExamMonth"]),
                                ExamCategory = Convert.ToString(item["ExamCategory"]),
                                ExamToolId = Convert.ToInt32(item["ExamToolId"]),
                                ExamToolName = Convert.ToString(item["ExamToolName"]),
                                AssignExamToolId = Convert.ToInt32(item["AssignExamToolId"]),
                                MarksObtain = Convert.ToString(item["MarksObtain"]),
                                AssignedMaximumMarks = Convert.ToString(item["AssignedMaxMarks"]),
                                SectionRank = Convert.ToString(item["SectionRank"]),
                                ClassRank = Convert.ToString(item["ClassRank"]),
                                RegistrationNox = Convert.ToString(item["RegistrationNox"]),
                                RegistrationNoix = Convert.ToString(item["RegistrationNoix"]),
                                SRNNo = Convert.ToString(item["SRNNo"]),
                            });
                        }
                    }

                    // Result set 2 gives the exam and exam-tool headers with their assigned
                    // maximum marks, which stay as text.
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow item in ds.Tables[2].Rows)
                        {
                            objScholasticHeaderList.Add(new ScholasticHeaderList()
                            {
                                ExamId = Convert.ToInt32(item["ExamId"]),
                                ExamName = Convert.ToString(item["ExamName"]),
                                ExamToolId = Convert.ToInt32(item["ExamToolId"]),
                                ExamToolName = Convert.ToString(item["ExamToolName"]),
                                AssignExamToolId = Convert.ToInt32(item["AssignExamToolId"]),
                                ClassId = Convert.ToInt32(item["ClassId"]),
                                AssignedMaxMarks = Convert.ToString(item["AssignedMaxMarks"])
                            });
                        }
                    }
                    // Result sets 3 to 6 share one column layout (StudentId, ExamId, ExamCategory,
                    // ExamToolName, ExamToolId, MarksObtain, ExamName) but each fills its own
                    // type; StudentId, ExamId and ExamToolId must be non-null.
                    if (ds.Tables[3].Rows.Count > 0)
                    {
                        foreach (DataRow item in ds.Tables[3].Rows)
                        {
                            objCoScholasticList.Add(new CoscholasticList1()
                            {
                                StudentId = Convert.ToInt32(item["StudentId"]),
                                ExamId = Convert.ToInt32(item["ExamId"]),
                                ExamCategory = Convert.ToString(item["ExamCategory"]),
                                ExamToolName = Convert.ToString(item["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(item["ExamToolId"]),
                                MarksObtain = Convert.ToString(item["MarksObtain"]),
                                ExamName = Convert.ToString(item["ExamName"])
                            });
                        }
                    }
                    // Result set 4, labelled DisciplineStudentList, uses the same seven columns
                    // and goes into DisciplineMarksList.
                    if (ds.Tables[4].Rows.Count > 0)
                    {
                        foreach (DataRow item in ds.Tables[4].Rows)
                        {
                            objDisciplineMarksList.Add(new DisciplineMarksList()
                            {
                                StudentId = Convert.ToInt32(item["StudentId"]),
                                ExamId = Convert.ToInt32(item["ExamId"]),
                                ExamCategory = Convert.ToString(item["ExamCategory"]),
                                ExamToolName = Convert.ToString(item["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(item["ExamToolId"]),
                                MarksObtain = Convert.ToString(item["MarksObtain"]),
                                ExamName = Convert.ToString(item["ExamName"])
                            });
                        }
                    }
                    // Result set 5, labelled OtherDetailStudentList, goes into StudentsMarksList
                    // and is returned under that property name.
                    if (ds.Tables[5].Rows.Count > 0)
                    {
                        foreach (DataRow item in ds.Tables[5].Rows)
                        {
                            objStudentsMarksList.Add(new StudentsMarksList()
                            {
                                StudentId = Convert.ToInt32(item["StudentId"]),
                                ExamId = Convert.ToInt32(item["ExamId"]),
                                ExamCategory = Convert.ToString(item["ExamCategory"]),
                                ExamToolName = Convert.ToString(item["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(item["ExamToolId"]),
                                MarksObtain = Convert.ToString(item["MarksObtain"]),
                                ExamName = Convert.ToString(item["ExamName"])
                            });
                        }
                    }

                    // Result set 6 fills GradeSubjectMarksList with the same seven columns.
                    if (ds.Tables[6].Rows.Count > 0)
                    {
                        foreach (DataRow item in ds.Tables[6].Rows)
                        {
                            objGradeSubjectMarksList.Add(new GradeSubjectMarksList()
                            {
                                StudentId = Convert.ToInt32(item["StudentId"]),
                                ExamId = Convert.ToInt32(item["ExamId"]),
                                ExamCategory = Convert.ToString(item["ExamCategory"]),
                                ExamToolName = Convert.ToString(item["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(item["ExamToolId"]),
                                MarksObtain = Convert.ToString(item["MarksObtain"]),
                                ExamName = Convert.ToString(item["ExamName"])
                            });
                        }
                    }
                    // Result sets 7 and 8 use different column names from set 1: StudentMasterId,
                    // ClassMasterId, Section and Total map onto StudentId, ClassId, SectionId and
                    // MarksObtain. No sorting is done here, so rows keep the procedure's order.
                    if (ds.Tables[7].Rows.Count > 0)
                    {
                        foreach (DataRow item in ds.Tables[7].Rows)
                        {
                            objScholasticStudentsMarksList1.Add(new ScholasticStudentsMarksList()
                            {
                                BranchId = Convert.ToInt32(item["BranchId"]),
                                StudentId = Convert.ToInt32(item["StudentMasterId"]),
                                StudentName = Convert.ToString(item["StudentName"]),
                                ClassId = Convert.ToInt32(item["ClassMasterId"]),
                                ClassName = Convert.ToString(item["ClassMasterName"]),
                                SectionId = Convert.ToInt32(item["Section"]),
                                SectionName = Convert.ToString(item["SectionName"]),
                                MarksObtain = Convert.ToString(item["Total"]),
                                Percentage = Convert.ToString(item["Percentage"])
                            });
                        }
                    }
                    // Same columns and mapping as result set 7; this list is returned as Last5.
                    if (ds.Tables[8].Rows.Count > 0)
                    {
                        foreach (DataRow item in ds.Tables[8].Rows)
                        {
                            objScholasticStudentsMarksList2.Add(new ScholasticStudentsMarksList()
                            {
                                BranchId = Convert.ToInt32(item["BranchId"]),
                                StudentId = Convert.ToInt32(item["StudentMasterId"]),
                                StudentName = Convert.ToString(item["StudentName"]),
                                ClassId = Convert.ToInt32(item["ClassMasterId"]),
                                ClassName = Convert.ToString(item["ClassMasterName"]),
                                SectionId = Convert.ToInt32(item["Section"]),
                                SectionName = Convert.ToString(item["SectionName"]),
                                MarksObtain = Convert.ToString(item["Total"]),
                                Percentage = Convert.ToString(item["Percentage"])
                            });
                        }
                    }
                    // Result set 9 fills only the Girls, Boys, TotalStudent and percentageBetween
                    // properties; every other property of each item stays at its default.
                    if (ds.Tables[9].Rows.Count > 0)
                    {
                        foreach (DataRow item in ds.Tables[9].Rows)
                        {
                            objScholasticStudentsMarksList3.Add(new ScholasticStudentsMarksList()
                            {
                                Girls = Convert.ToInt32(item["Girls"]),
                                TotalStudent = Convert.ToInt32(item["TotalStudent"]),
                                percentageBetween = Convert.ToString(item["percentageBetween"]),
                                Boys = Convert.ToInt32(item["Boys"]),
                            });
                        }
                    }
                    // Result sets 10 and 11 share one layout; unlike the earlier blocks, ClassId
                    // and SectionId are kept as text here, while BranchId, ExamId and StudentId
                    // must be non-null integers.
                    if (ds.Tables[10].Rows.Count > 0)
                    {
                        foreach (DataRow item in ds.Tables[10].Rows)
                        {
                            objRemarksList.Add(new RemarksList()
                            {
                                BranchId = Convert.ToInt32(item["BranchId"]),
                                ExamName = Convert.ToString(item["ExamName"]),
                                ExamId = Convert.ToInt32(item["ExamId"]),
                                StudentId = Convert.ToInt32(item["StudentId"]),
                                ClassId = Convert.ToString(item["ClassId"]),
                                SectionId = Convert.ToString(item["SectionId"]),
                                MarksObtain = Convert.ToString(item["MarksObtain"]),
                                Session = Convert.ToString(item["Session"]),
                                ExamCategory = Convert.ToString(item["ExamCategory"]),
                            });
                        }
                    }
                    
                    // Result set 11 is the last one read, so the procedure must return at least
                    // twelve result sets for this to succeed; a shorter DataSet throws here or
                    // earlier and ends in the catch.
                    if (ds.Tables[11].Rows.Count > 0)
                    {
                        foreach (DataRow item in ds.Tables[11].Rows)
                        {
                            objResultList.Add(new ResultList()
                            {
                                BranchId = Convert.ToInt32(item["BranchId"]),
                                ExamName = Convert.ToString(item["ExamName"]),
                                ExamId = Convert.ToInt32(item["ExamId"]),
                                StudentId = Convert.ToInt32(item["StudentId"]),
                                ClassId = Convert.ToString(item["ClassId"]),
                                SectionId = Convert.ToString(item["SectionId"]),
                                MarksObtain = Convert.ToString(item["MarksObtain"]),
                                Session = Convert.ToString(item["Session"]),
                                ExamCategory = Convert.ToString(item["ExamCategory"]),
                            });
                        }
                    }
                    // All twelve lists go into a single scholasticMasterBO, so responseObject is a
                    // list holding exactly one element.
                    List<scholasticMasterBO> objscholasticMasterBOlist = new List<scholasticMasterBO>();
                    // Property names differ from the table labels for several sets: result set 1
                    // goes to ScholasticStudentsMarksList, 5 to StudentsMarksList, and 7, 8 and 9
                    // to Top5, Last5 and AllStudent.
                    objscholasticMasterBOlist.Add(new scholasticMasterBO()
                    {
                        SchoolMasterList = objSchoolMasterList,
                        ScholasticHeaderList = objScholasticHeaderList,
                        ScholasticStudentsMarksList = objScholasticStudentsMarksList,
                        CoscholasticList = objCoScholasticList,
                        StudentsMarksList = objStudentsMarksList,
                        DisciplineMarksList = objDisciplineMarksList,
                        GradeSubjectMarksList = objGradeSubjectMarksList,
                        Top5 = objScholasticStudentsMarksList1,
                        Last5 = objScholasticStudentsMarksList2,
                        AllStudent = objScholasticStudentsMarksList3,
                        RemarksList = objRemarksList,
                        ResultList = objResultList
                    });
                    // The response is created only after every table has been mapped, so an
                    // exception in any block leaves none of the partial lists in the result.
                    objResponsescholasticMasterBO = new ResponsescholasticMasterBO();
                    objResponsescholasticMasterBO.responseObject = objscholasticMasterBOlist;
                    if (ds.Tables.Count > 0)
                    {
                        // Code "1" is a string and is set whenever tables exist, even if all of
                        // them are empty, in which case RecordCount is 0.
                        objResponsescholasticMasterBO.responseCode = "1";
                        objResponsescholasticMasterBO.responseMessage = "Show Record";
                        // RecordCount adds the row counts of result sets 0 to 6 only; the ranking,
                        // summary, remark and result sets are not counted. With 1 school row, 40
                        // mark rows, 6 headers, then 3, 2 and 4 rows in sets 3 to 5 and 5 grade
                        // rows, it is 1 + 40 + 6 + 3 + 2 + 4 + 5 = 61.
                        objResponsescholasticMasterBO.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count + ds.Tables[2].Rows.Count + ds.Tables[3].Rows.Count + ds.Tables[4].Rows.Count + ds.Tables[5].Rows.Count + ds.Tables[6].Rows.Count;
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
                // Any failure in the connection lookup, the procedure call or a column conversion
                // ends here with responseCode "0", the exception's message as responseMessage and
                // no data, so the error detail reaches the caller only as text.
                objResponsescholasticMasterBO = new ResponsescholasticMasterBO();
                objResponsescholasticMasterBO.responseCode = "0";
                objResponsescholasticMasterBO.responseMessage = ex.Message;
                objResponsescholasticMasterBO.responseObject = null;
                return objResponsescholasticMasterBO;
            }

            // Reached after successful mapping, returning the response built above with its
            // one-element list and record count.
            return objResponsescholasticMasterBO;

        }
    }
}
