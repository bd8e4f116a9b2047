/*
 * Maps app and admin requests for ads, click counts, mess attendance, quiz pop-ups, hashtags,
 * menus, the refer programme, student profiles, staff attendance, fees, agendas, homework,
 * concessions and QR attendance onto SQL Server stored procedures. Each public method reads the
 * connection string from application state and fills an SpParameters set from the request, often
 * switching on its Action text. It then runs one procedure through CommandExecutor, reads @Rcode
 * and @Rmessage, and maps the result rows into a ResponseClass list. All working data lives in
 * locals, so the methods can be called in any order through the instance from _getInstance.
 * Exceptions raised inside a method's try block become responseCode "0" with the exception
 * message.
 */
using BusinessLayer.Advertisements.BO;
using BusinessLayer.CommonClass;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.Web;
using dal;

namespace BusinessLayer.Advertisements.API
{
    public class AdMaster
    {
        /// <summary>
        /// Holds the one instance handed out by _getInstance. It stays null until the property is
        /// first read and is then reused for the life of the application domain, since nothing
        /// resets it.
        /// </summary>
        private static AdMaster admaster;
        /// <summary>
        /// Creates the instance on the first read and returns that same object on every later read,
        /// so the instance fields declared in this class are shared by every caller that uses the
        /// property. Calling new AdMaster() directly is still possible and gives a separate
        /// instance with its own fields.
        /// </summary>
        public static AdMaster _getInstance
        {
            get
            {
                if (admaster == null)
                {
                    admaster = new AdMaster();
                }
                return admaster;
            }
        }

        /// <summary>
        /// Not filled by the ad methods, which build their own list on each call.
        /// </summary>
        List<AdMasterBO> adMasterBOs = new List<AdMasterBO>();
        public ResponseClass<AdMasterBO> AddGetUpdateAdForApp(AdMasterBO objAdMasterBO)
        {
            // The response is created before the try block so the catch can still write the error
            // code and message into it and the method always returns an object.
            ResponseClass<AdMasterBO> obj = new ResponseClass<AdMasterBO>();
            try
            {
                Hashtable HT = new Hashtable();
                // The connection string comes from a Hashtable stored under "Setting" in
                // HttpContext.Current.Application, so this line only works while a web request is
                // in progress. A missing context or "Setting" entry throws a null reference, and a
                // value of another type throws an invalid cast. In each case the catch reports the
                // exception text. A new CommandExecutor is made on every call, so no executor is
                // kept between calls.
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                // Names the result tables as they land in the DataSet. The mapping below reads the
                // first table by index, so the name matters only to the executor and to code that
                // looks tables up by name.
                string[] tableNames = { "Advertisement Master" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                // @Action reaches the procedure in the caller's casing, while the branches compare
                // a lower-cased copy. "Save" and "save" therefore build the same parameters, but
                // the procedure sees the text exactly as sent.
                sp.Add("@Action", DbType.String, objAdMasterBO.Action, ParameterDirection.Input);

                // Both read-style actions send null for the image path, URL and title; only the
                // identity parameters differ between them, as the inner test shows.
                if (objAdMasterBO.Action.ToLower() == "get" || objAdMasterBO.Action.ToLower() == "deactivate")
                {
                    sp.Add("@ImagePath", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Url", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Title", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // For "get" both Id and CreatedBy are null, so the procedure receives no row
                    // or user to narrow by. For "deactivate" the caller's Id and CreatedBy values
                    // are passed through unchanged.
                    if (objAdMasterBO.Action.ToLower() == "get")
                    {
                        sp.Add("@CreatedBy", DbType.Int64, DBNull.Value, ParameterDirection.Input);
                        sp.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        sp.Add("@Id", DbType.Int32, objAdMasterBO.Id, ParameterDirection.Input);
                        sp.Add("@CreatedBy", DbType.Int64, objAdMasterBO.CreatedBy, ParameterDirection.Input);
                    }
                }
                else if (objAdMasterBO.Action.ToLower() == "save" || objAdMasterBO.Action.ToLower() == "update")
                {
                    // Save and update send the same five values, so only @Action tells the
                    // procedure which one is meant. An insert therefore still carries whatever Id
                    // the caller left in the object.
                    sp.Add("@Id", DbType.Int32, objAdMasterBO.Id, ParameterDirection.Input);
                    sp.Add("@Title", DbType.String, objAdMasterBO.Title, ParameterDirection.Input);
                    sp.Add("@Url", DbType.String, objAdMasterBO.Url, ParameterDirection.Input);
                    sp.Add("@ImagePath", DbType.String, objAdMasterBO.Image, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.Int64, objAdMasterBO.CreatedBy, ParameterDirection.Input);
                }

                // The two outputs start as 0 and an empty string; the values the procedure assigns
                // are read back from sp after the call.
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The client address from CommonMethods.GetIPAddress is sent for every action,
                // including the read-only "get".
                sp.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);

                // Fills ds with whatever result sets the procedure returns. The output parameters
                // are read only after this call, once execution has finished and their values are
                // available from sp.
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[Adver].[GetSaveUpdateAd]", ds, tableNames, sp);

                // Convert.ToString turns the output values into text, so an Int16 1 becomes "1"
                // and a null or DBNull becomes an empty string. The later comparisons work on
                // these strings.
                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                // Setting code and message here means they survive when the procedure returns no
                // table at all. The branch below then leaves them untouched, and responseObject
                // stays at its default.
                obj.responseMessage = rmessage;
                obj.responseCode = rcode;

                List<AdMasterBO> adMasterBOs = new List<AdMasterBO>();
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            AdMasterBO adMasterBO = new AdMasterBO();
                            // Each Convert call throws if a column is missing, and Convert.ToInt32
                            // also throws on DBNull or non-numeric text. One bad row aborts the
                            // whole mapping, and the catch replaces the result with code "0".
                            // responseObject is never set in that case, because it is assigned
                            // only after the loop.
                            adMasterBO.Id = Convert.ToInt32(row["Id"]);
                            adMasterBO.Title = Convert.ToString(row["Title"]);
                            // The column is requested as "imagepath" in lower case and stored in
                            // Image. DataTable column lookup falls back to a case-insensitive
                            // match, so a column returned as ImagePath also resolves.
                            adMasterBO.Image = Convert.ToString(row["imagepath"]);
                            adMasterBO.Url = Convert.ToString(row["Url"]);
                            adMasterBOs.Add(adMasterBO);
                        }
                        obj.responseCode = rcode;
                        // recordCount is the number of rows in the first table. A procedure
                        // returning four ad rows yields recordCount 4 and a list of four
                        // AdMasterBO objects in row order.
                        obj.recordCount = ds.Tables[0].Rows.Count;
                        obj.responseObject = adMasterBOs;
                        obj.responseMessage = rmessage;
                    }
                    else
                    {
                        // An empty first table overrides the procedure's code and message with "0"
                        // and "No Record Found!!!" and returns a null list. A "deactivate" that
                        // selects no rows is therefore reported the same way as a lookup with no
                        // matches.
                        obj.responseObject = null;
                        obj.responseCode = "0";
                        obj.recordCount = 0;
                        obj.responseMessage = "No Record Found!!!";
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception thrown in the try block ends here, from the connection lookup
                // through to the row conversions. responseCode becomes "0" and responseMessage the
                // exception message. recordCount and responseObject keep whatever they held when
                // the exception was thrown.
                StackTrace stackTrace = new StackTrace();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
            }
            return obj;
        }
        /// <summary>
        /// Runs [Adver].[GetAssignedAd] to read and write rows that tie an ad (AdvId) to a branch
        /// and a start and end date. "get" filters by AdvId alone, and "save" sends AdvId,
        /// BranchId, CreatedBy and both dates. "update" sends AdvId, the row Id, CreatedBy and the
        /// dates, and "delete" sends Id and CreatedBy. Every branch adds the same six names, with
        /// null for the ones it does not use.
        /// </summary>
        public ResponseClass<AdMasterBO> GetAssignedOrUnassignedAd(AdMasterBO objAdMasterBO)
        {
            ResponseClass<AdMasterBO> obj = new ResponseClass<AdMasterBO>();
            try
            {
                Hashtable HT = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "Advertisement Master" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@Action", DbType.String, objAdMasterBO.Action, ParameterDirection.Input);

                if (objAdMasterBO.Action.ToLower() == "get")
                {
                    sp.Add("@AdvId", DbType.Int32, objAdMasterBO.AdvId, ParameterDirection.Input);
                    sp.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@BranchId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@StartDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@EndDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objAdMasterBO.Action.ToLower() == "save")
                {
                    sp.Add("@AdvId", DbType.Int32, objAdMasterBO.AdvId, ParameterDirection.Input);
                    sp.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@BranchId", DbType.String, objAdMasterBO.BranchId, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.Int32, objAdMasterBO.CreatedBy, ParameterDirection.Input);
                    // FromDate and ToDate must be day-month-year text with dashes and two-digit
                    // day and month. ParseExact throws on any other shape, such as slashes or a
                    // one-digit day, and on null. The parsed values are sent on as year-month-day
                    // strings, so the procedure never sees the caller's order.
                    DateTime fd = DateTime.ParseExact(objAdMasterBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    DateTime ed = DateTime.ParseExact(objAdMasterBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    sp.Add("@StartDate", DbType.String, fd.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    sp.Add("@EndDate", DbType.String, ed.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else if (objAdMasterBO.Action.ToLower() == "update")
                {
                    // Update picks the existing row by Id and keeps AdvId but sends BranchId as
                    // null, so no branch value reaches the procedure on this path.
                    sp.Add("@AdvId", DbType.Int32, objAdMasterBO.AdvId, ParameterDirection.Input);
                    sp.Add("@Id", DbType.Int32, objAdMasterBO.Id, ParameterDirection.Input);
                    sp.Add("@BranchId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.Int32, objAdMasterBO.CreatedBy, ParameterDirection.Input);
                    DateTime fd = DateTime.ParseExact(objAdMasterBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    DateTime ed = DateTime.ParseExact(objAdMasterBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    sp.Add("@StartDate", DbType.String, fd.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    sp.Add("@EndDate", DbType.String, ed.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else if (objAdMasterBO.Action.ToLower() == "delete")
                {
                    // Delete needs only the row Id and CreatedBy. AdvId, BranchId and both dates
                    // go as null, so no date parsing happens and empty FromDate or ToDate values
                    // are accepted.
                    sp.Add("@AdvId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Id", DbType.Int32, objAdMasterBO.Id, ParameterDirection.Input);
                    sp.Add("@BranchId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.Int32, objAdMasterBO.CreatedBy, ParameterDirection.Input);
                    sp.Add("@StartDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@EndDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                
                // These three parameters are added after the branch, so they are present even when
                // Action matches none of the four names. The procedure then receives only @Action,
                // @IpAddress and the outputs.
                sp.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[Adver].[GetAssignedAd]", ds, tableNames, sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                obj.responseMessage = rmessage;
                obj.responseCode = rcode;

                List<AdMasterBO> adMasterBOs = new List<AdMasterBO>();
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            AdMasterBO adMasterBO = new AdMasterBO();
                            adMasterBO.Id = Convert.ToInt32(row["Id"]);
                            // BranchId comes from the BranchMasterId column and the dates from
                            // StartDate and EndDate through Convert.ToString. They arrive in
                            // whatever text form that gives for the column's type, not in the
                            // dd-MM-yyyy form that save and update accept. For a date-time column
                            // that is the current culture's date-time text.
                            adMasterBO.BranchId = Convert.ToString(row["BranchMasterId"]);
                            adMasterBO.BranchName = Convert.ToString(row["BranchName"]);
                            adMasterBO.FromDate = Convert.ToString(row["StartDate"]);
                            adMasterBO.ToDate = Convert.ToString(row["EndDate"]);
                            adMasterBO.Status = Convert.ToString(row["Status"]);
                            adMasterBOs.Add(adMasterBO);
                        }
                        obj.responseCode = rcode;
                        obj.recordCount = ds.Tables[0].Rows.Count;
                        obj.responseObject = adMasterBOs;
                        obj.responseMessage = rmessage;
                    }
                    else
                    {
                        obj.responseObject = null;
                        obj.responseCode = "0";
                        obj.recordCount = 0;
                        obj.responseMessage = "No Record Found!!!";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
            }
            return obj;
        }
        public ResponseClass<AdMasterBO> SaveUrlAndAdClicks(AdMasterBO objAdMasterBO)
        {
            ResponseClass<AdMasterBO> obj = new ResponseClass<AdMasterBO>();
            try
            {
                Hashtable HT = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@Action", DbType.String, objAdMasterBO.Action, ParameterDirection.Input);
                sp.Add("@AssignAdvId", DbType.Int32, objAdMasterBO.Id, ParameterDirection.Input);
                sp.Add("@AppId", DbType.Int32, objAdMasterBO.AppId, ParameterDirection.Input);
                sp.Add("@CreatedBy", DbType.Int32, objAdMasterBO.CreatedBy, ParameterDirection.Input);
                sp.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // ExecuteDBQuery runs the procedure without collecting result sets, so success is
                // read only from the @Rcode and @Rmessage outputs that follow.
                cmd.ExecuteDBQuery(CommandType.StoredProcedure, "[Adver].[SaveClickCountOfAdandUrl]", sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                obj.responseMessage = rmessage;
                obj.responseCode = rcode;
                // Only the exact text "1" counts as success, giving recordCount 1 and the
                // procedure's message. Any other code, including an empty string from a null
                // output, becomes "0" with the fixed text. @Rcode 2, for example, gives
                // responseCode "0" and "Data Not Save Due Error...", and the procedure's own
                // message is dropped.
                if (rcode == "1")
                {
                    obj.responseObject = null;
                    obj.responseCode = rcode;
                    obj.recordCount = 1;
                    obj.responseMessage = rmessage;
                }
                else
                {
                    obj.responseObject = null;
                    obj.responseCode = "0";
                    obj.recordCount = 0;
                    obj.responseMessage = "Data Not Save Due Error...";
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
            }
            return obj;
        }

        /// <summary>
        /// These are instance fields shared across calls on the singleton. The click-count method
        /// builds its own local lists instead.
        /// </summary>
        List<ClickCountOfAdDTO> clickCountofAdsBO = new List<ClickCountOfAdDTO>();
        List<ClickCountDetail> clickCountDetailBO = new List<ClickCountDetail>();
        /// <summary>
        /// Reads ad click totals for a branch and ad from [Adver].[GetClickCountOfAd]. It returns
        /// one ClickCountOfAdDTO per row of the first table, with matching rows of the second table
        /// nested inside as details. Whenever the first table has rows, the procedure must also
        /// return the second, because ds.Tables[1] is read without checking Tables.Count. If it is
        /// missing, the index throws and the catch reports code "0".
        /// </summary>
        public ResponseClass<ClickCountOfAdDTO> GetClickCountOfAdForApp(ClickCountOfAdDTO objClickCountOfAd)
        {
            ResponseClass<ClickCountOfAdDTO> obj = new ResponseClass<ClickCountOfAdDTO>();
            try
            {
                Hashtable HT = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                // The two names follow the two result sets, summary first and detail second,
                // matching the indexes 0 and 1 used in the mapping.
                string[] tableNames = { "Count Master", "Count Detail" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@Action", DbType.String, objClickCountOfAd.Action, ParameterDirection.Input);
                sp.Add("@BranchId", DbType.Int32, objClickCountOfAd.BranchId, ParameterDirection.Input);
                sp.Add("@AdId", DbType.Int32, objClickCountOfAd.AdId, ParameterDirection.Input);

                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[Adver].[GetClickCountOfAd]", ds, tableNames, sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                obj.responseMessage = rmessage;
                obj.responseCode = rcode;

                List<ClickCountOfAdDTO> clickCountofAdsBO = new List<ClickCountOfAdDTO>();
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Details are attached to summaries by a nested scan that compares every
                        // detail row with each summary row, so the work grows as summary rows
                        // times detail rows. With summaries Id 7 and 9 and details Id 7, 7 and 9,
                        // ad 7 gets two details and ad 9 gets one, in second-table order.
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // A new detail list is created for each summary row, so no ad shares
                            // its detail list with another. The list is local to this call.
                            List<ClickCountDetail> clickCountDetailBO = new List<ClickCountDetail>();
                            // The detail table's row count is checked again for each summary row.
                            // With an empty detail table, every ad gets an empty, non-null detail
                            // list.
                            if (ds.Tables[1].Rows.Count > 0)
                            {
                                foreach (DataRow detailRow in ds.Tables[1].Rows)
                                {
                                    // Matching uses the Id column on both sides and converts both
                                    // values on every comparison, so a DBNull Id in either table
                                    // throws. Detail rows whose Id matches no summary row are not
                                    // returned anywhere.
                                    if (Convert.ToInt32(row["Id"]) == Convert.ToInt32(detailRow["Id"]))
                                    {
                                        ClickCountDetail clickCountDetails = new ClickCountDetail();
                                        clickCountDetails.Id = Convert.ToInt32(detailRow["Id"]);
                                        // Both Id and AdId of a detail take the detail row's Id,
                                        // the same value that matched its summary. Every detail in
                                        // a list therefore carries its parent's Id twice.
                                        clickCountDetails.AdId = Convert.ToInt32(detailRow["Id"]);
                                        clickCountDetails.Title = Convert.ToString(detailRow["Title"]);
                                        clickCountDetails.ImagePath = Convert.ToString(detailRow["ImagePath"]);
                                        clickCountDetails.StartDate = Convert.ToString(detailRow["StartDate"]);
                                        clickCountDetails.EndDate = Convert.ToString(detailRow["EndDate"]);
                                        clickCountDetails.AdClickCount = Convert.ToInt32(detailRow["AdClickCount"]);
                                        clickCountDetails.UrlClickCount = Convert.ToInt32(detailRow["UrlClickCount"]);
                                        clickCountDetails.AppAccessId = Convert.ToInt32(detailRow["AppAccessId"]);
                                        clickCountDetails.UserName = Convert.ToString(detailRow["UserName"]);
                                        clickCountDetailBO.Add(clickCountDetails);
                                    }
                                }
                            }
                            ClickCountOfAdDTO adMasterBO = new ClickCountOfAdDTO();
                            adMasterBO.Id = Convert.ToInt32(row["Id"]);
                            adMasterBO.BranchId = Convert.ToInt32(row["BranchId"]);
                            adMasterBO.BranchName = Convert.ToString(row["BranchName"]);
                            // AdId is also filled from the Id column, so Id and AdId are equal on
                            // every summary DTO. BranchId comes from the row itself, not from the
                            // BranchId sent in the request.
                            adMasterBO.AdId = Convert.ToInt32(row["Id"]);
                            adMasterBO.Title = Convert.ToString(row["Title"]);
                            adMasterBO.ImagePath = Convert.ToString(row["ImagePath"]);
                            adMasterBO.StartDate = Convert.ToString(row["StartDate"]);
                            adMasterBO.EndDate = Convert.ToString(row["EndDate"]);
                            adMasterBO.AdClickCount = Convert.ToInt32(row["AdClickCount"]);
                            adMasterBO.UrlClickCount = Convert.ToInt32(row["UrlClickCount"]);
                            adMasterBO.ClickCountdetails = clickCountDetailBO;
                            clickCountofAdsBO.Add(adMasterBO);
                        }
                        obj.responseCode = rcode;
                        // recordCount counts summary rows only. Two ads with five detail rows each
                        // give recordCount 2.
                        obj.recordCount = ds.Tables[0].Rows.Count;
                        obj.responseObject = clickCountofAdsBO;
                        obj.responseMessage = rmessage;
                    }
                    else
                    {
                        // An empty summary table gives a null list and code "0", even when the
                        // detail table has rows, because details are reached only through
                        // summaries.
                        obj.responseObject = null;
                        obj.responseCode = "0";
                        obj.recordCount = 0;
                        obj.responseMessage = "No Record Found!!!";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
            }
            return obj;
        }

        List<MessAttendanceRecordDTO> messAttendanceRecordDTO = new List<MessAttendanceRecordDTO>();
        public ResponseClass<MessAttendanceRecordDTO> SaveUpdateMessAttendanceCommon(MessAttendanceRecordDTO objMessAtten)
        {
            ResponseClass<MessAttendanceRecordDTO> obj = new ResponseClass<MessAttendanceRecordDTO>();
            try
            {
                // The table is built before the Action test, so a null messAttendanceList throws
                // here for every action and the catch reports code "0". Columns added by name
                // alone are string columns, and a table-valued parameter is matched to the
                // server's table type by column position. UserId, Present and Absent must
                // therefore stay in this order.
                DataTable tvp = new DataTable();
                tvp.Columns.Add("UserId");
                tvp.Columns.Add("Present");
                tvp.Columns.Add("Absent");
                foreach (MessAttendanceList messAttendance in objMessAtten.messAttendanceList)
                {
                    // Each list entry becomes one row in list order. Duplicate UserIds are passed
                    // on as separate rows, so the procedure decides what happens to them.
                    tvp.Rows.Add(messAttendance.UserId, messAttendance.Present, messAttendance.Absent);
                }
                Hashtable HT = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@Action", DbType.String, objMessAtten.Action, ParameterDirection.Input);
                // savestudent and savestaff send exactly the same parameters; the difference
                // between them is carried only by @Action.
                if (objMessAtten.Action.ToLower() == "savestudent" || objMessAtten.Action.ToLower() == "savestaff")
                {
                    sp.Add("@MessId", DbType.Int32, objMessAtten.MessId, ParameterDirection.Input);
                    sp.Add("@MessSlotId", DbType.Int32, objMessAtten.MessSlotId, ParameterDirection.Input);
                    // AddSQL is used here because a structured parameter needs
                    // SqlDbType.Structured, and DbType has no member for it.
                    sp.AddSQL("@UserAttendance", SqlDbType.Structured, tvp, ParameterDirection.Input);
                    // AttendanceDate must be dd-MM-yyyy text and is sent on as yyyy-MM-dd. A bad
                    // or null date throws before the procedure runs, so nothing is sent to the
                    // database.
                    DateTime ad = DateTime.ParseExact(objMessAtten.AttendanceDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    sp.Add("@AttendanceDate", DbType.String, ad.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.Int64, objMessAtten.CreatedBy, ParameterDirection.Input);
                }
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sp.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // ExecuteDBQuery runs the procedure without collecting result sets, because the
                // outcome is read only from @Rcode and @Rmessage.
                cmd.ExecuteDBQuery(CommandType.StoredProcedure, "[Mess].[AddCommonMessAttendance]", sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                obj.responseMessage = rmessage;
                obj.responseCode = rcode;

                List<MessAttendanceRecordDTO> messAttendanceRecordDTO = new List<MessAttendanceRecordDTO>();
                // Success is the exact code "1", which keeps the procedure's message. Every other
                // code becomes "0" with "No Record Found!!!", even though this is a save that
                // selects no rows. Both branches return an empty list rather than null.
                if (obj.responseCode == "1")
                {
                    obj.responseCode = rcode;
                    obj.recordCount = 0;
                    obj.responseObject = messAttendanceRecordDTO;
                    obj.responseMessage = rmessage;
                }
                else
                {
                    obj.responseObject = messAttendanceRecordDTO;
                    obj.responseCode = "0";
                    obj.recordCount = 0;
                    obj.responseMessage = "No Record Found!!!";
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
            }
            return obj;
        }

        List<WinnerPopUp> winnerPopUp = new List<WinnerPopUp>();
        /// <summary>
        /// Fetches the winner pop-up rows for a student from [Quiz].[GetQuizWinnerPopUp], with the
        /// request's StudentId as the only input. An empty first table returns an empty list rather
        /// than null, while "0" and "No Record Found!!!" still replace the procedure's code and
        /// message.
        /// </summary>
        public ResponseClass<WinnerPopUp> GetWinnerPopUp(WinnerPopUp objWinnerPopUp)
        {
            ResponseClass<WinnerPopUp> obj = new ResponseClass<WinnerPopUp>();
            try
            {
                Hashtable HT = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "Popup Master" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@StudentId", DbType.Int32, objWinnerPopUp.StudentId, ParameterDirection.Input);

                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[Quiz].[GetQuizWinnerPopUp]", ds, tableNames, sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                obj.responseMessage = rmessage;
                obj.responseCode = rcode;

                List<WinnerPopUp> winnerPopUp = new List<WinnerPopUp>();
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            WinnerPopUp popUp = new WinnerPopUp();
                            popUp.WinnerId = Convert.ToInt32(row["WinnerId"]);
                            popUp.StudentId = Convert.ToInt32(row["StudentId"]);
                            popUp.WinnerName = Convert.ToString(row["WinnerName"]);
                            popUp.WinnerImage = Convert.ToString(row["WinnerImage"]);
                            popUp.DefaultImage = Convert.ToString(row["DefaultImage"]);
                            popUp.FrameImage = Convert.ToString(row["FrameImage"]);
                            popUp.Title = Convert.ToString(row["Title"]);
                            // Message is filled from the PopUpMessage column. IsDefault goes
                            // through Convert.ToInt32, so a bit column arrives as 0 or 1.
                            popUp.Message = Convert.ToString(row["PopUpMessage"]);
                            popUp.IsDefault = Convert.ToInt32(row["IsDefault"]);
                            winnerPopUp.Add(popUp);
                        }
                        obj.responseCode = rcode;
                        obj.recordCount = ds.Tables[0].Rows.Count;
                        obj.responseObject = winnerPopUp;
                        obj.responseMessage = rmessage;
                    }
                    else
                    {
                        obj.responseObject = winnerPopUp;
                        obj.responseCode = "0";
                        obj.recordCount = 0;
                        obj.responseMessage = "No Record Found!!!";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
            }
            return obj;
        }

        /// <summary>
        /// Reads and writes hashtags for a school, branch and app through
        /// [dbo].[GetHashTagForParentHashtag], selected by Action: "get", "save", "update",
        /// "changestatus" or "delete". Every branch sends the same six parameters (Id, SchoolId,
        /// BranchId, AppType, HashTag and IsActive), with null where an action has no value. Each
        /// action gets back the rows the procedure selects, mapped the same way.
        /// </summary>
        public ResponseClass<HashTagDTO> GetHashTagBranchWise(HashTagDTO objHashTagDTO)
        {
            ResponseClass<HashTagDTO> obj = new ResponseClass<HashTagDTO>();
            try
            {
                Hashtable HT = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "Tag Master" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@Action", DbType.String, objHashTagDTO.Action, ParameterDirection.Input);
                if (objHashTagDTO.Action.ToLower() == "get")
                {
                    sp.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@SchoolId", DbType.Int32, objHashTagDTO.SchoolId, ParameterDirection.Input);
                    sp.Add("@BranchId", DbType.Int32, objHashTagDTO.BranchId, ParameterDirection.Input);
                    sp.Add("@AppType", DbType.String, objHashTagDTO.AppName, ParameterDirection.Input);
                    sp.Add("@HashTag", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objHashTagDTO.Action.ToLower() == "save" || objHashTagDTO.Action.ToLower() == "update")
                {
                    // Save sends a null Id and update sends the caller's Id. Both send the tag
                    // text and a null IsActive.
                    if (objHashTagDTO.Action.ToLower() == "update")
                    {
                        sp.Add("@Id", DbType.Int32, objHashTagDTO.Id, ParameterDirection.Input);
                    }
                    else {
                        sp.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    sp.Add("@SchoolId", DbType.Int32, objHashTagDTO.SchoolId, ParameterDirection.Input);
                    sp.Add("@BranchId", DbType.Int32, objHashTagDTO.BranchId, ParameterDirection.Input);
                    sp.Add("@AppType", DbType.String, objHashTagDTO.AppName, ParameterDirection.Input);
                    sp.Add("@HashTag", DbType.String, objHashTagDTO.Tag, ParameterDirection.Input);
                    sp.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objHashTagDTO.Action.ToLower() == "changestatus")
                {
                    // changestatus is the only action that sends IsActive, and it sends no tag
                    // text. Delete sends the Id and scope fields with null for both tag and
                    // status.
                    sp.Add("@Id", DbType.Int32, objHashTagDTO.Id, ParameterDirection.Input);
                    sp.Add("@SchoolId", DbType.Int32, objHashTagDTO.SchoolId, ParameterDirection.Input);
                    sp.Add("@BranchId", DbType.Int32, objHashTagDTO.BranchId, ParameterDirection.Input);
                    sp.Add("@AppType", DbType.String, objHashTagDTO.AppName, ParameterDirection.Input);
                    sp.Add("@HashTag", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@IsActive", DbType.Int32, objHashTagDTO.IsActive, ParameterDirection.Input);
                }
                else if (objHashTagDTO.Action.ToLower() == "delete")
                {
                    sp.Add("@Id", DbType.Int32, objHashTagDTO.Id, ParameterDirection.Input);
                    sp.Add("@SchoolId", DbType.Int32, objHashTagDTO.SchoolId, ParameterDirection.Input);
                    sp.Add("@BranchId", DbType.Int32, objHashTagDTO.BranchId, ParameterDirection.Input);
                    sp.Add("@AppType", DbType.String, objHashTagDTO.AppName, ParameterDirection.Input);
                    sp.Add("@HashTag", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                // The request's CreatedBy goes out as @AppAccessId typed as a string. It is added
                // after the branch, so every action sends it, including an unrecognised one. The
                // request's AppName is sent as @AppType, and each result row's AppName column is
                // read back into the same property.
                sp.Add("@AppAccessId", DbType.String, objHashTagDTO.CreatedBy, ParameterDirection.Input);
                sp.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Writes are also run with ExecuteDataSet, so after save, update, changestatus or
                // delete the caller receives whatever rows the procedure selects.
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GetHashTagForParentHashtag]", ds, tableNames, sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                obj.responseMessage = rmessage;
                obj.responseCode = rcode;

                List<HashTagDTO> hashTags = new List<HashTagDTO>();
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            HashTagDTO hashTagDTO = new HashTagDTO();
                            hashTagDTO.Id = Convert.ToInt32(row["Id"]);
                            hashTagDTO.SchoolId = Convert.ToInt32(row["SchoolId"]);
                            hashTagDTO.BranchId = Convert.ToInt32(row["BranchId"]);
                            hashTagDTO.BranchName = Convert.ToString(row["BranchName"]);
                            hashTagDTO.Tag = Convert.ToString(row["HashTag"]);
                            hashTagDTO.AppName = Convert.ToString(row["AppName"]);
                            // IsActive goes through Convert.ToInt32 here, so a bit column becomes
                            // 0 or 1. The refer methods read their IsActive with Convert.ToBoolean
                            // instead.
                            hashTagDTO.IsActive = Convert.ToInt32(row["IsActive"]);
                            hashTags.Add(hashTagDTO);
                        }
                        obj.responseCode = rcode;
                        obj.recordCount = ds.Tables[0].Rows.Count;
                        obj.responseObject = hashTags;
                        obj.responseMessage = rmessage;
                    }
                    else
                    {
                        obj.responseObject = hashTags;
                        obj.responseCode = "0";
                        obj.recordCount = 0;
                        obj.responseMessage = "No Record Found!!!";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
            }
            return obj;
        }
        /// <summary>
        /// Lists the parent-app menu entries for an access type and school from
        /// [SuperAdmin].[GetActiveMenuOfParentsAppPro]. Each row gives one ParentsAppActiveMenu
        /// with the URL and MenuIcon columns and the AppURL and MenuAppIcon columns as separate
        /// properties. An empty first table returns an empty list with code "0".
        /// </summary>
        public ResponseClass<ParentsAppActiveMenu> GetParentsAppActiveMenu(ParentsAppActiveMenu objParentsAppActiveMenu)
        {
            ResponseClass<ParentsAppActiveMenu> obj = new ResponseClass<ParentsAppActiveMenu>();
            try
            {
                Hashtable HT = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "Menu Master" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@AppAccessTypeId", DbType.Int32, objParentsAppActiveMenu.AppAccessTypeId, ParameterDirection.Input);
                sp.Add("@SchoolId", DbType.Int32, objParentsAppActiveMenu.SchoolId, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[SuperAdmin].[GetActiveMenuOfParentsAppPro]", ds, tableNames, sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                obj.responseMessage = rmessage;
                obj.responseCode = rcode;

                List<ParentsAppActiveMenu> parentsAppActiveMenu = new List<ParentsAppActiveMenu>();
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            ParentsAppActiveMenu parentsApp = new ParentsAppActiveMenu();
                            // MenuId and CategoryId go through Convert.ToInt32, so a DBNull in
                            // either ends the call with code "0". The text columns accept DBNull
                            // as an empty string.
                            parentsApp.MenuId = Convert.ToInt32(row["MenuId"]);
                            parentsApp.MenuURL = Convert.ToString(row["URL"]);
                            parentsApp.MenuName = Convert.ToString(row["MenuName"]);
                            parentsApp.CategoryId = Convert.ToInt32(row["CategoryId"]);
                            parentsApp.MenuIcon = Convert.ToString(row["MenuIcon"]);
                            parentsApp.MenuAppURL = Convert.ToString(row["AppURL"]);
                            parentsApp.MenuAppIcon = Convert.ToString(row["MenuAppIcon"]);
                            parentsAppActiveMenu.Add(parentsApp);
                        }
                        obj.responseCode = rcode;
                        obj.recordCount = ds.Tables[0].Rows.Count;
                        obj.responseObject = parentsAppActiveMenu;
                        obj.responseMessage = rmessage;
                    }
                    else
                    {
                        obj.responseObject = parentsAppActiveMenu;
                        obj.responseCode = "0";
                        obj.recordCount = 0;
                        obj.responseMessage = "No Record Found!!!";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
            }
            return obj;
        }

        /// <summary>
        /// Reads the refer entries for a branch from [Refer].[GetRefer]. SaveReferMaster and
        /// UpdateReferMaster repeat this row mapping unchanged, so a column rename in the
        /// procedures has to be made in all three methods.
        /// </summary>
        public ResponseClass<ReferMaster> GetReferMaster(ReferMaster objReferMaster)
        {
            ResponseClass<ReferMaster> obj = new ResponseClass<ReferMaster>();
            try
            {
                Hashtable HT = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "Refer Master" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@BranchId", DbType.Int32, objReferMaster.BranchId, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[Refer].[GetRefer]", ds, tableNames, sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                obj.responseMessage = rmessage;
                obj.responseCode = rcode;

                List<ReferMaster> referMasters = new List<ReferMaster>();
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            ReferMaster referMaster = new ReferMaster();
                            referMaster.Id = Convert.ToInt32(row["Id"]);
                            referMaster.BranchId = Convert.ToInt32(row["BranchId"]);
                            referMaster.BranchName = Convert.ToString(row["BranchName"]);
                            referMaster.Title = Convert.ToString(row["Title"]);
                            referMaster.Descriptions = Convert.ToString(row["Descriptions"]);
                            referMaster.Terms = Convert.ToString(row["Terms"]);
                            referMaster.CreatedOn = Convert.ToString(row["CreatedOn"]);
                            // Convert.ToBoolean accepts a bit, any number (non-zero is true) or
                            // the text "True" or "False". DBNull or other text throws, and the
                            // whole call then reports code "0".
                            referMaster.IsActive = Convert.ToBoolean(row["IsActive"]);
                            referMasters.Add(referMaster);
                        }
                        obj.responseCode = rcode;
                        obj.recordCount = ds.Tables[0].Rows.Count;
                        obj.responseObject = referMasters;
                        obj.responseMessage = rmessage;
                    }
                    else
                    {
                        obj.responseObject = referMasters;
                        obj.responseCode = "0";
                        obj.recordCount = 0;
                        obj.responseMessage = "No Record Found!!!";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
            }
            return obj;
        }
        /// <summary>
        /// Inserts a refer entry through [Refer].[SaveRefer] without an Id and returns whatever
        /// rows the procedure selects afterwards, using the GetReferMaster mapping. IsActive goes
        /// out as DbType.Boolean, and the request's AppAccessId is sent alongside the content
        /// fields.
        /// </summary>
        public ResponseClass<ReferMaster> SaveReferMaster(ReferMaster objReferMaster)
        {
            ResponseClass<ReferMaster> obj = new ResponseClass<ReferMaster>();
            try
            {
                Hashtable HT = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "Refer Master" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@BranchId", DbType.Int32, objReferMaster.BranchId, ParameterDirection.Input);
                sp.Add("@Title", DbType.String, objReferMaster.Title, ParameterDirection.Input);
                sp.Add("@Descriptions", DbType.String, objReferMaster.Descriptions, ParameterDirection.Input);
                sp.Add("@Terms", DbType.String, objReferMaster.Terms, ParameterDirection.Input);
                sp.Add("@IsActive", DbType.Boolean, objReferMaster.IsActive, ParameterDirection.Input);
                sp.Add("@AppAccessId", DbType.Int32, objReferMaster.AppAccessId, ParameterDirection.Input);
                sp.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[Refer].[SaveRefer]", ds, tableNames, sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                obj.responseMessage = rmessage;
                obj.responseCode = rcode;

                List<ReferMaster> referMasters = new List<ReferMaster>();
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            ReferMaster referMaster = new ReferMaster();
                            referMaster.Id = Convert.ToInt32(row["Id"]);
                            referMaster.BranchId = Convert.ToInt32(row["BranchId"]);
                            referMaster.BranchName = Convert.ToString(row["BranchName"]);
                            referMaster.Title = Convert.ToString(row["Title"]);
                            referMaster.Descriptions = Convert.ToString(row["Descriptions"]);
                            referMaster.Terms = Convert.ToString(row["Terms"]);
                            referMaster.CreatedOn = Convert.ToString(row["CreatedOn"]);
                            referMaster.IsActive = Convert.ToBoolean(row["IsActive"]);
                            referMasters.Add(referMaster);
                        }
                        obj.responseCode = rcode;
                        obj.recordCount = ds.Tables[0].Rows.Count;
                        obj.responseObject = referMasters;
                        obj.responseMessage = rmessage;
                    }
                    else
                    {
                        obj.responseObject = referMasters;
                        obj.responseCode = "0";
                        obj.recordCount = 0;
                        obj.responseMessage = "No Record Found!!!";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
            }
            return obj;
        }
        public ResponseClass<ReferMaster> UpdateReferMaster(ReferMaster objReferMaster)
        {
            ResponseClass<ReferMaster> obj = new ResponseClass<ReferMaster>();
            try
            {
                Hashtable HT = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "Refer Master" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@Id", DbType.Int32, objReferMaster.Id, ParameterDirection.Input);
                sp.Add("@BranchId", DbType.Int32, objReferMaster.BranchId, ParameterDirection.Input);
                sp.Add("@Title", DbType.String, objReferMaster.Title, ParameterDirection.Input);
                sp.Add("@Descriptions", DbType.String, objReferMaster.Descriptions, ParameterDirection.Input);
                sp.Add("@Terms", DbType.String, objReferMaster.Terms, ParameterDirection.Input);
                sp.Add("@IsActive", DbType.Boolean, objReferMaster.IsActive, ParameterDirection.Input);
                sp.Add("@AppAccessId", DbType.Int32, objReferMaster.AppAccessId, ParameterDirection.Input);
                sp.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[Refer].[UpdateRefer]", ds, tableNames, sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                obj.responseMessage = rmessage;
                obj.responseCode = rcode;

                List<ReferMaster> referMasters = new List<ReferMaster>();
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            ReferMaster referMaster = new ReferMaster();
                            referMaster.Id = Convert.ToInt32(row["Id"]);
                            referMaster.BranchId = Convert.ToInt32(row["BranchId"]);
                            referMaster.BranchName = Convert.ToString(row["BranchName"]);
                            referMaster.Title = Convert.ToString(row["Title"]);
                            referMaster.Descriptions = Convert.ToString(row["Descriptions"]);
                            referMaster.Terms = Convert.ToString(row["Terms"]);
                            referMaster.CreatedOn = Convert.ToString(row["CreatedOn"]);
                            referMaster.IsActive = Convert.ToBoolean(row["IsActive"]);
                            referMasters.Add(referMaster);
                        }
                        obj.responseCode = rcode;
                        obj.recordCount = ds.Tables[0].Rows.Count;
                        obj.responseObject = referMasters;
                        obj.responseMessage = rmessage;
                    }
                    else
                    {
                        obj.responseObject = referMasters;
                        obj.responseCode = "0";
                        obj.recordCount = 0;
                        obj.responseMessage = "No Record Found!!!";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
            }
            return obj;
        }
        public ResponseClass<ReferalCodeMaster> GetReferalCodeMaster(ReferalCodeMaster objReferalCodeMaster)
        {
            ResponseClass<ReferalCodeMaster> obj = new ResponseClass<ReferalCodeMaster>();
            try
            {
                Hashtable HT = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "Referal Code" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@Action", DbType.String, objReferalCodeMaster.Action, ParameterDirection.Input);
                if (objReferalCodeMaster.Action.ToLower() == "get")
                {
                    sp.Add("@BranchId", DbType.Int32, objReferalCodeMaster.BranchId, ParameterDirection.Input);
                    sp.Add("@UserId", DbType.Int32, objReferalCodeMaster.UserId, ParameterDirection.Input);
                    sp.Add("@UserType", DbType.String, objReferalCodeMaster.UserType, ParameterDirection.Input);
                    sp.Add("@AppAccessId", DbType.Int32, objReferalCodeMaster.AppAccessId, ParameterDirection.Input);
                    sp.Add("@IsAgree", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objReferalCodeMaster.Action.ToLower() == "update")
                {
                    sp.Add("@BranchId", DbType.Int32, objReferalCodeMaster.BranchId, ParameterDirection.Input);
                    sp.Add("@UserId", DbType.Int32, objReferalCodeMaster.UserId, ParameterDirection.Input);
                    sp.Add("@UserType", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@AppAccessId", DbType.Int32, objReferalCodeMaster.AppAccessId, ParameterDirection.Input);
                    sp.Add("@IsAgree", DbType.Int32, objReferalCodeMaster.IsAgree, ParameterDirection.Input);
                }
                sp.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[Refer].[SaveUserReferalCode]", ds, tableNames, sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                obj.responseMessage = rmessage;
                obj.responseCode = rcode;

                List<ReferalCodeMaster> referalCodeMaster = new List<ReferalCodeMaster>();
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            ReferalCodeMaster referalCodeMasters = new ReferalCodeMaster();
                            referalCodeMasters.IsAgree = Convert.ToInt32(row["IsAgree"]);
                            referalCodeMasters.BranchId = Convert.ToInt32(row["BranchId"]);
                            referalCodeMasters.UserId = Convert.ToInt32(row["UserId"]);
                            referalCodeMasters.UserType = Convert.ToString(row["UserType"]);
                            // Each row carries the user's ReferalCode next to the Title,
                            // Descriptions and Terms columns, so one call returns both the code
                            // and that text. IsAgree and the two ids go through Convert.ToInt32
                            // and throw on DBNull.
                            referalCodeMasters.ReferalCode = Convert.ToString(row["ReferalCode"]);
                            referalCodeMasters.Title = Convert.ToString(row["Title"]);
                            referalCodeMasters.Descriptions = Convert.ToString(row["Descriptions"]);
                            referalCodeMasters.Terms = Convert.ToString(row["Terms"]);
                            referalCodeMasters.CreatedOn = Convert.ToString(row["CreatedOn"]);
                            referalCodeMaster.Add(referalCodeMasters);
                        }
                        obj.responseCode = rcode;
                        obj.recordCount = ds.Tables[0].Rows.Count;
                        obj.responseObject = referalCodeMaster;
                        obj.responseMessage = rmessage;
                    }
                    else
                    {
                        obj.responseObject = referalCodeMaster;
                        obj.responseCode = "0";
                        obj.recordCount = 0;
                        obj.responseMessage = "No Record Found!!!";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
            }
            return obj;
        }
        /// <summary>
        /// Records a user's use of a referral code through [Refer].[SaveUserUsedByReferalCode] with
        /// ExecuteDBQuery, so no rows come back. The exact code "1" yields recordCount 1 and the
        /// procedure's message. Any other code becomes "0" with "No Record Found!!!", so the
        /// procedure's message for that case is not passed on. Both branches return an empty list.
        /// </summary>
        public ResponseClass<ReferalCodeUsedUser> SaveUserUsedReferalCode(ReferalCodeUsedUser objReferalCodeUsedUser)
        {
            ResponseClass<ReferalCodeUsedUser> obj = new ResponseClass<ReferalCodeUsedUser>();
            try
            {
                Hashtable HT = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@BranchId", DbType.Int32, objReferalCodeUsedUser.BranchId, ParameterDirection.Input);
                sp.Add("@ReferalCode", DbType.String, objReferalCodeUsedUser.ReferalCode, ParameterDirection.Input);
                sp.Add("@UserId", DbType.Int32, objReferalCodeUsedUser.UserId, ParameterDirection.Input);
                sp.Add("@AppAccessId", DbType.Int32, objReferalCodeUsedUser.AppAccessId, ParameterDirection.Input);
                sp.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDBQuery(CommandType.StoredProcedure, "[Refer].[SaveUserUsedByReferalCode]", sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                obj.responseMessage = rmessage;
                obj.responseCode = rcode;

                List<ReferalCodeUsedUser> usedUsers = new List<ReferalCodeUsedUser>();
                if (rcode == "1")
                {
                    obj.responseCode = rcode;
                    obj.recordCount = 1;
                    obj.responseObject = usedUsers;
                    obj.responseMessage = rmessage;
                }
                else
                {
                    obj.responseObject = usedUsers;
                    obj.responseCode = "0";
                    obj.recordCount = 0;
                    obj.responseMessage = "No Record Found!!!";
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
            }
            return obj;
        }
        /// <summary>
        /// Lists the users that [Refer].[GetUserUsedByReferalCode] returns for a BranchId and
        /// UserId, one ReferalCodeUsedUser per row. Each carries user and branch ids, names and
        /// CreatedOn as plain text.
        /// </summary>
        public ResponseClass<ReferalCodeUsedUser> GetUserByReferalCode(ReferalCodeUsedUser objReferalCodeUsedUser)
        {
            ResponseClass<ReferalCodeUsedUser> obj = new ResponseClass<ReferalCodeUsedUser>();
            try
            {
                Hashtable HT = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "Referal Code" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@BranchId", DbType.Int32, objReferalCodeUsedUser.BranchId, ParameterDirection.Input);
                sp.Add("@UserId", DbType.Int32, objReferalCodeUsedUser.UserId, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[Refer].[GetUserUsedByReferalCode]", ds, tableNames, sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                obj.responseMessage = rmessage;
                obj.responseCode = rcode;

                List<ReferalCodeUsedUser> usedUsers = new List<ReferalCodeUsedUser>();
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            ReferalCodeUsedUser userList = new ReferalCodeUsedUser();
                            userList.UserId = Convert.ToInt32(row["UserId"]);
                            userList.BranchId = Convert.ToInt32(row["BranchId"]);
                            userList.BranchName = Convert.ToString(row["BranchName"]);
                            userList.UserName = Convert.ToString(row["UserName"]);
                            userList.CreatedOn = Convert.ToString(row["CreatedOn"]);
                            usedUsers.Add(userList);
                        }
                        obj.responseCode = rcode;
                        obj.recordCount = ds.Tables[0].Rows.Count;
                        obj.responseObject = usedUsers;
                        obj.responseMessage = rmessage;
                    }
                    else
                    {
                        obj.responseObject = usedUsers;
                        obj.responseCode = "0";
                        obj.recordCount = 0;
                        obj.responseMessage = "No Record Found!!!";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
            }
            return obj;
        }
        /// <summary>
        /// Reads and writes refer prizes through [Refer].[GetReferPrizeDetails] for "save", "get",
        /// "deactivate" or "update". Save and update send the full prize, while get and deactivate
        /// send only PrizeType, plus PrizeId for deactivate. PrizeDate uses slashes (dd/MM/yyyy) on
        /// the way in and is turned back into that form on the way out, so the caller works in one
        /// format.
        /// </summary>
        public ResponseClass<ReferPrizeMasterDTO> GetReferPrizeDetail(ReferPrizeMasterDTO objReferPrizeMaster)
        {
            ResponseClass<ReferPrizeMasterDTO> obj = new ResponseClass<ReferPrizeMasterDTO>();
            try
            {
                Hashtable HT = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "Refer Prizes" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@Action", DbType.String, objReferPrizeMaster.Action, ParameterDirection.Input);
                if (objReferPrizeMaster.Action.ToLower() == "save")
                {
                    sp.Add("@PrizeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@PrizeName", DbType.String, objReferPrizeMaster.PrizeName, ParameterDirection.Input);
                    sp.Add("@PrizeType", DbType.String, objReferPrizeMaster.PrizeType, ParameterDirection.Input);
                    sp.Add("@PrizePhoto", DbType.String, objReferPrizeMaster.PrizePhoto, ParameterDirection.Input);
                    // An empty or null PrizeDate is allowed and sent as null. A non-empty one must
                    // match dd/MM/yyyy exactly, so a dashed day-month-year string throws
                    // FormatException and the call returns code "0".
                    if (!string.IsNullOrEmpty(objReferPrizeMaster.PrizeDate))
                    {
                        DateTime prizeDate = DateTime.ParseExact(objReferPrizeMaster.PrizeDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                        sp.Add("@PrizeDate", DbType.String, prizeDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        sp.Add("@PrizeDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    sp.Add("@PrizePosition", DbType.String, objReferPrizeMaster.PrizePosition, ParameterDirection.Input);
                    sp.Add("@PrizeDescription", DbType.String, objReferPrizeMaster.PrizeDescription, ParameterDirection.Input);
                }
                else if (objReferPrizeMaster.Action.ToLower() == "get" || objReferPrizeMaster.Action.ToLower() == "deactivate")
                {
                    // deactivate needs the PrizeId of the prize it acts on, while get sends it as
                    // null.
                    if (objReferPrizeMaster.Action.ToLower() == "deactivate")
                    {
                        sp.Add("@PrizeId", DbType.Int32, objReferPrizeMaster.PrizeId, ParameterDirection.Input);
                    }
                    else
                    {
                        sp.Add("@PrizeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    sp.Add("@PrizeName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // PrizeType keeps the caller's value for both get and deactivate, while every
                    // other content field goes as null.
                    sp.Add("@PrizeType", DbType.String, objReferPrizeMaster.PrizeType, ParameterDirection.Input);
                    sp.Add("@PrizePhoto", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@PrizeDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@PrizePosition", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@PrizeDescription", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objReferPrizeMaster.Action.ToLower() == "update")
                {
                    // Update sends the save fields plus the caller's PrizeId and applies the same
                    // optional dd/MM/yyyy rule to PrizeDate.
                    sp.Add("@PrizeId", DbType.Int32, objReferPrizeMaster.PrizeId, ParameterDirection.Input);
                    sp.Add("@PrizeName", DbType.String, objReferPrizeMaster.PrizeName, ParameterDirection.Input);
                    sp.Add("@PrizeType", DbType.String, objReferPrizeMaster.PrizeType, ParameterDirection.Input);
                    sp.Add("@PrizePhoto", DbType.String, objReferPrizeMaster.PrizePhoto, ParameterDirection.Input);
                    if (!string.IsNullOrEmpty(objReferPrizeMaster.PrizeDate))
                    {
                        DateTime prizeDate = DateTime.ParseExact(objReferPrizeMaster.PrizeDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                        sp.Add("@PrizeDate", DbType.String, prizeDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        sp.Add("@PrizeDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    sp.Add("@PrizePosition", DbType.String, objReferPrizeMaster.PrizePosition, ParameterDirection.Input);
                    sp.Add("@PrizeDescription", DbType.String, objReferPrizeMaster.PrizeDescription, ParameterDirection.Input);
                }
                
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sp.Add("@PrizeNote", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[Refer].[GetReferPrizeDetails]", ds, tableNames, sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                obj.responseMessage = rmessage;
                obj.responseCode = rcode;

                List<ReferPrizeMasterDTO> referPrizeMasterList = new List<ReferPrizeMasterDTO>();
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            ReferPrizeMasterDTO referPrizeMaster = new ReferPrizeMasterDTO();
                            referPrizeMaster.PrizeId = Convert.ToInt32(row["PrizeId"]);
                            referPrizeMaster.PrizeName = Convert.ToString(row["PrizeName"]);
                            referPrizeMaster.PrizeType = Convert.ToString(row["PrizeType"]);
                            referPrizeMaster.PrizePhoto = Convert.ToString(row["PrizePhoto"]);
                            // The PrizeDate column's text must be exactly yyyy-MM-dd. It is parsed
                            // and rewritten as dd/MM/yyyy, which moves the four-digit year from
                            // the front to the end. DBNull and empty text both give "" through
                            // Convert.ToString, skip the parse and leave PrizeDate empty. Any
                            // other shape throws, and the whole call returns code "0".
                            referPrizeMaster.PrizeDate = Convert.ToString(row["PrizeDate"]) != "" ? DateTime.ParseExact(Convert.ToString(row["PrizeDate"]), "yyyy-MM-dd", CultureInfo.InvariantCulture).ToString("dd/MM/yyyy") : "";
                            referPrizeMaster.PrizePosition = Convert.ToString(row["PrizePosition"]);
                            referPrizeMaster.PrizeDescription = Convert.ToString(row["PrizeDescription"]);
                            referPrizeMasterList.Add(referPrizeMaster);
                        }
                        obj.responseCode = rcode;
                        obj.recordCount = ds.Tables[0].Rows.Count;
                        obj.responseObject = referPrizeMasterList;
                        obj.responseMessage = rmessage;
                    }
                    else
                    {
                        obj.responseObject = referPrizeMasterList;
                        obj.responseCode = "0";
                        obj.recordCount = 0;
                        obj.responseMessage = "No Record Found!!!";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
            }
            return obj;
        }
        /// <summary>
        /// Lists a student's classmates for code sharing from
        /// [Refer].[GetClassmatesListForShareCode], sending AppAccessId as Int64. StudentId is read
        /// from the StudentMasterId column and the photo path from ImagePath. Each row also carries
        /// an IsUsed integer, which throws on DBNull like the id.
        /// </summary>
        public ResponseClass<StudentListForShareCode> GetClassmatesListForShareCode(StudentListForShareCode objStudentListForShareCode)
        {
            ResponseClass<StudentListForShareCode> obj = new ResponseClass<StudentListForShareCode>();
            try
            {
                Hashtable HT = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "Referal Code" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@StudentId", DbType.Int32, objStudentListForShareCode.StudentId, ParameterDirection.Input);
                sp.Add("@AppAccessId", DbType.Int64, objStudentListForShareCode.AppAccessId, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[Refer].[GetClassmatesListForShareCode]", ds, tableNames, sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                obj.responseMessage = rmessage;
                obj.responseCode = rcode;

                List<StudentListForShareCode> studListForShare = new List<StudentListForShareCode>();
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            StudentListForShareCode studentListForShare = new StudentListForShareCode();
                            studentListForShare.StudentId = Convert.ToInt32(row["StudentMasterId"]);
                            studentListForShare.StudentName = Convert.ToString(row["StudentName"]);
                            studentListForShare.StudentImage = Convert.ToString(row["ImagePath"]);
                            studentListForShare.FatherName = Convert.ToString(row["FatherName"]);
                            studentListForShare.Class = Convert.ToString(row["ClassMasterName"]);
                            studentListForShare.Section = Convert.ToString(row["SectionName"]);
                            studentListForShare.IsUsed = Convert.ToInt32(row["IsUsed"]);
                            studListForShare.Add(studentListForShare);
                        }
                        obj.responseCode = rcode;
                        obj.recordCount = ds.Tables[0].Rows.Count;
                        obj.responseObject = studListForShare;
                        obj.responseMessage = rmessage;
                    }
                    else
                    {
                        obj.responseObject = studListForShare;
                        obj.responseCode = "0";
                        obj.recordCount = 0;
                        obj.responseMessage = "No Record Found!!!";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
            }
            return obj;
        }
        /// <summary>
        /// Prepares referral-code notifications for chosen classmates in two steps. First,
        /// [Refer].[GetNotificationTemplateForShareCode] returns one row per recipient with its
        /// message text. Then CommonSMSFunction.CheckNotificationDetails receives those rows as a
        /// table. The request's StudentIds text goes to the procedure unchanged. The response never
        /// carries rows; success is judged by the first table that CheckNotificationDetails
        /// returns.
        /// </summary>
        public ResponseClass<StudentListForShareCode> SendReferCodeNotificationToClassmates(StudentListForShareCode objStudentListForShareCode)
        {
            ResponseClass<StudentListForShareCode> obj = new ResponseClass<StudentListForShareCode>();
            try
            {
                Hashtable HT = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "Referal Code" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@StudentId", DbType.Int32, objStudentListForShareCode.StudentId, ParameterDirection.Input);
                sp.Add("@StudentIds", DbType.String, objStudentListForShareCode.StudentIds, ParameterDirection.Input);
                sp.Add("@AppAccessId", DbType.Int64, objStudentListForShareCode.AppAccessId, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[Refer].[GetNotificationTemplateForShareCode]", ds, tableNames, sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                obj.responseMessage = rmessage;
                obj.responseCode = rcode;

                List<StudentListForShareCode> studListForShare = new List<StudentListForShareCode>();
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // studentInfo is the table handed to CheckNotificationDetails. Its eight
                        // column names and their order are the layout that method receives.
                        DataTable studentInfo = new DataTable();
                        DataSet sendDs = new DataSet();
                        studentInfo.Columns.Add("StudentId");
                        studentInfo.Columns.Add("StudentName");
                        studentInfo.Columns.Add("PageUrl");
                        studentInfo.Columns.Add("SentNotification");
                        studentInfo.Columns.Add("NotificationResponse");
                        studentInfo.Columns.Add("Message");
                        studentInfo.Columns.Add("Title");
                        studentInfo.Columns.Add("ParentId");
                        DataTable dataTable = new DataTable();
                        dataTable = ds.Tables[0];
                        // Branch, page name, page URL, app name and title come from the first row
                        // only and are used for every recipient. BranchId is unboxed with a cast,
                        // which throws unless the column value is exactly an int, so a DBNull or a
                        // wider integer type ends the call with code "0".
                        int branchId = (int)dataTable.Rows[0]["BranchId"];
                        string pageName = dataTable.Rows[0]["PageName"].ToString();
                        string pageUrl = dataTable.Rows[0]["PageUrl"].ToString();
                        string appName = dataTable.Rows[0]["AppName"].ToString();
                        string title = dataTable.Rows[0]["Title"].ToString();
                        // Each recipient row is copied in column order: StudentId, StudentName,
                        // the shared page URL, the fixed values "0" and "Not Sent" for
                        // SentNotification and NotificationResponse, the row's own Message, the
                        // shared title and ParentId. Three template rows give three rows that
                        // differ only in student, message and parent.
                        for (int i = 0; i < dataTable.Rows.Count; i++)
                        {
                            studentInfo.Rows.Add(dataTable.Rows[i]["StudentId"], dataTable.Rows[i]["StudentName"], pageUrl, "0", "Not Sent", dataTable.Rows[i]["Message"], title, dataTable.Rows[i]["ParentId"]);
                        }
                        if (studentInfo.Rows.Count > 0)
                        {
                            // A new CommonSMSFunction is created for each call and given the table
                            // together with the page name, app name, branch and page URL from the
                            // first template row.
                            BusinessLayer.RALVINEX.API.CommonSMSFunction commonSMSFunction = new BusinessLayer.RALVINEX.API.CommonSMSFunction();
                            sendDs = commonSMSFunction.CheckNotificationDetails(studentInfo, pageName, appName, branchId, pageUrl);
                        }
                        // recordCount is the row count of the first table returned by
                        // CheckNotificationDetails, not the number of recipients. If it returns
                        // two rows for three recipients, recordCount is 2 and the success text is
                        // used. A returned DataSet with no tables makes this index throw, which
                        // ends in code "0".
                        obj.recordCount = sendDs.Tables[0].Rows.Count;
                        if (obj.recordCount > 0)
                        {
                            obj.responseCode = rcode;
                            obj.responseObject = studListForShare;
                            // On success the procedure's message is replaced with the fixed text,
                            // while responseCode keeps @Rcode. With zero rows, both code and
                            // message are replaced with "0" and "Notification Not Sent".
                            obj.responseMessage = "Notification Sent Successfully.";
                        }
                        else
                        {
                            obj.responseObject = studListForShare;
                            obj.responseCode = "0";
                            obj.recordCount = 0;
                            obj.responseMessage = "Notification Not Sent";
                        }
                    }
                    else
                    {
                        obj.responseObject = studListForShare;
                        obj.responseCode = "0";
                        obj.recordCount = 0;
                        obj.responseMessage = "No Record Found!!!";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
            }
            return obj;
        }
        /// <summary>
        /// Lists a student's documents for a branch from [dbo].[GetDocListForStudent], one entry
        /// per row with type id, name and path. DocTypeId is read from the DocumentTypeId column.
        /// An empty first table gives an empty list with code "0".
        /// </summary>
        public ResponseClass<StudentDocListMaster> GetDocListByStudentId(StudentDocListMaster objStudentDocListMaster)
        {
            ResponseClass<StudentDocListMaster> obj = new ResponseClass<StudentDocListMaster>();
            try
            {
                Hashtable HT = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "Student Documents List" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@StudentId", DbType.Int32, objStudentDocListMaster.StudentId, ParameterDirection.Input);
                sp.Add("@BranchId", DbType.Int32, objStudentDocListMaster.BranchId, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GetDocListForStudent]", ds, tableNames, sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                obj.responseMessage = rmessage;
                obj.responseCode = rcode;

                List<StudentDocListMaster> studentDocLists = new List<StudentDocListMaster>();
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            StudentDocListMaster studentDocs = new StudentDocListMaster();
                            studentDocs.StudentId = Convert.ToInt32(row["StudentId"]);
                            studentDocs.DocTypeId = Convert.ToInt32(row["DocumentTypeId"]);
                            studentDocs.BranchId = Convert.ToInt32(row["BranchId"]);
                            studentDocs.DocumentName = Convert.ToString(row["DocumentName"]);
                            studentDocs.DocumentPath = Convert.ToString(row["DocumentPath"]);
                            studentDocLists.Add(studentDocs);
                        }
                        obj.responseCode = rcode;
                        obj.recordCount = ds.Tables[0].Rows.Count;
                        obj.responseObject = studentDocLists;
                        obj.responseMessage = rmessage;
                    }
                    else
                    {
                        obj.responseObject = studentDocLists;
                        obj.responseCode = "0";
                        obj.recordCount = 0;
                        obj.responseMessage = "No Record Found!!!";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
            }
            return obj;
        }
        /// <summary>
        /// Lists refer exams for a year and prize type from [Refer].[GetReferExam]. FromDate and
        /// ToDate come back as Convert.ToString text and are not reformatted. IsResultDeclared goes
        /// through Convert.ToBoolean, so a DBNull there fails the whole call.
        /// </summary>
        public ResponseClass<ReferExamListMaster> GetReferExamList(ReferExamListMaster objReferExamListMaster)
        {
            ResponseClass<ReferExamListMaster> obj = new ResponseClass<ReferExamListMaster>();
            try
            {
                Hashtable HT = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "Refer Exam List" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@Year", DbType.Int32, objReferExamListMaster.Year, ParameterDirection.Input);
                sp.Add("@PrizeType", DbType.String, objReferExamListMaster.PrizeType, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[Refer].[GetReferExam]", ds, tableNames, sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                obj.responseMessage = rmessage;
                obj.responseCode = rcode;

                List<ReferExamListMaster> referExamList = new List<ReferExamListMaster>();
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            ReferExamListMaster referExamListMaster = new ReferExamListMaster();
                            referExamListMaster.Id = Convert.ToInt32(row["Id"]);
                            referExamListMaster.IsResultDeclared = Convert.ToBoolean(row["IsResultDeclared"]);
                            referExamListMaster.ExamName = Convert.ToString(row["ExamName"]);
                            referExamListMaster.FromDate = Convert.ToString(row["FromDate"]);
                            referExamListMaster.ToDate = Convert.ToString(row["ToDate"]);
                            referExamList.Add(referExamListMaster);
                        }
                        obj.responseCode = rcode;
                        obj.recordCount = ds.Tables[0].Rows.Count;
                        obj.responseObject = referExamList;
                        obj.responseMessage = rmessage;
                    }
                    else
                    {
                        obj.responseObject = referExamList;
                        obj.responseCode = "0";
                        obj.recordCount = 0;
                        obj.responseMessage = "No Record Found!!!";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
            }
            return obj;
        }
        /// <summary>
        /// Lists the users for one refer exam from [Refer].[GetUserDetailForReferPrize]. Each row
        /// gives referral and branch details, class and parent fields, the ReferUsed count and
        /// three flags. The table label "Refer Exam List" matches the one used for the exam list
        /// and does not affect which table is read, since index 0 is used.
        /// </summary>
        public ResponseClass<ReferPrizeUserListMaster> GetUserDetailForReferPrize(ReferPrizeUserListMaster objReferPrizeUserListMaster)
        {
            ResponseClass<ReferPrizeUserListMaster> obj = new ResponseClass<ReferPrizeUserListMaster>();
            try
            {
                Hashtable HT = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "Refer Exam List" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@ExamId", DbType.Int32, objReferPrizeUserListMaster.ExamId, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[Refer].[GetUserDetailForReferPrize]", ds, tableNames, sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                obj.responseMessage = rmessage;
                obj.responseCode = rcode;

                List<ReferPrizeUserListMaster> referPrizeUserListMaster = new List<ReferPrizeUserListMaster>();
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            ReferPrizeUserListMaster userListMaster = new ReferPrizeUserListMaster();
                            userListMaster.UserId = Convert.ToInt32(row["UserId"]);
                            userListMaster.BranchId = Convert.ToInt32(row["BranchId"]);
                            userListMaster.BranchName = Convert.ToString(row["BranchName"]);
                            userListMaster.ReferalCode = Convert.ToString(row["ReferalCode"]);
                            userListMaster.UserName = Convert.ToString(row["UserName"]);
                            userListMaster.UserType = Convert.ToString(row["UserType"]);
                            userListMaster.Class = Convert.ToString(row["Class"]);
                            userListMaster.Section = Convert.ToString(row["Section"]);
                            userListMaster.FatherName = Convert.ToString(row["FatherName"]);
                            userListMaster.FatherJob = Convert.ToString(row["FatherJob"]);
                            userListMaster.MotherName = Convert.ToString(row["MotherName"]);
                            userListMaster.MotherJob = Convert.ToString(row["MotherJob"]);
                            userListMaster.PrizeType = Convert.ToString(row["PrizeType"]);
                            userListMaster.ReferUsed = Convert.ToInt32(row["ReferUsed"]);
                            // The three flags go through Convert.ToBoolean and ReferUsed through
                            // Convert.ToInt32. A DBNull in any of them throws and the whole list
                            // is replaced by a code-"0" response, so the procedure must return
                            // non-null values for every user.
                            userListMaster.IsResultDeclared = Convert.ToBoolean(row["IsResultDeclared"]);
                            userListMaster.IsWinner = Convert.ToBoolean(row["IsWinner"]);
                            userListMaster.IsPreviousWinner = Convert.ToBoolean(row["IsPreviousWinner"]);
                            referPrizeUserListMaster.Add(userListMaster);
                        }
                        obj.responseCode = rcode;
                        obj.recordCount = ds.Tables[0].Rows.Count;
                        obj.responseObject = referPrizeUserListMaster;
                        obj.responseMessage = rmessage;
                    }
                    else
                    {
                        obj.responseObject = referPrizeUserListMaster;
                        obj.responseCode = "0";
                        obj.recordCount = 0;
                        obj.responseMessage = "No Record Found!!!";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
            }
            return obj;
        }
        public ResponseClass<ReferPrizeWinnerUser> SaveReferWinnerList(ReferPrizeWinnerUser objReferPrizeWinnerUser)
        {
            ResponseClass<ReferPrizeWinnerUser> obj = new ResponseClass<ReferPrizeWinnerUser>();
            try
            {
                // The table type is matched by column position, so these headers need not match
                // the source properties. The StudentId column takes UserId, Position takes
                // Position and PassPercentage takes ReferCount. A winner with ReferCount 12
                // reaches the procedure with 12 in the third position.
                DataTable tvp = new DataTable();
                tvp.Columns.Add("StudentId");
                tvp.Columns.Add("Position");
                tvp.Columns.Add("PassPercentage");
                foreach (ReferWinnerUserList winners in objReferPrizeWinnerUser.referWinnerUserLists)
                {
                    tvp.Rows.Add(winners.UserId, winners.Position, winners.ReferCount);
                }
                Hashtable HT = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "Refer Exam List" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.AddSQL("@TVP", SqlDbType.Structured, tvp, ParameterDirection.Input);
                sp.Add("@ExamId", DbType.Int32, objReferPrizeWinnerUser.ExamId, ParameterDirection.Input);
                sp.Add("@CreatedBy", DbType.Int32, objReferPrizeWinnerUser.CreatedBy, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDBQuery(CommandType.StoredProcedure, "[Refer].[SaveReferWinnerList]", sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                obj.responseMessage = rmessage;
                obj.responseCode = rcode;

                List<ReferPrizeWinnerUser> referPrizeWinnerUsers = new List<ReferPrizeWinnerUser>();
                obj.responseCode = rcode;
                obj.recordCount = 0;
                obj.responseObject = referPrizeWinnerUsers;
                obj.responseMessage = rmessage;
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
            }
            return obj;
        }
        public ResponseClass<ReferPrizeDistributionStd> GetUserForReferPrizeDistribution(ReferPrizeDistributionStd objReferPrizeDistributionStd)
        {
            ResponseClass<ReferPrizeDistributionStd> obj = new ResponseClass<ReferPrizeDistributionStd>();
            try
            {
                Hashtable HT = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "Refer Winners List" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@Action", DbType.String, objReferPrizeDistributionStd.Action, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[Refer].[GetReferWinnersForPrizeDistribution]", ds, tableNames, sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                obj.responseMessage = rmessage;
                obj.responseCode = rcode;

                List<ReferPrizeDistributionStd> referPrizeDistributionStds = new List<ReferPrizeDistributionStd>();
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            ReferPrizeDistributionStd referPrizeDistributionStd = new ReferPrizeDistributionStd();
                            referPrizeDistributionStd.resultId = Convert.ToInt32(row["resultId"]);
                            referPrizeDistributionStd.examId = Convert.ToInt32(row["examId"]);
                            referPrizeDistributionStd.position = Convert.ToString(row["position"]);
                            referPrizeDistributionStd.userId = Convert.ToInt32(row["UserId"]);
                            referPrizeDistributionStd.prizeId = Convert.ToInt32(row["prizeId"]);
                            referPrizeDistributionStd.itemId = Convert.ToInt32(row["itemId"]);
                            referPrizeDistributionStd.examName = Convert.ToString(row["examName"]);
                            referPrizeDistributionStd.ExamType = Convert.ToString(row["ExamType"]);
                            referPrizeDistributionStd.ExamYear = Convert.ToString(row["ExamYear"]);
                            // The date columns are optional: DBNull gives null, and other values
                            // are parsed with DateTime.TryParse under the current culture. Text
                            // that does not parse also gives null instead of throwing. Parsed
                            // dates are written as dd-MMM-yyyy, where MMM is the current culture's
                            // abbreviated month name, such as "Mar" under an English culture.
                            referPrizeDistributionStd.resultDate = row["resultDate"] != DBNull.Value && DateTime.TryParse(Convert.ToString(row["resultDate"]), out DateTime resultDate)
                                ? resultDate.ToString("dd-MMM-yyyy")
                                : null;

                            referPrizeDistributionStd.examstartDate = row["FromDate"] != DBNull.Value && DateTime.TryParse(Convert.ToString(row["FromDate"]), out DateTime startDate)
                                ? startDate.ToString("dd-MMM-yyyy")
                                : null;

                            referPrizeDistributionStd.examendDate = row["ToDate"] != DBNull.Value && DateTime.TryParse(Convert.ToString(row["ToDate"]), out DateTime endDate)
                                ? endDate.ToString("dd-MMM-yyyy")
                                : null;
                            // ReferCount and IsDistributorAssign have no DBNull handling, unlike
                            // the dates, so a null in either throws and the catch returns code "0"
                            // with no list.
                            referPrizeDistributionStd.ReferCount = Convert.ToInt32(row["ReferCount"]);
                            referPrizeDistributionStd.studentName = Convert.ToString(row["studentName"]);
                            referPrizeDistributionStd.className = Convert.ToString(row["className"]);
                            referPrizeDistributionStd.sectionName = Convert.ToString(row["sectionName"]);
                            referPrizeDistributionStd.BranchName = Convert.ToString(row["branchName"]);
                            referPrizeDistributionStd.itemName = Convert.ToString(row["itemName"]);
                            referPrizeDistributionStd.prizePhoto = Convert.ToString(row["prizePhoto"]);
                            referPrizeDistributionStd.contact = Convert.ToString(row["Contact"]);
                            referPrizeDistributionStd.IsDistributorAssign = Convert.ToBoolean(row["IsDistributorAssign"]);
                            referPrizeDistributionStds.Add(referPrizeDistributionStd);
                        }
                    }
                    obj.responseCode = rcode;
                    obj.responseMessage = rmessage;
                    obj.recordCount = ds.Tables[0].Rows.Count;
                    obj.responseObject = referPrizeDistributionStds;
                }
                else
                {
                    obj.responseObject = null;
                    obj.responseCode = rcode;
                    obj.recordCount = 0;
                    obj.responseMessage = rmessage;
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
            }
            return obj;
        }
        /// <summary>
        /// Reads or writes prize-distributor assignments for refer winners through
        /// [Refer].[AssignReferPrizeDistributortoUser]. The winners travel as a four-column table
        /// for every action. "getassigned" sends null distributor and remarks, and any other action
        /// sends the caller's DistributionId and Remarks. Returned rows carry DistributionDate,
        /// ContactPerson, Name, ContactNo and Location alongside the exam, prize and student
        /// columns.
        /// </summary>
        public ResponseClass<ReferPrizeDistributionStd> AssignReferPrizeDistributorToUser(ReferMasterBO objReferMasterBO)
        {
            ResponseClass<ReferPrizeDistributionStd> obj = new ResponseClass<ReferPrizeDistributionStd>();
            // This table is built before the try block. An exception here, such as one from a null
            // AssignReferPrizesToUser list, leaves the method to the caller instead of becoming a
            // code-"0" response.
            DataTable assignReferDt = new DataTable();
            assignReferDt.Columns.Add("PrizeId");
            assignReferDt.Columns.Add("ResultId");
            assignReferDt.Columns.Add("StudentId");
            assignReferDt.Columns.Add("ItemId");
            // Columns map by position to the table type: PrizeId, ResultId, the entry's UserId in
            // the StudentId column, then ItemId. An empty list still sends a table, just with no
            // rows.
            foreach (AssignReferPrizesToUser assign in objReferMasterBO.AssignReferPrizesToUser)
            {
                assignReferDt.Rows.Add(assign.PrizeId, assign.ResultId, assign.UserId, assign.ItemId);
            }
            try
            {
                Hashtable HT = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "Refer Winners List" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@Action", DbType.String, objReferMasterBO.Action, ParameterDirection.Input);
                // DistributionDate is optional for every action. An empty or null value sends
                // null; anything else must be dd-MM-yyyy and goes out as yyyy-MM-dd.
                if (!string.IsNullOrEmpty(objReferMasterBO.DistributionDate))
                {
                    DateTime prizeDate = DateTime.ParseExact(objReferMasterBO.DistributionDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    sp.Add("@DistributionDate", DbType.String, prizeDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    sp.Add("@DistributionDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // This test compares Action exactly, with no ToLower, so only the lower-case text
                // "getassigned" takes the null branch. "GetAssigned" falls into the else branch
                // and sends the caller's distributor and remarks.
                if(objReferMasterBO.Action == "getassigned")
                {
                    sp.Add("@DistributorId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Remarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.AddSQL("@tvp", SqlDbType.Structured, assignReferDt, ParameterDirection.Input);
                }
                else
                {
                    sp.Add("@DistributorId", DbType.String, objReferMasterBO.DistributionId, ParameterDirection.Input);
                    sp.Add("@Remarks", DbType.String, objReferMasterBO.Remarks, ParameterDirection.Input);
                    sp.AddSQL("@tvp", SqlDbType.Structured, assignReferDt, ParameterDirection.Input);
                }
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure runs with ExecuteDataSet for every action, so writes also return
                // the rows it selects afterwards.
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[Refer].[AssignReferPrizeDistributortoUser]", ds, tableNames, sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                obj.responseMessage = rmessage;
                obj.responseCode = rcode;

                List<ReferPrizeDistributionStd> referPrizeDistributionStds = new List<ReferPrizeDistributionStd>();
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            ReferPrizeDistributionStd referPrizeDistributionStd = new ReferPrizeDistributionStd();
                            referPrizeDistributionStd.DistributionDate = Convert.ToString(row["DistributionDate"]);
                            referPrizeDistributionStd.ContactPerson = Convert.ToString(row["ContactPerson"]);
                            referPrizeDistributionStd.Name = Convert.ToString(row["Name"]);
                            referPrizeDistributionStd.ContactNo = Convert.ToString(row["ContactNo"]);
                            referPrizeDistributionStd.Location = Convert.ToString(row["Location"]);
                            referPrizeDistributionStd.BranchId = Convert.ToInt32(row["BranchId"]);
                            referPrizeDistributionStd.BranchName = Convert.ToString(row["BranchName"]);
                            referPrizeDistributionStd.remarks = Convert.ToString(row["Remarks"]);
                            // AssignId is stored in assigned and the pd_Address column in address.
                            // These columns and the distribution columns are read only in this
                            // method; IsDistributorAssign, read by
                            // GetUserForReferPrizeDistribution, is not read here.
                            referPrizeDistributionStd.assigned = Convert.ToInt32(row["AssignId"]);
                            referPrizeDistributionStd.resultId = Convert.ToInt32(row["resultId"]);
                            referPrizeDistributionStd.examId = Convert.ToInt32(row["examId"]);
                            referPrizeDistributionStd.position = Convert.ToString(row["position"]);
                            referPrizeDistributionStd.userId = Convert.ToInt32(row["UserId"]);
                            referPrizeDistributionStd.prizeId = Convert.ToInt32(row["prizeId"]);
                            referPrizeDistributionStd.itemId = Convert.ToInt32(row["itemId"]);
                            referPrizeDistributionStd.examName = Convert.ToString(row["examName"]);
                            referPrizeDistributionStd.ExamType = Convert.ToString(row["ExamType"]);
                            referPrizeDistributionStd.ExamYear = Convert.ToString(row["ExamYear"]);
                            referPrizeDistributionStd.resultDate = row["resultDate"] != DBNull.Value && DateTime.TryParse(Convert.ToString(row["resultDate"]), out DateTime resultDate)
                                ? resultDate.ToString("dd-MMM-yyyy")
                                : null;

                            referPrizeDistributionStd.examstartDate = row["FromDate"] != DBNull.Value && DateTime.TryParse(Convert.ToString(row["FromDate"]), out DateTime startDate)
                                ? startDate.ToString("dd-MMM-yyyy")
                                : null;

                            referPrizeDistributionStd.examendDate = row["ToDate"] != DBNull.Value && DateTime.TryParse(Convert.ToString(row["ToDate"]), out DateTime endDate)
                                ? endDate.ToString("dd-MMM-yyyy")
                                : null;
                            referPrizeDistributionStd.ReferCount = Convert.ToInt32(row["ReferCount"]);
                            referPrizeDistributionStd.studentName = Convert.ToString(row["studentName"]);
                            referPrizeDistributionStd.className = Convert.ToString(row["className"]);
                            referPrizeDistributionStd.sectionName = Convert.ToString(row["sectionName"]);
                            referPrizeDistributionStd.address = Convert.ToString(row["pd_Address"]);
                            referPrizeDistributionStd.itemName = Convert.ToString(row["itemName"]);
                            referPrizeDistributionStd.prizePhoto = Convert.ToString(row["prizePhoto"]);
                            referPrizeDistributionStd.contact = Convert.ToString(row["Contact"]);
                            referPrizeDistributionStds.Add(referPrizeDistributionStd);
                        }
                    }
                    obj.responseCode = rcode;
                    obj.responseMessage = rmessage;
                    // recordCount equals the number of rows in the first table, zero included.
                    // When no table is returned, the else branch leaves responseObject null.
                    obj.recordCount = ds.Tables[0].Rows.Count;
                    obj.responseObject = referPrizeDistributionStds;
                }
                else
                {
                    obj.responseObject = null;
                    obj.responseCode = rcode;
                    obj.recordCount = 0;
                    obj.responseMessage = rmessage;
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
            }
            return obj;
        }
        public ResponseClass<ReferMasterBO> DeleteAssignedReferPrizeDistributorOfUser(ReferMasterBO objReferMasterBO)
        {
            ResponseClass<ReferMasterBO> obj = new ResponseClass<ReferMasterBO>();
            try
            {
                Hashtable HT = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@Action", DbType.String, objReferMasterBO.Action, ParameterDirection.Input);
                sp.Add("@Id", DbType.String, objReferMasterBO.DistributionId, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDBQuery(CommandType.StoredProcedure, "[Refer].[DeleteAssignedPrizeDistributorToUsers]", sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                obj.responseMessage = rmessage;
                obj.responseCode = rcode;

                List<ReferMasterBO> referMasters = new List<ReferMasterBO>();
                obj.responseCode = rcode;
                obj.responseMessage = rmessage;
                obj.recordCount = 0;
                obj.responseObject = referMasters;
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
            }
            return obj;
        }
        /// <summary>
        /// Reads a staff member's attendance for a branch from
        /// [dbo].[GetStaffAttendanceNewByStaffIdForApp]. The first table holds totals (present,
        /// absent, leave) and the second holds entries with StaffId, AttendanceStatus, Attendance
        /// and UploadDate. Both lists are wrapped in one StaffAttendanceStatusBO, so a successful
        /// call returns exactly one element even when both lists are empty. recordCount stays 0.
        /// </summary>
        public ResponseClass<StaffAttendanceStatusBO> GetStaffAttendanceStatusByIdForApp(StaffAttendanceStatusBO objStaffAttendanceStatusBO)
        {
            ResponseClass<StaffAttendanceStatusBO> obj = new ResponseClass<StaffAttendanceStatusBO>();
            try
            {
                Hashtable HT = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "Attendance Count List", "Staff Attendance List" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@Action", DbType.String, objStaffAttendanceStatusBO.Action, ParameterDirection.Input);
                sp.Add("@StaffId", DbType.Int32, objStaffAttendanceStatusBO.StaffId, ParameterDirection.Input);
                sp.Add("@BranchId", DbType.Int32, objStaffAttendanceStatusBO.BranchId, ParameterDirection.Input);
                // Both dates are optional. An empty or null value is sent as null typed
                // DbType.Date; anything else must be dd-MM-yyyy and is sent as a yyyy-MM-dd string
                // typed DbType.String.
                if (!string.IsNullOrEmpty(objStaffAttendanceStatusBO.FromDate))
                {
                    DateTime fromDate = DateTime.ParseExact(objStaffAttendanceStatusBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    sp.Add("@FromDate", DbType.String, fromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    sp.Add("@FromDate", DbType.Date, DBNull.Value, ParameterDirection.Input);
                }
                if (!string.IsNullOrEmpty(objStaffAttendanceStatusBO.ToDate))
                {
                    DateTime fromDate = DateTime.ParseExact(objStaffAttendanceStatusBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    sp.Add("@ToDate", DbType.String, fromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    sp.Add("@ToDate", DbType.Date, DBNull.Value, ParameterDirection.Input);
                }
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GetStaffAttendanceNewByStaffIdForApp]", ds, tableNames, sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                obj.responseMessage = rmessage;
                obj.responseCode = rcode;

                List<StaffAttendanceStatusBO> staffAttendanceStatus = new List<StaffAttendanceStatusBO>();
                List<StaffAttendanceStatusList> staffAttendanceStatusList = new List<StaffAttendanceStatusList>();
                List<StaffAttendanceCountList> staffAttendanceCount = new List<StaffAttendanceCountList>();
                // The procedure has to return at least two tables, because Tables[0] and Tables[1]
                // are indexed without checking Tables.Count. A missing table throws, and the catch
                // reports code "0".
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            StaffAttendanceCountList attendanceCount = new StaffAttendanceCountList();
                            attendanceCount.TotalPresent = Convert.ToInt32(row["TotalPresent"]);
                            attendanceCount.TotalAbsent = Convert.ToInt32(row["TotalAbsent"]);
                            attendanceCount.TotalLeave = Convert.ToInt32(row["TotalLeave"]);
                            staffAttendanceCount.Add(attendanceCount);
                        }
                    }
                    if (ds.Tables[1].Rows.Count > 0)
                    {

                        foreach (DataRow row in ds.Tables[1].Rows)
                        {
                            StaffAttendanceStatusList List = new StaffAttendanceStatusList();
                            List.StaffId = Convert.ToInt32(row["StaffId"]);
                            List.AttendanceStatus = Convert.ToString(row["AttendanceStatus"]);
                            List.Attendance = Convert.ToString(row["Attendance"]);
                            List.UploadDate = Convert.ToString(row["UploadDate"]);
                            staffAttendanceStatusList.Add(List);
                        }
                    }
                    // One totals row and twenty entry rows give a single StaffAttendanceStatusBO
                    // whose count list has one item and whose status list has twenty.
                    StaffAttendanceStatusBO list = new StaffAttendanceStatusBO();
                    list.StaffAttendanceStatusList = staffAttendanceStatusList;
                    list.StaffAttendanceCountList = staffAttendanceCount;
                    staffAttendanceStatus.Add(list);
                }
                obj.responseCode = rcode;
                obj.responseMessage = rmessage;
                obj.recordCount = 0;
                obj.responseObject = staffAttendanceStatus;
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
            }
            return obj;
        }
        /// <summary>
        /// Reads a student's profile from [dbo].[GetStudentProfileColumns]. The first table holds
        /// Id, Attribute and value rows and the second holds the student rows, with StudentId sent
        /// as a string. responseObject is the student list, which is empty when the second table
        /// has no rows, and recordCount stays 0.
        /// </summary>
        public ResponseClass<StudentProfileDTO> GetStudentProfileBySchoolId(StudentProfileDTO objStudentProfileDTO)
        {
            ResponseClass<StudentProfileDTO> obj = new ResponseClass<StudentProfileDTO>();
            try
            {
                Hashtable HT = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "Profile Columns", "Student Profile List" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@Action", DbType.String, objStudentProfileDTO.Action, ParameterDirection.Input);
                sp.Add("@StudentId", DbType.String, objStudentProfileDTO.StudentId, ParameterDirection.Input);
                sp.Add("@SchoolId", DbType.Int32, objStudentProfileDTO.SchoolId, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GetStudentProfileColumns]", ds, tableNames, sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                obj.responseMessage = rmessage;
                obj.responseCode = rcode;

                List<StudentProfileFieldsList> studentProfileFieldsList = new List<StudentProfileFieldsList>();
                List<StudentProfileDTO> studentProfileList = new List<StudentProfileDTO>();
                if (ds != null)
                {
                    // The first table is read fully before the second because every student built
                    // from the second table takes the finished field list.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            StudentProfileFieldsList list = new StudentProfileFieldsList();
                            list.Id = Convert.ToString(row["Id"]);
                            list.Attribute = Convert.ToString(row["Attribute"]);
                            list.value = Convert.ToString(row["value"]);
                            studentProfileFieldsList.Add(list);
                        }
                    }
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[1].Rows)
                        {
                            StudentProfileDTO list = new StudentProfileDTO();
                            list.SchoolId = Convert.ToInt32(row["SchoolId"]);
                            list.StudentId = Convert.ToString(row["StudentId"]);
                            list.StudentName = Convert.ToString(row["StudentName"]);
                            list.StudentImage = Convert.ToString(row["ImagePath"]);
                            list.IsChangeImage = Convert.ToBoolean(row["ChangeStudentImage"]);
                            // Every student DTO receives the same list object, not a copy. With
                            // five field rows and two student rows, both DTOs point at one
                            // five-item list, and a change made through one shows in the other.
                            list.studentProfileFieldsList = studentProfileFieldsList;
                            studentProfileList.Add(list);
                        }
                    }
                }
                obj.responseCode = rcode;
                obj.responseMessage = rmessage;
                obj.recordCount = 0;
                obj.responseObject = studentProfileList;
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
            }
            return obj;
        }
        /// <summary>
        /// Lists a school's profile columns with their assignment flag from
        /// [dbo].[GetAssignedStudentProfileColumns], reading IsAssign with Convert.ToInt16. Code
        /// and message come from the procedure even when the table is empty, and recordCount stays
        /// 0.
        /// </summary>
        public ResponseClass<StudentAssignProfileFieldsList> GetAssignedProfileColumns(StudentAssignProfileFieldsList objAssignProfileFieldsList)
        {
            ResponseClass<StudentAssignProfileFieldsList> obj = new ResponseClass<StudentAssignProfileFieldsList>();
            try
            {
                Hashtable HT = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "Profile Columns" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@Action", DbType.String, objAssignProfileFieldsList.Action, ParameterDirection.Input);
                sp.Add("@SchoolId", DbType.Int32, objAssignProfileFieldsList.SchoolId, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GetAssignedStudentProfileColumns]", ds, tableNames, sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                obj.responseMessage = rmessage;
                obj.responseCode = rcode;

                List<StudentAssignProfileFieldsList> assignProfileFieldsLists = new List<StudentAssignProfileFieldsList>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            StudentAssignProfileFieldsList profileFieldsList = new StudentAssignProfileFieldsList();
                            profileFieldsList.Id = Convert.ToInt32(row["Id"]);
                            profileFieldsList.FieldName = Convert.ToString(row["FieldName"]);
                            profileFieldsList.IsAssign = Convert.ToInt16(row["IsAssign"]);
                            assignProfileFieldsLists.Add(profileFieldsList);
                        }
                    }
                }
                obj.responseCode = rcode;
                obj.responseMessage = rmessage;
                obj.recordCount = 0;
                obj.responseObject = assignProfileFieldsLists;
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
            }
            return obj;
        }
        /// <summary>
        /// Saves a school's profile columns through [dbo].[AssignStudentProfileColumns] as one
        /// table-valued parameter with FieldId, FieldName and Priority, matched by position. A null
        /// assignProfileFieldsList throws while the table is built and ends in code "0". The exact
        /// code "1" keeps the procedure's message; anything else becomes "0" with "No Record
        /// Found!!!".
        /// </summary>
        public ResponseClass<AssignProfileFieldsListDTO> SaveAssignedProfileColumns(AssignProfileFieldsListDTO objAssignedProfileColumns)
        {
            ResponseClass<AssignProfileFieldsListDTO> obj = new ResponseClass<AssignProfileFieldsListDTO>();
            try
            {
                DataTable tvp = new DataTable();
                tvp.Columns.Add("FieldId");
                tvp.Columns.Add("FieldName");
                tvp.Columns.Add("Priority");
                foreach (AssignProfileFieldsList assignProfileFieldsList in objAssignedProfileColumns.assignProfileFieldsList)
                {
                    tvp.Rows.Add(assignProfileFieldsList.FieldId, assignProfileFieldsList.FieldName, assignProfileFieldsList.Priority);
                }
                Hashtable HT = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@SchoolId", DbType.Int32, objAssignedProfileColumns.SchoolId, ParameterDirection.Input);
                sp.AddSQL("@FieldList", SqlDbType.Structured, tvp, ParameterDirection.Input);
                sp.Add("@AppAccessId", DbType.Int64, objAssignedProfileColumns.AppAccessId, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sp.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                cmd.ExecuteDBQuery(CommandType.StoredProcedure, "[dbo].[AssignStudentProfileColumns]", sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                obj.responseMessage = rmessage;
                obj.responseCode = rcode;

                List<AssignProfileFieldsListDTO> assignProfileFieldsListDTOs = new List<AssignProfileFieldsListDTO>();
                if (obj.responseCode == "1")
                {
                    obj.responseCode = rcode;
                    obj.recordCount = 0;
                    obj.responseObject = assignProfileFieldsListDTOs;
                    obj.responseMessage = rmessage;
                }
                else
                {
                    obj.responseObject = assignProfileFieldsListDTOs;
                    obj.responseCode = "0";
                    obj.recordCount = 0;
                    obj.responseMessage = "No Record Found!!!";
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
            }
            return obj;
        }
        /// <summary>
        /// Lists session names for a branch from [dbo].[GetBranchSession]; each row gives only its
        /// Session text. recordCount stays 0, so callers count the list themselves.
        /// </summary>
        public ResponseClass<SessionByBranch> GetSessionByBranch(SessionByBranch objSessionByBranch)
        {
            ResponseClass<SessionByBranch> obj = new ResponseClass<SessionByBranch>();
            try
            {
                Hashtable HT = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "Session" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@BranchId", DbType.Int32, objSessionByBranch.BranchId, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GetBranchSession]", ds, tableNames, sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                obj.responseMessage = rmessage;
                obj.responseCode = rcode;

                List<SessionByBranch> sessionByBranches = new List<SessionByBranch>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            SessionByBranch sessionByBranch = new SessionByBranch();
                            sessionByBranch.Session = Convert.ToString(row["Session"]);
                            sessionByBranches.Add(sessionByBranch);
                        }
                    }
                }
                obj.responseCode = rcode;
                obj.responseMessage = rmessage;
                obj.recordCount = 0;
                obj.responseObject = sessionByBranches;
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
            }
            return obj;
        }
        /// <summary>
        /// Lists students with fee balances from Fee.FeeBalanceClassWiseForApp, taking a request
        /// type defined in another namespace. Every filter in the request goes through unchanged:
        /// branch, school, class, section, Status, StaffId, the month-order range, Action and
        /// Amount. Their meaning therefore rests with the procedure.
        /// </summary>
        public ResponseClass<FeeBalanceAppList> GetFeeBalanceClassWiseForApp(BusinessLayer.GALMEVIO.BO.FeeBalanceBO objFeeBalanceBO)
        {
            ResponseClass<FeeBalanceAppList> obj = new ResponseClass<FeeBalanceAppList>();
            try
            {
                Hashtable HT = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "Fee Balance" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@BranchId", DbType.Int32, objFeeBalanceBO.BranchId, ParameterDirection.Input);
                sp.Add("@SchoolId", DbType.Int32, objFeeBalanceBO.SchoolId, ParameterDirection.Input);
                sp.Add("@ClassId", DbType.Int32, objFeeBalanceBO.ClassId, ParameterDirection.Input);
                sp.Add("@SecId", DbType.Int32, objFeeBalanceBO.SecId, ParameterDirection.Input);
                sp.Add("@Status", DbType.Int32, objFeeBalanceBO.Status, ParameterDirection.Input);
                sp.Add("@StaffId", DbType.Int32, objFeeBalanceBO.StaffId, ParameterDirection.Input);
                sp.Add("@MonthOrderFrom", DbType.Int32, objFeeBalanceBO.MonthOrderFrom, ParameterDirection.Input);
                sp.Add("@MonthOrderTo", DbType.Int32, objFeeBalanceBO.MonthOrderTo, ParameterDirection.Input);
                sp.Add("@Action", DbType.String, objFeeBalanceBO.Action, ParameterDirection.Input);
                sp.Add("@Amount", DbType.Int32, objFeeBalanceBO.Amount, ParameterDirection.Input);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "Fee.FeeBalanceClassWiseForApp", ds, tableNames, sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                obj.responseMessage = rmessage;
                obj.responseCode = rcode;

                List<FeeBalanceAppList> feeBalanceLists = new List<FeeBalanceAppList>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            FeeBalanceAppList feeBalanceList = new FeeBalanceAppList();
                            // A DBNull StudentId or BalanceAmt becomes 0 instead of throwing. If
                            // BalanceAmt is a decimal column, Convert.ToInt32 rounds halves to
                            // even, so 10.5 becomes 10 and 11.5 becomes 12, and any other fraction
                            // is rounded away.
                            feeBalanceList.StudentId = Convert.ToInt32((row["StudentId"] == DBNull.Value) ? 0 : row["StudentId"]);
                            feeBalanceList.AdmissionNumber = Convert.ToString(row["AdmissionNumber"]);
                            feeBalanceList.StudentName = Convert.ToString(row["StudentName"]);
                            feeBalanceList.FatherName = Convert.ToString(row["FatherName"]);
                            feeBalanceList.Class = Convert.ToString(row["Class"]);
                            feeBalanceList.Section = Convert.ToString(row["Section"]);
                            feeBalanceList.MobileNo = Convert.ToString(row["MobileNo1"]);
                            feeBalanceList.BalanceAmt = Convert.ToInt32((row["BalanceAmt"] == DBNull.Value) ? 0 : row["BalanceAmt"]);
                            feeBalanceLists.Add(feeBalanceList);
                        }
                    }
                }
                obj.responseCode = rcode;
                obj.responseMessage = rmessage;
                obj.recordCount = 0;
                obj.responseObject = feeBalanceLists;
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
            }
            return obj;
        }
        /// <summary>
        /// Lists a staff member's meeting agenda items for a branch from
        /// [examptc].[Sp_GetAgendaDetailByStaffIdForApp]. Here the request parameter is named obj
        /// and the result response, the reverse of the earlier methods. An empty first table gives
        /// code "0", "Record Not Found" and a null list.
        /// </summary>
        public ResponseClass<MeetingAgendaListForApp> GetAgendaDetailByStaffIdForApp(MeetingAgendaListForAppBO obj)
        {
            ResponseClass<MeetingAgendaListForApp> response = new ResponseClass<MeetingAgendaListForApp>();
            try
            {
                Hashtable HT = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "Agenda Detail" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@Action", DbType.String, obj.Action, ParameterDirection.Input);
                sp.Add("@BranchId", DbType.Int32, obj.BranchId, ParameterDirection.Input);
                sp.Add("@StaffId", DbType.Int32, obj.StaffId, ParameterDirection.Input);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[examptc].[Sp_GetAgendaDetailByStaffIdForApp]", ds, tableNames, sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                response.responseMessage = rmessage;
                response.responseCode = rcode;

                List<MeetingAgendaListForApp> agendaLists = new List<MeetingAgendaListForApp>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            MeetingAgendaListForApp meetingLists = new MeetingAgendaListForApp();
                            // Id is filled from the AgendaId column, and a DBNull there or in
                            // MeetingMasterId becomes 0. recordCount is the list's count, which
                            // equals the row count because every row is added.
                            meetingLists.Id = Convert.ToInt32((row["AgendaId"] == DBNull.Value) ? 0 : row["AgendaId"]);
                            meetingLists.MeetingMasterId = Convert.ToInt32((row["MeetingMasterId"] == DBNull.Value) ? 0 : row["MeetingMasterId"]);
                            meetingLists.MeetingPurpose = Convert.ToString(row["MeetingPurpose"]);
                            meetingLists.Agenda = Convert.ToString(row["Agenda"]);
                            meetingLists.AgendaDescription = Convert.ToString(row["AgendaDescription"]);
                            meetingLists.Status = Convert.ToString(row["Status"]);
                            meetingLists.WorkingDone = Convert.ToString(row["WorkingDone"]);
                            meetingLists.FollowUpDate = Convert.ToString(row["FollowUpDate"]);
                            agendaLists.Add(meetingLists);
                        }
                        response.responseCode = rcode;
                        response.responseMessage = rmessage;
                        response.recordCount = agendaLists.Count;
                        response.responseObject = agendaLists;
                    }
                    else
                    {
                        response.responseCode = "0";
                        response.responseMessage = "Record Not Found";
                        response.recordCount = 0;
                        response.responseObject = null;
                    }
                }
                else
                {
                    response.responseCode = "0";
                    response.responseMessage = "Record Not Found";
                    response.recordCount = 0;
                    response.responseObject = null;
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
            }
            return response;
        }
        /// <summary>
        /// Lists work entries for one agenda item from
        /// [examptc].[Sp_GetAgendaDetailByAgendaIdForApp], filtered by AgendaId and StaffId.
        /// SaveUpdateWorkDetailByApp uses the same mapping. BranchId and StaffId have no DBNull
        /// guard, unlike Id and AgendaId, so a null in either ends the call with code "0".
        /// </summary>
        public ResponseClass<MeetingFollowBOForApp> GetStaffWorkDetailByAgendaIdForApp(MeetingFollowBOForApp obj)
        {
            ResponseClass<MeetingFollowBOForApp> response = new ResponseClass<MeetingFollowBOForApp>();
            try
            {
                Hashtable HT = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "Agenda Detail" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@Action", DbType.String, obj.Action, ParameterDirection.Input);
                sp.Add("@AgendaId", DbType.Int32, obj.AgendaId, ParameterDirection.Input);
                sp.Add("@StaffId", DbType.Int32, obj.StaffId, ParameterDirection.Input);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[examptc].[Sp_GetAgendaDetailByAgendaIdForApp]", ds, tableNames, sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                response.responseMessage = rmessage;
                response.responseCode = rcode;

                List<MeetingFollowBOForApp> meetingLists = new List<MeetingFollowBOForApp>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            MeetingFollowBOForApp agendaLists = new MeetingFollowBOForApp();
                            agendaLists.Id = Convert.ToInt32((row["Id"] == DBNull.Value) ? 0 : row["Id"]);
                            agendaLists.AgendaId = Convert.ToInt32((row["AgendaId"] == DBNull.Value) ? 0 : row["AgendaId"]);
                            agendaLists.Agenda = Convert.ToString(row["Agenda"]);
                            agendaLists.Status = Convert.ToString(row["Status"]);
                            agendaLists.WorkingDone = Convert.ToString(row["WorkingDone"]);
                            agendaLists.FollowUpDate = Convert.ToString(row["FollowUpDate"]);
                            agendaLists.BranchId = Convert.ToInt32(row["BranchId"]);
                            agendaLists.StaffId = Convert.ToInt32(row["StaffId"]);
                            agendaLists.StaffName = Convert.ToString(row["StaffName"]);
                            meetingLists.Add(agendaLists);
                        }
                        response.responseCode = rcode;
                        response.responseMessage = rmessage;
                        response.recordCount = meetingLists.Count;
                        response.responseObject = meetingLists;
                    }
                    else
                    {
                        response.responseCode = "0";
                        response.responseMessage = "Record Not Found";
                        response.recordCount = 0;
                        response.responseObject = null;
                    }
                }
                else
                {
                    response.responseCode = "0";
                    response.responseMessage = "Record Not Found";
                    response.recordCount = 0;
                    response.responseObject = null;
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
            }
            return response;
        }
        /// <summary>
        /// Adds or changes a staff work entry for an agenda item through
        /// [examptc].[SaveUpdateAgendaWorkByStaff]. It returns the rows the procedure selects,
        /// mapped as in GetStaffWorkDetailByAgendaIdForApp. Only "save" sends a null Id; every
        /// other Action, including an unrecognised one, sends the caller's Id.
        /// </summary>
        public ResponseClass<MeetingFollowBOForApp> SaveUpdateWorkDetailByApp(MeetingFollowBOForApp obj)
        {
            ResponseClass<MeetingFollowBOForApp> response = new ResponseClass<MeetingFollowBOForApp>();
            try
            {
                Hashtable HT = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "Agenda Detail" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@Action", DbType.String, obj.Action, ParameterDirection.Input);
                if(obj.Action.ToLower()== "save")
                {
                    sp.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    sp.Add("@Id", DbType.Int32, obj.Id, ParameterDirection.Input);
                }
                sp.Add("@AgendaId", DbType.Int32, obj.AgendaId, ParameterDirection.Input);
                sp.Add("@StaffId", DbType.Int32, obj.StaffId, ParameterDirection.Input);
                sp.Add("@BranchId", DbType.Int32, obj.BranchId, ParameterDirection.Input);
                sp.Add("@WorkingDone", DbType.String, obj.WorkingDone, ParameterDirection.Input);
                sp.Add("@Status", DbType.String, obj.Status, ParameterDirection.Input);
                // FollowUpDate is required for every action. It must be dd-MM-yyyy and is sent as
                // yyyy-MM-dd. An empty or null value throws before the procedure runs, so nothing
                // is sent and code "0" is returned.
                DateTime followUpDate = DateTime.ParseExact(obj.FollowUpDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                sp.Add("@FollowUpDate", DbType.String, followUpDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[examptc].[SaveUpdateAgendaWorkByStaff]", ds, tableNames, sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                response.responseMessage = rmessage;
                response.responseCode = rcode;

                List<MeetingFollowBOForApp> meetingLists = new List<MeetingFollowBOForApp>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            MeetingFollowBOForApp agendaLists = new MeetingFollowBOForApp();
                            agendaLists.Id = Convert.ToInt32((row["Id"] == DBNull.Value) ? 0 : row["Id"]);
                            agendaLists.AgendaId = Convert.ToInt32((row["AgendaId"] == DBNull.Value) ? 0 : row["AgendaId"]);
                            agendaLists.Agenda = Convert.ToString(row["Agenda"]);
                            agendaLists.Status = Convert.ToString(row["Status"]);
                            agendaLists.WorkingDone = Convert.ToString(row["WorkingDone"]);
                            agendaLists.FollowUpDate = Convert.ToString(row["FollowUpDate"]);
                            agendaLists.BranchId = Convert.ToInt32(row["BranchId"]);
                            agendaLists.StaffId = Convert.ToInt32(row["StaffId"]);
                            agendaLists.StaffName = Convert.ToString(row["StaffName"]);
                            meetingLists.Add(agendaLists);
                        }
                        response.responseCode = rcode;
                        response.responseMessage = rmessage;
                        response.recordCount = meetingLists.Count;
                        response.responseObject = meetingLists;
                    }
                    else
                    {
                        response.responseCode = "0";
                        response.responseMessage = "Record Not Found";
                        response.recordCount = 0;
                        response.responseObject = null;
                    }
                }
                else
                {
                    response.responseCode = "0";
                    response.responseMessage = "Record Not Found";
                    response.recordCount = 0;
                    response.responseObject = null;
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
            }
            return response;
        }
        /// <summary>
        /// Updates a homework entry's title and description for a branch through
        /// [PTCSMS].[UpdateHomeworkAndSaveBackup] with ExecuteDBQuery, so no rows come back. The
        /// exact code "1" keeps the procedure's message; anything else becomes "0" with "No Record
        /// Found!!!". Both branches return an empty list.
        /// </summary>
        public ResponseClass<UpdateHomeworkBO> UpdateHomeworkWithInSpecificTime(UpdateHomeworkBO obj)
        {
            ResponseClass<UpdateHomeworkBO> response = new ResponseClass<UpdateHomeworkBO>();
            try
            {
                Hashtable HT = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
               
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@Id", DbType.Int32, obj.Id, ParameterDirection.Input);
                sp.Add("@BranchId", DbType.Int32, obj.BranchId, ParameterDirection.Input);
                sp.Add("@FileTitle", DbType.String, obj.FileTitle, ParameterDirection.Input);
                sp.Add("@FileDescription", DbType.String, obj.FileDescription, ParameterDirection.Input);
                sp.Add("@CreatedBy", DbType.Int32, obj.CreatedBy, ParameterDirection.Input);
                sp.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmd.ExecuteDBQuery(CommandType.StoredProcedure, "[PTCSMS].[UpdateHomeworkAndSaveBackup]", sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                response.responseMessage = rmessage;
                response.responseCode = rcode;
                
                List<UpdateHomeworkBO> homeworkLists = new List<UpdateHomeworkBO>();
                if (response.responseCode == "1")
                {
                    response.responseCode = rcode;
                    response.recordCount = 0;
                    response.responseObject = homeworkLists;
                    response.responseMessage = rmessage;
                }
                else
                {
                    response.responseObject = homeworkLists;
                    response.responseCode = "0";
                    response.recordCount = 0;
                    response.responseMessage = "No Record Found!!!";
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
            }
            return response;
        }
        /// <summary>
        /// Lists a branch's concessions with receipt numbers from
        /// dbo.GetConcessionDetailWithReceipt. ReceiptNo, BranchId, AdmissionNo, StudentId and the
        /// amount are read as integers, with DBNull mapped to 0. An AdmissionNo holding non-numeric
        /// text throws and turns the whole result into code "0".
        /// </summary>
        public ResponseClass<ConcessionDetailBO> GetConcessionDetailOnDirectorDashboard(ConcessionDetailBO obj)
        {
            ResponseClass<ConcessionDetailBO> response = new ResponseClass<ConcessionDetailBO>();
            try
            {
                Hashtable HT = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "Concession Detail" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@BranchId", DbType.Int32, obj.BranchId, ParameterDirection.Input);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetConcessionDetailWithReceipt", ds, tableNames, sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                response.responseMessage = rmessage;
                response.responseCode = rcode;

                List<ConcessionDetailBO> concessionDetailBOs = new List<ConcessionDetailBO>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            ConcessionDetailBO concessionLists = new ConcessionDetailBO();
                            concessionLists.ReceiptNo = Convert.ToInt32((row["ReceiptNo"] == DBNull.Value) ? 0 : row["ReceiptNo"]);
                            concessionLists.BranchId = Convert.ToInt32((row["BranchId"] == DBNull.Value) ? 0 : row["BranchId"]);
                            concessionLists.AdmissionNo = Convert.ToInt32((row["AdmissionNo"] == DBNull.Value) ? 0 : row["AdmissionNo"]);
                            concessionLists.StudentId = Convert.ToInt32((row["StudentId"] == DBNull.Value) ? 0 : row["StudentId"]);
                            // ConcessionAmt is stored in ConcessionAmount as an int. For a decimal
                            // column, Convert.ToInt32 rounds to the nearest whole number with
                            // halves going to the even one, so 250.5 is stored as 250.
                            concessionLists.ConcessionAmount = Convert.ToInt32((row["ConcessionAmt"] == DBNull.Value) ? 0 : row["ConcessionAmt"]);
                            concessionLists.StudentName = Convert.ToString(row["StudentName"]);
                            concessionLists.Class = Convert.ToString(row["Class"]);
                            concessionLists.Section = Convert.ToString(row["Section"]);
                            concessionDetailBOs.Add(concessionLists);
                        }
                        response.responseCode = rcode;
                        response.responseMessage = rmessage;
                        response.recordCount = concessionDetailBOs.Count;
                        response.responseObject = concessionDetailBOs;
                    }
                    else
                    {
                        response.responseCode = "0";
                        response.responseMessage = "Record Not Found";
                        response.recordCount = 0;
                        response.responseObject = null;
                    }
                }
                else
                {
                    response.responseCode = "0";
                    response.responseMessage = "Record Not Found";
                    response.recordCount = 0;
                    response.responseObject = null;
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
            }
            return response;
        }

        /// <summary>
        /// Saves a branch's QR content for an attendance day through
        /// [dbo].[SaveUpdateQRCodeOfAttendance] with ExecuteDBQuery. AttendanceDate is required in
        /// dd-MM-yyyy form and is sent as yyyy-MM-dd; a bad or empty date throws before the
        /// procedure runs. The response always carries the procedure's code and message with an
        /// empty list and recordCount 0.
        /// </summary>
        public ResponseClass<QRCodeOfAttendance> SaveQRCodeOfAttendance(QRCodeOfAttendance objQRCodeOfAttendance)
        {
            ResponseClass<QRCodeOfAttendance> obj = new ResponseClass<QRCodeOfAttendance>();
            try
            {
                Hashtable HT = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "Refer Exam List" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@BranchId", DbType.Int32, objQRCodeOfAttendance.BranchId, ParameterDirection.Input);
                sp.Add("@QRContent", DbType.String, objQRCodeOfAttendance.QRContent, ParameterDirection.Input);
                DateTime attDate = DateTime.ParseExact(objQRCodeOfAttendance.AttendanceDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                sp.Add("@AttendanceDate", DbType.String, attDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                sp.Add("@CreatedBy", DbType.Int32, objQRCodeOfAttendance.CreatedBy, ParameterDirection.Input);
                sp.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDBQuery(CommandType.StoredProcedure, "[dbo].[SaveUpdateQRCodeOfAttendance]", sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                obj.responseMessage = rmessage;
                obj.responseCode = rcode;

                List<QRCodeOfAttendance> qrCodeOfAttendances = new List<QRCodeOfAttendance>();
                obj.responseCode = rcode;
                obj.recordCount = 0;
                obj.responseObject = qrCodeOfAttendances;
                obj.responseMessage = rmessage;
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
            }
            return obj;
        }
    }
}
