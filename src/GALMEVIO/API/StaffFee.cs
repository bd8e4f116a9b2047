/*
 * Sends one staff challan request to the stored procedure Fee.ReceiveStaffOtherChallan and turns
 * its result into a ResponseStaffFeeBO. StaffChallanFee picks a parameter set from the Action
 * text, runs the procedure on the connection string kept in application state, and reads back the
 * output code and message. For "get" it also maps the first result table into StaffFeeDetails
 * rows. Any exception along the way becomes a response with code "0" instead of being thrown.
 * Callers reach the class through the lazily created shared instance _getInstance.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.GALMEVIO.BO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    /// <summary>
    /// Holds no request state of its own beyond the shared instance, so one object can serve every
    /// caller; each call builds its own parameters, DataSet and response.
    /// </summary>
    public class StaffFee
    {

        /// <summary>
        /// Backing field for _getInstance; it stays null until the first read of that property and
        /// then keeps the same object for the life of the application domain.
        /// </summary>
        private static StaffFee objectStaffFee;
        public static StaffFee _getInstance
        {
            get
            {
                if (objectStaffFee == null)
                {
                    objectStaffFee = new StaffFee();
                }
                return objectStaffFee;
            }
        }

        /// <summary>
        /// Control runs in three steps: choose parameters by Action, execute the procedure, then
        /// shape the response. Only "get" fills responseObject and RecordCount; other actions
        /// return just the procedure's code and message.
        /// </summary>
        public ResponseStaffFeeBO StaffChallanFee(StaffFeeBO objStaffFeeBO)
        {
            ResponseStaffFeeBO response = new ResponseStaffFeeBO();

            try
            {

                Hashtable htIn = new Hashtable();

                // Reads the connection string from the "Setting" hashtable in
                // HttpContext.Current.Application, so this only works inside a web request.
                // Outside one, or if the setting is missing, the exception lands in the catch
                // below.
                dal.CommandExecutor objComm = new dal.CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                // Table name handed to ExecuteDataSet together with ds for the result set. The
                // "get" branch later reads that result as ds.Tables[0].
                string[] Tablename = new string[] { "tbl_OtherChallan" };

                dal.SpParameters objsp = new dal.SpParameters(dal.RdbmsType.SqlServer);
                // @Action is always sent. It tells the procedure which operation to run.
                objsp.Add("@Action", DbType.String, objStaffFeeBO.Action, ParameterDirection.Input);
                // Four Action values are recognised: "get", "unpaid", "modifylatefee" and "paid".
                // Any other value sends only @Action and the two output parameters below.
                if (objStaffFeeBO.Action == "get")
                {
                    objsp.Add("@BranchId", DbType.Int32, objStaffFeeBO.BranchId, ParameterDirection.Input);
                    objsp.Add("@PaymentMode", DbType.String, objStaffFeeBO.PaymentMode, ParameterDirection.Input);
                    objsp.Add("@ReceiptNo", DbType.String, objStaffFeeBO.ReceiptNo, ParameterDirection.Input);
                    // @PaidStatus carries the Action text itself, here "get". In the other
                    // branches it carries "unpaid", "modifylatefee" or "paid" in the same way.
                    objsp.Add("@PaidStatus", DbType.String, objStaffFeeBO.Action, ParameterDirection.Input);
                    objsp.Add("@ChequeNo", DbType.String, objStaffFeeBO.ChequeNo, ParameterDirection.Input);
                    objsp.Add("@BankName", DbType.String, objStaffFeeBO.BankName, ParameterDirection.Input);
                    // In the "get" branch PaidDate is passed exactly as received, with no
                    // reformatting. The same holds for ClearDate below.
                    objsp.Add("@PaidDate", DbType.String, objStaffFeeBO.PaidDate, ParameterDirection.Input);
                    objsp.Add("@DisplayChallan", DbType.String, objStaffFeeBO.DisplayChallan, ParameterDirection.Input);
                    objsp.Add("@Remarks ", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objsp.Add("@CreatedBy", DbType.Int32, objStaffFeeBO.CreatedBy, ParameterDirection.Input);
                    objsp.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    objsp.Add("@TransactionId", DbType.String, objStaffFeeBO.TransactionId, ParameterDirection.Input);
                    objsp.Add("@ClearDate", DbType.String,objStaffFeeBO.ClearDate, ParameterDirection.Input);
                }
                else if (objStaffFeeBO.Action == "unpaid")
                {
                    objsp.Add("@BranchId", DbType.Int32, objStaffFeeBO.BranchId, ParameterDirection.Input);

                    objsp.Add("@PaymentMode", DbType.String, objStaffFeeBO.PaymentMode, ParameterDirection.Input);

                    objsp.Add("@ReceiptNo", DbType.String, objStaffFeeBO.ReceiptNo, ParameterDirection.Input);
                    objsp.Add("@PaidStatus", DbType.String, objStaffFeeBO.Action, ParameterDirection.Input);
                    objsp.Add("@ChequeNo", DbType.String, objStaffFeeBO.ChequeNo, ParameterDirection.Input);
                    objsp.Add("@BankName", DbType.String, objStaffFeeBO.BankName, ParameterDirection.Input);

                    // PaidDate must arrive as day-month-year with dashes and two-digit day and
                    // month. It is then rewritten as year-month-day for the procedure. A null
                    // value or any other layout makes ParseExact throw, and the call returns code
                    // "0" with the parse error as its message.
                    DateTime PaidDate = DateTime.ParseExact(objStaffFeeBO.PaidDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    objsp.Add("@PaidDate", DbType.String, PaidDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    objsp.Add("@DisplayChallan", DbType.String, objStaffFeeBO.DisplayChallan, ParameterDirection.Input);
                    objsp.Add("@Remarks ", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objsp.Add("@CreatedBy", DbType.Int32, objStaffFeeBO.CreatedBy, ParameterDirection.Input);
                    objsp.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);

                    objsp.Add("@TransactionId", DbType.String, objStaffFeeBO.TransactionId, ParameterDirection.Input);
                    // ClearDate is optional here. Null or empty sends DBNull; otherwise it must
                    // parse as dd-MM-yyyy and is reformatted to yyyy-MM-dd, like PaidDate.
                    if (!string.IsNullOrEmpty(objStaffFeeBO.ClearDate))
                        {
                            DateTime ClearDate = DateTime.ParseExact(objStaffFeeBO.ClearDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                            objsp.Add("@ClearDate", DbType.String, ClearDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        }
                        else
                        {
                            objsp.Add("@ClearDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        }
                }
                else if (objStaffFeeBO.Action == "modifylatefee")
                {
                    objsp.Add("@BranchId", DbType.Int32, objStaffFeeBO.BranchId, ParameterDirection.Input);

                    objsp.Add("@PaymentMode", DbType.String, objStaffFeeBO.PaymentMode, ParameterDirection.Input);

                    objsp.Add("@ReceiptNo", DbType.String, objStaffFeeBO.ReceiptNo, ParameterDirection.Input);
                    objsp.Add("@PaidStatus", DbType.String, objStaffFeeBO.Action, ParameterDirection.Input);
                    objsp.Add("@ChequeNo", DbType.String, objStaffFeeBO.ChequeNo, ParameterDirection.Input);
                    objsp.Add("@BankName", DbType.String, objStaffFeeBO.BankName, ParameterDirection.Input);
                    // "modifylatefee" reformats PaidDate the same way but, unlike "unpaid" and
                    // "paid", passes ClearDate through unchanged.
                    DateTime PaidDate = DateTime.ParseExact(objStaffFeeBO.PaidDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    objsp.Add("@PaidDate", DbType.String, PaidDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    objsp.Add("@DisplayChallan", DbType.String, objStaffFeeBO.DisplayChallan, ParameterDirection.Input);
                    objsp.Add("@Remarks ", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objsp.Add("@CreatedBy", DbType.Int32, objStaffFeeBO.CreatedBy, ParameterDirection.Input);
                    objsp.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    objsp.Add("@TransactionId", DbType.String, objStaffFeeBO.TransactionId, ParameterDirection.Input);
                    objsp.Add("@ClearDate", DbType.String, objStaffFeeBO.ClearDate, ParameterDirection.Input);
                }
                else if (objStaffFeeBO.Action == "paid")
                {
                    objsp.Add("@BranchId", DbType.Int32, objStaffFeeBO.BranchId, ParameterDirection.Input);
                    objsp.Add("@PaymentMode", DbType.String, objStaffFeeBO.PaymentMode, ParameterDirection.Input);
                    objsp.Add("@ReceiptNo", DbType.String, objStaffFeeBO.ReceiptNo, ParameterDirection.Input);
                    objsp.Add("@PaidStatus", DbType.String, objStaffFeeBO.Action, ParameterDirection.Input);
                    objsp.Add("@ChequeNo", DbType.String, objStaffFeeBO.ChequeNo, ParameterDirection.Input);
                    objsp.Add("@BankName", DbType.String, objStaffFeeBO.BankName, ParameterDirection.Input);

                    // Same strict dd-MM-yyyy parse as in the "unpaid" branch; a bad or missing
                    // PaidDate ends the call in the catch block.
                    DateTime PaidDate = DateTime.ParseExact(objStaffFeeBO.PaidDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    objsp.Add("@PaidDate", DbType.String, PaidDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    objsp.Add("@DisplayChallan", DbType.String, objStaffFeeBO.DisplayChallan, ParameterDirection.Input);
                    objsp.Add("@Remarks ", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objsp.Add("@CreatedBy", DbType.Int32, objStaffFeeBO.CreatedBy, ParameterDirection.Input);
                    objsp.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    objsp.Add("@TransactionId", DbType.String, objStaffFeeBO.TransactionId, ParameterDirection.Input);
                    if (!string.IsNullOrEmpty(objStaffFeeBO.ClearDate))
                        {
                            DateTime ClearDate = DateTime.ParseExact(objStaffFeeBO.ClearDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                            objsp.Add("@ClearDate", DbType.String, ClearDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        }
                        else
                        {
                            objsp.Add("@ClearDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        }

                }
                // Both output parameters are registered before execution so their values can be
                // read from objsp once the procedure returns.
                objsp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objsp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objComm.ExecuteDataSet(CommandType.StoredProcedure, "Fee.ReceiveStaffOtherChallan", ds, Tablename, objsp);
                // Convert.ToString turns a null output into an empty string, so responseCode and
                // responseMessage are never null after a successful run.
                string responseCode = Convert.ToString(objsp.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objsp.GetOutputParamValue("@Rmessage"));

                    // Only "get" reads rows. The modifying actions rely on the procedure's code
                    // and message alone.
                    if (objStaffFeeBO.Action == "get")
                {
                    List<StaffFeeDetails> ObjStaffFeeCancelReport = new List<StaffFeeDetails>();

                    if (ds != null)
                    {

                        // Indexing Tables[0] assumes the procedure returned at least one result
                        // set. If none came back, the exception is caught and reported with code
                        // "0".
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                // Convert.ToString maps DBNull columns to empty strings. Id and
                                // BranchId go through Convert.ToInt32, which throws on DBNull, so
                                // a null in either column fails the whole call. A missing column
                                // name also throws.
                                ObjStaffFeeCancelReport.Add(new StaffFeeDetails
                                {
                                    Id = Convert.ToInt32(dr["Id"]),
                                    ReceiptNo = Convert.ToString(dr["ReceiptNo"]),
                                    DisplayChallan = Convert.ToString(dr["DisplayChallan"]),
                                    Name = Convert.ToString(dr["Name"]),
                                    Category = Convert.ToString(dr["Category"]),
                                    Narration = Convert.ToString(dr["Narration"]),
                                    ChallanDate = Convert.ToString(dr["ChallanDate"]),
                                    PaidDate = Convert.ToString(dr["PaidDate"]),
                                    BranchId = Convert.ToInt32(dr["BranchId"]),                                    
                                    Contact = Convert.ToString(dr["Contact"]),
                                    Amount = Convert.ToString(dr["Amount"]),                                  
                                    Address = Convert.ToString(dr["Address"]),
                                    Bank = Convert.ToString(dr["Bank"]),
                                    PaymentMode = Convert.ToString(dr["PaymentMode"]),
                                    ChequeDDNo = Convert.ToString(dr["ChequeDDNo"]),
                                    TransactionId = Convert.ToString(dr["TransactionId"]),
                                    ValidUpto = Convert.ToString(dr["ValidUpto"]),
                                    PaidStatus = Convert.ToString(dr["PaidStatus"]),
                                    ClearDate = Convert.ToString(dr["ClearDate"]),
                                    Remarks = Convert.ToString(dr["Remarks"])
                                });
                            }
                        }
                        // The row list is wrapped in a single StaffFeeBO inside a one-element
                        // list. Callers find the rows at responseObject[0].FeeCancelReport.
                        var objFeetype = new List<StaffFeeBO>();
                        objFeetype.Add(new StaffFeeBO
                        {
                            FeeCancelReport = ObjStaffFeeCancelReport
                        });
                        response.responseCode = responseCode;
                        // RecordCount equals the number of rows read. With zero rows it is 0 and
                        // FeeCancelReport is an empty list rather than null.
                        response.RecordCount = ds.Tables[0].Rows.Count;
                        response.responseObject = objFeetype;
                        response.responseMessage = responseMessage;
                    }
                }
                else
                {
                    // For the other actions RecordCount and responseObject keep whatever values
                    // the new ResponseStaffFeeBO started with.
                    response.responseCode = responseCode;
                    response.responseMessage = responseMessage;

                }
            }
            catch (Exception ex)
            {
                // Code "0" marks a failure raised in this method, and ex.Message is passed back as
                // the response message. A failure reported by the procedure through @Rcode arrives
                // instead through the normal path above.
                response.responseCode = "0";
                response.RecordCount = 0;
                response.responseMessage = ex.Message;
            }

            // The response is always returned, never null, whether the call succeeded or failed.
            return response;
        }


        /// <summary>
        /// Each "get" call builds its own list and hands it back inside the response, without storing it here.
        /// </summary>
        public List<StaffFeeDetails> ObjStaffFeeCancelReport { get; set; }
    }
}
