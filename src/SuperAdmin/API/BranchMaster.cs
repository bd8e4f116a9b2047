/*
 * Reads and writes school branch records through SuperAdmin stored procedures and wraps each
 * outcome in a ResponseBranchMaster. Every public method follows the same path. It pulls the
 * connection string from the application-level "Setting" hashtable and builds an SpParameters list
 * ending with the @Rcode and @Rmessage outputs. It then runs one procedure, copies those outputs
 * into responseCode and responseMessage, and maps any result rows into BO objects. Any exception,
 * whether from the database call, a badly formatted date string or a column conversion, is caught
 * and returned as responseCode "0" with the exception message and a null responseObject. Dates go
 * to callers as dd-MM-yyyy strings and are sent to the database as yyyy-MM-dd.
 */
using BusinessLayer.SuperAdmin.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;

using System.Data;
using System.Globalization;
using System.Web;
using BusinessLayer.CommonClass;
namespace BusinessLayer.SuperAdmin.API
{
    /// <summary>
    /// Each method builds its own CommandExecutor, DataSet and parameter list per call, so calls
    /// share no database state; the only instance state is the three list properties below.
    /// </summary>
    public class BranchMaster
    {
        /// <summary>
        /// Public, so callers may create instances directly as well as through _getInstance; the
        /// constructor does no setup.
        /// </summary>
        public BranchMaster()
        {

        }
        /// <summary>
        /// Backing field for _getInstance; it stays null until that property is first read.
        /// </summary>
        private static BranchMaster branchmaster;
        /// <summary>
        /// Creates the shared instance on first access and returns that same object on every later
        /// read, so list properties written by one call stay on the object seen by the next caller.
        /// </summary>
        public static BranchMaster _getInstance
        {
            get
            {
                if (branchmaster == null)
                {
                    branchmaster = new BranchMaster();
                }
                return branchmaster;
            }
        }
        /// <summary>
        /// GetDeleteBranchMasterList declares a local list with this same name, which hides this
        /// property inside that method.
        /// </summary>
        List<BO.BranchMaster> objBranchList { get; set; }
        /// <summary>
        /// GETAllBranchListSessionWise and GetAssignedAsUrgentBranchesforAppUpdate assign a new
        /// empty list here on each call, while GETBranchListSessionWise works on a local of the
        /// same name instead.
        /// </summary>
        List<BusinessLayer.SuperAdmin.BO.BranchList> objBranchList2 { get; set; }
        /// <summary>
        /// Set to a new empty list by the same two methods that reset objBranchList2;
        /// GETBranchListSessionWise uses its own local list of this name.
        /// </summary>
        List<SessionList> objSessionList { get; set; }


        public ResponseBranchMaster GetDeleteBranchMasterList(BO.BranchMaster objBranchMaster)
        {
            try
            {
                // HttpContext.Current is only set while an HTTP request is being served; outside a
                // request, or when the "Setting" entry is missing, this line or the next throws
                // and the catch returns code "0".
                Hashtable setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCmd = new CommandExecutor((string)setting["ConnectionString"], true);
                DataSet ds = new DataSet();
                // Labels the result table for ExecuteDataSet; the mapping below reads the table by
                // index, Tables[0], not by this name.
                string[] tblNames = { "AppAccess" };
                SpParameters sp = new SpParameters();
                sp.Add("@Action", DbType.String, objBranchMaster.Action, ParameterDirection.Input);
                sp.Add("@BranchId", DbType.Int32, objBranchMaster.BranchId, ParameterDirection.Input);
                sp.Add("@SchoolId", DbType.Int32, objBranchMaster.SchoolId, ParameterDirection.Input);
                sp.Add("@InsertedUserID", DbType.Int32, objBranchMaster.InsertedUserID, ParameterDirection.Input);
                // The address comes from CommonMethods.GetIPAddress rather than from
                // objBranchMaster, so the caller's object cannot set it.
                sp.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // @Rcode and @Rmessage are output parameters. Their results are read after
                // execution through GetOutputParamValue; the 0 and empty string given here are
                // only the values sent in.
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCmd.ExecuteDataSet(CommandType.StoredProcedure, "SuperAdmin.SP_GETDelBranchList", ds, tblNames, sp);
                // Convert.ToString turns the Int16 code into text, so 1 becomes "1"; a null output
                // becomes an empty string.
                var responseCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                var responseMessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                List<BO.BranchMaster> objBranchList = new List<BO.BranchMaster>();
                // Rows are mapped only when exactly one table came back; with zero tables or
                // several tables the list stays empty.
                if (ds != null && ds.Tables.Count == 1)
                {
                    // Each column is read by name, so a missing column throws and fails the whole
                    // call. Convert.ToString gives an empty string for a DBNull cell, but
                    // Convert.ToInt32, ToBoolean and ToDateTime throw on DBNull. A null in CityId,
                    // SameTimeExamResult, ProjectStartdate or any other int, bool or date column
                    // therefore ends in the catch with code "0".
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Both dates are formatted as dd-MM-yyyy, the same pattern
                        // SaveUpdateBranch parses, so a fetched record can be posted back without
                        // reformatting; for example, a stored ProjectStartdate of 2021-03-05
                        // becomes "05-03-2021". Username and Password are copied straight from the
                        // row.
                        objBranchList.Add(new BO.BranchMaster()
                        {
                            BranchId = Convert.ToInt32(dr["BranchMasterId"]),
                            BranchName = Convert.ToString(dr["BranchName"]),
                            BranchCode = Convert.ToString(dr["BranchCode"]),
                            CityId = Convert.ToInt32(dr["CityId"]),
                            CityName = Convert.ToString(dr["CityName"]),
                            StateId = Convert.ToInt32(dr["StateMasterId"]),
                            StateName = Convert.ToString(dr["StateName"]),
                            CountryId = Convert.ToInt32(dr["CountryMasterId"]),
                            CountryName = Convert.ToString(dr["CountryName"]),
                            SocityName = Convert.ToString(dr["SocityName"]),
                            AffilatedBy = Convert.ToString(dr["AffilatedBy"]),
                            AffilatedById = Convert.ToInt32(dr["AffilatedById"]),
                            EmailId = Convert.ToString(dr["EmailId"]),
                            WebsiteUrl = Convert.ToString(dr["WebsiteUrl"]),
                            BranchLogo = Convert.ToString(dr["BranchLogo"]),
                            MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                            MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                            LandlineNo = Convert.ToString(dr["LandlineNo"]),
                            Pincode = Convert.ToString(dr["Pincode"]),
                            AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                            AddressLine2 = Convert.ToString(dr["AddressLine2"]),
                            IsActive = Convert.ToInt32(dr["IsActive"]),
                            IsDefaultBranch = Convert.ToInt32(dr["IsDefaultBranch"]),
                            RegistrationNumber = Convert.ToString(dr["RegistrationNumber"]),
                            ReceiptNumberSequence = Convert.ToString(dr["ReceiptNumberSequence"]),
                            AdmissionNumberSequence = Convert.ToString(dr["AdmissionNumberSequence"]),
                            SameTimeExamResult = Convert.ToBoolean(dr["SameTimeExamResult"]),
                            WebURL = Convert.ToString(dr["WebURL"]),
                            RegistrationNumberSequence = Convert.ToString(dr["RegistrationNumberSequence"]),
                            DirectorName = Convert.ToString(dr["DirectorName"]),
                            DirectorContact = Convert.ToString(dr["DirectorContact"]),
                            PrincipalName = Convert.ToString(dr["PrincipalName"]),
                            PrincipalContact = Convert.ToString(dr["PrincipalContact"]),
                            ReferredBy = Convert.ToString(dr["ReferredBy"]),
                            ProjectStartdate = Convert.ToDateTime(dr["ProjectStartdate"]).ToString("dd-MM-yyyy"),
                            ClientType = Convert.ToString(dr["ClientType"]),
                            ClientTypeName = Convert.ToString(dr["ClientTypeName"]),
                            PlanId = Convert.ToInt32(dr["PlanId"]),
                            PlanName = Convert.ToString(dr["PlanName"]),
                            MobileAppStatus = Convert.ToBoolean(dr["MobileAppStatus"]),
                            MobileAppSMSStatus = Convert.ToBoolean(dr["MobileAppSMSStatus"]),
                            ERPSMSStatus = Convert.ToBoolean(dr["ERPSMSStatus"]),
                            MobileAppStartDate = Convert.ToDateTime(dr["MobileAppStartDate"]).ToString("dd-MM-yyyy"),
                            SchoolId = Convert.ToInt32(dr["SchoolId"]),
                            Username = Convert.ToString(dr["Username"]),
                            Password = Convert.ToString(dr["Password"]),
                        });

                    }
                }


                // RecordCount reads Tables[0] outside the one-table check. It counts the first
                // table's rows even when the list was left empty, and it throws into the catch
                // when the procedure returned no table at all.
                var objAPIResponse = new ResponseBranchMaster
                {
                    RecordCount = ds.Tables[0].Rows.Count,
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objBranchList
                };
                return objAPIResponse;
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
                // The failure response leaves RecordCount at its default and responseObject null;
                // the message is the raw exception text.
                var objAPIResponse = new ResponseBranchMaster
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
                return objAPIResponse;
            }
        }
        /// <summary>
        /// Inserts or updates one branch through SuperAdmin.SP_AddUpdateBranch. Which of the two
        /// happens is decided by the procedure, which receives BranchId as an input-output value.
        /// This method returns only the procedure's code and message, never the saved record.
        /// </summary>
        public ResponseBranchMaster SaveUpdateBranch(BO.BranchMaster objBranchMaster)
        {
            ResponseBranchMaster objAPI = null;
            try
            {
                Hashtable setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCmd = new CommandExecutor((string)setting["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tblNames = { "ClassMasterMaster" };
                SpParameters sp = new SpParameters();
                sp.Add("@SchoolId", DbType.Int32, objBranchMaster.SchoolId, ParameterDirection.Input);
                // Sent as InputOutput so the procedure can write a branch id back into it; that
                // value is read after execution into BANKId.
                sp.Add("@BranchId", DbType.Int32, objBranchMaster.BranchId, ParameterDirection.InputOutput);
                sp.Add("@BranchName", DbType.String, objBranchMaster.BranchName, ParameterDirection.Input);
                sp.Add("@BranchCode", DbType.String, objBranchMaster.BranchCode, ParameterDirection.Input);
                sp.Add("@CityId", DbType.Int32, objBranchMaster.CityId, ParameterDirection.Input);
                sp.Add("@MobileNo1", DbType.String, objBranchMaster.MobileNo1, ParameterDirection.Input);
                sp.Add("@MobileNo2", DbType.String, objBranchMaster.MobileNo2, ParameterDirection.Input);
                sp.Add("@LandlineNo", DbType.String, objBranchMaster.LandlineNo, ParameterDirection.Input);
                sp.Add("@Pincode", DbType.String, objBranchMaster.Pincode, ParameterDirection.Input);
                sp.Add("@AddressLine1", DbType.String, objBranchMaster.AddressLine1, ParameterDirection.Input);
                sp.Add("@AddressLine2", DbType.String, objBranchMaster.AddressLine2, ParameterDirection.Input);
                sp.Add("@SocityName", DbType.String, objBranchMaster.SocityName, ParameterDirection.Input);
                sp.Add("@AffilatedBy", DbType.String, objBranchMaster.AffilatedBy, ParameterDirection.Input);
                sp.Add("@Email", DbType.String, objBranchMaster.EmailId, ParameterDirection.Input);
                sp.Add("@WebsiteUrl", DbType.String, objBranchMaster.WebsiteUrl, ParameterDirection.Input);
                sp.Add("@BranchLogo", DbType.String, objBranchMaster.BranchLogo, ParameterDirection.Input);
                sp.Add("@RegistrationNumber", DbType.String, objBranchMaster.RegistrationNumber, ParameterDirection.Input);
                sp.Add("@ReceiptNumberSequence", DbType.String, objBranchMaster.ReceiptNumberSequence, ParameterDirection.Input);
                sp.Add("@AdmissionNumberSequence", DbType.String, objBranchMaster.AdmissionNumberSequence, ParameterDirection.Input);
                // Flags are passed as DbType.Boolean, matching how the read methods load
                // SameTimeExamResult and the three status columns with Convert.ToBoolean.
                sp.Add("@SameTimeExamResult", DbType.Boolean, objBranchMaster.SameTimeExamResult, ParameterDirection.Input);
                sp.Add("@WebURL", DbType.String, objBranchMaster.WebURL, ParameterDirection.Input);
                sp.Add("@RegistrationNumberSequence", DbType.String, objBranchMaster.RegistrationNumberSequence, ParameterDirection.Input);
                sp.Add("@DirectorName", DbType.String, objBranchMaster.DirectorName, ParameterDirection.Input);
                sp.Add("@DirectorContact", DbType.String, objBranchMaster.DirectorContact, ParameterDirection.Input);
                sp.Add("@PrincipalName", DbType.String, objBranchMaster.PrincipalName, ParameterDirection.Input);
                sp.Add("@PrincipalContact", DbType.String, objBranchMaster.PrincipalContact, ParameterDirection.Input);
                sp.Add("@ReferredBy", DbType.String, objBranchMaster.ReferredBy, ParameterDirection.Input);
                // The date is sent only when the caller filled it in; a null or empty
                // ProjectStartdate leaves @ProjectStartdate out of the parameter list entirely. A
                // non-empty value must match dd-MM-yyyy: "05-03-2021" is parsed and sent as
                // "2021-03-05", while "2021-03-05" makes ParseExact throw FormatException, which
                // the catch returns as code "0".
                if (!String.IsNullOrEmpty(objBranchMaster.ProjectStartdate))
                {
                    var oDateTimeFrom = System.DateTime.ParseExact(objBranchMaster.ProjectStartdate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    // The value goes out as a yyyy-MM-dd string typed DbType.String, not as a
                    // DateTime.
                    sp.Add("@ProjectStartdate", DbType.String, oDateTimeFrom.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                sp.Add("@ClientType", DbType.String, objBranchMaster.ClientType, ParameterDirection.Input);
                sp.Add("@PlanName", DbType.String, objBranchMaster.PlanName, ParameterDirection.Input);
                sp.Add("@MobileAppStatus", DbType.Boolean, objBranchMaster.MobileAppStatus, ParameterDirection.Input);
                sp.Add("@MobileAppSMSStatus", DbType.Boolean, objBranchMaster.MobileAppSMSStatus, ParameterDirection.Input);
                sp.Add("@ERPSMSStatus", DbType.Boolean, objBranchMaster.ERPSMSStatus, ParameterDirection.Input);
                // Follows the same rule as ProjectStartdate: the parameter is omitted when empty,
                // otherwise the value is parsed from dd-MM-yyyy and sent as yyyy-MM-dd.
                if (!String.IsNullOrEmpty(objBranchMaster.MobileAppStartDate))
                {
                    var oDateTimeFrom = System.DateTime.ParseExact(objBranchMaster.MobileAppStartDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    sp.Add("@MobileAppStartDate", DbType.String, oDateTimeFrom.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                // InsertedUserID is sent as DbType.String here, whereas GetDeleteBranchMasterList
                // sends it as DbType.Int32.
                sp.Add("@InsertedUserID", DbType.String, objBranchMaster.InsertedUserID, ParameterDirection.Input);
                sp.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDBQuery runs the procedure without filling a DataSet, so only the output
                // parameters bring results back.
                objCmd.ExecuteDBQuery(CommandType.StoredProcedure, "SuperAdmin.SP_AddUpdateBranch", sp);
                var responseCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                var responseMessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                // Reads the id the procedure left in the InputOutput parameter; this value is not
                // copied into the response.
                var BANKId = Convert.ToString(sp.GetOutputParamValue("@BranchId"));
                objAPI = new ResponseBranchMaster();
                objAPI.responseCode = responseCode;
                objAPI.responseMessage = responseMessage;
                // responseObject stays null on success as well, so callers learn the outcome only
                // from responseCode and responseMessage.
                objAPI.responseObject = null;
            }





            catch (Exception ex)
            {
                // Any failure lands here, including a date string rejected by either ParseExact
                // call, and is reported as code "0" with the exception text.
                objAPI = new ResponseBranchMaster();

                objAPI.responseCode = "0";
                objAPI.responseMessage = ex.Message;
                objAPI.responseObject = null;
                return objAPI;





            }
            // Reached only when the try block finished without throwing; it returns the response
            // built from the procedure's outputs.
            return objAPI;
        }
        /// <summary>
        /// Serves two lookups from SuperAdmin.GETBranchListSessionWise, chosen by Action compared
        /// case-insensitively. With "getbranch", rows become BO.BranchList items; with "session",
        /// rows become BO.SessionList items. Either list is wrapped inside a single
        /// BO.BranchMaster, in its BranchList or SessionList property, so responseObject holds one
        /// element rather than one per row.
        /// </summary>
        public ResponseBranchMaster GETBranchListSessionWise(BO.BranchMaster objBranchMaster)
        {
            ResponseBranchMaster objAPI = null;
            try
            {
                Hashtable setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCmd = new CommandExecutor((string)setting["ConnectionString"], true);
                DataSet ds = new DataSet();
                // Two table names are supplied, yet every mapping step below requires the result
                // to hold exactly one table.
                string[] tblNames = { "SessionList", "BranchList" };
                SpParameters sp = new SpParameters();
                sp.Add("@Action", DbType.String, objBranchMaster.Action, ParameterDirection.Input);
                sp.Add("@Session", DbType.String, objBranchMaster.Session, ParameterDirection.Input);
                sp.Add("@SchoolId", DbType.Int32, objBranchMaster.SchoolId, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCmd.ExecuteDataSet(CommandType.StoredProcedure, "SuperAdmin.GETBranchListSessionWise", ds, tblNames, sp);
                var responseCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                var responseMessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.SuperAdmin.BO.BranchList> objBranchList2 = new List<BO.BranchList>();
                List<SessionList> objSessionList = new List<BO.SessionList>();

                // ds was assigned a new DataSet above and is never reassigned, so this check holds
                // and the method returns from inside it.
                if (ds != null)
                {

                    // ToLower on a null Action throws NullReferenceException, which the catch
                    // reports as code "0". With "GetBranch" in any casing and a single result
                    // table, each row becomes a BO.BranchList that also carries its Session
                    // column.
                    if (ds.Tables.Count == 1 && objBranchMaster.Action.ToLower() == "getbranch")
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objBranchList2.Add(new BO.BranchList()
                            {
                                BranchId = Convert.ToInt32(dr["BranchMasterId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                Session = Convert.ToString(dr["Session"]),
                                BranchCode = Convert.ToString(dr["BranchCode"]),
                                CityId = Convert.ToInt32(dr["CityId"]),
                                CityName = Convert.ToString(dr["CityName"]),
                                StateId = Convert.ToInt32(dr["StateMasterId"]),
                                StateName = Convert.ToString(dr["StateName"]),
                                CountryId = Convert.ToInt32(dr["CountryMasterId"]),
                                CountryName = Convert.ToString(dr["CountryName"]),
                                SocityName = Convert.ToString(dr["SocityName"]),
                                AffilatedBy = Convert.ToString(dr["AffilatedBy"]),
                                AffilatedById = Convert.ToInt32(dr["AffilatedById"]),
                                EmailId = Convert.ToString(dr["EmailId"]),
                                WebsiteUrl = Convert.ToString(dr["WebsiteUrl"]),
                                BranchLogo = Convert.ToString(dr["BranchLogo"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                LandlineNo = Convert.ToString(dr["LandlineNo"]),
                                Pincode = Convert.ToString(dr["Pincode"]),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                AddressLine2 = Convert.ToString(dr["AddressLine2"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                IsDefaultBranch = Convert.ToInt32(dr["IsDefaultBranch"]),
                                RegistrationNumber = Convert.ToString(dr["RegistrationNumber"]),
                                ReceiptNumberSequence = Convert.ToString(dr["ReceiptNumberSequence"]),
                                AdmissionNumberSequence = Convert.ToString(dr["AdmissionNumberSequence"]),
                                SameTimeExamResult = Convert.ToBoolean(dr["SameTimeExamResult"]),
                                WebURL = Convert.ToString(dr["WebURL"]),
                                RegistrationNumberSequence = Convert.ToString(dr["RegistrationNumberSequence"]),
                                DirectorName = Convert.ToString(dr["DirectorName"]),
                                DirectorContact = Convert.ToString(dr["DirectorContact"]),
                                PrincipalName = Convert.ToString(dr["PrincipalName"]),
                                PrincipalContact = Convert.ToString(dr["PrincipalContact"]),
                                ReferredBy = Convert.ToString(dr["ReferredBy"]),
                                ProjectStartdate = Convert.ToDateTime(dr["ProjectStartdate"]).ToString("dd-MM-yyyy"),
                                ClientType = Convert.ToString(dr["ClientType"]),
                                ClientTypeName = Convert.ToString(dr["ClientTypeName"]),
                                PlanId = Convert.ToInt32(dr["PlanId"]),
                                PlanName = Convert.ToString(dr["PlanName"]),
                                MobileAppStatus = Convert.ToBoolean(dr["MobileAppStatus"]),
                                MobileAppSMSStatus = Convert.ToBoolean(dr["MobileAppSMSStatus"]),
                                ERPSMSStatus = Convert.ToBoolean(dr["ERPSMSStatus"]),
                                MobileAppStartDate = Convert.ToDateTime(dr["MobileAppStartDate"]).ToString("dd-MM-yyyy"),
                                SchoolId = Convert.ToInt32(dr["SchoolId"]),
                                Username = Convert.ToString(dr["Username"]),
                                Password = Convert.ToString(dr["Password"]),
                            });

                        }
                    }
                    // With Action "session", each row contributes only its session value, giving
                    // one BO.SessionList per row in row order.
                    if (ds.Tables.Count == 1 && objBranchMaster.Action.ToLower() == "session")
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objSessionList.Add(new BO.SessionList()
                            {
                                Session = Convert.ToString(dr["session"]),

                            });


                        }
                    }

                    // objList ends up with at most one element, since Action cannot match both
                    // "session" and "getbranch". With any other Action, or a result holding more
                    // than one table, it stays empty.
                    List<BO.BranchMaster> objList = new List<BO.BranchMaster>();
                    if (ds.Tables.Count == 1 && objBranchMaster.Action.ToLower() == "session")
                    {
                        objList.Add(new BO.BranchMaster()
                        {
                            SessionList = objSessionList,
                        });

                    }
                    if (ds.Tables.Count == 1 && objBranchMaster.Action.ToLower() == "getbranch")
                    {
                        objList.Add(new BO.BranchMaster()
                        {

                            BranchList = objBranchList2,
                        });

                    }

                    objAPI = new ResponseBranchMaster();
                    // RecordCount is the row count of the first table, not the size of objList.
                    // Three session rows give RecordCount 3 while objList holds one wrapper, and
                    // an unmatched Action can still yield a non-zero count with an empty objList.
                    // A result with no table at all makes this line throw into the catch.
                    objAPI.RecordCount = ds.Tables[0].Rows.Count;
                    objAPI.responseCode = responseCode;
                    objAPI.responseMessage = responseMessage;
                    objAPI.responseObject = objList;

                    return objAPI;
                }

            }





            catch (Exception ex)
            {
                // On failure the caller gets code "0", the exception message and no RecordCount.
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
                objAPI = new ResponseBranchMaster();

                objAPI.responseCode = "0";
                objAPI.responseMessage = ex.Message;
                objAPI.responseObject = null;
                return objAPI;
            }
            return objAPI;
        }


        public ResponseBranchMaster GETAllBranchListSessionWise(BO.BranchMaster objBranchMaster)
        {
            ResponseBranchMaster objAPI = null;
            try
            {
                Hashtable setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCmd = new CommandExecutor((string)setting["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tblNames = { "BranchList" };
                SpParameters sp = new SpParameters();

                sp.Add("@Session", DbType.String, objBranchMaster.Session, ParameterDirection.Input);

                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCmd.ExecuteDataSet(CommandType.StoredProcedure, "SuperAdmin.GetBranchBySession", ds, tblNames, sp);
                var responseCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                var responseMessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                // These two lines overwrite the instance properties with empty lists on every
                // call; on the shared _getInstance object this replaces whatever an earlier call
                // left there.
                objBranchList2 = new List<BO.BranchList>();
                objSessionList = new List<BO.SessionList>();

                if (ds != null)
                {


                    List<BO.BranchMaster> objList = new List<BO.BranchMaster>();

                    // The id is read from a column named BranchId, where GetDeleteBranchMasterList
                    // and GETBranchListSessionWise use BranchMasterId. Convert.ToInt32 throws if
                    // that cell is DBNull, while the four string columns turn DBNull into empty
                    // strings. Tables[0] is read without a count check, so a result with no table
                    // also throws here.
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        objList.Add(new BO.BranchMaster()
                        {
                            BranchId = Convert.ToInt32(dr["BranchId"]),

                            BranchName = Convert.ToString(dr["Branchname"]),
                            DisplayBranchName = Convert.ToString(dr["DisplayBranchName"]),
                            Session = Convert.ToString(dr["Session"]),
                            AddressLine1 = Convert.ToString(dr["AddressLine1"]),


                        }); ;

                    }


                    // Rows are returned directly here, one BO.BranchMaster per row, so RecordCount
                    // equals objList.Count.
                    objAPI = new ResponseBranchMaster();
                    objAPI.RecordCount = ds.Tables[0].Rows.Count;
                    objAPI.responseCode = responseCode;
                    objAPI.responseMessage = responseMessage;
                    objAPI.responseObject = objList;

                    return objAPI;
                }

            }





            catch (Exception ex)
            {
                // Any failure, such as a DBNull BranchId or a missing column, returns code "0"
                // with the exception message.
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
                objAPI = new ResponseBranchMaster();

                objAPI.responseCode = "0";
                objAPI.responseMessage = ex.Message;
                objAPI.responseObject = null;
                return objAPI;
            }
            return objAPI;
        }


        /// <summary>
        /// Sends Action and AppId to SuperAdmin.GetAssignedAsUrgentBranchesforAppUpdate and maps
        /// the returned rows with the same five columns as GETAllBranchListSessionWise. AppId is
        /// passed as DbType.String.
        /// </summary>
        public ResponseBranchMaster GetAssignedAsUrgentBranchesforAppUpdate(BO.BranchMaster objBranchMaster)
        {
            ResponseBranchMaster objAPI = null;
            try
            {
                Hashtable setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCmd = new CommandExecutor((string)setting["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tblNames = { "BranchList" };
                SpParameters sp = new SpParameters();
                sp.Add("@Action", DbType.String, objBranchMaster.Action, ParameterDirection.Input);
                sp.Add("@AppId", DbType.String, objBranchMaster.AppId, ParameterDirection.Input);
               
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCmd.ExecuteDataSet(CommandType.StoredProcedure, "SuperAdmin.GetAssignedAsUrgentBranchesforAppUpdate", ds, tblNames, sp);
                var responseCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                var responseMessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                // As in GETAllBranchListSessionWise, this resets the shared instance's list
                // properties; neither list is read later in this method.
                objBranchList2 = new List<BO.BranchList>();
                objSessionList = new List<BO.SessionList>();

                if (ds != null)
                {


                    List<BO.BranchMaster> objList = new List<BO.BranchMaster>();
                    
                    // Tables[0] is read without a table-count check, so a procedure that returns
                    // no result set makes this throw IndexOutOfRangeException, and the catch
                    // answers with code "0".
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        objList.Add(new BO.BranchMaster()
                        {
                            BranchId = Convert.ToInt32(dr["BranchId"]),

                            BranchName = Convert.ToString(dr["Branchname"]),
                            DisplayBranchName = Convert.ToString(dr["DisplayBranchName"]),
                            Session = Convert.ToString(dr["Session"]),
                            AddressLine1 = Convert.ToString(dr["AddressLine1"]),


                        }); ;

                    }


                    // RecordCount and objList.Count match, because every row of the first table
                    // becomes exactly one element.
                    objAPI = new ResponseBranchMaster();
                    objAPI.RecordCount = ds.Tables[0].Rows.Count;
                    objAPI.responseCode = responseCode;
                    objAPI.responseMessage = responseMessage;
                    objAPI.responseObject = objList;

                    return objAPI;
                }

            }

            catch (Exception ex)
            {
                // The failure response leaves RecordCount at its default and carries the exception
                // message as text.
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
                objAPI = new ResponseBranchMaster();

                objAPI.responseCode = "0";
                objAPI.responseMessage = ex.Message;
                objAPI.responseObject = null;
                return objAPI;
            }
            return objAPI;
        }


    }


}
