/*
 * Methods of the partial Staff class that save and read staff TDS details and staff lists through
 * SQL Server stored procedures. Each method reads the connection string from the application-level
 * "Setting" Hashtable, builds SpParameters with the output pair @Rcode and @Rmessage, runs one
 * procedure, and copies those outputs into responseCode and responseMessage. Reader methods turn
 * the returned DataRows into BO.Staff objects and wrap them in a ResponseStaff, writing dates as
 * dd-MM-yyyy. That is also the format SaveStaffTDSDetails requires on input, so details read by
 * GetStaffDetailWithBranchDetail can be edited and saved again. The methods share no fields, so
 * they can be called in any order, and every one catches all exceptions and returns responseCode
 * "0" with the exception message.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.VALRIVEX.BO;
using BusinessLayer.SuperAdmin.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Web;
using static BusinessLayer.CommonClass.CommonMethods;

namespace BusinessLayer.VALRIVEX.API
{
    public partial class Staff : Common
    {


        /// <summary>
        /// Saves one staff member's TDS details through dbo.SaveDTSDetailsofStaff and returns only
        /// the procedure's code and message. On success no list is attached to the response.
        /// </summary>
        public ResponseStaff SaveStaffTDSDetails(BO.Staff objStaff)
        {
            DataSet objDataSet = new DataSet();
            ResponseStaff objResponseStaff = null;
            try
            {
                Hashtable objHashTable = new Hashtable();
                // The connection string comes from HttpContext.Current, so the call only works
                // inside a web request. Outside one, the null context throws here, and the catch
                // below turns that into code "0".
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] tableNames = new string[1];
                tableNames[0] = "StaffSectionAssignList";
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                DataTable dt = new DataTable();

                objSpParameters.Add("@StaffId", DbType.Int32, objStaff.StaffId, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@StaffName", DbType.String, objStaff.StaffName, ParameterDirection.Input);
                objSpParameters.Add("@Designation", DbType.String, objStaff.Designation, ParameterDirection.Input);
                 // C80, D80, E80 and TTA80 are passed through as strings exactly as received. They
                 // are not parsed or validated here, so any text the client sent reaches the
                 // procedure.
                 objSpParameters.Add("@C80", DbType.String, objStaff.C80, ParameterDirection.Input);
                 objSpParameters.Add("@D80", DbType.String, objStaff.D80, ParameterDirection.Input);
                 objSpParameters.Add("@E80", DbType.String, objStaff.E80, ParameterDirection.Input);
                 objSpParameters.Add("@TTA80", DbType.String, objStaff.TTA80, ParameterDirection.Input);
                // ParseExact with the invariant culture accepts only a two-digit day, a two-digit
                // month and a four-digit year, separated by hyphens. Any other form throws
                // FormatException, and a null value throws ArgumentNullException. Both happen
                // before the procedure runs, so a bad date saves nothing and returns code "0".
                DateTime dateofjoining = DateTime.ParseExact(objStaff.DateOfJoining, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                DateTime date = DateTime.ParseExact(objStaff.Date, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                 // The parsed dates are sent back out as yyyy-MM-dd strings rather than DateTime
                 // values. The procedure therefore receives year-first text whatever culture the
                 // server uses.
                 objSpParameters.Add("@DateOfJoining", DbType.String, dateofjoining.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                 objSpParameters.Add("@Date", DbType.String, date.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                 // Sends the value returned by CommonMethods.GetIPAddress, so the stored row
                 // records where the request came from.
                 objSpParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                 objSpParameters.Add("@Tentative", DbType.String,objStaff.Tentative, ParameterDirection.Input);
                 objSpParameters.Add("@Declaration", DbType.String, objStaff.Declaration, ParameterDirection.Input);
                 // The procedure stores the Radiobtn integer, and GetStaffDetailWithBranchDetail
                 // later reads it back into Radiobtn from the OldNewValue column.
                 objSpParameters.Add("@Radiobtn", DbType.Int32, objStaff.Radiobtn, ParameterDirection.Input);
                 // The initial 0 and "" are only placeholders required to declare output
                 // parameters. The real values are available only after the procedure has run.
                 objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                 objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                 // ExecuteDBQuery runs the procedure without reading a result set. It must finish
                 // before the output parameters are read.
                 objCommandExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "dbo.SaveDTSDetailsofStaff", objSpParameters);


                 // Convert.ToString turns a DBNull output into an empty string. If the procedure
                 // leaves @Rcode or @Rmessage unset, the caller receives "" instead of null.
                 string ResCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                 string ResMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                // On the success path responseObject is never assigned, so it keeps the
                // ResponseStaff default.
                objResponseStaff = new ResponseStaff();
                objResponseStaff.responseCode = ResCode;
                objResponseStaff.responseMessage = ResMessage;


            }

            catch (Exception ex)
            {
                // Any failure, whether from parsing, the connection or the procedure, is reported
                // as code "0" with the exception text in responseMessage.
                objResponseStaff = new ResponseStaff();
                objResponseStaff.responseCode = "0";
                objResponseStaff.responseMessage = ex.Message;
                objResponseStaff.responseObject = null;
                return objResponseStaff;

            }
            return objResponseStaff;

        }



        /// <summary>
        /// Reads the TDS rows for one StaffId and BranchId from
        /// dbo.GetStaffTDSDetailsWithBranchDetails. Each row also carries the branch's name, logo,
        /// address, phone, email and affiliation number, which the method returns in BO.Staff form.
        /// </summary>
        public ResponseStaff GetStaffDetailWithBranchDetail(BO.Staff objStaff)
        {
            try
            {
                Hashtable objHashTable = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDataSet = new DataSet();
                string[] tableNames = new string[1];
                tableNames[0] = "StaffMaster";
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                objSpParameters.Add("@StaffId", DbType.Int32, objStaff.StaffId, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // ExecuteDataSet fills objDataSet and labels its single result table
                // "StaffMaster". The output parameters are read only after this call returns.
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetStaffTDSDetailsWithBranchDetails", objDataSet, tableNames, objSpParameters);

                string ResCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string ResMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<BO.Staff> objStaffList = new List<BO.Staff>();

                // If no table came back, the list stays empty but the procedure's code and message
                // are still returned.
                if (objDataSet != null && objDataSet.Tables.Count > 0)
                {
                    foreach (DataRow dr in objDataSet.Tables[0].Rows)
                    {
                        // Date, BranchLogo and MobileNo1 fall back to "" when the column is
                        // DBNull, and Convert.ToString already yields "" for the other text
                        // columns. TDSID, StaffId and OldNewValue go through Convert.ToInt32, and
                        // DateOfJoining through Convert.ToDateTime, both of which throw on DBNull.
                        // A single such null row makes the whole call return code "0". Dates come
                        // out as dd-MM-yyyy, which matches what SaveStaffTDSDetails parses.
                        objStaffList.Add(new BO.Staff()
                        {
                            TDSID=Convert.ToInt32(dr["TDSID"]),
                            StaffId = Convert.ToInt32(dr["StaffId"]),
                            StaffName = Convert.ToString(dr["StaffName"]),
                            Designation = Convert.ToString(dr["Designation"]),
                            DateOfJoining = Convert.ToDateTime(dr["DateOfJoining"]).ToString("dd-MM-yyyy"),
                            C80 = Convert.ToString(dr["C80"]),
                            D80 = Convert.ToString(dr["D80"]),
                            E80 = Convert.ToString(dr["E80"]),
                            TTA80 = Convert.ToString(dr["TTA80"]),
                            Tentative = Convert.ToString(dr["Tentative"]),
                            Declaration = Convert.ToString(dr["Declaration"]),
                             Date = dr["Date"] == DBNull.Value || dr["Date"] == null ? "" : Convert.ToDateTime(dr["Date"]).ToString("dd-MM-yyyy"),
                            BranchLogo = Convert.ToString(dr["BranchLogo"] is DBNull ? "" : dr["BranchLogo"]),
                            BranchName = Convert.ToString(dr["BranchName"]),
                            AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                            MobileNo1 = Convert.ToString(dr["MobileNo1"] is DBNull ? "" : dr["MobileNo1"]),
                            EmailId = Convert.ToString(dr["EmailId"]),
                            AffiliationNo = Convert.ToString(dr["AffiliationNo"]),
                            Radiobtn = Convert.ToInt32(dr["OldNewValue"]),

                            
                            
                        });
                    }
                }
                // The list may be empty. Callers should check responseCode rather than whether the
                // list is empty.
                return new ResponseStaff()
                {
                    responseCode = ResCode,
                    responseMessage = ResMessage,
                    responseObject = objStaffList
                };
            }

            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                // A failure on any row throws away the rows already mapped. The caller gets code
                // "0" and a null responseObject, never a partial list.
                return new ResponseStaff() { responseCode = "0", responseMessage = ex.Message, responseObject = null };

            }
        }


        /// <summary>
        /// Reads the name, joining date and designation for one StaffId from SP_GetStaffForTDS.
        /// This feeds a TDS entry form.
        /// </summary>
        public ResponseStaff GetStaffForTDS(BO.Staff objStaff)
        {
            try
            {
                Hashtable objHashTable = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDataSet = new DataSet();
                string[] tableNames = new string[1];
                tableNames[0] = "StaffMaster";
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                objSpParameters.Add("@StaffId", DbType.Int32, objStaff.StaffId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetStaffForTDS", objDataSet, tableNames, objSpParameters);

                string ResCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string ResMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<BO.Staff> objStaffList = new List<BO.Staff>();

                // This check requires exactly one result table. If the procedure returns no tables
                // or more than one, the list stays empty even though the code and message are
                // still passed on.
                if (objDataSet != null && objDataSet.Tables.Count == 1)
                {
                    foreach (DataRow dr in objDataSet.Tables[0].Rows)
                    {
                        // Only three properties are filled, and every other BO.Staff member keeps
                        // its default. A DBNull JoiningDate makes Convert.ToDateTime throw, which
                        // ends in code "0".
                        objStaffList.Add(new BO.Staff()
                        {
                            StaffName = Convert.ToString(dr["StaffName"]),
                            JoiningDate = Convert.ToDateTime(dr["JoiningDate"]).ToString("dd-MM-yyyy"),
                            DesignationName = Convert.ToString(dr["DesignationName"]),
                        });
                    }
                }
                return new ResponseStaff()
                {
                    responseCode = ResCode,
                    responseMessage = ResMessage,
                    responseObject = objStaffList
                };
            }

            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                return new ResponseStaff() { responseCode = "0", responseMessage = ex.Message, responseObject = null };

            }
        }






        /// <summary>
        /// Runs SP_GETDelStaffList and stitches three result sets into one BO.Staff per row of the
        /// first set. The first set holds staff rows, the second holds branch rows and the third
        /// holds user-type rows. Each staff object receives its matching branch and user-type rows
        /// as lists and as joined display strings.
        /// </summary>
        public ResponseStaff GetStaffdeleteList1(BO.Staff objStaff)
        {
            try
            {
                Hashtable objHashTable = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDataSet = new DataSet();
                // The three names are applied to the result sets in the order the procedure
                // returns them. The loops below use Tables[1] and Tables[2] by position, so that
                // order matters.
                string[] tableNames = new string[3];
                tableNames[0] = "StaffMaster";
                tableNames[1] = "Branch";
                tableNames[2] = "UserType";
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                objSpParameters.Add("@Action", DbType.String, objStaff.Action, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", DbType.Int32, objStaff.StaffId, ParameterDirection.Input);
                // The active filter is sent as a string taken from IsActive1. IsActive, which is
                // read back below, is an integer column.
                objSpParameters.Add("@IsActive", DbType.String, objStaff.IsActive1, ParameterDirection.Input);
                objSpParameters.Add("@SchoolId",  DbType.Int32, objStaff.SchoolId, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                // A null StaffCode is sent as an empty string instead.
                objSpParameters.Add("@StaffCode", DbType.String, objStaff.StaffCode == null ? "" : objStaff.StaffCode, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETDelStaffList", objDataSet, tableNames, objSpParameters);

                string ResCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string ResMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<BO.Staff> objStaffList = new List<BO.Staff>();
                // The guard only checks that at least one table exists. The loops also index
                // Tables[1] and Tables[2], so the procedure must return all three sets; with
                // fewer, the index throws and the call returns code "0".
                if (objDataSet != null && objDataSet.Tables.Count > 0)
                {
                    foreach (DataRow dr in objDataSet.Tables[0].Rows)
                    {
                        // These accumulators are reset for every staff row, so one staff member's
                        // branches and user types never leak into the next.
                        String BranchName = "";
                        String SchoolName = "";
                        String UserTypes = "";
                        int SchoolId = 0;
                        List<BranchMaster> objles_BranchMasterList = new List<BranchMaster>();
                        // Every branch row is scanned for every staff row, so the work grows with
                        // staff rows times branch rows. Rows are matched by comparing the branch
                        // table's StaffId with the staff table's StaffMasterId.
                        foreach (DataRow dr1 in objDataSet.Tables[1].Rows)
                        {
                            if (Convert.ToInt32(dr1["StaffId"]) == Convert.ToInt32(dr["StaffMasterId"]))
                            {
                                objles_BranchMasterList.Add(new BranchMaster()
                                {
                                    BranchId = Convert.ToInt32(dr1["BranchId"]),
                                    BranchName = Convert.ToString(dr1["BranchName"]),
                                    SchoolId = Convert.ToInt32(dr1["SchoolId"]),
                                    SchoolName = Convert.ToString(dr1["SchoolName"]),
                                    StaffId = Convert.ToInt32(dr1["StaffId"]),
                                });
                                // Each matching branch name is followed by "<BR>", so several
                                // branches show on separate lines when the text is rendered as
                                // HTML.
                                BranchName += Convert.ToString(dr1["BranchName"]) + "<BR>";
                                // SchoolName and SchoolId are overwritten on every match. For a
                                // staff member in several branches, the last matching row in table
                                // order decides both values.
                                SchoolName = Convert.ToString(dr1["SchoolName"]);
                                
                                SchoolId = Convert.ToInt32(dr1["SchoolId"]);

                            }
                        }
                        // This removes the trailing 4-character "<BR>", so "Main<BR>East<BR>" (16
                        // characters) becomes "Main<BR>East". The length check skips staff with no
                        // branches, where Substring(0, -4) would throw.
                        if (BranchName.Length > 0)
                        {
                            BranchName = BranchName.Substring(0, BranchName.Length - 4);
                        }
                        List<AppAccessTypeList> objAppAccessTypeLists = new List<AppAccessTypeList>();
                        // The user-type table is matched the same way, by StaffMasterId, with a
                        // full scan for each staff row.
                        foreach (DataRow dr2 in objDataSet.Tables[2].Rows)
                        {
                            if (Convert.ToInt32(dr2["StaffMasterId"]) == Convert.ToInt32(dr["StaffMasterId"]))
                            {
                                objAppAccessTypeLists.Add(new AppAccessTypeList()
                                {
                                    AppAccessTypeId = Convert.ToInt32(dr2["AppAccessTypeId"]),
                                    AppAccess = Convert.ToString(dr2["UserType"]),
                                    BrId = Convert.ToInt32(dr2["StaffMasterId"]),
                                    AppAccessId = Convert.ToInt32(dr2["AppAccessID"]),
                                });
                                // Each user type is added with a leading comma, so the string
                                // always starts with one separator.
                                UserTypes += "," + Convert.ToString(dr2["UserType"]);

                            }
                        }
                        if (UserTypes.Length > 0)
                        {
                            // Drops that leading comma, so ",A,B" becomes "A,B". Staff with no
                            // user types keep the empty string.
                            UserTypes = UserTypes.Substring(1, UserTypes.Length - 1);
                        }

                        // Columns checked with "is DBNull" fall back to "" or 0, and DOB,
                        // RelieveDate and confirmationdate fall back to "". IsActive,
                        // HaveAppacces, StaffCategoryId, DesignationId and JoiningDate are
                        // converted without a check, so a DBNull in any of them makes the call
                        // return code "0". StaffType becomes "0" when it is DBNull or empty, and
                        // the branch and user-type values gathered above are attached here.
                        objStaffList.Add(new BO.Staff()
                        {
                            
                            StaffId = Convert.ToInt32(dr["StaffMasterId"]),
                            StaffName = Convert.ToString(dr["StaffName"]),
                            StaffCode = Convert.ToString(dr["StaffCode"]),
                            JoiningDate = Convert.ToDateTime(dr["JoiningDate"]).ToString("dd-MM-yyyy"),
                            ConfirmationDate = dr["confirmationdate"] == DBNull.Value || dr["confirmationdate"] == null ? "" : Convert.ToDateTime(dr["confirmationdate"]).ToString("dd-MM-yyyy"),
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
                            Gender = Convert.ToString(dr["Gender"] is DBNull ? "" : dr["Gender"]),
                            CountryId = Convert.ToInt32(dr["CountryMasterId"] is DBNull ? 0 : dr["CountryMasterId"]),
                            Country = Convert.ToString(dr["CountryName"] is DBNull ? "" : dr["CountryName"]),
                            StateId = Convert.ToInt32(dr["StateMasterId"] is DBNull ? 0 : dr["StateMasterId"]),
                            State = Convert.ToString(dr["StateName"] is DBNull ? "" : dr["StateName"]),
                            CityId = Convert.ToInt32(dr["CityId"] is DBNull ? 0 : dr["CityId"]),
                            City = Convert.ToString(dr["CityName"] is DBNull ? "" : dr["CityName"]),
                            HaveAppacces = Convert.ToInt32(dr["HaveAppacces"]),
                            EmergencyMobileNo = Convert.ToString(dr["EmergencyMobileNo"]),
                            StaffCategoryId = Convert.ToInt32(dr["StaffCategoryId"]),
                            StaffCategory = Convert.ToString(dr["StaffCategory"]),
                            DesignationId = Convert.ToInt32(dr["DesignationId"]),
                            DesignationName = Convert.ToString(dr["DesignationName"]),
                            DOB = dr["DOB"] == DBNull.Value || dr["DOB"] == null ? "" : Convert.ToDateTime(dr["DOB"]).ToString("dd-MM-yyyy"),
                            RelieveDate = dr["RelieveDate"] == DBNull.Value || dr["RelieveDate"] == null ? "" : Convert.ToDateTime(dr["RelieveDate"]).ToString("dd-MM-yyyy"),
                            BankDetail = Convert.ToString(dr["BankDetail"]),
                            FatherName = Convert.ToString(dr["FatherName"]),
                            MotherName = Convert.ToString(dr["MotherName"]),
                            HusbandName = Convert.ToString(dr["HusbandName"]),
                            FamilyId = Convert.ToString(dr["FamilyId"]),
                            Qualification = Convert.ToString(dr["Qualification"]),
                            EmailId = Convert.ToString(dr["EmailId"]),
                            OtherDetails = Convert.ToString(dr["OtherDetails"]),
                            StaffType = (dr["StaffType"] == DBNull.Value || Convert.ToString(dr["StaffType"]) == "" ? "0" : Convert.ToString(dr["StaffType"])), 
                            BranchMasterList = objles_BranchMasterList,
                            BranchNames = BranchName,
                            AppAccessTypeList = objAppAccessTypeLists,
                            UserTypes = UserTypes,
                            SchoolName = SchoolName,
                            SchoolId = SchoolId,
                            BloodGroup=Convert.ToString(dr["BloodGroup"]),
                            EmpId=Convert.ToString(dr["EmpId"]),
                            

                        });
                    }
                }
                // Returns one entry per staff row with the procedure's code and message, and an
                // empty list when the first table has no rows.
                return new ResponseStaff()
                {
                    responseCode = ResCode,
                    responseMessage = ResMessage,
                    responseObject = objStaffList
                };
            }

            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                // Like the other readers, any exception produces code "0" and a null
                // responseObject.
                return new ResponseStaff() { responseCode = "0", responseMessage = ex.Message, responseObject = null };

            }
        }
        /// <summary>
        /// Lists staff for one branch, filtered by staff type, category and active flag, from
        /// GetStaffByBranchSessionStaffTypeandCategory. It also returns a record count.
        /// </summary>
        public ResponseStaff GetStaffByBranchSessionStaffTypeandCategory(BO.Staff objStaff)
        {
            try
            {
                Hashtable objHashTable = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDataSet = new DataSet();
                string[] tableNames = new string[1];
                tableNames[0] = "StaffMaster";

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                // Input Parameters
                objSpParameters.Add("@StaffType", DbType.String, objStaff.StaffType, ParameterDirection.Input);
                // The category filter is sent under the name @categoryId, taken from
                // StaffCategoryId, and the active flag is sent as an integer here.
                objSpParameters.Add("@categoryId", DbType.Int32, objStaff.StaffCategoryId, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@IsActive", DbType.Int32, objStaff.IsActive, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The procedure name has no schema prefix, so SQL Server looks it up through the
                // connection user's default schema.
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetStaffByBranchSessionStaffTypeandCategory", objDataSet, tableNames, objSpParameters);


                string ResCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string ResMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                /***************************************Assign Data Into Class Object List Response**************************************/

                List<BO.Staff> objStaffList = new List<BO.Staff>();


                // If no table came back, the list is empty.
                if (objDataSet != null && objDataSet.Tables.Count > 0)
                {
                    foreach (DataRow dr in objDataSet.Tables[0].Rows)
                    {
                        // Only StaffMasterId and BranchId throw on DBNull here; the text fields
                        // become "". DOB is passed straight through Convert.ToString, so a date
                        // value appears in the server's current-culture DateTime format, time
                        // included, not as dd-MM-yyyy.
                        objStaffList.Add(new BO.Staff()
                        {

                            StaffId = Convert.ToInt32(dr["StaffMasterId"]),
                            StaffName = Convert.ToString(dr["StaffName"]),
                            FatherName = Convert.ToString(dr["FatherName"]),
                            BranchId = Convert.ToInt32(dr["BranchId"]),
                            StaffType = Convert.ToString(dr["StaffType"]),
                            DesignationName = Convert.ToString(dr["DesignationName"]),
                            MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                            AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                            DOB = Convert.ToString(dr["DOB"]),
                            ImagePath = Convert.ToString(dr["ImagePath"])
                        });
                    }
                }




                // RecordCount is the row count of the first table. Whenever this line is reached
                // it equals the number of entries in objStaffList.
                return new ResponseStaff()
                {
                    RecordCount = objDataSet.Tables[0].Rows.Count,
                    responseCode = ResCode,
                    responseMessage = ResMessage,
                    responseObject = objStaffList
                };
            }

            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                // Any failure, including a failed conversion on a single row, returns code "0"
                // with the exception message and no list.
                return new ResponseStaff() { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }
    }
}
