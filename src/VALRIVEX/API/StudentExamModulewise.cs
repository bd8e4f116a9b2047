/*
 * Supports checking of module exams: one method lists the students to check for a module, one
 * saves checker marks and comments for many answers in a single call through a table-valued
 * parameter, and one finalizes a student's module checking. Each method reads the connection
 * string from the application settings, runs one stored procedure, reads the @Rcode and @Rmessage
 * outputs and returns them in a ResponseStudentExamModulewise. Only the listing method fills
 * responseObject; exceptions are caught and returned as code "0" with the exception message.
 */
using BusinessLayer.VALRIVEX.BO;
using dal;
using System;
using System.Collections;
using System.Data;
using System.Web;
using BusinessLayer.CommonClass;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.API
{
    public class StudentExamModulewise : Common
    {
        private static StudentExamModulewise studentexammodulewise;
        /// <summary>
        /// Creates the shared instance on first access and returns it on every later access.
        /// </summary>
        public static StudentExamModulewise _getInstance
        {
            get
            {

                if (studentexammodulewise == null)
                {
                    studentexammodulewise = new StudentExamModulewise();
                }
                return studentexammodulewise;
            }
        }
        private List<BO.StudentExamModulewise> objStudentExamModulewiseDetailList { get; set; }
        /// <summary>
        /// Lists the students for one module; each row becomes a BO.StudentExamModulewise with ID,
        /// name, class, section, enrollment number and roll number.
        /// </summary>
        public ResponseStudentExamModulewise GetStudentListExamModuleWiseForChecking(RequestStudentExamModulewise objRequestStudentExamModulewise)
        {
            try
            {
                Hashtable settings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExecutor = new CommandExecutor((string)settings["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                string[] tablename = { "ModuleMaster" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);

                spParameters.Add("@ModuleId", DbType.Int32, objRequestStudentExamModulewise.ModuleId, ParameterDirection.Input);      
                
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetStudentListExamModuleWiseForChecking", dsUser, tablename, spParameters);
                string responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));

                List<BO.StudentExamModulewise> objStudentExamModulewiseDetailList = new List<BO.StudentExamModulewise>();
                if (dsUser != null)
                {
                    // Mapping happens only when exactly one result table is returned; otherwise
                    // the list is empty and RecordCount is 0.
                    if (dsUser.Tables.Count == 1)
                    {

                        foreach (DataRow dr in dsUser.Tables[0].Rows)
                        {
                            // StudentId is read from the StudentMasterId column and must not be
                            // NULL, since Convert.ToInt32 throws on DBNull; text columns, RollNo
                            // included, become empty strings when NULL.
                            BO.StudentExamModulewise objStudentExamModulewise = new BO.StudentExamModulewise()
                            {
                                StudentId = Convert.ToInt32(dr["StudentMasterId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                Section = Convert.ToString(dr["Section"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                RollNo = Convert.ToString(dr["RollNo"])
                            };

                            objStudentExamModulewiseDetailList.Add(objStudentExamModulewise);
                        }
                    }

                }

                // RecordCount equals the number of mapped rows.
                ResponseStudentExamModulewise objresponse = new ResponseStudentExamModulewise()
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objStudentExamModulewiseDetailList,
                    RecordCount = objStudentExamModulewiseDetailList.Count
                };

                return objresponse;
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
                ResponseStudentExamModulewise objresponse = new ResponseStudentExamModulewise()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null                   
                };
                return objresponse;
            }
        }
        /// <summary>
        /// Marks checking as finished for one student and module, sending who did it and from which
        /// IP address; no rows are returned, so responseObject is null on every path.
        /// </summary>
        public ResponseStudentExamModulewise FinalizeModuleChecking(RequestStudentExamModulewise objRequestStudentExamModulewise)
        {
            // Starts null but is assigned on both the success path and inside the catch, so the
            // method does not return null.
            ResponseStudentExamModulewise responseExam=null;
            try
            {
                Hashtable settings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExecutor = new CommandExecutor((string)settings["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                string[] tablename = { "ModuleCheckingFinalize" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@StudentId", DbType.Int32, objRequestStudentExamModulewise.StudentId, ParameterDirection.Input);
                spParameters.Add("@ModuleId", DbType.String, objRequestStudentExamModulewise.ModuleId, ParameterDirection.Input);               
                spParameters.Add("@InsertedUserID", DbType.String, objRequestStudentExamModulewise.InsertedUserID, ParameterDirection.Input);
                // The caller's IP address comes from CommonMethods.GetIPAddress and is passed as
                // @IPAddress next to the inserting user's ID.
                spParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);


                // Runs the procedure without reading a result set; the outcome is only the two
                // output values read next.
                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SP_FinalizeModuleChecking", spParameters);
                string responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                responseExam = new ResponseStudentExamModulewise();
                responseExam.responseCode = responseCode;
                responseExam.responseMessage = responseMessage;
                responseExam.responseObject = null;
                

            }
            catch (Exception ex)
            {

                // Failure response: code "0", the exception message and a null object.
                responseExam = new ResponseStudentExamModulewise();
                responseExam.responseCode = "0";
                responseExam.responseMessage = ex.Message;
                responseExam.responseObject = null;
                return responseExam;
            }
            return responseExam;
        }

        /// <summary>
        /// Saves checker marks, comments and answers for many questions in one round trip by
        /// packing lstExcel into a DataTable sent as a structured (table-valued) parameter.
        /// </summary>
        public ResponseStudentExamModulewise CheckModuleQuestion(RequestStudentExamModulewise objRequestStudentExamModulewise)
        {
            ResponseStudentExamModulewise responseExam = null;
            try
            {
                Hashtable settings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExecutor = new CommandExecutor((string)settings["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                string[] tablename = { "Question" };
                // Columns added by name only are of type string, so values are stored in string
                // form; SQL Server matches a table-valued parameter's columns by position, so this
                // order (QuestionId, QuestionMark, StudentId, CheckerComment, CheckerAnswer) must
                // match the table type the procedure expects.
                DataTable dtExcelQuestion = new DataTable();
                dtExcelQuestion.Columns.Add("QuestionId");
                dtExcelQuestion.Columns.Add("QuestionMark");
                dtExcelQuestion.Columns.Add("StudentId");
                dtExcelQuestion.Columns.Add("CheckerComment");
                dtExcelQuestion.Columns.Add("CheckerAnswer");
                // One row per ExcelCheckModule item; an empty lstExcel sends an empty table, and a
                // null lstExcel throws here and ends in the catch block.
                foreach (ExcelCheckModule obj in objRequestStudentExamModulewise.lstExcel)
                {
                    dtExcelQuestion.Rows.Add(obj.QuestionId, obj.QuestionMark, obj.StudentId, obj.CheckerComment, obj.CheckerAnswer);
                }
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                // AddSQL is needed because Structured is an SqlDbType member with no DbType
                // counterpart.
                spParameters.AddSQL("@lstExcel", SqlDbType.Structured, dtExcelQuestion, ParameterDirection.Input);               
                spParameters.Add("@InsertedUserID", DbType.String, objRequestStudentExamModulewise.InsertedUserID, ParameterDirection.Input);
                spParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);


                // The procedure reports only through its output parameters; no rows are read.
                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SP_CheckQuestionModuleStudentwise", spParameters);
                string responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                responseExam = new ResponseStudentExamModulewise();
                responseExam.responseCode = responseCode;
                responseExam.responseMessage = responseMessage;
                responseExam.responseObject = null;


            }
            catch (Exception ex)
            {

                // Failure response: code "0", the exception message and a null object.
                responseExam = new ResponseStudentExamModulewise();
                responseExam.responseCode = "0";
                responseExam.responseMessage = ex.Message;
                responseExam.responseObject = null;
                return responseExam;
            }
            return responseExam;
        }
    }
}
