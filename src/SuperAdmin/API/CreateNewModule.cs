/*
 * Handles the actions new, update, get and deactivate for menu category modules through the stored
 * procedure examptc.AddUpdateCreateNewModule and returns the rows it sends back. The lower-cased
 * Action picks which inputs carry values. The output code and message are copied into the response
 * before any rows are read. Rows are mapped to WorkNewModule items and wrapped in a single
 * CreateNewModuleBO, so responseObject is a one-element list whose NewModulelist holds the
 * modules. The call goes through a lazily created shared instance and needs the application's
 * "Setting" hashtable with a ConnectionString entry.
 */
using BusinessLayer.SuperAdmin.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.SuperAdmin.API
{
    public class CreateNewModule
    {
        /// <summary>
        /// The singleton is not thread-safe; each call builds its own list, so objNewModulelist is
        /// not filled.
        /// </summary>
        private static CreateNewModule createNewModule;
        /// <summary>
        /// Returns the one object created on the first read.
        /// </summary>
        public static CreateNewModule _getInstance
        {
            get
            {
                if (createNewModule == null)
                {
                    createNewModule = new CreateNewModule();
                }
                return createNewModule;
            }
        }

        public List<WorkNewModule> objNewModulelist { get; set; }
        public ResponseNewModuleBO AddUpdateDeactivateNewModule(CreateNewModuleBO objNewModule)
        {
            ResponseNewModuleBO responseCer = new ResponseNewModuleBO();
            try
            {
                Hashtable AppSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                string connectionString = AppSettings["ConnectionString"].ToString();
                CommandExecutor objDBFactory = new CommandExecutor(connectionString, true);
                DataSet objDataSet = new DataSet();
                string[] DataSetTableNames = new string[] { "MenuCategoryMaster" };
                SpParameters objSpParam = new SpParameters(RdbmsType.SqlServer);
                objSpParam.Add("@Action", DbType.String, objNewModule.Action, ParameterDirection.Input);
                // Action is lower-cased before each comparison. A null Action throws here, and the
                // caller receives that exception's message with code "0".
                if (objNewModule.Action.ToLower()=="new")
                {
                    // "new" sends no MenuCategoryMasterId and describes the module by name,
                    // branch, icon and priority. "update" sends the same fields plus the caller's
                    // MenuCategoryMasterId.
                    objSpParam.Add("@MenuCategoryName", DbType.String, objNewModule.MenuCategoryName, ParameterDirection.Input);
                    objSpParam.Add("@BranchId", DbType.Int32, objNewModule.BranchId, ParameterDirection.Input);
                    objSpParam.Add("@MenuCategoryMasterId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@Icon", DbType.String, objNewModule.Icon, ParameterDirection.Input);
                    objSpParam.Add("@Priority", DbType.Int32, objNewModule.Priority, ParameterDirection.Input);
                }
                else if (objNewModule.Action.ToLower() == "update")
                {
                    objSpParam.Add("@MenuCategoryName", DbType.String, objNewModule.MenuCategoryName, ParameterDirection.Input);
                    objSpParam.Add("@BranchId", DbType.Int32, objNewModule.BranchId, ParameterDirection.Input);
                    objSpParam.Add("@MenuCategoryMasterId", DbType.Int32, objNewModule.MenuCategoryMasterId, ParameterDirection.Input);
                    objSpParam.Add("@Icon", DbType.String, objNewModule.Icon, ParameterDirection.Input);
                    objSpParam.Add("@Priority", DbType.Int32, objNewModule.Priority, ParameterDirection.Input);
                    objSpParam.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objNewModule.Action.ToLower() == "get" || objNewModule.Action.ToLower() == "deactivate")
                {
                    // The name, branch, icon and priority inputs are sent null for both get and
                    // deactivate.
                    objSpParam.Add("@MenuCategoryName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    // "get" filters only by MenuCategoryMasterId and "deactivate" turns that module off;
                    // every other input is null.
                    objSpParam.Add("@MenuCategoryMasterId", DbType.Int32, objNewModule.MenuCategoryMasterId, ParameterDirection.Input);
                    objSpParam.Add("@Icon", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@Priority", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
               
                // An action outside new, update, get and deactivate matches no branch, so only
                // @Action and these two outputs reach the procedure.
                objSpParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objDBFactory.ExecuteDataSet(CommandType.StoredProcedure, "examptc.AddUpdateCreateNewModule", objDataSet, DataSetTableNames, objSpParam);

                // Convert.ToString turns a null or DBNull output into an empty string. The two
                // values are set on the response right away, so they are present even when the row
                // handling below ends in the catch block.
                string responseCode = Convert.ToString(objSpParam.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParam.GetOutputParamValue("@Rmessage"));
               
                responseCer.responseMessage = responseMessage;
                responseCer.responseCode = responseCode;
                List<WorkNewModule> objNewModulelist = new List<WorkNewModule>();
                if (objDataSet != null)
                {
                    if (objDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in objDataSet.Tables[0].Rows)
                        {
                            // MenuCategoryMasterId and Priority fall back to 0 when the column is
                            // DBNull, e.g. a row with Priority DBNull maps to Priority 0.
                            // BranchId, read from the column "Branchid", has no such fallback, so
                            // DBNull there makes Convert.ToInt32 throw and the caller gets code
                            // "0" with that exception's message.
                            objNewModulelist.Add(new WorkNewModule
                            {
                                MenuCategoryMasterId = dr["MenuCategoryMasterId"] == DBNull.Value || dr["MenuCategoryMasterId"] == null ? 0 :
                                    Convert.ToInt32(dr["MenuCategoryMasterId"].ToString()),
                                BranchId = Convert.ToInt32(dr["Branchid"]),
                                MenuCategoryName = Convert.ToString(dr["MenuCategoryName"]),
                            
                                Priority = dr["Priority"] == DBNull.Value || dr["Priority"] == null ? 0 :
                                    Convert.ToInt32(dr["Priority"].ToString()),
                                
                                Icon = Convert.ToString(dr["Icon"])
                            });
                        }
                        
                        // All rows go into one CreateNewModuleBO. For example, three rows give
                        // RecordCount 3 but a responseObject list of length 1.
                        List<CreateNewModuleBO> objDetailList = new List<CreateNewModuleBO>();
                        objDetailList.Add(new CreateNewModuleBO
                        {
                            NewModulelist = objNewModulelist
                            
                        });

                        responseCer.responseCode = responseCode;
                        responseCer.RecordCount = objDataSet.Tables[0].Rows.Count;
                        responseCer.responseObject = objDetailList;

                        
                    }
                    else
                    {
                        // With no rows, responseObject is null rather than an empty list, so
                        // callers must check it before reading NewModulelist.
                        responseCer.responseObject = null;
                        responseCer.responseCode = responseCode;
                        responseCer.RecordCount = 0;
                        responseCer.responseMessage = responseMessage;
                    }
                }
            }
            catch (Exception ex)
            {
                // RecordCount keeps its default here and responseObject is left as it was. The
                // message becomes the exception text, replacing any procedure message set earlier.
                responseCer.responseCode = "0";
                responseCer.responseMessage = ex.Message;
            }
            return responseCer;
        }
    }
}
