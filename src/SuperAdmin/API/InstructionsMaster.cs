/*
 * Sends one instruction-master request to the SuperAdmin.SaveUpdateGetInstructions stored
 * procedure and maps its single result table into a ResponseInstructionsMasterBO. The Action
 * string selects which inputs carry real values. save, update and changestatus each have their own
 * parameter set, and get filters by category and menu only. The procedure's @Rcode and @Rmessage
 * outputs become the response code and message when rows come back. Callers use the shared
 * _getInstance object, and the method keeps no state between calls.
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
    /// Unlike Instructions, this class sends no video table and reads only one result set.
    /// </summary>
    public class InstructionsMaster
    {
        private static InstructionsMaster instructionsMaster;

        /// <summary>
        /// Creates the instance on the first read and hands back the same object afterwards.
        /// </summary>
        public static InstructionsMaster _getInstance
        {
            get
            {
                if (instructionsMaster == null)
                {
                    instructionsMaster = new InstructionsMaster();
                }
                return instructionsMaster;
            }
        }
        /// <summary>
        /// Not filled; each call keeps its results in its own list.
        /// </summary>
        public List<InstructionsMasterBO> objInstructionsMasterBOList { get; set; }
        public ResponseInstructionsMasterBO SaveUpdateGetInstructionsMaster(InstructionsMasterBO objInstructionsMasterBO)
        {
            ResponseInstructionsMasterBO objResponse = new ResponseInstructionsMasterBO();
            try
            {
                // Connection string comes from the application Setting hashtable. Without a
                // current HTTP context this throws and the catch handles it.
                CommandExecutor objCmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet Ds = new DataSet();
                // using SQL Server  
                string[] SpTblName = new string[] { "Instruction Master" };

                SpParameters objSPParameterCollection = new SpParameters(RdbmsType.SqlServer);

                // Sent exactly as the caller wrote it; only the branch test uses the lower-cased
                // copy.
                objSPParameterCollection.Add("@Action", DbType.String, objInstructionsMasterBO.Action, ParameterDirection.Input);
                // save sends a null @InstructionsMasterId and every field from the request,
                // including CreatedBy and the IP address.
                if (objInstructionsMasterBO.Action.ToLower() == "save")
                {
                    objSPParameterCollection.Add("@InstructionsMasterId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSPParameterCollection.Add("@Instructions", DbType.String, objInstructionsMasterBO.Instructions, ParameterDirection.Input);
                    objSPParameterCollection.Add("@FilePath", DbType.String, objInstructionsMasterBO.FilePath, ParameterDirection.Input);
                    objSPParameterCollection.Add("@InstructionType", DbType.String, objInstructionsMasterBO.InstructionType, ParameterDirection.Input);
                    objSPParameterCollection.Add("@CategoryId", DbType.Int32, objInstructionsMasterBO.CategoryId, ParameterDirection.Input);
                    objSPParameterCollection.Add("@MenuId", DbType.Int32, objInstructionsMasterBO.MenuId, ParameterDirection.Input);
                    // Case-insensitive: "active" in any casing gives 1, and other text gives 0. A
                    // null IsActive throws and ends in the catch.
                    if (objInstructionsMasterBO.IsActive.ToLower() == "active")
                    {
                        objSPParameterCollection.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSPParameterCollection.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    objSPParameterCollection.Add("@CreatedBy", DbType.String, objInstructionsMasterBO.CreatedBy, ParameterDirection.Input);
                    objSPParameterCollection.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objInstructionsMasterBO.Action.ToLower() == "get")
                {
                    // get sends CategoryId and MenuId as values and nulls for every other input.
                    objSPParameterCollection.Add("@InstructionsMasterId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSPParameterCollection.Add("@Instructions", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSPParameterCollection.Add("@FilePath", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSPParameterCollection.Add("@InstructionType", DbType.String, DBNull.Value, ParameterDirection.Input);
                     objSPParameterCollection.Add("@CategoryId", DbType.Int32, objInstructionsMasterBO.CategoryId, ParameterDirection.Input);
                    objSPParameterCollection.Add("@MenuId", DbType.Int32, objInstructionsMasterBO.MenuId, ParameterDirection.Input);
                    objSPParameterCollection.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSPParameterCollection.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSPParameterCollection.Add("@IPAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objInstructionsMasterBO.Action.ToLower() == "update")
                {
                    // update matches save except that it passes the request's InstructionsMasterId
                    // instead of null.
                    objSPParameterCollection.Add("@InstructionsMasterId", DbType.Int32, objInstructionsMasterBO.InstructionsMasterId, ParameterDirection.Input);
                    objSPParameterCollection.Add("@Instructions", DbType.String, objInstructionsMasterBO.Instructions, ParameterDirection.Input);
                    objSPParameterCollection.Add("@FilePath", DbType.String, objInstructionsMasterBO.FilePath, ParameterDirection.Input);
                    objSPParameterCollection.Add("@InstructionType", DbType.String, objInstructionsMasterBO.InstructionType, ParameterDirection.Input);
                    objSPParameterCollection.Add("@CategoryId", DbType.Int32, objInstructionsMasterBO.CategoryId, ParameterDirection.Input);
                    objSPParameterCollection.Add("@MenuId", DbType.Int32, objInstructionsMasterBO.MenuId, ParameterDirection.Input);
                    if (objInstructionsMasterBO.IsActive.ToLower() == "active")
                    {
                        objSPParameterCollection.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSPParameterCollection.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    objSPParameterCollection.Add("@CreatedBy", DbType.String, objInstructionsMasterBO.CreatedBy, ParameterDirection.Input);
                    objSPParameterCollection.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objInstructionsMasterBO.Action.ToLower() == "changestatus")
                {
                    // changestatus sends only the id and the new status. Unlike the Instructions
                    // version, CategoryId and MenuId go as null here.
                    objSPParameterCollection.Add("@InstructionsMasterId", DbType.Int32, objInstructionsMasterBO.InstructionsMasterId, ParameterDirection.Input);
                    objSPParameterCollection.Add("@Instructions", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSPParameterCollection.Add("@FilePath", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSPParameterCollection.Add("@InstructionType", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSPParameterCollection.Add("@CategoryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSPParameterCollection.Add("@MenuId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    // Exact, case-sensitive match: only "Active" gives 1, and "active" or null
                    // give 0.
                    if (objInstructionsMasterBO.IsActive == "Active")
                    {
                        objSPParameterCollection.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSPParameterCollection.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    objSPParameterCollection.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSPParameterCollection.Add("@IPAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // Output parameters are added last in every branch and read back after execution.
                objSPParameterCollection.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSPParameterCollection.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Only Tables[0] is read below; SpTblName lists one name to go with the single
                // expected result set.
                objCmd.ExecuteDataSet(CommandType.StoredProcedure, "SuperAdmin.SaveUpdateGetInstructions", Ds, SpTblName, objSPParameterCollection);
                // A null output value comes back from Convert.ToString as an empty string.
                string responseCode = Convert.ToString(objSPParameterCollection.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSPParameterCollection.GetOutputParamValue("@Rmessage"));
                List<InstructionsMasterBO> objInstructionsMasterBOList = new List<InstructionsMasterBO>();
                if (Ds != null)
                {
                    // No rows means the procedure's code and message are replaced by "0" and a
                    // fixed text, even after a save or update.
                    if (Ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow objdr in Ds.Tables[0].Rows)
                        {
                            // A DBNull in an integer column throws InvalidCastException and fails
                            // the whole call; DBNull in a text column becomes an empty string.
                            objInstructionsMasterBOList.Add(new InstructionsMasterBO()
                            {
                                InstructionsMasterId = Convert.ToInt32(objdr["InstructionsMasterId"]),
                                CategoryId = Convert.ToInt32(objdr["CategoryId"]),
                                MenuId = Convert.ToInt32(objdr["MenuId"]),
                                MenuName = Convert.ToString(objdr["MenuName"]),
                                InstructionType = Convert.ToString(objdr["InstructionType"]),
                                Instructions = Convert.ToString(objdr["Instructions"]),
                                FilePath = Convert.ToString(objdr["FilePath"]),
                                IsActive = Convert.ToString(objdr["IsActive"]),
                                UploadDate = Convert.ToString(objdr["UploadDate"])

                            });
                        }
                        objResponse.responseObject = objInstructionsMasterBOList;
                        objResponse.responseCode = responseCode;
                        // RecordCount equals the number of rows in the first result table.
                        objResponse.RecordCount = Ds.Tables[0].Rows.Count;
                        objResponse.responseMessage = responseMessage;
                    }
                    else
                    {
                        objResponse.responseMessage = "Record not exist in database";
                        objResponse.RecordCount = 0;
                        objResponse.responseCode = "0";
                    }
                }
                else
                {
                    objResponse.responseMessage = responseMessage;
                    objResponse.RecordCount = 0;
                    objResponse.responseCode = "0";
                }
            }
            catch (Exception ex)
            {
                // Any rows mapped before the failure are discarded; only code, message and a zero
                // count are set.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.RecordCount = 0;
            }

            return objResponse;
        }
    }
}
