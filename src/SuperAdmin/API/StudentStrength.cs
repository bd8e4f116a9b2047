/*
 * Fetches per-class and per-section student counts (app use and several kinds of SMS receiving)
 * from the SuperAdmin.GetSMSAndAPPUsedStudentStrength procedure. GetStudentStrength chooses which
 * filter parameters to send from Action, either a whole branch or one class in a branch. It maps
 * each result row to a StudentStrengthList and wraps the full list in a single StudentStrengthBO
 * inside the response. An empty result is reported with a fixed message and code "0" in place of
 * the procedure's own outputs.
 */
using BusinessLayer.SuperAdmin.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.SuperAdmin.API
{
    public class StudentStrength
    {
        private static StudentStrength studentStrength;

        /// <summary>
        /// Unlocked lazy singleton; each call builds its own list, so objStudentStrengthList on the
        /// shared instance is not filled.
        /// </summary>
        public static StudentStrength _getInstance
        {
            get
            {
                if (studentStrength == null)
                {
                    studentStrength = new StudentStrength();
                }
                return studentStrength;
            }
        }
        public List<StudentStrengthList> objStudentStrengthList { get; set; }

        /// <summary>
        /// Used on the shared instance from _getInstance. The result list is local to each call, so
        /// concurrent calls do not mix rows.
        /// </summary>
        public ResponseStudentStrengthBO GetStudentStrength(StudentStrengthBO objStudentStrengthBO)
        {
            ResponseStudentStrengthBO objresp = new ResponseStudentStrengthBO();
            try
            {

                DataSet dsdata = new DataSet();
                Hashtable htApplication = new Hashtable();
                htApplication = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdexecute = new CommandExecutor((string)htApplication["ConnectionString"], true);
                string[] tableNames = new string[] { "Student Master" };

                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);
                objParam.Add("@Action", DbType.String, objStudentStrengthBO.Action, ParameterDirection.Input);
                // Action.ToLower is called with no null check, so a null Action throws and ends in
                // the catch. Lower-casing makes the match ignore case: "Branch" and "BRANCH" both
                // take this path. ClassId is then sent as NULL.
                if(objStudentStrengthBO.Action.ToLower() == "branch")
                {
                    objParam.Add("@BranchId", DbType.Int32,objStudentStrengthBO.BranchId, ParameterDirection.Input);
                    objParam.Add("@ClassId", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objStudentStrengthBO.Action.ToLower() == "class")
                {
                    objParam.Add("@BranchId", DbType.Int32, objStudentStrengthBO.BranchId, ParameterDirection.Input);
                    objParam.Add("@ClassId", DbType.String, objStudentStrengthBO.ClassId, ParameterDirection.Input);
                }             

                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmdexecute.ExecuteDataSet(CommandType.StoredProcedure, "SuperAdmin.GetSMSAndAPPUsedStudentStrength", dsdata, tableNames, objParam); // Execute


                string strResponseCode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                string strResponseMesg = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));

                List<StudentStrengthList> objStudentStrengthList = new List<StudentStrengthList>();

                if (dsdata != null)
                {
                    if (dsdata.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsdata.Tables[0].Rows)
                        {
                            // Every column goes through Convert.ToString, so counts arrive as text
                            // (e.g. 35 becomes "35") and DBNull becomes "". No column here throws
                            // on a null value.
                            objStudentStrengthList.Add(new StudentStrengthList
                            {
                                ClassName  = Convert.ToString(dr["ClassName"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                AppUsedStrength = Convert.ToString(dr["AppUsedStrength"]),
                                SMSReceivingStrength = Convert.ToString(dr["SMSReceivingStrength"]),
                                PTCSMSReceivingStrength = Convert.ToString(dr["PTCSMSReceivingStrength"]),
                                FeeSMSReceivingStrength = Convert.ToString(dr["FeeSMSReceivingStrength"]),
                                TransportSMSReceivingStrength = Convert.ToString(dr["TransportSMSReceivingStrength"]),
                                TotalStudent = Convert.ToString(dr["TotalStudent"]),
                            });
                        }

                        // The whole row list is wrapped in one StudentStrengthBO, so
                        // responseObject has one element while RecordCount counts rows, e.g. 8
                        // rows give one BO and RecordCount 8.
                        List<StudentStrengthBO> bo = new List<StudentStrengthBO>();
                        bo.Add(new StudentStrengthBO
                        {
                            studentStrengthList = objStudentStrengthList
                        });

                        objresp.responseCode = strResponseCode;
                        objresp.responseMessage = strResponseMesg;
                        objresp.RecordCount = dsdata.Tables[0].Rows.Count;
                        objresp.responseObject = bo;
                    }
                    else
                    {
                        // With no rows, @Rcode and @Rmessage are ignored and replaced by a fixed
                        // message and code "0". An empty result therefore has the same code as a
                        // failure caught below.
                        objresp.responseMessage = "Recorc not exist in database";
                        objresp.RecordCount = 0;
                        objresp.responseCode = "0";
                    }
                }
            }
            catch (Exception Ex)
            {
                // Unlike the other methods, RecordCount is not set here, so it keeps whatever
                // value the ResponseStudentStrengthBO constructor gave it.
                objresp.responseCode = "0";
                objresp.responseMessage = Ex.Message;
            }
            return objresp;
        }
    }
}
