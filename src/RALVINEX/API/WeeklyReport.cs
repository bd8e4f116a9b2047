/*
 * Serves the weekly student report screens by calling SQL Server stored procedures and wrapping
 * their results for the caller. Each public method reads the connection string from the
 * application's "Setting" table and builds an SpParameters set. Dates arrive as "dd-MM-yyyy" text
 * and are sent on as "yyyy-MM-dd". The first result table is mapped into a typed list, which is
 * wrapped in a one-item WeeklyReportBO list inside a ResponseWeeklyReportBO. Any exception is
 * caught and returned as responseCode "0" with the exception text, so the methods return a
 * response object instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.CommonClass;
using dal;
using BusinessLayer.RALVINEX.BO;
using System.Collections;
using System.Web;
using System.Configuration;

namespace BusinessLayer.RALVINEX.API
{
    /// <summary>
    /// Has no instance fields of its own beyond the list properties, so one shared object from
    /// _getInstance can serve callers; each method builds its own parameters, DataSet and lists per
    /// call.
    /// </summary>
    public class WeeklyReport
    {
        #region Create Object
        /// <summary>
        /// Backing field for _getInstance; stays null until the getter is first read.
        /// </summary>
        private static WeeklyReport objectWeeklyReport;
        /// <summary>
        /// The instance is created on first access and then reused.
        /// </summary>
        public static WeeklyReport _getInstance
        {
            get
            {
                // The null test makes creation lazy: the first read builds the object and every
                // later read returns that same object.
                if (objectWeeklyReport == null)
                {
                    objectWeeklyReport = new WeeklyReport();
                }
                return objectWeeklyReport;
            }
        }
        #endregion

        #region Get Question Master
        /// <summary>
        /// Not filled by GetQuestionMasterByBranchId and
        /// GetStudentWeeklyReportQuestionAnswerofTopDate, which build their own lists on each call.
        /// </summary>
        public List<QuestionList> objQuestionList { get; set; }

        /// <summary>
        /// Loads the question list for a branch and student on one report date, with any saved
        /// answer for each question. With rows, responseCode is "1" and RecordCount equals the row
        /// count; with no rows, responseCode is "0" and the response still carries one
        /// WeeklyReportBO whose QuestionList is empty.
        /// </summary>
        public ResponseWeeklyReportBO GetQuestionMasterByBranchId(WeeklyReportBO objWeeklyReportBO)
        {
            ResponseWeeklyReportBO objResponseWeeklyReportBO = null;
            try
            {
                // HttpContext.Current exists only while an ASP.NET request is being handled;
                // outside one, this line throws and the catch turns that into a "0" response.
                Hashtable SettingTable = (Hashtable)HttpContext.Current.Application["Setting"];
                var cmdExecutor = new CommandExecutor((string)SettingTable["ConnectionString"], true);
                DataSet ds = new DataSet();
                // The DataSet table is named "QuestionList", and the code below reads it by
                // position, ds.Tables[0], not by that name.
                string[] tableNames = { "QuestionList" };
                SpParameters spPara = new SpParameters(RdbmsType.SqlServer);
                spPara.Add("@BranchId", DbType.Int32, objWeeklyReportBO.BranchId, ParameterDirection.Input);
                spPara.Add("@StudentId", DbType.Int32, objWeeklyReportBO.StudentId, ParameterDirection.Input);
                //date
                 
                DateTime dateTime = DateTime.ParseExact(objWeeklyReportBO.ReportUploadDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                // The day-month-year text parsed just above is written back as year-month-day, the
                // form sent to the procedure. Text not in exact dd-MM-yyyy form, with two-digit
                // day and month and a four-digit year, makes ParseExact throw, and the method then
                // returns code "0" with the parse error message.
                spPara.Add("@ReportUploadDate", DbType.String, dateTime.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                // @Rcode and @Rmessage are output parameters; the values given here only seed
                // them, and the procedure's values are read back after execution.
                spPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Fills ds from the procedure; the mapping below expects columns Id, Question,
                // AnswerId and Answer in the first result table.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetQuestionMasterByBranchId", ds, tableNames, spPara);
                string Rcode = Convert.ToString(spPara.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spPara.GetOutputParamValue("@Rmessage"));

                // A new local list is built on each call, so results from one call never leak into
                // the next through the objQuestionList property.
                List<QuestionList> objQuestionList = new List<QuestionList>();

                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // AnswerId becomes 0 when the column holds DBNull, so a question with no
                        // saved answer gets AnswerId 0 and an Answer that Convert.ToString turns
                        // into an empty string.
                        objQuestionList.Add(new QuestionList()
                        {
                            QuestionId = Convert.ToInt32(dr["Id"]),
                            Question = Convert.ToString(dr["Question"]),
                            AnswerId = dr["AnswerId"] == DBNull.Value || dr["AnswerId"] == null ? 0 : Convert.ToInt32(dr["AnswerId"].ToString()),
                            Answer = Convert.ToString(dr["Answer"]),
                        });
                    }
                }
                // The question list is wrapped in a single WeeklyReportBO so every method in this
                // class returns the same response shape: a list whose one item holds the data list
                // for that call.
                List<WeeklyReportBO> list = new List<WeeklyReportBO>();

                list.Add(new WeeklyReportBO()
                {                   
                    QuestionList = objQuestionList
                });

                // responseObject is set before the row check, so even the "Record not found" case
                // returns the wrapper list with an empty QuestionList rather than null.
                objResponseWeeklyReportBO = new ResponseWeeklyReportBO();
                objResponseWeeklyReportBO.responseObject = list;
                // The response code comes from the row count, not from @Rcode, so for example
                // three question rows give responseCode "1" and RecordCount 3.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    objResponseWeeklyReportBO.responseCode = "1";
                    objResponseWeeklyReportBO.responseMessage = "Show Record";
                    objResponseWeeklyReportBO.RecordCount = ds.Tables[0].Rows.Count;
                }
                else
                {
                    objResponseWeeklyReportBO.responseCode = "0";
                    objResponseWeeklyReportBO.responseMessage = "Record not found";
                    objResponseWeeklyReportBO.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                // A new response replaces any partly filled one, so after an exception the caller
                // always sees code "0", the exception text and a null responseObject.
                objResponseWeeklyReportBO = new ResponseWeeklyReportBO();
                objResponseWeeklyReportBO.responseCode = "0";
                objResponseWeeklyReportBO.responseMessage = ex.Message;
                objResponseWeeklyReportBO.responseObject = null;
                return objResponseWeeklyReportBO;
            }
            return objResponseWeeklyReportBO;
        }
        #endregion

        #region Save Weekly Report Answer
        public ResponseWeeklyReportBO SaveStudentWeeklyReports(WeeklyReportBO objWeeklyReportBO)
        {
            ResponseWeeklyReportBO objResponseWeeklyReportBO = null;
            try
            {
                Hashtable SettingTable = (Hashtable)HttpContext.Current.Application["Setting"];
                var cmdExecutor = new CommandExecutor((string)SettingTable["ConnectionString"], true);
                DataSet ds = new DataSet();
                // Columns are added without a type, so each holds its values as strings; SQL
                // Server maps table-valued parameter columns by position, so the order RowNo,
                // QuestionId, Answer is the order the database receives.
                var dtWeeklyReportAnswerList = new DataTable();
                dtWeeklyReportAnswerList.Columns.Add("RowNo");
                dtWeeklyReportAnswerList.Columns.Add("QuestionId");
                dtWeeklyReportAnswerList.Columns.Add("Answer");
                // RowNo numbers the answers from 1 in list order, so three answers are sent as
                // rows 1, 2 and 3.
                int rowCount = 1;
                // If AnswerList is null, this foreach throws and the catch returns code "0"; an
                // empty list sends an empty table.
                foreach (var item in objWeeklyReportBO.AnswerList)
                {
                    dtWeeklyReportAnswerList.Rows.Add(rowCount, item.QuestionId, item.Answer);
                    rowCount++;
                }
                SpParameters spPara;
                spPara = new SpParameters(RdbmsType.SqlServer);
                spPara.Add("@BranchId", DbType.Int32, objWeeklyReportBO.BranchId, ParameterDirection.Input);
                spPara.Add("@ClassId", DbType.Int32, objWeeklyReportBO.ClassId, ParameterDirection.Input);
                spPara.Add("@SectionId", DbType.Int32, objWeeklyReportBO.SectionId, ParameterDirection.Input);
                spPara.Add("@StudentId", DbType.Int32, objWeeklyReportBO.StudentId, ParameterDirection.Input);
                spPara.Add("@CreatedBy", DbType.Int32, objWeeklyReportBO.CreatedBy, ParameterDirection.Input);
                // AddSQL is used here, not Add, because a table-valued parameter needs
                // SqlDbType.Structured, which the DbType-based Add calls do not offer.
                spPara.AddSQL("@WeeklyReportAnswerList", SqlDbType.Structured, dtWeeklyReportAnswerList, ParameterDirection.Input);
                // Same dd-MM-yyyy to yyyy-MM-dd conversion as in the read methods; a badly formed
                // date stops the save before the procedure runs, since the exception skips the
                // execute call.
                DateTime dateTime = DateTime.ParseExact(objWeeklyReportBO.ReportUploadDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                spPara.Add("@ReportUploadDate", DbType.String, dateTime.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                spPara.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                spPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDBQuery is used rather than ExecuteDataSet because no result rows are
                // read; only the output parameters matter.
                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SaveWeeklyReportAnswerMaster", spPara);

                string rcode = Convert.ToString(spPara.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(spPara.GetOutputParamValue("@Rmessage"));

                // Success and failure here are decided by the procedure through @Rcode and
                // @Rmessage, which are passed to the caller unchanged as text.
                objResponseWeeklyReportBO = new ResponseWeeklyReportBO();
                objResponseWeeklyReportBO.responseCode = rcode;
                objResponseWeeklyReportBO.responseMessage = rMessage;
                objResponseWeeklyReportBO.responseObject = null;
            }
            catch (Exception ex)
            {
                objResponseWeeklyReportBO = new ResponseWeeklyReportBO();
                objResponseWeeklyReportBO.responseCode = "0";
                objResponseWeeklyReportBO.responseMessage = ex.Message;
                objResponseWeeklyReportBO.responseObject = null;
                return objResponseWeeklyReportBO;
            }
            return objResponseWeeklyReportBO;
        }
        #endregion

        #region Get Answer Count
        /// <summary>
        /// Not filled by GetWeeklyReportAnswerCount, which declares a local list of the same name
        /// on each call.
        /// </summary>
        public List<AnswerCountList> objAnswerCountList { get; set; }

        /// <summary>
        /// Returns, per class and section of a branch on a report date, the total students and how
        /// many have and have not answered. Responds "1" with RecordCount equal to the rows, or "0"
        /// with an empty AnswerCountList.
        /// </summary>
        public ResponseWeeklyReportBO GetWeeklyReportAnswerCount(WeeklyReportBO objWeeklyReportBO)
        {
            ResponseWeeklyReportBO objResponseWeeklyReportBO = null;
            try
            {
                Hashtable SettingTable = (Hashtable)HttpContext.Current.Application["Setting"];
                var cmdExecutor = new CommandExecutor((string)SettingTable["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "QuestionList" };
                SpParameters spPara = new SpParameters(RdbmsType.SqlServer);
                spPara.Add("@BranchId", DbType.Int32, objWeeklyReportBO.BranchId, ParameterDirection.Input);
                spPara.Add("@ClassId", DbType.Int32, objWeeklyReportBO.ClassId, ParameterDirection.Input);
                spPara.Add("@SectionId", DbType.Int32, objWeeklyReportBO.SectionId, ParameterDirection.Input);
                //date
                DateTime dateTime = DateTime.ParseExact(objWeeklyReportBO.ReportUploadDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                // Same date conversion; the procedure receives the date as text in yyyy-MM-dd
                // form, not as a date-typed parameter.
                spPara.Add("@ReportUploadDate", DbType.String, dateTime.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                spPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetWeeklyReportAnswerCount", ds, tableNames, spPara);
                string Rcode = Convert.ToString(spPara.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spPara.GetOutputParamValue("@Rmessage"));

                List<AnswerCountList> objAnswerCountList = new List<AnswerCountList>();

                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // ReportUploadDate is written in two forms: "dd-MMM-yyyy" with a month
                        // abbreviation from the current culture for display, and ForGetDataDate in
                        // "dd-MM-yyyy", the exact format the other methods parse, so that value
                        // can be passed back as ReportUploadDate in a later call. The three count
                        // columns are kept as strings, not numbers.
                        objAnswerCountList.Add(new AnswerCountList()
                        {
                            ClassId = Convert.ToInt32(dr["ClassId"]),
                            SectionId = Convert.ToInt32(dr["SectionId"]),
                            BranchId = Convert.ToInt32(dr["BranchId"]),
                            TotalStudent = Convert.ToString(dr["TotalStudent"]),
                            NotMarkAnswer = Convert.ToString(dr["NotMarkAnswer"]),
                            MarkAnswer = Convert.ToString(dr["MarkAnswer"]),
                            ClassName = Convert.ToString(dr["ClassName"]),
                            Section = Convert.ToString(dr["Section"]),
                            ReportUploadDate = Convert.ToDateTime(dr["ReportUploadDate"]).ToString("dd-MMM-yyyy"),
                            ForGetDataDate = Convert.ToDateTime(dr["ReportUploadDate"]).ToString("dd-MM-yyyy"),
                        });
                    }
                }
                // One wrapper item carrying the counts list, matching the response shape of the
                // other methods.
                List<WeeklyReportBO> list = new List<WeeklyReportBO>();

                list.Add(new WeeklyReportBO()
                {
                    AnswerCountList = objAnswerCountList,

                });

                objResponseWeeklyReportBO = new ResponseWeeklyReportBO();
                objResponseWeeklyReportBO.responseObject = list;

                if (ds.Tables[0].Rows.Count > 0)
                {
                    objResponseWeeklyReportBO.responseCode = "1";
                    objResponseWeeklyReportBO.responseMessage = "Show Record";
                    objResponseWeeklyReportBO.RecordCount = ds.Tables[0].Rows.Count;
                }
                else
                {
                    objResponseWeeklyReportBO.responseCode = "0";
                    objResponseWeeklyReportBO.responseMessage = "Record not found";
                    objResponseWeeklyReportBO.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                objResponseWeeklyReportBO = new ResponseWeeklyReportBO();
                objResponseWeeklyReportBO.responseCode = "0";
                objResponseWeeklyReportBO.responseMessage = ex.Message;
                objResponseWeeklyReportBO.responseObject = null;
                return objResponseWeeklyReportBO;
            }
            return objResponseWeeklyReportBO;
        }
        #endregion

        #region Get Mark and Not Mark Student List
        /// <summary>
        /// Not filled by GetStudentListMarkAndNotMarkAnswer, which uses a local list of the same
        /// name.
        /// </summary>
        public List<MarkAndNotMarkAnswerStudentList> objMarkAndNotMarkAnswerStudentList { get; set; }

        public ResponseWeeklyReportBO GetStudentListMarkAndNotMarkAnswer(WeeklyReportBO objWeeklyReportBO)
        {
            ResponseWeeklyReportBO objResponseWeeklyReportBO = null;
            try
            {
                Hashtable SettingTable = (Hashtable)HttpContext.Current.Application["Setting"];
                var cmdExecutor = new CommandExecutor((string)SettingTable["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "QuestionList" };
                SpParameters spPara = new SpParameters(RdbmsType.SqlServer);
                spPara.Add("@BranchId", DbType.Int32, objWeeklyReportBO.BranchId, ParameterDirection.Input);
                spPara.Add("@ClassId", DbType.Int32, objWeeklyReportBO.ClassId, ParameterDirection.Input);
                spPara.Add("@SectionId", DbType.Int32, objWeeklyReportBO.SectionId, ParameterDirection.Input);
                //date
                DateTime dateTime = DateTime.ParseExact(objWeeklyReportBO.ReportUploadDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                spPara.Add("@ReportUploadDate", DbType.String, dateTime.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                // Action is sent as given, with no check in this method, so any value the caller
                // sets reaches the procedure.
                spPara.Add("@Action", DbType.String, objWeeklyReportBO.Action, ParameterDirection.Input);
                spPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetStudentListMarkAndNotMarkAnswer", ds, tableNames, spPara);
                string Rcode = Convert.ToString(spPara.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spPara.GetOutputParamValue("@Rmessage"));

                List<MarkAndNotMarkAnswerStudentList> objMarkAndNotMarkAnswerStudentList = new List<MarkAndNotMarkAnswerStudentList>();

                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Each row becomes one student entry; every field except StudentId is
                        // converted to a string, so a DBNull column becomes an empty string rather
                        // than failing.
                        objMarkAndNotMarkAnswerStudentList.Add(new MarkAndNotMarkAnswerStudentList()
                        {
                            StudentId = Convert.ToInt32(dr["StudentId"]),
                            StudentName = Convert.ToString(dr["StudentName"]),
                            FatherName = Convert.ToString(dr["FatherName"]),
                            MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                            RollNo = Convert.ToString(dr["RollNo"]),
                            AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                            ImagePath = Convert.ToString(dr["ImagePath"])

                        });
                    }
                }
                List<WeeklyReportBO> list = new List<WeeklyReportBO>();

                list.Add(new WeeklyReportBO()
                {
                    MarkAndNotMarkAnswerStudentList = objMarkAndNotMarkAnswerStudentList,

                });

                objResponseWeeklyReportBO = new ResponseWeeklyReportBO();
                objResponseWeeklyReportBO.responseObject = list;

                if (ds.Tables[0].Rows.Count > 0)
                {
                    objResponseWeeklyReportBO.responseCode = "1";
                    objResponseWeeklyReportBO.responseMessage = "Show Record";
                    objResponseWeeklyReportBO.RecordCount = ds.Tables[0].Rows.Count;
                }
                else
                {
                    objResponseWeeklyReportBO.responseCode = "0";
                    objResponseWeeklyReportBO.responseMessage = "Record not found";
                    objResponseWeeklyReportBO.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                objResponseWeeklyReportBO = new ResponseWeeklyReportBO();
                objResponseWeeklyReportBO.responseCode = "0";
                objResponseWeeklyReportBO.responseMessage = ex.Message;
                objResponseWeeklyReportBO.responseObject = null;
                return objResponseWeeklyReportBO;
            }
            return objResponseWeeklyReportBO;
        }
        #endregion

        #region Get Student Weekly Report Question Answer of top date
        /// <summary>
        /// Not filled by GetStudentWeeklyReportQuestionAnswerofTopDate, which builds its own local
        /// list each call.
        /// </summary>
        public List<StudentQuestionAnswerList> objStudentQuestionAnswerList { get; set; }

        public ResponseWeeklyReportBO GetStudentWeeklyReportQuestionAnswerofTopDate(WeeklyReportBO objWeeklyReportBO)
        {
            ResponseWeeklyReportBO objResponseWeeklyReportBO = null;
            try
            {
                Hashtable SettingTable = (Hashtable)HttpContext.Current.Application["Setting"];
                var cmdExecutor = new CommandExecutor((string)SettingTable["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "QuestionList" };
                SpParameters spPara = new SpParameters(RdbmsType.SqlServer);
                spPara.Add("@StudentId", DbType.Int32, objWeeklyReportBO.StudentId, ParameterDirection.Input);
                // Only an empty string takes the DBNull branch; any other value, null included,
                // goes to ParseExact, and text not in dd-MM-yyyy form throws and returns code "0".
                if(objWeeklyReportBO.ReportUploadDate !="" || objWeeklyReportBO.ReportUploadDate!= String.Empty)
                {
                    DateTime dateTime = DateTime.ParseExact(objWeeklyReportBO.ReportUploadDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    spPara.Add("@ReportUploadDate", DbType.String, dateTime.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    // Sending DBNull leaves the choice of report date to the procedure rather than
                    // to this method.
                    spPara.Add("@ReportUploadDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }                
                spPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetStudentWeeklyReportQuestionAnswerofTopDate", ds, tableNames, spPara);
                string Rcode = Convert.ToString(spPara.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spPara.GetOutputParamValue("@Rmessage"));

                // This local question list is never filled or returned; the result goes into
                // objStudentQuestionAnswerList below.
                List<QuestionList> objQuestionList = new List<QuestionList>();
                List<StudentQuestionAnswerList> objStudentQuestionAnswerList = new List<StudentQuestionAnswerList>();
                if(ds !=null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // ReportUploadDate and UploadDate are passed on as text in whatever
                            // form Convert.ToString gives the database values, unlike
                            // GetWeeklyReportAnswerCount, which formats its dates explicitly.
                            objStudentQuestionAnswerList.Add(new StudentQuestionAnswerList()
                            {
                                QuestionId = Convert.ToInt32(dr["QuestionId"]),
                                Question = Convert.ToString(dr["Question"]),
                                AnswerId = dr["AnswerId"] == DBNull.Value || dr["AnswerId"] == null ? 0 : Convert.ToInt32(dr["AnswerId"].ToString()),
                                Answer = Convert.ToString(dr["Answer"]),
                                ReportUploadDate = Convert.ToString(dr["ReportUploadDate"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                            });
                        }
                    }
                    List<WeeklyReportBO> list = new List<WeeklyReportBO>();

                    list.Add(new WeeklyReportBO()
                    {
                        StudentQuestionAnswerList = objStudentQuestionAnswerList
                    });

                    // The response object is created only inside this branch, after the rows are
                    // mapped.
                    objResponseWeeklyReportBO = new ResponseWeeklyReportBO();

                    // Unlike the first three read methods, responseObject is set inside each
                    // branch, though both branches set the same wrapper list.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        objResponseWeeklyReportBO.responseCode = "1";
                        objResponseWeeklyReportBO.responseMessage = "Show Record";
                        objResponseWeeklyReportBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseWeeklyReportBO.responseObject = list;
                    }
                    else
                    {
                        objResponseWeeklyReportBO.responseCode = "0";
                        objResponseWeeklyReportBO.responseMessage = "Record not found";
                        objResponseWeeklyReportBO.RecordCount = 0;
                        objResponseWeeklyReportBO.responseObject = list;
                    }
                }
                else
                {
                    objResponseWeeklyReportBO.responseCode = Rcode;
                    objResponseWeeklyReportBO.responseMessage = Rmessage;
                    objResponseWeeklyReportBO.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                objResponseWeeklyReportBO = new ResponseWeeklyReportBO();
                objResponseWeeklyReportBO.responseCode = "0";
                objResponseWeeklyReportBO.responseMessage = ex.Message;
                objResponseWeeklyReportBO.responseObject = null;
                return objResponseWeeklyReportBO;
            }
            return objResponseWeeklyReportBO;
        }
        #endregion

        #region Get Weekly Report Date
        public List<ReportUploadDateList> objReportUploadDateList { get; set; }

        /// <summary>
        /// Returns the report dates on which a student has saved answers, each date given in two
        /// text forms exactly as the procedure returns them.
        /// </summary>
        public ResponseWeeklyReportBO GetStudentWeeklyReportDate(WeeklyReportBO objWeeklyReportBO)
        {
            ResponseWeeklyReportBO objResponseWeeklyReportBO = null;
            try
            {
                Hashtable SettingTable = (Hashtable)HttpContext.Current.Application["Setting"];
                var cmdExecutor = new CommandExecutor((string)SettingTable["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "QuestionList" };
                SpParameters spPara = new SpParameters(RdbmsType.SqlServer);
                spPara.Add("@StudentId", DbType.Int32, objWeeklyReportBO.StudentId, ParameterDirection.Input);
                spPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Only @StudentId is sent, so the date list covers every report date the procedure
                // finds for that student.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetStudentWeeklyReportDate", ds, tableNames, spPara);
                string Rcode = Convert.ToString(spPara.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spPara.GetOutputParamValue("@Rmessage"));

                List<ReportUploadDateList> objReportUploadDateList = new List<ReportUploadDateList>();
                if(ds !=null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // ReportUploadDate and ReportUploadDateNew are copied as text with no
                            // parsing, so their formats are whatever the procedure returns.
                            objReportUploadDateList.Add(new ReportUploadDateList()
                            {
                                ReportUploadDate = Convert.ToString(dr["ReportUploadDate"]),
                                ReportUploadDateNew = Convert.ToString(dr["ReportUploadDateNew"])
                            });
                        }
                    }
                    List<WeeklyReportBO> list = new List<WeeklyReportBO>();

                    list.Add(new WeeklyReportBO()
                    {
                        ReportUploadDateList = objReportUploadDateList
                    });

                    objResponseWeeklyReportBO = new ResponseWeeklyReportBO();

                    // Found rows give code "1" and the row count, matching the other read methods.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        objResponseWeeklyReportBO.responseCode = "1";
                        objResponseWeeklyReportBO.responseMessage = "Show Record";
                        objResponseWeeklyReportBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseWeeklyReportBO.responseObject = list;
                    }
                    else
                    {
                        // The not-found case here sets an empty message, where the other read
                        // methods set "Record not found"; the code is still "0" and the empty
                        // wrapper list is still returned.
                        objResponseWeeklyReportBO.responseCode = "0";
                        objResponseWeeklyReportBO.responseMessage = "";
                        objResponseWeeklyReportBO.RecordCount = 0;
                        objResponseWeeklyReportBO.responseObject = list;
                    }
                }
                else
                {
                    objResponseWeeklyReportBO.responseCode = Rcode;
                    objResponseWeeklyReportBO.responseMessage = Rmessage;
                    objResponseWeeklyReportBO.RecordCount = 0;
                }               
            }
            catch (Exception ex)
            {
                objResponseWeeklyReportBO = new ResponseWeeklyReportBO();
                objResponseWeeklyReportBO.responseCode = "0";
                objResponseWeeklyReportBO.responseMessage = ex.Message;
                objResponseWeeklyReportBO.responseObject = null;
                return objResponseWeeklyReportBO;
            }
            return objResponseWeeklyReportBO;
        }
        #endregion
    }
}
