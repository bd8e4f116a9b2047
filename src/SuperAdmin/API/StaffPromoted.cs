/*
 * Reads and writes staff promotion data through two stored procedures that share the same setup: a
 * connection string from the application "Setting" hashtable, @Rcode/@Rmessage outputs, and a
 * catch that returns code "0". AddUpdateGetStaffPromoted lists promotion records for a branch and
 * maps each row to a StaffPromotedBO. AddStaffPromoted sends an action with an old branch, a new
 * branch and a staff id string. Instead of mapping columns, it returns the procedure's whole first
 * result table as JSON inside one BO. Both methods are called on the shared instance from
 * _getInstance and keep their results local to the call.
 */
using BusinessLayer.SuperAdmin.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using Newtonsoft.Json;

namespace BusinessLayer.SuperAdmin.API
{
    public class StaffPromoted
    {
        private static StaffPromoted staffPromoted;
        /// <summary>
        /// Same unlocked lazy singleton as the other API classes; each call builds its own list, so
        /// objStaffPromotedBOList is not filled.
        /// </summary>
        public static StaffPromoted _getInstance
        {
            get
            {
                if (staffPromoted == null)
                {
                    staffPromoted = new StaffPromoted();
                }
                return staffPromoted;
            }
        }
        public List<StaffPromotedBO> objStaffPromotedBOList { get; set; }
        /// <summary>
        /// Lists promotion rows for one branch. CreatedBy and IsActive come from the caller, while
        /// PromoteId is always sent as SQL NULL, so this method never asks for one specific
        /// promotion.
        /// </summary>
        public ResponseStaffPromotedBO AddUpdateGetStaffPromoted(StaffPromotedBO objStaffPromotedBO)
        {
            ResponseStaffPromotedBO objresp = new ResponseStaffPromotedBO();
            try
            {
                Hashtable htApplication = new Hashtable();
                htApplication = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdexecute = new CommandExecutor((string)htApplication["ConnectionString"], true);
                DataSet dsdata = new DataSet();
                // The result table is read by index 0 below, so this name does not affect the
                // mapping.
                string[] tableNames = new string[] { "staff Promoted" }; /* Data Table */

                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);

                objParam.Add("@BranchId", DbType.Int32, objStaffPromotedBO.BranchId, ParameterDirection.Input);
                objParam.Add("@PromoteId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                objParam.Add("@CreatedBy", DbType.Int32, objStaffPromotedBO.CreatedBy, ParameterDirection.Input);
                objParam.Add("@IsActive", DbType.Int32, objStaffPromotedBO.IsActive, ParameterDirection.Input);

                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmdexecute.ExecuteDataSet(CommandType.StoredProcedure, "Dbo.StaffPromoted", dsdata, tableNames, objParam);

                string responseCode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));

                List<StaffPromotedBO> objStaffPromotedBOList = new List<StaffPromotedBO>();

                if (dsdata != null)
                {
                    if (dsdata.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsdata.Tables[0].Rows)
                        {
                            // Only four columns are mapped, and other BO properties keep their
                            // defaults. PromoteId, BranchId and IsActive throw on DBNull, which
                            // sends the call to the catch. CreatedOn becomes text through
                            // Convert.ToString, so if the column is a datetime it is formatted
                            // with the server's current culture.
                            objStaffPromotedBOList.Add(new StaffPromotedBO
                            {
                                PromoteId = Convert.ToInt32(dr["PromoteId"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                CreatedOn =  Convert.ToString(dr["CreatedOn"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                            });
                        }
                        objresp.responseObject = objStaffPromotedBOList;
                        objresp.responseCode = responseCode;
                        // RecordCount is the row count of the first table and matches the list
                        // length on this path.
                        objresp.RecordCount = dsdata.Tables[0].Rows.Count;
                        objresp.responseMessage = responseMessage;
                    }
                    else
                    {
                        // With no rows, the procedure's code and message pass through, RecordCount
                        // is 0 and responseObject is left unassigned.
                        objresp.responseCode = responseCode;
                        objresp.responseMessage = responseMessage;
                        objresp.RecordCount = 0;
                    }
                }
            }
            catch (Exception Ex)
            {
                // Any exception, including a missing application setting, yields code "0" and the
                // exception text, with no list.
                objresp.responseCode = "0";
                objresp.RecordCount = 0;
                objresp.responseMessage = Ex.Message;
            }

            return objresp;

        }
        /// <summary>
        /// Sends the caller's Action, OldBranchId, NewBranchId and StaffIdList. StaffIdList travels
        /// as one string, and how it is split is left to the procedure. The result is not mapped
        /// column by column.
        /// </summary>
        public ResponseStaffPromotedBO AddStaffPromoted(StaffPromotedBO objStaffPromotedBO)
        {
            ResponseStaffPromotedBO objresp = new ResponseStaffPromotedBO();
            try
            {
                Hashtable htApplication = new Hashtable();
                htApplication = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdexecute = new CommandExecutor((string)htApplication["ConnectionString"], true);
                DataSet dsdata = new DataSet();
                string[] tableNames = new string[] { "staff Promoted" }; /* Data Table */

                SpParameters objParam = new SpParameters(RdbmsType.SqlServer); 
                objParam.Add("@Action", DbType.String, objStaffPromotedBO.Action, ParameterDirection.Input);
                objParam.Add("@OldBranchId", DbType.Int32, objStaffPromotedBO.OldBranchId, ParameterDirection.Input);
                objParam.Add("@NewBranchId", DbType.Int32, objStaffPromotedBO.NewBranchId, ParameterDirection.Input);
                objParam.Add("@StaffIdList", DbType.String, objStaffPromotedBO.StaffIdList, ParameterDirection.Input);

                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmdexecute.ExecuteDataSet(CommandType.StoredProcedure, "dbo.AddStaffPromoted", dsdata, tableNames, objParam);

                string responseCode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));

                List<StaffPromotedBO> objStaffPromotedBOList = new List<StaffPromotedBO>();

                if (dsdata != null)
                {
                    // JsonConvert writes a DataTable as a JSON array with one object per row keyed
                    // by column name, e.g. two rows give "[{...},{...}]" and no rows give "[]".
                    // Here StaffIdList carries that output, not the input list.
                    objStaffPromotedBOList.Add(new StaffPromotedBO
                    {                         
                        StaffIdList = JsonConvert.SerializeObject(dsdata.Tables[0])
                    });
                    // responseObject always holds exactly one BO on this path, even when the table
                    // is empty. Callers use RecordCount for the row count, e.g. 0 rows give one BO
                    // holding "[]" and RecordCount 0.
                    objresp.responseObject = objStaffPromotedBOList;
                    objresp.responseCode = responseCode;
                    objresp.RecordCount = dsdata.Tables[0].Rows.Count;
                    objresp.responseMessage = responseMessage;
                }
            }
            catch (Exception Ex)
            {
                // Errors are reported the same way as in the listing method.
                objresp.responseCode = "0";
                objresp.RecordCount = 0;
                objresp.responseMessage = Ex.Message;
            }

            return objresp;

        }
    }
}
