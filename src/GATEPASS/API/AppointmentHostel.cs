/*
 * Creates or updates hostel visitor appointments, checks a visitor's mobile number, and looks up
 * hostel students with their guardians by calling SQL Server stored procedures in the GatePass
 * schema. Each method follows the same steps: it reads the connection string from the
 * application-level "Setting" hashtable, builds a SpParameters list that ends with the @Rcode and
 * @Rmessage output parameters, runs the procedure, and copies those two outputs into the response.
 * Any rows returned are mapped into business objects. Every exception is caught and turned into a
 * response with code "0" and the exception message, so callers never see an exception from these
 * methods.
 */
using BusinessLayer.GATEPASS.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;

namespace BusinessLayer.GATEPASS.API
{
    /// <summary>
    /// Holds no per-call state; every method builds its own executor and parameter list, so one
    /// shared instance can serve all callers.
    /// </summary>
    public class AppointmentHostel
    {
        private static AppointmentHostel appointmentHostel = null;
        /// <summary>
        /// Lazily creates the single instance on first access and returns that same object on every
        /// later access; there is no lock around the null check.
        /// </summary>
        public static AppointmentHostel _getInstance
        {
            get
            {
                if (appointmentHostel == null)
                    appointmentHostel = new AppointmentHostel();
                return appointmentHostel;
            }
        }

        List<BusinessLayer.GATEPASS.BO.AppointmentHostel> objAppointmentHostelList { get; set; }
        List<BusinessLayer.GATEPASS.BO.HostelStudentGuardian> objHostelStudentGuardianList { get; set; }

        public ResponseAppointmentHostel CreateUpdateAppointmentHostel(BO.AppointmentHostel objAppointmentHostel, BO.Common objCommon)
        {
            ResponseAppointmentHostel objResponse = null;
            try
            {
                Hashtable objHashtable = new Hashtable();
                // Requires an active HTTP request and an application entry "Setting" holding a
                // "ConnectionString" key; outside a request HttpContext.Current is null, and the
                // resulting exception ends in the catch block with code "0".
                var Setting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                CommandExecutor executor = new CommandExecutor((string)Setting["ConnectionString"], true);
                DataSet dataSet = new DataSet();
                string[] strTableNames = { "Appointment" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@AppointmentID", DbType.Int32, objAppointmentHostel.AppointmentID, ParameterDirection.Input);
                spParameters.Add("@AppointmentFor", DbType.String, objAppointmentHostel.AppointmentFor, ParameterDirection.Input);
                spParameters.Add("@ContactPerson", DbType.String, objAppointmentHostel.ContactPerson, ParameterDirection.Input);
                // A null or empty date is sent as DBNull so the column is stored as NULL. Any
                // other string is passed unchanged with DbType.DateTime, so the conversion happens
                // when the command runs, and a string that does not parse fails there and lands in
                // the catch block.
                if (objAppointmentHostel.AppointmentDate == "" || string.IsNullOrEmpty(objAppointmentHostel.AppointmentDate))
                {
                    spParameters.Add("@AppointmentDate", DbType.DateTime, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    spParameters.Add("@AppointmentDate", DbType.DateTime, objAppointmentHostel.AppointmentDate, ParameterDirection.Input);
                }
                spParameters.Add("@AppointmentBy", DbType.String, objAppointmentHostel.AppointmentBy, ParameterDirection.Input);
                spParameters.Add("@ContactNumber", DbType.String, objAppointmentHostel.ContactNo, ParameterDirection.Input);
                spParameters.Add("@EmailID", DbType.String, objAppointmentHostel.EmailID, ParameterDirection.Input);
                spParameters.Add("@Profession", DbType.String, objAppointmentHostel.Profession, ParameterDirection.Input);
                spParameters.Add("@Address", DbType.String, objAppointmentHostel.Address, ParameterDirection.Input);
                spParameters.Add("@Country", DbType.String, objAppointmentHostel.Country, ParameterDirection.Input);
                spParameters.Add("@State", DbType.String, objAppointmentHostel.State, ParameterDirection.Input);
                spParameters.Add("@City", DbType.String, objAppointmentHostel.City, ParameterDirection.Input);
                spParameters.Add("@PinCode", DbType.String, objAppointmentHostel.PinCode, ParameterDirection.Input);
                spParameters.Add("@Companion", DbType.String, objAppointmentHostel.Companion, ParameterDirection.Input);
                spParameters.Add("@Remarks", DbType.String, objAppointmentHostel.Remarks, ParameterDirection.Input);
                spParameters.Add("@Image", DbType.String, objAppointmentHostel.Image, ParameterDirection.Input);
                spParameters.Add("@StudentID", DbType.String, objAppointmentHostel.StudentID, ParameterDirection.Input);
                spParameters.Add("@IsGatePassGenerated", DbType.Boolean, objAppointmentHostel.IsGatePassGenerated, ParameterDirection.Input);
                spParameters.Add("@ID1Image", DbType.String, objAppointmentHostel.ID1Image, ParameterDirection.Input);
                spParameters.Add("@ID2Image", DbType.String, objAppointmentHostel.ID2Image, ParameterDirection.Input);
                spParameters.Add("@ID1Text", DbType.String, objAppointmentHostel.ID1Text, ParameterDirection.Input);
                spParameters.Add("@ID2Text", DbType.String, objAppointmentHostel.ID2Text, ParameterDirection.Input);
                spParameters.Add("@ID1Type", DbType.String, objAppointmentHostel.ID1Type, ParameterDirection.Input);
                spParameters.Add("@ID2Type", DbType.String, objAppointmentHostel.ID2Type, ParameterDirection.Input);
                // The inserting user comes from the shared Common object, not from the
                // appointment, so callers must fill both objects.
                spParameters.Add("@InsertedUserID", DbType.Int32, objCommon.InsertedUserID, ParameterDirection.Input);
                // Branch is sent as a string even though other methods in this class send the
                // branch id as Int32.
                spParameters.Add("@BranchID", DbType.String, objAppointmentHostel.Branch, ParameterDirection.Input);
                // The output parameters are declared with placeholder values; the procedure
                // overwrites them, and they are read back only after the command has run.
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDBQuery is used instead of ExecuteDataSet because this procedure's result
                // is taken only from its output parameters.
                executor.ExecuteDBQuery(CommandType.StoredProcedure, "GatePass.SP_AddUpdateHostelAppointment", spParameters);
                // Convert.ToString turns a numeric @Rcode such as 1 into "1", and a null output
                // into an empty string, so responseCode is never null here.
                string responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                // The returned list always holds one item whose AppointmentID is the constant 1,
                // not an ID read from the database. Callers must rely on responseCode and
                // responseMessage for the outcome.
                var objAppointmentHostelList = new List<BO.AppointmentHostel>();
                objAppointmentHostelList.Add(new BO.AppointmentHostel
                {
                    AppointmentID = 1
                });
                objResponse = new ResponseAppointmentHostel();
                objResponse.responseCode = responseCode;
                objResponse.responseMessage = responseMessage;
                objResponse.responseObject = objAppointmentHostelList;
            }
            catch (Exception ex)
            {
                // Any failure, whether a missing setting, a connection problem, a bad date or a
                // procedure error, yields code "0", the exception message, and a null
                // responseObject.
                objResponse = new ResponseAppointmentHostel();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Looks up earlier visitor records for a mobile number within a branch through
        /// GatePass.sp_ValidateMobileNo_Hostel. It returns the matching visitor name, contact
        /// number and email so a caller can prefill a new appointment.
        /// </summary>
        public ResponseAppointmentHostel ValidateMobileHostel(BO.AppointmentHostel objAppointmentHostel, BO.Common objCommon)
        {
            ResponseAppointmentHostel objResponse = null;
            try
            {
                Hashtable objHashtable = new Hashtable();
                var Setting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                CommandExecutor executor = new CommandExecutor((string)Setting["ConnectionString"], true);
                DataSet dataSet = new DataSet();
                string[] strTableNames = { "Appointment" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                // The appointment's ContactNo is the value sent as @MobileNo. No other appointment
                // field is used.
                spParameters.Add("@MobileNo", DbType.String, objAppointmentHostel.ContactNo, ParameterDirection.Input);
                // The branch comes from the Common object as Int32, unlike
                // CreateUpdateAppointmentHostel, which takes it from the appointment as a string.
                spParameters.Add("@BranchId", DbType.Int32, objCommon.BranchId, ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDataSet fills dataSet with the procedure's result sets, using the names
                // in strTableNames, and sets the output parameters.
                executor.ExecuteDataSet(CommandType.StoredProcedure, "GatePass.sp_ValidateMobileNo_Hostel", dataSet, strTableNames, spParameters);
                string responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                var objAppointmentHostelList = new List<BO.AppointmentHostel>();
                if (dataSet != null)
                {
                    // Rows are mapped only when exactly one result table comes back. Zero tables,
                    // or two or more, leave the list empty while the procedure's code and message
                    // are still returned.
                    if (dataSet.Tables.Count == 1)
                    {
                        foreach (DataRow dataRow in dataSet.Tables[0].Rows)
                        {
                            // Database column names differ from the object's properties:
                            // VisitorName goes into AppointmentBy, and Email goes into EmailID. A
                            // NULL column becomes an empty string through Convert.ToString.
                            objAppointmentHostelList.Add(new BO.AppointmentHostel
                            {
                                AppointmentBy = Convert.ToString(dataRow["VisitorName"]),
                                ContactNo = Convert.ToString(dataRow["ContactNo"]),
                                EmailID = Convert.ToString(dataRow["Email"]),
                            });
                        }
                    }
                }
                // An empty list, not null, is returned when nothing matched, so callers can tell
                // "no match" (empty list) from "failure" (null object with code "0").
                objResponse = new ResponseAppointmentHostel();
                objResponse.responseCode = responseCode;
                objResponse.responseMessage = responseMessage;
                objResponse.responseObject = objAppointmentHostelList;
            }
            catch (Exception ex)
            {
                objResponse = new ResponseAppointmentHostel();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Lists hostel students with their room, building, block and up to five guardians' names
        /// and images through GatePass.sp_SearchHostelStudentGuardian. It filters by class,
        /// section, building and block within the caller's branch.
        /// </summary>
        public ResponseHostelStudentGuardian SearchHostelStudentGuardian(BO.HostelStudentGuardian objHostelStudentGuardian, BO.Common objCommon)
        {
            try
            {
                Hashtable objHashtable = new Hashtable();
                var Setting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                CommandExecutor executor = new CommandExecutor((string)Setting["ConnectionString"], true);
                DataSet dataSet = new DataSet();
                string[] strTableNames = { "Appointment" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                // All four filters are sent as Int32. How zero or unset values are treated, for
                // example as "any", is up to the procedure.
                spParameters.Add("@ClassID", DbType.Int32, objHostelStudentGuardian.ClassID, ParameterDirection.Input);
                spParameters.Add("@SectionID", DbType.Int32, objHostelStudentGuardian.SectionID, ParameterDirection.Input);
                spParameters.Add("@BuildingId", DbType.Int32, objHostelStudentGuardian.BuildingId, ParameterDirection.Input);
                spParameters.Add("@BlockId", DbType.Int32, objHostelStudentGuardian.BlockId, ParameterDirection.Input);
                spParameters.Add("@BranchId", DbType.Int32, objCommon.BranchId, ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                executor.ExecuteDataSet(CommandType.StoredProcedure, "GatePass.sp_SearchHostelStudentGuardian", dataSet, strTableNames, spParameters);
                string responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                var objHostelStudentGuardianList = new List<BO.HostelStudentGuardian>();
                if (dataSet != null)
                {
                    // As in ValidateMobileHostel, rows are read only when exactly one result table
                    // is returned.
                    if (dataSet.Tables.Count == 1)
                    {
                        foreach (DataRow dataRow in dataSet.Tables[0].Rows)
                        {
                            // The Convert.ToInt32 calls (StudentGuardianID, StudentMasterId,
                            // GenderId, RoomId) throw on a NULL column. One such row makes the
                            // whole call return code "0" with no list, while NULL text columns
                            // become empty strings. BuildingId and BlockId are sent as Int32 but
                            // read back as strings.
                            objHostelStudentGuardianList.Add(new BO.HostelStudentGuardian
                            {
                                StudentGuardianID = Convert.ToInt32(dataRow["StudentGuardianID"]),
                                StudentMasterId = Convert.ToInt32(dataRow["StudentMasterId"]),
                                StudentName = Convert.ToString(dataRow["StudentName"]),
                                FatherName = Convert.ToString(dataRow["FatherName"]),
                                Gender = Convert.ToString(dataRow["Gender"]),
                                GenderId = Convert.ToInt32(dataRow["GenderId"]),
                                MobileNo = Convert.ToString(dataRow["MobileNo"]),
                                ClassName = Convert.ToString(dataRow["ClassMasterName"]),
                                BuildingName = Convert.ToString(dataRow["BuildingName"]),
                                BlockName = Convert.ToString(dataRow["BlockName"]),
                                BuildingId = Convert.ToString(dataRow["BuildingId"]),
                                BlockId = Convert.ToString(dataRow["BlockId"]),
                                RoomId = Convert.ToInt32(dataRow["RoomId"]),
                                RoomNo = Convert.ToString(dataRow["RoomNo"]),
                                Address1 = Convert.ToString(dataRow["AddressLine1"]),
                                HostelNo = Convert.ToString(dataRow["HostelNo"]),
                                Guardian1Name = Convert.ToString(dataRow["Guardian1Name"]),
                                Guardian1Image = Convert.ToString(dataRow["Guardian1Image"]),
                                Guardian2Name = Convert.ToString(dataRow["Guardian2Name"]),
                                Guardian2Image = Convert.ToString(dataRow["Guardian2Image"]),
                                Guardian3Name = Convert.ToString(dataRow["Guardian3Name"]),
                                Guardian3Image = Convert.ToString(dataRow["Guardian3Image"]),
                                Guardian4Name = Convert.ToString(dataRow["Guardian4Name"]),
                                Guardian4Image = Convert.ToString(dataRow["Guardian4Image"]),
                                Guardian5Name = Convert.ToString(dataRow["Guardian5Name"]),
                                Guardian5Image = Convert.ToString(dataRow["Guardian5Image"]),
                                Address = Convert.ToString(dataRow["Address"]),
                                ImagePath = Convert.ToString(dataRow["ImagePath"]),
                                SectionName = Convert.ToString(dataRow["SectionName"]),
                                DisplayBranchName = Convert.ToString(dataRow["DisplayBranchName"]),
                                AdmissionNumber= Convert.ToString(dataRow["AdmissionNumber"])
                            });
                        }
                    }
                }
                // On success the list may be empty, but it is never null.
                return new ResponseHostelStudentGuardian
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objHostelStudentGuardianList
                };
            }
            catch (Exception ex)
            {
                new StackTrace();
                // Failure shape matches the other methods: code "0", the exception message, and a
                // null responseObject.
                return new ResponseHostelStudentGuardian
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// Returns the students linked to a staff member in a branch, for issuing gate passes,
        /// through the GatePass procedure named below. It returns a smaller set of fields than
        /// SearchHostelStudentGuardian, plus HostelName.
        /// </summary>
        public CommonClass.ResponseClass<HostelStudentGuardian> SearchHostelStudentForGatePass(HostelStudentGuardian objHostelStudentGuardian)
        {
            // The response is created before the try block so the catch can fill in and return the
            // same instance.
            CommonClass.ResponseClass<BO.HostelStudentGuardian> objResponse = new CommonClass.ResponseClass<HostelStudentGuardian>();
            try
            {
                Hashtable objHashtable = new Hashtable();
                var Setting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                CommandExecutor executor = new CommandExecutor((string)Setting["ConnectionString"], true);
                DataSet dataSet = new DataSet();
                string[] strTableNames = { "Appointment" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                // Staff and branch ids are read from the search object itself; this method takes
                // no Common parameter.
                spParameters.Add("@StaffId", DbType.Int32, objHostelStudentGuardian.StaffID, ParameterDirection.Input);
                spParameters.Add("@BranchId", DbType.Int32, objHostelStudentGuardian.BranchID, ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                executor.ExecuteDataSet(CommandType.StoredProcedure, "[GatePass].[sp_SearchHostelStudentForGatePassForGalbelia]", dataSet, strTableNames, spParameters);
                string responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                var objHostelStudentGuardianList = new List<BO.HostelStudentGuardian>();
                if (dataSet != null)
                {
                    if (dataSet.Tables.Count == 1)
                    {
                        foreach (DataRow dataRow in dataSet.Tables[0].Rows)
                        {
                            // Only StudentMasterId uses Convert.ToInt32, so a NULL in that column
                            // is the one value here that turns a successful query into a code "0"
                            // response.
                            objHostelStudentGuardianList.Add(new BO.HostelStudentGuardian
                            {
                                RoomNo = Convert.ToString(dataRow["RoomNo"]),
                                HostelName = Convert.ToString(dataRow["HostelName"]),
                                AdmissionNumber = Convert.ToString(dataRow["AdmissionNumber"]),
                                ImagePath = Convert.ToString(dataRow["ImagePath"]),
                                Address1 = Convert.ToString(dataRow["AddressLine1"]),
                                DisplayBranchName = Convert.ToString(dataRow["DisplayBranchName"]),
                                SectionName = Convert.ToString(dataRow["SectionName"]),
                                StudentMasterId = Convert.ToInt32(dataRow["StudentMasterId"]),
                                StudentName = Convert.ToString(dataRow["StudentName"]),
                                FatherName = Convert.ToString(dataRow["FatherName"]),
                                Gender = Convert.ToString(dataRow["Gender"]),
                                MobileNo = Convert.ToString(dataRow["MobileNo"]),
                                ClassName = Convert.ToString(dataRow["ClassMasterName"]),
                                Address = Convert.ToString(dataRow["Address"]),
                            });
                        }
                    }
                }
                // Code and message come from the procedure's outputs even when the single-table
                // check skipped mapping, so responseCode can report success alongside an empty
                // list.
                objResponse.responseCode = responseCode;
                objResponse.responseMessage = responseMessage;
                objResponse.responseObject = objHostelStudentGuardianList;
                return objResponse;
            }
            catch (Exception ex)
            {
                new StackTrace();
                // Returns the same response object with code "0", the exception message, and a
                // null responseObject.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
        }

    }
}
