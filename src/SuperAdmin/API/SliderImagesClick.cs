/*
 * Records and reads click counts for slider images through one stored procedure,
 * [examptc].[AddUpdateSliderImageClicks]. AddSliderImagesClick sends a save request and copies
 * back the procedure's code and message only when the code is "1". GetSliderImagesClick sends a
 * get request and maps the first result table into SliderImagesClickBO items. Both methods read
 * the connection string from the "Setting" Hashtable in application state, and both report
 * exceptions as responses with code "0" instead of throwing.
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
    /// Reached through _getInstance; neither method stores anything on the instance, so calls do
    /// not affect each other through it.
    /// </summary>
    public class SliderImagesClick
    {
        /// <summary>
        /// Backing field for _getInstance; it stays null until that property is first read.
        /// </summary>
        private static SliderImagesClick sliderImagesClick = null;
        /// <summary>
        /// Not filled: GetSliderImagesClick builds its own list on each call. AddSliderImagesClick
        /// leaves it untouched.
        /// </summary>
        public List<SliderImagesClickBO> objSliderImagesClickBOList { get; set; }
  
         public static SliderImagesClick _getInstance
        {

            get
            {
                if(sliderImagesClick == null)
                {
                    sliderImagesClick = new SliderImagesClick();

                }
                return sliderImagesClick;
            }
        }

        public ResponseSliderImagesClickBO AddSliderImagesClick(SliderImagesClickBO objSliderImagesClickBO)
        {
            ResponseSliderImagesClickBO ResponseSliderImagesClickBOObj = new ResponseSliderImagesClickBO();
            Hashtable dictDbSetting = new Hashtable();
            try
            {

                dictDbSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                bool ASyncQueries = true;
                CommandExecutor objCommandExecutor = new CommandExecutor((string)dictDbSetting["ConnectionString"], ASyncQueries);
                DataSet dsList = new DataSet();
                string[] tableNames = { "Clicks"};
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                // Action is sent unchanged. For example, "SAVE" lowercases to "save" and fills the
                // branch, while "get" passed here sends no input fields besides @Action.
                spParameters.Add("@Action", DbType.String, objSliderImagesClickBO.Action, ParameterDirection.Input);
                if (objSliderImagesClickBO.Action.ToLower() == "save")
                {
                   
                    spParameters.Add("@SliderId", DbType.Int32, objSliderImagesClickBO.SliderId, ParameterDirection.Input);
                    spParameters.Add("@ImageId", DbType.Int32, objSliderImagesClickBO.ImageId, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int32, objSliderImagesClickBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure may fill dsList, but this method never reads it; only the output
                // parameters are used.
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[examptc].[AddUpdateSliderImageClicks]", dsList, tableNames, spParameters);

                string strResponceCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string strResponceMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));

                        // Only code "1" is copied to the response. For any other value, such as
                        // "0" or "2", responseCode and responseMessage keep the defaults of a new
                        // ResponseSliderImagesClickBO, and the procedure's message is not passed
                        // on.
                        if (strResponceCode == "1")
                        {
                            ResponseSliderImagesClickBOObj.responseCode = strResponceCode;
                            ResponseSliderImagesClickBOObj.responseMessage = strResponceMessage;
                        }
            }
            catch (Exception ex)
            {
                ResponseSliderImagesClickBOObj.responseCode = "0";
                ResponseSliderImagesClickBOObj.RecordCount = 0;
                ResponseSliderImagesClickBOObj.responseMessage = ex.Message;

            }

            return ResponseSliderImagesClickBOObj;
        }

        public ResponseSliderImagesClickBO GetSliderImagesClick(SliderImagesClickBO objSliderImagesClickBO)
        {
            ResponseSliderImagesClickBO ResponseSliderImagesClickBOObj = new ResponseSliderImagesClickBO();
            Hashtable dictDbSetting = new Hashtable();
            try
            {

                dictDbSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                bool ASyncQueries = true;
                CommandExecutor objCommandExecutor = new CommandExecutor((string)dictDbSetting["ConnectionString"], ASyncQueries);
                DataSet dsList = new DataSet();
                string[] tableNames = { "Click"};
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@Action", DbType.String, objSliderImagesClickBO.Action, ParameterDirection.Input);
                if (objSliderImagesClickBO.Action.ToLower() == "get")
                {
                    spParameters.Add("@SliderId", DbType.Int32, objSliderImagesClickBO.SliderId, ParameterDirection.Input);
                    spParameters.Add("@ImageId", DbType.Int32, objSliderImagesClickBO.ImageId, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int32, objSliderImagesClickBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[examptc].[AddUpdateSliderImageClicks]", dsList, tableNames, spParameters);

                string strResponceCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string strResponceMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));

                // This is a local list, separate from the property of the same name.
                List<SliderImagesClickBO> objSliderImagesClickBOList = new List<SliderImagesClickBO>();
                if (dsList != null)
                {
                    if (dsList.Tables[0].Rows.Count > 0)
                    {

                        foreach (DataRow dr in dsList.Tables[0].Rows)
                        {

                            // TotalClicks, CreatedBy and CreatedOn are kept as text, so a count of
                            // 5 becomes "5" and DBNull becomes "". A DBNull in Id, ImageId or
                            // SliderId makes Convert.ToInt32 throw, and the response falls to code
                            // "0".
                            objSliderImagesClickBOList.Add(new SliderImagesClickBO()
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                ImageId = Convert.ToInt32(dr["ImageId"]),
                                SliderId = Convert.ToInt32(dr["SliderId"]),
                                TotalClicks = Convert.ToString(dr["TotalClicks"]),
                                CreatedBy = Convert.ToString(dr["CreatedBy"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"])

                            });
                        }

                        ResponseSliderImagesClickBOObj.responseObject = objSliderImagesClickBOList;
                        ResponseSliderImagesClickBOObj.responseCode = strResponceCode;
                        ResponseSliderImagesClickBOObj.RecordCount = dsList.Tables[0].Rows.Count;
                        ResponseSliderImagesClickBOObj.responseMessage = strResponceMessage;
                    }
                    else
                    {
                        // With no rows, responseCode is not set here, unlike in the populated
                        // branch. It keeps the response type's default, while the message and the
                        // zero count are filled.
                        ResponseSliderImagesClickBOObj.responseMessage = strResponceMessage;
                        ResponseSliderImagesClickBOObj.RecordCount = 0;

                    }
                }
                }
                catch (Exception ex)
                {
                    // Any failure in configuration, execution or row conversion ends here, with
                    // the exception's text as the message.
                    ResponseSliderImagesClickBOObj.responseCode = "0";
                    ResponseSliderImagesClickBOObj.RecordCount = 0;
                    ResponseSliderImagesClickBOObj.responseMessage = ex.Message;

                }

            return ResponseSliderImagesClickBOObj;
        }
    }
}
