/*
 * Loads lists of students with their attendance counts by calling one SQL Server stored procedure
 * per request and turning each returned row into a StudentAttendanceRecord. Three lookups are
 * offered: by class and section, by bus round, and for pending attendance. Each method reads the
 * connection string from the application-level "Setting" hashtable, adds input parameters plus the
 * @Rcode and @Rmessage output parameters, fills a DataSet and copies the rows of its first table
 * into a new list. That list is wrapped in one AttendanceBo inside a ResponseAttendance, and any
 * exception comes back as responseCode "0" rather than being thrown.
 */
using BusinessLayer.RALVINEX.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;


namespace BusinessLayer.RALVINEX.API
{
    public partial class Attendance
    {
        /// <summary>
        /// Backing field for _getInstance. It stays null until the getter is first read.
        /// </summary>
        private static Attendance attendance;

        /// <summary>
        /// Gives a shared instance, created on first access and returned on every later access.
        /// None of the methods below touches instance state, so they behave the same through this
        /// instance or through a new Attendance.
        /// </summary>
        public static Attendance _getInstance
        {
            get
            {
                // The object is created only when the field is still null, so the constructor runs
                // once for the first caller and later reads reuse it.
                if (attendance == null)
                {
                    attendance = new Attendance();
                }
                return attendance;
            }
        }

        /// <summary>
        /// Not filled by the attendance methods, which build their own lists on each call.
        /// </summary>
        public List<StudentAttendanceRecord> objStudentAttendanceRecord { get; set; }

        public ResponseAttendance GetStudentForAttendance(AttendanceBo objAttendanceBo)
        {
            ResponseAttendance objresp = new ResponseAttendance();
            try
            {
                int? iBranchId = null;
                int? iClassId = null;
                int? intsectionId = 0;
                iBranchId = objAttendanceBo.BranchId;
                iClassId = objAttendanceBo.ClassId;
                intsectionId = objAttendanceBo.sectionId;
                Hashtable htviewdetail = new Hashtable();
                // The connection string comes from the Application["Setting"] hashtable of the
                // current HTTP request. Outside a request, or without that entry, this line
                // throws, and the catch below turns that into responseCode "0".
                CommandExecutor cmdExcecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objds = new DataSet();
                // Name given to the table that the call fills. The mapping below reads it by
                // position as Tables[0], not by this name.
                string[] strdatasettable = { "Student Master" };
                SpParameters objSpparam = new SpParameters(RdbmsType.SqlServer);
                // A null ClassId is sent as DBNull.Value, so the procedure receives SQL NULL for
                // the class filter instead of a number.
                if (iClassId != null)
                {
                    objSpparam.Add("@ClassId", DbType.Int32, iClassId, ParameterDirection.Input);
                }
                else { objSpparam.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input); }
                // SectionId and BranchId are passed as the nullable values taken from the request
                // object, without the DBNull substitution used for ClassId.
                objSpparam.Add("@SectionId", DbType.Int32, intsectionId, ParameterDirection.Input);
                objSpparam.Add("@BranchId", DbType.Int32, iBranchId, ParameterDirection.Input);
                // @Rcode and @Rmessage are output parameters. Their values can only be read from
                // objSpparam after ExecuteDataSet has run.
                objSpparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Runs the procedure and fills objds. The code below expects at least one result
                // table; if none comes back, Tables[0] throws and the catch returns code "0".
                cmdExcecutor.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.getstudentforAttendance", objds, strdatasettable, objSpparam);

                // Convert.ToString turns the @Rcode output into the string that is later stored as
                // responseCode.
                string rcode = Convert.ToString(objSpparam.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(objSpparam.GetOutputParamValue("@Rmessage"));

                // This local list is built fresh on every call and is separate from the
                // objStudentAttendanceRecord property of the same name.
                List<StudentAttendanceRecord> objStudentAttendanceRecord = new List<StudentAttendanceRecord>();
                if (objds != null)
                {
                    // With zero rows, the list stays empty and the response still carries it, with
                    // RecordCount 0.
                    if (objds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in objds.Tables[0].Rows)
                        {
                            // Text columns go through Convert.ToString, so a DBNull value becomes
                            // an empty string. StudentId and classId are converted directly, so a
                            // NULL in either throws InvalidCastException and the whole call fails
                            // with code "0". The guarded numeric columns map DBNull to 0 and
                            // otherwise parse their text form, so "12" becomes 12, while
                            // non-numeric text throws FormatException. This method also reads
                            // LateCommer, which the other two methods do not.
                            objStudentAttendanceRecord.Add(new StudentAttendanceRecord
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["classId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = dr["SectionId"] == DBNull.Value || dr["SectionId"] == null ? 0 : Convert.ToInt32(dr["SectionId"].ToString()),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                usedApp = Convert.ToString(dr["UsedApp"]),
                                UsedSMS = Convert.ToString(dr["UsedSMS"]),
                                PTCSMS = Convert.ToString(dr["PTCSMS"]),
                                RollNo = dr["RollNo"] == DBNull.Value || dr["RollNo"] == null ? 0 : Convert.ToInt32(dr["RollNo"].ToString()),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                SentSMS = Convert.ToString(dr["SentSMS"]),
                                Absent = dr["Absent"] == DBNull.Value || dr["Absent"] == null ? 0 : Convert.ToInt32(dr["Absent"].ToString()),
                                LateCommer = dr["LateCommer"] == DBNull.Value || dr["LateCommer"] == null ? 0 : Convert.ToInt32(dr["LateCommer"].ToString()),
                                Persent = dr["Persent"] == DBNull.Value || dr["Persent"] == null ? 0 : Convert.ToInt32(dr["Persent"].ToString()),
                                Leave = dr["Leave"] == DBNull.Value || dr["Leave"] == null ? 0 : Convert.ToInt32(dr["Leave"].ToString()),
                                Holiday = dr["Holiday"] == DBNull.Value || dr["Holiday"] == null ? 0 : Convert.ToInt32(dr["Holiday"].ToString()),
                                LeaveResion = Convert.ToString(dr["LeaveResion"]),
                                status = Convert.ToString(dr["status"]),
                                GameLeave = dr["GameLeave"] == DBNull.Value || dr["GameLeave"] == null ? 0 : Convert.ToInt32(dr["GameLeave"].ToString()),
                                SummerVacation = dr["SummerVacation"] == DBNull.Value || dr["SummerVacation"] == null ? 0 : Convert.ToInt32(dr["SummerVacation"].ToString()),
                                Pending = dr["Pending"] == DBNull.Value || dr["Pending"] == null ? 0 : Convert.ToInt32(dr["Pending"].ToString()),
                            });

                        }
                    }
                    else
                        objresp.responseMessage = "Student record not exist in database";
                }
                // This assignment runs after the row check, so it replaces the "not exist" text
                // set above. Callers see this message whether or not any rows came back, and
                // should use RecordCount to tell the cases apart.
                objresp.responseMessage = "Show Student Attendance Record";
                var objList = new List<AttendanceBo>();
                // The whole student list is wrapped in a single AttendanceBo, so responseObject
                // always holds exactly one element on success.
                objList.Add(new AttendanceBo { StudentAttendanceList = objStudentAttendanceRecord });
                objresp.responseCode = rcode;
                // RecordCount is read from the result table itself, so it equals the number of
                // records in the list.
                objresp.RecordCount = objds.Tables[0].Rows.Count;
                objresp.responseObject = objList;
            }
            catch (Exception ex)
            {
                var stackTrace = new StackTrace();
                // Any exception, from configuration lookup through row conversion, ends here.
                // responseObject and RecordCount keep their default values from the new
                // ResponseAttendance.
                objresp.responseCode = "0";
                objresp.responseMessage = ex.Message;
            }
            return objresp;
        }

        public ResponseAttendance GetStudentForBusAttendance(AttendanceBo objAttendanceBo)
        {
            ResponseAttendance objresp = new ResponseAttendance();
            try
            {
                Hashtable htviewdetail = new Hashtable();
                CommandExecutor cmdExcecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objds = new DataSet();
                string[] strdatasettable = { "Student Master" };
                SpParameters objSpparam = new SpParameters(RdbmsType.SqlServer);

                // RoundId and BranchId are passed as they are on the request object. There is no
                // DBNull substitution like the one used for ClassId in the class-based lookup.
                objSpparam.Add("@RoundId", DbType.Int32, objAttendanceBo.RoundId, ParameterDirection.Input);
                objSpparam.Add("@BranchId", DbType.Int32, objAttendanceBo.BranchId, ParameterDirection.Input);
                objSpparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The bus procedure must return RoundId, TerminalId and TerminalName columns
                // besides the ones shared with the other lookups. A missing column throws
                // ArgumentException while the rows are read.
                cmdExcecutor.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.getstudentforAttendanceforBus", objds, strdatasettable, objSpparam);

                string rcode = Convert.ToString(objSpparam.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(objSpparam.GetOutputParamValue("@Rmessage"));

                List<StudentAttendanceRecord> objStudentAttendanceRecord = new List<StudentAttendanceRecord>();
                if (objds != null)
                {
                    if (objds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in objds.Tables[0].Rows)
                        {
                            // RoundId and TerminalId are converted without a DBNull guard, so a
                            // student row with no terminal fails the whole call with code "0"
                            // rather than defaulting to 0. LateCommer is not read here, so it
                            // keeps the default value of StudentAttendanceRecord.
                            objStudentAttendanceRecord.Add(new StudentAttendanceRecord
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["classId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = dr["SectionId"] == DBNull.Value || dr["SectionId"] == null ? 0 : Convert.ToInt32(dr["SectionId"].ToString()),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                usedApp = Convert.ToString(dr["UsedApp"]),
                                UsedSMS = Convert.ToString(dr["UsedSMS"]),
                                PTCSMS = Convert.ToString(dr["PTCSMS"]),
                                RoundId = Convert.ToInt32(dr["RoundId"]),
                                TerminalId = Convert.ToInt32(dr["TerminalId"]),
                                TerminalName = Convert.ToString(dr["TerminalName"]),
                                RollNo = dr["RollNo"] == DBNull.Value || dr["RollNo"] == null ? 0 : Convert.ToInt32(dr["RollNo"].ToString()),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                SentSMS = Convert.ToString(dr["SentSMS"]),
                                Absent = dr["Absent"] == DBNull.Value || dr["Absent"] == null ? 0 : Convert.ToInt32(dr["Absent"].ToString()),
                                Persent = dr["Persent"] == DBNull.Value || dr["Persent"] == null ? 0 : Convert.ToInt32(dr["Persent"].ToString()),
                                Leave = dr["Leave"] == DBNull.Value || dr["Leave"] == null ? 0 : Convert.ToInt32(dr["Leave"].ToString()),
                                Holiday = dr["Holiday"] == DBNull.Value || dr["Holiday"] == null ? 0 : Convert.ToInt32(dr["Holiday"].ToString()),
                                LeaveResion = Convert.ToString(dr["LeaveResion"]),
                                status = Convert.ToString(dr["status"]),
                                GameLeave = dr["GameLeave"] == DBNull.Value || dr["GameLeave"] == null ? 0 : Convert.ToInt32(dr["GameLeave"].ToString()),
                                SummerVacation = dr["SummerVacation"] == DBNull.Value || dr["SummerVacation"] == null ? 0 : Convert.ToInt32(dr["SummerVacation"].ToString()),
                                Pending = dr["Pending"] == DBNull.Value || dr["Pending"] == null ? 0 : Convert.ToInt32(dr["Pending"].ToString()),
                            });

                        }
                    }
                    else
                        objresp.responseMessage = "Student record not exist in database";
                }
                // As in the class-based lookup, this message replaces the empty-result text, so
                // RecordCount is the reliable signal that no students were found.
                objresp.responseMessage = "Show Student Attendance Record";
                var objList = new List<AttendanceBo>();
                objList.Add(new AttendanceBo { StudentAttendanceList = objStudentAttendanceRecord });
                // responseCode mirrors @Rcode from the bus procedure. Only the catch block sets
                // the fixed value "0".
                objresp.responseCode = rcode;
                objresp.RecordCount = objds.Tables[0].Rows.Count;
                objresp.responseObject = objList;
            }
            catch (Exception ex)
            {
                var stackTrace = new StackTrace();
                objresp.responseCode = "0";
                objresp.responseMessage = ex.Message;
            }
            return objresp;
        }

        /// <summary>
        /// Same inputs, parameters and mapping as GetStudentForAttendance, but it calls the
        /// pending-attendance procedure. Which students count as pending is decided by that
        /// procedure, not by this code.
        /// </summary>
        public ResponseAttendance GetStudentForPendingAttendance(AttendanceBo objAttendanceBo)
        {
            ResponseAttendance objresp = new ResponseAttendance();
            try
            {
                int? iBranchId = null;
                int? iClassId = null;
                // intsectionId starts at 0 but is overwritten with the request's sectionId right
                // below, so the 0 never reaches the procedure.
                int? intsectionId = 0;
                iBranchId = objAttendanceBo.BranchId;
                iClassId = objAttendanceBo.ClassId;
                intsectionId = objAttendanceBo.sectionId;
                Hashtable htviewdetail = new Hashtable();
                CommandExecutor cmdExcecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objds = new DataSet();
                string[] strdatasettable = { "Student Master" };
                SpParameters objSpparam = new SpParameters(RdbmsType.SqlServer);
                // A missing ClassId is sent as SQL NULL, matching the class-based lookup.
                if (iClassId != null)
                {
                    objSpparam.Add("@ClassId", DbType.Int32, iClassId, ParameterDirection.Input);
                }
                else { objSpparam.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input); }
                objSpparam.Add("@SectionId", DbType.Int32, intsectionId, ParameterDirection.Input);
                objSpparam.Add("@BranchId", DbType.Int32, iBranchId, ParameterDirection.Input);
                objSpparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Only the procedure name differs from GetStudentForAttendance. The result must
                // carry the same column set, minus LateCommer, which is not read here.
                cmdExcecutor.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.getstudentforPendingAttendance", objds, strdatasettable, objSpparam);

                string rcode = Convert.ToString(objSpparam.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(objSpparam.GetOutputParamValue("@Rmessage"));

                List<StudentAttendanceRecord> objStudentAttendanceRecord = new List<StudentAttendanceRecord>();
                if (objds != null)
                {
                    if (objds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in objds.Tables[0].Rows)
                        {
                            // Same row mapping as the class-based lookup, except that LateCommer
                            // is not read. Guarded counters such as Pending become 0 when the
                            // column holds DBNull.
                            objStudentAttendanceRecord.Add(new StudentAttendanceRecord
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["classId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = dr["SectionId"] == DBNull.Value || dr["SectionId"] == null ? 0 : Convert.ToInt32(dr["SectionId"].ToString()),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                usedApp = Convert.ToString(dr["UsedApp"]),
                                UsedSMS = Convert.ToString(dr["UsedSMS"]),
                                PTCSMS = Convert.ToString(dr["PTCSMS"]),
                                RollNo = dr["RollNo"] == DBNull.Value || dr["RollNo"] == null ? 0 : Convert.ToInt32(dr["RollNo"].ToString()),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                SentSMS = Convert.ToString(dr["SentSMS"]),
                                Absent = dr["Absent"] == DBNull.Value || dr["Absent"] == null ? 0 : Convert.ToInt32(dr["Absent"].ToString()),
                                Persent = dr["Persent"] == DBNull.Value || dr["Persent"] == null ? 0 : Convert.ToInt32(dr["Persent"].ToString()),
                                Leave = dr["Leave"] == DBNull.Value || dr["Leave"] == null ? 0 : Convert.ToInt32(dr["Leave"].ToString()),
                                Holiday = dr["Holiday"] == DBNull.Value || dr["Holiday"] == null ? 0 : Convert.ToInt32(dr["Holiday"].ToString()),
                                LeaveResion = Convert.ToString(dr["LeaveResion"]),
                                status = Convert.ToString(dr["status"]),
                                GameLeave = dr["GameLeave"] == DBNull.Value || dr["GameLeave"] == null ? 0 : Convert.ToInt32(dr["GameLeave"].ToString()),
                                SummerVacation = dr["SummerVacation"] == DBNull.Value || dr["SummerVacation"] == null ? 0 : Convert.ToInt32(dr["SummerVacation"].ToString()),
                                Pending = dr["Pending"] == DBNull.Value || dr["Pending"] == null ? 0 : Convert.ToInt32(dr["Pending"].ToString()),
                            });

                        }
                    }
                    else
                        objresp.responseMessage = "Student record not exist in database";
                }
                // Set unconditionally, so it replaces the "not exist" text even when the result
                // table is empty.
                objresp.responseMessage = "Show Student Attendance Record";
                var objList = new List<AttendanceBo>();
                objList.Add(new AttendanceBo { StudentAttendanceList = objStudentAttendanceRecord });
                objresp.responseCode = rcode;
                // Counts rows in the first result table, which equals the number of entries built
                // into the list.
                objresp.RecordCount = objds.Tables[0].Rows.Count;
                objresp.responseObject = objList;
            }
            catch (Exception ex)
            {
                var stackTrace = new StackTrace();
                // Failures are reported as data rather than thrown, so callers must check
                // responseCode before reading responseObject, which is null on this path.
                objresp.responseCode = "0";
                objresp.responseMessage = ex.Message;
            }
            return objresp;
        }
    }
}
