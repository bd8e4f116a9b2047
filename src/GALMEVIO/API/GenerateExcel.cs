/*
 * Fetches fee data for one branch, fee group and quarter from the Fee.GenerateExcel stored
 * procedure and returns the first result table serialized to JSON. GetGenerateExcel sends the
 * three ids and reads @Rcode and @Rmessage after the call. It wraps the string in one
 * GenerateExcelBO, and exceptions become code "0" with the exception message.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using dal;
using System.Web;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Net.Http;
using BusinessLayer.CommonClass;

using BusinessLayer.GALMEVIO.BO;

namespace BusinessLayer.GALMEVIO.API
{
    public class GenerateExcel
    {
        private static GenerateExcel objectGenerateExcel = null;
        public static GenerateExcel _getInstance
        {
            get
            {
                if (objectGenerateExcel == null)
                {
                    objectGenerateExcel = new GenerateExcel();
                }
                return objectGenerateExcel;
            }
        }

        
        /// <summary>
        /// An empty table still counts as a success here. The procedure's code and message pass
        /// through, RecordCount is 0 and dtasstring stays empty, whereas the row-mapping methods
        /// force code "0".
        /// </summary>
        public ResponseGenerateExcelBO GetGenerateExcel(GenerateExcelBO objGenerateExcelBO)
        {
            ResponseGenerateExcelBO obj = new ResponseGenerateExcelBO();
            string dataRowStrReq = string.Empty;

            try
            {

                DataSet dsInsertTrack = new DataSet();
                Hashtable hashtable = new Hashtable();
                // The connection string is read from the "Setting" hashtable in application state.
                // Without a current HTTP request this throws and the catch block answers.
                CommandExecutor objCommandExecutor = new CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                string[] aColumnName = { "GenerateExcel" };
                SpParameters paramGetGenerateExcel = new SpParameters(RdbmsType.SqlServer);
                paramGetGenerateExcel.Add("@BranchId", DbType.Int32, objGenerateExcelBO.BranchId, ParameterDirection.Input);
                paramGetGenerateExcel.Add("@FeegroupId", DbType.Int32, objGenerateExcelBO.FeegroupId, ParameterDirection.Input);
                paramGetGenerateExcel.Add("@QuaterId", DbType.Int32, objGenerateExcelBO.QuaterId, ParameterDirection.Input);
                paramGetGenerateExcel.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                paramGetGenerateExcel.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.GenerateExcel", dsInsertTrack, aColumnName, paramGetGenerateExcel);
                                
                string status = Convert.ToString(paramGetGenerateExcel.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(paramGetGenerateExcel.GetOutputParamValue("@Rmessage"));
                if (dsInsertTrack != null)
                {
                    if (dsInsertTrack.Tables[0].Rows.Count > 0)
                    {
                        // Json.NET turns the DataTable into an array of row objects keyed by
                        // column name. Any column the procedure adds therefore reaches the caller
                        // with no change here.
                        dataRowStrReq = JsonConvert.SerializeObject(dsInsertTrack.Tables[0]);
                        
                    }
                    var lstresp = new List<GenerateExcelBO> { new GenerateExcelBO { dtasstring = dataRowStrReq} };
                    obj.responseCode = status;
                    obj.RecordCount = dsInsertTrack.Tables[0].Rows.Count;
                    obj.responseObject = lstresp;
                    obj.responseMessage = message;
                }
				
            }
            catch(Exception ex)
			{
                // responseObject stays unset when anything fails, so only responseCode and
                // responseMessage describe the error.
                obj.responseCode = "0";
                obj.RecordCount = 0;
                obj.responseMessage = ex.Message;
            }
            return obj;            
        }

    }
}
