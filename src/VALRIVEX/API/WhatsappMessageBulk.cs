/*
 * Calls the SaveUpdateGetWhatsappMessageBulk stored procedure, either to store one bulk WhatsApp
 * message entry or to pass a branch and date range for any other action, and turns the single
 * returned table into a ResponseWhatsappMessageBulkBO. Callers reach the method through the shared
 * instance from _getInstance. The connection string comes from the "Setting" hashtable in ASP.NET
 * application state, so the call needs a live web request. The procedure's @Rcode and @Rmessage
 * outputs are copied into the response. Any exception is returned as a response with code "0" and
 * the exception text rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data;
using BusinessLayer;
using BusinessLayer.VALRIVEX.BO;
using System.Collections;
using dal;

namespace BusinessLayer.VALRIVEX.API
{
    public class WhatsappMessageBulk
    {
        private static WhatsappMessageBulk objectWhatsappMessageBulk;
        /// <summary>
        /// Creates the instance on the first read and returns that same object on every later read.
        /// </summary>
        public static WhatsappMessageBulk _getInstance
        {
            get
            {
                if (objectWhatsappMessageBulk == null)
                {
                    objectWhatsappMessageBulk = new WhatsappMessageBulk();
                }
                return objectWhatsappMessageBulk;
            }
        }
       

        /// <summary>
        /// Only element 0 of ObjectWhatsappBulkList is read, and any further elements are ignored.
        /// A null Action, a null or empty list, a missing setting or a badly shaped date throws
        /// inside the try and comes back as responseCode "0" with the exception message.
        /// </summary>
        public ResponseWhatsappMessageBulkBO SaveUpdateGetWhatsappMessageBulk(WhatsappMessageBulkBO objWhatsappMessageBulkBO)
        {
            ResponseWhatsappMessageBulkBO objResponseWhatsappMessageBulkBO = null;
            try
            {
                // HttpContext.Current is null outside a request, and the hashtable must hold a
                // "ConnectionString" entry; if either is missing the call throws and ends in the
                // catch.
                Hashtable htApplication = (HttpContext.Current.Application["Setting"] as Hashtable);
                CommandExecutor cmd = new CommandExecutor(htApplication["ConnectionString"].ToString(), true);
                DataSet objDs = new DataSet();
                string[] objStrArrtable = { "WhatsappMessageBulk" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // Action is sent unchanged. Only the branch below lowercases it, so "Save" and
                // "SAVE" also take the save path.
                objSpParameters.Add("@Action", DbType.String, objWhatsappMessageBulkBO.Action, ParameterDirection.Input);

                // The save path sends the entry's own fields, with the id and both dates as
                // database nulls. Every other Action value takes the else path.
                if (objWhatsappMessageBulkBO.Action.ToLower() == "save")
                {
                    objSpParameters.Add("@WhatsappId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, objWhatsappMessageBulkBO.ObjectWhatsappBulkList[0].BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@AdminMobile", DbType.String, objWhatsappMessageBulkBO.ObjectWhatsappBulkList[0].AdminMobile, ParameterDirection.Input);
                    objSpParameters.Add("@ParentsMobile", DbType.String, objWhatsappMessageBulkBO.ObjectWhatsappBulkList[0].ParentsMobile, ParameterDirection.Input);
                    objSpParameters.Add("@StudentName", DbType.String, objWhatsappMessageBulkBO.ObjectWhatsappBulkList[0].StudentName, ParameterDirection.Input);
                    objSpParameters.Add("@ClassId", DbType.Int32, objWhatsappMessageBulkBO.ObjectWhatsappBulkList[0].ClassId, ParameterDirection.Input);
                    objSpParameters.Add("@Message", DbType.String, objWhatsappMessageBulkBO.ObjectWhatsappBulkList[0].Message, ParameterDirection.Input);
                    objSpParameters.Add("@Attachment", DbType.String, objWhatsappMessageBulkBO.ObjectWhatsappBulkList[0].Attachment, ParameterDirection.Input);
                    objSpParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    // For a non-save action only BranchId and the converted dates carry values, so
                    // FromDate and ToDate must be set.
                    objSpParameters.Add("@WhatsappId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, objWhatsappMessageBulkBO.ObjectWhatsappBulkList[0].BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@AdminMobile", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ParentsMobile", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@StudentName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Message", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Attachment", DbType.String, DBNull.Value, ParameterDirection.Input);

                    string fromdate = objWhatsappMessageBulkBO.ObjectWhatsappBulkList[0].FromDate;
                    // The text must match dd-MM-yyyy exactly under the invariant culture. It is
                    // re-emitted as yyyy-MM-dd, so the same day, month and year go out in
                    // year-first order. A slash-separated or null value throws and ends in the
                    // catch.
                    DateTime dtfromdate = DateTime.ParseExact(fromdate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    string dtformatfromdate = dtfromdate.ToString("yyyy-MM-dd");

                    string todate = objWhatsappMessageBulkBO.ObjectWhatsappBulkList[0].ToDate;
                    DateTime dttodate = DateTime.ParseExact(todate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    string dtformattodate = dttodate.ToString("yyyy-MM-dd");

                    objSpParameters.Add("@FromDate", DbType.String, dtformatfromdate, ParameterDirection.Input);
                    objSpParameters.Add("@ToDate", DbType.String, dtformattodate, ParameterDirection.Input);
                }

                // Both outputs are declared before the call so their values can be read back
                // afterwards; the 16-bit @Rcode becomes text in the response.
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmd.ExecuteDataSet(CommandType.StoredProcedure, "SaveUpdateGetWhatsappMessageBulk", objDs, objStrArrtable, objSpParameters);

                // Convert.ToString turns a numeric code such as 1 into "1", which is the same text
                // form as the literal "0" that the catch uses.
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<WhatsappBulk> objWhatsappBulkList = new List<WhatsappBulk>();
                if (objDs != null)
                {
                    // Rows are mapped only when exactly one table came back. A table with zero
                    // rows still gives an empty list and RecordCount 0. Zero or several tables
                    // give a null responseObject.
                    if (objDs.Tables.Count == 1)
                    {
                        foreach (DataRow dr in objDs.Tables[0].Rows)
                        {
                            // Integer columns go through Convert.ToInt32, which throws on a
                            // database null and turns the whole call into an error response.
                            // String columns such as Attachment become empty text instead.
                            objWhatsappBulkList.Add(new WhatsappBulk()
                            {
                                WhatsappId = Convert.ToInt32(dr["WhatsappId"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                AdminMobile = Convert.ToString(dr["AdminMobile"]),
                                ParentsMobile = Convert.ToString(dr["ParentsMobile"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                Message = Convert.ToString(dr["Message"]),
                                Attachment = Convert.ToString(dr["Attachment"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"]),
                            });

                        }

                        objResponseWhatsappMessageBulkBO = new ResponseWhatsappMessageBulkBO();
                        objResponseWhatsappMessageBulkBO.responseCode = responseCode;
                        objResponseWhatsappMessageBulkBO.responseMessage = responseMessage;
                        objResponseWhatsappMessageBulkBO.RecordCount = objDs.Tables[0].Rows.Count;
                        List<WhatsappMessageBulkBO> objWhatsappMessageBulkBOList = new List<WhatsappMessageBulkBO>();
                        // The rows are wrapped in a one-element list of WhatsappMessageBulkBO
                        // whose only set member is ObjectWhatsappBulkList, so the results sit at
                        // responseObject[0].
                        objWhatsappMessageBulkBOList.Add(new WhatsappMessageBulkBO()
                        {
                            ObjectWhatsappBulkList = objWhatsappBulkList
                        });
                        objResponseWhatsappMessageBulkBO.responseObject = objWhatsappMessageBulkBOList;
                    }
                    else
                    {
                        objResponseWhatsappMessageBulkBO = new ResponseWhatsappMessageBulkBO();
                        objResponseWhatsappMessageBulkBO.responseCode = responseCode;
                        objResponseWhatsappMessageBulkBO.responseMessage = responseMessage;
                        objResponseWhatsappMessageBulkBO.RecordCount = 0;
                        objResponseWhatsappMessageBulkBO.responseObject = null;
                    }
                }
                return objResponseWhatsappMessageBulkBO;
            }
            catch (Exception ex)
            {
                // responseObject is also null when the table count is not one. Only responseCode
                // and responseMessage tell a failure apart from that case.
                objResponseWhatsappMessageBulkBO = new ResponseWhatsappMessageBulkBO();
                objResponseWhatsappMessageBulkBO.responseCode = "0";
                objResponseWhatsappMessageBulkBO.responseMessage = ex.Message;
                objResponseWhatsappMessageBulkBO.responseObject = null;
                return objResponseWhatsappMessageBulkBO;
            }
        }
        /// <summary>
        /// Not filled by SaveUpdateGetWhatsappMessageBulk, which builds and returns its own list on
        /// each call.
        /// </summary>
        public List<WhatsappBulk> objWhatsappBulkList = new List<WhatsappBulk>();
    }
}
