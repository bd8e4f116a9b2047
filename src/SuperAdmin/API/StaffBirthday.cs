/*
 * Fetches staff birthdays and anniversaries in one call to the GetStaffBirthday stored procedure
 * and reads two result tables: birthdays first, anniversaries second. GetStaffBirthday sends
 * Action, BranchId and StaffId, maps each table into its own list, and returns both lists inside a
 * single StaffBirthdayBO. The procedure's status code and message are returned alongside.
 * Connection details come from the application-wide "Setting" hashtable, and any exception becomes
 * code "0" with RecordCount 0.
 */
using BusinessLayer.SuperAdmin.BO;
using BusinessLayer.CommonClass;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
namespace BusinessLayer.SuperAdmin.API

{
    public class StaffBirthday
    {
        private static StaffBirthday staffBirthday;
        public static StaffBirthday _getInstance
        {
            get
            {
                if (staffBirthday == null)
                {
                    staffBirthday = new StaffBirthday();
                }
                return staffBirthday;

            }
        }
        /// <summary>
        /// Neither list property is filled by GetStaffBirthday, because the method's locals with
        /// the same names shadow them.
        /// </summary>
        public List<StaffBirthdayList> objStaffBirthdayList { get; set; }
        public List<StaffAnniversary> objStaffAnniversaryList { get; set; }

        public ResponseStaffBirthdayBO GetStaffBirthday(StaffBirthdayBO objStaffBirthday)
        {
            ResponseStaffBirthdayBO objResponseStaffBirthdayBO = new ResponseStaffBirthdayBO();

            try
            {
                Hashtable HtKey = new Hashtable();
                HtKey = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExecutor = new CommandExecutor(HtKey["ConnectionString"].ToString(), true);
                DataSet dsStaffBirthday = new DataSet();
                // One name for each result table: Tables[0] holds birthdays and Tables[1] holds
                // anniversaries below.
                String[] strTableName = { "StaffBirthdayList", "StaffAnniversaryList" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // All three inputs are sent for every action, with no branching on Action.
                objSpParameters.Add("@Action", DbType.String, objStaffBirthday.Action, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objStaffBirthday.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", DbType.Int32, objStaffBirthday.StaffId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The procedure name carries no schema prefix, unlike the other procedures called
                // in these classes.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetStaffBirthday", dsStaffBirthday, strTableName, objSpParameters);
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<StaffBirthdayList> objStaffBirthdayList = new List<BO.StaffBirthdayList>();
                List<StaffAnniversary> objStaffAnniversaryList = new List<StaffAnniversary>();
                if (dsStaffBirthday != null)
                {
                    // If only one table comes back, Tables[1] throws and the catch returns code
                    // "0". With zero tables, this block is skipped and the count line below throws
                    // the same way.
                    if (dsStaffBirthday.Tables.Count > 0)
                    {
                        if (dsStaffBirthday.Tables[0] != null && dsStaffBirthday.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dataRow in dsStaffBirthday.Tables[0].Rows)
                            {
                                // DesignationName maps to Designation, and DOB stays text. A
                                // DBNull StaffId makes Convert.ToInt32 throw.
                                objStaffBirthdayList.Add(new StaffBirthdayList
                                {
                                    StaffId = Convert.ToInt32(dataRow["StaffId"]),
                                    StaffName = Convert.ToString(dataRow["StaffName"]),
                                    Designation = Convert.ToString(dataRow["DesignationName"]),
                                    Gender = Convert.ToString(dataRow["Gender"]),
                                    ImagePath = Convert.ToString(dataRow["ImagePath"]),
                                    DOB = Convert.ToString(dataRow["DOB"]),
                                    FrameImage = Convert.ToString(dataRow["FrameImage"])
                                });
                            }
                        }
                        if (dsStaffBirthday.Tables[1] != null && dsStaffBirthday.Tables[1].Rows.Count > 0)
                        {
                            foreach (DataRow dataRow in dsStaffBirthday.Tables[1].Rows)
                            {
                                // Same shape as the birthday rows, with AnniversaryDate mapped to
                                // Anniversary.
                                objStaffAnniversaryList.Add(new StaffAnniversary
                                {
                                    StaffId = Convert.ToInt32(dataRow["StaffId"]),
                                    StaffName = Convert.ToString(dataRow["StaffName"]),
                                    Designation = Convert.ToString(dataRow["DesignationName"]),
                                    Gender = Convert.ToString(dataRow["Gender"]),
                                    ImagePath = Convert.ToString(dataRow["ImagePath"]),
                                    Anniversary = Convert.ToString(dataRow["AnniversaryDate"]),
                                    FrameImage = Convert.ToString(dataRow["FrameImage"])
                                });
                            }
                        }
                    }
                    // Both lists are wrapped in one StaffBirthdayBO even when both are empty, so a
                    // call that gets this far returns a one-element responseObject.
                    List<StaffBirthdayBO> lstAllRecords = new List<StaffBirthdayBO>();
                    lstAllRecords.Add(new StaffBirthdayBO()
                    {
                        StaffBirthdayList = objStaffBirthdayList,
                        StaffAnniversary = objStaffAnniversaryList
                    });
                    objResponseStaffBirthdayBO.responseObject = lstAllRecords;
                    objResponseStaffBirthdayBO.responseCode = responseCode;
                    // Counts the rows of both tables. For example, 2 birthdays and 1 anniversary
                    // give RecordCount 3.
                    objResponseStaffBirthdayBO.RecordCount = dsStaffBirthday.Tables[0].Rows.Count + dsStaffBirthday.Tables[1].Rows.Count;
                    objResponseStaffBirthdayBO.responseMessage = responseMessage;
                }
                else
                {
                    objResponseStaffBirthdayBO.responseMessage = "Record not exist in database";
                    objResponseStaffBirthdayBO.RecordCount = 0;
                    objResponseStaffBirthdayBO.responseCode = "0";
                }
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                // The procedure's status is replaced by code "0", the exception message and a zero
                // count.
                objResponseStaffBirthdayBO.responseCode = "0";
                objResponseStaffBirthdayBO.responseMessage = ex.Message;
                objResponseStaffBirthdayBO.RecordCount = 0;

            }
            return objResponseStaffBirthdayBO;
        }

    }
}
