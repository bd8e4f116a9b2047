/*
 * Reads and updates per-student app and SMS flags and looks up user names through SQL Server
 * stored procedures, turning each result into a ResponseAppAndSMSSettingBO. Each method builds a
 * CommandExecutor from the connection string kept in the application-state Hashtable "Setting", so
 * it must run inside a web request. Each method also sends its inputs as parameters and reads the
 * @Rcode and @Rmessage output parameters. It maps the first returned table into a list wrapped in
 * a single AppAndSMSSettingBO. Exceptions are caught and come back as responseCode "0" with the
 * exception message. All working data lives in locals, so calls share no state through the
 * singleton.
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
    public class AppandSMSSetting
    {

        #region instance
        /// <summary>
        /// One shared instance serves every request.
        /// </summary>
        private static AppandSMSSetting appandSMSSetting;
        /// <summary>
        /// The instance is created on the first read and the same object is returned afterwards.
        /// </summary>
        public static AppandSMSSetting _getInstance
        {
            get
            {
                if (appandSMSSetting == null)
                {
                    appandSMSSetting = new AppandSMSSetting();
                }
                return appandSMSSetting;
            }
        }
        #endregion
        /// <summary>
        /// Not filled by GetandUpdateAppSMSSetting, which builds its own list on each call.
        /// </summary>
        private List<StudentSettingList> objStudentSettingList { get; set; }
        /// <summary>
        /// Sends the class, section, branch and action plus a table of flags to
        /// PTCSMS.UpdateAppandSMSSetting. It then returns whatever student rows the procedure sends
        /// back. For a "get" action the flag table is sent empty, so the call only reads.
        /// </summary>
        public ResponseAppAndSMSSettingBO GetandUpdateAppSMSSetting(AppAndSMSSettingBO objAppSMSBo)
        {
            ResponseAppAndSMSSettingBO objresponse = new ResponseAppAndSMSSettingBO();
            try
            {

                // The Rows.Add call below passes values by position, so these five columns must
                // keep this order. A structured parameter is matched to its table type by column
                // position, not by name. The columns are declared without a type, so they hold
                // string values.
                DataTable dtStudent = new DataTable();
                dtStudent.Columns.Add("StudentId");
                dtStudent.Columns.Add("usedApp");
                dtStudent.Columns.Add("UsedSMS");
                dtStudent.Columns.Add("PTCSMS");
                dtStudent.Columns.Add("TransportSMS");
                // The comparison ignores case, so "GET" and "Get" also skip the flag rows. Any
                // other action, such as "Update", turns every incoming item into a row.
                if (objAppSMSBo.Action.ToLower() != "get")
                {
                    foreach (StudentSettingList item in objAppSMSBo.studentSettingList)
                    {
                        bool ApplicationUsed, SMSUsed, ptcsms, transportsms;
                        // Each flag becomes true only when its text is "yes" in any case. "YES"
                        // gives true, while "no", "y" or "" give false. The three flags below
                        // follow the same rule.
                        if (item.UsedApp != "")
                        {
                            if (item.UsedApp.ToLower() == "yes")
                            {
                                ApplicationUsed = true;
                            }
                            else
                            {
                                ApplicationUsed = false;
                            }
                        }
                        else
                        {
                            ApplicationUsed = false;
                        }
                        if (item.UsedSMS != "")
                        {
                            if (item.UsedSMS.ToLower() == "yes")
                            {
                                SMSUsed = true;
                            }
                            else
                            {
                                SMSUsed = false;
                            }
                        }
                        else
                        {
                            SMSUsed = false;
                        }
                        if (item.PTCSMS != "")
                        {
                            if (item.PTCSMS.ToLower() == "yes")
                            {
                                ptcsms = true;
                            }
                            else
                            {
                                ptcsms = false;
                            }
                        }
                        else
                        {
                            ptcsms = false;
                        }
                        if (item.TransportSMS != "")
                        {
                            if (item.TransportSMS.ToLower() == "yes")
                            {
                                transportsms = true;
                            }
                            else
                            {
                                transportsms = false;
                            }
                        }
                        else
                        {
                            transportsms = false;
                        }
                        // StudentId is passed through as given. The four booleans follow it in the
                        // same order as the columns.
                        dtStudent.Rows.Add(
                            item.StudentId,
                              ApplicationUsed,
                              SMSUsed,
                              ptcsms,
                              transportsms
                            );
                    }
                }

                // The cast chain needs HttpContext.Current and the "Setting" Hashtable to exist.
                // Outside a request this throws, and the catch returns it as code "0".
                CommandExecutor cmdExec = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // The single result table is named here but is read below by index 0.
                string[] tableName = { "Student Master" };
                DataSet ds = new DataSet();
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@ClassId", DbType.Int32, objAppSMSBo.ClassId, ParameterDirection.Input);
                parameters.Add("@SectionId", DbType.Int32, objAppSMSBo.SectionId, ParameterDirection.Input);
                parameters.Add("@BranchId", DbType.Int32, objAppSMSBo.BranchId, ParameterDirection.Input);
                parameters.Add("@Action", DbType.String, objAppSMSBo.Action, ParameterDirection.Input);
                // The DataTable goes to the procedure as a table-valued parameter. It holds no
                // rows for "get".
                parameters.AddSQL("@AppandSMSSetting", SqlDbType.Structured, dtStudent, ParameterDirection.Input);
                // Both output parameters are filled by the procedure and can only be read after
                // ExecuteDataSet returns.
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.UpdateAppandSMSSetting", ds, tableName, parameters);
                // Convert.ToString turns a null output value into an empty string rather than
                // throwing.
                string RCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));//Output parameter
                string RMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));//Output parameter
                if (ds != null)
                {
                    // If the DataSet came back with no tables, indexing Tables[0] throws and the
                    // catch below reports it with code "0".
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // This local list is built fresh on each call and hides the property of
                        // the same name.
                        List<StudentSettingList> objStudentSettingList = new List<StudentSettingList>();
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Every column is read by name, so a missing column throws an
                            // ArgumentException into the catch. StudentId must be numeric text: ""
                            // or "abc" throws a FormatException, which also lands in the catch.
                            objStudentSettingList.Add(new StudentSettingList()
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
                                BatchId = dr["BatchId"].ToString()
                            });
                        }
                        // Callers find the student list inside the first and only element of
                        // responseObject.
                        var data = new List<AppAndSMSSettingBO>();
                        data.Add(new AppAndSMSSettingBO { studentSettingList = objStudentSettingList });
                        objresponse.RecordCount = ds.Tables[0].Rows.Count;
                        objresponse.responseObject = data;
                        objresponse.responseMessage = RMessage;
                        // The code is the procedure's @Rcode as text. For example, an output of 1
                        // becomes "1".
                        objresponse.responseCode = RCode;
                        objresponse.RecordCount = ds.Tables[0].Rows.Count;
                    }
                    else
                    {
                        // An empty result is reported with code "1" and a fixed message. The
                        // procedure's own code and message are not used in this case.
                        objresponse.responseMessage = "Student record not exist";
                        objresponse.responseCode = "1";
                        objresponse.RecordCount = 0;
                    }


                }
            }
            catch (Exception ex)
            {


                // responseObject keeps whatever value a new ResponseAppAndSMSSettingBO starts
                // with. Only the message, code and count are set here.
                objresponse.responseMessage = ex.Message;
                objresponse.responseCode = "0";
                objresponse.RecordCount = 0;

            }
            return objresponse;
        }


        /// <summary>
        /// Not filled by the user name lookups, which build their own lists on each call.
        /// </summary>
        private List<UserNameList> objUserNameList { get; set; }
        /// <summary>
        /// Calls GetUserNameByAppAccessid with the caller's AppaccessId and BranchId. Each returned
        /// row becomes a UserNameList item holding the name and branch as text.
        /// </summary>
        public ResponseAppAndSMSSettingBO GetUserNameandBranchIdModelOnly(AppAndSMSSettingBO objAppSMSBo)
        {
            ResponseAppAndSMSSettingBO objresponse = new ResponseAppAndSMSSettingBO();
            try
            {

                CommandExecutor cmdExec = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableName = { "User" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                // AppaccessId is sent as a string, while BranchId is sent as an Int32.
                parameters.Add("@AppaccessId", DbType.String, objAppSMSBo.AppaccessId, ParameterDirection.Input);
                parameters.Add("@BranchId", DbType.Int32, objAppSMSBo.BranchId, ParameterDirection.Input);
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "GetUserNameByAppAccessid", ds, tableName, parameters);
                var RCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));//Output parameter
                var RMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));//Output parameter


                List<UserNameList> objUserNameList = new List<UserNameList>();
                // Rows are mapped only when exactly one table comes back. With zero or several
                // tables, the response is returned as freshly constructed, with no code or message
                // set.
                if (ds != null && ds.Tables.Count == 1)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Both columns are converted with ToString, so a DBNull value becomes an
                        // empty string.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objUserNameList.Add(new UserNameList()
                            {

                                UserName = dr["UserName"].ToString(),
                                BranchId = dr["BranchId"].ToString(),
                            });

                        }
                        // The list is wrapped in a single AppAndSMSSettingBO, the same shape the
                        // student method returns.
                        var data = new List<AppAndSMSSettingBO>();
                        data.Add(new AppAndSMSSettingBO { UserNameList = objUserNameList });
                        objresponse.responseCode = (RCode);
                        objresponse.RecordCount = ds.Tables[0].Rows.Count;
                        objresponse.responseMessage = RMessage;
                        objresponse.responseObject = data;
                    }
                    else
                    {
                        // "No rows" uses code "0", the same code as the exception path, so only
                        // the message tells the two apart.
                        RCode = "0";
                        RMessage = "Record not found";
                        objresponse.responseCode = Convert.ToString(RCode);
                        objresponse.responseMessage = RMessage;
                        objresponse.RecordCount = 0;
                        objresponse.responseObject = null;
                    }
                }
                return objresponse;
            }
            catch (Exception ex)
            {
                // A new response replaces any fields that were set before the failure, so no
                // partial result leaks out.
                objresponse = new ResponseAppAndSMSSettingBO();
                objresponse.responseCode = "0";
                objresponse.RecordCount = 0;
                objresponse.responseMessage = ex.Message;
                objresponse.responseObject = null;
                return objresponse;
            }
        }





        /// <summary>
        /// Uses the same stored procedure, parameters and row mapping as
        /// GetUserNameandBranchIdModelOnly, and returns the same response shape.
        /// </summary>
        public ResponseAppAndSMSSettingBO GetUserNameByAppAccessid(AppAndSMSSettingBO objAppSMSBo)
        {
            ResponseAppAndSMSSettingBO objresponse = new ResponseAppAndSMSSettingBO();
            try
            {

                CommandExecutor cmdExec = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableName = { "User" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@AppaccessId", DbType.String, objAppSMSBo.AppaccessId, ParameterDirection.Input);
                parameters.Add("@BranchId", DbType.Int32, objAppSMSBo.BranchId, ParameterDirection.Input);
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure name matches the method name. The result table is labelled "User".
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "GetUserNameByAppAccessid", ds, tableName, parameters);
                var RCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));//Output parameter
                var RMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));//Output parameter


                List<UserNameList> objUserNameList = new List<UserNameList>();
                // As in the method above, any table count other than one leaves the response
                // unfilled.
                if (ds != null && ds.Tables.Count == 1)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objUserNameList.Add(new UserNameList()
                            {
                              
                                UserName = dr["UserName"].ToString(),
                                BranchId=dr["BranchId"].ToString(),
                            });

                        }
                        var data = new List<AppAndSMSSettingBO>();
                        data.Add(new AppAndSMSSettingBO { UserNameList = objUserNameList });
                        objresponse.responseCode = (RCode);
                        objresponse.RecordCount = ds.Tables[0].Rows.Count;
                        objresponse.responseMessage = RMessage;
                        objresponse.responseObject = data;
                    }
                    else
                    {
                        // The fixed code "0" and message replace the procedure's output values
                        // when no rows come back.
                        RCode = "0";
                        RMessage = "Record not found";
                        objresponse.responseCode = Convert.ToString(RCode);
                        objresponse.responseMessage = RMessage;
                        objresponse.RecordCount = 0;
                        objresponse.responseObject = null;
                    }
                }
                return objresponse;
            }
            catch (Exception ex)
            {
                // Any failure, including a missing application setting, ends here with count 0 and
                // a null responseObject.
                objresponse = new ResponseAppAndSMSSettingBO();
                objresponse.responseCode = "0";
                objresponse.RecordCount = 0;
                objresponse.responseMessage = ex.Message;
                objresponse.responseObject = null;
                return objresponse;
            }
        }



    }
}
