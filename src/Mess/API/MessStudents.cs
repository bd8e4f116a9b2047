/*
 * Assigns students to a mess and lists those assignments through two stored procedures.
 * SaveMessStudents places the submitted student ids in a one-column table-valued parameter for
 * Mess.AssignMess and reports success only when @Rcode is "1". GetMessStudents calls
 * Mess.GetMessStudents and maps the first result table into StudentsList items, including class,
 * section and parent names, wrapped in one MessStudentsBO. Both methods read the connection string
 * from the application "Setting" hashtable and turn any exception into code "0" with its message.
 * Callers use the shared instance from _getInstance.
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
    public class MessStudents
    {
        #region "Propery of Students"
        private static MessStudents objectMessStudents;
        /// <summary>
        /// Built the first time it is read and returned unchanged afterwards, so its
        /// objStudentsList property is common to every caller.
        /// </summary>
        public static MessStudents _getInstance
        {
            get
            {
                if (objectMessStudents == null)
                {
                    objectMessStudents = new MessStudents();
                }
                return objectMessStudents;
            }
        }

        #endregion
        public List<StudentsList> objStudentsList { get; set; }

        public ResponseMessStudentsBO SaveMessStudents(MessStudentsBO objSaveMessStudentsBO)
        {

            DataSet ds = new DataSet();
            string rcode = "";
            string rmessage = "";
            DataTable dt = new DataTable();

            // One column, StudentId. SQL Server binds table-valued parameter columns by position,
            // so its place must match the procedure's table type.
            dt.Columns.Add("StudentId");

            ResponseMessStudentsBO objResponseMessStudentsBO = new ResponseMessStudentsBO();
            try
            {

                Hashtable objSetting = new Hashtable();
                objSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                // The connection string is taken from the hashtable, and a new CommandExecutor is
                // built on each call rather than kept on the shared instance.
                CommandExecutor objceExecutor = new CommandExecutor((string)objSetting["ConnectionString"], true);

                string[] objTable = { "MessStudents" };
                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);

                //Add Parameter
                if (objSaveMessStudentsBO.Action.ToLower() == "save")
                {
                    foreach (var item in objSaveMessStudentsBO.StudentsList)
                    {
                        dt.Rows.Add(new object[] { item.StudentId });
                    }

                    // Any casing of "active" yields 1 and other text yields 0; a null status
                    // throws and is reported by the catch.
                    if (objSaveMessStudentsBO.IsActive.ToLower() == "active")
                        objParam.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    else
                        objParam.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                }

                if (objSaveMessStudentsBO.Action.ToLower() == "changestatus")
                {
                    foreach (var item in objSaveMessStudentsBO.StudentsList)
                    {
                        dt.Rows.Add(new object[] { item.StudentId });
                    }

                    if (objSaveMessStudentsBO.IsActive.ToLower() == "active")
                        objParam.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    else
                        objParam.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                }

                // Delete sends every listed student id with @IsActive fixed at 0, ignoring the
                // request's status text.
                if (objSaveMessStudentsBO.Action.ToLower() == "delete")
                {
                    foreach (var item in objSaveMessStudentsBO.StudentsList)
                    {
                        dt.Rows.Add(new object[] { item.StudentId });
                    }

                    objParam.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                }


                //For Both Action

                objParam.AddSQL("@ItemList", SqlDbType.Structured, dt, ParameterDirection.Input);

                objParam.Add("@Action", DbType.String, objSaveMessStudentsBO.Action, ParameterDirection.Input);
                objParam.Add("@CreatedBy", DbType.Int32, objSaveMessStudentsBO.CreatedBy, ParameterDirection.Input);
                objParam.Add("@BranchId", DbType.Int32, objSaveMessStudentsBO.BranchId, ParameterDirection.Input);
                objParam.Add("@MessId", DbType.Int32, objSaveMessStudentsBO.MessId, ParameterDirection.Input);
                objParam.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // The returned DataSet is not read here; only the output parameters decide the
                // response.
                objceExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Mess.AssignMess", ds, objTable, objParam);
                List<StudentsList> objStudentsList = new List<StudentsList>();
                rcode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                rmessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));
                // Only the text "1" counts as success. Every other code, such as "2" or "0",
                // becomes "0" with a fixed message in place of @Rmessage.
                if (rcode == "1")
                {
                    objResponseMessStudentsBO.responseCode = rcode;
                    objResponseMessStudentsBO.responseMessage = rmessage;
                }
                else
                {
                    objResponseMessStudentsBO.responseMessage = "Record not exist in database";
                    objResponseMessStudentsBO.responseCode = "0";
                }
            }
            catch (Exception ex)
            {
                objResponseMessStudentsBO.responseCode = "0";
                objResponseMessStudentsBO.responseMessage = ex.Message;
                objResponseMessStudentsBO.RecordCount = 0;
            }
            return objResponseMessStudentsBO;
        }

        public ResponseMessStudentsBO GetMessStudents(MessStudentsBO objGetMessStudentsBO)
        {

            DataSet ds = new DataSet();
            string rcode = "";
            string rmessage = "";

            ResponseMessStudentsBO objResponseMessStudentsBO = new ResponseMessStudentsBO();
            try
            {
                Hashtable objSetting = new Hashtable();
                objSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                // Needs a current HttpContext; a missing "Setting" entry causes a null dereference
                // that the catch turns into code "0".
                CommandExecutor objceExecutor = new CommandExecutor((string)objSetting["ConnectionString"], true);

                string[] objTable = { "MessStudentsList" };

                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);

                //Add Parameter
                if (objGetMessStudentsBO.Action.ToLower() == "get" || objGetMessStudentsBO.Action.ToLower() == "getdeactive")
                {
                    objParam.Add("@BranchId", DbType.Int32, objGetMessStudentsBO.BranchId, ParameterDirection.Input);
                    objParam.Add("@MessId", DbType.Int32, objGetMessStudentsBO.MessId, ParameterDirection.Input);
                }

                objParam.Add("@Action", DbType.String, objGetMessStudentsBO.Action, ParameterDirection.Input);
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objceExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Mess.GetMessStudents", ds, objTable, objParam);
                List<StudentsList> objStudentsList = new List<StudentsList>();
                rcode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                rmessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));

                // Three outcomes: a nonzero code with rows returns the mapped list, and a nonzero
                // code with no rows passes code and message through without setting RecordCount.
                // Code "0" returns the fixed not-found text.
                if (rcode != "0")
                {
                    if (ds != null)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow drRow in ds.Tables[0].Rows)
                            {
                                // Several properties read differently named columns: GenderId from
                                // "Gender", ClassId from "CurrentClassId", ClassName from
                                // "ClassMasterName" and JoiningDate from "UploadDate". A DBNull in
                                // any integer column, such as SectionId, makes Convert.ToInt32
                                // throw.
                                objStudentsList.Add(new StudentsList
                                {
                                    StudentMessId = Convert.ToInt32(drRow["StudentMessId"]),
                                    BranchId = Convert.ToInt32(drRow["BranchId"]),
                                    BranchName = Convert.ToString(drRow["BranchName"]),
                                    StudentId = Convert.ToInt32(drRow["StudentId"]),
                                    StudentName = Convert.ToString(drRow["StudentName"]),
                                    DOB = Convert.ToString(drRow["DOB"]),
                                    GenderId = Convert.ToInt32(drRow["Gender"]),
                                    GenderName = Convert.ToString(drRow["GenderName"]),
                                    MessId = Convert.ToInt32(drRow["MessId"]),
                                    MessName = Convert.ToString(drRow["MessName"]),
                                    MobileNo1 = Convert.ToString(drRow["MobileNo1"]),
                                    FatherName = Convert.ToString(drRow["FatherName"]),
                                    MotherName = Convert.ToString(drRow["MotherName"]),
                                    ClassId = Convert.ToInt32(drRow["CurrentClassId"]),
                                    ClassName = Convert.ToString(drRow["ClassMasterName"]),
                                    SectionId = Convert.ToInt32(drRow["SectionId"]),
                                    SectionName = Convert.ToString(drRow["SectionName"]),
                                    IsActive = Convert.ToString(drRow["IsActive"]),
                                    JoiningDate = Convert.ToString(drRow["UploadDate"])

                                });
                            }
                            // All rows go into one MessStudentsBO, so responseObject has a single
                            // entry whose StudentsList holds every student.
                            List<MessStudentsBO> messStudentsBOList = new List<MessStudentsBO>();
                            messStudentsBOList.Add(new MessStudentsBO
                            {
                                StudentsList = objStudentsList
                            });
                            objResponseMessStudentsBO.responseCode = rcode;
                            // Counts rows, not response entries: 30 student rows give RecordCount
                            // 30 while responseObject still has 1 element.
                            objResponseMessStudentsBO.RecordCount = ds.Tables[0].Rows.Count;
                            objResponseMessStudentsBO.responseObject = messStudentsBOList;
                            objResponseMessStudentsBO.responseMessage = rmessage;
                        }
                        else
                        {
                            objResponseMessStudentsBO.responseCode = rcode;
                            objResponseMessStudentsBO.responseMessage = rmessage;
                        }
                    }
                }
                else
                {
                    objResponseMessStudentsBO.responseMessage = "Record not exist in database";
                    objResponseMessStudentsBO.RecordCount = 0;
                    objResponseMessStudentsBO.responseCode = "0";
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a bad cast while mapping a row, discards partial
                // results and returns code "0" with the exception message.
                objResponseMessStudentsBO.responseCode = "0";
                objResponseMessStudentsBO.responseMessage = ex.Message;
                objResponseMessStudentsBO.RecordCount = 0;
            }
            return objResponseMessStudentsBO;
        }
    }
}
