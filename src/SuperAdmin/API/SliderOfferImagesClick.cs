/*
 * Records and reads click data for slider offer images through one stored procedure,
 * [examptc].[AddGetSliderOfferImageClicks], which both methods call with different Action values.
 * AddSliderOfferImagesClick sends the slider, offer image, creator and the request's IP address
 * for a "save" and returns only the procedure's status. GetSliderOfferImagesClick sends the same
 * ids for a "get" and maps each row of the first result table into a SliderOfferImagesClickBO.
 * Each method reads the connection string from the application-wide "Setting" hashtable and turns
 * any exception into code "0" with the exception message.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.SuperAdmin.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace BusinessLayer.SuperAdmin.API

{
    public class SliderOfferImagesClick
    {
        private static SliderOfferImagesClick sliderOfferImagesClick;
        /// <summary>
        /// Built on first access and reused afterwards. Neither method stores anything on the
        /// instance.
        /// </summary>
        public static SliderOfferImagesClick _getInstance
        {
            get
            {
                if (sliderOfferImagesClick == null)
                {
                    sliderOfferImagesClick = new SliderOfferImagesClick();
                }
                return sliderOfferImagesClick;

            }
        }
        /// <summary>
        /// Not filled by either method. GetSliderOfferImagesClick returns its rows in the response,
        /// and its local list of the same name shadows this property.
        /// </summary>
        public List<SliderOfferImagesClickBO> objSliderOfferImagesClickBOList { get; set; }

        public ResponseSliderOfferImagesClickBO AddSliderOfferImagesClick(SliderOfferImagesClickBO objSliderOfferImagesClickBO)
        {
            ResponseSliderOfferImagesClickBO objResponseSliderOfferImagesClickBO = new ResponseSliderOfferImagesClickBO();
            try
            {
                Hashtable htKeys = new Hashtable();

                htKeys = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];


                CommandExecutor cmdExecutor = new CommandExecutor(htKeys["ConnectionString"].ToString(), true);
                DataSet dsSliderMaster = new DataSet();
                String[] strTableName = { "Clicks" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objSliderOfferImagesClickBO.Action, ParameterDirection.Input);
                // Case-insensitive match. For any Action other than "save", only @Action and the
                // outputs are sent. A null Action throws here and is reported by the catch.
                if (objSliderOfferImagesClickBO.Action.ToLower() == "save")
                {
                    objSpParameters.Add("@SliderId", DbType.Int32, objSliderOfferImagesClickBO.SliderId, ParameterDirection.Input);
                    objSpParameters.Add("@OfferImageId", DbType.Int32, objSliderOfferImagesClickBO.OfferImageId, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, objSliderOfferImagesClickBO.CreatedBy, ParameterDirection.Input);
                    // The IP address is sent on save. The read method sends DBNull in its place.
                    objSpParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
           
                }
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // After this call, only the output parameters are examined. The loaded rows are
                // not mapped into the response.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[examptc].[AddGetSliderOfferImageClicks]", dsSliderMaster, strTableName, objSpParameters);
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                // The response is filled only when @Rcode comes back as 1, which Convert.ToString
                // renders as "1". Any other code, such as 0, returns the response untouched, so
                // the procedure's message is not passed on.
                if (responseCode == "1")
                {
                    objResponseSliderOfferImagesClickBO.responseCode = responseCode;
                    objResponseSliderOfferImagesClickBO.responseMessage = responseMessage;
                }
            }
            catch (Exception ex)
            {
                // Code "0" and RecordCount 0 are set together with the exception message.
                objResponseSliderOfferImagesClickBO.responseCode = "0";
                objResponseSliderOfferImagesClickBO.RecordCount = 0;
                objResponseSliderOfferImagesClickBO.responseMessage = ex.Message;
            }
            return objResponseSliderOfferImagesClickBO;
        }
        /// <summary>
        /// Calls the same procedure as the save method, with Action "get" matched
        /// case-insensitively. Passing "save" here would send no ids and no IP parameter.
        /// </summary>
        public ResponseSliderOfferImagesClickBO GetSliderOfferImagesClick(SliderOfferImagesClickBO objSliderOfferImagesClickBO)
        {
            ResponseSliderOfferImagesClickBO objResponseSliderOfferImagesClickBO = new ResponseSliderOfferImagesClickBO();
            try
            {
                Hashtable htKeys = new Hashtable();

                htKeys = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];


                CommandExecutor cmdExecutor = new CommandExecutor(htKeys["ConnectionString"].ToString(), true);
                DataSet dsSliderMaster = new DataSet();
                String[] strTableName = { "Click" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objSliderOfferImagesClickBO.Action, ParameterDirection.Input);
                if (objSliderOfferImagesClickBO.Action.ToLower() == "get")
                {
                    objSpParameters.Add("@SliderId", DbType.Int32, objSliderOfferImagesClickBO.SliderId, ParameterDirection.Input);
                    objSpParameters.Add("@OfferImageId", DbType.Int32, objSliderOfferImagesClickBO.OfferImageId, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, objSliderOfferImagesClickBO.CreatedBy, ParameterDirection.Input);
                    // The IP address goes as DBNull on a read.
                    objSpParameters.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[examptc].[AddGetSliderOfferImageClicks]", dsSliderMaster, strTableName, objSpParameters);
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<SliderOfferImagesClickBO> objSliderOfferImagesClickBOList = new List<SliderOfferImagesClickBO>();
                if (dsSliderMaster != null)
                {
                    if (dsSliderMaster.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in dsSliderMaster.Tables[0].Rows)
                        {
                            // TotalClicks, CreatedBy and CreatedOn are converted to text. Id,
                            // OfferImageId and SliderId must be non-null integers, or
                            // Convert.ToInt32 throws and the call fails.
                            objSliderOfferImagesClickBOList.Add(new SliderOfferImagesClickBO
                            {
                                Id = Convert.ToInt32(dataRow["Id"]),
                                OfferImageId = Convert.ToInt32(dataRow["OfferImageId"]),
                                SliderId = Convert.ToInt32(dataRow["SliderId"]),
                                TotalClicks = Convert.ToString(dataRow["TotalClicks"]),
                                CreatedBy = Convert.ToString(dataRow["CreatedBy"]),
                                CreatedOn = Convert.ToString(dataRow["CreatedOn"]),
                            });
                        }
                        // Rows are returned as a flat list, and RecordCount equals the row count
                        // of the first table.
                        objResponseSliderOfferImagesClickBO.responseObject = objSliderOfferImagesClickBOList;
                        objResponseSliderOfferImagesClickBO.responseCode = responseCode;
                        objResponseSliderOfferImagesClickBO.RecordCount = dsSliderMaster.Tables[0].Rows.Count;
                        objResponseSliderOfferImagesClickBO.responseMessage = responseMessage;
                    }
                    else
                    {
                        // With no rows, only the message and a zero count are set. responseCode
                        // keeps the new object's default rather than the procedure's code.
                        objResponseSliderOfferImagesClickBO.responseMessage = responseMessage;
                        objResponseSliderOfferImagesClickBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                objResponseSliderOfferImagesClickBO.responseCode = "0";
                objResponseSliderOfferImagesClickBO.RecordCount = 0;
                objResponseSliderOfferImagesClickBO.responseMessage = ex.Message;
            }
            return objResponseSliderOfferImagesClickBO;
        }
    }
}
