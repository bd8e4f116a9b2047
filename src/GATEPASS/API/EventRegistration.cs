/*
 * Looks up event registrations through one stored procedure and maps its first result table into a
 * response. AddUpdateGetEventRegistration sends only Action and UniqueId plus the @Rcode and
 * @Rmessage outputs. It runs the procedure with a connection string from the application "Setting"
 * hashtable and copies every row into an EventRegistrationBO. The class is used through the shared
 * _getInstance, and each call points objEventRegistrationBOList at the list it builds. Exceptions
 * are caught and reported as code "0" with the exception message.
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
    public class EventRegistration
    {
        /// <summary>
        /// Holds the single instance once _getInstance has first been read.
        /// </summary>
        static EventRegistration eventRegistration;
        /// <summary>
        /// No lock guards the null check, so simultaneous first reads can each create an instance;
        /// afterwards the stored one is returned.
        /// </summary>
        public static EventRegistration _getInstance
        {
            get
            {
                if (eventRegistration == null)
                {
                    eventRegistration = new EventRegistration();
                }
                return eventRegistration;
            }
        }
        public List<EventRegistrationBO> objEventRegistrationBOList { get; set; }

        /// <summary>
        /// Action is not branched on here: every action sends the same two inputs, and the
        /// procedure decides what to do from Action.
        /// </summary>
        public ResponseEventRegistrationBO AddUpdateGetEventRegistration(EventRegistrationBO objEventRegistrationBO)
        {
            ResponseEventRegistrationBO responseEventRegistration = new ResponseEventRegistrationBO();
            try
            {

                // Requires HttpContext.Current; a missing context, Setting entry or
                // ConnectionString key throws into the catch.
                CommandExecutor objCE = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDS = new DataSet();
                string[] xmlName = { "Event Registration" };
                SpParameters objSqlParams = new SpParameters(RdbmsType.SqlServer);
                objSqlParams.Add("@Action", DbType.String, objEventRegistrationBO.Action, ParameterDirection.Input);
                objSqlParams.Add("@UniqueId", DbType.String, objEventRegistrationBO.UniqueId, ParameterDirection.Input);

                // Both outputs are read back by name after the procedure has run.
                objSqlParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSqlParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);


                objCE.ExecuteDataSet(CommandType.StoredProcedure, "[GatePass].[AddUpdateGetEventRegistration]", objDS, xmlName, objSqlParams);
                string resCode = Convert.ToString(objSqlParams.GetOutputParamValue("@Rcode"));
                string resMessage = Convert.ToString(objSqlParams.GetOutputParamValue("@Rmessage"));

                // This local has the same name as the property, so this. is needed on the next
                // line to store it on the instance; rows added to the local land in that same list
                // object.
                List<EventRegistrationBO> objEventRegistrationBOList = new List<EventRegistrationBO>();
                this.objEventRegistrationBOList = objEventRegistrationBOList;

                if (objDS != null)
                {
                    // Tables[0] throws when the DataSet holds no table, ending in the catch with
                    // code "0".
                    if (objDS.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in objDS.Tables[0].Rows)
                        {
                            // Columns are read by name; DBNull values become empty strings, while
                            // an absent column throws and abandons every row gathered so far.
                            objEventRegistrationBOList.Add(new EventRegistrationBO
                            {
                                UniqueId = Convert.ToString(dr["UniqueId"]),
                                EventId = Convert.ToString(dr["EventId"]),
                                VisitorName = Convert.ToString(dr["VisitorName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                IsActive = Convert.ToString(dr["IsActive"]),
                                BranchId = Convert.ToString(dr["BranchId"]),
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
                        // RecordCount comes from the same table, so it equals the number of items
                        // in responseObject.
                        responseEventRegistration.responseObject = objEventRegistrationBOList;
                        responseEventRegistration.responseCode = resCode;
                        responseEventRegistration.RecordCount = objDS.Tables[0].Rows.Count;
                        responseEventRegistration.responseMessage = resMessage;
                    }
                    else
                    {
                        // With no rows, responseObject stays unassigned and the count is 0, but
                        // the procedure's code and message are still returned.
                        responseEventRegistration.responseCode = resCode;
                        responseEventRegistration.responseMessage = resMessage;
                        responseEventRegistration.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // The fixed code "0" and the exception message take the place of anything the
                // procedure returned.
                responseEventRegistration.responseCode = "0";
                responseEventRegistration.RecordCount = 0;
                responseEventRegistration.responseMessage = ex.Message;
            }
            return responseEventRegistration;
        }
    }
}
