/*
 * Wraps the stored procedures for stock inventory: categories, asset types, sub-types, asset
 * names, stock entries, staff assignments and stock counts. Every public method follows one
 * pattern. It reads the connection string from the web application's "Setting" table, builds SQL
 * Server parameters from the incoming AssetMasterBO, runs one procedure, and reads back the @Rcode
 * and @Rmessage outputs. Write methods return only those two values. Read methods also turn the
 * rows of the first result table into business objects. Any exception is caught and reported as
 * response code "0" with the exception text as the message, so no method lets an exception reach
 * its caller.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using BusinessLayer.StockInventory.BO;
using System.Data;

namespace BusinessLayer.StockInventory.API
{
   /// <summary>
   /// Holds no per-call state: each method builds its own executor, parameter set and result list.
   /// One shared instance can therefore serve many requests, and a caller may also create its own
   /// instance because no constructor is declared. Each method takes one AssetMasterBO as input and
   /// returns one ResponseAssetMaster.
   /// </summary>
   public class  AssetMasterAPI
    {
        /// <summary>
        /// Backing field for the shared instance. It starts null and is filled on first access
        /// through _getInstance.
        /// </summary>
        private static AssetMasterAPI assetMaster;
        /// <summary>
        /// Lazy accessor for the shared instance. The null check and assignment are not guarded by
        /// a lock, and every caller gets the same object.
        /// </summary>
        public static AssetMasterAPI _getInstance
        {
            get
            {
                if (assetMaster == null)
                {
                    assetMaster = new AssetMasterAPI();
                }

                return assetMaster;
            }
        }

        private List<AssetMasterBO> objAssetMasterList { get; set; }
        public ResponseAssetMaster GetAssetCategory(AssetMasterBO objAssetMaster)
        {
            try
            {
                Hashtable ht = new Hashtable();
                // The connection string comes from a Hashtable stored under "Setting" in the HTTP
                // application state, read under the key "ConnectionString". Outside a web request
                // HttpContext.Current is null, so this line throws and the catch below returns
                // code "0".
                dal.CommandExecutor cmdExecutor = new dal.CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                DataSet ds = new DataSet();
                // Name given to the first table the executor fills. The rows below are read by
                // index (Tables[0]), not by this name.
                String[] tableNames = new string[] { "AssetMaster"};
                dal.SpParameters sPara = new dal.SpParameters(dal.RdbmsType.SqlServer);

                sPara.Add("@SchoolId", DbType.Int32, objAssetMaster.SchoolId, ParameterDirection.Input);

                // Both outputs are declared before the call so the procedure can set them. Their
                // starting values are 0 and an empty string. @Rcode is a 16-bit integer, and its
                // returned value becomes a string such as "1" through Convert.ToString.
                sPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Runs the procedure and fills ds. The output parameters are only meaningful after
                // this call returns, which is why rCode and rMsg are read afterwards.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetAssetCategory", ds, tableNames, sPara);

                // A null or DBNull output becomes an empty string through Convert.ToString, so
                // responseCode is never null on this path.
                string rCode = Convert.ToString(sPara.GetOutputParamValue("@Rcode"));
                string rMsg = Convert.ToString(sPara.GetOutputParamValue("@Rmessage"));


                List<AssetMasterBO> objAssetMasterList = new List<AssetMasterBO>();

                // Rows are mapped only when the set holds exactly one table. With zero or several
                // tables the list stays empty, and the response still carries the procedure's code
                // and message.
                if (ds != null && ds.Tables.Count == 1)
                {

                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Convert.ToInt32 throws on a DBNull CategoryId, which sends the whole
                        // call to the catch. A DBNull CategoryName becomes an empty string
                        // instead.
                        objAssetMasterList.Add(new AssetMasterBO()
                        {
                            CategoryId = Convert.ToInt32(dr["CategoryId"]),
                            CategoryName = Convert.ToString(dr["CategoryName"])
                        });


                    }

                }





                // On success the procedure's own code and message are passed through unchanged. An
                // empty category list is a normal result, not an error.
                return new ResponseAssetMaster
                {
                    responseCode = rCode,
                    responseMessage = rMsg,
                    responseObject = objAssetMasterList
                };
            }
            catch (Exception ex)
            {
                new System.Diagnostics.StackTrace();
                // Failures of any kind, including bad casts while mapping rows, come back as code
                // "0", the exception message, and a null responseObject. No partial list is
                // returned.
                return new ResponseAssetMaster { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }



        public ResponseAssetMaster SaveUpdateAssetType(AssetMasterBO objAssetMaster)
        {
            ResponseAssetMaster objResponseEntity = null;
           
            try
            {

               
                Hashtable ht = new Hashtable();
                dal.CommandExecutor cmdExecutor = new dal.CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);


               
                    DataSet ds = new DataSet();
                    dal.SpParameters sPara = new dal.SpParameters(dal.RdbmsType.SqlServer);

                    // Passed through as given. A null Action reaches the executor unchanged, and
                    // what happens then depends on the executor and the procedure.
                    sPara.Add("@Action", DbType.String, objAssetMaster.Action, ParameterDirection.Input);
                    sPara.Add("@AssetTypeId", DbType.Int32, objAssetMaster.AssetTypeId, ParameterDirection.Input);
                    sPara.Add("@SchoolId", DbType.Int32, objAssetMaster.SchoolId, ParameterDirection.Input);
                    sPara.Add("@CategoryId", DbType.Int32, objAssetMaster.CategoryId, ParameterDirection.Input);
                    sPara.Add("@AssetTypeName", DbType.String, objAssetMaster.AssetTypeName, ParameterDirection.Input);
                    sPara.Add("@CreatedBy", DbType.Int32, objAssetMaster.CreatedBy, ParameterDirection.Input);
                    // The value of CommonClass.CommonMethods.GetIPAddress is sent with every write
                    // in this class. It is read at call time from the current request context.
                    sPara.Add("@IpAddress", DbType.String, CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    sPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                    sPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                    // ExecuteDBQuery is used instead of ExecuteDataSet because no rows are read
                    // back. The only results are the two output parameters.
                    cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SaveUpdateAssetType", sPara);



                    //Getting the output results from Rcode and Rmessage

                    string rCode = Convert.ToString(sPara.GetOutputParamValue("@Rcode"));
                    string rMsg = Convert.ToString(sPara.GetOutputParamValue("@Rmessage"));


                    // The response is built after the outputs are read, so responseCode reflects
                    // whatever the procedure set, or an empty string if it set nothing.
                    objResponseEntity = new ResponseAssetMaster();
                    objResponseEntity.responseCode = rCode;
                    objResponseEntity.responseMessage = rMsg;
                    objResponseEntity.responseObject = null;
               


            }
            catch (Exception ex)
            {
               
                // Returns from inside the catch. The method's final return is reached only on the
                // success path.
                objResponseEntity = new ResponseAssetMaster();
                objResponseEntity.responseCode = "0";
                objResponseEntity.responseMessage = ex.Message;
                objResponseEntity.responseObject = null;
                return objResponseEntity;
            }

            return objResponseEntity;
        }
        #region Get Assset Type Detail 
        private List<AssetTypeDetail> objAssetTypeDetail { get; set; }
        /// <summary>
        /// Reads asset types for a school and category. Unlike GetAssetType, it wraps the rows. The
        /// AssetTypeDetail items are placed in one AssetMasterBO, and that object is the only
        /// element of the returned list. Callers reach the rows as
        /// responseObject[0].AssetTypeDetail.
        /// </summary>
        public ResponseAssetMaster GetAssetTypeDetail(AssetMasterBO objAssetMaster)
        {
            ResponseAssetMaster objRes = null;
            try
            {
                Hashtable ht = new Hashtable();
                dal.CommandExecutor cmdExecutor = new dal.CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                DataSet ds = new DataSet();
                String[] tableNames = new string[] { "AssetTypeDetail" };
                dal.SpParameters sPara = new dal.SpParameters(dal.RdbmsType.SqlServer);

                // The filters are SchoolId and CategoryId. How a zero or unmatched CategoryId is
                // treated is up to the procedure.
                sPara.Add("@SchoolId", DbType.Int32, objAssetMaster.SchoolId, ParameterDirection.Input);
                sPara.Add("@CategoryId", DbType.Int32, objAssetMaster.CategoryId, ParameterDirection.Input);
                sPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetAssetTypeDetail", ds, tableNames, sPara);

                string rCode = Convert.ToString(sPara.GetOutputParamValue("@Rcode"));
                string rMsg = Convert.ToString(sPara.GetOutputParamValue("@Rmessage"));


                List<AssetTypeDetail> objAssetTypeDetail = new List<AssetTypeDetail>();

                if (ds != null)
                {
                    // If the set has no table, indexing Tables[0] throws and the catch reports it
                    // as code "0". A table with no rows simply leaves the detail list empty.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Integer columns go through Convert.ToInt32, which throws on DBNull.
                            // Text columns go through Convert.ToString, which gives an empty
                            // string. If IsActive comes back as a boolean, true becomes 1 and
                            // false becomes 0. If UploadDate is a date-time value, it is formatted
                            // with the thread's current culture.
                            objAssetTypeDetail.Add(new AssetTypeDetail()
                            {
                                AssetTypeId = Convert.ToInt32(dr["AssetTypeId"]),
                                AssetTypeName = Convert.ToString(dr["AssetTypeName"]),
                                CategoryId = Convert.ToInt32(dr["CategoryId"]),
                                CategoryName = Convert.ToString(dr["CategoryName"]),                               
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                ModifiedBy = Convert.ToString(dr["ModifiedBy"])
                            });
                        }
                    }


                    // The wrapper is added even when no rows were read. A successful call
                    // therefore always returns a one-element list whose AssetTypeDetail may be
                    // empty.
                    List<AssetMasterBO> lstAssetTypeDetail = new List<AssetMasterBO>();
                    lstAssetTypeDetail.Add(new AssetMasterBO()
                    {
                        AssetTypeDetail = objAssetTypeDetail
                    });

                  

                    // The response is created inside the ds branch. objRes stays null only if that
                    // branch is skipped.
                    objRes = new ResponseAssetMaster();
                    objRes.responseCode = rCode;
                    objRes.responseMessage = rMsg;
                    objRes.responseObject = lstAssetTypeDetail;

                }


                // Returns whatever objRes holds at this point.
                return objRes;
            }
            catch (Exception ex)
            {
                new System.Diagnostics.StackTrace();

                // Same failure shape as the other methods: code "0", the exception text as
                // message, and a null object.
                objRes = new ResponseAssetMaster();
                objRes.responseCode = "0";
                objRes.responseMessage = ex.Message;
                objRes.responseObject = null;

                return objRes;
            }
        }
        #endregion

        #region GetAssetType
        /// <summary>
        /// Lists asset types for one category and school as flat AssetMasterBO items holding only
        /// AssetTypeId and AssetTypeName. It shares the one-table rule and the unwrapped list shape
        /// of GetAssetCategory. It is meant for simple lookups, while GetAssetTypeDetail returns
        /// the fuller wrapped records.
        /// </summary>
        public ResponseAssetMaster GetAssetType(AssetMasterBO objAssetMaster)
        {
            try
            {
                Hashtable ht = new Hashtable();
                dal.CommandExecutor cmdExecutor = new dal.CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                DataSet ds = new DataSet();
                String[] tableNames = new string[] { "AssetMaster" };
                dal.SpParameters sPara = new dal.SpParameters(dal.RdbmsType.SqlServer);

                // CategoryId is added before SchoolId here, the reverse of the other readers. The
                // parameters are named, so the order does not change which value the procedure
                // receives.
                sPara.Add("@CategoryId", DbType.Int32, objAssetMaster.CategoryId, ParameterDirection.Input);
                sPara.Add("@SchoolId", DbType.Int32, objAssetMaster.SchoolId, ParameterDirection.Input);


                sPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetAssetType", ds, tableNames, sPara);

                string rCode = Convert.ToString(sPara.GetOutputParamValue("@Rcode"));
                string rMsg = Convert.ToString(sPara.GetOutputParamValue("@Rmessage"));


                List<AssetMasterBO> objAssetMasterList = new List<AssetMasterBO>();
                // As in GetAssetCategory, rows are read only when exactly one table came back.
                // Otherwise the list stays empty while rCode and rMsg still pass through.
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // A DBNull AssetTypeId makes Convert.ToInt32 throw, and the whole call
                        // then returns code "0" with no list.
                        objAssetMasterList.Add(new AssetMasterBO()
                        {
                            AssetTypeId = Convert.ToInt32(dr["AssetTypeId"]),
                            AssetTypeName = Convert.ToString(dr["AssetTypeName"])
                        });
                    }
                }
                return new ResponseAssetMaster
                {
                    responseCode = rCode,
                    responseMessage = rMsg,
                    responseObject = objAssetMasterList
                };
            }


            catch (Exception ex)
            {
                new System.Diagnostics.StackTrace();
                return new ResponseAssetMaster { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }
        #endregion


        /// <summary>
        /// Creates or updates an asset sub-type under a given asset type through
        /// SaveUpdateAssetSubType. It mirrors SaveUpdateAssetType, except that no SchoolId or
        /// CategoryId is sent. The sub-type is linked only through AssetTypeId.
        /// </summary>
        public ResponseAssetMaster SaveUpdateAssetSubType(AssetMasterBO objAssetMaster)
        {
            ResponseAssetMaster objResponseEntity = null;

            try
            {


                Hashtable ht = new Hashtable();
                dal.CommandExecutor cmdExecutor = new dal.CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);



                DataSet ds = new DataSet();
                dal.SpParameters sPara = new dal.SpParameters(dal.RdbmsType.SqlServer);

                sPara.Add("@Action", DbType.String, objAssetMaster.Action, ParameterDirection.Input);
                // The procedure receives both the sub-type's own id and its parent type id. How it
                // uses them for the chosen Action is decided there.
                sPara.Add("@AssetSubTypeId", DbType.Int32, objAssetMaster.AssetSubTypeId, ParameterDirection.Input);
                sPara.Add("@AssetTypeId", DbType.Int32, objAssetMaster.AssetTypeId, ParameterDirection.Input);
                sPara.Add("@AssetSubTypeName", DbType.String, objAssetMaster.AssetSubTypeName, ParameterDirection.Input);
                sPara.Add("@CreatedBy", DbType.Int32, objAssetMaster.CreatedBy, ParameterDirection.Input);
                sPara.Add("@IpAddress", DbType.String, CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                sPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SaveUpdateAssetSubType", sPara);



                //Getting the output results from Rcode and Rmessage

                string rCode = Convert.ToString(sPara.GetOutputParamValue("@Rcode"));
                string rMsg = Convert.ToString(sPara.GetOutputParamValue("@Rmessage"));


                objResponseEntity = new ResponseAssetMaster();
                objResponseEntity.responseCode = rCode;
                objResponseEntity.responseMessage = rMsg;
                objResponseEntity.responseObject = null;



            }
            catch (Exception ex)
            {

                objResponseEntity = new ResponseAssetMaster();
                objResponseEntity.responseCode = "0";
                objResponseEntity.responseMessage = ex.Message;
                objResponseEntity.responseObject = null;
                return objResponseEntity;
            }

            return objResponseEntity;
        }

        #region GetAssetSubTypeDetail
        /// <summary>
        /// Reads full sub-type records for one asset type, including parent type and category
        /// names. The rows are wrapped in the usual single AssetMasterBO whose AssetTypeDetail
        /// holds the list.
        /// </summary>
        public ResponseAssetMaster GetAssetSubTypeDetail(AssetMasterBO objAssetMaster)
        {
            ResponseAssetMaster objRes = null;
            try
            {
                Hashtable ht = new Hashtable();
                dal.CommandExecutor cmdExecutor = new dal.CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                DataSet ds = new DataSet();
                String[] tableNames = new string[] { "AssetTypeDetail" };
                dal.SpParameters sPara = new dal.SpParameters(dal.RdbmsType.SqlServer);

              
                // AssetTypeId is the only filter. No SchoolId is sent, so any school scoping
                // happens inside the procedure.
                sPara.Add("@AssetTypeId", DbType.Int32, objAssetMaster.AssetTypeId, ParameterDirection.Input);


                sPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetAssetSubTypeDetail", ds, tableNames, sPara);

                string rCode = Convert.ToString(sPara.GetOutputParamValue("@Rcode"));
                string rMsg = Convert.ToString(sPara.GetOutputParamValue("@Rmessage"));


                List<AssetTypeDetail> objAssetTypeDetail = new List<AssetTypeDetail>();

                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {

                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {

                            // Nine columns are read per row. A DBNull in any of the five integer
                            // columns (the type, category and sub-type ids, and IsActive) throws
                            // and fails the whole call. The text columns fall back to empty
                            // strings.
                            objAssetTypeDetail.Add(new AssetTypeDetail()
                            {
                                AssetTypeId = Convert.ToInt32(dr["AssetTypeId"]),
                                AssetTypeName = Convert.ToString(dr["AssetTypeName"]),
                                CategoryId = Convert.ToInt32(dr["CategoryId"]),
                                CategoryName = Convert.ToString(dr["CategoryName"]),
                                AssetSubTypeId = Convert.ToInt32(dr["AssetSubTypeId"]),
                                AssetSubTypeName = Convert.ToString(dr["AssetSubTypeName"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                ModifiedBy = Convert.ToString(dr["ModifiedBy"])

                            });
                        }

                    }

                    // The wrapper holds the detail list even when it is empty, so callers should
                    // check the list's Count rather than test for null.
                    List<AssetMasterBO> lstAssetTypeDetail = new List<AssetMasterBO>();
                    lstAssetTypeDetail.Add(new AssetMasterBO()
                    {
                        AssetTypeDetail = objAssetTypeDetail
                    });



                    objRes = new ResponseAssetMaster();
                    objRes.responseCode = rCode;
                    objRes.responseMessage = rMsg;
                    objRes.responseObject = lstAssetTypeDetail;

                }


                return objRes;
            }
            catch (Exception ex)
            {
                new System.Diagnostics.StackTrace();

                objRes = new ResponseAssetMaster();
                objRes.responseCode = "0";
                objRes.responseMessage = ex.Message;
                objRes.responseObject = null;

                return objRes;
            }
        }
        #endregion


        #region
        /// <summary>
        /// A lighter sub-type lookup for one asset type. Each AssetTypeDetail carries only
        /// AssetSubTypeId and AssetSubTypeName, and the result is still wrapped in one
        /// AssetMasterBO.
        /// </summary>
        public ResponseAssetMaster GetAssetSubType(AssetMasterBO objAssetMaster)
        {
            ResponseAssetMaster objRes = null;
            try
            {
                Hashtable ht = new Hashtable();
                dal.CommandExecutor cmdExecutor = new dal.CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                DataSet ds = new DataSet();
                String[] tableNames = new string[] { "AssetTypeDetail" };
                dal.SpParameters sPara = new dal.SpParameters(dal.RdbmsType.SqlServer);

                // Same single filter as GetAssetSubTypeDetail. The difference is only in the
                // procedure called and the columns mapped.
                sPara.Add("@AssetTypeId", DbType.Int32, objAssetMaster.AssetTypeId, ParameterDirection.Input);


                sPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetAssetSubType", ds, tableNames, sPara);

                string rCode = Convert.ToString(sPara.GetOutputParamValue("@Rcode"));
                string rMsg = Convert.ToString(sPara.GetOutputParamValue("@Rmessage"));


                List<AssetTypeDetail> objAssetTypeDetail = new List<AssetTypeDetail>();

                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Only two columns are mapped, so any other columns the procedure
                            // returns are ignored. The other properties of each item keep their
                            // default values.
                            objAssetTypeDetail.Add(new AssetTypeDetail()
                            {
                                AssetSubTypeId = Convert.ToInt32(dr["AssetSubTypeId"]),
                                AssetSubTypeName = Convert.ToString(dr["AssetSubTypeName"])
                            });
                        }
                    }
                    List<AssetMasterBO> lstAssetTypeDetail = new List<AssetMasterBO>();
                    lstAssetTypeDetail.Add(new AssetMasterBO()
                    {
                        AssetTypeDetail = objAssetTypeDetail
                    });

                    objRes = new ResponseAssetMaster();
                    objRes.responseCode = rCode;
                    objRes.responseMessage = rMsg;
                    objRes.responseObject = lstAssetTypeDetail;
                }
                return objRes;
            }
            catch (Exception ex)
            {
                new System.Diagnostics.StackTrace();
                objRes = new ResponseAssetMaster();
                objRes.responseCode = "0";
                objRes.responseMessage = ex.Message;
                objRes.responseObject = null;
                return objRes;
            }
        }
        #endregion





        #region SaveUpdateAssetName
        /// <summary>
        /// Saves an asset name record under a sub-type, with its price and descriptive attributes,
        /// through SaveUpdateAssetName. As with the other writers, the procedure's code and message
        /// form the whole response.
        /// </summary>
        public ResponseAssetMaster SaveUpdateAssetName(AssetMasterBO objAssetMaster)
        {
            ResponseAssetMaster objResponseEntity = null;

            try
            {


                Hashtable ht = new Hashtable();
                dal.CommandExecutor cmdExecutor = new dal.CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);



                 DataSet ds = new DataSet();
                    dal.SpParameters sPara = new dal.SpParameters(dal.RdbmsType.SqlServer);

                    sPara.Add("@Action", DbType.String, objAssetMaster.Action, ParameterDirection.Input);
                    sPara.Add("@AssetNameId", DbType.Int32, objAssetMaster.AssetNameId, ParameterDirection.Input);
                    sPara.Add("@AssetSubTypeId", DbType.Int32, objAssetMaster.AssetSubTypeId, ParameterDirection.Input);
                    sPara.Add("@AssetName", DbType.String, objAssetMaster.AssetName, ParameterDirection.Input);
                    // Price is sent as a double here, while GetAssetNameDetail reads it back with
                    // Convert.ToString. A maintainer changing its type must look at both places.
                    sPara.Add("@Price", DbType.Double, objAssetMaster.Price, ParameterDirection.Input);
                    // Brand, Size, Weight and Color are all sent as free text, with no format
                    // applied on this side.
                    sPara.Add("@Brand", DbType.String, objAssetMaster.Brand, ParameterDirection.Input);
                    sPara.Add("@Size", DbType.String, objAssetMaster.Size, ParameterDirection.Input);
                    sPara.Add("@Weight", DbType.String, objAssetMaster.Weight, ParameterDirection.Input);
                    sPara.Add("@Color", DbType.String, objAssetMaster.Color, ParameterDirection.Input);
                    sPara.Add("@CreatedBy", DbType.Int32, objAssetMaster.CreatedBy, ParameterDirection.Input);
                    sPara.Add("@IpAddress", DbType.String, CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    sPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                    sPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                    cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SaveUpdateAssetName", sPara);



                    //Getting the output results from Rcode and Rmessage

                    string rCode = Convert.ToString(sPara.GetOutputParamValue("@Rcode"));
                    string rMsg = Convert.ToString(sPara.GetOutputParamValue("@Rmessage"));


                    objResponseEntity = new ResponseAssetMaster();
                    objResponseEntity.responseCode = rCode;
                    objResponseEntity.responseMessage = rMsg;
                    objResponseEntity.responseObject = null;
                


            }
            catch (Exception ex)
            {

                objResponseEntity = new ResponseAssetMaster();
                objResponseEntity.responseCode = "0";
                objResponseEntity.responseMessage = ex.Message;
                objResponseEntity.responseObject = null;
                return objResponseEntity;
            }

            return objResponseEntity;
        }
        #endregion
        #region
        /// <summary>
        /// Reads full asset name records filtered by school, category, type and sub-type. Each row
        /// carries the whole chain of ids and names plus the name's attributes, wrapped in one
        /// AssetMasterBO.
        /// </summary>
        public ResponseAssetMaster GetAssetNameDetail(AssetMasterBO objAssetMaster)
        {
            ResponseAssetMaster objRes = null;
            try
            {
                Hashtable ht = new Hashtable();
                dal.CommandExecutor cmdExecutor = new dal.CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                DataSet ds = new DataSet();
                String[] tableNames = new string[] { "AssetTypeDetail" };
                dal.SpParameters sPara = new dal.SpParameters(dal.RdbmsType.SqlServer);

                // All four filters are always sent. Whether a zero in one of them means "no
                // filter" is decided by the procedure.
                sPara.Add("@SchoolId", DbType.Int32, objAssetMaster.SchoolId, ParameterDirection.Input);
                sPara.Add("@CategoryId", DbType.Int32, objAssetMaster.CategoryId, ParameterDirection.Input);
                sPara.Add("@AssetTypeId", DbType.Int32, objAssetMaster.AssetTypeId, ParameterDirection.Input);
                sPara.Add("@AssetSubTypeId", DbType.Int32, objAssetMaster.AssetSubTypeId, ParameterDirection.Input);

                sPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetAssetNameDetail", ds, tableNames, sPara);

                string rCode = Convert.ToString(sPara.GetOutputParamValue("@Rcode"));
                string rMsg = Convert.ToString(sPara.GetOutputParamValue("@Rmessage"));


                List<AssetTypeDetail> objAssetTypeDetail = new List<AssetTypeDetail>();

                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {

                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {

                            // Price is mapped through Convert.ToString, so its text form depends
                            // on the column type and the current culture. The attribute columns
                            // become empty strings when null, while the four id columns and
                            // IsActive throw on DBNull.
                            objAssetTypeDetail.Add(new AssetTypeDetail()
                            {
                                AssetTypeId = Convert.ToInt32(dr["AssetTypeId"]),
                                AssetTypeName = Convert.ToString(dr["AssetTypeName"]),
                                CategoryId = Convert.ToInt32(dr["CategoryId"]),
                                CategoryName = Convert.ToString(dr["CategoryName"]),
                                AssetSubTypeId = Convert.ToInt32(dr["AssetSubTypeId"]),
                                AssetSubTypeName = Convert.ToString(dr["AssetSubTypeName"]),
                                AssetNameId = Convert.ToInt32(dr["AssetNameId"]),
                                AssetName = Convert.ToString(dr["AssetName"]),
                                Price = Convert.ToString(dr["Price"]),
                                Brand = Convert.ToString(dr["Brand"]),
                                Size = Convert.ToString(dr["Size"]),
                                Color = Convert.ToString(dr["Color"]),
                                Weight = Convert.ToString(dr["Weight"]),
                                IsActive = Convert.ToInt32(dr["IsActive"])
                            });
                        }

                    }

                    List<AssetMasterBO> lstAssetTypeDetail = new List<AssetMasterBO>();
                    lstAssetTypeDetail.Add(new AssetMasterBO()
                    {
                        AssetTypeDetail = objAssetTypeDetail
                    });



                    objRes = new ResponseAssetMaster();
                    objRes.responseCode = rCode;
                    objRes.responseMessage = rMsg;
                    objRes.responseObject = lstAssetTypeDetail;

                }


                return objRes;
            }
            catch (Exception ex)
            {
                new System.Diagnostics.StackTrace();

                objRes = new ResponseAssetMaster();
                objRes.responseCode = "0";
                objRes.responseMessage = ex.Message;
                objRes.responseObject = null;

                return objRes;
            }
        }
        #endregion

        #region
        /// <summary>
        /// Lists asset names under one sub-type for lookups. Only AssetNameId and AssetName are
        /// mapped, wrapped like the other detail readers.
        /// </summary>
        public ResponseAssetMaster GetAssetName(AssetMasterBO objAssetMaster)
        {
            ResponseAssetMaster objRes = null;
            try
            {
                Hashtable ht = new Hashtable();
                dal.CommandExecutor cmdExecutor = new dal.CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                DataSet ds = new DataSet();
                String[] tableNames = new string[] { "AssetTypeDetail" };
                dal.SpParameters sPara = new dal.SpParameters(dal.RdbmsType.SqlServer);

                // AssetSubTypeId is the only input. Other fields on the argument are not sent.
                sPara.Add("@AssetSubTypeId", DbType.Int32, objAssetMaster.AssetSubTypeId, ParameterDirection.Input);


                sPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetAssetName", ds, tableNames, sPara);

                string rCode = Convert.ToString(sPara.GetOutputParamValue("@Rcode"));
                string rMsg = Convert.ToString(sPara.GetOutputParamValue("@Rmessage"));


                List<AssetTypeDetail> objAssetTypeDetail = new List<AssetTypeDetail>();

                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {

                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {

                            // A DBNull AssetNameId fails the whole call. An empty AssetName
                            // becomes an empty string.
                            objAssetTypeDetail.Add(new AssetTypeDetail()
                            {
                                AssetNameId = Convert.ToInt32(dr["AssetNameId"]),
                                AssetName = Convert.ToString(dr["AssetName"])

                            });
                        }

                    }

                    List<AssetMasterBO> lstAssetTypeDetail = new List<AssetMasterBO>();
                    lstAssetTypeDetail.Add(new AssetMasterBO()
                    {
                        AssetTypeDetail = objAssetTypeDetail
                    });



                    objRes = new ResponseAssetMaster();
                    objRes.responseCode = rCode;
                    objRes.responseMessage = rMsg;
                    objRes.responseObject = lstAssetTypeDetail;

                }


                return objRes;
            }
            catch (Exception ex)
            {
                new System.Diagnostics.StackTrace();

                objRes = new ResponseAssetMaster();
                objRes.responseCode = "0";
                objRes.responseMessage = ex.Message;
                objRes.responseObject = null;

                return objRes;
            }
        }
        #endregion


        /// <summary>
        /// Records or updates a stock entry for an asset name: bill, quantity, unit amount, GST,
        /// total and description. The entry date is reformatted on this side before sending. The
        /// amounts are passed as given, and no total is computed here.
        /// </summary>
        public ResponseAssetMaster SaveUpdateAsset(AssetMasterBO objAssetMaster)
        {
            ResponseAssetMaster objResponseEntity = null;

            try
            {


                Hashtable ht = new Hashtable();
                dal.CommandExecutor cmdExecutor = new dal.CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                DataSet ds = new DataSet();
                dal.SpParameters sPara = new dal.SpParameters(dal.RdbmsType.SqlServer);

                sPara.Add("@Action", DbType.String, objAssetMaster.Action, ParameterDirection.Input);
                sPara.Add("@CreatedBy", DbType.Int32, objAssetMaster.CreatedBy, ParameterDirection.Input);
                sPara.Add("@AssetId", DbType.Int32, objAssetMaster.AssetId, ParameterDirection.Input);
                sPara.Add("@AssetBill", DbType.String, objAssetMaster.AssetBill, ParameterDirection.Input);
                sPara.Add("@AssetNameId", DbType.Int32, objAssetMaster.AssetNameId, ParameterDirection.Input);
                sPara.Add("@AssetQuantity", DbType.Int32, objAssetMaster.AssetQuantity, ParameterDirection.Input);
               
                // A null or empty date skips parsing and sends DBNull. Any other text must match
                // the format exactly.
                if(!string.IsNullOrEmpty(objAssetMaster.AssetAddedDate))
                {
                    // ParseExact with "dd-MM-yyyy" and the invariant culture accepts only
                    // two-digit day, two-digit month and four-digit year, separated by dashes.
                    // Text in any other form throws a FormatException. That exception is caught
                    // below, so the procedure is never called.
                    DateTime assetAddedDate = DateTime.ParseExact(objAssetMaster.AssetAddedDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);

                    // The parsed date is sent as text in year-month-day order ("yyyy-MM-dd"). For
                    // example, an input in dd-MM-yyyy form with day 07 and month 11 becomes
                    // yyyy-11-07.
                    sPara.Add("@AssetAddedDate", DbType.String, assetAddedDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
               else
                {
                    // DBNull.Value is passed as the parameter value, so the procedure receives SQL
                    // NULL for the date rather than an empty string.
                    sPara.Add("@AssetAddedDate", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                }
                // AssetAmountUnit, GST and TotalAmount are sent as separate doubles. The total is
                // not derived from the other two here, so they can disagree if the caller supplies
                // inconsistent values.
                sPara.Add("@AssetAmountUnit", DbType.Double, objAssetMaster.AssetAmountUnit, ParameterDirection.Input);
                sPara.Add("@GST", DbType.Double, objAssetMaster.GST, ParameterDirection.Input);
                sPara.Add("@TotalAmount", DbType.Double, objAssetMaster.TotalAmount, ParameterDirection.Input);
                sPara.Add("@Description", DbType.String, objAssetMaster.Description, ParameterDirection.Input);
                sPara.Add("@IpAddress", DbType.String, CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                sPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SaveUpdateAsset", sPara);



                //Getting the output results from Rcode and Rmessage

                string rCode = Convert.ToString(sPara.GetOutputParamValue("@Rcode"));
                string rMsg = Convert.ToString(sPara.GetOutputParamValue("@Rmessage"));


                objResponseEntity = new ResponseAssetMaster();
                objResponseEntity.responseCode = rCode;
                objResponseEntity.responseMessage = rMsg;
                objResponseEntity.responseObject = null;



            }
            catch (Exception ex)
            {

                objResponseEntity = new ResponseAssetMaster();
                objResponseEntity.responseCode = "0";
                objResponseEntity.responseMessage = ex.Message;
                objResponseEntity.responseObject = null;
                return objResponseEntity;
            }

            return objResponseEntity;
        }

        #region SaveUpdateAssetWithExpiry
        /// <summary>
        /// Same stock write as SaveUpdateAsset, plus manufacture and expiry dates, sent to
        /// SaveUpdateAssetWithExpiry. Unlike SaveUpdateAsset, no date is parsed or reformatted
        /// here.
        /// </summary>
        public ResponseAssetMaster SaveUpdateAssetWithExpiry(AssetMasterBO objAssetMaster)
        {
            ResponseAssetMaster objResponseEntity = null;

            try
            {


                Hashtable ht = new Hashtable();
                dal.CommandExecutor cmdExecutor = new dal.CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);





                DataSet ds = new DataSet();
                dal.SpParameters sPara = new dal.SpParameters(dal.RdbmsType.SqlServer);

                sPara.Add("@Action", DbType.String, objAssetMaster.Action, ParameterDirection.Input);
                sPara.Add("@CreatedBy", DbType.Int32, objAssetMaster.CreatedBy, ParameterDirection.Input);
                sPara.Add("@AssetId", DbType.Int32, objAssetMaster.AssetId, ParameterDirection.Input);
                sPara.Add("@AssetBill", DbType.String, objAssetMaster.AssetBill, ParameterDirection.Input);
                sPara.Add("@AssetNameId", DbType.Int32, objAssetMaster.AssetNameId, ParameterDirection.Input);
                sPara.Add("@AssetQuantity", DbType.Int32, objAssetMaster.AssetQuantity, ParameterDirection.Input);
                // AssetAddedDate, MfgDate and ExpiryDate are sent exactly as the caller supplied
                // them, as text. Any format rule is left to the procedure, and an empty string is
                // sent as is rather than as DBNull.
                sPara.Add("@AssetAddedDate", DbType.String, objAssetMaster.AssetAddedDate, ParameterDirection.Input);
                sPara.Add("@MfgDate", DbType.String, objAssetMaster.MfgDate, ParameterDirection.Input);
                sPara.Add("@ExpiryDate", DbType.String, objAssetMaster.ExpiryDate, ParameterDirection.Input);
                sPara.Add("@AssetAmountUnit", DbType.Double, objAssetMaster.AssetAmountUnit, ParameterDirection.Input);
                sPara.Add("@GST", DbType.Double, objAssetMaster.GST, ParameterDirection.Input);
                sPara.Add("@TotalAmount", DbType.Double, objAssetMaster.TotalAmount, ParameterDirection.Input);
                sPara.Add("@Description", DbType.String, objAssetMaster.Description, ParameterDirection.Input);
                sPara.Add("@IpAddress", DbType.String, CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                sPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SaveUpdateAssetWithExpiry", sPara);



                //Getting the output results from Rcode and Rmessage

                string rCode = Convert.ToString(sPara.GetOutputParamValue("@Rcode"));
                string rMsg = Convert.ToString(sPara.GetOutputParamValue("@Rmessage"));


                objResponseEntity = new ResponseAssetMaster();
                objResponseEntity.responseCode = rCode;
                objResponseEntity.responseMessage = rMsg;
                objResponseEntity.responseObject = null;



            }
            catch (Exception ex)
            {

                objResponseEntity = new ResponseAssetMaster();
                objResponseEntity.responseCode = "0";
                objResponseEntity.responseMessage = ex.Message;
                objResponseEntity.responseObject = null;
                return objResponseEntity;
            }

            return objResponseEntity;
        }
        #endregion



        
        #region GetAssetDetail
        /// <summary>
        /// Reads stock entries for a school filtered by category, type and sub-type. Each row
        /// becomes an AssetTypeDetail carrying amounts, audit fields and two date forms, all inside
        /// the usual single-wrapper list.
        /// </summary>
        public ResponseAssetMaster GetAssetDetail(AssetMasterBO objAssetMaster)
        {
            ResponseAssetMaster objRes = null;
            try
            {
                Hashtable ht = new Hashtable();
                dal.CommandExecutor cmdExecutor = new dal.CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                DataSet ds = new DataSet();
                String[] tableNames = new string[] { "AssetTypeDetail" };
                dal.SpParameters sPara = new dal.SpParameters(dal.RdbmsType.SqlServer);

                sPara.Add("@SchoolId", DbType.Int32, objAssetMaster.SchoolId, ParameterDirection.Input);
                sPara.Add("@CategoryId", DbType.Int32, objAssetMaster.CategoryId, ParameterDirection.Input);
                sPara.Add("@AssetTypeId", DbType.Int32, objAssetMaster.AssetTypeId, ParameterDirection.Input);
                sPara.Add("@AssetSubTypeId", DbType.Int32, objAssetMaster.AssetSubTypeId, ParameterDirection.Input);
                // Action is also sent to this reader, so the procedure can vary what it selects
                // based on the same field the writers use.
                sPara.Add("@Action", DbType.String, objAssetMaster.Action, ParameterDirection.Input);

                sPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetAssetDetail", ds, tableNames, sPara);

                string rCode = Convert.ToString(sPara.GetOutputParamValue("@Rcode"));
                string rMsg = Convert.ToString(sPara.GetOutputParamValue("@Rmessage"));


                List<AssetTypeDetail> objAssetTypeDetail = new List<AssetTypeDetail>();

                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Twenty-two columns are read per row. DBNull in any integer or double
                            // column (ids, quantity, unit amount, GST, total, IsActive) throws and
                            // fails the call. Text and date columns become strings, with date-time
                            // values formatted in the current culture. Edit_AssetAddedDate and
                            // View_AssetAddedDate are copied from whatever text or value the
                            // procedure returns.
                            objAssetTypeDetail.Add(new AssetTypeDetail()
                            {
                                AssetId = Convert.ToInt32(dr["AssetId"]),
                                AssetTypeId = Convert.ToInt32(dr["AssetTypeId"]),
                                AssetTypeName = Convert.ToString(dr["AssetTypeName"]),
                                CategoryId = Convert.ToInt32(dr["CategoryId"]),
                                CategoryName = Convert.ToString(dr["CategoryName"]),
                                AssetSubTypeId = Convert.ToInt32(dr["AssetSubTypeId"]),
                                AssetSubTypeName = Convert.ToString(dr["AssetSubTypeName"]),
                                AssetNameId = Convert.ToInt32(dr["AssetNameId"]),
                                AssetName = Convert.ToString(dr["AssetName"]),
                                AssetQuantity = Convert.ToInt32(dr["AssetQuantity"]),
                                AssetAmountUnit = Convert.ToDouble(dr["AssetAmountUnit"]),
                                GST = Convert.ToDouble(dr["GST"]),
                                TotalAmount = Convert.ToDouble(dr["TotalAmount"]),
                                Description = Convert.ToString(dr["Description"]),
                                AssetBill = Convert.ToString(dr["AssetBill"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                Edit_AssetAddedDate = Convert.ToString(dr["Edit_AssetAddedDate"]),
                                View_AssetAddedDate = Convert.ToString(dr["View_AssetAddedDate"]),
                                CreatedBy = Convert.ToString(dr["CreatedBy"]),
                                UpDatedBy = Convert.ToString(dr["UpDatedBy"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"]),
                                LastUpdatedOn = Convert.ToString(dr["LastUpdatedOn"])

                            });
                        }
                    }


                    List<AssetMasterBO> lstAssetTypeDetail = new List<AssetMasterBO>();
                    lstAssetTypeDetail.Add(new AssetMasterBO()
                    {
                        AssetTypeDetail = objAssetTypeDetail
                    });



                    objRes = new ResponseAssetMaster();
                    objRes.responseCode = rCode;
                    objRes.responseMessage = rMsg;
                    objRes.responseObject = lstAssetTypeDetail;

                }


                return objRes;
            }
            catch (Exception ex)
            {
                new System.Diagnostics.StackTrace();

                objRes = new ResponseAssetMaster();
                objRes.responseCode = "0";
                objRes.responseMessage = ex.Message;
                objRes.responseObject = null;

                return objRes;
            }
        }
        #endregion


        #region GetAssetDetailNew
        /// <summary>
        /// Same inputs and wrapping as GetAssetDetail, but it calls GetAssetDetailNew and also maps
        /// MfgDate and ExpiryDate. It pairs with SaveUpdateAssetWithExpiry, which writes those
        /// columns.
        /// </summary>
        public ResponseAssetMaster GetAssetDetailNew(AssetMasterBO objAssetMaster)
        {
            ResponseAssetMaster objRes = null;
            try
            {
                Hashtable ht = new Hashtable();
                dal.CommandExecutor cmdExecutor = new dal.CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                DataSet ds = new DataSet();
                String[] tableNames = new string[] { "AssetTypeDetail" };
                dal.SpParameters sPara = new dal.SpParameters(dal.RdbmsType.SqlServer);

                sPara.Add("@SchoolId", DbType.Int32, objAssetMaster.SchoolId, ParameterDirection.Input);
                sPara.Add("@CategoryId", DbType.Int32, objAssetMaster.CategoryId, ParameterDirection.Input);
                sPara.Add("@AssetTypeId", DbType.Int32, objAssetMaster.AssetTypeId, ParameterDirection.Input);
                sPara.Add("@AssetSubTypeId", DbType.Int32, objAssetMaster.AssetSubTypeId, ParameterDirection.Input);
                sPara.Add("@Action", DbType.String, objAssetMaster.Action, ParameterDirection.Input);

                sPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetAssetDetailNew", ds, tableNames, sPara);

                string rCode = Convert.ToString(sPara.GetOutputParamValue("@Rcode"));
                string rMsg = Convert.ToString(sPara.GetOutputParamValue("@Rmessage"));


                List<AssetTypeDetail> objAssetTypeDetail = new List<AssetTypeDetail>();

                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // The mapping is the GetAssetDetail list plus the two expiry-related
                            // string columns. If the procedure leaves out MfgDate or ExpiryDate,
                            // reading them by name throws and the call returns code "0".
                            objAssetTypeDetail.Add(new AssetTypeDetail()
                            {
                                AssetId = Convert.ToInt32(dr["AssetId"]),
                                AssetTypeId = Convert.ToInt32(dr["AssetTypeId"]),
                                AssetTypeName = Convert.ToString(dr["AssetTypeName"]),
                                CategoryId = Convert.ToInt32(dr["CategoryId"]),
                                CategoryName = Convert.ToString(dr["CategoryName"]),
                                AssetSubTypeId = Convert.ToInt32(dr["AssetSubTypeId"]),
                                AssetSubTypeName = Convert.ToString(dr["AssetSubTypeName"]),
                                AssetNameId = Convert.ToInt32(dr["AssetNameId"]),
                                AssetName = Convert.ToString(dr["AssetName"]),
                                AssetQuantity = Convert.ToInt32(dr["AssetQuantity"]),
                                AssetAmountUnit = Convert.ToDouble(dr["AssetAmountUnit"]),
                                GST = Convert.ToDouble(dr["GST"]),
                                TotalAmount = Convert.ToDouble(dr["TotalAmount"]),
                                Description = Convert.ToString(dr["Description"]),
                                AssetBill = Convert.ToString(dr["AssetBill"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                Edit_AssetAddedDate = Convert.ToString(dr["Edit_AssetAddedDate"]),
                                View_AssetAddedDate = Convert.ToString(dr["View_AssetAddedDate"]),
                                CreatedBy = Convert.ToString(dr["CreatedBy"]),
                                UpDatedBy = Convert.ToString(dr["UpDatedBy"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"]),
                                LastUpdatedOn = Convert.ToString(dr["LastUpdatedOn"]),
                                MfgDate = Convert.ToString(dr["MfgDate"]),
                                ExpiryDate = Convert.ToString(dr["ExpiryDate"])

                            });
                        }
                    }


                    List<AssetMasterBO> lstAssetTypeDetail = new List<AssetMasterBO>();
                    lstAssetTypeDetail.Add(new AssetMasterBO()
                    {
                        AssetTypeDetail = objAssetTypeDetail
                    });



                    objRes = new ResponseAssetMaster();
                    objRes.responseCode = rCode;
                    objRes.responseMessage = rMsg;
                    objRes.responseObject = lstAssetTypeDetail;

                }


                return objRes;
            }
            catch (Exception ex)
            {
                new System.Diagnostics.StackTrace();

                objRes = new ResponseAssetMaster();
                objRes.responseCode = "0";
                objRes.responseMessage = ex.Message;
                objRes.responseObject = null;

                return objRes;
            }
        }
        #endregion


        public ResponseAssetMaster AssignUnAssignAssetToStaff(AssetMasterBO objAssetMaster)
        {
            ResponseAssetMaster objResponseEntity = null;

            try
            {


                Hashtable ht = new Hashtable();
                dal.CommandExecutor cmdExecutor = new dal.CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                DataSet ds = new DataSet();
                dal.SpParameters sPara = new dal.SpParameters(dal.RdbmsType.SqlServer);

                // AssignAssetId identifies an existing assignment record. StaffId, AssetNameId and
                // AssetQuantity describe the assignment itself. All of them are sent on every
                // call, whatever the Action.
                sPara.Add("@AssignAssetId", DbType.Int32, objAssetMaster.AssignAssetId, ParameterDirection.Input);
                sPara.Add("@Action", DbType.String, objAssetMaster.Action, ParameterDirection.Input);
                sPara.Add("@CreatedBy", DbType.Int32, objAssetMaster.CreatedBy, ParameterDirection.Input);
                sPara.Add("@StaffId", DbType.Int32, objAssetMaster.StaffId, ParameterDirection.Input);
                sPara.Add("@AssetNameId", DbType.Int32, objAssetMaster.AssetNameId, ParameterDirection.Input);
                sPara.Add("@AssetQuantity", DbType.Int32, objAssetMaster.AssetQuantity, ParameterDirection.Input);
                sPara.Add("@Description", DbType.String, objAssetMaster.Description, ParameterDirection.Input);
               
                sPara.Add("@IpAddress", DbType.String, CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                sPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "AssignUnAssignAssetToStaff", sPara);



                //Getting the output results from Rcode and Rmessage

                string rCode = Convert.ToString(sPara.GetOutputParamValue("@Rcode"));
                string rMsg = Convert.ToString(sPara.GetOutputParamValue("@Rmessage"));


                objResponseEntity = new ResponseAssetMaster();
                objResponseEntity.responseCode = rCode;
                objResponseEntity.responseMessage = rMsg;
                objResponseEntity.responseObject = null;



            }
            catch (Exception ex)
            {

                objResponseEntity = new ResponseAssetMaster();
                objResponseEntity.responseCode = "0";
                objResponseEntity.responseMessage = ex.Message;
                objResponseEntity.responseObject = null;
                return objResponseEntity;
            }

            return objResponseEntity;
        }
        #region GetCurrentAssetStock
        /// <summary>
        /// Returns the current stock count for one asset name. The count arrives as the only mapped
        /// field of each AssetTypeDetail item, inside the usual single-wrapper list.
        /// </summary>
        public ResponseAssetMaster GetCurrentAssetStock(AssetMasterBO objAssetMaster)
        {
            ResponseAssetMaster objRes = null;
            try
            {
                Hashtable ht = new Hashtable();
                dal.CommandExecutor cmdExecutor = new dal.CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                DataSet ds = new DataSet();
                String[] tableNames = new string[] { "AssetTypeDetail" };
                dal.SpParameters sPara = new dal.SpParameters(dal.RdbmsType.SqlServer);

                sPara.Add("@AssetNameId", DbType.Int32, objAssetMaster.AssetNameId, ParameterDirection.Input);

                sPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure called here is AssetCurrentStock, whose name differs from this
                // method's. A search for the method name alone will not find it.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "AssetCurrentStock", ds, tableNames, sPara);

                string rCode = Convert.ToString(sPara.GetOutputParamValue("@Rcode"));
                string rMsg = Convert.ToString(sPara.GetOutputParamValue("@Rmessage"));


                List<AssetTypeDetail> objAssetTypeDetail = new List<AssetTypeDetail>();

                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Each row yields one item holding only CurrentAssetStock. If the
                            // procedure returns one row, callers read
                            // responseObject[0].AssetTypeDetail[0].CurrentAssetStock. A DBNull
                            // count throws and fails the call.
                            objAssetTypeDetail.Add(new AssetTypeDetail()
                            {
                                CurrentAssetStock = Convert.ToInt32(dr["CurrentAssetStock"])
                            });
                        }
                    }


                    List<AssetMasterBO> lstAssetTypeDetail = new List<AssetMasterBO>();
                    lstAssetTypeDetail.Add(new AssetMasterBO()
                    {
                        AssetTypeDetail = objAssetTypeDetail
                    });



                    objRes = new ResponseAssetMaster();
                    objRes.responseCode = rCode;
                    objRes.responseMessage = rMsg;
                    objRes.responseObject = lstAssetTypeDetail;

                }


                return objRes;
            }
            catch (Exception ex)
            {
                new System.Diagnostics.StackTrace();

                objRes = new ResponseAssetMaster();
                objRes.responseCode = "0";
                objRes.responseMessage = ex.Message;
                objRes.responseObject = null;

                return objRes;
            }
        }
        #endregion




        #region

        #region GetAssignAssetDetail
        /// <summary>
        /// Lists staff assignment records filtered by school, category, type, sub-type and staff.
        /// Each row carries the asset chain, staff details, quantity, status and assign/unassign
        /// audit fields.
        /// </summary>
        public ResponseAssetMaster GetAssignAssetDetail(AssetMasterBO objAssetMaster)
        {
            ResponseAssetMaster objRes = null;
            try
            {
                Hashtable ht = new Hashtable();
                dal.CommandExecutor cmdExecutor = new dal.CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                DataSet ds = new DataSet();
                String[] tableNames = new string[] { "AssetTypeDetail" };
                dal.SpParameters sPara = new dal.SpParameters(dal.RdbmsType.SqlServer);

                sPara.Add("@SchoolId", DbType.Int32, objAssetMaster.SchoolId, ParameterDirection.Input);
                sPara.Add("@CategoryId", DbType.Int32, objAssetMaster.CategoryId, ParameterDirection.Input);
                sPara.Add("@AssetTypeId", DbType.Int32, objAssetMaster.AssetTypeId, ParameterDirection.Input);
                sPara.Add("@AssetSubTypeId", DbType.Int32, objAssetMaster.AssetSubTypeId, ParameterDirection.Input);
                // StaffId is sent alongside the asset filters. How a zero staff id is treated is
                // up to the procedure.
                sPara.Add("@StaffId", DbType.Int32, objAssetMaster.StaffId, ParameterDirection.Input);

                sPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetAssignAssetDetail", ds, tableNames, sPara);

                string rCode = Convert.ToString(sPara.GetOutputParamValue("@Rcode"));
                string rMsg = Convert.ToString(sPara.GetOutputParamValue("@Rmessage"));


                List<AssetTypeDetail> objAssetTypeDetail = new List<AssetTypeDetail>();

                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // The integer columns (AssignAssetId, the asset ids and AssetQuantity)
                            // throw on DBNull. The unassign fields are read through
                            // Convert.ToString, so a row whose UnAssignOn or UnAssignBy is null
                            // maps to empty strings instead of failing.
                            objAssetTypeDetail.Add(new AssetTypeDetail()
                            {
                                AssignAssetId = Convert.ToInt32(dr["AssignAssetId"]),
                                AssetTypeId = Convert.ToInt32(dr["AssetTypeId"]),
                                AssetTypeName = Convert.ToString(dr["AssetTypeName"]),
                                CategoryId = Convert.ToInt32(dr["CategoryId"]),
                                CategoryName = Convert.ToString(dr["CategoryName"]),
                                AssetSubTypeId = Convert.ToInt32(dr["AssetSubTypeId"]),
                                AssetSubTypeName = Convert.ToString(dr["AssetSubTypeName"]),
                                AssetNameId = Convert.ToInt32(dr["AssetNameId"]),
                                AssetName = Convert.ToString(dr["AssetName"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                StaffType = Convert.ToString(dr["StaffType"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                AssetQuantity = Convert.ToInt32(dr["AssetQuantity"]),
                                Description = Convert.ToString(dr["Description"]),
                                AssetStatus = Convert.ToString(dr["AssetStatus"]),
                                AssignOn = Convert.ToString(dr["AssignOn"]),
                                AssignBy = Convert.ToString(dr["AssignBy"]),
                                UnAssignOn = Convert.ToString(dr["UnAssignOn"]),
                                UnAssignBy = Convert.ToString(dr["UnAssignBy"])
                            });
                        }
                    }


                    List<AssetMasterBO> lstAssetTypeDetail = new List<AssetMasterBO>();
                    lstAssetTypeDetail.Add(new AssetMasterBO()
                    {
                        AssetTypeDetail = objAssetTypeDetail
                    });



                    objRes = new ResponseAssetMaster();
                    objRes.responseCode = rCode;
                    objRes.responseMessage = rMsg;
                    objRes.responseObject = lstAssetTypeDetail;

                }


                return objRes;
            }
            catch (Exception ex)
            {
                new System.Diagnostics.StackTrace();

                objRes = new ResponseAssetMaster();
                objRes.responseCode = "0";
                objRes.responseMessage = ex.Message;
                objRes.responseObject = null;

                return objRes;
            }
        }
        #endregion

        #endregion




        #region

        #region GetAllAssetDetail
        /// <summary>
        /// Reads stock entries for a school by category, type and sub-type, like GetAssetDetail,
        /// but calls GetAllAssetDetail and sends no Action. The rows map to the same twenty-two
        /// fields and the same single-wrapper shape.
        /// </summary>
        public ResponseAssetMaster GetAllAssetDetail(AssetMasterBO objAssetMaster)
        {
            ResponseAssetMaster objRes = null;
            try
            {
                Hashtable ht = new Hashtable();
                dal.CommandExecutor cmdExecutor = new dal.CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                DataSet ds = new DataSet();
                String[] tableNames = new string[] { "AssetTypeDetail" };
                dal.SpParameters sPara = new dal.SpParameters(dal.RdbmsType.SqlServer);

                sPara.Add("@SchoolId", DbType.Int32, objAssetMaster.SchoolId, ParameterDirection.Input);
                sPara.Add("@CategoryId", DbType.Int32, objAssetMaster.CategoryId, ParameterDirection.Input);
                sPara.Add("@AssetTypeId", DbType.Int32, objAssetMaster.AssetTypeId, ParameterDirection.Input);
                sPara.Add("@AssetSubTypeId", DbType.Int32, objAssetMaster.AssetSubTypeId, ParameterDirection.Input);
                

                sPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Four filters and the two outputs are the only parameters, so the procedure
                // cannot vary its selection by Action the way GetAssetDetail's can.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetAllAssetDetail", ds, tableNames, sPara);

                string rCode = Convert.ToString(sPara.GetOutputParamValue("@Rcode"));
                string rMsg = Convert.ToString(sPara.GetOutputParamValue("@Rmessage"));


                List<AssetTypeDetail> objAssetTypeDetail = new List<AssetTypeDetail>();

                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // The mapping matches GetAssetDetail field for field. A column added
                            // to one procedure's output has to be added to the matching mapping by
                            // hand.
                            objAssetTypeDetail.Add(new AssetTypeDetail()
                            {
                                AssetId = Convert.ToInt32(dr["AssetId"]),
                                AssetTypeId = Convert.ToInt32(dr["AssetTypeId"]),
                                AssetTypeName = Convert.ToString(dr["AssetTypeName"]),
                                CategoryId = Convert.ToInt32(dr["CategoryId"]),
                                CategoryName = Convert.ToString(dr["CategoryName"]),
                                AssetSubTypeId = Convert.ToInt32(dr["AssetSubTypeId"]),
                                AssetSubTypeName = Convert.ToString(dr["AssetSubTypeName"]),
                                AssetNameId = Convert.ToInt32(dr["AssetNameId"]),
                                AssetName = Convert.ToString(dr["AssetName"]),
                                AssetQuantity = Convert.ToInt32(dr["AssetQuantity"]),
                                AssetAmountUnit = Convert.ToDouble(dr["AssetAmountUnit"]),
                                GST = Convert.ToDouble(dr["GST"]),
                                TotalAmount = Convert.ToDouble(dr["TotalAmount"]),
                                Description = Convert.ToString(dr["Description"]),
                                AssetBill = Convert.ToString(dr["AssetBill"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                Edit_AssetAddedDate = Convert.ToString(dr["Edit_AssetAddedDate"]),
                                View_AssetAddedDate = Convert.ToString(dr["View_AssetAddedDate"]),
                                CreatedBy = Convert.ToString(dr["CreatedBy"]),
                                UpDatedBy = Convert.ToString(dr["UpDatedBy"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"]),
                                LastUpdatedOn = Convert.ToString(dr["LastUpdatedOn"])
                            });
                        }
                    }


                    List<AssetMasterBO> lstAssetTypeDetail = new List<AssetMasterBO>();
                    lstAssetTypeDetail.Add(new AssetMasterBO()
                    {
                        AssetTypeDetail = objAssetTypeDetail
                    });



                    objRes = new ResponseAssetMaster();
                    objRes.responseCode = rCode;
                    objRes.responseMessage = rMsg;
                    objRes.responseObject = lstAssetTypeDetail;

                }


                return objRes;
            }
            catch (Exception ex)
            {
                new System.Diagnostics.StackTrace();

                objRes = new ResponseAssetMaster();
                objRes.responseCode = "0";
                objRes.responseMessage = ex.Message;
                objRes.responseObject = null;

                return objRes;
            }
        }
        #endregion

        #endregion




    }
}
