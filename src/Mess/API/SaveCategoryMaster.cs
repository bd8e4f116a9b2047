/*
 * Saves a batch of category names in one call to the Mess.AddCategory stored procedure. The names
 * go in as a one-column table-valued parameter. The outcome comes only from the procedure's
 * @Rcode: "1" passes its message through, "2627" is reported as a duplicate, and anything else as
 * a failed save. No result rows are read.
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
    public class SaveCategoryMaster
    {
        private static SaveCategoryMaster categoryMaster;

        public static SaveCategoryMaster _getInstance
        {
            get
            {
                if (categoryMaster == null)
                {
                    categoryMaster = new SaveCategoryMaster();
                }
                return categoryMaster;
            }
        }

        public List<SaveCategoryMasterBO> objSaveCategoryMasterBOList { get; set; }

        public ResponseSaveCategoryMasterBO AddMessCategoryMaster(SaveCategoryMasterBO objSaveCategoryMasterBO)
        {
            DataSet ds = new DataSet();
            // One column named CategoryName; it becomes the @List structured parameter, so its
            // shape must match what the procedure expects.
            DataTable dt = new DataTable();
            dt.Columns.Add("CategoryName");
            ResponseSaveCategoryMasterBO objResponseSaveCategoryMasterBO = new ResponseSaveCategoryMasterBO();
            try
            {
                Hashtable ht = new Hashtable();
                CommandExecutor ce = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] tableNames = { "Category List" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@Action", DbType.String, objSaveCategoryMasterBO.Action, ParameterDirection.Input);
                // Only "save", in any case, adds the list and the other inputs. Any other Action
                // sends just @Action and the outputs.
                if (objSaveCategoryMasterBO.Action.ToLower() == "save")
                {
                    // Each item adds one row, duplicates included. A null CategoryList throws and
                    // is caught. An empty list sends an empty table.
                    foreach(var item in objSaveCategoryMasterBO.CategoryList)
                    {
                        dt.Rows.Add(item.CategoryName);
                    }                   
                    // AddSQL with SqlDbType.Structured passes the DataTable as a SQL Server
                    // table-valued parameter.
                    spParameters.AddSQL("@List", SqlDbType.Structured, dt, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, objSaveCategoryMasterBO.BranchId, ParameterDirection.Input);
                    if (objSaveCategoryMasterBO.IsActive.ToLower() == "active")
                    {
                        spParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        spParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    spParameters.Add("@CreatedBy", DbType.Int32, objSaveCategoryMasterBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ce.ExecuteDataSet(CommandType.StoredProcedure, "Mess.AddCategory", ds, tableNames, spParameters);
                String responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                String responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                // The result is decided by @Rcode alone. The DataSet is filled but never read.
                // RecordCount keeps its default in the "1" and "2627" branches.
                if (responseCode == "1")
                {
                    objResponseSaveCategoryMasterBO.responseCode = responseCode;
                    objResponseSaveCategoryMasterBO.responseMessage = responseMessage;

                }
                else if (responseCode == "2627")
                {
                    // Code "2627" is turned into a fixed duplicate-record message and reported as
                    // code "0".
                    objResponseSaveCategoryMasterBO.responseMessage = "Record already exist in the database";
                    objResponseSaveCategoryMasterBO.responseCode = "0";
                }
                else
                {
                    objResponseSaveCategoryMasterBO.responseMessage = "Record not save in database";
                    objResponseSaveCategoryMasterBO.RecordCount = 0;
                    objResponseSaveCategoryMasterBO.responseCode = "0";
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as a null Action or a missing application setting, is
                // returned as code "0" with its message.
                objResponseSaveCategoryMasterBO.responseCode = "0";
                objResponseSaveCategoryMasterBO.responseMessage = ex.Message;
                objResponseSaveCategoryMasterBO.RecordCount = 0;
            }
            return objResponseSaveCategoryMasterBO;
        }
    }
}
