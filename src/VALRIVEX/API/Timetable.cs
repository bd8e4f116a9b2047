/*
 * Fetches staff lists and per-staff period assignments for timetables by calling two stored
 * procedures and mapping their first result table into typed lists. Both methods read the
 * connection string from application state, add their inputs plus the @Rcode and @Rmessage
 * outputs, and fill a DataSet. They then wrap the mapped list in a single TimetableBO inside the
 * response. When rows come back, the procedure's own code and message are passed on; with no rows,
 * the method replaces them with code "0" and a fixed message. Exceptions produce code "0" with the
 * exception text and leave RecordCount and responseObject unset.
 */
using BusinessLayer.VALRIVEX.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;
namespace BusinessLayer.VALRIVEX.API
{
    public class Timetable
    {
        #region Variable
        private static Timetable objectTimetable = null;
        #endregion

        #region Method
        /// <summary>
        /// returns instance of class 'Timetable'
        /// </summary>
        public static Timetable _getInstance
        {
            // The null check and assignment are not locked, so two first requests at once can each
            // build an instance.
            get
            {
                if (objectTimetable == null)
                {
                    objectTimetable = new Timetable();
                }
                return objectTimetable;
            }
        }
        #endregion

        #region #GetStaffTimetableAPI
        /// <summary>
        /// Not filled by GetStaffTimetableAPI, which builds and returns its own list on each call.
        /// </summary>
        public List<TimetableBOList> objTimetableBOList { get; set; }
        public ResponseTimetableBO GetStaffTimetableAPI(TimetableBO objTimetableBO)
        {
            ResponseTimetableBO objResponse = new ResponseTimetableBO();
            try
            {
                Hashtable ht_Parameter = new Hashtable();
                // Requires a live HttpContext; outside a web request the lookup throws, and the
                // catch block supplies the response.
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dataSet = new DataSet();
                // The rows are read below by the index Tables[0], so this name does not decide
                // which table is mapped.
                string[] array = new string[] { "StaffMaster" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);

                spParameters.Add("@BranchId", DbType.Int32, objTimetableBO.BranchId, ParameterDirection.Input);
                spParameters.Add("@IsActive", DbType.Int32, objTimetableBO.IsActive, ParameterDirection.Input);
                spParameters.Add("@categoryId", DbType.Int32, objTimetableBO.StaffCategoryId, ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "spGetStaffTimetable", dataSet, array, spParameters);
                string RspCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string RspMsg = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                List<TimetableBOList> objTimetableBOList = new List<TimetableBOList>();

                if (dataSet != null)
                {

                    // If the procedure returns no result table, Tables[0] throws, and the catch
                    // block answers with code "0". A table with zero rows takes the else branch
                    // instead.
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        // Each row needs all seven columns. A missing column, or a DBNull in one
                        // of the three Int32 fields, makes the indexer or Convert.ToInt32 throw,
                        // and the whole call falls to the catch block, discarding rows already
                        // mapped.
                        foreach (DataRow dr in dataSet.Tables[0].Rows)
                        {
                            objTimetableBOList.Add(new TimetableBOList()
                            {
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                StaffType = Convert.ToString(dr["StaffType"]),
                                DesignationName = Convert.ToString(dr["DesignationName"]),
                                StaffCategoryId = Convert.ToInt32(dr["StaffCategoryId"]),
                                StaffCategory = Convert.ToString(dr["StaffCategory"])
                            });
                        }

                        // The list is nested one level: responseObject holds a single TimetableBO
                        // whose objectTimetableBO carries every staff row, so callers read
                        // responseObject[0].objectTimetableBO.
                        List<TimetableBO> objlstTimetableBO = new List<TimetableBO>();
                        objlstTimetableBO.Add(new TimetableBO()
                        {
                            objectTimetableBO = objTimetableBOList
                        });
                        // RecordCount is the raw row count, which equals the list length because
                        // every row is mapped.
                        objResponse.RecordCount = dataSet.Tables[0].Rows.Count;
                        objResponse.responseCode = RspCode;
                        objResponse.responseMessage = RspMsg;
                        objResponse.responseObject = objlstTimetableBO;
                    }
                    else
                    {
                        // The procedure's @Rcode and @Rmessage are ignored in this branch, and
                        // responseObject is left unset.
                        objResponse.responseMessage = "Record not exist in database";
                        objResponse.RecordCount = 0;
                        objResponse.responseCode = "0";
                    }
                }
            }

            catch (Exception ex)
            {
                var st = new StackTrace();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
        #endregion
        /// <summary>
        /// Not filled by GetStaffPeriodDayAPI, which builds and returns its own list on each call.
        /// </summary>
        public List<StaffPeriodDayList> objStaffPeriodDayList { get; set; }
        /// <summary>
        /// Lists the period, day, class, section and subject rows for one staff member; it takes
        /// the same request type as GetStaffTimetableAPI but reads only its StaffId.
        /// </summary>
        public ResponseTimetableBO GetStaffPeriodDayAPI(TimetableBO objTimetableBO)
        {
            ResponseTimetableBO objResponse = new ResponseTimetableBO();
            try
            {
                Hashtable ht_Parameter = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dataSet = new DataSet();
                string[] array = new string[] { "TeacherTimeTable" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);

                spParameters.Add("@StaffId", DbType.Int32, objTimetableBO.StaffId, ParameterDirection.Input);

                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Same precondition as above: the DataSet must hold at least one table, or
                // Tables[0] throws into the catch block.
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "spGetTimetableDetail", dataSet, array, spParameters);
                string RspCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string RspMsg = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                List<StaffPeriodDayList> objStaffPeriodDayList = new List<StaffPeriodDayList>();

                if (dataSet != null)
                {

                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dataSet.Tables[0].Rows)
                        {
                            // All thirteen columns must be present, and the seven Int32 columns
                            // (TeacherTimeTableId, StaffId, ClassId, SubjectId, SectionId,
                            // PeriodId, DayCode) must be non-null, or the conversion throws into
                            // the catch block.
                            objStaffPeriodDayList.Add(new StaffPeriodDayList()
                            {
                                TeacherTimeTableId = Convert.ToInt32(dr["TeacherTimeTableId"]),
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SubjectId = Convert.ToInt32(dr["SubjectId"]),
                                SubjectName = Convert.ToString(dr["SubjectName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                PeriodId = Convert.ToInt32(dr["PeriodId"]),
                                PeriodName = Convert.ToString(dr["PeriodName"]),
                                DayCode = Convert.ToInt32(dr["DayCode"]),
                                DayName = Convert.ToString(dr["DayName"])
                            });
                        }

                        List<TimetableBO> objlstTimetableBO = new List<TimetableBO>();
                        // This list is wrapped the same way as the staff list but in
                        // objectStaffPeriodDayList, so responseObject[0].objectStaffPeriodDayList
                        // holds the rows.
                        objlstTimetableBO.Add(new TimetableBO()
                        {
                            objectStaffPeriodDayList = objStaffPeriodDayList
                        });
                        objResponse.RecordCount = dataSet.Tables[0].Rows.Count;
                        objResponse.responseCode = RspCode;
                        objResponse.responseMessage = RspMsg;
                        objResponse.responseObject = objlstTimetableBO;
                    }
                    else
                    {
                        // As in GetStaffTimetableAPI, an empty table overrides the procedure's
                        // code and message with code "0".
                        objResponse.responseMessage = "Record not exist in database";
                        objResponse.RecordCount = 0;
                        objResponse.responseCode = "0";
                    }
                }
            }

            catch (Exception ex)
            {
                var st = new StackTrace();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }

    }
}
