/*
 * Manages wish groups through the [examptc].[AddUpdateGetWishesGroup] stored procedure and returns
 * a ResponseGroupMasterBO. Callers use the shared instance from _getInstance and pass a
 * GroupMasterBO whose Action is save, get, update or changestatus. Each of those actions adds its
 * own eight input parameters, including the caller's IP address. Every call then adds the @Rcode
 * and @Rmessage outputs, runs the procedure and maps rows of the first result table to
 * GroupMasterBO items. Exceptions become responseCode "0" carrying the exception message.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.API
{
    public class GroupMaster
    {
        private static GroupMaster groupMaster;
        /// <summary>
        /// Created on the first read and the same object is returned afterwards. The method keeps
        /// its data in locals, so calls share no working state.
        /// </summary>
        public static GroupMaster _getInstance
        {
            get
            {
                if (groupMaster == null)
                {
                    groupMaster = new GroupMaster();
                }
                return groupMaster;
            }
        }

        public List<BO.GroupMasterBO> objGroupMasterBOList { get; set; }

        public BO.ResponseGroupMasterBO AddUpdateGetGroupMaster(BO.GroupMasterBO objGroupMasterBO)
        {
            BO.ResponseGroupMasterBO objResponseGroupMasterBO = new BO.ResponseGroupMasterBO();
            try
            {
                System.Collections.Hashtable hshOutput = new System.Collections.Hashtable();
                dal.CommandExecutor cmdExecuter = new dal.CommandExecutor(((System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                System.Data.DataSet dsTemp = new System.Data.DataSet();

                // This label names the first result table. The mapping reads the table by index 0,
                // not by this label.
                string[] tableNames = { "Group Image" };
                dal.SpParameters sp = new dal.SpParameters(dal.RdbmsType.SqlServer);
                sp.Add("@Action", System.Data.DbType.String, objGroupMasterBO.Action, System.Data.ParameterDirection.Input);
                // ToLower makes the match case-insensitive. A null Action throws here, and the
                // catch turns that into code "0".
                if (objGroupMasterBO.Action.ToLower() == "save")
                {
                    sp.Add("@BranchId", System.Data.DbType.Int32, objGroupMasterBO.BranchId, System.Data.ParameterDirection.Input);
                    sp.Add("@SchoolId", System.Data.DbType.Int32, objGroupMasterBO.SchoolId, System.Data.ParameterDirection.Input);
                    // A save sends GroupId as DBNull, while update and changestatus pass the
                    // caller's GroupId.
                    sp.Add("@GroupId", System.Data.DbType.Int32, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@GroupName", System.Data.DbType.String, objGroupMasterBO.GroupName, System.Data.ParameterDirection.Input);
                    sp.Add("@GroupImage", System.Data.DbType.String, objGroupMasterBO.GroupImage, System.Data.ParameterDirection.Input);
                    sp.Add("@IsActive", System.Data.DbType.Int32, objGroupMasterBO.IsActive, System.Data.ParameterDirection.Input);
                    sp.Add("@CreatedBy", System.Data.DbType.Int32, objGroupMasterBO.CreatedBy, System.Data.ParameterDirection.Input);
                    sp.Add("@IPAddress", System.Data.DbType.String, CommonClass.CommonMethods.GetIPAddress(), System.Data.ParameterDirection.Input);
                }
                else if (objGroupMasterBO.Action.ToLower() == "get")
                {
                    // A get filters by BranchId, SchoolId and CreatedBy. It sends GroupId, name,
                    // image and IsActive as DBNull.
                    sp.Add("@BranchId", System.Data.DbType.Int32, objGroupMasterBO.BranchId, System.Data.ParameterDirection.Input);
                    sp.Add("@SchoolId", System.Data.DbType.Int32, objGroupMasterBO.SchoolId, System.Data.ParameterDirection.Input);
                    sp.Add("@GroupId", System.Data.DbType.Int32, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@GroupName", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@GroupImage", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@IsActive", System.Data.DbType.Int32, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@CreatedBy", System.Data.DbType.Int32, objGroupMasterBO.CreatedBy, System.Data.ParameterDirection.Input);
                    sp.Add("@IPAddress", System.Data.DbType.String, CommonClass.CommonMethods.GetIPAddress(), System.Data.ParameterDirection.Input);
                }
                else if (objGroupMasterBO.Action.ToLower() == "update")
                {
                    // An update changes name and image but sends IsActive as DBNull. Status
                    // changes go through "changestatus" instead.
                    sp.Add("@BranchId", System.Data.DbType.Int32, objGroupMasterBO.BranchId, System.Data.ParameterDirection.Input);
                    sp.Add("@SchoolId", System.Data.DbType.Int32, objGroupMasterBO.SchoolId, System.Data.ParameterDirection.Input);
                    sp.Add("@GroupId", System.Data.DbType.Int32, objGroupMasterBO.GroupId, System.Data.ParameterDirection.Input);
                    sp.Add("@GroupName", System.Data.DbType.String, objGroupMasterBO.GroupName, System.Data.ParameterDirection.Input);
                    sp.Add("@GroupImage", System.Data.DbType.String, objGroupMasterBO.GroupImage, System.Data.ParameterDirection.Input);
                    sp.Add("@IsActive", System.Data.DbType.Int32, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@CreatedBy", System.Data.DbType.Int32, objGroupMasterBO.CreatedBy, System.Data.ParameterDirection.Input);
                    sp.Add("@IPAddress", System.Data.DbType.String, CommonClass.CommonMethods.GetIPAddress(), System.Data.ParameterDirection.Input);
                }
                else if (objGroupMasterBO.Action.ToLower() == "changestatus")
                {
                    // A changestatus sends the group id with the new IsActive value and leaves
                    // name and image as DBNull.
                    sp.Add("@BranchId", System.Data.DbType.Int32, objGroupMasterBO.BranchId, System.Data.ParameterDirection.Input);
                    sp.Add("@SchoolId", System.Data.DbType.Int32, objGroupMasterBO.SchoolId, System.Data.ParameterDirection.Input);
                    sp.Add("@GroupId", System.Data.DbType.Int32, objGroupMasterBO.GroupId, System.Data.ParameterDirection.Input);
                    sp.Add("@GroupName", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@GroupImage", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@IsActive", System.Data.DbType.Int32, objGroupMasterBO.IsActive, System.Data.ParameterDirection.Input);
                    sp.Add("@CreatedBy", System.Data.DbType.Int32, objGroupMasterBO.CreatedBy, System.Data.ParameterDirection.Input);
                    sp.Add("@IPAddress", System.Data.DbType.String, CommonClass.CommonMethods.GetIPAddress(), System.Data.ParameterDirection.Input);
                }
                sp.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                sp.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);

                cmdExecuter.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "[examptc].[AddUpdateGetWishesGroup]", dsTemp, tableNames, sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                #region datatable to model convert
                List<BO.GroupMasterBO> objGroupMasterBOList = new List<BO.GroupMasterBO>();
                if (dsTemp != null)
                {
                    if (dsTemp.Tables[0].Rows.Count > 0)
                    {
                        foreach (System.Data.DataRow dr in dsTemp.Tables[0].Rows)
                        {
                            // TotalCategory and TotalMember are stored as strings, so DBNull
                            // becomes "". A DBNull in BranchId, SchoolId, GroupId, IsActive or
                            // CreatedBy makes Convert.ToInt32 throw. A missing column throws too,
                            // and either failure ends the call with code "0".
                            objGroupMasterBOList.Add(new BO.GroupMasterBO
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                SchoolId = Convert.ToInt32(dr["SchoolId"]),
                                GroupId = Convert.ToInt32(dr["GroupId"]),
                                GroupName = Convert.ToString(dr["GroupName"]),
                                GroupImage = Convert.ToString(dr["GroupImage"]),
                                TotalCategory= Convert.ToString(dr["TotalCategory"]),
                                TotalMember= Convert.ToString(dr["TotalMember"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"]),
                                CreatedBy = Convert.ToInt32(dr["CreatedBy"]),
                            });
                        }
                        objResponseGroupMasterBO.responseObject = objGroupMasterBOList;
                        objResponseGroupMasterBO.responseCode = rcode;
                        // RecordCount follows the row count: two groups returned give a two-item
                        // list and RecordCount 2.
                        objResponseGroupMasterBO.RecordCount = dsTemp.Tables[0].Rows.Count;
                        objResponseGroupMasterBO.responseMessage = rmessage;
                    }
                    else
                    {
                        // On zero rows the procedure code and message are returned. responseObject
                        // stays null.
                        objResponseGroupMasterBO.responseCode = rcode;
                        objResponseGroupMasterBO.responseMessage = rmessage;
                        objResponseGroupMasterBO.RecordCount = 0;
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // The exception message goes back as responseMessage. responseObject is not
                // assigned, so callers get no rows even if some were mapped before the failure.
                objResponseGroupMasterBO.responseCode = "0";
                objResponseGroupMasterBO.RecordCount = 0;
                objResponseGroupMasterBO.responseMessage = ex.Message;
            }
            return objResponseGroupMasterBO;
        }
    }
}
