/*
 * Reads and writes staff profile records, and fetches staff attendance for a date range, each with
 * one stored procedure call. Both methods take the connection string from the application-wide
 * "Setting" hashtable, build SQL Server parameters, run the procedure into a DataSet with named
 * tables, and then read the @Rcode and @Rmessage output parameters. Result rows are copied column
 * by column into business objects. These are wrapped in a one-element list inside a response whose
 * RecordCount is the row count of the first table. Any exception, such as a missing column or a
 * null in a column converted to an integer, is caught and returned as a response with code "0" and
 * the exception message.
 */
using BusinessLayer.VALRIVEX.BO;
using BusinessLayer.CommonClass;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using dal;
using System.Diagnostics;
using System.Web;

namespace BusinessLayer.VALRIVEX.API
{
    public partial class Staff : Common
    {
        public ResponseProfile AddUpdateGetProfileTable(Profile objStaff)
        {
            try
            {
                /// Start Log Section ///
                Hashtable htSaveLog = new Hashtable();
                ///  End Log Section  ///

                CommandExecutor CE = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDataSet = new DataSet();

                // Names the single result set expected back, so the rows land in a table called
                // PresentMaster.
                string[] objTableName = { "PresentMaster" };
                dal.SpParameters objParams = new SpParameters(RdbmsType.SqlServer);
                // @Action is bound before the branch, so the procedure receives it for every
                // action, including unmatched ones.
                objParams.Add("@Action", DbType.String, objStaff.Action, ParameterDirection.Input);

                // Creating a profile binds every descriptive field plus the caller's IP address.
                // @ProfileId and @ByDefault are sent as null.
                if (objStaff.Action == "new")
                {
                    objParams.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                    objParams.Add("@AppAccessId", DbType.Int32, objStaff.AppAccessId, ParameterDirection.Input);
                    objParams.Add("@Name", DbType.String, objStaff.Name, ParameterDirection.Input);
                    objParams.Add("@Designation", DbType.String, objStaff.Designation, ParameterDirection.Input);
                    objParams.Add("@Institution", DbType.String, objStaff.Institution, ParameterDirection.Input);
                    objParams.Add("@PhotoPath", DbType.String, objStaff.PhotoPath, ParameterDirection.Input);
                    objParams.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    objParams.Add("@ProfileId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objParams.Add("@ByDefault", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objStaff.Action == "update")
                {
                    objParams.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                    objParams.Add("@AppAccessId", DbType.Int32, objStaff.AppAccessId, ParameterDirection.Input);
                    objParams.Add("@Name", DbType.String, objStaff.Name, ParameterDirection.Input);
                    objParams.Add("@Designation", DbType.String, objStaff.Designation, ParameterDirection.Input);
                    objParams.Add("@Institution", DbType.String, objStaff.Institution, ParameterDirection.Input);
                    objParams.Add("@PhotoPath", DbType.String, objStaff.PhotoPath, ParameterDirection.Input);
                    objParams.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    objParams.Add("@ProfileId", DbType.Int32, objStaff.ProfileId, ParameterDirection.Input);
                    objParams.Add("@ByDefault", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if(objStaff.Action == "Getall")
                {
                    objParams.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                    objParams.Add("@AppAccessId", DbType.Int32, objStaff.AppAccessId, ParameterDirection.Input);
                    objParams.Add("@Name", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParams.Add("@Designation", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParams.Add("@Institution", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParams.Add("@PhotoPath", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParams.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParams.Add("@ProfileId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objParams.Add("@ByDefault", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objStaff.Action == "Deactive" || objStaff.Action == "ByDefault")
                {
                    objParams.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                    objParams.Add("@ProfileId", DbType.Int32, objStaff.ProfileId, ParameterDirection.Input);
                    objParams.Add("@AppAccessId", DbType.Int32, objStaff.AppAccessId, ParameterDirection.Input);
                    objParams.Add("@Name", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParams.Add("@Designation", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParams.Add("@Institution", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParams.Add("@PhotoPath", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParams.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParams.Add("@ByDefault", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objStaff.Action == "Getdefault")
                {
                    // Unlike the other lookups, BranchId is sent as null here, leaving ProfileId
                    // and AppAccessId as the only keys.
                    objParams.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objParams.Add("@ProfileId", DbType.Int32, objStaff.ProfileId, ParameterDirection.Input);
                    objParams.Add("@AppAccessId", DbType.Int32, objStaff.AppAccessId, ParameterDirection.Input);
                    objParams.Add("@Name", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParams.Add("@Designation", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParams.Add("@Institution", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParams.Add("@PhotoPath", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParams.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParams.Add("@ByDefault", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }

                    // Registered after the branch so every action, matched or not, gets the status
                    // outputs. The initial 0 and "" are only placeholders for output direction.
                    objParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                    objParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Fills objDataSet from the procedure; result sets are assigned to the names in
                // objTableName in order.
                CE.ExecuteDataSet
                (
                    CommandType.StoredProcedure,
                    "[examptc].[AddUpdateGetProfileTable]",
                    objDataSet,
                    objTableName,
                    objParams
                );

                // Output values are only available after execution, so they are read here.
                // Convert.ToString turns a null output into an empty string rather than throwing.
                string responseCode = Convert.ToString(objParams.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objParams.GetOutputParamValue("@Rmessage"));

                List<ProfileTableList> objProfileTableList = new List<ProfileTableList>();

                // Skips mapping when no result set came back. The return below still indexes
                // Tables[0], so an empty DataSet ends in the catch with code "0".
                if (objDataSet != null && objDataSet.Tables.Count > 0)
                {
                    foreach (DataRow dr in objDataSet.Tables[0].Rows)
                    {
                        var objProfileTable = new ProfileTableList();
                        {
                            // Convert.ToInt32 throws on DBNull, so BranchId, ProfileId, ByDefault
                            // and AppAccessId must be non-null in every row, or the whole call
                            // falls into the catch.
                            objProfileTable.BranchId = Convert.ToInt32(dr["BranchId"]);
                            objProfileTable.ProfileId = Convert.ToInt32(dr["ProfileId"]);
                            objProfileTable.ByDefault = Convert.ToInt32(dr["ByDefault"]);
                            objProfileTable.AppAccessId = Convert.ToInt32(dr["AppAccessId"]);
                            objProfileTable.Name = Convert.ToString(dr["Name"]);
                            objProfileTable.Designation = Convert.ToString(dr["Designation"]);
                            objProfileTable.Institution = Convert.ToString(dr["Institution"]);
                            // The result column is named Photo while the property is PhotoPath;
                            // renaming either side breaks this mapping.
                            objProfileTable.PhotoPath = Convert.ToString(dr["Photo"]);
                        }
                        objProfileTableList.Add(objProfileTable);
                    }
                }

                // Wraps the list in a single Profile so the response shape matches other endpoints
                // that return a list of objects.
                List<Profile> objList = new List<Profile>();
                objList.Add(new Profile
                {
                    ProfileTableList = objProfileTableList

                });

                // RecordCount is the number of rows in the first table, which equals the number of
                // entries in objProfileTableList.
                return new ResponseProfile()
                {
                    RecordCount = objDataSet.Tables[0].Rows.Count,
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objList
                };
            }
            catch (Exception ex)
            {
                var trace = new StackTrace();

                // On failure, RecordCount keeps its default, responseObject is null and the
                // exception text becomes the message.
                return new ResponseProfile
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }




        private List<StaffAttendance> objStaffAttendanceList2 { get; set; }
        private List<StaffAttendance> objStaffAttendanceRecord2 { get; set; }

        /// <summary>
        /// Fetches attendance for one branch, and optionally one staff member, between two dates.
        /// Two result sets come back and are mapped into two lists of StaffAttendance. The first
        /// carries timing and leave-reason details; the second is mapped without them.
        /// </summary>
        public ResponseStaff GetStaffAttendanceRecordforDateBetween(BO.Staff objStaff)
        {
            try
            {
                /// Start Log Section ///
                Hashtable htSaveLog = new Hashtable();
                ///  End Log Section  ///

                CommandExecutor CE = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDataSet = new DataSet();

                // Two names, so the procedure must return at least two result sets; the first
                // becomes StaffAttendance and the second AttendanceRecord.
                string[] objTableName = { "StaffAttendance", "AttendanceRecord" };
                dal.SpParameters objParams = new SpParameters(RdbmsType.SqlServer);

                // Every input here is typed as String, including BranchId and staffId. The dates
                // are passed as they come, with no parsing or range check in this method.
                objParams.Add("@BranchId", DbType.String, objStaff.BranchId, ParameterDirection.Input);
                objParams.Add("@FromDate", DbType.String, objStaff.FromDate, ParameterDirection.Input);
                objParams.Add("@ToDate", DbType.String, objStaff.ToDate, ParameterDirection.Input);
                // An empty Type is replaced with 1. A null Type does not equal "" and is passed
                // through unchanged.
                if (objStaff.Type == "")
                {
                    objParams.Add("@Type", DbType.String, 1, ParameterDirection.Input);
                }
                else
                {
                    objParams.Add("@Type", DbType.String, objStaff.Type, ParameterDirection.Input);
                }

                objParams.Add("@staffId", DbType.String, objStaff.staffId, ParameterDirection.Input);
                objParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                CE.ExecuteDataSet
                (
                    CommandType.StoredProcedure,
                    "GetStaffAttendanceRecordforDateBetween",
                    objDataSet,
                    objTableName,
                    objParams
                );

                string responseCode = Convert.ToString(objParams.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objParams.GetOutputParamValue("@Rmessage"));

                // These locals, not the private properties with the same names, are the lists that
                // end up in the response.
                List<StaffAttendance> objStaffAttendanceList2 = new List<StaffAttendance>();
                List<StaffAttendance> objStaffAttendanceRecord2 = new List<StaffAttendance>();

                if (objDataSet != null)
                {
                    // Indexing Tables[0] and Tables[1] directly means fewer than two result sets
                    // throws, and the catch returns code "0".
                    if (objDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in objDataSet.Tables[0].Rows)
                        {
                            var objStaffAttendance = new StaffAttendance();
                            {
                                // The integer columns must be non-null, because Convert.ToInt32
                                // throws on DBNull and aborts the whole response.
                                objStaffAttendance.BranchId = Convert.ToInt32(dr["BranchId"]);
                                objStaffAttendance.StaffId = Convert.ToInt32(dr["StaffId"]);
                                objStaffAttendance.StaffName = Convert.ToString(dr["StaffName"]);
                                objStaffAttendance.StaffCategoryId = Convert.ToInt32(dr["StaffCategoryId"]);
                                objStaffAttendance.StaffCategory = Convert.ToString(dr["StaffCategory"]);
                                // UploadDate is kept as text in whatever format ToString produces
                                // for the column's value.
                                objStaffAttendance.UploadDate = Convert.ToString(dr["UploadDate"]);
                                // A null image is turned into an empty string explicitly before
                                // conversion.
                                objStaffAttendance.ImagePath = Convert.ToString(dr["StaffImage"] is System.DBNull ? "" : dr["StaffImage"]);
                                objStaffAttendance.MobileNo1 = Convert.ToString(dr["MobileNo1"]);
                                objStaffAttendance.DesignationId = Convert.ToInt32(dr["DesignationId"]);
                                objStaffAttendance.DesignationName = Convert.ToString(dr["DesignationName"]);
                                objStaffAttendance.Present = Convert.ToInt32(dr["Present"]);
                                objStaffAttendance.Absent = Convert.ToInt32(dr["Absent"]);
                                objStaffAttendance.Holiday = Convert.ToInt32(dr["Holiday"]);
                                objStaffAttendance.Leave = Convert.ToInt32(dr["Leave"]);
                                // The result column is spelled LeaveResion; the mapping depends on
                                // that exact name.
                                objStaffAttendance.LeaveReason = Convert.ToString(dr["LeaveResion"]);
                                objStaffAttendance.GameLeave = Convert.ToInt32(dr["GameLeave"]);
                                objStaffAttendance.Pending = Convert.ToInt32(dr["Pending"]);
                                // IsBioMetricAttendance is read as text, not as a boolean, so
                                // callers compare the string value.
                                objStaffAttendance.IsBioMetricAttendance = Convert.ToString(dr["IsBioMetricAttendance"]);
                                objStaffAttendance.Intime = Convert.ToString(dr["Intime"]);
                                objStaffAttendance.OutTime = Convert.ToString(dr["OutTime"]);
                            }
                            objStaffAttendanceList2.Add(objStaffAttendance);
                        }
                    }

                    if (objDataSet.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in objDataSet.Tables[1].Rows)
                        {
                            // Rows from the second result set skip UploadDate, LeaveReason,
                            // IsBioMetricAttendance, Intime and OutTime, so those properties keep
                            // their defaults in StaffAttendanceRecord entries.
                            var objStaffAttendance = new StaffAttendance();
                            {
                                objStaffAttendance.BranchId = Convert.ToInt32(dr["BranchId"]);
                                objStaffAttendance.StaffId = Convert.ToInt32(dr["StaffId"]);
                                objStaffAttendance.StaffName = Convert.ToString(dr["StaffName"]);
                                objStaffAttendance.StaffCategoryId = Convert.ToInt32(dr["StaffCategoryId"]);
                                objStaffAttendance.StaffCategory = Convert.ToString(dr["StaffCategory"]);
                                objStaffAttendance.ImagePath = Convert.ToString(dr["StaffImage"] is System.DBNull ? "" : dr["StaffImage"]);
                                objStaffAttendance.MobileNo1 = Convert.ToString(dr["MobileNo1"]);
                                objStaffAttendance.DesignationId = Convert.ToInt32(dr["DesignationId"]);
                                objStaffAttendance.DesignationName = Convert.ToString(dr["DesignationName"]);
                                objStaffAttendance.Present = Convert.ToInt32(dr["Present"]);
                                objStaffAttendance.Absent = Convert.ToInt32(dr["Absent"]);
                                objStaffAttendance.Holiday = Convert.ToInt32(dr["Holiday"]);
                                objStaffAttendance.Leave = Convert.ToInt32(dr["Leave"]);
                                objStaffAttendance.GameLeave = Convert.ToInt32(dr["GameLeave"]);
                                objStaffAttendance.Pending = Convert.ToInt32(dr["Pending"]);

                            }
                            objStaffAttendanceRecord2.Add(objStaffAttendance);
                        }
                    }
                }

                // One Staff object carries both lists: the first table in StaffAttendanceList2 and
                // the second in StaffAttendanceRecord.
                List<BO.Staff> objList = new List<BO.Staff>();
                objList.Add(new BO.Staff
                {
                    StaffAttendanceList2 = objStaffAttendanceList2,
                    StaffAttendanceRecord = objStaffAttendanceRecord2
                });

                // RecordCount counts only the first table. For example, 5 rows in StaffAttendance
                // and 1 in AttendanceRecord give RecordCount 5.
                return new ResponseStaff()
                {
                    RecordCount = objDataSet.Tables[0].Rows.Count,
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objList
                };
            }
            catch (Exception ex)
            {
                var trace = new StackTrace();

                // Any failure, from the connection setting lookup to a column conversion, ends
                // here with code "0", the exception message and no data.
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
