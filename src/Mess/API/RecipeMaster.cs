/*
 * Calls the Mess.AddUpdateGetRecipe stored procedure for recipe records and maps the returned rows
 * into a ResponseRecipeMasterBO. The Action on the incoming RecipeMasterBO picks one of four
 * parameter sets: "save", "get", "update" or "changestatus". For the writing actions, the BO's
 * IsActive text is converted into the 1 or 0 the procedure receives. Results, the no-rows case and
 * exceptions are folded into the response in the same way as for guests: rows bring the
 * procedure's code and message, and everything else yields responseCode "0".
 */
using BusinessLayer.Mess.BO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using dal;
using BusinessLayer.CommonClass;
using static BusinessLayer.CommonClass.CommonMethods;

namespace BusinessLayer.Mess.API
{
    public class RecipeMaster
    {
        /// <summary>
        /// Static field behind _getInstance; it is created on first read and then shared by all
        /// callers.
        /// </summary>
        private static RecipeMaster recipeMaster;

        public static RecipeMaster _getInstance
        {
            get
            {
                if (recipeMaster == null)
                {
                    recipeMaster = new RecipeMaster();
                }
                return recipeMaster;
            }
        }

        public List<RecipeMasterBO> objRecipeMasterBOList { get; set; }

        public ResponseRecipeMasterBO AddUpdateGetMessRecipeMaster(RecipeMasterBO objRecipeMasterBO)
        {
            ResponseRecipeMasterBO objResponseRecipeMasterBO = new ResponseRecipeMasterBO();
            try
            {
                Hashtable ht = new Hashtable();
                // The connection string comes from the application-state "Setting" Hashtable, so
                // this only works during an ASP.NET request.
                CommandExecutor ce = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "Recipe Master" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@Action", DbType.String, objRecipeMasterBO.Action, ParameterDirection.Input);
                // Matching on Action ignores case because of ToLower. A null Action throws and is
                // caught. Any other value sends just @Action and the two outputs.
                if (objRecipeMasterBO.Action.ToLower() == "save")
                {
                    // @RecipeId is DBNull for a new record.
                    spParameters.Add("@RecipeId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MessId", DbType.String, objRecipeMasterBO.MessId, ParameterDirection.Input);
                    spParameters.Add("@RecipeName", DbType.String, objRecipeMasterBO.RecipeName, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, objRecipeMasterBO.BranchId, ParameterDirection.Input);
                    // "Active" in any letter case gives 1; every other text gives 0. A null
                    // IsActive throws here and is reported through the catch.
                    if (objRecipeMasterBO.IsActive.ToLower()=="active")
                    {
                        spParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        spParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    spParameters.Add("@CreatedBy", DbType.Int16, objRecipeMasterBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objRecipeMasterBO.Action.ToLower() == "get")
                {
                     // A list request filters only on branch and mess; the remaining inputs are
                     // DBNull.
                     spParameters.Add("@BranchId", DbType.Int32, objRecipeMasterBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@MessId", DbType.String, objRecipeMasterBO.MessId, ParameterDirection.Input);
                    spParameters.Add("@RecipeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@RecipeName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int16, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@IPAddress", DbType.String, DBNull.Value, ParameterDirection.Input);

                }
                else if (objRecipeMasterBO.Action.ToLower() == "update")
                {
                    // Same fields as save, plus the existing RecipeId.
                    spParameters.Add("@RecipeId", DbType.String, objRecipeMasterBO.RecipeId, ParameterDirection.Input);
                    spParameters.Add("@MessId", DbType.String, objRecipeMasterBO.MessId, ParameterDirection.Input);
                    spParameters.Add("@RecipeName", DbType.String, objRecipeMasterBO.RecipeName, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, objRecipeMasterBO.BranchId, ParameterDirection.Input);
                    // Same case-insensitive mapping of IsActive as save.
                    if (objRecipeMasterBO.IsActive.ToLower() == "active")
                    {
                        spParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        spParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    spParameters.Add("@CreatedBy", DbType.Int16, objRecipeMasterBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objRecipeMasterBO.Action.ToLower() == "changestatus")
                {
                    spParameters.Add("@BranchId", DbType.Int32, objRecipeMasterBO.BranchId, ParameterDirection.Input);
                    // Only the identifying fields and the new status are sent. Name and audit
                    // fields are DBNull.
                    spParameters.Add("@RecipeId", DbType.Int32, objRecipeMasterBO.RecipeId, ParameterDirection.Input);
                    spParameters.Add("@MessId", DbType.String, objRecipeMasterBO.MessId, ParameterDirection.Input);
                    spParameters.Add("@RecipeName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int16, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@IPAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // Unlike save and update, this comparison is case-sensitive. Only the exact
                    // text "Active" yields 1; "active" or "ACTIVE" yields 0.
                    if (objRecipeMasterBO.IsActive == "Active")
                    {
                        spParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        spParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }
                // Outputs declared after the action-specific inputs; they are read back once
                // ExecuteDataSet returns.
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ce.ExecuteDataSet(CommandType.StoredProcedure, "Mess.AddUpdateGetRecipe", ds, tableNames, spParameters);
                String responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                String responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                List<RecipeMasterBO> objRecipeMasterBOList = new List<RecipeMasterBO>();
                if (ds != null)
                {
                    // Rows are taken from the first table only. With zero rows, the procedure's
                    // code and message are replaced by "0" and fixed text, even for a write that
                    // the procedure may have completed.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Every listed column must be present. RecipeId, MessId and BranchId
                            // must be non-null, because Convert.ToInt32 throws on DBNull and sends
                            // the call to the catch. Text columns map DBNull to an empty string.
                            objRecipeMasterBOList.Add(new RecipeMasterBO
                            {
                                RecipeId = Convert.ToInt32(dr["RecipeId"]),
                                MessId = Convert.ToInt32(dr["MessId"]),
                                MessName = Convert.ToString(dr["MessName"]),
                                RecipeName = Convert.ToString(dr["RecipeName"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                IsActive = Convert.ToString(dr["IsActive"]),
                                UploadDate = Convert.ToString(dr["UploadDate"])
                            });

                        }
                        
                        objResponseRecipeMasterBO.responseObject = objRecipeMasterBOList;
                        objResponseRecipeMasterBO.responseCode = responseCode;
                        // RecordCount matches the number of rows placed in responseObject.
                        objResponseRecipeMasterBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseRecipeMasterBO.responseMessage = responseMessage;
                    }
                    else
                    {
                        objResponseRecipeMasterBO.responseMessage = "Record not exist in database";
                        objResponseRecipeMasterBO.RecordCount = 0;
                        objResponseRecipeMasterBO.responseCode = "0";
                    }
                }
                else
                {
                    objResponseRecipeMasterBO.responseMessage = responseMessage;
                    objResponseRecipeMasterBO.RecordCount = 0;
                    objResponseRecipeMasterBO.responseCode = "0";
                }
            }
            catch (Exception ex)
            {
                // On any exception, responseObject is left unset, so callers should test
                // responseCode first.
                objResponseRecipeMasterBO.responseCode = "0";
                objResponseRecipeMasterBO.responseMessage = ex.Message;
                objResponseRecipeMasterBO.RecordCount = 0;
            }
            return objResponseRecipeMasterBO;
        }


    }
}
