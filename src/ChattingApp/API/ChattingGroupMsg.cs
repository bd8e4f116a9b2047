/*
 * Posts or fetches chat group messages through one stored procedure and reshapes the first
 * returned table into a response. Request fields, including group, sender, file path and message
 * text, go in as input parameters. @Rcode and @Rmessage come back as the response code and
 * message. Each row of the first table becomes a message record; the list is wrapped in one
 * request-shaped object and also stored on the shared instance. Any exception becomes a response
 * with code "0" and the exception text.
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
    /// A single lazily created instance serves every caller, so the objGroupMember property below
    /// is shared across requests.
    /// </summary>
    public
      class ChattingGroupMsg
    {
        private static ChattingGroupMsg chattingGroupMsg;
        public static ChattingGroupMsg _getInstance
        {
            get
            {

                if (chattingGroupMsg == null)
                {
                    chattingGroupMsg = new ChattingGroupMsg();
                }
                return chattingGroupMsg;
            }
        }
        public List<ChattingGroupMsgList> objGroupMember { get; set; }
        public ResponseChattingGroupMsgBO SaveGetChattingGroupMsg(ChattingGroupMsgBO objChattingGroupMsg)
        {
            ResponseChattingGroupMsgBO objResponse = new ResponseChattingGroupMsgBO();
            try
            {
                DataSet objData = new DataSet();
                // The connection string needs HttpContext.Current and a Hashtable under
                // Application["Setting"]; if either is missing, the failure is caught and reported
                // as code "0".
                String myConnectionString = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
               
               
                CommandExecutor CommandExecutor = new CommandExecutor(myConnectionString, true);
                String[] Tablename = { "Group Message" };

                SpParameters ObjSP = new SpParameters(RdbmsType.SqlServer);
                ObjSP.Add("@Action", DbType.String, objChattingGroupMsg.Action, ParameterDirection.Input);              
                ObjSP.Add("@IsActive", DbType.Int32, objChattingGroupMsg.IsActive, ParameterDirection.Input);
                // These parameter names are passed exactly as written, spaces included, to the
                // parameter builder.
                ObjSP.Add("@BranchId ", DbType.Int32, objChattingGroupMsg.BranchId, ParameterDirection.Input);
                ObjSP.Add("@GroupId ", DbType.Int32, objChattingGroupMsg.GroupId, ParameterDirection.Input);
                ObjSP.Add("@SenderId  ", DbType.Int32, objChattingGroupMsg.SenderId, ParameterDirection.Input);
                ObjSP.Add("@SenderType", DbType.String, objChattingGroupMsg.SenderType, ParameterDirection.Input);
                ObjSP.Add("@FilePath", DbType.String, objChattingGroupMsg.FilePath, ParameterDirection.Input);
                ObjSP.Add("@Message", DbType.String, objChattingGroupMsg.Message, ParameterDirection.Input);

                ObjSP.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                ObjSP.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                ObjSP.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);


                // The named table label "Group Message" applies to the first result set that the
                // procedure returns.
                CommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[ChattingApp].[ChattingGroupMsg]", objData, Tablename, ObjSP);
                // A null or DBNull output converts to an empty string rather than throwing.
                String rcode = Convert.ToString(ObjSP.GetOutputParamValue("@Rcode"));
                String rmessage = Convert.ToString(ObjSP.GetOutputParamValue("@Rmessage"));
                List<ChattingGroupMsgList> objGroupMember = new List<ChattingGroupMsgList>();


                if (objData != null)
                {
                    if (objData.Tables.Count > 0)
                    {
                        // The loop maps rows of the first table only. FileId and the other ints go
                        // through Convert.ToInt32, so a message row whose FileId is DBNull throws
                        // and the whole call reports failure.
                        foreach (DataRow row in objData.Tables[0].Rows)
                        {
                           
                            objGroupMember.Add(new ChattingGroupMsgList
                            {
                                BranchId = Convert.ToInt32(row["BranchId"]),
                                GroupId = Convert.ToInt32(row["GroupId"]),                                
                                SenderId = Convert.ToInt32(row["SenderId"]),
                                SenderType = Convert.ToString(row["SenderType"]),
                                MessageId = Convert.ToInt32(row["MessageId"]),
                                Message = Convert.ToString(row["Message"]),
                                CreatedOn = Convert.ToString(row["CreatedOn"]),
                                IPAddress = Convert.ToString(row["IPAddress"]),
                                IsActive = Convert.ToInt32(row["IsActive"]),
                                FilePath = Convert.ToString(row["FilePath"]),
                                FileId  = Convert.ToInt32(row["FileId"]),
                                SenderName  = Convert.ToString(row["SenderName"]),
                            });
                            

                        }
                    }
                    // RecordCount is the first table's row count, for example 0 when the procedure
                    // returns an empty table.
                    objResponse.RecordCount = objData.Tables.Count > 0 ? objData.Tables[0].Rows.Count : 0;
                }
                else
                {
                    objResponse.RecordCount = 0;

                }
                List<ChattingGroupMsgBO> objResponseObj = new List<ChattingGroupMsgBO>();
                objResponseObj.Add(new ChattingGroupMsgBO { ChattingGroupMsgList = objGroupMember });
                // The shared instance keeps the latest result list, so any later reader of
                // objGroupMember sees the last call's messages until another call replaces them.
                this.objGroupMember = objGroupMember;

                objResponse.responseCode = rcode;
                objResponse.responseMessage = rmessage;
                objResponse.responseObject = objResponseObj;

                return objResponse;
            }
            catch (Exception e)
            {
                // On error, responseObject is left null and objGroupMember keeps its previous
                // value.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = e.Message;

            }
            return objResponse;

        }
    }
}
