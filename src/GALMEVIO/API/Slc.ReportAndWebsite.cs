/*
 * Runs one of two SQL Server stored procedures through CommandExecutor and maps the first result
 * table into SlcList objects. The connection string comes from the "Setting" hashtable kept in the
 * web application state. GetSlcReport filters by branch, class and a date range, while
 * getslcformodelwebsite sends an action, branch, class and student and maps a much wider row. Both
 * methods put the list inside a single SlcBO in a ResponseSlcBO and copy the procedure's @Rcode
 * and @Rmessage outputs into it. Any exception becomes responseCode "0" with the exception's
 * message, so callers must check the code rather than expect a throw.
 */
using BusinessLayer.GALMEVIO.BO;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.Web;
using dal;
using System.Collections;

namespace BusinessLayer.GALMEVIO.API
{
    public partial class Slc
    {
        /// <summary>
        /// Lists the rows for one branch and class between FromDate and ToDate. On success,
        /// responseObject holds one SlcBO whose slcList carries every returned row. On an empty
        /// result or an error, responseObject is left unset.
        /// </summary>
        public ResponseSlcBO GetSlcReport(SlcBO objSlcBO)
        {
            ResponseSlcBO response = new ResponseSlcBO();
            try
            {
                DataSet dsSpResult = new DataSet();
                DataTable dtData = new DataTable();
                // HttpContext.Current is null outside a request, so a call from a background
                // thread fails here and ends in the catch with code "0".
                Hashtable appSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor(appSetting["ConnectionString"] as String, true);
                DataSet objDataSet = new DataSet();
                // The first filled table is named "Slc", but the mapping below reads it by
                // position as Tables[0].
                String[] tableNames = new String[] { "Slc" };
                SpParameters cmd = new SpParameters(RdbmsType.SqlServer);
                cmd.Add("@BranchId", System.Data.DbType.Int32, objSlcBO.BranchId, ParameterDirection.Input);
                cmd.Add("@ClassId", System.Data.DbType.String, objSlcBO.ClassId, ParameterDirection.Input);
                // Input dates must be exactly dd-MM-yyyy. They are reordered to yyyy-MM-dd
                // strings, so a day 05, month 03 input is sent with the month before the day. Any
                // other shape, such as single-digit parts or an already reordered value, makes
                // ParseExact throw a FormatException, which the catch reports.
                if (!string.IsNullOrEmpty(objSlcBO.ToDate))
                {
                    var ToDate = DateTime.ParseExact(objSlcBO.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    cmd.Add("@ToDate", System.Data.DbType.String, ToDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    // A missing ToDate falls back to the server's local current date, in the same
                    // yyyy-MM-dd form.
                    cmd.Add("@ToDate", System.Data.DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                if (!string.IsNullOrEmpty(objSlcBO.FromDate))
                {
                    var FromDate = DateTime.ParseExact(objSlcBO.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    cmd.Add("@FromDate", System.Data.DbType.String, FromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    // A missing FromDate also becomes today. If both dates are missing, the range
                    // covers only the current day.
                    cmd.Add("@FromDate", System.Data.DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                // These output values are read only after the procedure has run. Convert.ToString
                // turns a null output into an empty string, not null.
                cmd.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                cmd.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetSlcReport", objDataSet, tableNames, cmd);
                var Rcode = Convert.ToString(cmd.GetOutputParamValue("@Rcode"));
                var Rmessage = Convert.ToString(cmd.GetOutputParamValue("@Rmessage"));
                // The list is local to this call, so it holds only this request's rows.
                List<SlcList> objSlcList = new List<SlcList>();
                if (objDataSet != null)
                {
                    // If the procedure returns no result set, Tables[0] throws and the catch
                    // returns that exception's message with code "0".
                    if (objDataSet.Tables[0].Rows.Count > 0)
                    {

                        foreach (DataRow objDataRow in objDataSet.Tables[0].Rows)
                        {
                            // Convert.ToInt32 throws on DBNull, so a null BranchId, SlcId or
                            // StudentId fails the whole call. Convert.ToString turns DBNull into
                            // an empty string.
                            objSlcList.Add(new SlcList()
                            {
                                BranchId = Convert.ToInt32(objDataRow["BranchId"]),
                                SlcId = Convert.ToInt32(objDataRow["SlcId"]),
                                SRNNumber = Convert.ToString(objDataRow["SRNNumber"]),
                                StudentId = Convert.ToInt32(objDataRow["StudentId"]),
                                Admissionno = Convert.ToString(objDataRow["Admissionno"]),
                                Name = Convert.ToString(objDataRow["Name"]),
                                Fname = Convert.ToString(objDataRow["Fname"]),
                                SectionName = Convert.ToString(objDataRow["SectionName"]),
                                ClassMasterName = Convert.ToString(objDataRow["ClassMasterName"]),
                                Reason = Convert.ToString(objDataRow["Reason"])
                            });
                        }
                        // Callers reach the rows through responseObject[0].slcList. The wrapper
                        // list always holds exactly one SlcBO.
                        var objSlcWrapper = new List<SlcBO>();
                        objSlcWrapper.Add(new SlcBO()
                        {
                            slcList = objSlcList,
                        });
                        // On success the procedure's own code and message pass through unchanged,
                        // and RecordCount equals the number of rows mapped.
                        response.responseCode = Rcode;
                        response.responseMessage = Rmessage;
                        response.RecordCount = objDataSet.Tables[0].Rows.Count;
                        response.responseObject = objSlcWrapper;
                    }
                    else
                    {
                        // With no rows, the procedure's @Rcode and @Rmessage are ignored, and a
                        // fixed message with code "0" is returned instead.
                        response.responseMessage = "Record not exist in database";
                        response.RecordCount = 0;
                        response.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Only the exception message survives. No stack or inner-exception detail reaches
                // the response, and nothing is rethrown.
                response.responseCode = "0";
                response.responseMessage = ex.Message;
            }
            return response;
        }
        /// <summary>
        /// Fetches full certificate rows for a branch, class and student. The Action value is
        /// passed through to the procedure, which decides what it does. The response has the same
        /// shape and the same failure rules as GetSlcReport.
        /// </summary>
        public ResponseSlcBO getslcformodelwebsite(SlcBO objSlcBO)
        {
            ResponseSlcBO response = new ResponseSlcBO();
            try
            {
                DataSet dsSpResult = new DataSet();
                DataTable dtData = new DataTable();
                Hashtable appSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor(appSetting["ConnectionString"] as String, true);
                DataSet objDataSet = new DataSet();
                String[] tableNames = new String[] { "Slc" };
                SpParameters cmd = new SpParameters(RdbmsType.SqlServer);
                // Action, BranchId, ClassId and StudentId are all passed as they stand, with no
                // checks here. Any null or range handling is left to the procedure.
                cmd.Add("@Action", System.Data.DbType.String, objSlcBO.Action, ParameterDirection.Input);
                cmd.Add("@BranchId", System.Data.DbType.Int32, objSlcBO.BranchId, ParameterDirection.Input);
                cmd.Add("@ClassId", System.Data.DbType.Int32, objSlcBO.ClassId, ParameterDirection.Input);
                cmd.Add("@StudentId", System.Data.DbType.Int32, objSlcBO.StudentId, ParameterDirection.Input);
                cmd.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                cmd.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);
                // The procedure name and its parameter list must match what the database defines.
                // A mismatch raises an error, which ends in the catch.
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.AddUpdateGetSlcforWebsite", objDataSet, tableNames, cmd);
                var Rcode = Convert.ToString(cmd.GetOutputParamValue("@Rcode"));
                var Rmessage = Convert.ToString(cmd.GetOutputParamValue("@Rmessage"));
                // A fresh list per call, so rows from earlier requests never leak into this
                // response.
                List<SlcList> objSlcList = new List<SlcList>();
                if (objDataSet != null)
                {
                    // As above, a missing result set throws on Tables[0] and is reported through
                    // the catch.
                    if (objDataSet.Tables[0].Rows.Count > 0)
                    {

                        foreach (DataRow objDataRow in objDataSet.Tables[0].Rows)
                        {
                            // ClassId is read from the CurrentClassId column and ModifyDate from
                            // UpdatedOn. Integer columns such as CreatedBy throw on DBNull. The
                            // four date columns map DBNull or null to null instead of an empty
                            // string. Applicationdate and Issuedate keep only dd-MM-yyyy.
                            // CreatedOn and ModifyDate add a 12-hour time, so a 14:30 timestamp
                            // reads 02:30 plus the current culture's PM designator.
                            objSlcList.Add(new SlcList()
                            {
                                ClassId = Convert.ToInt32(objDataRow["CurrentClassId"]),
                                BranchId = Convert.ToInt32(objDataRow["BranchId"]),
                                SlcId = Convert.ToInt32(objDataRow["SlcId"]),
                                SRNNumber = Convert.ToString(objDataRow["SRNNumber"]),
                                TCNumber = Convert.ToString(objDataRow["TCNumber"]),
                                StudentId = Convert.ToInt32(objDataRow["StudentId"]),
                                Admissionno = Convert.ToString(objDataRow["Admissionno"]),
                                Name = Convert.ToString(objDataRow["Name"]),
                                Mname = Convert.ToString(objDataRow["Mname"]),
                                Fname = Convert.ToString(objDataRow["Fname"]),
                                Nationality = Convert.ToString(objDataRow["Nationality"]),
                                ScheduleCaste = Convert.ToString(objDataRow["ScheduleCaste"]),
                                FirstAdmissiondateWithClass = Convert.ToString(objDataRow["FirstAdmissiondateWithClass"]),
                                Dob = Convert.ToString(objDataRow["Dob"]),
                                DobInWords = Convert.ToString(objDataRow["DobInWords"]),
                                Lastclass = Convert.ToString(objDataRow["Lastclass"]),
                                LastclassInWords = Convert.ToString(objDataRow["LastclassInWords"]),
                                Lastschool = Convert.ToString(objDataRow["Lastschool"]),
                                Failedclass = Convert.ToString(objDataRow["Failedclass"]),
                                Subjects = Convert.ToString(objDataRow["Subjects"]),
                                QualifiedPromotion = Convert.ToString(objDataRow["QualifiedPromotion"]),
                                PromotionclassInFigures = Convert.ToString(objDataRow["PromotionclassInFigures"]),
                                PromotionclassInWords = Convert.ToString(objDataRow["PromotionclassInWords"]),
                                MonthUptoPaid = Convert.ToString(objDataRow["MonthUptoPaid"]),
                                Concessionname = Convert.ToString(objDataRow["Concessionname"]),
                                Workingdays = Convert.ToString(objDataRow["Workingdays"]),
                                Presentdays = Convert.ToString(objDataRow["Presentdays"]),
                                Nccdetail = Convert.ToString(objDataRow["Nccdetail"]),
                                Games = Convert.ToString(objDataRow["Games"]),
                                Generalconduct = Convert.ToString(objDataRow["Generalconduct"]),
                                Applicationdate = objDataRow["Applicationdate"] == DBNull.Value || objDataRow["Applicationdate"] == null ? null : Convert.ToDateTime(objDataRow["Applicationdate"]).ToString("dd-MM-yyyy"),
                                Issuedate = objDataRow["Issuedate"] == DBNull.Value || objDataRow["Issuedate"] == null ? null : Convert.ToDateTime(objDataRow["Issuedate"]).ToString("dd-MM-yyyy"),
                                Reason = Convert.ToString(objDataRow["Reason"]),
                                Remarks = Convert.ToString(objDataRow["Remarks"]),
                                CreatedBy = Convert.ToInt32(objDataRow["CreatedBy"]),
                                IsActive = Convert.ToString(objDataRow["IsActive"]),
                                CreatedOn = objDataRow["CreatedOn"] == DBNull.Value || objDataRow["CreatedOn"] == null ? null : Convert.ToDateTime(objDataRow["CreatedOn"]).ToString("dd-MM-yyyy hh:mm tt"),
                                ModifyDate = objDataRow["UpdatedOn"] == DBNull.Value || objDataRow["UpdatedOn"] == null ? null : Convert.ToDateTime(objDataRow["UpdatedOn"]).ToString("dd-MM-yyyy hh:mm tt"),
                                BranchName = Convert.ToString(objDataRow["BranchName"]),
                                BranchAddress = Convert.ToString(objDataRow["BranchAddress"]),
                                BranchPhoneNo = Convert.ToString(objDataRow["BranchPhoneNo"]),
                                BranchEmail = Convert.ToString(objDataRow["BranchEmail"]),
                                AffiliationNo = Convert.ToString(objDataRow["AffiliationNo"]),
                                SchoolCode = Convert.ToString(objDataRow["SchoolCode"]),
                                BranchLogo = Convert.ToString(objDataRow["BranchLogo"]),
                                ChallanStatus = Convert.ToString(objDataRow["ChallanStatus"]),
                                ChallanNo = Convert.ToString(objDataRow["ChallanNo"])
                            });
                        }
                        // One SlcBO wraps all mapped rows, matching the shape GetSlcReport
                        // returns.
                        var objSlcWrapper = new List<SlcBO>();
                        objSlcWrapper.Add(new SlcBO()
                        {
                            slcList = objSlcList,
                        });
                        // Rcode and Rmessage are copied only on this branch, so any text the
                        // procedure sends with an empty result is lost.
                        response.responseCode = Rcode;
                        response.responseMessage = Rmessage;
                        // RecordCount counts table rows. Because every row is mapped or the call
                        // fails, this always equals slcList's length.
                        response.RecordCount = objDataSet.Tables[0].Rows.Count;
                        response.responseObject = objSlcWrapper;
                    }
                    else
                    {
                        // The empty-result reply is identical to GetSlcReport's, so callers cannot
                        // tell "no rows" from an error by code alone.
                        response.responseMessage = "Record not exist in database";
                        response.RecordCount = 0;
                        response.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Code "0" is shared with the empty-result case. Only responseMessage shows
                // whether an exception occurred.
                response.responseCode = "0";
                response.responseMessage = ex.Message;
            }
            return response;
        }
    }
}
