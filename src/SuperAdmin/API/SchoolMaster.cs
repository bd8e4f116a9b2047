/*
 * Sends create, update, lookup, list and status-change requests for company (school) records to
 * the SQL Server stored procedure SuperAdmin.AddUpdateGetCompanyMaster_TestingPurpose, and turns
 * its first result table into a ResponseSchoolMasterBO. SaveUpdateGetSchool chooses the parameter
 * values from the request's Action string and the items in its schoolMasterList, then runs the
 * procedure through CommandExecutor. It reads the output code and message, and maps each result
 * row to a SchoolMasterList. The connection string comes from ASP.NET application state, so the
 * method needs a live HttpContext. Any exception is caught and returned as responseCode "0" with
 * the exception text, so callers never see a throw.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.SuperAdmin.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Net.Http;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Configuration;
using System.Xml.Serialization;
namespace BusinessLayer.SuperAdmin.API
{
    public class SchoolMaster
    {

        /// <summary>
        /// Backing field for _getInstance; it is static, so every caller in the application domain
        /// shares the one instance.
        /// </summary>
        static SchoolMaster schoolmaster;
        /// <summary>
        /// Creates the instance on the first read and returns that same object on later reads. The
        /// class keeps no per-request fields that SaveUpdateGetSchool relies on.
        /// </summary>
        public static SchoolMaster _getInstance
        {
            get
            {
                if (schoolmaster == null)
                {
                    schoolmaster = new SchoolMaster();
                }
                return schoolmaster;
            }
        }

        /// <summary>
        /// SaveUpdateGetSchool builds a local list with this same name and returns it inside the
        /// response, so it never assigns this property.
        /// </summary>
        public List<SchoolMasterList> objSchoolMasterList { get; set; }
        public ResponseSchoolMasterBO SaveUpdateGetSchool(SchoolMasterBO objSchoolMasterBO)
        {
            ResponseSchoolMasterBO objResponseSchoolMasterBO = new ResponseSchoolMasterBO();
            // Everything up to the response mapping runs inside this try, so a missing setting, a
            // bad cast, a failed procedure call or an absent result column all end in the catch
            // below.
            try
            {
                // Filled by ExecuteDataSet. Only Tables[0] is read afterwards.
                DataSet objDataSet = new DataSet();
                DataTable dt = new DataTable();
                Hashtable hashTableSetting = new Hashtable();
                // Application["Setting"] must hold a Hashtable with a "ConnectionString" entry.
                // Outside a web request HttpContext.Current is null, and this line throws into the
                // catch.
                hashTableSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor commandExecutor = new CommandExecutor((string)hashTableSetting["ConnectionString"], true);
                DataSet ds = new DataSet();
                // The table-name array is handed to ExecuteDataSet with the data set. The result
                // is later read by index 0, not by this name.
                string[] table = { "Student Master" };
                // Parameters are collected in the order added, and the @Action value goes in first
                // for every branch.
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objSchoolMasterBO.Action, ParameterDirection.Input);
                // These defaults are what gets sent when schoolMasterList is empty. Strings go as
                // "" and ints as 0, not DBNull.
                string CompanyCode = "";
                string CompanyName = "";
                string Location = "";
                string PermanentAddress = "";
                string MobileNo = "";
                string AdminImage = "";
                string CompanyLogo = "";
                string SchoolImg = "";
                string Description = "";
                string Password = "";
                string UserName = "";
                string AppAccessDisplayName = "";
                string LoginStatus = "";
                string IsActive = "";
                int CreatedBy = 0;
                int CompanyMasterId = 0;




                // For save, the CompanyMasterId carried on the item is ignored; the branch below
                // always sends DBNull for it.
                if (objSchoolMasterBO.Action.ToLower() == "save")
                {


                    // Each pass overwrites the locals, so with several items only the last one's
                    // values reach the procedure. A null list throws here and is caught.
                    foreach (var item in objSchoolMasterBO.schoolMasterList)
                    {
                        CompanyCode = item.CompanyCode;
                        CompanyName = item.CompanyName;

                        AdminImage = item.AdminImage;
                        MobileNo = item.MobileNo;
                        CompanyLogo = item.CompanyLogo;
                        SchoolImg = item.SchoolImg;

                        Description = item.Description;
                        Location = item.Location;
                        PermanentAddress = item.PermanentAddress;
                        Password = item.Password;
                        UserName = item.UserName;
                        AppAccessDisplayName = item.AppAccessDisplayName;
                        LoginStatus = item.LoginStatus;
                        IsActive = item.IsActive;
                        CreatedBy = item.CreatedBy;



                    }
                    // Sent as DBNull on save, unlike update, which passes the item's id.
                    objSpParameters.Add("@CompanyMasterId", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                    objSpParameters.Add("@CompanyCode", DbType.String, CompanyCode, ParameterDirection.Input);
                    objSpParameters.Add("@CompanyName", DbType.String, CompanyName, ParameterDirection.Input);
                    objSpParameters.Add("@MobileNo", DbType.String, MobileNo, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, CreatedBy, ParameterDirection.Input);


                    objSpParameters.Add("@AdminImage", DbType.String, AdminImage, ParameterDirection.Input);
                    objSpParameters.Add("@CompanyLogo", DbType.String, CompanyLogo, ParameterDirection.Input);
                    objSpParameters.Add("@SchoolImg", DbType.String, SchoolImg, ParameterDirection.Input);
                    objSpParameters.Add("@Description", DbType.String, Description, ParameterDirection.Input);
                    objSpParameters.Add("@Location", DbType.String, Location, ParameterDirection.Input);
                    objSpParameters.Add("@PermanentAddress", DbType.String, PermanentAddress, ParameterDirection.Input);
                    // Maps the text status to an int flag. "Active", "ACTIVE" and "active" all
                    // give 1; any other text such as "Inactive" or "" gives 0. A null IsActive
                    // throws on ToLower and ends in the catch.
                    if (IsActive.ToLower() == "active")
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);

                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);

                    }
                    // The password is passed as received; this method does no hashing or checking
                    // of its own.
                    objSpParameters.Add("@Password", DbType.String, Password, ParameterDirection.Input);
                    objSpParameters.Add("@UserName", DbType.String, UserName, ParameterDirection.Input);
                    // Uses the same rule as IsActive: only text equal to "active", ignoring case,
                    // becomes 1, and anything else becomes 0.
                    if (LoginStatus.ToLower() == "active")
                    {
                        objSpParameters.Add("@loginStatus", DbType.Int32, 1, ParameterDirection.Input);

                    }
                    else
                    {
                        objSpParameters.Add("@loginStatus", DbType.Int32, 0, ParameterDirection.Input);

                    }
                    objSpParameters.Add("@AppAccessDisplayName", DbType.String, AppAccessDisplayName, ParameterDirection.Input);
                    // @ipAddress is filled from CommonMethods.GetIPAddress for every action,
                    // including the read-only ones.
                    objSpParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);




                }
                else if (objSchoolMasterBO.Action.ToLower() == "update")
                {


                    // Same last-item-wins copy as the save branch, with CompanyMasterId also read
                    // so the procedure can target an existing row.
                    foreach (var item in objSchoolMasterBO.schoolMasterList)
                    {
                        CompanyCode = item.CompanyCode;
                        CompanyName = item.CompanyName;

                        AdminImage = item.AdminImage;
                        MobileNo = item.MobileNo;
                        CompanyLogo = item.CompanyLogo;
                        SchoolImg = item.SchoolImg;

                        Description = item.Description;
                        Location = item.Location;
                        PermanentAddress = item.PermanentAddress;
                        Password = item.Password;
                        UserName = item.UserName;
                        AppAccessDisplayName = item.AppAccessDisplayName;
                        LoginStatus = item.LoginStatus;
                        IsActive = item.IsActive;
                        CreatedBy = item.CreatedBy;
                        CompanyMasterId = item.CompanyMasterId;



                    }
                    // Sends the item's id. If the list is empty the id stays 0.
                    objSpParameters.Add("@CompanyMasterId", DbType.Int32, CompanyMasterId, ParameterDirection.Input);

                    objSpParameters.Add("@CompanyCode", DbType.String, CompanyCode, ParameterDirection.Input);
                    objSpParameters.Add("@CompanyName", DbType.String, CompanyName, ParameterDirection.Input);
                    objSpParameters.Add("@MobileNo", DbType.String, MobileNo, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, CreatedBy, ParameterDirection.Input);


                    objSpParameters.Add("@AdminImage", DbType.String, AdminImage, ParameterDirection.Input);
                    objSpParameters.Add("@CompanyLogo", DbType.String, CompanyLogo, ParameterDirection.Input);
                    objSpParameters.Add("@SchoolImg", DbType.String, SchoolImg, ParameterDirection.Input);
                    objSpParameters.Add("@Description", DbType.String, Description, ParameterDirection.Input);
                    objSpParameters.Add("@Location", DbType.String, Location, ParameterDirection.Input);
                    objSpParameters.Add("@PermanentAddress", DbType.String, PermanentAddress, ParameterDirection.Input);
                    // Same "active" to 1, else 0 mapping as the save branch; a null status throws
                    // into the catch.
                    if (IsActive.ToLower() == "active")
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);

                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);

                    }
                    objSpParameters.Add("@Password", DbType.String, Password, ParameterDirection.Input);
                    objSpParameters.Add("@UserName", DbType.String, UserName, ParameterDirection.Input);
                    // LoginStatus follows the same rule; for example "Inactive" gives 0.
                    if (LoginStatus.ToLower() == "active")
                    {
                        objSpParameters.Add("@loginStatus", DbType.Int32, 1, ParameterDirection.Input);

                    }
                    else
                    {
                        objSpParameters.Add("@loginStatus", DbType.Int32, 0, ParameterDirection.Input);

                    }
                    objSpParameters.Add("@AppAccessDisplayName", DbType.String, AppAccessDisplayName, ParameterDirection.Input);
                    objSpParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);


                }

                else if (objSchoolMasterBO.Action.ToLower() == "getbyschoolid")
                {


                    // Only CompanyMasterId is taken from the items; with several items the last id
                    // wins, and an empty list leaves it 0.
                    foreach (var item in objSchoolMasterBO.schoolMasterList)
                    {
                        CompanyMasterId = item.CompanyMasterId;
                    }
                    objSpParameters.Add("@CompanyMasterId", DbType.Int32, CompanyMasterId, ParameterDirection.Input);

                    // Every data field is DBNull for this lookup, so only the id and @ipAddress
                    // carry values.
                    objSpParameters.Add("@CompanyCode", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CompanyName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@MobileNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);


                    objSpParameters.Add("@AdminImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CompanyLogo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SchoolImg", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Description", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Location", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PermanentAddress", DbType.String, DBNull.Value, ParameterDirection.Input);

                    // Status flags are sent as DBNull here, not 0, so the procedure receives no
                    // status value.
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);


                    objSpParameters.Add("@Password", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@UserName", DbType.String, DBNull.Value, ParameterDirection.Input);

                    objSpParameters.Add("@loginStatus", DbType.Int32, DBNull.Value, ParameterDirection.Input);


                    objSpParameters.Add("@AppAccessDisplayName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);

                }
                else if (objSchoolMasterBO.Action.ToLower() == "get")
                {

                    // The list action reads nothing from schoolMasterList, so the list may be
                    // empty but must not be null.
                    objSpParameters.Add("@CompanyMasterId", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                    objSpParameters.Add("@CompanyCode", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CompanyName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@MobileNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);


                    objSpParameters.Add("@AdminImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CompanyLogo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SchoolImg", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Description", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Location", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PermanentAddress", DbType.String, DBNull.Value, ParameterDirection.Input);

                    // As in the id lookup, both status flags are DBNull rather than a 0 or 1
                    // value.
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);


                    objSpParameters.Add("@Password", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@UserName", DbType.String, DBNull.Value, ParameterDirection.Input);

                    objSpParameters.Add("@loginStatus", DbType.Int32, DBNull.Value, ParameterDirection.Input);


                    objSpParameters.Add("@AppAccessDisplayName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);


                }
                else if (objSchoolMasterBO.Action.ToLower() == "changestatus")
                {
                    // Only IsActive and CompanyMasterId are read, and the last item's values win
                    // when there are several.
                    foreach (var item in objSchoolMasterBO.schoolMasterList)
                    {

                        IsActive = item.IsActive;
                        CompanyMasterId = item.CompanyMasterId;

                    }
                    // The row to change is identified only by this id; 0 is sent if no item was
                    // supplied.
                    objSpParameters.Add("@CompanyMasterId", DbType.Int32, CompanyMasterId, ParameterDirection.Input);

                    objSpParameters.Add("@CompanyCode", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CompanyName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@MobileNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);


                    objSpParameters.Add("@AdminImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CompanyLogo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SchoolImg", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Description", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Location", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PermanentAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // The new status follows the save rule: "active" in any case gives 1, and
                    // every other value gives 0.
                    if (IsActive.ToLower() == "active")
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);

                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);

                    }


                    objSpParameters.Add("@Password", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@UserName", DbType.String, DBNull.Value, ParameterDirection.Input);

                    // Login status is DBNull here, so this action sends only the IsActive flag as
                    // a status value.
                    objSpParameters.Add("@loginStatus", DbType.Int32, DBNull.Value, ParameterDirection.Input);


                    objSpParameters.Add("@AppAccessDisplayName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);

                }
                // Output parameters are added after the branch-specific ones. Their initial values
                // (0 and "") are only placeholders until the procedure runs.
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure's result sets are written into objDataSet. This blocks until the
                // database call finishes or throws.
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SuperAdmin.AddUpdateGetCompanyMaster_TestingPurpose", objDataSet, table, objSpParameters); ;
                // Outputs can only be read after the execute call. Convert.ToString turns a null
                // result into an empty string.
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));


                // This local list is what ends up in the response; it is separate from the
                // objSchoolMasterList property.
                List<SchoolMasterList> objSchoolMasterList = new List<SchoolMasterList>();
                if (objDataSet != null)
                {
                    // If the procedure returns no result set, Tables[0] throws and the catch
                    // reports the error message.
                    if (objDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow objDataRow in objDataSet.Tables[0].Rows)
                        {
                            // Each row needs every column named here. A missing column, or a
                            // DBNull in CompanyMasterId or CreatedBy, makes Convert.ToInt32 or the
                            // indexer throw, and the whole call becomes a "0" response. Password
                            // is not read back, and IsActive and LoginStatus are returned as the
                            // column's text form, not remapped to "active".
                            objSchoolMasterList.Add(new SchoolMasterList()
                            {
                                CompanyMasterId = Convert.ToInt32(objDataRow["CompanyMasterId"]),
                                CompanyCode = Convert.ToString(objDataRow["CompanyCode"]),
                                CompanyName = Convert.ToString(objDataRow["CompanyName"]),
                                MobileNo = Convert.ToString(objDataRow["MobileNo"]),
                                CreatedBy = Convert.ToInt32(objDataRow["CreatedBy"]),
                                AdminImage = Convert.ToString(objDataRow["AdminImage"]),
                                CompanyLogo = Convert.ToString(objDataRow["CompanyLogo"]),
                                Location = Convert.ToString(objDataRow["Location"]),
                                PermanentAddress = Convert.ToString(objDataRow["PermanentAddress"]),
                                IsActive = Convert.ToString(objDataRow["IsActive"]),
                                CreatedOn = Convert.ToString(objDataRow["CreatedOn"]),
                                AppAccessDisplayName = Convert.ToString(objDataRow["AppAccessDisplayName"]),
                                LoginStatus = Convert.ToString(objDataRow["LoginStatus"]),
                                UserName = Convert.ToString(objDataRow["UserName"]),
                                SchoolImg = Convert.ToString(objDataRow["SchoolImg"]),
                                Description = Convert.ToString(objDataRow["Description"])

                            });
                        }
                        // All mapped rows go into a single SchoolMasterBO, so responseObject
                        // always has exactly one element. For example, three rows give one
                        // SchoolMasterBO holding three SchoolMasterList items.
                        List<SchoolMasterBO> objSchoolMasterBOList = new List<SchoolMasterBO>();
                        objSchoolMasterBOList.Add(new SchoolMasterBO()
                        {
                            schoolMasterList = objSchoolMasterList
                        });

                        // The procedure's own code and message are passed through only when rows
                        // came back.
                        objResponseSchoolMasterBO.responseCode = responseCode;
                        objResponseSchoolMasterBO.responseMessage = responseMessage;
                        // RecordCount matches the row count, for example 3 when three rows were
                        // returned.
                        objResponseSchoolMasterBO.RecordCount = objDataSet.Tables[0].Rows.Count;
                        objResponseSchoolMasterBO.responseObject = objSchoolMasterBOList;



                    }
                    else
                    {
                        // With an empty result, the procedure's @Rcode and @Rmessage are replaced
                        // by this fixed message and code "0", and responseObject is left unset. A
                        // successful save or status change that returns no rows is reported this
                        // way too.
                        objResponseSchoolMasterBO.responseMessage = "Recorc not exist in database";
                        objResponseSchoolMasterBO.RecordCount = 0;
                        objResponseSchoolMasterBO.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                // Code "0" is also used by the empty-result branch, so only the message separates
                // a failure from an empty result. RecordCount and responseObject keep their
                // default values.
                objResponseSchoolMasterBO.responseCode = "0";
                objResponseSchoolMasterBO.responseMessage = ex.Message;
            }


            // One response object is returned on every path: rows, no rows, or caught exception.
            return objResponseSchoolMasterBO;
        }
    }

}
