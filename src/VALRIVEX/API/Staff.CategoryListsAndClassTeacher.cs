/*
 * Reads and writes staff records through SQL Server stored procedures and returns them as Staff
 * business objects wrapped in ResponseStaff. Every method follows the same path. It takes the
 * connection string from the application-wide "Setting" Hashtable and binds fields of the incoming
 * Staff object as input parameters, plus @Rcode and @Rmessage as outputs. It then runs one
 * procedure through dal.CommandExecutor and copies any returned rows into new Staff objects and
 * the output values into the response. The methods share no fields and need no call order, since
 * each call builds its own executor and parameters. An exception inside a method's try block comes
 * back as responseCode "0" with the exception text instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BusinessLayer.VALRIVEX.BO;
using System.Web;
using BusinessLayer.SuperAdmin.BO;
namespace BusinessLayer.VALRIVEX.API
{
    public partial class Staff : Common
    {
        public ResponseStaff GetDeleteStaffListconcatcatagory(BusinessLayer.VALRIVEX.BO.Staff objStaff)
        {
            try
            {
                System.Collections.Hashtable Setting = new System.Collections.Hashtable();
                // The connection string is read from the "Setting" Hashtable in
                // HttpContext.Current.Application, so this needs a live HTTP request context. With
                // no context or no such entry, the exception lands in the catch block below and
                // the caller gets code "0".
                dal.CommandExecutor ce = new dal.CommandExecutor(Convert.ToString(((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                // Names for the three result sets, which the code below reads by index: Tables[0]
                // for staff, Tables[1] for branch links and Tables[2] for user types. If the
                // procedure returns fewer than three sets, indexing Tables[1] or Tables[2] throws
                // and the caller gets code "0".
                string[] TableName = { "StaffMaster", "Branch", "UserType" };
                System.Data.DataSet dataSet = new System.Data.DataSet();
                dal.SpParameters parameters = new dal.SpParameters(dal.RdbmsType.SqlServer);
                // Action is sent exactly as the caller set it, with no check or default applied
                // here.
                parameters.Add("@Action", System.Data.DbType.String, objStaff.Action, System.Data.ParameterDirection.Input);
                parameters.Add("@StaffId", System.Data.DbType.Int32, objStaff.StaffId, System.Data.ParameterDirection.Input);
                // The string property IsActive1, not IsActive, feeds @IsActive. The integer
                // IsActive on each returned object is filled separately from the result row below.
                parameters.Add("@IsActive", System.Data.DbType.String, objStaff.IsActive1, System.Data.ParameterDirection.Input);
                parameters.Add("@SchoolId", System.Data.DbType.Int32, objStaff.SchoolId, System.Data.ParameterDirection.Input);
                parameters.Add("@BranchId", System.Data.DbType.Int32, objStaff.BranchId, System.Data.ParameterDirection.Input);
                // A null StaffCode is sent as an empty string rather than as null.
                parameters.Add("@StaffCode", System.Data.DbType.String, objStaff.StaffCode == null ? "" : objStaff.StaffCode, System.Data.ParameterDirection.Input);
                // @Rcode and @Rmessage are output parameters. The 0 and "" here are only starting
                // values; the real status is read back after the procedure runs.
                parameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                parameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                // Runs the procedure once and fills dataSet with its result sets under the names
                // in TableName.
                ce.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "SP_GETDelStaffListconcatcategory", dataSet, TableName, parameters);
                // The output values are read only after execution. Convert.ToString turns a null
                // output into an empty string, so responseCode can be "" rather than null.
                string responseCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                // The list is created before the table check, so a result with no tables still
                // returns an empty list, not null.
                List<BusinessLayer.VALRIVEX.BO.Staff> objStaffList = new List<BusinessLayer.VALRIVEX.BO.Staff>();
                if (dataSet != null && dataSet.Tables.Count > 0)
                {

                    // One Staff object is produced per staff row, in the order the procedure
                    // returned them.
                    foreach (System.Data.DataRow dataRow in dataSet.Tables[0].Rows)
                    {
                        // Per-staff accumulators, reset for each staff row so values never carry
                        // over from the previous staff member. When no branch row matches,
                        // SchoolId stays 0 and the names stay empty.
                        String BranchNames = "";
                        String SchoolName = "";
                        String UserTypes = "";
                        Int32 SchoolId = 0;

                        List<BranchMaster> branchMasterList = new List<BranchMaster>();
                        // Every branch row is scanned for every staff row, so the work grows with
                        // staff rows times branch rows. The StaffId column of the branch set is
                        // matched against StaffMasterId of the staff set.
                        foreach (System.Data.DataRow Dr in dataSet.Tables[1].Rows)
                        {
                            // Both sides go through Convert.ToInt32, so a DBNull id in either
                            // table throws and ends the whole call in the catch block.
                            if (Convert.ToInt32(Dr["StaffId"]) == Convert.ToInt32(dataRow["StaffMasterId"]))
                            {
                                // Each matching branch row becomes its own BranchMaster entry, so
                                // a staff member linked to three branches gets three entries.
                                branchMasterList.Add(new BranchMaster
                                {
                                    BranchId = Convert.ToInt32(Dr["BranchId"]),
                                    BranchName = Convert.ToString(Dr["BranchName"]),
                                    SchoolId = Convert.ToInt32(Dr["SchoolId"]),
                                    SchoolName = Convert.ToString(Dr["SchoolName"]),
                                    StaffId = Convert.ToInt32(Dr["StaffId"]),
                                });
                                // Branch names are joined with an HTML line break after each one,
                                // so the text is meant for HTML display.
                                BranchNames = BranchNames + Convert.ToString(Dr["BranchName"]) + "<BR>";
                                // School name and id are overwritten on each match, so the staff
                                // member keeps the school of the last matching branch row. For
                                // rows (Branch A, School X) then (Branch B, School Y), the result
                                // is School Y.
                                SchoolName = Convert.ToString(Dr["SchoolName"]);
                                SchoolId = Convert.ToInt32(Dr["SchoolId"]);
                            }
                        }
                        if (BranchNames.Length > 0)
                        {
                            // Drops the trailing "<BR>", which is four characters long. For
                            // "North<BR>South<BR>" (length 18), Substring(0, 14) gives
                            // "North<BR>South". The length check above keeps an empty string from
                            // reaching Substring with a negative length.
                            BranchNames = BranchNames.Substring(0, BranchNames.Length - 4);
                        }
                        // Collects user types for the same staff row, in the same way the branch
                        // loop collects branches.
                        List<AppAccessTypeList> AppAccessTypeList = new List<AppAccessTypeList>();
                        // Same in-memory join as the branch loop, but here the user-type set is
                        // matched on its own StaffMasterId column.
                        foreach (System.Data.DataRow Dr in dataSet.Tables[2].Rows)
                        {
                            if (Convert.ToInt32(Dr["StaffMasterId"]) == Convert.ToInt32(dataRow["StaffMasterId"]))
                            {
                                // BrId receives the staff id from the user-type row, not a branch
                                // id.
                                AppAccessTypeList.Add(new AppAccessTypeList
                                {
                                    AppAccessTypeId = Convert.ToInt32(Dr["AppAccessTypeId"]),
                                    AppAccess = Convert.ToString(Dr["UserType"]),
                                    BrId = Convert.ToInt32(Dr["StaffMasterId"]),
                                    AppAccessId = Convert.ToInt32(Dr["AppAccessID"]),
                                });
                                // Each user type is appended with a leading comma, so once any row
                                // matches, the string starts with ",".
                                UserTypes = UserTypes + "," + Convert.ToString(Dr["UserType"]);
                            }
                        }
                        if (UserTypes.Length > 0)
                        {
                            // Removes that leading comma. For ",Admin,Teacher" (length 14),
                            // Substring(1, 13) gives "Admin,Teacher". With no matches the string
                            // stays empty and this step is skipped.
                            UserTypes = UserTypes.Substring(1, UserTypes.Length - 1);
                        }
                        // Some columns are guarded with DBNull checks and fall back to "" or 0.
                        // Unguarded string columns still yield "" because Convert.ToString of
                        // DBNull is empty. Unguarded integer and date columns such as IsActive,
                        // HaveAppacces, StaffCategoryId, DesignationId and JoiningDate throw on
                        // DBNull, which ends the whole call in the catch block. JoiningDate and
                        // DOB are formatted as dd-MM-yyyy, DOB becomes "" when DBNull, and
                        // StaffType becomes "0" when DBNull.
                        objStaffList.Add(new BusinessLayer.VALRIVEX.BO.Staff
                        {
                            StaffId = Convert.ToInt32(dataRow["StaffMasterId"]),
                            StaffName = Convert.ToString(dataRow["StaffName"]),
                            StaffCode = Convert.ToString(dataRow["StaffCode"]),
                            JoiningDate = Convert.ToDateTime(dataRow["JoiningDate"]).ToString("dd-MM-yyyy"),
                            ImagePath = Convert.ToString(dataRow["ImagePath"] is DBNull ? "" : dataRow["ImagePath"]),
                            AadharPath = Convert.ToString(dataRow["AAdharPath"] is DBNull ? "" : dataRow["AAdharPath"]),
                            OtherDocPath = Convert.ToString(dataRow["OtherDocPath"] is DBNull ? "" : dataRow["OtherDocPath"]),
                            PanPath = Convert.ToString(dataRow["PanPath"] is DBNull ? "" : dataRow["PanPath"]),
                            AadharNoId = Convert.ToInt32(dataRow["AadharId"] is DBNull ? 0 : dataRow["AadharId"]),
                            PanNoId = Convert.ToInt32(dataRow["PanId"] is DBNull ? 0 : dataRow["PanId"]),
                            OtherDocumentId = Convert.ToInt32(dataRow["OtherDocId"] is DBNull ? 0 : dataRow["OtherDocId"]),
                            IsActive = Convert.ToInt32(dataRow["IsActive"]),
                            MobileNo1 = Convert.ToString(dataRow["MobileNo1"] is DBNull ? "" : dataRow["MobileNo1"]),
                            MobileNo2 = Convert.ToString(dataRow["MobileNo2"] is DBNull ? "" : dataRow["MobileNo2"]),
                            AddressLine1 = Convert.ToString(dataRow["AddressLine1"]),
                            AddressLine2 = Convert.ToString(dataRow["AddressLine2"]),
                            AadharNo = Convert.ToString(dataRow["AadharNo"]),
                            PanNo = Convert.ToString(dataRow["PanNo"]),
                            OtherDocumentName = Convert.ToString(dataRow["OtherDocument"]),
                            GenderId = Convert.ToInt32(dataRow["GenderId"] is DBNull ? 0 : dataRow["GenderId"]),
                            Gender = Convert.ToString(dataRow["Gender"] is DBNull ? "" : dataRow["Gender"]),
                            CountryId = Convert.ToInt32(dataRow["CountryMasterId"] is DBNull ? 0 : dataRow["CountryMasterId"]),
                            Country = Convert.ToString(dataRow["CountryName"] is DBNull ? "" : dataRow["CountryName"]),
                            StateId = Convert.ToInt32(dataRow["StateMasterId"] is DBNull ? 0 : dataRow["StateMasterId"]),
                            State = Convert.ToString(dataRow["StateName"] is DBNull ? "" : dataRow["StateName"]),
                            CityId = Convert.ToInt32(dataRow["CityId"] is DBNull ? 0 : dataRow["CityId"]),
                            City = Convert.ToString(dataRow["CityName"] is DBNull ? "" : dataRow["CityName"]),
                            HaveAppacces = Convert.ToInt32(dataRow["HaveAppacces"]),
                            EmergencyMobileNo = Convert.ToString(dataRow["EmergencyMobileNo"]),
                            StaffCategoryId = Convert.ToInt32(dataRow["StaffCategoryId"]),
                            StaffCategory = Convert.ToString(dataRow["StaffCategory"]),
                            DesignationId = Convert.ToInt32(dataRow["DesignationId"]),
                            DesignationName = Convert.ToString(dataRow["DesignationName"]),
                            DOB = dataRow["DOB"] == DBNull.Value || dataRow["DOB"] == null ? "" : Convert.ToDateTime(dataRow["DOB"]).ToString("dd-MM-yyyy"),
                            BankDetail = Convert.ToString(dataRow["BankDetail"]),
                            FatherName = Convert.ToString(dataRow["FatherName"]),
                            MotherName = Convert.ToString(dataRow["MotherName"]),
                            HusbandName = Convert.ToString(dataRow["HusbandName"]),
                            FamilyId = Convert.ToString(dataRow["FamilyId"]),
                            Qualification = Convert.ToString(dataRow["Qualification"]),
                            EmailId = Convert.ToString(dataRow["EmailId"]),
                            OtherDetails = Convert.ToString(dataRow["OtherDetails"]),
                            StaffType = dataRow["StaffType"] == DBNull.Value || dataRow["StaffType"] == "" ? "0" : Convert.ToString(dataRow["StaffType"]),
                            BranchMasterList = branchMasterList,
                            BranchNames = BranchNames,
                            AppAccessTypeList = AppAccessTypeList,
                            UserTypes = UserTypes,
                            SchoolName = SchoolName,
                            SchoolId = SchoolId,
                            AssigndClass = Convert.ToString(dataRow["AssigndClass"]),
                            AssigndSection = Convert.ToString(dataRow["AssigndSection"]),
                            AppAccessType = Convert.ToString(dataRow["AppAccessType"]),
                            BloodGroup = Convert.ToString(dataRow["BloodGroup"])
                        });
                    }

                }
                // Code and message come straight from the procedure's output parameters; this
                // method makes no success judgement of its own.
                return new ResponseStaff { responseCode = responseCode, responseMessage = responseMessage, responseObject = objStaffList };
            }
            catch (Exception exc)
            {

                // On failure the response holds code "0", the exception message and a null list,
                // so callers must check responseObject for null before reading it.
                return new BusinessLayer.VALRIVEX.BO.ResponseStaff
                {
                    responseCode = "0",
                    responseMessage = exc.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// Returns a short list of staff ids and names for one branch, filtered by category id and
        /// staff type. Only StaffId and StaffName are filled, and every other Staff field keeps its
        /// default.
        /// </summary>
        public ResponseStaff GetStaffOnCategoryandType(BusinessLayer.VALRIVEX.BO.Staff objStaff)
        {
            try
            {
                System.Collections.Hashtable Setting = new System.Collections.Hashtable();
                dal.CommandExecutor ce = new dal.CommandExecutor(Convert.ToString(((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                // Only one result set is expected, and the loop below reads Tables[0] alone.
                string[] TableName = { "StaffMaster" };
                System.Data.DataSet dataSet = new System.Data.DataSet();
                dal.SpParameters parameters = new dal.SpParameters(dal.RdbmsType.SqlServer);
                parameters.Add("@BranchId", System.Data.DbType.Int32, objStaff.BranchId, System.Data.ParameterDirection.Input);
                parameters.Add("@CategoryId", System.Data.DbType.Int32, objStaff.CategoryId, System.Data.ParameterDirection.Input);
                // StaffType is bound as a string, not as an integer id.
                parameters.Add("@StaffType", System.Data.DbType.String, objStaff.StaffType, System.Data.ParameterDirection.Input);
                parameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                parameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                ce.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "[dbo].[GetStaffOnCategory]", dataSet, TableName, parameters);
                string responseCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.Staff> objStaffList = new List<BusinessLayer.VALRIVEX.BO.Staff>();
                if (dataSet != null && dataSet.Tables.Count > 0)
                {
                    foreach (System.Data.DataRow dataRow in dataSet.Tables[0].Rows)
                    {
                        // Both columns are converted without DBNull checks. A null StaffId in any
                        // row makes Convert.ToInt32 throw, and the caller gets code "0" with no
                        // list.
                        objStaffList.Add(new BusinessLayer.VALRIVEX.BO.Staff
                        {
                            StaffId = Convert.ToInt32(dataRow["StaffId"]),
                            StaffName = Convert.ToString(dataRow["StaffName"])
                        });
                    }
                }
                // RecordCount is left at its default here, unlike the two profile methods below.
                return new ResponseStaff { responseCode = responseCode, responseMessage = responseMessage, responseObject = objStaffList };
            }
            catch (Exception exc)
            {

                return new BusinessLayer.VALRIVEX.BO.ResponseStaff
                {
                    responseCode = "0",
                    responseMessage = exc.Message,
                    responseObject = null
                };
            }
        }



        /// <summary>
        /// Loads the app profile row or rows for a staff member, keyed by app access id, staff id
        /// and branch id. The result is still a list, and RecordCount reports how many rows came
        /// back.
        /// </summary>
        public ResponseStaff GetStaffloginProfileOnAPP(BusinessLayer.VALRIVEX.BO.Staff objStaff)
        {
            try
            {
                System.Collections.Hashtable Setting = new System.Collections.Hashtable();
                dal.CommandExecutor ce = new dal.CommandExecutor(Convert.ToString(((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                string[] TableName = { "StaffMaster" };
                System.Data.DataSet dataSet = new System.Data.DataSet();
                dal.SpParameters parameters = new dal.SpParameters(dal.RdbmsType.SqlServer);
                parameters.Add("@AppAccessId", System.Data.DbType.Int32, objStaff.AppAccessID, System.Data.ParameterDirection.Input);
                parameters.Add("@StaffId", System.Data.DbType.Int32, objStaff.StaffId, System.Data.ParameterDirection.Input);
                parameters.Add("@BranchId", System.Data.DbType.Int32, objStaff.BranchId, System.Data.ParameterDirection.Input);
                parameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                parameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                ce.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "GetStaffloginProfile", dataSet, TableName, parameters);
                string responseCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.Staff> objStaffList = new List<BusinessLayer.VALRIVEX.BO.Staff>();
                if (dataSet != null && dataSet.Tables.Count > 0)
                {
                    foreach (System.Data.DataRow dataRow in dataSet.Tables[0].Rows)
                    {
                        // JoiningDate passes through Convert.ToString without a format, so a date
                        // column comes out in the server's current culture form, not the
                        // dd-MM-yyyy used in GetDeleteStaffListconcatcatagory. PromoteStatus,
                        // PromoteBranchId and AppAccessTypeId are kept as strings.
                        objStaffList.Add(new BusinessLayer.VALRIVEX.BO.Staff
                        {
                            StaffId = Convert.ToInt32(dataRow["StaffMasterId"]),
                            StaffName = Convert.ToString(dataRow["StaffName"]),
                            StaffCode = Convert.ToString(dataRow["StaffCode"]),
                            JoiningDate = Convert.ToString(dataRow["JoiningDate"]),
                            ImagePath = Convert.ToString(dataRow["ImagePath"] is DBNull ? "" : dataRow["ImagePath"]),
                            Gender = Convert.ToString(dataRow["Gender"] is DBNull ? "" : dataRow["Gender"]),
                            StaffCategory = Convert.ToString(dataRow["StaffCategory"]),
                            DesignationName = Convert.ToString(dataRow["DesignationName"]),
                            FatherName = Convert.ToString(dataRow["FatherName"]),
                            PromoteStatus = Convert.ToString(dataRow["PromoteStatus"]),
                            PromoteBranchId = Convert.ToString(dataRow["PromoteBranchId"]),
                            AppAccessTypeId = Convert.ToString(dataRow["AppAccessTypeId"]),
                            IsActive = Convert.ToInt32(dataRow["IsActive"])
                        });
                    }
                }
                // RecordCount reads Tables[0] outside the table-count check. If the procedure
                // returns no result set, this line throws and the catch block answers with code
                // "0".
                return new ResponseStaff { RecordCount = dataSet.Tables[0].Rows.Count, responseCode = responseCode, responseMessage = responseMessage, responseObject = objStaffList };
            }
            catch (Exception exc)
            {

                return new BusinessLayer.VALRIVEX.BO.ResponseStaff
                {
                    responseCode = "0",
                    responseMessage = exc.Message,
                    responseObject = null
                };
            }
        }
        /// <summary>
        /// Takes the same inputs as GetStaffloginProfileOnAPP but calls GetStaffloginProfileforApp
        /// and maps a wider row. It adds HashTag plus mobile, email, date of birth, address, city
        /// and state. Callers needing those fields must use this method, since the other leaves
        /// them at their defaults.
        /// </summary>
        public ResponseStaff GetStaffloginProfileOnAPPNew(BusinessLayer.VALRIVEX.BO.Staff objStaff)
        {
            try
            {
                System.Collections.Hashtable Setting = new System.Collections.Hashtable();
                dal.CommandExecutor ce = new dal.CommandExecutor(Convert.ToString(((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                string[] TableName = { "StaffMaster" };
                System.Data.DataSet dataSet = new System.Data.DataSet();
                dal.SpParameters parameters = new dal.SpParameters(dal.RdbmsType.SqlServer);
                parameters.Add("@AppAccessId", System.Data.DbType.Int32, objStaff.AppAccessID, System.Data.ParameterDirection.Input);
                parameters.Add("@StaffId", System.Data.DbType.Int32, objStaff.StaffId, System.Data.ParameterDirection.Input);
                parameters.Add("@BranchId", System.Data.DbType.Int32, objStaff.BranchId, System.Data.ParameterDirection.Input);
                parameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                parameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                ce.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "GetStaffloginProfileforApp", dataSet, TableName, parameters);
                string responseCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.Staff> objStaffList = new List<BusinessLayer.VALRIVEX.BO.Staff>();
                if (dataSet != null && dataSet.Tables.Count > 0)
                {
                    foreach (System.Data.DataRow dataRow in dataSet.Tables[0].Rows)
                    {
                        // StateId and CityId are converted without a DBNull check, so a profile
                        // row lacking a state or city makes the whole call return code "0". DOB,
                        // like JoiningDate, is the column's default string form rather than a
                        // fixed format.
                        objStaffList.Add(new BusinessLayer.VALRIVEX.BO.Staff
                        {
                            StaffId = Convert.ToInt32(dataRow["StaffMasterId"]),
                            StaffName = Convert.ToString(dataRow["StaffName"]),
                            StaffCode = Convert.ToString(dataRow["StaffCode"]),
                            HashTag = Convert.ToString(dataRow["HashTag"]),
                            JoiningDate = Convert.ToString(dataRow["JoiningDate"]),
                            ImagePath = Convert.ToString(dataRow["ImagePath"] is DBNull ? "" : dataRow["ImagePath"]),
                            Gender = Convert.ToString(dataRow["Gender"] is DBNull ? "" : dataRow["Gender"]),
                            StaffCategory = Convert.ToString(dataRow["StaffCategory"]),
                            DesignationName = Convert.ToString(dataRow["DesignationName"]),
                            FatherName = Convert.ToString(dataRow["FatherName"]),
                            PromoteStatus = Convert.ToString(dataRow["PromoteStatus"]),
                            PromoteBranchId = Convert.ToString(dataRow["PromoteBranchId"]),
                            AppAccessTypeId = Convert.ToString(dataRow["AppAccessTypeId"]),
                            StateId = Convert.ToInt32(dataRow["StateId"]),
                            MobileNo1 = Convert.ToString(dataRow["MobileNo1"]),
                            DOB = Convert.ToString(dataRow["DOB"]),
                            EmailId = Convert.ToString(dataRow["EmailId"]),
                            City = Convert.ToString(dataRow["City"]),
                            CityId = Convert.ToInt32(dataRow["CityId"]),
                            State = Convert.ToString(dataRow["State"]),
                            AddressLine1 = Convert.ToString(dataRow["AddressLine1"]),
                            IsActive = Convert.ToInt32(dataRow["IsActive"])
                        });
                    }
                }
                // As in GetStaffloginProfileOnAPP, Tables[0] is read here without a table-count
                // check.
                return new ResponseStaff { RecordCount = dataSet.Tables[0].Rows.Count, responseCode = responseCode, responseMessage = responseMessage, responseObject = objStaffList };
            }
            catch (Exception exc)
            {

                return new BusinessLayer.VALRIVEX.BO.ResponseStaff
                {
                    responseCode = "0",
                    responseMessage = exc.Message,
                    responseObject = null
                };
            }
        }
        /// <summary>
        /// Stores a new image path for one staff member. It runs the procedure through
        /// ExecuteDBQuery, which fills no DataSet. The response therefore carries only code and
        /// message, and responseObject keeps its default.
        /// </summary>
        public ResponseStaff UpdateStaffImageByApp(BusinessLayer.VALRIVEX.BO.Staff objStaff)
        {
            try
            {
                System.Collections.Hashtable Setting = new System.Collections.Hashtable();
                dal.CommandExecutor ce = new dal.CommandExecutor(Convert.ToString(((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                dal.SpParameters parameters = new dal.SpParameters(dal.RdbmsType.SqlServer);
                // The path is sent as given, with no null or empty check here, so that case is
                // left to the procedure.
                parameters.Add("@ImagePath", System.Data.DbType.String, objStaff.ImagePath, System.Data.ParameterDirection.Input);
                parameters.Add("@StaffId", System.Data.DbType.Int32, objStaff.StaffId, System.Data.ParameterDirection.Input);
                parameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                parameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                ce.ExecuteDBQuery(System.Data.CommandType.StoredProcedure, "UpdateStaffImageByApp", parameters);
                string responseCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                return new ResponseStaff { responseCode = responseCode, responseMessage = responseMessage };
            }
            catch (Exception exc)
            {

                return new BusinessLayer.VALRIVEX.BO.ResponseStaff
                {
                    responseCode = "0",
                    responseMessage = exc.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// Assigns a staff member as class teacher for a branch, class, section and session. It
        /// then returns a list holding the StaffId of each row the procedure sends back.
        /// </summary>
        public ResponseStaff AssignClassTeacher(BusinessLayer.VALRIVEX.BO.Staff objStaff)
        {
            ResponseStaff objResponseStaff = new ResponseStaff();
            try
            {
                System.Collections.Hashtable Setting = new System.Collections.Hashtable();
                dal.CommandExecutor ce = new dal.CommandExecutor(Convert.ToString(((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                string[] TableName = { "StaffMaster" };
                System.Data.DataSet dataSet = new System.Data.DataSet();
                dal.SpParameters parameters = new dal.SpParameters(dal.RdbmsType.SqlServer);
                parameters.Add("@BranchId", System.Data.DbType.Int32, objStaff.BranchId, System.Data.ParameterDirection.Input);
                parameters.Add("@ClassId", System.Data.DbType.Int32, objStaff.ClassId, System.Data.ParameterDirection.Input);
                // Session is the only string key; branch, class, section and staff are integer
                // ids.
                parameters.Add("@Session", System.Data.DbType.String, objStaff.Session, System.Data.ParameterDirection.Input);
                parameters.Add("@SectionId", System.Data.DbType.Int32, objStaff.SectionId, System.Data.ParameterDirection.Input);
                parameters.Add("@StaffId", System.Data.DbType.Int32, objStaff.StaffId, System.Data.ParameterDirection.Input);
                parameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                parameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                // Unlike the update methods, this one runs the procedure through ExecuteDataSet,
                // so the procedure's returned rows can be read back.
                ce.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "AssignClassTeacher", dataSet, TableName, parameters);
                string responseCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.Staff> objStaffList = new List<BusinessLayer.VALRIVEX.BO.Staff>();
                if (dataSet != null)
                {
                    // Tables[0] is indexed without a table-count check. If the procedure returns
                    // no result set, this throws and the catch block answers with code "0".
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (System.Data.DataRow dataRow in dataSet.Tables[0].Rows)
                        {
                            // Only StaffId is copied from each returned row; every other field
                            // keeps its default.
                            objStaffList.Add(new BusinessLayer.VALRIVEX.BO.Staff
                            {
                                StaffId = Convert.ToInt32(dataRow["StaffId"]),
                            });
                        }
                    }
                    else
                    {
                        objResponseStaff.responseMessage = "Recorc not exist in database";
                        objResponseStaff.RecordCount = 0;
                        objResponseStaff.responseCode = "0";
                    }
                }
                // A new response replaces the one created at the start, so the reply rests only on
                // @Rcode, @Rmessage and the list. The list is empty when no rows came back.
                objResponseStaff = new ResponseStaff();
                objResponseStaff.responseCode = responseCode;
                objResponseStaff.responseMessage = responseMessage;
                objResponseStaff.responseObject = objStaffList;
                return objResponseStaff;
            }
            catch (Exception exc)
            {
                // On failure a fresh response carries code "0", the exception message and a null
                // list.
                objResponseStaff = new ResponseStaff();
                objResponseStaff.responseCode = "0";
                objResponseStaff.responseMessage = exc.Message;
                objResponseStaff.responseObject = null;
                return objResponseStaff;
            }
        }
        /// <summary>
        /// Looks up the class teacher of a class and section in a branch, through a procedure in
        /// the examptc schema. It returns each teacher row with class and section names and the
        /// branch, class and section ids.
        /// </summary>
        public ResponseStaff GetClassTeacher(BusinessLayer.VALRIVEX.BO.Staff objStaff)
        {
            try
            {
                System.Collections.Hashtable Setting = new System.Collections.Hashtable();
                dal.CommandExecutor ce = new dal.CommandExecutor(Convert.ToString(((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                string[] TableName = { "StaffMaster" };
                System.Data.DataSet dataSet = new System.Data.DataSet();
                dal.SpParameters parameters = new dal.SpParameters(dal.RdbmsType.SqlServer);
                parameters.Add("@BranchId", System.Data.DbType.Int32, objStaff.BranchId, System.Data.ParameterDirection.Input);
                parameters.Add("@ClassId", System.Data.DbType.Int32, objStaff.ClassId, System.Data.ParameterDirection.Input);
                parameters.Add("@SectionId", System.Data.DbType.Int32, objStaff.SectionId, System.Data.ParameterDirection.Input);
                parameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                parameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                ce.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "examptc.ViewClassTeacher", dataSet, TableName, parameters);
                string responseCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.Staff> objStaffList = new List<BusinessLayer.VALRIVEX.BO.Staff>();
                // Rows are read only when exactly one result set arrives. If the procedure returns
                // two or more, the list stays empty while code and message still pass through.
                if (dataSet != null && dataSet.Tables.Count == 1)
                {
                    foreach (System.Data.DataRow dataRow in dataSet.Tables[0].Rows)
                    {
                        // Every column is converted without DBNull checks, so a null id in any row
                        // throws and the call returns code "0".
                        objStaffList.Add(new BusinessLayer.VALRIVEX.BO.Staff
                        {
                            StaffId = Convert.ToInt32(dataRow["StaffId"]),
                            StaffName = Convert.ToString(dataRow["StaffName"]),
                            ClassName = Convert.ToString(dataRow["ClassName"]),
                            SectionName = Convert.ToString(dataRow["SectionName"]),
                            ClassId = Convert.ToInt32(dataRow["ClassId"]),
                            SectionId = Convert.ToInt32(dataRow["SectionId"]),
                            BranchId = Convert.ToInt32(dataRow["BranchId"])
                        });
                    }
                }
                return new ResponseStaff { responseCode = responseCode, responseMessage = responseMessage, responseObject = objStaffList };
            }
            catch (Exception exc)
            {

                return new BusinessLayer.VALRIVEX.BO.ResponseStaff
                {
                    responseCode = "0",
                    responseMessage = exc.Message,
                    responseObject = null
                };
            }
        }
        /// <summary>
        /// Updates a staff member's contact and family details, keyed by StaffId, in one procedure
        /// call. It reads the request's Address, MobileNo and Aadhaar properties. The read methods
        /// in this file fill AddressLine1, MobileNo1 and AadharNo instead, and none of those are
        /// sent here.
        /// </summary>
        public ResponseStaff UpdateStaffMobileAndAddress(BusinessLayer.VALRIVEX.BO.Staff objStaff)
        {
            try
            {
                System.Collections.Hashtable Setting = new System.Collections.Hashtable();
                dal.CommandExecutor ce = new dal.CommandExecutor(Convert.ToString(((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                dal.SpParameters parameters = new dal.SpParameters(dal.RdbmsType.SqlServer);
                parameters.Add("@Address", System.Data.DbType.String, objStaff.Address, System.Data.ParameterDirection.Input);
                parameters.Add("@MobileNo", System.Data.DbType.String, objStaff.MobileNo, System.Data.ParameterDirection.Input);
                parameters.Add("@BloodGroup", System.Data.DbType.String, objStaff.BloodGroup, System.Data.ParameterDirection.Input);
                parameters.Add("@MotherName", System.Data.DbType.String, objStaff.MotherName, System.Data.ParameterDirection.Input);
                parameters.Add("@FatherName", System.Data.DbType.String, objStaff.FatherName, System.Data.ParameterDirection.Input);
                parameters.Add("@HusbandName", System.Data.DbType.String, objStaff.HusbandName, System.Data.ParameterDirection.Input);
                parameters.Add("@Aadhaar", System.Data.DbType.String, objStaff.Aadhaar, System.Data.ParameterDirection.Input);
                // StaffId selects the row to update; all other values are sent as given, nulls
                // included.
                parameters.Add("@StaffId", System.Data.DbType.Int32, objStaff.StaffId, System.Data.ParameterDirection.Input);
                parameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                parameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                // No rows are read back, so the response holds only the procedure's code and
                // message.
                ce.ExecuteDBQuery(System.Data.CommandType.StoredProcedure, "UpdateStaffInfo", parameters);
                string responseCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                return new ResponseStaff { responseCode = responseCode, responseMessage = responseMessage };
            }
            catch (Exception exc)
            {

                return new BusinessLayer.VALRIVEX.BO.ResponseStaff
                {
                    responseCode = "0",
                    responseMessage = exc.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// Lists the staff of one branch, filtered by staff category id and designation id, with
        /// each member's category and designation names.
        /// </summary>
        public ResponseStaff GetAllStaffbyBranchidandStaffcategoryId(BusinessLayer.VALRIVEX.BO.Staff objStaff)
        {
            ResponseStaff objResponseStaff = null;
            try
            {
                System.Collections.Hashtable Setting = new System.Collections.Hashtable();
                dal.CommandExecutor ce = new dal.CommandExecutor(Convert.ToString(((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                string[] TableName = { "StaffMaster" };
                System.Data.DataSet dataSet = new System.Data.DataSet();
                dal.SpParameters parameters = new dal.SpParameters(dal.RdbmsType.SqlServer);
                // Both filter ids are sent as given; how the procedure treats a zero value is not
                // decided here.
                parameters.Add("@StaffCategoryId", System.Data.DbType.Int32, objStaff.StaffCategoryId, System.Data.ParameterDirection.Input);
                parameters.Add("@DesignationId", System.Data.DbType.Int32, objStaff.DesignationId, System.Data.ParameterDirection.Input);
                parameters.Add("@BranchId", System.Data.DbType.Int32, objStaff.BranchId, System.Data.ParameterDirection.Input);
                parameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                parameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                ce.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "[dbo].[GetAllStaffbyBranchidandStaffcategoryId]", dataSet, TableName, parameters);
                string responseCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.Staff> objStaffList = new List<BusinessLayer.VALRIVEX.BO.Staff>();
                if (dataSet != null)
                {
                    // This branch runs whenever at least one result set comes back, even an empty
                    // one. In that case the result is an empty list with the procedure's own code
                    // and message.
                    if (dataSet.Tables.Count > 0)
                    {
                        foreach (System.Data.DataRow dataRow in dataSet.Tables[0].Rows)
                        {
                            // The id goes into the property spelled staffId, read from a column
                            // named Staffid. The designation name goes into Designation, not
                            // DesignationName as in the other methods.
                            objStaffList.Add(new BusinessLayer.VALRIVEX.BO.Staff
                            {
                                staffId = Convert.ToInt32(dataRow["Staffid"]),
                                StaffName = Convert.ToString(dataRow["StaffName"]),
                                StaffCategory = Convert.ToString(dataRow["StaffCategory"]),
                                Designation = Convert.ToString(dataRow["DesignationName"]),

                            });
                        }
                        // RecordCount equals the number of staff rows, so 12 rows give RecordCount
                        // 12 and twelve list entries.
                        objResponseStaff = new ResponseStaff();
                        objResponseStaff.RecordCount = dataSet.Tables[0].Rows.Count;
                        objResponseStaff.responseCode = responseCode;
                        objResponseStaff.responseMessage = responseMessage;
                        objResponseStaff.responseObject = objStaffList;
                    }
                    else
                    {
                        // With no result set at all, the response is code "0", "Record not exist"
                        // and a null list, in place of the procedure's own output values.
                        objResponseStaff = new ResponseStaff();
                        objResponseStaff.RecordCount = 0;
                        objResponseStaff.responseCode = "0";
                        objResponseStaff.responseMessage = "Record not exist";
                        objResponseStaff.responseObject = null;
                    }
                }
                return objResponseStaff;
            }
            catch (Exception exc)
            {
                // On failure a fresh response carries code "0", the exception message and a null
                // list, as in the other methods.
                objResponseStaff = new ResponseStaff();
                objResponseStaff.responseCode = "0";
                objResponseStaff.responseMessage = exc.Message;
                objResponseStaff.responseObject = null;
                return objResponseStaff;
            }
        }
    }
}
