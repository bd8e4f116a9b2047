/*
 * Reads and writes where books sit on library racks by calling two SQL Server stored procedures
 * through one shared instance. GetBookRackPlacement sends rack, row, book and bind type to
 * usp_BindPlaceUnplaceBooks and turns the returned table into BookRackMaster objects, with the
 * column set chosen by the bind type. SaveBookRackPlacement sends an action, book ids, rack, row
 * and the user to usp_PlaceBookinRack. Both methods take the connection string from the "Setting"
 * hashtable in the current HTTP application state. Both return the procedure's output code and
 * message in a ResponseBookRackMaster, so callers check responseCode instead of catching
 * exceptions.
 */
using System;

namespace BusinessLayer.LMSAPP.API
{
    public class BookRackPlacementStore
    {
        /// <summary>
        /// Backing field for _getInstance; it stays null until the first read of that property.
        /// </summary>
        private static BookRackPlacementStore bookrackplacementstore;

        /// <summary>
        /// Creates the instance on the first read and returns that same static object on every
        /// later read.
        /// </summary>
        public static BookRackPlacementStore _getInstance
        {
            get
            {
                if (bookrackplacementstore == null)
                {
                    bookrackplacementstore = new BookRackPlacementStore();
                }
                return bookrackplacementstore;
            }
        }

        private System.Collections.Generic.List<BusinessLayer.LMSAPP.BO.BookRackMaster> objBookRackList { get; set; }

        /// <summary>
        /// Returns placement rows for the given rack, row and book, shaped by BindType. On any
        /// exception it returns responseCode "0" with the exception text and a null responseObject,
        /// so callers must check for null before reading the list.
        /// </summary>
        public BusinessLayer.LMSAPP.BO.ResponseBookRackMaster GetBookRackPlacement(BusinessLayer.LMSAPP.BO.BookRackMaster bookRackMaster)
        {
            try
            {
                System.Collections.Hashtable hshInput = new System.Collections.Hashtable();
                // Depends on System.Web.HttpContext.Current, so it works only inside an ASP.NET
                // request. Application["Setting"] must be a Hashtable holding a "ConnectionString"
                // string, or the cast or lookup fails and control goes to the catch block.
                dal.CommandExecutor cmdExecutor = new dal.CommandExecutor((string)((System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                System.Data.DataSet dsEntriesSingle = new System.Data.DataSet();
                // Table name list handed to ExecuteDataSet with the data set; the mapping below
                // reads the result by index 0, not by name.
                string[] arSourceTables = { "AppAccess" };
                dal.SpParameters spParam = new dal.SpParameters(dal.RdbmsType.SqlServer);
                spParam.Add("@rackid", System.Data.DbType.Int64, bookRackMaster.RackID, System.Data.ParameterDirection.Input);
                spParam.Add("@rowno", System.Data.DbType.Int32, bookRackMaster.RowNo, System.Data.ParameterDirection.Input);
                spParam.Add("@bookid", System.Data.DbType.String, bookRackMaster.BookID, System.Data.ParameterDirection.Input);
                spParam.Add("@bindtype", System.Data.DbType.String, bookRackMaster.BindType, System.Data.ParameterDirection.Input);
                // The two output parameters carry the procedure's status and are read only after
                // the execute call has returned.
                spParam.Add("@rcode", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Output);
                spParam.Add("@rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "usp_BindPlaceUnplaceBooks", dsEntriesSingle, arSourceTables, spParam);
                String Rcode = System.Convert.ToString(spParam.GetOutputParamValue("@rcode"));
                String Rmessage = System.Convert.ToString(spParam.GetOutputParamValue("@rmessage"));
                System.Collections.Generic.List<BusinessLayer.LMSAPP.BO.BookRackMaster> objBookRackList = new System.Collections.Generic.List<BusinessLayer.LMSAPP.BO.BookRackMaster>();

                String BindType = bookRackMaster.BindType;

                // Rows are mapped only when exactly one table comes back. With zero or several
                // tables the list stays empty, but the procedure's code and message are still
                // returned.
                if (dsEntriesSingle != null && dsEntriesSingle.Tables.Count == 1)
                {
                    // "MP" selects rack-level rows with PlacedBooks and NoofBooks counts. Any
                    // other value, null included, selects the per-book shape in the else branch.
                    if (BindType == "MP")
                    {
                        foreach (System.Data.DataRow dr in dsEntriesSingle.Tables[0].Rows)
                        {
                            // Convert.ToInt32 and Convert.ToBoolean throw on DBNull, so a null in
                            // any numeric or flag column aborts the whole call into the catch
                            // block. Convert.ToString turns DBNull into an empty string instead.
                            objBookRackList.Add(new BusinessLayer.LMSAPP.BO.BookRackMaster
                            {
                                RackID = System.Convert.ToInt32(dr["RackID"]),
                                RowNo = System.Convert.ToInt32(dr["RowNo"]),
                                RackNo = System.Convert.ToString(dr["rackNo"]),
                                FloorID = System.Convert.ToInt32(dr["FloorID"]),
                                FloorName = System.Convert.ToString(dr["FloorName"]),
                                PlacedBooks = System.Convert.ToInt32(dr["PlacedBooks"]),
                                NoofBooks = System.Convert.ToInt32(dr["NoofBooks"]),
                                IsActive = System.Convert.ToBoolean(dr["IsActive"])
                            });
                        }
                    }
                    else
                    {
                        // Per-book rows must supply BookID and Idnum as numbers as well as the
                        // rack and floor columns, under the same DBNull rule as above.
                        foreach (System.Data.DataRow dr in dsEntriesSingle.Tables[0].Rows)
                        {
                            objBookRackList.Add(new BusinessLayer.LMSAPP.BO.BookRackMaster
                            {
                                BookID = System.Convert.ToInt32(dr["BookID"]),
                                RackID = System.Convert.ToInt32(dr["RackID"]),
                                RowNo = System.Convert.ToInt32(dr["RowNo"]),
                                BookName = System.Convert.ToString(dr["BookName"]),
                                ISBN = System.Convert.ToString(dr["ISBN"]),
                                RackNo = System.Convert.ToString(dr["rackNo"]),
                                FloorID = System.Convert.ToInt32(dr["FloorID"]),
                                FloorName = System.Convert.ToString(dr["FloorName"]),
                                Subject = System.Convert.ToString(dr["Subject"]),
                                Class = System.Convert.ToString(dr["Class"]),
                                Idnum = System.Convert.ToInt32(dr["Idnum"]),
                                IsActive = System.Convert.ToBoolean(dr["IsActive"])
                            });
                        }
                    }
                }
                // Success response: the code and message come straight from the procedure, and the
                // list may be empty.
                BusinessLayer.LMSAPP.BO.ResponseBookRackMaster objResponse = new BusinessLayer.LMSAPP.BO.ResponseBookRackMaster();
                objResponse.responseCode = Rcode;
                objResponse.responseMessage = Rmessage;
                objResponse.responseObject = objBookRackList;
                return objResponse;
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.StackTrace trace = new System.Diagnostics.StackTrace();
                BusinessLayer.LMSAPP.BO.ResponseBookRackMaster objUserError = new BusinessLayer.LMSAPP.BO.ResponseBookRackMaster();
                objUserError.responseCode = "0";
                objUserError.responseMessage = ex.Message;
                objUserError.responseObject = null;
                return objUserError;
            }
        }

        /// <summary>
        /// Runs the place action for the books listed in BookIDs. On success the procedure's code
        /// and message are returned. On an exception responseCode is "Error", not the "0" used by
        /// GetBookRackPlacement, and responseObject keeps whatever the new response object starts
        /// with.
        /// </summary>
        public BusinessLayer.LMSAPP.BO.ResponseBookRackMaster SaveBookRackPlacement(BusinessLayer.LMSAPP.BO.BookRackMaster bookRackMaster)
        {
          BusinessLayer.LMSAPP.BO.ResponseBookRackMaster objUserError = new BusinessLayer.LMSAPP.BO.ResponseBookRackMaster();
            try
            {
                System.Collections.Hashtable hshInput = new System.Collections.Hashtable();
                dal.CommandExecutor cmdExecutor = new dal.CommandExecutor((string)((System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                // The caller's object is modified here. CreatedBy is copied from InsertedUserID
                // and then sent as @loggedinuser.
                bookRackMaster.CreatedOn = System.DateTime.Now;
                bookRackMaster.CreatedBy = bookRackMaster.InsertedUserID;
                dal.SpParameters spParam = new dal.SpParameters(dal.RdbmsType.SqlServer);
                spParam.Add("@action", System.Data.DbType.String, bookRackMaster.Action, System.Data.ParameterDirection.Input);
                spParam.Add("@idnum", System.Data.DbType.Int64, bookRackMaster.Idnum, System.Data.ParameterDirection.Input);
                // BookIDs is sent as one string; how several ids are split is decided inside the
                // procedure.
                spParam.Add("@bookid", System.Data.DbType.String, bookRackMaster.BookIDs, System.Data.ParameterDirection.Input);
                spParam.Add("@rackid", System.Data.DbType.Int64, bookRackMaster.RackID, System.Data.ParameterDirection.Input);
                spParam.Add("@rowno", System.Data.DbType.Int64, bookRackMaster.RowNo, System.Data.ParameterDirection.Input);
                spParam.Add("@loggedinuser", System.Data.DbType.Int64, bookRackMaster.CreatedBy, System.Data.ParameterDirection.Input);
                spParam.Add("@rcode", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Output);
                spParam.Add("@rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                // ExecuteDBQuery returns no result set, so the outcome is known only through
                // @rcode and @rmessage.
                cmdExecutor.ExecuteDBQuery(System.Data.CommandType.StoredProcedure, "usp_PlaceBookinRack", spParam);
                String Rcode = System.Convert.ToString(spParam.GetOutputParamValue("@rcode"));
                String Rmessage = System.Convert.ToString(spParam.GetOutputParamValue("@rmessage"));
                
                System.Collections.Generic.List<BusinessLayer.LMSAPP.BO.BookRackMaster> objBookRackList = new System.Collections.Generic.List<BusinessLayer.LMSAPP.BO.BookRackMaster>();
                // On success the response always holds a one-element list whose only item has
                // RackID 0 and defaults everywhere else, so it carries no saved data back to the
                // caller.
                objBookRackList.Add(new BusinessLayer.LMSAPP.BO.BookRackMaster
                {
                    RackID = System.Convert.ToInt32(0)
                   
                });
                // Replaces the object created at the top, which is used only when the try block
                // fails.
                objUserError = new BusinessLayer.LMSAPP.BO.ResponseBookRackMaster();
                objUserError.responseCode = Rcode;
                objUserError.responseMessage = Rmessage;
                objUserError.responseObject = objBookRackList;
               
               
            }
            catch (System.Exception ex)
            {
                objUserError.responseCode = "Error";
                objUserError.responseMessage = ex.Message;
                // SQL Server unique-key violation messages contain this phrase. For example,
                // saving a book whose ISBN or barcode already exists returns this readable text
                // instead of the raw database error.
                if (ex.Message.Contains("Violation of UNIQUE KEY"))
                {
                  objUserError.responseMessage = "Duplicate value is not allowed in book ISBN No. and Barcode, Please check for duplicate record.";
                }
            }
            // One return serves both the success and the exception paths.
            return objUserError;
        }

    }
}
