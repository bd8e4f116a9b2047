/*
 * Assigns dashboard menus to a staff member, or reads those assignments, through one stored
 * procedure. On a save, the caller's menu list goes as a table-valued parameter built row by row
 * from DashBoardmenuList, while the single-menu parameters stay null. Other actions send that
 * table with no rows. After the call, each result row becomes a MenuAssignToStaffBO, and the
 * procedure's output code and message are copied into the response. As in the frame service, the
 * connection string comes from the application "Setting" hashtable, and any exception is caught
 * and turned into code "0" with its message.
 */
using BusinessLayer.SuperAdmin.BO;
using dal;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

using BusinessLayer.CommonClass;

namespace BusinessLayer.SuperAdmin.API
{
   public class MenuAssignToStaff
    {
        private static MenuAssignToStaff menuAssignToStaff;
        /// <summary>
        /// Lazily created shared instance with no locking, like the frame service. Each call keeps
        /// its result list in a local.
        /// </summary>
        public static MenuAssignToStaff _getInstance
        {
            get
            {
                if (menuAssignToStaff == null)
                {
                    menuAssignToStaff = new MenuAssignToStaff();
                }
                return menuAssignToStaff;
            }
        }

        /// <summary>
        /// Unlike the frame method, a successful call always sets responseObject, to an empty list
        /// when no rows come back, and RecordCount is read from the first table even when it is
        /// empty.
        /// </summary>
        public ResponseMenuAssignToStaffBO AddUpdateGetMenuAssignToStaff(MenuAssignToStaffBO objMenuAssignToStaffBO)
        {
            DataSet ds = new DataSet();
            // Columns added without a type are string columns, so ids and order numbers are stored
            // as their text. These three columns are the shape handed to @DashBoardmenuList.
            DataTable dtDashboard = new DataTable();
            dtDashboard.Columns.Add("itemNo");
            dtDashboard.Columns.Add("MenuId");
            dtDashboard.Columns.Add("OrderNo");
            ResponseMenuAssignToStaffBO objResponseBO = new ResponseMenuAssignToStaffBO();
            try
            {
                List<MenuAssignToStaffBO> objMenuAssignToStaffBOList = new List<MenuAssignToStaffBO>();
                objDashBoardmenuList = new List<DashBoardmenuList>(); 
                Hashtable iHtPara = new Hashtable();
                string connstr = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                // The table is filled only for save; for update and every other action it is sent
                // with no rows. A null DashBoardmenuList on save throws here and ends in the
                // catch.
                if(objMenuAssignToStaffBO.Action.ToLower() == "save")
                {
                    for (int i = 0; i < objMenuAssignToStaffBO.DashBoardmenuList.Count; i++)
                    {
                        var item = objMenuAssignToStaffBO.DashBoardmenuList[i];
                        // itemNo is the list position. For example, menus {MenuId 5, OrderNo 2}
                        // and {MenuId 9, OrderNo 1} become rows (0,5,2) and (1,9,1), so both the
                        // caller's list order and the OrderNo values reach the procedure.
                        dtDashboard.Rows.Add(i, item.MenuId, item.OrderNo);
                    }
                }
                CommandExecutor objCmdExec = new CommandExecutor(connstr, true);
                
                string[] strTableNames = { "TblMenuAssignToStaff" };
                SpParameters objSpPara = new SpParameters(RdbmsType.SqlServer);
                objSpPara.Add("@Action", DbType.String, objMenuAssignToStaffBO.Action, ParameterDirection.Input);
                // AddSQL with SqlDbType.Structured sends the DataTable as a table-valued
                // parameter. It is added for every action, and it is empty unless saving.
                objSpPara.AddSQL("@DashBoardmenuList", SqlDbType.Structured, dtDashboard, ParameterDirection.Input);
                if (objMenuAssignToStaffBO.Action.ToLower() == "save" || objMenuAssignToStaffBO.Action.ToLower() == "update")
                {
                    if (objMenuAssignToStaffBO.Action.ToLower() == "save")
                    {
                        objSpPara.Add("@MenuAssignId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpPara.Add("@MenuAssignId", DbType.Int32, objMenuAssignToStaffBO.MenuAssignId, ParameterDirection.Input);
                    }
                    // @MenuId and @OrderNo stay null on save and update, because the per-menu
                    // values travel in @DashBoardmenuList.
                    objSpPara.Add("@MenuId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@BranchId", DbType.Int32, objMenuAssignToStaffBO.BranchId, ParameterDirection.Input);
                    objSpPara.Add("@OrderNo", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@StaffId", DbType.String, objMenuAssignToStaffBO.StaffId, ParameterDirection.Input);
                    objSpPara.Add("@IsActive", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@CreatedBy", DbType.Int32, objMenuAssignToStaffBO.CreatedBy, ParameterDirection.Input);
                }
                else
                {
                   
                        objSpPara.Add("@MenuAssignId", DbType.Int32,DBNull.Value, ParameterDirection.Input);
                        // Actions other than save and update still pass StaffId and BranchId,
                        // while the assignment id, MenuId, OrderNo, IsActive and CreatedBy are
                        // null.
                        objSpPara.Add("@StaffId", DbType.String, objMenuAssignToStaffBO.StaffId, ParameterDirection.Input);
                        objSpPara.Add("@MenuId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                        objSpPara.Add("@BranchId", DbType.Int32, objMenuAssignToStaffBO.BranchId, ParameterDirection.Input);
                        objSpPara.Add("@OrderNo", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                        objSpPara.Add("@IsActive", DbType.String, DBNull.Value, ParameterDirection.Input);
                        objSpPara.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                objSpPara.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output); 
                objCmdExec.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[AssignMenuToStaff]", ds, strTableNames, objSpPara);
                // A null or DBNull output value becomes an empty string through Convert.ToString.
                string rescode = Convert.ToString(objSpPara.GetOutputParamValue("@Rcode"));
                string resmessage = Convert.ToString(objSpPara.GetOutputParamValue("@Rmessage"));
                objMenuAssignToStaffBOList = new List<MenuAssignToStaffBO>();
                objDashBoardmenuList = new List<DashBoardmenuList>();
                if (ds != null)
                {
                   
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Each listed column is converted eagerly. A missing column, or a
                            // DBNull in any Convert.ToInt32 field (MenuAssignId, MenuId, BranchId,
                            // OrderNo, StaffId, IsActive, CreatedBy), throws, drops every row and
                            // produces code "0".
                            objMenuAssignToStaffBOList.Add(new MenuAssignToStaffBO
                            {
                                MenuAssignId = Convert.ToInt32(dr["MenuAssignId"]),
                                MenuId = Convert.ToInt32(dr["MenuId"]),
                                MenuUrl = Convert.ToString(dr["MenuUrl"]),
                                MenuName = Convert.ToString(dr["MenuName"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                OrderNo = Convert.ToInt32(dr["OrderNo"]),
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                CreatedBy = Convert.ToInt32(dr["CreatedBy"]),
                                IpAddress = Convert.ToString(dr["IpAddress"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"]) 
                            });
                        }
                    }
                    // A result table with zero rows yields RecordCount 0 and an empty list, not an
                    // error.
                    objResponseBO.RecordCount = ds.Tables[0].Rows.Count;
                }
                else
                {
                    objResponseBO.RecordCount = 0;
                }
                objResponseBO.responseCode = rescode;
                objResponseBO.responseMessage = resmessage;
                objResponseBO.responseObject = objMenuAssignToStaffBOList;
                // The success path returns here, so the final return is reached only after the
                // catch has run.
                return objResponseBO;
            }
            catch (Exception ex)
            {
                // Code "0" and the exception text replace any code the procedure returned, and
                // responseObject is not assigned on this path.
                objResponseBO.responseCode = "0";
                objResponseBO.RecordCount = 0;
                objResponseBO.responseMessage = ex.Message;

            }
            return objResponseBO;
        }


        public List<MenuAssignToStaffBO> objMenuAssignToStaffBOList { get; set; }

        public List<DashBoardmenuList> objDashBoardmenuList { get; set; }


    }
}
