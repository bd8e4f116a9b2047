/*
 * Runs a stored procedure that reports staff homework status for one branch, class and section
 * over a date range, and wraps the outcome in a response object. Dates arrive as dd-MM-yyyy text
 * and are resent as yyyy-MM-dd text. The procedure's output code and message are always copied to
 * the response. Only when that code is "1" and the first table has rows is the table serialized to
 * JSON and attached. Any exception instead yields code "0" with the exception's message.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.API
{
    public partial class MultipleTypeFile
    {
        public BusinessLayer.RALVINEX.BO.ResponseMultiTypeFileBO GetStaffHomeworksent(BusinessLayer.RALVINEX.BO.MultiTypeFileBO objMTF)
        {
            BusinessLayer.RALVINEX.BO.ResponseMultiTypeFileBO objRMTF = new BusinessLayer.RALVINEX.BO.ResponseMultiTypeFileBO();
            try
            {
                string json = string.Empty;
                System.Data.DataSet ds = new System.Data.DataSet();
                dal.CommandExecutor objCE;
                // The connection string is looked up on every call from the application-wide
                // "Setting" hashtable.
                objCE = new dal.CommandExecutor((string)((System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] str = { "Student Master" }; dal.SpParameters objSPP = new dal.SpParameters(dal.RdbmsType.SqlServer);
                objSPP.Add("@BranchId", System.Data.DbType.Int32, objMTF.BranchId, System.Data.ParameterDirection.Input);
                objSPP.Add("@ClassId", System.Data.DbType.Int32, objMTF.ClassId, System.Data.ParameterDirection.Input);
                objSPP.Add("@SectionId", System.Data.DbType.Int32, objMTF.SectionId, System.Data.ParameterDirection.Input);
                // Any input not exactly in dd-MM-yyyy layout makes ParseExact throw, which the
                // catch turns into response code "0".
                DateTime FromDate = DateTime.ParseExact(objMTF.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture); DateTime ToDate = DateTime.ParseExact(objMTF.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                objSPP.Add("@FromDate", System.Data.DbType.String, FromDate.ToString("yyyy-MM-dd"), System.Data.ParameterDirection.Input);
                objSPP.Add("@ToDate", System.Data.DbType.String, ToDate.ToString("yyyy-MM-dd"), System.Data.ParameterDirection.Input);
                // These starting values are only placeholders for the values the procedure writes
                // back.
                objSPP.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                objSPP.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                objCE.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "RALVINEX.StaffHomeworkStatus", ds, str, objSPP);
                // If the procedure leaves the code null, this gives an empty string, so the data
                // branch below is skipped.
                string outCode = Convert.ToString(objSPP.GetOutputParamValue("@Rcode"));
                string outmsg = Convert.ToString(objSPP.GetOutputParamValue("@Rmessage"));
                objRMTF.responseCode = outCode;
                objRMTF.responseMessage = outmsg;
                if (outCode == "1")
                {
                    if (ds != null && ds.Tables[0].Rows.Count > 0)
                    {
                        json = Newtonsoft.Json.JsonConvert.SerializeObject(ds.Tables[0]);
                        List<BusinessLayer.RALVINEX.BO.MultiTypeFileBO> objList = new List<BusinessLayer.RALVINEX.BO.MultiTypeFileBO>();
                        // All rows go into one JSON string in a single list item, so RecordCount
                        // is what carries the row count.
                        objList.Add(new BusinessLayer.RALVINEX.BO.MultiTypeFileBO { dtasstring = json });
                        objRMTF.RecordCount = ds.Tables[0].Rows.Count;
                        objRMTF.responseObject = objList;
                    }
                }
            }
            catch (Exception ex)
            {
                objRMTF.responseCode = "0";
                objRMTF.responseMessage = ex.Message;
                objRMTF.RecordCount = 0;
            }
            return objRMTF;
        }
    }
}
