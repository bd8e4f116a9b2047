/*
 * Looks up students whose attendance is not marked for a branch, class and section over a date
 * range, using a stored procedure. Each returned row becomes an item in a list carried by a
 * response object. A single lazily created instance is shared through `_getInstance`. The
 * connection string is read from the "Setting" hashtable in the current HTTP application state, so
 * calls need a live request context. Any failure, including a bad date string, is reported as code
 * "0" with the exception message.
 */
using BusinessLayer.RALVINEX.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Web;

namespace BusinessLayer.RALVINEX.API
{
    public class AttendanceNotMarked
    {
        private static AttendanceNotMarked attendanceNotMarked;
        /// <summary>
        /// Creates the instance on first read and returns that same object on every later read.
        /// </summary>
        public static AttendanceNotMarked _getInstance
        {
            get
            {
                if (attendanceNotMarked == null)
                {
                    attendanceNotMarked = new AttendanceNotMarked();
                }
                return attendanceNotMarked;
            }
        }
        public List<AttendanceNotMarkedBO> objAttendanceNotMarkedBOList { get; set; }


        /// <summary>
        /// Builds the parameter list, runs the procedure, reads its output code and message, then
        /// maps the first result table into the response.
        /// </summary>
        public ResponseAttendanceNotMarkedBO GetAttendanceNotMarked(AttendanceNotMarkedBO objAttendanceNotMarkedBO)
        {
            ResponseAttendanceNotMarkedBO objRes = new ResponseAttendanceNotMarkedBO();
            try
            {

                // `HttpContext.Current` is null outside a request, so the dereference throws and
                // the catch block turns that into a code "0" response.
                Hashtable setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor obj = new CommandExecutor((string)setting["ConnectionString"], true);
                DataSet ds = new DataSet();
                // This name is given to the first result table, but rows are read by index 0, not
                // by this name.
                string[] tableNames = { "Category Master" };
                SpParameters objSpPara = new SpParameters(RdbmsType.SqlServer);
                objSpPara.Add("@Action", DbType.String, objAttendanceNotMarkedBO.Action, ParameterDirection.Input);


                // `ToLower` makes the match case-insensitive. Any other action sends only
                // `@Action` plus the two output parameters.
                if (objAttendanceNotMarkedBO.Action.ToLower() == "notmark")
                {
                    // `ParseExact` needs two-digit day and month and a four-digit year, separated
                    // by hyphens. A value such as "5-3-" plus a year has no leading zeros, throws
                    // `FormatException` and ends in the catch block.
                    DateTime FromDate = DateTime.ParseExact(objAttendanceNotMarkedBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    DateTime ToDate = DateTime.ParseExact(objAttendanceNotMarkedBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);

                    // Dates are re-rendered year first and sent as text (`DbType.String`), not as
                    // date values.
                    objSpPara.Add("@FromDate", DbType.String, FromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    objSpPara.Add("@ToDate", DbType.String, ToDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    objSpPara.Add("@BranchId", DbType.Int32, objAttendanceNotMarkedBO.BranchId, ParameterDirection.Input);
                    objSpPara.Add("@ClassId", DbType.Int32, objAttendanceNotMarkedBO.ClassId, ParameterDirection.Input);
                    objSpPara.Add("@SectionId", DbType.Int32, objAttendanceNotMarkedBO.SectionId, ParameterDirection.Input);
                }
                
                objSpPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                obj.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.notmarkStudenAtendence2", ds, tableNames, objSpPara);
                string rcode = Convert.ToString(objSpPara.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(objSpPara.GetOutputParamValue("@Rmessage"));

                List<AttendanceNotMarkedBO> objAttendanceNotMarkedBOList = new List<AttendanceNotMarkedBO>();
                if (ds != null)
                {
                    // This assumes the procedure returned at least one result set; otherwise
                    // `Tables[0]` throws.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // A missing column throws. A `DBNull` in an Int32 column makes
                            // `Convert.ToInt32` throw, and the whole call falls into the catch.
                            // `Convert.ToString` turns `DBNull` into an empty string.
                            objAttendanceNotMarkedBOList.Add(new AttendanceNotMarkedBO()
                            {
                               StudentId = Convert.ToInt32(dr["StudentId"]),
                               StudentName = Convert.ToString(dr["StudentName"]),
                               FatherName = Convert.ToString(dr["FatherName"]),
                               RollNo = Convert.ToString(dr["RollNo"]),
                               EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                               AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                               MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                               MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                               ClassId = Convert.ToInt32(dr["ClassId"]),
                               ClassName = Convert.ToString(dr["ClassName"]),
                               SectionId = Convert.ToInt32(dr["SectionId"]),
                               SectionName = Convert.ToString(dr["SectionName"]),

                            });
                        }
                        objRes.responseObject = objAttendanceNotMarkedBOList;
                        objRes.responseCode = rcode;
                        objRes.RecordCount = ds.Tables[0].Rows.Count;
                        objRes.responseMessage = rmessage;
                    }
                    else
                    {
                        // On an empty result, `responseCode` keeps its default and no list is
                        // attached; only the procedure's message is passed on.
                        objRes.responseMessage = rmessage;
                        objRes.RecordCount = 0;
                    }

                }
            }
            catch (Exception ex)
            {
                // The partly built list is dropped and only the error text is returned.
                objRes.responseCode = "0";
                objRes.RecordCount = 0;
                objRes.responseMessage = ex.Message;
            }
            return objRes;
        }

    }
}
