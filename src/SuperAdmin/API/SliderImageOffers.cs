/*
 * Sends one slider offer image request to the stored procedure
 * [examptc].[AddUpdateGetSliderImageOffer] and turns its first result table into a response
 * object. The caller picks the operation through Action, which is lowercased and matched against
 * save, get, update and changestatus. Each branch sends the same named parameters, but with a
 * different mix of real values and DBNull.Value. The connection string is read from the Hashtable
 * held under "Setting" in application state, so a live HttpContext is needed when the method runs.
 * The status code and message come back through the @Rcode and @Rmessage output parameters, and
 * any exception is folded into a response with code "0" instead of being thrown.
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
    /// Reached through _getInstance; the instance holds no data between calls, because
    /// AddUpdateGetSliderImageOffers works only with its argument and locals.
    /// </summary>
    public class SliderImageOffers
    {
        /// <summary>
        /// Backing field for _getInstance; it stays null until that property is first read.
        /// </summary>
        private static SliderImageOffers sliderImageOffers = null;
        /// <summary>
        /// Not filled; each successful call builds its own list.
        /// </summary>
        public List<SliderImageOffersBO> objSliderImageOffersBOList { get; set; }
  
         /// <summary>
         /// Creates the instance on first access and hands back that same object on every later
         /// read.
         /// </summary>
         public static SliderImageOffers _getInstance
        {

            get
            {
                if(sliderImageOffers == null)
                {
                    sliderImageOffers = new SliderImageOffers();

                }
                return sliderImageOffers;
            }
        }

        /// <summary>
        /// Builds the parameter set for objSliderImageOffersBO.Action, runs the procedure and
        /// returns the rows as SliderImageOffersBO items together with code, message and count. The
        /// returned object is the one created on the next line, so it is never null; a failure
        /// yields responseCode "0", RecordCount 0 and the exception text.
        /// </summary>
        public ResponseSliderImageOffersBO AddUpdateGetSliderImageOffers(SliderImageOffersBO objSliderImageOffersBO)
        {
            ResponseSliderImageOffersBO ResponseSliderImageOffersBOObj = new ResponseSliderImageOffersBO();
            Hashtable dictDbSetting = new Hashtable();
            try
            {

                // The cast and the lookups run inside the try. A missing request context or a
                // missing "Setting" entry therefore ends as a NullReferenceException caught below,
                // and the caller gets a failed response.
                dictDbSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                bool ASyncQueries = true;
                CommandExecutor objCommandExecutor = new CommandExecutor((string)dictDbSetting["ConnectionString"], ASyncQueries);
                DataSet dsList = new DataSet();
                // Name given to the first table that ExecuteDataSet fills; the rows are later read
                // by index 0, not by this name.
                string[] tableNames = { "Slider Offer Image"};
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                // @Action is sent with the caller's casing, while the branches compare a
                // lowercased copy. For example, "Save" selects the save branch yet reaches the
                // procedure as "Save". Any other Action adds no input parameters beyond this one,
                // and a null Action makes ToLower throw, which ends in the catch with code "0".
                spParameters.Add("@Action", DbType.String, objSliderImageOffersBO.Action, ParameterDirection.Input);
                if (objSliderImageOffersBO.Action.ToLower() == "save")
                {
                    // A new record has no id yet, so @OfferImageId is DBNull. BranchId is also
                    // left null, and the caller's IP comes from CommonMethods.GetIPAddress.
                    spParameters.Add("@OfferImageId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@SliderId", DbType.Int32, objSliderImageOffersBO.SliderId, ParameterDirection.Input);
                    spParameters.Add("@ImageAssignmentId", DbType.Int32, objSliderImageOffersBO.ImageAssignmentId, ParameterDirection.Input);
                    spParameters.Add("@ImagePath", DbType.String, objSliderImageOffersBO.ImagePath, ParameterDirection.Input);
                    spParameters.Add("@Link", DbType.String, objSliderImageOffersBO.Link, ParameterDirection.Input);
                    spParameters.Add("@FromDate", DbType.String, objSliderImageOffersBO.FromDate, ParameterDirection.Input);
                    spParameters.Add("@ToDate", DbType.String, objSliderImageOffersBO.ToDate, ParameterDirection.Input);
                    spParameters.Add("@OrderImage", DbType.Int32, objSliderImageOffersBO.OrderImage, ParameterDirection.Input);
                    spParameters.Add("@IsActive", DbType.Int32, objSliderImageOffersBO.IsActive, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int32, objSliderImageOffersBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objSliderImageOffersBO.Action.ToLower() == "get")
                {
                    // Reading sends only SliderId. Every other column parameter is DBNull, and no
                    // IP is recorded.
                    spParameters.Add("@SliderId", DbType.Int32, objSliderImageOffersBO.SliderId, ParameterDirection.Input);
                    spParameters.Add("@OfferImageId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ImageAssignmentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ImagePath", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Link", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@OrderImage", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objSliderImageOffersBO.Action.ToLower() == "update")
                {
                    // Update names the row by OfferImageId and sends path, link, order and
                    // creator. ImageAssignmentId, the dates and IsActive go as DBNull.
                    spParameters.Add("@OfferImageId", DbType.Int32, objSliderImageOffersBO.OfferImageId, ParameterDirection.Input);
                    spParameters.Add("@SliderId", DbType.Int32, objSliderImageOffersBO.SliderId, ParameterDirection.Input);
                    spParameters.Add("@ImageAssignmentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ImagePath", DbType.String, objSliderImageOffersBO.ImagePath, ParameterDirection.Input);
                    spParameters.Add("@Link", DbType.String, objSliderImageOffersBO.Link, ParameterDirection.Input);
                    spParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@OrderImage", DbType.Int32, objSliderImageOffersBO.OrderImage, ParameterDirection.Input);
                    spParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int32, objSliderImageOffersBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objSliderImageOffersBO.Action.ToLower() == "changestatus")
                {
                    // A status change sends OfferImageId, SliderId and the new IsActive value,
                    // plus creator and IP. The content fields go as DBNull.
                    spParameters.Add("@OfferImageId", DbType.Int32, objSliderImageOffersBO.OfferImageId, ParameterDirection.Input);
                    spParameters.Add("@SliderId", DbType.Int32, objSliderImageOffersBO.SliderId, ParameterDirection.Input);
                    spParameters.Add("@ImageAssignmentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ImagePath", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Link", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@OrderImage", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@IsActive", DbType.Int32, objSliderImageOffersBO.IsActive, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int32, objSliderImageOffersBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }

                // The outputs are added after the branches, so they exist whatever the Action.
                // Their seed values 0 and "" are replaced by what the procedure sets.
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[examptc].[AddUpdateGetSliderImageOffer]", dsList, tableNames, spParameters);

                // Convert.ToString turns the Int16 code into text, so 1 becomes "1". A null or
                // DBNull output becomes an empty string.
                string strResponceCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string strResponceMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));

                // This is a local list, separate from the objSliderImageOffersBOList property of
                // the same name.
                List<SliderImageOffersBO> objSliderImageOffersBOList = new List<SliderImageOffersBO>();
                if (dsList != null)
                {
                    if (dsList.Tables[0].Rows.Count > 0)
                    {

                        foreach (DataRow dr in dsList.Tables[0].Rows)
                        {

                            // Convert.ToInt32 throws on a DBNull cell, which drops the whole list
                            // and returns code "0". The string columns map DBNull to an empty
                            // string.
                            objSliderImageOffersBOList.Add(new SliderImageOffersBO()
                            {
                                OfferImageId = Convert.ToInt32(dr["OfferImageId"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                ImageAssignmentId = Convert.ToInt32(dr["ImageAssignmentId"]),
                                SliderId = Convert.ToInt32(dr["SliderId"]),
                                SliderName = Convert.ToString(dr["SliderName"]),
                                OrderImage = Convert.ToInt32(dr["OrderImage"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                Link = Convert.ToString(dr["Link"]),
                                FromDate = Convert.ToString(dr["FromDate"]),
                                ToDate = Convert.ToString(dr["ToDate"]),
                               
                            });
                        }

                        ResponseSliderImageOffersBOObj.responseObject = objSliderImageOffersBOList;
                        ResponseSliderImageOffersBOObj.responseCode = strResponceCode;
                        // RecordCount equals the number of rows mapped; for example, three rows
                        // give a list of three and RecordCount 3.
                        ResponseSliderImageOffersBOObj.RecordCount = dsList.Tables[0].Rows.Count;
                        ResponseSliderImageOffersBOObj.responseMessage = strResponceMessage;
                    }
                    else
                    {
                        // When the table is empty, responseObject is not assigned. The caller gets
                        // the procedure's code and message with a zero count.
                        ResponseSliderImageOffersBOObj.responseCode = strResponceCode;
                        ResponseSliderImageOffersBOObj.responseMessage = strResponceMessage;
                        ResponseSliderImageOffersBOObj.RecordCount = 0;

                    }
                }
            }
            catch (Exception ex)
            {
                // Configuration, database and row-conversion failures all land here, and the
                // message is the exception's own text.
                ResponseSliderImageOffersBOObj.responseCode = "0";
                ResponseSliderImageOffersBOObj.RecordCount = 0;
                ResponseSliderImageOffersBOObj.responseMessage = ex.Message;

            }

            return ResponseSliderImageOffersBOObj;
        }
    }
}
