/*
 * Saves and reads staff attendance for past dates, and saves and reads the classes, sections and
 * subjects assigned to staff. Each method builds SQL Server stored-procedure parameters with
 * SpParameters and runs them through a new CommandExecutor built from the connection string in the
 * application's "Setting" table. Request lists are copied into untyped DataTables and sent as
 * structured (table-valued) parameters. Dates arrive as day-month-year text and are sent as
 * year-month-day text. After each call the @Rcode and @Rmessage output values are copied into a
 * ResponseStaff, and every method turns any exception into code "0" carrying the exception
 * message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Web;
using BusinessLayer.CommonClass;
using BusinessLayer.VALRIVEX.BO;
using BusinessLayer.SuperAdmin.BO;
using dal;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using BusinessLayer.SuperAdmin.API;
using Newtonsoft.Json;
using System.Web.UI.WebControls;

namespace BusinessLayer.VALRIVEX.API
{
    public partial class Staff : Common
    {
        public ResponseStaff SaveUpdateStaffAttendanceByDate(BO.Staff objStaff)
        {

            // Created before the try so that the empty-result branch and the catch block can fill
            // it, which means the method always returns a non-null response.
            ResponseStaff ResponseStaff = new ResponseStaff();
            try
            {
                // Table-valued parameter columns are matched to the SQL table type by position,
                // not by name. These fourteen columns must therefore stay in the type's order, and
                // the Rows.Add call below must list its values in the same order. The columns have
                // no declared type, so each value is stored as a string and SQL Server converts
                // it.
                DataTable AttenddanceTable = new DataTable();
                AttenddanceTable.Columns.Add("StaffId");
                AttenddanceTable.Columns.Add("Present");
                AttenddanceTable.Columns.Add("Absent");
                AttenddanceTable.Columns.Add("Holiday");
                AttenddanceTable.Columns.Add("GameLeave");
                AttenddanceTable.Columns.Add("SummerVacation");
                AttenddanceTable.Columns.Add("Pending");
                AttenddanceTable.Columns.Add("Leave");
                AttenddanceTable.Columns.Add("LeaveResion");
                AttenddanceTable.Columns.Add("ThreeFourth");
                AttenddanceTable.Columns.Add("OneFourth");
                AttenddanceTable.Columns.Add("HalfDay");
                AttenddanceTable.Columns.Add("OnDuty");
                AttenddanceTable.Columns.Add("ShortLeave");
                // An empty StaffAttendanceList still sends the structured parameter, just with no
                // rows. A null list throws here and ends in the catch with code "0".
                foreach (StaffAttendanceRecord item in objStaff.StaffAttendanceList)
                {
                    AttenddanceTable.Rows.Add(item.StaffId, item.Present, item.Absent, item.Holiday, item.GameLeave, item.SummerVacation, item.Pending, item.Leave,
                        item.LeaveResion, item.ThreeFourth, item.OneFourth, item.HalfDay, item.OnDuty, item.ShortLeave);
                }
                Hashtable param = new Hashtable();
                // The connection string comes from HttpContext application state, so this only
                // works inside an HTTP request. Outside one, HttpContext.Current is null and the
                // exception is caught below.
                CommandExecutor SQLDBUtil = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                DataSet ds = new DataSet();
                // Name given to the first loaded result set; the mapping below reads it by index 0
                // rather than by this name.
                string[] TableNames = { "Staff Master" };

                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);

                spParams.Add("@Action", DbType.String, objStaff.Action, ParameterDirection.Input);
                // The Action comparison is exact and case-sensitive, so "Save" or "GET" matches no
                // branch.
                if (objStaff.Action == "save")
                {
                    spParams.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                    spParams.Add("@CreatedBy", DbType.Int32, objStaff.CreatedBy, ParameterDirection.Input);
                    // In save mode both range bounds are sent as DBNull.
                    spParams.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    spParams.AddSQL("@tpStaffMarkAttendanceHistory", SqlDbType.Structured, AttenddanceTable, ParameterDirection.Input);

                }
                else if (objStaff.Action == "get")
                {
                    spParams.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                    spParams.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    spParams.AddSQL("@tpStaffMarkAttendanceHistory", SqlDbType.Structured, AttenddanceTable, ParameterDirection.Input);

                }
                else if (objStaff.Action == "date")
                {
                    spParams.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                    spParams.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                    // ParseExact accepts only a two-digit day, a two-digit month and a four-digit
                    // year separated by hyphens. A null or differently shaped string throws, and
                    // the caught message becomes responseMessage. Re-emitting the date as
                    // yyyy-MM-dd gives SQL Server a string whose meaning does not depend on the
                    // session language.
                    DateTime FromDate = DateTime.ParseExact(objStaff.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    DateTime ToDate = DateTime.ParseExact(objStaff.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    spParams.Add("@FromDate", DbType.String, FromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    spParams.Add("@ToDate", DbType.String, ToDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    spParams.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    spParams.AddSQL("@tpStaffMarkAttendanceHistory", SqlDbType.Structured, AttenddanceTable, ParameterDirection.Input);
                }

                // @Date is optional in every mode: null or empty text sends DBNull, and otherwise
                // it gets the same day-month-year to year-month-day conversion as the range.
                if (!string.IsNullOrEmpty(objStaff.Date))
                {
                    DateTime Date = DateTime.ParseExact(objStaff.Date, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    spParams.Add("@Date", DbType.String, Date.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    spParams.Add("@Date", DbType.String, DBNull.Value, ParameterDirection.Input);
                }


                // Both output values are read back after the call. @Rcode is declared Int16 and
                // converted to text, so responseCode carries its decimal digits.
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDataSet loads the procedure's result sets into ds. The output parameters
                // are only read after it returns.
                SQLDBUtil.ExecuteDataSet(CommandType.StoredProcedure, "[examptc].[SP_AddStaffAttendanceForPastAttendance]", ds, TableNames, spParams);

                string rCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                // A fresh list is made on each call, so a result from an earlier call does not
                // carry over.
                List<StaffAttendanceRecord> objStaffAttendanceRecord = new List<StaffAttendanceRecord>();
                if (ds != null)
                {
                    // Index 0 assumes the procedure returned at least one result set. If it
                    // returned none, this line throws and the catch reports the message; a result
                    // set with no rows goes to the else branch instead.
                    if (ds.Tables[0].Rows.Count > 0)
                    {

                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Columns are read by name, so renaming one in the procedure breaks
                            // this mapping. ImagePath and MobileNo2 turn DBNull into "". The
                            // integer columns go through Convert.ToInt32, which throws on DBNull,
                            // so they must never be null. Text columns such as StaffName go
                            // through Convert.ToString, which gives "" for DBNull.
                            objStaffAttendanceRecord.Add(new BO.StaffAttendanceRecord()
                            {
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                ImagePath = Convert.ToString(((dr["ImagePath"] is DBNull) ? "" : dr["ImagePath"])),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(((dr["MobileNo2"] is DBNull) ? "" : dr["MobileNo2"])),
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
                                ShortLeave = Convert.ToInt32(dr["ShortLeave"])

                            });
                        }

                        // responseObject gets a one-element list whose single Staff holds every
                        // mapped record in StaffAttendanceList.
                        List<BO.Staff> objstaff = new List<BO.Staff>();
                        objstaff.Add(new BO.Staff()
                        {
                            StaffAttendanceList = objStaffAttendanceRecord

                        });

                        // Replaces the object made at the top. The code and message are whatever
                        // the procedure set in its output parameters.
                        ResponseStaff = new ResponseStaff();
                        ResponseStaff.responseCode = rCode;
                        ResponseStaff.responseMessage = rMessage;
                        ResponseStaff.responseObject = objstaff;
                    }
                    else
                    {
                        // When there are no rows, the procedure's own code and message are
                        // dropped. The response gets this fixed text, code "0" and RecordCount 0,
                        // and responseObject is left unset. A save call whose procedure returns an
                        // empty first table also ends here.
                        ResponseStaff.responseMessage = "Staff record not exist in database";
                        ResponseStaff.RecordCount = 0;
                        ResponseStaff.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                // Reached on any failure, such as a bad date format, a missing or null column, a
                // null list or a database error. responseObject is not set on this path.
                ResponseStaff.responseCode = "0";
                ResponseStaff.responseMessage = ex.Message;
            }
            return ResponseStaff;
        }
        public ResponseStaff InsertUpdateStaffNew(BO.Staff objStaff)
        {
            ResponseStaff _ResponseStaff = null;
            try
            {
                Hashtable param = new Hashtable();
                CommandExecutor SQLDBUtil = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                DataSet ds = new DataSet();
                string[] TableNames = { "StaffMaster" };
                // A single-column table of branch ids taken from BranchMasterList. A null list
                // throws and ends in the catch.
                DataTable Tabletype = new DataTable();
                Tabletype.Columns.Add("BranchId");

                foreach (BusinessLayer.SuperAdmin.BO.BranchMaster item in objStaff.BranchMasterList)
                {
                    Tabletype.Rows.Add(item.BranchId);
                }
                // Four positional columns for the access table type; the Rows.Add call must keep
                // the order BrId, AppAccessType, StaffCode, SchoolCode.
                DataTable Tabletype2 = new DataTable();
                Tabletype2.Columns.Add("BrId");
                Tabletype2.Columns.Add("AppAccessType");
                Tabletype2.Columns.Add("StaffCode");
                Tabletype2.Columns.Add("SchoolCode");

                // LoginTypeList must be non-null for Count to work; an empty list sends an empty
                // access table.
                if (objStaff.LoginTypeList.Count != 0)
                {
                    foreach (LoginType item in objStaff.LoginTypeList)
                    {
                        Tabletype2.Rows.Add(item.BrId, item.AppAccessType, item.StaffCode, item.SchoolCode);
                    }
                }

                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);

                spParams.AddSQL("@BranchList", SqlDbType.Structured, Tabletype, ParameterDirection.Input);
                spParams.AddSQL("@AppAccessList", SqlDbType.Structured, Tabletype2, ParameterDirection.Input);


                // InputOutput: the id passed in reaches the procedure, and whatever value the
                // procedure leaves in it is returned as the result's StaffId.
                spParams.Add("@StaffId", DbType.Int32, objStaff.StaffId, ParameterDirection.InputOutput);
                spParams.Add("@StaffName", DbType.String, objStaff.StaffName, ParameterDirection.Input);
                spParams.Add("@StaffCode", DbType.String, objStaff.StaffCode, ParameterDirection.Input);
                spParams.Add("@GenderId", DbType.Int32, objStaff.GenderId, ParameterDirection.Input);
                spParams.Add("@CityId", DbType.Int32, objStaff.CityId, ParameterDirection.Input);
                spParams.Add("@MobileNo1", DbType.String, objStaff.MobileNo1, ParameterDirection.Input);
                spParams.Add("@MobileNo2", DbType.String, objStaff.MobileNo2, ParameterDirection.Input);

                spParams.Add("@AddressLine1", DbType.String, objStaff.AddressLine1, ParameterDirection.Input);
                spParams.Add("@AddressLine2", DbType.String, objStaff.AddressLine2, ParameterDirection.Input);
                spParams.Add("@ProfilePic", DbType.String, objStaff.ProfilePic, ParameterDirection.Input);
                spParams.Add("@AadharNo", DbType.String, objStaff.AadharNo, ParameterDirection.Input);
                spParams.Add("@PanNo", DbType.String, objStaff.PanNo, ParameterDirection.Input);


                // The object's AadharNoId, PanNoId and OtherDocumentId feed @AadharId, @PanId and
                // @OtherId, so the names differ on the two sides.
                spParams.Add("@AadharId", DbType.String, objStaff.AadharNoId, ParameterDirection.Input);
                spParams.Add("@PanId", DbType.String, objStaff.PanNoId, ParameterDirection.Input);
                spParams.Add("@OtherId", DbType.String, objStaff.OtherDocumentId, ParameterDirection.Input);
                spParams.Add("@AadharPath", DbType.String, objStaff.AadharPath, ParameterDirection.Input);
                spParams.Add("@PanPath", DbType.String, objStaff.PanPath, ParameterDirection.Input);
                spParams.Add("@OtherDocPath", DbType.String, objStaff.OtherDocPath, ParameterDirection.Input);
                spParams.Add("@OtherDocumentName", DbType.String, objStaff.OtherDocumentName, ParameterDirection.Input);
                // All four optional dates are handled alike: null or empty sends DBNull, and
                // otherwise dd-MM-yyyy text is sent as yyyy-MM-dd. A bad format in any of them
                // throws before the database is called, so nothing is saved.
                if (!string.IsNullOrEmpty(objStaff.ConfirmationDate))
                {
                    DateTime ConfirmationDate = DateTime.ParseExact(objStaff.ConfirmationDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    spParams.Add("@ConfirmationDate", DbType.String, ConfirmationDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    spParams.Add("@ConfirmationDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                if (!string.IsNullOrEmpty(objStaff.JoiningDate))
                {
                    DateTime JoiningDate = DateTime.ParseExact(objStaff.JoiningDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    spParams.Add("@JoiningDate", DbType.String, JoiningDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    spParams.Add("@JoiningDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                if (!string.IsNullOrEmpty(objStaff.DOB))
                {
                    DateTime DOB = DateTime.ParseExact(objStaff.DOB, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    spParams.Add("@DOB", DbType.String, DOB.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    spParams.Add("@DOB", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                if (!string.IsNullOrEmpty(objStaff.RelieveDate))
                {
                    DateTime RelieveDate = DateTime.ParseExact(objStaff.RelieveDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    spParams.Add("@RelieveDate", DbType.String, RelieveDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    spParams.Add("@RelieveDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                spParams.Add("@BankDetail", DbType.String, objStaff.BankDetail, ParameterDirection.Input);
                spParams.Add("@EmergencyMobileNo", DbType.String, objStaff.EmergencyMobileNo, ParameterDirection.Input);
                spParams.Add("@StaffCategoryId", DbType.Int32, objStaff.StaffCategoryId, ParameterDirection.Input);
                spParams.Add("@DesignationId", DbType.Int32, objStaff.DesignationId, ParameterDirection.Input);
                spParams.Add("@StaffType", DbType.String, objStaff.StaffType, ParameterDirection.Input);
                spParams.Add("@InsertedUserID", DbType.Int32, objStaff.InsertedUserID, ParameterDirection.Input);
                spParams.Add("@FatherName", DbType.String, objStaff.FatherName, ParameterDirection.Input);
                spParams.Add("@MotherName", DbType.String, objStaff.MotherName, ParameterDirection.Input);
                spParams.Add("@HusbandName", DbType.String, objStaff.HusbandName, ParameterDirection.Input);
                spParams.Add("@FamilyId", DbType.String, objStaff.FamilyId, ParameterDirection.Input);
                spParams.Add("@Qualification", DbType.String, objStaff.Qualification, ParameterDirection.Input);
                spParams.Add("@EmailId", DbType.String, objStaff.EmailId, ParameterDirection.Input);
                spParams.Add("@OtherDetails", DbType.String, objStaff.OtherDetails, ParameterDirection.Input);
                spParams.Add("@BloodGroup", DbType.String, objStaff.BloodGroup, ParameterDirection.Input);
                spParams.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDBQuery runs the procedure without loading any result set; only the
                // output parameters carry results back.
                SQLDBUtil.ExecuteDBQuery(CommandType.StoredProcedure, "[examptc].[InsertUpdateStaffNew]", spParams);

                string rCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));
                // The returned id is converted with Convert.ToInt32 below. If the procedure leaves
                // a non-numeric value, that conversion throws. The catch then replaces the
                // procedure's code and message, even though the procedure has already run.
                string _StaffId = Convert.ToString(spParams.GetOutputParamValue("@StaffId"));
                List<BO.Staff> objStaffList = new List<BO.Staff>();
                objStaffList.Add(new BO.Staff()
                {
                    StaffId = Convert.ToInt32(_StaffId)
                });
                _ResponseStaff = new ResponseStaff();
                _ResponseStaff.responseCode = rCode;
                _ResponseStaff.responseMessage = rMessage;
                _ResponseStaff.responseObject = objStaffList;
            }
            catch (Exception ex)
            {
                // Failure path: code "0", the exception text, and a null responseObject.
                _ResponseStaff = null;
                _ResponseStaff = new ResponseStaff();
                _ResponseStaff.responseCode = "0";
                _ResponseStaff.responseMessage = ex.Message;
                _ResponseStaff.responseObject = null;
                return _ResponseStaff;
            }
            return _ResponseStaff;
        }

        /// <summary>
        /// Sends a staff member's class, subject and section rows, together with action, branch,
        /// staff id and a class-id list string, to one procedure. Its first result set comes back
        /// as JSON text in ClassIDListArray.
        /// </summary>
        public ResponseStaff AssignClassSectionSubjectToStaff(BO.Staff objStaff)
        {
            ResponseStaff _ResponseStaff = null;
            try
            {
                string dtasstring = string.Empty;
                Hashtable param = new Hashtable();
                CommandExecutor SQLDBUtil = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                DataSet ds = new DataSet();
                string[] TableNames = { "StaffClassSubjectAssignment" };


                // Three positional columns. SubjectArray and SectionIdList are copied as each item
                // holds them, and this code does not split them.
                DataTable ClassSecSubArray = new DataTable();
                ClassSecSubArray.Columns.Add("ClassId");
                ClassSecSubArray.Columns.Add("SubjectArray");
                ClassSecSubArray.Columns.Add("SectionIdList");
                foreach (BO.ClassSecSubArray item in objStaff.ClassSecSubArray)
                {
                    ClassSecSubArray.Rows.Add(item.ClassId, item.SubjectArray,item.SectionIdList);
                }




                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                spParams.Add("@Action", DbType.String, objStaff.Action, ParameterDirection.Input);
                spParams.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                // The class-id list travels as one plain string, separate from the structured
                // table.
                spParams.Add("@ClassIDListArray", DbType.String, objStaff.ClassIDListArray,ParameterDirection.Input);
                spParams.Add("@StaffId", DbType.Int32, objStaff.StaffId, ParameterDirection.Input);
                spParams.AddSQL("@StaffSubjectClassList", SqlDbType.Structured, ClassSecSubArray, ParameterDirection.Input);
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // This call and the two in the methods below name their procedures without a
                // schema, unlike the two methods above, which use [examptc].
                SQLDBUtil.ExecuteDataSet(CommandType.StoredProcedure, "AssignClassSectionSubjectToStaff-5-June-2024", ds, TableNames, spParams);

                string rCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                List<BO.Staff> objsect = new List<BO.Staff>();
                // Newtonsoft serializes a DataTable as a JSON array with one object per row, keyed
                // by column name; an empty table gives "[]". The text is stored in
                // ClassIDListArray, the same field that carried the input list. Index 0 throws
                // into the catch if the procedure returned no result set.
                dtasstring = JsonConvert.SerializeObject(ds.Tables[0]);
                objsect.Add(new BO.Staff()
                {
                    ClassIDListArray = dtasstring
                });
                // The code and message come straight from the procedure's output parameters.
                _ResponseStaff = new ResponseStaff();
                _ResponseStaff.responseCode = rCode;
                _ResponseStaff.responseMessage = rMessage;
                _ResponseStaff.responseObject = objsect;
                return _ResponseStaff;
            }
            catch (Exception ex)
            {
                _ResponseStaff = null;
                _ResponseStaff = new ResponseStaff();
                _ResponseStaff.responseCode = "0";
                _ResponseStaff.responseMessage = ex.Message;
                _ResponseStaff.responseObject = null;
                return _ResponseStaff;
            }
        }
        /// <summary>
        /// Reads a staff member's assignments by StaffId as two result sets and returns each one as
        /// JSON text.
        /// </summary>
        public ResponseStaff GetAssignClassSectionSubjectToStaff(BO.Staff objStaff)
        {
            ResponseStaff _ResponseStaff = null;
            try
            {
                string dtasstring = string.Empty;
                string dtasstring2 = string.Empty;
                Hashtable param = new Hashtable();
                CommandExecutor SQLDBUtil = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                DataSet ds = new DataSet();
                // The two names label result sets 0 and 1, which are then read by index.
                string[] TableNames = { "StaffCLassSubjectList", "StaffCLassSectionList" };
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);

                spParams.Add("@StaffId", DbType.Int32, objStaff.StaffId, ParameterDirection.Input);
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                SQLDBUtil.ExecuteDataSet(CommandType.StoredProcedure, "getClassSectionSubjectToStaff", ds, TableNames, spParams);

                string rCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                if (ds != null)
                {
                    // Each table is serialized only when it has rows, so an empty result leaves
                    // its string as "" rather than "[]". Reading Tables[1] needs a second result
                    // set; without one, the exception goes to the catch.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        dtasstring = JsonConvert.SerializeObject(ds.Tables[0]);

                    }
                    if (ds.Tables[1].Rows.Count > 0)
                    {

                        dtasstring2 = JsonConvert.SerializeObject(ds.Tables[1]);
                    }
                    // The first result set's JSON goes into dtasstring and the second's into
                    // dtasstring2, both on a single Staff in a one-element list.
                    List<BO.Staff> objsect = new List<BO.Staff>();
                    objsect.Add(new BO.Staff()
                    {
                        dtasstring = dtasstring,
                        dtasstring2 = dtasstring2
                    });

                    _ResponseStaff = new ResponseStaff();
                    _ResponseStaff.responseCode = rCode;
                    _ResponseStaff.responseMessage = rMessage;
                    _ResponseStaff.responseObject = objsect;
                    return _ResponseStaff;

                }
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                _ResponseStaff = null;
                _ResponseStaff = new ResponseStaff();
                _ResponseStaff.responseCode = "0";
                _ResponseStaff.responseMessage = ex.Message;
                _ResponseStaff.responseObject = null;
                return _ResponseStaff;
            }
            return _ResponseStaff;
        }
        /// <summary>
        /// Reads the assignment detail for one branch, staff member, class and school. The first
        /// result set comes back as JSON in dtasstring, or "" when it has no rows.
        /// </summary>
        public ResponseStaff GetAssignDetailClassSectionSubjectToStaff(BO.Staff objStaff)
        {
            ResponseStaff _ResponseStaff = null;
            try
            {
                string dtasstring = string.Empty;
                Hashtable param = new Hashtable();
                CommandExecutor SQLDBUtil = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                DataSet ds = new DataSet();
                string[] TableNames = { "StaffCLassSectionSubjectDetailList" };
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);

                spParams.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                spParams.Add("@StaffId", DbType.Int32, objStaff.StaffId, ParameterDirection.Input);
                spParams.Add("@ClassId", DbType.Int32, objStaff.ClassId, ParameterDirection.Input);
                spParams.Add("@SchoolId", DbType.Int32, objStaff.SchoolId, ParameterDirection.Input);
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                SQLDBUtil.ExecuteDataSet(CommandType.StoredProcedure, "GetAssignDetailClassSectionSubjectToStaff", ds, TableNames, spParams);

                string rCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                if (ds != null)
                {
                    // Index 0 needs at least one result set; a missing one throws into the catch,
                    // and an empty one leaves dtasstring as "".
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        dtasstring = JsonConvert.SerializeObject(ds.Tables[0]);


                    }
                    List<BO.Staff> objsect = new List<BO.Staff>();
                    objsect.Add(new BO.Staff()
                    {
                        dtasstring = dtasstring
                    });

                    _ResponseStaff = new ResponseStaff();
                    _ResponseStaff.responseCode = rCode;
                    _ResponseStaff.responseMessage = rMessage;
                    _ResponseStaff.responseObject = objsect;
                    return _ResponseStaff;

                }
            }
            catch (Exception ex)
            {
                // Failure path: code "0", the exception text, and a null responseObject.
                StackTrace trace = new StackTrace();
                _ResponseStaff = null;
                _ResponseStaff = new ResponseStaff();
                _ResponseStaff.responseCode = "0";
                _ResponseStaff.responseMessage = ex.Message;
                _ResponseStaff.responseObject = null;
                return _ResponseStaff;
            }
            return _ResponseStaff;
        }
    }
}
