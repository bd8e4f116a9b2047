/*
 * Loads per-question answer details for a student from SQL Server, either for a whole module or
 * for a single exam, and returns them with a row count. All three lookup methods share one
 * pattern. Each builds its own CommandExecutor from the Setting hashtable's connection string and
 * calls a stored procedure with the student id plus a module id, an exam id, or a module id and
 * status. It then reads @Rcode and @Rmessage and maps the single returned table into
 * BO.ExamResultDetail items. No result data is kept on the shared instance between calls, and
 * exceptions become a response with code "0".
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
    public class ExamResultDetail : Common
    {
        private static ExamResultDetail examresultdetail;
        private List<BO.ExamResultDetail> objExamResultDetailList { get; set; }

        /// <summary>
        /// Creates the instance on the first read and returns that same object on every later read.
        /// </summary>
        public static ExamResultDetail _getInstance
        {
            get
            {
                if (examresultdetail == null)
                {
                    examresultdetail = new ExamResultDetail();
                }
                return examresultdetail;
            }
        }
        /// <summary>
        /// Returns one item per row of SP_GetModuleResultDetailStudentWise for the given student
        /// and module, with RecordCount set from the mapped list.
        /// </summary>
        public BO.ResponseExamResultDetail GetModuleResultDetail(RequestExamResultDetail objExamResultDetail)
        {
            try
            {
                Hashtable objhUsers = new Hashtable();
                // The connection string comes through HttpContext.Current on every call. Outside a
                // request, or without a Setting entry, this throws and the catch answers instead.
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                // Names the first returned table ModuleMaster; the mapping below reads the table
                // by index, so this name is not relied on.
                string[] tableNames = { "ModuleMaster" };
                dal.SpParameters objSpp = new dal.SpParameters(RdbmsType.SqlServer);
                objSpp.Add("@studentid", DbType.Int32, objExamResultDetail.StudentID, ParameterDirection.Input);
                objSpp.Add("@ModuleId", DbType.Int32, objExamResultDetail.ModuleId, ParameterDirection.Input);
                // The output parameters start as 0 and "". Their real values are only available
                // after ExecuteDataSet completes.
                objSpp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetModuleResultDetailStudentWise", ds, tableNames, objSpp);
                // A null or DBNull output becomes "" through Convert.ToString rather than
                // throwing.
                string responseCode = Convert.ToString(objSpp.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpp.GetOutputParamValue("@Rmessage"));
                List<BO.ExamResultDetail> objExamResultDetailList = new List<BO.ExamResultDetail>();

                // Only a result with exactly one table is mapped. Otherwise the list stays empty
                // and RecordCount is 0, but the procedure's code and message are still passed on.
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Every column is read with Convert.ToString, so DBNull values become
                        // empty strings instead of errors. A column name missing from the result
                        // makes the indexer throw, which sends control to the catch.
                        objExamResultDetailList.Add
                        (
                            new BO.ExamResultDetail()
                            {
                                Question = Convert.ToString(dr["Question"]),
                                Answeroption1 = Convert.ToString(dr["AnswerOption1"]),
                                Answeroption2 = Convert.ToString(dr["AnswerOption2"]),
                                Answeroption3 = Convert.ToString(dr["AnswerOption3"]),
                                Answeroption4 = Convert.ToString(dr["AnswerOption4"]),
                                CorrectOption = Convert.ToString(dr["CorrectOption"]),
                                MySelectedOption = Convert.ToString(dr["MySelectedOption"]),
                                CorrectAnswer = Convert.ToString(dr["CorrectAnswer"]),
                                MySelectedAnswer = Convert.ToString(dr["MySelectedAnswer"]),
                                QuestionImage = Convert.ToString(dr["QuestionImage"]),
                                WebURL = Convert.ToString(dr["WebURL"])
                            }
                        );

                    }
                }
                // RecordCount is taken after mapping, so it always equals the list length. For
                // example, three rows give 3, and no table or an empty table gives 0.
                return new BO.ResponseExamResultDetail
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objExamResultDetailList,
                    RecordCount = objExamResultDetailList.Count
                };
            }
            catch (Exception e)
            {
                StackTrace st = new StackTrace();
                // On failure responseObject is null and RecordCount is left unset, so callers
                // should test responseObject before using the count.
                return new BO.ResponseExamResultDetail
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }

        }
        
        public BO.ResponseExamResultDetail GetExamResultDetail(RequestExamResultDetail objExamResultDetail)
        {
            try
            {
                Hashtable objhUsers = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "ModuleMaster" };
                dal.SpParameters objSpp = new dal.SpParameters(RdbmsType.SqlServer);
                objSpp.Add("@studentid", DbType.Int32, objExamResultDetail.StudentID, ParameterDirection.Input);
                // The exam id replaces the module id here, so ModuleId on the request is ignored
                // by this method.
                objSpp.Add("@ExamID", DbType.Int32, objExamResultDetail.ExamID, ParameterDirection.Input);
                objSpp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetExamResultDetailStudentWise", ds, tableNames, objSpp);
                string responseCode = Convert.ToString(objSpp.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpp.GetOutputParamValue("@Rmessage"));
                List<BO.ExamResultDetail> objExamResultDetailList = new List<BO.ExamResultDetail>();

                // The same single-table rule applies: any other table count leaves an empty list
                // with RecordCount 0.
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        objExamResultDetailList.Add
                        (
                            new BO.ExamResultDetail()
                            {
                                Question = Convert.ToString(dr["Question"]),
                                Answeroption1 = Convert.ToString(dr["AnswerOption1"]),
                                Answeroption2 = Convert.ToString(dr["AnswerOption2"]),
                                Answeroption3 = Convert.ToString(dr["AnswerOption3"]),
                                Answeroption4 = Convert.ToString(dr["AnswerOption4"]),
                                CorrectOption = Convert.ToString(dr["CorrectOption"]),
                                MySelectedOption = Convert.ToString(dr["MySelectedOption"]),
                                CorrectAnswer = Convert.ToString(dr["CorrectAnswer"]),
                                MySelectedAnswer = Convert.ToString(dr["MySelectedAnswer"]),
                                QuestionImage = Convert.ToString(dr["QuestionImage"]),
                                WebURL = Convert.ToString(dr["WebURL"])
                            }
                        );

                    }
                }
                // Success returns the list and its count together with the procedure's own code
                // and message.
                return new BO.ResponseExamResultDetail
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objExamResultDetailList,
                    RecordCount = objExamResultDetailList.Count
                };
            }
            catch (Exception e)
            {
                StackTrace st = new StackTrace();
                // The caught exception's message is returned as responseMessage, and
                // responseObject is null.
                return new BO.ResponseExamResultDetail
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }
        }

        public BO.ResponseExamResultDetail GetModuleResultDetailForQuiz(RequestExamResultDetail objExamResultDetail)
        {
            try
            {
                Hashtable objhUsers = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "ModuleMaster" };
                dal.SpParameters objSpp = new dal.SpParameters(RdbmsType.SqlServer);
                objSpp.Add("@studentid", DbType.Int32, objExamResultDetail.StudentID, ParameterDirection.Input);
                objSpp.Add("@ModuleId", DbType.Int32, objExamResultDetail.ModuleId, ParameterDirection.Input);
                // Status is passed through unchanged as a string input next to the two ids.
                objSpp.Add("@Status", DbType.String, objExamResultDetail.Status, ParameterDirection.Input);
                objSpp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetModuleResultDetailStudentWiseForQuiz", ds, tableNames, objSpp);
                string responseCode = Convert.ToString(objSpp.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpp.GetOutputParamValue("@Rmessage"));
                List<BO.ExamResultDetail> objExamResultDetailList = new List<BO.ExamResultDetail>();

                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // SerialNo is kept as a string like the other columns, so a DBNull serial
                        // becomes "". Any ordering of items follows the row order the procedure
                        // returns, because nothing here sorts them.
                        objExamResultDetailList.Add
                        (
                            new BO.ExamResultDetail()
                            {
                                Question = Convert.ToString(dr["Question"]),
                                Answeroption1 = Convert.ToString(dr["AnswerOption1"]),
                                Answeroption2 = Convert.ToString(dr["AnswerOption2"]),
                                Answeroption3 = Convert.ToString(dr["AnswerOption3"]),
                                Answeroption4 = Convert.ToString(dr["AnswerOption4"]),
                                CorrectOption = Convert.ToString(dr["CorrectOption"]),
                                MySelectedOption = Convert.ToString(dr["MySelectedOption"]),
                                CorrectAnswer = Convert.ToString(dr["CorrectAnswer"]),
                                MySelectedAnswer = Convert.ToString(dr["MySelectedAnswer"]),
                                QuestionImage = Convert.ToString(dr["QuestionImage"]),
                                WebURL = Convert.ToString(dr["WebURL"]),
                                SerialNo = Convert.ToString(dr["SerialNo"]),
                            }
                        );

                    }
                }
                // RecordCount again mirrors the mapped list, including 0 when the filter matches
                // nothing.
                return new BO.ResponseExamResultDetail
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objExamResultDetailList,
                    RecordCount = objExamResultDetailList.Count
                };
            }
            catch (Exception e)
            {
                StackTrace st = new StackTrace();
                // Failure answer: code "0", the exception message, no list and no count.
                return new BO.ResponseExamResultDetail
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }

        }
    }
}
