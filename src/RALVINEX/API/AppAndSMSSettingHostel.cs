/*
 * Reads, and optionally updates, the per-student app and SMS flags for one class section of a
 * branch, and looks up user names with branch ids by app access id. Each method runs one stored
 * procedure on the connection string held in the application's "Setting" table.
 * GetandUpdateAppSMSHostelSetting packs the incoming flags into a table-valued parameter, calls
 * the procedure, and maps the returned students into a single wrapper object inside the response.
 * The two user-name methods run the same procedure with the same parameters and the same mapping.
 * Each public method catches every exception itself and reports it as responseCode "0" with the
 * exception text, rather than throwing.
 */
using BusinessLayer.RALVINEX.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.RALVINEX.API
{
    public class AppAndSMSSettingHostel
    {
        /// <summary>
        /// Backing field for the shared instance; the methods keep their working data in locals, so
        /// one object can serve every caller.
        /// </summary>
        private static AppAndSMSSettingHostel appAndSMSSettingHostel;
        /// <summary>
        /// Creates the instance on the first read and returns that same object on every later read.
        /// </summary>
        public static AppAndSMSSettingHostel _getInstance
        {
            get
            {
                if (appAndSMSSettingHostel == null)
                {
                    appAndSMSSettingHostel = new AppAndSMSSettingHostel();
                }
                return appAndSMSSettingHostel;
            }
        }
        /// <summary>
        /// Not filled by GetandUpdateAppSMSHostelSetting, which builds its own list on each call.
        /// </summary>
        private List<StudentSettingHostelList> objStudentSettingHostelList { get; set; }
        /// <summary>
        /// Sends objAppSMSBo.Action with ClassId, SectionId and BranchId to
        /// PTCSMS.UpdateAppandSMSHostelSetting and returns the students from its first result set.
        /// When Action is "get" in any letter case, the settings table goes out with its columns
        /// but no rows. Any other Action fills the table from StudentSettingHostelList. A null
        /// Action, or a null list when Action is not "get", throws inside the try and comes back as
        /// responseCode "0".
        /// </summary>
        public ResponseAppAndSMSSettingHostelBO GetandUpdateAppSMSHostelSetting(AppAndSMSSettingHostelBO objAppSMSBo)
        {
            ResponseAppAndSMSSettingHostelBO objResponse = new ResponseAppAndSMSSettingHostelBO();
            try
            {
                // These column names and their order give the shape of the @AppAndSMSSettingHostel
                // table-valued parameter; columns added by name only are typed as string.
                DataTable dt = new DataTable();
                dt.Columns.Add("StudentId");
                dt.Columns.Add("usedApp");
                dt.Columns.Add("UsedSMS");
                dt.Columns.Add("PTCSMS");
                dt.Columns.Add("TransportSMS");

                if (objAppSMSBo.Action.ToLower() != "get")
                {

                    foreach (var value in objAppSMSBo.StudentSettingHostelList)
                    {
                        // All four flags follow the same rule: "yes" in any letter case gives
                        // true, and an empty string or any other text gives false. For example,
                        // "YES" gives true, while "No" or "" gives false. A null flag passes the
                        // empty-string check and then throws on ToLower, which the catch reports
                        // as responseCode "0".
                        bool UsedAppOut;
                        if (value.UsedApp != "")
                        {
                            if (value.UsedApp.ToLower() == "yes")
                            {
                                UsedAppOut = true;
                            }
                            else { UsedAppOut = false; }
                        }
                        else { UsedAppOut = false; }
                        bool UsedSMS;
                        if (value.UsedSMS != "")
                        {
                            if (value.UsedSMS.ToLower() == "yes")
                            {
                                UsedSMS = true;
                            }
                            else { UsedSMS = false; }
                        }
                        else { UsedSMS = false; }
                        bool PTCSMS;
                        if (value.PTCSMS != "")
                        {
                            if (value.PTCSMS.ToLower() == "yes")
                            {
                                PTCSMS = true;
                            }
                            else
                            {
                                PTCSMS = false;
                            }
                        }
                        else { PTCSMS = false; }
                        bool TransportSMS;
                        if (value.TransportSMS != "")
                        {
                            if (value.TransportSMS.ToLower() == "yes")
                            {
                                TransportSMS = true;
                            }
                            else { TransportSMS = false; }
                        }
                        else { TransportSMS = false; }

                        // Rows.Add fills columns by position, so the arguments must stay in the
                        // StudentId, usedApp, UsedSMS, PTCSMS, TransportSMS order declared above.
                        dt.Rows.Add(value.StudentId, UsedAppOut, UsedSMS, PTCSMS, TransportSMS);
                    }
                }
                // HttpContext.Current is set only while a web request is running, so this call
                // needs a request context. The cast expects "Setting" to be a Hashtable holding a
                // string under "ConnectionString".
                Hashtable configureSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor dc = new CommandExecutor((string)configureSetting["ConnectionString"], true);
                // The single name labels the first result set, which is the only table the mapping
                // below reads.
                string[] sqlTableName = new string[] { "Student Master" };
                DataSet ds = new DataSet();
                SpParameters cmd = new SpParameters(RdbmsType.SqlServer);
                cmd.Add("@ClassId", DbType.Int32, objAppSMSBo.ClassId, ParameterDirection.Input);
                cmd.Add("@SectionId", DbType.Int32, objAppSMSBo.SectionId, ParameterDirection.Input);
                cmd.Add("@BranchId", DbType.Int32, objAppSMSBo.BranchId, ParameterDirection.Input);
                cmd.Add("@Action", DbType.String, objAppSMSBo.Action, ParameterDirection.Input);
                // The table goes through AddSQL with SqlDbType.Structured because a table-valued
                // parameter needs that SqlClient type, and DbType has no matching value.
                cmd.AddSQL("@AppAndSMSSettingHostel", SqlDbType.Structured, dt, ParameterDirection.Input);
                // @Rcode and @Rmessage are read back after execution; they reach the response only
                // when student rows come back.
                cmd.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmd.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                dc.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.UpdateAppandSMSHostelSetting", ds, sqlTableName, cmd);
                string rcode = Convert.ToString(cmd.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(cmd.GetOutputParamValue("@Rmessage"));

                if (ds != null)
                {
                    // If the procedure returns no result set, Tables[0] throws and the catch
                    // answers with code "0".
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Each row becomes one entry. StudentId goes through ToString and
                        // Convert.ToInt32, so a DBNull StudentId (which becomes "") raises a
                        // FormatException that ends in the catch. The other columns turn DBNull
                        // into "".
                        List<StudentSettingHostelList> objStudentSettingHostelList = new List<StudentSettingHostelList>();
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objStudentSettingHostelList.Add(new StudentSettingHostelList()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"].ToString()),
                                StudentName = dr["StudentName"].ToString(),
                                FatherName = dr["FatherName"].ToString(),
                                MotherName = dr["MotherName"].ToString(),
                                Gender = dr["Gender"].ToString(),
                                classId = dr["classId"].ToString(),
                                ClassName = dr["ClassName"].ToString(),
                                SectionId = dr["SectionId"].ToString(),
                                SectionName = dr["SectionName"].ToString(),
                                MobileNo1 = dr["MobileNo1"].ToString(),
                                MobileNo2 = dr["MobileNo2"].ToString(),
                                RollNo = dr["RollNo"].ToString(),
                                AdmissionNumber = dr["AdmissionNumber"].ToString(),
                                ImagePath = dr["ImagePath"].ToString(),
                                DOB = dr["DOB"].ToString(),
                                UsedApp = dr["UsedApp"].ToString(),
                                UsedSMS = dr["UsedSMS"].ToString(),
                                PTCSMS = dr["PTCSMS"].ToString(),
                                TransportSMS = dr["TransportSMS"].ToString(),
                                BatchId = dr["BatchId"].ToString(),
                            });
                        }

                        // The students are wrapped in a one-element list of
                        // AppAndSMSSettingHostelBO, so callers read them from
                        // responseObject[0].StudentSettingHostelList.
                        List<AppAndSMSSettingHostelBO> list1 = new List<AppAndSMSSettingHostelBO>();
                        list1.Add(new AppAndSMSSettingHostelBO()
                        {
                            StudentSettingHostelList = objStudentSettingHostelList
                        });

                        // RecordCount is the number of student rows; for example, 25 rows give
                        // RecordCount 25 alongside the procedure's own code and message.
                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseObject = list1;
                        objResponse.responseMessage = rmessage;
                        objResponse.responseCode = rcode;
                        objResponse.RecordCount = ds.Tables[0].Rows.Count;

                    }
                    else
                    {
                        // With no rows, the procedure's @Rcode and @Rmessage are dropped and a
                        // fixed code "1" is returned, distinct from the "0" used for exceptions;
                        // responseObject is not set.
                        objResponse.responseMessage = "Student record not exist";
                        objResponse.responseCode = "1";
                        objResponse.RecordCount = 0;
                    }
                }



            }
            catch (Exception ex)
            {
                // Failures anywhere in the sequence, from bad input to a database error, end here.
                objResponse.responseMessage = ex.Message;
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
            }

            return objResponse;
        }

        /// <summary>
        /// Looks up user names and branch ids for AppaccessId and BranchId through
        /// GetUserNameByAppAccessid_Hostel. If the procedure returns no table or more than one, the
        /// response is returned as constructed, with none of its fields set here.
        /// </summary>
        public ResponseAppAndSMSSettingHostelBO GetUserHostelNameandBranchIdModel(AppAndSMSSettingHostelBO objAppSMSBo)
        {
            ResponseAppAndSMSSettingHostelBO objResponse = new ResponseAppAndSMSSettingHostelBO();

            try
            {
                Hashtable configureSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor dc = new CommandExecutor((string)configureSetting["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] sqlTableName = new string[] { "User" };
                SpParameters cmd = new SpParameters(RdbmsType.SqlServer);
                cmd.Add("@AppaccessId", DbType.String, objAppSMSBo.AppaccessId, ParameterDirection.Input);
                cmd.Add("@BranchId", DbType.Int32, objAppSMSBo.BranchId, ParameterDirection.Input);
                cmd.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmd.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                dc.ExecuteDataSet(CommandType.StoredProcedure, "GetUserNameByAppAccessid_Hostel", ds, sqlTableName, cmd);

                string rcode = Convert.ToString(cmd.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(cmd.GetOutputParamValue("@Rmessage"));

                List<UserNameHostelList> objUserNameHostelList = new List<UserNameHostelList>();
                // The row mapping below runs only when the result has exactly one table.
                if (ds != null && ds.Tables.Count == 1)
                {

                    if (ds.Tables[0].Rows.Count > 0)
                    {

                        // Each row maps UserName and BranchId as strings, with DBNull turned into
                        // "".
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objUserNameHostelList.Add(new UserNameHostelList()
                            {
                                UserName = dr["UserName"].ToString(),
                                BranchId = dr["BranchId"].ToString(),
                            });
                        }
                        // This is the same one-element wrapper as in the settings method; callers
                        // read responseObject[0].UserNameHostelList.
                        List<AppAndSMSSettingHostelBO> lstUser = new List<AppAndSMSSettingHostelBO>();
                        lstUser.Add(new AppAndSMSSettingHostelBO()
                        {
                            UserNameHostelList = objUserNameHostelList
                        });

                        objResponse.responseCode = Convert.ToString(rcode);
                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseMessage = rmessage;
                        objResponse.responseObject = lstUser;
                    }
                    else
                    {
                        // An empty result reuses code "0", the same code the catch uses, so only
                        // the message "Record not found" tells an empty lookup from a failure.
                        rcode = "0";
                        rmessage = "Record not found";
                        objResponse.responseCode = Convert.ToString(rcode);
                        objResponse.responseMessage = rmessage;
                        objResponse.RecordCount = 0;
                        objResponse.responseObject = null;
                    }
                }
                return objResponse;
            }
            catch (Exception ex)
            {
                // A fresh response object discards any fields set before the exception.
                objResponse = new ResponseAppAndSMSSettingHostelBO();
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
        }

        private List<UserNameHostelList> objUserNameHostelList { get; set; }
        /// <summary>
        /// Runs the same procedure with the same two inputs and the same row mapping as
        /// GetUserHostelNameandBranchIdModel, so equal input gives equal responses. A change meant
        /// for both methods has to be made in both.
        /// </summary>
        public ResponseAppAndSMSSettingHostelBO GetUserNameByAppAccessidHostel(AppAndSMSSettingHostelBO objAppSMSBo)
        {
            ResponseAppAndSMSSettingHostelBO objResponse = new ResponseAppAndSMSSettingHostelBO();

            try
            {
                Hashtable configureSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor dc = new CommandExecutor((string)configureSetting["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] sqlTableName = new string[] { "User" };
                SpParameters cmd = new SpParameters(RdbmsType.SqlServer);
                cmd.Add("@AppaccessId", DbType.String, objAppSMSBo.AppaccessId, ParameterDirection.Input);
                cmd.Add("@BranchId", DbType.Int32, objAppSMSBo.BranchId, ParameterDirection.Input);
                cmd.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmd.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                dc.ExecuteDataSet(CommandType.StoredProcedure, "GetUserNameByAppAccessid_Hostel", ds, sqlTableName, cmd);

                string rcode = Convert.ToString(cmd.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(cmd.GetOutputParamValue("@Rmessage"));

                List<UserNameHostelList> objUserNameHostelList = new List<UserNameHostelList>();
                // As in the other lookup, a result with zero or several tables leaves the response
                // as constructed.
                if (ds != null && ds.Tables.Count == 1)
                {

                    if (ds.Tables[0].Rows.Count > 0)
                    {

                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objUserNameHostelList.Add(new UserNameHostelList()
                            {
                                UserName = dr["UserName"].ToString(),
                                BranchId = dr["BranchId"].ToString(),

                            });
                        }
                        List<AppAndSMSSettingHostelBO> lstUser = new List<AppAndSMSSettingHostelBO>();
                        lstUser.Add(new AppAndSMSSettingHostelBO()
                        {
                            UserNameHostelList = objUserNameHostelList
                        });

                        objResponse.responseCode = Convert.ToString(rcode);
                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseMessage = rmessage;
                        objResponse.responseObject = lstUser;
                    }
                    else
                    {
                        // Code "0" matches the catch's code; only the message differs.
                        rcode = "0";
                        rmessage = "Record not found";
                        objResponse.responseCode = Convert.ToString(rcode);
                        objResponse.responseMessage = rmessage;
                        objResponse.RecordCount = 0;
                        objResponse.responseObject = null;
                    }
                }
                return objResponse;
            }
            catch (Exception ex)
            {
                objResponse = new ResponseAppAndSMSSettingHostelBO();
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
        }
    }
}
