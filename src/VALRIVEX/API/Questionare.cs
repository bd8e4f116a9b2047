/*
 * Wraps the stored procedures for question, module and exam maintenance. Each public method turns
 * a business object into SpParameters, runs one procedure through a CommandExecutor built from the
 * application-wide connection string, and packs the result into a response object. Every method
 * copies the @Rcode and @Rmessage output parameters into responseCode and responseMessage. List
 * methods add rows only when exactly one table comes back; write methods return a one-item list
 * whose QuestionID echoes the numeric code. Any exception, whether from the settings lookup, the
 * database or a row conversion, becomes responseCode "0" with the exception message and a null
 * responseObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Diagnostics;
using BusinessLayer.VALRIVEX.BO;
using dal;
using BusinessLayer.CommonClass;
namespace BusinessLayer.VALRIVEX.API
{
    /// <summary>
    /// Each method builds its own executor, parameters and result list, so an instance carries
    /// nothing from one call to the next. The shared object from _getInstance therefore behaves the
    /// same as a newly constructed one.
    /// </summary>
    public class Questionare
    {

        /// <summary>
        /// Holds the shared instance; it stays null until _getInstance is first read and is
        /// assigned only once after that.
        /// </summary>
        private static Questionare question = null;
        /// <summary>
        /// Creates the shared instance on the first read and returns it. Two reads in a row return
        /// the same object, because the second read finds the field already set.
        /// </summary>
        public static  Questionare _getInstance
        {
            get
            {
                if (question == null)
                {
                    question = new Questionare();
                }
                return question;
            }
        }
        /// <summary>
        /// Not filled by the objective-question methods, which build and return their own list on
        /// each call.
        /// </summary>
        List<BusinessLayer.VALRIVEX.BO.Questionare> objQuestionareList { get; set; }
        /// <summary>
        /// Not filled by ImportQuestionSubjective, which builds and returns its own list on each
        /// call.
        /// </summary>
        List<BusinessLayer.VALRIVEX.BO.QuestionareSubjective> objQuestionareSubjectiveList { get; set; }
        public BusinessLayer.VALRIVEX.BO.ResponseQuestionare SaveUpdateQuestionare(BusinessLayer.VALRIVEX.BO.Questionare objQuestionare)
        {
            BusinessLayer.VALRIVEX.BO.ResponseQuestionare obj = null;
            Hashtable htParam;

            try
            {
                htParam = new Hashtable();
                // Reads the connection string from the "Setting" hashtable in application state,
                // so this works only while HttpContext.Current is set. Outside a request, or with
                // no Setting entry, the lookup throws and the catch below returns code "0".
                var oCEunify = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                var dset = new DataSet();
                var tableNames = new string[]
                {
                    "QuestionMaster"
                };
                var oSp = new SpParameters();
                // ModuleID is the only input typed as Int32 here; the other values go as strings.
                oSp.Add("@ModuleID", DbType.Int32, objQuestionare.ModuleID, ParameterDirection.Input);
                // Typed as String, so the integer QuestionID reaches the procedure in its text
                // form, for example 42 as "42".
                oSp.Add("@QuestionID", DbType.String, objQuestionare.QuestionID, ParameterDirection.Input);
                oSp.Add("@Question", DbType.String, objQuestionare.Question, ParameterDirection.Input);
                oSp.Add("@AnswerOption1", DbType.String, objQuestionare.AnswerOption1, ParameterDirection.Input);
                oSp.Add("@AnswerOption2", DbType.String, objQuestionare.AnswerOption2, ParameterDirection.Input);
                oSp.Add("@AnswerOption3", DbType.String, objQuestionare.AnswerOption3, ParameterDirection.Input);
                oSp.Add("@AnswerOption4", DbType.String, objQuestionare.AnswerOption4, ParameterDirection.Input);
                oSp.Add("@CorrectOption", DbType.String, objQuestionare.CorrectOption, ParameterDirection.Input);
                oSp.Add("@QuestionImage", DbType.String, objQuestionare.QuestionImage, ParameterDirection.Input);
                oSp.Add("@InsertedUserID", DbType.String, objQuestionare.InsertedUserID, ParameterDirection.Input);
                // The IP address comes from CommonMethods at call time, not from the business
                // object.
                oSp.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);

                // The output parameters start at 0 and an empty string; the values read back
                // afterwards are whatever the procedure set.
                oSp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                oSp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // ExecuteDBQuery runs the procedure without filling a DataSet, so only the output
                // parameters report the result.
                oCEunify.ExecuteDBQuery(CommandType.StoredProcedure, "SP_AddUpdateQuestion", oSp);

                // Convert.ToString turns a null or DBNull output value into an empty string
                // instead of throwing.
                string respcode = Convert.ToString(oSp.GetOutputParamValue("@Rcode"));
                string respmsg = Convert.ToString(oSp.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.Questionare> objQuestionareList = new List<BusinessLayer.VALRIVEX.BO.Questionare>();
                // Wraps the numeric code as a QuestionID in a one-item list, so an @Rcode of 1
                // gives one item with QuestionID 1. An empty code makes Convert.ToInt32 throw, and
                // the catch then returns code "0" with a null list.
                objQuestionareList.Add(new BusinessLayer.VALRIVEX.BO.Questionare { QuestionID = Convert.ToInt32(respcode) });
                obj = new BusinessLayer.VALRIVEX.BO.ResponseQuestionare();
                obj.responseCode = respcode;
                obj.responseMessage = respmsg;
                obj.responseObject = objQuestionareList;
            }
            catch (Exception ex)
            {
                // Any failure above, including the conversion of the code, discards partial
                // results. A null responseObject is what tells this path apart from a procedure
                // that itself returned 0, which still yields a one-item list.
                obj = new BusinessLayer.VALRIVEX.BO.ResponseQuestionare();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
                obj.responseObject = null;
                return obj;
            }
            finally { }
            return obj;
        }
        /// <summary>
        /// Sends Action and QuestionID to SP_GETDelQuestionList and maps the single returned table
        /// to question objects with exam, module, text, options and correct option. The same
        /// mapping runs whatever Action selects. Every returned table must therefore carry these
        /// columns, because a missing column makes the DataRow indexer throw and the call reports
        /// code "0".
        /// </summary>
        public BusinessLayer.VALRIVEX.BO.ResponseQuestionare GetDeleteQuestionList(BusinessLayer.VALRIVEX.BO.Questionare objQuestionare)
        {
            try
            {
                Hashtable htParam = new Hashtable();
                var oCEunify = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                var dset = new DataSet();

                var tableNames = new string[]
                {
                    "QuestionMaster"
                };

                var oSp = new SpParameters();
                // Action is forwarded as text and is not interpreted here; the result is read with
                // the same column mapping whichever branch the procedure takes.
                oSp.Add("@Action", DbType.String, objQuestionare.Action, ParameterDirection.Input);
                oSp.Add("@QuestionID", DbType.Int32, objQuestionare.QuestionID, ParameterDirection.Input);
                oSp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                oSp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Fills dset with the procedure's result set; the output parameters are read only
                // after this call returns.
                oCEunify.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETDelQuestionList", dset, tableNames, oSp);

                string rCode = Convert.ToString(oSp.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(oSp.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.VALRIVEX.BO.Questionare> objQuestionareList = new List<BusinessLayer.VALRIVEX.BO.Questionare>();
                // Rows are mapped only when exactly one table comes back. Zero tables or more than
                // one leave the list empty, while rCode and rMessage are still returned.
                if (dset != null && dset.Tables.Count == 1)
                {
                    foreach (DataRow dataRow in dset.Tables[0].Rows)
                    {
                        // The ModuleTitle column feeds ModuleName. Text columns go through
                        // Convert.ToString, so a NULL becomes an empty string. A NULL in
                        // QuestionID or ModuleID makes Convert.ToInt32 throw, and the whole call
                        // falls to the catch.
                        objQuestionareList.Add(new BusinessLayer.VALRIVEX.BO.Questionare
                        {
                            QuestionID = Convert.ToInt32(dataRow["QuestionID"]),
                            ModuleID = Convert.ToInt32(dataRow["ModuleID"]),
                            ExamName = Convert.ToString(dataRow["ExamName"]),
                            ModuleName = Convert.ToString(dataRow["ModuleTitle"]),
                            Question = Convert.ToString(dataRow["Question"]),
                            AnswerOption1 = Convert.ToString(dataRow["AnswerOption1"]),
                            AnswerOption2 = Convert.ToString(dataRow["AnswerOption2"]),
                            AnswerOption3 = Convert.ToString(dataRow["AnswerOption3"]),
                            AnswerOption4 = Convert.ToString(dataRow["AnswerOption4"]),
                            CorrectOption = Convert.ToString(dataRow["CorrectOption"])
                        });
                    }
                }
                // Returns the procedure's code and message with the mapped list, which is empty
                // rather than null when no rows came back.
                var ResponseList = new BusinessLayer.VALRIVEX.BO.ResponseQuestionare
                {
                    responseCode = rCode,
                    responseMessage = rMessage,
                    responseObject = objQuestionareList
                };
                return ResponseList;
            }
            catch (Exception ex)
            {
                // Returns code "0" with the exception message and no list; rows mapped before the
                // failure are not returned.
                var st = new StackTrace();
                var ResponseList = new BusinessLayer.VALRIVEX.BO.ResponseQuestionare
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
                return ResponseList;
            }
            finally
            {

            }
        }
        /// <summary>
        /// Passes the caller's SelectedID text to SP_DeleteSelectedQuestionList and maps any
        /// returned rows exactly as GetDeleteQuestionList does. The string is forwarded as is; its
        /// format is not checked here.
        /// </summary>
        public BusinessLayer.VALRIVEX.BO.ResponseQuestionare DeleteSelectedQuestionList(BusinessLayer.VALRIVEX.BO.Questionare objQuestionare)
        {
            try
            {
                Hashtable htParam = new Hashtable();
                var oCEunify = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                var dset = new DataSet();

                var tableNames = new string[]
                {
                    "QuestionMaster"
                };

                var oSp = new SpParameters();
                oSp.Add("@selectedid", DbType.String, objQuestionare.SelectedID, ParameterDirection.Input);
                oSp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                oSp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                oCEunify.ExecuteDataSet(CommandType.StoredProcedure, "SP_DeleteSelectedQuestionList", dset, tableNames, oSp);

                string rCode = Convert.ToString(oSp.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(oSp.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.VALRIVEX.BO.Questionare> objQuestionareList = new List<BusinessLayer.VALRIVEX.BO.Questionare>();
                // As in the other list methods, rows are read only from a single result table. A
                // procedure that returns no table still yields its code and message with an empty
                // list.
                if (dset != null && dset.Tables.Count == 1)
                {
                    foreach (DataRow dataRow in dset.Tables[0].Rows)
                    {
                        objQuestionareList.Add(new BusinessLayer.VALRIVEX.BO.Questionare
                        {
                            QuestionID = Convert.ToInt32(dataRow["QuestionID"]),
                            ModuleID = Convert.ToInt32(dataRow["ModuleID"]),
                            ExamName = Convert.ToString(dataRow["ExamName"]),
                            ModuleName = Convert.ToString(dataRow["ModuleTitle"]),
                            Question = Convert.ToString(dataRow["Question"]),
                            AnswerOption1 = Convert.ToString(dataRow["AnswerOption1"]),
                            AnswerOption2 = Convert.ToString(dataRow["AnswerOption2"]),
                            AnswerOption3 = Convert.ToString(dataRow["AnswerOption3"]),
                            AnswerOption4 = Convert.ToString(dataRow["AnswerOption4"]),
                            CorrectOption = Convert.ToString(dataRow["CorrectOption"])
                        });
                    }
                }
                // The response carries the procedure's own code, even when the list is empty.
                var ResponseList = new BusinessLayer.VALRIVEX.BO.ResponseQuestionare
                {
                    responseCode = rCode,
                    responseMessage = rMessage,
                    responseObject = objQuestionareList
                };
                return ResponseList;
            }
            catch (Exception ex)
            {
                var st = new StackTrace();
                var ResponseList = new BusinessLayer.VALRIVEX.BO.ResponseQuestionare
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
                return ResponseList;
            }
            finally
            {

            }
        }
        /// <summary>
        /// Sends Action, ModuleId and ExamId to SP_GETDelModuleList and maps each returned row to a
        /// module entry. Each entry carries only ModuleID, ModuleName (taken from the ModuleTitle
        /// column) and ModuleType. All other fields of the returned objects keep their defaults.
        /// </summary>
        public BusinessLayer.VALRIVEX.BO.ResponseQuestionare GetDeleteModuleList(BusinessLayer.VALRIVEX.BO.Questionare objQuestionare)
        {
            try
            {
                Hashtable htParam = new Hashtable();
                var oCEunify = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                var dset = new DataSet();

                var tableNames = new string[]
                {
                    "ModuleMaster"
                };

                var oSp = new SpParameters();
                oSp.Add("@Action", DbType.String, objQuestionare.Action, ParameterDirection.Input);
                oSp.Add("@ModuleId", DbType.Int32, objQuestionare.ModuleID, ParameterDirection.Input);
                // ModuleId and ExamId both go as Int32; the procedure decides how they combine
                // with Action.
                oSp.Add("@ExamId", DbType.Int32, objQuestionare.ExamId, ParameterDirection.Input);
                oSp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                oSp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                oCEunify.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETDelModuleList", dset, tableNames, oSp);

                string rCode = Convert.ToString(oSp.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(oSp.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.VALRIVEX.BO.Questionare> objQuestionareList = new List<BusinessLayer.VALRIVEX.BO.Questionare>();
                if (dset != null && dset.Tables.Count == 1)
                {
                    foreach (DataRow dataRow in dset.Tables[0].Rows)
                    {
                        // ModuleType is copied as the procedure's own text, whereas
                        // GetExamModuleList derives it from ModuleTypeId.
                        objQuestionareList.Add(new BusinessLayer.VALRIVEX.BO.Questionare
                        {
                            ModuleID = Convert.ToInt32(dataRow["ModuleID"]),
                            ModuleName = Convert.ToString(dataRow["ModuleTitle"]),
                            ModuleType = Convert.ToString(dataRow["ModuleType"])
                        });
                    }
                }
                var ResponseList = new BusinessLayer.VALRIVEX.BO.ResponseQuestionare
                {
                    responseCode = rCode,
                    responseMessage = rMessage,
                    responseObject = objQuestionareList
                };
                return ResponseList;
            }
            catch (Exception ex)
            {
                var st = new StackTrace();
                var ResponseList = new BusinessLayer.VALRIVEX.BO.ResponseQuestionare
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
                return ResponseList;
            }
            finally
            {

            }
        }
        /// <summary>
        /// Lists the questions of one module by calling SP_GETQuestionListModuleWise with ModuleId
        /// alone. Each question carries branch, exam, options, correct option, image and marks. The
        /// subjective variant below calls the same procedure but reads a different set of columns;
        /// each method needs every column it reads to be present.
        /// </summary>
        public BusinessLayer.VALRIVEX.BO.ResponseQuestionare GetQuestionListExamModuleWise(BusinessLayer.VALRIVEX.BO.Questionare objQuestionare)
        {
            try
            {
                Hashtable htParam = new Hashtable();
                var oCEunify = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                var dset = new DataSet();

                var tableNames = new string[]
                {
                    "ModuleMaster"
                };

                var oSp = new SpParameters();
                oSp.Add("@ModuleId", DbType.Int32, objQuestionare.ModuleID, ParameterDirection.Input);
                oSp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                oSp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Only ModuleId is sent; the branch, exam and module columns all come back from
                // the procedure.
                oCEunify.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETQuestionListModuleWise", dset, tableNames, oSp);

                string rCode = Convert.ToString(oSp.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(oSp.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.VALRIVEX.BO.Questionare> objQuestionareList = new List<BusinessLayer.VALRIVEX.BO.Questionare>();
                if (dset != null && dset.Tables.Count == 1)
                {
                    foreach (DataRow dataRow in dset.Tables[0].Rows)
                    {
                        // The QuestionMarks column feeds QuestionMark. BranchId, ModuleID,
                        // QuestionID and QuestionMarks go through Convert.ToInt32 with no NULL
                        // check, so a NULL in any of them ends the call with code "0". Text
                        // columns holding NULL come through as empty strings.
                        objQuestionareList.Add(new BusinessLayer.VALRIVEX.BO.Questionare
                        {
                            BranchId = Convert.ToInt32(dataRow["BranchId"]),
                            BranchName = Convert.ToString(dataRow["BranchName"]),
                            ModuleID = Convert.ToInt32(dataRow["ModuleID"]),
                            ExamName = Convert.ToString(dataRow["ExamName"]),
                            ModuleName = Convert.ToString(dataRow["ModuleTitle"]),
                            Question = Convert.ToString(dataRow["Question"]),
                            QuestionID = Convert.ToInt32(dataRow["QuestionID"]),
                            AnswerOption1 = Convert.ToString(dataRow["AnswerOption1"]),
                            AnswerOption2 = Convert.ToString(dataRow["AnswerOption2"]),
                            AnswerOption3 = Convert.ToString(dataRow["AnswerOption3"]),
                            AnswerOption4 = Convert.ToString(dataRow["AnswerOption4"]),
                            CorrectOption = Convert.ToString(dataRow["CorrectOption"]),
                            QuestionImage = Convert.ToString(dataRow["QuestionImage"]),
                            QuestionMark = Convert.ToInt32(dataRow["QuestionMarks"])
                        });
                    }
                }
                var ResponseList = new BusinessLayer.VALRIVEX.BO.ResponseQuestionare
                {
                    responseCode = rCode,
                    responseMessage = rMessage,
                    responseObject = objQuestionareList
                };
                return ResponseList;
            }
            catch (Exception ex)
            {
                var st = new StackTrace();
                var ResponseList = new BusinessLayer.VALRIVEX.BO.ResponseQuestionare
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
                return ResponseList;
            }
            finally
            {

            }
        }

        /// <summary>
        /// Calls the same SP_GETQuestionListModuleWise with the same ModuleId as
        /// GetQuestionListExamModuleWise. It also maps ExamId, but leaves the answer options and
        /// correct option unset on the returned objects.
        /// </summary>
        public BusinessLayer.VALRIVEX.BO.ResponseQuestionare GetQuestionListExamModuleWiseSubjective(BusinessLayer.VALRIVEX.BO.Questionare objQuestionare)
        {
            try
            {
                Hashtable htParam = new Hashtable();
                var oCEunify = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                var dset = new DataSet();

                var tableNames = new string[]
                {
                    "ModuleMaster"
                };

                var oSp = new SpParameters();
                oSp.Add("@ModuleId", DbType.Int32, objQuestionare.ModuleID, ParameterDirection.Input);
                oSp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                oSp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Same procedure and parameters as the method above; only the column mapping that
                // follows differs.
                oCEunify.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETQuestionListModuleWise", dset, tableNames, oSp);

                string rCode = Convert.ToString(oSp.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(oSp.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.VALRIVEX.BO.Questionare> objQuestionareList = new List<BusinessLayer.VALRIVEX.BO.Questionare>();
                if (dset != null && dset.Tables.Count == 1)
                {
                    foreach (DataRow dataRow in dset.Tables[0].Rows)
                    {
                        // ExamId, BranchId, ModuleID, QuestionID and QuestionMarks must all be
                        // present and non-NULL; any of them missing or NULL sends the call to the
                        // catch.
                        objQuestionareList.Add(new BusinessLayer.VALRIVEX.BO.Questionare
                        {
                            BranchId = Convert.ToInt32(dataRow["BranchId"]),
                            BranchName = Convert.ToString(dataRow["BranchName"]),
                            ExamId = Convert.ToInt32(dataRow["ExamId"]),
                            ModuleID = Convert.ToInt32(dataRow["ModuleID"]),
                            ExamName = Convert.ToString(dataRow["ExamName"]),
                            ModuleName = Convert.ToString(dataRow["ModuleTitle"]),
                            Question = Convert.ToString(dataRow["Question"]),
                            QuestionID = Convert.ToInt32(dataRow["QuestionID"]),
                            QuestionMark = Convert.ToInt32(dataRow["QuestionMarks"]),
                            QuestionImage = Convert.ToString(dataRow["QuestionImage"])
                        });
                    }
                }
                var ResponseList = new BusinessLayer.VALRIVEX.BO.ResponseQuestionare
                {
                    responseCode = rCode,
                    responseMessage = rMessage,
                    responseObject = objQuestionareList
                };
                return ResponseList;
            }
            catch (Exception ex)
            {
                var st = new StackTrace();
                var ResponseList = new BusinessLayer.VALRIVEX.BO.ResponseQuestionare
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
                return ResponseList;
            }
            finally
            {

            }
        }
        /// <summary>
        /// Sends ExamId, ExamStatus, Reason and UserId to SP_Finalizeunfinalizeexam and returns
        /// only the procedure's code and message. Like the save methods, it also wraps the code as
        /// a QuestionID in a one-item list. ExamStatus and Reason are forwarded as text without
        /// checks.
        /// </summary>
        public BusinessLayer.VALRIVEX.BO.ResponseQuestionare FinalizeUnfinalizeExam(BusinessLayer.VALRIVEX.BO.Questionare objExam)
        {
            BusinessLayer.VALRIVEX.BO.ResponseQuestionare obj = null;
            Hashtable htParam;

            try
            {
                htParam = new Hashtable();
                var oCEunify = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                var dset = new DataSet();
                var tableNames = new string[]
                {
                    "QuestionMaster"
                };
                var oSp = new SpParameters();
                // ExamId and UserId go as Int32; ExamStatus and Reason go as text.
                oSp.Add("@ExamId", DbType.Int32, objExam.ExamId, ParameterDirection.Input);
                oSp.Add("@ExamStatus", DbType.String, objExam.ExamStatus, ParameterDirection.Input);
                oSp.Add("@Reason", DbType.String, objExam.Reason, ParameterDirection.Input);
                oSp.Add("@UserId", DbType.Int32, objExam.UserId, ParameterDirection.Input);
                oSp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                oSp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // No result set is read; any change is reported through the output parameters
                // alone.
                oCEunify.ExecuteDBQuery(CommandType.StoredProcedure, "SP_Finalizeunfinalizeexam", oSp);

                string respcode = Convert.ToString(oSp.GetOutputParamValue("@Rcode"));
                string respmsg = Convert.ToString(oSp.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.Questionare> objQuestionareList = new List<BusinessLayer.VALRIVEX.BO.Questionare>();
                // Convert.ToInt32 runs inside the try, so a non-numeric code is reported as "0"
                // with the conversion error message instead of the procedure's own message.
                objQuestionareList.Add(new BusinessLayer.VALRIVEX.BO.Questionare { QuestionID = Convert.ToInt32(respcode) });
                var ResponseList = new BusinessLayer.VALRIVEX.BO.ResponseQuestionare
                {
                    responseCode = respcode,
                    responseMessage = respmsg,
                    responseObject = objQuestionareList
                };
                return ResponseList;
            }
            catch (Exception ex)
            {
                var st = new StackTrace();
                var ResponseList = new BusinessLayer.VALRIVEX.BO.ResponseQuestionare
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
                return ResponseList;
            }
            finally { }
        }
        public BusinessLayer.VALRIVEX.BO.ResponseQuestionare ImportQuestion(BusinessLayer.VALRIVEX.BO.Questionare objQuestionare)
        {
            BusinessLayer.VALRIVEX.BO.ResponseQuestionare obj = null;
            Hashtable htParam;

            try
            {
                htParam = new Hashtable();
                var oCEunify = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                var dset = new DataSet();
                var tableNames = new string[]
                {
                    "Question"
                };
                // Columns added by name alone are string columns, so every value is stored as
                // text. Their order must match the server's table type, because SqlClient maps the
                // columns of a structured DataTable parameter by position.
                DataTable oStructuredValue = new DataTable();
                oStructuredValue.Columns.Add("Question");
                oStructuredValue.Columns.Add("AnswerOption1");
                oStructuredValue.Columns.Add("AnswerOption2");
                oStructuredValue.Columns.Add("AnswerOption3");
                oStructuredValue.Columns.Add("AnswerOption4");
                oStructuredValue.Columns.Add("CorrectOption");

                // Copies items in list order. An empty lstExcel sends an empty table; a null
                // lstExcel makes the foreach throw, and the call returns code "0".
                foreach (BusinessLayer.VALRIVEX.BO.ExcelQuestionareImport item in objQuestionare.lstExcel)
                {
                    oStructuredValue.Rows.Add(item.Question, item.AnswerOption1, item.AnswerOption2, item.AnswerOption3, item.AnswerOption4, item.CorrectOption);
                }
                var oSp = new SpParameters();
                // AddSQL is used here because the value needs SqlDbType.Structured, which DbType
                // cannot express.
                oSp.AddSQL("@lstExcel", SqlDbType.Structured, oStructuredValue, ParameterDirection.Input);
                // ExamId and ModuleID are sent typed as strings, so their text forms reach the
                // procedure.
                oSp.Add("@examid", System.Data.DbType.String, objQuestionare.ExamId, ParameterDirection.Input);
                oSp.Add("@moduleid", System.Data.DbType.String, objQuestionare.ModuleID, ParameterDirection.Input);
                oSp.Add("@InsertedUserID", System.Data.DbType.String, objQuestionare.InsertedUserID, ParameterDirection.Input);
                oSp.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                oSp.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                oSp.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);

                oCEunify.ExecuteDBQuery(CommandType.StoredProcedure, "sp_ImportQuestionare", oSp);

                string respcode = Convert.ToString(oSp.GetOutputParamValue("@Rcode"));
                string respmsg = Convert.ToString(oSp.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.Questionare> objQuestionareList = new List<BusinessLayer.VALRIVEX.BO.Questionare>();
                // Same code-as-QuestionID wrapping as SaveUpdateQuestionare. A code of 5 gives one
                // item with QuestionID 5, not the IDs of the imported rows.
                objQuestionareList.Add(new BusinessLayer.VALRIVEX.BO.Questionare { QuestionID = Convert.ToInt32(respcode) });
                obj = new BusinessLayer.VALRIVEX.BO.ResponseQuestionare();
                obj.responseCode = respcode;
                obj.responseMessage = respmsg;
                obj.responseObject = objQuestionareList;
            }
            catch (Exception ex)
            {
                obj = new BusinessLayer.VALRIVEX.BO.ResponseQuestionare();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
                obj.responseObject = null;
                return obj;
            }
            finally { }
            return obj;
        }
        /// <summary>
        /// Subjective counterpart of ImportQuestion: each ExcelQuestionareSubjectiveImport row
        /// contributes its question text and marks to the table sent to
        /// sp_ImportQuestionareSubjective. The exam, module, user and IP parameters are the same as
        /// in ImportQuestion. It returns ResponseQuestionareSubjective, whose list holds
        /// QuestionareSubjective items.
        /// </summary>
        public BusinessLayer.VALRIVEX.BO.ResponseQuestionareSubjective ImportQuestionSubjective(BusinessLayer.VALRIVEX.BO.QuestionareSubjective objQuestionare)
        {
            BusinessLayer.VALRIVEX.BO.ResponseQuestionareSubjective obj = null;
            Hashtable htParam;

            try
            {
                htParam = new Hashtable();
                var oCEunify = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                var dset = new DataSet();
                var tableNames = new string[]
                {
                    "Question"
                };
                // Only two columns, Question then QuestionMarks, in this order. Marks are stored
                // as text in this table, so 5 becomes "5".
                DataTable oStructuredValue = new DataTable();
                oStructuredValue.Columns.Add("Question");
                oStructuredValue.Columns.Add("QuestionMarks");

                foreach (BusinessLayer.VALRIVEX.BO.ExcelQuestionareSubjectiveImport item in objQuestionare.lstExcel)
                {
                    oStructuredValue.Rows.Add(item.Question, item.QuestionMarks);
                }
                var oSp = new SpParameters();
                oSp.AddSQL("@lstExcel", SqlDbType.Structured, oStructuredValue, ParameterDirection.Input);
                oSp.Add("@examid", System.Data.DbType.String, objQuestionare.ExamId, ParameterDirection.Input);
                oSp.Add("@moduleid", System.Data.DbType.String, objQuestionare.ModuleID, ParameterDirection.Input);
                oSp.Add("@InsertedUserID", System.Data.DbType.String, objQuestionare.InsertedUserID, ParameterDirection.Input);
                oSp.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                oSp.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                oSp.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);

                oCEunify.ExecuteDBQuery(CommandType.StoredProcedure, "sp_ImportQuestionareSubjective", oSp);

                string respcode = Convert.ToString(oSp.GetOutputParamValue("@Rcode"));
                string respmsg = Convert.ToString(oSp.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.QuestionareSubjective> objQuestionareSubjectiveList = new List<BusinessLayer.VALRIVEX.BO.QuestionareSubjective>();
                // Wraps the code in a QuestionareSubjective, so callers get a different item type
                // from the objective import, though it holds the same single code.
                objQuestionareSubjectiveList.Add(new BusinessLayer.VALRIVEX.BO.QuestionareSubjective { QuestionID = Convert.ToInt32(respcode) });
                obj = new BusinessLayer.VALRIVEX.BO.ResponseQuestionareSubjective();
                obj.responseCode = respcode;
                obj.responseMessage = respmsg;
                obj.responseObject = objQuestionareSubjectiveList;
            }
            catch (Exception ex)
            {
                obj = new BusinessLayer.VALRIVEX.BO.ResponseQuestionareSubjective();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
                obj.responseObject = null;
                return obj;
            }
            finally { }
            return obj;
        }
        /// <summary>
        /// Sends a student, a module and the acting user to SP_ResetExamStudentwise and returns the
        /// code and message. The code is also wrapped as a QuestionID in a one-item list.
        /// </summary>
        public BusinessLayer.VALRIVEX.BO.ResponseQuestionare ResetExamStudentwise(BusinessLayer.VALRIVEX.BO.Questionare objQuestionare)
        {
            BusinessLayer.VALRIVEX.BO.ResponseQuestionare obj = null;
            Hashtable htParam;

            try
            {
                htParam = new Hashtable();
                var oCEunify = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                var dset = new DataSet();
                var tableNames = new string[]
                {
                    "QuestionMaster"
                };
                var oSp = new SpParameters();
                // StudentID goes as Int32, while ModuleID and InsertedUserID go as strings.
                oSp.Add("@StudentId", DbType.Int32, objQuestionare.StudentID, ParameterDirection.Input);
                oSp.Add("@ModuleId", DbType.String, objQuestionare.ModuleID, ParameterDirection.Input);
                oSp.Add("@InsertedUserID", DbType.String, objQuestionare.InsertedUserID, ParameterDirection.Input);
                oSp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                oSp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // No result set is read; only the output parameters carry the outcome.
                oCEunify.ExecuteDBQuery(CommandType.StoredProcedure, "SP_ResetExamStudentwise", oSp);

                string respcode = Convert.ToString(oSp.GetOutputParamValue("@Rcode"));
                string respmsg = Convert.ToString(oSp.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.Questionare> objQuestionareList = new List<BusinessLayer.VALRIVEX.BO.Questionare>();
                objQuestionareList.Add(new BusinessLayer.VALRIVEX.BO.Questionare { QuestionID = Convert.ToInt32(respcode) });
                obj = new BusinessLayer.VALRIVEX.BO.ResponseQuestionare();
                obj.responseCode = respcode;
                obj.responseMessage = respmsg;
                obj.responseObject = objQuestionareList;
            }
            catch (Exception ex)
            {
                obj = new BusinessLayer.VALRIVEX.BO.ResponseQuestionare();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
                obj.responseObject = null;
                return obj;
            }
            finally { }
            return obj;
        }

        /// <summary>
        /// Saves one question with its marks through SP_AddUpdateQuestionSubjective: module,
        /// QuestionID, text, image, marks, inserting user and IP address, with no answer options.
        /// Unlike ImportQuestionSubjective, it takes and returns the objective Questionare types.
        /// </summary>
        public BusinessLayer.VALRIVEX.BO.ResponseQuestionare SaveUpdateQuestionareSubjective(BusinessLayer.VALRIVEX.BO.Questionare objQuestionare)
        {
            BusinessLayer.VALRIVEX.BO.ResponseQuestionare obj = null;
            Hashtable htParam;

            try
            {
                htParam = new Hashtable();
                var oCEunify = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                var dset = new DataSet();
                var tableNames = new string[]
                {
                    "QuestionMaster"
                };
                var oSp = new SpParameters();
                oSp.Add("@ModuleID", DbType.Int32, objQuestionare.ModuleID, ParameterDirection.Input);
                oSp.Add("@QuestionID", DbType.String, objQuestionare.QuestionID, ParameterDirection.Input);
                oSp.Add("@Question", DbType.String, objQuestionare.Question, ParameterDirection.Input);
                oSp.Add("@QuestionImage", DbType.String, objQuestionare.QuestionImage, ParameterDirection.Input);

                // QuestionMark is sent as Int32 here, while the import path sends marks as table
                // text.
                oSp.Add("@QuestionMark", DbType.Int32, objQuestionare.QuestionMark, ParameterDirection.Input);
                oSp.Add("@InsertedUserID", DbType.String, objQuestionare.InsertedUserID, ParameterDirection.Input);
                oSp.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);

                oSp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                oSp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                oCEunify.ExecuteDBQuery(CommandType.StoredProcedure, "SP_AddUpdateQuestionSubjective", oSp);

                string respcode = Convert.ToString(oSp.GetOutputParamValue("@Rcode"));
                string respmsg = Convert.ToString(oSp.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.Questionare> objQuestionareList = new List<BusinessLayer.VALRIVEX.BO.Questionare>();
                objQuestionareList.Add(new BusinessLayer.VALRIVEX.BO.Questionare { QuestionID = Convert.ToInt32(respcode) });
                obj = new BusinessLayer.VALRIVEX.BO.ResponseQuestionare();
                obj.responseCode = respcode;
                obj.responseMessage = respmsg;
                obj.responseObject = objQuestionareList;
            }
            catch (Exception ex)
            {
                obj = new BusinessLayer.VALRIVEX.BO.ResponseQuestionare();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
                obj.responseObject = null;
                return obj;
            }
            finally { }
            return obj;
        }

        /// <summary>
        /// Lists exams and their modules for one branch from SP_GetExamModuleList, one object per
        /// returned row. Each object holds exam details, start date text, final status, module
        /// title and question summary. It also gets a module type label derived from ModuleTypeId.
        /// </summary>
        public BusinessLayer.VALRIVEX.BO.ResponseQuestionare GetExamModuleList(BusinessLayer.VALRIVEX.BO.Questionare objQuestionare)
        {
            try
            {
                Hashtable htParam = new Hashtable();
                var oCEunify = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                var dset = new DataSet();

                var tableNames = new string[]
                {
                    "QuestionMaster"
                };

                var oSp = new SpParameters();
                // BranchId is the only filter sent; every row returned for it becomes one list
                // item.
                oSp.Add("@BranchId", DbType.Int32, objQuestionare.BranchId, ParameterDirection.Input);
                oSp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                oSp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                oCEunify.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetExamModuleList", dset, tableNames, oSp);

                string rCode = Convert.ToString(oSp.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(oSp.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.VALRIVEX.BO.Questionare> objQuestionareList = new List<BusinessLayer.VALRIVEX.BO.Questionare>();
                if (dset != null && dset.Tables.Count == 1)
                {
                    foreach (DataRow dataRow in dset.Tables[0].Rows)
                    {
                        // Any ModuleTypeId other than 2 is labelled Objective: 1 gives
                        // "Objective", 2 gives "Subjective" and 3 also gives "Objective". A NULL
                        // ModuleTypeId makes Convert.ToInt32 throw and ends the call with code
                        // "0".
                        string moduletype = "Objective";
                        if (Convert.ToInt32(dataRow["ModuleTypeId"]) == 2)
                        {
                            moduletype = "Subjective";
                        }
                        // ExamFinalStatus falls back to 0 when NULL; otherwise it is parsed from
                        // the column's text, so a stored 1 becomes 1. ExamStartDate is taken as
                        // text from the NewExamStartDate column.
                        objQuestionareList.Add(new BusinessLayer.VALRIVEX.BO.Questionare
                        {
                            ExamId = Convert.ToInt32(dataRow["ExamId"]),
                            ExamName = Convert.ToString(dataRow["ExamName"]),
                            SubjectName = Convert.ToString(dataRow["SubjectName"]),
                            ClassName = Convert.ToString(dataRow["ClassName"]),
                            ExamStartDate = Convert.ToString(dataRow["NewExamStartDate"]),
                            ExamFinalStatus = dataRow["ExamFinalStatus"] == DBNull.Value || dataRow["ExamFinalStatus"] == null ? 0 : Convert.ToInt32(dataRow["ExamFinalStatus"].ToString()),
                            ModuleID = Convert.ToInt32(dataRow["ModuleID"]),
                            ModuleTitle = Convert.ToString(dataRow["ModuleTitle"]),
                            QuestionSummery = Convert.ToString(dataRow["QuestionSummery"]),
                            ModuleTypeId = Convert.ToInt32(dataRow["ModuleTypeId"]),
                            ModuleType = moduletype,
                        });
                    }
                }
                var ResponseList = new BusinessLayer.VALRIVEX.BO.ResponseQuestionare
                {
                    responseCode = rCode,
                    responseMessage = rMessage,
                    responseObject = objQuestionareList
                };
                return ResponseList;
            }
            catch (Exception ex)
            {
                var st = new StackTrace();
                var ResponseList = new BusinessLayer.VALRIVEX.BO.ResponseQuestionare
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
                return ResponseList;
            }
            finally
            {

            }
        }
        /// <summary>
        /// Lists one module's questions from SP_GetQuestionList and accepts NULLs that the other
        /// list methods reject. Missing options and a missing correct option show as "-", a missing
        /// image as an empty string and missing marks as 0. ModuleID and QuestionID are still
        /// converted without a check and must be non-NULL.
        /// </summary>
        public BusinessLayer.VALRIVEX.BO.ResponseQuestionare GetQuestionListNew(BusinessLayer.VALRIVEX.BO.Questionare objQuestionare)
        {
            try
            {
                Hashtable htParam = new Hashtable();
                var oCEunify = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                var dset = new DataSet();

                var tableNames = new string[]
                {
                    "ModuleMaster"
                };

                var oSp = new SpParameters();
                oSp.Add("@ModuleId", DbType.Int32, objQuestionare.ModuleID, ParameterDirection.Input);
                oSp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                oSp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Only ModuleId is passed; the result columns and their NULL handling are set in
                // the mapping below.
                oCEunify.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetQuestionList", dset, tableNames, oSp);

                string rCode = Convert.ToString(oSp.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(oSp.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.VALRIVEX.BO.Questionare> objQuestionareList = new List<BusinessLayer.VALRIVEX.BO.Questionare>();
                if (dset != null && dset.Tables.Count == 1)
                {
                    foreach (DataRow dataRow in dset.Tables[0].Rows)
                    {
                        // A row with NULL AnswerOption3 and NULL QuestionMarks yields
                        // AnswerOption3 "-" and QuestionMark 0. A non-NULL marks value such as 4
                        // is parsed from its text to 4.
                        objQuestionareList.Add(new BusinessLayer.VALRIVEX.BO.Questionare
                        {
                            ModuleID = Convert.ToInt32(dataRow["ModuleID"]),
                            Question = Convert.ToString(dataRow["Question"]),
                            QuestionID = Convert.ToInt32(dataRow["QuestionID"]),
                            AnswerOption1 = dataRow["AnswerOption1"] == DBNull.Value || dataRow["AnswerOption1"] == null ? "-" : Convert.ToString(dataRow["AnswerOption1"].ToString()),
                            AnswerOption2 = dataRow["AnswerOption2"] == DBNull.Value || dataRow["AnswerOption2"] == null ? "-" : Convert.ToString(dataRow["AnswerOption2"].ToString()),
                            AnswerOption3 = dataRow["AnswerOption3"] == DBNull.Value || dataRow["AnswerOption3"] == null ? "-" : Convert.ToString(dataRow["AnswerOption3"].ToString()),
                            AnswerOption4 = dataRow["AnswerOption4"] == DBNull.Value || dataRow["AnswerOption4"] == null ? "-" : Convert.ToString(dataRow["AnswerOption4"].ToString()),
                            CorrectOption = dataRow["CorrectOption"] == DBNull.Value || dataRow["CorrectOption"] == null ? "-" : Convert.ToString(dataRow["CorrectOption"].ToString()),
                            QuestionImage = dataRow["QuestionImage"] == DBNull.Value || dataRow["QuestionImage"] == null ? "" : Convert.ToString(dataRow["QuestionImage"].ToString()),
                            QuestionMark = dataRow["QuestionMarks"] == DBNull.Value || dataRow["QuestionMarks"] == null ? 0 : Convert.ToInt32(dataRow["QuestionMarks"].ToString()),

                        });
                    }
                }
                // Returns code, message and the list, which is empty when the procedure returned
                // no table or no rows.
                var ResponseList = new BusinessLayer.VALRIVEX.BO.ResponseQuestionare
                {
                    responseCode = rCode,
                    responseMessage = rMessage,
                    responseObject = objQuestionareList
                };
                return ResponseList;
            }
            catch (Exception ex)
            {
                var st = new StackTrace();
                var ResponseList = new BusinessLayer.VALRIVEX.BO.ResponseQuestionare
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
                return ResponseList;
            }
            finally
            {

            }
        }
    }
}
