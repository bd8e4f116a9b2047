/*
 * These methods of the partial scholasticMaster class call report-card stored procedures through
 * CommandExecutor and turn what comes back into response objects. The two read methods fill a
 * DataSet and read its result sets by position. They convert each row into a typed list item and
 * wrap all the lists in a single scholasticMasterBO inside the response. The save method packs
 * mark rows into a DataTable and sends it in one call as a table-valued parameter. Each method
 * opens its own executor with the connection string from the current HTTP application's settings.
 * Any exception is caught and returned as response code "0" with the exception message, so callers
 * always get a response object and never an exception.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.Reportcard.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

namespace BusinessLayer.Reportcard.API
{
    public partial class scholasticMaster
    {
        public ResponsescholasticMasterBO GetReportCard2024ZENRATIA(scholasticMasterBO objscholasticMasterBO)
        {
            // Set on every path before the final return. The null-dataset branch and the catch
            // return early with responseObject left null.
            ResponsescholasticMasterBO ojresponse2;
            try
            {
                string jsonDatatable = string.Empty;
                Hashtable reportParameter = new Hashtable();
                // The connection string is read from the "Setting" hashtable held in application
                // state, so this needs HttpContext.Current to be set. Outside a request the lookup
                // throws, and the catch reports it as code "0".
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsReport = new DataSet();
                // Names for the thirteen result sets, in the order the procedure returns them. The
                // code below reads tables by index: 0 is SchoolMaster and 12 is AttributeList.
                // Adding or reordering a result set in the procedure shifts every index used
                // below.
                string[] TieTable = new string[] { "SchoolMaster", "ScholasticStudentList", "ScholasticHeader", "CoscholasticStudentList", "DisciplineStudentList", "OtherDetailStudentList", "GradeSubjectStudentList", "Top5", "Last5", "AllStudent", "RemarksList", "ResultList", "AttributeList" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // The inputs are copied unchanged from the request object and nothing is validated
                // here, so a zero id or an empty session is sent as is.
                objSpParameters.Add("@Action", DbType.String, objscholasticMasterBO.Action, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@SchoolId", DbType.Int32, objscholasticMasterBO.SchoolId, ParameterDirection.Input);
                objSpParameters.Add("@Session", DbType.String, objscholasticMasterBO.Session, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                objSpParameters.Add("@StudentId", DbType.Int32, objscholasticMasterBO.StudentId, ParameterDirection.Input);
                // @Rcode and @Rmessage are output parameters. Their values are read back with
                // GetOutputParamValue after the procedure runs.
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Fills dsReport with the procedure's result sets. A connection or SQL error
                // thrown here jumps straight to the catch, and the response carries that message.
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetReportCard2024ZENRATIA", dsReport, TieTable, objSpParameters);
                string isValidSp = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string outputMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                // There is one list per result set. The three extra ScholasticStudentsMarksList
                // lists become Top5, Last5 and AllStudent in the packed object.
                List<SchoolMasterList> objSchoolMasterList = new List<SchoolMasterList>();
                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList = new List<ScholasticStudentsMarksList>();
                List<ScholasticHeaderList> objScholasticHeaderList = new List<ScholasticHeaderList>();
                List<CoscholasticList1> objCoScholasticList = new List<CoscholasticList1>();
                List<DisciplineMarksList> objDisciplineMarksList = new List<DisciplineMarksList>();
                List<StudentsMarksList> objStudentsMarksList = new List<StudentsMarksList>();
                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList1 = new List<ScholasticStudentsMarksList>();
                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList2 = new List<ScholasticStudentsMarksList>();
                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList3 = new List<ScholasticStudentsMarksList>();
                List<GradeSubjectMarksList> objGradeSubjectMarksList = new List<GradeSubjectMarksList>();
                List<RemarksList> objRemarksList = new List<RemarksList>();
                List<ResultList> objResultList = new List<ResultList>();
                if (dsReport != null)
                {
                    // Each block checks a table's row count before looping, so an empty result set
                    // gives an empty list, not null. Indexing Tables[n] throws if the procedure
                    // returned fewer than n+1 result sets, and the catch turns that into a code
                    // "0" response.
                    if (dsReport.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsReport.Tables[0].Rows)
                        {
                            // School header rows. Every value goes through Convert.ToString, so a
                            // DBNull column becomes an empty string instead of failing the call.
                            objSchoolMasterList.Add(new SchoolMasterList()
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
                    if (dsReport.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsReport.Tables[1].Rows)
                        {
                            // One row per student, subject and assigned exam tool. Integer fields
                            // use Convert.ToInt32, which throws on DBNull. So one null in any id,
                            // Gender or Is flag column makes the whole call return code "0". The
                            // SubjectMasterID column maps to SubjectId, and AssignedMaxMarks maps
                            // to AssignedMaximumMarks.
                            objScholasticStudentsMarksList.Add(new ScholasticStudentsMarksList()
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                AadharNumber = Convert.ToString(dr["AadharNumber"]),
                                DOB = Convert.ToString(dr["DOB"]),
                                BloodGroup = Convert.ToString(dr["BloodGroup"]),
                                Height = Convert.ToString(dr["Height"]),
                                Weight = Convert.ToString(dr["Weight"]),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                Gender = Convert.ToInt32(dr["Gender"]),
                                SubjectId = Convert.ToInt32(dr["SubjectMasterID"]),
                                SubjectName = Convert.ToString(dr["SubjectName"]),
                                CBSESubjectCode = Convert.ToString(dr["CBSESubjectCode"]),
                                HouseName = Convert.ToString(dr["HouseName"]),
                                IsOptional = Convert.ToInt32(dr["IsOptional"]),
                                IsAdditional = Convert.ToInt32(dr["IsAdditional"]),
                                IsCompulsory = Convert.ToInt32(dr["IsCompulsory"]),
                                ExamId = Convert.ToInt32(dr["ExamId"]),
                                ExamName = Convert.ToString(dr["ExamName"]),
                                ExamMonth = Convert.ToString(dr["ExamMonth"]),
                                ExamCategory = Convert.ToString(dr["ExamCategory"]),
                                ExamToolId = Convert.ToInt32(dr["ExamToolId"]),
                                ExamToolName = Convert.ToString(dr["ExamToolName"]),
                                AssignExamToolId = Convert.ToInt32(dr["AssignExamToolId"]),
                                MarksObtain = Convert.ToString(dr["MarksObtain"]),
                                AssignedMaximumMarks = Convert.ToString(dr["AssignedMaxMarks"]),
                                SectionRank = Convert.ToString(dr["SectionRank"]),
                                ClassRank = Convert.ToString(dr["ClassRank"]),
                                RegistrationNox = Convert.ToString(dr["RegistrationNox"]),
                                RegistrationNoix = Convert.ToString(dr["RegistrationNoix"]),
                                SRNNo = Convert.ToString(dr["SRNNo"]),
                            });
                        }
                    }
                    if (dsReport.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsReport.Tables[2].Rows)
                        {
                            // Grid header rows from table 2: one per exam and assigned tool, with
                            // its class and maximum marks. The maximum marks are kept as a string.
                            objScholasticHeaderList.Add(new ScholasticHeaderList()
                            {
                                ExamId = Convert.ToInt32(dr["ExamId"]),
                                ExamName = Convert.ToString(dr["ExamName"]),
                                ExamToolId = Convert.ToInt32(dr["ExamToolId"]),
                                ExamToolName = Convert.ToString(dr["ExamToolName"]),
                                AssignExamToolId = Convert.ToInt32(dr["AssignExamToolId"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                AssignedMaxMarks =  Convert.ToString(dr["AssignedMaxMarks"])
                            });
                        }
                    }
                    if (dsReport.Tables[3].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsReport.Tables[3].Rows)
                        {
                            // Table 3 (CoscholasticStudentsList). Tables 3, 4, 5 and 6 share the
                            // same seven columns but go into four different list types. An integer
                            // DBNull in StudentId, ExamId or ExamToolId fails the call, as in
                            // table 1.
                            objCoScholasticList.Add(new CoscholasticList1()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                ExamId = Convert.ToInt32(dr["ExamId"]),
                                ExamCategory = Convert.ToString(dr["ExamCategory"]),
                                ExamToolName = Convert.ToString(dr["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(dr["ExamToolId"]),
                                MarksObtain = Convert.ToString(dr["MarksObtain"]),
                                ExamName = Convert.ToString(dr["ExamName"]),
                            });
                        }
                    }
                    if (dsReport.Tables[4].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsReport.Tables[4].Rows)
                        {
                            // Table 4 (DisciplineStudentList). Same columns and conversion rules
                            // as table 3.
                            objDisciplineMarksList.Add(new DisciplineMarksList()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                ExamId = Convert.ToInt32(dr["ExamId"]),
                                ExamCategory = Convert.ToString(dr["ExamCategory"]),
                                ExamToolName = Convert.ToString(dr["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(dr["ExamToolId"]),
                                MarksObtain = Convert.ToString(dr["MarksObtain"]),
                                ExamName = Convert.ToString(dr["ExamName"]),
                            });
                        }
                    }
                    if (dsReport.Tables[5].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsReport.Tables[5].Rows)
                        {
                            // Table 5 (OtherDetailStudentList). It fills the list later assigned
                            // to StudentsMarksList, so the property name and the result-set name
                            // differ.
                            objStudentsMarksList.Add(new StudentsMarksList()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                ExamId = Convert.ToInt32(dr["ExamId"]),
                                ExamCategory = Convert.ToString(dr["ExamCategory"]),
                                ExamToolName = Convert.ToString(dr["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(dr["ExamToolId"]),
                                MarksObtain = Convert.ToString(dr["MarksObtain"]),
                                ExamName = Convert.ToString(dr["ExamName"]),
                            });
                        }
                    }
                    if (dsReport.Tables[6].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsReport.Tables[6].Rows)
                        {
                            // Table 6 (GradeSubjectStudentList). Same seven columns, which end up
                            // in GradeSubjectMarksList.
                            objGradeSubjectMarksList.Add(new GradeSubjectMarksList()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                ExamId = Convert.ToInt32(dr["ExamId"]),
                                ExamCategory = Convert.ToString(dr["ExamCategory"]),
                                ExamToolName = Convert.ToString(dr["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(dr["ExamToolId"]),
                                MarksObtain = Convert.ToString(dr["MarksObtain"]),
                                ExamName = Convert.ToString(dr["ExamName"]),
                            });
                        }
                    }

                    if (dsReport.Tables[7].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsReport.Tables[7].Rows)
                        {
                            // Table 7 (Top5) uses its own column names. StudentMasterId,
                            // ClassMasterId, ClassMasterName and Section feed the usual id and
                            // name fields, and Total lands in MarksObtain. Only these nine
                            // properties are set, and the rest keep their defaults.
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

                    if (dsReport.Tables[8].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsReport.Tables[8].Rows)
                        {
                            // Table 8 (Last5) has the same columns and mapping as table 7, into a
                            // separate list.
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

                    if (dsReport.Tables[9].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsReport.Tables[9].Rows)
                        {
                            // Table 9 (AllStudent) carries counts instead of student details. Each
                            // row gives integer Girls, Boys and TotalStudent with a
                            // percentageBetween text, reusing the marks item type.
                            objScholasticStudentsMarksList3.Add(new ScholasticStudentsMarksList()
                            {
                                Girls = Convert.ToInt32(dr["Girls"]),
                       
                                TotalStudent = Convert.ToInt32(dr["TotalStudent"]),
                             
                                percentageBetween = Convert.ToString(dr["percentageBetween"]),
                                Boys = Convert.ToInt32(dr["Boys"]),
                            });
                        }
                    }

                    if (dsReport.Tables[10].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsReport.Tables[10].Rows)
                        {
                            // Table 10 (RemarksList). Unlike the marks rows, ClassId and SectionId
                            // are kept as strings here. BranchId, ExamId and StudentId still fail
                            // on DBNull.
                            objRemarksList.Add(new RemarksList()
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
                    if (dsReport.Tables[11].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsReport.Tables[11].Rows)
                        {
                            // Table 11 (ResultList) has the same columns and conversions as table
                            // 10.
                            objResultList.Add(new ResultList()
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

                    // Table 12 (AttributeList) is not mapped to a type. The whole DataTable is
                    // serialized with Json.NET into a JSON array of row objects and returned in
                    // dtasstring. With no rows the field stays string.Empty, not "[]".
                    if (dsReport.Tables[12].Rows.Count > 0)
                    {
                        jsonDatatable = JsonConvert.SerializeObject(dsReport.Tables[12]);
                    }

                    // All lists go into one scholasticMasterBO, so on success the response list
                    // holds exactly one element, whatever the number of students.
                    List<scholasticMasterBO> lstScholasticReport = new List<scholasticMasterBO>();
                    lstScholasticReport.Add(new scholasticMasterBO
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
                        ResultList = objResultList,
                        dtasstring = jsonDatatable
                    });

                    ojresponse2 = new ResponsescholasticMasterBO();
                    ojresponse2.responseObject = lstScholasticReport;
                    // On this path the code is "1" whenever the dataset has any table, even if
                    // those tables are empty.
                    if (dsReport.Tables.Count > 0)
                    {
                        ojresponse2.responseCode = "1";
                        ojresponse2.responseMessage = "Show Record";
                        // RecordCount adds rows from tables 0 to 6 only. For example, 1 school
                        // row, 42 marks rows, 6 header rows, 7 co-scholastic, 3 discipline, 2
                        // other-detail and 0 grade-subject rows give 61. Top5, Last5, AllStudent,
                        // remarks, results and attribute rows are not counted.
                        int recordcount = dsReport.Tables[0].Rows.Count + dsReport.Tables[1].Rows.Count + dsReport.Tables[2].Rows.Count + dsReport.Tables[3].Rows.Count + dsReport.Tables[4].Rows.Count + dsReport.Tables[5].Rows.Count + dsReport.Tables[6].Rows.Count;
                        ojresponse2.RecordCount = recordcount;
                    }
                    else
                    {

                        ojresponse2.responseCode = "0";
                        ojresponse2.responseMessage = "Record not found";
                        ojresponse2.RecordCount = 0;
                    }


                }
                else
                {
                    // Returns straight away with code "0" and a null responseObject, skipping the
                    // packing above.
                    ojresponse2 = new ResponsescholasticMasterBO();
                    ojresponse2.responseCode = "0";
                    ojresponse2.responseMessage = "Returning value is null";
                    ojresponse2.responseObject = null;
                    return ojresponse2;
                }
            }

            catch (Exception ex)
            {
                // Any failure ends up here with code "0" and only ex.Message, with no stack trace
                // kept. That covers the settings lookup, SQL errors, a missing table, a missing
                // column name in a DataRow indexer, and DBNull in an integer conversion.
                ojresponse2 = new ResponsescholasticMasterBO();
                ojresponse2.responseCode = "0";
                ojresponse2.responseMessage = ex.Message;
                ojresponse2.responseObject = null;
                return ojresponse2;
            }
            
            return ojresponse2;
        }

        public ResponsescholasticMasterBO SaveAttributeMarksEntry(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO ojresponse2;

            try
            {

                // The columns are added by name only, so each is typed string. Rows are filled by
                // position, so this column order must match the order of arguments in dt.Rows.Add
                // below.
                DataTable dt = new DataTable();
                dt.Columns.Add("RowNo");
                dt.Columns.Add("StudentId");
                dt.Columns.Add("BranchId");
                dt.Columns.Add("ExamId");
                dt.Columns.Add("ClassId");
                dt.Columns.Add("SectionId");
                dt.Columns.Add("SemiAttributeId");
                dt.Columns.Add("DescriptiveId");
                dt.Columns.Add("CreatedBy");
                // RowNo numbers rows from 1 in list order. For example, three marks entries get 1,
                // 2 and 3.
                int rowNo = 1;

                // A null ScholasticMarksList throws here and comes back through the catch as code
                // "0". An empty list sends an empty table to the procedure.
                foreach (ScholasticMarksList md in objscholasticMasterBO.ScholasticMarksList)
                {
                    dt.Rows.Add(rowNo, md.StudentId, md.BranchId,
                        md.ExamId, md.ClassId, md.SectionId, md.SemiAttributeId,md.DescriptiveId, md.CreatedBy);
                    rowNo++;
                }



                Hashtable reportParameter = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsReport = new DataSet();
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                // SqlDbType.Structured passes dt as a table-valued parameter, so all rows reach
                // the procedure in one round trip instead of one call per student.
                objSpParameters.AddSQL("@AttributeMarks", SqlDbType.Structured, (object)dt, ParameterDirection.Input);

                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);


                // ExecuteDBQuery runs the procedure without reading result sets. Only the output
                // parameters are used afterwards.
                objCommandExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.SaveAttributeMarksEntry", objSpParameters);
                string isValidSp = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));

                string outputMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                // The response code is whatever the procedure put in @Rcode, converted to a
                // string. For example, an output of 1 becomes "1", so callers must check the
                // procedure's codes, not a fixed value set here.
                ojresponse2 = new ResponsescholasticMasterBO()
                {
                    responseCode = isValidSp,
                    responseMessage = outputMessage,
                    responseObject = null
                };
            }
            catch (Exception ex)
            {
                // Any exception, including a null-settings or null-list failure above, gives code
                // "0" and the exception message.
                ojresponse2 = new ResponsescholasticMasterBO();
                ojresponse2.responseCode = "0";
                ojresponse2.responseMessage = ex.Message;
                ojresponse2.responseObject = null;
                return ojresponse2;
            }
            return ojresponse2;
        }


        /// <summary>
        /// Loads the tool-wise compile list for a class, section, exam and exam tool: marks rows
        /// per student, subject and tool, the tool list, and per-subject tool rows. Unlike
        /// GetReportCard2024ZENRATIA, the response code and message come from the procedure's
        /// outputs.
        /// </summary>
        public ResponseClass<scholasticMasterBO> CompilelistForReportcardTooWise(scholasticMasterBO objscholasticMasterBO)
        {

            try
            {
                Hashtable reportParameter = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsReport = new DataSet();
                // Three result-set names, read below by index 0, 1 and 2. Reordering them in the
                // procedure changes which list each table fills.
                string[] TieTable = new string[] { "SchoolMaster", "CompileTool", "CompilesubjectToolcount" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objscholasticMasterBO.Action, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@SchoolId", DbType.Int32, objscholasticMasterBO.SchoolId, ParameterDirection.Input);
                objSpParameters.Add("@Session", DbType.String, objscholasticMasterBO.Session, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                // ExamId is sent as Int64 while the other ids go as Int32. The parameter name is
                // spelled @ExamtoolId.
                objSpParameters.Add("@ExamtoolId",System.Data.DbType.Int32, objscholasticMasterBO.ExamToolId, System.Data.ParameterDirection.Input);
                objSpParameters.Add("@ExamId", System.Data.DbType.Int64, objscholasticMasterBO.ExamId, System.Data.ParameterDirection.Input);
             
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[ReportCard].[CompilelistForReportcardToolWise]", dsReport, TieTable, objSpParameters);

                string isValidSp = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string outputMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<CompileListMarksList> objCompileListMarksList = new List<CompileListMarksList>();
                List<CompileToollist> objCompileToollist = new List<CompileToollist>();
                List<CompilesubjectToolcount> objCompilesubjectToolcount = new List<CompilesubjectToolcount>();
                // Tables 1 and 2 are read only when table 0 has rows. With no marks rows the
                // method returns "Returning value is null" with code "0" and never looks at the
                // other tables.
                if (dsReport.Tables[0].Rows.Count > 0)
                {

                    foreach (DataRow dr in dsReport.Tables[0].Rows)
                    {
                        // Every column, ids included, goes through Convert.ToString. A DBNull
                        // value becomes an empty string and cannot fail a row, but a missing
                        // column name still throws into the catch.
                        objCompileListMarksList.Add(new CompileListMarksList()
                        {
                            StudentId = Convert.ToString(dr["StudentMasterId"]),
                            StudentName = Convert.ToString(dr["StudentName"]),
                            AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                            FatherName = Convert.ToString(dr["FatherName"]),
                            MotherName = Convert.ToString(dr["MotherName"]),
                            RollNo = Convert.ToString(dr["RollNo"]),
                            ClassId = Convert.ToString(dr["ClassId"]),
                            ClassName = Convert.ToString(dr["ClassName"]),
                            SectionId = Convert.ToString(dr["SectionId"]),
                            SectionName = Convert.ToString(dr["SectionName"]),                     
                            DOB = Convert.ToString(dr["DOB"]),
                            Gender = Convert.ToString(dr["Gender"]),
                            SubjectId = Convert.ToString(dr["SubjectMasterID"]),
                            SubjectName = Convert.ToString(dr["SubjectName"]),
                            ExamId = Convert.ToString(dr["ExamId"]),
                            ExamName = Convert.ToString(dr["ExamName"]),
                            ExamToolId = Convert.ToString(dr["ExamToolId"]),
                            ExamToolName = Convert.ToString(dr["ExamToolName"]),
                            AssignExamToolId = Convert.ToString(dr["AssignExamToolId"]),
                            MarksObtain = Convert.ToString(dr["MarksObtain"]),
                            AssignedMaximumMarks = Convert.ToString(dr["AssignedMaxMarks"]),

                        });
                    }

                    if (dsReport.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsReport.Tables[1].Rows)
                        {
                            // Tool rows per subject and exam from table 1. AssignedMaxMarks maps
                            // to AssignedMaximumMarks, as in the marks rows.
                            objCompileToollist.Add(new CompileToollist()
                            {                               
                                ClassId = Convert.ToString(dr["ClassId"]),
                                SubjectName = Convert.ToString(dr["SubjectName"]),
                                SubjectId = Convert.ToString(dr["SubjectId"]),
                                ExamName = Convert.ToString(dr["ExamName"]),
                                ExamId = Convert.ToString(dr["ExamId"]),
                                ExamToolName = Convert.ToString(dr["ExamToolName"]),
                                ExamToolId = Convert.ToString(dr["ExamToolId"]),
                                AssignExamToolId = Convert.ToString(dr["AssignExamToolId"]),
                                AssignedMaximumMarks = Convert.ToString(dr["AssignedMaxMarks"])
                            });
                        }
                    }
                    if (dsReport.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsReport.Tables[2].Rows)
                        {
                            // Table 2 rows have the same subject, exam and tool fields as table 1,
                            // without the assigned-tool id and maximum marks.
                            objCompilesubjectToolcount.Add(new CompilesubjectToolcount()
                            {
                                ClassId = Convert.ToString(dr["ClassId"]),
                                SubjectName = Convert.ToString(dr["SubjectName"]),
                                SubjectId = Convert.ToString(dr["SubjectId"]),
                                ExamName = Convert.ToString(dr["ExamName"]),
                                ExamId = Convert.ToString(dr["ExamId"]),
                                ExamToolName = Convert.ToString(dr["ExamToolName"]),
                                ExamToolId = Convert.ToString(dr["ExamToolId"])
                            });
                        }
                    }


                    // One packed object holding all three lists, so a successful response has a
                    // single-element list.
                    List<scholasticMasterBO> lstScholasticReport = new List<scholasticMasterBO>();                 
                    lstScholasticReport.Add(new scholasticMasterBO
                    {
                        CompileListMarksList = objCompileListMarksList,
                        CompileToollist = objCompileToollist,
                        CompilesubjectToolcount = objCompilesubjectToolcount
                    });

                    if (dsReport.Tables.Count > 0)
                    {

                        // Passes the procedure's message and code, the row count of table 0, and
                        // the list. The count is marks rows, not students. For example, 30
                        // students with 5 subjects and 1 tool each give 150.
                        return new ResponseClass<scholasticMasterBO>(outputMessage, isValidSp, dsReport.Tables[0].Rows.Count, lstScholasticReport);

                    }
                    else
                    {
                        return new ResponseClass<scholasticMasterBO>("Record not found", "0", 0, null);
                    }

                }
                else
                {
                    return new ResponseClass<scholasticMasterBO>("Returning value is null", "0", 0, null);
                }

            }

            catch (Exception ex)
            {
                // Any exception, such as fewer than three result sets or a settings lookup
                // failure, gives the exception message, code "0", count 0 and a null list.
                return new ResponseClass<scholasticMasterBO>(ex.Message, "0", 0, null);
            }


        }
    }

}
