/*
 * Runs stock item stored procedures and turns their output into response objects for the caller.
 * Each public method reads the connection string from the application's "Setting" table and builds
 * an SpParameters list that ends with the @Rcode and @Rmessage output parameters. It then runs one
 * procedure through CommandExecutor and copies those two outputs into the response. Result rows
 * are mapped field by field into ItemMasterBO or ItemMasterList objects. Any exception, whether
 * from setup, the database or row conversion, is caught and returned as responseCode "0" with the
 * exception message, so callers check the code instead of catching.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using BusinessLayer.CommonClass;
using BusinessLayer.StockInventory.BO;
using dal;
using System.Linq;
using System.Web;
using System.Dynamic;

namespace BusinessLayer.StockInventory.API
{
    /// <summary>
    /// Singleton entry point for stock item operations.
    /// </summary>
    public class ItemMaster
    {
        /// <summary>
        /// Backing field for _getInstance; it stays null until the first read of that property
        /// creates the instance.
        /// </summary>
        private static ItemMaster objectItemMaster;

        /// <summary>
        /// Creates the instance on first read and returns that same object on each later read. The
        /// methods shown keep their working data in locals, so repeated calls through the shared
        /// instance do not carry results from one call into the next.
        /// </summary>
        public static ItemMaster _getInstance
        {
            get
            {
                if (objectItemMaster == null)
                {
                    objectItemMaster = new ItemMaster();
                }
                return objectItemMaster;
            }
        }
        private List<ItemMasterBO> objCommonList { get; set; }

        /// <summary>
        /// Fetches the value code and name pairs of one common master list for a branch through
        /// SP_GETInventoryCommonDataList. objCommon supplies CommonBranchId and CommonMasterCode; a
        /// null objCommon throws inside the try and comes back as code "0". The returned list holds
        /// one ItemMasterBO per row, with only CommonMasterValueCode and CommonMasterValueName set.
        /// </summary>
        public ResponseItemMasterBO GetInventoryCommonMasterList(ItemMasterBO objCommon)
        {
            try
            {
                Hashtable output = new Hashtable();

                //get connection information from app.settings
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                //Execute the stored procedure and get data in degtails            
                DataSet dsStudentMaster = new DataSet();

                // Table name passed with the call for the single result set; the rows are later
                // read by index 0, not by this name.
                string[] tables = { "CountryMaster" };
                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);

                objParam.Add("@BranchId", DbType.Int32, objCommon.CommonBranchId, ParameterDirection.Input);
                objParam.Add("@CommonMasterCode", DbType.String, objCommon.CommonMasterCode, ParameterDirection.Input);
                // @Rcode and @Rmessage are output parameters; their values are read back after the
                // call and handed to the caller as strings, so an Int16 code of 1 becomes "1".
                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETInventoryCommonDataList", dsStudentMaster, tables, objParam);

                //Get return parmameter 
                string responseCode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                // Convert.ToString turns a null or DBNull output into an empty string, so an unset
                // message reaches the caller as "".
                string responseMessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));
                // Starts empty, so when the procedure returns no usable table the response still
                // carries an empty list rather than null.
                List<ItemMasterBO> objCommonList = new List<ItemMasterBO>();

                if (dsStudentMaster != null)
                {
                    // Rows are mapped only when exactly one table came back; with zero or several
                    // tables the list stays empty, while the procedure's code and message are
                    // still returned.
                    if (dsStudentMaster.Tables.Count == 1)
                    {
                        //here 0 means table1
                        foreach (DataRow dr in dsStudentMaster.Tables[0].Rows)
                        {
                            // Convert.ToString yields "" for a DBNull column, so missing codes or
                            // names appear as empty strings; if a named column is absent from the
                            // table, the indexer throws and the catch returns code "0".
                            objCommonList.Add(new ItemMasterBO()
                            {
                                CommonMasterValueCode = Convert.ToString(dr["CommonMasterValueCode"]),
                                CommonMasterValueName = Convert.ToString(dr["CommonMasterValueName"]),
                            });
                        }
                    }
                }

                return new ResponseItemMasterBO()
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objCommonList
                };

            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                // On this path responseObject is null, while the success path always returns a
                // list, possibly empty, so callers must test for null.
                return new ResponseItemMasterBO()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

        public List<ItemMasterList> objItemMasterList { get; set; }


        /// <summary>
        /// Runs StockInventory.AddUpdateGetItemMaster for the action in objItemMasterBO.Action,
        /// compared without regard to case against save, update, get, activeitem and changestatus.
        /// The loop below picks which entry fields are sent. The procedure's first result table is
        /// mapped back into ItemMasterList rows and returned inside a single ItemMasterBO, and
        /// RecordCount is that table's row count.
        /// </summary>
        public ResponseItemMasterBO AddSaveGetItemMaster(ItemMasterBO objItemMasterBO)
        {
            // Filled by ExecuteDataSet and read again after the mapping to set RecordCount.
            DataSet output = new DataSet();
            string responseCode = "";
            string responseMessage = "";
            //Assign Default Value
            ResponseItemMasterBO response = new ResponseItemMasterBO();

            try
            {
                Hashtable objParams = new Hashtable();

                //get connection information from app.settings
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                // Defaults that are sent when the action or an empty ItemMasterList leaves a value
                // unset: 0 for the ids and "" for the strings, and an IsActive of "" ends up sent
                // as false.
                int branchid = 0;
                Int32 ItemMasterId = 0;
                int CategoryId = 0;
                string ItemName = "";
                string IsActive = "";


                // Each pass overwrites the same locals, so with several entries only the last
                // entry's values reach the procedure. An empty list sends the defaults; a null
                // list or a null Action throws and is reported as code "0".
                foreach (ItemMasterList objnewItemMasterList in objItemMasterBO.ItemMasterList)
                {
                    // An action other than the five tested here matches no branch and leaves every
                    // local at its default, but the Action string itself is still sent.
                    if (objItemMasterBO.Action.ToLower() == "save" || objItemMasterBO.Action.ToLower() == "update")
                    {
                        if (objItemMasterBO.Action.ToLower() == "save")
                        {
                            // save forces id 0 whatever the entry carries, while update sends the
                            // entry's own ItemMasterId.
                            ItemMasterId = 0;
                        }
                        else
                        {
                            ItemMasterId = objnewItemMasterList.ItemMasterId;
                        }
                        branchid = objnewItemMasterList.BranchId;
                        CategoryId = objnewItemMasterList.CategoryId;
                        ItemName = objnewItemMasterList.ItemName;
                        IsActive = objnewItemMasterList.IsActive;
                    }
                    else if (objItemMasterBO.Action.ToLower() == "get")
                    {
                        // get sends only the branch; CategoryId, ItemName and ItemMasterId keep
                        // their defaults.
                        branchid = objnewItemMasterList.BranchId;
                    }
                    else if (objItemMasterBO.Action.ToLower() == "activeitem")
                    {
                        // activeitem sends both the branch and the category.
                        branchid = objnewItemMasterList.BranchId;
                        CategoryId = objnewItemMasterList.CategoryId;
                    }
                    else if (objItemMasterBO.Action.ToLower() == "changestatus")
                    {
                        // changestatus sends the id, the branch and the new IsActive, leaving
                        // CategoryId at 0 and ItemName empty.
                        ItemMasterId = objnewItemMasterList.ItemMasterId;
                        branchid = objnewItemMasterList.BranchId;
                        IsActive = objnewItemMasterList.IsActive;
                    }

                }
                //Responsible To Process Results
                CommandExecutor objCommandExecutor = new CommandExecutor(connectionString, true);

                //Executing Result Set
                string[] tables = { "LoanMaster" };

                //Recieve Parameter
                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);
                // Action goes to the procedure with its original casing; only the comparisons
                // above ignore case.
                objParam.Add("@Action", DbType.String, objItemMasterBO.Action, ParameterDirection.Input);
                objParam.Add("@CreatedBy", DbType.Int32, objItemMasterBO.CreatedBy, ParameterDirection.Input);
                objParam.Add("@ItemMasterId", DbType.Int32, ItemMasterId, ParameterDirection.Input);
                objParam.Add("@BranchId", DbType.Int32, branchid, ParameterDirection.Input);
                objParam.Add("@CategoryId", DbType.Int32, CategoryId, ParameterDirection.Input);
                objParam.Add("@ItemName", DbType.String, ItemName, ParameterDirection.Input);
                // Only the exact string "1" maps to true; "0", "", null, "true" and any other
                // value are sent as false.
                if (IsActive == "1")
                {
                    objParam.Add("@IsActive", DbType.String, true, ParameterDirection.Input);
                }
                else
                {
                    objParam.Add("@IsActive", DbType.String, false, ParameterDirection.Input);
                }
                // The caller's IP from CommonMethods is passed along with CreatedBy.
                objParam.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);


                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "StockInventory.AddUpdateGetItemMaster", output, tables, objParam);


                //Get return parmameter 
                List<ItemMasterList> objItemMasterList = new List<ItemMasterList>();

                // Read after ExecuteDataSet returns, because the output parameters hold the
                // procedure's values only once the call has run.
                responseCode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                responseMessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));

                if (output != null)
                {
                    // Tables[0] is indexed directly, so if the procedure returns no result set
                    // this throws and the catch reports code "0". An empty table gives an empty
                    // ItemMasterList and a RecordCount of 0.
                    if (output.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow newdoc in output.Tables[0].Rows)
                        {
                            // Id columns go through Convert.ToInt32, which throws on DBNull, so a
                            // null id in any row fails the whole call through the catch. String
                            // columns become "" for DBNull, and IsActive is kept as whatever
                            // string the database returns.
                            objItemMasterList.Add(new ItemMasterList()
                            {
                                ItemMasterId = Convert.ToInt32(newdoc["ItemMasterId"])

                ,
                                BranchId = Convert.ToInt32(newdoc["BranchId"])

                ,
                                BranchName = Convert.ToString(newdoc["BranchName"])

                ,
                                CategoryId = Convert.ToInt32(newdoc["CategoryId"])

                ,
                                CategoryName = Convert.ToString(newdoc["CategoryName"])

                ,
                                ItemName = Convert.ToString(newdoc["ItemName"])

                ,
                                IsActive = Convert.ToString(newdoc["IsActive"])

                ,
                                ItemCode = Convert.ToString(newdoc["ItemCode"])

                            });
                        }
                    }
                }
                List<ItemMasterBO> objItemMasterBOs = new List<ItemMasterBO>();

                // The rows are wrapped in one ItemMasterBO inside a one-element list, so callers
                // read responseObject[0].ItemMasterList.
                objItemMasterBOs.Add(new ItemMasterBO()
                {
                    ItemMasterList = objItemMasterList,
                });

                response.responseCode = responseCode;
                response.RecordCount = output.Tables[0].Rows.Count;
                response.responseObject = objItemMasterBOs;
                response.responseMessage = responseMessage;

            }
            catch (Exception ex)
            {
                // responseObject is not assigned on this path, and any rows built before the
                // exception are dropped.
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.RecordCount = 0;
            }

            return response;

        }

        /// <summary>
        /// Fetches per-bill rows for one item in a branch from the ItemDetailsReport procedure,
        /// keyed by CommonBranchId and ItemId. Rows are mapped only when exactly one table comes
        /// back; otherwise the list is empty. Exceptions return code "0" with a null
        /// responseObject.
        /// </summary>
        public ResponseItemMasterBO GetItemDetailsItemWise(ItemMasterBO objCommon)
        {
            try
            {
                Hashtable output = new Hashtable();

                //get connection information from app.settings
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                //Execute the stored procedure and get data in degtails            
                DataSet dsStudentMaster = new DataSet();

                string[] tables = { "CountryMaster" };
                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);

                objParam.Add("@BranchId", DbType.Int32, objCommon.CommonBranchId, ParameterDirection.Input);
                objParam.Add("@ItemId", DbType.Int32, objCommon.ItemId, ParameterDirection.Input);
                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "ItemDetailsReport", dsStudentMaster, tables, objParam);

                //Get return parmameter 
                string responseCode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));
                List<ItemMasterBO> objCommonList = new List<ItemMasterBO>();

                if (dsStudentMaster != null)
                {
                    if (dsStudentMaster.Tables.Count == 1)
                    {
                        //here 0 means table1
                        foreach (DataRow dr in dsStudentMaster.Tables[0].Rows)
                        {
                            // BillNo is stored in Receipt. Id, BranchId, BillNo, StudentId and
                            // Quantity go through Convert.ToInt32, so a DBNull in any of them
                            // throws and ends the call with code "0". BillDate and Balance are
                            // kept as the strings the database produces.
                            objCommonList.Add(new ItemMasterBO()
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                Receipt = Convert.ToInt32(dr["BillNo"]),
                                BillDate = Convert.ToString(dr["BillDate"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                Quantity = Convert.ToInt32(dr["Quantity"]),
                                Balance = Convert.ToString(dr["Balance"]),
                            });
                        }
                    }
                }

                return new ResponseItemMasterBO()
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objCommonList
                };

            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                return new ResponseItemMasterBO()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }


        /// <summary>
        /// Sends one item name and branch to StockInventory.AddItemMasterForOthers and returns only
        /// the procedure's code and message. No rows are read, so RecordCount is 0 and
        /// responseObject is null even on success.
        /// </summary>
        public ResponseItemMasterBO AddItemMasterForOthers(ItemMasterBO objItemMasterBO)
        {
            DataSet output = new DataSet();
            string responseCode = "";
            string responseMessage = "";
            //Assign Default Value
            ResponseItemMasterBO response = new ResponseItemMasterBO();

            try
            {
                Hashtable objParams = new Hashtable();

                //get connection information from app.settings
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                int branchid = 0;
                string ItemName = "";


                // Only the last entry's BranchId and ItemName are used. An empty list sends 0 and
                // "", and a null list throws into the catch.
                foreach (ItemMasterList objnewItemMasterList in objItemMasterBO.ItemMasterList)
                {
                    branchid = objnewItemMasterList.BranchId;
                    ItemName = objnewItemMasterList.ItemName;
                }
                //Responsible To Process Results
                CommandExecutor objCommandExecutor = new CommandExecutor(connectionString, true);

                //Executing Result Set
                string[] tables = { "LoanMaster" };

                //Recieve Parameter
                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);
                objParam.Add("@BranchId", DbType.Int32, branchid, ParameterDirection.Input);
                objParam.Add("@ItemName", DbType.String, ItemName, ParameterDirection.Input);
                objParam.Add("@CreatedBy", DbType.Int32, objItemMasterBO.CreatedBy, ParameterDirection.Input);
                objParam.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                // Any result table the procedure returns is filled into output but never read.
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "StockInventory.AddItemMasterForOthers", output, tables, objParam);

                //Get return parmameter 
                responseCode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                responseMessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));

                response.responseCode = responseCode;
                response.RecordCount = 0;
                response.responseObject = null;
                response.responseMessage = responseMessage;

            }
            catch (Exception ex)
            {
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.RecordCount = 0;
            }

            return response;

        }


    }
}
