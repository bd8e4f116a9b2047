/*
 * Handles hostel staff attendance and related lookups through SQL Server stored procedures. Each
 * method reads the connection string from the application-wide "Setting" hashtable, builds
 * SpParameters that end with the @Rcode and @Rmessage outputs, runs one procedure into a fresh
 * DataSet, and maps the returned rows by column name into BO records. List results are wrapped in
 * a one-element List<BO.HostelStaff> inside a ResponseHostelStaff, or returned in a ResponseClass
 * for the school staff lookup. Saving sends attendance rows as a table-valued parameter, and the
 * Action string decides which other parameters go with it. Any exception becomes a response with
 * code "0" and the exception message.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.VALRIVEX.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Web;

namespace BusinessLayer.VALRIVEX.API
{
    /// <summary>
    /// Singleton facade over the hostel attendance and staff stored procedures. Each call opens its
    /// own command executor from the application-level connection string and builds its own result
    /// lists.
    /// </summary>
    public class HostelStaff : BusinessLayer.VALRIVEX.API.Common
    {

        private static HostelStaff hostelStaff;
        /// <summary>
        /// Lazy creation with no lock: two first requests arriving together can each build an
        /// instance.
        /// </summary>
        public static HostelStaff _getInstance
        {
            get
            {
                if (hostelStaff == null)
                {
                    hostelStaff = new HostelStaff();
                }
                return hostelStaff;
            }
        }
        private List<BO.HostelStaff> objHostelStaffList { get; set; }
        private List<BO.HostelStaffAttendanceRecord> objHostelStaffAttendanceRecord { get; set; }
        /// <summary>
        /// Fetches the per-staff attendance counts for a school and branch from
        /// SP_GetStaffAttendancehostelList and returns them inside one HostelStaff wrapper.
        /// </summary>
        public ResponseHostelStaff GetHostelStaffAttendanceList(BO.HostelStaff objHostelStaff)
        {
            try
            {
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor(((string)Setting["ConnectionString"]), true);
                DataSet dsRecords = new DataSet();
                string[] tableNames = { "HostelStaffMaster" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // A null SchoolId or BranchId is sent as 0 rather than as a database null.
                objSpParameters.Add("@SchoolId", DbType.Int32, objHostelStaff.SchoolId == null ? 0 : objHostelStaff.SchoolId);
                objSpParameters.Add("@BranchId", DbType.Int32, objHostelStaff.BranchId == null ? 0 : objHostelStaff.BranchId);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetStaffAttendancehostelList", dsRecords, tableNames, objSpParameters);
                string ResultCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string ResultMessege = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<BO.HostelStaffAttendanceRecord> objHostelStaffAttendanceRecord = new List<BO.HostelStaffAttendanceRecord>();

                if (dsRecords != null)
                {

                    // Only the first result table is read; when the procedure returns no table,
                    // the attendance list stays empty and the response still carries the
                    // procedure's code.
                    if (dsRecords.Tables.Count > 0)
                    {
                        foreach (System.Data.DataRow dr in dsRecords.Tables[0].Rows)
                        {
                            // ImagePath and MobileNo2 turn a DBNull into an empty string. The
                            // integer columns have no such guard, so a DBNull in any count throws,
                            // and the catch then drops every row already mapped.
                            objHostelStaffAttendanceRecord.Add(new BO.HostelStaffAttendanceRecord
                            {
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                Gender = Convert.ToString(dr["Gender"]),
                                ImagePath = Convert.ToString(dr["ImagePath"] is DBNull ? "" : dr["ImagePath"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"] is DBNull ? "" : dr["MobileNo2"]),
                                DesignationId = Convert.ToInt32(dr["DesignationId"]),
                                DesignationName = Convert.ToString(dr["DesignationName"]),
                                Present = Convert.ToInt32(dr["Present"]),
                                Absent = Convert.ToInt32(dr["Absent"]),
                                Holiday = Convert.ToInt32(dr["Holiday"]),
                                Leave = Convert.ToInt32(dr["Leave"]),
                                LeaveResion = Convert.ToString(dr["LeaveResion"]),
                                GameLeave = Convert.ToInt32(dr["GameLeave"]),
                                SummerVacation = Convert.ToInt32(dr["SummerVacation"]),
                                Pending = Convert.ToInt32(dr["Pending"]),
                                ThreeFourth = Convert.ToInt32(dr["ThreeFourth"]),
                                OneFourth = Convert.ToInt32(dr["OneFourth"]),
                                HalfDay = Convert.ToInt32(dr["HalfDay"]),
                                OnDuty = Convert.ToInt32(dr["OnDuty"]),

                            });
                        }
                    }
                }

                // Callers expect responseObject to be a list of HostelStaff, so the attendance
                // rows go into the HostelStaffAttendanceList of a single wrapper item.
                List<BO.HostelStaff> specificresutl = new List<BO.HostelStaff>();
                specificresutl.Add(new BO.HostelStaff
                {
                    HostelStaffAttendanceList = objHostelStaffAttendanceRecord,
                });
                return new ResponseHostelStaff
                {
                    responseCode = ResultCode,
                    responseMessage = ResultMessege,
                    responseObject = specificresutl,
                };
            }
            catch (Exception generalException)
            {
                new StackTrace();
                // A failure gives code "0", the exception message and a null responseObject, not
                // an empty wrapper.
                return new ResponseHostelStaff
                {
                    responseCode = "0",
                    responseMessage = generalException.Message,
                    responseObject = null
                };
            }
        }
        public List<BO.HostelStaffHighestAbsent> objHostelStaffHighestAbsent { get; set; }
        /// <summary>
        /// Sends the staff rows as a table-valued parameter to SP_AddHostelStaffAttendance together
        /// with an Action of "save", "get" or "date". It then maps the rows the procedure returns,
        /// which add GenderId, UploadDate and IpAddress to the fields the list call reads.
        /// </summary>
        public ResponseHostelStaff SaveUpdateHostelStaffAttendance(BO.HostelStaff objHostelStaff)
        {
            ResponseHostelStaff ReturnResult = new ResponseHostelStaff();
            try
            {
                // The columns are added without types, so they default to string. Rows are added
                // by position, and the table-valued parameter is matched to the table type by
                // column order, so this order must match the order of the values in the Rows.Add
                // call below.
                DataTable dtTransaction = new DataTable();
                dtTransaction.Columns.Add("StaffId");
                dtTransaction.Columns.Add("Present");
                dtTransaction.Columns.Add("Absent");
                dtTransaction.Columns.Add("Holiday");
                dtTransaction.Columns.Add("GameLeave");
                dtTransaction.Columns.Add("SummerVacation");
                dtTransaction.Columns.Add("Pending");
                dtTransaction.Columns.Add("Leave");
                dtTransaction.Columns.Add("LeaveResion");
                dtTransaction.Columns.Add("ThreeFourth");
                dtTransaction.Columns.Add("OneFourth");
                dtTransaction.Columns.Add("HalfDay");
                dtTransaction.Columns.Add("OnDuty");

                // The list is walked for every Action, so it must not be null even for "get" and
                // "date"; a null list throws and comes back through the catch as code "0".
                foreach (var staff in objHostelStaff.HostelStaffAttendanceList)
                {
                    dtTransaction.Rows.Add(staff.StaffId, staff.Present, staff.Absent, staff.Holiday, staff.GameLeave, staff.SummerVacation, staff.Pending, staff.Leave, staff.LeaveResion, staff.ThreeFourth, staff.OneFourth, staff.HalfDay, staff.OnDuty);
                }
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor(((string)Setting["ConnectionString"]), true);
                DataSet dsRecords = new DataSet();

                string[] tableNames = { "Staff Master" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // The comparisons are exact and case-sensitive; for any other Action value only
                // @Action and the two outputs are sent.
                objSpParameters.Add("@Action", DbType.String, objHostelStaff.Action, ParameterDirection.Input);
                if (objHostelStaff.Action == "save")
                {
                    // Only "save" passes CreatedBy, and it leaves both dates null.
                    objSpParameters.Add("@BranchId", DbType.Int32, objHostelStaff.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, objHostelStaff.CreatedBy, ParameterDirection.Input);
                    objSpParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IpAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    objSpParameters.AddSQL("@tpStaffMarkAttendanceHistory", SqlDbType.Structured, dtTransaction, ParameterDirection.Input);
                }
                else if (objHostelStaff.Action == "get")
                {
                    // "get" passes the branch and sends CreatedBy and both dates as nulls.
                    objSpParameters.Add("@BranchId", DbType.Int32, objHostelStaff.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IpAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    objSpParameters.AddSQL("@tpStaffMarkAttendanceHistory", SqlDbType.Structured, dtTransaction, ParameterDirection.Input);
                }
                else if (objHostelStaff.Action == "date")
                {
                    objSpParameters.Add("@BranchId", DbType.Int32, objHostelStaff.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    // The dates must arrive as day-month-year joined by dashes, with two-digit day
                    // and month and a four-digit year; they are re-sent as year-month-day. Any
                    // other shape makes ParseExact throw FormatException, which the catch returns
                    // as code "0".
                    DateTime fromDat = DateTime.ParseExact(objHostelStaff.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    DateTime toDat = DateTime.ParseExact(objHostelStaff.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    objSpParameters.Add("@FromDate", DbType.String, fromDat.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    objSpParameters.Add("@ToDate", DbType.String, toDat.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    objSpParameters.Add("@IpAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    objSpParameters.AddSQL("@tpStaffMarkAttendanceHistory", SqlDbType.Structured, dtTransaction, ParameterDirection.Input);
                }

                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);



                // The result table is named "Staff Master" inside dsRecords but is read back by
                // index 0.
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_AddHostelStaffAttendance", dsRecords, tableNames, objSpParameters);
                string ResultCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string ResultMessege = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<BO.HostelStaffAttendanceRecord> objHostelStaffAttendanceRecord = new List<BO.HostelStaffAttendanceRecord>();
                if (dsRecords != null)
                {
                    // This expects at least one result table; if the procedure returns none,
                    // indexing Tables[0] throws and the catch handles it.
                    if (dsRecords.Tables[0].Rows.Count > 0)
                    {
                        foreach (System.Data.DataRow dr in dsRecords.Tables[0].Rows)
                        {
                            // The same DBNull rule as the list call applies: only ImagePath and
                            // MobileNo2 are guarded, and any other null integer column throws.
                            objHostelStaffAttendanceRecord.Add(new BO.HostelStaffAttendanceRecord
                            {
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                GenderId = Convert.ToInt32(dr["GenderId"]),
                                Gender = Convert.ToString(dr["Gender"]),
                                ImagePath = Convert.ToString(dr["ImagePath"] is DBNull ? "" : dr["ImagePath"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"] is DBNull ? "" : dr["MobileNo2"]),
                                DesignationId = Convert.ToInt32(dr["DesignationId"]),
                                DesignationName = Convert.ToString(dr["DesignationName"]),
                                Present = Convert.ToInt32(dr["Present"]),
                                Absent = Convert.ToInt32(dr["Absent"]),
                                Holiday = Convert.ToInt32(dr["Holiday"]),
                                Leave = Convert.ToInt32(dr["Leave"]),
                                LeaveResion = Convert.ToString(dr["LeaveResion"]),
                                GameLeave = Convert.ToInt32(dr["GameLeave"]),
                                SummerVacation = Convert.ToInt32(dr["SummerVacation"]),
                                Pending = Convert.ToInt32(dr["Pending"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                ThreeFourth = Convert.ToInt32(dr["ThreeFourth"]),
                                OneFourth = Convert.ToInt32(dr["OneFourth"]),
                                HalfDay = Convert.ToInt32(dr["HalfDay"]),
                                OnDuty = Convert.ToInt32(dr["OnDuty"]),
                                IpAddress = Convert.ToString(dr["IpAddress"]),

                            });
                        }




                        List<BO.HostelStaff> specificresutl = new List<BO.HostelStaff>();
                        specificresutl.Add(new BO.HostelStaff
                        {
                            HostelStaffAttendanceList = objHostelStaffAttendanceRecord,
                        });
                        // A new response object replaces the one created at the top, so on this
                        // path RecordCount is left at its default.
                        ReturnResult = new ResponseHostelStaff();
                        ReturnResult.responseCode = ResultCode;
                        ReturnResult.responseMessage = ResultMessege;
                        ReturnResult.responseObject = specificresutl;
                    }
                    else
                    {
                        // With zero rows the procedure's own code and message are replaced by code
                        // "0" and this fixed message, and responseObject is not set.
                        ReturnResult.responseMessage = "Staff record not exist in database";
                        ReturnResult.RecordCount = 0;
                        ReturnResult.responseCode = "0";
                    }


                }
                return ReturnResult;

            }
            catch (Exception generalException)
            {
                new StackTrace();
                // The catch fills in the response object created at the top; responseObject stays
                // unset rather than being assigned null explicitly.
                ReturnResult.responseCode = "0";
                ReturnResult.responseMessage = generalException.Message;
                return ReturnResult;
            }
        }
        public List<BO.HostelStaffHighestLeave> objHostelStaffHighestLeave { get; set; }

        /// <summary>
        /// For one branch, reads three result sets of student rows, carrying a Present, an Absent
        /// and a Leave count in that order, from GetHighestAbsentPresentStudent. It returns them as
        /// three lists in one HostelStaff wrapper, with RecordCount set to the total row count.
        /// </summary>
        public ResponseHostelStaff GetHighestAbsentPresentStudent(BO.HostelStaff objHostelStaff)
        {
            try
            {
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor(((string)Setting["ConnectionString"]), true);
                DataSet dsRecords = new DataSet();
                string[] tableNames = { "PresentMaster", "AbsentMaster", "LeaveMaster" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objHostelStaff.BranchId, ParameterDirection.Input);
                // Both dates are sent as nulls only when both are empty strings. If only one is
                // empty, both go through as strings, including the empty one. Unlike the "date"
                // action in the save call, the text is passed as given without reformatting.
                if (objHostelStaff.FromDate == "" && objHostelStaff.ToDate == "")
                {
                    objSpParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    objSpParameters.Add("@FromDate", DbType.String, objHostelStaff.FromDate, ParameterDirection.Input);
                    objSpParameters.Add("@ToDate", DbType.String, objHostelStaff.ToDate, ParameterDirection.Input);
                }
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetHighestAbsentPresentStudent", dsRecords, tableNames, objSpParameters);
                string ResultCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string ResultMessege = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<BO.HostelStaffAttendanceRecord> objHostelStaffAttendanceRecord = new List<BO.HostelStaffAttendanceRecord>();
                List<BO.HostelStaffHighestAbsent> objHostelStaffHighestAbsent = new List<BO.HostelStaffHighestAbsent>();
                List<BO.HostelStaffHighestLeave> objHostelStaffHighestLeave = new List<BO.HostelStaffHighestLeave>();

                if (dsRecords != null)
                {

                    // This check only guards against zero tables, yet the loops below read tables
                    // 0, 1 and 2. The procedure must return all three result sets in this order,
                    // or the indexing throws and the catch reports it.
                    if (dsRecords.Tables.Count > 0)
                    {
                        // The first table fills the attendance list with each student's Present
                        // count.
                        foreach (System.Data.DataRow dr in dsRecords.Tables[0].Rows)
                        {
                            objHostelStaffAttendanceRecord.Add(new BO.HostelStaffAttendanceRecord
                            {
                                Studentmasterid = Convert.ToInt32(dr["Studentmasterid"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"] is DBNull ? "" : dr["ImagePath"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"] is DBNull ? "" : dr["MobileNo2"]),
                                Present = Convert.ToInt32(dr["Present"]),

                            });
                        }
                        // The second table supplies the Absent counts.
                        foreach (System.Data.DataRow dr in dsRecords.Tables[1].Rows)
                        {
                            objHostelStaffHighestAbsent.Add(new BO.HostelStaffHighestAbsent
                            {
                                Studentmasterid = Convert.ToInt32(dr["Studentmasterid"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"] is DBNull ? "" : dr["ImagePath"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"] is DBNull ? "" : dr["MobileNo2"]),
                                Absent = Convert.ToInt32(dr["Absent"]),

                            });
                        }
                        // The third table supplies the Leave counts.
                        foreach (System.Data.DataRow dr in dsRecords.Tables[2].Rows)
                        {
                            objHostelStaffHighestLeave.Add(new BO.HostelStaffHighestLeave
                            {
                                Studentmasterid = Convert.ToInt32(dr["Studentmasterid"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"] is DBNull ? "" : dr["ImagePath"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"] is DBNull ? "" : dr["MobileNo2"]),
                                Leave = Convert.ToInt32(dr["Leave"]),

                            });
                        }
                    }
                }

                List<BO.HostelStaff> specificresutl = new List<BO.HostelStaff>();
                specificresutl.Add(new BO.HostelStaff
                {
                    HostelStaffAttendanceList = objHostelStaffAttendanceRecord,
                    HostelStaffHighestAbsent = objHostelStaffHighestAbsent,
                    HostelStaffHighestLeave = objHostelStaffHighestLeave
                });
                // RecordCount is the sum of all three tables' rows; for example, 3 present, 2
                // absent and 0 leave rows give 5.
                return new ResponseHostelStaff
                {
                    RecordCount = dsRecords.Tables[0].Rows.Count + dsRecords.Tables[1].Rows.Count + dsRecords.Tables[2].Rows.Count,
                    responseCode = ResultCode,
                    responseMessage = ResultMessege,
                    responseObject = specificresutl

                };
            }
            catch (Exception generalException)
            {
                new StackTrace();
                // On failure responseObject is null and RecordCount keeps its default.
                return new ResponseHostelStaff
                {
                    responseCode = "0",
                    responseMessage = generalException.Message,
                    responseObject = null

                };
            }
        }

        public List<BO.SchoolWiseStaff> schoolWiseStaffs { get; set; }

        /// <summary>
        /// Lists the staff of one school from Hostel.GetSchoolWiseStaff and returns them in a
        /// ResponseClass along with the row count.
        /// </summary>
        public ResponseClass<BO.SchoolWiseStaff> GetSchoolWiseStaff(BO.HostelStaff objHostelStaff)
        {
            try
            {
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor(((string)Setting["ConnectionString"]), true);
                DataSet dsRecords = new DataSet();
                string[] tableNames = { "SchoolWiseStaff" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // Unlike the attendance list, SchoolId is passed as it is, with no substitution of
                // 0 for null.
                objSpParameters.Add("@SchoolId", DbType.Int32, objHostelStaff.SchoolId, ParameterDirection.Input);       
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure name is schema-qualified with Hostel, unlike the others in this
                // class.
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Hostel.GetSchoolWiseStaff", dsRecords, tableNames, objSpParameters);
                string ResultCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string ResultMessege = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<BO.SchoolWiseStaff> schoolWiseStaffs = new List<BO.SchoolWiseStaff>();
                if (dsRecords != null)
                {
                    if (dsRecords.Tables.Count > 0)
                    {
                        foreach (System.Data.DataRow dr in dsRecords.Tables[0].Rows)
                        {
                            schoolWiseStaffs.Add(new BO.SchoolWiseStaff
                            {
                                StaffId = Convert.ToInt32(dr["StaffMasterId"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                SchoolId = Convert.ToInt32(dr["SchoolId"])
                            });                           
                        }
                    }
                    if (dsRecords.Tables.Count > 0)
                    {
                        // When a table was returned, the count reported is that table's row count,
                        // so an empty table gives 0 together with the procedure's own code and
                        // message.
                        return new ResponseClass<BO.SchoolWiseStaff>(ResultMessege, ResultCode, dsRecords.Tables[0].Rows.Count, schoolWiseStaffs);
                    }
                    // A DataSet with no tables gives code "0", a fixed message and a null list.
                    return new ResponseClass<BO.SchoolWiseStaff>("Record not found", "0", 0, null);
                }
                return new ResponseClass<BO.SchoolWiseStaff>("Returning value is null", "0", 0, null);
            }
            catch (Exception ex)
            {
                new StackTrace();
                // Exceptions use the same ResponseClass shape, with code "0", count 0 and a null
                // list.
                return new ResponseClass<BO.SchoolWiseStaff>(ex.Message, "0", 0, null);
            }
        }
    }
}
