/*
 * Looks up the staff assigned to a follow-up agenda by calling the
 * examptc.GetAgendaFollowUpStaffList stored procedure and turning its first result table into a
 * response object. GetFollowUpStaffList builds the procedure parameters from the request and runs
 * the procedure through CommandExecutor. It then reads back the @Rcode and @Rmessage outputs and
 * maps each row to a FollowUpStaffList entry. A failure inside the method, including a missing
 * request context or a bad row, is caught and returned as code "0" with the exception message.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using dal;
using System.Web;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Net.Http;
using BusinessLayer.CommonClass;

using BusinessLayer.GALMEVIO.BO;

namespace BusinessLayer.GALMEVIO.API
{
    public class AgendaFollowStaff
    {

        
        private static AgendaFollowStaff objectGetAgendaFollowUpStaff = null;
        /// <summary>
        /// Shared instance; GetFollowUpStaffList builds its own list per call.
        /// </summary>
        public static AgendaFollowStaff _getInstance
        {
            get
            {
                if (objectGetAgendaFollowUpStaff == null)
                {
                    objectGetAgendaFollowUpStaff = new AgendaFollowStaff();
                }
                return objectGetAgendaFollowUpStaff;
            }
        }
        
        public List<FollowUpStaffList> objFollowUpStaffList { get; set; }
        
        /// <summary>
        /// Returns the procedure's code and message with a single wrapper whose FollowUpStaffList
        /// holds one entry per row. For example, three rows give RecordCount 3 and one wrapper with
        /// three entries. An empty table replaces the message with a fixed not-found text and
        /// forces the code to "0".
        /// </summary>
        public ResponseGetFollowUpStaffListBO GetFollowUpStaffList(GetFollowUpStaffListBO objGetFollowUpListBO)
        {
            ResponseGetFollowUpStaffListBO obj = new ResponseGetFollowUpStaffListBO();
            
            try
            {

                DataSet dsInsertTrack = new DataSet();
                Hashtable hashtable = new Hashtable();
                // The connection string comes from the "Setting" hashtable in application state,
                // so this needs a live HTTP request. Outside one, HttpContext.Current is null, the
                // lookup throws, and the catch block answers.
                CommandExecutor objCommandExecutor = new CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                string[] aColumnName = { "AssignedMomAgenda" };
                SpParameters paramGetAgendaFollowUpStaffList = new SpParameters(RdbmsType.SqlServer);
                paramGetAgendaFollowUpStaffList.Add("@Action", DbType.String, objGetFollowUpListBO.Action, ParameterDirection.Input);
                // The action is compared in lower case. For any action other than get, the branch
                // and agenda ids are not added, so the procedure receives only @Action and the two
                // outputs. A null Action throws here and ends in the catch block.
                if(objGetFollowUpListBO.Action.ToLower() == "get")
                {
                   
                    paramGetAgendaFollowUpStaffList.Add("@BranchId", DbType.Int32, objGetFollowUpListBO.BranchId, ParameterDirection.Input);
                    paramGetAgendaFollowUpStaffList.Add("@AgendaId", DbType.Int32, objGetFollowUpListBO.AgendaId, ParameterDirection.Input);
                }
                paramGetAgendaFollowUpStaffList.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                paramGetAgendaFollowUpStaffList.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "examptc.GetAgendaFollowUpStaffList", dsInsertTrack, aColumnName, paramGetAgendaFollowUpStaffList);
                // Outputs are read only after ExecuteDataSet returns. Convert.ToString gives an
                // empty string for null or DBNull rather than throwing.
                string status = Convert.ToString(paramGetAgendaFollowUpStaffList.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(paramGetAgendaFollowUpStaffList.GetOutputParamValue("@Rmessage"));
                obj.responseCode = status;
                obj.RecordCount = dsInsertTrack.Tables[0].Rows.Count;
                obj.responseMessage = message;
                List<FollowUpStaffList> objFollowUpStaffList = new List<FollowUpStaffList>();
                if (dsInsertTrack != null)
                {
                    if (dsInsertTrack.Tables[0].Rows.Count > 0)
                    {
                        
                        foreach (DataRow dtrw in dsInsertTrack.Tables[0].Rows)
                        {
                            // Convert.ToInt32 throws on a DBNull AssignTo, which abandons the
                            // whole list and returns the catch response. A DBNull AssignToStaff
                            // becomes an empty string.
                            objFollowUpStaffList.Add(new FollowUpStaffList()
                            {
                                AssignTo = Convert.ToInt32(dtrw["AssignTo"]),
                                AssignToStaff = Convert.ToString(dtrw["AssignToStaff"])                                
                            });
                        }
                        var lstresp = new List<GetFollowUpStaffListBO> { new GetFollowUpStaffListBO { FollowUpStaffList = objFollowUpStaffList } };
                        obj.responseCode = status;
                        obj.responseMessage = message;
                        obj.RecordCount = dsInsertTrack.Tables[0].Rows.Count;
                        obj.responseObject = lstresp;
                    }
                    else
                    {
                        obj.responseMessage = "Record not exist in database";
                        obj.RecordCount = 0;
                        obj.responseCode = "0";
                    }
                }
            }
            catch(Exception ex)
			{
                obj.responseCode = "0";
                obj.RecordCount = 0;
                obj.responseMessage = ex.Message;
            }
            return obj;            
        }
    }
}
