/*
 * Loads the questions of one module together with one student's answers and the checker's marks
 * and comments, by calling a stored procedure with the student and module ids. Rows from the
 * single result table become BO.CheckingQuestion objects. The response carries them with their
 * count and the procedure's @Rcode and @Rmessage. Exceptions become code "0" with the message.
 */
using BusinessLayer.CommonClass;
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
    public class CheckingQuestion : Common
    {
        static CheckingQuestion checkingquestion;
        public static CheckingQuestion _getInstance
        {
            get
            {
                if (checkingquestion == null)
                {
                    checkingquestion = new CheckingQuestion();
                }
                return checkingquestion;
            }
        }
        /// <summary>
        /// Not filled by the methods, which build and return their own list on each call.
        /// </summary>
        List<BO.CheckingQuestion> objCheckingQuestionDetailList { get; set; }
        /// <summary>
        /// Returns a fresh ResponseCheckingQuestion on every path; on success RecordCount equals
        /// the number of mapped questions, so it is 0 when nothing was mapped.
        /// </summary>
        public ResponseCheckingQuestion GetQuestionListModuleStudentWiseForChecking(RequestCheckingQuestion objRequestCheckingQuestion)
        {
            try
            {
                Hashtable Obj_Hashtable = new Hashtable();
                CommandExecutor CE = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDataset = new DataSet();

                String[] tblname = new String[1];
                tblname[0] = "ModuleMaster";
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                objSpParameters.Add("@studentid", DbType.Int32, objRequestCheckingQuestion.StudentID, ParameterDirection.Input);
                objSpParameters.Add("@ModuleId", DbType.Int32, objRequestCheckingQuestion.ModuleId, ParameterDirection.Input);                

                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                CE.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetQuestionListModuleStudentWiseForChecking", objDataset, tblname, objSpParameters);


                string RCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string RMsg = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<BO.CheckingQuestion> objCheckingQuestionDetailList = new List<BO.CheckingQuestion>();

                // Rows are mapped only when the procedure returns exactly one table; with zero,
                // two or more tables the list stays empty while the procedure's code and message
                // are still passed back.
                if (objDataset != null && objDataset.Tables.Count == 1)
                {
                    foreach (DataRow dr in objDataset.Tables[0].Rows)
                    {
                        // QuestionId, QuestionMarks and the MarksObtained column (stored in
                        // ObtainMarks) go through Convert.ToInt32, so a DBNull in any of them
                        // throws and the whole call returns the error response instead of a
                        // partial list; the text columns turn DBNull into an empty string.
                        objCheckingQuestionDetailList.Add(new BO.CheckingQuestion
                        {
                            QuestionId = Convert.ToInt32(dr["QuestionId"]),
                            Question = Convert.ToString(dr["Question"]),
                            QuestionImage = Convert.ToString(dr["QuestionImage"]),
                            QuestionMarks = Convert.ToInt32(dr["QuestionMarks"]),
                            Answer = Convert.ToString(dr["Answer"]),
                            ObtainMarks = Convert.ToInt32(dr["MarksObtained"]),
                            CheckedAnswer=Convert.ToString(dr["CheckedAnswer"]),
                            CheckerComment=Convert.ToString(dr["CheckerComment"])

                        });
                    }

                }
                return new ResponseCheckingQuestion
                {
                    responseCode = RCode,
                    responseMessage = RMsg,
                    responseObject = objCheckingQuestionDetailList,
                    RecordCount = objCheckingQuestionDetailList.Count
                };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // The error response leaves RecordCount at its default and responseObject null.
                return new ResponseCheckingQuestion
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

    }
}
