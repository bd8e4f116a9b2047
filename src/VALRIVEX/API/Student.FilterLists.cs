/*
 * Loads filtered student lists for a school system by calling SQL Server stored procedures and
 * shaping their results into a ResponseStudent. Every method follows the same path: read the
 * connection string from the application's "Setting" table, fill an SpParameters set from the
 * incoming BO.Student, run one procedure into a DataSet, then read back the @Rcode and @Rmessage
 * output values. Three methods turn each row of the single returned table into a BO.Student in a
 * list. The fee-paid and new-admission methods instead serialize the whole table to JSON and
 * return it inside one BO.Student. Any exception inside the try blocks becomes a response with
 * code "0" and the exception text, so these methods report failure through the response rather
 * than by throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.Globalization;
using System.Web;
using BusinessLayer.VALRIVEX.BO;
using dal;
using Newtonsoft.Json;
using System.Configuration;
namespace BusinessLayer.VALRIVEX.API
{
    public partial class Student : Common
    {
        /// <summary>
        /// Returns one BO.Student per row of SP_GETStudentListWithFilter, filtered by action,
        /// class, section, branch and student id. Most integer columns are converted without a
        /// DBNull check. A row with a null in, for example, CityId makes Convert.ToInt32 throw
        /// InvalidCastException, and the whole call ends in the catch with code "0" and no list,
        /// not just the bad row being skipped.
        /// </summary>
        public ResponseStudent GetStudentListWithFilter(BO.Student objStudent)
        {
            try
            {
                Hashtable ht = new Hashtable();
                // The connection string is read from a Hashtable stored under "Setting" in ASP.NET
                // application state, so this only works during a request. Outside one,
                // HttpContext.Current is null and the resulting NullReferenceException is caught
                // below.
                CommandExecutor oCmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsTemp = new DataSet();

                // Name given to the first table the procedure returns; the mapping below reads
                // that table by index 0 rather than by this name.
                string[] TableName = { "StudentMaster" };

                SpParameters oParameters = new SpParameters(RdbmsType.SqlServer);
                // Filter values are passed exactly as the caller set them, with no validation
                // here, so zeros or empty strings left in objStudent reach the procedure
                // unchanged.
                oParameters.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                oParameters.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                oParameters.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                oParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                oParameters.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);

                // Output parameters must be registered before execution so their values can be
                // read back afterwards; 0 and the empty string are only the initial values sent
                // in.
                oParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                oParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Fills dsTemp in place; the stored procedure's output parameters are only
                // readable from oParameters after this call returns.
                oCmd.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentListWithFilter", dsTemp, TableName, oParameters);
                // Convert.ToString turns the Int16 output into text, so 1 becomes "1", and a null
                // value becomes an empty string instead of throwing.
                string rCode = Convert.ToString(oParameters.GetOutputParamValue("@Rcode")); //  Getting output paramerters of the stored procedure
                string rMessage = Convert.ToString(oParameters.GetOutputParamValue("@Rmessage"));



                // Starts empty, so a successful call whose procedure returns no rows still yields
                // an empty list, not null.
                List<BO.Student> objStudentList = new List<BO.Student>();


                if (dsTemp != null)
                {
                    // Rows are mapped only when exactly one table comes back; with zero or several
                    // tables the list stays empty while rCode and rMessage are still returned.
                    if (dsTemp.Tables.Count == 1)
                    {
                        foreach (DataRow drw in dsTemp.Tables[0].Rows)
                        {
                            // Text columns go through Convert.ToString, which gives an empty
                            // string for DBNull. DOB, anniversaryDate and AdmissionDate stay null
                            // when empty and are otherwise reformatted as day-month-year joined by
                            // dashes. FeeGroupId and ACID fall back to 0 on DBNull, and IsDnd
                            // falls back to false. AdmissionNo and AdmissionNumber both take the
                            // AdmissionNumber column, and Password is always set to null rather
                            // than read. IsViewDocuments uses Convert.ToBoolean, which throws on
                            // DBNull.
                            objStudentList.Add(new BO.Student
                            {
                                StudentId = Convert.ToInt32(drw["StudentMasterId"]),
                                StudentName = Convert.ToString(drw["StudentName"]),
                                EnrollmentNo = Convert.ToString(drw["EnrollmentNo"]),
                                Gender = Convert.ToString(drw["Gender"]),
                                GenderId = Convert.ToInt32(drw["GenderId"]),
                                CityName = Convert.ToString(drw["CityName"]),
                                CityId = Convert.ToInt32(drw["CityId"]),
                                State = Convert.ToString(drw["StateName"]),
                                StateId = Convert.ToInt32(drw["StateMasterId"]),
                                CountryName = Convert.ToString(drw["CountryName"]),
                                CountryId = Convert.ToInt32(drw["CountryMasterId"]),
                                Pincode = Convert.ToString(drw["Pincode"]),
                                DOB = drw["DOB"] == DBNull.Value || drw["DOB"] == null ? null : Convert.ToDateTime(drw["DOB"]).ToString("dd-MM-yyyy"),
                                AddressLine1 = Convert.ToString(drw["AddressLine1"]),
                                AddressLine2 = Convert.ToString(drw["AddressLine2"]),
                                MobileNo1 = Convert.ToString(drw["MobileNo1"]),
                                MobileNo2 = Convert.ToString(drw["MobileNo2"]),
                                LandlineNo = Convert.ToString(drw["LandlineNo"]),
                                FatherName = Convert.ToString(drw["FatherName"]),
                                MotherName = Convert.ToString(drw["MotherName"]),
                                SubjectList = Convert.ToString(drw["ClassSubjectList"]),
                                ClassName = Convert.ToString(drw["ClassMasterName"]),
                                ClassId = Convert.ToInt32(drw["ClassMasterId"]),
                                IsActive = Convert.ToInt32(drw["IsActive"]),
                                HaveAppacces = Convert.ToInt32(drw["HaveAppacces"]),
                                BranchId = Convert.ToInt32(drw["BranchId"]),
                                BranchName = Convert.ToString(drw["BranchName"]),
                                Section = Convert.ToString(drw["SectionName"]),
                                SectionId = Convert.ToInt32(drw["SectionId"]),
                                RollNo = Convert.ToString(drw["RollNo"]),
                                Remarks = Convert.ToString(drw["Remarks"]),
                                AdmissionNo = Convert.ToString(drw["AdmissionNumber"]),
                                AdmissionNumber = Convert.ToString(drw["AdmissionNumber"]),
                                AadharNumber = Convert.ToString(drw["AadharNumber"]),
                                BankAccountNo = Convert.ToString(drw["ParentsAccountNumber"]),
                                AnniversaryDate = drw["anniversaryDate"] == DBNull.Value || drw["anniversaryDate"] == null ? null : Convert.ToDateTime(drw["anniversaryDate"]).ToString("dd-MM-yyyy"),
                                AdmissionDate = drw["AdmissionDate"] == DBNull.Value || drw["AdmissionDate"] == null ? null : Convert.ToDateTime(drw["AdmissionDate"]).ToString("dd-MM-yyyy"),
                                CategoryId = Convert.ToInt32(drw["CategoryId"]),
                                CategoryName = Convert.ToString(drw["CategoryName"]),
                                TransportId = Convert.ToInt32(drw["TransportId"]),
                                TransportName = Convert.ToString(drw["TransportName"]),
                                TerminalId = Convert.ToInt32(drw["TerminalId"]),
                                TerminalName = Convert.ToString(drw["TerminalName"]),
                                FatherJobName = Convert.ToString(drw["FatherJobName"]),
                                FatherMaxQualificationName = Convert.ToString(drw["FatherMaxQualificationName"]),
                                MotherJobName = Convert.ToString(drw["MotherJobName"]),
                                MotherMaxQualificationName = Convert.ToString(drw["MotherMaxQualificationName"]),

                                AdmissionStatus = Convert.ToString(drw["AdmissionStatus"]),
                                FeeGroupId = drw["FeeGroupId"] == DBNull.Value || drw["FeeGroupId"] == null ? 0 : Convert.ToInt32(drw["FeeGroupId"].ToString()),
                                FeeGroupName = Convert.ToString(drw["FeeGroup"]),
                                FatherAadharNo = Convert.ToString(drw["FatherAadharNo"]),
                                MotherAadharNo = Convert.ToString(drw["MotherAadharNo"]),
                                FamilyIdNo = Convert.ToString(drw["FamilyIdNo"]),
                                ACID = drw["ACID"] == DBNull.Value || drw["ACID"] == null ? 0 : Convert.ToInt32(drw["ACID"].ToString()),
                                HouseName = Convert.ToString(drw["HouseName"]),
                                ImagePath = Convert.ToString(drw["ImagePath"]),
                                StudentType = Convert.ToString(drw["StudentType"]),
                                SRNNo = Convert.ToString(drw["SRNNo"]),
                                SubCategory = Convert.ToString(drw["SubCategory"]),
                                IsDnd = drw["IsDND"] != DBNull.Value && drw["IsDND"] != null ? Convert.ToBoolean(drw["IsDND"]) : false,
                                AppDownload = Convert.ToString(drw["AppDownload"]),
                                RegistrationNox = Convert.ToString(drw["RegistrationNox"]),
                                CbseRegNo = Convert.ToString(drw["CbseRegNo"]),
                                CbseRegNo2 = Convert.ToString(drw["CbseRegNo2"]),
                                CompanyCode = Convert.ToString(drw["CompanyCode"]),
                                Username = Convert.ToString(drw["Username"]),
                                Password = null,
                                IsViewDocuments = Convert.ToBoolean(drw["IsViewStudentDocuments"])

                            });
                        }
                    }
                }
                // On success responseCode and responseMessage are whatever the procedure wrote to
                // its output parameters, and responseObject holds the possibly empty list.
                return new ResponseStudent {responseCode = rCode, responseMessage = rMessage, responseObject = objStudentList };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Failure is reported as code "0" plus the exception message with a null
                // responseObject. A procedure that sets @Rcode to 0 also produces the string "0",
                // so only the null list tells the two cases apart.
                return new ResponseStudent { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }
        public ResponseStudent GetStudentListWithFilterAmerican(BO.Student objStudent)
        {
            try
            {
                Hashtable ht = new Hashtable();
                // Same application-state lookup as the other methods; it fails the same way
                // outside an ASP.NET request.
                CommandExecutor oCmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsTemp = new DataSet();

                string[] TableName = { "StudentMaster" };

                SpParameters oParameters = new SpParameters(RdbmsType.SqlServer);
                oParameters.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                oParameters.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                oParameters.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                oParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                // Only this method sends @SchoolId, so the procedure it calls can filter by school
                // as well as branch.
                oParameters.Add("@SchoolId", DbType.Int32, objStudent.SchoolId, ParameterDirection.Input);
                oParameters.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);
                // FromDate1 must use the dd-MM-yyyy pattern. It is parsed with the invariant
                // culture and sent as yyyy-MM-dd text, so day 9 of month 4 is sent with its day
                // and month fields swapped into year-04-09 order. Text that does not match the
                // pattern exactly throws FormatException, and the call returns code "0".
                if (!string.IsNullOrEmpty(objStudent.FromDate1))
                {
                    DateTime dtFromComponent = DateTime.ParseExact(objStudent.FromDate1, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    oParameters.Add("@FromDate", DbType.String, dtFromComponent.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    // A null or empty FromDate1 sends DBNull instead of a date string, so no
                    // parsing happens and no exception can come from this bound.
                    oParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                // ToDate1 follows the same rule as FromDate1: an exact dd-MM-yyyy value is
                // reordered to yyyy-MM-dd, and an empty value becomes DBNull.
                if (!string.IsNullOrEmpty(objStudent.ToDate1))
                {
                    DateTime dtToComponent = DateTime.ParseExact(objStudent.ToDate1, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    oParameters.Add("@ToDate", DbType.String, dtToComponent.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    oParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                oParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                oParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Note the procedure name ends in "1American"; the parameter list above must match
                // what that procedure declares, including both date bounds.
                oCmd.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentListWithFilter1American", dsTemp, TableName, oParameters);
                string rCode = Convert.ToString(oParameters.GetOutputParamValue("@Rcode")); //  Getting output paramerters of the stored procedure
                string rMessage = Convert.ToString(oParameters.GetOutputParamValue("@Rmessage"));

                // Empty until the single-table check below passes; a call with no matching rows
                // returns this empty list with the procedure's code.
                List<BO.Student> objStudentList = new List<BO.Student>();


                if (dsTemp != null)
                {
                    // As in the other mapping methods, rows are read only when exactly one table
                    // is returned.
                    if (dsTemp.Tables.Count == 1)
                    {
                        foreach (DataRow drw in dsTemp.Tables[0].Rows)
                        {
                            // StudentMasterId and BranchId are still converted directly and throw
                            // on DBNull, while the other integer ids and flags map DBNull to 0.
                            // The date columns stay null when empty and otherwise become
                            // dd-MM-yyyy strings. IsDnd uses the inverse form of the same guard
                            // and yields false for a missing value.
                            objStudentList.Add(new BO.Student
                            {
                                GenderId = drw["GenderId"] == DBNull.Value || drw["GenderId"] == null ? 0 : Convert.ToInt32(drw["GenderId"].ToString()),
                                CityId = drw["CityId"] == DBNull.Value || drw["CityId"] == null ? 0 : Convert.ToInt32(drw["CityId"].ToString()),
                                StateId = drw["StateMasterId"] == DBNull.Value || drw["StateMasterId"] == null ? 0 : Convert.ToInt32(drw["StateMasterId"].ToString()),
                                CountryName = Convert.ToString(drw["CountryName"]),
                                CountryId = drw["CountryMasterId"] == DBNull.Value || drw["CountryMasterId"] == null ? 0 : Convert.ToInt32(drw["CountryMasterId"].ToString()),
                                DOB = drw["DOB"] == DBNull.Value || drw["DOB"] == null ? null : Convert.ToDateTime(drw["DOB"]).ToString("dd-MM-yyyy"),
                                SectionId = drw["SectionId"] == DBNull.Value || drw["SectionId"] == null ? 0 : Convert.ToInt32(drw["SectionId"].ToString()),
                                AnniversaryDate = drw["anniversaryDate"] == DBNull.Value || drw["anniversaryDate"] == null ? null : Convert.ToDateTime(drw["anniversaryDate"]).ToString("dd-MM-yyyy"),
                                AdmissionDate = drw["AdmissionDate"] == DBNull.Value || drw["AdmissionDate"] == null ? null : Convert.ToDateTime(drw["AdmissionDate"]).ToString("dd-MM-yyyy"),
                                StudentId = Convert.ToInt32(drw["StudentMasterId"]),
                                StudentName = Convert.ToString(drw["StudentName"]),
                                EnrollmentNo = Convert.ToString(drw["EnrollmentNo"]),
                                Gender = Convert.ToString(drw["Gender"]),
                                CityName = Convert.ToString(drw["CityName"]),
                                State = Convert.ToString(drw["StateName"]),
                                Pincode = Convert.ToString(drw["Pincode"]),
                                AddressLine1 = Convert.ToString(drw["AddressLine1"]),
                                AddressLine2 = Convert.ToString(drw["AddressLine2"]),
                                MobileNo1 = Convert.ToString(drw["MobileNo1"]),
                                MobileNo2 = Convert.ToString(drw["MobileNo2"]),
                                LandlineNo = Convert.ToString(drw["LandlineNo"]),
                                FatherName = Convert.ToString(drw["FatherName"]),
                                FatherEmail = Convert.ToString(drw["FatherEmail"]),
                                MotherName = Convert.ToString(drw["MotherName"]),
                                MotherEmail = Convert.ToString(drw["MotherEmail"]),
                                SubjectList = Convert.ToString(drw["ClassSubjectList"]),
                                ClassName = Convert.ToString(drw["ClassMasterName"]),
                                ClassId = drw["ClassMasterId"] == DBNull.Value || drw["ClassMasterId"] == null ? 0 : Convert.ToInt32(drw["ClassMasterId"]),
                                IsActive = drw["IsActive"] == DBNull.Value || drw["IsActive"] == null ? 0 : Convert.ToInt32(drw["IsActive"]),
                                IsDnd = drw["IsDND"] != DBNull.Value && drw["IsDND"] != null ? Convert.ToBoolean(drw["IsDND"]) : false,
                                HaveAppacces = drw["HaveAppacces"] == DBNull.Value || drw["HaveAppacces"] == null ? 0 : Convert.ToInt32(drw["HaveAppacces"]),
                                BranchId = Convert.ToInt32(drw["BranchId"]),
                                BranchName = Convert.ToString(drw["BranchName"]),
                                Section = Convert.ToString(drw["SectionName"]),
                                RollNo = Convert.ToString(drw["RollNo"]),
                                AdmissionNo = Convert.ToString(drw["AdmissionNumber"]),
                                AadharNumber = Convert.ToString(drw["AadharNumber"]),
                                BankAccountNo = Convert.ToString(drw["ParentsAccountNumber"]),
                                CategoryId = drw["CategoryId"] == DBNull.Value || drw["CategoryId"] == null ? 0 : Convert.ToInt32(drw["CategoryId"]),
                                CategoryName = Convert.ToString(drw["CategoryName"]),
                                TransportId = drw["TransportId"] == DBNull.Value || drw["TransportId"] == null ? 0 : Convert.ToInt32(drw["TransportId"]),
                                TransportName = Convert.ToString(drw["TransportName"]),
                                TerminalId = drw["TerminalId"] == DBNull.Value || drw["TerminalId"] == null ? 0 : Convert.ToInt32(drw["TerminalId"]),
                                TerminalName = Convert.ToString(drw["TerminalName"]),
                                FatherJobName = Convert.ToString(drw["FatherJobName"]),
                                FatherMaxQualificationName = Convert.ToString(drw["FatherMaxQualificationName"]),
                                MotherJobName = Convert.ToString(drw["MotherJobName"]),
                                MotherMaxQualificationName = Convert.ToString(drw["MotherMaxQualificationName"]),

                                AdmissionStatus = Convert.ToString(drw["AdmissionStatus"]),
                                FeeGroupId = drw["FeeGroupId"] == DBNull.Value || drw["FeeGroupId"] == null ? 0 : Convert.ToInt32(drw["FeeGroupId"].ToString()),
                                FeeGroupName = Convert.ToString(drw["FeeGroup"]),
                                FatherAadharNo = Convert.ToString(drw["FatherAadharNo"]),
                                MotherAadharNo = Convert.ToString(drw["MotherAadharNo"]),
                                FamilyIdNo = Convert.ToString(drw["FamilyIdNo"]),
                                ACID = drw["ACID"] == DBNull.Value || drw["ACID"] == null ? 0 : Convert.ToInt32(drw["ACID"].ToString()),
                                HouseName = Convert.ToString(drw["HouseName"]),
                                ImagePath = Convert.ToString(drw["ImagePath"]),
                                StudentType = Convert.ToString(drw["StudentType"]),
                                SRNNo = Convert.ToString(drw["SRNNo"]),
                                SubCategory = Convert.ToString(drw["SubCategory"]),
                                AppDownload = Convert.ToString(drw["AppDownload"]),
                                SpecialRemarks = Convert.ToString(drw["SpecialRemarks"])
                            });
                        }
                    }
                }
                // The success response has the same shape as GetStudentListWithFilter, so callers
                // can read both results the same way.
                return new ResponseStudent { responseCode = rCode, responseMessage = rMessage, responseObject = objStudentList };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();

                // The caught exception's message is returned to the caller verbatim, with code "0"
                // and no list.
                return new ResponseStudent { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }
        /// <summary>
        /// Runs SP_GETStudentListWithFilterFeePaidFeeNotPaid with action, branch, class and
        /// section. It returns the result table as a JSON string instead of mapped objects. The
        /// response holds one BO.Student whose dtasstring carries the JSON, plus RecordCount with
        /// the number of rows.
        /// </summary>
        public ResponseStudent GetStudentListWithFilterFeePaidFeeNotPaid(BO.Student objStudent)
        {
            // Stays empty unless exactly one table is returned; that empty value is then what
            // dtasstring receives.
            string finalResult = string.Empty;
            // Assigned only inside the dsTemp check below; on success it carries the code, row
            // count and JSON wrapper, and responseMessage is not set from rMessage.
            ResponseStudent response = null;
            try
            {
                Hashtable ht = new Hashtable();
                CommandExecutor oCmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsTemp = new DataSet();

                string[] TableName = { "StudentMaster" };

                SpParameters oParameters = new SpParameters(RdbmsType.SqlServer);
                // Unlike the mapping methods, this call sends no student id, so the filter is by
                // action, branch, class and section only.
                oParameters.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                oParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                oParameters.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                oParameters.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);


                oParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                oParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The procedure's columns are passed through to JSON as they are, so renaming a
                // column in the procedure changes the keys callers receive.
                oCmd.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentListWithFilterFeePaidFeeNotPaid", dsTemp, TableName, oParameters);
                string rCode = Convert.ToString(oParameters.GetOutputParamValue("@Rcode")); //  Getting output paramerters of the stored procedure
                string rMessage = Convert.ToString(oParameters.GetOutputParamValue("@Rmessage"));

                // Not filled by this method; the rows travel only as JSON inside Objdtget.
                List<BO.Student> objStudentList = new List<BO.Student>();
                if (dsTemp != null)
                {
                    // Serialization happens only for exactly one table; otherwise finalResult
                    // keeps its empty initial value.
                    if (dsTemp.Tables.Count == 1)
                    {
                        // Newtonsoft writes a DataTable as a JSON array with one object per row
                        // keyed by column name. Two rows give an array of two objects, and no rows
                        // give "[]".
                        finalResult = JsonConvert.SerializeObject(dsTemp.Tables[0]);
                    }
                    List<BO.Student> Objdtget = new List<BO.Student>();
                    // An empty table's "[]" is replaced by an empty string here. Callers therefore
                    // see "" both when there are no rows and when the table count check above
                    // failed.
                    Objdtget.Add(new BO.Student
                    {
                        dtasstring = finalResult == "[]" ? "" : finalResult

                    });
                    response = new ResponseStudent();
                    response.responseCode = rCode;
                    // RecordCount reads the first table's row count directly, so a table with 25
                    // rows reports 25 regardless of the JSON text.
                    response.RecordCount = dsTemp.Tables[0].Rows.Count;
                    response.responseObject = Objdtget;
                }
                return response;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // The error response is built fresh, replacing any partially built success
                // response, with code "0" and the exception message.
                response = new ResponseStudent();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }
        }
        /// <summary>
        /// Same flow as GetStudentListWithFilterFeePaidFeeNotPaid but against
        /// SP_GETStudentListWithFilterNewAdmissionListTwo. It returns the single result table as
        /// JSON in dtasstring, together with RecordCount.
        /// </summary>
        public ResponseStudent GetStudentListWithFilterNewAdmissionListTwo(BO.Student objStudent)
        {
            string finalResult = string.Empty;
            ResponseStudent response = null;
            try
            {
                Hashtable ht = new Hashtable();
                CommandExecutor oCmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsTemp = new DataSet();

                string[] TableName = { "StudentMaster" };

                SpParameters oParameters = new SpParameters(RdbmsType.SqlServer);
                oParameters.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                oParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                oParameters.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                oParameters.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);


                oParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                oParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Parameters are the same four inputs and two outputs as the fee method, so both
                // procedures must accept that exact set.
                oCmd.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentListWithFilterNewAdmissionListTwo", dsTemp, TableName, oParameters);
                string rCode = Convert.ToString(oParameters.GetOutputParamValue("@Rcode")); //  Getting output paramerters of the stored procedure
                string rMessage = Convert.ToString(oParameters.GetOutputParamValue("@Rmessage"));

                List<BO.Student> objStudentList = new List<BO.Student>();
                if (dsTemp != null)
                {
                    if (dsTemp.Tables.Count == 1)
                    {
                        // Produces an array of row objects keyed by column name, the same format
                        // as the fee method.
                        finalResult = JsonConvert.SerializeObject(dsTemp.Tables[0]);
                    }
                    List<BO.Student> Objdtget = new List<BO.Student>();
                    // Unlike the fee method, finalResult is passed through unchanged. An empty
                    // table therefore arrives as the two-character string "[]", and a failed table
                    // count check as an empty string.
                    Objdtget.Add(new BO.Student
                    {
                        dtasstring = finalResult

                    });
                    response = new ResponseStudent();
                    response.responseCode = rCode;
                    // RecordCount is the row count of the first table; for an empty result it is 0
                    // while dtasstring holds "[]".
                    response.RecordCount = dsTemp.Tables[0].Rows.Count;
                    response.responseObject = Objdtget;
                }
                return response;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // On any exception the caller gets code "0", the exception message and a null
                // responseObject, matching the other methods.
                response = new ResponseStudent();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }
        }
        /// <summary>
        /// Same mapping pattern as GetStudentListWithFilter but filtered by admission number
        /// through SP_GETStudentListWithFilterAdmissionNumber. It does not set Remarks,
        /// AdmissionNumber, IsDnd, the registration numbers, CompanyCode, Username, Password or
        /// IsViewDocuments, so those keep BO.Student's defaults.
        /// </summary>
        public ResponseStudent GetStudentListWithFilterAdmissionNumber(BO.Student objStudent)
        {
            try
            {
                Hashtable ht = new Hashtable();
                CommandExecutor oCmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsTemp = new DataSet();

                string[] TableName = { "StudentMaster" };

                SpParameters oParameters = new SpParameters(RdbmsType.SqlServer);
                oParameters.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                oParameters.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                oParameters.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                oParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                // The admission number is sent as a string taken from AdmissionNo, with no
                // trimming or empty check, so a null or blank value reaches the procedure as
                // given.
                oParameters.Add("@admissionNumber", DbType.String, objStudent.AdmissionNo, ParameterDirection.Input);
                oParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                oParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Output values are read back immediately after this call, as in the other
                // methods.
                oCmd.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentListWithFilterAdmissionNumber", dsTemp, TableName, oParameters);
                string rCode = Convert.ToString(oParameters.GetOutputParamValue("@Rcode")); //  Getting output paramerters of the stored procedure
                string rMessage = Convert.ToString(oParameters.GetOutputParamValue("@Rmessage"));



                List<BO.Student> objStudentList = new List<BO.Student>();


                if (dsTemp != null)
                {
                    // Rows are read only when exactly one table comes back; otherwise the returned
                    // list is empty.
                    if (dsTemp.Tables.Count == 1)
                    {
                        foreach (DataRow drw in dsTemp.Tables[0].Rows)
                        {

                            // Integer columns such as GenderId, CityId, ClassMasterId, IsActive
                            // and TransportId are converted without a DBNull check and throw
                            // InvalidCastException when null, ending the call in the catch.
                            // FeeGroupId and ACID are guarded and become 0. The three date columns
                            // become dd-MM-yyyy strings or null.
                            objStudentList.Add(new BO.Student
                            {
                                StudentId = Convert.ToInt32(drw["StudentMasterId"]),
                                StudentName = Convert.ToString(drw["StudentName"]),
                                EnrollmentNo = Convert.ToString(drw["EnrollmentNo"]),
                                Gender = Convert.ToString(drw["Gender"]),
                                GenderId = Convert.ToInt32(drw["GenderId"]),
                                CityName = Convert.ToString(drw["CityName"]),
                                CityId = Convert.ToInt32(drw["CityId"]),
                                State = Convert.ToString(drw["StateName"]),
                                StateId = Convert.ToInt32(drw["StateMasterId"]),
                                CountryName = Convert.ToString(drw["CountryName"]),
                                CountryId = Convert.ToInt32(drw["CountryMasterId"]),
                                Pincode = Convert.ToString(drw["Pincode"]),
                                DOB = drw["DOB"] == DBNull.Value || drw["DOB"] == null ? null : Convert.ToDateTime(drw["DOB"]).ToString("dd-MM-yyyy"),
                                AddressLine1 = Convert.ToString(drw["AddressLine1"]),
                                AddressLine2 = Convert.ToString(drw["AddressLine2"]),
                                MobileNo1 = Convert.ToString(drw["MobileNo1"]),
                                MobileNo2 = Convert.ToString(drw["MobileNo2"]),
                                LandlineNo = Convert.ToString(drw["LandlineNo"]),
                                FatherName = Convert.ToString(drw["FatherName"]),
                                MotherName = Convert.ToString(drw["MotherName"]),
                                SubjectList = Convert.ToString(drw["ClassSubjectList"]),
                                ClassName = Convert.ToString(drw["ClassMasterName"]),
                                ClassId = Convert.ToInt32(drw["ClassMasterId"]),
                                IsActive = Convert.ToInt32(drw["IsActive"]),
                                HaveAppacces = Convert.ToInt32(drw["HaveAppacces"]),
                                BranchId = Convert.ToInt32(drw["BranchId"]),
                                BranchName = Convert.ToString(drw["BranchName"]),
                                Section = Convert.ToString(drw["SectionName"]),
                                SectionId = Convert.ToInt32(drw["SectionId"]),
                                RollNo = Convert.ToString(drw["RollNo"]),
                                AdmissionNo = Convert.ToString(drw["AdmissionNumber"]),
                                AadharNumber = Convert.ToString(drw["AadharNumber"]),
                                BankAccountNo = Convert.ToString(drw["ParentsAccountNumber"]),
                                AnniversaryDate = drw["anniversaryDate"] == DBNull.Value || drw["anniversaryDate"] == null ? null : Convert.ToDateTime(drw["anniversaryDate"]).ToString("dd-MM-yyyy"),
                                AdmissionDate = drw["AdmissionDate"] == DBNull.Value || drw["AdmissionDate"] == null ? null : Convert.ToDateTime(drw["AdmissionDate"]).ToString("dd-MM-yyyy"),
                                CategoryId = Convert.ToInt32(drw["CategoryId"]),
                                CategoryName = Convert.ToString(drw["CategoryName"]),
                                TransportId = Convert.ToInt32(drw["TransportId"]),
                                TransportName = Convert.ToString(drw["TransportName"]),
                                TerminalId = Convert.ToInt32(drw["TerminalId"]),
                                TerminalName = Convert.ToString(drw["TerminalName"]),
                                FatherJobName = Convert.ToString(drw["FatherJobName"]),
                                FatherMaxQualificationName = Convert.ToString(drw["FatherMaxQualificationName"]),
                                MotherJobName = Convert.ToString(drw["MotherJobName"]),
                                MotherMaxQualificationName = Convert.ToString(drw["MotherMaxQualificationName"]),

                                AdmissionStatus = Convert.ToString(drw["AdmissionStatus"]),
                                FeeGroupId = drw["FeeGroupId"] == DBNull.Value || drw["FeeGroupId"] == null ? 0 : Convert.ToInt32(drw["FeeGroupId"].ToString()),
                                FeeGroupName = Convert.ToString(drw["FeeGroup"]),
                                FatherAadharNo = Convert.ToString(drw["FatherAadharNo"]),
                                MotherAadharNo = Convert.ToString(drw["MotherAadharNo"]),
                                FamilyIdNo = Convert.ToString(drw["FamilyIdNo"]),
                                ACID = drw["ACID"] == DBNull.Value || drw["ACID"] == null ? 0 : Convert.ToInt32(drw["ACID"].ToString()),
                                HouseName = Convert.ToString(drw["HouseName"]),
                                ImagePath = Convert.ToString(drw["ImagePath"]),
                                StudentType = Convert.ToString(drw["StudentType"]),
                                SRNNo = Convert.ToString(drw["SRNNo"]),
                                SubCategory = Convert.ToString(drw["SubCategory"]),
                                AppDownload = Convert.ToString(drw["AppDownload"]),

                            });
                        }
                    }
                }
                // Returns the procedure's code and message with the mapped list, which is empty
                // when no student matches.
                return new ResponseStudent { responseCode = rCode, responseMessage = rMessage, responseObject = objStudentList };

            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Same failure shape as the other methods: code "0", the exception message, and no
                // list.
                return new ResponseStudent { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }

    }
}
