/*
 * Fetches one branch's student treatment records for a date range and returns them in a response
 * envelope. Callers reach the single shared instance through _getInstance and call
 * GetTreatmentReportAPI. That method reads the connection string from the web application's
 * settings, runs dbo.spTreatmentReport, and turns each row of the first result table into a
 * TreatmentReportList. The procedure's @Rcode and @Rmessage outputs become the response code and
 * message, while any exception instead yields code "0" with the exception text. Each call also
 * overwrites objTreatmentReportList on the shared instance with its latest list.
 */
using BusinessLayer.GALMEVIO.BO;
using System;
using System.Collections.Generic;
using System.Data;
namespace BusinessLayer.GALMEVIO.API
{
    public class GetTreatmentReport
    {
        /// <summary>
        /// Property for the singleton object.
        /// </summary>
        private static GetTreatmentReport objectTreatmentReport;

        /// <summary>
        /// Property that returns the singleton object.
        /// </summary>
        public static GetTreatmentReport _getInstance
        {
            // Creates the instance on first access, with no locking, and returns that same object
            // on every later access, so its objTreatmentReportList is seen by all callers.
            get
            {
                //Check if the singleton object is not created
                if (objectTreatmentReport == null)
                {
                    objectTreatmentReport = new GetTreatmentReport();
                }
                return objectTreatmentReport;
            }

        }

        /// <summary>
        /// Property for Treatment Report List
        /// </summary>
        public List<TreatmentReportList> objTreatmentReportList { get; set; }

        #region Treatment Report
        /// <summary>
        /// Method to get the student treatment report from database
        /// </summary>
        /// <param name="objTreatmentReportBO"></param>
        /// <returns></returns>
        public ResponseTreatmentReportBO GetTreatmentReportAPI(TreatmentReportListBO objTreatmentReportBO)
        {
            // Created before the try so that the catch can fill it; the method returns it on every
            // path and never returns null.
            ResponseTreatmentReportBO objResponse = new ResponseTreatmentReportBO();
            try
            {
                DataSet dataSet = new DataSet();
                System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
                String rcode, rmessage;
                // The connection string comes from the "Setting" Hashtable in application state;
                // HttpContext.Current is null outside a web request, which throws here and ends in
                // the catch with code "0".
                string constr = (String)((System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable dtHostelSave = new DataTable();
                dal.CommandExecutor cmd = new dal.CommandExecutor(constr, true);

                string[] mySpNames = { "StudentMedicalHistory" };
                dal.SpParameters parameters = new dal.SpParameters(dal.RdbmsType.SqlServer);

                parameters.Add("@BranchId", System.Data.DbType.Int32, objTreatmentReportBO.BranchId, System.Data.ParameterDirection.Input);
                // Fromdate must use the dd-MM-yyyy form and is re-sent as yyyy-MM-dd text, which
                // swaps the day and year fields; any other form makes ParseExact throw a
                // FormatException, which the catch turns into code "0".
                if (!string.IsNullOrEmpty(objTreatmentReportBO.Fromdate))
                {
                    DateTime FromDate = DateTime.ParseExact(objTreatmentReportBO.Fromdate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    parameters.Add("@Fromdate", System.Data.DbType.String, FromDate.ToString("yyyy-MM-dd"), System.Data.ParameterDirection.Input);
                }
                else
                {
                    // A null or empty Fromdate defaults to the server's current local date, so a
                    // request that omits both dates asks for today's records only.
                    parameters.Add("@Fromdate", System.Data.DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), System.Data.ParameterDirection.Input);
                }
                // Todate is parsed and defaulted the same way as Fromdate; nothing here checks
                // that it falls on or after Fromdate.
                if (!string.IsNullOrEmpty(objTreatmentReportBO.Todate))
                {
                    DateTime ToDate = DateTime.ParseExact(objTreatmentReportBO.Todate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    parameters.Add("@Todate", System.Data.DbType.String, ToDate.ToString("yyyy-MM-dd"), System.Data.ParameterDirection.Input);
                }
                else
                {
                    parameters.Add("@Todate", System.Data.DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), System.Data.ParameterDirection.Input);
                }

                // Output parameters are registered before execution and read back only after
                // ExecuteDataSet returns.
                parameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                parameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);

                cmd.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "dbo.spTreatmentReport", dataSet, mySpNames, parameters);
                // Rebuilt on every call as a list local to this request.
                List<BO.TreatmentReportList> objTreatmentReportList = new List<BO.TreatmentReportList>();

                // Convert.ToString turns a null output value into an empty string, so rcode and
                // rmessage are never null.
                rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                if (dataSet != null)
                {
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {                       
                        foreach (DataRow row in dataSet.Tables[0].Rows)
                        {
                            // Convert.ToString maps a DBNull column to an empty string, but
                            // Convert.ToInt32 throws on a DBNull Id, which abandons the whole
                            // report through the catch.
                            objTreatmentReportList.Add(new BO.TreatmentReportList()
                            {
                                Id = Convert.ToInt32(row["Id"]),
                                TodayDisease = Convert.ToString(row["TodayDisease"]),
                                Medician = Convert.ToString(row["Medician"]),                              
                                UploadDate = Convert.ToString(row["UploadDate"]),
                                StudentName= Convert.ToString(row["StudentName"]),
                                ClassName= Convert.ToString(row["ClassName"]),
                                Section= Convert.ToString(row["Section"]),
                                RollNo= Convert.ToString(row["RollNo"]),
                                BloodGroup= Convert.ToString(row["BloodGroup"]),
                            });
                        }
                    }
                    // Replaces the shared instance property with this call's list, which is an
                    // empty list when no rows came back.
                    this.objTreatmentReportList = objTreatmentReportList;
                    List<TreatmentReportListBO> objhostellist = new List<TreatmentReportListBO>();
                    // The records become the TreatmentReportList of a single
                    // TreatmentReportListBO, so on success responseObject holds exactly one
                    // element.
                    objhostellist.Add(new TreatmentReportListBO()
                    { TreatmentReportList = objTreatmentReportList});
                    objResponse.responseCode = rcode;
                    objResponse.responseObject = objhostellist;
                    // RecordCount is the row count of the first result table, which equals the
                    // number of entries in the list.
                    objResponse.RecordCount = dataSet.Tables[0].Rows.Count;
                    objResponse.responseMessage = rmessage;
                }
            }
            catch (Exception ex)
            {
                // On failure responseObject stays unset and the message carries the exception
                // text.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
        #endregion

    }
}
