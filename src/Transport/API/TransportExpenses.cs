/*
 * Builds one call to the Transport.AddUpdateGetTransportExpenses stored procedure for a
 * transport-expense request and turns the first result table into a response object. The request's
 * Action string decides which input parameters carry values. The request's expensesList supplies
 * those values, and its loops keep only the last entry. Dates are taken in as dd-MM-yyyy and sent
 * year first, and dates read back are formatted as dd-MM-yyyy again. Every failure inside the
 * method is caught, including parse and conversion errors, and becomes a response with code "0"
 * and the exception message.
 */
using BusinessLayer.Transport.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;

using System.Web;
using System.Web.UI;
using System.Collections;

using BusinessLayer.CommonClass;
using BusinessLayer.Transport;

namespace BusinessLayer.Transport.API
{
    /// <summary>
    /// The method keeps all per-call data in locals. Each call creates its own executor, parameter
    /// set and dataset, so the shared instance carries no request data between calls.
    /// </summary>
    public class TransportExpenses
    {
        /// <summary>
        /// Backing field for the shared instance; it is null until _getInstance is first read.
        /// </summary>
        private static TransportExpenses objectTransportExpenses;
        /// <summary>
        /// Creates the instance on first access and returns that same object on every later access.
        /// </summary>
        public static TransportExpenses _getInstance
        {
            get
            {
                if (objectTransportExpenses == null)
                {
                    objectTransportExpenses = new TransportExpenses();
                }
                return objectTransportExpenses;
            }


        }



        public List<ExpensesList> objExpensesList { get; set; } = null;







        public BusinessLayer.Transport.BO.ResponseTransportExpensesBO SaveUpdateGetTransportExpenses(TransportExpensesBO objTransportExpensesBO)
        {


            BusinessLayer.Transport.BO.ResponseTransportExpensesBO objResponse = new BusinessLayer.Transport.BO.ResponseTransportExpensesBO();
            try
            {


                // Filled by ExecuteDataSet; the result mapping reads only Tables[0].
                DataSet dsItems = new DataSet();
                System.Collections.Hashtable hshOutput = new System.Collections.Hashtable();
                // The connection string comes from the application-level Setting hashtable, so the
                // method needs HttpContext.Current, which is only present while a request is being
                // served. Without it this lookup throws and the catch reports the error.
                var _db = new CommandExecutor((string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                // Name given to the table filled from the procedure's result; the mapping below
                // still reaches it by index 0.
                string[] tableName = { "Transport Master" };

                SpParameters objSpParameters = new dal.SpParameters(RdbmsType.SqlServer);
                // These hold values copied out of expensesList. If the list is empty they keep
                // these defaults, so empty strings and 0 ids are sent. In save and update, an
                // empty Billdate then makes ParseExact throw.
                string ExpensesType = "";
                string DriverName = "";
                string ConductorName = "";
                string BillCopyFile = "";
                string Billdate = "";
                string RepairCompanyName = "";
                string VerifyBy = "";
                string Quantity = "";
                string Remarks = "";
                string IsActive = "";
                string MeterReading = "";
                string ExpensesAmount = "";
                int Id = 0;
                int TransportId = 0;

                // @Action is added once before the branches, so every request carries it whatever
                // its value.
                objSpParameters.Add("@Action", DbType.String, objTransportExpensesBO.Action, ParameterDirection.Input);



                // get passes a value only for @TransportId; every other input is DBNull.
                if (objTransportExpensesBO.Action.ToLower() == "get")
                {
                    // Only TransportId is taken, and with several entries the last one's id wins.
                    // An empty list leaves it 0, and a null list throws into the catch.
                    foreach (var i in objTransportExpensesBO.expensesList)
                    {
                        TransportId = i.TransportId;

                    }

                    objSpParameters.Add("@TransportId", DbType.Int32, TransportId, ParameterDirection.Input);
                    objSpParameters.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ExpensesType", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ExpensesAmount", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@DriverName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ConductorName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@MeterReading", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BillCopyFile", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Billdate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@RepairCompanyName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@VerifyBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Quantity", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Remarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ipAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@fromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@toDate", DbType.String, DBNull.Value, ParameterDirection.Input);

                }
                else if (objTransportExpensesBO.Action.ToLower() == "update")
                {
                    // update copies every editable field from the list. Only the last entry
                    // survives the loop, so one call sends the fields of a single entry,
                    // identified by its Id.
                    foreach (var i in objTransportExpensesBO.expensesList)
                    {
                        MeterReading = i.MeterReading;
                        ExpensesAmount = i.ExpensesAmount;
                        Id = i.Id;
                        TransportId = i.TransportId;
                        ExpensesType = i.ExpensesType;
                        Quantity = i.Quantity;
                        DriverName = i.DriverName;
                        IsActive = i.IsActive;
                        ConductorName = i.ConductorName;
                        BillCopyFile = i.BillCopyFile;
                        Billdate = i.Billdate;
                        RepairCompanyName = i.RepairCompanyName;
                        VerifyBy = i.VerifyBy;

                        Remarks = i.Remarks;
                        IsActive = i.IsActive;

                    }

                    objSpParameters.Add("@TransportId", DbType.Int32, TransportId, ParameterDirection.Input);
                    objSpParameters.Add("@Id", DbType.Int32, Id, ParameterDirection.Input);
                    objSpParameters.Add("@ExpensesType", DbType.String, ExpensesType, ParameterDirection.Input);
                    objSpParameters.Add("@ExpensesAmount", DbType.String, ExpensesAmount, ParameterDirection.Input);
                    objSpParameters.Add("@DriverName", DbType.String, DriverName, ParameterDirection.Input);
                    objSpParameters.Add("@ConductorName", DbType.String, ConductorName, ParameterDirection.Input);
                    objSpParameters.Add("@MeterReading", DbType.String, MeterReading, ParameterDirection.Input);


                    objSpParameters.Add("@BillCopyFile", DbType.String, BillCopyFile, ParameterDirection.Input);

                    // Billdate must match dd-MM-yyyy exactly under the invariant culture, and the
                    // parsed date is resent year first. For example, a day 09, month 11 input ends
                    // as yyyy-11-09. A missing or differently formatted date throws
                    // FormatException, which stops the call before the procedure runs.
                    DateTime dt3 = DateTime.ParseExact(Billdate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    objSpParameters.Add("@Billdate", DbType.String, dt3.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    objSpParameters.Add("@RepairCompanyName", DbType.String, RepairCompanyName, ParameterDirection.Input);
                    objSpParameters.Add("@VerifyBy", DbType.String, VerifyBy, ParameterDirection.Input);
                    objSpParameters.Add("@Quantity", DbType.String, Quantity, ParameterDirection.Input);
                    // CreatedBy comes from the request wrapper, not from the list entry.
                    objSpParameters.Add("@CreatedBy", DbType.Int32, objTransportExpensesBO.CreatedBy, ParameterDirection.Input);
                    objSpParameters.Add("@Remarks", DbType.String, Remarks, ParameterDirection.Input);



                    // Only update and save send the caller's IP address from
                    // CommonMethods.GetIPAddress; the other actions send DBNull here.
                    objSpParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    objSpParameters.Add("@fromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@toDate", DbType.String, DBNull.Value, ParameterDirection.Input);


                    // The status text becomes an integer flag: "active" in any letter case gives
                    // 1, and every other value, an empty string included, gives 0. A null IsActive
                    // throws on ToLower.
                    if (IsActive.ToLower() == "active")
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);

                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);

                    }
                }


                else if (objTransportExpensesBO.Action.ToLower() == "save")
                {

                    // save sends the same fields as update, except that @Id is DBNull rather than
                    // an entry's Id.
                    foreach (var i in objTransportExpensesBO.expensesList)
                    {
                        TransportId = i.TransportId;
                        ExpensesType = i.ExpensesType;
                        Quantity = i.Quantity;
                        DriverName = i.DriverName;
                        ConductorName = i.ConductorName;
                        MeterReading = i.MeterReading;
                        BillCopyFile = i.BillCopyFile;
                        Billdate = i.Billdate;
                        RepairCompanyName = i.RepairCompanyName;
                        VerifyBy = i.VerifyBy;
                        ExpensesAmount = i.ExpensesAmount;
                        Remarks = i.Remarks;
                        IsActive = i.IsActive;
                    }

                    objSpParameters.Add("@TransportId", DbType.Int32, TransportId, ParameterDirection.Input);
                    objSpParameters.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ExpensesType", DbType.String, ExpensesType, ParameterDirection.Input);
                    objSpParameters.Add("@ExpensesAmount", DbType.String, ExpensesAmount, ParameterDirection.Input);

                    objSpParameters.Add("@DriverName", DbType.String, DriverName, ParameterDirection.Input);
                    objSpParameters.Add("@ConductorName", DbType.String, ConductorName, ParameterDirection.Input);
                    objSpParameters.Add("@MeterReading", DbType.String, MeterReading, ParameterDirection.Input);



                    objSpParameters.Add("@BillCopyFile", DbType.String, BillCopyFile, ParameterDirection.Input);

                    // Same dd-MM-yyyy to yyyy-MM-dd conversion as update, with the same failure on
                    // a malformed or empty date.
                    DateTime dt3 = DateTime.ParseExact(Billdate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    objSpParameters.Add("@Billdate", DbType.String, dt3.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    objSpParameters.Add("@RepairCompanyName", DbType.String, RepairCompanyName, ParameterDirection.Input);
                    objSpParameters.Add("@VerifyBy", DbType.String, VerifyBy, ParameterDirection.Input);
                    objSpParameters.Add("@Quantity", DbType.String, Quantity, ParameterDirection.Input);

                    objSpParameters.Add("@CreatedBy", DbType.Int32, objTransportExpensesBO.CreatedBy, ParameterDirection.Input);
                    objSpParameters.Add("@Remarks", DbType.String, Remarks, ParameterDirection.Input);



                    objSpParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    objSpParameters.Add("@fromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@toDate", DbType.String, DBNull.Value, ParameterDirection.Input);

                    if (IsActive.ToLower() == "active")
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);

                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);

                    }
                }

                // These later checks are separate ifs rather than part of the else-if chain. Each
                // one compares Action to a different literal, so at most one branch adds
                // parameters on any call.
                if (objTransportExpensesBO.Action.ToLower() == "getbetweendate")
                {
                    // Only the transport id is taken from the list, the last entry's if there are
                    // several.
                    foreach (var i in objTransportExpensesBO.expensesList)
                    {
                        TransportId = i.TransportId;

                    }

                    objSpParameters.Add("@TransportId", DbType.Int32, TransportId, ParameterDirection.Input);
                    objSpParameters.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ExpensesType", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ExpensesAmount", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@DriverName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ConductorName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@MeterReading", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BillCopyFile", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Billdate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@RepairCompanyName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@VerifyBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Quantity", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Remarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ipAddress", DbType.String, DBNull.Value, ParameterDirection.Input);

                    // The range comes from FromDate and ToDate on the request wrapper, not from
                    // the list. Both must be dd-MM-yyyy and are sent as yyyy-MM-dd; a bad value
                    // throws before execution.
                    DateTime dt1 = DateTime.ParseExact(objTransportExpensesBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    DateTime dt2 = DateTime.ParseExact(objTransportExpensesBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);

                    objSpParameters.Add("@fromDate", DbType.String, dt1.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    objSpParameters.Add("@toDate", DbType.String, dt2.ToString("yyyy-MM-dd"), ParameterDirection.Input);

                }
                // Same parameters as getbetweendate, except that FromDate and ToDate are passed on
                // as received, with no parsing or reformatting. Their format is therefore whatever
                // the caller sent.
                if (objTransportExpensesBO.Action.ToLower() == "getbetweendatewithtransport")
                {
                    foreach (var i in objTransportExpensesBO.expensesList)
                    {
                        TransportId = i.TransportId;

                    }

                    objSpParameters.Add("@TransportId", DbType.Int32, TransportId, ParameterDirection.Input);
                    objSpParameters.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ExpensesType", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ExpensesAmount", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@DriverName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ConductorName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@MeterReading", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BillCopyFile", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Billdate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@RepairCompanyName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@VerifyBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Quantity", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Remarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ipAddress", DbType.String, DBNull.Value, ParameterDirection.Input);

                    objSpParameters.Add("@fromDate", DbType.String, objTransportExpensesBO.FromDate, ParameterDirection.Input);
                    objSpParameters.Add("@toDate", DbType.String, objTransportExpensesBO.ToDate , ParameterDirection.Input);

                }

                // changestatus sends Id, TransportId and the status flag. All descriptive fields,
                // the IP address and the date range are DBNull.
                if (objTransportExpensesBO.Action.ToLower() == "changestatus")
                {

                    foreach (var i in objTransportExpensesBO.expensesList)
                    {
                        Id = i.Id;
                        IsActive = i.IsActive;
                        TransportId = i.TransportId;

                    }

                    objSpParameters.Add("@TransportId", DbType.Int32, TransportId, ParameterDirection.Input);
                    objSpParameters.Add("@Id", DbType.Int32, Id, ParameterDirection.Input);
                    objSpParameters.Add("@ExpensesType", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ExpensesAmount", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@DriverName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ConductorName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@MeterReading", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BillCopyFile", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Billdate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@RepairCompanyName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@VerifyBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Quantity", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Remarks", DbType.String, DBNull.Value, ParameterDirection.Input);

                    // Same mapping as update and save: "active" gives 1, anything else gives 0.
                    if (IsActive.ToLower() == "active")
                    { objSpParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input); }
                    else
                    { objSpParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input); }


                    objSpParameters.Add("@ipAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@fromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@toDate", DbType.String, DBNull.Value, ParameterDirection.Input);

                }

                // The procedure reports its outcome through these two outputs, which are read
                // after ExecuteDataSet returns.
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // Runs the procedure once per call, whether or not the action was recognised, and
                // fills dsItems.
                _db.ExecuteDataSet(CommandType.StoredProcedure, "Transport.AddUpdateGetTransportExpenses", dsItems, tableName, objSpParameters);


                List<ExpensesList> objExpensesList = new List<ExpensesList>();
                // Convert.ToString turns the returned output value into text, so responseCode
                // holds the procedure's number as a string.
                string code = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                // dsItems was created at the start of the method, so this test passes. Tables[0]
                // must exist; otherwise the indexer throws and the catch reports it.
                if (dsItems != null)
                {
                    if (dsItems.Tables[0].Rows.Count > 0)


                    {
                        // Each row becomes one ExpensesList, with columns read by name, so a
                        // renamed or absent column throws. Integer and date columns holding DBNull
                        // throw in Convert, while text columns holding DBNull become empty
                        // strings.
                        foreach (DataRow dr in dsItems.Tables[0].Rows)
                        {
                            {
                                // Billdate is read as a date and written back as dd-MM-yyyy, the
                                // same format that the save and update branches parse.
                                objExpensesList.Add(new BusinessLayer.Transport.BO.ExpensesList
                                {
                                    Id = Convert.ToInt32(dr["Id"]),
                                    BranchId = Convert.ToInt32(dr["BranchId"]),
                                    BranchName = Convert.ToString(dr["BranchName"]),
                                    ExpensesType = Convert.ToString(dr["ExpensesType"]),
                                    ExpensesTypeName = Convert.ToString(dr["ExpensesTypeName"]),
                                    ExpensesAmount = Convert.ToString(dr["ExpensesAmount"]),
                                    DriverName = Convert.ToString(dr["DriverName"]),
                                    TransportId = Convert.ToInt32(dr["TransportId"]),
                                    TransportName = Convert.ToString(dr["TransportName"]),
                                    ConductorName = Convert.ToString(dr["ConductorName"]),
                                    MeterReading = Convert.ToString(dr["MeterReading"]),
                                    BillCopyFile = Convert.ToString(dr["BillCopyFile"]),
                                    Billdate = Convert.ToDateTime(dr["Billdate"]).ToString("dd-MM-yyyy"),
                                    RepairCompanyName = Convert.ToString(dr["RepairCompanyName"]),
                                    VerifyBy = Convert.ToString(dr["VerifyBy"]),
                                    Quantity = Convert.ToString(dr["Quantity"]),
                                    Remarks = Convert.ToString(dr["Remarks"]),
                                    IsActive = Convert.ToString(dr["IsActive"])
                                });


                            }

                        }

                        // All rows go into a single TransportExpensesBO wrapper, so responseObject
                        // is a one-element list.
                        List<TransportExpensesBO> objTransportExpensesBOList = new List<TransportExpensesBO>();
                        objTransportExpensesBOList.Add(new TransportExpensesBO
                        {
                            expensesList = objExpensesList,


                        });
                        objResponse.responseCode = code;
                        // RecordCount is the number of rows in the first table; for example, 3
                        // rows give 3.
                        objResponse.RecordCount = dsItems.Tables[0].Rows.Count;

                        objResponse.responseObject = objTransportExpensesBOList;
                        objResponse.responseMessage = message;
                    }

                    else
                    {
                        // With no rows, the procedure's @Rcode and @Rmessage are replaced by code
                        // "0" and this fixed message, and no responseObject is assigned. This
                        // holds for save, update and changestatus as well as for the lookups.
                        objResponse.responseMessage = "No Record exist";
                        objResponse.RecordCount = 0;
                        objResponse.responseCode = "0";
                    }

                }
            }


            catch (Exception ex)
            {
                // Any exception ends here with code "0" and the exception text, whether it came
                // from parsing, a missing request context, database access or row conversion.
                // Nothing is rethrown.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
    }

}
