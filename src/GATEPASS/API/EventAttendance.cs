/*
 * Runs one stored procedure for event attendance and maps its first result table into a response
 * object. AddUpdateGetEventAttendance takes the connection string from the application-level
 * "Setting" hashtable and builds the inputs according to Action. It then runs the procedure, reads
 * back @Rcode and @Rmessage, and copies each returned row into an EventAttendanceBO. Callers reach
 * the class through the shared _getInstance, and each call also points objEventAttendanceBOList at
 * the list it builds. Any exception is caught and returned as a response with code "0" and the
 * exception message.
 */
using BusinessLayer.GATEPASS.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.GATEPASS.API
{
    public class EventAttendance
    {
        /// <summary>
        /// Backing field for _getInstance: null until the first read, then handed to every later
        /// caller.
        /// </summary>
        static EventAttendance eventAttendance;
        /// <summary>
        /// The null check has no lock, so two threads reading this first at the same moment may
        /// each construct an instance; after that the stored one is returned.
        /// </summary>
        public static EventAttendance _getInstance
        {
            get
            {
                if (eventAttendance == null)
                {
                    eventAttendance = new EventAttendance();
                }
                return eventAttendance;
            }
        }
        /// <summary>
        /// Each call sets this to the list that call fills. On the shared instance it therefore
        /// refers to whichever call last reached that assignment, which need not be the current
        /// caller's.
        /// </summary>
        public List<EventAttendanceBO> objEventAttendanceBOList { get; set; }

        /// <summary>
        /// Action is passed through to the procedure. Only "save", matched in any casing because it
        /// is compared after ToLower, also sends the event, out time, active flag and creator.
        /// Every other action sends just UniqueId and leaves the rest null. A null Action throws on
        /// ToLower and comes back as code "0".
        /// </summary>
        public ResponseEventAttendanceBO AddUpdateGetEventAttendance(EventAttendanceBO objEventAttendanceBO)
        {
            ResponseEventAttendanceBO responseEventAttendance = new ResponseEventAttendanceBO();
            try
            {

                // Needs HttpContext.Current, as inside a web request; without it, or without the
                // Setting entry or its ConnectionString key, the lookup throws and the catch
                // reports it.
                CommandExecutor objCE = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDS = new DataSet();
                string[] xmlName = { "Event Attendance" };
                SpParameters objSqlParams = new SpParameters(RdbmsType.SqlServer);
                objSqlParams.Add("@Action", DbType.String, objEventAttendanceBO.Action, ParameterDirection.Input);

                // Example: Action "Save" lowers to "save" and takes this branch, while "Get" falls
                // to the else branch.
                if (objEventAttendanceBO.Action.ToLower() == "save")
                {
                    // Id and EnterDateTime are sent as null from this method on save as on every
                    // other action.
                    objSqlParams.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSqlParams.Add("@UniqueId", DbType.String, objEventAttendanceBO.UniqueId, ParameterDirection.Input);
                    objSqlParams.Add("@EventId", DbType.String, objEventAttendanceBO.EventId, ParameterDirection.Input);
                    objSqlParams.Add("@EnterDateTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSqlParams.Add("@OutDateTime", DbType.String, objEventAttendanceBO.OutDateTime, ParameterDirection.Input);
                    objSqlParams.Add("@IsActive", DbType.String, objEventAttendanceBO.IsActive, ParameterDirection.Input);
                    objSqlParams.Add("@CreatedBy", DbType.Int32, objEventAttendanceBO.CreatedBy, ParameterDirection.Input);
                }
                else
                {
                    objSqlParams.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSqlParams.Add("@UniqueId", DbType.String, objEventAttendanceBO.UniqueId, ParameterDirection.Input);
                    objSqlParams.Add("@EventId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSqlParams.Add("@EnterDateTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSqlParams.Add("@OutDateTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSqlParams.Add("@IsActive", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSqlParams.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }

                // Both output parameters are read back by name once the procedure has run.
                objSqlParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSqlParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);


                objCE.ExecuteDataSet(CommandType.StoredProcedure, "[GatePass].[AddUpdateGetEventAttendance]", objDS, xmlName, objSqlParams);
                // Both values are passed through unchanged into the response, whichever branch
                // follows.
                string resCode = Convert.ToString(objSqlParams.GetOutputParamValue("@Rcode"));
                string resMessage = Convert.ToString(objSqlParams.GetOutputParamValue("@Rmessage"));

                List<EventAttendanceBO> eventAttendanceList = new List<EventAttendanceBO>();
                objEventAttendanceBOList = eventAttendanceList;

                // objDS was created above, so this check always passes; Tables[0] throws if the
                // DataSet holds no table, which ends in the catch with code "0".
                if (objDS != null)
                {
                    if (objDS.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in objDS.Tables[0].Rows)
                        {
                            // Columns are read by name. An absent column throws, and so does
                            // Convert.ToInt32 on a DBNull Id, either way discarding rows already
                            // mapped and returning code "0"; DBNull in the text columns becomes an
                            // empty string.
                            eventAttendanceList.Add(new EventAttendanceBO
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                UniqueId = Convert.ToString(dr["UniqueId"]),
                                EventId = Convert.ToString(dr["EventId"]),
                                EnterDateTime = Convert.ToString(dr["EnterDateTime"]),
                                OutDateTime = Convert.ToString(dr["OutDateTime"]),
                                IsActive = Convert.ToString(dr["IsActive"]),
                                TimeStamp = Convert.ToString(dr["TimeStamp"]),
                                DistrictNumber = Convert.ToString(dr["DistrictNumber"]),
                                GalriRioName = Convert.ToString(dr["GalriRioName"]),
                                PostHeldPast = Convert.ToString(dr["PostHeldPast"]),
                                PostHeldPresent = Convert.ToString(dr["PostHeldPresent"]),
                                GalriRioClubName = Convert.ToString(dr["GalriRioClubName"]),
                                Email = Convert.ToString(dr["Email"]),
                                Address = Convert.ToString(dr["Address"]),
                                City = Convert.ToString(dr["City"]),
                                State = Convert.ToString(dr["State"]),
                                PostalCode = Convert.ToString(dr["PostalCode"]),
                                Country = Convert.ToString(dr["Country"]),
                                WhtsappNumber = Convert.ToString(dr["WhtsappNumber"]),
                                MobileNo = Convert.ToString(dr["MobileNo"]),
                                ModeofTravel = Convert.ToString(dr["ModeofTravel"]),
                                DateOfArrival = Convert.ToString(dr["DateOfArrival"]),
                                ArrivalTime = Convert.ToString(dr["ArrivalTime"]),
                                DateOfDeparture = Convert.ToString(dr["DateOfDeparture"]),
                                DepartureTime = Convert.ToString(dr["DepartureTime"]),
                                InCaseOfMedicalEmergency = Convert.ToString(dr["InCaseOfMedicalEmergency"]),
                                MedicalInsurance = Convert.ToString(dr["MedicalInsurance"]),
                                Remarks = Convert.ToString(dr["Remarks"]),
                                Status = Convert.ToString(dr["Status"])
                            });

                        }
                        // Example: three rows give RecordCount 3 and a three-item responseObject,
                        // returned alongside the procedure's code and message.
                        responseEventAttendance.responseObject = eventAttendanceList;
                        responseEventAttendance.responseCode = resCode;
                        responseEventAttendance.RecordCount = objDS.Tables[0].Rows.Count;
                        responseEventAttendance.responseMessage = resMessage;
                    }
                    else
                    {
                        // With no rows, responseObject is left unassigned; only the code, the
                        // message and a zero count are set.
                        responseEventAttendance.responseMessage = resMessage;
                        responseEventAttendance.responseCode = resCode;
                        responseEventAttendance.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // "0" marks the exception path here: the count is reset and the exception text
                // becomes the message.
                responseEventAttendance.responseCode = "0";
                responseEventAttendance.RecordCount = 0;
                responseEventAttendance.responseMessage = ex.Message;
            }
            return responseEventAttendance;
        }
    }
}
