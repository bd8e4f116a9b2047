/*
 * Sends a list of field ids with their required flags to
 * [Greeting].[AddUpdateGetAssignRequiredCompulsoryField] as a table-valued parameter and turns the
 * first result table into a response. On "save" the caller's CompulsoryList is copied into an
 * in-memory DataTable, while every other action sends the same table with no rows. The Action also
 * decides which scalar inputs carry values: save and update send school, branch, column type and
 * creator, and other actions filter by branch and column type. The method is reached through a
 * lazily created shared instance and reads its connection string from the application's "Setting"
 * hashtable, so a current HTTP context is required.
 */
using BusinessLayer.SuperAdmin.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.SuperAdmin.API
{
    public class AssignRequiredCompulsoryField
    {
        /// <summary>
        /// The instance is shared; each call builds its result list locally, so the list
        /// properties do not hold rows of any request.
        /// </summary>
        private static AssignRequiredCompulsoryField assignRequiredCompulsoryField;
        /// <summary>
        /// The first read creates the object, and every later read returns it. As a result,
        /// objCompulsoryList, which the method assigns, is the same property for all callers.
        /// </summary>
        public static AssignRequiredCompulsoryField _getInstance
        {
            get
            {
                if (assignRequiredCompulsoryField == null)
                {
                    assignRequiredCompulsoryField = new AssignRequiredCompulsoryField();
                }
                return assignRequiredCompulsoryField;
            }
        }

        /// <summary>
        /// Replaced with an empty list on each call to AddUpateGetAssignRequiredCompulsoryField and
        /// not filled afterwards.
        /// </summary>
        public List<CompulsoryList> objCompulsoryList { get; set; }
        public List<AssignRequiredCompulsoryFieldBO> objAssignRequiredCompulsoryFieldBOList { get; set; }

        public List<AssignRequiredCompulsoryFieldBO> objAssignRequiredCompulsoryFieldImagesList { get; set; }
        public ResponseAssignRequiredCompulsoryFieldBO AddUpateGetAssignRequiredCompulsoryField(AssignRequiredCompulsoryFieldBO objAssignRequiredCompulsoryFieldBO)
        {
            DataSet objDataSet = new DataSet();
            // SQL Server binds table-valued parameter columns by position, so the order itemNo,
            // Id, IsRequired must match the table type the procedure expects. The columns are
            // added without a type, so the DataTable stores them as strings.
            DataTable dt = new DataTable();
            dt.Columns.Add("itemNo");
            dt.Columns.Add("Id");
            dt.Columns.Add("IsRequired");
            ResponseAssignRequiredCompulsoryFieldBO responseCer = new ResponseAssignRequiredCompulsoryFieldBO();
            try
            {
                Hashtable AppSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                string connectionString = AppSettings["ConnectionString"].ToString();

                // Only "save" fills the table, with itemNo taken from the list index. For example,
                // a list with ids 5 and 9 gives rows (0, 5, its IsRequired) and (1, 9, its
                // IsRequired). A null CompulsoryList on save throws and ends in the catch block.
                if (objAssignRequiredCompulsoryFieldBO.Action.ToLower() == "save")
                {
                    for (int i = 0; i < objAssignRequiredCompulsoryFieldBO.CompulsoryList.Count; i++)
                    {
                        CompulsoryList _obj = objAssignRequiredCompulsoryFieldBO.CompulsoryList[i];
                        dt.Rows.Add(i, _obj.Id, _obj.IsRequired);
                    }
                }

                CommandExecutor objDBFactory = new CommandExecutor(connectionString, true);
                string[] DataSetTableNames = new string[] { "AssignCompulsoryField" };
                SpParameters objSpParam = new SpParameters(RdbmsType.SqlServer);
                objSpParam.Add("@Action", DbType.String, objAssignRequiredCompulsoryFieldBO.Action, ParameterDirection.Input);
                // The structured parameter is added for every action. For update and for reads it
                // carries the empty table built above.
                objSpParam.AddSQL("@CompulsoryList", SqlDbType.Structured, dt, ParameterDirection.Input);
                // Save passes a null @AssignId, and update passes the caller's. @IsRequired is
                // sent null in both cases, because the per-field flags go only through
                // @CompulsoryList.
                if (objAssignRequiredCompulsoryFieldBO.Action.ToLower() == "save" || objAssignRequiredCompulsoryFieldBO.Action.ToLower() == "update")
                {
                    if (objAssignRequiredCompulsoryFieldBO.Action.ToLower() == "save")
                    {
                        objSpParam.Add("@AssignId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParam.Add("@AssignId", DbType.Int32, objAssignRequiredCompulsoryFieldBO.AssignId, ParameterDirection.Input);
                    }
                    objSpParam.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@IsRequired", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@SchoolId", DbType.Int32, objAssignRequiredCompulsoryFieldBO.SchoolId, ParameterDirection.Input);
                    objSpParam.Add("@BranchId", DbType.Int32, objAssignRequiredCompulsoryFieldBO.BranchId, ParameterDirection.Input);
                    objSpParam.Add("@ColumnType", DbType.String, objAssignRequiredCompulsoryFieldBO.ColumnType, ParameterDirection.Input);
                    objSpParam.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@CreatedBy", DbType.String, objAssignRequiredCompulsoryFieldBO.CreatedBy, ParameterDirection.Input);
                    objSpParam.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    // Other actions filter by BranchId and ColumnType. Every other scalar input is
                    // null.
                    objSpParam.Add("@AssignId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@SchoolId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@BranchId", DbType.Int32, objAssignRequiredCompulsoryFieldBO.BranchId, ParameterDirection.Input);
                    objSpParam.Add("@ColumnType", DbType.String, objAssignRequiredCompulsoryFieldBO.ColumnType, ParameterDirection.Input);
                    objSpParam.Add("@IsRequired", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@CreatedOn", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                // Added after the branches, so every action sends the caller's address and gets
                // @Rcode and @Rmessage back.
                objSpParam.Add("@ipAddress", DbType.String, CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objDBFactory.ExecuteDataSet(CommandType.StoredProcedure, "[Greeting].[AddUpdateGetAssignRequiredCompulsoryField]", objDataSet, DataSetTableNames, objSpParam);

                // Output values are read only after ExecuteDataSet has run. A null or DBNull value
                // becomes an empty string.
                string responseCode = Convert.ToString(objSpParam.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParam.GetOutputParamValue("@Rmessage"));

                List<AssignRequiredCompulsoryFieldBO> objAssignRequiredCompulsoryFieldBOList = new List<AssignRequiredCompulsoryFieldBO>();
                // Replaces the shared instance's property with an empty list on each call. Nothing
                // below adds to it, and the response carries only the local list.
                objCompulsoryList = new List<CompulsoryList>();
                if (objDataSet != null)
                {
                    // An empty result gives the response code and only the placeholder message.
                    if (objDataSet.Tables[0].Rows.Count > 0)
                    {
                        // Each row becomes one AssignRequiredCompulsoryFieldBO with IsRequired
                        // kept as text. A DBNull in an integer column makes Convert.ToInt32 throw,
                        // and the call then returns the catch block's response instead of partial
                        // rows.
                        foreach (DataRow dr in objDataSet.Tables[0].Rows)
                        {
                            objAssignRequiredCompulsoryFieldBOList.Add(new AssignRequiredCompulsoryFieldBO
                            {
                                AssignId = Convert.ToInt32(dr["AssignId"]),
                                Id = Convert.ToInt32(dr["Id"]),
                                CompulsoryColumnName = Convert.ToString(dr["CompulsoryColumnName"]),
                                ColumnType = Convert.ToString(dr["ColumnType"]),
                                SchoolId = Convert.ToInt32(dr["SchoolId"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                IsRequired = Convert.ToString(dr["IsRequired"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                CompanyName = Convert.ToString(dr["CompanyName"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                CreatedBy = Convert.ToString(dr["CreatedBy"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"]),
                                IpAddress = Convert.ToString(dr["IpAddress"])

                            });
                        }

                        responseCer.responseObject = objAssignRequiredCompulsoryFieldBOList;
                        responseCer.responseCode = responseCode;
                        // RecordCount is the row count, so it matches the length of
                        // responseObject.
                        responseCer.RecordCount = objDataSet.Tables[0].Rows.Count;
                        responseCer.responseMessage = responseMessage;
                    }
                    else
                    {
                        responseCer.responseCode = responseCode;
                        responseCer.responseMessage = "Message Not Available";
                        responseCer.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is discarded. Callers see code "0", zero records, no
                // responseObject and the same placeholder text used for an empty result, so the
                // two cases differ only by responseCode.
                responseCer.responseCode = "0";
                responseCer.RecordCount = 0;
                responseCer.responseMessage = "Message Not Available";
            }
            return responseCer;
        }
    }
}
