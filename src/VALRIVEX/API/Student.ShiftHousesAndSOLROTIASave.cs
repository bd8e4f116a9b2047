/*
 * Runs SQL Server stored procedures for student shift, branch, house and admission data, and wraps
 * each outcome in a ResponseStudent. Every method reads the connection string from the
 * application-level "Setting" Hashtable, so it only works while HttpContext.Current is set. Each
 * method builds an SpParameters list from a BO.Student request and calls the procedure through
 * CommandExecutor. It then copies the @Rcode and @Rmessage output parameters into responseCode and
 * responseMessage. The two detail lookups return their single result table as one JSON string, the
 * house lookup maps rows into typed Student objects, and the save returns only the StudentId the
 * procedure leaves in its InputOutput parameter. Any exception, including a bad date string, is
 * caught and returned as responseCode "0" with the exception message.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.VALRIVEX.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.Globalization;
using System.Web;
using Newtonsoft.Json;


namespace BusinessLayer.VALRIVEX.API
{
    public partial class Student : Common
    {

        /// <summary>
        /// Fetches shift rows filtered by class, section, school, creator, branch and an optional
        /// date range. The whole result table comes back as one JSON string in the dtasstring of a
        /// single wrapper Student, and RecordCount carries the real row count.
        /// </summary>
        public ResponseStudent GetStudentShiftDetail(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {
            ResponseStudent objResponseStudent = null;
            try
            {
                string studentdata = string.Empty;
                Hashtable h = new Hashtable();
                // A null HttpContext.Current, or a missing "Setting" entry, causes a
                // NullReferenceException here. The catch block below turns that into responseCode
                // "0" instead of letting it escape.
                var ConnectionString = (string)
                            ((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                bool istrue = true;
                CommandExecutor Cexecutor = new CommandExecutor(ConnectionString, istrue);

                DataSet dataset = new DataSet();
                // This name is passed to ExecuteDataSet, but the code below reads the result by
                // position (Tables[0]), not by this name.
                string[] Tables = { "StudentMaster" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);                
                spParameters.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                spParameters.Add("@SchoolId", DbType.Int32, objStudent.SchoolId, ParameterDirection.Input);
                spParameters.Add("@CreatedBy", DbType.Int32, objStudent.CreatedBy, ParameterDirection.Input);
                spParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);

                // Dates arrive from the client as day-month-year with dashes and are sent to the
                // procedure as a year-month-day string, not as a DateTime. Null or empty sends
                // DBNull, so that end of the range is left open. Any other format makes ParseExact
                // throw FormatException, which ends the call in the catch block before the
                // procedure runs.
                if (!string.IsNullOrEmpty(objStudent.FromDate))
                {
                    DateTime _FromDate = DateTime.ParseExact(objStudent.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    spParameters.Add("@FromDate", DbType.String, _FromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    spParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                // The same conversion as FromDate. Each bound is handled on its own, so a caller
                // may send only one end of the range.
                if (!string.IsNullOrEmpty(objStudent.ToDate))
                {
                    DateTime _ToDate = DateTime.ParseExact(objStudent.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    spParameters.Add("@ToDate", DbType.String, _ToDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    spParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }



                // These output parameters are read back after execution. Convert.ToString turns a
                // null or DBNull output into an empty string, so responseCode can be "" rather
                // than a number.
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Fills dataset with whatever result sets the procedure returns. The output
                // parameters are only valid after this call.
                Cexecutor.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[getdetailsShiftBranch2]", dataset, Tables, spParameters);

                string ResponseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string ResponseDescription = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                if (dataset != null)
                {
                    // Data is returned only when the procedure yields exactly one table with at
                    // least one row. Two tables, or one empty table, fall to the "record not
                    // exist" branch, and that branch replaces the procedure's own @Rcode and
                    // @Rmessage.
                    if (dataset.Tables.Count == 1 && dataset.Tables[0].Rows.Count > 0)
                    {

                        // Json.NET writes a DataTable as an array of objects, one per row, keyed
                        // by column name. Callers must parse this string again to reach the
                        // columns.
                        studentdata = JsonConvert.SerializeObject(dataset.Tables[0]);

                        List<BusinessLayer.VALRIVEX.BO.Student> objs = new List<BusinessLayer.VALRIVEX.BO.Student>();
                        // The list always holds a single element here, whatever the row count. For
                        // example, a 12-row table gives responseObject.Count 1 and RecordCount 12.
                        objs.Add(new BusinessLayer.VALRIVEX.BO.Student
                        {
                            dtasstring = studentdata
                        });


                        objResponseStudent = new ResponseStudent();
                        objResponseStudent.RecordCount = dataset.Tables[0].Rows.Count;
                        objResponseStudent.responseCode = ResponseCode;
                        objResponseStudent.responseMessage = ResponseDescription;

                        objResponseStudent.responseObject = objs;
                    }
                    else
                    {
                        objResponseStudent = new ResponseStudent();
                        objResponseStudent.RecordCount = 0;
                        // This is the same code "0" the exception path uses, so callers can only
                        // tell an empty result from a failure by responseMessage.
                        objResponseStudent.responseCode = "0";
                        objResponseStudent.responseMessage = "record not exist";
                        objResponseStudent.responseObject = null;
                    }
                }
                return objResponseStudent;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                objResponseStudent = new ResponseStudent();
                objResponseStudent.responseCode = "0";
                // Only the exception message reaches the caller. RecordCount is not assigned on
                // this path and keeps the default of its type.
                objResponseStudent.responseMessage = ex.Message;
                objResponseStudent.responseObject = null;
                return objResponseStudent;
            }

        }

        /// <summary>
        /// Looks up branch details for one ClassId. Connection handling, the one-table rule, JSON
        /// packaging and error handling all match GetStudentShiftDetail.
        /// </summary>
        public ResponseStudent GetBranchDetailsByClassId(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {
            ResponseStudent objResponseStudent = null;
            try
            {
                string studentdata = string.Empty;
                Hashtable h = new Hashtable();
                var ConnectionString = (string)
                            ((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                bool istrue = true;
                CommandExecutor Cexecutor = new CommandExecutor(ConnectionString, istrue);

                DataSet dataset = new DataSet();
                string[] Tables = { "StudentMaster" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                // ClassId is the only filter. Unlike the shift lookup, no school or branch limits
                // the query from this side.
                spParameters.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The schema-qualified name runs the dbo version of the procedure, whatever the
                // connection's default schema is.
                Cexecutor.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetBranchDetailsByClassId", dataset, Tables, spParameters);

                string ResponseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string ResponseDescription = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                if (dataset != null)
                {
                    // As in the shift lookup, only one non-empty table counts as data. Anything
                    // else becomes code "0" with "record not exist", and the procedure's output
                    // values are dropped.
                    if (dataset.Tables.Count == 1 && dataset.Tables[0].Rows.Count > 0)
                    {

                        studentdata = JsonConvert.SerializeObject(dataset.Tables[0]);

                        List<BusinessLayer.VALRIVEX.BO.Student> objs = new List<BusinessLayer.VALRIVEX.BO.Student>();
                        objs.Add(new BusinessLayer.VALRIVEX.BO.Student
                        {
                            dtasstring = studentdata
                        });


                        // RecordCount is the number of rows, while responseObject holds the one
                        // JSON-carrying Student built above.
                        objResponseStudent = new ResponseStudent();
                        objResponseStudent.RecordCount = dataset.Tables[0].Rows.Count;
                        objResponseStudent.responseCode = ResponseCode;
                        objResponseStudent.responseMessage = ResponseDescription;

                        objResponseStudent.responseObject = objs;
                    }
                    else
                    {
                        objResponseStudent = new ResponseStudent();
                        objResponseStudent.RecordCount = 0;
                        objResponseStudent.responseCode = "0";
                        objResponseStudent.responseMessage = "record not exist";
                        objResponseStudent.responseObject = null;
                    }
                }
                return objResponseStudent;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                objResponseStudent = new ResponseStudent();
                // The failure shape matches the shift lookup: code "0", the exception text, and a
                // null responseObject.
                objResponseStudent.responseCode = "0";
                objResponseStudent.responseMessage = ex.Message;
                objResponseStudent.responseObject = null;
                return objResponseStudent;
            }

        }

        /// <summary>
        /// Lists houses for a school and branch. Unlike the two methods above, each row becomes its
        /// own Student holding only HouseId, HouseName and BranchId.
        /// </summary>
        public ResponseStudent GetHouseNameAndID(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {

            try
            {
                Hashtable h = new Hashtable();
                var ConnectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                bool istrue = true;
                CommandExecutor Cexecutor = new CommandExecutor(ConnectionString, istrue);

                DataSet dataset = new DataSet();
                string[] Tables = { "StudentMaster" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                // Action is passed through as a string. How its value changes the result is
                // decided inside SP_getHouseNameID.
                spParameters.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                spParameters.Add("@SchoolId", DbType.Int32, objStudent.SchoolId, ParameterDirection.Input);
                spParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The procedure name has no schema prefix, so SQL Server resolves it against the
                // connection user's default schema.
                Cexecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_getHouseNameID", dataset, Tables, spParameters);

                string ResponseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string ResponseDescription = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                // With zero rows or more than one table, the loop is skipped and an empty list is
                // returned, not null. The procedure's own code and message are still passed
                // through, not replaced by "record not exist".
                if (dataset != null && dataset.Tables.Count == 1)
                {

                    // Rows keep the order the procedure returned them in. No sorting or
                    // de-duplication is done here, so duplicate houses appear twice.
                    foreach (DataRow row in dataset.Tables[0].Rows)
                    {
                        // Convert.ToInt32 throws InvalidCastException on a DBNull HouseId or
                        // BranchId, and a missing column throws ArgumentException. Either failure
                        // discards the whole list and returns code "0" from the catch. A DBNull
                        // HouseName becomes an empty string instead.
                        objStudentList.Add(new BO.Student

                        {
                            HouseId = Convert.ToInt32(row["HouseId"]),
                            HouseName = Convert.ToString(row["HouseName"]),
                            BranchId = Convert.ToInt32(row["BranchId"])
                        });
                    }
                }

                // RecordCount is not set on this path. Callers should count responseObject
                // instead.
                return new ResponseStudent
                {
                    responseCode = ResponseCode,
                    responseMessage = ResponseDescription,
                    responseObject = objStudentList
                };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                return new ResponseStudent
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }

        }




        /// <summary>
        /// Sends the full student record to SP_AddUpdateStudentNewSOLROTIA as a non-query and
        /// returns the StudentId the procedure leaves in its InputOutput parameter. All parameters
        /// are built before execution, so a bad date string aborts the call without touching the
        /// database.
        /// </summary>
        public ResponseStudent SaveUpdateStudentNewSOLROTIA(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {
            ResponseStudent objResponseStudent = null;
            try
            {
                Hashtable h = new Hashtable();
                var ConnectionString = (string)
                            ((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                bool istrue = true;
                CommandExecutor Cexecutor = new CommandExecutor(ConnectionString, istrue);

                DataSet dataset = new DataSet();
                string[] Tables = { "StudentMaster" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);

                spParameters.Add("@HouseNameList", DbType.Int32, objStudent.HouseNameList, ParameterDirection.Input);

                spParameters.Add("@Ncode", DbType.Int32, objStudent.Ncode, ParameterDirection.Input);
                spParameters.Add("@ShiftRemarks", DbType.String, objStudent.ShiftRemarks, ParameterDirection.Input);
                // This is InputOutput: the request's StudentId goes in, and whatever the procedure
                // assigns is read back after execution and returned to the caller.
                spParameters.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.InputOutput);
                spParameters.Add("@StudentName", DbType.String, objStudent.StudentName, ParameterDirection.Input);                
                spParameters.Add("@EnrollmentNo", DbType.String, objStudent.EnrollmentNo, ParameterDirection.Input);
                spParameters.Add("@FatherName", DbType.String, objStudent.FatherName, ParameterDirection.Input);
                spParameters.Add("@MotherName", DbType.String, objStudent.MotherName, ParameterDirection.Input);
                spParameters.Add("@GenderId", DbType.Int32, objStudent.GenderId, ParameterDirection.Input);
                spParameters.Add("@CityId", DbType.Int32, objStudent.CityId, ParameterDirection.Input);                
                spParameters.Add("@AddressLine1", DbType.String, objStudent.AddressLine1, ParameterDirection.Input);
                spParameters.Add("@AddressLine2", DbType.String, objStudent.AddressLine2, ParameterDirection.Input);
                spParameters.Add("@Pincode", DbType.String, objStudent.Pincode, ParameterDirection.Input);
                // Only the two subject lists swap null for an empty string. Every other string
                // property below is passed as is, null included.
                spParameters.Add("@SubjectList", DbType.String, objStudent.SubjectList == null ? "" : objStudent.SubjectList, ParameterDirection.Input);                
                spParameters.Add("@SubjectIdList", DbType.String, objStudent.SubjectIdList == null ? "" : objStudent.SubjectIdList, ParameterDirection.Input);               
                spParameters.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                spParameters.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                spParameters.Add("@RollNo", DbType.String, objStudent.RollNo, ParameterDirection.Input);
                spParameters.Add("@MobileNo1", DbType.String, objStudent.MobileNo1, ParameterDirection.Input);
                spParameters.Add("@MobileNo2", DbType.String, objStudent.MobileNo2, ParameterDirection.Input);
                spParameters.Add("@LandlineNo", DbType.String, objStudent.LandlineNo, ParameterDirection.Input);
                spParameters.Add("@AdmissionNo", DbType.String, objStudent.AdmissionNo, ParameterDirection.Input);
               
                spParameters.Add("@CategoryId", DbType.Int32, objStudent.CategoryId, ParameterDirection.Input);
                spParameters.Add("@BankAccountNo", DbType.String, objStudent.BankAccountNo, ParameterDirection.Input);
               
                spParameters.Add("@TransportId", DbType.Int32, objStudent.TransportId, ParameterDirection.Input);
                spParameters.Add("@TerminalId", DbType.Int32, objStudent.TerminalId, ParameterDirection.Input);
                // The procedure parameters for parents' jobs and qualifications take the *Name
                // properties of the request, not id fields.
                spParameters.Add("@FatherJob", DbType.String, objStudent.FatherJobName, ParameterDirection.Input);
                spParameters.Add("@FatherMaxQualification", DbType.String, objStudent.FatherMaxQualificationName, ParameterDirection.Input);
                spParameters.Add("@MotherJob", DbType.String, objStudent.MotherJobName, ParameterDirection.Input);
                spParameters.Add("@MotherMaxQualification", DbType.String, objStudent.MotherMaxQualificationName, ParameterDirection.Input);               
                spParameters.Add("@AadharNumber", DbType.String, objStudent.AadharNumber, ParameterDirection.Input);
                // These four parameters are always sent as DBNull from this method, whatever the
                // request holds.
                spParameters.Add("@RegistrationType", DbType.String, DBNull.Value, ParameterDirection.Input);
                spParameters.Add("@StudentType", DbType.String, DBNull.Value, ParameterDirection.Input);
                spParameters.Add("@InsertedType", DbType.String, DBNull.Value, ParameterDirection.Input);
                spParameters.Add("@StudentStatus", DbType.String, DBNull.Value, ParameterDirection.Input);


                // Admission, anniversary and birth dates share the shift lookup's conversion:
                // day-month-year in, year-month-day string out, DBNull when empty. A wrongly
                // formatted value throws here, so the save fails with code "0".
                if (!string.IsNullOrEmpty(objStudent.AdmissionDate))
                {
                    DateTime _AdmissionDate = DateTime.ParseExact(objStudent.AdmissionDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    spParameters.Add("@AdmissionDate", DbType.String, _AdmissionDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    spParameters.Add("@AdmissionDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                if (!string.IsNullOrEmpty(objStudent.AnniversaryDate))
                {
                    DateTime _AnniversaryDate = DateTime.ParseExact(objStudent.AnniversaryDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    spParameters.Add("@AnniversaryDate", DbType.String, _AnniversaryDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    spParameters.Add("@AnniversaryDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                if (!string.IsNullOrEmpty(objStudent.DOB))
                {
                    DateTime _DOB = DateTime.ParseExact(objStudent.DOB, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    spParameters.Add("@DOB", DbType.String, _DOB.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    spParameters.Add("@DOB", DbType.String, DBNull.Value, ParameterDirection.Input);
                }


              
                // BranchId and SchoolId are added after the dates. Parameters are bound by name,
                // so their position in this list does not matter to the procedure call.
                spParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                spParameters.Add("@SchoolId", DbType.Int32, objStudent.SchoolId, ParameterDirection.Input);
                spParameters.Add("@HaveStudy", DbType.Int32, objStudent.HaveStudy, ParameterDirection.Input);
                spParameters.Add("@InsertedUserID", DbType.Int32, objStudent.InsertedUserID, ParameterDirection.Input);
                // The IP value comes from CommonMethods.GetIPAddress, not from the request object.
                // The parameter name must stay spelled exactly as @IPAddess to match the
                // procedure.
                spParameters.Add("@IPAddess", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                spParameters.Add("@AdmissionStatus", DbType.String, objStudent.AdmissionStatus, ParameterDirection.Input);

                // FeeGroupId is sent as a string here, while FeeId further down is sent as Int32.
                spParameters.Add("@FeeGroupId", DbType.String, objStudent.FeeGroupId, ParameterDirection.Input);

                spParameters.Add("@FatherAadharNo", DbType.String, objStudent.FatherAadharNo, ParameterDirection.Input);

                spParameters.Add("@MotherAadharNo", DbType.String, objStudent.MotherAadharNo, ParameterDirection.Input);

                spParameters.Add("@FamilyIdNo", DbType.String, objStudent.FamilyIdNo, ParameterDirection.Input);

                spParameters.Add("@ACID", DbType.Int32, objStudent.ACID, ParameterDirection.Input);

                spParameters.Add("@HouseName", DbType.String, objStudent.HouseName, ParameterDirection.Input);

                spParameters.Add("@SubCategory", DbType.String, objStudent.SubCategory, ParameterDirection.Input);

                spParameters.Add("@SRNNo", DbType.String, objStudent.SRNNo, ParameterDirection.Input);
                spParameters.Add("@ImagePath", DbType.String, objStudent.ImagePath, ParameterDirection.Input);

                spParameters.Add("@UseTransport", DbType.String, objStudent.UseTransport, ParameterDirection.Input);
                spParameters.Add("@UseCafeteria", DbType.String, objStudent.UseCafeteria, ParameterDirection.Input);
                spParameters.Add("@BusNo", DbType.String, objStudent.BusNo, ParameterDirection.Input);
                spParameters.Add("@SiblingName", DbType.String, objStudent.SiblingName, ParameterDirection.Input);
                spParameters.Add("@SiblingClass", DbType.String, objStudent.SiblingClass, ParameterDirection.Input);

                spParameters.Add("@FatherImage", DbType.String, objStudent.FatherImage, ParameterDirection.Input);
                spParameters.Add("@MotherImage", DbType.String, objStudent.MotherImage, ParameterDirection.Input);
                spParameters.Add("@GuardianImage1", DbType.String, objStudent.GuardianImage1, ParameterDirection.Input);
                spParameters.Add("@GuardianImage2", DbType.String, objStudent.GuardianImage2, ParameterDirection.Input);

                spParameters.Add("@EmailId", DbType.String, objStudent.EmailId, ParameterDirection.Input);
                spParameters.Add("@AnnualIncome", DbType.String, objStudent.AnnualIncome, ParameterDirection.Input);
                spParameters.Add("@HostelNo", DbType.String, objStudent.HostelNo, ParameterDirection.Input);
                spParameters.Add("@RegistrationNoix", DbType.String, objStudent.RegistrationNoix, ParameterDirection.Input);
                spParameters.Add("@RegistrationNox", DbType.String, objStudent.RegistrationNox, ParameterDirection.Input);
                spParameters.Add("@Remarks", DbType.String, objStudent.Remarks, ParameterDirection.Input);
                spParameters.Add("@CBSERollNoX", DbType.String, objStudent.CBSERollNoX, ParameterDirection.Input);
                spParameters.Add("@CBSERollNoXII", DbType.String, objStudent.CBSERollNoXII, ParameterDirection.Input);
                spParameters.Add("@RoomId", DbType.String, objStudent.RoomId, ParameterDirection.Input);
                // CreatedBy is sent as String here but as Int32 in GetStudentShiftDetail. Each
                // procedure receives the type its own parameter list declares.
                spParameters.Add("@CreatedBy", DbType.String, objStudent.CreatedBy, ParameterDirection.Input);
                // The education number is typed Int64, and the following Check flags are sent as
                // Boolean document-checklist values.
                spParameters.Add("@PermanentEducationNum", DbType.Int64, objStudent.PermanentEducationNum, ParameterDirection.Input);
                spParameters.Add("@CheckBirthCertificate", DbType.Boolean, objStudent.CheckBirthCertificate, ParameterDirection.Input);
                spParameters.Add("@CheckFamilyId", DbType.Boolean, objStudent.CheckFamilyId, ParameterDirection.Input);
                spParameters.Add("@CheckTC", DbType.Boolean, objStudent.CheckTC, ParameterDirection.Input);
                spParameters.Add("@CheckStudentImage", DbType.Boolean, objStudent.CheckStudentImage, ParameterDirection.Input);
                spParameters.Add("@CheckResult", DbType.Boolean, objStudent.CheckResult, ParameterDirection.Input);
                spParameters.Add("@CheckAadharCard", DbType.Boolean, objStudent.CheckAadharCard, ParameterDirection.Input);
                spParameters.Add("@CheckPENNo", DbType.Boolean, objStudent.CheckPENNo, ParameterDirection.Input);
                spParameters.Add("@CheckSRNNo", DbType.Boolean, objStudent.CheckSRNNo, ParameterDirection.Input);
                spParameters.Add("@FeeId", DbType.Int32, objStudent.FeeId, ParameterDirection.Input);
                spParameters.Add("@Amount" ,DbType.Int32, objStudent.Amount, ParameterDirection.Input);
                spParameters.Add("@ApaarId", DbType.String, objStudent.ApaarId, ParameterDirection.Input);
                // As in the lookups, the procedure's result code and message come back only
                // through these two outputs.
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // ExecuteDBQuery reads no result set. Everything returned to the caller comes from
                // the @Rcode, @Rmessage and @StudentId output parameters.
                Cexecutor.ExecuteDBQuery(CommandType.StoredProcedure, "[dbo].[SP_AddUpdateStudentNewSOLROTIA]", spParameters);


                string ResponseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string ResponseDescription = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                // A null or DBNull StudentId output arrives here as an empty string.
                string StudentId = Convert.ToString(spParameters.GetOutputParamValue("@StudentId"));

                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                // Convert.ToInt32 on an empty string throws FormatException. That happens after
                // the procedure has already run, yet the catch block still reports code "0". A
                // numeric string such as "57" gives StudentId 57.
                objStudentList.Add(new BusinessLayer.VALRIVEX.BO.Student
                {
                    StudentId = Convert.ToInt32(StudentId),
                });


                // The response holds a single Student with only StudentId set. All other fields
                // keep their defaults, so callers should not read them from this result.
                objResponseStudent = new ResponseStudent();
                objResponseStudent.responseCode = ResponseCode;
                objResponseStudent.responseMessage = ResponseDescription;
                objResponseStudent.responseObject = objStudentList;
            }
            catch (Exception ex)
            {
                // A failure at any step, from reading the connection string to parsing a date or
                // converting StudentId, ends here with code "0" and the exception message.
                objResponseStudent = new ResponseStudent();
                objResponseStudent.responseCode = "0";
                objResponseStudent.responseMessage = ex.Message;
                objResponseStudent.responseObject = null;
                return objResponseStudent;
            }
            // Reached only on success. The catch block above returns on its own.
            return objResponseStudent;
        }

    }
}
