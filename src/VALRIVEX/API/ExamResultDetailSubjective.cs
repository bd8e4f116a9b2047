/*
 * Returns a per-question breakdown of one student's subjective answers in one module. It runs a
 * stored procedure with the student and module IDs, maps each row into a
 * BO.ExamResultDetailSubjective holding the question, the answer given, image and web URL,
 * possible and obtained marks and the checker's comment, and wraps the list, its count and the
 * procedure's output code and message in a ResponseExamResultDetailSubjective. Failures come back
 * as code "0" with the exception message.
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
    public class ExamResultDetailSubjective : Common
    {
        private static ExamResultDetailSubjective examresultdetailsubjective;
        /// <summary>
        /// Creates one shared instance on first access and returns it on every later access.
        /// </summary>
        public static ExamResultDetailSubjective _getInstance
        {
            get
            {

                if (examresultdetailsubjective == null)
                {
                    examresultdetailsubjective = new ExamResultDetailSubjective();
                }
                return examresultdetailsubjective;
            }
        }
        private List<BO.ExamResultDetailSubjective> objExamResultDetailSubjectiveList { get; set; }
        public ResponseExamResultDetailSubjective GetModuleResultDetailSubjective(RequestExamResultDetailSubjective objRequestExamResultDetailSubjective)
        {
            try
            {
                // Needs a live ASP.NET request for HttpContext.Current; without one, the resulting
                // exception ends in the catch block.
                Hashtable settings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExecutor = new CommandExecutor((string)settings["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                string[] tablename = { "ModuleMaster" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);                
              
                // Both IDs are sent as Int32; the parameter names must match the procedure's
                // signature.
                spParameters.Add("@studentid", DbType.Int32, objRequestExamResultDetailSubjective.StudentID, ParameterDirection.Input);
                spParameters.Add("@ModuleId", DbType.Int32, objRequestExamResultDetailSubjective.ModuleId, ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetModuleResultDetailStudentWiseSubjective", dsUser, tablename, spParameters);
                string responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));

                List<BO.ExamResultDetailSubjective> objExamResultDetailSubjectiveList = new List<BO.ExamResultDetailSubjective>();
                if (dsUser != null)
                {
                    // Only a single result table is mapped; any other table count yields an empty
                    // list with RecordCount 0 while the procedure's code and message still pass
                    // through.
                    if (dsUser.Tables.Count == 1)
                    {

                        foreach (DataRow dr in dsUser.Tables[0].Rows)
                        {
                            // QuestionMarks and MarksObtained go through Convert.ToInt32, which
                            // throws on NULL, so a row whose MarksObtained is NULL makes the whole
                            // call fail with code "0"; NULL text columns become empty strings.
                            BO.ExamResultDetailSubjective objExamResultDetailSubjective = new BO.ExamResultDetailSubjective()
                            {
                                Question = Convert.ToString(dr["Question"]),
                                MySelectedAnswer = Convert.ToString(dr["MySelectedAnswer"]),
                                QuestionImage = Convert.ToString(dr["QuestionImage"]),
                                WebURL = Convert.ToString(dr["WebURL"]),
                                QuestionMark = Convert.ToInt32(dr["QuestionMarks"]),
                                QuestionObtainMark = Convert.ToInt32(dr["MarksObtained"]),
                                CheckerComment = Convert.ToString(dr["CheckerComment"])
                            };

                            objExamResultDetailSubjectiveList.Add(objExamResultDetailSubjective);
                        }
                    }

                }

                // RecordCount mirrors the list length, e.g. 12 mapped rows give RecordCount 12.
                ResponseExamResultDetailSubjective objresponse = new ResponseExamResultDetailSubjective()
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objExamResultDetailSubjectiveList,
                    RecordCount = objExamResultDetailSubjectiveList.Count
                };

                return objresponse;
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
                // On failure responseObject is null and RecordCount is not set.
                ResponseExamResultDetailSubjective objresponse = new ResponseExamResultDetailSubjective()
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
