/*
 * Serves teacher-facing mark lists for an exam or a module by running a SQL Server stored
 * procedure and turning each returned row into a BO.ExamMarksResult with total marks, scored marks
 * and student details. Both public methods take the same path: read the connection string from the
 * application settings, add one input ID and the @Rcode and @Rmessage outputs, run the procedure,
 * then pack the outputs and the mapped rows into a ResponseExamMarksResult. Exceptions are not
 * rethrown but come back as code "0" with the exception message.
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
    public class ExamMarksResult : Common
    {
        /// <summary>
        /// Backing field for the instance handed out by _getInstance; it stays null until the first
        /// access.
        /// </summary>
        private static ExamMarksResult exammarksresult;
        /// <summary>
        /// Creates the instance on first access and returns that same object on every later access,
        /// so all callers share one ExamMarksResult.
        /// </summary>
        public static ExamMarksResult _getInstance
        {
            get
            {

                if (exammarksresult == null)
                {
                    exammarksresult = new ExamMarksResult();
                }
                return exammarksresult;
            }
        }
        private List<BO.ExamMarksResult> objExamMarksResultList { get; set; }
        /// <summary>
        /// Lists each student's marks for one exam by ExamID; the procedure's code and message pass
        /// through unchanged, so callers must check responseCode before trusting the list.
        /// </summary>
        public ResponseExamMarksResult GetExamwiseResultForTeacher(RequestExamMarksResult objRequestExamMarksResult)
        {
            try
            {
                // Relies on HttpContext.Current, so it only works inside an ASP.NET request;
                // outside one, the null context throws and the catch block turns that into a code
                // "0" response.
                Hashtable settings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExecutor = new CommandExecutor((string)settings["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                // Passed to ExecuteDataSet with the DataSet; rows are read below through
                // Tables[0], not by this name.
                string[] tablename = { "ModuleMaster" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);

                spParameters.Add("@ExamID", DbType.Int32, objRequestExamMarksResult.ExamID, ParameterDirection.Input);     
                        
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_ExamwiseResultForTeacher", dsUser, tablename, spParameters);
                // Output values are read only after the procedure has run; Convert.ToString turns
                // a null into an empty string rather than null.
                string responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));

                List<BO.ExamMarksResult> objExamMarksResultList = new List<BO.ExamMarksResult>();
                if (dsUser != null)
                {
                    // Rows are mapped only when exactly one result table comes back; with zero or
                    // several tables the list stays empty while the procedure's code and message
                    // are still returned.
                    if (dsUser.Tables.Count == 1)
                    {

                        foreach (DataRow dr in dsUser.Tables[0].Rows)
                        {
                            // Convert.ToInt32 throws on a NULL (DBNull) value, so one NULL in
                            // TotalQuestionMarks, Marks or StudentId fails the whole call through
                            // the catch block; NULL text columns become empty strings, and a
                            // missing column also throws.
                            BO.ExamMarksResult objExamMarksResult = new BO.ExamMarksResult()
                            {
                                TotalMark = Convert.ToInt32(dr["TotalQuestionMarks"]),
                                ScoreMarks = Convert.ToInt32(dr["Marks"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                Class = Convert.ToString(dr["ClassMasterName"]),
                                Section = Convert.ToString(dr["SectionName"]), 
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"])
                            };

                            objExamMarksResultList.Add(objExamMarksResult);
                        }
                    }

                }

                // On this path responseObject is always a list, empty when nothing was mapped.
                ResponseExamMarksResult objresponse = new ResponseExamMarksResult()
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objExamMarksResultList
                    
                };

                return objresponse;
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
                // The failure response carries code "0", the exception message and a null
                // responseObject, so callers must check for null before reading the list.
                ResponseExamMarksResult objresponse = new ResponseExamMarksResult()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
                return objresponse;
            }

        }
        /// <summary>
        /// Same flow as GetExamwiseResultForTeacher, but filtered by ModuleId and run against
        /// SP_ModulewiseResultForTeacher.
        /// </summary>
        public ResponseExamMarksResult GetModulewiseResultForTeacher(RequestExamMarksResult objRequestExamMarksResult)
        {
            try
            {
                Hashtable settings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExecutor = new CommandExecutor((string)settings["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                string[] tablename = { "ModuleMaster" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);

                spParameters.Add("@ModuleId", DbType.Int32, objRequestExamMarksResult.ModuleId, ParameterDirection.Input);

                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_ModulewiseResultForTeacher", dsUser, tablename, spParameters);
                string responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));

                List<BO.ExamMarksResult> objExamMarksResultList = new List<BO.ExamMarksResult>();
                if (dsUser != null)
                {
                    if (dsUser.Tables.Count == 1)
                    {

                        foreach (DataRow dr in dsUser.Tables[0].Rows)
                        {
                            // Mapping is identical to the exam-wise method, so a change to the
                            // columns or the BO has to be made in both places.
                            BO.ExamMarksResult objExamMarksResult = new BO.ExamMarksResult()
                            {
                                TotalMark = Convert.ToInt32(dr["TotalQuestionMarks"]),
                                ScoreMarks = Convert.ToInt32(dr["Marks"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                Class = Convert.ToString(dr["ClassMasterName"]),
                                Section = Convert.ToString(dr["SectionName"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"])
                            };

                            objExamMarksResultList.Add(objExamMarksResult);
                        }
                    }

                }

                ResponseExamMarksResult objresponse = new ResponseExamMarksResult()
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objExamMarksResultList

                };

                return objresponse;
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
                ResponseExamMarksResult objresponse = new ResponseExamMarksResult()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
                return objresponse;
            }

        }
    }
}
