/*
 * Fetches calendar days for a branch and staff category from a start date. A stored procedure runs
 * with those three values, and each row of its first result table becomes a GetSchoolCalenderList
 * item: day status, date, hour thresholds, in and out times and a description. The response
 * carries the procedure's code and message with the row count, or code "0" and a fixed message
 * when no rows come back. Any exception inside the method is returned as code "0" with its
 * message. The shared instance also keeps the latest call's list in objGetSchoolCalenderList.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using dal;
using System.Web;
using BusinessLayer.GALMEVIO.BO;

namespace BusinessLayer.GALMEVIO.API
{
    public class GetSchoolCalender
    {
        private static GetSchoolCalender getSchoolCalender;
        /// <summary>
        /// Created on first access and returned unchanged afterwards, so all callers share one
        /// object and its list property.
        /// </summary>
        public static GetSchoolCalender _getInstance
        {
            get
            {
                if (getSchoolCalender == null)
                {
                    getSchoolCalender = new GetSchoolCalender();

                }
                return getSchoolCalender;
            }
        }
        public List<GetSchoolCalenderList> objGetSchoolCalenderList { get; set; }

        /// <summary>
        /// The connection string comes from the application "Setting" table. Inputs and the two
        /// outputs are added, the procedure runs, and the rows are mapped. A throw at any step goes
        /// to the catch.
        /// </summary>
        public ResponseGetSchoolCalenderBO GetSchoolCalenderNew(GetSchoolCalenderBO objGetSchoolCalenderBO)
        {
            ResponseGetSchoolCalenderBO objResponseGetSchoolCalenderBO = new ResponseGetSchoolCalenderBO();
            try
            {
                DataSet ds = new DataSet(); DataTable dt = new DataTable(); Hashtable htParam = new Hashtable();
                CommandExecutor dBUtility = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);

                ds = new DataSet();
                String[] tables = new string[] { "BranchMaster" };
                SpParameters oParams = new SpParameters(RdbmsType.SqlServer);
                oParams.Add("@BranchId", System.Data.DbType.Int32, Convert.ToInt32(objGetSchoolCalenderBO.BranchId), ParameterDirection.Input);
                // Both ids are converted with Convert.ToInt32. A value it cannot convert throws
                // before the call.
                oParams.Add("@StaffCategoryId", System.Data.DbType.Int32, Convert.ToInt32(objGetSchoolCalenderBO.StaffCategoryId), ParameterDirection.Input);
                // FromDate is sent as text without parsing, in whatever format the caller used.
                oParams.Add("@FromDate", System.Data.DbType.String, Convert.ToString(objGetSchoolCalenderBO.FromDate), ParameterDirection.Input);
                oParams.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                oParams.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);
                dBUtility.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetSchoolCalenderNew", ds, tables, oParams);
                string Rcode = Convert.ToString(oParams.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(oParams.GetOutputParamValue("@Rmessage"));
                List<GetSchoolCalenderList> calenderList = new List<GetSchoolCalenderList>();
                // The property is pointed at this list before it is filled, so it shows the same
                // items the response does.
                objGetSchoolCalenderList = calenderList;
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Every column is read through Convert.ToString, so null values become
                            // empty strings rather than throwing. Only a column missing from the
                            // result makes the row indexer throw.
                            calenderList.Add(new GetSchoolCalenderList
                            {
                                Day_Status = Convert.ToString(dr["Day_Status"]),
                                Date = Convert.ToString(dr["Date"]),
                                AbsentMinHours = Convert.ToString(dr["AbsentMinHours"]),
                                halfDayMinHours = Convert.ToString(dr["halfDayMinHours"]),
                                PresentMinHours = Convert.ToString(dr["PresentMinHours"]),
                                TotalWorkingHours = Convert.ToString(dr["TotalWorkingHours"]),
                                Intime = Convert.ToString(dr["Intime"]),
                                Outtime = Convert.ToString(dr["Outtime"]),
                                description = Convert.ToString(dr["description"])
                            });
                        }
                        // The wrapper echoes only BranchId from the request; the staff category
                        // and start date are not copied back.
                        List<GetSchoolCalenderBO> p = new List<GetSchoolCalenderBO>(); p.Add(new GetSchoolCalenderBO { BranchId = objGetSchoolCalenderBO.BranchId, getSchoolCalenderList = calenderList });

                        objResponseGetSchoolCalenderBO.responseCode = Rcode;
                        objResponseGetSchoolCalenderBO.responseMessage = Rmessage;
                        objResponseGetSchoolCalenderBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseGetSchoolCalenderBO.responseObject = p;
                    }
                    else
                    {
                        // An empty table yields code "0" and the fixed message, overriding the
                        // procedure's outputs.
                        objResponseGetSchoolCalenderBO.responseMessage = "Record not exist in database";
                        objResponseGetSchoolCalenderBO.RecordCount = 0;
                        objResponseGetSchoolCalenderBO.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                // Failure sets code "0" and the exception's message. RecordCount and
                // responseObject are not touched.
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
                objResponseGetSchoolCalenderBO.responseCode = "0";
                objResponseGetSchoolCalenderBO.responseMessage = ex.Message;

            }
            return objResponseGetSchoolCalenderBO;
        }
    }
}
