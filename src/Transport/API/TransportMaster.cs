/*
 * Wraps three SQL Server stored procedures for transport records, terminals and per-student
 * transport fee settings, and turns their results into response objects for callers. Each public
 * method follows the same path. It reads the connection string from the application-wide "Setting"
 * hashtable of the current HTTP context, builds an SpParameters set, runs the procedure into a
 * DataSet, and reads the @Rcode and @Rmessage output parameters. It then maps the rows of the
 * first table into TransportListForAdmin items and packs them into a single TransportMasterBO
 * inside a ResponseTransportMasterBO. Any exception is caught and returned as response code "0"
 * with the exception text, so the methods share no state and need no call order.
 */
using BusinessLayer.Transport.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Web;
using static BusinessLayer.CommonClass.CommonMethods;

namespace BusinessLayer.Transport.API
{
    /// <summary>
    /// Stateless apart from the shared instance: every method builds its own executor, parameters
    /// and DataSet per call, so results from one call never leak into the next.
    /// </summary>
    public class TransportMaster
    {
        /// <summary>
        /// Backing field for the shared instance; it stays null until _getInstance is first read.
        /// </summary>
        private static TransportMaster objectTransportMaster = null;

        /// <summary>
        /// Lazily creates the shared instance on first read and then returns that same object on
        /// every later read.
        /// </summary>
        public static TransportMaster _getInstance
        {
            get
            {
                // The null check is what makes creation happen only on the first read; later reads
                // skip straight to the return.
                if (objectTransportMaster == null)
                {
                    objectTransportMaster = new TransportMaster();
                }

                return objectTransportMaster;
            }
        }

        public List<TransportListForAdmin> objTransportMasterList { get; set; }
        /// <summary>
        /// Case-insensitive Action selects one of three parameter shapes: "get" sends only company
        /// and branch, "changestatus" adds TransportId and IsActive, and any other value sends the
        /// full record. The rows the procedure returns come back in responseObject. A null Action
        /// makes ToLower throw inside the try, so the caller gets code "0" with the exception
        /// message.
        /// </summary>
        public ResponseTransportMasterBO SaveUpdateGetTransport(TransportMasterBO objTransportMasterBO)
        {
            ResponseTransportMasterBO responseBo = new ResponseTransportMasterBO();
            try
            {
                DataSet dataSet = new DataSet();
                Hashtable hashTable = new Hashtable();

                CommandExecutor objCommandExecutor = null;

                // The connection string comes from HttpContext.Current, so this only works during
                // a web request; a missing context or setting throws here and ends up in the
                // catch.
                objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                // Name given to the first result table when the procedure's output is loaded into
                // dataSet.
                string[] Table_Name = new string[] { "Transport Master" };

                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);

                // Only the comparison is lowercased; the Action text itself is sent to the
                // procedure exactly as the caller supplied it.
                if (objTransportMasterBO.Action.ToLower() == "get")
                {
                    // In the read branch every record field is sent as DBNull, and only
                    // CompanyMasterId and BranchId carry values, so the same parameter names are
                    // present as in the other branches.
                    objSpParameter.Add("@TransportId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@Action", DbType.String, objTransportMasterBO.Action, ParameterDirection.Input);
                    objSpParameter.Add("@TransportName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@TransportNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@TransportType", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@TransportCompany", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@Fueltype", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@FueltypeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@ChesyNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@EngineNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@TierNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@PurchagingDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@Remarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@CompanyMasterId", DbType.Int32, objTransportMasterBO.CompanyMasterId, ParameterDirection.Input);
                    objSpParameter.Add("@BranchId", DbType.Int32, objTransportMasterBO.BranchId, ParameterDirection.Input);
                    objSpParameter.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@ipAddress", DbType.String, DBNull.Value, ParameterDirection.Input);

                    objSpParameter.Add("@ManufacturingDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@FirstregistrationDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@ClassOfvehicleId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@ClassOfvehicle", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@Model", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@MeterReading", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@LastOwnerName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@LastOwnerAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@OwnerAadharNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@VehicalNeworOld", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@TransportTypeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@SeatingCapacity", DbType.String, DBNull.Value, ParameterDirection.Input);

                }
                else if (objTransportMasterBO.Action.ToLower() == "changestatus")
                {
                    // Status change: only TransportId, company, branch and IsActive carry values;
                    // every descriptive field stays DBNull.
                    objSpParameter.Add("@TransportId", DbType.Int32, objTransportMasterBO.TransportId, ParameterDirection.Input);
                    objSpParameter.Add("@Action", DbType.String, objTransportMasterBO.Action, ParameterDirection.Input);
                    objSpParameter.Add("@TransportName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@TransportNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@TransportType", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@TransportCompany", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@Fueltype", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@FueltypeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@ChesyNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@EngineNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@TierNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@PurchagingDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@Remarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@CompanyMasterId", DbType.Int32, objTransportMasterBO.CompanyMasterId, ParameterDirection.Input);
                    objSpParameter.Add("@BranchId", DbType.Int32, objTransportMasterBO.BranchId, ParameterDirection.Input);
                    objSpParameter.Add("@IsActive", DbType.Int32, objTransportMasterBO.IsActive, ParameterDirection.Input);
                    objSpParameter.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@ipAddress", DbType.String, DBNull.Value, ParameterDirection.Input);

                    objSpParameter.Add("@ManufacturingDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@FirstregistrationDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@ClassOfvehicleId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@ClassOfvehicle", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@Model", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@MeterReading", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@LastOwnerName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@LastOwnerAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@OwnerAadharNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@VehicalNeworOld", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@TransportTypeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@SeatingCapacity", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    // Any Action other than "get" or "changestatus" lands here. Only "update"
                    // passes the caller's TransportId; every other value in this branch sends a
                    // null id.
                    if (objTransportMasterBO.Action.ToLower() == "update")
                    {
                        objSpParameter.Add("@TransportId", DbType.Int32, objTransportMasterBO.TransportId, ParameterDirection.Input);
                    }
                    else
                    {
                        // Non-update actions in this branch, for example a new record, send
                        // TransportId as DBNull.
                        objSpParameter.Add("@TransportId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    objSpParameter.Add("@Action", DbType.String, objTransportMasterBO.Action, ParameterDirection.Input);
                    objSpParameter.Add("@TransportName", DbType.String, objTransportMasterBO.TransportName, ParameterDirection.Input);
                    objSpParameter.Add("@TransportNo", DbType.String, objTransportMasterBO.TransportNo, ParameterDirection.Input);
                    objSpParameter.Add("@TransportType", DbType.String, objTransportMasterBO.TransportType, ParameterDirection.Input);
                    objSpParameter.Add("@TransportCompany", DbType.String, objTransportMasterBO.TransportCompany, ParameterDirection.Input);
                    objSpParameter.Add("@Fueltype", DbType.String, objTransportMasterBO.Fueltype, ParameterDirection.Input);
                    objSpParameter.Add("@FueltypeId", DbType.Int32, objTransportMasterBO.FueltypeId, ParameterDirection.Input);
                    objSpParameter.Add("@ChesyNo", DbType.String, objTransportMasterBO.ChesyNo, ParameterDirection.Input);
                    objSpParameter.Add("@EngineNo", DbType.String, objTransportMasterBO.EngineNo, ParameterDirection.Input);
                    objSpParameter.Add("@TierNo", DbType.String, objTransportMasterBO.TierNo, ParameterDirection.Input);
                    objSpParameter.Add("@Remarks", DbType.String, objTransportMasterBO.Remarks, ParameterDirection.Input);
                    objSpParameter.Add("@CompanyMasterId", DbType.Int32, objTransportMasterBO.CompanyMasterId, ParameterDirection.Input);
                    objSpParameter.Add("@BranchId", DbType.Int32, objTransportMasterBO.BranchId, ParameterDirection.Input);
                    objSpParameter.Add("@IsActive", DbType.Int32, objTransportMasterBO.IsActive, ParameterDirection.Input);
                    objSpParameter.Add("@CreatedBy", DbType.Int32, objTransportMasterBO.CreatedBy, ParameterDirection.Input);
                    // The IP address is taken from CommonMethods.GetIPAddress at call time, not
                    // from the business object.
                    objSpParameter.Add("@ipAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);


                    objSpParameter.Add("@ClassOfvehicleId", DbType.Int32, objTransportMasterBO.ClassOfvehicleId, ParameterDirection.Input);
                    objSpParameter.Add("@ClassOfvehicle", DbType.String, objTransportMasterBO.ClassOfvehicle, ParameterDirection.Input);
                    objSpParameter.Add("@Model", DbType.String, objTransportMasterBO.Model, ParameterDirection.Input);
                    objSpParameter.Add("@MeterReading", DbType.String, objTransportMasterBO.MeterReading, ParameterDirection.Input);
                    objSpParameter.Add("@LastOwnerName", DbType.String, objTransportMasterBO.LastOwnerName, ParameterDirection.Input);
                    objSpParameter.Add("@LastOwnerAddress", DbType.String, objTransportMasterBO.LastOwnerAddress, ParameterDirection.Input);
                    objSpParameter.Add("@OwnerAadharNo", DbType.String, objTransportMasterBO.OwnerAadharNo, ParameterDirection.Input);
                    objSpParameter.Add("@VehicalNeworOld", DbType.String, objTransportMasterBO.VehicalNeworOld, ParameterDirection.Input);
                    objSpParameter.Add("@TransportTypeId", DbType.Int32, objTransportMasterBO.TransportTypeId, ParameterDirection.Input);
                    objSpParameter.Add("@SeatingCapacity", DbType.String, objTransportMasterBO.SeatingCapacity, ParameterDirection.Input);

                    // Each date arrives as text in dd-MM-yyyy and is re-sent as yyyy-MM-dd, e.g.
                    // "05-03-2021" becomes "2021-03-05". A null or empty date leaves the parameter
                    // out entirely here, unlike the other branches which pass DBNull. A date in
                    // any other layout, such as "2021-03-05", makes ParseExact throw
                    // FormatException before the procedure runs, and the caller gets code "0".
                    if (!string.IsNullOrEmpty(objTransportMasterBO.PurchagingDate))
                    {
                        DateTime parsedDate = DateTime.ParseExact(objTransportMasterBO.PurchagingDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        objSpParameter.Add("@PurchagingDate", DbType.String, parsedDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }

                    // Same dd-MM-yyyy to yyyy-MM-dd conversion and omit-when-empty rule as the
                    // purchase date.
                    if (!string.IsNullOrEmpty(objTransportMasterBO.ManufacturingDate))
                    {
                        DateTime parsedDate = DateTime.ParseExact(objTransportMasterBO.ManufacturingDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        objSpParameter.Add("@ManufacturingDate", DbType.String, parsedDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    // Same conversion rule for the first registration date; InvariantCulture keeps
                    // parsing independent of the server's regional settings.
                    if (!string.IsNullOrEmpty(objTransportMasterBO.FirstregistrationDate))
                    {
                        DateTime parsedDate = DateTime.ParseExact(objTransportMasterBO.FirstregistrationDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        objSpParameter.Add("@FirstregistrationDate", DbType.String, parsedDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    } 
                }
                // Output parameters shared by all actions; their values are read back only after
                // ExecuteDataSet returns.
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                // Runs the procedure and loads its first result set into dataSet under the
                // "Transport Master" name.
                int result = objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Transport.AddUpdateGetTransportMaster",
                           dataSet, Table_Name, objSpParameter);
                List<TransportListForAdmin> objTransportMasterList = new List<TransportListForAdmin>();
                // Convert.ToString turns a null output value into an empty string, so both strings
                // are never null.
                string Response_Code = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                string Response_Message = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));
                if (dataSet != null)
                {
                    // An empty first table takes the "No Record exist" path further down,
                    // whichever action was sent.
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        // Every row must contain all the columns named below, or the indexer
                        // throws. Convert.ToString turns DBNull into "", but Convert.ToInt32
                        // throws on DBNull. A null in BranchId, CompanyMasterId, TransportId,
                        // FueltypeId, ClassOfvehicleId or TransportTypeId therefore fails the
                        // whole call. The three dates are turned back into dd-MM-yyyy, e.g.
                        // 2021-03-05 becomes "05-03-2021", and become "" when null, matching the
                        // input format of the save path.
                        foreach (DataRow dataRow in dataSet.Tables[0].Rows)
                        {
                            objTransportMasterList.Add(new TransportListForAdmin
                            {
                                BranchId = Convert.ToInt32(dataRow["BranchId"]),
                                BranchName = Convert.ToString(dataRow["BranchName"]),
                                CompanyMasterId = Convert.ToInt32(dataRow["CompanyMasterId"]),
                                CompanyName = Convert.ToString(dataRow["CompanyName"]),
                                TransportId = Convert.ToInt32(dataRow["TransportId"]),
                                TransportName = Convert.ToString(dataRow["TransportName"]),
                                TransportNo = Convert.ToString(dataRow["TransportNo"]),
                                TransportType = Convert.ToString(dataRow["TransportType"]),
                                TransportCompany = Convert.ToString(dataRow["TransportCompany"]),
                                Fueltype = Convert.ToString(dataRow["Fueltype"]),
                                FueltypeId = Convert.ToInt32(dataRow["FueltypeId"]),
                                ChesyNo = Convert.ToString(dataRow["ChesyNo"]),
                                EngineNo = Convert.ToString(dataRow["EngineNo"]),
                                TierNo = Convert.ToString(dataRow["TierNo"]),
                                Remarks = Convert.ToString(dataRow["Remarks"]),
                                IsActive = Convert.ToString(dataRow["IsActive"]),
                                UploadDate = Convert.ToString(dataRow["UploadDate"]),
                            

                                ClassOfvehicleId = Convert.ToInt32(dataRow["ClassOfvehicleId"]),
                                ClassOfvehicle = Convert.ToString(dataRow["ClassOfvehicle"]),
                                Model = Convert.ToString(dataRow["Model"]),
                                MeterReading = Convert.ToString(dataRow["MeterReading"]),
                                LastOwnerName = Convert.ToString(dataRow["LastOwnerName"]),
                                LastOwnerAddress = Convert.ToString(dataRow["LastOwnerAddress"]),
                                OwnerAadharNo = Convert.ToString(dataRow["OwnerAadharNo"]),
                                VehicalNeworOld = Convert.ToString(dataRow["VehicalNeworOld"]),
                                TransportTypeId = Convert.ToInt32(dataRow["TransportTypeId"]),
                                SeatingCapacity = Convert.ToString(dataRow["SeatingCapacity"]),


                                PurchagingDate = dataRow["PurchagingDate"] == DBNull.Value ? "" : Convert.ToDateTime(dataRow["PurchagingDate"]).ToString("dd-MM-yyyy"),
                                ManufacturingDate = dataRow["ManufacturingDate"] == DBNull.Value ? "" : Convert.ToDateTime(dataRow["ManufacturingDate"]).ToString("dd-MM-yyyy"),
                                FirstregistrationDate = dataRow["FirstregistrationDate"] == DBNull.Value ? "" : Convert.ToDateTime(dataRow["FirstregistrationDate"]).ToString("dd-MM-yyyy")
                            });
                        }
                        // All mapped rows go into one TransportMasterBO, so responseObject always
                        // holds exactly one element whose Transportmasterlist carries the rows.
                        List<TransportMasterBO> objTransportMasterListBO = new List<TransportMasterBO>();
                        objTransportMasterListBO.Add(new TransportMasterBO
                        {
                            Transportmasterlist = objTransportMasterList
                        });
                        // With rows present, the code and message come from the procedure's output
                        // parameters, and RecordCount is the row count of the first table.
                        responseBo.responseCode = Response_Code;
                        responseBo.RecordCount = dataSet.Tables[0].Rows.Count;
                        responseBo.responseObject = objTransportMasterListBO;
                        responseBo.responseMessage = Response_Message;
                    }
                    else
                    {
                        // With no rows, a fixed message and code "0" are returned and the
                        // procedure's own @Rcode and @Rmessage are not used; responseObject stays
                        // at its default.
                        responseBo.responseMessage = "No Record exist";
                        responseBo.RecordCount = 0;
                        responseBo.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure (bad date text, missing setting, SQL error, null column in an int
                // field) is reported through the same code "0" used for an empty result; callers
                // tell them apart only by responseMessage.
                responseBo.responseCode = "0";
                responseBo.RecordCount = 0;
                responseBo.responseMessage = ex.Message;
            }
            // Because all work sits inside the try, callers always receive a response object
            // instead of an exception.
            return responseBo;
        }
        /// <summary>
        /// Looks up terminals for one route-round relation and returns them as
        /// TransportListForAdmin items holding only TerminalId, TerminalName and RouteMasterId.
        /// Response building and error handling match SaveUpdateGetTransport.
        /// </summary>
        public ResponseTransportMasterBO GetTerminalNameTransportWise(TransportMasterBO objTransportMasterBO)
        {
            ResponseTransportMasterBO responseBo = new ResponseTransportMasterBO();
            try
            {
                DataSet dataSet = new DataSet();
                Hashtable hashTable = new Hashtable();

                CommandExecutor objCommandExecutor = null;

                // Same HTTP-context-based connection string lookup as the other methods; it fails
                // into the catch outside a web request.
                objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                string[] Table_Name = new string[] { "Transport Master" };

                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);

                // The business object's RouteRoundRelationId is sent under the procedure's
                // parameter name @TransportShiftRouteRoundRelationId; it is the only input.
                objSpParameter.Add("@TransportShiftRouteRoundRelationId", DbType.Int32, objTransportMasterBO.RouteRoundRelationId, ParameterDirection.Input);

                // Output code and message, read back after execution exactly as in the save
                // method.
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                // Runs the terminal lookup procedure; its first result set is the only one used.
                int result = objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Transport.GetTerminalNameTransportWise",
                           dataSet, Table_Name, objSpParameter);
                List<TransportListForAdmin> objTransportMasterList = new List<TransportListForAdmin>();
                string Response_Code = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                string Response_Message = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));
                if (dataSet != null)
                {
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in dataSet.Tables[0].Rows)
                        {
                            // Each row needs TerminalId, TerminalName and RouteMasterId columns; a
                            // DBNull in either id column makes Convert.ToInt32 throw, and the
                            // whole call returns code "0".
                            objTransportMasterList.Add(new TransportListForAdmin
                            {
                                TerminalId = Convert.ToInt32(dataRow["TerminalId"]),
                                TerminalName = Convert.ToString(dataRow["TerminalName"]),
                                RouteMasterId =Convert.ToInt32(dataRow["RouteMasterId"]),

                            });
                        }
                        // Rows are wrapped in a single TransportMasterBO, giving the same response
                        // shape as the other methods.
                        List<TransportMasterBO> objTransportMasterListBO = new List<TransportMasterBO>();
                        objTransportMasterListBO.Add(new TransportMasterBO
                        {
                            Transportmasterlist = objTransportMasterList
                        });
                        // Procedure's own code and message are passed through only when at least
                        // one row came back.
                        responseBo.responseCode = Response_Code;
                        responseBo.RecordCount = dataSet.Tables[0].Rows.Count;
                        responseBo.responseObject = objTransportMasterListBO;
                        responseBo.responseMessage = Response_Message;
                    }
                    else
                    {
                        // No rows: fixed message, code "0" and RecordCount 0, regardless of the
                        // procedure's outputs.
                        responseBo.responseMessage = "No Record exist";
                        responseBo.RecordCount = 0;
                        responseBo.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions become code "0" with the exception message, the same as an empty
                // result.
                responseBo.responseCode = "0";
                responseBo.RecordCount = 0;
                responseBo.responseMessage = ex.Message;
            }
            return responseBo;
        }

        /// <summary>
        /// Sends a batch of student and month pairs, together with the terminal, round, route, fee
        /// type and status, to a fee-setting procedure in one call. It returns whatever terminal
        /// rows that procedure yields. Response handling matches the other two methods.
        /// </summary>
        public ResponseTransportMasterBO AssignTerminaltoStudent(TransportMasterBO objTransportMasterBO)
        {
            ResponseTransportMasterBO responseBo = new ResponseTransportMasterBO();
            try
            {
                DataSet dataSet = new DataSet();
                Hashtable hashTable = new Hashtable();

                CommandExecutor objCommandExecutor = null;

                objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                string[] Table_Name = new string[] { "Transport Master" };

                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                
                // Table-valued parameter: columns added by name only default to string type, and
                // SQL Server matches structured parameter columns by position, so studentId must
                // stay first and MonthId second.
                DataTable tvp = new DataTable();
                tvp.Columns.Add("studentId");
                tvp.Columns.Add("MonthId");
                // StudentIdListnew is enumerated through a non-generic cast; a null list throws
                // NullReferenceException, and an element of another type throws
                // InvalidCastException. Both end in the catch before the procedure runs. An empty
                // list sends an empty table.
                foreach (StudentIdListnew dataRow in (IEnumerable)objTransportMasterBO.StudentIdListnew)
                {
                    // One TVP row per list element, e.g. elements (101, 4) and (102, 4) yield two
                    // rows for month 4.
                    tvp.Rows.Add(dataRow.StudentId, dataRow.MonthId);
                }
                // AddSQL with SqlDbType.Structured is used because DbType has no table type, so
                // the plain Add overload cannot carry the DataTable.
                objSpParameter.AddSQL("@tvp", SqlDbType.Structured, tvp, ParameterDirection.Input);
                objSpParameter.Add("@TerminalId", DbType.Int32, objTransportMasterBO.TerminalId, ParameterDirection.Input);
                objSpParameter.Add("@TRSRoundId", DbType.Int32, objTransportMasterBO.TRSRoundId, ParameterDirection.Input);
                objSpParameter.Add("@BranchId", DbType.Int32, objTransportMasterBO.BranchId, ParameterDirection.Input);
              
                // Fee type, status and route are passed straight from the business object with no
                // checks or defaults applied here.
                objSpParameter.Add("@TransportFeeType", DbType.Int32, objTransportMasterBO.TransportFeeType, ParameterDirection.Input);
                objSpParameter.Add("@IsActive", DbType.Int32, objTransportMasterBO.IsActive, ParameterDirection.Input);
                objSpParameter.Add("@RouteMasterId", DbType.Int32, objTransportMasterBO.RouteMasterId, ParameterDirection.Input);
                // As in the save path, the IP address comes from CommonMethods.GetIPAddress at
                // call time.
                objSpParameter.Add("@ipAddress", DbType.String,BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpParameter.Add("@CreatedBy", DbType.Int32, objTransportMasterBO.CreatedBy, ParameterDirection.Input);

                // Output code and message for the fee-setting call, read after it returns.
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                // Executes the fee-setting procedure in the Fee schema; its first result set is
                // mapped below.
                int result = objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.StudentTransportFeeSettingProc",
                           dataSet, Table_Name, objSpParameter);
                List<TransportListForAdmin> objTransportMasterList = new List<TransportListForAdmin>();
                string Response_Code = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                string Response_Message = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));
                if (dataSet != null)
                {
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in dataSet.Tables[0].Rows)
                        {
                            // Only TerminalId and TerminalName are read; a DBNull TerminalId
                            // throws and turns the call into a code "0" response.
                            objTransportMasterList.Add(new TransportListForAdmin
                            {
                                TerminalId = Convert.ToInt32(dataRow["TerminalId"]),
                                TerminalName = Convert.ToString(dataRow["TerminalName"])
                            });
                        }
                        // Same single-wrapper packing as the other methods, so callers read
                        // Transportmasterlist from responseObject[0].
                        List<TransportMasterBO> objTransportMasterListBO = new List<TransportMasterBO>();
                        objTransportMasterListBO.Add(new TransportMasterBO
                        {
                            Transportmasterlist = objTransportMasterList
                        });
                        // Procedure's output code and message are returned only when at least one
                        // row came back.
                        responseBo.responseCode = Response_Code;
                        responseBo.RecordCount = dataSet.Tables[0].Rows.Count;
                        responseBo.responseObject = objTransportMasterListBO;
                        responseBo.responseMessage = Response_Message;
                    }
                    else
                    {
                        // An empty result set reports "No Record exist" with code "0", even if the
                        // procedure's own output code said otherwise.
                        responseBo.responseMessage = "No Record exist";
                        responseBo.RecordCount = 0;
                        responseBo.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures, including a null or mistyped student list, come back as code "0" with
                // the exception message.
                responseBo.responseCode = "0";
                responseBo.RecordCount = 0;
                responseBo.responseMessage = ex.Message;
            }
            // Callers always get a response object; no exception escapes this method.
            return responseBo;
        }
    }
}
