/*
 * Sends a custom card design request to the stored procedure
 * [Greeting].[SaveUpdateGetCustomCardImage] and turns its first result table into a list of
 * CustomCardImageBO. Callers reach one shared instance through _getInstance, and its one method
 * builds the parameter set from the caller's Action. "save" and "update" pass the design fields,
 * while "delete" and any other action pass only the identifying ids and leave the rest null. The
 * procedure's @Rcode and @Rmessage outputs are read after the call and copied into the
 * ResponseCustomCardImageBO along with the rows. Any exception ends in a response with code "0"
 * and a fixed message, so nothing is thrown to the caller.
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
    public class CustomCardImage
    {

        #region Attribute
        /// <summary>
        /// Backing field for _getInstance; it stays null until the first read of that property
        /// creates the instance.
        /// </summary>
        private static CustomCardImage customCardImage;
        #endregion

        #region Instance
        /// <summary>
        /// Creates the instance lazily on first access and hands back that same object on each
        /// later access.
        /// </summary>
        public static CustomCardImage _getInstance
        {
            get
            {
                if (customCardImage == null)
                {
                    customCardImage = new CustomCardImage();
                }
                return customCardImage;
            }
        }
        #endregion

        #region Properites
        /// <summary>
        /// Not filled by AddUpdateGetCustomCardImage, which builds its own list on each call, so
        /// callers should read response.responseObject instead.
        /// </summary>
        public List<CustomCardImageBO> objCustomCardImageBOList { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Runs the stored procedure once for the given Action and returns its code, message, row
        /// count and mapped rows. Action is compared after ToLower, so "Save" and "SAVE" both take
        /// the save path. A null Action makes ToLower throw, which lands in the catch and yields
        /// code "0".
        /// </summary>
        public ResponseCustomCardImageBO AddUpdateGetCustomCardImage(CustomCardImageBO objCustomCardImageBO)
        {
            ResponseCustomCardImageBO response = new ResponseCustomCardImageBO();
            try
            {
                // The connection string comes from the application-wide "Setting" hashtable.
                // Outside an ASP.NET request HttpContext.Current is null, and the catch turns the
                // resulting exception into the code "0" response.
                Hashtable AppSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor commandExecutor = new CommandExecutor((string)AppSettings["ConnectionString"], true);
                DataSet dataSet = new DataSet();
                // This is the name given to ExecuteDataSet for the result table; the mapping below
                // reads the table by index 0, not by this name.
                string[] tableNames = new string[] {"CustomCardImage" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                // @Action is sent unchanged, in the caller's casing, even though the branch choice
                // below uses the lowercased value.
                spParameters.Add("@Action", DbType.String, objCustomCardImageBO.Action, ParameterDirection.Input);

                // Save and update share one parameter list and differ only in @DesignId, which is
                // null for save and the caller's DesignId for update. For example, Action "Update"
                // lowercases to "update", enters here, fails the inner save test and sends
                // DesignId.
                if (objCustomCardImageBO.Action.ToLower() == "save" || objCustomCardImageBO.Action.ToLower() == "update")
                {
                    if (objCustomCardImageBO.Action.ToLower() == "save")
                    {
                        spParameters.Add("@DesignId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        spParameters.Add("@DesignId", DbType.Int32, objCustomCardImageBO.DesignId, ParameterDirection.Input);
                    }
                    spParameters.Add("@SchoolId", DbType.Int32, objCustomCardImageBO.SchoolId, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, objCustomCardImageBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@CustomCardId ", DbType.Int32, objCustomCardImageBO.CustomCardId, ParameterDirection.Input);
                    // @DesignImage is null on every path; the design image data is passed as the
                    // string @DesignImages.
                    spParameters.Add("@DesignImage", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@DesignImages", DbType.String, objCustomCardImageBO.DesignImages, ParameterDirection.Input);
                    spParameters.Add("@BackgroundDesignImage", DbType.String, objCustomCardImageBO.BackgroundDesignImage, ParameterDirection.Input);
                    spParameters.Add("@CardDesignLanguge", DbType.String, objCustomCardImageBO.CardDesignLanguge, ParameterDirection.Input);
                    spParameters.Add("@FormIndex", DbType.String, objCustomCardImageBO.FormIndex, ParameterDirection.Input);
                    // @IsActive, @CreatedOn and @UpdatedOn are sent as null on this path; only the
                    // user names in @CreatedBy and @UpdatedBy come from the caller.
                    spParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.String, objCustomCardImageBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@UpdatedBy", DbType.String, objCustomCardImageBO.UpdatedBy, ParameterDirection.Input);
                    spParameters.Add("@UpdatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objCustomCardImageBO.Action.ToLower() == "delete")
                {
                    // Delete sends the four ids (DesignId, SchoolId, BranchId and CustomCardId)
                    // and null for every design field.
                    spParameters.Add("@DesignId", DbType.Int32, objCustomCardImageBO.DesignId, ParameterDirection.Input);
                    spParameters.Add("@SchoolId", DbType.Int32, objCustomCardImageBO.SchoolId, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, objCustomCardImageBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@FormIndex", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@BackgroundDesignImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@CustomCardId ", DbType.Int32, objCustomCardImageBO.CustomCardId, ParameterDirection.Input);
                    spParameters.Add("@DesignImage", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@DesignImages", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@CardDesignLanguge", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    // Any action other than save, update or delete lands here. @DesignId is null,
                    // and only SchoolId, BranchId and CustomCardId come from the caller.
                    spParameters.Add("@DesignId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@SchoolId", DbType.Int32, objCustomCardImageBO.SchoolId, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, objCustomCardImageBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@FormIndex", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@CustomCardId ", DbType.Int32, objCustomCardImageBO.CustomCardId, ParameterDirection.Input);
                    spParameters.Add("@DesignImage", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@DesignImages", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@BackgroundDesignImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@CardDesignLanguge", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // The caller's IP address from CommonMethods.GetIPAddress is added on every path,
                // after the action-specific parameters.
                spParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // @Rcode and @Rmessage are output parameters. They are read back only after
                // ExecuteDataSet returns, so a read before the call would give the 0 and empty
                // string set here.
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output); ;
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output); ;
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[Greeting].[SaveUpdateGetCustomCardImage]", dataSet, tableNames, spParameters);
                // Convert.ToString turns the numeric code into text, so 1 becomes "1", and it
                // gives an empty string if the value comes back null.
                var responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                var responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                List<CustomCardImageBO> objCustomCardImageBOList = new List<CustomCardImageBO>();
                if (dataSet != null)
                {
                    // Tables[0] throws if the data set holds no table, and the catch turns that
                    // into the code "0" response.
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in dataSet.Tables[0].Rows)
                        {
                            // Each row becomes one BO. Convert.ToString turns a DBNull column into
                            // an empty string, but Convert.ToInt32 throws on DBNull. A null in
                            // DesignId, SchoolId, BranchId, CustomCardId or IsActive therefore
                            // sends the whole call to the catch.
                            objCustomCardImageBOList.Add(new CustomCardImageBO()
                            {
                                DesignId = Convert.ToInt32(dataRow["DesignId"]),
                                SchoolId = Convert.ToInt32(dataRow["SchoolId"]),
                                BranchId= Convert.ToInt32(dataRow["BranchId"]),
                                CustomCardId = Convert.ToInt32(dataRow["CustomCardId"]),
                                DesignImage= Convert.ToString(dataRow["DesignImage"]),
                                CustomCardImage = Convert.ToString(dataRow["CustomCardImage"]),
                                CustomCardName = Convert.ToString(dataRow["CustomCardName"]),
                                BackgroundDesignImage= Convert.ToString(dataRow["BackgroundDesignImage"]),
                                CardDesignLanguge= Convert.ToString(dataRow["CardDesignLanguge"]),
                                FormIndex= Convert.ToString(dataRow["FormIndex"]),
                                IsActive= Convert.ToInt32(dataRow["IsActive"]),
                                CreatedOn = Convert.ToString(dataRow["CreatedOn"]),
                                IpAddress = Convert.ToString(dataRow["IpAddress"]),
                                UpdatedOn = (Convert.ToString(dataRow["UpdatedOn"])),
                                UpdatedBy = Convert.ToString(dataRow["UpdatedBy"]),
                                CreatedBy = Convert.ToString(dataRow["CreatedBy"])
                            });
                        }
                        response.responseObject = objCustomCardImageBOList;
                        response.responseCode = responseCode;
                        // RecordCount equals the number of mapped rows; for example, three rows
                        // give 3 and a three-item responseObject.
                        response.RecordCount = dataSet.Tables[0].Rows.Count;
                        response.responseMessage = responseMessage;
                    }
                    else
                    {
                        // When no rows come back, the procedure's message is replaced by the fixed
                        // text.
                        response.responseCode = responseCode;
                        response.responseMessage = "Message Not Available";
                        response.RecordCount = 0;
                    }
                }
            }
            catch (Exception)
            {
                // Every exception gives code "0", no rows and the same fixed message as the empty
                // case, and the exception detail is not passed on. A caller tells a failure from
                // an empty result only by the code.
                response.responseCode = "0";
                response.RecordCount = 0;
                response.responseMessage = "Message Not Available";
            }
            return response;
        }


        #endregion
    }
}
