/*
 * Reads staff profiles and student attendance figures, and writes staff menu permissions and bus
 * complaints, by calling SQL Server stored procedures through the dal CommandExecutor. Each method
 * builds its own executor from the connection string held in the application-level "Setting"
 * Hashtable of the current HTTP context. It then adds input parameters plus the @Rcode and
 * @Rmessage output parameters, fills a DataSet and maps its rows by column name into BO objects.
 * Results come back in a ResponseStaff whose code and message are copied from the procedure
 * outputs, with list results nested inside a single BO Staff in responseObject. Any exception is
 * caught and returned as responseCode "0" with the exception text, so callers must check
 * responseCode instead of expecting exceptions.
 */
using dal;
using BusinessLayer.VALRIVEX.BO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;
using System.Security.Cryptography;
using System.Configuration;


namespace BusinessLayer.VALRIVEX.API
{
    public partial class Staff : Common
    {

        /// <summary>
        /// Returns the profile rows for one staff member in one branch. It sends StaffId and
        /// BranchId to GetStaffloginProfileWeb and turns every row of the first result table into a
        /// BO Staff, so the list can hold more than one entry if the procedure returns more than
        /// one row.
        /// </summary>
        public BusinessLayer.VALRIVEX.BO.ResponseStaff GetStaffDetailsForWeb(BusinessLayer.VALRIVEX.BO.Staff objStaff)
        {

            try
            {

                Hashtable objHT = new Hashtable();
                // The connection string is looked up on every call through HttpContext.Current, so
                // this only works while a web request is in progress. Outside a request the lookup
                // throws inside the try block, and the caller gets the "0" error response.
                CommandExecutor objCmdExec = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                int iCode;
                DataSet ds = new DataSet();
                // Only one result table is expected. The name below is handed to ExecuteDataSet,
                // but the rows are always read back by index 0.
                string[] ArrTable = new string[1];

                ArrTable[0] = "StaffMaster";

                dal.SpParameters objSpParams = new dal.SpParameters(dal.RdbmsType.SqlServer);


                objSpParams.Add("@StaffId", DbType.Int32, objStaff.StaffId, ParameterDirection.Input);
                objSpParams.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                // @Rcode and @Rmessage are output parameters that the procedure fills. Their
                // starting values (0 and empty) are placeholders for the output slots.
                objSpParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParams.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);
                // ExecuteDataSet has to run before the output parameters are read, because
                // GetOutputParamValue is only meaningful once the procedure has finished.
                objCmdExec.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "GetStaffloginProfileWeb", ds, ArrTable, objSpParams);
                // The return code is turned into a string and passed through unchanged as
                // responseCode. A success code therefore depends on the procedure, while the catch
                // path always uses "0".
                string s = Convert.ToString(objSpParams.GetOutputParamValue("@Rcode"));
                string s1 = Convert.ToString(objSpParams.GetOutputParamValue("@Rmessage"));



                List<BusinessLayer.VALRIVEX.BO.Staff> objStaffList = new List<BusinessLayer.VALRIVEX.BO.Staff>();

                // If the procedure returns no result set, the list stays empty, but the
                // RecordCount lookup further down indexes Tables[0] anyway and throws. The catch
                // block then turns that into the "0" response.
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        // Column names must match the procedure's output exactly. Convert.ToInt32
                        // throws on a DBNull StaffMasterId, while Convert.ToString turns DBNull
                        // text columns into empty strings.
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            objStaffList.Add(new BusinessLayer.VALRIVEX.BO.Staff
                            {
                                StaffId = Convert.ToInt32(row["StaffMasterId"]),
                                StaffName = Convert.ToString(row["StaffName"]),
                                StaffCode = Convert.ToString(row["StaffCode"]),
                                JoiningDate = Convert.ToString(row["JoiningDate"]),
                                DesignationName = Convert.ToString(row["DesignationName"]),
                                FatherName = Convert.ToString(row["FatherName"]),
                                MobileNo1 = Convert.ToString(row["MobileNo1"]),
                                MotherName = Convert.ToString(row["MotherName"]),
                                PanNo = Convert.ToString(row["PanNo"]),
                                AadharNo = Convert.ToString(row["AadharNo"]),
                                NameAndAddress = Convert.ToString(row["NameAndAddress"]),
                                CurrentDate = Convert.ToString(row["CurrentDate"]),
                            });
                        }
                    }
                }

                // RecordCount is the raw row count of the first table, which equals the number of
                // BO Staff objects built above.
                return new BusinessLayer.VALRIVEX.BO.ResponseStaff
                {
                    RecordCount = ds.Tables[0].Rows.Count,
                    responseCode = s,
                    responseMessage = s1,
                    responseObject = objStaffList
                };

            }
            catch (Exception ex)
            {
                // The error response leaves RecordCount at its default. responseObject is null, so
                // callers must test it before using it.
                StackTrace st = new StackTrace();
                return new BusinessLayer.VALRIVEX.BO.ResponseStaff
                {

                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }

        }

        /// <summary>
        /// Returns per-date attendance totals for a branch over an optional date range. It calls
        /// GetStudentAttendanceTotalCountreport and maps each row into a StaffAttendanceRecord,
        /// then wraps the whole list in one BO Staff.
        /// </summary>
        public BusinessLayer.VALRIVEX.BO.ResponseStaff GetStudentAttendanceTotalCountreport(BusinessLayer.VALRIVEX.BO.Staff objStaff)
        {

            try
            {

                Hashtable objHT = new Hashtable();
                CommandExecutor objCmdExec = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                int iCode;
                DataSet ds = new DataSet();
                string[] ArrTable = new string[1];

                ArrTable[0] = "StaffMaster";

                dal.SpParameters objSpParams = new dal.SpParameters(dal.RdbmsType.SqlServer);



                objSpParams.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);

                // DBNull is sent only when both dates are exactly empty strings. If just one date
                // is empty, for example FromDate "" and ToDate "2", both values are passed
                // unchanged and the procedure gets an empty FromDate.
                if (objStaff.FromDate == "" && objStaff.ToDate == "")
                {

                    // Passing DBNull.Value makes the parameter SQL NULL, which leaves the
                    // procedure to decide the default range.
                    objSpParams.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParams.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);

                }
                else
                {

                    // Dates are passed as strings with DbType.String. Any parsing or format rules
                    // belong to the stored procedure.
                    objSpParams.Add("@FromDate", DbType.String, objStaff.FromDate, ParameterDirection.Input);
                    objSpParams.Add("@ToDate", DbType.String, objStaff.ToDate, ParameterDirection.Input);

                }


                objSpParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParams.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);
                objCmdExec.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "GetStudentAttendanceTotalCountreport", ds, ArrTable, objSpParams);
                string s = Convert.ToString(objSpParams.GetOutputParamValue("@Rcode"));
                string s1 = Convert.ToString(objSpParams.GetOutputParamValue("@Rmessage"));



                List<BusinessLayer.VALRIVEX.BO.StaffAttendanceRecord> objStaffAttendanceRecord = new List<BusinessLayer.VALRIVEX.BO.StaffAttendanceRecord>();

                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // Every count column goes through Convert.ToInt32, so a NULL count in
                            // any row throws and the whole call falls into the catch path.
                            // TotalStaff is filled from the "Totalstudent" column.
                            objStaffAttendanceRecord.Add(new BusinessLayer.VALRIVEX.BO.StaffAttendanceRecord
                            {

                                UploadDate = Convert.ToString(row["UploadDate"]),
                                Present = Convert.ToInt32(row["Present"]),
                                Absent = Convert.ToInt32(row["Absent"]),
                                Holiday = Convert.ToInt32(row["Holiday"]),
                                Leave = Convert.ToInt32(row["Leave"]),
                                GameLeave = Convert.ToInt32(row["GameLeave"]),
                                SummerVacation = Convert.ToInt32(row["SummerVacation"]),
                                Pending = Convert.ToInt32(row["Pending"]),
                                TotalStaff = Convert.ToInt32(row["Totalstudent"]),
                                LateComer = Convert.ToInt32(row["LateComer"]),

                            });
                        }
                    }
                }

                // The caller gets a one-element list whose only BO Staff carries the attendance
                // rows in StaffAttendanceList. The result is always one element, even when there
                // are zero attendance rows.
                List<BusinessLayer.VALRIVEX.BO.Staff> objStaffList = new List<BusinessLayer.VALRIVEX.BO.Staff>();
                objStaffList.Add(new BusinessLayer.VALRIVEX.BO.Staff { StaffAttendanceList = objStaffAttendanceRecord });

                // RecordCount counts the attendance rows, not the single wrapping BO Staff.
                return new BusinessLayer.VALRIVEX.BO.ResponseStaff
                {
                    RecordCount = ds.Tables[0].Rows.Count,
                    responseCode = s,
                    responseMessage = s1,
                    responseObject = objStaffList
                };

            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                return new BusinessLayer.VALRIVEX.BO.ResponseStaff
                {

                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }

        }

        /// <summary>
        /// Lists the students of a branch for one attendance date, filtered by an attendance status
        /// passed through Action. The rows from GetStudentAttendanceByAttendanceStatus go into
        /// StaffAttendanceRecord objects inside one BO Staff.
        /// </summary>
        public BusinessLayer.VALRIVEX.BO.ResponseStaff GetStudentAttendanceByAttendanceStatus(BusinessLayer.VALRIVEX.BO.Staff objStaff)
        {

            try
            {

                Hashtable objHT = new Hashtable();
                CommandExecutor objCmdExec = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                int iCode;
                DataSet ds = new DataSet();
                string[] ArrTable = new string[1];

                ArrTable[0] = "StaffMaster";

                dal.SpParameters objSpParams = new dal.SpParameters(dal.RdbmsType.SqlServer);



                objSpParams.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);

                // This method has no separate date field. FromDate is reused as the single
                // @AttendanceDate, and ToDate is ignored.
                objSpParams.Add("@AttendanceDate", DbType.String, objStaff.FromDate, ParameterDirection.Input);
                // Action is passed through as a string; which status values it may hold is decided
                // by the procedure.
                objSpParams.Add("@Action", DbType.String, objStaff.Action, ParameterDirection.Input);


                objSpParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParams.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);
                objCmdExec.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "GetStudentAttendanceByAttendanceStatus", ds, ArrTable, objSpParams);
                string s = Convert.ToString(objSpParams.GetOutputParamValue("@Rcode"));
                string s1 = Convert.ToString(objSpParams.GetOutputParamValue("@Rmessage"));



                List<BusinessLayer.VALRIVEX.BO.StaffAttendanceRecord> objStaffAttendanceRecord = new List<BusinessLayer.VALRIVEX.BO.StaffAttendanceRecord>();

                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // ImagePath and MobileNo2 are checked for DBNull before conversion so
                            // they become empty strings. Studentmasterid has no such check, and a
                            // NULL there throws.
                            objStaffAttendanceRecord.Add(new BusinessLayer.VALRIVEX.BO.StaffAttendanceRecord
                            {

                                Studentmasterid = Convert.ToInt32(row["Studentmasterid"]),
                                StudentName = Convert.ToString(row["StudentName"]),
                                ClassName = Convert.ToString(row["ClassName"]),
                                SectionName = Convert.ToString(row["SectionName"]),
                                FatherName = Convert.ToString(row["FatherName"]),
                                ImagePath = Convert.ToString(row["ImagePath"] is DBNull ? "" : row["ImagePath"]),
                                MobileNo1 = Convert.ToString(row["MobileNo1"]),
                                MobileNo2 = Convert.ToString(row["MobileNo2"] is DBNull ? "" : row["MobileNo2"]),
                                IsBioMetricAttendance = Convert.ToString(row["IsBioMetricAttendance"]),
                                CreateOn = Convert.ToString(row["CreateOn"]),
                            });
                        }
                    }
                }

                // The result has the same shape as the total-count report: one BO Staff whose
                // StaffAttendanceList holds every returned student row.
                List<BusinessLayer.VALRIVEX.BO.Staff> objStaffList = new List<BusinessLayer.VALRIVEX.BO.Staff>();
                objStaffList.Add(new BusinessLayer.VALRIVEX.BO.Staff { StaffAttendanceList = objStaffAttendanceRecord });

                return new BusinessLayer.VALRIVEX.BO.ResponseStaff
                {
                    RecordCount = ds.Tables[0].Rows.Count,
                    responseCode = s,
                    responseMessage = s1,
                    responseObject = objStaffList
                };

            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                return new BusinessLayer.VALRIVEX.BO.ResponseStaff
                {

                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }

        }
        /// <summary>
        /// Public list of StaffHighestLeave items on this API object.
        /// GetHistoryAbsentPresentStudent below builds a local list with the same name and returns
        /// it on the BO Staff; it does not assign it to this property.
        /// </summary>
        public List<StaffHighestLeave> objStaffHighestLeave { get; set; }

        /// <summary>
        /// Returns three ranked student lists for a branch and optional date range: present counts,
        /// absent counts and leave counts. All three come from one call to
        /// GetHighestAbsentPresentStudent.
        /// </summary>
        public BusinessLayer.VALRIVEX.BO.ResponseStaff GetHighestAbsentPresentStudent(BusinessLayer.VALRIVEX.BO.Staff objStaff)
        {

            try
            {

                Hashtable objHT = new Hashtable();
                CommandExecutor objCmdExec = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                int iCode;
                DataSet ds = new DataSet();
                // The procedure must return exactly three result sets in this order: present,
                // absent, leave. They are read by index 0, 1 and 2, and the names here only label
                // them.
                string[] ArrTable = new string[3];

                ArrTable[0] = "PresentMaster";
                ArrTable[1] = "AbsentMaster";
                ArrTable[2] = "LeaveMaster";

                dal.SpParameters objSpParams = new dal.SpParameters(dal.RdbmsType.SqlServer);



                objSpParams.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);

                // The date rule is the same as in the total-count report. NULL is sent only when
                // both dates are empty strings; otherwise both strings are passed as given.
                if (objStaff.FromDate == "" && objStaff.ToDate == "")
                {

                    objSpParams.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParams.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);

                }
                else
                {

                    objSpParams.Add("@FromDate", DbType.String, objStaff.FromDate, ParameterDirection.Input);
                    objSpParams.Add("@ToDate", DbType.String, objStaff.ToDate, ParameterDirection.Input);

                }


                objSpParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParams.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);
                objCmdExec.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "GetHighestAbsentPresentStudent", ds, ArrTable, objSpParams);
                string s = Convert.ToString(objSpParams.GetOutputParamValue("@Rcode"));
                string s1 = Convert.ToString(objSpParams.GetOutputParamValue("@Rmessage"));



                List<BusinessLayer.VALRIVEX.BO.StaffAttendanceRecord> objStaffAttendanceRecord = new List<BusinessLayer.VALRIVEX.BO.StaffAttendanceRecord>();
                List<StaffHighestAbsent> objStaffHighestAbsent = new List<StaffHighestAbsent>();

                List<StaffHighestLeave> objStaffHighestLeave = new List<StaffHighestLeave>();


                // The Tables.Count > 0 check guards only the first table. If the procedure returns
                // one or two tables, indexing Tables[1] or Tables[2] throws, and the catch path
                // returns code "0".
                if (ds != null)
                {

                    if (ds.Tables.Count > 0)
                    {
                        //Present data
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // Present-table rows become StaffAttendanceRecord objects holding
                            // student details plus the Present count.
                            objStaffAttendanceRecord.Add(new BusinessLayer.VALRIVEX.BO.StaffAttendanceRecord
                            {

                                Studentmasterid = Convert.ToInt32(row["Studentmasterid"]),
                                StudentName = Convert.ToString(row["StudentName"]),
                                ClassName = Convert.ToString(row["ClassName"]),
                                SectionName = Convert.ToString(row["SectionName"]),
                                FatherName = Convert.ToString(row["FatherName"]),
                                ImagePath = Convert.ToString(row["ImagePath"] is DBNull ? "" : row["ImagePath"]),
                                MobileNo1 = Convert.ToString(row["MobileNo1"]),
                                MobileNo2 = Convert.ToString(row["MobileNo2"] is DBNull ? "" : row["MobileNo2"]),
                                Present = Convert.ToInt32(row["Present"]),

                            });

                        }

                        //Absent data

                        foreach (DataRow row1 in ds.Tables[1].Rows)
                        {
                            // Absent-table rows use the same student columns but fill a
                            // StaffHighestAbsent with the Absent count.
                            objStaffHighestAbsent.Add(new BusinessLayer.VALRIVEX.BO.StaffHighestAbsent
                            {

                                Studentmasterid = Convert.ToInt32(row1["Studentmasterid"]),
                                StudentName = Convert.ToString(row1["StudentName"]),
                                ClassName = Convert.ToString(row1["ClassName"]),
                                SectionName = Convert.ToString(row1["SectionName"]),
                                FatherName = Convert.ToString(row1["FatherName"]),
                                ImagePath = Convert.ToString(row1["ImagePath"] is DBNull ? "" : row1["ImagePath"]),
                                MobileNo1 = Convert.ToString(row1["MobileNo1"]),
                                MobileNo2 = Convert.ToString(row1["MobileNo2"] is DBNull ? "" : row1["MobileNo2"]),
                                Absent = Convert.ToInt32(row1["Absent"]),

                            });
                        }

                        // Leave-table rows fill StaffHighestLeave objects with the Leave count.
                        foreach (DataRow row2 in ds.Tables[2].Rows)
                        {
                            objStaffHighestLeave.Add(new BusinessLayer.VALRIVEX.BO.StaffHighestLeave
                            {

                                Studentmasterid = Convert.ToInt32(row2["Studentmasterid"]),
                                StudentName = Convert.ToString(row2["StudentName"]),
                                ClassName = Convert.ToString(row2["ClassName"]),
                                SectionName = Convert.ToString(row2["SectionName"]),
                                FatherName = Convert.ToString(row2["FatherName"]),
                                ImagePath = Convert.ToString(row2["ImagePath"] is DBNull ? "" : row2["ImagePath"]),
                                MobileNo1 = Convert.ToString(row2["MobileNo1"]),
                                MobileNo2 = Convert.ToString(row2["MobileNo2"] is DBNull ? "" : row2["MobileNo2"]),
                                Leave = Convert.ToInt32(row2["Leave"]),

                            });
                        }
                    }
                }

                List<BusinessLayer.VALRIVEX.BO.Staff> objStaffList = new List<BusinessLayer.VALRIVEX.BO.Staff>();
                // All three lists go onto one BO Staff, under StaffAttendanceList,
                // StaffHighestAbsent and StaffHighestLeave, so the caller reads each ranking from
                // its own property.
                objStaffList.Add(new BusinessLayer.VALRIVEX.BO.Staff { StaffAttendanceList = objStaffAttendanceRecord, StaffHighestAbsent = objStaffHighestAbsent, StaffHighestLeave = objStaffHighestLeave });


                // RecordCount adds up the rows of all three tables. For example, 5 present rows, 3
                // absent rows and 2 leave rows give RecordCount 10.
                Int32 count = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count + ds.Tables[2].Rows.Count;

                // Code and message come from the procedure's output parameters, exactly as in the
                // single-table methods.
                return new BusinessLayer.VALRIVEX.BO.ResponseStaff
                {
                    RecordCount = count,
                    responseCode = s,
                    responseMessage = s1,
                    responseObject = objStaffList
                };

            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                return new BusinessLayer.VALRIVEX.BO.ResponseStaff
                {

                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }

        }

        /// <summary>
        /// Saves or reads the menu permissions of one staff member through
        /// StaffPermissionsToCommandproc. The Action string chooses whether a permission table or
        /// menu details are sent, and the returned permission rows are mapped back into
        /// StaffAttendanceRecord objects.
        /// </summary>
        public BusinessLayer.VALRIVEX.BO.ResponseStaff SaveUpdateStaffAuthorities(BusinessLayer.VALRIVEX.BO.Staff objStaff)
        {
            // The response is created up front so that both the empty-result branch and the catch
            // block can fill it. The success branch replaces it with a new instance.
            BusinessLayer.VALRIVEX.BO.ResponseStaff objResponse = new BusinessLayer.VALRIVEX.BO.ResponseStaff();

            try
            {
                Hashtable objHT = new Hashtable();
                CommandExecutor objCmdExec = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                int iCode;
                DataSet ds = new DataSet();
                string[] ArrTable = new string[1];
                ArrTable[0] = "Staff Master";
                dal.SpParameters objSpParams = new dal.SpParameters(dal.RdbmsType.SqlServer);
                objSpParams.Add("@Action", DbType.String, objStaff.Action, ParameterDirection.Input);
                // StaffId is sent with DbType.String even though it is an int on the BO.
                objSpParams.Add("@StaffId", DbType.String, objStaff.StaffId, ParameterDirection.Input);

                // The comparison is ordinal and case-sensitive, so only the exact lowercase "save"
                // sends the permission table. Any other value, including "Save", takes the
                // menu-detail branch.
                if (objStaff.Action == "save")
                {

                    // The five columns are added in the order the structured parameter will carry
                    // them. SQL Server matches table-valued parameter columns by position, so this
                    // order must match the table type the procedure expects.
                    DataTable dtAuth = new DataTable();
                    dtAuth.Columns.Add("MenuId");
                    dtAuth.Columns.Add("CategoryId");
                    dtAuth.Columns.Add("AuthAdd");
                    dtAuth.Columns.Add("AuthEdit");
                    dtAuth.Columns.Add("AuthDelete");

                    // Each permission item becomes one row: menu, category and the add, edit and
                    // delete flags. If StaffAttendanceList is null, the foreach throws, and the
                    // caller gets code "0" with the exception message.
                    foreach (StaffAttendanceRecord item in objStaff.StaffAttendanceList)
                    {
                        dtAuth.Rows.Add(item.MenuId, item.CategoryId, item.AuthAdd, item.AuthEdit, item.AuthDelete);
                    }

                    // AddSQL is used here instead of Add because the table needs
                    // SqlDbType.Structured, which DbType has no value for.
                    objSpParams.AddSQL("@tvp", SqlDbType.Structured, dtAuth, ParameterDirection.Input);
                }
                else
                {
                    // In the non-save branch, no permission table is sent; the menu name and URL
                    // are passed instead.
                    objSpParams.Add("@MenuName", DbType.String, objStaff.MenuName, ParameterDirection.Input);
                    objSpParams.Add("@MenuUrl", DbType.String, objStaff.MenuUrl, ParameterDirection.Input);
                }

                objSpParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParams.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);


                // The procedure is expected to return the staff member's permission rows as its
                // first result set, whichever branch was taken.
                objCmdExec.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "StaffPermissionsToCommandproc", ds, ArrTable, objSpParams);

                string sCode = Convert.ToString(objSpParams.GetOutputParamValue("@Rcode"));
                string sMessage = Convert.ToString(objSpParams.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.VALRIVEX.BO.StaffAttendanceRecord> objStaffAttendanceRecord = new List<BusinessLayer.VALRIVEX.BO.StaffAttendanceRecord>();



                // If the procedure returns no result set at all, Tables[0] throws and the catch
                // block fills in code "0".
                if (ds != null)
                {
                    // With rows present, the response carries the procedure's code and message.
                    // With no rows, a fixed "not exist" message and code "0" are set instead.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            objStaffAttendanceRecord.Add(new BusinessLayer.VALRIVEX.BO.StaffAttendanceRecord
                            {
                                MenuId = Convert.ToInt32(row["MenuId"]),
                                StaffId = Convert.ToInt32(row["StaffId"]),
                                CategoryId = Convert.ToInt32(row["CategoryId"]),
                                AuthAdd = Convert.ToInt32(row["AuthAdd"]),
                                AuthEdit = Convert.ToInt32(row["AuthEdit"]),
                                AuthDelete = Convert.ToInt32(row["AuthDelete"]),

                            });

                        }
                        // As in the report methods, the permission rows are wrapped in a single BO
                        // Staff under StaffAttendanceList.
                        List<BusinessLayer.VALRIVEX.BO.Staff> objStaffList = new List<BusinessLayer.VALRIVEX.BO.Staff>();
                        objStaffList.Add(new BusinessLayer.VALRIVEX.BO.Staff { StaffAttendanceList = objStaffAttendanceRecord });

                        // The response is rebuilt here, so RecordCount is left at its default on
                        // this success path.
                        objResponse = new BusinessLayer.VALRIVEX.BO.ResponseStaff();
                        objResponse.responseCode = sCode;
                        objResponse.responseMessage = sMessage;
                        objResponse.responseObject = objStaffList;


                    }
                    else
                    {
                        // This message is set whenever the first table is empty, whatever Action
                        // was sent.
                        objResponse.responseMessage = "Staff record not exist in database";
                        objResponse.RecordCount = 0;
                        objResponse.responseCode = "0";
                    }

                }

            }
            catch (Exception ex)
            {
                // The catch block overwrites code and message on the current response object and
                // keeps whatever responseObject it already had.
                StackTrace st = new StackTrace();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }
            // The method has a single return, so every path, including the catch, ends here with
            // objResponse.
            return objResponse;

        }

        #region BusinessLayer.VALRIVEX.API
        /// <summary>
        /// Public list of bus complaints on this API object. SaveUpdateBusComplaintInAPP fills a
        /// local list with the same name and attaches it to the returned BO Staff, not to this
        /// property.
        /// </summary>
        public List<BusinessLayer.VALRIVEX.BO.BusComplaintInAPP> BusComplaintInAPPobj { get; set; }
        /// <summary>
        /// Saves, marks viewed, records action on, or lists bus complaints for a branch through the
        /// BusComplaintInAPP procedure. Action picks which extra parameters are sent, and every
        /// returned complaint row is mapped into a BusComplaintInAPP.
        /// </summary>
        public BusinessLayer.VALRIVEX.BO.ResponseStaff SaveUpdateBusComplaintInAPP(BusinessLayer.VALRIVEX.BO.Staff objStaff)
        {
            BusinessLayer.VALRIVEX.BO.ResponseStaff objResponse = new BusinessLayer.VALRIVEX.BO.ResponseStaff();

            try
            {
                Hashtable objHT = new Hashtable();
                CommandExecutor objCmdExec = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                int iCode;
                DataSet ds = new DataSet();
                string[] ArrTable = new string[1];
                ArrTable[0] = "Staff Master";
                dal.SpParameters objSpParams = new dal.SpParameters(dal.RdbmsType.SqlServer);
                // Action, ComplaintStatus and BranchId are sent on every call, and BranchId goes
                // as a string.
                objSpParams.Add("@Action", DbType.String, objStaff.Action, ParameterDirection.Input);
                objSpParams.Add("@ComplaintStatus", DbType.String, objStaff.ComplaintStatus, ParameterDirection.Input);
                objSpParams.Add("@BranchId", DbType.String, objStaff.BranchId, ParameterDirection.Input);

                // The checks are case-sensitive ordinal comparisons against "Save", "View" and
                // "Action". Any other value sends only the three common inputs plus the outputs.
                if (objStaff.Action == "Save")
                {
                    // A new complaint carries its type, details, attachment and author.
                    objSpParams.Add("@Type", DbType.String, objStaff.Type, ParameterDirection.Input);
                    objSpParams.Add("@Details", DbType.String, objStaff.Details, ParameterDirection.Input);
                    objSpParams.Add("@Complaint_Attachment", DbType.String, objStaff.Complaint_Attachment, ParameterDirection.Input);
                    objSpParams.Add("@ComplaintBy", DbType.String, objStaff.ComplaintBy, ParameterDirection.Input);
                }
                else if (objStaff.Action == "View")
                {
                    // A view call identifies the complaint by Id and also sends Action_Remarks.
                    objSpParams.Add("@Id", DbType.String, objStaff.Id, ParameterDirection.Input);
                    objSpParams.Add("@Action_Remarks", DbType.String, objStaff.Action_Remarks, ParameterDirection.Input);
                }
                else if (objStaff.Action == "Action")
                {
                    // An "Action" call sends the same two parameters as "View". The procedure
                    // tells the two apart through @Action.
                    objSpParams.Add("@Id", DbType.String, objStaff.Id, ParameterDirection.Input);
                    objSpParams.Add("@Action_Remarks", DbType.String, objStaff.Action_Remarks, ParameterDirection.Input);
                }

                objSpParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParams.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);


                // The first result set is read as the complaint list for every Action value.
                objCmdExec.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "BusComplaintInAPP", ds, ArrTable, objSpParams);


                string sCode = Convert.ToString(objSpParams.GetOutputParamValue("@Rcode"));
                string sMessage = Convert.ToString(objSpParams.GetOutputParamValue("@Rmessage"));

                // A new list is built on each call and shadows the class property of the same
                // name.
                List<BusinessLayer.VALRIVEX.BO.BusComplaintInAPP> BusComplaintInAPPobj = new List<BusinessLayer.VALRIVEX.BO.BusComplaintInAPP>();
                if (ds != null)
                {
                    // An empty first table yields code "0" with the fixed message
                    // "Complaint/Suggestion". A missing table throws and ends in the catch path.
                    if (ds.Tables[0].Rows.Count > 0)
                    {

                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            BusComplaintInAPPobj.Add(new BusinessLayer.VALRIVEX.BO.BusComplaintInAPP
                            {
                                Id = Convert.ToInt32(row["Id"]),
                                Type = Convert.ToString(row["Type"]),
                                Details = Convert.ToString(row["Details"]),
                                ComplaintBy = Convert.ToString(row["ComplaintBy"]),
                                ComplaintStatus = Convert.ToString(row["ComplaintStatus"]),
                                ViewDate = Convert.ToString(row["ViewDate"]),
                                AppliedDate = Convert.ToString(row["AppliedDate"]),
                                ActionDate = Convert.ToString(row["ActionDate"]),
                                Action_Remarks = Convert.ToString(row["Action_Remarks"]),
                                Complaint_Attachment = Convert.ToString(row["Complaint_Attachment"]),
                            });
                        }
                        List<BusinessLayer.VALRIVEX.BO.Staff> objLstStaff = new List<BusinessLayer.VALRIVEX.BO.Staff>();
                        // The complaints travel on a single BO Staff under BusComplaintInAPPobj.
                        objLstStaff.Add(new BusinessLayer.VALRIVEX.BO.Staff { BusComplaintInAPPobj = BusComplaintInAPPobj });

                        // As in SaveUpdateStaffAuthorities, the response is rebuilt here, and
                        // RecordCount is not set on this path.
                        objResponse = new BusinessLayer.VALRIVEX.BO.ResponseStaff();
                        objResponse.responseCode = sCode;
                        objResponse.responseMessage = sMessage;
                        objResponse.responseObject = objLstStaff;

                    }
                    else
                    {
                        // This message and code "0" are used whenever no complaint rows come back.
                        objResponse.responseMessage = "Complaint/Suggestion";
                        objResponse.RecordCount = 0;
                        objResponse.responseCode = "0";
                    }

                }
            }
            catch (Exception ex)
            {
                // On failure, the code and message on the current response are replaced and
                // responseObject is left as it was.
                StackTrace st = new StackTrace();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
        #endregion

        #region dcp complaint

        #region BusinessLayer.VALRIVEX.API
        /// <summary>
        /// Public list of complaint count summaries. SaveUpdateBusComplaintInAPPForAdmin builds its
        /// own local list with this name and returns it on the BO Staff.
        /// </summary>
        public List<BusinessLayer.VALRIVEX.BO.BusComplaintInAPPCount> BusComplaintInAPPCountobj { get; set; }
        /// <summary>
        /// The admin version of the complaint call. It sends the same Action-dependent parameters
        /// to BusComplaintInAPPForAdmin, which is expected to return a counts table followed by the
        /// complaint list. Both are returned together on one BO Staff.
        /// </summary>
        public BusinessLayer.VALRIVEX.BO.ResponseStaff SaveUpdateBusComplaintInAPPForAdmin(BusinessLayer.VALRIVEX.BO.Staff objStaff)
        {
            BusinessLayer.VALRIVEX.BO.ResponseStaff objResponse = new BusinessLayer.VALRIVEX.BO.ResponseStaff();

            try
            {
                Hashtable objHT = new Hashtable();
                CommandExecutor objCmdExec = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                int iCode;
                DataSet ds = new DataSet();
                // Two result sets are expected: index 0 holds the counters and index 1 holds the
                // complaints.
                string[] ArrTable = new string[2];
                ArrTable[0] = "Count Complaint";
                ArrTable[1] = "Staff Master";
                dal.SpParameters objSpParams = new dal.SpParameters(dal.RdbmsType.SqlServer);
                objSpParams.Add("@Action", DbType.String, objStaff.Action, ParameterDirection.Input);
                objSpParams.Add("@ComplaintStatus", DbType.String, objStaff.ComplaintStatus, ParameterDirection.Input);
                objSpParams.Add("@BranchId", DbType.String, objStaff.BranchId, ParameterDirection.Input);

                if (objStaff.Action == "Save")
                {
                    objSpParams.Add("@Type", DbType.String, objStaff.Type, ParameterDirection.Input);
                    objSpParams.Add("@Details", DbType.String, objStaff.Details, ParameterDirection.Input);
                    objSpParams.Add("@Complaint_Attachment", DbType.String, objStaff.Complaint_Attachment, ParameterDirection.Input);
                    objSpParams.Add("@ComplaintBy", DbType.String, objStaff.ComplaintBy, ParameterDirection.Input);
                }
                else if (objStaff.Action == "View")
                {
                    objSpParams.Add("@Id", DbType.String, objStaff.Id, ParameterDirection.Input);
                    objSpParams.Add("@Action_Remarks", DbType.String, objStaff.Action_Remarks, ParameterDirection.Input);
                }
                else if (objStaff.Action == "Action")
                {
                    objSpParams.Add("@Id", DbType.String, objStaff.Id, ParameterDirection.Input);
                    objSpParams.Add("@Action_Remarks", DbType.String, objStaff.Action_Remarks, ParameterDirection.Input);
                }
                objSpParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParams.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);


                // The procedure name here is schema-qualified and bracketed, unlike the other
                // calls in this class.
                objCmdExec.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "[dbo].[BusComplaintInAPPForAdmin]", ds, ArrTable, objSpParams);


                string sCode = Convert.ToString(objSpParams.GetOutputParamValue("@Rcode"));
                string sMessage = Convert.ToString(objSpParams.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.VALRIVEX.BO.BusComplaintInAPP> BusComplaintInAPPobj = new List<BusinessLayer.VALRIVEX.BO.BusComplaintInAPP>();
                List<BusinessLayer.VALRIVEX.BO.BusComplaintInAPPCount> BusComplaintInAPPCountobj = new List<BusinessLayer.VALRIVEX.BO.BusComplaintInAPPCount>();
                // The counts table and the complaint table are checked separately, so counts can
                // be returned even when the complaint list is empty.
                if (ds != null)
                {
                    // Tables[0] and Tables[1] are indexed without a Tables.Count check. If fewer
                    // than two result sets come back, the call throws and lands in the catch
                    // block.
                    if (ds.Tables[0].Rows.Count > 0)
                    {

                        foreach (DataRow row1 in ds.Tables[0].Rows)
                        {
                            // The two not-actioned figures are worked out here rather than read
                            // from the row. For example, TodayComplained 7 and TodayActioned 3
                            // give TodayNotActioned 4, and TotalComplained 40 and TotalActioned 25
                            // give TotalNotActioned 15.
                            BusComplaintInAPPCountobj.Add(new BusinessLayer.VALRIVEX.BO.BusComplaintInAPPCount
                            {
                                TodayComplained = Convert.ToInt32(row1["TodayComplained"]),
                                TotalComplained = Convert.ToInt32(row1["TotalComplained"]),
                                TodayNotViewed = Convert.ToInt32(row1["TodayNotViewed"]),
                                TotalNotViewed = Convert.ToInt32(row1["TotalNotViewed"]),
                                TodayViewed = Convert.ToInt32(row1["TodayViewed"]),
                                TotalViewed = Convert.ToInt32(row1["TotalViewed"]),
                                TodayActioned = Convert.ToInt32(row1["TodayActioned"]),
                                TotalActioned = Convert.ToInt32(row1["TotalActioned"]),
                                TodayNotActioned = Convert.ToInt32(row1["TodayComplained"]) - Convert.ToInt32(row1["TodayActioned"]),
                                TotalNotActioned = Convert.ToInt32(row1["TotalComplained"]) - Convert.ToInt32(row1["TotalActioned"])

                            });
                        }
                    }
                    // Whether the procedure's code and message are used depends only on the
                    // complaint table having rows. An empty complaint table gives code "0" even
                    // when the counts table has data.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[1].Rows)
                        {
                            BusComplaintInAPPobj.Add(new BusinessLayer.VALRIVEX.BO.BusComplaintInAPP
                            {

                                Id = Convert.ToInt32(row["Id"]),
                                Type = Convert.ToString(row["Type"]),
                                Details = Convert.ToString(row["Details"]),
                                ComplaintBy = Convert.ToString(row["ComplaintBy"]),
                                ComplaintStatus = Convert.ToString(row["ComplaintStatus"]),
                                ViewDate = Convert.ToString(row["ViewDate"]),
                                AppliedDate = Convert.ToString(row["AppliedDate"]),
                                ActionDate = Convert.ToString(row["ActionDate"]),
                                Action_Remarks = Convert.ToString(row["Action_Remarks"]),
                                Complaint_Attachment = Convert.ToString(row["Complaint_Attachment"]),
                            });
                        }
                        // The fresh response replaces the initial one, so responseObject is
                        // attached afterwards and RecordCount stays at its default.
                        objResponse = new BusinessLayer.VALRIVEX.BO.ResponseStaff();
                        objResponse.responseCode = sCode;
                        objResponse.responseMessage = sMessage;

                    }
                    else
                    {
                        // This fixed message and code "0" mark an empty complaint list.
                        objResponse.responseMessage = "Complaint/Suggestion";
                        objResponse.RecordCount = 0;
                        objResponse.responseCode = "0";
                    }
                    // This runs on both branches, so the counts list and the complaint list,
                    // either of which may be empty, are always returned together on one BO Staff.
                    List<BusinessLayer.VALRIVEX.BO.Staff> objLstStaff = new List<BusinessLayer.VALRIVEX.BO.Staff>();
                    objLstStaff.Add(new BusinessLayer.VALRIVEX.BO.Staff { BusComplaintInAPPCountobj = BusComplaintInAPPCountobj, BusComplaintInAPPobj = BusComplaintInAPPobj });



                    // responseObject is set even on the empty-complaint branch, so callers can
                    // read the counters while responseCode is "0".
                    objResponse.responseObject = objLstStaff;

                }
            }
            catch (Exception ex)
            {
                // Unlike the read-only report methods, this catch block keeps any responseObject
                // already attached and only replaces the code and message.
                StackTrace st = new StackTrace();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
        #endregion

        #endregion
        /// <summary>
        /// Public list of ProfileTableList items. None of the methods shown in this class read or
        /// set it.
        /// </summary>
        public List<BusinessLayer.VALRIVEX.BO.ProfileTableList> objProfileTableList { get; set; }
    }
}
