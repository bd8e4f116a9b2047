/*
 * Reads and writes per-branch pairs of student and menu through the GetNotAssignedMenuStudentWise
 * and SaveNotAssignedMenuStudentWise procedures. GetUnassignMenuStudentwise sends an Action with
 * parameters chosen for "get" or "delete" and maps the first result table into
 * StudentUnassignMenuBO rows. SaveUnassignMenuStudentwise packs the request's StudentId and MenuId
 * pairs into a table-valued parameter and treats only @Rcode "1" as success. Both read the
 * connection string from web application state and report failures as responseCode "0" instead of
 * throwing. Callers use the shared instance created on the first read of _getInstance.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.SuperAdmin.BO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;

namespace BusinessLayer.SuperAdmin.API
{
    public class StudentUnassignMenu
    {
        /// <summary>
        /// Stays null until _getInstance is first read.
        /// </summary>
        private static StudentUnassignMenu instance;

        /// <summary>
        /// Creates the instance on the first read and returns that same object afterwards.
        /// </summary>
        public static StudentUnassignMenu _getInstance
        {
            get
            {
                if (instance == null)
                {
                    instance = new StudentUnassignMenu();
                }
                return instance;
            }
        }
        /// <summary>
        /// An instance field on the shared singleton. It is not used; each Get builds its own list
        /// in a local.
        /// </summary>
        List<StudentUnassignMenuBO> objStuMenu = new List<StudentUnassignMenuBO>();

        public ResponseClass<StudentUnassignMenuBO> GetUnassignMenuStudentwise(StudentUnassignMenuBO objStuMenuBO)
        {
            ResponseClass<StudentUnassignMenuBO> objResponse = new ResponseClass<StudentUnassignMenuBO>();
            try
            {
                Hashtable Hs = new Hashtable();
                dal.CommandExecutor myCommandExecutor = new dal.CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet sdsBhk = new DataSet();
                string[] strparameterbhk = { "Unassigned Menu Master" };
                dal.SpParameters sparameterbhk = new dal.SpParameters(dal.RdbmsType.SqlServer);
                sparameterbhk.Add("@Action", DbType.String, objStuMenuBO.Action, ParameterDirection.Input);
                if(objStuMenuBO.Action.ToLower() =="get")
                {
                    sparameterbhk.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    // BranchId is bound as a string parameter, here and in the save method.
                    sparameterbhk.Add("@BranchId", DbType.String, objStuMenuBO.BranchId, ParameterDirection.Input);
                    sparameterbhk.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                if (objStuMenuBO.Action.ToLower() == "delete")
                {
                    sparameterbhk.Add("@Id", DbType.Int32, objStuMenuBO.Id, ParameterDirection.Input);
                    sparameterbhk.Add("@BranchId", DbType.String, objStuMenuBO.BranchId, ParameterDirection.Input);
                    sparameterbhk.Add("@CreatedBy", DbType.Int32, objStuMenuBO.CreatedBy, ParameterDirection.Input);
                }
                sparameterbhk.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sparameterbhk.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                myCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GetNotAssignedMenuStudentWise]", sdsBhk, strparameterbhk, sparameterbhk);
                string ErrorCode = Convert.ToString(sparameterbhk.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(sparameterbhk.GetOutputParamValue("@Rmessage"));
                // Code and message are stored before the rows are read, so they still reach the
                // caller when the procedure returns no table at all.
                objResponse.responseMessage = responseMessage;
                objResponse.responseCode = ErrorCode;
                List<StudentUnassignMenuBO> objStuMenu = new List<StudentUnassignMenuBO>();
                // With no result table, the reply keeps the procedure's code and message and
                // leaves responseObject and recordCount at their defaults.
                if (sdsBhk.Tables.Count > 0)
                {
                    if (sdsBhk.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in sdsBhk.Tables[0].Rows)
                        {
                            // Each integer column goes through Convert.ToInt32, so a DBNull in Id,
                            // StudentId, CurrentClassId, SectionId or MenuId throws and the whole
                            // call falls to the catch.
                            objStuMenu.Add(new StudentUnassignMenuBO()
                            {
                                Id = Convert.ToInt32(row["Id"]),
                                StudentId = Convert.ToInt32(row["StudentId"]),
                                StudentName = Convert.ToString(row["StudentName"]),
                                ClassId = Convert.ToInt32(row["CurrentClassId"]),
                                Class = Convert.ToString(row["ClassMasterName"]),
                                SectionId = Convert.ToInt32(row["SectionId"]),
                                Section = Convert.ToString(row["SectionName"]),
                                MenuId = Convert.ToInt32(row["MenuId"]),
                                Menu = Convert.ToString(row["MenuName"])
                            });
                        }
                        objResponse.responseCode = ErrorCode;
                        objResponse.recordCount = sdsBhk.Tables[0].Rows.Count;
                        objResponse.responseObject = objStuMenu;
                        objResponse.responseMessage = responseMessage;
                    }
                    else
                    {

                        // An empty table gives a null list, recordCount 0 and the procedure's own
                        // message.
                        objResponse.responseObject = null;
                        objResponse.responseCode = ErrorCode;
                        objResponse.recordCount = 0;
                        objResponse.responseMessage = responseMessage;
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Any exception, including a null Action at ToLower, becomes code "0" with the
                // exception text.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }

        public ResponseClass<StudentUnassignMenuBO> SaveUnassignMenuStudentwise(StudentUnassignMenuBO objStuMenuBO)
        {
            ResponseClass<StudentUnassignMenuBO> objResponse = new ResponseClass<StudentUnassignMenuBO>();
            try
            {
                DataTable dt = new DataTable();
                // A structured parameter matches columns by position, so StudentId must stay first
                // and MenuId second.
                dt.Columns.Add("StudentId", typeof(int));
                dt.Columns.Add("MenuId", typeof(int));
                Hashtable Hs = new Hashtable();
                dal.CommandExecutor myCommandExecutor = new dal.CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // A null MenuIdslist throws here and is caught, while an empty list sends a table
                // with no rows.
                foreach (MenuIdsList entity in objStuMenuBO.MenuIdslist)
                {
                    dt.Rows.Add(entity.StudentId, entity.MenuId);
                }
                dal.SpParameters sparameterbhk = new dal.SpParameters(dal.RdbmsType.SqlServer);
                sparameterbhk.Add("@BranchId", DbType.String, objStuMenuBO.BranchId, ParameterDirection.Input);
                // Added through AddSQL because a table-valued parameter needs
                // SqlDbType.Structured, which DbType cannot express.
                sparameterbhk.AddSQL("@StuMenuList", SqlDbType.Structured, dt, ParameterDirection.Input);
                sparameterbhk.Add("@CreatedBy", DbType.Int32, objStuMenuBO.CreatedBy, ParameterDirection.Input);
                sparameterbhk.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                sparameterbhk.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sparameterbhk.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDBQuery reads no result set, so only the two output parameters are used
                // afterwards.
                myCommandExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "[dbo].[SaveNotAssignedMenuStudentWise]", sparameterbhk);
                string ErrorCode = Convert.ToString(sparameterbhk.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(sparameterbhk.GetOutputParamValue("@Rmessage"));
                objResponse.responseMessage = responseMessage;
                objResponse.responseCode = ErrorCode;
                if (ErrorCode == "1")
                {
                    objResponse.responseObject = null;
                    objResponse.responseCode = ErrorCode;
                    objResponse.recordCount = 1;
                    objResponse.responseMessage = responseMessage;
                }
                else
                {
                    objResponse.responseObject = null;
                    objResponse.responseCode = "0";
                    objResponse.recordCount = 0;
                    objResponse.responseMessage = "Data Not Save Due Error...";
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Failures reach the caller as code "0" with the exception text, and
                // responseObject stays unset.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
    }
}
