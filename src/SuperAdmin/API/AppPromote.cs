/*
 * Fetches app promotion records from the examptc.GetAppPromoteStatus stored procedure and turns
 * each returned row into an AppPromoteList item. Callers reach one shared instance through
 * _getInstance. GetAppPromoteStatusBySchool takes the connection string from the application-wide
 * settings, sends the request's ids as procedure parameters and reads back a return code and
 * message. It then wraps the rows in a ResponseAppPromoteBO. An exception inside the call does not
 * reach the caller: it ends in a fallback response with code "0".
 */
using BusinessLayer.CommonClass;
using BusinessLayer.SuperAdmin.BO;
using dal;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Collections;
using System.Configuration;

namespace BusinessLayer.SuperAdmin.API
{
    public class AppPromote
    {
        #region "Private Area SingleTon"
        private static AppPromote appPromote;
        #endregion;

        #region "Propert Area SingleTon"
        public static AppPromote _getInstance
        {
            get
            {
                // Created on the first read of _getInstance; every later read returns the same
                // object, so all callers share one AppPromote.
                if (appPromote == null)
                {
                    appPromote = new AppPromote();
                }

                return appPromote;
            }

        }
        #endregion;

        public List<AppPromoteList> objAppPromoteList { get; set; }

        /// <summary>
        /// RecordCount ends up equal to the number of rows the procedure returned. responseObject
        /// and responseCode are filled only when at least one row comes back.
        /// </summary>
        public ResponseAppPromoteBO GetAppPromoteStatusBySchool(AppPromoteBO objAppPromote)
        {
            ResponseAppPromoteBO objResponse = new ResponseAppPromoteBO();
            try
            {
                Hashtable objHashTableApplication = new Hashtable();
                // Needs a live HttpContext and an application Hashtable under "Setting" holding
                // "ConnectionString". If any of these is absent, the lookup or ToString throws and
                // the catch builds the code "0" response.
                objHashTableApplication = (System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                CommandExecutor objCE = new CommandExecutor(objHashTableApplication["ConnectionString"].ToString(), true);
                DataSet dataSet = new DataSet();
                // Label for the loaded result table; the code below reads the table back by index
                // 0, not by this name.
                string[] strTableNames = new string[] { "Condolence Category" };
                //For DB
                SpParameters oSpParameters = new SpParameters(RdbmsType.SqlServer);
                // All six input values are sent on every call, passed straight from the request
                // object; the ids travel as Int32.
                oSpParameters.Add("@Action", DbType.String, objAppPromote.Action, ParameterDirection.Input);
                oSpParameters.Add("@SchoolId", DbType.Int32, objAppPromote.SchoolId, ParameterDirection.Input);
                oSpParameters.Add("@BranchId", DbType.Int32, objAppPromote.BranchId, ParameterDirection.Input);
                oSpParameters.Add("@StaffId", DbType.Int32, objAppPromote.StaffId, ParameterDirection.Input);
                oSpParameters.Add("@ParentId", DbType.Int32, objAppPromote.ParentId, ParameterDirection.Input);
                oSpParameters.Add("@AppaccessId", DbType.Int32, objAppPromote.AppAccessId, ParameterDirection.Input);
                oSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                oSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCE.ExecuteDataSet(CommandType.StoredProcedure, "examptc.GetAppPromoteStatus", dataSet, strTableNames, oSpParameters);
                // Output values are read only after ExecuteDataSet has run the procedure.
                // Convert.ToString turns a null value into an empty string.
                string ResponseCode = Convert.ToString(oSpParameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(oSpParameters.GetOutputParamValue("@Rmessage"));

                List<AppPromoteList> objAppPromoteList = new List<AppPromoteList>();
                if (dataSet != null)
                {
                    // Zero rows leave responseObject and responseCode unassigned and set a fixed
                    // message; any other count maps every row.
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow showCaseRows in dataSet.Tables[0].Rows)
                        {
                            // Columns are read by name. A missing column, or a database NULL in an
                            // integer column, makes the read throw and sends the call to the
                            // catch. A NULL in a text column becomes an empty string.
                            objAppPromoteList.Add(new AppPromoteList
                            {
                                SchoolId = Convert.ToInt32(showCaseRows["SchoolId"]),
                                BranchId = Convert.ToInt32(showCaseRows["BranchId"]),
                                Title = Convert.ToString(showCaseRows["Title"]),
                                Message = Convert.ToString(showCaseRows["Message"]),
                                AndroidLink = Convert.ToString(showCaseRows["AndroidLink"]),
                                AppleLink = Convert.ToString(showCaseRows["AppleLink"]),
                                IsForcfully = Convert.ToInt32(showCaseRows["IsForcfully"]),
                                IsLogout = Convert.ToInt32(showCaseRows["IsLogout"]),
                                IsClosed = Convert.ToInt32(showCaseRows["IsClosed"]),
                                FromApp = Convert.ToString(showCaseRows["FromApp"]),
                                ToApp = Convert.ToString(showCaseRows["ToApp"]),
                                CompanyCode = Convert.ToString(showCaseRows["CompanyCode"]),
                                UserName = Convert.ToString(showCaseRows["UserName"]),
                                Password = Convert.ToString(showCaseRows["Password"]),
                                IsActive = Convert.ToInt32(showCaseRows["IsActive"]),
                                Name = Convert.ToString(showCaseRows["Name"]),
                                AppId = Convert.ToString(showCaseRows["AppId"])
                            });
                        }

                        // Rows are nested one level down: responseObject is a one-element list
                        // whose single AppPromoteBO carries every row. With 3 rows, RecordCount is
                        // 3 but responseObject.Count is 1.
                        List<AppPromoteBO> overAllList = new List<AppPromoteBO>();
                        overAllList.Add(new AppPromoteBO { AppPromoteList = objAppPromoteList });
                        objResponse.responseObject = overAllList;
                        objResponse.responseCode = ResponseCode;
                        objResponse.RecordCount = dataSet.Tables[0].Rows.Count;

                        objResponse.responseMessage = ResponseMessage;
                    }
                    else
                    {
                        objResponse.responseMessage = "Message Not Available";
                        objResponse.RecordCount = 0;
                    }
                }

            }
            catch (Exception)
            {
                // A failure anywhere in the try, from the settings lookup to row mapping, reports
                // code "0" with the same text used for an empty result.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = "Message Not Available";
            }
            return objResponse;
        }
    }
}
