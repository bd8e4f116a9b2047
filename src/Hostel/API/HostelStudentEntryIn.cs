/*
 * Wraps four SQL Server stored procedures for hostel student entry records and staff room
 * assignments. Each one sits behind a method that takes a HostelStudentEntryInBO and returns a
 * ResponseHostelStudentEntryInBO. Every method follows the same path: read the connection string
 * from the application's "Setting" table, add the input parameters plus the @Rcode and @Rmessage
 * outputs, run the procedure into a DataSet, and map the rows of the first table into new BO
 * objects. The procedure's output code and message are copied into the response whether or not
 * rows came back. Any exception, from the settings lookup through row mapping, is not thrown but
 * becomes responseCode "0" with the exception text as the message.
 */
using BusinessLayer.Hostel.BO;
using dal;
using System;
using System.CodeDom;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.Web;

namespace BusinessLayer.Hostel.API
{
    /// <summary>
    /// Callers reach this class through the _getInstance property, so they share one instance and
    /// with it the objHostelStudentEntryInBOList property that each method overwrites.
    /// </summary>
    public class HostelStudentEntryIn
    {
        /// <summary>
        /// Created on the first read of _getInstance and kept for the rest of the process.
        /// </summary>
        private static HostelStudentEntryIn hostelStudentEntryIn;
        public static HostelStudentEntryIn _getInstance
        {
            get
            {
                // The instance is made lazily: the first caller creates it, and later callers get
                // the same object back.
                if (hostelStudentEntryIn == null)
                {
                    hostelStudentEntryIn = new HostelStudentEntryIn();
                }
                return hostelStudentEntryIn;
            }
        }
        /// <summary>
        /// Holds the list built by whichever method ran last. Each method assigns a fresh empty
        /// list after the procedure returns, so a call that yields no rows leaves it empty. A
        /// failure before that point leaves the earlier list in place.
        /// </summary>
        public List<HostelStudentEntryInBO> objHostelStudentEntryInBOList { get; set; }
        /// <summary>
        /// Runs Sp_HostelStudentEntryInOut for the action in objHostelStudentEntryInBO.Action and
        /// returns its rows as entry records with student, class, gender, building, block, hostel
        /// and room details. The same procedure serves every action.
        /// </summary>
        public ResponseHostelStudentEntryInBO AddUpdateGetHostelStudentEntryIn(HostelStudentEntryInBO objHostelStudentEntryInBO)
        {
            ResponseHostelStudentEntryInBO objResponseHostelStudentEntryInBO = new ResponseHostelStudentEntryInBO();
            try
            {
                Hashtable hashtable = new Hashtable();
                // HttpContext.Current and the "Setting" Hashtable in application state must exist.
                // Outside a web request this lookup throws inside the try, so the caller gets
                // responseCode "0" rather than an exception.
                CommandExecutor commandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dataSet = new DataSet();
                string[] Tables = { "HostelStudentEntry" };
                SpParameters command = new SpParameters(RdbmsType.SqlServer);
                command.Add("@BranchId", DbType.Int32, objHostelStudentEntryInBO.BranchId, ParameterDirection.Input);
                command.Add("@Action", DbType.String, objHostelStudentEntryInBO.Action, ParameterDirection.Input);
                // FromDate and ToDate are passed as the caller's strings with no reformatting.
                // GetHostelStudentEntryInForGalbelia, by contrast, converts them from dd-MM-yyyy
                // to yyyy-MM-dd first.
                command.Add("@FromDate", DbType.String, objHostelStudentEntryInBO.FromDate, ParameterDirection.Input);
                command.Add("@ToDate", DbType.String, objHostelStudentEntryInBO.ToDate, ParameterDirection.Input);
                // Action is lowercased, so "Save" or "UPDATE" also match, and a null Action throws
                // here and comes back as responseCode "0". Both branches add @EntryStatus,
                // @StudentId and @Date with the same values, so every action sends them.
                if (objHostelStudentEntryInBO.Action.ToLower() == "save" || objHostelStudentEntryInBO.Action.ToLower() == "update")
                {
                    command.Add("@EntryStatus", DbType.String, objHostelStudentEntryInBO.EntryStatus, ParameterDirection.Input);
                    command.Add("@StudentId", DbType.Int32, objHostelStudentEntryInBO.StudentId, ParameterDirection.Input);
                    command.Add("@Date", DbType.String, objHostelStudentEntryInBO.Date, ParameterDirection.Input);
                }
                else
                {
                    command.Add("@EntryStatus", DbType.String, objHostelStudentEntryInBO.EntryStatus, ParameterDirection.Input);
                    command.Add("@StudentId", DbType.Int32, objHostelStudentEntryInBO.StudentId, ParameterDirection.Input);
                    command.Add("@Date", DbType.String, objHostelStudentEntryInBO.Date, ParameterDirection.Input);
                }
                command.Add("@CreatedBy", DbType.String, objHostelStudentEntryInBO.CreatedBy, ParameterDirection.Input);
                // @Rcode starts at 0 and @Rmessage at an empty string; both are read back from the
                // command only after ExecuteDataSet returns.
                command.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                command.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The IP address is taken from CommonMethods.GetIPAddress, not from the BO.
                command.Add("@ipAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Sp_HostelStudentEntryInOut", dataSet, Tables, command);
                // Convert.ToString turns a null or DBNull output into an empty string, so Rcode is
                // "" if the procedure leaves it unset.
                string Rcode = Convert.ToString(command.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(command.GetOutputParamValue("@Rmessage"));
                List<HostelStudentEntryInBO> objHostelStudentEntryInBOList = new List<HostelStudentEntryInBO>();
                // The property is pointed at this list before it is filled, so on success it holds
                // the same objects as responseObject.
                this.objHostelStudentEntryInBOList = objHostelStudentEntryInBOList;
                if (dataSet != null)
                {
                    // Only the first result table is read. If the procedure returns no table,
                    // Tables[0] throws and the catch block builds the response.
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in dataSet.Tables[0].Rows)
                        {
                            // Convert.ToInt32 throws on a DBNull in StudentId, GenderId or
                            // BranchId, which sends the whole call to the catch block with no
                            // partial list. A DBNull in a string column becomes an empty string.
                            // ClassName is filled from the ClassMasterName column.
                            objHostelStudentEntryInBOList.Add
                                (new HostelStudentEntryInBO
                                {
                                    StudentId = Convert.ToInt32(dataRow["StudentId"]),
                                    StudentName = Convert.ToString(dataRow["StudentName"]),
                                    FatherName = Convert.ToString(dataRow["FatherName"]),
                                    ClassName = Convert.ToString(dataRow["ClassMasterName"]),
                                    SectionName = Convert.ToString(dataRow["SectionName"]),
                                    Gender = Convert.ToString(dataRow["Gender"]),
                                    GenderId = Convert.ToInt32(dataRow["GenderId"]),
                                    BranchId = Convert.ToInt32(dataRow["BranchId"]),
                                    EntryStatus = Convert.ToString(dataRow["EntryStatus"]),
                                    Date = Convert.ToString(dataRow["Date"]),
                                    BuildingName = Convert.ToString(dataRow["BuildingName"]),
                                    BlockName = Convert.ToString(dataRow["BlockName"]),
                                    HostelNo = Convert.ToString(dataRow["HostelNo"]),
                                    RoomNo = Convert.ToString(dataRow["RoomNo"]),
                                    DisplayBranchName = Convert.ToString(dataRow["DisplayBranchName"])
                                });
                        }
                        objResponseHostelStudentEntryInBO.responseObject = objHostelStudentEntryInBOList;
                        objResponseHostelStudentEntryInBO.responseCode = Rcode;
                        // RecordCount is the row count of the first table, which equals the number
                        // of BOs in responseObject.
                        objResponseHostelStudentEntryInBO.RecordCount = dataSet.Tables[0].Rows.Count;
                        objResponseHostelStudentEntryInBO.responseMessage = Rmessage;
                    }
                    else
                    {
                        // When no rows come back, responseObject is left unset.
                        objResponseHostelStudentEntryInBO.responseCode = Rcode;
                        objResponseHostelStudentEntryInBO.responseMessage = Rmessage;
                        objResponseHostelStudentEntryInBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures report responseCode "0" and the exception message. responseObject is
                // only assigned after the row loop succeeds, so it is not set here.
                objResponseHostelStudentEntryInBO.responseCode = "0";
                objResponseHostelStudentEntryInBO.RecordCount = 0;
                objResponseHostelStudentEntryInBO.responseMessage = ex.Message;
            }
            return objResponseHostelStudentEntryInBO;
        }

        /// <summary>
        /// Lists entry records for a branch and staff member through
        /// [examptc].[Sp_HostelStudentEntryInOutForGalbelia], optionally filtered by date range.
        /// This returns HostelName instead of the building, block and room columns.
        /// </summary>
        public ResponseHostelStudentEntryInBO GetHostelStudentEntryInForGalbelia(HostelStudentEntryInBO objHostelStudentEntryInBO)
        {
            // Follows the same execute-and-map pattern as AddUpdateGetHostelStudentEntryIn, but
            // sends no @Action, @StudentId, @CreatedBy or IP address; only the branch, the staff
            // member and the two optional dates go in.
            ResponseHostelStudentEntryInBO objResponseHostelStudentEntryInBO = new ResponseHostelStudentEntryInBO();
            try
            {
                Hashtable hashtable = new Hashtable();
                CommandExecutor commandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dataSet = new DataSet();
                string[] Tables = { "HostelStudentEntry" };
                SpParameters command = new SpParameters(RdbmsType.SqlServer);
                command.Add("@BranchId", DbType.Int32, objHostelStudentEntryInBO.BranchId, ParameterDirection.Input);
                command.Add("@StaffId", DbType.Int32, objHostelStudentEntryInBO.StaffId, ParameterDirection.Input);
                // FromDate must be day, month and four-digit year separated by hyphens; it is
                // parsed with the invariant culture and resent as year-month-day. Slashes, a
                // two-digit year or any other layout make ParseExact throw a FormatException, and
                // the call returns responseCode "0". A null or empty FromDate sends DBNull
                // instead.
                if (!string.IsNullOrEmpty(objHostelStudentEntryInBO.FromDate))
                {

                    DateTime parsedFromDate = DateTime.ParseExact(objHostelStudentEntryInBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    command.Add("@FromDate", DbType.String, parsedFromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    command.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // ToDate follows the same rules as FromDate but is checked on its own, so either
                // bound can be sent without the other.
                if (!string.IsNullOrEmpty(objHostelStudentEntryInBO.ToDate))
                {
                    DateTime parsedToDate = DateTime.ParseExact(objHostelStudentEntryInBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    command.Add("@ToDate", DbType.String, parsedToDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    command.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                command.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                command.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);


                // The procedure is called with its schema-qualified name, [examptc].
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[examptc].[Sp_HostelStudentEntryInOutForGalbelia]", dataSet, Tables, command);
                string Rcode = Convert.ToString(command.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(command.GetOutputParamValue("@Rmessage"));
                List<HostelStudentEntryInBO> objHostelStudentEntryInBOList = new List<HostelStudentEntryInBO>();
                this.objHostelStudentEntryInBOList = objHostelStudentEntryInBOList;
                if (dataSet != null)
                {
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in dataSet.Tables[0].Rows)
                        {
                            // The same DBNull rules apply as in AddUpdateGetHostelStudentEntryIn:
                            // a null StudentId, GenderId or BranchId throws and ends in the catch
                            // block. ClassName again comes from ClassMasterName.
                            objHostelStudentEntryInBOList.Add
                                (new HostelStudentEntryInBO
                                {
                                    StudentId = Convert.ToInt32(dataRow["StudentId"]),
                                    StudentName = Convert.ToString(dataRow["StudentName"]),
                                    FatherName = Convert.ToString(dataRow["FatherName"]),
                                    ClassName = Convert.ToString(dataRow["ClassMasterName"]),
                                    SectionName = Convert.ToString(dataRow["SectionName"]),
                                    Gender = Convert.ToString(dataRow["Gender"]),
                                    GenderId = Convert.ToInt32(dataRow["GenderId"]),
                                    BranchId = Convert.ToInt32(dataRow["BranchId"]),
                                    EntryStatus = Convert.ToString(dataRow["EntryStatus"]),
                                    Date = Convert.ToString(dataRow["Date"]),
                                    HostelNo = Convert.ToString(dataRow["HostelNo"]),
                                    HostelName = Convert.ToString(dataRow["HostelName"]),
                                    DisplayBranchName = Convert.ToString(dataRow["DisplayBranchName"])
                                });
                        }
                        objResponseHostelStudentEntryInBO.responseObject = objHostelStudentEntryInBOList;
                        objResponseHostelStudentEntryInBO.responseCode = Rcode;
                        // As in the other methods, RecordCount matches the number of BOs just
                        // added.
                        objResponseHostelStudentEntryInBO.RecordCount = dataSet.Tables[0].Rows.Count;
                        objResponseHostelStudentEntryInBO.responseMessage = Rmessage;
                    }
                    else
                    {
                        objResponseHostelStudentEntryInBO.responseCode = Rcode;
                        objResponseHostelStudentEntryInBO.responseMessage = Rmessage;
                        objResponseHostelStudentEntryInBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                objResponseHostelStudentEntryInBO.responseCode = "0";
                objResponseHostelStudentEntryInBO.RecordCount = 0;
                objResponseHostelStudentEntryInBO.responseMessage = ex.Message;
            }
            return objResponseHostelStudentEntryInBO;
        }
        /// <summary>
        /// Sends an action together with branch, staff, room and creator IDs to
        /// Examptc.Proc_addUpdateStaffRoomAssignment. It returns the resulting rows as
        /// staff-to-room records, each carrying a StdCount. Only StaffId, RoomId, RoomNo, StaffName
        /// and StdCount are filled; the student fields on the returned BOs keep their defaults.
        /// </summary>
        public ResponseHostelStudentEntryInBO AddUpdateStaffRoomAssignment(HostelStudentEntryInBO objHostelStudentEntryInBO)
        {
            ResponseHostelStudentEntryInBO objResponseHostelStudentEntryInBO = new ResponseHostelStudentEntryInBO();
            try
            {
                Hashtable hashtable = new Hashtable();
                CommandExecutor commandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dataSet = new DataSet();
                string[] Tables = { "HostelStudentEntry" };
                SpParameters command = new SpParameters(RdbmsType.SqlServer);
                command.Add("@Action", DbType.String, objHostelStudentEntryInBO.Action, ParameterDirection.Input);
                command.Add("@BranchId", DbType.Int32, objHostelStudentEntryInBO.BranchId, ParameterDirection.Input);
                command.Add("@StaffId", DbType.Int32, objHostelStudentEntryInBO.StaffId, ParameterDirection.Input);
                command.Add("@RoomId", DbType.Int32, objHostelStudentEntryInBO.RoomId, ParameterDirection.Input);
                // CreatedBy is sent as Int32 here, while AddUpdateGetHostelStudentEntryIn sends it
                // as String.
                command.Add("@CreatedBy", DbType.Int32, objHostelStudentEntryInBO.CreatedBy, ParameterDirection.Input);
                command.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                command.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Action is passed through as given; unlike AddUpdateGetHostelStudentEntryIn, no
                // parameter depends on its value.
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Examptc.Proc_addUpdateStaffRoomAssignment", dataSet, Tables, command);
                string Rcode = Convert.ToString(command.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(command.GetOutputParamValue("@Rmessage"));
                List<HostelStudentEntryInBO> objHostelStudentEntryInBOList = new List<HostelStudentEntryInBO>();
                this.objHostelStudentEntryInBOList = objHostelStudentEntryInBOList;
                if (dataSet != null)
                {
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in dataSet.Tables[0].Rows)
                        {
                            // A DBNull in StaffId, RoomId or StdCount throws in Convert.ToInt32,
                            // and the call returns responseCode "0" with no list.
                            objHostelStudentEntryInBOList.Add
                                (new HostelStudentEntryInBO
                                {
                                    StaffId = Convert.ToInt32(dataRow["StaffId"]),
                                    RoomId = Convert.ToInt32(dataRow["RoomId"]),
                                    RoomNo = Convert.ToString(dataRow["RoomNo"]),
                                    StaffName = Convert.ToString(dataRow["StaffName"]),
                                    StdCount = Convert.ToInt32(dataRow["StdCount"])
                                });
                        }
                        objResponseHostelStudentEntryInBO.responseObject = objHostelStudentEntryInBOList;
                        objResponseHostelStudentEntryInBO.responseCode = Rcode;
                        objResponseHostelStudentEntryInBO.RecordCount = dataSet.Tables[0].Rows.Count;
                        objResponseHostelStudentEntryInBO.responseMessage = Rmessage;
                    }
                    else
                    {
                        objResponseHostelStudentEntryInBO.responseCode = Rcode;
                        objResponseHostelStudentEntryInBO.responseMessage = Rmessage;
                        objResponseHostelStudentEntryInBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                objResponseHostelStudentEntryInBO.responseCode = "0";
                objResponseHostelStudentEntryInBO.RecordCount = 0;
                objResponseHostelStudentEntryInBO.responseMessage = ex.Message;
            }
            return objResponseHostelStudentEntryInBO;
        }
        /// <summary>
        /// Lists the students in one room through Examptc.GetStudentsByHostelNo_Galbelia. Only
        /// name, class, section, gender and parent names are filled.
        /// </summary>
        public ResponseHostelStudentEntryInBO GetHostelStudentByRoomIdForGalbelia(HostelStudentEntryInBO objHostelStudentEntryInBO)
        {
            // Only @Action and @RoomId go in, so the result is scoped to the single room given in
            // the BO.
            ResponseHostelStudentEntryInBO objResponseHostelStudentEntryInBO = new ResponseHostelStudentEntryInBO();
            try
            {
                Hashtable hashtable = new Hashtable();
                CommandExecutor commandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dataSet = new DataSet();
                string[] Tables = { "HostelStudentEntry" };
                SpParameters command = new SpParameters(RdbmsType.SqlServer);
                command.Add("@Action", DbType.String, objHostelStudentEntryInBO.Action, ParameterDirection.Input);

                command.Add("@RoomId", DbType.Int32, objHostelStudentEntryInBO.RoomId, ParameterDirection.Input);

                command.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                command.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Examptc.GetStudentsByHostelNo_Galbelia", dataSet, Tables, command);
                string Rcode = Convert.ToString(command.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(command.GetOutputParamValue("@Rmessage"));
                List<HostelStudentEntryInBO> objHostelStudentEntryInBOList = new List<HostelStudentEntryInBO>();
                this.objHostelStudentEntryInBOList = objHostelStudentEntryInBOList;
                if (dataSet != null)
                {
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in dataSet.Tables[0].Rows)
                        {
                            // StudentId is also set, and a DBNull there throws. Of the four
                            // methods, this is the only one that fills MotherName, and it does not
                            // fill GenderId or BranchId.
                            objHostelStudentEntryInBOList.Add
                                (new HostelStudentEntryInBO
                                {
                                    StudentId = Convert.ToInt32(dataRow["StudentId"]),
                                    StudentName = Convert.ToString(dataRow["StudentName"]),
                                    ClassName = Convert.ToString(dataRow["ClassMasterName"]),
                                    SectionName = Convert.ToString(dataRow["SectionName"]),
                                    Gender = Convert.ToString(dataRow["Gender"]),
                                    FatherName = Convert.ToString(dataRow["FatherName"]),
                                    MotherName = Convert.ToString(dataRow["MotherName"]),
                                });
                        }
                        objResponseHostelStudentEntryInBO.responseObject = objHostelStudentEntryInBOList;
                        objResponseHostelStudentEntryInBO.responseCode = Rcode;
                        // RecordCount equals the number of students mapped for the room.
                        objResponseHostelStudentEntryInBO.RecordCount = dataSet.Tables[0].Rows.Count;
                        objResponseHostelStudentEntryInBO.responseMessage = Rmessage;
                    }
                    else
                    {
                        objResponseHostelStudentEntryInBO.responseCode = Rcode;
                        objResponseHostelStudentEntryInBO.responseMessage = Rmessage;
                        objResponseHostelStudentEntryInBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                objResponseHostelStudentEntryInBO.responseCode = "0";
                objResponseHostelStudentEntryInBO.RecordCount = 0;
                objResponseHostelStudentEntryInBO.responseMessage = ex.Message;
            }
            return objResponseHostelStudentEntryInBO;
        }
    }
}
