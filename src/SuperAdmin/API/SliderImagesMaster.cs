/*
 * Saves, reads, updates and deactivates slider image assignments through the stored procedure
 * [examptc].[getAddUpdateSliderImage]. The single method picks a parameter set by matching Action
 * exactly, with case, against Save, Get, GetWithDate, Update and Deactive. It then adds the @Rcode
 * and @Rmessage outputs, executes, and maps the first result table into SliderImagesMasterBO
 * items. The connection string comes from the "Setting" Hashtable in application state, so the
 * call needs a live HttpContext. Errors of any kind come back as a response with code "0" and the
 * exception message rather than being thrown.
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
    /// <summary>
    /// Lazily created single instance that every caller reaches through _getInstance; the object
    /// itself carries no per-request state.
    /// </summary>
    public class SliderImagesMaster
    {
        /// <summary>
        /// Backing field for _getInstance; it stays null until that property is first read.
        /// </summary>
        private static SliderImagesMaster sliderImagesMaster = null;
        /// <summary>
        /// Not filled; each successful call builds its own list.
        /// </summary>
        public List<SliderImagesMasterBO> objSliderImagesMasterBOList { get; set; }
  
         /// <summary>
         /// Creates the instance on first access and returns that same object on every later read.
         /// </summary>
         public static SliderImagesMaster _getInstance
        {

            get
            {
                if(sliderImagesMaster == null)
                {
                    sliderImagesMaster = new SliderImagesMaster();

                }
                return sliderImagesMaster;
            }
        }

        /// <summary>
        /// Always returns the response created on the next line. On success it holds rows, code,
        /// message and count. With an empty table it holds code and message with count 0, and after
        /// an exception it holds code "0" with the exception text.
        /// </summary>
        public ResponseSliderImagesMasterBO AddUpdateGetSliderImagesMaster(SliderImagesMasterBO objSliderImagesMasterBO)
        {
            ResponseSliderImagesMasterBO ResponseSliderImagesMasterBOObj = new ResponseSliderImagesMasterBO();
            Hashtable dictDbSetting = new Hashtable();
            try
            {

                // Reading application state inside the try means a missing context or missing
                // "Setting" entry becomes a caught exception and a code "0" response.
                dictDbSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                bool ASyncQueries = true;
                CommandExecutor objCommandExecutor = new CommandExecutor((string)dictDbSetting["ConnectionString"], ASyncQueries);
                DataSet dsList = new DataSet();
                // Name given to the first filled table; the rows are read back by index 0, not by
                // this name.
                string[] tableNames = { "Slider Image"};
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@Action", DbType.String, objSliderImagesMasterBO.Action, ParameterDirection.Input);
                // The comparison is exact, unlike the other slider classes that lowercase Action
                // first. "save" or "SAVE" matches no branch, so only @Action and the outputs are
                // sent. A null Action also falls through every branch without throwing here.
                if(objSliderImagesMasterBO.Action == "Save")
                {
                    // For a new assignment @ImageAssignmentId is DBNull and @BranchId is DBNull.
                    // The remaining fields come from the argument.
                    spParameters.Add("@ImageAssignmentId", DbType.Int32,DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@SliderId", DbType.Int32, objSliderImagesMasterBO.SliderId, ParameterDirection.Input);
                    spParameters.Add("@ImagePath", DbType.String, objSliderImagesMasterBO.ImagePath, ParameterDirection.Input);
                    spParameters.Add("@Link", DbType.String, objSliderImagesMasterBO.Link, ParameterDirection.Input);
                    spParameters.Add("@FromDate", DbType.String, objSliderImagesMasterBO.FromDate, ParameterDirection.Input);
                    spParameters.Add("@ToDate", DbType.String, objSliderImagesMasterBO.ToDate, ParameterDirection.Input);
                    spParameters.Add("@OrderImage", DbType.Int32, objSliderImagesMasterBO.OrderImage, ParameterDirection.Input);
                    spParameters.Add("@IsActive", DbType.Int32, objSliderImagesMasterBO.IsActive, ParameterDirection.Input);
                   spParameters.Add("@CreatedBy", DbType.String, objSliderImagesMasterBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32,DBNull.Value, ParameterDirection.Input);
                  
                }
                else if (objSliderImagesMasterBO.Action == "Get")
                {
                    // Get sends SliderId and BranchId; every other field is DBNull.
                    spParameters.Add("@ImageAssignmentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@SliderId", DbType.Int32, objSliderImagesMasterBO.SliderId, ParameterDirection.Input);
                    spParameters.Add("@ImagePath", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Link", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@FromDate", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ToDate", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@OrderImage", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, objSliderImagesMasterBO.BranchId, ParameterDirection.Input);

                }
                else if (objSliderImagesMasterBO.Action == "GetWithDate")
                {
                    // GetWithDate adds FromDate and ToDate to the SliderId and BranchId that Get
                    // sends.
                    spParameters.Add("@ImageAssignmentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@SliderId", DbType.Int32, objSliderImagesMasterBO.SliderId, ParameterDirection.Input);
                    spParameters.Add("@ImagePath", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Link", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@FromDate", DbType.String, objSliderImagesMasterBO.FromDate, ParameterDirection.Input);
                    spParameters.Add("@ToDate", DbType.String, objSliderImagesMasterBO.ToDate, ParameterDirection.Input);
                    spParameters.Add("@OrderImage", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, objSliderImagesMasterBO.BranchId, ParameterDirection.Input);

                }
                else if (objSliderImagesMasterBO.Action == "Update")
                {
                    // Update names the row by ImageAssignmentId, which is added last. It rewrites
                    // slider, path, link, dates and order, while IsActive, CreatedBy and BranchId
                    // go as DBNull.
                    spParameters.Add("@SliderId", DbType.Int32, objSliderImagesMasterBO.SliderId, ParameterDirection.Input);
                    spParameters.Add("@ImagePath", DbType.String, objSliderImagesMasterBO.ImagePath, ParameterDirection.Input);
                    spParameters.Add("@Link", DbType.String, objSliderImagesMasterBO.Link, ParameterDirection.Input);
                    spParameters.Add("@FromDate", DbType.String, objSliderImagesMasterBO.FromDate, ParameterDirection.Input);
                    spParameters.Add("@ToDate", DbType.String, objSliderImagesMasterBO.ToDate, ParameterDirection.Input);
                    spParameters.Add("@OrderImage", DbType.Int32, objSliderImagesMasterBO.OrderImage, ParameterDirection.Input);
                    spParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ImageAssignmentId", DbType.Int32, objSliderImagesMasterBO.ImageAssignmentId, ParameterDirection.Input);
                }
                else if (objSliderImagesMasterBO.Action == "Deactive")
                {
                    // Deactive sends only ImageAssignmentId and the IsActive value to store; every
                    // content field and SliderId is DBNull.
                    spParameters.Add("@SliderId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ImagePath", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Link", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@FromDate", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ToDate", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@OrderImage", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@IsActive", DbType.Int32, objSliderImagesMasterBO.IsActive, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ImageAssignmentId", DbType.Int32, objSliderImagesMasterBO.ImageAssignmentId, ParameterDirection.Input);
                }

                // The outputs are added after the branches so they exist for every Action,
                // including one that matched no branch. The seed values 0 and "" are replaced by
                // the procedure.
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[examptc].[getAddUpdateSliderImage]", dsList, tableNames, spParameters);

                // Convert.ToString turns the Int16 code into text, so 1 becomes "1". A null or
                // DBNull output gives an empty string.
                string strResponceCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string strResponceMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));

                // This is a local list, separate from the objSliderImagesMasterBOList property of
                // the same name.
                List<SliderImagesMasterBO> objSliderImagesMasterBOList = new List<SliderImagesMasterBO>();
                if (dsList != null)
                {
                    if (dsList.Tables[0].Rows.Count > 0)
                    {

                        foreach (DataRow dr in dsList.Tables[0].Rows)
                        {

                            // BranchId, IsActive, ImageAssignmentId, SliderId and OrderImage go
                            // through Convert.ToInt32, which throws on DBNull and turns the whole
                            // call into a code "0" response. Text columns map DBNull to an empty
                            // string.
                            objSliderImagesMasterBOList.Add(new SliderImagesMasterBO()
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                               IsActive = Convert.ToInt32(dr["IsActive"]),
                                ImageAssignmentId = Convert.ToInt32(dr["ImageAssignmentId"]),
                                SliderId = Convert.ToInt32(dr["SliderId"]),
                                OrderImage = Convert.ToInt32(dr["OrderImage"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                Link = Convert.ToString(dr["Link"]),
                                FromDate = Convert.ToString(dr["FromDate"]),
                                ToDate = Convert.ToString(dr["ToDate"]),
                               
                            });
                        }

                        ResponseSliderImagesMasterBOObj.responseObject = objSliderImagesMasterBOList;
                        ResponseSliderImagesMasterBOObj.responseCode = strResponceCode;
                        // RecordCount equals the list length; for example, two returned rows give
                        // RecordCount 2.
                        ResponseSliderImagesMasterBOObj.RecordCount = dsList.Tables[0].Rows.Count;
                        ResponseSliderImagesMasterBOObj.responseMessage = strResponceMessage;
                    }
                    else
                    {
                        // With an empty table, responseObject stays unassigned, while the
                        // procedure's code and message are still passed on with a zero count.
                        ResponseSliderImagesMasterBOObj.responseCode = strResponceCode;
                        ResponseSliderImagesMasterBOObj.responseMessage = strResponceMessage;
                        ResponseSliderImagesMasterBOObj.RecordCount = 0;

                    }
                }
            }
            catch (Exception ex)
            {
                // Configuration, execution and row-conversion failures all end here; any partly
                // built list is dropped and the exception's text becomes the message.
                ResponseSliderImagesMasterBOObj.responseCode = "0";
                ResponseSliderImagesMasterBOObj.RecordCount = 0;
                ResponseSliderImagesMasterBOObj.responseMessage = ex.Message;

            }

            return ResponseSliderImagesMasterBOObj;
        }
    }
}
