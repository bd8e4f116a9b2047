/*
 * Produces per-date counts of student registrations for a branch and school within an optional
 * date range. The caller's dates arrive as day-month-year text and are rewritten as year-month-day
 * strings before the stored procedure runs. Each returned row becomes a StudentRegistrationCountBO
 * holding the registration date and the total, both as strings. Unlike the other result methods,
 * an empty result is reported with code "0" and "Data Not Found !!!" in place of the procedure's
 * own code and message.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.VALRIVEX.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Web;

namespace BusinessLayer.VALRIVEX.API
{
    public class StudentRegistrationCount
    {
        private static StudentRegistrationCount studentRegistrationCount;
        /// <summary>
        /// Creates the shared instance on first access and returns it on every later access.
        /// </summary>
        public static StudentRegistrationCount _getInstance
        {
            get
            {
                if (studentRegistrationCount == null)
                {
                    studentRegistrationCount = new StudentRegistrationCount();
                }
                return studentRegistrationCount;
            }
        }

        private List<StudentRegistrationCountBO> objStudentRegistrationCountList { get; set; }

        public ResponseStudentRegistrationCountBO GetDateWiseStudentRegCountList(StudentRegistrationCountBO objStudentRegistrationCount)
        {
            // Created before the try so every path, the catch included, fills and returns this
            // same object.
            ResponseStudentRegistrationCountBO objresponse = new ResponseStudentRegistrationCountBO();
            try
            {
                Hashtable settings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExecutor = new CommandExecutor((string)settings["ConnectionString"], true);
                DataSet dsStudentMaster = new DataSet();
                string[] tablenames = { "StudentMaster" };

                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@BranchId", DbType.Int32, objStudentRegistrationCount.BranchId, ParameterDirection.Input);
                spParameters.Add("@SchoolId", DbType.Int32, objStudentRegistrationCount.SchoolId, ParameterDirection.Input);
                
                // A null or empty FromDate sends NULL for that bound; otherwise the text must be
                // exactly a two-digit day, two-digit month and four-digit year joined by dashes,
                // or ParseExact throws a FormatException that ends in the catch block.
                if (!string.IsNullOrEmpty(objStudentRegistrationCount.FromDate))
                {
                    DateTime dtfromdate = DateTime.ParseExact(objStudentRegistrationCount.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);

                    // Sent as a yyyy-MM-dd string, so the day and year fields swap ends;
                    // InvariantCulture keeps parsing independent of the server's culture.
                    spParameters.Add("@FromDate", DbType.String, dtfromdate.ToString("yyyy-MM-dd"), ParameterDirection.Input);                   
                }
                else
                {
                    spParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // ToDate follows the same rules as FromDate; the two bounds are handled
                // separately, so either may be left open.
                if (!string.IsNullOrEmpty(objStudentRegistrationCount.ToDate))
                {
                    DateTime dttodate = DateTime.ParseExact(objStudentRegistrationCount.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    spParameters.Add("@ToDate", DbType.String, dttodate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    spParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }                
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[SP_GETDatewiseStudentRegisterCountList]", dsStudentMaster, tablenames, spParameters);

                string responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                List<StudentRegistrationCountBO> objStudentRegistrationCountList = new List<StudentRegistrationCountBO>();
                if (dsStudentMaster != null)
                {
                    // Tables[0] is read without checking the table count, so a call that returns
                    // no result table throws and ends in the catch block; an empty table takes the
                    // else branch.
                    if (dsStudentMaster.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsStudentMaster.Tables[0].Rows)
                        {
                            // Both fields go through Convert.ToString, so NULL becomes an empty
                            // string and no date or number formatting is applied here.
                            StudentRegistrationCountBO objStudentCountResponseBO = new StudentRegistrationCountBO()
                            {
                                RegistrationDate = Convert.ToString(dr["RegistrationDate"]),
                                Total = Convert.ToString(dr["Total"]),
                            };

                            objStudentRegistrationCountList.Add(objStudentCountResponseBO);
                        }
                        // The procedure's own code and message are passed through only when at
                        // least one row came back.
                        objresponse.responseCode = responseCode;
                        objresponse.responseMessage = responseMessage;
                        objresponse.responseObject = objStudentRegistrationCountList;
                        // RecordCount equals the row count, which is also the list length.
                        objresponse.RecordCount = dsStudentMaster.Tables[0].Rows.Count;
                    }
                    else
                    {
                        // No rows: the procedure's outputs are replaced by code "0" and a fixed
                        // message, and responseObject is an empty list rather than null.
                        objresponse.responseCode = "0";
                        objresponse.responseMessage = "Data Not Found !!!";
                        objresponse.responseObject = objStudentRegistrationCountList;
                        objresponse.RecordCount = 0;
                    }
                }
                else
                {
                    objresponse.responseCode = "0";
                    objresponse.responseMessage = "Data Not Found !!!";
                    objresponse.responseObject = objStudentRegistrationCountList;
                    objresponse.RecordCount = 0;
                }
                return objresponse;
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
                // Exceptions give code "0", the exception message and a null responseObject;
                // RecordCount is not set on this path.
                objresponse.responseCode = "0";
                objresponse.responseMessage = ex.Message;
                objresponse.responseObject = null;
                return objresponse;
            }

        }

   }

}
