/*
 * Reads fee receipt data from SQL Server stored procedures and reshapes it into response objects
 * for fee slips. Each public method builds an SpParameters set and runs one procedure through
 * CommandExecutor into a DataSet. It then maps result table 0 to slip headers, table 1 to per-fee
 * detail lines and table 2 to totals, and wraps the three lists in a single FeeSlipMultiBO inside
 * a ResponseFeeSlipMultiBO. The @Rcode and @Rmessage output parameters become the response code
 * and message, and any exception is reported as code "0" with the exception text. The lists from
 * the latest call that mapped all three tables are also kept on the shared instance returned by
 * _getInstance.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Data;
using System.Web;
using System.Collections;
using dal;
using BusinessLayer.GALMEVIO.BO;

namespace BusinessLayer.GALMEVIO.API
{
    /// <summary>
    /// Keeps no connection or command between calls: each method reads the connection string and
    /// creates its own executor, DataSet and parameters, so only the three list properties carry
    /// over from one call to the next.
    /// </summary>
    public class FeeSlipMulti
    {
        #region _getInstance
        /// <summary>
        /// Static backing field, so every caller of _getInstance in the application domain gets the
        /// same object and sees the same list properties.
        /// </summary>
        private static FeeSlipMulti objectFeeSlip;
        /// <summary>
        /// Creates the instance on the first read and returns that same object on every later read;
        /// callers are not stopped from also creating their own instances with new.
        /// </summary>
        public static FeeSlipMulti _getInstance
        {
            get
            {
                if (objectFeeSlip == null)
                {
                    objectFeeSlip = new FeeSlipMulti();
                }
                return objectFeeSlip;
            }
        }

        #endregion _getInstance

        #region Property
        /// <summary>
        /// Replaced at the end of each method call that maps its result tables; the same list
        /// object is also placed in that call's response, so changing it through this property
        /// changes the caller's response too.
        /// </summary>
        public List<FeeDetailsListMulti> objFeeDetailsList { get; set; }
        /// <summary>
        /// Slip header rows from the most recent call, shared with that call's response in the same
        /// way as objFeeDetailsList.
        /// </summary>
        public List<FeeSlipListMulti> objFeeSlipList { get; set; }
        /// <summary>
        /// Totals rows from the most recent call; null until a method has mapped its result tables,
        /// since nothing initializes it.
        /// </summary>
        public List<FeeTotalListMulti> objFeeTotalList{ get; set; }
        #endregion Property


        #region GetFeeSlipMulti

        public ResponseFeeSlipMultiBO GetFeeSlipMulti(FeeSlipMultiBO objFeeSlipMultiBO)
        {
            ResponseFeeSlipMultiBO response = new ResponseFeeSlipMultiBO();
            try
            {
                DataSet mydata = new DataSet();
                Hashtable newhtbl = new Hashtable();
                // Reads the connection string from the Hashtable stored under "Setting" in
                // application state. HttpContext.Current is null outside an ASP.NET request, and a
                // missing "Setting" entry reads as null; either way the dereference throws and the
                // catch returns code "0".
                string ConnectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable dataTable;
                CommandExecutor dbExecutor = new CommandExecutor(ConnectionString, true);
                // Names given to the result tables when the DataSet is filled; the mapping below
                // reads the tables by position 0, 1 and 2, not by these names, so the procedure's
                // result-set order decides which list each table feeds.
                string[] tablesname = { "FeeDetails", "FeeSlip", "FeeTotal" };
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                // Action is sent for every request; the ToLower call below throws on a null
                // Action, which the catch reports as code "0".
                spParams.Add("@Action", DbType.String, objFeeSlipMultiBO.Action, ParameterDirection.Input);
                //get fee slip
                if (objFeeSlipMultiBO.Action.ToLower() == "getfeeslip")
                {
                    // Reached for "getfeeslip", "GetFeeSlip" or any other casing, because the
                    // comparison lowers Action first. The three ids are sent as Int32 values.
                    spParams.Add("@BranchId", DbType.Int32, objFeeSlipMultiBO.BranchId, ParameterDirection.Input);
                    spParams.Add("@Receiptno", DbType.Int32, objFeeSlipMultiBO.Receiptno, ParameterDirection.Input);
                    spParams.Add("@StudentId", DbType.Int32, objFeeSlipMultiBO.StudentId, ParameterDirection.Input);
                }

                // Output parameters; their values are read only after ExecuteDataSet returns,
                // since they are set by the procedure run.
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // Runs the procedure and fills mydata; a database error throws here and jumps
                // straight to the catch, so no partial response is built.
                dbExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.FeeSlipMulti", mydata, tablesname, spParams);

                // Local lists filled from the result tables; they are stored on the instance
                // properties only after all three tables have been mapped, so a failure midway
                // leaves the properties as the previous call set them.
                List<FeeSlipListMulti> objFeeSlipList = new List<FeeSlipListMulti>();
                List<FeeDetailsListMulti> objFeeDetailsList = new List<FeeDetailsListMulti>();
                List<FeeTotalListMulti> objFeeTotalList = new List<FeeTotalListMulti>();

                // Convert.ToString returns an empty string for a null or DBNull output value, so
                // an unset code reaches the caller as "" rather than "0". A numeric code such as 1
                // becomes "1".
                string ResponseCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                if (mydata != null)
                {
                    #region mydata[0]
                    // Table 0 gives one slip header per row. Convert.ToString turns DBNull text
                    // columns into empty strings, but Convert.ToInt32 on a DBNull BranchId,
                    // Receiptno or StudentId throws InvalidCastException, failing the whole call
                    // with code "0". A column missing from the result throws ArgumentException
                    // from the row indexer.
                    if (mydata.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow myRow in mydata.Tables[0].Rows)
                        {
                            // PaidDate and Months are copied as the text form of whatever the
                            // procedure returns; no date or month parsing happens here, so any
                            // formatting must come from the procedure.
                            objFeeSlipList.Add(new FeeSlipListMulti()
                            {
                                BranchId = Convert.ToInt32(myRow["BranchId"]),
                                BranchName = Convert.ToString(myRow["BranchName"]),
                                BranchAddressLine1 = Convert.ToString(myRow["BranchAddressLine1"]),
                                BranchAddressLine2 = Convert.ToString(myRow["BranchAddressLine2"]),
                                BranchMobile1 = Convert.ToString(myRow["BranchMobile1"]),
                                BranchMobile2 = Convert.ToString(myRow["BranchMobile2"]),
                                AffilationIdBy = Convert.ToString(myRow["AffilationIdBy"]),
                                BranchRegistrationNo = Convert.ToString(myRow["BranchRegistrationNo"]),
                                ClassMasterName = Convert.ToString(myRow["ClassMasterName"]),
                                SectionName = Convert.ToString(myRow["SectionName"]),
                                StudentName = Convert.ToString(myRow["StudentName"]),
                                FatherName = Convert.ToString(myRow["FatherName"]),
                                MotherName = Convert.ToString(myRow["MotherName"]),
                                AdmissionNumber = Convert.ToString(myRow["AdmissionNumber"]),
                                EnrollmentNo = Convert.ToString(myRow["EnrollmentNo"]),
                                MobileNo1 = Convert.ToString(myRow["MobileNo1"]),
                                AddressLine1 = Convert.ToString(myRow["AddressLine1"]),
                                AddressLine2 = Convert.ToString(myRow["AddressLine2"]),
                                Receiptno = Convert.ToInt32(myRow["Receiptno"]),
                                StudentId = Convert.ToInt32(myRow["StudentId"]),
                                PaidDate = Convert.ToString(myRow["PaidDate"]),
                                Remarks = Convert.ToString(myRow["Remarks"]),
                                PaymentMode = Convert.ToString(myRow["PaymentMode"]),
                                BankName = Convert.ToString(myRow["BankName"]),
                                ChequeDDCardNo = Convert.ToString(myRow["ChequeDDCardNo"]),
                                Months=Convert.ToString(myRow["Months"])
                            });
                        }
                    }
                    #endregion mydata[0]                   

                    #region mydata[1]
                    // Table 1 gives the detail lines. The five id columns are checked for DBNull
                    // first and become null ints instead of throwing. The amount columns have no
                    // such check, so a DBNull amount fails the call. If amounts arrive as
                    // decimals, Convert.ToInt32 rounds half to even: 1250.50 becomes 1250 and
                    // 1251.50 becomes 1252.
                    if (mydata.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow myRow in mydata.Tables[1].Rows)
                        {
                            objFeeDetailsList.Add(new FeeDetailsListMulti()
                            {
                                BranchId = myRow["BranchId"] == DBNull.Value || myRow["BranchId"] == null ? (int?)null : Convert.ToInt32(myRow["BranchId"]),
                                Receiptno = myRow["Receiptno"] == DBNull.Value || myRow["Receiptno"] == null ? (int?)null : Convert.ToInt32(myRow["Receiptno"]),
                                StudentId = myRow["StudentId"] == DBNull.Value || myRow["StudentId"] == null ? (int?)null : Convert.ToInt32(myRow["StudentId"]),
                                MonthId = myRow["MonthId"] == DBNull.Value || myRow["MonthId"] == null ? (int?)null : Convert.ToInt32(myRow["MonthId"]),
                                FeeId = myRow["FeeId"] == DBNull.Value || myRow["FeeId"] == null ? (int?)null : Convert.ToInt32(myRow["FeeId"]),
                                FeeName = Convert.ToString(myRow["FeeName"]),
                                GrossPayable = Convert.ToInt32(myRow["GrossPayable"]),
                                Concession = Convert.ToInt32(myRow["Concession"]),
                                NetPayable = Convert.ToInt32(myRow["NetPayable"]),
                                Paid = Convert.ToInt32(myRow["Paid"]),
                                Balance = Convert.ToInt32(myRow["Balance"])
                            });
                        }
                    }
                    #endregion mydata[1]

                    #region mydata[2]
                    // Table 2 gives the totals, with the same rules as the detail lines: nullable
                    // BranchId and Receiptno, and required amounts. The result column is InWords
                    // while the property is InWord, so renaming either side must keep this
                    // pairing.
                    if (mydata.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow myRow in mydata.Tables[2].Rows)
                        {
                            objFeeTotalList.Add(new FeeTotalListMulti()
                            {
                                BranchId = myRow["BranchId"] == DBNull.Value || myRow["BranchId"] == null ? (int?)null : Convert.ToInt32(myRow["BranchId"]),
                                Receiptno = myRow["Receiptno"] == DBNull.Value || myRow["Receiptno"] == null ? (int?)null : Convert.ToInt32(myRow["Receiptno"]),
                                FeeName = Convert.ToString(myRow["FeeName"]),
                                GrossPayable = Convert.ToInt32(myRow["GrossPayable"]),
                                Concession = Convert.ToInt32(myRow["Concession"]),
                                NetPayable = Convert.ToInt32(myRow["NetPayable"]),
                                Paid = Convert.ToInt32(myRow["Paid"]),
                                Balance = Convert.ToInt32(myRow["Balance"]),
                                InWord=Convert.ToString(myRow["InWords"])
                            });
                        }
                    }
                    #endregion mydata[2]

                    // A single FeeSlipMultiBO carries all three lists. Each chained assignment
                    // stores the list on the shared instance and in the response at once, so both
                    // refer to one list object.
                    List<FeeSlipMultiBO> responseObject = new List<FeeSlipMultiBO>();

                    responseObject.Add(new FeeSlipMultiBO()
                    {
                        feeSlipList = this.objFeeSlipList = objFeeSlipList,
                        feeDetailsList = this.objFeeDetailsList = objFeeDetailsList,
                        feeTotalList= this.objFeeTotalList = objFeeTotalList
                    });

                    // The code from @Rcode is passed through as is; this method does not check it,
                    // so rows and an error code can arrive together.
                    response.responseCode = ResponseCode;
                    // Sums rows over all three tables: 2 slip rows, 5 detail lines and 2 total
                    // rows give 9.
                    response.RecordCount = mydata.Tables[0].Rows.Count + mydata.Tables[1].Rows.Count + mydata.Tables[2].Rows.Count;
                    response.responseObject = responseObject;
                    response.responseMessage = ResponseMessage;
                }
            }
            catch (Exception ex)
            {
                // Any failure lands here, from the configuration lookup to a bad column value.
                // responseObject is not assigned, so the caller gets the response's default value
                // for it along with the exception text as the message.
                response.responseCode = "0";
                response.RecordCount = 0;
                response.responseMessage = ex.Message;
            }
            // Returns a response on both paths; exceptions caught above do not reach the caller.
            return response;
        }

        #endregion GetFeeSlipMulti

        #region GetFeeSlipMulti2

        public ResponseFeeSlipMultiBO GetFeeSlipMulti2(FeeSlipMultiBO objFeeSlipMultiBO)
        {
            ResponseFeeSlipMultiBO response = new ResponseFeeSlipMultiBO();
            try
            {
                DataSet mydata = new DataSet();
                Hashtable newhtbl = new Hashtable();
                // Same configuration lookup as in GetFeeSlipMulti; outside a request or without
                // the "Setting" entry this throws and the method returns code "0".
                string ConnectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable dataTable;
                CommandExecutor dbExecutor = new CommandExecutor(ConnectionString, true);
                string[] tablesname = { "FeeDetails", "FeeSlip", "FeeTotal" };
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                // All five filters are always sent as Int32 values; this method does not check
                // them.
                spParams.Add("@BranchId", DbType.Int32, objFeeSlipMultiBO.BranchId, ParameterDirection.Input);
                spParams.Add("@ClassId", DbType.Int32, objFeeSlipMultiBO.ClassId, ParameterDirection.Input);
                spParams.Add("@FeeGroupId", DbType.Int32, objFeeSlipMultiBO.FeeGroupId, ParameterDirection.Input);
                spParams.Add("@SectionId", DbType.Int32, objFeeSlipMultiBO.SectionId, ParameterDirection.Input);
                // The BO's Quarter property is sent as @QuarterId.
                spParams.Add("@QuarterId", DbType.Int32, objFeeSlipMultiBO.Quarter, ParameterDirection.Input);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                // Same execution path as GetFeeSlipMulti: a database error skips to the catch and
                // nothing is mapped.
                dbExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.generatebill2-testing", mydata, tablesname, spParams);

                List<FeeSlipListMulti> objFeeSlipList = new List<FeeSlipListMulti>();
                List<FeeDetailsListMulti> objFeeDetailsList = new List<FeeDetailsListMulti>();
                List<FeeTotalListMulti> objFeeTotalList = new List<FeeTotalListMulti>();

                // As before, a null or DBNull output reaches the response as an empty string.
                string ResponseCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                if (mydata != null)
                {
                    #region mydata[0]
                    // Header mapping as in GetFeeSlipMulti plus Session; the procedure must return
                    // a Session column, or the row indexer throws and the call fails.
                    if (mydata.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow myRow in mydata.Tables[0].Rows)
                        {
                            objFeeSlipList.Add(new FeeSlipListMulti()
                            {
                                BranchId = Convert.ToInt32(myRow["BranchId"]),
                                Session = Convert.ToString(myRow["Session"]),
                                BranchName = Convert.ToString(myRow["BranchName"]),
                                BranchAddressLine1 = Convert.ToString(myRow["BranchAddressLine1"]),
                                BranchAddressLine2 = Convert.ToString(myRow["BranchAddressLine2"]),
                                BranchMobile1 = Convert.ToString(myRow["BranchMobile1"]),
                                BranchMobile2 = Convert.ToString(myRow["BranchMobile2"]),
                                AffilationIdBy = Convert.ToString(myRow["AffilationIdBy"]),
                                BranchRegistrationNo = Convert.ToString(myRow["BranchRegistrationNo"]),
                                ClassMasterName = Convert.ToString(myRow["ClassMasterName"]),
                                SectionName = Convert.ToString(myRow["SectionName"]),
                                StudentName = Convert.ToString(myRow["StudentName"]),
                                FatherName = Convert.ToString(myRow["FatherName"]),
                                MotherName = Convert.ToString(myRow["MotherName"]),
                                AdmissionNumber = Convert.ToString(myRow["AdmissionNumber"]),
                                EnrollmentNo = Convert.ToString(myRow["EnrollmentNo"]),
                                MobileNo1 = Convert.ToString(myRow["MobileNo1"]),
                                AddressLine1 = Convert.ToString(myRow["AddressLine1"]),
                                AddressLine2 = Convert.ToString(myRow["AddressLine2"]),
                                Receiptno = Convert.ToInt32(myRow["Receiptno"]),
                                StudentId = Convert.ToInt32(myRow["StudentId"]),
                                PaidDate = Convert.ToString(myRow["PaidDate"]),
                                Remarks = Convert.ToString(myRow["Remarks"]),
                                PaymentMode = Convert.ToString(myRow["PaymentMode"]),
                                BankName = Convert.ToString(myRow["BankName"]),
                                ChequeDDCardNo = Convert.ToString(myRow["ChequeDDCardNo"]),
                                Months = Convert.ToString(myRow["Months"])
                            });
                        }
                    }
                    #endregion mydata[0]                   

                    #region mydata[1]
                    // Detail lines are mapped as in GetFeeSlipMulti: nullable ids and required
                    // amounts that are rounded to whole numbers.
                    if (mydata.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow myRow in mydata.Tables[1].Rows)
                        {
                            objFeeDetailsList.Add(new FeeDetailsListMulti()
                            {
                                BranchId = myRow["BranchId"] == DBNull.Value || myRow["BranchId"] == null ? (int?)null : Convert.ToInt32(myRow["BranchId"]),
                                Receiptno = myRow["Receiptno"] == DBNull.Value || myRow["Receiptno"] == null ? (int?)null : Convert.ToInt32(myRow["Receiptno"]),
                                StudentId = myRow["StudentId"] == DBNull.Value || myRow["StudentId"] == null ? (int?)null : Convert.ToInt32(myRow["StudentId"]),
                                MonthId = myRow["MonthId"] == DBNull.Value || myRow["MonthId"] == null ? (int?)null : Convert.ToInt32(myRow["MonthId"]),
                                FeeId = myRow["FeeId"] == DBNull.Value || myRow["FeeId"] == null ? (int?)null : Convert.ToInt32(myRow["FeeId"]),
                                FeeName = Convert.ToString(myRow["FeeName"]),
                                GrossPayable = Convert.ToInt32(myRow["GrossPayable"]),
                                Concession = Convert.ToInt32(myRow["Concession"]),
                                NetPayable = Convert.ToInt32(myRow["NetPayable"]),
                                Paid = Convert.ToInt32(myRow["Paid"]),
                                Balance = Convert.ToInt32(myRow["Balance"])
                            });
                        }
                    }
                    #endregion mydata[1]

                    #region mydata[2]
                    // Totals are mapped as in GetFeeSlipMulti, with the same DBNull rules and the
                    // InWords-to-InWord pairing.
                    if (mydata.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow myRow in mydata.Tables[2].Rows)
                        {
                            objFeeTotalList.Add(new FeeTotalListMulti()
                            {
                                BranchId = myRow["BranchId"] == DBNull.Value || myRow["BranchId"] == null ? (int?)null : Convert.ToInt32(myRow["BranchId"]),
                                Receiptno = myRow["Receiptno"] == DBNull.Value || myRow["Receiptno"] == null ? (int?)null : Convert.ToInt32(myRow["Receiptno"]),
                                FeeName = Convert.ToString(myRow["FeeName"]),
                                GrossPayable = Convert.ToInt32(myRow["GrossPayable"]),
                                Concession = Convert.ToInt32(myRow["Concession"]),
                                NetPayable = Convert.ToInt32(myRow["NetPayable"]),
                                Paid = Convert.ToInt32(myRow["Paid"]),
                                Balance = Convert.ToInt32(myRow["Balance"]),
                                InWord = Convert.ToString(myRow["InWords"])
                            });
                        }
                    }
                    #endregion mydata[2]

                    List<FeeSlipMultiBO> responseObject = new List<FeeSlipMultiBO>();

                    // As in GetFeeSlipMulti, the lists are stored on the shared instance and in
                    // the response as the same objects.
                    responseObject.Add(new FeeSlipMultiBO()
                    {
                        feeSlipList = this.objFeeSlipList = objFeeSlipList,
                        feeDetailsList = this.objFeeDetailsList = objFeeDetailsList,
                        feeTotalList = this.objFeeTotalList = objFeeTotalList
                    });

                    response.responseCode = ResponseCode;
                    // Counts slip headers only: 30 slips with 120 detail lines and 30 total rows
                    // report 30, not 180.
                    response.RecordCount = mydata.Tables[0].Rows.Count;
                    
                    response.responseObject = responseObject;
                    response.responseMessage = ResponseMessage;
                }
            }
            catch (Exception ex)
            {
                // Same failure handling as GetFeeSlipMulti: code "0", RecordCount 0 and the
                // exception text, with responseObject left unset.
                response.responseCode = "0";
                response.RecordCount = 0;
                response.responseMessage = ex.Message;
            }
            return response;
        }

        #endregion GetFeeSlipMulti2

        #region GetFeeSlipMulti2ParticularStudent

        public ResponseFeeSlipMultiBO GetFeeSlipMulti2ParticularStudent(FeeSlipMultiBO objFeeSlipMultiBO)
        {
            ResponseFeeSlipMultiBO response = new ResponseFeeSlipMultiBO();
            try
            {
                DataSet mydata = new DataSet();
                Hashtable newhtbl = new Hashtable();
                // Same configuration lookup and failure path as the other two methods.
                string ConnectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable dataTable;
                CommandExecutor dbExecutor = new CommandExecutor(ConnectionString, true);
                string[] tablesname = { "FeeDetails", "FeeSlip", "FeeTotal" };
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                // Action is sent here without being inspected, so unlike GetFeeSlipMulti a null
                // Action does not throw in this method.
                spParams.Add("@Action", DbType.String, objFeeSlipMultiBO.Action, ParameterDirection.Input);
                spParams.Add("@BranchId", DbType.Int32, objFeeSlipMultiBO.BranchId, ParameterDirection.Input);
                spParams.Add("@ClassId", DbType.Int32, objFeeSlipMultiBO.ClassId, ParameterDirection.Input);
                spParams.Add("@FeeGroupId", DbType.Int32, objFeeSlipMultiBO.FeeGroupId, ParameterDirection.Input);
                spParams.Add("@SectionId", DbType.Int32, objFeeSlipMultiBO.SectionId, ParameterDirection.Input);
                spParams.Add("@QuarterId", DbType.Int32, objFeeSlipMultiBO.Quarter, ParameterDirection.Input);
                // StudentIdList is sent as a single string; this code neither splits nor validates
                // it, so its format is whatever the procedure parses.
                spParams.Add("@StudentIdList", DbType.String, objFeeSlipMultiBO.StudentIdList, ParameterDirection.Input);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                // A database error here skips to the catch, as in the other methods.
                dbExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.generatebill2ParticularStudent", mydata, tablesname, spParams);

                List<FeeSlipListMulti> objFeeSlipList = new List<FeeSlipListMulti>();
                List<FeeDetailsListMulti> objFeeDetailsList = new List<FeeDetailsListMulti>();
                List<FeeTotalListMulti> objFeeTotalList = new List<FeeTotalListMulti>();

                string ResponseCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                if (mydata != null)
                {
                    #region mydata[0]
                    // Header mapping matches GetFeeSlipMulti2, including the required Session
                    // column.
                    if (mydata.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow myRow in mydata.Tables[0].Rows)
                        {
                            objFeeSlipList.Add(new FeeSlipListMulti()
                            {
                                BranchId = Convert.ToInt32(myRow["BranchId"]),
                                Session = Convert.ToString(myRow["Session"]),
                                BranchName = Convert.ToString(myRow["BranchName"]),
                                BranchAddressLine1 = Convert.ToString(myRow["BranchAddressLine1"]),
                                BranchAddressLine2 = Convert.ToString(myRow["BranchAddressLine2"]),
                                BranchMobile1 = Convert.ToString(myRow["BranchMobile1"]),
                                BranchMobile2 = Convert.ToString(myRow["BranchMobile2"]),
                                AffilationIdBy = Convert.ToString(myRow["AffilationIdBy"]),
                                BranchRegistrationNo = Convert.ToString(myRow["BranchRegistrationNo"]),
                                ClassMasterName = Convert.ToString(myRow["ClassMasterName"]),
                                SectionName = Convert.ToString(myRow["SectionName"]),
                                StudentName = Convert.ToString(myRow["StudentName"]),
                                FatherName = Convert.ToString(myRow["FatherName"]),
                                MotherName = Convert.ToString(myRow["MotherName"]),
                                AdmissionNumber = Convert.ToString(myRow["AdmissionNumber"]),
                                EnrollmentNo = Convert.ToString(myRow["EnrollmentNo"]),
                                MobileNo1 = Convert.ToString(myRow["MobileNo1"]),
                                AddressLine1 = Convert.ToString(myRow["AddressLine1"]),
                                AddressLine2 = Convert.ToString(myRow["AddressLine2"]),
                                Receiptno = Convert.ToInt32(myRow["Receiptno"]),
                                StudentId = Convert.ToInt32(myRow["StudentId"]),
                                PaidDate = Convert.ToString(myRow["PaidDate"]),
                                Remarks = Convert.ToString(myRow["Remarks"]),
                                PaymentMode = Convert.ToString(myRow["PaymentMode"]),
                                BankName = Convert.ToString(myRow["BankName"]),
                                ChequeDDCardNo = Convert.ToString(myRow["ChequeDDCardNo"]),
                                Months = Convert.ToString(myRow["Months"])
                            });
                        }
                    }
                    #endregion mydata[0]                   

                    #region mydata[1]
                    // Detail lines add srno to the GetFeeSlipMulti2 mapping; unlike the id columns
                    // beside it, srno has no DBNull guard.
                    if (mydata.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow myRow in mydata.Tables[1].Rows)
                        {
                            objFeeDetailsList.Add(new FeeDetailsListMulti()
                            {
                                BranchId = myRow["BranchId"] == DBNull.Value || myRow["BranchId"] == null ? (int?)null : Convert.ToInt32(myRow["BranchId"]),
                                Receiptno = myRow["Receiptno"] == DBNull.Value || myRow["Receiptno"] == null ? (int?)null : Convert.ToInt32(myRow["Receiptno"]),
                                StudentId = myRow["StudentId"] == DBNull.Value || myRow["StudentId"] == null ? (int?)null : Convert.ToInt32(myRow["StudentId"]),
                                MonthId = myRow["MonthId"] == DBNull.Value || myRow["MonthId"] == null ? (int?)null : Convert.ToInt32(myRow["MonthId"]),
                                FeeId = myRow["FeeId"] == DBNull.Value || myRow["FeeId"] == null ? (int?)null : Convert.ToInt32(myRow["FeeId"]),
                                FeeName = Convert.ToString(myRow["FeeName"]),
                                srno = Convert.ToInt32(myRow["srno"]),
                                GrossPayable = Convert.ToInt32(myRow["GrossPayable"]),
                                Concession = Convert.ToInt32(myRow["Concession"]),
                                NetPayable = Convert.ToInt32(myRow["NetPayable"]),
                                Paid = Convert.ToInt32(myRow["Paid"]),
                                Balance = Convert.ToInt32(myRow["Balance"])
                            });
                        }
                    }
                    #endregion mydata[1]

                    #region mydata[2]
                    // Totals add a required StudentId, which ties each total row to the same
                    // StudentId that the slip headers carry.
                    if (mydata.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow myRow in mydata.Tables[2].Rows)
                        {
                            objFeeTotalList.Add(new FeeTotalListMulti()
                            {
                                BranchId = myRow["BranchId"] == DBNull.Value || myRow["BranchId"] == null ? (int?)null : Convert.ToInt32(myRow["BranchId"]),
                                Receiptno = myRow["Receiptno"] == DBNull.Value || myRow["Receiptno"] == null ? (int?)null : Convert.ToInt32(myRow["Receiptno"]),
                                FeeName = Convert.ToString(myRow["FeeName"]),
                                GrossPayable = Convert.ToInt32(myRow["GrossPayable"]),
                                Concession = Convert.ToInt32(myRow["Concession"]),
                                NetPayable = Convert.ToInt32(myRow["NetPayable"]),
                                Paid = Convert.ToInt32(myRow["Paid"]),
                                Balance = Convert.ToInt32(myRow["Balance"]),
                                InWord = Convert.ToString(myRow["InWords"]),
                                StudentId = Convert.ToInt32(myRow["StudentId"])
                            });
                        }
                    }
                    #endregion mydata[2]

                    List<FeeSlipMultiBO> responseObject = new List<FeeSlipMultiBO>();

                    // The three lists are stored on the shared instance and returned as the same
                    // objects, as in the other methods.
                    responseObject.Add(new FeeSlipMultiBO()
                    {
                        feeSlipList = this.objFeeSlipList = objFeeSlipList,
                        feeDetailsList = this.objFeeDetailsList = objFeeDetailsList,
                        feeTotalList = this.objFeeTotalList = objFeeTotalList
                    });

                    response.responseCode = ResponseCode;
                    // Counts slip headers only, as in GetFeeSlipMulti2.
                    response.RecordCount = mydata.Tables[0].Rows.Count;

                    response.responseObject = responseObject;
                    response.responseMessage = ResponseMessage;
                }
            }
            catch (Exception ex)
            {
                // Same failure handling as the other methods: code "0", RecordCount 0 and the
                // exception text, with responseObject left unset.
                response.responseCode = "0";
                response.RecordCount = 0;
                response.responseMessage = ex.Message;
            }
            // Returns the response on both paths; no exception caught above leaves this method.
            return response;
        }

        #endregion GetFeeSlipMulti2ParticularStudent
    }
}
