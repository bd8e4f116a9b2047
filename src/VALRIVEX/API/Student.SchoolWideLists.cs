/*
 * Loads student lists for a school by calling SQL Server stored procedures and returning the
 * results in a ResponseStudent envelope. Each method follows the same sequence: read the
 * connection string from the web application's shared settings, fill a parameter set from the
 * incoming Student object, run the procedure into a DataSet, then read the @Rcode and @Rmessage
 * output values. Two methods turn each result row into a fully populated Student object, one
 * returns a smaller set of fields, and two hand back the whole result table as one JSON string.
 * Any exception is caught and reported as response code "0" with the exception text.
 */
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;
using BusinessLayer.VALRIVEX.BO;
using System.Globalization;
using Newtonsoft.Json;

namespace BusinessLayer.VALRIVEX.API
{
    public partial class Student : Common
    {
        /// <summary>
        /// Returns the deactivated-student list for the filters on objStudent, optionally limited
        /// by a FromDate/ToDate range. On success the response carries the procedure's own code and
        /// message and one Student per result row. An empty list means the procedure returned no
        /// rows, or did not return exactly one result set.
        /// </summary>
        public ResponseStudent GetDeActiveStudentListWithSchoolID(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {
            try
            {

                Hashtable hashTalble = new Hashtable();
                // The connection string comes from a Hashtable stored under "Setting" in
                // HttpContext.Current.Application, so this call needs a live ASP.NET request.
                // Without a request context, a missing entry or a value of the wrong type makes
                // this line throw, and the catch block below turns that into response code "0".
                CommandExecutor cmdExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsRes = new DataSet();
                // Passed to ExecuteDataSet as the name for the first result table. The code reads
                // the table by index, so the name only labels it.
                string[] tableName = new string[] { "StudentMaster" };
                SpParameters spParameter = new SpParameters(RdbmsType.SqlServer);

                // The procedure selects its filtering mode from @Action. ClassId, SectionId,
                // BranchId and StudentId are passed through unchanged, so any filtering or "all"
                // meaning of zero values depends on the procedure.
                spParameter.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                spParameter.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                spParameter.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                spParameter.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                spParameter.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);
                spParameter.Add("@SchoolId", DbType.Int32, objStudent.SchoolId, ParameterDirection.Input);
                // Callers send dates as day-month-year with dashes, and the procedure receives
                // them as ISO year-month-day strings. ParseExact requires exactly two-digit day
                // and month and a four-digit year. A single-digit day without a leading zero
                // throws FormatException and ends in the catch block. A null or empty FromDate
                // sends DBNull, leaving that end of the range open.
                if (!string.IsNullOrEmpty(objStudent.FromDate))
                {
                    DateTime dtFrom =DateTime.ParseExact(objStudent.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    // The date is re-formatted as text, not passed as a DateTime, so the procedure
                    // compares or converts a string in the fixed yyyy-MM-dd layout no matter what
                    // the server culture is.
                    spParameter.Add("@FromDate", DbType.String, dtFrom.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    spParameter.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // ToDate follows the same rules as FromDate. Each end of the range is handled
                // separately, so supplying only one of the two dates is allowed.
                if (!string.IsNullOrEmpty(objStudent.ToDate))
                {
                    DateTime dtTo = DateTime.ParseExact(objStudent.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    spParameter.Add("@ToDate", DbType.String, dtTo.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    spParameter.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                // @Rcode and @Rmessage are output parameters. The procedure sets them, and they
                // are read back below through GetOutputParamValue after execution. The initial 0
                // and empty string only seed the parameters.
                spParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetDeActiveStudentListWithSchoolId", dsRes, tableName, spParameter);
                // Convert.ToString turns the Int16 output into text such as "1". A null output
                // becomes an empty string rather than throwing.
                string strResCode = Convert.ToString(spParameter.GetOutputParamValue("@Rcode"));
                string strResMessage = Convert.ToString(spParameter.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                if (dsRes != null)
                {
                    // Rows are mapped only when the procedure returns exactly one result set. With
                    // zero or several sets the method still returns success using the procedure's
                    // code and message, but with an empty list.
                    if (dsRes.Tables.Count == 1)
                    {
                        foreach (DataRow row in dsRes.Tables[0].Rows)
                        {
                            // Convert.ToInt32 on a DBNull column throws InvalidCastException. That
                            // means every integer column mapped directly here (GenderId, CityId,
                            // ClassMasterId, SectionId and the rest) must be non-null in every
                            // row, or the whole call falls into the catch block. Convert.ToString
                            // turns DBNull into an empty string, so text columns tolerate nulls.
                            // DOB, anniversaryDate and AdmissionDate become null when empty and
                            // otherwise dd-MM-yyyy text. FeeGroupId and ACID fall back to 0 when
                            // null. DeactivatedDateTime goes through Convert.ToString, so if the
                            // column holds a date value its text follows the server's current
                            // culture rather than dd-MM-yyyy.
                            objStudentList.Add(new BusinessLayer.VALRIVEX.BO.Student
                            {
                                StudentId = Convert.ToInt32(row["StudentMasterId"]),
                                StudentName = Convert.ToString(row["StudentName"]),
                                EnrollmentNo = Convert.ToString(row["EnrollmentNo"]),
                                Gender = Convert.ToString(row["Gender"]),
                                GenderId = Convert.ToInt32(row["GenderId"]),
                                CityName = Convert.ToString(row["CityName"]),
                                CityId = Convert.ToInt32(row["CityId"]),
                                State = Convert.ToString(row["StateName"]),
                                StateId = Convert.ToInt32(row["StateMasterId"]),
                                CountryName = Convert.ToString(row["CountryName"]),
                                CountryId = Convert.ToInt32(row["CountryMasterId"]),
                                Pincode = Convert.ToString(row["Pincode"]),
                                DOB = row["DOB"] == DBNull.Value || row["DOB"] == null ? (string)null : Convert.ToDateTime(row["DOB"]).ToString("dd-MM-yyyy"),
                                AddressLine1 = Convert.ToString(row["AddressLine1"]),
                                AddressLine2 = Convert.ToString(row["AddressLine2"]),
                                MobileNo1 = Convert.ToString(row["MobileNo1"]),
                                MobileNo2 = Convert.ToString(row["MobileNo2"]),
                                LandlineNo = Convert.ToString(row["LandlineNo"]),
                                FatherName = Convert.ToString(row["FatherName"]),
                                MotherName = Convert.ToString(row["MotherName"]),
                                SubjectList = Convert.ToString(row["ClassSubjectList"]),
                                ClassName = Convert.ToString(row["ClassMasterName"]),
                                ClassId = Convert.ToInt32(row["ClassMasterId"]),
                                IsActive = Convert.ToInt32(row["IsActive"]),
                                HaveAppacces = Convert.ToInt32(row["HaveAppacces"]),
                                BranchId = Convert.ToInt32(row["BranchId"]),
                                BranchName = Convert.ToString(row["BranchName"]),
                                Section = Convert.ToString(row["SectionName"]),
                                SectionId = Convert.ToInt32(row["SectionId"]),
                                RollNo = Convert.ToString(row["RollNo"]),
                                AdmissionNo = Convert.ToString(row["AdmissionNumber"]),
                                AadharNumber = Convert.ToString(row["AadharNumber"]),
                                BankAccountNo = Convert.ToString(row["ParentsAccountNumber"]),
                                AnniversaryDate = row["anniversaryDate"] == DBNull.Value || row["anniversaryDate"] == null ? (string)null : Convert.ToDateTime(row["anniversaryDate"]).ToString("dd-MM-yyyy"),
                                AdmissionDate = row["AdmissionDate"] == DBNull.Value || row["AdmissionDate"] == null ? (string)null : Convert.ToDateTime(row["AdmissionDate"]).ToString("dd-MM-yyyy"),
                                CategoryId = Convert.ToInt32(row["CategoryId"]),
                                CategoryName = Convert.ToString(row["CategoryName"]),
                                TransportId = Convert.ToInt32(row["TransportId"]),
                                TransportName = Convert.ToString(row["TransportName"]),
                                TerminalId = Convert.ToInt32(row["TerminalId"]),
                                TerminalName = Convert.ToString(row["TerminalName"]),
                                FatherJobName = Convert.ToString(row["FatherJobName"]),
                                FatherMaxQualificationName = Convert.ToString(row["FatherMaxQualificationName"]),
                                MotherJobName = Convert.ToString(row["MotherJobName"]),
                                MotherMaxQualificationName = Convert.ToString(row["MotherMaxQualificationName"]),
                                AdmissionStatus = Convert.ToString(row["AdmissionStatus"]),
                                FeeGroupId = row["FeeGroupId"] == DBNull.Value || row["FeeGroupId"] == null ? 0 : Convert.ToInt32(row["FeeGroupId"].ToString()),
                                FeeGroupName = Convert.ToString(row["FeeGroup"]),
                                FatherAadharNo = Convert.ToString(row["FatherAadharNo"]),
                                MotherAadharNo = Convert.ToString(row["MotherAadharNo"]),
                                FamilyIdNo = Convert.ToString(row["FamilyIdNo"]),
                                ACID = row["ACID"] == DBNull.Value || row["ACID"] == null ? 0 : Convert.ToInt32(row["ACID"].ToString()),
                                HouseName = Convert.ToString(row["HouseName"]),
                                ImagePath = Convert.ToString(row["ImagePath"]),
                                StudentType = Convert.ToString(row["StudentType"]),
                                SRNNo = Convert.ToString(row["SRNNo"]),
                                SubCategory = Convert.ToString(row["SubCategory"]),
                                AppDownload = Convert.ToString(row["AppDownload"]),
                                DeActiveStatus = Convert.ToString(row["DeActiveStatus"]),
                                DeActivateRemarks = Convert.ToString(row["DeActiveRemarks"]),
                                DeactivatedBy = Convert.ToString(row["DeactivatedBy"]),
                                DeactivatedDateTime = Convert.ToString(row["DeactivatedDateTime"])
                            });
                        }
                    }
                }
                // A result of this form only means no exception occurred. Whether the procedure
                // itself reported success is left for the caller to judge from responseCode and
                // responseMessage.
                return new ResponseStudent { responseCode = strResCode, responseMessage = strResMessage, responseObject = objStudentList };

            }
            catch (Exception ex)
            {
                StackTrace frame = new StackTrace();
                // Every failure, including a connection, parse, cast or missing-column error, is
                // reported the same way: code "0", the exception message, and a null
                // responseObject. Callers must therefore check for null before reading the list.
                return new ResponseStudent { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }

        }
        /// <summary>
        /// Returns the filtered student list for a school with the same inputs as the deactivated
        /// list, minus the date range. Each row also carries DND, registration, board registration,
        /// company code and username fields.
        /// </summary>
        public ResponseStudent GetStudentListWithFilterWithSchoolID2(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {
            try
            {

                Hashtable hashTalble = new Hashtable();
                // Uses the same Application["Setting"] connection-string lookup as the other
                // methods, so the same request-context requirement applies.
                CommandExecutor cmdExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsRes = new DataSet();
                string[] tableName = new string[] { "StudentMaster" };
                SpParameters spParameter = new SpParameters(RdbmsType.SqlServer);

                // There are no date parameters here. The procedure filters only on Action, class,
                // section, branch, student and school.
                spParameter.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                spParameter.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                spParameter.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                spParameter.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                spParameter.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);
                spParameter.Add("@SchoolId", DbType.Int32, objStudent.SchoolId, ParameterDirection.Input);
                spParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The output parameters are populated only after this call completes, which is why
                // @Rcode and @Rmessage are read on the next lines and not before.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentListWithFilterWithSchoolID2", dsRes, tableName, spParameter);
                string strResCode = Convert.ToString(spParameter.GetOutputParamValue("@Rcode"));
                string strResMessage = Convert.ToString(spParameter.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                if (dsRes != null)
                {
                    // As in the deactivated list, rows are mapped only when exactly one result set
                    // comes back. Otherwise the list is returned empty alongside the procedure's
                    // code and message.
                    if (dsRes.Tables.Count == 1)
                    {
                        foreach (DataRow row in dsRes.Tables[0].Rows)
                        {
                            // The null rules match the deactivated list. Directly converted
                            // integer columns must be non-null, text columns become empty strings,
                            // and the three date columns become null or dd-MM-yyyy. AdmissionNo
                            // and AdmissionNumber are both filled from the same AdmissionNumber
                            // column. IsDnd is false when IsDND is null and otherwise goes through
                            // Convert.ToBoolean, which accepts a SQL bit (bool) or a nonzero/zero
                            // number.
                            objStudentList.Add(new BusinessLayer.VALRIVEX.BO.Student
                            {
                                StudentId = Convert.ToInt32(row["StudentMasterId"]),
                                StudentName = Convert.ToString(row["StudentName"]),
                                EnrollmentNo = Convert.ToString(row["EnrollmentNo"]),
                                Gender = Convert.ToString(row["Gender"]),
                                GenderId = Convert.ToInt32(row["GenderId"]),
                                CityName = Convert.ToString(row["CityName"]),
                                CityId = Convert.ToInt32(row["CityId"]),
                                State = Convert.ToString(row["StateName"]),
                                StateId = Convert.ToInt32(row["StateMasterId"]),
                                CountryName = Convert.ToString(row["CountryName"]),
                                CountryId = Convert.ToInt32(row["CountryMasterId"]),
                                Pincode = Convert.ToString(row["Pincode"]),
                                DOB = row["DOB"] == DBNull.Value || row["DOB"] == null ? (string)null : Convert.ToDateTime(row["DOB"]).ToString("dd-MM-yyyy"),
                                AddressLine1 = Convert.ToString(row["AddressLine1"]),
                                AddressLine2 = Convert.ToString(row["AddressLine2"]),
                                MobileNo1 = Convert.ToString(row["MobileNo1"]),
                                MobileNo2 = Convert.ToString(row["MobileNo2"]),
                                LandlineNo = Convert.ToString(row["LandlineNo"]),
                                FatherName = Convert.ToString(row["FatherName"]),
                                MotherName = Convert.ToString(row["MotherName"]),
                                SubjectList = Convert.ToString(row["ClassSubjectList"]),
                                ClassName = Convert.ToString(row["ClassMasterName"]),
                                ClassId = Convert.ToInt32(row["ClassMasterId"]),
                                IsActive = Convert.ToInt32(row["IsActive"]),
                                HaveAppacces = Convert.ToInt32(row["HaveAppacces"]),
                                BranchId = Convert.ToInt32(row["BranchId"]),
                                BranchName = Convert.ToString(row["BranchName"]),
                                Section = Convert.ToString(row["SectionName"]),
                                SectionId = Convert.ToInt32(row["SectionId"]),
                                RollNo = Convert.ToString(row["RollNo"]),
                                AdmissionNo = Convert.ToString(row["AdmissionNumber"]),
                                AdmissionNumber = Convert.ToString(row["AdmissionNumber"]),
                                AadharNumber = Convert.ToString(row["AadharNumber"]),
                                BankAccountNo = Convert.ToString(row["ParentsAccountNumber"]),
                                AnniversaryDate = row["anniversaryDate"] == DBNull.Value || row["anniversaryDate"] == null ? (string)null : Convert.ToDateTime(row["anniversaryDate"]).ToString("dd-MM-yyyy"),
                                AdmissionDate = row["AdmissionDate"] == DBNull.Value || row["AdmissionDate"] == null ? (string)null : Convert.ToDateTime(row["AdmissionDate"]).ToString("dd-MM-yyyy"),
                                CategoryId = Convert.ToInt32(row["CategoryId"]),
                                CategoryName = Convert.ToString(row["CategoryName"]),
                                TransportId = Convert.ToInt32(row["TransportId"]),
                                TransportName = Convert.ToString(row["TransportName"]),
                                TerminalId = Convert.ToInt32(row["TerminalId"]),
                                TerminalName = Convert.ToString(row["TerminalName"]),
                                FatherJobName = Convert.ToString(row["FatherJobName"]),
                                FatherMaxQualificationName = Convert.ToString(row["FatherMaxQualificationName"]),
                                MotherJobName = Convert.ToString(row["MotherJobName"]),
                                MotherMaxQualificationName = Convert.ToString(row["MotherMaxQualificationName"]),
                                AdmissionStatus = Convert.ToString(row["AdmissionStatus"]),
                                FeeGroupId = row["FeeGroupId"] == DBNull.Value || row["FeeGroupId"] == null ? 0 : Convert.ToInt32(row["FeeGroupId"].ToString()),
                                FeeGroupName = Convert.ToString(row["FeeGroup"]),
                                FatherAadharNo = Convert.ToString(row["FatherAadharNo"]),
                                MotherAadharNo = Convert.ToString(row["MotherAadharNo"]),
                                FamilyIdNo = Convert.ToString(row["FamilyIdNo"]),
                                ACID = row["ACID"] == DBNull.Value || row["ACID"] == null ? 0 : Convert.ToInt32(row["ACID"].ToString()),
                                HouseName = Convert.ToString(row["HouseName"]),
                                ImagePath = Convert.ToString(row["ImagePath"]),
                                StudentType= Convert.ToString(row["StudentType"]),
                                SRNNo = Convert.ToString(row["SRNNo"]),
                                SubCategory = Convert.ToString(row["SubCategory"]),
                                IsDnd = row["IsDND"] != DBNull.Value && row["IsDND"] != null ? Convert.ToBoolean(row["IsDND"]) : false,
                                AppDownload = Convert.ToString(row["AppDownload"]),
                                RegistrationNox = Convert.ToString(row["RegistrationNox"]),
                                CbseRegNo = Convert.ToString(row["CbseRegNo"]),
                                CbseRegNo2 = Convert.ToString(row["CbseRegNo2"]),
                                CompanyCode = Convert.ToString(row["CompanyCode"]),
                                Username = Convert.ToString(row["Username"]),

                            });
                        }
                    }
                }
                // This success response has the same shape as in the deactivated list, so callers
                // can handle both methods' results with the same code.
                return new ResponseStudent { responseCode = strResCode, responseMessage = strResMessage, responseObject = objStudentList };

            }
            catch (Exception ex)
            {
                StackTrace frame = new StackTrace();
                // On failure the response is code "0" with the exception text and a null list, as
                // in the other methods.
                return new ResponseStudent { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }

        }
        /// <summary>
        /// Returns the fee-paid/fee-not-paid student list without mapping it to typed fields. The
        /// whole first result table is serialized to JSON and placed in the dtasstring property of
        /// a single Student, and the row count is reported separately in RecordCount.
        /// </summary>
        public ResponseStudent GetStudentListWithFilterFeePaidFeeNotPaidWithSchoolId(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {
            // Stays null unless the DataSet check below passes, so null is what the method would
            // return if that branch were skipped.
            ResponseStudent response = null;
            // Stays empty unless exactly one result set is returned. In that case the wrapper
            // Student carries an empty string in dtasstring.
            string JSONresult = string.Empty;
            
            try
            {


                Hashtable hashTalble = new Hashtable();
                CommandExecutor cmdExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsRes = new DataSet();
                string[] tableName = new string[] { "StudentMaster" };
                SpParameters spParameter = new SpParameters(RdbmsType.SqlServer);

                // Unlike the list methods, this one sends no StudentId. It filters by Action,
                // branch, class, section and school only.
                spParameter.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                spParameter.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                spParameter.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                spParameter.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                spParameter.Add("@SchoolId", DbType.Int32, objStudent.SchoolId, ParameterDirection.Input);
                spParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure fills dsRes, and its output code and message are read back
                // immediately afterwards.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentListWithFilterFeePaidFeeNotPaidwithSchoolId", dsRes, tableName, spParameter);
                string strResCode = Convert.ToString(spParameter.GetOutputParamValue("@Rcode"));
                string strResMessage = Convert.ToString(spParameter.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();
              
                if (dsRes != null)
                {
                    if (dsRes.Tables.Count == 1)
                    {
                      // Json.NET writes a DataTable as an array of objects, one per row, with
                      // column names as keys. The client therefore receives the procedure's
                      // columns exactly as named there.
                      JSONresult = JsonConvert.SerializeObject(dsRes.Tables[0]);
                    }
                    // The JSON is wrapped in a one-element Student list so the result fits the
                    // same responseObject shape as the typed list methods. Callers read element 0
                    // and parse dtasstring.
                    List<BusinessLayer.VALRIVEX.BO.Student> newstudent = new List<BusinessLayer.VALRIVEX.BO.Student>();
                    newstudent.Add(new BusinessLayer.VALRIVEX.BO.Student
                    {
                        dtasstring = (JSONresult == "[]" ? "" : JSONresult)
                 });
                    response = new ResponseStudent();
                    response.responseCode = strResCode;
                    // RecordCount gives the number of rows in the first result table, so callers
                    // can size or page the data without parsing the JSON. Only responseCode,
                    // RecordCount and responseObject are set on this path.
                    response.RecordCount = dsRes.Tables[0].Rows.Count;
                    response.responseObject = newstudent;
         
                }
                return response;

            }
            catch (Exception ex)
            {
                StackTrace frame = new StackTrace();
                // On failure a fresh response is built with code "0", the exception text and a
                // null responseObject, the same convention the other methods use.
                response = new ResponseStudent();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }

        }
        /// <summary>
        /// Returns the data behind the identity-card report for a branch, class and section as one
        /// JSON string held in ICardDetailJSON of a single wrapper Student, together with the
        /// procedure's code, message and row count.
        /// </summary>
        public ResponseStudent GetICardReport(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {
            string JSONresult = string.Empty;
            // The response is created up front and filled after execution. The catch block
            // replaces it with a new instance, so no partly filled success response leaks out of a
            // failure.
            ResponseStudent response = new ResponseStudent();
            try
            {

                Hashtable hashTalble = new Hashtable();
                CommandExecutor cmdExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsRes = new DataSet();
                string[] tableName = new string[] { "StudentMaster" };
                SpParameters spParameter = new SpParameters(RdbmsType.SqlServer);

                // Only BranchId, ClassId and SectionId are sent. This procedure takes no Action,
                // SchoolId or StudentId.
                spParameter.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                spParameter.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                spParameter.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                spParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure name is schema-qualified and bracketed, unlike the other calls,
                // and is executed as a stored procedure through the same CommandExecutor path.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[ICardReport]", dsRes, tableName, spParameter);
                string strResCode = Convert.ToString(spParameter.GetOutputParamValue("@Rcode"));
                string strResMessage = Convert.ToString(spParameter.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();

                // JSON is produced only when the first table has at least one row. With no rows,
                // ICardDetailJSON keeps the empty string instead of "[]".
                if (dsRes != null && dsRes.Tables[0].Rows.Count>0)
                {
                    JSONresult = JsonConvert.SerializeObject(dsRes.Tables[0]);
                }
                List<BusinessLayer.VALRIVEX.BO.Student> newstudent = new List<BusinessLayer.VALRIVEX.BO.Student>();
                // The JSON array holds one object per result row, keyed by the procedure's column
                // names, wrapped in a single-element list to match the responseObject shape.
                newstudent.Add(new BusinessLayer.VALRIVEX.BO.Student { ICardDetailJSON = JSONresult });
                response.responseCode = strResCode;
                response.responseMessage = strResMessage;
                response.responseObject = newstudent;
                // RecordCount is the row count of the first table and is 0 when the report
                // returned no rows, matching the empty ICardDetailJSON case.
                response.RecordCount = dsRes.Tables[0].Rows.Count;
                return response;
            }
            catch (Exception ex)
            {
                StackTrace frame = new StackTrace();
                // A failure discards the response built earlier and returns code "0" with the
                // exception message and a null responseObject.
                response = new ResponseStudent();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }

        }
        /// <summary>
        /// Returns a reduced student profile list with personal, class, house, transport, physical
        /// and contact details for the given school, class, section, branch, student and Action.
        /// Ids are not mapped.
        /// </summary>
        public ResponseStudent GETStudentBasicDetailsList(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {
            try
            {
                Hashtable hashTalble = new Hashtable();
                CommandExecutor cmdExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsRes = new DataSet();
                string[] tableName = new string[] { "StudentMaster" };
                SpParameters spParameter = new SpParameters(RdbmsType.SqlServer);

                // The parameters are added in a different order here than in the other methods.
                // Stored procedure parameters are matched by name, so the order carries no meaning
                // as long as each name matches the procedure.
                spParameter.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                spParameter.Add("@SchoolId", DbType.Int32, objStudent.SchoolId, ParameterDirection.Input);
                spParameter.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                spParameter.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                spParameter.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                spParameter.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);
                spParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure's output code and message are read back after this call, as in the
                // other methods.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentBasicDetailsList", dsRes, tableName, spParameter);
                string strResCode = Convert.ToString(spParameter.GetOutputParamValue("@Rcode"));
                string strResMessage = Convert.ToString(spParameter.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                if (dsRes != null)
                {
                    // Rows are mapped only when exactly one result set is returned. Otherwise the
                    // caller gets an empty list with the procedure's code and message.
                    if (dsRes.Tables.Count == 1)
                    {
                        foreach (DataRow row in dsRes.Tables[0].Rows)
                        {
                            // Every column here except the date columns and PermanentEducationNum
                            // goes through Convert.ToString, so nulls become empty strings and no
                            // integer conversion can fail. DOB and AdmissionDate become null or
                            // dd-MM-yyyy text. PermanentEducationNum is read as a 64-bit number
                            // and becomes 0 when null, so values beyond the Int32 range are kept.
                            // height and weight are read with lowercase column names and carried
                            // as text.
                            objStudentList.Add(new BusinessLayer.VALRIVEX.BO.Student
                            {
                                StudentName = Convert.ToString(row["StudentName"]),
                                Gender = Convert.ToString(row["Gender"]),
                                CityName = Convert.ToString(row["CityName"]),
                                State = Convert.ToString(row["StateName"]),
                                DOB = row["DOB"] == DBNull.Value || row["DOB"] == null ? (string)null : Convert.ToDateTime(row["DOB"]).ToString("dd-MM-yyyy"),
                                AddressLine1 = Convert.ToString(row["AddressLine1"]),
                                MobileNo1 = Convert.ToString(row["MobileNo1"]),
                                MobileNo2 = Convert.ToString(row["MobileNo2"]),
                                FatherName = Convert.ToString(row["FatherName"]),
                                MotherName = Convert.ToString(row["MotherName"]),
                                ClassName = Convert.ToString(row["ClassMasterName"]),
                                Section = Convert.ToString(row["SectionName"]),
                                RollNo = Convert.ToString(row["RollNo"]),
                                AdmissionNo = Convert.ToString(row["AdmissionNumber"]),
                                AdmissionDate = row["AdmissionDate"] == DBNull.Value || row["AdmissionDate"] == null ? (string)null : Convert.ToDateTime(row["AdmissionDate"]).ToString("dd-MM-yyyy"),
                                AadharNumber = Convert.ToString(row["AadharNumber"]),
                                HouseName = Convert.ToString(row["HouseName"]),
                                SRNNo = Convert.ToString(row["SRNNo"]),
                                BusNo = Convert.ToString(row["BusNo"]),
                                Height = Convert.ToString(row["height"]),
                                Weight = Convert.ToString(row["weight"]),
                                BloodGroup = Convert.ToString(row["BloodGroup"]),
                                FamilyIdNo = Convert.ToString(row["FamilyIdNo"]),
                                EmailId = Convert.ToString(row["EmailId"]),
                                PermanentEducationNum = row["PermanentEducationNum"] == DBNull.Value || row["PermanentEducationNum"] == null ? 0 : Convert.ToInt64(row["PermanentEducationNum"])
                            });
                        }
                    }
                }
                // Callers receive the mapped rows together with the procedure's own code and
                // message, and must check the code to tell a real success from a procedure-level
                // failure.
                return new ResponseStudent { responseCode = strResCode, responseMessage = strResMessage, responseObject = objStudentList };

            }
            catch (Exception ex)
            {
                StackTrace frame = new StackTrace();
                // Any exception yields code "0", the exception message and a null list, so a null
                // responseObject is how callers recognise this failure path.
                return new ResponseStudent { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }

        }
    }


}
