/*
 * Returns two hostel student reports as JSON text, following the same steps as the other report
 * classes. Each method reads the connection string from the current HTTP application's "Setting"
 * hashtable and binds inputs from HostelStudentDailyAttendanceBO plus the @Rmessage and @Rcode
 * outputs. It fills a DataSet and serializes the first table into dtasstring on one wrapper
 * object. Errors are not thrown: the catch block returns responseCode "0", RecordCount 0 and the
 * exception message.
 */
using BusinessLayer.GALMEVIO.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    public class HostelStudentDailyAttendance
    {
        private static HostelStudentDailyAttendance objectHostelStudentDailyAttendance = null;
        /// <summary>
        /// The instance is created on the first read and returned from then on.
        /// </summary>
        public static HostelStudentDailyAttendance _getInstance
        {
            get
            {
                if (objectHostelStudentDailyAttendance == null)
                {
                    objectHostelStudentDailyAttendance = new HostelStudentDailyAttendance();
                }
                return objectHostelStudentDailyAttendance;
            }
        }
        /// <summary>
        /// Sends only BranchId to examptc.GetStudentHostelDailyAttendance, so any other filter set
        /// on the input object has no effect here.
        /// </summary>
        public ResponseHostelStudentDailyAttendanceBO GetHostelStudentDailyAttendanceReport(HostelStudentDailyAttendanceBO objHostelStudentDailyAttendanceBO)
        {
            ResponseHostelStudentDailyAttendanceBO responseHostelStudentDailyAttendanceBO = new ResponseHostelStudentDailyAttendanceBO();
            string resultString = string.Empty;
            try
            {
                DataSet dsTerm = new DataSet();

                Hashtable hashtable = new Hashtable();
                CommandExecutor ceUtil = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);


                String[] strTableNamesTerm = new String[1];
                // The result is read by index as Tables[0], so this name does not affect what is
                // returned.
                strTableNamesTerm[0] = "RouteWiseCollection";
                SpParameters spParametersTerm = new SpParameters(RdbmsType.SqlServer);


                spParametersTerm.Add("@BranchId", System.Data.DbType.Int32, objHostelStudentDailyAttendanceBO.BranchId, ParameterDirection.Input);
                spParametersTerm.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);
                spParametersTerm.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                ceUtil.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "examptc.GetStudentHostelDailyAttendance", dsTerm, strTableNamesTerm, spParametersTerm);

                string ResultCode = Convert.ToString(spParametersTerm.GetOutputParamValue("@Rcode"));
                string ResultMesage = Convert.ToString(spParametersTerm.GetOutputParamValue("@Rmessage"));
                if (dsTerm != null)
                {
                    // With zero rows dtasstring stays string.Empty rather than "[]", and
                    // RecordCount is 0.
                    if (dsTerm.Tables[0].Rows.Count > 0)
                    {
                        resultString = JsonConvert.SerializeObject(dsTerm.Tables[0]);
                    }
                    List<HostelStudentDailyAttendanceBO> responseObject = new List<HostelStudentDailyAttendanceBO>();
                    responseObject.Add(new HostelStudentDailyAttendanceBO()
                    {
                        dtasstring = resultString
                    });
                    responseHostelStudentDailyAttendanceBO.responseCode = ResultCode;
                    responseHostelStudentDailyAttendanceBO.RecordCount = dsTerm.Tables[0].Rows.Count;
                    responseHostelStudentDailyAttendanceBO.responseObject = responseObject;
                    responseHostelStudentDailyAttendanceBO.responseMessage = ResultMesage;

                }

            }
            catch (Exception ex)
            {
                responseHostelStudentDailyAttendanceBO.responseCode = "0";
                responseHostelStudentDailyAttendanceBO.RecordCount = 0;
                responseHostelStudentDailyAttendanceBO.responseMessage = ex.Message;
            }
            return responseHostelStudentDailyAttendanceBO;
        }

        /// <summary>
        /// Sends Action as a string and BranchId to [dbo].[StrengthDalhousie]. Action is passed
        /// through unchanged and is not checked by this code.
        /// </summary>
        public ResponseHostelStudentDailyAttendanceBO GetHostelStudentHostelAndHousewiseCount(HostelStudentDailyAttendanceBO objHostelStudentDailyAttendanceBO)
        {
            ResponseHostelStudentDailyAttendanceBO responseHostelStudentDailyAttendanceBO = new ResponseHostelStudentDailyAttendanceBO();
            string resultString = string.Empty;
            try
            {
                DataSet dsTerm = new DataSet();

                Hashtable hashtable = new Hashtable();
                CommandExecutor ceUtil = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);


                String[] strTableNamesTerm = new String[1];
                strTableNamesTerm[0] = "RouteWiseCollection";
                SpParameters spParametersTerm = new SpParameters(RdbmsType.SqlServer);

                spParametersTerm.Add("@Action", System.Data.DbType.String, objHostelStudentDailyAttendanceBO.Action, ParameterDirection.Input);
                spParametersTerm.Add("@BranchId", System.Data.DbType.Int32, objHostelStudentDailyAttendanceBO.BranchId, ParameterDirection.Input);
                spParametersTerm.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);
                spParametersTerm.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                // The brackets quote the schema and procedure names, so the text is sent exactly
                // as written.
                ceUtil.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "[dbo].[StrengthDalhousie]", dsTerm, strTableNamesTerm, spParametersTerm);

                string ResultCode = Convert.ToString(spParametersTerm.GetOutputParamValue("@Rcode"));
                string ResultMesage = Convert.ToString(spParametersTerm.GetOutputParamValue("@Rmessage"));
                if (dsTerm != null)
                {
                    if (dsTerm.Tables[0].Rows.Count > 0)
                    {
                        // Json.NET writes each row as an object keyed by its column name.
                        resultString = JsonConvert.SerializeObject(dsTerm.Tables[0]);
                    }
                    List<HostelStudentDailyAttendanceBO> responseObject = new List<HostelStudentDailyAttendanceBO>();
                    responseObject.Add(new HostelStudentDailyAttendanceBO()
                    {
                        dtasstring = resultString
                    });
                    responseHostelStudentDailyAttendanceBO.responseCode = ResultCode;
                    responseHostelStudentDailyAttendanceBO.RecordCount = dsTerm.Tables[0].Rows.Count;
                    responseHostelStudentDailyAttendanceBO.responseObject = responseObject;
                    responseHostelStudentDailyAttendanceBO.responseMessage = ResultMesage;

                }

            }
            catch (Exception ex)
            {
                // Any exception, including a missing HTTP context or an empty DataSet, ends up
                // here.
                responseHostelStudentDailyAttendanceBO.responseCode = "0";
                responseHostelStudentDailyAttendanceBO.RecordCount = 0;
                responseHostelStudentDailyAttendanceBO.responseMessage = ex.Message;
            }
            return responseHostelStudentDailyAttendanceBO;
        }
    }
}
