/*
 * Runs the stored procedure Mess.AddUpdateGetItem for the item master, with four action branches:
 * get, getbylist, update and changestatus. The single method reads the connection string from the
 * application's Setting hashtable and fills a fixed set of named parameters. Each branch sends
 * real values for the fields it needs and NULL for the rest. After execution, the first result
 * table is mapped row by row into ItemMasterBO objects, which carry item, unit, category and
 * branch names, and wrapped in a ResponseItemMasterBO. Errors are caught and returned as code "0"
 * with the exception text. Callers use the shared instance from _getInstance.
 */
using BusinessLayer.Mess.BO;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Web;
using dal;
using System.Data;
using BusinessLayer.CommonClass;

namespace BusinessLayer.Mess.API
{
    public class ItemMaster
    {
        private static ItemMaster itemMaster;
        public List<BO.ItemMasterBO> objItemMasterBOList { get; set; }
        /// <summary>
        /// Lazily creates one ItemMaster on the first read and returns it on every later read.
        /// </summary>
        public static ItemMaster _getInstance
        {
            get
            {
                if (itemMaster == null)
                {
                    itemMaster = new ItemMaster();
                }
                return itemMaster;
            }
        }

        public ResponseItemMasterBO AddUpdateGetMessItemMaster(ItemMasterBO objItemMasterBO)
        {
            ResponseItemMasterBO responseResult = new ResponseItemMasterBO();
            try
            {
                // Needs a live web request: HttpContext.Current and the Setting hashtable must
                // both exist, or this throws and the method returns code "0".
                var conString = (string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                var connecuritydb = new CommandExecutor(conString, true);
                DataSet dsGetRecords = new DataSet();
                string[] tableNames = new string[1] { "Item Master" };
                var p = new SpParameters(RdbmsType.SqlServer);
                p.Add("@Action", DbType.String, objItemMasterBO.Action, ParameterDirection.Input);
                if (objItemMasterBO.Action.ToLower() == "get")
                {
                    // get filters by branch and one category; CategoryId is sent typed as a
                    // string, and the list parameter is NULL.
                    p.Add("@BranchId", DbType.Int32, objItemMasterBO.BranchId, ParameterDirection.Input);
                    p.Add("@CategoryId", DbType.String, objItemMasterBO.CategoryId, ParameterDirection.Input);
                    p.Add("@CategoryIdList", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@UnitId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    p.Add("@ItemId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    p.Add("@ItemName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@MinValue", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    p.Add("@CreatedBy", DbType.Int16, DBNull.Value, ParameterDirection.Input);
                    p.Add("@IPAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objItemMasterBO.Action.ToLower() == "getbylist")
                {
                    // getbylist swaps the roles: CategoryIdList is passed unchanged as one string
                    // and the single CategoryId is NULL, so the procedure can filter on several
                    // categories in one call.
                    p.Add("@BranchId", DbType.Int32, objItemMasterBO.BranchId, ParameterDirection.Input);
                    p.Add("@CategoryIdList", DbType.String, objItemMasterBO.CategoryIdList, ParameterDirection.Input);
                    p.Add("@CategoryId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@UnitId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    p.Add("@ItemId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    p.Add("@ItemName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@MinValue", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    p.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    p.Add("@IPAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objItemMasterBO.Action.ToLower() == "update")
                {
                    // @ItemId is typed as a string here and as Int32 in changestatus, carrying the
                    // same ItemId value.
                    p.Add("@ItemId", DbType.String, objItemMasterBO.ItemId, ParameterDirection.Input);
                    p.Add("@CategoryId", DbType.String, objItemMasterBO.CategoryId, ParameterDirection.Input);
                    p.Add("@CategoryIdList", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@UnitId", DbType.Int32, objItemMasterBO.UnitId, ParameterDirection.Input);
                    p.Add("@ItemName", DbType.String, objItemMasterBO.ItemName, ParameterDirection.Input);
                    p.Add("@MinValue", DbType.String, objItemMasterBO.MinValue, ParameterDirection.Input);
                    p.Add("@BranchId", DbType.Int32, objItemMasterBO.BranchId, ParameterDirection.Input);
                    // Any casing of "active" sends 1 and all other text sends 0; a null IsActive
                    // throws and ends in the catch.
                    if (objItemMasterBO.IsActive.ToLower() == "active")
                    {
                        p.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        p.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    p.Add("@CreatedBy", DbType.Int32, objItemMasterBO.CreatedBy, ParameterDirection.Input);
                    // The client IP and CreatedBy are sent only on update; the read branches and
                    // changestatus leave both NULL.
                    p.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objItemMasterBO.Action.ToLower() == "changestatus")
                {
                    // changestatus sends branch, item and category together with the new flag, and
                    // NULL for name, unit and minimum value.
                    p.Add("@BranchId", DbType.Int32, objItemMasterBO.BranchId, ParameterDirection.Input);
                    p.Add("@ItemId", DbType.Int32, objItemMasterBO.ItemId, ParameterDirection.Input);
                    p.Add("@CategoryId", DbType.String, objItemMasterBO.CategoryId, ParameterDirection.Input);
                    p.Add("@CategoryIdList", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@UnitId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    p.Add("@ItemName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@MinValue", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    p.Add("@IPAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // This check is case-sensitive, unlike update: "Active" sends 1, while
                    // "active" or "ACTIVE" send 0.
                    if (objItemMasterBO.IsActive == "Active")
                    {
                        p.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        p.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }
                p.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                p.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Runs the procedure synchronously; the output parameters hold their values only
                // after this call returns.
                connecuritydb.ExecuteDataSet(CommandType.StoredProcedure, "Mess.AddUpdateGetItem", dsGetRecords, tableNames, p);
                string ResCode = Convert.ToString(p.GetOutputParamValue("@Rcode"));
                string ResMessage = Convert.ToString(p.GetOutputParamValue("@Rmessage"));
                List<BO.ItemMasterBO> objItemMasterBOList = new List<ItemMasterBO>();
                if (dsGetRecords != null)
                {
                    // Tables[0] is read without checking how many tables came back, so a call that
                    // fills none throws here and is reported through the catch.
                    if (dsGetRecords.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in dsGetRecords.Tables[0].Rows)
                        {
                            // All eleven columns must be present in every row; a NULL in ItemId,
                            // UnitId, CategoryId or BranchId makes Convert.ToInt32 throw, and NULL
                            // text becomes an empty string.
                            objItemMasterBOList.Add(new ItemMasterBO
                            {
                                ItemId = Convert.ToInt32(item["ItemId"]),
                                UnitId = Convert.ToInt32(item["UnitId"]),
                                UnitName = Convert.ToString(item["UnitName"]),
                                CategoryId = Convert.ToInt32(item["CategoryId"]),
                                CategoryName = Convert.ToString(item["CategoryName"]),
                                ItemName = Convert.ToString(item["ItemName"]),
                                MinValue = Convert.ToString(item["MinValue"]),
                                BranchId = Convert.ToInt32(item["BranchId"]),
                                BranchName = Convert.ToString(item["BranchName"]),
                                IsActive = Convert.ToString(item["IsActive"]),
                                UploadDate = Convert.ToString(item["UploadDate"])
                            });
                        }
                        responseResult.responseObject = objItemMasterBOList;
                        // Only a non-empty result passes the procedure's code and message through,
                        // with RecordCount set to the number of mapped rows.
                        responseResult.responseCode = ResCode;
                        responseResult.RecordCount = dsGetRecords.Tables[0].Rows.Count;
                        responseResult.responseMessage = ResMessage;
                    }
                    else
                    {
                        // No rows means a fixed message and code "0", whatever the procedure
                        // returned, so an update that returns no rows reads as "not found".
                        responseResult.responseMessage = "Record not exist in database";
                        responseResult.RecordCount = 0;
                        responseResult.responseCode = "0";
                    }
                }
                else
                {
                    responseResult.responseMessage = ResMessage;
                    responseResult.RecordCount = 0;
                    responseResult.responseCode = "0";
                }
            }
            catch (Exception ex)
            {
                // Any exception from the steps above ends here; nothing is rethrown, and
                // responseObject stays unset.
                responseResult.responseCode = "0";
                responseResult.responseMessage = ex.Message;
                responseResult.RecordCount = 0;
            }
            return responseResult;
        }
    }
}
