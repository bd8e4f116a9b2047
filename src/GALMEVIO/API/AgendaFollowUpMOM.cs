/*
 * Runs one stored procedure that reads, updates or deletes an agenda follow-up entry, picked by
 * the Action text in the request, and turns its first result table into a response object. Callers
 * reach the shared instance through _getInstance and call GetUpdateDeleteFollowUpMOM. That method
 * builds the parameter set for the chosen action, executes the procedure and reads its two output
 * values. It then maps each returned row into an AgendaFollowUpList item. Any exception raised
 * inside the method's try block, from date parsing through the database call to row mapping, ends
 * in its catch. Callers then get a response with code "0" and the exception text rather than an
 * exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using BusinessLayer.GALMEVIO.BO;
using System.Web;
using dal;

namespace BusinessLayer.GALMEVIO.API
{
    public class AgendaFollowUpMOM
    {
        private static AgendaFollowUpMOM objectGetUpdateDeleteAgendaFollowUp;
        /// <summary>
        /// The getter creates the instance on first access and returns that same object afterwards,
        /// so every caller that goes through this property shares one object.
        /// </summary>
        public static AgendaFollowUpMOM _getInstance
        {
            get
            {
                if (objectGetUpdateDeleteAgendaFollowUp == null)
                {
                    objectGetUpdateDeleteAgendaFollowUp = new AgendaFollowUpMOM();
                }

                return objectGetUpdateDeleteAgendaFollowUp;
            }
        }

        public List<AgendaFollowUpList> objAgendaFollowUpList { get; set; }
        public ResponseGetUpdateDeleteFollowUpMOM GetUpdateDeleteFollowUpMOM(GetUpdateDeleteFollowUpDetailsBO objGetUpdateDeleteFollowUpBO)
        {
            ResponseGetUpdateDeleteFollowUpMOM objResponseGetUpdateDeleteFollowUpBO = new ResponseGetUpdateDeleteFollowUpMOM();
            try
            {
                DataSet ds = new DataSet();
                Hashtable htParam = new Hashtable();
                // The connection string comes from the application-level "Setting" Hashtable under
                // "ConnectionString". Outside an HTTP request, or without a "Setting" entry, this
                // line throws, and the catch reports it as code "0".
                CommandExecutor dBUtility = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                // This names the single result table, but the mapping below reads it by index 0,
                // not by this name.
                String[] tables = new string[] { "AgendaFollowUp" };
                SpParameters oParams = new SpParameters(RdbmsType.SqlServer);
                oParams.Add("@Id", System.Data.DbType.Int32, Convert.ToInt32(objGetUpdateDeleteFollowUpBO.Id), ParameterDirection.Input);
                oParams.Add("@Action", System.Data.DbType.String, Convert.ToString(objGetUpdateDeleteFollowUpBO.Action), ParameterDirection.Input);
                // A null Action makes ToLower throw, which the catch turns into code "0" with the
                // exception message.
                if (objGetUpdateDeleteFollowUpBO.Action.ToLower() == "get")
                {
                    oParams.Add("@FolowUpDate", System.Data.DbType.String, DBNull.Value, ParameterDirection.Input);
                    oParams.Add("@WorkingDone", System.Data.DbType.String, DBNull.Value, ParameterDirection.Input);
                    oParams.Add("@Status", System.Data.DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objGetUpdateDeleteFollowUpBO.Action.ToLower() == "update")
                {
                    // The request date must match dd-MM-yyyy exactly (two-digit day and month,
                    // dashes, four-digit year), or ParseExact throws FormatException. It is
                    // re-sent as text in yyyy-MM-dd order, so day and month move behind the year.
                    DateTime dateTime =  DateTime.ParseExact(objGetUpdateDeleteFollowUpBO.FolowUpDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    oParams.Add("@FolowUpDate", System.Data.DbType.String, Convert.ToString(dateTime.ToString("yyyy-MM-dd")), ParameterDirection.Input);
                    oParams.Add("@WorkingDone", System.Data.DbType.String, Convert.ToString(objGetUpdateDeleteFollowUpBO.WorkingDone), ParameterDirection.Input);
                    oParams.Add("@Status", System.Data.DbType.String, Convert.ToString(objGetUpdateDeleteFollowUpBO.Status), ParameterDirection.Input);
                }
                else if(objGetUpdateDeleteFollowUpBO.Action.ToLower()=="delete")
                {
                    // Delete parses and sends the same three values as update, so a delete request
                    // must also carry a date in dd-MM-yyyy form or it fails before reaching the
                    // database.
                    DateTime dateTime = DateTime.ParseExact(objGetUpdateDeleteFollowUpBO.FolowUpDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    oParams.Add("@FolowUpDate", System.Data.DbType.String, Convert.ToString(dateTime.ToString("yyyy-MM-dd")), ParameterDirection.Input);
                    oParams.Add("@WorkingDone", System.Data.DbType.String, Convert.ToString(objGetUpdateDeleteFollowUpBO.WorkingDone), ParameterDirection.Input);
                    oParams.Add("@Status", System.Data.DbType.String, Convert.ToString(objGetUpdateDeleteFollowUpBO.Status), ParameterDirection.Input);
                }
               
                // The output parameters are seeded with an empty message and 0, and are read back
                // by name once the call returns.
                oParams.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);
                oParams.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                dBUtility.ExecuteDataSet(CommandType.StoredProcedure, "examptc.GetUpdateDeleteAgendaFollowUpMOM", ds, tables, oParams);
                // Convert.ToString turns a null or DBNull output into an empty string, so these
                // two values are never null.
                string Rcode = Convert.ToString(oParams.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(oParams.GetOutputParamValue("@Rmessage"));
                // These values stand when rows come back. For an empty table, the else branch
                // below replaces them. If the procedure returns no result set at all, Tables[0]
                // throws and the catch reports it.
                objResponseGetUpdateDeleteFollowUpBO.responseCode = Rcode;
                objResponseGetUpdateDeleteFollowUpBO.RecordCount = ds.Tables[0].Rows.Count;
                objResponseGetUpdateDeleteFollowUpBO.responseMessage = Rmessage;
                List<AgendaFollowUpList> objAgendaFollowUpList = new List<AgendaFollowUpList>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Each row becomes one item. A DBNull Id makes Convert.ToInt32 throw and
                        // abandons the whole mapping through the catch, while null text columns
                        // become empty strings.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objAgendaFollowUpList.Add(new AgendaFollowUpList
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                FolowUpDate = Convert.ToString(dr["FolowUpDate"]),
                                WorkingDone = Convert.ToString(dr["WorkingDone"]),
                                Status = Convert.ToString(dr["Status"]),
                            });
                        }
                        // The items are wrapped in a one-element list of request objects whose
                        // only filled member is AgendaFollowUpList; this is the shape callers read
                        // from responseObject.
                        List<GetUpdateDeleteFollowUpDetailsBO> objGetUpdateDeleteFollowUpDetailsBOList = new List<GetUpdateDeleteFollowUpDetailsBO>(); objGetUpdateDeleteFollowUpDetailsBOList.Add(new GetUpdateDeleteFollowUpDetailsBO
                        {
                            AgendaFollowUpList = objAgendaFollowUpList
                        });
                        objResponseGetUpdateDeleteFollowUpBO.responseCode = Rcode;
                        objResponseGetUpdateDeleteFollowUpBO.responseMessage = Rmessage;
                        objResponseGetUpdateDeleteFollowUpBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseGetUpdateDeleteFollowUpBO.responseObject = objGetUpdateDeleteFollowUpDetailsBOList;
                    }
                    else
                    {
                        // An empty first table is reported as code "0" with a fixed message,
                        // whatever the procedure put in its outputs, and responseObject is left
                        // unset.
                        objResponseGetUpdateDeleteFollowUpBO.responseMessage = "Record not exist in database";
                        objResponseGetUpdateDeleteFollowUpBO.RecordCount = 0;
                        objResponseGetUpdateDeleteFollowUpBO.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure becomes code "0", a zero count and the exception text.
                // responseObject is not assigned here.
                objResponseGetUpdateDeleteFollowUpBO.responseCode = "0";
                objResponseGetUpdateDeleteFollowUpBO.RecordCount = 0;
                objResponseGetUpdateDeleteFollowUpBO.responseMessage = ex.Message;
            }

            return objResponseGetUpdateDeleteFollowUpBO;

        }
    }
}
