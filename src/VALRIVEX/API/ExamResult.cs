/*
 * Reads a student's exam outcome for one module from SQL Server and hands it back as a response
 * object. Callers reach the shared instance through _getInstance and call GetExamResult or
 * GetExamResultForQuiz. Each call builds its own CommandExecutor from the ConnectionString entry
 * of the application-wide Setting hashtable, passes the student and module ids to a stored
 * procedure, and reads back the procedure's @Rcode and @Rmessage outputs. Rows of the single
 * returned table are mapped into BO.ExamResult items, and any exception becomes a response with
 * code "0" and the exception message instead of propagating.
 */
using BusinessLayer.VALRIVEX.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;

namespace BusinessLayer.VALRIVEX.API
{
    public class ExamResult : Common
    {
        private static ExamResult examresult;
        private List<BO.ExamResult> objExamResultList { get; set; }

        /// <summary>
        /// Creates the instance on the first read and returns that same object on every later read.
        /// </summary>
        public static ExamResult _getInstance
        {
            get
            {
                if (examresult == null)
                {
                    examresult = new ExamResult();
                }
                return examresult;
            }
        }
        public BO.ResponseExamResult GetExamResult(RequestExamResult objExamResult)
        {
            try
            {
                Hashtable objhUsers = new Hashtable();
                // The connection string is looked up on every call through HttpContext.Current, so
                // a live request context is needed. Without one, or without a Setting entry, the
                // lookup throws and the catch below produces the response.
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                // Gives the first returned table the name ModuleMaster in the DataSet; the mapping
                // below reads it by index, not by this name.
                string[] tableNames = { "ModuleMaster" };
                dal.SpParameters objSpp = new dal.SpParameters(RdbmsType.SqlServer);
                objSpp.Add("@studentid", DbType.Int32, objExamResult.StudentID, ParameterDirection.Input);
                objSpp.Add("@ModuleId", DbType.Int32, objExamResult.ModuleId, ParameterDirection.Input);
                // The output parameters start with placeholder values (0 and ""). The procedure
                // fills them, and they are read only after ExecuteDataSet returns.
                objSpp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetExamResult", ds, tableNames, objSpp);
                // Convert.ToString turns a null or DBNull output into an empty string, so an unset
                // @Rcode yields "" rather than an exception.
                string responseCode = Convert.ToString(objSpp.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpp.GetOutputParamValue("@Rmessage"));
                List<BO.ExamResult> objExamResultList = new List<BO.ExamResult>();

                // Rows are mapped only when exactly one table comes back. With zero or several
                // tables the list stays empty, but the code and message are still returned.
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Every column goes through Convert.ToInt32, so a DBNull in any of them
                        // throws InvalidCastException. The whole call then falls into the catch,
                        // and rows already mapped are lost.
                        objExamResultList.Add
                        (
                            new BO.ExamResult()
                            {
                                TotalQuestion = Convert.ToInt32(dr["TotalQuestion"]),
                                AttempedQuestion = Convert.ToInt32(dr["AttempedQuestion"]),
                                SkippedQuestion = Convert.ToInt32(dr["SkippedQuestion"]),
                                RightQuestion = Convert.ToInt32(dr["RightQuestion"]),
                                WrongQuestion = Convert.ToInt32(dr["WrongQuestion"]),
                                Score = Convert.ToInt32(dr["Score"]),
                                ModuleType = Convert.ToInt32(dr["ModuleType"]),
                            }
                        );

                    }
                }
                // On this path responseObject is never null: it holds one item per row, possibly
                // none.
                return new BO.ResponseExamResult
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objExamResultList
                };
            }
            catch (Exception e)
            {
                StackTrace st = new StackTrace();
                // A caught exception yields responseCode "0", the exception's message and a null
                // responseObject, unlike the success path where a list is always present.
                return new BO.ResponseExamResult
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// Follows the same flow as GetExamResult but calls dbo.SP_GetExamResultForQuiz and reads
        /// four more columns per row.
        /// </summary>
        public BO.ResponseExamResult GetExamResultForQuiz(RequestExamResult objExamResult)
        {
            try
            {
                Hashtable objhUsers = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "ModuleMaster" };
                dal.SpParameters objSpp = new dal.SpParameters(RdbmsType.SqlServer);
                objSpp.Add("@studentid", DbType.Int32, objExamResult.StudentID, ParameterDirection.Input);
                objSpp.Add("@ModuleId", DbType.Int32, objExamResult.ModuleId, ParameterDirection.Input);
                objSpp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "dbo.SP_GetExamResultForQuiz", ds, tableNames, objSpp);
                string responseCode = Convert.ToString(objSpp.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpp.GetOutputParamValue("@Rmessage"));
                List<BO.ExamResult> objExamResultList = new List<BO.ExamResult>();

                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // isQualified goes through Convert.ToInt16, so its value must fit in
                        // -32768..32767. The three string columns become "" when DBNull, while a
                        // DBNull in any numeric column throws and sends control to the catch.
                        objExamResultList.Add
                        (
                            new BO.ExamResult()
                            {
                                TotalQuestion = Convert.ToInt32(dr["TotalQuestion"]),
                                AttempedQuestion = Convert.ToInt32(dr["AttempedQuestion"]),
                                SkippedQuestion = Convert.ToInt32(dr["SkippedQuestion"]),
                                RightQuestion = Convert.ToInt32(dr["RightQuestion"]),
                                WrongQuestion = Convert.ToInt32(dr["WrongQuestion"]),
                                Score = Convert.ToInt32(dr["Score"]),
                                ModuleType = Convert.ToInt32(dr["ModuleType"]),
                                IsQualified = Convert.ToInt16(dr["isQualified"]),
                                Description = Convert.ToString(dr["description"]),
                                TitleMessage = Convert.ToString(dr["titleMessage"]),
                                Image = Convert.ToString(dr["Image"]),
                            }
                        );

                    }
                }
                return new BO.ResponseExamResult
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objExamResultList
                };
            }
            catch (Exception e)
            {
                StackTrace st = new StackTrace();
                // Failure answer in the same shape as GetExamResult: code "0", the exception
                // message, no list.
                return new BO.ResponseExamResult
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }
        }

    }
}
