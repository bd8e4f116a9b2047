/*
 * Saves, updates, changes the status of or lists security refund records through the
 * SaveUpdateGetSecurityRefund stored procedure. SaveUpdateGetSecurityRefund sends @Action and the
 * same twelve further input parameters for every action. Each of these is filled from the first
 * entry of the request's ObjectSecurityRefundList or with DBNull, depending on the Action, and
 * @Rcode and @Rmessage are added as outputs. When the procedure returns exactly one table, its
 * rows are mapped into BO.SecurityRefund objects and returned with the output code and message;
 * otherwise only the code and message come back. The class is reached through the shared instance
 * that _getInstance creates on first use, and exceptions become a response with code "0".
 */
using BusinessLayer.CommonClass;
using BusinessLayer.GALMEVIO.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    public class SecurityRefund
    {
        /// <summary>
        /// Holds the single instance returned by _getInstance; it stays null until first accessed.
        /// </summary>
        private static SecurityRefund objectSecurityRefund;
        /// <summary>
        /// Creates the instance on first read and returns the same object on every later read.
        /// </summary>
        public static SecurityRefund _getInstance
        {
            get
            {
                if (objectSecurityRefund == null)
                {
                    objectSecurityRefund = new SecurityRefund();
                }
                return objectSecurityRefund;
            }
        }
        public List<BO.SecurityRefund> objSecurityRefundList = new List<BO.SecurityRefund>();
        /// <summary>
        /// Every branch reads ObjectSecurityRefundList[0], so the request must carry at least one
        /// entry even for a listing; a null or empty list throws, and the catch returns code "0"
        /// with the exception message.
        /// </summary>
        public ResponseSecurityRefundBO SaveUpdateGetSecurityRefund(SecurityRefundBO objSecurityRefundBO)
        {
            // Starts null and is assigned on every path below; ds is created just after, so the
            // null check on it always passes and a response is always built.
            ResponseSecurityRefundBO response = null;
            try
            {
                Hashtable ht = new Hashtable();
                // The connection string is read from the "Setting" hashtable in application state,
                // which needs a current HTTP context holding that entry.
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tablename = { "SecurityRefund" };
                SpParameters sparam = new SpParameters(RdbmsType.SqlServer);
                // Action is matched through ToLower; every branch adds the same parameters in the
                // same order and differs only in which take request values and which are sent as
                // DBNull.
                sparam.Add("@Action", DbType.String, objSecurityRefundBO.Action, ParameterDirection.Input);
                if (objSecurityRefundBO.Action.ToLower() == "save")
                {
                    // A new record has no id yet, so DBNull is sent; save is the only action that
                    // passes DeactiveStudent and the value from CommonMethods.GetIPAddress.
                    sparam.Add("@SecurityRefundId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sparam.Add("@BranchId", DbType.Int32, objSecurityRefundBO.ObjectSecurityRefundList[0].BranchId, ParameterDirection.Input);
                    sparam.Add("@StudentId", DbType.Int32, objSecurityRefundBO.ObjectSecurityRefundList[0].StudentId, ParameterDirection.Input);
                    sparam.Add("@Status", DbType.String, objSecurityRefundBO.ObjectSecurityRefundList[0].Status, ParameterDirection.Input);
                    sparam.Add("@SecurityStatus", DbType.String, objSecurityRefundBO.ObjectSecurityRefundList[0].SecurityStatus, ParameterDirection.Input);
                    sparam.Add("@Amount", DbType.String, objSecurityRefundBO.ObjectSecurityRefundList[0].Amount, ParameterDirection.Input);
                    sparam.Add("@Remarks", DbType.String, objSecurityRefundBO.ObjectSecurityRefundList[0].Remarks, ParameterDirection.Input);
                    sparam.Add("@DeactiveStudent", DbType.String, objSecurityRefundBO.ObjectSecurityRefundList[0].DeactiveStudent, ParameterDirection.Input);
                    sparam.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sparam.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sparam.Add("@InsertedUserID", DbType.Int32, objSecurityRefundBO.ObjectSecurityRefundList[0].InsertedUserID, ParameterDirection.Input);
                    sparam.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objSecurityRefundBO.Action.ToLower() == "update")
                {
                    // Update identifies the row by SecurityRefundId and resends branch, student,
                    // status, amount and remarks, while SecurityStatus and DeactiveStudent go as
                    // DBNull.
                    sparam.Add("@SecurityRefundId", DbType.Int32, objSecurityRefundBO.ObjectSecurityRefundList[0].SecurityRefundId, ParameterDirection.Input);
                    sparam.Add("@BranchId", DbType.Int32, objSecurityRefundBO.ObjectSecurityRefundList[0].BranchId, ParameterDirection.Input);
                    sparam.Add("@StudentId", DbType.Int32, objSecurityRefundBO.ObjectSecurityRefundList[0].StudentId, ParameterDirection.Input);
                    sparam.Add("@Status", DbType.String, objSecurityRefundBO.ObjectSecurityRefundList[0].Status, ParameterDirection.Input);
                    sparam.Add("@SecurityStatus", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sparam.Add("@Amount", DbType.String, objSecurityRefundBO.ObjectSecurityRefundList[0].Amount, ParameterDirection.Input);
                    sparam.Add("@Remarks", DbType.String, objSecurityRefundBO.ObjectSecurityRefundList[0].Remarks, ParameterDirection.Input);
                    sparam.Add("@DeactiveStudent", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sparam.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sparam.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sparam.Add("@InsertedUserID", DbType.Int32, objSecurityRefundBO.ObjectSecurityRefundList[0].InsertedUserID, ParameterDirection.Input);
                    sparam.Add("@IPAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objSecurityRefundBO.Action.ToLower() == "statusupdate")
                {
                    // Status update sends only the refund id, the student id, the new
                    // SecurityStatus and the inserting user; every other input is DBNull.
                    sparam.Add("@SecurityRefundId", DbType.Int32, objSecurityRefundBO.ObjectSecurityRefundList[0].SecurityRefundId, ParameterDirection.Input);
                    sparam.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sparam.Add("@StudentId", DbType.Int32, objSecurityRefundBO.ObjectSecurityRefundList[0].StudentId, ParameterDirection.Input);
                    sparam.Add("@Status", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sparam.Add("@SecurityStatus", DbType.String, objSecurityRefundBO.ObjectSecurityRefundList[0].SecurityStatus, ParameterDirection.Input);
                    sparam.Add("@Amount", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sparam.Add("@Remarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sparam.Add("@DeactiveStudent", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sparam.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sparam.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sparam.Add("@InsertedUserID", DbType.Int32, objSecurityRefundBO.ObjectSecurityRefundList[0].InsertedUserID, ParameterDirection.Input);
                    sparam.Add("@IPAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    // Any other Action, including an unknown one, is treated as a listing filtered
                    // by branch and date range.
                    sparam.Add("@SecurityRefundId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sparam.Add("@BranchId", DbType.Int32, objSecurityRefundBO.ObjectSecurityRefundList[0].BranchId, ParameterDirection.Input);
                    sparam.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sparam.Add("@Status", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sparam.Add("@SecurityStatus", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sparam.Add("@Amount", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sparam.Add("@Remarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sparam.Add("@DeactiveStudent", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // Dates arrive day-first as dd-MM-yyyy and are rewritten year-first as
                    // yyyy-MM-dd with the invariant culture; any other layout or a null date
                    // throws and ends in the catch.
                    string txtConvertdFromDate = DateTime.ParseExact(objSecurityRefundBO.ObjectSecurityRefundList[0].FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture).ToString("yyyy-MM-dd");
                    string txtConvertdToDate = DateTime.ParseExact(objSecurityRefundBO.ObjectSecurityRefundList[0].ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture).ToString("yyyy-MM-dd");

                    sparam.Add("@FromDate", DbType.String, txtConvertdFromDate, ParameterDirection.Input);
                    sparam.Add("@ToDate", DbType.String, txtConvertdToDate, ParameterDirection.Input);
                    sparam.Add("@InsertedUserID", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sparam.Add("@IPAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // Both outputs are read through GetOutputParamValue only after ExecuteDataSet
                // returns.
                sparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The result table is named "SecurityRefund", and its rows are read by position as
                // ds.Tables[0].
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "SaveUpdateGetSecurityRefund", ds, tablename, sparam);
                string Rcode = Convert.ToString(sparam.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(sparam.GetOutputParamValue("@Rmessage"));
                List<BO.SecurityRefund> objSecurityRefundList = new List<BO.SecurityRefund>();
                if (ds != null)
                {
                    // Exactly one table counts as a result set even when it has no rows, giving
                    // RecordCount 0 and a wrapper around an empty list; zero or several tables
                    // give responseObject null.
                    if (ds.Tables.Count == 1)
                    {
                        // Each row maps into one BO.SecurityRefund; a missing column, or a null in
                        // SecurityRefundId, BranchId or StudentId, throws and the call falls to
                        // the catch.
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            objSecurityRefundList.Add(new BO.SecurityRefund()
                            {
                                SecurityRefundId = Convert.ToInt32(row["SecurityRefundId"]),
                                BranchId = Convert.ToInt32(row["BranchId"]),
                                BranchName = Convert.ToString(row["BranchName"]),
                                StudentId = Convert.ToInt32(row["StudentId"]),
                                AdmissionNumber = Convert.ToString(row["AdmissionNumber"]),
                                StudentName = Convert.ToString(row["StudentName"]),
                                FatherName = Convert.ToString(row["FatherName"]),
                                MotherName = Convert.ToString(row["MotherName"]),
                                ClassName = Convert.ToString(row["ClassName"]),
                                SectionName = Convert.ToString(row["SectionName"]),
                                RollNo = Convert.ToString(row["RollNo"]),
                                Status = Convert.ToString(row["Status"]),
                                Amount = Convert.ToString(row["Amount"]),
                                Remarks = Convert.ToString(row["Remarks"]),
                                DeactiveStudent = Convert.ToString(row["DeactiveStudent"]),
                                CreatedOn = Convert.ToString(row["CreatedOn"]),
                                SecurityStatus = Convert.ToString(row["SecurityStatus"]),
                                HostelNo = Convert.ToString(row["HostelNo"]),
                                HostelNoOldSecurity = Convert.ToString(row["HostelNoOldSecurity"]),
                            });
                        }
                        response = new ResponseSecurityRefundBO();
                        List<SecurityRefundBO> lstresult = new List<SecurityRefundBO>();
                        // The rows are wrapped in a single SecurityRefundBO inside a one-item
                        // list; five rows give one element whose ObjectSecurityRefundList has five
                        // entries, and RecordCount is 5.
                        lstresult.Add(new SecurityRefundBO()
                        {
                            ObjectSecurityRefundList = objSecurityRefundList,
                        });
                        response.responseCode = Rcode;
                        response.responseMessage = Rmessage;
                        response.RecordCount = ds.Tables[0].Rows.Count;
                        response.responseObject = lstresult;
                    }
                    else
                    {
                        // Code and message still come from the procedure, so an action that
                        // returns no table reports its outcome here.
                        response = new ResponseSecurityRefundBO();
                        response.responseCode = Rcode;
                        response.responseMessage = Rmessage;
                        response.RecordCount = 0;
                        response.responseObject = null;
                    }
                }
                return response;
            }
            catch (Exception ex)
            {
                // The catch replaces any partly built response and returns code "0" with the
                // exception message; RecordCount is not assigned on this path.
                response = new ResponseSecurityRefundBO();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }

        }
    }
}
