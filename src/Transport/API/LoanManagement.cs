/*
 * Reads or changes vehicle loan records through one stored procedure,
 * Transport.AddUpdateGetTransportLoan, chosen by the request's Action: get, save, update, delete
 * or notificationstatus. Action is compared in lowercase and decides which request fields are sent
 * as values and which go as DBNull. Every branch copies values from the request's
 * loanManagementList in a loop, so the last item in the list decides what is sent. Whatever rows
 * the procedure returns are mapped back into LoanManagementList entries and wrapped in a single
 * LoanManagementBO. Callers use the shared instance from _getInstance, the connection string comes
 * from ASP.NET application state, and any exception inside the call comes back as code "0" with
 * its message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Data;
using dal;
using System.Data.SqlClient;
using System.Globalization;
using BusinessLayer.CommonClass;
using BusinessLayer.Transport.BO;
namespace BusinessLayer.Transport.API
{
    public class LoanManagement
    {

        /// <summary>
        /// Holds the shared instance; it stays null until _getInstance is first read.
        /// </summary>
        static LoanManagement objectLoanManagement;
        /// <summary>
        /// Creates the instance on first access and returns the same object on every later call.
        /// </summary>
        public static LoanManagement _getInstance
        {
            get
            {
                if (LoanManagement.objectLoanManagement == null)
                {
                    LoanManagement.objectLoanManagement = new LoanManagement();
                }

                return LoanManagement.objectLoanManagement;
            }
        }

        public List<LoanManagementList> objLoanManagementList { get; set; }

        public ResponseLoanManagementBO AddUpdateDeleteGetTransportLoan(LoanManagementBO objLoanManagementBO)
        {
            ResponseLoanManagementBO objResponse = new ResponseLoanManagementBO();
            try
            {
                DataSet dataSet = new DataSet();
                Hashtable outParam = new Hashtable();
                CommandExecutor ex = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // The result table is named LoanMaster, but the mapping below reads it by index 0.
                String[] tablename = { "LoanMaster" };

                SpParameters param2 = new SpParameters(RdbmsType.SqlServer);
                // These locals are the values sent when loanManagementList is empty: "" for the
                // text fields and 0 for the numbers. For example, an empty list under update sends
                // Id 0 and TransportId 0.
                string LoanStartDate = "";
                string LoanEndDate = "";
                string LoanCordinator = "";
                string CordinatorContactNo = "";
                string NotificationStatus = "";
                string Bankname = "";
                string DueDate = "";
                string LoanDuration = "";
                int NotificationDay = 0;
                int TransportId = 0;
                int Id = 0;
                double ExShowRoomAmount = 0;
                double LoanAmount = 0;
                double PermonthInstallment = 0;
                // @Action is sent exactly as the caller wrote it, while branch selection uses the
                // lowercase form. "Save" therefore takes the save branch and still reaches the
                // procedure as "Save".
                param2.Add("@Action", DbType.String, objLoanManagementBO.Action, ParameterDirection.Input);
                // Get sends only TransportId and BranchId as real values, and every loan field
                // goes as DBNull.
                if (objLoanManagementBO.Action.ToLower() == "get")
                {
                    // Only the last item's TransportId survives the loop. Items with TransportId 4
                    // and then 7 send 7, and an empty list sends 0.
                    foreach (LoanManagementList item in objLoanManagementBO.loanManagementList)
                    {
                        TransportId = item.TransportId;
                    }
                    param2.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@TransportId", DbType.Int32, TransportId, ParameterDirection.Input);
                    param2.Add("@ExShowRoomAmount", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@LoanAmount", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@LoanDuration", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@PermonthInstallment", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@DueDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@Bankname", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@LoanStartDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@LoanEndDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@LoanCordinator", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@CordinatorContactNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@NotificationDay", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@NotificationStatus", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@BranchId", DbType.Int32, objLoanManagementBO.BranchId, ParameterDirection.Input);
                    param2.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objLoanManagementBO.Action.ToLower() == "save")
                {
                    // Save copies every loan field from the last item except Id, which is sent as
                    // DBNull below.
                    foreach (LoanManagementList item in objLoanManagementBO.loanManagementList)
                    {
                        
                        TransportId = item.TransportId;
                        LoanStartDate = item.LoanStartDate;
                        LoanEndDate = item.LoanEndDate;
                        LoanCordinator = item.LoanCordinator;
                        CordinatorContactNo = item.CordinatorContactNo;
                        NotificationStatus = item.NotificationStatus;
                        LoanDuration = item.LoanDuration;
                        NotificationDay = item.NotificationDay;
                        ExShowRoomAmount = item.ExShowRoomAmount;
                        LoanAmount = item.LoanAmount;
                        PermonthInstallment = item.PermonthInstallment;
                        Bankname = item.Bankname;
                        DueDate = item.DueDate;

                    }
                    // Save passes a null @Id, while update and delete pass the item's Id.
                    param2.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@TransportId", DbType.Int32, TransportId, ParameterDirection.Input);
                    param2.Add("@ExShowRoomAmount", DbType.Decimal, ExShowRoomAmount, ParameterDirection.Input);
                    param2.Add("@LoanAmount", DbType.Decimal, LoanAmount, ParameterDirection.Input);
                    param2.Add("@LoanDuration", DbType.String, LoanDuration, ParameterDirection.Input);
                    param2.Add("@PermonthInstallment", DbType.Decimal, PermonthInstallment, ParameterDirection.Input);
                    param2.Add("@Bankname", DbType.String, Bankname, ParameterDirection.Input);
                    // An empty or null date adds no @DueDate parameter at all. A non-empty one
                    // must match dd-MM-yyyy exactly, with two-digit day and month, four-digit year
                    // and dashes. Otherwise ParseExact throws a FormatException, which ends the
                    // call with code "0". The parsed date is sent as yyyy-MM-dd text.
                    if (!string.IsNullOrEmpty(DueDate))
                    {
                        DateTime dtDueDate = DateTime.ParseExact(DueDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        param2.Add("@DueDate", DbType.String, dtDueDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    // Same rule as the due date: skipped when empty, parsed as dd-MM-yyyy, sent as
                    // yyyy-MM-dd.
                    if (!string.IsNullOrEmpty(LoanStartDate))
                    {
                        DateTime dtLoanStartDate = DateTime.ParseExact(LoanStartDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        param2.Add("@LoanStartDate", DbType.String, dtLoanStartDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    // Same rule for the end date. No check here compares it with the start date.
                    if (!string.IsNullOrEmpty(LoanEndDate))
                    {
                        DateTime dtLoanEndDate = DateTime.ParseExact(LoanEndDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        param2.Add("@LoanEndDate", DbType.String, dtLoanEndDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    param2.Add("@LoanCordinator", DbType.String, LoanCordinator, ParameterDirection.Input);
                    param2.Add("@CordinatorContactNo", DbType.String, CordinatorContactNo, ParameterDirection.Input);
                    param2.Add("@NotificationDay", DbType.Int32, NotificationDay, ParameterDirection.Input);
                    // CreatedBy comes from the request object, not from the list item, and is sent
                    // on save and update only.
                    param2.Add("@CreatedBy", DbType.Int32, objLoanManagementBO.CreatedBy, ParameterDirection.Input);
                    param2.Add("@BranchId", DbType.Int32, objLoanManagementBO.BranchId, ParameterDirection.Input);
                    // Records the caller's address through CommonMethods.GetIPAddress for save and
                    // update. The other actions send DBNull.
                    param2.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    // The text status becomes an integer flag. "Active" in any letter case gives
                    // 1, and anything else, including "", gives 0. A null status makes ToLower
                    // throw, which ends in the catch.
                    if (NotificationStatus.ToLower() == "active")
                    {
                        param2.Add("@NotificationStatus", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        param2.Add("@NotificationStatus", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }
                else if (objLoanManagementBO.Action.ToLower() == "update")
                {
                    // Update copies the same fields as save and also takes Id from the last item.
                    foreach (LoanManagementList item in objLoanManagementBO.loanManagementList)
                    {
                        Id = item.Id;
                        TransportId = item.TransportId;
                        LoanStartDate = item.LoanStartDate;
                        LoanEndDate = item.LoanEndDate;
                        LoanCordinator = item.LoanCordinator;
                        CordinatorContactNo = item.CordinatorContactNo;
                        NotificationStatus = item.NotificationStatus;
                        LoanDuration = item.LoanDuration;
                        NotificationDay = item.NotificationDay;
                        ExShowRoomAmount = item.ExShowRoomAmount;
                        LoanAmount = item.LoanAmount;
                        PermonthInstallment = item.PermonthInstallment;
                        Bankname = item.Bankname;
                        DueDate = item.DueDate;
                    }
                    // Id identifies the loan row to change, and it is 0 when the list was empty.
                    param2.Add("@Id", DbType.Int32, Id, ParameterDirection.Input);
                    param2.Add("@TransportId", DbType.Int32, TransportId, ParameterDirection.Input);
                    param2.Add("@ExShowRoomAmount", DbType.Decimal, ExShowRoomAmount, ParameterDirection.Input);
                    param2.Add("@LoanAmount", DbType.Decimal, LoanAmount, ParameterDirection.Input);
                    param2.Add("@LoanDuration", DbType.String, LoanDuration, ParameterDirection.Input);
                    param2.Add("@PermonthInstallment", DbType.Decimal, PermonthInstallment, ParameterDirection.Input);
                    param2.Add("@Bankname", DbType.String, Bankname, ParameterDirection.Input);
                    // Same date rules as save: empty dates add no parameter, and non-empty ones
                    // must be dd-MM-yyyy.
                    if (!string.IsNullOrEmpty(DueDate))
                    {
                        DateTime dtDueDate = DateTime.ParseExact(DueDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        param2.Add("@DueDate", DbType.String, dtDueDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    if (!string.IsNullOrEmpty(LoanStartDate))
                    {
                        DateTime dtLoanStartDate = DateTime.ParseExact(LoanStartDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        param2.Add("@LoanStartDate", DbType.String, dtLoanStartDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    if (!string.IsNullOrEmpty(LoanEndDate))
                    {
                        DateTime dtLoanEndDate = DateTime.ParseExact(LoanEndDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        param2.Add("@LoanEndDate", DbType.String, dtLoanEndDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    // The remaining update parameters mirror the save branch, so both send one set
                    // of names to the procedure.
                    param2.Add("@LoanCordinator", DbType.String, LoanCordinator, ParameterDirection.Input);
                    param2.Add("@CordinatorContactNo", DbType.String, CordinatorContactNo, ParameterDirection.Input);
                    param2.Add("@NotificationDay", DbType.Int32, NotificationDay, ParameterDirection.Input);
                    param2.Add("@CreatedBy", DbType.Int32, objLoanManagementBO.CreatedBy, ParameterDirection.Input);
                    param2.Add("@BranchId", DbType.Int32, objLoanManagementBO.BranchId, ParameterDirection.Input);
                    param2.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    // Same mapping as save: "active" in any case gives 1, and anything else gives
                    // 0.
                    if (NotificationStatus.ToLower() == "active")
                    {
                        param2.Add("@NotificationStatus", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        param2.Add("@NotificationStatus", DbType.Int32, 0, ParameterDirection.Input);
                    }

                }
                else if (objLoanManagementBO.Action.ToLower() == "delete")
                {
                    // Delete takes Id and TransportId from the last item. Apart from BranchId,
                    // every other input goes as DBNull.
                    foreach (LoanManagementList item in objLoanManagementBO.loanManagementList)
                    {
                        Id = item.Id;
                        TransportId = item.TransportId;
                    }
                    param2.Add("@Id", DbType.Int32, Id, ParameterDirection.Input);
                    param2.Add("@TransportId", DbType.Int32, TransportId, ParameterDirection.Input);
                    param2.Add("@ExShowRoomAmount", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@LoanAmount", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@LoanDuration", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@PermonthInstallment", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@DueDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@Bankname", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@LoanStartDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@LoanEndDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@LoanCordinator", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@CordinatorContactNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@NotificationDay", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@NotificationStatus", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@BranchId", DbType.Int32, objLoanManagementBO.BranchId, ParameterDirection.Input);
                    param2.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objLoanManagementBO.Action.ToLower() == "notificationstatus")
                {
                    // Notificationstatus sends Id, TransportId and the status flag. The loan
                    // amounts, dates and coordinator fields go as DBNull.
                    foreach (LoanManagementList item in objLoanManagementBO.loanManagementList)
                    {
                        Id = item.Id;
                        TransportId = item.TransportId;
                        NotificationStatus = item.NotificationStatus;
                    }
                    param2.Add("@Id", DbType.Int32, Id, ParameterDirection.Input);
                    param2.Add("@TransportId", DbType.Int32, TransportId, ParameterDirection.Input);
                    param2.Add("@ExShowRoomAmount", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@LoanAmount", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@LoanDuration", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@PermonthInstallment", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@DueDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@Bankname", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@LoanStartDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@LoanEndDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@LoanCordinator", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@CordinatorContactNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@NotificationDay", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    // The same case-insensitive "active" check as save and update decides between
                    // 1 and 0.
                    if (NotificationStatus.ToLower() == "active")
                    {
                        param2.Add("@NotificationStatus", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        param2.Add("@NotificationStatus", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    param2.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param2.Add("@BranchId", DbType.Int32, objLoanManagementBO.BranchId, ParameterDirection.Input);
                    param2.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);

                }
                // The two output parameters are added after the branch-specific inputs, so every
                // action ends with the same @Rmessage and @Rcode slots.
                param2.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                param2.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                // Runs the procedure and loads whatever it returns into the DataSet under the
                // LoanMaster table name.
                ex.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "Transport.AddUpdateGetTransportLoan", dataSet, tablename, param2);
                // The list stays empty when the procedure returns no rows, which is still a valid
                // response below.
                List<LoanManagementList> objLoanManagementList = new List<LoanManagementList>();
                // The output values are read as text. The Int16 @Rcode becomes a string such as
                // "1", and a null output becomes "".
                string responseCode = Convert.ToString(param2.GetOutputParamValue("@Rcode"));
                String responseMessage = Convert.ToString(param2.GetOutputParamValue("@Rmessage"));
                if (dataSet != null)
                {
                    // Zero rows is not treated as missing data here. The response still carries
                    // the procedure's own code and message with an empty list and a count of 0.
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dataSet.Tables[0].Rows)
                        {
                            // Numeric and date columns are converted without DBNull checks, so a
                            // null in any of them throws and discards the whole result through the
                            // catch. Dates come back as dd-MM-yyyy, the format that save and
                            // update parse, so a fetched record can be posted back unchanged.
                            // NotificationStatus is passed through as stored text, with no mapping
                            // from the flag.
                            objLoanManagementList.Add(new LoanManagementList
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                TransportId = Convert.ToInt32(dr["TransportId"]),
                                TransportName = Convert.ToString(dr["TransportName"]),
                                TransportNo = Convert.ToString(dr["TransportNo"]),
                                ExShowRoomAmount = Convert.ToDouble(dr["ExShowRoomAmount"]),
                                LoanAmount = Convert.ToDouble(dr["LoanAmount"]),
                                LoanDuration = Convert.ToString(dr["LoanDuration"]),
                                PermonthInstallment = Convert.ToDouble(dr["PermonthInstallment"]),
                                DueDate = Convert.ToDateTime(dr["DueDate"]).ToString("dd-MM-yyyy"),
                                Bankname = Convert.ToString(dr["Bankname"]),
                                LoanStartDate = Convert.ToDateTime(dr["LoanStartDate"]).ToString("dd-MM-yyyy"),
                                LoanEndDate = Convert.ToDateTime(dr["LoanEndDate"]).ToString("dd-MM-yyyy"),
                                LoanCordinator = Convert.ToString(dr["LoanCordinator"]),
                                CordinatorContactNo = Convert.ToString(dr["CordinatorContactNo"]),
                                NotificationDay = Convert.ToInt32(dr["NotificationDay"]),
                                NotificationStatus = Convert.ToString(dr["NotificationStatus"]),

                            });
                        }
                        
                    }
                    // The list is wrapped in a single LoanManagementBO, so responseObject always
                    // has one element on a completed call.
                    List<LoanManagementBO> objLoanManagementBOList = new List<LoanManagementBO>();
                    objLoanManagementBOList.Add(new LoanManagementBO
                    {
                        loanManagementList = objLoanManagementList
                    });
                    objResponse.responseCode = responseCode;
                    // RecordCount is the row count of the first table, for example 2 rows give 2
                    // and an empty result gives 0.
                    objResponse.RecordCount = dataSet.Tables[0].Rows.Count;
                    objResponse.responseObject = objLoanManagementBOList;
                    objResponse.responseMessage = responseMessage;
                }

            }
            catch (Exception ex)
            {
                // Every failure caught here, from a null Action to a bad date or a null column,
                // gives code "0", a count of 0 and the exception text, with responseObject left
                // unset.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            // Returns the response in every case; this method does not rethrow exceptions to the
            // caller.
            return objResponse;
        }

    }
}
