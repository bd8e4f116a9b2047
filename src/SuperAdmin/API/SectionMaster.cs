/*
 * Runs the section stored procedure in one of four modes (save, update, get or changestatus) and
 * wraps the result in a response object. SaveUpdateGetSectionMaster reads the connection string
 * from the application settings and builds the parameter set for the chosen action. It executes
 * the procedure and reads its @Rcode and @Rmessage outputs. For get it also turns the first result
 * table into a list of sections; any exception becomes a response with code "0".
 */
using BusinessLayer.CommonClass;
using BusinessLayer.SuperAdmin.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Net.Http;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Configuration;
using System.Xml.Serialization;
using ResponseBO = BusinessLayer.SuperAdmin.BO.SectionMasterList;
namespace BusinessLayer.SuperAdmin.API
{
    public class SectionMaster
    {
        static SectionMaster sectionMaster;
        /// <summary>
        /// The instance is created on first access and the same one is returned after that.
        /// </summary>
        public static SectionMaster _getInstance
        {
            get
            {
                if (sectionMaster == null)
                {
                    sectionMaster = new SectionMaster();
                }
                return sectionMaster;
            }
        }
        public List<SectionMasterList> objSectionMasterList { get; set; }
        /// <summary>
        /// Builds procedure parameters from objSectionMasterBO.Action and its sectionMasterList,
        /// executes the procedure, and returns its codes, plus rows for get; it does not throw,
        /// because every failure is caught below.
        /// </summary>
        public ResponseSectionMasterBO SaveUpdateGetSectionMaster(SectionMasterBO objSectionMasterBO)
        {
            ResponseSectionMasterBO objResponseBO = new ResponseSectionMasterBO();
            try
            {
                DataSet objDataSet = new DataSet();
                DataTable dt = new DataTable();


                Hashtable hashTableSetting = new Hashtable();
                // The settings table must already be stored in application state under "Setting",
                // and this needs a live HTTP request; if it is missing, the null lookup is caught
                // and reported with code "0".
                hashTableSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor commandExecutor = new CommandExecutor((string)hashTableSetting["ConnectionString"], true);



                DataSet ds = new DataSet();
                string[] table = { "Student Master" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // Action is passed to the procedure with its original casing, while the branches
                // below compare it lowercased, so "Save" and "save" both take the save path.
                objSpParameters.Add("@Action", DbType.String, objSectionMasterBO.Action, ParameterDirection.Input);
                // These defaults are what reach the procedure when sectionMasterList is empty or a
                // field is not read by the chosen branch.
                string SectionCode = "";
                string SectionName = "";
                string IsActive = "";

                int SectionMasterId = 0;
                int BranchId = 0;
                int SchoolId = 0;

                // An Action that matches no branch sends only @Action and the two output
                // parameters; a null Action throws here and ends in the catch block.
                if (objSectionMasterBO.Action.ToLower() == "save")
                {
                    
                    // Each pass overwrites the locals, so the values sent are those of the last
                    // entry in the list.
                    foreach (var item in objSectionMasterBO.sectionMasterList)
                    {
                        SectionCode = item.SectionCode;
                        SectionName = item.SectionName;
                        BranchId = item.BranchId;
                        SchoolId = item.SchoolId;
                        IsActive = item.IsActive;                 
                    }
                    // Save sends a null id; update sends the id taken from the list.
                    objSpParameters.Add("@SectionMasterId", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                    objSpParameters.Add("@SectionName", DbType.String, SectionName, ParameterDirection.Input);
                    objSpParameters.Add("@SectionCode", DbType.String, SectionCode, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@SchoolId", DbType.Int32, SchoolId, ParameterDirection.Input);
                    // The status text maps to an integer flag without regard to case: "Active"
                    // gives 1, and "Inactive" or "" gives 0.
                    if (IsActive.ToLower() == "active")
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }
                else if (objSectionMasterBO.Action.ToLower() == "update")
                {


                    foreach (var item in objSectionMasterBO.sectionMasterList)
                    {
                        SectionCode = item.SectionCode;
                        SectionName = item.SectionName;
                        BranchId = item.BranchId;
                        IsActive = item.IsActive;
                        SchoolId = item.SchoolId;
                        SectionMasterId = item.SectionMasterId;

                    }
                    objSpParameters.Add("@SectionMasterId", DbType.Int32, SectionMasterId, ParameterDirection.Input);

                    objSpParameters.Add("@SectionName", DbType.String, SectionName, ParameterDirection.Input);
                    objSpParameters.Add("@SectionCode", DbType.String, SectionCode, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@SchoolId", DbType.Int32, SchoolId, ParameterDirection.Input);
                    if (IsActive.ToLower() == "active")
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }
                else if (objSectionMasterBO.Action.ToLower() == "get")
                {

                    // Get filters only by branch and school; the other inputs go as DBNull.
                    foreach (var item in objSectionMasterBO.sectionMasterList)
                    {
                      
                        BranchId = item.BranchId;
                        SchoolId = item.SchoolId;
                    }
                    objSpParameters.Add("@SectionMasterId", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                    objSpParameters.Add("@SectionName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SectionCode", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@SchoolId", DbType.Int32, SchoolId, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objSectionMasterBO.Action.ToLower() == "changestatus")
                {


                    // Change-status sends the id, branch and flag; @SchoolId is not added on this
                    // path.
                    foreach (var item in objSectionMasterBO.sectionMasterList)
                    {
                        SectionMasterId = item.SectionMasterId;
                        BranchId = item.BranchId;
                        IsActive = item.IsActive;

                    }
                    objSpParameters.Add("@SectionMasterId", DbType.Int32, SectionMasterId, ParameterDirection.Input);

                    objSpParameters.Add("@SectionName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SectionCode", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    // Only this branch guards against a null status, which is sent as 0.
                    if (IsActive != null && IsActive.ToLower() == "active")
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }
                // Output parameters are registered last, after every branch has added its inputs;
                // their values are read back once the procedure has run.
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // For get, the result set fills objDataSet; the other actions depend only on the
                // output parameters.
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SuperAdmin.SaveUpdateGetSection", objDataSet, table, objSpParameters); ;
                // Convert.ToString turns a null output into an empty string, so the response code
                // is always a string.
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                // Only get reads rows; every other action ends in the else branch with the
                // procedure's own code and message.
                if(objSectionMasterBO.Action.ToLower() == "get")
                {
                    List<SectionMasterList> objSectionMasterList = new List<SectionMasterList>();
                    if (objDataSet != null)
                    {
                            // Only the first table is read; if the data set has no table at all,
                            // the index throws and the catch reports it.
                            if (objDataSet.Tables[0].Rows.Count > 0)
                            {
                                foreach (DataRow objDataRow in objDataSet.Tables[0].Rows)
                                {
                                    // Convert.ToString turns DBNull in a text column into an empty
                                    // string, but DBNull in an id column makes Convert.ToInt32
                                    // throw, and the catch reports that.
                                    objSectionMasterList.Add(new SectionMasterList()
                                    {
                                        SectionMasterId = Convert.ToInt32(objDataRow["SectionMasterId"]),
                                        SectionCode = Convert.ToString(objDataRow["SectionCode"]),
                                       SectionName = Convert.ToString(objDataRow["SectionName"]),
                                        IsActive = Convert.ToString(objDataRow["IsActive"]),
                                        BranchId = Convert.ToInt32(objDataRow["BranchId"]),
                                        BranchName = Convert.ToString(objDataRow["BranchName"]),
                                        SchoolId = Convert.ToInt32(objDataRow["SchoolId"]),
                                        SchoolName = Convert.ToString(objDataRow["SchoolName"]),
                                    });
                                }
                                // The mapped rows are wrapped in one SectionMasterBO inside a
                                // list, so callers read responseObject[0].sectionMasterList.
                                List<SectionMasterBO> sectionMasterBOList = new List<SectionMasterBO>();
                                sectionMasterBOList.Add(new SectionMasterBO()
                                {
                                    sectionMasterList = objSectionMasterList
                                });

                                objResponseBO.responseCode = responseCode;
                                objResponseBO.responseMessage = responseMessage;
                                // RecordCount equals the number of rows mapped; for example, three
                                // returned rows give 3 and three list entries.
                                objResponseBO.RecordCount = objDataSet.Tables[0].Rows.Count;
                                objResponseBO.responseObject = sectionMasterBOList;



                            }
                            else
                            {
                                // When no rows come back, the procedure's code and message are
                                // replaced with "0" and this fixed message, and responseObject is
                                // left unset.
                                objResponseBO.responseMessage = "Recorc not exist in database";
                                objResponseBO.RecordCount = 0;
                            objResponseBO.responseCode = "0";
                        }
                    }
                }else
                {
                    objResponseBO.responseCode = responseCode;
                    objResponseBO.responseMessage = responseMessage;
                }
            }
            catch (Exception ex)
            {
                // A failure at any step, including the settings lookup, execution or row
                // conversion, returns code "0" with the exception text instead of throwing to the
                // caller.
                objResponseBO.responseCode = "0";
                objResponseBO.responseMessage = ex.Message;
            }
          
            return objResponseBO;
        }
    }
}
