/*
 * Saves or fetches a stock purchase bill and its item lines through one stored procedure, then
 * turns the returned result sets into a response object. A lazily created shared instance exposes
 * AddSaveGetStockOrder. For the "save" action, header values come from the request's order detail
 * list and item lines are packed into a table-valued parameter. For any other action the header
 * values stay at their defaults and the item table goes empty. The procedure's output code decides
 * whether the two returned tables are mapped into one StockMasterBO, and any exception becomes
 * response code "0" carrying the exception message.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Web;
using System.Data;
using dal;
using System.Collections;
using System.Configuration;
using System.Security.Cryptography;
using BusinessLayer.CommonClass;
using BusinessLayer.StockInventory.BO;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
#endregion

namespace BusinessLayer.StockInventory.API
{
    public class StockMaster
    {
        /// <summary>
        /// Holds the shared instance, which is created on the first read of _getInstance and
        /// returned on every later read.
        /// </summary>
        static StockMaster objectStockMaster;
        public static StockMaster _getInstance
        {
            get
            {
                if (objectStockMaster == null)
                {
                    objectStockMaster = new StockMaster();
                }
                return objectStockMaster;
            }
        }

        public List<ItemPurchaseOrderDetail> objItemPurchaseOrderDetail { get; set; }
        public List<PurchageItemList> objPurchageItemList { get; set; }    
      

        public ResponseStockMasterBO AddSaveGetStockOrder(StockMasterBO objStockMasterBO)
        {
            DataSet globalDs = new DataSet();           
            string Rcode = "";
            string RMessage = "";
            // The Rows.Add call below fills these columns by position, so the column order here
            // and the value order there must stay in step.
            DataTable dtItemlist = new DataTable();
            dtItemlist.Columns.Add("ItemBrandMasterId");            
            dtItemlist.Columns.Add("PurchasePrice");
            dtItemlist.Columns.Add("noofSet");
            dtItemlist.Columns.Add("OpenSet");
            dtItemlist.Columns.Add("PieceInSet");
            dtItemlist.Columns.Add("price");
            dtItemlist.Columns.Add("TotalAmount");
            dtItemlist.Columns.Add("Remarks");

            // These defaults are what the procedure receives for every action other than "save",
            // because only the save branch assigns them.
            int FirmId = 0;
            string BillNo = "";
            string BillImage = "";
            string BillDate = "";
            string PaidMode = "";
            string Remarks = "";
            double TotalPaidAmount = 0;
            double PaidAmount = 0;
            double Balance = 0;

            ResponseStockMasterBO objResponse = new ResponseStockMasterBO();
            try
            {
                // The connection string comes from the application-level "Setting" dictionary, so
                // this needs a live HttpContext. Without one, the exception is reported through
                // the catch block.
                IDictionary settings = (IDictionary)System.Web.HttpContext.Current.Application["Setting"];
                String DBString = (String)settings["ConnectionString"];

                // ToLower makes the action check case-insensitive, so "Save" and "SAVE" both take
                // this branch.
                if (objStockMasterBO.Action.ToLower() == "save")
                {
                    // Each pass overwrites the same locals, so only the last entry's header values
                    // reach the procedure. An empty list leaves the defaults in place.
                    foreach (ItemPurchaseOrderDetail ob in objStockMasterBO.ItemPurchaseOrderDetail)
                    {
                        FirmId = ob.FirmId;
                        BillNo = ob.BillNo;
                        BillImage = ob.BillImage;
                        BillDate = ob.BillDate;
                        PaidMode = ob.PaidMode;
                        Remarks = ob.Remarks;
                        TotalPaidAmount = ob.TotalPaidAmount;
                        PaidAmount = ob.PaidAmount;
                        Balance = ob.Balance;
                    }
                   

                    // Each purchase item becomes one row of the table-valued parameter. An empty
                    // list sends an empty table.
                    foreach (PurchageItemList pr in objStockMasterBO.PurchageItemList)
                    {
                        dtItemlist.Rows.Add(
                       pr.ItemBrandMasterId,                     
                       pr.PurchasePrice,
                       pr.noofSet,
                       pr.OpenSet,
                       pr.PieceInSet,
                       pr.price,
                       pr.TotalAmount,
                       pr.Remarks
                       );
                    }

                }
                CommandExecutor executor = new CommandExecutor(DBString, true);
                // These names are applied in order to the returned result sets, so the first is
                // read as order headers and the second as item lines.
                string[] Tables = new string[] { "OrderMaster", "OrderItemList" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);


                parameters.Add("@FirmId", DbType.Int32, FirmId, ParameterDirection.Input);
                parameters.Add("@BillNo", DbType.String, BillNo, ParameterDirection.Input);
                parameters.Add("@BillImage", DbType.String, BillImage, ParameterDirection.Input);
                DateTime standardBillDate;
                if (objStockMasterBO.Action.ToLower() == "save")
                {
                    // The incoming date must be day-month-year with dashes and is re-emitted as
                    // year-month-day text. Any other shape throws FormatException, which ends in
                    // response code "0".
                    standardBillDate = DateTime.ParseExact(BillDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    parameters.Add("@BillDate", DbType.String, standardBillDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    // For non-save actions the date is passed through untouched, which is the
                    // empty default.
                    parameters.Add("@BillDate", DbType.String, BillDate, ParameterDirection.Input);
                }

                parameters.Add("@TotalPaidAmount", DbType.Double, TotalPaidAmount, ParameterDirection.Input);
                parameters.Add("@Balance", DbType.Double, Balance, ParameterDirection.Input);
                parameters.Add("@PaidMode", DbType.String, PaidMode, ParameterDirection.Input);
                parameters.Add("@Remarks", DbType.String, Remarks, ParameterDirection.Input);
                parameters.Add("@PaidAmount", DbType.Int32, PaidAmount, ParameterDirection.Input);
                parameters.AddSQL("@ItelList", SqlDbType.Structured, dtItemlist, ParameterDirection.Input);

                parameters.Add("@Action", DbType.String, objStockMasterBO.Action, ParameterDirection.Input);
                parameters.Add("@CreatedBy", DbType.Int32, objStockMasterBO.CreatedBy, ParameterDirection.Input);
                parameters.Add("@BranchId", DbType.Int32, objStockMasterBO.BranchId, ParameterDirection.Input);
                parameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // The output parameters start as "" and 0 and are read back only after
                // ExecuteDataSet returns.
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                executor.ExecuteDataSet(CommandType.StoredProcedure, "StockInventory.SaveGetItemPurchageBillDetails", globalDs, Tables, parameters);

                List<PurchageItemList> objPurchageItemList = new List<PurchageItemList>();
                List<ItemPurchaseOrderDetail> objItemPurchaseOrderDetail = new List<ItemPurchaseOrderDetail>();
                Rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                RMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                // A code of "0" skips all mapping and returns only the procedure's code and
                // message. The catch block also uses "0", so callers see one code for both cases.
                if (Rcode != "0")
                {
                    if (globalDs != null)
                    {
                        // Item rows are mapped only when at least one header row came back.
                        // Otherwise both lists stay empty but are still returned.
                        if (globalDs.Tables[0].Rows.Count > 0)
                        {

                            foreach (DataRow dr in globalDs.Tables[0].Rows)
                            {
                                objItemPurchaseOrderDetail.Add(new ItemPurchaseOrderDetail
                                {
                                    Id = Convert.ToInt32(dr["Id"]),
                                    FirmId = Convert.ToInt32(dr["FirmId"]),
                                    FirmName = Convert.ToString(dr["FirmName"]),
                                    BillNo = Convert.ToString(dr["BillNo"]),
                                    BillImage = Convert.ToString(dr["BillImage"]),
                                    BillDate = Convert.ToString(dr["BillDate"]),
                                    TotalPaidAmount = Convert.ToDouble(dr["TotalPaidAmount"]),
                                    PaidAmount = Convert.ToDouble(dr["PaidAmount"]),
                                    Balance = Convert.ToDouble(dr["Balance"]),
                                    PaidMode = Convert.ToString(dr["PaidMode"]),
                                    Remarks = Convert.ToString(dr["Remarks"])
                                });
                            }

                            if (globalDs.Tables[1] != null)
                            {
                                    foreach (DataRow dr in globalDs.Tables[1].Rows)
                                    {
                                        objPurchageItemList.Add(new PurchageItemList
                                        {
                                            Id = Convert.ToInt32(dr["Id"]),
                                            ItemBrandMasterId = Convert.ToInt32(dr["ItemBrandMasterId"]), 
                                            PurchageItemBillId = Convert.ToInt32(dr["PurchageItemBillId"]),
                                            PurchasePrice = Convert.ToInt32(dr["PurchasePrice"]),
                                            noofSet = Convert.ToInt32(dr["noofSet"]),
                                            TotalAmount = Convert.ToDouble(dr["TotalAmount"]),
                                            OpenSet = Convert.ToInt32(dr["OpenSet"]),
                                            PieceInSet = Convert.ToInt32(dr["PieceInSet"]), 
                                            Remarks = Convert.ToString(dr["Remarks"]),

                                            ItemName = Convert.ToString(dr["ItemName"]),
                                            ColorName = Convert.ToString(dr["ColorName"]),
                                            SIzeName = Convert.ToString(dr["SIzeName"]),
                                            WeightName = Convert.ToString(dr["WeightName"]),

                                            price = Convert.ToDouble(dr["Price"])
                                        });
                                    
                                }
                            }

                        }


                        // Both lists are wrapped in one StockMasterBO inside a one-element list,
                        // so callers always read element 0 for headers and items together.
                        var progeduredata = new List<StockMasterBO>();

                        progeduredata.Add(new StockMasterBO()
                            {
                            PurchageItemList = objPurchageItemList,
                            ItemPurchaseOrderDetail= objItemPurchaseOrderDetail
                        });
                             
                      

                        objResponse.responseCode = Rcode;
                        // RecordCount counts header rows only, not item rows.
                        objResponse.RecordCount = globalDs.Tables[0].Rows.Count;
                        objResponse.responseObject = progeduredata;
                        objResponse.responseMessage = RMessage;
                    }
                }
                else
                {
                    objResponse.responseCode = Rcode;
                    objResponse.responseMessage = RMessage;
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a bad date, a missing column, a null numeric value or a
                // database error, is reported as code "0" with the exception text and a zero count
                // instead of being rethrown.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.RecordCount = 0;
            }
            return objResponse;
        }
    }
}
