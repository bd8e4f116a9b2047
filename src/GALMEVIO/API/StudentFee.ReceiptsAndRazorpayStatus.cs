/*
 * Implements the fee-receipt queries and the payment-gateway reconciliation for the partial
 * StudentFee class. The database methods share one pattern: read the connection string from the
 * application "Setting" table, run a stored procedure with @Rmessage/@Rcode output parameters, map
 * the returned tables into business objects and wrap them in a ResponseStudentFeeBO, with any
 * exception becoming response code "0". UnPaidOrCancelReceiptsByBranchId ties the gateway side
 * together: it loads pending receipts, asks the Razorpay orders API about each one concurrently
 * through CheckChallanStatusAsync1, and for every order reported as paid calls
 * UpdatePaidReceiptsVerifiedByStatusApiRazorPay to mark the matching receipt.
 */
using BusinessLayer.GALMEVIO.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    public partial class StudentFee
    {
        /// <summary>
        /// Lists deleted receipts for a branch and school as FeeCanceDetail rows, wrapped in a
        /// single StudentFeeBO. The amount columns go through Convert.ToInt32, which rounds to
        /// even, so a decimal 1250.5 becomes 1250 while 1251.5 becomes 1252. A DBNull in any of the
        /// Int32 columns throws InvalidCastException, and the catch then reports it as code "0".
        /// The string columns become "" when they hold DBNull.
        /// </summary>
        public ResponseStudentFeeBO GetFeedeleteReceipt(StudentFeeBO objStudentFeeBO)
        {
            ResponseStudentFeeBO responseBO = new ResponseStudentFeeBO();
            try
            {
                DataSet ds;
                Hashtable ht = new Hashtable();
                // The connection string comes from the Hashtable stored under the application key
                // "Setting". Every database method here reads it the same way, so that entry must
                // exist before any of them is called.
                CommandExecutor ce = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                ds = new DataSet();
                string[] tablename = { "StudentRecord" };
                SpParameters spa = new SpParameters(RdbmsType.SqlServer);
                spa.Add("@BranchId", DbType.Int32, objStudentFeeBO.BranchId, ParameterDirection.Input);
                spa.Add("@SchoolId", DbType.Int32, objStudentFeeBO.SchoolId, ParameterDirection.Input);
                // The output parameters are read back only after ExecuteDataSet returns. The
                // procedure's own status code and message are passed through unchanged as
                // responseCode and responseMessage.
                spa.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spa.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                ce.ExecuteDataSet(CommandType.StoredProcedure, "GetFeedeleteReceipt", ds, tablename, spa);
                List<FeeCanceDetail> ObjFeeCancelReport = new List<FeeCanceDetail>();

                string rCode = Convert.ToString(spa.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(spa.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    // If the procedure returns no result set at all, Tables[0] throws here and the
                    // catch below turns that into code "0" with the exception text.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            ObjFeeCancelReport.Add(new FeeCanceDetail
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                Admno = Convert.ToString(dr["AdmissionNumber"]),
                                AdmissionDate = Convert.ToString(dr["AdmissionDate"]),
                                AdmissionStatus = Convert.ToString(dr["AdmissionStatus"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                Receiptno = Convert.ToInt32(dr["Receiptno"]),
                                PaidDate = Convert.ToString(dr["PaidDate"]),
                                GrossPayable = Convert.ToInt32(dr["GrossPayable"]),
                                Concession = Convert.ToInt32(dr["Concession"]),
                                DirectDiscount = Convert.ToInt32(dr["DirectDiscount"]),
                                NetPayable = Convert.ToInt32(dr["NetPayable"]),
                                Paid = Convert.ToInt32(dr["Paid"]),
                                Balance = Convert.ToInt32(dr["Balance"]),
                                Staffname = Convert.ToString(dr["Staffname"]),
                                DeletedDate = Convert.ToString(dr["DeletedDate"]),
                                PaymentMode = Convert.ToString(dr["PaymentMode"]),
                                BankName = Convert.ToString(dr["BankName"]),
                                ChequeDDCardNo = Convert.ToString(dr["ChequeDDCardNo"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                BranchId = Convert.ToInt32(dr["BranchId"])                            
                            });

                        }
                    }

                    // The caller always gets a one-element list whose FeeCancelReport holds every
                    // row. With no rows the list is empty but still present.
                    List<StudentFeeBO> objStudentFeeBOs = new List<StudentFeeBO>();
                    objStudentFeeBOs.Add(new StudentFeeBO
                    {
                        FeeCancelReport = ObjFeeCancelReport
                    });

                    responseBO.responseCode = rCode;
                    // RecordCount is the raw row count of the first table. For example, 7 deleted
                    // receipts give RecordCount 7.
                    responseBO.RecordCount = ds.Tables[0].Rows.Count;
                    responseBO.responseObject = objStudentFeeBOs;
                    responseBO.responseMessage = rMessage;


                }
            }
            catch (Exception ex)
            {
                // On failure responseObject is left unset, so callers have to check responseCode
                // before reading it.
                responseBO.responseCode = "0";
                responseBO.RecordCount = 0;
                responseBO.responseMessage = ex.Message;
            }
            return responseBO;
        }

        /// <summary>
        /// Returns the rows for one receipt number in a branch, not as typed objects but as a JSON
        /// string in dtasstring. Newtonsoft serializes a DataTable as an array with one object per
        /// row, keyed by column name.
        /// </summary>
        public ResponseStudentFeeBO GetReceiptDetails(StudentFeeBO objStudentFeeBO)
        {
            ResponseStudentFeeBO responseBO = new ResponseStudentFeeBO();
            string json = string.Empty;
            try
            {
                Hashtable ht = new Hashtable();

                CommandExecutor ce = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet ds = new DataSet();
                string[] tablename = { "StudentMaster" };
                SpParameters spa = new SpParameters(RdbmsType.SqlServer);
                spa.Add("@BranchId", DbType.Int32, objStudentFeeBO.BranchId, ParameterDirection.Input);
                // The receipt number is the key of the lookup and, together with BranchId, selects
                // the rows that [Fee].[GetReceiptDetails] returns.
                spa.Add("@Receiptno", DbType.Int32, objStudentFeeBO.ReceiptNo, ParameterDirection.Input);
                spa.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spa.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                ce.ExecuteDataSet(CommandType.StoredProcedure, "[Fee].[GetReceiptDetails]", ds, tablename, spa);

                string rCode = Convert.ToString(spa.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(spa.GetOutputParamValue("@Rmessage"));
                ObjFeeCancelReport = new List<FeeCanceDetail>();
                if (ds != null)
                {

                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // When the table is empty, json keeps its initial string.Empty, and the
                        // caller receives dtasstring "" with RecordCount 0 rather than "[]".
                        json = JsonConvert.SerializeObject(ds.Tables[0]);

                    }

                    List<StudentFeeBO> objStudentFeeBOs = new List<StudentFeeBO>();
                    objStudentFeeBOs.Add(new StudentFeeBO
                    {
                        dtasstring = json
                    });

                    responseBO.responseCode = rCode;
                    // RecordCount is the number of receipt rows, not the length of the JSON
                    // string.
                    responseBO.RecordCount = ds.Tables[0].Rows.Count;
                    responseBO.responseObject = objStudentFeeBOs;
                    responseBO.responseMessage = rMessage;

                }
            }
            catch (Exception ex)
            {
                responseBO.responseCode = "0";
                responseBO.RecordCount = 0;
                responseBO.responseMessage = ex.Message;
            }
            return responseBO;
        }

        /// <summary>
        /// Fetches one order from the Razorpay REST API by id and never throws to the caller. Every
        /// failure comes back as an Order built by CreateErrorOrder with status "error", so callers
        /// that filter on status "paid" drop failed lookups on their own.
        /// </summary>
        public async Task<Order> CheckChallanStatusAsync1(string apiKey, string apiSecret, string challanNumber)
        {

            try
            {
                // The host is read from settings when it is present and is a string. Otherwise the
                // public API host is used. This read happens before the first await, so it runs
                // synchronously on the calling request's thread while HttpContext.Current is still
                // available, even when many calls are started in a loop.
                string host = ((Hashtable)HttpContext.Current.Application["Setting"])["RazorpayApiHost"] as string ?? "https://api.razorpay.com";
                // This sets TLS 1.2 for the whole process through the static ServicePointManager,
                // not just for this client.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                using (HttpClient client = new HttpClient())
                {
                    // HTTP Basic authentication uses base64 of "key:secret". For example, key "k"
                    // and secret "s" send the header value "Basic ay5z".
                    string credentials = Convert.ToBase64String(Encoding.ASCII.GetBytes($"{apiKey}:{apiSecret}"));
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", credentials);

                    // Make the GET request to the API
                    HttpResponseMessage response = await client.GetAsync(host + $"/v1/orders/{challanNumber}");


                    // Check if the response is null
                    if (response == null)
                    {
                        return CreateErrorOrder("Received null response from the server.");
                    }

                    // If the response status code is not successful, return an error order
                    if (!response.IsSuccessStatusCode)
                    {
                        // Non-2xx answers such as 401 for wrong credentials or 404 for an unknown
                        // order id are folded into the error order's notes, along with the status
                        // code and reason phrase.
                        string responseStatusMessage = $"Response status code {response.StatusCode}, reason: {response.ReasonPhrase}";
                        return CreateErrorOrder(responseStatusMessage);
                    }

                    // Read the response content
                    string responseBody = await response.Content.ReadAsStringAsync();

                    // If the response body is null or empty, return an error order
                    if (string.IsNullOrEmpty(responseBody))
                    {
                        return CreateErrorOrder("Response body is null or empty.");
                    }

                    // Deserialize the response body into an Order object and return it
                    return JsonConvert.DeserializeObject<Order>(responseBody);
                }
            }
            catch (HttpRequestException ex)
            {
                return CreateErrorOrder($"Request failed - {ex.Message}");
            }
            catch (TaskCanceledException ex)
            {
                // HttpClient signals its default 100-second timeout as TaskCanceledException, so a
                // slow gateway ends up on this branch.
                return CreateErrorOrder($"Request canceled - {ex.Message}");
            }
            catch (Exception ex)
            {
                return CreateErrorOrder($"Unexpected error - {ex.Message}");
            }
        }

        /// <summary>
        /// Builds the failure value used by CheckChallanStatusAsync1. Only status and notes are
        /// set, so id and receipt stay at their defaults.
        /// </summary>
        private Order CreateErrorOrder(string errorMessage)
        {
            return new Order
            {
                status = "error",
                notes = new List<string> { errorMessage }
            };
        }

        /// <summary>
        /// Lists orders synchronously through the Razorpay .NET SDK and returns them serialized as
        /// JSON. Every failure, including the explicit null checks that throw, is caught and
        /// returned as a string starting with "Error: ", so callers have to inspect the text rather
        /// than catch an exception.
        /// </summary>
        public string CheckChallanStatusAsync2(string challanNumber)
        {
            string keyid = "YOUR_RAZORPAY_KEY_ID", secretkey = "YOUR_RAZORPAY_KEY_SECRET";
            try
            {
                // Initialize Razorpay client with your API key and secret
                var client = new Razorpay.Api.RazorpayClient(keyid, secretkey);
                if (client == null)
                {
                    throw new Exception("RazorpayClient initialization failed.");
                }

                // "count" limits the SDK listing to at most 100 orders in a single call.
                var options = new Dictionary<string, object>() {
            { "count", 100 }
                };

                if (client.Order == null)
                {
                    throw new Exception("client.Order is null.");
                }

                var orders = client.Order.All(options);
                if (orders == null)
                {
                    throw new Exception("Failed to fetch orders.");
                }

                return JsonConvert.SerializeObject(orders);
            }
            catch (Exception ex)
            {
                return "Error: " + ex.Message;
            }
        }

        /// <summary>
        /// Reconciles unpaid or cancelled receipts of a branch against the gateway. It loads the
        /// pending receipts, checks every gateway order concurrently, keeps only the orders whose
        /// status is "paid", and for each one finds its receipt row and marks it as paid in the
        /// database. It returns the paid orders only. On an exception it logs to the console and
        /// returns whatever orders held at that moment, which may be an empty list.
        /// </summary>
        public async Task<List<Order>> UnPaidOrCancelReceiptsByBranchId(StudentFeeBO objStudentFeeBO)
        {
            var orders = new List<Order>();
            try
            {
                Hashtable ht = new Hashtable();
                ht = (Hashtable)HttpContext.Current.Application["Setting"];
                string Connection = (string)ht["ConnectionString"];
                CommandExecutor ce = new CommandExecutor(Connection, true);
                DataSet DS = new DataSet();
                string[] tablename = { "StudentMaster" };
                SpParameters spa = new SpParameters(RdbmsType.SqlServer);
                spa.Add("@BranchId", DbType.Int32, objStudentFeeBO.BranchId, ParameterDirection.Input);
                spa.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spa.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // Each returned row must carry keyValue, secretkey, orderId, receiptno, BranchId
                // and StudentId. Different rows may hold different gateway credentials, which is
                // why the key and secret are read per row.
                ce.ExecuteDataSet(CommandType.StoredProcedure, "Fee.UnPaidOrCancelReceiptsByBranchId", DS, tablename, spa);
                string rCode = Convert.ToString(spa.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(spa.GetOutputParamValue("@Rmessage"));
                string keyid = "";
                string secretkey = "";
                string orderid = "";
                if (DS != null && DS.Tables[0].Rows.Count > 0)
                {
                    // All lookups are started before any is awaited, so they run concurrently.
                    // Task.WhenAll keeps the results in the same order as the rows. Because
                    // CheckChallanStatusAsync1 never throws, one failed lookup does not abort the
                    // others.
                    var orderTasks = new List<Task<Order>>();
                    foreach (DataRow row in DS.Tables[0].Rows)
                    {
                        keyid = Convert.ToString(row["keyValue"]);
                        secretkey = Convert.ToString(row["secretkey"]);
                        orderid = Convert.ToString(row["orderId"]);
                        orderTasks.Add(CheckChallanStatusAsync1(keyid, secretkey, orderid));
                    }
                    var results = await Task.WhenAll(orderTasks);
                    orders = results.ToList();

                    // Error orders carry status "error", and unpaid orders carry the gateway's own
                    // status, so only confirmed payments go on to be updated.
                    orders = orders.Where(o => o.status == "paid").ToList();

                    foreach (var order in orders)
                    {
                        // Trim "order_" from order.id
                        string trimmedOrderId = order.id.Replace("order_", "");

                        // Find the corresponding DataRow for the current order ("orderid" is the same
                        // column as "orderId", the full gateway id, so it is trimmed alike)
                        DataRow matchingRow = DS.Tables[0].AsEnumerable().FirstOrDefault(dr =>
                            Convert.ToString(dr["receiptno"]) == order.receipt &&
                            Convert.ToString(dr["orderid"]).Replace("order_", "") == trimmedOrderId);

                        // A paid order updates the database only when both the gateway's receipt
                        // field and the id match a row. For example, id "order_ABC" with receipt
                        // "1045" needs a row with receiptno 1045 and an orderid that reduces to
                        // "ABC". FirstOrDefault takes the first such row if there are duplicates.
                        if (matchingRow != null)
                        {
                            // Get the BranchId, StudentId, and ReceiptNo from the matching DataRow
                            int BranchId = Convert.ToInt32(matchingRow["BranchId"]);
                            // Convert.ToInt32 throws on DBNull here. That exception leaves the
                            // loop and reaches the catch, so later paid orders in this run are not
                            // updated.
                            int StudentId = Convert.ToInt32(matchingRow["StudentId"]);
                            int ReceiptNo = Convert.ToInt32(matchingRow["receiptno"]);


                            // Call the method with the found BranchId, StudentId, and ReceiptNo
                            UpdatePaidReceiptsVerifiedByStatusApiRazorPay(BranchId, StudentId, ReceiptNo, Connection);
                        }

                    }
                }
                return orders;
            }
            catch (Exception ex)
            {
                Console.WriteLine($"An error occurred: {ex.Message}");
            }
            return orders;
        }

        private string UpdatePaidReceiptsVerifiedByStatusApiRazorPay(int BranchId, int StudentId, int ReceiptNo, string con)
        {
            ResponseStudentFeeBO responseBO = new ResponseStudentFeeBO();
            string json = string.Empty;
            try
            {
                CommandExecutor ce = new CommandExecutor(con, true);
                DataSet ds = new DataSet();
                string[] tablename = { "StudentMaster" };
                SpParameters spa = new SpParameters(RdbmsType.SqlServer);
                spa.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                spa.Add("@StudentId", DbType.Int32, StudentId, ParameterDirection.Input);
                spa.Add("@Receiptno", DbType.Int32, ReceiptNo, ParameterDirection.Input);
                spa.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spa.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                ce.ExecuteDataSet(CommandType.StoredProcedure, "Fee.UpdateUnpaidOrCancelReceiptFromPaymentGateway", ds, tablename, spa);

                string rCode = Convert.ToString(spa.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(spa.GetOutputParamValue("@Rmessage"));

                // A code that cannot be parsed as Int16, such as an empty string, throws
                // FormatException here. The method then returns that exception's message instead
                // of "Not Updated".
                if (Convert.ToInt16(rCode) == 1)
                {
                    return rMessage;
                }
                else
                {
                    return "Not Updated";
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Runs Fee.AddUpdateGetStudentFeeWithAcid and maps its three result sets in order: per-fee
        /// rows, payable totals, and the student record, into one StudentFeeBO. Table order matters
        /// because the tables are read by index, not by name.
        /// </summary>
        public ResponseStudentFeeBO AddUpdateGetStudentFeeFamilyWise(StudentFeeBO objStudentFeeBO)
        {
            ResponseStudentFeeBO responseBO = new ResponseStudentFeeBO();
            try
            {
                Hashtable ht = new Hashtable();
                CommandExecutor ce = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet ds = new DataSet();
                string[] tablename = { "StudentFee", "PayableFee", "StudentRecord" };
                SpParameters spa = new SpParameters(RdbmsType.SqlServer);
                spa.Add("@Action", DbType.String, objStudentFeeBO.Action, ParameterDirection.Input);

                // The action is compared case-insensitively, so "Get Student Fee" also matches.
                // Only this action sends the school, branch, academic and month parameters. Any
                // other action sends just @Action plus the two outputs. A null Action throws here
                // and ends up in the catch as code "0".
                if (objStudentFeeBO.Action.ToLower() == "get student fee" )
                {
                    spa.Add("@SchoolId", DbType.Int32, objStudentFeeBO.SchoolId, ParameterDirection.Input);
                    spa.Add("@BranchId", DbType.Int32, objStudentFeeBO.BranchId, ParameterDirection.Input);
                    spa.Add("@Acid", DbType.Int32, objStudentFeeBO.Acid, ParameterDirection.Input);
                    spa.Add("@MonthOrderTo", DbType.Int32, objStudentFeeBO.MonthOrderTo, ParameterDirection.Input);
                    // CreatedBy and IpAddress are sent as DBNull for reads, so the procedure
                    // receives SQL NULL rather than 0 or an empty string.
                    spa.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spa.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                spa.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spa.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                ce.ExecuteDataSet(CommandType.StoredProcedure, "Fee.AddUpdateGetStudentFeeWithAcid", ds, tablename, spa);
                List<StudentFeeList> objStudentFeeList = new List<StudentFeeList>();
                List<PayableList> objPayableList = new List<PayableList>();
                List<ParticularStudentRecordList> objParticularStudentRecordList = new List<ParticularStudentRecordList>();

                string rCode = Convert.ToString(spa.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(spa.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    // Tables 0, 1 and 2 are each indexed unconditionally. If the procedure returns
                    // fewer than three result sets, the indexing throws and the whole response
                    // becomes code "0" with nothing mapped.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objStudentFeeList.Add(new StudentFeeList
                            {
                                AssignFeeId = Convert.ToInt32(dr["AssignFeeId"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                AdmissionStatus = Convert.ToString(dr["AdmissionStatus"]),
                                FeeId = Convert.ToInt32(dr["FeeId"]),
                                MonthValue = Convert.ToInt32(dr["MonthValue"]),
                                Months = Convert.ToString(dr["Months"]),
                                FeeName = Convert.ToString(dr["FeeName"]),
                                GrossPayable = Convert.ToInt32(dr["GrossPayable"]),
                                FeeGroupId = Convert.ToInt32(dr["FeeGroupId"]),
                                Cid = Convert.ToInt32(dr["Cid"]),
                                Percentage = Convert.ToInt32(dr["Percentage"]),
                                FixAmount = Convert.ToInt32(dr["FixAmount"]),
                                Concession = Convert.ToInt32(dr["Concession"]),
                                NetPayable = Convert.ToInt32(dr["NetPayable"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),


                            });

                        }
                    }
                    // The second table is expected to hold the payable summary: gross, concession
                    // and net totals.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[1].Rows)
                        {
                            objPayableList.Add(new PayableList
                            {
                                GrossPayable = Convert.ToInt32(dr["GrossPayable"]),
                                Concession = Convert.ToInt32(dr["Concession"]),
                                NetPayable = Convert.ToInt32(dr["NetPayable"])
                            });

                        }
                    }

                    // The third table holds the student's profile fields that are shown alongside
                    // the fee rows.
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[2].Rows)
                        {
                            objParticularStudentRecordList.Add(new ParticularStudentRecordList
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                AdmissionStatus = Convert.ToString(dr["AdmissionStatus"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                AddressLine2 = Convert.ToString(dr["AddressLine2"]),
                                RouteId = Convert.ToInt32(dr["RouteId"]),
                                RouteName = Convert.ToString(dr["RouteName"]),
                                Cid = Convert.ToInt32(dr["Cid"]),
                                ConcessionName = Convert.ToString(dr["ConcessionName"]),
                                FeeGroupId = Convert.ToInt32(dr["FeeGroupId"]),
                                FeeGroup = Convert.ToString(dr["FeeGroup"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                NetPayable = Convert.ToInt32(dr["NetPayable"]),
                                Monthname = Convert.ToString(dr["Monthname"])
                            });

                        }
                    }
                    List<StudentFeeBO> objStudentFeeBOs = new List<StudentFeeBO>();
                    objStudentFeeBOs.Add(new StudentFeeBO
                    {
                        studentFeeList = objStudentFeeList,
                        payableList = objPayableList,
                        particularStudentRecordList = objParticularStudentRecordList
                    });
                    responseBO.responseCode = rCode;
                    // RecordCount adds the fee rows and payable rows but leaves out the student
                    // record table. For example, 12 fee rows plus 1 payable row give 13 no matter
                    // how many student rows came back.
                    responseBO.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count;
                    responseBO.responseObject = objStudentFeeBOs;
                    responseBO.responseMessage = rMessage;
                }
            }
            catch (Exception ex)
            {
                responseBO.responseCode = "0";
                responseBO.RecordCount = 0;
                responseBO.responseMessage = ex.Message;
            }
            return responseBO;
        }
    }
}
