/*
 * Reads staff and student attendance summaries, staff login lists and staff rows with pay details
 * from SQL Server stored procedures, and sends bulk staff imports and bulk login creation to other
 * procedures as table-valued parameters. Each method builds its own CommandExecutor from the
 * connection string in the application's "Setting" hashtable. It fills an SpParameters set with
 * inputs plus an @Rcode and @Rmessage output pair, runs one procedure into a DataSet, and reads
 * the outputs back after the call. The read methods map the first result table row by row into
 * business objects. Every method turns any exception into a response with code "0" and the
 * exception message.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.VALRIVEX.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Web;

namespace BusinessLayer.VALRIVEX.API
{
    public partial class Staff : Common
    {
        /// <summary>
        /// Returns per-student attendance totals for one branch, optionally limited to a date
        /// range. The rows are wrapped in a single BO.Staff inside a one-element list, and
        /// RecordCount is the number of rows in the first result table.
        /// </summary>
        public ResponseStaff GetStudentWiseTotalCount(BO.Staff objStaff)
        {
            try
            {
                Hashtable htSqlParameter = new Hashtable();

                // The connection string is read on every call from the Hashtable stored under
                // Application["Setting"]. Outside an HTTP request HttpContext.Current is null, and
                // the resulting exception ends in the catch below.
                CommandExecutor cmdExecuter = new CommandExecutor((string)((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"], true);

                DataSet DS = new DataSet();

                string[] Table = { "StaffMaster" };

                dal.SpParameters oSqlParameters = new SpParameters(RdbmsType.SqlServer);
                {
                    oSqlParameters.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                    // The range is sent as NULL only when both bounds are empty strings. If just
                    // one is empty, for example FromDate "" with ToDate set, both go through as
                    // strings and the procedure receives an empty FromDate. A null bound does not
                    // equal "" and is passed as given.
                    if (objStaff.FromDate == "" && objStaff.ToDate == "")
                    {
                        oSqlParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        oSqlParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        oSqlParameters.Add("@FromDate", DbType.String, objStaff.FromDate, ParameterDirection.Input);
                        oSqlParameters.Add("@ToDate", DbType.String, objStaff.ToDate, ParameterDirection.Input);
                    }
                    // Output parameters are declared with placeholder values. Their real values
                    // exist only after ExecuteDataSet returns, so the reads below must stay after
                    // that call.
                    oSqlParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                    oSqlParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                    cmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "GetStudentWiseTotalCount", DS, Table, oSqlParameters);


                    // Convert.ToString yields an empty string rather than throwing when an output
                    // comes back as null or DBNull.
                    string responseCode = Convert.ToString(oSqlParameters.GetOutputParamValue("@Rcode"));
                    string responseMessage = Convert.ToString(oSqlParameters.GetOutputParamValue("@Rmessage"));

                    List<StaffAttendanceRecord> objStaffAttendanceRecord = new List<StaffAttendanceRecord>();

                    if (DS != null && DS.Tables.Count > 0)
                    {
                        // Only the first result table is mapped; any further tables the procedure
                        // returns are ignored.
                        foreach (DataRow item in DS.Tables[0].Rows)
                        {
                            // Totalday is kept as a string while the other counts are integers.
                            // Convert.ToInt32 throws on DBNull, so a NULL in any count column does
                            // not skip the row: it aborts the whole call through the catch.
                            objStaffAttendanceRecord.Add(new StaffAttendanceRecord
                            {                            
                                Studentmasterid = Convert.ToInt32(item["Studentmasterid"]),                               
                                StudentName = Convert.ToString(item["StudentName"]),
                                ClassName = Convert.ToString(item["ClassName"]),
                                SectionName = Convert.ToString(item["SectionName"]),                              
                                Totalday = Convert.ToString(item["Totalday"]),
                                Present = Convert.ToInt32(item["Present"]),
                                Absent = Convert.ToInt32(item["Absent"]),
                                Holiday = Convert.ToInt32(item["Holiday"]),
                                Leave = Convert.ToInt32(item["Leave"]),
                                GameLeave = Convert.ToInt32(item["GameLeave"]),
                                SummerVacation = Convert.ToInt32(item["SummerVacation"]),
                                Pending = Convert.ToInt32(item["Pending"]),
                            
                            });


                        }
                    }
                    List<BO.Staff> objstaf = new List<BO.Staff>();
                    // The list is nested inside a single BO.Staff, so responseObject has the same
                    // list-of-BO.Staff shape as the other calls in this class.
                    objstaf.Add(new BO.Staff
                    {
                        StaffAttendanceList = objStaffAttendanceRecord,

                    });

                    // RecordCount uses the raw row count, which equals the list length because
                    // every row is added.
                    return new ResponseStaff { RecordCount = DS.Tables[0].Rows.Count, responseCode = responseCode, responseMessage = responseMessage, responseObject = objstaf };
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                // Any failure returns code "0" with the exception text and a null responseObject,
                // including a missing column or a bad conversion during mapping. Callers must
                // check the code before reading responseObject.
                return new ResponseStaff { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }

        }


        /// <summary>
        /// Returns day-level attendance rows for one staff member in a branch, with in and out
        /// times, remarks and status columns. The Action value is passed to the procedure as is.
        /// </summary>
        public ResponseStaff GetStaffAttendanceByAttendanceStatusByStaffId(BO.Staff objStaff)
        {
            try
            {
                Hashtable htSqlParameter = new Hashtable();

                CommandExecutor cmdExecuter = new CommandExecutor((string)((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"], true);

                DataSet DS = new DataSet();

                string[] Table = { "StaffMaster" };


                dal.SpParameters oSqlParameters = new SpParameters(RdbmsType.SqlServer);
                {
                    // Same rule as the student totals: both bounds must be empty for the range to
                    // go out as NULL; otherwise both are sent as given.
                    if (objStaff.FromDate == "" && objStaff.ToDate == "")
                    {
                        oSqlParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        oSqlParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        oSqlParameters.Add("@FromDate", DbType.String, objStaff.FromDate, ParameterDirection.Input);
                        oSqlParameters.Add("@ToDate", DbType.String, objStaff.ToDate, ParameterDirection.Input);
                    }
                    oSqlParameters.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                    oSqlParameters.Add("@StaffId", DbType.Int32, objStaff.StaffId, ParameterDirection.Input);
                    oSqlParameters.Add("@Action", DbType.String, objStaff.Action, ParameterDirection.Input);
                    oSqlParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                    oSqlParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                    // The outputs are read back only after this call, as in the other methods.
                    cmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "GetStaffAttendanceByAttendanceStatusByStaffId", DS, Table, oSqlParameters);


                    string responseCode = Convert.ToString(oSqlParameters.GetOutputParamValue("@Rcode"));
                    string responseMessage = Convert.ToString(oSqlParameters.GetOutputParamValue("@Rmessage"));

                    List<StaffAttendanceRecord> objStaffAttendanceRecord = new List<StaffAttendanceRecord>();

                    if (DS != null && DS.Tables.Count > 0)
                    {
                        foreach (DataRow item in DS.Tables[0].Rows)
                        {
                            // ImagePath and MobileNo2 are the only columns guarded against DBNull.
                            // Unguarded string columns still become "" through Convert.ToString.
                            // The integer columns, StaffId, DesignationId and the counts, throw on
                            // NULL and send the call to the catch.
                            objStaffAttendanceRecord.Add(new StaffAttendanceRecord
                            {
                                StaffId = Convert.ToInt32(item["StaffId"]),
                                StaffName = Convert.ToString(item["StaffName"]),
                                FatherName = Convert.ToString(item["FatherName"]),
                                ImagePath = item["ImagePath"] is DBNull ? "" : Convert.ToString(item["ImagePath"]),                               
                                MobileNo1 = Convert.ToString(item["MobileNo1"]),
                                MobileNo2 = item["MobileNo2"] is DBNull ? "" : Convert.ToString(item["MobileNo2"]),
                                DesignationId = Convert.ToInt32(item["DesignationId"]),
                                DesignationName = Convert.ToString(item["DesignationName"]),
                                Present= Convert.ToInt32(item["Present"]),
                                Absent = Convert.ToInt32(item["Absent"]),
                                Holiday = Convert.ToInt32(item["Holiday"]),
                                Leave = Convert.ToInt32(item["Leave"]),
                                LeaveResion = Convert.ToString(item["LeaveResion"]),
                                GameLeave = Convert.ToInt32(item["GameLeave"]),
                                SummerVacation = Convert.ToInt32(item["SummerVacation"]),
                                Pending = Convert.ToInt32(item["Pending"]),
                                Intime = Convert.ToString(item["Intime"]),                            
                                InTimeRemarks = Convert.ToString(item["InTimeRemarks"]),
                                
                                InTimeStatus = Convert.ToString(item["InTimeStatus"]),
                                OutTime = Convert.ToString(item["OutTime"]),
                                OutTimeRemarks = Convert.ToString(item["OutTimeRemarks"]),
                                OutTimeStatus = Convert.ToString(item["OutTimeStatus"]),
                                InSchoolTime = Convert.ToString(item["InSchoolTime"]),
                                OutSchoolTime = Convert.ToString(item["OutSchoolTime"]),
                                LateInTime = Convert.ToString(item["LateInTime"]),
                                EarlyOutTime= Convert.ToString(item["EarlyOutTime"]),
                                InTimeDiff= Convert.ToString(item["InTimeDiff"]),
                                OutTimeDiff= Convert.ToString(item["OutTimeDiff"]),
                                Calenderdate= Convert.ToString(item["Calenderdate"]),
                                Reason= Convert.ToString(item["Reason"]),
                                Attendance= Convert.ToString(item["Attendance"]),
                                InTimeCreateOn = Convert.ToString(item["InTimeCreateOn"]),
                                InAttendanceMode = Convert.ToString(item["InAttendanceMode"])
                            });


                        }
                    }
                    List<BO.Staff> objstaf = new List<BO.Staff>();
                    objstaf.Add(new BO.Staff
                    {
                        StaffAttendanceList = objStaffAttendanceRecord,

                    });

                    // The caller gets the same wrapper shape as the student totals, with
                    // StaffAttendanceRecord reused for staff rows.
                    return new ResponseStaff { RecordCount = DS.Tables[0].Rows.Count, responseCode = responseCode, responseMessage = responseMessage, responseObject = objstaf };
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                return new ResponseStaff { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }

        }

        /// <summary>
        /// Returns day-level attendance for one student. The student fields reuse
        /// StaffAttendanceRecord and BO.Staff, and the student id comes from
        /// objStaff.Studentmasterid.
        /// </summary>
        public ResponseStaff GetStudentAttendanceByAttendanceStatusByStudentId(BO.Staff objStaff)
        {
            try
            {
                Hashtable htSqlParameter = new Hashtable();

                CommandExecutor cmdExecuter = new CommandExecutor((string)((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"], true);

                DataSet DS = new DataSet();

                string[] Table = { "studentmaster" };

                dal.SpParameters oSqlParameters=new SpParameters(RdbmsType.SqlServer);
                {
                    if (objStaff.FromDate == "" && objStaff.ToDate == "")
                    {
                        oSqlParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        oSqlParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        oSqlParameters.Add("@FromDate", DbType.String, objStaff.FromDate, ParameterDirection.Input);
                        oSqlParameters.Add("@ToDate", DbType.String, objStaff.ToDate, ParameterDirection.Input);
                    }
                    oSqlParameters.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                    // @Studentmasterid takes the place of the @StaffId used by the staff variant;
                    // the other inputs match it.
                    oSqlParameters.Add("@Studentmasterid", DbType.Int32, objStaff.Studentmasterid, ParameterDirection.Input);
                    oSqlParameters.Add("@Action", DbType.String, objStaff.Action, ParameterDirection.Input);
                    oSqlParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                    oSqlParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                    cmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "GetStudentAttendanceByAttendanceStatusByStudentId", DS, Table, oSqlParameters);

                    string responseCode = Convert.ToString(oSqlParameters.GetOutputParamValue("@Rcode"));
                    string responseMessage = Convert.ToString(oSqlParameters.GetOutputParamValue("@Rmessage"));

                    List<StaffAttendanceRecord> objStaffAttendanceRecord = new List<StaffAttendanceRecord>();

                    if (DS != null && DS.Tables.Count > 0)
                    {
                        foreach (DataRow item in DS.Tables[0].Rows)
                        {
                            // Only Studentmasterid is converted to an integer here, so a NULL in
                            // that column is the only one that throws. IsBioMetricAttendance and
                            // CreateOn are kept as the text form of the database value, or "" for
                            // NULL.
                            objStaffAttendanceRecord.Add(new StaffAttendanceRecord
                            {
                                Studentmasterid = Convert.ToInt32(item["Studentmasterid"]),
                                Calenderdate= Convert.ToString(item["Calenderdate"]),
                                StudentName = Convert.ToString(item["StudentName"]),
                                ClassName = Convert.ToString(item["ClassName"]),
                                SectionName = Convert.ToString(item["SectionName"]),
                                FatherName = Convert.ToString(item["FatherName"]),
                                MobileNo1 = Convert.ToString(item["MobileNo1"]),                              
                                Reason = Convert.ToString(item["Reason"]),
                                Attendance = Convert.ToString(item["Attendance"]),
                                IsBioMetricAttendance = Convert.ToString(item["IsBioMetricAttendance"]),
                                CreateOn = Convert.ToString(item["CreateOn"])
                            });


                        }
                    }
                    List<BO.Staff> objstaf = new List<BO.Staff>();
                    objstaf.Add(new BO.Staff
                    {
                        StaffAttendanceList = objStaffAttendanceRecord,

                    });

                    // RecordCount again counts the rows of the first result table.
                    return new ResponseStaff { RecordCount = DS.Tables[0].Rows.Count, responseCode = responseCode, responseMessage = responseMessage, responseObject = objstaf };
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                return new ResponseStaff { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }

        }

        /// <summary>
        /// Public list property of the class. ImportStaffExcel below declares a local of the same
        /// name, so that method fills the local and leaves this property as it is.
        /// </summary>
        public List<ImportStaffExcell> objImportStaffExcell { get; set; }
        /// <summary>
        /// Sends the rows in objStaff.ImportStaffExcell to Sp_ImportStaff in one table-valued
        /// parameter. It then returns the rows the procedure sends back, each with its own Message
        /// text, together with the overall code and message.
        /// </summary>
        public ResponseStaff ImportStaffExcel(BO.Staff objStaff)
        {
            DataSet DS = new DataSet();
            // objResponseStaff starts null and is assigned only after the procedure has run, so a
            // failure before that point never returns a partly filled response.
            ResponseStaff objResponseStaff = null;
            try
            {
                Hashtable htSqlParameter = new Hashtable();

                CommandExecutor cmdExecuter = new CommandExecutor((string)((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"], true);

                string[] Table = { "StaffMaster" };

                dal.SpParameters oSqlParameters=new SpParameters(RdbmsType.SqlServer);
                {

                    // Columns are added without a type, so each is a string column and every value
                    // is stored as text, including dates and the row index. A SQL Server
                    // table-valued parameter matches columns by position. This order must
                    // therefore match the table type the procedure declares and the argument order
                    // in Rows.Add below.
                    DataTable dt = new DataTable();
                    dt.Columns.Add("IndexNo");
                    dt.Columns.Add("StaffCode");
                    dt.Columns.Add("StaffName");
                    dt.Columns.Add("JoiningDate");
                    dt.Columns.Add("Gender");
                    dt.Columns.Add("City");
                    dt.Columns.Add("MobileNo1");
                    dt.Columns.Add("MobileNo2");
                    dt.Columns.Add("AddressLine1");
                    dt.Columns.Add("AddressLine2");
                    dt.Columns.Add("AadharNo");
                    dt.Columns.Add("PanNo");
                    dt.Columns.Add("StaffCategory");
                    dt.Columns.Add("EmergencyMobileNo");
                    dt.Columns.Add("Designation");
                    dt.Columns.Add("DOB");
                    dt.Columns.Add("BankDetail");
                    dt.Columns.Add("FatherName");
                    dt.Columns.Add("MotherName");
                    dt.Columns.Add("HusbandName");
                    dt.Columns.Add("FamilyId");
                    dt.Columns.Add("OtherDetails");
                    dt.Columns.Add("Qualification");
                    dt.Columns.Add("EmailId");
                    // IndexNo numbers the rows from 1 in input order, so three staff entries get
                    // 1, 2 and 3.
                    int i = 1;
                    // A null ImportStaffExcell list throws here and ends in the catch. An empty
                    // list sends an empty table.
                    foreach (BO.ImportStaffExcell objImportStudentExcell in objStaff.ImportStaffExcell)
                    {
                        dt.Rows.Add(

                                           i
                                         , objImportStudentExcell.StaffCode
                                          , objImportStudentExcell.StaffName
                                          , objImportStudentExcell.JoiningDate
                                          , objImportStudentExcell.Gender
                                          , objImportStudentExcell.City
                                          , objImportStudentExcell.MobileNo1
                                          , objImportStudentExcell.MobileNo2
                                          , objImportStudentExcell.AddressLine1
                                          , objImportStudentExcell.AddressLine2
                                          , objImportStudentExcell.AadharNo
                                          , objImportStudentExcell.PanNo
                                           , objImportStudentExcell.StaffCategory
                                          , objImportStudentExcell.EmergencyMobileNo
                                         , objImportStudentExcell.Designation
                                         , objImportStudentExcell.DOB
                                          , objImportStudentExcell.BankDetail
                                          , objImportStudentExcell.FatherName
                                          , objImportStudentExcell.MotherName
                                           , objImportStudentExcell.HusbandName
                                          , objImportStudentExcell.FamilyId
                                         , objImportStudentExcell.OtherDetails
                                         , objImportStudentExcell.Qualification
                                         ,objImportStudentExcell.EmailId

                        );
                        i++;
                    }

                    // AddSQL is used because the parameter needs SqlDbType.Structured, and DbType,
                    // which the Add overload takes, has no structured member.
                    oSqlParameters.AddSQL("@StaffList", SqlDbType.Structured, dt, ParameterDirection.Input);
                    oSqlParameters.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                    oSqlParameters.Add("@CreatedBy", DbType.Int32, objStaff.CreatedBy, ParameterDirection.Input);
                    // The recorded address comes from CommonMethods.GetIPAddress() for the current
                    // request, not from objStaff.
                    oSqlParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    oSqlParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                    oSqlParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                    cmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "Sp_ImportStaff", DS, Table, oSqlParameters);


                    string responseCode = Convert.ToString(oSqlParameters.GetOutputParamValue("@Rcode"));
                    string responseMessage = Convert.ToString(oSqlParameters.GetOutputParamValue("@Rmessage"));




                    // The response carries the procedure's outputs even when no rows come back.
                    objResponseStaff = new ResponseStaff();
                    List<ImportStaffExcell> objImportStaffExcell = new List<ImportStaffExcell>();
                    objResponseStaff.responseCode = responseCode;
                    objResponseStaff.responseMessage = responseMessage;


                    // DS was constructed above and is never null here, so this branch always runs.
                    // DS.Tables[0] is read without a table-count check, so the procedure must
                    // return at least one result set or the access throws into the catch.
                    if (DS != null)
                    {
                        if (DS.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow item in DS.Tables[0].Rows)
                            {
                                // Returned rows carry the uploaded columns plus a Message for each
                                // row. Qualification and EmailId are sent up but are not mapped
                                // from the result.
                                objImportStaffExcell.Add(new ImportStaffExcell
                                {
                                    StaffCode = Convert.ToString(item["StaffCode"]),
                                    StaffName = Convert.ToString(item["StaffName"]),
                                    JoiningDate = Convert.ToString(item["JoiningDate"]),
                                    Gender = Convert.ToString(item["Gender"]),
                                    City = Convert.ToString(item["City"]),
                                    MobileNo1 = Convert.ToString(item["MobileNo1"]),
                                    MobileNo2 = Convert.ToString(item["MobileNo2"]),
                                    AddressLine1 = Convert.ToString(item["AddressLine1"]),
                                    AddressLine2 = Convert.ToString(item["AddressLine2"]),
                                    AadharNo = Convert.ToString(item["AadharNo"]),
                                    PanNo = Convert.ToString(item["PanNo"]),
                                    StaffCategory = Convert.ToString(item["StaffCategory"]),
                                    EmergencyMobileNo = Convert.ToString(item["EmergencyMobileNo"]),
                                    Designation = Convert.ToString(item["Designation"]),
                                    DOB = Convert.ToString(item["DOB"]),
                                    BankDetail = Convert.ToString(item["BankDetail"]),
                                    FatherName = Convert.ToString(item["FatherName"]),
                                    MotherName = Convert.ToString(item["MotherName"]),
                                    HusbandName = Convert.ToString(item["HusbandName"]),
                                    FamilyId = Convert.ToString(item["FamilyId"]),
                                    OtherDetails = Convert.ToString(item["OtherDetails"]),
                                    Message= Convert.ToString(item["Message"])

                                });


                            }
                        }

                        // The rows are wrapped in a single BO.Staff, so an empty result still
                        // yields a one-element list whose ImportStaffExcell is empty.
                        List<BO.Staff> objstf = new List<BO.Staff>();
                        objstf.Add(new BO.Staff
                        {
                            ImportStaffExcell = objImportStaffExcell,

                        });

                        objResponseStaff.responseObject = objstf;

                    }
                    return objResponseStaff;
                }
            }
            catch (Exception err)
            {
                // The catch builds a fresh response with code "0", the exception text and a null
                // responseObject.
                objResponseStaff = new ResponseStaff();
                objResponseStaff.responseCode = "0";
                objResponseStaff.responseMessage = err.Message;
                objResponseStaff.responseObject = null;
                return objResponseStaff;
            }

        }

        /// <summary>
        /// Lists staff login accounts for a branch and school code as one BO.Staff per row.
        /// </summary>
        public ResponseStaff GetStaffLoginDetailList(BO.Staff objStaff)
        {
            try
            {
                Hashtable htSqlParameter = new Hashtable();

                CommandExecutor cmdExecuter = new CommandExecutor((string)((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"], true);

                DataSet DS = new DataSet();

                string[] Table = { "StaffMaster" };

                dal.SpParameters oSqlParameters = new SpParameters(RdbmsType.SqlServer);
                {
                    oSqlParameters.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                    // SchoolCode and BranchId are passed as given, with no empty-value handling
                    // like the date bounds of the attendance calls.
                    oSqlParameters.Add("@SchoolCode", DbType.String, objStaff.SchoolCode, ParameterDirection.Input);
                    oSqlParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                    oSqlParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                    cmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetStaffLoginDetail", DS, Table, oSqlParameters);


                    string responseCode = Convert.ToString(oSqlParameters.GetOutputParamValue("@Rcode"));
                    string responseMessage = Convert.ToString(oSqlParameters.GetOutputParamValue("@Rmessage"));

                    List<BO.Staff> objStaffList = new List<BO.Staff>();

                    if (DS != null && DS.Tables.Count > 0)
                    {
                        foreach (DataRow item in DS.Tables[0].Rows)
                        {
                            // Password is set to an empty string rather than read from the row, so
                            // no password leaves this method. MobileNo1 is the only column mapped
                            // with an explicit DBNull check, and a NULL StaffId throws.
                            objStaffList.Add(new BO.Staff
                            {
                                StaffId = Convert.ToInt32(item["StaffId"]),
                                StaffName = Convert.ToString(item["StaffName"]),
                                MobileNo1 = item["MobileNo1"] is DBNull ? "" : Convert.ToString(item["MobileNo1"]),
                                SchoolCode = Convert.ToString(item["SchoolCode"]),
                                UserName = Convert.ToString(item["UserName"]),
                                Password = "",
                                StaffCode = Convert.ToString(item["StaffCode"]),
                                DesignationName = Convert.ToString(item["DesignationName"])                      
                            });


                        }
                    }


                    // Unlike the attendance calls, no RecordCount is set and the BO.Staff objects
                    // go directly into responseObject, one per row.
                    return new ResponseStaff { responseCode = responseCode, responseMessage = responseMessage, responseObject = objStaffList };
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                return new ResponseStaff { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }

        }

        /// <summary>
        /// Returns the staff rows produced by SP_GetStaffWithOutLogin for one branch, with
        /// identity, designation and pay columns mapped onto BO.Staff.
        /// </summary>
        public ResponseStaff GetStaffWithOutLogin(BO.Staff objStaff)
        {
            try
            {
                Hashtable htSqlParameter = new Hashtable();

                CommandExecutor cmdExecuter = new CommandExecutor((string)((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"], true);

                DataSet DS = new DataSet();

                string[] Table = { "StaffMaster" };

                dal.SpParameters oSqlParameters = new SpParameters(RdbmsType.SqlServer);
                {
                    // BranchId is the only input; the procedure decides which staff rows come
                    // back.
                    oSqlParameters.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                    oSqlParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                    oSqlParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                    cmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetStaffWithOutLogin", DS, Table, oSqlParameters);


                    string responseCode = Convert.ToString(oSqlParameters.GetOutputParamValue("@Rcode"));
                    string responseMessage = Convert.ToString(oSqlParameters.GetOutputParamValue("@Rmessage"));

                    List<BO.Staff> objStaffList = new List<BO.Staff>();

                    if (DS != null && DS.Tables.Count > 0)
                    {
                        foreach (DataRow item in DS.Tables[0].Rows)
                        {
                            // JoiningDate is parsed with Convert.ToDateTime and rewritten as
                            // two-digit day, two-digit month and four-digit year joined by dashes;
                            // a NULL or unparsable value throws. Some properties read differently
                            // named columns: ProvidentFund from PF, TotalDeduction from Total and
                            // Adv from adv.
                            objStaffList.Add(new BO.Staff
                            {
                                StaffId = Convert.ToInt32(item["StaffId"]),
                                StaffName = Convert.ToString(item["StaffName"]),
                                StaffCode = Convert.ToString(item["StaffCode"]),
                                JoiningDate = Convert.ToDateTime(item["JoiningDate"]).ToString("dd-MM-yyyy"),
                                DesignationName = Convert.ToString(item["DesignationName"]),
                                ProvidentFund = Convert.ToInt32(item["PF"]),
                                UAN = Convert.ToString(item["UAN"]),
                                BranchId = Convert.ToInt32(item["BranchId"]),
                                PAN = Convert.ToString(item["PAN"]),
                                EmpId = Convert.ToString(item["EmpId"]),
                                Rate = Convert.ToInt32(item["Rate"]),
                                Period = Convert.ToInt32(item["Period"]),
                                BasicConsolePay = Convert.ToInt32(item["BasicConsolePay"]),
                                GradePay = Convert.ToInt32(item["GradePay"]),
                                DA = Convert.ToInt32(item["DA"]),
                                HRA = Convert.ToInt32(item["HRA"]),
                                MedicalAll = Convert.ToInt32(item["MedicalAll"]),
                                TotalDeduction = Convert.ToInt32(item["Total"]),
                                IncomeTax = Convert.ToInt32(item["IncomeTax"]),
                                GrossSalary = Convert.ToInt32(item["GrossSalary"]),
                                ESI = Convert.ToInt32(item["ESI"]),
                                ContToCoronaFund = Convert.ToInt32(item["ContToCoronaFund"]),
                                NetSalary = Convert.ToInt32(item["NetSalary"]),
                                PFNo = Convert.ToString(item["PFNo"]),                               
                                Adv = Convert.ToInt32(item["adv"])
                            });


                        }
                    }


                    // As with the login list, BO.Staff objects are returned directly, one per row,
                    // with no RecordCount.
                    return new ResponseStaff { responseCode = responseCode, responseMessage = responseMessage, responseObject = objStaffList };
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                return new ResponseStaff { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }

        }
       
        /// <summary>
        /// Creates logins in one batch from objStaff.StaffLoginList through SP_CreateStaffLoginNew
        /// and returns only the procedure's code and message. Any result set the procedure produces
        /// is read into DS but never examined.
        /// </summary>
        public ResponseStaff CreateStaffLogin(BO.Staff objStaff)
        {
            // The response exists before the try so the catch can fill it in place and fall
            // through to the final return.
            ResponseStaff objResponseStaff = new ResponseStaff();
            try
            {
                Hashtable htSqlParameter = new Hashtable();

                CommandExecutor cmdExecuter = new CommandExecutor((string)((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"], true);

                DataSet DS = new DataSet();

                string[] Table = { "Staff Login" };

                // The table is built before the parameter set. Like the import table, it uses
                // untyped string columns that the procedure's table type matches by position, so
                // column order and Rows.Add argument order must agree.
                DataTable dt = new DataTable();
                dt.Columns.Add("IndexNo");
                dt.Columns.Add("StaffId");
                dt.Columns.Add("StaffName");
                dt.Columns.Add("StaffCode");
                dt.Columns.Add("SchoolCode");
                dt.Columns.Add("AppAccessType");
                dt.Columns.Add("JoiningDate");
                // IndexNo again counts from 1 in list order, so two logins get 1 and 2.
                int i = 1;
                // A null StaffLoginList throws here, before any database call, and is reported
                // through the catch.
                foreach (BO.StaffCreateLoginList objStaffstudent in objStaff.StaffLoginList)
                {
                    dt.Rows.Add(

                                       i
                                     , (objStaffstudent.StaffId)
                                      , (objStaffstudent.StaffName)
                                      , (objStaffstudent.StaffCode)
                                      , (objStaffstudent.SchoolCode)
                                      , (objStaffstudent.AppAccessType)
                                      , objStaffstudent.JoiningDate
                    );
                    i++;
                }

                dal.SpParameters oSqlParameters = new SpParameters(RdbmsType.SqlServer);
                {

                    oSqlParameters.Add("@CreatedBy", DbType.Int32, objStaff.CreatedBy, ParameterDirection.Input);
                    oSqlParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    // The structured parameter goes in through AddSQL because it needs
                    // SqlDbType.Structured.
                    oSqlParameters.AddSQL("@tpStaffCreateStaffLogin", SqlDbType.Structured, dt, ParameterDirection.Input);
                    oSqlParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                    oSqlParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                    cmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "SP_CreateStaffLoginNew", DS, Table, oSqlParameters);


                    string responseCode = Convert.ToString(oSqlParameters.GetOutputParamValue("@Rcode"));
                    string responseMessage = Convert.ToString(oSqlParameters.GetOutputParamValue("@Rmessage"));


                    // A new response replaces the one created before the try; both hold only a
                    // code and a message.
                    objResponseStaff = new ResponseStaff();
                    objResponseStaff.responseCode = responseCode;
                    objResponseStaff.responseMessage = responseMessage;

                }
                return objResponseStaff;
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                // On failure responseObject stays unset, since this method never assigns one on
                // any path.
                objResponseStaff.responseCode = "0";
                objResponseStaff.responseMessage = ex.Message;
            }
            // Reached only after the catch, because the try block returns on success.
            return objResponseStaff;

        }


    }
}
