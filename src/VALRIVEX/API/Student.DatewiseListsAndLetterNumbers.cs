/*
 * Runs student-related stored procedures on SQL Server for a partial Student API class, one
 * procedure per public method, and wraps each outcome in a BO.ResponseStudent. Every method reads
 * the connection string from the application-level "Setting" hashtable, builds its own
 * CommandExecutor, DataSet and SpParameters, executes, and then reads the @Rcode and @Rmessage
 * output parameters. Query results come back in one of two shapes: typed BO.Student objects built
 * row by row, or a single BO.Student whose dtasstring holds the first result table serialized to
 * JSON by Newtonsoft. The three date-filtered lists accept FromDate and ToDate as dd-MM-yyyy text
 * and rewrite them to yyyy-MM-dd before sending. Nothing is shared between calls, and any
 * exception inside a method's try block becomes a response with code "0", the exception text and a
 * null responseObject.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using BusinessLayer.VALRIVEX.BO;
using System.Data;
using dal;
using System.Security.Cryptography;
using System.Configuration;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using Newtonsoft.Json;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using System.Diagnostics;
using System.Net.Http.Headers;

namespace BusinessLayer.VALRIVEX.API
{
    public partial class Student : Common
    {
        public BO.ResponseStudent GetStudentListWithFilterFeePaidFeeNotPaidDatewise(BO.Student objStudent)
        {
            string result = string.Empty;
            BO.ResponseStudent response = null;
            try
            {
            Hashtable htConnectionSettings = new Hashtable();

            // HttpContext.Current is set only while an ASP.NET request is running. If the
            // "Setting" entry is missing, the cast yields null and the indexer on the next line
            // throws; the catch block then turns that into code "0".
            htConnectionSettings = (Hashtable)HttpContext.Current.Application["Setting"];
            string constr = Convert.ToString(htConnectionSettings["ConnectionString"]);

            CommandExecutor cx = new CommandExecutor(constr, true);
            DataSet ds = new DataSet();
            // The table name list is handed to the executor together with the DataSet. The JSON
            // built below serializes only the rows, so this name does not appear in the returned
            // string.
            string[] tablenames = { "StudentMaster" };
            SpParameters sp = new SpParameters(RdbmsType.SqlServer);
            // Action is passed through unchanged, so the procedure decides which variant of the
            // list to run. The three Int32 ids are sent exactly as the caller set them, with no
            // defaulting here.
            sp.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
            sp.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
            sp.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
            sp.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);

            // Only a non-empty FromDate is converted. A null or empty value skips parsing and is
            // handed to the procedure as it stands, which leaves that end of the range to the
            // procedure's own handling.
            if (!String.IsNullOrEmpty(objStudent.FromDate))
            {
                // ParseExact with the invariant culture accepts only a two-digit day, two-digit
                // month and four-digit year separated by dashes, so "05-06-2024" becomes
                // "2024-06-05" on the next line. Single-digit parts or any other order throw
                // FormatException and land in the catch.
                DateTime parsedTime = DateTime.ParseExact(objStudent.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                String datetime = parsedTime.ToString("yyyy-MM-dd");
                sp.Add("@FromDate", DbType.String, datetime, ParameterDirection.Input);
            }
            else
            {
                // This branch is reached only when FromDate is null or empty, so the value added
                // here is that same null or empty string.
                sp.Add("@FromDate", DbType.String, objStudent.FromDate, ParameterDirection.Input);
            }
            // ToDate gets the same treatment as FromDate, and the two dates are handled
            // independently. The caller may send either one, both, or neither.
            if (!String.IsNullOrEmpty(objStudent.ToDate))
            {
                DateTime parsedTime1 = DateTime.ParseExact(objStudent.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                String datetime1 = parsedTime1.ToString("yyyy-MM-dd");
                sp.Add("@ToDate", DbType.String, datetime1, ParameterDirection.Input);
            }
            else
            {
                sp.Add("@ToDate", DbType.String, objStudent.ToDate, ParameterDirection.Input);
            }
            // @Rcode and @Rmessage are output parameters. The seed values 0 and "" only establish
            // their types and are replaced by whatever the procedure assigns.
            sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
            sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
            cx.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentListWithFilterFeePaidFeeNotPaid_8june2024", ds, tablenames, sp);
            // The output parameters are read only after ExecuteDataSet returns, because that is
            // when their values have been filled in.
            string responseCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
            string message = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
            List<BO.Student> objStudentList = new List<BO.Student>();
                if (ds != null)
                {
                    if (ds.Tables.Count == 1)
                    {
                        // Newtonsoft writes a DataTable as a JSON array with one object per row,
                        // keyed by column name. An empty table therefore gives "[]". If the
                        // DataSet does not hold exactly one table, result keeps its initial empty
                        // string.
                        result = JsonConvert.SerializeObject(ds.Tables[0]);

                    }
                    List<BO.Student> objStudentResult = new List<BO.Student>();
                    // The "[]" of an empty table is turned into an empty string, so callers see ""
                    // both for no rows and for no table.
                    objStudentResult.Add(new BO.Student()
                    {
                        dtasstring = result == "[]" ? "" : result

                    });
                    response = new BO.ResponseStudent();
                    response.responseCode = responseCode;
                    // RecordCount reads Tables[0] directly, so this line needs at least one table
                    // in the DataSet. If none was returned, the exception raised here goes to the
                    // catch and the caller gets code "0".
                    response.RecordCount = ds.Tables[0].Rows.Count;
                    response.responseObject = objStudentResult;
                }
                return response;
        }
            catch (Exception ex)
            {
                // Every failure, from a missing setting to a bad date to a database error, ends
                // here. It yields responseCode "0", the exception's message and a null
                // responseObject in place of the partial result.
                StackTrace trace = new StackTrace();
                response = new BO.ResponseStudent();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }
        }
        /// <summary>
        /// Returns the student list filtered by class, section, branch, student and optional date
        /// range. Unlike the JSON variants, each row is mapped into a fully populated BO.Student
        /// and the procedure's message is returned as well.
        /// </summary>
        public BO.ResponseStudent GetStudentListWithFilterDatewise(BO.Student objStudent)
        {
            try
            {
                Hashtable htConnectionSettings = new Hashtable();

                htConnectionSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                string constr = Convert.ToString(htConnectionSettings["ConnectionString"]);

                CommandExecutor cx = new CommandExecutor(constr, true);
                DataSet ds = new DataSet();
                string[] tablenames = { "StudentMaster" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                sp.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                sp.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                sp.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                // This method also sends StudentId, which lets the procedure narrow the list to
                // one student. The class, section and branch filters are sent in a different order
                // from the first method, but they are named parameters.
                sp.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);

                // Dates follow the same dd-MM-yyyy to yyyy-MM-dd rewrite as in the first method. A
                // wrongly formatted date ends in the catch before the procedure runs.
                if (!String.IsNullOrEmpty(objStudent.FromDate))
                {
                    DateTime parsedTime = DateTime.ParseExact(objStudent.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    String datetime = parsedTime.ToString("yyyy-MM-dd");
                    sp.Add("@FromDate", DbType.String, datetime, ParameterDirection.Input);
                }
                else
                {
                    sp.Add("@FromDate", DbType.String, objStudent.FromDate, ParameterDirection.Input);
                }
                if (!String.IsNullOrEmpty(objStudent.ToDate))
                {
                    DateTime parsedTime1 = DateTime.ParseExact(objStudent.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    String datetime1 = parsedTime1.ToString("yyyy-MM-dd");
                    sp.Add("@ToDate", DbType.String, datetime1, ParameterDirection.Input);
                }
                else
                {
                    sp.Add("@ToDate", DbType.String, objStudent.ToDate, ParameterDirection.Input);
                }
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "",ParameterDirection.Output);
                cx.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentListWithFilter_7June2024", ds, tablenames, sp);
                string responseCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                List<BO.Student> objStudentList = new List<BO.Student>();
                if (ds != null)
                {
                    // Rows are mapped only when exactly one table comes back. Any other table
                    // count leaves objStudentList empty, and the method still returns success with
                    // the procedure's code.
                    if (ds.Tables.Count == 1)
                    {
                        // Every column named in the initializer must exist in the row, or the
                        // indexer throws and the whole call falls into the catch. String columns
                        // tolerate NULL, because Convert.ToString turns DBNull into "".
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Int32 columns without a DBNull guard must hold a value, since
                            // Convert.ToInt32 on DBNull throws. FeeGroupId and ACID become 0 and
                            // IsDnd becomes false when NULL, and the three dates become null.
                            // Non-null dates are written as dd-MM-yyyy, the same format the method
                            // accepts as input. AdmissionNo and AdmissionNumber both come from the
                            // AdmissionNumber column. Password is set to null and is never read
                            // from the row.
                            objStudentList.Add(new BO.Student()
                            {
                                StudentId = Convert.ToInt32(dr["StudentMasterId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                Gender = Convert.ToString(dr["Gender"]),
                                GenderId = Convert.ToInt32(dr["GenderId"]),
                                CityName = Convert.ToString(dr["CityName"]),
                                CityId = Convert.ToInt32(dr["CityId"]),
                                State = Convert.ToString(dr["StateName"]),
                                StateId = Convert.ToInt32(dr["StateMasterId"]),
                                CountryName = Convert.ToString(dr["CountryName"]),
                                CountryId = Convert.ToInt32(dr["CountryMasterId"]),
                                Pincode = Convert.ToString(dr["Pincode"]),
                                DOB = dr["DOB"] != DBNull.Value && dr["DOB"] != null ? Convert.ToDateTime(dr["DOB"]).ToString("dd-MM-yyyy") : null,
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                AddressLine2 = Convert.ToString(dr["AddressLine2"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                LandlineNo = Convert.ToString(dr["LandlineNo"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                SubjectList = Convert.ToString(dr["ClassSubjectList"]),
                                ClassName = Convert.ToString(dr["ClassMasterName"]),
                                ClassId = Convert.ToInt32(dr["ClassMasterId"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                HaveAppacces = Convert.ToInt32(dr["HaveAppacces"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                Section = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                AdmissionNo = Convert.ToString(dr["AdmissionNumber"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                AadharNumber = Convert.ToString(dr["AadharNumber"]),
                                BankAccountNo = Convert.ToString(dr["ParentsAccountNumber"]),
                                AnniversaryDate = dr["anniversaryDate"] != DBNull.Value && dr["anniversaryDate"] != null ? Convert.ToDateTime(dr["anniversaryDate"]).ToString("dd-MM-yyyy") : null,
                                AdmissionDate = dr["AdmissionDate"] != DBNull.Value && dr["AdmissionDate"] != null ? Convert.ToDateTime(dr["AdmissionDate"]).ToString("dd-MM-yyyy") : null,
                                CategoryId = Convert.ToInt32(dr["CategoryId"]),
                                CategoryName = Convert.ToString(dr["CategoryName"]),
                                TransportId = Convert.ToInt32(dr["TransportId"]),
                                TransportName = Convert.ToString(dr["TransportName"]),
                                TerminalId = Convert.ToInt32(dr["TerminalId"]),
                                TerminalName = Convert.ToString(dr["TerminalName"]),
                                FatherJobName = Convert.ToString(dr["FatherJobName"]),
                                FatherMaxQualificationName = Convert.ToString(dr["FatherMaxQualificationName"]),
                                MotherJobName = Convert.ToString(dr["MotherJobName"]),
                                MotherMaxQualificationName = Convert.ToString(dr["MotherMaxQualificationName"]),
                                AdmissionStatus = Convert.ToString(dr["AdmissionStatus"]),
                                FeeGroupId = dr["FeeGroupId"] != DBNull.Value && dr["FeeGroupId"] != null ? Convert.ToInt32(dr["FeeGroupId"].ToString()) : 0,
                                FeeGroupName = Convert.ToString(dr["FeeGroup"]),
                                FatherAadharNo = Convert.ToString(dr["FatherAadharNo"]),
                                MotherAadharNo = Convert.ToString(dr["MotherAadharNo"]),
                                FamilyIdNo = Convert.ToString(dr["FamilyIdNo"]),
                                ACID = dr["ACID"] != DBNull.Value && dr["ACID"] != null ? Convert.ToInt32(dr["ACID"].ToString()) : 0,
                                HouseName = Convert.ToString(dr["HouseName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                StudentType = Convert.ToString(dr["StudentType"]),
                                SRNNo = Convert.ToString(dr["SRNNo"]),
                                SubCategory = Convert.ToString(dr["SubCategory"]),
                                IsDnd = dr["IsDND"] != DBNull.Value && dr["IsDND"] != null ? Convert.ToBoolean(dr["IsDND"]) : false,
                                AppDownload = Convert.ToString(dr["AppDownload"]),
                                RegistrationNox = Convert.ToString(dr["RegistrationNox"]),
                                CbseRegNo = Convert.ToString(dr["CbseRegNo"]),
                                CbseRegNo2 = Convert.ToString(dr["CbseRegNo2"]),
                                CompanyCode = Convert.ToString(dr["CompanyCode"]),
                                Username = Convert.ToString(dr["Username"]),
                                Password = null,
                                
                            });
                        }
                    }
                }
                // On success the list is returned even when it is empty. A caller must therefore
                // look at responseObject's count, not only responseCode, to tell whether any
                // students matched.
                return new BO.ResponseStudent()
                {
                    responseCode = responseCode,
                    responseMessage = message,
                    responseObject = objStudentList
                };
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                return new BO.ResponseStudent()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }
       
        /// <summary>
        /// Returns the new-admission list for a branch, class, section and optional date range as
        /// one JSON string in dtasstring, along with RecordCount. It uses the same date handling
        /// and response shape as the fee-paid list.
        /// </summary>
        public BO.ResponseStudent GetStudentListWithFilterNewAdmissionListTwoDatewise(BO.Student objStudent)
        {
            string result = string.Empty;
            BO.ResponseStudent response = null;
            try
            {
                Hashtable htConnectionSettings = new Hashtable();

                htConnectionSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                string constr = Convert.ToString(htConnectionSettings["ConnectionString"]);

                CommandExecutor cx = new CommandExecutor(constr, true);
                DataSet ds = new DataSet();
                string[] tablenames = { "StudentMaster" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                sp.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                sp.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                sp.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);

                // A null or empty FromDate is passed through unchanged. A filled one must be
                // dd-MM-yyyy or ParseExact throws into the catch.
                if (!String.IsNullOrEmpty(objStudent.FromDate))
                {
                    DateTime parsedTime = DateTime.ParseExact(objStudent.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    String datetime = parsedTime.ToString("yyyy-MM-dd");
                    sp.Add("@FromDate", DbType.String, datetime, ParameterDirection.Input);
                }
                else
                {
                    sp.Add("@FromDate", DbType.String, objStudent.FromDate, ParameterDirection.Input);
                }
                if (!String.IsNullOrEmpty(objStudent.ToDate))
                {
                    DateTime parsedTime1 = DateTime.ParseExact(objStudent.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    String datetime1 = parsedTime1.ToString("yyyy-MM-dd");
                    sp.Add("@ToDate", DbType.String, datetime1, ParameterDirection.Input);
                }
                else
                {
                    sp.Add("@ToDate", DbType.String, objStudent.ToDate, ParameterDirection.Input);
                }

                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "",ParameterDirection.Output);
                cx.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentListWithFilterNewAdmissionListTwoDatewise", ds, tablenames, sp);
                string responseCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                List<BO.Student> objStudentList = new List<BO.Student>();
                if (ds != null)
                {
                    if (ds.Tables.Count == 1)
                    {
                        // Unlike the fee-paid variant, an empty table's "[]" is kept as it is
                        // here. Callers may therefore receive "[]" for no rows, and "" only when
                        // the table count is not exactly one.
                        result = JsonConvert.SerializeObject(ds.Tables[0]);

                    }
                    List<BO.Student> objApps = new List<BO.Student>();
                    objApps.Add(new BO.Student()
                    {
                        dtasstring = result
                    });
                    response = new BO.ResponseStudent();
                    response.responseCode = responseCode;
                    // As in the first method, RecordCount reads the first table directly and so
                    // relies on at least one table being present. Success here also leaves
                    // responseMessage unset.
                    response.RecordCount = ds.Tables[0].Rows.Count;
                    response.responseObject = objApps;
                }
                return response;
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                response = new BO.ResponseStudent();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }
        }


        /// <summary>
        /// Looks up students by admission number within a branch and returns the first table as
        /// JSON. The procedure's code and message are returned unchanged.
        /// </summary>
        public BO.ResponseStudent SeachStudentAdmWise(BO.Student objStudent)
        {
            string result = string.Empty;
            try
            {
                Hashtable htConnectionSettings = new Hashtable();
                htConnectionSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                string constr = Convert.ToString(htConnectionSettings["ConnectionString"]);
                CommandExecutor cx = new CommandExecutor(constr, true);
                DataSet ds = new DataSet();
                string[] tablenames = { "StudentMaster" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                // The admission number is sent as a string exactly as received, with no trimming
                // or format check here.
                sp.Add("@AdmNo", DbType.String, objStudent.AdmissionNo, ParameterDirection.Input);
                sp.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cx.ExecuteDataSet(CommandType.StoredProcedure, "dbo.SeachStudentAdmWise", ds, tablenames, sp);
                string responseCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                List<BO.Student> objStudentList = new List<BO.Student>();
                if (ds != null)
                {
                    // The single dtasstring entry is added only when exactly one table comes back.
                    // Otherwise responseObject is an empty list rather than an entry holding "".
                    // For an empty table the entry holds "[]".
                    if (ds.Tables.Count == 1)
                    {
                        result = JsonConvert.SerializeObject(ds.Tables[0]);
                        objStudentList.Add(new BO.Student()
                        {
                            dtasstring = result
                        });
                    }
                }
                return new BO.ResponseStudent()
                {
                    responseCode = responseCode,
                    responseMessage = message,
                    responseObject = objStudentList
                };
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                return new BO.ResponseStudent()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }
        /// <summary>
        /// Fetches common master value names for the school id in cmvSchoolid. It returns them as
        /// JSON in a single BO.Student, together with the procedure's code and message.
        /// </summary>
        public BO.ResponseStudent GetCommonMasterValueName(BO.Student objStudent)
        {
            BO.ResponseStudent response = null;
            try
            {
                string result = string.Empty;
                Hashtable htConnectionSettings = new Hashtable();
                htConnectionSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                string constr = Convert.ToString(htConnectionSettings["ConnectionString"]);
                CommandExecutor cx = new CommandExecutor(constr, true);
                DataSet ds = new DataSet();
                string[] tablenames = { "StudentMaster" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                // Only the school id is sent, so the procedure decides which master values belong
                // to that school.
                sp.Add("@Schoolid", DbType.Int32, objStudent.cmvSchoolid, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cx.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetCommonMasterValueName", ds, tablenames, sp);
                string responseCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables.Count == 1)
                    {
                        result = JsonConvert.SerializeObject(ds.Tables[0]);
                    }
                    // An entry is always added here. Its dtasstring is "" when the table count is
                    // not exactly one or the table is empty, and the JSON array otherwise.
                    List<BO.Student> objStudentResult = new List<BO.Student>();
                    objStudentResult.Add(new BO.Student()
                    {
                        dtasstring = result == "[]" ? "" : result

                    });

                    response = new BO.ResponseStudent();
                    response.responseCode = responseCode;
                    response.responseMessage = message;
                    response.responseObject = objStudentResult;
                }
                return response;
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                response = new BO.ResponseStudent();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }
        }
        /// <summary>
        /// Runs one of several notification-template actions through a single procedure, chosen by
        /// objStudent.Action. Any rows the procedure returns come back as JSON.
        /// </summary>
        public BO.ResponseStudent AddGetNotificationTemplate(BO.Student objStudent)
        {
            string result = string.Empty;
            try
            {
                Hashtable htConnectionSettings = new Hashtable();

                htConnectionSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                string constr = Convert.ToString(htConnectionSettings["ConnectionString"]);
                CommandExecutor cx = new CommandExecutor(constr, true);
                DataSet ds = new DataSet();
                // The name here contains a space. It is only passed to the executor and does not
                // affect the JSON built below.
                string[] tablenames = { "Notification Template" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                // Action is compared with case-sensitive string equality. "get", a null Action or
                // any unlisted value all fall to the final else branch, which sends a name and
                // message with no id. Every branch adds the same three parameters, so the
                // procedure always receives all of them.
                if (objStudent.Action == "Get")
                {
                    // For "Get" all three template fields are sent as DBNull, so the procedure
                    // receives no filter from this method.
                    sp.Add("@TemplateId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@TemplateName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@TemplateMessage", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objStudent.Action == "Deactivate")
                {
                    // For "Deactivate" only the template id is sent. Name and message go as
                    // DBNull.
                    sp.Add("@TemplateId", DbType.Int32, objStudent.TemplateId, ParameterDirection.Input);
                    sp.Add("@TemplateName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@TemplateMessage", DbType.String, DBNull.Value, ParameterDirection.Input);

                }
                else if (objStudent.Action == "Update")
                {
                    // For "Update" the id, name and message are all sent from the caller's object.
                    sp.Add("@TemplateId", DbType.Int32, objStudent.TemplateId, ParameterDirection.Input);
                    sp.Add("@TemplateName", DbType.String, objStudent.TemplateName, ParameterDirection.Input);
                    sp.Add("@TemplateMessage", DbType.String, objStudent.TemplateMessage, ParameterDirection.Input);

                }
                else
                {
                    // Any other Action sends the id as DBNull with the caller's name and message.
                    // An insert-style call therefore needs no id.
                    sp.Add("@TemplateId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@TemplateName", DbType.String, objStudent.TemplateName, ParameterDirection.Input);
                    sp.Add("@TemplateMessage", DbType.String, objStudent.TemplateMessage, ParameterDirection.Input);
                }



                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cx.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[AddGetNotificationTemplate]", ds, tablenames, sp);
                string responseCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                List<BO.Student> objStudentList = new List<BO.Student>();

                if (ds != null)
                {
                    if (ds.Tables.Count == 1)
                    {
                        // Actions whose procedure returns no single table leave objStudentList
                        // empty. The caller then relies on responseCode and responseMessage to
                        // learn the outcome.
                        result = JsonConvert.SerializeObject(ds.Tables[0]);
                        objStudentList.Add(new BO.Student()
                        {
                            dtasstring = result
                        });
                    }
                }
                return new BO.ResponseStudent()
                {
                    responseCode = responseCode,
                    responseMessage = message,
                    responseObject = objStudentList
                };
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                return new BO.ResponseStudent()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }
        /// <summary>
        /// Assigns the bus number in BusNo2 to every student in objStudent.StudentList for a
        /// branch. It passes all student ids as one table-valued parameter, so the procedure
        /// handles the whole batch in a single call.
        /// </summary>
        public BO.ResponseStudent AddUpdateStudentBusNo(BO.Student objStudent)
        {
            BO.ResponseStudent response = null;
            try
            {
                Hashtable htConnectionSettings = new Hashtable();

                htConnectionSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                string constr = Convert.ToString(htConnectionSettings["ConnectionString"]);
                CommandExecutor cx = new CommandExecutor(constr, true);
                DataSet ds = new DataSet();
                string[] tablenames = { "Question" };
                // DataTable.Columns.Add with only a name creates a string column. Each id is
                // therefore stored as text in the table sent to the procedure.
                DataTable StudentList = new DataTable();
                StudentList.Columns.Add("StudentId");
                // A null StudentList makes the foreach throw, and the catch returns code "0". An
                // empty list sends a table with no rows.
                foreach (BO.StudentList objstudentlist in objStudent.StudentList)
                {
                    StudentList.Rows.Add(objstudentlist.StudentId);
                }
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                // AddSQL with SqlDbType.Structured sends the DataTable as a table-valued
                // parameter. Its single StudentId column has to match the table type the procedure
                // declares for @StudentList.
                sp.AddSQL("@StudentList", SqlDbType.Structured, StudentList, ParameterDirection.Input);
                sp.Add("@BusNo2", DbType.String, objStudent.BusNo2, ParameterDirection.Input);
                sp.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDBQuery runs the procedure without filling the DataSet. The outcome is
                // known only from the output parameters read next.
                cx.ExecuteDBQuery(CommandType.StoredProcedure, "[dbo].[AddUpdateStudentBusNo]", sp);
                string responseCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                List<BO.Student> objStudentList = new List<BO.Student>();
                // The return code is echoed back through StudentId. It must therefore convert to
                // an integer, and a code that does not parse throws into the catch.
                objStudentList.Add(new BO.Student()
                {
                    StudentId = Convert.ToInt32(responseCode)
                });
                response = new BO.ResponseStudent();
                response.responseCode = responseCode;
                response.responseMessage = message;
                response.responseObject = objStudentList;
            }
            catch (Exception ex)
            {
                response = new BO.ResponseStudent();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }
            // The success path returns after the try block. The catch returns on its own, so this
            // line is reached only when no exception occurred.
            return response;
        }
        /// <summary>
        /// Sends a branch id and a letter number to the procedure, which can save or return letter
        /// numbers. Each returned row becomes a BO.Student carrying only BranchId and LetterNo.
        /// </summary>
        public BO.ResponseStudent GetSaveLetterNo(BO.Student objStudent)
        {
            try
            {
                Hashtable htConnectionSettings = new Hashtable();

                htConnectionSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                string constr = Convert.ToString(htConnectionSettings["ConnectionString"]);
                CommandExecutor cx = new CommandExecutor(constr, true);
                DataSet ds = new DataSet();
                string[] tablenames = { "StudentMaster" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                // LetterNo is sent as Int32, and the procedure decides from this value and the
                // branch which letter number rows to return.
                sp.Add("@LetterNo", DbType.Int32, objStudent.LetterNo, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cx.ExecuteDataSet(CommandType.StoredProcedure, "GetSaveLetterNo", ds, tablenames, sp);
                string responseCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                List<BO.Student> objStudentList = new List<BO.Student>();
                if (ds != null)
                {
                    if (ds.Tables.Count == 1)
                    {
                        // Each row must have non-null BranchId and LetterNo columns, since
                        // Convert.ToInt32 on DBNull throws and the whole response becomes code
                        // "0". If the table count is not exactly one, the list stays empty.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objStudentList.Add(new BO.Student()
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                LetterNo = Convert.ToInt32(dr["LetterNo"]),
                            });
                        }

                    }

                }
                return new BO.ResponseStudent()
                {
                    responseCode = responseCode,
                    responseMessage = message,
                    responseObject = objStudentList
                };
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                return new BO.ResponseStudent()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }
        /// <summary>
        /// Returns students across several branches as JSON. The branches are selected by the
        /// single string in BranchIdSelected rather than by one integer id.
        /// </summary>
        public BO.ResponseStudent GetStudentofMultipleBranch(BO.Student objStudent)
        {
            string result = string.Empty;
            try
            {
                Hashtable htConnectionSettings = new Hashtable();

                htConnectionSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                string constr = Convert.ToString(htConnectionSettings["ConnectionString"]);
                CommandExecutor cx = new CommandExecutor(constr, true);
                DataSet ds = new DataSet();
                string[] tablenames = { "StudentIdList" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                // BranchIdSelected is sent as one string parameter exactly as received. Splitting
                // it into individual branch ids is left to the procedure.
                sp.Add("@BranchIdSelected", DbType.String, objStudent.BranchIdSelected, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cx.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GetStudentofMultipleBranch]", ds, tablenames, sp);
                string responseCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                List<BO.Student> objStudentList = new List<BO.Student>();
                if (ds != null)
                {
                    if (ds.Tables.Count == 1)
                    {
                        // As in the other JSON methods, the dtasstring entry exists only when
                        // exactly one table comes back. An empty table yields "[]", not "".
                        result = JsonConvert.SerializeObject(ds.Tables[0]);
                        objStudentList.Add(new BO.Student()
                        {
                            dtasstring = result
                        });
                    }
                }
                return new BO.ResponseStudent()
                {
                    responseCode = responseCode,
                    responseMessage = message,
                    responseObject = objStudentList
                };
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                return new BO.ResponseStudent()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }
    }
}
