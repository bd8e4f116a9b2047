/*
 * Reads staff data from SQL Server stored procedures and maps it into response objects: mess
 * attendance, staff lists, class-teacher assignments and daily attendance counts. Each public
 * method builds a new CommandExecutor from the connection string kept in the application's
 * "Setting" table. It then fills an SpParameters set with inputs plus the @Rcode and @Rmessage
 * outputs, runs one procedure into a DataSet, reads both outputs and turns the first result table
 * into business objects. The methods need no particular calling order. Every method catches any
 * exception and returns code "0", the exception message and a null responseObject.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Collections;
using System.Configuration;
using dal;
using BusinessLayer.VALRIVEX.BO;
using System.Diagnostics;
using System.Globalization;
using Newtonsoft.Json;
namespace BusinessLayer.VALRIVEX.API
{
    public partial class Staff : Common
    {
        /// <summary>
        /// Returns mess staff attendance for one mess and slot. The rows come back inside the
        /// StaffAttendanceList of a single BO.Staff, so callers read responseObject[0] rather than
        /// a flat list. Action is lowercased before the comparison, so a null Action throws and the
        /// call ends in the catch with code "0".
        /// </summary>
        public ResponseStaff GetStaffAttendanceReportMess(BO.Staff objStaff)
        {
            try
            {
                Hashtable htParameters = new Hashtable();
                // The connection string is looked up in the Hashtable stored under
                // Application["Setting"]. Outside a live web request HttpContext.Current is null,
                // so this line throws and the catch turns that into code "0".
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDataSet = new DataSet();
                // The rows below are read by index from Tables[0], so this mapping name only
                // labels the table.
                string[] strTableMappings = { "StaffMaster" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objStaff.Action, ParameterDirection.Input);
                objSpParameters.Add("@MessId",DbType.Int32, objStaff.MessId, ParameterDirection.Input);
                objSpParameters.Add("@MessSlotId",DbType.Int32,objStaff.MessSlotId,ParameterDirection.Input);
                // Only the "getreport" action, in any letter case, sends a date range. Every other
                // action sends NULL for both dates, so the procedure always receives both
                // parameters.
                if (objStaff.Action.ToLower() == "getreport")
                {
                    // Input must be a two-digit day, a two-digit month and a four-digit year
                    // joined by hyphens. Any other shape, such as a slash-separated date, throws
                    // FormatException and the call returns code "0".
                    DateTime fromDate = DateTime.ParseExact(objStaff.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    DateTime toDate = DateTime.ParseExact(objStaff.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);

                    // The date is sent as text reordered to year-month-day, so the procedure
                    // receives a string and not a date type.
                    objSpParameters.Add("@FromDate", DbType.String, fromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);

                    objSpParameters.Add("@ToDate", DbType.String, toDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    // DBNull.Value, not a C# null, is what marks the parameter as SQL NULL here.
                    objSpParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);

                    objSpParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                         
                objSpParameters.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                // Both output parameters start as 0 and an empty string and are read back after
                // execution. Their values are passed on unchanged as responseCode and
                // responseMessage, so whatever code the procedure sets is the success or failure
                // signal the caller sees.
                objSpParameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Mess.GetMessStaffAttendanceReport", objDataSet, strTableMappings, objSpParameters);

                // Convert.ToString gives an empty string for a null or DBNull output value, never
                // null.
                string strRcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string strRMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<BO.StaffAttendanceRecord> objStaffAttendanceRecord = new List<BO.StaffAttendanceRecord>();

                // With no result table the list stays empty, and the response still carries the
                // procedure's code and message.
                if (objDataSet != null && objDataSet.Tables.Count > 0)
                {
                    foreach (DataRow row in objDataSet.Tables[0].Rows)
                    {

                        // Every integer column is converted with no DBNull check. A NULL in
                        // StaffId, GenderId, DesignationId, MessId, MessSlotId or StaffMessId
                        // therefore throws, and the whole call returns code "0". NULL string
                        // columns become empty strings.
                        objStaffAttendanceRecord.Add(new StaffAttendanceRecord
                        {
                            StaffId = Convert.ToInt32(row["StaffId"]),
                            StaffName = Convert.ToString(row["StaffName"]),
                            GenderId = Convert.ToInt32(row["GenderId"]),
                            Gender = Convert.ToString(row["Gender"]),
                            MobileNo1 = Convert.ToString(row["MobileNo1"]),
                            DesignationId = Convert.ToInt32(row["DesignationId"]),
                            DesignationName = Convert.ToString(row["DesignationName"]),
                            Attendance = Convert.ToString(row["Attendance"]),
                            MessId = Convert.ToInt32(row["MessId"]),
                            MessName = Convert.ToString(row["MessName"]),
                            MessSlotId = Convert.ToInt32(row["MessSlotId"]),
                            MessSlotName = Convert.ToString(row["MessSlotName"]),
                            StaffMessId = Convert.ToInt32(row["StaffMessId"]),
                            UploadDate = Convert.ToString(row["UploadDate"])
                        });

                    }
                }

                List<BO.Staff> objDataTemp = new List<BO.Staff>();
                // The single wrapper object carries only the attendance list; its other fields
                // keep their defaults.
                objDataTemp.Add(new BO.Staff
                {
                    StaffAttendanceList = objStaffAttendanceRecord
                });

                return new ResponseStaff { responseCode = strRcode, responseMessage = strRMessage, responseObject = objDataTemp };

            }
            catch (Exception ee)
            {
                StackTrace t = new StackTrace();
                // The reply carries the raw exception text, and the code "0" is its only failure
                // marker.
                return new ResponseStaff { responseCode = "0", responseMessage = ee.Message, responseObject = null };
            }
        }

        /// <summary>
        /// Lists staff for mess use, returning one BO.Staff per row of the first table as a flat
        /// list in responseObject, with no wrapper object.
        /// </summary>
        public ResponseStaff GetStaffListForMess(BO.Staff objStaff)
        {
            try
            {
                Hashtable htParameters = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDataSet = new DataSet();
                // Three mapping names are passed, but only Tables[0] is read below; any further
                // tables are ignored.
                string[] strTableMappings = { "StaffMaster", "Branch","UserType" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objStaff.Action, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", DbType.Int32, objStaff.StaffId, ParameterDirection.Input);           
                // The IsActive1 value is sent as a string under the name @IsActive.
                objSpParameters.Add("@IsActive", DbType.String,  objStaff.IsActive1, ParameterDirection.Input);
                objSpParameters.Add("@SchoolId", DbType.Int32, objStaff.SchoolId, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                // A null StaffCode is sent as an empty string rather than SQL NULL, so the
                // procedure always receives text for this parameter.
                objSpParameters.Add("@StaffCode",DbType.String, objStaff.StaffCode == null ? "" : objStaff.StaffCode, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Mess.GETStaffListForMess", objDataSet, strTableMappings, objSpParameters);

                string strRcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string strRMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<BO.Staff> objStaffList = new List<BO.Staff>();

                if (objDataSet != null && objDataSet.Tables.Count > 0)
                {
                    foreach (DataRow row in objDataSet.Tables[0].Rows)
                    {

                        // The key column here is StaffMasterId, not StaffId. A NULL mobile number
                        // or gender text becomes "", and a NULL GenderId becomes 0. DesignationId
                        // has no guard and throws on NULL. StaffType becomes "0" when it is NULL
                        // or empty, and a value such as "2" passes through as "2".
                        objStaffList.Add(new BO.Staff
                        {
                            StaffId = Convert.ToInt32(row["StaffMasterId"]),
                            StaffName = Convert.ToString(row["StaffName"]),
                            MobileNo1 = Convert.ToString(row["MobileNo1"] is DBNull ? "" : row["MobileNo1"]),
                            GenderId = Convert.ToInt32(row["GenderId"] is DBNull ? 0 : row["GenderId"]),
                            Gender = Convert.ToString(row["Gender"] is DBNull ? "" : row["Gender"]),
                            DesignationId = Convert.ToInt32(row["DesignationId"]),
                            DesignationName = Convert.ToString(row["DesignationName"]),
                            StaffType = (row["StaffType"] == DBNull.Value || Convert.ToString(row["StaffType"]) == "" ? "0" : Convert.ToString(row["StaffType"]))

                        });

                    }
                }

                return new ResponseStaff { responseCode = strRcode, responseMessage = strRMessage, responseObject = objStaffList };

            }
            catch (Exception ee)
            {
                StackTrace t = new StackTrace();
                return new ResponseStaff { responseCode = "0", responseMessage = ee.Message, responseObject = null };
            }
        }

        /// <summary>
        /// Returns the first result table of the procedure for one branch as a single JSON string
        /// in dtasstring, with RecordCount set to that table's row count. Nothing is mapped column
        /// by column, so callers parse the JSON themselves.
        /// </summary>
        public ResponseProfile GetStaffClassSectionSubjectModuleDetails(BO.Profile objStaff)
        {
            // This stays empty when no table comes back, and dtasstring is then "".
            string strJson = string.Empty;
            try
            {
                Hashtable htParameters = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDataSet = new DataSet();
                string[] strTableMappings = { "PresentMaster" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                objSpParameters.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);

                objSpParameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);

                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GetStaffClassSectionSubjectModuleDetails]", objDataSet, strTableMappings, objSpParameters);

                string strRcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string strRMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<BO.ProfileTableList> objProfileTableList = new List<BO.ProfileTableList>();
                if (objDataSet != null && objDataSet.Tables.Count > 0)
                {
                    // Json.NET writes a DataTable as an array with one object per row, keyed by
                    // column name. The JSON therefore has exactly the columns the procedure
                    // returns.
                    strJson = JsonConvert.SerializeObject(objDataSet.Tables[0]);
                }

                List<BO.Profile> objDataTemp = new List<BO.Profile>();
                objDataTemp.Add(new BO.Profile
                {
                    dtasstring = strJson
                });

                // RecordCount reads Tables[0] directly. If the procedure returned no table, this
                // index throws and the catch replies with code "0" instead of an empty result.
                return new ResponseProfile { RecordCount = objDataSet.Tables[0].Rows.Count,responseCode = strRcode, responseMessage = strRMessage, responseObject = objDataTemp };

            }
            catch (Exception ee)
            {
                StackTrace t = new StackTrace();
                // This error reply leaves RecordCount at its default.
                return new ResponseProfile { responseCode = "0", responseMessage = ee.Message, responseObject = null };
            }
        }
        /// <summary>
        /// Runs SP_GETDelStaffList with the same inputs as GetStaffListForMess and maps a different
        /// column set into a flat BO.Staff list.
        /// </summary>
        public ResponseStaff GetStaffdeleteList1forAppraisalForm2023(BO.Staff objStaff)
        {
            try
            {
                Hashtable htParameters = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDataSet = new DataSet();
                string[] strTableMappings = { "UserType" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objStaff.Action, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", DbType.Int32, objStaff.StaffId, ParameterDirection.Input);
                objSpParameters.Add("@IsActive", DbType.String, objStaff.IsActive1, ParameterDirection.Input);
                objSpParameters.Add("@SchoolId", DbType.Int32, objStaff.SchoolId, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                // As in GetStaffListForMess, a null StaffCode is sent as an empty string.
                objSpParameters.Add("@StaffCode", DbType.String, objStaff.StaffCode == null ? "" : objStaff.StaffCode, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETDelStaffList", objDataSet, strTableMappings, objSpParameters);

                string strRcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string strRMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<BO.Staff> objStaffList = new List<BO.Staff>();

                if (objDataSet != null && objDataSet.Tables.Count > 0)
                {
                    foreach (DataRow row in objDataSet.Tables[0].Rows)
                    {

                        // StaffMasterId must be non-null, or the call fails with code "0".
                        // JoiningDate is kept as text in whatever form Convert.ToString produces
                        // under the current culture, and NULL becomes "". FatherName,
                        // Qualification and StaffType are copied as text without defaults.
                        objStaffList.Add(new BO.Staff
                        {
                            StaffId = Convert.ToInt32(row["StaffMasterId"]),
                            StaffName = Convert.ToString(row["StaffName"]),
                            MobileNo1 = Convert.ToString(row["MobileNo1"] is DBNull ? "" : row["MobileNo1"]),
                            FatherName = Convert.ToString(row["FatherName"]),
                            Qualification = Convert.ToString(row["Qualification"]),
                            JoiningDate = Convert.ToString(row["JoiningDate"] is DBNull ? "" : row["JoiningDate"]),
                            StaffType = Convert.ToString(row["StaffType"])

                        });

                    }
                }

                return new ResponseStaff { responseCode = strRcode, responseMessage = strRMessage, responseObject = objStaffList };

            }
            catch (Exception ee)
            {
                StackTrace t = new StackTrace();
                return new ResponseStaff { responseCode = "0", responseMessage = ee.Message, responseObject = null };
            }
        }
        /// <summary>
        /// Lists class-teacher assignments filtered by branch, class, staff and section. Each row
        /// keeps its ClassTeacherAssignId, which is the value DeleteAssignedClassTeacher sends to
        /// its procedure.
        /// </summary>
        public ResponseStaff GetAssignedClassTeacherList(BO.Staff objStaff)
        {
            try
            {
                Hashtable htParameters = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDataSet = new DataSet();
                string[] strTableMappings = { "StaffMaster" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);                
                objSpParameters.Add("@ClassId", DbType.Int32,  objStaff.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", DbType.Int32, objStaff.StaffId, ParameterDirection.Input);
                objSpParameters.Add("@SectionId",DbType.Int32, objStaff.SectionId, ParameterDirection.Input);
                
                objSpParameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "examptc.GetAssignedClassTecherList", objDataSet, strTableMappings, objSpParameters);

                string strRcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string strRMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<BO.Staff> objStaffList = new List<BO.Staff>();

                // Rows are mapped only when exactly one table comes back. Two or more tables leave
                // the list empty, while the code and message are still returned.
                if (objDataSet != null && objDataSet.Tables.Count == 1)
                {
                    foreach (DataRow row in objDataSet.Tables[0].Rows)
                    {

                        // All six integer columns are converted with no DBNull check, so a NULL in
                        // any of them makes the whole call return code "0".
                        objStaffList.Add(new BO.Staff
                        {
                            StaffId = Convert.ToInt32(row["StaffId"]),
                            StaffName = Convert.ToString(row["StaffName"]),
                            ClassName = Convert.ToString(row["ClassName"]),
                            SectionName = Convert.ToString(row["SectionName"]),                           
                            ClassId = Convert.ToInt32(row["ClassId"]),                          
                            SectionId = Convert.ToInt32(row["SectionId"]),
                            BranchId = Convert.ToInt32(row["BranchId"]),                          
                            ClassTeacherAssignId = Convert.ToInt32(row["ClassTeacherAssignId"])

                        });

                    }
                }

                return new ResponseStaff { responseCode = strRcode, responseMessage = strRMessage, responseObject = objStaffList };

            }
            catch (Exception ee)
            {
                StackTrace t = new StackTrace();
                return new ResponseStaff { responseCode = "0", responseMessage = ee.Message, responseObject = null };
            }
        }
        /// <summary>
        /// Not filled in this file; DeleteAssignedClassTeacher makes an empty list of its own.
        /// </summary>
        public List<BO.Teacherassignment> Teacherassignmentobj { get; set; }
        /// <summary>
        /// Sends one ClassTeacherAssignId to AddDeleteAssignTeacher. The caller learns the outcome
        /// only from the returned code and message.
        /// </summary>
        public ResponseStaff DeleteAssignedClassTeacher(BO.Teacherassignment objStaff)
        {
            try
            {
                Hashtable htParameters = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDataSet = new DataSet();
                string[] strTableMappings = { "StaffMaster" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // The id is sent as a string parameter.
                objSpParameters.Add("@ClassTeacherAssignId", DbType.String, objStaff.ClassTeacherAssignId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                // Any rows the procedure returns into objDataSet are never read; only @Rcode and
                // @Rmessage matter after this call.
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "AddDeleteAssignTeacher", objDataSet, strTableMappings, objSpParameters);

                string strRcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string strRMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<BO.Teacherassignment> Teacherassignmentobj = new List<BO.Teacherassignment>();

               
                // responseObject is the instance\'s objStaffList, which no call fills; this
                // method does not assign it.
                return new ResponseStaff { responseCode = strRcode, responseMessage = strRMessage, responseObject = objStaffList };

            }
            catch (Exception ee)
            {
                StackTrace t = new StackTrace();
                return new ResponseStaff { responseCode = "0", responseMessage = ee.Message, responseObject = null };
            }
        }

        /// <summary>
        /// Returns per-staff attendance counts for a school and branch on one day. Like
        /// GetStaffAttendanceReportMess, the rows are wrapped in the StaffAttendanceList of a
        /// single BO.Staff.
        /// </summary>
        public ResponseStaff GetStaffAttendanceListByDate(BO.Staff objStaff)
        {
            try
            {
                Hashtable htParameters = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDataSet = new DataSet();
                string[] strTableMappings = { "StaffMaster" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@SchoolId", DbType.Int32, objStaff.SchoolId, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);               
                
                // A null or empty Date sends SQL NULL and leaves the choice of day to the
                // procedure. A non-empty value must match the format below.
                if(!string.IsNullOrEmpty(objStaff.Date))
                {
                    // As in the mess report, a dd-MM-yyyy value is parsed exactly and sent as
                    // yyyy-MM-dd text. A malformed date throws and returns code "0".
                    DateTime attenDate = DateTime.ParseExact(objStaff.Date, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    objSpParameters.Add("@Date",DbType.String, attenDate.ToString("yyyy-MM-dd"),ParameterDirection.Input);
                }else
                {
                    objSpParameters.Add("@Date",DbType.String,DBNull.Value,ParameterDirection.Input);
                }
                objSpParameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "dbo.SP_GetStaffAttendanceListForPastAttendance", objDataSet, strTableMappings, objSpParameters);

                string strRcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string strRMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<BO.StaffAttendanceRecord> objStaffAttendanceRecord = new List<BO.StaffAttendanceRecord>();

                if (objDataSet != null && objDataSet.Tables.Count > 0)
                {
                    foreach (DataRow row in objDataSet.Tables[0].Rows)
                    {

                        // Each status column from Present through ShortLeave is read as an integer
                        // with no DBNull check, so the procedure must return a number for every
                        // one of them. Only ImagePath and MobileNo2 are guarded, turning NULL into
                        // "". LeaveResion is copied as text.
                        objStaffAttendanceRecord.Add(new StaffAttendanceRecord
                        {
                            StaffId = Convert.ToInt32(row["StaffId"]),
                            StaffName = Convert.ToString(row["StaffName"]),
                            ImagePath = Convert.ToString(row["ImagePath"] is DBNull ? "" : row["ImagePath"]),
                            MobileNo1 = Convert.ToString(row["MobileNo1"]),
                            MobileNo2 = Convert.ToString(row["MobileNo2"] is DBNull ? "" : row["MobileNo2"]),
                            DesignationId = Convert.ToInt32(row["DesignationId"]),
                            DesignationName = Convert.ToString(row["DesignationName"]),
                            Present = Convert.ToInt32(row["Present"]),
                            Absent = Convert.ToInt32(row["Absent"]),
                            Holiday = Convert.ToInt32(row["Holiday"]),
                            Leave = Convert.ToInt32(row["Leave"]),
                            LeaveResion = Convert.ToString(row["LeaveResion"]),
                            GameLeave = Convert.ToInt32(row["GameLeave"]),
                            SummerVacation = Convert.ToInt32(row["SummerVacation"]),
                            Pending = Convert.ToInt32(row["Pending"]),
                            ThreeFourth = Convert.ToInt32(row["ThreeFourth"]),
                            OneFourth = Convert.ToInt32(row["OneFourth"]),
                            HalfDay = Convert.ToInt32(row["HalfDay"]),
                            OnDuty = Convert.ToInt32(row["OnDuty"]),
                            ShortLeave = Convert.ToInt32(row["ShortLeave"]),
                        });

                    }
                }

                List<BO.Staff> objDataTemp = new List<BO.Staff>();
                objDataTemp.Add(new BO.Staff
                {
                    StaffAttendanceList = objStaffAttendanceRecord
                });

                // The code and message are the procedure's own, and the wrapper holds the list
                // even when it is empty.
                return new ResponseStaff { responseCode = strRcode, responseMessage = strRMessage, responseObject = objDataTemp };

            }
            catch (Exception ee)
            {
                StackTrace t = new StackTrace();
                return new ResponseStaff { responseCode = "0", responseMessage = ee.Message, responseObject = null };
            }
        }
    }
}
