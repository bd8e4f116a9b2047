/*
 * Reads the staff of one branch through the StaffListForMenuAssign stored procedure and returns
 * them as a response object. A caller takes the shared instance from _getInstance and calls
 * AddUpdateGetStaffListForMenuAssign. That method gets the connection string from the
 * application-wide "Setting" hashtable, sends Action and BranchId, and maps each row of the first
 * result table to a StaffListForMenuAssignBO. The procedure's @Rcode and @Rmessage outputs become
 * the response code and message, and any exception becomes code "0" with the exception text.
 */
using BusinessLayer.SuperAdmin.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.SuperAdmin.API
{
    public class StaffListForMenuAssign
    {
        private static StaffListForMenuAssign staffListForMenuAssign;
        /// <summary>
        /// Lazily creates one shared instance with no locking, so two first requests at once can
        /// each build their own; each call builds its own list rather than filling the list
        /// properties on it.
        /// </summary>
        public static StaffListForMenuAssign _getInstance
        {
            get
            {
                if (staffListForMenuAssign == null)
                {
                    staffListForMenuAssign = new StaffListForMenuAssign();
                }
                return staffListForMenuAssign;
            }
        }
        public List<StaffListForMenuAssignBO> objStaffListForMenuAssignBOList { get; set; }
        public List<StaffListForMenuAssignBO> objStaffListForMenuAssignImagesList { get; set; }
        /// <summary>
        /// Problems inside the try do not reach the caller as exceptions, so callers tell the
        /// outcome apart by responseCode, RecordCount and responseMessage. Action is passed through
        /// unchanged, so the procedure decides which rows come back.
        /// </summary>
        public ResponseStaffListForMenuAssignBO AddUpdateGetStaffListForMenuAssign(StaffListForMenuAssignBO objStaffListForMenuAssignBO)
        {
            ResponseStaffListForMenuAssignBO objresp = new ResponseStaffListForMenuAssignBO();
            try
            {
                Hashtable htApplication = new Hashtable();
                // This needs a live web request. Outside one, HttpContext.Current is null and the
                // resulting NullReferenceException lands in the catch below.
                htApplication = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdexecute = new CommandExecutor((string)htApplication["ConnectionString"], true);
                DataSet dsdata = new DataSet();
                string[] tableNames = new string[] { "StaffListForMenuAssign" };

                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);

                objParam.Add("@Action", DbType.String, objStaffListForMenuAssignBO.Action, ParameterDirection.Input);
                objParam.Add("@BranchId", DbType.Int32, objStaffListForMenuAssignBO.BranchId, ParameterDirection.Input);

                // These output parameters are filled by the procedure and read back after
                // ExecuteDataSet. The 0 and empty string here are only the values sent in.
                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmdexecute.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[StaffListForMenuAssign]", dsdata, tableNames, objParam); // Execute

                // Convert.ToString turns a null or DBNull output into an empty string, so a
                // procedure that never sets @Rcode yields responseCode "" rather than an error.
                string responseCode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));

                // The list is rebuilt on every call, local to the call, so concurrent calls on the
                // shared instance keep their own rows.
                List<StaffListForMenuAssignBO> objStaffListForMenuAssignBOList = new List<StaffListForMenuAssignBO>();

                if (dsdata != null)
                {
                    if (dsdata.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsdata.Tables[0].Rows)
                        {
                            // Text columns go through Convert.ToString, which maps DBNull to "".
                            // The Int32 columns BranchId, StaffId and CreatedBy throw on DBNull,
                            // which sends the whole call to the catch with code "0" and no rows
                            // returned.
                            objStaffListForMenuAssignBOList.Add(new StaffListForMenuAssignBO
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                StaffCode = Convert.ToString(dr["StaffCode"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                JoiningDate = Convert.ToString(dr["JoiningDate"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                AddressLine2 = Convert.ToString(dr["AddressLine2"]),
                                CreatedBy = Convert.ToInt32(dr["CreatedBy"]),
                            });
                        }
                        objresp.responseObject = objStaffListForMenuAssignBOList;
                        objresp.responseCode = responseCode;
                        // RecordCount equals the number of rows mapped, e.g. 12 rows from the
                        // procedure give a 12-item responseObject and RecordCount 12.
                        objresp.RecordCount = dsdata.Tables[0].Rows.Count;
                        objresp.responseMessage = responseMessage;
                    }
                    else
                    {
                        // With no rows, the procedure's own code and message are still returned,
                        // and RecordCount is 0. responseObject is not assigned on this path.
                        objresp.responseCode = responseCode;
                        objresp.responseMessage = responseMessage;
                        objresp.RecordCount = 0;
                    }
                }
            }
            catch(Exception Ex)
            {
                // Every exception gives code "0", whatever @Rcode would have been. responseObject
                // is not assigned here, so callers should check the code before reading the list.
                objresp.responseCode = "0";
                objresp.RecordCount = 0;
                objresp.responseMessage = Ex.Message;
            }

            return objresp;

        }
    }
}
