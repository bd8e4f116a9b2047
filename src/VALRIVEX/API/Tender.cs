/*
 * Wraps three stored procedures for tenders, tender applications and tender news behind a shared
 * instance. Each method turns the caller's TenderBO into SQL Server parameters and the returned
 * rows into business objects. Every method reads the connection string from the application-level
 * Setting hashtable, so it needs a web request where HttpContext.Current is set. After each call,
 * the @Rcode and @Rmessage outputs are copied into a ResponseTenderBO. Any exception, whether from
 * date parsing, missing columns or the database, is caught and returned as code "0" with the
 * exception message instead of being thrown.
 */
using System;
using BusinessLayer.VALRIVEX.BO;
using dal;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace BusinessLayer.VALRIVEX.API
{
    /// <summary>
    /// Each method builds its own executor, parameter set and result lists as locals, so concurrent
    /// calls on the shared instance do not pass rows to each other through the public list fields.
    /// </summary>
    public class Tender
    {
        #region Singleton
        /// <summary>
        /// Backing field for _getInstance. It is null until the getter first runs and is then kept
        /// for the life of the application domain.
        /// </summary>
        private static Tender objectTender;
        /// <summary>
        /// Lazily creates one shared instance per application domain. The null check is not locked,
        /// so two first requests at the same moment can each build an instance.
        /// </summary>
        public static Tender _getInstance
        {
            get
            {
                if (objectTender == null)
                {
                    objectTender = new Tender();
                }
                return objectTender;
            }
        }
        #endregion
        /// <summary>
        /// Not filled by SaveUpdateGetTender, which builds and returns its own list on each call.
        /// </summary>
        public List<TenderBO> objTenderBOList = new List<TenderBO>();
            
        /// <summary>
        /// gettb_Tender_AppliedCompany declares a local list with this same name, so its results go
        /// into the response and not into this field.
        /// </summary>
        public List<TenderListanother> objTenderListanother = new List<TenderListanother>();

        /// <summary>
        /// Shadowed by a local of the same name in gettb_Tender_AppliedCompany, so that method
        /// leaves this field as an empty list.
        /// </summary>
        public List<TenderListWithAppliedandCompanyDetails> objTenderListWithAppliedandCompanyDetails = new List<TenderListWithAppliedandCompanyDetails>();
        /// <summary>
        /// SaveUpdateGetTender_News fills a local list of the same name, leaving this field empty.
        /// </summary>
        public List<TenderNews> objTenderNewsList = new List<TenderNews>();

        

        public ResponseTenderBO SaveUpdateGetTender(TenderBO objTenderBO)
        {
            ResponseTenderBO response = null;


            try

            {
                Hashtable htTransaction = new Hashtable();
                // Reads Application["Setting"] as a Hashtable and takes its ConnectionString
                // entry. Outside a web request HttpContext.Current is null, so this line throws
                // into the catch.
                CommandExecutor commandExecutor = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dataSetTransaction = new DataSet();

                string[] arrTables = { "StudentMaster" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);

                // @Action is passed on with the caller's original casing, while the branch choice
                // below uses its lower-cased form.
                spParameters.Add("@Action", DbType.String, objTenderBO.Action, ParameterDirection.Input);

                // Save sends DBNull for @Tender_Id and takes Status from the caller. Save and
                // updatestatus are the only branches that send a Status value.
                if (objTenderBO.Action.ToLower() == "save")
                    {
                    spParameters.Add("@TenderName", DbType.String, objTenderBO.TenderName, ParameterDirection.Input);
                    spParameters.Add("@Tender_Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, objTenderBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@AdvNo", DbType.String, objTenderBO.AdvNo, ParameterDirection.Input);
                    spParameters.Add("@TenderDes", DbType.String, objTenderBO.TenderDes, ParameterDirection.Input);
                    spParameters.Add("@ItemNo", DbType.String, objTenderBO.ItemNo, ParameterDirection.Input);
                    spParameters.Add("@ItemPrice", DbType.String, objTenderBO.ItemPrice, ParameterDirection.Input);
                    spParameters.Add("@OtherInfo", DbType.String, objTenderBO.OtherInfo, ParameterDirection.Input);
                    spParameters.Add("@Attachment", DbType.String, objTenderBO.Attachment, ParameterDirection.Input);
                    spParameters.Add("@Status", DbType.String, objTenderBO.Status, ParameterDirection.Input);
                    // LastDate must match dd-MM-yyyy exactly, with a two-digit day and month and a
                    // four-digit year, or ParseExact throws FormatException, which is caught below
                    // as code "0". The parsed value is written back out as yyyy-MM-dd text, so the
                    // three parts are reordered year first before going out as a string parameter.
                    DateTime? parsedDate1 = DateTime.ParseExact(objTenderBO.LastDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);

                    spParameters.Add("@LastDate", DbType.String, parsedDate1?.ToString("yyyy-MM-dd"), ParameterDirection.Input);


                }
                else if (objTenderBO.Action.ToLower() == "update")
                    {
                    //Update
                    spParameters.Add("@TenderName", DbType.String, objTenderBO.TenderName, ParameterDirection.Input);
                    // Update identifies the row by Tender_Id and sends the descriptive fields from
                    // the caller, but it sends DBNull for @Status.
                    spParameters.Add("@Tender_Id", DbType.Int32, objTenderBO.Tender_Id, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, objTenderBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@AdvNo", DbType.String, objTenderBO.AdvNo, ParameterDirection.Input);
                    spParameters.Add("@TenderDes", DbType.String, objTenderBO.TenderDes, ParameterDirection.Input);
                    spParameters.Add("@ItemNo", DbType.String, objTenderBO.ItemNo, ParameterDirection.Input);
                    spParameters.Add("@ItemPrice", DbType.String, objTenderBO.ItemPrice, ParameterDirection.Input);
                    spParameters.Add("@OtherInfo", DbType.String, objTenderBO.OtherInfo, ParameterDirection.Input);
                    spParameters.Add("@Attachment", DbType.String, objTenderBO.Attachment, ParameterDirection.Input);
                    spParameters.Add("@Status", DbType.String, DBNull.Value, ParameterDirection.Input);

                    // Parsed the same way as in save, so the same format rule and FormatException
                    // path apply.
                    DateTime? parsedDate = DateTime.ParseExact(objTenderBO.LastDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);

                    spParameters.Add("@LastDate", DbType.String, parsedDate?.ToString("yyyy-MM-dd"), ParameterDirection.Input);



                }
                else if (objTenderBO.Action.ToLower() == "delete")
                    {
                    //Delete
                    spParameters.Add("@TenderName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // Delete carries only Tender_Id and BranchId, and every descriptive field goes
                    // as DBNull.
                    spParameters.Add("@Tender_Id", DbType.Int32, objTenderBO.Tender_Id, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, objTenderBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@AdvNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@TenderDes", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ItemNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ItemPrice", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@OtherInfo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Attachment", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Status", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@LastDate", DbType.String, DBNull.Value, ParameterDirection.Input);

                }
                else if (objTenderBO.Action.ToLower() == "updatestatus")
                    {
                    //UPDATESTATUS
                    spParameters.Add("@TenderName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // Besides the two ids, Status is the only caller value this branch carries.
                    spParameters.Add("@Tender_Id", DbType.Int32, objTenderBO.Tender_Id, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, objTenderBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@AdvNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@TenderDes", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ItemNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ItemPrice", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@OtherInfo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Attachment", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Status", DbType.String, objTenderBO.Status, ParameterDirection.Input);
                    spParameters.Add("@LastDate", DbType.String, DBNull.Value, ParameterDirection.Input);

                }
                    else if (objTenderBO.Action.ToLower() == "get")
                    {
                    // Get sends only BranchId from the caller; @Tender_Id goes as DBNull even if
                    // the caller set it.
                    spParameters.Add("@TenderName", DbType.String, DBNull.Value, ParameterDirection.Input);
                        spParameters.Add("@Tender_Id", DbType.Int32,DBNull.Value , ParameterDirection.Input);
                        spParameters.Add("@BranchId", DbType.Int32, objTenderBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@AdvNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@TenderDes", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ItemNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ItemPrice", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@OtherInfo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Attachment", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Status", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@LastDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // Both outputs are registered after the inputs and read back by name once
                // ExecuteDataSet returns.
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SaveUpdateGettb_Tender", dataSetTransaction, arrTables, spParameters);

                string resultCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string resultMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                // Built fresh for each call, so rows from one call never appear in another.
                List<TenderBO> objTenderBOList = new List<TenderBO>();
                if (dataSetTransaction != null)
                {
                    // Rows are mapped only when exactly one result set comes back. Zero or several
                    // result sets give a response with the codes, RecordCount 0 and a null
                    // responseObject. One result set with no rows gives an empty list and
                    // RecordCount 0, which differs from the null case.
                    if (dataSetTransaction.Tables.Count == 1)
                    {

                        foreach (DataRow row in dataSetTransaction.Tables[0].Rows)
                        {
                            // Every listed column must exist in the result set, or the row indexer
                            // throws into the catch. Convert.ToInt32 on a DBNull Tender_Id or
                            // BranchId throws InvalidCastException, while Convert.ToString turns
                            // DBNull text columns into empty strings. CreateOn and LastDate hold
                            // whatever Convert.ToString makes of the database value and are not
                            // reformatted to the dd-MM-yyyy input shape.
                            objTenderBOList.Add(new TenderBO()
                            {

                                Tender_Id = Convert.ToInt32(row["Tender_Id"]),
                                BranchId = Convert.ToInt32(row["BranchId"]),
                                BranchName = Convert.ToString(row["BranchName"]),
                                TenderName = Convert.ToString(row["TenderName"]),
                                TenderDes = Convert.ToString(row["TenderDes"]),
                                AdvNo = Convert.ToString(row["AdvNo"]),
                                ItemNo = Convert.ToString(row["ItemNo"]),
                                ItemPrice = Convert.ToString(row["ItemPrice"]),
                                OtherInfo = Convert.ToString(row["OtherInfo"]),
                                Attachment = Convert.ToString(row["Attachment"]),
                                Status = Convert.ToString(row["Status"]),
                                CreateOn = Convert.ToString(row["CreateOn"]),
                                LastDate = Convert.ToString(row["LastDate"])

                            });
                        }
                        response = new ResponseTenderBO();
                        response.responseCode = resultCode;
                        response.responseMessage = resultMessage;
                        // RecordCount equals the number of rows just mapped into the list.
                        response.RecordCount = dataSetTransaction.Tables[0].Rows.Count;
                        response.responseObject = objTenderBOList;
                    }
                    else
                    {
                        response = new ResponseTenderBO();
                        response.responseCode = resultCode;
                        response.responseMessage = resultMessage;
                        response.RecordCount = 0;
                        response.responseObject = null;
                    }

                }

                return response;

            }
            catch (Exception ex)
            {

                // Code "0" with the exception text covers every failure above, including bad
                // dates, missing columns and database errors. RecordCount is not set on this path.
                response = new ResponseTenderBO();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;

                return response;
            }
        }



        /// <summary>
        /// Loads applications through gettb_Tender_AppliedCompany, filtered by the caller's
        /// BranchId and Tender_Id, and expects two result sets. The first becomes
        /// TenderListWithAppliedandCompanyDetails and the second TenderListanother. Both lists are
        /// wrapped in a single TenderBO, which is the only element of responseObject.
        /// </summary>
        public ResponseTenderBO gettb_Tender_AppliedCompany(TenderBO objTenderBO)
        {
            // Created up front and filled in place on success; the catch replaces it with a new
            // instance.
            ResponseTenderBO response = new ResponseTenderBO();

            try
            {
                Hashtable htTransaction = new Hashtable();

                // Same connection-string lookup as SaveUpdateGetTender, with the same failure
                // outside a web request.
                CommandExecutor commandExecutor = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dataSetTransaction = new DataSet();

                string[] arrTables = { "TableDetail", "TableDetails2" };

                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);

                spParameters.Add("@BranchId", DbType.Int32, objTenderBO.BranchId, ParameterDirection.Input);
                spParameters.Add("@Tender_Id", DbType.Int32, objTenderBO.Tender_Id, ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "gettb_Tender_AppliedCompany", dataSetTransaction, arrTables, spParameters);

                string resultCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string resultMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));

                List<TenderListWithAppliedandCompanyDetails> objTenderListWithAppliedandCompanyDetails = new List<TenderListWithAppliedandCompanyDetails>();
                List<TenderListanother> objTenderListanother = new List<TenderListanother>();
                if (dataSetTransaction != null)
                {
                    // Tables[0] and Tables[1] are indexed without checking Tables.Count. If the
                    // procedure returns fewer than two result sets, IndexOutOfRangeException is
                    // raised and the catch reports it as code "0". An empty first table just
                    // leaves its list empty.
                    if (dataSetTransaction.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in dataSetTransaction.Tables[0].Rows)
                        {
                            // The first set's mapping also reads TenderPrice and EstCompleteTime.
                            // Only Tender_Id goes through Convert.ToInt32 and so fails on DBNull;
                            // every other column, including Tender_Applied_Id and Company_Reg_Id,
                            // is kept as text.
                            objTenderListWithAppliedandCompanyDetails.Add(new TenderListWithAppliedandCompanyDetails()
                            {
                                Tender_Id = Convert.ToInt32(row["Tender_Id"]),
                                TenderName = Convert.ToString(row["TenderName"]),
                                TenderDes = Convert.ToString(row["TenderDes"]),
                                AdvNo = Convert.ToString(row["AdvNo"]),
                                ItemNo = Convert.ToString(row["ItemNo"]),
                                ItemPrice = Convert.ToString(row["ItemPrice"]),
                                OtherInfo = Convert.ToString(row["OtherInfo"]),
                                Attachment = Convert.ToString(row["Attachment"]),
                                tenderStatus = Convert.ToString(row["tenderStatus"]),
                                CreateOn = Convert.ToString(row["CreateOn"]),
                                LastDate = Convert.ToString(row["LastDate"]),
                                Tender_Applied_Id = Convert.ToString(row["Tender_Applied_Id"]),
                                TenderPrice = Convert.ToString(row["TenderPrice"]),
                                EstCompleteTime = Convert.ToString(row["EstCompleteTime"]),
                                AppliedCompanyStatus = Convert.ToString(row["AppliedCompanyStatus"]),
                                Company_Reg_Id = Convert.ToString(row["Company_Reg_Id"]),
                                Company_Name = Convert.ToString(row["Company_Name"]),
                                Company_Type = Convert.ToString(row["Company_Type"]),
                                Owner_Name = Convert.ToString(row["Owner_Name"]),
                                GST = Convert.ToString(row["GST"]),
                                PAN = Convert.ToString(row["PAN"]),
                                TAN = Convert.ToString(row["TAN"]),
                                MobilleNo = Convert.ToString(row["MobilleNo"]),
                                Email = Convert.ToString(row["Email"]),
                                Address = Convert.ToString(row["Address"]),
                                HeadOffice = Convert.ToString(row["HeadOffice"]),
                                username = Convert.ToString(row["username"]),
                                CompanyStatus = Convert.ToString(row["CompanyStatus"])
                            });
                        }
                    }

                    // Ensure there are rows in the second table (TableDetails2)
                    if (dataSetTransaction.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow row in dataSetTransaction.Tables[1].Rows)
                        {
                            // Rows of the second set are read with the same columns except
                            // TenderPrice and EstCompleteTime, which this mapping neither reads
                            // nor requires.
                            objTenderListanother.Add(new TenderListanother()
                            {
                                Tender_Id = Convert.ToInt32(row["Tender_Id"]),
                                TenderName = Convert.ToString(row["TenderName"]),
                                TenderDes = Convert.ToString(row["TenderDes"]),
                                AdvNo = Convert.ToString(row["AdvNo"]),
                                ItemNo = Convert.ToString(row["ItemNo"]),
                                ItemPrice = Convert.ToString(row["ItemPrice"]),
                                OtherInfo = Convert.ToString(row["OtherInfo"]),
                                Attachment = Convert.ToString(row["Attachment"]),
                                tenderStatus = Convert.ToString(row["tenderStatus"]),
                                CreateOn = Convert.ToString(row["CreateOn"]),
                                LastDate = Convert.ToString(row["LastDate"]),
                                Tender_Applied_Id = Convert.ToString(row["Tender_Applied_Id"]),
                                AppliedCompanyStatus = Convert.ToString(row["AppliedCompanyStatus"]),
                                Company_Reg_Id = Convert.ToString(row["Company_Reg_Id"]),
                                Company_Name = Convert.ToString(row["Company_Name"]),
                                Company_Type = Convert.ToString(row["Company_Type"]),
                                Owner_Name = Convert.ToString(row["Owner_Name"]),
                                GST = Convert.ToString(row["GST"]),
                                PAN = Convert.ToString(row["PAN"]),
                                TAN = Convert.ToString(row["TAN"]),
                                MobilleNo = Convert.ToString(row["MobilleNo"]),
                                Email = Convert.ToString(row["Email"]),
                                Address = Convert.ToString(row["Address"]),
                                HeadOffice = Convert.ToString(row["HeadOffice"]),
                                username = Convert.ToString(row["username"]),
                                CompanyStatus = Convert.ToString(row["CompanyStatus"])
                            });
                        }
                    }
                    // Both lists go into one TenderBO so the response holds them side by side.
                    // Either list may be empty, but neither is null on this path.
                    List<TenderBO> objTenderBOList1 = new List<TenderBO>();
                    objTenderBOList1.Add(new TenderBO()
                    {
                        TenderListWithAppliedandCompanyDetails = objTenderListWithAppliedandCompanyDetails,
                        TenderListanother = objTenderListanother
                    });
                    response.responseCode = resultCode;
                    response.responseMessage = resultMessage;
                    // RecordCount reflects only the first result set. For example, 3 rows in the
                    // first set and 5 in the second give RecordCount 3.
                    response.RecordCount = dataSetTransaction.Tables[0].Rows.Count;
                    response.responseObject = objTenderBOList1;
                }
                
                
                else
                {
                    response = new ResponseTenderBO();
                    response.responseCode = "0";
                    response.responseMessage = "Record not found";
                    response.RecordCount = 0;
                    response.responseObject = null;
                    return response;


                }
            }
            catch (Exception ex)
            {
                // As in the other methods, every failure becomes code "0" with the exception
                // message and a null responseObject.
                response = new ResponseTenderBO();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;

                return response;
            }





            // The success path leaves the try without returning and reaches this line with the
            // response filled above.
            return response;

        }


        /// <summary>
        /// Runs SaveUpdateGetTender_News for the first entry of objTenderBO.TenderNews. A null or
        /// empty TenderNews list throws before the stored procedure runs and returns code "0". Save
        /// and update fill the news fields from that entry. Any other Action sends only BranchId
        /// and CategoryCode, with the rest as DBNull.
        /// </summary>
        public ResponseTenderBO SaveUpdateGetTender_News(TenderBO objTenderBO)
        {
            ResponseTenderBO response = null;


            try

            {
                Hashtable htTransaction = new Hashtable();
                CommandExecutor commandExecutor = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dataSetTransaction = new DataSet();

                string[] arrTables = { "tendernews" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);

                spParameters.Add("@Action", DbType.String, objTenderBO.Action, ParameterDirection.Input);
                // Added before the branch, so every action, including the fallback, sends the
                // first entry's CategoryCode.
                spParameters.Add("@CategoryCode", DbType.Int32, objTenderBO.TenderNews[0].CategoryCode, ParameterDirection.Input);


                // Only TenderNews[0] is read; later entries in the list are ignored.
                if (objTenderBO.Action.ToLower() == "save")
                {
                    spParameters.Add("@BranchId", DbType.Int32, objTenderBO.TenderNews[0].BranchId, ParameterDirection.Input);

                    spParameters.Add("@Tender_News_ID", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Title", DbType.String, objTenderBO.TenderNews[0].Title, ParameterDirection.Input);
                    spParameters.Add("@Des", DbType.String, objTenderBO.TenderNews[0].Des, ParameterDirection.Input);
                    // Date follows the same dd-MM-yyyy to yyyy-MM-dd rule as the tender LastDate,
                    // and a FormatException ends in the catch.
                    DateTime? parsedDate = DateTime.ParseExact(objTenderBO.TenderNews[0].Date, "dd-MM-yyyy", CultureInfo.InvariantCulture);


                    spParameters.Add("@Date", DbType.String, parsedDate?.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    spParameters.Add("@Status", DbType.String, objTenderBO.TenderNews[0].Status, ParameterDirection.Input);



                }
                else if (objTenderBO.Action.ToLower() == "update")
                {
                    //Update
                    spParameters.Add("@BranchId", DbType.Int32, objTenderBO.TenderNews[0].BranchId, ParameterDirection.Input);
                    // Update is the only branch that sends a Tender_News_ID; save and the fallback
                    // send DBNull.
                    spParameters.Add("@Tender_News_ID", DbType.Int32, objTenderBO.TenderNews[0].Tender_News_ID, ParameterDirection.Input);
                    spParameters.Add("@Title", DbType.String, objTenderBO.TenderNews[0].Title, ParameterDirection.Input);
                    spParameters.Add("@Des", DbType.String, objTenderBO.TenderNews[0].Des, ParameterDirection.Input);
                    DateTime? parsedDate1 = DateTime.ParseExact(objTenderBO.TenderNews[0].Date, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    spParameters.Add("@Date", DbType.String, parsedDate1?.ToString("yyyy-MM-dd"), ParameterDirection.Input);

                  
                    spParameters.Add("@Status", DbType.String, objTenderBO.TenderNews[0].Status, ParameterDirection.Input);


                }
                else
                {
                    
                    // Fallback for every Action value other than save and update.
                    spParameters.Add("@BranchId", DbType.Int32, objTenderBO.TenderNews[0].BranchId, ParameterDirection.Input);
                    spParameters.Add("@Tender_News_ID", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Title", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Des", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Date", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Status", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SaveUpdateGetTender_News", dataSetTransaction, arrTables, spParameters);

                string resultCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string resultMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                List<TenderNews> objTenderNewsList = new List<TenderNews>();

                if (dataSetTransaction != null)
                {
                    // Same rule as SaveUpdateGetTender: rows are mapped only when exactly one
                    // result set comes back, and otherwise responseObject is null with RecordCount
                    // 0.
                    if (dataSetTransaction.Tables.Count == 1)
                    {

                        foreach (DataRow row in dataSetTransaction.Tables[0].Rows)
                        {
                            // Tender_News_ID, BranchId and CategoryCode go through Convert.ToInt32
                            // and throw on DBNull. Date comes back as converted text, not in the
                            // dd-MM-yyyy input shape.
                            objTenderNewsList.Add(new TenderNews()
                            {

                                Tender_News_ID = Convert.ToInt32(row["Tender_News_ID"]),
                                BranchId = Convert.ToInt32(row["BranchId"]),
                                Title = Convert.ToString(row["Title"]),
                                BranchName = Convert.ToString(row["BranchName"]),
                                Des = Convert.ToString(row["Des"]),
                                Date = Convert.ToString(row["Date"]),
                                Status = Convert.ToString(row["Status"]),
                                CategoryCode = Convert.ToInt32(row["CategoryCode"]),
                                
                            });
                        }
                        response = new ResponseTenderBO();
                        // The news list is wrapped in a single TenderBO inside a one-element list,
                        // so callers find the rows on that object's TenderNews.
                        List<TenderBO> objTenderBO1 = new List<TenderBO>();
                        objTenderBO1.Add(new TenderBO()
                        {
                            TenderNews = objTenderNewsList
                        });
                        response.responseCode = resultCode;
                        response.responseMessage = resultMessage;
                        // Counts the news rows mapped above.
                        response.RecordCount = dataSetTransaction.Tables[0].Rows.Count;
                        response.responseObject = objTenderBO1;
                    }
                    else
                    {
                        response = new ResponseTenderBO();
                        response.responseCode = resultCode;
                        response.responseMessage = resultMessage;
                        response.RecordCount = 0;
                        response.responseObject = null;
                    }

                }

                return response;

            }
            catch (Exception ex)
            {

                // Parse, column and database failures all end here as code "0" with the exception
                // message.
                response = new ResponseTenderBO();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;

                return response;
            }
        }


    }
}
