/*
 * Fetches custom image or frame records from the stored procedure [Greeting].[CustomImage] and
 * maps them into CustomImageMasterBO items. Callers reach one shared instance through
 * _getInstance. GetCustomImage sends the Action, adds UploadType and IsActive only for the
 * "customimage" and "customframe" actions, and reads the @Rcode and @Rmessage outputs after the
 * call. The Action also picks which columns each row is read from, so the same BO type carries
 * either image fields or frame fields. Failures come back as code "0" with the text "Image Not
 * Found".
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
    public class CustomImageMaster
    {
        #region Attribute
        /// <summary>
        /// Set on the first read of _getInstance and reused afterwards.
        /// </summary>
        private static CustomImageMaster customImageMaster;
        #endregion

        #region Instance
        public static CustomImageMaster _getInstance
        {
            get
            {
                if (customImageMaster == null)
                {
                    customImageMaster = new CustomImageMaster();
                }
                return customImageMaster;
            }
        }
        #endregion

        #region Properites
        /// <summary>
        /// GetCustomImage fills a local list of the same name, not this property.
        /// </summary>
        public List<CustomImageMasterBO> objCustomImageMasterBOList { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Runs the procedure once for the given Action; a null Action throws at ToLower and is
        /// reported through the catch.
        /// </summary>
        public ResponseCustomImageMasterBO GetCustomImage(CustomImageMasterBO objCustomImageMasterBO)
        {
            ResponseCustomImageMasterBO response = new ResponseCustomImageMasterBO();
            try
            {
                Hashtable AppSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor commandExecutor = new CommandExecutor((string)AppSettings["ConnectionString"], true);
                DataSet dataSet = new DataSet();
                string[] tableNames = new string[] { "CustomImageMaster" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);

                spParameters.Add("@Action", DbType.String, objCustomImageMasterBO.Action, ParameterDirection.Input);
                // Both sides are lowercased, so "CustomImage" and "CUSTOMFRAME" also match. For
                // any other action, only @Action and the outputs are sent.
                if (objCustomImageMasterBO.Action.ToLower() == "customimage".ToLower() || objCustomImageMasterBO.Action.ToLower() == "customframe".ToLower())
                {
                    spParameters.Add("@UploadType", DbType.String, objCustomImageMasterBO.UploadType, ParameterDirection.Input);
                    spParameters.Add("@IsActive", DbType.Int32, objCustomImageMasterBO.IsActive, ParameterDirection.Input);
                }
                // The outputs are read back after ExecuteDataSet returns; before the call they
                // hold these initial values.
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output); ;
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output); ;
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[Greeting].[CustomImage]", dataSet, tableNames, spParameters);
                var responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                var responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                List<CustomImageMasterBO> objCustomImageMasterBOList = new List<CustomImageMasterBO>();
                if (dataSet != null)
                {
                    // Indexing Tables[0] throws when no table came back, which ends in the catch.
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in dataSet.Tables[0].Rows)
                        {
                           
                            // Action decides the row shape: "customimage" reads festival image
                            // columns, and every other action, "customframe" included, reads frame
                            // columns. The test runs once per row and gives the same result for
                            // all of them.
                            if (objCustomImageMasterBO.Action.ToLower() == "customimage")
                            {
                                objCustomImageMasterBOList.Add(new CustomImageMasterBO()
                                {
                                    Id= Convert.ToInt32(dataRow["Id"]),
                                    FestivalId = Convert.ToInt32(dataRow["FestivalId"]),
                                    FestivalImage= Convert.ToString(dataRow["FestivalImage"]),
                                    CategoryId= Convert.ToInt32(dataRow["CategoryId"]),
                                    ImgLanguage= Convert.ToString(dataRow["ImgLanguage"]),
                                    CategoryName= Convert.ToString(dataRow["CategoryName"]),
                                    FileType= Convert.ToString(dataRow["FileType"]),
                                    CreatedBy = Convert.ToString(dataRow["CreatedBy"]),
                                    IsActive = Convert.ToInt32(dataRow["IsActive"]),
                                    CreatedOn = Convert.ToString(dataRow["CreatedOn"]),
                                    UploadType = Convert.ToString(dataRow["UploadType"])
                                });
                            }else
                            {
                                // Convert.ToInt32 throws on DBNull in FrameId, CategoryId or
                                // IsActive, which fails the whole call.
                                objCustomImageMasterBOList.Add(new CustomImageMasterBO()
                                {
                                    FrameId = Convert.ToInt32(dataRow["FrameId"]),
                                    FrameImage = Convert.ToString(dataRow["FrameImage"]),
                                    ImageSpace = Convert.ToString(dataRow["ImageSpace"]),
                                    CategoryId = Convert.ToInt32(dataRow["CategoryId"]),
                                    CategoryName = Convert.ToString(dataRow["CategoryName"]),
                                    CreatedBy = Convert.ToString(dataRow["CreatedBy"]),
                                    IsActive = Convert.ToInt32(dataRow["IsActive"]),
                                    CreatedOn = Convert.ToString(dataRow["CreatedOn"]),
                                    UploadType = Convert.ToString(dataRow["UploadType"]),
                                    IpAddress = Convert.ToString(dataRow["IpAddress"])
                                });
                            }
                        }
                        response.responseObject = objCustomImageMasterBOList;
                        response.responseCode = responseCode;
                        response.RecordCount = dataSet.Tables[0].Rows.Count;
                        response.responseMessage = responseMessage;
                    }
                    else
                    {
                        // Only the message and count are set for an empty table; responseCode and
                        // the procedure's own message are not copied.
                        response.responseMessage = "Image Not Found";
                        response.RecordCount = 0;
                    }
                }
            }
            catch (Exception)
            {
                // The exception detail is dropped. The message matches the empty-table case, but
                // the code here is "0".
                response.responseCode = "0";
                response.RecordCount = 0;
                response.responseMessage = "Image Not Found";
            }
            return response;
        }

        #endregion
    }
}
