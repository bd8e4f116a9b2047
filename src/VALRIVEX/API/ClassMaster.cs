/*
 * Serves class records through three stored procedures behind a lazily created shared instance: a
 * list-or-delete call driven by an action code, a save that returns the id written back, and a
 * bulk import that sends rows as a table-valued parameter. Every method reads the connection
 * string from the "Setting" hashtable in the current HTTP application state. It then runs its
 * procedure through CommandExecutor and copies @Rcode and @Rmessage into a ResponseClassMaster.
 * Exceptions do not leave a method; they become code "0" with the exception message and a null
 * responseObject.
 */
using System;
using System.Data;
using System.Collections;
using System.Diagnostics;
using BusinessLayer.VALRIVEX.BO;
using dal;
using System.Web;
using System.Collections.Generic;
using BusinessLayer.SuperAdmin.BO;
using BusinessLayer.CommonClass;

namespace BusinessLayer.VALRIVEX.API
{
    public class ClassMaster
    {
        /// <summary>
        /// Stays null until _getInstance is first read, then is shared for the app domain.
        /// </summary>
        static ClassMaster classmaster;
        /// <summary>
        /// Returns one instance, creating it on first read; the methods keep no state between
        /// calls, so sharing it only saves construction.
        /// </summary>
        public static ClassMaster _getInstance
        {
            get
            {
                if(classmaster == null)
                {
                    classmaster = new ClassMaster();
                }
                return classmaster;
            }
        }
      
        /// <summary>
        /// Not filled by the methods, which build and return their own list on each call.
        /// </summary>
        private List<BusinessLayer.VALRIVEX.BO.ClassMaster> objClassList { get; set; }
        public ResponseClassMaster GetDeleteClassMasterList(BusinessLayer.VALRIVEX.BO.ClassMaster objClassMaster)
        {
            try
            {
                Hashtable Client = new Hashtable();
                // Throws when there is no current HTTP context or the "Setting" hashtable lacks
                // "ConnectionString"; the catch then reports the exception message with code "0".
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // The DataSet and table name are handed to ExecuteDataSet; the mapping below reads
                // Tables[0] by index, so this name does not decide which rows are read.
                DataSet masterdataset = new DataSet();
                string[] masterTable = new string[] { "AppAccess" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@Action", System.Data.DbType.String, objClassMaster.Action, System.Data.ParameterDirection.Input);
                parameters.Add("@ClassId", System.Data.DbType.Int32, objClassMaster.ClassId, System.Data.ParameterDirection.Input);
                // The conditional gives the same value on both branches: 0 stays 0 and any other
                // id passes unchanged, so an unset BranchId, SchoolId or InsertedUserID reaches
                // the procedure as 0.
                parameters.Add("@BranchId", System.Data.DbType.Int32, objClassMaster.BranchId == 0 ? 0 : objClassMaster.BranchId, System.Data.ParameterDirection.Input);
                parameters.Add("@SchoolId", System.Data.DbType.Int32, objClassMaster.SchoolId == 0 ? 0 : objClassMaster.SchoolId, System.Data.ParameterDirection.Input);
                parameters.Add("@InsertedUserID", System.Data.DbType.Int32, objClassMaster.InsertedUserID == 0 ? 0 : objClassMaster.InsertedUserID, System.Data.ParameterDirection.Input);
                parameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                parameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                #region Connection to Database and Execute SP
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETDelClassList", masterdataset, masterTable, parameters);
                string ResponseCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                #endregion
                List<BO.ClassMaster> objClassList = new List<BO.ClassMaster>();
                // Rows are mapped only when exactly one table comes back; zero tables or two or
                // more leave the list empty while the output code and message are still returned.
                if (masterdataset != null && masterdataset.Tables.Count == 1)
                {
                    foreach (DataRow dr in masterdataset.Tables[0].Rows)
                    {
                        // No DBNull checks, so a null in any of the integer columns throws and the
                        // caller gets the error response instead of a partial list; null text
                        // columns become empty strings.
                        objClassList.Add(new BusinessLayer.VALRIVEX.BO.ClassMaster()
                        {
                            ClassId = Convert.ToInt32(dr["ClassMasterId"]),
                            ClassName = Convert.ToString(dr["ClassMasterName"]),
                            ClassCode = Convert.ToString(dr["ClassMasterCode"]),
                            BranchId = Convert.ToInt32(dr["BranchMasterId"]),
                            BranchName = Convert.ToString(dr["BranchName"]),
                            SchoolId = Convert.ToInt32(dr["SchoolId"]),
                            SchoolName = Convert.ToString(dr["SchoolName"]),
                            IsActive = Convert.ToInt32(dr["IsActive"])
                        });
                    }
                }
                // Success returns the procedure's code and message with the list, which may be
                // empty.
                return new ResponseClassMaster()
                {
                    responseCode = ResponseCode,
                    responseMessage = ResponseMessage,
                    responseObject = objClassList
                };
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                // On any failure responseObject is null, not an empty list, which lets callers
                // tell an error from an empty result besides checking the code.
                return new ResponseClassMaster()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }
        public ResponseClassMaster SaveUpdateClass(BusinessLayer.VALRIVEX.BO.ClassMaster objClassMaster)
        {
            ResponseClassMaster objResponse = null;
            try
            {
                Hashtable Client = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet masterdataset = new DataSet();
                string[] masterTable = new string[] { "ClassMasterMaster" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@ClassId", System.Data.DbType.Int32, objClassMaster.ClassId, System.Data.ParameterDirection.InputOutput);
                parameters.Add("@ClassName", System.Data.DbType.String, objClassMaster.ClassName, System.Data.ParameterDirection.Input);
                parameters.Add("@ClassCode", System.Data.DbType.String, objClassMaster.ClassCode, System.Data.ParameterDirection.Input);
                parameters.Add("@BranchId", System.Data.DbType.Int32, objClassMaster.BranchId, System.Data.ParameterDirection.Input);
                parameters.Add("@InsertedUserID", System.Data.DbType.String, objClassMaster.InsertedUserID, System.Data.ParameterDirection.Input);
                parameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                parameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                parameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                #region Connection to Database and Execute SP
                // Runs without reading results; the outcome is carried entirely by the three
                // output parameters.
                cmd.ExecuteDBQuery(CommandType.StoredProcedure, "SP_AddUpdateClass", parameters);
                string ResponseCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                string ClassId = Convert.ToString(parameters.GetOutputParamValue("@ClassId"));
                #endregion
                List<BO.ClassMaster> objClassList = new List<BO.ClassMaster>();
                // If @ClassId comes back null the string is empty and Convert.ToInt32 throws,
                // turning a completed procedure run into a code "0" response.
                objClassList.Add(new BO.ClassMaster() { ClassId = Convert.ToInt32(ClassId) });
                objResponse = new ResponseClassMaster();
                objResponse.responseCode = ResponseCode;
                objResponse.responseMessage = ResponseMessage;
                objResponse.responseObject = objClassList;
            }
            catch (Exception ex)
            {
                objResponse = new ResponseClassMaster();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }
        
        /// <summary>
        /// Bulk import: each entry in lstExcel becomes one row of a DataTable passed as a
        /// structured parameter, so the procedure receives all classes in a single call.
        /// </summary>
        public ResponseClassMaster ImportClass(BusinessLayer.VALRIVEX.BO.ClassMaster objClass)
        {
            ResponseClassMaster objResponse = null;
            try
            {
                Hashtable Client = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet masterdataset = new DataSet();
                string[] masterTable = new string[] { "Question" };

                // Rows are added by position, so the columns must stay in this order (code, name,
                // branch) to line up with the three values passed to Rows.Add below.
                DataTable excelExport = new DataTable();
                excelExport.Columns.Add("ClassMasterCode");
                excelExport.Columns.Add("ClassMasterName");
                // Branch is declared so the table shape matches the procedure's table type; each
                // row carries the caller's BranchId, the branch the classes are imported into.
                excelExport.Columns.Add("Branch");

                // An empty lstExcel sends a table with no rows; a null lstExcel throws in the
                // foreach and returns the error response.
                foreach (var item in objClass.lstExcel)
                {
                    // Three items imported with BranchId 5, for example, give three rows that each
                    // end in 5, whatever branch the items themselves might carry.
                    excelExport.Rows.Add(item.ClassMasterCode, item.ClassMasterName, objClass.BranchId);
                }
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                // AddSQL with SqlDbType.Structured passes the DataTable as a SQL Server
                // table-valued parameter.
                parameters.AddSQL("@lstExcel", SqlDbType.Structured, excelExport, ParameterDirection.Input);
                parameters.Add("@InsertedUserID", System.Data.DbType.String, objClass.InsertedUserID, System.Data.ParameterDirection.Input);
                parameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                parameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                parameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                #region Connection to Database and Execute SP
                cmd.ExecuteDBQuery(CommandType.StoredProcedure, "sp_ImportClass", parameters);
                string ResponseCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                string ClassId = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                #endregion
                List<BO.ClassMaster> objClassList = new List<BO.ClassMaster>();
                objClassList.Add(new BO.ClassMaster() { ClassId = Convert.ToInt32(ClassId) });
                objResponse = new ResponseClassMaster();
                objResponse.responseCode = ResponseCode;
                objResponse.responseMessage = ResponseMessage;
                objResponse.responseObject = objClassList;
            }
            catch (Exception ex)
            {
                objResponse = new ResponseClassMaster();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }
        
        
    }
}
