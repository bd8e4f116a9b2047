/*
 * Reads and writes school staff data through SQL Server stored procedures: teacher profiles,
 * class-section assignments, full staff records, name lookups, staff lists by type, and
 * appointment letter records. Every method follows the same path. It builds a CommandExecutor from
 * the connection string held in the application-wide "Setting" Hashtable, and fills an
 * SpParameters list with inputs plus @Rcode and @Rmessage outputs. It then runs one procedure and
 * maps rows of the first result table into BO.Staff objects inside a ResponseStaff. The
 * procedure's output code and message are passed through as strings. Any exception becomes
 * response code "0" with the exception message and a null object. No state is shared between
 * calls.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.VALRIVEX.BO;
using dal;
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
        /// Loads a staff member's profile by StaffId through SP_GetTeacherProfile. Every row of the
        /// first result table becomes one BO.Staff, so callers receive a list even though a single
        /// id is passed. If the procedure returns no rows, the list is empty and the procedure's
        /// own code and message are still returned, which tells this outcome apart from the
        /// exception path that returns a null object.
        /// </summary>
        public ResponseStaff GetTeacherProfile(BO.Staff objStaff)
        {
            try
            {
                Hashtable ht = new Hashtable();
                // HttpContext.Current is only set while a web request is being handled, so calling
                // this outside a request throws a NullReferenceException here, which the catch
                // turns into code "0". The same lookup is repeated in every method of this class.
                CommandExecutor exe = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet ds = new DataSet();
                // This name labels the first result set, but rows are read below by index 0 rather
                // than by this name.
                string[] tablenames = { "StaffMaster" };
                SpParameters objSpParam = new SpParameters(RdbmsType.SqlServer);
                objSpParam.Add("@StaffId", DbType.Int32, objStaff.StaffId, ParameterDirection.Input);
                // @Rcode and @Rmessage are filled by the procedure and read back after execution.
                // The code does not inspect them before mapping rows, so a procedure that reports
                // an error but still returns rows yields both.
                objSpParam.Add("@Rcode", System.Data.DbType.Int16, Direction: ParameterDirection.Output);
                objSpParam.Add("@Rmessage", System.Data.DbType.String, string.Empty, ParameterDirection.Output);
                exe.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetTeacherProfile", ds, tablenames, objSpParam);
                string rcode = Convert.ToString(objSpParam.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(objSpParam.GetOutputParamValue("@Rmessage"));
                List<BO.Staff> objStaffList = new List<BO.Staff>();
                // These checks stop Tables[0] from throwing when the DataSet comes back with no
                // tables. In that case the list stays empty.
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // JoiningDate goes through Convert.ToDateTime with no DBNull check, so
                            // a NULL joining date throws an InvalidCastException and the whole
                            // call returns code "0". DOB instead maps NULL to "". Both dates leave
                            // as "dd-MM-yyyy" strings, so day 7 of month 3 reads "07-03-" followed
                            // by the four-digit year. ImagePath and the mobile numbers test DBNull
                            // explicitly. The other text columns rely on Convert.ToString, which
                            // also yields "" for DBNull. The columns "Class" and "Subject" fill
                            // ClassName and SubjectName.
                            objStaffList.Add(new BO.Staff
                            {
                                StaffId = Convert.ToInt32(row["StaffId"]),
                                StaffName = Convert.ToString(row["StaffName"]),
                                StaffCode = Convert.ToString(row["StaffCode"]),
                                JoiningDate = Convert.ToDateTime(row["JoiningDate"]).ToString("dd-MM-yyyy"),
                                ImagePath = Convert.ToString(row["ImagePath"] == DBNull.Value ? "" : row["ImagePath"]),
                                MobileNo1 = Convert.ToString(row["MobileNo1"] == DBNull.Value ? "" : row["MobileNo1"]),
                                MobileNo2 = Convert.ToString(row["MobileNo2"] == DBNull.Value ? "" : row["MobileNo2"]),
                                AddressLine1 = Convert.ToString(row["AddressLine1"]),
                                AddressLine2 = Convert.ToString(row["AddressLine2"]),
                                DOB = row["DOB"] == null || row["DOB"] == DBNull.Value ? "" : Convert.ToDateTime(row["DOB"]).ToString("dd-MM-yyyy"),
                                DesignationName = Convert.ToString(row["DesignationName"]),
                                FatherName = Convert.ToString(row["FatherName"]),
                                MotherName = Convert.ToString(row["MotherName"]),
                                HusbandName = Convert.ToString(row["HusbandName"]),
                                ClassName = Convert.ToString(row["Class"]),
                                SubjectName = Convert.ToString(row["Subject"]),
                                BloodGroup=Convert.ToString(row["BloodGroup"]),
                                AadharNo=Convert.ToString(row["AadharNo"])
                            });
                        }
                    }
                }
                return new ResponseStaff { responseCode = rcode, responseMessage = rmessage, responseObject = objStaffList };
            }
            catch (Exception ex)
            {
                // The failure shape is code "0", the exception's message, and responseObject set
                // to null. A successful call with no rows instead carries an empty list, so
                // callers can distinguish the two cases by checking for null.
                StackTrace st = new StackTrace();
                return new ResponseStaff { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }

        }
        /// <summary>
        /// Lists the class-section assignments of one staff member in one branch, using the
        /// procedure in the examptc schema. Each row yields the assignment Id, the class and
        /// section ids with their names, and the row's Status as the integer IsActive.
        /// </summary>
        public ResponseStaff GetSataffSectionAssignList(BO.Staff objStaff)
        {
            try
            {
                Hashtable ht = new Hashtable();
                CommandExecutor exe = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet ds = new DataSet();
                string[] tablenames = { "StaffMaster" };
                SpParameters objSpParam = new SpParameters(RdbmsType.SqlServer);
                objSpParam.Add("@StaffId", DbType.Int32, objStaff.StaffId, ParameterDirection.Input);
                objSpParam.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                objSpParam.Add("@Rcode", System.Data.DbType.Int16, Direction: ParameterDirection.Output);
                objSpParam.Add("@Rmessage", System.Data.DbType.String, string.Empty, ParameterDirection.Output);
                exe.ExecuteDataSet(CommandType.StoredProcedure, "examptc.GetSataffSectionAssignList", ds, tablenames, objSpParam);
                string rcode = Convert.ToString(objSpParam.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(objSpParam.GetOutputParamValue("@Rmessage"));
                List<BO.Staff> objStaffList = new List<BO.Staff>();
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // Column "Classname" is read for ClassName. DataRow lookup by name
                            // falls back to a case-insensitive match, so a column returned as
                            // "ClassName" is still found. Id, ClassId, SectionId and Status are
                            // converted with Convert.ToInt32 and no DBNull check, so a NULL in any
                            // of them throws and fails the whole call.
                            objStaffList.Add(new BO.Staff
                            {
                                Id = Convert.ToInt32(row["Id"]),
                                ClassId = Convert.ToInt32(row["ClassId"]),
                                ClassName = Convert.ToString(row["Classname"].ToString()),
                                SectionId = Convert.ToInt32(row["SectionId"]),
                                SectionName = Convert.ToString(row["SectionName"]),
                                IsActive = Convert.ToInt32(row["Status"]),
                            });
                        }
                    }
                }
                return new ResponseStaff { responseCode = rcode, responseMessage = rmessage, responseObject = objStaffList };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                return new ResponseStaff { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }

        }
        public List<StaffSectionAssignList> objStaffSectionList { get; set; }
        /// <summary>
        /// Sends all class-section pairs for a staff member to SP_AssignSectionToStaff in a single
        /// call, as one table-valued parameter. ExecuteDBQuery reads no result rows. The response
        /// therefore carries only the procedure's code and message, and its responseObject keeps
        /// its default.
        /// </summary>
        public ResponseStaff SaveStaffSectionAssignList(BO.Staff objStaff)
        {
            DataSet data = new DataSet();
            ResponseStaff obj = null;
            try
            {
                Hashtable ht = new Hashtable();
                CommandExecutor exe = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                string[] tablename = { "StaffSectionAssignList" };
                SpParameters objSpParam = new SpParameters(RdbmsType.SqlServer);
                // Columns added by name only are string-typed, so the integer ids are stored as
                // text and converted by SQL Server into the table type. The order StaffId,
                // ClassId, SectionId matters because structured parameter columns are matched to
                // the user-defined table type by position, not by name.
                DataTable dtIItem = new DataTable();
                dtIItem.Columns.Add("StaffId");
                dtIItem.Columns.Add("ClassId");
                dtIItem.Columns.Add("SectionId");
                // A null StaffSectionList throws here and is returned as code "0". An empty list
                // sends a table with no rows. Each row carries its own StaffId, which is
                // independent of the @StaffId parameter added below.
                foreach (StaffSectionAssignList i in objStaff.StaffSectionList)
                {
                    dtIItem.Rows.Add(i.StaffId, i.ClassId, i.SectionId);
                }
                objSpParam.Add("@StaffId", DbType.Int32, objStaff.StaffId, ParameterDirection.Input);
                // AddSQL is used instead of Add because Structured exists only in SqlDbType, not
                // in the provider-neutral DbType used for the other parameters.
                objSpParam.AddSQL("@lstStaffSectionList", System.Data.SqlDbType.Structured, dtIItem, ParameterDirection.Input);
                objSpParam.Add("@Rcode", System.Data.DbType.Int16, Direction: ParameterDirection.Output);
                objSpParam.Add("@Rmessage", System.Data.DbType.String, string.Empty, ParameterDirection.Output);
                exe.ExecuteDBQuery(CommandType.StoredProcedure, "SP_AssignSectionToStaff", objSpParam);
                string rcode = Convert.ToString(objSpParam.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(objSpParam.GetOutputParamValue("@Rmessage"));
                // The response is built only after the procedure has run. An exception before this
                // point leaves obj null until the catch creates its own failure response.
                obj = new ResponseStaff();
                obj.responseCode = rcode;
                obj.responseMessage = rmessage;
            }
            catch (Exception ex)
            {
                obj = new ResponseStaff();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
                obj.responseObject = null;
                return obj;
            }
            return obj;
        }
        /// <summary>
        /// Fetches full staff records through LibraryGetParticularStaffList. It passes Action,
        /// StaffId, SchoolId and BranchId, and how these narrow the rows is decided by the
        /// procedure. Three result names are supplied, but only the first table is mapped, into
        /// BO.Staff objects with contact, document, location, category, designation and family
        /// fields.
        /// </summary>
        public ResponseStaff GetParticularStaff(BO.Staff objStaff)
        {
            try
            {

                Hashtable ht = new Hashtable();
                CommandExecutor exe = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet ds = new DataSet();
                string[] tablenames = { "StaffMaster", "Branch", "UserType" };
                SpParameters objSpParam = new SpParameters(RdbmsType.SqlServer);
                objSpParam.Add("@Action", DbType.String, objStaff.Action, ParameterDirection.Input);
                objSpParam.Add("@StaffId", DbType.Int32, objStaff.StaffId, ParameterDirection.Input);
                objSpParam.Add("@SchoolId", DbType.Int32, objStaff.SchoolId, ParameterDirection.Input);
                objSpParam.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                objSpParam.Add("@Rcode", System.Data.DbType.Int16, Direction: ParameterDirection.Output);
                objSpParam.Add("@Rmessage", System.Data.DbType.String, string.Empty, ParameterDirection.Output);
                exe.ExecuteDataSet(CommandType.StoredProcedure, "LibraryGetParticularStaffList", ds, tablenames, objSpParam);
                string rcode = Convert.ToString(objSpParam.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(objSpParam.GetOutputParamValue("@Rmessage"));
                List<BO.Staff> objStaffList = new List<BO.Staff>();
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // The staff id comes from column "StaffMasterId". Document paths,
                            // document ids, gender, country, state and city are null-guarded,
                            // becoming "" for text and 0 for ids. For example, a row with AadharId
                            // NULL and PanId 12 gives AadharNoId 0 and PanNoId 12. IsActive,
                            // HaveAppacces, StaffCategoryId, DesignationId and JoiningDate have no
                            // guard, so a NULL in any of them throws and the caller gets code "0".
                            objStaffList.Add(new BO.Staff
                            {
                                StaffId = Convert.ToInt32(row["StaffMasterId"]),
                                StaffName = Convert.ToString(row["StaffName"]),
                                StaffCode = Convert.ToString(row["StaffCode"]),
                                JoiningDate = Convert.ToDateTime(row["JoiningDate"]).ToString("dd-MM-yyyy"),
                                ImagePath = Convert.ToString(row["ImagePath"] == DBNull.Value ? "" : row["ImagePath"]),
                                AadharPath = Convert.ToString(row["AAdharPath"] == DBNull.Value ? "" : row["AAdharPath"]),
                                OtherDocPath = Convert.ToString(row["OtherDocPath"] == DBNull.Value ? "" : row["OtherDocPath"]),
                                PanPath = Convert.ToString(row["PanPath"] == DBNull.Value ? "" : row["PanPath"]),
                                AadharNoId = Convert.ToInt32(row["AadharId"] == DBNull.Value ? 0 : row["AadharId"]),
                                PanNoId = Convert.ToInt32(row["PanId"] == DBNull.Value ? 0 : row["PanId"]),
                                OtherDocumentId = Convert.ToInt32(row["OtherDocId"] == DBNull.Value ? 0 : row["OtherDocId"]),
                                IsActive = Convert.ToInt32(row["IsActive"]),
                                MobileNo1 = Convert.ToString(row["MobileNo1"] == DBNull.Value ? "" : row["MobileNo1"]),
                                MobileNo2 = Convert.ToString(row["MobileNo2"] == DBNull.Value ? "" : row["MobileNo2"]),
                                AddressLine1 = Convert.ToString(row["AddressLine1"]),
                                AddressLine2 = Convert.ToString(row["AddressLine2"]),
                                AadharNo = Convert.ToString(row["AadharNo"]),
                                PanNo = Convert.ToString(row["PanNo"]),
                                OtherDocumentName = Convert.ToString(row["OtherDocument"]),
                                GenderId = Convert.ToInt32(row["GenderId"] == DBNull.Value ? 0 : row["GenderId"]),
                                Gender = Convert.ToString(row["Gender"] == DBNull.Value ? "" : row["Gender"]),
                                CountryId = Convert.ToInt32(row["CountryMasterId"] == DBNull.Value ? 0 : row["CountryMasterId"]),
                                Country = Convert.ToString(row["CountryName"] == DBNull.Value ? "" : row["CountryName"]),
                                StateId = Convert.ToInt32(row["StateMasterId"] == DBNull.Value ? 0 : row["StateMasterId"]),
                                State = Convert.ToString(row["StateName"] == DBNull.Value ? "" : row["StateName"]),
                                CityId = Convert.ToInt32(row["CityId"] == DBNull.Value ? 0 : row["CityId"]),
                                City = Convert.ToString(row["CityName"] == DBNull.Value ? "" : row["CityName"]),
                                HaveAppacces = Convert.ToInt32(row["HaveAppacces"]),
                                EmergencyMobileNo = Convert.ToString(row["EmergencyMobileNo"]),
                                StaffCategoryId = Convert.ToInt32(row["StaffCategoryId"]),
                                StaffCategory = Convert.ToString(row["StaffCategory"]),
                                DesignationId = Convert.ToInt32(row["DesignationId"]),
                                DesignationName = Convert.ToString(row["DesignationName"]),
                                DOB = row["DOB"] == null || row["DOB"] == DBNull.Value ? "" : Convert.ToDateTime(row["DOB"]).ToString("dd-MM-yyyy"),
                                BankDetail = Convert.ToString(row["BankDetail"]),
                                FatherName = Convert.ToString(row["FatherName"]),
                                MotherName = Convert.ToString(row["MotherName"]),
                                HusbandName = Convert.ToString(row["HusbandName"]),
                                FamilyId = Convert.ToString(row["FamilyId"]),
                                Qualification = Convert.ToString(row["Qualification"]),
                                EmailId = Convert.ToString(row["EmailId"]),
                                OtherDetails = Convert.ToString(row["OtherDetails"]),
                            });
                        }
                    }
                }
                return new ResponseStaff { responseCode = rcode, responseMessage = rmessage, responseObject = objStaffList };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                return new ResponseStaff { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }

        }
        /// <summary>
        /// Passes a StaffName fragment, with Action, SchoolId and BranchId, to
        /// LibraryGetAutoCompleteParticularStaffList. Only StaffMasterId and StaffName are mapped
        /// per row, giving a light id-and-name list. How names are matched is decided by the
        /// procedure.
        /// </summary>
        public ResponseStaff GetAutoCompleteStaffNameAndId(BO.Staff objStaff)
        {
            try
            {

                Hashtable ht = new Hashtable();
                CommandExecutor exe = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet ds = new DataSet();
                string[] tablenames = { "StaffMaster", "Branch", "UserType" };
                SpParameters objSpParam = new SpParameters(RdbmsType.SqlServer);
                objSpParam.Add("@Action", DbType.String, objStaff.Action, ParameterDirection.Input);
                objSpParam.Add("@StaffName", DbType.String, objStaff.StaffName, ParameterDirection.Input);
                objSpParam.Add("@SchoolId", DbType.Int32, objStaff.SchoolId, ParameterDirection.Input);
                objSpParam.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                objSpParam.Add("@Rcode", System.Data.DbType.Int16, Direction: ParameterDirection.Output);
                objSpParam.Add("@Rmessage", System.Data.DbType.String, string.Empty, ParameterDirection.Output);
                exe.ExecuteDataSet(CommandType.StoredProcedure, "LibraryGetAutoCompleteParticularStaffList", ds, tablenames, objSpParam);
                string rcode = Convert.ToString(objSpParam.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(objSpParam.GetOutputParamValue("@Rmessage"));
                List<BO.Staff> objStaffList = new List<BO.Staff>();
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // A NULL StaffMasterId would throw in Convert.ToInt32 and fail the
                            // whole lookup. StaffName maps NULL to "".
                            objStaffList.Add(new BO.Staff
                            {
                                StaffId = Convert.ToInt32(row["StaffMasterId"]),
                                StaffName =Convert.ToString(row["StaffName"]),                              
                            });
                        }
                    }
                }
                return new ResponseStaff { responseCode = rcode, responseMessage = rmessage, responseObject = objStaffList };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                return new ResponseStaff { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }

        }
        public ResponseStaff SaveUpdateGetAppointmentLtr(BO.Staff objStaff)
        {
            ResponseStaff obj = null;
            try
            {
                Hashtable ht = new Hashtable();
                CommandExecutor exe = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet ds = new DataSet();
                string[] tablenames = { "StaffMaster" };
                SpParameters objSpParam = new SpParameters(RdbmsType.SqlServer);
                objSpParam.Add("@Action", DbType.String, objStaff.Action, ParameterDirection.Input);
                // The comparison lowercases Action, so "Save" and "SAVE" both match. A null Action
                // throws a NullReferenceException here, which the catch returns as code "0".
                if (objStaff.Action.ToLower() == "save")
                {
                    objSpParam.Add("@Id", DbType.Int32, objStaff.Id, ParameterDirection.Input);
                    objSpParam.Add("@StaffId", DbType.Int32, objStaff.StaffId, ParameterDirection.Input);
                    objSpParam.Add("@StaffName", DbType.String, objStaff.StaffName, ParameterDirection.Input);
                    objSpParam.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                    objSpParam.Add("@Salary", DbType.Int32, objStaff.Salary, ParameterDirection.Input);
                    objSpParam.Add("@CreatedBy", DbType.Int32, objStaff.CreatedBy, ParameterDirection.Input);
                    // Each date must be exactly "dd-MM-yyyy" and is reordered year-first as
                    // "yyyy-MM-dd". For example, "05-08-" plus a year becomes that year followed
                    // by "-08-05". Any other shape, such as "5-8-" or an already year-first
                    // string, makes ParseExact throw a FormatException, and the call returns code
                    // "0". A null or empty string sends DBNull, so the procedure receives SQL
                    // NULL. The value travels as DbType.String and is converted on the server.
                    if (!string.IsNullOrEmpty(objStaff.CurrentDate))
                    {
                        DateTime diDate = DateTime.ParseExact(objStaff.CurrentDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        string parantsDate = diDate.ToString("yyyy-MM-dd");
                        objSpParam.Add("@CurrentDate", DbType.String, parantsDate, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParam.Add("@CurrentDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    // FromDate follows the same parse-and-reorder rule as CurrentDate.
                    if (!string.IsNullOrEmpty(objStaff.FromDate))
                    {
                        DateTime diDate = DateTime.ParseExact(objStaff.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        string parantsDate = diDate.ToString("yyyy-MM-dd");
                        objSpParam.Add("@FromDate", DbType.String, parantsDate, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParam.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    // ToDate follows the same rule. No check is made here that ToDate is after
                    // FromDate.
                    if (!string.IsNullOrEmpty(objStaff.ToDate))
                    {
                        DateTime diDate = DateTime.ParseExact(objStaff.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        string parantsDate = diDate.ToString("yyyy-MM-dd");
                        objSpParam.Add("@ToDate", DbType.String, parantsDate, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParam.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    // ReportDate follows the same rule, with NULL sent when it is empty.
                    if (!string.IsNullOrEmpty(objStaff.ReportDate))
                    {
                        DateTime diDate = DateTime.ParseExact(objStaff.ReportDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        string parantsDate = diDate.ToString("yyyy-MM-dd");
                        objSpParam.Add("@ReportDate", DbType.String, parantsDate, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParam.Add("@ReportDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                }
                else if (objStaff.Action.ToLower() == "update")
                {
                    // This branch adds exactly the same parameters as the save branch. Only the
                    // @Action value differs, so the procedure alone decides whether a row is
                    // inserted or changed.
                    objSpParam.Add("@Id", DbType.Int32, objStaff.Id, ParameterDirection.Input);
                    objSpParam.Add("@StaffId", DbType.Int32, objStaff.StaffId, ParameterDirection.Input);
                    objSpParam.Add("@StaffName", DbType.String, objStaff.StaffName, ParameterDirection.Input);
                    objSpParam.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                    objSpParam.Add("@Salary", DbType.Int32, objStaff.Salary, ParameterDirection.Input);
                    objSpParam.Add("@CreatedBy", DbType.Int32, objStaff.CreatedBy, ParameterDirection.Input);
                    // The same "dd-MM-yyyy" parsing applies, so a malformed date fails an update
                    // the same way it fails a save.
                    if (!string.IsNullOrEmpty(objStaff.CurrentDate))
                    {
                        DateTime diDate = DateTime.ParseExact(objStaff.CurrentDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        string parantsDate = diDate.ToString("yyyy-MM-dd");
                        objSpParam.Add("@CurrentDate", DbType.String, parantsDate, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParam.Add("@CurrentDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    if (!string.IsNullOrEmpty(objStaff.FromDate))
                    {
                        DateTime diDate = DateTime.ParseExact(objStaff.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        string parantsDate = diDate.ToString("yyyy-MM-dd");
                        objSpParam.Add("@FromDate", DbType.String, parantsDate, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParam.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    if (!string.IsNullOrEmpty(objStaff.ToDate))
                    {
                        DateTime diDate = DateTime.ParseExact(objStaff.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        string parantsDate = diDate.ToString("yyyy-MM-dd");
                        objSpParam.Add("@ToDate", DbType.String, parantsDate, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParam.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    if (!string.IsNullOrEmpty(objStaff.ReportDate))
                    {
                        DateTime diDate = DateTime.ParseExact(objStaff.ReportDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        string parantsDate = diDate.ToString("yyyy-MM-dd");
                        objSpParam.Add("@ReportDate", DbType.String, parantsDate, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParam.Add("@ReportDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                }
                else if (objStaff.Action.ToLower() == "get")
                {
                    // Only BranchId carries a value. Every other letter parameter is sent as NULL,
                    // so the procedure still receives a value for each parameter it declares.
                    objSpParam.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                    objSpParam.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@StaffId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@StaffName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@CurrentDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@FromDate ", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@ReportDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@Salary", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@CreatedBy ", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                // The caller's IP address from CommonMethods.GetIPAddress is added for every
                // action, after the action-specific inputs and before the outputs.
                objSpParam.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpParam.Add("@Rcode", System.Data.DbType.Int16, Direction: ParameterDirection.Output);
                objSpParam.Add("@Rmessage", System.Data.DbType.String, string.Empty, ParameterDirection.Output);
                // ExecuteDataSet is used for all three actions so that save and update can return
                // rows just as get does.
                exe.ExecuteDataSet(CommandType.StoredProcedure, "dbo.SaveUpdateGetStaffAppointmentLtr", ds, tablenames, objSpParam);
                string rcode = Convert.ToString(objSpParam.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(objSpParam.GetOutputParamValue("@Rmessage"));
                obj = new ResponseStaff();
                List<BO.Staff> objStaffList = new List<BO.Staff>();
                if (ds != null)
                {
                    // Unlike the other methods, this one reads Tables[0] without first checking
                    // Tables.Count. A procedure that returns no result set makes this indexing
                    // throw, and the catch then returns code "0".
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // The date columns come back as strings in whatever form the procedure
                            // selects, together with Display variants for showing. Salary is read
                            // from column "salary" and staffId from "staffId" with
                            // Convert.ToInt32, so a NULL in either throws. SalaryWord, mobile and
                            // address are copied as text, with NULL becoming "".
                            objStaffList.Add(new BO.Staff
                            {
                                Id = Convert.ToInt32(row["Id"]),
                                CurrentDate = Convert.ToString(row["CurrentDate"]),
                                FromDate = Convert.ToString(row["FromDate"]),
                                ToDate = Convert.ToString(row["ToDate"]),
                                ReportDate = Convert.ToString(row["ReportDate"]),
                                DisplayCurrentDate = Convert.ToString(row["DisplayCurrentDate"]),
                                DisplayFromDate = Convert.ToString(row["DisplayFromDate"]),
                                DisplayToDate = Convert.ToString(row["DisplayToDate"]),
                                DisplayReportDate = Convert.ToString(row["DisplayReportDate"]),
                                DesignationName = Convert.ToString(row["DesignationName"]),
                                StaffName = Convert.ToString(row["StaffName"]),
                                Salary = Convert.ToInt32(row["salary"]),
                                mobile = Convert.ToString(row["mobile"]),
                                staffId = Convert.ToInt32(row["staffId"]),
                                BranchName = Convert.ToString(row["BranchName"]),
                                address = Convert.ToString(row["address"]),
                                SalaryWord = Convert.ToString(row["SalaryWord"])
                            });
                        }
                        // The procedure's code and message, the row count, and the list are set
                        // only when at least one row came back. RecordCount equals the number of
                        // mapped rows, for example 3 rows give RecordCount 3.
                        obj.responseCode = rcode;
                        obj.responseMessage = rmessage;
                        obj.RecordCount = ds.Tables[0].Rows.Count;
                        obj.responseObject = objStaffList;
                    }
                    else
                    {
                        // With zero rows, the procedure's rcode and rmessage are discarded and
                        // replaced by code "0" and a fixed message, with RecordCount 0 and no
                        // list. An empty get therefore reports the same code as an exception.
                        obj.responseMessage = "Recorc not exist in database";
                        obj.RecordCount = 0;
                        obj.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                obj = new ResponseStaff();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
                obj.responseObject = null;
                return obj;
            }
            return obj;
        }
        /// <summary>
        /// Lists staff ids and names for a StaffType string within a branch through
        /// GetStaff_StaffTypeWise. Only StaffMasterId and StaffName are mapped per row.
        /// </summary>
        public ResponseStaff GetStaff_StaffTypeWise(BO.Staff objStaff)
        {
            try
            {

                Hashtable ht = new Hashtable();
                CommandExecutor exe = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet ds = new DataSet();
                string[] tablenames = { "StaffMaster" };
                SpParameters objSpParam = new SpParameters(RdbmsType.SqlServer);
                objSpParam.Add("@StaffType", DbType.String, objStaff.StaffType, ParameterDirection.Input);
                objSpParam.Add("@BranchId", DbType.Int32, objStaff.BranchId, ParameterDirection.Input);
                objSpParam.Add("@Rcode", System.Data.DbType.Int16, Direction: ParameterDirection.Output);
                objSpParam.Add("@Rmessage", System.Data.DbType.String, string.Empty, ParameterDirection.Output);
                exe.ExecuteDataSet(CommandType.StoredProcedure, "GetStaff_StaffTypeWise", ds, tablenames, objSpParam);
                string rcode = Convert.ToString(objSpParam.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(objSpParam.GetOutputParamValue("@Rmessage"));
                List<BO.Staff> objStaffList = new List<BO.Staff>();
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // A NULL StaffMasterId throws in Convert.ToInt32 and fails the call
                            // with code "0". An empty result returns an empty list with the
                            // procedure's code and message.
                            objStaffList.Add(new BO.Staff
                            {
                                StaffId = Convert.ToInt32(row["StaffMasterId"]),
                                StaffName = Convert.ToString(row["StaffName"])
                            });
                        }
                    }
                }
                return new ResponseStaff { responseCode = rcode, responseMessage = rmessage, responseObject = objStaffList };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                return new ResponseStaff { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }

        }


    }
}
