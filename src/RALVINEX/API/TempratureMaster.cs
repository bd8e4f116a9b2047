/*
 * Reads student temperature records and branch temperature settings through SQL Server stored
 * procedures, and wraps each result in a ResponseTempratureMasterBO. Every public method takes the
 * same path: it gets the connection string from the ASP.NET application's Setting table, copies
 * fields of the incoming TempratureMasterBO into procedure parameters (turning dd-MM-yyyy dates
 * into yyyy-MM-dd text), runs one procedure into a DataSet, maps result rows into BO lists and
 * returns them inside a one-element TempratureMasterBO list. responseCode "1" means the first
 * result table had rows. "0" covers both an empty result and any exception; on an exception
 * responseObject is null and responseMessage carries the exception's message. The methods keep no
 * state between calls, so a call never depends on an earlier one.
 */
using System;
using System.Collections;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using dal;
using System.Data.SqlClient;
using BusinessLayer.RALVINEX.BO;
using System.Collections.Generic;
using System.Globalization;
namespace BusinessLayer.RALVINEX.API
{
    /// <summary>
    /// Every method below creates its own executor, parameter set, DataSet and result lists as
    /// locals, so calls made through the shared instance do not see each other's data.
    /// </summary>
    public class TempratureMaster
    {
        /// <summary>
        /// Backing field for _getInstance. It stays null until that property is first read, and
        /// nothing in this class resets it afterwards.
        /// </summary>
        private static TempratureMaster objectTempratureMaster;
        /// <summary>
        /// Creates the instance lazily on first access. Every caller that goes through _getInstance
        /// then shares that one object.
        /// </summary>
        public static TempratureMaster _getInstance
        {
            get
            {
                // Checked on every read. Once the field is set, each later read returns the same
                // object without creating another.
                if (objectTempratureMaster == null)
                {
                    objectTempratureMaster = new TempratureMaster();
                }
                return objectTempratureMaster;
            }
        }

        /// <summary>
        /// Not filled by GetTempratureByTemrature, GetTempratureByEqualTemrature and
        /// GetTempratureByStudentId, which build their own lists on each call.
        /// </summary>
        public List<BusinessLayer.RALVINEX.BO.StudentTempratureList> objStudentTempratureList { get; set; }
        public ResponseTempratureMasterBO GetTempratureByTemrature(TempratureMasterBO objTempratureMasterBO)
        {
            // This first object is replaced on both exits: by a fresh one after the query
            // succeeds, and by another one in the catch. So the caller always receives an object
            // built after the procedure ran or failed.
            ResponseTempratureMasterBO objRequestTokenResponse = new ResponseTempratureMasterBO();
            try
            {
                Hashtable htSetting = new Hashtable();
                // Needs HttpContext.Current to be non-null, and Application["Setting"] to be a
                // Hashtable. Outside a web request, or when the Setting entry is missing, the
                // dereference throws NullReferenceException. A non-Hashtable value throws
                // InvalidCastException. Either way the catch returns responseCode "0" with that
                // message.
                CommandExecutor oCommandExecutor = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDS = new DataSet();
                // Gives the single result table a name. The rows are read below by position, as
                // Tables[0], not by this name.
                string[] strTableNames = { "StudentTemratureList" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // The time zone value is passed as given, with no check here. How it is
                // interpreted is left to the procedure.
                objSpParameters.Add("@TempratureTimeZone", DbType.String, objTempratureMasterBO.TempratureTimeZone, ParameterDirection.Input);
                // The date must match dd-MM-yyyy exactly, with two-digit day and month and dashes.
                // A single-digit day, slashes, or an impossible day such as the 31st of a 30-day
                // month throws FormatException; a null string throws ArgumentNullException.
                // Because parsing comes before the database call, a bad date never reaches the
                // procedure and the catch reports the parse error.
                DateTime dateAdd1 = DateTime.ParseExact(objTempratureMasterBO.TempratureAddDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                // The parsed date goes back out as text in year-month-day order under
                // DbType.String, not as a DateTime value. The procedure therefore gets a string it
                // must convert itself.
                objSpParameters.Add("@TempratureAddDate", DbType.String, dateAdd1.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                // The same InTimeTemprature field of the request object is reused under a
                // different parameter name by several methods here. Its value travels as a Double.
                objSpParameters.Add("@Temprature", DbType.Double, objTempratureMasterBO.InTimeTemprature, ParameterDirection.Input);
                // Branch, class and section ids are passed unchanged as Int32. Any special meaning
                // of zero or of an unmatched id is decided inside the procedure.
                objSpParameters.Add("@BranchId", DbType.Int32, objTempratureMasterBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objTempratureMasterBO.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@SectionId", DbType.Int32, objTempratureMasterBO.SectionId, ParameterDirection.Input);
                // @Rcode and @Rmessage are declared as outputs with placeholder values; the
                // procedure's values can be read only after the command has run.
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Fills objDS in place. A database or procedure error surfaces here as an
                // exception, which skips all mapping below and lands in the catch.
                oCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetTempratureByTemrature", objDS, strTableNames, objSpParameters);
                // Convert.ToString turns a null or DBNull output value into an empty string
                // instead of throwing.
                string rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string rmsg = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                // This local has the same name as the instance property and hides it inside the
                // method, so the rows mapped below never reach the property.
                List<StudentTempratureList> objStudentTempratureList = new List<StudentTempratureList>();
                // Indexing Tables[0] throws if the data set came back with no table at all; the
                // catch then reports that exception rather than an empty result.
                if (objDS != null && objDS.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in objDS.Tables[0].Rows)
                    {
                        // Each row becomes one StudentTempratureList. Id and StudentId go through
                        // Convert.ToInt32, so a NULL in either throws InvalidCastException and
                        // fails the whole call. Text columns go through Convert.ToString, which
                        // turns NULL into an empty string. A column missing from the result throws
                        // ArgumentException. Temrature is kept as text, in whatever form the
                        // procedure returns it.
                        objStudentTempratureList.Add(new StudentTempratureList
                        {
                            Id = Convert.ToInt32(dr["Id"]),
                            StudentName = Convert.ToString(dr["StudentName"]),
                            ImagePath = Convert.ToString(dr["ImagePath"]),
                            StudentId = Convert.ToInt32(dr["StudentId"]),
                            ClassName = Convert.ToString(dr["ClassName"]),
                            SectionName = Convert.ToString(dr["SectionName"]),
                            Temrature = Convert.ToString(dr["Temrature"]),
                            UploadDate = Convert.ToString(dr["UploadDate"]),
                            AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                            RollNo = Convert.ToString(dr["RollNo"]),
                            FatherName = Convert.ToString(dr["FatherName"]),
                        });
                    }
                }
                // The rows are wrapped in a one-element TempratureMasterBO list so every method
                // returns the same responseObject shape. Only StudentTempratureList is set on that
                // element; its other properties keep their defaults. The wrapper is built even
                // when the inner list is empty.
                List<TempratureMasterBO> objTempratureManager = new List<TempratureMasterBO>();
                objTempratureManager.Add(new TempratureMasterBO
                {
                    StudentTempratureList = objStudentTempratureList
                });

                objRequestTokenResponse = new ResponseTempratureMasterBO();
                objRequestTokenResponse.responseObject = objTempratureManager;
                // responseCode, message and RecordCount come from the first table's row count. For
                // example, 12 rows give "1", "Show Record" and RecordCount 12. 0 rows give "0",
                // "Record not found" and RecordCount 0, with the empty wrapper still in
                // responseObject.
                if (objDS.Tables[0].Rows.Count > 0)
                {
                    objRequestTokenResponse.responseCode = "1";
                    objRequestTokenResponse.responseMessage = "Show Record";
                    objRequestTokenResponse.RecordCount = objDS.Tables[0].Rows.Count;
                }
                else
                {
                    // This "0" matches the failure code in the catch. Callers tell them apart by
                    // responseObject: here it holds the empty wrapper, while after an exception it
                    // is null.
                    objRequestTokenResponse.responseCode = "0";
                    objRequestTokenResponse.responseMessage = "Record not found";
                    objRequestTokenResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the settings lookup, date parsing, the database call or row
                // mapping ends here. Rows already mapped are dropped, RecordCount is left unset,
                // and only the exception's message is returned as responseMessage.
                objRequestTokenResponse = new ResponseTempratureMasterBO();
                objRequestTokenResponse.responseCode = "0";
                objRequestTokenResponse.responseMessage = ex.Message;
                objRequestTokenResponse.responseObject = null;
                return objRequestTokenResponse;
            }
            // Reached only when every step inside the try completed.
            return objRequestTokenResponse;
        }

        /// <summary>
        /// Not filled by GetTempratureInGroup, which builds its own list on each call.
        /// </summary>
        public List<BusinessLayer.RALVINEX.BO.TempratureInGroup> objTempratureInGroup { get; set; }
        /// <summary>
        /// Runs GetTempratureInGroup for one date, time zone, branch, class and section, and
        /// returns one TempratureInGroup per row the procedure sends back. Unlike
        /// GetTempratureByTemrature, it sends no temperature value, so any grouping or threshold
        /// lives in the procedure.
        /// </summary>
        public ResponseTempratureMasterBO GetTempratureInGroup(TempratureMasterBO objTempratureMasterBO)
        {
            ResponseTempratureMasterBO objRequestTokenResponse = new ResponseTempratureMasterBO();
            try
            {
                Hashtable htSetting = new Hashtable();
                // Same settings lookup as the other methods. It fails the same way outside a web
                // request or without a Hashtable under Application["Setting"].
                CommandExecutor oCommandExecutor = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDS = new DataSet();
                string[] strTableNames = { "StudentTemratureList" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@TempratureTimeZone", DbType.String, objTempratureMasterBO.TempratureTimeZone, ParameterDirection.Input);
                // Same strict dd-MM-yyyy rule as the other methods. A malformed TempratureAddDate
                // stops the call before the procedure runs.
                DateTime dateAdd1 = DateTime.ParseExact(objTempratureMasterBO.TempratureAddDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                objSpParameters.Add("@TempratureAddDate", DbType.String, dateAdd1.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objTempratureMasterBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objTempratureMasterBO.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@SectionId", DbType.Int32, objTempratureMasterBO.SectionId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The result table is still named StudentTemratureList, although its rows carry
                // group totals. The name does not affect the mapping, which reads Tables[0] by
                // position.
                oCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetTempratureInGroup", objDS, strTableNames, objSpParameters);
                string rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string rmsg = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                // Local that hides the property of the same name, so the property stays untouched.
                List<TempratureInGroup> objTempratureInGroup = new List<TempratureInGroup>();
                if (objDS != null && objDS.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in objDS.Tables[0].Rows)
                    {
                        // TotalStudent goes through Convert.ToInt32, so a NULL there fails the
                        // whole call. Temprature and UploadDate become strings, with NULL turning
                        // into an empty string.
                        objTempratureInGroup.Add(new TempratureInGroup
                        {
                            TotalStudent = Convert.ToInt32(dr["TotalStudent"]),
                            Temprature = Convert.ToString(dr["Temprature"]),
                            UploadDate = Convert.ToString(dr["UploadDate"]),
                        });
                    }
                }
                List<TempratureMasterBO> objTempratureManager = new List<TempratureMasterBO>();
                // Only TempratureInGroup is set on the single wrapper element; its other list
                // properties stay at their defaults.
                objTempratureManager.Add(new TempratureMasterBO
                {
                    TempratureInGroup = objTempratureInGroup
                });

                objRequestTokenResponse = new ResponseTempratureMasterBO();
                objRequestTokenResponse.responseObject = objTempratureManager;
                // RecordCount counts group rows, not students. For example, three rows with
                // TotalStudent 10, 12 and 8 give RecordCount 3, not 30.
                if (objDS.Tables[0].Rows.Count > 0)
                {
                    objRequestTokenResponse.responseCode = "1";
                    objRequestTokenResponse.responseMessage = "Show Record";
                    objRequestTokenResponse.RecordCount = objDS.Tables[0].Rows.Count;
                }
                else
                {
                    objRequestTokenResponse.responseCode = "0";
                    objRequestTokenResponse.responseMessage = "Record not found";
                    objRequestTokenResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                // Same failure shape as the other methods: code "0", the exception's message, and
                // a null responseObject.
                objRequestTokenResponse = new ResponseTempratureMasterBO();
                objRequestTokenResponse.responseCode = "0";
                objRequestTokenResponse.responseMessage = ex.Message;
                objRequestTokenResponse.responseObject = null;
                return objRequestTokenResponse;
            }
            return objRequestTokenResponse;
        }
        /// <summary>
        /// Sends the same parameters and maps the same columns as GetTempratureByTemrature; only
        /// the procedure name, GetTempratureByEqualTemrature, differs. If the row shape of one
        /// procedure changes, both mappings have to be kept in step by hand.
        /// </summary>
        public ResponseTempratureMasterBO GetTempratureByEqualTemrature(TempratureMasterBO objTempratureMasterBO)
        {
            ResponseTempratureMasterBO objRequestTokenResponse = new ResponseTempratureMasterBO();
            try
            {
                Hashtable htSetting = new Hashtable();
                // The connection string is fetched afresh on every call, so a change to
                // Application["Setting"] takes effect on the next call without recreating the
                // shared instance.
                CommandExecutor oCommandExecutor = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDS = new DataSet();
                string[] strTableNames = { "StudentTemratureList" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@TempratureTimeZone", DbType.String, objTempratureMasterBO.TempratureTimeZone, ParameterDirection.Input);
                // TempratureAddDate must be in dd-MM-yyyy form. For example, a day written as "5"
                // instead of "05" makes ParseExact throw before the query runs.
                DateTime dateAdd1 = DateTime.ParseExact(objTempratureMasterBO.TempratureAddDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                objSpParameters.Add("@TempratureAddDate", DbType.String, dateAdd1.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                // The request's InTimeTemprature is sent as a Double under @Temprature, as in
                // GetTempratureByTemrature; the equality test itself lives in the procedure.
                objSpParameters.Add("@Temprature", DbType.Double, objTempratureMasterBO.InTimeTemprature, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objTempratureMasterBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objTempratureMasterBO.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@SectionId", DbType.Int32, objTempratureMasterBO.SectionId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Any error raised by the procedure comes back as an exception from this call and
                // ends in the catch, not as a code in @Rcode.
                oCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetTempratureByEqualTemrature", objDS, strTableNames, objSpParameters);
                string rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string rmsg = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<StudentTempratureList> objStudentTempratureList = new List<StudentTempratureList>();
                if (objDS != null && objDS.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in objDS.Tables[0].Rows)
                    {
                        // Same column-to-property mapping as in GetTempratureByTemrature: Id and
                        // StudentId must be non-NULL integers, and every other column is copied as
                        // text.
                        objStudentTempratureList.Add(new StudentTempratureList
                        {
                            Id = Convert.ToInt32(dr["Id"]),
                            StudentName = Convert.ToString(dr["StudentName"]),
                            ImagePath = Convert.ToString(dr["ImagePath"]),
                            StudentId = Convert.ToInt32(dr["StudentId"]),
                            ClassName = Convert.ToString(dr["ClassName"]),
                            SectionName = Convert.ToString(dr["SectionName"]),
                            Temrature = Convert.ToString(dr["Temrature"]),
                            UploadDate = Convert.ToString(dr["UploadDate"]),
                            AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                            RollNo = Convert.ToString(dr["RollNo"]),
                            FatherName = Convert.ToString(dr["FatherName"]),
                        });
                    }
                }
                List<TempratureMasterBO> objTempratureManager = new List<TempratureMasterBO>();
                objTempratureManager.Add(new TempratureMasterBO
                {
                    StudentTempratureList = objStudentTempratureList
                });

                objRequestTokenResponse = new ResponseTempratureMasterBO();
                objRequestTokenResponse.responseObject = objTempratureManager;
                // Empty and non-empty results are told apart only by the first table's row count,
                // as in the other methods.
                if (objDS.Tables[0].Rows.Count > 0)
                {
                    objRequestTokenResponse.responseCode = "1";
                    objRequestTokenResponse.responseMessage = "Show Record";
                    objRequestTokenResponse.RecordCount = objDS.Tables[0].Rows.Count;
                }
                else
                {
                    objRequestTokenResponse.responseCode = "0";
                    objRequestTokenResponse.responseMessage = "Record not found";
                    objRequestTokenResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                // Failure clears responseObject to null, unlike the empty-result path, which
                // returns the wrapper with an empty list.
                objRequestTokenResponse = new ResponseTempratureMasterBO();
                objRequestTokenResponse.responseCode = "0";
                objRequestTokenResponse.responseMessage = ex.Message;
                objRequestTokenResponse.responseObject = null;
                return objRequestTokenResponse;
            }
            return objRequestTokenResponse;
        }


        /// <summary>
        /// Returns one student's in-time and out-time readings, either for a date range or
        /// unfiltered by date, depending on Action. The procedure receives Action too, so it can
        /// choose its own query as well.
        /// </summary>
        public ResponseTempratureMasterBO GetTempratureByStudentId(TempratureMasterBO objTempratureMasterBO)
        {
            ResponseTempratureMasterBO objRequestTokenResponse = new ResponseTempratureMasterBO();
            try
            {
                Hashtable htSetting = new Hashtable();
                CommandExecutor oCommandExecutor = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDS = new DataSet();
                string[] strTableNames = { "StudentTemratureList" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // Action is forwarded unchanged, including its original casing, even though the
                // branch below compares it in lower case.
                objSpParameters.Add("@Action", DbType.String, objTempratureMasterBO.Action, ParameterDirection.Input);
                objSpParameters.Add("@StudentId", DbType.Int32, objTempratureMasterBO.StudentId,    ParameterDirection.Input);
                // Comparison is case-insensitive via ToLower, so "date", "Date" and "DATE" all
                // take the range path. A null Action throws NullReferenceException here, before
                // the database is called, and the catch reports it.
                if (objTempratureMasterBO.Action.ToLower()== "date")
                {
                    // On the range path both FromDate and ToDate are required and must each be
                    // valid dd-MM-yyyy; either one missing or malformed fails the whole call. The
                    // order of the two bounds is not checked here and is left to the procedure.
                    DateTime dateAdd1 = DateTime.ParseExact(objTempratureMasterBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    objSpParameters.Add("@FromDate", DbType.String, dateAdd1.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    DateTime dateAdd = DateTime.ParseExact(objTempratureMasterBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    objSpParameters.Add("@ToDate", DbType.String, dateAdd.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    // On any Action other than date, both parameters are still declared, as
                    // DBNull, so the procedure always gets the same parameter list. FromDate and
                    // ToDate are not read on this path, so malformed values there cause no error.
                    objSpParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure's rows decide the result; the Action and date handling above only
                // shape the parameters.
                oCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetTempratureByStudentId", objDS, strTableNames, objSpParameters);
                string rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string rmsg = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<StudentTempratureList> objStudentTempratureList = new List<StudentTempratureList>();
                if (objDS != null && objDS.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in objDS.Tables[0].Rows)
                    {
                        // Only five columns are mapped, all as text, so NULL in-time or out-time
                        // values become empty strings. Id, StudentName and the other student
                        // fields on each item stay at their defaults.
                        objStudentTempratureList.Add(new StudentTempratureList
                        {
                            InTimeTemprature = Convert.ToString(dr["InTimeTemprature"]),
                            InTime = Convert.ToString(dr["InTime"]),
                            OutTimeTemprature = Convert.ToString(dr["OutTimeTemprature"]),
                            OutTime = Convert.ToString(dr["OutTime"]),
                            UploadDate = Convert.ToString(dr["UploadDate"]),
                           
                        });
                    }
                }
                List<TempratureMasterBO> objTempratureManager = new List<TempratureMasterBO>();
                objTempratureManager.Add(new TempratureMasterBO
                {
                    StudentTempratureList = objStudentTempratureList
                });

                objRequestTokenResponse = new ResponseTempratureMasterBO();
                objRequestTokenResponse.responseObject = objTempratureManager;
                // RecordCount equals the number of readings returned, for example 7 rows for a
                // seven-day range with one reading per day.
                if (objDS.Tables[0].Rows.Count > 0)
                {
                    objRequestTokenResponse.responseCode = "1";
                    objRequestTokenResponse.responseMessage = "Show Record";
                    objRequestTokenResponse.RecordCount = objDS.Tables[0].Rows.Count;
                }
                else
                {
                    objRequestTokenResponse.responseCode = "0";
                    objRequestTokenResponse.responseMessage = "Record not found";
                    objRequestTokenResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                // Same failure shape as the other methods: code "0", the exception's message, and
                // a null responseObject.
                objRequestTokenResponse = new ResponseTempratureMasterBO();
                objRequestTokenResponse.responseCode = "0";
                objRequestTokenResponse.responseMessage = ex.Message;
                objRequestTokenResponse.responseObject = null;
                return objRequestTokenResponse;
            }
            return objRequestTokenResponse;
        }
        /// <summary>
        /// Not filled by GetBothTempratureInGroup, which builds its own list of the class/section
        /// rows on each call.
        /// </summary>
        public List<BusinessLayer.RALVINEX.BO.TempratureInGroupList> objTempratureInGroupList { get; set; }
        /// <summary>
        /// Not filled by GetBothTempratureInGroup, which builds its own list of the branch-wide
        /// rows on each call. That list is returned as TempratureInGroupListBranchWise.
        /// </summary>
        public List<TempratureInGroupList> objTempratureInGroupList1 { get; set; }
        /// <summary>
        /// Runs GetBothTempratureInGroup and maps two result tables for one date and
        /// branch/class/section filter. The first table becomes TempratureInGroupList, with class
        /// and section details per row. The second becomes TempratureInGroupListBranchWise, without
        /// those details. It is the only method here that reads more than one table.
        /// </summary>
        public ResponseTempratureMasterBO GetBothTempratureInGroup(TempratureMasterBO objTempratureMasterBO)
        {
            ResponseTempratureMasterBO objRequestTokenResponse = new ResponseTempratureMasterBO();
            try
            {
                Hashtable htSetting = new Hashtable();
                CommandExecutor oCommandExecutor = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDS = new DataSet();
                // Two names for the two expected result tables. Mapping below still reads them by
                // position, Tables[0] and Tables[1], so the procedure must return them in this
                // order.
                string[] strTableNames = { "StudentTemratureGroupList", "BranchWiseTemp" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // This method sends no time zone parameter, unlike GetTempratureByTemrature and
                // GetTempratureInGroup; only the date, ids and temperature are forwarded.
                DateTime dateAdd1 = DateTime.ParseExact(objTempratureMasterBO.TempratureAddDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                objSpParameters.Add("@TempratureAddDate", DbType.String, dateAdd1.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objTempratureMasterBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objTempratureMasterBO.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@SectionId", DbType.Int32, objTempratureMasterBO.SectionId, ParameterDirection.Input);
                // The request's InTimeTemprature is reused here as the @NormalTemperature
                // parameter, sent as a Double.
                objSpParameters.Add("@NormalTemperature", DbType.Double, objTempratureMasterBO.InTimeTemprature, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                oCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetBothTempratureInGroup", objDS, strTableNames, objSpParameters);
                string rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string rmsg = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<TempratureInGroupList> objTempratureInGroupList = new List<TempratureInGroupList>();
                List<TempratureInGroupList> objTempratureInGroupList1 = new List<TempratureInGroupList>();
                // The two tables are read independently. If the procedure returns only one table,
                // indexing Tables[1] throws even when the first table had rows, and the whole call
                // fails through the catch.
                if (objDS != null)
                {
                    if (objDS.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in objDS.Tables[0].Rows)
                        {
                            // TotalStudent, TemratureTaken, ClassId and SectionId go through
                            // Convert.ToInt32, so a NULL in any of them fails the call. The Access
                            // and Normal in/out values and InputTempareture are kept as text, with
                            // NULL becoming an empty string.
                            objTempratureInGroupList.Add(new TempratureInGroupList
                            {
                                TotalStudent = Convert.ToInt32(dr["TotalStudent"]),
                                TemratureTaken = Convert.ToInt32(dr["TemratureTaken"]),
                                AccessIntimeTemprature = Convert.ToString(dr["AccessIntimeTemprature"]),
                                NormalIntimeTemprature = Convert.ToString(dr["NormalIntimeTemprature"]),
                                NormalOutTimeTemprature = Convert.ToString(dr["NormalOutTimeTemprature"]),
                                AccessOutTimeTemprature = Convert.ToString(dr["AccessOutTimeTemprature"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                InputTempareture = Convert.ToString(dr["InputTempareture"])
                            });
                        }
                    }
                    if (objDS.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in objDS.Tables[1].Rows)
                        {
                            // Branch-wide rows map every field except ClassName, ClassId,
                            // SectionName and SectionId, which keep their defaults on these items.
                            objTempratureInGroupList1.Add(new TempratureInGroupList
                            {
                                TotalStudent = Convert.ToInt32(dr["TotalStudent"]),
                                TemratureTaken = Convert.ToInt32(dr["TemratureTaken"]),
                                AccessIntimeTemprature = Convert.ToString(dr["AccessIntimeTemprature"]),
                                NormalIntimeTemprature = Convert.ToString(dr["NormalIntimeTemprature"]),
                                NormalOutTimeTemprature = Convert.ToString(dr["NormalOutTimeTemprature"]),
                                AccessOutTimeTemprature = Convert.ToString(dr["AccessOutTimeTemprature"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                InputTempareture = Convert.ToString(dr["InputTempareture"])
                            });
                        }
                    }
                }
              
                List<TempratureMasterBO> objTempratureManager = new List<TempratureMasterBO>();
                // Both lists sit on the same single wrapper element, so a caller reads the
                // class/section rows and the branch-wide rows from one object.
                objTempratureManager.Add(new TempratureMasterBO
                {
                    TempratureInGroupList = objTempratureInGroupList,
                    TempratureInGroupListBranchWise = objTempratureInGroupList1,
                });

                objRequestTokenResponse = new ResponseTempratureMasterBO();
                objRequestTokenResponse.responseObject = objTempratureManager;
                // The code and RecordCount come from the first table only. For example, with 0
                // class/section rows and 1 branch-wide row the response is "0", "Record not
                // found", RecordCount 0, yet TempratureInGroupListBranchWise still holds that one
                // item.
                if (objDS.Tables[0].Rows.Count > 0)
                {
                    objRequestTokenResponse.responseCode = "1";
                    objRequestTokenResponse.responseMessage = "Show Record";
                    objRequestTokenResponse.RecordCount = objDS.Tables[0].Rows.Count;
                }
                else
                {
                    objRequestTokenResponse.responseCode = "0";
                    objRequestTokenResponse.responseMessage = "Record not found";
                    objRequestTokenResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                // On failure neither list is returned, even if the first table had been mapped
                // before the second one failed.
                objRequestTokenResponse = new ResponseTempratureMasterBO();
                objRequestTokenResponse.responseCode = "0";
                objRequestTokenResponse.responseMessage = ex.Message;
                objRequestTokenResponse.responseObject = null;
                return objRequestTokenResponse;
            }
            return objRequestTokenResponse;
        }
        /// <summary>
        /// Not filled by the ByAction, received, pending and high-temperature methods, which build
        /// their own lists on each call.
        /// </summary>
        public List<BusinessLayer.RALVINEX.BO.StudentTempratureList2> objStudentTempratureList2 { get; set; }
        /// <summary>
        /// Lists students for one date, filtered by Action, branch, class and a normal-temperature
        /// value, and maps each row to a StudentTempratureList2. It sends a class id but no section
        /// id.
        /// </summary>
        public ResponseTempratureMasterBO GetStudentTempratureListByAction(TempratureMasterBO objTempratureMasterBO)
        {
            ResponseTempratureMasterBO objRequestTokenResponse = new ResponseTempratureMasterBO();
            try
            {
                Hashtable htSetting = new Hashtable();
                CommandExecutor oCommandExecutor = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDS = new DataSet();
                string[] strTableNames = { "StudentTemratureGroupList" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                DateTime dateAdd1 = DateTime.ParseExact(objTempratureMasterBO.TempratureAddDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                objSpParameters.Add("@TempratureAddDate", DbType.String, dateAdd1.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                // Action is forwarded unchanged; which values the procedure accepts and what each
                // one selects is decided inside the procedure, not here.
                objSpParameters.Add("@Action", DbType.String, objTempratureMasterBO.Action, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objTempratureMasterBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objTempratureMasterBO.ClassId, ParameterDirection.Input);
                // InTimeTemprature is sent again under @NormalTemperature, as in
                // GetBothTempratureInGroup.
                objSpParameters.Add("@NormalTemperature", DbType.Double, objTempratureMasterBO.InTimeTemprature, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure called is GetTempratureByAction, not a procedure named after this
                // method. Anyone searching the database by method name needs this name.
                oCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetTempratureByAction", objDS, strTableNames, objSpParameters);
                string rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string rmsg = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<StudentTempratureList2> objStudentTempratureList2 = new List<StudentTempratureList2>();
                if (objDS != null && objDS.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in objDS.Tables[0].Rows)
                    {
                        // StudentId and Id must be non-NULL integers or the call fails. All
                        // remaining columns, including MobileNo1 and InputTempareture, are copied
                        // as text.
                        objStudentTempratureList2.Add(new StudentTempratureList2
                        {
                            StudentId = Convert.ToInt32(dr["StudentId"]),
                            Id = Convert.ToInt32(dr["Id"]),
                            InTimeTemprature = Convert.ToString(dr["InTimeTemprature"]),
                            OutTimeTemprature = Convert.ToString(dr["OutTimeTemprature"]),
                            OutTime = Convert.ToString(dr["OutTime"]),
                            InTime = Convert.ToString(dr["InTime"]),
                            ClassName = Convert.ToString(dr["ClassName"]),
                            StudentName = Convert.ToString(dr["StudentName"]),
                            FatherName = Convert.ToString(dr["FatherName"]),
                            RollNo = Convert.ToString(dr["RollNo"]),
                            AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                            MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                            ImagePath = Convert.ToString(dr["ImagePath"]),
                            SectionName = Convert.ToString(dr["SectionName"]),
                            InputTempareture = Convert.ToString(dr["InputTempareture"]),
                            UploadDate = Convert.ToString(dr["UploadDate"]),
                        });
                    }
                }
                List<TempratureMasterBO> objTempratureManager = new List<TempratureMasterBO>();
                objTempratureManager.Add(new TempratureMasterBO
                {
                    StudentTempratureList2 = objStudentTempratureList2
                });

                objRequestTokenResponse = new ResponseTempratureMasterBO();
                objRequestTokenResponse.responseObject = objTempratureManager;
                // Same rule as elsewhere: "1" only when the first table has at least one row.
                if (objDS.Tables[0].Rows.Count > 0)
                {
                    objRequestTokenResponse.responseCode = "1";
                    objRequestTokenResponse.responseMessage = "Show Record";
                    objRequestTokenResponse.RecordCount = objDS.Tables[0].Rows.Count;
                }
                else
                {
                    objRequestTokenResponse.responseCode = "0";
                    objRequestTokenResponse.responseMessage = "Record not found";
                    objRequestTokenResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                // Any failure, including an Action value the procedure rejects by raising an
                // error, comes back as code "0" with the exception's message.
                objRequestTokenResponse = new ResponseTempratureMasterBO();
                objRequestTokenResponse.responseCode = "0";
                objRequestTokenResponse.responseMessage = ex.Message;
                objRequestTokenResponse.responseObject = null;
                return objRequestTokenResponse;
            }
            return objRequestTokenResponse;
        }
        /// <summary>
        /// Runs GetStudentTempretureRecievedList for one date and branch, class and section. It
        /// maps the same student and reading columns as GetStudentTempratureListByAction, except
        /// InputTempareture. It sends no Action and no temperature value.
        /// </summary>
        public ResponseTempratureMasterBO GetStudentTempretureRecievedList(TempratureMasterBO objTempratureMasterBO)
        {
            ResponseTempratureMasterBO objRequestTokenResponse = new ResponseTempratureMasterBO();
            try
            {
                Hashtable htSetting = new Hashtable();
                CommandExecutor oCommandExecutor = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDS = new DataSet();
                string[] strTableNames = { "StudentTemratureGroupList" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // Same strict dd-MM-yyyy parsing; the parsed date is the only time filter this
                // method sends.
                DateTime dateAdd1 = DateTime.ParseExact(objTempratureMasterBO.TempratureAddDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                objSpParameters.Add("@TempratureAddDate", DbType.String, dateAdd1.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objTempratureMasterBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objTempratureMasterBO.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@SectionId", DbType.Int32, objTempratureMasterBO.SectionId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Rows come from GetStudentTempretureRecievedList; the columns listed in the
                // mapping below must all be present in its result, or the call fails.
                oCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetStudentTempretureRecievedList", objDS, strTableNames, objSpParameters);
                string rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string rmsg = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<StudentTempratureList2> objStudentTempratureList2 = new List<StudentTempratureList2>();
                if (objDS != null && objDS.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in objDS.Tables[0].Rows)
                    {
                        // StudentId and Id must be non-NULL here. InputTempareture is not read, so
                        // it stays at its default on every item.
                        objStudentTempratureList2.Add(new StudentTempratureList2
                        {
                            StudentId = Convert.ToInt32(dr["StudentId"]),
                            Id = Convert.ToInt32(dr["Id"]),
                            InTimeTemprature = Convert.ToString(dr["InTimeTemprature"]),
                            OutTimeTemprature = Convert.ToString(dr["OutTimeTemprature"]),
                            OutTime = Convert.ToString(dr["OutTime"]),
                            InTime = Convert.ToString(dr["InTime"]),
                            ClassName = Convert.ToString(dr["ClassName"]),
                            StudentName = Convert.ToString(dr["StudentName"]),
                            FatherName = Convert.ToString(dr["FatherName"]),
                            RollNo = Convert.ToString(dr["RollNo"]),
                            AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                            MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                            ImagePath = Convert.ToString(dr["ImagePath"]),
                            SectionName = Convert.ToString(dr["SectionName"]),
                            UploadDate = Convert.ToString(dr["UploadDate"]),
                        });
                    }
                }
                List<TempratureMasterBO> objTempratureManager = new List<TempratureMasterBO>();
                objTempratureManager.Add(new TempratureMasterBO
                {
                    StudentTempratureList2 = objStudentTempratureList2
                });

                objRequestTokenResponse = new ResponseTempratureMasterBO();
                objRequestTokenResponse.responseObject = objTempratureManager;
                // RecordCount is the number of student rows the procedure returned for that date
                // and filter.
                if (objDS.Tables[0].Rows.Count > 0)
                {
                    objRequestTokenResponse.responseCode = "1";
                    objRequestTokenResponse.responseMessage = "Show Record";
                    objRequestTokenResponse.RecordCount = objDS.Tables[0].Rows.Count;
                }
                else
                {
                    objRequestTokenResponse.responseCode = "0";
                    objRequestTokenResponse.responseMessage = "Record not found";
                    objRequestTokenResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                // Same failure shape as the other methods: code "0", the exception's message, and
                // a null responseObject.
                objRequestTokenResponse = new ResponseTempratureMasterBO();
                objRequestTokenResponse.responseCode = "0";
                objRequestTokenResponse.responseMessage = ex.Message;
                objRequestTokenResponse.responseObject = null;
                return objRequestTokenResponse;
            }
            return objRequestTokenResponse;
        }
        /// <summary>
        /// Runs GetStudentTempreturePendingList with the same date, branch, class and section
        /// parameters as the received list. The rows it maps carry only student identity and
        /// contact fields, with no readings.
        /// </summary>
        public ResponseTempratureMasterBO GetStudentTempreturePendingList(TempratureMasterBO objTempratureMasterBO)
        {
            ResponseTempratureMasterBO objRequestTokenResponse = new ResponseTempratureMasterBO();
            try
            {
                Hashtable htSetting = new Hashtable();
                CommandExecutor oCommandExecutor = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDS = new DataSet();
                string[] strTableNames = { "StudentTemratureGroupList" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                // TempratureAddDate must be in dd-MM-yyyy form; a malformed value fails the call
                // before the procedure runs.
                DateTime dateAdd1 = DateTime.ParseExact(objTempratureMasterBO.TempratureAddDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                objSpParameters.Add("@TempratureAddDate", DbType.String, dateAdd1.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objTempratureMasterBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objTempratureMasterBO.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@SectionId", DbType.Int32, objTempratureMasterBO.SectionId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The result only needs the nine columns mapped below; Id and the reading columns
                // are not read, so the procedure need not return them.
                oCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetStudentTempreturePendingList", objDS, strTableNames, objSpParameters);
                string rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string rmsg = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<StudentTempratureList2> objStudentTempratureList2 = new List<StudentTempratureList2>();
                if (objDS != null && objDS.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in objDS.Tables[0].Rows)
                    {
                        // Only StudentId is converted to an integer, so it is the only column
                        // whose NULL fails the call. Id, the in/out readings and the times stay at
                        // their defaults on each item.
                        objStudentTempratureList2.Add(new StudentTempratureList2
                        {
                            StudentId = Convert.ToInt32(dr["StudentId"]),
                            ClassName = Convert.ToString(dr["ClassName"]),
                            StudentName = Convert.ToString(dr["StudentName"]),
                            FatherName = Convert.ToString(dr["FatherName"]),
                            RollNo = Convert.ToString(dr["RollNo"]),
                            AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                            MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                            ImagePath = Convert.ToString(dr["ImagePath"]),
                            SectionName = Convert.ToString(dr["SectionName"]),
                        });
                    }
                }
                List<TempratureMasterBO> objTempratureManager = new List<TempratureMasterBO>();
                objTempratureManager.Add(new TempratureMasterBO
                {
                    StudentTempratureList2 = objStudentTempratureList2
                });

                objRequestTokenResponse = new ResponseTempratureMasterBO();
                objRequestTokenResponse.responseObject = objTempratureManager;
                // An empty pending list gives "0" and "Record not found", the same as any other
                // empty result.
                if (objDS.Tables[0].Rows.Count > 0)
                {
                    objRequestTokenResponse.responseCode = "1";
                    objRequestTokenResponse.responseMessage = "Show Record";
                    objRequestTokenResponse.RecordCount = objDS.Tables[0].Rows.Count;
                }
                else
                {
                    objRequestTokenResponse.responseCode = "0";
                    objRequestTokenResponse.responseMessage = "Record not found";
                    objRequestTokenResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                // Same failure shape as the other methods: code "0", the exception's message, and
                // a null responseObject.
                objRequestTokenResponse = new ResponseTempratureMasterBO();
                objRequestTokenResponse.responseCode = "0";
                objRequestTokenResponse.responseMessage = ex.Message;
                objRequestTokenResponse.responseObject = null;
                return objRequestTokenResponse;
            }
            return objRequestTokenResponse;
        }
        /// <summary>
        /// Lists students by a day count and a temperature for a branch/class/section, with no
        /// calendar date parameter at all. Each row carries a TemparetureCount and the Days value
        /// alongside the student details.
        /// </summary>
        public ResponseTempratureMasterBO GetStudentTempretureListByHightemparetureandDays(TempratureMasterBO objTempratureMasterBO)
        {
            ResponseTempratureMasterBO objRequestTokenResponse = new ResponseTempratureMasterBO();
            try
            {
                Hashtable htSetting = new Hashtable();
                CommandExecutor oCommandExecutor = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDS = new DataSet();
                string[] strTableNames = { "StudentTemratureGroupList" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // Days is sent as an Int32. Any window it defines is computed inside the
                // procedure, relative to whatever date the procedure uses.
                objSpParameters.Add("@Days", DbType.Int32, objTempratureMasterBO.Days, ParameterDirection.Input);
                // InTimeTemprature is sent again, this time under @Tempareture, as a Double.
                objSpParameters.Add("@Tempareture", DbType.Double, objTempratureMasterBO.InTimeTemprature, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objTempratureMasterBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objTempratureMasterBO.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@SectionId", DbType.Int32, objTempratureMasterBO.SectionId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                oCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetStudentTempretureListByHightemparetureandDays", objDS, strTableNames, objSpParameters);
                string rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string rmsg = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<StudentTempratureList2> objStudentTempratureList2 = new List<StudentTempratureList2>();
                if (objDS != null && objDS.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in objDS.Tables[0].Rows)
                    {
                        // Only StudentId is converted to an integer. TemparetureCount and Days are
                        // read as text even though they hold counts, so a caller must parse them
                        // to do arithmetic. For example, a count of 3 arrives as "3".
                        objStudentTempratureList2.Add(new StudentTempratureList2
                        {
                            StudentId = Convert.ToInt32(dr["StudentId"]),
                            TemparetureCount = Convert.ToString(dr["TemparetureCount"]),
                            ClassName = Convert.ToString(dr["ClassName"]),
                            StudentName = Convert.ToString(dr["StudentName"]),
                            FatherName = Convert.ToString(dr["FatherName"]),
                            RollNo = Convert.ToString(dr["RollNo"]),
                            AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                            MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                            ImagePath = Convert.ToString(dr["ImagePath"]),
                            SectionName = Convert.ToString(dr["SectionName"]),
                            InputTempareture = Convert.ToString(dr["InputTempareture"]),
                            Days = Convert.ToString(dr["Days"]),

                        });
                    }
                }
                List<TempratureMasterBO> objTempratureManager = new List<TempratureMasterBO>();
                objTempratureManager.Add(new TempratureMasterBO
                {
                    StudentTempratureList2 = objStudentTempratureList2
                });

                objRequestTokenResponse = new ResponseTempratureMasterBO();
                objRequestTokenResponse.responseObject = objTempratureManager;
                // RecordCount counts students returned, not readings: one student row with
                // TemparetureCount "3" counts as 1.
                if (objDS.Tables[0].Rows.Count > 0)
                {
                    objRequestTokenResponse.responseCode = "1";
                    objRequestTokenResponse.responseMessage = "Show Record";
                    objRequestTokenResponse.RecordCount = objDS.Tables[0].Rows.Count;
                }
                else
                {
                    objRequestTokenResponse.responseCode = "0";
                    objRequestTokenResponse.responseMessage = "Record not found";
                    objRequestTokenResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                // Same failure shape as the other methods: code "0", the exception's message, and
                // a null responseObject.
                objRequestTokenResponse = new ResponseTempratureMasterBO();
                objRequestTokenResponse.responseCode = "0";
                objRequestTokenResponse.responseMessage = ex.Message;
                objRequestTokenResponse.responseObject = null;
                return objRequestTokenResponse;
            }
            return objRequestTokenResponse;
        }
        /// <summary>
        /// Not filled by GetLast30DaysTemparetureByStudentId, which builds its own list on each
        /// call.
        /// Despite the name, the window comes from Days or the date bounds passed in.
        /// </summary>
        public List<BusinessLayer.RALVINEX.BO.StudentTemparetureList> objStudentTemparetureList { get; set; }
        /// <summary>
        /// Returns one student's readings over a window set by Days and optional FromDate and
        /// ToDate bounds, each mapped to a StudentTemparetureList. How Days and the bounds combine
        /// is decided by the procedure.
        /// </summary>
        public ResponseTempratureMasterBO GetLast30DaysTemparetureByStudentId(TempratureMasterBO objTempratureMasterBO)
        {
            ResponseTempratureMasterBO objRequestTokenResponse = new ResponseTempratureMasterBO();
            try
            {
                Hashtable htSetting = new Hashtable();
                CommandExecutor oCommandExecutor = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDS = new DataSet();
                string[] strTableNames = { "StudentTemratureList" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // StudentId and Days are always sent, even when date bounds are given as well.
                objSpParameters.Add("@StudentId", DbType.Int32, objTempratureMasterBO.StudentId, ParameterDirection.Input);
                objSpParameters.Add("@Days", DbType.Int32, objTempratureMasterBO.Days, ParameterDirection.Input);
                // Each bound is handled on its own: a null or empty string sends DBNull, while any
                // other value must be valid dd-MM-yyyy. For example, FromDate given and ToDate
                // empty sends one parsed date and one DBNull. A whitespace-only string is not
                // treated as empty and fails parsing.
                if (!string.IsNullOrEmpty(objTempratureMasterBO.FromDate))
                {
                    DateTime dateAdd1 = DateTime.ParseExact(objTempratureMasterBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    objSpParameters.Add("@FromDate", DbType.String, dateAdd1.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    objSpParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // Same rule for ToDate as for FromDate, independent of whether FromDate was
                // supplied.
                if (!string.IsNullOrEmpty(objTempratureMasterBO.ToDate))
                {
                    DateTime dateAdd = DateTime.ParseExact(objTempratureMasterBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    objSpParameters.Add("@ToDate", DbType.String, dateAdd.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    objSpParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // The temperature goes out as @Tempareture, a Double taken from InTimeTemprature,
                // as in the high-temperature method.
                objSpParameters.Add("@Tempareture", DbType.Double, objTempratureMasterBO.InTimeTemprature, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                oCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetLast30DaysTemparetureByStudentId", objDS, strTableNames, objSpParameters);
                string rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string rmsg = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<StudentTemparetureList> objStudentTemparetureList = new List<StudentTemparetureList>();
                if (objDS != null && objDS.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in objDS.Tables[0].Rows)
                    {
                        // Id must be a non-NULL integer. The readings, times, UploadDate and
                        // InputTempareture are copied as text.
                        objStudentTemparetureList.Add(new StudentTemparetureList
                        {
                            Id = Convert.ToInt32(dr["Id"]),
                            InTimeTemprature = Convert.ToString(dr["InTimeTemprature"]),
                            OutTimeTemprature = Convert.ToString(dr["OutTimeTemprature"]),
                            OutTime = Convert.ToString(dr["OutTime"]),
                            InTime = Convert.ToString(dr["InTime"]),
                            UploadDate = Convert.ToString(dr["UploadDate"]),
                            InputTempareture = Convert.ToString(dr["InputTempareture"]),
                        });
                    }
                }
                List<TempratureMasterBO> objTempratureManager = new List<TempratureMasterBO>();
                objTempratureManager.Add(new TempratureMasterBO
                {
                    StudentTemparetureList = objStudentTemparetureList
                });

                objRequestTokenResponse = new ResponseTempratureMasterBO();
                objRequestTokenResponse.responseObject = objTempratureManager;
                // An empty window yields "0", "Record not found" and an empty
                // StudentTemparetureList inside the wrapper.
                if (objDS.Tables[0].Rows.Count > 0)
                {
                    objRequestTokenResponse.responseCode = "1";
                    objRequestTokenResponse.responseMessage = "Show Record";
                    objRequestTokenResponse.RecordCount = objDS.Tables[0].Rows.Count;
                }
                else
                {
                    objRequestTokenResponse.responseCode = "0";
                    objRequestTokenResponse.responseMessage = "Record not found";
                    objRequestTokenResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                // Same failure shape as the other methods: code "0", the exception's message, and
                // a null responseObject.
                objRequestTokenResponse = new ResponseTempratureMasterBO();
                objRequestTokenResponse.responseCode = "0";
                objRequestTokenResponse.responseMessage = ex.Message;
                objRequestTokenResponse.responseObject = null;
                return objRequestTokenResponse;
            }
            return objRequestTokenResponse;
        }
        /// <summary>
        /// Not filled by GetSaveTemparetureSettingByBranchId, which builds its own list on each
        /// call.
        /// </summary>
        public List<BusinessLayer.RALVINEX.BO.NormalTemparetureSettingList> objNormalTemparetureSettingList { get; set; }
        /// <summary>
        /// Sends BranchId, Action and a temperature to GetSaveTemparetureSettingByBranchId, then
        /// maps the setting rows it returns into NormalTemparetureSettingList. Which Action values
        /// the procedure accepts, and what each does, is decided in the procedure.
        /// </summary>
        public ResponseTempratureMasterBO GetSaveTemparetureSettingByBranchId(TempratureMasterBO objTempratureMasterBO)
        {
            ResponseTempratureMasterBO objRequestTokenResponse = new ResponseTempratureMasterBO();
            try
            {
                Hashtable htSetting = new Hashtable();
                CommandExecutor oCommandExecutor = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDS = new DataSet();
                string[] strTableNames = { "BranchTemratureList" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // This is the only method here that takes no date and no class or section id; the
                // branch id alone selects the setting.
                objSpParameters.Add("@BranchId", DbType.Int32, objTempratureMasterBO.BranchId, ParameterDirection.Input);
                // InTimeTemprature is sent once more, here as @NormalTempareture, as a Double.
                objSpParameters.Add("@NormalTempareture", DbType.Double, objTempratureMasterBO.InTimeTemprature, ParameterDirection.Input);
                objSpParameters.Add("@Action", DbType.String, objTempratureMasterBO.Action, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Result rows land in a table named BranchTemratureList, read below by position as
                // Tables[0].
                oCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetSaveTemparetureSettingByBranchId", objDS, strTableNames, objSpParameters);
                string rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string rmsg = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<NormalTemparetureSettingList> objNormalTemparetureSettingList = new List<NormalTemparetureSettingList>();
                if (objDS != null && objDS.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in objDS.Tables[0].Rows)
                    {
                        // The column NormalTemprature is spelled differently from the property
                        // NormalTempareture, so renaming either side breaks this mapping. Id must
                        // be a non-NULL integer; Days is kept as text.
                        objNormalTemparetureSettingList.Add(new NormalTemparetureSettingList
                        {
                            Id = Convert.ToInt32(dr["Id"]),
                            NormalTempareture = Convert.ToString(dr["NormalTemprature"]),
                            Days = Convert.ToString(dr["Days"]),
                        });
                    }
                }
                List<TempratureMasterBO> objTempratureManager = new List<TempratureMasterBO>();
                objTempratureManager.Add(new TempratureMasterBO
                {
                    NormalTemparetureSettingList = objNormalTemparetureSettingList
                });

                objRequestTokenResponse = new ResponseTempratureMasterBO();
                objRequestTokenResponse.responseObject = objTempratureManager;
                // The code depends only on returned rows. A call where the procedure runs without
                // error but returns no rows reports "0" and "Record not found".
                if (objDS.Tables[0].Rows.Count > 0)
                {
                    objRequestTokenResponse.responseCode = "1";
                    objRequestTokenResponse.responseMessage = "Show Record";
                    objRequestTokenResponse.RecordCount = objDS.Tables[0].Rows.Count;
                }
                else
                {
                    objRequestTokenResponse.responseCode = "0";
                    objRequestTokenResponse.responseMessage = "Record not found";
                    objRequestTokenResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one raised by the procedure for an Action it rejects,
                // returns code "0" with the exception's message and a null responseObject.
                objRequestTokenResponse = new ResponseTempratureMasterBO();
                objRequestTokenResponse.responseCode = "0";
                objRequestTokenResponse.responseMessage = ex.Message;
                objRequestTokenResponse.responseObject = null;
                return objRequestTokenResponse;
            }
            return objRequestTokenResponse;
        }
     
    }
}
