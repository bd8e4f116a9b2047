/*
 * Calls the OpenBirthdayNotificationScreen stored procedure for one branch, parent and date, and
 * turns the rows of its first result table into birthday entries with student id, name, image path
 * and frame image. Each call builds its own executor, parameters and result list, so callers
 * sharing the instance from _getInstance share no data. The procedure's output code decides the
 * outcome: 0 gives a fixed not-found message, any other code passes back its message with the
 * rows, and an exception is reported as code "0".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using BusinessLayer.SuperAdmin.BO;
using dal;

namespace BusinessLayer.SuperAdmin.API
{
    public class ParentAppBirthdayNotificationScreen
    {

        static ParentAppBirthdayNotificationScreen parentAppBirthdayNotificationScreen;
        public static ParentAppBirthdayNotificationScreen _getInstance
        {
            get
            {
                // Lazy singleton with no lock, so two first calls on different threads can each
                // build an instance; the class keeps no per-call result list as state.
                if (parentAppBirthdayNotificationScreen == null)
                {
                    parentAppBirthdayNotificationScreen = new ParentAppBirthdayNotificationScreen();
                }
                return parentAppBirthdayNotificationScreen;

            }
        }
        /// <summary>
        /// Not filled; each call builds its own list, so the shared instance holds no request's
        /// rows.
        /// </summary>
        public List<ParentAppBirthdayNotificationScreenBO> objParentAppBirthdayNotificationList { get; set; }
        /// <summary>
        /// Exceptions do not reach the caller: each path ends in the one response object returned
        /// at the end. Callers tell success from failure by responseCode, where "0" means either no
        /// data or a caught error.
        /// </summary>
        public ResponseParentAppBirthdayNotificationScreenBO GetParentAppBirthdayNotificationScreenImage(ParentAppBirthdayNotificationScreenBO objParentAppBirthdayNotificationScreenBO)
        {
            ResponseParentAppBirthdayNotificationScreenBO objResponse = new ResponseParentAppBirthdayNotificationScreenBO();
            try
            {
                Hashtable objTable = new Hashtable();
                // The connection string is read from the Hashtable stored under
                // Application["Setting"], so this needs a live request. Outside one,
                // HttpContext.Current is null, the lookup throws and the catch reports it.
                CommandExecutor objExecutor = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet objDataSet = new DataSet();
                string rcode = "";
                string rMessage = "";

                //***********Call sp here
                string[] strTable = new string[1] { "Birthday Screen" };
                SpParameters objPara = new SpParameters(RdbmsType.SqlServer);
                // All four inputs are sent as DbType.String, so BranchId, ParentId and the date
                // reach the procedure as text in whatever format the BO holds.
                objPara.Add("@Action", DbType.String, objParentAppBirthdayNotificationScreenBO.Action, ParameterDirection.Input);
                objPara.Add("@NotificationDate", DbType.String, objParentAppBirthdayNotificationScreenBO.NotificationDate, ParameterDirection.Input);
                objPara.Add("@BranchId", DbType.String, objParentAppBirthdayNotificationScreenBO.BranchId, ParameterDirection.Input);
                objPara.Add("@ParentId", DbType.String, objParentAppBirthdayNotificationScreenBO.ParentId, ParameterDirection.Input);
                objPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                int outObj = objExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[OpenBirthdayNotificationScreen]", objDataSet, strTable, objPara);
                // The Int16 code becomes a string, so the checks below compare text: a returned 1
                // becomes "1" and takes the data branch, and only a returned 0 matches "0".
                rcode = Convert.ToString(objPara.GetOutputParamValue("@Rcode"));
                rMessage = Convert.ToString(objPara.GetOutputParamValue("@Rmessage"));

                List<ParentAppBirthdayNotificationScreenBO> objParentAppBirthdayNotificationList = new List<ParentAppBirthdayNotificationScreenBO>();
                if (rcode != "0")
                {
                    if (objDataSet != null)
                    {
                        // Tables[0] is read without checking Tables.Count. If the procedure
                        // returns no result set, the indexer throws and the catch turns it into a
                        // code "0" response.
                        if (objDataSet.Tables[0].Rows.Count > 0)
                        {
                            //Birthday code here
                            foreach (DataRow row in objDataSet.Tables[0].Rows)
                            {
                                // One entry is added per row, in the order the procedure returns
                                // them; MergedImage is always left empty here.
                                objParentAppBirthdayNotificationList.Add(new ParentAppBirthdayNotificationScreenBO()
                                {
                                    StudentId = Convert.ToString(row["StudentMasterId"]),
                                    StudentName = Convert.ToString(row["StudentName"]),
                                    StudentImage = Convert.ToString(row["ImagePath"]),
                                    BirthdayFrame = Convert.ToString(row["FrameImage"]),
                                    MergedImage = "",
                                });
                            }

                            objResponse.responseCode = rcode;
                            objResponse.RecordCount = objDataSet.Tables[0].Rows.Count;
                            objResponse.responseObject = objParentAppBirthdayNotificationList;
                            objResponse.responseMessage = rMessage;
                        }
                        else
                        {
                            // A non-zero code with no rows still returns the procedure's code and
                            // message. responseObject and RecordCount keep the response object's
                            // defaults.
                            objResponse.responseCode = rcode;
                            objResponse.responseMessage = rMessage;
                        }
                    }
                }
                else
                {
                    // Code 0 discards the procedure's own message and any rows it returned.
                    objResponse.responseMessage = "Record not exist in database";
                    objResponse.RecordCount = 0;
                    objResponse.responseCode = "0";

                }
            }
            catch (Exception ex)
            {
                // Any exception, from the configuration lookup, the database call or a missing
                // column, ends here with no partial list returned.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }

    }
}
