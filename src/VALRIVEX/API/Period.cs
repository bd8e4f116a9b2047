/*
 * Reads the periods of one branch from the database and packages them into a response object.
 * GetPeriodAPI calls the stored procedure spGetPeriod with a branch id and an active flag, and
 * maps each returned row to a PeriodBOList entry. It also reports the procedure's @Rcode and
 * @Rmessage output values. Callers reach the method through the lazily created shared instance
 * from _getInstance.
 */
using System;
using System.Collections.Generic;
using System.Web;
using BusinessLayer.VALRIVEX.BO;
using System.Collections;
using dal;
using System.Data;
using System.Diagnostics;
using BusinessLayer.CommonClass;

namespace BusinessLayer.VALRIVEX.API
{
    public class Period
    {
        private static Period objectPeriod;
        /// <summary>
        /// Creates the shared instance on the first read and returns that same object on every
        /// later read. GetPeriodAPI works only on local variables, so sharing the one instance
        /// carries no data between calls.
        /// </summary>
        public static Period _getInstance
        {
            get
            {
                if (objectPeriod == null)
                {
                    objectPeriod = new Period();
                }

                return objectPeriod;
            }
        }
        /// <summary>
        /// Not filled by the methods, which build and return their own list on each call.
        /// </summary>
        public List<PeriodBOList> objPeriodBOList { get; set; }
        public ResponsePeriodBO GetPeriodAPI(PeriodBO objPeriodBO)
        {
            ResponsePeriodBO objResponsePeriodBO = new ResponsePeriodBO();

            try
            {

                Hashtable ht = new Hashtable();
                // The connection string comes from the Hashtable stored under "Setting" in the
                // ASP.NET application state, so this needs HttpContext.Current to be set, as
                // during a web request. Without it the access throws, and the catch below turns
                // that into an error response.
                string connectionString = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor ce = new CommandExecutor(connectionString, true);
                DataSet ds = new DataSet();

                string[] tableNames = new string[] { "PeriodMaster" };

                SpParameters parameter = new SpParameters(RdbmsType.SqlServer);
                parameter.Add("@BranchId", DbType.Int32, objPeriodBO.BranchId, ParameterDirection.Input);
                parameter.Add("@IsActive", DbType.Int32, objPeriodBO.IsActive, ParameterDirection.Input);
                // @Rcode and @Rmessage are output parameters that the procedure fills. They are
                // read back after execution and passed through as the response code and message.
                parameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                ce.ExecuteDataSet(CommandType.StoredProcedure, "spGetPeriod", ds, tableNames, parameter);
                string responseCode = Convert.ToString(parameter.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(parameter.GetOutputParamValue("@Rmessage"));

                List<PeriodBOList> objPeriodBOList = new List<PeriodBOList>();
                if (ds != null)
                {
                    // Only a first table with rows produces a success response. With no rows, the
                    // code is forced to "0" and the message is set here, whatever the procedure
                    // itself returned.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objPeriodBOList.Add(new PeriodBOList
                            {
                                PeriodId = Convert.ToInt32(dr["PeriodId"]),
                                PeriodName = Convert.ToString(dr["PeriodName"])
                            });
                        }

                        // All periods are wrapped in one PeriodBO whose objectPeriodBO holds the
                        // full list, so responseObject has exactly one element. For example, 3
                        // rows give one PeriodBO holding 3 entries, and RecordCount is 3.
                        List<PeriodBO> objPeriodBOListNew = new List<PeriodBO>();
                        objPeriodBOListNew.Add(
                            new PeriodBO
                            {
                                objectPeriodBO = (objPeriodBOList)
                            });


                        objResponsePeriodBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponsePeriodBO.responseCode = responseCode;
                        objResponsePeriodBO.responseMessage = responseMessage;
                        objResponsePeriodBO.responseObject = objPeriodBOListNew;
                    }

                    else
                    {
                        objResponsePeriodBO.responseMessage = "Record not exist in database";
                        objResponsePeriodBO.RecordCount = 0;
                        objResponsePeriodBO.responseCode = "0";
                    }
                }
            }
            catch (Exception e)
            {
                StackTrace trace = new StackTrace();
                // Any exception, such as a failed connection or a missing column, yields code "0"
                // with the exception text as the message. responseObject is left as the freshly
                // created response object had it.
                objResponsePeriodBO.responseCode = "0";
                objResponsePeriodBO.responseMessage = e.Message;

            }
            return objResponsePeriodBO;
        }
    }
}
