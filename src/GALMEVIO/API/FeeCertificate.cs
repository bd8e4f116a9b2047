/*
 * Builds fee, hostel-fee, event and annexure certificate responses for a student by calling SQL
 * Server stored procedures and turning their result sets into ResponseFeeCertificateBO objects.
 * Every public method follows one path: read the connection string from the "Setting" hashtable in
 * the web application state, add input parameters plus the @Rmessage and @Rcode output parameters,
 * run the procedure through CommandExecutor.ExecuteDataSet, then map the result tables by index
 * into typed lists or JSON strings. The procedure's @Rcode and @Rmessage become responseCode and
 * responseMessage. Exceptions raised inside a call are caught and returned as responseCode "0"
 * with the exception text. Callers reach the methods through one lazily created shared instance.
 * GetAnnexureCertificateSOLROTIA and GetSaveShiftSubjectandStream replace that instance's two list
 * properties with new empty lists, while the other methods work on local lists.
 */
using BusinessLayer.GALMEVIO.BO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using dal;
using Newtonsoft.Json;

namespace BusinessLayer.GALMEVIO.API
{
    /// <summary>
    /// Every method takes a FeeCertificateBO whose fields supply the procedure inputs. Each returns
    /// a ResponseFeeCertificateBO whose responseObject, when set, is a one-element list of
    /// FeeCertificateBO holding the mapped results.
    /// </summary>
    public class FeeCertificate
    {

        #region DataMember
        /// <summary>
        /// Backing field for _getInstance. It is null until the first access, and every later
        /// access returns this same object.
        /// </summary>
        private static FeeCertificate objectFeeCertificate;
      
        #endregion


        #region Properties

        /// <summary>
        /// Lazily creates the single shared instance on first access. Each method fills lists of
        /// its own, not the list properties below.
        /// </summary>
        public static FeeCertificate _getInstance
        {
            get
            {
                // The object is created only on the first read and then returned as stored. Values
                // assigned to the list properties therefore stay visible to every later caller of
                // _getInstance.
                if (objectFeeCertificate == null)
                {
                    objectFeeCertificate = new FeeCertificate();
                }
                return objectFeeCertificate;
            }
        }
        /// <summary>
        /// Detail lines of a fee certificate. The Get methods build their own list per call.
        /// </summary>
        public List<FeeCertificateDetailsList> objFeeCertificateDetailsList
        {
            get;
            set;
        }
        /// <summary>
        /// Certificate header rows. The Get methods build their own list per call.
        /// </summary>
        public List<FeeCertificateList> objFeeCertificateList
        {
            get;
            set;
        }

        

        #endregion


        #region Method
        public ResponseFeeCertificateBO GetFeeCertificate(FeeCertificateBO objFeeCertificateBO)
        {
            ResponseFeeCertificateBO objResponseFeeCertificateBO = new ResponseFeeCertificateBO();
            try
            {
                DataSet ds = new DataSet();
                System.Collections.Hashtable objHashTable = new System.Collections.Hashtable();
                // Reads the connection string from the application-wide "Setting" hashtable. If
                // there is no current HTTP context or no such entry, the resulting
                // NullReferenceException is caught below and returned as responseCode "0".
                objHashTable = (System.Collections.Hashtable)HttpContext.Current.Application["Setting"];
                string ConnStr = (string)objHashTable["ConnectionString"];
                DataTable dt = new DataTable();
                var executor = new CommandExecutor(ConnStr, true);
                // The result sets are read below by position, not by these names. The procedure's
                // first result set must carry the header columns and its second the detail
                // columns.
                string[] tableName = new string[] { "FeeDetails", "FeeCertificate" };
                SpParameters paras = new SpParameters(RdbmsType.SqlServer);
                paras.Add("@Action",DbType.String, objFeeCertificateBO.Action,ParameterDirection.Input);
                paras.Add("@BranchId",DbType.Int32, objFeeCertificateBO.BranchId, ParameterDirection.Input);
                paras.Add("@StudentId", DbType.Int32, objFeeCertificateBO.StudentId, ParameterDirection.Input);
                paras.Add("@FromMonthValue",DbType.Int32, objFeeCertificateBO.FromMonthValue, ParameterDirection.Input);
                paras.Add("@ToMonthValue",DbType.Int32, objFeeCertificateBO.ToMonthValue, ParameterDirection.Input);

                // Output parameters are seeded with an empty string and 0. After execution their
                // values are read back and become responseMessage and responseCode.
                paras.Add("@Rmessage",DbType.String, "", ParameterDirection.Output);
                paras.Add("@Rcode",DbType.Int32, 0, ParameterDirection.Output);

                // Runs the procedure and fills ds. A database error raised here skips all mapping
                // and goes straight to the catch block.
                executor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.FeeCertificate", ds, tableName, paras);

                // These locals shadow the same-named properties, so this method leaves the shared
                // instance's list properties untouched.
                List<FeeCertificateList> objFeeCertificateList = new List<FeeCertificateList>();
                List<FeeCertificateDetailsList> objFeeCertificateDetailsList = new List<FeeCertificateDetailsList>();

                // @Rcode is an Int32 output but is carried onward as a string. Convert.ToString
                // turns a null or DBNull value into an empty string rather than throwing.
                string rootElement = Convert.ToString(paras.GetOutputParamValue("@Rcode"));
                string personElement = Convert.ToString(paras.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    // The row-count checks only skip the loops; a FeeCertificateBO with empty
                    // lists is still returned when a table has no rows. If the procedure returns
                    // fewer than two tables, ds.Tables[1] throws IndexOutOfRangeException and the
                    // call fails through the catch.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Each header row is mapped column by column. String fields use
                        // Convert.ToString, which turns DBNull into an empty string. BranchId,
                        // StudentId and LetterNo use Convert.ToInt32, which throws on DBNull and
                        // fails the whole call. A column missing from the result set also throws.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objFeeCertificateList.Add(
                                new FeeCertificateList()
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
                                    Date = Convert.ToString(dr["Date"]),
                                    CityName = Convert.ToString(dr["CityName"]),
                                    Session = Convert.ToString(dr["Session"]),
                                    LetterNo = Convert.ToInt32(dr["LetterNo"])
                                });
                        }
                    }
                    // Detail rows are mapped separately from the headers; no link between a detail
                    // line and a header row is made here.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[1].Rows)
                        {
                            // BranchId, Receiptno, StudentId, MonthId and FeeId become null when
                            // the column is DBNull. GrossPayable and Paid have no such check and
                            // must be non-null. If those columns hold decimals, Convert.ToInt32
                            // rounds to the nearest whole number with ties to even, so 1250.5
                            // becomes 1250 and 1251.5 becomes 1252.
                            objFeeCertificateDetailsList.Add(
                                new FeeCertificateDetailsList()
                                {
                                    
                                    BranchId = dr["BranchId"] != DBNull.Value && dr["BranchId"] != null ? Convert.ToInt32(dr["BranchId"]) : (int?)null
                                    ,                                    
                                    Receiptno = dr["Receiptno"] != DBNull.Value && dr["Receiptno"] != null ? Convert.ToInt32(dr["Receiptno"]) : (int?)null
                                    ,                                    
                                    StudentId = dr["StudentId"] != DBNull.Value && dr["StudentId"] != null ? Convert.ToInt32(dr["StudentId"]) : (int?)null
                                    ,
                                   MonthId = dr["MonthId"] != DBNull.Value && dr["MonthId"] != null ? Convert.ToInt32(dr["MonthId"]) : (int?)null
                                    ,                                  FeeId = dr["FeeId"] != DBNull.Value && dr["FeeId"] != null ? Convert.ToInt32(dr["FeeId"]) : (int?)null
                                    ,                                  FeeName = Convert.ToString(dr["FeeName"]),
                                    GrossPayable = Convert.ToInt32(dr["GrossPayable"]),
                                    Paid = Convert.ToInt32(dr["Paid"])
                                });
                        }
                    }
                    // On success the response wraps both lists in a list holding exactly one
                    // FeeCertificateBO, and either list may be empty.
                    List<FeeCertificateBO> ObjFeeCertificateBOList = new List<FeeCertificateBO>();
                    ObjFeeCertificateBOList.Add(
                               new FeeCertificateBO()
                               {
                                   feeCertificateList = objFeeCertificateList,
                                   feeDetailsList = objFeeCertificateDetailsList
                               });
                    // responseCode is the procedure's own @Rcode text. If the procedure sets it to
                    // 0, the response matches a caught failure except for the message and the
                    // filled responseObject.
                    objResponseFeeCertificateBO.responseCode = rootElement;
                    // Header and detail rows are counted together, for example 1 + 12 = 13. The
                    // value is not a count of certificates.
                    objResponseFeeCertificateBO.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count;
                    objResponseFeeCertificateBO.responseObject = ObjFeeCertificateBOList;
                    objResponseFeeCertificateBO.responseMessage = personElement;
                }
            }
            catch (Exception ex)
            {
                // On failure responseObject is left unset and the caller gets responseCode "0"
                // with the exception message. Any rows mapped before the exception are discarded.
                objResponseFeeCertificateBO.responseCode = "0";
                objResponseFeeCertificateBO.RecordCount = 0;
                objResponseFeeCertificateBO.responseMessage = ex.Message;
            }
            return objResponseFeeCertificateBO;
        }

        /// <summary>
        /// Same flow and detail mapping as GetFeeCertificate, but against
        /// Fee.FeeCertificate_Payable. Header rows do not read LetterNo, so that column need not
        /// exist in the first result set.
        /// </summary>
        public ResponseFeeCertificateBO GetFeeCertificatePayable(FeeCertificateBO objFeeCertificateBO)
        {
            ResponseFeeCertificateBO objResponseFeeCertificateBO = new ResponseFeeCertificateBO();
            try
            {
                DataSet ds = new DataSet();
                System.Collections.Hashtable objHashTable = new System.Collections.Hashtable();
                objHashTable = (System.Collections.Hashtable)HttpContext.Current.Application["Setting"];
                string ConnStr = (string)objHashTable["ConnectionString"];
                DataTable dt = new DataTable();
                var executor = new CommandExecutor(ConnStr, true);
                string[] tableName = new string[] { "FeeDetails", "FeeCertificate" };
                SpParameters paras = new SpParameters(RdbmsType.SqlServer);


                paras.Add("@Action", DbType.String, objFeeCertificateBO.Action, ParameterDirection.Input);
                paras.Add("@BranchId", DbType.Int32, objFeeCertificateBO.BranchId, ParameterDirection.Input);
                paras.Add("@StudentId", DbType.Int32, objFeeCertificateBO.StudentId, ParameterDirection.Input);
                paras.Add("@FromMonthValue", DbType.Int32, objFeeCertificateBO.FromMonthValue, ParameterDirection.Input);
                paras.Add("@ToMonthValue", DbType.Int32, objFeeCertificateBO.ToMonthValue, ParameterDirection.Input);

                paras.Add("@Rmessage",DbType.String, "", ParameterDirection.Output);
                paras.Add("@Rcode", DbType.Int32, 0, ParameterDirection.Output);

                // The result tables must come back in the same order as for GetFeeCertificate:
                // headers first, detail lines second.
                executor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.FeeCertificate_Payable", ds, tableName, paras);

                List<FeeCertificateList> objFeeCertificateList = new List<FeeCertificateList>();
                List<FeeCertificateDetailsList> objFeeCertificateDetailsList = new List<FeeCertificateDetailsList>();

                string rootElement = Convert.ToString(paras.GetOutputParamValue("@Rcode"));
                string personElement = Convert.ToString(paras.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // This header mapping differs from GetFeeCertificate only by the
                            // absent LetterNo. BranchId and StudentId still throw on DBNull.
                            objFeeCertificateList.Add(
                                new FeeCertificateList()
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
                                    Date = Convert.ToString(dr["Date"]),
                                    CityName = Convert.ToString(dr["CityName"]),
                                    Session = Convert.ToString(dr["Session"])
                                });
                        }
                    }
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[1].Rows)
                        {
                            // GrossPayable and Paid are converted without a DBNull check here as
                            // well, so a detail row with either one empty fails the call.
                            objFeeCertificateDetailsList.Add(
                                new FeeCertificateDetailsList()
                                {

                                    BranchId = dr["BranchId"] != DBNull.Value && dr["BranchId"] != null ? Convert.ToInt32(dr["BranchId"]) : (int?)null
                                    ,
                                    Receiptno = dr["Receiptno"] != DBNull.Value && dr["Receiptno"] != null ? Convert.ToInt32(dr["Receiptno"]) : (int?)null
                                    ,
                                    StudentId = dr["StudentId"] != DBNull.Value && dr["StudentId"] != null ? Convert.ToInt32(dr["StudentId"]) : (int?)null
                                    ,
                                    MonthId = dr["MonthId"] != DBNull.Value && dr["MonthId"] != null ? Convert.ToInt32(dr["MonthId"]) : (int?)null
                                    ,
                                    FeeId = dr["FeeId"] != DBNull.Value && dr["FeeId"] != null ? Convert.ToInt32(dr["FeeId"]) : (int?)null
                                    ,
                                    FeeName = Convert.ToString(dr["FeeName"]),
                                    GrossPayable = Convert.ToInt32(dr["GrossPayable"]),
                                    Paid = Convert.ToInt32(dr["Paid"]  )
                              }  );
                        }
                    }
                    List<FeeCertificateBO> ObjFeeCertificateBOList = new List<FeeCertificateBO>();
                    ObjFeeCertificateBOList.Add(
                               new FeeCertificateBO()
                               {
                                   feeCertificateList = objFeeCertificateList,
                                   feeDetailsList = objFeeCertificateDetailsList
                               });
                    objResponseFeeCertificateBO.responseCode = rootElement;
                    // Both tables are summed, so an empty header table with three detail rows
                    // still reports 3.
                    objResponseFeeCertificateBO.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count;
                    objResponseFeeCertificateBO.responseObject = ObjFeeCertificateBOList;
                    objResponseFeeCertificateBO.responseMessage = personElement;
                }
            }
            catch (Exception ex)
            {
                objResponseFeeCertificateBO.responseCode = "0";
                objResponseFeeCertificateBO.RecordCount = 0;
                objResponseFeeCertificateBO.responseMessage = ex.Message;
            }
            return objResponseFeeCertificateBO;
        }
        
        
                public ResponseFeeCertificateBO GetHostelFeeCertificate(FeeCertificateBO objFeeCertificateBO)
        {
            ResponseFeeCertificateBO objResponseFeeCertificateBO = new ResponseFeeCertificateBO();
            try
            {
                DataSet ds = new DataSet();
                System.Collections.Hashtable objHashTable = new System.Collections.Hashtable();
                objHashTable = (System.Collections.Hashtable)HttpContext.Current.Application["Setting"];
                string ConnStr = (string)objHashTable["ConnectionString"];
                DataTable dt = new DataTable();
                var executor = new CommandExecutor(ConnStr, true);
                string[] tableName = new string[] { "FeeDetails", "FeeCertificate" };
                SpParameters paras = new SpParameters(RdbmsType.SqlServer);
                // Only branch, student and the month range are sent as inputs, together with the
                // two outputs.
                paras.Add("@BranchId",DbType.Int32, objFeeCertificateBO.BranchId, ParameterDirection.Input);
                paras.Add("@StudentId", DbType.Int32, objFeeCertificateBO.StudentId, ParameterDirection.Input);
                paras.Add("@FromMonthValue",DbType.Int32, objFeeCertificateBO.FromMonthValue, ParameterDirection.Input);
                paras.Add("@ToMonthValue",DbType.Int32, objFeeCertificateBO.ToMonthValue, ParameterDirection.Input);

                paras.Add("@Rmessage",DbType.String, "", ParameterDirection.Output);
                paras.Add("@Rcode",DbType.Int32, 0, ParameterDirection.Output);

                executor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.HostelFeeCertificate", ds, tableName, paras);

                List<FeeCertificateList> objFeeCertificateList = new List<FeeCertificateList>();
                List<FeeCertificateDetailsList> objFeeCertificateDetailsList = new List<FeeCertificateDetailsList>();

                string rootElement = Convert.ToString(paras.GetOutputParamValue("@Rcode"));
                string personElement = Convert.ToString(paras.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // HostelNo is read as a string, so a DBNull hostel number becomes an
                            // empty string rather than failing the row.
                            objFeeCertificateList.Add(
                                new FeeCertificateList()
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
                                    HostelNo = Convert.ToString(dr["HostelNo"]),
                                    EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                    MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                    AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                    AddressLine2 = Convert.ToString(dr["AddressLine2"]),
                                    StudentId = Convert.ToInt32(dr["StudentId"]),
                                    BranchLogo = Convert.ToString(dr["BranchLogo"]),
                                    AffiliationNo = Convert.ToString(dr["AffiliationNo"]),
                                    SchoolCode = Convert.ToString(dr["SchoolCode"]),
                                    Gender = Convert.ToString(dr["Gender"]),
                                    Date = Convert.ToString(dr["Date"]),
                                    CityName = Convert.ToString(dr["CityName"]),
                                    Session = Convert.ToString(dr["Session"])
                                });
                        }
                    }
                    // Hostel detail lines use the same nullable key columns and non-null
                    // GrossPayable and Paid as the other certificates.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[1].Rows)
                        {
                            objFeeCertificateDetailsList.Add(
                                new FeeCertificateDetailsList()
                                {

                                    BranchId = dr["BranchId"] != DBNull.Value && dr["BranchId"] != null ? Convert.ToInt32(dr["BranchId"]) : (int?)null
                                    ,
                                    Receiptno = dr["Receiptno"] != DBNull.Value && dr["Receiptno"] != null ? Convert.ToInt32(dr["Receiptno"]) : (int?)null
                                    ,
                                    StudentId = dr["StudentId"] != DBNull.Value && dr["StudentId"] != null ? Convert.ToInt32(dr["StudentId"]) : (int?)null
                                    ,
                                    MonthId = dr["MonthId"] != DBNull.Value && dr["MonthId"] != null ? Convert.ToInt32(dr["MonthId"]) : (int?)null
                                    ,
                                    FeeId = dr["FeeId"] != DBNull.Value && dr["FeeId"] != null ? Convert.ToInt32(dr["FeeId"]) : (int?)null
                                    ,
                                    FeeName = Convert.ToString(dr["FeeName"]),
                                    GrossPayable = Convert.ToInt32(dr["GrossPayable"]),
                                    Paid = Convert.ToInt32(dr["Paid"])
                                });
                        }
                    }
                    List<FeeCertificateBO> ObjFeeCertificateBOList = new List<FeeCertificateBO>();
                    ObjFeeCertificateBOList.Add(
                               new FeeCertificateBO()
                               {
                                   feeCertificateList = objFeeCertificateList,
                                   feeDetailsList = objFeeCertificateDetailsList
                               });
                    objResponseFeeCertificateBO.responseCode = rootElement;
                    // RecordCount sums header and detail rows, as GetFeeCertificate does.
                    objResponseFeeCertificateBO.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count;
                    objResponseFeeCertificateBO.responseObject = ObjFeeCertificateBOList;
                    objResponseFeeCertificateBO.responseMessage = personElement;
                }
            }
            catch (Exception ex)
            {
                objResponseFeeCertificateBO.responseCode = "0";
                objResponseFeeCertificateBO.RecordCount = 0;
                objResponseFeeCertificateBO.responseMessage = ex.Message;
            }
            return objResponseFeeCertificateBO;
        }



        /// <summary>
        /// Event certificate rows. GetGameEventCertificate and GameEventsCertificateNew build their
        /// own list per call.
        /// </summary>
        public List<GameEventList> objGameEventList
        {
            get;
            set;
        }


        /// <summary>
        /// Runs GameEventsCertificate for one admission number and maps its single result table to
        /// GameEventList rows. RecordCount is that table's row count.
        /// </summary>
        public ResponseFeeCertificateBO GetGameEventCertificate(FeeCertificateBO objFeeCertificateBO)
        {
            ResponseFeeCertificateBO objResponseFeeCertificateBO = new ResponseFeeCertificateBO();
            try
            {
                DataSet ds = new DataSet();
                System.Collections.Hashtable objHashTable = new System.Collections.Hashtable();
                objHashTable = (System.Collections.Hashtable)HttpContext.Current.Application["Setting"];
                string ConnStr = (string)objHashTable["ConnectionString"];
                DataTable dt = new DataTable();
                var executor = new CommandExecutor(ConnStr, true);
                string[] tableName = new string[] { "GameEventList" };
                SpParameters paras = new SpParameters(RdbmsType.SqlServer);

                paras.Add("@BranchId", DbType.Int32, objFeeCertificateBO.BranchId, ParameterDirection.Input);
                // @Admno is sent as a single string, so one admission number is passed per call;
                // GameEventsCertificateNew takes a list instead.
                paras.Add("@Admno", DbType.String, objFeeCertificateBO.Admno, ParameterDirection.Input);

                paras.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                paras.Add("@Rcode", DbType.Int32, 0, ParameterDirection.Output);

                // The procedure name has no schema prefix, so SQL Server resolves it through the
                // connecting user's default schema and then dbo.
                executor.ExecuteDataSet(CommandType.StoredProcedure, "GameEventsCertificate", ds, tableName, paras);

                // This local shadows the objGameEventList property, which this method leaves
                // untouched.
                List<GameEventList> objGameEventList = new List<GameEventList>();

                string rootElement = Convert.ToString(paras.GetOutputParamValue("@Rcode"));
                string personElement = Convert.ToString(paras.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    // Only Tables[0] is read, so a single result set is enough. An empty table
                    // still yields a FeeCertificateBO whose GameEventList is empty.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // LetterNo and FeeGroupId use Convert.ToInt32 and fail the call on a
                            // NULL.
                            objGameEventList.Add(
                                new GameEventList()
                                {
                                    StudentName = Convert.ToString(dr["StudentName"]),
                                    FatherName = Convert.ToString(dr["FatherName"]),
                                    MotherName = Convert.ToString(dr["MotherName"]),
                                    AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                    AdmissionDate = Convert.ToString(dr["AdmissionDate"]),
                                    Year = Convert.ToString(dr["Year"]),
                                    Month = Convert.ToString(dr["Month"]),
                                    Days = Convert.ToString(dr["Days"]),
                                    DOB = Convert.ToString(dr["DOB"]),
                                    AadharNumber = Convert.ToString(dr["AadharNumber"]),
                                    SRNNo = Convert.ToString(dr["SRNNo"]),
                                    CurrentClassId = Convert.ToString(dr["CurrentClassId"]),
                                    AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                    MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                    BranchId = Convert.ToInt32(dr["BranchId"]),
                                    BranchName = Convert.ToString(dr["BranchName"]),
                                    BranchAddress =Convert.ToString(dr["BranchAddress"]),
                                    BranchMobile = Convert.ToString(dr["BranchMobile"]),
                                    DisplayBranchName = Convert.ToString(dr["DisplayBranchName"]),
                                    ClassName = Convert.ToString(dr["ClassName"]),
                                    SectionName = Convert.ToString(dr["SectionName"]),
                                    BranchPhoneNo = Convert.ToString(dr["BranchPhoneNo"]),
                                    date = Convert.ToString(dr["date"]),
                                    StudentImage = Convert.ToString(dr["StudentImage"]),
                                    BranchLogo = Convert.ToString(dr["BranchLogo"]),
                                    FatherJob = Convert.ToString(dr["FatherJob"]),
                                    FatherMaxQualification = Convert.ToString(dr["FatherMaxQualification"]),
                                    MotherJob = Convert.ToString(dr["MotherJob"]),
                                    MotherMaxQualification = Convert.ToString(dr["MotherMaxQualification"]),
                                    Gender = Convert.ToString(dr["Gender"]),
                                    FatherAadharNo = Convert.ToString(dr["FatherAadharNo"]),
                                    MotherAadharNo = Convert.ToString(dr["MotherAadharNo"]),
                                    BloodGroup = Convert.ToString(dr["BloodGroup"]),
                                    CategoryName = Convert.ToString(dr["CategoryName"]),
                                    PermanentEducationNum = Convert.ToString(dr["PermanentEducationNum"]),
									LetterNo = Convert.ToInt32(dr["LetterNo"]),
                                    FeeGroupId = Convert.ToInt32(dr["FeeGroupId"])
                                }) ;
                        }
                    }
                    // Only GameEventList is assigned on the wrapper; feeCertificateList and
                    // feeDetailsList are not set here.
                    List<FeeCertificateBO> ObjFeeCertificateBOList = new List<FeeCertificateBO>();
                    ObjFeeCertificateBOList.Add(
                               new FeeCertificateBO()
                               {
                                   GameEventList = objGameEventList
                               });
                    objResponseFeeCertificateBO.responseCode = rootElement;
                    objResponseFeeCertificateBO.RecordCount = ds.Tables[0].Rows.Count ;
                    objResponseFeeCertificateBO.responseObject = ObjFeeCertificateBOList;
                    objResponseFeeCertificateBO.responseMessage = personElement;
                }
            }
            catch (Exception ex)
            {
                objResponseFeeCertificateBO.responseCode = "0";
                objResponseFeeCertificateBO.RecordCount = 0;
                objResponseFeeCertificateBO.responseMessage = ex.Message;
            }
            return objResponseFeeCertificateBO;
        }

        /// <summary>
        /// Calls Fee.FeeCertificateBradavex. This matches GetFeeCertificate, except that headers do
        /// not read LetterNo and each detail line also needs a PerMonthIncome column.
        /// </summary>
        public ResponseFeeCertificateBO GetFeeCertificateBradavex(FeeCertificateBO objFeeCertificateBO)
        {
            ResponseFeeCertificateBO objResponseFeeCertificateBO = new ResponseFeeCertificateBO();
            try
            {
                DataSet ds = new DataSet();
                System.Collections.Hashtable objHashTable = new System.Collections.Hashtable();
                objHashTable = (System.Collections.Hashtable)HttpContext.Current.Application["Setting"];
                string ConnStr = (string)objHashTable["ConnectionString"];
                DataTable dt = new DataTable();
                var executor = new CommandExecutor(ConnStr, true);
                string[] tableName = new string[] { "FeeDetails", "FeeCertificate" };
                SpParameters paras = new SpParameters(RdbmsType.SqlServer);
                paras.Add("@Action", DbType.String, objFeeCertificateBO.Action, ParameterDirection.Input);
                paras.Add("@BranchId", DbType.Int32, objFeeCertificateBO.BranchId, ParameterDirection.Input);
                paras.Add("@StudentId", DbType.Int32, objFeeCertificateBO.StudentId, ParameterDirection.Input);
                paras.Add("@FromMonthValue", DbType.Int32, objFeeCertificateBO.FromMonthValue, ParameterDirection.Input);
                paras.Add("@ToMonthValue", DbType.Int32, objFeeCertificateBO.ToMonthValue, ParameterDirection.Input);

                paras.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                paras.Add("@Rcode", DbType.Int32, 0, ParameterDirection.Output);

                // The two result tables are read by index exactly as in GetFeeCertificate.
                executor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.FeeCertificateBradavex", ds, tableName, paras);

                List<FeeCertificateList> objFeeCertificateList = new List<FeeCertificateList>();
                List<FeeCertificateDetailsList> objFeeCertificateDetailsList = new List<FeeCertificateDetailsList>();

                string rootElement = Convert.ToString(paras.GetOutputParamValue("@Rcode"));
                string personElement = Convert.ToString(paras.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // The header columns read here match GetFeeCertificatePayable: no
                            // LetterNo and no HostelNo.
                            objFeeCertificateList.Add(
                                new FeeCertificateList()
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
                                    Date = Convert.ToString(dr["Date"]),
                                    CityName = Convert.ToString(dr["CityName"]),
                                    Session = Convert.ToString(dr["Session"]),
                                });
                        }
                    }
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[1].Rows)
                        {
                            // PerMonthIncome goes through Convert.ToInt32 without a DBNull check.
                            // Every detail row from this procedure needs a value there, or the
                            // whole call returns responseCode "0".
                            objFeeCertificateDetailsList.Add(
                                new FeeCertificateDetailsList()
                                {

                                    BranchId = dr["BranchId"] != DBNull.Value && dr["BranchId"] != null ? Convert.ToInt32(dr["BranchId"]) : (int?)null
                                    ,
                                    Receiptno = dr["Receiptno"] != DBNull.Value && dr["Receiptno"] != null ? Convert.ToInt32(dr["Receiptno"]) : (int?)null
                                    ,
                                    StudentId = dr["StudentId"] != DBNull.Value && dr["StudentId"] != null ? Convert.ToInt32(dr["StudentId"]) : (int?)null
                                    ,
                                    MonthId = dr["MonthId"] != DBNull.Value && dr["MonthId"] != null ? Convert.ToInt32(dr["MonthId"]) : (int?)null
                                    ,
                                    FeeId = dr["FeeId"] != DBNull.Value && dr["FeeId"] != null ? Convert.ToInt32(dr["FeeId"]) : (int?)null
                                    ,
                                    FeeName = Convert.ToString(dr["FeeName"]),
                                    GrossPayable = Convert.ToInt32(dr["GrossPayable"]),
                                    Paid = Convert.ToInt32(dr["Paid"])
                                    ,
                                    PerMonthIncome = Convert.ToInt32(dr["PerMonthIncome"]),
                                });
                        }
                    }
                    List<FeeCertificateBO> ObjFeeCertificateBOList = new List<FeeCertificateBO>();
                    ObjFeeCertificateBOList.Add(
                               new FeeCertificateBO()
                               {
                                   feeCertificateList = objFeeCertificateList,
                                   feeDetailsList = objFeeCertificateDetailsList
                               });
                    objResponseFeeCertificateBO.responseCode = rootElement;
                    objResponseFeeCertificateBO.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count;
                    objResponseFeeCertificateBO.responseObject = ObjFeeCertificateBOList;
                    objResponseFeeCertificateBO.responseMessage = personElement;
                }
            }
            catch (Exception ex)
            {
                objResponseFeeCertificateBO.responseCode = "0";
                objResponseFeeCertificateBO.RecordCount = 0;
                objResponseFeeCertificateBO.responseMessage = ex.Message;
            }
            return objResponseFeeCertificateBO;
        }



        #region GameEventsCertificateNew
        /// <summary>
        /// Runs [examptc].[GameEventsCertificateNew] for several admission numbers at once by
        /// sending them as one table-valued parameter. It maps the single result table to
        /// GameEventList rows, reading a smaller column set than GetGameEventCertificate.
        /// </summary>
        public ResponseFeeCertificateBO GameEventsCertificateNew(FeeCertificateBO objFeeCertificateBO)
        {
            ResponseFeeCertificateBO objResponseFeeCertificateBO = new ResponseFeeCertificateBO();
            try
            {
                DataSet ds = new DataSet();
                System.Collections.Hashtable objHashTable = new System.Collections.Hashtable();
                objHashTable = (System.Collections.Hashtable)HttpContext.Current.Application["Setting"];
                string ConnStr = (string)objHashTable["ConnectionString"];

                // Builds a one-column table named Admno with one row per entry in admissionNoList,
                // in list order; for example, three entries give three rows. A null
                // admissionNoList throws in the loop and is caught. An empty list passes a table
                // with no rows.
                DataTable dtAdmno = new DataTable();
                dtAdmno.Columns.Add("Admno");
                foreach (AdmissionNoList newOrder in objFeeCertificateBO.admissionNoList)
                {
                    dtAdmno.Rows.Add(new object[] { newOrder.Admno });
                }

                var executor = new CommandExecutor(ConnStr, true);
                string[] tableName = new string[] { "GameEventList" };
                SpParameters paras = new SpParameters(RdbmsType.SqlServer);

                paras.Add("@BranchId", DbType.Int32, objFeeCertificateBO.BranchId, ParameterDirection.Input);
                // AddSQL passes the DataTable as SqlDbType.Structured. Its column count and order
                // must match the user-defined table type that the procedure declares for @Admno.
                paras.AddSQL("@Admno", System.Data.SqlDbType.Structured, dtAdmno, ParameterDirection.Input);

                paras.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                paras.Add("@Rcode", DbType.Int32, 0, ParameterDirection.Output);

                executor.ExecuteDataSet(CommandType.StoredProcedure, "[examptc].[GameEventsCertificateNew]", ds, tableName, paras);

                List<GameEventList> objGameEventList = new List<GameEventList>();

                string rootElement = Convert.ToString(paras.GetOutputParamValue("@Rcode"));
                string personElement = Convert.ToString(paras.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // This mapping reads ClassDate, which GetGameEventCertificate does
                            // not. It skips several columns that method reads, including LetterNo
                            // and FeeGroupId. BranchId is the only integer field here and throws
                            // on DBNull.
                            objGameEventList.Add(
                                new GameEventList()
                                {
                                    StudentName = Convert.ToString(dr["StudentName"]),
                                    FatherName = Convert.ToString(dr["FatherName"]),
                                    MotherName = Convert.ToString(dr["MotherName"]),
                                    AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                    AdmissionDate = Convert.ToString(dr["AdmissionDate"]),
                                    Year = Convert.ToString(dr["Year"]),
                                    Month = Convert.ToString(dr["Month"]),
                                    Days = Convert.ToString(dr["Days"]),
                                    DOB = Convert.ToString(dr["DOB"]),
                                    AadharNumber = Convert.ToString(dr["AadharNumber"]),
                                    SRNNo = Convert.ToString(dr["SRNNo"]),
                                    CurrentClassId = Convert.ToString(dr["CurrentClassId"]),
                                    AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                    MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                    BranchId = Convert.ToInt32(dr["BranchId"]),
                                    BranchName = Convert.ToString(dr["BranchName"]),
                                    DisplayBranchName = Convert.ToString(dr["DisplayBranchName"]),
                                    ClassName = Convert.ToString(dr["ClassName"]),
                                    SectionName = Convert.ToString(dr["SectionName"]),
                                    BranchPhoneNo = Convert.ToString(dr["BranchPhoneNo"]),
                                    date = Convert.ToString(dr["date"]),
                                    StudentImage = Convert.ToString(dr["StudentImage"]),
                                    BranchLogo = Convert.ToString(dr["BranchLogo"]),
                                    MotherJob = Convert.ToString(dr["MotherJob"]),
                                    FatherJob = Convert.ToString(dr["FatherJob"]),
                                    ClassDate = Convert.ToString(dr["ClassDate"]),
                                    CategoryName = Convert.ToString(dr["CategoryName"]),
                                });
                        }
                    }
                    List<FeeCertificateBO> ObjFeeCertificateBOList = new List<FeeCertificateBO>();
                    ObjFeeCertificateBOList.Add(
                               new FeeCertificateBO()
                               {
                                   GameEventList = objGameEventList
                               });
                    objResponseFeeCertificateBO.responseCode = rootElement;
                    // RecordCount counts the rows returned, not the admission numbers sent.
                    objResponseFeeCertificateBO.RecordCount = ds.Tables[0].Rows.Count;
                    objResponseFeeCertificateBO.responseObject = ObjFeeCertificateBOList;
                    objResponseFeeCertificateBO.responseMessage = personElement;
                }
            }
            catch (Exception ex)
            {
                objResponseFeeCertificateBO.responseCode = "0";
                objResponseFeeCertificateBO.RecordCount = 0;
                objResponseFeeCertificateBO.responseMessage = ex.Message;
            }
            return objResponseFeeCertificateBO;
        }
        #endregion



        #region Fee Certificate New CYTERIA 2024

        public ResponseFeeCertificateBO GetFeeCertificateCYTERIA2024(FeeCertificateBO objFeeCertificateBO)
        {
            ResponseFeeCertificateBO objResponseFeeCertificateBO = new ResponseFeeCertificateBO();
            try
            {
                DataSet ds = new DataSet();
                System.Collections.Hashtable objHashTable = new System.Collections.Hashtable();
                objHashTable = (System.Collections.Hashtable)HttpContext.Current.Application["Setting"];
                string ConnStr = (string)objHashTable["ConnectionString"];
                DataTable dt = new DataTable();
                var executor = new CommandExecutor(ConnStr, true);
                string[] tableName = new string[] { "FeeDetails", "FeeCertificate" };
                SpParameters paras = new SpParameters(RdbmsType.SqlServer);
                paras.Add("@BranchId", DbType.Int32, objFeeCertificateBO.BranchId, ParameterDirection.Input);
                paras.Add("@StudentId", DbType.Int32, objFeeCertificateBO.StudentId, ParameterDirection.Input);
                paras.Add("@FromMonthValue", DbType.Int32, objFeeCertificateBO.FromMonthValue, ParameterDirection.Input);
                paras.Add("@ToMonthValue", DbType.Int32, objFeeCertificateBO.ToMonthValue, ParameterDirection.Input);

                paras.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                paras.Add("@Rcode", DbType.Int32, 0, ParameterDirection.Output);

                executor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.FeeCertificateCyteria2024", ds, tableName, paras);

                List<FeeCertificateList> objFeeCertificateList = new List<FeeCertificateList>();
                List<FeeCertificateDetailsList> objFeeCertificateDetailsList = new List<FeeCertificateDetailsList>();

                string rootElement = Convert.ToString(paras.GetOutputParamValue("@Rcode"));
                string personElement = Convert.ToString(paras.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // HostelNo is read here too, so the first result set of this procedure
                            // must include that column or the call fails.
                            objFeeCertificateList.Add(
                                new FeeCertificateList()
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
                                    HostelNo = Convert.ToString(dr["HostelNo"]),
                                    EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                    MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                    AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                    AddressLine2 = Convert.ToString(dr["AddressLine2"]),
                                    StudentId = Convert.ToInt32(dr["StudentId"]),
                                    BranchLogo = Convert.ToString(dr["BranchLogo"]),
                                    AffiliationNo = Convert.ToString(dr["AffiliationNo"]),
                                    SchoolCode = Convert.ToString(dr["SchoolCode"]),
                                    Gender = Convert.ToString(dr["Gender"]),
                                    Date = Convert.ToString(dr["Date"]),
                                    CityName = Convert.ToString(dr["CityName"]),
                                    Session = Convert.ToString(dr["Session"])
                                });
                        }
                    }
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[1].Rows)
                        {
                            objFeeCertificateDetailsList.Add(
                                new FeeCertificateDetailsList()
                                {

                                    BranchId = dr["BranchId"] != DBNull.Value && dr["BranchId"] != null ? Convert.ToInt32(dr["BranchId"]) : (int?)null
                                    ,
                                    Receiptno = dr["Receiptno"] != DBNull.Value && dr["Receiptno"] != null ? Convert.ToInt32(dr["Receiptno"]) : (int?)null
                                    ,
                                    StudentId = dr["StudentId"] != DBNull.Value && dr["StudentId"] != null ? Convert.ToInt32(dr["StudentId"]) : (int?)null
                                    ,
                                    MonthId = dr["MonthId"] != DBNull.Value && dr["MonthId"] != null ? Convert.ToInt32(dr["MonthId"]) : (int?)null
                                    ,
                                    FeeId = dr["FeeId"] != DBNull.Value && dr["FeeId"] != null ? Convert.ToInt32(dr["FeeId"]) : (int?)null
                                    ,
                                    FeeName = Convert.ToString(dr["FeeName"]),
                                    GrossPayable = Convert.ToInt32(dr["GrossPayable"]),
                                    Paid = Convert.ToInt32(dr["Paid"])
                                });
                        }
                    }
                    List<FeeCertificateBO> ObjFeeCertificateBOList = new List<FeeCertificateBO>();
                    ObjFeeCertificateBOList.Add(
                               new FeeCertificateBO()
                               {
                                   feeCertificateList = objFeeCertificateList,
                                   feeDetailsList = objFeeCertificateDetailsList
                               });
                    objResponseFeeCertificateBO.responseCode = rootElement;
                    // As with the other fee certificates, both tables' rows are summed into
                    // RecordCount.
                    objResponseFeeCertificateBO.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count;
                    objResponseFeeCertificateBO.responseObject = ObjFeeCertificateBOList;
                    objResponseFeeCertificateBO.responseMessage = personElement;
                }
            }
            catch (Exception ex)
            {
                objResponseFeeCertificateBO.responseCode = "0";
                objResponseFeeCertificateBO.RecordCount = 0;
                objResponseFeeCertificateBO.responseMessage = ex.Message;
            }
            return objResponseFeeCertificateBO;
        }

        #endregion

        #region AnnexureFeeCertificate
        /// <summary>
        /// Calls Fee.AnnexureCertificateSOLROTIA for one student and returns its single result table
        /// as a JSON string in dtasstring, not as typed lists.
        /// </summary>
        public ResponseFeeCertificateBO GetAnnexureCertificateSOLROTIA(FeeCertificateBO objFeeCertificateBO)
        {
            ResponseFeeCertificateBO objResponseFeeCertificateBO = new ResponseFeeCertificateBO();
            // BranchDetails stays empty when the result table has no rows. Callers then receive an
            // empty string in dtasstring rather than an empty JSON array.
            string BranchDetails = string.Empty;
            try
            {
                DataSet ds = new DataSet();
                System.Collections.Hashtable objHashTable = new System.Collections.Hashtable();
                objHashTable = (System.Collections.Hashtable)HttpContext.Current.Application["Setting"];
                string ConnStr = (string)objHashTable["ConnectionString"];
                DataTable dt = new DataTable();
                var executor = new CommandExecutor(ConnStr, true);
                // Only one result table is expected. The procedure receives branch and student
                // only, with no month range or @Action.
                string[] tableName = new string[] { "FeeCertificate" };
                SpParameters paras = new SpParameters(RdbmsType.SqlServer);
                paras.Add("@BranchId", DbType.Int32, objFeeCertificateBO.BranchId, ParameterDirection.Input);
                paras.Add("@StudentId", DbType.Int32, objFeeCertificateBO.StudentId, ParameterDirection.Input);

                paras.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                paras.Add("@Rcode", DbType.Int32, 0, ParameterDirection.Output);

                executor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.AnnexureCertificateSOLROTIA", ds, tableName, paras);

                // These assignments replace the shared instance's list properties with new empty
                // lists, and nothing fills them afterwards. Anyone reading those properties on the
                // shared instance sees them empty after this method runs.
                objFeeCertificateList = new List<FeeCertificateList>();
                objFeeCertificateDetailsList = new List<FeeCertificateDetailsList>();

                string rootElement = Convert.ToString(paras.GetOutputParamValue("@Rcode"));
                string personElement = Convert.ToString(paras.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Newtonsoft serialises a DataTable as a JSON array with one object per
                        // row, keyed by column name. The procedure can therefore change its column
                        // set without any change to this mapping.
                        BranchDetails = JsonConvert.SerializeObject(ds.Tables[0]);
                    }
                    
                    List<FeeCertificateBO> ObjFeeCertificateBOList = new List<FeeCertificateBO>();
                    ObjFeeCertificateBOList.Add(
                               new FeeCertificateBO()
                               {
                                   dtasstring = BranchDetails,
                               });
                    objResponseFeeCertificateBO.responseCode = rootElement;
                    // RecordCount is the row count of the single table, for example 0 when
                    // dtasstring is empty.
                    objResponseFeeCertificateBO.RecordCount = ds.Tables[0].Rows.Count;
                    objResponseFeeCertificateBO.responseObject = ObjFeeCertificateBOList;
                    objResponseFeeCertificateBO.responseMessage = personElement;
                }
            }
            catch (Exception ex)
            {
                objResponseFeeCertificateBO.responseCode = "0";
                objResponseFeeCertificateBO.RecordCount = 0;
                objResponseFeeCertificateBO.responseMessage = ex.Message;
            }
            return objResponseFeeCertificateBO;
        }
        #endregion

        #region BranchChangeSubjectandStream
        public ResponseFeeCertificateBO GetSaveShiftSubjectandStream(FeeCertificateBO objFeeCertificateBO)
        {
            ResponseFeeCertificateBO objResponseFeeCertificateBO = new ResponseFeeCertificateBO();
            string BranchDetails = string.Empty;
            string sSubjectAndStreamChange = string.Empty;
            try
            {
                DataSet ds = new DataSet();
                System.Collections.Hashtable objHashTable = new System.Collections.Hashtable();
                objHashTable = (System.Collections.Hashtable)HttpContext.Current.Application["Setting"];
                string ConnStr = (string)objHashTable["ConnectionString"];
                DataTable dt = new DataTable();
                var executor = new CommandExecutor(ConnStr, true);
                string[] tableName = new string[] { "FeeCertificate", "ShiftStreamandSubject" };
                SpParameters paras = new SpParameters(RdbmsType.SqlServer);
                paras.Add("@Action", DbType.String, objFeeCertificateBO.Action, ParameterDirection.Input);
                // A null Action throws here and returns responseCode "0" through the catch, before
                // any database call. For save, every field from the request is sent except Id,
                // which goes as DBNull.
                if(objFeeCertificateBO.Action.ToLower()== "save")
                {
                    paras.Add("@BranchId", DbType.Int32, objFeeCertificateBO.BranchId, ParameterDirection.Input);
                    paras.Add("@StudentId", DbType.Int32, objFeeCertificateBO.StudentId, ParameterDirection.Input);
                    paras.Add("@ClassId", DbType.Int32, objFeeCertificateBO.ClassId, ParameterDirection.Input);
                    paras.Add("@SectionId", DbType.Int32, objFeeCertificateBO.SectionId, ParameterDirection.Input);
                    paras.Add("@SubjectToChange", DbType.String, objFeeCertificateBO.SubjectToChange, ParameterDirection.Input);
                    paras.Add("@ChangedSubject", DbType.String, objFeeCertificateBO.ChangedSubject, ParameterDirection.Input);
                    paras.Add("@ChallanAmount", DbType.String, objFeeCertificateBO.ChallanAmount, ParameterDirection.Input);
                    paras.Add("@Value", DbType.String, objFeeCertificateBO.Value, ParameterDirection.Input);
                    paras.Add("@CreatedBy", DbType.String, objFeeCertificateBO.CreatedBy, ParameterDirection.Input);
                    paras.Add("@UpdatedBy", DbType.String, objFeeCertificateBO.UpdatedBy, ParameterDirection.Input);
                    paras.Add("@Id", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objFeeCertificateBO.Action.ToLower() == "getall")
                {
                    // getall sends only BranchId, and every other input is DBNull.
                    paras.Add("@BranchId", DbType.Int32, objFeeCertificateBO.BranchId, ParameterDirection.Input);
                    paras.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paras.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paras.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paras.Add("@SubjectToChange", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paras.Add("@ChangedSubject", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paras.Add("@ChallanAmount", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paras.Add("@Value", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paras.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paras.Add("@UpdatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paras.Add("@Id", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if(objFeeCertificateBO.Action.ToLower()== "update")
                {
                    // update sends Id with the subject, challan and value fields and UpdatedBy.
                    // ClassId, SectionId and CreatedBy go as DBNull.
                    paras.Add("@BranchId", DbType.Int32, objFeeCertificateBO.BranchId, ParameterDirection.Input);
                    paras.Add("@StudentId", DbType.Int32, objFeeCertificateBO.StudentId, ParameterDirection.Input);
                    paras.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paras.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paras.Add("@SubjectToChange", DbType.String, objFeeCertificateBO.SubjectToChange, ParameterDirection.Input);
                    paras.Add("@ChangedSubject", DbType.String, objFeeCertificateBO.ChangedSubject, ParameterDirection.Input);
                    paras.Add("@ChallanAmount", DbType.String, objFeeCertificateBO.ChallanAmount, ParameterDirection.Input);
                    paras.Add("@Value", DbType.String, objFeeCertificateBO.Value, ParameterDirection.Input);
                    paras.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paras.Add("@UpdatedBy", DbType.String, objFeeCertificateBO.UpdatedBy, ParameterDirection.Input);
                    paras.Add("@Id", DbType.String, objFeeCertificateBO.Id, ParameterDirection.Input);

                }
                else if (objFeeCertificateBO.Action.ToLower() == "delete")
                {
                    // delete sends BranchId, StudentId and Id, and the rest are DBNull.
                    paras.Add("@BranchId", DbType.Int32, objFeeCertificateBO.BranchId, ParameterDirection.Input);
                    paras.Add("@StudentId", DbType.Int32, objFeeCertificateBO.StudentId, ParameterDirection.Input);
                    paras.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paras.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paras.Add("@SubjectToChange", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paras.Add("@ChangedSubject", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paras.Add("@ChallanAmount", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paras.Add("@Value", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paras.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paras.Add("@UpdatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paras.Add("@Id", DbType.String, objFeeCertificateBO.Id, ParameterDirection.Input);
                }
                else
                {
                    // Any other Action, including an empty string, still reaches the procedure
                    // with BranchId and StudentId set and all other inputs DBNull. The procedure
                    // alone decides what an unrecognised action does.
                    paras.Add("@BranchId", DbType.Int32, objFeeCertificateBO.BranchId, ParameterDirection.Input);
                    paras.Add("@StudentId", DbType.Int32, objFeeCertificateBO.StudentId, ParameterDirection.Input);
                    paras.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paras.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paras.Add("@SubjectToChange", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paras.Add("@ChangedSubject", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paras.Add("@ChallanAmount", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paras.Add("@Value", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paras.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paras.Add("@UpdatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paras.Add("@Id", DbType.String, DBNull.Value, ParameterDirection.Input);
                }


                // The outputs are added after the action-specific inputs, so every branch sends
                // the same fourteen parameters.
                paras.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                paras.Add("@Rcode", DbType.Int32, 0, ParameterDirection.Output);

                executor.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GetSaveShiftSubjectandStream]", ds, tableName, paras);

                // As in GetAnnexureCertificateSOLROTIA, the shared list properties are reset to
                // empty lists and are not filled.
                objFeeCertificateList = new List<FeeCertificateList>();
                objFeeCertificateDetailsList = new List<FeeCertificateDetailsList>();

                string rootElement = Convert.ToString(paras.GetOutputParamValue("@Rcode"));
                string personElement = Convert.ToString(paras.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    // Each table is serialised only when it has rows, so an empty table leaves its
                    // string as string.Empty.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        BranchDetails = JsonConvert.SerializeObject(ds.Tables[0]);
                    }
                    // If the second table is missing, the call throws here and fails through the
                    // catch, even when the first table came back.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        sSubjectAndStreamChange = JsonConvert.SerializeObject(ds.Tables[1]);
                    }

                    List<FeeCertificateBO> ObjFeeCertificateBOList = new List<FeeCertificateBO>();
                    ObjFeeCertificateBOList.Add(
                               new FeeCertificateBO()
                               {
                                   BranchDetails = BranchDetails,
                                   dtasstring = sSubjectAndStreamChange,
                               });
                    objResponseFeeCertificateBO.responseCode = rootElement;
                    // RecordCount counts only table 0; for example, 2 rows in table 0 and 7 in
                    // table 1 report 2.
                    objResponseFeeCertificateBO.RecordCount = ds.Tables[0].Rows.Count;
                    objResponseFeeCertificateBO.responseObject = ObjFeeCertificateBOList;
                    objResponseFeeCertificateBO.responseMessage = personElement;
                }
            }
            catch (Exception ex)
            {
                objResponseFeeCertificateBO.responseCode = "0";
                objResponseFeeCertificateBO.RecordCount = 0;
                objResponseFeeCertificateBO.responseMessage = ex.Message;
            }
            return objResponseFeeCertificateBO;
        }
        #endregion

         #region Fee Certificate Galnebex
        /// <summary>
        /// Calls Fee.FeeCertificateGalnebex. Headers include LetterNo, but detail lines carry only
        /// FeeId, FeeName and Paid.
        /// </summary>
        public ResponseFeeCertificateBO GetFeeCertificateGalnebex(FeeCertificateBO objFeeCertificateBO)
        {
            ResponseFeeCertificateBO objResponseFeeCertificateBO = new ResponseFeeCertificateBO();
            try
            {
                DataSet ds = new DataSet();
                System.Collections.Hashtable objHashTable = new System.Collections.Hashtable();
                objHashTable = (System.Collections.Hashtable)HttpContext.Current.Application["Setting"];
                string ConnStr = (string)objHashTable["ConnectionString"];
                DataTable dt = new DataTable();
                var executor = new CommandExecutor(ConnStr, true);
                string[] tableName = new string[] { "FeeDetails", "FeeCertificate" };
                SpParameters paras = new SpParameters(RdbmsType.SqlServer);
                // No @Action is sent; branch, student and month range are the only inputs.
                paras.Add("@BranchId", DbType.Int32, objFeeCertificateBO.BranchId, ParameterDirection.Input);
                paras.Add("@StudentId", DbType.Int32, objFeeCertificateBO.StudentId, ParameterDirection.Input);
                paras.Add("@FromMonthValue", DbType.Int32, objFeeCertificateBO.FromMonthValue, ParameterDirection.Input);
                paras.Add("@ToMonthValue", DbType.Int32, objFeeCertificateBO.ToMonthValue, ParameterDirection.Input);

                paras.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                paras.Add("@Rcode", DbType.Int32, 0, ParameterDirection.Output);

                executor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.FeeCertificateGalnebex", ds, tableName, paras);

                List<FeeCertificateList> objFeeCertificateList = new List<FeeCertificateList>();
                List<FeeCertificateDetailsList> objFeeCertificateDetailsList = new List<FeeCertificateDetailsList>();

                string rootElement = Convert.ToString(paras.GetOutputParamValue("@Rcode"));
                string personElement = Convert.ToString(paras.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Headers read LetterNo with Convert.ToInt32, so a DBNull there fails
                            // the call, as in GetFeeCertificate.
                            objFeeCertificateList.Add(
                                new FeeCertificateList()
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
                                    Date = Convert.ToString(dr["Date"]),
                                    CityName = Convert.ToString(dr["CityName"]),
                                    Session = Convert.ToString(dr["Session"]),
                                    LetterNo = Convert.ToInt32(dr["LetterNo"])
                                });
                        }
                    }
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[1].Rows)
                        {
                            // Only FeeId is null-checked, and Paid must be non-null. BranchId,
                            // Receiptno, StudentId, MonthId and GrossPayable are not assigned on
                            // these detail objects.
                            objFeeCertificateDetailsList.Add(
                                new FeeCertificateDetailsList()
                                {
                                    FeeId = dr["FeeId"] != DBNull.Value && dr["FeeId"] != null ? Convert.ToInt32(dr["FeeId"]) : (int?)null
                                    ,
                                    FeeName = Convert.ToString(dr["FeeName"]),
                                    Paid = Convert.ToInt32(dr["Paid"])
                                });
                        }
                    }
                    List<FeeCertificateBO> ObjFeeCertificateBOList = new List<FeeCertificateBO>();
                    ObjFeeCertificateBOList.Add(
                               new FeeCertificateBO()
                               {
                                   feeCertificateList = objFeeCertificateList,
                                   feeDetailsList = objFeeCertificateDetailsList
                               });
                    objResponseFeeCertificateBO.responseCode = rootElement;
                    // RecordCount still sums header and detail rows, even though the detail lines
                    // carry fewer fields.
                    objResponseFeeCertificateBO.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count;
                    objResponseFeeCertificateBO.responseObject = ObjFeeCertificateBOList;
                    objResponseFeeCertificateBO.responseMessage = personElement;
                }
            }
            catch (Exception ex)
            {
                objResponseFeeCertificateBO.responseCode = "0";
                objResponseFeeCertificateBO.RecordCount = 0;
                objResponseFeeCertificateBO.responseMessage = ex.Message;
            }
            return objResponseFeeCertificateBO;
        }

        #endregion



        #endregion
    }

}
