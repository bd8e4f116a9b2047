/*
 * Turns requests about study questions, their class, subject, chapter and topic context, and a
 * student's topic progress into SQL Server stored procedure calls. It maps the results back into
 * BO objects inside a BO.ResponseStudyQuestionBank made of a code, a message and a list. Every
 * public method follows the same path: read the connection string from the application's "Setting"
 * table, build a fresh executor and a parameter list ending in the @Rcode and @Rmessage outputs,
 * run one procedure, read those outputs, then map rows or output values into a new list. Nine of
 * the thirteen methods read through SP_GETStudentStudyDetail, most of them passing the caller's
 * Action and zeros for every filter except one or two; three methods run ExecuteDBQuery and build
 * their result from output parameters instead of rows. The methods share no state and need no call
 * order, and each one catches every exception and returns code "0" with the exception message and
 * a null list instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;

namespace BusinessLayer.VALRIVEX.API
{
    public class StudyQuestionBank
    {
        /// <summary>
        /// Holds the one shared instance; it stays null until the first read of _getInstance
        /// creates it, and from then on callers that read the property get that same object back.
        /// </summary>
        private static StudyQuestionBank studyQuestionBank = null;
        /// <summary>
        /// Lazily creates the instance on first read; because the methods keep everything in
        /// locals, sharing one object does not carry data from one request into another.
        /// </summary>
        public static StudyQuestionBank _getInstance
        {
            get
            {
                // Creation happens only while the field is still null, so later reads skip the
                // constructor and simply return the stored reference.
                if (studyQuestionBank == null)
                {
                    studyQuestionBank = new StudyQuestionBank();
                }
                return studyQuestionBank;
            }
        }
        /// <summary>
        /// Not filled by the methods, which build and return their own list on each call.
        /// </summary>
        private List<BO.StudyQuestionBank> objStudyQuestionBankList { get; set; }

        /// <summary>
        /// Sends the caller's Action and four ids (question, class-subject, chapter, topic) to
        /// SP_GETDelStudyQuestionBankList and turns each row of the first returned table into one
        /// flat StudyQuestionBank. Each item carries the question text plus the names and ids of
        /// its topic, chapter, subject and class, so the caller gets the whole context without
        /// further lookups.
        /// </summary>
        public BO.ResponseStudyQuestionBank BindStudyQuestionBankList(BO.StudyQuestionBank objStudyQuestionBank)
        {
            BO.ResponseStudyQuestionBank objResponse = new BO.ResponseStudyQuestionBank();
            try
            {
                Hashtable objParam = new Hashtable();
                // The settings lookup sits inside the try, so when there is no current HTTP
                // context or no "Setting" entry the dereference throws and the catch below turns
                // it into a code "0" response instead of an exception reaching the caller.
                string DBconn = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                // A new executor is created on every call and kept only in this local, so no
                // connection object is stored on the shared instance between requests.
                dal.CommandExecutor ce = new dal.CommandExecutor(DBconn, true);
                DataSet ds = new DataSet();
                // The names go to ExecuteDataSet together with the DataSet, but the mapping below
                // reads tables by index, so table 0 is what gets mapped whatever name it carries.
                string[] tableNames = new string[] { "StudyQuestionBank" };
                dal.SpParameters objSpParametersList = new dal.SpParameters(dal.RdbmsType.SqlServer);
                // Action is passed through exactly as the caller set it; this method neither fills
                // nor checks it, so the caller must supply it.
                objSpParametersList.Add("@Action", DbType.String, objStudyQuestionBank.Action, ParameterDirection.Input);
                objSpParametersList.Add("@StudyQuestionBankId", DbType.Int32, objStudyQuestionBank.StudyQuestionBankId, ParameterDirection.Input);
                objSpParametersList.Add("@ClassSubjectId", DbType.Int32, objStudyQuestionBank.ClassSubjectId, ParameterDirection.Input);
                objSpParametersList.Add("@ChapterId", DbType.Int32, objStudyQuestionBank.ChapterId, ParameterDirection.Input);
                objSpParametersList.Add("@TopicId", DbType.Int32, objStudyQuestionBank.TopicId, ParameterDirection.Input);

                // Both outputs are registered with placeholder values (0 and an empty string);
                // only the values read back after execution matter, and they become the response's
                // code and message.
                objSpParametersList.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParametersList.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ce.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETDelStudyQuestionBankList", ds, tableNames, objSpParametersList);
                // The Int16 return code is turned into a string, so callers compare text such as
                // "1" rather than numbers; the catch blocks use the literal "0", so a procedure
                // that itself returns 0 yields the same code as a thrown exception and only the
                // message differs.
                string rCode = Convert.ToString(objSpParametersList.GetOutputParamValue("@Rcode")); // Output from procedure
                string Rmessage = Convert.ToString(objSpParametersList.GetOutputParamValue("@Rmessage"));// Output from procedure
                // Starts empty, so when the procedure returns no table or no rows the response
                // still carries an empty list rather than null.
                List<BO.StudyQuestionBank> objStudyQuestionBankList = new List<BO.StudyQuestionBank>();
                // With zero tables the mapping is skipped and the procedure's code and message are
                // returned with the empty list.
                if (ds != null && ds.Tables.Count > 0)
                {

                    if (ds.Tables[0] != null)
                    {
                        // One item per row, in the order the rows arrive; the loop adds no sorting
                        // or de-duplication of its own.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Several property names differ from their column names (SubjectId
                            // from SubjectMasterId, ClassName from ClassMasterName, ClassId from
                            // ClassMasterId). A NULL in any integer column makes Convert.ToInt32
                            // throw, sending the whole call to the catch and dropping rows already
                            // mapped, while a NULL in a text column becomes an empty string.
                            objStudyQuestionBankList.Add(new BO.StudyQuestionBank
                            {
                                StudyQuestionBankId = Convert.ToInt32(dr["StudyQuestionBankId"]),
                                QuestionTitle = Convert.ToString(dr["QuestionTitle"]),
                                QuestionAnswer = Convert.ToString(dr["QuestionAnswer"]),
                                TopicName = Convert.ToString(dr["TopicName"]),
                                ChapterId = Convert.ToInt32(dr["ChapterId"]),
                                ChapterName = Convert.ToString(dr["ChapterName"]),
                                TopicId = Convert.ToInt32(dr["TopicId"]),
                                SubjectName = Convert.ToString(dr["SubjectName"]),
                                SubjectId = Convert.ToInt32(dr["SubjectMasterId"]),
                                ClassName = Convert.ToString(dr["ClassMasterName"]),
                                ClassId = Convert.ToInt32(dr["ClassMasterId"]),
                                ClassSubjectId = Convert.ToInt32(dr["ClassSubjectId"])
                            });
                        }
                    }
                }
                // The response carries the procedure's own code and message even when no rows came
                // back, so an empty list with a non-"0" code is a normal outcome.
                return new BO.ResponseStudyQuestionBank
                {
                    responseCode = rCode,
                    responseMessage = Rmessage,
                    responseObject = objStudyQuestionBankList
                };
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();

                // On any exception the caller gets code "0", the exception's Message as text and a
                // null responseObject, so callers must check for null before reading the list.
                return new BO.ResponseStudyQuestionBank
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }
    
        /// <summary>
        /// Writes one question (title, answer, topic) through SP_AddUpdateStudyQuestionBank and
        /// returns a one-item list whose only filled field is the question id the procedure leaves
        /// in its InputOutput parameter; no result rows are read.
        /// </summary>
        public BO.ResponseStudyQuestionBank SaveUpdateStudyQuestion(BO.StudyQuestionBank objStudyQuestionBank)
        {
            BO.ResponseStudyQuestionBank response = null;
            try
            {
                Hashtable objParam = new Hashtable();
                string DBconn = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                dal.CommandExecutor ce = new dal.CommandExecutor(DBconn, true);
                DataSet ds = new DataSet();
                string[] tableNames = new string[] { "SubjectMaster" };
                dal.SpParameters objSpParametersList = new dal.SpParameters(dal.RdbmsType.SqlServer);
                // InputOutput: the caller's id is sent in, and whatever value the procedure leaves
                // here is read back after the call, so the returned id is the procedure's value
                // and not necessarily the one that was sent.
                objSpParametersList.Add("@StudyQuestionBankId", DbType.Int32, objStudyQuestionBank.StudyQuestionBankId, ParameterDirection.InputOutput);
                objSpParametersList.Add("@QuestionTitle", DbType.String, objStudyQuestionBank.QuestionTitle, ParameterDirection.Input);
                objSpParametersList.Add("@QuestionAnswer", DbType.String, objStudyQuestionBank.QuestionAnswer, ParameterDirection.Input);
                objSpParametersList.Add("@TopicId", DbType.Int32, objStudyQuestionBank.TopicId, ParameterDirection.Input);

                // A null nullable InsertedUserID is sent as DBNull.Value; the cast to object is
                // required so both branches of the conditional share one type, since DBNull and
                // int? have no common type.
                objSpParametersList.Add("@InsertedUserID", DbType.Int32, objStudyQuestionBank.InsertedUserID == null ? DBNull.Value : (object)objStudyQuestionBank.InsertedUserID, ParameterDirection.Input);
                // The IP address comes from a shared helper rather than from the input object, so
                // callers cannot set it through BO.StudyQuestionBank.
                objSpParametersList.Add("@IPAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);


                objSpParametersList.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParametersList.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDBQuery is used because this call only needs output parameters; no
                // DataSet is filled or read.
                ce.ExecuteDBQuery(CommandType.StoredProcedure, "SP_AddUpdateStudyQuestionBank", objSpParametersList);
                string rCode = Convert.ToString(objSpParametersList.GetOutputParamValue("@Rcode")); // Output from procedure
                string Rmessage = Convert.ToString(objSpParametersList.GetOutputParamValue("@Rmessage"));// Output from procedure
                // Read after execution, so it reflects the procedure's value; if it converts to an
                // empty string, Convert.ToInt32 below throws FormatException and the response
                // becomes code "0" even though the procedure has already run.
                string id = Convert.ToString(objSpParametersList.GetOutputParamValue("@StudyQuestionBankId"));
                List<BO.StudyQuestionBank> objStudyQuestionBankList = new List<BO.StudyQuestionBank>();
                // The single item carries only the id; every other property keeps its default
                // value.
                objStudyQuestionBankList.Add(new BO.StudyQuestionBank
                {
                    StudyQuestionBankId = Convert.ToInt32(id)
                });
                // The response is built inside the try and returned after it, while the catch
                // returns its own response directly, so exactly one of the two return paths runs.
                response = new BO.ResponseStudyQuestionBank();
                response.responseCode = rCode;
                response.responseMessage = Rmessage;
                response.responseObject = objStudyQuestionBankList;

            }
            catch (Exception ex)
            {
                response = new BO.ResponseStudyQuestionBank();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }
            return response;
        }
        /// <summary>
        /// Sends Action and StudentId, with the other filters zeroed, to SP_GETStudentStudyDetail
        /// and builds a class-to-subject tree from two result tables: table 0 gives classes, table
        /// 1 gives subjects. Subjects are matched to classes by ClassMasterId, and the finished
        /// list of classes is wrapped in a single StudyQuestionBank item.
        /// </summary>
        public BO.ResponseStudyQuestionBank BindClassSubjectStudentWise(BO.StudyQuestionBank objStudyQuestionBank)
        {
            BO.ResponseStudyQuestionBank objResponse = new BO.ResponseStudyQuestionBank();
            try
            {
                Hashtable objParam = new Hashtable();
                string DBconn = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                dal.CommandExecutor ce = new dal.CommandExecutor(DBconn, true);
                DataSet ds = new DataSet();
                // The order of these names matches how the mapping uses the tables: index 0 is
                // read as classes and index 1 as subjects.
                string[] tableNames = new string[] { "ClassMaster", "Subject Master" };
                dal.SpParameters objSpParametersList = new dal.SpParameters(dal.RdbmsType.SqlServer);
                objSpParametersList.Add("@Action", DbType.String, objStudyQuestionBank.Action, ParameterDirection.Input);
                objSpParametersList.Add("@StudentId", DbType.Int32, objStudyQuestionBank.StudentId, ParameterDirection.Input);
                // Filters this call does not use are sent as 0 rather than left out, so the
                // parameter list has the same six inputs as the other SP_GETStudentStudyDetail
                // calls in this class that send filters.
                objSpParametersList.Add("@ClassSubjectId", DbType.Int32, 0, ParameterDirection.Input);
                objSpParametersList.Add("@ClassId", DbType.Int32, 0, ParameterDirection.Input);
                objSpParametersList.Add("@ChapterId", DbType.Int32, 0, ParameterDirection.Input);
                objSpParametersList.Add("@TopicId", DbType.Int32, 0, ParameterDirection.Input);
          
                objSpParametersList.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParametersList.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ce.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentStudyDetail", ds, tableNames, objSpParametersList);
                string rCode = Convert.ToString(objSpParametersList.GetOutputParamValue("@Rcode")); // Output from procedure
                string Rmessage = Convert.ToString(objSpParametersList.GetOutputParamValue("@Rmessage"));// Output from procedure
                List<BO.StudyQuestionBank> objStudyQuestionBankList = new List<BO.StudyQuestionBank>();
                List<BO.Subject> subjectList = new List<BO.Subject>();
                List<BO.ClassMaster> classList = new List<BO.ClassMaster>();
                // This branch needs at least two result tables; with only one, reading Tables[1]
                // throws IndexOutOfRangeException and the call ends in the catch with code "0".
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0] != null && ds.Tables[1] != null)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // A fresh list is created for each class row; reusing one list would hand
                        // every class the same growing list holding subjects from all classes.
                        subjectList = new List<BO.Subject>();
                        // Every subject row is checked against every class row, so the work is
                        // class rows times subject rows. For example, with classes 5 and 7 and
                        // subject rows (5,A), (5,B), (7,C), class 5 gets [A, B] and class 7 gets
                        // [C]. A subject whose ClassMasterId matches no class row is dropped, and
                        // a repeated class row gets its own copy of the same subjects.
                        foreach (DataRow dv in ds.Tables[1].Rows)
                        {
                            if (Convert.ToInt32(dr["ClassMasterId"]) == Convert.ToInt32(dv["ClassMasterId"]))
                            {
                                subjectList.Add(new BO.Subject
                                {
                                    SubjectName = Convert.ToString(dv["SubjectName"]),
                                    SubjectId = Convert.ToInt32(dv["SubjectMasterID"]),
                                    ClassId = Convert.ToInt32(dv["ClassMasterId"]),
                                    ClassSubjectAssignmentId = Convert.ToInt32(dv["ClassSubjectAssignmentId"])
                                });
                            }

                        }
                        // Each class keeps its own name, id and matched subjects; a class with no
                        // matching subject rows still appears, with an empty SubjectList.
                        classList.Add(new BO.ClassMaster
                        {
                            ClassName = Convert.ToString(dr["ClassMasterName"]),
                            ClassId = Convert.ToInt32(dr["ClassMasterId"]),
                            SubjectList = subjectList
                        });
                    }
                    // When the tables are present the response holds exactly one wrapper item,
                    // even if there are zero classes; only when the procedure returns no tables is
                    // the list itself empty.
                    objStudyQuestionBankList.Add(new BO.StudyQuestionBank
                    {

                        ClassList = classList

                    });
                }

                return new BO.ResponseStudyQuestionBank
                {
                    responseCode = rCode,
                    responseMessage = Rmessage,
                    responseObject = objStudyQuestionBankList
                };
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();

                return new BO.ResponseStudyQuestionBank
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }
        /// <summary>
        /// Sends Action, StudentId and ClassSubjectId to SP_GETStudentStudyDetail and builds a
        /// chapter-to-topic tree: table 0 rows become chapters and table 1 rows become topics,
        /// matched on ChapterMasterId. Each topic carries a QuestionCount and an IsStudyDone value
        /// for the student, and the chapter list is wrapped in one StudyQuestionBank item.
        /// </summary>
        public BO.ResponseStudyQuestionBank BindChapterTopicBySubjectList(BO.StudyQuestionBank objStudyQuestionBank)
        {
            BO.ResponseStudyQuestionBank objResponse = new BO.ResponseStudyQuestionBank();
            try
            {
                Hashtable objParam = new Hashtable();
                string DBconn = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                dal.CommandExecutor ce = new dal.CommandExecutor(DBconn, true);
                DataSet ds = new DataSet();
                string[] tableNames = new string[] { "ClassMaster", "Subject Master" };
                dal.SpParameters objSpParametersList = new dal.SpParameters(dal.RdbmsType.SqlServer);
                objSpParametersList.Add("@Action", DbType.String, objStudyQuestionBank.Action, ParameterDirection.Input);
                objSpParametersList.Add("@StudentId", DbType.Int32, objStudyQuestionBank.StudentId, ParameterDirection.Input);
                objSpParametersList.Add("@ClassSubjectId", DbType.Int32, objStudyQuestionBank.ClassSubjectId, ParameterDirection.Input);
                objSpParametersList.Add("@ClassId", DbType.Int32, 0, ParameterDirection.Input);
                objSpParametersList.Add("@ChapterId", DbType.Int32, 0, ParameterDirection.Input);
                objSpParametersList.Add("@TopicId", DbType.Int32, 0, ParameterDirection.Input);

                objSpParametersList.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParametersList.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ce.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentStudyDetail", ds, tableNames, objSpParametersList);
                string rCode = Convert.ToString(objSpParametersList.GetOutputParamValue("@Rcode")); // Output from procedure
                string Rmessage = Convert.ToString(objSpParametersList.GetOutputParamValue("@Rmessage"));// Output from procedure
                List<BO.StudyQuestionBank> objStudyQuestionBankList = new List<BO.StudyQuestionBank>();
                var List = new List<BO.StudyQuestionBank>();
                List<BO.Chapter> chapterList = new List<BO.Chapter>();
                List<BO.Topic> topicList = new List<BO.Topic>();
                // Only table 0 is checked here, and table 1 is first touched inside the chapter
                // loop. A result whose first table has no rows therefore succeeds without a second
                // table, while one with chapter rows and no second table throws and falls to the
                // catch.
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0] != null)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // A new topic list per chapter keeps topics of one chapter from appearing
                        // under the next.
                        topicList = new List<BO.Topic>();
                        foreach (DataRow dv in ds.Tables[1].Rows)
                        {
                            // Matching is by ChapterMasterId on both sides. For example, chapter
                            // rows 3 and 4 with topic rows for chapters 3, 3 and 4 give chapter 3
                            // two topics and chapter 4 one; topics pointing at an absent chapter
                            // are left out.
                            if (Convert.ToInt32(dv["ChapterMasterId"]) == Convert.ToInt32(dr["ChapterMasterId"]))
                            {
                                // QuestionCount and IsStudyDone are read as integers, so a NULL in
                                // either column throws InvalidCastException and the whole response
                                // turns into code "0".
                                topicList.Add(new BO.Topic
                                {
                                    TopicName = Convert.ToString(dv["TopicName"]),
                                    TopicId = Convert.ToInt32(dv["TopicMasterId"]),
                                    ChapterId = Convert.ToInt32(dv["ChapterMasterId"]),
                                    QuestionCount = Convert.ToInt32(dv["QuestionCount"]),
                                    IsStudyDone = Convert.ToInt32(dv["IsStudyDone"])
                                });
                            }

                        }
                        // Chapters are added in the order of table 0's rows, and a chapter with no
                        // matching topics gets an empty TopicList.
                        chapterList.Add(new BO.Chapter
                        {
                            ChapterName = Convert.ToString(dr["ChapterName"]),
                            ChapterId = Convert.ToInt32(dr["ChapterMasterId"]),
                            TopicList = topicList
                        });
                    }
                    // The chapter list is returned inside one wrapper item, so callers read
                    // responseObject[0].ChapterList rather than iterating the response list
                    // itself.
                    objStudyQuestionBankList.Add(new BO.StudyQuestionBank
                    {

                        ChapterList = chapterList

                    });
                }

                return new BO.ResponseStudyQuestionBank
                {
                    responseCode = rCode,
                    responseMessage = Rmessage,
                    responseObject = objStudyQuestionBankList
                };
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();

                return new BO.ResponseStudyQuestionBank
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }
        /// <summary>
        /// Sends Action and TopicId, with every other filter zeroed, to SP_GETStudentStudyDetail
        /// and returns one flat item per row carrying the question text, the question id and the
        /// topic id.
        /// </summary>
        public BO.ResponseStudyQuestionBank BindQuestionByTopicList(BO.StudyQuestionBank objStudyQuestionBank)
        {
            BO.ResponseStudyQuestionBank objResponse = new BO.ResponseStudyQuestionBank();
            try
            {
                Hashtable objParam = new Hashtable();
                string DBconn = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                dal.CommandExecutor ce = new dal.CommandExecutor(DBconn, true);
                DataSet ds = new DataSet();
                string[] tableNames = new string[] { "ClassMaster" };
                dal.SpParameters objSpParametersList = new dal.SpParameters(dal.RdbmsType.SqlServer);
                objSpParametersList.Add("@Action", DbType.String, objStudyQuestionBank.Action, ParameterDirection.Input);
                objSpParametersList.Add("@StudentId", DbType.Int32, 0, ParameterDirection.Input);
                objSpParametersList.Add("@ClassSubjectId", DbType.Int32, 0, ParameterDirection.Input);
                objSpParametersList.Add("@ClassId", DbType.Int32, 0, ParameterDirection.Input);
                objSpParametersList.Add("@ChapterId", DbType.Int32, 0, ParameterDirection.Input);
                objSpParametersList.Add("@TopicId", DbType.Int32, objStudyQuestionBank.TopicId, ParameterDirection.Input);

                objSpParametersList.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParametersList.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ce.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentStudyDetail", ds, tableNames, objSpParametersList);
                string rCode = Convert.ToString(objSpParametersList.GetOutputParamValue("@Rcode")); // Output from procedure
                string Rmessage = Convert.ToString(objSpParametersList.GetOutputParamValue("@Rmessage"));// Output from procedure
                List<BO.StudyQuestionBank> objStudyQuestionBankList = new List<BO.StudyQuestionBank>();
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0] != null)
                {

                    if (ds.Tables[0] != null)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Only these four properties are filled; class, chapter and subject
                            // fields stay at their defaults because the rows are not read for
                            // them.
                            objStudyQuestionBankList.Add(new BO.StudyQuestionBank
                            {
                                QuestionAnswer = Convert.ToString(dr["QuestionAnswer"]),
                                QuestionTitle = Convert.ToString(dr["QuestionTitle"]),
                                StudyQuestionBankId = Convert.ToInt32(dr["StudyQuestionBankId"]),
                                TopicId = Convert.ToInt32(dr["TopicId"])
                            });
                        }
                    }
                }
                return new BO.ResponseStudyQuestionBank
                {
                    responseCode = rCode,
                    responseMessage = Rmessage,
                    responseObject = objStudyQuestionBankList
                };
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();

                return new BO.ResponseStudyQuestionBank
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }
        /// <summary>
        /// Calls SP_GETStudentStudyDetail with only the two output parameters, sending no Action
        /// and no filters, and turns each row of the first table into one flat item.
        /// </summary>
        public BO.ResponseStudyQuestionBank GetYearForQuestionPaper(BO.StudyQuestionBank objStudyQuestionBank)
        {
            BO.ResponseStudyQuestionBank objResponse = new BO.ResponseStudyQuestionBank();
            try
            {
                Hashtable objParam = new Hashtable();
                string DBconn = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                dal.CommandExecutor ce = new dal.CommandExecutor(DBconn, true);
                DataSet ds = new DataSet();
                string[] tableNames = new string[] { "QuestionPaperYearMaster" };
                dal.SpParameters objSpParametersList = new dal.SpParameters(dal.RdbmsType.SqlServer);
                // No input parameters are added before the outputs, unlike every other
                // SP_GETStudentStudyDetail call in this class, so whatever the procedure returns
                // here does not depend on any value the caller set.
                objSpParametersList.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParametersList.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ce.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentStudyDetail", ds, tableNames, objSpParametersList);
                string rCode = Convert.ToString(objSpParametersList.GetOutputParamValue("@Rcode")); // Output from procedure
                string Rmessage = Convert.ToString(objSpParametersList.GetOutputParamValue("@Rmessage"));// Output from procedure
                List<BO.StudyQuestionBank> objStudyQuestionBankList = new List<BO.StudyQuestionBank>();
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0] != null)
                {

                    if (ds.Tables[0] != null)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Each row becomes one item with only Year, IsActive and YearId set;
                            // every other property keeps its default.
                            objStudyQuestionBankList.Add(new BO.StudyQuestionBank
                            {
                                Year = Convert.ToString(dr["QuestionAnswer"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                YearId = Convert.ToInt32(dr["TopicId"])
                            });
                        }
                    }
                }
                return new BO.ResponseStudyQuestionBank
                {
                    responseCode = rCode,
                    responseMessage = Rmessage,
                    responseObject = objStudyQuestionBankList
                };
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();

                return new BO.ResponseStudyQuestionBank
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }
        /// <summary>
        /// Records progress on a topic for a student through SP_FinishTopicStudent and returns a
        /// one-item list holding only the TopicStudentwiseStudyId that the procedure leaves in its
        /// InputOutput parameter. It uses the same write pattern as SaveUpdateStudyQuestion:
        /// outputs only, no rows.
        /// </summary>
        public BO.ResponseStudyQuestionBank FinishStudyTopic(BO.StudyQuestionBank objStudyQuestionBank)
        {
            BO.ResponseStudyQuestionBank response = null;
            try
            {
                Hashtable objParam = new Hashtable();
                string DBconn = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                dal.CommandExecutor ce = new dal.CommandExecutor(DBconn, true);
                DataSet ds = new DataSet();
                string[] tableNames = new string[] { "SubjectMaster" };
                dal.SpParameters objSpParametersList = new dal.SpParameters(dal.RdbmsType.SqlServer);
                // Sent in from the caller and read back after execution, so the returned id is
                // whatever the procedure sets, not necessarily the value passed in.
                objSpParametersList.Add("@TopicStudentwiseStudyId", DbType.Int32, objStudyQuestionBank.TopicStudentwiseStudyId, ParameterDirection.InputOutput);
                objSpParametersList.Add("@TopicId", DbType.Int32, objStudyQuestionBank.TopicId, ParameterDirection.Input);
                objSpParametersList.Add("@StudentId", DbType.Int32, objStudyQuestionBank.StudentId, ParameterDirection.Input);

                // A null InsertedUserID becomes DBNull.Value; the object cast lets the conditional
                // mix DBNull with the nullable int.
                objSpParametersList.Add("@InsertedUserID", DbType.Int32, objStudyQuestionBank.InsertedUserID == null ? DBNull.Value : (object)objStudyQuestionBank.InsertedUserID, ParameterDirection.Input);
                objSpParametersList.Add("@IPAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);


                objSpParametersList.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParametersList.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDBQuery runs the procedure for its output parameters only; the DataSet
                // and table name array above are never passed to it.
                ce.ExecuteDBQuery(CommandType.StoredProcedure, "SP_FinishTopicStudent", objSpParametersList);
                string rCode = Convert.ToString(objSpParametersList.GetOutputParamValue("@Rcode")); // Output from procedure
                string Rmessage = Convert.ToString(objSpParametersList.GetOutputParamValue("@Rmessage"));// Output from procedure
                // If this converts to an empty string, Convert.ToInt32 below throws
                // FormatException after the procedure has already run, and the caller receives
                // code "0" with that message.
                string id = Convert.ToString(objSpParametersList.GetOutputParamValue("@TopicStudentwiseStudyId"));
                List<BO.StudyQuestionBank> objStudyQuestionBankList = new List<BO.StudyQuestionBank>();
                objStudyQuestionBankList.Add(new BO.StudyQuestionBank
                {
                    TopicStudentwiseStudyId = Convert.ToInt32(id)
                });
                response = new BO.ResponseStudyQuestionBank();
                response.responseCode = rCode;
                response.responseMessage = Rmessage;
                response.responseObject = objStudyQuestionBankList;

            }
            catch (Exception ex)
            {
                response = new BO.ResponseStudyQuestionBank();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }
            return response;
        }
        /// <summary>
        /// Sends a batch of question/answer pairs for one topic to sp_ImportQuestionForStudy in a
        /// single call as a table-valued parameter, so the whole batch reaches the procedure
        /// together instead of one call per question. Only the output parameters are read back; no
        /// rows are returned.
        /// </summary>
        public BO.ResponseStudyQuestionBank ImportQuestionForStudy(BO.StudyQuestionBank objStudyQuestionBank)
        {
            BO.ResponseStudyQuestionBank response = null;
            try
            {
                Hashtable objParam = new Hashtable();
                string DBconn = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                dal.CommandExecutor ce = new dal.CommandExecutor(DBconn, true);
                DataSet ds = new DataSet();
                string[] tableNames = new string[] { "Question" };


                // Columns added with only a name default to type string, so every Question and
                // Answer value is stored as text before being sent.
                DataTable dtblImportData = new DataTable();
                try
                {
                    // With a table-valued parameter SQL Server matches columns by position, not by
                    // name, so the order of these two Add calls decides which server column
                    // receives the title and which receives the answer.
                    dtblImportData.Columns.Add("QuestionTitle");
                    dtblImportData.Columns.Add("QuestionAnswer");

                    // An empty lstExcel sends a table with no rows. A null lstExcel makes the
                    // foreach throw NullReferenceException before the procedure is called, and the
                    // call ends in the outer catch with code "0".
                    foreach (var item in objStudyQuestionBank.lstExcel)
                    {
                        // Values are added positionally: Question fills QuestionTitle and Answer
                        // fills QuestionAnswer.
                        dtblImportData.Rows.Add(item.Question, item.Answer);
                    }

                    dal.SpParameters objSpParametersList = new dal.SpParameters(dal.RdbmsType.SqlServer);

                    // AddSQL with SqlDbType.Structured sends the DataTable as a table-valued
                    // parameter, which the generic DbType-based Add calls used for the other
                    // parameters have no type for.
                    objSpParametersList.AddSQL("@lstExcel", SqlDbType.Structured, dtblImportData, ParameterDirection.Input);
                    objSpParametersList.Add("@TopicId", DbType.String, objStudyQuestionBank.TopicId, ParameterDirection.Input);

                    objSpParametersList.Add("@InsertedUserID", DbType.String, objStudyQuestionBank.InsertedUserID, ParameterDirection.Input);
                    objSpParametersList.Add("@IPAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    objSpParametersList.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                    objSpParametersList.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                    // The whole batch goes out in one procedure call, and the code and message
                    // read afterwards describe that call as a whole rather than individual rows.
                    ce.ExecuteDBQuery(CommandType.StoredProcedure, "sp_ImportQuestionForStudy", objSpParametersList);
                    string rCode = Convert.ToString(objSpParametersList.GetOutputParamValue("@Rcode")); // Output from procedure
                    string Rmessage = Convert.ToString(objSpParametersList.GetOutputParamValue("@Rmessage"));// Output from procedure
                    List<BO.StudyQuestionBank> objStudyQuestionBankList = new List<BO.StudyQuestionBank>();
                    objStudyQuestionBankList.Add(new BO.StudyQuestionBank
                    {
                        ClassId = Convert.ToInt32(rCode)
                    });
                    response = new BO.ResponseStudyQuestionBank();
                    response.responseCode = rCode;
                    response.responseMessage = Rmessage;
                    response.responseObject = objStudyQuestionBankList;
                }
                catch (Exception)
                {

                    throw;
                }
            }
            catch (Exception ex)
            {
                response = new BO.ResponseStudyQuestionBank();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }
            return response;
        }
        /// <summary>
        /// Sends Action and StudentId to SP_GETStudentStudyDetail and returns the classes from
        /// table 0 as a flat list of name and id, wrapped in a single StudyQuestionBank item; no
        /// subjects are attached.
        /// </summary>
        public BO.ResponseStudyQuestionBank GetClassStudentWise(BO.StudyQuestionBank objStudyQuestionBank)
        {
            BO.ResponseStudyQuestionBank objResponse = new BO.ResponseStudyQuestionBank();
            try
            {
                Hashtable objParam = new Hashtable();
                string DBconn = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                dal.CommandExecutor ce = new dal.CommandExecutor(DBconn, true);
                DataSet ds = new DataSet();
                string[] tableNames = new string[] { "ClassMaster" };
                dal.SpParameters objSpParametersList = new dal.SpParameters(dal.RdbmsType.SqlServer);
                objSpParametersList.Add("@Action", DbType.String, objStudyQuestionBank.Action, ParameterDirection.Input);
                objSpParametersList.Add("@StudentId", DbType.Int32, objStudyQuestionBank.StudentId, ParameterDirection.Input);
                objSpParametersList.Add("@ClassSubjectId", DbType.Int32, 0, ParameterDirection.Input);
                objSpParametersList.Add("@ClassId", DbType.Int32, 0, ParameterDirection.Input);
                objSpParametersList.Add("@TopicId", DbType.Int32, 0, ParameterDirection.Input);
                objSpParametersList.Add("@ChapterId", DbType.Int32, 0, ParameterDirection.Input);

                objSpParametersList.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParametersList.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ce.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentStudyDetail", ds, tableNames, objSpParametersList);
                string rCode = Convert.ToString(objSpParametersList.GetOutputParamValue("@Rcode")); // Output from procedure
                string Rmessage = Convert.ToString(objSpParametersList.GetOutputParamValue("@Rmessage"));// Output from procedure
                List<BO.StudyQuestionBank> objStudyQuestionBankList = new List<BO.StudyQuestionBank>();
                List<BO.ClassMaster> classList = new List<BO.ClassMaster>();
                // When the tables are present, the response always holds one wrapper item, whose
                // ClassList may be empty.
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0] != null)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Only the class name and id are mapped; SubjectList is left unset on
                        // every class built here.
                        classList.Add(new BO.ClassMaster
                        {
                            ClassName = Convert.ToString(dr["ClassMasterName"]),
                            ClassId = Convert.ToInt32(dr["ClassMasterId"])
                        });
                    }
                    objStudyQuestionBankList.Add(new BO.StudyQuestionBank
                    {

                        ClassList = classList

                    });
                }

                return new BO.ResponseStudyQuestionBank
                {
                    responseCode = rCode,
                    responseMessage = Rmessage,
                    responseObject = objStudyQuestionBankList
                };
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();

                return new BO.ResponseStudyQuestionBank
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }
        /// <summary>
        /// Sends Action and ClassId to SP_GETStudentStudyDetail and returns the subjects of that
        /// class from table 0 as one wrapped SubjectList. Each subject carries its name, subject id
        /// and ClassSubjectAssignmentId.
        /// </summary>
        public BO.ResponseStudyQuestionBank GetSubjectClassWiseFS(BO.StudyQuestionBank objStudyQuestionBank)
        {
            BO.ResponseStudyQuestionBank objResponse = new BO.ResponseStudyQuestionBank();
            try
            {
                Hashtable objParam = new Hashtable();
                string DBconn = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                dal.CommandExecutor ce = new dal.CommandExecutor(DBconn, true);
                DataSet ds = new DataSet();
                // Two table names are passed, but the mapping reads only table 0 and treats its
                // rows as subjects.
                string[] tableNames = new string[] { "ClassMaster", "Subject Master" };
                dal.SpParameters objSpParametersList = new dal.SpParameters(dal.RdbmsType.SqlServer);
                objSpParametersList.Add("@Action", DbType.String, objStudyQuestionBank.Action, ParameterDirection.Input);
                objSpParametersList.Add("@StudentId", DbType.Int32, 0, ParameterDirection.Input);
                objSpParametersList.Add("@ClassSubjectId", DbType.Int32, 0, ParameterDirection.Input);
                objSpParametersList.Add("@ClassId", DbType.Int32, objStudyQuestionBank.ClassId, ParameterDirection.Input);
                objSpParametersList.Add("@TopicId", DbType.Int32, 0, ParameterDirection.Input);
                objSpParametersList.Add("@ChapterId", DbType.Int32, 0, ParameterDirection.Input);

                objSpParametersList.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParametersList.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ce.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentStudyDetail", ds, tableNames, objSpParametersList);
                string rCode = Convert.ToString(objSpParametersList.GetOutputParamValue("@Rcode")); // Output from procedure
                string Rmessage = Convert.ToString(objSpParametersList.GetOutputParamValue("@Rmessage"));// Output from procedure
                List<BO.StudyQuestionBank> objStudyQuestionBankList = new List<BO.StudyQuestionBank>();
                List<BO.Subject> subjectList = new List<BO.Subject>();
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0] != null && ds.Tables[0] != null)
                {
                    foreach (DataRow dv in ds.Tables[0].Rows)
                    {
                        // ClassId is not set on these subjects, unlike in
                        // BindClassSubjectStudentWise, because this query is already limited to
                        // the single class that was passed in.
                        subjectList.Add(new BO.Subject
                        {
                            SubjectName = Convert.ToString(dv["SubjectName"]),
                            SubjectId = Convert.ToInt32(dv["SubjectMasterID"]),
                            ClassSubjectAssignmentId = Convert.ToInt32(dv["ClassSubjectAssignmentId"])
                        });
                    }
                    // The subject list is wrapped in one item, so callers read
                    // responseObject[0].SubjectList.
                    objStudyQuestionBankList.Add(new BO.StudyQuestionBank
                    {
                        SubjectList = subjectList
                    });
                }

                return new BO.ResponseStudyQuestionBank
                {
                    responseCode = rCode,
                    responseMessage = Rmessage,
                    responseObject = objStudyQuestionBankList
                };
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();

                return new BO.ResponseStudyQuestionBank
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }
        /// <summary>
        /// Sends Action and ClassSubjectId to SP_GETStudentStudyDetail and turns table 0 rows into
        /// chapters with name, id and description, returned inside a single StudyQuestionBank item
        /// as ChapterList.
        /// </summary>
        public BO.ResponseStudyQuestionBank GetChapterSubjectWise(BO.StudyQuestionBank objStudyQuestionBank)
        {
            BO.ResponseStudyQuestionBank objResponse = new BO.ResponseStudyQuestionBank();
            try
            {
                Hashtable objParam = new Hashtable();
                string DBconn = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                dal.CommandExecutor ce = new dal.CommandExecutor(DBconn, true);
                DataSet ds = new DataSet();
                string[] tableNames = new string[] { "ChapterMaster" };
                dal.SpParameters objSpParametersList = new dal.SpParameters(dal.RdbmsType.SqlServer);
                objSpParametersList.Add("@Action", DbType.String, objStudyQuestionBank.Action, ParameterDirection.Input);
                objSpParametersList.Add("@StudentId", DbType.Int32, 0, ParameterDirection.Input);
                objSpParametersList.Add("@ClassSubjectId", DbType.Int32, objStudyQuestionBank.ClassSubjectId, ParameterDirection.Input);
                objSpParametersList.Add("@ClassId", DbType.Int32, 0, ParameterDirection.Input);
                objSpParametersList.Add("@TopicId", DbType.Int32, 0, ParameterDirection.Input);
                objSpParametersList.Add("@ChapterId", DbType.Int32, 0, ParameterDirection.Input);

                objSpParametersList.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParametersList.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ce.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentStudyDetail", ds, tableNames, objSpParametersList);
                string rCode = Convert.ToString(objSpParametersList.GetOutputParamValue("@Rcode")); // Output from procedure
                string Rmessage = Convert.ToString(objSpParametersList.GetOutputParamValue("@Rmessage"));// Output from procedure
                List<BO.StudyQuestionBank> objStudyQuestionBankList = new List<BO.StudyQuestionBank>();
                List<BO.Chapter> chapterList = new List<BO.Chapter>();
                if (ds != null && ds.Tables.Count > 0)
                {
                    if (ds.Tables[0] != null)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            foreach (DataRow dv in ds.Tables[0].Rows)
                            {
                                if (Convert.ToInt32(dv["ChapterMasterId"]) == Convert.ToInt32(dr["ChapterMasterId"]))
                                {
                                    // ChapterDescription is filled here, unlike the chapters built
                                    // in BindChapterTopicBySubjectList; a NULL ChapterMasterId
                                    // throws and ends the call in the catch.
                                    chapterList.Add(new BO.Chapter
                                    {
                                        ChapterName = Convert.ToString(dv["ChapterName"]),
                                        ChapterId = Convert.ToInt32(dv["ChapterMasterId"]),
                                        ChapterDescription = Convert.ToString(dv["ChapterDescription"])
                                    });
                                }

                            }
                        }
                    }
                    // The wrapper item is added whenever at least one table came back, so an empty
                    // ChapterList inside one item means the query ran but returned no chapters.
                    objStudyQuestionBankList.Add(new BO.StudyQuestionBank
                    {
                        ChapterList = chapterList
                    });
                }

                return new BO.ResponseStudyQuestionBank
                {
                    responseCode = rCode,
                    responseMessage = Rmessage,
                    responseObject = objStudyQuestionBankList
                };
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();

                return new BO.ResponseStudyQuestionBank
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }
        /// <summary>
        /// Sends Action, StudentId and ChapterId to SP_GETStudentStudyDetail and turns table 0 rows
        /// into topics with name, id, description, QuestionCount and IsStudyDone, returned inside a
        /// single StudyQuestionBank item as TopicList.
        /// </summary>
        public BO.ResponseStudyQuestionBank GetTopicChapterWise(BO.StudyQuestionBank objStudyQuestionBank)
        {
            BO.ResponseStudyQuestionBank objResponse = new BO.ResponseStudyQuestionBank();
            try
            {
                Hashtable objParam = new Hashtable();
                string DBconn = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                dal.CommandExecutor ce = new dal.CommandExecutor(DBconn, true);
                DataSet ds = new DataSet();
                string[] tableNames = new string[] { "ClassMaster", "Subject Master" };
                dal.SpParameters objSpParametersList = new dal.SpParameters(dal.RdbmsType.SqlServer);
                objSpParametersList.Add("@Action", DbType.String, objStudyQuestionBank.Action, ParameterDirection.Input);
                objSpParametersList.Add("@StudentId", DbType.Int32, objStudyQuestionBank.StudentId, ParameterDirection.Input);
                objSpParametersList.Add("@ClassSubjectId", DbType.Int32, 0, ParameterDirection.Input);
                objSpParametersList.Add("@TopicId", DbType.Int32, 0, ParameterDirection.Input);
                objSpParametersList.Add("@ClassId", DbType.Int32, 0, ParameterDirection.Input);
                objSpParametersList.Add("@ChapterId", DbType.Int32, objStudyQuestionBank.ChapterId, ParameterDirection.Input);

                objSpParametersList.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParametersList.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ce.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentStudyDetail", ds, tableNames, objSpParametersList);
                string rCode = Convert.ToString(objSpParametersList.GetOutputParamValue("@Rcode")); // Output from procedure
                string Rmessage = Convert.ToString(objSpParametersList.GetOutputParamValue("@Rmessage"));// Output from procedure
                List<BO.StudyQuestionBank> objStudyQuestionBankList = new List<BO.StudyQuestionBank>();
                List<BO.Topic> topicList = new List<BO.Topic>();

                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0] != null)
                {

                    // A single flat table is read, with no matching against a second one;
                    // ChapterId is not set on these topics because the call is already limited to
                    // one chapter.
                    foreach (DataRow dv in ds.Tables[0].Rows)
                    {
                        // QuestionCount and IsStudyDone are converted with Convert.ToInt32, so
                        // NULL in either column aborts the call into the catch, while a NULL
                        // TopicDescription just becomes an empty string.
                        topicList.Add(new BO.Topic
                        {
                            TopicName = Convert.ToString(dv["TopicName"]),
                            TopicId = Convert.ToInt32(dv["TopicMasterId"]),
                            TopicDescription = Convert.ToString(dv["TopicDescription"]),
                            QuestionCount = Convert.ToInt32(dv["QuestionCount"]),
                            IsStudyDone = Convert.ToInt32(dv["IsStudyDone"]),
                        });
                    }
                    objStudyQuestionBankList.Add(new BO.StudyQuestionBank
                    {
                        TopicList = topicList

                    });
                }

                return new BO.ResponseStudyQuestionBank
                {
                    responseCode = rCode,
                    responseMessage = Rmessage,
                    responseObject = objStudyQuestionBankList
                };
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();

                return new BO.ResponseStudyQuestionBank
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }
        /// <summary>
        /// Sends Action and TopicId to SP_GETStudentStudyDetail and returns one flat item per row
        /// with question title, answer and id. Unlike BindQuestionByTopicList, TopicId is not
        /// copied onto the items, and there is no wrapper item.
        /// </summary>
        public BO.ResponseStudyQuestionBank GetQuestionTopicWise(BO.StudyQuestionBank objStudyQuestionBank)
        {
            BO.ResponseStudyQuestionBank objResponse = new BO.ResponseStudyQuestionBank();
            try
            {
                Hashtable objParam = new Hashtable();
                string DBconn = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                dal.CommandExecutor ce = new dal.CommandExecutor(DBconn, true);
                DataSet ds = new DataSet();
                string[] tableNames = new string[] { "ClassMaster", "Subject Master" };
                dal.SpParameters objSpParametersList = new dal.SpParameters(dal.RdbmsType.SqlServer);
                objSpParametersList.Add("@Action", DbType.String, objStudyQuestionBank.Action, ParameterDirection.Input);
                objSpParametersList.Add("@StudentId", DbType.Int32, 0, ParameterDirection.Input);
                objSpParametersList.Add("@ClassSubjectId", DbType.Int32, 0, ParameterDirection.Input);
                objSpParametersList.Add("@TopicId", DbType.Int32, objStudyQuestionBank.TopicId, ParameterDirection.Input);
                objSpParametersList.Add("@ClassId", DbType.Int32, 0, ParameterDirection.Input);
                objSpParametersList.Add("@ChapterId", DbType.Int32, 0, ParameterDirection.Input);

                objSpParametersList.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParametersList.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ce.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentStudyDetail", ds, tableNames, objSpParametersList);
                string rCode = Convert.ToString(objSpParametersList.GetOutputParamValue("@Rcode")); // Output from procedure
                string Rmessage = Convert.ToString(objSpParametersList.GetOutputParamValue("@Rmessage"));// Output from procedure
                List<BO.StudyQuestionBank> objStudyQuestionBankList = new List<BO.StudyQuestionBank>();
                // With no tables the list stays empty and is returned with the procedure's code;
                // with tables, each row of table 0 becomes one item in row order.
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0] != null)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        objStudyQuestionBankList.Add(new BO.StudyQuestionBank
                        {
                            QuestionTitle = Convert.ToString(dr["QuestionTitle"]),
                            QuestionAnswer = Convert.ToString(dr["QuestionAnswer"]),
                            StudyQuestionBankId = Convert.ToInt32(dr["StudyQuestionBankId"]),
                        });
                    }
                }
                return new BO.ResponseStudyQuestionBank
                {
                    responseCode = rCode,
                    responseMessage = Rmessage,
                    responseObject = objStudyQuestionBankList
                };
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();

                return new BO.ResponseStudyQuestionBank
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }
    }
}
