/*
 * Returns a monthly fee ledger for one branch, class and section as a JSON string. It passes the
 * three ids to a stored procedure and serializes the first result table whole with Json.NET. The
 * JSON string goes back inside a one-element list, with the procedure's output code and message. A
 * single instance is created lazily and then shared through a static property. Exceptions become a
 * code "0" response.
 */
using BusinessLayer.GALMEVIO.BO;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using dal;

namespace BusinessLayer.GALMEVIO.API
{
   /// <summary>
   /// A stateless wrapper around one stored procedure call. All results travel in the returned
   /// response object, not in fields.
   /// </summary>
   public class StudentMonthlyLedger
    {
        private static StudentMonthlyLedger objectStudentMonthlyLedger;
        /// <summary>
        /// Lazily creates the one shared instance on first read, then returns that same instance
        /// every time after.
        /// </summary>
        public static StudentMonthlyLedger _getInstance
        {
            get
            {
                if (objectStudentMonthlyLedger == null)
                {
                    objectStudentMonthlyLedger = new StudentMonthlyLedger();
                }
                return objectStudentMonthlyLedger;
            }
        }


        /// <summary>
        /// The ledger columns are not mapped to typed properties. Whatever columns the procedure
        /// returns reach the caller unchanged, inside a JSON string.
        /// </summary>
        public ResponseStudentMonthlyLedgerBO GetStudentMonthlyLedger(StudentMonthlyLedgerBO objStudentMonthlyLedgerBO)
        {
            ResponseStudentMonthlyLedgerBO objResponseBO = new ResponseStudentMonthlyLedgerBO();

            // This stays empty when the procedure returns no rows, so the caller gets "" rather
            // than "[]".
            string dtasstring = string.Empty;
            try
            {
                DataSet ds = new DataSet();

                Hashtable htConnectionString = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmd = new CommandExecutor(htConnectionString["ConnectionString"].ToString(), true);

                string[] tablenames = { "StudentMonthlyLedger" };
          
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@BranchId", DbType.Int32, objStudentMonthlyLedgerBO.BranchId, ParameterDirection.Input);
                spParameters.Add("@ClassId", DbType.Int32, objStudentMonthlyLedgerBO.ClassId, ParameterDirection.Input);
                spParameters.Add("@SectionId", DbType.Int32, objStudentMonthlyLedgerBO.SectionId, ParameterDirection.Input);

                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                int exec = cmd.ExecuteDataSet(CommandType.StoredProcedure, "dbo.StudentMonthlyLedger", ds, tablenames, spParameters);

                string ErrorCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string ErrorMsg = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));

                if (ds != null)
                {

                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Json.NET writes a DataTable as an array of objects, one per row, keyed by
                    // column name. For example, two rows give [{...},{...}].
                    dtasstring = JsonConvert.SerializeObject(ds.Tables[0]);
                }

                List<StudentMonthlyLedgerBO> objvalidation = new List<StudentMonthlyLedgerBO>();
                objvalidation.Add(new StudentMonthlyLedgerBO
                {
                    dtasstring = dtasstring
                });

                objResponseBO.responseCode = ErrorCode;
                    // RecordCount counts ledger rows, not characters of the JSON.
                    objResponseBO.RecordCount = ds.Tables[0].Rows.Count;
                    objResponseBO.responseObject = objvalidation;
                    objResponseBO.responseMessage = ErrorMsg;
                }

            }
            catch (Exception ex)
            {
                // The message carries the exception text, and responseObject stays unset.
                objResponseBO.responseCode = "0";
                objResponseBO.RecordCount = 0;
                objResponseBO.responseMessage = ex.Message;
            }

            return objResponseBO;
        }

       


    }
}
