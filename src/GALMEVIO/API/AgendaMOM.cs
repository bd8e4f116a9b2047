/*
 * Runs one stored procedure that reads, updates or deletes a meeting agenda item, chosen by an
 * action string, and turns its result set and output code and message into a response object. The
 * connection string comes from a settings table held in the web application state, so the method
 * works only inside a live web request. Every failure, including a null action or a missing result
 * table, is caught and reported as response code "0" with the exception message, so callers
 * receive a response rather than an exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using BusinessLayer.GALMEVIO.BO;
using dal;

namespace BusinessLayer.GALMEVIO.API
{
    public class AgendaMOM
    {
        /// <summary>
        /// Backing field for the shared instance; it stays null until _getInstance is first read.
        /// </summary>
        private static AgendaMOM objectGetUpdateDeleteAgenda;
        /// <summary>
        /// Creates the instance on first access and returns that same object afterwards, so every
        /// caller using this property shares one AgendaMOM and its objAgendaMOMList.
        /// </summary>
        public static AgendaMOM _getInstance
        {
            get
            {
                if (objectGetUpdateDeleteAgenda == null)
                {
                    objectGetUpdateDeleteAgenda = new AgendaMOM();
                }
                return AgendaMOM.objectGetUpdateDeleteAgenda;
            }
        }
        /// <summary>
        /// Replaced with a new list on each GetUpdateDeleteAgendaMOM call and filled with that
        /// call's rows. On the shared instance it holds only the most recent call's rows.
        /// </summary>
        public List<AgendaMOMList> objAgendaMOMList { get; set; }

        public ResponseGetUpdateDeleteAgendaMOM GetUpdateDeleteAgendaMOM(GetUpdateDeleteAgendaDetailsBO objGetUpdateDeleteAgendaBO)
        {
            ResponseGetUpdateDeleteAgendaMOM objResponseGetUpdateDeleteAgenda = new ResponseGetUpdateDeleteAgendaMOM();
            try
            {
                DataSet ds = new DataSet();
                // Reads the "Setting" Hashtable from application state. HttpContext.Current is
                // null outside a request, and the exception that follows is caught below.
                Hashtable htSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExecutor = new CommandExecutor((string)htSetting["ConnectionString"], true);
                string[] TableNameArray = { "MeetingAgenda" };
                SpParameters Parms = new SpParameters(RdbmsType.SqlServer);
                Parms.Add("@Id", DbType.Int32, objGetUpdateDeleteAgendaBO.Id, ParameterDirection.Input);
                Parms.Add("@Action", DbType.String, objGetUpdateDeleteAgendaBO.Action, ParameterDirection.Input);
                // Only "get", "update" and "delete", compared case-insensitively, add @Agenda and
                // @AgendaDescription. "get" sends them as DBNull; any other action sends neither.
                if (objGetUpdateDeleteAgendaBO.Action.ToLower() == "get")
                {
                    Parms.Add("@Agenda", DbType.String, DBNull.Value, ParameterDirection.Input);
                    Parms.Add("@AgendaDescription", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objGetUpdateDeleteAgendaBO.Action.ToLower() == "update")
                {
                    Parms.Add("@Agenda", DbType.String, objGetUpdateDeleteAgendaBO.Agenda, ParameterDirection.Input);
                    Parms.Add("@AgendaDescription", DbType.String, objGetUpdateDeleteAgendaBO.AgendaDescription, ParameterDirection.Input);
                }
                else if (objGetUpdateDeleteAgendaBO.Action.ToLower() == "delete")
                {
                    Parms.Add("@Agenda", DbType.String, objGetUpdateDeleteAgendaBO.Agenda, ParameterDirection.Input);
                    Parms.Add("@AgendaDescription", DbType.String, objGetUpdateDeleteAgendaBO.AgendaDescription, ParameterDirection.Input);
                }
                // Both output parameters are registered before execution so their values can be
                // read back once the procedure returns.
                Parms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                Parms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "examptc.GetUpdateDeleteAgendaMOM", ds, TableNameArray, Parms);
                string rCode = Convert.ToString(Parms.GetOutputParamValue("@Rcode"));
                string rMsg = Convert.ToString(Parms.GetOutputParamValue("@Rmessage"));
                objResponseGetUpdateDeleteAgenda.responseCode = rCode;
                // Set before the row check. If the procedure returns no table at all, ds.Tables[0]
                // throws and the catch block reports the failure.
                objResponseGetUpdateDeleteAgenda.RecordCount = ds.Tables[0].Rows.Count;
                objResponseGetUpdateDeleteAgenda.responseMessage = rMsg;
                List<AgendaMOMList> agendaList = new List<AgendaMOMList>();
                objAgendaMOMList = agendaList;
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            agendaList.Add(new AgendaMOMList()
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                Agenda = Convert.ToString(dr["Agenda"]),
                                AgendaDescription = Convert.ToString(dr["AgendaDescription"]),
                            });
                        }

                        // Wraps the mapped rows in a single-element list. For example, three
                        // returned rows give one business object whose AgendaMOMList holds three
                        // entries.
                        List<GetUpdateDeleteAgendaDetailsBO> objGetUpdateDeleteAgendaDetailsBO = new List<GetUpdateDeleteAgendaDetailsBO>();
                        objGetUpdateDeleteAgendaDetailsBO.Add(new GetUpdateDeleteAgendaDetailsBO()
                        {
                            AgendaMOMList = agendaList
                        });
                        objResponseGetUpdateDeleteAgenda.responseCode = rCode;
                        objResponseGetUpdateDeleteAgenda.responseMessage = rMsg;
                        objResponseGetUpdateDeleteAgenda.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseGetUpdateDeleteAgenda.responseObject = objGetUpdateDeleteAgendaDetailsBO;
                    }
                    else
                    {
                        // For an empty result, the procedure's own code and message are
                        // overwritten with "0" and this fixed text, and responseObject is left
                        // unset.
                        objResponseGetUpdateDeleteAgenda.responseMessage = "Record not exist in database";
                        objResponseGetUpdateDeleteAgenda.RecordCount = 0;
                        objResponseGetUpdateDeleteAgenda.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                // Code "0" is also used for an empty result, so callers cannot tell an exception
                // from "no rows" by the code alone.
                objResponseGetUpdateDeleteAgenda.responseCode = "0";
                objResponseGetUpdateDeleteAgenda.RecordCount = 0;
                objResponseGetUpdateDeleteAgenda.responseMessage = ex.Message;
            }
            return objResponseGetUpdateDeleteAgenda;
        }
    }
}
