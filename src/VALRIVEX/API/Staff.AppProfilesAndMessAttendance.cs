/*
 * Runs stored procedures for two areas of the Staff API: the app profile table and staff
 * attendance in a mess. Each method reads the connection string from the application-wide
 * "Setting" hashtable, builds a named parameter set, runs a procedure into a fresh DataSet, reads
 * the @Rcode and @Rmessage outputs, and maps the first result table row by row into business
 * objects. The mapped list is wrapped in a one-element list of a container object, so callers get
 * a single wrapper whose inner list holds the rows. No state is shared between calls, and a thrown
 * exception becomes a response with code "0" and the exception message.
 */
using BusinessLayer.VALRIVEX.BO;
using dal;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Web;
using System.Configuration;
using Newtonsoft.Json;
using System.Collections;
using BusinessLayer.CommonClass;
using System.Net.Mail;

namespace BusinessLayer.VALRIVEX.API
{
    public partial class Staff : Common
    {
        /// <summary>
        /// Picks one profile operation from objStaff.Action and sends it to a single stored
        /// procedure: create, update, list, fetch by type, deactivate, mark as default or fetch the
        /// default. The Action value is lower-cased before matching against new, update, getall,
        /// get, deactive, bydefault and getdefault. Each matching branch sends the same named
        /// parameters and fills only the ones that action needs, sending DBNull for the rest.
        /// Whatever rows the procedure selects are returned.
        /// </summary>
        public ResponseProfile AddUpdateGetProfileTable2(Profile objStaff)
        {
            try
            {
                // The connection string comes from the Application["Setting"] hashtable of the
                // current HTTP request, so this works only inside a request. Outside one,
                // HttpContext.Current is null, and the exception that follows lands in the catch
                // block.
                CommandExecutor cmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                // This table name is not used below; results are read by index through Tables[0].
                string[] tableNames = { "PresentMaster" };
                SpParameters spParms = new SpParameters(RdbmsType.SqlServer);
                // Action goes to the procedure with the caller's casing, while the branches below
                // compare a lower-cased copy; "New" selects the new branch here but reaches the
                // procedure as "New". A null Action throws at the first ToLower call, and the
                // method returns code "0" with that exception's message.
                spParms.Add("@Action", DbType.String, objStaff.Action, ParameterDirection.Input);
                if (objStaff.Action.ToLower() == "new")
                {
                    spParms.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                    spParms.Add("@AppAccessId", DbType.Int32, objStaff.AppAccessId, ParameterDirection.Input);
                    spParms.Add("@Name", DbType.String, objStaff.Name, ParameterDirection.Input);
                    spParms.Add("@Designation", DbType.String, objStaff.Designation, ParameterDirection.Input);
                    spParms.Add("@Institution", DbType.String, objStaff.Institution, ParameterDirection.Input);
                    spParms.Add("@PhotoPath", DbType.String, objStaff.PhotoPath, ParameterDirection.Input);
                    spParms.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    // A new profile has no id yet, so ProfileId and ByDefault go as DBNull.
                    // ProfileType is taken from the caller in this branch and in the get, deactive
                    // and bydefault branches.
                    spParms.Add("@ProfileId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@ByDefault", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@ProfileType", DbType.String, objStaff.ProfileType, ParameterDirection.Input);
                    spParms.Add("@Logo", DbType.String, objStaff.Logo, ParameterDirection.Input);
                    spParms.Add("@Email", DbType.String, objStaff.Email, ParameterDirection.Input);
                    spParms.Add("@Mobile", DbType.String, objStaff.Mobile, ParameterDirection.Input);
                    spParms.Add("@Website", DbType.String, objStaff.Website, ParameterDirection.Input);
                    spParms.Add("@Address", DbType.String, objStaff.Address, ParameterDirection.Input);
                    spParms.Add("@Detail1", DbType.String, objStaff.Detail1, ParameterDirection.Input);
                    spParms.Add("@Detail2", DbType.String, objStaff.Detail2, ParameterDirection.Input);
                }

                else if (objStaff.Action.ToLower() == "update")
                {
                    spParms.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                    spParms.Add("@AppAccessId", DbType.Int32, objStaff.AppAccessId, ParameterDirection.Input);
                    spParms.Add("@Name", DbType.String, objStaff.Name, ParameterDirection.Input);
                    spParms.Add("@Designation", DbType.String, objStaff.Designation, ParameterDirection.Input);
                    spParms.Add("@Institution", DbType.String, objStaff.Institution, ParameterDirection.Input);
                    spParms.Add("@PhotoPath", DbType.String, objStaff.PhotoPath, ParameterDirection.Input);
                    spParms.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    // Update identifies the row by ProfileId and sends ProfileType as DBNull, so
                    // the profile's type is not passed on update. Both new and update send the
                    // client IP from CommonMethods.GetIPAddress.
                    spParms.Add("@ProfileId", DbType.Int32, objStaff.ProfileId, ParameterDirection.Input);
                    spParms.Add("@ByDefault", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@ProfileType", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@Logo", DbType.String, objStaff.Logo, ParameterDirection.Input);
                    spParms.Add("@Email", DbType.String, objStaff.Email, ParameterDirection.Input);
                    spParms.Add("@Mobile", DbType.String, objStaff.Mobile, ParameterDirection.Input);
                    spParms.Add("@Website", DbType.String, objStaff.Website, ParameterDirection.Input);
                    spParms.Add("@Address", DbType.String, objStaff.Address, ParameterDirection.Input);
                    spParms.Add("@Detail1", DbType.String, objStaff.Detail1, ParameterDirection.Input);
                    spParms.Add("@Detail2", DbType.String, objStaff.Detail2, ParameterDirection.Input);
                }

                else if (objStaff.Action.ToLower() == "getall")
                {
                    // Listing filters only by BranchId and AppAccessId; every content field and
                    // ProfileId go as DBNull.
                    spParms.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                    spParms.Add("@AppAccessId", DbType.Int32, objStaff.AppAccessId, ParameterDirection.Input);
                    spParms.Add("@Name", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@Designation", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@Institution", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@PhotoPath", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@ProfileId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@ByDefault", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@ProfileType", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@Logo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@Email", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@Mobile", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@Website", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@Address", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@Detail1", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@Detail2", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                else if (objStaff.Action.ToLower() == "get")
                {
                    // Same as getall except that ProfileType is also sent, added last. For a
                    // stored procedure call the parameters are named, so the order of the Add
                    // calls does not matter.
                    spParms.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                    spParms.Add("@AppAccessId", DbType.Int32, objStaff.AppAccessId, ParameterDirection.Input);
                    spParms.Add("@Name", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@Designation", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@Institution", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@PhotoPath", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@ProfileId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@ByDefault", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@Logo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@Email", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@Mobile", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@Website", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@Address", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@Detail1", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@Detail2", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@ProfileType", DbType.String, objStaff.ProfileType, ParameterDirection.Input);
                }

                else if (objStaff.Action.ToLower() == "deactive" || objStaff.Action.ToLower() == "bydefault")
                {
                    // deactive and bydefault share one parameter set that targets a single row by
                    // ProfileId within BranchId and AppAccessId, so the procedure can tell them
                    // apart only through @Action. ByDefault goes as DBNull even for bydefault.
                    spParms.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                    spParms.Add("@ProfileId", DbType.Int32, objStaff.ProfileId, ParameterDirection.Input);
                    spParms.Add("@AppAccessId", DbType.Int32, objStaff.AppAccessId, ParameterDirection.Input);
                    spParms.Add("@Name", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@Designation", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@Institution", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@PhotoPath", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@ByDefault", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@ProfileType", DbType.String, objStaff.ProfileType, ParameterDirection.Input);
                    spParms.Add("@Logo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@Email", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@Mobile", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@Website", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@Address", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@Detail1", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@Detail2", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                else if (objStaff.Action.ToLower() == "getdefault")
                {
                    // getdefault sends BranchId and AppAccessId with no ProfileId, so the
                    // procedure must find the default row itself. An Action that matches no branch
                    // reaches the procedure with only @Action and the two output parameters.
                    spParms.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                    spParms.Add("@ProfileId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@AppAccessId", DbType.Int32, objStaff.AppAccessId, ParameterDirection.Input);
                    spParms.Add("@Name", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@Designation", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@Institution", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@PhotoPath", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@ByDefault", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@ProfileType", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@Logo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@Email", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@Mobile", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@Website", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@Address", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@Detail1", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@Detail2", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                // Both output parameters are added after the branches, so every action, including
                // one that matched no branch, gets a status code and a message back.
                spParms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The executor fills ds with the procedure's result sets; the output parameter
                // values are read only after this call returns.
                cmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "[examptc].[AddUpdateGetProfileTable2]", ds, tableNames, spParms);

                // Convert.ToString turns a null or DBNull output into an empty string, so
                // responseCode and responseMessage are never null, even when the procedure leaves
                // them unset.
                var responseCode = Convert.ToString(spParms.GetOutputParamValue("@Rcode"));
                var responseMessage = Convert.ToString(spParms.GetOutputParamValue("@Rmessage"));
                // A fresh list is made on every call, so rows from an earlier call never carry
                // over.
                List<ProfileTableList> objProfileTableList = new List<ProfileTableList>();
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Each row becomes one ProfileTableList. Convert.ToInt32 on a DBNull
                            // throws InvalidCastException, so a NULL in BranchId, ProfileId,
                            // ByDefault, AppAccessId or isActive makes the whole call return code
                            // "0"; NULL string columns become empty strings. PhotoPath is read
                            // from the "Photo" column, and HashTag is read back although no
                            // parameter sends it. A column missing from the result throws from the
                            // row indexer.
                            objProfileTableList.Add(new ProfileTableList
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                ProfileId = Convert.ToInt32(dr["ProfileId"]),
                                ByDefault = Convert.ToInt32(dr["ByDefault"]),
                                AppAccessId = Convert.ToInt32(dr["AppAccessId"]),
                                Name = Convert.ToString(dr["Name"]),
                                Designation = Convert.ToString(dr["Designation"]),
                                Institution = Convert.ToString(dr["Institution"]),
                                PhotoPath = Convert.ToString(dr["Photo"]),
                                ProfileType = Convert.ToString(dr["ProfileType"]),
                                IsActive = Convert.ToInt32(dr["isActive"]),
                                Logo = Convert.ToString(dr["Logo"]),
                                Email = Convert.ToString(dr["Email"]),
                                Mobile = Convert.ToString(dr["Mobile"]),
                                Website = Convert.ToString(dr["Website"]),
                                Address = Convert.ToString(dr["Address"]),
                                Detail1 = Convert.ToString(dr["Detail1"]),
                                Detail2 = Convert.ToString(dr["Detail2"]),
                                HashTag = Convert.ToString(dr["HashTag"])
                            });

                        }
                    }
                }
                // The rows go inside a single Profile, so responseObject always has one element;
                // its ProfileTableList is empty when the procedure returns no rows.
                List<Profile> objProfile = new List<Profile>();
                objProfile.Add(new Profile
                {
                    ProfileTableList = objProfileTableList
                });

                // RecordCount is the row count of the first result table. For example, three
                // returned rows give RecordCount 3 and a ProfileTableList of three entries,
                // alongside the procedure's own code and message.
                return new ResponseProfile
                {
                    RecordCount = ds.Tables[0].Rows.Count,
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objProfile
                };

            }
            catch (Exception ex)
            {
                // An exception from the settings lookup, the procedure call or a row conversion is
                // reported as code "0" with its message and a null responseObject; RecordCount is
                // not set on this path.
                return new ResponseProfile
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

        public ResponseStaff SaveUpdateMessStaffAttendance(BO.Staff objStaff)
        {
            // The response is created before the try, so the catch block can fill the same
            // instance and one return serves every path.
            ResponseStaff objReponse = new ResponseStaff();
            try
            {
                // The columns are added without a type, so each is a string column, and the
                // integers from each record are stored as text. A table-valued parameter maps
                // columns by position, so this order (StaffId, Present, Absent, StaffMessId) must
                // match the procedure's table type.
                DataTable dtDetail = new DataTable();
                dtDetail.Columns.Add("StaffId");
                dtDetail.Columns.Add("Present");
                dtDetail.Columns.Add("Absent");
                dtDetail.Columns.Add("StaffMessId");

                // Each record in the caller's list adds one row; two records give a two-row table.
                // A null StaffAttendanceList throws here, and the method returns code "0" with the
                // exception message.
                foreach (StaffAttendanceRecord record in objStaff.StaffAttendanceList)
                {
                    dtDetail.Rows.Add(record.StaffId, record.Present, record.Absent, record.StaffMessId);
                }

                // The connection string is read the same way as in AddUpdateGetProfileTable2, so
                // this call also needs a current HTTP request.
                CommandExecutor cmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "Staff Master" };
                SpParameters spParms = new SpParameters(RdbmsType.SqlServer);
                spParms.Add("@Action", DbType.String, objStaff.Action, ParameterDirection.Input);
                if (objStaff.Action == "save")
                {
                    spParms.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                    spParms.Add("@MessId", DbType.Int32, objStaff.MessId, ParameterDirection.Input);
                    spParms.Add("@MessSlotId", DbType.Int32, objStaff.MessSlotId, ParameterDirection.Input);
                    spParms.Add("@CreatedBy", DbType.Int32, objStaff.CreatedBy, ParameterDirection.Input);
                    // Save sends no date range; FromDate and ToDate both go as DBNull, and the
                    // client IP is recorded with the batch.
                    spParms.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParms.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    // SqlDbType.Structured is the ADO.NET type for a table-valued parameter, so
                    // the whole batch reaches the procedure in one call rather than one call per
                    // staff member.
                    spParms.AddSQL("@tpStaffMarkAttendanceHistory", SqlDbType.Structured, dtDetail, ParameterDirection.Input);
                }

                spParms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // After the save, the procedure's first result set is read back and mapped with
                // the same columns as in GetStaffAttendanceListForMess.
                cmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "Mess.AddStaffAttendance2Mess", ds, tableNames, spParms);
                var responseCode = Convert.ToString(spParms.GetOutputParamValue("@Rcode"));
                var responseMessage = Convert.ToString(spParms.GetOutputParamValue("@Rmessage"));
                List<StaffAttendanceRecord> objStaffAttendanceRecord = new List<StaffAttendanceRecord>();
                if (ds != null)
                {
                    // Rows coming back make up the response content. With no rows, the response
                    // carries code "0" and a fixed not-found message, whatever @Rcode said.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // A NULL in any integer column, such as GenderId or MessSlotId, throws
                            // during conversion, and the catch reports code "0". NULL string
                            // columns become empty strings.
                            objStaffAttendanceRecord.Add(new StaffAttendanceRecord
                            {
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                GenderId = Convert.ToInt32(dr["GenderId"]),
                                Gender = Convert.ToString(dr["Gender"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                DesignationId = Convert.ToInt32(dr["DesignationId"]),
                                DesignationName = Convert.ToString(dr["DesignationName"]),
                                Present = Convert.ToInt32(dr["Present"]),
                                Absent = Convert.ToInt32(dr["Absent"]),
                                MessId = Convert.ToInt32(dr["MessId"]),
                                MessName = Convert.ToString(dr["MessName"]),
                                MessSlotId = Convert.ToInt32(dr["MessSlotId"]),
                                MessSlotName = Convert.ToString(dr["MessSlotName"]),
                                StaffMessId = Convert.ToInt32(dr["StaffMessId"]),
                            });
                        }
                        List<BO.Staff> objStaffMess = new List<BO.Staff>();
                        objStaffMess.Add(new BO.Staff
                        {
                            StaffAttendanceList = objStaffAttendanceRecord
                        });

                        // A new ResponseStaff replaces the one made at the start and returns the
                        // procedure's own code and message with a one-element list holding the
                        // mapped records. RecordCount is not set on this path.
                        objReponse = new ResponseStaff();
                        objReponse.responseCode = responseCode;
                        objReponse.responseMessage = responseMessage;
                        objReponse.responseObject = objStaffMess;
                    }
                    else
                    {
                        objReponse.responseMessage = "Staff record not exist in database";
                        objReponse.RecordCount = 0;
                        objReponse.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                // The catch fills the response made before the try, so fields set before the
                // exception keep their values and the rest keep their defaults.
                objReponse.responseCode = "0";
                objReponse.responseMessage = ex.Message;
            }
            return objReponse;
        }

        /// <summary>
        /// Reads the staff to mark for one mess slot: MessId, MessSlotId and BranchId go to the
        /// procedure, and each returned row becomes a StaffAttendanceRecord with present and absent
        /// values and the mess and slot names. Unlike the save method, an empty result still
        /// returns the procedure's own code and message, with an empty list.
        /// </summary>
        public ResponseStaff GetStaffAttendanceListForMess(BO.Staff objStaff)
        {
            try
            {
                CommandExecutor cmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "StaffMaster" };
                SpParameters spParms = new SpParameters(RdbmsType.SqlServer);
                spParms.Add("@MessId", DbType.Int32, objStaff.MessId, ParameterDirection.Input);
                spParms.Add("@MessSlotId", DbType.Int32, objStaff.MessSlotId, ParameterDirection.Input);
                spParms.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                spParms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure's first result set holds the staff rows; the tableNames entry only
                // names that table inside ds.
                cmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "Mess.getstaffforAttendance", ds, tableNames, spParms);
                var responseCode = Convert.ToString(spParms.GetOutputParamValue("@Rcode"));
                var responseMessage = Convert.ToString(spParms.GetOutputParamValue("@Rmessage"));
                List<StaffAttendanceRecord> objStaffAttendanceRecord = new List<StaffAttendanceRecord>();
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        // NULL in an integer column, such as StaffMessId or DesignationId, throws
                        // during conversion, so one bad row turns the whole response into code "0"
                        // with no partial list.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objStaffAttendanceRecord.Add(new StaffAttendanceRecord
                            {
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                GenderId = Convert.ToInt32(dr["GenderId"]),
                                Gender = Convert.ToString(dr["Gender"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                DesignationId = Convert.ToInt32(dr["DesignationId"]),
                                DesignationName = Convert.ToString(dr["DesignationName"]),
                                Present = Convert.ToInt32(dr["Present"]),
                                Absent = Convert.ToInt32(dr["Absent"]),
                                MessId = Convert.ToInt32(dr["MessId"]),
                                MessName = Convert.ToString(dr["MessName"]),
                                MessSlotId = Convert.ToInt32(dr["MessSlotId"]),
                                MessSlotName = Convert.ToString(dr["MessSlotName"]),
                                StaffMessId = Convert.ToInt32(dr["StaffMessId"]),
                            });
                        }
                    }
                }

                // The records go inside one BO.Staff wrapper, so callers read
                // responseObject[0].StaffAttendanceList whether it holds rows or is empty.
                List<BO.Staff> objStaffMess = new List<BO.Staff>();
                objStaffMess.Add(new BO.Staff
                {
                    StaffAttendanceList = objStaffAttendanceRecord
                });

                return new ResponseStaff
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objStaffMess
                };
            }
            catch (Exception ex)
            {
                // Any exception ends in code "0", the exception message and a null responseObject,
                // so callers must check the code before reading the list.
                return new ResponseStaff
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

        public ResponseStaff GetStaffAttendanceListForMessNew(BO.Staff objStaff)
        {
            try
            {
                CommandExecutor cmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "StaffMaster" };
                SpParameters spParms = new SpParameters(RdbmsType.SqlServer);
                spParms.Add("@MessId", DbType.Int32, objStaff.MessId, ParameterDirection.Input);
                spParms.Add("@MessSlotId", DbType.Int32, objStaff.MessSlotId, ParameterDirection.Input);
                // A null ActionDate sends @AttendanceDate as DBNull, so the procedure decides
                // which date applies.
                if (objStaff.ActionDate != null)
                {
                    // ActionDate must be a two-digit day, a two-digit month and a four-digit year
                    // joined by dashes, parsed with the invariant culture. Any other form,
                    // including slashes or an empty string, throws FormatException, and the method
                    // returns code "0". The parsed date is written back as year-month-day text and
                    // sent as DbType.String, not as a date type.
                    DateTime parsedDate = DateTime.ParseExact(objStaff.ActionDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    spParms.Add("@AttendanceDate", DbType.String, parsedDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    spParms.Add("@AttendanceDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // BranchId is added after the date; parameters are named, so its position in the
                // list does not matter to the procedure.
                spParms.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                spParms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The result is read back exactly as in GetStaffAttendanceListForMess; only the
                // procedure name and the date parameter differ.
                cmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "Mess.GetstaffforAttendanceNew", ds, tableNames, spParms);
                var responseCode = Convert.ToString(spParms.GetOutputParamValue("@Rcode"));
                var responseMessage = Convert.ToString(spParms.GetOutputParamValue("@Rmessage"));
                List<StaffAttendanceRecord> objStaffAttendanceRecord = new List<StaffAttendanceRecord>();
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Row mapping matches GetStaffAttendanceListForMess column for column,
                            // so a change to the columns there needs the same change here and in
                            // SaveUpdateMessStaffAttendance.
                            objStaffAttendanceRecord.Add(new StaffAttendanceRecord
                            {
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                GenderId = Convert.ToInt32(dr["GenderId"]),
                                Gender = Convert.ToString(dr["Gender"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                DesignationId = Convert.ToInt32(dr["DesignationId"]),
                                DesignationName = Convert.ToString(dr["DesignationName"]),
                                Present = Convert.ToInt32(dr["Present"]),
                                Absent = Convert.ToInt32(dr["Absent"]),
                                MessId = Convert.ToInt32(dr["MessId"]),
                                MessName = Convert.ToString(dr["MessName"]),
                                MessSlotId = Convert.ToInt32(dr["MessSlotId"]),
                                MessSlotName = Convert.ToString(dr["MessSlotName"]),
                                StaffMessId = Convert.ToInt32(dr["StaffMessId"]),
                            });
                        }
                    }
                }

                List<BO.Staff> objStaffMess = new List<BO.Staff>();
                objStaffMess.Add(new BO.Staff
                {
                    StaffAttendanceList = objStaffAttendanceRecord
                });

                return new ResponseStaff
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objStaffMess
                };
            }
            catch (Exception ex)
            {
                // Errors from date parsing, the settings lookup or row conversion all end here
                // with code "0" and the exception message.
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
