/*
 * Sends one call to the [Mess].[SaveUpdateGetGuest] stored procedure for guest records and turns
 * its first result table into a response object. A caller takes the shared instance from
 * _getInstance and passes a GuestMasterBO. Its Action string ("save", "get", "getreport", "update"
 * or "changestatus") decides which fields are sent as values and which are sent as DBNull. The
 * optional date range is sent for every action. The procedure's @Rcode and @Rmessage outputs reach
 * the response only when rows come back. Any exception, including date-parse and column-conversion
 * failures, is caught and returned as responseCode "0" with the exception text.
 */
using BusinessLayer.Mess.BO;
using System;
using System.Collections.Generic;
using static BusinessLayer.CommonClass.CommonMethods;
using dal;
using System.Data;
using System.Collections;
using BusinessLayer.CommonClass;
using System.Web;
using System.Web.UI.WebControls;

namespace BusinessLayer.Mess.API
{
    public class GuestMaster
    {
        /// <summary>
        /// Static, so the one instance made by _getInstance is kept and shared by every caller in
        /// the application domain.
        /// </summary>
        private static GuestMaster guestMaster;

        /// <summary>
        /// Creates the instance on first read and returns the same one afterwards.
        /// </summary>
        public static GuestMaster _getInstance
        {
            get
            {
                if (guestMaster == null)
                {
                    guestMaster = new GuestMaster();
                }
                return guestMaster;
            }
        }

        public List<GuestMasterBO> objGuestMasterBOList { get; set; }

        /// <summary>
        /// Never throws to the caller: every outcome comes back in the ResponseGuestMasterBO.
        /// responseCode "0" with RecordCount 0 marks both the no-rows case and the exception case.
        /// The two are told apart only by responseMessage.
        /// </summary>
        public ResponseGuestMasterBO AddUpdateGetMessGuestMaster(GuestMasterBO objGuestMasterBO)
        {
            ResponseGuestMasterBO objResponseGuestMasterBO = new ResponseGuestMasterBO();
            try
            {
                Hashtable ht = new Hashtable();
                // Reads the connection string from a Hashtable stored under "Setting" in the
                // ASP.NET application state. It therefore needs a live HttpContext; outside a
                // request, HttpContext.Current is null, and the resulting exception is reported
                // through the catch block.
                CommandExecutor ce = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                // Gives the single expected result table its name in the DataSet. The mapping
                // below still reads it by index 0, so renaming it does not affect parsing.
                string[] tableNames = { "Guest Master"};
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@Action", DbType.String, objGuestMasterBO.Action, ParameterDirection.Input);
                // If either date is given, both are parsed, so both must then be in exact
                // dd-MM-yyyy form. Otherwise ParseExact throws and the catch reports the exception
                // message. InvariantCulture keeps the parse independent of the server's regional
                // settings.
                if (!string.IsNullOrEmpty(objGuestMasterBO.FromDate) ||!string.IsNullOrEmpty(objGuestMasterBO.ToDate))
                {
                    DateTime result = DateTime.ParseExact(objGuestMasterBO.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime resultTo = DateTime.ParseExact(objGuestMasterBO.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    // Dates are passed as yyyy-MM-dd text rather than as DateTime values. A
                    // day-month-year input is reordered to year-month-day before it reaches the
                    // procedure.
                    spParameters.Add("@FromDate", DbType.String, result.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    spParameters.Add("@ToDate", DbType.String, resultTo.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    // When both dates are empty, the parameters are still declared, with DBNull,
                    // so every action sends @FromDate and @ToDate.
                    spParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // Action is lower-cased before each comparison, so matching ignores case. A null
                // Action throws here and is reported by the catch. An unmatched value sends only
                // @Action, the dates and the two outputs.
                if (objGuestMasterBO.Action.ToLower() == "save")
                {
                    // A new guest has no id yet, so @GuestId is DBNull. @IsActive is fixed at 1
                    // regardless of the BO. The client IP comes from CommonMethods.GetIPAddress.
                    spParameters.Add("@GuestId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MessId", DbType.String, objGuestMasterBO.MessId, ParameterDirection.Input);
                    spParameters.Add("@GuestName", DbType.String, objGuestMasterBO.GuestName, ParameterDirection.Input);
                    spParameters.Add("@RefBy", DbType.String, objGuestMasterBO.ReferenceBy, ParameterDirection.Input);
                    spParameters.Add("@Cost", DbType.Decimal, objGuestMasterBO.Cost, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, objGuestMasterBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int16, objGuestMasterBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objGuestMasterBO.Action.ToLower() == "get")
                {
                    // Only branch and mess are sent as filters; every other guest column goes as
                    // DBNull.
                    spParameters.Add("@BranchId", DbType.Int32, objGuestMasterBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@MessId", DbType.String, objGuestMasterBO.MessId, ParameterDirection.Input);
                    spParameters.Add("@GuestId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@GuestName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@RefBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Cost", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int16, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@IPAddress", DbType.String, DBNull.Value, ParameterDirection.Input);

                }
                else if (objGuestMasterBO.Action.ToLower() == "getreport")
                {
                    // Sends exactly the same parameters as "get". The two differ only in the
                    // @Action text the procedure receives.
                    spParameters.Add("@BranchId", DbType.Int32, objGuestMasterBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@MessId", DbType.String, objGuestMasterBO.MessId, ParameterDirection.Input);
                    spParameters.Add("@GuestId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@GuestName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@RefBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Cost", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int16, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@IPAddress", DbType.String, DBNull.Value, ParameterDirection.Input);

                }
                else if (objGuestMasterBO.Action.ToLower() == "update")
                {
                    // Sends the full record including GuestId. @IsActive is DBNull here, so an
                    // update passes no status value.
                    spParameters.Add("@GuestId", DbType.String, objGuestMasterBO.GuestId, ParameterDirection.Input);
                    spParameters.Add("@MessId", DbType.String, objGuestMasterBO.MessId, ParameterDirection.Input);
                    spParameters.Add("@GuestName", DbType.String, objGuestMasterBO.GuestName, ParameterDirection.Input);
                    spParameters.Add("@RefBy", DbType.String, objGuestMasterBO.ReferenceBy, ParameterDirection.Input);
                    spParameters.Add("@Cost", DbType.Decimal, objGuestMasterBO.Cost, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, objGuestMasterBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int16, objGuestMasterBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objGuestMasterBO.Action.ToLower() == "changestatus")
                {
                    // A status change always sends @IsActive 0 and ignores any IsActive value on
                    // the BO. Name, reference, cost and audit fields go as DBNull.
                    spParameters.Add("@BranchId", DbType.Int32, objGuestMasterBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@GuestId", DbType.Int32, objGuestMasterBO.GuestId, ParameterDirection.Input);
                    spParameters.Add("@MessId", DbType.String, objGuestMasterBO.MessId, ParameterDirection.Input);
                    spParameters.Add("@GuestName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@RefBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Cost", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int16, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@IPAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                }
                // Output parameters added last for every action. The procedure fills them with its
                // result code and message, which are read back after execution.
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ce.ExecuteDataSet(CommandType.StoredProcedure, "[Mess].[SaveUpdateGetGuest]", ds, tableNames, spParameters);
                // Both outputs are converted to strings. @Rcode, declared Int16, arrives in the
                // response as text such as "1".
                String responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                String responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                List<GuestMasterBO> objGuestMasterBOList = new List<GuestMasterBO>();
                if (ds != null)
                {
                    // Only the first result table is read, and only when it has at least one row.
                    if (ds.Tables[0].Rows.Count > 0)
                    {

                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Each row needs every listed column. Convert.ToInt32 and
                            // Convert.ToDecimal throw on DBNull, which sends the whole call to the
                            // catch, while Convert.ToString turns DBNull into an empty string.
                            // IsActive and the dates are carried back as text.
                            objGuestMasterBOList.Add(new GuestMasterBO
                            {
                                GuestId = Convert.ToInt32(dr["GuestId"]),
                                MessId = Convert.ToInt32(dr["MessId"]),
                                MessName = Convert.ToString(dr["MessName"]),
                                GuestName = Convert.ToString(dr["GuestName"]),
                                ReferenceBy = Convert.ToString(dr["ReferenceBy"]),
                                Cost = Convert.ToDecimal(dr["Cost"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                IsActive = Convert.ToString(dr["IsActive"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                FromDate = Convert.ToString(dr["FromDate"]),
                                ToDate = Convert.ToString(dr["ToDate"])
                            });
                        }

                        objResponseGuestMasterBO.responseObject = objGuestMasterBOList;
                        objResponseGuestMasterBO.responseCode = responseCode;
                        // RecordCount equals the number of rows mapped into responseObject.
                        objResponseGuestMasterBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseGuestMasterBO.responseMessage = responseMessage;
                    }
                    else
                    {
                        // With no rows, the procedure's own @Rcode and @Rmessage are discarded. A
                        // save, update or status change whose procedure returns no result rows is
                        // therefore reported with code "0" and this fixed text.
                        objResponseGuestMasterBO.responseMessage = "Record not exist in database";
                        objResponseGuestMasterBO.RecordCount = 0;
                        objResponseGuestMasterBO.responseCode = "0";
                    }
                }
                else
                {
                    objResponseGuestMasterBO.responseMessage = responseMessage;
                    objResponseGuestMasterBO.RecordCount = 0;
                    objResponseGuestMasterBO.responseCode = "0";
                }
            }
            catch (Exception ex)
            {
                // responseObject stays unset here, so callers must check responseCode before
                // reading it.
                objResponseGuestMasterBO.responseCode = "0";
                objResponseGuestMasterBO.responseMessage = ex.Message;
                objResponseGuestMasterBO.RecordCount = 0;
            }
            return objResponseGuestMasterBO;
        }
    }
}
