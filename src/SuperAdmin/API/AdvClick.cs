/*
 * Records and lists advertisement clicks through one stored procedure whose Action parameter
 * selects the operation. The method sends the same set of parameter names for every action but
 * fills them differently. Save and update carry the click's fields, while any other action keeps
 * only AppAccessId and BranchId and nulls the rest. After execution it reads the @Rcode and
 * @Rmessage outputs, maps the first returned table into AdvClickBO objects and packs everything
 * into a ResponseAdvClickBO. Failures become code "0" with the exception message.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.SuperAdmin.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.SuperAdmin.API
{
    public class AdvClick
    {
        private static AdvClick advClick;
        /// <summary>
        /// Lazily creates one shared instance on first access and returns it to every later caller.
        /// </summary>
        public static AdvClick _getInstance
        {
            get
            {
                if (advClick == null)
                {
                    advClick = new AdvClick();
                }
                return advClick;
            }
        }
        public List<AdvClickBO> objAdvClickBOList { get; set; }
        public List<AdvClickBO> objAdvClickImagesList { get; set; }
        public ResponseAdvClickBO AddUpdateGetAdvClick(AdvClickBO objAdvClickBO)
        {
            ResponseAdvClickBO objResponse = new ResponseAdvClickBO();
            try
            {
                Hashtable ht = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmd = new CommandExecutor((string)ht["ConnectionString"], true);
                DataSet ds = new DataSet();
                // Names the table that the DataSet fill creates; the mapping below reads that
                // table by index 0, not by this name.
                String[] arrytable = { "AdvClick" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objAdvClickBO.Action, ParameterDirection.Input);
                // Action is compared in lower case, so "Save" and "SAVE" both match. A null Action
                // throws here and is answered by the catch block with code "0".
                if (objAdvClickBO.Action.ToLower() == "save" || objAdvClickBO.Action.ToLower() == "update")
                {
                    if (objAdvClickBO.Action.ToLower() == "save")
                    {
                        // Save sends ClickId as null and update sends the caller's value; the
                        // remaining fields are sent the same way for both.
                        objSpParameters.Add("@ClickId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@ClickId", DbType.Int32, objAdvClickBO.ClickId, ParameterDirection.Input);
                    }
                    objSpParameters.Add("@ClickTime", DbType.String, objAdvClickBO.ClickTime, ParameterDirection.Input);
                    objSpParameters.Add("@AppAccessId", DbType.String, objAdvClickBO.AppAccessId, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.String, objAdvClickBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@AdvId", DbType.Int32, objAdvClickBO.AdvId, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.String, objAdvClickBO.IsActive, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, objAdvClickBO.CreatedBy, ParameterDirection.Input);
                }
                else
                {
                    // For any other action, only AppAccessId and BranchId carry request values, so
                    // they are the only inputs the procedure can select rows by. Every other
                    // parameter is DBNull.
                    objSpParameters.Add("@ClickId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ClickTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@AdvId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@AppAccessId", DbType.String, objAdvClickBO.AppAccessId, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.String, objAdvClickBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                objSpParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Output parameters are read only after this call completes, since the procedure
                // sets them during execution.
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[AddUpdateGetAdvClick]", ds, arrytable, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmsg = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                // The list is local to the call, so concurrent requests on the shared instance keep
                // their own rows. The response carries its reference.
                List<AdvClickBO> objAdvClickBOList = new List<AdvClickBO>();
                if (ds != null)
                {
                    // Expects the procedure to return at least one result set. With none,
                    // Tables[0] throws and the catch block reports code "0".
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Each row is mapped column by column. A DBNull in ClickId, IsActive or
                        // CreatedBy makes Convert.ToInt32 throw, which fails the whole call with
                        // code "0".
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            objAdvClickBOList.Add(new AdvClickBO()
                            {
                                ClickId = Convert.ToInt32(row["ClickId"]),
                                AdvId = Convert.ToString(row["AdvId"]),
                                AppAccessId = Convert.ToString(row["AppAccessId"]),
                                BranchId = Convert.ToString(row["BranchId"]),
                                AdvImage = Convert.ToString(row["AdvImage"]),
                                ClickTime = Convert.ToString(row["ClickTime"]),
                                IsActive = Convert.ToInt32(row["IsActive"]),
                                CreatedBy = Convert.ToInt32(row["CreatedBy"]),
                                IpAddress = Convert.ToString(row["IpAddress"]),
                                CreatedOn = Convert.ToString(row["CreatedOn"])
                            });
                        }
                        objResponse.responseObject = objAdvClickBOList; ;
                        objResponse.responseCode = Rcode; ;
                        // RecordCount equals the number of mapped rows: for example, 4 rows give 4
                        // entries and a RecordCount of 4.
                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseMessage = Rmsg;
                    }
                    else
                    {
                        // With no rows, responseObject is not assigned here, and the procedure's
                        // code and message are passed through unchanged.
                        objResponse.responseCode = Rcode;
                        objResponse.responseMessage = Rmsg;
                        objResponse.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
    }
}
