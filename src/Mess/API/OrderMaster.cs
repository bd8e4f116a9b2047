/*
 * Saves mess orders and reads them back through one stored procedure,
 * Mess.AddUpdateGetOrderMaster, with the request's Action string choosing what the procedure does.
 * SaveMessOrder turns the order header into scalar parameters and the item lines into a
 * table-valued parameter. GetMessOrder sends mostly null filters and rebuilds OrderDetail and
 * OrderItemList objects from the two result tables. Both methods read the connection string from
 * the web application's "Setting" table, so they need a live HTTP context. Both learn the outcome
 * from the @Rcode and @Rmessage output parameters after the call. Any exception, such as a bad
 * date or a missing column, is caught and returned as responseCode "0" with the exception text
 * instead of being thrown.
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
    public class OrderMaster
    {
        static OrderMaster objectOrderMaster;
        /// <summary>
        /// Creates the shared instance on the first read and returns that same object afterwards.
        /// Each method call builds its own parameters and results, so calls do not read state left
        /// on the instance.
        /// </summary>
        public static OrderMaster _getInstance
        {
            get
            {
                if (objectOrderMaster == null)
                    objectOrderMaster = new OrderMaster();
                return objectOrderMaster;
            }
        }

        /// <summary>
        /// The shown methods return their lists inside the response object. GetMessOrder builds
        /// locals of the same names instead of filling these properties.
        /// </summary>
        public List<OrderDetail> objOrderDetail { get; set; }
        public List<OrderItemList> objOrderItemList { get; set; }

        public ResponseOrderMasterBO SaveMessOrder(OrderMasterBO objSaveOrderMasterBO)
        {
            DataSet ds = new DataSet();
            string Rcode = "";
            string Rmessage = "";
            // Item lines travel as a structured parameter. Rows.Add fills columns by position, so
            // the argument order in the item loop must follow this column order. ItemId and UnitId
            // are added without a type, so they are string columns.
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("ItemId");
            dataTable.Columns.Add("UnitId");
            dataTable.Columns.Add("PurchasePrice", typeof(double));
            dataTable.Columns.Add("Quantity", typeof(double));
            dataTable.Columns.Add("TotalAmount", typeof(double));

            int FirmId = 0;
            double TotalAmount = 0;
            string EstimateRecieveDate = "";

            ResponseOrderMasterBO objResponse = new ResponseOrderMasterBO();

            // The connection string lookup sits inside the try, so a missing HTTP context or
            // setting ends in the catch and not in an unhandled exception.
            try
            {
                Hashtable htblStgOrderMaster = new Hashtable();
                CommandExecutor cmdExecutor = new CommandExecutor(((Hashtable)System.Web.HttpContext.
                Current.Application["Setting"])["ConnectionString"].ToString(), true);
                string[] strTable = { "OrderMaster", "OrderItemList" };

                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                // ToLower makes the Action match case-insensitive, so "Save" and "SAVE" both land
                // here. A null Action throws and is reported through the catch.
                if (objSaveOrderMasterBO.Action.ToLower() == "save")
                {
                    // Header parameters are added inside this loop, once per OrderDetail entry.
                    // With an empty list, none of the header parameters are added.
                    foreach (OrderDetail Order in objSaveOrderMasterBO.OrderDetail)
                    {
                        FirmId = Order.FirmId;
                        TotalAmount = Order.TotalAmount;
                        EstimateRecieveDate = Order.EstimateRecieveDate;

                        // Only the text "active" in any casing maps to 1. "Inactive", an empty
                        // string or any other word gives 0, and a null value throws.
                        if (Order.IsActive.ToLower() == "active")
                        {
                            parameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                        }
                        else
                        {
                            parameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                        }

                        // FirmId from the order header is sent under the name @VendorId.
                        parameters.Add("@VendorId", DbType.Int32, FirmId, ParameterDirection.Input);
                        parameters.Add("@TotalAmount", DbType.Double, TotalAmount, ParameterDirection.Input);
                        // The client date must be day-month-year separated by dashes, and it is
                        // resent as year-month-day text. Any other shape, such as slashes or a
                        // missing day, throws FormatException, and the catch returns code "0" with
                        // that message.
                        DateTime EstimateDate = DateTime.ParseExact(EstimateRecieveDate, "dd-MM-yyyy",
                                          System.Globalization.CultureInfo.InvariantCulture);
                        parameters.Add("@EstimateRecieveDate", DbType.String, EstimateDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        // Completion status is sent as null on save; only the orderstatus action
                        // supplies a value for it.
                        parameters.Add("@OrderCompleteStatus", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }

                    // Each item line becomes one row, and its Price fills the PurchasePrice
                    // column.
                    foreach (OrderItemList Order in objSaveOrderMasterBO.OrderItemList)
                    {
                        dataTable.Rows.Add(Order.ItemId, Order.UnitId, Order.Price, Order.Quantity, Order.TotalAmount);
                    }
                    // The item table is attached only in the save branch; the orderstatus branch
                    // sends no @ItemList.
                    parameters.AddSQL("@ItemList", SqlDbType.Structured, dataTable, ParameterDirection.Input);
                }
                else if (objSaveOrderMasterBO.Action.ToLower() == "orderstatus")
                {
                    // Status updates take OrderNo and OrderCompleteStatus from each OrderDetail
                    // entry. The header fields that save uses are then sent as null.
                    foreach (OrderDetail Order in objSaveOrderMasterBO.OrderDetail)
                    {
                        parameters.Add("@OrderNo", DbType.Int32, Order.OrderNo, ParameterDirection.Input);
                        parameters.Add("@OrderCompleteStatus", DbType.Int32, Order.OrderCompleteStatus, ParameterDirection.Input);

                    }
                    parameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@VendorId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@TotalAmount", DbType.Double, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@EstimateRecieveDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // Action is passed with its original casing, while the branch tests above compare
                // its lowered form.
                parameters.Add("@Action", DbType.String, objSaveOrderMasterBO.Action, ParameterDirection.Input);
                parameters.Add("@CreatedBy", DbType.Int32, objSaveOrderMasterBO.CreatedBy, ParameterDirection.Input);
                parameters.Add("@BranchId", DbType.Int32, objSaveOrderMasterBO.BranchId, ParameterDirection.Input);
                // The caller's IP address is taken from the current request and sent with every
                // call, alongside CreatedBy and BranchId.
                parameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                // The procedure fills @Rcode and @Rmessage, and they can be read only after it
                // returns.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Mess.AddUpdateGetOrderMaster", ds, strTable, parameters);

                // Convert.ToString turns a null output into an empty string, which fails the "1"
                // test below.
                Rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                Rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));

                // Only a code of exactly "1" passes the procedure's message through. Any other
                // code, such as "2" or "", is replaced by a fixed not-found message and code "0".
                // RecordCount is left unset on both paths.
                if (Rcode == "1")
                {
                    objResponse.responseCode = Rcode;
                    objResponse.responseMessage = Rmessage;
                }
                else
                {
                    objResponse.responseMessage = "Record not exist in database";
                    objResponse.responseCode = "0";
                }
            }
            catch (Exception ex)
            {
                // Failures from the HTTP context, date parsing or the database all end here and
                // are returned rather than thrown, with RecordCount forced to 0.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.RecordCount = 0;
            }

            return objResponse;
        }
        /// <summary>
        /// Only action "get" sends the branch filter and null placeholders for the order fields.
        /// For any other action, the procedure receives just Action, CreatedBy, the IP address and
        /// the two outputs. Unlike SaveMessOrder, any code other than "0" counts as success here.
        /// </summary>
        public ResponseOrderMasterBO GetMessOrder(OrderMasterBO objGetOrderMasterBO)
        {
            DataSet ds = new DataSet();
            string Rcode = "";
            string Rmessage = "";
            ResponseOrderMasterBO objResponse = new ResponseOrderMasterBO();
            try
            {
                Hashtable htblStgOrderMaster = new Hashtable();
                CommandExecutor cmdExecutor = new CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                // These names are given to the two result sets in order: order headers first, then
                // their item lines.
                string[] strTable = { "OrderMasters", "OrderItemList" };

                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                if (objGetOrderMasterBO.Action.ToLower() == "get")
                {
                    // BranchId is the only real value sent; every order field goes as null.
                    parameters.Add("@BranchId", DbType.Int32, objGetOrderMasterBO.BranchId, ParameterDirection.Input);
                    parameters.Add("@VendorId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@OrderNo", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@TotalAmount", DbType.Double, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@EstimateRecieveDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@OrderCompleteStatus", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                parameters.Add("@Action", DbType.String, objGetOrderMasterBO.Action, ParameterDirection.Input);
                parameters.Add("@CreatedBy", DbType.Int32, objGetOrderMasterBO.CreatedBy, ParameterDirection.Input);
                parameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Mess.AddUpdateGetOrderMaster", ds, strTable, parameters);

                List<OrderDetail> objOrderDetail = new List<OrderDetail>();
                List<OrderItemList> objOrderItemList = new List<OrderItemList>();

                Rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                Rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));

                // An empty code from a null output is not "0", so it is also treated as success.
                if (Rcode != "0")
                {
                    if (ds != null)
                    {
                        // If the procedure returns no result set at all, indexing Tables[0] throws
                        // and the catch reports it.
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                objOrderDetail.Add(new OrderDetail
                                {
                                    Id = Convert.ToInt32(dr["Id"]),
                                    FirmId = Convert.ToInt32(dr["FirmId"]),
                                    FirmName = Convert.ToString(dr["VendorName"]),
                                    OwnerName = Convert.ToString(dr["OwnerName"]),
                                    MobileNo = Convert.ToString(dr["MobileNo"]),
                                    State = Convert.ToString(dr["State"]),
                                    StateName = Convert.ToString(dr["StateName"]),
                                    City = Convert.ToString(dr["City"]),
                                    CityName = Convert.ToString(dr["CityName"]),
                                    RegistrationNo = Convert.ToString(dr["RegistrationNo"]),
                                    BranchId = Convert.ToInt32(dr["BranchId"]),
                                    BranchName = Convert.ToString(dr["BranchName"]),
                                    IsActive = Convert.ToString(dr["IsActive"]),
                                    MailId = Convert.ToString(dr["MailId"]),
                                    FromAddress = Convert.ToString(dr["Address"]),
                                    ToAddress = Convert.ToString(dr["AddressLine1"]),
                                    OrderRecieveDate = Convert.ToString(dr["OrderRecieveDate"]),
                                    EstimateRecieveDate = Convert.ToString(dr["EstimateRecieveDate"]),
                                    OrderDate = Convert.ToString(dr["OrderDate"]),
                                    OrderNo = Convert.ToInt32(dr["OrderNo"]),
                                    TotalAmount = Convert.ToDouble(dr["TotalAmount"]),
                                    OrderCompleteStatus = Convert.ToInt32(dr["OrderCompleteStatus"])
                                });
                            }
                            if (ds.Tables[1] != null)
                            {
                                // Item rows for all returned orders go into one flat list. Each
                                // row carries its OrderNo, so a caller can match it to its header.
                                foreach (DataRow dr in ds.Tables[1].Rows)
                                {
                                    objOrderItemList.Add(new OrderItemList
                                    {
                                        OrderNo = Convert.ToInt32(dr["OrderNo"]),
                                        ItemId = Convert.ToInt32(dr["ItemId"]),
                                        ItemName = Convert.ToString(dr["ItemName"]),
                                        UnitId = Convert.ToInt32(dr["UnitId"]),
                                        UnitName = Convert.ToString(dr["UnitName"]),
                                        Quantity = Convert.ToDouble(dr["Quantity"]),
                                        Price = Convert.ToDouble(dr["Price"]),
                                        TotalAmount = Convert.ToDouble(dr["TotalAmount"]),
                                    });
                                }
                            }
                            List<OrderMasterBO> objData = new List<OrderMasterBO>();
                            // Both lists go into a single OrderMasterBO, inside a one-element
                            // list.
                            objData.Add(new OrderMasterBO
                            {
                                OrderItemList = objOrderItemList,
                                OrderDetail = objOrderDetail,
                            });
                            objResponse.responseCode = Rcode;
                            // RecordCount counts order headers, not items. For example, three
                            // orders with seven item lines give 3.
                            objResponse.RecordCount = ds.Tables[0].Rows.Count;
                            objResponse.responseObject = objData;
                            objResponse.responseMessage = Rmessage;

                        }
                        else  
                        {
                            // With no header rows, the procedure's own code and message are
                            // returned. In that case responseObject stays unset and item rows are
                            // not read.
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
                // Any exception above, including a failed column conversion, is returned here with
                // its message and zero records.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.RecordCount = 0;
            }
            return objResponse;
        }
    }
}
