/*
 * Reads and saves business relation records through SQL Server stored procedures and returns each
 * result as a ResponseBusinessRelation. The three read methods fill a DataSet and map its rows
 * into BO.BusinessRelation objects. SaveUpdateStudentBR runs a non-query procedure and returns
 * only the resulting id. Each call builds its own CommandExecutor from the connection string in
 * the application's "Setting" hashtable. It also passes @Rcode and @Rmessage output parameters and
 * copies them into the response. Exceptions never reach the caller; they come back as responseCode
 * "0" with the exception message and a null responseObject.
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
using static BusinessLayer.VALRIVEX.BO.BusinessRelation;
using static BusinessLayer.VALRIVEX.BO.Student;

namespace BusinessLayer.VALRIVEX.API
{
    public class BusinessRelation : Common
    {
        #region singleton
        private static BusinessRelation businessrelation;
        /// <summary>
        /// Lazily created shared instance: the first read builds one BusinessRelation and every
        /// later read returns that same object. The methods keep nothing between calls, so sharing
        /// it carries no per-call data.
        /// </summary>
        public static BusinessRelation _getInstance
        {
            get
            {
                if (businessrelation == null)
                {
                    businessrelation = new BusinessRelation();
                }
                return businessrelation;
            }
        }
        #endregion

        /// <summary>
        /// Not filled by the methods, which build and return their own list on each call.
        /// </summary>
        private List<BusinessLayer.VALRIVEX.BO.BusinessRelation> objBusinessRelationList { get; set; }

        public BusinessLayer.VALRIVEX.BO.ResponseBusinessRelation GetDeleteBRList(BusinessLayer.VALRIVEX.BO.BusinessRelation objBusinessRelation, BusinessLayer.VALRIVEX.BO.Common objCommon)
        {
            try
            {
                Hashtable ht = new Hashtable();
                // The connection string is looked up through HttpContext.Current, so this only
                // works inside an ASP.NET request. Outside one, HttpContext.Current is null and
                // the resulting exception is turned into a code "0" response by the catch below.
                CommandExecutor objExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                // The procedure's single result set is loaded under this table name, and the
                // mapping below reads it back as ds.Tables[0].
                string[] TableNames = { "BusinessRelation" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // objCommon.Action is sent as @Action, so the rows the procedure returns depend on
                // the caller's action value as well as on BRId.
                objSpParameters.Add("@Action", DbType.String, objCommon.Action, ParameterDirection.Input);
                objSpParameters.Add("@BRId", DbType.Int32, objBusinessRelation.BRId, ParameterDirection.Input);
                // The initial values 0 and "" only give the output parameters a type and a
                // starting value. The procedure's own values are read back right after execution.
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETDelBRList", ds, TableNames, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.VALRIVEX.BO.BusinessRelation> objBusinessRelationList = new List<BusinessLayer.VALRIVEX.BO.BusinessRelation>();
                // Rows are mapped only when exactly one table came back. If the procedure returns
                // no table, or more than one, the response still carries its code and message but
                // with an empty list.
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Convert.ToInt32 throws on a DBNull column, so a NULL BRId, BRTypeId or
                        // IsActive aborts the whole call into the catch branch. Text columns that
                        // are NULL become empty strings. BRType receives the BRTypeName column,
                        // the display name, while the numeric id goes to BRTypeId.
                        objBusinessRelationList.Add(new BusinessLayer.VALRIVEX.BO.BusinessRelation
                        {
                            BRId = Convert.ToInt32(dr["BRId"]),
                            BRName = Convert.ToString(dr["BRName"]),
                            BRType = Convert.ToString(dr["BRTypeName"]),
                            BRTypeId = Convert.ToInt32(dr["BRTypeId"]),
                            CP1Name = Convert.ToString(dr["CP1Name"]),
                            CP1No = Convert.ToString(dr["CP1No"]),
                            CP1Email = Convert.ToString(dr["CP1Email"]),
                            CP2Name = Convert.ToString(dr["CP2Name"]),
                            CP2No = Convert.ToString(dr["CP2No"]),
                            CP2Email = Convert.ToString(dr["CP2Email"]),
                            PanNo = Convert.ToString(dr["PanNo"]),
                            AccountNo = Convert.ToString(dr["AccountNo"]),

                            IsActive = Convert.ToInt32(dr["IsActive"]),
                        });
                    }
                }
                // On success responseObject is always a list, possibly empty, whereas the catch
                // returns null. A caller can therefore tell an exception from an empty result by
                // checking responseObject for null.
                return new ResponseBusinessRelation
                {
                    responseCode = Rcode,
                    responseMessage = Rmessage,
                    responseObject = objBusinessRelationList
                };
            }
            catch (Exception ex)
            {
                var st = new StackTrace();
                // responseCode is fixed to "0" here regardless of what the procedure might have
                // set, and the message is the exception text rather than @Rmessage.
                return new ResponseBusinessRelation
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

        public BusinessLayer.VALRIVEX.BO.ResponseBusinessRelation GetBRTypeList(BusinessLayer.VALRIVEX.BO.BusinessRelation objBusinessRelation, BusinessLayer.VALRIVEX.BO.Common objCommon)
        {
            try
            {
                Hashtable ht = new Hashtable();
                CommandExecutor objExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] TableNames = { "BusinessRelation" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BRTypeId", DbType.Int32, objBusinessRelation.BRTypeId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETBRTypeList", ds, TableNames, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.VALRIVEX.BO.BusinessRelation> objBusinessRelationList = new List<BusinessLayer.VALRIVEX.BO.BusinessRelation>();
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        objBusinessRelationList.Add(new BusinessLayer.VALRIVEX.BO.BusinessRelation
                        {
                            BRTypeId = Convert.ToInt32(dr["BRTypeId"]),
                            BRType = Convert.ToString(dr["BRTypeName"]),

                            IsActive = Convert.ToInt32(dr["IsActive"]),
                        });
                    }
                }
                return new ResponseBusinessRelation
                {
                    responseCode = Rcode,
                    responseMessage = Rmessage,
                    responseObject = objBusinessRelationList
                };
            }
            catch (Exception ex)
            {
                var st = new StackTrace();
                return new ResponseBusinessRelation
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

        public ResponseBusinessRelation GetBRListDropDown(BusinessLayer.VALRIVEX.BO.BusinessRelation objBusinessRelation, BusinessLayer.VALRIVEX.BO.Common objCommon)
        {
            try
            {
                Hashtable ht = new Hashtable();
                CommandExecutor objExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] TableNames = { "BusinessRelation" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objCommon.Action, ParameterDirection.Input);
                objSpParameters.Add("@BRId", DbType.Int32, objBusinessRelation.BRId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETDelBRList", ds, TableNames, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.VALRIVEX.BO.BusinessRelation> objBusinessRelationList = new List<BusinessLayer.VALRIVEX.BO.BusinessRelation>();
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        objBusinessRelationList.Add(new BusinessLayer.VALRIVEX.BO.BusinessRelation
                        {
                            BRId = Convert.ToInt32(dr["BRId"]),
                            BRName = Convert.ToString(dr["BRName"]),
                        });
                    }
                }
                return new ResponseBusinessRelation
                {
                    responseCode = Rcode,
                    responseMessage = Rmessage,
                    responseObject = objBusinessRelationList
                };
            }
            catch (Exception ex)
            {
                var st = new StackTrace();
                return new ResponseBusinessRelation
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// Saves a business relation through SP_AddUpdateBusinessRelation and reports the id the
        /// procedure ends with. The contact, PAN and account fields are sent exactly as given on
        /// objBusinessRelation, and objCommon supplies the user id.
        /// </summary>
        public BusinessLayer.VALRIVEX.BO.ResponseBusinessRelation SaveUpdateStudentBR(BusinessLayer.VALRIVEX.BO.BusinessRelation objBusinessRelation, BusinessLayer.VALRIVEX.BO.Common objCommon)
        {
            BusinessLayer.VALRIVEX.BO.ResponseBusinessRelation objResponseStudent = null;
            try
            {
                Hashtable ht = new Hashtable();
                CommandExecutor objExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] TableNames = { "StudentMaster" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // @BRId is InputOutput. The caller's BRId is handed to the procedure, and whatever
                // value the procedure leaves in it is read back at the end of the call.
                objSpParameters.Add("@BRId", DbType.Int32, objBusinessRelation.BRId, ParameterDirection.InputOutput);
                // The numeric BRTypeId, not the BRType name string, is what the procedure receives
                // as @BRType.
                objSpParameters.Add("@BRType", DbType.Int32, objBusinessRelation.BRTypeId, ParameterDirection.Input);
                objSpParameters.Add("@BRName", DbType.String, objBusinessRelation.BRName, ParameterDirection.Input);
                objSpParameters.Add("@CP1Name", DbType.String, objBusinessRelation.CP1Name, ParameterDirection.Input);
                objSpParameters.Add("@CP1No", DbType.String, objBusinessRelation.CP1No, ParameterDirection.Input);
                objSpParameters.Add("@CP1Email", DbType.String, objBusinessRelation.CP1Email, ParameterDirection.Input);
                objSpParameters.Add("@CP2Name", DbType.String, objBusinessRelation.CP2Name, ParameterDirection.Input);
                objSpParameters.Add("@CP2No", DbType.String, objBusinessRelation.CP2No, ParameterDirection.Input);
                objSpParameters.Add("@CP2Email", DbType.String, objBusinessRelation.CP2Email, ParameterDirection.Input);
                objSpParameters.Add("@PanNo", DbType.String, objBusinessRelation.PanNo, ParameterDirection.Input);
                objSpParameters.Add("@AccountNo", DbType.String, objBusinessRelation.AccountNo, ParameterDirection.Input);
                objSpParameters.Add("@InsertedUserID", DbType.Int32, objCommon.InsertedUserID, ParameterDirection.Input);
                // The caller's IP address and InsertedUserID are sent alongside the record fields.
                objSpParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // This is a non-query execution, so no result set is read. The outcome comes only
                // from the three output parameters fetched next.
                int result = objExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SP_AddUpdateBusinessRelation", objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                // The returned id passes through a string and is converted with Convert.ToInt32
                // below. A value that does not parse as an integer throws FormatException, which
                // lands in the catch and replaces the procedure's own code and message with "0"
                // and the exception text.
                string BRId = Convert.ToString(objSpParameters.GetOutputParamValue("@BRId"));

                List<BusinessLayer.VALRIVEX.BO.BusinessRelation> objBusinessRelationList = new List<BusinessLayer.VALRIVEX.BO.BusinessRelation>();
                // The response list always holds exactly one item with only BRId set. For example,
                // if the procedure leaves 17 in @BRId, responseObject is a single BusinessRelation
                // whose BRId is 17 and whose other fields are defaults.
                objBusinessRelationList.Add(new BusinessLayer.VALRIVEX.BO.BusinessRelation { BRId = Convert.ToInt32(BRId) });

                objResponseStudent = new ResponseBusinessRelation();
                objResponseStudent.responseCode = Rcode;
                objResponseStudent.responseMessage = Rmessage;
                objResponseStudent.responseObject = objBusinessRelationList;
            }
            catch (Exception ex)
            {
                // This branch builds a fresh response and returns it at once. Any partly filled
                // response from the try block is discarded.
                objResponseStudent = new BusinessLayer.VALRIVEX.BO.ResponseBusinessRelation();
                objResponseStudent.responseCode = "0";
                objResponseStudent.responseMessage = ex.Message;
                objResponseStudent.responseObject = null;
                return objResponseStudent;
            }
            // Reached only when the try block completed. The response then carries the procedure's
            // Rcode and Rmessage unchanged.
            return objResponseStudent;
        }
    }
}
