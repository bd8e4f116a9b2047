/*
 * Assigns staff members to a mess and lists those assignments, each through its own stored
 * procedure. SaveMessStaffs turns the submitted staff ids into a one-column table-valued
 * parameter, calls Mess.AssignMessToStaff, and treats only @Rcode "1" as success. GetMessStaffs
 * calls Mess.GetMessStaffs and maps the first result table into StaffsList items wrapped in a
 * single MessStaffsBO. Both methods take the connection string from the application-wide "Setting"
 * hashtable and turn any exception into code "0" with the exception text. Callers reach the class
 * through one shared instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Mess.BO;
using dal;
using System.Collections;
using System.Web;
using BusinessLayer.CommonClass;

namespace BusinessLayer.Mess.API
{
    public class MessStaffs
    {
        #region "Propery of Staffs"
        private static MessStaffs objectMessStaffs;
        /// <summary>
        /// Creates the object on first access and returns that same object afterwards.
        /// </summary>
        public static MessStaffs _getInstance
        {
            get
            {
                if (objectMessStaffs == null)
                {
                    objectMessStaffs = new MessStaffs();
                }
                return objectMessStaffs;
            }
        }

        #endregion
        public List<StaffsList> objStaffsList { get; set; }

        public ResponseMessStaffsBO SaveMessStaffs(MessStaffsBO objSaveMessStaffsBO)
        {

            DataSet ds = new DataSet();
            string rcode = "";
            string rmessage = "";
            DataTable dt = new DataTable();

            // The single StaffId column is matched by position to the procedure's table type, so
            // any added columns must keep that order in step.
            dt.Columns.Add("StaffId");

            ResponseMessStaffsBO objResponseMessStaffsBO = new ResponseMessStaffsBO();
            try
            {

                Hashtable objSetting = new Hashtable();
                objSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                // HttpContext.Current must exist, so this runs only within a web request.
                CommandExecutor objceExecutor = new CommandExecutor((string)objSetting["ConnectionString"], true);

                string[] objTable = { "MessStaffs" };
                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);

                //Add Parameter
                if (objSaveMessStaffsBO.Action.ToLower() == "save")
                {
                    foreach (var item in objSaveMessStaffsBO.StaffsList)
                    {
                        dt.Rows.Add(new object[] { item.StaffId});
                    }

                    // Case-insensitive: "Active" or "ACTIVE" gives 1, any other text gives 0, and
                    // a null IsActive throws into the catch.
                    if (objSaveMessStaffsBO.IsActive.ToLower() == "active")
                        objParam.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    else
                        objParam.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                }

                if (objSaveMessStaffsBO.Action.ToLower() == "changestatus")
                {
                    foreach (var item in objSaveMessStaffsBO.StaffsList)
                    {
                        dt.Rows.Add(new object[] { item.StaffId});
                    }

                    if (objSaveMessStaffsBO.IsActive.ToLower() == "active")
                        objParam.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    else
                        objParam.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                }

                // Delete still sends every listed staff id but fixes @IsActive at 1 regardless of
                // the request's status text.
                if (objSaveMessStaffsBO.Action.ToLower() == "delete")
                {
                    foreach (var item in objSaveMessStaffsBO.StaffsList)
                    {
                        dt.Rows.Add(new object[] { item.StaffId});
                    }

                    objParam.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                }


                //For Both Action

                objParam.AddSQL("@ItemList", SqlDbType.Structured, dt, ParameterDirection.Input);
                
                objParam.Add("@Action", DbType.String, objSaveMessStaffsBO.Action, ParameterDirection.Input);
                objParam.Add("@CreatedBy", DbType.Int32, objSaveMessStaffsBO.CreatedBy, ParameterDirection.Input);
                objParam.Add("@BranchId", DbType.Int32, objSaveMessStaffsBO.BranchId, ParameterDirection.Input);
                objParam.Add("@MessId", DbType.Int32, objSaveMessStaffsBO.MessId, ParameterDirection.Input);
                objParam.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // This method reads nothing from ds; the outcome is judged only from the output
                // parameters.
                objceExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Mess.AssignMessToStaff", ds, objTable, objParam);
                List<StaffsList> objStaffsList = new List<StaffsList>();
                rcode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                rmessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));
                // Success requires @Rcode to be exactly "1". Any other code, such as "2", is
                // reported as "0" with a fixed message, and the procedure's own message is
                // dropped.
                if (rcode == "1")
                {
                    objResponseMessStaffsBO.responseCode = rcode;
                    objResponseMessStaffsBO.responseMessage = rmessage;
                }
                else
                {
                    objResponseMessStaffsBO.responseMessage = "Record not exist in database";
                    objResponseMessStaffsBO.responseCode = "0";
                }
            }
            catch (Exception ex)
            {
                objResponseMessStaffsBO.responseCode = "0";
                objResponseMessStaffsBO.responseMessage = ex.Message;
                objResponseMessStaffsBO.RecordCount = 0;
            }
            return objResponseMessStaffsBO;
        }

        public ResponseMessStaffsBO GetMessStaffs(MessStaffsBO objGetMessStaffsBO)
        {

            DataSet ds = new DataSet();
            string rcode = "";
            string rmessage = "";

            ResponseMessStaffsBO objResponseMessStaffsBO = new ResponseMessStaffsBO();
            try
            {
                Hashtable objSetting = new Hashtable();
                objSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objceExecutor = new CommandExecutor((string)objSetting["ConnectionString"], true);

                string[] objTable = { "MessStaffsList" };

                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);
                
                //Add Parameter
                if (objGetMessStaffsBO.Action.ToLower() == "get" || objGetMessStaffsBO.Action.ToLower() == "getdeactive")
                {
                    objParam.Add("@BranchId", DbType.Int32, objGetMessStaffsBO.BranchId, ParameterDirection.Input);
                    objParam.Add("@MessId", DbType.Int32, objGetMessStaffsBO.MessId , ParameterDirection.Input);
                }

                objParam.Add("@Action", DbType.String, objGetMessStaffsBO.Action, ParameterDirection.Input);
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objceExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Mess.GetMessStaffs", ds, objTable, objParam);
                List<StaffsList> objStaffsList = new List<StaffsList>();
                rcode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                rmessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));

                // A nonzero code with rows fills the response, and a nonzero code without rows
                // passes the code and message through with no list. Code "0" gives the fixed
                // not-found message.
                if (rcode != "0")
                {
                    if (ds != null)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow drRow in ds.Tables[0].Rows)
                            {
                                // Column names differ from property names in two places: GenderId
                                // reads "Gender" and JoiningDate reads "IssueDate". A DBNull in
                                // any integer column makes Convert.ToInt32 throw.
                                objStaffsList.Add(new StaffsList
                                {
                                    StaffMessId = Convert.ToInt32(drRow["StaffMessId"]),
                                    BranchId = Convert.ToInt32(drRow["BranchId"]),
                                    BranchName = Convert.ToString(drRow["BranchName"]),
                                    StaffId = Convert.ToInt32(drRow["StaffId"]),
                                    StaffName = Convert.ToString(drRow["StaffName"]),
                                    DOB = Convert.ToString(drRow["DOB"]),
                                    GenderId = Convert.ToInt32(drRow["Gender"]),
                                    GenderName = Convert.ToString(drRow["GenderName"]),
                                    MessId = Convert.ToInt32(drRow["MessId"]),
                                    MessName = Convert.ToString(drRow["MessName"]),
                                    MobileNo1 = Convert.ToString(drRow["MobileNo1"]),
                                    IsActive = Convert.ToString(drRow["IsActive"]),
                                    JoiningDate = Convert.ToString(drRow["IssueDate"])

                                });
                            }
                            // The whole staff list is nested inside one MessStaffsBO, so
                            // responseObject holds a single element whose StaffsList carries the
                            // rows.
                            List<MessStaffsBO> messStaffsBOList = new List<MessStaffsBO>();
                            messStaffsBOList.Add(new MessStaffsBO
                            {
                                StaffsList = objStaffsList
                            });
                            objResponseMessStaffsBO.responseCode = rcode;
                            // RecordCount is the row count, so 12 staff rows give 12, not the size
                            // of responseObject, which is 1.
                            objResponseMessStaffsBO.RecordCount = ds.Tables[0].Rows.Count;
                            objResponseMessStaffsBO.responseObject = messStaffsBOList;
                            objResponseMessStaffsBO.responseMessage = rmessage;
                        }
                        else
                        {
                            objResponseMessStaffsBO.responseCode = rcode;
                            objResponseMessStaffsBO.responseMessage = rmessage;
                        }
                    }
                }
                else
                {
                    objResponseMessStaffsBO.responseMessage = "Record not exist in database";
                    objResponseMessStaffsBO.RecordCount = 0;
                    objResponseMessStaffsBO.responseCode = "0";
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing "Setting" entry, a null Action or a missing
                // column, returns code "0" and the exception text.
                objResponseMessStaffsBO.responseCode = "0";
                objResponseMessStaffsBO.responseMessage = ex.Message;
                objResponseMessStaffsBO.RecordCount = 0;
            }
            return objResponseMessStaffsBO;
        }
    }
}
