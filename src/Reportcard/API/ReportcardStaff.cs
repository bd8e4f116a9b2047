/*
 * Reads and saves report-card staff records through two SQL Server stored procedures. Both methods
 * take the connection string from a Hashtable kept in application state under "Setting", so they
 * need a live ASP.NET request. Each method adds @Rcode and @Rmessage output parameters, runs its
 * procedure through CommandExecutor, and packs those outputs with a staff list into a
 * ResponseReportcardStaff. An exception is never passed on to the caller; it becomes a response
 * with code "0" and the exception text. One shared instance is handed out through a static
 * property that creates it on first use.
 */
#region NameSpaces
using BusinessLayer.CommonClass;
using BusinessLayer.Reportcard.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Web;
using static BusinessLayer.CommonClass.CommonMethods;
#endregion
namespace BusinessLayer.Reportcard.API
{
    public class ReportcardStaff : Common
    {
        #region Private Properties

        /// <summary>
        /// Holds the single shared instance; it stays null until _getInstance is first read.
        /// </summary>
        private static ReportcardStaff reportcardStaff;
        private List<BusinessLayer.Reportcard.BO.ReportcardStaff> objReportcardStaffList { get; set; }
        public static ReportcardStaff _getInstance
        {
            get
            {
                // Creates the instance on the first read, and every later read returns that same
                // object.
                if (reportcardStaff == null)
                {
                    reportcardStaff = new ReportcardStaff();
                }
                return reportcardStaff;
            }
        }


        #endregion
        #region Public Methods
        /// <summary>
        /// Fetches staff rows or carries out another action on them. objCommon.Action and the staff
        /// id are passed to SP_GETDelReportcardStaffList, and the procedure decides what each
        /// action value does. The result is the procedure's code and message plus any rows it
        /// returns, mapped to staff objects.
        /// </summary>
        public ResponseReportcardStaff GetDeleteReportcardStaffList(BusinessLayer.Reportcard.BO.ReportcardStaff objReportcardStaff, BusinessLayer.Reportcard.BO.Common objCommon)
        {
            try
            {
                // If there is no current request, or the setting is missing, this line throws, and
                // the catch below returns code "0".
                CommandExecutor objCommandExecutor = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet dsReturn = new DataSet();
                // Name given to the one result table this method expects back.
                string[] TbNamesstr = { "StaffMaster" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@Action", DbType.String, objCommon.Action, ParameterDirection.Input);
                spParameters.Add("@ReportCardStaffMasterId", DbType.Int32, objReportcardStaff.ReportcardStaffId, ParameterDirection.Input);
                // The procedure fills this Int16 output. It is read back and turned into a string,
                // so callers compare text such as "0".
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETDelReportcardStaffList", dsReturn, TbNamesstr, spParameters);
                string responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.Reportcard.BO.ReportcardStaff> objReportcardStaffList = new List<BusinessLayer.Reportcard.BO.ReportcardStaff>();
                if (dsReturn != null)
                {
                    // Rows are mapped only when exactly one table comes back. With no table, or
                    // with more than one, the list stays empty, but the code and message are still
                    // returned, for example after an action that sends back no rows.
                    if (dsReturn.Tables.Count == 1)
                    {
                        foreach (DataRow drBanner in dsReturn.Tables[0].Rows)
                        {
                            // Only JoiningDate, the document paths, the document ids and MobileNo2
                            // are checked for DBNull. A DBNull in any Int32 column without that
                            // check, such as GenderId or CityId, makes Convert.ToInt32 throw, and
                            // the whole call ends in the catch with code "0". A DBNull in an
                            // unchecked string column becomes an empty string. JoiningDate is
                            // written as two-digit day, two-digit month and four-digit year, the
                            // same pattern SaveUpdateReportcardStaff parses, so a value read here
                            // can be sent back unchanged.
                            objReportcardStaffList.Add(new BusinessLayer.Reportcard.BO.ReportcardStaff()
                            {
                                ReportcardStaffId = Convert.ToInt32(drBanner["ReportcardStaffMasterId"]),
                                ReportcardStaffName = Convert.ToString(drBanner["ReportcardStaffName"]),
                                ReportcardStaffCode = Convert.ToString(drBanner["ReportcardStaffCode"]),
                                JoiningDate = drBanner["JoiningDate"] is DBNull ? "" : Convert.ToDateTime(drBanner["JoiningDate"]).ToString("dd-MM-yyyy"),
                                ImagePath = Convert.ToString(drBanner["ImagePath"] is DBNull ? "" : drBanner["ImagePath"]),
                                AadharPath = Convert.ToString(drBanner["AAdharPath"] is DBNull ? "" : drBanner["AAdharPath"]),
                                OtherDocPath = Convert.ToString(drBanner["OtherDocPath"] is DBNull ? "" : drBanner["OtherDocPath"]),
                                PanPath = Convert.ToString(drBanner["PanPath"] is DBNull ? "" : drBanner["PanPath"]),
                                AadharNoId = Convert.ToInt32(drBanner["AadharId"] is DBNull ? 0 : drBanner["AadharId"]),
                                PanNoId = Convert.ToInt32(drBanner["PanId"] is DBNull ? 0 : drBanner["PanId"]),
                                OtherDocumentId = Convert.ToInt32(drBanner["OtherDocId"] is DBNull ? 0 : drBanner["OtherDocId"]),
                                IsActive = Convert.ToInt32(drBanner["IsActive"]),
                                MobileNo1 = Convert.ToString(drBanner["MobileNo1"]),
                                MobileNo2 = Convert.ToString(drBanner["MobileNo2"] is DBNull ? "" : drBanner["MobileNo2"]),
                                AddressLine1 = Convert.ToString(drBanner["AddressLine1"]),
                                AddressLine2 = Convert.ToString(drBanner["AddressLine2"]),
                                AadharNo = Convert.ToString(drBanner["AadharNo"]),
                                PanNo = Convert.ToString(drBanner["PanNo"]),
                                OtherDocumentName = Convert.ToString(drBanner["OtherDocument"]),
                                GenderId = Convert.ToInt32(drBanner["GenderId"]),
                                Gender = Convert.ToString(drBanner["Gender"]),
                                Country = Convert.ToString(drBanner["CountryName"]),
                                CountryId = Convert.ToInt32(drBanner["CountryMasterId"]),
                                State = Convert.ToString(drBanner["StateName"]),
                                StateId = Convert.ToInt32(drBanner["StateMasterId"]),
                                City = Convert.ToString(drBanner["CityName"]),
                                CityId = Convert.ToInt32(drBanner["CityId"]),
                                HaveAppacces = Convert.ToInt32(drBanner["HaveAppacces"]),
                                EmergencyMobileNo = Convert.ToString(drBanner["EmergencyMobileNo"]),
                                StaffCategoryId = Convert.ToInt32(drBanner["StaffCategoryId"]),
                                StaffCategory = Convert.ToString(drBanner["StaffCategory"])
                            });

                        }

                    }
                }

                // responseObject is never null on this path; it may be an empty list.
                return new ResponseReportcardStaff { responseCode = responseCode, responseMessage = responseMessage, responseObject = objReportcardStaffList };
            }
            catch (Exception ex)
            {
                // Any failure, whether in the connection, the procedure or a row conversion, gives
                // code "0", the exception message and a null list, and discards the rows mapped
                // before it.
                return new ResponseReportcardStaff { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }

        /// <summary>
        /// Sends every field of one staff record to SP_AddUpdateReportcardStaff, which decides
        /// whether to insert or update. The call returns the procedure's code and message and a
        /// one-element list that holds only the staff id the procedure sends back.
        /// </summary>
        public ResponseReportcardStaff SaveUpdateReportcardStaff(BusinessLayer.Reportcard.BO.ReportcardStaff objReportcardStaff, BusinessLayer.Reportcard.BO.Common objCommon)
        {
            ResponseReportcardStaff responseReportcard = null;
            try
            {
                CommandExecutor objCommandExecutor = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                // This parameter is both input and output, so the procedure can send back the id
                // of the record it saved, which is read after execution.
                spParameters.Add("@ReportcardStaffId", DbType.Int32, objReportcardStaff.ReportcardStaffId, ParameterDirection.InputOutput);
                spParameters.Add("@ReportcardStaffName", DbType.String, objReportcardStaff.ReportcardStaffName, ParameterDirection.Input);
                spParameters.Add("@ReportcardStaffCode", DbType.String, objReportcardStaff.ReportcardStaffCode, ParameterDirection.Input);
                spParameters.Add("@GenderId", DbType.Int32, objReportcardStaff.GenderId, ParameterDirection.Input);
                spParameters.Add("@CityId", DbType.Int32, objReportcardStaff.CityId, ParameterDirection.Input);
                spParameters.Add("@MobileNo1", DbType.String, objReportcardStaff.MobileNo1, ParameterDirection.Input);
                spParameters.Add("@MobileNo2", DbType.String, objReportcardStaff.MobileNo2, ParameterDirection.Input);
                spParameters.Add("@AddressLine1", DbType.String, objReportcardStaff.AddressLine1, ParameterDirection.Input);
                spParameters.Add("@AddressLine2", DbType.String, objReportcardStaff.AddressLine2, ParameterDirection.Input);
                spParameters.Add("@ProfilePic", DbType.String, objReportcardStaff.ProfilePic, ParameterDirection.Input);
                spParameters.Add("@AadharNo", DbType.String, objReportcardStaff.AadharNo, ParameterDirection.Input);
                spParameters.Add("@PanNo", DbType.String, objReportcardStaff.PanNo, ParameterDirection.Input);
                // These three document ids are int properties but are declared as DbType.String.
                spParameters.Add("@AadharId", DbType.String, objReportcardStaff.AadharNoId, ParameterDirection.Input);
                spParameters.Add("@PanId", DbType.String, objReportcardStaff.PanNoId, ParameterDirection.Input);
                spParameters.Add("@OtherId", DbType.String, objReportcardStaff.OtherDocumentId, ParameterDirection.Input);
                spParameters.Add("@AadharPath", DbType.String, objReportcardStaff.AadharPath, ParameterDirection.Input);
                spParameters.Add("@PanPath", DbType.String, objReportcardStaff.PanPath, ParameterDirection.Input);
                spParameters.Add("@OtherDocPath", DbType.String, objReportcardStaff.OtherDocPath, ParameterDirection.Input);
                spParameters.Add("@OtherDocumentName", DbType.String, objReportcardStaff.OtherDocumentName, ParameterDirection.Input);
                // A non-empty JoiningDate must match dd-MM-yyyy exactly, or ParseExact throws
                // FormatException. That happens before the procedure runs, so nothing is saved and
                // the catch returns code "0". A valid value is reformatted as yyyy-MM-dd text. A
                // null or empty value is sent as DBNull.
                if (!string.IsNullOrEmpty(objReportcardStaff.JoiningDate))
                {
                    DateTime dates = DateTime.ParseExact(objReportcardStaff.JoiningDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    spParameters.Add("@JoiningDate", DbType.String, dates.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    spParameters.Add("@JoiningDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                spParameters.Add("@EmergencyMobileNo", DbType.String, objReportcardStaff.EmergencyMobileNo, ParameterDirection.Input);
                spParameters.Add("@StaffCategoryId", DbType.Int32, objReportcardStaff.StaffCategoryId, ParameterDirection.Input);
                spParameters.Add("@InsertedUserID", DbType.Int32, objCommon.InsertedUserID, ParameterDirection.Input);
                // Records the request's IP address alongside the user id for the procedure.
                spParameters.Add("@IPAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Runs the procedure without reading a result set; only the output parameters
                // carry results back.
                objCommandExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SP_AddUpdateReportcardStaff", spParameters);
                string responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                // The returned id is read as text and then converted. If it comes back empty,
                // Convert.ToInt32 throws FormatException and the caller gets code "0", even though
                // the procedure has already run.
                string ReportcardStaffId = Convert.ToString(spParameters.GetOutputParamValue("@ReportcardStaffId"));
                List<BusinessLayer.Reportcard.BO.ReportcardStaff> objReportcardStaffList = new List<Reportcard.BO.ReportcardStaff>();
                objReportcardStaffList.Add(new Reportcard.BO.ReportcardStaff { ReportcardStaffId = Convert.ToInt32(ReportcardStaffId) });
                responseReportcard = new ResponseReportcardStaff();
                responseReportcard.responseCode = responseCode;
                responseReportcard.responseMessage = responseMessage;
                responseReportcard.responseObject = objReportcardStaffList;
                return responseReportcard;

            }
            catch (Exception ex)
            {
                // As in the list method, every exception becomes code "0" with its message and a
                // null responseObject, so callers must check the code before using the list.
                responseReportcard = new ResponseReportcardStaff();
                responseReportcard.responseCode = "0";
                responseReportcard.responseMessage = ex.Message;
                responseReportcard.responseObject = null;
                return responseReportcard;
            }
        }

        #endregion
    }
}
