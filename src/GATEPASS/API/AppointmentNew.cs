/*
 * Fetches gate pass details for a student, together with parent and guardian names, images, mobile
 * numbers and id numbers, through GatePass.sp_GetGatePassDetail. A shared instance is reached
 * through a lazily created static property. The caller's Action string chooses which lookup key is
 * sent: a mobile number for "get", or a student id for "getbystudentid". Rows are mapped into
 * AppointmentNewBO items, and the row count is reported in RecordCount. Any exception becomes code
 * "0" with its message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using dal;
using BusinessLayer.GATEPASS.BO;
using System.Collections;
using System.Web;


namespace BusinessLayer.GATEPASS.API
{
    public class AppointmentNew
    {

        private static AppointmentNew appointmentNew = null;
        /// <summary>
        /// Creates the instance on first access and returns it afterwards, with no locking around
        /// the null check.
        /// </summary>
        public static AppointmentNew _getInstance
        {
            get
            {
                if (appointmentNew == null)
                    appointmentNew = new AppointmentNew();
                return appointmentNew;
            }
        }

        public List<AppointmentNewBO> objAppointmentNewBOList { set; get; }

        /// <summary>
        /// The response is created up front, so every path, including the catch, returns a non-null
        /// object.
        /// </summary>
        public ResponseAppointmentNewBO GetAppointmentNewDetail(AppointmentNewBO objAppointmentNewBO)
        {
            ResponseAppointmentNewBO objResponse = new ResponseAppointmentNewBO();
            try
            {
                Hashtable objHashtable = new Hashtable();
                var Setting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                CommandExecutor executor = new CommandExecutor((string)Setting["ConnectionString"], true);
                DataSet dataSet = new DataSet();
                string[] strTableNames = { "User Data" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@Action", DbType.String, objAppointmentNewBO.Action, ParameterDirection.Input);
                // Action is compared without regard to case. A null Action throws here, and the
                // catch turns that into code "0". Any action other than "get" or "getbystudentid"
                // sends only @Action and the outputs, so the procedure's own defaults decide @Id,
                // @MobileNo and @BranchId.
                if (objAppointmentNewBO.Action.ToLower() == "get")
                {
                    // For "get" the search is by mobile number, so @Id is sent as NULL. For
                    // "getbystudentid" the reverse holds, and @MobileNo is sent as NULL.
                    spParameters.Add("@Id", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MobileNo", DbType.String, objAppointmentNewBO.MobileNo, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.String, objAppointmentNewBO.BranchId, ParameterDirection.Input);
                }
                else if (objAppointmentNewBO.Action.ToLower() == "getbystudentid")
                {
                    spParameters.Add("@Id", DbType.String, objAppointmentNewBO.Id, ParameterDirection.Input);
                    spParameters.Add("@MobileNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.String, objAppointmentNewBO.BranchId, ParameterDirection.Input);
                }
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                executor.ExecuteDataSet(CommandType.StoredProcedure, "[GatePass].[sp_GetGatePassDetail]", dataSet, strTableNames, spParameters);
                string responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                List<AppointmentNewBO> objAppointmentNewBOList = new List<AppointmentNewBO>();
                // Tables[0] is read without checking the table count, so a call that returns no
                // result set throws here and ends in the catch with RecordCount 0.
                if(dataSet!=null)
                {
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in dataSet.Tables[0].Rows)
                        {
                            // Every column, including Id, is read as a string through
                            // Convert.ToString, so NULL values become empty strings and no row can
                            // fail conversion.
                            objAppointmentNewBOList.Add(new AppointmentNewBO
                            {
                                Id = Convert.ToString(dataRow["Id"]),
                                UserName = Convert.ToString(dataRow["UserName"]),
                                ImagePath = Convert.ToString(dataRow["ImagePath"]),
                                AadharNo = Convert.ToString(dataRow["AadharNo"]),
                                FatherName = Convert.ToString(dataRow["FatherName"]),
                                FatherImage = Convert.ToString(dataRow["FatherImage"]),
                                FatherAadharNo = Convert.ToString(dataRow["FatherAadharNo"]),
                                MotherName = Convert.ToString(dataRow["MotherName"]),
                                MotherImage = Convert.ToString(dataRow["MotherImage"]),
                                MotherAadharNo = Convert.ToString(dataRow["MotherAadharNo"]),
                                AdmissionNumber = Convert.ToString(dataRow["AdmissionNumber"]),
                                Guardian1Mobile = Convert.ToString(dataRow["Guardian1Mobile"]),
                                Guardian1Name = Convert.ToString(dataRow["Guardian1Name"]),
                                Guardian1Relation = Convert.ToString(dataRow["Guardian1Relation"]),
                                Guardian2Mobile = Convert.ToString(dataRow["Guardian2Mobile"]),
                                Guardian2Name = Convert.ToString(dataRow["Guardian2Name"]),
                                Guardian2Relation = Convert.ToString(dataRow["Guardian2Relation"]),
                                GuardianImage1 = Convert.ToString(dataRow["GuardianImage1"]),
                                GuardianImage2 = Convert.ToString(dataRow["GuardianImage2"]),
                                MobileNo1 = Convert.ToString(dataRow["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dataRow["MobileNo2"]),
                                Flag = Convert.ToString(dataRow["Flag"]),
                            });
                        }
                        objResponse.responseObject = objAppointmentNewBOList;
                        objResponse.responseCode = responseCode;
                        // RecordCount is the number of rows in the first result table; for
                        // example, 2 rows give RecordCount 2 and two items in responseObject.
                        objResponse.RecordCount = dataSet.Tables[0].Rows.Count;
                        objResponse.responseMessage = responseMessage;
                    }
                    else
                    {
                        // With no rows, responseObject is not assigned and keeps whatever the
                        // response type's default is. The code and message still come from the
                        // procedure.
                        objResponse.responseCode = responseCode;
                        objResponse.responseMessage = responseMessage;
                        objResponse.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // In the error path responseObject is likewise left unassigned; only the code "0",
                // a RecordCount of 0, and the exception message are set.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
                return objResponse;
            }
            return objResponse;
        }

    }
}
