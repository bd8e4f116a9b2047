/*
 * Runs the exam, module, question, quiz-result, winner and report operations of the business layer
 * against SQL Server stored procedures. Nearly every public method follows one pattern: copy
 * fields from a business object into SpParameters, run one procedure through CommandExecutor, read
 * the @Rcode and @Rmessage output values, map the returned rows into business objects, and wrap
 * them with those codes in a response. The connection string comes from the application-state
 * "Setting" hashtable, except in ExamCount, which reads AppSettings. Every method catches its
 * exceptions, and most turn them into a response with code "0" and the exception message. Lists
 * are built in locals on each call, so the single instance from _getInstance carries no data from
 * one call to the next.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Web;
using dal;
using BusinessLayer.RALVINEX.API;
using BusinessLayer.VALRIVEX.BO;
using static System.String;
using Newtonsoft.Json;
using System.Configuration;
using System.Data.SqlClient;

namespace BusinessLayer.VALRIVEX.API
{
	/// <summary>
	/// Business-layer class for exams and quizzes. Each public method is self-contained: it creates
	/// its own CommandExecutor, builds its own parameter set and returns a fresh response object.
	/// Methods can therefore be called in any order, and none of them depends on an earlier call.
	/// </summary>
	public class Exam:Common
	{
		#region "Instance"
		/// <summary>
		/// Single shared instance used by every caller. Each call builds the lists it returns in
		/// locals, not in the list properties below.
		/// </summary>
		static Exam exam;
		/// <summary>
		/// Joins the parts of the grouping keys built from result rows.
		/// </summary>
		private const char KeySeparator = '\u001F';
		#endregion

		#region "Instance"
		/// <summary>
		/// Creates the shared instance lazily on the first read and returns that same object on
		/// every later read. Nothing else in the class assigns the static field, so the object
		/// created here is the one all callers reach.
		/// </summary>
		public static Exam _getInstance
		{
			get
			{
				if (exam == null)
				{
					exam = new Exam();
				}
				return exam;
			}
		}
		#endregion

		#region "List"
		private List<BusinessLayer.VALRIVEX.BO.Exam> objExamList { get; set; }
		#endregion

		#region "Get Exam List"
		/// <summary>
		/// Reads an exam list from SP_GETDelExamList, filtered by Action, BranchId, ClassSubjectId
		/// and ExamId. Each row becomes an Exam with its class, subject, branch, schedule and New*
		/// schedule columns. The procedure decides which rows come back for a given Action; this
		/// method only forwards the four values and copies the columns.
		/// </summary>
		public VALRIVEX.BO.ResponseExam GetDeleteExamList(VALRIVEX.BO.Exam objExam)
		{
			try
			{
				Hashtable hshtbl = new Hashtable();
				// The connection string is looked up in the Hashtable stored under the application
				// key "Setting". This needs HttpContext.Current, so a call made outside an HTTP
				// request throws a NullReferenceException. So does an application state with no
				// "Setting" entry. In both cases the catch below turns the exception into a code
				// "0" response.
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet ds = new DataSet();
				string[] strTables = {"ExamMaster"};
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				objSpParameters.Add("@Action", DbType.String, objExam.Action, ParameterDirection.Input);
				objSpParameters.Add("@BranchId", DbType.Int32, objExam.BranchId, ParameterDirection.Input);
				objSpParameters.Add("@ClassSubjectId", DbType.Int32, objExam.ClassSubjectId, ParameterDirection.Input);
				objSpParameters.Add("@ExamId", DbType.Int32, objExam.ExamId, ParameterDirection.Input);
				// @Rcode and @Rmessage are output parameters. The values given here only fix their
				// types; the procedure replaces them. They are read back only after the call,
				// because before execution they still hold these starting values.
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				// Runs the procedure and passes the strTables array along to the executor. The
				// rows read below come from ds after this call, and only ds.Tables[0] is read.
				ceObj.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETDelExamList", ds, strTables, objSpParameters);
				// The output is converted with Convert.ToString, so a null comes back as an empty
				// string. responseCode is therefore text: a procedure that sets @Rcode to 1 gives
				// "1".
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				List<VALRIVEX.BO.Exam> objExamList = new List<VALRIVEX.BO.Exam>();
				// Rows are mapped only when the procedure returns exactly one table. With zero
				// tables, or two or more, the list stays empty while the response still carries
				// the procedure's Rcode and Rmessage. An empty responseObject therefore does not
				// by itself mean the call failed.
				if (ds != null && ds.Tables.Count == 1)
				{
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						// Integer columns go through Convert.ToInt32, which throws on DBNull. A
						// single NULL in ExamId, ClassMasterId, SubjectMasterID, ClassSubjectId,
						// IsActive, IsMultiModule or BranchId sends the whole call to the catch,
						// and no rows are returned. String columns use Convert.ToString, which
						// turns DBNull into an empty string. Dates and times are copied as
						// Convert.ToString renders them, with no reformatting here.
						objExamList.Add(new VALRIVEX.BO.Exam()
						{
							ExamId = Convert.ToInt32(row["ExamId"]),
							ExamName = Convert.ToString(row["ExamName"]),
							ExamCode = Convert.ToString(row["ExamCode"]),
							ExamStatus = Convert.ToString(row["ExamStatus"]),
							ClassName = Convert.ToString(row["ClassMasterName"]),
							ClassId = Convert.ToInt32(row["ClassMasterId"]),
							SubjectName = Convert.ToString(row["SubjectName"]),
							SubjectId = Convert.ToInt32(row["SubjectMasterID"]),
							ClassSubjectId = Convert.ToInt32(row["ClassSubjectId"]),
							IsActive = Convert.ToInt32(row["IsActive"]),
							Description = Convert.ToString(row["Description"]),
							StartDate = Convert.ToString(row["ExamStartDate"]),
							EndDate = Convert.ToString(row["ExamEndDate"]),
							StartTime = Convert.ToString(row["ExamStartTime"]),
							EndTime = Convert.ToString(row["ExamEndTime"]),
							IsMultiModule = Convert.ToInt32(row["IsMultiModule"]),
							ViewButtons = Convert.ToString(row["ViewButtons"]),
							BranchId = Convert.ToInt32(row["BranchId"]),
							BranchName = Convert.ToString(row["BranchName"]),
                            NewExamStartDate= Convert.ToString(row["NewExamStartDate"]),
                            NewExamEndDate = Convert.ToString(row["NewExamEndDate"]),
                            NewExamStartTime = Convert.ToString(row["NewExamStartTime"]),
                            NewExamEndTime = Convert.ToString(row["NewExamEndTime"])
						});
					}
				}
				// The success path returns the procedure's own code and message together with the
				// list, which may be empty.
				ResponseExam response = new ResponseExam();
				response.responseCode = Rcode;
				response.responseMessage = Rmessage;
				response.responseObject = objExamList;
				return response;
			}
			catch (Exception ex)
			{
				// Any failure above, whether a database error or a bad column conversion, yields
				// code "0", the exception text as the message and a null responseObject. Callers
				// must check for null before reading the list.
				StackTrace stackTrace = new StackTrace();
				ResponseExam response = new ResponseExam();
				response.responseCode = "0";
				response.responseMessage = ex.Message;
				response.responseObject = null;
				return response;
			}
		}

        /// <summary>
        /// Same flow as GetDeleteExamList, but runs SP_GETDelExamListNew and also reads
        /// ExamFinalStatus. The inputs and the single-table rule are unchanged.
        /// </summary>
        public VALRIVEX.BO.ResponseExam GetDeleteExamListNew(VALRIVEX.BO.Exam objExam)
        {
            try
            {
                Hashtable hshtbl = new Hashtable();
                CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] strTables = { "ExamMaster" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objExam.Action, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objExam.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@ClassSubjectId", DbType.Int32, objExam.ClassSubjectId, ParameterDirection.Input);
                objSpParameters.Add("@ExamId", DbType.Int32, objExam.ExamId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ceObj.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETDelExamListNew", ds, strTables, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<VALRIVEX.BO.Exam> objExamList = new List<VALRIVEX.BO.Exam>();
                // As in GetDeleteExamList, any table count other than one leaves the list empty.
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        // ExamFinalStatus is the only column with a fallback: DBNull becomes "0"
                        // instead of the empty string Convert.ToString would give. Callers always
                        // see "0" or the stored text. All other integer columns still throw on
                        // NULL.
                        objExamList.Add(new VALRIVEX.BO.Exam()
                        {
                            ExamId = Convert.ToInt32(row["ExamId"]),
                            ExamName = Convert.ToString(row["ExamName"]),
                            ExamCode = Convert.ToString(row["ExamCode"]),
                            ExamStatus = Convert.ToString(row["ExamStatus"]),
                            ClassName = Convert.ToString(row["ClassMasterName"]),
                            ClassId = Convert.ToInt32(row["ClassMasterId"]),
                            SubjectName = Convert.ToString(row["SubjectName"]),
                            SubjectId = Convert.ToInt32(row["SubjectMasterID"]),
                            ClassSubjectId = Convert.ToInt32(row["ClassSubjectId"]),
                            IsActive = Convert.ToInt32(row["IsActive"]),
                            Description = Convert.ToString(row["Description"]),
                            StartDate = Convert.ToString(row["ExamStartDate"]),
                            EndDate = Convert.ToString(row["ExamEndDate"]),
                            StartTime = Convert.ToString(row["ExamStartTime"]),
                            EndTime = Convert.ToString(row["ExamEndTime"]),
                            IsMultiModule = Convert.ToInt32(row["IsMultiModule"]),
                            ViewButtons = Convert.ToString(row["ViewButtons"]),
                            BranchId = Convert.ToInt32(row["BranchId"]),
                            BranchName = Convert.ToString(row["BranchName"]),
                            NewExamStartDate = Convert.ToString(row["NewExamStartDate"]),
                            NewExamEndDate = Convert.ToString(row["NewExamEndDate"]),
                            NewExamStartTime = Convert.ToString(row["NewExamStartTime"]),
                            NewExamEndTime = Convert.ToString(row["NewExamEndTime"]),
                            ExamFinalStatus = row["ExamFinalStatus"] == DBNull.Value || row["ExamFinalStatus"] == null ? "0" : Convert.ToString(row["ExamFinalStatus"])
                        });
                    }
                }
                ResponseExam response = new ResponseExam();
                response.responseCode = Rcode;
                response.responseMessage = Rmessage;
                response.responseObject = objExamList;
                return response;
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                ResponseExam response = new ResponseExam();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }
        }

        #endregion

        #region "Save or Update Exam"		
        /// <summary>
        /// Saves one exam through SP_AddUpdateExam. Returns a one-element list holding the exam id
        /// the procedure reports back. Date strings must be dd-MM-yyyy; they are sent as yyyy-MM-dd
        /// text, or as NULL when empty.
        /// </summary>
        public VALRIVEX.BO.ResponseExam SaveUpdateExam(BusinessLayer.VALRIVEX.BO.Exam objExam)
		{
			VALRIVEX.BO.ResponseExam response = null;
			try
			{
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet ds = new DataSet();
				string[] strTables = { "ExamMaster" };
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				// @ExamId is both sent and returned. The procedure can overwrite it, and the
				// response uses the value read back after the call, not the input.
				objSpParameters.Add("@ExamId", DbType.Int32, objExam.ExamId, ParameterDirection.InputOutput);
				objSpParameters.Add("@BranchId", DbType.Int32, objExam.BranchId, ParameterDirection.Input);
				objSpParameters.Add("@ExamName", DbType.String, objExam.ExamName, ParameterDirection.Input);
				objSpParameters.Add("@ClassSubjectId", DbType.String, objExam.ClassSubjectId, ParameterDirection.Input);
				objSpParameters.Add("@Description", DbType.String, objExam.Description, ParameterDirection.Input);
				// Both arms of this test add the same @ExamStartDate value, so the date handling
				// is identical whether ExamId is 0 or not.
				if (objExam.ExamId == 0)
				{
					if (!string.IsNullOrEmpty(objExam.StartDate))
					{
						// ParseExact with the invariant culture accepts only day-month-year
						// separated by hyphens, with a two-digit day and month and a four-digit
						// year. The result is reformatted as year-month-day, so the procedure
						// receives an ISO-style date string. Input with slashes or without leading
						// zeros throws FormatException, and the call returns code "0".
						DateTime dt = DateTime.ParseExact(objExam.StartDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
						objSpParameters.Add("@ExamStartDate", DbType.String, dt.ToString("yyyy-MM-dd"), ParameterDirection.Input);
					}
					else
					{
						// A null or empty StartDate becomes DBNull, so the procedure gets SQL NULL
						// rather than an empty string.
						objSpParameters.Add("@ExamStartDate", DbType.String, DBNull.Value, ParameterDirection.Input);
					}
				}
				else
				{
					if (!string.IsNullOrEmpty(objExam.StartDate))
					{
						DateTime dt = DateTime.ParseExact(objExam.StartDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
						objSpParameters.Add("@ExamStartDate", DbType.String, dt.ToString("yyyy-MM-dd"), ParameterDirection.Input);
					}
					else
					{
						objSpParameters.Add("@ExamStartDate", DbType.String, DBNull.Value, ParameterDirection.Input);
					}
				}
				// The end date follows the same rules as the start date: dd-MM-yyyy in, yyyy-MM-dd
				// out, NULL when empty, and the same value in both arms.
				if (objExam.ExamId == 0)
				{
					if (!string.IsNullOrEmpty(objExam.EndDate))
					{
						DateTime dt = DateTime.ParseExact(objExam.EndDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
						objSpParameters.Add("@ExamEndDate", DbType.String, dt.ToString("yyyy-MM-dd"), ParameterDirection.Input);
					}
					else
					{
						objSpParameters.Add("@ExamEndDate", DbType.String, DBNull.Value, ParameterDirection.Input);
					}
				}
				else
				{
					if (!string.IsNullOrEmpty(objExam.EndDate))
					{
						DateTime dt = DateTime.ParseExact(objExam.EndDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
						objSpParameters.Add("@ExamEndDate", DbType.String, dt.ToString("yyyy-MM-dd"), ParameterDirection.Input);
					}
					else
					{
						objSpParameters.Add("@ExamEndDate", DbType.String, DBNull.Value, ParameterDirection.Input);
					}
				}
				// Start and end times are passed as given, with no parsing or format check here.
				objSpParameters.Add("@ExamStartTime", DbType.String, objExam.StartTime, ParameterDirection.Input);
				objSpParameters.Add("@ExamEndTime", DbType.String, objExam.EndTime, ParameterDirection.Input);
				objSpParameters.Add("@IsMultiModule", DbType.Int32, objExam.IsMultiModule, ParameterDirection.Input);
				objSpParameters.Add("@UserId", DbType.String, objExam.InsertedUserID, ParameterDirection.Input);
				// The address comes from CommonMethods.GetIPAddress at call time. It is sent under
				// the parameter name @IPAddess, which has to match the procedure's declared
				// parameter name exactly.
				objSpParameters.Add("@IPAddess", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				// ExecuteDBQuery is used because no rows are read back; the whole result of the
				// save is in the three output parameters.
				ceObj.ExecuteDBQuery(CommandType.StoredProcedure, "SP_AddUpdateExam", objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				// The returned id is read as text and converted to an integer in the list below. A
				// value that is not an integer string makes Convert.ToInt32 throw, and the method
				// returns code "0" even though the procedure has already run.
				string ReturnId = Convert.ToString(objSpParameters.GetOutputParamValue("@ExamId"));
				List<VALRIVEX.BO.Exam> objExamList = new List<VALRIVEX.BO.Exam>();
				objExamList.Add(new VALRIVEX.BO.Exam()
				{
					ExamId = Convert.ToInt32(ReturnId),
				});
				// On success, responseObject holds exactly one Exam, and ExamId is its only field
				// that is set.
				response = new ResponseExam();
				response.responseCode = Rcode;
				response.responseMessage = Rmessage;
				response.responseObject = objExamList;
			}
			catch (Exception ex)
			{
				// The catch returns at once, so the return after the try block is reached only on
				// the success path.
				response = new ResponseExam();
				response.responseCode = "0";
				response.responseMessage = ex.Message;
				response.responseObject = null;
				return response;
			}
			return response;
		}

        public VALRIVEX.BO.ResponseExam SaveUpdateExamNew(BusinessLayer.VALRIVEX.BO.Exam objExam)
        {
            VALRIVEX.BO.ResponseExam response = null;
            try
            {
                Hashtable hshtbl = new Hashtable();
                CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] strTables = { "ExamMaster" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@ExamId", DbType.Int32, objExam.ExamId, ParameterDirection.InputOutput);
                objSpParameters.Add("@BranchId", DbType.Int32, objExam.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@ExamName", DbType.String, objExam.ExamName, ParameterDirection.Input);
                objSpParameters.Add("@ClassSubjectId", DbType.String, objExam.ClassSubjectId, ParameterDirection.Input);
                objSpParameters.Add("@Description", DbType.String, objExam.Description, ParameterDirection.Input);
                if (objExam.ExamId == 0)
                {
                    if (!string.IsNullOrEmpty(objExam.StartDate))
                    {
                        DateTime dt = DateTime.ParseExact(objExam.StartDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        objSpParameters.Add("@ExamStartDate", DbType.String, dt.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@ExamStartDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(objExam.StartDate))
                    {
                        DateTime dt = DateTime.ParseExact(objExam.StartDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        objSpParameters.Add("@ExamStartDate", DbType.String, dt.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@ExamStartDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                }
                if (objExam.ExamId == 0)
                {
                    if (!string.IsNullOrEmpty(objExam.EndDate))
                    {
                        DateTime dt = DateTime.ParseExact(objExam.EndDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        objSpParameters.Add("@ExamEndDate", DbType.String, dt.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@ExamEndDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(objExam.EndDate))
                    {
                        DateTime dt = DateTime.ParseExact(objExam.EndDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        objSpParameters.Add("@ExamEndDate", DbType.String, dt.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@ExamEndDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                }
                objSpParameters.Add("@ExamStartTime", DbType.String, objExam.StartTime, ParameterDirection.Input);
                objSpParameters.Add("@ExamEndTime", DbType.String, objExam.EndTime, ParameterDirection.Input);
                objSpParameters.Add("@IsMultiModule", DbType.Int32, objExam.IsMultiModule, ParameterDirection.Input);
                objSpParameters.Add("@UserId", DbType.String, objExam.InsertedUserID, ParameterDirection.Input);
                objSpParameters.Add("@IPAddess", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Only the procedure name differs from SaveUpdateExam. The parameter set is
                // identical, so this procedure receives the same names, including @IPAddess.
                ceObj.ExecuteDBQuery(CommandType.StoredProcedure, "SP_AddUpdateExamNew", objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                string ReturnId = Convert.ToString(objSpParameters.GetOutputParamValue("@ExamId"));
                List<VALRIVEX.BO.Exam> objExamList = new List<VALRIVEX.BO.Exam>();
                objExamList.Add(new VALRIVEX.BO.Exam()
                {
                    ExamId = Convert.ToInt32(ReturnId),
                });
                response = new ResponseExam();
                response.responseCode = Rcode;
                response.responseMessage = Rmessage;
                response.responseObject = objExamList;
            }
            catch (Exception ex)
            {
                response = new ResponseExam();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }
            return response;
        }
        #endregion

        #region "Exame Count"		
        public int ExamCount(BusinessLayer.VALRIVEX.BO.Exam objExam)
		{
			try
			{
				Hashtable hshtbl = new Hashtable();
				// Unlike the other methods, this one reads the connection string from AppSettings
				// through ConfigurationManager, so it does not depend on HttpContext. A missing
				// "ConnectionString" key makes the ToString call throw, which ends in the 0
				// return.
				CommandExecutor ceObj = new CommandExecutor(ConfigurationManager.AppSettings["ConnectionString"].ToString(), true);
				DataSet ds = new DataSet();
				string[] strTables = { "ExamMaster" };
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				// @Action and @CompanyCode are literals. The objExam argument supplies only the
				// starting value of @DataCount.
				objSpParameters.Add("@Action", DbType.String, "Exam", ParameterDirection.Input);
				objSpParameters.Add("@CompanyCode", DbType.String, "VED", ParameterDirection.Input);
				// @DataCount is an output parameter; the procedure replaces the starting value
				// taken from objExam.
				objSpParameters.Add("@DataCount", DbType.Int32, objExam.DataCount, ParameterDirection.Output);
				objSpParameters.Add("@rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
				ceObj.ExecuteDBQuery(CommandType.StoredProcedure, "SP_ValidateCount", objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@rmessage"));
				// A null output converts to 0, and a DBNull output throws into the catch, which
				// also returns 0. Either way, a procedure that never sets @DataCount yields 0.
				int DataCount = Convert.ToInt32(objSpParameters.GetOutputParamValue("@DataCount"));
				List<VALRIVEX.BO.Exam> objExamList = new List<VALRIVEX.BO.Exam>();
				objExamList.Add(new VALRIVEX.BO.Exam()
				{
					DataCount = Convert.ToInt32(DataCount)
				});
				return DataCount;
			}
			catch (Exception ex)
			{
				return 0;
			}
		}
		#endregion

		#region "Get Enroll Student List"
		/// <summary>
		/// Lists students for exam enrollment from SP_GetStudentForExamEnrollment, filtered by
		/// Action, ClassSubjectId, ExamId and BranchId. Each row fills only the student fields of
		/// an Exam object: id, name, enrollment and admission numbers, roll number, section and
		/// class.
		/// </summary>
		public VALRIVEX.BO.ResponseExam GetEnrollStudentList(VALRIVEX.BO.Exam objExam)
		{
			try
			{
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet ds = new DataSet();
				string[] strTables = {"ExamMaster"};
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				objSpParameters.Add("@Action", DbType.String, objExam.Action, ParameterDirection.Input);
				objSpParameters.Add("@ClassSubjectId", DbType.Int32, objExam.ClassSubjectId, ParameterDirection.Input);
				objSpParameters.Add("@ExamId", DbType.Int32, objExam.ExamId, ParameterDirection.Input);
				objSpParameters.Add("@BranchId", DbType.Int32, objExam.BranchId, ParameterDirection.Input);
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				ceObj.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetStudentForExamEnrollment", ds, strTables, objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				List<VALRIVEX.BO.Exam> objExamList = new List<VALRIVEX.BO.Exam>();
				// Rows are mapped only when exactly one result table comes back; otherwise the
				// list stays empty.
				if (ds != null && ds.Tables.Count == 1)
				{
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						// StudentMasterId is the only integer column and throws on NULL. The text
						// columns become empty strings when NULL.
						objExamList.Add(new VALRIVEX.BO.Exam()
						{
							StudentId = Convert.ToInt32(row["StudentMasterId"]),
							StudentName = Convert.ToString(row["StudentName"]),
							EnrollmentNo = Convert.ToString(row["EnrollmentNo"]),
							AdmissionNumber = Convert.ToString(row["AdmissionNumber"]),
							RollNo = Convert.ToString(row["RollNo"]),
							Section = Convert.ToString(row["Section"]),
							Class = Convert.ToString(row["Class"])
						});
					}
				}
				ResponseExam response = new ResponseExam();
				response.responseCode = Rcode;
				response.responseMessage = Rmessage;
				response.responseObject = objExamList;
				return response;
			}
			catch (Exception ex)
			{
				StackTrace stackTrace = new StackTrace();
				ResponseExam response = new ResponseExam();
				response.responseCode = "0";
				response.responseMessage = ex.Message;
				response.responseObject = null;
				return response;
			}
		}
		#endregion

		#region "Enroll UnEnroll Student To Exam"
		/// <summary>
		/// Enrolls or unenrolls a set of students for one exam in a single
		/// SP_EnrollUnEnrollStudentExamNew call. The procedure reads the Action value to decide
		/// which of the two happens. The response carries only the code and message; responseObject
		/// is always null.
		/// </summary>
		public VALRIVEX.BO.ResponseExam EnrollUnEnrollStudentToExam(VALRIVEX.BO.Exam objExam)
		{
			VALRIVEX.BO.ResponseExam response = null;
			try
			{
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet ds = new DataSet();
				string[] strTables = { "Student Master" };
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				objSpParameters.Add("@Action", DbType.String, objExam.Action, ParameterDirection.Input);
				objSpParameters.Add("@ExamId", DbType.Int32, objExam.ExamId, ParameterDirection.Input);
				// All student ids travel in one string parameter. The separator and format are
				// whatever the procedure parses; this method passes StudentIdList unchanged.
				objSpParameters.Add("@StudentListId", DbType.String, objExam.StudentIdList, ParameterDirection.Input);
				objSpParameters.Add("@CreatedBy", DbType.String, objExam.InsertedUserID, ParameterDirection.Input);
				objSpParameters.Add("@IPAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				// No result rows are read, so ExecuteDBQuery is enough; the outcome is only in
				// @Rcode and @Rmessage.
				ceObj.ExecuteDBQuery(CommandType.StoredProcedure, "SP_EnrollUnEnrollStudentExamNew", objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				response = new ResponseExam();
				response.responseCode = Rcode;
				response.responseMessage = Rmessage;
				response.responseObject = null;
			}
			catch (Exception ex)
			{
				response = new ResponseExam();
				response.responseCode = "0";
				response.responseMessage = ex.Message;
				response.responseObject = null;
				return response;
			}
			return response;
		}
		#endregion

		#region "List"
		private List<BusinessLayer.VALRIVEX.BO.Module> objModuleList { get; set; }
		#endregion

		#region "Get Exam Module"
		/// <summary>
		/// Reads module rows for one student and module id from SP_GETModuleExamWise. Maps the exam
		/// name, module title and the question-wise and module-wise timing settings of each row.
		/// </summary>
		public VALRIVEX.BO.ResponseModule GetExamModule(VALRIVEX.BO.Module objModule)
		{
			try
			{
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet ds = new DataSet();
				string[] strTables = {"ModuleMaster"};
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				objSpParameters.Add("@studentid", DbType.Int32, objModule.StudentID, ParameterDirection.Input);
				objSpParameters.Add("@moduleid", DbType.Int32, objModule.ModuleId, ParameterDirection.Input);
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				ceObj.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETModuleExamWise", ds, strTables, objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				List<VALRIVEX.BO.Module> objModuleList = new List<VALRIVEX.BO.Module>();
				if (ds != null && ds.Tables.Count == 1)
				{
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						// IsQuestionWiseTime and IsModuleWiseTime go through Convert.ToBoolean,
						// which accepts bit values and "True"/"False" text but throws on DBNull.
						// The two time columns must also be non-NULL integers, or the call returns
						// code "0".
						objModuleList.Add(new VALRIVEX.BO.Module()
						{
							ExamID = Convert.ToInt32(row["ExamId"]),
							ExamName = Convert.ToString(row["ExamName"]),
							ModuleTitle = Convert.ToString(row["ModuleTitle"]),
							ModuleId = Convert.ToInt32(row["ModuleID"]),
							IsQuestionWiseTime = Convert.ToBoolean(row["IsQuestionWiseTime"]),
							IsModuleWiseTime = Convert.ToBoolean(row["IsModuleWiseTime"]),
							QuestionWiseTime = Convert.ToInt32(row["QuestionWiseTime"]),
							ModuleWiseTime = Convert.ToInt32(row["ModuleWiseTime"])
						});
					}
				}
				ResponseModule response = new ResponseModule();
				response.responseCode = Rcode;
				response.responseMessage = Rmessage;
				response.responseObject = objModuleList;
				return response;
			}
			catch (Exception ex)
			{
				StackTrace stackTrace = new StackTrace();
				ResponseModule response = new ResponseModule();
				response.responseCode = "0";
				response.responseMessage = ex.Message;
				response.responseObject = null;
				return response;
			}
		}
		#endregion

		#region "List"
		private List<BusinessLayer.VALRIVEX.BO.ResponseSelectedAnswer> objeSelectedAnswerList { get; set; }
		#endregion
		#region "Save Question Answer"

		/// <summary>
		/// Saves one answer to one question through sp_InsertQuestionAnswer and returns only the
		/// procedure's code and message. A null Answer is sent as an empty string, so the procedure
		/// never receives NULL for the selected answer.
		/// </summary>
		public VALRIVEX.BO.ResponseSelectedAnswer SaveQuestionAnswer(VALRIVEX.BO.SelectedAnswer obj)
		{
			List<BusinessLayer.VALRIVEX.BO.SelectedAnswer> lstSelectedAnswer = new List<BusinessLayer.VALRIVEX.BO.SelectedAnswer>();
			try
			{
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet ds = new DataSet();
				string[] strTables = { "ExamMaster" };
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				// The @StudentID parameter is filled from obj.Enrollment, so callers must put the
				// student's id in that property.
				objSpParameters.Add("@StudentID", DbType.Int32, obj.Enrollment, ParameterDirection.Input);
				objSpParameters.Add("@QuestionID", DbType.Int32, obj.QuestionID, ParameterDirection.Input);
				objSpParameters.Add("@SelectedAnswer", DbType.String, obj.Answer ?? "", ParameterDirection.Input);
				// The time spent on the question is sent as a whole number of seconds.
				objSpParameters.Add("@TimeConsumed", DbType.Int32, obj.TimeConsumedInSeconds, ParameterDirection.Input);
				objSpParameters.Add("@CreatedBy", DbType.Int32, obj.CreatedBy, ParameterDirection.Input);
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				ceObj.ExecuteDBQuery(CommandType.StoredProcedure, "sp_InsertQuestionAnswer", objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				ResponseSelectedAnswer response = new ResponseSelectedAnswer();
				response.responseCode = Rcode;
				response.responseMessage = Rmessage;
				// responseObject stays null even on success; the caller learns the result only
				// from responseCode and responseMessage.
				response.responseObject = null;
				return response;
			}
			catch (Exception ex)
			{
				StackTrace stackTrace = new StackTrace();
				ResponseSelectedAnswer response = new ResponseSelectedAnswer();
				response.responseCode = "0";
				response.responseMessage = ex.Message;
				response.responseObject = null;
				return response;
			}
		}

		#endregion
		#region "List"
		private List<BusinessLayer.VALRIVEX.BO.Questionare> objQuestionList { get; set; }
		#endregion

		#region "Get Question"
		public VALRIVEX.BO.ResponseQuestionare GetModuleQuestion(VALRIVEX.BO.Questionare objQuestion, string MyTrackDateTime)
		{
			try
			{
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet ds = new DataSet();
				string[] strTables = {"QuestionMaster"};
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				// @DateTime is InputOutput: the caller's tracking string goes in, and the
				// procedure may replace it with the time it records.
				objSpParameters.Add("@DateTime", DbType.String, MyTrackDateTime, ParameterDirection.InputOutput);
				objSpParameters.Add("@StudentID", DbType.Int32, objQuestion.StudentID, ParameterDirection.Input);
				objSpParameters.Add("@ModuleID", DbType.Int32, objQuestion.ModuleID, ParameterDirection.Input);
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				ceObj.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetModuleWiseQuestions", ds, strTables, objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				// The returned value must be something Convert.ToDateTime accepts; DBNull or
				// unparsable text throws, and the call returns code "0". A string output is parsed
				// with the current culture. The format uses a 12-hour clock with milliseconds and
				// AM/PM. Because no culture is passed to ToString, the "/" and ":" separators and
				// the AM/PM text follow the current thread culture.
				string MyFinishingDateTime = Convert.ToDateTime(objSpParameters.GetOutputParamValue("@DateTime")).ToString("MM/dd/yyyy hh:mm:ss.fff tt");
				List<VALRIVEX.BO.Questionare> objQuestionList = new List<VALRIVEX.BO.Questionare>();
				if (ds != null && ds.Tables.Count == 1)
				{
					int j = 1;
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						// Each row becomes one Questionare with the four answer options, the saved
						// Answer, the mark from the QuestionMarks column and the shared tracking
						// time. Every integer column, including AnsweredQuestionID and
						// TotalQuestion, must be non-NULL, or the whole call fails.
						objQuestionList.Add(new VALRIVEX.BO.Questionare()
						{
							QuestionNumber = Convert.ToInt32(row["QuestionNumber"]),
							QuestionID = Convert.ToInt32(row["QuestionID"]),
							AnsweredQuestionID = Convert.ToInt32(row["AnsweredQuestionID"]),
							ExamName = Convert.ToString(row["ExamName"]),
							ModuleID = Convert.ToInt32(row["ModuleID"]),
							ModuleName = Convert.ToString(row["ModuleName"]),
							Question = Convert.ToString(row["Question"]),
							AnswerOption1 = Convert.ToString(row["AnswerOption1"]),
							AnswerOption2 = Convert.ToString(row["AnswerOption2"]),
							AnswerOption3 = Convert.ToString(row["AnswerOption3"]),
							AnswerOption4 = Convert.ToString(row["AnswerOption4"]),
							CorrectOption = Convert.ToString(row["ExamName"]),
							Answer = Convert.ToString(row["Answer"]),
							TotalQuestion = Convert.ToInt32(row["TotalQuestion"]),
							QuestionStatus = Convert.ToString(row["QuestionStatus"]),
							QuestionImage = Convert.ToString(row["QuestionImage"]),
							WebURL = Convert.ToString(row["WebURL"]),
                            QuestionMark= Convert.ToInt32(row["QuestionMarks"]),
                            MyTrackingTime= MyFinishingDateTime
                        });
                        j += 1;
					}
				}
				// On success the list keeps the row order of the result table.
				ResponseQuestionare response = new ResponseQuestionare();
				response.responseCode = Rcode;
				response.responseMessage = Rmessage;
				response.responseObject = objQuestionList;
				return response;
			}
			catch (Exception ex)
			{
				StackTrace stackTrace = new StackTrace();
				ResponseQuestionare response = new ResponseQuestionare();
				response.responseCode = "0";
				response.responseMessage = ex.Message;
				response.responseObject = null;
				return response;
			}
		}
		#endregion

		#region "Get ModuleQuestion Subjective"
		/// <summary>
		/// Loads the subjective questions of a module for a student from
		/// SP_GetModuleWiseQuestionsSubjective. This overload takes a Questionare and leaves the
		/// student's Answer out of the mapped result. The overload below takes a
		/// QuestionareSubjective, runs the same procedure with the same inputs and also maps
		/// Answer. The compiler picks between them by the static type of the argument.
		/// </summary>
		public VALRIVEX.BO.ResponseQuestionareSubjective GetModuleQuestionSubjective(VALRIVEX.BO.Questionare objQuestion)
		{
			try
			{
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet ds = new DataSet();
				string[] strTables = {"QuestionMaster"};
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				objSpParameters.Add("@StudentID", DbType.Int32, objQuestion.StudentID, ParameterDirection.Input);
				objSpParameters.Add("@ModuleID", DbType.Int32, objQuestion.ModuleID, ParameterDirection.Input);
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				ceObj.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetModuleWiseQuestionsSubjective", ds, strTables, objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				List<VALRIVEX.BO.QuestionareSubjective> objQuestionList = new List<VALRIVEX.BO.QuestionareSubjective>();
				if (ds != null && ds.Tables.Count == 1)
				{
					int j = 1;
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						objQuestionList.Add(new VALRIVEX.BO.QuestionareSubjective()
						{
							QuestionNumber = Convert.ToInt32(row["QuestionNumber"]),
							QuestionID = Convert.ToInt32(row["QuestionID"]),
							AnsweredQuestionID = Convert.ToInt32(row["AnsweredQuestionID"]),
							ExamName = Convert.ToString(row["ExamName"]),
							ModuleID = Convert.ToInt32(row["ModuleID"]),
							ModuleName = Convert.ToString(row["ModuleName"]),
							Question = Convert.ToString(row["Question"]),
							TotalQuestion = Convert.ToInt32(row["TotalQuestion"]),
							QuestionStatus = Convert.ToString(row["QuestionStatus"]),
							QuestionImage = Convert.ToString(row["QuestionImage"]),
							WebURL = Convert.ToString(row["WebURL"]),
                            QuestionMark= Convert.ToInt32(row["QuestionMarks"]),
						});
						j += 1;
					}
				}
				ResponseQuestionareSubjective response = new ResponseQuestionareSubjective();
				response.responseCode = Rcode;
				response.responseMessage = Rmessage;
				response.responseObject = objQuestionList;
				return response;
			}
			catch (Exception ex)
			{
				StackTrace stackTrace = new StackTrace();
				ResponseQuestionareSubjective response = new ResponseQuestionareSubjective();
				response.responseCode = "0";
				response.responseMessage = ex.Message;
				response.responseObject = null;
				return response;
			}
		}

		public VALRIVEX.BO.ResponseQuestionareSubjective GetModuleQuestionSubjective(VALRIVEX.BO.QuestionareSubjective objQuestion)
		{
			try
			{
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet ds = new DataSet();
				string[] strTables = {"QuestionMaster"};
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				objSpParameters.Add("@StudentID", DbType.Int32, objQuestion.StudentID, ParameterDirection.Input);
				objSpParameters.Add("@ModuleID", DbType.Int32, objQuestion.ModuleID, ParameterDirection.Input);
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				ceObj.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetModuleWiseQuestionsSubjective", ds, strTables, objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				List<VALRIVEX.BO.QuestionareSubjective> objQuestionList = new List<VALRIVEX.BO.QuestionareSubjective>();
				if (ds != null && ds.Tables.Count == 1)
				{
					int j = 1;
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						// This mapping differs from the other overload only in reading the Answer
						// column. The result table must contain an Answer column, or this overload
						// fails with code "0" where the other one would succeed.
						objQuestionList.Add(new VALRIVEX.BO.QuestionareSubjective()
						{
							QuestionNumber = Convert.ToInt32(row["QuestionNumber"]),
							QuestionID = Convert.ToInt32(row["QuestionID"]),
							AnsweredQuestionID = Convert.ToInt32(row["AnsweredQuestionID"]),
							ExamName = Convert.ToString(row["ExamName"]),
							ModuleID = Convert.ToInt32(row["ModuleID"]),
							ModuleName = Convert.ToString(row["ModuleName"]),
							Question = Convert.ToString(row["Question"]),
							TotalQuestion = Convert.ToInt32(row["TotalQuestion"]),
							QuestionStatus = Convert.ToString(row["QuestionStatus"]),
							QuestionImage = Convert.ToString(row["QuestionImage"]),
							WebURL = Convert.ToString(row["WebURL"]),
							Answer = Convert.ToString(row["Answer"]),
                            QuestionMark=Convert.ToInt32(row["QuestionMarks"]),
						});
						j += 1;
					}
				}
				ResponseQuestionareSubjective response = new ResponseQuestionareSubjective();
				response.responseCode = Rcode;
				response.responseMessage = Rmessage;
				response.responseObject = objQuestionList;
				return response;
			}
			catch (Exception ex)
			{
				StackTrace stackTrace = new StackTrace();
				ResponseQuestionareSubjective response = new ResponseQuestionareSubjective();
				response.responseCode = "0";
				response.responseMessage = ex.Message;
				response.responseObject = null;
				return response;
			}
		}
		#endregion

		#region "Get Module Details"
		/// <summary>
		/// Reads one module's settings by id from SP_GETModuleDetails and maps them into Module
		/// objects with the same fields as GetExamModule.
		/// </summary>
		public VALRIVEX.BO.ResponseModule GetModuleDetails(int moduleID, String Key)
		{
			try
			{
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet ds = new DataSet();
				string[] strTables = {"ModuleMaster"};
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				objSpParameters.Add("@ModuleID", DbType.Int32, moduleID, ParameterDirection.Input);
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				ceObj.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETModuleDetails", ds, strTables, objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				List<VALRIVEX.BO.Module> objModuleList = new List<VALRIVEX.BO.Module>();
				// As elsewhere, rows are mapped only when exactly one result table comes back.
				if (ds != null && ds.Tables.Count == 1)
				{
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						objModuleList.Add(new VALRIVEX.BO.Module()
						{
							ExamID = Convert.ToInt32(row["ExamId"]),
							ExamName = Convert.ToString(row["ExamName"]),
							ModuleTitle = Convert.ToString(row["ModuleTitle"]),
							ModuleId = Convert.ToInt32(row["ModuleID"]),
							IsQuestionWiseTime = Convert.ToBoolean(row["IsQuestionWiseTime"]),
							IsModuleWiseTime = Convert.ToBoolean(row["IsModuleWiseTime"]),
							QuestionWiseTime = Convert.ToInt32(row["QuestionWiseTime"]),
							ModuleWiseTime = Convert.ToInt32(row["ModuleWiseTime"])
						});
					}
				}
				ResponseModule response = new ResponseModule();
				response.responseCode = Rcode;
				response.responseMessage = Rmessage;
				response.responseObject = objModuleList;
				return response;
			}
			catch (Exception ex)
			{
				StackTrace stackTrace = new StackTrace();
				ResponseModule response = new ResponseModule();
				response.responseCode = "0";
				response.responseMessage = ex.Message;
				response.responseObject = null;
				return response;
			}
		}
		#endregion

		#region "Get Student Wise Exam List"
		/// <summary>
		/// For one student, lists the rows of SP_GETStudentWiseExamList. Each row combines exam
		/// fields (code, class, subject, start date) with one module's id, title and timing
		/// settings. The result is a flat list of Exam objects; nothing here groups rows by exam.
		/// </summary>
		public VALRIVEX.BO.ResponseExam GetStudentWiseExamList(VALRIVEX.BO.Exam objExam)
		{
			try
			{
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet ds = new DataSet();
				string[] strTables = {"ExamMaster"};
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				objSpParameters.Add("@StudentID", DbType.Int32, objExam.StudentId, ParameterDirection.Input);
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				ceObj.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentWiseExamList", ds, strTables, objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				List<VALRIVEX.BO.Exam> objExamList = new List<VALRIVEX.BO.Exam>();
				if (ds != null && ds.Tables.Count == 1)
				{
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						// Module and timing columns are read on every row, so the procedure must
						// return a non-NULL ModuleID, timing flags and durations on each row, or
						// the conversions throw.
						objExamList.Add(new VALRIVEX.BO.Exam()
						{
							ExamId = Convert.ToInt32(row["ExamId"]),
							ExamName = Convert.ToString(row["ExamName"]),
							ExamCode = Convert.ToString(row["ExamCode"]),
							ClassName = Convert.ToString(row["ClassMasterName"]),
							ClassId = Convert.ToInt32(row["ClassMasterId"]),
							SubjectName = Convert.ToString(row["SubjectName"]),
							SubjectId = Convert.ToInt32(row["SubjectMasterID"]),
							ClassSubjectId = Convert.ToInt32(row["ClassSubjectId"]),
							IsActive = Convert.ToInt32(row["IsActive"]),
							Description = Convert.ToString(row["Description"]),
							StartDate = Convert.ToString(row["ExamStartDate"]),
							ModuleID = Convert.ToInt32(row["ModuleID"]),
							ModuleTitle = Convert.ToString(row["ModuleTitle"]),
							IsQuestionWiseTime = Convert.ToBoolean(row["IsQuestionWiseTime"]),
							IsModuleWiseTime = Convert.ToBoolean(row["IsModuleWiseTime"]),
							QuestionWiseTime = Convert.ToInt32(row["QuestionWiseTime"]),
							ModuleWiseTime = Convert.ToInt32(row["ModuleWiseTime"])
						});
					}
				}
				ResponseExam response = new ResponseExam();
				response.responseCode = Rcode;
				response.responseMessage = Rmessage;
				response.responseObject = objExamList;
				return response;
			}
			catch (Exception ex)
			{
				StackTrace stackTrace = new StackTrace();
				ResponseExam response = new ResponseExam();
				response.responseCode = "0";
				response.responseMessage = ex.Message;
				response.responseObject = null;
				return response;
			}
		}
		#endregion

		#region "List"
		private List<BusinessLayer.VALRIVEX.BO.ModuleCurrentQuestion> objMCQ { get; set; }
		#endregion

		#region "Get Module Current Question"
		/// <summary>
		/// Reads the current-question rows for a module and student from
		/// SP_GetModuleCurrentQuestion. Ids go in and come out as 64-bit integers, so nothing in
		/// this path narrows them to int.
		/// </summary>
		public VALRIVEX.BO.ResponseModuleCurrentQuestion GetModuleCurrentQuestion(VALRIVEX.BO.ModuleCurrentQuestion moduleCurrentQuestion)
		{
			try
			{
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet ds = new DataSet();
				string[] strTables = {"ModuleCurrentQuestion"};
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				objSpParameters.Add("@ModuleID", DbType.Int64, moduleCurrentQuestion.ModuleID, ParameterDirection.Input);
				objSpParameters.Add("@StudentID", DbType.Int64, moduleCurrentQuestion.StudentID, ParameterDirection.Input);
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				ceObj.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetModuleCurrentQuestion", ds, strTables, objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				List<VALRIVEX.BO.ModuleCurrentQuestion> objMCQ = new List<VALRIVEX.BO.ModuleCurrentQuestion>();
				if (ds != null && ds.Tables.Count == 1)
				{
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						// InsertDateTime is converted with Convert.ToDateTime; a DBNull there
						// throws, and the caller gets code "0" instead of the rows.
						objMCQ.Add(new VALRIVEX.BO.ModuleCurrentQuestion()
						{
							Idnum = Convert.ToInt64(row["Idnum"]),
							ModuleID = Convert.ToInt64(row["ModuleID"]),
							QuestionID = Convert.ToInt64(row["QuestionID"]),
							StudentID = Convert.ToInt64(row["StudentID"]),
							InsertUserID = Convert.ToInt64(row["InsertUserID"]),
							InsertDateTime = Convert.ToDateTime(row["InsertDateTime"])
						});
					}
				}
				ResponseModuleCurrentQuestion response = new ResponseModuleCurrentQuestion();
				response.responseCode = Rcode;
				response.responseMessage = Rmessage;
				response.responseObject = objMCQ;
				return response;
			}
			catch (Exception ex)
			{
				StackTrace stackTrace = new StackTrace();
				ResponseModuleCurrentQuestion response = new ResponseModuleCurrentQuestion();
				response.responseCode = "0";
				response.responseMessage = ex.Message;
				response.responseObject = null;
				return response;
			}
		}
		#endregion
		#region "List"
		#endregion


		#region "Add Update Module Current Question"

		/// <summary>
		/// Records which question a student is on in a module through
		/// SP_AddUpdateModuleCurrentQuestion. Module, question, student and inserting-user ids are
		/// passed as 64-bit values. The procedure decides whether a row is added or an existing one
		/// changed; only the code and message come back.
		/// </summary>
		public VALRIVEX.BO.ResponseModuleCurrentQuestion AddUpdateModuleCurrentQuestion(VALRIVEX.BO.ModuleCurrentQuestion moduleCurrentQuestion)
		{
			List<BusinessLayer.VALRIVEX.BO.SelectedAnswer> oclstSelectedAnswerList = new List<BusinessLayer.VALRIVEX.BO.SelectedAnswer>();
			try
			{
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet ds = new DataSet();
				string[] strTables = { "ModuleCurrentQuestion" };
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				objSpParameters.Add("@ModuleID", DbType.Int64, moduleCurrentQuestion.ModuleID, ParameterDirection.Input);
				objSpParameters.Add("@QuestionID", DbType.Int64, moduleCurrentQuestion.QuestionID, ParameterDirection.Input);
				objSpParameters.Add("@StudentID", DbType.Int64, moduleCurrentQuestion.StudentID, ParameterDirection.Input);
				objSpParameters.Add("@InsertedUserID", DbType.Int64, moduleCurrentQuestion.InsertedUserID, ParameterDirection.Input);
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				ceObj.ExecuteDBQuery(CommandType.StoredProcedure, "SP_AddUpdateModuleCurrentQuestion", objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode")); ;
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				VALRIVEX.BO.ResponseModuleCurrentQuestion response = new VALRIVEX.BO.ResponseModuleCurrentQuestion();
				response.responseCode = Rcode;
				response.responseMessage = Rmessage;
				response.responseObject = null;
				return response;
			}
			catch (Exception ex)
			{
				StackTrace stackTrace = new StackTrace();
				VALRIVEX.BO.ResponseModuleCurrentQuestion response = new VALRIVEX.BO.ResponseModuleCurrentQuestion();
				response.responseCode = "0";
				response.responseMessage = ex.Message;
				response.responseObject = null;
				return response;
			}
		}
		#endregion

		#region "List"
		#endregion

		#region "Get Requested Exam List"
		/// <summary>
		/// Reads the requested-exam list from SP_GETRequestedExamList. The procedure receives no
		/// filter values, so the result depends only on what it selects.
		/// </summary>
		public VALRIVEX.BO.ResponseExam GetRequestedExamList(VALRIVEX.BO.Exam objExam)
		{
			try
			{
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet ds = new DataSet();
				string[] strTables = {"ExamMaster"};
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				ceObj.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETRequestedExamList", ds, strTables, objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				List<VALRIVEX.BO.Exam> objExamList = new List<VALRIVEX.BO.Exam>();
				if (ds != null && ds.Tables.Count == 1)
				{
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						// Each row maps to the same exam fields as GetDeleteExamList, without the
						// branch or New* schedule columns.
						objExamList.Add(new VALRIVEX.BO.Exam()
						{
							ExamId = Convert.ToInt32(row["ExamId"]),
							ExamName = Convert.ToString(row["ExamName"]),
							ExamCode = Convert.ToString(row["ExamCode"]),
							ExamStatus = Convert.ToString(row["ExamStatus"]),
							ClassName = Convert.ToString(row["ClassMasterName"]),
							ClassId = Convert.ToInt32(row["ClassMasterId"]),
							SubjectName = Convert.ToString(row["SubjectName"]),
							SubjectId = Convert.ToInt32(row["SubjectMasterID"]),
							ClassSubjectId = Convert.ToInt32(row["ClassSubjectId"]),
							IsActive = Convert.ToInt32(row["IsActive"]),
							Description = Convert.ToString(row["Description"]),
							StartDate = Convert.ToString(row["ExamStartDate"]),
							EndDate = Convert.ToString(row["ExamEndDate"]),
							StartTime = Convert.ToString(row["ExamStartTime"]),
							EndTime = Convert.ToString(row["ExamEndTime"]),
							IsMultiModule = Convert.ToInt32(row["IsMultiModule"]),
							ViewButtons = Convert.ToString(row["ViewButtons"])
						});
					}
				}
				ResponseExam response = new ResponseExam();
				response.responseCode = Rcode;
				response.responseMessage = Rmessage;
				response.responseObject = objExamList;
				return response;
			}
			catch (Exception ex)
			{
				StackTrace stackTrace = new StackTrace();
				ResponseExam response = new ResponseExam();
				response.responseCode = "0";
				response.responseMessage = ex.Message;
				response.responseObject = null;
				return response;
			}
		}
		#endregion

		#region "Save Module"
		public VALRIVEX.BO.ResponseModule InsertModuleCompletion(VALRIVEX.BO.Module objModule)
		{
			try
			{
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet ds = new DataSet();
				string[] strTables = { "ModuleMaster" };
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				objSpParameters.Add("@studentid", DbType.Int32, objModule.StudentID, ParameterDirection.Input);
				objSpParameters.Add("@moduleid", DbType.Int32, objModule.ModuleId, ParameterDirection.Input);
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				// An extra Int16 output whose value the procedure sets; it is passed to the caller
				// unchanged as SameTimeExamResult.
				objSpParameters.Add("@SameTimeExamResult", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				ceObj.ExecuteDBQuery(CommandType.StoredProcedure, "SP_AddModuleCompletedClass", objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				// A DBNull here throws, and the method returns code "0" after the procedure has
				// already run.
				int IsSameTimeExamResult = Convert.ToInt32(objSpParameters.GetOutputParamValue("@SameTimeExamResult"));
				List<VALRIVEX.BO.Module> objModuleList = new List<VALRIVEX.BO.Module>();
				// ModuleId is copied from the request, not read from the database.
				objModuleList.Add(new VALRIVEX.BO.Module()
				{
					ModuleId = Convert.ToInt32(objModule.ModuleId),
					SameTimeExamResult=IsSameTimeExamResult
				});
				ResponseModule response = new ResponseModule();
				response.responseCode = Rcode;
				response.responseMessage = Rmessage;
				response.responseObject = objModuleList;
				return response;
			}
			catch (Exception ex)
			{
				StackTrace stackTrace = new StackTrace();
				ResponseModule response = new ResponseModule();
				response.responseCode = "0";
				response.responseMessage = ex.Message;
				response.responseObject = null;
				return response;
			}
		}
		#endregion

		#region "Question Answer"
		#endregion

		#region "List"
		#endregion
		#region "Get Student Wise Exam List For Attemption"
		/// <summary>
		/// Lists the exams a student can attempt, from SP_GetExamListForAttemption. Maps only each
		/// exam's id, name, description and start and end date and time.
		/// </summary>
		public VALRIVEX.BO.ResponseExam GetStudentWiseExamListForAttemption(VALRIVEX.BO.Exam objExam)
		{
			try
			{
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet ds = new DataSet();
				string[] strTables = {"ExamMaster"};
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				objSpParameters.Add("@StudentID", DbType.Int32, objExam.StudentId, ParameterDirection.Input);
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				ceObj.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetExamListForAttemption", ds, strTables, objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				List<VALRIVEX.BO.Exam> objExamList = new List<VALRIVEX.BO.Exam>();
				// Only exactly one result table is mapped; the row fields are the identity and
				// schedule columns alone.
				if (ds != null && ds.Tables.Count == 1)
				{
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						objExamList.Add(new VALRIVEX.BO.Exam()
						{
							ExamId = Convert.ToInt32(row["ExamId"]),
							ExamName = Convert.ToString(row["ExamName"]),
							Description = Convert.ToString(row["Description"]),
							StartDate = Convert.ToString(row["ExamStartDate"]),
							StartTime = Convert.ToString(row["ExamStartTime"]),
							EndDate = Convert.ToString(row["ExamEndDate"]),
							EndTime = Convert.ToString(row["ExamEndTime"])
						});
					}
				}
				ResponseExam response = new ResponseExam();
				response.responseCode = Rcode;
				response.responseMessage = Rmessage;
				response.responseObject = objExamList;
				return response;
			}
			catch (Exception ex)
			{
				StackTrace stackTrace = new StackTrace();
				ResponseExam response = new ResponseExam();
				response.responseCode = "0";
				response.responseMessage = ex.Message;
				response.responseObject = null;
				return response;
			}
		}
		#endregion

		#region "Get Module List Exam Wise For Attemption"
		/// <summary>
		/// Lists the modules of one exam for a student from SP_GetModuleListExamWiseForAttemption.
		/// Adds negative-marking settings, class name and module type to the timing fields that
		/// GetExamModule maps.
		/// </summary>
		public VALRIVEX.BO.ResponseModule GetExamModuleForAttemption(VALRIVEX.BO.Module objModule)
		{
			try
			{
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet ds = new DataSet();
				string[] strTables = {"ModuleMaster"};
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				objSpParameters.Add("@studentid", DbType.Int32, objModule.StudentID, ParameterDirection.Input);
				objSpParameters.Add("@examid", DbType.Int32, objModule.ExamID, ParameterDirection.Input);
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				ceObj.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetModuleListExamWiseForAttemption", ds, strTables, objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				List<VALRIVEX.BO.Module> objModuleList = new List<VALRIVEX.BO.Module>();
				if (ds != null && ds.Tables.Count == 1)
				{
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						// IsNegativeMarking and NegativeMarkingPercentage are read as integers, so
						// the percentage reaches callers as a whole number. ModuleType is also an
						// integer, and ModuleTypeName carries its text.
						objModuleList.Add(new VALRIVEX.BO.Module()
						{
							ModuleId = Convert.ToInt32(row["ModuleID"]),
							ModuleTitle = Convert.ToString(row["ModuleTitle"]),
							IsQuestionWiseTime = Convert.ToBoolean(row["IsQuestionWiseTime"]),
							IsModuleWiseTime = Convert.ToBoolean(row["IsModuleWiseTime"]),
							QuestionWiseTime = Convert.ToInt32(row["QuestionWiseTime"]),
							ModuleWiseTime = Convert.ToInt32(row["ModuleWiseTime"]),
							IsNegativeMarking = Convert.ToInt32(row["IsNegativeMarking"]),
							NegativeMarkingPercentage = Convert.ToInt32(row["NegativeMarkingPercentage"]),
							ClassName = Convert.ToString(row["ClassMasterName"]),
							ModuleTypeName = Convert.ToString(row["ModuleTypeName"]),
							ModuleType = Convert.ToInt32(row["ModuleType"])
						});
					}
				}
				ResponseModule response = new ResponseModule();
				response.responseCode = Rcode;
				response.responseMessage = Rmessage;
				response.responseObject = objModuleList;
				return response;
			}
			catch (Exception ex)
			{
				StackTrace stackTrace = new StackTrace();
				ResponseModule response = new ResponseModule();
				response.responseCode = "0";
				response.responseMessage = ex.Message;
				response.responseObject = null;
				return response;
			}
		}
		#endregion

		#region "Get thraooed Boards Exam Of Perticular Class Subject By StartDate"
		/// <summary>
		/// Lists exams for one class-subject, optionally limited by a start date, through
		/// SP_GetExamClassSubjectDateWise. Only the exam id, name and description are mapped.
		/// </summary>
		public VALRIVEX.BO.ResponseExam GetExamClassSubjectDateWise(VALRIVEX.BO.Exam objExam)
		{
			try
			{
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet ds = new DataSet();
				string[] strTables = {"ExamMaster"};
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				objSpParameters.Add("@ClassSubjectId", DbType.Int32, objExam.ClassSubjectId, ParameterDirection.Input);
				// StartDate follows the same dd-MM-yyyy rule as SaveUpdateExam. An empty value
				// sends NULL, which leaves any date filtering to the procedure's NULL handling.
				if (!string.IsNullOrEmpty(objExam.StartDate))
				{
					DateTime dt = DateTime.ParseExact(objExam.StartDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
					objSpParameters.Add("@StartDate", DbType.String, dt.ToString("yyyy-MM-dd"), ParameterDirection.Input);
				}
				else
				{
					objSpParameters.Add("@StartDate", DbType.String, DBNull.Value, ParameterDirection.Input);
				}
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				ceObj.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetExamClassSubjectDateWise", ds, strTables, objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				List<VALRIVEX.BO.Exam> objExamList = new List<VALRIVEX.BO.Exam>();
				if (ds != null && ds.Tables.Count == 1)
				{
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						objExamList.Add(new VALRIVEX.BO.Exam()
						{
							ExamId = Convert.ToInt32(row["ExamId"]),
							ExamName = Convert.ToString(row["ExamName"]),
							Description = Convert.ToString(row["Description"])
						});
					}
				}
				ResponseExam response = new ResponseExam();
				response.responseCode = Rcode;
				response.responseMessage = Rmessage;
				response.responseObject = objExamList;
				return response;
			}
			catch (Exception ex)
			{
				StackTrace stackTrace = new StackTrace();
				ResponseExam response = new ResponseExam();
				response.responseCode = "0";
				response.responseMessage = ex.Message;
				response.responseObject = null;
				return response;
			}
		}
		#endregion

		#region "Get Attempted Module List For Month]Day]year]Attemption Wise"
		/// <summary>
		/// Lists the modules a student has attempted, from SP_AttempedModuleListStudentwise. Each
		/// row becomes one Exam with the exam's schedule plus the module id and title.
		/// </summary>
		public VALRIVEX.BO.ResponseExam GetAttempedModuleListStudentwise(VALRIVEX.BO.Exam objExam)
		{
			try
			{
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet ds = new DataSet();
				string[] strTables = {"ExamMaster"};
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				objSpParameters.Add("@StudentID", DbType.Int32, objExam.StudentId, ParameterDirection.Input);
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				ceObj.ExecuteDataSet(CommandType.StoredProcedure, "SP_AttempedModuleListStudentwise", ds, strTables, objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				List<VALRIVEX.BO.Exam> objExamList = new List<VALRIVEX.BO.Exam>();
				if (ds != null && ds.Tables.Count == 1)
				{
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						objExamList.Add(new VALRIVEX.BO.Exam()
						{
							ExamId = Convert.ToInt32(row["ExamId"]),
							ExamName = Convert.ToString(row["ExamName"]),
							Description = Convert.ToString(row["Description"]),
							StartDate = Convert.ToString(row["ExamStartDate"]),
							StartTime = Convert.ToString(row["ExamStartTime"]),
							EndDate = Convert.ToString(row["ExamEndDate"]),
							EndTime = Convert.ToString(row["ExamEndTime"]),
							ModuleID = Convert.ToInt32(row["ModuleID"]),
							ModuleTitle = Convert.ToString(row["ModuleTitle"])
						});
					}
				}
				ResponseExam response = new ResponseExam();
				response.responseCode = Rcode;
				response.responseMessage = Rmessage;
				response.responseObject = objExamList;
				return response;
			}
			catch (Exception ex)
			{
				StackTrace stackTrace = new StackTrace();
				ResponseExam response = new ResponseExam();
				response.responseCode = "0";
				response.responseMessage = ex.Message;
				response.responseObject = null;
				return response;
			}
		}
		#endregion
		#region "Create Log"
		/// <summary>
		/// Writes one request/response trace for a question fetch through sp_CreateLogForQuestion.
		/// The request object and the response's CurrentQuestion are stored as Json.NET text,
		/// alongside both timestamps as given and the module, student and question numbers of each
		/// side. Nothing is returned, and every exception is swallowed, so a failed log write never
		/// reaches the caller.
		/// </summary>
		public void CreateLog(VALRIVEX.BO.exam1 Request, ModuleWiseQuestionare Response, string RequestTimeStemp, string ResponseTimeStemp, int RequestModuleId, int RequestStudent, int RequestQuestionNo, int ResponseQuestionId, int ResponseModuleId, int ResponseQuestionNo)
		{
			List<BusinessLayer.VALRIVEX.BO.SelectedAnswer> lstSelectedAnswer = new List<BusinessLayer.VALRIVEX.BO.SelectedAnswer>();
			try
			{
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet ds = new DataSet();
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				objSpParameters.Add("@APIRequest", DbType.String, JsonConvert.SerializeObject(Request), ParameterDirection.Input);
				// Only Response.CurrentQuestion is serialized, not the whole response. A null
				// Response throws here and, like any other failure, is caught silently.
				objSpParameters.Add("@APIResponse", DbType.String, JsonConvert.SerializeObject(Response.CurrentQuestion), ParameterDirection.Input);
				objSpParameters.Add("@RequestTimeStemp", DbType.String, RequestTimeStemp, ParameterDirection.Input);
				objSpParameters.Add("@ResponseTimeStemp", DbType.String, ResponseTimeStemp, ParameterDirection.Input);
				// In the signature, ResponseQuestionId comes before ResponseModuleId. All six of
				// these ids are int, so callers must keep that positional order; a swapped pair
				// still compiles.
				objSpParameters.Add("@RequestModuleId", DbType.Int32, RequestModuleId, ParameterDirection.Input);
				objSpParameters.Add("@RequestStudent", DbType.Int32, RequestStudent, ParameterDirection.Input);
				objSpParameters.Add("@RequestQuestionNo", DbType.Int32, RequestQuestionNo, ParameterDirection.Input);
				objSpParameters.Add("@ResponseModuleId", DbType.Int32, ResponseModuleId, ParameterDirection.Input);
				objSpParameters.Add("@ResponseQuestionId", DbType.Int32, ResponseQuestionId, ParameterDirection.Input);
				objSpParameters.Add("@ResponseQuestionNo", DbType.Int32, ResponseQuestionNo, ParameterDirection.Input);
				// No output parameters are declared, so the call has no code or message to read
				// back.
				ceObj.ExecuteDBQuery(CommandType.StoredProcedure, "sp_CreateLogForQuestion", objSpParameters);
			}
			catch (Exception ex)
			{
				StackTrace stackTrace = new StackTrace();
			}
		}
		#endregion

		#region "Retrieve Assigned Exam For Quiz With Token"
		/// <summary>
		/// Maps the same fields as GetStudentWiseExamListForAttemption, but reads from
		/// SP_GetExamListForAttemptionQuiz for the quiz flow.
		/// </summary>
		public VALRIVEX.BO.ResponseExam GetStudentWiseExamListForAttemptionQuiz(VALRIVEX.BO.Exam objExam)
		{
			try
			{
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet ds = new DataSet();
				string[] strTables = {"ExamMaster"};
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				objSpParameters.Add("@StudentID", DbType.Int32, objExam.StudentId, ParameterDirection.Input);
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				ceObj.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetExamListForAttemptionQuiz", ds, strTables, objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				List<VALRIVEX.BO.Exam> objExamList = new List<VALRIVEX.BO.Exam>();
				if (ds != null && ds.Tables.Count == 1)
				{
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						objExamList.Add(new VALRIVEX.BO.Exam()
						{
							ExamId = Convert.ToInt32(row["ExamId"]),
							ExamName = Convert.ToString(row["ExamName"]),
							Description = Convert.ToString(row["Description"]),
							StartDate = Convert.ToString(row["ExamStartDate"]),
							StartTime = Convert.ToString(row["ExamStartTime"]),
							EndDate = Convert.ToString(row["ExamEndDate"]),
							EndTime = Convert.ToString(row["ExamEndTime"])
						});
					}
				}
				ResponseExam response = new ResponseExam();
				response.responseCode = Rcode;
				response.responseMessage = Rmessage;
				response.responseObject = objExamList;
				return response;
			}
			catch (Exception ex)
			{
				StackTrace stackTrace = new StackTrace();
				ResponseExam response = new ResponseExam();
				response.responseCode = "0";
				response.responseMessage = ex.Message;
				response.responseObject = null;
				return response;
			}
		}
		#endregion

		#region "Get Module List Exam Wise For Attemption Quiz"
		/// <summary>
		/// Lists a student's quiz modules from SP_GetModuleListExamWiseForAttemptionQuiz. Besides
		/// the module settings of GetExamModuleForAttemption, each row carries its exam id and
		/// name, the qualified and attempted flags, start and end timings, the qualify and attempt
		/// messages and the question count. No exam id is sent; the procedure picks the exams from
		/// the student alone.
		/// </summary>
		public VALRIVEX.BO.ResponseModule GetExamModuleForAttemptionQuiz(VALRIVEX.BO.Module objModule)
		{
			try
			{
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet ds = new DataSet();
				string[] strTables = {"ModuleMaster"};
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				objSpParameters.Add("@studentid", DbType.Int32, objModule.StudentID, ParameterDirection.Input);
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				ceObj.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetModuleListExamWiseForAttemptionQuiz", ds, strTables, objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				List<VALRIVEX.BO.Module> objModuleList = new List<VALRIVEX.BO.Module>();
				if (ds != null && ds.Tables.Count == 1)
				{
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						// IsQualified and IsAttempted are converted with Convert.ToInt16, so those
						// columns must be non-NULL and fit in a 16-bit signed value, or the call
						// returns code "0".
						objModuleList.Add(new VALRIVEX.BO.Module()
						{
							ModuleId = Convert.ToInt32(row["ModuleID"]),
							ModuleTitle = Convert.ToString(row["ModuleTitle"]),
							IsQuestionWiseTime = Convert.ToBoolean(row["IsQuestionWiseTime"]),
							IsModuleWiseTime = Convert.ToBoolean(row["IsModuleWiseTime"]),
							QuestionWiseTime = Convert.ToInt32(row["QuestionWiseTime"]),
							ModuleWiseTime = Convert.ToInt32(row["ModuleWiseTime"]),
							IsNegativeMarking = Convert.ToInt32(row["IsNegativeMarking"]),
							NegativeMarkingPercentage = Convert.ToInt32(row["NegativeMarkingPercentage"]),
							ClassName = Convert.ToString(row["ClassMasterName"]),
							ModuleTypeName = Convert.ToString(row["ModuleTypeName"]),
							ModuleType = Convert.ToInt32(row["ModuleType"]),
							ExamID = Convert.ToInt32(row["ExamId"]),
							ExamName = row["ExamName"].ToString(),
							IsQualified = Convert.ToInt16(row["IsQualified"]),
							IsAttempted= Convert.ToInt16(row["IsAttempted"]),
							StartTiming=Convert.ToString(row["StartTiming"]),
							EndTiming = Convert.ToString(row["EndTiming"]),
							QualifyMessage = Convert.ToString(row["QualifyMessage"]),
							AttemptMessage= Convert.ToString(row["AttemptMessage"]),
                            TotalQuestion=Convert.ToInt32(row["TotalQuestion"]),
						});
					}
				}
				ResponseModule response = new ResponseModule();
				response.responseCode = Rcode;
				response.responseMessage = Rmessage;
				response.responseObject = objModuleList;
				return response;
			}
			catch (Exception ex)
			{
				StackTrace stackTrace = new StackTrace();
				ResponseModule response = new ResponseModule();
				response.responseCode = "0";
				response.responseMessage = ex.Message;
				response.responseObject = null;
				return response;
			}
		}
		#endregion

		#region "Get Attempted Module List For Month,Day,year,Attemption Wise Quiz"
		/// <summary>
		/// Quiz counterpart of GetAttempedModuleListStudentwise: reads
		/// SP_AttempedModuleListStudentwiseQuiz and adds the qualification flag and message to each
		/// row.
		/// </summary>
		public VALRIVEX.BO.ResponseExam GetAttempedModuleListStudentwiseQuiz(VALRIVEX.BO.Exam objExam)
		{
			try
			{
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet ds = new DataSet();
				string[] strTables = {"ExamMaster"};
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				objSpParameters.Add("@StudentID", DbType.Int32, objExam.StudentId, ParameterDirection.Input);
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				ceObj.ExecuteDataSet(CommandType.StoredProcedure, "SP_AttempedModuleListStudentwiseQuiz", ds, strTables, objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				List<VALRIVEX.BO.Exam> objExamList = new List<VALRIVEX.BO.Exam>();
				if (ds != null && ds.Tables.Count == 1)
				{
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						// The DataRow indexer returns DBNull for a NULL column, and
						// Convert.ToString turns DBNull into an empty string, so a NULL
						// QualifiedMessage arrives as "". IsQualified has no such handling and
						// throws on NULL.
						objExamList.Add(new VALRIVEX.BO.Exam()
						{
							ExamId = Convert.ToInt32(row["ExamId"]),
							ExamName = Convert.ToString(row["ExamName"]),
							Description = Convert.ToString(row["Description"]),
							StartDate = Convert.ToString(row["ExamStartDate"]),
							StartTime = Convert.ToString(row["ExamStartTime"]),
							EndDate = Convert.ToString(row["ExamEndDate"]),
							EndTime = Convert.ToString(row["ExamEndTime"]),
							ModuleID = Convert.ToInt32(row["ModuleID"]),
							ModuleTitle = Convert.ToString(row["ModuleTitle"]),
							IsQualified = Convert.ToInt32(row["IsQualified"]),
                            QualifiedMessage =row["QualifiedMessage"] == null ? "":Convert.ToString(row["QualifiedMessage"]),
                        });
					}
				}
				ResponseExam response = new ResponseExam();
				response.responseCode = Rcode;
				response.responseMessage = Rmessage;
				response.responseObject = objExamList;
				return response;
			}
			catch (Exception ex)
			{
				StackTrace stackTrace = new StackTrace();
				ResponseExam response = new ResponseExam();
				response.responseCode = "0";
				response.responseMessage = ex.Message;
				response.responseObject = null;
				return response;
			}
		}
		#endregion
		#region "Get Quiz Qualified or Not Qualified Student List Branch Wise"
		private List<BusinessLayer.VALRIVEX.BO.Exam> objExamListNested { get; set; }
		#endregion

		#region "Get Quiz Qualified Or Not Qualified Student By Date"
		/// <summary>
		/// Returns quiz results for one date, grouped by exam, from
		/// Bizz.GetQuizQualifiedStudentsByDate. The flat rows become one ExamList per distinct exam
		/// key. Each ExamList holds one ExamListNested entry per student row of that exam, and the
		/// whole grouping is wrapped in a single Exam as its ExamList.
		/// </summary>
		public VALRIVEX.BO.ResponseExam GetQuizQualifiedStudentByDate(VALRIVEX.BO.Exam objExam)
		{
			try
			{
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet ds = new DataSet();
				string[] strTables = { "ExamMaster" };
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				objSpParameters.Add("@Action", DbType.String, objExam.Action, ParameterDirection.Input);
				// ExamDate must be dd-MM-yyyy and is sent as yyyy-MM-dd; an empty value sends NULL
				// to @Date.
				if (!string.IsNullOrEmpty(objExam.ExamDate))
				{
					DateTime dt = DateTime.ParseExact(objExam.ExamDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
					objSpParameters.Add("@Date", DbType.String, dt.ToString("yyyy-MM-dd"), ParameterDirection.Input);
				}
				else
				{
					objSpParameters.Add("@Date", DbType.String, DBNull.Value, ParameterDirection.Input);
				}
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				ceObj.ExecuteDataSet(CommandType.StoredProcedure, "Bizz.GetQuizQualifiedStudentsByDate ", ds, strTables, objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				List<BusinessLayer.VALRIVEX.BO.ExamList> examList = new List<BusinessLayer.VALRIVEX.BO.ExamList>();
				if (ds != null && ds.Tables.Count == 1)
				{
					// Builds one key per row of ExamID, ExamName, QualifyingPercentage and ExamDate
					// joined by KeySeparator, then drops duplicates so each exam gives one group. If
					// a row has ExamID 12, ExamName Science, QualifyingPercentage 40 and some
					// ExamDate, its key splits back as [0]=12, [1]=Science, [2]=40, [3]=the date.
					string[] distinctExams = new string[ds.Tables[0].Rows.Count];
					for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
					{
						distinctExams[i] = ds.Tables[0].Rows[i]["ExamID"].ToString() + KeySeparator + ds.Tables[0].Rows[i]["ExamName"].ToString() + KeySeparator + ds.Tables[0].Rows[i]["QualifyingPercentage"].ToString() + KeySeparator + ds.Tables[0].Rows[i]["ExamDate"].ToString();
					}
					// After Distinct, rows that share all four key parts give a single key. Rows
					// with the same ExamID that differ in name, percentage or date still give
					// separate keys.
					distinctExams = distinctExams.Distinct().ToArray();
					for (int i = 0; i < distinctExams.Length; i++)
					{
						List<BusinessLayer.VALRIVEX.BO.ExamListNested> examListNested = new List<BusinessLayer.VALRIVEX.BO.ExamListNested>();
						foreach (DataRow row in ds.Tables[0].Rows)
						{
							// Rows are matched to a group on ExamID alone, the first key part. If
							// one ExamID produced two keys, both groups collect every row of that
							// ExamID. For example, rows with ExamID 7, 7 and 9 and matching other
							// parts give two keys: the 7 group gets two nested entries and the 9
							// group gets one.
							if (Convert.ToString(row["ExamID"]) == distinctExams[i].Split(KeySeparator)[0])
							{
								// Marks goes through Convert.ToSingle, so fractional marks are
								// kept, while PreviousWins uses Convert.ToInt16. The per-student
								// time is read from the column named Time into TimeConsumed.
								examListNested.Add(new BusinessLayer.VALRIVEX.BO.ExamListNested()
								{
									ExamId = Convert.ToInt32(row["ExamId"]),
									BranchId = Convert.ToInt32(row["BranchId"]),
									ExamName = Convert.ToString(row["ExamName"]),
									ModuleTitle = Convert.ToString(row["ModuleTitle"]),
									ModuleID = Convert.ToInt32(row["ModuleID"]),
									StudentId = Convert.ToInt32(row["StudentId"]),
									Marks = Convert.ToSingle(row["Marks"]),
									AttemptedQuestion = Convert.ToInt32(row["AttemptedQuestion"]),
									TotalQuestion = Convert.ToInt32(row["TotalQuestion"]),
									StartTiming = Convert.ToString(row["StartTiming"]),
									EndTiming = Convert.ToString(row["EndTiming"]),
									ScorePercentage = Convert.ToString(row["ScorePercentage"]),
									StudentName = Convert.ToString(row["StudentName"]),
									ClassId = Convert.ToInt32(row["ClassId"]),
									ClassName = Convert.ToString(row["ClassName"]),
									SectionId = Convert.ToInt32(row["SectionId"]),
									SectionName = Convert.ToString(row["SectionName"]),
									FatherName = Convert.ToString(row["FatherName"]),
									MotherName = Convert.ToString(row["MotherName"]),
									DisplayBranchName = Convert.ToString(row["DisplayBranchName"]),
									BranchLogo = Convert.ToString(row["BranchLogo"]),
									Position = Convert.ToString(row["Position"]),
									TimeConsumed = Convert.ToString(row["Time"]),
									PreviousWins = Convert.ToInt16(row["PreviousWins"]),
								});
							}
						}
						if (examListNested.Count > 0)
						{
							// The header fields are parsed back out of the key: [0] becomes
							// ExamId, [1] ExamName, [2] QualifyingPercentage and [3] ExamDate.
							// Convert.ToInt32 on part [2] needs an integer string, so a percentage
							// such as 40.5 throws and ends the call with code "0".
							examList.Add(new BusinessLayer.VALRIVEX.BO.ExamList()
							{
								ExamListNested = examListNested,
								ExamId = Convert.ToInt32(distinctExams[i].Split(KeySeparator)[0]),
								ExamName = Convert.ToString(distinctExams[i].Split(KeySeparator)[1]),
								QualifyingPercentage = Convert.ToInt32(distinctExams[i].Split(KeySeparator)[2]),
								ExamDate = Convert.ToString(distinctExams[i].Split(KeySeparator)[3])
							});
						}
					}
				}
				ResponseExam response = new ResponseExam();
				// RecordCount is the raw row count of the first table, not the number of exam
				// groups. It reads ds.Tables[0] outside the single-table check, so a result with
				// no tables throws here and the call returns code "0".
				response.RecordCount = ds.Tables[0].Rows.Count;
				response.responseCode = Rcode;
				response.responseMessage = Rmessage;
				// responseObject is always a one-element list whose Exam carries only the grouped
				// ExamList. An empty result gives one Exam with an empty ExamList.
				response.responseObject = new List<VALRIVEX.BO.Exam>() { new VALRIVEX.BO.Exam()
				{
					ExamList = examList
				}};
				return response;
			}
			catch (Exception ex)
			{
				StackTrace stackTrace = new StackTrace();
				ResponseExam response = new ResponseExam();
				response.responseCode = "0";
				response.responseMessage = ex.Message;
				response.responseObject = null;
				return response;
			}
		}
		#endregion

		#region "Add Get Update Quiz Winners List"
		public VALRIVEX.BO.ResponseExam AddGetUpdateQuizWinnerList(VALRIVEX.BO.Exam objExam)
		{
			try
			{

				// StudentId, Position and PassPercentage must line up, in this order, with the SQL
				// table type the procedure declares for @TVP, because table-valued rows are
				// matched by column position. WinnerListSave must not be null, or the foreach
				// throws before any database work.
				DataTable dt = new DataTable();
				dt.Columns.Add("StudentId");
				dt.Columns.Add("Position");
				dt.Columns.Add("PassPercentage");
				foreach (BusinessLayer.VALRIVEX.BO.WinnerListSave obj in objExam.WinnerListSave)
				{
					dt.Rows.Add(obj.StudentId, obj.Position, obj.PassPercentage);
				}

				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet ds = new DataSet();
				string[] strTables = { "ExamMaster" };
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				objSpParameters.Add("@Action", DbType.String, objExam.Action, ParameterDirection.Input);
				// ToLower makes the "get" test case-insensitive, and it throws if Action is null.
				// For any other Action only @Action and the two outputs are sent. The procedure
				// must then supply its own defaults for @ExamId, @TVP and @CreatedBy, or SQL
				// Server raises an error that ends in code "0".
				if (objExam.Action.ToLower() == "get")
				{
					objSpParameters.Add("@ExamId", DbType.Int16, DBNull.Value, ParameterDirection.Input);
					// AddSQL with SqlDbType.Structured passes the DataTable as a table-valued
					// parameter. The plain Add overload takes a DbType, which has no structured
					// member.
					objSpParameters.AddSQL("@TVP", SqlDbType.Structured, dt, ParameterDirection.Input);
					objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
				}
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				ceObj.ExecuteDataSet(CommandType.StoredProcedure, "Quiz.AddGetUpdateQuizWinnerList ", ds, strTables, objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				List<BusinessLayer.VALRIVEX.BO.WinnerList> WinnerList = new List<BusinessLayer.VALRIVEX.BO.WinnerList>();
				if (ds != null && ds.Tables.Count == 1)
				{
					string[] distinctExams = new string[ds.Tables[0].Rows.Count];
					for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
					{
						// The key order here is ExamID, QualifyingPercentage, ExamName, ResultDate.
						// Parts [1] and [2] are swapped compared with
						// GetQuizQualifiedStudentByDate, and the WinnerList build below reads them
						// in this order.
						distinctExams[i] = ds.Tables[0].Rows[i]["ExamID"].ToString() + KeySeparator + ds.Tables[0].Rows[i]["QualifyingPercentage"].ToString() + KeySeparator + ds.Tables[0].Rows[i]["ExamName"].ToString() + KeySeparator + ds.Tables[0].Rows[i]["ResultDate"].ToString();
					}
					// Distinct merges rows with identical keys, leaving one candidate group per
					// combination of exam, percentage, name and result date.
					distinctExams = distinctExams.Distinct().ToArray();

					for (int i = 0; i < distinctExams.Length; i++)
					{
						List<BusinessLayer.VALRIVEX.BO.WinnerListNested> WinnerListNested = new List<BusinessLayer.VALRIVEX.BO.WinnerListNested>();
						foreach (DataRow row in ds.Tables[0].Rows)
						{
							// Grouping compares only the ExamId part, as in
							// GetQuizQualifiedStudentByDate. An exam that appears with two result
							// dates therefore produces two groups holding the same rows.
							if (Convert.ToString(row["ExamId"]) == distinctExams[i].Split(KeySeparator)[0])
							{
								// ScorePercentage is converted with Convert.ToInt16 here, whereas
								// GetQuizQualifiedStudentByDate keeps it as text. The column must
								// be non-NULL and convertible to a 16-bit integer. The student
								// photo comes from the imagepath column.
								WinnerListNested.Add(new BusinessLayer.VALRIVEX.BO.WinnerListNested()
								{
									ExamId = Convert.ToInt32(row["ExamId"]),
									ExamName = Convert.ToString(row["ExamName"]),
									BranchId = Convert.ToInt32(row["BranchId"]),
									BranchName = Convert.ToString(row["BranchName"]),
									BranchLogo = Convert.ToString(row["BranchLogo"]),
									ScorePercentage = Convert.ToInt16(row["ScorePercentage"]),
									StudentId = Convert.ToInt32(row["StudentId"]),
									StudentName = Convert.ToString(row["StudentName"]),
									StudentImage = Convert.ToString(row["imagepath"]),
									ClassId = Convert.ToInt32(row["ClassId"]),
									ClassName = Convert.ToString(row["ClassName"]),
									SectionId = Convert.ToInt32(row["SectionId"]),
									SectionName = Convert.ToString(row["SectionName"]),
									FatherName = Convert.ToString(row["FatherName"]),
									MotherName = Convert.ToString(row["MotherName"]),
									Position = Convert.ToString(row["Position"]),
									PrizeTakenPhoto = Convert.ToString(row["prizeTakenPhoto"])
								});
							}
						}
						if (WinnerListNested.Count > 0)
						{
							// For a key built from ExamID 12, QualifyingPercentage 40, ExamName
							// Science and a result date, this gives ExamId 12, ExamName Science
							// from part [2], QualifyingPercentage 40 from part [1] and ResultDate
							// from part [3].
							WinnerList.Add(new BusinessLayer.VALRIVEX.BO.WinnerList()
							{
								WinnerListNested = WinnerListNested,
								ExamId = Convert.ToInt32(distinctExams[i].Split(KeySeparator)[0]),
								ExamName = Convert.ToString(distinctExams[i].Split(KeySeparator)[2]),
								QualifyingPercentage = Convert.ToInt32(distinctExams[i].Split(KeySeparator)[1]),
								ResultDate = Convert.ToString(distinctExams[i].Split(KeySeparator)[3])
							});
						}
					}
				}
				ResponseExam response = new ResponseExam();
				// As in GetQuizQualifiedStudentByDate, RecordCount is the raw row count, and a
				// first table must exist.
				response.RecordCount = ds.Tables[0].Rows.Count;
				response.responseCode = Rcode;
				response.responseMessage = Rmessage;
				response.responseObject = new List<VALRIVEX.BO.Exam>() { new VALRIVEX.BO.Exam()
				{
					WinnerList=WinnerList
				}};
				return response;
			}
			catch (Exception ex)
			{
				StackTrace stackTrace = new StackTrace();
				ResponseExam response = new ResponseExam();
				response.responseCode = "0";
				response.responseMessage = ex.Message;
				response.responseObject = null;
				return response;
			}
		}
		#endregion

		#region "Save Quiz Winners List.cs"
		public VALRIVEX.BO.ResponseExam SaveQuizWinnerList(VALRIVEX.BO.Exam objExam)
		{
			ResponseExam response = null;
			try
			{
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet ds = new DataSet();
				string[] strTables = { "ExamMaster" };
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				objSpParameters.Add("@Action", DbType.String, objExam.Action, ParameterDirection.Input);

				// The same three-column table as in AddGetUpdateQuizWinnerList. It is built before
				// the Action test, so Save and Delete both send the full list.
				DataTable dt = new DataTable();
				dt.Columns.Add("StudentId");
				dt.Columns.Add("Position");
				dt.Columns.Add("PassPercentage");
				foreach (BusinessLayer.VALRIVEX.BO.WinnerListSave obj in objExam.WinnerListSave)
				{
					dt.Rows.Add(obj.StudentId, obj.Position, obj.PassPercentage);
				}
				if (objExam.Action == "Save")
				{
					objSpParameters.AddSQL("@TVP", SqlDbType.Structured, dt, ParameterDirection.Input);
					objSpParameters.Add("@ExamId", DbType.Int16, objExam.ExamId, ParameterDirection.Input);
					objSpParameters.Add("@CreatedBy", DbType.Int32, objExam.CreatedBy, ParameterDirection.Input);
				}
				else if (objExam.Action == "Delete")
				{
					objSpParameters.AddSQL("@TVP", SqlDbType.Structured, dt, ParameterDirection.Input);
					objSpParameters.Add("@ExamId", DbType.Int16, objExam.ExamId, ParameterDirection.Input);
					// Delete sends NULL for @CreatedBy, whereas Save sends objExam.CreatedBy.
					objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
				}
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				ceObj.ExecuteDBQuery(CommandType.StoredProcedure, "Quiz.AddGetUpdateQuizWinnerList ", objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				response = new VALRIVEX.BO.ResponseExam();
				response.responseMessage = Rmessage;
				response.responseCode = Rcode;
				// The success response carries only the code and message; responseObject is not
				// assigned.
				return response;
			}
			catch (Exception ex)
			{
				StackTrace stackTrace = new StackTrace();
				// The catch fills the response variable, which is returned after the block with
				// code "0" and the exception text.
				response = new ResponseExam();
				response.responseCode = "0";
				response.responseMessage = ex.Message;
			}

			return response;
		}
		#endregion

		#region "Is About Terms"
		private List<BusinessLayer.VALRIVEX.BO.IsAboutTerms> objIsAboutTerms { get; set; }
		#endregion

		#region "Quiz_IsAboutTermsAccepted"
		/// <summary>
		/// Reads or records a student's acceptance of the quiz terms through
		/// [Quiz].[IsAboutTermsAccepted]. With Action "get" in any letter case, the acceptance,
		/// creator, branch and referral values are sent as NULL; any other Action sends them from
		/// objExam. StudentId and the caller's IP address are sent in both cases. Any returned rows
		/// become IsAboutTerms items inside one Exam.
		/// </summary>
		public VALRIVEX.BO.ResponseExam Quiz_IsAboutTermsAccepted(VALRIVEX.BO.Exam objExam)
		{
			try
			{
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet ds = new DataSet();
				string[] strTables = { "IsTermsAccepted" };
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				objSpParameters.Add("@Action", DbType.String, objExam.Action, ParameterDirection.Input);

				// ToLower throws on a null Action, which ends in a code "0" response.
				if (objExam.Action.ToLower() == "get")
				{
					objSpParameters.Add("@IsAccepted", DbType.Int32, DBNull.Value, ParameterDirection.Input);
					objSpParameters.Add("@CreatedBy", DbType.Int64, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
					objSpParameters.Add("@ReferalCode", DbType.String, DBNull.Value, ParameterDirection.Input);
				}
				else
				{
					objSpParameters.Add("@IsAccepted", DbType.Int32, objExam.IsAccepted, ParameterDirection.Input);
					objSpParameters.Add("@CreatedBy", DbType.Int64, objExam.CreatedBy, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, objExam.BranchId, ParameterDirection.Input);
					// The referral code comes from objExam.ReferCode and goes to the parameter
					// named @ReferalCode.
					objSpParameters.Add("@ReferalCode", DbType.String, objExam.ReferCode, ParameterDirection.Input);
				}

				objSpParameters.Add("@StudentId", DbType.Int32, objExam.StudentId, ParameterDirection.Input);
				objSpParameters.Add("@IpAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				ceObj.ExecuteDataSet(CommandType.StoredProcedure, "[Quiz].[IsAboutTermsAccepted]", ds, strTables, objSpParameters);

				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				List<VALRIVEX.BO.IsAboutTerms> objIsAboutTerms = new List<VALRIVEX.BO.IsAboutTerms>();
				if (ds != null && ds.Tables.Count == 1)
				{
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						// IsAccepted is read with Convert.ToInt16. The other fields are each row's
						// student id, description text and image path.
						objIsAboutTerms.Add(new VALRIVEX.BO.IsAboutTerms()
						{
							StudentId = Convert.ToInt32(row["StudentId"]),
							Description = Convert.ToString(row["Description"]),
							Image = Convert.ToString(row["Image"]),
                            IsAccepted=Convert.ToInt16(row["IsAccepted"])
						});
					}
				}
				ResponseExam response = new ResponseExam();
				response.responseCode = Rcode;
				response.responseMessage = Rmessage;
				// RecordCount reads ds.Tables[0] without checking the table count. A procedure
				// that returns no result set therefore sends the call into the catch, even if it
				// otherwise succeeded.
				response.RecordCount = ds.Tables[0].Rows.Count;
				response.responseObject = new List<VALRIVEX.BO.Exam>() { new VALRIVEX.BO.Exam()
				{
					IsAboutTerms=objIsAboutTerms
				}};
				return response;
			}
			catch (Exception ex)
			{
				StackTrace stackTrace = new StackTrace();
				VALRIVEX.BO.ResponseExam response = new VALRIVEX.BO.ResponseExam();
				response.responseCode = "0";
				response.responseMessage = ex.Message;
				response.responseObject = null;
				return response;
			}
		}
		#endregion

		#region "Sent Notification For Winners List"
		public VALRIVEX.BO.ResponseExam SendQuizWinnerListNotification(VALRIVEX.BO.Exam objExam)
		{
			ResponseExam response = new ResponseExam();
			try
			{
				DataSet resulttable = new DataSet();
				DataTable dt = new DataTable();
				dt.Columns.Add("StudentId");
				dt.Columns.Add("SentNotification");
				dt.Columns.Add("NotificationResponse");
				dt.Columns.Add("Message");
				dt.Columns.Add("Title");

				// QuizNotification must not be null. Each item becomes one row of StudentId,
				// SentNotification, NotificationResponse, Message and Title, in the column order
				// of the @ResponseList table type.
				foreach (BusinessLayer.VALRIVEX.BO.QuizNotification obj in objExam.QuizNotification)
				{
					dt.Rows.Add(obj.StudentId, obj.SentNotification, obj.NotificationResponse, obj.Message, obj.Title);
				}
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				DataTable responseTable = new DataTable();

				// Notifications go out only when there is at least one row. With an empty list,
				// resulttable stays an empty DataSet, so reading its first table below throws. The
				// method then returns code "0" without calling the save procedure.
				if (dt.Rows.Count > 0)
				{
					CommonSMSFunction objSMS = new CommonSMSFunction();
					// Sending happens before the save, so if the save later fails, the
					// notifications have already gone out.
					resulttable = objSMS.SendQuizNotification(dt, "Parents App", objExam.PageUrl);
				}
				response.RecordCount = resulttable.Tables[0].Rows.Count;
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				objSpParameters.Add("@CreatedBy", DbType.Int32, objExam.CreatedBy, ParameterDirection.Input);
				objSpParameters.Add("@PageUrl", DbType.String, objExam.PageUrl, ParameterDirection.Input);
				objSpParameters.Add("@ExamId", DbType.String, objExam.ExamId, ParameterDirection.Input);
				// @ResponseList carries the table built from the request, not the table returned
				// by the sender.
				objSpParameters.AddSQL("@ResponseList", SqlDbType.Structured, dt, ParameterDirection.Input);
				objSpParameters.Add("@ipAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				ceObj.ExecuteDBQuery(CommandType.StoredProcedure, "[Quiz].[SaveNotificationsForQuiz]", objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				// For example, if the sender returns 5 rows and the procedure sets code 1 with
				// message M, the response message becomes "5 M". Any other code keeps the message
				// as it is.
				if (Rcode == "1")
				{
					response.responseMessage = response.RecordCount + " " + Rmessage;
				}
				else
				{
					response.responseMessage = Rmessage;
				}
				response.responseCode = Rcode;
			}
			catch (Exception ex)
			{
				// A failure keeps the same response object, so a RecordCount set before the
				// failure stays on the returned response.
				StackTrace stackTrace = new StackTrace();
				response.responseCode = "0";
				response.responseMessage = ex.Message;
			}

			// Reached both on success and after a caught failure, since the catch updates this
			// same object instead of returning.
			return response;
		}
		#endregion

		#region "Quiz Report Section"
		#region "List"
		private List<BusinessLayer.VALRIVEX.BO.QuizReportDashboard> ObjQuizReportDashboard { get; set; }
		private List<BusinessLayer.VALRIVEX.BO.QuizReportDateWise> ObjQuizReportDateWise { get; set; }
		private List<BusinessLayer.VALRIVEX.BO.QuizReportList> ObjQuizReportList { get; set; }
		private List<BusinessLayer.VALRIVEX.BO.QuizReportBranchWise> ObjQuizReportBranchWise { get; set; }
		#endregion

		#region "Quiz_ReportDashboard"
		/// <summary>
		/// Builds the quiz report dashboard for a date range from [Quiz].[sp_QuizReportDashboard].
		/// The first result table gives the totals: qualified, not qualified, participants,
		/// branches and schools. The second gives per-student report rows, and both lists go into
		/// one Exam in the response.
		/// </summary>
		public VALRIVEX.BO.ResponseExam Quiz_ReportDashboard(VALRIVEX.BO.Exam objExam)
		{
			ResponseExam response = new ResponseExam();
			try
			{
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet result = new DataSet();
				string[] strTables = { "QuizReportDashboard", "QuizReportDateWise", "QuizReportList" };
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				objSpParameters.Add("@Action", DbType.String, objExam.Action, ParameterDirection.Input);
				// FromDate and ToDate here must use slashes (dd/MM/yyyy), unlike the dd-MM-yyyy
				// format of most other date-range methods. A hyphenated date throws
				// FormatException, and the call returns code "0".
				DateTime fromDateFormated = DateTime.ParseExact(objExam.FromDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
				DateTime toDateFormated = DateTime.ParseExact(objExam.ToDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
				// The parsed dates are sent as yyyy-MM-dd text in parameters typed DbType.Date.
				objSpParameters.Add("@FromDate", DbType.Date, fromDateFormated.ToString("yyyy-MM-dd"), ParameterDirection.Input);
				objSpParameters.Add("@ToDate", DbType.Date, toDateFormated.ToString("yyyy-MM-dd"), ParameterDirection.Input);
				objSpParameters.Add("@StudentType", DbType.String, objExam.StudentType, ParameterDirection.Input);
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				ceObj.ExecuteDataSet(CommandType.StoredProcedure, "[Quiz].[sp_QuizReportDashboard]", result, strTables, objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				List<BusinessLayer.VALRIVEX.BO.QuizReportDashboard> ObjQuizReportDashboard = new List<BusinessLayer.VALRIVEX.BO.QuizReportDashboard>();
				List<BusinessLayer.VALRIVEX.BO.QuizReportDateWise> ObjQuizReportDateWise = new List<BusinessLayer.VALRIVEX.BO.QuizReportDateWise>();
				List<BusinessLayer.VALRIVEX.BO.QuizReportList> ObjQuizReportList = new List<BusinessLayer.VALRIVEX.BO.QuizReportList>();
				if (result != null)
				{
					// Tables[0] and Tables[1] are indexed directly, so the procedure must return
					// at least two result sets; with fewer, the indexer throws and the call
					// returns code "0".
					if (result.Tables[0].Rows.Count > 0)
					{
						foreach (DataRow row in result.Tables[0].Rows)
						{
							ObjQuizReportDashboard.Add(new BusinessLayer.VALRIVEX.BO.QuizReportDashboard()
							{
								TotalQualified = Convert.ToInt32(row["TotalQualified"] == DBNull.Value ? "0" : row["TotalQualified"]),
								NotQualified = Convert.ToInt32(row["NotQualified"] == DBNull.Value ? "0" : row["NotQualified"]),
								TotalParticipants = Convert.ToInt32(row["TotalParticipants"] == DBNull.Value ? "0" : row["TotalParticipants"]),
								TotalBranch = Convert.ToInt16(row["TotalBranch"] == DBNull.Value ? "0" : row["TotalBranch"]),
								TotalSchool = Convert.ToInt16(row["TotalSchool"] == DBNull.Value ? "0" : row["TotalSchool"]),
							});
						}
					}
					if (result.Tables[1].Rows.Count > 0)
					{
						foreach (DataRow row in result.Tables[1].Rows)
						{
							// The second table is mapped into QuizReportList. AutoId gets the same
							// NULL-to-0 guard as the totals. SchoolId, BranchMasterId, ModuleId,
							// StudentId, ExamId and IsQualified have no guard and throw on NULL.
							ObjQuizReportList.Add(new BusinessLayer.VALRIVEX.BO.QuizReportList()
							{
								SchoolId = Convert.ToInt32(row["SchoolId"]),
								BranchId = Convert.ToInt32(row["BranchMasterId"]),
								BranchName = Convert.ToString(row["BranchName"]),
								DisplayBranchName = Convert.ToString(row["DisplayBranchName"]),
								Session = Convert.ToString(row["Session"]),
								ModuleId = Convert.ToInt16(row["ModuleId"]),
								StudentId = Convert.ToInt32(row["StudentId"]),
								ExamId = Convert.ToInt32(row["ExamId"]),
								IsQualified = Convert.ToInt32(row["IsQualified"]),
								ExamName = Convert.ToString(row["ExamName"]),
								ExamStartDate = Convert.ToString(row["ExamStartDate"]),
								ExamEndDate = Convert.ToString(row["ExamEndDate"]),
								Position = Convert.ToString(row["Position"]),
								AutoId = Convert.ToInt32(row["AutoId"] == DBNull.Value ? "0" : row["AutoId"]),
								ResultDate = Convert.ToString(row["ResultDate"] ?? "Not Declared"),
								FatherName = Convert.ToString(row["FatherName"]),
								MotherName = Convert.ToString(row["MotherName"]),
								ClassName = Convert.ToString(row["ClassName"]),
								SectionName = Convert.ToString(row["SectionName"]),
								StudentName = Convert.ToString(row["StudentName"])
							});
						}
					}
				}

				// The Exam wrapper always holds both lists, each empty when its table had no rows.
				List<VALRIVEX.BO.Exam> exams = new List<VALRIVEX.BO.Exam>();
				exams.Add(new VALRIVEX.BO.Exam() { QuizReportDashboard = ObjQuizReportDashboard, QuizReportList = ObjQuizReportList });
				response.responseCode = Rcode;
				response.responseMessage = Rmessage;
				// RecordCount is the sum of the rows in the two tables; for example, 1 totals row
				// and 40 report rows give 41.
				response.RecordCount = result.Tables[0].Rows.Count + result.Tables[1].Rows.Count;
				response.responseObject = exams;
				return response;
			}
			catch (Exception ex)
			{
				StackTrace trace = new StackTrace();
				response = new VALRIVEX.BO.ResponseExam();
				response.responseCode = "0";
				response.responseMessage = ex.Message;
				response.responseObject = null;
				return response;
			}
		}
		#endregion

		#region "Quiz_ReportDateWise"
		/// <summary>
		/// Builds the date-wise or branch-wise quiz report from [Quiz].[sp_QuizReportDateWise]. The
		/// first table always fills the totals. Type decides whether the second table is read as
		/// per-date counts or per-branch counts, and only the matching list goes into the
		/// response's Exam.
		/// </summary>
		public VALRIVEX.BO.ResponseExam Quiz_ReportDateWise(VALRIVEX.BO.Exam objExam)
		{
			ResponseExam response = new ResponseExam();
			try
			{
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet result = new DataSet();
				string[] strTables = { "QuizReportDashboard", "QuizReportDateWise", "QuizReportList" };
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

				objSpParameters.Add("@Action", DbType.String, objExam.Action, ParameterDirection.Input);
				// Dates again use the dd/MM/yyyy form with slashes.
				DateTime fromDateFormated = DateTime.ParseExact(objExam.FromDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
				DateTime toDateFormated = DateTime.ParseExact(objExam.ToDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
				objSpParameters.Add("@FromDate", DbType.Date, fromDateFormated.ToString("yyyy-MM-dd"), ParameterDirection.Input);
				objSpParameters.Add("@ToDate", DbType.Date, toDateFormated.ToString("yyyy-MM-dd"), ParameterDirection.Input);
				// Type goes to the procedure and also decides below how its second table is read,
				// so the two must agree on the column set.
				objSpParameters.Add("@Type", DbType.String, objExam.Type, ParameterDirection.Input);
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				ceObj.ExecuteDataSet(CommandType.StoredProcedure, "[Quiz].[sp_QuizReportDateWise]", result, strTables, objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				List<BusinessLayer.VALRIVEX.BO.QuizReportDashboard> ObjQuizReportDashboard = new List<BusinessLayer.VALRIVEX.BO.QuizReportDashboard>();
				List<BusinessLayer.VALRIVEX.BO.QuizReportDateWise> ObjQuizReportDateWise = new List<BusinessLayer.VALRIVEX.BO.QuizReportDateWise>();
				List<BusinessLayer.VALRIVEX.BO.QuizReportBranchWise> ObjQuizReportBranchWise = new List<BusinessLayer.VALRIVEX.BO.QuizReportBranchWise>();
				if (result != null)
				{
					if (result.Tables[0].Rows.Count > 0)
					{
						foreach (DataRow row in result.Tables[0].Rows)
						{
							ObjQuizReportDashboard.Add(new BusinessLayer.VALRIVEX.BO.QuizReportDashboard()
							{
								TotalQualified = Convert.ToInt32(row["TotalQualified"] == DBNull.Value ? "0" : row["TotalQualified"]),
								NotQualified = Convert.ToInt32(row["NotQualified"] == DBNull.Value ? "0" : row["NotQualified"]),
								TotalParticipants = Convert.ToInt32(row["TotalParticipants"] == DBNull.Value ? "0" : row["TotalParticipants"]),
								TotalBranch = Convert.ToInt16(row["TotalBranch"] == DBNull.Value ? "0" : row["TotalBranch"]),
								TotalSchool = Convert.ToInt16(row["TotalSchool"] == DBNull.Value ? "0" : row["TotalSchool"]),
							});
						}
					}
					// ToLower throws on a null Type. Only "datewise", in any letter case, takes
					// this branch. Every other value, including a misspelling, is read with the
					// branch-wise layout, whose columns such as BranchMasterId and TotalStudents
					// must then exist.
					if (objExam.Type.ToLower() == "datewise")
					{
						if (result.Tables[1].Rows.Count > 0)
						{
							foreach (DataRow row in result.Tables[1].Rows)
							{
								ObjQuizReportDateWise.Add(new BusinessLayer.VALRIVEX.BO.QuizReportDateWise()
								{
									Date = Convert.ToString(row["Date"]),
									TotalQualified = Convert.ToInt32(row["TotalQualified"] == DBNull.Value ? "0" : row["TotalQualified"]),
									NotQualified = Convert.ToInt32(row["NotQualified"] == DBNull.Value ? "0" : row["NotQualified"]),
									TotalParticipants = Convert.ToInt32(row["TotalParticipants"] == DBNull.Value ? "0" : row["TotalParticipants"]),
									TotalBranch = Convert.ToInt16(row["TotalBranch"] == DBNull.Value ? "0" : row["TotalBranch"]),
									TotalSchool = Convert.ToInt16(row["TotalSchool"] == DBNull.Value ? "0" : row["TotalSchool"]),
								});
							}
						}
					}
					else
					{
						if (result.Tables[1].Rows.Count > 0)
						{
							foreach (DataRow row in result.Tables[1].Rows)
							{
								// Branch rows keep ParticipantsPercentage as text. The count
								// columns use the NULL-to-0 guard, but BranchMasterId does not.
								ObjQuizReportBranchWise.Add(new BusinessLayer.VALRIVEX.BO.QuizReportBranchWise()
								{
									Date = Convert.ToString(row["Date"]),
									BranchId = Convert.ToInt32(row["BranchMasterId"]),
									BranchName = Convert.ToString(row["BranchName"]),
									DisplayBranchName = Convert.ToString(row["DisplayBranchName"]),
									Session = Convert.ToString(row["Session"]),
									TotalQualified = Convert.ToInt32(row["TotalQualified"] == DBNull.Value ? "0" : row["TotalQualified"]),
									NotQualified = Convert.ToInt32(row["NotQualified"] == DBNull.Value ? "0" : row["NotQualified"]),
									TotalParticipants = Convert.ToInt32(row["TotalParticipants"] == DBNull.Value ? "0" : row["TotalParticipants"]),
									ParticipantsPercentage = Convert.ToString(row["ParticipantsPercentage"]),
									TotalStudents = Convert.ToInt32(row["TotalStudents"] == DBNull.Value ? "0" : row["TotalStudents"])
								});
							}
						}
					}
				}

				List<VALRIVEX.BO.Exam> exams = new List<VALRIVEX.BO.Exam>();
				// The same Type test picks which second list goes into the response, so a response
				// holds either QuizReportDateWise or QuizReportBranchWise, never both.
				if (objExam.Type.ToLower() == "datewise")
				{
					exams.Add(new VALRIVEX.BO.Exam() { QuizReportDashboard = ObjQuizReportDashboard, QuizReportDateWise = ObjQuizReportDateWise });
				}
				else
				{
					exams.Add(new VALRIVEX.BO.Exam() { QuizReportDashboard = ObjQuizReportDashboard, QuizReportBranchWise = ObjQuizReportBranchWise });
				}
				response.responseCode = Rcode;
				response.responseMessage = Rmessage;
				// RecordCount adds the row counts of the first two tables, both of which must
				// exist.
				response.RecordCount = result.Tables[0].Rows.Count + result.Tables[1].Rows.Count;
				response.responseObject = exams;
				return response;
			}
			catch (Exception ex)
			{
				StackTrace trace = new StackTrace();
				response = new VALRIVEX.BO.ResponseExam();
				response.responseCode = "0";
				response.responseMessage = ex.Message;
				response.responseObject = null;
				return response;
			}
		}
		#endregion

		#region "Refer Winners Dashboard"
		private BusinessLayer.VALRIVEX.BO.QuizWinnerDashboard _quizWinnerDashboard { get; set; }
		private List<BusinessLayer.VALRIVEX.BO.QuizWinnerSchoolWise> _quizWinnerSchoolWises { get; set; }
		#endregion

		#region "Refer_WinnersDashboard"
		/// <summary>
		/// Builds the refer winners dashboard from [Refer].[ReferWinnersDashboard]: period totals
		/// from the first table and per-branch winner counts from the second. Both are returned as
		/// one QuizWinners item in a ResponseClass.
		/// </summary>
		public BusinessLayer.CommonClass.ResponseClass<BusinessLayer.VALRIVEX.BO.QuizWinners> Refer_WinnersDashboard(BusinessLayer.VALRIVEX.BO.Exam objExam)
		{
			BusinessLayer.CommonClass.ResponseClass<BusinessLayer.VALRIVEX.BO.QuizWinners> response = new BusinessLayer.CommonClass.ResponseClass<BusinessLayer.VALRIVEX.BO.QuizWinners>();
			try
			{
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet result = new DataSet();
				string[] strTables = { "ReferWinnerDashboard", "ReferWinnersSchoolWise", "ReferReportList" };
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				objSpParameters.Add("@Action", DbType.String, objExam.Action, ParameterDirection.Input);
				// Dates must be dd-MM-yyyy here and are sent as yyyy-MM-dd.
				DateTime fromDateFormated = DateTime.ParseExact(objExam.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
				DateTime toDateFormated = DateTime.ParseExact(objExam.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
				objSpParameters.Add("@FromDate", DbType.Date, fromDateFormated.ToString("yyyy-MM-dd"), ParameterDirection.Input);
				objSpParameters.Add("@ToDate", DbType.Date, toDateFormated.ToString("yyyy-MM-dd"), ParameterDirection.Input);
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				ceObj.ExecuteDataSet(CommandType.StoredProcedure, "[Refer].[ReferWinnersDashboard]", result, strTables, objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				List<BusinessLayer.VALRIVEX.BO.QuizWinnerSchoolWise> _quizWinnerSchoolWises = new List<BusinessLayer.VALRIVEX.BO.QuizWinnerSchoolWise>();
				BusinessLayer.VALRIVEX.BO.QuizWinnerDashboard _quizWinnerDashboard = null;
				if (result != null)
				{
					_quizWinnerDashboard = null;
					// A dashboard object is created whenever result is not null, so callers get
					// one with zero totals when the first table is empty.
					_quizWinnerDashboard = new BusinessLayer.VALRIVEX.BO.QuizWinnerDashboard();
					if (result.Tables[0].Rows.Count > 0)
					{
						// Each row overwrites the same five fields, so with several rows the last
						// row's values are returned. The Quarterly, Half-yearly and Annual columns
						// go into the Quaterly, HalfYearly and Yearly properties.
						foreach (DataRow row in result.Tables[0].Rows)
						{
							_quizWinnerDashboard.Weekly = Convert.ToInt32(row["Weekly"] == DBNull.Value ? "0" : row["Weekly"]);
							_quizWinnerDashboard.Monthly = Convert.ToInt32(row["Monthly"] == DBNull.Value ? "0" : row["Monthly"]);
							_quizWinnerDashboard.Quaterly = Convert.ToInt32(row["Quarterly"] == DBNull.Value ? "0" : row["Quarterly"]);
							_quizWinnerDashboard.HalfYearly = Convert.ToInt32(row["Half-yearly"] == DBNull.Value ? "0" : row["Half-yearly"]);
							_quizWinnerDashboard.Yearly = Convert.ToInt32(row["Annual"] == DBNull.Value ? "0" : row["Annual"]);
						}
					}

					if (result.Tables[1].Rows.Count > 0)
					{
						foreach (DataRow row in result.Tables[1].Rows)
						{
							// Per-branch rows read the column "Total Winner", with a space, into
							// TotalWinner. None of these integer columns has a NULL guard.
							_quizWinnerSchoolWises.Add(new BusinessLayer.VALRIVEX.BO.QuizWinnerSchoolWise()
							{
								BranchId = Convert.ToInt32(row["BranchId"]),
								BranchName = Convert.ToString(row["BranchName"]),
								TotalWinner = Convert.ToInt32(row["Total Winner"]),
								PrizeDistributed = Convert.ToInt32(row["PrizeDistributed"])
							});
						}
					}
				}
				// QuizWinners always holds exactly one item, even when both tables are empty.
				List<QuizWinners> QuizWinners = new List<QuizWinners>();
				QuizWinners.Add(new QuizWinners() { QuizWinnerDashboard = _quizWinnerDashboard, QuizWinnerSchoolWise = _quizWinnerSchoolWises });
				response.responseCode = Rcode;
				response.responseMessage = Rmessage;
				// recordCount sums the rows of both tables, so both tables must exist.
				response.recordCount = result.Tables[0].Rows.Count + result.Tables[1].Rows.Count;
				response.responseObject = QuizWinners;
				return response;
			}
			catch (Exception ex)
			{
				StackTrace trace = new StackTrace();
				response = new BusinessLayer.CommonClass.ResponseClass<QuizWinners>();
				response.responseCode = "0";
				response.responseMessage = ex.Message;
				response.responseObject = null;
				return response;
			}
		}
		#endregion

		#region "Refer_WinnerSchoolWise"
		/// <summary>
		/// Lists the refer winners of one branch within a date range from
		/// [Refer].[GetWinnerBySchoolBetweenDate]. Each winner comes with class, section, image,
		/// exam, exam type, position and prize details, wrapped in one QuizWinners item.
		/// </summary>
		public BusinessLayer.CommonClass.ResponseClass<BusinessLayer.VALRIVEX.BO.QuizWinners> Refer_WinnerSchoolWise(BusinessLayer.VALRIVEX.BO.Exam objExam)
		{
			BusinessLayer.CommonClass.ResponseClass<BusinessLayer.VALRIVEX.BO.QuizWinners> response = new BusinessLayer.CommonClass.ResponseClass<BusinessLayer.VALRIVEX.BO.QuizWinners>();
			try
			{
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet ds = new DataSet();
				string[] strTables = { "Refer Winners List Branchwise" };
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				objSpParameters.Add("@Action", DbType.String, objExam.Action, ParameterDirection.Input);
				objSpParameters.Add("@BranchId", DbType.Int32, objExam.BranchId, ParameterDirection.Input);
				DateTime fromDateFormated = DateTime.ParseExact(objExam.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
				DateTime toDateFormated = DateTime.ParseExact(objExam.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
				objSpParameters.Add("@FromDate", DbType.Date, fromDateFormated.ToString("yyyy-MM-dd"), ParameterDirection.Input);
				objSpParameters.Add("@ToDate", DbType.Date, toDateFormated.ToString("yyyy-MM-dd"), ParameterDirection.Input);
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				ceObj.ExecuteDataSet(CommandType.StoredProcedure, "[Refer].[GetWinnerBySchoolBetweenDate]", ds, strTables, objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				List<BusinessLayer.VALRIVEX.BO.QuizWinnerStudents> _quizWinnerStudents = new List<BusinessLayer.VALRIVEX.BO.QuizWinnerStudents>();
				// ds.Tables[0] is indexed without a table-count check, so a result with no table
				// throws and returns code "0". An empty table just gives an empty list.
				if (ds != null && ds.Tables[0].Rows.Count > 0)
				{
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						_quizWinnerStudents.Add(new BusinessLayer.VALRIVEX.BO.QuizWinnerStudents()
						{
							StudentName = Convert.ToString(row["StudentName"]),
							Class = Convert.ToString(row["Class"]),
							Section = Convert.ToString(row["Section"]),
							StdImage = Convert.ToString(row["StdImage"]),
							ExamName = Convert.ToString(row["ExamName"]),
							ExamDate = Convert.ToString(row["ExamDate"]),
							ExamType = Convert.ToString(row["ExamType"]),
							Position = Convert.ToString(row["Position"]),
							PrizeName = Convert.ToString(row["PrizeName"]),
							PrizePhoto = Convert.ToString(row["PrizePhoto"]),
						});
					}
				}
				List<QuizWinners> QuizWinners = new List<QuizWinners>();
				QuizWinners.Add(new QuizWinners() { QuizWinnerStudents = _quizWinnerStudents });
				response.responseCode = Rcode;
				response.responseMessage = Rmessage;
				response.recordCount = ds.Tables[0].Rows.Count;
				response.responseObject = QuizWinners;
				return response;
			}
			catch (Exception ex)
			{
				StackTrace trace = new StackTrace();
				response = new BusinessLayer.CommonClass.ResponseClass<BusinessLayer.VALRIVEX.BO.QuizWinners>();
				response.responseCode = "0";
				response.responseMessage = ex.Message;
				response.responseObject = null;
				return response;
			}
		}
		#endregion
		#region "Quiz_WinnersBetweenDateByExamType"
		/// <summary>
		/// Lists refer winners filtered by exam type between two dates.
		/// </summary>
		public BusinessLayer.CommonClass.ResponseClass<BusinessLayer.VALRIVEX.BO.QuizWinnerStudents> Refer_WinnersBetweenDateByExamType(BusinessLayer.VALRIVEX.BO.Exam objExam)
		{
			// Sends Action, the exam type from objExam.Type, and the dd-MM-yyyy date range
			// converted to yyyy-MM-dd. The response's list is the flat QuizWinnerStudents list
			// itself, not wrapped in a QuizWinners item, and each student also carries BranchName.
			BusinessLayer.CommonClass.ResponseClass<BusinessLayer.VALRIVEX.BO.QuizWinnerStudents> response = new BusinessLayer.CommonClass.ResponseClass<BusinessLayer.VALRIVEX.BO.QuizWinnerStudents>();
			try
			{
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet ds = new DataSet();
				string[] strTables = { "Refer Winners List Branchwise" };
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				objSpParameters.Add("@Action", DbType.String, objExam.Action, ParameterDirection.Input);
				objSpParameters.Add("@ExamType", DbType.String, objExam.Type, ParameterDirection.Input);
				DateTime fromDateFormated = DateTime.ParseExact(objExam.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
				DateTime toDateFormated = DateTime.ParseExact(objExam.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
				objSpParameters.Add("@FromDate", DbType.Date, fromDateFormated.ToString("yyyy-MM-dd"), ParameterDirection.Input);
				objSpParameters.Add("@ToDate", DbType.Date, toDateFormated.ToString("yyyy-MM-dd"), ParameterDirection.Input);
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				ceObj.ExecuteDataSet(CommandType.StoredProcedure, "[Refer].[GetReferWinnersBetweenDateByExamType]", ds, strTables, objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				List<BusinessLayer.VALRIVEX.BO.QuizWinnerStudents> _quizWinnerStudents = new List<BusinessLayer.VALRIVEX.BO.QuizWinnerStudents>();
				if (ds != null && ds.Tables[0].Rows.Count > 0)
				{
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						_quizWinnerStudents.Add(new BusinessLayer.VALRIVEX.BO.QuizWinnerStudents()
						{
							StudentName = Convert.ToString(row["StudentName"]),
							Class = Convert.ToString(row["Class"]),
							Section = Convert.ToString(row["Section"]),
							StdImage = Convert.ToString(row["StdImage"]),
							ExamName = Convert.ToString(row["ExamName"]),
							ExamDate = Convert.ToString(row["ExamDate"]),
							ExamType = Convert.ToString(row["ExamType"]),
							Position = Convert.ToString(row["Position"]),
							PrizeName = Convert.ToString(row["PrizeName"]),
							PrizePhoto = Convert.ToString(row["PrizePhoto"]),
							BranchName = Convert.ToString(row["BranchName"]),
						});
					}
				}
				response.responseCode = Rcode;
				response.responseMessage = Rmessage;
				// recordCount is the row count of the first table and is read outside the guard
				// above.
				response.recordCount = ds.Tables[0].Rows.Count;
				response.responseObject = _quizWinnerStudents;
				return response;
			}
			catch (Exception ex)
			{
				StackTrace trace = new StackTrace();
				response = new BusinessLayer.CommonClass.ResponseClass<BusinessLayer.VALRIVEX.BO.QuizWinnerStudents>();
				response.responseCode = "0";
				response.responseMessage = ex.Message;
				response.responseObject = null;
				return response;
			}
		}
		#endregion
		#endregion

		#region "Quiz Winner Dashboard"

		#region "Quiz_WinnersDashboard"
		/// <summary>
		/// Quiz counterpart of Refer_WinnersDashboard, reading [Quiz].[QuizWinnersDashboard]. The
		/// totals columns carry a " Quiz" suffix and include a daily count, which the refer
		/// dashboard does not read.
		/// </summary>
		public BusinessLayer.CommonClass.ResponseClass<BusinessLayer.VALRIVEX.BO.QuizWinners> Quiz_WinnersDashboard(BusinessLayer.VALRIVEX.BO.Exam objExam)
		{
			BusinessLayer.CommonClass.ResponseClass<BusinessLayer.VALRIVEX.BO.QuizWinners> response = new BusinessLayer.CommonClass.ResponseClass<BusinessLayer.VALRIVEX.BO.QuizWinners>();
			try
			{
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet result = new DataSet();
				string[] strTables = { "QuizWinnerDashboard", "QuizWinnersSchoolWise", "QuizReportList" };
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				objSpParameters.Add("@Action", DbType.String, objExam.Action, ParameterDirection.Input);
				DateTime fromDateFormated = DateTime.ParseExact(objExam.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
				DateTime toDateFormated = DateTime.ParseExact(objExam.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
				objSpParameters.Add("@FromDate", DbType.Date, fromDateFormated.ToString("yyyy-MM-dd"), ParameterDirection.Input);
				objSpParameters.Add("@ToDate", DbType.Date, toDateFormated.ToString("yyyy-MM-dd"), ParameterDirection.Input);
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				ceObj.ExecuteDataSet(CommandType.StoredProcedure, "[Quiz].[QuizWinnersDashboard]", result, strTables, objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				List<BusinessLayer.VALRIVEX.BO.QuizWinnerSchoolWise> _quizWinnerSchoolWises = new List<BusinessLayer.VALRIVEX.BO.QuizWinnerSchoolWise>();
				BusinessLayer.VALRIVEX.BO.QuizWinnerDashboard _quizWinnerDashboard = null;
				if (result != null)
				{
					_quizWinnerDashboard = null;
					_quizWinnerDashboard = new BusinessLayer.VALRIVEX.BO.QuizWinnerDashboard();
					if (result.Tables[0].Rows.Count > 0)
					{
						// As in Refer_WinnersDashboard, every row overwrites the same fields, so
						// the last row wins; NULL columns become 0.
						foreach (DataRow row in result.Tables[0].Rows)
						{
							_quizWinnerDashboard.Daily = Convert.ToInt32(row["Daily Quiz"] == DBNull.Value ? "0" : row["Daily Quiz"]);
							_quizWinnerDashboard.Weekly = Convert.ToInt32(row["Weekly Quiz"] == DBNull.Value ? "0" : row["Weekly Quiz"]);
							_quizWinnerDashboard.Monthly = Convert.ToInt32(row["Monthly Quiz"] == DBNull.Value ? "0" : row["Monthly Quiz"]);
							_quizWinnerDashboard.Quaterly = Convert.ToInt32(row["Quarterly Quiz"] == DBNull.Value ? "0" : row["Quarterly Quiz"]);
							_quizWinnerDashboard.HalfYearly = Convert.ToInt32(row["Half-yearly Quiz"] == DBNull.Value ? "0" : row["Half-yearly Quiz"]);
							_quizWinnerDashboard.Yearly = Convert.ToInt32(row["Annual Quiz"] == DBNull.Value ? "0" : row["Annual Quiz"]);
						}
					}

					if (result.Tables[1].Rows.Count > 0)
					{
						foreach (DataRow row in result.Tables[1].Rows)
						{
							_quizWinnerSchoolWises.Add(new BusinessLayer.VALRIVEX.BO.QuizWinnerSchoolWise()
							{
								BranchId = Convert.ToInt32(row["BranchId"]),
								BranchName = Convert.ToString(row["BranchName"]),
								TotalWinner = Convert.ToInt32(row["Total Winner"]),
								PrizeDistributed = Convert.ToInt32(row["PrizeDistributed"])
							});
						}
					}
				}
				List<QuizWinners> QuizWinners = new List<QuizWinners>();
				QuizWinners.Add(new QuizWinners() { QuizWinnerDashboard = _quizWinnerDashboard, QuizWinnerSchoolWise = _quizWinnerSchoolWises });
				response.responseCode = Rcode;
				response.responseMessage = Rmessage;
				response.recordCount = result.Tables[0].Rows.Count + result.Tables[1].Rows.Count;
				response.responseObject = QuizWinners;
				return response;
			}
			catch (Exception ex)
			{
				StackTrace trace = new StackTrace();
				response = new BusinessLayer.CommonClass.ResponseClass<BusinessLayer.VALRIVEX.BO.QuizWinners>();
				response.responseCode = "0";
				response.responseMessage = ex.Message;
				response.responseObject = null;
				return response;
			}
		}
		#endregion

		#region "Quiz_WinnerSchoolWise"
		private List<BusinessLayer.VALRIVEX.BO.QuizWinnerStudents> _quizWinnerStudents { get; set; }
		/// <summary>
		/// Quiz counterpart of Refer_WinnerSchoolWise: lists the winners of one branch in a date
		/// range from Quiz.GetWinnerBySchoolBetwwenDate, without the ExamType column.
		/// </summary>
		public BusinessLayer.CommonClass.ResponseClass<BusinessLayer.VALRIVEX.BO.QuizWinners> Quiz_WinnerSchoolWise(BusinessLayer.VALRIVEX.BO.Exam objExam)
		{
			BusinessLayer.CommonClass.ResponseClass<BusinessLayer.VALRIVEX.BO.QuizWinners> response = new BusinessLayer.CommonClass.ResponseClass<BusinessLayer.VALRIVEX.BO.QuizWinners>();
			try
			{
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet ds = new DataSet();
				string[] strTables = { "Quiz Winners List Branchwise" };
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				objSpParameters.Add("@Action", DbType.String, objExam.Action, ParameterDirection.Input);
				objSpParameters.Add("@BranchId", DbType.Int32, objExam.BranchId, ParameterDirection.Input);
				DateTime fromDateFormated = DateTime.ParseExact(objExam.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
				DateTime toDateFormated = DateTime.ParseExact(objExam.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
				objSpParameters.Add("@FromDate", DbType.Date, fromDateFormated.ToString("yyyy-MM-dd"), ParameterDirection.Input);
				objSpParameters.Add("@ToDate", DbType.Date, toDateFormated.ToString("yyyy-MM-dd"), ParameterDirection.Input);
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				ceObj.ExecuteDataSet(CommandType.StoredProcedure, "Quiz.GetWinnerBySchoolBetwwenDate", ds, strTables, objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				List<BusinessLayer.VALRIVEX.BO.QuizWinnerStudents> _quizWinnerStudents = new List<BusinessLayer.VALRIVEX.BO.QuizWinnerStudents>();
				// An empty first table gives an empty student list; a missing table throws into
				// the catch.
				if (ds != null && ds.Tables[0].Rows.Count > 0)
				{
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						_quizWinnerStudents.Add(new BusinessLayer.VALRIVEX.BO.QuizWinnerStudents()
						{
							StudentName = Convert.ToString(row["StudentName"]),
							Class = Convert.ToString(row["Class"]),
							Section = Convert.ToString(row["Section"]),
							StdImage = Convert.ToString(row["StdImage"]),
							ExamName = Convert.ToString(row["ExamName"]),
							ExamDate = Convert.ToString(row["ExamDate"]),
							Position = Convert.ToString(row["Position"]),
							PrizeName = Convert.ToString(row["PrizeName"]),
							PrizePhoto = Convert.ToString(row["PrizePhoto"]),
						});
					}
				}
				List<QuizWinners> QuizWinners = new List<QuizWinners>();
				QuizWinners.Add(new QuizWinners() { QuizWinnerStudents = _quizWinnerStudents });
				response.responseCode = Rcode;
				response.responseMessage = Rmessage;
				response.recordCount = ds.Tables[0].Rows.Count;
				response.responseObject = QuizWinners;
				return response;
			}
			catch (Exception ex)
			{
				StackTrace trace = new StackTrace();
				response = new BusinessLayer.CommonClass.ResponseClass<BusinessLayer.VALRIVEX.BO.QuizWinners>();
				response.responseCode = "0";
				response.responseMessage = ex.Message;
				response.responseObject = null;
				return response;
			}
		}
		#endregion
		#endregion

		#region "List"
		private List<BusinessLayer.VALRIVEX.BO.ExamListForResult> _examList { get; set; }
		#endregion
		#region "Quiz_GetAllQuizExceptDaily"
		/// <summary>
		/// Lists quiz exams from Quiz.GetAllQuizExceptDaily, passing only Action. Each row gives
		/// the exam id and name, with the start and end dates copied as text into FromDate and
		/// ToDate.
		/// </summary>
		public BusinessLayer.CommonClass.ResponseClass<BusinessLayer.VALRIVEX.BO.ExamListForResult> Quiz_GetAllQuizExceptDaily(BusinessLayer.VALRIVEX.BO.Exam objExam)
		{
			BusinessLayer.CommonClass.ResponseClass<BusinessLayer.VALRIVEX.BO.ExamListForResult> response = new BusinessLayer.CommonClass.ResponseClass<BusinessLayer.VALRIVEX.BO.ExamListForResult>();
			try
			{
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet ds = new DataSet();
				string[] strTables = { "Quiz Winners List Branchwise" };
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				objSpParameters.Add("@Action", DbType.String, objExam.Action, ParameterDirection.Input);
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				ceObj.ExecuteDataSet(CommandType.StoredProcedure, "Quiz.GetAllQuizExceptDaily", ds, strTables, objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				List<BusinessLayer.VALRIVEX.BO.ExamListForResult> _examList = new List<BusinessLayer.VALRIVEX.BO.ExamListForResult>();
				if (ds != null && ds.Tables[0].Rows.Count > 0)
				{
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						_examList.Add(new BusinessLayer.VALRIVEX.BO.ExamListForResult()
						{
							ExamName = Convert.ToString(row["ExamName"]),
							FromDate = Convert.ToString(row["ExamStartDate"]),
							ToDate = Convert.ToString(row["ExamEndDate"]),
							ExamId = Convert.ToInt32(row["ExamId"]),
						});
					}
				}
				response.responseCode = Rcode;
				response.responseMessage = Rmessage;
				response.recordCount = ds.Tables[0].Rows.Count;
				response.responseObject = _examList;
				return response;
			}
			catch (Exception ex)
			{
				StackTrace trace = new StackTrace();
				response = new BusinessLayer.CommonClass.ResponseClass<BusinessLayer.VALRIVEX.BO.ExamListForResult>();
				response.responseCode = "0";
				response.responseMessage = ex.Message;
				response.responseObject = null;
				return response;
			}
		}
		#endregion

		#region "List"
		private List<BusinessLayer.VALRIVEX.BO.QuizStudentsList> _quizStudentsLists { get; set; }
		#endregion
		#region "GetTotalParticipantsInQuiz"
		public BusinessLayer.CommonClass.ResponseClass<BusinessLayer.VALRIVEX.BO.QuizStudents> Quiz_GetTotalParticipantsOfQuiz(BusinessLayer.VALRIVEX.BO.Exam objExam)
		{
			BusinessLayer.CommonClass.ResponseClass<BusinessLayer.VALRIVEX.BO.QuizStudents> response = new BusinessLayer.CommonClass.ResponseClass<BusinessLayer.VALRIVEX.BO.QuizStudents>();
			try
			{
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet ds = new DataSet();
				string[] strTables = { "Quiz Winners List Branchwise" };
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				objSpParameters.Add("@Action", DbType.String, objExam.Action, ParameterDirection.Input);
				objSpParameters.Add("@ExamId", DbType.Int32, objExam.ExamId, ParameterDirection.Input);
				DateTime fromDateFormated = DateTime.ParseExact(objExam.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
				DateTime toDateFormated = DateTime.ParseExact(objExam.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
				objSpParameters.Add("@FromDate", DbType.Date, fromDateFormated.ToString("yyyy-MM-dd"), ParameterDirection.Input);
				objSpParameters.Add("@ToDate", DbType.Date, toDateFormated.ToString("yyyy-MM-dd"), ParameterDirection.Input);
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				// This extra output is read after the call as a 16-bit value and widened to int; a
				// DBNull value throws and ends in code "0".
				objSpParameters.Add("@IsResultDeclared", DbType.Int16, 0, ParameterDirection.Output);
				ceObj.ExecuteDataSet(CommandType.StoredProcedure, "Quiz.GetTotalParticipantsOfQuiz_v2", ds, strTables, objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				int IsResultDeclare = Convert.ToInt16(objSpParameters.GetOutputParamValue("@IsResultDeclared"));
				List<BusinessLayer.VALRIVEX.BO.QuizStudentsList> _quizStudentsLists = new List<BusinessLayer.VALRIVEX.BO.QuizStudentsList>();
				if (ds != null && ds.Tables[0].Rows.Count > 0)
				{
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						// Every integer column, including TotalParticipation, Siblings and the
						// three flags, must be non-NULL.
						_quizStudentsLists.Add(new BusinessLayer.VALRIVEX.BO.QuizStudentsList()
						{
							School = Convert.ToString(row["School"]),
							StudentId = Convert.ToInt32(row["StudentId"]),
							StudentName = Convert.ToString(row["StudentName"]),
							Class = Convert.ToString(row["Class"]),
							Section = Convert.ToString(row["Section"]),
							TotalParticipation = Convert.ToInt32(row["TotalParticipation"]),
							Siblings = Convert.ToInt32(row["Siblings"]),
							FatherName = Convert.ToString(row["FatherName"]),
							FatherJob = Convert.ToString(row["FatherJob"]),
							MotherName = Convert.ToString(row["MotherName"]),
							MotherJob = Convert.ToString(row["MotherJob"]),
							IsTodayAttempted = Convert.ToInt32(row["IsTodayAttempted"]),
							IsYesterdayAttempted = Convert.ToInt32(row["IsYesterdayAttempted"]),
							IsWinner= Convert.ToInt32(row["IsWinner"])
						});
					}
				}
				// IsResultDeclare sits beside the list, so it reaches callers even when no
				// participant rows came back.
				List<QuizStudents> quizList = new List<QuizStudents>();
				quizList.Add(new QuizStudents() { QuizStudentsList = _quizStudentsLists, IsResultDeclare = IsResultDeclare });
				response.responseCode = Rcode;
				response.responseMessage = Rmessage;
				response.recordCount = ds.Tables[0].Rows.Count;
				response.responseObject = quizList;
				return response;
			}
			catch (Exception ex)
			{
				StackTrace trace = new StackTrace();
				response = new BusinessLayer.CommonClass.ResponseClass<BusinessLayer.VALRIVEX.BO.QuizStudents>();
				response.responseCode = "0";
				response.responseMessage = ex.Message;
				response.responseObject = null;
				return response;
			}
		}
		#endregion
		#region "Quiz_WinnersBetweenDateByExamType"
		/// <summary>
		/// Quiz counterpart of Refer_WinnersBetweenDateByExamType: same inputs and the same flat
		/// student list, read from Quiz.GetQuizWinnersBetweenDateByExamType and without the
		/// ExamType column. The response is built with the ResponseClass constructor that takes
		/// message, code, count and list in that order.
		/// </summary>
		public BusinessLayer.CommonClass.ResponseClass<BusinessLayer.VALRIVEX.BO.QuizWinnerStudents> Quiz_WinnersBetweenDateByExamType(BusinessLayer.VALRIVEX.BO.Exam objExam)
		{
			try
			{
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet ds = new DataSet();
				string[] strTables = { "Quiz Winners List Branchwise" };
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				objSpParameters.Add("@Action", DbType.String, objExam.Action, ParameterDirection.Input);
				objSpParameters.Add("@ExamType", DbType.String, objExam.Type, ParameterDirection.Input);
				DateTime fromDateFormated = DateTime.ParseExact(objExam.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
				DateTime toDateFormated = DateTime.ParseExact(objExam.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
				objSpParameters.Add("@FromDate", DbType.Date, fromDateFormated.ToString("yyyy-MM-dd"), ParameterDirection.Input);
				objSpParameters.Add("@ToDate", DbType.Date, toDateFormated.ToString("yyyy-MM-dd"), ParameterDirection.Input);
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				ceObj.ExecuteDataSet(CommandType.StoredProcedure, "Quiz.GetQuizWinnersBetweenDateByExamType", ds, strTables, objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				List<BusinessLayer.VALRIVEX.BO.QuizWinnerStudents> _quizWinnerStudents = new List<BusinessLayer.VALRIVEX.BO.QuizWinnerStudents>();
				if (ds != null && ds.Tables[0].Rows.Count > 0)
				{
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						_quizWinnerStudents.Add(new BusinessLayer.VALRIVEX.BO.QuizWinnerStudents()
						{
							StudentName = Convert.ToString(row["StudentName"]),
							Class = Convert.ToString(row["Class"]),
							Section = Convert.ToString(row["Section"]),
							StdImage = Convert.ToString(row["StdImage"]),
							ExamName = Convert.ToString(row["ExamName"]),
							ExamDate = Convert.ToString(row["ExamDate"]),
							Position = Convert.ToString(row["Position"]),
							PrizeName = Convert.ToString(row["PrizeName"]),
							PrizePhoto = Convert.ToString(row["PrizePhoto"]),
							BranchName = Convert.ToString(row["BranchName"]),
						});
					}
				}
				// The count argument reads ds.Tables[0], so a result with no table throws and
				// reaches the catch.
				return new BusinessLayer.CommonClass.ResponseClass<BusinessLayer.VALRIVEX.BO.QuizWinnerStudents>(Rmessage, Rcode, ds.Tables[0].Rows.Count, _quizWinnerStudents);
			}
			catch (Exception ex)
			{
				StackTrace trace = new StackTrace();
				// The failure response uses the same constructor with code "0", count 0 and a null
				// list.
				return new BusinessLayer.CommonClass.ResponseClass<BusinessLayer.VALRIVEX.BO.QuizWinnerStudents>(ex.Message, "0", 0, null);
			}
		}
		#endregion
		#region "Quiz_forexcel_getquizWinnerList"
		/// <summary>
		/// Returns the winner rows for a date range from Quiz.forexcel_getquizWinnerList as one
		/// JSON string in DynamicTable. Whatever columns the procedure returns reach the caller
		/// without a fixed mapping.
		/// </summary>
		public BusinessLayer.CommonClass.ResponseClass<BusinessLayer.VALRIVEX.BO.Exam> Quiz_forexcel_getquizWinnerList(BusinessLayer.VALRIVEX.BO.Exam objExam)
		{
			string jsonstring = "";
			BusinessLayer.CommonClass.ResponseClass<BusinessLayer.VALRIVEX.BO.Exam> response = new BusinessLayer.CommonClass.ResponseClass<BusinessLayer.VALRIVEX.BO.Exam>();
			try
			{
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet ds = new DataSet();
				string[] strTables = { "Quiz Winners List Branchwise" };
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				objSpParameters.Add("@Action", DbType.String, objExam.Action, ParameterDirection.Input);
				DateTime fromDateFormated = DateTime.ParseExact(objExam.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
				DateTime toDateFormated = DateTime.ParseExact(objExam.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
				objSpParameters.Add("@FromDate", DbType.Date, fromDateFormated.ToString("yyyy-MM-dd"), ParameterDirection.Input);
				objSpParameters.Add("@ToDate", DbType.Date, toDateFormated.ToString("yyyy-MM-dd"), ParameterDirection.Input);
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				ceObj.ExecuteDataSet(CommandType.StoredProcedure, "Quiz.forexcel_getquizWinnerList", ds, strTables, objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				if (ds != null && ds.Tables[0].Rows.Count > 0)
				{
					// Json.NET serializes a DataTable as an array with one object per row, keyed
					// by column name. With no rows, DynamicTable stays an empty string rather than
					// an empty JSON array.
					jsonstring = JsonConvert.SerializeObject(ds.Tables[0]);
				}
				// responseObject always holds one Exam whose DynamicTable is the JSON text.
				List<VALRIVEX.BO.Exam> exam = new List<VALRIVEX.BO.Exam>();
				exam.Add(new VALRIVEX.BO.Exam() { DynamicTable = jsonstring });
				response.responseCode = Rcode;
				response.responseMessage = Rmessage;
				response.recordCount = ds.Tables[0].Rows.Count;
				response.responseObject = exam;
				return response;
			}
			catch (Exception ex)
			{
				StackTrace trace = new StackTrace();
				response = new BusinessLayer.CommonClass.ResponseClass<BusinessLayer.VALRIVEX.BO.Exam>();
				response.responseCode = "0";
				response.responseMessage = ex.Message;
				response.responseObject = null;
				return response;
			}
		}
		#endregion

		#region "Quiz getTotalParticationListofAlltime"
		public BusinessLayer.CommonClass.ResponseClass<BusinessLayer.VALRIVEX.BO.Exam> Quiz_getTotalParticationListofAlltime(BusinessLayer.VALRIVEX.BO.Exam objExam)
		{
			string jsonstring = "";
			try
			{
				Hashtable hshtbl = new Hashtable();
				CommandExecutor ceObj = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
				DataSet ds = new DataSet();
				string[] strTables = { "Quiz Winners List Branchwise" };
				SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
				objSpParameters.Add("@searchvalue", DbType.String, objExam.Action, ParameterDirection.Input);
				objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				ceObj.ExecuteDataSet(CommandType.StoredProcedure, "[Quiz].[GetTotalParticipantsOfQuizAllTimeForSuperadmin]", ds, strTables, objSpParameters);
				string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
				string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
				if (ds != null && ds.Tables[0].Rows.Count > 0)
				{
					// Same serialization as the export method above: one JSON object per row, or
					// an empty string when there are no rows.
					jsonstring = JsonConvert.SerializeObject(ds.Tables[0]);
				}
				List<VALRIVEX.BO.Exam> exam = new List<VALRIVEX.BO.Exam>();
				exam.Add(new VALRIVEX.BO.Exam() { DynamicTable = jsonstring });
				// The count argument is the raw row count of the first table, which must exist for
				// this line to succeed.
				return new BusinessLayer.CommonClass.ResponseClass<BusinessLayer.VALRIVEX.BO.Exam>(Rmessage, Rcode, ds.Tables[0].Rows.Count, exam);
			}
			catch (Exception ex)
			{
				StackTrace trace = new StackTrace();
				return new BusinessLayer.CommonClass.ResponseClass<BusinessLayer.VALRIVEX.BO.Exam>(ex.Message, "0", 0, null);
			}
		}
		#endregion


	}
}
