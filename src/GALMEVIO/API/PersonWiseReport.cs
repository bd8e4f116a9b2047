/*
 * Runs the dbo.PersonWiseReport stored procedure for one branch and one assigned person, then
 * returns its first result table as JSON inside a ResponsePersonWiseReportBO. Callers use the
 * single shared instance from _getInstance. The connection string is read from the
 * application-level "Setting" hashtable, so a live HttpContext is required.
 */
using BusinessLayer.GALMEVIO.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Data;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    public class PersonWiseReport
    {
        /// <summary>
        /// Holds the shared instance. It stays null until _getInstance is first read, and that
        /// object is reused afterwards.
        /// </summary>
        private static PersonWiseReport objectPersonWiseReport = null;
        public static PersonWiseReport _getInstance
        {
            get
            {
                if (objectPersonWiseReport == null)
                {
                    objectPersonWiseReport = new PersonWiseReport();
                }
                return objectPersonWiseReport;
            }
        }
        public ResponsePersonWiseReportBO GetPersonWiseReport(PersonWiseReportBO objPersonWiseReportBO)
        {
            ResponsePersonWiseReportBO objResponseBO = new ResponsePersonWiseReportBO();
            string jsonStr = string.Empty;

            try
            {

                DataSet objDataSet = new DataSet();
                CommandExecutor objDbCommand = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                string[] entity = { "PersonWiseReport" };
                SpParameters parms = new SpParameters(RdbmsType.SqlServer);

                parms.Add("@BranchId", DbType.Int32, objPersonWiseReportBO.BranchId, ParameterDirection.Input);
                // This binds the AssignTo property to @AssignTo, while the meeting-wise report
                // binds AssignToId to @AssignToId.
                parms.Add("@AssignTo", DbType.Int32, objPersonWiseReportBO.AssignTo, ParameterDirection.Input);
                parms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                parms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                objDbCommand.ExecuteDataSet(CommandType.StoredProcedure, "dbo.PersonWiseReport", objDataSet, entity, parms);

                // These outputs are read after the procedure runs. Convert.ToString turns a null
                // or DBNull value into an empty string.
                String statusCode1 = Convert.ToString(parms.GetOutputParamValue("@Rcode"));
                String statusMsg1 = Convert.ToString(parms.GetOutputParamValue("@Rmessage"));


                if(objDataSet != null) 
                {
                    // With no rows, dtasstring stays empty and RecordCount is 0. With 5 rows,
                    // dtasstring holds a JSON array of 5 column-keyed objects and RecordCount is
                    // 5.
                    if(objDataSet.Tables[0].Rows.Count > 0)
                    {
                        jsonStr = JsonConvert.SerializeObject(objDataSet.Tables[0]);
                    }

                    var listObj = new System.Collections.Generic.List<PersonWiseReportBO>();
                    listObj.Add(new PersonWiseReportBO { dtasstring = jsonStr });
                    objResponseBO.responseCode = statusCode1;
                    objResponseBO.RecordCount = objDataSet.Tables[0].Rows.Count;
                    objResponseBO.responseObject = listObj;
                    objResponseBO.responseMessage = statusMsg1;
                }
            
            }
            catch(Exception e)
            {
                // Any exception, such as a missing HttpContext or no table at index 0, yields code
                // "0", a count of 0 and the exception text.
                objResponseBO.responseCode = "0";
                objResponseBO.RecordCount = 0;
                objResponseBO.responseMessage = e.Message;
            }
            return objResponseBO;
        }
    }
}
