/*
 * Runs the dbo.InventoryStudentBalance stored procedure for a branch, class and section, and
 * returns its first result table as one JSON string inside a single InventoryStudentBalanceBO. The
 * procedure's @Rcode and @Rmessage outputs become the response code and message. Any exception
 * gives code "0", its message and a record count of 0.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.StockInventory.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.StockInventory.API
{
    /// <summary>
    /// Used through _getInstance, which creates one shared instance on first access; the method
    /// keeps its data in locals.
    /// </summary>
    public class InventoryStudentBalance
    {
        private static InventoryStudentBalance objectInventoryStudentBalance;
        public static InventoryStudentBalance _getInstance
        {
            get
            {
                if (objectInventoryStudentBalance == null) {
                    objectInventoryStudentBalance = new InventoryStudentBalance();
                 }
                return objectInventoryStudentBalance;
            }
        }
        public ResponseInventoryStudentBalanceBO GetInventoryStudentBalance2(InventoryStudentBalanceBO objInventoryStudentBalanceBO)
        {
            ResponseInventoryStudentBalanceBO objResponse = new ResponseInventoryStudentBalanceBO();
            string result = string.Empty;
            try
            {
                string sReturnMessage = "";
                string sReturnCode = "";
                DataSet dsStudentBalance = new DataSet();
                Hashtable hashTable1 = new Hashtable();
                // Needs a live HttpContext to reach the application settings; without one the
                // exception lands in the catch.
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor cmd = new CommandExecutor(connectionString, true);
                string[] sDependtables = new string[] { "InventoryStudentBalance" };
                SpParameters objSpParams = new SpParameters(RdbmsType.SqlServer);


                objSpParams.Add("@BranchId", DbType.Int32, objInventoryStudentBalanceBO.BranchId, ParameterDirection.Input);
                objSpParams.Add("@ClassId", DbType.Int32, objInventoryStudentBalanceBO.ClassId, ParameterDirection.Input);
                objSpParams.Add("@SecId", DbType.Int32, objInventoryStudentBalanceBO.SectionId, ParameterDirection.Input);
                objSpParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // The outputs @Rcode and @Rmessage are read only after this call returns. If no
                // result table comes back, the Tables[0] access below throws and the catch reports
                // code "0".
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "dbo.InventoryStudentBalance", dsStudentBalance, sDependtables, objSpParams);

                sReturnCode = Convert.ToString(objSpParams.GetOutputParamValue("@Rcode"));
                sReturnMessage = Convert.ToString(objSpParams.GetOutputParamValue("@Rmessage"));
                if (dsStudentBalance != null)
                {
                    // When the table has rows, Json.NET serializes it as an array with one object
                    // per row, keyed by column name, so two rows give an array of two objects.
                    // With no rows, result stays an empty string, not "[]".
                    if (dsStudentBalance.Tables[0].Rows.Count > 0)
                    {

                       result = JsonConvert.SerializeObject(dsStudentBalance.Tables[0]);

                    }
                    // The JSON travels in the dtasstring field of a single wrapper object, so
                    // clients must parse it themselves.
                    List<InventoryStudentBalanceBO> ostudentmarks = new List<InventoryStudentBalanceBO>();
                    ostudentmarks.Add(new InventoryStudentBalanceBO
                    {
                      
                        dtasstring = result
                    });
                    objResponse.responseCode = sReturnCode;
                    // RecordCount still reports the row count of the first table, even though the
                    // rows themselves are only in the JSON string.
                    objResponse.RecordCount = (dsStudentBalance.Tables[0].Rows.Count);
                    objResponse.responseObject = ostudentmarks;
                    objResponse.responseMessage = sReturnMessage;
                }
               

            }
            catch (Exception ex)
            {
                // On failure responseObject is not assigned, and the response carries only code
                // "0", a zero count and the exception message.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;

        

         }



    }
}
