/*
 * Reads and saves per-student attendance for a class through stored procedures, and turns the rows
 * into response objects. Each method builds its own CommandExecutor from the connection string in
 * the application's Setting hashtable. It then adds input parameters plus the @Rcode and @Rmessage
 * output parameters to an SpParameters list, runs one procedure and copies @Rcode into
 * responseCode. The three readers map the first result table, row by row, into
 * StudentAttendanceRecord items wrapped in a single AttendanceBo. The saver turns the request's
 * section and student lists into DataTables and passes them as table-valued parameters, after
 * narrowing the student table with returndbExecutableColumnOnly2. Exceptions raised inside each
 * try block are caught and reported as responseCode "0" with the exception message rather than
 * propagated.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Diagnostics;
using System.Collections.Generic;
using BusinessLayer.CommonClass;
using BusinessLayer.RALVINEX.BO;


namespace BusinessLayer.RALVINEX.API
{
    public partial class Attendance
    {
        public List<StaffNotificationRecord> objStaffNotificationRecord = new List<StaffNotificationRecord>();

        public ResponseAttendance getstudentAttendanceWithAllPeriodId(AttendanceBo objectAttendanceBo)
        {
            ResponseAttendance ret = new ResponseAttendance();
            try
            {
                int? BranchId = null, classid = null,  periodId = null; int? sectionId = 0; 
               
                BranchId = objectAttendanceBo.BranchId;
                classid = objectAttendanceBo.ClassId;
                sectionId = objectAttendanceBo.SectionId;
                periodId = objectAttendanceBo.PeriodId;
               
                var Parameters = new Hashtable();
                // The connection string comes from the Hashtable stored under
                // Application["Setting"], which needs a live HttpContext.Current. If the context
                // or the Setting entry is missing, the member access throws a
                // NullReferenceException and the catch reports responseCode "0".
                dal.CommandExecutor objCmdExecutor = new dal.CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                // Single table name handed to ExecuteDataSet with the DataSet; the code below
                // still reads the result by index, as Tables[0].
                string[] objArry = { "Student Master" };
                dal.SpParameters objeSpHelper = new dal.SpParameters(dal.RdbmsType.SqlServer);

                // A missing class id is sent as an explicit DBNull.Value; the section, period and
                // branch values go to SpParameters as they are, without this check.
                if (classid.HasValue)
                {
                    objeSpHelper.Add("@ClassId", DbType.Int32, classid, ParameterDirection.Input);
                }
                else
                {
                    objeSpHelper.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }                
                objeSpHelper.Add("@SectionId", DbType.Int32, sectionId, ParameterDirection.Input);
                objeSpHelper.Add("@PeriodId", DbType.Int32, periodId, ParameterDirection.Input);
                // ParseExact with the invariant culture wants a two-digit day, a two-digit month
                // and a four-digit year, separated by hyphens. Day 7 of month 3 must therefore
                // arrive as 07-03 followed by the year and leaves as year-03-07, sent as a string
                // rather than a date type. A null or differently shaped string throws here, before
                // any database call, and ends in the catch.
                DateTime dateTime = DateTime.ParseExact(objectAttendanceBo.date, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                objeSpHelper.Add("@date", DbType.String, dateTime.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                objeSpHelper.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                // Output parameters are seeded with 0 and an empty string and read back after
                // execution; Convert.ToString turns a null or DBNull read into an empty string.
                objeSpHelper.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objeSpHelper.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.getstudentAttendanceAllPeriodId", ds, objArry, objeSpHelper);

                string Rcode = Convert.ToString(objeSpHelper.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objeSpHelper.GetOutputParamValue("@Rmessage"));

                List<StudentAttendanceRecord> objStudentAttendanceRecord = new List<StudentAttendanceRecord>();
                if (ds != null)
                {
                    // Tables[0] must exist, so the procedure has to return at least one result
                    // set, even an empty one; otherwise this indexing throws and the catch takes
                    // over.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Columns are read by name, so the result set must keep these exact
                            // spellings, including Persent, LeaveResion and the column copied into
                            // PTCSMS. StudentId and classId are converted directly, and a DBNull
                            // there throws InvalidCastException. SectionId, RollNo, the four
                            // status counts and PeriodMasterId fall back to 0 when null. A
                            // non-null value goes through ToString and Convert.ToInt32, so a cell
                            // holding 12 gives 12, while non-integer text throws FormatException.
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
                                PTCSMS = Convert.ToString(dr["RALVINEX"]),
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
                                PeriodMasterId = dr["PeriodMasterId"] == DBNull.Value || dr["PeriodMasterId"] == null ? 0 : Convert.ToInt32(dr["PeriodMasterId"].ToString()),
                               PeriodMasterName = Convert.ToString(dr["PeriodMasterName"]),
                            });
                        }
                    }
                    else
                    {
                        ret.responseMessage = "Student record not exist in database";
                    }
                }

                ret.responseMessage = "Show Student Attendance Record";
                // All students are wrapped in one AttendanceBo inside a one-element list, so
                // callers read responseObject[0].StudentAttendanceList; on zero rows that list is
                // present but empty.
                List<AttendanceBo> objAttendanceList = new List<AttendanceBo>();
                objAttendanceList.Add(new AttendanceBo { StudentAttendanceList = objStudentAttendanceRecord });

                // responseCode is whatever the procedure wrote to @Rcode, as a string; only the
                // catch below sets "0" itself.
                ret.responseCode = Rcode;
                // Counts the rows of the first table, which equals the number of records built
                // above, since each row adds exactly one.
                ret.RecordCount = ds.Tables[0].Rows.Count;
                ret.responseObject = objAttendanceList;
            }
            catch (Exception ex)
            {
                var xStackTrace = new StackTrace();
                // On an exception, responseCode becomes "0" and responseMessage the exception
                // text, while responseObject and RecordCount keep whatever values a new
                // ResponseAttendance starts with.
                ret.responseCode = "0";
                ret.responseMessage = ex.Message;
            }
            return ret;
        }

        public DataTable returndbExecutableColumnOnly2(DataTable AttendanceRecordDt)
        {
            // Columns added by name alone are typed string, so every value below is stored as
            // text.
            DataTable _dt = new DataTable();
            _dt.Columns.Add("studentId");
            _dt.Columns.Add("persent");
            _dt.Columns.Add("absent");
            _dt.Columns.Add("holiday");
            _dt.Columns.Add("leave");
            _dt.Columns.Add("leaveResion");
            _dt.Columns.Add("Message");
            _dt.Columns.Add("SentMessageTemplate");
            _dt.Columns.Add("title");
            _dt.Columns.Add("smsResponse");
            _dt.Columns.Add("sentSMS");
            _dt.Columns.Add("sentNotification");
            _dt.Columns.Add("NotificationResponse");
            _dt.Columns.Add("MobileNo");
            _dt.Columns.Add("Period");
            _dt.Columns.Add("Time");
            foreach (DataRow dr in AttendanceRecordDt.Rows)
            {
                // Each source cell is read by its staging-table name and stored through ToString,
                // so a DBNull cell becomes an empty string, and a missing source column throws
                // ArgumentException. Values follow _dt's column order, with MobileNo1 feeding
                // MobileNo and PeriodId feeding Period.
                _dt.Rows.Add(dr["studentId"].ToString(),
                             dr["persent"].ToString(),
                             dr["absent"].ToString(),
                             dr["holiday"].ToString(),
                             dr["leave"].ToString(),
                             dr["leaveResion"].ToString(),
                             dr["Message"].ToString(),
                             dr["SentMessageTemplate"].ToString(),
                             dr["title"].ToString(),
                             dr["smsResponse"].ToString(),
                             dr["sentSMS"].ToString(),
                             dr["sentNotification"].ToString(),
                             dr["NotificationResponse"].ToString(),
                             dr["MobileNo1"].ToString(),
                             dr["PeriodId"].ToString(),
                             dr["Time"].ToString());
            }
            return _dt;
        }
        public ResponseAttendance SaveStudentAttendanceWithAllPeriodId(AttendanceBo objAttendanceBo)
        {
            ResponseAttendance ret = new ResponseAttendance();
            try
            {              
                // Table-valued parameter for the chosen sections: RowNo is a 1-based position and
                // SectionId the section id.
                DataTable SectionList = new DataTable();
                SectionList.Columns.Add("RowNo");
                SectionList.Columns.Add("SectionId");
                              
                // Staging table mirroring StudentAttendanceRecord. Rows.Add below fills it by
                // position, so the column order here and the value order there must stay in step.
                // Only 16 of these 28 columns reach the database, after the projection.
                DataTable AttendanceRecordDt = new DataTable();
                AttendanceRecordDt.Columns.Add("studentId");
                AttendanceRecordDt.Columns.Add("StudentName");
                AttendanceRecordDt.Columns.Add("FatherName");
                AttendanceRecordDt.Columns.Add("RoleNo");
                AttendanceRecordDt.Columns.Add("EnrollmentNo");
                AttendanceRecordDt.Columns.Add("ClassName");
                AttendanceRecordDt.Columns.Add("classId");
                AttendanceRecordDt.Columns.Add("sectionName");
                AttendanceRecordDt.Columns.Add("sectionId");
                AttendanceRecordDt.Columns.Add("MobileNo1");
                AttendanceRecordDt.Columns.Add("MobileNo2");
                AttendanceRecordDt.Columns.Add("usedApp");
                AttendanceRecordDt.Columns.Add("UsedSMS");
                AttendanceRecordDt.Columns.Add("RALVINEX");
                AttendanceRecordDt.Columns.Add("persent");
                AttendanceRecordDt.Columns.Add("absent");
                AttendanceRecordDt.Columns.Add("holiday");
                AttendanceRecordDt.Columns.Add("leave");
                AttendanceRecordDt.Columns.Add("leaveResion");
                AttendanceRecordDt.Columns.Add("Message");
                AttendanceRecordDt.Columns.Add("SentMessageTemplate");
                AttendanceRecordDt.Columns.Add("title");
                AttendanceRecordDt.Columns.Add("smsResponse");
                AttendanceRecordDt.Columns.Add("sentSMS");
                AttendanceRecordDt.Columns.Add("sentNotification");
                AttendanceRecordDt.Columns.Add("NotificationResponse");
                AttendanceRecordDt.Columns.Add("PeriodId");
                AttendanceRecordDt.Columns.Add("Time");
                

                // Numbering starts at 1, so sections 4 and 9, in that order, become rows (1, 4)
                // and (2, 9). A null SectionList throws in the foreach and ends in the catch.
                int i = 1;
                foreach (SectionMaster Sectionobj in objAttendanceBo.SectionList)
                {
                    SectionList.Rows.Add(i, Sectionobj.SectionId);

                    i++;
                }

                // A null StudentAttendanceList throws here; an empty one yields an empty table,
                // which is still sent.
                foreach (StudentAttendanceRecord sobj in objAttendanceBo.StudentAttendanceList)
                {
                    // Values line up with the staging columns by position: RollNo lands in the
                    // RoleNo column and PTCSMS in the column after UsedSMS. The two empty strings
                    // fill smsResponse and NotificationResponse, so those columns reach the server
                    // blank.
                    AttendanceRecordDt.Rows.Add(
                            sobj.StudentId,
                            sobj.StudentName,
                            sobj.FatherName,
                            sobj.RollNo,
                            sobj.EnrollmentNo,
                            sobj.ClassName,
                            sobj.ClassId,
                            sobj.SectionName,
                            sobj.SectionId,
                            sobj.MobileNo1,
                            sobj.MobileNo2,
                            sobj.usedApp,
                            sobj.UsedSMS,
                            sobj.PTCSMS,                            
                            sobj.Persent,
                            sobj.Absent,
                            sobj.Holiday,
                            sobj.Leave,
                            sobj.LeaveResion,
                            sobj.Message,
                            sobj.SentMessageTemplate, 
                            sobj.Title,
                            "",
                            sobj.SentSMS,
                            sobj.SentNotification, 
                            "",
                            sobj.PeriodId,
                            sobj.Time
                        );
                }
                //-------------------------------------- Send to DAO --------------------------//
                DataTable dt = new DataTable();
                var Parameters = new Hashtable();
                dal.CommandExecutor objCmdExecutor = new dal.CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                dal.SpParameters objeSpHelper = new dal.SpParameters(dal.RdbmsType.SqlServer);
                // Narrows the staging table to the column set and order of @tpMarkAttendancePeriod
                // before it is attached as a parameter.
                dt = returndbExecutableColumnOnly2(AttendanceRecordDt);
                objeSpHelper.Add("@ClassId", DbType.Int32, objAttendanceBo.ClassId, ParameterDirection.Input);
                // DataTables go in through AddSQL with SqlDbType.Structured, the ADO.NET type for
                // a table-valued parameter, so the DataTable's column order has to match the
                // server-side table type.
                objeSpHelper.AddSQL("@SectionList", SqlDbType.Structured, SectionList, ParameterDirection.Input);
                objeSpHelper.Add("@BranchId", DbType.Int32, objAttendanceBo.BranchId, ParameterDirection.Input);
                objeSpHelper.Add("@UserId", DbType.Int32, objAttendanceBo.CreatedBy, ParameterDirection.Input);
                objeSpHelper.Add("@ipAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objeSpHelper.AddSQL("@tpMarkAttendancePeriod", SqlDbType.Structured, dt, ParameterDirection.Input);
                objeSpHelper.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objeSpHelper.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDBQuery runs the procedure without reading a result set, so the outcome
                // comes back only through @Rcode and @Rmessage.
                objCmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "RALVINEX.AddStudentAttendancewithAllPeriod", objeSpHelper);
                string Rcode = Convert.ToString(objeSpHelper.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objeSpHelper.GetOutputParamValue("@Rmessage"));

                //-------------------------- Response Message -------------------------//
                ret.responseCode = Rcode;
                // Unlike the read methods, this one passes the procedure's own @Rmessage text
                // through to the caller.
                ret.responseMessage = Rmessage;
                ret.responseObject = null;
            }
            catch (Exception ex)
            {
                var xStackTrace = new StackTrace();
                ret.responseCode = "0";
                ret.responseMessage = ex.Message;
            }
            return ret;
        }

        public ResponseAttendance AutomaticallySendAbsent(AttendanceBo objAttendanceBo)
        {
            ResponseAttendance ret = new ResponseAttendance();
            try
            { 
                var Parameters = new Hashtable();
                dal.CommandExecutor objCmdExecutor = new dal.CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] objArry = { "Student Master" };
                dal.SpParameters objeSpHelper = new dal.SpParameters(dal.RdbmsType.SqlServer);
                // Action is passed through unchecked as a plain string, so the procedure alone
                // decides what each value means.
                objeSpHelper.Add("@Action", DbType.String, objAttendanceBo.Action, ParameterDirection.Input);
                objeSpHelper.Add("@BranchId", DbType.Int32, objAttendanceBo.BranchId, ParameterDirection.Input);
                objeSpHelper.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objeSpHelper.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "RALVINEX.[AutomaticallySendAbsent]", objeSpHelper);
                string Rcode = Convert.ToString(objeSpHelper.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objeSpHelper.GetOutputParamValue("@Rmessage"));

                ret.responseCode = Rcode;
                ret.responseMessage = Rmessage;
                ret.responseObject = null;
            }
            catch (Exception ex)
            {
                var xStackTrace = new StackTrace();
                ret.responseCode = "0";
                ret.responseMessage = ex.Message;
            }
            return ret;
        }
        public ResponseAttendance getstudentAttendanceWithBackdate(AttendanceBo objectAttendanceBo)
        {
            ResponseAttendance ret = new ResponseAttendance();
            try
            {
                int? BranchId = null, classid = null; int? sectionId = 0;
                BranchId = objectAttendanceBo.BranchId;
                classid = objectAttendanceBo.ClassId;
                sectionId = objectAttendanceBo.SectionId;
                var Parameters = new Hashtable();
                dal.CommandExecutor objCmdExecutor = new dal.CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] objArry = { "Student Master" };
                dal.SpParameters objeSpHelper = new dal.SpParameters(dal.RdbmsType.SqlServer);

                if (classid.HasValue)
                {
                    objeSpHelper.Add("@ClassId", DbType.Int32, classid, ParameterDirection.Input);
                }
                else
                {
                    objeSpHelper.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
               
                objeSpHelper.Add("@SectionId", DbType.Int32, sectionId, ParameterDirection.Input);
                // Same reparse as the period read: dd-MM-yyyy in and a yyyy-MM-dd string out, and
                // a bad or null date throws into the catch before any database call.
                DateTime dateTime = DateTime.ParseExact(objectAttendanceBo.date, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                objeSpHelper.Add("@date", DbType.String, dateTime.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                objeSpHelper.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                objeSpHelper.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objeSpHelper.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.getstudentAttendanceWithBackdate", ds, objArry, objeSpHelper);


                string Rcode = Convert.ToString(objeSpHelper.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objeSpHelper.GetOutputParamValue("@Rmessage"));

                List<StudentAttendanceRecord> objStudentAttendanceRecord = new List<StudentAttendanceRecord>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Same name-based mapping as the period read, minus PeriodMasterId and
                            // PeriodMasterName: null counts become 0, and a null StudentId or
                            // classId throws.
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
                                PTCSMS = Convert.ToString(dr["RALVINEX"]),
                                RollNo = dr["RollNo"] == DBNull.Value || dr["RollNo"] == null ? 0 : Convert.ToInt32(dr["RollNo"].ToString()),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                SentSMS = Convert.ToString(dr["SentSMS"]),
                                Absent = dr["Absent"] == DBNull.Value || dr["Absent"] == null ? 0 : Convert.ToInt32(dr["Absent"].ToString()),
                                Persent = dr["Persent"] == DBNull.Value || dr["Persent"] == null ? 0 : Convert.ToInt32(dr["Persent"].ToString()),
                                Leave = dr["Leave"] == DBNull.Value || dr["Leave"] == null ? 0 : Convert.ToInt32(dr["Leave"].ToString()),
                                Holiday = dr["Holiday"] == DBNull.Value || dr["Holiday"] == null ? 0 : Convert.ToInt32(dr["Holiday"].ToString()),
                                LeaveResion = Convert.ToString(dr["LeaveResion"]),
                                status = Convert.ToString(dr["status"])
                            });
                        }
                    }
                    else
                    {
                        ret.responseMessage = "Student record not exist in database";
                    }
                }

                ret.responseMessage = "Show Student Attendance Record";
                List<AttendanceBo> objAttendanceList = new List<AttendanceBo>();
                objAttendanceList.Add(new AttendanceBo { StudentAttendanceList = objStudentAttendanceRecord });

                ret.responseCode = Rcode;
                ret.RecordCount = ds.Tables[0].Rows.Count;
                ret.responseObject = objAttendanceList;
            }
            catch (Exception ex)
            {
                var xStackTrace = new StackTrace();
                ret.responseCode = "0";
                ret.responseMessage = ex.Message;
            }
            return ret;
        }
        /// <summary>
        /// Lists students for attendance filtered by branch, class, section and staff id, with no
        /// date sent. It returns a ResponseClass&lt;AttendanceBo&gt; instead of a
        /// ResponseAttendance and fills its lower-case recordCount. Each record carries three extra
        /// counts: GameLeave, SummerVacation and Pending.
        /// </summary>
        public ResponseClass<AttendanceBo> GetStudentForAttendanceByStaffId(AttendanceBo objAttendanceBo)
        {
            ResponseClass<AttendanceBo> ret = new ResponseClass<AttendanceBo>();
            try
            {
                int? BranchId = null, classid = null; int? sectionId = 0;
                BranchId = objAttendanceBo.BranchId;
                classid = objAttendanceBo.ClassId;
                // Reads the request's sectionId member, with a lower-case s, where the other two
                // readers read SectionId.
                sectionId = objAttendanceBo.sectionId;
                var Parameters = new Hashtable();
                dal.CommandExecutor objCmdExecutor = new dal.CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] objArry = { "Student Master" };
                dal.SpParameters objeSpHelper = new dal.SpParameters(dal.RdbmsType.SqlServer);

              
                objeSpHelper.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                if (classid.HasValue)
                {
                    objeSpHelper.Add("@ClassId", DbType.Int32, classid, ParameterDirection.Input);
                }
                else
                {
                    objeSpHelper.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                objeSpHelper.Add("@SectionId", DbType.Int32, sectionId, ParameterDirection.Input);
                // StaffId is the filter this read adds to the others; it is passed as the request
                // holds it.
                objeSpHelper.Add("@StaffId", DbType.Int32, objAttendanceBo.StaffId, ParameterDirection.Input);
                objeSpHelper.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objeSpHelper.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[RALVINEX].[GetStudentForAttendanceByStaffId]", ds, objArry, objeSpHelper);


                string Rcode = Convert.ToString(objeSpHelper.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objeSpHelper.GetOutputParamValue("@Rmessage"));

                List<StudentAttendanceRecord> objStudentAttendanceRecord = new List<StudentAttendanceRecord>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Mapping matches the back-date read, plus GameLeave, SummerVacation
                            // and Pending, each coalesced to 0 when null or DBNull.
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
                                PTCSMS = Convert.ToString(dr["RALVINEX"]),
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
                                Pending = dr["Pending"] == DBNull.Value || dr["Pending"] == null ? 0 : Convert.ToInt32(dr["Pending"].ToString())
                            });
                        }
                    }
                    else
                    {
                        ret.responseMessage = "Student record not exist in database";
                    }
                }

                ret.responseMessage = "Show Student Attendance Record";
                List<AttendanceBo> objAttendanceList = new List<AttendanceBo>();
                objAttendanceList.Add(new AttendanceBo { StudentAttendanceList = objStudentAttendanceRecord });

                ret.responseCode = Rcode;
                // recordCount, in lower case, is this response type's count field; it matches the
                // number of records added above.
                ret.recordCount = ds.Tables[0].Rows.Count;
                ret.responseObject = objAttendanceList;
            }
            catch (Exception ex)
            {
                var xStackTrace = new StackTrace();
                ret.responseCode = "0";
                ret.responseMessage = ex.Message;
            }
            return ret;
        }
    }
}
