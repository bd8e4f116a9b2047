/*
 * Runs one stored procedure, Fee.AddUpdateGetCareerVacancy, to save, update, list or change the
 * status of career vacancies, with the operation chosen by the request's Action text.
 * SaveUpdateGetCareerVacancy builds a SQL Server parameter set for that action from the request's
 * careerVacancyList and executes the procedure through CommandExecutor. It then maps the first
 * returned table into CareerVacancyList objects wrapped in a ResponseCareerVacancyBO. Callers
 * reach the class through the lazily created _getInstance, so they share one objCareerVacancyList
 * property, which every call replaces. Exceptions are not thrown to the caller; they become a
 * response with code "0" and the exception message.
 */
using BusinessLayer.GALMEVIO.BO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;

using dal;

namespace BusinessLayer.GALMEVIO.API
{
    /// <summary>
    /// Holds no per-request state apart from objCareerVacancyList, which is overwritten on each
    /// call to SaveUpdateGetCareerVacancy.
    /// </summary>
    public class CareerVacancy
    {
        /// <summary>
        /// Backing field for _getInstance; it stays null until the getter first runs and is then
        /// reused for the life of the process.
        /// </summary>
        private static CareerVacancy careerVacancy;
        /// <summary>
        /// Creates the instance on first access and returns that same object on every later access,
        /// so all callers that go through this property share its objCareerVacancyList.
        /// </summary>
        public static CareerVacancy _getInstance
        {
            get
            {
                if (careerVacancy == null)
                {
                    careerVacancy = new CareerVacancy();
                }
                return careerVacancy;
            }
        }

        /// <summary>
        /// Points to the list being filled by the most recent SaveUpdateGetCareerVacancy call; it
        /// is assigned before rows are mapped, so a failure during mapping leaves it holding only
        /// the rows mapped so far.
        /// </summary>
        public List<CareerVacancyList> objCareerVacancyList { get; set; }

        public ResponseCareerVacancyBO SaveUpdateGetCareerVacancy(CareerVacancyBO objCareerVacancyBO)
        {
            ResponseCareerVacancyBO objResponseCareerVacancyBO = new ResponseCareerVacancyBO();
            try
            {
                DataSet objData = new DataSet();
                DataTable dt = new DataTable();
                // Reads the connection string from the "Setting" Hashtable in application state,
                // which needs a live HttpContext; without one the lookup throws, and the catch
                // below reports the error.
                String conn = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor ce = new CommandExecutor(conn, true);

                DataSet ds = new DataSet();
                // Single table name passed with ds to ExecuteDataSet; the results are later read
                // by index 0, not by this name.
                string[] strTableName = new string[] { "career Vacancy" };

                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                // @Action is sent for every branch, so the procedure itself also sees which
                // operation was requested.
                sp.Add("@Action", DbType.String, objCareerVacancyBO.Action, System.Data.ParameterDirection.Input);
                // These defaults are what gets sent when careerVacancyList is empty, for example
                // BranchId 0 for a "get" with no entries.
                string VacancyTitle = "";
                string VacancyDes = "";
                string Post = "";
                string Subject = "";
                string TotalVacancy = "";
                string QualExp = "";
                string PayScale = "";
                string Elegibility = "";
                string Age = "";
                string TermCondition = "";
                string OtherInfo = "";
                string LastDate = "";
                string Attachment = "";
                string Status = "";
                int BranchId = 0;
                int Vacancy_ID = 0;
                int CreatedBy = 0;

                // A null Action makes ToLower throw, which the catch turns into responseCode "0"
                // with the exception's message.
                if (objCareerVacancyBO.Action.ToLower() == "save")
                {
                    string LastDateConvertedString;
                    // Each iteration overwrites the same locals, so with several entries only the
                    // last entry's values reach the parameters; a null list throws and ends in the
                    // catch.
                    foreach (var x in objCareerVacancyBO.careerVacancyList)
                    {
                        Vacancy_ID = x.Vacancy_ID;
                        BranchId = x.BranchId;
                        VacancyTitle = x.VacancyTitle;
                        VacancyDes = x.VacancyDes;
                        Post = x.Post;
                        Subject = x.Subject;
                        TotalVacancy = x.TotalVacancy;
                        QualExp = x.QualExp;
                        PayScale = x.PayScale;
                        Elegibility = x.Elegibility;
                        Age = x.Age;
                        TermCondition = x.TermCondition;
                        OtherInfo = x.OtherInfo;
                        LastDate = x.LastDate;
                        Attachment = x.Attachment;
                        Status = x.Status;
                        CreatedBy = x.CreatedBy;
                    }
                    
                    // Save sends @Vacancy_ID as DBNull even though Vacancy_ID was read from the
                    // entry, so any ID supplied on a save request is not passed on.
                    sp.Add("@Vacancy_ID", DbType.Int32, DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@BranchId", DbType.Int32, BranchId, System.Data.ParameterDirection.Input);
                    sp.Add("@VacancyTitle", DbType.String, VacancyTitle, System.Data.ParameterDirection.Input);
                    sp.Add("@VacancyDes", DbType.String, VacancyDes, System.Data.ParameterDirection.Input);
                    sp.Add("@Post", DbType.String, Post, System.Data.ParameterDirection.Input);
                    sp.Add("@Subject", DbType.String, Subject, System.Data.ParameterDirection.Input);
                    sp.Add("@TotalVacancy", DbType.String, TotalVacancy, System.Data.ParameterDirection.Input);
                    sp.Add("@QualExp", DbType.String, QualExp, System.Data.ParameterDirection.Input);
                    sp.Add("@PayScale", DbType.String, PayScale, System.Data.ParameterDirection.Input);
                    sp.Add("@Elegibility", DbType.String, Elegibility, System.Data.ParameterDirection.Input);
                    sp.Add("@Age", DbType.String, Age, System.Data.ParameterDirection.Input);
                    sp.Add("@TermCondition", DbType.String, TermCondition, System.Data.ParameterDirection.Input);
                    sp.Add("@OtherInfo", DbType.String, OtherInfo, System.Data.ParameterDirection.Input);
                    // LastDate must be exactly two-digit day, two-digit month and four-digit year
                    // separated by dashes, read with the invariant culture; any other shape throws
                    // a FormatException, and its message becomes responseMessage.
                    DateTime LastDateConverted = DateTime.ParseExact(LastDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    // Reorders the parsed date to year-month-day before it is sent as a string, so
                    // the procedure always receives that order whatever the client's order was.
                    LastDateConvertedString = LastDateConverted.ToString("yyyy-MM-dd");
                    sp.Add("@LastDate", DbType.String, LastDateConvertedString, System.Data.ParameterDirection.Input);
                    sp.Add("@Attachment", DbType.String, Attachment, System.Data.ParameterDirection.Input);
                    sp.Add("@Status", DbType.String, Status, System.Data.ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.Int32, CreatedBy, System.Data.ParameterDirection.Input);
                }
                else if (objCareerVacancyBO.Action.ToLower() == "update")
                {
                    string LastDateConvertedString;
                    foreach (var x in objCareerVacancyBO.careerVacancyList)
                    {
                        Vacancy_ID = x.Vacancy_ID;
                        BranchId = x.BranchId;
                        VacancyTitle = x.VacancyTitle;
                        VacancyDes = x.VacancyDes;
                        Post = x.Post;
                        Subject = x.Subject;
                        TotalVacancy = x.TotalVacancy;
                        QualExp = x.QualExp;
                        PayScale = x.PayScale;
                        Elegibility = x.Elegibility;
                        Age = x.Age;
                        TermCondition = x.TermCondition;
                        OtherInfo = x.OtherInfo;
                        LastDate = x.LastDate;
                        Attachment = x.Attachment;
                        Status = x.Status;
                        CreatedBy = x.CreatedBy;
                    }
                    // Unlike save, update passes the entry's Vacancy_ID, which identifies the row
                    // to change; all other fields are sent just as in save.
                    sp.Add("@Vacancy_ID", DbType.Int32, Vacancy_ID, System.Data.ParameterDirection.Input);
                    sp.Add("@BranchId", DbType.Int32, BranchId, System.Data.ParameterDirection.Input);
                    sp.Add("@VacancyTitle", DbType.String, VacancyTitle, System.Data.ParameterDirection.Input);
                    sp.Add("@VacancyDes", DbType.String, VacancyDes, System.Data.ParameterDirection.Input);
                    sp.Add("@Post", DbType.String, Post, System.Data.ParameterDirection.Input);
                    sp.Add("@Subject", DbType.String, Subject, System.Data.ParameterDirection.Input);
                    sp.Add("@TotalVacancy", DbType.String, TotalVacancy, System.Data.ParameterDirection.Input);
                    sp.Add("@QualExp", DbType.String, QualExp, System.Data.ParameterDirection.Input);
                    sp.Add("@PayScale", DbType.String, PayScale, System.Data.ParameterDirection.Input);
                    sp.Add("@Elegibility", DbType.String, Elegibility, System.Data.ParameterDirection.Input);
                    sp.Add("@Age", DbType.String, Age, System.Data.ParameterDirection.Input);
                    sp.Add("@TermCondition", DbType.String, TermCondition, System.Data.ParameterDirection.Input);
                    sp.Add("@OtherInfo", DbType.String, OtherInfo, System.Data.ParameterDirection.Input);
                    DateTime LastDateConverted = DateTime.ParseExact(LastDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    LastDateConvertedString = LastDateConverted.ToString("yyyy-MM-dd");
                    sp.Add("@LastDate", DbType.String, LastDateConvertedString, System.Data.ParameterDirection.Input);
                    sp.Add("@Attachment", DbType.String, Attachment, System.Data.ParameterDirection.Input);
                    sp.Add("@Status", DbType.String, Status, System.Data.ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.Int32, CreatedBy, System.Data.ParameterDirection.Input);
                }
                else if (objCareerVacancyBO.Action.ToLower() == "get")
                {
                    // Get uses only BranchId from the request; every other input is sent as
                    // DBNull.
                    foreach (var x in objCareerVacancyBO.careerVacancyList)
                    {
                        BranchId = x.BranchId;
                    }
                    // Every branch adds the same parameter names in the same order, with DBNull
                    // for the ones that do not apply, so the procedure always receives its full
                    // parameter list.
                    sp.Add("@Vacancy_ID", DbType.Int32, DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@BranchId", DbType.Int32, BranchId, System.Data.ParameterDirection.Input);
                    sp.Add("@VacancyTitle", DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@VacancyDes", DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@Post", DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@Subject", DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@TotalVacancy", DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@QualExp", DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@PayScale", DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@Elegibility", DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@Age", DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@TermCondition", DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@OtherInfo", DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@LastDate", DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@Attachment", DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@Status", DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.Int32, DBNull.Value, System.Data.ParameterDirection.Input);
                }
                else if (objCareerVacancyBO.Action.ToLower() == "statuschange")
                {
                    // Status change takes only Vacancy_ID, BranchId and Status from the last list
                    // entry.
                    foreach (var x in objCareerVacancyBO.careerVacancyList)
                    {
                        Vacancy_ID = x.Vacancy_ID;
                        BranchId = x.BranchId;
                        Status = x.Status;
                    }
                    sp.Add("@Vacancy_ID", DbType.Int32, Vacancy_ID, System.Data.ParameterDirection.Input);
                    sp.Add("@BranchId", DbType.Int32, BranchId, System.Data.ParameterDirection.Input);
                    sp.Add("@VacancyTitle", DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@VacancyDes", DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@Post", DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@Subject", DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@TotalVacancy", DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@QualExp", DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@PayScale", DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@Elegibility", DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@Age", DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@TermCondition", DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@OtherInfo", DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@LastDate", DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@Attachment", DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    // Status is the only text field that carries a value for this action.
                    sp.Add("@Status", DbType.String, Status, System.Data.ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.Int32, DBNull.Value, System.Data.ParameterDirection.Input);
                }
                // Output parameters are added after the branch-specific inputs, so they appear on
                // every call, including one with an unrecognised action.
                sp.Add("@Rcode", DbType.Int16, 0, System.Data.ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", System.Data.ParameterDirection.Output);

                // Executes the procedure and fills ds. The @Rcode and @Rmessage values are read
                // from sp afterwards, so this call must come before GetOutputParamValue.
                ce.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "Fee.AddUpdateGetCareerVacancy", ds, strTableName, sp);

                // Convert.ToString turns a null output value into an empty string, so a procedure
                // that leaves @Rcode unset yields "" rather than null.
                string outputResponseCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string outputResponseMessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                List<CareerVacancyList> objCareerVacancyList = new List<CareerVacancyList>();
                // Publishes the new list on the shared instance before any rows are added,
                // replacing whatever an earlier call left there.
                this.objCareerVacancyList = objCareerVacancyList;
                if (ds != null)
                {
                    // Reading Tables[0] throws if the procedure returned no result set, and that
                    // exception is also reported through the catch.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow drow in ds.Tables[0].Rows)
                        {
                            // Convert.ToString maps a DBNull column to an empty string, but
                            // Convert.ToInt32 throws on DBNull for Vacancy_ID, BranchID or
                            // CreatedBy, and that aborts the whole response into the error path.
                            // LastDate and CreatedOn are returned as whatever text the column
                            // converts to, not in the input's day-month-year format.
                            objCareerVacancyList.Add(new CareerVacancyList
                            {
                                Vacancy_ID = Convert.ToInt32(drow["Vacancy_ID"]),
                                BranchId = Convert.ToInt32(drow["BranchID"]),
                                BranchName = Convert.ToString(drow["BranchName"]),
                                VacancyTitle = Convert.ToString(drow["VacancyTitle"]),
                                VacancyDes = Convert.ToString(drow["VacancyDes"]),
                                Post = Convert.ToString(drow["Post"]),
                                Subject = Convert.ToString(drow["Subject"]),
                                TotalVacancy = Convert.ToString(drow["TotalVacancy"]),
                                QualExp = Convert.ToString(drow["QualExp"]),
                                PayScale = Convert.ToString(drow["PayScale"]),
                                Elegibility = Convert.ToString(drow["Elegibility"]),
                                Age = Convert.ToString(drow["Age"]),
                                TermCondition = Convert.ToString(drow["TermCondition"]),
                                OtherInfo = Convert.ToString(drow["OtherInfo"]),
                                LastDate = Convert.ToString(drow["LastDate"]),
                                Attachment = Convert.ToString(drow["Attachment"]),
                                Status = Convert.ToString(drow["Status"]),
                                CreatedBy = Convert.ToInt32(drow["CreatedBy"]),
                                CreatedOn = Convert.ToString(drow["CreatedOn"])
                            });
                        }
                        // The rows are wrapped in a one-element list of CareerVacancyBO, so
                        // callers find them at responseObject[0].careerVacancyList.
                        List<CareerVacancyBO> responseobject = new List<CareerVacancyBO>();
                        responseobject.Add(new CareerVacancyBO
                        {
                            careerVacancyList = objCareerVacancyList
                        });
                        objResponseCareerVacancyBO.responseCode = outputResponseCode;
                        objResponseCareerVacancyBO.responseMessage = outputResponseMessage;
                        // RecordCount equals the number of rows mapped, for example 3 rows
                        // returned gives RecordCount 3.
                        objResponseCareerVacancyBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseCareerVacancyBO.responseObject = responseobject;
                    }
                    else
                    {
                        // When the table is empty, the procedure's @Rcode and @Rmessage are not
                        // used and this fixed message and code "0" are returned instead. A save,
                        // update or status change whose procedure returns no rows is therefore
                        // reported this way.
                        objResponseCareerVacancyBO.responseMessage = "Record not exist in database";
                        objResponseCareerVacancyBO.RecordCount = 0;
                        objResponseCareerVacancyBO.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                // Code "0" is shared with the empty-result case, so callers must read
                // responseMessage to tell a failure from an empty result.
                objResponseCareerVacancyBO.responseCode = "0";
                objResponseCareerVacancyBO.responseMessage = ex.Message;
            }
            return objResponseCareerVacancyBO;
        }
    }
}
