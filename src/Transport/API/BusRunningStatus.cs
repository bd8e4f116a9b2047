/*
 * Runs a stored procedure that returns vehicle rows for a branch and company, and turns each row
 * into a TransportListForAdmin entry. Callers reach it through the shared instance that
 * _getInstance creates on first use. The connection string is read from the Setting hashtable in
 * ASP.NET application state, so the call needs a live HttpContext. The rows are wrapped in a
 * single BusRunningStatusBO inside the response. Any exception becomes a response with code "0"
 * and the exception's message instead of being rethrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Data;
using dal;
using BusinessLayer.Transport.BO;
using BusinessLayer.CommonClass;

namespace BusinessLayer.Transport.API
{
    public class BusRunningStatus
    {
        /// <summary>
        /// Holds the shared instance; it stays null until _getInstance is first read.
        /// </summary>
        static BusRunningStatus objectBusRunningStatus;
        /// <summary>
        /// Creates the instance on first access and returns the same object on every later read, so
        /// all callers share one BusRunningStatus.
        /// </summary>
        public static BusRunningStatus _getInstance
        {
            get
            {
                if (BusRunningStatus.objectBusRunningStatus == null)
                {
                    BusRunningStatus.objectBusRunningStatus = new BusRunningStatus();
                }

                return BusRunningStatus.objectBusRunningStatus;
            }
        }

        public List<TransportListForAdmin> objTransportListForAdmin { get; set; }

        /// <summary>
        /// Sends the request's BranchId and CompanyMasterId to the procedure. When rows come back,
        /// the response carries the procedure's own output code and message; otherwise it carries a
        /// fixed code and message set here.
        /// </summary>
        public ResponseBusRunningStatusBO GetBusRunningStatus(BusRunningStatusBO objBusRunningStatusBO)
        {
            ResponseBusRunningStatusBO objResponsedriverconductorDetailsBO = new ResponseBusRunningStatusBO();
            try
            {
                DataSet dataSet = new DataSet();
                Hashtable outParam = new Hashtable();
                // Casting Application["Setting"] to Hashtable and indexing it throws if the entry
                // is missing. That exception lands in the catch below and comes back as code "0".
                CommandExecutor ex = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // Names the first result table; everything below reads it by index 0, not by this
                // name.
                String[] tablename = { "BusRunningStatus" };

                SpParameters param2 = new SpParameters(RdbmsType.SqlServer);
                param2.Add("@BranchId", DbType.Int32, objBusRunningStatusBO.BranchId, ParameterDirection.Input);
                param2.Add("@CompanyMasterId", DbType.Int32, objBusRunningStatusBO.CompanyMasterId, ParameterDirection.Input);
                // The two output parameters start as placeholders. The procedure fills them, and
                // they are read back by name right after execution.
                param2.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                param2.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                ex.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "[Transport].[GetBusStatusByBranchId]", dataSet, tablename, param2);
                String responseCode = Convert.ToString(param2.GetOutputParamValue("@Rcode"));
                String responseMessage = Convert.ToString(param2.GetOutputParamValue("@Rmessage"));
                List<TransportListForAdmin> objTransportListForAdmin = new List<TransportListForAdmin>();
                if (dataSet != null)
                {
                    // With zero rows the procedure's code and message are dropped and replaced by
                    // "No Record exist" with code "0", so callers see the same code as for a
                    // failure.
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {

                        foreach (DataRow dr in dataSet.Tables[0].Rows)
                        {
                            // The integer and date columns go through Convert.ToInt32 and
                            // Convert.ToDateTime with no DBNull check, so a null in any of them
                            // throws and fails the whole call through the catch. Only
                            // AssignedDriver, AssignedRoute and CurrentStatus fall back to "" when
                            // null. The three date columns are returned as dd-MM-yyyy text.
                            objTransportListForAdmin.Add(new TransportListForAdmin
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                CompanyMasterId = Convert.ToInt32(dr["CompanyMasterId"]),
                                CompanyName = Convert.ToString(dr["CompanyName"]),
                                TransportId = Convert.ToInt32(dr["TransportId"]),
                                TransportName = Convert.ToString(dr["TransportName"]),
                                TransportNo = Convert.ToString(dr["TransportNo"]),
                                TransportType = Convert.ToString(dr["TransportType"]),
                                TransportCompany =Convert.ToString(dr["TransportCompany"]),
                                Fueltype = Convert.ToString(dr["Fueltype"]),
                                FueltypeId = Convert.ToInt32(dr["FueltypeId"]),
                                ChesyNo = Convert.ToString(dr["ChesyNo"]),
                                EngineNo = Convert.ToString(dr["EngineNo"]),
                                TierNo = Convert.ToString(dr["TierNo"]),
                                Remarks = Convert.ToString(dr["Remarks"]),
                                IsActive = Convert.ToString(dr["IsActive"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                ClassOfvehicleId = Convert.ToInt32(dr["ClassOfvehicleId"]),
                                ClassOfvehicle = Convert.ToString(dr["ClassOfvehicle"]),
                                Model = Convert.ToString(dr["Model"]),
                                MeterReading = Convert.ToString(dr["MeterReading"]),
                                LastOwnerName = Convert.ToString(dr["LastOwnerName"]),
                                LastOwnerAddress = Convert.ToString(dr["LastOwnerAddress"]),
                                OwnerAadharNo = Convert.ToString(dr["OwnerAadharNo"]),
                                VehicalNeworOld = Convert.ToString(dr["VehicalNeworOld"]),
                                TransportTypeId = Convert.ToInt32(dr["TransportTypeId"]),
                                SeatingCapacity = Convert.ToString(dr["SeatingCapacity"]),
                                PurchagingDate = Convert.ToDateTime(dr["PurchagingDate"]).ToString("dd-MM-yyyy"),
                                ManufacturingDate = Convert.ToDateTime(dr["ManufacturingDate"]).ToString("dd-MM-yyyy"),
                                FirstregistrationDate = Convert.ToDateTime(dr["FirstregistrationDate"]).ToString("dd-MM-yyyy"),
                                AssignedDriver = Convert.ToString(dr["AssignedDriver"] is DBNull ? "" : dr["AssignedDriver"]),
                                AssignedRoute = Convert.ToString(dr["AssignedRoute"] is DBNull ? "" : dr["AssignedRoute"]),
                                CurrentStatus = Convert.ToString(dr["CurrentStatus"] is DBNull ? "" : dr["CurrentStatus"])



                            });
                        }
                        // All mapped rows go into one BusRunningStatusBO, so responseObject always
                        // holds a single element whose list carries the rows.
                        List<BusRunningStatusBO> objBusRunningStatusBOList = new List<BusRunningStatusBO>();
                        objBusRunningStatusBOList.Add(new BusRunningStatusBO
                        {
                            transportListForAdmin = objTransportListForAdmin
                        });
                        objResponsedriverconductorDetailsBO.responseCode = responseCode;
                        // RecordCount is the raw row count of the first table, for example 3 rows
                        // give 3, and matches the length of the wrapped list.
                        objResponsedriverconductorDetailsBO.RecordCount = dataSet.Tables[0].Rows.Count;
                        objResponsedriverconductorDetailsBO.responseObject = objBusRunningStatusBOList;
                        objResponsedriverconductorDetailsBO.responseMessage = responseMessage;
                    }
                    else
                    {
                        objResponsedriverconductorDetailsBO.responseMessage = "No Record exist";
                        objResponsedriverconductorDetailsBO.RecordCount = 0;
                        objResponsedriverconductorDetailsBO.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a connection, cast or conversion error, is reported as
                // code "0", a count of 0 and the exception text, with responseObject left unset.
                objResponsedriverconductorDetailsBO.responseCode = "0";
                objResponsedriverconductorDetailsBO.RecordCount = 0;
                objResponsedriverconductorDetailsBO.responseMessage = ex.Message;
            }
            return objResponsedriverconductorDetailsBO;
        }

    }
}
