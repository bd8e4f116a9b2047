/*
 * Wraps four question-bank stored procedures. These are: saving one question, bulk-importing
 * spreadsheet rows through a table-valued parameter, listing or deleting questions by filters, and
 * copying chosen bank questions into a module. Every method reads the connection string from the
 * application "Setting" hashtable, needs a live HttpContext, and returns the procedure's @Rcode
 * and @Rmessage in a ResponseQuestionBank. The three write methods also return a one-item list
 * whose QuestionBankId is the numeric value of @Rcode, so callers read the affected id or status
 * from there. Any exception, including a failed conversion after the procedure already ran, is
 * returned as code "0" with the exception message and a null responseObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;
using BusinessLayer.CommonClass;
using BusinessLayer.VALRIVEX.BO;
using dal;

namespace BusinessLayer.VALRIVEX.API
{
    public class QuestionBank
    {
        private static QuestionBank questionbank;
        /// <summary>
        /// Lazily created shared instance without locking, so concurrent first requests may each
        /// build one.
        /// </summary>
        public static QuestionBank _getInstance
        {
            get
            {
                if (questionbank == null)
                {
                    questionbank = new QuestionBank();
                }
                return questionbank;
            }
        }

        /// <summary>
        /// Not filled by the methods, which build and return their own list on each call.
        /// </summary>
        List<BusinessLayer.VALRIVEX.BO.QuestionBank> objQuestionBankList { get; set; }
        /// <summary>
        /// Sends one question, with its four answer options, correct option and image value, to
        /// SP_AddUpdateQuestionBank together with the user id and client IP. ClassId, SubjectId and
        /// InsertedUserID are sent as DbType.String here, while GetDeleteQuestionListofBank sends
        /// ClassId and SubjectId as Int32.
        /// </summary>
        public ResponseQuestionBank SaveUpdateQuestionBank(BusinessLayer.VALRIVEX.BO.QuestionBank objQuestionbank)
        {
            ResponseQuestionBank response = null;
            try
            {
                Hashtable htSetting = (Hashtable)HttpContext.Current.Application["Setting"];

                CommandExecutor cmdExecutor = new CommandExecutor(Convert.ToString(htSetting["ConnectionString"]), true);
                DataSet dsSettingDetail = new DataSet();
                string[] strTables = { "QuestionMaster" };

                SpParameters SP = new SpParameters(RdbmsType.SqlServer);

                SP.Add("@QuestionBankId", DbType.Int32, objQuestionbank.QuestionBankId, ParameterDirection.Input);
                SP.Add("@Question", DbType.String, objQuestionbank.Question, ParameterDirection.Input);
                SP.Add("@ClassId", DbType.String, objQuestionbank.ClassId, ParameterDirection.Input);
                SP.Add("@SubjectId", DbType.String, objQuestionbank.SubjectId, ParameterDirection.Input);
                SP.Add("@AnswerOption1", DbType.String, objQuestionbank.AnswerOption1, ParameterDirection.Input);
                SP.Add("@AnswerOption2", DbType.String, objQuestionbank.AnswerOption2, ParameterDirection.Input);
                SP.Add("@AnswerOption3", DbType.String, objQuestionbank.AnswerOption3, ParameterDirection.Input);
                SP.Add("@AnswerOption4", DbType.String, objQuestionbank.AnswerOption4, ParameterDirection.Input);
                SP.Add("@CorrectOption", DbType.String, objQuestionbank.CorrectOption, ParameterDirection.Input);
                SP.Add("@QuestionImage", DbType.String, objQuestionbank.QuestionImage, ParameterDirection.Input);
                SP.Add("@InsertedUserID", DbType.String, objQuestionbank.InsertedUserID, ParameterDirection.Input);
                SP.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                SP.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                SP.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDBQuery runs the procedure without reading rows, so the only results are
                // the two output parameters read next.
                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SP_AddUpdateQuestionBank", SP);

                string rcode = Convert.ToString(SP.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(SP.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.VALRIVEX.BO.QuestionBank> objQuestionBankList = new List<BusinessLayer.VALRIVEX.BO.QuestionBank>();
                // The returned code is parsed back into an int: "57" gives QuestionBankId 57. If
                // @Rcode comes back null, Convert.ToString yields "" and Convert.ToInt32 throws a
                // FormatException. The response then reports code "0", even though the procedure's
                // write has already run.
                objQuestionBankList.Add(new BusinessLayer.VALRIVEX.BO.QuestionBank()
                {
                    QuestionBankId = Convert.ToInt32(rcode),
                });

                response = new ResponseQuestionBank();
                response.responseCode = rcode;
                response.responseMessage = rmessage;
                response.responseObject = objQuestionBankList;
            }
            catch (Exception ex)
            {
                response = new ResponseQuestionBank();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }
            return response;
        }
        /// <summary>
        /// Bulk import of spreadsheet rows. Each ExcelImport item becomes one row of an in-memory
        /// table, which is passed as a single structured parameter to sp_ImportQuestionBank. The
        /// table, user id and client IP are sent in one call, and the result is read the same way
        /// as in SaveUpdateQuestionBank.
        /// </summary>
        public ResponseQuestionBank ImportQuestionBank(BusinessLayer.VALRIVEX.BO.QuestionBank objQuestionbank)
        {
            ResponseQuestionBank response = null;
            try
            {
                Hashtable htSetting = (Hashtable)HttpContext.Current.Application["Setting"];

                CommandExecutor cmdExecutor = new CommandExecutor(Convert.ToString(htSetting["ConnectionString"]), true);
                DataSet dsSettingDetail = new DataSet();
                string[] strTables = { "QuestionBank" };

                // Columns are added without a type, so each is a string column. Their order must
                // match the table type the procedure expects, because structured parameters are
                // bound by position rather than by name. Adding, removing or reordering a column
                // here needs the same change on the database side.
                DataTable objData = new DataTable();
                objData.Columns.Add("Question");
                objData.Columns.Add("ClassName");
                objData.Columns.Add("SubjectName");
                objData.Columns.Add("AnswerOption1");
                objData.Columns.Add("AnswerOption2");

                objData.Columns.Add("AnswerOption3");
                objData.Columns.Add("AnswerOption4");
                objData.Columns.Add("CorrectOption");

                // A null lstExcel throws and ends in the catch path with code "0". An empty list
                // sends an empty table, and the outcome is then whatever the procedure reports for
                // no rows.
                foreach (ExcelImport item in objQuestionbank.lstExcel)
                {
                    // Values are passed positionally in the same order as the columns above,
                    // ending with CorrectOption as the eighth value.
                    objData.Rows.Add(item.Question, item.ClassName, item.SubjectName,
                        item.AnswerOption1, item.AnswerOption2, item.AnswerOption3, item.AnswerOption4,
                        item.CorrectOption
                        );
                }

                SpParameters SP = new SpParameters(RdbmsType.SqlServer);
                // A table value cannot be expressed through DbType, so this one parameter uses
                // AddSQL with SqlDbType.Structured. The others use the generic Add.
                SP.AddSQL("@lstExcel", SqlDbType.Structured, objData, ParameterDirection.Input);
                SP.Add("@InsertedUserID", DbType.String, objQuestionbank.InsertedUserID, ParameterDirection.Input);
                SP.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                SP.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                SP.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "sp_ImportQuestionBank", SP);

                string rcode = Convert.ToString(SP.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(SP.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.VALRIVEX.BO.QuestionBank> objQuestionBankList = new List<BusinessLayer.VALRIVEX.BO.QuestionBank>();
                objQuestionBankList.Add(new BusinessLayer.VALRIVEX.BO.QuestionBank()
                {
                    QuestionBankId = Convert.ToInt32(rcode),
                });

                response = new ResponseQuestionBank();
                response.responseCode = rcode;
                response.responseMessage = rmessage;
                response.responseObject = objQuestionBankList;
            }
            catch (Exception ex)
            {
                response = new ResponseQuestionBank();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }
            return response;
        }
        /// <summary>
        /// Passes Action plus the QuestionBankId, ClassId, SubjectId and module id filters to
        /// SP_GETDelQuestionListFromBank. Rows are mapped only when exactly one table is returned.
        /// Otherwise the list stays empty, while the procedure's code and message are still passed
        /// through.
        /// </summary>
        public ResponseQuestionBank GetDeleteQuestionListofBank(BusinessLayer.VALRIVEX.BO.QuestionBank objQuestionbank)
        {
            try
            {
                Hashtable htSetting = (Hashtable)HttpContext.Current.Application["Setting"];

                CommandExecutor cmdExecutor = new CommandExecutor(Convert.ToString(htSetting["ConnectionString"]), true);
                DataSet dsQuestionList = new DataSet();
                string[] strTables = { "QuestionMaster" };

                SpParameters SP = new SpParameters(RdbmsType.SqlServer);


                SP.Add("@Action", DbType.String, objQuestionbank.Action, ParameterDirection.Input);
                SP.Add("@QuestionBankId", DbType.Int32, objQuestionbank.QuestionBankId, ParameterDirection.Input);
                SP.Add("@ClassId", DbType.Int32, objQuestionbank.ClassId, ParameterDirection.Input);
                SP.Add("@SubjectId", DbType.Int32, objQuestionbank.SubjectId, ParameterDirection.Input);
                SP.Add("@moduleid", DbType.Int32, objQuestionbank.ModuleId, ParameterDirection.Input);

                SP.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                SP.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETDelQuestionListFromBank", dsQuestionList, strTables, SP);

                string rcode = Convert.ToString(SP.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(SP.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.QuestionBank> objQuestionBankList = new List<BusinessLayer.VALRIVEX.BO.QuestionBank>();
                if (dsQuestionList != null)
                {
                    if (dsQuestionList.Tables.Count == 1)
                    {

                        foreach (DataRow dr in dsQuestionList.Tables[0].Rows)
                        {
                            // String columns tolerate DBNull because Convert.ToString returns an
                            // empty string for it. The four Int32 columns do not: a DBNull in
                            // QuestionBankId, SubjectMasterID, ClassMasterId or BranchId throws.
                            // That fails the whole call into the catch path instead of skipping
                            // the row.
                            objQuestionBankList.Add(new BusinessLayer.VALRIVEX.BO.QuestionBank()
                            {
                                QuestionBankId = Convert.ToInt32(dr["QuestionBankId"]),
                                Question = Convert.ToString(dr["Question"]),
                                AnswerOption1 = Convert.ToString(dr["AnswerOption1"]),
                                AnswerOption2 = Convert.ToString(dr["AnswerOption2"]),
                                AnswerOption3 = Convert.ToString(dr["AnswerOption3"]),
                                AnswerOption4 = Convert.ToString(dr["AnswerOption4"]),
                                CorrectOption = Convert.ToString(dr["CorrectOption"]),
                                SubjectId = Convert.ToInt32(dr["SubjectMasterID"]),
                                ClassId = Convert.ToInt32(dr["ClassMasterId"]),
                                SubjectName = Convert.ToString(dr["SubjectName"]),
                                ClassName = Convert.ToString(dr["ClassMasterName"]),
                                QuestionImage = Convert.ToString(dr["QuestionImage"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                            });
                        }

                    }
                }
                ResponseQuestionBank response = new ResponseQuestionBank();
                response.responseCode = rcode;
                response.responseMessage = rmessage;
                response.responseObject = objQuestionBankList;
                return response;
            }
            catch (Exception ex)
            {
                // As in the other methods, the error response carries only the exception message,
                // with no partial list.
                StackTrace trace = new StackTrace();
                ResponseQuestionBank response = new ResponseQuestionBank();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }
        }

        /// <summary>
        /// Copies questions from the bank into a module through SP_ImportFromQuestionBank. The
        /// selected ids arrive as one string in QuestionBankIdList, which the procedure must split
        /// or parse itself. ModuleId and InsertedUserID are sent as strings here.
        /// </summary>
        public ResponseQuestionBank ImportFromQuestionBank(BusinessLayer.VALRIVEX.BO.QuestionBank objQuestionbank)
        {
            ResponseQuestionBank response = null;
            try
            {
                Hashtable htSetting = (Hashtable)HttpContext.Current.Application["Setting"];

                CommandExecutor cmdExecutor = new CommandExecutor(Convert.ToString(htSetting["ConnectionString"]), true);
                DataSet dsSettingDetail = new DataSet();
                string[] strTables = { "QuestionMaster" };

                SpParameters SP = new SpParameters(RdbmsType.SqlServer);
                SP.Add("@QuestionBankIdList", DbType.String, objQuestionbank.QuestionBankIdList, ParameterDirection.Input);
                SP.Add("@ModuleId", DbType.String, objQuestionbank.ModuleId, ParameterDirection.Input);
                SP.Add("@InsertedUserID", DbType.String, objQuestionbank.InsertedUserID, ParameterDirection.Input);
                SP.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                SP.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                SP.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SP_ImportFromQuestionBank", SP);

                string rcode = Convert.ToString(SP.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(SP.GetOutputParamValue("@Rmessage"));

                // Same result shape as the other write methods: one item whose QuestionBankId is
                // @Rcode parsed as an int. A non-numeric or empty code throws and turns the
                // response into code "0".
                List<BusinessLayer.VALRIVEX.BO.QuestionBank> objQuestionBankList = new List<BusinessLayer.VALRIVEX.BO.QuestionBank>();
                objQuestionBankList.Add(new BusinessLayer.VALRIVEX.BO.QuestionBank()
                {
                    QuestionBankId = Convert.ToInt32(rcode),
                });

                response = new ResponseQuestionBank();
                response.responseCode = rcode;
                response.responseMessage = rmessage;
                response.responseObject = objQuestionBankList;
            }
            catch (Exception ex)
            {
                // Any failure, whether in the settings lookup, the database call or the code
                // conversion, returns code "0" with a null responseObject.
                response = new ResponseQuestionBank();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }
            return response;
        }
    }
}
