/*
 * Lists the menus for a staff member in a branch by calling the [SuperAdmin].[GetAllMenusOfStaff]
 * stored procedure and mapping each row of its first result table to a StaffAssignedMenusBO.
 * GetStaffAssignedMenus reads the connection string from the application-wide "Setting" hashtable
 * and sends the branch and staff ids only for the "getall" action. It returns the rows, status
 * code and message in a ResponseStaffAssignedMenusBO, and reports exceptions as code "0".
 */
using BusinessLayer.SuperAdmin.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace BusinessLayer.SuperAdmin.API

{
    public class StaffAssignedMenus
    {
        private static StaffAssignedMenus staffAssignedMenus;
        /// <summary>
        /// Created on first access and then reused. The method keeps no per-call data on it.
        /// </summary>
        public static StaffAssignedMenus _getInstance
        {
            get
            {
                if (staffAssignedMenus == null)
                {
                    staffAssignedMenus = new StaffAssignedMenus();
                }
                return staffAssignedMenus;

            }
        }
        /// <summary>
        /// Not filled by GetStaffAssignedMenus, whose local list of the same name shadows it.
        /// </summary>
        public List<StaffAssignedMenusBO> objStaffAssignedMenusBOList { get; set; }

        public ResponseStaffAssignedMenusBO GetStaffAssignedMenus(StaffAssignedMenusBO objStaffAssignedMenusBO)
        {
            ResponseStaffAssignedMenusBO objResponseStaffAssignedMenusBO = new ResponseStaffAssignedMenusBO();
            try
            {
                Hashtable htKeys = new Hashtable();

                htKeys = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];


                CommandExecutor cmdExecutor = new CommandExecutor(htKeys["ConnectionString"].ToString(), true);
                DataSet dsSliderMaster = new DataSet();
                String[] strTableName = { "StaffAssignedMenus" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objStaffAssignedMenusBO.Action, ParameterDirection.Input);
                // Case-insensitive. For any other Action the procedure gets neither @BranchId nor
                // @StaffId. A null Action throws and is reported as code "0".
                if (objStaffAssignedMenusBO.Action.ToLower() == "getall")
                {                    
                    objSpParameters.Add("@BranchId", DbType.Int32, objStaffAssignedMenusBO.BranchId, ParameterDirection.Input);                    
                    // StaffId is sent as a string parameter, while BranchId goes as Int32.
                    objSpParameters.Add("@StaffId", DbType.String, objStaffAssignedMenusBO.StaffId, ParameterDirection.Input);                    
                }
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                
                // If no result table comes back, Tables[0] below throws and the catch returns code
                // "0".
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[SuperAdmin].[GetAllMenusOfStaff]", dsSliderMaster, strTableName, objSpParameters);
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<StaffAssignedMenusBO> objStaffAssignedMenusBOList = new List<StaffAssignedMenusBO>();
                if (dsSliderMaster != null)
                {
                    if (dsSliderMaster.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in dsSliderMaster.Tables[0].Rows)
                        {
                            // IsAssigned is read as an integer and IsActive as text. A DBNull in
                            // MenuId or IsAssigned makes Convert.ToInt32 throw, which fails the
                            // whole call.
                            objStaffAssignedMenusBOList.Add(new StaffAssignedMenusBO
                            {
                                MenuId = Convert.ToInt32(dataRow["MenuId"]),
                                MenuName = Convert.ToString(dataRow["MenuName"]),
                                MenuUrl = Convert.ToString(dataRow["MenuUrl"]),
                                IsActive = Convert.ToString(dataRow["IsActive"]),
                                IsAssigned = Convert.ToInt32(dataRow["IsAssigned"]),
                            });
                        }
                        objResponseStaffAssignedMenusBO.responseObject = objStaffAssignedMenusBOList;
                        objResponseStaffAssignedMenusBO.responseCode = responseCode;
                        objResponseStaffAssignedMenusBO.RecordCount = dsSliderMaster.Tables[0].Rows.Count;
                        objResponseStaffAssignedMenusBO.responseMessage = responseMessage;
                    }
                    else
                    {
                        // With no rows, responseCode is left at the response object's default
                        // instead of the procedure's @Rcode. RecordCount is 0 and responseObject
                        // stays unset.
                        objResponseStaffAssignedMenusBO.responseMessage = responseMessage;
                        objResponseStaffAssignedMenusBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a missing "Setting" entry, ends here with code "0",
                // RecordCount 0 and the exception message.
                objResponseStaffAssignedMenusBO.responseCode = "0";
                objResponseStaffAssignedMenusBO.RecordCount = 0;
                objResponseStaffAssignedMenusBO.responseMessage = ex.Message;
            }
            return objResponseStaffAssignedMenusBO;
        }
    }
}
