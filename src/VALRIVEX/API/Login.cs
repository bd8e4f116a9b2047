/*
 * Handles login, password changes, sign-up and OTP checks. Each operation runs one SQL Server
 * stored procedure and wraps the outcome in a response with a code, a message and a list. Every
 * public method follows the same path. It reads the connection string from the application-level
 * "Setting" hashtable and builds an SpParameters set whose last two entries are the @Rcode and
 * @Rmessage output parameters. It then calls CommandExecutor.ExecuteDataSet, maps any returned
 * rows into business objects, and copies the output parameters into the response. Apart from the
 * lazily created instance behind _getInstance, calls share no state. Any exception inside a method
 * becomes a response with code "0", the exception text and a null responseObject, so callers never
 * receive it as a throw.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.VALRIVEX.BO;
using dal;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;

namespace BusinessLayer.VALRIVEX.API
{
    /// <summary>
    /// Login declares no instance fields. The methods below use only their argument, their locals
    /// and the application settings, so one shared instance can serve every caller.
    /// </summary>
    public class Login : Common
    {
        /// <summary>
        /// Backing field for _getInstance. It is null until that property is first read.
        /// </summary>
        private static Login login;
        public static Login _getInstance
        {
            get
            {
                // The instance is created on the first read, and every later read returns that
                // same object.
                if (API.Login.login == null)
                {
                    API.Login.login = new API.Login();
                }
                return API.Login.login;
            }
        }
        /// <summary>
        /// Checks a company code, user name and password through the UserValidate procedure and
        /// returns one session entry per row of the first result table. Tables are read by
        /// position: 0 holds session rows, 1 holds branches, 2 holds access types. Branches and
        /// access types are collected before table 0 is walked, because every session entry is
        /// handed those two list objects.
        /// </summary>
        public ResponseAppAccessSession ValidateUser(BO.AppAccessSession PrmAppAccessSession)
        {
            ResponseAppAccessSession ResponseAppAccessSession = new ResponseAppAccessSession();
            new System.Collections.Hashtable();
            try
            {
                // Settings are read from ASP.NET application state on every call, so this works
                // only inside a request. Outside one, HttpContext.Current is null, this access
                // throws, and the catch returns code "0". A missing "Setting" entry fails the same
                // way at the next line.
                System.Collections.Hashtable setting = (System.Collections.Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor commandExecutor = new CommandExecutor((string)setting["ConnectionString"], true);
                List<BO.AppAccessSession> list = new List<BO.AppAccessSession>();
                DataSet ds = new DataSet();
                // These names are given to the result tables in order, but the code below still
                // reads the tables by index 0, 1 and 2.
                string[] TableNames = { "ExamMaster", "BranchList", "AppAccess" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                // Values go to the procedure exactly as they arrive on the request object. No
                // trimming or emptiness check happens first, so an empty user name is sent as an
                // empty string.
                sp.Add("@CompanyCode", DbType.String, @PrmAppAccessSession.CompanyCode);
                sp.Add("@UserName", DbType.String, @PrmAppAccessSession.AppAccessUID);
                sp.Add("@Password", DbType.String, @PrmAppAccessSession.AppAccessPWD);
                // The initial 0 and empty string only create the two output parameters. Their real
                // values are read after the procedure has run.
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "UserValidate", ds, TableNames, sp);
                list = new List<BO.AppAccessSession>();
                List<UserBranch> list2 = new List<UserBranch>();
                List<StaffAppAccessList> list3 = new List<StaffAppAccessList>();
                if (ds != null)
                {
                    // Table 1 holds the user's branches. BranchId must be present and non-NULL,
                    // because Convert.ToInt32 throws on DBNull, and that throw turns the whole
                    // call into code "0". BranchName becomes empty text when NULL.
                    if (ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in ds.Tables[1].Rows)
                        {
                            list2.Add(new UserBranch
                            {
                                BranchId = Convert.ToInt32(dataRow["BranchId"]),
                                BranchName = Convert.ToString(dataRow["BranchName"])
                            });
                        }
                    }
                    // Table 2 lists access types. If the procedure returns only one or two tables,
                    // AppAccessList ends up as an empty list rather than null.
                    if (ds.Tables.Count > 2 && ds.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in ds.Tables[2].Rows)
                        {
                            list3.Add(new StaffAppAccessList
                            {
                                AppAccessType = Convert.ToInt32(dataRow["AppAccessType"])
                            });
                        }
                    }
                    // Each row of table 0 becomes one session entry. If that table is absent or
                    // empty, the response still carries the procedure's code and message, with an
                    // empty list.
                    if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in ds.Tables[0].Rows)
                        {
                            // Key comes from the request's user name, password and company code,
                            // not from the row, so every entry gets the same key. A null value in
                            // any of the three throws on ToString, and the catch returns code "0".
                            // All entries share list2 and list3: with two rows in table 0, both
                            // entries point at one branch list, so changing it through one entry
                            // changes the other. Integer columns must be non-NULL, while string
                            // columns become empty text on NULL.
                            list.Add(new BO.AppAccessSession
                            {
                                Key = BusinessLayer.CommonClass.Token.GenerateToken(PrmAppAccessSession.AppAccessUID.ToString(), PrmAppAccessSession.AppAccessPWD.ToString(), PrmAppAccessSession.CompanyCode.ToString()),
                                AppAccessId = Convert.ToString(dataRow["AppAccessId"]),
                                AppAccessDisplayName = Convert.ToString(dataRow["AppAccessDisplayName"]),
                                AppAccessTypeID = Convert.ToInt32(dataRow["AppAccessType"]),
                                BRID = Convert.ToInt32(dataRow["BRID"]),
                                LoginImage = dataRow["LoginImage"].ToString(),
                                HaveStudy = dataRow["HaveStudy"].ToString(),
                                DashboardURL = dataRow["DashboardURL"].ToString(),
                                CompanyCode = PrmAppAccessSession.CompanyCode,
                                BranchIdList = list2,
                                AppAccessList = list3,
                                SchoolId = Convert.ToInt32(dataRow["SchoolId"]),
                                BranchId = Convert.ToInt32(dataRow["BranchId"]),
                                SchoolName = Convert.ToString(dataRow["SchoolName"]),
                                StudentId = Convert.ToInt32(dataRow["StudentId"]),
                            });
                        }
                    }
                }
                // Output parameters are read only after ExecuteDataSet has run. Convert.ToString
                // turns a short such as 1 into "1", and a null or DBNull value into an empty
                // string.
                var Rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                var Rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                ResponseAppAccessSession.responseCode = Convert.ToString(Rcode);
                ResponseAppAccessSession.responseMessage = Rmessage;
                // On this path responseObject is never null, though it may be an empty list.
                ResponseAppAccessSession.responseObject = list;
                return ResponseAppAccessSession;
            }
            catch (Exception ex)
            {
                new System.Diagnostics.StackTrace();

                // The response is rebuilt so nothing assigned before the failure is returned. Code
                // "0" with the exception text marks the failure; a procedure that itself sets
                // @Rcode to 0 yields the same code string.
                ResponseAppAccessSession = new ResponseAppAccessSession();
                ResponseAppAccessSession.responseCode = "0";
                ResponseAppAccessSession.responseMessage = ex.Message;
                ResponseAppAccessSession.responseObject = null;
                return ResponseAppAccessSession;
            }
        }

        /// <summary>
        /// Same parameters, table order and row mapping as ValidateUser; only the procedure called,
        /// UserValidateForGreetingApp, differs. Keep the two mappings in step when the result
        /// columns change.
        /// </summary>
        public ResponseAppAccessSession ValidateUserForGreetingApp(BO.AppAccessSession PrmAppAccessSession)
        {
            ResponseAppAccessSession ResponseAppAccessSession = new ResponseAppAccessSession();
            new System.Collections.Hashtable();
            try
            {
                // Connection details come from application state, as in ValidateUser, with the
                // same behaviour outside a request.
                System.Collections.Hashtable setting = (System.Collections.Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor commandExecutor = new CommandExecutor((string)setting["ConnectionString"], true);
                List<BO.AppAccessSession> list = new List<BO.AppAccessSession>();
                DataSet ds = new DataSet();
                string[] TableNames = { "ExamMaster", "BranchList", "AppAccess" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@CompanyCode", DbType.String, @PrmAppAccessSession.CompanyCode);
                sp.Add("@UserName", DbType.String, @PrmAppAccessSession.AppAccessUID);
                sp.Add("@Password", DbType.String, @PrmAppAccessSession.AppAccessPWD);

                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure is expected to return up to three tables in the same order as
                // UserValidate: session rows, branches, access types.
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "UserValidateForGreetingApp", ds, TableNames, sp);
                list = new List<BO.AppAccessSession>();
                List<UserBranch> list2 = new List<UserBranch>();
                List<StaffAppAccessList> list3 = new List<StaffAppAccessList>();
                if (ds != null)
                {
                    // Branches from table 1 are gathered first, so they are ready to attach to
                    // every session entry below.
                    if (ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0)

                    {
                        foreach (DataRow dataRow in ds.Tables[1].Rows)
                        {
                            list2.Add(new UserBranch
                            {
                                BranchId = Convert.ToInt32(dataRow["BranchId"]),
                                BranchName = Convert.ToString(dataRow["BranchName"])
                            });
                        }
                    }
                    // Access types from table 2. This list also stays empty, rather than null,
                    // when the table is missing.
                    if (ds.Tables.Count > 2 && ds.Tables[2].Rows.Count > 0)
                    {

                        foreach (DataRow dataRow in ds.Tables[2].Rows)
                        {
                            list3.Add(new StaffAppAccessList
                            {
                                AppAccessType = Convert.ToInt32(dataRow["AppAccessType"])
                            });
                        }
                    }
                    // Session entries come from table 0. No rows means an empty list with the
                    // procedure's code and message.
                    if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {

                        foreach (DataRow dataRow in ds.Tables[0].Rows)
                        {
                            // As in ValidateUser, the key depends only on the request's
                            // credentials, and all entries share list2 and list3. A NULL in any
                            // Int32 column throws, and the call returns code "0".
                            list.Add(new BO.AppAccessSession
                            {
                                Key = BusinessLayer.CommonClass.Token.GenerateToken(PrmAppAccessSession.AppAccessUID.ToString(), PrmAppAccessSession.AppAccessPWD.ToString(), PrmAppAccessSession.CompanyCode.ToString()),
                                AppAccessId = Convert.ToString(dataRow["AppAccessId"]),
                                AppAccessDisplayName = Convert.ToString(dataRow["AppAccessDisplayName"]),
                                AppAccessTypeID = Convert.ToInt32(dataRow["AppAccessType"]),
                                BRID = Convert.ToInt32(dataRow["BRID"]),
                                LoginImage = dataRow["LoginImage"].ToString(),
                                HaveStudy = dataRow["HaveStudy"].ToString(),
                                DashboardURL = dataRow["DashboardURL"].ToString(),
                                CompanyCode = PrmAppAccessSession.CompanyCode,
                                BranchIdList = list2,
                                AppAccessList = list3,
                                SchoolId = Convert.ToInt32(dataRow["SchoolId"]),
                                BranchId = Convert.ToInt32(dataRow["BranchId"]),
                                SchoolName = Convert.ToString(dataRow["SchoolName"]),
                                StudentId = Convert.ToInt32(dataRow["StudentId"]),
                            });
                        }
                    }
                }
                // Code and message come from the output parameters after execution. A null or
                // DBNull value reads as an empty string.
                var Rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                var Rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                ResponseAppAccessSession.responseCode = Convert.ToString(Rcode);
                ResponseAppAccessSession.responseMessage = Rmessage;
                ResponseAppAccessSession.responseObject = list;
                return ResponseAppAccessSession;
            }
            catch (Exception ex)
            {
                new System.Diagnostics.StackTrace();

                // Any failure above, including a missing column or NULL integer, lands here with
                // code "0" and a null responseObject.
                ResponseAppAccessSession = new ResponseAppAccessSession();
                ResponseAppAccessSession.responseCode = "0";
                ResponseAppAccessSession.responseMessage = ex.Message;
                ResponseAppAccessSession.responseObject = null;
                return ResponseAppAccessSession;
            }
        }

        public ResponseAppAccessSession ChangePassword(BO.AppAccessSession PrmAppAccessSession)
        {
            ResponseAppAccessSession ResponseAppAccessSession = new ResponseAppAccessSession();
            new System.Collections.Hashtable();
            try
            {
                System.Collections.Hashtable setting = (System.Collections.Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor commandExecutor = new CommandExecutor((string)setting["ConnectionString"], true);
                List<BO.AppAccessSession> list = new List<BO.AppAccessSession>();
                DataSet ds = new DataSet();
                string[] TableNames = { "AppAccess" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                // This reads AppAccessID, which is a separate property from the AppAccessId filled
                // on session entries in the login methods; C# treats the two names as distinct.
                sp.Add("@AppAccessId", DbType.String, @PrmAppAccessSession.AppAccessID);
                sp.Add("@OldPassword", DbType.String, @PrmAppAccessSession.OldPassword);
                sp.Add("@NewPassword", DbType.String, @PrmAppAccessSession.NewPassword);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The dataset is filled but never inspected afterwards. Only the output parameters
                // matter for this call.
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_ChangePassword", ds, TableNames, sp);
                list = new List<BO.AppAccessSession>();
                // Code and message are read after the procedure has run. An unset parameter yields
                // an empty string.
                var Rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                var Rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                ResponseAppAccessSession.responseCode = Convert.ToString(Rcode);
                ResponseAppAccessSession.responseMessage = Rmessage;
                ResponseAppAccessSession.responseObject = list;
                return ResponseAppAccessSession;
            }
            catch (Exception ex)
            {
                new System.Diagnostics.StackTrace();

                // On any exception, the caller gets code "0", the exception message and a null
                // responseObject instead of the empty list.
                ResponseAppAccessSession = new ResponseAppAccessSession();
                ResponseAppAccessSession.responseCode = "0";
                ResponseAppAccessSession.responseMessage = ex.Message;
                ResponseAppAccessSession.responseObject = null;
                return ResponseAppAccessSession;
            }
        }

        /// <summary>
        /// Sets a new password through SP_ChangePasswordByOTP. Unlike ChangePassword, no old
        /// password and no OTP value are sent: only the account id and the new password.
        /// </summary>
        public ResponseAppAccessSession ChangePasswordByOTP(BO.AppAccessSession PrmAppAccessSession)
        {
            ResponseAppAccessSession ResponseAppAccessSession = new ResponseAppAccessSession();
            new System.Collections.Hashtable();
            try
            {
                System.Collections.Hashtable setting = (System.Collections.Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor commandExecutor = new CommandExecutor((string)setting["ConnectionString"], true);
                List<BO.AppAccessSession> list = new List<BO.AppAccessSession>();
                DataSet ds = new DataSet();
                string[] TableNames = { "AppAccess" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                // Uses AppAccessID with capital ID, the same property ChangePassword reads.
                sp.Add("@AppAccessId", DbType.String, @PrmAppAccessSession.AppAccessID);
                sp.Add("@NewPassword", DbType.String, @PrmAppAccessSession.NewPassword);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Returned tables are ignored; only the output parameters carry the result.
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_ChangePasswordByOTP", ds, TableNames, sp);
                list = new List<BO.AppAccessSession>();
                // The string code is passed on unchanged. A null or DBNull output becomes "".
                var Rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                var Rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                ResponseAppAccessSession.responseCode = Convert.ToString(Rcode);
                ResponseAppAccessSession.responseMessage = Rmessage;
                ResponseAppAccessSession.responseObject = list;
                return ResponseAppAccessSession;
            }
            catch (Exception ex)
            {
                new System.Diagnostics.StackTrace();

                // Exceptions become code "0" with the exception text and a null responseObject.
                ResponseAppAccessSession = new ResponseAppAccessSession();
                ResponseAppAccessSession.responseCode = "0";
                ResponseAppAccessSession.responseMessage = ex.Message;
                ResponseAppAccessSession.responseObject = null;
                return ResponseAppAccessSession;
            }
        }


        public ResponseAppAccessSession IsValidEmail(BO.AppAccessSession PrmAppAccessSession)
        {
            ResponseAppAccessSession ResponseAppAccessSession = new ResponseAppAccessSession();
            new System.Collections.Hashtable();
            try
            {
                System.Collections.Hashtable setting = (System.Collections.Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor commandExecutor = new CommandExecutor((string)setting["ConnectionString"], true);
                List<BO.AppAccessSession> list = new List<BO.AppAccessSession>();
                DataSet ds = new DataSet();
                string[] TableNames = { "AppAccess" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                // Email is sent as given, with no format check in this method.
                sp.Add("@Email", DbType.String, @PrmAppAccessSession.Email);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Result tables are filled but not read.
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_IsValidEmail", ds, TableNames, sp);
                list = new List<BO.AppAccessSession>();
                var Rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                var Rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                ResponseAppAccessSession.responseCode = Convert.ToString(Rcode);
                ResponseAppAccessSession.responseMessage = Rmessage;
                ResponseAppAccessSession.responseObject = list;
                return ResponseAppAccessSession;
            }
            catch (Exception ex)
            {
                new System.Diagnostics.StackTrace();

                // Exceptions become code "0" with the exception text and a null responseObject.
                ResponseAppAccessSession = new ResponseAppAccessSession();
                ResponseAppAccessSession.responseCode = "0";
                ResponseAppAccessSession.responseMessage = ex.Message;
                ResponseAppAccessSession.responseObject = null;
                return ResponseAppAccessSession;
            }
        }

        /// <summary>
        /// Looks up a user name through SP_CheckUserName and returns the mobile number the
        /// procedure reports. There is one entry per row of the single result table, and only
        /// MobileNo is set.
        /// </summary>
        public ResponseAppAccessSession IsValidUserName(BO.AppAccessSession PrmAppAccessSession)
        {
            ResponseAppAccessSession ResponseAppAccessSession = new ResponseAppAccessSession();
            new System.Collections.Hashtable();
            try
            {
                System.Collections.Hashtable setting = (System.Collections.Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor commandExecutor = new CommandExecutor((string)setting["ConnectionString"], true);
                List<BO.AppAccessSession> list = new List<BO.AppAccessSession>();
                DataSet ds = new DataSet();
                string[] TableNames = { "AppAccess" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@UserName", DbType.String, @PrmAppAccessSession.AppAccessUID);
                // @MobileNo is an output parameter. The request's MobileNo is only its initial
                // value, and the response gets whatever the procedure sets.
                sp.Add("@MobileNo", DbType.String, @PrmAppAccessSession.MobileNo, ParameterDirection.Output);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_CheckUserName", ds, TableNames, sp);
                list = new List<BO.AppAccessSession>();
                // Requires exactly one result table with rows. With no table, or two or more, the
                // list stays empty even if @MobileNo was set.
                if (ds != null && ds.Tables.Count == 1 && ds.Tables[0].Rows.Count > 0)
                {
                    // Read once and copied into every entry: two rows give two entries with the
                    // same number and no other fields filled.
                    string MobileNo = Convert.ToString(sp.GetOutputParamValue("@MobileNo"));
                    foreach (DataRow dataRow in ds.Tables[0].Rows)
                    {
                        list.Add(new BO.AppAccessSession
                        {
                            MobileNo = MobileNo.ToString()
                        });
                    }
                }
                // Code and message are read whether or not any rows came back.
                var Rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                var Rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                ResponseAppAccessSession.responseCode = Convert.ToString(Rcode);
                ResponseAppAccessSession.responseMessage = Rmessage;
                ResponseAppAccessSession.responseObject = list;
                return ResponseAppAccessSession;
            }
            catch (Exception ex)
            {
                new System.Diagnostics.StackTrace();

                // Exceptions become code "0" with the exception text and a null responseObject.
                ResponseAppAccessSession = new ResponseAppAccessSession();
                ResponseAppAccessSession.responseCode = "0";
                ResponseAppAccessSession.responseMessage = ex.Message;
                ResponseAppAccessSession.responseObject = null;
                return ResponseAppAccessSession;
            }
        }

        public ResponseAppAccessSession SignUpStudent(BO.AppAccessSession PrmAppAccessSession)
        {
            ResponseAppAccessSession ResponseAppAccessSession = new ResponseAppAccessSession();
            new System.Collections.Hashtable();
            try
            {
                System.Collections.Hashtable setting = (System.Collections.Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor commandExecutor = new CommandExecutor((string)setting["ConnectionString"], true);
                List<BO.AppAccessSession> list = new List<BO.AppAccessSession>();
                DataSet ds = new DataSet();
                string[] TableNames = { "AppAccess" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@MachineId", DbType.String, @PrmAppAccessSession.MachineId);
                sp.Add("@EnrollmentNo", DbType.String, @PrmAppAccessSession.EnrollmentNo);
                // The request's NewPassword property is what the procedure receives as @Password.
                sp.Add("@Password", DbType.String, @PrmAppAccessSession.NewPassword);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The dataset is filled but not inspected afterwards.
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_StudentSignUp", ds, TableNames, sp);
                list = new List<BO.AppAccessSession>();
                var Rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                var Rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                ResponseAppAccessSession.responseCode = Convert.ToString(Rcode);
                ResponseAppAccessSession.responseMessage = Rmessage;
                ResponseAppAccessSession.responseObject = list;
                return ResponseAppAccessSession;
            }
            catch (Exception ex)
            {
                new System.Diagnostics.StackTrace();

                // Exceptions become code "0" with the exception text and a null responseObject.
                ResponseAppAccessSession = new ResponseAppAccessSession();
                ResponseAppAccessSession.responseCode = "0";
                ResponseAppAccessSession.responseMessage = ex.Message;
                ResponseAppAccessSession.responseObject = null;
                return ResponseAppAccessSession;
            }
        }

        /// <summary>
        /// Creates a user account through SP_UserSignUp from a BO.User. If the single result table
        /// has rows, it returns session entries whose key is built from the user id the procedure
        /// reports.
        /// </summary>
        public ResponseAppAccessSession SignUpUser(BO.User objUser)
        {
            ResponseAppAccessSession ResponseAppAccessSession = new ResponseAppAccessSession();
            new System.Collections.Hashtable();
            try
            {
                System.Collections.Hashtable setting = (System.Collections.Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor commandExecutor = new CommandExecutor((string)setting["ConnectionString"], true);
                List<BO.AppAccessSession> list = new List<BO.AppAccessSession>();
                DataSet ds = new DataSet();
                string[] TableNames = { "User" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);

                sp.Add("@MachineId", DbType.String, objUser.MachineId);
                // @UserId is input-output: the caller's UserId goes in and the procedure's value
                // comes back. The token below reads that returned value.
                sp.Add("@UserId", DbType.Int32, objUser.UserId, ParameterDirection.InputOutput);
                sp.Add("@Name", DbType.String, objUser.Name);
                sp.Add("@Password", DbType.String, objUser.Password);
                sp.Add("@GenderId", DbType.String, objUser.GenderId);
                sp.Add("@CityId", DbType.String, objUser.CityId);
                sp.Add("@MobileNo1", DbType.String, objUser.MobileNo1);
                sp.Add("@AddressLine1", DbType.String, objUser.AddressLine1);
                sp.Add("@AddressLine2", DbType.String, objUser.AddressLine2);
                sp.Add("@DOB", DbType.String, objUser.DOB);
                sp.Add("@Pincode", DbType.String, objUser.Pincode);
                sp.Add("@EmailId", DbType.String, objUser.Email);
                sp.Add("@InsertedUserID", DbType.String, objUser.InsertedUserID);
                // The client address comes from CommonMethods.GetIPAddress, not from the BO.User
                // argument.
                sp.Add("@IPAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress());
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_UserSignUp", ds, TableNames, sp);
                list = new List<BO.AppAccessSession>();
                // Same exactly-one-table rule as IsValidUserName: any other table count leaves the
                // list empty.
                if (ds != null && ds.Tables.Count == 1 && ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dataRow in ds.Tables[0].Rows)
                    {
                        // The key uses the returned @UserId, the password and an empty company
                        // code, whereas the login methods use the user name and company code. A
                        // null Password throws here, and the call returns code "0". Only the
                        // access fields are filled; branch, school and student fields keep their
                        // defaults.
                        list.Add(new BO.AppAccessSession
                        {
                            Key = BusinessLayer.CommonClass.Token.GenerateToken(Convert.ToString(sp.GetOutputParamValue("@UserId")), objUser.Password.ToString(), ""),
                            AppAccessId = Convert.ToString(dataRow["AppAccessId"]),
                            AppAccessDisplayName = Convert.ToString(dataRow["AppAccessDisplayName"]),
                            AppAccessTypeID = Convert.ToInt32(dataRow["AppAccessType"]),
                            BRID = Convert.ToInt32(dataRow["BRID"]),
                            LoginImage = dataRow["LoginImage"].ToString(),
                            HaveStudy = dataRow["HaveStudy"].ToString(),
                        });
                    }
                }
                // Code and message come from the output parameters after execution.
                var Rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                var Rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                ResponseAppAccessSession.responseCode = Convert.ToString(Rcode);
                ResponseAppAccessSession.responseMessage = Rmessage;
                ResponseAppAccessSession.responseObject = list;
                return ResponseAppAccessSession;
            }
            catch (Exception ex)
            {
                new System.Diagnostics.StackTrace();

                // Exceptions become code "0" with the exception text and a null responseObject.
                ResponseAppAccessSession = new ResponseAppAccessSession();
                ResponseAppAccessSession.responseCode = "0";
                ResponseAppAccessSession.responseMessage = ex.Message;
                ResponseAppAccessSession.responseObject = null;
                return ResponseAppAccessSession;
            }
        }


        /// <summary>
        /// Works like ValidateUser, but also sends the client IP and DeviceDetails to
        /// UserValidate_2FA. It additionally reads IsSmsOTP and Is2FA from each session row.
        /// </summary>
        public ResponseAppAccessSession ValidateUser_2FA(BO.AppAccessSession PrmAppAccessSession)
        {
            ResponseAppAccessSession ResponseAppAccessSession = new ResponseAppAccessSession();
            new System.Collections.Hashtable();
            try
            {
                System.Collections.Hashtable setting = (System.Collections.Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor commandExecutor = new CommandExecutor((string)setting["ConnectionString"], true);
                List<BO.AppAccessSession> list = new List<BO.AppAccessSession>();
                DataSet ds = new DataSet();
                string[] TableNames = { "ExamMaster", "BranchList", "AppAccess" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@CompanyCode", DbType.String, @PrmAppAccessSession.CompanyCode);
                sp.Add("@UserName", DbType.String, @PrmAppAccessSession.AppAccessUID);
                sp.Add("@Password", DbType.String, @PrmAppAccessSession.AppAccessPWD);
                // The IP comes from CommonMethods.GetIPAddress. DeviceDetails is passed from the
                // request unchanged.
                sp.Add("@IpAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress());
                sp.Add("@DeviceDetails", DbType.String, PrmAppAccessSession.DeviceDetails);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "UserValidate_2FA", ds, TableNames, sp);
                list = new List<BO.AppAccessSession>();
                List<UserBranch> list2 = new List<UserBranch>();
                List<StaffAppAccessList> list3 = new List<StaffAppAccessList>();
                if (ds != null)
                {
                    // Branch rows from table 1 are gathered before the session rows, as in
                    // ValidateUser.
                    if (ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in ds.Tables[1].Rows)
                        {
                            list2.Add(new UserBranch
                            {
                                BranchId = Convert.ToInt32(dataRow["BranchId"]),
                                BranchName = Convert.ToString(dataRow["BranchName"])
                            });
                        }
                    }
                    // Access types from table 2. The list stays empty if that table is missing.
                    if (ds.Tables.Count > 2 && ds.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in ds.Tables[2].Rows)
                        {
                            list3.Add(new StaffAppAccessList
                            {
                                AppAccessType = Convert.ToInt32(dataRow["AppAccessType"])
                            });
                        }
                    }
                    // One session entry per row of table 0. An empty table gives an empty list
                    // with the procedure's code and message.
                    if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in ds.Tables[0].Rows)
                        {
                            // IsSmsOTP and Is2FA fall back to 0 on NULL: a row with IsSmsOTP 1 and
                            // Is2FA NULL gives IsSmsOTP = 1 and Is2FA = 0. The columns must still
                            // exist, because a missing column throws. The other integer columns
                            // get no such fallback, and a NULL there ends in code "0".
                            list.Add(new BO.AppAccessSession
                            {
                                Key = BusinessLayer.CommonClass.Token.GenerateToken(PrmAppAccessSession.AppAccessUID.ToString(), PrmAppAccessSession.AppAccessPWD.ToString(), PrmAppAccessSession.CompanyCode.ToString()),
                                AppAccessId = Convert.ToString(dataRow["AppAccessId"]),
                                AppAccessDisplayName = Convert.ToString(dataRow["AppAccessDisplayName"]),
                                AppAccessTypeID = Convert.ToInt32(dataRow["AppAccessType"]),
                                BRID = Convert.ToInt32(dataRow["BRID"]),
                                LoginImage = dataRow["LoginImage"].ToString(),
                                HaveStudy = dataRow["HaveStudy"].ToString(),
                                DashboardURL = dataRow["DashboardURL"].ToString(),
                                CompanyCode = PrmAppAccessSession.CompanyCode,
                                BranchIdList = list2,
                                AppAccessList = list3,
                                SchoolId = Convert.ToInt32(dataRow["SchoolId"]),
                                BranchId = Convert.ToInt32(dataRow["BranchId"]),
                                SchoolName = Convert.ToString(dataRow["SchoolName"]),
                                StudentId = Convert.ToInt32(dataRow["StudentId"]),
                                IsSmsOTP = (dataRow["IsSmsOTP"] != System.DBNull.Value ? Convert.ToInt32(dataRow["IsSmsOTP"]) : 0),
                                Is2FA = (dataRow["Is2FA"] != System.DBNull.Value ? Convert.ToInt32(dataRow["Is2FA"]) : 0),
                            });
                        }
                    }
                }
                // Code and message are read after the procedure has run, as in the other methods.
                var Rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                var Rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                ResponseAppAccessSession.responseCode = Convert.ToString(Rcode);
                ResponseAppAccessSession.responseMessage = Rmessage;
                ResponseAppAccessSession.responseObject = list;
                return ResponseAppAccessSession;
            }
            catch (Exception ex)
            {
                new System.Diagnostics.StackTrace();

                // Exceptions become code "0" with the exception text and a null responseObject.
                ResponseAppAccessSession = new ResponseAppAccessSession();
                ResponseAppAccessSession.responseCode = "0";
                ResponseAppAccessSession.responseMessage = ex.Message;
                ResponseAppAccessSession.responseObject = null;
                return ResponseAppAccessSession;
            }
        }

        public ResponseAppAccessSession OTP_Verify(BO.AppAccessSession PrmAppAccessSession)
        {
            ResponseAppAccessSession ResponseAppAccessSession = new ResponseAppAccessSession();
            new System.Collections.Hashtable();
            try
            {
                System.Collections.Hashtable setting = (System.Collections.Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor commandExecutor = new CommandExecutor((string)setting["ConnectionString"], true);
                List<BO.AppAccessSession> list = new List<BO.AppAccessSession>();
                DataSet ds = new DataSet();
                string[] TableNames = { "ExamMaster", "BranchList", "AppAccess" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                // LoginOTP is sent as a string, so its formatting reaches the procedure exactly as
                // the caller supplied it.
                sp.Add("@OTP", DbType.String, @PrmAppAccessSession.LoginOTP);
                sp.Add("@AppaccessId", DbType.String, @PrmAppAccessSession.AppAccessID);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The procedure name is schema-qualified. Three table names are supplied, but no
                // table is read afterwards.
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "dbo.VerifyOTP", ds, TableNames, sp);
                list = new List<BO.AppAccessSession>();
                List<UserBranch> list2 = new List<UserBranch>();
                List<StaffAppAccessList> list3 = new List<StaffAppAccessList>();
                // Verification outcome comes solely from these output parameters.
                var Rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                var Rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                ResponseAppAccessSession.responseCode = Convert.ToString(Rcode);
                ResponseAppAccessSession.responseMessage = Rmessage;
                ResponseAppAccessSession.responseObject = list;
                return ResponseAppAccessSession;
            }
            catch (Exception ex)
            {
                new System.Diagnostics.StackTrace();

                // Exceptions become code "0" with the exception text and a null responseObject.
                ResponseAppAccessSession = new ResponseAppAccessSession();
                ResponseAppAccessSession.responseCode = "0";
                ResponseAppAccessSession.responseMessage = ex.Message;
                ResponseAppAccessSession.responseObject = null;
                return ResponseAppAccessSession;
            }
        }

        /// <summary>
        /// Fetches staff login OTP rows for a school and Action from
        /// [examptc].[GetLoginOTPforStaff]. It returns them in a ResponseClass&lt;OTP&gt;, which
        /// also carries a record count.
        /// </summary>
        public ResponseClass<OTP> GetLoginOTPforStaff(OTP ObjOTP)
        {
            ResponseClass<OTP> ResponseAppAccessSession = new ResponseClass<OTP>();
            new System.Collections.Hashtable();
            try
            {
                System.Collections.Hashtable setting = (System.Collections.Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor commandExecutor = new CommandExecutor((string)setting["ConnectionString"], true);
                List<OTP> list = new List<OTP>();
                DataSet ds = new DataSet();
                string[] TableNames = { "OTP List" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                // Action and SchoolId are both sent as strings, whatever their types on the OTP
                // object.
                sp.Add("@Action", DbType.String, @ObjOTP.Action);
                sp.Add("@SchoolId", DbType.String, @ObjOTP.SchoolId);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[examptc].[GetLoginOTPforStaff]", ds, TableNames, sp);
                list = new List<OTP>();
                // Rows are mapped only when at least one table with rows came back.
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dataRow in ds.Tables[0].Rows)
                    {
                        // SchoolId is taken from the request and converted to Int32, not read from
                        // the row, so every entry carries the caller's school; a value that cannot
                        // be converted throws and gives code "0". The OTP column goes through
                        // Convert.ToInt32, so if it held the text "0427", LoginOTP would be 427.
                        list.Add(new OTP
                        {
                            SchoolId = Convert.ToInt32(ObjOTP.SchoolId),
                            DateTime = Convert.ToString(dataRow["DateTime"]),
                            UserName = Convert.ToString(dataRow["UserName"]),
                            StaffName = Convert.ToString(dataRow["StaffName"]),
                            StaffId = Convert.ToInt32(dataRow["StaffId"]),
                            MobileNo1 = Convert.ToString(dataRow["MobileNo1"]),
                            ImagePath = Convert.ToString(dataRow["ImagePath"]),
                            LoginOTP = Convert.ToInt32(dataRow["OTP"]),
                        });
                    }
                }
                // Output parameters are read after the rows have been mapped.
                var Rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                var Rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                // This reads table 0 outside the guarded block above. If the procedure returns no
                // table, the indexer throws and the call returns code "0" without a count. An
                // empty table gives recordCount 0.
                ResponseAppAccessSession.recordCount = Convert.ToInt32(ds.Tables[0].Rows.Count);
                ResponseAppAccessSession.responseCode = Convert.ToString(Rcode);
                ResponseAppAccessSession.responseMessage = Rmessage;
                ResponseAppAccessSession.responseObject = list;
                return ResponseAppAccessSession;
            }
            catch (Exception ex)
            {
                new System.Diagnostics.StackTrace();

                // The catch path mirrors the other methods, so recordCount keeps its default value
                // here.
                ResponseAppAccessSession = new ResponseClass<OTP>();
                ResponseAppAccessSession.responseCode = "0";
                ResponseAppAccessSession.responseMessage = ex.Message;
                ResponseAppAccessSession.responseObject = null;
                return ResponseAppAccessSession;
            }
        }
    }
}
