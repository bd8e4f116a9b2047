/*
 * Reads student attendance from SQL Server stored procedures and turns the returned result sets
 * into response objects, keyed by student, staff, class, section and branch. Each public method
 * takes the same path. It reads the connection string from the web application's "Setting" table,
 * fills an SpParameters list with inputs plus the @Rcode and @Rmessage outputs, and runs one
 * procedure into a DataSet. It then maps each result table, by position, into lists of
 * AttendanceList, Ranklist, AttendanceData or AttendanceReportlist and wraps them in one
 * AttendanceBO inside the response. Each method builds its lists in local variables, and
 * exceptions raised inside a method's try block come back as code "0" with the exception message
 * and a zero count. GetAttendanceRankByStudentIdPeriodWise returns a ResponseClass<AttendanceBO>;
 * every other method returns a ResponseAttendanceBO.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.Parent.API;
using BusinessLayer.Parent.BO;
using dal;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Linq;

namespace BusinessLayer.Parent.API
{
    /// <summary>
    /// One shared instance serves every caller through _getInstance.
    /// </summary>
    public class AttendanceMessage
    {
        /// <summary>
        /// Backing field for the lazily created single instance; it stays null until the first read
        /// of _getInstance and then holds that one object for as long as the type stays loaded.
        /// </summary>
        private static AttendanceMessage attendancemessage = null;
        /// <summary>
        /// Creates the instance on first access and hands back that same object on every later
        /// access, so all callers go through one AttendanceMessage.
        /// </summary>
        public static AttendanceMessage _getInstance
        {
            get
            {
                if (attendancemessage == null)
                {
                    attendancemessage = new AttendanceMessage();
                }
                return attendancemessage;
            }
        }

        public List<AttendanceReportlist> ObjAttendanceReportList { get; set; }
        public List<AttendanceList> objAttendanceList { get; set; }
        public List<AttendanceList> objAttendanceRecordList { get; set; }
        public List<Ranklist> objRankList { get; set; }
        public List<AttendanceData> objAttendanceData { get; set; }



        /// <summary>
        /// Returns one student's attendance entries (upload date, status, period) from
        /// Parent.GetAttendanceByStudentId. The response holds a one-element list whose
        /// AttendanceBO carries the entries and echoes the input StudentId; RecordCount equals the
        /// row count of the first result table.
        /// </summary>
        public ResponseAttendanceBO GetAttendanceByStudentId(AttendanceBO objAttendanceBO)
        {
            ResponseAttendanceBO objResponseAttendanceBO = new ResponseAttendanceBO();
            try
            {
                Hashtable ht = new Hashtable();
                // The connection string sits in a Hashtable kept in application state under
                // "Setting". This needs a current HTTP request: without one, HttpContext.Current
                // is null and the resulting exception lands in the catch.
                string ConnString = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                DateTime? dtFromDate = null;
                DateTime? dtToDate = null;
                // Dates are parsed only when Action is "date" in any casing and both strings are
                // non-empty. Convert.ToDateTime reads them with the current culture, so text it
                // cannot parse throws and the call returns the failure response. A null Action
                // throws here as well.
                if (objAttendanceBO.Action.ToLower() == "date" && objAttendanceBO.FromDate != "" && objAttendanceBO.ToDate != "")
                {
                    dtFromDate = Convert.ToDateTime(objAttendanceBO.FromDate);
                    dtToDate = Convert.ToDateTime(objAttendanceBO.ToDate);
                }
                // A new executor is built on every call from the connection string read above;
                // nothing is kept between calls.
                CommandExecutor objCommandExec = new CommandExecutor(ConnString, true);
                DataSet ds = new DataSet();
                string[] TableName = new string[] { "Student Master" };
                SpParameters sPParameters = new SpParameters(RdbmsType.SqlServer);
                sPParameters.Add("@Action", DbType.String, objAttendanceBO.Action, ParameterDirection.Input);
                sPParameters.Add("@StudentId", DbType.Int32, objAttendanceBO.StudentId, ParameterDirection.Input);
                // In date mode both date parameters are sent, holding the parsed values, or null
                // when either string was empty. Any other action sends DBNull for both, so the
                // procedure receives no range.
                if (objAttendanceBO.Action.ToLower() == "date")
                {
                    sPParameters.Add("@FromDate", DbType.DateTime, dtFromDate, ParameterDirection.Input);
                    sPParameters.Add("@ToDate", DbType.DateTime, dtToDate, ParameterDirection.Input);
                }
                else
                {
                    sPParameters.Add("@FromDate", DbType.DateTime, DBNull.Value, ParameterDirection.Input);
                    sPParameters.Add("@ToDate", DbType.DateTime, DBNull.Value, ParameterDirection.Input);
                }
                // @Rcode and @Rmessage are outputs filled by the procedure and read back after
                // execution; their values become the response code and message unchanged.
                sPParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sPParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The single name labels the one result table that the mapping below reads at
                // index 0.
                objCommandExec.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "Parent.GetAttendanceByStudentId", ds, TableName, sPParameters);
                // Convert.ToString turns the Int16 output into text, so a procedure code of 1
                // reaches the caller as "1"; the catch below uses "0" for failures raised in this
                // method.
                string Rcode = Convert.ToString(sPParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(sPParameters.GetOutputParamValue("@Rmessage"));
                List<AttendanceList> objAttendanceList = new List<AttendanceList>();
                int StudentId = objAttendanceBO.StudentId;
                // Each row becomes one AttendanceList entry, and Convert.ToString maps a DBNull
                // column to an empty string rather than throwing. The column is read as
                // "uploadDate" here, which matches "UploadDate" because DataRow lookups ignore
                // case unless the table is set case-sensitive.
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        objAttendanceList.Add(new AttendanceList
                        {
                            UploadDate = Convert.ToString(dr["uploadDate"]),
                            AttendanceStatus = Convert.ToString(dr["AttendanceStatus"]),
                            PeriodName = Convert.ToString(dr["PeriodName"])
                        });
                    }
                }
                // The payload is a list with exactly one AttendanceBO wrapping all entries. When
                // the procedure returned no rows, that AttendanceBO still exists and its
                // attendancelist is empty.
                var attendancelist = new List<AttendanceBO>();
                attendancelist.Add(new AttendanceBO
                {
                    attendancelist = objAttendanceList,
                    StudentId = StudentId
                });
                objResponseAttendanceBO.responseCode = Rcode;
                objResponseAttendanceBO.responseMessage = Rmessage;
                objResponseAttendanceBO.responseObject = attendancelist;
                // Counts rows in the first table, so a procedure returning five entries gives
                // RecordCount 5.
                objResponseAttendanceBO.RecordCount = ds.Tables[0].Rows.Count;
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                // Any exception from reading settings, parsing, the database call or column
                // mapping ends here. The code becomes "0", the message is the exception text, and
                // responseObject is not assigned in this branch.
                objResponseAttendanceBO.responseCode = "0";
                objResponseAttendanceBO.responseMessage = ex.Message;
                objResponseAttendanceBO.RecordCount = 0;
            }
            return objResponseAttendanceBO;
        }
        
        /// <summary>
        /// Builds a student's rank, totals and per-day attendance from
        /// Parent.GetAttendanceRankByStudentId. The procedure must return four result sets in a
        /// fixed order: ranks, totals, daily records and a dashboard access value. Each set fills
        /// one member of the single AttendanceBO in the response.
        /// </summary>
        public ResponseAttendanceBO GetAttendanceRankByStudentId(AttendanceBO objAttendanceBO)
        {
            ResponseAttendanceBO objResponseAttendanceBO = new ResponseAttendanceBO();
            try
            {
                Hashtable ht = new Hashtable();
                string ConnString = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                // Lower-cased copy of Action, taken before the call, so a null Action fails early
                // into the catch; only the count step below consults it.
                string action = objAttendanceBO.Action.ToLower();
                CommandExecutor objCommandExec = new CommandExecutor(ConnString, true);
                DataSet ds = new DataSet();
                // Names for the four expected result sets; the code reads them back purely by
                // position 0 to 3, so the procedure's output order must match.
                string[] TableName = new string[] { "Student Attendance Rank", "Student Attendance Data", "Student Attendance List", "DashboardAccess" };
                SpParameters sPParameters = new SpParameters(RdbmsType.SqlServer);
                sPParameters.Add("@Action", DbType.String, objAttendanceBO.Action, ParameterDirection.Input);
                sPParameters.Add("@StudentId", DbType.Int32, objAttendanceBO.StudentId, ParameterDirection.Input);
                sPParameters.Add("@BranchId", DbType.Int32, objAttendanceBO.BranchId, ParameterDirection.Input);
            
                // Category is forwarded exactly as the caller supplied it, with no check or
                // default in this method.
                sPParameters.Add("@Category", DbType.String, objAttendanceBO.Category, ParameterDirection.Input);
                // Both dates pass through as raw strings, unlike GetAttendanceByStudentId, so the
                // procedure receives whatever format the caller sends.
                sPParameters.Add("@FromDate", DbType.String, objAttendanceBO.FromDate, ParameterDirection.Input);
                sPParameters.Add("@ToDate", DbType.String, objAttendanceBO.ToDate, ParameterDirection.Input);
                sPParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sPParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommandExec.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "Parent.GetAttendanceRankByStudentId", ds, TableName, sPParameters);
                string Rcode = Convert.ToString(sPParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(sPParameters.GetOutputParamValue("@Rmessage"));
                List<Ranklist> objRankList = new List<Ranklist>();
                List<AttendanceData> objAttendanceData = new List<AttendanceData>();
                List<AttendanceList> objAttendanceList = new List<AttendanceList>();
                if (ds != null)
                {
                    // Table 0 rows map to Ranklist. Every integer column goes through
                    // Convert.ToInt32, so a NULL percentage, id or rank throws
                    // InvalidCastException and the whole call becomes a failure response.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objRankList.Add(new Ranklist
                            {
                                AttendancePercentage = Convert.ToInt32(dr["AttendancePercentage"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                ClassName = Convert.ToString(dr["ClassMasterName"]),
                                ClassId = Convert.ToInt32(dr["CurrentClassId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionMasterId"]),
                                StudentRankSectionWise = Convert.ToInt32(dr["StudentRankSectionWise"]),
                                StudentRankClassWise = Convert.ToInt32(dr["StudentRankClassWise"]),
                                StudentRankSchoolWise = Convert.ToInt32(dr["StudentRankSchoolWise"]),
                            });
                        }
                    }
                    // Table 1 rows carry per-student totals (working days, present, absent, leave
                    // and pending counts) plus the same class and section identifiers as the rank
                    // rows.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[1].Rows)
                        {
                            objAttendanceData.Add(new AttendanceData
                            {
                                AttendancePercentage = Convert.ToInt32(dr["AttendancePercentage"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                ClassName = Convert.ToString(dr["ClassMasterName"]),
                                ClassId = Convert.ToInt32(dr["CurrentClassId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionMasterId"]),
                                TotalWorkingDays = Convert.ToInt32(dr["TotalWorkingDays"]),
                                TotalPresent = Convert.ToInt32(dr["TotalPresent"]),
                                TotalAbsent = Convert.ToInt32(dr["TotalAbsent"]),
                                TotalLeave = Convert.ToInt32(dr["TotalLeave"]),
                                Pending = Convert.ToInt32(dr["Pending"]),
                            });
                        }
                    }
                    // Table 2 rows are individual attendance records. Unlike the first method,
                    // this mapping also reads Attendance, StudentId and StudentName, so the
                    // procedure must supply those columns or the row indexer throws
                    // ArgumentException.
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[2].Rows)
                        {
                            objAttendanceList.Add(new AttendanceList
                            {
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                AttendanceStatus = Convert.ToString(dr["AttendanceStatus"]),
                                PeriodName = Convert.ToString(dr["PeriodName"]),
                                Attendance = Convert.ToString(dr["Attendance"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"])
                            });
                        }
                    }
                }
                // DashboardAccess comes from the first row of table 3. If that table is empty,
                // Rows[0] throws and the lists already built are dropped in favour of the failure
                // response.
                var attendancelist = new List<AttendanceBO>();
                attendancelist.Add(new AttendanceBO
                {
                    Ranklist = objRankList,
                    attendanceData = objAttendanceData,
                    attendancelist = objAttendanceList,
                    DashboardAccess = Convert.ToString(ds.Tables[3].Rows[0]["DashboardAccess"])
                });
                objResponseAttendanceBO.responseCode = Rcode;
                objResponseAttendanceBO.responseMessage = Rmessage;
                objResponseAttendanceBO.responseObject = attendancelist;
                // RecordCount is the sum of rows in tables 0 to 2 on both sides of this test. For
                // 1 rank row, 1 totals row and 20 records it is 22; the dashboard table is not
                // counted.
                if (action == "")
                { objResponseAttendanceBO.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count + ds.Tables[2].Rows.Count; }
                else
                { objResponseAttendanceBO.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count + ds.Tables[2].Rows.Count; }
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                objResponseAttendanceBO.responseCode = "0";
                objResponseAttendanceBO.responseMessage = ex.Message;
                objResponseAttendanceBO.RecordCount = 0;
            }
            return objResponseAttendanceBO;
        }

        /// <summary>
        /// Same inputs, result-set layout and mapping as GetAttendanceRankByStudentId, but it calls
        /// Parent.GetMessAttendanceRankByStudentId. The one mapping difference is that daily
        /// records here do not read an Attendance column.
        /// </summary>
        public ResponseAttendanceBO GetMessAttendanceRankByStudentId(AttendanceBO objAttendanceBO)
        {
            ResponseAttendanceBO objResponseAttendanceBO = new ResponseAttendanceBO();
            try
            {
                Hashtable ht = new Hashtable();
                string ConnString = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                string action = objAttendanceBO.Action.ToLower();
                CommandExecutor objCommandExec = new CommandExecutor(ConnString, true);
                DataSet ds = new DataSet();
                // Four result sets are read by position: ranks, totals, daily records, then the
                // dashboard value.
                string[] TableName = new string[] { "Student Attendance Rank", "Student Attendance Data", "Student Attendance List", "DashboardAccess" };
                SpParameters sPParameters = new SpParameters(RdbmsType.SqlServer);
                sPParameters.Add("@Action", DbType.String, objAttendanceBO.Action, ParameterDirection.Input);
                sPParameters.Add("@StudentId", DbType.Int32, objAttendanceBO.StudentId, ParameterDirection.Input);
                sPParameters.Add("@BranchId", DbType.Int32, objAttendanceBO.BranchId, ParameterDirection.Input);
                
                sPParameters.Add("@Category", DbType.String, objAttendanceBO.Category, ParameterDirection.Input);
                sPParameters.Add("@FromDate", DbType.String, objAttendanceBO.FromDate, ParameterDirection.Input);
                sPParameters.Add("@ToDate", DbType.String, objAttendanceBO.ToDate, ParameterDirection.Input);
                sPParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sPParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The interpolated string has no placeholders, so the procedure name is fixed
                // text.
                objCommandExec.ExecuteDataSet(System.Data.CommandType.StoredProcedure, $"Parent.GetMessAttendanceRankByStudentId", ds, TableName, sPParameters);
                string Rcode = Convert.ToString(sPParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(sPParameters.GetOutputParamValue("@Rmessage"));
                List<Ranklist> objRankList = new List<Ranklist>();
                List<AttendanceData> objAttendanceData = new List<AttendanceData>();
                List<AttendanceList> objAttendanceList = new List<AttendanceList>();
                if (ds != null)
                {
                    // Rank rows need non-NULL integers for percentage, ids and the three rank
                    // columns, or Convert.ToInt32 throws and the call fails as a whole.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objRankList.Add(new Ranklist
                            {
                                AttendancePercentage = Convert.ToInt32(dr["AttendancePercentage"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                ClassName = Convert.ToString(dr["ClassMasterName"]),
                                ClassId = Convert.ToInt32(dr["CurrentClassId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionMasterId"]),
                                StudentRankSectionWise = Convert.ToInt32(dr["StudentRankSectionWise"]),
                                StudentRankClassWise = Convert.ToInt32(dr["StudentRankClassWise"]),
                                StudentRankSchoolWise = Convert.ToInt32(dr["StudentRankSchoolWise"]),
                            });
                        }
                    }
                    // Per-student totals, mapped field for field as in
                    // GetAttendanceRankByStudentId.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[1].Rows)
                        {
                            objAttendanceData.Add(new AttendanceData
                            {
                                AttendancePercentage = Convert.ToInt32(dr["AttendancePercentage"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                ClassName = Convert.ToString(dr["ClassMasterName"]),
                                ClassId = Convert.ToInt32(dr["CurrentClassId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionMasterId"]),
                                TotalWorkingDays = Convert.ToInt32(dr["TotalWorkingDays"]),
                                TotalPresent = Convert.ToInt32(dr["TotalPresent"]),
                                TotalAbsent = Convert.ToInt32(dr["TotalAbsent"]),
                                TotalLeave = Convert.ToInt32(dr["TotalLeave"]),
                                Pending = Convert.ToInt32(dr["Pending"]),
                            });
                        }
                    }
                    // Daily records keep date, status, period and student identity; the Attendance
                    // field of each entry is left at its default.
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[2].Rows)
                        {
                            objAttendanceList.Add(new AttendanceList
                            {
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                AttendanceStatus = Convert.ToString(dr["AttendanceStatus"]),
                                PeriodName = Convert.ToString(dr["PeriodName"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"])
                            });
                        }
                    }
                }
                // One AttendanceBO holds all three lists and the dashboard value; an empty table 3
                // throws at Rows[0] and sends the call to the catch.
                var attendancelist = new List<AttendanceBO>();
                attendancelist.Add(new AttendanceBO
                {
                    Ranklist = objRankList,
                    attendanceData = objAttendanceData,
                    attendancelist = objAttendanceList,
                    DashboardAccess = Convert.ToString(ds.Tables[3].Rows[0]["DashboardAccess"])
                });
                objResponseAttendanceBO.responseCode = Rcode;
                objResponseAttendanceBO.responseMessage = Rmessage;
                objResponseAttendanceBO.responseObject = attendancelist;
                // The count is tables 0 to 2 summed whatever the action, for example 1 + 1 + 30 =
                // 32.
                if (action == "")
                { objResponseAttendanceBO.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count + ds.Tables[2].Rows.Count; }
                else
                { objResponseAttendanceBO.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count + ds.Tables[2].Rows.Count; }
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                objResponseAttendanceBO.responseCode = "0";
                objResponseAttendanceBO.responseMessage = ex.Message;
                objResponseAttendanceBO.RecordCount = 0;
            }
            return objResponseAttendanceBO;
        }

        /// <summary>
        /// Loads a staff view of attendance for one date from
        /// examptc.GetStudentAttendanceByStaffId. Table 0 is a class and section summary, and table
        /// 1 is one row per student. Both lists are returned on a single AttendanceBO, and
        /// RecordCount is the sum of the two tables' rows.
        /// </summary>
        public ResponseAttendanceBO GetStudentAttendanceByStaffId(AttendanceBO objAttendanceBO)
        {
            ResponseAttendanceBO objResponseAttendanceBO = new ResponseAttendanceBO();
            try
            {
                Hashtable ht = new Hashtable();
                string ConnString = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                
                CommandExecutor objCommandExec = new CommandExecutor(ConnString, true);
                DataSet ds = new DataSet();
                string[] TableName = new string[] { "Student Attendance Report", "Student Attendance List" };
                SpParameters sPParameters = new SpParameters(RdbmsType.SqlServer);
                sPParameters.Add("@StudentId", DbType.Int32, objAttendanceBO.StudentId, ParameterDirection.Input);
                // An empty Type is replaced by the integer 1, sent as a String-typed parameter. A
                // null Type does not equal "" and is passed through as null.
                if (objAttendanceBO.Type == "")
                    sPParameters.Add("@Type", DbType.String, 1, ParameterDirection.Input);
                else
                    sPParameters.Add("@Type", DbType.String, objAttendanceBO.Type, ParameterDirection.Input);
                sPParameters.Add("@BranchId", DbType.Int32, objAttendanceBO.BranchId, ParameterDirection.Input);
                // ClassId and SectionId are sent as String-typed parameters, so these values reach
                // the procedure as text.
                sPParameters.Add("@ClassId", DbType.String, objAttendanceBO.ClassId, ParameterDirection.Input);
                sPParameters.Add("@SectionId", DbType.String, objAttendanceBO.SectionId, ParameterDirection.Input);
                sPParameters.Add("@StaffId", DbType.Int32, objAttendanceBO.StaffId, ParameterDirection.Input);
                // AttendanceDate is forwarded as the caller's string with no parsing, so its
                // format is whatever the procedure accepts.
                sPParameters.Add("@AttendanceDate", DbType.String, objAttendanceBO.AttendanceDate, ParameterDirection.Input);
                sPParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sPParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // This procedure lives in the examptc schema, while the rank methods call
                // procedures in the Parent schema.
                objCommandExec.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "examptc.GetStudentAttendanceByStaffId", ds, TableName, sPParameters);
                string Rcode = Convert.ToString(sPParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(sPParameters.GetOutputParamValue("@Rmessage"));
                List<AttendanceReportlist> ObjAttendanceReportList = new List<AttendanceReportlist>();
                List<AttendanceList> objAttendanceList = new List<AttendanceList>();
                if (ds != null)
                {
                    // Summary rows map the source columns Present, Absent and Leave onto the
                    // Total-prefixed fields; GameLeave and Pending keep their names. A NULL in any
                    // integer column throws.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            ObjAttendanceReportList.Add(new AttendanceReportlist
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                TotalPresent = Convert.ToInt32(dr["Present"]),
                                TotalAbsent = Convert.ToInt32(dr["Absent"]),
                                TotalLeave = Convert.ToInt32(dr["Leave"]),
                                GameLeave = Convert.ToInt32(dr["GameLeave"]),
                                Pending = Convert.ToInt32(dr["Pending"]),
                                UploadDate = Convert.ToString(dr["UploadDate"])
                            });
                        }
                    }
                    // Student rows include parent names, roll number and the staff member's id and
                    // name alongside the per-student counts. RollNo must be a non-NULL value
                    // convertible to Int32.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[1].Rows)
                        {
                            objAttendanceList.Add(new AttendanceList
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                Fathername = Convert.ToString(dr["Fathername"]),
                                Mothername = Convert.ToString(dr["Mothername"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                Present = Convert.ToInt32(dr["Present"]),
                                Absent = Convert.ToInt32(dr["Absent"]),
                                Leave = Convert.ToInt32(dr["Leave"]),
                                GameLeave = Convert.ToInt32(dr["GameLeave"]),
                                Pending = Convert.ToInt32(dr["Pending"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                RollNo = Convert.ToInt32(dr["RollNo"]),
                            });
                        }
                    }
                }
                // The summary and the student list travel together in one AttendanceBO, so both
                // arrive in a single response.
                var attendancelist = new List<AttendanceBO>();
                attendancelist.Add(new AttendanceBO
                {
                    attendancelist = objAttendanceList,
                    AttendanceReportList = ObjAttendanceReportList
                });
                objResponseAttendanceBO.responseCode = Rcode;
                objResponseAttendanceBO.responseMessage = Rmessage;
                objResponseAttendanceBO.responseObject = attendancelist;
                // For example, one summary row and 35 student rows give RecordCount 36.
                objResponseAttendanceBO.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count;
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                objResponseAttendanceBO.responseCode = "0";
                objResponseAttendanceBO.responseMessage = ex.Message;
                objResponseAttendanceBO.RecordCount = 0;
            }
            return objResponseAttendanceBO;
        }

        /// <summary>
        /// Date-range version of the staff view. It sends FromDate and ToDate instead of one date
        /// to examptc.GetStudentAttendanceByStaffIdForRange and expects three result sets: summary,
        /// student list and a further per-student record list. All three come back on one
        /// AttendanceBO.
        /// </summary>
        public ResponseAttendanceBO GetStudentAttendanceByStaffIdForRange(AttendanceBO objAttendanceBO)
        {
            ResponseAttendanceBO objResponseAttendanceBO = new ResponseAttendanceBO();
            try
            {
                Hashtable ht = new Hashtable();
                string ConnString = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];

                CommandExecutor objCommandExec = new CommandExecutor(ConnString, true);
                DataSet ds = new DataSet();
                string[] TableName = new string[] { "Student Attendance Report", "Student Attendance List", "Student Attendance Record List" };
                SpParameters sPParameters = new SpParameters(RdbmsType.SqlServer);
                sPParameters.Add("@StudentId", DbType.Int32, objAttendanceBO.StudentId, ParameterDirection.Input);
                // Same defaulting as the single-date method: "" becomes 1, and anything else, null
                // included, is sent unchanged.
                if (objAttendanceBO.Type == "")
                    sPParameters.Add("@Type", DbType.String, 1, ParameterDirection.Input);
                else
                    sPParameters.Add("@Type", DbType.String, objAttendanceBO.Type, ParameterDirection.Input);
                sPParameters.Add("@BranchId", DbType.Int32, objAttendanceBO.BranchId, ParameterDirection.Input);
                sPParameters.Add("@ClassId", DbType.String, objAttendanceBO.ClassId, ParameterDirection.Input);
                sPParameters.Add("@SectionId", DbType.String, objAttendanceBO.SectionId, ParameterDirection.Input);
                sPParameters.Add("@StaffId", DbType.Int32, objAttendanceBO.StaffId, ParameterDirection.Input);
                // Both range bounds are forwarded as raw strings; no parsing or ordering check
                // happens here.
                sPParameters.Add("@FromDate", DbType.String, objAttendanceBO.FromDate, ParameterDirection.Input);
                sPParameters.Add("@ToDate", DbType.String, objAttendanceBO.ToDate, ParameterDirection.Input);
                sPParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sPParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommandExec.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "examptc.GetStudentAttendanceByStaffIdForRange", ds, TableName, sPParameters);
                string Rcode = Convert.ToString(sPParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(sPParameters.GetOutputParamValue("@Rmessage"));
                List<AttendanceReportlist> ObjAttendanceReportList = new List<AttendanceReportlist>();
                List<AttendanceList> objAttendanceList = new List<AttendanceList>();
                List<AttendanceList> objAttendanceRecordList = new List<AttendanceList>();
                if (ds != null)
                {
                    // Summary rows here also carry TotalStudent, read as text, on top of the
                    // fields the single-date method reads.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            ObjAttendanceReportList.Add(new AttendanceReportlist
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                TotalPresent = Convert.ToInt32(dr["Present"]),
                                TotalAbsent = Convert.ToInt32(dr["Absent"]),
                                TotalLeave = Convert.ToInt32(dr["Leave"]),
                                GameLeave = Convert.ToInt32(dr["GameLeave"]),
                                Pending = Convert.ToInt32(dr["Pending"]),
                                TotalStudent = Convert.ToString(dr["TotalStudent"]),
                                UploadDate = Convert.ToString(dr["UploadDate"])
                            });
                        }
                    }
                    // Student rows are mapped exactly as in GetStudentAttendanceByStaffId.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[1].Rows)
                        {
                            objAttendanceList.Add(new AttendanceList
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                Fathername = Convert.ToString(dr["Fathername"]),
                                Mothername = Convert.ToString(dr["Mothername"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                Present = Convert.ToInt32(dr["Present"]),
                                Absent = Convert.ToInt32(dr["Absent"]),
                                Leave = Convert.ToInt32(dr["Leave"]),
                                GameLeave = Convert.ToInt32(dr["GameLeave"]),
                                Pending = Convert.ToInt32(dr["Pending"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                RollNo = Convert.ToInt32(dr["RollNo"]),
                            });
                        }
                    }
                    // Table 2 uses the student shape again but without UploadDate, so that field
                    // stays at its default in the record list; the procedure must still supply
                    // every other column named here.
                    if (ds.Tables[2].Rows.Count > 0) {
                        foreach (DataRow dr in ds.Tables[2].Rows)
                        {
                            objAttendanceRecordList.Add(new AttendanceList
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                Fathername = Convert.ToString(dr["Fathername"]),
                                Mothername = Convert.ToString(dr["Mothername"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                Present = Convert.ToInt32(dr["Present"]),
                                Absent = Convert.ToInt32(dr["Absent"]),
                                Leave = Convert.ToInt32(dr["Leave"]),
                                GameLeave = Convert.ToInt32(dr["GameLeave"]),
                                Pending = Convert.ToInt32(dr["Pending"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                RollNo = Convert.ToInt32(dr["RollNo"]),
                            });
                        }
                    }
                }
                // The three lists go into separate properties: attendancelist from table 1,
                // AttendanceReportList from table 0 and attendanceRecordList from table 2.
                var attendancelist = new List<AttendanceBO>();
                attendancelist.Add(new AttendanceBO
                {
                    attendancelist = objAttendanceList,
                    AttendanceReportList = ObjAttendanceReportList,
                    attendanceRecordList = objAttendanceRecordList
                });
                objResponseAttendanceBO.responseCode = Rcode;
                objResponseAttendanceBO.responseMessage = Rmessage;
                objResponseAttendanceBO.responseObject = attendancelist;
                // Sum of all three tables' rows, for example 2 + 40 + 40 = 82.
                objResponseAttendanceBO.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count + ds.Tables[2].Rows.Count;
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                objResponseAttendanceBO.responseCode = "0";
                objResponseAttendanceBO.responseMessage = ex.Message;
                objResponseAttendanceBO.RecordCount = 0;
            }
            return objResponseAttendanceBO;
        }
        /// <summary>
        /// Returns per-class, per-section attendance totals for a branch over a date range from
        /// examptc.GetStudentAttendanceTotal. Its one result table maps to AttendanceList entries
        /// with no student fields.
        /// </summary>
        public ResponseAttendanceBO GetStudentAttendanceTotal(AttendanceBO objAttendanceBO)
        {
            ResponseAttendanceBO objResponseAttendanceBO = new ResponseAttendanceBO();
            try
            {
                Hashtable ht = new Hashtable();
                string ConnString = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];

                CommandExecutor objCommandExec = new CommandExecutor(ConnString, true);
                DataSet ds = new DataSet();
                string[] TableName = new string[] { "Student Attendance Report" };
                SpParameters sPParameters = new SpParameters(RdbmsType.SqlServer);

                // Branch, class and section are the only filters besides the date range; class and
                // section are sent as String-typed parameters.
                sPParameters.Add("@BranchId", DbType.Int32, objAttendanceBO.BranchId, ParameterDirection.Input);
                sPParameters.Add("@ClassId", DbType.String, objAttendanceBO.ClassId, ParameterDirection.Input);
                sPParameters.Add("@SectionId", DbType.String, objAttendanceBO.SectionId, ParameterDirection.Input);

                // FromDate must be exactly dd-MM-yyyy, with two-digit day and month separated by
                // dashes, and it is re-emitted as yyyy-MM-dd. Day 07 of month 11 therefore reaches
                // the procedure as year-11-07. A one-digit day or a slash separator makes
                // ParseExact throw FormatException, and the call returns the failure response.
                DateTime fromDate = DateTime.ParseExact(objAttendanceBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                sPParameters.Add("@FromDate", DbType.String, fromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);

                // ToDate gets the same strict parse and reformat; no check is made that it falls
                // on or after FromDate.
                DateTime toDate = DateTime.ParseExact(objAttendanceBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                sPParameters.Add("@ToDate", DbType.String, toDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);

                sPParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sPParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommandExec.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "examptc.GetStudentAttendanceTotal", ds, TableName, sPParameters);
                string Rcode = Convert.ToString(sPParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(sPParameters.GetOutputParamValue("@Rmessage"));
                List<AttendanceList> objAttendanceList = new List<AttendanceList>();
                // Each row is a class and section aggregate with present, absent, leave, game
                // leave and pending counts, plus TotalStudent and the upload date as text.
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        objAttendanceList.Add(new AttendanceList
                        {
                            BranchId = Convert.ToInt32(dr["BranchId"]),
                            ClassName = Convert.ToString(dr["ClassName"]),
                            ClassId = Convert.ToInt32(dr["ClassId"]),
                            SectionName = Convert.ToString(dr["SectionName"]),
                            SectionId = Convert.ToInt32(dr["SectionId"]),
                            Present = Convert.ToInt32(dr["Present"]),
                            Absent = Convert.ToInt32(dr["Absent"]),
                            Leave = Convert.ToInt32(dr["Leave"]),
                            GameLeave = Convert.ToInt32(dr["GameLeave"]),
                            Pending = Convert.ToInt32(dr["Pending"]),
                            TotalStudent = Convert.ToString(dr["TotalStudent"]),
                            UploadDate = Convert.ToString(dr["UploadDate"])
                        });
                    }
                }              
                // The list is wrapped in one AttendanceBO. When no rows come back, the list is
                // empty and RecordCount is 0, alongside the procedure's own code and message.
                var attendancelist = new List<AttendanceBO>();
                attendancelist.Add(new AttendanceBO
                {
                    attendancelist = objAttendanceList
                });
                objResponseAttendanceBO.responseCode = Rcode;
                objResponseAttendanceBO.responseMessage = Rmessage;
                objResponseAttendanceBO.responseObject = attendancelist;
                // Counts only table 0 rows, the single table this method reads.
                objResponseAttendanceBO.RecordCount = ds.Tables[0].Rows.Count;
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                objResponseAttendanceBO.responseCode = "0";
                objResponseAttendanceBO.responseMessage = ex.Message;
                objResponseAttendanceBO.RecordCount = 0;
            }

            return objResponseAttendanceBO;
        }

        /// <summary>
        /// Class-level version of the rank report. Parent.GetAttendanceRankByClassId is filtered by
        /// branch, category, class, section and a dd-MM-yyyy date range. It returns three result
        /// sets (ranks, totals and daily records) with no dashboard value.
        /// </summary>
        public ResponseAttendanceBO GetAttendanceRankByClassId(AttendanceBO objAttendanceBO)
        {
            ResponseAttendanceBO objResponseAttendanceBO = new ResponseAttendanceBO();
            try
            {
                Hashtable ht = new Hashtable();
                string ConnString = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                // Used only by the count step; a null Action throws here and ends in the catch.
                string action = objAttendanceBO.Action.ToLower();
                CommandExecutor objCommandExec = new CommandExecutor(ConnString, true);
                DataSet ds = new DataSet();
                string[] TableName = new string[] { "Student Attendance Rank", "Student Attendance Data", "Student Attendance List" };
                SpParameters sPParameters = new SpParameters(RdbmsType.SqlServer);
                sPParameters.Add("@Action", DbType.String, objAttendanceBO.Action, ParameterDirection.Input);
                sPParameters.Add("@BranchId", DbType.Int32, objAttendanceBO.BranchId, ParameterDirection.Input);               
                sPParameters.Add("@Category", DbType.String, objAttendanceBO.Category, ParameterDirection.Input);
                // Date parsing is strict dd-MM-yyyy and is converted to yyyy-MM-dd text before
                // sending. A bad FromDate aborts before ToDate is read or the procedure runs.
                DateTime fromDate = DateTime.ParseExact(objAttendanceBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                sPParameters.Add("@FromDate", DbType.String, fromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);

                DateTime toDate = DateTime.ParseExact(objAttendanceBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                sPParameters.Add("@ToDate", DbType.String, toDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                sPParameters.Add("@ClassId", DbType.String, objAttendanceBO.ClassId, ParameterDirection.Input);
                sPParameters.Add("@SectionId", DbType.String, objAttendanceBO.SectionId, ParameterDirection.Input);
                sPParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sPParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommandExec.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "Parent.GetAttendanceRankByClassId", ds, TableName, sPParameters);
                string Rcode = Convert.ToString(sPParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(sPParameters.GetOutputParamValue("@Rmessage"));
                List<Ranklist> objRankList = new List<Ranklist>();
                List<AttendanceData> objAttendanceData = new List<AttendanceData>();

                List<AttendanceList> objAttendanceList = new List<AttendanceList>();
                if (ds != null)
                {
                    // Rank rows here do not read StudentId, so each Ranklist entry keeps its
                    // default id and carries only name, class and section to tell students apart.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objRankList.Add(new Ranklist
                            {
                                AttendancePercentage = Convert.ToInt32(dr["AttendancePercentage"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ClassName = Convert.ToString(dr["ClassMasterName"]),
                                ClassId = Convert.ToInt32(dr["CurrentClassId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionMasterId"]),
                                StudentRankSectionWise = Convert.ToInt32(dr["StudentRankSectionWise"]),
                                StudentRankClassWise = Convert.ToInt32(dr["StudentRankClassWise"]),
                                StudentRankSchoolWise = Convert.ToInt32(dr["StudentRankSchoolWise"]),
                            });
                        }
                    }
                    // Totals rows read the text columns TotalPresentP, TotalAbsentP, TotalLeaveP
                    // and PendingP instead of the integer counts the student methods read;
                    // TotalWorkingDays and AttendancePercentage stay integers.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[1].Rows)
                        {
                            objAttendanceData.Add(new AttendanceData
                            {
                                AttendancePercentage = Convert.ToInt32(dr["AttendancePercentage"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                ClassName = Convert.ToString(dr["ClassMasterName"]),
                                ClassId = Convert.ToInt32(dr["CurrentClassId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionMasterId"]),
                                TotalWorkingDays = Convert.ToInt32(dr["TotalWorkingDays"]),
                                TotalPresentP = Convert.ToString(dr["TotalPresentP"]),
                                TotalAbsentP = Convert.ToString(dr["TotalAbsentP"]),
                                TotalLeaveP = Convert.ToString(dr["TotalLeaveP"]),
                                PendingP = Convert.ToString(dr["PendingP"]),
                            });
                        }
                    }
                    // Daily records here read class and section names but no StudentId.
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[2].Rows)
                        {
                            objAttendanceList.Add(new AttendanceList
                            {
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                AttendanceStatus = Convert.ToString(dr["AttendanceStatus"]),
                                PeriodName = Convert.ToString(dr["PeriodName"]),
                                Attendance = Convert.ToString(dr["Attendance"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ClassName = Convert.ToString(dr["ClassMasterName"]),
                                SectionName = Convert.ToString(dr["SectionName"])
                            });
                        }
                    }
                }
                // Unlike the student rank methods, no DashboardAccess is set, because only three
                // tables are read.
                var attendancelist = new List<AttendanceBO>();
                attendancelist.Add(new AttendanceBO
                {
                    Ranklist = objRankList,
                    attendanceData = objAttendanceData,
                    attendancelist = objAttendanceList,
                });
                objResponseAttendanceBO.responseCode = Rcode;
                objResponseAttendanceBO.responseMessage = Rmessage;
                objResponseAttendanceBO.responseObject = attendancelist;
                // Both branches sum tables 0 to 2, for example 30 + 30 + 600 = 660.
                if (action == "")
                { objResponseAttendanceBO.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count + ds.Tables[2].Rows.Count; }
                else
                { objResponseAttendanceBO.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count + ds.Tables[2].Rows.Count; }
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                objResponseAttendanceBO.responseCode = "0";
                objResponseAttendanceBO.responseMessage = ex.Message;
                objResponseAttendanceBO.RecordCount = 0;
            }
            return objResponseAttendanceBO;
        }

         
        /// <summary>
        /// Student rank report that groups daily records by calendar day, each day carrying its
        /// periods in periodList. It returns a ResponseClass&lt;AttendanceBO&gt; built from
        /// message, code, count and data, rather than a ResponseAttendanceBO.
        /// </summary>
        public ResponseClass<AttendanceBO> GetAttendanceRankByStudentIdPeriodWise(AttendanceBO objAttendanceBO)
        {
            ResponseAttendanceBO objResponseAttendanceBO = new ResponseAttendanceBO();
            try
            {
                Hashtable ht = new Hashtable();
                string ConnString = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                string action = objAttendanceBO.Action.ToLower();
                CommandExecutor objCommandExec = new CommandExecutor(ConnString, true);
                DataSet ds = new DataSet();
                string[] TableName = new string[] { "Student Attendance Rank", "Student Attendance Data", "Student Attendance List", "DashboardAccess" };
                SpParameters sPParameters = new SpParameters(RdbmsType.SqlServer);
                sPParameters.Add("@Action", DbType.String, objAttendanceBO.Action, ParameterDirection.Input);
                sPParameters.Add("@StudentId", DbType.Int32, objAttendanceBO.StudentId, ParameterDirection.Input);
                sPParameters.Add("@BranchId", DbType.Int32, objAttendanceBO.BranchId, ParameterDirection.Input);
               
                sPParameters.Add("@Category", DbType.String, objAttendanceBO.Category, ParameterDirection.Input);
                sPParameters.Add("@FromDate", DbType.String, objAttendanceBO.FromDate, ParameterDirection.Input);
                sPParameters.Add("@ToDate", DbType.String, objAttendanceBO.ToDate, ParameterDirection.Input);
                sPParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sPParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure name uses bracketed schema and object parts; the interpolated
                // string contains no placeholders.
                objCommandExec.ExecuteDataSet(System.Data.CommandType.StoredProcedure, $"[Parent].[GetAttendanceRankByStudentIdPeriodWise]",
                    ds, TableName, sPParameters);
                string Rcode = Convert.ToString(sPParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(sPParameters.GetOutputParamValue("@Rmessage"));
                List<Ranklist> objRankList = new List<Ranklist>();
                List<AttendanceData> objAttendanceData = new List<AttendanceData>();
                List<AttendanceList> objAttendanceList = new List<AttendanceList>();
                if (ds != null)
                {
                    // Rank and totals mapping is the same as in GetAttendanceRankByStudentId.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objRankList.Add(new Ranklist
                            {
                                AttendancePercentage = Convert.ToInt32(dr["AttendancePercentage"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                ClassName = Convert.ToString(dr["ClassMasterName"]),
                                ClassId = Convert.ToInt32(dr["CurrentClassId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionMasterId"]),
                                StudentRankSectionWise = Convert.ToInt32(dr["StudentRankSectionWise"]),
                                StudentRankClassWise = Convert.ToInt32(dr["StudentRankClassWise"]),
                                StudentRankSchoolWise = Convert.ToInt32(dr["StudentRankSchoolWise"]),
                            });
                        }
                    }
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[1].Rows)
                        {
                            objAttendanceData.Add(new AttendanceData
                            {
                                AttendancePercentage = Convert.ToInt32(dr["AttendancePercentage"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                ClassName = Convert.ToString(dr["ClassMasterName"]),
                                ClassId = Convert.ToInt32(dr["CurrentClassId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionMasterId"]),
                                TotalWorkingDays = Convert.ToInt32(dr["TotalWorkingDays"]),
                                TotalPresent = Convert.ToInt32(dr["TotalPresent"]),
                                TotalAbsent = Convert.ToInt32(dr["TotalAbsent"]),
                                TotalLeave = Convert.ToInt32(dr["TotalLeave"]),
                                Pending = Convert.ToInt32(dr["Pending"]),
                            });
                        }
                    }
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        // Each UploadDate is converted to a DateTime and formatted as dd MMM yyyy,
                        // so rows at different times on the same day share one key. The month
                        // abbreviation follows the current culture, and a NULL UploadDate throws
                        // InvalidCastException.
                        var distinctDates = ds.Tables[2]
                            .AsEnumerable()
                            .Select(row => Convert.ToDateTime(row["UploadDate"]).ToString("dd MMM yyyy"))
                            .Distinct()
                            .ToArray();

                        // Iterate through each distinct date and group data
                        for (int i = 0; i < distinctDates.Length; i++)
                        {
                            string date = distinctDates[i];

                            // Collects every row of that day as a PeriodList, with each period's
                            // UploadDate blanked because the day is already on the parent entry.
                            // For example, three rows (periods 1 and 2 on one day, period 1 on the
                            // next) give two days: the first with two periods and the second with
                            // one.
                            var filteredData = ds.Tables[2].AsEnumerable()
                                .Where(dr2 => Convert.ToDateTime(dr2["UploadDate"]).ToString("dd MMM yyyy") == date)
                                .Select(dr2 => 
                                new PeriodList
                                {
                                    AttendanceStatus = dr2["AttendanceStatus"].ToString(),
                                    PeriodName = dr2["PeriodName"].ToString(),
                                    Attendance = dr2["Attendance"].ToString(),
                                    UploadDate = ""
                                })
                                .ToList();

                            // Header fields for the day come from the first row whose formatted
                            // date matches. First cannot fail, because the date was produced from
                            // an existing row by the same conversion. Each day re-scans the whole
                            // table twice, so work grows with days times rows.
                            var firstMatchingRow = ds.Tables[2].AsEnumerable()
                                .First(dr => Convert.ToDateTime(dr["UploadDate"]).ToString("dd MMM yyyy") == date);

                            // UploadDate here is the dd MMM yyyy day string, not the raw column
                            // value that the other methods pass through Convert.ToString.
                            objAttendanceList.Add(new AttendanceList
                            {
                                UploadDate = date,

                                AttendanceStatus = firstMatchingRow["AttendanceStatus"].ToString(),
                                PeriodName = firstMatchingRow["PeriodName"].ToString(),


                                Attendance = firstMatchingRow["Attendance"].ToString(),

                                StudentId = Convert.ToInt32(firstMatchingRow["StudentId"]),

                                StudentName = firstMatchingRow["StudentName"].ToString(),
                                periodList = filteredData
                            });
                        }
                    }
                }
                // One AttendanceBO holds the ranks, totals, grouped days and the dashboard value
                // from the first row of table 3; an empty table 3 throws and ends in the catch.
                var attendanceList = new List<AttendanceBO>();
                attendanceList.Add(new AttendanceBO
                {
                    Ranklist = objRankList,
                    attendanceData = objAttendanceData,
                    attendancelist = objAttendanceList,
                    DashboardAccess = Convert.ToString(ds.Tables[3].Rows[0]["DashboardAccess"])
                });

                // The count uses raw row counts, not grouped days. In the three-row example above,
                // table 2 adds 3 even though attendancelist has two entries.
                var recordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count + ds.Tables[2].Rows.Count;
                objResponseAttendanceBO.RecordCount = recordCount;

                // The success result passes Rmessage, Rcode, the count and the one-element list,
                // in that order.
                return new ResponseClass<AttendanceBO>(Rmessage, Rcode, recordCount, attendanceList);



            }
            catch (Exception ex)
            {
                // On any exception the result carries the exception message, code "0", count 0 and
                // a null data list, so callers must handle null data on failure.
                return new ResponseClass<AttendanceBO>(ex.Message, "0", 0, null);
            }
        }
    }
}
