/*
 * Sends uploaded bank fee payment rows to the database with one stored-procedure call per row and
 * reports a single outcome. ImportFeeByExcel, reached through the shared _getInstance object,
 * passes each entry of FeeBankExcel to UploadBankFeeExcel as input parameters. It then reads back
 * @rcode and @rmessage for that row. The response keeps the first row whose code is "0", otherwise
 * the last row's result; an exception replaces it with code "0" and the exception text.
 */
using BusinessLayer.GALMEVIO.BO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    public class UploadFeeBankExcel
    {
        /// <summary>
        /// Property for the singleton object.
        /// </summary>
        private static UploadFeeBankExcel objectUploadBankExcel;

        /// <summary>
        /// Property that returns the singleton object.
        /// </summary>
        public static UploadFeeBankExcel _getInstance
        {
            // Creates the instance on first access, with no locking; every later access shares
            // that same object.
            get
            {
                //Check if the singleton object is not created
                if (objectUploadBankExcel == null)
                {
                    objectUploadBankExcel = new UploadFeeBankExcel();
                }
                return objectUploadBankExcel;
            }

        }

        private List<UploadFeeBankExcelBO> objstudentFeeList { get; set; }

        /// <summary>
        /// An empty FeeBankExcel list makes no procedure call and returns null, while a null list
        /// throws inside the try and returns code "0".
        /// </summary>
        public ResponseUploadFeeBankExcelBO ImportFeeByExcel(UploadFeeBankExcelBO objUploadBankFee)
        {
            ResponseUploadFeeBankExcelBO objResponse = null;
            try
            {
                System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
                string connectionString = (string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                dal.CommandExecutor cmd = new dal.CommandExecutor(connectionString, true);
                DataSet dataSet = new DataSet();
                String[] SpNames = { "UploadBankFee" };
                DataTable dt = new DataTable();
                dt.Columns.Add("IndexNo");
                dt.Columns.Add("StudentId");
                dt.Columns.Add("PaymentDate");
                dt.Columns.Add("CourseTerm");
                dt.Columns.Add("LateFeepaid");
                dt.Columns.Add("TotalPayment");
                dt.Columns.Add("SCHOOLFEE");
                dt.Columns.Add("SCHOOLFEEPREVIOUSBALANCE");
                dt.Columns.Add("SCHOOLFEETUITIONFEE");
                dt.Columns.Add("Status");
                dt.Columns.Add("BankName");
                int index = 1;
                // Rows after a failing row are still sent to the database; only the reported
                // response stops changing once a code of "0" is kept.
                foreach (var studentFees in objUploadBankFee.FeeBankExcel)
                {
                    dt.Rows.Add(index, studentFees.StudentID, studentFees.PaymentDate, studentFees.CourseTerm, studentFees.LateFeePaid, studentFees.TotalAmount,
                        studentFees.SCHOOLFEE, studentFees.SCHOOLFEEPREVIOUSBALANCE, studentFees.SCHOOLFEETUITIONFEE, studentFees.Status, studentFees.BankName);
                    // A fresh parameter set is built for each row, so the output values read after
                    // each call belong to that row alone.
                    dal.SpParameters parameters = new dal.SpParameters(dal.RdbmsType.SqlServer);
                    var uploaddatess = DateTime.Now.ToString();
                    // StudentId is sent as a 64-bit integer, while dates, terms and amounts go as
                    // strings exactly as received, and the row's Status is sent as @Remarks.
                    parameters.Add("@StudentId", DbType.Int64, studentFees.StudentID, ParameterDirection.Input);
                    parameters.Add("@PaymentDate", DbType.String, studentFees.PaymentDate, ParameterDirection.Input);
                    parameters.Add("@CourseTerm", DbType.String, studentFees.CourseTerm, ParameterDirection.Input);
                    parameters.Add("@BankName", DbType.String, studentFees.BankName, ParameterDirection.Input);
                    parameters.Add("@LateFeePaid", DbType.String, studentFees.LateFeePaid, ParameterDirection.Input);
                    parameters.Add("@TotalPayment", DbType.String, studentFees.TotalAmount, ParameterDirection.Input);
                    parameters.Add("@SCHOOLFEE", DbType.String, studentFees.SCHOOLFEE, ParameterDirection.Input);
                    parameters.Add("@SCHOOLFEEPREVIOUSBALANCE", DbType.String, studentFees.SCHOOLFEEPREVIOUSBALANCE, ParameterDirection.Input);
                    parameters.Add("@SCHOOLFEETUITIONFEE", DbType.String, studentFees.SCHOOLFEETUITIONFEE, ParameterDirection.Input);
                    parameters.Add("@Remarks", DbType.String, studentFees.Status, ParameterDirection.Input);
                    // @rcode is seeded with 1 before the call and holds whatever value the
                    // procedure writes back.
                    parameters.Add("@rcode", System.Data.DbType.Int32, 1, System.Data.ParameterDirection.Output);
                    parameters.Add("@rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                    cmd.ExecuteDBQuery(System.Data.CommandType.StoredProcedure, "UploadBankFeeExcel", parameters);
                    string rCode = Convert.ToString(parameters.GetOutputParamValue("@rcode"));
                    string rMessage = Convert.ToString(parameters.GetOutputParamValue("@rmessage"));
                    // A new response is built for each row until a row fails, so the caller sees
                    // the first failed row's code and message, else the last row's.
                    if (objResponse == null || objResponse.responseCode != "0")
                    {
                        objResponse = new ResponseUploadFeeBankExcelBO();
                        objResponse.responseCode = rCode;
                        objResponse.responseMessage = rMessage;
                        objResponse.responseObject = objstudentFeeList;
                    }
                    index = index + 1;
                }              
            }
            catch (Exception ex)
            {
                // Calls for rows before the exception have already run, and the response records
                // neither how many rows reached the database nor which ones.
                objResponse = new ResponseUploadFeeBankExcelBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }

    }
}
