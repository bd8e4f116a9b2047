/*
 * Loads report-card data for one branch, session, class and section by running a stored procedure
 * and copying each returned result set, row by row, into business-object lists. Each method
 * follows the same path: read the connection string from the application-wide "Setting" hashtable,
 * add input and output parameters, fill a DataSet, read its tables by position, wrap the lists in
 * one scholasticMasterBO inside a ResponsescholasticMasterBO, then set code, message and record
 * count. The two semi-tool methods differ in their fourth result set, which holds either
 * co-scholastic rows kept as a JSON string or remarks mapped to objects. Any exception becomes a
 * code "0" response carrying the exception message rather than being thrown to the caller.
 */
using BusinessLayer.Reportcard.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;

namespace BusinessLayer.Reportcard.API
{
   public partial class scholasticMaster
    {
        /// <summary>
        /// Builds report-card data including co-scholastic results for the class and section in
        /// objscholasticMasterBO. The caller gets a ResponsescholasticMasterBO in every case: code
        /// "1" with one scholasticMasterBO when the first result set has rows, and code "0"
        /// otherwise or on error.
        /// </summary>
        public ResponsescholasticMasterBO GetSemiToolsForReportCardWithCoScholastic(scholasticMasterBO objscholasticMasterBO)
        {
            // Stays null until one of the branches below assigns a response; every exit path
            // assigns one before returning.
            ResponsescholasticMasterBO objResult = null;
            try
            {
                Hashtable htResult = new Hashtable();
                // The connection string is read from the "Setting" hashtable in application state,
                // so this must run inside an HTTP request. Without HttpContext.Current or that
                // entry the cast or lookup throws, and the catch block returns the message.
                CommandExecutor objCE = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                DataSet objDS = new DataSet();
                // Result sets are read below by position, so the procedure must return them in
                // this order: per-subject student marks, other marks, school details,
                // co-scholastic rows.
                string[] TableNames = new string[4] { "StudentList", "OtherDetailStudentList", "SchoolMaster", "coscholstic" };
                // Keeps the empty string when the procedure returns no co-scholastic rows, so
                // consumers of dtaScholasticString must handle "" as well as JSON.
                string CoscholasticObject = "";
                string retCode;
                string retMessage;

                // The parameter names and DbTypes must match the procedure's signature. Action is
                // passed through so that one procedure can serve several operations.
                SpParameters objSpParams = new SpParameters(RdbmsType.SqlServer);
                objSpParams.Add("@Action", DbType.String, objscholasticMasterBO.Action, ParameterDirection.Input);
                objSpParams.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);    
                objSpParams.Add("@Session", DbType.String, objscholasticMasterBO.Session, ParameterDirection.Input);
                objSpParams.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                objSpParams.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);  
                // @Rcode and @Rmessage are output parameters whose initial values are only
                // placeholders; the procedure sets them.
                objSpParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCE.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetSemiToolsForReportCardwithCoscholastic", objDS, TableNames, objSpParams);
                // The response code and message further down come from row counts, not from these
                // two output values.
                retCode = Convert.ToString(objSpParams.GetOutputParamValue("@Rcode"));
                retMessage = Convert.ToString(objSpParams.GetOutputParamValue("@Rmessage"));

                // The lists start empty, so a section with no data still yields empty lists in the
                // response rather than nulls.
                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList = new List<ScholasticStudentsMarksList>();            
                List<StudentsMarksList> objStudentsMarksList = new List<StudentsMarksList>();
                List<SchoolMasterList> objSchoolMasterList = new List<SchoolMasterList>();

                if (objDS != null)
                {
                    // Table 0 carries one row per student, subject, exam, tool and semi-tool
                    // combination, so the same student repeats across many rows.
                    if (objDS.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in objDS.Tables[0].Rows)
                        {
                            // Convert.ToInt32 throws on DBNull, so a null in any integer column
                            // such as Gender or ExamSemiToolId aborts the whole load and ends in
                            // the catch block. Convert.ToString turns DBNull into an empty string.
                            // The marks come from the "Marks" column here but from "MarksObtain"
                            // in table 1.
                            objScholasticStudentsMarksList.Add(new ScholasticStudentsMarksList
                            {
                                StudentId = Convert.ToInt32(row["StudentId"]),
                                StudentName = Convert.ToString(row["StudentName"]),
                                AdmissionNumber = Convert.ToString(row["AdmissionNumber"]),
                                RollNo = Convert.ToString(row["RollNo"]),
                                ClassId = Convert.ToInt32(row["ClassId"]),
                                ClassName = Convert.ToString(row["ClassName"]),
                                SectionId = Convert.ToInt32(row["SectionId"]),
                                SectionName = Convert.ToString(row["SectionName"]),
                                SubjectName = Convert.ToString(row["SubjectName"]),
                                SubjectId = Convert.ToInt32(row["SubjectId"]),
                                ExamName = Convert.ToString(row["ExamName"]),
                                ExamId = Convert.ToInt32(row["ExamId"]),
                                ExamToolName = Convert.ToString(row["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(row["ExamToolId"]),
                                ExamSemiToolName = Convert.ToString(row["ExamSemiToolName"]),
                                ExamSemiToolId = Convert.ToInt32(row["ExamSemiToolId"]),
                                AssignExamToolId=Convert.ToInt32(row["AssignExamToolId"]),
                                MarksObtain = Convert.ToString(row["Marks"]),
                                BranchId = Convert.ToInt32(row["BranchId"]),
                                FatherName = Convert.ToString(row["FatherName"]),
                                MotherName = Convert.ToString(row["MotherName"]),
                                MobileNo1 = Convert.ToString(row["MobileNo1"]),
                                ImagePath = Convert.ToString(row["ImagePath"]),
                                AadharNumber = Convert.ToString(row["AadharNumber"]),
                                DOB = Convert.ToString(row["DOB"]),
                                Gender= Convert.ToInt32(row["Gender"]),
                                 CBSESubjectCode= Convert.ToString(row["CBSESubjectCode"]),
                                 RegistrationNox = Convert.ToString(row["RegistrationNox"]),
                                 RegistrationNoix = Convert.ToString(row["RegistrationNoix"]),
                                 SRNNo=Convert.ToString(row["SRNNo"])
                            });
                        }
                    }
                    // Table 1 holds the other student marks at tool level, without semi-tools,
                    // tagged with an ExamCategory.
                    if (objDS.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow row in objDS.Tables[1].Rows)
                        {
                            // The integer keys StudentId, ExamId and ExamToolId line these rows up
                            // with the table 0 rows for the same student and exam.
                            objStudentsMarksList.Add(new StudentsMarksList
                            {
                                StudentId = Convert.ToInt32(row["StudentId"]),
                                ClassId = Convert.ToInt32(row["ClassId"]),
                                SectionId = Convert.ToInt32(row["SectionId"]),
                                ExamId = Convert.ToInt32(row["ExamId"]),
                                ExamCategory = Convert.ToString(row["ExamCategory"]),
                                ExamToolName = Convert.ToString(row["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(row["ExamToolId"]),
                                AssignExamToolId = Convert.ToInt32(row["AssignExamToolId"]),
                                MarksObtain = Convert.ToString(row["MarksObtain"]),

                            });
                        }
                    }


                    // Table 2 holds branch details for the report-card header, normally one row
                    // for the requested BranchId.
                    if (objDS.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow row in objDS.Tables[2].Rows)
                        {
                            // BranchId is a string in SchoolMasterList although the student lists
                            // hold it as an int, so comparisons across the two need a conversion.
                            objSchoolMasterList.Add(new SchoolMasterList
                            {
                                BranchId = Convert.ToString(row["BranchId"]),
                                DisplayBranchName = Convert.ToString(row["DisplayBranchName"]),
                                BranchCode = Convert.ToString(row["BranchCode"]),
                                MobileNo1 = Convert.ToString(row["MobileNo1"]),
                                MobileNo2 = Convert.ToString(row["MobileNo2"]),
                                AddressLine1 = Convert.ToString(row["AddressLine1"]),
                                AddressLine2 = Convert.ToString(row["AddressLine2"]),
                                SocityName = Convert.ToString(row["SocityName"]),
                                AffilatedBy = Convert.ToString(row["AffilatedBy"]),
                                AffiliationNo = Convert.ToString(row["AffiliationNo"]),
                                SchoolCode = Convert.ToString(row["SchoolCode"]),
                                EmailId = Convert.ToString(row["EmailId"]),
                                WebsiteUrl = Convert.ToString(row["WebsiteUrl"]),
                                BranchLogo = Convert.ToString(row["BranchLogo"]),
                                Palace = Convert.ToString(row["Palace"]),
                                Releasingdate = Convert.ToString(row["Releasingdate"]),
                                TeacherSignaturePath = Convert.ToString(row["TeacherSignaturePath"])
                            

                            });
                        }

                    }

                    // Co-scholastic rows are not mapped to objects. Newtonsoft serializes the
                    // whole DataTable as a JSON array with one object per row, keyed by column
                    // name, so column changes in the procedure reach the client without changes
                    // here.
                    if (objDS.Tables[3].Rows.Count > 0)
                    {
                        CoscholasticObject= JsonConvert.SerializeObject(objDS.Tables[3]);

                    }

                   
                    // The response always wraps exactly one scholasticMasterBO in a list; callers
                    // read element 0.
                    List<scholasticMasterBO> oscholasticMasterBO = new List<scholasticMasterBO>();
                    oscholasticMasterBO.Add(new scholasticMasterBO
                    {

                        ScholasticStudentsMarksList = objScholasticStudentsMarksList,
                        StudentsMarksList = objStudentsMarksList,
                        SchoolMasterList = objSchoolMasterList,
                        dtaScholasticString = CoscholasticObject


                    });
                   // responseObject is set before the code is chosen, so a code "0" "Record not
                   // found" response still carries the wrapper with empty lists.
                   objResult = new ResponsescholasticMasterBO();
                    objResult.responseObject = oscholasticMasterBO;

                    // Success depends only on table 0. If there are no student mark rows the
                    // result is "0", even when tables 1 to 3 have rows.
                    if (objDS.Tables[0].Rows.Count > 0)
                    {
                        objResult.responseCode = "1";
                        objResult.responseMessage = "Show Record";
                        // Counts rows from tables 0 to 2 only; the co-scholastic table is not
                        // included. For example, 120 mark rows, 40 other-mark rows and 1 school
                        // row give 161.
                        objResult.RecordCount = objDS.Tables[0].Rows.Count + objDS.Tables[1].Rows.Count + objDS.Tables[2].Rows.Count;
                    }
                    else
                    {
                        objResult.responseCode = "0";
                        objResult.responseMessage = "Record not found";
                        objResult.RecordCount = 0;
                    }
                }
                else
                {
                    // Response for a null data set: code "0", message "Returning value is null"
                    // and no payload. It returns at once without the checks below.
                    objResult = new ResponsescholasticMasterBO();
                    objResult.responseCode = "0";
                    objResult.responseMessage = "Returning value is null";
                    objResult.responseObject = null;
                    return objResult;
                }

            }
            catch (Exception ex)
            {
                // All failures, including SQL errors, missing columns and DBNull conversion
                // errors, come back as code "0" with ex.Message and a null responseObject instead
                // of propagating.
                objResult = new ResponsescholasticMasterBO();
                objResult.responseCode = "0";
                objResult.responseMessage = ex.Message;
                objResult.responseObject = null;
                return objResult;
            }
            // Reached after the success or "Record not found" path, with objResult already filled.
            return objResult;

        }


        /// <summary>
        /// Same flow as GetSemiToolsForReportCardWithCoScholastic against a different procedure.
        /// The fourth result set is remarks mapped into RemarksList objects rather than a JSON
        /// string, and the tool-level rows also carry ExamName.
        /// </summary>
        public ResponsescholasticMasterBO GetSemiToolsForReportCard(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO objResult = null;
            try
            {
                Hashtable htResult = new Hashtable();
                CommandExecutor objCE = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                DataSet objDS = new DataSet();
                // Positional order expected from the procedure: student semi-tool marks, other
                // marks, school details, remarks.
                string[] TableNames = new string[4] { "StudentList", "OtherDetailStudentList", "SchoolMaster", "RemarksList" };               
                string retCode;
                string retMessage;

                SpParameters objSpParams = new SpParameters(RdbmsType.SqlServer);
                objSpParams.Add("@Action", DbType.String, objscholasticMasterBO.Action, ParameterDirection.Input);
                objSpParams.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                objSpParams.Add("@Session", DbType.String, objscholasticMasterBO.Session, ParameterDirection.Input);
                objSpParams.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                objSpParams.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                objSpParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCE.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetSemiToolsForReportCard", objDS, TableNames, objSpParams);
                retCode = Convert.ToString(objSpParams.GetOutputParamValue("@Rcode"));
                retMessage = Convert.ToString(objSpParams.GetOutputParamValue("@Rmessage"));

                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList = new List<ScholasticStudentsMarksList>();
                List<StudentsMarksList> objStudentsMarksList = new List<StudentsMarksList>();
                List<SchoolMasterList> objSchoolMasterList = new List<SchoolMasterList>();
                // Receives table 3. Like the other lists it stays empty rather than null when the
                // procedure returns no remarks.
                List<RemarksList> objRemarksList= new List<RemarksList>();

                if (objDS != null)
                {
                    // Same per-student, per-semi-tool mapping as the co-scholastic method, with
                    // the same DBNull rule for integer columns.
                    if (objDS.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in objDS.Tables[0].Rows)
                        {
                            objScholasticStudentsMarksList.Add(new ScholasticStudentsMarksList
                            {
                                StudentId = Convert.ToInt32(row["StudentId"]),
                                StudentName = Convert.ToString(row["StudentName"]),
                                AdmissionNumber = Convert.ToString(row["AdmissionNumber"]),
                                RollNo = Convert.ToString(row["RollNo"]),
                                ClassId = Convert.ToInt32(row["ClassId"]),
                                ClassName = Convert.ToString(row["ClassName"]),
                                SectionId = Convert.ToInt32(row["SectionId"]),
                                SectionName = Convert.ToString(row["SectionName"]),
                                SubjectName = Convert.ToString(row["SubjectName"]),
                                SubjectId = Convert.ToInt32(row["SubjectId"]),
                                ExamName = Convert.ToString(row["ExamName"]),
                                ExamId = Convert.ToInt32(row["ExamId"]),
                                ExamToolName = Convert.ToString(row["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(row["ExamToolId"]),
                                ExamSemiToolName = Convert.ToString(row["ExamSemiToolName"]),
                                ExamSemiToolId = Convert.ToInt32(row["ExamSemiToolId"]),
                                AssignExamToolId=Convert.ToInt32(row["AssignExamToolId"]),
                                MarksObtain = Convert.ToString(row["Marks"]),
                                BranchId = Convert.ToInt32(row["BranchId"]),
                                FatherName = Convert.ToString(row["FatherName"]),
                                MotherName = Convert.ToString(row["MotherName"]),
                                MobileNo1 = Convert.ToString(row["MobileNo1"]),
                                ImagePath = Convert.ToString(row["ImagePath"]),
                                AadharNumber = Convert.ToString(row["AadharNumber"]),
                                DOB = Convert.ToString(row["DOB"]),
                                Gender= Convert.ToInt32(row["Gender"]),
                                 CBSESubjectCode= Convert.ToString(row["CBSESubjectCode"]),
                                 RegistrationNox = Convert.ToString(row["RegistrationNox"]),
                                 RegistrationNoix = Convert.ToString(row["RegistrationNoix"]),
                                 SRNNo=Convert.ToString(row["SRNNo"])
                            });
                        }
                    }
                    if (objDS.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow row in objDS.Tables[1].Rows)
                        {
                            // Unlike the co-scholastic variant, ExamName is also read here, so the
                            // procedure behind this method must return that column in table 1.
                            objStudentsMarksList.Add(new StudentsMarksList
                            {
                                StudentId = Convert.ToInt32(row["StudentId"]),
                                ClassId = Convert.ToInt32(row["ClassId"]),
                                SectionId = Convert.ToInt32(row["SectionId"]),
                                ExamId = Convert.ToInt32(row["ExamId"]),
                                ExamCategory = Convert.ToString(row["ExamCategory"]),
                                ExamName= Convert.ToString(row["ExamName"]),
                                ExamToolName = Convert.ToString(row["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(row["ExamToolId"]),
                                AssignExamToolId = Convert.ToInt32(row["AssignExamToolId"]),
                                MarksObtain = Convert.ToString(row["MarksObtain"]),

                            });
                        }
                    }


                    // Branch header rows, mapped the same way as in the co-scholastic method, with
                    // BranchId kept as a string.
                    if (objDS.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow row in objDS.Tables[2].Rows)
                        {
                            objSchoolMasterList.Add(new SchoolMasterList
                            {
                                BranchId = Convert.ToString(row["BranchId"]),
                                DisplayBranchName = Convert.ToString(row["DisplayBranchName"]),
                                BranchCode = Convert.ToString(row["BranchCode"]),
                                MobileNo1 = Convert.ToString(row["MobileNo1"]),
                                MobileNo2 = Convert.ToString(row["MobileNo2"]),
                                AddressLine1 = Convert.ToString(row["AddressLine1"]),
                                AddressLine2 = Convert.ToString(row["AddressLine2"]),
                                SocityName = Convert.ToString(row["SocityName"]),
                                AffilatedBy = Convert.ToString(row["AffilatedBy"]),
                                AffiliationNo = Convert.ToString(row["AffiliationNo"]),
                                SchoolCode = Convert.ToString(row["SchoolCode"]),
                                EmailId = Convert.ToString(row["EmailId"]),
                                WebsiteUrl = Convert.ToString(row["WebsiteUrl"]),
                                BranchLogo = Convert.ToString(row["BranchLogo"]),
                                Palace = Convert.ToString(row["Palace"]),
                                Releasingdate = Convert.ToString(row["Releasingdate"]),
                                TeacherSignaturePath = Convert.ToString(row["TeacherSignaturePath"])


                            });


                        }
                    }

                    // Table 3 holds remark rows per student and exam. The remark text arrives
                    // through the MarksObtain column, and ExamCategory separates the kinds.
                    if (objDS.Tables[3].Rows.Count > 0)
                    {
                        foreach (DataRow row in objDS.Tables[3].Rows)
                        {
                            // ClassId and SectionId are read as strings here, but StudentId,
                            // ExamId and BranchId are integers, so a DBNull in those three columns
                            // throws.
                            objRemarksList.Add(new RemarksList
                            {
                                BranchId = Convert.ToInt32(row["BranchId"]),
                                ExamName = Convert.ToString(row["ExamName"]),
                                ExamId = Convert.ToInt32(row["ExamId"]),
                                StudentId = Convert.ToInt32(row["StudentId"]),
                                ClassId = Convert.ToString(row["ClassId"]),
                                SectionId = Convert.ToString(row["SectionId"]),
                               
                                MarksObtain = Convert.ToString(row["MarksObtain"]),                              
                                Session = Convert.ToString(row["Session"]),
                                ExamCategory = Convert.ToString(row["ExamCategory"]),



                            });


                        }
                    }


                    // The wrapper here fills RemarksList and leaves dtaScholasticString unset, so
                    // callers can tell the two methods' payloads apart.
                    List<scholasticMasterBO> oscholasticMasterBO = new List<scholasticMasterBO>();
                    oscholasticMasterBO.Add(new scholasticMasterBO
                    {

                        ScholasticStudentsMarksList = objScholasticStudentsMarksList,
                        StudentsMarksList = objStudentsMarksList,
                        SchoolMasterList = objSchoolMasterList,
                        RemarksList = objRemarksList


                    });
                    objResult = new ResponsescholasticMasterBO();
                    objResult.responseObject = oscholasticMasterBO;

                    // As in the other method, only table 0 decides between "Show Record" and
                    // "Record not found".
                    if (objDS.Tables[0].Rows.Count > 0)
                    {
                        objResult.responseCode = "1";
                        objResult.responseMessage = "Show Record";
                        // Remark rows in table 3 are left out of RecordCount; only tables 0 to 2
                        // are summed.
                        objResult.RecordCount = objDS.Tables[0].Rows.Count + objDS.Tables[1].Rows.Count + objDS.Tables[2].Rows.Count;
                    }
                    else
                    {
                        objResult.responseCode = "0";
                        objResult.responseMessage = "Record not found";
                        objResult.RecordCount = 0;
                    }
                }
                else
                {
                    // Null data set: code "0" with no payload, returned at once.
                    objResult = new ResponsescholasticMasterBO();
                    objResult.responseCode = "0";
                    objResult.responseMessage = "Returning value is null";
                    objResult.responseObject = null;
                    return objResult;
                }

            }
            catch (Exception ex)
            {
                // Any exception is converted into a code "0" response with the exception text and
                // no payload.
                objResult = new ResponsescholasticMasterBO();
                objResult.responseCode = "0";
                objResult.responseMessage = ex.Message;
                objResult.responseObject = null;
                return objResult;
            }
            return objResult;

        }

        /// <summary>
        /// Inside CompilelistForReportcard, locals with these same names hide these three
        /// properties, so the lists that method builds go into the response and these properties
        /// are left as they were.
        /// </summary>
        public List<CompileListMarksList> objCompileListMarksList { get; set; }
        public List<CompileToollist> objCompileToollist { get; set; }
        public List<CompilesubjectToolcount> objCompilesubjectToolcount { get; set; }
        /// <summary>
        /// Builds the compiled mark list for one exam in a class and section. It returns
        /// per-student, per-subject, per-tool marks with maximum marks, the tools assigned per
        /// subject, and a subject-tool table read from the third result set.
        /// </summary>
        public ResponsescholasticMasterBO CompilelistForReportcard(scholasticMasterBO objscholasticMasterBO)
        {
            // Assigned on every path before return, as in the other two methods.
            ResponsescholasticMasterBO objResult = null;
            try
            {
                Hashtable htResult = new Hashtable();
                CommandExecutor objCE = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                DataSet objDS = new DataSet();
                // These names are passed to ExecuteDataSet, but the code reads tables by position:
                // table 0 as student mark rows, table 1 as tool assignments, table 2 as
                // subject-tool rows.
                string[] TableNames = new string[3] { "SchoolMaster","CompileTool", "CompilesubjectToolcount" };
                string retCode;
                string retMessage;

                SpParameters objSpParams = new SpParameters(RdbmsType.SqlServer);
                objSpParams.Add("@Action", DbType.String, objscholasticMasterBO.Action, ParameterDirection.Input);
                objSpParams.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                // This procedure also takes @SchoolId, which the semi-tool procedures do not.
                objSpParams.Add("@SchoolId", DbType.Int32, objscholasticMasterBO.SchoolId, ParameterDirection.Input);
                objSpParams.Add("@Session", DbType.String, objscholasticMasterBO.Session, ParameterDirection.Input);
                objSpParams.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                objSpParams.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                // ExamId is sent as Int64, while class, section and branch are sent as Int32.
                objSpParams.Add("@ExamId", DbType.Int64, objscholasticMasterBO.ExamId, ParameterDirection.Input);
                objSpParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCE.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.CompilelistForReportcard", objDS, TableNames, objSpParams);
                retCode = Convert.ToString(objSpParams.GetOutputParamValue("@Rcode"));
                retMessage = Convert.ToString(objSpParams.GetOutputParamValue("@Rmessage"));

                // Locals, not the class properties of the same names; only these lists reach the
                // response.
                List<CompileListMarksList> objCompileListMarksList = new List<CompileListMarksList>();
                List<CompileToollist> objCompileToollist = new List<CompileToollist>();
                List<CompilesubjectToolcount> objCompilesubjectToolcount = new List<CompilesubjectToolcount>();

                // Everything else depends on table 0. If it has no rows, tables 1 and 2 are not
                // read and the method returns code "0" with "Returning value is null" through the
                // else branch at the end, not "Record not found".
                if (objDS.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in objDS.Tables[0].Rows)
                    {
                        // Nearly every field is read as a string, so DBNull becomes "" instead of
                        // throwing. assignedSubjects is the exception: it is read with
                        // Convert.ToInt32 and throws on DBNull. Student and subject keys come from
                        // the StudentMasterId and SubjectMasterID columns.
                        objCompileListMarksList.Add(new CompileListMarksList
                        {
                            StudentId = Convert.ToString(row["StudentMasterId"]),
                            assignedSubjects = Convert.ToInt32(row["assignedSubjects"]),
                            StudentName = Convert.ToString(row["StudentName"]),
                            AdmissionNumber = Convert.ToString(row["AdmissionNumber"]),
                            FatherName = Convert.ToString(row["FatherName"]),
                            MotherName = Convert.ToString(row["MotherName"]),
                            RollNo = Convert.ToString(row["RollNo"]),
                            ClassId = Convert.ToString(row["ClassId"]),
                            ClassName = Convert.ToString(row["ClassName"]),
                            SectionId = Convert.ToString(row["SectionId"]),
                            SectionName = Convert.ToString(row["SectionName"]),
                            DOB = Convert.ToString(row["DOB"]),
                            Gender = Convert.ToString(row["Gender"]),
                            SubjectId = Convert.ToString(row["SubjectMasterID"]),
                            SubjectName = Convert.ToString(row["SubjectName"]),
                            ExamId = Convert.ToString(row["ExamId"]),
                            ExamName = Convert.ToString(row["ExamName"]),
                            ExamToolId = Convert.ToString(row["ExamToolId"]),
                            ExamToolName = Convert.ToString(row["ExamToolName"]),
                            AssignExamToolId = Convert.ToString(row["AssignExamToolId"]),
                              MarksObtain = Convert.ToString(row["MarksObtain"]),
                            AssignedMaximumMarks = Convert.ToString(row["AssignedMaxMarks"])                          

                        });
                    }

                    // Tool assignments with their maximum marks. They are read only when table 0
                    // had rows, because this check sits inside that branch.
                    if (objDS.Tables[1].Rows.Count > 0)

                    {
                        foreach (DataRow row in objDS.Tables[1].Rows)
                        {
                            // AssignedMaximumMarks comes from the AssignedMaxMarks column, the
                            // same source the student rows use, so totals can be checked against
                            // either list.
                            objCompileToollist.Add(new CompileToollist
                            {
                                ClassId = Convert.ToString(row["ClassId"]),
                                SubjectName = Convert.ToString(row["SubjectName"]),
                                SubjectId = Convert.ToString(row["SubjectId"]),
                                ExamName = Convert.ToString(row["ExamName"]),
                                ExamId = Convert.ToString(row["ExamId"]),
                                ExamToolName = Convert.ToString(row["ExamToolName"]),
                                ExamToolId = Convert.ToString(row["ExamToolId"]),
                                AssignExamToolId = Convert.ToString(row["AssignExamToolId"]),
                                AssignedMaximumMarks = Convert.ToString(row["AssignedMaxMarks"])
                            });
                        }
                    }

                    // Subject and tool rows without marks or maximums, also read only when table 0
                    // had rows.
                    if (objDS.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow row in objDS.Tables[2].Rows)
                        {
                            objCompilesubjectToolcount.Add(new CompilesubjectToolcount
                            {
                                ClassId = Convert.ToString(row["ClassId"]),
                                SubjectName = Convert.ToString(row["SubjectName"]),
                                SubjectId = Convert.ToString(row["SubjectId"]),
                                ExamName = Convert.ToString(row["ExamName"]),
                                ExamId = Convert.ToString(row["ExamId"]),
                                ExamToolName = Convert.ToString(row["ExamToolName"]),
                                ExamToolId = Convert.ToString(row["ExamToolId"])
                               
                            });

                        }

                    }

                    // A single-element wrapper holding the three compiled lists; the semi-tool
                    // fields are left unset.
                    List<scholasticMasterBO> oscholasticMasterBO = new List<scholasticMasterBO>();
                    oscholasticMasterBO.Add(new scholasticMasterBO
                    {

                        CompileListMarksList = objCompileListMarksList,
                        CompileToollist = objCompileToollist,
                        CompilesubjectToolcount = objCompilesubjectToolcount

                    });
                    objResult = new ResponsescholasticMasterBO();
                    objResult.responseObject = oscholasticMasterBO;

                    // Tests the number of tables, not rows. Because this runs only after table 0
                    // had rows, this branch is taken whenever the procedure returned a result, so
                    // "Record not found" is not reached from here.
                    if (objDS.Tables.Count > 0)
                    {

                        objResult.responseCode = "1";
                        objResult.responseMessage = "Show Record";
                        // Sums rows across all three tables. For example, 300 mark rows, 25 tool
                        // rows and 25 subject-tool rows give 350.
                        objResult.RecordCount = (objDS.Tables[0].Rows.Count) + (objDS.Tables[1].Rows.Count) + (objDS.Tables[2].Rows.Count) ;
                    }
                    else
                    {
                        objResult.responseCode = "0";
                        objResult.responseMessage = "Record not found";
                        objResult.RecordCount = 0;
                    }
                }
                else
                {
                    // Reached when table 0 had no rows: code "0", message "Returning value is
                    // null" and a null payload.
                    objResult = new ResponsescholasticMasterBO();
                    objResult.responseCode = "0";
                    objResult.responseMessage = "Returning value is null";
                    objResult.responseObject = null;
                    return objResult;
                }
            }
            catch (Exception ex)
            {
                // Errors such as a missing column, a DBNull in assignedSubjects or a database
                // failure become a code "0" response carrying the exception message.
                objResult = new ResponsescholasticMasterBO();
                objResult.responseCode = "0";
                objResult.responseMessage = ex.Message;
                objResult.responseObject = null;
                return objResult;
            }
            return objResult;

        }

    }
}
