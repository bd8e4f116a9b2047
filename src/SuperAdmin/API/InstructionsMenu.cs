/*
 * Fetches the menu entries available for instructions from the SuperAdmin.GetMenuForInstructions
 * stored procedure and maps the first result table into a ResponseInstructionsMenuBO. Only the get
 * action adds a category filter, and the procedure's @Rcode and @Rmessage outputs are returned
 * when rows come back. Callers use the shared _getInstance object.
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
    public class InstructionsMenu
    {
        private static InstructionsMenu instructionsMenu;

        public static InstructionsMenu _getInstance
        {
            get
            {
                if (instructionsMenu == null)
                {
                    instructionsMenu = new InstructionsMenu();
                }
                return instructionsMenu;
            }
        }
        /// <summary>
        /// Not filled; each call builds its own result list, so parallel calls do not share it.
        /// </summary>
        public List<InstructionsMenuBO> objInstructionsMenuBOList { get; set; }
        /// <summary>
        /// Exceptions inside the try block become responseCode "0" with the exception text. A null
        /// request or Action ends there too.
        /// </summary>
        public ResponseInstructionsMenuBO GetInstructionsMenu(InstructionsMenuBO objInstructionsMenuBO)
        {
            ResponseInstructionsMenuBO objResponse = new ResponseInstructionsMenuBO();
            try
            {
                CommandExecutor objCmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet Ds = new DataSet();
                // using SQL Server  
                string[] SpTblName = new string[] { "Instruction Menu" };

                SpParameters objSPParameterCollection = new SpParameters(RdbmsType.SqlServer);
                objSPParameterCollection.Add("@Action", DbType.String, objInstructionsMenuBO.Action, ParameterDirection.Input);
                // Only get adds @CategoryId. Any other action sends just @Action and the two
                // outputs.
                if (objInstructionsMenuBO.Action.ToLower() == "get")
                {
                    objSPParameterCollection.Add("@CategoryId", DbType.Int32, objInstructionsMenuBO.CategoryId, ParameterDirection.Input);
                }
                objSPParameterCollection.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSPParameterCollection.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Result rows are read from Tables[0] by index.
                objCmd.ExecuteDataSet(CommandType.StoredProcedure, "SuperAdmin.GetMenuForInstructions", Ds, SpTblName, objSPParameterCollection);
                string responseCode = Convert.ToString(objSPParameterCollection.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSPParameterCollection.GetOutputParamValue("@Rmessage"));
                List<InstructionsMenuBO> objInstructionsMenuBOList = new List<InstructionsMenuBO>();
                if (Ds != null)
                {
                    if (Ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow objdr in Ds.Tables[0].Rows)
                        {
                            // DBNull in MenuId or CategoryId makes Convert.ToInt32 throw and fails
                            // the call. IsActive is kept as the text of the stored value.
                            objInstructionsMenuBOList.Add(new InstructionsMenuBO()
                            {
                                MenuId = Convert.ToInt32(objdr["MenuId"]),
                                MenuName = Convert.ToString(objdr["MenuName"]),
                                CategoryId = Convert.ToInt32(objdr["CategoryId"]),
                                IsActive = Convert.ToString(objdr["IsActive"])
                            });
                        }
                        objResponse.responseObject = objInstructionsMenuBOList;
                        objResponse.responseCode = responseCode;
                        objResponse.RecordCount = Ds.Tables[0].Rows.Count;
                        objResponse.responseMessage = responseMessage;
                    }
                    else
                    {
                        // An empty result drops the procedure's code and message in favour of "0"
                        // and a fixed text.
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
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.RecordCount = 0;
            }

            return objResponse;
        }
    }
}
