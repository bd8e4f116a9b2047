/*
 * Looks up item prices through the stored procedure Mess.GetItemPrice and returns the rows as
 * ItemPriceBO objects in a ResponseItemPriceBO. The one method takes an item name and branch,
 * executes the procedure into a DataSet and maps each row's purchase bill, unit, quantity, vendor
 * and price fields. Results and failures are reported through the response's code, message and
 * RecordCount instead of exceptions.
 */
using BusinessLayer.Mess.BO;
using System;
using System.Collections.Generic;
using dal;
using System.Collections;
using System.Web;
using System.Data;
using BusinessLayer.CommonClass;

namespace BusinessLayer.Mess.API
{
    public class ItemPrice
    {
        private static ItemPrice itemPrice;
        public List<BO.ItemPriceBO> objItemPriceBOList { get; set; }
        /// <summary>
        /// Returns one lazily created ItemPrice shared by every caller.
        /// </summary>
        public static ItemPrice _getInstance
        {
            get
            {
                if (itemPrice == null)
                {
                    itemPrice = new ItemPrice();
                }
                return itemPrice;
            }
        }
        
        public ResponseItemPriceBO GetItemPriceMaster(ItemPriceBO objItemPriceBO)
        {
            ResponseItemPriceBO responseResult = new ResponseItemPriceBO();
            try
            {
                var conString = (string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                var connecuritydb = new CommandExecutor(conString, true);
                DataSet dsGetRecords = new DataSet();
                string[] tableNames = new string[1] { "Item Price Master" };
                var p = new SpParameters(RdbmsType.SqlServer);
                p.Add("@Action", DbType.String, objItemPriceBO.Action, ParameterDirection.Input);
                if (objItemPriceBO.Action.ToLower() == "get")
                {
                    // Items are matched by name here, not by id, together with the branch.
                    p.Add("@ItemName", DbType.String, objItemPriceBO.ItemName, ParameterDirection.Input);
                    p.Add("@BranchId", DbType.Int32, objItemPriceBO.BranchId, ParameterDirection.Input);
                }
                p.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                p.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Needs a current web request for the connection string read above; the outputs
                // are available only after this call.
                connecuritydb.ExecuteDataSet(CommandType.StoredProcedure, "Mess.GetItemPrice", dsGetRecords, tableNames, p);
                string ResCode = Convert.ToString(p.GetOutputParamValue("@Rcode"));
                string ResMessage = Convert.ToString(p.GetOutputParamValue("@Rmessage"));
                List<BO.ItemPriceBO> objItemPriceBOList = new List<ItemPriceBO>();
                if (dsGetRecords != null)
                {
                    if (dsGetRecords.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in dsGetRecords.Tables[0].Rows)
                        {
                            // Quantity and PurchasePrice are converted to double. A NULL in any
                            // numeric column throws InvalidCastException, which stops the whole
                            // mapping, while NULL text columns become empty strings.
                            objItemPriceBOList.Add(new ItemPriceBO
                            {
                                BranchId = Convert.ToInt32(item["BranchId"]),
                                PurchaseItemBillId = Convert.ToInt32(item["PurchaseItemBillId"]),
                                ItemId = Convert.ToInt32(item["ItemId"]),
                                ItemName = Convert.ToString(item["ItemName"]),
                                UnitId = Convert.ToInt32(item["UnitId"]),
                                UnitName = Convert.ToString(item["UnitName"]),
                                Quantity = Convert.ToDouble(item["Quantity"]),
                                VendorId = Convert.ToInt32(item["VendorId"]),
                                VendorName = Convert.ToString(item["VendorName"]),
                                PurchasePrice = Convert.ToDouble(item["PurchasePrice"]),
                                PurchaseDate = Convert.ToString(item["PurchaseDate"]),
                            });
                        }
                        responseResult.responseObject = objItemPriceBOList;
                        // Only with rows present are the procedure's code and message passed
                        // through; RecordCount equals the row count of the first table.
                        responseResult.responseCode = ResCode;
                        responseResult.RecordCount = dsGetRecords.Tables[0].Rows.Count;
                        responseResult.responseMessage = ResMessage;
                    }
                    else
                    {
                        // An empty first table overrides the procedure's message with fixed text
                        // and code "0".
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
                // Every exception, including a missing setting or a failed conversion, is turned
                // into code "0" with its message.
                responseResult.responseCode = "0";
                responseResult.responseMessage = ex.Message;
                responseResult.RecordCount = 0;
            }
            return responseResult;
        }
    }
}
