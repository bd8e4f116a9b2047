/*
 * Wraps a set of SQL Server stored procedures for packages, their class and exam details, and user
 * purchases. Each procedure sits behind one public method on a shared instance. Every method
 * follows the same path: read the application-wide settings table from the current HTTP context,
 * build a CommandExecutor on its ConnectionString, fill SpParameters with inputs plus the @Rcode
 * and @Rmessage outputs, run the procedure, then copy both outputs into a BO.ResponsePackage.
 * Methods that call ExecuteDataSet also map each row of a single returned table into BO.Package
 * objects. Any exception becomes a response with code "0", the exception message and a null object
 * instead of propagating.
 */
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
    /// <summary>
    /// Each method builds its own executor, parameters and result list, so the calls need no set
    /// order and each one stands alone against the database.
    /// </summary>
    public class Package
    {
        /// <summary>
        /// Backing field for the shared instance; it stays null until _getInstance is first read.
        /// </summary>
        private static Package package;
        /// <summary>
        /// Creates the instance on the first read and hands back that same object on every later
        /// read.
        /// </summary>
        public static Package _getInstance
        {
            get
            {
                if (package == null)
                {
                    package = new Package();
                }
                return package;
            }
        }
        /// <summary>
        /// Several methods below declare a local list with this same name, so inside those methods
        /// the name refers to the local, not to this property.
        /// </summary>
        List<BO.Package> objPackageList { get; set; }
        /// <summary>
        /// Runs SP_GETDelPackageList with the caller's action and package id and returns the
        /// package rows it yields. The action string is forwarded unchanged, so its meaning is
        /// defined by the procedure, not here.
        /// </summary>
        public BO.ResponsePackage GetDelPackageList(BO.Package objPackage, BO.Common objCommon)
        {
            try
            {
                // The settings table lives in Application state under "Setting". If
                // HttpContext.Current is null or the ConnectionString key is missing, this line or
                // the next throws inside the try, and the method returns code "0" with that
                // exception's message.
                Hashtable Settings = (Hashtable)HttpContext.Current.Application["Setting"];
                // A new executor is built on every call and nothing is cached between calls, so a
                // changed connection string in the settings table takes effect on the next call.
                CommandExecutor CE = new CommandExecutor(Settings["ConnectionString"].ToString(), true);
                DataSet DS = new DataSet();
                string[] TableNames = { "AppAccess" };

                // The output parameters start with placeholder values, 0 and an empty string;
                // their real values are read back only after the procedure has run.
                SpParameters pms = new SpParameters(RdbmsType.SqlServer);
                pms.Add("@Action", DbType.String, objCommon.Action, ParameterDirection.Input);
                pms.Add("@PackageMasterId", DbType.Int32, objPackage.PackageId, ParameterDirection.Input);
                pms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                pms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The rows are read below by index from DS.Tables[0], not by the name given in
                // TableNames.
                CE.ExecuteDataSet(
               System.Data.CommandType.StoredProcedure,
               "SP_GETDelPackageList",
               DS, TableNames,
                 pms
               );
                // Convert.ToString turns a null output into an empty string, so responseCode is
                // never null here; it holds, as text, whatever code the procedure set.
                String responseCode = Convert.ToString(pms.GetOutputParamValue("@Rcode"));
                String responseMessage = Convert.ToString(pms.GetOutputParamValue("@Rmessage"));
                List<BO.Package> objPackageList = new List<BO.Package>();
                // Rows are mapped only when exactly one table came back. With zero result sets, or
                // two or more, the list stays empty while the procedure's code and message are
                // still returned.
                if (DS != null && DS.Tables.Count == 1)
                {
                    foreach (DataRow dr in DS.Tables[0].Rows)
                    {
                        // Convert.ToInt32 and Convert.ToDecimal throw on a DBNull cell, so one
                        // null in any numeric column sends the whole call to the catch block and
                        // no rows are returned. Convert.ToString maps DBNull to an empty string
                        // instead. IsActive and IsFinalize are read as integers, not booleans.
                        BO.Package bOPackage = new BO.Package()
                        {
                            PackageId = Convert.ToInt32(dr["PackageMasterID"]),
                            PackageName = Convert.ToString(dr["PackageName"]),
                            PackageCode = Convert.ToString(dr["PackageCode"]),
                            ValidityInDays = Convert.ToInt32(dr["ValidityInDays"]),
                            PackageCost = Convert.ToDecimal(dr["Cost"]),
                            NoOfExam = Convert.ToInt32(dr["NoOfExam"]),
                            NoOfClass = Convert.ToInt32(dr["NoOfClass"]),
                            Description = Convert.ToString(dr["Description"]),
                            IsActive = Convert.ToInt32(dr["IsActive"]),
                            IsFinalize = Convert.ToInt32(dr["IsFinalize"])
                        };
                        objPackageList.Add(bOPackage);
                    }
                }
                // On success the list is returned even when empty, so a caller gets an empty list,
                // not null, when the procedure found no rows.
                BO.ResponsePackage response = new BO.ResponsePackage()
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objPackageList,
                };
                return response;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Every failure is reported as code "0" with the raw exception message, whether it
                // came from the settings, the database or row mapping. A caller checking only
                // responseCode cannot tell this apart from a procedure that itself set @Rcode to
                // 0.
                BO.ResponsePackage errResponse = new BO.ResponsePackage()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null,
                };
                return errResponse;
            }
        }

        public BO.ResponsePackage SaveUpdatePackage(BO.Package objPackage, BO.Common objCommon)
        {
            BO.ResponsePackage response = null; // Initialize null to handle exception
            try
            {
                // Retrieve settings from the HttpContext
                Hashtable Settings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor CE = new CommandExecutor(Settings["ConnectionString"].ToString(), true);
                DataSet DS = new DataSet();
                string[] TableNames = { "PackageMaster" };

                // Add parameters to the stored procedure
                SpParameters pms = new SpParameters(RdbmsType.SqlServer);
                // Sent as InputOutput so the procedure both receives the caller's id and can write
                // an id back; that value is read after the call.
                pms.Add("@PackageMasterId", DbType.Int32, objPackage.PackageId, ParameterDirection.InputOutput);
                pms.Add("@PackageName", DbType.String, objPackage.PackageName, ParameterDirection.Input);
                pms.Add("@PackageCode", DbType.String, objPackage.PackageCode, ParameterDirection.Input);
                pms.Add("@ValidityInDays", DbType.Int32, objPackage.ValidityInDays, ParameterDirection.Input);
                pms.Add("@PackageCost", DbType.Decimal, objPackage.PackageCost, ParameterDirection.Input);
                pms.Add("@Description", DbType.String, objPackage.Description, ParameterDirection.Input);
                pms.Add("@NoOfClass", DbType.Decimal, objPackage.NoOfClass, ParameterDirection.Input);
                pms.Add("@NoOfExam", DbType.Decimal, objPackage.NoOfExam, ParameterDirection.Input);
                // The audit user comes from objCommon, not objPackage. The client address is
                // looked up at call time through CommonMethods.GetIPAddress.
                pms.Add("@InsertedUserID", DbType.Int32, objCommon.InsertedUserID, ParameterDirection.Input);
                pms.Add("@IPAddress", DbType.String, CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                pms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                pms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Execute the stored procedure
                CE.ExecuteDBQuery(
                    CommandType.StoredProcedure,
                    "SP_AddUpdatePackage",
                    pms
                );

                // Retrieve execution results
                string responseCode = Convert.ToString(pms.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(pms.GetOutputParamValue("@Rmessage"));
                // The returned id goes through Convert.ToString first, and a null output becomes
                // an empty string. Convert.ToInt32 on an empty string throws FormatException, so
                // the method would then report code "0" even though the procedure has already run.
                string PackageIdOut = Convert.ToString(pms.GetOutputParamValue("@PackageMasterId"));

                List<BO.Package> objPackageList = new List<BO.Package>();
                // The response wraps a one-item list holding only PackageId. Every other field of
                // that package is left at its default and is not reread from the database.
                objPackageList.Add(new BO.Package()
                {
                    PackageId = Convert.ToInt32(PackageIdOut),
                });

                response = new BO.ResponsePackage()
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objPackageList,
                };
            }
            catch (Exception ex)
            {
                // Handle exceptions and return a structured error response
                response = new BO.ResponsePackage()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null,
                };
                // Both the catch and the normal path leave a complete response in the variable, so
                // returning here or at the end gives the same shape of result.
                return response;
            }
            return response;
        }


        /// <summary>
        /// Sends an action, a package id, a detail type id and a list of class or exam ids in one
        /// string to SP_AssignUnAssignPackageDetail. It returns only the procedure's code and
        /// message.
        /// </summary>
        public BO.ResponsePackage AssignUnAssignPackageDetail(BO.Package objPackage, BO.Common objCommon)
        {
            BO.ResponsePackage response = null; // Initialize null to handle exception
            try
            {
                // Retrieve settings from the HttpContext
                Hashtable Settings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor CE = new CommandExecutor(Settings["ConnectionString"].ToString(), true);
                DataSet DS = new DataSet();
                string[] TableNames = { "ClassPackageAssignment" };

                // Add parameters to the stored procedure
                SpParameters pms = new SpParameters(RdbmsType.SqlServer);
                pms.Add("@Action", DbType.String, objCommon.Action, ParameterDirection.Input);
                pms.Add("@PackageId", DbType.Int32, objPackage.PackageId, ParameterDirection.Input);
                pms.Add("@DetailType", DbType.Int32, objPackage.DetailTypeId, ParameterDirection.Input);
                // The whole id list travels as a single string parameter. Splitting it and
                // matching it to DetailTypeId is left to the procedure, so its format must match
                // what that procedure parses.
                pms.Add("@ClassOrExamIdList", DbType.String, objPackage.ClassOrExamIdList, ParameterDirection.Input);
                pms.Add("@InsertedUserID", DbType.Int32, objCommon.InsertedUserID, ParameterDirection.Input);
                pms.Add("@IPAddress", DbType.String, CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                pms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                pms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Execute the stored procedure
                CE.ExecuteDBQuery(
                    CommandType.StoredProcedure,
                    "SP_AssignUnAssignPackageDetail",
                    pms
                );

                // Retrieve execution results
                string responseCode = Convert.ToString(pms.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(pms.GetOutputParamValue("@Rmessage"));

                // responseObject is null on success as well as on failure, so callers must use
                // responseCode, not the object, to see the outcome.
                response = new BO.ResponsePackage()
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = null,
                };
            }
            catch (Exception ex)
            {
                // Handle exceptions and return a structured error response
                response = new BO.ResponsePackage()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null,
                };
                return response;
            }
            return response;
        }

        /// <summary>
        /// Passes the action and package id to SP_GetExamForPackage and returns each row as a
        /// BO.Package in which only ExamId and ExamName are filled in; every other field stays at
        /// its default.
        /// </summary>
        public BO.ResponsePackage GetExamListForPackage(BO.Package objPackage, BO.Common objCommon)
        {
            try
            {
                Hashtable Settings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor CE = new CommandExecutor(Settings["ConnectionString"].ToString(), true);
                DataSet DS = new DataSet();
                // As in GetDelPackageList, rows are read from DS.Tables[0] by index, so this table
                // name does not affect the mapping below.
                string[] TableNames = { "AppAccess" };

                SpParameters pms = new SpParameters(RdbmsType.SqlServer);
                pms.Add("@Action", DbType.String, objCommon.Action, ParameterDirection.Input);
                pms.Add("@PackageMasterId", DbType.Int32, objPackage.PackageId, ParameterDirection.Input);
                pms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                pms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                CE.ExecuteDataSet(
               System.Data.CommandType.StoredProcedure,
               "SP_GetExamForPackage",
               DS, TableNames,
                 pms
               );
                String responseCode = Convert.ToString(pms.GetOutputParamValue("@Rcode"));
                String responseMessage = Convert.ToString(pms.GetOutputParamValue("@Rmessage"));
                List<BO.Package> objPackageList = new List<BO.Package>();
                // The same single-table rule applies: any other number of result sets yields an
                // empty list alongside the procedure's code and message.
                if (DS != null && DS.Tables.Count == 1)
                {
                    foreach (DataRow dr in DS.Tables[0].Rows)
                    {
                        // A DBNull ExamId throws in Convert.ToInt32 and turns the whole call into
                        // code "0". A DBNull ExamName becomes an empty string.
                        BO.Package bOPackage = new BO.Package()
                        {
                            ExamId = Convert.ToInt32(dr["ExamId"]),
                            ExamName = Convert.ToString(dr["ExamName"])
                        };
                        objPackageList.Add(bOPackage);
                    }
                }
                BO.ResponsePackage response = new BO.ResponsePackage()
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objPackageList,
                };
                return response;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                BO.ResponsePackage errResponse = new BO.ResponsePackage()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null,
                };
                return errResponse;
            }
        }


        /// <summary>
        /// Passes action, package id and detail id to SP_GetDelPackageDetail and maps any rows it
        /// returns into detail objects that carry both class and exam columns.
        /// </summary>
        public BO.ResponsePackage GetDelPackageDetail(BO.Package objPackage, BO.Common objCommon)
        {
            try
            {
                Hashtable Settings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor CE = new CommandExecutor(Settings["ConnectionString"].ToString(), true);
                DataSet DS = new DataSet();
                string[] TableNames = { "PackageDetail" };

                SpParameters pms = new SpParameters(RdbmsType.SqlServer);
                pms.Add("@Action", DbType.String, objCommon.Action, ParameterDirection.Input);
                pms.Add("@PackageMasterId", DbType.Int32, objPackage.PackageId, ParameterDirection.Input);
                pms.Add("@PackageDetailId", DbType.Int32, objPackage.PackageDetailId, ParameterDirection.Input);
                pms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                pms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                CE.ExecuteDataSet(
               System.Data.CommandType.StoredProcedure,
               "SP_GetDelPackageDetail",
               DS, TableNames,
                 pms
               );
                String responseCode = Convert.ToString(pms.GetOutputParamValue("@Rcode"));
                String responseMessage = Convert.ToString(pms.GetOutputParamValue("@Rmessage"));
                List<BO.Package> objPackageList = new List<BO.Package>();
                if (DS != null && DS.Tables.Count == 1)
                {
                    foreach (DataRow dr in DS.Tables[0].Rows)
                    {
                        // ExamId, ClassId, DetailTypeId, PackageDetailId and PackageId all go
                        // through Convert.ToInt32. The procedure must therefore supply non-null
                        // values for every one of them on every row, or the call fails with code
                        // "0".
                        BO.Package bOPackage = new BO.Package()
                        {
                            PackageDetailId = Convert.ToInt32(dr["PackageDetailId"]),
                            DetailTypeId = Convert.ToInt32(dr["DetailTypeId"]),
                            DetailType = Convert.ToString(dr["DetailType"]),
                            ExamName = Convert.ToString(dr["ExamName"]),
                            ExamId = Convert.ToInt32(dr["ExamId"]),
                            ClassName = Convert.ToString(dr["ClassName"]),
                            ClassId = Convert.ToInt32(dr["ClassId"]),
                            PackageId = Convert.ToInt32(dr["PackageId"])
                        };
                        objPackageList.Add(bOPackage);
                    }
                }
                BO.ResponsePackage response = new BO.ResponsePackage()
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objPackageList,
                };
                return response;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                BO.ResponsePackage errResponse = new BO.ResponsePackage()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null,
                };
                return errResponse;
            }
        }

        /// <summary>
        /// The action, user id and package id all come from objPackage, with no BO.Common argument.
        /// Each row returned by SP_GETAssignDelPackageListForUser becomes a package whose class and
        /// exam names arrive as single strings.
        /// </summary>
        public BO.ResponsePackage GetAssignDelPackageListForUser(BO.Package objPackage)
        {
            try
            {
                Hashtable Settings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor CE = new CommandExecutor(Settings["ConnectionString"].ToString(), true);
                DataSet DS = new DataSet();
                string[] TableNames = { "PackageDetail" };

                SpParameters pms = new SpParameters(RdbmsType.SqlServer);
                pms.Add("@Action", DbType.String, objPackage.Action, ParameterDirection.Input);
                pms.Add("@UserId", DbType.Int32, objPackage.UserId, ParameterDirection.Input);
                pms.Add("@PackageMasterId", DbType.Int32, objPackage.PackageId, ParameterDirection.Input);
                pms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                pms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                CE.ExecuteDataSet(
               System.Data.CommandType.StoredProcedure,
               "SP_GETAssignDelPackageListForUser",
               DS, TableNames,
                 pms
               );
                String responseCode = Convert.ToString(pms.GetOutputParamValue("@Rcode"));
                String responseMessage = Convert.ToString(pms.GetOutputParamValue("@Rmessage"));
                List<BO.Package> objPackageList = new List<BO.Package>();
                if (DS != null && DS.Tables.Count == 1)
                {
                    foreach (DataRow dr in DS.Tables[0].Rows)
                    {
                        // Unlike GetDelPackageList, this reads the id from column PackageMasterId
                        // and adds ClassListName and ExamListName. NoOfExam, NoOfClass, IsActive
                        // and IsFinalize are not read and stay at their defaults.
                        BO.Package bOPackage = new BO.Package()
                        {
                            PackageId = Convert.ToInt32(dr["PackageMasterId"]),
                            PackageName = Convert.ToString(dr["PackageName"]),
                            PackageCode = Convert.ToString(dr["PackageCode"]),
                            ValidityInDays = Convert.ToInt32(dr["ValidityInDays"]),
                            PackageCost = Convert.ToDecimal(dr["Cost"]),
                            Description = Convert.ToString(dr["Description"]),
                            ClassListName = Convert.ToString(dr["ClassListName"]),
                            ExamListName = Convert.ToString(dr["ExamListName"])
                        };
                        objPackageList.Add(bOPackage);
                    }
                }
                BO.ResponsePackage response = new BO.ResponsePackage()
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objPackageList,
                };
                return response;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                BO.ResponsePackage errResponse = new BO.ResponsePackage()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null,
                };
                return errResponse;
            }
        }


        /// <summary>
        /// Takes the same inputs as GetAssignDelPackageListForUser but calls
        /// SP_GETAssignedPackageListForUser, whose rows also carry a start date and an expiry date.
        /// </summary>
        public BO.ResponsePackage GETAssignedPackageListForUser(BO.Package objPackage)
        {
            try
            {
                Hashtable Settings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor CE = new CommandExecutor(Settings["ConnectionString"].ToString(), true);
                DataSet DS = new DataSet();
                string[] TableNames = { "PackageDetail" };

                SpParameters pms = new SpParameters(RdbmsType.SqlServer);
                pms.Add("@Action", DbType.String, objPackage.Action, ParameterDirection.Input);
                pms.Add("@UserId", DbType.Int32, objPackage.UserId, ParameterDirection.Input);
                pms.Add("@PackageMasterId", DbType.Int32, objPackage.PackageId, ParameterDirection.Input);
                pms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                pms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                CE.ExecuteDataSet(
               System.Data.CommandType.StoredProcedure,
               "SP_GETAssignedPackageListForUser",
               DS, TableNames,
                 pms
               );
                String responseCode = Convert.ToString(pms.GetOutputParamValue("@Rcode"));
                String responseMessage = Convert.ToString(pms.GetOutputParamValue("@Rmessage"));
                List<BO.Package> objPackageList = new List<BO.Package>();
                if (DS != null && DS.Tables.Count == 1)
                {
                    foreach (DataRow dr in DS.Tables[0].Rows)
                    {
                        BO.Package bOPackage = new BO.Package()
                        {
                            PackageId = Convert.ToInt32(dr["PackageMasterId"]),
                            PackageName = Convert.ToString(dr["PackageName"]),
                            PackageCode = Convert.ToString(dr["PackageCode"]),
                            StartDate = Convert.ToDateTime(dr["StartDate"]).ToString("dd-MM-yyyy"),
                            ExpireDate = Convert.ToDateTime(dr["ExpireDate"]).ToString("dd-MM-yyyy"),
                            ValidityInDays = Convert.ToInt32(dr["ValidityInDays"]),
                            PackageCost = Convert.ToDecimal(dr["Cost"]),
                            Description = Convert.ToString(dr["Description"]),
                            ClassListName = Convert.ToString(dr["ClassListName"]),
                            ExamListName = Convert.ToString(dr["ExamListName"])
                        };
                        objPackageList.Add(bOPackage);
                    }
                }
                BO.ResponsePackage response = new BO.ResponsePackage()
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objPackageList,
                };
                return response;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                BO.ResponsePackage errResponse = new BO.ResponsePackage()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null,
                };
                return errResponse;
            }
        }

        /// <summary>
        /// Sends the action, package id, user id, audit user and client address to
        /// SP_PurchaseDropPackageByUser and returns only its code and message. All inputs come from
        /// objPackage, including InsertedUserID, unlike SaveUpdatePackage, which takes that value
        /// from objCommon.
        /// </summary>
        public BO.ResponsePackage PurchaseDropPackageByUser(BO.Package objPackage)
        {
            BO.ResponsePackage response = null; // Initialize null to handle exception
            try
            {
                // Retrieve settings from the HttpContext
                Hashtable Settings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor CE = new CommandExecutor(Settings["ConnectionString"].ToString(), true);
                DataSet DS = new DataSet();
                string[] TableNames = { "UserPackageAssignment" };

                // Add parameters to the stored procedure
                SpParameters pms = new SpParameters(RdbmsType.SqlServer);
                // The action is forwarded unchanged, so what happens to this user and package pair
                // is defined by the procedure.
                pms.Add("@Action", DbType.String, objPackage.Action, ParameterDirection.Input);
                pms.Add("@PackageId", DbType.Int32, objPackage.PackageId, ParameterDirection.Input);
                pms.Add("@UserId", DbType.Int32, objPackage.UserId, ParameterDirection.Input);
                pms.Add("@InsertedUserID", DbType.Int32, objPackage.InsertedUserID, ParameterDirection.Input);
                pms.Add("@IPAddress", DbType.String, CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                pms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                pms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Execute the stored procedure
                CE.ExecuteDBQuery(
                    CommandType.StoredProcedure,
                    "SP_PurchaseDropPackageByUser",
                    pms
                );

                // Retrieve execution results
                string responseCode = Convert.ToString(pms.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(pms.GetOutputParamValue("@Rmessage"));
                
                // No rows or ids come back from this call, so responseObject stays null on both
                // success and failure; responseCode is the only signal of the outcome.
                response = new BO.ResponsePackage()
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = null,
                };
            }
            catch (Exception ex)
            {
                // Handle exceptions and return a structured error response
                response = new BO.ResponsePackage()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null,
                };
                return response;
            }
            return response;
        }
    }
}
