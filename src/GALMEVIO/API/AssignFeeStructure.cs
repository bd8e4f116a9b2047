/*
 * Saves, fetches or deletes fee-structure assignments through the single stored procedure
 * Fee.AddUpdateGetAssignFeeStructure, and returns the procedure's code, message and rows in a
 * ResponseAssignFeeStructureBO. The request's Action string chooses which inputs are filled and
 * which are sent as DBNull; every action sends the same parameter names, so the procedure always
 * gets a full set. After execution, each row of the first result table is mapped into an
 * AssignFeeStructureList item. Those items are returned wrapped in a single AssignFeeStructureBO,
 * and the same list is also stored on the shared instance. Any exception is caught and reported as
 * response code "0" with the exception's message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Net.Http.Headers;
using System.Web;
using BusinessLayer.GALMEVIO.BO;
using dal;
using BusinessLayer.CommonClass;
using System.Collections;

namespace BusinessLayer.GALMEVIO.API
{
    public class AssignFeeStructure
    {
        /// <summary>
        /// Backing field for the lazily created instance; once set it is reused by every caller of
        /// _getInstance.
        /// </summary>
        private static AssignFeeStructure assignFeeStructure;
        /// <summary>
        /// Creates the instance on first access and returns the same object afterwards, so
        /// objAssignFeeStructureList below is shared by all callers.
        /// </summary>
        public static AssignFeeStructure _getInstance
        {
            get
            {

                if (assignFeeStructure == null)
                {
                    assignFeeStructure = new AssignFeeStructure();
                }
                return assignFeeStructure;
            }
        }
        /// <summary>
        /// Replaced on each call with the list of rows that call mapped; it keeps that list until
        /// the next call.
        /// </summary>
        public List<AssignFeeStructureList> objAssignFeeStructureList { get; set; }
        /// <summary>
        /// Builds the parameter set from the request's Action, runs the procedure, then turns the
        /// first result table into the response; a null Action or a null list throws inside the try
        /// and comes back as code "0".
        /// </summary>
        public ResponseAssignFeeStructureBO SaveUpdateGetAssignFeeStructure(AssignFeeStructureBO objAssignFeeStructureBO)
        {
            ResponseAssignFeeStructureBO objResponseAssignFeeStructureBO = new ResponseAssignFeeStructureBO();
            try
            {
                DataSet dsAssignFeeStructure = new DataSet();
                DataTable dt = new DataTable();
                // Connection settings come from the application-wide "Setting" hashtable; if that
                // entry or the ConnectionString key is absent, the resulting exception lands in
                // the catch below.
                Hashtable Settings = (Hashtable)HttpContext.Current.Application["Setting"];
                string sqlCon = Settings["ConnectionString"].ToString();
                CommandExecutor cmd = new CommandExecutor(sqlCon, true);
                DataSet ds = new DataSet();
                string[] tableName = { "Assign Fee Structure" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@Action", DbType.String, objAssignFeeStructureBO.Action, ParameterDirection.Input);
                // Defaults used when the request list is empty: zeros and empty strings, which
                // make @IsActive go out as 0.
                string AdmissionStatus = "", IsActive = "";
                int AssignFeeId = 0, BranchId = 0, FeeId = 0, MonthValue = 0, ClassId = 0, FeeAmount = 0, FeeGroupId = 0, CreatedBy = 0;
                // Action is matched case-insensitively against "save", "get" and "delete"; any
                // other value adds no branch parameters, only @Action and the two outputs.
                if (objAssignFeeStructureBO.Action.ToLower() == "save")
                {
                    // Each pass overwrites the locals, so only the last list element's values
                    // reach the procedure; with three elements, the third one's BranchId, FeeId
                    // and so on are sent.
                    foreach (var objList in objAssignFeeStructureBO.assignFeeStructureList)
                    {
                        AssignFeeId = objList.AssignFeeId;
                        BranchId = objList.BranchId;
                        AdmissionStatus = objList.AdmissionStatus;
                        FeeId = objList.FeeId;
                        MonthValue = objList.MonthValue;
                        ClassId = objList.ClassId;
                        FeeAmount = objList.FeeAmount;
                        FeeGroupId = objList.FeeGroupId;
                        IsActive = objList.IsActive;
                        CreatedBy = objList.CreatedBy;
                    }
                    
                    // On save the id is sent as DBNull, so the procedure receives no existing
                    // AssignFeeId even if the request carried one.
                    parameters.Add("@AssignFeeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    parameters.Add("@AdmissionStatus", DbType.String, AdmissionStatus, ParameterDirection.Input);
                    parameters.Add("@FeeId", DbType.Int32, FeeId, ParameterDirection.Input);
                    parameters.Add("@MonthValue", DbType.Int32, MonthValue, ParameterDirection.Input);
                    parameters.Add("@ClassId", DbType.Int32, ClassId, ParameterDirection.Input);
                    parameters.Add("@FeeAmount", DbType.Int32, FeeAmount, ParameterDirection.Input);
                    parameters.Add("@FeeGroupId", DbType.Int32, FeeGroupId, ParameterDirection.Input);
                    parameters.Add("@CreatedBy", DbType.Int32, CreatedBy, ParameterDirection.Input);
                    // Only the text "active" in any casing maps to 1; every other value maps to 0,
                    // while a null IsActive from the request throws here.
                    if (IsActive.ToLower() == "active")
                    {
                        parameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        parameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    parameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }

                else if (objAssignFeeStructureBO.Action.ToLower() == "get")
                {
                    // Get filters on branch, fee and fee group only, taken from the last list
                    // element; all other inputs go out as DBNull.
                    foreach (var objList in objAssignFeeStructureBO.assignFeeStructureList)
                    {                        
                        BranchId = objList.BranchId;
                        FeeId = objList.FeeId;
                        FeeGroupId = objList.FeeGroupId;
                    }

                    parameters.Add("@AssignFeeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    parameters.Add("@AdmissionStatus", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@FeeId", DbType.Int32, FeeId, ParameterDirection.Input);
                    parameters.Add("@MonthValue", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@FeeAmount", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@FeeGroupId", DbType.Int32, FeeGroupId, ParameterDirection.Input);
                    parameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objAssignFeeStructureBO.Action.ToLower() == "delete")
                {
                    // Delete identifies the row by AssignFeeId and BranchId from the last list
                    // element; the remaining inputs are sent as DBNull.
                    foreach (var objList in objAssignFeeStructureBO.assignFeeStructureList)
                    {
                        BranchId = objList.BranchId;
                        AssignFeeId = objList.AssignFeeId;
                    }
                    parameters.Add("@AssignFeeId", DbType.Int32, AssignFeeId, ParameterDirection.Input);
                    parameters.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    parameters.Add("@AdmissionStatus", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@FeeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@MonthValue", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@FeeAmount", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@FeeGroupId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                // Output parameters are added after the branch inputs for every action; their
                // values are read back once the procedure has run.
                parameters.Add("@Rcode", DbType.Int16, 0,
               ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "",
                       ParameterDirection.Output);
                // The procedure's result sets are read back below through ds.Tables[0], the first
                // table.
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "Fee.AddUpdateGetAssignFeeStructure", ds, tableName, parameters);
                // Convert.ToString turns a null or DBNull output into an empty string rather than
                // throwing.
                string responseCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                List<BO.AssignFeeStructureList> assignFeeRows = new List<BO.AssignFeeStructureList>();
                // The instance property points at the same list object that the loop below fills,
                // so it ends up holding the mapped rows.
                objAssignFeeStructureList = assignFeeRows;
                if (ds != null)
                {
                    // If the procedure returned no table, Tables[0] throws and the catch reports
                    // code "0" with that message.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Convert.ToInt32 throws on a DBNull column, which fails the whole
                            // call through the catch, whereas Convert.ToString yields "" for
                            // DBNull text columns.
                            assignFeeRows.Add(new AssignFeeStructureList()
                            {
                                AssignFeeId = Convert.ToInt32(dr["AssignFeeId"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                AdmissionStatus = Convert.ToString(dr["AdmissionStatus"]),
                                FeeId = Convert.ToInt32(dr["FeeId"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                Months = Convert.ToString(dr["Months"]),
                                MonthValue = Convert.ToInt32(dr["MonthValue"]),
                                MonthOrder = Convert.ToInt32(dr["MonthOrder"]),
                                FeeName = Convert.ToString(dr["FeeName"]),
                                Optional = Convert.ToString(dr["Optional"]),
                                FeeGroup = Convert.ToString(dr["FeeGroup"]),
                                FeeGroupId = Convert.ToInt32(dr["FeeGroupId"]),
                                FeeAmount = Convert.ToInt32(dr["FeeAmount"]),
                                Class = Convert.ToString(dr["Class"]),
                                CreatedBy = Convert.ToInt32(dr["CreatedBy"]),
                                IsActive = Convert.ToString(dr["IsActive"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"])
                            });
                        }
                        // The rows are wrapped in one AssignFeeStructureBO, so responseObject
                        // always holds a single element whose list carries every row.
                        List<AssignFeeStructureBO> objFeeStructure = new List<AssignFeeStructureBO>();
                        objFeeStructure.Add(new AssignFeeStructureBO() { assignFeeStructureList = assignFeeRows });
                        objResponseAssignFeeStructureBO.responseCode = responseCode;
                        objResponseAssignFeeStructureBO.responseMessage = responseMessage;
                        // RecordCount equals the number of mapped rows; for example, five rows
                        // from the procedure give 5.
                        objResponseAssignFeeStructureBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseAssignFeeStructureBO.responseObject = objFeeStructure;
                    }
                    else
                    {
                        // With an empty first table, the procedure's own code and message are
                        // dropped in favour of code "0" and this fixed text.
                        objResponseAssignFeeStructureBO.responseMessage = "Record not exist in database";
                        objResponseAssignFeeStructureBO.RecordCount = 0;
                        objResponseAssignFeeStructureBO.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                // RecordCount and responseObject keep whatever values the response already held,
                // as only the code and message are set here.
                objResponseAssignFeeStructureBO.responseCode = "0";
                objResponseAssignFeeStructureBO.responseMessage = ex.Message;
            }
            return objResponseAssignFeeStructureBO;
        }
    }
}
