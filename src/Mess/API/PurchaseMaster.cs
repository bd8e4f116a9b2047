/*
 * Records mess purchase bills and reads back bills and per-vendor purchase reports through stored
 * procedures. SaveGetMessPurchaseOrder both saves and fetches through
 * Mess.SaveGetItemPurchaseBillDetail. On "save" it copies the bill header into scalar parameters
 * and the purchased items into a table-valued parameter; on "get" it sends a date range. Whenever
 * the procedure returns rows, it rebuilds bill and item objects from the two result tables.
 * GetPurchaseOrderReportByVendor calls Mess.GetItemPurchaseBillReportByVendor and maps its single
 * table of combined bill-and-item rows. Both methods take the connection string from the web
 * application's "Setting" table and report any failure as responseCode "0" with the exception
 * message instead of throwing.
 */
using BusinessLayer.Mess.BO;
using BusinessLayer.CommonClass;
using dal;
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using System.Web;

namespace BusinessLayer.Mess.API
{
    public class PurchaseMaster
    {
        static PurchaseMaster objectPurchaseMaster;
        /// <summary>
        /// Creates the shared instance on the first read and returns that same object afterwards.
        /// Each method call builds its own parameters and results.
        /// </summary>
        public static PurchaseMaster _getInstance
        {
            get
            {
                if (objectPurchaseMaster == null)
                    objectPurchaseMaster = new PurchaseMaster();
                return objectPurchaseMaster;
            }
        }
        /// <summary>
        /// The shown methods return their lists inside the response. SaveGetMessPurchaseOrder
        /// builds locals of the same names instead of filling these properties.
        /// </summary>
        public List<ItemPurchaseOrderDetail> objItemPurchaseOrderDetail { get; set; }
        public List<PurchaseItemList> objPurchaseItemList { get; set; }

        /// <summary>
        /// One parameter set is sent whatever the Action is. Fields the action does not fill keep
        /// their defaults of 0 or empty text. The date range is null except for "get", and the item
        /// table is always attached, empty unless saving.
        /// </summary>
        public ResponsePurchaseMasterBO SaveGetMessPurchaseOrder(PurchaseMasterBO objPurchaseMasterBO)
        {
            DataSet ds = new DataSet();
            string Rcode = "";
            string Rmessage = "";
            // Rows.Add fills these columns by position, so the item loop passes values in this
            // same order: CategoryId, ItemId, PurchasePrice, Quantity, UnitId, TotalAmount,
            // Remarks. Only Quantity is given a type; the others are string columns.
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("CategoryId");
            dataTable.Columns.Add("ItemId");
            dataTable.Columns.Add("PurchasePrice");
            dataTable.Columns.Add("Quantity", typeof(double));
            dataTable.Columns.Add("UnitId");
            dataTable.Columns.Add("TotalAmount");
            dataTable.Columns.Add("Remarks");

            // Header values start as 0 or empty text and are sent unchanged whenever the action is
            // not "save".
            int VendorId = 0;
            string BillNo = "";
            string BillImage = "";
            string BillDate = "";
            string PaidMode = "";
            string Remarks = "";

            double TotalPaidAmount = 0;
            double PaidAmount = 0;
            double Balance = 0;

            ResponsePurchaseMasterBO objResponse = new ResponsePurchaseMasterBO();

            try
            {
                Hashtable htblStgOrderMaster = new Hashtable();
                CommandExecutor cmdExecutor = new CommandExecutor(((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                string[] strTable = { "MessOrderMaster", "MessOrderItemList" };

                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                if (objPurchaseMasterBO.Action.ToLower() == "save")
                {
                    // The header locals are overwritten on each pass, and the parameters are added
                    // once afterwards. With several entries, the last one wins. With no entries,
                    // BillDate stays empty and the save branch below fails to parse it, so the
                    // catch returns code "0".
                    foreach (ItemPurchaseOrderDetail Order in objPurchaseMasterBO.ItemPurchaseOrderDetail)
                    {
                        VendorId = Order.VendorId;
                        BillNo = Order.BillNo;
                        BillImage = Order.BillImage;
                        BillDate = Order.BillDate;
                        PaidMode = Order.PaidMode;
                        Remarks = Order.Remarks;
                        TotalPaidAmount = Order.TotalPaidAmount;
                        PaidAmount = Order.PaidAmount;
                        Balance = Order.Balance;
                    }
                    foreach (PurchaseItemList Order in objPurchaseMasterBO.PurchaseItemList)
                    {
                        // One row per purchased item; an empty PurchaseItemList sends an empty
                        // table.
                        dataTable.Rows.Add(Order.CategoryId, Order.ItemId, Order.PurchasePrice, Order.Quantity, Order.UnitId, Order.TotalAmount, Order.Remarks);
                    }
                }
                // This test is separate from the save test above, so a "save" falls into the else
                // and sends a null date range.
                if (objPurchaseMasterBO.Action.ToLower() == "get")
                {
                    // Both bounds must be day-month-year separated by dashes, and they are resent
                    // as year-month-day text. A null or malformed value throws and is reported
                    // through the catch.
                    DateTime FromDate = DateTime.ParseExact(objPurchaseMasterBO.FromDate, "dd-MM-yyyy",
                              System.Globalization.CultureInfo.InvariantCulture);
                    DateTime ToDate = DateTime.ParseExact(objPurchaseMasterBO.ToDate, "dd-MM-yyyy",
                              System.Globalization.CultureInfo.InvariantCulture);
                    parameters.Add("@FromDate", DbType.String, FromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    parameters.Add("@ToDate", DbType.String, ToDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    parameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                
                // For actions other than "save", these carry the defaults: VendorId 0 and empty
                // strings.
                parameters.Add("@VendorId", DbType.Int32, VendorId, ParameterDirection.Input);
                parameters.Add("@BillNo", DbType.String, BillNo, ParameterDirection.Input);
                parameters.Add("@BillImage", DbType.String, BillImage, ParameterDirection.Input);
                
                // Only a save parses BillDate. Other actions send it unchanged, which is the empty
                // default because only the save loop sets it.
                if (objPurchaseMasterBO.Action.ToLower() == "save")
                {
                    DateTime Date = DateTime.ParseExact(BillDate, "dd-MM-yyyy",
                              System.Globalization.CultureInfo.InvariantCulture);
                    parameters.Add("@BillDate", DbType.String, Date.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    parameters.Add("@BillDate", DbType.String, BillDate, ParameterDirection.Input);
                }
                // Amounts are the last header's values on save and 0 otherwise. The procedure
                // receives them as given, and no balance is computed here.
                parameters.Add("@TotalPaidAmount", DbType.Double, TotalPaidAmount, ParameterDirection.Input);
                parameters.Add("@Balance", DbType.Double, Balance, ParameterDirection.Input);
                parameters.Add("@PaidMode", DbType.String, PaidMode, ParameterDirection.Input);
                parameters.Add("@Remarks", DbType.String, Remarks, ParameterDirection.Input);
                parameters.Add("@PaidAmount", DbType.Int32, PaidAmount, ParameterDirection.Input);
                // The item table is attached on every action, even when it has no rows.
                parameters.AddSQL("@ItemList", SqlDbType.Structured, dataTable, ParameterDirection.Input);

                // Action keeps its original casing here, while the branches above compared its
                // lowered form.
                parameters.Add("@Action", DbType.String, objPurchaseMasterBO.Action, ParameterDirection.Input);
                parameters.Add("@CreatedBy", DbType.Int32, objPurchaseMasterBO.CreatedBy, ParameterDirection.Input);
                parameters.Add("@BranchId", DbType.Int32, objPurchaseMasterBO.BranchId, ParameterDirection.Input);
                parameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                // The output parameters are read only after the procedure has run.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Mess.SaveGetItemPurchaseBillDetail", ds, strTable, parameters);

                List<PurchaseItemList> objPurchaseItemList = new List<PurchaseItemList>();
                List<ItemPurchaseOrderDetail> objItemPurchaseOrderDetail = new List<ItemPurchaseOrderDetail>();
                Rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                Rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));

                // Any code other than "0" is taken as success, including an empty string from a
                // null output.
                if (Rcode != "0")
                {
                    if (ds != null)
                    {
                        // If no result set comes back, indexing Tables[0] throws and the catch
                        // reports it.
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                // Each bill header row maps to one ItemPurchaseOrderDetail. A
                                // database NULL becomes an empty string in text fields, but it
                                // makes the Int32 and Double conversions throw, which fails the
                                // whole call.
                                objItemPurchaseOrderDetail.Add(new ItemPurchaseOrderDetail
                                {
                                    Id = Convert.ToInt32(dr["Id"]),
                                    VendorId = Convert.ToInt32(dr["VendorId"]),
                                    VendorName = Convert.ToString(dr["VendorName"]),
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
                            if (ds.Tables[1] != null)
                            {
                                // Items for all returned bills share one flat list, and each item
                                // keeps its PurchaseItemBillId as returned.
                                foreach (DataRow dr in ds.Tables[1].Rows)
                                {
                                    objPurchaseItemList.Add(new PurchaseItemList
                                    {
                                        Id = Convert.ToInt32(dr["Id"]),
                                        ItemId = Convert.ToInt32(dr["ItemId"]),
                                        ItemName = Convert.ToString(dr["ItemName"]),
                                        UnitId = Convert.ToInt32(dr["UnitId"]),
                                        UnitName = Convert.ToString(dr["UnitName"]),
                                        PurchaseItemBillId = Convert.ToInt32(dr["PurchaseItemBillId"]),
                                        PurchasePrice = Convert.ToDouble(dr["PurchasePrice"]),
                                        Quantity = Convert.ToDouble(dr["Quantity"]),
                                        TotalAmount = Convert.ToDouble(dr["TotalAmount"]),
                                        Remarks = Convert.ToString(dr["Remarks"])
                                    });
                                }
                            }
                            List<PurchaseMasterBO> objData = new List<PurchaseMasterBO>();
                            // The two lists are returned together in a single PurchaseMasterBO,
                            // inside a one-element list.
                            objData.Add(new PurchaseMasterBO
                            {
                                PurchaseItemList = objPurchaseItemList,
                                ItemPurchaseOrderDetail = objItemPurchaseOrderDetail,
                            });
                            objResponse.responseCode = Rcode;
                            // RecordCount is the number of bill headers. For example, two bills
                            // with five items report 2.
                            objResponse.RecordCount = ds.Tables[0].Rows.Count;
                            objResponse.responseObject = objData;
                            objResponse.responseMessage = Rmessage;
                        }
                        else
                        {
                            // With no bill rows, the procedure's own code and message pass through
                            // and responseObject stays unset.
                            objResponse.responseCode = Rcode;
                            objResponse.responseMessage = Rmessage;
                        }
                    }
                }
                else
                {
                    // A code of "0" replaces the procedure's message with a fixed not-found text
                    // and zero records.
                    objResponse.responseMessage = "Record not exist in database";
                    objResponse.RecordCount = 0;
                    objResponse.responseCode = "0";
                }
            }
            catch (Exception ex)
            {
                // Failures from the HTTP context, date parsing, conversions or the database are
                // returned here rather than thrown.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.RecordCount = 0;
            }

            return objResponse;
        }
        /// <summary>
        /// GetPurchaseOrderReportByVendor builds a local of the same name, so this property is not
        /// filled by it.
        /// </summary>
        public List<PurchaseReportList> objPurchaseReportList { get; set; }
        /// <summary>
        /// Unlike SaveGetMessPurchaseOrder, this method sends no CreatedBy, IP address or item
        /// table. VendorId and BranchId come straight from the request.
        /// </summary>
        public ResponsePurchaseMasterBO GetPurchaseOrderReportByVendor(PurchaseMasterBO objPurchaseMasterBO)
        {
            ResponsePurchaseMasterBO objResponse = new ResponsePurchaseMasterBO();

            try
            {
                Hashtable htblStgOrderMaster = new Hashtable();
                CommandExecutor cmdExecutor = new CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                DataSet ds = new DataSet();
                string[] strTable = { "MessOrderMaster", "MessOrderItemList" };

                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                // Only "get" sends a date range, parsed from day-month-year and resent as
                // year-month-day text. Other actions send null bounds.
                if (objPurchaseMasterBO.Action.ToLower() == "get")
                {
                    DateTime FromDate = DateTime.ParseExact(objPurchaseMasterBO.FromDate, "dd-MM-yyyy",
                              System.Globalization.CultureInfo.InvariantCulture);
                    DateTime ToDate = DateTime.ParseExact(objPurchaseMasterBO.ToDate, "dd-MM-yyyy",
                              System.Globalization.CultureInfo.InvariantCulture);
                    parameters.Add("@FromDate", DbType.String, FromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    parameters.Add("@ToDate", DbType.String, ToDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    parameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                parameters.Add("@Action", DbType.String, objPurchaseMasterBO.Action, ParameterDirection.Input);
                parameters.Add("@BranchId", DbType.Int32, objPurchaseMasterBO.BranchId, ParameterDirection.Input);
                parameters.Add("@VendorId", DbType.Int32, objPurchaseMasterBO.VendorId, ParameterDirection.Input);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                // Two table names are supplied, but only the first result set is read below.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Mess.GetItemPurchaseBillReportByVendor", ds, strTable, parameters);

                List<PurchaseReportList> objPurchaseReportList = new List<PurchaseReportList>();
                string Rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));

                // As in the other reads, any code but "0" counts as success.
                if (Rcode != "0")
                {
                    if (ds != null)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                // Each row already joins bill and item columns, so one
                                // PurchaseReportList entry is one purchased item. The bill's
                                // vendor, number, image and date repeat on every item of that
                                // bill. A NULL in any numeric column throws and fails the call.
                                objPurchaseReportList.Add(new PurchaseReportList
                                {
                                    Id = Convert.ToInt32(dr["Id"]),
                                    VendorId = Convert.ToInt32(dr["VendorId"]),
                                    VendorName = Convert.ToString(dr["VendorName"]),
                                    BillNo = Convert.ToString(dr["BillNo"]),
                                    BillImage = Convert.ToString(dr["BillImage"]),
                                    BillDate = Convert.ToString(dr["BillDate"]),
                                    ItemId = Convert.ToInt32(dr["ItemId"]),
                                    ItemName = Convert.ToString(dr["ItemName"]),
                                    UnitId = Convert.ToInt32(dr["UnitId"]),
                                    UnitName = Convert.ToString(dr["UnitName"]),
                                    PurchaseItemBillId = Convert.ToInt32(dr["PurchaseItemBillId"]),
                                    PurchasePrice = Convert.ToDouble(dr["PurchasePrice"]),
                                    Quantity = Convert.ToDouble(dr["Quantity"]),
                                    TotalAmount = Convert.ToDouble(dr["TotalAmount"]),
                                });
                            }
                            List<PurchaseMasterBO> objData = new List<PurchaseMasterBO>();
                            // The flat list is wrapped in a single PurchaseMasterBO under
                            // purchaseReportList; the bill and item lists are left unset.
                            objData.Add(new PurchaseMasterBO
                            {
                                purchaseReportList = objPurchaseReportList

                            });
                            objResponse.responseCode = Rcode;
                            // RecordCount here counts item lines, because each row is one item.
                            // For example, two bills with three and four items report 7.
                            objResponse.RecordCount = ds.Tables[0].Rows.Count;
                            objResponse.responseObject = objData;
                            objResponse.responseMessage = Rmessage;
                        }
                        else
                        {
                            // With no rows, the procedure's own code and message are returned and
                            // responseObject stays unset.
                            objResponse.responseCode = Rcode;
                            objResponse.responseMessage = Rmessage;
                        }
                    }
                }
                else
                {
                    // A code of "0" replaces the procedure's message with a fixed not-found text
                    // and zero records.
                    objResponse.responseMessage = "Record not exist in database";
                    objResponse.RecordCount = 0;
                    objResponse.responseCode = "0";
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a missing HTTP context or a malformed date, becomes
                // code "0" with its message.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.RecordCount = 0;
            }
            return objResponse;
        }

    }

}
