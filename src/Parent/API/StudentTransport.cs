/*
 * Answers parent-side transport queries for one student: the assigned transport, shift, route and
 * round, and the latest bus positions, looked up either by student or by round. Each public method
 * reads the connection string from the application-wide "Setting" hashtable. It runs one stored
 * procedure through CommandExecutor with one input key plus @Rmessage and @Rcode outputs, then
 * maps the rows of the first result table into business objects. The mapped list goes into a
 * one-element StudentTransportBO list inside a ResponseStudentTransportBO, along with the
 * procedure's code, message and the row count. Any exception inside the try becomes a response
 * with code "0", the exception text and RecordCount 0.
 */
using dal;
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using System.Data.Common;
using BusinessLayer.Parent.BO;
namespace BusinessLayer.Parent.API
{
    public class StudentTransport
    {
        /// <summary>
        /// One instance is shared by every caller of _getInstance.
        /// </summary>
        static private StudentTransport objectStudentTransport;
        /// <summary>
        /// Creates the object on the first read and returns that same object on every later read.
        /// </summary>
        static public StudentTransport _getInstance
        {
            get
            {
                if (objectStudentTransport == null)
                {
                    objectStudentTransport = new StudentTransport();
                }

                return objectStudentTransport;
            }
        }
        public List<StudentTransportRecordList> objStudentTransportRecordList { get; set; }
        /// <summary>
        /// Lists the transport assignments for objStudentTransportBO.StudentId, one
        /// StudentTransportRecordList per row of the first table. An empty table leaves the list
        /// empty but keeps whatever code and message the procedure returned, unlike the two
        /// live-location methods below, which replace them.
        /// </summary>
        public ResponseStudentTransportBO GetTransportShiftRouteAndRoundNoByStudentId(StudentTransportBO objStudentTransportBO)
        {
            DataSet ds = new DataSet();
            string responseCode = "";
            string responseMessage = "";
            // Read before the try block, so a null argument throws to the caller instead of being
            // turned into a code "0" response.
            int StudentId = objStudentTransportBO.StudentId;
            DataTable dtFills = new DataTable();
            ResponseStudentTransportBO objResponseStudentTransportBO = new ResponseStudentTransportBO();
            try
            {
                // Depends on HttpContext.Current, so this only works during an ASP.NET request;
                // outside one, the null context throws and the catch reports it. The hashtable
                // must hold the connection string under the "ConnectionString" key.
                Hashtable Setting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];/*Ipaddress,Username,ConnectionString*/
                CommandExecutor commandExecutor = new CommandExecutor((string)Setting["ConnectionString"], true);
                string[] tbNames = { "TransportMaster" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@StudentId", DbType.Int32, objStudentTransportBO.StudentId, ParameterDirection.Input);
                // Both outputs are read back only after ExecuteDataSet returns. @Rcode is declared
                // Int16 and converted to a string, so a procedure code of 1 reaches the response
                // as "1".
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // The code below indexes ds.Tables[0], so the procedure must return at least one
                // result set; if ds ends up with no table, the indexer throws and the catch yields
                // code "0".
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Transport.GetTransportShiftRouteAndRoundNoByStudentId", ds, tbNames, spParameters);
                List<StudentTransportRecordList> objStudentTransportRecordList = new List<StudentTransportRecordList>();

                responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                  

                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                         {
                             // Every mapped column must be present. Convert.ToInt32 throws on a
                             // DBNull id, which sends the whole call into the catch, while
                             // Convert.ToString turns DBNull names into empty strings.
                             objStudentTransportRecordList.Add(new StudentTransportRecordList
                             {
                                 TransportShiftRouteStudentRelationId = Convert.ToInt32(dr["TransportShiftRouteStudentRelationId"]),
                                 TransportId = Convert.ToInt32(dr["TransportId"]),
                                 ShiftMasterId = Convert.ToInt32(dr["ShiftMasterId"]),
                                 RouteId = Convert.ToInt32(dr["RouteId"]),
                                 RoundNo = Convert.ToInt32(dr["RoundNo"]),
                                 TransportName = Convert.ToString(dr["TransportName"]),
                                 ShiftName = Convert.ToString(dr["ShiftName"]),
                                 RouteName = Convert.ToString(dr["RouteName"]),
                                 TransportShiftRouteRelationId = Convert.ToInt32(dr["TransportShiftRouteRelationId"])

                             });
                         }
                     }


                    // The records are wrapped in a single StudentTransportBO that echoes the
                    // requested StudentId, so on a non-exception return responseObject is a
                    // one-item list.
                    List<StudentTransportBO> objStudentTransportBO1 = new List<StudentTransportBO>();
                    objStudentTransportBO1.Add(new StudentTransportBO
                    {
                        StudentTransportRecordList = objStudentTransportRecordList,
                        StudentId = StudentId,
                    });
                    objResponseStudentTransportBO.responseCode = responseCode;
                    // RecordCount is the raw row count of the first table; for example, 3 rows
                    // give 3, matching the number of records mapped above.
                    objResponseStudentTransportBO.RecordCount = ds.Tables[0].Rows.Count;
                    objResponseStudentTransportBO.responseObject = objStudentTransportBO1;
                    objResponseStudentTransportBO.responseMessage = responseMessage;
                         
                }
                commandExecutor = null;
            }
            catch (Exception ex)
            {
                // responseObject is not assigned on this path, so it keeps whatever a new
                // ResponseStudentTransportBO starts with.
                objResponseStudentTransportBO.responseCode = "0";
                objResponseStudentTransportBO.responseMessage = ex.Message;
                objResponseStudentTransportBO.RecordCount = 0;
            }
            return objResponseStudentTransportBO;
        }

        public List<TransportLiveLocation> objTransportLiveLocation { get; set; }
        /// <summary>
        /// Returns the reported bus positions for a student's transport. Each row of the first
        /// table becomes a TransportLiveLocation, with latitude, longitude and upload time all kept
        /// as strings.
        /// </summary>
        public ResponseStudentTransportBO GetTransportLiveLocationByStudentId(StudentTransportBO objStudentTransportBO)
        {
            DataSet ds = new DataSet();
            string responseCode = "";
            string responseMessage = "";
            // As in the method above, this is read outside the try, so a null argument is not
            // caught here.
            int StudentId = objStudentTransportBO.StudentId;
            DataTable dtFills = new DataTable();
            ResponseStudentTransportBO objResponseStudentTransportBO = new ResponseStudentTransportBO();
            try
            {
                Hashtable Setting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];/*Ipaddress,Username,ConnectionString*/
                CommandExecutor commandExecutor = new CommandExecutor((string)Setting["ConnectionString"], true);
                string[] tbNames = { "TransportMaster" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@StudentId", DbType.Int32, objStudentTransportBO.StudentId, ParameterDirection.Input);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.GetTransportLiveLocationByStudentId", ds, tbNames, spParameters);
                List<TransportLiveLocation> objTransportLiveLocation = new List<TransportLiveLocation>();

                responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // UploadDateTime comes from the UploadDate column through
                            // Convert.ToString; if that column is a date type, its text follows
                            // the current culture's formatting.
                            objTransportLiveLocation.Add(new TransportLiveLocation
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                Latitude = Convert.ToString(dr["Latitude"]),
                                LongLatitude = Convert.ToString(dr["LongLatitude"]),
                                UploadDateTime = Convert.ToString(dr["UploadDate"])
                            });
                        }
                    }
                    else
                    {
                        // An empty result overrides the procedure's own code and message. Code "0"
                        // therefore means "no position yet" here as well as failure in the catch.
                        // The caller still receives a one-item responseObject holding an empty
                        // list, with RecordCount 0.
                        responseCode = "0";
                        responseMessage = "Transport currently not started from source";
                    }

                    List<StudentTransportBO> objStudentTransportBO1 = new List<StudentTransportBO>();
                    objStudentTransportBO1.Add(new StudentTransportBO
                    {
                        TransportLiveLocation = objTransportLiveLocation,
                        StudentId = StudentId,
                    });
                    // Code and message are applied after the branch above, so the empty-result
                    // override is what the caller sees.
                    objResponseStudentTransportBO.responseCode = responseCode;
                    objResponseStudentTransportBO.RecordCount = ds.Tables[0].Rows.Count;
                    objResponseStudentTransportBO.responseObject = objStudentTransportBO1;
                    objResponseStudentTransportBO.responseMessage = responseMessage;
                }
                commandExecutor = null;
            }
            catch (Exception ex)
            {
                objResponseStudentTransportBO.responseCode = "0";
                objResponseStudentTransportBO.responseMessage = ex.Message;
                objResponseStudentTransportBO.RecordCount = 0;
            }
            return objResponseStudentTransportBO;
        }


        /// <summary>
        /// Same mapping and empty-result handling as GetTransportLiveLocationByStudentId, but the
        /// procedure is keyed by objStudentTransportBO.TRSRoundId. StudentId is only echoed back
        /// into the wrapper and is never sent to the procedure.
        /// </summary>
        public ResponseStudentTransportBO GetTransportLiveLocationByRoundId(StudentTransportBO objStudentTransportBO)
        {
            DataSet ds = new DataSet();
            string responseCode = "";
            string responseMessage = "";
            int StudentId = objStudentTransportBO.StudentId;
            DataTable dtFills = new DataTable();
            ResponseStudentTransportBO objResponseStudentTransportBO = new ResponseStudentTransportBO();
            try
            {
                Hashtable Setting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];/*Ipaddress,Username,ConnectionString*/
                CommandExecutor commandExecutor = new CommandExecutor((string)Setting["ConnectionString"], true);
                string[] tbNames = { "TransportMaster" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                // TRSRoundId is the only input; a round with no recorded positions falls into the
                // empty-table branch below.
                spParameters.Add("@TRSRoundId", DbType.Int32, objStudentTransportBO.TRSRoundId, ParameterDirection.Input);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.GetTransportLiveLocationByBusId", ds, tbNames, spParameters);
                List<TransportLiveLocation> objTransportLiveLocation = new List<TransportLiveLocation>();

                responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objTransportLiveLocation.Add(new TransportLiveLocation
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                Latitude = Convert.ToString(dr["Latitude"]),
                                LongLatitude = Convert.ToString(dr["LongLatitude"]),
                                UploadDateTime = Convert.ToString(dr["UploadDate"])
                            });
                        }
                    }
                    else 
                    {
                        // Same override as the by-student method: code "0" with a fixed message,
                        // an empty location list and RecordCount 0.
                        responseCode = "0";
                        responseMessage = "Transport currently not started from source";
                    }

                    List<StudentTransportBO> objStudentTransportBO1 = new List<StudentTransportBO>();
                    objStudentTransportBO1.Add(new StudentTransportBO
                    {
                        TransportLiveLocation = objTransportLiveLocation,
                        StudentId = StudentId,
                    });
                    objResponseStudentTransportBO.responseCode = responseCode;
                    objResponseStudentTransportBO.RecordCount = ds.Tables[0].Rows.Count;
                    objResponseStudentTransportBO.responseObject = objStudentTransportBO1;
                    objResponseStudentTransportBO.responseMessage = responseMessage;
                }
                commandExecutor = null;
            }
            catch (Exception ex)
            {
                // Same failure shape as the other two methods: code "0", the exception text and
                // RecordCount 0, with responseObject not set here.
                objResponseStudentTransportBO.responseCode = "0";
                objResponseStudentTransportBO.responseMessage = ex.Message;
                objResponseStudentTransportBO.RecordCount = 0;
            }
            return objResponseStudentTransportBO;
        }
    }
}
