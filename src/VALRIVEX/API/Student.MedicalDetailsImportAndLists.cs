/*
 * Runs student stored procedures on SQL Server and wraps every outcome in a BO.ResponseStudent
 * with a code, a message and a payload. Each method reads the connection string from the
 * application-wide "Setting" hashtable, builds an SpParameters set and runs one procedure through
 * CommandExecutor. After the call it reads the @Rcode and @Rmessage output parameters. The
 * medical-details and import methods send their rows as a structured table parameter, while the
 * two list methods only send filter values and turn each returned row into a BO.Student. Any
 * exception, including a failed cast while mapping a row, is caught and returned as code "0" with
 * the exception message and a null payload.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Web;

using dal;
using BusinessLayer.VALRIVEX.BO;

using System.Data.Sql;
using BusinessLayer.CommonClass;

namespace BusinessLayer.VALRIVEX.API
{
    public partial class Student: Common
    {
        /// <summary>
        /// Saves or reads medical details for one branch, class and section. The same procedure
        /// gets the uploaded rows and the Action, and it returns the current rows as a result set
        /// whatever the Action is. The Action only decides where the response code and message come
        /// from. Action is lower-cased only after the procedure has run, so a null Action throws at
        /// that point, lands in the catch and returns code "0" even though the procedure already
        /// ran.
        /// </summary>
        public BO.ResponseStudent GetSaveStudentMedicalDetails(BO.Student objStudent)
        {

            // Stays null until one of the branches below assigns it, and every return path assigns
            // it first.
            BO.ResponseStudent objresponseStudent = null;
            try
            {
                Hashtable ht = new Hashtable();
                // If Application["Setting"] is absent, or it has no "ConnectionString" key, the
                // index or the ToString call throws and the catch turns that into code "0".
                var _obj = new CommandExecutor(((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                DataSet ds = new DataSet();
                // The code below reads the result by index 0, so this name matters only to
                // ExecuteDataSet.
                string[] tableName = { "SchoolMaster" };
                // Columns added by name only are string-typed, and a DataTable sent as a
                // structured parameter binds by column position. This column order therefore has
                // to match the table type the procedure expects, and the Rows.Add call below has
                // to follow the same order.
                DataTable dataTable = new DataTable();
                dataTable.Columns.Add("StudentId");
                dataTable.Columns.Add("Weight");
                dataTable.Columns.Add("Height");
                dataTable.Columns.Add("BloodGroup");
                dataTable.Columns.Add("RemarksTerm1");
                
                int indexno = 1;
               
                // A null StudentMedicalDetails makes the foreach throw, which goes to the catch.
                // An empty list sends an empty table, so a save call then sends no rows at all.
                foreach (var item in objStudent.StudentMedicalDetails)
                {
                    // The values go in the same order as the columns declared above: StudentId,
                    // Weight, Height, BloodGroup, then RemarksTerm1.
                    dataTable.Rows.Add(item.StudentId, item.Weight, item.Height, item.BloodGroup, item.RemarksTerm1);
                    indexno++;
                }

                SpParameters dstrp = new SpParameters(RdbmsType.SqlServer);
                dstrp.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                dstrp.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                dstrp.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                dstrp.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                // Sends the whole DataTable as one table-valued parameter, which lets the
                // procedure receive every row in a single call.
                dstrp.AddSQL("@StudentMedicalDetails", SqlDbType.Structured, dataTable, ParameterDirection.Input);
                // @CreatedBy takes the value of objStudent.SessionId.
                dstrp.Add("@CreatedBy", DbType.Int32, objStudent.SessionId, ParameterDirection.Input);
                dstrp.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // The output parameters start as 0 and "" and are read back only after the
                // procedure returns.
                dstrp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                dstrp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                _obj.ExecuteDataSet(CommandType.StoredProcedure, "GetSaveStudentMedicalDetails", ds, tableName, dstrp);
                // Convert.ToString turns a null output value into an empty string, so appResult
                // and appmsg are never null strings here.
                string appResult = Convert.ToString(dstrp.GetOutputParamValue("@Rcode"));
                string appmsg = Convert.ToString(dstrp.GetOutputParamValue("@Rmessage"));
                List<BO.StudentMedicalDetails> objStudentMedicalDetails = new List<BO.StudentMedicalDetails>();
                if (ds != null)
                {
                    // Rows are mapped only when at least one table came back and it has rows, so
                    // an empty result leaves objStudentMedicalDetails as an empty list.
                    if(ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in ds.Tables[0].Rows)    
                        {
                            // Only StudentId is converted to int. A DBNull there throws
                            // InvalidCastException and sends the whole call to the catch. The
                            // other columns go through Convert.ToString, which gives "" for
                            // DBNull.
                            objStudentMedicalDetails.Add(new BO.StudentMedicalDetails
                            {
                                StudentId = Convert.ToInt32(item["StudentId"]),
                                StudentName = Convert.ToString(item["StudentName"]),
                                FatherName = Convert.ToString(item["FatherName"]),
                                RollNo = Convert.ToString(item["RollNo"]),
                                AdmissionNumber = Convert.ToString(item["AdmissionNumber"]),
                                Height = Convert.ToString(item["Height"]),
                                Weight = Convert.ToString(item["Weight"]),
                                BloodGroup = Convert.ToString(item["BloodGroup"]),
                                RemarksTerm1 = Convert.ToString(item["RemarksTerm1"]),
                            });
                        }
                    }

                    // Wraps the details in a single BO.Student, so responseObject is always a
                    // one-element List<BO.Student>, even when no rows came back.
                    List<BO.Student> objStudentMedicalList = new List<BO.Student>();

                    objStudentMedicalList.Add(new BO.Student
                    {
                        StudentMedicalDetails = objStudentMedicalDetails
                    });

                    objresponseStudent = new BO.ResponseStudent();
                    
                    // When a table came back, "save" passes the procedure's own code and message
                    // through. Any other Action reports "1" and "Show Record", even if the table
                    // is empty. For example, Action "SAVE" lower-cases to "save" and uses
                    // appResult, while Action "show" with zero rows gives code "1" and RecordCount
                    // 0.
                    if (ds.Tables.Count > 0)
                    {
                        if(objStudent.Action.ToLower()=="save")
                        {
                            objresponseStudent.responseCode = appResult;
                            objresponseStudent.responseMessage = appmsg;
                        }
                        else
                        {
                            objresponseStudent.responseCode = "1";
                            objresponseStudent.responseMessage = "Show Record";
                        }
                        // The count comes from the first table only, which is the same table that
                        // was mapped above.
                        objresponseStudent.RecordCount = ds.Tables[0].Rows.Count;
                        objresponseStudent.responseObject = objStudentMedicalList;
                    }
                    else
                    {
                        // With no table back, a save still reports the procedure's code and
                        // message. Any other Action reports "0" and "Record not found" with a
                        // count of 0.
                        objresponseStudent.responseCode = objStudent.Action.ToLower()=="save" ? appResult : "0";
                        objresponseStudent.responseMessage = objStudent.Action.ToLower()=="save" ? appmsg : "Record not found";
                        objresponseStudent.RecordCount = 0;
                    }
                    // The wrapper list is attached whichever branch ran, so callers get the
                    // one-element list even when no table was returned.
                    objresponseStudent.responseObject = objStudentMedicalList;
                }
                else
                {
                    // The null-data-set response carries code "0" and no payload, and it returns
                    // at once.
                    objresponseStudent = new BO.ResponseStudent();
                    objresponseStudent.responseCode = "0";
                    objresponseStudent.responseMessage = "Returning value is null";
                    objresponseStudent.responseObject = null;
                    return objresponseStudent;
                }
            }
            catch (Exception ex)
            {
                // Any failure (settings lookup, a null list, the procedure itself, or row mapping)
                // ends here with code "0", the exception text and a null payload. RecordCount
                // keeps its default value.
                objresponseStudent = new BO.ResponseStudent();
                objresponseStudent.responseCode = "0";
                objresponseStudent.responseMessage = ex.Message;
                objresponseStudent.responseObject = null;
                return objresponseStudent;
            }
            return objresponseStudent;
        }
        public BO.ResponseStudent ImportStudentNew(BO.Student objStudent)
        {
            BO.ResponseStudent objResponseStudent = null;
            try
            {
                Hashtable ht = new Hashtable();
                var _obj = new CommandExecutor(((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                DataSet ds = new DataSet();
                string[] tableName = { "Question" };
                DataTable dataTable = new DataTable();

                // There are 48 string columns, and the Rows.Add call below supplies 48 values in
                // exactly this order. To add, drop or move a column, change this list, the value
                // list and the procedure's table type together, or the values will bind to the
                // wrong columns.
                dataTable.Columns.Add("IndexNo");
                dataTable.Columns.Add("StudentName");
                dataTable.Columns.Add("EnrollmentNo");
                dataTable.Columns.Add("Gender");
                dataTable.Columns.Add("Class");
                dataTable.Columns.Add("City");
                dataTable.Columns.Add("MobileNo1");
                dataTable.Columns.Add("MobileNo2");
                dataTable.Columns.Add("LandlineNo");
                dataTable.Columns.Add("Pincode");
                dataTable.Columns.Add("AddressLine1");
                dataTable.Columns.Add("AddressLine2");
                dataTable.Columns.Add("FatherName");
                dataTable.Columns.Add("MotherName");
                dataTable.Columns.Add("DOB");
                dataTable.Columns.Add("RollNo");
                dataTable.Columns.Add("Section");
                dataTable.Columns.Add("FatherJob");
                dataTable.Columns.Add("FatherMaxQualification");
                dataTable.Columns.Add("MotherJob");
                dataTable.Columns.Add("MotherMaxQualification");
                dataTable.Columns.Add("Terminal");
                dataTable.Columns.Add("Transport");
                dataTable.Columns.Add("Category");
                dataTable.Columns.Add("AnniversaryDate");
                dataTable.Columns.Add("AdmissionDate");
                dataTable.Columns.Add("BankAccountNo");
                dataTable.Columns.Add("AadharNumber");
                dataTable.Columns.Add("RegistrationType");
                dataTable.Columns.Add("StudentType");
                dataTable.Columns.Add("InsertedType");
                dataTable.Columns.Add("StudentStatus");
                dataTable.Columns.Add("ParentsAccountNumber");
                dataTable.Columns.Add("AdmissionNumber");
                dataTable.Columns.Add("AdmissionStatus");
                dataTable.Columns.Add("FeeGroupName");
                dataTable.Columns.Add("FamilyIdNo");
                dataTable.Columns.Add("ACID");
                dataTable.Columns.Add("FatherAadharNo");
                dataTable.Columns.Add("MotherAadharNo");
                dataTable.Columns.Add("HouseName");
                dataTable.Columns.Add("UseTransport");
                dataTable.Columns.Add("UseCafeteria");
                dataTable.Columns.Add("BusNo");
                dataTable.Columns.Add("SRNNo");
                dataTable.Columns.Add("SiblingName");
                dataTable.Columns.Add("SiblingClass");
                dataTable.Columns.Add("SubCategory");

                // The counter starts at 1, so the first uploaded row gets IndexNo 1, the second
                // gets 2, and so on. This gives the procedure each row's position in the upload.
                int indexno = 1;

                // A null lstExcel makes the foreach throw and goes to the catch. An empty list
                // sends an empty table to the procedure.
                foreach (var item in objStudent.lstExcel)
                {
                    // The first value is the running counter, not a field of the item. The
                    // remaining 47 follow the column order above.
                    dataTable.Rows.Add(indexno,
                        item.StudentName,
                        item.EnrollmentNo,
                        item.Gender,
                        item.Class,
                        item.City,
                        item.MobileNo1,
                        item.MobileNo2,
                        item.LandlineNo,
                        item.Pincode,
                        item.AddressLine1,
                        item.AddressLine2,
                        item.FatherName,
                        item.MotherName,
                        item.DOB,
                        item.RollNo,
                        item.Section,
                        item.FatherJob,
                        item.FatherMaxQualification,
                        item.MotherJob,
                        item.MotherMaxQualification,
                        item.Terminal,
                        item.Transport,
                        item.Category,
                        item.AnniversaryDate,
                        item.AdmissionDate,
                        item.BankAccountNo,
                        item.AadharNumber,
                        item.RegistrationType,
                        item.StudentType,
                        item.InsertedType,
                        item.StudentStatus,
                        item.ParentsAccountNumber,
                        item.AdmissionNumber,
                        item.AdmissionStatus,
                        item.FeeGroupName,
                        item.FamilyIdNo,
                        item.ACID,
                        item.FatherAadharNo,
                        item.MotherAadharNo,
                        item.HouseName,
                        item.UseTransport,
                        item.UseCafeteria,
                        item.BusNo,
                        item.SRNNo,
                        item.SiblingName,
                        item.SiblingClass,
                        item.SubCategory
                        );
                    indexno++;
                }

                SpParameters dstrp = new SpParameters(RdbmsType.SqlServer);
                dstrp.AddSQL("@lstExcel", SqlDbType.Structured, dataTable, ParameterDirection.Input);
                // BranchId, SchoolId and InsertedUserID are sent as strings here, unlike the Int32
                // BranchId in the other methods of this class.
                dstrp.Add("@BranchId", DbType.String, objStudent.BranchId, ParameterDirection.Input);
                dstrp.Add("@SchoolId", DbType.String, objStudent.SchoolId, ParameterDirection.Input);
                dstrp.Add("@InsertedUserID", DbType.String, objStudent.InsertedUserID, ParameterDirection.Input);
                dstrp.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                dstrp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                dstrp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // ExecuteDBQuery is used because the import returns no rows, only the two output
                // parameters.
                _obj.ExecuteDBQuery(CommandType.StoredProcedure, "sp_ImportStudentNew", dstrp);
                string appResult = Convert.ToString(dstrp.GetOutputParamValue("@Rcode"));
                string appmsg = Convert.ToString(dstrp.GetOutputParamValue("@Rmessage"));
                List<BO.Student> objStudentList = new List<BO.Student>();
                // appResult is parsed as an int. An @Rcode of 1 gives StudentId 1, but an empty
                // appResult throws FormatException, so the caller then gets code "0" with the
                // parse error message instead of the procedure's message.
                objStudentList.Add(new BO.Student()
                {
                    StudentId = Convert.ToInt32(appResult)
                });

                // The procedure's code and message pass through unchanged, next to the one-element
                // list built above.
                objResponseStudent = new BO.ResponseStudent();
                objResponseStudent.responseCode = appResult;
                objResponseStudent.responseMessage = appmsg;
                objResponseStudent.responseObject = objStudentList;
            }
            catch(Exception ex)
            {
                // Any exception gives code "0", the exception text and a null payload.
                objResponseStudent = new BO.ResponseStudent();
                objResponseStudent.responseCode = "0";
                objResponseStudent.responseMessage = ex.Message;
                objResponseStudent.responseObject = null;
                return objResponseStudent;
            }
            return objResponseStudent;
        }
        /// <summary>
        /// Lists students matching the Action, school, class, section, branch and student filters.
        /// It maps every row of the single result table to a BO.Student with personal, branch, fee
        /// and transport fields, including route, round, shift and transport number. RecordCount is
        /// taken from the first result table.
        /// </summary>
        public BO.ResponseStudent GetStudentListWithTransportDetails(BO.Student objStudent)
        {
            Hashtable ht = new Hashtable();

            try
            {
                // The connection string comes from the same application "Setting" hashtable as the
                // other methods, and a missing entry throws into the catch.
                var obj = new CommandExecutor(((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                DataSet ds = new DataSet();
                string[] tableName = { "StudentMaster" };

                SpParameters dstrp = new SpParameters(RdbmsType.SqlServer);

                dstrp.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                dstrp.Add("@SchoolId", DbType.Int32, objStudent.SchoolId, ParameterDirection.Input);
                dstrp.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                dstrp.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                dstrp.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                dstrp.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);
                // @Rcode and @Rmessage are outputs, filled by the procedure and read after
                // ExecuteDataSet returns.
                dstrp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                dstrp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                obj.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentListTransportDetails", ds, tableName, dstrp);
                string appResult = Convert.ToString(dstrp.GetOutputParamValue("@Rcode"));
                string appmsg = Convert.ToString(dstrp.GetOutputParamValue("@Rmessage"));
                List<BO.Student> objStudentList = new List<BO.Student>();

                // Rows are mapped only when exactly one table came back. With zero or several
                // tables the list stays empty.
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow item in ds.Tables[0].Rows)
                    {
                        // Each field is read by column name, so a column missing from the result
                        // throws ArgumentException and the call returns code "0". GenderId,
                        // CityId, StateMasterId, CountryMasterId, SectionId, FeeGroupId and ACID
                        // turn DBNull into 0. StudentMasterId, ClassMasterId, IsActive,
                        // HaveAppacces, BranchId, CategoryId, TransportId and TerminalId are
                        // converted without that check, so a DBNull in any of them throws
                        // InvalidCastException. DOB, anniversaryDate and AdmissionDate become
                        // "dd-MM-yyyy" text, for example 7 March 2010 becomes "07-03-2010", or
                        // null when the column is DBNull.
                        objStudentList.Add(new BO.Student
                        {
                            StudentId = Convert.ToInt32(item["StudentMasterId"]),
                            StudentName = Convert.ToString(item["StudentName"]),
                            EnrollmentNo = Convert.ToString(item["EnrollmentNo"]),
                            Gender = Convert.ToString(item["Gender"]),
                            GenderId = item["GenderId"] == DBNull.Value || item["GenderId"] == null ? 0 : Convert.ToInt32(item["GenderId"].ToString()),
                            CityName = Convert.ToString(item["CityName"]),
                            CityId = item["CityId"] == DBNull.Value || item["CityId"] == null ? 0 : Convert.ToInt32(item["CityId"].ToString()),
                            State = Convert.ToString(item["StateName"]),
                            StateId = item["StateMasterId"] == DBNull.Value || item["StateMasterId"] == null ? 0 : Convert.ToInt32(item["StateMasterId"].ToString()),
                            CountryName = Convert.ToString(item["CountryName"]),
                            CountryId = item["CountryMasterId"] == DBNull.Value || item["CountryMasterId"] == null ? 0 : Convert.ToInt32(item["CountryMasterId"].ToString()),
                            Pincode = Convert.ToString(item["Pincode"]),
                            DOB = (item["DOB"] == DBNull.Value || item["DOB"] == null) ? (string)null : Convert.ToDateTime(item["DOB"]).ToString("dd-MM-yyyy"),
                            AddressLine1 = Convert.ToString(item["AddressLine1"]),
                            AddressLine2 = Convert.ToString(item["AddressLine2"]),
                            MobileNo1 = Convert.ToString(item["MobileNo1"]),
                            MobileNo2 = Convert.ToString(item["MobileNo2"]),
                            LandlineNo = Convert.ToString(item["LandlineNo"]),
                            FatherName = Convert.ToString(item["FatherName"]),
                            MotherName = Convert.ToString(item["MotherName"]),
                            SubjectList = Convert.ToString(item["ClassSubjectList"]),
                            ClassName = Convert.ToString(item["ClassMasterName"]),
                            ClassId = Convert.ToInt32(item["ClassMasterId"]),
                            IsActive = Convert.ToInt32(item["IsActive"]),
                            HaveAppacces = Convert.ToInt32(item["HaveAppacces"]),
                            BranchId =Convert.ToInt32(item["BranchId"]),
                            BranchName =Convert.ToString(item["BranchName"]),
                            Section = Convert.ToString(item["SectionName"]),
                            SectionId =item["SectionId"] == DBNull.Value || item["SectionId"] == null ? 0 : Convert.ToInt32(item["SectionId"].ToString()),
                            RollNo = Convert.ToString(item["RollNo"]),
                            AdmissionNo = Convert.ToString(item["AdmissionNumber"]),
                            AadharNumber = Convert.ToString(item["AadharNumber"]),
                            BankAccountNo = Convert.ToString(item["ParentsAccountNumber"]),
                            AnniversaryDate = (item["anniversaryDate"] == DBNull.Value || item["anniversaryDate"] == null) ? (string)null : Convert.ToDateTime(item["anniversaryDate"]).ToString("dd-MM-yyyy"),
                            AdmissionDate = (item["AdmissionDate"] == DBNull.Value || item["AdmissionDate"] == null) ? (string)null : Convert.ToDateTime(item["AdmissionDate"]).ToString("dd-MM-yyyy"),
                            CategoryId = Convert.ToInt32(item["CategoryId"]),
                            CategoryName = Convert.ToString(item["CategoryName"]),
                            TransportId = Convert.ToInt32(item["TransportId"]),
                            TransportName = Convert.ToString(item["TransportName"]),
                            TerminalId = Convert.ToInt32(item["TerminalId"]),
                            TerminalName = Convert.ToString(item["TerminalName"]),
                            FatherJobName = Convert.ToString(item["FatherJobName"]),
                            FatherMaxQualificationName = Convert.ToString(item["FatherMaxQualificationName"]),
                            MotherJobName = Convert.ToString(item["MotherJobName"]),
                            MotherMaxQualificationName = Convert.ToString(item["MotherMaxQualificationName"]),
                            AdmissionStatus = Convert.ToString(item["AdmissionStatus"]),
                           
                            FeeGroupId = item["FeeGroupId"] == DBNull.Value || item["FeeGroupId"] == null ? 0 : Convert.ToInt32(item["FeeGroupId"].ToString()),
                            FeeGroupName = Convert.ToString(item["FeeGroup"]),                          
                            FatherAadharNo = Convert.ToString(item["FatherAadharNo"]),
                            MotherAadharNo = Convert.ToString(item["MotherAadharNo"]),
                            FamilyIdNo = Convert.ToString(item["FamilyIdNo"]),
                            ACID = item["ACID"] == DBNull.Value || item["ACID"] == null ? 0 : Convert.ToInt32(item["ACID"].ToString()),
                            HouseName = Convert.ToString(item["HouseName"]),
                            ImagePath = Convert.ToString(item["ImagePath"]),
                            StudentType = Convert.ToString(item["StudentType"]),
                            SRNNo = Convert.ToString(item["SRNNo"]),
                            SubCategory = Convert.ToString(item["SubCategory"]),
                            AppDownload = Convert.ToString(item["AppDownload"]),
                            BranchAddress = Convert.ToString(item["BranchAddress"]),
                            BranchPhoneNo = Convert.ToString(item["BranchPhoneNo"]),
                            BranchEmail = Convert.ToString(item["BranchEmail"]),
                            AffiliationNo = Convert.ToString(item["AffiliationNo"]),
                            SchoolCode = Convert.ToString(item["SchoolCode"]),
                            UDISECode = Convert.ToString(item["UDISECode"]),
                            BranchLogo = Convert.ToString(item["BranchLogo"]),
                            CurrentBatch = Convert.ToString(item["CurrentBatch"]),
                            UseTransport = Convert.ToString(item["UseTransport"]),
                            UseCafeteria = Convert.ToString(item["UseCafeteria"]),
                            BusNo = Convert.ToString(item["BusNo"]),
                            SiblingName = Convert.ToString(item["SiblingName"]),
                            SiblingClass = Convert.ToString(item["SiblingClass"]),
                            BloodGroup = Convert.ToString(item["BloodGroup"]),
                            SchoolLoginCode = Convert.ToString(item["SchoolLoginCode"]),
                            Username = Convert.ToString(item["Username"]),
                            RouteName = Convert.ToString(item["RouteName"]),
                            RoundNo = Convert.ToString(item["RoundNo"]),
                            ShiftName = Convert.ToString(item["ShiftName"]),
                            TransportNo = Convert.ToString(item["TransportNo"]),
                        });
                    }
                }

                // RecordCount reads ds.Tables[0] whatever the check above decided. With no table
                // at all this throws IndexOutOfRangeException and the caller gets code "0". With
                // several tables it reports the first table's row count while the list stays
                // empty.
                BO.ResponseStudent response = new BO.ResponseStudent
                {
                    RecordCount=ds.Tables[0].Rows.Count,
                    responseCode = appResult,
                    responseMessage = appmsg,
                    responseObject = objStudentList
                };
                return response;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // A failure returns code "0", the exception message and a null payload, and
                // RecordCount keeps its default value.
                BO.ResponseStudent response = new BO.ResponseStudent
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
                return response;
            }
        }
        /// <summary>
        /// Uses the same filter parameters as the transport list but calls a different procedure,
        /// and maps a wider row. Compared with the transport list it adds Date, EmailId, income,
        /// hostel, registration and board roll numbers, session, parent and guardian images,
        /// PermanentEducationNum, LetterNo and ApaarId, and it has no route, round, shift or
        /// transport-number fields. The response carries no RecordCount.
        /// </summary>
        public BO.ResponseStudent GetStudentListWithFilter3(BO.Student objStudent)
        {
            Hashtable ht = new Hashtable();

            
            try
            {
                var obj = new CommandExecutor(((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                DataSet ds = new DataSet();
                string[] tableName = { "StudentMaster" };
                
                SpParameters dstrp = new SpParameters(RdbmsType.SqlServer);

                dstrp.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                dstrp.Add("@SchoolId", DbType.Int32, objStudent.SchoolId, ParameterDirection.Input);
                dstrp.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                dstrp.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                dstrp.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                dstrp.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);
                dstrp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                dstrp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The filter parameters match those of GetStudentListWithTransportDetails, and
                // only the procedure name differs.
                obj.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentListWithFilter3_15June2024", ds, tableName,dstrp);
                string appResult = Convert.ToString(dstrp.GetOutputParamValue("@Rcode"));
                string appmsg = Convert.ToString(dstrp.GetOutputParamValue("@Rmessage"));
                   List<BO.Student> objStudentList = new List<BO.Student>();
                // As in the transport list, rows are mapped only when exactly one result table
                // came back.
                if (ds != null && ds.Tables.Count == 1)
                {
                   
                    foreach (DataRow item in ds.Tables[0].Rows)
                    {
                        // Date is read with Convert.ToString and not reformatted, so its text
                        // follows the column's type and the current culture, unlike DOB and the
                        // other dates, which are formatted as "dd-MM-yyyy". PermanentEducationNum
                        // and LetterNo are converted without a DBNull check, so a null in either
                        // one throws and makes the whole call return code "0". The nullable ids
                        // default to 0 exactly as in the transport list.
                        objStudentList.Add(new BO.Student
                        {
                            Date = Convert.ToString(item["Date"]), 
                            StudentId = Convert.ToInt32(item["StudentMasterId"]),
                            StudentName = Convert.ToString(item["StudentName"]),
                            EnrollmentNo = Convert.ToString(item["EnrollmentNo"]),
                            Gender = Convert.ToString(item["Gender"]),
                            GenderId = item["GenderId"] == DBNull.Value || item["GenderId"] == null ? 0 : Convert.ToInt32(item["GenderId"].ToString()),
                            CityName = Convert.ToString(item["CityName"]),
                            CityId = item["CityId"] == DBNull.Value || item["CityId"] == null ? 0 : Convert.ToInt32(item["CityId"].ToString()),
                            State = Convert.ToString(item["StateName"]),
                            StateId = item["StateMasterId"] == DBNull.Value || item["StateMasterId"] == null ? 0 : Convert.ToInt32(item["StateMasterId"].ToString()),
                            CountryName = Convert.ToString(item["CountryName"]),
                            CountryId = item["CountryMasterId"] == DBNull.Value || item["CountryMasterId"] == null ? 0 : Convert.ToInt32(item["CountryMasterId"].ToString()),
                            Pincode = Convert.ToString(item["Pincode"]),
                            DOB = (item["DOB"] == DBNull.Value || item["DOB"] == null) ? (string)null : Convert.ToDateTime(item["DOB"]).ToString("dd-MM-yyyy"),
                            AddressLine1 = Convert.ToString(item["AddressLine1"]),
                            AddressLine2 = Convert.ToString(item["AddressLine2"]),
                            MobileNo1 = Convert.ToString(item["MobileNo1"]),
                            MobileNo2 = Convert.ToString(item["MobileNo2"]),
                            LandlineNo = Convert.ToString(item["LandlineNo"]),
                            FatherName = Convert.ToString(item["FatherName"]),
                            MotherName = Convert.ToString(item["MotherName"]),
                            SubjectList = Convert.ToString(item["ClassSubjectList"]),
                            ClassName = Convert.ToString(item["ClassMasterName"]),
                            ClassId = Convert.ToInt32(item["ClassMasterId"]),
                            IsActive = Convert.ToInt32(item["IsActive"]),
                            HaveAppacces = Convert.ToInt32(item["HaveAppacces"]),
                            BranchId =Convert.ToInt32(item["BranchId"]),
                            BranchName =Convert.ToString(item["BranchName"]),
                            Section = Convert.ToString(item["SectionName"]),
                            SectionId =item["SectionId"] == DBNull.Value || item["SectionId"] == null ? 0 : Convert.ToInt32(item["SectionId"].ToString()),
                            RollNo = Convert.ToString(item["RollNo"]),
                            AdmissionNo = Convert.ToString(item["AdmissionNumber"]),
                            AadharNumber = Convert.ToString(item["AadharNumber"]),
                            BankAccountNo = Convert.ToString(item["ParentsAccountNumber"]),
                           
                            AnniversaryDate = (item["anniversaryDate"] == DBNull.Value || item["anniversaryDate"] == null) ? (string)null : Convert.ToDateTime(item["anniversaryDate"]).ToString("dd-MM-yyyy"),
                            AdmissionDate = (item["AdmissionDate"] == DBNull.Value || item["AdmissionDate"] == null) ? (string)null : Convert.ToDateTime(item["AdmissionDate"]).ToString("dd-MM-yyyy"),
                            CategoryId = Convert.ToInt32(item["CategoryId"]),
                            CategoryName = Convert.ToString(item["CategoryName"]),
                            TransportId = Convert.ToInt32(item["TransportId"]),
                            TransportName = Convert.ToString(item["TransportName"]),
                            TerminalId = Convert.ToInt32(item["TerminalId"]),
                            TerminalName = Convert.ToString(item["TerminalName"]),
                            FatherJobName = Convert.ToString(item["FatherJobName"]),
                            FatherMaxQualificationName = Convert.ToString(item["FatherMaxQualificationName"]),
                            MotherJobName = Convert.ToString(item["MotherJobName"]),
                            MotherMaxQualificationName = Convert.ToString(item["MotherMaxQualificationName"]),
                            AdmissionStatus = Convert.ToString(item["AdmissionStatus"]),
                           
                            FeeGroupId = item["FeeGroupId"] == DBNull.Value || item["FeeGroupId"] == null ? 0 : Convert.ToInt32(item["FeeGroupId"].ToString()),
                            FeeGroupName = Convert.ToString(item["FeeGroup"]),                          
                            FatherAadharNo = Convert.ToString(item["FatherAadharNo"]),
                            MotherAadharNo = Convert.ToString(item["MotherAadharNo"]),
                            FamilyIdNo = Convert.ToString(item["FamilyIdNo"]),
                            ACID = item["ACID"] == DBNull.Value || item["ACID"] == null ? 0 : Convert.ToInt32(item["ACID"].ToString()),
                            HouseName = Convert.ToString(item["HouseName"]),
                            ImagePath = Convert.ToString(item["ImagePath"]),
                            StudentType = Convert.ToString(item["StudentType"]),
                            SRNNo = Convert.ToString(item["SRNNo"]),
                            SubCategory = Convert.ToString(item["SubCategory"]),
                            AppDownload = Convert.ToString(item["AppDownload"]),
                            BranchAddress = Convert.ToString(item["BranchAddress"]),
                            BranchPhoneNo = Convert.ToString(item["BranchPhoneNo"]),
                            BranchEmail = Convert.ToString(item["BranchEmail"]),
                            AffiliationNo = Convert.ToString(item["AffiliationNo"]),
                            SchoolCode = Convert.ToString(item["SchoolCode"]),
                            UDISECode = Convert.ToString(item["UDISECode"]),
                            BranchLogo = Convert.ToString(item["BranchLogo"]),
                            CurrentBatch = Convert.ToString(item["CurrentBatch"]),
                            UseTransport = Convert.ToString(item["UseTransport"]),
                            UseCafeteria = Convert.ToString(item["UseCafeteria"]),
                            BusNo = Convert.ToString(item["BusNo"]),
                            SiblingName = Convert.ToString(item["SiblingName"]),
                            SiblingClass = Convert.ToString(item["SiblingClass"]),
                            BloodGroup = Convert.ToString(item["BloodGroup"]),
                            SchoolLoginCode = Convert.ToString(item["SchoolLoginCode"]),
                            Username = Convert.ToString(item["Username"]),
                            EmailId = Convert.ToString(item["EmailId"]),
                            AnnualIncome = Convert.ToString(item["annualincome"]),
                            HostelNo = Convert.ToString(item["hostelno"]),
                            RegistrationNoix = Convert.ToString(item["RegistrationNoix"]),
                            RegistrationNox = Convert.ToString(item["RegistrationNox"]),
                            Session = Convert.ToString(item["Session"]),
                            CBSERollNo = Convert.ToString(item["CBSERollNo"]),
                            FatherImage = Convert.ToString(item["FatherImage"]),
                            MotherImage = Convert.ToString(item["MotherImage"]),
                            CBSERollNoX = Convert.ToString(item["CBSERollNoX"]),
                            CBSERollNoXII = Convert.ToString(item["CBSERollNoXII"]),
                            GuardianImage1 = Convert.ToString(item["GuardianImage1"]),
                            GuardianImage2 = Convert.ToString(item["GuardianImage2"]),
                            PermanentEducationNum =Convert.ToInt64(item[ "PermanentEducationNum"]),
                            LetterNo = Convert.ToInt32(item["LetterNo"]),
                            ApaarId = Convert.ToString(item["ApaarId"]),
                        });
                    }
                }

                // Unlike the transport list, this never touches ds.Tables[0] outside the check
                // above. A result with zero or several tables therefore returns an empty list with
                // the procedure's code and message rather than throwing. Callers count the records
                // from responseObject.
                BO.ResponseStudent response = new BO.ResponseStudent
                {
                    responseCode = appResult,
                    responseMessage = appmsg,
                    responseObject = objStudentList
                };
                return response;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Any exception gives code "0", the exception message and a null payload.
                BO.ResponseStudent response = new BO.ResponseStudent
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
                return response;
            }
        }

    }
}
