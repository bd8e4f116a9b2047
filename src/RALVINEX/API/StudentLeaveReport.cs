/*
 * Fetches a student leave report by running a stored procedure and mapping its first result table
 * into one of two row types, chosen by the request's Action. The connection string comes from an
 * application-level settings table on the current HTTP context, so the call needs a live web
 * request. Dates go in as dd-MM-yyyy, are rewritten to yyyy-MM-dd for the procedure, and come back
 * out as dd-MM-yyyy. Any exception, from parsing to a missing column, is caught and returned as
 * responseCode "0" with the exception text.
 */
using BusinessLayer.RALVINEX.BO;
using System;
using System.Data;
using System.Security.Cryptography;
using dal;
using System.Collections.Generic;

using System.Collections;
using System.Web;
using System.Net.Http;

using Newtonsoft.Json;
using System.Configuration;
using BusinessLayer.Reportcard.BO;

namespace BusinessLayer.RALVINEX.API
{
    public class StudentLeaveReport : Common
    {

        /// <summary>
        /// A single shared instance is created on first read of _getInstance.
        /// </summary>
        private static StudentLeaveReport stdLeaveReport = null;
        public static StudentLeaveReport _getInstance
        {

            get
            {
                if (stdLeaveReport == null)
                {
                    stdLeaveReport = new StudentLeaveReport();
                }
                return stdLeaveReport;
            }
        }

        /// <summary>
        /// Not filled by GetStudentLeaveReport, which builds its own lists on each call.
        /// </summary>
        public List<StudentleaveReportRecord> objstdLeaveReportRecord { get; set; }
        public List<StudentleaveReportRecordStudentWise> objstdLeaveReportRecordStudentWise { get; set; }

        /// <summary>
        /// Builds the parameter set, runs the procedure into a DataSet, reads the output code, then
        /// maps rows according to Action. Action is lowercased before comparison, so "Staff" and
        /// "staff" select the same branch. A null Action throws inside the try and ends in the
        /// catch.
        /// </summary>
        public BusinessLayer.RALVINEX.BO.ResponseStudenLeaveReport GetStudentLeaveReport(StudentLeaveReportBO objStdLeaveReport)
        {
            ResponseStudenLeaveReport response = new ResponseStudenLeaveReport();
            try
            {
                // If there is no current web request or no Setting entry, this line throws, and
                // the catch turns that into code 0.
                Hashtable setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor commandExecutor = new CommandExecutor(Convert.ToString(setting["ConnectionString"]), true);
                DataSet dataSet = new DataSet();
                // The single name maps the procedure's first result set to a table called
                // StudentLeaveMaster; later code reads it by index 0.
                string[] strTableNames = new string[] { "StudentLeaveMaster" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@Action", DbType.String, objStdLeaveReport.Action, ParameterDirection.Input);
                spParameters.Add("@BranchId", DbType.Int32, objStdLeaveReport.BranchId, ParameterDirection.Input);
                spParameters.Add("@ClassId", DbType.Int32, objStdLeaveReport.ClassId, ParameterDirection.Input);
                spParameters.Add("@SectionId", DbType.Int32, objStdLeaveReport.SectionId, ParameterDirection.Input);

                // The test uses OR, but both dates are then parsed, so supplying only one leaves
                // the other empty and ParseExact throws into the catch. Parsing is exact, so a day
                // or month without its leading zero is rejected. Status, StaffId and StudentId are
                // sent only on this path; without dates they go as DBNull whatever the request
                // holds.
                if ((!string.IsNullOrEmpty(objStdLeaveReport.FromDate)) || (!string.IsNullOrEmpty(objStdLeaveReport.ToDate)))
                {
                    DateTime dt = DateTime.ParseExact(objStdLeaveReport.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    spParameters.Add("@FromDate", DbType.String, dt.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    dt = DateTime.ParseExact(objStdLeaveReport.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    spParameters.Add("@ToDate", DbType.String, dt.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    spParameters.Add("@Status", DbType.String, objStdLeaveReport.Status, ParameterDirection.Input);
                    spParameters.Add("@StaffId", DbType.Int32, objStdLeaveReport.StaffId, ParameterDirection.Input);
                    spParameters.Add("@StudentId", DbType.Int32, objStdLeaveReport.StudentId, ParameterDirection.Input);
                }
                else
                {
                    spParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Status", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@StaffId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                }
                // Both output parameters must be declared before execution so their values can be
                // read back afterwards; 0 and the empty string are only initial values.
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[examptc].[StudentLeaveReport]", dataSet, strTableNames, spParameters);
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));

                List<StudentleaveReportRecord> objstdLeaveReportRecord = null;
                List<StudentleaveReportRecordStudentWise> objstdLeaveReportRecordStudentWise = null;
                // staff, admin and studentdetailed produce full per-leave rows, and studentwise
                // produces the shorter row type. Any other Action matches neither branch, so both
                // lists stay null while the success message and row count are still returned.
                if (objStdLeaveReport.Action.ToLower() == "staff" || objStdLeaveReport.Action.ToLower() == "admin" || objStdLeaveReport.Action.ToLower() == "studentdetailed")
                {
                    objstdLeaveReportRecord = new List<StudentleaveReportRecord>();

                    if (dataSet != null)
                    {
                        if (dataSet.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in dataSet.Tables[0].Rows)
                            {
                                // Integer columns go through Convert.ToInt32, which throws on
                                // DBNull, so a null id or leaveDuration fails the whole call via
                                // the catch. The four date columns are checked for DBNull first
                                // and become "" when missing, otherwise dd-MM-yyyy text.
                                objstdLeaveReportRecord.Add(new StudentleaveReportRecord
                                {
                                    StaffId = Convert.ToInt32(dr["StaffId"]),
                                    ClassId = Convert.ToInt32(dr["ClassId"]),
                                    SectionId = Convert.ToInt32(dr["SectionId"]),
                                    StudentId = Convert.ToInt32(dr["StudentId"]),
                                    ClassName = Convert.ToString(dr["ClassName"]),
                                    StaffName = Convert.ToString(dr["StaffName"]),
                                    SectionName = Convert.ToString(dr["SectionName"]),
                                    StudentName = Convert.ToString(dr["StudentName"]),
                                    LeaveStatus = Convert.ToString(dr["LeaveStatus"]),
                                    leaveDuration = Convert.ToInt32(dr["leaveDuration"]),
                                    ToDate = dr["ToDate"] != DBNull.Value && dr["ToDate"] != null ? Convert.ToDateTime(dr["ToDate"]).ToString("dd-MM-yyyy"): "",
                                    FromDate = dr["FromDate"] != DBNull.Value && dr["FromDate"] != null ? Convert.ToDateTime(dr["FromDate"]).ToString("dd-MM-yyyy") : "",
                                    Remarks = Convert.ToString(dr["Remarks"]),
                                    Approveddate = dr["Approveddate"] != DBNull.Value && dr["Approveddate"] != null ? Convert.ToDateTime(dr["Approveddate"]).ToString("dd-MM-yyyy") : ""
,
                                    ApprovedRemarks = Convert.ToString(dr["ApprovedRemarks"] is DBNull ? "" : dr["ApprovedRemarks"]),
                                    CancelOn = dr["CancelOn"] != DBNull.Value && dr["CancelOn"] != null ? Convert.ToDateTime(dr["CancelOn"]).ToString("dd-MM-yyyy") : ""

                                });
                            }
                        }
                        else
                        {
                            // This message is replaced by the success message assigned after both
                            // branches, so with no rows callers see the success text and
                            // RecordCount 0.
                            response.responseMessage = "Something went wrong!";
                        }
                    }
                }
                else if (objStdLeaveReport.Action.ToLower() == "studentwise")
                {
                    objstdLeaveReportRecordStudentWise = new List<StudentleaveReportRecordStudentWise>();
                    if (dataSet != null)
                    {
                        if (dataSet.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in dataSet.Tables[0].Rows)
                            {
                                // Both numbers here go through Convert.ToInt32, so a null in
                                // leaveDuration or the Times column ends in the catch.
                                objstdLeaveReportRecordStudentWise.Add(new StudentleaveReportRecordStudentWise
                                {
                                    StudentId = Convert.ToInt32(dr["StudentId"]),
                                    ClassName = Convert.ToString(dr["ClassName"]),
                                    StaffName = Convert.ToString(dr["StaffName"]),
                                    SectionName = Convert.ToString(dr["SectionName"]),
                                    StudentName = Convert.ToString(dr["StudentName"]),
                                    leaveDuration = Convert.ToInt32(dr["leaveDuration"]),
                                    times = Convert.ToInt32(dr["Times"])
                                });
                            }
                        }
                        else
                        {
                            response.responseMessage = "Something went wrong!";
                        }
                    }
                }
                response.responseMessage = "Student Leave Report Successfully Fetched";
                List<StudentLeaveReportBO> lstStudentLeaveReport = new List<StudentLeaveReportBO>();
                // The response always wraps exactly one StudentLeaveReportBO that carries both
                // lists. The list not built in this call is null.
                lstStudentLeaveReport.Add(new StudentLeaveReportBO
                {
                    stdLeaveReportRecord = objstdLeaveReportRecord,
                    stdLeaveReportRecordStudentWise= objstdLeaveReportRecordStudentWise
                });
                // responseCode is the procedure's @Rcode as text, so the procedure decides success
                // or failure, not this method. RecordCount counts rows of the first table for
                // every Action, including ones that built no list.
                response.responseCode = Rcode;
                response.RecordCount = dataSet.Tables[0].Rows.Count;
                response.responseObject = lstStudentLeaveReport;
            }
            catch (Exception ex)
            {
                // On any exception, responseObject and RecordCount keep their defaults of null and
                // 0.
                response.responseCode = "0";
                response.responseMessage = ex.Message;
            }
            return response;
        }


    }
}
