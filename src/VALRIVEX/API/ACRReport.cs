/*
 * Reads and writes annual confidential report data and staff status lists through SQL Server
 * stored procedures, and wraps each result in a ResponseACRReportBO. Every method follows the same
 * path: it takes the connection string from the application state entry "Setting", builds an
 * SpParameters set (table-valued parameters for list data, scalars for the rest, plus the @Rcode
 * and @Rmessage outputs), runs one procedure into a DataSet, and maps the result tables by
 * position into business objects. A call only counts as found when the first result table has
 * rows. Otherwise, and on any exception, the response carries code "0" and a message. The methods
 * keep their working data in locals, so they can be called in any order and no call sees another
 * call's rows.
 */
using BusinessLayer.VALRIVEX.BO;
using BusinessLayer.CommonClass;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Web;

namespace BusinessLayer.VALRIVEX.API
{
    /// <summary>
    /// No constructor is declared, so the implicit public parameterless one exists and callers can
    /// create separate instances as well as use _getInstance; no method depends on which instance
    /// it runs on.
    /// </summary>
    public class ACRReport
    {
        /// <summary>
        /// A single instance is shared by every caller in the application domain. Each method
        /// builds its lists in locals, so the list properties below are not filled by these
        /// methods.
        /// </summary>
        private static ACRReport acrReport;

        /// <summary>
        /// Creates the instance on the first read, while the static field is still null, and
        /// returns that same object on every later read. Sharing it carries no results between
        /// calls, because every method builds its lists, tables and parameters as locals.
        /// </summary>
        public static ACRReport _getInstance
        {
            get
            {
                if (acrReport == null)
                {
                    acrReport = new ACRReport();
                }
                return acrReport;
            }
        }
        public List<AnnualConfidentialReport> objAnnualConfidentialReport { get; set; }
        public List<AnnualConfidentialReport13> objAnnualConfidentialReport13 { get; set; }
        public List<AnnualConfidentialReport22> objAnnualConfidentialReport22 { get; set; }

        public List<ACRQuestion_14_a> objACRQuestion_14_a { get; set; }

        public ResponseACRReportBO SaveUpdateGetAnnualConfidentialReport(ACRReportBO objACRReportBO)
        {
            // Created before the try so that the catch block always has an object to write the
            // error code and message into; this method reuses it there instead of creating a new
            // one.
            ResponseACRReportBO objResponseACRReportBO = new ResponseACRReportBO();
            // Building the tables, running the procedure and mapping the results all sit in one
            // try, so any exception ends as a response with code "0" and the exception text rather
            // than reaching the caller.
            try
            {
                DataSet dsResult;
                // Columns added only by name are string columns, so every value is stored as text.
                // For a SQL Server table-valued parameter, the DataTable columns are matched to
                // the server table type by position, so Class, Subject and Periods_Per_Week must
                // stay in this order.
                DataTable dataTable = new DataTable();
                DataTable dataTable22 = new DataTable();
                dataTable.Columns.Add("Class");
                dataTable.Columns.Add("Subject");
                dataTable.Columns.Add("Periods_Per_Week");

                // Same rule for the book list: three text columns, in the order the server table
                // type expects, filled from annualConfidentialReport22.
                dataTable22.Columns.Add("Book_ArticalName");
                dataTable22.Columns.Add("Author");
                dataTable22.Columns.Add("Remarks");

                // Two text columns for the 14_a entries, Session then Description, again matched
                // to the server table type by position.
                DataTable dataTable_ACRQuestion_14_a = new DataTable();

                dataTable_ACRQuestion_14_a.Columns.Add("Session");
                dataTable_ACRQuestion_14_a.Columns.Add("Description");

                // An empty list leaves a table with columns and no rows, and that table is still
                // sent. A null ACRQuestion_14_a list throws in this foreach, and the catch reports
                // it.
                foreach (var lstACRQuestion_14_a in objACRReportBO.ACRQuestion_14_a)
                {
                    dataTable_ACRQuestion_14_a.Rows.Add(
                        lstACRQuestion_14_a.Session,
                        lstACRQuestion_14_a.Description);
                }

                // One row per entry, in list order. A null annualConfidentialReport13 throws here
                // before any database work is done.
                foreach (var lstACRList13 in objACRReportBO.annualConfidentialReport13)
                {
                    dataTable.Rows.Add(
                        lstACRList13.Class,
                        lstACRList13.Subject,
                        lstACRList13.Periods_Per_Week);
                }

                // Fills the book table the same way. All three tables are complete before the
                // procedure parameters are built, because they are passed as whole objects.
                foreach (var lstACRList22 in objACRReportBO.annualConfidentialReport22)
                {
                    dataTable22.Rows.Add(
                        lstACRList22.Book_ArticalName,
                        lstACRList22.Author,
                        lstACRList22.Remarks);
                }

                Hashtable hashtable = new Hashtable();
                // Reads the connection string from the Hashtable stored under the application key
                // "Setting". HttpContext.Current is only set while an ASP.NET request is running,
                // so a call outside a request throws a NullReferenceException, which the catch
                // returns as the message. A missing "ConnectionString" key yields a null string
                // for CommandExecutor.
                CommandExecutor oCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                // Names handed to ExecuteDataSet for the four result sets. The reading code below
                // uses Tables[0] to Tables[3] by index, not these names. The procedure must
                // therefore return the main report, the class rows, the book rows and the 14_a
                // rows in that order.
                string[] strTableName = { "AnnualConfidentialReport", "AnnualConfidentialReport13", "AnnualConfidentialReport22", "ARC14_a" };
                SpParameters oSpParameters = new SpParameters(RdbmsType.SqlServer);
               
                // SqlDbType.Structured marks these three as table-valued parameters. Each
                // DataTable built above is passed whole, with one row per list entry.
                oSpParameters.AddSQL("@tpAnnualConfidentialReport13", SqlDbType.Structured, dataTable, ParameterDirection.Input);
                oSpParameters.AddSQL("@tpAnnualConfidentialReport22", SqlDbType.Structured, dataTable22, ParameterDirection.Input);
                oSpParameters.AddSQL("@tpACRQuestion_14_a", SqlDbType.Structured, dataTable_ACRQuestion_14_a, ParameterDirection.Input);
                // The C# side only checks Action for "save" further down. Any other value is
                // passed through unchanged for the procedure to act on.
                oSpParameters.Add("@Action", DbType.String, objACRReportBO.Action, ParameterDirection.Input);
                oSpParameters.Add("@Session", DbType.String, objACRReportBO.Session, ParameterDirection.Input);
                // CreatedBy, StaffId and Branchid are sent as Int32 straight from the request,
                // with no range or zero checks here.
                oSpParameters.Add("@CreatedBy", DbType.Int32, objACRReportBO.CreatedBy, ParameterDirection.Input);
                oSpParameters.Add("@StaffId", DbType.Int32, objACRReportBO.StaffId, ParameterDirection.Input);
                oSpParameters.Add("@BranchId", DbType.Int32, objACRReportBO.Branchid, ParameterDirection.Input);

                // The value from CommonMethods.GetIPAddress is sent on every action, including
                // plain reads, not only on saves.
                oSpParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);

                // The answers are sent only when both tests pass. The list must have entries, and
                // Action must equal "save" after ToLower, so "Save" and "SAVE" also match. &&
                // stops after the Count test when the list is empty, so Action is only
                // dereferenced when entries exist; a null Action then throws into the catch.
                // Example: Action "Update" with one entry takes the else branch.
                if (objACRReportBO.annualConfidentialReport.Count > 0 && objACRReportBO.Action.ToLower() == "save")
                {
                    // @noticerecieved is taken from the request object itself, not from the list
                    // entries, and is only sent with a real value on this save path.
                    oSpParameters.Add("@noticerecieved", DbType.String, objACRReportBO.noticerecieved, ParameterDirection.Input);
                    // Parameter names use the same numbering as the result columns read back
                    // below, with the property's leading underscore dropped. For example, _14_b is
                    // sent as @14_b and returns from column "14_b".
                    foreach (var listannualConfidentialReport in objACRReportBO.annualConfidentialReport)
                    {
                        oSpParameters.Add("@6", DbType.String, listannualConfidentialReport._6, ParameterDirection.Input);
                        oSpParameters.Add("@7", DbType.String, listannualConfidentialReport._7, ParameterDirection.Input);
                        oSpParameters.Add("@8", DbType.String, listannualConfidentialReport._8, ParameterDirection.Input);
                        oSpParameters.Add("@11", DbType.String, listannualConfidentialReport._11, ParameterDirection.Input);
                        oSpParameters.Add("@12", DbType.String, listannualConfidentialReport._12, ParameterDirection.Input);
                        oSpParameters.Add("@14_b", DbType.String, listannualConfidentialReport._14_b, ParameterDirection.Input);
                        oSpParameters.Add("@15", DbType.String, listannualConfidentialReport._15, ParameterDirection.Input);
                        oSpParameters.Add("@16", DbType.String, listannualConfidentialReport._16, ParameterDirection.Input);
                        oSpParameters.Add("@17", DbType.String, listannualConfidentialReport._17, ParameterDirection.Input);
                        oSpParameters.Add("@18", DbType.String, listannualConfidentialReport._18, ParameterDirection.Input);
                        oSpParameters.Add("@19", DbType.String, listannualConfidentialReport._19, ParameterDirection.Input);
                        oSpParameters.Add("@20", DbType.String, listannualConfidentialReport._20, ParameterDirection.Input);
                        oSpParameters.Add("@21", DbType.String, listannualConfidentialReport._21, ParameterDirection.Input);

                        oSpParameters.Add("@23", DbType.String, listannualConfidentialReport._23, ParameterDirection.Input);
                        oSpParameters.Add("@24", DbType.String, listannualConfidentialReport._24, ParameterDirection.Input);
                        oSpParameters.Add("@25", DbType.String, listannualConfidentialReport._25, ParameterDirection.Input);
                        oSpParameters.Add("@26", DbType.String, listannualConfidentialReport._26, ParameterDirection.Input);
                        oSpParameters.Add("@27", DbType.String, listannualConfidentialReport._27, ParameterDirection.Input);
                        oSpParameters.Add("@28", DbType.String, listannualConfidentialReport._28, ParameterDirection.Input);
                        oSpParameters.Add("@29", DbType.String, listannualConfidentialReport._29, ParameterDirection.Input);
                        oSpParameters.Add("@30", DbType.String, listannualConfidentialReport._30, ParameterDirection.Input);
                        oSpParameters.Add("@31", DbType.String, listannualConfidentialReport._31, ParameterDirection.Input);

                        // The eight parts of 32 are sent as separate string parameters, and their
                        // names carry the a, b and c grouping of the properties they come from.
                        oSpParameters.Add("@32_a_1", DbType.String, listannualConfidentialReport._32_a_1, ParameterDirection.Input);
                        oSpParameters.Add("@32_a_2", DbType.String, listannualConfidentialReport._32_a_2, ParameterDirection.Input);
                        oSpParameters.Add("@32_b_3", DbType.String, listannualConfidentialReport._32_b_3, ParameterDirection.Input);
                        oSpParameters.Add("@32_b_4", DbType.String, listannualConfidentialReport._32_b_4, ParameterDirection.Input);
                        oSpParameters.Add("@32_b_5", DbType.String, listannualConfidentialReport._32_b_5, ParameterDirection.Input);
                        oSpParameters.Add("@32_c_6", DbType.String, listannualConfidentialReport._32_c_6, ParameterDirection.Input);
                        oSpParameters.Add("@32_c_7", DbType.String, listannualConfidentialReport._32_c_7, ParameterDirection.Input);
                        oSpParameters.Add("@32_c_8", DbType.String, listannualConfidentialReport._32_c_8, ParameterDirection.Input);


                        oSpParameters.Add("@33", DbType.String, listannualConfidentialReport._33, ParameterDirection.Input);

                    }
                }
                else
                {
                    // Every answer parameter is sent as DBNull.Value, so the procedure receives
                    // the same parameter list whatever the action. A read, or an update without
                    // answers, still binds @noticerecieved and @6 to @33, only with null values.
                    oSpParameters.Add("@noticerecieved", DbType.String, DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@6", DbType.String, DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@7", DbType.String, DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@8", DbType.String, DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@11", DbType.String, DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@12", DbType.String, DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@14_b", DbType.String, DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@15", DbType.String, DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@16", DbType.String, DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@17", DbType.String, DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@18", DbType.String, DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@19", DbType.String, DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@20", DbType.String, DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@21", DbType.String, DBNull.Value, ParameterDirection.Input);

                    oSpParameters.Add("@23", DbType.String, DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@24", DbType.String, DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@25", DbType.String, DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@26", DbType.String, DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@27", DbType.String, DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@28", DbType.String, DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@29", DbType.String, DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@30", DbType.String, DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@31", DbType.String, DBNull.Value, ParameterDirection.Input);

                    oSpParameters.Add("@32_a_1", DbType.String,  DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@32_a_2", DbType.String,  DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@32_b_3", DbType.String,  DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@32_b_4", DbType.String,  DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@32_b_5", DbType.String,  DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@32_c_6", DbType.String,  DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@32_c_7", DbType.String,  DBNull.Value, ParameterDirection.Input);
                    oSpParameters.Add("@32_c_8", DbType.String,  DBNull.Value, ParameterDirection.Input);

                    oSpParameters.Add("@33", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                // @Rcode is declared as Int16 with 0 as its starting value, and @Rmessage as a
                // string starting empty. The procedure fills both, and they are read only after
                // the call.
                oSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                oSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                
                dsResult = new DataSet();

                // Runs the procedure and fills dsResult in place. The output parameter values are
                // only meaningful after this call returns.
                oCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SaveUpdateGetAnnualConfidentialReport", dsResult, strTableName, oSpParameters);

                // Convert.ToString turns a null or DBNull output into an empty string, so
                // ResponseCode is "" rather than null if the procedure never sets @Rcode. A
                // returned 1 becomes "1".
                string ResponseCode = Convert.ToString(oSpParameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(oSpParameters.GetOutputParamValue("@Rmessage"));

                // Fresh lists are created before reading, so results from a previous call never mix
                // into this one.
                List<AnnualConfidentialReport> objAnnualConfidentialReport = new List<AnnualConfidentialReport>();
                List<AnnualConfidentialReport13> objAnnualConfidentialReport13 = new List<AnnualConfidentialReport13>();
                List<AnnualConfidentialReport22> objAnnualConfidentialReport22 = new List<AnnualConfidentialReport22>();
                List<ACRQuestion_14_a> objACRQuestion_14_a = new List<ACRQuestion_14_a>();
                if (dsResult != null)
                {
                    // Only the first table decides whether anything was found. When it has no
                    // rows, the other three tables are not read even if they hold rows. For
                    // example, 0 report rows and 4 class rows still give "record not exist in
                    // database".
                    if (dsResult.Tables[0].Rows.Count > 0)
                    {
                        // Each row becomes one AnnualConfidentialReport. Convert.ToInt32 throws on
                        // DBNull, so a null StaffId or Branchid in any row fails the whole call
                        // through the catch. The string fields turn DBNull into "". A column
                        // absent from the result also throws, because the DataRow indexer needs
                        // the name to exist.
                        foreach (DataRow item in dsResult.Tables[0].Rows)
                        {
                            objAnnualConfidentialReport.Add(new AnnualConfidentialReport()
                            {
                                StaffId = Convert.ToInt32(item["StaffId"]),
                                Branchid = Convert.ToInt32(item["Branchid"]),
                                Session =  Convert.ToString(item["Session"]),
                                StaffName = Convert.ToString(item["StaffName"]),
                                FatherName = Convert.ToString(item["FatherName"]),
                                JoiningDate = Convert.ToString(item["JoiningDate"]),
                                DOB = Convert.ToString(item["DOB"]),
                                AddressLine1 = Convert.ToString(item["AddressLine1"]),
                                AddressLine2 = Convert.ToString(item["AddressLine2"]),
                                Qualification = Convert.ToString(item["Qualification"]),
                                DesignationName = Convert.ToString(item["DesignationName"]),
                                _6=Convert.ToString(item["6"]),
                                _7 = Convert.ToString(item["7"]),
                                _8 = Convert.ToString(item["8"]),
                                _11 = Convert.ToString(item["11"]),
                                _12 = Convert.ToString(item["12"]),
                                _14_b = Convert.ToString(item["14_b"]),
                                _15 = Convert.ToString(item["15"]),
                                _16 = Convert.ToString(item["16"]),
                                _17 = Convert.ToString(item["17"]),
                                _18 = Convert.ToString(item["18"]),
                                _19 = Convert.ToString(item["19"]),
                                _20 = Convert.ToString(item["20"]),
                                _21 = Convert.ToString(item["21"]),
                                _23 = Convert.ToString(item["23"]),
                                _24 = Convert.ToString(item["24"]),
                                _25 = Convert.ToString(item["25"]),
                                _26 = Convert.ToString(item["26"]),
                                _27 = Convert.ToString(item["27"]),
                                _28 = Convert.ToString(item["28"]),
                                _29 = Convert.ToString(item["29"]),
                                _30 = Convert.ToString(item["30"]),
                                _31 = Convert.ToString(item["31"]),
                                _32_a_1 = Convert.ToString(item["32_a_1"]),
                                _32_a_2 = Convert.ToString(item["32_a_2"]),
                                _32_b_3 = Convert.ToString(item["32_b_3"]),
                                _32_b_4 = Convert.ToString(item["32_b_4"]),
                                _32_b_5 = Convert.ToString(item["32_b_5"]),
                                _32_c_6 = Convert.ToString(item["32_c_6"]),
                                _32_c_7 = Convert.ToString(item["32_c_7"]),
                                _32_c_8 = Convert.ToString(item["32_c_8"]),
                                _33 = Convert.ToString(item["33"]),
                                Inserted = Convert.ToString(item["Inserted"]),
                                noticerecieved = Convert.ToString(item["noticerecieved"]),
                            
                            }
                            );
                        }
                        // This table and the next two are indexed by position. A result with fewer
                        // than four tables makes the index throw, and the catch reports it. Only
                        // Class, Subject and Periods_Per_Week are read here; no StaffId or
                        // BranchId.
                        foreach (DataRow d in dsResult.Tables[1].Rows)
                        {
                            objAnnualConfidentialReport13.Add(new AnnualConfidentialReport13()
                            {
                                Class= Convert.ToString(d["Class"]),
                                Subject= Convert.ToString(d["Subject"]),
                                Periods_Per_Week = Convert.ToString(d["Periods_Per_Week"])
                            }
                            );
                        }
                        // Book rows map three text columns. Convert.ToString gives "" for DBNull,
                        // so an empty Remarks cell never fails the call.
                        foreach (DataRow r in dsResult.Tables[2].Rows)
                        {
                            objAnnualConfidentialReport22.Add(new AnnualConfidentialReport22()
                            {
                               Book_ArticalName = Convert.ToString(r["Book_ArticalName"]),
                                Author = Convert.ToString(r["Author"]),
                                Remarks = Convert.ToString(r["Remarks"]),
                            }
                            );
                        }

                        // The 14_a rows come back with Session and Description only, mirroring the
                        // two columns sent in the 14_a table.
                        foreach (DataRow r in dsResult.Tables[3].Rows)
                        {
                            objACRQuestion_14_a.Add(new ACRQuestion_14_a()
                            {
                                Session = Convert.ToString(r["Session"]),
                                Description = Convert.ToString(r["Description"]),
                            }
                            );
                        }

                        // The response always carries a list holding exactly one ACRReportBO,
                        // whose four lists contain the rows of the four result tables.
                        List<ACRReportBO> listtsReportBO = new List<ACRReportBO>();
                        listtsReportBO.Add(new ACRReportBO()
                        {
                            annualConfidentialReport = objAnnualConfidentialReport,
                            annualConfidentialReport13 = objAnnualConfidentialReport13,
                            annualConfidentialReport22 = objAnnualConfidentialReport22,
                            ACRQuestion_14_a = objACRQuestion_14_a
                        });

                        // Replaces the response created at the top. The procedure's own code and
                        // message are passed on unchanged, whatever values they hold.
                        objResponseACRReportBO = new ResponseACRReportBO();
                        objResponseACRReportBO.responseObject = listtsReportBO;
                        objResponseACRReportBO.responseCode = ResponseCode;
                        objResponseACRReportBO.responseMessage = ResponseMessage;
                        // RecordCount adds the row counts of all four tables. For example, 1
                        // report row, 3 class rows, 2 book rows and 0 14_a rows give 6.
                        objResponseACRReportBO.RecordCount = dsResult.Tables[0].Rows.Count + dsResult.Tables[1].Rows.Count + dsResult.Tables[2].Rows.Count + dsResult.Tables[3].Rows.Count;
                    }
                    else
                    {
                        objResponseACRReportBO.responseCode = "0";
                        objResponseACRReportBO.responseMessage = "record not exist in database";
                        objResponseACRReportBO.RecordCount = 0;
                        // When the first result table is empty, the response carrying the code
                        // and message set just above is returned to the caller.
                    }
                }
                else
                {
                    objResponseACRReportBO.responseCode = "0";
                    objResponseACRReportBO.responseMessage = "Database exception";
                    objResponseACRReportBO.RecordCount = 0;
                    objResponseACRReportBO = null;
                }
            }
            catch (Exception ex)
            {
                // Code "0" is also used by the not-found path, so only responseMessage, here the
                // exception text, tells a failure from an empty result. No responseObject is set
                // on this path.
                objResponseACRReportBO.responseCode = "0";
                objResponseACRReportBO.responseMessage = ex.Message;
                objResponseACRReportBO.RecordCount = 0;
            }
            return objResponseACRReportBO;
        }

        /// <summary>
        /// Reads reports for a list of staff members in one branch from
        /// GetAnnualConfidentialReport, with no write path and no Action. The staff ids go as a
        /// one-column table-valued parameter. The four result sets are mapped as in
        /// SaveUpdateGetAnnualConfidentialReport, except that the three child tables also carry
        /// StaffId and BranchId. That lets a caller pair each child row with its staff member when
        /// several staff are requested.
        /// </summary>
        public ResponseACRReportBO GetAnnualConfidentialStaffReport(ACRReportBO objACRReportBO)
        {
            ResponseACRReportBO objResponseACRReportBO = new ResponseACRReportBO();
            // As in the save method, one try covers everything. Here, though, the catch and every
            // not-found path build a fresh response object.
            try
            {
                DataSet dsResult;
                DataTable dataTable = new DataTable();
                // A single string column for the staff ids. A StaffIdList of 3 entries becomes 3
                // rows, and an empty list sends a table with no rows; what comes back then depends
                // only on the procedure.
                dataTable.Columns.Add("StaffId");

                // A null StaffIdList throws here, before any database work, and is reported
                // through the catch.
                foreach (var lstACRList13 in objACRReportBO.StaffIdList)
                {
                    dataTable.Rows.Add(
                        lstACRList13.StaffId
                    );
                }
                Hashtable hashtable = new Hashtable();
                CommandExecutor oCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                // The same four names and the same positional reading as in
                // SaveUpdateGetAnnualConfidentialReport, so the procedure must return its result
                // sets in that same order.
                string[] strTableName = { "AnnualConfidentialReport", "AnnualConfidentialReport13", "AnnualConfidentialReport22", "ARC14_a" };
                SpParameters oSpParameters = new SpParameters(RdbmsType.SqlServer);

                // Here @StaffId is the structured table of ids, not the Int32 it is in the save
                // method. Branchid is the only scalar filter.
                oSpParameters.AddSQL("@StaffId", SqlDbType.Structured, dataTable, ParameterDirection.Input);
                oSpParameters.Add("@BranchId", DbType.Int32, objACRReportBO.Branchid, ParameterDirection.Input);

                oSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                oSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                dsResult = new DataSet();

                // The procedure called is GetAnnualConfidentialReport. Its name does not match the
                // method name, so search for this string when tracing the database side.
                oCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetAnnualConfidentialReport", dsResult, strTableName, oSpParameters);

                string ResponseCode = Convert.ToString(oSpParameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(oSpParameters.GetOutputParamValue("@Rmessage"));

                List<AnnualConfidentialReport> objAnnualConfidentialReport = new List<AnnualConfidentialReport>();
                List<AnnualConfidentialReport13> objAnnualConfidentialReport13 = new List<AnnualConfidentialReport13>();
                List<AnnualConfidentialReport22> objAnnualConfidentialReport22 = new List<AnnualConfidentialReport22>();
                List<ACRQuestion_14_a> objACRQuestion_14_a = new List<ACRQuestion_14_a>();
                if (dsResult != null)
                {
                    // As in the save method, an empty first table gives "record not exist in
                    // database" even when the other tables have rows.
                    if (dsResult.Tables[0].Rows.Count > 0)
                    {
                        // Mapped the same way as in the save method, with the same columns. A
                        // DBNull in StaffId or Branchid of any row throws and fails the whole
                        // request, including the rows of the other staff members.
                        foreach (DataRow item in dsResult.Tables[0].Rows)
                        {
                            objAnnualConfidentialReport.Add(new AnnualConfidentialReport()
                            {
                                StaffId = Convert.ToInt32(item["StaffId"]),
                                Branchid = Convert.ToInt32(item["Branchid"]),
                                Session =  Convert.ToString(item["Session"]),
                                StaffName = Convert.ToString(item["StaffName"]),
                                FatherName = Convert.ToString(item["FatherName"]),
                                JoiningDate = Convert.ToString(item["JoiningDate"]),
                                DOB = Convert.ToString(item["DOB"]),
                                AddressLine1 = Convert.ToString(item["AddressLine1"]),
                                AddressLine2 = Convert.ToString(item["AddressLine2"]),
                                Qualification = Convert.ToString(item["Qualification"]),
                                DesignationName = Convert.ToString(item["DesignationName"]),
                                _6=Convert.ToString(item["6"]),
                                _7 = Convert.ToString(item["7"]),
                                _8 = Convert.ToString(item["8"]),
                                _11 = Convert.ToString(item["11"]),
                                _12 = Convert.ToString(item["12"]),
                                _14_b = Convert.ToString(item["14_b"]),
                                _15 = Convert.ToString(item["15"]),
                                _16 = Convert.ToString(item["16"]),
                                _17 = Convert.ToString(item["17"]),
                                _18 = Convert.ToString(item["18"]),
                                _19 = Convert.ToString(item["19"]),
                                _20 = Convert.ToString(item["20"]),
                                _21 = Convert.ToString(item["21"]),
                                _23 = Convert.ToString(item["23"]),
                                _24 = Convert.ToString(item["24"]),
                                _25 = Convert.ToString(item["25"]),
                                _26 = Convert.ToString(item["26"]),
                                _27 = Convert.ToString(item["27"]),
                                _28 = Convert.ToString(item["28"]),
                                _29 = Convert.ToString(item["29"]),
                                _30 = Convert.ToString(item["30"]),
                                _31 = Convert.ToString(item["31"]),
                                _32_a_1 = Convert.ToString(item["32_a_1"]),
                                _32_a_2 = Convert.ToString(item["32_a_2"]),
                                _32_b_3 = Convert.ToString(item["32_b_3"]),
                                _32_b_4 = Convert.ToString(item["32_b_4"]),
                                _32_b_5 = Convert.ToString(item["32_b_5"]),
                                _32_c_6 = Convert.ToString(item["32_c_6"]),
                                _32_c_7 = Convert.ToString(item["32_c_7"]),
                                _32_c_8 = Convert.ToString(item["32_c_8"]),
                                _33 = Convert.ToString(item["33"]),
                                Inserted = Convert.ToString(item["Inserted"]),
                                noticerecieved = Convert.ToString(item["noticerecieved"]),
                            }
                            );
                        }
                        // Child rows here also read StaffId and BranchId with Convert.ToInt32, so
                        // a DBNull in either column fails the call.
                        foreach (DataRow d in dsResult.Tables[1].Rows)
                        {
                            objAnnualConfidentialReport13.Add(new AnnualConfidentialReport13()
                            {
                                StaffId= Convert.ToInt32(d["StaffId"]),
                                BranchId = Convert.ToInt32(d["BranchId"]),
                                Class = Convert.ToString(d["Class"]),
                                Subject = Convert.ToString(d["Subject"]),
                                Periods_Per_Week = Convert.ToString(d["Periods_Per_Week"]),
                            }
                            );
                        }
                        // Book rows carry the same two integer keys as the class rows, followed by
                        // the three text columns.
                        foreach (DataRow r in dsResult.Tables[2].Rows)
                        {
                            objAnnualConfidentialReport22.Add(new AnnualConfidentialReport22()
                            {
                                StaffId = Convert.ToInt32(r["StaffId"]),
                                BranchId = Convert.ToInt32(r["BranchId"]),
                                Book_ArticalName = Convert.ToString(r["Book_ArticalName"]),
                                Author = Convert.ToString(r["Author"]),
                                Remarks = Convert.ToString(r["Remarks"]),
                            }
                            );
                        }
                        // The 14_a rows add StaffId and BranchId to Session and Description,
                        // unlike the two-column read in the save method.
                        foreach (DataRow r in dsResult.Tables[3].Rows)
                        {
                            objACRQuestion_14_a.Add(new ACRQuestion_14_a()
                            {
                                StaffId = Convert.ToInt32(r["StaffId"]),
                                BranchId = Convert.ToInt32(r["BranchId"]),
                                Session = Convert.ToString(r["Session"]),
                                Description = Convert.ToString(r["Description"]),
                            }
                            );
                        }

                        List<ACRReportBO> listtsReportBO = new List<ACRReportBO>();
                        listtsReportBO.Add(new ACRReportBO()
                        {
                            annualConfidentialReport = objAnnualConfidentialReport,
                            annualConfidentialReport13 = objAnnualConfidentialReport13,
                            annualConfidentialReport22 = objAnnualConfidentialReport22,
                            ACRQuestion_14_a = objACRQuestion_14_a
                        });

                        objResponseACRReportBO = new ResponseACRReportBO();
                        objResponseACRReportBO.responseObject = listtsReportBO;
                        objResponseACRReportBO.responseCode = ResponseCode;
                        objResponseACRReportBO.responseMessage = ResponseMessage;
                        // RecordCount counts rows of every kind, not staff members. With two
                        // staff, 2 report rows, 5 class rows, 1 book row and 2 14_a rows give 10.
                        objResponseACRReportBO.RecordCount = dsResult.Tables[0].Rows.Count + dsResult.Tables[1].Rows.Count + dsResult.Tables[2].Rows.Count + dsResult.Tables[3].Rows.Count;
                    }
                    else
                    {
                        // A fresh response is built, so nothing from the object created at the
                        // start carries over into the not-found result.
                        objResponseACRReportBO = new ResponseACRReportBO();
                        objResponseACRReportBO.responseCode = "0";
                        objResponseACRReportBO.responseMessage = "record not exist in database";
                        objResponseACRReportBO.RecordCount = 0;
                    }
                }
                else
                {
                    objResponseACRReportBO = new ResponseACRReportBO();
                    objResponseACRReportBO.responseCode = "0";
                    objResponseACRReportBO.responseMessage = "Database exception";
                    objResponseACRReportBO.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                // The exception text becomes the message, for example when a required column is
                // absent or a table index is out of range.
                objResponseACRReportBO = new ResponseACRReportBO();
                objResponseACRReportBO.responseCode = "0";
                objResponseACRReportBO.responseMessage = ex.Message;
                objResponseACRReportBO.RecordCount = 0;
            }
            return objResponseACRReportBO;
        }

        /// <summary>
        /// Not filled by the three status reports below, which build and return their own list on
        /// each call.
        /// </summary>
        public List<BO.StaffACRSubmittedorNotSubmitRecord> objStaffACRSubmittedorNotSubmitRecord { get; set; }
        public ResponseACRReportBO GetStaffRecordWithACRSubmitted(ACRReportBO objACRReportBO)
        {
            ResponseACRReportBO objResponseACRReportBO = new ResponseACRReportBO();
            try
            {
                Hashtable hashtable = new Hashtable();
                CommandExecutor oCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // One name for the single result set. Only Tables[0] is read afterwards.
                string[] strTableName = { "StaffReport" };
                SpParameters oSpParameters = new SpParameters(RdbmsType.SqlServer);
                // Action, StaffCategoryId, EmployeeStatus and EmployeeType are passed as given.
                // Any filtering they imply happens in the procedure, not here.
                oSpParameters.Add("@Action", DbType.String, objACRReportBO.Action, ParameterDirection.Input);
                oSpParameters.Add("@StaffCategoryId", DbType.Int32, objACRReportBO.StaffCategoryId, ParameterDirection.Input);
                oSpParameters.Add("@BranchId", DbType.Int32, objACRReportBO.Branchid, ParameterDirection.Input);
                // SessionNew, not Session, is the session value sent to this procedure, as a
                // string.
                oSpParameters.Add("@SessionNew", DbType.String, objACRReportBO.SessionNew, ParameterDirection.Input);
                oSpParameters.Add("@EmployeeStatus", DbType.Int32, objACRReportBO.EmployeeStatus, ParameterDirection.Input);
                oSpParameters.Add("@EmployeeType", DbType.String, objACRReportBO.EmployeeType, ParameterDirection.Input);
                // The same output pair as in the other methods. Their values become responseCode
                // and responseMessage only when rows are found.
                oSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                oSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                DataSet dsResult = new DataSet();
                oCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetStaffRecordWithACRSubmitted", dsResult, strTableName, oSpParameters);

                string ResponseCode = Convert.ToString(oSpParameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(oSpParameters.GetOutputParamValue("@Rmessage"));
                List<StaffACRSubmittedorNotSubmitRecord> objStaffACRSubmittedorNotSubmitRecord = new List<StaffACRSubmittedorNotSubmitRecord>();
                if (dsResult != null)
                {
                    // No rows gives code "0" and "record not exist in database", the same as the
                    // other methods.
                    if (dsResult.Tables[0].Rows.Count > 0)
                    {
                        // StaffId uses Convert.ToInt32 and throws on DBNull. The other six fields
                        // are read with Convert.ToString and become "" for DBNull.
                        foreach (DataRow item in dsResult.Tables[0].Rows)
                        {
                            objStaffACRSubmittedorNotSubmitRecord.Add(new StaffACRSubmittedorNotSubmitRecord()
                            {
                                StaffId = Convert.ToInt32(item["StaffId"]),
                                StaffName = Convert.ToString(item["StaffName"]),
                                FatherName = Convert.ToString(item["FatherName"]),
                                MobileNo = Convert.ToString(item["MobileNo"]),
                                Status = Convert.ToString(item["Status"]),
                                ACRStatus = Convert.ToString(item["ACRStatus"]),
                                DesignationName= Convert.ToString(item["DesignationName"])
                            }
                            );
                        }

                        // Only the StaffACRSubmittedorNotSubmitRecord list of the wrapper object
                        // is set. Its report lists are left as the ACRReportBO constructor makes
                        // them.
                        List<ACRReportBO> listtsReportBO = new List<ACRReportBO>();
                        listtsReportBO.Add(new ACRReportBO()
                        {
                            StaffACRSubmittedorNotSubmitRecord = objStaffACRSubmittedorNotSubmitRecord
                        });

                        objResponseACRReportBO = new ResponseACRReportBO();
                        objResponseACRReportBO.responseObject = listtsReportBO;
                        objResponseACRReportBO.responseCode = ResponseCode;
                        objResponseACRReportBO.responseMessage = ResponseMessage;
                        // RecordCount is the row count of the one table, so it equals the number
                        // of entries in the returned list.
                        objResponseACRReportBO.RecordCount = dsResult.Tables[0].Rows.Count;
                    }
                    else
                    {
                        objResponseACRReportBO = new ResponseACRReportBO();
                        objResponseACRReportBO.responseCode = "0";
                        objResponseACRReportBO.responseMessage = "record not exist in database";
                        objResponseACRReportBO.RecordCount = 0;
                    }
                }
                else
                {
                    objResponseACRReportBO = new ResponseACRReportBO();
                    objResponseACRReportBO.responseCode = "0";
                    objResponseACRReportBO.responseMessage = "Database exception";
                    objResponseACRReportBO.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                // A fresh response carries code "0" and the exception text, with no
                // responseObject.
                objResponseACRReportBO = new ResponseACRReportBO();
                objResponseACRReportBO.responseCode = "0";
                objResponseACRReportBO.responseMessage = ex.Message;
                objResponseACRReportBO.RecordCount = 0;
            }
            return objResponseACRReportBO;
        }

        /// <summary>
        /// tds form wise report
        /// </summary>
        /// <param name="objACRReportBO"></param>
        /// <returns></returns>
        public ResponseACRReportBO GetStaffRecordFromTdsForm(ACRReportBO objACRReportBO)
        {
            // Follows the same steps as GetStaffRecordWithACRSubmitted against
            // GetStaffRecordfromtdsform, but sends no session value, only Action, StaffCategoryId,
            // BranchId, EmployeeStatus and EmployeeType. The rows are read into the same
            // StaffACRSubmittedorNotSubmitRecord shape. The procedure must therefore return
            // StaffId, StaffName, FatherName, MobileNo, Status, ACRStatus and DesignationName
            // columns.
            ResponseACRReportBO objResponseACRReportBO = new ResponseACRReportBO();
            try
            {
                Hashtable hashtable = new Hashtable();
                CommandExecutor oCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] strTableName = { "StaffReport" };
                SpParameters oSpParameters = new SpParameters(RdbmsType.SqlServer);
                oSpParameters.Add("@Action", DbType.String, objACRReportBO.Action, ParameterDirection.Input);
                oSpParameters.Add("@StaffCategoryId", DbType.Int32, objACRReportBO.StaffCategoryId, ParameterDirection.Input);
                oSpParameters.Add("@BranchId", DbType.Int32, objACRReportBO.Branchid, ParameterDirection.Input);
                oSpParameters.Add("@EmployeeStatus", DbType.Int32, objACRReportBO.EmployeeStatus, ParameterDirection.Input);
                oSpParameters.Add("@EmployeeType", DbType.String, objACRReportBO.EmployeeType, ParameterDirection.Input);
                oSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                oSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                DataSet dsResult = new DataSet();
                // The procedure name is spelled GetStaffRecordfromtdsform in lower case, unlike
                // the method name.
                oCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetStaffRecordfromtdsform", dsResult, strTableName, oSpParameters);

                string ResponseCode = Convert.ToString(oSpParameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(oSpParameters.GetOutputParamValue("@Rmessage"));
                List<StaffACRSubmittedorNotSubmitRecord> objStaffACRSubmittedorNotSubmitRecord = new List<StaffACRSubmittedorNotSubmitRecord>();
                if (dsResult != null)
                {
                    // An empty first table is reported as not found, with code "0".
                    if (dsResult.Tables[0].Rows.Count > 0)
                    {
                        // Column names and conversions match the ACR status report exactly, so a
                        // DBNull StaffId throws here as well.
                        foreach (DataRow item in dsResult.Tables[0].Rows)
                        {
                            objStaffACRSubmittedorNotSubmitRecord.Add(new StaffACRSubmittedorNotSubmitRecord()
                            {
                                StaffId = Convert.ToInt32(item["StaffId"]),
                                StaffName = Convert.ToString(item["StaffName"]),
                                FatherName = Convert.ToString(item["FatherName"]),
                                MobileNo = Convert.ToString(item["MobileNo"]),
                                Status = Convert.ToString(item["Status"]),
                                ACRStatus = Convert.ToString(item["ACRStatus"]),
                                DesignationName = Convert.ToString(item["DesignationName"])
                            }
                            );
                        }

                        List<ACRReportBO> listtsReportBO = new List<ACRReportBO>();
                        listtsReportBO.Add(new ACRReportBO()
                        {
                            StaffACRSubmittedorNotSubmitRecord = objStaffACRSubmittedorNotSubmitRecord
                        });

                        objResponseACRReportBO = new ResponseACRReportBO();
                        objResponseACRReportBO.responseObject = listtsReportBO;
                        objResponseACRReportBO.responseCode = ResponseCode;
                        objResponseACRReportBO.responseMessage = ResponseMessage;
                        // One result table, so RecordCount is simply its row count.
                        objResponseACRReportBO.RecordCount = dsResult.Tables[0].Rows.Count;
                    }
                    else
                    {
                        objResponseACRReportBO = new ResponseACRReportBO();
                        objResponseACRReportBO.responseCode = "0";
                        objResponseACRReportBO.responseMessage = "record not exist in database";
                        objResponseACRReportBO.RecordCount = 0;
                    }
                }
                else
                {
                    objResponseACRReportBO = new ResponseACRReportBO();
                    objResponseACRReportBO.responseCode = "0";
                    objResponseACRReportBO.responseMessage = "Database exception";
                    objResponseACRReportBO.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                // Failure reporting is the same as in the other status reports: a fresh response
                // with code "0" and the exception text.
                objResponseACRReportBO = new ResponseACRReportBO();
                objResponseACRReportBO.responseCode = "0";
                objResponseACRReportBO.responseMessage = ex.Message;
                objResponseACRReportBO.RecordCount = 0;
            }
            return objResponseACRReportBO;
        }


        /// <summary>
        /// Follows the same flow as the other two status reports, calling
        /// GetStaffRecordWithAppraisalSubmitted. It sends FromMonth in place of a session value and
        /// reads the same seven columns into StaffACRSubmittedorNotSubmitRecord.
        /// </summary>
        public ResponseACRReportBO GetStaffRecordWithAppraisalSubmitted(ACRReportBO objACRReportBO)
        {
            ResponseACRReportBO objResponseACRReportBO = new ResponseACRReportBO();
            try
            {
                Hashtable hashtable = new Hashtable();
                CommandExecutor oCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] strTableName = { "StaffReport" };
                SpParameters oSpParameters = new SpParameters(RdbmsType.SqlServer);
                oSpParameters.Add("@Action", DbType.String, objACRReportBO.Action, ParameterDirection.Input);
                oSpParameters.Add("@StaffCategoryId", DbType.Int32, objACRReportBO.StaffCategoryId, ParameterDirection.Input);
                oSpParameters.Add("@BranchId", DbType.Int32, objACRReportBO.Branchid, ParameterDirection.Input);
                oSpParameters.Add("@EmployeeStatus", DbType.Int32, objACRReportBO.EmployeeStatus, ParameterDirection.Input);
                // FromMonth is sent as DbType.String without parsing, so the caller must supply it
                // in whatever form the procedure accepts.
                oSpParameters.Add("@FromMonth", DbType.String, objACRReportBO.FromMonth, ParameterDirection.Input);
                oSpParameters.Add("@EmployeeType", DbType.String, objACRReportBO.EmployeeType, ParameterDirection.Input);
                oSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                oSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                DataSet dsResult = new DataSet();
                oCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetStaffRecordWithAppraisalSubmitted", dsResult, strTableName, oSpParameters);

                string ResponseCode = Convert.ToString(oSpParameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(oSpParameters.GetOutputParamValue("@Rmessage"));
                List<StaffACRSubmittedorNotSubmitRecord> objStaffACRSubmittedorNotSubmitRecord = new List<StaffACRSubmittedorNotSubmitRecord>();
                if (dsResult != null)
                {
                    // Only this first table is checked and read. Not-found and failure responses
                    // use code "0", as elsewhere.
                    if (dsResult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in dsResult.Tables[0].Rows)
                        {
                            objStaffACRSubmittedorNotSubmitRecord.Add(new StaffACRSubmittedorNotSubmitRecord()
                            {
                                StaffId = Convert.ToInt32(item["StaffId"]),
                                StaffName = Convert.ToString(item["StaffName"]),
                                FatherName = Convert.ToString(item["FatherName"]),
                                MobileNo = Convert.ToString(item["MobileNo"]),
                                Status = Convert.ToString(item["Status"]),
                                ACRStatus = Convert.ToString(item["ACRStatus"]),
                                DesignationName = Convert.ToString(item["DesignationName"])
                            }
                            );
                        }

                        List<ACRReportBO> listtsReportBO = new List<ACRReportBO>();
                        listtsReportBO.Add(new ACRReportBO()
                        {
                            StaffACRSubmittedorNotSubmitRecord = objStaffACRSubmittedorNotSubmitRecord
                        });

                        objResponseACRReportBO = new ResponseACRReportBO();
                        objResponseACRReportBO.responseObject = listtsReportBO;
                        objResponseACRReportBO.responseCode = ResponseCode;
                        objResponseACRReportBO.responseMessage = ResponseMessage;
                        // RecordCount equals the number of staff rows returned in the single
                        // table.
                        objResponseACRReportBO.RecordCount = dsResult.Tables[0].Rows.Count;
                    }
                    else
                    {
                        objResponseACRReportBO = new ResponseACRReportBO();
                        objResponseACRReportBO.responseCode = "0";
                        objResponseACRReportBO.responseMessage = "record not exist in database";
                        objResponseACRReportBO.RecordCount = 0;
                    }
                }
                else
                {
                    objResponseACRReportBO = new ResponseACRReportBO();
                    objResponseACRReportBO.responseCode = "0";
                    objResponseACRReportBO.responseMessage = "Database exception";
                    objResponseACRReportBO.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the connection lookup, the procedure call or the row mapping all
                // end here, as code "0" with the exception text.
                objResponseACRReportBO = new ResponseACRReportBO();
                objResponseACRReportBO.responseCode = "0";
                objResponseACRReportBO.responseMessage = ex.Message;
                objResponseACRReportBO.RecordCount = 0;
            }
            return objResponseACRReportBO;
        }

    }
}
