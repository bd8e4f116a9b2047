/*
 * Reads and writes staff records through three stored procedures and turns each call's output code
 * and message into a ResponseStaff. The list method runs one procedure that returns three result
 * sets. It joins the second and third sets onto each staff row in memory, which builds per-staff
 * branch and access-type lists plus flattened display strings. The two save methods pack branch
 * and access-type lists into table-valued parameters, convert dd-MM-yyyy input dates to
 * yyyy-MM-dd, and read the staff id back from an input-output parameter. Each method takes its
 * connection string from the application-level "Setting" table of the current HTTP request, and
 * turns any exception into a response with code "0" and a null object.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Diagnostics;
using BusinessLayer.VALRIVEX.BO;
using BusinessLayer.VALRIVEX.API;
using BusinessLayer.SuperAdmin.BO;
using System.Data;
using Newtonsoft.Json.Linq;
using System.Configuration;
using System.Collections;
using System.Data.SqlClient;
using dal;
using Newtonsoft.Json;

namespace BusinessLayer.VALRIVEX.API
{
    public partial class Staff : Common
    {
        private static Staff staff;
        /// <summary>
        /// Returns one Staff shared across the AppDomain, created on first access. The methods
        /// below work only on locals they create per call, so concurrent callers do not share
        /// parameter or result state through this instance.
        /// </summary>
        public static Staff _getInstance
        {
            get
            {
                if (staff == null)
                {
                    staff = new Staff();
                }
                return staff;
            }
        }
        private List<BO.Staff> objStaffList
        {
            get;
            set;
        }
        private List<StaffListNew> objList
        {
            get;
            set;
        }
        private List<BO.StaffAttendanceRecord> objStaffAttendanceRecord
        {
            get;
            set;
        }
        public ResponseStaff GetDeleteStaffList(BO.Staff objStaff)
        {
            try
            {
                Hashtable htTransactionalParameters = new Hashtable();
                // The connection string is read from the Hashtable stored under
                // Application["Setting"]. Without a current HttpContext or that entry, this line
                // throws and the catch below returns code "0".
                CommandExecutor exe = new CommandExecutor(((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);

                DataSet dsStaff = new DataSet();
                int RecordId = 0;
                // These names label the result sets in order, but the loops below read them by
                // index: 0 holds staff rows, 1 holds branch links and 2 holds user types.
                string[] tableNames = { "StaffMaster", "Branch", "UserType" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@Action", DbType.String, objStaff.Action, ParameterDirection.Input);
                spParameters.Add("@StaffId", DbType.Int32, objStaff.StaffId, ParameterDirection.Input);
                spParameters.Add("@IsActive", DbType.String, objStaff.IsActive1, ParameterDirection.Input);
                spParameters.Add("@SchoolId", DbType.Int32, objStaff.SchoolId, ParameterDirection.Input);
                spParameters.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                // A null staff code is sent as an empty string, so the parameter always carries a
                // value.
                spParameters.Add("@StaffCode", DbType.String, objStaff.StaffCode == null ? "" : objStaff.StaffCode, ParameterDirection.Input);
                // @Rcode and @Rmessage are output parameters set by the procedure and read back
                // only after ExecuteDataSet returns.
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                RecordId = exe.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETDelStaffList", dsStaff, tableNames, spParameters);

                // Rcode arrives as an Int16 and is handed to the caller as text, so a procedure
                // value of 1 becomes "1".
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                // This local list becomes the response object. It stays empty when the procedure
                // returns no staff rows.
                List<BO.Staff> objStaffList = new List<BO.Staff>();
                // Only Tables.Count > 0 is checked, yet Tables[1] and Tables[2] are read for every
                // staff row. The procedure must therefore return all three result sets whenever it
                // returns staff rows, otherwise the index throws and the catch reports it.
                if (dsStaff != null && dsStaff.Tables.Count > 0)
                {
                    foreach (DataRow dr in dsStaff.Tables[0].Rows)
                    {
                        string BranchNames = "";
                        string SchoolName = "";
                        string UserTypes = "";
                        int SchoolId = 0;
                        List<BranchMaster> Branchs = new List<BranchMaster>();
                        // Scans the whole branch table for each staff row, matching its StaffId to
                        // the staff row's StaffMasterId, so the work grows as staff rows times
                        // branch rows.
                        foreach (DataRow dr1 in dsStaff.Tables[1].Rows)
                        {
                            if (Convert.ToInt32(dr1["StaffId"]) == Convert.ToInt32(dr["StaffMasterId"]))
                            {
                                Branchs.Add(new BranchMaster
                                {
                                    BranchId = Convert.ToInt32(dr1["BranchId"]),
                                    BranchName = Convert.ToString(dr1["BranchName"]),
                                    SchoolId = Convert.ToInt32(dr1["SchoolId"]),
                                    SchoolName = Convert.ToString(dr1["SchoolName"]),
                                    StaffId = Convert.ToInt32(dr1["StaffId"])
                                });
                                // Each matched branch name is followed by "<BR>", so the joined
                                // text shows one branch per line when rendered as HTML.
                                BranchNames = BranchNames + Convert.ToString(dr1["BranchName"]) + "<BR>";
                                // School name and id are overwritten on every match. A staff
                                // member linked to branches of several schools ends with the
                                // school of the last matching row, and one with no branch rows
                                // keeps "" and 0.
                                SchoolName = Convert.ToString(dr1["SchoolName"]);
                                SchoolId = Convert.ToInt32(dr1["SchoolId"]);
                            }
                        }
                        if (BranchNames.Length > 0)
                        {
                            // Cuts the trailing four-character "<BR>": "North<BR>South<BR>"
                            // (length 18) becomes "North<BR>South".
                            BranchNames = BranchNames.Substring(0, BranchNames.Length - 4);
                        }

                        List<AppAccessTypeList> objAppAccessTypeList = new List<AppAccessTypeList>();
                        // Same per-row scan over the user-type table, this time matching on
                        // StaffMasterId in both tables.
                        foreach (DataRow dr1 in dsStaff.Tables[2].Rows)
                        {
                            if (Convert.ToInt32(dr1["StaffMasterId"]) == Convert.ToInt32(dr["StaffMasterId"]))
                            {
                                // BrId is filled from the user-type row's StaffMasterId, not from
                                // a branch id, and AppAccessID comes from the row's AppAccessID
                                // column.
                                objAppAccessTypeList.Add(new AppAccessTypeList
                                {
                                    AppAccessTypeId = Convert.ToInt32(dr1["AppAccessTypeId"]),
                                    AppAccess = Convert.ToString(dr1["UserType"]),
                                    BrId = Convert.ToInt32(dr1["StaffMasterId"]),
                                    AppAccessId= Convert.ToInt32(dr1["AppAccessID"])
                                });
                                // Each name is prefixed with a comma, so two matches "Admin" and
                                // "Teacher" build ",Admin,Teacher".
                                UserTypes = UserTypes + "," + Convert.ToString(dr1["UserType"]);
                            }
                        }
                        if (UserTypes.Length > 0)
                        {
                            // Substring(1, Length - 1) drops the leading comma: ",A,B" (length 4)
                            // becomes "A,B". With no matches the string stays empty and this is
                            // skipped.
                            UserTypes = UserTypes.Substring(1, UserTypes.Length - 1);
                        }

                        // Nullable text columns map to "" and nullable id columns to 0.
                        // JoiningDate and DOB are written as dd-MM-yyyy, the layout the save
                        // methods parse back, and a null or empty StaffType becomes "0". Columns
                        // converted without a DBNull check, such as JoiningDate, IsActive,
                        // HaveAppacces, StaffCategoryId and DesignationId, must hold values, since
                        // converting DBNull to a date or int throws into the catch.
                        objStaffList.Add(
                            new BO.Staff
                            {
                                StaffId = Convert.ToInt32(dr["StaffMasterId"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                StaffCode = Convert.ToString(dr["StaffCode"]),
                                JoiningDate = Convert.ToDateTime(dr["JoiningDate"]).ToString("dd-MM-yyyy"),
                                ImagePath = Convert.ToString(dr["ImagePath"] is DBNull ? "" : dr["ImagePath"]),
                                AadharPath = Convert.ToString(dr["AAdharPath"] is DBNull ? "" : dr["AAdharPath"]),
                                OtherDocPath = Convert.ToString(dr["OtherDocPath"] is DBNull ? "" : dr["OtherDocPath"]),
                                PanPath = Convert.ToString(dr["PanPath"] is DBNull ? "" : dr["PanPath"]),
                                AadharNoId = Convert.ToInt32(dr["AadharId"] is DBNull ? 0 : dr["AadharId"]),
                                PanNoId = Convert.ToInt32(dr["PanId"] is DBNull ? 0 : dr["PanId"]),
                                OtherDocumentId = Convert.ToInt32(dr["OtherDocId"] is DBNull ? 0 : dr["OtherDocId"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"] is DBNull ? "" : dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"] is DBNull ? "" : dr["MobileNo2"]),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                AddressLine2 = Convert.ToString(dr["AddressLine2"]),
                                AadharNo = Convert.ToString(dr["AadharNo"]),
                                PanNo = Convert.ToString(dr["PanNo"]),
                                OtherDocumentName = Convert.ToString(dr["OtherDocument"]),
                                GenderId = Convert.ToInt32(dr["GenderId"] is DBNull ? 0 : dr["GenderId"]),
                                Gender = (dr["Gender"] is DBNull ? "" : dr["Gender"]).ToString(),
                                CountryId = Convert.ToInt32(dr["CountryMasterId"] is DBNull ? 0 : dr["CountryMasterId"]),
                                Country = (dr["CountryName"] is DBNull ? "" : dr["CountryName"]).ToString(),
                                StateId = Convert.ToInt32(dr["StateMasterId"] is DBNull ? 0 : dr["StateMasterId"]),
                                State = (dr["StateName"] is DBNull ? "" : dr["StateName"]).ToString(),
                                CityId = Convert.ToInt32(dr["CityId"] is DBNull ? 0 : dr["CityId"]),
                                City = (dr["CityName"] is DBNull ? "" : dr["CityName"]).ToString(),
                                HaveAppacces = Convert.ToInt32(dr["HaveAppacces"]),
                                EmergencyMobileNo = Convert.ToString(dr["EmergencyMobileNo"]),
                                StaffCategoryId = Convert.ToInt32(dr["StaffCategoryId"]),
                                StaffCategory = Convert.ToString(dr["StaffCategory"]),
                                DesignationId = Convert.ToInt32(dr["DesignationId"]),
                                DesignationName = Convert.ToString(dr["DesignationName"]),
                                DOB = dr["DOB"] == DBNull.Value || dr["DOB"] == null ? "" : Convert.ToDateTime(dr["DOB"]).ToString("dd-MM-yyyy"),
                                BankDetail = Convert.ToString(dr["BankDetail"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                HusbandName = Convert.ToString(dr["HusbandName"]),
                                FamilyId = Convert.ToString(dr["FamilyId"]),
                                Qualification = Convert.ToString(dr["Qualification"]),
                                EmailId = Convert.ToString(dr["EmailId"]),
                                OtherDetails = Convert.ToString(dr["OtherDetails"]),
                                StaffType = dr["StaffType"] == DBNull.Value || Convert.ToString(dr["StaffType"]) == "" ? "0" : Convert.ToString(dr["StaffType"]),
                                BranchMasterList = Branchs,
                                BranchNames = BranchNames,
                                AppAccessTypeList = objAppAccessTypeList,
                                UserTypes = UserTypes,
                                SchoolName = SchoolName,
                                SchoolId = SchoolId,
                                AssigndClass = Convert.ToString(dr["AssigndClass"]),
                                AssigndSection = Convert.ToString(dr["AssigndSection"]),
                                AppAccessType = Convert.ToString(dr["AppAccessType"]),
                                BloodGroup = Convert.ToString(dr["BloodGroup"]),
                            });
                    }
                }
                // Rcode and Rmessage are passed through as the procedure set them. The list may be
                // empty when nothing matched, which differs from the null object of the failure
                // path.
                return new ResponseStaff
                {
                    responseCode = Rcode,
                    responseMessage = Rmessage,
                    responseObject = objStaffList
                };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Any failure returns code "0", the exception message and a null object, including
                // a missing settings entry, a missing column or a failed conversion. Callers must
                // check responseObject for null before reading the list.
                return new ResponseStaff()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }
        /// <summary>
        /// Inserts or updates one staff record through SP_AddUpdateStaff. It returns a one-item
        /// list holding the staff id the procedure reports back. BranchMasterList and LoginTypeList
        /// must both be non-null, because a null list throws in the loops below and comes back as
        /// code "0".
        /// </summary>
        public ResponseStaff SaveUpdateStaff(BO.Staff objStaff)
        {
            ResponseStaff objres = null;
            try
            {

                string Rcode, Rmessage, AutonumberCode, formno;
                Hashtable htTransactionalParameters = new Hashtable();
                CommandExecutor exe = new CommandExecutor(((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                DataSet dsCaste = new DataSet();
                int RecordId = 0;
                string[] tableNames = { "StaffMaster" };

                // Column added without a type, so it defaults to string. SQL Server converts it to
                // the structured type's column when the parameter arrives.
                DataTable BranchList = new DataTable();
                BranchList.Columns.Add("BranchId");
                // An empty branch list sends a table with no rows rather than a null parameter.
                foreach (BranchMaster lst in objStaff.BranchMasterList)
                {
                    BranchList.Rows.Add(new object[] { lst.BranchId });
                }

                // Rows are added positionally at 229 in this same column order: BrId,
                // AppAccessType, StaffCode, SchoolCode. Reordering these Columns.Add calls would
                // shift every value into a different column.
                DataTable AppAccessList = new DataTable();
                AppAccessList.Columns.Add("BrId");
                AppAccessList.Columns.Add("AppAccessType");
                AppAccessList.Columns.Add("StaffCode");
                AppAccessList.Columns.Add("SchoolCode");
                // The Count check reads the list before looping, so LoginTypeList must not be
                // null. An empty list sends a table with no rows.
                if (objStaff.LoginTypeList.Count != 0)
                {
                    foreach (LoginType lt in objStaff.LoginTypeList)
                    {
                        AppAccessList.Rows.Add(new object[] { lt.BrId, lt.AppAccessType,lt.StaffCode,lt.SchoolCode });
                    }
                }

                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                // AddSQL is used for the two tables because Structured exists only in SqlDbType
                // and has no DbType equivalent.
                spParameters.AddSQL("@BranchList", SqlDbType.Structured, BranchList, ParameterDirection.Input);
                spParameters.AddSQL("@AppAccessList", SqlDbType.Structured, AppAccessList, ParameterDirection.Input);
                // InputOutput: the caller's StaffId is sent in, and the procedure's value is read
                // back at 302 and returned to the caller.
                spParameters.Add("@StaffId", DbType.Int32, objStaff.StaffId, ParameterDirection.InputOutput);
                spParameters.Add("@StaffName", DbType.String, objStaff.StaffName, ParameterDirection.Input);
                spParameters.Add("@StaffCode", DbType.String, objStaff.StaffCode , ParameterDirection.Input);
                spParameters.Add("@GenderId", DbType.Int32, objStaff.GenderId, ParameterDirection.Input);
                spParameters.Add("@CityId", DbType.Int32, objStaff.CityId, ParameterDirection.Input);
                spParameters.Add("@MobileNo1", DbType.String, objStaff.MobileNo1, ParameterDirection.Input);
                spParameters.Add("@MobileNo2", DbType.String, objStaff.MobileNo2, ParameterDirection.Input);
                spParameters.Add("@AddressLine1", DbType.String, objStaff.AddressLine1, ParameterDirection.Input);
                spParameters.Add("@AddressLine2", DbType.String, objStaff.AddressLine2, ParameterDirection.Input);
                spParameters.Add("@ProfilePic", DbType.String, objStaff.ProfilePic, ParameterDirection.Input);
                spParameters.Add("@AadharNo", DbType.String, objStaff.AadharNo, ParameterDirection.Input);
                spParameters.Add("@PanNo", DbType.String, objStaff.PanNo, ParameterDirection.Input);
                // The three document ids are integers on the object but are sent here as strings.
                spParameters.Add("@AadharId", DbType.String, objStaff.AadharNoId, ParameterDirection.Input);
                spParameters.Add("@PanId", DbType.String, objStaff.PanNoId, ParameterDirection.Input);
                spParameters.Add("@OtherId", DbType.String, objStaff.OtherDocumentId, ParameterDirection.Input);
                spParameters.Add("@AadharPath", DbType.String, objStaff.AadharPath, ParameterDirection.Input);
                spParameters.Add("@PanPath", DbType.String, objStaff.PanPath, ParameterDirection.Input);
                spParameters.Add("@OtherDocPath", DbType.String, objStaff.OtherDocPath, ParameterDirection.Input);
                spParameters.Add("@OtherDocumentName", DbType.String, objStaff.OtherDocumentName, ParameterDirection.Input);
                // Dates arrive as dd-MM-yyyy and go to the procedure as yyyy-MM-dd text, so
                // "05-03-2021" becomes "2021-03-05". ParseExact with the invariant culture throws
                // FormatException for any other layout, and the catch then reports code "0" before
                // the procedure runs. A null or empty date is sent as DBNull.
                if (!string.IsNullOrEmpty(objStaff.ConfirmationDate))
                {
                    var date1 = DateTime.ParseExact(objStaff.ConfirmationDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    spParameters.Add("@ConfirmationDate", DbType.String, date1.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    spParameters.Add("@ConfirmationDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // Same conversion for the joining date. "dd" and "MM" each need two digits, so
                // "5-3-2021" is rejected.
                if (!string.IsNullOrEmpty(objStaff.JoiningDate))
                {
                    var date = DateTime.ParseExact(objStaff.JoiningDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    spParameters.Add("@JoiningDate", DbType.String, date.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    spParameters.Add("@JoiningDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // Same conversion for date of birth, the field the list method returns as "" when
                // the column is null.
                if (!string.IsNullOrEmpty(objStaff.DOB))
                {
                    var dobDate = DateTime.ParseExact(objStaff.DOB, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    spParameters.Add("@DOB", DbType.String, dobDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    spParameters.Add("@DOB", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                spParameters.Add("@BankDetail", DbType.String, objStaff.BankDetail, ParameterDirection.Input);
                spParameters.Add("@EmergencyMobileNo", DbType.String, objStaff.EmergencyMobileNo, ParameterDirection.Input);
                spParameters.Add("@StaffCategoryId", DbType.Int32, objStaff.StaffCategoryId, ParameterDirection.Input);
                spParameters.Add("@DesignationId", DbType.Int32, objStaff.DesignationId, ParameterDirection.Input);
                spParameters.Add("@StaffType", DbType.String, objStaff.StaffType, ParameterDirection.Input);
                spParameters.Add("@InsertedUserID", DbType.Int32, objStaff.InsertedUserID, ParameterDirection.Input);
                spParameters.Add("@FatherName", DbType.String, objStaff.FatherName, ParameterDirection.Input);
                spParameters.Add("@MotherName", DbType.String, objStaff.MotherName, ParameterDirection.Input);
                spParameters.Add("@HusbandName", DbType.String, objStaff.HusbandName, ParameterDirection.Input);
                spParameters.Add("@FamilyId", DbType.String, objStaff.FamilyId, ParameterDirection.Input);
                spParameters.Add("@Qualification", DbType.String, objStaff.Qualification, ParameterDirection.Input);
                spParameters.Add("@EmailId", DbType.String, objStaff.EmailId, ParameterDirection.Input);
                spParameters.Add("@OtherDetails", DbType.String, objStaff.OtherDetails, ParameterDirection.Input);
                spParameters.Add("@BloodGroup", DbType.String, objStaff.BloodGroup, ParameterDirection.Input);
                // Records the client IP address of the current request alongside the change.
                spParameters.Add("@IPAddress", DbType.String, CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Runs the procedure as a non-query. The output parameters below are filled only
                // once it returns.
                int count = exe.ExecuteDBQuery(CommandType.StoredProcedure, "SP_AddUpdateStaff", spParameters);
                Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                // The procedure must leave @StaffId set on every path that returns, since the
                // value is converted to int at 304.
                string StaffId = Convert.ToString(spParameters.GetOutputParamValue("@StaffId"));
                List<BO.Staff> objStaffList = new List<BO.Staff>();
                // Only StaffId is filled. Every other field of the returned staff keeps its
                // default.
                objStaffList.Add(new BO.Staff { StaffId = Convert.ToInt32(StaffId) });
                objres = new ResponseStaff();
                objres.responseCode = Rcode;
                objres.responseMessage = Rmessage;
                objres.responseObject = objStaffList;
            }
            catch (Exception ex)
            {
                // Failure contract matches the list method: code "0", the exception message and a
                // null object.
                objres = new ResponseStaff();
                objres.responseCode = "0";
                objres.responseMessage = ex.Message;
                objres.responseObject = null;
                return objres;
            }
            return objres;
        }

        /// <summary>
        /// Save path for SP_AddUpdateStaffForGreetingApp. Beyond SaveUpdateStaff it sends Password,
        /// StateId, AgreeTermConditions and RefferCode, and it reads back an AppAccessID as well as
        /// the staff id. The two lists must be non-null and the dates must use dd-MM-yyyy, as in
        /// SaveUpdateStaff.
        /// </summary>
        public ResponseStaff SaveUpdateStaffForGreetingApp(BO.Staff objStaff)
        {
            ResponseStaff objres = null;
            try
            {

                string Rcode, Rmessage, AutonumberCode, formno;
                Hashtable htTransactionalParameters = new Hashtable();
                CommandExecutor exe = new CommandExecutor(((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                DataSet dsCaste = new DataSet();
                int RecordId = 0;
                string[] tableNames = { "StaffMaster" };
                // Same single-column branch table as in SaveUpdateStaff; an empty list sends no
                // rows.
                DataTable BranchList = new DataTable();
                BranchList.Columns.Add("BranchId");
                foreach (BranchMaster lst in objStaff.BranchMasterList)
                {
                    BranchList.Rows.Add(new object[] { lst.BranchId });
                }

                // Same four-column access table, filled positionally in the order the columns are
                // added.
                DataTable AppAccessList = new DataTable();
                AppAccessList.Columns.Add("BrId");
                AppAccessList.Columns.Add("AppAccessType");
                AppAccessList.Columns.Add("StaffCode");
                AppAccessList.Columns.Add("SchoolCode");
                if (objStaff.LoginTypeList.Count != 0)
                {
                    foreach (LoginType lt in objStaff.LoginTypeList)
                    {
                        AppAccessList.Rows.Add(new object[] { lt.BrId, lt.AppAccessType, lt.StaffCode, lt.SchoolCode });
                    }
                }
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.AddSQL("@BranchList", SqlDbType.Structured, BranchList, ParameterDirection.Input);
                spParameters.AddSQL("@AppAccessList", SqlDbType.Structured, AppAccessList, ParameterDirection.Input);
                spParameters.Add("@StaffId", DbType.Int32, objStaff.StaffId, ParameterDirection.InputOutput);
                // The password is taken from the object and sent without any change in this
                // method.
                spParameters.Add("@Password", DbType.String, objStaff.Password, ParameterDirection.Input);
                spParameters.Add("@StaffName", DbType.String, objStaff.StaffName, ParameterDirection.Input);
                spParameters.Add("@StaffCode", DbType.String, objStaff.StaffCode, ParameterDirection.Input);
                spParameters.Add("@GenderId", DbType.Int32, objStaff.GenderId, ParameterDirection.Input);
                spParameters.Add("@CityId", DbType.Int32, objStaff.CityId, ParameterDirection.Input);
                // StateId is sent only by this variant; SaveUpdateStaff passes CityId alone.
                spParameters.Add("@StateId", DbType.Int32, objStaff.StateId, ParameterDirection.Input);
                spParameters.Add("@MobileNo1", DbType.String, objStaff.MobileNo1, ParameterDirection.Input);
                spParameters.Add("@MobileNo2", DbType.String, objStaff.MobileNo2, ParameterDirection.Input);
                spParameters.Add("@AddressLine1", DbType.String, objStaff.AddressLine1, ParameterDirection.Input);
                spParameters.Add("@AddressLine2", DbType.String, objStaff.AddressLine2, ParameterDirection.Input);
                spParameters.Add("@ProfilePic", DbType.String, objStaff.ProfilePic, ParameterDirection.Input);
                spParameters.Add("@AadharNo", DbType.String, objStaff.AadharNo, ParameterDirection.Input);
                // @AppAccessID is always sent as 0, whatever the object holds, and its output
                // value is read at 427.
                spParameters.Add("@AppAccessID", DbType.Int32, 0, ParameterDirection.InputOutput);
                spParameters.Add("@AgreeTermConditions", DbType.Int32, objStaff.AgreeTermConditions, ParameterDirection.Input);
                spParameters.Add("@PanNo", DbType.String, objStaff.PanNo, ParameterDirection.Input);
                spParameters.Add("@AadharId", DbType.String, objStaff.AadharNoId, ParameterDirection.Input);
                spParameters.Add("@PanId", DbType.String, objStaff.PanNoId, ParameterDirection.Input);
                spParameters.Add("@OtherId", DbType.String, objStaff.OtherDocumentId, ParameterDirection.Input);
                spParameters.Add("@AadharPath", DbType.String, objStaff.AadharPath, ParameterDirection.Input);
                spParameters.Add("@PanPath", DbType.String, objStaff.PanPath, ParameterDirection.Input);
                spParameters.Add("@OtherDocPath", DbType.String, objStaff.OtherDocPath, ParameterDirection.Input);
                spParameters.Add("@OtherDocumentName", DbType.String, objStaff.OtherDocumentName, ParameterDirection.Input);
                // Same dd-MM-yyyy to yyyy-MM-dd conversion as SaveUpdateStaff, with DBNull for a
                // null or empty value.
                if (!string.IsNullOrEmpty(objStaff.ConfirmationDate))
                {
                    var date1 = DateTime.ParseExact(objStaff.ConfirmationDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    spParameters.Add("@ConfirmationDate", DbType.String, date1.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    spParameters.Add("@ConfirmationDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                if (!string.IsNullOrEmpty(objStaff.JoiningDate))
                {
                    var date = DateTime.ParseExact(objStaff.JoiningDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    spParameters.Add("@JoiningDate", DbType.String, date.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    spParameters.Add("@JoiningDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                if (!string.IsNullOrEmpty(objStaff.DOB))
                {
                    var dobDate = DateTime.ParseExact(objStaff.DOB, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    spParameters.Add("@DOB", DbType.String, dobDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    spParameters.Add("@DOB", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                spParameters.Add("@BankDetail", DbType.String, objStaff.BankDetail, ParameterDirection.Input);
                spParameters.Add("@EmergencyMobileNo", DbType.String, objStaff.EmergencyMobileNo, ParameterDirection.Input);
                spParameters.Add("@StaffCategoryId", DbType.Int32, objStaff.StaffCategoryId, ParameterDirection.Input);
                spParameters.Add("@DesignationId", DbType.Int32, objStaff.DesignationId, ParameterDirection.Input);
                spParameters.Add("@StaffType", DbType.String, objStaff.StaffType, ParameterDirection.Input);
                spParameters.Add("@InsertedUserID", DbType.Int32, objStaff.InsertedUserID, ParameterDirection.Input);
                spParameters.Add("@FatherName", DbType.String, objStaff.FatherName, ParameterDirection.Input);
                spParameters.Add("@MotherName", DbType.String, objStaff.MotherName, ParameterDirection.Input);
                spParameters.Add("@HusbandName", DbType.String, objStaff.HusbandName, ParameterDirection.Input);
                spParameters.Add("@FamilyId", DbType.String, objStaff.FamilyId, ParameterDirection.Input);
                spParameters.Add("@Qualification", DbType.String, objStaff.Qualification, ParameterDirection.Input);
                spParameters.Add("@EmailId", DbType.String, objStaff.EmailId, ParameterDirection.Input);
                spParameters.Add("@OtherDetails", DbType.String, objStaff.OtherDetails, ParameterDirection.Input);
                spParameters.Add("@BloodGroup", DbType.String, objStaff.BloodGroup, ParameterDirection.Input);
                spParameters.Add("@IPAddress", DbType.String, CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // The referral code is forwarded unchanged.
                spParameters.Add("@RefferCode", DbType.String, objStaff.RefferCode, ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Runs the procedure as a non-query, as in SaveUpdateStaff. Outputs are read only
                // after it returns.
                int count = exe.ExecuteDBQuery(CommandType.StoredProcedure, "SP_AddUpdateStaffForGreetingApp", spParameters);
                Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                string StaffId = Convert.ToString(spParameters.GetOutputParamValue("@StaffId"));
                // The output value is converted to int and returned beside StaffId.
                int AppAccessID = Convert.ToInt32(spParameters.GetOutputParamValue("@AppAccessID"));
                List<BO.Staff> objStaffList = new List<BO.Staff>();
                // The single returned staff holds only StaffId and AppAccessID, and every other
                // field keeps its default.
                objStaffList.Add(new BO.Staff { StaffId = Convert.ToInt32(StaffId), AppAccessID = Convert.ToInt32(AppAccessID) });
                objres = new ResponseStaff();
                objres.responseCode = Rcode;
                objres.responseMessage = Rmessage;
                objres.responseObject = objStaffList;
            }
            catch (Exception ex)
            {
                // Any exception, including a date that fails ParseExact, returns code "0", its
                // message and a null object.
                objres = new ResponseStaff();
                objres.responseCode = "0";
                objres.responseMessage = ex.Message;
                objres.responseObject = null;
                return objres;
            }
            return objres;
        }
    }
}
