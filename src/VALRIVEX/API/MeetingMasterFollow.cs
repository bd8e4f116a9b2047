/*
 * Sends agenda follow-up requests to the single stored procedure SaveGetAgendaFollowUp, choosing
 * which parameters to pass from the request's Action. "save" and "update" reorder the follow-up
 * date from day-month-year to year-month-day before sending it; any other action sends null
 * follow-up fields. Rows from the first result set are mapped into MeetingMasterFollowBO objects
 * and returned with the procedure's output code and message.
 */
using BusinessLayer.VALRIVEX.BO;
using dal;
using System;
using System.Data;
using System.Web;

namespace BusinessLayer.VALRIVEX.API
{
    /// <summary>
    /// Each call keeps its DataSet, parameters and list in locals, so the shared instance holds no
    /// per-request data.
    /// </summary>
    public class MeetingMasterFollow
    {
        /// <summary>
        /// Lazy shared instance without a lock, as in MeetingMaster.
        /// </summary>
        private static MeetingMasterFollow meetingMasterFollow;
        public static MeetingMasterFollow _getInstance
        {
            get
            {
                if (meetingMasterFollow == null)
                {
                    meetingMasterFollow = new MeetingMasterFollow();
                }
                return meetingMasterFollow;
            }
        }

        /// <summary>
        /// AddUpdateGetMeetingMasterFollow builds a local list with this same name and returns it
        /// in the response. It does not assign this property.
        /// </summary>
        public System.Collections.Generic.List<MeetingMasterFollowBO> objMeetingMasterFollowBOList { get; set; }

        /// <summary>
        /// Everything, date parsing included, runs inside the try, so bad input comes back as code
        /// "0" with the exception message rather than being thrown.
        /// </summary>
        public ResponseMeetingMasterFollowBO AddUpdateGetMeetingMasterFollow(MeetingMasterFollowBO objMeetingMasterFollowBO)
        {
            ResponseMeetingMasterFollowBO objResponse = new ResponseMeetingMasterFollowBO();
            try
            {
                System.Collections.Hashtable objParams = new System.Collections.Hashtable();
                CommandExecutor executor = new dal.CommandExecutor((string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet _Ds = new DataSet();
                string[] tableNames = new string[1] { "AgendaFollowUp" };
                SpParameters spParams;
                spParams = new SpParameters(dal.RdbmsType.SqlServer);

                spParams.Add("@BranchId", System.Data.DbType.Int32, objMeetingMasterFollowBO.BranchId, System.Data.ParameterDirection.Input);
                // Sent with the caller's casing; the checks below compare the lowered form. A null
                // Action throws at the first ToLower and is returned as code "0".
                spParams.Add("@Action", System.Data.DbType.String, objMeetingMasterFollowBO.Action, System.Data.ParameterDirection.Input);

                // "save" sends both AgendaId and StaffId, while "update" sends AgendaId only and
                // leaves @StaffId out entirely.
                if (objMeetingMasterFollowBO.Action.ToLower() == "save" || objMeetingMasterFollowBO.Action.ToLower() == "update")
                {
                    if (objMeetingMasterFollowBO.Action.ToLower() == "save")
                    {
                        spParams.Add("@AgendaId", System.Data.DbType.Int32, objMeetingMasterFollowBO.AgendaId, System.Data.ParameterDirection.Input);
                        spParams.Add("@StaffId", System.Data.DbType.Int32, objMeetingMasterFollowBO.StaffId, System.Data.ParameterDirection.Input);
                    }
                    else
                    {
                        spParams.Add("@AgendaId", System.Data.DbType.Int32, objMeetingMasterFollowBO.AgendaId, System.Data.ParameterDirection.Input);
                    }

                    // FolowUpDate must be a two-digit day, two-digit month and four-digit year
                    // joined by dashes. Any other form, or null, throws and comes back as code
                    // "0". The parsed date is resent as a year-month-day string, so the procedure
                    // never sees the caller's format.
                    DateTime date = DateTime.ParseExact(objMeetingMasterFollowBO.FolowUpDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    spParams.Add("@FolowUpDate", System.Data.DbType.String, date.ToString("yyyy-MM-dd"), System.Data.ParameterDirection.Input);
                    spParams.Add("@WorkingDone", System.Data.DbType.String, objMeetingMasterFollowBO.WorkingDone, System.Data.ParameterDirection.Input);
                    spParams.Add("@Status", System.Data.DbType.String, objMeetingMasterFollowBO.Status, System.Data.ParameterDirection.Input);
                }
                else
                {
                    // For any action other than save or update, the three follow-up fields go as
                    // DBNull. BranchId, Action, AgendaId and StaffId are then the only non-null
                    // inputs.
                    spParams.Add("@AgendaId", System.Data.DbType.String, objMeetingMasterFollowBO.AgendaId, System.Data.ParameterDirection.Input);
                    spParams.Add("@StaffId", System.Data.DbType.Int32, objMeetingMasterFollowBO.StaffId, System.Data.ParameterDirection.Input);
                    spParams.Add("@FolowUpDate", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    spParams.Add("@WorkingDone", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    spParams.Add("@Status", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                }

                spParams.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                spParams.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                executor.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "SaveGetAgendaFollowUp", _Ds, tableNames, spParams);

                string sRcode = System.Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string sRmsg = System.Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                System.Collections.Generic.List<MeetingMasterFollowBO> objMeetingMasterFollowBOList = new System.Collections.Generic.List<MeetingMasterFollowBO>();
                if (_Ds != null)
                {
                    // Convert.ToInt32 throws on a DBNull Id, BranchId, AgendaId or StaffId, ending
                    // the call in the catch. String columns turn DBNull into "".
                    if (_Ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow drow in _Ds.Tables[0].Rows)
                        {
                            objMeetingMasterFollowBOList.Add(new MeetingMasterFollowBO
                            {
                                Id = Convert.ToInt32(drow["Id"]),
                                BranchId = Convert.ToInt32(drow["BranchId"]),
                                AgendaId = Convert.ToInt32(drow["AgendaId"]),
                                FolowUpDate = Convert.ToString(drow["FolowUpDate"]),
                                WorkingDone = Convert.ToString(drow["WorkingDone"]),
                                Status = Convert.ToString(drow["Status"]),
                                StaffId = Convert.ToInt32(drow["StaffId"]),
                                StaffName = Convert.ToString(drow["StaffName"]),
                            });
                        }

                        objResponse.responseObject = objMeetingMasterFollowBOList;
                        objResponse.responseCode = sRcode;
                        // RecordCount equals the number of rows mapped into the list.
                        objResponse.RecordCount = _Ds.Tables[0].Rows.Count;
                        objResponse.responseMessage = sRmsg;
                    }
                    else
                    {
                        // With no rows, the procedure's code and message still pass through with
                        // RecordCount 0 and responseObject unset, so an empty result is not itself
                        // reported as a failure.
                        objResponse.responseCode = sRcode;
                        objResponse.responseMessage = sRmsg;
                        objResponse.RecordCount = 0;
                    }

                }


            }
            catch (Exception ex)
            {
                // The exception message replaces whatever the procedure reported, and
                // responseObject stays unset.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }

            return objResponse;
        }

    }
}
