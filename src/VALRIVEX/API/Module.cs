/*
 * Exposes two stored-procedure calls for exam modules. One lists or deletes modules for an exam
 * and maps the returned rows into BO.Module objects; the other adds or updates a single module.
 * Both read the connection string from the application-level "Setting" hashtable and build a SQL
 * Server parameter set that ends with the @Rcode and @Rmessage outputs. Those outputs are copied
 * into a ResponseModule. Any exception is caught and returned as a response with code "0" and the
 * exception message, so callers must check the code rather than expect a throw. Both methods work
 * only on locals, so the shared instance carries no state between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;
using BusinessLayer.CommonClass;
using BusinessLayer.VALRIVEX.BO;
using dal;

namespace BusinessLayer.VALRIVEX.API
{
    public class Module : Common
    {
        private static Module module;
        /// <summary>
        /// Lazily created without locking.
        /// </summary>
        public static Module _getInstance
        {
            get
            {
                if (module == null)
                {
                    module = new Module();
                }
                return module;
            }
        }

        List<BusinessLayer.VALRIVEX.BO.Module> objModuleList { get; set; }
        /// <summary>
        /// Sends Action, ModuleId and ExamID to SP_GETDelExamwiseModuleListNew. The procedure's
        /// codes are always returned, but the list is filled only when exactly one result table
        /// comes back. With zero or several tables the caller gets an empty list together with
        /// whatever code the procedure set.
        /// </summary>
        public ResponseModule GetDelModuleList(BusinessLayer.VALRIVEX.BO.Module objModule)
        {
            try
            {
                // HttpContext.Current and the "Setting" entry must both exist, so this works only
                // inside a web request after application start-up. If either is missing, the
                // dereference throws and the catch below turns it into code "0".
                Hashtable htSetting = (Hashtable)HttpContext.Current.Application["Setting"];

                CommandExecutor cmdExecutor = new CommandExecutor(Convert.ToString(htSetting["ConnectionString"]), true);
                DataSet dsModuleList = new DataSet();
                string[] strTables = { "ModuleMaster" };

                SpParameters SP = new SpParameters(RdbmsType.SqlServer);


                SP.Add("@Action", DbType.String, objModule.Action, ParameterDirection.Input);
                SP.Add("@ModuleId", DbType.Int32, objModule.ModuleId, ParameterDirection.Input);
                SP.Add("@ExamId", DbType.Int32, objModule.ExamID, ParameterDirection.Input);

                // The output values are read only after ExecuteDataSet returns. The initial 0 and
                // "" are placeholders that the procedure overwrites.
                SP.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                SP.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETDelExamwiseModuleListNew", dsModuleList, strTables, SP);

                string rcode = Convert.ToString(SP.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(SP.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.Module> objModuleList = new List<BusinessLayer.VALRIVEX.BO.Module>();
                if (dsModuleList != null)
                {
                    if (dsModuleList.Tables.Count == 1)
                    {

                        foreach (DataRow dr in dsModuleList.Tables[0].Rows)
                        {

                            // The stored number becomes a display label: 2 gives "Question Wise
                            // Time", and every other value, including 0 and 1, gives "Module Wise
                            // Time". The raw number is kept in TimeTypeId so SaveUpdateModule can
                            // send it back unchanged.
                            string TimeTypeName = "Module Wise Time";

                            if (Convert.ToInt32(dr["TimeType"]) == 2)
                            {
                                TimeTypeName = "Question Wise Time";
                            }

                            // Every numeric column goes through Convert.ToInt32, or ToInt16 for
                            // QuestionMark, so a DBNull in any row, or a QuestionMark above 32767,
                            // throws. That sends the whole call to the catch path with no list,
                            // not just the one row skipped.
                            objModuleList.Add(new BusinessLayer.VALRIVEX.BO.Module()
                            {
                                ModuleId = Convert.ToInt32(dr["ModuleID"]),
                                ModuleTitle = Convert.ToString(dr["ModuleTitle"]),
                                TimeType = TimeTypeName,
                                NoOfQuestion = Convert.ToInt32(dr["NoOfQuestion"]),
                                QuestionWiseTime = Convert.ToInt32(dr["QuestionWiseTime"]),
                                ModuleWiseTime = Convert.ToInt32(dr["ModuleWiseTime"]),
                                IsNegativeMarking = Convert.ToInt32(dr["IsNegativeMarking"]),
                                NegativeMarkingPercentage = Convert.ToInt32(dr["NegativeMarkingPercentage"]),
                                ExamName = Convert.ToString(dr["ExamName"]),
                                ModuleType = Convert.ToInt32(dr["ModuleType"]),
                                ModuleTypeName = Convert.ToString(dr["ModuleTypeName"]),
                                QuestionMark = Convert.ToInt16(dr["QuestionMark"]),
                                TimeTypeId= Convert.ToInt32(dr["TimeType"])
                            });
                        }

                    }
                }
                ResponseModule response = new ResponseModule();
                response.responseCode = rcode;
                response.responseMessage = rmessage;
                response.responseObject = objModuleList;
                return response;
            }
            catch (Exception ex)
            {
                // On failure responseObject is null, not an empty list, so callers must null-check
                // it before iterating.
                StackTrace trace = new StackTrace();
                ResponseModule response = new ResponseModule();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }
        }
        public ResponseModule SaveUpdateModule(BusinessLayer.VALRIVEX.BO.Module objModule)
        {
            ResponseModule response = null;
            try
            {
                Hashtable htSetting = (Hashtable)HttpContext.Current.Application["Setting"];

                CommandExecutor cmdExecutor = new CommandExecutor(Convert.ToString(htSetting["ConnectionString"]), true);
                DataSet dsSettingDetail = new DataSet();
                string[] strTables = { "ExamMaster" };

                SpParameters SP = new SpParameters(RdbmsType.SqlServer);

                SP.Add("@ModuleId", DbType.Int32, objModule.ModuleId, ParameterDirection.Input);
                SP.Add("@ModuleTitle", DbType.String, objModule.ModuleTitle, ParameterDirection.Input);
                SP.Add("@ExamID", DbType.Int32, objModule.ExamID, ParameterDirection.Input);
                SP.Add("@NoOfQuestion", DbType.Int32, objModule.NoOfQuestion, ParameterDirection.Input);
                SP.Add("@QuestionMark", DbType.Int32, objModule.QuestionMark, ParameterDirection.Input);
                // TimeType holds the display name in the list, so the number goes from TimeTypeId.
                SP.Add("@TimeType", DbType.Int32, objModule.TimeTypeId, ParameterDirection.Input);
                SP.Add("@QuestionWiseTime", DbType.Int32, objModule.QuestionWiseTime, ParameterDirection.Input);
                SP.Add("@ModuleWiseTime", DbType.Int32, objModule.ModuleWiseTime, ParameterDirection.Input);
                SP.Add("@IsNegativeMarking", DbType.Int32, objModule.IsNegativeMarking, ParameterDirection.Input);
                SP.Add("@NegativeMarkingPercentage", DbType.Int32, objModule.NegativeMarkingPercentage, ParameterDirection.Input);
                SP.Add("@ModuleType", DbType.Int32, objModule.ModuleType, ParameterDirection.Input);
                SP.Add("@InsertedUserID", DbType.Int32, objModule.InsertedUserID, ParameterDirection.Input);
                // The client address is taken from the current request at call time, so this
                // method also needs a live HttpContext.
                SP.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                SP.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                SP.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SP_AddUpdateModuleNew", SP);

                string rcode = Convert.ToString(SP.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(SP.GetOutputParamValue("@Rmessage"));

                response = new ResponseModule();
                response.responseCode = rcode;
                response.responseMessage = rmessage;
                response.responseObject = null;
            }
            catch (Exception ex)
            {
                // Exceptions from the parameter building, the database call or the settings lookup
                // all end here with code "0" and the exception text.
                response = new ResponseModule();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }
            return response;
        }
    }
}
