/*
 * Runs stored procedures for alumni registrations and alumni events, and turns each result into a
 * ResponseAlumniRegistrationBO. That response carries the @Rcode and @Rmessage output parameters,
 * converted to strings, plus any returned rows mapped to AlumniRegistrationBO objects. Every
 * method builds its own CommandExecutor from the "ConnectionString" entry of the application-level
 * "Setting" Hashtable, read through HttpContext.Current, so calls need a live request context.
 * Each method catches every exception and returns a response with code "0" instead of throwing.
 * Callers normally reach one shared instance through _getInstance.
 */
using BusinessLayer.VALRIVEX.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Web;

namespace BusinessLayer.VALRIVEX.API
{
    public class AlumniRegistration
    {
        /// <summary>
        /// Backing field for _getInstance; it stays null until the first read of that property and
        /// is then reused for the life of the application domain.
        /// </summary>
        private static AlumniRegistration objAlumniRegistration;

        /// <summary>
        /// The methods below each declare a local list with this same name, so their results go
        /// into the returned response and not into this field.
        /// </summary>
        public List<AlumniRegistrationBO> objAlumniRegistrationBOList = new List<AlumniRegistrationBO>();

        #region Constructors

        public AlumniRegistration()
        {
        }



        #endregion
        #region Methods

        /// <summary>
        /// Lazily creates the shared instance on first access and returns the same object on every
        /// later read; the methods keep their state in locals, so they do not depend on which
        /// instance is used.
        /// </summary>
        public static AlumniRegistration _getInstance
        {
            get
            {
                if (objAlumniRegistration == null)
                {
                    objAlumniRegistration = new AlumniRegistration();
                }
                return objAlumniRegistration;
            }
        }



        /// <summary>
        /// Fetches registrations filtered by Status and BranchId, both sent as strings, and maps
        /// every row of the single result table into an AlumniRegistrationBO inside the response.
        /// </summary>
        public ResponseAlumniRegistrationBO GetAlumniRegistration(AlumniRegistrationBO objAlumniRegistrationBO)
        {

            ResponseAlumniRegistrationBO objResponse = null;
            try
            {
                Hashtable ht = new Hashtable();
                // A missing "Setting" entry or connection string makes this cast or lookup throw,
                // and the catch below returns that exception's message with code "0".
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                // The first result set of the procedure is loaded into a DataTable named
                // "AlumniMaster"; only its position, Tables[0], is used afterwards.
                string[] tableName = new string[] { "AlumniMaster" };
                SpParameters sqlParams = new SpParameters(dal.RdbmsType.SqlServer);
                sqlParams.Add("@Status", DbType.String, objAlumniRegistrationBO.Status, ParameterDirection.Input);
                sqlParams.Add("@BranchId", DbType.String, objAlumniRegistrationBO.BranchId, ParameterDirection.Input);
                // Output parameters are declared before execution so the procedure can set them;
                // their values are read only after ExecuteDataSet returns.
                sqlParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sqlParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetAlumniRegistration", ds, tableName, sqlParams);
                string responseCode = Convert.ToString(sqlParams.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(sqlParams.GetOutputParamValue("@Rmessage"));
                List<AlumniRegistrationBO> objAlumniRegistrationBOList = new List<AlumniRegistrationBO>();
                if (ds != null)
                {
                    // Rows are mapped only when the procedure returns exactly one result set; zero
                    // or several tables fall to the "table not found" branch, and no rows are
                    // returned.
                    if (ds.Tables.Count == 1)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Columns are read by name, so a renamed or missing column throws and
                            // ends in the catch. Text columns pass through Convert.ToString, which
                            // turns DBNull into an empty string, while a DBNull BranchID makes
                            // Convert.ToInt32 throw.
                            objAlumniRegistrationBOList.Add(new AlumniRegistrationBO()
                            {
                                Alumni_Reg_ID = Convert.ToString(dr["Alumni_Reg_ID"]),
                                BranchId = Convert.ToInt32(dr["BranchID"]),
                                AdmNo = Convert.ToString(dr["AdmNo"]),
                                PassoutYear = Convert.ToString(dr["PassoutYear"]),
                                PassoutClass = Convert.ToString(dr["PassoutClass"]),
                                PassoutSection = Convert.ToString(dr["PassoutSection"]),
                                Name = Convert.ToString(dr["Name"]),
                                FName = Convert.ToString(dr["FName"]),
                                MName = Convert.ToString(dr["MName"]),
                                GenderID = Convert.ToString(dr["GenderID"]),
                                GenderName = Convert.ToString(dr["GenderName"]),
                                DOB = Convert.ToString(dr["DOB"]),
                                Email = Convert.ToString(dr["Email"]),
                                MobileNo = Convert.ToString(dr["MobileNo"]),
                                TelResidence = Convert.ToString(dr["TelResidence"]),
                                TelOffice = Convert.ToString(dr["TelOffice"]),
                                PresentOccupation = Convert.ToString(dr["PresentOccupation"]),
                                Designation = Convert.ToString(dr["Designation"]),
                                ResidentialAddress = Convert.ToString(dr["ResidentialAddress"]),
                                OfficialAddress = Convert.ToString(dr["OfficialAddress"]),
                                AcademicAchievements = Convert.ToString(dr["AcademicAchievements"]),
                                OtherAchievements = Convert.ToString(dr["OtherAchievements"]),
                                ProfileImage = Convert.ToString(dr["ProfileImage"]),
                                Username = Convert.ToString(dr["Username"]),
                                Status = Convert.ToString(dr["Status"]),

                            });
                        }
                        // RecordCount is the raw row count of the table, so it always matches the
                        // number of objects added to the list.
                        objResponse = new ResponseAlumniRegistrationBO()
                        {
                            RecordCount = ds.Tables[0].Rows.Count,
                            responseCode = responseCode,
                            responseMessage = responseMessage,
                            responseObject = objAlumniRegistrationBOList,
                        };

                    }
                    else
                    {
                        // Uses the same code "0" as the exception path, so callers cannot tell a
                        // wrong table count from a failure by the code alone.
                        objResponse = new ResponseAlumniRegistrationBO()
                        {
                            RecordCount = 0,
                            responseCode = "0",
                            responseMessage = "table not found",
                            responseObject = null,
                        };
                    }

                }
            }
            catch (Exception ex)
            {
                var st = new StackTrace();
                // RecordCount keeps its default here; only the code, the exception text and a null
                // responseObject are set.
                objResponse = new ResponseAlumniRegistrationBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
            }
            return objResponse;
        }

        /// <summary>
        /// Changes the status of one registration and reports only the procedure's code and
        /// message; RecordCount and responseObject are left at their defaults on success.
        /// </summary>
        public ResponseAlumniRegistrationBO UpdateAlumniRegistrationStatus(AlumniRegistrationBO objAlumniRegistrationBO)
        {
            try
            {
                Hashtable ht = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                SpParameters sqlParams = new SpParameters(dal.RdbmsType.SqlServer);
                sqlParams.Add("@Status", DbType.String, objAlumniRegistrationBO.Status, ParameterDirection.Input);
                // The registration id is sent as a string, matching the string form in which
                // GetAlumniRegistration reads Alumni_Reg_ID.
                sqlParams.Add("@Alumni_Reg_ID", DbType.String, objAlumniRegistrationBO.Alumni_Reg_ID, ParameterDirection.Input);
                sqlParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sqlParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDBQuery runs the procedure without reading a result set, so any rows the
                // procedure returns are not used here.
                objCommandExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "UpdateAlumniRegistrationStatus", sqlParams);
                string responseCode = Convert.ToString(sqlParams.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(sqlParams.GetOutputParamValue("@Rmessage"));
                ResponseAlumniRegistrationBO objResponse = new ResponseAlumniRegistrationBO()
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                };
                return objResponse;
            }
            catch (Exception ex)
            {
                var st = new StackTrace();
               
                // Any failure, such as a missing setting or a database error, is reported as code
                // "0" with the exception message instead of being thrown.
                ResponseAlumniRegistrationBO objResponse = new ResponseAlumniRegistrationBO()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null,
                };
                return objResponse;
            }
            
        }
        /// <summary>
        /// Sends one stored procedure for four actions chosen by Action, matched case-insensitively
        /// through ToLower: get, save, update and status. Each branch adds the same eleven input
        /// parameters, with DBNull in the ones that action does not use. A null Action throws on
        /// ToLower and ends in the catch. An unmatched Action adds no input parameters at all, only
        /// the two outputs.
        /// </summary>
        public ResponseAlumniRegistrationBO GetSaveUpdateAlumniEvent(AlumniRegistrationBO objAlumniRegistrationBO)
        {
            ResponseAlumniRegistrationBO objResponse = null;
            DataSet ds = new DataSet();
            string responseMessage = "";
            string responseCode = "";
            // Names the first result set "EventList"; it is read back as Tables[0].
            string[] tname = new string[] { "EventList" };
            try
            {
                Hashtable ht = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                SpParameters sqlParams = new SpParameters(dal.RdbmsType.SqlServer);


                if (objAlumniRegistrationBO.Action.ToLower() == "get")
                {
                    // A get request filters only by branch; all event fields and the status go to
                    // the procedure as DBNull.
                    sqlParams.Add("@Action", DbType.String, objAlumniRegistrationBO.Action, ParameterDirection.Input);
                    sqlParams.Add("@BranchId", DbType.Int32, objAlumniRegistrationBO.BranchId, ParameterDirection.Input);
                    sqlParams.Add("@EventId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sqlParams.Add("@EventYear", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sqlParams.Add("@EventName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sqlParams.Add("@Des", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sqlParams.Add("@Date", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sqlParams.Add("@Time", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sqlParams.Add("@Fee", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sqlParams.Add("@Attachment", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sqlParams.Add("@Status", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objAlumniRegistrationBO.Action.ToLower() == "save")
                {
                    // A save request creates an event, so EventId and Status are DBNull and the
                    // event fields come from the business object.
                    sqlParams.Add("@Action", DbType.String, objAlumniRegistrationBO.Action, ParameterDirection.Input);
                    sqlParams.Add("@BranchId", DbType.Int32, objAlumniRegistrationBO.BranchId, ParameterDirection.Input);
                    sqlParams.Add("@EventId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sqlParams.Add("@Status", DbType.String, DBNull.Value, ParameterDirection.Input);

                    sqlParams.Add("@EventYear", DbType.String, objAlumniRegistrationBO.EventYear, ParameterDirection.Input);
                    sqlParams.Add("@EventName", DbType.String, objAlumniRegistrationBO.EventName, ParameterDirection.Input);
                    sqlParams.Add("@Des", DbType.String, objAlumniRegistrationBO.Des, ParameterDirection.Input);
                    sqlParams.Add("@Fee", DbType.String, objAlumniRegistrationBO.Fee, ParameterDirection.Input);
                    if (!string.IsNullOrEmpty(objAlumniRegistrationBO.Date))
                    {
                        // The caller sends the date as day-month-year, and it is rewritten as
                        // year-month-day before it is passed as a string. For example,
                        // "09-04-2023" becomes "2023-04-09". Text that does not match "dd-MM-yyyy"
                        // throws FormatException, which the catch reports as "table not found".
                        DateTime sqlDate = DateTime.ParseExact(objAlumniRegistrationBO.Date, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        sqlParams.Add("@Date", DbType.String, sqlDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        // An empty or null Date is sent as DBNull instead of being parsed, which
                        // avoids the ParseExact exception.
                        sqlParams.Add("@Date", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                   
                    sqlParams.Add("@Time", DbType.String, objAlumniRegistrationBO.Time, ParameterDirection.Input);
                    sqlParams.Add("@Attachment", DbType.String, objAlumniRegistrationBO.Attachment, ParameterDirection.Input);
                }
                else if (objAlumniRegistrationBO.Action.ToLower() == "update")
                {
                    // An update request carries the same fields as save, plus the EventId of the
                    // event to change; Status stays DBNull here as well.
                    sqlParams.Add("@Action", DbType.String, objAlumniRegistrationBO.Action, ParameterDirection.Input);
                    sqlParams.Add("@EventId", DbType.Int32, objAlumniRegistrationBO.EventId, ParameterDirection.Input);
                    sqlParams.Add("@BranchId", DbType.Int32, objAlumniRegistrationBO.BranchId, ParameterDirection.Input);
                    sqlParams.Add("@Status", DbType.String, DBNull.Value, ParameterDirection.Input);

                    sqlParams.Add("@EventYear", DbType.String, objAlumniRegistrationBO.EventYear, ParameterDirection.Input);
                    sqlParams.Add("@EventName", DbType.String, objAlumniRegistrationBO.EventName, ParameterDirection.Input);
                    sqlParams.Add("@Des", DbType.String, objAlumniRegistrationBO.Des, ParameterDirection.Input);
                    sqlParams.Add("@Fee", DbType.String, objAlumniRegistrationBO.Fee, ParameterDirection.Input);
                    if (!string.IsNullOrEmpty(objAlumniRegistrationBO.Date))
                    {
                        // Uses the same day-month-year to year-month-day conversion as the save
                        // branch, so both actions accept the same input format.
                        DateTime sqlDate = DateTime.ParseExact(objAlumniRegistrationBO.Date, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        sqlParams.Add("@Date", DbType.String, sqlDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        sqlParams.Add("@Date", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    
                    sqlParams.Add("@Time", DbType.String, objAlumniRegistrationBO.Time, ParameterDirection.Input);
                    sqlParams.Add("@Attachment", DbType.String, objAlumniRegistrationBO.Attachment, ParameterDirection.Input);
                }
                else if (objAlumniRegistrationBO.Action.ToLower() == "status")
                {
                    // A status request identifies the event by BranchId and EventId and sends only
                    // the new Status; every descriptive field is DBNull.
                    sqlParams.Add("@Action", DbType.String, objAlumniRegistrationBO.Action, ParameterDirection.Input);
                    sqlParams.Add("@BranchId", DbType.Int32, objAlumniRegistrationBO.BranchId, ParameterDirection.Input);
                    sqlParams.Add("@EventId", DbType.Int32, objAlumniRegistrationBO.EventId, ParameterDirection.Input);
                    sqlParams.Add("@EventYear", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sqlParams.Add("@EventName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sqlParams.Add("@Des", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sqlParams.Add("@Date", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sqlParams.Add("@Time", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sqlParams.Add("@Fee", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sqlParams.Add("@Attachment", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sqlParams.Add("@Status", DbType.String, objAlumniRegistrationBO.Status, ParameterDirection.Input);
                }

                // The output parameters are added after the branch so that every action, including
                // an unmatched one, gets @Rcode and @Rmessage.
                sqlParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sqlParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetUpdateSaveAlumniEvent", ds, tname, sqlParams);
                responseCode = Convert.ToString(sqlParams.GetOutputParamValue("@Rcode"));
                responseMessage = Convert.ToString(sqlParams.GetOutputParamValue("@Rmessage"));
                List<AlumniRegistrationBO> objAlumniRegistrationBOList = new List<AlumniRegistrationBO>();
                // Reads Tables[0] for every action, so the procedure must return at least one
                // result set even for save, update and status. With none, the index throws and the
                // catch replaces the whole response.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        objAlumniRegistrationBOList.Add(new AlumniRegistrationBO()
                        {
                            EventId = Convert.ToInt32(dr["Alumni_Event_ID"]),
                            BranchId = Convert.ToInt32(dr["BranchID"]),
                            EventYear = Convert.ToString(dr["EventYear"]),
                            BranchName = Convert.ToString(dr["BranchName"]),
                            EventName = Convert.ToString(dr["EventName"]),
                            Des = Convert.ToString(dr["Des"]),
                            Date = dr["Date"] == DBNull.Value || dr["Date"] == null ? (string)null : Convert.ToDateTime(dr["Date"]).ToString("dd-MM-yyyy"),
                            Time = Convert.ToString(dr["Time"]),
                            Fee = Convert.ToString(dr["Fee"]),
                            Attachment = Convert.ToString(dr["Attachment"]),
                            Status = Convert.ToString(dr["Status"]),
                        });
                    }
                }
                // When the table has no rows, the response still carries the procedure's code and
                // message, with RecordCount 0 and an empty list rather than null.
                objResponse = new ResponseAlumniRegistrationBO()
                {
                    RecordCount = ds.Tables[0].Rows.Count,
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objAlumniRegistrationBOList,
                };

            }
            catch (Exception)
            {
                // The exception is discarded, so every failure reports "table not found" with code
                // "0", whether it came from a bad date, a null Action, a missing result set or a
                // database error.
                objResponse = new ResponseAlumniRegistrationBO()
                {
                    RecordCount = 0,
                    responseCode = "0",
                    responseMessage = "table not found",
                    responseObject = null,
                };
            }
            // objResponse is assigned on both the success path and the catch path, so this method
            // never returns null.
            return objResponse;

        }


        #endregion
    }
}
