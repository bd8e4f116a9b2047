/*
 * Deletes a batch of chat messages by sending their ids as a table-valued parameter to one stored
 * procedure that returns no rows. Only the action and the id table go in, and the procedure's
 * @Rcode and @Rmessage outputs become the response code and message. responseObject is null both
 * on success and on failure. An exception, such as a null MessageList or a missing HTTP context,
 * becomes code "0" with the exception text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.ChattingApp.BO;
using BusinessLayer.CommonClass;
using System.Collections;
using System.Web;
using System.Transactions;
using System.Configuration;
using dal;

namespace BusinessLayer.ChattingApp.API
{
    /// <summary>
    /// One lazily created instance is reused for every call.
    /// </summary>
    public  class DeleteMessage
    {
        private static DeleteMessage deletemessage;
        public static DeleteMessage _getInstance
        {
            get
            {

                if (deletemessage == null)
                {
                    deletemessage = new DeleteMessage();
                }
                return deletemessage;
            }
        }
        public List<GroupMasterList> objGroupMember { get; set; }
        public ResponseDeleteMessageBo DeleteMessageofGroupOrPersonal(DeleteMessageBo objGroupMaster)
        {
            ResponseDeleteMessageBo objResponse = new ResponseDeleteMessageBo();
            try
            {
                String myConnectionString = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor objSql = new CommandExecutor(myConnectionString, true);

                // This is a one-column table whose column defaults to string type, so each
                // MessageId travels as text in the structured parameter.
                DataTable tb_DeleteMsg_Customer = new DataTable();
                tb_DeleteMsg_Customer.Columns.Add("MessageId");
                // An empty MessageList still calls the procedure with an empty table, while a null
                // list throws and is caught.
                foreach (MessageList list in objGroupMaster.MessageList)
                {

                    tb_DeleteMsg_Customer.Rows.Add(list.MessageId                                        
                                          );
                }

                SpParameters casp = new SpParameters(RdbmsType.SqlServer);
                casp.Add("@Action", DbType.String, objGroupMaster.Action, ParameterDirection.Input); 
                casp.AddSQL("@MessageId", SqlDbType.Structured, tb_DeleteMsg_Customer, ParameterDirection.Input);
                casp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                casp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // ExecuteDBQuery runs the procedure without collecting a result set, so
                // RecordCount is never set and keeps its default on success.
                objSql.ExecuteDBQuery(CommandType.StoredProcedure, "[ChattingApp].[DeleteMessages]", casp);
                // Output values are read only after execution, and null or DBNull become an empty
                // string.
                String rcode = Convert.ToString(casp.GetOutputParamValue("@Rcode"));
                String rmessage = Convert.ToString(casp.GetOutputParamValue("@Rmessage"));                

                objResponse.responseCode = rcode;
                objResponse.responseMessage = rmessage;
                objResponse.responseObject = null;

                return objResponse;
            }
            catch (Exception e)
            {
                // Failure code "0" sits alongside the procedure's own codes in the same string
                // field.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = e.Message;

            }
            return objResponse;

        }
    }
}
