/*
 * Saves, updates or reads a branch's fine settings through the Fee.AddUpdateGetFineSetting stored
 * procedure. A setting holds a fine mode, what it applies to and an active flag.
 * SaveUpdateGetFineSetting chooses parameters from the request's Action and turns the textual
 * active flag into 1 or 0. It then runs the procedure, reads @Rcode and @Rmessage, and maps the
 * first returned table into FineSettingList entries inside one FineSettingBO. Exceptions end as
 * code "0" with the exception message.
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
using System.Diagnostics;
using BusinessLayer.CommonClass;

using BusinessLayer.GALMEVIO.BO;

namespace BusinessLayer.GALMEVIO.API
{
    public class FineSetting
    {
        private static FineSetting fineSetting = null;
        /// <summary>
        /// Shared instance; each call builds its own list rather than objFineSettingList below.
        /// </summary>
        public static FineSetting _getInstance
        {
            get
            {
                if (fineSetting == null)
                {
                    fineSetting = new FineSetting();
                }
                return fineSetting;
            }
        }
        public List<FineSettingList> objFineSettingList { get; set; }
        public ResponseFineSettingBO SaveUpdateGetFineSetting(FineSettingBO objFineSettingBO)
        {
            ResponseFineSettingBO obj = new ResponseFineSettingBO();
            try
            {
                DataSet dsInsertTrack = new DataSet();
                DataTable dt = new DataTable();
                Hashtable hashtable = new Hashtable();
                // The connection string is taken from the "Setting" hashtable in application
                // state, so a call outside an HTTP request throws into the catch block.
                CommandExecutor objCommandExecutor = new CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                DataSet datasetResults = new DataSet();
                string[] aColumnName = { "Fine Setting" };
                SpParameters paramGetFineSetting = new SpParameters(RdbmsType.SqlServer);
                paramGetFineSetting.Add("@Action", DbType.String, objFineSettingBO.Action, ParameterDirection.Input);
                // The text locals start empty and the ints at zero. An empty fineSettingList
                // therefore sends empty mode and apply-for text, id 0, creator 0 and an inactive
                // flag.
                string FineMode = "";
                string ApplyFor = "";
                string IsActive = "";
                int BranchId = 0;
                int FineSettingId = 0;
                int CreatedBy = 0;
                // Action is lowercased before matching. A null Action or a null fineSettingList
                // throws and is answered by the catch block.
                if (objFineSettingBO.Action.ToLower() == "save")
                {
                    // Each item overwrites the locals, so only the last item in fineSettingList is
                    // sent. FineSettingId is read, but save passes DBNull for it instead.
                    foreach (var item in objFineSettingBO.fineSettingList)
                    {                       
                        BranchId = item.BranchId;
                        FineSettingId = item.FineSettingId;
                        FineMode = item.FineMode;
                        ApplyFor = item.ApplyFor;
                        IsActive = item.IsActive;                        
                        CreatedBy = item.CreatedBy;                        
                    }
                    paramGetFineSetting.Add("@FineSettingId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paramGetFineSetting.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    paramGetFineSetting.Add("@FineMode", DbType.String, FineMode, ParameterDirection.Input);
                    paramGetFineSetting.Add("@ApplyFor", DbType.String, ApplyFor, ParameterDirection.Input);
                    paramGetFineSetting.Add("@CreatedBy", DbType.Int32, CreatedBy, ParameterDirection.Input);
                    // Only the text "active", in any case, becomes 1. Anything else, such as
                    // "Inactive" or an empty string, becomes 0, and a null IsActive throws in
                    // ToLower.
                    if (IsActive.ToLower() == "active")
                    {
                        paramGetFineSetting.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        paramGetFineSetting.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    paramGetFineSetting.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objFineSettingBO.Action.ToLower() == "update")
                {
                    foreach (var item in objFineSettingBO.fineSettingList)
                    {
                        BranchId = item.BranchId;
                        FineSettingId = item.FineSettingId;
                        FineMode = item.FineMode;
                        ApplyFor = item.ApplyFor;
                        IsActive = item.IsActive;
                        CreatedBy = item.CreatedBy;
                    }
                    // Update sends the last item's FineSettingId and otherwise carries the same
                    // values as save.
                    paramGetFineSetting.Add("@FineSettingId", DbType.Int32, FineSettingId, ParameterDirection.Input);
                    paramGetFineSetting.Add("@FineMode", DbType.String, FineMode, ParameterDirection.Input);
                    paramGetFineSetting.Add("@ApplyFor", DbType.String, ApplyFor, ParameterDirection.Input);
                    paramGetFineSetting.Add("@BranchId", DbType.String, BranchId, ParameterDirection.Input);
                    paramGetFineSetting.Add("@CreatedBy", DbType.Int32, CreatedBy, ParameterDirection.Input);
                    if (IsActive.ToLower() == "active")
                    {
                        paramGetFineSetting.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        paramGetFineSetting.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    paramGetFineSetting.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objFineSettingBO.Action.ToLower() == "get")
                {
                    // Get needs only the last item's BranchId; every other input goes as DBNull.
                    foreach (var item in objFineSettingBO.fineSettingList)
                    {
                        BranchId = item.BranchId;
                    }
                    paramGetFineSetting.Add("@FineSettingId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paramGetFineSetting.Add("@FineMode", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramGetFineSetting.Add("@ApplyFor", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramGetFineSetting.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    paramGetFineSetting.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paramGetFineSetting.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);                   
                    paramGetFineSetting.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                paramGetFineSetting.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                paramGetFineSetting.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The outputs are read only after ExecuteDataSet returns. The first result table
                // becomes the response whatever the action was.
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.AddUpdateGetFineSetting", dsInsertTrack, aColumnName, paramGetFineSetting);
                string status = Convert.ToString(paramGetFineSetting.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(paramGetFineSetting.GetOutputParamValue("@Rmessage"));
                // This local list hides the property of the same name inside the method. The rows
                // built here go only into the response, never into the instance property.
                List<FineSettingList> objFineSettingList = new List<FineSettingList>();
                if (dsInsertTrack != null)
                {
                    // No rows replaces the procedure's code and message with "0" and a fixed
                    // not-found text, including after a save or update that returns nothing.
                    if (dsInsertTrack.Tables[0].Rows.Count > 0)
                    {
                        
                        foreach (DataRow dtrw in dsInsertTrack.Tables[0].Rows)
                        {
                            // IsActive is returned as Convert.ToString of the column value, with
                            // no mapping back to the request's "active" wording. A DBNull in any
                            // integer column throws and sends the whole call to the catch block.
                            objFineSettingList.Add(new FineSettingList()
                            {
                                BranchId = Convert.ToInt32(dtrw["BranchId"]),
                                FineSettingId = Convert.ToInt32(dtrw["FineSettingId"]),
                                FineMode = Convert.ToString(dtrw["FineMode"]),
                                ApplyFor = Convert.ToString(dtrw["ApplyFor"]),
                                CreatedBy = Convert.ToInt32(dtrw["CreatedBy"]),
                                IsActive = Convert.ToString(dtrw["IsActive"]),
                                CreatedOn = Convert.ToString(dtrw["CreatedOn"])                               
                            });
                        }
                        // All rows go into one FineSettingBO. For example, two settings give
                        // RecordCount 2 and one wrapper holding both.
                        var lstresp = new List<FineSettingBO> { new FineSettingBO { fineSettingList = objFineSettingList } };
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
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                // RecordCount and responseObject are left unset on failure.
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
            }
            return obj;
        }
    }
}
