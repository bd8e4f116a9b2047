/*
 * Manages which schools an advertisement is assigned to and lists those assignments, using two
 * stored procedures reached through one lazily created shared instance.
 * AddUpdateGetAdvertisementAssign follows the save, update or other-action pattern: writes send a
 * SchoolIds string, other actions look up by a single SchoolId, and the returned rows become
 * AdvertisementAssignBO objects. AddUpdateSchoolAssign asks a company master procedure, keyed by
 * AdvId, for companies with an IsAssigned value and wraps that list in a single
 * AdvertisementAssignBO. Both methods return @Rcode and @Rmessage as strings and turn any
 * exception into code "0" with its message.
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
    public class AdvertisementAssign
    {
        private static AdvertisementAssign advertisementAssign;
        /// <summary>
        /// Creates the instance on first use and returns the same object to every later caller.
        /// </summary>
        public static AdvertisementAssign _getInstance
        {
            get
            {
                if (advertisementAssign == null)
                {
                    advertisementAssign = new AdvertisementAssign();
                }
                return advertisementAssign;
            }
        }
        public List<AdvertisementAssignBO> objAdvertisementAssignBOList { get; set; }
        public List<AdvertisementAssignBO> objAdvertisementAssignImagesList { get; set; }
        public ResponseAdvertisementAssignBO AddUpdateGetAdvertisementAssign(AdvertisementAssignBO objAdvertisementAssignBO)
        {
            ResponseAdvertisementAssignBO objResponse = new ResponseAdvertisementAssignBO();
            try
            {
                Hashtable ht = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmd = new CommandExecutor((string)ht["ConnectionString"], true);
                DataSet ds = new DataSet();
                String[] arrytable = { "AdvertisementAssign" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objAdvertisementAssignBO.Action, ParameterDirection.Input);
                // Action is lower-cased before comparing, so its case does not matter. A null
                // Action throws and is answered by the catch block with code "0".
                if (objAdvertisementAssignBO.Action.ToLower() == "save" || objAdvertisementAssignBO.Action.ToLower() == "update")
                {
                    if (objAdvertisementAssignBO.Action.ToLower() == "save")
                    {
                        // Save passes AdvAssignId as null and update passes the caller's value;
                        // every other write parameter is the same for both.
                        objSpParameters.Add("@AdvAssignId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@AdvAssignId", DbType.Int32, objAdvertisementAssignBO.AdvAssignId, ParameterDirection.Input);
                    }
                    // Writes send the SchoolIds string as given and leave SchoolId null. The
                    // branch for other actions does the opposite, sending SchoolId and nulling
                    // SchoolIds.
                    objSpParameters.Add("@SchoolId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SchoolIds", DbType.String, objAdvertisementAssignBO.SchoolIds, ParameterDirection.Input);
                    objSpParameters.Add("@AdvId", DbType.String, objAdvertisementAssignBO.AdvId, ParameterDirection.Input);
                    // @BranchId is added only in this branch; for other actions the procedure
                    // receives no @BranchId parameter at all.
                    objSpParameters.Add("@BranchId", DbType.String, objAdvertisementAssignBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@AppAccessId", DbType.String, objAdvertisementAssignBO.AppAccessId, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.String, objAdvertisementAssignBO.IsActive, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, objAdvertisementAssignBO.CreatedBy, ParameterDirection.Input);
                }
                else
                {
                    // For any other action, the single SchoolId is the only request value sent, so
                    // it is the one input the procedure can select rows by. Every other parameter
                    // is DBNull.
                    objSpParameters.Add("@AdvAssignId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@AdvId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@AppAccessId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SchoolId", DbType.String, objAdvertisementAssignBO.SchoolId, ParameterDirection.Input);
                    objSpParameters.Add("@SchoolIds", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                objSpParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Fills ds with the procedure's result and names its first table
                // AdvertisementAssign; the outputs are read only after this returns.
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[AddUpdateAdvertisementAssignMaster]", ds, arrytable, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmsg = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<AdvertisementAssignBO> objAdvertisementAssignBOList = new List<AdvertisementAssignBO>();
                if (ds != null)
                {
                    // Expects at least one result set. With none, Tables[0] throws and the call
                    // ends in the catch block with code "0".
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Each row's columns are copied by name, including BranchName, CompanyName
                        // and AdvWebUrl, which the request never sends. A missing column, or a
                        // DBNull in AdvAssignId or CreatedBy, throws and fails the whole call.
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            objAdvertisementAssignBOList.Add(new AdvertisementAssignBO()
                            {
                                AdvAssignId = Convert.ToInt32(row["AdvAssignId"]),
                                SchoolId = Convert.ToString(row["SchoolId"]),
                                AdvId = Convert.ToString(row["AdvId"]),
                                BranchId = Convert.ToString(row["BranchId"]),
                                BranchName = Convert.ToString(row["BranchName"]),
                                AppAccessId = Convert.ToString(row["AppAccessId"]),
                                CompanyName = Convert.ToString(row["CompanyName"]),
                                AdvImage = Convert.ToString(row["AdvImage"]),
                                IsActive = Convert.ToString(row["IsActive"]),
                                CreatedBy = Convert.ToInt32(row["CreatedBy"]),
                                IpAddress = Convert.ToString(row["IpAddress"]),
                                CreatedOn = Convert.ToString(row["CreatedOn"]),
                                AdvWebUrl = Convert.ToString(row["AdvWebUrl"])
                            });
                        }
                        objResponse.responseObject = objAdvertisementAssignBOList; ;
                        objResponse.responseCode = Rcode; ;
                        // RecordCount matches the mapped list: for example, 3 rows give 3 objects
                        // and a RecordCount of 3.
                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseMessage = Rmsg;
                    }
                    else
                    {
                        // With no rows, responseObject is not set here; only the procedure's code
                        // and message and a zero count go back.
                        objResponse.responseCode = Rcode;
                        objResponse.responseMessage = Rmsg;
                        objResponse.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
        public List<SchoolMasterList> objSchoolMasterList { get; set; }
        /// <summary>
        /// Returns, for one advertisement, the list of companies with their IsAssigned value,
        /// wrapped in a one-element AdvertisementAssignBO list.
        /// </summary>
        public ResponseAdvertisementAssignBO AddUpdateSchoolAssign(AdvertisementAssignBO objAdvertisementAssignBO)
        {
            ResponseAdvertisementAssignBO objResponse = new ResponseAdvertisementAssignBO();
            try
            {
                Hashtable ht = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmd = new CommandExecutor((string)ht["ConnectionString"], true);
                DataSet ds = new DataSet();
                // Names the table that the fill creates; the rows below are read by index 0 rather
                // than by this name.
                String[] arrytable = { "CompanyMaster " };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objAdvertisementAssignBO.Action, ParameterDirection.Input);
                // Only the "getassigned" action, in any case, adds the company master parameters,
                // and of them only AdvId carries a request value. Any other action sends just
                // @Action, @ipAddress and the two outputs.
                if (objAdvertisementAssignBO.Action.ToLower() == "getassigned")
                {
                    objSpParameters.Add("@CompanyMasterId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CompanyCode", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CompanyName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@MobileNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@AdminImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CompanyLogo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SchoolImg", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Description", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Location", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PermanentAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@loginStatus", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Password", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@UserName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@AdvId", DbType.String, objAdvertisementAssignBO.AdvId, ParameterDirection.Input);
                    objSpParameters.Add("@AppAccessDisplayName", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                objSpParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Runs the company master procedure with these parameters and fills ds; @Rcode and
                // @Rmessage are read after it returns.
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[SuperAdmin].[AddUpdateGetCompanyMaster_TestingPurpose]", ds, arrytable, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmsg = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<AdvertisementAssignBO> objAdvertisementAssignBOList = new List<AdvertisementAssignBO>();
                // Both lists are local to the call, so concurrent requests on the shared instance
                // keep their own rows.
                List<SchoolMasterList> objSchoolMasterList = new List<SchoolMasterList>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // Each row becomes one SchoolMasterList entry with the company's id,
                            // name, creation data and IsAssigned value converted to int. A DBNull
                            // in an int column throws and fails the call with code "0".
                            objSchoolMasterList.Add(new SchoolMasterList()
                            {
                                CompanyMasterId = Convert.ToInt32(row["CompanyMasterId"]),
                                CompanyName = Convert.ToString(row["CompanyName"]),
                                CreatedOn = Convert.ToString(row["CreatedOn"]),
                                CreatedBy = Convert.ToInt32(row["CreatedBy"]),
                                IsAssigned = Convert.ToInt32(row["IsAssigned"])
                            });
                        }
                    }
                    else
                    {
                        objResponse.responseMessage = Rmsg;
                        objResponse.RecordCount = 0;
                    }
                    // The company list is always wrapped in one AdvertisementAssignBO, even when
                    // empty, so callers read it from responseObject[0].schoolMasterList. For
                    // example, 5 rows give one wrapper holding 5 entries.
                    objAdvertisementAssignBOList.Add(new AdvertisementAssignBO()
                    {
                        schoolMasterList = objSchoolMasterList
                    });
                    objResponse.responseObject = objAdvertisementAssignBOList; ;
                    objResponse.responseCode = Rcode; ;
                    // RecordCount is the number of company rows, not the size of responseObject,
                    // which always holds one wrapper: 5 rows give a RecordCount of 5 with a
                    // one-element list.
                    objResponse.RecordCount = ds.Tables[0].Rows.Count;
                    objResponse.responseMessage = Rmsg;
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a missing Setting entry, lands here with code "0" and the
                // exception text.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
    }
}
