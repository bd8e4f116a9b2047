/*
 * Adds or lists slider records for a branch through the [examptc].[AddUpdateGetSlider] stored
 * procedure, using the connection string from the application-wide "Setting" hashtable.
 * AddUpdateGetSliderMaster fills the input parameters according to Action and runs the procedure.
 * It then copies the status outputs and the rows of the first result table into a
 * ResponseSliderMasterBO, and returns any exception as code "0" with its message.
 */
using BusinessLayer.SuperAdmin.BO;
using BusinessLayer.CommonClass;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
 
namespace BusinessLayer.SuperAdmin.API

{
    public class SliderMaster
    {
        private static SliderMaster sliderMaster;
        /// <summary>
        /// Lazily created single instance with no locking, so two requests arriving together can
        /// each build one; each call builds its own list, not the list property below.
        /// </summary>
        public static SliderMaster _getInstance
        {
            get
            {
                if (sliderMaster == null)
                {
                    sliderMaster = new SliderMaster();
                }
                return sliderMaster;

            }
        }
        /// <summary>
        /// Not filled by AddUpdateGetSliderMaster, which builds its own list on every call; read the
        /// returned response instead.
        /// </summary>
        public List<SliderMasterBO> objSliderMasterBOList { get; set; }

   public ResponseSliderMasterBO AddUpdateGetSliderMaster(SliderMasterBO objSliderMasterBO)
        {
            ResponseSliderMasterBO objResponseSliderMasterBO = new ResponseSliderMasterBO();
            try
            {
                Hashtable htKeys = new Hashtable();

                htKeys = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];


                CommandExecutor cmdExecutor = new CommandExecutor(htKeys["ConnectionString"].ToString(), true);
                DataSet dsSliderMaster = new DataSet();
                String[] strTableName = { "Slider Image" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objSliderMasterBO.Action, ParameterDirection.Input);
                if (objSliderMasterBO.Action == "Save")
                {
                    // Save sends the caller's branch, name, active flag and creator with a null
                    // @SliderId, so no existing slider id is passed.
                    objSpParameters.Add("@BranchId", DbType.Int32, objSliderMasterBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@SliderId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SliderName", DbType.String, objSliderMasterBO.SliderName, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, objSliderMasterBO.IsActive, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, objSliderMasterBO.CreatedBy, ParameterDirection.Input);
                }
                else if (objSliderMasterBO.Action == "Get")
                {
                    // Get filters by BranchId alone, and every other input goes as DBNull.
                    objSpParameters.Add("@BranchId", DbType.Int32, objSliderMasterBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@SliderId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SliderName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Rows are read from Tables[0] below. If the procedure returns no table, that
                // index throws and the catch answers code "0".
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[examptc].[AddUpdateGetSlider]", dsSliderMaster, strTableName, objSpParameters);
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<SliderMasterBO> objSliderMasterBOList = new List<SliderMasterBO>();
                if (dsSliderMaster != null)
                {
                    if (dsSliderMaster.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in dsSliderMaster.Tables[0].Rows)
                        {
                            // CreatedOn is taken as text through Convert.ToString. A DBNull in
                            // BranchId, SliderId or IsActive makes Convert.ToInt32 throw, which
                            // fails the call.
                            objSliderMasterBOList.Add(new SliderMasterBO
                            {
                                BranchId = Convert.ToInt32(dataRow["BranchId"]),
                                SliderId = Convert.ToInt32(dataRow["SliderId"]),
                                SliderName = Convert.ToString(dataRow["SliderName"]),
                                IsActive = Convert.ToInt32(dataRow["IsActive"]),
                                CreatedOn = Convert.ToString(dataRow["CreatedOn"]),
                            });
                        }
                        // The rows go into responseObject as a flat list, one SliderMasterBO per
                        // row. For example, 4 rows give RecordCount 4 and four list entries.
                        objResponseSliderMasterBO.responseObject = objSliderMasterBOList;
                        objResponseSliderMasterBO.responseCode = responseCode;
                        objResponseSliderMasterBO.RecordCount = dsSliderMaster.Tables[0].Rows.Count;
                        objResponseSliderMasterBO.responseMessage = responseMessage;
                    }
                    else
                    {
                        // With no rows, the procedure's own code and message are passed through
                        // unchanged, and responseObject is left unset.
                        objResponseSliderMasterBO.responseCode = responseCode;
                        objResponseSliderMasterBO.responseMessage = responseMessage;
                        objResponseSliderMasterBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends here, including a missing "Setting" entry or connection
                // string, and sets code "0" and RecordCount 0.
                objResponseSliderMasterBO.responseCode = "0";
                objResponseSliderMasterBO.RecordCount = 0;
                objResponseSliderMasterBO.responseMessage = ex.Message;
            }
            return objResponseSliderMasterBO;
        }
    }
}
