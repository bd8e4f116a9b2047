/*
 * Sends one request to the stored procedure [Greeting].[AddUpdateGetAssignCompulsoryField] and
 * turns its first result table into a response object. The caller's Action decides which inputs
 * carry values. "save" and "update" send the school, branch, column type, Ids and creator, while
 * any other action sends only branch and column type as filters. The connection string comes from
 * the application's "Setting" hashtable, so a current HTTP context must exist when the method
 * runs. Callers reach the method through a lazily created shared instance, and the mapped rows
 * live only in the returned response.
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
    public class AssignCompulsoryField
    {
        /// <summary>
        /// The instance is shared process-wide; each call builds its result list locally, so the
        /// list properties below are not filled by it.
        /// </summary>
        private static AssignCompulsoryField assignCompulsoryField;
        /// <summary>
        /// The first read creates the object, and every later read returns that same object.
        /// </summary>
        public static AssignCompulsoryField _getInstance
        {
            get
            {
                if (assignCompulsoryField == null)
                {
                    assignCompulsoryField = new AssignCompulsoryField();
                }
                return assignCompulsoryField;
            }
        }

        public List<AssignCompulsoryFieldBO> objAssignCompulsoryFieldBOList { get; set; }

        public List<AssignCompulsoryFieldBO> objAssignCompulsoryFieldImagesList { get; set; }
        /// <summary>
        /// Always returns a response. The procedure's outcome comes back through responseCode and
        /// responseMessage. Any exception, such as a null Action or a missing setting, becomes code
        /// "0" with a placeholder message and no responseObject.
        /// </summary>
        public ResponseAssignCompulsoryFieldBO AddUpateGetAssignCompulsoryField(AssignCompulsoryFieldBO objAssignCompulsoryFieldBO)
        {
            ResponseAssignCompulsoryFieldBO responseCer = new ResponseAssignCompulsoryFieldBO();
            try
            {
                // Application["Setting"] must hold a Hashtable with a ConnectionString key. A
                // missing key makes ToString throw, and the catch block builds the answer.
                Hashtable AppSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                string connectionString = AppSettings["ConnectionString"].ToString();
                CommandExecutor objDBFactory = new CommandExecutor(connectionString, true);
                DataSet objDataSet = new DataSet();
                string[] DataSetTableNames = new string[] { "tblAssignCompulsoryField" };
                SpParameters objSpParam = new SpParameters(RdbmsType.SqlServer);
                objSpParam.Add("@Action", DbType.String, objAssignCompulsoryFieldBO.Action, ParameterDirection.Input);
                // Action is compared after ToLower, so "Save" or "UPDATE" take this branch too. A
                // null Action throws here and ends in the catch block.
                if (objAssignCompulsoryFieldBO.Action.ToLower() == "save" || objAssignCompulsoryFieldBO.Action.ToLower() == "update")
                {
                    // For save, @AssignId is sent as null. For update, the caller's AssignId is
                    // passed, e.g. Action "Update" with AssignId 7 sends 7.
                    if (objAssignCompulsoryFieldBO.Action.ToLower() == "save")
                    {
                        objSpParam.Add("@AssignId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParam.Add("@AssignId", DbType.Int32, objAssignCompulsoryFieldBO.AssignId, ParameterDirection.Input);
                    }
                    // @Id, @IsActive and @CreatedOn are sent null in both branches. Every
                    // parameter name is added on every path, so the procedure receives the same
                    // set whatever the action.
                    objSpParam.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@SchoolId", DbType.Int32, objAssignCompulsoryFieldBO.SchoolId, ParameterDirection.Input);
                    objSpParam.Add("@BranchId", DbType.Int32, objAssignCompulsoryFieldBO.BranchId, ParameterDirection.Input);
                    objSpParam.Add("@ColumnType", DbType.String, objAssignCompulsoryFieldBO.ColumnType, ParameterDirection.Input);
                    objSpParam.Add("@Ids", DbType.String, objAssignCompulsoryFieldBO.Ids, ParameterDirection.Input);
                    objSpParam.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@CreatedBy", DbType.String, objAssignCompulsoryFieldBO.CreatedBy, ParameterDirection.Input);
                    objSpParam.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    // Any action other than save or update filters by BranchId and ColumnType
                    // only. SchoolId, Ids and CreatedBy are sent null.
                    objSpParam.Add("@AssignId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@SchoolId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@BranchId", DbType.Int32, objAssignCompulsoryFieldBO.BranchId, ParameterDirection.Input);
                    objSpParam.Add("@ColumnType", DbType.String, objAssignCompulsoryFieldBO.ColumnType, ParameterDirection.Input);
                    objSpParam.Add("@Ids", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@CreatedOn", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                // These three are added after the branches, so every action sends them. @Rcode and
                // @Rmessage are output parameters and are read back only after the procedure has
                // run.
                objSpParam.Add("@ipAddress", DbType.String, CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objDBFactory.ExecuteDataSet(CommandType.StoredProcedure, "[Greeting].[AddUpdateGetAssignCompulsoryField]", objDataSet, DataSetTableNames, objSpParam);

                // Convert.ToString turns a null or DBNull output into an empty string, so
                // responseCode and responseMessage are never null.
                string responseCode = Convert.ToString(objSpParam.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParam.GetOutputParamValue("@Rmessage"));

                List<AssignCompulsoryFieldBO> objAssignCompulsoryFieldBOList = new List<AssignCompulsoryFieldBO>();
                if (objDataSet != null)
                {
                    // With zero rows the procedure's own code and message are still returned,
                    // with a record count of zero.
                    if (objDataSet.Tables[0].Rows.Count > 0)
                    {
                        // Each row maps to one AssignCompulsoryFieldBO. The integer columns go
                        // through Convert.ToInt32, which throws on DBNull, so a null AssignId, Id,
                        // SchoolId, BranchId or IsActive sends the whole call to the catch block.
                        // Null text columns become empty strings.
                        foreach (DataRow dr in objDataSet.Tables[0].Rows)
                        {
                            objAssignCompulsoryFieldBOList.Add(new AssignCompulsoryFieldBO
                            {
                                AssignId = Convert.ToInt32(dr["AssignId"]),
                                Id = Convert.ToInt32(dr["Id"]),
                                CompulsoryColumnName = Convert.ToString(dr["CompulsoryColumnName"]),
                                ColumnType = Convert.ToString(dr["ColumnType"]),
                                SchoolId = Convert.ToInt32(dr["SchoolId"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                CompanyName = Convert.ToString(dr["CompanyName"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                CreatedBy = Convert.ToString(dr["CreatedBy"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"]),
                                IpAddress = Convert.ToString(dr["IpAddress"])

                            });
                        }

                        responseCer.responseObject = objAssignCompulsoryFieldBOList;
                        responseCer.responseCode = responseCode;
                        // RecordCount equals the number of rows read and the length of
                        // responseObject, e.g. three rows give 3.
                        responseCer.RecordCount = objDataSet.Tables[0].Rows.Count;
                        responseCer.responseMessage = responseMessage;
                    }
                    else
                    {
                        responseCer.responseCode = responseCode;
                        responseCer.responseMessage = responseMessage;
                        responseCer.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is dropped and responseObject stays unset. Callers therefore get
                // the fixed text rather than the cause.
                responseCer.responseCode = "0";
                responseCer.RecordCount = 0;
                responseCer.responseMessage = "Message Not Available";
            }
            return responseCer;
        }
    }
}
