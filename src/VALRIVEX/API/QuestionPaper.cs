/*
 * Loads and saves question papers and their documents by calling SQL Server stored procedures
 * through the dal CommandExecutor, and returns each result as a ResponseQuestionPaper holding the
 * procedure's @Rcode and @Rmessage outputs plus a list of BO.QuestionPaper objects. Every method
 * reads the connection string from the "Setting" Hashtable in HttpContext.Current.Application, so
 * calls must run inside a web request after that entry has been stored. Saving runs the header
 * procedure first and, only when it reports "1", runs one document procedure per attached document
 * on the same executor and transaction, rolling everything back at the first failing document. The
 * read methods turn DataSet rows into objects, nesting document rows under their paper by header
 * id.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.VALRIVEX.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.VALRIVEX.API
{
    public class QuestionPaper
    {
        /// <summary>
        /// Lazily created shared instance: the first read of _getInstance builds it and every later
        /// read returns that same object.
        /// </summary>
        static QuestionPaper questionpaper;
        public static QuestionPaper _getInstance
        {
            get
            {
                if (questionpaper == null)
                {
                    questionpaper = new QuestionPaper();
                }
                return questionpaper;
            }
        }

        private List<BO.QuestionPaper> objQuestionPaperList { get; set; }

        /// <summary>
        /// BIND question paper years
        /// </summary>
        public ResponseQuestionPaper GetQuestionPaperYear(BO.QuestionPaper objQuestionPaper)
        {
            // Stays null until the try block builds a response; both paths below replace it, so
            // callers never receive null.
            ResponseQuestionPaper objResponse = null;
            try
            {
                Hashtable objSetting = new Hashtable();
                // The cast replaces the empty Hashtable created above; if Application holds no
                // "Setting" entry, objSetting is null, the next line throws, and the catch returns
                // code "0".
                objSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((string)objSetting["ConnectionString"], true);
                DataSet objDataSet = new DataSet();
                // Name given to the first result set the procedure returns; rows are read back by
                // index, not by this name.
                string[] strTablename = { "QuestionPaperYearMaster" };
                SpParameters objSpParams = new SpParameters(RdbmsType.SqlServer);
                // Action and YearId are passed through unchanged, and the stored procedure decides
                // what each action does.
                objSpParams.Add("@Action", DbType.String, objQuestionPaper.Action, ParameterDirection.Input);
                objSpParams.Add("@QPYearMasterId", DbType.Int32, objQuestionPaper.YearId, ParameterDirection.Input);
                // Output placeholders; their values are only available after ExecuteDataSet
                // returns and are read just below.
                objSpParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETDelQuestionPaperYearMasterList", objDataSet, strTablename, objSpParams);
                string strRcode = Convert.ToString(objSpParams.GetOutputParamValue("@Rcode"));
                string strRmessage = Convert.ToString(objSpParams.GetOutputParamValue("@Rmessage"));
                List<BO.QuestionPaper> objQuestionPaperList = new List<BO.QuestionPaper>();
                // Only the first table is checked and read; if it has no rows the list stays empty
                // and the response still carries the procedure's code and message.
                if (objDataSet != null && objDataSet.Tables.Count > 0 && objDataSet.Tables[0] != null)
                {
                    foreach (DataRow dr in objDataSet.Tables[0].Rows)
                    {
                        // Each row maps directly, e.g. YearName 2021, QPYearMasterId 5, IsActive 1
                        // gives Year 2021, YearId 5, IsActive 1; a DBNull in any of these columns
                        // makes Convert.ToInt32 throw, which turns the whole call into a code "0"
                        // response.
                        objQuestionPaperList.Add(new BO.QuestionPaper()
                        {
                            Year = Convert.ToInt32(dr["YearName"]),
                            YearId = Convert.ToInt32(dr["QPYearMasterId"]),
                            IsActive = Convert.ToInt32(dr["IsActive"])
                        });
                    }
                }
                objResponse = new ResponseQuestionPaper();
                objResponse.responseCode = strRcode;
                objResponse.responseMessage = strRmessage;
                objResponse.responseObject = objQuestionPaperList;
            }
            catch (Exception ex)
            {
                // On failure responseObject is null rather than an empty list, so callers must
                // check responseCode before using it.
                objResponse = new ResponseQuestionPaper();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Save question paper
        /// </summary>
        public ResponseQuestionPaper SaveUpdateQuestionPaper(BO.QuestionPaper objQuestionPaper)
        {
            // The settings lookup and executor creation sit outside the try, so a missing
            // "Setting" entry throws to the caller instead of coming back as a code "0" response.
            Hashtable objSetting = new Hashtable();
            objSetting = (Hashtable)HttpContext.Current.Application["Setting"];
            CommandExecutor objCommandExecutor = new CommandExecutor((string)objSetting["ConnectionString"], true);
            BO.ResponseQuestionPaper objResponse = null;
            try
            {
                SpParameters objSpParams = new SpParameters(RdbmsType.SqlServer);
                // Sent in and read back after the call, so the procedure can return the id of the
                // header it saved; that returned id is then stamped on every document.
                objSpParams.Add("@QuestionPaperHeaderId", DbType.Int32, objQuestionPaper.QuestionPaperId, ParameterDirection.InputOutput);
                objSpParams.Add("@QuestionPaperHeader", DbType.String, objQuestionPaper.QuestionPaperName, ParameterDirection.Input);
                objSpParams.Add("@QuestionYear", DbType.String, objQuestionPaper.Year, ParameterDirection.Input);
                objSpParams.Add("@QuestionType", DbType.Int32, objQuestionPaper.QuestionType, ParameterDirection.Input);
                objSpParams.Add("@CommonId", DbType.Int32, objQuestionPaper.CommonId, ParameterDirection.Input);
                objSpParams.Add("@QuestionDescription", DbType.String, objQuestionPaper.QuestionDescription, ParameterDirection.Input);
                objSpParams.Add("@InsertedUserID", DbType.Int32, objQuestionPaper.InsertedUserID, ParameterDirection.Input);
                // The client address from CommonMethods.GetIPAddress is stored with the header
                // row.
                objSpParams.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The transaction starts before the header procedure so the header and all its
                // documents are committed or rolled back together.
                objCommandExecutor.BeginTransaction();
                objCommandExecutor.ExecuteDBQueryTransaction(CommandType.StoredProcedure, "SP_AddUpdateQuestionPaper", objSpParams);
                string strRcode = Convert.ToString(objSpParams.GetOutputParamValue("@Rcode"));
                string strRmessage = Convert.ToString(objSpParams.GetOutputParamValue("@Rmessage"));
                int intQuestionPaperHeaderId = Convert.ToInt32(objSpParams.GetOutputParamValue("@QuestionPaperHeaderId"));
                // The returned list holds one object with only QuestionPaperId set, which gives
                // the caller the id of the saved header.
                List<BO.QuestionPaper> objQuestionPaperList = new List<BO.QuestionPaper>();
                objQuestionPaperList.Add(
                    new BO.QuestionPaper()
                    {
                        QuestionPaperId = Convert.ToInt32(intQuestionPaperHeaderId)
                    });
                //Save Documents
                bool blnRolledBack = false;
                // Documents are saved only when the header procedure reports "1"; for any other
                // code they are skipped, blnRolledBack stays false, and the transaction is still
                // committed with the procedure's own code and message.
                if (strRcode == "1")
                {
                    // Example: the header procedure returns id 42, so each document gets
                    // QuestionPaperId 42 before it is saved; a null DocumentList throws here and
                    // the catch rolls back.
                    foreach (var item in objQuestionPaper.DocumentList)
                    {
                        item.QuestionPaperId = intQuestionPaperHeaderId;
                        // Passes the same executor so each document call runs inside the
                        // transaction begun above.
                        int Status = SaveQuestionPaperDocument(item, objCommandExecutor);
                        // A status of 0 comes either from the document procedure or from an
                        // exception caught in SaveQuestionPaperDocument; any other value counts as
                        // success and the loop goes on.
                        if (Status == 0)
                        {
                            // The code becomes "0" but the message is still the one from the
                            // header procedure, and the remaining documents are not attempted.
                            strRcode = "0";
                            objCommandExecutor.RollBackTransaction();
                            // Marks the transaction as already undone so it is not committed
                            // below.
                            blnRolledBack = true;
                            break;
                        }
                    }
                }

                objResponse = new ResponseQuestionPaper();
                objResponse.responseCode = strRcode;
                objResponse.responseMessage = strRmessage;
                objResponse.responseObject = objQuestionPaperList;
                // The commit runs after the response is built; if it throws, the catch replaces
                // that response with a code "0" one.
                if (!blnRolledBack)
                {
                    objCommandExecutor.CommitTransaction();
                }
            }
            catch (Exception ex)
            {
                objResponse = new ResponseQuestionPaper();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                // Undoes the header and any documents saved before the failure.
                objCommandExecutor.RollBackTransaction();
                return objResponse;
            }
            return objResponse;
        }

        public int SaveQuestionPaperDocument(BO.QuestionPaperDocument objQuestionPaperDocument,CommandExecutor objCommandExecutor)
        {
            try
            {
                
                Hashtable objSetting = new Hashtable();
                // A missing "Setting" entry throws here, and the catch turns that into a return
                // value of 0.
                objSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                string strConn = (string)objSetting["ConnectionString"];
                SpParameters objSpParams = new SpParameters(RdbmsType.SqlServer);
                // Sent in and read back, so the procedure can return the id of the document row it
                // saved.
                objSpParams.Add("@QuestionPaperDocumentId", DbType.Int32, objQuestionPaperDocument.DocumentId, ParameterDirection.InputOutput);
                objSpParams.Add("@QuestionPaperHeaderId", DbType.Int32, objQuestionPaperDocument.QuestionPaperId, ParameterDirection.Input);
                objSpParams.Add("@DocumentName", DbType.String, objQuestionPaperDocument.DocumentName, ParameterDirection.Input);
                objSpParams.Add("@FullPath", DbType.String, objQuestionPaperDocument.FullPath, ParameterDirection.Input);
                objSpParams.Add("@DocumentType", DbType.String, objQuestionPaperDocument.DocumentType, ParameterDirection.Input);
                objSpParams.Add("@InsertedUserID", DbType.Int32, objQuestionPaperDocument.InsertedUserID, ParameterDirection.Input);
                objSpParams.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommandExecutor.ExecuteDBQueryTransaction(CommandType.StoredProcedure, "SP_QuestionPaperDocument", objSpParams);
                string strRcode = Convert.ToString(objSpParams.GetOutputParamValue("@Rcode"));
                string strRmessage = Convert.ToString(objSpParams.GetOutputParamValue("@Rmessage"));
                string intQuestionPaperDocumentId = Convert.ToString(objSpParams.GetOutputParamValue("@QuestionPaperDocumentId"));
                List<QuestionPaperDocument> objQuestionDocumentList = new List<QuestionPaperDocument>();
                objQuestionDocumentList.Add(
                    new QuestionPaperDocument()
                    {
                        DocumentId = Convert.ToInt32(intQuestionPaperDocumentId)
                    });
                // A code that is not numeric makes Convert.ToInt32 throw, which the catch also
                // turns into 0.
                return Convert.ToInt32(strRcode);
            }
            catch (Exception)
            {
                // The exception details are dropped, so the caller sees only 0 and reports the
                // header procedure's message instead.
                return 0;
            }
        }

        /// <summary>
        /// BIND QuestionPaper
        /// </summary>
        public ResponseQuestionPaper GetQuestionPaperList(BO.QuestionPaper objQuestionPaper)
        {
            ResponseQuestionPaper objResponse = null;
            try
            {
                Hashtable objSetting = new Hashtable();
                objSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((string)objSetting["ConnectionString"], true);
                DataSet objDataSet = new DataSet();
                // The procedure is expected to return the papers first and their documents second,
                // and the tables are read in that order by index.
                string[] strTablename = { "QuestionPaperYearMaster" , "DocumentList" };
                SpParameters objSpParams = new SpParameters(RdbmsType.SqlServer);
                objSpParams.Add("@Action", DbType.String, objQuestionPaper.Action, ParameterDirection.Input);
                objSpParams.Add("@QuestionPaperId", DbType.Int32, objQuestionPaper.QuestionPaperId, ParameterDirection.Input);
                objSpParams.Add("@CommonId", DbType.Int32, objQuestionPaper.CommonId, ParameterDirection.Input);
                objSpParams.Add("@QuestionType", DbType.Int32, objQuestionPaper.QuestionType, ParameterDirection.Input);
                objSpParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETDelQuestionPaperList", objDataSet, strTablename, objSpParams);
                string strRcode = Convert.ToString(objSpParams.GetOutputParamValue("@Rcode"));
                string strRmessage = Convert.ToString(objSpParams.GetOutputParamValue("@Rmessage"));
                List<BO.QuestionPaper> objQuestionPaperList = new List<BO.QuestionPaper>();
                // Reading Tables[1] needs at least two result sets; with fewer, the indexer throws
                // and the catch returns code "0".
                if (objDataSet != null && objDataSet.Tables.Count > 0 && objDataSet.Tables[0] != null && objDataSet.Tables[1] != null)
                {
                    // Every document row is scanned once per paper. Example: papers 7 and 9 with
                    // document rows for headers 7, 7 and 9 give paper 7 two documents and paper 9
                    // one; a document whose header id matches no paper is dropped.
                    foreach (DataRow drQuestionPaper in objDataSet.Tables[0].Rows)
                    {
                        List<QuestionPaperDocument> objQuestionPaperDocumentList = new List<QuestionPaperDocument>();
                        foreach (DataRow dr in objDataSet.Tables[1].Rows)
                        {
                            if(Convert.ToInt32(drQuestionPaper["QuestionPaperHeaderId"]) == Convert.ToInt32(dr["QuestionPaperHeaderId"]))
                            {
                                objQuestionPaperDocumentList.Add(new QuestionPaperDocument()
                                {
                                    DocumentId = Convert.ToInt32(dr["DocumentId"]),
                                    DocumentName = Convert.ToString(dr["DocumentName"]),
                                    DocumentType = Convert.ToString(dr["DocumentType"]),
                                    FullPath = Convert.ToString(dr["FullPath"])
                                });
                            }
                        }
                        // A DBNull in QuestionPaperHeaderId, IsActive or QuestionYear makes the
                        // conversion throw and fails the whole list.
                        objQuestionPaperList.Add(new BO.QuestionPaper()
                        {
                            QuestionPaperId = Convert.ToInt32(drQuestionPaper["QuestionPaperHeaderId"]),
                            QuestionPaperName = Convert.ToString(drQuestionPaper["QuestionPaperHeader"]),
                            QuestionType = Convert.ToString(drQuestionPaper["QuestionType"]),
                            QuestionDescription = Convert.ToString(drQuestionPaper["QuestionDescription"]),
                            IsActive = Convert.ToInt32(drQuestionPaper["IsActive"]),
                            Year = Convert.ToInt32(drQuestionPaper["QuestionYear"]),
                            DocumentList = objQuestionPaperDocumentList
                        });
                    }
                }
                objResponse = new ResponseQuestionPaper();
                objResponse.responseCode = strRcode;
                objResponse.responseMessage = strRmessage;
                objResponse.responseObject = objQuestionPaperList;
            }
            catch (Exception ex)
            {
                objResponse = new ResponseQuestionPaper();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }
    }
}
