/*
 * Saves, updates, lists and changes the status of designations through one stored procedure,
 * choosing the operation from the request's Action text. Each action reads its values from the
 * request's designationMasterList. It then sends the same nine parameters, passing the fields that
 * action does not use as DBNull, plus @Action and the @Rcode and @Rmessage outputs. For the two
 * read actions, the rows of the first result table come back as DesignationMasterList items
 * wrapped in a single DesignationMasterBO. The write actions return only the procedure's code and
 * message. Exceptions are caught and returned as code "0" with the message.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.VALRIVEX.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;

namespace BusinessLayer.VALRIVEX.API
{
    public class DesignationMaster
    {
        private static DesignationMaster designationMaster;
        /// <summary>
        /// Created on first read and reused afterwards; the method itself works on locals only.
        /// </summary>
        public static DesignationMaster _getInstance
        {
            get
            {
                if (designationMaster == null)
                {
                    designationMaster = new DesignationMaster();
                }
                return designationMaster;
            }
        }
        /// <summary>
        /// Not filled by the method, which declares a local list of the same name for its results.
        /// </summary>
        public List<DesignationMasterList> objDesignationMasterList { get; set; }
        /// <summary>
        /// Action is compared after ToLower, so "Save" and "SAVE" both choose the save branch. A
        /// null Action throws at the first comparison and a null designationMasterList throws in
        /// the loop; both end in the error response.
        /// </summary>
        public ResponseDesignationMasterBO SaveUpdateGetDesignationMaster(DesignationMasterBO objDesignationMasterBO)
        {
            ResponseDesignationMasterBO objResponseDesignationMasterBO = new ResponseDesignationMasterBO();
            try
            {
                Hashtable Obj_Hashtable = new Hashtable();
                CommandExecutor CE = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDataset = new DataSet();
                String[] tblname = new String[1];
                tblname[0] = "Student Master";
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // @Action is always sent, even for an Action that matches no branch; in that case
                // only @Action and the two outputs reach the procedure.
                objSpParameters.Add("@Action", DbType.String, objDesignationMasterBO.Action, ParameterDirection.Input);

                // Defaults for every value: an id left unset by the chosen branch goes out as 0,
                // and a status left unset is the empty string, which later maps to @IsActive 0.
                int intBranchId = 0, intSchoolId = 0, intCategoryId = 0, intDesignationId = 0, intDesignationCode = 0, intCreatedBy = 0;
                string strDesignationName = "", strIsActive = "";

                if (objDesignationMasterBO.Action.ToLower() == "save")
                {
                    // Each loop copies fields from every list item in turn, so only the last
                    // item's values are sent. A list of two designations sends just the second,
                    // and an empty list sends the zero and empty defaults.
                    foreach (DesignationMasterList objDM in objDesignationMasterBO.designationMasterList)
                    {
                        intBranchId = objDM.BranchId;
                        intCategoryId = objDM.CategoryId;
                        intDesignationCode = objDM.DesignationCode;
                        strDesignationName = objDM.DesignationName;
                        strIsActive = objDM.IsActive;
                        intCreatedBy = objDM.CreatedBy;
                    }
                    objSpParameters.Add("@BranchId", DbType.Int32, intBranchId, ParameterDirection.Input);
                    objSpParameters.Add("@SchoolId", DbType.Int32, intSchoolId, ParameterDirection.Input);
                    objSpParameters.Add("@CategoryId", DbType.Int32, intCategoryId, ParameterDirection.Input);
                    objSpParameters.Add("@DesignationId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@DesignationCode", DbType.Int32, intDesignationCode, ParameterDirection.Input);
                    objSpParameters.Add("@DesignationName", DbType.String, strDesignationName, ParameterDirection.Input);
                    // On save the creator id and the value from CommonMethods.GetIPAddress are
                    // sent, whereas update passes both as DBNull.
                    objSpParameters.Add("@CreatedBy", DbType.Int32, intCreatedBy, ParameterDirection.Input);
                    objSpParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    // The IsActive text maps to an integer flag: "active" in any letter case gives
                    // 1, and any other text, such as "Inactive" or an empty string, gives 0. A
                    // null IsActive throws here.
                    if (strIsActive.ToLower() == "active")
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }
                else if (objDesignationMasterBO.Action.ToLower() == "update")
                {
                    // Update, unlike save, reads DesignationId from the list item and sends it,
                    // along with the code, name, status, branch and category from that same item.
                    foreach (DesignationMasterList objDM in objDesignationMasterBO.designationMasterList)
                    {
                        intDesignationCode = objDM.DesignationCode;
                        strDesignationName = objDM.DesignationName;
                        strIsActive = objDM.IsActive;
                        intDesignationId = objDM.DesignationId;
                        intBranchId = objDM.BranchId;
                        intCategoryId = objDM.CategoryId;
                    }
                    objSpParameters.Add("@BranchId", DbType.Int32, intBranchId, ParameterDirection.Input);
                    objSpParameters.Add("@SchoolId", DbType.Int32, intSchoolId, ParameterDirection.Input);
                    objSpParameters.Add("@CategoryId", DbType.Int32, intCategoryId, ParameterDirection.Input);
                    objSpParameters.Add("@DesignationId", DbType.Int32, intDesignationId, ParameterDirection.Input);
                    objSpParameters.Add("@DesignationCode", DbType.Int32, intDesignationCode, ParameterDirection.Input);
                    objSpParameters.Add("@DesignationName", DbType.String, strDesignationName, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IPAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    if (strIsActive.ToLower() == "active")
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }
                else if (objDesignationMasterBO.Action.ToLower() == "get")
                {
                    // The get branch reads only the branch and school ids and never sets
                    // strIsActive, so it stays empty and @IsActive is always sent as 0 here.
                    foreach (DesignationMasterList objDM in objDesignationMasterBO.designationMasterList)
                    {
                        intBranchId = objDM.BranchId;
                        intSchoolId = objDM.SchoolId;
                    }
                    objSpParameters.Add("@BranchId", DbType.Int32, intBranchId, ParameterDirection.Input);
                    objSpParameters.Add("@SchoolId", DbType.Int32, intSchoolId, ParameterDirection.Input);
                    objSpParameters.Add("@CategoryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@DesignationId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@DesignationCode", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@DesignationName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IPAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    if (strIsActive.ToLower() == "active")
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }

                }
                else if (objDesignationMasterBO.Action.ToLower() == "getbycategory")
                {
                    // Same as get but also passes CategoryId; @IsActive is again always 0 because
                    // strIsActive is not set in this branch.
                    foreach (DesignationMasterList objDM in objDesignationMasterBO.designationMasterList)
                    {
                        intBranchId = objDM.BranchId;
                        intSchoolId = objDM.SchoolId;
                        intCategoryId = objDM.CategoryId;
                    }
                    objSpParameters.Add("@BranchId", DbType.Int32, intBranchId, ParameterDirection.Input);
                    objSpParameters.Add("@SchoolId", DbType.Int32, intSchoolId, ParameterDirection.Input);
                    objSpParameters.Add("@CategoryId", DbType.Int32, intCategoryId, ParameterDirection.Input);
                    objSpParameters.Add("@DesignationId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@DesignationCode", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@DesignationName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IPAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    if (strIsActive.ToLower() == "active")
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }
                else if (objDesignationMasterBO.Action.ToLower() == "changestatus")
                {
                    // changestatus reads only the designation id and the new status; branch and
                    // school are not taken from the list and go out as 0.
                    foreach (DesignationMasterList objDM in objDesignationMasterBO.designationMasterList)
                    {
                        intDesignationId = objDM.DesignationId;
                        strIsActive = objDM.IsActive;
                    }
                    objSpParameters.Add("@BranchId", DbType.Int32, intBranchId, ParameterDirection.Input);
                    objSpParameters.Add("@SchoolId", DbType.Int32, intSchoolId, ParameterDirection.Input);
                    objSpParameters.Add("@CategoryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@DesignationId", DbType.Int32, intDesignationId, ParameterDirection.Input);
                    objSpParameters.Add("@DesignationCode", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@DesignationName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IPAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    if (strIsActive.ToLower() == "active")
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }

                // The outputs are added after the action's parameters, so every matched action
                // sends @Action, nine inputs and these two outputs.
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                CE.ExecuteDataSet(CommandType.StoredProcedure, "dbo.SaveUpdategetDesignationMaster", objDataset, tblname, objSpParameters);


                // Convert.ToString turns a null or DBNull output into an empty string.
                string RCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string RMsg = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                // Only the two read actions turn rows into results. For example, a get that
                // returns four rows yields RecordCount 4 and one DesignationMasterBO whose
                // designationMasterList holds the four items.
                if (objDesignationMasterBO.Action.ToLower() == "get" || objDesignationMasterBO.Action.ToLower() == "getbycategory")
                {
                    List<DesignationMasterList> objDesignationMasterList = new List<DesignationMasterList>();
                    if (objDataset != null)
                    {
                        // Expects at least one result table; with none, Tables[0] throws and the
                        // catch block produces the error response.
                        if (objDataset.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in objDataset.Tables[0].Rows)
                            {
                                // BranchId, CategoryId, DesignationId and DesignationCode go
                                // through Convert.ToInt32, so a DBNull in any of them throws and
                                // the call returns the error response; IsActive comes back as
                                // text.
                                objDesignationMasterList.Add(new DesignationMasterList
                                {
                                    BranchId = Convert.ToInt32(dr["BranchId"]),
                                    BranchName = Convert.ToString(dr["BranchName"]),
                                    CategoryId = Convert.ToInt32(dr["CategoryId"]),
                                    CategoryName = Convert.ToString(dr["CategoryName"]),
                                    DesignationId = Convert.ToInt32(dr["DesignationId"]),
                                    DesignationCode = Convert.ToInt32(dr["DesignationCode"]),
                                    DesignationName = Convert.ToString(dr["DesignationName"]),
                                    IsActive=Convert.ToString(dr["IsActive"])
                                });
                            }
                            List<DesignationMasterBO> objDesignationMasterListNew = new List<DesignationMasterBO>();
                            objDesignationMasterListNew.Add(new DesignationMasterBO
                            {
                                designationMasterList = objDesignationMasterList
                            });
                            objResponseDesignationMasterBO.responseCode = RCode;
                            objResponseDesignationMasterBO.responseMessage = RMsg;
                            objResponseDesignationMasterBO.RecordCount = objDataset.Tables[0].Rows.Count;
                            objResponseDesignationMasterBO.responseObject = objDesignationMasterListNew;
                        }
                        else
                        {
                            // When no rows come back, the procedure's own code and message are
                            // replaced by code "0" and a not-found message, and responseObject is
                            // left unset.
                            objResponseDesignationMasterBO.responseMessage = "Recorc not exist in database";
                            objResponseDesignationMasterBO.RecordCount = 0;
                            objResponseDesignationMasterBO.responseCode = "0";
                        }
                    }
                }
                else
                {
                    // Save, update, changestatus and any unmatched action return just the
                    // procedure's code and message, without RecordCount or responseObject.
                    objResponseDesignationMasterBO.responseCode = RCode;
                    objResponseDesignationMasterBO.responseMessage = RMsg;
                }
                return objResponseDesignationMasterBO;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // The error response sets only code and message; any fields already assigned in
                // the try block remain as they were.
                objResponseDesignationMasterBO.responseCode = "0";
                objResponseDesignationMasterBO.responseMessage = ex.Message;
                return objResponseDesignationMasterBO;
            }
        }
    }
}
