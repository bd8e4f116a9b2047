/*
 * Sends a WhatsApp message template's id, branch, message and status to the
 * SaveUpdateGetWhatsappMessageTemplate stored procedure. The fields come from the first request
 * item, and the Action value decides which of them carry values. The returned rows are mapped into
 * a ResponseWhatsappMessageTemplateBO. Callers reach the method through the shared instance from
 * _getInstance. The connection string comes from the "Setting" hashtable in ASP.NET application
 * state, the @Rcode and @Rmessage outputs are copied into the response, and any exception comes
 * back as responseCode "0" with its message.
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
    public class WhatsappMessageTemplate
    {
        private static WhatsappMessageTemplate objectWhatsappMessageTemplate;
        /// <summary>
        /// Builds the instance on the first read and returns that same object on every later read.
        /// </summary>
        public static WhatsappMessageTemplate _getInstance
        {
            get
            {
                if (objectWhatsappMessageTemplate == null)
                {
                    objectWhatsappMessageTemplate = new WhatsappMessageTemplate();
                }
                return objectWhatsappMessageTemplate;
            }
        }
       

        /// <summary>
        /// Every branch adds the same four parameters in the same order and differs only in which
        /// ones hold database nulls. Action is compared in lowercase, so "Update" matches "update".
        /// Only element 0 of ObjectWhatsappTemplateList is read, and a null Action or a null or
        /// empty list throws into the catch.
        /// </summary>
        public ResponseWhatsappMessageTemplateBO SaveUpdateGetWhatsappMessageTemplate(WhatsappMessageTemplateBO objWhatsappMessageTemplateBO)
        {
            ResponseWhatsappMessageTemplateBO objResponseWhatsappMessageTemplateBO = null;
            try
            {
                Hashtable htApplication = (HttpContext.Current.Application["Setting"] as Hashtable);
                CommandExecutor cmd = new CommandExecutor(htApplication["ConnectionString"].ToString(), true);
                DataSet objDs = new DataSet();
                string[] objStrArrtable = { "WhatsappMessageTemplate" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objWhatsappMessageTemplateBO.Action, ParameterDirection.Input);

                // The save path sends branch, message and status with a null id.
                if (objWhatsappMessageTemplateBO.Action.ToLower() == "save")
                {
                    objSpParameters.Add("@WhatsappId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, objWhatsappMessageTemplateBO.ObjectWhatsappTemplateList[0].BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@Message", DbType.String, objWhatsappMessageTemplateBO.ObjectWhatsappTemplateList[0].Message, ParameterDirection.Input);
                    objSpParameters.Add("@Status", DbType.String, objWhatsappMessageTemplateBO.ObjectWhatsappTemplateList[0].Status, ParameterDirection.Input);
                }
                else if (objWhatsappMessageTemplateBO.Action.ToLower() == "update")
                {
                    // The update path sends id, branch and message but a null status.
                    objSpParameters.Add("@WhatsappId", DbType.Int32, objWhatsappMessageTemplateBO.ObjectWhatsappTemplateList[0].WhatsappId, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, objWhatsappMessageTemplateBO.ObjectWhatsappTemplateList[0].BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@Message", DbType.String, objWhatsappMessageTemplateBO.ObjectWhatsappTemplateList[0].Message, ParameterDirection.Input);
                    objSpParameters.Add("@Status", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objWhatsappMessageTemplateBO.Action.ToLower() == "statusupdate")
                {
                    // The statusupdate path sends only the id and status, with branch and message
                    // as nulls.
                    objSpParameters.Add("@WhatsappId", DbType.Int32, objWhatsappMessageTemplateBO.ObjectWhatsappTemplateList[0].WhatsappId, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Message", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Status", DbType.String, objWhatsappMessageTemplateBO.ObjectWhatsappTemplateList[0].Status, ParameterDirection.Input);
                }
                else
                {
                    // Any other Action, including a misspelled one, reaches this branch and sends
                    // only BranchId.
                    objSpParameters.Add("@WhatsappId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, objWhatsappMessageTemplateBO.ObjectWhatsappTemplateList[0].BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@Message", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Status", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                // Both outputs must be declared before execution for their values to be read back
                // below.
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmd.ExecuteDataSet(CommandType.StoredProcedure, "SaveUpdateGetWhatsappMessageTemplate", objDs, objStrArrtable, objSpParameters);

                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<WhatsappTemplate> objWhatsappTemplateList = new List<WhatsappTemplate>();
                if (objDs != null)
                {
                    // Rows are mapped only when exactly one table returns. An empty table still
                    // gives an empty list and RecordCount 0, while any other table count gives a
                    // null responseObject.
                    if (objDs.Tables.Count == 1)
                    {
                        foreach (DataRow dr in objDs.Tables[0].Rows)
                        {
                            // WhatsappId and BranchId go through Convert.ToInt32, which throws on
                            // a database null and fails the whole call. BranchName, Message and
                            // Status become empty text on null.
                            objWhatsappTemplateList.Add(new WhatsappTemplate()
                            {
                                WhatsappId = Convert.ToInt32(dr["WhatsappId"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                Message = Convert.ToString(dr["Message"]),
                                Status = Convert.ToString(dr["Status"]),
                            });

                        }

                        objResponseWhatsappMessageTemplateBO = new ResponseWhatsappMessageTemplateBO();
                        objResponseWhatsappMessageTemplateBO.responseCode = responseCode;
                        objResponseWhatsappMessageTemplateBO.responseMessage = responseMessage;
                        // RecordCount is the table's row count, so it equals the number of items
                        // in the nested list.
                        objResponseWhatsappMessageTemplateBO.RecordCount = objDs.Tables[0].Rows.Count;
                        List<WhatsappMessageTemplateBO> objWhatsappMessageTemplateBOList = new List<WhatsappMessageTemplateBO>();
                        // The rows are wrapped in a one-element list of WhatsappMessageTemplateBO
                        // with only ObjectWhatsappTemplateList set, so results sit at
                        // responseObject[0].
                        objWhatsappMessageTemplateBOList.Add(new WhatsappMessageTemplateBO()
                        {
                            ObjectWhatsappTemplateList = objWhatsappTemplateList
                        });
                        objResponseWhatsappMessageTemplateBO.responseObject = objWhatsappMessageTemplateBOList;
                    }
                    else
                    {
                        objResponseWhatsappMessageTemplateBO = new ResponseWhatsappMessageTemplateBO();
                        objResponseWhatsappMessageTemplateBO.responseCode = responseCode;
                        objResponseWhatsappMessageTemplateBO.responseMessage = responseMessage;
                        objResponseWhatsappMessageTemplateBO.RecordCount = 0;
                        objResponseWhatsappMessageTemplateBO.responseObject = null;
                    }
                }
                return objResponseWhatsappMessageTemplateBO;
            }
            catch (Exception ex)
            {
                // responseObject is also null for a non-single-table result, so responseCode and
                // responseMessage are what mark this as a failure.
                objResponseWhatsappMessageTemplateBO = new ResponseWhatsappMessageTemplateBO();
                objResponseWhatsappMessageTemplateBO.responseCode = "0";
                objResponseWhatsappMessageTemplateBO.responseMessage = ex.Message;
                objResponseWhatsappMessageTemplateBO.responseObject = null;
                return objResponseWhatsappMessageTemplateBO;
            }
        }
        public List<WhatsappTemplate> objWhatsappTemplateList = new List<WhatsappTemplate>();
    }
}
