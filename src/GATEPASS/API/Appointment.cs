/*
 * Wraps stored procedures in the GatePass schema behind one shared object, reached through
 * _getInstance. Every public method follows the same path. It reads the connection string from the
 * Setting hashtable held in the current HTTP application state and fills an SpParameters set with
 * inputs plus the @Rcode and @Rmessage outputs. It then runs the procedure through CommandExecutor
 * and copies any returned rows into business objects, wrapped with the output code and message in
 * a response. Every method catches all exceptions and turns them into code "0", the exception text
 * and a null payload. The methods read and write no instance members.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.GATEPASS.BO;
using dal;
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
    /// One shared instance serves every caller through _getInstance.
    /// </summary>
    public class Appointment
    {
        /// <summary>
        /// Holds the shared instance; it stays null until _getInstance is first read.
        /// </summary>
        private static Appointment appointment;
        public static Appointment _getInstance
        {
            get
            {
                // Creates the instance on first access; any later read that finds it set returns
                // the stored object.
                if (appointment == null)
                {
                    appointment = new Appointment();
                }
                return appointment;
            }
        }
        /// <summary>
        /// Typed lists for each result shape the procedures return. The methods below declare local
        /// lists with these same names, and inside a method those names resolve to the local, not
        /// to these properties.
        /// </summary>
        private List<BusinessLayer.GATEPASS.BO.Appointment> objAppointmentList { get; set; }

        public List<BusinessLayer.GATEPASS.BO.Appointment2> objAppointmentList2 { get; set; }
        public List<BusinessLayer.GATEPASS.BO.DashboardVisitorCount> objDashboardVisitorCount { get; set; }
        public List<BusinessLayer.GATEPASS.BO.VisitorCount> objVisitorCount { get; set; }

        public List<BusinessLayer.GATEPASS.BO.DetailedVisitor> objDetailedVisitor { get; set; }



        List<BusinessLayer.GATEPASS.BO.StudentGuardian> objStudentGuardianList { get; set; }
        List<BusinessLayer.GATEPASS.BO.AppointmentDashboard> objAppointmentDashboardList { get; set; }
        List<BusinessLayer.GATEPASS.BO.VIPListing> objVIPList { get; set; }
        List<BusinessLayer.GATEPASS.BO.BlackListing> objBlackList { get; set; }
        public List<BusinessLayer.GATEPASS.BO.GatePass> objGatePassAppointment { get; set; }
        List<BusinessLayer.GATEPASS.BO.StaffAppointment> objStaffAppointment { get; set; }
        List<BusinessLayer.GATEPASS.BO.NotificationTable> objNotificationTable { get; set; }
        public BusinessLayer.GATEPASS.BO.ResponseAppointment CreateUpdateAppointment(BusinessLayer.GATEPASS.BO.Appointment objAppointment, BusinessLayer.GATEPASS.BO.Common objCommon)
        {
            BusinessLayer.GATEPASS.BO.ResponseAppointment objResponse = null;
            try
            {
                Hashtable SqlHash = new Hashtable();
                DataSet DS = new DataSet();
                string[] strGetTable = { "Appointment" };

                SpParameters objSP_Parameters = new SpParameters(RdbmsType.SqlServer);

                objSP_Parameters.Add("@AppointmentID", DbType.Int32, objAppointment.AppointmentID, ParameterDirection.Input);
                objSP_Parameters.Add("@AppointmentFor", DbType.String, objAppointment.AppointmentFor, ParameterDirection.Input);
                objSP_Parameters.Add("@ContactPerson", DbType.String, objAppointment.ContactPerson, ParameterDirection.Input);
                // A null or empty AppointmentDate is sent as DBNull, so the procedure receives SQL
                // NULL rather than an empty string typed as a date. Any other text is passed
                // unchanged under DbType.DateTime, and its conversion happens below this method.
                if (objAppointment.AppointmentDate == "" || string.IsNullOrEmpty(objAppointment.AppointmentDate))
                {
                    objSP_Parameters.Add("@AppointmentDate", DbType.DateTime, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    objSP_Parameters.Add("@AppointmentDate", DbType.DateTime, objAppointment.AppointmentDate, ParameterDirection.Input);
                }

                objSP_Parameters.Add("@AppointmentBy", DbType.String, objAppointment.AppointmentBy, ParameterDirection.Input);
                objSP_Parameters.Add("@ContactNumber", DbType.String, objAppointment.ContactNo, ParameterDirection.Input);
                objSP_Parameters.Add("@EmailID", DbType.String, objAppointment.EmailID, ParameterDirection.Input);
                objSP_Parameters.Add("@Profession", DbType.String, objAppointment.Profession, ParameterDirection.Input);
                objSP_Parameters.Add("@Address", DbType.String, objAppointment.Address, ParameterDirection.Input);
                objSP_Parameters.Add("@Country", DbType.String, objAppointment.Country, ParameterDirection.Input);
                objSP_Parameters.Add("@State", DbType.String, objAppointment.State, ParameterDirection.Input);
                objSP_Parameters.Add("@City", DbType.String, objAppointment.City, ParameterDirection.Input);
                objSP_Parameters.Add("@PinCode", DbType.String, objAppointment.PinCode, ParameterDirection.Input);
                objSP_Parameters.Add("@Companion", DbType.String, objAppointment.Companion, ParameterDirection.Input);
                objSP_Parameters.Add("@Remarks", DbType.String, objAppointment.Remarks, ParameterDirection.Input);
                objSP_Parameters.Add("@Image", DbType.String, objAppointment.Image, ParameterDirection.Input);
                objSP_Parameters.Add("@StudentID", DbType.String, objAppointment.StudentID, ParameterDirection.Input);
                objSP_Parameters.Add("@IsGatePassGenerated", DbType.Boolean, objAppointment.IsGatePassGenerated, ParameterDirection.Input);
                objSP_Parameters.Add("@ID1Image", DbType.String, objAppointment.ID1Image, ParameterDirection.Input);
                objSP_Parameters.Add("@ID2Image", DbType.String, objAppointment.ID2Image, ParameterDirection.Input);
                objSP_Parameters.Add("@ID1Text", DbType.String, objAppointment.ID1Text, ParameterDirection.Input);
                objSP_Parameters.Add("@ID2Text", DbType.String, objAppointment.ID2Text, ParameterDirection.Input);
                objSP_Parameters.Add("@ID1Type", DbType.String, objAppointment.ID1Type, ParameterDirection.Input);
                objSP_Parameters.Add("@ID2Type", DbType.String, objAppointment.ID2Type, ParameterDirection.Input);
                objSP_Parameters.Add("@InsertedUserID", DbType.Int32, objCommon.InsertedUserID, ParameterDirection.Input);
                objSP_Parameters.Add("@BranchID", DbType.String, objAppointment.Branch, ParameterDirection.Input);
                // Both output parameters start as 0 and the empty string. After execution
                // GetOutputParamValue reads what the procedure set, and Convert.ToString turns a
                // null result into empty text.
                objSP_Parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP_Parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // HttpContext.Current is only set while a web request is being served. Calling
                // this method from a background thread or a test therefore throws here, inside the
                // try, and the caller gets code "0" with the exception text.
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                // No DataSet is passed, so nothing from a result set reaches this method; the
                // output parameters are the only data read back.
                cmdExec.ExecuteDBQuery(CommandType.StoredProcedure, "GatePass.SP_AddUpdateAppointment", objSP_Parameters);
                // Rcode is turned into text because the response carries codes as strings; the
                // catch blocks use the literal "0" in the same field.
                string Rcode = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.GATEPASS.BO.Appointment> objAppointmentList = new List<BusinessLayer.GATEPASS.BO.Appointment>();
                objAppointmentList.Add(new BusinessLayer.GATEPASS.BO.Appointment
                {
                    AppointmentID = 1
                });
                objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                objResponse.responseCode = Rcode;
                objResponse.responseMessage = Rmessage;
                objResponse.responseObject = objAppointmentList;
            }
            catch (Exception ex)
            {
                // Errors from parameter building, the connection or the procedure all land here. A
                // null responseObject marks this path, since the normal path above always assigns
                // a list.
                objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }
        /// <summary>
        /// Calls GatePass.SP_GETDelAppointment with objCommon.Action, the AppointmentID and the
        /// branch. What each Action value does is decided inside the procedure. Any rows it returns
        /// are mapped back into Appointment objects.
        /// </summary>
        public BusinessLayer.GATEPASS.BO.ResponseAppointment GetDeleteAppointment(BusinessLayer.GATEPASS.BO.Appointment objAppointment, BusinessLayer.GATEPASS.BO.Common objCommon)
        {
            try
            {
                Hashtable SqlHash = new Hashtable();
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet DS = new DataSet();
                string[] strGetTable = { "tblAppointment" };
                SpParameters objSP_Parameters = new SpParameters(RdbmsType.SqlServer);
                objSP_Parameters.Add("@Action", DbType.String, objCommon.Action, ParameterDirection.Input);
                objSP_Parameters.Add("@AppointmentID", DbType.Int32, objAppointment.AppointmentID, ParameterDirection.Input);
                objSP_Parameters.Add("@BranchId", DbType.Int32, objCommon.BranchId, ParameterDirection.Input);
                objSP_Parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP_Parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDataSet fills DS and, with the same call, sets the output parameters read
                // on the next lines. strGetTable supplies the table-name list that goes with DS.
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "GatePass.SP_GETDelAppointment", DS, strGetTable, objSP_Parameters);
                string Rcode = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.GATEPASS.BO.Appointment> objAppointmentList = new List<BusinessLayer.GATEPASS.BO.Appointment>();
                if (DS != null)
                {
                    // Rows are copied only when exactly one table comes back. With zero or several
                    // tables the list stays empty, while Rcode and Rmessage still reach the
                    // caller.
                    if (DS.Tables.Count == 1)
                    {
                        foreach (DataRow dr in DS.Tables[0].Rows)
                        {
                            // Date columns become yyyy-MM-dd text when present. A DBNull converts
                            // to "" through Convert.ToString and stays empty; otherwise
                            // Convert.ToDateTime runs first. Integer and boolean columns are
                            // converted directly, so a DBNull in AppointmentID, IsActive or a
                            // similar column throws InvalidCastException and the whole call
                            // returns code "0".
                            objAppointmentList.Add(new BusinessLayer.GATEPASS.BO.Appointment
                            {
                                AppointmentID = Convert.ToInt32(dr["AppointmentID"]),
                                AppointmentFor = Convert.ToString(dr["AppointmentFor"]),
                                ContactPerson = Convert.ToString(dr["ContactPerson"]),
                                AppointmentDate = string.IsNullOrEmpty(Convert.ToString(dr["AppointmentDate"])) ? "" : Convert.ToDateTime(dr["AppointmentDate"]).ToString("yyyy-MM-dd"),
                                IsAdvanceAppointment = Convert.ToBoolean(dr["IsAdvanceAppointment"]),
                                AppointmentStatus = Convert.ToString(dr["AppointmentStatus"]),
                                AppointmentBy = Convert.ToString(dr["AppointmentBy"]),
                                ContactNo = Convert.ToString(dr["ContactNo"]),
                                EmailID = Convert.ToString(dr["EmailID"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                IsGatePassGenerated = Convert.ToBoolean(dr["IsGatePassGenerated"]),
                                GatePassGenerationDate = string.IsNullOrEmpty(Convert.ToString(dr["GatePassGenerationDate"])) ? "" : Convert.ToDateTime(dr["GatePassGenerationDate"]).ToString("yyyy-MM-dd"),
                                InTime = Convert.ToString(dr["InTime"]),
                                OutTime = Convert.ToString(dr["OutTime"]),
                                IsActive = Convert.ToBoolean(dr["IsActive"]),
                                UserName = Convert.ToString(dr["UserName"])
                            });
                        }
                    }
                }
                return new BusinessLayer.GATEPASS.BO.ResponseAppointment
                {
                    responseCode = Rcode,
                    responseMessage = Rmessage,
                    responseObject = objAppointmentList
                };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                return new BusinessLayer.GATEPASS.BO.ResponseAppointment
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// Sends only AppointmentID to GatePass.sp_UpdateAppointmentOutTime. No time value is
        /// passed from here, so whatever out time is stored comes from the procedure.
        /// </summary>
        public BusinessLayer.GATEPASS.BO.ResponseAppointment UpdateOutTime(BusinessLayer.GATEPASS.BO.Appointment objAppointment, BusinessLayer.GATEPASS.BO.Common objCommon)
        {
            BusinessLayer.GATEPASS.BO.ResponseAppointment objResponse = null;
            try
            {
                Hashtable SqlHash = new Hashtable();
                DataSet DS = new DataSet();
                string[] strGetTable = { "Appointment" };

                SpParameters objSP_Parameters = new SpParameters(RdbmsType.SqlServer);

                objSP_Parameters.Add("@AppointmentID", DbType.Int32, objAppointment.AppointmentID, ParameterDirection.Input);
                objSP_Parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP_Parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                // A command that returns no rows; success or failure is read from @Rcode and
                // @Rmessage just after.
                cmdExec.ExecuteDBQuery(CommandType.StoredProcedure, "GatePass.sp_UpdateAppointmentOutTime", objSP_Parameters);
                string Rcode = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.GATEPASS.BO.Appointment> objAppointmentList = new List<BusinessLayer.GATEPASS.BO.Appointment>();
                objAppointmentList.Add(new BusinessLayer.GATEPASS.BO.Appointment
                {
                    AppointmentID = 1
                });
                objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                objResponse.responseCode = Rcode;
                objResponse.responseMessage = Rmessage;
                objResponse.responseObject = objAppointmentList;
            }
            catch (Exception ex)
            {
                objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Looks up visitor records for a mobile number within one branch through
        /// GatePass.sp_ValidateMobileNo.
        /// </summary>
        public BusinessLayer.GATEPASS.BO.ResponseAppointment ValidateMobile(BusinessLayer.GATEPASS.BO.Appointment objAppointment, BusinessLayer.GATEPASS.BO.Common objCommon)
        {
            BusinessLayer.GATEPASS.BO.ResponseAppointment objResponse = null;
            try
            {
                Hashtable SqlHash = new Hashtable();
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet DS = new DataSet();
                string[] strGetTable = { "Appointment" };
                SpParameters objSP_Parameters = new SpParameters(RdbmsType.SqlServer);
                // The mobile number sent as @MobileNo is taken from the appointment's ContactNo.
                objSP_Parameters.Add("@MobileNo", DbType.String, objAppointment.ContactNo, ParameterDirection.Input);
                objSP_Parameters.Add("@BranchId", DbType.Int32, objCommon.BranchId, ParameterDirection.Input);
                objSP_Parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP_Parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "GatePass.sp_ValidateMobileNo", DS, strGetTable, objSP_Parameters);
                string Rcode = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.GATEPASS.BO.Appointment> objAppointmentList = new List<BusinessLayer.GATEPASS.BO.Appointment>();
                if (DS != null)
                {
                    // As in the other readers, rows are copied only when the result holds exactly
                    // one table.
                    if (DS.Tables.Count == 1)
                    {
                        foreach (DataRow dr in DS.Tables[0].Rows)
                        {
                            // Column names differ from property names here: VisitorName fills
                            // AppointmentBy and Email fills EmailID, so callers read the visitor's
                            // name from AppointmentBy. All three use Convert.ToString, so DBNull
                            // columns become empty text instead of throwing.
                            objAppointmentList.Add(new BusinessLayer.GATEPASS.BO.Appointment
                            {
                                AppointmentBy = Convert.ToString(dr["VisitorName"]),
                                ContactNo = Convert.ToString(dr["ContactNo"]),
                                EmailID = Convert.ToString(dr["Email"])
                            });
                        }
                    }
                }
                objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                objResponse.responseCode = Rcode;
                objResponse.responseMessage = Rmessage;
                objResponse.responseObject = objAppointmentList;
            }
            catch (Exception ex)
            {
                objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Passes only AppointmentID to GatePass.sp_GenerateGatePass as a command that returns no
        /// rows; the result is reported solely through the output code and message.
        /// </summary>
        public BusinessLayer.GATEPASS.BO.ResponseAppointment GenerateGatePass(BusinessLayer.GATEPASS.BO.Appointment objAppointment, BusinessLayer.GATEPASS.BO.Common objCommon)
        {
            BusinessLayer.GATEPASS.BO.ResponseAppointment objResponse = null;
            try
            {
                Hashtable SqlHash = new Hashtable();
                DataSet DS = new DataSet();
                string[] strGetTable = { "Appointment" };

                SpParameters objSP_Parameters = new SpParameters(RdbmsType.SqlServer);

                objSP_Parameters.Add("@AppointmentID", DbType.Int32, objAppointment.AppointmentID, ParameterDirection.Input);
                objSP_Parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP_Parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                cmdExec.ExecuteDBQuery(CommandType.StoredProcedure, "GatePass.sp_GenerateGatePass", objSP_Parameters);
                string Rcode = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.GATEPASS.BO.Appointment> objAppointmentList = new List<BusinessLayer.GATEPASS.BO.Appointment>();
                objAppointmentList.Add(new BusinessLayer.GATEPASS.BO.Appointment
                {
                    AppointmentID = 1
                });
                objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                objResponse.responseCode = Rcode;
                objResponse.responseMessage = Rmessage;
                objResponse.responseObject = objAppointmentList;
            }
            catch (Exception ex)
            {
                objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Lists students for a class, section and branch through
        /// GatePass.sp_SearchStudentGuardian. Each row carries up to five guardian names and
        /// images.
        /// </summary>
        public BusinessLayer.GATEPASS.BO.ResponseStudentGuardian SearchStudentGuardian(BusinessLayer.GATEPASS.BO.StudentGuardian objStudentGuardian, BusinessLayer.GATEPASS.BO.Common objCommon)
        {
            try
            {
                Hashtable SqlHash = new Hashtable();
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet DS = new DataSet();
                string[] strGetTable = { "Appointment" };
                SpParameters objSP_Parameters = new SpParameters(RdbmsType.SqlServer);
                // ClassID and SectionID come from the StudentGuardian object, and the branch comes
                // from objCommon.
                objSP_Parameters.Add("@ClassID", DbType.Int32, objStudentGuardian.ClassID, ParameterDirection.Input);
                objSP_Parameters.Add("@SectionID", DbType.Int32, objStudentGuardian.SectionID, ParameterDirection.Input);
                objSP_Parameters.Add("@BranchId", DbType.Int32, objCommon.BranchId, ParameterDirection.Input);
                objSP_Parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP_Parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "GatePass.sp_SearchStudentGuardian", DS, strGetTable, objSP_Parameters);
                string Rcode = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.GATEPASS.BO.StudentGuardian> objStudentGuardianList = new List<BusinessLayer.GATEPASS.BO.StudentGuardian>();
                if (DS != null)
                {
                    if (DS.Tables.Count == 1)
                    {
                        foreach (DataRow dr in DS.Tables[0].Rows)
                        {
                            // Several columns are renamed on the way: ClassMasterName goes to
                            // ClassName, AddressLine1 to Address1 and MobileNo1 to BranchMobile.
                            // The two integer IDs use Convert.ToInt32, so a NULL in
                            // StudentGuardianID or StudentMasterId aborts the list with code "0".
                            // Text columns turn NULL into empty strings.
                            objStudentGuardianList.Add(new BusinessLayer.GATEPASS.BO.StudentGuardian
                            {
                                StudentGuardianID = Convert.ToInt32(dr["StudentGuardianID"]),
                                StudentMasterId = Convert.ToInt32(dr["StudentMasterId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MobileNo = Convert.ToString(dr["MobileNo"]),
                                ClassName = Convert.ToString(dr["ClassMasterName"]),
                                Address1 = Convert.ToString(dr["AddressLine1"]),
                                Guardian1Name = Convert.ToString(dr["Guardian1Name"]),
                                Guardian1Image = Convert.ToString(dr["Guardian1Image"]),
                                Guardian2Name = Convert.ToString(dr["Guardian2Name"]),
                                Guardian2Image = Convert.ToString(dr["Guardian2Image"]),
                                Guardian3Name = Convert.ToString(dr["Guardian3Name"]),
                                Guardian3Image = Convert.ToString(dr["Guardian3Image"]),
                                Guardian4Name = Convert.ToString(dr["Guardian4Name"]),
                                Guardian4Image = Convert.ToString(dr["Guardian4Image"]),
                                Guardian5Name = Convert.ToString(dr["Guardian5Name"]),
                                Guardian5Image = Convert.ToString(dr["Guardian5Image"]),
                                Address = Convert.ToString(dr["Address"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                BranchMobile = Convert.ToString(dr["MobileNo1"]),
                                DisplayBranchName = Convert.ToString(dr["DisplayBranchName"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"])

                            });
                        }
                    }
                }
                return new BusinessLayer.GATEPASS.BO.ResponseStudentGuardian
                {
                    responseCode = Rcode,
                    responseMessage = Rmessage,
                    responseObject = objStudentGuardianList
                };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                return new BusinessLayer.GATEPASS.BO.ResponseStudentGuardian
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// Fetches dashboard counters for one branch from
        /// GatePass.GatePassusp_BindGatePassDashboard.
        /// </summary>
        public BusinessLayer.GATEPASS.BO.ResponseAppointmentDashboard BindAppointmentDashboard(BusinessLayer.GATEPASS.BO.Common objCommon)
        {
            try
            {
                Hashtable SqlHash = new Hashtable();
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet DS = new DataSet();
                string[] strGetTable = { "Dashboard", "tblAppointment" };
                SpParameters objSP_Parameters = new SpParameters(RdbmsType.SqlServer);
                objSP_Parameters.Add("@BranchId", DbType.Int32, objCommon.BranchId, ParameterDirection.Input);
                objSP_Parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP_Parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "GatePass.GatePassusp_BindGatePassDashboard", DS, strGetTable, objSP_Parameters);
                string Rcode = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.GATEPASS.BO.AppointmentDashboard> objAppointmentDashboardList = new List<BusinessLayer.GATEPASS.BO.AppointmentDashboard>();
                if (DS != null)
                {
                    // Rows are mapped only when exactly one table is returned; otherwise the
                    // response carries an empty list with the procedure's code and message.
                    if (DS.Tables.Count == 1)
                    {
                        foreach (DataRow dr in DS.Tables[0].Rows)
                        {
                            // Each row maps fourteen integer counters: seven for today and seven
                            // overall, split by VIP and non-VIP and by state. Every counter uses
                            // Convert.ToInt32, so a NULL count throws and the call returns code
                            // "0" rather than a zero.
                            objAppointmentDashboardList.Add(new BusinessLayer.GATEPASS.BO.AppointmentDashboard
                            {
                               TodaysCount=Convert.ToInt32(dr["TodaysCount"]),
                               TodaysNonVIPCompletedCount=Convert.ToInt32(dr["TodaysNonVIPCompletedCount"]),
                               TodaysVIPCompletedCount=Convert.ToInt32(dr["TodaysVIPCompletedCount"]),
                               TodaysNonVIPActiveCount=Convert.ToInt32(dr["TodaysNonVIPActiveCount"]),
                               TodaysVIPActiveCount=Convert.ToInt32(dr["TodaysVIPActiveCount"]),
                               TodaysNonVIPPendingCount=Convert.ToInt32(dr["TodaysNonVIPPendingCount"]),
                               TodaysVIPPendingCount=Convert.ToInt32(dr["TodaysVIPPendingCount"]),
                               TotalCount=Convert.ToInt32(dr["TotalCount"]),
                               TotalNonVIPCompletedCount=Convert.ToInt32(dr["TotalNonVIPCompletedCount"]),
                               TotalVIPCompleted=Convert.ToInt32(dr["TotalVIPCompleted"]),
                               TotalMissedCount=Convert.ToInt32(dr["TotalMissedCount"]),
                               TotalFaultyCount=Convert.ToInt32(dr["TotalFaultyCount"]),
                               TotalNonVIPPendingCount=Convert.ToInt32(dr["TotalNonVIPPendingCount"]),
                               TotalVIPPendingCount=Convert.ToInt32(dr["TotalVIPPendingCount"]),
                            });
                        }
                    }
                }
                return new BusinessLayer.GATEPASS.BO.ResponseAppointmentDashboard
                {
                    responseCode = Rcode,
                    responseMessage = Rmessage,
                    responseObject = objAppointmentDashboardList
                };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                return new BusinessLayer.GATEPASS.BO.ResponseAppointmentDashboard
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// Calls GatePass.SP_GETDelVIP with objCommon.Action, the branch and VIPID; the procedure
        /// interprets the action.
        /// </summary>
        public BusinessLayer.GATEPASS.BO.ResponseVIPListing GetDeleteVIP(BusinessLayer.GATEPASS.BO.VIPListing objVIP, BusinessLayer.GATEPASS.BO.Common objCommon)
        {
            try
            {
                Hashtable SqlHash = new Hashtable();
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet DS = new DataSet();
                string[] strGetTable = { "tblVIP" };
                SpParameters objSP_Parameters = new SpParameters(RdbmsType.SqlServer);
                objSP_Parameters.Add("@BranchId", DbType.Int32, objCommon.BranchId, ParameterDirection.Input);
                objSP_Parameters.Add("@Action", DbType.String, objCommon.Action, ParameterDirection.Input);
                objSP_Parameters.Add("@VIPID", DbType.Int32, objVIP.VIPID, ParameterDirection.Input);
                objSP_Parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP_Parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "GatePass.SP_GETDelVIP", DS, strGetTable, objSP_Parameters);
                string Rcode = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.GATEPASS.BO.VIPListing> objVIPList = new List<BusinessLayer.GATEPASS.BO.VIPListing>();
                if(DS!=null)
                {
                    // Rows are read from the first result table (the VIPs listed), then from the
                    // second (the VIP a delete removed).
                    if (DS.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in DS.Tables[0].Rows)
                        {
                            // VIPVisitorID fills VIPID and VisitorName fills Name. Both loops
                            // build the same VIPListing shape and append to one list, first-table
                            // rows first, so the list itself does not show which table a row came
                            // from.
                            objVIPList.Add(new BusinessLayer.GATEPASS.BO.VIPListing
                            {
                                VIPID = Convert.ToInt32(dr["VIPVisitorID"]),
                                Name = Convert.ToString(dr["VisitorName"]),
                                Email = Convert.ToString(dr["Email"]),
                                ContactNo = Convert.ToString(dr["ContactNo"])
                            });
                        }
                    }
                    if (DS.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in DS.Tables[1].Rows)
                        {
                            objVIPList.Add(new BusinessLayer.GATEPASS.BO.VIPListing
                            {
                                VIPID = Convert.ToInt32(dr["VIPVisitorID"]),
                                Name = Convert.ToString(dr["VisitorName"]),
                                Email = Convert.ToString(dr["Email"]),
                                ContactNo = Convert.ToString(dr["ContactNo"])
                            });
                        }
                    }
                }
                return new BusinessLayer.GATEPASS.BO.ResponseVIPListing
                {
                    responseCode = Rcode,
                    responseMessage = Rmessage,
                    responseObject = objVIPList
                };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                return new BusinessLayer.GATEPASS.BO.ResponseVIPListing
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }
        /// <summary>
        /// Sends VIPID, Name, ContactNo and Email for the branch to GatePass.SP_AddUpdateVIP.
        /// ExecuteDataSet is called, but no rows are read back, so the caller learns the outcome
        /// only from the output code and message.
        /// </summary>
        public BusinessLayer.GATEPASS.BO.ResponseVIPListing CreateUpdateVIP(BusinessLayer.GATEPASS.BO.VIPListing objVIP, BusinessLayer.GATEPASS.BO.Common objCommon)
        {
            try
            {
                Hashtable SqlHash = new Hashtable();
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet DS = new DataSet();
                string[] strGetTable = { "tblVIP" };
                SpParameters objSP_Parameters = new SpParameters(RdbmsType.SqlServer);
                objSP_Parameters.Add("@BranchId", DbType.Int32, objCommon.BranchId, ParameterDirection.Input);
                objSP_Parameters.Add("@VIPID", DbType.Int32, objVIP.VIPID, ParameterDirection.Input);
                objSP_Parameters.Add("@Name", DbType.String, objVIP.Name, ParameterDirection.Input);
                objSP_Parameters.Add("@ContactNo", DbType.String, objVIP.ContactNo, ParameterDirection.Input);
                // The VIP's Email property is sent under the parameter name @EmailID.
                objSP_Parameters.Add("@EmailID", DbType.String, objVIP.Email, ParameterDirection.Input);
                objSP_Parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP_Parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "GatePass.SP_AddUpdateVIP", DS, strGetTable, objSP_Parameters);
                string Rcode = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.GATEPASS.BO.VIPListing> objVIPList = new List<BusinessLayer.GATEPASS.BO.VIPListing>();

                objVIPList.Add(new BusinessLayer.GATEPASS.BO.VIPListing
                {
                    VIPID = 1
                });
                return new BusinessLayer.GATEPASS.BO.ResponseVIPListing
                {
                    responseCode = Rcode,
                    responseMessage = Rmessage,
                    responseObject = objVIPList
                };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                return new BusinessLayer.GATEPASS.BO.ResponseVIPListing
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// Calls GatePass.SP_GETDelBlackList with the action, branch and BlackListID, and maps any
        /// returned rows into BlackListing objects.
        /// </summary>
        public BusinessLayer.GATEPASS.BO.ResponseBlackListing GetDeleteBlackList(BusinessLayer.GATEPASS.BO.BlackListing objBlack, BusinessLayer.GATEPASS.BO.Common objCommon)
        {
            try
            {
                Hashtable SqlHash = new Hashtable();
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet DS = new DataSet();
                string[] strGetTable = { "tblBlackList" };
                SpParameters objSP_Parameters = new SpParameters(RdbmsType.SqlServer);
                objSP_Parameters.Add("@BranchId", DbType.Int32, objCommon.BranchId, ParameterDirection.Input);
                objSP_Parameters.Add("@Action", DbType.String, objCommon.Action, ParameterDirection.Input);
                objSP_Parameters.Add("@BlackListID", DbType.Int32, objBlack.BlackListID, ParameterDirection.Input);
                objSP_Parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP_Parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "GatePass.SP_GETDelBlackList", DS, strGetTable, objSP_Parameters);
                string Rcode = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.GATEPASS.BO.BlackListing> objBlackList = new List<BusinessLayer.GATEPASS.BO.BlackListing>();
                if (DS != null)
                {
                    // Rows are copied only for a single-table result. The MobileNo column lands in
                    // ContactNo, and a NULL BlackListID throws during conversion.
                    if (DS.Tables.Count == 1)
                    {
                        foreach (DataRow dr in DS.Tables[0].Rows)
                        {
                            objBlackList.Add(new BusinessLayer.GATEPASS.BO.BlackListing
                            {
                                BlackListID = Convert.ToInt32(dr["BlackListID"]),

                                ContactNo = Convert.ToString(dr["MobileNo"])
                            });
                        }
                    }
                }
                return new BusinessLayer.GATEPASS.BO.ResponseBlackListing
                {
                    responseCode = Rcode,
                    responseMessage = Rmessage,
                    responseObject = objBlackList
                };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                return new BusinessLayer.GATEPASS.BO.ResponseBlackListing
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }
        /// <summary>
        /// Saves a blacklist entry using only BlackListID and ContactNo for the branch; the V2
        /// method further down also sends name, email and image.
        /// </summary>
        public BusinessLayer.GATEPASS.BO.ResponseBlackListing CreateUpdateBlackList(BusinessLayer.GATEPASS.BO.BlackListing objBlack, BusinessLayer.GATEPASS.BO.Common objCommon)
        {
            try
            {
                Hashtable SqlHash = new Hashtable();
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet DS = new DataSet();
                string[] strGetTable = { "tblBlackList" };
                SpParameters objSP_Parameters = new SpParameters(RdbmsType.SqlServer);
                objSP_Parameters.Add("@BranchId", DbType.Int32, objCommon.BranchId, ParameterDirection.Input);
                objSP_Parameters.Add("@BlackListID", DbType.Int32, objBlack.BlackListID, ParameterDirection.Input);
                objSP_Parameters.Add("@ContactNo", DbType.String, objBlack.ContactNo, ParameterDirection.Input);
                objSP_Parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP_Parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "GatePass.SP_AddUpdateBlackList", DS, strGetTable, objSP_Parameters);
                string Rcode = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.GATEPASS.BO.BlackListing> objBlackList = new List<BusinessLayer.GATEPASS.BO.BlackListing>();

                objBlackList.Add(new BusinessLayer.GATEPASS.BO.BlackListing
                {
                    BlackListID = 1
                });
                return new BusinessLayer.GATEPASS.BO.ResponseBlackListing
                {
                    responseCode = Rcode,
                    responseMessage = Rmessage,
                    responseObject = objBlackList
                };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                return new BusinessLayer.GATEPASS.BO.ResponseBlackListing
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// Lists exit-pass appointments for a branch between FromDate and ToDate. Both dates are
        /// forwarded as the strings the caller supplied, with no reformatting.
        /// </summary>
        public BusinessLayer.GATEPASS.BO.ResponseAppointment BindStudentExitPass(BusinessLayer.GATEPASS.BO.Common objCommon)
        {
            try
            {
                Hashtable SqlHash = new Hashtable();
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet DS = new DataSet();
                string[] strGetTable = { "tblAppointment" };
                SpParameters objSP_Parameters = new SpParameters(RdbmsType.SqlServer);
                objSP_Parameters.Add("@BranchId", DbType.Int32, objCommon.BranchId, ParameterDirection.Input);
                objSP_Parameters.Add("@FromDate", DbType.String, objCommon.FromDate, ParameterDirection.Input);
                objSP_Parameters.Add("@ToDate", DbType.String, objCommon.ToDate, ParameterDirection.Input);
                objSP_Parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP_Parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "GatePass.usp_BindStudentExitPass", DS, strGetTable, objSP_Parameters);
                string Rcode = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.GATEPASS.BO.Appointment> objAppointmentList = new List<BusinessLayer.GATEPASS.BO.Appointment>();
                if (DS != null)
                {
                    if (DS.Tables.Count == 1)
                    {
                        foreach (DataRow dr in DS.Tables[0].Rows)
                        {
                            // AppointmentDate is normalised to yyyy-MM-dd, but
                            // GatePassGenerationDate is copied through Convert.ToString. Its text
                            // therefore follows the default string form of the database value
                            // under the current culture. Class, section and the first address line
                            // are included here in addition to the fields GetDeleteAppointment
                            // reads.
                            objAppointmentList.Add(new BusinessLayer.GATEPASS.BO.Appointment
                            {
                                AppointmentID = Convert.ToInt32(dr["AppointmentID"]),
                                AppointmentFor = Convert.ToString(dr["AppointmentFor"]),
                                ContactPerson = Convert.ToString(dr["ContactPerson"]),
                                AppointmentDate = string.IsNullOrEmpty(Convert.ToString(dr["AppointmentDate"])) ? "" : Convert.ToDateTime(dr["AppointmentDate"]).ToString("yyyy-MM-dd"),
                                IsAdvanceAppointment = Convert.ToBoolean(dr["IsAdvanceAppointment"]),
                                AppointmentStatus = Convert.ToString(dr["AppointmentStatus"]),
                                AppointmentBy = Convert.ToString(dr["AppointmentBy"]),
                                ContactNo = Convert.ToString(dr["ContactNo"]),
                                EmailID = Convert.ToString(dr["EmailID"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                IsGatePassGenerated = Convert.ToBoolean(dr["IsGatePassGenerated"]),
                                GatePassGenerationDate = Convert.ToString(dr["GatePassGenerationDate"]),
                                InTime = Convert.ToString(dr["InTime"]),
                                OutTime = Convert.ToString(dr["OutTime"]),
                                IsActive = Convert.ToBoolean(dr["IsActive"]),
                                UserName = Convert.ToString(dr["UserName"]),
                                Classname=Convert.ToString(dr["ClassName"]),
                                SectionName=Convert.ToString(dr["SectionName"]),
                                AddressLine=Convert.ToString(dr["AddressLine1"])
                            });
                        }
                    }
                }
                return new BusinessLayer.GATEPASS.BO.ResponseAppointment
                {
                    responseCode = Rcode,
                    responseMessage = Rmessage,
                    responseObject = objAppointmentList
                };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                return new BusinessLayer.GATEPASS.BO.ResponseAppointment
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// Sends the branch, AppointmentID and Remarks to GatePass.sp_GenerateExitPass as a command
        /// that returns no rows; the output code and message are the whole result.
        /// </summary>
        public BusinessLayer.GATEPASS.BO.ResponseAppointment GenerateExitPass(BusinessLayer.GATEPASS.BO.Appointment objAppointment, BusinessLayer.GATEPASS.BO.Common objCommon)
        {
            BusinessLayer.GATEPASS.BO.ResponseAppointment objResponse = null;
            try
            {
                Hashtable SqlHash = new Hashtable();
                DataSet DS = new DataSet();
                string[] strGetTable = { "Appointment" };

                SpParameters objSP_Parameters = new SpParameters(RdbmsType.SqlServer);
                objSP_Parameters.Add("@BranchId", DbType.Int32, objCommon.BranchId, ParameterDirection.Input);
                objSP_Parameters.Add("@AppointmentID", DbType.Int32, objAppointment.AppointmentID, ParameterDirection.Input);
                objSP_Parameters.Add("@Remarks", DbType.String, objAppointment.Remarks, ParameterDirection.Input);
                objSP_Parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP_Parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                cmdExec.ExecuteDBQuery(CommandType.StoredProcedure, "GatePass.sp_GenerateExitPass", objSP_Parameters);
                string Rcode = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.GATEPASS.BO.Appointment> objAppointmentList = new List<BusinessLayer.GATEPASS.BO.Appointment>();
                objAppointmentList.Add(new BusinessLayer.GATEPASS.BO.Appointment
                {
                    AppointmentID = 1
                });
                objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                objResponse.responseCode = Rcode;
                objResponse.responseMessage = Rmessage;
                objResponse.responseObject = objAppointmentList;
            }
            catch (Exception ex)
            {
                objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }

        public BusinessLayer.GATEPASS.BO.ResponseAppointment BindNotification(BusinessLayer.GATEPASS.BO.Appointment objAppointment, BusinessLayer.GATEPASS.BO.Common objCommon)
        {
            try
            {
                Hashtable SqlHash = new Hashtable();
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet DS = new DataSet();
                string[] strGetTable = { "tblAppointment" };
                SpParameters objSP_Parameters = new SpParameters(RdbmsType.SqlServer);
                objSP_Parameters.Add("@BranchId", DbType.Int32, objCommon.BranchId, ParameterDirection.Input);
                objSP_Parameters.Add("@Action", DbType.String, objCommon.Action, ParameterDirection.Input);
                objSP_Parameters.Add("@secondsparam", DbType.Int32, objAppointment.Second, ParameterDirection.Input);
                objSP_Parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP_Parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "GatePass.usp_BindNotification", DS, strGetTable, objSP_Parameters);
                string Rcode = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.GATEPASS.BO.Appointment> objAppointmentList = new List<BusinessLayer.GATEPASS.BO.Appointment>();
                if (DS != null)
                {
                    if (DS.Tables.Count == 1)
                    {
                        foreach (DataRow dr in DS.Tables[0].Rows)
                        {
                            // Every column is checked for DBNull before conversion. Missing values
                            // fall back to 0, empty text or false, so a partly empty row is kept
                            // instead of aborting the list. Each date is checked twice: DBNull or
                            // empty text gives "", and anything else is formatted yyyy-MM-dd.
                            objAppointmentList.Add(new BusinessLayer.GATEPASS.BO.Appointment
                            {
                                AppointmentID = Convert.ToInt32(dr["AppointmentID"] is DBNull ? 0 : dr["AppointmentID"]),
                                AppointmentFor = Convert.ToString(dr["AppointmentFor"] is DBNull ? "" : dr["AppointmentFor"]),
                                ContactPerson = Convert.ToString(dr["ContactPerson"] is DBNull ? "" : dr["ContactPerson"]),
                                AppointmentDate = dr["AppointmentDate"] is DBNull || string.IsNullOrEmpty(Convert.ToString(dr["AppointmentDate"])) ? "" : Convert.ToDateTime(dr["AppointmentDate"]).ToString("yyyy-MM-dd"),
                                IsAdvanceAppointment = Convert.ToBoolean(dr["IsAdvanceAppointment"] is DBNull ? false : dr["IsAdvanceAppointment"]),
                                AppointmentStatus = Convert.ToString(dr["AppointmentStatus"] is DBNull ? "" : dr["AppointmentStatus"]),
                                AppointmentBy = Convert.ToString(dr["AppointmentBy"] is DBNull ? "" : dr["AppointmentBy"]),
                                ContactNo = Convert.ToString(dr["ContactNo"] is DBNull ? "" : dr["ContactNo"]),
                                EmailID = Convert.ToString(dr["EmailID"] is DBNull ? "" : dr["EmailID"]),
                                StudentName = Convert.ToString(dr["StudentName"] is DBNull ? "" : dr["StudentName"]),
                                IsGatePassGenerated = Convert.ToBoolean(dr["IsGatePassGenerated"] is DBNull ? false : dr["IsGatePassGenerated"]),
                                GatePassGenerationDate = dr["GatePassGenerationDate"] is DBNull || string.IsNullOrEmpty(Convert.ToString(dr["GatePassGenerationDate"])) ? "" : Convert.ToDateTime(dr["GatePassGenerationDate"]).ToString("yyyy-MM-dd"),
                                InTime = Convert.ToString(dr["InTime"] is DBNull ? "" : dr["InTime"]),
                                OutTime = Convert.ToString(dr["OutTime"] is DBNull ? "" : dr["OutTime"]),
                                IsActive = Convert.ToBoolean(dr["IsActive"] is DBNull ? false : dr["IsActive"])
                            });
                        }
                    }
                }
                return new BusinessLayer.GATEPASS.BO.ResponseAppointment
                {
                    responseCode = Rcode,
                    responseMessage = Rmessage,
                    responseObject = objAppointmentList
                };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                return new BusinessLayer.GATEPASS.BO.ResponseAppointment
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }
        /// <summary>
        /// Saves appointment details through GatePass.SaveUpdatetblAppointment and returns the
        /// AppointmentID and OTP rows the procedure selects.
        /// </summary>
        public BusinessLayer.GATEPASS.BO.ResponseAppointment SaveUpdatetblAppointment(BusinessLayer.GATEPASS.BO.Appointment objAppointment, BusinessLayer.GATEPASS.BO.Common objCommon)
        {
            BusinessLayer.GATEPASS.BO.ResponseAppointment objResponse = null;
            try
            {
                Hashtable SqlHash = new Hashtable();
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet DS = new DataSet();
                string[] strGetTable = { "Appointment" };
                SpParameters objSP_Parameters = new SpParameters(RdbmsType.SqlServer);
                objSP_Parameters.Add("@AppointmentID", DbType.Int32, objAppointment.AppointmentID, ParameterDirection.Input);
                objSP_Parameters.Add("@AppointmentFor", DbType.String, objAppointment.AppointmentFor, ParameterDirection.Input);
                objSP_Parameters.Add("@ContactPerson", DbType.String, objAppointment.ContactPerson, ParameterDirection.Input);
                objSP_Parameters.Add("@AppointmentBy", DbType.String, objAppointment.AppointmentBy, ParameterDirection.Input);
                objSP_Parameters.Add("@ContactNo", DbType.String, objAppointment.ContactNo, ParameterDirection.Input);
                objSP_Parameters.Add("@EmailID", DbType.String, objAppointment.EmailID, ParameterDirection.Input);
                objSP_Parameters.Add("@Remarks", DbType.String, objAppointment.Remarks, ParameterDirection.Input);
                objSP_Parameters.Add("@Image", DbType.String, objAppointment.Image, ParameterDirection.Input);
                objSP_Parameters.Add("@ID1Image", DbType.String, objAppointment.ID1Image, ParameterDirection.Input);
                // CreatedBy is taken from objCommon.InsertedUserID here, while the _v2 method
                // reads it from objAppointment.CreatedBy.
                objSP_Parameters.Add("@CreatedBy", DbType.Int32, objCommon.InsertedUserID, ParameterDirection.Input);
                objSP_Parameters.Add("@BranchID", DbType.String, objAppointment.Branch, ParameterDirection.Input);
                objSP_Parameters.Add("@CompanyName", DbType.String, objAppointment.CompanyName, ParameterDirection.Input);
                objSP_Parameters.Add("@OutTimeImagePath", DbType.String, objAppointment.OutTimeImagePath, ParameterDirection.Input);
                objSP_Parameters.Add("@MeetingOutTime", DbType.String, objAppointment.MeetingOutTime, ParameterDirection.Input);
                objSP_Parameters.Add("@ExpectedTime", DbType.String, objAppointment.ExpectedTime, ParameterDirection.Input);
                // The value from CommonMethods.GetIPAddress is sent as @IpAddress alongside the
                // appointment fields.
                objSP_Parameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSP_Parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP_Parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "GatePass.SaveUpdatetblAppointment", DS, strGetTable, objSP_Parameters);
                string Rcode = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.GATEPASS.BO.Appointment> objAppointmentList = new List<BusinessLayer.GATEPASS.BO.Appointment>();
                if (DS != null)
                {
                    // AppointmentID and OTP are read only when the procedure returns exactly one
                    // table.
                    if (DS.Tables.Count == 1)
                    {
                        foreach (DataRow dr in DS.Tables[0].Rows)
                        {
                            // OTP is read with ToString, so a DBNull becomes an empty string;
                            // AppointmentID uses Convert.ToInt32 and throws on DBNull.
                            objAppointmentList.Add(new BusinessLayer.GATEPASS.BO.Appointment
                            {
                                AppointmentID = Convert.ToInt32(dr["AppointmentID"]),
                                OTP = dr["OTP"].ToString()
                            });
                        }
                    }
                }

                objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                objResponse.responseCode = Rcode;
                objResponse.responseMessage = Rmessage;
                objResponse.responseObject = objAppointmentList;
            }
            catch (Exception ex)
            {
                objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Extends the first save with the person met (AppointmentWithId), visitor type, relation,
        /// ID type and PurposeId. It expects two result tables: appointment rows, then notification
        /// rows.
        /// </summary>
        public BusinessLayer.GATEPASS.BO.ResponseAppointment SaveUpdatetblAppointment_v2(BusinessLayer.GATEPASS.BO.Appointment objAppointment, BusinessLayer.GATEPASS.BO.Common objCommon)
        {
            BusinessLayer.GATEPASS.BO.ResponseAppointment objResponse = null;
            try
            {
                Hashtable SqlHash = new Hashtable();
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet DS = new DataSet();
                string[] strGetTable = { "Appointment", "Notification Table" };
                SpParameters objSP_Parameters = new SpParameters(RdbmsType.SqlServer);
                DS = new DataSet();
                objSP_Parameters.Add("@AppointmentID", DbType.Int32, objAppointment.AppointmentID, ParameterDirection.Input);
                objSP_Parameters.Add("@AppointmentFor", DbType.String, objAppointment.AppointmentFor, ParameterDirection.Input);
                objSP_Parameters.Add("@ContactPerson", DbType.String, objAppointment.ContactPerson, ParameterDirection.Input);
                objSP_Parameters.Add("@AppointmentBy", DbType.String, objAppointment.AppointmentBy, ParameterDirection.Input);
                objSP_Parameters.Add("@ContactNo", DbType.String, objAppointment.ContactNo, ParameterDirection.Input);
                objSP_Parameters.Add("@EmailID", DbType.String, objAppointment.EmailID, ParameterDirection.Input);
                objSP_Parameters.Add("@AppointmentWithId", DbType.Int32, objAppointment.AppointmentWithId, ParameterDirection.Input);
                objSP_Parameters.Add("@VisitorType", DbType.String, objAppointment.VisitorType, ParameterDirection.Input);
                objSP_Parameters.Add("@Relation", DbType.String, objAppointment.Relation, ParameterDirection.Input);
                objSP_Parameters.Add("@Remarks", DbType.String, objAppointment.Remarks, ParameterDirection.Input);
                objSP_Parameters.Add("@Image", DbType.String, objAppointment.Image, ParameterDirection.Input);
                objSP_Parameters.Add("@ID1Image", DbType.String, objAppointment.ID1Image, ParameterDirection.Input);
                objSP_Parameters.Add("@ID1Type", DbType.String, objAppointment.ID1Type, ParameterDirection.Input);
                // CreatedBy comes from the appointment object itself, not from a Common argument,
                // since this overload has none.
                objSP_Parameters.Add("@CreatedBy", DbType.Int32, objAppointment.CreatedBy, ParameterDirection.Input);
                objSP_Parameters.Add("@BranchID", DbType.String, objAppointment.Branch, ParameterDirection.Input);
                objSP_Parameters.Add("@CompanyName", DbType.String, objAppointment.CompanyName, ParameterDirection.Input);
                objSP_Parameters.Add("@OutTimeImagePath", DbType.String, objAppointment.OutTimeImagePath, ParameterDirection.Input);
                objSP_Parameters.Add("@MeetingOutTime", DbType.String, objAppointment.MeetingOutTime, ParameterDirection.Input);
                objSP_Parameters.Add("@ExpectedTime", DbType.String, objAppointment.ExpectedTime, ParameterDirection.Input);
                objSP_Parameters.Add("@PurposeId", DbType.String, objAppointment.PurposeId, ParameterDirection.Input);
                objSP_Parameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSP_Parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP_Parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "GatePass.SaveUpdatetblAppointment_v2", DS, strGetTable, objSP_Parameters);
                string Rcode = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.GATEPASS.BO.Appointment> objAppointmentList = new List<BusinessLayer.GATEPASS.BO.Appointment>();
                List<BusinessLayer.GATEPASS.BO.NotificationTable> objNotificationTable= new List<BusinessLayer.GATEPASS.BO.NotificationTable>();
                if (DS != null)
                {
                    // Requires at least two tables back. Indexing Tables[0] or Tables[1] when
                    // fewer exist throws, and the call returns code "0" even if the save itself
                    // ran.
                    if (DS.Tables[0].Rows.Count>0)
                    {
                        foreach (DataRow dr in DS.Tables[0].Rows)
                        {
                            objAppointmentList.Add(new BusinessLayer.GATEPASS.BO.Appointment
                            {
                                AppointmentID = Convert.ToInt32(dr["AppointmentID"]),
                                OTP = dr["OTP"].ToString()
                            });
                        }
                    }
                    if (DS.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in DS.Tables[1].Rows)
                        {
                            // Each notification row carries the parent's ID and father's name,
                            // whether the app is used, whether a notification was sent, the
                            // response received, and the message text and title. All of these are
                            // kept as strings.
                            objNotificationTable.Add(new BusinessLayer.GATEPASS.BO.NotificationTable
                            {
                                 ParentId=Convert.ToString(dr["ParentId"]),
                                 FatherName=Convert.ToString(dr["FatherName"]),
                                 UsedApp = Convert.ToString(dr["UsedApp"]),
                                 SentNotification=Convert.ToString(dr["SentNotification"]),
                                 NotificationResponse=Convert.ToString(dr["NotificationResponse"]),
                                 message=Convert.ToString(dr["message"]),
                                 Title=Convert.ToString(dr["Title"]),
                            });
                        }
                    }
                }

                objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                objResponse.responseCode = Rcode;
                objResponse.responseMessage = Rmessage;
                objResponse.responseObject = objAppointmentList;
            }
            catch (Exception ex)
            {
                objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Fetches appointments through GatePass.GetAppointment with a filter set of AppointmentID,
        /// BranchID, OTP, date range, IsRead and Action. Which filters apply is decided by the
        /// procedure.
        /// </summary>
        public BusinessLayer.GATEPASS.BO.ResponseAppointment GetAppointment(BusinessLayer.GATEPASS.BO.Appointment objAppointment)
        {
            BusinessLayer.GATEPASS.BO.ResponseAppointment objResponse = null;
            try
            {
                Hashtable SqlHash = new Hashtable();
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet DS = new DataSet();
                string[] strGetTable = { "Appointment" };
                SpParameters objSP_Parameters = new SpParameters(RdbmsType.SqlServer);
                objSP_Parameters.Add("@AppointmentID", DbType.Int32, objAppointment.AppointmentID, ParameterDirection.Input);
                objSP_Parameters.Add("@BranchID", DbType.String, objAppointment.Branch, ParameterDirection.Input);
                objSP_Parameters.Add("@OTP", DbType.String, objAppointment.OTP, ParameterDirection.Input);
                objSP_Parameters.Add("@FromDate", DbType.String, objAppointment.FromDate, ParameterDirection.Input);
                objSP_Parameters.Add("@ToDate", DbType.String, objAppointment.ToDate, ParameterDirection.Input);
                objSP_Parameters.Add("@IsRead", DbType.String, objAppointment.IsRead, ParameterDirection.Input);
                objSP_Parameters.Add("@Action", DbType.String, objAppointment.Action, ParameterDirection.Input);
                objSP_Parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP_Parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "GatePass.GetAppointment", DS, strGetTable, objSP_Parameters);
                string Rcode = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.GATEPASS.BO.Appointment> objAppointmentList = new List<BusinessLayer.GATEPASS.BO.Appointment>();
                if (DS != null)
                {
                    // Tables[0] must exist; an empty table takes the else branch below.
                    if (DS.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in DS.Tables[0].Rows)
                        {
                            // IsActive defaults to true when the column is empty or DBNull,
                            // because Convert.ToString yields "" for both. AppointmentDate is
                            // copied as text without reformatting. The OuttimeImagePath column
                            // differs in case from the property, but DataRow lookup by name falls
                            // back to a case-insensitive match.
                            objAppointmentList.Add(new BusinessLayer.GATEPASS.BO.Appointment
                            {
                                AppointmentID = Convert.ToInt32(dr["AppointmentID"]),
                                AppointmentFor = Convert.ToString(dr["AppointmentFor"]),
                                ContactPerson = Convert.ToString(dr["ContactPerson"]),
                                AppointmentStatus = Convert.ToString(dr["AppointmentStatus"]),
                                AppointmentBy = Convert.ToString(dr["AppointmentBy"]),
                                ContactNo = Convert.ToString(dr["ContactNo"]),
                                EmailID = Convert.ToString(dr["EmailID"]),
                                InTime = Convert.ToString(dr["InTime"]),
                                Remarks = Convert.ToString(dr["Remarks"]),
                                Image = Convert.ToString(dr["Image"]),
                                ID1Image = Convert.ToString(dr["ID1Image"]),
                                Branch = Convert.ToString(dr["BranchID"]),
                                CompanyName = Convert.ToString(dr["CompanyName"]),
                                AppointmentDate = Convert.ToString(dr["AppointmentDate"]),
                                OTP = Convert.ToString(dr["OTP"]),
                                ExpectedTime = Convert.ToString(dr["ExpectedTime"]),
                                IsActive = string.IsNullOrEmpty(Convert.ToString(dr["IsActive"])) ? true : Convert.ToBoolean(dr["IsActive"]),
                                IsRead = Convert.ToString(dr["IsRead"]),
                                OutTime = Convert.ToString(dr["OutTime"]),
                                OutTimeImagePath = Convert.ToString(dr["OuttimeImagePath"]),
                                MeetingOutTime = Convert.ToString(dr["MeetingOutTime"])
                            });
                        }
                        // RecordCount equals the rows copied; for example, three rows give
                        // RecordCount 3.
                        objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                        objResponse.responseCode = Rcode;
                        objResponse.responseMessage = Rmessage;
                        objResponse.responseObject = objAppointmentList;
                        objResponse.RecordCount = DS.Tables[0].Rows.Count;
                    }
                    else
                    {
                        // An empty result is reported with code "0", as failures are, but with a
                        // fixed message, RecordCount 0 and an empty rather than null list. The
                        // null responseObject of the catch path is what separates the two.
                        objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "Record not exist in database";
                        objResponse.RecordCount = 0;
                        objResponse.responseObject = objAppointmentList;
                    }
                }
            }
            catch (Exception ex)
            {
                objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Same filters as GetAppointment, run against GatePass.GetAppointment_v2. It also returns
        /// VisitorType, Relation, AppointmentWithId and CreatedBy.
        /// </summary>
        public BusinessLayer.GATEPASS.BO.ResponseAppointment GetAppointment_v2(BusinessLayer.GATEPASS.BO.Appointment objAppointment)
        {
            BusinessLayer.GATEPASS.BO.ResponseAppointment objResponse = null;
            try
            {
                Hashtable SqlHash = new Hashtable();
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet DS = new DataSet();
                string[] strGetTable = { "Appointment" };
                SpParameters objSP_Parameters = new SpParameters(RdbmsType.SqlServer);
                objSP_Parameters.Add("@AppointmentID", DbType.Int32, objAppointment.AppointmentID, ParameterDirection.Input);
                objSP_Parameters.Add("@BranchID", DbType.String, objAppointment.Branch, ParameterDirection.Input);
                objSP_Parameters.Add("@OTP", DbType.String, objAppointment.OTP, ParameterDirection.Input);
                objSP_Parameters.Add("@FromDate", DbType.String, objAppointment.FromDate, ParameterDirection.Input);
                objSP_Parameters.Add("@ToDate", DbType.String, objAppointment.ToDate, ParameterDirection.Input);
                objSP_Parameters.Add("@IsRead", DbType.String, objAppointment.IsRead, ParameterDirection.Input);
                objSP_Parameters.Add("@Action", DbType.String, objAppointment.Action, ParameterDirection.Input);
                objSP_Parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP_Parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "GatePass.GetAppointment_v2", DS, strGetTable, objSP_Parameters);
                string Rcode = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.GATEPASS.BO.Appointment> objAppointmentList = new List<BusinessLayer.GATEPASS.BO.Appointment>();
                if (DS != null)
                {
                    if (DS.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in DS.Tables[0].Rows)
                        {
                            // AppointmentWithId and CreatedBy use Convert.ToInt32, so a row with
                            // either column NULL throws and the whole result becomes code "0".
                            objAppointmentList.Add(new BusinessLayer.GATEPASS.BO.Appointment
                            {
                                AppointmentID = Convert.ToInt32(dr["AppointmentID"]),
                                AppointmentFor = Convert.ToString(dr["AppointmentFor"]),
                                ContactPerson = Convert.ToString(dr["ContactPerson"]),
                                AppointmentStatus = Convert.ToString(dr["AppointmentStatus"]),
                                AppointmentBy = Convert.ToString(dr["AppointmentBy"]),
                                ContactNo = Convert.ToString(dr["ContactNo"]),
                                VisitorType= Convert.ToString(dr["VisitorType"]),
                                Relation = Convert.ToString(dr["Relation"]),
                                AppointmentWithId = Convert.ToInt32(dr["AppointmentWithId"]),
                                EmailID = Convert.ToString(dr["EmailID"]),
                                InTime = Convert.ToString(dr["InTime"]),
                                Remarks = Convert.ToString(dr["Remarks"]),
                                Image = Convert.ToString(dr["Image"]),
                                ID1Image = Convert.ToString(dr["ID1Image"]),
                                Branch = Convert.ToString(dr["BranchID"]),
                                CompanyName = Convert.ToString(dr["CompanyName"]),
                                AppointmentDate = Convert.ToString(dr["AppointmentDate"]),
                                OTP = Convert.ToString(dr["OTP"]),
                                ExpectedTime = Convert.ToString(dr["ExpectedTime"]),
                                IsActive = string.IsNullOrEmpty(Convert.ToString(dr["IsActive"])) ? true : Convert.ToBoolean(dr["IsActive"]),
                                IsRead = Convert.ToString(dr["IsRead"]),
                                OutTime = Convert.ToString(dr["OutTime"]),
                                OutTimeImagePath = Convert.ToString(dr["OuttimeImagePath"]),
                                MeetingOutTime = Convert.ToString(dr["MeetingOutTime"]),
                                CreatedBy = Convert.ToInt32(dr["CreatedBy"])
                            });
                        }
                        // On rows, the code and message come from the procedure; the empty case
                        // below overrides both with fixed values.
                        objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                        objResponse.responseCode = Rcode;
                        objResponse.responseMessage = Rmessage;
                        objResponse.responseObject = objAppointmentList;
                        objResponse.RecordCount = DS.Tables[0].Rows.Count;
                    }
                    else
                    {
                        objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "Record not exist in database";
                        objResponse.RecordCount = 0;
                        objResponse.responseObject = objAppointmentList;
                    }
                }
            }
            catch (Exception ex)
            {
                objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Stores a visitor's leaving details: the out-time photo path, meeting end time and out
        /// time. The OTP and branch are the keys the procedure receives.
        /// </summary>
        public BusinessLayer.GATEPASS.BO.ResponseAppointment UpdateAppointmentLeavingDetails(BusinessLayer.GATEPASS.BO.Appointment objAppointment)
        {
            BusinessLayer.GATEPASS.BO.ResponseAppointment objResponse = null;
            try
            {
                Hashtable SqlHash = new Hashtable();
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                SpParameters objSP_Parameters = new SpParameters(RdbmsType.SqlServer);
                objSP_Parameters.Add("@OutTimeImagePath", DbType.String, objAppointment.OutTimeImagePath, ParameterDirection.Input);
                objSP_Parameters.Add("@MeetingOutTime", DbType.String, objAppointment.MeetingOutTime, ParameterDirection.Input);
                objSP_Parameters.Add("@OutTime", DbType.String, objAppointment.OutTime, ParameterDirection.Input);
                // @OTP is typed Int32 here, while GetAppointment and UpdateIsReadStatus send the
                // same property as a string.
                objSP_Parameters.Add("@OTP", DbType.Int32, objAppointment.OTP, ParameterDirection.Input);
                objSP_Parameters.Add("@BranchId", DbType.String, objAppointment.Branch, ParameterDirection.Input);
                objSP_Parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP_Parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExec.ExecuteDBQuery(CommandType.StoredProcedure, "GatePass.UpdateAppointmentLeavingDetails", objSP_Parameters);
                string Rcode = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.GATEPASS.BO.Appointment> objAppointmentList = new List<BusinessLayer.GATEPASS.BO.Appointment>();
                // Only the code and message are set on success; no responseObject is assigned on
                // this path.
                objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                objResponse.responseCode = Rcode;
                objResponse.responseMessage = Rmessage;
            }
            catch (Exception ex)
            {
                objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Same leaving-details update as above, but the appointment is passed by AppointmentID
        /// rather than by OTP.
        /// </summary>
        public BusinessLayer.GATEPASS.BO.ResponseAppointment UpdateAppointmentLeavingDetails_V2(BusinessLayer.GATEPASS.BO.Appointment objAppointment)
        {
            BusinessLayer.GATEPASS.BO.ResponseAppointment objResponse = null;
            try
            {
                Hashtable SqlHash = new Hashtable();
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                SpParameters objSP_Parameters = new SpParameters(RdbmsType.SqlServer);
                objSP_Parameters.Add("@OutTimeImagePath", DbType.String, objAppointment.OutTimeImagePath, ParameterDirection.Input);
                objSP_Parameters.Add("@MeetingOutTime", DbType.String, objAppointment.MeetingOutTime, ParameterDirection.Input);
                objSP_Parameters.Add("@OutTime", DbType.String, objAppointment.OutTime, ParameterDirection.Input);
                // AppointmentID replaces @OTP as the identifying input; the other three leaving
                // fields and the branch are the same.
                objSP_Parameters.Add("@AppointmentID", DbType.Int32, objAppointment.AppointmentID, ParameterDirection.Input);
                objSP_Parameters.Add("@BranchId", DbType.String, objAppointment.Branch, ParameterDirection.Input);
                objSP_Parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP_Parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExec.ExecuteDBQuery(CommandType.StoredProcedure, "GatePass.UpdateAppointmentLeavingDetails_V2", objSP_Parameters);
                string Rcode = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.GATEPASS.BO.Appointment> objAppointmentList = new List<BusinessLayer.GATEPASS.BO.Appointment>();
                objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                objResponse.responseCode = Rcode;
                objResponse.responseMessage = Rmessage;
            }
            catch (Exception ex)
            {
                objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Sends IsRead with the OTP and branch to GatePass.UpdateIsReadStatus; the result is only
        /// the output code and message.
        /// </summary>
        public BusinessLayer.GATEPASS.BO.ResponseAppointment UpdateIsReadStatus(BusinessLayer.GATEPASS.BO.Appointment objAppointment)
        {
            BusinessLayer.GATEPASS.BO.ResponseAppointment objResponse = null;
            try
            {
                Hashtable SqlHash = new Hashtable();
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                SpParameters objSP_Parameters = new SpParameters(RdbmsType.SqlServer);
                objSP_Parameters.Add("@IsRead", DbType.String, objAppointment.IsRead, ParameterDirection.Input);
                objSP_Parameters.Add("@OTP", DbType.String, objAppointment.OTP, ParameterDirection.Input);
                objSP_Parameters.Add("@BranchId", DbType.String, objAppointment.Branch, ParameterDirection.Input);
                objSP_Parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP_Parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExec.ExecuteDBQuery(CommandType.StoredProcedure, "GatePass.UpdateIsReadStatus", objSP_Parameters);
                string Rcode = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.GATEPASS.BO.Appointment> objAppointmentList = new List<BusinessLayer.GATEPASS.BO.Appointment>();
                objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                objResponse.responseCode = Rcode;
                objResponse.responseMessage = Rmessage;
            }
            catch (Exception ex)
            {
                objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// One entry point for staff appointments. Action decides which of the ten procedure inputs
        /// carry values and which are DBNull, and GatePass.SaveStaffAppointment receives the same
        /// parameter names in every case.
        /// </summary>
        public BusinessLayer.GATEPASS.BO.ResponseAppointment SaveStaffAppointment(BusinessLayer.GATEPASS.BO.Appointment objAppointment)
        {
            BusinessLayer.GATEPASS.BO.ResponseAppointment objResponse = null;
            try
            {
                Hashtable SqlHash = new Hashtable();
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet DS = new DataSet();
                string[] strGetTable = { "Appointment" };
                SpParameters objSP_Parameters = new SpParameters(RdbmsType.SqlServer);
                objSP_Parameters.Add("@Action", DbType.String, objAppointment.Action, ParameterDirection.Input);

                // Action is lower-cased before each comparison, so "Save" and "SAVE" both match,
                // while a null Action throws here. Every branch reads StaffAppointment[0], so the
                // list must hold at least one entry even for lookups; a null or empty list also
                // ends in code "0".
                if(objAppointment.Action.ToLower()== "save")
                {
                    // Save sends no Id or OTP and forces IsActive to 1, so a newly saved staff
                    // appointment is stored active.
                    objSP_Parameters.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);                  
                    objSP_Parameters.Add("@BranchId", DbType.Int32, objAppointment.StaffAppointment[0].BranchId, ParameterDirection.Input);
                    objSP_Parameters.Add("@StaffId", DbType.Int32, objAppointment.StaffAppointment[0].StaffId, ParameterDirection.Input);                  
                    objSP_Parameters.Add("@OTP", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSP_Parameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    objSP_Parameters.Add("@CreatedBy", DbType.Int32, objAppointment.StaffAppointment[0].CreatedBy, ParameterDirection.Input);
                    objSP_Parameters.Add("@AppointmentDate", DbType.String, objAppointment.StaffAppointment[0].AppointmentDate, ParameterDirection.Input);
                    objSP_Parameters.Add("@OutTime", DbType.String, objAppointment.StaffAppointment[0].OutTime, ParameterDirection.Input);
                    objSP_Parameters.Add("@InTime", DbType.String, objAppointment.StaffAppointment[0].InTime, ParameterDirection.Input);
                    objSP_Parameters.Add("@Remarks", DbType.String, objAppointment.StaffAppointment[0].Remarks, ParameterDirection.Input);
                }
                else if (objAppointment.Action.ToLower() == "update")
                {
                    // Update targets an existing Id and sends StaffId, OTP and IsActive as NULL
                    // while passing the new date, times and remarks.
                    objSP_Parameters.Add("@Id", DbType.Int32, objAppointment.StaffAppointment[0].Id, ParameterDirection.Input);                    
                    objSP_Parameters.Add("@BranchId", DbType.Int32, objAppointment.StaffAppointment[0].BranchId, ParameterDirection.Input);
                    objSP_Parameters.Add("@StaffId", DbType.Int32, DBNull.Value, ParameterDirection.Input);                  
                    objSP_Parameters.Add("@OTP", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSP_Parameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSP_Parameters.Add("@CreatedBy", DbType.Int32, objAppointment.StaffAppointment[0].CreatedBy, ParameterDirection.Input);
                    objSP_Parameters.Add("@AppointmentDate", DbType.String, objAppointment.StaffAppointment[0].AppointmentDate, ParameterDirection.Input);
                    objSP_Parameters.Add("@OutTime", DbType.String, objAppointment.StaffAppointment[0].OutTime, ParameterDirection.Input);
                    objSP_Parameters.Add("@InTime", DbType.String, objAppointment.StaffAppointment[0].InTime, ParameterDirection.Input);
                    objSP_Parameters.Add("@Remarks", DbType.String, objAppointment.StaffAppointment[0].Remarks, ParameterDirection.Input);
                }
                else if (objAppointment.Action.ToLower() == "cancel")
                {
                    objSP_Parameters.Add("@Id", DbType.Int32, objAppointment.StaffAppointment[0].Id, ParameterDirection.Input);
                    objSP_Parameters.Add("@BranchId", DbType.Int32, objAppointment.StaffAppointment[0].BranchId, ParameterDirection.Input);
                    objSP_Parameters.Add("@StaffId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSP_Parameters.Add("@OTP", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    // Cancel only carries the active flag. An AppointmentStatus of "active" in any
                    // letter case sends 1 and anything else sends 0; the date, times and remarks
                    // go as NULL. A null AppointmentStatus throws on ToLower.
                    if(objAppointment.StaffAppointment[0].AppointmentStatus.ToLower() == "active")
                    {
                        objSP_Parameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSP_Parameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    objSP_Parameters.Add("@CreatedBy", DbType.Int32, objAppointment.StaffAppointment[0].CreatedBy, ParameterDirection.Input);
                    objSP_Parameters.Add("@AppointmentDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSP_Parameters.Add("@OutTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSP_Parameters.Add("@InTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSP_Parameters.Add("@Remarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objAppointment.Action.ToLower() == "getbystaffid")
                {
                    // getbystaffid keys the lookup on branch and StaffId, leaving every other
                    // input NULL.
                    objSP_Parameters.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);                   
                    objSP_Parameters.Add("@BranchId", DbType.Int32, objAppointment.StaffAppointment[0].BranchId, ParameterDirection.Input);
                    objSP_Parameters.Add("@StaffId", DbType.Int32, objAppointment.StaffAppointment[0].StaffId, ParameterDirection.Input);                  
                    objSP_Parameters.Add("@OTP", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSP_Parameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSP_Parameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSP_Parameters.Add("@AppointmentDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSP_Parameters.Add("@OutTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSP_Parameters.Add("@InTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSP_Parameters.Add("@Remarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objAppointment.Action.ToLower() == "getbystaffidanddate")
                {
                    // getbystaffidanddate narrows the staff lookup by AppointmentDate as well.
                    objSP_Parameters.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);                  
                    objSP_Parameters.Add("@BranchId", DbType.Int32, objAppointment.StaffAppointment[0].BranchId, ParameterDirection.Input);
                    objSP_Parameters.Add("@StaffId", DbType.Int32, objAppointment.StaffAppointment[0].StaffId, ParameterDirection.Input);                  
                    objSP_Parameters.Add("@OTP", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSP_Parameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSP_Parameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSP_Parameters.Add("@AppointmentDate", DbType.String, objAppointment.StaffAppointment[0].AppointmentDate, ParameterDirection.Input);
                    objSP_Parameters.Add("@OutTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSP_Parameters.Add("@InTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSP_Parameters.Add("@Remarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objAppointment.Action.ToLower() == "getbyotp")
                {
                    // getbyotp keys the lookup on the OTP within the branch.
                    objSP_Parameters.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);                   
                    objSP_Parameters.Add("@BranchId", DbType.Int32, objAppointment.StaffAppointment[0].BranchId, ParameterDirection.Input);
                    objSP_Parameters.Add("@StaffId", DbType.Int32, DBNull.Value, ParameterDirection.Input);                  
                    objSP_Parameters.Add("@OTP", DbType.Int32, objAppointment.StaffAppointment[0].OTP, ParameterDirection.Input);
                    objSP_Parameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSP_Parameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSP_Parameters.Add("@AppointmentDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSP_Parameters.Add("@OutTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSP_Parameters.Add("@InTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSP_Parameters.Add("@Remarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    // Any other Action, including an empty string, still sends the branch and NULL
                    // for everything else. The procedure then receives the unmatched action text
                    // as is.
                    objSP_Parameters.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSP_Parameters.Add("@BranchId", DbType.Int32, objAppointment.StaffAppointment[0].BranchId, ParameterDirection.Input);
                    objSP_Parameters.Add("@StaffId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSP_Parameters.Add("@OTP", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSP_Parameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSP_Parameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSP_Parameters.Add("@AppointmentDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSP_Parameters.Add("@OutTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSP_Parameters.Add("@InTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSP_Parameters.Add("@Remarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // @IpAddress and the outputs are added after the branch-specific inputs, so every
                // action sends them.
                objSP_Parameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSP_Parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP_Parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "GatePass.SaveStaffAppointment", DS, strGetTable, objSP_Parameters);
                string Rcode = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.GATEPASS.BO.StaffAppointment> objStaffAppointment = new List<BusinessLayer.GATEPASS.BO.StaffAppointment>();
                if (DS != null)
                {
                    if (DS.Tables.Count == 1)
                    {
                        foreach (DataRow dr in DS.Tables[0].Rows)
                        {
                            // Each row must carry integer Id, OTP, BranchId and StaffId; a NULL in
                            // any of them throws. Staff, address and branch columns are copied as
                            // text, where NULL becomes empty.
                            objStaffAppointment.Add(new BusinessLayer.GATEPASS.BO.StaffAppointment
                            {
                                Id = Convert.ToInt32(dr["Id"]),                                
                                OTP = Convert.ToInt32(dr["OTP"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                AppointmentDate = Convert.ToString(dr["AppointmentDate"]),                               
                                Remarks=Convert.ToString(dr["Remarks"]),
                                OutTime = Convert.ToString(dr["OutTime"]),
                                InTime = Convert.ToString(dr["InTime"]),
                                Uploaddate = Convert.ToString(dr["Uploaddate"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                MobileNo1=Convert.ToString(dr["MobileNo1"]),
                                StaffCode=Convert.ToString(dr["StaffCode"]),
                                FatherName=Convert.ToString(dr["FatherName"]),
                                ImagePath=Convert.ToString(dr["ImagePath"]),
                                AddressLine1=Convert.ToString(dr["AddressLine1"]),
                                AddressLine2=Convert.ToString(dr["AddressLine2"]),
                                BranchLogo=Convert.ToString(dr["BranchLogo"]),
                                BranchName=Convert.ToString(dr["BranchName"]),
                                BranchAddressLine1=Convert.ToString(dr["BranchAddressLine1"]),
                                BranchAddressLine2=Convert.ToString(dr["BranchAddressLine2"]),
                                AffiliationNo=Convert.ToString(dr["AffiliationNo"]),
                                BranchMobileNo=Convert.ToString(dr["BranchMobileNo"]),
                                AppointmentCreatedBy=Convert.ToString(dr["AppointmentCreatedBy"]),
                                AppointmentStatus=Convert.ToString(dr["AppointmentStatus"])
                            });
                        }
                    }
                }

                // The staff rows travel inside a single Appointment wrapper's StaffAppointment
                // list. On success responseObject therefore always has exactly one element, even
                // when no rows came back.
                List<BusinessLayer.GATEPASS.BO.Appointment> _objlist = new List<BusinessLayer.GATEPASS.BO.Appointment>();
                _objlist.Add(new BusinessLayer.GATEPASS.BO.Appointment
                {
                    StaffAppointment = objStaffAppointment
                });
                objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                objResponse.responseCode = Rcode;
                objResponse.responseMessage = Rmessage;
                objResponse.responseObject = _objlist;
                // RecordCount reports the rows of Tables[0], not the wrapper count: four staff
                // rows give RecordCount 4 with one wrapper. With no table at all, the index throws
                // and the catch returns code "0".
                objResponse.RecordCount = DS.Tables[0].Rows.Count;
            }
            catch (Exception ex)
            {
                objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Lists, approves or rejects student gate-pass appointments through
        /// GatePass.GetUpdateRejectAppointment. Each returned row includes ParentApprovalStatus,
        /// the approval or rejection date and any rejection reason.
        /// </summary>
        public BusinessLayer.GATEPASS.BO.ResponseAppointment GetUpdateRejectAppointmentForGatePass(BusinessLayer.GATEPASS.BO.Appointment objAppointment)
        {
            BusinessLayer.GATEPASS.BO.ResponseAppointment objResponse = null;
            try
            {
                Hashtable SqlHash = new Hashtable();
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet DS = new DataSet();
                string[] strGetTable = { "Appointment" };
                SpParameters objSP_Parameters = new SpParameters(RdbmsType.SqlServer);
                objSP_Parameters.Add("@Action", DbType.String, objAppointment.Action, ParameterDirection.Input);
                // These comparisons are case-sensitive, unlike SaveStaffAppointment. An action
                // such as "get" matches no branch, and only @Action and the outputs are sent.
                if (objAppointment.Action == "Get")
                {
                    objSP_Parameters.Add("@StudentId", DbType.Int32, objAppointment.StudentID, ParameterDirection.Input);
                    objSP_Parameters.Add("@BranchId", DbType.Int32, objAppointment.BranchId, ParameterDirection.Input);
                    // Get and Getall send the student and branch with no AppointmentId or Reason.
                    // Because both send the same inputs, any difference between them lies in the
                    // procedure's handling of the action text.
                    objSP_Parameters.Add("@AppointmentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSP_Parameters.Add("@Reason", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objAppointment.Action == "Approve")
                { 
                    objSP_Parameters.Add("@StudentId", DbType.Int32, objAppointment.StudentID, ParameterDirection.Input);
                    objSP_Parameters.Add("@BranchId", DbType.Int32, objAppointment.BranchId, ParameterDirection.Input);
                    // Approve names the appointment and leaves Reason NULL.
                    objSP_Parameters.Add("@AppointmentId", DbType.Int32, objAppointment.AppointmentID, ParameterDirection.Input);
                    objSP_Parameters.Add("@Reason", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objAppointment.Action == "Reject")
                {
                    objSP_Parameters.Add("@StudentId", DbType.Int32, objAppointment.StudentID, ParameterDirection.Input);
                    objSP_Parameters.Add("@BranchId", DbType.Int32, objAppointment.BranchId, ParameterDirection.Input);
                    objSP_Parameters.Add("@AppointmentId", DbType.Int32, objAppointment.AppointmentID, ParameterDirection.Input);
                    // Reject is the only action that forwards the caller's Reason.
                    objSP_Parameters.Add("@Reason", DbType.String, objAppointment.Reason, ParameterDirection.Input);
                }
                else if (objAppointment.Action == "Getall")
                {
                    objSP_Parameters.Add("@StudentId", DbType.Int32, objAppointment.StudentID, ParameterDirection.Input);
                    objSP_Parameters.Add("@BranchId", DbType.Int32, objAppointment.BranchId, ParameterDirection.Input);
                    objSP_Parameters.Add("@AppointmentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSP_Parameters.Add("@Reason", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                objSP_Parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP_Parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "GatePass.GetUpdateRejectAppointment", DS, strGetTable, objSP_Parameters);
                string Rcode = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.GATEPASS.BO.GatePass> objGatePassAppointment = new List<BusinessLayer.GATEPASS.BO.GatePass>();
                if (DS != null)
                {
                    if (DS.Tables.Count == 1)
                    {
                        foreach (DataRow dr in DS.Tables[0].Rows)
                        {
                            // IDs other than StudentID are kept as strings, so NULL there becomes
                            // empty text. StudentID uses Convert.ToInt32 and throws on NULL.
                            objGatePassAppointment.Add(new BusinessLayer.GATEPASS.BO.GatePass
                            {


                                BranchId = Convert.ToString(dr["BranchId"]),
                                StudentID = Convert.ToInt32(dr["StudentID"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                ClassID = Convert.ToString(dr["ClassID"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SectionID = Convert.ToString(dr["SectionID"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                StudentAppointmentID = Convert.ToString(dr["StudentAppointmentID"]),
                                AppointmentID = Convert.ToString(dr["AppointmentID"]),
                                AppointmentFor = Convert.ToString(dr["AppointmentFor"]),
                                ProposedOutTime = Convert.ToString(dr["ProposedOutTime"]),
                                ProposedIntime = Convert.ToString(dr["ProposedIntime"]),
                                AppointmentBy = Convert.ToString(dr["AppointmentBy"]),
                                ParentApprovalStatus = Convert.ToString(dr["ParentApprovalStatus"]),
                                Approval_RejectionDate = Convert.ToString(dr["Approval_RejectionDate"]),
                                RejectReason = Convert.ToString(dr["RejectReason"]),
                                GatePassGenerationDate = Convert.ToString(dr["GatePassGenerationDate"])
                            });
                        }
                    }
                }
                // Results are nested in one Appointment's GatePassAppointment list; RecordCount
                // below counts the inner rows of Tables[0].
                List<BusinessLayer.GATEPASS.BO.Appointment> _objlist = new List<BusinessLayer.GATEPASS.BO.Appointment>();
                _objlist.Add(new BusinessLayer.GATEPASS.BO.Appointment
                {
                    GatePassAppointment = objGatePassAppointment
                });
                objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                objResponse.responseCode = Rcode;
                objResponse.responseMessage = Rmessage;
                objResponse.responseObject = _objlist;
                objResponse.RecordCount = DS.Tables[0].Rows.Count;
            }
            catch (Exception ex)
            {
                objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Searches appointments by name, mobile, AppointmentId or OTP within a branch through
        /// GatePass.SearchGatePassAppointment. The blacklist and VIP list come back in the same
        /// call.
        /// </summary>
        public BusinessLayer.GATEPASS.BO.ResponseAppointment SearchGatePassAppointment(BusinessLayer.GATEPASS.BO.Appointment objAppointment)
        {
            BusinessLayer.GATEPASS.BO.ResponseAppointment objResponse = null;
            try
            {
                Hashtable SqlHash = new Hashtable();
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet DS = new DataSet();
                string[] strGetTable = { "Appointment", "Blacklist", "VIPList" };
                SpParameters objSP_Parameters = new SpParameters(RdbmsType.SqlServer);
                objSP_Parameters.Add("@Action", DbType.String, objAppointment.Action, ParameterDirection.Input);
                // Only the lower-cased action "get" sends search inputs; for any other action the
                // procedure receives just @Action and the outputs.
                if(objAppointment.Action.ToLower()== "get")
                {
                    objSP_Parameters.Add("@BranchId", DbType.String, objAppointment.BranchId, ParameterDirection.Input);
                    // ContactPerson is sent as @Name and ContactNo as @Mobile.
                    objSP_Parameters.Add("@Name", DbType.String, objAppointment.ContactPerson, ParameterDirection.Input);
                    objSP_Parameters.Add("@Mobile", DbType.String, objAppointment.ContactNo, ParameterDirection.Input);
                    objSP_Parameters.Add("@AppointmentId", DbType.Int32, objAppointment.AppointmentID, ParameterDirection.Input);
                    objSP_Parameters.Add("@Otp", DbType.Int32, objAppointment.OTP, ParameterDirection.Input);
                }
                objSP_Parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP_Parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "GatePass.SearchGatePassAppointment", DS, strGetTable, objSP_Parameters);
                string Rcode = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rmessage"));
                int RecordCount = 0;
                List<BusinessLayer.GATEPASS.BO.Appointment2> objAppointmentList2 = new List<BusinessLayer.GATEPASS.BO.Appointment2>();
                List<BusinessLayer.GATEPASS.BO.BlackListing> objBlackList = new List<BusinessLayer.GATEPASS.BO.BlackListing>();
                List<BusinessLayer.GATEPASS.BO.VIPListing> objVIPList = new List<BusinessLayer.GATEPASS.BO.VIPListing>();

                if (DS != null)
                {
                    // Three result tables are read in order: appointments, blacklist, VIP list. If
                    // fewer come back, indexing Tables[1] or Tables[2] throws and the call returns
                    // code "0".
                    if(DS.Tables[0].Rows.Count>0)
                    {
                        foreach (DataRow dr in DS.Tables[0].Rows)
                        {
                            // Appointment rows map as in GetAppointment, including IsActive
                            // defaulting to true on empty, but into Appointment2 objects.
                            objAppointmentList2.Add(new BusinessLayer.GATEPASS.BO.Appointment2
                            {
                                AppointmentID = Convert.ToInt32(dr["AppointmentID"]),
                                AppointmentFor = Convert.ToString(dr["AppointmentFor"]),
                                ContactPerson = Convert.ToString(dr["ContactPerson"]),
                                AppointmentStatus = Convert.ToString(dr["AppointmentStatus"]),
                                AppointmentBy = Convert.ToString(dr["AppointmentBy"]),
                                ContactNo = Convert.ToString(dr["ContactNo"]),
                                EmailID = Convert.ToString(dr["EmailID"]),
                                InTime = Convert.ToString(dr["InTime"]),
                                Remarks = Convert.ToString(dr["Remarks"]),
                                Image = Convert.ToString(dr["Image"]),
                                ID1Image = Convert.ToString(dr["ID1Image"]),
                                Branch = Convert.ToString(dr["BranchID"]),
                                CompanyName = Convert.ToString(dr["CompanyName"]),
                                AppointmentDate = Convert.ToString(dr["AppointmentDate"]),
                                OTP = Convert.ToString(dr["OTP"]),
                                ExpectedTime = Convert.ToString(dr["ExpectedTime"]),
                                IsActive = string.IsNullOrEmpty(Convert.ToString(dr["IsActive"])) ? true : Convert.ToBoolean(dr["IsActive"]),
                                IsRead = Convert.ToString(dr["IsRead"]),
                                OutTime = Convert.ToString(dr["OutTime"]),
                                OutTimeImagePath = Convert.ToString(dr["OuttimeImagePath"]),
                                MeetingOutTime = Convert.ToString(dr["MeetingOutTime"])
                            });
                            RecordCount = RecordCount + 1;
                        }
                    }
                    if (DS.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in DS.Tables[1].Rows)
                        {
                            // Blacklist rows supply MobileNo for ContactNo. VIP rows below supply
                            // VisitorName for Name and VIPVisitorID for VIPID, and both IDs throw
                            // on NULL.
                            objBlackList.Add(new BusinessLayer.GATEPASS.BO.BlackListing
                            {
                                ContactNo = Convert.ToString(dr["MobileNo"]),
                                Email = Convert.ToString(dr["Email"]),
                                Name = Convert.ToString(dr["Name"]),
                                BlackListID= Convert.ToInt32(dr["BlackListID"])
                            });
                        }
                    }
                    if (DS.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow dr in DS.Tables[2].Rows)
                        {
                            objVIPList.Add(new BusinessLayer.GATEPASS.BO.VIPListing
                            {
                                ContactNo = Convert.ToString(dr["ContactNo"]),
                                Email = Convert.ToString(dr["Email"]),
                                Name = Convert.ToString(dr["VisitorName"]),
                                VIPID = Convert.ToInt32(dr["VIPVisitorID"])
                            });
                        }
                    }

                }
                // The three lists are packed into one Appointment wrapper, so responseObject holds
                // a single element.
                List<BusinessLayer.GATEPASS.BO.Appointment> _objlist = new List<BusinessLayer.GATEPASS.BO.Appointment>();
                _objlist.Add(new BusinessLayer.GATEPASS.BO.Appointment
                {
                    ObjAppointment2 = objAppointmentList2,
                    BlackListing = objBlackList,
                    VIPListing = objVIPList
                });
                objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                objResponse.responseCode = Rcode;
                objResponse.responseMessage = Rmessage;
                objResponse.responseObject = _objlist;
                // RecordCount sums the rows of all three tables; for example, 2 appointments, 1
                // blacklist entry and 5 VIPs give 8.
                objResponse.RecordCount = DS.Tables[0].Rows.Count + DS.Tables[1].Rows.Count + DS.Tables[2].Rows.Count;
            }
            catch (Exception ex)
            {
                objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Builds visitor statistics for a branch from [GatePass].[VisitorCounter]. Three tables
        /// are read: a summary of totals, complete and incomplete visits; per-visitor visit counts;
        /// and a detailed list of visits.
        /// </summary>
        public BusinessLayer.GATEPASS.BO.ResponseAppointment VisitorCount(BusinessLayer.GATEPASS.BO.Appointment objAppointment)
        {
            BusinessLayer.GATEPASS.BO.ResponseAppointment objResponse = null;
            try
            {
                Hashtable SqlHash = new Hashtable();
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet DS = new DataSet();
                string[] strGetTable = { "Dashboard","Visitor", "Detailed" };
                SpParameters objSP_Parameters = new SpParameters(RdbmsType.SqlServer);
                objSP_Parameters.Add("@Action", DbType.String, objAppointment.Action, ParameterDirection.Input);
                // Filters are sent only for the lower-cased action "get"; other actions send just
                // @Action and the outputs.
                if (objAppointment.Action.ToLower() == "get")
                {
                    objSP_Parameters.Add("@BranchId", DbType.String, objAppointment.BranchId, ParameterDirection.Input);
                    // Dates arrive as dd-MM-yyyy and are parsed with the invariant culture, then
                    // sent as yyyy-MM-dd text with the day and year swapped end for end. Any other
                    // shape, such as slashes or a one-digit day, makes ParseExact throw
                    // FormatException, and the call returns code "0". A null or empty date sends
                    // NULL.
                    if (!string.IsNullOrEmpty(objAppointment.FromDate))
                    {
                        DateTime date = DateTime.ParseExact(objAppointment.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        objSP_Parameters.Add("@FromDate", DbType.String, date.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        objSP_Parameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    if (!string.IsNullOrEmpty(objAppointment.ToDate))
                    {
                        DateTime date = DateTime.ParseExact(objAppointment.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        objSP_Parameters.Add("@ToDate", DbType.String, date.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        objSP_Parameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    // Status and Contact are forwarded exactly as supplied.
                    objSP_Parameters.Add("@Status", DbType.String, objAppointment.Status, ParameterDirection.Input);
                    objSP_Parameters.Add("@Contact", DbType.String, objAppointment.ContactNo, ParameterDirection.Input);
                }
                objSP_Parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP_Parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "[GatePass].[VisitorCounter]", DS, strGetTable, objSP_Parameters);
                string Rcode = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.GATEPASS.BO.DashboardVisitorCount> objDashboardVisitorCount = new List<BusinessLayer.GATEPASS.BO.DashboardVisitorCount>();
                List<BusinessLayer.GATEPASS.BO.VisitorCount> objVisitorCount = new List<BusinessLayer.GATEPASS.BO.VisitorCount>();
                List<BusinessLayer.GATEPASS.BO.DetailedVisitor> objDetailedVisitor = new List<BusinessLayer.GATEPASS.BO.DetailedVisitor>();
                if (DS != null)
                {
                    // Tables[0] through Tables[2] are indexed directly, so all three must come
                    // back for the call to succeed.
                    if (DS.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in DS.Tables[0].Rows)
                        {
                            // Summary rows need integer BranchID, Total, InComplete and Complete;
                            // a NULL in any throws.
                            objDashboardVisitorCount.Add(new BusinessLayer.GATEPASS.BO.DashboardVisitorCount
                            {
                                BranchID = Convert.ToInt32(dr["BranchID"]),
                                Total = Convert.ToInt32(dr["Total"]),
                                InComplete = Convert.ToInt32(dr["InComplete"]),
                                Complete = Convert.ToInt32(dr["Complete"])
                            });
                        }
                    }
                    if (DS.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in DS.Tables[1].Rows)
                        {
                            objVisitorCount.Add(new BusinessLayer.GATEPASS.BO.VisitorCount
                            {
                                BranchID = Convert.ToInt32(dr["BranchID"]),
                                Date = Convert.ToString(dr["Date"]),
                                ContactPerson = Convert.ToString(dr["ContactPerson"]),
                                Contact = Convert.ToString(dr["Contact"]),
                                Count = Convert.ToInt32(dr["Count"]),
                                Image = Convert.ToString(dr["Image"])
                            });
                        }
                    }
                    if (DS.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow dr in DS.Tables[2].Rows)
                        {
                            // The Appointmentwith column fills AppointmentWith. AppointmentWithId,
                            // AppointmentID and PurposeId use Convert.ToInt32, so a NULL in any of
                            // them throws.
                            objDetailedVisitor.Add(new BusinessLayer.GATEPASS.BO.DetailedVisitor
                            {
                                BranchID = Convert.ToInt32(dr["BranchID"]),
                                Date = Convert.ToString(dr["Date"]),
                                ContactPerson = Convert.ToString(dr["ContactPerson"]),
                                Contact = Convert.ToString(dr["Contact"]),
                                InTime= Convert.ToString(dr["InTime"]),
                                OutTime = Convert.ToString(dr["OutTime"]),
                                Image = Convert.ToString(dr["Image"]),
                                AppointmentWithId = Convert.ToInt32(dr["AppointmentWithId"]),
                                AppointmentWith = Convert.ToString(dr["Appointmentwith"]),
                                Remarks = Convert.ToString(dr["Remarks"]),
                                ID1Image = Convert.ToString(dr["ID1Image"]),
                                ID1Type = Convert.ToString(dr["ID1Type"]),
                                OTP = Convert.ToString(dr["OTP"]),
                                VisitorType = Convert.ToString(dr["VisitorType"]),
                                Relation = Convert.ToString(dr["Relation"]),
                                ExpectedTime = Convert.ToString(dr["ExpectedTime"]),
                                CompanyName = Convert.ToString(dr["CompanyName"]),
                                AppointmentFor = Convert.ToString(dr["AppointmentFor"]),
                                AppointmentID = Convert.ToInt32(dr["AppointmentID"]),
                                Purpose=Convert.ToString(dr["Purpose"]),
                                PurposeId = Convert.ToInt32(dr["PurposeId"])
                            });
                        }
                    }
                }
                // All three lists go into a single Appointment wrapper under
                // DashboardVisitorCount, VisitorCount and DetailedVisitorList.
                List<BusinessLayer.GATEPASS.BO.Appointment> objall = new List<BusinessLayer.GATEPASS.BO.Appointment>();
                objall.Add(new BusinessLayer.GATEPASS.BO.Appointment
                {
                    DashboardVisitorCount = objDashboardVisitorCount,
                    VisitorCount = objVisitorCount,
                    DetailedVisitorList = objDetailedVisitor
                });
                objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                objResponse.responseCode = Rcode;
                objResponse.responseMessage = Rmessage;
                objResponse.responseObject = objall;
                // RecordCount adds the row counts of the three tables; for example, 1 summary row,
                // 4 counted visitors and 10 visits give 15.
                objResponse.RecordCount = DS.Tables[0].Rows.Count + DS.Tables[1].Rows.Count + DS.Tables[2].Rows.Count;
            }
            catch (Exception ex)
            {
                objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }


        /// <summary>
        /// Report variant of the visitor statistics, filtered by status, person met and purpose,
        /// with dates parsed exactly as in VisitorCount. The filters are sent for every action, not
        /// only "get".
        /// </summary>
        public BusinessLayer.GATEPASS.BO.ResponseAppointment GetAppointmentWithReport(BusinessLayer.GATEPASS.BO.Appointment objAppointment)
        {
            BusinessLayer.GATEPASS.BO.ResponseAppointment objResponse = null;
            try
            {
                Hashtable SqlHash = new Hashtable();
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet DS = new DataSet();
                string[] strGetTable = { "Dashboard", "Visitor", "Detailed" };
                SpParameters objSP_Parameters = new SpParameters(RdbmsType.SqlServer);
                objSP_Parameters.Add("@Action", DbType.String, objAppointment.Action, ParameterDirection.Input);
                objSP_Parameters.Add("@BranchId", DbType.String, objAppointment.BranchId, ParameterDirection.Input);
                if (!string.IsNullOrEmpty(objAppointment.FromDate))
                {
                    DateTime date = DateTime.ParseExact(objAppointment.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    objSP_Parameters.Add("@FromDate", DbType.String, date.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    objSP_Parameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                if (!string.IsNullOrEmpty(objAppointment.ToDate))
                {
                    DateTime date = DateTime.ParseExact(objAppointment.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    objSP_Parameters.Add("@ToDate", DbType.String, date.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    objSP_Parameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                objSP_Parameters.Add("@Status", DbType.String, objAppointment.Status, ParameterDirection.Input);
                // AppointmentWithId and PurposeId are sent as Int32 filters, together with Status
                // as text.
                objSP_Parameters.Add("@AppointmentWithId", DbType.Int32, objAppointment.AppointmentWithId, ParameterDirection.Input);
                objSP_Parameters.Add("@PurposeId", DbType.Int32, objAppointment.PurposeId, ParameterDirection.Input);
                objSP_Parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP_Parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure,"GatePass.GetAppointmentWithReport", DS, strGetTable, objSP_Parameters);
                string Rcode = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.GATEPASS.BO.VisitorCount> objVisitorCount = new List<BusinessLayer.GATEPASS.BO.VisitorCount>();
                List<BusinessLayer.GATEPASS.BO.DetailedVisitor> objDetailedVisitor= new List<BusinessLayer.GATEPASS.BO.DetailedVisitor>();
                if (DS != null)
                {
                    // Here Tables[0] holds the per-visitor counts and Tables[1] the detailed rows.
                    // That is one position earlier than in VisitorCount, whose first table is the
                    // summary.
                    if (DS.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in DS.Tables[0].Rows)
                        {
                            objVisitorCount.Add(new BusinessLayer.GATEPASS.BO.VisitorCount
                            {
                                BranchID = Convert.ToInt32(dr["BranchID"]),
                                Date = Convert.ToString(dr["Date"]),
                                ContactPerson = Convert.ToString(dr["ContactPerson"]),
                                Contact = Convert.ToString(dr["Contact"]),
                                Count = Convert.ToInt32(dr["Count"]),
                                Image = Convert.ToString(dr["Image"])
                            });
                        }
                    }

                    if (DS.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in DS.Tables[1].Rows)
                        {
                            // Detailed rows include Purpose and PurposeId; the integer columns
                            // throw on NULL, as in VisitorCount.
                            objDetailedVisitor.Add(new BusinessLayer.GATEPASS.BO.DetailedVisitor
                            {
                                BranchID = Convert.ToInt32(dr["BranchID"]),
                                Date = Convert.ToString(dr["Date"]),
                                ContactPerson = Convert.ToString(dr["ContactPerson"]),
                                Contact = Convert.ToString(dr["Contact"]),
                                InTime = Convert.ToString(dr["InTime"]),
                                OutTime = Convert.ToString(dr["OutTime"]),
                                Image = Convert.ToString(dr["Image"]),
                                AppointmentWithId = Convert.ToInt32(dr["AppointmentWithId"]),
                                AppointmentWith = Convert.ToString(dr["Appointmentwith"]),
                                PurposeId = Convert.ToInt32(dr["PurposeId"]),
                                Purpose =Convert.ToString( dr["Purpose"]),
                                Remarks = Convert.ToString(dr["Remarks"]),
                                ID1Image = Convert.ToString(dr["ID1Image"]),
                                ID1Type = Convert.ToString(dr["ID1Type"]),
                                OTP = Convert.ToString(dr["OTP"]),
                                VisitorType = Convert.ToString(dr["VisitorType"]),
                                Relation = Convert.ToString(dr["Relation"]),
                                ExpectedTime = Convert.ToString(dr["ExpectedTime"]),
                                CompanyName = Convert.ToString(dr["CompanyName"]),
                                AppointmentFor = Convert.ToString(dr["AppointmentFor"]),
                                AppointmentID = Convert.ToInt32(dr["AppointmentID"])
                            });
                        }
                    }
                }
                List<BusinessLayer.GATEPASS.BO.Appointment> objall = new List<BusinessLayer.GATEPASS.BO.Appointment>();
                objall.Add(new BusinessLayer.GATEPASS.BO.Appointment
                {          
                    VisitorCount = objVisitorCount,
                    DetailedVisitorList = objDetailedVisitor
                });
                objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                objResponse.responseCode = Rcode;
                objResponse.responseMessage = Rmessage;
                objResponse.responseObject = objall;
                // RecordCount adds the two tables; for example, 4 counted visitors and 10 detailed
                // visits give 14.
                objResponse.RecordCount = DS.Tables[0].Rows.Count + DS.Tables[1].Rows.Count;
            }
            catch (Exception ex)
            {
                objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Lists either VIPs or blacklisted contacts for a branch from Gatepass.GetVIP_BlackLIst,
        /// chosen by Action.
        /// </summary>
        public BusinessLayer.GATEPASS.BO.ResponseAppointment GetVip_BlackList(BusinessLayer.GATEPASS.BO.Appointment objAppointment)
        {
            BusinessLayer.GATEPASS.BO.ResponseAppointment objResponse = null;
            try
            {
                Hashtable SqlHash = new Hashtable();
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet DS = new DataSet();
                string[] strGetTable = { "Dashboard", "Visitor", "Detailed" };
                SpParameters objSP_Parameters = new SpParameters(RdbmsType.SqlServer);
                objSP_Parameters.Add("@Action", DbType.String, objAppointment.Action, ParameterDirection.Input);
                objSP_Parameters.Add("@BranchId", DbType.String, objAppointment.BranchId, ParameterDirection.Input);
                objSP_Parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP_Parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "Gatepass.GetVIP_BlackLIst", DS, strGetTable, objSP_Parameters);
                string Rcode = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.GATEPASS.BO.VIPListing> objVIPList = new List<BusinessLayer.GATEPASS.BO.VIPListing>();
                List<BusinessLayer.GATEPASS.BO.BlackListing> objBlackList = new List<BusinessLayer.GATEPASS.BO.BlackListing>();
                if (DS != null)
                {
                    // Both branches read Tables[0] with case-insensitive matching. "vip" maps it
                    // with the VIP column names, and "blacklist" with the blacklist ones, where
                    // MobileNo fills ContactNo.
                    if(objAppointment.Action.ToLower()== "vip")
                    {
                        if (DS.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in DS.Tables[0].Rows)
                            {
                                objVIPList.Add(new BusinessLayer.GATEPASS.BO.VIPListing
                                {
                                    BranchID = Convert.ToInt32(dr["BranchID"]),
                                    Name = Convert.ToString(dr["VisitorName"]),
                                    Email = Convert.ToString(dr["Email"]),
                                    ContactNo = Convert.ToString(dr["ContactNo"]),
                                    Image = Convert.ToString(dr["Image"]),
                                    VIPID = Convert.ToInt32(dr["VIPVisitorID"])
                                });
                            }
                        }
                    }
                    if (objAppointment.Action.ToLower() == "blacklist")
                    {
                        if (DS.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in DS.Tables[0].Rows)
                            {
                                objBlackList.Add(new BusinessLayer.GATEPASS.BO.BlackListing
                                {
                                    BranchID= Convert.ToInt32(dr["BranchID"]),
                                    Name = Convert.ToString(dr["Name"]),
                                    Email = Convert.ToString(dr["Email"]),
                                    ContactNo = Convert.ToString(dr["MobileNo"]),
                                    Image = Convert.ToString(dr["Image"]),
                                    BlackListID = Convert.ToInt32(dr["BlackListID"])
                                });
                            }
                        }
                    }
                }
                List<BusinessLayer.GATEPASS.BO.Appointment> objall = new List<BusinessLayer.GATEPASS.BO.Appointment>();
                // A wrapper is added only for a matching action. An unknown action returns an
                // empty responseObject list, while RecordCount still counts the rows of Tables[0].
                if (objAppointment.Action.ToLower() == "blacklist")
                {
                    objall.Add(new BusinessLayer.GATEPASS.BO.Appointment
                    {
                        BlackListing = objBlackList
                    });
                }

                if (objAppointment.Action.ToLower() == "vip")
                {
                    objall.Add(new BusinessLayer.GATEPASS.BO.Appointment
                    {
                        VIPListing = objVIPList
                    });
                }

                objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                objResponse.responseCode = Rcode;
                objResponse.responseMessage = Rmessage;
                objResponse.responseObject = objall;
                objResponse.RecordCount = DS.Tables[0].Rows.Count;
            }
            catch (Exception ex)
            {
                objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Returns full appointment details for a branch and date range from
        /// GatePass.GetAppointmentWithDetails as DetailedVisitor objects, with dates parsed as in
        /// VisitorCount.
        /// </summary>
        public BusinessLayer.GATEPASS.BO.ResponseAppointment GetAppointmentWithDetails(BusinessLayer.GATEPASS.BO.Appointment objAppointment)
        {
            BusinessLayer.GATEPASS.BO.ResponseAppointment objResponse = null;
            try
            {
                Hashtable SqlHash = new Hashtable();
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet DS = new DataSet();
                string[] strGetTable = { "Dashboard", "Visitor", "Detailed" };
                SpParameters objSP_Parameters = new SpParameters(RdbmsType.SqlServer);
                objSP_Parameters.Add("@Action", DbType.String, objAppointment.Action, ParameterDirection.Input);
                objSP_Parameters.Add("@BranchId", DbType.String, objAppointment.BranchId, ParameterDirection.Input);
                if (!string.IsNullOrEmpty(objAppointment.FromDate))
                {
                    DateTime date = DateTime.ParseExact(objAppointment.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    objSP_Parameters.Add("@FromDate", DbType.String, date.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    objSP_Parameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                if (!string.IsNullOrEmpty(objAppointment.ToDate))
                {
                    DateTime date = DateTime.ParseExact(objAppointment.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    objSP_Parameters.Add("@ToDate", DbType.String, date.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    objSP_Parameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                objSP_Parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP_Parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure,"GatePass.GetAppointmentWithDetails", DS, strGetTable, objSP_Parameters);
                string Rcode = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.GATEPASS.BO.DetailedVisitor> objDetailedVisitor = new List<BusinessLayer.GATEPASS.BO.DetailedVisitor>();
                if (DS != null)
                {
                    if (DS.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in DS.Tables[0].Rows)
                        {
                            // The EmailID column fills Email. Companion, Address and the proposed
                            // in and out times are included here. The integer columns
                            // AppointmentID, BranchID, AppointmentWithId and PurposeId throw on
                            // NULL.
                            objDetailedVisitor.Add(new BusinessLayer.GATEPASS.BO.DetailedVisitor
                            {                               
                                AppointmentID = Convert.ToInt32(dr["AppointmentID"]),
                                AppointmentFor = Convert.ToString(dr["AppointmentFor"]),
                                BranchID = Convert.ToInt32(dr["BranchID"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                ContactPerson = Convert.ToString(dr["ContactPerson"]),
                                AppointmentDate = Convert.ToString(dr["AppointmentDate"]),
                                AppointmentStatus = Convert.ToString(dr["AppointmentStatus"]),
                                AppointmentBy = Convert.ToString(dr["AppointmentBy"]),
                                Contact = Convert.ToString(dr["Contact"]),
                                Email = Convert.ToString(dr["EmailID"]),
                                Remarks = Convert.ToString(dr["Remarks"]),
                                Image = Convert.ToString(dr["Image"]),
                                ID1Image = Convert.ToString(dr["ID1Image"]),
                                Relation = Convert.ToString(dr["Relation"]),
                                OTP = Convert.ToString(dr["OTP"]),
                                AppointmentWithId= Convert.ToInt32(dr["AppointmentWithId"]),
                                AppointmentWith= Convert.ToString(dr["Appointmentwith"]),
                                PurposeId = Convert.ToInt32(dr["PurposeId"]),
                                Purpose = Convert.ToString(dr["Purpose"]),
                                VisitorType = Convert.ToString(dr["VisitorType"]),
                                Companion = Convert.ToString(dr["Companion"]),
                                Address = Convert.ToString(dr["Address"]),
                                InTime = Convert.ToString(dr["InTime"]),
                                OutTime = Convert.ToString(dr["OutTime"]),
                                ProposedInTime = Convert.ToString(dr["ProposedInTime"]),
                                ProposedOutTime = Convert.ToString(dr["ProposedOutTime"]),
                                ExpectedTime = Convert.ToString(dr["ExpectedTime"]),
                                CompanyName = Convert.ToString(dr["CompanyName"]),
                            });
                        }
                    }
                }
                // Rows are returned in the wrapper's AppointmentList, not in the
                // DetailedVisitorList used by the report methods.
                List<BusinessLayer.GATEPASS.BO.Appointment> objall = new List<BusinessLayer.GATEPASS.BO.Appointment>();
                objall.Add(new BusinessLayer.GATEPASS.BO.Appointment
                {
                    AppointmentList = objDetailedVisitor
                });
                objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                objResponse.responseCode = Rcode;
                objResponse.responseMessage = Rmessage;
                objResponse.responseObject = objall;
                // RecordCount is the row count of the single detailed table.
                objResponse.RecordCount = DS.Tables[0].Rows.Count;
            }
            catch (Exception ex)
            {
                objResponse = new BusinessLayer.GATEPASS.BO.ResponseAppointment();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Reads appointment rows for a school, branch and action through
        /// Gatepass.NotificationOfGatepassGeneration.
        /// </summary>
        public BusinessLayer.GATEPASS.BO.ResponseAppointment NotificationOfGatepassGeneration(BusinessLayer.GATEPASS.BO.Appointment objAppointment)
        {
            try
            {
                Hashtable SqlHash = new Hashtable();
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet DS = new DataSet();
                string[] strGetTable = { "tblAppointment" };
                SpParameters objSP_Parameters = new SpParameters(RdbmsType.SqlServer);
                objSP_Parameters.Add("@SchoolId", DbType.Int32, objAppointment.SchoolId, ParameterDirection.Input);
                objSP_Parameters.Add("@BranchId", DbType.Int32, objAppointment.BranchId, ParameterDirection.Input);
                objSP_Parameters.Add("@Action", DbType.String, objAppointment.Action, ParameterDirection.Input);
                objSP_Parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP_Parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "Gatepass.NotificationOfGatepassGeneration", DS, strGetTable, objSP_Parameters);
                string Rcode = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.GATEPASS.BO.Appointment> objAppointmentList = new List<BusinessLayer.GATEPASS.BO.Appointment>();
                if (DS != null)
                {
                    // As elsewhere, rows are mapped only when exactly one table comes back.
                    if (DS.Tables.Count == 1)
                    {
                        foreach (DataRow dr in DS.Tables[0].Rows)
                        {
                            // Every column is guarded against DBNull, but the fallbacks differ.
                            // Appointmentwith, Remarks, ID1Image, OTP, Purpose and ID1Type
                            // substitute the number 0 before Convert.ToString, so a NULL there
                            // arrives as the text "0". ContactPerson and the other text columns
                            // arrive as "". Both dates are kept as raw text rather than
                            // reformatted.
                            objAppointmentList.Add(new BusinessLayer.GATEPASS.BO.Appointment
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"] is DBNull ? 0 : dr["BranchId"]),
                                GatePassGenerationDate = (dr["GatePassGenerationDate"] is DBNull || string.IsNullOrEmpty(Convert.ToString(dr["GatePassGenerationDate"]))) ? "" : Convert.ToString(dr["GatePassGenerationDate"]),
                                ContactPerson = Convert.ToString(dr["ContactPerson"] is DBNull ? "" : dr["ContactPerson"]),
                                ContactNo = Convert.ToString(dr["ContactNo"] is DBNull ? "" : dr["ContactNo"]),
                                InTime = Convert.ToString(dr["InTime"] is DBNull ? "" : dr["InTime"]),
                                OutTime = Convert.ToString(dr["OutTime"] is DBNull ? "" : dr["OutTime"]),
                                Image = Convert.ToString(dr["Image"] is DBNull ? "" : dr["Image"]),
                                AppointmentWithId = Convert.ToInt32(dr["AppointmentwithId"] is DBNull ? 0 : dr["AppointmentwithId"]),
                                AppointmentWith = Convert.ToString(dr["Appointmentwith"] is DBNull ? 0 : dr["Appointmentwith"]),
                                Remarks = Convert.ToString(dr["Remarks"] is DBNull ? 0 : dr["Remarks"]),
                                ID1Image = Convert.ToString(dr["ID1Image"] is DBNull ? 0 : dr["ID1Image"]),
                                OTP = Convert.ToString(dr["OTP"] is DBNull ? 0 : dr["OTP"]),
                                VisitorType = Convert.ToString(dr["VisitorType"] is DBNull ? "" : dr["VisitorType"]),
                                Relation = Convert.ToString(dr["Relation"] is DBNull ? "" : dr["Relation"]),
                                ExpectedTime = Convert.ToString(dr["ExpectedTime"] is DBNull ? "" : dr["ExpectedTime"]),
                                CompanyName = Convert.ToString(dr["CompanyName"] is DBNull ? "" : dr["CompanyName"]),
                                AppointmentFor = Convert.ToString(dr["AppointmentFor"] is DBNull ? "" : dr["AppointmentFor"]),
                                AppointmentID = Convert.ToInt32(dr["AppointmentID"] is DBNull ? 0 : dr["AppointmentID"]),
                                PurposeId = Convert.ToInt32(dr["PurposeId"] is DBNull ? 0 : dr["PurposeId"]),
                                Purpose = Convert.ToString(dr["Purpose"] is DBNull ? 0 : dr["Purpose"]),
                                ID1Type = Convert.ToString(dr["ID1Type"] is DBNull ? 0 : dr["ID1Type"]),
                                AppointmentDate = dr["AppointmentDate"] is DBNull || string.IsNullOrEmpty(Convert.ToString(dr["AppointmentDate"])) ? "" : Convert.ToString(dr["AppointmentDate"]),
                                IsAdvanceAppointment = Convert.ToBoolean(dr["IsAdvanceAppointment"] is DBNull ? false : dr["IsAdvanceAppointment"]),
                                AppointmentStatus = Convert.ToString(dr["AppointmentStatus"] is DBNull ? "" : dr["AppointmentStatus"]),
                                AppointmentBy = Convert.ToString(dr["AppointmentBy"] is DBNull ? "" : dr["AppointmentBy"]),
                                EmailID = Convert.ToString(dr["EmailID"] is DBNull ? "" : dr["EmailID"]),
                                IsGatePassGenerated = Convert.ToBoolean(dr["IsGatePassGenerated"] is DBNull ? false : dr["IsGatePassGenerated"]),
                                IsActive = Convert.ToBoolean(dr["IsActive"] is DBNull ? false : dr["IsActive"])
                            });
                        }
                    }
                }
                return new BusinessLayer.GATEPASS.BO.ResponseAppointment
                {
                    responseCode = Rcode,
                    responseMessage = Rmessage,
                    responseObject = objAppointmentList
                };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                return new BusinessLayer.GATEPASS.BO.ResponseAppointment
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// Saves a VIP from fields on an Appointment object, adding Image to what CreateUpdateVIP
        /// sends. As there, no rows are read back.
        /// </summary>
        public BusinessLayer.GATEPASS.BO.ResponseVIPListing CreateUpdateVIP_V2(BusinessLayer.GATEPASS.BO.Appointment objAppointment)
        {
            try
            {
                Hashtable SqlHash = new Hashtable();
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet DS = new DataSet();
                string[] strGetTable = { "tblVIP" };
                SpParameters objSP_Parameters = new SpParameters(RdbmsType.SqlServer);
                objSP_Parameters.Add("@BranchId", DbType.Int32, objAppointment.BranchId, ParameterDirection.Input);
                objSP_Parameters.Add("@VIPID", DbType.Int32, objAppointment.VIPID, ParameterDirection.Input);
                objSP_Parameters.Add("@Name", DbType.String, objAppointment.Name, ParameterDirection.Input);
                objSP_Parameters.Add("@ContactNo", DbType.String, objAppointment.ContactNo, ParameterDirection.Input);
                objSP_Parameters.Add("@EmailID", DbType.String, objAppointment.Email, ParameterDirection.Input);
                objSP_Parameters.Add("@Image", DbType.String, objAppointment.Image, ParameterDirection.Input);
                objSP_Parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP_Parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "GatePass.SP_AddUpdateVIP_V2", DS, strGetTable, objSP_Parameters);
                string Rcode = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.GATEPASS.BO.VIPListing> objVIPList = new List<BusinessLayer.GATEPASS.BO.VIPListing>();

                objVIPList.Add(new BusinessLayer.GATEPASS.BO.VIPListing
                {
                    VIPID = 1
                });
                return new BusinessLayer.GATEPASS.BO.ResponseVIPListing
                {
                    responseCode = Rcode,
                    responseMessage = Rmessage,
                    responseObject = objVIPList
                };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                return new BusinessLayer.GATEPASS.BO.ResponseVIPListing
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// Version 2 get/delete for VIP entries, using the same procedure as GetDeleteVIP and
        /// reading its rows as GetDeleteVIP does.
        /// </summary>
        public BusinessLayer.GATEPASS.BO.ResponseVIPListing GetDeleteVIP_V2(BusinessLayer.GATEPASS.BO.Appointment objAppointment)
        {
            try
            {
                Hashtable SqlHash = new Hashtable();
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet DS = new DataSet();
                string[] strGetTable = { "tblVIP" };
                SpParameters objSP_Parameters = new SpParameters(RdbmsType.SqlServer);
                // BranchId, Action and VIPID come from the Appointment object instead of a Common
                // and a VIPListing argument.
                objSP_Parameters.Add("@BranchId", DbType.Int32, objAppointment.BranchId, ParameterDirection.Input);
                objSP_Parameters.Add("@Action", DbType.String, objAppointment.Action, ParameterDirection.Input);
                objSP_Parameters.Add("@VIPID", DbType.Int32, objAppointment.VIPID, ParameterDirection.Input);
                objSP_Parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP_Parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "GatePass.SP_GETDelVIP", DS, strGetTable, objSP_Parameters);
                string Rcode = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.GATEPASS.BO.VIPListing> objVIPList = new List<BusinessLayer.GATEPASS.BO.VIPListing>();
                if(DS!=null)
                {
                    // Rows are read from the first result table (the VIPs listed), then from the
                    // second (the VIP a delete removed).
                    if (DS.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in DS.Tables[0].Rows)
                        {
                            objVIPList.Add(new BusinessLayer.GATEPASS.BO.VIPListing
                            {
                                VIPID = Convert.ToInt32(dr["VIPVisitorID"]),
                                Name = Convert.ToString(dr["VisitorName"]),
                                Email = Convert.ToString(dr["Email"]),
                                ContactNo = Convert.ToString(dr["ContactNo"])
                            });
                        }
                    }
                    if (DS.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in DS.Tables[1].Rows)
                        {
                            objVIPList.Add(new BusinessLayer.GATEPASS.BO.VIPListing
                            {
                                VIPID = Convert.ToInt32(dr["VIPVisitorID"]),
                                Name = Convert.ToString(dr["VisitorName"]),
                                Email = Convert.ToString(dr["Email"]),
                                ContactNo = Convert.ToString(dr["ContactNo"])
                            });
                        }
                    }
                }
                return new BusinessLayer.GATEPASS.BO.ResponseVIPListing
                {
                    responseCode = Rcode,
                    responseMessage = Rmessage,
                    responseObject = objVIPList
                };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                return new BusinessLayer.GATEPASS.BO.ResponseVIPListing
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// Saves a blacklist entry with Name, Email and Image in addition to BlackListID and
        /// ContactNo, calling [GatePass].[SP_AddUpdateBlackList_V2].
        /// </summary>
        public BusinessLayer.GATEPASS.BO.ResponseBlackListing CreateUpdateBlackList_V2(BusinessLayer.GATEPASS.BO.Appointment objAppointment)
        {
            try
            {
                Hashtable SqlHash = new Hashtable();
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet DS = new DataSet();
                string[] strGetTable = { "tblBlackList" };
                SpParameters objSP_Parameters = new SpParameters(RdbmsType.SqlServer);
                objSP_Parameters.Add("@BranchId", DbType.Int32, objAppointment.BranchId, ParameterDirection.Input);
                objSP_Parameters.Add("@Name", DbType.String, objAppointment.Name, ParameterDirection.Input);
                objSP_Parameters.Add("@BlackListID", DbType.Int32, objAppointment.BlackListID, ParameterDirection.Input);
                objSP_Parameters.Add("@ContactNo", DbType.String, objAppointment.ContactNo, ParameterDirection.Input);
                // The Email property is sent under the parameter name @EmailID, as in the VIP
                // saves.
                objSP_Parameters.Add("@EmailID", DbType.String, objAppointment.Email, ParameterDirection.Input);
                objSP_Parameters.Add("@Image", DbType.String, objAppointment.Image, ParameterDirection.Input);
                objSP_Parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP_Parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "[GatePass].[SP_AddUpdateBlackList_V2]", DS, strGetTable, objSP_Parameters);
                string Rcode = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.GATEPASS.BO.BlackListing> objBlackList = new List<BusinessLayer.GATEPASS.BO.BlackListing>();

                objBlackList.Add(new BusinessLayer.GATEPASS.BO.BlackListing
                {
                    BlackListID = 1
                });
                return new BusinessLayer.GATEPASS.BO.ResponseBlackListing
                {
                    responseCode = Rcode,
                    responseMessage = Rmessage,
                    responseObject = objBlackList
                };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                return new BusinessLayer.GATEPASS.BO.ResponseBlackListing
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// Version 2 get/delete for blacklist entries, with the rows read as GetDeleteBlackList
        /// reads them.
        /// </summary>
        public BusinessLayer.GATEPASS.BO.ResponseBlackListing GetDeleteBlackList_V2(BusinessLayer.GATEPASS.BO.Appointment objAppointment)
        {
            try
            {
                Hashtable SqlHash = new Hashtable();
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet DS = new DataSet();
                string[] strGetTable = { "tblBlackList" };
                SpParameters objSP_Parameters = new SpParameters(RdbmsType.SqlServer);
                // The branch, action and BlackListID all come from the Appointment object, so this
                // overload needs no Common argument.
                objSP_Parameters.Add("@BranchId", DbType.Int32, objAppointment.BranchId, ParameterDirection.Input);
                objSP_Parameters.Add("@Action", DbType.String, objAppointment.Action, ParameterDirection.Input);
                objSP_Parameters.Add("@BlackListID", DbType.Int32, objAppointment.BlackListID, ParameterDirection.Input);
                objSP_Parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP_Parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "GatePass.SP_GETDelBlackList", DS, strGetTable, objSP_Parameters);
                string Rcode = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSP_Parameters.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.GATEPASS.BO.BlackListing> objBlackList = new List<BusinessLayer.GATEPASS.BO.BlackListing>();
                if (DS != null)
                {
                    // Rows are copied only for a single-table result, with MobileNo mapped into
                    // ContactNo.
                    if (DS.Tables.Count == 1)
                    {
                        foreach (DataRow dr in DS.Tables[0].Rows)
                        {
                            objBlackList.Add(new BusinessLayer.GATEPASS.BO.BlackListing
                            {
                                BlackListID = Convert.ToInt32(dr["BlackListID"]),

                                ContactNo = Convert.ToString(dr["MobileNo"])
                            });
                        }
                    }
                }
                return new BusinessLayer.GATEPASS.BO.ResponseBlackListing
                {
                    responseCode = Rcode,
                    responseMessage = Rmessage,
                    responseObject = objBlackList
                };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                return new BusinessLayer.GATEPASS.BO.ResponseBlackListing
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }
    }
}
