/*
 * Sends meeting data to SQL Server stored procedures and maps what they return into response
 * objects. SaveGetMeetingMaster and UpdateMeetingAgenda send agenda items as a table-valued
 * parameter. SaveGetMeetingMaster and RemoveStaffFromMeetingMaster do the same for staff rows,
 * while GetMeetingMaster sends only filter values. Each method reads the connection string from
 * the ASP.NET application settings, runs one procedure through CommandExecutor, and copies the
 * @Rcode and @Rmessage outputs into a ResponseMeetingMasterBO. The save and get methods also read
 * three result sets by position (meetings, staff, agenda). An exception inside a try block comes
 * back as code "0" with its message instead of being thrown.
 */
using BusinessLayer.VALRIVEX.BO;
using dal;
using System;
using System.Data;
using System.Web;

namespace BusinessLayer.VALRIVEX.API
{
    /// <summary>
    /// Methods keep their tables, DataSet and lists in locals, so calls made through the one shared
    /// _getInstance don't see each other's data.
    /// </summary>
    public class MeetingMaster
    {

        private static MeetingMaster objectMeetingMaster;
        /// <summary>
        /// Created on the first read and reused for every later call in the same AppDomain.
        /// </summary>
        public static MeetingMaster _getInstance
        {
            get
            {
                if (objectMeetingMaster == null)
                {
                    objectMeetingMaster = new MeetingMaster();
                }
                return objectMeetingMaster;
            }
        }

        /// <summary>
        /// Not filled by the methods, which build and return their own lists on each call.
        /// </summary>
        public System.Collections.Generic.List<MeetingStaffList> objMeetingStaffList { get; set; }
        /// <summary>
        /// The agenda and meeting lists that the methods return are locals with these same names,
        /// so neither of these properties is assigned by them.
        /// </summary>
        public System.Collections.Generic.List<MeetingAgendaList> objMeetingAgendaList { get; set; }
        public System.Collections.Generic.List<MeetingMasterList> objMeetingMasterList { get; set; }

        /// <summary>
        /// The staff and agenda tables are built before the try block, so a null MeetingStaffIdList
        /// or MeetingAgendaList throws to the caller rather than becoming a code "0" response.
        /// After SpAddMeetingMaster runs, the method returns the three result sets it reads back,
        /// not the input it was given.
        /// </summary>
        public ResponseMeetingMasterBO SaveGetMeetingMaster(MeetingMasterBO objMeetingMasterBO)
        {
            DataSet _Ds = new DataSet();
            string sRcode = "";
            string sRmsg = "";

            // Staff table for @StaffList. Id is "0" on every row here, while
            // RemoveStaffFromMeetingMaster fills Id and leaves StaffId "0".
            DataTable dt = new DataTable();
            dt.Columns.Add("Id");
            dt.Columns.Add("StaffId");
            // Each comma-separated piece becomes one row with its text unchanged: "5, 9" gives
            // StaffId values "5" and " 9", space included. An empty string still yields one row
            // with an empty StaffId, because Split returns a single element.
            string[] MeetingStaff = objMeetingMasterBO.MeetingStaffIdList.Split(',');
            for (int i = 0; i < MeetingStaff.Length; i++)//Add Attendance Detail
            {
                dt.Rows.Add("0", MeetingStaff[i].ToString());
            }

            // A DataTable passed as a structured parameter is matched to the SQL table type by
            // column position, not by name, so this column order matters. UpdateMeetingAgenda
            // builds the same seven columns in the same order.
            DataTable dtAgenda = new DataTable();
            dtAgenda.Columns.Add("IndexNo");
            dtAgenda.Columns.Add("Id");
            dtAgenda.Columns.Add("Agenda");
            dtAgenda.Columns.Add("AgendaDescription");
            dtAgenda.Columns.Add("Status");
            dtAgenda.Columns.Add("TimeFrame");
            dtAgenda.Columns.Add("FolowUp");

            // IndexNo numbers the agenda items from 1 in list order, so three items get 1, 2 and
            // 3. Id is "0" on every row here, unlike UpdateMeetingAgenda, which sends each item's
            // own Id.
            int AgendaIndexNo = 1;
            foreach (var item in objMeetingMasterBO.MeetingAgendaList)
            {
                dtAgenda.Rows.Add(AgendaIndexNo, "0", item.Agenda, item.AgendaDescription, item.Status, item.TimeFrame, item.FolowUp);
                AgendaIndexNo++;
            }


            ResponseMeetingMasterBO objResponse = new ResponseMeetingMasterBO();

            try
            {

                System.Collections.Hashtable objParams = new System.Collections.Hashtable();
                // The connection string comes from the Hashtable stored under
                // Application["Setting"], so this needs a current HTTP request. If
                // HttpContext.Current is null or there is no Setting entry, the exception is
                // caught below and returned as code "0".
                CommandExecutor executor = new dal.CommandExecutor((string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                // The code below reads the results by index: Tables[0] as meetings, Tables[1] as
                // staff and Tables[2] as agenda. The procedure's result sets must come back in
                // that order.
                string[] tableNames = new string[3] { "MeetingMaster", "MeetingStaff", "MeetingAgenda" };
                SpParameters spParams;
                spParams = new SpParameters(dal.RdbmsType.SqlServer);
                // Adds the seven meeting fields from each entry of MeetingMasterList. Only
                // MeetingIncharge goes as Int32; the date and both times are sent as strings, in
                // whatever format the caller supplied.
                foreach (var item in objMeetingMasterBO.MeetingMasterList)
                {
                    spParams.Add("@MeetingPurpose", System.Data.DbType.String, item.MeetingPurpose, System.Data.ParameterDirection.Input);
                    spParams.Add("@MeetingDate", System.Data.DbType.String, item.MeetingDate, System.Data.ParameterDirection.Input);
                    spParams.Add("@MeetingStartTime", System.Data.DbType.String, item.MeetingStartTime, System.Data.ParameterDirection.Input);
                    spParams.Add("@MeetingEndTime", System.Data.DbType.String, item.MeetingEndTime, System.Data.ParameterDirection.Input);
                    spParams.Add("@MeetingCalledBy", System.Data.DbType.String, item.MeetingCalledBy, System.Data.ParameterDirection.Input);
                    spParams.Add("@MeetingMembers", System.Data.DbType.String, item.MeetingMembers, System.Data.ParameterDirection.Input);
                    spParams.Add("@MeetingIncharge", System.Data.DbType.Int32, item.MeetingIncharge, System.Data.ParameterDirection.Input);

                }
                // Both tables go in the same call, so SpAddMeetingMaster receives the meeting
                // fields, the agenda and the staff together.
                spParams.AddSQL("@AgendaList", System.Data.SqlDbType.Structured, dtAgenda, System.Data.ParameterDirection.Input);
                spParams.AddSQL("@StaffList", System.Data.SqlDbType.Structured, dt, System.Data.ParameterDirection.Input);

                spParams.Add("@CreatedBy", System.Data.DbType.Int32, objMeetingMasterBO.CreatedBy, System.Data.ParameterDirection.Input);
                spParams.Add("@BranchId", System.Data.DbType.Int32, objMeetingMasterBO.BranchId, System.Data.ParameterDirection.Input);
                spParams.Add("@IpAddress", System.Data.DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), System.Data.ParameterDirection.Input);
                // Output parameters set by the procedure. Their values are read only after
                // ExecuteDataSet returns.
                spParams.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                spParams.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);

                executor.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "SpAddMeetingMaster", _Ds, tableNames, spParams);

                // Fresh local lists on every call, so results from earlier calls never carry over.
                System.Collections.Generic.List<MeetingAgendaList> objMeetingAgendaList = new System.Collections.Generic.List<MeetingAgendaList>();
                System.Collections.Generic.List<MeetingStaffList> objMeetingStaffList = new System.Collections.Generic.List<MeetingStaffList>();
                System.Collections.Generic.List<MeetingMasterList> objMeetingMasterList = new System.Collections.Generic.List<MeetingMasterList>();

                // Convert.ToString turns a null or DBNull output into an empty string, so
                // responseCode can be "" when @Rcode comes back unset.
                sRcode = System.Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                sRmsg = System.Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));
                if (_Ds != null)
                {
                    // If the procedure returns fewer than three result sets, indexing the missing
                    // one throws, and the catch replaces the output code with "0".
                    if (_Ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow drow in _Ds.Tables[0].Rows)
                        {
                            // Convert.ToInt32 throws on a DBNull MeetingMasterId or
                            // MeetingIncharge, which sends the whole call into the catch. The
                            // string columns turn DBNull into an empty string instead.
                            objMeetingMasterList.Add(new MeetingMasterList
                            {
                                MeetingMasterId = Convert.ToInt32(drow["MeetingMasterId"]),
                                MeetingPurpose = Convert.ToString(drow["MeetingPurpose"]),
                                MeetingDate = Convert.ToString(drow["MeetingDate"]),
                                MeetingStartTime = Convert.ToString(drow["MeetingStartTime"]),
                                MeetingEndTime = Convert.ToString(drow["MeetingEndTime"]),
                                MeetingCalledBy = Convert.ToString(drow["MeetingCalledBy"]),
                                MeetingMembers = Convert.ToString(drow["MeetingMembers"]),
                                MeetingIncharge = Convert.ToInt32(drow["MeetingIncharge"]),
                            });
                        }
                    }

                    // Staff rows carry MeetingMasterId to link them to a meeting. Their Id is the
                    // value RemoveStaffFromMeetingMaster reads from each MeetingStaffList item.
                    if (_Ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow drow in _Ds.Tables[1].Rows)
                        {
                            objMeetingStaffList.Add(new MeetingStaffList
                            {
                                MeetingMasterId = Convert.ToInt32(drow["MeetingMasterId"]),
                                Id = Convert.ToInt32(drow["Id"]),
                                StaffName = Convert.ToString(drow["StaffName"]),
                            });
                        }

                    }

                    // Agenda rows. Their Id values are what UpdateMeetingAgenda sends back in each
                    // item's Id.
                    if (_Ds.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow drow in _Ds.Tables[2].Rows)
                        {
                            objMeetingAgendaList.Add(new MeetingAgendaList
                            {
                                MeetingMasterId = Convert.ToInt32(drow["MeetingMasterId"]),
                                Id = Convert.ToInt32(drow["Id"]),
                                Agenda = Convert.ToString(drow["Agenda"]),
                                AgendaDescription = Convert.ToString(drow["AgendaDescription"]),
                                Status = Convert.ToString(drow["Status"]),
                                TimeFrame = Convert.ToString(drow["TimeFrame"]),
                                FolowUp = Convert.ToString(drow["FolowUp"]),
                            });
                        }

                    }

                    // The three flat lists go into one MeetingMasterBO inside a one-element list.
                    // Staff and agenda rows are not nested under their meetings; callers match
                    // them by MeetingMasterId.
                    System.Collections.Generic.List<MeetingMasterBO> NewMeeting = new System.Collections.Generic.List<MeetingMasterBO>();
                    NewMeeting.Add(new MeetingMasterBO
                    {
                        MeetingMasterList = objMeetingMasterList,
                        MeetingStaffList = objMeetingStaffList,
                        MeetingAgendaList = objMeetingAgendaList,

                    });

                    objResponse.responseCode = sRcode;
                    // RecordCount counts meeting rows only: one meeting with four staff rows and
                    // three agenda rows reports 1.
                    objResponse.RecordCount = _Ds.Tables[0].Rows.Count;
                    objResponse.responseObject = NewMeeting;
                    objResponse.responseMessage = sRmsg;

                }


            }
            catch (Exception ex)
            {
                // responseObject is left unset on this path, so only code and message describe the
                // failure.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.RecordCount = 0;
            }

            return objResponse;
        }

        /// <summary>
        /// Reads meetings for a branch through Sp_GetMeetingMaster, choosing its date inputs by
        /// Action. It maps the three result sets exactly as SaveGetMeetingMaster does.
        /// </summary>
        public ResponseMeetingMasterBO GetMeetingMaster(MeetingMasterBO objMeetingMasterBO)
        {
            DataSet _Ds = new DataSet();
            string sRcode = "";
            string sRmsg = "";

            ResponseMeetingMasterBO objResponse = new ResponseMeetingMasterBO();
            try
            {

                System.Collections.Hashtable objParams = new System.Collections.Hashtable();
                CommandExecutor executor = new dal.CommandExecutor((string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                string[] tableNames = new string[3] { "MeetingMaster", "MeetingStaff", "MeetingAgenda" };
                SpParameters spParams;
                spParams = new SpParameters(dal.RdbmsType.SqlServer);
                // Action is compared in lower case, so "BetweenDate" and "betweendate" both match.
                // A null Action throws here and comes back as code "0". Any other value adds no
                // date parameters at all but is still sent as @Action.
                if (objMeetingMasterBO.Action.ToLower() == "betweendate")
                {
                    spParams.Add("@MeetingStartDate", System.Data.DbType.String, objMeetingMasterBO.MeetingStartDate, System.Data.ParameterDirection.Input);
                    spParams.Add("@MeetingEndDate", System.Data.DbType.String, objMeetingMasterBO.MeetingEndDate, System.Data.ParameterDirection.Input);
                }
                else if (objMeetingMasterBO.Action.ToLower() == "meetingdate")
                {
                    // Sends only the start date; @MeetingEndDate goes as DBNull.
                    spParams.Add("@MeetingStartDate", System.Data.DbType.String, objMeetingMasterBO.MeetingStartDate, System.Data.ParameterDirection.Input);
                    spParams.Add("@MeetingEndDate", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                }
                else if (objMeetingMasterBO.Action.ToLower() == "all")
                {
                    // Both dates go as DBNull, leaving @Action and @BranchId as the only non-null
                    // inputs.
                    spParams.Add("@MeetingStartDate", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    spParams.Add("@MeetingEndDate", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                }
                // Sent with the caller's own casing, not the lowered form used in the checks
                // above.
                spParams.Add("@Action", System.Data.DbType.String, objMeetingMasterBO.Action, System.Data.ParameterDirection.Input);
                spParams.Add("@BranchId", System.Data.DbType.Int32, objMeetingMasterBO.BranchId, System.Data.ParameterDirection.Input);
                spParams.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                spParams.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                executor.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "Sp_GetMeetingMaster", _Ds, tableNames, spParams);

                System.Collections.Generic.List<MeetingAgendaList> objMeetingAgendaList = new System.Collections.Generic.List<MeetingAgendaList>();
                System.Collections.Generic.List<MeetingStaffList> objMeetingStaffList = new System.Collections.Generic.List<MeetingStaffList>();
                System.Collections.Generic.List<MeetingMasterList> objMeetingMasterList = new System.Collections.Generic.List<MeetingMasterList>();

                sRcode = System.Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                sRmsg = System.Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));



                if (_Ds != null)
                {
                    // Same column mapping as the save path: a DBNull in an Int32 column fails the
                    // whole call, while DBNull strings become "".
                    if (_Ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow drow in _Ds.Tables[0].Rows)
                        {
                            objMeetingMasterList.Add(new MeetingMasterList
                            {
                                MeetingMasterId = Convert.ToInt32(drow["MeetingMasterId"]),
                                MeetingPurpose = Convert.ToString(drow["MeetingPurpose"]),
                                MeetingDate = Convert.ToString(drow["MeetingDate"]),
                                MeetingStartTime = Convert.ToString(drow["MeetingStartTime"]),
                                MeetingEndTime = Convert.ToString(drow["MeetingEndTime"]),
                                MeetingCalledBy = Convert.ToString(drow["MeetingCalledBy"]),
                                MeetingMembers = Convert.ToString(drow["MeetingMembers"]),
                                MeetingIncharge = Convert.ToInt32(drow["MeetingIncharge"]),
                            });
                        }
                    }

                    if (_Ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow drow in _Ds.Tables[1].Rows)
                        {
                            objMeetingStaffList.Add(new MeetingStaffList
                            {
                                MeetingMasterId = Convert.ToInt32(drow["MeetingMasterId"]),
                                Id = Convert.ToInt32(drow["Id"]),
                                StaffName = Convert.ToString(drow["StaffName"]),
                            });
                        }

                    }

                    if (_Ds.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow drow in _Ds.Tables[2].Rows)
                        {
                            objMeetingAgendaList.Add(new MeetingAgendaList
                            {
                                MeetingMasterId = Convert.ToInt32(drow["MeetingMasterId"]),
                                Id = Convert.ToInt32(drow["Id"]),
                                Agenda = Convert.ToString(drow["Agenda"]),
                                AgendaDescription = Convert.ToString(drow["AgendaDescription"]),
                                Status = Convert.ToString(drow["Status"]),
                                TimeFrame = Convert.ToString(drow["TimeFrame"]),
                                FolowUp = Convert.ToString(drow["FolowUp"]),
                            });
                        }

                    }

                    System.Collections.Generic.List<MeetingMasterBO> NewMeeting = new System.Collections.Generic.List<MeetingMasterBO>();
                    NewMeeting.Add(new MeetingMasterBO
                    {
                        MeetingMasterList = objMeetingMasterList,
                        MeetingStaffList = objMeetingStaffList,
                        MeetingAgendaList = objMeetingAgendaList,

                    });

                    objResponse.responseCode = sRcode;
                    // Counts meetings only: twelve meeting rows give 12, however many staff or
                    // agenda rows come back.
                    objResponse.RecordCount = _Ds.Tables[0].Rows.Count;
                    objResponse.responseObject = NewMeeting;
                    objResponse.responseMessage = sRmsg;

                }


            }
            catch (Exception ex)
            {
                // On failure, nothing from a partly filled DataSet reaches the response.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.RecordCount = 0;
            }

            return objResponse;
        }
        /// <summary>
        /// Sends staff rows to SP_DeleteStaffMemberFromMeeting, identified by Id alone. On success
        /// the response carries only the procedure's code and message; RecordCount and
        /// responseObject stay unset.
        /// </summary>
        public ResponseMeetingMasterBO RemoveStaffFromMeetingMaster(MeetingMasterBO objMeetingMasterBO)
        {
            DataSet _Ds = new DataSet();
            string sRcode = "";
            string sRmsg = "";

            DataTable dt = new DataTable();
            dt.Columns.Add("Id");
            dt.Columns.Add("StaffId");

            // The table is built before the try, so a null MeetingStaffList throws to the caller.
            // An empty list sends an empty table.
            foreach (var item in objMeetingMasterBO.MeetingStaffList)
            {
                // Each item gives its Id with StaffId "0", the reverse of the save path's staff
                // rows.
                dt.Rows.Add(item.Id, "0");
            }

            ResponseMeetingMasterBO objResponse = new ResponseMeetingMasterBO();

            try
            {

                System.Collections.Hashtable objParams = new System.Collections.Hashtable();
                CommandExecutor executor = new dal.CommandExecutor((string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                string[] tableNames = new string[1] { "MeetingMaster" };
                SpParameters spParams;
                spParams = new SpParameters(dal.RdbmsType.SqlServer);
                spParams.AddSQL("@StaffList", System.Data.SqlDbType.Structured, dt, System.Data.ParameterDirection.Input);
                spParams.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                spParams.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);

                executor.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "SP_DeleteStaffMemberFromMeeting", _Ds, tableNames, spParams);

                System.Collections.Generic.List<MeetingAgendaList> objMeetingAgendaList = new System.Collections.Generic.List<MeetingAgendaList>();
                System.Collections.Generic.List<MeetingStaffList> objMeetingStaffList = new System.Collections.Generic.List<MeetingStaffList>();
                System.Collections.Generic.List<MeetingMasterList> objMeetingMasterList = new System.Collections.Generic.List<MeetingMasterList>();

                // Read only after ExecuteDataSet returns. If the call throws, these lines are
                // skipped and the catch sets code "0".
                sRcode = System.Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                sRmsg = System.Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));
                objResponse.responseCode = sRcode;
                objResponse.responseMessage = sRmsg;


            }
            catch (Exception ex)
            {
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.RecordCount = 0;
            }

            return objResponse;
        }

        /// <summary>
        /// Updates agenda items through Sp_UpdateMeetingAgenda, sending each item's existing Id,
        /// and returns only the procedure's code and message.
        /// </summary>
        public ResponseMeetingMasterBO UpdateMeetingAgenda(MeetingMasterBO objMeetingMasterBO)
        {
            DataSet _Ds = new DataSet();
            string sRcode = "";
            string sRmsg = "";

            DataTable dt = new DataTable();
            dt.Columns.Add("IndexNo");
            dt.Columns.Add("Id");
            dt.Columns.Add("Agenda");
            dt.Columns.Add("AgendaDescription");
            dt.Columns.Add("Status");
            dt.Columns.Add("TimeFrame");
            dt.Columns.Add("FolowUp");

            int AgendaIndexNo = 1;
            // Runs before the try block, so a null MeetingAgendaList throws to the caller instead
            // of producing a code "0" response.
            foreach (var item in objMeetingMasterBO.MeetingAgendaList)
            {
                // IndexNo restarts at 1 on each call and follows list order. Items with Ids 40 and
                // 41, in that order, become rows (1, 40, ...) and (2, 41, ...).
                dt.Rows.Add(AgendaIndexNo, item.Id, item.Agenda, item.AgendaDescription, item.Status, item.TimeFrame, item.FolowUp);
                AgendaIndexNo++;
            }



            ResponseMeetingMasterBO objResponse = new ResponseMeetingMasterBO();

            try
            {

                System.Collections.Hashtable objParams = new System.Collections.Hashtable();
                CommandExecutor executor = new dal.CommandExecutor((string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                string[] tableNames = new string[1] { "MeetingMaster" };
                SpParameters spParams;
                spParams = new SpParameters(dal.RdbmsType.SqlServer);

                // Same seven columns, in the same order, as the @AgendaList sent by
                // SaveGetMeetingMaster.
                spParams.AddSQL("@AgendaList", System.Data.SqlDbType.Structured, dt, System.Data.ParameterDirection.Input);

                spParams.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                spParams.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);

                executor.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "Sp_UpdateMeetingAgenda", _Ds, tableNames, spParams);

                System.Collections.Generic.List<MeetingAgendaList> objMeetingAgendaList = new System.Collections.Generic.List<MeetingAgendaList>();
                System.Collections.Generic.List<MeetingStaffList> objMeetingStaffList = new System.Collections.Generic.List<MeetingStaffList>();
                System.Collections.Generic.List<MeetingMasterList> objMeetingMasterList = new System.Collections.Generic.List<MeetingMasterList>();

                sRcode = System.Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                sRmsg = System.Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                // On success only code and message are filled; RecordCount and responseObject stay
                // unset.
                objResponse.responseCode = sRcode;
                objResponse.responseMessage = sRmsg;

            }
            catch (Exception ex)
            {
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.RecordCount = 0;
            }

            return objResponse;
        }
    }
}
