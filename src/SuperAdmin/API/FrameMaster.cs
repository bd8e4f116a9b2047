/*
 * Sends a frame create, update, lookup, delete or remove request from a single business object to
 * one stored procedure, and converts what the procedure returns into a response object. The
 * lowercased Action picks which request fields become parameter values; every other parameter goes
 * as DBNull. After the call, the two output parameters supply the response code and message. Rows
 * in the first result table become a list of frame objects. Any exception inside the method comes
 * back as code "0" with the exception text.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.SuperAdmin.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Newtonsoft.Json;





namespace BusinessLayer.SuperAdmin.API
{
    public class FrameMaster
    {
        private static FrameMaster frameMaster;
        /// <summary>
        /// Creates the shared instance lazily on first read and returns that same instance
        /// afterwards; it has no lock around the null check.
        /// </summary>
        public static FrameMaster _getInstance
        {
            get 
            { 
                if (frameMaster == null)
                {
                    frameMaster = new FrameMaster();
                }
                return frameMaster;
            }
        }
        public List<FrameMasterBO> objFrameMasterBOList { get; set;}

        public ResponseFrameMasterBO AddUpdateGetFrameMaster(FrameMasterBO objFrameMasterBO)
        {
            ResponseFrameMasterBO objResponse = new ResponseFrameMasterBO();
            try
            {
                Hashtable hashtable = new Hashtable();
                // The connection string is read from the "Setting" hashtable in application state,
                // so this only works inside an HTTP request; outside one, HttpContext.Current is
                // null and the catch handles the exception.
                CommandExecutor cmdExecutor = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dataSet = new DataSet();
                // Gives the name "FrameMaster" to the first result table that ExecuteDataSet
                // fills.
                string[] strTables = { "FrameMaster" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objFrameMasterBO.Action, ParameterDirection.Input);
                // Action matching ignores case: "Save", "SAVE" and "save" all take this branch.
                if (objFrameMasterBO.Action.ToLower() == "save" || objFrameMasterBO.Action.ToLower() == "update" || objFrameMasterBO.Action.ToLower() == "savewebframe")
                {
                    // A new frame has no id yet, so "save" and "savewebframe" send @FrameId as
                    // DBNull; only "update" passes the caller's FrameId.
                    if (objFrameMasterBO.Action.ToLower() == "save" || objFrameMasterBO.Action.ToLower() == "savewebframe")
                    {
                        objSpParameters.Add("@FrameId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@FrameId", DbType.Int32, objFrameMasterBO.FrameId, ParameterDirection.Input);
                    }
                 
                    objSpParameters.Add("@FrameIds", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@FrameImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // Only the plural FrameImages value is sent when saving; the singular
                    // @FrameImage stays null here.
                    objSpParameters.Add("@FrameImages", DbType.String, objFrameMasterBO.FrameImages, ParameterDirection.Input);
                    objSpParameters.Add("@CategoryId", DbType.Int32, objFrameMasterBO.CategoryId, ParameterDirection.Input);
                    objSpParameters.Add("@ImageSpace", DbType.String, objFrameMasterBO.ImageSpace, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.String, objFrameMasterBO.IsActive, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.String, objFrameMasterBO.CreatedBy, ParameterDirection.Input);
                    objSpParameters.Add("@UpdatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@UpdatedBy", DbType.String, objFrameMasterBO.UpdatedBy, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);

                }
                else if (objFrameMasterBO.Action.ToLower() == "getcustomframe")
                {
                    // A custom-frame lookup is filtered only by CategoryId and CreatedBy; every
                    // other frame parameter is null.
                    objSpParameters.Add("@FrameId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@FrameIds", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@FrameImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@FrameImages", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CategoryId", DbType.Int32, objFrameMasterBO.CategoryId, ParameterDirection.Input);
                    objSpParameters.Add("@ImageSpace", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.String, objFrameMasterBO.CreatedBy, ParameterDirection.Input);
                    objSpParameters.Add("@UpdatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@UpdatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);

                }
                else if (objFrameMasterBO.Action.ToLower() == "delete")
                {
                        // A delete uses the FrameIds string with CategoryId instead of a single
                        // FrameId.
                        objSpParameters.Add("@FrameId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@FrameIds", DbType.String, objFrameMasterBO.FrameIds, ParameterDirection.Input);
                    objSpParameters.Add("@FrameImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@FrameImages", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CategoryId", DbType.Int32, objFrameMasterBO.CategoryId, ParameterDirection.Input);
                    objSpParameters.Add("@ImageSpace", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@UpdatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@UpdatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);

                }
                
                else
                {
                    // Any action not matched above ends up here. For example, "remove" sends the
                    // caller's FrameId, while an unlisted action such as "get" sends a null
                    // FrameId. In both cases only CategoryId comes from the request.
                    if (objFrameMasterBO.Action.ToLower() == "remove")
                    {
                    objSpParameters.Add("@FrameId", DbType.Int32, objFrameMasterBO.FrameId, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@FrameId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    objSpParameters.Add("@FrameIds", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@FrameImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@FrameImages", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ImageSpace", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CategoryId", DbType.Int32, objFrameMasterBO.CategoryId, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@UpdatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@UpdatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);

                }
                // These three parameters are added after every branch, so all actions record the
                // caller's IP address and get the same two output values back.
                objSpParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // The initial values of the two output parameters are placeholders for the
                // procedure to overwrite; they are read back after the call.
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[AddUpdategetCategoryFrame]", dataSet, strTables, objSpParameters);
                // Output values are only available after ExecuteDataSet has run, so these reads
                // must stay after the call. Convert.ToString turns a null value into an empty
                // string instead of throwing.
                string rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                // The list is local to the call, so concurrent calls on the shared instance from
                // _getInstance keep their own rows.
                List<FrameMasterBO> objFrameMasterBOList = new List<FrameMasterBO>();
                if (dataSet != null)
                {
                    // If no table came back, Tables[0] throws. The catch then returns code "0"
                    // instead of the procedure's own code.
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dataSet.Tables[0].Rows)
                        {
                            // Convert.ToString turns DBNull columns into empty strings, but
                            // Convert.ToInt32 throws on a DBNull FrameId or CategoryId, and a
                            // missing column also throws. Either case drops the whole result into
                            // the catch. FrameImages and FrameIds are not filled from the row.
                            objFrameMasterBOList.Add(new FrameMasterBO
                            {
                                FrameId= Convert.ToInt32(dr["FrameId"]),
                                FrameImage = Convert.ToString(dr["FrameImage"]),
                                ImageSpace = Convert.ToString(dr["ImageSpace"]),
                                CategoryId = Convert.ToInt32(dr["CategoryId"]),
                                CategoryName = Convert.ToString(dr["CategoryName"]),
                                IsActive = Convert.ToString(dr["IsActive"]), 
                                CreatedBy= Convert.ToString(dr["CreatedBy"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"]),
                                IpAddress= Convert.ToString(dr["IpAddress"]),
                            });
                        }
                        // RecordCount equals the number of rows mapped. For example, three
                        // returned rows give a list of three and RecordCount 3.
                        objResponse.responseObject = objFrameMasterBOList;
                        objResponse.responseCode = rcode;
                        objResponse.RecordCount = dataSet.Tables[0].Rows.Count; 
                        objResponse.responseMessage = rmessage;
                    }
                    else
                    {
                        // With an empty table, the procedure's code and message still pass
                        // through, but responseObject is not set.
                        objResponse.responseCode = rcode;
                        objResponse.responseMessage = rmessage;
                        objResponse.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure inside the try, whether from connection, parameters, execution or
                // mapping, reaches here. The caller gets code "0", a zero count and the exception
                // message, but responseObject is not set.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
    }
}
