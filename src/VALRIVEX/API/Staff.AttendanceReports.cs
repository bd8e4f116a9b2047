/*
 * Runs staff designation and staff attendance queries against SQL Server stored procedures, plus
 * one password-reset call, and wraps each result in a ResponseStaff. Each method works the same
 * way: it reads the connection string from the "Setting" hashtable in ASP.NET application state,
 * builds an SpParameters set, runs one procedure, reads the @Rcode and @Rmessage output values,
 * and maps the first result table into BO.Staff or StaffAttendanceRecord objects. The methods
 * share no fields and need no call order, but each one needs a live HttpContext to reach
 * application state. Any exception inside a method is caught and returned as a response with code
 * "0", the exception text and a null payload.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.VALRIVEX.BO;
using BusinessLayer.SuperAdmin.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;

namespace BusinessLayer.VALRIVEX.API
{
    public partial class Staff : API.Common
    {
        /// <summary>
        /// Lists the designations for a set of branches and one staff category. The branches go to
        /// the procedure as a one-column table, and the procedure's rows become BO.Staff objects
        /// that carry only DesignationId and DesignationName.
        /// </summary>
        public ResponseStaff GetStaffDesignationList(BO.Staff objStaff)
        {
            try
            {
                // HttpContext.Current is null outside a request, and then this line throws. The
                // catch block turns that into a "0" response, so the method cannot be called from
                // background work as written.
                Hashtable htDBSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                // A new executor is built on every call from the configured connection string. No
                // connection or executor state is kept between methods.
                CommandExecutor cmdExecutor = new CommandExecutor((string)htDBSetting["ConnectionString"], true);
                DataSet dsStaffmaster = new DataSet();

                // Names the table the executor fills in the DataSet. The mapping below reads
                // Tables[0], so it does not depend on this name.
                String[] tables = { "StaffMaster" };

                // Builds the rows for the @BranchList table-valued parameter. The single column is
                // named BranchId, so its name must match the table type the procedure expects.
                DataTable dt = new DataTable();
                dt.Columns.Add("BranchId");

                // Each branch in the list becomes one row. An empty list sends an empty table, and
                // a null list throws NullReferenceException, which the catch block reports as code
                // "0".
                foreach (BranchMaster objBranchMaster in objStaff.BranchMasterList)
                {
                    dt.Rows.Add(objBranchMaster.BranchId);
                }

                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);

                // SqlDbType.Structured sends the DataTable as a SQL Server table-valued parameter.
                // This is why the parameter set is built for RdbmsType.SqlServer and uses AddSQL
                // instead of the generic Add.
                spParams.AddSQL("@BranchList", SqlDbType.Structured, dt, ParameterDirection.Input);
                spParams.Add("@StaffCategoryId", DbType.Int32, objStaff.StaffCategoryId, ParameterDirection.Input);
                // @Rcode and @Rmessage are output parameters that the procedure sets. Their seed
                // values (0 and "") only give the parameters a type and a starting value.
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStaffDesignationList", dsStaffmaster, tables, spParams);
                // The output values can be read only after the procedure has run, so these reads
                // must stay after ExecuteDataSet.
                string responseCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                List<BO.Staff> objStaffList = new List<BO.Staff>();

                // Rows are mapped only when exactly one table comes back. With zero tables or with
                // two or more, the list stays empty, and the method still returns the procedure's
                // code and message.
                if (dsStaffmaster != null && dsStaffmaster.Tables.Count == 1)
                {
                    foreach (DataRow dr in dsStaffmaster.Tables[0].Rows)
                    {
                        // Convert.ToInt32 throws on a DBNull DesignationId, and a single such row
                        // makes the whole call return code "0". A NULL DesignationName becomes an
                        // empty string instead.
                        objStaffList.Add(new BO.Staff
                        {
                            DesignationId = Convert.ToInt32(dr["DesignationId"]),
                            DesignationName = Convert.ToString(dr["DesignationName"]),
                        });
                    }
                }
                // On success, responseObject holds one BO.Staff per designation row. It can be an
                // empty list. No RecordCount is set here.
                return new ResponseStaff { responseCode = responseCode, responseMessage = responseMessage, responseObject = objStaffList };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // The stack trace captured above is not used. The caller gets only the exception
                // message with code "0" and a null responseObject.
                return new ResponseStaff { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }
        /// <summary>
        /// Runs SP_Resetpassword for one app-access id. It returns the procedure's code and message
        /// together with the id the procedure hands back, wrapped in a one-element BO.Staff list.
        /// </summary>
        public ResponseStaff Resetpassword(BO.Staff objStaff)
        {
            ResponseStaff objResponseStaff = null;
            try
            {
                Hashtable htDBSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExecutor = new CommandExecutor((string)htDBSetting["ConnectionString"], true);
                DataSet dsStaffmaster = new DataSet();
                String[] tables = { "AppAccess" };
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                // @AppaccessId is InputOutput, so the procedure receives the caller's id and can
                // write a value back into the same parameter. That value is read after execution.
                spParams.Add("@AppaccessId", DbType.Int32, objStaff.AppAccessID, ParameterDirection.InputOutput);
                spParams.Add("@Password", DbType.String, objStaff.Password, ParameterDirection.Input);
                spParams.Add("@InsertedUserID", DbType.Int32, objStaff.InsertedUserID, ParameterDirection.Input);
                // The client IP comes from CommonMethods.GetIPAddress at call time, not from
                // objStaff. It is passed to the procedure together with the inserting user id.
                spParams.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDBQuery runs the procedure without filling the DataSet, so dsStaffmaster
                // and tables are never used in this method. Only the output parameters carry
                // results.
                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SP_Resetpassword", spParams);
                string responseCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));
                // The id is read back as text first and then parsed on the next lines.
                string appaccessid = Convert.ToString(spParams.GetOutputParamValue("@AppaccessId"));
                List<BO.Staff> objStaffList = new List<BO.Staff>();
                // Convert.ToInt32 on text that is not numeric, such as an empty string, throws
                // FormatException. The catch block then reports it as code "0" even though the
                // procedure has already run.
                objStaffList.Add(new BO.Staff { AppAccessID = Convert.ToInt32(appaccessid) });
                objResponseStaff = new ResponseStaff();
                objResponseStaff.responseCode = responseCode;
                objResponseStaff.responseMessage = responseMessage;
                objResponseStaff.responseObject = objStaffList;
            }
            catch (Exception ex)
            {
                // Builds the error response field by field and returns it from here. The final
                // return below is reached only on the success path.
                objResponseStaff = new ResponseStaff();
                objResponseStaff.responseCode = "0";
                objResponseStaff.responseMessage = ex.Message;
                objResponseStaff.responseObject = null;
                return objResponseStaff;
            }

            return objResponseStaff;
        }
        /// <summary>
        /// Lists the staff of a school, branch and category with their attendance counters. All
        /// rows are collected into StaffAttendanceRecord objects and placed inside a single
        /// BO.Staff wrapper.
        /// </summary>
        public ResponseStaff GetStaffAttendanceList(BO.Staff objStaff)
        {
            try
            {
                Hashtable htDBSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExecutor = new CommandExecutor((string)htDBSetting["ConnectionString"], true);
                DataSet dsStaffmaster = new DataSet();

                String[] tables = { "StaffMaster" };

                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                // The ternary needs the (object) cast because DBNull and a nullable int have no
                // common type. A null SchoolId or BranchId is sent as SQL NULL, which lets the
                // procedure treat it as unfiltered or missing.
                spParams.Add("@SchoolId", DbType.Int32, objStaff.SchoolId == null ? DBNull.Value : (object)objStaff.SchoolId, ParameterDirection.Input);
                spParams.Add("@BranchId", DbType.Int32, objStaff.BranchId == null ? DBNull.Value : (object)objStaff.BranchId, ParameterDirection.Input);
                // Category is passed as given, with no null-to-DBNull mapping, unlike the two ids
                // above.
                spParams.Add("@Category", DbType.Int32, objStaff.Category, ParameterDirection.Input);
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStaffAttendanceList", dsStaffmaster, tables, spParams);
                string responseCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                List<StaffAttendanceRecord> objStaffAttendanceRecord = new List<StaffAttendanceRecord>();

                // Unlike the designation list, this accepts any number of tables of one or more
                // and reads only the first.
                if (dsStaffmaster != null && dsStaffmaster.Tables.Count > 0)
                {
                    foreach (DataRow dr in dsStaffmaster.Tables[0].Rows)
                    {
                        // NULL ImagePath and MobileNo2 values are turned into empty strings. Every
                        // Convert.ToInt32 column, such as Present, Absent or OnDuty, must be
                        // non-NULL, or the whole call fails with code "0". A missing column name
                        // throws in the same way.
                        objStaffAttendanceRecord.Add(new StaffAttendanceRecord
                        {
                            StaffId = Convert.ToInt32(dr["StaffId"]),
                            StaffName = Convert.ToString(dr["StaffName"]),
                            ImagePath = Convert.ToString(dr["ImagePath"] is DBNull ? "" : (object)dr["ImagePath"]),
                            MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                            MobileNo2 = Convert.ToString(dr["MobileNo2"] is DBNull ? "" : (object)dr["MobileNo2"]),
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
                // The records are nested inside one BO.Staff, so on success responseObject always
                // has exactly one element, even when no rows were returned. Callers read
                // StaffAttendanceList from that element.
                List<BO.Staff> staffList = new List<BO.Staff>();
                staffList.Add(new BO.Staff
                {
                    StaffAttendanceList = objStaffAttendanceRecord
                });
                // This method does not set RecordCount. Callers count StaffAttendanceList instead.
                return new ResponseStaff { responseCode = responseCode, responseMessage = responseMessage, responseObject = staffList };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                return new ResponseStaff { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }

        /// <summary>
        /// Returns attendance totals for one branch, one row per UploadDate, optionally limited to
        /// a date range, with RecordCount set to the number of rows.
        /// </summary>
        public ResponseStaff GetStaffAttendanceTotalCountreport(BO.Staff objStaff)
        {
            try
            {
                Hashtable htDBSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExecutor = new CommandExecutor((string)htDBSetting["ConnectionString"], true);
                DataSet dsStaffmaster = new DataSet();

                String[] tables = { "StaffMaster" };

                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                spParams.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                // NULL is sent for both dates only when both are empty. For example, FromDate ""
                // with ToDate "2" takes the else branch and sends "" for @FromDate, which differs
                // from the sheet methods below that use ||.
                if (objStaff.FromDate == "" && objStaff.ToDate == "")
                {
                    spParams.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    spParams.Add("@FromDate", DbType.String, objStaff.FromDate, ParameterDirection.Input);
                    spParams.Add("@ToDate", DbType.String, objStaff.ToDate, ParameterDirection.Input);
                }
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The procedure name has no SP_ prefix here, so it has to match the database
                // exactly as written.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetStaffAttendanceTotalCountreport", dsStaffmaster, tables, spParams);
                string responseCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                List<StaffAttendanceRecord> objStaffAttendanceRecord = new List<StaffAttendanceRecord>();

                if (dsStaffmaster != null && dsStaffmaster.Tables.Count > 0)
                {
                    foreach (DataRow dr in dsStaffmaster.Tables[0].Rows)
                    {
                        // Each row is one date's summary. UploadDate is kept as text, and
                        // TotalStaff and the status counts must be non-NULL integers for
                        // Convert.ToInt32.
                        objStaffAttendanceRecord.Add(new StaffAttendanceRecord
                        {
                            UploadDate = Convert.ToString(dr["UploadDate"]),
                            Present = Convert.ToInt32(dr["Present"]),
                            Absent = Convert.ToInt32(dr["Absent"]),
                            Holiday = Convert.ToInt32(dr["Holiday"]),
                            Leave = Convert.ToInt32(dr["Leave"]),
                            GameLeave = Convert.ToInt32(dr["GameLeave"]),
                            SummerVacation = Convert.ToInt32(dr["SummerVacation"]),
                            Pending = Convert.ToInt32(dr["Pending"]),
                            TotalStaff = Convert.ToInt32(dr["TotalStaff"])
                        });
                    }
                }
                List<BO.Staff> staffList = new List<BO.Staff>();
                staffList.Add(new BO.Staff
                {
                    StaffAttendanceList = objStaffAttendanceRecord
                });
                // RecordCount is the row count of the first table, which equals the length of
                // StaffAttendanceList built above. Reading Tables[0] needs at least one table to
                // exist.
                return new ResponseStaff { RecordCount = dsStaffmaster.Tables[0].Rows.Count, responseCode = responseCode, responseMessage = responseMessage, responseObject = staffList };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                return new ResponseStaff { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }

        /// <summary>
        /// Lists the staff of one branch on one date filtered by the Action value, including in and
        /// out times and their statuses. The result is wrapped like the other attendance reports,
        /// with RecordCount set.
        /// </summary>
        public ResponseStaff GetStaffAttendanceByAttendanceStatus(BO.Staff objStaff)
        {
            try
            {
                Hashtable htDBSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExecutor = new CommandExecutor((string)htDBSetting["ConnectionString"], true);
                DataSet dsStaffmaster = new DataSet();

                String[] tables = { "StaffMaster" };

                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                spParams.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                // FromDate is reused as the single @AttendanceDate. ToDate is ignored by this
                // method, and an empty FromDate is sent as "" rather than NULL.
                spParams.Add("@AttendanceDate", DbType.String, objStaff.FromDate, ParameterDirection.Input);
                // Action is passed to the procedure unchanged as text. Which values are valid
                // depends on the procedure.
                spParams.Add("@Action", DbType.String, objStaff.Action, ParameterDirection.Input);
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetStaffAttendanceByAttendanceStatus", dsStaffmaster, tables, spParams);
                string responseCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                List<StaffAttendanceRecord> objStaffAttendanceRecord = new List<StaffAttendanceRecord>();

                if (dsStaffmaster != null && dsStaffmaster.Tables.Count > 0)
                {
                    foreach (DataRow dr in dsStaffmaster.Tables[0].Rows)
                    {
                        // All the time, remark, status and mode columns are read as text with
                        // Convert.ToString, so NULL becomes "" and no time parsing happens here.
                        // Only the ids and counters must be non-NULL integers.
                        objStaffAttendanceRecord.Add(new StaffAttendanceRecord
                        {
                            StaffId = Convert.ToInt32(dr["StaffId"]),
                            StaffName = Convert.ToString(dr["StaffName"]),
                            FatherName = Convert.ToString(dr["FatherName"]),
                            ImagePath = Convert.ToString(dr["ImagePath"] is DBNull ? "" : (object)dr["ImagePath"]),
                            MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                            MobileNo2 = Convert.ToString(dr["MobileNo2"] is DBNull ? "" : (object)dr["MobileNo2"]),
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
                            Intime = Convert.ToString(dr["Intime"]),
                            InTimeRemarks = Convert.ToString(dr["InTimeRemarks"]),
                            InTimeStatus = Convert.ToString(dr["InTimeStatus"]),
                            OutTime = Convert.ToString(dr["OutTime"]),
                            OutTimeRemarks = Convert.ToString(dr["OutTimeRemarks"]),
                            OutTimeStatus = Convert.ToString(dr["OutTimeStatus"]),
                            InSchoolTime = Convert.ToString(dr["InSchoolTime"]),
                            OutSchoolTime = Convert.ToString(dr["OutSchoolTime"]),
                            LateInTime = Convert.ToString(dr["LateInTime"]),
                            EarlyOutTime = Convert.ToString(dr["EarlyOutTime"]),
                            InTimeDiff = Convert.ToString(dr["InTimeDiff"]),
                            OutTimeDiff = Convert.ToString(dr["OutTimeDiff"]),
                            InTimeCreateOn = Convert.ToString(dr["InTimeCreateOn"]),
                            InAttendanceMode = Convert.ToString(dr["InAttendanceMode"]),
                        });
                    }
                }
                List<BO.Staff> staffList = new List<BO.Staff>();
                staffList.Add(new BO.Staff
                {
                    StaffAttendanceList = objStaffAttendanceRecord
                });
                // RecordCount mirrors the number of mapped rows, read from the same first table.
                return new ResponseStaff { RecordCount = dsStaffmaster.Tables[0].Rows.Count, responseCode = responseCode, responseMessage = responseMessage, responseObject = staffList };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                return new ResponseStaff { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }

        /// <summary>
        /// Builds an attendance sheet for one branch over a date range. It can be narrowed by staff
        /// id and category, and each record also carries category, leave-day type and calendar
        /// date.
        /// </summary>
        public ResponseStaff GetStaffAttendanceSheet(BO.Staff objStaff)
        {
            try
            {
                Hashtable htDBSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExecutor = new CommandExecutor((string)htDBSetting["ConnectionString"], true);
                DataSet dsStaffmaster = new DataSet();

                String[] tables = { "StaffMaster" };

                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                spParams.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);

                // If either date is empty, both are sent as NULL. For example, FromDate "" with
                // ToDate set still sends NULL for both, so a half-filled range is treated as no
                // range at all.
                if (objStaff.FromDate == "" || objStaff.ToDate == "")
                {
                    spParams.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    spParams.Add("@FromDate", DbType.String, objStaff.FromDate, ParameterDirection.Input);
                    spParams.Add("@ToDate", DbType.String, objStaff.ToDate, ParameterDirection.Input);
                }
                // staffId and CategoryId are nullable. Null becomes SQL NULL so the procedure can
                // skip that filter.
                spParams.Add("@staffId", DbType.Int32, objStaff.staffId == null ? DBNull.Value : (object)objStaff.staffId, ParameterDirection.Input);
                spParams.Add("@CategoryId", DbType.Int32, objStaff.CategoryId == null ? DBNull.Value : (object)objStaff.CategoryId, ParameterDirection.Input);
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "StaffAttendanceSheet", dsStaffmaster, tables, spParams);
                string responseCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                List<StaffAttendanceRecord> objStaffAttendanceRecord = new List<StaffAttendanceRecord>();

                if (dsStaffmaster != null && dsStaffmaster.Tables.Count > 0)
                {
                    foreach (DataRow dr in dsStaffmaster.Tables[0].Rows)
                    {
                        // StaffCategoryName is read from the column named "StaffCategory", not
                        // "StaffCategoryName", and StaffCategoryId must be a non-NULL integer.
                        // LeaveDayType and Calenderdate are kept as text.
                        objStaffAttendanceRecord.Add(new StaffAttendanceRecord
                        {
                            StaffId = Convert.ToInt32(dr["StaffId"]),
                            StaffName = Convert.ToString(dr["StaffName"]),
                            FatherName = Convert.ToString(dr["FatherName"]),
                            ImagePath = Convert.ToString(dr["ImagePath"] is DBNull ? "" : (object)dr["ImagePath"]),
                            MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                            MobileNo2 = Convert.ToString(dr["MobileNo2"] is DBNull ? "" : (object)dr["MobileNo2"]),
                            DesignationId = Convert.ToInt32(dr["DesignationId"]),
                            DesignationName = Convert.ToString(dr["DesignationName"]),
                            StaffCategoryId = Convert.ToInt32(dr["StaffCategoryId"]),
                            StaffCategoryName = Convert.ToString(dr["StaffCategory"]),
                            Present = Convert.ToInt32(dr["Present"]),
                            Absent = Convert.ToInt32(dr["Absent"]),
                            Holiday = Convert.ToInt32(dr["Holiday"]),
                            Leave = Convert.ToInt32(dr["Leave"]),
                            LeaveResion = Convert.ToString(dr["LeaveResion"]),
                            GameLeave = Convert.ToInt32(dr["GameLeave"]),
                            SummerVacation = Convert.ToInt32(dr["SummerVacation"]),
                            Pending = Convert.ToInt32(dr["Pending"]),
                            Intime = Convert.ToString(dr["Intime"]),
                            InTimeRemarks = Convert.ToString(dr["InTimeRemarks"]),
                            InTimeStatus = Convert.ToString(dr["InTimeStatus"]),
                            OutTime = Convert.ToString(dr["OutTime"]),
                            OutTimeRemarks = Convert.ToString(dr["OutTimeRemarks"]),
                            OutTimeStatus = Convert.ToString(dr["OutTimeStatus"]),
                            InSchoolTime = Convert.ToString(dr["InSchoolTime"]),
                            OutSchoolTime = Convert.ToString(dr["OutSchoolTime"]),
                            LateInTime = Convert.ToString(dr["LateInTime"]),
                            EarlyOutTime = Convert.ToString(dr["EarlyOutTime"]),
                            InTimeDiff = Convert.ToString(dr["InTimeDiff"]),
                            OutTimeDiff = Convert.ToString(dr["OutTimeDiff"]),
                            LeaveDayType = Convert.ToString(dr["LeaveDayType"]),
                            Calenderdate = Convert.ToString(dr["Calenderdate"])
                        });
                    }
                }
                List<BO.Staff> staffList = new List<BO.Staff>();
                staffList.Add(new BO.Staff
                {
                    StaffAttendanceList = objStaffAttendanceRecord
                });
                // The row count of the first table is reported as RecordCount along with the
                // procedure's code and message.
                return new ResponseStaff { RecordCount = dsStaffmaster.Tables[0].Rows.Count, responseCode = responseCode, responseMessage = responseMessage, responseObject = staffList };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                return new ResponseStaff { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }

        /// <summary>
        /// Lists one branch's attendance rows, optionally for one staff member and a date range,
        /// with the same per-day fields as the sheet but without the category columns and the
        /// category filter.
        /// </summary>
        public ResponseStaff GetAttendanceListbyStaffIdandBetweendate(BO.Staff objStaff)
        {
            try
            {
                Hashtable htDBSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExecutor = new CommandExecutor((string)htDBSetting["ConnectionString"], true);
                DataSet dsStaffmaster = new DataSet();

                String[] tables = { "StaffMaster" };

                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                spParams.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);

                // The same rule as the sheet applies: an empty FromDate or ToDate sends NULL for
                // both, and only two non-empty values form a range.
                if (objStaff.FromDate == "" || objStaff.ToDate == "")
                {
                    spParams.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    spParams.Add("@FromDate", DbType.String, objStaff.FromDate, ParameterDirection.Input);
                    spParams.Add("@ToDate", DbType.String, objStaff.ToDate, ParameterDirection.Input);
                }
                // A null staffId is sent as SQL NULL. There is no category parameter in this call.
                spParams.Add("@staffId", DbType.Int32, objStaff.staffId == null ? DBNull.Value : (object)objStaff.staffId, ParameterDirection.Input);
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetAttendanceListbyStaffIdandBetweendate", dsStaffmaster, tables, spParams);
                string responseCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                List<StaffAttendanceRecord> objStaffAttendanceRecord = new List<StaffAttendanceRecord>();

                if (dsStaffmaster != null && dsStaffmaster.Tables.Count > 0)
                {
                    foreach (DataRow dr in dsStaffmaster.Tables[0].Rows)
                    {
                        // The mapping matches the sheet's field for field, minus StaffCategoryId
                        // and StaffCategoryName. A column missing from the procedure's result
                        // makes dr[...] throw, and the method returns code "0".
                        objStaffAttendanceRecord.Add(new StaffAttendanceRecord
                        {
                            StaffId = Convert.ToInt32(dr["StaffId"]),
                            StaffName = Convert.ToString(dr["StaffName"]),
                            FatherName = Convert.ToString(dr["FatherName"]),
                            ImagePath = Convert.ToString(dr["ImagePath"] is DBNull ? "" : (object)dr["ImagePath"]),
                            MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                            MobileNo2 = Convert.ToString(dr["MobileNo2"] is DBNull ? "" : (object)dr["MobileNo2"]),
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
                            Intime = Convert.ToString(dr["Intime"]),
                            InTimeRemarks = Convert.ToString(dr["InTimeRemarks"]),
                            InTimeStatus = Convert.ToString(dr["InTimeStatus"]),
                            OutTime = Convert.ToString(dr["OutTime"]),
                            OutTimeRemarks = Convert.ToString(dr["OutTimeRemarks"]),
                            OutTimeStatus = Convert.ToString(dr["OutTimeStatus"]),
                            InSchoolTime = Convert.ToString(dr["InSchoolTime"]),
                            OutSchoolTime = Convert.ToString(dr["OutSchoolTime"]),
                            LateInTime = Convert.ToString(dr["LateInTime"]),
                            EarlyOutTime = Convert.ToString(dr["EarlyOutTime"]),
                            InTimeDiff = Convert.ToString(dr["InTimeDiff"]),
                            OutTimeDiff = Convert.ToString(dr["OutTimeDiff"]),
                            LeaveDayType = Convert.ToString(dr["LeaveDayType"]),
                            Calenderdate = Convert.ToString(dr["Calenderdate"])
                        });
                    }
                }
                List<BO.Staff> staffList = new List<BO.Staff>();
                staffList.Add(new BO.Staff
                {
                    StaffAttendanceList = objStaffAttendanceRecord
                });
                // RecordCount counts the rows of the first table, matching the number of records
                // built above.
                return new ResponseStaff { RecordCount = dsStaffmaster.Tables[0].Rows.Count, responseCode = responseCode, responseMessage = responseMessage, responseObject = staffList };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Any failure, including connection, parameter or mapping errors, is returned here
                // as code "0" with the exception message and no payload.
                return new ResponseStaff { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }


    }
}
