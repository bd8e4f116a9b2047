/*
 * Returns the staff rows that the GetTeacherClassSubjectList stored procedure yields for a class,
 * section and branch, wrapped in a ResponseReportsBO. As in the sibling API classes, _getInstance
 * hands out a lazily created shared instance. The method runs the procedure, maps each row to a
 * ClassSubjectInchargeStaffList entry and, only when rows exist, returns the procedure's own code
 * and message with the list. An empty result gets code "0" and a null responseObject, and
 * exceptions are reported as code "0" with their message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using Microsoft.SqlServer.Server;
using System.Web;
using dal;
using BusinessLayer.Parent.BO;

namespace BusinessLayer.Parent.API
{
    public class Reports
    {
        /// <summary>
        /// Built once on the first access of _getInstance and shared by every caller after that.
        /// </summary>
        private static Reports objReports;
        public static Reports _getInstance
        {
            get
            {
                if (Reports.objReports == null)
                {
                    Reports.objReports = new Reports();
                }
                return Reports.objReports;
            }
        }

        public List<ClassSubjectInchargeStaffList> objCSISL = new List<ClassSubjectInchargeStaffList>();

        //THIS FUNCTION ADDED TO GET CLASS INCHARGE,SUBJECT TEACHER,SUBJECT INCHARGE DETAILS
        public ResponseReportsBO GetClassSubjectStaffList(ReportsBO objReportsBO)
        {
            // Unlike the birthday and anniversary lookups, this method returns the procedure's
            // output message on success, and it leaves responseObject null when nothing matches.
            ResponseReportsBO response = new ResponseReportsBO();
            try
            {

                Hashtable htBusiness = new Hashtable();
                CommandExecutor cmd;
                // Requires Application["Setting"] to be a Hashtable that holds a
                // "ConnectionString" string; a missing request context or entry throws into the
                // catch.
                cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tablenames = new string[] { "StaffList" };
                SpParameters sqlParameter = new SpParameters(RdbmsType.SqlServer);
                // ClassId, SectionId and BranchId are all sent as Int32 inputs, so the procedure
                // receives these three filters together.
                sqlParameter.Add("@ClassId", DbType.Int32, objReportsBO.ClassId, ParameterDirection.Input);
                sqlParameter.Add("@SectionId", DbType.Int32, objReportsBO.SectionId, ParameterDirection.Input);
                sqlParameter.Add("@BranchId", DbType.Int32, objReportsBO.BranchId, ParameterDirection.Input);
                sqlParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sqlParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmd.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "GetTeacherClassSubjectList", ds, tablenames, sqlParameter);
                // Both output values are read only after ExecuteDataSet returns; an Int16 code of
                // 1, for example, becomes the string "1".
                string responseCode = Convert.ToString(sqlParameter.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(sqlParameter.GetOutputParamValue("@Rmessage"));

                List<ClassSubjectInchargeStaffList> objCSISL = new List<ClassSubjectInchargeStaffList>();

                if (ds != null)
                {
                    // If the procedure returned no table, indexing Tables[0] throws and the catch
                    // sets code "0" with RecordCount 0.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Every column is copied as text; a bit column in IsClassIncharge
                            // comes through as "True" or "False", and a database NULL becomes an
                            // empty string.
                            objCSISL.Add(new ClassSubjectInchargeStaffList()
                            {
                                StaffName = Convert.ToString(dr["StaffName"]),
                                StaffCode = Convert.ToString(dr["StaffCode"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SubjectName = Convert.ToString(dr["SubjectName"]),
                                IsClassIncharge = Convert.ToString(dr["IsClassIncharge"])
                            });
                        }

                        // The whole staff list is wrapped in a single ReportsBO, so responseObject
                        // always holds one element on this path.
                        List<ReportsBO> responseList = new List<ReportsBO>();
                        responseList.Add(new ReportsBO()
                        {
                            ClassSubjectInchargeStaffList = objCSISL,
                        });
                        response.responseCode = responseCode;
                        response.responseMessage = responseMessage;
                        response.RecordCount = ds.Tables[0].Rows.Count;
                        response.responseObject = responseList;
                    }
                    else
                    {
                        // Zero rows are reported with a fixed code "0" instead of the procedure's
                        // code, so callers cannot tell this case from an exception by the code
                        // alone.
                        response.responseCode = "0";
                        response.responseMessage = "record not exist in database";
                        response.RecordCount = 0;
                        response.responseObject = null;
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                response.responseCode = "0";
                response.RecordCount = 0;
                // Any exception from the connection lookup, the procedure call or the row mapping
                // is reported here with the exception's own message.
                response.responseMessage = ex.Message;
            }
            return response;
        }

    }
}
