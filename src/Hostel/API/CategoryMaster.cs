/*
 * Sends one category request to dbo.SaveUpdateGetCategoryMaster and returns the category rows it
 * produces, inside a ResponseCategoryMasterBO. CategoryMaster is created once, on first access
 * through _getInstance, and that single object is shared. For a save or update the category name,
 * amount, description, active flag and creator go to the procedure; otherwise those travel as
 * database nulls, except IsActive. Output code and message, mapped rows and row count are copied
 * into the response. The rows also go into objCategoryMasterBOList, and any exception becomes a
 * response with code "0".
 */
using System;
using System.Collections.Generic;
using System.Collections;
using dal;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using BusinessLayer.CommonClass;
using System.Linq.Expressions;
using BusinessLayer.Hostel.BO;


namespace BusinessLayer.Hostel.API
{
    public class CategoryMaster
    {
        static CategoryMaster categoryMaster;
        /// <summary>
        /// Creates the object only when the backing field is still null; later reads reuse it.
        /// </summary>
        public static CategoryMaster _getInstance
        {
            get
            {
                if (categoryMaster == null)
                {
                    categoryMaster = new CategoryMaster();
                }
                return categoryMaster;
            }
        }

        /// <summary>
        /// Shared through the single instance, so it reflects the last call made by any caller.
        /// </summary>
        public List<CategoryMasterBO> objCategoryMasterBOList { get; set; }

        public ResponseCategoryMasterBO AddUpdateGetCategoryMaster(CategoryMasterBO objCategoryMasterBO)
        {
            ResponseCategoryMasterBO objResponse = new ResponseCategoryMasterBO();
            try
            {
                Hashtable settings = new Hashtable();
                // GET Connection settings    
                String connectionString = (string)(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]);
                CommandExecutor ce = new CommandExecutor(connectionString, true);
                DataSet ds = new DataSet();
                string[] tablNames = new string[] { "Category Master" };

                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                spParams.Add("@SchoolId", DbType.Int32, objCategoryMasterBO.SchoolId, ParameterDirection.Input);
                spParams.Add("@BranchId", DbType.Int32, objCategoryMasterBO.BranchId, ParameterDirection.Input);
                spParams.Add("@Action", DbType.String, objCategoryMasterBO.Action, ParameterDirection.Input);
                // "save" and "update" are matched after ToLower, so case does not matter. A null
                // Action throws here and is reported through the catch.
                if (objCategoryMasterBO.Action.ToLower() == "save" || objCategoryMasterBO.Action.ToLower() == "update")
                {
                    if (objCategoryMasterBO.Action.ToLower() == "save")
                    {
                        // New categories have no id yet, so @CategoryId is null for a save and the
                        // caller's CategoryId for an update.
                        spParams.Add("@CategoryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        spParams.Add("@CategoryId", DbType.Int32, objCategoryMasterBO.CategoryId, ParameterDirection.Input);
                    }
                    spParams.Add("@CategoryName", DbType.String, objCategoryMasterBO.CategoryName, ParameterDirection.Input);
                    // Amount is sent as Int32, and each row's Amount is read back with
                    // Convert.ToInt32.
                    spParams.Add("@Amount", DbType.Int32, objCategoryMasterBO.Amount, ParameterDirection.Input);
                    spParams.Add("@Description", DbType.String, objCategoryMasterBO.Description, ParameterDirection.Input);
                    spParams.Add("@IsActive", DbType.String, objCategoryMasterBO.IsActive, ParameterDirection.Input);
                    spParams.Add("@CreatedBy", DbType.Int32, objCategoryMasterBO.CreatedBy, ParameterDirection.Input);
                }
                else
                {
                    spParams.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@CategoryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@CategoryName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // Unlike the other fields in this branch, @IsActive carries the caller's value
                    // for every non-save, non-update action.
                    spParams.Add("@IsActive", DbType.String, objCategoryMasterBO.IsActive, ParameterDirection.Input);
                    spParams.Add("@Amount", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@Description", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // Outputs start as 0 and "" and are read back after the procedure returns.
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                int val = ce.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "dbo.SaveUpdateGetCategoryMaster", ds, tablNames, spParams);
                // The Int16 result code is turned into a string, e.g. 2 becomes "2".
                string rCode = System.Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string rMessage = System.Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));
                List<CategoryMasterBO> categoryList = new List<CategoryMasterBO>();
                // The property takes the list before it is filled, so it ends with the same rows
                // as responseObject.
                objCategoryMasterBOList = categoryList;

                if (ds != null)
                {
                    // The rows come from Tables[0]; if no table was filled, this throws and the
                    // catch reports it.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // If CategoryId, Amount, IsActive or SchoolId is DBNull,
                            // Convert.ToInt32 throws and the whole result is lost. A DBNull
                            // Description or CategoryName becomes an empty string.
                            categoryList.Add(new CategoryMasterBO
                            {
                                CategoryId = Convert.ToInt32(dr["CategoryId"]),
                                CategoryName = Convert.ToString(dr["CategoryName"]),
                                Amount = Convert.ToInt32(dr["Amount"]),
                                Description = Convert.ToString(dr["Description"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                SchoolId = Convert.ToInt32(dr["SchoolId"]),
                            });
                        }
                        objResponse.responseObject = categoryList;
                        objResponse.responseCode = rCode;
                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseMessage = rMessage;
                    }
                    else
                    {
                        // No rows: the procedure's code and message still pass through, and
                        // responseObject stays unassigned.
                        objResponse.responseCode = rCode;
                        objResponse.responseMessage = rMessage;
                        objResponse.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // The catch sets code "0" and puts the exception text in the message.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
    }
}
