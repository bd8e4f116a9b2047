/*
 * Reads store stock data for a branch by calling the Mess.GetStoreData stored procedure through
 * the dal CommandExecutor, then turns its first result table into a list of StoreMasterBO rows. A
 * single method uses the request's Action string to choose the filters. Every recognised action
 * supplies the same six input parameters, with DBNull for the ones it does not use, plus two
 * output parameters for a status code and a message. Callers reach the method through the shared
 * _getInstance object. Each call builds its own executor, parameters and result list, and any
 * exception is folded into the returned response instead of being thrown.
 */
using BusinessLayer.Mess.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.Mess.API
{
    public class StoreMaster
    {
        #region Singleton object
        /// <summary>
        /// Backing field for _getInstance; it stays null until the property is first read.
        /// </summary>
        private static StoreMaster storeMaster;

        /// <summary>
        /// Lazily creates one shared instance with no locking, so concurrent first calls can each
        /// construct one; the instance holds no per-call state.
        /// </summary>
        public static StoreMaster _getInstance
        {
            get
            {
                if (storeMaster == null)
                {
                    storeMaster = new StoreMaster();
                }
                return storeMaster;
            }
        }
        #endregion

        public List<StoreMasterBO> objStoreMasterBOList
        {
            get;
            set;
        }



        public ResponseStoreMasterBO AddUpdateGetMessStoreMaster(StoreMasterBO objStoreMasterBO)
        {
            ResponseStoreMasterBO responseObject = new ResponseStoreMasterBO();

            try
            {
                Hashtable htGlobals = new Hashtable();

                // Reads the connection string from the application-wide "Setting" hashtable.
                // HttpContext.Current is null outside an ASP.NET request, so a call from a
                // background thread fails here and is reported through the catch.
                CommandExecutor CmdExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);


                DataSet ds = new DataSet();
                // Name for the single table the executor fills; the mapping below reads only
                // Tables[0].
                String[] sTableNames = new String[] { "Store Master" };
                SpParameters lstparam = new SpParameters(RdbmsType.SqlServer);
                lstparam.Add("@Action", DbType.String, objStoreMasterBO.Action, ParameterDirection.Input);
                // Each recognised action adds BranchId, CategoryId, CategoryIdList, ItemId,
                // FromDate and ToDate, sending DBNull for the ones that action ignores, so the
                // procedure always receives the same parameter set.
                if (objStoreMasterBO.Action.ToLower() == "get")
                {
                    lstparam.Add("@BranchId", DbType.Int32, objStoreMasterBO.BranchId, ParameterDirection.Input);
                    lstparam.Add("@CategoryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    lstparam.Add("@CategoryIdList", DbType.String, DBNull.Value, ParameterDirection.Input);
                    lstparam.Add("@ItemId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    // Both dates are required and must match dd-MM-yyyy exactly, with two-digit
                    // day and month. Any other shape throws FormatException and a null throws
                    // ArgumentNullException, and the catch turns either into an error response.
                    DateTime FromDate = DateTime.ParseExact(objStoreMasterBO.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime ToDate = DateTime.ParseExact(objStoreMasterBO.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    // The dates are re-sent as yyyy-MM-dd text rather than as date values. The
                    // year moves to the front and the day and month swap places, so the procedure
                    // never sees the day-first form.
                    lstparam.Add("@FromDate", DbType.String, FromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    lstparam.Add("@ToDate", DbType.String, ToDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else if (objStoreMasterBO.Action.ToLower() == "getbycategory")
                {
                    lstparam.Add("@BranchId", DbType.Int32, objStoreMasterBO.BranchId, ParameterDirection.Input);
                    // Filters by a single category; the list, ItemId and the date range stay
                    // empty.
                    lstparam.Add("@CategoryId", DbType.Int32, objStoreMasterBO.CategoryId, ParameterDirection.Input);
                    lstparam.Add("@CategoryIdList", DbType.String, DBNull.Value, ParameterDirection.Input);
                    lstparam.Add("@ItemId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    lstparam.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    lstparam.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objStoreMasterBO.Action.ToLower() == "getbylist")
                {
                    lstparam.Add("@BranchId", DbType.Int32, objStoreMasterBO.BranchId, ParameterDirection.Input);
                    // The category list is passed through unchanged as one string; this method
                    // neither splits nor validates it.
                    lstparam.Add("@CategoryIdList", DbType.String, objStoreMasterBO.CategoryIdList, ParameterDirection.Input);
                    lstparam.Add("@CategoryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    lstparam.Add("@ItemId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    lstparam.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    lstparam.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objStoreMasterBO.Action.ToLower() == "getbyitem")
                {
                    lstparam.Add("@BranchId", DbType.Int32, objStoreMasterBO.BranchId, ParameterDirection.Input);
                    lstparam.Add("@CategoryId", DbType.Int32, objStoreMasterBO.CategoryId, ParameterDirection.Input);
                    lstparam.Add("@CategoryIdList", DbType.String, DBNull.Value, ParameterDirection.Input);
                    lstparam.Add("@ItemId", DbType.Int32, objStoreMasterBO.ItemId, ParameterDirection.Input);
                    lstparam.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    lstparam.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objStoreMasterBO.Action.ToLower() == "getreport")
                {
                    lstparam.Add("@BranchId", DbType.Int32, objStoreMasterBO.BranchId, ParameterDirection.Input);
                    lstparam.Add("@CategoryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    lstparam.Add("@CategoryIdList", DbType.String, DBNull.Value, ParameterDirection.Input);
                    lstparam.Add("@ItemId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    // Same date handling as the get branch: both ends are required and are parsed
                    // from dd-MM-yyyy.
                    DateTime FromDate = DateTime.ParseExact(objStoreMasterBO.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime ToDate = DateTime.ParseExact(objStoreMasterBO.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    lstparam.Add("@FromDate", DbType.String, FromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    lstparam.Add("@ToDate", DbType.String, ToDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else if (objStoreMasterBO.Action.ToLower() == "getcurrentstock")
                {
                    // Current stock needs only the branch; every other filter is sent as DBNull.
                    lstparam.Add("@BranchId", DbType.Int32, objStoreMasterBO.BranchId, ParameterDirection.Input);
                    lstparam.Add("@CategoryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    lstparam.Add("@CategoryIdList", DbType.String, DBNull.Value, ParameterDirection.Input);
                    lstparam.Add("@ItemId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    lstparam.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    lstparam.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);

                }

                // Output parameters for the procedure's status code and message, read back once
                // the call completes.
                lstparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                lstparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                CmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Mess.GetStoreData", ds, sTableNames, lstparam);


                // Convert.ToString maps a null output to an empty string instead of throwing.
                string respCode = Convert.ToString(lstparam.GetOutputParamValue("@Rcode"));
                string respMessage = Convert.ToString(lstparam.GetOutputParamValue("@Rmessage"));

                List<StoreMasterBO> objStoreMasterBOList = new List<StoreMasterBO>();
                if (ds != null)
                {
                    // Indexing Tables[0] assumes the call produced at least one table; if it did
                    // not, the indexer throws and the catch reports the error.
                    if (ds.Tables[0].Rows.Count > 0)
                    {

                        foreach (DataRow drow in ds.Tables[0].Rows)
                        {
                            objStoreMasterBOList.Add(new StoreMasterBO()
                            {
                                BranchId = Convert.ToInt32(drow["BranchId"]),
                                BranchName = Convert.ToString(drow["BranchName"]),
                                MessId = Convert.ToInt32(drow["MessId"]),
                                MessName = Convert.ToString(drow["MessName"]),
                                CategoryId = Convert.ToInt32(drow["CategoryId"]),
                                CategoryName = Convert.ToString(drow["CategoryName"]),
                                ItemId = Convert.ToInt32(drow["ItemId"]),
                                ItemName = Convert.ToString(drow["ItemName"]),
                                MinValue = Convert.ToString(drow["MinValue"]),
                                UnitId = Convert.ToInt32(drow["UnitId"]),
                                UnitName = Convert.ToString(drow["UnitName"]),
                                StockIn = Convert.ToDouble(drow["StockIn"]),
                                StockOut = Convert.ToDouble(drow["StockOut"]),
                                IsActive = Convert.ToString(drow["IsActive"]),
                                UpdateDate = Convert.ToString(drow["UpdateDate"]),
                            });
                        }
                        responseObject.responseObject = objStoreMasterBOList;
                        responseObject.responseCode = respCode;
                        // RecordCount equals the number of rows mapped above.
                        responseObject.RecordCount = ds.Tables[0].Rows.Count;
                        responseObject.responseMessage = respMessage;
                    }
                    else
                    {
                        // With no rows, the procedure's own code is kept but its message is
                        // replaced by fixed text, and responseObject is left unassigned.
                        responseObject.responseCode = respCode;
                        responseObject.responseMessage = "Record not exist in database";
                        responseObject.RecordCount = 0;
                    }
                }

                else
                {
                    responseObject.responseMessage = "Record not exist in database";
                    responseObject.RecordCount = 0;
                    responseObject.responseCode = "0";
                }


            }
            catch (Exception ex)
            {
                // Every failure, including date parsing and column conversion, ends here with code
                // "0" and the exception text, so callers must check responseCode rather than catch
                // exceptions.
                responseObject.responseCode = "0";
                responseObject.responseMessage = ex.Message;
                responseObject.RecordCount = 0;
            }

            return responseObject;
        }
    }
}
