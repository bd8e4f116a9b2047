/*
 * Runs the Fee.FeeCertificateLandeTia stored procedure for one branch, student and month range,
 * and turns its result into a response object. GetFeeCertificateLandeTia reads the connection
 * string from ASP.NET application state and sends five input parameters and two output parameters.
 * It maps the first result table to certificate header rows and the second to fee detail rows.
 * Both lists are wrapped in one FeeCertificateSouthBO inside the response, and are also stored on
 * the shared instance's properties, so each successful call replaces what the previous one left
 * there. Any exception is caught and returned as a response with code "0" and the exception
 * message.
 */
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using BusinessLayer.GALMEVIO.BO;

namespace BusinessLayer.GALMEVIO.API
{
    /// <summary>
    /// Serves fee certificates through the Fee.FeeCertificateLandeTia procedure, shaping the result
    /// like the ZENRATIA service.
    /// </summary>
    public class FeeCertificateSouth
    {
        /// <summary>
        /// Backing field for the lazily created shared instance; it stays null until _getInstance
        /// is first read.
        /// </summary>
        private static FeeCertificateSouth objectFeeCertificateSouth;
        /// <summary>
        /// Creates the instance on the first read and returns that same object afterwards, so every
        /// caller shares the two list properties below.
        /// </summary>
        public static FeeCertificateSouth _getInstance
        {
            get
            {
                if (objectFeeCertificateSouth == null)
                {
                    objectFeeCertificateSouth = new FeeCertificateSouth();
                }
                return objectFeeCertificateSouth;
            }
        }

        /// <summary>
        /// Holds the detail rows from the latest call that got as far as mapping; a call that
        /// throws earlier leaves the previous call's rows in place.
        /// </summary>
        public List<FeeCertificateSouthDetailsList> objFeeCertificateSouthDetailsList { get; set; }
        /// <summary>
        /// Holds the header rows from the latest completed mapping, replaced as a whole each time.
        /// </summary>
        public List<FeeCertificateSouthList> objFeeCertificateSouthList { get; set; }
        /// <summary>
        /// The month values and ids from the request are passed to the procedure unchanged, with no
        /// range or null checks here.
        /// </summary>
        public ResponseFeeCertificateSouthBO GetFeeCertificateLandeTia(FeeCertificateSouthBO objFeeCertificateSouthBO)
        {
            // Created before the try so the catch block can write the error code and message into
            // the same object.
            ResponseFeeCertificateSouthBO objresponseFeeCertificateSouthBO = new ResponseFeeCertificateSouthBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable HT = new Hashtable();
                // Needs a live ASP.NET request whose application state has a "Setting" Hashtable.
                // With no current context or no "Setting" entry, the NullReferenceException lands
                // in the catch below.
                string conn = (string)((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"];
                DataTable dt = new DataTable();
                CommandExecutor RC = new CommandExecutor(conn, true);
                // These names are handed to ExecuteDataSet, but the mapping below reads tables by
                // position (0, then 1), not by these names.
                string[] tablename = { "FeeDetails", "FeeCertificate" };
                SpParameters SP = new SpParameters(RdbmsType.SqlServer);
                // Parameter names and DbTypes must match the procedure's signature: Action goes as
                // a string, and the ids and month values go as Int32.
                SP.Add("@Action", DbType.String, objFeeCertificateSouthBO.Action, ParameterDirection.Input);
                SP.Add("@BranchId", DbType.Int32, objFeeCertificateSouthBO.BranchId, ParameterDirection.Input);
                SP.Add("@StudentId", DbType.Int32, objFeeCertificateSouthBO.StudentId, ParameterDirection.Input);
                SP.Add("@FromMonthValue", DbType.Int32, objFeeCertificateSouthBO.FromMonthValue, ParameterDirection.Input);
                SP.Add("@ToMonthValue", DbType.Int32, objFeeCertificateSouthBO.ToMonthValue, ParameterDirection.Input);
                // @Rmessage and @Rcode are filled by the procedure and can only be read once
                // ExecuteDataSet has returned.
                SP.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                SP.Add("@Rcode", DbType.Int32, 0, ParameterDirection.Output);
                // Every step after this depends on the procedure producing at least two result
                // tables in ds.
                RC.ExecuteDataSet(CommandType.StoredProcedure, "Fee.FeeCertificateLandeTia", ds, tablename, SP);
                List<FeeCertificateSouthList> feeCertificateSouthList = new List<FeeCertificateSouthList>();
                List<FeeCertificateSouthDetailsList> feeCertificateSouthDetailsList = new List<FeeCertificateSouthDetailsList>();
                // Convert.ToString turns a null or DBNull output into an empty string, so
                // responseCode becomes "" rather than null if @Rcode is left unset.
                string rescode = Convert.ToString(SP.GetOutputParamValue("@Rcode"));
                string resmssg = Convert.ToString(SP.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    // Each row of table 0 becomes one FeeCertificateSouthList. DBNull text columns
                    // become empty strings, but a DBNull BranchId or StudentId makes
                    // Convert.ToInt32 throw and sends the call to the catch.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            feeCertificateSouthList.Add(new FeeCertificateSouthList
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                BranchAddressLine1 = Convert.ToString(dr["BranchAddressLine1"]),
                                BranchAddressLine2 = Convert.ToString(dr["BranchAddressLine2"]),
                                BranchMobile1 = Convert.ToString(dr["BranchMobile1"]),
                                BranchMobile2 = Convert.ToString(dr["BranchMobile2"]),
                                BranchAddressLine3 = Convert.ToString(dr["BranchAddressLine3"]),
                                BranchAddressLine4 = Convert.ToString(dr["BranchAddressLine4"]),
                                AffilationIdBy = Convert.ToString(dr["AffilationIdBy"]),
                                BranchRegistrationNo = Convert.ToString(dr["BranchRegistrationNo"]),
                                ClassMasterName = Convert.ToString(dr["ClassMasterName"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                AddressLine2 = Convert.ToString(dr["AddressLine2"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                BranchLogo = Convert.ToString(dr["BranchLogo"]),
                                AffiliationNo = Convert.ToString(dr["AffiliationNo"]),
                                SchoolCode = Convert.ToString(dr["SchoolCode"]),
                                Gender = Convert.ToString(dr["Gender"]),
                                Date = Convert.ToString(dr["Date"])

                            });
                        }
                    }
                    // If the procedure returned only one table, Tables[1] throws
                    // IndexOutOfRangeException, and the header rows already mapped are dropped in
                    // favour of the code "0" response.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[1].Rows)
                        {
                            // The five id columns become null when DBNull, but GrossPayable, Paid
                            // and PerMonthIncome have no such guard. Fractional amounts are
                            // rounded to the nearest integer with ties to even, so 1250.5 becomes
                            // 1250 and 1251.5 becomes 1252.
                            feeCertificateSouthDetailsList.Add(new FeeCertificateSouthDetailsList
                            {
                                BranchId = dr["BranchId"] != DBNull.Value && dr["BranchId"] != null ? Convert.ToInt32(dr["BranchId"]) : (int?)null,
                                Receiptno = dr["Receiptno"] != DBNull.Value && dr["Receiptno"] != null ? Convert.ToInt32(dr["Receiptno"]) : (int?)null,
                                StudentId = dr["StudentId"] != DBNull.Value && dr["StudentId"] != null ? Convert.ToInt32(dr["StudentId"]) : (int?)null,
                                MonthId = dr["MonthId"] != DBNull.Value && dr["MonthId"] != null ? Convert.ToInt32(dr["MonthId"]) : (int?)null,
                                FeeId = dr["FeeId"] != DBNull.Value && dr["FeeId"] != null ? Convert.ToInt32(dr["FeeId"]) : (int?)null,
                                FeeName = Convert.ToString(dr["FeeName"]),
                                GrossPayable = Convert.ToInt32(dr["GrossPayable"]),
                                Paid = Convert.ToInt32(dr["Paid"]),
                                PaidInWords = Convert.ToString(dr["PaidInWords"]),
                                PerMonthIncome = Convert.ToInt32(dr["PerMonthIncome"])

                            });
                        }
                    }
                    // The response always carries a one-element list holding both row lists, even
                    // when both are empty.
                    List<FeeCertificateSouthBO> objlist = new List<FeeCertificateSouthBO>();
                    objlist.Add(new FeeCertificateSouthBO
                    {
                        feeCertificateSouthList = feeCertificateSouthList,
                        feeDetailsSouthList = feeCertificateSouthDetailsList

                    });
                    // The same list instances are stored here and in the response, so a change
                    // made through one reference is seen through the other.
                    objFeeCertificateSouthList = feeCertificateSouthList;
                    objFeeCertificateSouthDetailsList = feeCertificateSouthDetailsList;
                    objresponseFeeCertificateSouthBO.responseCode = rescode;
                    // Counts rows across both tables; for example, one header row and four fee
                    // rows give RecordCount 5.
                    objresponseFeeCertificateSouthBO.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count;
                    objresponseFeeCertificateSouthBO.responseObject = objlist;
                    objresponseFeeCertificateSouthBO.responseMessage = resmssg;


                }
            }
            catch (Exception ex)
            {
                // responseObject is not assigned on this path, so it keeps whatever the
                // ResponseFeeCertificateSouthBO constructor gave it.
                objresponseFeeCertificateSouthBO.responseCode = "0";
                objresponseFeeCertificateSouthBO.RecordCount = 0;
                objresponseFeeCertificateSouthBO.responseMessage = ex.Message;
            }

            return objresponseFeeCertificateSouthBO;
        }
    }
}
