/*
 * Reads the class-incharge staff assignments for a branch and saves an assignment, each through a
 * stored procedure. A single lazily created instance is shared through `_getInstance`. Both
 * methods take the connection string from the "Setting" hashtable in HTTP application state, add
 * output parameters `@Rcode` and `@Rmessage`, and read them back after execution.
 * `GetClassIncharge` maps the returned rows into a list. `SaveUpdateClassIncharge` runs a
 * non-query and returns only the procedure's code and message. Exceptions in either method become
 * code "0" with the exception message.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.RALVINEX.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.RALVINEX.API
{
    public class ClassIncharge
    {
        private static ClassIncharge objClassIncharge;
        /// <summary>
        /// Creates the instance on first read and returns that same object on every later read.
        /// </summary>
        public static ClassIncharge _getInstance
        {
            get
            {
                if (objClassIncharge == null)
                {
                    objClassIncharge = new ClassIncharge();
                }
                return objClassIncharge;
            }
        }
        public List<ClassInchargeBO> objClassInchargeList { get; set; }

        /// <summary>
        /// Only `BranchId` is sent. The first result table is mapped row by row into
        /// `ClassInchargeBO` items.
        /// </summary>
        public ResponseClassInchargeBO GetClassIncharge(ClassInchargeBO objClassInchargeBO)
        {
            ResponseClassInchargeBO objRes = new ResponseClassInchargeBO();
            try
            {
                
                DataSet ds = new DataSet();
                Hashtable setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor obj = new CommandExecutor((string)setting["ConnectionString"], true);

                // This name is given to the first result table, but rows are later read by index
                // 0.
                string[] tableNames = { "StudentMaster" };
                SpParameters objSpPara = new SpParameters(RdbmsType.SqlServer);
                objSpPara.Add("@BranchId", System.Data.DbType.Int32, objClassInchargeBO.BranchId, ParameterDirection.Input);
                objSpPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // The output values are readable only after this call completes, which is why the
                // code and message are read below it.
                obj.ExecuteDataSet(CommandType.StoredProcedure, "GetClassIncharge", ds, tableNames, objSpPara);


                List<ClassInchargeBO> objClassInchargeList = new List<ClassInchargeBO>();
                string rcode = Convert.ToString(objSpPara.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(objSpPara.GetOutputParamValue("@Rmessage"));


                if (ds != null)
                {
                    // This assumes the procedure returned at least one result set; otherwise
                    // `Tables[0]` throws.
                    if (ds.Tables[0].Rows.Count > 0)
                    {

                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // `Convert.ToInt16` accepts only -32768 to 32767, so an id such as
                            // 40000 throws `OverflowException` and the call returns code "0". A
                            // `DBNull` id throws as well.
                            objClassInchargeList.Add(new ClassInchargeBO()
                            {
                                ClassInchargeId = Convert.ToInt16(dr["ClassInchargeId"]),
                                StaffId = Convert.ToInt16(dr["StaffId"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                               FatherName = Convert.ToString(dr["FatherName"]),
                                StaffCode = Convert.ToString(dr["StaffCode"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                            });

                            // These are reassigned on every row. The list reference and the table
                            // row count do not change, so the final values are the same as setting
                            // them once after the loop.
                            objRes.responseCode = rcode;
                            objRes.RecordCount = ds.Tables[0].Rows.Count;
                            objRes.responseObject = objClassInchargeList;
                            objRes.responseMessage = rmessage;
                        }
                    }
                    else
                    {
                        // An empty result gives a fixed message and code "0", ignoring whatever
                        // message the procedure returned.
                        objRes.responseCode = "0";
                        objRes.RecordCount = 0;
                        objRes.responseMessage = "Record not exist in database";
                    }
                }
            }
            catch (Exception ex)
            {
                objRes.responseCode = "0";
                objRes.RecordCount = 0;
                objRes.responseMessage = ex.Message;
            }
            return objRes;
        }


        /// <summary>
        /// Sends class, branch, section, staff, creator and client IP to the procedure. Whether the
        /// procedure inserts or updates is decided by the procedure, not here.
        /// </summary>
        public ResponseClassInchargeBO SaveUpdateClassIncharge(ClassInchargeBO objClassInchargeBO)
        {
            ResponseClassInchargeBO objRes = new ResponseClassInchargeBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor obj = new CommandExecutor((string)setting["ConnectionString"], true);
                SpParameters objSpPara = new SpParameters(RdbmsType.SqlServer);
                objSpPara.Add("@ClassId", System.Data.DbType.Int32, objClassInchargeBO.ClassId, ParameterDirection.Input);
                objSpPara.Add("@BranchId", System.Data.DbType.Int32, objClassInchargeBO.BranchId, ParameterDirection.Input);
                objSpPara.Add("@SectionId", System.Data.DbType.Int32, objClassInchargeBO.SectionId, ParameterDirection.Input);
                objSpPara.Add("@StaffId", System.Data.DbType.Int32, objClassInchargeBO.StaffId, ParameterDirection.Input);
                objSpPara.Add("@Createdby", System.Data.DbType.Int32, objClassInchargeBO.CreatedBy, ParameterDirection.Input);
                // The IP address comes from `CommonMethods.GetIPAddress` and is stored with the
                // change as `@ipAddress`.
                objSpPara.Add("@ipAddress", System.Data.DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // Runs without a result set, so only the output parameters carry the outcome back.
                obj.ExecuteDBQuery(CommandType.StoredProcedure, "SaveUpdateClassIncharge", objSpPara);
                string rcode = Convert.ToString(objSpPara.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(objSpPara.GetOutputParamValue("@Rmessage"));
                // `RecordCount` is left at its default on this path; callers should judge success
                // by `responseCode` and `responseMessage`.
                objRes.responseCode = rcode;
                objRes.responseMessage = rmessage;
            }
            catch (Exception ex)
            {
                // Any exception, including a missing request context or setting, ends here with
                // code "0".
                objRes.responseCode = "0";
                objRes.RecordCount = 0;
                objRes.responseMessage = ex.Message;
            }
            return objRes;
        }
    }
}
