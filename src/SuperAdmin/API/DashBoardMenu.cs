/*
 * Reads dashboard menu entries from the stored procedure [dbo].[DashboardMenu] and returns them as
 * DashBoardMenuBO items. A single shared instance comes from _getInstance.
 * AddUpdateGetDashBoardMenu sends only the caller's Action plus the @Rcode and @Rmessage outputs.
 * It then copies those outputs and the mapped rows of the first result table into a
 * ResponseDashBoardMenuBO. Exceptions are caught and reported as code "0" with their message.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.SuperAdmin.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
namespace BusinessLayer.SuperAdmin.API
{
    public class DashBoardMenu
    {
        #region Attribute
        /// <summary>
        /// Created on the first read of _getInstance and shared by every later caller.
        /// </summary>
        private static DashBoardMenu dashBoardMenu;
        #endregion

        #region Instance
        public static DashBoardMenu _getInstance
        {
            get
            {
                if (dashBoardMenu == null)
                {
                    dashBoardMenu = new DashBoardMenu();
                }
                return dashBoardMenu;
            }
        }
        #endregion

        #region Properites
        /// <summary>
        /// AddUpdateGetDashBoardMenu builds a local list of the same name and does not assign this
        /// property.
        /// </summary>
        public List<DashBoardMenuBO> objDashBoardMenuBOList { get;  set; }

        public List<DashBoardMenuBO> objDashBoardMenuImagesList { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Action is passed as is, with no lowercasing or branching; the procedure alone decides
        /// what it means.
        /// </summary>
        public ResponseDashBoardMenuBO AddUpdateGetDashBoardMenu(DashBoardMenuBO objDashBoardMenuBO)
        {
            ResponseDashBoardMenuBO response = new ResponseDashBoardMenuBO();
            try
            {
                Hashtable AppSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor commandExecutor = new CommandExecutor((string)AppSettings["ConnectionString"], true);
                DataSet dataSet = new DataSet();
                string[] tableNames = new string[] { "tblDashBoardMenu" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@Action", DbType.String, objDashBoardMenuBO.Action, ParameterDirection.Input);
                // The outputs are read back after ExecuteDataSet returns.
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output); ;
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output); ;
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[DashboardMenu]", dataSet, tableNames, spParameters);
                var responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                var responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                List<DashBoardMenuBO> objDashBoardMenuBOList = new List<DashBoardMenuBO>();
                if (dataSet != null)
                {
                    // Tables[0] throws if no table came back, and the catch reports it.
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in dataSet.Tables[0].Rows)
                        {
                            // MenuId, OrderNo and IsActive go through Convert.ToInt32, which
                            // throws on DBNull and fails the whole call. The string columns turn
                            // DBNull into empty strings.
                            objDashBoardMenuBOList.Add(new DashBoardMenuBO()
                            {
                                MenuId = Convert.ToInt32(dataRow["MenuId"]),
                                MenuName = Convert.ToString(dataRow["MenuName"]),
                                MenuUrl = Convert.ToString(dataRow["MenuUrl"]),
                                OrderNo = Convert.ToInt32(dataRow["OrderNo"]),
                                IsActive = Convert.ToInt32(dataRow["IsActive"]),
                            });
                        }
                        response.responseObject = objDashBoardMenuBOList;
                        response.responseCode = responseCode;
                        response.RecordCount = dataSet.Tables[0].Rows.Count;
                        response.responseMessage = responseMessage;
                    }
                    else
                    {
                        // An empty table still returns the procedure's code and message, with a
                        // count of 0.
                        response.responseCode = responseCode;
                        response.responseMessage = responseMessage;
                        response.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures give code "0", no rows and the exception's message.
                response.responseCode = "0";
                response.RecordCount = 0;
                response.responseMessage = ex.Message;
            }
            return response;
        }
        #endregion
    }
}
