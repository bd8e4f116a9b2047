/*
 * Handles save, update, delete and other actions for advertisements through one stored procedure,
 * reached through a lazily created shared instance. The method builds the parameter set for three
 * cases. Save or update carry the advertisement's fields, delete carries an id list, and any other
 * action passes only AppAccessId. After execution it reads @Rcode and @Rmessage and maps the first
 * returned table into AdvertisementMasterBO objects. These are returned in a
 * ResponseAdvertisementMasterBO, and any exception becomes code "0" with its message.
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
    public class AdvertisementMaster
    {
        private static AdvertisementMaster advertisementMaster;
        /// <summary>
        /// Creates the instance on first access; later calls get the same object.
        /// </summary>
        public static AdvertisementMaster _getInstance
        {
            get
            {
                if (advertisementMaster == null)
                {
                    advertisementMaster = new AdvertisementMaster();
                }
                return advertisementMaster;
            }
        }
        public List<AdvertisementMasterBO> objAdvertisementMasterBOList { get; set; }
        public List<AdvertisementMasterBO> objAdvertisementMasterImagesList { get; set; }
        public ResponseAdvertisementMasterBO AddUpdateGetAdvertisementMaster(AdvertisementMasterBO objAdvertisementMasterBO)
        {
            ResponseAdvertisementMasterBO objResponse = new ResponseAdvertisementMasterBO();
            try
            {
                Hashtable ht = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmd = new CommandExecutor((string)ht["ConnectionString"], true);
                DataSet ds = new DataSet();
                String[] arrytable = { "AdvertisementMaster" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objAdvertisementMasterBO.Action, ParameterDirection.Input);
                // Action is compared after ToLower, so any casing matches. A null Action throws
                // here and the catch block returns code "0".
                if (objAdvertisementMasterBO.Action.ToLower() == "save" || objAdvertisementMasterBO.Action.ToLower() == "update")
                {
                    if (objAdvertisementMasterBO.Action.ToLower() == "save")
                    {
                        // Save passes AdvId as null and update passes the caller's AdvId; the
                        // other fields are sent the same way for both.
                        objSpParameters.Add("@AdvId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@AdvId", DbType.Int32, objAdvertisementMasterBO.AdvId, ParameterDirection.Input);
                    }
                    objSpParameters.Add("@AppAccessId", DbType.String, objAdvertisementMasterBO.AppAccessId, ParameterDirection.Input);
                    // AdvImage and AdvWebUrl are passed as given; this method does not check or
                    // change them.
                    objSpParameters.Add("@AdvImage", DbType.String, objAdvertisementMasterBO.AdvImage, ParameterDirection.Input);
                    objSpParameters.Add("@AdvWebUrl", DbType.String, objAdvertisementMasterBO.AdvWebUrl, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, objAdvertisementMasterBO.CreatedBy, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.String, objAdvertisementMasterBO.IsActive, ParameterDirection.Input);
                    // @UpdatedOn is DBNull in every branch. Only @UpdatedBy carries a caller
                    // value, and only for save and update.
                    objSpParameters.Add("@UpdatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@UpdatedBy", DbType.String, objAdvertisementMasterBO.UpdatedBy, ParameterDirection.Input);
                }
                else if (objAdvertisementMasterBO.Action.ToLower() == "delete")
                {
                    objSpParameters.Add("@AdvId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@AppAccessId", DbType.String, objAdvertisementMasterBO.AppAccessId, ParameterDirection.Input);
                    objSpParameters.Add("@IdList", DbType.String, objAdvertisementMasterBO.IdList, ParameterDirection.Input);
                    objSpParameters.Add("@AdvImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@AdvWebUrl", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@UpdatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@UpdatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    // Any action other than save, update or delete sends AppAccessId as its only
                    // request value and adds no @IdList parameter.
                    objSpParameters.Add("@AdvId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@AppAccessId", DbType.String, objAdvertisementMasterBO.AppAccessId, ParameterDirection.Input);
                    objSpParameters.Add("@AdvImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@AdvWebUrl", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@UpdatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@UpdatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                objSpParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Fills ds from the procedure and names its first table AdvertisementMaster;
                // @Rcode and @Rmessage are read only after this returns.
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[AddUpdateAdvertisementMaster]", ds, arrytable, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                // Convert.ToString turns a null or DBNull output into an empty string, so Rcode
                // and Rmsg are never null.
                string Rmsg = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                // Local to the call, so it is per-request state.
                List<AdvertisementMasterBO> objAdvertisementMasterBOList = new List<AdvertisementMasterBO>();
                if (ds != null)
                {
                    // Expects at least one result set. With none, Tables[0] throws and the call
                    // ends in the catch block with code "0".
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Columns are copied by name. A DBNull in AdvId, IsActive or CreatedBy
                        // makes Convert.ToInt32 throw, while a DBNull in the string columns
                        // becomes an empty string.
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            objAdvertisementMasterBOList.Add(new AdvertisementMasterBO()
                            {
                                AdvId = Convert.ToInt32(row["AdvId"]),
                                AppAccessId = Convert.ToString(row["AppAccessId"]),
                                AdvImage = Convert.ToString(row["AdvImage"]),
                                AdvWebUrl = Convert.ToString(row["AdvWebUrl"]),
                                IsActive = Convert.ToInt32(row["IsActive"]),
                                CreatedBy = Convert.ToInt32(row["CreatedBy"]),
                                IpAddress = Convert.ToString(row["IpAddress"]),
                                CreatedOn = Convert.ToString(row["CreatedOn"]),
                                UpdatedOn = Convert.ToString(row["UpdatedOn"]),
                                UpdatedBy = Convert.ToString(row["UpdatedBy"])
                            });
                        }
                        objResponse.responseObject = objAdvertisementMasterBOList; ;
                        objResponse.responseCode = Rcode; ;
                        // RecordCount equals the mapped count: for example, 2 rows give 2 objects
                        // and a RecordCount of 2.
                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseMessage = Rmsg;
                    }
                    else
                    {
                        // With no rows, the response holds only the procedure's code, message and
                        // a zero count; responseObject is not assigned.
                        objResponse.responseCode = Rcode;
                        objResponse.responseMessage = Rmsg;
                        objResponse.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are not rethrown; the caller sees code "0" and the exception message
                // instead.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
    }
}
