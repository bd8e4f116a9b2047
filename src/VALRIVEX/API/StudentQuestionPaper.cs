/*
 * Builds a student's view of one subject or one chapter from a single stored procedure,
 * SP_GETQuestionPaperDetailList, that returns three result sets: chapters or topics, question
 * papers, and the papers' documents. Both methods read the connection string from the "Setting"
 * Hashtable in HttpContext.Current.Application. They differ only in the @Action value, which id
 * fills @CommonId, and whether the first result set is read as chapters or topics. The rows are
 * combined into one BO.StudentQuestionPaper, with documents nested under their paper by header id,
 * and wrapped in a ResponseStudentQuestionPaper carrying @Rcode and @Rmessage; any exception
 * becomes code "0" with its message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using BusinessLayer.CommonClass;
using BusinessLayer.VALRIVEX.BO;
using dal;

namespace BusinessLayer.VALRIVEX.API
{
    public class StudentQuestionPaper
    {
        /// <summary>
        /// Lazily created shared instance: the first read of _getInstance builds it and every later
        /// read returns that same object.
        /// </summary>
        static StudentQuestionPaper studentquestionpaper;
        public static StudentQuestionPaper _getInstance
        {
            get
            {
                if (studentquestionpaper == null)
                {
                    studentquestionpaper = new StudentQuestionPaper();
                }
                return studentquestionpaper;
            }
        }

        private List<BO.StudentQuestionPaper> objStudentQuestionPaperList { get; set; }

        public ResponseStudentQuestionPaper GetChapterAndDocumentOfSubjectStudent(BO.StudentQuestionPaper objStudentQuestionPaper)
        {
            ResponseStudentQuestionPaper objResponse = null;
            try
            {
                Hashtable objSetting = new Hashtable();
                objSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((string)objSetting["ConnectionString"], true);
                DataSet objDataSet = new DataSet();
                // The three labels match the three result sets in order; the code reads them by
                // index.
                string[] strTablename = { "ChapterMaster", "QuestionPaperYearMaster", "DocumentList" };
                SpParameters objSpParams = new SpParameters(RdbmsType.SqlServer);
                // The procedure branches on this exact action string, so it must match the
                // procedure's text character for character.
                objSpParams.Add("@Action", DbType.String, "GETCHAPTERANDDOCUMENTOFSUBECT", ParameterDirection.Input);
                // The BRID value is sent as @StudentId.
                objSpParams.Add("@StudentId", DbType.Int32, objStudentQuestionPaper.BRID, ParameterDirection.Input);
                // In this method @CommonId carries the class-subject id; the topic method sends a
                // chapter id in the same slot.
                objSpParams.Add("@CommonId", DbType.Int32, objStudentQuestionPaper.ClassSubjectId, ParameterDirection.Input);
                objSpParams.Add("@Year", DbType.String, objStudentQuestionPaper.Year, ParameterDirection.Input);
                objSpParams.Add("@QuestionPaperId", DbType.Int32, objStudentQuestionPaper.QuestionPaperId, ParameterDirection.Input);
                objSpParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETQuestionPaperDetailList", objDataSet, strTablename, objSpParams);
                string strRcode = Convert.ToString(objSpParams.GetOutputParamValue("@Rcode"));
                string strRmessage = Convert.ToString(objSpParams.GetOutputParamValue("@Rmessage"));
                List<BO.QuestionPaper> objQuestionPaperList = new List<BO.QuestionPaper>();
                List<BO.StudentQuestionPaper> objStudentQuestionPaperList = new List<BO.StudentQuestionPaper>();
                List<BO.Chapter> ChapterList = new List<BO.Chapter>();
                // All three tables are indexed here, so fewer than three result sets makes the
                // indexer throw and the catch returns code "0".
                if (objDataSet != null && objDataSet.Tables.Count > 0 && objDataSet.Tables[0] != null && objDataSet.Tables[1] != null && objDataSet.Tables[2] != null)
                {
                    foreach (DataRow drChapter in objDataSet.Tables[0].Rows)
                    {
                        ChapterList.Add(new BO.Chapter()
                        {
                            ChapterId = Convert.ToInt32(drChapter["ChapterMasterId"]),
                            ChapterName = Convert.ToString(drChapter["ChapterName"]),
                        });
                    }
                    // Each paper collects the document rows whose QuestionPaperHeaderId equals its
                    // own, scanning every document row once per paper; documents that match no
                    // paper are not returned.
                    foreach (DataRow drQuestionPaper in objDataSet.Tables[1].Rows)
                    {
                        List<QuestionPaperDocument> objQuestionPaperDocument = new List<QuestionPaperDocument>();
                        foreach (DataRow drDocument in objDataSet.Tables[2].Rows)
                        {
                            if (Convert.ToInt32(drQuestionPaper["QuestionPaperHeaderId"]) == Convert.ToInt32(drDocument["QuestionPaperHeaderId"]))
                            {
                                objQuestionPaperDocument.Add(new QuestionPaperDocument()
                                {
                                    QuestionPaperId = Convert.ToInt32(drDocument["DocumentId"]),
                                    DocumentName = Convert.ToString(drDocument["DocumentName"]),
                                    DocumentType = Convert.ToString(drDocument["DocumentType"]),
                                    FullPath = Convert.ToString(drDocument["FullPath"]),
                                });
                            }
                        }

                        // Only id, name, year and documents are set on each paper; type,
                        // description and IsActive are left unset.
                        objQuestionPaperList.Add(new BO.QuestionPaper()
                        {
                            QuestionPaperId = Convert.ToInt32(drQuestionPaper["QuestionPaperHeaderId"]),
                            QuestionPaperName = Convert.ToString(drQuestionPaper["QuestionPaperHeader"]),
                            Year = Convert.ToInt32(drQuestionPaper["QuestionYear"]),
                            DocumentList = objQuestionPaperDocument
                        });
                    }
                }
                // Exactly one StudentQuestionPaper is always returned on success; when the guard
                // above fails, its chapter and paper lists are simply empty.
                objStudentQuestionPaperList.Add(new BO.StudentQuestionPaper()
                {
                    ChapterList = ChapterList,
                    QuestionPaperList = objQuestionPaperList
                });
                objResponse = new ResponseStudentQuestionPaper();
                objResponse.responseCode = strRcode;
                objResponse.responseMessage = strRmessage;
                objResponse.responseObject = objStudentQuestionPaperList;
            }
            catch (Exception ex)
            {
                objResponse = new ResponseStudentQuestionPaper();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                // On failure responseObject is null rather than a list with one empty entry.
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }

        public ResponseStudentQuestionPaper GetTopicAndDocumentOfSubjectStudent(BO.StudentQuestionPaper objStudentQuestionPaper)
        {
            ResponseStudentQuestionPaper objResponse = null;
            try
            {
                Hashtable objSetting = new Hashtable();
                objSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((string)objSetting["ConnectionString"], true);
                DataSet objDataSet = new DataSet();
                // The first label still says ChapterMaster, but in this method that result set
                // holds topic rows; the labels do not affect how rows are read.
                string[] strTablename = { "ChapterMaster", "QuestionPaperYearMaster", "DocumentList" };
                SpParameters objSpParams = new SpParameters(RdbmsType.SqlServer);
                // This action makes the procedure return topics for a chapter instead of chapters
                // for a subject.
                objSpParams.Add("@Action", DbType.String, "GETTOPICANDDOCUMENTOFCHAPTER", ParameterDirection.Input);
                objSpParams.Add("@StudentId", DbType.Int32, objStudentQuestionPaper.BRID, ParameterDirection.Input);
                // Here @CommonId carries the chapter id instead of the class-subject id.
                objSpParams.Add("@CommonId", DbType.Int32, objStudentQuestionPaper.ChapterId, ParameterDirection.Input);
                objSpParams.Add("@Year", DbType.String, objStudentQuestionPaper.Year, ParameterDirection.Input);
                objSpParams.Add("@QuestionPaperId", DbType.Int32, objStudentQuestionPaper.QuestionPaperId, ParameterDirection.Input);
                objSpParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETQuestionPaperDetailList", objDataSet, strTablename, objSpParams);
                string strRcode = Convert.ToString(objSpParams.GetOutputParamValue("@Rcode"));
                string strRmessage = Convert.ToString(objSpParams.GetOutputParamValue("@Rmessage"));
                List<BO.QuestionPaper> objQuestionPaperList = new List<BO.QuestionPaper>();
                List<BO.StudentQuestionPaper> objStudentQuestionPaperList = new List<BO.StudentQuestionPaper>();
                List<BO.Topic> TopicList = new List<BO.Topic>();
                // Needs all three result sets, exactly as in the chapter method.
                if (objDataSet != null && objDataSet.Tables.Count > 0 && objDataSet.Tables[0] != null && objDataSet.Tables[1] != null && objDataSet.Tables[2] != null)
                {
                    // Each topic row also carries its chapter's name, so callers can show it
                    // without a separate lookup.
                    foreach (DataRow drTopic in objDataSet.Tables[0].Rows)
                    {
                        TopicList.Add(new BO.Topic()
                        {
                            TopicId = Convert.ToInt32(drTopic["TopicMasterId"]),
                            TopicName = Convert.ToString(drTopic["TopicName"]),
                            ChapterName = Convert.ToString(drTopic["ChapterName"]),
                        });
                    }
                    // Documents are grouped under their paper by QuestionPaperHeaderId in the same
                    // way as in the chapter method.
                    foreach (DataRow drQuestionPaper in objDataSet.Tables[1].Rows)
                    {
                        List<QuestionPaperDocument> objQuestionPaperDocument = new List<QuestionPaperDocument>();
                        foreach (DataRow drDocument in objDataSet.Tables[2].Rows)
                        {
                            if (Convert.ToInt32(drQuestionPaper["QuestionPaperHeaderId"]) == Convert.ToInt32(drDocument["QuestionPaperHeaderId"]))
                            {
                                objQuestionPaperDocument.Add(new QuestionPaperDocument()
                                {
                                    QuestionPaperId = Convert.ToInt32(drDocument["DocumentId"]),
                                    DocumentName = Convert.ToString(drDocument["DocumentName"]),
                                    DocumentType = Convert.ToString(drDocument["DocumentType"]),
                                    FullPath = Convert.ToString(drDocument["FullPath"]),
                                });
                            }
                        }

                        objQuestionPaperList.Add(new BO.QuestionPaper()
                        {
                            QuestionPaperId = Convert.ToInt32(drQuestionPaper["QuestionPaperHeaderId"]),
                            QuestionPaperName = Convert.ToString(drQuestionPaper["QuestionPaperHeader"]),
                            Year = Convert.ToInt32(drQuestionPaper["QuestionYear"]),
                            DocumentList = objQuestionPaperDocument
                        });
                    }
                }
                // Only TopicList and QuestionPaperList are filled; ChapterList is not set in this
                // response.
                objStudentQuestionPaperList.Add(new BO.StudentQuestionPaper()
                {
                    TopicList = TopicList,
                    QuestionPaperList = objQuestionPaperList
                });
                objResponse = new ResponseStudentQuestionPaper();
                objResponse.responseCode = strRcode;
                objResponse.responseMessage = strRmessage;
                objResponse.responseObject = objStudentQuestionPaperList;
            }
            catch (Exception ex)
            {
                objResponse = new ResponseStudentQuestionPaper();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                // Exceptions from the settings lookup, the procedure call or any row conversion
                // all end here as code "0" with the exception message.
                return objResponse;
            }
            return objResponse;
        }
    }
}
