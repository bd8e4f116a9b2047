/*
 * Reads and writes staff records and their branch links through SQL Server stored procedures, for
 * the partial Staff API class. Each method builds a CommandExecutor from the connection string
 * held in the application-level "Setting" hashtable. It fills an SpParameters set with inputs plus
 * the @Rcode and @Rmessage outputs, runs one procedure, and copies those two outputs into the
 * response. Read methods either map DataSet rows into business objects or serialize whole tables
 * to JSON strings. Write methods send a list as a structured (table-valued) parameter. Every
 * method catches any exception and returns code "0" with the exception message instead of
 * throwing.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.VALRIVEX.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;




namespace BusinessLayer.VALRIVEX.API
{
    public partial class Staff : Common
    {
        /// <summary>
        /// Runs the staff delete-list procedure and joins its three result sets in memory. Table 0
        /// holds one row per staff member. Table 1 holds branch rows, matched on StaffId =
        /// StaffMasterId. Table 2 holds user-type rows, matched on StaffMasterId. For every staff
        /// row, both child tables are scanned in full, so the work grows with staff count times
        /// child row count.
        /// </summary>
        public ResponseStaff GetStaffdeleteListWithCategory(BusinessLayer.VALRIVEX.BO.Staff objStaff)
        {
            try
            {
                Hashtable HshOut = new Hashtable();
                // The cast and lookup run inside the try. A missing "Setting" entry or connection
                // string ends in the catch and returns a code "0" response rather than an
                // exception.
                CommandExecutor ceAPP = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                // These names label the result sets in order. The mapping below reads them by
                // position (0, 1, 2), so the procedure must return staff, branch and user-type
                // sets in exactly this order.
                string[] tablenames = { "StaffMaster", "Branch", "UserType" };

                SpParameters spParam1 = new SpParameters(RdbmsType.SqlServer);
                spParam1.Add("@Action", DbType.String, objStaff.Action, ParameterDirection.Input);
                spParam1.Add("@StaffId", DbType.Int32, objStaff.StaffId, ParameterDirection.Input);
                spParam1.Add("@IsActive", DbType.String, objStaff.IsActive1, ParameterDirection.Input);
                spParam1.Add("@SchoolId", objStaff.SchoolId == null ? DbType.Int32 : DbType.Int32, objStaff.SchoolId, ParameterDirection.Input);
                spParam1.Add("@BranchId", objStaff.BranchId == null ? DbType.Int32 : DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                spParam1.Add("@CategoryId", objStaff.CategoryId == null ? DbType.Int32 : DbType.Int32, objStaff.CategoryId, ParameterDirection.Input);
                // A null StaffCode is sent as an empty string. The nullable ids above are passed
                // through as they are.
                spParam1.Add("@StaffCode", DbType.String, objStaff.StaffCode == null ? "" : objStaff.StaffCode, ParameterDirection.Input);

                spParam1.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam1.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ceAPP.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETDelStaffList3june2024", ds, tablenames, spParam1);
                // Output parameters are read only after the procedure has run. Their values become
                // the response code and message unchanged, even when rows were also returned.
                string rcode = Convert.ToString(spParam1.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(spParam1.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.VALRIVEX.BO.Staff> objStaffList = new List<BusinessLayer.VALRIVEX.BO.Staff>();
                if (ds != null)
                {
                    // Only the presence of one table is checked, but Tables[1] and Tables[2] are
                    // indexed below. If the procedure returns fewer than three sets, that indexing
                    // throws and the catch turns it into a code "0" response.
                    if (ds.Tables.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // Accumulators are reset for each staff row, so branch and user-type
                            // data never carries over from the previous staff member.
                            string BranchNames = "";
                            string UserTypes = "";
                            string SchoolName = "";
                            int SchoolId = 0;
                            List<BusinessLayer.SuperAdmin.BO.BranchMaster> br = new List<BusinessLayer.SuperAdmin.BO.BranchMaster>();
                            foreach (DataRow row1 in ds.Tables[1].Rows)
                            {

                                // Both sides go through Convert.ToInt32, so a DBNull id in either
                                // table throws and fails the whole call rather than skipping the
                                // row.
                                if (Convert.ToInt32(row1["StaffId"]) == Convert.ToInt32(row["StaffMasterId"]))
                                {
                                    br.Add(new BusinessLayer.SuperAdmin.BO.BranchMaster
                                    {
                                        BranchId = Convert.ToInt32(row1["BranchId"]),
                                        BranchName = Convert.ToString(row1["BranchName"]),
                                        SchoolId = Convert.ToInt32(row1["SchoolId"]),
                                        SchoolName = Convert.ToString(row1["SchoolName"]),
                                        StaffId = Convert.ToInt32(row1["StaffId"]),

                                    });
                                    // Branch names are joined with an HTML line break after each
                                    // one. For example, "North" and "South" give
                                    // "North<BR>South<BR>" here, and the trailing break is cut off
                                    // below.
                                    BranchNames = BranchNames + Convert.ToString(row1["BranchName"]) + "<BR>";
                                    // Overwritten on every matching row, so a staff member linked
                                    // to several branches reports the school of the last matching
                                    // branch row. A staff member with no branch rows keeps "" and
                                    // 0.
                                    SchoolName = Convert.ToString(row1["SchoolName"]);
                                    SchoolId = Convert.ToInt32(row1["SchoolId"]);

                                }

                            }
                            if (BranchNames.Length > 0)
                            {
                                // Removes the final four characters, which are always the trailing
                                // "<BR>" added above. For example, "North<BR>South<BR>" becomes
                                // "North<BR>South". With no matches the string stays empty.
                                BranchNames = BranchNames.Substring(0, BranchNames.Length - 4);
                            }


                            List<BusinessLayer.SuperAdmin.BO.AppAccessTypeList> App = new List<BusinessLayer.SuperAdmin.BO.AppAccessTypeList>();
                            foreach (DataRow row2 in ds.Tables[2].Rows)
                            {
                                if (Convert.ToInt32(row2["StaffMasterId"]) == Convert.ToInt32(row["StaffMasterId"]))
                                {
                                    App.Add(new BusinessLayer.SuperAdmin.BO.AppAccessTypeList
                                    {
                                        AppAccessTypeId = Convert.ToInt32(row2["AppAccessTypeId"]),
                                        AppAccess = Convert.ToString(row2["UserType"]),
                                        BrId = Convert.ToInt32(row2["StaffMasterId"]),
                                        AppAccessId = Convert.ToInt32(row2["AppAccessID"]),
                                    });
                                    // A comma is put before each name. For example, "Admin" then
                                    // "Teacher" builds ",Admin,Teacher".
                                    UserTypes = UserTypes + "," + Convert.ToString(row2["UserType"]);
                                }
                            }
                            if (UserTypes.Length > 0)
                            {
                                // Drops the leading comma, so ",Admin,Teacher" becomes
                                // "Admin,Teacher". An empty string is left as it is.
                                UserTypes = UserTypes.Substring(1, UserTypes.Length - 1);
                            }
                            // Dates are formatted as dd-MM-yyyy, and nullable dates become "".
                            // Columns guarded with "is DBNull" default to "" or 0. JoiningDate,
                            // IsActive, HaveAppacces, StaffCategoryId and DesignationId have no
                            // guard, so a DBNull in any of them throws and the whole list is lost
                            // to a code "0" response. StaffType falls back to "0" when it is
                            // DBNull.
                            objStaffList.Add(new BusinessLayer.VALRIVEX.BO.Staff
                            {
                                StaffId = Convert.ToInt32(row["StaffMasterId"]),
                                StaffName = Convert.ToString(row["StaffName"]),
                                StaffCode = Convert.ToString(row["StaffCode"]),
                                JoiningDate = Convert.ToDateTime(row["JoiningDate"]).ToString("dd-MM-yyyy"),
                                ConfirmationDate = row["confirmationdate"] == DBNull.Value || row["confirmationdate"] == null ? "" : Convert.ToDateTime(row["confirmationdate"]).ToString("dd-MM-yyyy"),
                                ImagePath = Convert.ToString(row["ImagePath"] is DBNull ? "" : row["ImagePath"]),
                                AadharPath = Convert.ToString(row["AAdharPath"] is DBNull ? "" : row["AAdharPath"]),
                                OtherDocPath = Convert.ToString(row["OtherDocPath"] is DBNull ? "" : row["OtherDocPath"]),
                                PanPath = Convert.ToString(row["PanPath"] is DBNull ? "" : row["PanPath"]),
                                AadharNoId = Convert.ToInt32(row["AadharId"] is DBNull ? 0 : row["AadharId"]),
                                PanNoId = Convert.ToInt32(row["PanId"] is DBNull ? 0 : row["PanId"]),
                                OtherDocumentId = Convert.ToInt32(row["OtherDocId"] is DBNull ? 0 : row["OtherDocId"]),
                                IsActive = Convert.ToInt32(row["IsActive"]),
                                MobileNo1 = Convert.ToString(row["MobileNo1"] is DBNull ? "" : row["MobileNo1"]),
                                MobileNo2 = Convert.ToString(row["MobileNo2"] is DBNull ? "" : row["MobileNo2"]),
                                AddressLine1 = Convert.ToString(row["AddressLine1"]),
                                AddressLine2 = Convert.ToString(row["AddressLine2"]),
                                AadharNo = Convert.ToString(row["AadharNo"]),
                                PanNo = Convert.ToString(row["PanNo"]),
                                OtherDocumentName = Convert.ToString(row["OtherDocument"]),
                                GenderId = Convert.ToInt32(row["GenderId"] is DBNull ? 0 : row["GenderId"]),
                                Gender = Convert.ToString(row["Gender"] is DBNull ? "" : row["Gender"]),
                                CountryId = Convert.ToInt32(row["CountryMasterId"] is DBNull ? 0 : row["CountryMasterId"]),
                                Country = Convert.ToString(row["CountryName"] is DBNull ? "" : row["CountryName"]),
                                StateId = Convert.ToInt32(row["StateMasterId"] is DBNull ? 0 : row["StateMasterId"]),
                                State = Convert.ToString(row["StateName"] is DBNull ? "" : row["StateName"]),
                                CityId = Convert.ToInt32(row["CityId"] is DBNull ? 0 : row["CityId"]),
                                City = Convert.ToString(row["CityName"] is DBNull ? "" : row["CityName"]),
                                HaveAppacces = Convert.ToInt32(row["HaveAppacces"]),
                                EmergencyMobileNo = Convert.ToString(row["EmergencyMobileNo"]),
                                StaffCategoryId = Convert.ToInt32(row["StaffCategoryId"]),
                                StaffCategory = Convert.ToString(row["StaffCategory"]),
                                DesignationId = Convert.ToInt32(row["DesignationId"]),
                                DesignationName = Convert.ToString(row["DesignationName"]),
                                DOB = row["DOB"] == DBNull.Value || row["DOB"] == null ? "" : Convert.ToDateTime(row["DOB"]).ToString("dd-MM-yyyy"),
                                RelieveDate = row["RelieveDate"] == DBNull.Value || row["RelieveDate"] == null ? "" : Convert.ToDateTime(row["RelieveDate"]).ToString("dd-MM-yyyy"),
                                BankDetail = Convert.ToString(row["BankDetail"]),
                                FatherName = Convert.ToString(row["FatherName"]),
                                MotherName = Convert.ToString(row["MotherName"]),
                                HusbandName = Convert.ToString(row["HusbandName"]),
                                FamilyId = Convert.ToString(row["FamilyId"]),
                                Qualification = Convert.ToString(row["Qualification"]),
                                EmailId = Convert.ToString(row["EmailId"]),
                                OtherDetails = Convert.ToString(row["OtherDetails"]),
                                StaffType = row["StaffType"] == DBNull.Value || row["StaffType"] == (object)"" ? "0" : Convert.ToString(row["StaffType"]),
                                BranchMasterList = br,
                                BranchNames = BranchNames,
                                AppAccessTypeList = App,
                                UserTypes = UserTypes,
                                SchoolName = SchoolName,
                                SchoolId = SchoolId,
                                BloodGroup = Convert.ToString(row["BloodGroup"]),
                                EmpId = Convert.ToString(row["EmpId"]),
                            });
                        }
                    }
                }
                // The list may be empty when no staff rows came back. The code and message still
                // come from the procedure.
                return new ResponseStaff { responseCode = rcode, responseMessage = rmessage, responseObject = objStaffList };
            }
            catch (Exception ex)
            {
                StackTrace str = new StackTrace();

                // Any failure, including a missing column or a bad cast in the mapping above,
                // discards any partial list and returns a null object.
                return new ResponseStaff { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }



        /// <summary>
        /// Saves a staff member's branch links by sending objStaff.BranchMasterList as a
        /// table-valued parameter, along with the acting user and the caller's IP address. A null
        /// list throws in the foreach and comes back as code "0". An empty list sends an empty
        /// table.
        /// </summary>
        public ResponseStaff StaffBranchAssignment(BusinessLayer.VALRIVEX.BO.Staff objStaff)
        {
            ResponseStaff objResponse = new ResponseStaff();

            try
            {
                Hashtable HshOut = new Hashtable();
                CommandExecutor ceAPP = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tablenames = { "StaffMaster" };
                DataTable dt = new DataTable();
                // Rows are added by position, so each value follows this column order: BranchId,
                // then StaffId. AssignUnassignedBranchToStaff below builds its table in the
                // opposite order.
                dt.Columns.Add("BranchId");
                dt.Columns.Add("StaffId");

                foreach (BusinessLayer.SuperAdmin.BO.BranchMaster objClass in objStaff.BranchMasterList)
                {
                    dt.Rows.Add(objClass.BranchId, objClass.StaffId);
                }
                SpParameters spParam = new SpParameters(RdbmsType.SqlServer);
                spParam.AddSQL("@BranchList", SqlDbType.Structured, dt, ParameterDirection.Input);
                // Declared InputOutput, but only @Rcode and @Rmessage are read back after the
                // call.
                spParam.Add("@StaffId", DbType.Int32, objStaff.StaffId, ParameterDirection.InputOutput);
                spParam.Add("@InsertedUserID", DbType.Int32, objStaff.InsertedUserID, ParameterDirection.Input);
                spParam.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Runs the procedure without reading result sets, so the response carries only the
                // status outputs and a null object.
                ceAPP.ExecuteDBQuery(CommandType.StoredProcedure, "[examptc].[StaffBranchAssignment_]", spParam);
                string rcode = Convert.ToString(spParam.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage"));
                objResponse.responseCode = rcode;
                objResponse.responseMessage = rmessage;
                objResponse.responseObject = null;
            }
            catch (Exception ex)
            {
                // On failure RecordCount is also set to 0, and responseObject keeps the value it
                // was given when the response object was created.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;


        }

        /// <summary>
        /// Runs one procedure for a school and staff category and returns its three result sets
        /// (staff, branches, existing assignments) as JSON text, not typed objects. The text is
        /// placed in the dtasstring, dtasstring2 and dtasstring3 fields of a single Staff object.
        /// </summary>
        public ResponseStaff getStaffBranchOrStaffBranchAssignment(BusinessLayer.VALRIVEX.BO.Staff objStaff)
        {
            string finalJSON = string.Empty;
            string finalJSON1 = string.Empty;
            string finalJSON2 = string.Empty;
            try
            {
                Hashtable HshOut = new Hashtable();
                CommandExecutor ceAPP = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tablenames = { "StaffList", "BranchList", "StaffBranchAssignmentList" };
                

                SpParameters spParam1 = new SpParameters(RdbmsType.SqlServer);
                spParam1.Add("@Schoolid", DbType.Int32, objStaff.SchoolId, ParameterDirection.Input);
                spParam1.Add("@StaffCategoryId", DbType.Int32, objStaff.StaffCategoryId, ParameterDirection.Input);
                spParam1.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam1.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ceAPP.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GetBranchStaffOrBranchstaffAssignment]", ds, tablenames, spParam1);
                string rcode = Convert.ToString(spParam1.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(spParam1.GetOutputParamValue("@Rmessage"));

                List<VALRIVEX.BO.Staff> objStaffList = new List<VALRIVEX.BO.Staff>();
                if (ds != null)
                {
                    // Each table is indexed directly, so a result with fewer than three sets
                    // throws and returns code "0". A table with no rows leaves its JSON string
                    // empty instead of "[]".
                    if (ds.Tables[0].Rows.Count > 0)
                    {

                        finalJSON = JsonConvert.SerializeObject(ds.Tables[0]);
                    }
                    if (ds.Tables[1].Rows.Count > 0)
                    {

                        finalJSON1 = JsonConvert.SerializeObject(ds.Tables[1]);
                    }
                    if (ds.Tables[2].Rows.Count > 0)
                    {

                        finalJSON2 = JsonConvert.SerializeObject(ds.Tables[2]);
                    }
                }

                // On success the list always holds exactly one wrapper object, even when all three
                // JSON strings are empty.
                objStaffList.Add(new VALRIVEX.BO.Staff
                {
                    dtasstring = finalJSON,
                    dtasstring2 = finalJSON1,
                    dtasstring3 = finalJSON2,
                });

               

                return new ResponseStaff { responseCode = rcode, responseMessage = rmessage, responseObject = objStaffList };
            }
            catch (Exception ex)
            {
                StackTrace str = new StackTrace();

                 return new ResponseStaff { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }

        /// <summary>
        /// Sends a list of staff-to-branch pairs from objStaff.AssignStaffBranch to the assignment
        /// procedure as one table-valued parameter, along with the user id and IP address.
        /// objResponse is assigned on both the success and failure paths, so a non-null response is
        /// always returned.
        /// </summary>
        public ResponseStaff AssignUnassignedBranchToStaff(BusinessLayer.VALRIVEX.BO.Staff objStaff)
        {
            string rcode = string.Empty;
            string rmessage = string.Empty;
            ResponseStaff objResponse = null;
            try
            {
                Hashtable HshOut = new Hashtable();
                CommandExecutor ceAPP = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tablenames = { "StaffClassSubjectAssignment" };
                DataTable dt = new DataTable();
                // Column order is StaffId, then BranchId, matching the order the values are added
                // below.
                dt.Columns.Add("StaffId");
                dt.Columns.Add("BranchId");
                
                // A null AssignStaffBranch list throws here and is reported as code "0" before the
                // procedure is called.
                foreach (AssignStaffBranch objClass in objStaff.AssignStaffBranch)
                {
                    dt.Rows.Add(objClass.StaffId, objClass.BranchId);
                }
                SpParameters spParam = new SpParameters(RdbmsType.SqlServer);
                spParam.AddSQL("@AssignStaffBranch", SqlDbType.Structured, dt, ParameterDirection.Input);
                spParam.Add("@IPAddress", System.Data.DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                spParam.Add("@InsertedUserID", DbType.Int32, objStaff.InsertedUserID, ParameterDirection.Input);
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // No result set is read; only the status outputs are copied into the response.
                ceAPP.ExecuteDBQuery(CommandType.StoredProcedure, "[dbo].[AssignUnassignedBranchToStaff]", spParam);
                rcode = Convert.ToString(spParam.GetOutputParamValue("@Rcode"));
                rmessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage"));


                objResponse = new ResponseStaff();
                objResponse.responseCode = rcode;
                objResponse.responseMessage = rmessage;
                objResponse.responseObject = null;
            }
            catch (Exception ex)
            {
                objResponse = new ResponseStaff();
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }

        /// <summary>
        /// Takes the same school and staff-category inputs as the three-table method above. It
        /// returns only the assignment result set, as JSON text in dtasstring of a single Staff
        /// object.
        /// </summary>
        public ResponseStaff GetAssignDetailBranchToStaff(BusinessLayer.VALRIVEX.BO.Staff objStaff)
        {
            string finalJSON = string.Empty;
            try
            {
                Hashtable HshOut = new Hashtable();
                CommandExecutor ceAPP = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tablenames = { "StaffBranchAssignmentList" };

                SpParameters spParam1 = new SpParameters(RdbmsType.SqlServer);
                spParam1.Add("@Schoolid", DbType.Int32, objStaff.SchoolId, ParameterDirection.Input);
                spParam1.Add("@StaffCategoryId", DbType.Int32, objStaff.StaffCategoryId, ParameterDirection.Input);
                spParam1.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam1.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ceAPP.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GetAssignDetailBranchToStaff]", ds, tablenames, spParam1);
                string rcode = Convert.ToString(spParam1.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(spParam1.GetOutputParamValue("@Rmessage"));


                List<BusinessLayer.VALRIVEX.BO.Staff> objStaffList = new List<BusinessLayer.VALRIVEX.BO.Staff>();
                if (ds != null)
                {
                    // An empty table leaves finalJSON as an empty string. A missing table throws
                    // and is returned as code "0".
                    if (ds.Tables[0].Rows.Count > 0)
                    {

                        finalJSON = JsonConvert.SerializeObject(ds.Tables[0]);
                    }
                    
                }

                objStaffList.Add(new BusinessLayer.VALRIVEX.BO.Staff
                {
                    dtasstring = finalJSON,
                });



                return new ResponseStaff { responseCode = rcode, responseMessage = rmessage, responseObject = objStaffList };
            }
            catch (Exception ex)
            {
                StackTrace str = new StackTrace();

                return new ResponseStaff { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }

        /// <summary>
        /// Lists the staff of one branch as typed StaffListNew items, wrapped in the generic
        /// ResponseClass instead of ResponseStaff.
        /// </summary>
        public ResponseClass<StaffListNew> GetStaffListByBranchId(BusinessLayer.VALRIVEX.BO.Staff objStaff)
        {
            // Created before the try so the catch can fill in and return the same instance.
            ResponseClass<StaffListNew> obj = new ResponseClass<StaffListNew>();
            try
            {
                Hashtable HshOut = new Hashtable();
                CommandExecutor ceAPP = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tablenames = { "StaffBranchAssignmentList" };

                SpParameters spParam1 = new SpParameters(RdbmsType.SqlServer);
                spParam1.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                spParam1.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam1.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ceAPP.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GetStaffListByBranchId]", ds, tablenames, spParam1);
                string rcode = Convert.ToString(spParam1.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(spParam1.GetOutputParamValue("@Rmessage"));

                List<VALRIVEX.BO.StaffListNew> objList = new List<VALRIVEX.BO.StaffListNew>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row1 in ds.Tables[0].Rows)
                        {
                            // None of these columns is guarded against DBNull. A null StaffId,
                            // AppAccessType or AppAccessId throws in Convert.ToInt32 and turns the
                            // whole call into a code "0" response, while null strings become "".
                            objList.Add(new StaffListNew
                            {
                                StaffId = Convert.ToInt32(row1["StaffId"]),
                                StaffName = Convert.ToString(row1["StaffName"]),
                                MobileNo1 = Convert.ToString(row1["MobileNo1"]),
                                AppAccessType = Convert.ToInt32(row1["AppAccessType"]),
                                AppAccessId = Convert.ToInt32(row1["AppAccessId"])

                            });
                        }
                    }

                }

                obj.responseCode = rcode;
                obj.responseMessage = rmessage;
                obj.responseObject = objList;


                return obj;
            }
            catch (Exception ex)
            {
                StackTrace str = new StackTrace();

                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
                obj.responseObject = null;


                return obj;
            }
        }


        /// <summary>
        /// Fetches login-related staff details for a branch, filtered by active flag, category and
        /// school code. Each result row maps to a Staff object holding only the identity and login
        /// fields.
        /// </summary>
        public ResponseStaff GetStaffLoginDetail(BusinessLayer.VALRIVEX.BO.Staff objStaff)
        {
            try
            {
                Hashtable HshOut = new Hashtable();
                CommandExecutor ceAPP = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tablenames = { "StaffMaster" };

                SpParameters spParam1 = new SpParameters(RdbmsType.SqlServer);
                spParam1.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                // IsActive1 is sent here as Int32, while the delete-list method sends the same
                // property as String.
                spParam1.Add("@isActive", DbType.Int32, objStaff.IsActive1, ParameterDirection.Input);
                spParam1.Add("@Category", DbType.Int32, objStaff.Category, ParameterDirection.Input);
                spParam1.Add("@SchoolCode", DbType.String, objStaff.SchoolCode, ParameterDirection.Input);
                spParam1.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam1.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ceAPP.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetStaffLogin", ds, tablenames, spParam1);
                string rcode = Convert.ToString(spParam1.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(spParam1.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.VALRIVEX.BO.Staff> objStaffList = new List<BusinessLayer.VALRIVEX.BO.Staff>();
                if (ds != null)
                {
                    // Only the first result set is read. An empty table yields an empty list with
                    // the procedure's code and message.
                    if (ds.Tables.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {

                            objStaffList.Add(new BusinessLayer.VALRIVEX.BO.Staff
                            {
                                StaffId = Convert.ToInt32(row["StaffId"]),
                                StaffName = Convert.ToString(row["StaffName"]),
                                MobileNo1 = Convert.ToString(row["MobileNo1"] is DBNull ? "" : row["MobileNo1"]),
                                SchoolCode = Convert.ToString(row["SchoolCode"]),
                                UserName = Convert.ToString(row["UserName"]),
                                StaffCode = Convert.ToString(row["StaffCode"]),
                                DesignationName = Convert.ToString(row["DesignationName"]),


                            });
                        }
                    }
                }
                return new ResponseStaff { responseCode = rcode, responseMessage = rmessage, responseObject = objStaffList };
            }
            catch (Exception ex)
            {
                StackTrace str = new StackTrace();

                return new ResponseStaff { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }




    }
}
