/*
 * Runs the Fee.FeeCertificateZENRATIA stored procedure for a branch, student and month range, and
 * returns its rows inside a ResponseFeeCertificateGDGBO. GetFeeCertificateZENRATIA reads the
 * connection string from ASP.NET application state, builds the parameter set and executes the
 * procedure. It then maps result table 0 to FeeCertificateZENRATIAList header rows and table 1 to
 * FeeCertificateZENRATIADetailsList fee rows. Both lists go into a single FeeCertificateGDGBO in
 * the response, together with the procedure's output code and message. The mapped lists live only
 * in locals and the response, not in the instance properties. Exceptions become a code "0"
 * response carrying the message.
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
    /// Serves fee certificates by running the Fee.FeeCertificateZENRATIA procedure and mapping its
    /// two result sets into one response.
    /// </summary>
    public class FeeCertificateZENRATIA
    {
        /// <summary>
        /// Holds the one instance handed out by _getInstance; it stays null until the getter first
        /// runs.
        /// </summary>
        private static FeeCertificateZENRATIA objectFeeCertificateZENRATIA;
        /// <summary>
        /// Builds the instance on first access; every later read returns that same object.
        /// </summary>
        public static FeeCertificateZENRATIA _getInstance
        {
            get
            {
                if (objectFeeCertificateZENRATIA == null)
                {
                    objectFeeCertificateZENRATIA = new FeeCertificateZENRATIA();
                }
                return objectFeeCertificateZENRATIA;
            }
        }

        /// <summary>
        /// Not assigned by GetFeeCertificateZENRATIA, whose local list of the same name receives
        /// the mapped detail rows instead.
        /// </summary>
        public List<FeeCertificateZENRATIADetailsList> objFeeCertificateZENRATIADetailsList { get; set; }
        /// <summary>
        /// Likewise left untouched by GetFeeCertificateZENRATIA; the header rows go to the local
        /// declared inside it.
        /// </summary>
        public List<FeeCertificateZENRATIAList> objFeeCertificateZENRATIAList { get; set; }
        /// <summary>
        /// Reads its five inputs from objFeeCertificateGDGBO and returns a new response object on
        /// each call.
        /// </summary>
        public ResponseFeeCertificateGDGBO GetFeeCertificateZENRATIA(FeeCertificateGDGBO objFeeCertificateGDGBO)
        {
            // Declared outside the try so the success path and the catch both write into the same
            // response.
            ResponseFeeCertificateGDGBO objresponseFeeCertificateGDGBO = new ResponseFeeCertificateGDGBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable HT = new Hashtable();
                // With no current HTTP context or no "Setting" entry in application state, this
                // line throws a NullReferenceException that ends in the catch block.
                string conn = (string)((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"];
                DataTable dt = new DataTable();
                CommandExecutor RC = new CommandExecutor(conn, true);
                // The code below reads result sets by position, so table 0 must hold the header
                // rows and table 1 the fee rows, whatever these names say.
                string[] tablename = { "FeeDetails", "FeeCertificate" };
                SpParameters SP = new SpParameters(RdbmsType.SqlServer);
                // Names and DbTypes here must line up with the parameters that
                // Fee.FeeCertificateZENRATIA declares.
                SP.Add("@Action", DbType.String, objFeeCertificateGDGBO.Action, ParameterDirection.Input);
                SP.Add("@BranchId", DbType.Int32, objFeeCertificateGDGBO.BranchId, ParameterDirection.Input);
                SP.Add("@StudentId", DbType.Int32, objFeeCertificateGDGBO.StudentId, ParameterDirection.Input);
                SP.Add("@FromMonthValue", DbType.Int32, objFeeCertificateGDGBO.FromMonthValue, ParameterDirection.Input);
                SP.Add("@ToMonthValue", DbType.Int32, objFeeCertificateGDGBO.ToMonthValue, ParameterDirection.Input);
                // The two output parameters are read back only after ExecuteDataSet returns, which
                // is why rescode and resmssg come after the call.
                SP.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                SP.Add("@Rcode", DbType.Int32, 0, ParameterDirection.Output);
                RC.ExecuteDataSet(CommandType.StoredProcedure, "Fee.FeeCertificateZENRATIA", ds, tablename, SP);
                // These locals share their names with the instance properties and hide them for
                // the rest of the method.
                List<FeeCertificateZENRATIAList> objFeeCertificateZENRATIAList = new List<FeeCertificateZENRATIAList>();
                List<FeeCertificateZENRATIADetailsList> objFeeCertificateZENRATIADetailsList = new List<FeeCertificateZENRATIADetailsList>();
                // A null or DBNull @Rcode becomes an empty string through Convert.ToString.
                string rescode = Convert.ToString(SP.GetOutputParamValue("@Rcode"));
                string resmssg = Convert.ToString(SP.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    // A DBNull BranchId or StudentId makes Convert.ToInt32 throw, and the whole
                    // call then returns the error response; DBNull text columns just become empty
                    // strings.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objFeeCertificateZENRATIAList.Add(new FeeCertificateZENRATIAList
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
                    // When the procedure returns a single result set, indexing Tables[1] throws
                    // IndexOutOfRangeException, so code "0" is returned and any header rows mapped
                    // so far are lost.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[1].Rows)
                        {
                            // Id columns map DBNull to null, but the amount columns do not.
                            // Convert.ToInt32 rounds fractional amounts to the nearest integer
                            // with ties to even, so 99.5 gives 100 and 98.5 gives 98.
                            objFeeCertificateZENRATIADetailsList.Add(new FeeCertificateZENRATIADetailsList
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
                    // Exactly one FeeCertificateGDGBO goes into this list, carrying both row lists
                    // even if either is empty.
                    List<FeeCertificateGDGBO> objlist = new List<FeeCertificateGDGBO>();
                    objlist.Add(new FeeCertificateGDGBO
                    {
                        feeCertificateZENRATIAList = objFeeCertificateZENRATIAList,
                        feeDetailsZENRATIAList = objFeeCertificateZENRATIADetailsList

                    });
                    objresponseFeeCertificateGDGBO.responseCode = rescode;
                    // This is the sum of both tables' row counts, for example one header row plus
                    // three fee rows gives 4. It is not the element count of responseObject, which
                    // is 1.
                    objresponseFeeCertificateGDGBO.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count;
                    objresponseFeeCertificateGDGBO.responseObject = objlist;
                    objresponseFeeCertificateGDGBO.responseMessage = resmssg;


                }
            }
            catch (Exception ex)
            {
                // The literal "0" is written here, where a successful call would instead carry the
                // text of @Rcode.
                objresponseFeeCertificateGDGBO.responseCode = "0";
                objresponseFeeCertificateGDGBO.RecordCount = 0;
                // Only ex.Message is kept; the exception type and stack trace are not passed on.
                objresponseFeeCertificateGDGBO.responseMessage = ex.Message;
            }

            // The single return point for both the success and failure paths.
            return objresponseFeeCertificateGDGBO;
        }
    }
}
