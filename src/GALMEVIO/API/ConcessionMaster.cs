/*
 * Runs fee concession stored procedures on SQL Server and turns their result sets into a
 * ResponseConcessionMasterBO for the caller. Each public method follows the same path: it reads
 * the connection string from application state and builds an SpParameters set, adding a structured
 * table parameter when rows are sent. It then runs one procedure through
 * CommandExecutor.ExecuteDataSet, reads the @Rcode and @Rmessage outputs, and maps the returned
 * tables into lists wrapped in a single ConcessionMasterBO. Callers reach the methods through one
 * lazily created shared instance, and some calls overwrite that instance's list properties.
 * Exceptions are caught and returned as responseCode "0" with the exception message.
 */
using System;
using System.Collections.Generic;
using System.Web;
using BusinessLayer.CommonClass;
using BusinessLayer.GALMEVIO.BO;
using dal;
using System.Data;
using System.Collections;
using System.Configuration;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace BusinessLayer.GALMEVIO.API
{
  public class ConcessionMaster
    {
        #region objectinitialisation
        /// <summary>
        /// Backing field for the shared instance; it stays null until _getInstance is first read.
        /// </summary>
        private static ConcessionMaster objectConcessionMaster;
        /// <summary>
        /// Creates the instance on first access and returns that same object on later reads, so the
        /// list properties below are shared by everyone who uses the instance.
        /// </summary>
        public static ConcessionMaster _getInstance
        {
            get
            {

                if (objectConcessionMaster == null)
                {
                    objectConcessionMaster = new ConcessionMaster();
                }
                return objectConcessionMaster;
            }
        }
        #region Variables
        /// <summary>
        /// Replaced by AddUpdateGetConcession and GetConcessionListForOtherConcession with the
        /// detail rows of their latest call; the same list object is also put into that call's
        /// response.
        /// </summary>
        public List<ConcessionDetailsList> objConcessionDetailsList { get; set; }
        /// <summary>
        /// Replaced by the same two methods with the master rows of their latest call, and shared
        /// with that call's response in the same way.
        /// </summary>
        public List<ConcessionMasterList> objConcessionMasterList { get; set; }

        #endregion
        #endregion
        public ResponseConcessionMasterBO AddUpdateGetConcession(ConcessionMasterBO objConcessionMasterBO)
        {
            var objResponseclass = new ResponseConcessionMasterBO();
            try
            {
                DataSet Ds = new DataSet();
                Hashtable ht = new Hashtable();
                // The connection string comes from the "Setting" Hashtable in HttpContext
                // application state; a missing HTTP context or missing entry raises an exception
                // that the catch below reports.
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                // Rows of this table become the @ConcessionDetails structured parameter. Its
                // columns are untyped, so they hold strings. A table-valued parameter is matched
                // by column position, so the procedure receives them in the order FeeId,
                // Percentage, FixAmount.
                DataTable dtConcessionDetails = new DataTable();
                dtConcessionDetails.Columns.Add("FeeId");
                dtConcessionDetails.Columns.Add("Percentage");
                dtConcessionDetails.Columns.Add("FixAmount");


                CommandExecutor cmdExecutor = new CommandExecutor(connectionString, true);

                // Names for the result sets; the mapping below reads Tables[0] as detail rows and
                // Tables[1] as master rows.
                String[] tablenames = { "ConcessionDetails", "ConcessionMaster" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@Action", DbType.String, objConcessionMasterBO.Action, ParameterDirection.Input);

                // The blank-detail action sends only BranchId and an empty structured table. This
                // is a standalone if, so the chain below is still tested afterwards, but none of
                // its strings can match the same action.
                if (objConcessionMasterBO.Action.ToLower() == "getblankconcesssiondetail")
                {
                    spParameters.Add("@Cid", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Cdid", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Percentage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@FixAmount", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ConcessionName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, objConcessionMasterBO.BranchId, ParameterDirection.Input);
                    spParameters.AddSQL("@ConcessionDetails", SqlDbType.Structured, dtConcessionDetails, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // Loads one concession by Cid, sent as Int32; otherwise the same inputs as the
                // blank case.
                if (objConcessionMasterBO.Action.ToLower() == "getconcessiondetail")
                {
                    spParameters.Add("@Cid", DbType.Int32, objConcessionMasterBO.Cid, ParameterDirection.Input);
                    spParameters.Add("@Cdid", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Percentage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@FixAmount", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ConcessionName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, objConcessionMasterBO.BranchId, ParameterDirection.Input);
                    spParameters.AddSQL("@ConcessionDetails", SqlDbType.Structured, dtConcessionDetails, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);

                }

              else if (objConcessionMasterBO.Action.ToLower() == "save")
                {
                    foreach (var item in objConcessionMasterBO.concessionDetailsList)
                    {
                        dtConcessionDetails.Rows.Add(item.FeeId,
                                                    item.Percentage,
                                                    item.FixAmount );
                    }

                    spParameters.Add("@Cid", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Cdid", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Percentage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@FixAmount", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ConcessionName", DbType.String, objConcessionMasterBO.ConcessionName, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, objConcessionMasterBO.BranchId, ParameterDirection.Input);
                    spParameters.AddSQL("@ConcessionDetails", SqlDbType.Structured, dtConcessionDetails, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int32, objConcessionMasterBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }

                else if (objConcessionMasterBO.Action.ToLower() == "updateconcessionname")
                {
                    spParameters.Add("@Cid", DbType.Int32, objConcessionMasterBO.Cid, ParameterDirection.Input);
                    spParameters.Add("@Cdid", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Percentage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@FixAmount", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ConcessionName", DbType.String, objConcessionMasterBO.ConcessionName, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, objConcessionMasterBO.BranchId, ParameterDirection.Input);
                    spParameters.AddSQL("@ConcessionDetails", SqlDbType.Structured, dtConcessionDetails, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int32, objConcessionMasterBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objConcessionMasterBO.Action.ToLower() == "updateconcessiondetail")
                {
                    spParameters.Add("@Cid", DbType.Int32, objConcessionMasterBO.Cid, ParameterDirection.Input);
                    spParameters.Add("@Cdid", DbType.Int32, objConcessionMasterBO.Cdid, ParameterDirection.Input);
                    spParameters.Add("@Percentage", DbType.Int32, objConcessionMasterBO.Percentage, ParameterDirection.Input);
                    spParameters.Add("@FixAmount", DbType.Int32, objConcessionMasterBO.FixAmount, ParameterDirection.Input);
                    spParameters.Add("@ConcessionName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, objConcessionMasterBO.BranchId, ParameterDirection.Input);
                    spParameters.AddSQL("@ConcessionDetails", SqlDbType.Structured, dtConcessionDetails, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int32, objConcessionMasterBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                // The procedure fills these two outputs with its status; they are read only after
                // ExecuteDataSet returns.
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);


                // Fills Ds in place with the procedure's result sets, using the names above.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.AddUpdateGetConcession", Ds, tablenames, spParameters);

                // Fresh lists on every call. Because they are also assigned to the properties,
                // results from earlier calls on the shared instance are replaced before any row is
                // mapped.
                var objConcessionMasterList = this.objConcessionMasterList = new List<ConcessionMasterList>();
                var objConcessionDetailsList = this.objConcessionDetailsList = new List<ConcessionDetailsList>();
                
                // Convert.ToString turns an output code of 1 into "1", and a null or DBNull output
                // into an empty string.
                string RocdeS = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string RMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));

                if (Ds != null)
                {
                    // Master rows are read from the second result set; if fewer than two sets come
                    // back, this indexing throws and the catch reports it. A DBNull in BranchId or
                    // Cid makes Convert.ToInt32 throw, while ConcessionName and CreatedOn become
                    // empty strings. CreatedOn is kept as text in whatever form Convert.ToString
                    // gives its value.
                    if (Ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dtRow in Ds.Tables[1].Rows)
                        {
                            objConcessionMasterList.Add(new ConcessionMasterList
                            {
                                BranchId = Convert.ToInt32(dtRow["BranchId"]),
                                Cid = Convert.ToInt32(dtRow["Cid"]),
                                ConcessionName = Convert.ToString(dtRow["ConcessionName"]),
                                CreatedOn = Convert.ToString(dtRow["CreatedOn"])
                            });
                        }
                    }
                    // Detail rows come from the first result set. Percentage and FixAmount are
                    // read with Convert.ToInt32, so if these columns hold decimals, 12.5 becomes
                    // 12 and 13.5 becomes 14, because it rounds to the nearest even value.
                    if (Ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dtRow in Ds.Tables[0].Rows)
                        {
                            objConcessionDetailsList.Add(new ConcessionDetailsList
                            {
                                Cdid = Convert.ToInt32(dtRow["Cdid"]),
                                Cid = Convert.ToInt32(dtRow["Cid"]),
                                FeeId = Convert.ToInt32(dtRow["FeeId"]),
                                FeeName = Convert.ToString(dtRow["FeeName"]),
                                Percentage = Convert.ToInt32(dtRow["Percentage"]),
                                FixAmount = Convert.ToInt32(dtRow["FixAmount"])
                            });
                        }

                    }

                    // Both lists go into one ConcessionMasterBO inside a one-element list; every
                    // method here returns responseObject in this shape.
                    var ObjectColumn = new List<ConcessionMasterBO>();
                    ObjectColumn.Add(new ConcessionMasterBO
                    {
                        concessionDetailsList = objConcessionDetailsList,
                        concessionMasterList = objConcessionMasterList
                    });

                    objResponseclass.responseCode = RocdeS;
                    // RecordCount adds the two tables, so 3 detail rows plus 1 master row give 4.
                    objResponseclass.RecordCount = Ds.Tables[0].Rows.Count+ Ds.Tables[1].Rows.Count;
                    objResponseclass.responseObject = ObjectColumn;
                    objResponseclass.responseMessage = RMessage;
                }
            }
            catch (Exception ex)
            {
                // On this path responseObject is left unset; callers get only code "0", a count of
                // 0 and the exception text.
                objResponseclass.responseCode = "0";
                objResponseclass.RecordCount = 0;
                objResponseclass.responseMessage = ex.Message;
            }
            return objResponseclass;
        }

        #region objectinitialisation
        /// <summary>
        /// Replaced by each FeeConcessionAllMonth call with the per-fee monthly rows it mapped;
        /// SaveFeeConcessionAllMonth does not touch it.
        /// </summary>
        public List<ConcessionMasterListWithMonth> objConcessionMasterListWithMonth { get; set; }

        #endregion
        /// <summary>
        /// Runs [Fee].[FeeConcessionAllMonth] for one student. Each row of the first result set is
        /// mapped to a fee with its Adm value, twelve month columns and cidOther. The second result
        /// set is returned as a JSON string rather than as objects.
        /// </summary>
        public ResponseConcessionMasterBO FeeConcessionAllMonth(ConcessionMasterBO objConcessionMasterBO)
        {
            var objResponseclass = new ResponseConcessionMasterBO();
            try
            {
                string str = string.Empty;
                DataSet Ds = new DataSet();
                Hashtable ht = new Hashtable();
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];

                CommandExecutor cmdExecutor = new CommandExecutor(connectionString, true);

                // Two result sets are expected; only the first is mapped field by field, while the
                // second is serialized below.
                String[] tablenames = { "ConcessionDetails", "Delatils" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@Studentid", DbType.Int32, objConcessionMasterBO.Studentid, ParameterDirection.Input);

                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[Fee].[FeeConcessionAllMonth]", Ds, tablenames, spParameters);

                var objConcessionMasterListWithMonth = this.objConcessionMasterListWithMonth = new List<ConcessionMasterListWithMonth>();


                string RocdeS = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string RMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));

                if (Ds != null)
                {
                    
                    // Every numeric column, including all twelve months, goes through
                    // Convert.ToInt32, so a DBNull in any of them throws and the whole call
                    // returns code "0".
                    if (Ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dtRow in Ds.Tables[0].Rows)
                        {
                            objConcessionMasterListWithMonth.Add(new ConcessionMasterListWithMonth
                            {
                                FeeId = Convert.ToInt32(dtRow["FeeId"]),
                                Percentage = Convert.ToInt32(dtRow["Percentage"]),
                                FeeName = Convert.ToString(dtRow["FeeName"]),
                                Adm = Convert.ToInt32(dtRow["Adm"]),

                                January = Convert.ToInt32(dtRow["January"]),
                                February = Convert.ToInt32(dtRow["February"]),
                                March = Convert.ToInt32(dtRow["March"]),
                                April = Convert.ToInt32(dtRow["April"]),
                                May = Convert.ToInt32(dtRow["May"]),
                                June = Convert.ToInt32(dtRow["June"]),
                                July = Convert.ToInt32(dtRow["July"]),
                                August = Convert.ToInt32(dtRow["August"]),
                                September = Convert.ToInt32(dtRow["September"]),
                                October = Convert.ToInt32(dtRow["October"]),
                                November = Convert.ToInt32(dtRow["November"]),
                                December = Convert.ToInt32(dtRow["December"]),

                                cidOther= Convert.ToInt32(dtRow["cidOther"]),

                            });


                              
                        }

                        // This check sits inside the first table's row check, so when the first
                        // table is empty dtasstring stays empty even if the second table has rows.
                        // Json.NET writes a DataTable as a JSON array holding one object per row,
                        // keyed by column name.
                        if (Ds.Tables[1].Rows.Count > 0)
                        {
                            str = JsonConvert.SerializeObject(Ds.Tables[1]); 
                        }


                    }

                    var ObjectColumn = new List<ConcessionMasterBO>();
                    ObjectColumn.Add(new ConcessionMasterBO
                    {
                        ConcessionMasterListWithMonth = objConcessionMasterListWithMonth,
                        dtasstring = str 
                    });

                    objResponseclass.responseCode = RocdeS;
                    // Only the first table's rows are counted; the serialized second table adds
                    // nothing to RecordCount.
                    objResponseclass.RecordCount = Ds.Tables[0].Rows.Count;
                    objResponseclass.responseObject = ObjectColumn;
                    objResponseclass.responseMessage = RMessage;
                }
            }
            catch (Exception ex)
            {
                objResponseclass.responseCode = "0";
                objResponseclass.RecordCount = 0;
                objResponseclass.responseMessage = ex.Message;
            }
            return objResponseclass;
        }

        /// <summary>
        /// Saves a student's monthly concessions through [Fee].[SaveFeeConcessionAllMonth] and maps
        /// the rows the procedure returns the same way FeeConcessionAllMonth does, except for
        /// cidOther.
        /// </summary>
        public ResponseConcessionMasterBO SaveFeeConcessionAllMonth(ConcessionMasterBO objConcessionMasterBO)
        {
            var objResponseclass = new ResponseConcessionMasterBO();
            try
            {
                DataSet Ds = new DataSet();
                Hashtable ht = new Hashtable();
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor cmdExecutor = new CommandExecutor(connectionString, true);

                String[] tablenames = { "ConcessionDetails" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);

                // Column order FeeId, Percentage, Month, FixAmount is the order the structured
                // parameter receives, since table-valued parameters match by position.
                DataTable dtConcessionDetails = new DataTable();
                dtConcessionDetails.Columns.Add("FeeId");
                dtConcessionDetails.Columns.Add("Percentage");
                dtConcessionDetails.Columns.Add("Month");
                dtConcessionDetails.Columns.Add("FixAmount");

                // One row per entry, so a fee with concessions in two months needs two entries.
                // The Percentage column is filled from Percentage2. A null concessionDetailsList
                // throws here before the procedure runs, which yields code "0".
                foreach (var item in objConcessionMasterBO.concessionDetailsList)
                {
                    dtConcessionDetails.Rows.Add(item.FeeId,
                                                item.Percentage2,
                                                item.Month, 
                                                item.FixAmount
                                                );
                }

                spParameters.AddSQL("@ConcessionDetails", SqlDbType.Structured, dtConcessionDetails, ParameterDirection.Input);
                spParameters.Add("@Studentid", DbType.Int32, objConcessionMasterBO.Studentid, ParameterDirection.Input);

                spParameters.Add("@AdmissionNumber", DbType.String, objConcessionMasterBO.AdmissionNumber, ParameterDirection.Input);
                spParameters.Add("@cidOther", DbType.Int32, objConcessionMasterBO.cidOther, ParameterDirection.Input);

                 


                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[Fee].[SaveFeeConcessionAllMonth]", Ds, tablenames, spParameters);

                // Kept local rather than stored on the instance, so
                // objConcessionMasterListWithMonth still holds whatever the last
                // FeeConcessionAllMonth call produced.
                List<ConcessionMasterListWithMonth> objConcessionMasterListWithMonth = new List<ConcessionMasterListWithMonth>();


                string RocdeS = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string RMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));

                if (Ds != null)
                {
                    if (Ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dtRow in Ds.Tables[0].Rows)
                        {
                            // Same mapping as in FeeConcessionAllMonth but cidOther is not read,
                            // so it keeps its default value in these objects.
                            objConcessionMasterListWithMonth.Add(new ConcessionMasterListWithMonth
                            {
                                FeeId = Convert.ToInt32(dtRow["FeeId"]),
                                Percentage = Convert.ToInt32(dtRow["Percentage"]),
                                FeeName = Convert.ToString(dtRow["FeeName"]),
                                Adm = Convert.ToInt32(dtRow["Adm"]),

                                January = Convert.ToInt32(dtRow["January"]),
                                February = Convert.ToInt32(dtRow["February"]),
                                March = Convert.ToInt32(dtRow["March"]),
                                April = Convert.ToInt32(dtRow["April"]),
                                May = Convert.ToInt32(dtRow["May"]),
                                June = Convert.ToInt32(dtRow["June"]),
                                July = Convert.ToInt32(dtRow["July"]),
                                August = Convert.ToInt32(dtRow["August"]),
                                September = Convert.ToInt32(dtRow["September"]),
                                October = Convert.ToInt32(dtRow["October"]),
                                November = Convert.ToInt32(dtRow["November"]),
                                December = Convert.ToInt32(dtRow["December"]),



                            });
                        }
                    }

                    var ObjectColumn = new List<ConcessionMasterBO>();
                    ObjectColumn.Add(new ConcessionMasterBO
                    {
                        ConcessionMasterListWithMonth = objConcessionMasterListWithMonth
                    });

                    objResponseclass.responseCode = RocdeS;
                    // Counts rows of the single returned table.
                    objResponseclass.RecordCount = Ds.Tables[0].Rows.Count;
                    objResponseclass.responseObject = ObjectColumn;
                    objResponseclass.responseMessage = RMessage;
                }
            }
            catch (Exception ex)
            {
                objResponseclass.responseCode = "0";
                objResponseclass.RecordCount = 0;
                objResponseclass.responseMessage = ex.Message;
            }
            return objResponseclass;
        }


        /// <summary>
        /// Reads concession master and detail rows for a student through
        /// Fee.GetConcessionListForOtherConcession. The results are mapped exactly as in
        /// AddUpdateGetConcession and also replace the same two list properties on the shared
        /// instance.
        /// </summary>
        public ResponseConcessionMasterBO GetConcessionListForOtherConcession(ConcessionMasterBO objConcessionMasterBO)
        {
            var objResponseclass = new ResponseConcessionMasterBO();
            try
            {
                DataSet Ds = new DataSet();
                Hashtable ht = new Hashtable();
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];

                CommandExecutor cmdExecutor = new CommandExecutor(connectionString, true);

                String[] tablenames = { "ConcessionDetails", "ConcessionMaster" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                // The procedure parameter is named @StudentId while the value comes from the BO's
                // Studentid property.
                spParameters.Add("@StudentId", DbType.Int32, objConcessionMasterBO.Studentid, ParameterDirection.Input);
                   

                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);


                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.GetConcessionListForOtherConcession", Ds, tablenames, spParameters);

                var objConcessionMasterList = this.objConcessionMasterList = new List<ConcessionMasterList>();
                var objConcessionDetailsList = this.objConcessionDetailsList = new List<ConcessionDetailsList>();

                string RocdeS = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string RMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));

                if (Ds != null)
                {
                    // Second result set holds master rows; a DBNull in BranchId or Cid throws, and
                    // the text fields become empty strings.
                    if (Ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dtRow in Ds.Tables[1].Rows)
                        {
                            objConcessionMasterList.Add(new ConcessionMasterList
                            {
                                BranchId = Convert.ToInt32(dtRow["BranchId"]),
                                Cid = Convert.ToInt32(dtRow["Cid"]),
                                ConcessionName = Convert.ToString(dtRow["ConcessionName"]),
                                CreatedOn = Convert.ToString(dtRow["CreatedOn"])
                            });
                        }
                    }
                    // First result set holds detail rows, with the same Int32 conversion and
                    // rounding as in AddUpdateGetConcession.
                    if (Ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dtRow in Ds.Tables[0].Rows)
                        {
                            objConcessionDetailsList.Add(new ConcessionDetailsList
                            {
                                Cdid = Convert.ToInt32(dtRow["Cdid"]),
                                Cid = Convert.ToInt32(dtRow["Cid"]),
                                FeeId = Convert.ToInt32(dtRow["FeeId"]),
                                FeeName = Convert.ToString(dtRow["FeeName"]),
                                Percentage = Convert.ToInt32(dtRow["Percentage"]),
                                FixAmount = Convert.ToInt32(dtRow["FixAmount"])
                            });
                        }
                    }
                    var ObjectColumn = new List<ConcessionMasterBO>();
                    ObjectColumn.Add(new ConcessionMasterBO
                    {
                        concessionDetailsList = objConcessionDetailsList,
                        concessionMasterList = objConcessionMasterList
                    });

                    objResponseclass.responseCode = RocdeS;
                    // Sum of both tables, for example 2 detail rows and 1 master row give 3.
                    objResponseclass.RecordCount = Ds.Tables[0].Rows.Count + Ds.Tables[1].Rows.Count;
                    objResponseclass.responseObject = ObjectColumn;
                    objResponseclass.responseMessage = RMessage;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from a missing result set or a failed conversion,
                // ends here with code "0" and no responseObject.
                objResponseclass.responseCode = "0";
                objResponseclass.RecordCount = 0;
                objResponseclass.responseMessage = ex.Message;
            }
            return objResponseclass;
        }
    }
}
