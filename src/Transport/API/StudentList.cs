/*
 * Fetches transport students from SQL Server, either by route or by a transport shift-route
 * relation, and returns them in a BO.ResponseStudentListBO. Both methods share one flow. They take
 * the connection string from the application "Setting" hashtable, bind two Int32 inputs plus the
 * @Rmessage and @Rcode outputs, and fill a DataSet. They then map the first table's rows to
 * BO.TransportStudentList and wrap the list in a single BO.StudentListBO. They differ only in the
 * procedure called and the first parameter. Empty results and exceptions both come back as code
 * "0" with RecordCount 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.Transport.API
{
    public class StudentList
    {

        #region Object Declaration
        /// <summary>
        /// Backing field for the lazily created shared instance; the methods keep no state on it,
        /// so one object serves every caller.
        /// </summary>
        private static StudentList objectStudentList;
        /// <summary>
        /// Creates the instance on the first read and returns that same object afterwards.
        /// </summary>
        public static StudentList _getInstance
        {
            get
            {
                if (objectStudentList == null)
                {
                    objectStudentList = new StudentList();
                }
                return objectStudentList;
            }
        }
        #endregion
        public List<BO.TransportStudentList> objTransportStudentList { get; set; }
        /// <summary>
        /// Returns the students on one route of one branch via Transport.GetStudentByRouteId; the
        /// response carries the procedure's own code and message only when at least one row comes
        /// back.
        /// </summary>
        public BO.ResponseStudentListBO GetStudentByRouteId(BO.StudentListBO objStudentListBO)
        {
            BO.ResponseStudentListBO objResStudentListBO = new BO.ResponseStudentListBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable htOut = new Hashtable();
                // Needs an ASP.NET request context and a "Setting" hashtable with a
                // "ConnectionString" entry in application state; otherwise the access throws
                // inside the try.
                dal.CommandExecutor objCommandExecutor = new dal.CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                string[] tname = new string[] { "StudentMaster" };
                dal.SpParameters objSpParameters = new dal.SpParameters(dal.RdbmsType.SqlServer);
                objSpParameters.Add("@RouteId", System.Data.DbType.Int32, objStudentListBO.RouteId, System.Data.ParameterDirection.Input);
                objSpParameters.Add("@BranchId", System.Data.DbType.Int32, objStudentListBO.BranchId, System.Data.ParameterDirection.Input);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Transport.GetStudentByRouteId", ds, tname, objSpParameters);


                List<BO.TransportStudentList> objTransportStudentList = new List<BO.TransportStudentList>();
                // Read after execution; @Rcode was declared Int16 with a starting value of 0, and
                // its result is passed on as text.
                String responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                String responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                if (ds != null)
                {
                    // With zero rows the else branch replaces the procedure's code and message
                    // with "0" and a fixed text; a DataSet with no tables makes Tables[0] throw
                    // and lands in the catch.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in ds.Tables[0].Rows)
                        {
                            // All thirteen columns are read with Convert.ToString, so NULLs become
                            // empty strings; a column missing from the result set makes the
                            // indexer throw and the whole call returns the error response.
                            objTransportStudentList.Add(new BO.TransportStudentList
                            {
                                StudentId = Convert.ToString(item["StudentId"]),
                                StudentName = Convert.ToString(item["StudentName"]),
                                FatherName = Convert.ToString(item["FatherName"]),
                                MobileNo1 = Convert.ToString(item["MobileNo1"]),
                                MobileNo2 = Convert.ToString(item["MobileNo2"]),
                                AdmissionNumber = Convert.ToString(item["AdmissionNumber"]),
                                RollNo = Convert.ToString(item["RollNo"]),
                                ImagePath = Convert.ToString(item["ImagePath"]),
                                AddressLine1 = Convert.ToString(item["AddressLine1"]),
                                ClassName = Convert.ToString(item["ClassName"]),
                                SectionName = Convert.ToString(item["SectionName"]),
                                RouteId = Convert.ToString(item["RouteId"]),
                                RouteName = Convert.ToString(item["RouteName"])
                            });
                        }
                        // Example: 25 rows give RecordCount 25 and a one-element list whose
                        // StudentListBO holds all 25 students.
                        List<BO.StudentListBO> objStudentbo = new List<BO.StudentListBO>();
                        objStudentbo.Add(new BO.StudentListBO { TransportStudentList = objTransportStudentList });
                        objResStudentListBO.responseCode = responseCode;
                        objResStudentListBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResStudentListBO.responseObject = objStudentbo;
                        objResStudentListBO.responseMessage = responseMessage;

                    }
                    else
                    {
                        // responseObject is not assigned when nothing is found, so callers should
                        // check RecordCount before reading it.
                        objResStudentListBO.responseCode = "0";
                        objResStudentListBO.RecordCount = 0;
                        objResStudentListBO.responseMessage = "Record not exist in database";
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are not rethrown; the caller sees code "0" and the exception message.
                objResStudentListBO.responseCode = "0";
                objResStudentListBO.RecordCount = 0;
                objResStudentListBO.responseMessage = ex.Message;
            }
            return objResStudentListBO;
        }
        /// <summary>
        /// Returns the students for one round, identified by TransportShiftRouteRelationId, in one
        /// branch via Transport.GetStudentByRoundId. The row mapping and response shape are the
        /// same as in GetStudentByRouteId, so a column change in either procedure needs the
        /// matching change in that method's mapping.
        /// </summary>
        public BO.ResponseStudentListBO GetStudentByRoundId(BO.StudentListBO objStudentListBO)
        {
            BO.ResponseStudentListBO objResStudentListBO = new BO.ResponseStudentListBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable htOut = new Hashtable();
                dal.CommandExecutor objCommandExecutor = new dal.CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                string[] tname = new string[] { "StudentMaster" };
                dal.SpParameters objSpParameters = new dal.SpParameters(dal.RdbmsType.SqlServer);
                // Both inputs are bound as Int32, like RouteId and BranchId in
                // GetStudentByRouteId.
                objSpParameters.Add("@TransportShiftRouteRelationId", System.Data.DbType.Int32, objStudentListBO.TransportShiftRouteRelationId, System.Data.ParameterDirection.Input);
                objSpParameters.Add("@BranchId", System.Data.DbType.Int32, objStudentListBO.BranchId, System.Data.ParameterDirection.Input);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Transport.GetStudentByRoundId", ds, tname, objSpParameters);


                List<BO.TransportStudentList> objTransportStudentList = new List<BO.TransportStudentList>();
                String responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                String responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in ds.Tables[0].Rows)
                        {
                            // Identical mapping to GetStudentByRouteId, including RouteId and
                            // RouteName, so each student still reports its route.
                            objTransportStudentList.Add(new BO.TransportStudentList
                            {
                                StudentId = Convert.ToString(item["StudentId"]),
                                StudentName = Convert.ToString(item["StudentName"]),
                                FatherName = Convert.ToString(item["FatherName"]),
                                MobileNo1 = Convert.ToString(item["MobileNo1"]),
                                MobileNo2 = Convert.ToString(item["MobileNo2"]),
                                AdmissionNumber = Convert.ToString(item["AdmissionNumber"]),
                                RollNo = Convert.ToString(item["RollNo"]),
                                ImagePath = Convert.ToString(item["ImagePath"]),
                                AddressLine1 = Convert.ToString(item["AddressLine1"]),
                                ClassName = Convert.ToString(item["ClassName"]),
                                SectionName = Convert.ToString(item["SectionName"]),
                                RouteId = Convert.ToString(item["RouteId"]),
                                RouteName = Convert.ToString(item["RouteName"])
                            });
                        }
                        List<BO.StudentListBO> objStudentbo = new List<BO.StudentListBO>();
                        objStudentbo.Add(new BO.StudentListBO { TransportStudentList = objTransportStudentList });
                        objResStudentListBO.responseCode = responseCode;
                        objResStudentListBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResStudentListBO.responseObject = objStudentbo;
                        objResStudentListBO.responseMessage = responseMessage;

                    }
                    else
                    {
                        objResStudentListBO.responseCode = "0";
                        objResStudentListBO.RecordCount = 0;
                        objResStudentListBO.responseMessage = "Record not exist in database";
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures of any step, including an unconvertible input or a missing column, end
                // here as code "0" with the exception message.
                objResStudentListBO.responseCode = "0";
                objResStudentListBO.RecordCount = 0;
                objResStudentListBO.responseMessage = ex.Message;
            }
            return objResStudentListBO;
        }
    }
}
