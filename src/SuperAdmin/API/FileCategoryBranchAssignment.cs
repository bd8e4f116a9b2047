/*
 * Reads or changes which file categories are assigned to a branch through one stored procedure.
 * Category codes or row ids arrive as comma-separated strings and are split into single-column
 * tables sent as table-valued parameters. IsActive text is turned into 1 or 0. The procedure's
 * first result table is read as assigned categories and its second as unassigned ones. Both lists
 * are returned together inside a one-element list with the output code and message, and any
 * exception becomes code "0" with its message.
 */
using BusinessLayer.SuperAdmin.BO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using dal;

namespace BusinessLayer.SuperAdmin.API
{
    public class FileCategoryBranchAssignment
    {
        /// <summary>
        /// Backing field for _getInstance, created on the first read of that property.
        /// </summary>
        static FileCategoryBranchAssignment objectFileCategoryBranchAssignment;

        /// <summary>
        /// Lazily created shared instance with no locking; each call builds its own lists, so the
        /// two list properties are not filled.
        /// </summary>
        public static FileCategoryBranchAssignment _getInstance
        {
            get
            {
                if (objectFileCategoryBranchAssignment == null)
                {
                    objectFileCategoryBranchAssignment = new FileCategoryBranchAssignment();
                }
                return objectFileCategoryBranchAssignment;
            }
        }

        public List<BranchAssignFilecategory> objBranchAssignFilecategory {get;set;}
        public List<BranchUnAssignFilecategory> objBranchUnAssignFilecategory { get; set; }

        public ResponseFileCategoryBranchAssignmentBO AssignUnAssignFileCategoryToBranch(FileCategoryBranchAssignmentBO objFileCategoryBranchAssignmentBO)
        {
            ResponseFileCategoryBranchAssignmentBO objResponse = new ResponseFileCategoryBranchAssignmentBO();
            try
            {
                DataSet dtSet = new DataSet();
                Hashtable htSetting = new Hashtable();
                htSetting = ((Hashtable)System.Web.HttpContext.Current.Application["Setting"]);
                // sProcName holds the connection string from the settings table and is passed to
                // CommandExecutor; a non-string setting makes this cast throw.
                string sProcName = (string)htSetting["ConnectionString"];

                // Both tables are always created and sent; an action that fills neither, such as
                // "get", sends them with no rows.
                DataTable dtFileCategoryCode = new DataTable();
                dtFileCategoryCode.Columns.Add("FileCategoryCode");

                DataTable dtId = new DataTable();
                dtId.Columns.Add("Id");

                CommandExecutor cmdExecutor = new CommandExecutor(sProcName, true);
                // Names are bound by position: Tables[0] is read as assigned categories and
                // Tables[1] as unassigned.
                string[] tableList = { "AssignFileCategory", "UnFileCategory" };

                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@Action", DbType.String, objFileCategoryBranchAssignmentBO.Action, ParameterDirection.Input);
                if (objFileCategoryBranchAssignmentBO.Action.ToLower() == "get")
                {
                    // Get sends BranchId, while IsActive, CreatedBy and IpAddress are sent as
                    // null.
                    parameters.AddSQL("@Id", SqlDbType.Structured, dtId, ParameterDirection.Input);
                    parameters.AddSQL("@FileCategoryCode", SqlDbType.Structured, dtFileCategoryCode, ParameterDirection.Input);
                    parameters.Add("@IsActive", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);                   
                    parameters.Add("@BranchId", DbType.Int32, objFileCategoryBranchAssignmentBO.BranchId, ParameterDirection.Input);
                    parameters.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objFileCategoryBranchAssignmentBO.Action.ToLower() == "save") 
                {
                    // Each code is trimmed, so " A1, B2" gives rows "A1" and "B2". An empty string
                    // gives one empty row, and a null FileCategoryCode throws into the catch.
                    string[] arrTemplist = objFileCategoryBranchAssignmentBO.FileCategoryCode.Split(',');
                    for (int i = 0; i < arrTemplist.Length; i++)
                    {
                        string templist = arrTemplist[i];
                        dtFileCategoryCode.Rows.Add(templist.Trim());
                    }
                    parameters.AddSQL("@Id", SqlDbType.Structured, dtId, ParameterDirection.Input);
                    parameters.AddSQL("@FileCategoryCode", SqlDbType.Structured, dtFileCategoryCode, ParameterDirection.Input);
                    // Save and assignunassign both record CreatedBy, BranchId and the client IP
                    // address.
                    parameters.Add("@CreatedBy", DbType.Int32, objFileCategoryBranchAssignmentBO.CreatedBy, ParameterDirection.Input);            
                    parameters.Add("@BranchId", DbType.Int32, objFileCategoryBranchAssignmentBO.BranchId, ParameterDirection.Input);
                    parameters.Add("@IpAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    // "active" in any letter case sends 1 and every other value sends 0, while a
                    // null IsActive throws. @IsActive is an integer here but a null string on get.
                    if (objFileCategoryBranchAssignmentBO.IsActive.ToLower() == "active")
                    {
                        parameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        parameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }                   
                }
                else if (objFileCategoryBranchAssignmentBO.Action.ToLower() == "assignunassign")
                {
                    // Same split as save but on Id: "5, 7" gives rows "5" and "7" in dtId.
                    string[] arrTemplist = objFileCategoryBranchAssignmentBO.Id.Split(',');
                    for (int i = 0; i < arrTemplist.Length; i++)
                    {
                        string templist = arrTemplist[i];
                        dtId.Rows.Add(templist.Trim());
                    }
                    // Assignunassign sends the filled Id table with an empty code table, the
                    // reverse of save.
                    parameters.AddSQL("@Id", SqlDbType.Structured, dtId, ParameterDirection.Input);
                    parameters.AddSQL("@FileCategoryCode", SqlDbType.Structured, dtFileCategoryCode, ParameterDirection.Input);
                    parameters.Add("@CreatedBy", DbType.Int32, objFileCategoryBranchAssignmentBO.CreatedBy, ParameterDirection.Input);
                    parameters.Add("@BranchId", DbType.Int32, objFileCategoryBranchAssignmentBO.BranchId, ParameterDirection.Input);
                    parameters.Add("@IpAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    if (objFileCategoryBranchAssignmentBO.IsActive.ToLower() == "active")
                    {
                        parameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        parameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }
                
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "PTCSMS.AssignUnAssignFileCategoryToBranch", dtSet, tableList, parameters);

                List<BranchUnAssignFilecategory> objBranchUnAssignFilecategory = new List<BranchUnAssignFilecategory>();
                List<BranchAssignFilecategory> objBranchAssignFilecategory = new List<BranchAssignFilecategory>();

                // Rcode is read as text, so a returned 1 becomes "1".
                string sReturnCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string sReturnMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));

                    if (dtSet != null)
                    {
                            // The unassigned table is read first. If the procedure returns fewer
                            // than two tables, this index throws and the catch returns code "0".
                            if (dtSet.Tables[1].Rows.Count > 0)
                            {
                                foreach (DataRow dr in dtSet.Tables[1].Rows)
                                {
                                    // IsActive stays text here, and Id must be non-null because
                                    // Convert.ToInt32 throws on DBNull.
                                    objBranchUnAssignFilecategory.Add(new BranchUnAssignFilecategory
                                    {
                                        Id = Convert.ToInt32(dr["Id"]),
                                        CategoryName = Convert.ToString(dr["CategoryName"]),
                                        IsActive = Convert.ToString(dr["IsActive"]),
                                        FileCategoryCode = Convert.ToString(dr["FileCategoryCode"])
                                    });
                                }
                            }

                            if (dtSet.Tables[0].Rows.Count > 0)
                            {
                                foreach (DataRow dr in dtSet.Tables[0].Rows)
                                {
                                    // Assigned rows also carry BranchId, which must be non-null
                                    // for the same reason.
                                    objBranchAssignFilecategory.Add(new BranchAssignFilecategory
                                    {
                                        Id = Convert.ToInt32(dr["Id"]),
                                        CategoryName = Convert.ToString(dr["CategoryName"]),
                                        IsActive = Convert.ToString(dr["IsActive"]),
                                        FileCategoryCode = Convert.ToString(dr["FileCategoryCode"]),
                                        BranchId = Convert.ToInt32(dr["BranchId"])
                                    });
                                }
                            }                      
                                    // The wrapper list is built even when both tables are empty,
                                    // so on success responseObject holds one object with two
                                    // possibly empty lists.
                                    List<FileCategoryBranchAssignmentBO> 
                                        objFileCategoryBranchAssignmentBOList = new List<FileCategoryBranchAssignmentBO>();
                                    objFileCategoryBranchAssignmentBOList.Add(new FileCategoryBranchAssignmentBO
                                    {
                                        branchAssignFilecategory = objBranchAssignFilecategory,
                                        branchUnAssignFilecategory = objBranchUnAssignFilecategory

                                    });
                                    objResponse.responseCode = sReturnCode;
                                    // The count adds both tables: 4 assigned and 6 unassigned rows
                                    // give 10.
                                    objResponse.RecordCount = dtSet.Tables[0].Rows.Count +
                                    dtSet.Tables[1].Rows.Count;
                                    objResponse.responseObject = objFileCategoryBranchAssignmentBOList;
                                    objResponse.responseMessage = sReturnMessage;
                    }
            }
            catch (Exception ex)
            {
                // Any failure gives code "0", a count of 0 and the exception message, and no lists
                // are returned.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;

        }

    }
}
