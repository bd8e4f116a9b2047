/*
 * Reads and saves gate-pass staff records through two stored procedures in the GatePass schema,
 * wrapping the results in ResponsePassStaff. Each method takes branch, action and user context
 * from a Common object and staff data from a PassStaff object. Both return the procedure's @Rcode
 * and @Rmessage as text. On the object side dates travel as dd-MM-yyyy strings: the read path
 * formats them that way, and the save path parses exactly that form before sending year-month-day.
 * Any exception yields code "0", its message and a null list.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.GATEPASS.BO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Web;

namespace BusinessLayer.GATEPASS.API
{
    /// <summary>
    /// Deriving from the API Common gives a PassStaff instance the country, state, city and image
    /// methods too. The class keeps its own singleton because the inherited _getInstance returns a
    /// Common, not a PassStaff.
    /// </summary>
    public class PassStaff : Common
    {
        /// <summary>
        /// This field is separate from the base class field, so creating this instance leaves
        /// Common._getInstance unset.
        /// </summary>
        private static PassStaff passstaff;
        /// <summary>
        /// Reading PassStaff._getInstance reaches this property, which hides the inherited one,
        /// while Common._getInstance still returns the base instance. It uses the same lazy
        /// creation with no lock.
        /// </summary>
        public static PassStaff _getInstance
        {
            get
            {
                if (passstaff == null)
                {
                    passstaff = new PassStaff();
                }
                return passstaff;
            }
        }

        /// <summary>
        /// The methods below do not assign this property. Each declares a local list of the same
        /// name, which hides it inside the method.
        /// </summary>
        List<global::BusinessLayer.GATEPASS.BO.PassStaff> objPassStaffList { get; set; }

        public ResponsePassStaff GetDeletePassStaffList(global::BusinessLayer.GATEPASS.BO.PassStaff objPassStaff, global::BusinessLayer.GATEPASS.BO.Common objCommon)
        {
            try
            {
                Hashtable htMain = new Hashtable();
                dal.CommandExecutor cmdExecute = new dal.CommandExecutor(Convert.ToString(((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet dsResult = new DataSet();
                string[] strTableLists = { "StaffMaster" };
                dal.SpParameters spParams = new dal.SpParameters(dal.RdbmsType.SqlServer);
                spParams.Add("@BranchId", DbType.Int32, objCommon.BranchId, ParameterDirection.Input);
                spParams.Add("@Action", DbType.String, objCommon.Action, ParameterDirection.Input);
                spParams.Add("@PassStaffId", DbType.Int32, objPassStaff.PassStaffId, ParameterDirection.Input);
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecute.ExecuteDataSet(CommandType.StoredProcedure, "GatePass.SP_GETDelPassStaffList", dsResult, strTableLists, spParams);
                string rcode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));
                List<global::BusinessLayer.GATEPASS.BO.PassStaff> objPassStaffList = new List<global::BusinessLayer.GATEPASS.BO.PassStaff>();
                // As in the base class, rows are read only when exactly one table comes back.
                // Otherwise the list is empty while the code and message still come from the
                // procedure.
                if (dsResult != null && dsResult.Tables.Count == 1)
                {
                    foreach (DataRow dr in dsResult.Tables[0].Rows)
                    {
                        objPassStaffList.Add(new global::BusinessLayer.GATEPASS.BO.PassStaff
                        {
                            // Only the document paths, the document ids and MobileNo2 are checked
                            // for DBNull, becoming "" or 0. A DBNull in JoiningDate or in another
                            // integer column, such as GenderId or CityId, throws
                            // InvalidCastException and turns the whole call into the catch
                            // response. Unchecked string columns just become empty. JoiningDate is
                            // written as dd-MM-yyyy, the exact form SaveUpdatePassStaff parses, so
                            // a value read here can be sent back unchanged.
                            PassStaffId = Convert.ToInt32(dr["PassStaffMasterId"]),
                            PassStaffName = Convert.ToString(dr["PassStaffName"]),
                            PassStaffCode = Convert.ToString(dr["PassStaffCode"]),
                            JoiningDate = Convert.ToDateTime(dr["JoiningDate"]).ToString("dd-MM-yyyy"),
                            ImagePath = Convert.ToString(dr["ImagePath"] is DBNull ? "" : dr["ImagePath"]),
                            AadharPath = Convert.ToString(dr["AAdharPath"] is DBNull ? "" : dr["AAdharPath"]),
                            OtherDocPath = Convert.ToString(dr["OtherDocPath"] is DBNull ? "" : dr["OtherDocPath"]),
                            PanPath = Convert.ToString(dr["PanPath"] is DBNull ? "" : dr["PanPath"]),
                            AadharNoId = Convert.ToInt32(dr["AadharId"] is DBNull ? 0 : dr["AadharId"]),
                            PanNoId = Convert.ToInt32(dr["PanId"] is DBNull ? 0 : dr["PanId"]),
                            OtherDocumentId = Convert.ToInt32(dr["OtherDocId"] is DBNull ? 0 : dr["OtherDocId"]),
                            IsActive = Convert.ToInt32(dr["IsActive"]),
                            MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                            MobileNo2 = Convert.ToString((dr["MobileNo2"] is DBNull ? "" : dr["MobileNo2"])),
                            AddressLine1 = Convert.ToString((dr["AddressLine1"])),
                            AddressLine2 = Convert.ToString((dr["AddressLine2"])),
                            AadharNo = Convert.ToString(dr["AadharNo"]),
                            PanNo = Convert.ToString(dr["PanNo"]),
                            OtherDocumentName = Convert.ToString(dr["OtherDocument"]),
                            GenderId = Convert.ToInt32(dr["GenderId"]),
                            Gender = Convert.ToString(dr["Gender"]),
                            Country = Convert.ToString(dr["CountryName"]),
                            CountryId = Convert.ToInt32(dr["CountryMasterId"]),
                            State = Convert.ToString(dr["StateName"]),
                            StateId = Convert.ToInt32(dr["StateMasterId"]),
                            City = Convert.ToString(dr["CityName"]),
                            CityId = Convert.ToInt32(dr["CityId"]),
                            HaveAppacces = Convert.ToInt32(dr["HaveAppacces"]),
                            EmergencyMobileNo = Convert.ToString(dr["EmergencyMobileNo"]),
                            StaffCategoryId = Convert.ToInt32(dr["StaffCategoryId"]),
                            StaffCategory = Convert.ToString(dr["StaffCategory"])
                        });
                    }
                }
                return new ResponsePassStaff { responseCode = rcode, responseMessage = rmessage, responseObject = objPassStaffList };
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                // A single bad row discards all rows, since the list built so far is not returned.
                return new ResponsePassStaff { responseCode = "0", responseMessage = ex.Message.ToString(), responseObject = null };
            }
        }
        
        /// <summary>
        /// Writes one staff record through GatePass.SP_AddUpdateGatePassStaff. It returns a
        /// one-item list carrying only the PassStaffId that the procedure leaves in its in-out
        /// parameter, and echoes back no other field.
        /// </summary>
        public ResponsePassStaff SaveUpdatePassStaff(global::BusinessLayer.GATEPASS.BO.PassStaff objPassStaff, global::BusinessLayer.GATEPASS.BO.Common objCommon)
        {
            ResponsePassStaff objResponse = null;
            try
            {
                Hashtable htMain = new Hashtable();
                dal.CommandExecutor cmdExecute = new dal.CommandExecutor(Convert.ToString(((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet dsResult = new DataSet();
                string[] strTableLists = { "PassStaffMaster" };
                dal.SpParameters spParams = new dal.SpParameters(dal.RdbmsType.SqlServer);
                spParams.Add("@BranchId", DbType.Int32, objCommon.BranchId, ParameterDirection.Input);
                // This parameter is InputOutput: the caller's PassStaffId goes in, and the
                // procedure's value is read back after the call. The response can therefore carry
                // an id the caller did not supply.
                spParams.Add("@PassStaffId", DbType.Int32, objPassStaff.PassStaffId, ParameterDirection.InputOutput);
                spParams.Add("@PassStaffName", DbType.String, objPassStaff.PassStaffName, ParameterDirection.Input);
                spParams.Add("@PassStaffCode", DbType.String, objPassStaff.PassStaffCode, ParameterDirection.Input);
                spParams.Add("@GenderId", DbType.Int32, objPassStaff.GenderId, ParameterDirection.Input);
                spParams.Add("@CityId", DbType.Int32, objPassStaff.CityId, ParameterDirection.Input);
                spParams.Add("@MobileNo1", DbType.String, objPassStaff.MobileNo1, ParameterDirection.Input);
                spParams.Add("@MobileNo2", DbType.String, objPassStaff.MobileNo2, ParameterDirection.Input);
                spParams.Add("@AddressLine1", DbType.String, objPassStaff.AddressLine1, ParameterDirection.Input);
                spParams.Add("@AddressLine2", DbType.String, objPassStaff.AddressLine2, ParameterDirection.Input);
                spParams.Add("@ProfilePic", DbType.String, objPassStaff.ProfilePic, ParameterDirection.Input);
                spParams.Add("@AadharNo", DbType.String, objPassStaff.AadharNo, ParameterDirection.Input);
                spParams.Add("@PanNo", DbType.String, objPassStaff.PanNo, ParameterDirection.Input);

                spParams.Add("@AadharId", DbType.String, objPassStaff.AadharNoId, ParameterDirection.Input);
                spParams.Add("@PanId", DbType.String, objPassStaff.PanNoId, ParameterDirection.Input);
                spParams.Add("@OtherId", DbType.String, objPassStaff.OtherDocumentId, ParameterDirection.Input);
                
                
                spParams.Add("@AadharPath", DbType.String, objPassStaff.AadharPath, ParameterDirection.Input);
                spParams.Add("@PanPath", DbType.String, objPassStaff.PanPath, ParameterDirection.Input);
                spParams.Add("@OtherDocPath", DbType.String, objPassStaff.OtherDocPath, ParameterDirection.Input);
                
                spParams.Add("@OtherDocumentName", DbType.String, objPassStaff.OtherDocumentName, ParameterDirection.Input);

                // A null or empty JoiningDate is sent as DBNull. Other text, including whitespace,
                // must match dd-MM-yyyy exactly with two-digit day and month, or ParseExact throws
                // FormatException before the procedure is ever called.
                if (!string.IsNullOrEmpty(objPassStaff.JoiningDate))
                {
                    DateTime dt = DateTime.ParseExact(objPassStaff.JoiningDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    // The parsed parts are reordered into year-month-day text, so the database
                    // never receives the day-first form.
                    spParams.Add("@JoiningDate", DbType.String, dt.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    spParams.Add("@JoiningDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                spParams.Add("@EmergencyMobileNo", DbType.String, objPassStaff.EmergencyMobileNo, ParameterDirection.Input);
                spParams.Add("@StaffCategoryId", DbType.Int32, objPassStaff.StaffCategoryId, ParameterDirection.Input);
                spParams.Add("@InsertedUserID", DbType.Int32, objCommon.InsertedUserID, ParameterDirection.Input);
                spParams.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // No DataSet is passed here, so the outcome reaches this method only through
                // @Rcode, @Rmessage and @PassStaffId.
                cmdExecute.ExecuteDBQuery(CommandType.StoredProcedure, "GatePass.SP_AddUpdateGatePassStaff", spParams);
                string rcode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                // Convert.ToString maps a null or DBNull output to an empty string, and
                // Convert.ToInt32 then throws FormatException. A missing id therefore lands in the
                // catch branch after the procedure has already run.
                string rPasStaffId = Convert.ToString(spParams.GetOutputParamValue("@PassStaffId"));

                List<global::BusinessLayer.GATEPASS.BO.PassStaff> objPassStaffList = new List<global::BusinessLayer.GATEPASS.BO.PassStaff>();
                objPassStaffList.Add(new global::BusinessLayer.GATEPASS.BO.PassStaff
                {
                    PassStaffId = Convert.ToInt32(rPasStaffId)
                });

                objResponse = new ResponsePassStaff();
                objResponse.responseCode = rcode;
                objResponse.responseMessage = rmessage;
                objResponse.responseObject = objPassStaffList;
            }
            catch (Exception ex)
            {
                // Exceptions from date parsing, the database call or the id conversion all end
                // here with code "0" and a null list. The caller cannot tell from the response
                // which step failed.
                objResponse = new ResponsePassStaff();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message.ToString();
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }

      

    }
}
