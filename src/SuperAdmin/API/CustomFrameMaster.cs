/*
 * Sends a frame request to the stored procedure [dbo].[AddUpdategetCustomCategoryFrame] and maps
 * its first result table into CustomFrameMasterBO items. Callers reach one shared instance through
 * _getInstance and call AddUpdateGetCustomFrameMaster, whose Action decides the parameters.
 * "custom" and "update" send the frame fields, and any other action sends category, upload type
 * and active flag with the rest null. The @Rcode and @Rmessage outputs are read after the call and
 * returned with the rows in a ResponseCustomFrameMasterBO. Exceptions are caught and reported
 * through code "0" with the exception's message.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.SuperAdmin.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.SuperAdmin.API
{
    public class CustomFrameMaster
    {
        #region Attribute
        /// <summary>
        /// Holds the instance created on the first read of _getInstance.
        /// </summary>
        private static CustomFrameMaster customFrameMaster;
        #endregion

        #region Instance
        /// <summary>
        /// Lazily creates the instance and returns the same one on every later read.
        /// </summary>
        public static CustomFrameMaster _getInstance
        {
            get
            {
                if (customFrameMaster == null)
                {
                    customFrameMaster = new CustomFrameMaster();
                }
                return customFrameMaster;
            }
        }
        #endregion

        #region Properites
        /// <summary>
        /// Not filled by AddUpdateGetCustomFrameMaster, which builds its own list on each call.
        /// </summary>
        public List<CustomFrameMasterBO> objCustomFrameMasterBOList { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Executes the procedure once and returns its code, message, row count and mapped rows.
        /// Action is lowercased before comparison, so "Custom" and "custom" behave the same, and a
        /// null Action throws into the catch.
        /// </summary>
        public ResponseCustomFrameMasterBO AddUpdateGetCustomFrameMaster(CustomFrameMasterBO objCustomFrameMasterBO)
        {
            ResponseCustomFrameMasterBO response = new ResponseCustomFrameMasterBO();
            try
            {
                Hashtable AppSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor commandExecutor = new CommandExecutor((string)AppSettings["ConnectionString"], true);
                DataSet dataSet = new DataSet();
                // This name is passed for the result table; the rows are later read from Tables[0]
                // by index.
                string[] tableNames = new string[] { "FrameMaster" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@Action", DbType.String, objCustomFrameMasterBO.Action, ParameterDirection.Input);

                // The two actions share every parameter except @FrameId, which is null for
                // "custom" and the caller's FrameId for "update". For example, Action "UPDATE"
                // lowercases to "update" and sends FrameId.
                if (objCustomFrameMasterBO.Action.ToLower() == "custom"||objCustomFrameMasterBO.Action.ToLower() == "update")
                {
                    if (objCustomFrameMasterBO.Action.ToLower() == "custom")
                    {
                        spParameters.Add("@FrameId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        spParameters.Add("@FrameId", DbType.Int32, objCustomFrameMasterBO.FrameId, ParameterDirection.Input);
                    }
                    // @FrameImage is null on both paths; the frame image data goes through
                    // @FrameImages.
                    spParameters.Add("@FrameImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@FrameImages", DbType.String, objCustomFrameMasterBO.FrameImages, ParameterDirection.Input);
                    spParameters.Add("@CategoryId", DbType.Int32, objCustomFrameMasterBO.CategoryId, ParameterDirection.Input);
                    spParameters.Add("@ImageSpace", DbType.String, objCustomFrameMasterBO.ImageSpace, ParameterDirection.Input);
                    // @IsActive is typed DbType.String on both paths and takes the caller's
                    // IsActive as is.
                    spParameters.Add("@IsActive", DbType.String, objCustomFrameMasterBO.IsActive, ParameterDirection.Input);
                    spParameters.Add("@UploadType", DbType.String, objCustomFrameMasterBO.UploadType, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.String, objCustomFrameMasterBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@UpdatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@UpdatedBy", DbType.String, objCustomFrameMasterBO.UpdatedBy, ParameterDirection.Input);
                    spParameters.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    // Any other action sends @UploadType, @CategoryId and @IsActive from the
                    // caller and null for every other field.
                    spParameters.Add("@FrameId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@FrameImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@FrameImages", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ImageSpace", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@UploadType", DbType.String, objCustomFrameMasterBO.UploadType, ParameterDirection.Input);
                    spParameters.Add("@CategoryId", DbType.Int32, objCustomFrameMasterBO.CategoryId, ParameterDirection.Input);
                    spParameters.Add("@IsActive", DbType.String, objCustomFrameMasterBO.IsActive, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@UpdatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@UpdatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // The caller's IP from CommonMethods.GetIPAddress is added after the
                // action-specific parameters on both paths.
                spParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // Output values are read back only after ExecuteDataSet returns; before the call
                // they hold the initial 0 and empty string.
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output); ;
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output); ;
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[AddUpdategetCustomCategoryFrame]", dataSet, tableNames, spParameters);
                // Convert.ToString yields an empty string if the procedure leaves the output null.
                var responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                var responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                List<CustomFrameMasterBO> objCustomFrameMasterBOList = new List<CustomFrameMasterBO>();
                if (dataSet != null)
                {
                    // If no table came back, indexing Tables[0] throws and the catch reports the
                    // exception message.
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in dataSet.Tables[0].Rows)
                        {
                            // Convert.ToInt32 throws on DBNull in FrameId or CategoryId, which
                            // fails the whole call, while the string columns turn DBNull into
                            // empty strings. FrameImages, UpdatedBy and UpdatedOn are not read
                            // from the row.
                            objCustomFrameMasterBOList.Add(new CustomFrameMasterBO()
                            {
                                FrameId = Convert.ToInt32(dataRow["FrameId"]),
                                FrameImage = Convert.ToString(dataRow["FrameImage"]),
                                ImageSpace = Convert.ToString(dataRow["ImageSpace"]),
                                CategoryId = Convert.ToInt32(dataRow["CategoryId"]),
                                CategoryName = Convert.ToString(dataRow["CategoryName"]),
                                IsActive = Convert.ToString(dataRow["IsActive"]),
                                CreatedBy =Convert.ToString(dataRow["CreatedBy"]),
                                CreatedOn = Convert.ToString(dataRow["CreatedOn"]),
                                IpAddress = Convert.ToString(dataRow["IpAddress"]),
                                UploadType = Convert.ToString(dataRow["UploadType"])
                            });
                        }
                        response.responseObject = objCustomFrameMasterBOList;
                        response.responseCode = responseCode;
                        response.RecordCount = dataSet.Tables[0].Rows.Count;
                        response.responseMessage = responseMessage;
                    }
                    else
                    {
                        // An empty table still returns the procedure's own code and message, with
                        // a count of 0.
                        response.responseCode = responseCode;
                        response.responseMessage = responseMessage;
                        response.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures give code "0", no rows and the exception's own message.
                response.responseCode = "0";
                response.RecordCount = 0;
                response.responseMessage = ex.Message;
            }
            return response;
        }

        #endregion
    }
}
