/*
 * Runs the report card's scholastic-marks stored procedures on SQL Server and turns their results
 * into ResponsescholasticMasterBO replies. Each method reads the connection string from the
 * "Setting" hashtable in HttpContext application state, builds SpParameters that include the
 * @Rcode and @Rmessage outputs, and runs the procedure through CommandExecutor. The three read
 * methods map result tables, by position, into lists of row objects and wrap those lists in a
 * single scholasticMasterBO placed in responseObject. The two save methods pack the submitted
 * marks into a DataTable sent as a table-valued parameter and hand back the procedure's output
 * code and message. _getInstance lazily creates one stored instance and returns it on every later
 * read, and every method turns an exception into responseCode "0" with the exception's message
 * instead of throwing.
 */
using BusinessLayer.CommonClass;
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
        /// One instance is shared by every caller.
        /// </summary>
        private static scholasticMaster objectscholasticMaster;

        /// <summary>
        /// Returns the stored instance, creating it on the first read; no request data is kept
        /// here, but the list properties below live on this one object.
        /// </summary>
        public static scholasticMaster _getInstance
        {
            get
            {
                // Only the first read finds the field null and constructs the object; every later
                // read skips straight to the return and gets that same object back.
                if (objectscholasticMaster == null)
                {
                    objectscholasticMaster = new scholasticMaster();
                }
                return objectscholasticMaster;
            }
        }

        /// <summary>
        /// GetScholasticStudentWithMarks, GetFinalReportCardReport and GetAwardList each declare a
        /// local list with this same name, so they fill and return their own list and leave this
        /// property as it is.
        /// </summary>
        public List<ScholasticStudentsMarksList> objScholasticStudentsMarksList { get; set; }
        public List<ScholasticAssignedToolsList> objScholasticAssignedToolsList { get; set; }
        /// <summary>
        /// Fetches the marks of one class, section, subject, test code and term from
        /// ReportCard.GetScholasticStudentWithMarksCommon and maps each row of the first result
        /// table to a ScholasticStudentsMarksList. The list is wrapped in one scholasticMasterBO
        /// inside responseObject. responseCode is "1" with RecordCount set to the row count when
        /// rows come back, and "0" otherwise; any exception becomes code "0" carrying the exception
        /// message.
        /// </summary>
        public ResponsescholasticMasterBO GetScholasticStudentWithMarks(scholasticMasterBO objscholasticMasterBO)
        {
            // Every path below assigns a new response object before returning, so callers always
            // get a non-null reply.
            ResponsescholasticMasterBO objresponse = null;
            try
            {
                Hashtable htParam = new Hashtable();
                // The connection string is looked up on each call from the "Setting" hashtable in
                // application state; if HttpContext.Current is null (no request in progress) or
                // the key is missing, the resulting exception is caught below and reported as code
                // "0".
                CommandExecutor objCommandExecutor = new CommandExecutor
                    ((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsrpt = new DataSet();
                // The single name is given for the returned result set, but the mapping below
                // reads it by position as Tables[0].
                string[] lstTable = new string[] { "StudentList" };
                SpParameters spPrm = new SpParameters(RdbmsType.SqlServer);
                // The ids and the test code are sent as 32-bit integers and the term as text,
                // taken from the request object as they are, with no checks in this method.
                spPrm.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                spPrm.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                spPrm.Add("@SubjectId", DbType.Int32, objscholasticMasterBO.SubjectId, ParameterDirection.Input);
                spPrm.Add("@CommonMasterValueCode", DbType.Int32, objscholasticMasterBO.CommonMasterValueCode, ParameterDirection.Input);
                spPrm.Add("@TermName", DbType.String, objscholasticMasterBO.TermName, ParameterDirection.Input);
                // @Rcode and @Rmessage are registered as outputs so their values can be read back
                // through GetOutputParamValue once the procedure has run; the values given here
                // are only starting values.
                spPrm.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spPrm.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // ExecuteDataSet fills dsrpt with the procedure's result sets; a database or
                // connection error thrown from here goes to the catch block.
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetScholasticStudentWithMarksCommon", dsrpt, lstTable, spPrm);
                string Rcode = Convert.ToString(spPrm.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spPrm.GetOutputParamValue("@Rmessage"));
                // This local list, not the instance property of the same name, is what ends up in
                // the response.
                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList = new List<ScholasticStudentsMarksList>();


                if (dsrpt != null)
                {
                    // If the procedure returned no result set at all, Tables[0] throws
                    // IndexOutOfRangeException, which the catch block turns into code "0" with
                    // that message.
                    if (dsrpt.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow Row in dsrpt.Tables[0].Rows)
                        {
                            // The six id and code fields use Convert.ToInt32, which throws on a
                            // DBNull column value and fails the whole call with code "0"; the text
                            // fields use Convert.ToString, which turns DBNull into an empty
                            // string. SubjectId is read from the SubjectMasterID column and
                            // TestType from CommonMasterValueName, and marks stay as text. A
                            // column missing from the result set throws ArgumentException.
                            objScholasticStudentsMarksList.Add(new ScholasticStudentsMarksList
                            {
                                StudentId = Convert.ToInt32(Row["StudentId"]),
                                ClassId = Convert.ToInt32(Row["ClassId"]),
                                SectionId = Convert.ToInt32(Row["SectionId"]),
                                SubjectId = Convert.ToInt32(Row["SubjectMasterID"]),
                                CommonMasterCode = Convert.ToInt32(Row["CommonMasterCode"]),
                                CommonMasterValueCode = Convert.ToInt32(Row["CommonMasterValueCode"]),
                                SubjectName = Convert.ToString(Row["SubjectName"]),
                                StudentName = Convert.ToString(Row["StudentName"]),
                                FatherName = Convert.ToString(Row["FatherName"]),
                                AdmissionNumber = Convert.ToString(Row["AdmissionNumber"]),
                                RollNo = Convert.ToString(Row["RollNo"]),
                                MobileNo1 = Convert.ToString(Row["MobileNo1"]),
                                ImagePath = Convert.ToString(Row["ImagePath"]),
                                SectionName = Convert.ToString(Row["SectionName"]),
                                TestType = Convert.ToString(Row["CommonMasterValueName"]),
                                ClassName = Convert.ToString(Row["ClassName"]),
                                TermName = Convert.ToString(Row["TermName"]),
                                MaxMarks = Convert.ToString(Row["MaxMarks"]),
                                MarksObtain = Convert.ToString(Row["MarksObtain"]),
                                UploadDate = Convert.ToString(Row["UploadDate"]),
                                AssignedMaximumMarks = Convert.ToString(Row["AssignedMaximumMarks"]),
                            });

                        }
                    }

                    // The reply always holds exactly one scholasticMasterBO; when no rows came
                    // back its marks list is empty rather than null.
                    List<scholasticMasterBO> lstReportDetails = new List<scholasticMasterBO>();
                    lstReportDetails.Add(new scholasticMasterBO()
                    {
                        ScholasticStudentsMarksList = objScholasticStudentsMarksList,

                    });
                    objresponse = new ResponsescholasticMasterBO();
                    objresponse.responseObject = lstReportDetails;
                    // The code is decided by the number of rows, for example 30 mark rows give
                    // code "1" and RecordCount 30, while no rows give code "0".
                    if (dsrpt.Tables[0].Rows.Count > 0)
                    {
                        objresponse.responseCode = "1";
                        objresponse.responseMessage = "Show Record";
                        objresponse.RecordCount = dsrpt.Tables[0].Rows.Count;
                    }
                    else
                    {
                        // On this path responseObject still holds the wrapper with an empty list,
                        // so callers must check responseCode rather than responseObject to spot
                        // the empty case.
                        objresponse.responseCode = "0";
                        objresponse.responseMessage = "Record not found";
                        objresponse.RecordCount = 0;
                    }
                }
                else
                {
                    objresponse = new ResponsescholasticMasterBO();
                    objresponse.responseCode = "0";
                    objresponse.responseMessage = "Returning value is null";
                    objresponse.responseObject = null;
                    return objresponse;
                }
            }
            catch (Exception ex)
            {
                // Any exception from reading settings, running the procedure or converting a
                // column ends here; the message is passed back as responseMessage and no partial
                // list is returned.
                objresponse = new ResponsescholasticMasterBO();
                objresponse.responseCode = "0";
                objresponse.responseMessage = ex.Message;
                objresponse.responseObject = null;
                return objresponse;
            }
            return objresponse;
        }
        public ResponsescholasticMasterBO SaveScholasticStudentMarks(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO objresponse = null;
            try
            {
                // Columns added by name only are string columns, so every value below is stored as
                // text in this table; SQL Server maps a table-valued parameter by column position,
                // so this order has to match the table type the procedure expects.
                DataTable dtScholasticMarksList = new System.Data.DataTable();
                dtScholasticMarksList.Columns.Add("RowNo");
                dtScholasticMarksList.Columns.Add("StudentId");
                dtScholasticMarksList.Columns.Add("SubjectName");
                dtScholasticMarksList.Columns.Add("SubjectId");
                dtScholasticMarksList.Columns.Add("MaxMarks");
                dtScholasticMarksList.Columns.Add("MarksObtain");
                // RowNo numbers the entries from 1 in list order, for example three entries get 1,
                // 2 and 3.
                int rowCounter = 1;
                // A null ScholasticMarksList throws here and is reported as code "0"; an empty
                // list still sends a table with no rows to the procedure.
                foreach (ScholasticMarksList objScholasticMarksList in objscholasticMasterBO.ScholasticMarksList)
                {
                    // The values are given in the same order as the columns were added; swapping
                    // two of them would store them under the wrong column.
                    dtScholasticMarksList.Rows.Add(new object[] { rowCounter, objScholasticMarksList.StudentId, objScholasticMarksList.SubjectName
                                                                  ,objScholasticMarksList.SubjectId, objScholasticMarksList.MaxMarks, objScholasticMarksList.MarksObtain});
                    rowCounter = rowCounter + 1;
                }
                Hashtable htParam = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor
                    ((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsrpt = new DataSet();
                SpParameters spPrm = new SpParameters(RdbmsType.SqlServer);
                spPrm.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                spPrm.Add("@CreatedBy", DbType.Int32, objscholasticMasterBO.CreatedBy, ParameterDirection.Input);
                // In this method the test code and test type apply to every row of the batch, so
                // one call saves marks for a single test.
                spPrm.Add("@CommonMasterValueCode", DbType.Int32, objscholasticMasterBO.CommonMasterValueCode, ParameterDirection.Input);
                spPrm.Add("@TermName", DbType.String, objscholasticMasterBO.TermName, ParameterDirection.Input);
                spPrm.Add("@TestType", DbType.String, objscholasticMasterBO.TestType, ParameterDirection.Input);
                spPrm.Add("@IsDisplayOnApp", DbType.String, objscholasticMasterBO.IsDisplayOnApp, ParameterDirection.Input);
                // Structured marks the DataTable as a table-valued parameter, so all rows reach
                // the procedure in one call.
                spPrm.AddSQL("@ScholasticMarksList", SqlDbType.Structured, dtScholasticMarksList, ParameterDirection.Input);
                // The address returned by CommonMethods.GetIPAddress is stored with the saved
                // marks through @IpAddress.
                spPrm.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                spPrm.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spPrm.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // ExecuteDBQuery runs the procedure without reading any result set; the outcome is
                // known only through the two output parameters.
                objCommandExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.SaveScholasticStudentMarks", spPrm);
                string Rcode = Convert.ToString(spPrm.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spPrm.GetOutputParamValue("@Rmessage"));


                // On success the procedure's code and message are passed through unchanged, so
                // what counts as a saved batch is decided by the procedure, not here.
                objresponse = new ResponsescholasticMasterBO();
                objresponse.responseCode = Rcode;
                objresponse.responseMessage = Rmessage;
                objresponse.responseObject = null;
            }
            catch (Exception ex)
            {
                // An exception, for example a failed connection or a null marks list, replaces the
                // procedure's outcome with code "0" and the exception message.
                objresponse = new ResponsescholasticMasterBO();
                objresponse.responseCode = "0";
                objresponse.responseMessage = ex.Message;
                objresponse.responseObject = null;
                return objresponse;
            }
            return objresponse;
        }

        public ResponsescholasticMasterBO SaveScholasticStudentMarks1(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO objresponse = null;
            try
            {
                DataTable dtScholasticMarksList = new System.Data.DataTable();
                dtScholasticMarksList.Columns.Add("RowNo");
                dtScholasticMarksList.Columns.Add("StudentId");
                dtScholasticMarksList.Columns.Add("SubjectName");
                dtScholasticMarksList.Columns.Add("SubjectId");
                dtScholasticMarksList.Columns.Add("MaxMarks");
                dtScholasticMarksList.Columns.Add("MarksObtain");
                // The two extra columns are added after the six shared with
                // SaveScholasticStudentMarks, giving eight positional columns that must line up
                // with the table type ReportCard.SaveScholasticStudentMarks1 takes.
                dtScholasticMarksList.Columns.Add("TestType");
                dtScholasticMarksList.Columns.Add("CommonMasterValueCode");
                // RowNo again starts at 1 and rises by one per entry in list order.
                int rowCounter = 1;
                foreach (ScholasticMarksList objScholasticMarksList in objscholasticMasterBO.ScholasticMarksList)
                {
                    // Each row lists its eight values in column order, ending with the entry's own
                    // test type and test code.
                    dtScholasticMarksList.Rows.Add(new object[] {   rowCounter,
                                                                    objScholasticMarksList.StudentId,
                                                                    objScholasticMarksList.SubjectName,
                                                                    objScholasticMarksList.SubjectId,
                                                                    objScholasticMarksList.MaxMarks,
                                                                    objScholasticMarksList.MarksObtain,
                                                                    objScholasticMarksList.TestType,
                                                                    objScholasticMarksList.CommonMasterValueCode
                    });
                    rowCounter = rowCounter + 1;
                }
                Hashtable htParam = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor
                    ((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsrpt = new DataSet();
                SpParameters spPrm = new SpParameters(RdbmsType.SqlServer);
                // No batch-level @CommonMasterValueCode or @TestType is sent here, because those
                // values travel in each table row instead.
                spPrm.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                spPrm.Add("@CreatedBy", DbType.Int32, objscholasticMasterBO.CreatedBy, ParameterDirection.Input);
                spPrm.Add("@TermName", DbType.String, objscholasticMasterBO.TermName, ParameterDirection.Input);
                spPrm.Add("@IsDisplayOnApp", DbType.String, objscholasticMasterBO.IsDisplayOnApp, ParameterDirection.Input);
                // The eight-column DataTable is sent as the table-valued parameter in a single
                // call.
                spPrm.AddSQL("@ScholasticMarksList", SqlDbType.Structured, dtScholasticMarksList, ParameterDirection.Input);
                spPrm.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                spPrm.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spPrm.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Only the output parameters are read after this call; no result set is expected.
                objCommandExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.SaveScholasticStudentMarks1", spPrm);
                string Rcode = Convert.ToString(spPrm.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spPrm.GetOutputParamValue("@Rmessage"));


                // The procedure's code and message are returned as they are, with no list in
                // responseObject.
                objresponse = new ResponsescholasticMasterBO();
                objresponse.responseCode = Rcode;
                objresponse.responseMessage = Rmessage;
                objresponse.responseObject = null;
            }
            catch (Exception ex)
            {
                // Any exception becomes code "0" with the exception message, the same shape as the
                // other methods' failure replies.
                objresponse = new ResponsescholasticMasterBO();
                objresponse.responseCode = "0";
                objresponse.responseMessage = ex.Message;
                objresponse.responseObject = null;
                return objresponse;
            }
            return objresponse;
        }

        /// <summary>
        /// GetAwardList puts this property and objDisciplineMarksList straight into its reply, so
        /// whatever the stored instance holds at that moment is what callers see;
        /// GetFinalReportCardReport declares locals with these names and does not touch these
        /// properties.
        /// </summary>
        public List<StudentsMarksList> objStudentsMarksList { get; set; }
        public List<DisciplineMarksList> objDisciplineMarksList { get; set; }
        public List<GradeSubjectMarksList> objGradeSubjectMarksList { get; set; }
        public List<RemarksList> objRemarksList { get; set; }
        public List<SchoolMasterList> objSchoolMasterList { get; set; }
        /// <summary>
        /// Builds one student's final report card from ReportCard.GetFinalReportCardReport, which
        /// must return four result sets in this order: school details, scholastic marks,
        /// co-scholastic marks and discipline marks. Each table is mapped by position into its own
        /// list, and all four lists go into one scholasticMasterBO. RecordCount is the sum of the
        /// four row counts; any exception, including a missing table, gives code "0" and its
        /// message.
        /// </summary>
        public ResponsescholasticMasterBO GetFinalReportCardReport(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO objresponse = null;
            try
            {
                Hashtable htParam = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor
                    ((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsrpt = new DataSet();
                // The code reads Tables[0] to Tables[3] by position, so the meaning of each table
                // comes from the order in which the procedure returns them.
                string[] lstTable = new string[] { "SchoolMaster","ScholasticStudentList","CoscholasticStudentList","DisciplineStudentList" 
                };
                SpParameters spPrm = new SpParameters(RdbmsType.SqlServer);
                spPrm.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                spPrm.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                spPrm.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                spPrm.Add("@StudentId", DbType.Int32, objscholasticMasterBO.StudentId, ParameterDirection.Input);
                spPrm.Add("@TermName", DbType.String, objscholasticMasterBO.TermName, ParameterDirection.Input);
                spPrm.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spPrm.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetFinalReportCardReport", dsrpt, lstTable, spPrm);
                string Rcode = Convert.ToString(spPrm.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spPrm.GetOutputParamValue("@Rmessage"));
                // These four locals shadow the instance properties of the same names, so the reply
                // is built only from this call's results.
                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList = new List<ScholasticStudentsMarksList>();
                List<StudentsMarksList> objStudentsMarksList = new List<StudentsMarksList>();
                List<DisciplineMarksList> objDisciplineMarksList = new List<DisciplineMarksList>();
                List<SchoolMasterList> objSchoolMasterList = new List<SchoolMasterList>();

                if (dsrpt != null)
                {
                    // Every school column is read with Convert.ToString, so a DBNull value becomes
                    // an empty string and cannot fail the call; only a missing column throws. This
                    // mapping also reads Palace, Releasingdate and TeacherSignaturePath, which
                    // GetAwardList does not.
                    if (dsrpt.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow Row in dsrpt.Tables[0].Rows)
                        {
                            objSchoolMasterList.Add(new SchoolMasterList
                            {
                                BranchId = Convert.ToString(Row["BranchId"]),
                                BranchName = Convert.ToString(Row["BranchName"]),
                                BranchCode = Convert.ToString(Row["BranchCode"]),
                                MobileNo1 = Convert.ToString(Row["MobileNo1"]),
                                MobileNo2 = Convert.ToString(Row["MobileNo2"]),
                                LandlineNo = Convert.ToString(Row["LandlineNo"]),
                                Pincode = Convert.ToString(Row["Pincode"]),
                                AddressLine1 = Convert.ToString(Row["AddressLine1"]),
                                AddressLine2 = Convert.ToString(Row["AddressLine2"]),
                                AddressLine3 = Convert.ToString(Row["AddressLine3"]),
                                AddressLine4 = Convert.ToString(Row["AddressLine4"]),
                                SocityName = Convert.ToString(Row["SocityName"]),
                                AffilatedBy = Convert.ToString(Row["AffilatedBy"]),
                                AffiliationNo = Convert.ToString(Row["AffiliationNo"]),
                                SchoolCode = Convert.ToString(Row["SchoolCode"]),
                                EmailId = Convert.ToString(Row["EmailId"]),
                                WebsiteUrl = Convert.ToString(Row["WebsiteUrl"]),
                                BranchLogo = Convert.ToString(Row["BranchLogo"]),
                                Palace = Convert.ToString(Row["Palace"]),
                                Releasingdate = Convert.ToString(Row["Releasingdate"]),
                                TeacherSignaturePath=Convert.ToString(Row["TeacherSignaturePath"])
                            });
                        }
                    }
                    // Scholastic rows carry more detail than in GetScholasticStudentWithMarks,
                    // such as MotherName, DOB, physical data, term remarks, subject code and
                    // ranks, but no AssignedMaximumMarks. The six integer fields still throw on
                    // DBNull and end the call with code "0".
                    if (dsrpt.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow Row in dsrpt.Tables[1].Rows)
                        {
                            objScholasticStudentsMarksList.Add(new ScholasticStudentsMarksList
                            {
                                StudentId = Convert.ToInt32(Row["StudentId"]),
                                ClassId = Convert.ToInt32(Row["ClassId"]),
                                SectionId = Convert.ToInt32(Row["SectionId"]),
                                SubjectId = Convert.ToInt32(Row["SubjectMasterID"]),
                                CommonMasterCode = Convert.ToInt32(Row["CommonMasterCode"]),
                                CommonMasterValueCode = Convert.ToInt32(Row["CommonMasterValueCode"]),
                                SubjectName = Convert.ToString(Row["SubjectName"]),
                                StudentName = Convert.ToString(Row["StudentName"]),
                                FatherName = Convert.ToString(Row["FatherName"]),
                                MotherName = Convert.ToString(Row["MotherName"]),
                                AdmissionNumber = Convert.ToString(Row["AdmissionNumber"]),
                                RollNo = Convert.ToString(Row["RollNo"]),
                                MobileNo1 = Convert.ToString(Row["MobileNo1"]),
                                ImagePath = Convert.ToString(Row["ImagePath"]),
                                SectionName = Convert.ToString(Row["SectionName"]),
                                TestType = Convert.ToString(Row["CommonMasterValueName"]),
                                ClassName = Convert.ToString(Row["ClassName"]),
                                TermName = Convert.ToString(Row["TermName"]),
                                MaxMarks = Convert.ToString(Row["MaxMarks"]),
                                MarksObtain = Convert.ToString(Row["MarksObtain"]),
                                UploadDate = Convert.ToString(Row["UploadDate"]),
                                AadharNumber = Convert.ToString(Row["AadharNumber"]),
                                DOB = Convert.ToString(Row["DOB"]),
                                BloodGroup = Convert.ToString(Row["BloodGroup"]),
                                Height = Convert.ToString(Row["Height"]),
                                Weight = Convert.ToString(Row["Weight"]),
                                RemarksTerm1 = Convert.ToString(Row["RemarksTerm1"]),
                                CBSESubjectCode = Convert.ToString(Row["CBSESubjectCode"]),
                                Additional = Convert.ToString(Row["Additional"]),
                                SectionRank = Convert.ToString(Row["SectionRank"]),
                                ClassRank = Convert.ToString(Row["ClassRank"]),
                            });
                        }
                    }
                    // The third table holds co-scholastic grades: rows have a single Marks value,
                    // no subject columns, and CommonMasterValueName is kept under its own name
                    // rather than as TestType.
                    if (dsrpt.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow Row in dsrpt.Tables[2].Rows)
                        {
                            objStudentsMarksList.Add(new StudentsMarksList
                            {
                                StudentId = Convert.ToInt32(Row["StudentId"]),
                                ClassId = Convert.ToInt32(Row["ClassId"]),
                                SectionId = Convert.ToInt32(Row["SectionId"]),
                                CommonMasterCode = Convert.ToInt32(Row["CommonMasterCode"]),
                                CommonMasterValueCode = Convert.ToInt32(Row["CommonMasterValueCode"]),
                                StudentName = Convert.ToString(Row["StudentName"]),
                                FatherName = Convert.ToString(Row["FatherName"]),
                                AdmissionNumber = Convert.ToString(Row["AdmissionNumber"]),
                                RollNo = Convert.ToString(Row["RollNo"]),
                                MobileNo1 = Convert.ToString(Row["MobileNo1"]),
                                ImagePath = Convert.ToString(Row["ImagePath"]),
                                SectionName = Convert.ToString(Row["SectionName"]),
                                CommonMasterValueName = Convert.ToString(Row["CommonMasterValueName"]),
                                ClassName = Convert.ToString(Row["ClassName"]),
                                TermName = Convert.ToString(Row["TermName"]),
                                Marks = Convert.ToString(Row["Marks"]),
                                UploadDate = Convert.ToString(Row["UploadDate"]),
                            });
                        }
                    }

                    // Discipline rows use the same column set as the co-scholastic rows and are
                    // mapped the same way into DisciplineMarksList.
                    if (dsrpt.Tables[3].Rows.Count > 0)
                    {
                        foreach (DataRow Row in dsrpt.Tables[3].Rows)
                        {
                            objDisciplineMarksList.Add(new DisciplineMarksList
                            {
                                StudentId = Convert.ToInt32(Row["StudentId"]),
                                ClassId = Convert.ToInt32(Row["ClassId"]),
                                SectionId = Convert.ToInt32(Row["SectionId"]),
                                CommonMasterCode = Convert.ToInt32(Row["CommonMasterCode"]),
                                CommonMasterValueCode = Convert.ToInt32(Row["CommonMasterValueCode"]),
                                StudentName = Convert.ToString(Row["StudentName"]),
                                FatherName = Convert.ToString(Row["FatherName"]),
                                AdmissionNumber = Convert.ToString(Row["AdmissionNumber"]),
                                RollNo = Convert.ToString(Row["RollNo"]),
                                MobileNo1 = Convert.ToString(Row["MobileNo1"]),
                                ImagePath = Convert.ToString(Row["ImagePath"]),
                                SectionName = Convert.ToString(Row["SectionName"]),
                                CommonMasterValueName = Convert.ToString(Row["CommonMasterValueName"]),
                                ClassName = Convert.ToString(Row["ClassName"]),
                                TermName = Convert.ToString(Row["TermName"]),
                                Marks = Convert.ToString(Row["Marks"]),
                                UploadDate = Convert.ToString(Row["UploadDate"]),
                            });
                        }
                    }
                    // A table with no rows leaves its list empty, never null, so the one wrapper
                    // object always has all four lists set.
                    List<scholasticMasterBO> lstReportDetails = new List<scholasticMasterBO>();
                    lstReportDetails.Add(new scholasticMasterBO()
                    {
                        ScholasticStudentsMarksList = objScholasticStudentsMarksList,
                        SchoolMasterList = objSchoolMasterList,
                        StudentsMarksList = objStudentsMarksList,
                        DisciplineMarksList = objDisciplineMarksList,
                    });
                    objresponse = new ResponsescholasticMasterBO();
                    objresponse.responseObject = lstReportDetails;
                    // All four tables have already been read above, so this check is true whenever
                    // execution gets here; code "1" is returned even if every table is empty. For
                    // example 1 school row, 8 scholastic, 5 co-scholastic and 3 discipline rows
                    // give RecordCount 17.
                    if (dsrpt.Tables.Count > 0)
                    {
                        objresponse.responseCode = "1";
                        objresponse.responseMessage = "Show Record";
                        objresponse.RecordCount = dsrpt.Tables[0].Rows.Count + dsrpt.Tables[1].Rows.Count + dsrpt.Tables[2].Rows.Count + dsrpt.Tables[3].Rows.Count;
                    }
                    else
                    {
                        objresponse.responseCode = "0";
                        objresponse.responseMessage = "Record not found";
                        objresponse.RecordCount = 0;
                    }
                }
                else
                {
                    objresponse = new ResponsescholasticMasterBO();
                    objresponse.responseCode = "0";
                    objresponse.responseMessage = "Returning value is null";
                    objresponse.responseObject = null;
                    return objresponse;
                }
            }
            catch (Exception ex)
            {
                // An exception at any step, such as fewer than four result sets or a null integer
                // column, yields code "0" with the exception message and no lists.
                objresponse = new ResponsescholasticMasterBO();
                objresponse.responseCode = "0";
                objresponse.responseMessage = ex.Message;
                objresponse.responseObject = null;
                return objresponse;
            }
            return objresponse;
        }
        /// <summary>
        /// Fetches an award list for one branch, class, section, subject and term from
        /// ReportCard.GetAwardList, which must return school details first and scholastic marks
        /// second. Both tables are mapped by position into lists and returned in one
        /// scholasticMasterBO, with RecordCount as the sum of the two row counts. Any exception
        /// gives code "0" with its message.
        /// </summary>
        public ResponsescholasticMasterBO GetAwardList(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO objresponse = null;
            try
            {
                Hashtable htParam = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor
                    ((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsrpt = new DataSet();
                // Only two result sets are expected; the code reads Tables[0] and Tables[1] by
                // position.
                string[] lstTable = new string[] { "SchoolMaster", "ScholasticStudentList"

                };
                SpParameters spPrm = new SpParameters(RdbmsType.SqlServer);
                spPrm.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                spPrm.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                spPrm.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                // Unlike GetFinalReportCardReport, this call filters by subject and not by
                // student.
                spPrm.Add("@SubjectId", DbType.Int32, objscholasticMasterBO.SubjectId, ParameterDirection.Input);
                spPrm.Add("@TermName", DbType.String, objscholasticMasterBO.TermName, ParameterDirection.Input);
                spPrm.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spPrm.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetAwardList", dsrpt, lstTable, spPrm);
                string Rcode = Convert.ToString(spPrm.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spPrm.GetOutputParamValue("@Rmessage"));
                // Only these two lists are built in this method; the other two lists in the
                // response stay null.
                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList = new List<ScholasticStudentsMarksList>();
                List<SchoolMasterList> objSchoolMasterList = new List<SchoolMasterList>();


                if (dsrpt != null)
                {
                    
                    // School columns are all read as text, so DBNull becomes an empty string; this
                    // mapping stops at BranchLogo and reads fewer columns than
                    // GetFinalReportCardReport.
                    if (dsrpt.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow Row in dsrpt.Tables[0].Rows)
                        {
                            objSchoolMasterList.Add(new SchoolMasterList
                            {
                                BranchId = Convert.ToString(Row["BranchId"]),
                                BranchName = Convert.ToString(Row["BranchName"]),
                                BranchCode = Convert.ToString(Row["BranchCode"]),
                                MobileNo1 = Convert.ToString(Row["MobileNo1"]),
                                MobileNo2 = Convert.ToString(Row["MobileNo2"]),
                                LandlineNo = Convert.ToString(Row["LandlineNo"]),
                                Pincode = Convert.ToString(Row["Pincode"]),
                                AddressLine1 = Convert.ToString(Row["AddressLine1"]),
                                AddressLine2 = Convert.ToString(Row["AddressLine2"]),
                                AddressLine3 = Convert.ToString(Row["AddressLine3"]),
                                AddressLine4 = Convert.ToString(Row["AddressLine4"]),
                                SocityName = Convert.ToString(Row["SocityName"]),
                                AffilatedBy = Convert.ToString(Row["AffilatedBy"]),
                                AffiliationNo = Convert.ToString(Row["AffiliationNo"]),
                                SchoolCode = Convert.ToString(Row["SchoolCode"]),
                                EmailId = Convert.ToString(Row["EmailId"]),
                                WebsiteUrl = Convert.ToString(Row["WebsiteUrl"]),
                                BranchLogo = Convert.ToString(Row["BranchLogo"])
                            });
                        }
                    }
                    // Mark rows use the same columns as GetScholasticStudentWithMarks apart from
                    // AssignedMaximumMarks; a DBNull in any of the six integer columns throws and
                    // ends the call with code "0".
                    if (dsrpt.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow Row in dsrpt.Tables[1].Rows)
                        {
                            objScholasticStudentsMarksList.Add(new ScholasticStudentsMarksList
                            {
                                StudentId = Convert.ToInt32(Row["StudentId"]),
                                ClassId = Convert.ToInt32(Row["ClassId"]),
                                SectionId = Convert.ToInt32(Row["SectionId"]),
                                SubjectId = Convert.ToInt32(Row["SubjectMasterID"]),
                                CommonMasterCode = Convert.ToInt32(Row["CommonMasterCode"]),
                                CommonMasterValueCode = Convert.ToInt32(Row["CommonMasterValueCode"]),
                                SubjectName = Convert.ToString(Row["SubjectName"]),
                                StudentName = Convert.ToString(Row["StudentName"]),
                                FatherName = Convert.ToString(Row["FatherName"]),
                                AdmissionNumber = Convert.ToString(Row["AdmissionNumber"]),
                                RollNo = Convert.ToString(Row["RollNo"]),
                                MobileNo1 = Convert.ToString(Row["MobileNo1"]),
                                ImagePath = Convert.ToString(Row["ImagePath"]),
                                SectionName = Convert.ToString(Row["SectionName"]),
                                TestType = Convert.ToString(Row["CommonMasterValueName"]),
                                ClassName = Convert.ToString(Row["ClassName"]),
                                TermName = Convert.ToString(Row["TermName"]),
                                MaxMarks = Convert.ToString(Row["MaxMarks"]),
                                MarksObtain = Convert.ToString(Row["MarksObtain"]),
                                UploadDate = Convert.ToString(Row["UploadDate"])
                            }); 
                        }
                    }
                    
                    
                    
                    // The last two assignments read the instance properties, not locals, because
                    // this method declares only the first two lists.
                    List<scholasticMasterBO> lstReportDetails = new List<scholasticMasterBO>();
                    lstReportDetails.Add(new scholasticMasterBO()
                    {
                        ScholasticStudentsMarksList = objScholasticStudentsMarksList,
                        SchoolMasterList = objSchoolMasterList,

                        StudentsMarksList = objStudentsMarksList,
                        DisciplineMarksList = objDisciplineMarksList,
                                            });
                    objresponse = new ResponsescholasticMasterBO();
                    objresponse.responseObject = lstReportDetails;
                    // Both tables have been indexed above, so this check holds whenever execution
                    // reaches it; code "1" is returned even with no rows. For example 1 school row
                    // and 30 mark rows give RecordCount 31.
                    if (dsrpt.Tables.Count > 0)
                    {
                        objresponse.responseCode = "1";
                        objresponse.responseMessage = "Show Record";
                        objresponse.RecordCount = dsrpt.Tables[0].Rows.Count + dsrpt.Tables[1].Rows.Count;
                    }
                    else
                    {
                        objresponse.responseCode = "0";
                        objresponse.responseMessage = "Record not found";
                        objresponse.RecordCount = 0;
                    }
                }
                else
                {
                    objresponse = new ResponsescholasticMasterBO();
                    objresponse.responseCode = "0";
                    objresponse.responseMessage = "Returning value is null";
                    objresponse.responseObject = null;
                    return objresponse;
                }
            }
            catch (Exception ex)
            {
                // A missing result set, a missing column or a null integer value lands here and is
                // returned as code "0" with the exception message.
                objresponse = new ResponsescholasticMasterBO();
                objresponse.responseCode = "0";
                objresponse.responseMessage = ex.Message;
                objresponse.responseObject = null;
                return objresponse;
            }
            return objresponse;
        }
    }
}
