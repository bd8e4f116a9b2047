/*
 * Creates, updates and reads purchase orders and their history through stored procedures,
 * returning the results in ResponsePurchaseOrderBO objects. AddSaveGetItemPurchaseOrder packs
 * order lines into a DataTable sent as a table-valued parameter and chooses which order fields to
 * send from the Action value. It then maps two result tables into order headers and order lines.
 * AddPurchageOrderHisory sends an order id and remark and maps back history rows. Both read @Rcode
 * and @Rmessage after execution and turn any exception into responseCode "0" with the message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using BusinessLayer.CommonClass;
using BusinessLayer.StockInventory.BO;
using dal;
using System.Linq;
using System.Web;
using System.Dynamic;
using System.Data.SqlClient;
using System.Globalization;

namespace BusinessLayer.StockInventory.API
{
    class PurchaseOrderItemList
    {
    }

    /// <summary>
    /// Singleton for purchase orders.
    /// </summary>
    public class PurchaseOrder
    {
        /// <summary>
        /// Backing field for _getInstance; it stays null until the first access.
        /// </summary>
        private static PurchaseOrder objectIPurchaseOrder;


        /// <summary>
        /// Builds the instance on first read and returns the same object after that. Both methods
        /// keep their results in locals, so calls made through it do not share data.
        /// </summary>
        public static PurchaseOrder _getInstance
        {
            get
            {
                if (objectIPurchaseOrder == null)
                {
                    objectIPurchaseOrder = new PurchaseOrder();
                }
                return objectIPurchaseOrder;
            }
        }

        public List<OrderItemList> objOrderItemList { get; set; }


        public List<OrderList> objOrderList { get; set; }


        /// <summary>
        /// Runs StockInventory.AddUpdateGetPurchaseOrder. Action "save", in any case, sends a new
        /// order with its lines. "orderstatus" sends an order id with a cancel reason and an active
        /// flag. Every other action sends nulls for the order fields. The response holds one
        /// PurchaseOrderBO whose OrderList and OrderItemList come from result tables 0 and 1.
        /// </summary>
        public ResponsePurchaseOrderBO AddSaveGetItemPurchaseOrder(PurchaseOrderBO objPurchaseOrderBO)
        {
            DataSet output = new DataSet();
            string responseCode = "";
            string responseMessage = "";

            //Declare data table 
            DataTable dt = new DataTable();
            // The four columns are filled by position in dt.Rows.Add below. SQL Server matches
            // table-valued parameter columns by position, so this order has to agree with the
            // table type behind @ItemList. The table is built for every action and is sent with no
            // rows when the action is not save.
            dt.Columns.Add("ItemBrandId");
            dt.Columns.Add("Quantity");
            dt.Columns.Add("Price");
            dt.Columns.Add("TotalAmount");


            //Assign Default Value
            ResponsePurchaseOrderBO response = new ResponsePurchaseOrderBO();
            try
            {
                Hashtable objParams = new Hashtable();

                //get connection information from app.settings
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                // Set only by the orderstatus branch; other actions leave "" and 0 here.
                string CancelReason = "";
                int id = 0;


                // Lines are copied only for save; a null OrderItemList throws here and the catch
                // returns code "0".
                if (objPurchaseOrderBO.Action.ToLower() == "save")
                {
                    foreach (OrderItemList objOrderItemList in objPurchaseOrderBO.OrderItemList)
                    {
                        // Values go in the column order declared above: ItemBrandId, Quantity,
                        // Price, TotalAmount.
                        dt.Rows.Add(objOrderItemList.ItemBrandId, objOrderItemList.Quantity, objOrderItemList.Price, objOrderItemList.TotalAmount);
                    }

                }

                //Responsible To Process Results
                CommandExecutor objCommandExecutor = new CommandExecutor(connectionString, true);

                //Executing Result Set
                string[] tables = { "OrderMaster", "OrderItemList" };

                //Recieve Parameter
                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);

                if (objPurchaseOrderBO.Action.ToLower() == "save")
                {
                    // save sends no order id and no cancel reason; both are DBNull.
                    objParam.Add("@OrderId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@FirmId", DbType.Int32, objPurchaseOrderBO.FirmId, ParameterDirection.Input);
                    // OrderDate must match dd-MM-yyyy exactly under the invariant culture; a value
                    // with slashes, for instance, raises a FormatException that lands in the
                    // catch. The date is re-sent as a yyyy-MM-dd string, so day 07 and month 02
                    // come out as "-02-07" after the year.
                    DateTime dtx1 = DateTime.ParseExact(objPurchaseOrderBO.OrderDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    objParam.Add("@OrderDate", DbType.String, dtx1.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    // OrderRecieveDate follows the same format rule and conversion.
                    DateTime dtx2 = DateTime.ParseExact(objPurchaseOrderBO.OrderRecieveDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    objParam.Add("@OrderRecieveDate", DbType.String, dtx2.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    objParam.Add("@TotalItem", DbType.Int32, objPurchaseOrderBO.TotalItem, ParameterDirection.Input);
                    objParam.Add("@TotalAmount", DbType.Int32, objPurchaseOrderBO.TotalAmount, ParameterDirection.Input);
                    // AddSQL is used because a table-valued parameter needs SqlDbType.Structured,
                    // which has no DbType counterpart for the Add overload.
                    objParam.AddSQL("@ItemList", SqlDbType.Structured, dt, ParameterDirection.Input);
                    objParam.Add("@CancelRegion", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // Only "1" becomes true; any other IsActive string, including null, is sent as
                    // false.
                    if (objPurchaseOrderBO.IsActive == "1")
                    {
                        objParam.Add("@IsActive", DbType.String, true, ParameterDirection.Input);
                    }
                    else
                    {
                        objParam.Add("@IsActive", DbType.String, false, ParameterDirection.Input);
                    }

                }
                else if (objPurchaseOrderBO.Action.ToLower() == "orderstatus")
                {
                    // Only the last entry's Id and CancelReason are kept. With an empty list the
                    // order id sent is 0 and the reason is "", and a null list throws into the
                    // catch.
                    foreach (OrderItemList objOrderItemList in objPurchaseOrderBO.OrderItemList)
                    {
                        id = objOrderItemList.Id;
                        CancelReason = objOrderItemList.CancelReason;
                    }
                    objParam.Add("@OrderId", DbType.Int32, id, ParameterDirection.Input);
                    objParam.Add("@FirmId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@OrderDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // The cancel reason travels in the parameter named @CancelRegion.
                    objParam.Add("@CancelRegion", DbType.String, CancelReason, ParameterDirection.Input);
                    objParam.Add("@OrderRecieveDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@TotalItem", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    if (objPurchaseOrderBO.IsActive == "1")
                    {
                        objParam.Add("@IsActive", DbType.String, true, ParameterDirection.Input);
                    }
                    else
                    {
                        objParam.Add("@IsActive", DbType.String, false, ParameterDirection.Input);
                    }
                    objParam.Add("@TotalAmount", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    // Sent with no rows, since only save fills dt.
                    objParam.AddSQL("@ItemList", SqlDbType.Structured, dt, ParameterDirection.Input);



                }
                else
                {
                    // Any other action sends DBNull for every order field, IsActive included. Only
                    // Action, CreatedBy, BranchId, the IP address and the empty line table carry
                    // values.
                    objParam.Add("@OrderId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@FirmId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@OrderDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@OrderRecieveDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@TotalItem", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@CancelRegion", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@IsActive", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@TotalAmount", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objParam.AddSQL("@ItemList", SqlDbType.Structured, dt, ParameterDirection.Input);
                }



                // These parameters are added for every action, after the branch-specific ones.
                objParam.Add("@Action", DbType.String, objPurchaseOrderBO.Action, ParameterDirection.Input);
                objParam.Add("@CreatedBy", DbType.Int32, objPurchaseOrderBO.CreatedBy, ParameterDirection.Input);
                objParam.Add("@BranchId", DbType.Int32, objPurchaseOrderBO.BranchId, ParameterDirection.Input);

                objParam.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);


                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                // Two table names are given because the result is read as a header table at index
                // 0 and a line table at index 1.
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "StockInventory.AddUpdateGetPurchaseOrder", output, tables, objParam);

                //Get return parmameter 
                List<OrderList> objOrderList = new List<OrderList>();
                List<OrderItemList> objOrderItems = new List<OrderItemList>();

                // Read after execution; Convert.ToString turns a null or DBNull output into "".
                responseCode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                responseMessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));


               


                if (output != null)
                {
                    // Tables[0] is indexed directly, so a call that returns no result set throws
                    // and is reported as code "0". When table 0 is empty, the line table is not
                    // read at all and both lists come back empty.
                    if (output.Tables[0].Rows.Count > 0)
                    {
                        //here 0 means table1
                        foreach (DataRow dr in output.Tables[0].Rows)
                        {
                            // Each header row is mapped column by column: BranchAddress2 fills
                            // AddressLine2, and TotalAmount is read as a double. Id, FirmId and
                            // TotalItem use Convert.ToInt32, which throws on DBNull, and a missing
                            // column name also throws into the catch.
                            objOrderList.Add(new OrderList()
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                FirmId = Convert.ToInt32(dr["FirmId"]),
                                FirmName = Convert.ToString(dr["FirmName"]),
                                MobileNo = Convert.ToString(dr["MobileNo"]),
                                OtherContactNo = Convert.ToString(dr["OtherContactNo"]),
                                Address = Convert.ToString(dr["Address"]),
                                MailId = Convert.ToString(dr["MailId"]),
                                OwnerName = Convert.ToString(dr["OwnerName"]),
                                RegistrationNo = Convert.ToString(dr["RegistrationNo"]),
                                State = Convert.ToString(dr["State"]),
                                City = Convert.ToString(dr["City"]),
                                OrderDate = Convert.ToString(dr["OrderDate"]),
                                OrderRecieveDate = Convert.ToString(dr["OrderRecieveDate"]),
                                TotalAmount = Convert.ToDouble(dr["TotalAmount"]),
                                TotalItem = Convert.ToInt32(dr["TotalItem"]),
                                Remarks = Convert.ToString(dr["Remarks"]),



                                BranchName = Convert.ToString(dr["BranchName"]),
                                BranchLogo = Convert.ToString(dr["BranchLogo"]),
                                BranchAddress = Convert.ToString(dr["BranchAddress"]),
                                AddressLine2 = Convert.ToString(dr["BranchAddress2"]),
                                OrderStatus = Convert.ToString(dr["OrderStatus"]),
                                OrderCompleteStatus = Convert.ToString(dr["OrderCompleteStatus"])

                                


                            });
                        }

                        // Lines are read only inside the branch where table 0 had rows.
                        if (output.Tables[1] != null)
                        {
                            foreach (DataRow dr in output.Tables[1].Rows)
                            {
                                // PurchasePrice fills Price, while SalePrice keeps its own name.
                                // SIzeName is looked up with that exact spelling.
                                objOrderItems.Add(new OrderItemList()
                                {
                                    Id = Convert.ToInt32(dr["Id"]),
                                    PurchaseOrderId = Convert.ToInt32(dr["PurchaseOrderId"]),
                                    ItemBrandId = Convert.ToInt32(dr["ItemBrandId"]),
                                    Quantity = Convert.ToInt32(dr["Quantity"]),
                                    SalePrice = Convert.ToDouble(dr["SalePrice"]),
                                    Price = Convert.ToDouble(dr["PurchasePrice"]),
                                    TotalAmount = Convert.ToDouble(dr["TotalAmount"]),
                                    OrderItemStatus = Convert.ToString(dr["OrderItemStatus"]),


                                    ItemName = Convert.ToString(dr["ItemName"]),
                                    ColorName = Convert.ToString(dr["ColorName"]),
                                    SIzeName = Convert.ToString(dr["SIzeName"]),
                                    WeightName = Convert.ToString(dr["WeightName"]),



                                });
                            }
                        }

                    }
                }


                List<PurchaseOrderBO> objPurchasescreenlist = new List<PurchaseOrderBO>();

                // Both lists sit in a single PurchaseOrderBO inside a one-element list, so callers
                // read responseObject[0].
                objPurchasescreenlist.Add(new PurchaseOrderBO()
                {
                    OrderItemList = objOrderItems,
                    OrderList = objOrderList

                });

                response.responseCode = responseCode;
                // RecordCount counts header rows only, not order lines.
                response.RecordCount = output.Tables[0].Rows.Count;
                response.responseObject = objPurchasescreenlist;
                response.responseMessage = responseMessage;



            }
            catch (Exception ex)
            {
                // responseObject is not assigned on failure, and lists built before the exception
                // are dropped.
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.RecordCount = 0;
            }

            return response;

        }




        public List<PurchageOrderHisory> objPurchageOrderHisory { get; set; }

        /// <summary>
        /// Sends one order's id and remark to StockInventory.AddPurchageOrderHisory and returns the
        /// history rows the procedure yields. Action "save" sends PurchaseOrderId and Remarks from
        /// the last PurchageOrderHisory entry; any other action sends the id with an empty remark.
        /// </summary>
        public ResponsePurchaseOrderBO AddPurchageOrderHisory(PurchaseOrderBO objPurchaseOrderBO)
        {
            DataSet output = new DataSet();
            string responseCode = "";
            string responseMessage = "";
            //Assign Default Value
            ResponsePurchaseOrderBO response = new ResponsePurchaseOrderBO();

            try
            {
                Hashtable objParams = new Hashtable();

                //get connection information from app.settings
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                string Remark = "";
                Int32 PurchaseOrderId = 0;


                // Every pass overwrites the two locals, so only the last entry counts. An empty
                // list sends id 0 and "", and a null list throws into the catch.
                foreach (PurchageOrderHisory objnewPurchaseOrderBO in objPurchaseOrderBO.PurchageOrderHisory)
                {
                    if (objPurchaseOrderBO.Action.ToLower() == "save" )
                    {
                        PurchaseOrderId = objnewPurchaseOrderBO.PurchaseOrderId;
                        Remark = objnewPurchaseOrderBO.Remarks; 
                    }
                    else
                    {
                        PurchaseOrderId = objnewPurchaseOrderBO.PurchaseOrderId;

                    }

                }
                //Responsible To Process Results
                CommandExecutor objCommandExecutor = new CommandExecutor(connectionString, true);

                //Executing Result Set
                string[] tables = { "OrderHistory" };

                //Recieve Parameter
                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);
                // Action is passed with its original casing; only the test above ignores case.
                // Unlike the order method, no CreatedBy or BranchId is sent.
                objParam.Add("@Action", DbType.String, objPurchaseOrderBO.Action, ParameterDirection.Input);
                objParam.Add("@PurchaseOrderId", DbType.Int32, PurchaseOrderId, ParameterDirection.Input);
                objParam.Add("@Remarks", DbType.String, Remark, ParameterDirection.Input);

                objParam.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);


                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "StockInventory.AddPurchageOrderHisory", output, tables, objParam);


                //Get return parmameter 
                List<PurchageOrderHisory> objPurchageOrderHisory = new List<PurchageOrderHisory>();

                responseCode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                responseMessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));

                if (output != null)
                {
                    // Tables[0] is indexed directly, so a call with no result set throws and
                    // returns code "0". An empty table gives an empty history list and a
                    // RecordCount of 0.
                    if (output.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow newdoc in output.Tables[0].Rows)
                        {
                            // Id, PurchaseOrderId and OrderNo go through Convert.ToInt32 and throw
                            // on DBNull. Createdate and Remarks stay strings and become "" when
                            // DBNull.
                            objPurchageOrderHisory.Add(new PurchageOrderHisory()
                            {
                                Id = Convert.ToInt32(newdoc["Id"])

                ,
                                PurchaseOrderId = Convert.ToInt32(newdoc["PurchaseOrderId"])

                ,
                              
                                OrderNo = Convert.ToInt32(newdoc["OrderNo"])

                ,
                                Createdate = Convert.ToString(newdoc["Createdate"])

                ,
                                Remarks = Convert.ToString(newdoc["Remarks"])
                              
                            });
                        }
                    }
                }
                List<PurchaseOrderBO> objPurchaseOrderBOs = new List<PurchaseOrderBO>();

                // The history rows sit in one PurchaseOrderBO inside a one-element list, the same
                // shape the order method returns.
                objPurchaseOrderBOs.Add(new PurchaseOrderBO()
                {
                    PurchageOrderHisory = objPurchageOrderHisory,
                });

                response.responseCode = responseCode;
                response.RecordCount = output.Tables[0].Rows.Count;
                response.responseObject = objPurchaseOrderBOs;
                response.responseMessage = responseMessage;

            }
            catch (Exception ex)
            {
                // On failure only the code, the message and a zero count are set.
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.RecordCount = 0;
            }

            return response;

        }

    }
}
