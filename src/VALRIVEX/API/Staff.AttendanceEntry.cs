/*
 * Reads and records staff and student attendance through five SQL Server stored procedures, and
 * every method takes the same path. It reads the connection string from the "Setting" Hashtable in
 * application state, builds an SpParameters list that ends with the @Rcode and @Rmessage output
 * parameters, and fills a DataSet through CommandExecutor. It then maps the returned tables row by
 * row into StaffAttendanceRecord or StaffHighestAbsent objects, which sit on one BO.Staff inside a
 * ResponseStaff. The two save methods also turn the caller's list into a table-valued parameter
 * and a matching notification table, and they send that table after a "save" whose procedure code
 * is "1". Each call creates its own executor and data set, and any exception becomes responseCode
 * "0" with the exception text.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.VALRIVEX.BO;
using BusinessLayer.RALVINEX.API;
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
    public partial class Staff : Common

    {

        /// <summary>
        /// Returns attendance rows for one student (Studentmasterid) in a branch, optionally within
        /// a date range. The first result table becomes StaffAttendanceRecord objects with student,
        /// class, section, in and out times and attendance text. These objects form the
        /// StaffAttendanceList of a single BO.Staff, so RecordCount equals the length of that list.
        /// </summary>
        public ResponseStaff GetAttendanceListbyStudentIdandBetweendate(BO.Staff objStaff)
        {
            try
            {
                Hashtable htOut = new Hashtable();
                // The connection string comes from ASP.NET application state, so this needs a live
                // request; outside one HttpContext.Current is null and the resulting exception
                // lands in the catch below.
                CommandExecutor ceMain = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet MainDataSet = new DataSet();
                string[] Tables = { "StaffMaster" };

                SpParameters spMainParameters = new SpParameters(RdbmsType.SqlServer);
               
                spMainParameters.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                // If either bound is an empty string, both are sent as NULL, so a half-filled
                // range never reaches the procedure. For example, a from date with an empty to
                // date sends NULL for both. A null FromDate does not equal "" and is not caught by
                // this check.
                if (objStaff.FromDate == "" || objStaff.ToDate == "" )
                {
                    spMainParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spMainParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    spMainParameters.Add("@FromDate", DbType.String, objStaff.FromDate, ParameterDirection.Input);
                    spMainParameters.Add("@ToDate", DbType.String, objStaff.ToDate, ParameterDirection.Input);

                }
                spMainParameters.Add("@Studentmasterid", DbType.Int32, objStaff.Studentmasterid, ParameterDirection.Input);
                // The procedure fills both output parameters, and after execution they are read
                // back through Convert.ToString, so a numeric code of 1 reaches the caller as "1".
                spMainParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spMainParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ceMain.ExecuteDataSet(CommandType.StoredProcedure, "GetAttendanceListbyStudentIdandBetweendate", MainDataSet, Tables, spMainParameters);
                string rcode = Convert.ToString(spMainParameters.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(spMainParameters.GetOutputParamValue("@Rmessage"));
                List<StaffAttendanceRecord> objStaffAttendanceRecord = new List<StaffAttendanceRecord>();
                if (MainDataSet != null)
                {
                    if (MainDataSet.Tables.Count > 0)
                    {
                        // Only the first result table is read, and every listed column must exist.
                        // A DBNull Studentmasterid makes Convert.ToInt32 throw, which ends in the
                        // catch.
                        foreach (DataRow dr in MainDataSet.Tables[0].Rows)
                        {
                            objStaffAttendanceRecord.Add(new StaffAttendanceRecord
                            {
                                Studentmasterid = Convert.ToInt32(dr["Studentmasterid"]),
                                Calenderdate = Convert.ToString(dr["Calenderdate"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                InSchoolTime = Convert.ToString(dr["InSchoolTime"]),
                                OutSchoolTime = Convert.ToString(dr["OutSchoolTime"]),
                                Attendance = Convert.ToString(dr["Attendance"])
                               
                            });
                        }
                    }
                }
                // The response always carries a one-element list, so an empty result still gives
                // one BO.Staff with an empty StaffAttendanceList.
                List<BO.Staff> obj = new List<BO.Staff>();
                obj.Add(new BO.Staff
                {
                    StaffAttendanceList = objStaffAttendanceRecord
                });


                // Tables[0] is read here outside the Count check, so a data set with no tables
                // throws and the caller gets code "0" with that exception text instead of an empty
                // list.
                return new ResponseStaff
                {
                    RecordCount = MainDataSet.Tables[0].Rows.Count,
                    responseCode = rcode,
                    responseMessage = rmessage,
                    responseObject = obj
                };
            }
            catch (Exception ex)
            {
                new StackTrace();
                // On any failure the caller gets code "0", the exception message and a null
                // responseObject; RecordCount keeps its default.
                return new ResponseStaff
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// GetHighestAbsentPresentStaff fills a local list with this same name, so that method
        /// leaves this property unchanged.
        /// </summary>
        public List<StaffHighestAbsent> objStaffHighestAbsent { get; set; }
        /// <summary>
        /// Reads two per-staff lists for a branch over an optional range: present counts from the
        /// first result table and absent counts from the second. Both land on one BO.Staff, as
        /// StaffAttendanceList and StaffHighestAbsent. RecordCount adds the two row counts, so 3
        /// present rows and 2 absent rows give 5.
        /// </summary>
        public ResponseStaff GetHighestAbsentPresentStaff(BO.Staff objStaff)
        {
            try
            {
                Hashtable htOut = new Hashtable();
                CommandExecutor ceMain = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet MainDataSet = new DataSet();
                // Two names are passed because two result sets are read below; the mapping reads
                // them by index 0 and 1, not by these names.
                string[] Tables = { "PresentMaster", "AbsentMaster" };

                SpParameters spMainParameters = new SpParameters(RdbmsType.SqlServer);
                spMainParameters.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);

                // Unlike the student query above, NULLs are sent only when both bounds are empty.
                // If just one is empty, the other value and the empty string are both passed
                // through unchanged.
                if (objStaff.FromDate == "" && objStaff.ToDate == "")
                {
                    spMainParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spMainParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    spMainParameters.Add("@FromDate", DbType.String, objStaff.FromDate, ParameterDirection.Input);
                    spMainParameters.Add("@ToDate", DbType.String, objStaff.ToDate, ParameterDirection.Input);

                }
                spMainParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spMainParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ceMain.ExecuteDataSet(CommandType.StoredProcedure, "GetHighestAbsentPresentStaff", MainDataSet, Tables, spMainParameters);
                string rcode = Convert.ToString(spMainParameters.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(spMainParameters.GetOutputParamValue("@Rmessage"));
                List<StaffAttendanceRecord> objStaffAttendanceRecord = new List<StaffAttendanceRecord>();
                List<StaffHighestAbsent> objStaffHighestAbsent = new List<StaffHighestAbsent>();
                if (MainDataSet != null)
                {
                    if (MainDataSet.Tables.Count > 0)
                    {
                        // Table 0 holds present counts. ImagePath and MobileNo2 fall back to ""
                        // when DBNull, but StaffId, DesignationId and Present must be non-null or
                        // Convert.ToInt32 throws.
                        foreach (DataRow dr in MainDataSet.Tables[0].Rows)
                        {
                            objStaffAttendanceRecord.Add(new StaffAttendanceRecord
                            {                               
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"] is DBNull ? "" : dr["ImagePath"]),                                
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"] is DBNull ? "" : dr["MobileNo2"]),
                                DesignationId = Convert.ToInt32(dr["DesignationId"]),
                                DesignationName = Convert.ToString(dr["DesignationName"]),
                                Present = Convert.ToInt32(dr["Present"])
                            });
                        }
                        // Tables[1] is read whenever at least one table exists. A single result
                        // set therefore throws here, and the call returns code "0", discarding the
                        // present list already built.
                        foreach (DataRow dr in MainDataSet.Tables[1].Rows)
                        {
                            objStaffHighestAbsent.Add(new StaffHighestAbsent
                            {
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"] is DBNull ? "" : dr["ImagePath"]), 
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"] is DBNull ? "" : dr["MobileNo2"]),
                                DesignationId = Convert.ToInt32(dr["DesignationId"]),
                                DesignationName = Convert.ToString(dr["DesignationName"]),
                                Absent = Convert.ToInt32(dr["Absent"])
                            });
                        }
                    }
                }
                List<BO.Staff> obj = new List<BO.Staff>();
                obj.Add(new BO.Staff
                {
                    StaffAttendanceList = objStaffAttendanceRecord,
                    StaffHighestAbsent = objStaffHighestAbsent
                });


                return new ResponseStaff
                {
                    RecordCount = MainDataSet.Tables[0].Rows.Count + MainDataSet.Tables[1].Rows.Count,
                    responseCode = rcode,
                    responseMessage = rmessage,
                    responseObject = obj
                };
            }
            catch (Exception ex)
            {
                new StackTrace();
                return new ResponseStaff
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }


        /// <summary>
        /// Writes or reads staff attendance through SP_AddStaffAttendance, choosing parameters by
        /// objStaff.Action ("save", "get" or "date"). The caller's StaffAttendanceList always
        /// becomes a table-valued parameter plus one notification row per staff. Those rows are
        /// sent after a save that returns code "1". The first result table is mapped back into full
        /// attendance records for the response.
        /// </summary>
        public ResponseStaff SaveUpdateStaffAttendance(BO.Staff objStaff)
        {


            // Created up front so the catch has something to fill. The success path swaps in a
            // fresh object, and values already set before a later exception stay in place.
            ResponseStaff objResponse = new ResponseStaff();
            try
            {


                // These columns carry no DataType, so each value is stored as a string. Rows.Add
                // assigns by position and the structured parameter is sent in column order, so
                // this order must match the table type the procedure expects.
                DataTable dttpStaffMarkAttendanceHistory = new DataTable();


                dttpStaffMarkAttendanceHistory.Columns.Add("StaffId");
                dttpStaffMarkAttendanceHistory.Columns.Add("Present");
                dttpStaffMarkAttendanceHistory.Columns.Add("Absent");
                dttpStaffMarkAttendanceHistory.Columns.Add("Holiday");
                dttpStaffMarkAttendanceHistory.Columns.Add("GameLeave");

                dttpStaffMarkAttendanceHistory.Columns.Add("SummerVacation");
                dttpStaffMarkAttendanceHistory.Columns.Add("Pending");
                dttpStaffMarkAttendanceHistory.Columns.Add("Leave");
                dttpStaffMarkAttendanceHistory.Columns.Add("LeaveResion");
                dttpStaffMarkAttendanceHistory.Columns.Add("OneThird");
                dttpStaffMarkAttendanceHistory.Columns.Add("ThreeFourth");
                dttpStaffMarkAttendanceHistory.Columns.Add("OneFourth");
                dttpStaffMarkAttendanceHistory.Columns.Add("HalfDay");
                dttpStaffMarkAttendanceHistory.Columns.Add("OnDuty");


                // One row per staff for the notification sender: StaffId, an empty StaffName,
                // UsedApp "Y", SentNotification "0", NotificationResponse "Not Sent", the message
                // text and the title "Staff Attendance".
                DataTable dttpStaffQueueNotification = new DataTable();

                DataSet dsRecords = new DataSet();
                dttpStaffQueueNotification.Columns.Add("StaffId");
                dttpStaffQueueNotification.Columns.Add("StaffName");
                dttpStaffQueueNotification.Columns.Add("UsedApp");
                dttpStaffQueueNotification.Columns.Add("SentNotification");
                dttpStaffQueueNotification.Columns.Add("NotificationResponse");
                dttpStaffQueueNotification.Columns.Add("message");
                dttpStaffQueueNotification.Columns.Add("Title");


                string message = "";

                // The list must not be null for any Action, even "get", because this loop runs
                // before the action is checked; a null list throws and the call returns code "0".
                foreach (var item in objStaff.StaffAttendanceList)
                {
                    dttpStaffMarkAttendanceHistory.Rows.Add(item.StaffId, item.Present, item.Absent, item.Holiday, item.GameLeave, item.SummerVacation, item.Pending, item.Leave, item.LeaveResion, item.OneThird, item.ThreeFourth, item.OneFourth, item.HalfDay, item.OnDuty);
                    // The first flag equal to 1, in this fixed order, decides the text, so Present
                    // 0, Absent 1 and HalfDay 1 gives "Absent". A row with no flag at 1 gets an
                    // empty message but still gets a notification row, and LeaveResion never
                    // enters the text.
                    message = item.Present == 1 ? "Present" : item.Absent == 1 ? "Absent" : item.Holiday == 1 ? "Holiday" : item.GameLeave == 1 ? "Game Leave" : item.SummerVacation == 1 ? "Summer Vacation" : item.Pending == 1 ? "Pending" : item.Leave == 1 ? "Leave" : item.OneThird == 1 ? "One Third" : item.ThreeFourth == 1 ? "Three Fourth" : item.OneFourth == 1 ? "One Fourth" : item.HalfDay == 1 ? "Half Day" : item.OnDuty == 1 ?"On Duty":"";
                    dttpStaffQueueNotification.Rows.Add(item.StaffId, "", "Y", "0", "Not Sent", message, "Staff Attendance");
                }


                Hashtable htOut = new Hashtable();
                CommandExecutor ceMain = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet MainDataSet = new DataSet();
                string[] Tables = { "Staff Master" };

                SpParameters spMainParameters = new SpParameters(RdbmsType.SqlServer);
                spMainParameters.Add("@Action", DbType.String, objStaff.Action, ParameterDirection.Input);

                // Action is compared exactly, so "Save" or "SAVE" matches none of the three
                // branches, and only @Action and the two output parameters are sent.
                if (objStaff.Action == "save")
                {
                    // "save" records the caller in @CreatedBy and sends the attendance table, with
                    // the date range and category as NULL.
                    spMainParameters.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                    spMainParameters.Add("@CreatedBy", DbType.Int32, objStaff.CreatedBy, ParameterDirection.Input);

                    spMainParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spMainParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spMainParameters.Add("@Category", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spMainParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    spMainParameters.AddSQL("@tpStaffMarkAttendanceHistory", SqlDbType.Structured, dttpStaffMarkAttendanceHistory, ParameterDirection.Input);
                }
                else if (objStaff.Action == "get")
                {
                    // "get" sends the same table but NULL for @CreatedBy, the dates and the
                    // category.
                    spMainParameters.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                    spMainParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                    spMainParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spMainParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spMainParameters.Add("@Category", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spMainParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    spMainParameters.AddSQL("@tpStaffMarkAttendanceHistory", SqlDbType.Structured, dttpStaffMarkAttendanceHistory, ParameterDirection.Input);
                }
                else if (objStaff.Action == "date")
                {
                    // "date" is the only branch that forwards the caller's range and Category.
                    spMainParameters.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                    spMainParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                    // Both dates must arrive as two-digit day, two-digit month and four-digit year
                    // joined by dashes. Any other shape makes ParseExact throw FormatException,
                    // and null throws ArgumentNullException, both ending in the catch. The parsed
                    // values are re-sent as year-month-day strings.
                    DateTime fdt = DateTime.ParseExact(objStaff.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    DateTime tdt = DateTime.ParseExact(objStaff.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);


                    spMainParameters.Add("@FromDate", DbType.String, fdt.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    spMainParameters.Add("@ToDate", DbType.String, tdt.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    spMainParameters.Add("@Category", DbType.String, objStaff.Category, ParameterDirection.Input);
                    spMainParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    spMainParameters.AddSQL("@tpStaffMarkAttendanceHistory", SqlDbType.Structured, dttpStaffMarkAttendanceHistory, ParameterDirection.Input);

                }
                spMainParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spMainParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Every Action, matched or not, runs this one call; the three branches add their
                // parameters in the same order.
                ceMain.ExecuteDataSet(CommandType.StoredProcedure, "SP_AddStaffAttendance", MainDataSet, Tables, spMainParameters);
                string rcode = Convert.ToString(spMainParameters.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(spMainParameters.GetOutputParamValue("@Rmessage"));
                List<StaffAttendanceRecord> objStaffAttendanceRecord = new List<StaffAttendanceRecord>();

                if (MainDataSet != null)
                {
                    // Tables[0] is read without checking that a table exists, so an empty data set
                    // throws here. If the table exists but has no rows, the procedure's code and
                    // message are replaced by "Staff record not exist in database" with code "0".
                    if (MainDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in MainDataSet.Tables[0].Rows)
                        {
                            // StaffId, DesignationId and every flag column must be non-null, since
                            // Convert.ToInt32 throws on DBNull; only ImagePath and MobileNo2
                            // default to "".
                            objStaffAttendanceRecord.Add(new StaffAttendanceRecord
                            {
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                StaffName = Convert.ToString(dr["StaffName"]),                              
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
                                OneThird = Convert.ToInt32(dr["OneThird"]),
                                Pending = Convert.ToInt32(dr["Pending"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                ThreeFourth = Convert.ToInt32(dr["ThreeFourth"]),
                                OneFourth = Convert.ToInt32(dr["OneFourth"]),
                                HalfDay = Convert.ToInt32(dr["HalfDay"]),
                                OnDuty = Convert.ToInt32(dr["OnDuty"])
                            });
                        }

                        List<BO.Staff> obj = new List<BO.Staff>();
                        obj.Add(new BO.Staff
                        {
                            StaffAttendanceList = objStaffAttendanceRecord,

                        });
                        // On this path responseCode and responseMessage come straight from the
                        // procedure, and RecordCount is not set.
                        objResponse = new ResponseStaff();
                        objResponse.responseCode = rcode;
                        objResponse.responseMessage = rmessage;
                        objResponse.responseObject = obj;
                    }
                    else
                    {
                        objResponse.responseMessage = "Staff record not exist in database";
                        objResponse.RecordCount = 0;
                        objResponse.responseCode = "0";
                    }

                }
                // Notifications go out only for a save whose procedure code is exactly "1" and
                // only if at least one attendance row was sent in. Whether any rows came back does
                // not matter here.
                if (dttpStaffQueueNotification.Rows.Count > 0 && objStaff.Action.ToLower() == "save" && rcode == "1")
                {
                    // The send sits inside the try, so if it throws, the catch sets code "0" and
                    // the exception text while the attendance list already in objResponse stays.
                    CommonSMSFunction sendNotification = new CommonSMSFunction();
                   
                    sendNotification.SendStaffNotificationOnSchoolAppPro(dttpStaffQueueNotification, "Staff_Attendance", "app", objStaff.BranchId, "Staff_Attendance");
                }
            }
            catch (Exception ex)
            {
                new StackTrace();
                // Only code and message are overwritten, so a failure after the response was built
                // keeps its responseObject.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }

            return objResponse;



        }

        public ResponseStaff SaveUpdateStaffAttendanceByQRCode(BO.Staff objStaff)
        {


            ResponseStaff objResponse = new ResponseStaff();
            try
            {


                DataTable dttpStaffMarkAttendanceHistory = new DataTable();


                dttpStaffMarkAttendanceHistory.Columns.Add("StaffId");
                dttpStaffMarkAttendanceHistory.Columns.Add("Present");
                dttpStaffMarkAttendanceHistory.Columns.Add("Absent");
                dttpStaffMarkAttendanceHistory.Columns.Add("Holiday");
                dttpStaffMarkAttendanceHistory.Columns.Add("GameLeave");

                dttpStaffMarkAttendanceHistory.Columns.Add("SummerVacation");
                dttpStaffMarkAttendanceHistory.Columns.Add("Pending");
                dttpStaffMarkAttendanceHistory.Columns.Add("Leave");
                dttpStaffMarkAttendanceHistory.Columns.Add("LeaveResion");
                dttpStaffMarkAttendanceHistory.Columns.Add("OneThird");
                dttpStaffMarkAttendanceHistory.Columns.Add("ThreeFourth");
                dttpStaffMarkAttendanceHistory.Columns.Add("OneFourth");
                dttpStaffMarkAttendanceHistory.Columns.Add("HalfDay");
                dttpStaffMarkAttendanceHistory.Columns.Add("OnDuty");


                DataTable dttpStaffQueueNotification = new DataTable();

                DataSet dsRecords = new DataSet();
                dttpStaffQueueNotification.Columns.Add("StaffId");
                dttpStaffQueueNotification.Columns.Add("StaffName");
                dttpStaffQueueNotification.Columns.Add("UsedApp");
                dttpStaffQueueNotification.Columns.Add("SentNotification");
                dttpStaffQueueNotification.Columns.Add("NotificationResponse");
                dttpStaffQueueNotification.Columns.Add("message");
                dttpStaffQueueNotification.Columns.Add("Title");


                string message = "";

                foreach (var item in objStaff.StaffAttendanceList)
                {
                    dttpStaffMarkAttendanceHistory.Rows.Add(item.StaffId, item.Present, item.Absent, item.Holiday, item.GameLeave, item.SummerVacation, item.Pending, item.Leave, item.LeaveResion, item.OneThird, item.ThreeFourth, item.OneFourth, item.HalfDay, item.OnDuty);
                    // Same first-match rule as the save method: the earliest flag equal to 1 in
                    // this order supplies the text, and a row with every flag at 0 gets "".
                    message = item.Present == 1 ? "Present" : item.Absent == 1 ? "Absent" : item.Holiday == 1 ? "Holiday" : item.GameLeave == 1 ? "Game Leave" : item.SummerVacation == 1 ? "Summer Vacation" : item.Pending == 1 ? "Pending" : item.Leave == 1 ? "Leave" : item.OneThird == 1 ? "One Third" : item.ThreeFourth == 1 ? "Three Fourth" : item.OneFourth == 1 ? "One Fourth" : item.HalfDay == 1 ? "Half Day" : item.OnDuty == 1 ? "On Duty" : "";
                    dttpStaffQueueNotification.Rows.Add(item.StaffId, "", "Y", "0", "Not Sent", message, "Staff Attendance");
                }


                Hashtable htOut = new Hashtable();
                CommandExecutor ceMain = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet MainDataSet = new DataSet();
                string[] Tables = { "Staff Master" };

                SpParameters spMainParameters = new SpParameters(RdbmsType.SqlServer);
                spMainParameters.Add("@Action", DbType.String, objStaff.Action, ParameterDirection.Input);

                // Case-sensitive, as in SaveUpdateStaffAttendance, and no FromDate, ToDate or
                // Category parameter is sent on this path.
                if (objStaff.Action == "save")
                {
                    spMainParameters.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                    spMainParameters.Add("@QRCode", DbType.String, objStaff.QRCode, ParameterDirection.Input);
                    spMainParameters.Add("@CreatedBy", DbType.Int32, objStaff.CreatedBy, ParameterDirection.Input);                    
                    spMainParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    spMainParameters.AddSQL("@tpStaffMarkAttendanceHistory", SqlDbType.Structured, dttpStaffMarkAttendanceHistory, ParameterDirection.Input);
                }
               
                spMainParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spMainParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // This is the only procedure name in the class that includes a schema prefix.
                ceMain.ExecuteDataSet(CommandType.StoredProcedure, "[examptc].[SP_AddStaffAttendanceByQRCode]", MainDataSet, Tables, spMainParameters);
                string rcode = Convert.ToString(spMainParameters.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(spMainParameters.GetOutputParamValue("@Rmessage"));
                List<StaffAttendanceRecord> objStaffAttendanceRecord = new List<StaffAttendanceRecord>();

                if (MainDataSet != null)
                {
                    // As above, a data set with no table throws here. An empty first table gives
                    // code "0" and "Staff record not exist in database", which hides the
                    // procedure's own rcode and rmessage.
                    if (MainDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in MainDataSet.Tables[0].Rows)
                        {
                            objStaffAttendanceRecord.Add(new StaffAttendanceRecord
                            {
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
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
                                OneThird = Convert.ToInt32(dr["OneThird"]),
                                Pending = Convert.ToInt32(dr["Pending"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                ThreeFourth = Convert.ToInt32(dr["ThreeFourth"]),
                                OneFourth = Convert.ToInt32(dr["OneFourth"]),
                                HalfDay = Convert.ToInt32(dr["HalfDay"]),
                                OnDuty = Convert.ToInt32(dr["OnDuty"])
                            });
                        }

                        List<BO.Staff> obj = new List<BO.Staff>();
                        obj.Add(new BO.Staff
                        {
                            StaffAttendanceList = objStaffAttendanceRecord,

                        });
                        objResponse = new ResponseStaff();
                        objResponse.responseCode = rcode;
                        objResponse.responseMessage = rmessage;
                        objResponse.responseObject = obj;
                    }
                    else
                    {
                        objResponse.responseMessage = "Staff record not exist in database";
                        objResponse.RecordCount = 0;
                        objResponse.responseCode = "0";
                    }

                }
                else
                {
                    // Here the procedure's own code and message are returned with RecordCount 0.
                    objResponse.responseMessage = rmessage;
                    objResponse.RecordCount = 0;
                    objResponse.responseCode = rcode;
                }
                // Sending depends on rcode "1" and a non-empty input list, not on rows returned.
                // An exception from the sender is caught below and leaves any responseObject
                // already set.
                if (dttpStaffQueueNotification.Rows.Count > 0 && objStaff.Action.ToLower() == "save" && rcode == "1")
                {
                    CommonSMSFunction sendNotification = new CommonSMSFunction();

                    sendNotification.SendStaffNotificationOnSchoolAppPro(dttpStaffQueueNotification, "Staff_Attendance", "app", objStaff.BranchId, "Staff_Attendance");
                }
            }
            catch (Exception ex)
            {
                new StackTrace();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }

            return objResponse;



        }

        /// <summary>
        /// Returns per-staff totals for a branch over an optional range: Totalday as text plus the
        /// integer columns Present, Absent, Holiday, Leave, GameLeave, SummerVacation and Pending
        /// from the first result table. As in GetHighestAbsentPresentStaff, NULL dates are sent
        /// only when both bounds are empty. RecordCount equals the number of staff rows returned.
        /// </summary>
        public ResponseStaff GetStaffWiseTotalCount(BO.Staff objStaff)
        {
            try
            {
                Hashtable htOut = new Hashtable();
                CommandExecutor ceMain = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet MainDataSet = new DataSet();
                string[] Tables = { "StaffMaster" };

                SpParameters spMainParameters = new SpParameters(RdbmsType.SqlServer);
                spMainParameters.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                // With one bound empty, the filled value and the empty string both go to the
                // procedure as they are.
                if (objStaff.FromDate == "" && objStaff.ToDate == "")
                {
                    spMainParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spMainParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    spMainParameters.Add("@FromDate", DbType.String, objStaff.FromDate, ParameterDirection.Input);
                    spMainParameters.Add("@ToDate", DbType.String, objStaff.ToDate, ParameterDirection.Input);

                }
                spMainParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spMainParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ceMain.ExecuteDataSet(CommandType.StoredProcedure, "GetStaffWiseTotalCount", MainDataSet, Tables, spMainParameters);
                string rcode = Convert.ToString(spMainParameters.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(spMainParameters.GetOutputParamValue("@Rmessage"));
                List<StaffAttendanceRecord> objStaffAttendanceRecord = new List<StaffAttendanceRecord>();
                if (MainDataSet != null)
                {
                    if (MainDataSet.Tables.Count > 0)
                    {
                        foreach (DataRow dr in MainDataSet.Tables[0].Rows)
                        {
                            // Any of these integer columns coming back DBNull makes
                            // Convert.ToInt32 throw, so one bad row fails the whole call with code
                            // "0".
                            objStaffAttendanceRecord.Add(new StaffAttendanceRecord
                            {
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                Totalday = Convert.ToString(dr["Totalday"]),
                                Present = Convert.ToInt32(dr["Present"]),
                                Absent = Convert.ToInt32(dr["Absent"]),
                                Holiday = Convert.ToInt32(dr["Holiday"]),
                                Leave = Convert.ToInt32(dr["Leave"]),
                                GameLeave = Convert.ToInt32(dr["GameLeave"]),
                                SummerVacation = Convert.ToInt32(dr["SummerVacation"]),
                                Pending = Convert.ToInt32(dr["Pending"])
                            });
                        }
                    }
                }
                List<BO.Staff> obj = new List<BO.Staff>();
                obj.Add(new BO.Staff
                {
                    StaffAttendanceList = objStaffAttendanceRecord
                });


                // Tables[0] is read outside the Count check, so a data set with no tables throws
                // and returns code "0" with the exception message.
                return new ResponseStaff
                {
                    RecordCount = MainDataSet.Tables[0].Rows.Count,
                    responseCode = rcode,
                    responseMessage = rmessage,
                    responseObject = obj
                };
            }
            catch (Exception ex)
            {
                new StackTrace();
                return new ResponseStaff
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

    }
}
