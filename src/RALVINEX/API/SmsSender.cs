/*
 * Looks up the SMS sender ID configured for a branch through the PTCSMS.GetSMSSenderId stored
 * procedure. It returns the ID together with the branch ID in a ResponseSmsSenderBO, and the
 * procedure's output code and message become the response code and message. Exceptions become
 * responseCode "0" with the exception message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using BusinessLayer.RALVINEX.BO;
using dal;

namespace BusinessLayer.RALVINEX.API
{
    public class SmsSender
    {
        private static SmsSender objectSmsSender;
        /// <summary>
        /// Creates the single shared SmsSender on first read and returns that same instance on
        /// every later read.
        /// </summary>
        public static SmsSender _getInstance
        {
            get
            {
                if (objectSmsSender==null)
                {
                objectSmsSender=new SmsSender();
                    return objectSmsSender;
                }
                return objectSmsSender;
            }
        }

        /// <summary>
        /// Reads the connection string from the "Setting" Hashtable in application state. It calls
        /// the procedure with the request's BranchId and takes SenderId from the first returned row
        /// only. If no rows come back, SenderId is an empty string but the one-element response
        /// list is still built.
        /// </summary>
        public ResponseSmsSenderBO GetSmsSender(SmsSenderBO objSmsSenderBO)
        {
            DataSet studentWholeRecordDs = new DataSet();

            string resultStatus = "";

            string msg = "";
            ResponseSmsSenderBO responseObj = new ResponseSmsSenderBO();
            try
            {
                Hashtable hashTable = new Hashtable();
                // A missing "Setting" entry or connection string throws here, and the catch block
                // reports it as responseCode "0".
                string conntionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                int branchId = 0;
                string senderId = "";
                branchId = objSmsSenderBO.BranchId;
                CommandExecutor objExecutor = new CommandExecutor(conntionString, true);
                string[] tableDataSetName = { "SmsSender" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@BranchId", DbType.Int32, branchId, ParameterDirection.Input);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objExecutor.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.GetSMSSenderId", studentWholeRecordDs, tableDataSetName, sp);
                resultStatus = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                msg = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                if (studentWholeRecordDs != null)
                {
                    if (studentWholeRecordDs.Tables[0].Rows.Count > 0)
                    {
                        // Convert.ToString turns a database null SenderId into an empty string
                        // rather than throwing.
                        senderId = Convert.ToString(studentWholeRecordDs.Tables[0].Rows[0]["SenderId"]);
                    }
                    
                    List<SmsSenderBO> listPage = new List<SmsSenderBO>();
                    listPage.Add(new SmsSenderBO()
                    {
                        BranchId = branchId,
                        SenderId = senderId
                    });
                    // responseCode and responseMessage are copied straight from @Rcode and
                    // @Rmessage, so a successful lookup with no matching branch row still reports
                    // whatever the procedure returned.
                    responseObj.responseCode = resultStatus;
                    responseObj.RecordCount = studentWholeRecordDs.Tables[0].Rows.Count;
                    responseObj.responseObject = listPage;
                    responseObj.responseMessage = msg;
                }
            }
            catch (Exception ex)
            {
                responseObj.responseCode = "0";
                responseObj.responseMessage = ex.Message;
                responseObj.RecordCount = 0;
            }
            return responseObj;
        }
    }
}
