/*
 * Reads or updates the app access type for a school and branch through the
 * valbefen.ManageAppAccessType stored procedure. The update action sends the new type, the staff
 * member and the user making the change. The get action sends only school and branch. The returned
 * rows are wrapped in a single ManageAppAccessBO inside the response. Unlike the instruction
 * classes, the procedure's @Rcode and @Rmessage are kept even when no rows come back.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.SuperAdmin.BO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using dal;
using System.Web;

namespace BusinessLayer.SuperAdmin.API
{
    public class ManageAppAccess
    {
        private static ManageAppAccess manageAppAccess;
        /// <summary>
        /// Creates the instance on the first read and returns that same object on every later read.
        /// </summary>
        public static ManageAppAccess _getInstance
        {
            get
            {
                if (manageAppAccess == null)
                {
                    manageAppAccess = new ManageAppAccess();
                }
                return manageAppAccess;
            }
        }

        /// <summary>
        /// Not filled; each call builds its own list.
        /// </summary>
        public List<WorkAppAccess> objNewAppAccessList { get; set; }

        public ResponseAppAccess ManageAppAccessType(ManageAppAccessBO objNewAppAccess)
        {
            ResponseAppAccess objResponse = new ResponseAppAccess();
            try
            {
                CommandExecutor objCmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet Ds = new DataSet();
                // using SQL Server  
                string[] SpTblName = new string[] { "AppAccess" };

                SpParameters objSPParameterCollection = new SpParameters(RdbmsType.SqlServer);

                objSPParameterCollection.Add("@Action", DbType.String, objNewAppAccess.Action, ParameterDirection.Input);
                // update sends the new AppAccessType with UpdatedBy, BranchId, SchoolId, StaffId
                // and the IP address.
                if (objNewAppAccess.Action.ToLower() == "update")
                {
                    objSPParameterCollection.Add("@AppAccessType", DbType.Int32, objNewAppAccess.AppAccessType, ParameterDirection.Input);                    
                    objSPParameterCollection.Add("@UpdatedBy", DbType.Int32, objNewAppAccess.UpdatedBy, ParameterDirection.Input);
                    objSPParameterCollection.Add("@BranchId", DbType.Int32, objNewAppAccess.BranchId, ParameterDirection.Input);
                    objSPParameterCollection.Add("@SchoolId", DbType.Int32, objNewAppAccess.SchoolId, ParameterDirection.Input);
                    objSPParameterCollection.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    objSPParameterCollection.Add("@StaffId", DbType.String, objNewAppAccess.StaffId, ParameterDirection.Input);
                }
                else if (objNewAppAccess.Action.ToLower() == "get")
                {
                    objSPParameterCollection.Add("@SchoolId", DbType.Int32, objNewAppAccess.SchoolId, ParameterDirection.Input);
                    objSPParameterCollection.Add("@AppAccessType", DbType.Int32, DBNull.Value, ParameterDirection.Input);                    
                    objSPParameterCollection.Add("@UpdatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSPParameterCollection.Add("@BranchId", DbType.Int32, objNewAppAccess.BranchId, ParameterDirection.Input);
                    objSPParameterCollection.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    objSPParameterCollection.Add("@StaffId", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                objSPParameterCollection.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSPParameterCollection.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Fills Ds with the procedure's result sets; only Tables[0] is read below.
                objCmd.ExecuteDataSet(CommandType.StoredProcedure, "valbefen.ManageAppAccessType", Ds, SpTblName, objSPParameterCollection);
                string responseCode = Convert.ToString(objSPParameterCollection.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSPParameterCollection.GetOutputParamValue("@Rmessage"));                
                // Code and message are copied before the rows are mapped, so they stay in the
                // response whether or not rows come back.
                objResponse.responseMessage = responseMessage;
                objResponse.responseCode = responseCode;
                List<WorkAppAccess> objNewAppAccessList = new List<WorkAppAccess>();
                if (Ds != null)
                {                    
                    if (Ds.Tables[0].Rows.Count > 0)
                    {                        
                        foreach (DataRow objdr in Ds.Tables[0].Rows)
                        {                            
                            // A DBNull in AppAccessID, AppAccessType or BRId throws
                            // InvalidCastException and fails the call; DBNull text becomes an
                            // empty string.
                            objNewAppAccessList.Add(new WorkAppAccess()
                            {
                                AppAccessID = Convert.ToInt32(objdr["AppAccessID"]),
                                AppAccessType = Convert.ToInt32(objdr["AppAccessType"]),
                                AppAccessDisplayName = Convert.ToString(objdr["AppAccessDisplayName"]),
                                BRId = Convert.ToInt32(objdr["BRId"]),
                                CompanyCode = Convert.ToString(objdr["CompanyCode"])
                            });
                        }

                        // All rows go into one ManageAppAccessBO, so responseObject holds a single
                        // item whose NewAppAccessList has RecordCount entries.
                        List<ManageAppAccessBO> ManageAppAccessResponse = new List<ManageAppAccessBO>();
                        ManageAppAccessResponse.Add(new ManageAppAccessBO() { NewAppAccessList = objNewAppAccessList });
                        objResponse.responseCode = responseCode;
                        objResponse.RecordCount = Ds.Tables[0].Rows.Count;
                        objResponse.responseObject = ManageAppAccessResponse;
                    }
                    else
                    {
                        // With no rows, responseObject is null but the procedure's code and
                        // message are kept as returned.
                        objResponse.responseObject = null;
                        objResponse.responseCode = responseCode;
                        objResponse.RecordCount = 0;
                        objResponse.responseMessage = responseMessage;
                    }
                }
            }
            catch (Exception ex)
            {
                // Overwrites the code and message set earlier; RecordCount is not touched here.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;

            }
            return objResponse;
        }
    }
}
