/*
 * Sends optional-fee assignments to SQL Server stored procedures and reports back what those
 * procedures return. A table-valued parameter carries one row per student/fee/month item from the
 * request; it is filled for save and remove actions and sent empty for get actions.
 * AddUpdateGetAssignOptionalFee gets or saves assignments, and RemoveUnAssignOptionalFee gets or
 * removes them over a month range through a second procedure. Both serialize the first result
 * table to JSON text in optionalAssignStatus. RemoveAssignOptionalFee runs a non-query procedure
 * and returns only the output code and message. Every method catches exceptions and returns code
 * "0" with the exception text.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.GALMEVIO.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    public class AssignOptionalFee
    {
        /// <summary>
        /// Backing field for the lazily created shared instance returned by _getInstance.
        /// </summary>
        private static AssignOptionalFee objectAssignOptionalFee;
        /// <summary>
        /// Creates the instance on first access; every later call returns that same object,
        /// including its objAssignOptionalFeeList.
        /// </summary>
        public static AssignOptionalFee _getInstance
        {
            get
            {

                if (objectAssignOptionalFee == null)
                {
                    objectAssignOptionalFee = new AssignOptionalFee();
                }
                return objectAssignOptionalFee;
            }
        }
        /// <summary>
        /// Each method resets this to a new empty list after running its procedure; nothing in
        /// these methods adds items to it.
        /// </summary>
        public List<AssignOptionalFeeList> objAssignOptionalFeeList { get; set; }
        public BO.ResponseAssignOptionalFeeBO AddUpdateGetAssignOptionalFee(AssignOptionalFeeBO objAssignOptionalFeeBO)
        {
            BO.ResponseAssignOptionalFeeBO objResponseAssignOptionalFeeBO = new BO.ResponseAssignOptionalFeeBO();
            string response = string.Empty;
            try
            {
                DataSet dsAssignOptionalFee = new DataSet();
                Hashtable Settings = (Hashtable)HttpContext.Current.Application["Setting"];
                string sqlCon = Settings["ConnectionString"].ToString();
                // Columns are added untyped (string) in this order, and each row below supplies
                // values positionally in the same order, so the two must stay aligned.
                DataTable dtmonth = new DataTable();
                dtmonth.Columns.Add("BranchId");
                dtmonth.Columns.Add("MonthValue");
                dtmonth.Columns.Add("FeeId");
                dtmonth.Columns.Add("StudentId");
                dtmonth.Columns.Add("IsActive");
                CommandExecutor cmd = new CommandExecutor(sqlCon, true);
                string[] tableName = { "AssignOptionalFee" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@Action", DbType.String, objAssignOptionalFeeBO.Action, ParameterDirection.Input);
                // Nothing in this method assigns IsActive after this line, so both branches send
                // @IsActive as 0.
                string IsActive = "";
                // For a get, the class, section, fee and admission-number filters come from the
                // top-level BO rather than from the item list.
                if (objAssignOptionalFeeBO.Action.ToLower() == "get")
                {
                    parameters.Add("@BranchId", DbType.Int32, objAssignOptionalFeeBO.BranchId, ParameterDirection.Input);
                    parameters.Add("@CurrentClassId", DbType.Int32, objAssignOptionalFeeBO.CurrentClassId, ParameterDirection.Input);
                    parameters.Add("@SectionId", DbType.Int32, objAssignOptionalFeeBO.SectionId, ParameterDirection.Input);
                    parameters.Add("@FeeId", DbType.Int32, objAssignOptionalFeeBO.FeeId, ParameterDirection.Input);
                    // In the get branch the structured parameter is still sent, but with zero
                    // rows.
                    parameters.AddSQL("@AssignOptionalFeeDetails", SqlDbType.Structured, dtmonth, ParameterDirection.Input);
                    parameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@Admno", DbType.String, objAssignOptionalFeeBO.AdmissionNo, ParameterDirection.Input);
                    if (IsActive.ToLower() == "active")
                    {
                        parameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        parameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    parameters.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objAssignOptionalFeeBO.Action.ToLower() == "save")
                {
                    // One table row per list item, so per-item active flags travel in this table
                    // rather than in @IsActive; a null list throws here.
                    foreach (var objList in objAssignOptionalFeeBO.assignOptionalFeeList)
                    {
                        dtmonth.Rows.Add(objList.BranchId, objList.MonthValue, objList.FeeId, objList.StudentId, objList.IsActive);
                    }
                    parameters.Add("@BranchId", DbType.Int32, objAssignOptionalFeeBO.BranchId, ParameterDirection.Input);
                    parameters.Add("@CurrentClassId", DbType.Int32, objAssignOptionalFeeBO.CurrentClassId, ParameterDirection.Input);
                    parameters.Add("@SectionId", DbType.Int32, objAssignOptionalFeeBO.SectionId, ParameterDirection.Input);
                    // On save the top-level fee id is sent as DBNull, and each row's FeeId in the
                    // detail table carries the fee instead.
                    parameters.Add("@FeeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.AddSQL("@AssignOptionalFeeDetails", SqlDbType.Structured, dtmonth, ParameterDirection.Input);
                    parameters.Add("@CreatedBy", DbType.Int32, objAssignOptionalFeeBO.CreatedBy, ParameterDirection.Input);
                    parameters.Add("@Admno", DbType.String, DBNull.Value, ParameterDirection.Input);
                    if (IsActive.ToLower() == "active")
                    {
                        parameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        parameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    parameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                // Output parameters are read back after execution as the response code and
                // message.
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // The executor fills dsAssignOptionalFee, and its first table is read below.
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "Fee.AddUpdateGetAssignOptionalFee", dsAssignOptionalFee, tableName, parameters);
                objAssignOptionalFeeList = new List<AssignOptionalFeeList>();
                string responseCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                if (dsAssignOptionalFee != null)
                {
                    if (dsAssignOptionalFee.Tables[0].Rows.Count > 0)
                    {
                        // The first table is serialized by Json.NET as a JSON array with one
                        // object per row, keyed by column name; with zero rows the string stays
                        // empty.
                        response = JsonConvert.SerializeObject(dsAssignOptionalFee.Tables[0]);
                    }
                    // A single BO is always wrapped here, even when no rows came back, so callers
                    // get a responseObject whose optionalAssignStatus may be "".
                    List<AssignOptionalFeeBO> objAssignOptionalFeeBOList = new List<AssignOptionalFeeBO>();
                    objAssignOptionalFeeBOList.Add(new AssignOptionalFeeBO() { optionalAssignStatus = response });
                    objResponseAssignOptionalFeeBO.responseCode = responseCode;
                    // If the procedure produced no result table, Tables[0] throws and the catch
                    // sets code "0" and RecordCount 0.
                    objResponseAssignOptionalFeeBO.RecordCount = dsAssignOptionalFee.Tables[0].Rows.Count;
                    objResponseAssignOptionalFeeBO.responseObject = objAssignOptionalFeeBOList;
                    objResponseAssignOptionalFeeBO.responseMessage = responseMessage;
                }
            }
            catch (Exception ex)
            {
                // Any failure, from missing settings to database errors, ends up here with the
                // exception message as the response text.
                objResponseAssignOptionalFeeBO.responseCode = "0";
                objResponseAssignOptionalFeeBO.RecordCount = 0;
                objResponseAssignOptionalFeeBO.responseMessage = ex.Message;
            }
            return objResponseAssignOptionalFeeBO;
        }

        public BO.ResponseAssignOptionalFeeBO RemoveUnAssignOptionalFee(AssignOptionalFeeBO objAssignOptionalFeeBO)
        {
            BO.ResponseAssignOptionalFeeBO objResponseAssignOptionalFeeBO = new BO.ResponseAssignOptionalFeeBO();
            string response = string.Empty;
            try
            {
                DataSet dsAssignOptionalFee = new DataSet();
                Hashtable Settings = (Hashtable)HttpContext.Current.Application["Setting"];
                string sqlCon = Settings["ConnectionString"].ToString();
                DataTable dtmonth = new DataTable();
                dtmonth.Columns.Add("BranchId");
                // The second column is named MonthId, yet the rows below put MonthValue in that
                // position, so column position and not name decides where each value goes.
                dtmonth.Columns.Add("MonthId");
                dtmonth.Columns.Add("FeeId");
                dtmonth.Columns.Add("StudentId");
                dtmonth.Columns.Add("IsActive");
                CommandExecutor cmd = new CommandExecutor(sqlCon, true);
                string[] tableName = { "AssignOptionalFee" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@Action", DbType.String, objAssignOptionalFeeBO.Action, ParameterDirection.Input);
                string IsActive = "";
                // Get sends the month, class, section and fee filters, a DBNull @ToMonth and an
                // empty detail table.
                if (objAssignOptionalFeeBO.Action.ToLower() == "get")
                {
                    parameters.Add("@BranchId", DbType.Int32, objAssignOptionalFeeBO.BranchId, ParameterDirection.Input);
                    parameters.Add("@CurrentClassId", DbType.Int32, objAssignOptionalFeeBO.CurrentClassId, ParameterDirection.Input);
                    parameters.Add("@MonthValue", DbType.Int32, objAssignOptionalFeeBO.MonthValue, ParameterDirection.Input);
                    parameters.Add("@SectionId", DbType.Int32, objAssignOptionalFeeBO.SectionId, ParameterDirection.Input);
                    parameters.Add("@FeeId", DbType.Int32, objAssignOptionalFeeBO.FeeId, ParameterDirection.Input);
                    parameters.Add("@ToMonth", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.AddSQL("@AssignOptionalFeeDetails", SqlDbType.Structured, dtmonth, ParameterDirection.Input);
                    parameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    
                    // IsActive is still the empty string here, so @IsActive goes out as 0 in both
                    // branches of this method.
                    if (IsActive.ToLower() == "active")
                    {
                        parameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        parameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    parameters.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objAssignOptionalFeeBO.Action.ToLower() == "remove")
                {
                    // Each request item becomes one detail row; an empty list sends an empty table
                    // while the range parameters below are still passed.
                    foreach (var objList in objAssignOptionalFeeBO.assignOptionalFeeList)
                    {
                        dtmonth.Rows.Add(objList.BranchId, objList.MonthValue, objList.FeeId, objList.StudentId,objList.IsActive);
                    }

                    parameters.Add("@BranchId", DbType.Int32, objAssignOptionalFeeBO.BranchId, ParameterDirection.Input);
                    parameters.Add("@CurrentClassId", DbType.Int32, objAssignOptionalFeeBO.CurrentClassId, ParameterDirection.Input);
                    parameters.Add("@SectionId", DbType.Int32, objAssignOptionalFeeBO.SectionId, ParameterDirection.Input);
                    parameters.Add("@MonthValue", DbType.Int32, objAssignOptionalFeeBO.MonthValue, ParameterDirection.Input);
                    // The removal range is @MonthValue through @ToMonth, both taken from the
                    // top-level BO.
                    parameters.Add("@ToMonth", DbType.Int32, objAssignOptionalFeeBO.ToMonth, ParameterDirection.Input);
                    parameters.Add("@FeeId", DbType.Int32, objAssignOptionalFeeBO.FeeId, ParameterDirection.Input);                    
                    parameters.AddSQL("@AssignOptionalFeeDetails", SqlDbType.Structured, dtmonth, ParameterDirection.Input);
                    parameters.Add("@CreatedBy", DbType.Int32, objAssignOptionalFeeBO.CreatedBy, ParameterDirection.Input);
                    if (IsActive.ToLower() == "active")
                    {
                        parameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        parameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    parameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // Uses the second procedure; output parameters and the first result table are
                // handled just as in AddUpdateGetAssignOptionalFee.
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "Fee.RemoveGetAssignOptionalFee2", dsAssignOptionalFee, tableName, parameters);
                objAssignOptionalFeeList = new List<AssignOptionalFeeList>();
                string responseCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                if (dsAssignOptionalFee != null)
                {
                    if (dsAssignOptionalFee.Tables[0].Rows.Count > 0)
                    {
                        // Non-empty results are returned as JSON text; zero rows leave the string
                        // empty with RecordCount 0.
                        response = JsonConvert.SerializeObject(dsAssignOptionalFee.Tables[0]);
                    }
                    List<AssignOptionalFeeBO> objAssignOptionalFeeBOList = new List<AssignOptionalFeeBO>();
                    objAssignOptionalFeeBOList.Add(new AssignOptionalFeeBO() { optionalAssignStatus = response });
                    objResponseAssignOptionalFeeBO.responseCode = responseCode;
                    objResponseAssignOptionalFeeBO.RecordCount = dsAssignOptionalFee.Tables[0].Rows.Count;
                    objResponseAssignOptionalFeeBO.responseObject = objAssignOptionalFeeBOList;
                    objResponseAssignOptionalFeeBO.responseMessage = responseMessage;
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including a missing result table, come back as code "0" with
                // RecordCount 0.
                objResponseAssignOptionalFeeBO.responseCode = "0";
                objResponseAssignOptionalFeeBO.RecordCount = 0;
                objResponseAssignOptionalFeeBO.responseMessage = ex.Message;
            }
            return objResponseAssignOptionalFeeBO;
        }

        public BO.ResponseAssignOptionalFeeBO RemoveAssignOptionalFee(AssignOptionalFeeBO objAssignOptionalFeeBO)
        {
            BO.ResponseAssignOptionalFeeBO objResponseAssignOptionalFeeBO = new BO.ResponseAssignOptionalFeeBO();
            string response = string.Empty;
            try
            {
                DataSet dsAssignOptionalFee = new DataSet();
                Hashtable Settings = (Hashtable)HttpContext.Current.Application["Setting"];
                string sqlCon = Settings["ConnectionString"].ToString();
                DataTable dtmonth = new DataTable();
                dtmonth.Columns.Add("BranchId");
                dtmonth.Columns.Add("MonthValue");
                dtmonth.Columns.Add("FeeId");
                dtmonth.Columns.Add("StudentId");
                dtmonth.Columns.Add("IsActive");
                CommandExecutor cmd = new CommandExecutor(sqlCon, true);
                string[] tableName = { "AssignOptionalFee" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);

                // Every request item becomes one detail row; a null list throws and is reported
                // through the catch.
                foreach (var objList in objAssignOptionalFeeBO.assignOptionalFeeList)
                {
                    dtmonth.Rows.Add(objList.BranchId, objList.MonthValue, objList.FeeId, objList.StudentId, objList.IsActive);
                }

                parameters.Add("@BranchId", DbType.Int32, objAssignOptionalFeeBO.BranchId, ParameterDirection.Input);
                parameters.AddSQL("@AssignOptionalFeeDetails", SqlDbType.Structured, dtmonth, ParameterDirection.Input);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // ExecuteDBQuery returns no data set here, so the outcome is judged only from the
                // output code and message.
                cmd.ExecuteDBQuery(CommandType.StoredProcedure, "[Fee].[RemoveAssignOptionalFee]", parameters);
                objAssignOptionalFeeList = new List<AssignOptionalFeeList>();
                string responseCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                
                    // On success RecordCount and responseObject are left at the response object's
                    // initial values.
                    objResponseAssignOptionalFeeBO.responseCode = responseCode;
                    objResponseAssignOptionalFeeBO.responseMessage = responseMessage;
                
            }
            catch (Exception ex)
            {
                // Exceptions set code "0", RecordCount 0 and the exception text.
                objResponseAssignOptionalFeeBO.responseCode = "0";
                objResponseAssignOptionalFeeBO.RecordCount = 0;
                objResponseAssignOptionalFeeBO.responseMessage = ex.Message;
            }
            return objResponseAssignOptionalFeeBO;
        }
    }
}
