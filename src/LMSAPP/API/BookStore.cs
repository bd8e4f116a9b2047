/*
 * Reads and writes library records (books, newspapers, magazines, vendors, barcodes and reports)
 * by calling SQL Server stored procedures and turning their results into ResponseBookMaster
 * objects. Each public method reads the connection string from the application-wide "Setting"
 * table, fills an SpParameters list from the BookMaster request, runs one procedure through
 * CommandExecutor, then reads back the @rcode and @rmessage outputs. Read methods copy the rows of
 * a single returned table into BookMaster or list objects. Most write methods return an empty
 * list. Exceptions are caught and returned as a response instead of thrown, so callers must check
 * responseCode.
 */
namespace BusinessLayer.LMSAPP.API
{
    using BusinessLayer.LMSAPP.BO;
    using Newtonsoft.Json;
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.Linq;
    using System.Web;
    using System.Collections.Generic;
    using System.Collections;
    using System.Net.Http;
    using System.Security.Cryptography;
    using dal;
    using System.Data.SqlClient;
    using System.Reflection;
    using System.Configuration;

    /// <summary>
    /// Its methods keep no state between calls: each call builds its own executor, parameter list,
    /// DataSet and result list. One instance can therefore serve every request. Every method reads
    /// HttpContext.Current, so it must run inside an ASP.NET request. Outside one,
    /// HttpContext.Current is null and the first line in the try throws. The catch then turns that
    /// into a failure response rather than an exception.
    /// </summary>
    public class BookStore
    {
        #region Static Action Method
        /// <summary>
        /// Backing field for _getInstance. It stays null until the getter first runs and then keeps
        /// the same object for the life of the AppDomain, because it is static.
        /// </summary>
        private static BookStore bookstore;
        /// <summary>
        /// Returns the cached BookStore and creates it on the first read. Later reads return that
        /// same object, so callers can reach the methods without constructing the class themselves.
        /// </summary>
        public static BookStore _getInstance
        {
            get
            {

                // The instance is created only when none exists yet. Nothing in BookStore depends
                // on per-instance state, so every call through the returned object behaves the
                // same.
                if (bookstore == null)
                {
                    bookstore = new BookStore();
                }
                return bookstore;
            }
        }
        #endregion
        List<BookMaster> objBookList { get; set; }              
        /// <summary>
        /// Lists books through usp_BindBooks1, passing BookID, SchoolId and BranchId unchanged from
        /// the request. The response carries the procedure's own status code and message plus the
        /// mapped list. That list is empty, not null, when the procedure returns no rows or returns
        /// other than exactly one table. A null responseObject means the catch ran: code "0" with
        /// the exception text.
        /// </summary>
        public ResponseBookMaster GetBook(BookMaster bookMaster)
        {
            try
            {
                Hashtable htUser = new Hashtable();
                // Application["Setting"] must be a Hashtable with a string under
                // "ConnectionString". It is looked up on every call, so a changed value in
                // application state applies to the next call. If the entry is missing or
                // HttpContext.Current is null, this line throws before any database work and the
                // method returns code "0".
                CommandExecutor objCommand = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                // Only names the table that ExecuteDataSet creates inside dsUser. The mapping
                // below reads Tables[0] by index, so this name has no effect on which columns are
                // read.
                string strTableName = "AppAccess";
                SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);
                // The three inputs go in as Int64 here. The write methods below send SchoolId and
                // BranchId as Int32 from the same BookMaster properties, so values above Int32
                // range would behave differently between reads and writes.
                objSQLParameters.Add("@bookid", DbType.Int64, bookMaster.BookID, ParameterDirection.Input);
                objSQLParameters.Add("@SchoolId", DbType.Int64, bookMaster.SchoolId, ParameterDirection.Input);
                objSQLParameters.Add("@BranchId", DbType.Int64, bookMaster.BranchId, ParameterDirection.Input);                
                // The procedure reports success or failure through these two outputs instead of by
                // throwing. They are read back after execution whether or not rows came back, and
                // are passed to the caller unchanged.
                objSQLParameters.Add("@rcode", DbType.Int32, 0, ParameterDirection.Output);
                objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                // Runs the procedure and fills dsUser with its result sets. The first result set
                // is named after strTableName. The output parameters are only read after this call
                // returns.
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "usp_BindBooks1", dsUser, new String[] { strTableName }, objSQLParameters);
                // Convert.ToString turns a null into "", so rc and rm are never null. A returned
                // code of 1, for example, reaches the caller as the text "1".
                string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));    
                // Created before any rows are checked, so a successful call with no rows still
                // returns an empty list. Callers can then tell "no data" (empty list) from
                // "failure" (null).
                List<BookMaster> objBookList = new List<BookMaster>();
                // dsUser is created in this method and never reassigned to null, so the outer test
                // always passes. The inner test is the one that decides whether rows are mapped.
                if (dsUser != null)
                {
                    // Rows are mapped only when the procedure returned exactly one result set.
                    // With zero or two result sets nothing is mapped, and the caller still gets rc
                    // and rm with an empty list.
                    if ((dsUser != null) && (dsUser.Tables.Count == 1))
                    {
                       
                        // Each returned row becomes one BookMaster, in the order the procedure
                        // returned them. No sorting or de-duplication happens here.
                        foreach (DataRow Books in dsUser.Tables[0].Rows)
                        {
                            // Column lookups fall back to a case-insensitive match, so
                            // "LIBRARYSUBJECT" or "BOOKTYPE" match whatever case the procedure
                            // uses. String columns holding NULL become "". A NULL in Price,
                            // AccessionNumber, Status, BookID or IsActive makes Convert throw
                            // InvalidCastException, and the whole call returns code "0" with no
                            // rows at all. The BookStatus column lands in BookStatus1 and
                            // LIBRARYSUBJECT in Subject.
                            objBookList.Add(new BookMaster
                            {                               
                                UniqueBarcodeNo = Convert.ToString(Books["UniqueBarcodeNo"]),
                                Title = Convert.ToString(Books["Title"]),
                                Author = Convert.ToString(Books["Author"]),
                                Publisher = Convert.ToString(Books["Publisher"]),
                                BookStatus1 = Convert.ToString(Books["BookStatus"]),
                                Subject = Convert.ToString(Books["LIBRARYSUBJECT"]),
                                SubSubject = Convert.ToString(Books["LIBRARYSUBSUBJECT"]),
                                BookType = Convert.ToString(Books["BOOKTYPE"]),
                                Volume = Convert.ToString(Books["Volume"]),
                                Pages = Convert.ToString(Books["Pages"]),
                                Edition = Convert.ToString(Books["Edition"]),
                                Price = Convert.ToDecimal(Books["Price"]),
                                location = Convert.ToString(Books["location"]),
                                PurchaseDate = Convert.ToString(Books["BookPurchasedate"]),
                                AccessionDate = Convert.ToString(Books["AccessionDate"]),
                                AccessionNumber = Convert.ToInt32(Books["AccessionNumber"]),
                                AccessionNo = Convert.ToString(Books["AccessionNo"]),
                                DamageDescription = Convert.ToString(Books["DamageDescription"]),
                                BranchName = Convert.ToString(Books["BranchName"]),
                                BookStatusSession = Convert.ToString(Books["BookStatusSession"]),
                                Status = Convert.ToInt32(Books["Status"]),
                                BookID = Convert.ToInt32(Books["BookID"]),
                                IsActive = Convert.ToBoolean(Books["IsActive"]),
                                LibraryType = Convert.ToString(Books["LibraryType"]),
                                CallNo = Convert.ToString(Books["CallNo"]),
                            });
                        }
                    }
                }

                // Success path: the code and message are whatever the procedure set. A non-success
                // code from the procedure still arrives here with whatever rows it returned.
                return new ResponseBookMaster
                {
                    responseCode = rc,
                    responseMessage = rm,
                    responseObject = objBookList
                };
       
            }
            catch (Exception e)
            {
                StackTrace stackTrace = new System.Diagnostics.StackTrace();
                // Failure path. Any exception, from the database, a missing column or a NULL in a
                // typed column, is reported as code "0" with the exception message. Rows already
                // converted are discarded because responseObject is null.
                return new ResponseBookMaster
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }
        }
        /// <summary>
        /// Same flow as GetBook, but calls usp_BindBooksByFilter and adds FilterCategory and
        /// FilterTxt as inputs. The row mapping also differs. It reads Source, BillNo and BillDate,
        /// and does not read BookStatusSession or CallNo. So each procedure must return exactly the
        /// columns its own mapping names, or the call fails with code "0".
        /// </summary>
        public ResponseBookMaster GetBookByFilter(BookMaster bookMaster)
        {
            try
            {
                Hashtable htUser = new Hashtable();
                CommandExecutor objCommand = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                string strTableName = "AppAccess";
                SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);
                objSQLParameters.Add("@bookid", DbType.Int64, bookMaster.BookID, ParameterDirection.Input);
                objSQLParameters.Add("@SchoolId", DbType.Int64, bookMaster.SchoolId, ParameterDirection.Input);
                objSQLParameters.Add("@BranchId", DbType.Int64, bookMaster.BranchId, ParameterDirection.Input);
                // Category and text are sent as given, with no trimming or case change. Any
                // matching rules are decided inside the procedure.
                objSQLParameters.Add("@FilterCategory", DbType.String, bookMaster.FilterCategory, ParameterDirection.Input);
                objSQLParameters.Add("@FilterTxt", DbType.String, bookMaster.FilterTxt, ParameterDirection.Input);
                objSQLParameters.Add("@rcode", DbType.Int32, 0, ParameterDirection.Output);
                objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "usp_BindBooksByFilter", dsUser, new String[] { strTableName }, objSQLParameters);
                string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));
                List<BookMaster> objBookList = new List<BookMaster>();
                if (dsUser != null)
                {
                    if ((dsUser != null) && (dsUser.Tables.Count == 1))
                    {                        
                        foreach (DataRow Books in dsUser.Tables[0].Rows)
                        {
                            // Besides the shared book columns, this mapping needs Source, BillNo
                            // and BillDate in the result. BillDate is kept as text produced by
                            // Convert.ToString, so a date column is formatted in the server
                            // process's current culture.
                            objBookList.Add(new BookMaster
                            {
                                UniqueBarcodeNo = Convert.ToString(Books["UniqueBarcodeNo"]),
                                Title = Convert.ToString(Books["Title"]),
                                Author = Convert.ToString(Books["Author"]),
                                Publisher = Convert.ToString(Books["Publisher"]),
                                BookStatus1 = Convert.ToString(Books["BookStatus"]),
                                Subject = Convert.ToString(Books["LIBRARYSUBJECT"]),
                                SubSubject = Convert.ToString(Books["LIBRARYSUBSUBJECT"]),
                                BookType = Convert.ToString(Books["BOOKTYPE"]),
                                Volume = Convert.ToString(Books["Volume"]),
                                Pages = Convert.ToString(Books["Pages"]),
                                Edition = Convert.ToString(Books["Edition"]),
                                Price = Convert.ToDecimal(Books["Price"]),
                                location = Convert.ToString(Books["location"]),
                                PurchaseDate = Convert.ToString(Books["BookPurchasedate"]),
                                AccessionDate = Convert.ToString(Books["AccessionDate"]),
                                AccessionNumber = Convert.ToInt32(Books["AccessionNumber"]),
                                DamageDescription = Convert.ToString(Books["DamageDescription"]),
                                BranchName = Convert.ToString(Books["BranchName"]),
                                Status = Convert.ToInt32(Books["Status"]),
                                BookID = Convert.ToInt32(Books["BookID"]),
                                IsActive = Convert.ToBoolean(Books["IsActive"]),
                                LibraryType = Convert.ToString(Books["LibraryType"]),
                                AccessionNo = Convert.ToString(Books["AccessionNo"]),
                                Source = Convert.ToString(Books["Source"]),
                                BillNo = Convert.ToString(Books["BillNo"]),
                                BillDate = Convert.ToString(Books["BillDate"]),
                            });
                        }
                    }
                }

                // The response shape matches GetBook's: procedure status plus a possibly empty
                // list.
                return new ResponseBookMaster
                {
                    responseCode = rc,
                    responseMessage = rm,
                    responseObject = objBookList
                };

            }
            catch (Exception e)
            {
                StackTrace stackTrace = new System.Diagnostics.StackTrace();
                // Same failure convention as the other read methods: code "0", the exception
                // message and a null list.
                return new ResponseBookMaster
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }
        }

        public ResponseBookMaster InsertUpdateDeleteBook(BookMaster bookMaster)
        {
            // Created before the try so the catch can write its code and message onto an existing
            // object. The method then always returns a non-null response.
            ResponseBookMaster response = new ResponseBookMaster();
            try
            {
                Hashtable htUser = new Hashtable();
                // Read once and shared by the executor and the SqlConnection below, so both point
                // at the same database.
                string constr = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor objCommand = new CommandExecutor(constr, true);
                // These stamp the caller's BookMaster, so the caller sees CreatedOn and CreatedBy
                // changed after the call. If InsertedUserID cannot be converted to Int64, the
                // exception reaches the catch and the result is "Error".
                bookMaster.CreatedOn = System.DateTime.Now;
                bookMaster.CreatedBy = Convert.ToInt64(bookMaster.InsertedUserID);
                // The using block disposes conn when the block ends, including when an exception
                // leaves it. The procedure itself runs through objCommand.
                using (SqlConnection conn = new SqlConnection(constr))
                {
                    SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);
                    // Action is lowercased before sending, so "Insert" and "INSERT" both reach the
                    // procedure as "insert". A null Action throws NullReferenceException here,
                    // which becomes an "Error" response before any database call.
                    objSQLParameters.Add("@calltype", DbType.String, bookMaster.Action.ToLower(), ParameterDirection.Input);
                    objSQLParameters.Add("@bookid", DbType.Int64, bookMaster.BookID, ParameterDirection.Input);
                    objSQLParameters.Add("@title", DbType.String, bookMaster.Title, ParameterDirection.Input);
                    objSQLParameters.Add("@author", DbType.String, bookMaster.Author, ParameterDirection.Input);
                    objSQLParameters.Add("@Publisher", DbType.String, bookMaster.Publisher, ParameterDirection.Input);
                    objSQLParameters.Add("@subject", DbType.String, bookMaster.Subject, ParameterDirection.Input);
                    objSQLParameters.Add("@SubSubject", DbType.String, bookMaster.SubSubject, ParameterDirection.Input);

                    objSQLParameters.Add("@BookType", DbType.String, bookMaster.BookType, ParameterDirection.Input);
                    objSQLParameters.Add("@pages", DbType.String, bookMaster.Pages, ParameterDirection.Input);
                    objSQLParameters.Add("@volume", DbType.String, bookMaster.Volume, ParameterDirection.Input);
                    objSQLParameters.Add("@edition", DbType.String, bookMaster.Edition, ParameterDirection.Input);
                    // Price goes as Decimal, matching the Convert.ToDecimal used when reading it
                    // back. Rounding or scale limits are set by the procedure's parameter
                    // definition.
                    objSQLParameters.Add("@price", DbType.Decimal, bookMaster.Price, ParameterDirection.Input);
                    // PurchaseDate is read back into BookMaster as text by the read methods but is
                    // sent here typed as Date. Its value must therefore be convertible to a date
                    // when the command runs.
                    objSQLParameters.Add("@PurchaseDate", DbType.Date, bookMaster.PurchaseDate, ParameterDirection.Input);
                    objSQLParameters.Add("@status", DbType.Int32, bookMaster.StatusID, ParameterDirection.Input);
                    objSQLParameters.Add("@damagedescription", DbType.String, bookMaster.DamageDescription, ParameterDirection.Input);
                    objSQLParameters.Add("@loggedinuser", DbType.Int32, bookMaster.InsertedUserID, ParameterDirection.Input);
                    objSQLParameters.Add("@SchoolId", DbType.Int32, bookMaster.SchoolId, ParameterDirection.Input);
                    objSQLParameters.Add("@BranchId", DbType.Int32, bookMaster.BranchId, ParameterDirection.Input);
                    objSQLParameters.Add("@BookStatus", DbType.String, bookMaster.BookStatus1, ParameterDirection.Input);
                    objSQLParameters.Add("@BookStatusId", DbType.Int32, bookMaster.BookStatusId, ParameterDirection.Input);
                    objSQLParameters.Add("@publisherId", DbType.Int32, bookMaster.publisherId, ParameterDirection.Input);
                    objSQLParameters.Add("@location", DbType.String, bookMaster.location, ParameterDirection.Input);
                    objSQLParameters.Add("@AccessionDate", DbType.Date, bookMaster.AccessionDate, ParameterDirection.Input);
                    // AccessionNumber is sent as Int64 here but read back with Convert.ToInt32 by
                    // the read methods. A stored value above Int32 range would save but then fail
                    // on read with an OverflowException, which reaches the read method's catch and
                    // returns code "0".
                    objSQLParameters.Add("@AccessionNumber", DbType.Int64, bookMaster.AccessionNumber, ParameterDirection.Input);
                    objSQLParameters.Add("@LibraryType", DbType.String, bookMaster.LibraryType, ParameterDirection.Input);
                    objSQLParameters.Add("@Quantity", DbType.Int32, bookMaster.Quantity, ParameterDirection.Input);                    
                    // Output parameter carrying the procedure's result code. As with @rmessage,
                    // its value is read back only after ExecuteDBQuery returns.
                    objSQLParameters.Add("@rcode", DbType.Int32, 1, ParameterDirection.Output);
                    objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                    // ExecuteDBQuery runs the procedure without filling a DataSet. Any rows the
                    // procedure selects are ignored, and only the two outputs come back.
                    objCommand.ExecuteDBQuery(CommandType.StoredProcedure, "usp_InsertUpdateDeleteBook2", objSQLParameters);

                    // If the procedure leaves the outputs unset, Convert.ToString gives "" for a
                    // null value and that empty code is passed through.
                    string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                    string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));

                    // The write returns an empty list, so responseObject is non-null on success. A
                    // caller can still tell it apart from the catch path by the code.
                    List<BookMaster> objBookList = new List<BookMaster>();
                    response = new ResponseBookMaster();
                    response.responseCode = rc;
                    response.responseMessage = rm;
                    response.responseObject = objBookList;
                    // Closing here and disposing at the end of the using block are both harmless
                    // on a closed connection.
                    conn.Close();
                }
            }
            catch (Exception e)
            {
                // "Error" marks a failure from this method. The read methods use "0" for the same
                // situation.
                response.responseCode = "Error";
                response.responseMessage = e.Message;
                // SQL Server phrases unique-constraint failures as "Violation of UNIQUE KEY
                // constraint ...", so this swaps in a user-readable message for that case only. A
                // primary-key violation ("Violation of PRIMARY KEY") or a unique-index violation
                // ("Cannot insert duplicate key row ...") keeps the raw server text.
                if (e.Message.Contains("Violation of UNIQUE KEY"))
                {
                    response.responseMessage = "Duplicate value is not allowed in book ISBN No. and Barcode, Please check for duplicate record.";
                }
            }

            return response;

        }
        /// <summary>
        /// Looks up a book by one ISBN-or-barcode string within a school and branch via
        /// usp_BindBooksByISBNBarCode. The mapping also reads issue details (student, action type,
        /// issue date), so the result describes both the copy and its current lending state as the
        /// procedure reports them.
        /// </summary>
        public ResponseBookMaster GetBookByISBNBarcode(BookMaster bookMaster)
        {
            try
            {
                Hashtable htUser = new Hashtable();
                CommandExecutor objCommand = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                string strTableName = "tblBooks";
                SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);

                // One string carries either identifier. Which column it is matched against is
                // decided inside the procedure.
                objSQLParameters.Add("@IsbnBarcode", DbType.String, bookMaster.ISBNBarcode, ParameterDirection.Input);
                objSQLParameters.Add("@Schoolid", DbType.Int64, bookMaster.SchoolId, ParameterDirection.Input);
                objSQLParameters.Add("@BranchId", DbType.Int64, bookMaster.BranchId, ParameterDirection.Input);
                
                objSQLParameters.Add("@rcode", DbType.Int32, 0, ParameterDirection.Output);
                objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "usp_BindBooksByISBNBarCode", dsUser, new String[] { strTableName }, objSQLParameters);

                string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));
                List<BookMaster> objBookList = new List<BookMaster>();
             
                if (dsUser != null)
                {         
                    if ((dsUser != null) && (dsUser.Tables.Count == 1))
                    {
                        foreach (DataRow Books in dsUser.Tables[0].Rows)
                        {
                            // CreatedOn, IssueDate, StudentID, ActionTypeID and Class are
                            // converted to typed values, so a NULL in any of them throws and the
                            // call returns code "0". SchoolId and BranchId are overwritten from
                            // BookSchoolId and BookBranchId. The returned objects therefore carry
                            // the book's own school and branch, which need not equal the values in
                            // the request.
                            objBookList.Add(new BookMaster
                            {
                                BookID = Convert.ToInt32(Books["BookID"]),
                                Author = Convert.ToString(Books["Author"]),
                                Class = Convert.ToInt32(Books["Class"]),
                                ISBNNo = Convert.ToString(Books["ISBNNo"]),
                                UniqueBarcodeNo = Convert.ToString( Books["UniqueBarcodeNo"]),
                                Pages = Convert.ToString(Books["Pages"]),
                                Volume = Convert.ToString( Books["Volume"]),
                                Edition = Convert.ToString(Books["Edition"]),
                                Price = Convert.ToDecimal(Books["Price"]),
                                Status = Convert.ToInt32(Books["Status"]),
                                DamageDescription = Convert.ToString(Books["DamageDescription"]),
                                IsActive = Convert.ToBoolean(Books["IsActive"]),
                                CreatedOn = Convert.ToDateTime(Books["CreatedOn"]),
                                BookStatusId = Convert.ToInt32(Books["BOOKSTATUSID"]),
                                AdmissionNo = Convert.ToString(Books["AdmissionNo"]),
                                SubjectName = Convert.ToString(Books["LIBRARYSUBJECT"]),
                                StatusName = Convert.ToString(Books["StatusName"]),

                                StudentID = Convert.ToInt32(Books["StudentID"]),
                                StudentClass = Convert.ToString(Books["StudentClass"]),
                                StudentName = Convert.ToString(Books["StudentName"]),
                                EnrollmentNo = Convert.ToString(Books["EnrollmentNo"]),
                                ActionTypeID = Convert.ToInt32(Books["ActionTypeID"]),
                                IssueDate = Convert.ToDateTime(Books["IssueDate"]),
                                Title = Convert.ToString(Books["Title"]),
                                SchoolId = Convert.ToInt32(Books["BookSchoolId"]),
                                BranchId = Convert.ToInt32(Books["BookBranchId"])

                            });
                        }
                    }
                }

                return new ResponseBookMaster
                {
                    responseCode = rc,
                    responseMessage = rm,
                    responseObject = objBookList
                };

            }
            catch (Exception e)
            {
                StackTrace stackTrace = new System.Diagnostics.StackTrace();
                return new ResponseBookMaster
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }
        }
        /// <summary>
        /// Fetches books for a range of ISBN/barcode values between ISBNBarcodeStart and
        /// ISBNBarcodeEnd through usp_GetBulkISBNBarCode. The mapping matches GetBookByISBNBarcode
        /// except that AdmissionNo is not read.
        /// </summary>
        public ResponseBookMaster GetBulkISBNBarCode(BookMaster bookMaster)
        {
            try
            {
                Hashtable htUser = new Hashtable();
                CommandExecutor objCommand = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                string strTableName = "tblBooks";
                SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);

                // Both range ends are sent as strings. How the range is compared, as text or as
                // numbers, is decided by the procedure.
                objSQLParameters.Add("@IsbnBarcodeStart", DbType.String, bookMaster.ISBNBarcodeStart, ParameterDirection.Input);
                objSQLParameters.Add("@IsbnBarcodeEnd", DbType.String, bookMaster.ISBNBarcodeEnd, ParameterDirection.Input);
                objSQLParameters.Add("@Schoolid", DbType.Int64, bookMaster.SchoolId, ParameterDirection.Input);
                objSQLParameters.Add("@BranchId", DbType.Int64, bookMaster.BranchId, ParameterDirection.Input);                

                objSQLParameters.Add("@rcode", DbType.Int32, 0, ParameterDirection.Output);
                objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "usp_GetBulkISBNBarCode", dsUser, new String[] { strTableName }, objSQLParameters);

                string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));
                List<BookMaster> objBookList = new List<BookMaster>();

                if (dsUser != null)
                {
                    if ((dsUser != null) && (dsUser.Tables.Count == 1))
                    {
                        foreach (DataRow Books in dsUser.Tables[0].Rows)
                        {
                            // The same NULL rule applies: typed columns such as IssueDate or
                            // StudentID must be non-NULL in every row, or the whole batch is lost
                            // to the catch.
                            objBookList.Add(new BookMaster
                            {
                                BookID = Convert.ToInt32(Books["BookID"]),
                                Author = Convert.ToString(Books["Author"]),
                                Class = Convert.ToInt32(Books["Class"]),
                                ISBNNo = Convert.ToString(Books["ISBNNo"]),
                                UniqueBarcodeNo = Convert.ToString(Books["UniqueBarcodeNo"]),
                                Pages = Convert.ToString(Books["Pages"]),
                                Volume = Convert.ToString(Books["Volume"]),
                                Edition = Convert.ToString(Books["Edition"]),
                                Price = Convert.ToDecimal(Books["Price"]),
                                Status = Convert.ToInt32(Books["Status"]),
                                DamageDescription = Convert.ToString(Books["DamageDescription"]),
                                IsActive = Convert.ToBoolean(Books["IsActive"]),
                                CreatedOn = Convert.ToDateTime(Books["CreatedOn"]),
                                BookStatusId = Convert.ToInt32(Books["BOOKSTATUSID"]),

                                SubjectName = Convert.ToString(Books["LIBRARYSUBJECT"]),
                                StatusName = Convert.ToString(Books["StatusName"]),

                                StudentID = Convert.ToInt32(Books["StudentID"]),
                                StudentClass = Convert.ToString(Books["StudentClass"]),
                                StudentName = Convert.ToString(Books["StudentName"]),
                                EnrollmentNo = Convert.ToString(Books["EnrollmentNo"]),
                                ActionTypeID = Convert.ToInt32(Books["ActionTypeID"]),
                                IssueDate = Convert.ToDateTime(Books["IssueDate"]),
                                Title = Convert.ToString(Books["Title"]),
                                SchoolId = Convert.ToInt32(Books["BookSchoolId"]),
                                BranchId = Convert.ToInt32(Books["BookBranchId"])

                            });
                        }
                    }
                }

                return new ResponseBookMaster
                {
                    responseCode = rc,
                    responseMessage = rm,
                    responseObject = objBookList
                };

            }
            catch (Exception e)
            {
                StackTrace stackTrace = new System.Diagnostics.StackTrace();
                return new ResponseBookMaster
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }
        }
        /// <summary>
        /// Bulk-inserts books from a spreadsheet-style list. It copies bookMaster.lstExcel2 into a
        /// DataTable, passes that as one structured (table-valued) parameter to
        /// usp_ImportBookByExcel, and returns the code and message. The code is also wrapped as a
        /// BookID in a one-item list. Unlike the other write methods, failures here return code
        /// "0", not "Error".
        /// </summary>
        public ResponseBookMaster ImportBook(BookMaster bookMaster)
        {
           // Starts null; both the success path and the catch assign a fresh response before
           // returning.
           ResponseBookMaster response = null;
            try
            {
                Hashtable htUser = new Hashtable();
                CommandExecutor objCommand = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                string strTableName = "BookMaster";
                SpParameters objSQLParameters = null;

                // Columns added by name only are typed as string, so every value below is
                // converted to text. The procedure's table type receives columns by position, so
                // this order must match the column order of the SQL table type.
                System.Data.DataTable dt = new System.Data.DataTable();
                dt.Columns.Add("IndexNo");
                dt.Columns.Add("Title");
                dt.Columns.Add("Author");
                dt.Columns.Add("ClassID");
                dt.Columns.Add("SubjectID");
                dt.Columns.Add("ISBNNo");
                dt.Columns.Add("UniqueBarcodeNo");
                dt.Columns.Add("Pages");
                dt.Columns.Add("Volume");
                dt.Columns.Add("Edition");
                dt.Columns.Add("Price");
                // Sequence number written into the IndexNo column. It starts at 1 and rises by one
                // per imported row, which gives each row a position the procedure can refer to.
                int indId = 1;
                // A null lstExcel2 throws here and ends in the catch with code "0". An empty list
                // sends an empty table and the procedure still runs.
                foreach (BookRackImport BookRackImportObj in bookMaster.lstExcel2)
                {
                    // Values must appear in the same order as the columns above, IndexNo first.
                    // Putting Author before Title here would silently store each in the other's
                    // column.
                    dt.Rows.Add(new object[]
                    {
                        indId,BookRackImportObj.Title,
                        BookRackImportObj.Author,
                        BookRackImportObj.ClassID,
                        BookRackImportObj.SubjectID,
                        BookRackImportObj.ISBNNo,
                        BookRackImportObj.UniqueBarcodeNo,
                        BookRackImportObj.Pages,
                        BookRackImportObj.Volume,
                        BookRackImportObj.Edition,
                        BookRackImportObj.Price
                    });
                    // Example: three rows in lstExcel2 get IndexNo 1, 2 and 3 in list order.
                    indId++;
                }
                objSQLParameters = new SpParameters(RdbmsType.SqlServer);
                // Structured marks the DataTable as a table-valued parameter, so all rows travel
                // in one call instead of one call per book.
                objSQLParameters.AddSQL("@lstExcel2", SqlDbType.Structured, dt, ParameterDirection.Input);
                // The school and branch come from BookIssueSchoolId and BookIssueBranchId, not the
                // SchoolId and BranchId that the other methods use.
                objSQLParameters.Add("@BookBranchID", DbType.Int64, bookMaster.BookIssueBranchId, ParameterDirection.Input);
                objSQLParameters.Add("@BookSchoolid ", DbType.Int64, bookMaster.BookIssueSchoolId, ParameterDirection.Input);                
                objSQLParameters.Add("@loggedinuser", DbType.Int64, bookMaster.InsertedUserID, ParameterDirection.Input);
                objSQLParameters.Add("@rcode", DbType.Int32, 1, ParameterDirection.Output);
                objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                objCommand.ExecuteDBQuery(CommandType.StoredProcedure, "usp_ImportBookByExcel", objSQLParameters);

                string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));
                List<BookMaster> objBookList = new List<BookMaster>();
                // The result code is reused as a BookID. Example: rc "25" gives BookID 25. If rc
                // is "" or not numeric, Convert.ToInt32 throws FormatException after the procedure
                // has already run, and the caller receives code "0" with the exception message.
                objBookList.Add(new BookMaster
                {
                    BookID =Convert.ToInt32(rc)
                });
                response = new ResponseBookMaster();
                response.responseCode = rc;
                response.responseMessage = rm;
                response.responseObject = objBookList;
            }
            catch (Exception e)
            {
                // Catch path: a new response with code "0", the exception message and a null list.
                response = new ResponseBookMaster();
                response.responseCode = "0";
                response.responseMessage = e.Message;
                response.responseObject = null;
                return response;
            }
            return response;
        }
        /// <summary>
        /// Builds a DataTable from any list, with one column per public property of T (in
        /// TypeDescriptor order) and one row per item. Nullable property types are unwrapped, so an
        /// int? property becomes an Int32 column and null values become empty cells.
        /// </summary>
        private DataTable ToDataTable<T>(List<T> iList)
        {
            DataTable table = new DataTable();
            // TypeDescriptor reads the properties of T itself, so the columns follow T, not the
            // runtime type of each item.
            System.ComponentModel.PropertyDescriptorCollection props = System.ComponentModel.TypeDescriptor.GetProperties(typeof(T));
            for (int i = 0; i < props.Count; i++)
            {
                System.ComponentModel.PropertyDescriptor prop = props[i];
                Type t = prop.PropertyType;
                // DataColumn does not accept Nullable<T> as its type, so the underlying type is
                // used instead. Example: DateTime? becomes a DateTime column.
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Nullable<>))
                {
                    t = Nullable.GetUnderlyingType(t);
                }
                table.Columns.Add(prop.Name, t);
            }

            // One array is reused for every row. Rows.Add copies the values into the new row, so
            // overwriting the array on the next item does not change earlier rows.
            object[] values = new object[props.Count];
            foreach (T item in iList)
            {
                for (int i = 0; i < values.Length; i++)
                {
                    // Index i lines up with the column added for props[i], so each value lands in
                    // its property's column.
                    values[i] = props[i].GetValue(item);
                }
                table.Rows.Add(values);
            }
            return table;

        }
        /// <summary>
        /// Runs the LibraryFineReport procedure for a school, branch and date range, and maps each
        /// row to a BookMaster carrying fine and payment details.
        /// </summary>
        public ResponseBookMaster GetFineReport(BookMaster bookMaster)
        {
            try
            {
                Hashtable htUser = new Hashtable();
                CommandExecutor objCommand = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                string strTableName = "AppAccess";
                SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);

                // Action is passed exactly as given, not lowercased as in the write methods. Any
                // case handling is left to the procedure.
                objSQLParameters.Add("@Action", DbType.String, bookMaster.Action, ParameterDirection.Input);
                objSQLParameters.Add("@SchoolId", DbType.Int64, bookMaster.SchoolId, ParameterDirection.Input);
                objSQLParameters.Add("@BranchId", DbType.Int64, bookMaster.BranchId, ParameterDirection.Input);
                // The date range is sent as strings. The caller's format must be one the procedure
                // can convert, and an empty or badly formatted value is resolved inside the
                // procedure, not checked here.
                objSQLParameters.Add("@FromDate", DbType.String, bookMaster.FromDate, ParameterDirection.Input);
                objSQLParameters.Add("@ToDate", DbType.String, bookMaster.ToDate, ParameterDirection.Input);

                objSQLParameters.Add("@rcode", DbType.Int32, 0, ParameterDirection.Output);
                objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "LibraryFineReport", dsUser, new String[] { strTableName }, objSQLParameters);
                string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));
                List<BookMaster> objBookList = new List<BookMaster>();
                if (dsUser != null)
                {
                    if ((dsUser != null) && (dsUser.Tables.Count == 1))
                    {
                        foreach (DataRow Books in dsUser.Tables[0].Rows)
                        {
                            // TotalFine and AmountPaid are converted to decimal, so a NULL in
                            // either fails the whole report with code "0". The "classname" and
                            // "staffname" columns are found even if the procedure returns them as
                            // ClassName and StaffName, because the lookup falls back to a
                            // case-insensitive match.
                            objBookList.Add(new BookMaster
                            {
                                StudentName = Convert.ToString(Books["StudentName"]),
                                ClassName = Convert.ToString(Books["classname"]),
                                AdmissionNumber = Convert.ToString(Books["AdmissionNumber"]),
                                UniqueBarcodeNo = Convert.ToString(Books["UniqueBarcodeNo"]),
                                Title = Convert.ToString(Books["Title"]),
                                TotalFine = Convert.ToDecimal(Books["TotalFine"]),
                                AmountPaid = Convert.ToDecimal(Books["AmountPaid"]),
                                PaymentMode = Convert.ToString(Books["PaymentMode"]),
                                PaymentDate = Convert.ToString(Books["PaymentDate"]),
                                FineType = Convert.ToString(Books["FineType"]),
                                staffName = Convert.ToString(Books["staffname"])
                            });
                        }
                    }
                }

                return new ResponseBookMaster
                {
                    responseCode = rc,
                    responseMessage = rm,
                    responseObject = objBookList
                };

            }
            catch (Exception e)
            {
                StackTrace stackTrace = new System.Diagnostics.StackTrace();
                return new ResponseBookMaster
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }
        }
        /// <summary>
        /// Runs LibraryBindBookReport with Action, school, branch and date range. It maps each row
        /// with the same book columns as GetBook, minus CallNo.
        /// </summary>
        public ResponseBookMaster GetBookReport(BookMaster bookMaster)
        {
            try
            {
                Hashtable htUser = new Hashtable();
                CommandExecutor objCommand = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                string strTableName = "AppAccess";
                SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);

                objSQLParameters.Add("@Action", DbType.String, bookMaster.Action, ParameterDirection.Input);
                objSQLParameters.Add("@SchoolId", DbType.Int64, bookMaster.SchoolId, ParameterDirection.Input);
                objSQLParameters.Add("@BranchId", DbType.Int64, bookMaster.BranchId, ParameterDirection.Input);
                objSQLParameters.Add("@FromDate", DbType.String, bookMaster.FromDate, ParameterDirection.Input);
                objSQLParameters.Add("@ToDate", DbType.String, bookMaster.ToDate, ParameterDirection.Input);

                objSQLParameters.Add("@rcode", DbType.Int32, 0, ParameterDirection.Output);
                objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "LibraryBindBookReport", dsUser, new String[] { strTableName }, objSQLParameters);
                string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));
                List<BookMaster> objBookList = new List<BookMaster>();
                if (dsUser != null)
                {
                    if ((dsUser != null) && (dsUser.Tables.Count == 1))
                    {                        
                        foreach (DataRow Books in dsUser.Tables[0].Rows)
                        {
                            // BookStatusSession is read here, so the report procedure must return
                            // that column. GetBookByFilter's procedure does not need to.
                            objBookList.Add(new BookMaster
                            {
                                UniqueBarcodeNo = Convert.ToString(Books["UniqueBarcodeNo"]),
                                Title = Convert.ToString(Books["Title"]),
                                Author = Convert.ToString(Books["Author"]),
                                Publisher = Convert.ToString(Books["Publisher"]),
                                BookStatus1 = Convert.ToString(Books["BookStatus"]),
                                Subject = Convert.ToString(Books["LIBRARYSUBJECT"]),
                                SubSubject = Convert.ToString(Books["LIBRARYSUBSUBJECT"]),
                                BookType = Convert.ToString(Books["BOOKTYPE"]),
                                Volume = Convert.ToString(Books["Volume"]),
                                Pages = Convert.ToString(Books["Pages"]),
                                Edition = Convert.ToString(Books["Edition"]),
                                Price = Convert.ToDecimal(Books["Price"]),
                                location = Convert.ToString(Books["location"]),
                                PurchaseDate = Convert.ToString(Books["BookPurchasedate"]),
                                AccessionDate = Convert.ToString(Books["AccessionDate"]),
                                AccessionNumber = Convert.ToInt32(Books["AccessionNumber"]),
                                DamageDescription = Convert.ToString(Books["DamageDescription"]),
                                BranchName = Convert.ToString(Books["BranchName"]),
                                BookStatusSession = Convert.ToString(Books["BookStatusSession"]),
                                Status = Convert.ToInt32(Books["Status"]),
                                BookID = Convert.ToInt32(Books["BookID"]),
                                IsActive = Convert.ToBoolean(Books["IsActive"]),
                                LibraryType = Convert.ToString(Books["LibraryType"]),
                                AccessionNo = Convert.ToString(Books["AccessionNo"])
                            });
                        }
                    }
                }
                return new ResponseBookMaster
                {
                    responseCode = rc,
                    responseMessage = rm,
                    responseObject = objBookList
                };

            }
            catch (Exception e)
            {
                StackTrace stackTrace = new System.Diagnostics.StackTrace();
                return new ResponseBookMaster
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }
        }
        /// <summary>
        /// Lists student issues with due dates for a school, branch and date range through
        /// LibraryDueDate.
        /// </summary>
        public ResponseBookMaster GetDueDateReport(BookMaster bookMaster)
        {
            try
            {
                Hashtable htUser = new Hashtable();
                CommandExecutor objCommand = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                string strTableName = "AppAccess";
                SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);

                
                objSQLParameters.Add("@SchoolId", DbType.Int64, bookMaster.SchoolId, ParameterDirection.Input);
                objSQLParameters.Add("@BranchId", DbType.Int64, bookMaster.BranchId, ParameterDirection.Input);
                objSQLParameters.Add("@FromDate", DbType.String, bookMaster.FromDate, ParameterDirection.Input);
                objSQLParameters.Add("@ToDate", DbType.String, bookMaster.ToDate, ParameterDirection.Input);

                objSQLParameters.Add("@rcode", DbType.Int32, 0, ParameterDirection.Output);
                objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "LibraryDueDate", dsUser, new String[] { strTableName }, objSQLParameters);
                string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));
                List<BookMaster> objBookList = new List<BookMaster>();
                if (dsUser != null)
                {
                    if ((dsUser != null) && (dsUser.Tables.Count == 1))
                    {
                        foreach (DataRow Books in dsUser.Tables[0].Rows)
                        {
                            // Every field is read with Convert.ToString, so NULLs become "" and no
                            // row can make this mapping throw. IssuedDate and DueDate stay as
                            // text. A date column is formatted in the server's current culture, so
                            // callers should not parse them assuming a fixed format.
                            objBookList.Add(new BookMaster
                            {
                                StudentName = Convert.ToString(Books["studentname"]),
                                AdmissionNumber = Convert.ToString(Books["AdmissionNumber"]),
                                Title = Convert.ToString(Books["Title"]),
                                Author = Convert.ToString(Books["Author"]),
                                UniqueBarcodeNo = Convert.ToString(Books["UniqueBarcodeNo"]),
                                Publisher = Convert.ToString(Books["Publisher"]),
                                IssuedDate = Convert.ToString(Books["IssuedDate"]),
                                DueDate = Convert.ToString(Books["DueDate"]),
                            });
                        }
                    }
                }
                return new ResponseBookMaster
                {
                    responseCode = rc,
                    responseMessage = rm,
                    responseObject = objBookList
                };

            }
            catch (Exception e)
            {
                StackTrace stackTrace = new System.Diagnostics.StackTrace();
                return new ResponseBookMaster
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// Reads book-count totals for one branch through LibraryDashboardBookSummary. Only
        /// BranchId is sent, so the totals are not narrowed by school or date.
        /// </summary>
        public ResponseBookMaster GetBookSummary(BookMaster bookMaster)
        {
            try
            {
                Hashtable htUser = new Hashtable();
                CommandExecutor objCommand = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                string strTableName = "AppAccess";
                SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);

                objSQLParameters.Add("@BranchId", DbType.Int64, bookMaster.BranchId, ParameterDirection.Input);

                objSQLParameters.Add("@rcode", DbType.Int32, 0, ParameterDirection.Output);
                objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "LibraryDashboardBookSummary", dsUser, new String[] { strTableName }, objSQLParameters);
                string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));
                List<BookMaster> objBookList = new List<BookMaster>();
                if (dsUser != null)
                {
                    if ((dsUser != null) && (dsUser.Tables.Count == 1))
                    {
                        foreach (DataRow Books in dsUser.Tables[0].Rows)
                        {
                            // Each row becomes one BookMaster with four Int64 counts. A NULL in
                            // any count throws, which returns code "0" rather than a zero.
                            objBookList.Add(new BookMaster
                            {
                                Available = Convert.ToInt64(Books["Available"]),                                
                                WriteOff = Convert.ToInt64(Books["WriteOff"]),
                                Lost = Convert.ToInt64(Books["Lost"]),
                                Damage = Convert.ToInt64(Books["Damage"]),
                            });
                        }
                    }
                }
                return new ResponseBookMaster
                {
                    responseCode = rc,
                    responseMessage = rm,
                    responseObject = objBookList
                };

            }
            catch (Exception e)
            {
                StackTrace stackTrace = new System.Diagnostics.StackTrace();
                return new ResponseBookMaster
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// Reads fine totals for one branch through LibraryDashboardFineSummary. Like
        /// GetBookSummary, only BranchId is sent.
        /// </summary>
        public ResponseBookMaster GetFineSummary(BookMaster bookMaster)
        {
            try
            {
                Hashtable htUser = new Hashtable();
                CommandExecutor objCommand = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                string strTableName = "AppAccess";
                SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);

                objSQLParameters.Add("@BranchId", DbType.Int64, bookMaster.BranchId, ParameterDirection.Input);

                objSQLParameters.Add("@rcode", DbType.Int32, 0, ParameterDirection.Output);
                objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "LibraryDashboardFineSummary", dsUser, new String[] { strTableName }, objSQLParameters);
                string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));
                List<BookMaster> objBookList = new List<BookMaster>();
                if (dsUser != null)
                {
                    if ((dsUser != null) && (dsUser.Tables.Count == 1))
                    {
                        foreach (DataRow Books in dsUser.Tables[0].Rows)
                        {
                            // Convert.ToInt64 rounds a decimal to the nearest whole number, with
                            // halves going to the even neighbour. If these columns are decimal,
                            // 12.5 becomes 12 and 13.5 becomes 14, so fractional fines are not
                            // kept.
                            objBookList.Add(new BookMaster
                            {
                                LateFine = Convert.ToInt64(Books["LateFine"]),
                                LostFine = Convert.ToInt64(Books["LostFine"]),
                                DamageFine = Convert.ToInt64(Books["DamageFine"]),
                            });
                        }
                    }
                }
                return new ResponseBookMaster
                {
                    responseCode = rc,
                    responseMessage = rm,
                    responseObject = objBookList
                };

            }
            catch (Exception e)
            {
                StackTrace stackTrace = new System.Diagnostics.StackTrace();
                return new ResponseBookMaster
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// Staff counterpart of GetBookByISBNBarcode. It calls Library_BindBooksByISBNBarCodeStaff
        /// and maps staff details (StaffID, StaffName, DesignationName) and action names instead of
        /// student and issue-date fields.
        /// </summary>
        public ResponseBookMaster GetBookByISBNBarcodeTeacher(BookMaster bookMaster)
        {
            try
            {
                Hashtable htUser = new Hashtable();
                CommandExecutor objCommand = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                string strTableName = "tblBooks";
                SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);

                objSQLParameters.Add("@IsbnBarcode", DbType.String, bookMaster.ISBNBarcode, ParameterDirection.Input);
                objSQLParameters.Add("@Schoolid", DbType.Int64, bookMaster.SchoolId, ParameterDirection.Input);
                objSQLParameters.Add("@BranchId", DbType.Int64, bookMaster.BranchId, ParameterDirection.Input);

                objSQLParameters.Add("@rcode", DbType.Int32, 0, ParameterDirection.Output);
                objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "Library_BindBooksByISBNBarCodeStaff", dsUser, new String[] { strTableName }, objSQLParameters);

                string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));
                List<BookMaster> objBookList = new List<BookMaster>();

                if (dsUser != null)
                {
                    if ((dsUser != null) && (dsUser.Tables.Count == 1))
                    {
                        foreach (DataRow Books in dsUser.Tables[0].Rows)
                        {
                            // "status" and "Staffid" are looked up case-insensitively when no
                            // exact-case column exists. StaffID is converted to Int32, so a row
                            // without a staff member (NULL Staffid) makes the whole call return
                            // code "0".
                            objBookList.Add(new BookMaster
                            {
                                BookID = Convert.ToInt32(Books["BookID"]),                              
                                Title = Convert.ToString(Books["Title"]),
                                Author = Convert.ToString(Books["Author"]),                                
                                IsActive = Convert.ToBoolean(Books["IsActive"]),
                                Status = Convert.ToInt32(Books["status"]),
                                SubjectName = Convert.ToString(Books["LIBRARYSUBJECT"]),
                                StaffID = Convert.ToInt32(Books["Staffid"]),
                                StaffName = Convert.ToString(Books["StaffName"]),
                                DesignationName = Convert.ToString(Books["DesignationName"]),

                                ActionName = Convert.ToString(Books["ActionName"]),
                                ActionTypeName = Convert.ToString(Books["ActionTypeName"]),

                                SchoolId = Convert.ToInt32(Books["BookSchoolId"]),
                                BranchId = Convert.ToInt32(Books["BookBranchId"])
                            });
                        }
                    }
                }

                return new ResponseBookMaster
                {
                    responseCode = rc,
                    responseMessage = rm,
                    responseObject = objBookList
                };

            }
            catch (Exception e)
            {
                StackTrace stackTrace = new System.Diagnostics.StackTrace();
                return new ResponseBookMaster
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }
        }
        

        /// <summary>
        /// Staff counterpart of GetDueDateReport, calling LibraryDueDateStaff with the same school,
        /// branch and date inputs.
        /// </summary>
        public ResponseBookMaster GetDueDateReportStaff(BookMaster bookMaster)
        {
            try
            {
                Hashtable htUser = new Hashtable();
                CommandExecutor objCommand = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                string strTableName = "AppAccess";
                SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);


                objSQLParameters.Add("@SchoolId", DbType.Int64, bookMaster.SchoolId, ParameterDirection.Input);
                objSQLParameters.Add("@BranchId", DbType.Int64, bookMaster.BranchId, ParameterDirection.Input);
                objSQLParameters.Add("@FromDate", DbType.String, bookMaster.FromDate, ParameterDirection.Input);
                objSQLParameters.Add("@ToDate", DbType.String, bookMaster.ToDate, ParameterDirection.Input);

                objSQLParameters.Add("@rcode", DbType.Int32, 0, ParameterDirection.Output);
                objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "LibraryDueDateStaff", dsUser, new String[] { strTableName }, objSQLParameters);
                string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));
                List<BookMaster> objBookList = new List<BookMaster>();
                if (dsUser != null)
                {
                    if ((dsUser != null) && (dsUser.Tables.Count == 1))
                    {
                        foreach (DataRow Books in dsUser.Tables[0].Rows)
                        {
                            // The StaffDesignation column is stored in DesignationName. All fields
                            // are text, so NULLs become "" and this mapping cannot throw on them.
                            objBookList.Add(new BookMaster
                            {
                                StaffName = Convert.ToString(Books["StaffName"]),
                                DesignationName = Convert.ToString(Books["StaffDesignation"]),
                                Title = Convert.ToString(Books["Title"]),
                                Author = Convert.ToString(Books["Author"]),
                                UniqueBarcodeNo = Convert.ToString(Books["UniqueBarcodeNo"]),
                                Publisher = Convert.ToString(Books["Publisher"]),
                                IssuedDate = Convert.ToString(Books["IssuedDate"]),
                                DueDate = Convert.ToString(Books["DueDate"]),
                            });
                        }
                    }
                }
                return new ResponseBookMaster
                {
                    responseCode = rc,
                    responseMessage = rm,
                    responseObject = objBookList
                };

            }
            catch (Exception e)
            {
                StackTrace stackTrace = new System.Diagnostics.StackTrace();
                return new ResponseBookMaster
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }
        }
        

        /// <summary>
        /// Dashboard variant of the student due-date list. It sends only SchoolId and BranchId, so
        /// the date window is chosen inside LibraryDueDateDashboard rather than by the caller.
        /// </summary>
        public ResponseBookMaster GetDueDateReportDashboard(BookMaster bookMaster)
        {
            try
            {
                Hashtable htUser = new Hashtable();
                CommandExecutor objCommand = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                string strTableName = "AppAccess";
                SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);


                objSQLParameters.Add("@SchoolId", DbType.Int64, bookMaster.SchoolId, ParameterDirection.Input);
                objSQLParameters.Add("@BranchId", DbType.Int64, bookMaster.BranchId, ParameterDirection.Input);                

                objSQLParameters.Add("@rcode", DbType.Int32, 0, ParameterDirection.Output);
                objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "LibraryDueDateDashboard", dsUser, new String[] { strTableName }, objSQLParameters);
                string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));
                List<BookMaster> objBookList = new List<BookMaster>();
                if (dsUser != null)
                {
                    if ((dsUser != null) && (dsUser.Tables.Count == 1))
                    {
                        foreach (DataRow Books in dsUser.Tables[0].Rows)
                        {
                            objBookList.Add(new BookMaster
                            {
                                StudentName = Convert.ToString(Books["studentname"]),
                                AdmissionNumber = Convert.ToString(Books["AdmissionNumber"]),
                                Title = Convert.ToString(Books["Title"]),
                                Author = Convert.ToString(Books["Author"]),
                                UniqueBarcodeNo = Convert.ToString(Books["UniqueBarcodeNo"]),
                                Publisher = Convert.ToString(Books["Publisher"]),
                                IssuedDate = Convert.ToString(Books["IssuedDate"]),
                                DueDate = Convert.ToString(Books["DueDate"]),
                            });
                        }
                    }
                }
                return new ResponseBookMaster
                {
                    responseCode = rc,
                    responseMessage = rm,
                    responseObject = objBookList
                };

            }
            catch (Exception e)
            {
                StackTrace stackTrace = new System.Diagnostics.StackTrace();
                return new ResponseBookMaster
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }
        }


        /// <summary>
        /// Dashboard variant of the staff due-date list. Like GetDueDateReportDashboard, it passes
        /// no dates.
        /// </summary>
        public ResponseBookMaster GetDueDateReportStaffDashboard(BookMaster bookMaster)
        {
            try
            {
                Hashtable htUser = new Hashtable();
                CommandExecutor objCommand = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                string strTableName = "AppAccess";
                SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);


                objSQLParameters.Add("@SchoolId", DbType.Int64, bookMaster.SchoolId, ParameterDirection.Input);
                objSQLParameters.Add("@BranchId", DbType.Int64, bookMaster.BranchId, ParameterDirection.Input);               

                objSQLParameters.Add("@rcode", DbType.Int32, 0, ParameterDirection.Output);
                objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "LibraryDueDateStaffDashboard", dsUser, new String[] { strTableName }, objSQLParameters);
                string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));
                List<BookMaster> objBookList = new List<BookMaster>();
                if (dsUser != null)
                {
                    if ((dsUser != null) && (dsUser.Tables.Count == 1))
                    {
                        foreach (DataRow Books in dsUser.Tables[0].Rows)
                        {
                            objBookList.Add(new BookMaster
                            {
                                StaffName = Convert.ToString(Books["StaffName"]),
                                DesignationName = Convert.ToString(Books["StaffDesignation"]),
                                Title = Convert.ToString(Books["Title"]),
                                Author = Convert.ToString(Books["Author"]),
                                UniqueBarcodeNo = Convert.ToString(Books["UniqueBarcodeNo"]),
                                Publisher = Convert.ToString(Books["Publisher"]),
                                IssuedDate = Convert.ToString(Books["IssuedDate"]),
                                DueDate = Convert.ToString(Books["DueDate"]),
                            });
                        }
                    }
                }
                return new ResponseBookMaster
                {
                    responseCode = rc,
                    responseMessage = rm,
                    responseObject = objBookList
                };

            }
            catch (Exception e)
            {
                StackTrace stackTrace = new System.Diagnostics.StackTrace();
                return new ResponseBookMaster
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }
        }
        /// <summary>
        /// Reads the accession number text for a school and branch through BindLastAccessionNumber.
        /// Each returned row becomes a BookMaster with only AccessionNo set.
        /// </summary>
        public ResponseBookMaster BindLastAccessionNo(BookMaster bookMaster)
        {
            try
            {
                Hashtable htUser = new Hashtable();
                CommandExecutor objCommand = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                string strTableName = "AppAccess";
                SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);


                objSQLParameters.Add("@SchoolId", DbType.Int64, bookMaster.SchoolId, ParameterDirection.Input);
                objSQLParameters.Add("@BranchId", DbType.Int64, bookMaster.BranchId, ParameterDirection.Input);

                objSQLParameters.Add("@rcode", DbType.Int32, 0, ParameterDirection.Output);
                objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "BindLastAccessionNumber", dsUser, new String[] { strTableName }, objSQLParameters);
                string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));
                List<BookMaster> objBookList = new List<BookMaster>();
                if (dsUser != null)
                {
                    if ((dsUser != null) && (dsUser.Tables.Count == 1))
                    {
                        foreach (DataRow Books in dsUser.Tables[0].Rows)
                        {
                            // AccessionNo is kept as a string, so any prefix or padding the
                            // procedure returns reaches the caller unchanged.
                            objBookList.Add(new BookMaster
                            {
                                AccessionNo = Convert.ToString(Books["AccessionNo"])                               
                            });
                        }
                    }
                }
                return new ResponseBookMaster
                {
                    responseCode = rc,
                    responseMessage = rm,
                    responseObject = objBookList
                };

            }
            catch (Exception e)
            {
                StackTrace stackTrace = new System.Diagnostics.StackTrace();
                return new ResponseBookMaster
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }
        }

        public ResponseBookMaster InsertUpdateDeleteVendor(BookMaster bookMaster)
        {
            ResponseBookMaster response = new ResponseBookMaster();
            try
            {
                Hashtable htUser = new Hashtable();
                string constr = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor objCommand = new CommandExecutor(constr, true);
                bookMaster.CreatedOn = System.DateTime.Now;
                bookMaster.CreatedBy = Convert.ToInt64(bookMaster.InsertedUserID);
                using (SqlConnection conn = new SqlConnection(constr))
                {
                    SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);
                    // A null Action throws here and the caller gets "Error". Lowercasing means the
                    // procedure only ever sees lowercase action names.
                    objSQLParameters.Add("@Action", DbType.String, bookMaster.Action.ToLower(), ParameterDirection.Input);
                    objSQLParameters.Add("@VendorId", DbType.Int64, bookMaster.VendorId, ParameterDirection.Input);
                    objSQLParameters.Add("@VendorName", DbType.String, bookMaster.VendorName, ParameterDirection.Input);
                   
                    objSQLParameters.Add("@loggedinuser", DbType.Int32, bookMaster.InsertedUserID, ParameterDirection.Input);
                    objSQLParameters.Add("@SchoolId", DbType.Int32, bookMaster.SchoolId, ParameterDirection.Input);
                    objSQLParameters.Add("@BranchId", DbType.Int32, bookMaster.BranchId, ParameterDirection.Input);
                    
                    objSQLParameters.Add("@rcode", DbType.Int32, 1, ParameterDirection.Output);
                    objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                    // Rows the procedure may select are ignored here; GetVendor reads them with
                    // ExecuteDataSet.
                    objCommand.ExecuteDBQuery(CommandType.StoredProcedure, "AddLibraryNewspaperVendor", objSQLParameters);

                    string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                    string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));

                    List<BookMaster> objBookList = new List<BookMaster>();
                    response = new ResponseBookMaster();
                    response.responseCode = rc;
                    response.responseMessage = rm;
                    response.responseObject = objBookList;
                    conn.Close();
                }
            }
            catch (Exception e)
            {
                // Unlike the book write methods, no duplicate-key message is substituted here. A
                // unique-constraint failure reaches the caller as the raw server text.
                response.responseCode = "Error";
                response.responseMessage = e.Message;               
            }

            return response;

        }
        
        /// <summary>
        /// Reads vendors by running AddLibraryNewspaperVendor with ExecuteDataSet, so the caller's
        /// Action must name the procedure's read operation. Failures use code "0", not "Error" as
        /// in InsertUpdateDeleteVendor.
        /// </summary>
        public ResponseBookMaster GetVendor(BookMaster bookMaster)
        {
            try
            {
                Hashtable htUser = new Hashtable();
                CommandExecutor objCommand = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                string strTableName = "tblBooks";
                SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);

                // Sent lowercased, the same as in InsertUpdateDeleteVendor, so both methods pass
                // identical action text for the same input.
                objSQLParameters.Add("@Action", DbType.String, bookMaster.Action.ToLower(), ParameterDirection.Input);
                objSQLParameters.Add("@VendorId", DbType.Int64, bookMaster.VendorId, ParameterDirection.Input);
                objSQLParameters.Add("@VendorName", DbType.String, bookMaster.VendorName, ParameterDirection.Input);

                objSQLParameters.Add("@loggedinuser", DbType.Int32, bookMaster.InsertedUserID, ParameterDirection.Input);
                objSQLParameters.Add("@SchoolId", DbType.Int32, bookMaster.SchoolId, ParameterDirection.Input);
                objSQLParameters.Add("@BranchId", DbType.Int32, bookMaster.BranchId, ParameterDirection.Input);
                
                objSQLParameters.Add("@rcode", DbType.Int32, 1, ParameterDirection.Output);
                objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "AddLibraryNewspaperVendor", dsUser, new String[] { strTableName }, objSQLParameters);

                string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));

                List<BookMaster> objBookList = new List<BookMaster>();
                if (dsUser != null)
                {
                    if ((dsUser != null) && (dsUser.Tables.Count == 1))
                    {
                        foreach (DataRow Books in dsUser.Tables[0].Rows)
                        {
                            // VendorID is converted with Convert.ToInt32 here, while the newspaper
                            // and magazine reads use Convert.ToInt64 for the same column. A vendor
                            // ID above Int32 range fails only in this method.
                            objBookList.Add(new BookMaster
                            {
                                VendorId = Convert.ToInt32(Books["VendorID"]),
                                VendorName = Convert.ToString(Books["VendorName"])                               
                            });
                        }
                    }
                }
                return new ResponseBookMaster
                {
                    responseCode = rc,
                    responseMessage = rm,
                    responseObject = objBookList
                };

            }
            catch (Exception e)
            {
                StackTrace stackTrace = new System.Diagnostics.StackTrace();
                return new ResponseBookMaster
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }
        }
        /// <summary>
        /// Writes a newspaper record through AddLibraryNewspaperDetails, selecting the operation by
        /// lowercased Action. GetNewspaperDetails runs the same procedure for reading. No rows are
        /// returned, and failures give "Error".
        /// </summary>
        public ResponseBookMaster InsertUpdateDeleteNewspaper(BookMaster bookMaster)
        {
            ResponseBookMaster response = new ResponseBookMaster();
            try
            {
                Hashtable htUser = new Hashtable();
                string constr = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor objCommand = new CommandExecutor(constr, true);
                bookMaster.CreatedOn = System.DateTime.Now;
                bookMaster.CreatedBy = Convert.ToInt64(bookMaster.InsertedUserID);
                using (SqlConnection conn = new SqlConnection(constr))
                {
                    SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);
                    objSQLParameters.Add("@Action", DbType.String, bookMaster.Action.ToLower(), ParameterDirection.Input);
                    objSQLParameters.Add("@NewspaperId", DbType.Int64, bookMaster.NewspaperId, ParameterDirection.Input);
                    objSQLParameters.Add("@NewsPaperName", DbType.String, bookMaster.NewsPaperName, ParameterDirection.Input);
                    objSQLParameters.Add("@VendorId", DbType.Int64, bookMaster.VendorId, ParameterDirection.Input);
                    // Price and date are both sent as strings. Their format and conversion are
                    // left to the procedure.
                    objSQLParameters.Add("@NewspaperPrice", DbType.String, bookMaster.NewspaperPrice, ParameterDirection.Input);
                    objSQLParameters.Add("@NewspaperDate", DbType.String, bookMaster.NewspaperDate, ParameterDirection.Input);

                    objSQLParameters.Add("@loggedinuser", DbType.Int32, bookMaster.InsertedUserID, ParameterDirection.Input);
                    objSQLParameters.Add("@SchoolId", DbType.Int32, bookMaster.SchoolId, ParameterDirection.Input);
                    objSQLParameters.Add("@BranchId", DbType.Int32, bookMaster.BranchId, ParameterDirection.Input);

                    objSQLParameters.Add("@rcode", DbType.Int32, 1, ParameterDirection.Output);
                    objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                    objCommand.ExecuteDBQuery(CommandType.StoredProcedure, "AddLibraryNewspaperDetails", objSQLParameters);

                    string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                    string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));

                    List<BookMaster> objBookList = new List<BookMaster>();
                    response = new ResponseBookMaster();
                    response.responseCode = rc;
                    response.responseMessage = rm;
                    response.responseObject = objBookList;
                    conn.Close();
                }
            }
            catch (Exception e)
            {
                response.responseCode = "Error";
                response.responseMessage = e.Message;
            }

            return response;

        }
        /// <summary>
        /// Reads newspaper records by running AddLibraryNewspaperDetails with ExecuteDataSet. It
        /// sends every field InsertUpdateDeleteNewspaper sends plus FromDate and ToDate, so the
        /// procedure gets a date window only on this read path.
        /// </summary>
        public ResponseBookMaster GetNewspaperDetails(BookMaster bookMaster)
        {
            try
            {
                Hashtable htUser = new Hashtable();
                CommandExecutor objCommand = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                string strTableName = "tblBooks";
                SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);

                objSQLParameters.Add("@Action", DbType.String, bookMaster.Action.ToLower(), ParameterDirection.Input);
                objSQLParameters.Add("@NewspaperId", DbType.Int64, bookMaster.NewspaperId, ParameterDirection.Input);
                objSQLParameters.Add("@NewsPaperName", DbType.String, bookMaster.NewsPaperName, ParameterDirection.Input);
                objSQLParameters.Add("@VendorId", DbType.Int64, bookMaster.VendorId, ParameterDirection.Input);
                objSQLParameters.Add("@NewspaperPrice", DbType.String, bookMaster.NewspaperPrice, ParameterDirection.Input);
                objSQLParameters.Add("@NewspaperDate", DbType.String, bookMaster.NewspaperDate, ParameterDirection.Input);

                objSQLParameters.Add("@FromDate", DbType.String, bookMaster.FromDate, ParameterDirection.Input);
                objSQLParameters.Add("@ToDate", DbType.String, bookMaster.ToDate, ParameterDirection.Input);

                objSQLParameters.Add("@loggedinuser", DbType.Int32, bookMaster.InsertedUserID, ParameterDirection.Input);
                objSQLParameters.Add("@SchoolId", DbType.Int32, bookMaster.SchoolId, ParameterDirection.Input);
                objSQLParameters.Add("@BranchId", DbType.Int32, bookMaster.BranchId, ParameterDirection.Input);

                objSQLParameters.Add("@rcode", DbType.Int32, 1, ParameterDirection.Output);
                objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "AddLibraryNewspaperDetails", dsUser, new String[] { strTableName }, objSQLParameters);

                string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));

                List<BookMaster> objBookList = new List<BookMaster>();
                if (dsUser != null)
                {
                    if ((dsUser != null) && (dsUser.Tables.Count == 1))
                    {
                        foreach (DataRow Books in dsUser.Tables[0].Rows)
                        {
                            // The "NewsPaperId" column fills NewspaperId as Int64. UpdatedOn and
                            // the CreatedOn column go into text properties (CreatedOnDate, not the
                            // DateTime CreatedOn), so NULL dates become "" rather than throwing.
                            objBookList.Add(new BookMaster
                            {
                                VendorId = Convert.ToInt64(Books["VendorID"]),
                                VendorName = Convert.ToString(Books["VendorName"]),

                                NewspaperId = Convert.ToInt64(Books["NewsPaperId"]),
                                NewsPaperName = Convert.ToString(Books["NewsPaperName"]),
                                NewspaperPrice = Convert.ToString(Books["NewspaperPrice"]),
                                NewspaperDate = Convert.ToString(Books["NewspaperDate"]),

                                UpdatedOn = Convert.ToString(Books["UpdatedOn"]),
                                CreatedOnDate = Convert.ToString(Books["CreatedOn"])
                            });
                        }
                    }
                }
                return new ResponseBookMaster
                {
                    responseCode = rc,
                    responseMessage = rm,
                    responseObject = objBookList
                };

            }
            catch (Exception e)
            {
                StackTrace stackTrace = new System.Diagnostics.StackTrace();
                return new ResponseBookMaster
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }
        }
        /// <summary>
        /// Writes a magazine record through AddLibraryMagazineDetails, selecting the operation by
        /// lowercased Action. GetMagazineDetails reads through the same procedure.
        /// </summary>
        public ResponseBookMaster InsertUpdateDeleteMagazineRecord(BookMaster bookMaster)
        {
            ResponseBookMaster response = new ResponseBookMaster();
            try
            {
                Hashtable htUser = new Hashtable();
                string constr = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor objCommand = new CommandExecutor(constr, true);
                bookMaster.CreatedOn = System.DateTime.Now;
                bookMaster.CreatedBy = Convert.ToInt64(bookMaster.InsertedUserID);
                using (SqlConnection conn = new SqlConnection(constr))
                {
                    SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);
                    objSQLParameters.Add("@Action", DbType.String, bookMaster.Action.ToLower(), ParameterDirection.Input);
                    objSQLParameters.Add("@MagazineId", DbType.Int64, bookMaster.MagazineId, ParameterDirection.Input);
                    objSQLParameters.Add("@MagazineName", DbType.String, bookMaster.MagazineName, ParameterDirection.Input);
                    objSQLParameters.Add("@VendorId", DbType.Int64, bookMaster.VendorId, ParameterDirection.Input);
                    objSQLParameters.Add("@MagazinePrice", DbType.String, bookMaster.MagazinePrice, ParameterDirection.Input);
                    objSQLParameters.Add("@MagazineEditor", DbType.String, bookMaster.MagazineEditor, ParameterDirection.Input);
                    objSQLParameters.Add("@MagazinePublisher", DbType.String, bookMaster.MagazinePublisher, ParameterDirection.Input);
                    // Quantity is Int64 on both the write and the read mapping, so the two sides
                    // agree on range.
                    objSQLParameters.Add("@MagazineQuantity", DbType.Int64, bookMaster.MagazineQuantity, ParameterDirection.Input);
                    // This uses the lowercase pages member, which is a separate member from Pages
                    // used for books, since C# names are case-sensitive.
                    objSQLParameters.Add("@pages", DbType.String, bookMaster.pages, ParameterDirection.Input);
                    objSQLParameters.Add("@MagazineEdition", DbType.String, bookMaster.MagazineEdition, ParameterDirection.Input);

                    objSQLParameters.Add("@loggedinuser", DbType.Int32, bookMaster.InsertedUserID, ParameterDirection.Input);
                    objSQLParameters.Add("@SchoolId", DbType.Int32, bookMaster.SchoolId, ParameterDirection.Input);
                    objSQLParameters.Add("@BranchId", DbType.Int32, bookMaster.BranchId, ParameterDirection.Input);

                    objSQLParameters.Add("@rcode", DbType.Int32, 1, ParameterDirection.Output);
                    objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                    objCommand.ExecuteDBQuery(CommandType.StoredProcedure, "AddLibraryMagazineDetails", objSQLParameters);

                    string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                    string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));

                    List<BookMaster> objBookList = new List<BookMaster>();
                    response = new ResponseBookMaster();
                    response.responseCode = rc;
                    response.responseMessage = rm;
                    response.responseObject = objBookList;
                    conn.Close();
                }
            }
            catch (Exception e)
            {
                response.responseCode = "Error";
                response.responseMessage = e.Message;
            }

            return response;

        }
        /// <summary>
        /// Reads magazine records by running AddLibraryMagazineDetails with ExecuteDataSet, adding
        /// FromDate and ToDate to the write-side inputs.
        /// </summary>
        public ResponseBookMaster GetMagazineDetails(BookMaster bookMaster)
        {
            try
            {
                Hashtable htUser = new Hashtable();
                CommandExecutor objCommand = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                string strTableName = "tblBooks";
                SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);

                objSQLParameters.Add("@Action", DbType.String, bookMaster.Action.ToLower(), ParameterDirection.Input);
                objSQLParameters.Add("@MagazineId", DbType.Int64, bookMaster.MagazineId, ParameterDirection.Input);
                objSQLParameters.Add("@MagazineName", DbType.String, bookMaster.MagazineName, ParameterDirection.Input);
                objSQLParameters.Add("@VendorId", DbType.Int64, bookMaster.VendorId, ParameterDirection.Input);
                objSQLParameters.Add("@MagazinePrice", DbType.String, bookMaster.MagazinePrice, ParameterDirection.Input);
                objSQLParameters.Add("@MagazineEditor", DbType.String, bookMaster.MagazineEditor, ParameterDirection.Input);
                objSQLParameters.Add("@MagazinePublisher", DbType.String, bookMaster.MagazinePublisher, ParameterDirection.Input);
                objSQLParameters.Add("@MagazineQuantity", DbType.Int64, bookMaster.MagazineQuantity, ParameterDirection.Input);
                objSQLParameters.Add("@pages", DbType.String, bookMaster.pages, ParameterDirection.Input);
                objSQLParameters.Add("@MagazineEdition", DbType.String, bookMaster.MagazineEdition, ParameterDirection.Input);

                objSQLParameters.Add("@FromDate", DbType.String, bookMaster.FromDate, ParameterDirection.Input);
                objSQLParameters.Add("@ToDate", DbType.String, bookMaster.ToDate, ParameterDirection.Input);

                objSQLParameters.Add("@loggedinuser", DbType.Int32, bookMaster.InsertedUserID, ParameterDirection.Input);
                objSQLParameters.Add("@SchoolId", DbType.Int32, bookMaster.SchoolId, ParameterDirection.Input);
                objSQLParameters.Add("@BranchId", DbType.Int32, bookMaster.BranchId, ParameterDirection.Input);

                objSQLParameters.Add("@rcode", DbType.Int32, 1, ParameterDirection.Output);
                objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "AddLibraryMagazineDetails", dsUser, new String[] { strTableName }, objSQLParameters);

                string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));

                List<BookMaster> objBookList = new List<BookMaster>();
                if (dsUser != null)
                {
                    if ((dsUser != null) && (dsUser.Tables.Count == 1))
                    {
                        foreach (DataRow Books in dsUser.Tables[0].Rows)
                        {
                            // MagazineId, MagazineQuantity and VendorID are converted to Int64, so
                            // NULLs there throw. The other fields are text and become "" on NULL.
                            objBookList.Add(new BookMaster
                            {
                                MagazineId = Convert.ToInt64(Books["MagazineId"]),
                                MagazineName = Convert.ToString(Books["MagazineName"]),

                                MagazinePrice = Convert.ToString(Books["MagazinePrice"]),
                                MagazineEditor = Convert.ToString(Books["MagazineEditor"]),
                                MagazinePublisher = Convert.ToString(Books["MagazinePublisher"]),
                                MagazineQuantity = Convert.ToInt64(Books["MagazineQuantity"]),
                                pages = Convert.ToString(Books["pages"]),
                                MagazineEdition = Convert.ToString(Books["MagazineEdition"]),

                                VendorId = Convert.ToInt64(Books["VendorID"]),
                                VendorName = Convert.ToString(Books["VendorName"]),
                                
                                UpdatedOn = Convert.ToString(Books["UpdatedOn"]),
                                CreatedOnDate = Convert.ToString(Books["CreatedOn"])
                            });
                        }
                    }
                }
                return new ResponseBookMaster
                {
                    responseCode = rc,
                    responseMessage = rm,
                    responseObject = objBookList
                };

            }
            catch (Exception e)
            {
                StackTrace stackTrace = new System.Diagnostics.StackTrace();
                return new ResponseBookMaster
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }
        }

        public ResponseBookMaster InsertUpdateDeleteBookMaster2(BookMaster bookMaster)
        {
            ResponseBookMaster response = new ResponseBookMaster();
            try
            {
                Hashtable htUser = new Hashtable();
                string constr = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor objCommand = new CommandExecutor(constr, true);
                bookMaster.CreatedOn = System.DateTime.Now;
                bookMaster.CreatedBy = Convert.ToInt64(bookMaster.InsertedUserID);
                using (SqlConnection conn = new SqlConnection(constr))
                {
                    SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);
                    objSQLParameters.Add("@calltype", DbType.String, bookMaster.Action.ToLower(), ParameterDirection.Input);
                    objSQLParameters.Add("@bookid", DbType.Int64, bookMaster.BookID, ParameterDirection.Input);
                    objSQLParameters.Add("@title", DbType.String, bookMaster.Title, ParameterDirection.Input);
                    objSQLParameters.Add("@author", DbType.String, bookMaster.Author, ParameterDirection.Input);
                    objSQLParameters.Add("@Publisher", DbType.String, bookMaster.Publisher, ParameterDirection.Input);
                    objSQLParameters.Add("@subject", DbType.String, bookMaster.Subject, ParameterDirection.Input);
                    objSQLParameters.Add("@SubSubject", DbType.String, bookMaster.SubSubject, ParameterDirection.Input);

                    objSQLParameters.Add("@BookType", DbType.String, bookMaster.BookType, ParameterDirection.Input);
                    objSQLParameters.Add("@pages", DbType.String, bookMaster.Pages, ParameterDirection.Input);
                    objSQLParameters.Add("@volume", DbType.String, bookMaster.Volume, ParameterDirection.Input);
                    objSQLParameters.Add("@edition", DbType.String, bookMaster.Edition, ParameterDirection.Input);
                    objSQLParameters.Add("@price", DbType.Decimal, bookMaster.Price, ParameterDirection.Input);
                    objSQLParameters.Add("@PurchaseDate", DbType.Date, bookMaster.PurchaseDate, ParameterDirection.Input);
                    objSQLParameters.Add("@status", DbType.Int32, bookMaster.StatusID, ParameterDirection.Input);
                    objSQLParameters.Add("@damagedescription", DbType.String, bookMaster.DamageDescription, ParameterDirection.Input);
                    objSQLParameters.Add("@loggedinuser", DbType.Int32, bookMaster.InsertedUserID, ParameterDirection.Input);
                    objSQLParameters.Add("@SchoolId", DbType.Int32, bookMaster.SchoolId, ParameterDirection.Input);
                    objSQLParameters.Add("@BranchId", DbType.Int32, bookMaster.BranchId, ParameterDirection.Input);
                    objSQLParameters.Add("@BookStatus", DbType.String, bookMaster.BookStatus1, ParameterDirection.Input);
                    objSQLParameters.Add("@BookStatusId", DbType.Int32, bookMaster.BookStatusId, ParameterDirection.Input);
                    objSQLParameters.Add("@publisherId", DbType.Int32, bookMaster.publisherId, ParameterDirection.Input);
                    objSQLParameters.Add("@location", DbType.String, bookMaster.location, ParameterDirection.Input);
                    objSQLParameters.Add("@AccessionDate", DbType.Date, bookMaster.AccessionDate, ParameterDirection.Input);
                    objSQLParameters.Add("@AccessionNumber", DbType.Int64, bookMaster.AccessionNumber, ParameterDirection.Input);
                    // The text form of the accession number goes alongside the numeric
                    // AccessionNumber, so the procedure receives both.
                    objSQLParameters.Add("@AccessionNo", DbType.String, bookMaster.AccessionNo, ParameterDirection.Input);
                    objSQLParameters.Add("@LibraryType", DbType.String, bookMaster.LibraryType, ParameterDirection.Input);
                    objSQLParameters.Add("@Quantity", DbType.Int32, bookMaster.Quantity, ParameterDirection.Input);
                    objSQLParameters.Add("@BookStatusSession", DbType.String, bookMaster.BookStatusSession, ParameterDirection.Input);
                    objSQLParameters.Add("@Source", DbType.String, bookMaster.Source, ParameterDirection.Input);
                    objSQLParameters.Add("@BillNo", DbType.String, bookMaster.BillNo, ParameterDirection.Input);
                    // Date is sent as a string, unlike PurchaseDate and AccessionDate, which are
                    // sent typed as Date.
                    objSQLParameters.Add("@Date", DbType.String, bookMaster.Date, ParameterDirection.Input);
                    objSQLParameters.Add("@rcode", DbType.Int32, 1, ParameterDirection.Output);
                    objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                    objCommand.ExecuteDBQuery(CommandType.StoredProcedure, "InsertUpdateDeleteBookMaster2", objSQLParameters);

                    string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                    string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));

                    List<BookMaster> objBookList = new List<BookMaster>();
                    response = new ResponseBookMaster();
                    response.responseCode = rc;
                    response.responseMessage = rm;
                    response.responseObject = objBookList;
                    conn.Close();
                }
            }
            catch (Exception e)
            {
                response.responseCode = "Error";
                response.responseMessage = e.Message;
                // Same unique-constraint substitution as InsertUpdateDeleteBook. Other duplicate
                // errors keep the server's wording.
                if (e.Message.Contains("Violation of UNIQUE KEY"))
                {
                    response.responseMessage = "Duplicate value is not allowed in book ISBN No. and Barcode, Please check for duplicate record.";
                }
            }

            return response;

        }

        /// <summary>
        /// Same as BindLastAccessionNo but calls BindLastAccessionNumber2. The result is likewise
        /// one BookMaster per row carrying only AccessionNo.
        /// </summary>
        public ResponseBookMaster BindLastAccessionNo2(BookMaster bookMaster)
        {
            try
            {
                Hashtable htUser = new Hashtable();
                CommandExecutor objCommand = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                string strTableName = "AppAccess";
                SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);


                objSQLParameters.Add("@SchoolId", DbType.Int64, bookMaster.SchoolId, ParameterDirection.Input);
                objSQLParameters.Add("@BranchId", DbType.Int64, bookMaster.BranchId, ParameterDirection.Input);

                objSQLParameters.Add("@rcode", DbType.Int32, 0, ParameterDirection.Output);
                objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "BindLastAccessionNumber2", dsUser, new String[] { strTableName }, objSQLParameters);
                string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));
                List<BookMaster> objBookList = new List<BookMaster>();
                if (dsUser != null)
                {
                    if ((dsUser != null) && (dsUser.Tables.Count == 1))
                    {
                        foreach (DataRow Books in dsUser.Tables[0].Rows)
                        {
                            objBookList.Add(new BookMaster
                            {
                                AccessionNo = Convert.ToString(Books["AccessionNo"])
                            });
                        }
                    }
                }
                return new ResponseBookMaster
                {
                    responseCode = rc,
                    responseMessage = rm,
                    responseObject = objBookList
                };

            }
            catch (Exception e)
            {
                StackTrace stackTrace = new System.Diagnostics.StackTrace();
                return new ResponseBookMaster
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// Book write through InsertUpdateDeleteBookMasterZENRATIA. It sends
        /// InsertUpdateDeleteBook's fields plus AccessionNo and CallNo. Error handling, including
        /// the duplicate-key message, matches the other book writes.
        /// </summary>
        public ResponseBookMaster InsertUpdateDeleteBookMaster3(BookMaster bookMaster)
        {
            ResponseBookMaster response = new ResponseBookMaster();
            try
            {
                Hashtable htUser = new Hashtable();
                string constr = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor objCommand = new CommandExecutor(constr, true);
                bookMaster.CreatedOn = System.DateTime.Now;
                bookMaster.CreatedBy = Convert.ToInt64(bookMaster.InsertedUserID);
                using (SqlConnection conn = new SqlConnection(constr))
                {
                    SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);
                    objSQLParameters.Add("@calltype", DbType.String, bookMaster.Action.ToLower(), ParameterDirection.Input);
                    objSQLParameters.Add("@bookid", DbType.Int64, bookMaster.BookID, ParameterDirection.Input);
                    objSQLParameters.Add("@title", DbType.String, bookMaster.Title, ParameterDirection.Input);
                    objSQLParameters.Add("@author", DbType.String, bookMaster.Author, ParameterDirection.Input);
                    objSQLParameters.Add("@Publisher", DbType.String, bookMaster.Publisher, ParameterDirection.Input);
                    objSQLParameters.Add("@subject", DbType.String, bookMaster.Subject, ParameterDirection.Input);
                    objSQLParameters.Add("@SubSubject", DbType.String, bookMaster.SubSubject, ParameterDirection.Input);

                    objSQLParameters.Add("@BookType", DbType.String, bookMaster.BookType, ParameterDirection.Input);
                    objSQLParameters.Add("@pages", DbType.String, bookMaster.Pages, ParameterDirection.Input);
                    objSQLParameters.Add("@volume", DbType.String, bookMaster.Volume, ParameterDirection.Input);
                    objSQLParameters.Add("@edition", DbType.String, bookMaster.Edition, ParameterDirection.Input);
                    objSQLParameters.Add("@price", DbType.Decimal, bookMaster.Price, ParameterDirection.Input);
                    objSQLParameters.Add("@PurchaseDate", DbType.Date, bookMaster.PurchaseDate, ParameterDirection.Input);
                    objSQLParameters.Add("@status", DbType.Int32, bookMaster.StatusID, ParameterDirection.Input);
                    objSQLParameters.Add("@damagedescription", DbType.String, bookMaster.DamageDescription, ParameterDirection.Input);
                    objSQLParameters.Add("@loggedinuser", DbType.Int32, bookMaster.InsertedUserID, ParameterDirection.Input);
                    objSQLParameters.Add("@SchoolId", DbType.Int32, bookMaster.SchoolId, ParameterDirection.Input);
                    objSQLParameters.Add("@BranchId", DbType.Int32, bookMaster.BranchId, ParameterDirection.Input);
                    objSQLParameters.Add("@BookStatus", DbType.String, bookMaster.BookStatus1, ParameterDirection.Input);
                    objSQLParameters.Add("@BookStatusId", DbType.Int32, bookMaster.BookStatusId, ParameterDirection.Input);
                    objSQLParameters.Add("@publisherId", DbType.Int32, bookMaster.publisherId, ParameterDirection.Input);
                    objSQLParameters.Add("@location", DbType.String, bookMaster.location, ParameterDirection.Input);
                    objSQLParameters.Add("@AccessionDate", DbType.Date, bookMaster.AccessionDate, ParameterDirection.Input);
                    objSQLParameters.Add("@AccessionNumber", DbType.Int64, bookMaster.AccessionNumber, ParameterDirection.Input);
                    objSQLParameters.Add("@AccessionNo", DbType.String, bookMaster.AccessionNo, ParameterDirection.Input);
                    objSQLParameters.Add("@LibraryType", DbType.String, bookMaster.LibraryType, ParameterDirection.Input);
                    objSQLParameters.Add("@Quantity", DbType.Int32, bookMaster.Quantity, ParameterDirection.Input);
                    // CallNo is sent only by this write; GetBook reads it back.
                    objSQLParameters.Add("@CallNo", DbType.String, bookMaster.CallNo, ParameterDirection.Input);                   
                    objSQLParameters.Add("@rcode", DbType.Int32, 1, ParameterDirection.Output);
                    objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                    objCommand.ExecuteDBQuery(CommandType.StoredProcedure, "InsertUpdateDeleteBookMasterZENRATIA", objSQLParameters);

                    string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                    string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));

                    List<BookMaster> objBookList = new List<BookMaster>();
                    response = new ResponseBookMaster();
                    response.responseCode = rc;
                    response.responseMessage = rm;
                    response.responseObject = objBookList;
                    conn.Close();
                }
            }
            catch (Exception e)
            {
                response.responseCode = "Error";
                response.responseMessage = e.Message;
                if (e.Message.Contains("Violation of UNIQUE KEY"))
                {
                    response.responseMessage = "Duplicate value is not allowed in book ISBN No. and Barcode, Please check for duplicate record.";
                }
            }

            return response;

        }

        /// <summary>
        /// Looks up a book copy by accession number through Library.BindLibraryBooksByAccessionNo.
        /// It also returns issue and student details and the due date. Action is sent without
        /// lowercasing.
        /// </summary>
        public ResponseBookMaster GetBookByAccessionNo(BookMaster bookMaster)
        {
            try
            {
                Hashtable htUser = new Hashtable();
                CommandExecutor objCommand = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                string strTableName = "tblBooks";
                SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);
                objSQLParameters.Add("@Action", DbType.String, bookMaster.Action, ParameterDirection.Input);
                objSQLParameters.Add("@AccessionNo", DbType.String, bookMaster.AccessionNo, ParameterDirection.Input);
                objSQLParameters.Add("@Schoolid", DbType.Int64, bookMaster.SchoolId, ParameterDirection.Input);
                objSQLParameters.Add("@BranchId", DbType.Int64, bookMaster.BranchId, ParameterDirection.Input);                
                objSQLParameters.Add("@rcode", DbType.Int32, 0, ParameterDirection.Output);
                objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "Library.BindLibraryBooksByAccessionNo", dsUser, new String[] { strTableName }, objSQLParameters);

                string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));
                List<BookMaster> objBookList = new List<BookMaster>();

                if (dsUser != null)
                {
                    if ((dsUser != null) && (dsUser.Tables.Count == 1))
                    {
                        foreach (DataRow Books in dsUser.Tables[0].Rows)
                        {
                            // Same typed-column rule as the ISBN lookup: NULL StudentID, IssueDate
                            // or ActionTypeID in the row throws, so the call returns code "0".
                            // DueDate is text and tolerates NULL.
                            objBookList.Add(new BookMaster
                            {
                                BookID = Convert.ToInt32(Books["BookID"]),
                                Author = Convert.ToString(Books["Author"]),
                                Class = Convert.ToInt32(Books["Class"]),
                                ISBNNo = Convert.ToString(Books["ISBNNo"]),
                                UniqueBarcodeNo = Convert.ToString(Books["UniqueBarcodeNo"]),
                                Pages = Convert.ToString(Books["Pages"]),
                                Volume = Convert.ToString(Books["Volume"]),
                                Edition = Convert.ToString(Books["Edition"]),
                                Price = Convert.ToDecimal(Books["Price"]),
                                Status = Convert.ToInt32(Books["Status"]),
                                DamageDescription = Convert.ToString(Books["DamageDescription"]),
                                IsActive = Convert.ToBoolean(Books["IsActive"]),
                                CreatedOn = Convert.ToDateTime(Books["CreatedOn"]),
                                BookStatusId = Convert.ToInt32(Books["BOOKSTATUSID"]),
                                AdmissionNo = Convert.ToString(Books["AdmissionNo"]),
                                SubjectName = Convert.ToString(Books["LIBRARYSUBJECT"]),
                                StatusName = Convert.ToString(Books["StatusName"]),

                                StudentID = Convert.ToInt32(Books["StudentID"]),
                                StudentClass = Convert.ToString(Books["StudentClass"]),
                                StudentName = Convert.ToString(Books["StudentName"]),
                                EnrollmentNo = Convert.ToString(Books["EnrollmentNo"]),
                                ActionTypeID = Convert.ToInt32(Books["ActionTypeID"]),
                                IssueDate = Convert.ToDateTime(Books["IssueDate"]),
                                Title = Convert.ToString(Books["Title"]),
                                SchoolId = Convert.ToInt32(Books["BookSchoolId"]),
                                BranchId = Convert.ToInt32(Books["BookBranchId"]),
                                DueDate = Convert.ToString(Books["DueDate"])

                            });
                        }
                    }
                }

                return new ResponseBookMaster
                {
                    responseCode = rc,
                    responseMessage = rm,
                    responseObject = objBookList
                };

            }
            catch (Exception e)
            {
                StackTrace stackTrace = new System.Diagnostics.StackTrace();
                return new ResponseBookMaster
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// Staff counterpart of GetBookByAccessionNo, calling
        /// Library.BindLibraryBooksByAccessionNoStaff and mapping staff fields instead of student
        /// ones.
        /// </summary>
        public ResponseBookMaster GetBookByAccessionNoStaff(BookMaster bookMaster)
        {
            try
            {
                Hashtable htUser = new Hashtable();
                CommandExecutor objCommand = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                string strTableName = "tblBooks";
                SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);
                objSQLParameters.Add("@Action", DbType.String, bookMaster.Action, ParameterDirection.Input);
                objSQLParameters.Add("@AccessionNo", DbType.String, bookMaster.AccessionNo, ParameterDirection.Input);
                objSQLParameters.Add("@Schoolid", DbType.Int64, bookMaster.SchoolId, ParameterDirection.Input);
                objSQLParameters.Add("@BranchId", DbType.Int64, bookMaster.BranchId, ParameterDirection.Input);
                objSQLParameters.Add("@rcode", DbType.Int32, 0, ParameterDirection.Output);
                objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "Library.BindLibraryBooksByAccessionNoStaff", dsUser, new String[] { strTableName }, objSQLParameters);

                string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));
                List<BookMaster> objBookList = new List<BookMaster>();

                if (dsUser != null)
                {
                    if ((dsUser != null) && (dsUser.Tables.Count == 1))
                    {
                        foreach (DataRow Books in dsUser.Tables[0].Rows)
                        {
                            // StaffID comes from the "staffid" column via case-insensitive lookup.
                            // A NULL there or in IssueDate throws and ends in the catch.
                            objBookList.Add(new BookMaster
                            {
                                BookID = Convert.ToInt32(Books["BookID"]),
                                Author = Convert.ToString(Books["Author"]),
                                Class = Convert.ToInt32(Books["Class"]),
                                ISBNNo = Convert.ToString(Books["ISBNNo"]),
                                UniqueBarcodeNo = Convert.ToString(Books["UniqueBarcodeNo"]),
                                Pages = Convert.ToString(Books["Pages"]),
                                Volume = Convert.ToString(Books["Volume"]),
                                Edition = Convert.ToString(Books["Edition"]),
                                Price = Convert.ToDecimal(Books["Price"]),
                                Status = Convert.ToInt32(Books["Status"]),
                                DamageDescription = Convert.ToString(Books["DamageDescription"]),
                                IsActive = Convert.ToBoolean(Books["IsActive"]),
                                CreatedOn = Convert.ToDateTime(Books["CreatedOn"]),
                                BookStatusId = Convert.ToInt32(Books["BOOKSTATUSID"]),                                
                                ActionTypeID = Convert.ToInt32(Books["ActionTypeID"]),
                                IssueDate = Convert.ToDateTime(Books["IssueDate"]),
                                Title = Convert.ToString(Books["Title"]),
                                SchoolId = Convert.ToInt32(Books["BookSchoolId"]),
                                BranchId = Convert.ToInt32(Books["BookBranchId"]),
                                DueDate = Convert.ToString(Books["DueDate"]),
                                StaffID = Convert.ToInt32(Books["staffid"]),
                                StaffName = Convert.ToString(Books["StaffName"]),
                                DesignationName = Convert.ToString(Books["DesignationName"])

                            });
                        }
                    }
                }

                return new ResponseBookMaster
                {
                    responseCode = rc,
                    responseMessage = rm,
                    responseObject = objBookList
                };

            }
            catch (Exception e)
            {
                StackTrace stackTrace = new System.Diagnostics.StackTrace();
                return new ResponseBookMaster
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// Sends a book request for a student through Library.RequestBook. The inputs are those of
        /// the book writes plus StudentID. It returns only code and message. Failures give "Error",
        /// and a unique-constraint failure gets the same substituted message as the book writes.
        /// </summary>
        public ResponseBookMaster RequestBook(BookMaster bookMaster)
        {
            ResponseBookMaster response = new ResponseBookMaster();
            try
            {
                Hashtable htUser = new Hashtable();
                string constr = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor objCommand = new CommandExecutor(constr, true);
                bookMaster.CreatedOn = System.DateTime.Now;
                bookMaster.CreatedBy = Convert.ToInt64(bookMaster.InsertedUserID);
                using (SqlConnection conn = new SqlConnection(constr))
                {
                    SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);
                    objSQLParameters.Add("@calltype", DbType.String, bookMaster.Action.ToLower(), ParameterDirection.Input);
                    // StudentID is what ties the request to a student; the remaining fields
                    // describe the requested book.
                    objSQLParameters.Add("@StudentId", DbType.Int64, bookMaster.StudentID, ParameterDirection.Input);
                    objSQLParameters.Add("@bookid", DbType.Int64, bookMaster.BookID, ParameterDirection.Input);
                    objSQLParameters.Add("@title", DbType.String, bookMaster.Title, ParameterDirection.Input);
                    objSQLParameters.Add("@author", DbType.String, bookMaster.Author, ParameterDirection.Input);
                    objSQLParameters.Add("@Publisher", DbType.String, bookMaster.Publisher, ParameterDirection.Input);
                    objSQLParameters.Add("@subject", DbType.String, bookMaster.Subject, ParameterDirection.Input);
                    objSQLParameters.Add("@SubSubject", DbType.String, bookMaster.SubSubject, ParameterDirection.Input);

                    objSQLParameters.Add("@BookType", DbType.String, bookMaster.BookType, ParameterDirection.Input);
                    objSQLParameters.Add("@pages", DbType.String, bookMaster.Pages, ParameterDirection.Input);
                    objSQLParameters.Add("@volume", DbType.String, bookMaster.Volume, ParameterDirection.Input);
                    objSQLParameters.Add("@edition", DbType.String, bookMaster.Edition, ParameterDirection.Input);
                    objSQLParameters.Add("@price", DbType.Decimal, bookMaster.Price, ParameterDirection.Input);
                    objSQLParameters.Add("@PurchaseDate", DbType.Date, bookMaster.PurchaseDate, ParameterDirection.Input);
                    objSQLParameters.Add("@status", DbType.Int32, bookMaster.StatusID, ParameterDirection.Input);
                    objSQLParameters.Add("@damagedescription", DbType.String, bookMaster.DamageDescription, ParameterDirection.Input);
                    objSQLParameters.Add("@loggedinuser", DbType.Int32, bookMaster.InsertedUserID, ParameterDirection.Input);
                    objSQLParameters.Add("@SchoolId", DbType.Int32, bookMaster.SchoolId, ParameterDirection.Input);
                    objSQLParameters.Add("@BranchId", DbType.Int32, bookMaster.BranchId, ParameterDirection.Input);
                    objSQLParameters.Add("@BookStatus", DbType.String, bookMaster.BookStatus1, ParameterDirection.Input);
                    objSQLParameters.Add("@BookStatusId", DbType.Int32, bookMaster.BookStatusId, ParameterDirection.Input);
                    objSQLParameters.Add("@publisherId", DbType.Int32, bookMaster.publisherId, ParameterDirection.Input);
                    objSQLParameters.Add("@location", DbType.String, bookMaster.location, ParameterDirection.Input);
                    objSQLParameters.Add("@AccessionDate", DbType.Date, bookMaster.AccessionDate, ParameterDirection.Input);
                    objSQLParameters.Add("@AccessionNumber", DbType.Int64, bookMaster.AccessionNumber, ParameterDirection.Input);
                    objSQLParameters.Add("@AccessionNo", DbType.String, bookMaster.AccessionNo, ParameterDirection.Input);
                    objSQLParameters.Add("@LibraryType", DbType.String, bookMaster.LibraryType, ParameterDirection.Input);
                    objSQLParameters.Add("@Quantity", DbType.Int32, bookMaster.Quantity, ParameterDirection.Input);

                    objSQLParameters.Add("@rcode", DbType.Int32, 1, ParameterDirection.Output);
                    objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                    objCommand.ExecuteDBQuery(CommandType.StoredProcedure, "Library.RequestBook", objSQLParameters);

                    string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                    string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));

                    List<BookMaster> objBookList = new List<BookMaster>();
                    response = new ResponseBookMaster();
                    response.responseCode = rc;
                    response.responseMessage = rm;
                    response.responseObject = objBookList;
                    conn.Close();
                }
            }
            catch (Exception e)
            {
                response.responseCode = "Error";
                response.responseMessage = e.Message;
                if (e.Message.Contains("Violation of UNIQUE KEY"))
                {
                    response.responseMessage = "Duplicate value is not allowed in book ISBN No. and Barcode, Please check for duplicate record.";
                }
            }

            return response;

        }

        #region BK/NP/MG Transaction

        /// <summary>
        /// Newspaper write through AddLibraryNewspaperDetails2. It adds language, bill number,
        /// remarks and bill date to the fields of InsertUpdateDeleteNewspaper. GetNewspaperDetails2
        /// reads through the same procedure.
        /// </summary>
        public ResponseBookMaster InsertUpdateDeleteNewspaper2(BookMaster bookMaster)
        {
            ResponseBookMaster response = new ResponseBookMaster();
            try
            {
                Hashtable htUser = new Hashtable();
                string constr = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor objCommand = new CommandExecutor(constr, true);
                bookMaster.CreatedOn = System.DateTime.Now;
                bookMaster.CreatedBy = Convert.ToInt64(bookMaster.InsertedUserID);
                using (SqlConnection conn = new SqlConnection(constr))
                {
                    SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);
                    objSQLParameters.Add("@Action", DbType.String, bookMaster.Action.ToLower(), ParameterDirection.Input);
                    objSQLParameters.Add("@NewspaperId", DbType.Int64, bookMaster.NewspaperId, ParameterDirection.Input);
                    objSQLParameters.Add("@NewsPaperName", DbType.String, bookMaster.NewsPaperName, ParameterDirection.Input);
                    objSQLParameters.Add("@VendorId", DbType.Int64, bookMaster.VendorId, ParameterDirection.Input);
                    objSQLParameters.Add("@NewspaperPrice", DbType.String, bookMaster.NewspaperPrice, ParameterDirection.Input);
                    objSQLParameters.Add("@NewspaperDate", DbType.String, bookMaster.NewspaperDate, ParameterDirection.Input);

                    objSQLParameters.Add("@NewsPaperLanguage", DbType.String, bookMaster.NewsPaperLanguage, ParameterDirection.Input);
                    objSQLParameters.Add("@BillNo", DbType.String, bookMaster.BillNo, ParameterDirection.Input);
                    objSQLParameters.Add("@NewspaperRemarks", DbType.String, bookMaster.NewspaperRemarks, ParameterDirection.Input);
                    objSQLParameters.Add("@NewspaperBillDate", DbType.String, bookMaster.NewspaperBillDate, ParameterDirection.Input);

                    objSQLParameters.Add("@loggedinuser", DbType.Int32, bookMaster.InsertedUserID, ParameterDirection.Input);
                    objSQLParameters.Add("@SchoolId", DbType.Int32, bookMaster.SchoolId, ParameterDirection.Input);
                    objSQLParameters.Add("@BranchId", DbType.Int32, bookMaster.BranchId, ParameterDirection.Input);

                    objSQLParameters.Add("@rcode", DbType.Int32, 1, ParameterDirection.Output);
                    objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                    objCommand.ExecuteDBQuery(CommandType.StoredProcedure, "AddLibraryNewspaperDetails2", objSQLParameters);

                    string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                    string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));

                    List<BookMaster> objBookList = new List<BookMaster>();
                    response = new ResponseBookMaster();
                    response.responseCode = rc;
                    response.responseMessage = rm;
                    response.responseObject = objBookList;
                    conn.Close();
                }
            }
            catch (Exception e)
            {
                response.responseCode = "Error";
                response.responseMessage = e.Message;
            }

            return response;

        }
        /// <summary>
        /// Reads newspapers through AddLibraryNewspaperDetails2 with the same inputs as the write.
        /// Unlike GetNewspaperDetails, no FromDate or ToDate is sent, so any filtering depends on
        /// the other fields and Action.
        /// </summary>
        public ResponseBookMaster GetNewspaperDetails2(BookMaster bookMaster)
        {
            try
            {
                Hashtable htUser = new Hashtable();
                CommandExecutor objCommand = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                string strTableName = "tblBooks";
                SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);

                objSQLParameters.Add("@Action", DbType.String, bookMaster.Action.ToLower(), ParameterDirection.Input);
                objSQLParameters.Add("@NewspaperId", DbType.Int64, bookMaster.NewspaperId, ParameterDirection.Input);
                objSQLParameters.Add("@NewsPaperName", DbType.String, bookMaster.NewsPaperName, ParameterDirection.Input);
                objSQLParameters.Add("@VendorId", DbType.Int64, bookMaster.VendorId, ParameterDirection.Input);
                objSQLParameters.Add("@NewspaperPrice", DbType.String, bookMaster.NewspaperPrice, ParameterDirection.Input);
                objSQLParameters.Add("@NewspaperDate", DbType.String, bookMaster.NewspaperDate, ParameterDirection.Input);
                objSQLParameters.Add("@NewsPaperLanguage", DbType.String, bookMaster.NewsPaperLanguage, ParameterDirection.Input);
                objSQLParameters.Add("@BillNo", DbType.String, bookMaster.BillNo, ParameterDirection.Input);
                objSQLParameters.Add("@NewspaperRemarks", DbType.String, bookMaster.NewspaperRemarks, ParameterDirection.Input);
                objSQLParameters.Add("@NewspaperBillDate", DbType.String, bookMaster.NewspaperBillDate, ParameterDirection.Input);

                objSQLParameters.Add("@loggedinuser", DbType.Int32, bookMaster.InsertedUserID, ParameterDirection.Input);
                objSQLParameters.Add("@SchoolId", DbType.Int32, bookMaster.SchoolId, ParameterDirection.Input);
                objSQLParameters.Add("@BranchId", DbType.Int32, bookMaster.BranchId, ParameterDirection.Input);

                objSQLParameters.Add("@rcode", DbType.Int32, 1, ParameterDirection.Output);
                objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "AddLibraryNewspaperDetails2", dsUser, new String[] { strTableName }, objSQLParameters);

                string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));

                List<BookMaster> objBookList = new List<BookMaster>();
                if (dsUser != null)
                {
                    if ((dsUser != null) && (dsUser.Tables.Count == 1))
                    {
                        foreach (DataRow Books in dsUser.Tables[0].Rows)
                        {
                            // Adds remarks, bill number, bill date and language to the older
                            // newspaper mapping. These are all text, so only the ID columns can
                            // make a row throw.
                            objBookList.Add(new BookMaster
                            {
                                VendorId = Convert.ToInt64(Books["VendorID"]),
                                VendorName = Convert.ToString(Books["VendorName"]),

                                NewspaperId = Convert.ToInt64(Books["NewsPaperId"]),
                                NewsPaperName = Convert.ToString(Books["NewsPaperName"]),
                                NewspaperPrice = Convert.ToString(Books["NewspaperPrice"]),
                                NewspaperDate = Convert.ToString(Books["NewspaperDate"]),

                                UpdatedOn = Convert.ToString(Books["UpdatedOn"]),
                                CreatedOnDate = Convert.ToString(Books["CreatedOn"]),

                                NewspaperRemarks = Convert.ToString(Books["NewspaperRemarks"]),

                                BillNo = Convert.ToString(Books["BillNo"]),
                                NewspaperBillDate = Convert.ToString(Books["NewspaperBillDate"]),
                                NewsPaperLanguage = Convert.ToString(Books["NewsPaperLanguage"])

                            });
                        }
                    }
                }
                return new ResponseBookMaster
                {
                    responseCode = rc,
                    responseMessage = rm,
                    responseObject = objBookList
                };

            }
            catch (Exception e)
            {
                StackTrace stackTrace = new System.Diagnostics.StackTrace();
                return new ResponseBookMaster
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }
        }
        /// <summary>
        /// Magazine write through AddLibraryMagazineDetails2. It adds subscription, billing,
        /// contact and period fields (TimePeriod, MagazineFromDate to MagazineToDate, month and
        /// year) to InsertUpdateDeleteMagazineRecord's inputs.
        /// </summary>
        public ResponseBookMaster InsertUpdateDeleteMagazineRecord2(BookMaster bookMaster)
        {
            ResponseBookMaster response = new ResponseBookMaster();
            try
            {
                Hashtable htUser = new Hashtable();
                string constr = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor objCommand = new CommandExecutor(constr, true);
                bookMaster.CreatedOn = System.DateTime.Now;
                bookMaster.CreatedBy = Convert.ToInt64(bookMaster.InsertedUserID);
                using (SqlConnection conn = new SqlConnection(constr))
                {
                    SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);
                    objSQLParameters.Add("@Action", DbType.String, bookMaster.Action.ToLower(), ParameterDirection.Input);
                    objSQLParameters.Add("@MagazineId", DbType.Int64, bookMaster.MagazineId, ParameterDirection.Input);
                    objSQLParameters.Add("@MagazineName", DbType.String, bookMaster.MagazineName, ParameterDirection.Input);
                    objSQLParameters.Add("@VendorId", DbType.Int64, bookMaster.VendorId, ParameterDirection.Input);
                    objSQLParameters.Add("@MagazinePrice", DbType.String, bookMaster.MagazinePrice, ParameterDirection.Input);
                    objSQLParameters.Add("@MagazineEditor", DbType.String, bookMaster.MagazineEditor, ParameterDirection.Input);
                    objSQLParameters.Add("@MagazinePublisher", DbType.String, bookMaster.MagazinePublisher, ParameterDirection.Input);
                    objSQLParameters.Add("@MagazineQuantity", DbType.Int64, bookMaster.MagazineQuantity, ParameterDirection.Input);
                    objSQLParameters.Add("@pages", DbType.String, bookMaster.pages, ParameterDirection.Input);
                    objSQLParameters.Add("@MagazineEdition", DbType.String, bookMaster.MagazineEdition, ParameterDirection.Input);

                    objSQLParameters.Add("@loggedinuser", DbType.Int32, bookMaster.InsertedUserID, ParameterDirection.Input);
                    objSQLParameters.Add("@SchoolId", DbType.Int32, bookMaster.SchoolId, ParameterDirection.Input);
                    objSQLParameters.Add("@BranchId", DbType.Int32, bookMaster.BranchId, ParameterDirection.Input);


                    // The period fields are all strings, so their validity and format are checked,
                    // if at all, inside the procedure.
                    objSQLParameters.Add("@TimePeriod", DbType.String, bookMaster.TimePeriod, ParameterDirection.Input);
                    objSQLParameters.Add("@MagazineVolume", DbType.String, bookMaster.MagazineVolume, ParameterDirection.Input);
                    objSQLParameters.Add("@MagazineBillNo", DbType.String, bookMaster.MagazineBillNo, ParameterDirection.Input);
                    objSQLParameters.Add("@MagazineBillDate", DbType.String, bookMaster.MagazineBillDate, ParameterDirection.Input);
                    objSQLParameters.Add("@MagazineSubscriptionNo", DbType.String, bookMaster.MagazineSubscriptionNo, ParameterDirection.Input);
                    objSQLParameters.Add("@MagazineSubject", DbType.String, bookMaster.MagazineSubject, ParameterDirection.Input);
                    objSQLParameters.Add("@MagazineEmail", DbType.String, bookMaster.MagazineEmail, ParameterDirection.Input);
                    objSQLParameters.Add("@MagazinePhoneNo", DbType.String, bookMaster.MagazinePhoneNo, ParameterDirection.Input);
                    objSQLParameters.Add("@MagazineFromDate", DbType.String, bookMaster.MagazineFromDate, ParameterDirection.Input);
                    objSQLParameters.Add("@MagazineToDate", DbType.String, bookMaster.MagazineToDate, ParameterDirection.Input);
                    objSQLParameters.Add("@MagazineMonth", DbType.String, bookMaster.MagazineMonth, ParameterDirection.Input);
                    objSQLParameters.Add("@MagazineYear", DbType.String, bookMaster.MagazineYear, ParameterDirection.Input);
                    objSQLParameters.Add("@rcode", DbType.Int32, 1, ParameterDirection.Output);
                    objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                    objCommand.ExecuteDBQuery(CommandType.StoredProcedure, "AddLibraryMagazineDetails2", objSQLParameters);

                    string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                    string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));

                    List<BookMaster> objBookList = new List<BookMaster>();
                    response = new ResponseBookMaster();
                    response.responseCode = rc;
                    response.responseMessage = rm;
                    response.responseObject = objBookList;
                    conn.Close();
                }
            }
            catch (Exception e)
            {
                response.responseCode = "Error";
                response.responseMessage = e.Message;
            }

            return response;

        }
        /// <summary>
        /// Reads magazines through AddLibraryMagazineDetails2 with the same inputs as
        /// InsertUpdateDeleteMagazineRecord2. The result maps every field the write sends back onto
        /// BookMaster.
        /// </summary>
        public ResponseBookMaster GetMagazineDetails2(BookMaster bookMaster)
        {
            try
            {
                Hashtable htUser = new Hashtable();
                CommandExecutor objCommand = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                string strTableName = "tblBooks";
                SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);

                objSQLParameters.Add("@Action", DbType.String, bookMaster.Action.ToLower(), ParameterDirection.Input);
                objSQLParameters.Add("@MagazineId", DbType.Int64, bookMaster.MagazineId, ParameterDirection.Input);
                objSQLParameters.Add("@MagazineName", DbType.String, bookMaster.MagazineName, ParameterDirection.Input);
                objSQLParameters.Add("@VendorId", DbType.Int64, bookMaster.VendorId, ParameterDirection.Input);
                objSQLParameters.Add("@MagazinePrice", DbType.String, bookMaster.MagazinePrice, ParameterDirection.Input);
                objSQLParameters.Add("@MagazineEditor", DbType.String, bookMaster.MagazineEditor, ParameterDirection.Input);
                objSQLParameters.Add("@MagazinePublisher", DbType.String, bookMaster.MagazinePublisher, ParameterDirection.Input);
                objSQLParameters.Add("@MagazineQuantity", DbType.Int64, bookMaster.MagazineQuantity, ParameterDirection.Input);
                objSQLParameters.Add("@pages", DbType.String, bookMaster.pages, ParameterDirection.Input);
                objSQLParameters.Add("@MagazineEdition", DbType.String, bookMaster.MagazineEdition, ParameterDirection.Input);

                objSQLParameters.Add("@loggedinuser", DbType.Int32, bookMaster.InsertedUserID, ParameterDirection.Input);
                objSQLParameters.Add("@SchoolId", DbType.Int32, bookMaster.SchoolId, ParameterDirection.Input);
                objSQLParameters.Add("@BranchId", DbType.Int32, bookMaster.BranchId, ParameterDirection.Input);

                objSQLParameters.Add("@TimePeriod", DbType.String, bookMaster.TimePeriod, ParameterDirection.Input);
                objSQLParameters.Add("@MagazineVolume", DbType.String, bookMaster.MagazineVolume, ParameterDirection.Input);
                objSQLParameters.Add("@MagazineBillNo", DbType.String, bookMaster.MagazineBillNo, ParameterDirection.Input);
                objSQLParameters.Add("@MagazineBillDate", DbType.String, bookMaster.MagazineBillDate, ParameterDirection.Input);
                objSQLParameters.Add("@MagazineSubscriptionNo", DbType.String, bookMaster.MagazineSubscriptionNo, ParameterDirection.Input);
                objSQLParameters.Add("@MagazineSubject", DbType.String, bookMaster.MagazineSubject, ParameterDirection.Input);
                objSQLParameters.Add("@MagazineEmail", DbType.String, bookMaster.MagazineEmail, ParameterDirection.Input);
                objSQLParameters.Add("@MagazinePhoneNo", DbType.String, bookMaster.MagazinePhoneNo, ParameterDirection.Input);
                objSQLParameters.Add("@MagazineFromDate", DbType.String, bookMaster.MagazineFromDate, ParameterDirection.Input);
                objSQLParameters.Add("@MagazineToDate", DbType.String, bookMaster.MagazineToDate, ParameterDirection.Input);
                objSQLParameters.Add("@MagazineMonth", DbType.String, bookMaster.MagazineMonth, ParameterDirection.Input);
                objSQLParameters.Add("@MagazineYear", DbType.String, bookMaster.MagazineYear, ParameterDirection.Input);
                objSQLParameters.Add("@rcode", DbType.Int32, 1, ParameterDirection.Output);
                objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "AddLibraryMagazineDetails2", dsUser, new String[] { strTableName }, objSQLParameters);

                string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));

                List<BookMaster> objBookList = new List<BookMaster>();
                if (dsUser != null)
                {
                    if ((dsUser != null) && (dsUser.Tables.Count == 1))
                    {
                        foreach (DataRow Books in dsUser.Tables[0].Rows)
                        {
                            // Only MagazineId, MagazineQuantity and VendorID are typed. The
                            // subscription and period fields are text and become "" on NULL.
                            objBookList.Add(new BookMaster
                            {
                                MagazineId = Convert.ToInt64(Books["MagazineId"]),
                                MagazineName = Convert.ToString(Books["MagazineName"]),

                                MagazinePrice = Convert.ToString(Books["MagazinePrice"]),
                                MagazineEditor = Convert.ToString(Books["MagazineEditor"]),
                                MagazinePublisher = Convert.ToString(Books["MagazinePublisher"]),
                                MagazineQuantity = Convert.ToInt64(Books["MagazineQuantity"]),
                                pages = Convert.ToString(Books["pages"]),
                                MagazineEdition = Convert.ToString(Books["MagazineEdition"]),

                                VendorId = Convert.ToInt64(Books["VendorID"]),
                                VendorName = Convert.ToString(Books["VendorName"]),

                                UpdatedOn = Convert.ToString(Books["UpdatedOn"]),
                                CreatedOnDate = Convert.ToString(Books["CreatedOn"]),

                                TimePeriod = Convert.ToString(Books["TimePeriod"]),
                                MagazineVolume = Convert.ToString(Books["MagazineVolume"]),
                                MagazineBillNo = Convert.ToString(Books["MagazineBillNo"]),
                                MagazineBillDate = Convert.ToString(Books["MagazineBillDate"]),
                                MagazineSubscriptionNo = Convert.ToString(Books["MagazineSubscriptionNo"]),
                                MagazineSubject = Convert.ToString(Books["MagazineSubject"]),
                                MagazineEmail = Convert.ToString(Books["MagazineEmail"]),
                                MagazinePhoneNo = Convert.ToString(Books["MagazinePhoneNo"]),
                                MagazineFromDate = Convert.ToString(Books["MagazineFromDate"]),
                                MagazineMonth = Convert.ToString(Books["MagazineMonth"]),
                                MagazineYear = Convert.ToString(Books["MagazineYear"]),
                                MagazineToDate = Convert.ToString(Books["MagazineToDate"])
                            });
                        }
                    }
                }
                return new ResponseBookMaster
                {
                    responseCode = rc,
                    responseMessage = rm,
                    responseObject = objBookList
                };

            }
            catch (Exception e)
            {
                StackTrace stackTrace = new System.Diagnostics.StackTrace();
                return new ResponseBookMaster
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }
        }

        #endregion

        #region Printed General

        public List<PrintedGeneralList> objPrintedGeneralList { get; set; }

        public ResponseBookMaster GetInsertUpdateDeletePrintedGeneralDetails(BookMaster bookMaster)
        {

            try
            {
                Hashtable htUser = new Hashtable();
                CommandExecutor objCommand = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                string strTableName = "tblPrintedGeneral";
                SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);

                // Lowercased Action, so callers can pass any case. A null Action ends in the catch
                // with code "0".
                objSQLParameters.Add("@Action", DbType.String, bookMaster.Action.ToLower(), ParameterDirection.Input);
                objSQLParameters.Add("@PrintedGeneralId", DbType.Int64, bookMaster.PrintedGeneralId, ParameterDirection.Input);
                objSQLParameters.Add("@PrintedGeneralName", DbType.String, bookMaster.PrintedGeneralName, ParameterDirection.Input);
                objSQLParameters.Add("@VendorId", DbType.Int64, bookMaster.VendorId, ParameterDirection.Input);
                objSQLParameters.Add("@PrintedGeneralPrice", DbType.String, bookMaster.PrintedGeneralPrice, ParameterDirection.Input);
                objSQLParameters.Add("@PrintedGeneralEditor", DbType.String, bookMaster.PrintedGeneralEditor, ParameterDirection.Input);
                objSQLParameters.Add("@PrintedGeneralPublisher", DbType.String, bookMaster.PrintedGeneralPublisher, ParameterDirection.Input);
                objSQLParameters.Add("@PrintedGeneralQuantity", DbType.Int64, bookMaster.PrintedGeneralQuantity, ParameterDirection.Input);
                objSQLParameters.Add("@pages", DbType.String, bookMaster.pages, ParameterDirection.Input);
                objSQLParameters.Add("@PrintedGeneralEdition", DbType.String, bookMaster.PrintedGeneralEdition, ParameterDirection.Input);

                objSQLParameters.Add("@loggedinuser", DbType.Int32, bookMaster.InsertedUserID, ParameterDirection.Input);
                objSQLParameters.Add("@SchoolId", DbType.Int32, bookMaster.SchoolId, ParameterDirection.Input);
                objSQLParameters.Add("@BranchId", DbType.Int32, bookMaster.BranchId, ParameterDirection.Input);


                objSQLParameters.Add("@PrintedGeneralTimePeriod", DbType.String, bookMaster.PrintedGeneralTimePeriod, ParameterDirection.Input);
                objSQLParameters.Add("@PrintedGeneralVolume", DbType.String, bookMaster.PrintedGeneralVolume, ParameterDirection.Input);
                objSQLParameters.Add("@PrintedGeneralBillNo", DbType.String, bookMaster.PrintedGeneralBillNo, ParameterDirection.Input);
                objSQLParameters.Add("@PrintedGeneralBillDate", DbType.String, bookMaster.PrintedGeneralBillDate, ParameterDirection.Input);
                objSQLParameters.Add("@PrintedGeneralSubscriptionNo", DbType.String, bookMaster.PrintedGeneralSubscriptionNo, ParameterDirection.Input);
                objSQLParameters.Add("@PrintedGeneralSubject ", DbType.String, bookMaster.PrintedGeneralSubject, ParameterDirection.Input);
                objSQLParameters.Add("@PrintedGeneralEmail", DbType.String, bookMaster.PrintedGeneralEmail, ParameterDirection.Input);
                objSQLParameters.Add("@PrintedGeneralPhoneNo", DbType.String, bookMaster.PrintedGeneralPhoneNo, ParameterDirection.Input);
                objSQLParameters.Add("@PrintedGeneralFromdate", DbType.String, bookMaster.PrintedGeneralFromDate, ParameterDirection.Input);
                objSQLParameters.Add("@PrintedGeneralTodate", DbType.String, bookMaster.PrintedGeneralToDate, ParameterDirection.Input);
                objSQLParameters.Add("@PrintedGeneralMonth", DbType.String, bookMaster.PrintedGeneralMonth, ParameterDirection.Input);
                objSQLParameters.Add("@PrintedGeneralYear", DbType.String, bookMaster.PrintedGeneralYear, ParameterDirection.Input);
                objSQLParameters.Add("@PrintedGeneralAccessionNo", DbType.String, bookMaster.PrintedGeneralAccessionNo, ParameterDirection.Input);

                objSQLParameters.Add("@rcode", DbType.Int32, 1, ParameterDirection.Output);
                objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDataSet is used even for writes, so a write that selects nothing just
                // yields an empty inner list.
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "examptc.AddPrintedGeneralDetails", dsUser, new String[] { strTableName }, objSQLParameters);

                string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));
                // This local list, not the class property of the same name, is what gets filled
                // and returned.
                List<PrintedGeneralList> objPrintedGeneralList = new List<PrintedGeneralList>();

                if (dsUser != null)
                {
                    if ((dsUser != null) && (dsUser.Tables.Count == 1))
                    {
                        foreach (DataRow Books in dsUser.Tables[0].Rows)
                        {
                            // PrintedGeneralId, PrintedGeneralQuantity and VendorID are converted
                            // to Int64, so NULLs there throw. The remaining fields, including
                            // dates, stay as text.
                            objPrintedGeneralList.Add(new PrintedGeneralList
                            {
                                PrintedGeneralId = Convert.ToInt64(Books["PrintedGeneralId"]),
                                PrintedGeneralName = Convert.ToString(Books["PrintedGeneralName"]),

                                PrintedGeneralPrice = Convert.ToString(Books["PrintedGeneralPrice"]),
                                PrintedGeneralEditor = Convert.ToString(Books["PrintedGeneralEditor"]),
                                PrintedGeneralPublisher = Convert.ToString(Books["PrintedGeneralPublisher"]),
                                PrintedGeneralQuantity = Convert.ToInt64(Books["PrintedGeneralQuantity"]),
                                pages = Convert.ToString(Books["pages"]),
                                PrintedGeneralEdition = Convert.ToString(Books["PrintedGeneralEdition"]),

                                VendorId = Convert.ToInt64(Books["VendorID"]),
                                VendorName = Convert.ToString(Books["VendorName"]),

                                CreatedOnDate = Convert.ToString(Books["CreatedOn"]),

                                PrintedGeneralTimePeriod = Convert.ToString(Books["PrintedGeneralTimePeriod"]),
                                PrintedGeneralVolume = Convert.ToString(Books["PrintedGeneralVolume"]),
                                PrintedGeneralBillNo = Convert.ToString(Books["PrintedGeneralBillNo"]),
                                PrintedGeneralBillDate = Convert.ToString(Books["PrintedGeneralBillDate"]),
                                PrintedGeneralSubscriptionNo = Convert.ToString(Books["PrintedGeneralSubscriptionNo"]),
                                PrintedGeneralSubject = Convert.ToString(Books["PrintedGeneralSubject"]),
                                PrintedGeneralEmail = Convert.ToString(Books["PrintedGeneralEmail"]),
                                PrintedGeneralPhoneNo = Convert.ToString(Books["PrintedGeneralPhoneNo"]),
                                PrintedGeneralFromDate = Convert.ToString(Books["PrintedGeneralFromDate"]),
                                PrintedGeneralMonth = Convert.ToString(Books["PrintedGeneralMonth"]),
                                PrintedGeneralYear = Convert.ToString(Books["PrintedGeneralYear"]),
                                PrintedGeneralToDate = Convert.ToString(Books["PrintedGeneralToDate"]),
                                PrintedGeneralAccessionNo = Convert.ToString(Books["PrintedGeneralAccessionNo"])
                            });
                        }
                    }
                }
                // Wrapping puts the list one level down. Callers read
                // responseObject[0].PrintedGeneralList rather than iterating responseObject
                // directly. An empty result is still one wrapper holding an empty list.
                List<BookMaster> ObjBookVM = new List<BookMaster>();
                ObjBookVM.Add(new BookMaster
                {
                    PrintedGeneralList = objPrintedGeneralList
                });
                return new ResponseBookMaster
                {
                    responseCode = rc,
                    responseMessage = rm,
                    responseObject = ObjBookVM
                };

            }
            catch (Exception e)
            {
                StackTrace stackTrace = new System.Diagnostics.StackTrace();
                return new ResponseBookMaster
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }
        }

        #endregion

        #region Project

        public List<ProjectList> objProjectList { get; set; }

        /// <summary>
        /// Same pattern as the printed-general method, applied to projects through
        /// examptc.AddProjectDetails. The rows are wrapped in one BookMaster's ProjectList.
        /// Failures return code "0" with a null responseObject.
        /// </summary>
        public ResponseBookMaster GetInsertUpdateDeleteProjectDetails(BookMaster bookMaster)
        {
            ResponseBookMaster response = new ResponseBookMaster();
            try
            {
                Hashtable htUser = new Hashtable();
                CommandExecutor objCommand = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                string strTableName = "tblProject";
                SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);

                // Lowercased Action chooses the operation inside the procedure; a null Action
                // leads to the catch.
                objSQLParameters.Add("@Action", DbType.String, bookMaster.Action.ToLower(), ParameterDirection.Input);
                objSQLParameters.Add("@ProjectId", DbType.Int64, bookMaster.ProjectId, ParameterDirection.Input);
                objSQLParameters.Add("@ProjectName", DbType.String, bookMaster.ProjectName, ParameterDirection.Input);
                objSQLParameters.Add("@VendorId", DbType.Int64, bookMaster.VendorId, ParameterDirection.Input);
                objSQLParameters.Add("@ProjectPrice", DbType.String, bookMaster.ProjectPrice, ParameterDirection.Input);
                objSQLParameters.Add("@ProjectEditor", DbType.String, bookMaster.ProjectEditor, ParameterDirection.Input);
                objSQLParameters.Add("@ProjectPublisher", DbType.String, bookMaster.ProjectPublisher, ParameterDirection.Input);
                objSQLParameters.Add("@ProjectQuantity", DbType.Int64, bookMaster.ProjectQuantity, ParameterDirection.Input);
                objSQLParameters.Add("@pages", DbType.String, bookMaster.pages, ParameterDirection.Input);
                objSQLParameters.Add("@ProjectEdition", DbType.String, bookMaster.ProjectEdition, ParameterDirection.Input);

                objSQLParameters.Add("@loggedinuser", DbType.Int32, bookMaster.InsertedUserID, ParameterDirection.Input);
                objSQLParameters.Add("@SchoolId", DbType.Int32, bookMaster.SchoolId, ParameterDirection.Input);
                objSQLParameters.Add("@BranchId", DbType.Int32, bookMaster.BranchId, ParameterDirection.Input);


                objSQLParameters.Add("@ProjectTimePeriod", DbType.String, bookMaster.ProjectTimePeriod, ParameterDirection.Input);
                objSQLParameters.Add("@ProjectVolume", DbType.String, bookMaster.ProjectVolume, ParameterDirection.Input);
                objSQLParameters.Add("@ProjectBillNo", DbType.String, bookMaster.ProjectBillNo, ParameterDirection.Input);
                objSQLParameters.Add("@ProjectBillDate", DbType.String, bookMaster.ProjectBillDate, ParameterDirection.Input);
                objSQLParameters.Add("@ProjectSubscriptionNo", DbType.String, bookMaster.ProjectSubscriptionNo, ParameterDirection.Input);
                objSQLParameters.Add("@ProjectSubject ", DbType.String, bookMaster.ProjectSubject, ParameterDirection.Input);
                objSQLParameters.Add("@ProjectEmail", DbType.String, bookMaster.ProjectEmail, ParameterDirection.Input);
                objSQLParameters.Add("@ProjectPhoneNo", DbType.String, bookMaster.ProjectPhoneNo, ParameterDirection.Input);
                objSQLParameters.Add("@ProjectFromdate", DbType.String, bookMaster.ProjectFromDate, ParameterDirection.Input);
                objSQLParameters.Add("@ProjectTodate", DbType.String, bookMaster.ProjectToDate, ParameterDirection.Input);
                objSQLParameters.Add("@ProjectMonth", DbType.String, bookMaster.ProjectMonth, ParameterDirection.Input);
                objSQLParameters.Add("@ProjectYear", DbType.String, bookMaster.ProjectYear, ParameterDirection.Input);
                objSQLParameters.Add("@ProjectAccessionNo", DbType.String, bookMaster.ProjectAccessionNo, ParameterDirection.Input);

                objSQLParameters.Add("@rcode", DbType.Int32, 1, ParameterDirection.Output);
                objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "examptc.AddProjectDetails", dsUser, new String[] { strTableName }, objSQLParameters);

                string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));
                List<ProjectList> objProjectList = new List<ProjectList>();

                if (dsUser != null)
                {
                    if ((dsUser != null) && (dsUser.Tables.Count == 1))
                    {
                        foreach (DataRow Books in dsUser.Tables[0].Rows)
                        {
                            // ProjectId, ProjectQuantity and VendorID are the typed columns that
                            // must not be NULL; the rest are text.
                            objProjectList.Add(new ProjectList
                            {
                                ProjectId = Convert.ToInt64(Books["ProjectId"]),
                                ProjectName = Convert.ToString(Books["ProjectName"]),

                                ProjectPrice = Convert.ToString(Books["ProjectPrice"]),
                                ProjectEditor = Convert.ToString(Books["ProjectEditor"]),
                                ProjectPublisher = Convert.ToString(Books["ProjectPublisher"]),
                                ProjectQuantity = Convert.ToInt64(Books["ProjectQuantity"]),
                                pages = Convert.ToString(Books["pages"]),
                                ProjectEdition = Convert.ToString(Books["ProjectEdition"]),

                                VendorId = Convert.ToInt64(Books["VendorID"]),
                                VendorName = Convert.ToString(Books["VendorName"]),

                                CreatedOnDate = Convert.ToString(Books["CreatedOn"]),

                                ProjectTimePeriod = Convert.ToString(Books["ProjectTimePeriod"]),
                                ProjectVolume = Convert.ToString(Books["ProjectVolume"]),
                                ProjectBillNo = Convert.ToString(Books["ProjectBillNo"]),
                                ProjectBillDate = Convert.ToString(Books["ProjectBillDate"]),
                                ProjectSubscriptionNo = Convert.ToString(Books["ProjectSubscriptionNo"]),
                                ProjectSubject = Convert.ToString(Books["ProjectSubject"]),
                                ProjectEmail = Convert.ToString(Books["ProjectEmail"]),
                                ProjectPhoneNo = Convert.ToString(Books["ProjectPhoneNo"]),
                                ProjectFromDate = Convert.ToString(Books["ProjectFromDate"]),
                                ProjectMonth = Convert.ToString(Books["ProjectMonth"]),
                                ProjectYear = Convert.ToString(Books["ProjectYear"]),
                                ProjectToDate = Convert.ToString(Books["ProjectToDate"]),
                                ProjectAccessionNo = Convert.ToString(Books["ProjectAccessionNo"])
                            });
                        }
                    }
                }
                // As with printed general, callers read responseObject[0].ProjectList.
                List<BookMaster> ObjBookVM = new List<BookMaster>();
                ObjBookVM.Add(new BookMaster
                {
                    ProjectList = objProjectList
                });
                return new ResponseBookMaster
                {
                    responseCode = rc,
                    responseMessage = rm,
                    responseObject = ObjBookVM
                };

            }
            catch (Exception e)
            {
                StackTrace stackTrace = new System.Diagnostics.StackTrace();
                return new ResponseBookMaster
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }
        }

        #endregion

        #region CD

        public List<CDList> objCDList { get; set; }

        /// <summary>
        /// Same pattern for CDs through examptc.AddCDDetails. The returned rows become CDList items
        /// inside a single BookMaster's CDList.
        /// </summary>
        public ResponseBookMaster GetInsertUpdateDeleteCDDetails(BookMaster bookMaster)
        {

            try
            {
                Hashtable htUser = new Hashtable();
                CommandExecutor objCommand = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                string strTableName = "tblCD";
                SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);

                // Lowercased Action picks the operation. The same action text drives both writes
                // and reads here.
                objSQLParameters.Add("@Action", DbType.String, bookMaster.Action.ToLower(), ParameterDirection.Input);
                objSQLParameters.Add("@CDId", DbType.Int64, bookMaster.CDId, ParameterDirection.Input);
                objSQLParameters.Add("@CDName", DbType.String, bookMaster.CDName, ParameterDirection.Input);
                objSQLParameters.Add("@VendorId", DbType.Int64, bookMaster.VendorId, ParameterDirection.Input);
                objSQLParameters.Add("@CDPrice", DbType.String, bookMaster.CDPrice, ParameterDirection.Input);
                objSQLParameters.Add("@CDEditor", DbType.String, bookMaster.CDEditor, ParameterDirection.Input);
                objSQLParameters.Add("@CDPublisher", DbType.String, bookMaster.CDPublisher, ParameterDirection.Input);
                objSQLParameters.Add("@CDQuantity", DbType.Int64, bookMaster.CDQuantity, ParameterDirection.Input);
                objSQLParameters.Add("@pages", DbType.String, bookMaster.pages, ParameterDirection.Input);
                objSQLParameters.Add("@CDEdition", DbType.String, bookMaster.CDEdition, ParameterDirection.Input);

                objSQLParameters.Add("@loggedinuser", DbType.Int32, bookMaster.InsertedUserID, ParameterDirection.Input);
                objSQLParameters.Add("@SchoolId", DbType.Int32, bookMaster.SchoolId, ParameterDirection.Input);
                objSQLParameters.Add("@BranchId", DbType.Int32, bookMaster.BranchId, ParameterDirection.Input);

                objSQLParameters.Add("@CDTimePeriod", DbType.String, bookMaster.CDTimePeriod, ParameterDirection.Input);
                objSQLParameters.Add("@CDVolume", DbType.String, bookMaster.CDVolume, ParameterDirection.Input);
                objSQLParameters.Add("@CDBillNo", DbType.String, bookMaster.CDBillNo, ParameterDirection.Input);
                objSQLParameters.Add("@CDBillDate", DbType.String, bookMaster.CDBillDate, ParameterDirection.Input);
                objSQLParameters.Add("@CDSubscriptionNo", DbType.String, bookMaster.CDSubscriptionNo, ParameterDirection.Input);
                objSQLParameters.Add("@CDSubject ", DbType.String, bookMaster.CDSubject, ParameterDirection.Input);
                objSQLParameters.Add("@CDEmail", DbType.String, bookMaster.CDEmail, ParameterDirection.Input);
                objSQLParameters.Add("@CDPhoneNo", DbType.String, bookMaster.CDPhoneNo, ParameterDirection.Input);
                objSQLParameters.Add("@CDFromdate", DbType.String, bookMaster.CDFromDate, ParameterDirection.Input);
                objSQLParameters.Add("@CDTodate", DbType.String, bookMaster.CDToDate, ParameterDirection.Input);
                objSQLParameters.Add("@CDMonth", DbType.String, bookMaster.CDMonth, ParameterDirection.Input);
                objSQLParameters.Add("@CDYear", DbType.String, bookMaster.CDYear, ParameterDirection.Input);
                objSQLParameters.Add("@CDAccessionNo", DbType.String, bookMaster.CDAccessionNo, ParameterDirection.Input);

                objSQLParameters.Add("@rcode", DbType.Int32, 1, ParameterDirection.Output);
                objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "examptc.AddCDDetails", dsUser, new String[] { strTableName }, objSQLParameters);

                string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));
                List<CDList> objCDList = new List<CDList>();

                if (dsUser != null)
                {
                    if ((dsUser != null) && (dsUser.Tables.Count == 1))
                    {
                        foreach (DataRow Books in dsUser.Tables[0].Rows)
                        {
                            // CDId, CDQuantity and VendorID must be non-NULL; the other fields are
                            // text.
                            objCDList.Add(new CDList
                            {
                                CDId = Convert.ToInt64(Books["CDId"]),
                                CDName = Convert.ToString(Books["CDName"]),

                                CDPrice = Convert.ToString(Books["CDPrice"]),
                                CDEditor = Convert.ToString(Books["CDEditor"]),
                                CDPublisher = Convert.ToString(Books["CDPublisher"]),
                                CDQuantity = Convert.ToInt64(Books["CDQuantity"]),
                                pages = Convert.ToString(Books["pages"]),
                                CDEdition = Convert.ToString(Books["CDEdition"]),

                                VendorId = Convert.ToInt64(Books["VendorID"]),
                                VendorName = Convert.ToString(Books["VendorName"]),

                                CreatedOnDate = Convert.ToString(Books["CreatedOn"]),

                                CDTimePeriod = Convert.ToString(Books["CDTimePeriod"]),
                                CDVolume = Convert.ToString(Books["CDVolume"]),
                                CDBillNo = Convert.ToString(Books["CDBillNo"]),
                                CDBillDate = Convert.ToString(Books["CDBillDate"]),
                                CDSubscriptionNo = Convert.ToString(Books["CDSubscriptionNo"]),
                                CDSubject = Convert.ToString(Books["CDSubject"]),
                                CDEmail = Convert.ToString(Books["CDEmail"]),
                                CDPhoneNo = Convert.ToString(Books["CDPhoneNo"]),
                                CDFromDate = Convert.ToString(Books["CDFromDate"]),
                                CDMonth = Convert.ToString(Books["CDMonth"]),
                                CDYear = Convert.ToString(Books["CDYear"]),
                                CDToDate = Convert.ToString(Books["CDToDate"]),
                                CDAccessionNo = Convert.ToString(Books["CDAccessionNo"])
                            });
                        }
                    }
                }
                // Callers read responseObject[0].CDList. RecordCount is not set by this method.
                List<BookMaster> ObjBookVM = new List<BookMaster>();
                ObjBookVM.Add(new BookMaster
                {
                    CDList = objCDList
                });
                return new ResponseBookMaster
                {
                    responseCode = rc,
                    responseMessage = rm,
                    responseObject = ObjBookVM
                };

            }
            catch (Exception e)
            {
                StackTrace stackTrace = new System.Diagnostics.StackTrace();
                return new ResponseBookMaster
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }
        }

        #endregion


        #region Subject, Barcode and Dropdown

        #region SubjectCount
        public List<BookList2> objBookList2 { get; set; }
        /// <summary>
        /// Runs usp_LibrarySubjectList and maps its first table in one of three shapes chosen by
        /// Action, case-insensitively. "getsubjectlist" gives full book rows, "getsubjectcount"
        /// gives per-subject counts, and "gettitlelist" gives per-title counts. The list is wrapped
        /// in one BookMaster's BookList2, and RecordCount holds the row count of the first table.
        /// </summary>
        public ResponseBookMaster GetSubjectCountList(BookMaster bookMaster)
        {
            ResponseBookMaster response = new ResponseBookMaster();
            try
            {
                Hashtable htUser = new Hashtable();
                CommandExecutor objCommand = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                string strTableName = "SubjectCountList";
                SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);
                // Sent as given, but compared lowercased below. Example: "GetSubjectCount" reaches
                // the procedure unchanged and still selects the count mapping here.
                objSQLParameters.Add("@Action", DbType.String, bookMaster.Action, ParameterDirection.Input);
                objSQLParameters.Add("@Subject", DbType.String, bookMaster.Subject, ParameterDirection.Input);
                objSQLParameters.Add("@BranchId", DbType.Int64, bookMaster.BranchId, ParameterDirection.Input);


                objSQLParameters.Add("@rcode", DbType.Int32, 0, ParameterDirection.Output);
                objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "usp_LibrarySubjectList", dsUser, new String[] { strTableName }, objSQLParameters);

                string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));
                List<BookList2> objBookList2 = new List<BookList2>();
                if (dsUser != null)
                {
                    if (dsUser != null)
                    {
                        // This branch reads Tables[0] without the one-table check used elsewhere.
                        // If the procedure returns no result set, the indexer throws and the call
                        // returns code "0".
                        if (dsUser != null && bookMaster.Action.ToLower() == "getsubjectlist")
                        {
                            foreach (DataRow ALLSubjectData in dsUser.Tables[0].Rows)
                            {
                                // Full book mapping including Source, BillNo and BillDate. NULLs
                                // in Price, AccessionNumber, Status, BookID or IsActive throw and
                                // fail the whole call.
                                objBookList2.Add(new BookList2
                                {
                                    UniqueBarcodeNo = Convert.ToString(ALLSubjectData["UniqueBarcodeNo"]),
                                    Title = Convert.ToString(ALLSubjectData["Title"]),
                                    Author = Convert.ToString(ALLSubjectData["Author"]),
                                    Publisher = Convert.ToString(ALLSubjectData["Publisher"]),
                                    BookStatus1 = Convert.ToString(ALLSubjectData["BookStatus"]),
                                    Subject = Convert.ToString(ALLSubjectData["LIBRARYSUBJECT"]),
                                    SubSubject = Convert.ToString(ALLSubjectData["LIBRARYSUBSUBJECT"]),
                                    BookType = Convert.ToString(ALLSubjectData["BOOKTYPE"]),
                                    Volume = Convert.ToString(ALLSubjectData["Volume"]),
                                    Pages = Convert.ToString(ALLSubjectData["Pages"]),
                                    Edition = Convert.ToString(ALLSubjectData["Edition"]),
                                    Price = Convert.ToDecimal(ALLSubjectData["Price"]),
                                    location = Convert.ToString(ALLSubjectData["location"]),
                                    PurchaseDate = Convert.ToString(ALLSubjectData["BookPurchasedate"]),
                                    AccessionDate = Convert.ToString(ALLSubjectData["AccessionDate"]),
                                    AccessionNumber = Convert.ToInt32(ALLSubjectData["AccessionNumber"]),
                                    DamageDescription = Convert.ToString(ALLSubjectData["DamageDescription"]),
                                    BranchName = Convert.ToString(ALLSubjectData["BranchName"]),
                                    Status = Convert.ToInt32(ALLSubjectData["Status"]),
                                    BookID = Convert.ToInt32(ALLSubjectData["BookID"]),
                                    IsActive = Convert.ToBoolean(ALLSubjectData["IsActive"]),
                                    LibraryType = Convert.ToString(ALLSubjectData["LibraryType"]),
                                    AccessionNo = Convert.ToString(ALLSubjectData["AccessionNo"]),
                                        Source = Convert.ToString(ALLSubjectData["Source"]),
                                        BillNo = Convert.ToString(ALLSubjectData["BillNo"]),
                                        BillDate = Convert.ToString(ALLSubjectData["BillDate"]),
                                });
                            }

                        }
                        else if (dsUser != null && bookMaster.Action.ToLower() == "getsubjectcount")
                        {
                            // One entry per subject: the subject name, SUBJECTCOUNT and
                            // TOTALTTITLECOUNT, both converted to Int32.
                            foreach (DataRow SubCountData in dsUser.Tables[0].Rows)
                            {
                                objBookList2.Add(new BookList2
                                {
                                    LIBRARYSUBJECT = Convert.ToString(SubCountData["LIBRARYSUBJECT"]),
                                    SUBJECTCOUNT = Convert.ToInt32(SubCountData["SUBJECTCOUNT"]),
                                    TOTALTTITLECOUNT = Convert.ToInt32(SubCountData["TOTALTTITLECOUNT"])
                                });
                            }
                        }
                        else if (dsUser != null && bookMaster.Action.ToLower() == "gettitlelist")
                        {
                            // One entry per title with its subject (stored in Subject2) and
                            // TitleCount.
                            foreach (DataRow UniqueTitleData in dsUser.Tables[0].Rows)
                            {
                                objBookList2.Add(new BookList2
                                {
                                    Subject2 = Convert.ToString(UniqueTitleData["Subject"]),
                                    Title = Convert.ToString(UniqueTitleData["Title"]),
                                    TitleCount = Convert.ToInt32(UniqueTitleData["TitleCount"]),
                                });
                            }
                        }
                    }
                    // With an Action that matches none of the three names, no rows are mapped, but
                    // the wrapper and RecordCount are still produced.
                    List<BookMaster> objBookList1 = new List<BookMaster>();
                    objBookList1.Add(new BookMaster
                    {
                        BookList2 = objBookList2
                    });                    
                    response = new ResponseBookMaster();
                    response.responseCode = rc;
                    response.responseMessage = rm;
                    response.responseObject = objBookList1;
                    // Counts rows in the procedure's first table, even when no branch mapped them.
                    // Example: an unknown Action with 12 rows returned gives an empty BookList2
                    // and RecordCount 12.
                    response.RecordCount = dsUser.Tables[0].Rows.Count;
                }
                else
                {
                    response.responseMessage = "Record not exist in database";
                    response.RecordCount = 0;
                    response.responseCode = "0";
                }

            }
            catch (Exception e)
            {
                StackTrace stackTrace = new System.Diagnostics.StackTrace();
                // Replaces the earlier response, so RecordCount is left at its default on failure.
                response = new ResponseBookMaster();
                response.responseCode = "0";
                response.responseMessage = e.Message;
                response.responseObject = null;
            }
            return response;
        }
        #endregion
        #region Identification Code
        /// <summary>
        /// Variant of GetBookByISBNBarcode that calls usp_BindBooksByISBNBarCodeMultiple. Its
        /// mapping tolerates a NULL CreatedOn.
        /// </summary>
        public ResponseBookMaster GetBookByISBNBarcodeMultiple(BookMaster bookMaster)
        {
            try
            {
                Hashtable htUser = new Hashtable();
                CommandExecutor objCommand = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                string strTableName = "tblBooks";
                SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);

                objSQLParameters.Add("@IsbnBarcode", DbType.String, bookMaster.ISBNBarcode, ParameterDirection.Input);
                objSQLParameters.Add("@Schoolid", DbType.Int64, bookMaster.SchoolId, ParameterDirection.Input);
                objSQLParameters.Add("@BranchId", DbType.Int64, bookMaster.BranchId, ParameterDirection.Input);

                objSQLParameters.Add("@rcode", DbType.Int32, 0, ParameterDirection.Output);
                objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "usp_BindBooksByISBNBarCodeMultiple", dsUser, new String[] { strTableName }, objSQLParameters);

                string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));
                List<BookMaster> objBookList = new List<BookMaster>();

                if (dsUser != null)
                {
                    if ((dsUser != null) && (dsUser.Tables.Count == 1))
                    {
                        foreach (DataRow Books in dsUser.Tables[0].Rows)
                        {
                            // A NULL CreatedOn is replaced by 1 January 1900. The date is
                            // formatted to text and parsed back by Convert.ToDateTime in the same
                            // culture, so it round-trips. Other typed columns such as IssueDate or
                            // StudentID still throw on NULL.
                            objBookList.Add(new BookMaster
                            {
                                BookID = Convert.ToInt32(Books["BookID"]),
                                Author = Convert.ToString(Books["Author"]),
                                Class = Convert.ToInt32(Books["Class"]),
                                ISBNNo = Convert.ToString(Books["ISBNNo"]),
                                UniqueBarcodeNo = Convert.ToString(Books["UniqueBarcodeNo"]),
                                Pages = Convert.ToString(Books["Pages"]),
                                Volume = Convert.ToString(Books["Volume"]),
                                Edition = Convert.ToString(Books["Edition"]),
                                Price = Convert.ToDecimal(Books["Price"]),
                                Status = Convert.ToInt32(Books["Status"]),
                                DamageDescription = Convert.ToString(Books["DamageDescription"]),
                                IsActive = Convert.ToBoolean(Books["IsActive"]),
                                CreatedOn = Convert.ToDateTime(Books["CreatedOn"] == DBNull.Value ? new DateTime(1900, 1, 1).ToString() : Books["CreatedOn"]),
                                BookStatusId = Convert.ToInt32(Books["BOOKSTATUSID"]),
                                AdmissionNo = Convert.ToString(Books["AdmissionNo"]),
                                SubjectName = Convert.ToString(Books["LIBRARYSUBJECT"]),
                                StatusName = Convert.ToString(Books["StatusName"]),
                                StudentID = Convert.ToInt32(Books["StudentID"]),
                                StudentClass = Convert.ToString(Books["StudentClass"]),
                                StudentName = Convert.ToString(Books["StudentName"]),
                                EnrollmentNo = Convert.ToString(Books["EnrollmentNo"]),
                                ActionTypeID = Convert.ToInt32(Books["ActionTypeID"]),
                                IssueDate = Convert.ToDateTime(Books["IssueDate"]),
                                Title = Convert.ToString(Books["Title"]),
                                SchoolId = Convert.ToInt32(Books["BookSchoolId"]),
                                BranchId = Convert.ToInt32(Books["BookBranchId"])

                            });
                        }
                    }
                }

                return new ResponseBookMaster
                {
                    responseCode = rc,
                    responseMessage = rm,
                    responseObject = objBookList
                };

            }
            catch (Exception e)
            {
                StackTrace stackTrace = new System.Diagnostics.StackTrace();
                return new ResponseBookMaster
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }
        }



        public List<PrintedBookBarcodeList> objPrintedBookBarcodeList { get; set; } 

        /// <summary>
        /// Sends a batch of books for barcode printing as a table-valued parameter to
        /// SaveGetBookBarcodeList. It maps the returned rows to PrintedBookBarcodeList items, wraps
        /// them in one BookMaster, and sets RecordCount to the number of returned rows.
        /// </summary>
        public ResponseBookMaster SaveGetBookBarcode(BookMaster bookMaster)
        {
            ResponseBookMaster response = null;
            try
            {
                Hashtable htUser = new Hashtable();
                CommandExecutor objCommand = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                string strTableName = "Barcodelist";
                // Untyped columns hold every value as text. Their order (Branchid, SchoolId,
                // BookId, Author) must match the column order of the procedure's table type, since
                // table-valued parameters are matched by position.
                System.Data.DataTable dt = new System.Data.DataTable();
                dt.Columns.Add("Branchid");
                dt.Columns.Add("SchoolId");
                dt.Columns.Add("BookId");
                dt.Columns.Add("Author");

                // A null Barcode list throws here and returns code "0". An empty list sends an
                // empty table.
                foreach (BarcodeList objBookRecord in bookMaster.Barcode)
                {
                    dt.Rows.Add(new object[]
                    {
                        objBookRecord.Branchid,
                        objBookRecord.SchoolId,
                        objBookRecord.BookId,
                        objBookRecord.Author
                    });

                }
                SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);
                objSQLParameters.Add("@Action", DbType.String, bookMaster.Action, ParameterDirection.Input);
                // Structured passes the whole DataTable in one call, so all selected books reach
                // the procedure together.
                objSQLParameters.AddSQL("@Barcode", SqlDbType.Structured, dt, ParameterDirection.Input);
                objSQLParameters.Add("@BranchId", DbType.Int64, bookMaster.BranchId, ParameterDirection.Input);

                objSQLParameters.Add("@rcode", DbType.Int32, 1, ParameterDirection.Output);
                objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "SaveGetBookBarcodeList", dsUser, new String[] { strTableName }, objSQLParameters);

                string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));

                List<PrintedBookBarcodeList> objPrintedBookBarcodeList = new List<PrintedBookBarcodeList>();

                if (dsUser != null)
                {
                    if ((dsUser != null) && (dsUser.Tables.Count == 1))
                    {
                        foreach (DataRow Books in dsUser.Tables[0].Rows)
                        {
                            // BookId, AccessionNumber and BranchId are converted to Int32, so a
                            // NULL in any of them fails the call. Date stays as text.
                            objPrintedBookBarcodeList.Add(new PrintedBookBarcodeList
                            {
                                BookId = Convert.ToInt32(Books["BookId"]),
                                Title = Convert.ToString(Books["Title"]),
                                Author = Convert.ToString(Books["Author"]),
                                UniqueBarcodeNo = Convert.ToString(Books["UniqueBarcodeNo"]),
                                AccessionNumber = Convert.ToInt32(Books["AccessionNumber"]),
                                BranchId = Convert.ToInt32(Books["BranchId"]),
                                Date = Convert.ToString(Books["Date"])
                            });
                        }
                    }
                }

                List<BookMaster> objBookList4 = new List<BookMaster>();
                objBookList4.Add(new BookMaster
                {
                    PrintedBookBarcodeList = objPrintedBookBarcodeList
                });

                response = new ResponseBookMaster();
                response.responseCode = rc;
                response.responseMessage = rm;
                response.responseObject = objBookList4;
                // Reads Tables[0] without the one-table check. If the procedure returns no result
                // set this throws, and the catch replaces the response with code "0".
                response.RecordCount = dsUser.Tables[0].Rows.Count;
            }
            catch (Exception e)
            {
                response = new ResponseBookMaster();
                response.responseCode = "0";
                response.responseMessage = e.Message;
                response.responseObject = null;
                return response;
            }
            return response;
        }
        #endregion

        #region Institutional Web As a DropDown
        /// <summary>
        /// Sends a newspaper name, vendor and branch to Library.saveUpdateGetNewspaper and maps the
        /// returned rows. The parameter and column names use "VenderId" and "NewsPaper" exactly as
        /// written, so they must match the procedure's spelling.
        /// </summary>
        public ResponseBookMaster saveUpdateGetNewspaper(BookMaster bookMaster)
        {
            try
            {
                Hashtable htUser = new Hashtable();
                CommandExecutor objCommand = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                string strTableName = "tblBooks";
                SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);

                // NewsPaperName from the request is sent under the name @NewsPaper.
                objSQLParameters.Add("@NewsPaper", DbType.String, bookMaster.NewsPaperName, ParameterDirection.Input);
                objSQLParameters.Add("@VenderId", DbType.Int64, bookMaster.VendorId, ParameterDirection.Input);
                
                objSQLParameters.Add("@BranchId", DbType.Int32, bookMaster.BranchId, ParameterDirection.Input);

                objSQLParameters.Add("@rcode", DbType.Int32, 1, ParameterDirection.Output);
                objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "Library.saveUpdateGetNewspaper", dsUser, new String[] { strTableName }, objSQLParameters);

                string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));

                List<BookMaster> objBookList = new List<BookMaster>();
                if (dsUser != null)
                {
                    if ((dsUser != null) && (dsUser.Tables.Count == 1))
                    {
                        foreach (DataRow Books in dsUser.Tables[0].Rows)
                        {
                            // Fills NewsPaperId, a separate member from the NewspaperId used by
                            // the newspaper detail methods, since C# names are case-sensitive.
                            // Callers of this method must read NewsPaperId.
                            objBookList.Add(new BookMaster
                            {
                                VendorId = Convert.ToInt64(Books["VenderId"]),
                                NewsPaperName = Convert.ToString(Books["NewsPaper"]),
                                NewsPaperId = Convert.ToInt32(Books["NewsPaperId"])
                            });
                        }
                    }
                }
                return new ResponseBookMaster
                {
                    responseCode = rc,
                    responseMessage = rm,
                    responseObject = objBookList
                };

            }
            catch (Exception e)
            {
                StackTrace stackTrace = new System.Diagnostics.StackTrace();
                return new ResponseBookMaster
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// Magazine counterpart of saveUpdateGetNewspaper, calling Library.saveUpdateGetmagazine
        /// with the magazine name, vendor and branch.
        /// </summary>
        public ResponseBookMaster saveUpdateGetmagazine(BookMaster bookMaster)
        {
            try
            {
                Hashtable htUser = new Hashtable();
                CommandExecutor objCommand = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                string strTableName = "tblBooks";
                SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);

                objSQLParameters.Add("@magazine", DbType.String, bookMaster.magazine, ParameterDirection.Input);
                objSQLParameters.Add("@VenderId", DbType.Int64, bookMaster.VendorId, ParameterDirection.Input);
                objSQLParameters.Add("@BranchId", DbType.Int32, bookMaster.BranchId, ParameterDirection.Input);

                objSQLParameters.Add("@rcode", DbType.Int32, 1, ParameterDirection.Output);
                objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "Library.saveUpdateGetmagazine", dsUser, new String[] { strTableName }, objSQLParameters);

                string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));

                List<BookMaster> objBookList = new List<BookMaster>();
                if (dsUser != null)
                {
                    if ((dsUser != null) && (dsUser.Tables.Count == 1))
                    {
                        foreach (DataRow Books in dsUser.Tables[0].Rows)
                        {
                            // Fills the lowercase magazine and magazineId members, which are
                            // separate from MagazineName and MagazineId used by the magazine
                            // detail methods.
                            objBookList.Add(new BookMaster
                            {
                                VendorId = Convert.ToInt64(Books["VenderId"]),
                                magazine = Convert.ToString(Books["magazine"]),
                                magazineId = Convert.ToInt32(Books["magazineId"])
                            });
                        }
                    }
                }
                return new ResponseBookMaster
                {
                    responseCode = rc,
                    responseMessage = rm,
                    responseObject = objBookList
                };

            }
            catch (Exception e)
            {
                StackTrace stackTrace = new System.Diagnostics.StackTrace();
                return new ResponseBookMaster
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }
        }

        #endregion

        #region LibraryReport ByAccession

        /// <summary>
        /// Book report over an accession-number range through LibraryBindBookReportWithAccession.
        /// The mapping is the same as GetBookReport's; only the filter inputs differ.
        /// </summary>
        public ResponseBookMaster GetBookReportWithAccession(BookMaster bookMaster)
        {
            
            try
            {
                Hashtable htUser = new Hashtable();
                CommandExecutor objCommand = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsUser = new DataSet();
                string strTableName = "AppAccess";
                SpParameters objSQLParameters = new SpParameters(RdbmsType.SqlServer);

                objSQLParameters.Add("@Action", DbType.String, bookMaster.Action, ParameterDirection.Input);
                objSQLParameters.Add("@SchoolId", DbType.Int64, bookMaster.SchoolId, ParameterDirection.Input);
                objSQLParameters.Add("@BranchId", DbType.Int64, bookMaster.BranchId, ParameterDirection.Input);
                // The range ends go as Int64 numbers, so the range is numeric (for example 100 to
                // 250) rather than a text comparison of AccessionNo strings.
                objSQLParameters.Add("@FromAccession", DbType.Int64, bookMaster.FromAccession, ParameterDirection.Input);
                objSQLParameters.Add("@ToAccession", DbType.Int64, bookMaster.ToAccession, ParameterDirection.Input);

                objSQLParameters.Add("@rcode", DbType.Int32, 0, ParameterDirection.Output);
                objSQLParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "LibraryBindBookReportWithAccession", dsUser, new String[] { strTableName }, objSQLParameters);
                string rc = Convert.ToString(objSQLParameters.GetOutputParamValue("@rcode"));
                string rm = Convert.ToString(objSQLParameters.GetOutputParamValue("@rmessage"));
                List<BookMaster> objBookList = new List<BookMaster>();
                if (dsUser != null)
                {
                    if ((dsUser != null) && (dsUser.Tables.Count == 1))
                    {
                        foreach (DataRow Books in dsUser.Tables[0].Rows)
                        {
                            // AccessionNumber is read with Convert.ToInt32 even though the range
                            // was sent as Int64. A stored number above Int32 range in the result
                            // throws OverflowException and returns code "0".
                            objBookList.Add(new BookMaster
                            {
                                UniqueBarcodeNo = Convert.ToString(Books["UniqueBarcodeNo"]),
                                Title = Convert.ToString(Books["Title"]),
                                Author = Convert.ToString(Books["Author"]),
                                Publisher = Convert.ToString(Books["Publisher"]),
                                BookStatus1 = Convert.ToString(Books["BookStatus"]),
                                Subject = Convert.ToString(Books["LIBRARYSUBJECT"]),
                                SubSubject = Convert.ToString(Books["LIBRARYSUBSUBJECT"]),
                                BookType = Convert.ToString(Books["BOOKTYPE"]),
                                Volume = Convert.ToString(Books["Volume"]),
                                Pages = Convert.ToString(Books["Pages"]),
                                Edition = Convert.ToString(Books["Edition"]),
                                Price = Convert.ToDecimal(Books["Price"]),
                                location = Convert.ToString(Books["location"]),
                                PurchaseDate = Convert.ToString(Books["BookPurchasedate"]),
                                AccessionDate = Convert.ToString(Books["AccessionDate"]),
                                AccessionNumber = Convert.ToInt32(Books["AccessionNumber"]),
                                DamageDescription = Convert.ToString(Books["DamageDescription"]),
                                BranchName = Convert.ToString(Books["BranchName"]),
                                BookStatusSession = Convert.ToString(Books["BookStatusSession"]),
                                Status = Convert.ToInt32(Books["Status"]),
                                BookID = Convert.ToInt32(Books["BookID"]),
                                IsActive = Convert.ToBoolean(Books["IsActive"]),
                                LibraryType = Convert.ToString(Books["LibraryType"]),
                                AccessionNo = Convert.ToString(Books["AccessionNo"])
                            });
                        }
                    }
                }
                return new ResponseBookMaster
                {
                    responseCode = rc,
                    responseMessage = rm,
                    responseObject = objBookList
                };

            }
            catch (Exception e)
            {
                StackTrace stackTrace = new System.Diagnostics.StackTrace();
                return new ResponseBookMaster
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }
        }

        #endregion

        #endregion
    }
}
