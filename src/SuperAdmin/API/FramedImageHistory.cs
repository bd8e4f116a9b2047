/*
 * Saves, lists or changes the status of framed-image history rows through one stored procedure,
 * choosing the parameters by Action. After the call the Rcode and Rmessage outputs are read. The
 * single result table is mapped into history objects and returned with the code, message and row
 * count. Each call is independent: the settings table, executor, parameters and result list are
 * created fresh, and nothing is stored on the shared instance. Any exception, including a missing
 * web context or settings entry, becomes code "0" with the exception message.
 */
using System;
using System.Collections.Generic;
using dal;
using System.Data;
using System.Collections;
using BusinessLayer.SuperAdmin.BO;

namespace BusinessLayer.SuperAdmin.API
{
    public class FramedImageHistory
    {
        /// <summary>
        /// Backing field for _getInstance, null until the property is first read.
        /// </summary>
        private static FramedImageHistory framedImageHistory;
        /// <summary>
        /// Lazily created shared instance with no locking; each call builds its own list, so
        /// objFramedImageHistoryBOList is not filled.
        /// </summary>
        public static FramedImageHistory _getInstance
        {
            get
            {
                if (framedImageHistory == null)
                {
                    framedImageHistory = new FramedImageHistory();
                }
                return framedImageHistory;
            }
        }
        public List<FramedImageHistoryBO> objFramedImageHistoryBOList { get; set; }
        public ResponseFramedImageHistoryBO AddUpdateGetFramedImageHistory(FramedImageHistoryBO objFramedImageHistoryBO)
        {
            ResponseFramedImageHistoryBO objResponse = new ResponseFramedImageHistoryBO();
            try
            {
                Hashtable htSetting = new Hashtable();
                // The new Hashtable is replaced at once by the application settings. With no
                // current web request HttpContext.Current is null and the call fails into the
                // catch.
                htSetting = ((Hashtable)System.Web.HttpContext.Current.Application["Setting"]);
                CommandExecutor cmdExecutor = new CommandExecutor(htSetting["ConnectionString"].ToString(), true);
                DataSet dtSet = new DataSet();
                string[] tableNames = { "Framed Image" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@Action", DbType.String, objFramedImageHistoryBO.Action, ParameterDirection.Input);
                // Save sends a null Id and CategoryId, along with the frame, image path, status,
                // creator, school, branch and the client IP address.
                if (objFramedImageHistoryBO.Action.ToLower() == "save")
                {
                    parameters.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);                  
                    parameters.Add("@CategoryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@AssignFrameId", DbType.Int32, objFramedImageHistoryBO.AssignFrameId, ParameterDirection.Input);
                    parameters.Add("@ImagePath", DbType.String, objFramedImageHistoryBO.ImagePath, ParameterDirection.Input);
                    // IsActive is passed as an integer, unchanged from the request.
                    parameters.Add("@IsActive", DbType.Int32, objFramedImageHistoryBO.IsActive, ParameterDirection.Input);
                    parameters.Add("@CreatedBy", DbType.Int32, objFramedImageHistoryBO.CreatedBy, ParameterDirection.Input);
                    parameters.Add("@SchoolId", DbType.Int32, objFramedImageHistoryBO.SchoolId, ParameterDirection.Input);
                    parameters.Add("@BranchId", DbType.Int32, objFramedImageHistoryBO.BranchId, ParameterDirection.Input);                    
                    parameters.Add("@IpAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objFramedImageHistoryBO.Action.ToLower() == "get")
                {
                    // Get sends SchoolId, BranchId, CreatedBy and CategoryId, with Id and the
                    // written fields set to null.
                    parameters.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@SchoolId", DbType.Int32, objFramedImageHistoryBO.SchoolId, ParameterDirection.Input);
                    parameters.Add("@BranchId", DbType.Int32, objFramedImageHistoryBO.BranchId, ParameterDirection.Input);
                    parameters.Add("@CreatedBy", DbType.Int32, objFramedImageHistoryBO.CreatedBy, ParameterDirection.Input);
                    parameters.Add("@CategoryId", DbType.Int32, objFramedImageHistoryBO.CategoryId, ParameterDirection.Input);
                    parameters.Add("@AssignFrameId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@ImagePath", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objFramedImageHistoryBO.Action.ToLower() == "changestatus")
                {
                    // Changestatus picks one row by Id and sends the given IsActive with school,
                    // branch and creator. Path, frame, category and IP are sent as null.
                    parameters.Add("@Id", DbType.Int32, objFramedImageHistoryBO.Id, ParameterDirection.Input);
                    parameters.Add("@SchoolId", DbType.Int32, objFramedImageHistoryBO.SchoolId, ParameterDirection.Input);
                    parameters.Add("@BranchId", DbType.Int32, objFramedImageHistoryBO.BranchId, ParameterDirection.Input);
                    parameters.Add("@CreatedBy", DbType.Int32, objFramedImageHistoryBO.CreatedBy, ParameterDirection.Input);
                    parameters.Add("@AssignFrameId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@CategoryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@ImagePath", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@IsActive", DbType.Int32, objFramedImageHistoryBO.IsActive, ParameterDirection.Input);
                    parameters.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                
                // Rcode is an Int16 output read back after the call as text, so 1 becomes "1".
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // This procedure runs in the examptc schema, unlike the dbo procedures used for
                // festivals.
                cmdExecutor.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "[examptc].[AddGetFramedImageHistory]", dtSet, tableNames, parameters);
                string sReturnCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string sReturnMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                List<FramedImageHistoryBO> objFramedImageHistoryBOList = new List<FramedImageHistoryBO>();
                if (dtSet != null)
                {
                    if (dtSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dtSet.Tables[0].Rows)
                        {
                            // Id, AssignFrameId, IsActive, SchoolId, BranchId and CreatedBy must
                            // be non-null, because Convert.ToInt32 throws on DBNull and the catch
                            // then drops the whole result. Title is read back though no action
                            // sends it, and CreatedOn is kept as text.
                            objFramedImageHistoryBOList.Add(new FramedImageHistoryBO
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                AssignFrameId = Convert.ToInt32(dr["AssignFrameId"]),                                
                                Title = Convert.ToString(dr["Title"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                SchoolId = Convert.ToInt32(dr["SchoolId"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                CreatedBy = Convert.ToInt32(dr["CreatedBy"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"])
                            });
                        }
                        objResponse.responseObject = objFramedImageHistoryBOList;
                        objResponse.responseCode = sReturnCode;
                        // RecordCount is the number of history rows mapped.
                        objResponse.RecordCount = dtSet.Tables[0].Rows.Count;
                        objResponse.responseMessage = sReturnMessage;
                    }
                    else
                    {                       
                        // With no rows, the procedure's Rcode and message are set with a count
                        // of 0.
                        objResponse.responseCode = sReturnCode;
                        objResponse.responseMessage = sReturnMessage;
                        objResponse.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure gives code "0", a count of 0 and the exception message, and no rows
                // are returned.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;

        }
    }
}
