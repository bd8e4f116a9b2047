/*
 * Lists, reports and sends anniversary messages to parents through one stored procedure,
 * PTCSMS.AddParentAnniversaryHistory, whose behaviour is chosen by the ActionResult text. For
 * "post", the given parent records are first built into a DataTable and passed to
 * CommonSMSFunction for sending by SMS and notification. The send results are then copied into the
 * eight-column history table given to the procedure; the other recognised actions pass that table
 * empty. When the procedure returns exactly one table, its rows become ParentAnniversaryRecord
 * items inside a ResponseParentAnniversary. Exceptions are caught and returned as responseCode "0"
 * with their message.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Net.Mail;
using System.Media;
using BusinessLayer.RALVINEX.BO;
using dal;
using System.Data;
using System.Collections;
using BusinessLayer.CommonClass;

namespace BusinessLayer.RALVINEX.API
{
    public class ParentAnniversary
    {
        private static ParentAnniversary objectParentAnniversary;
        /// <summary>
        /// Creates one instance on first use and returns that same instance afterwards.
        /// </summary>
        public static ParentAnniversary _getInstance
        {
            get
            {
                if (objectParentAnniversary == null)
                {
                    objectParentAnniversary = new ParentAnniversary();
                }
                return objectParentAnniversary;
            }
        }

        /// <summary>
        /// Not filled by SaveGetParentAnniversaryMessage, which builds its own list on each call.
        /// </summary>
        public List<ParentAnniversaryRecord> AnniversaryParentList { get; set; }

        public ResponseParentAnniversary SaveGetParentAnniversaryMessage(ParentAnniversaryBO objBdSMS)
        {
            ResponseParentAnniversary responseBD = new ResponseParentAnniversary();
            try
            {
                // Column order matters, because the structured parameter is matched to the
                // procedure's table type by position. returnDatabaseStructureType fills the rows
                // in this same order.
                DataTable dtParentHistory = new DataTable();
                dtParentHistory.Columns.Add("ParentId");
                dtParentHistory.Columns.Add("Title");
                dtParentHistory.Columns.Add("message");
                dtParentHistory.Columns.Add("SentMessageTemplate");
                dtParentHistory.Columns.Add("SMSResponse");
                dtParentHistory.Columns.Add("SentSMS");
                dtParentHistory.Columns.Add("SentNotification");
                dtParentHistory.Columns.Add("NotificationResponse");
                DataTable dtSentExecution = new DataTable();
                DataSet ds = new DataSet();
                Hashtable htab = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dstResult = new DataSet();
                // Names the table that ExecuteDataSet loads; rows are later read from Tables[0].
                String[] strTbl = { "Student Master" };
                SpParameters objSpPara = new SpParameters(RdbmsType.SqlServer);
                objSpPara.Add("@ActionResult", DbType.String, objBdSMS.ActionResult, ParameterDirection.Input);
                // The branch whose parents are listed and recorded (every branch when 0).
                objSpPara.Add("@BranchId", DbType.Int32, objBdSMS.BranchId, ParameterDirection.Input);
                // The lower-casing makes the action match without regard to case. A null
                // ActionResult throws here and goes to the catch. An unrecognised action matches
                // no branch, so only @ActionResult, @BranchId and the two output parameters are
                // sent.
                if (objBdSMS.ActionResult.ToLower() == "get")
                {
                    // "get", "upcoming" and "parentanniversaryreport" send identical parameters,
                    // so only @ActionResult tells the procedure which one is meant.
                    objSpPara.Add("@createBy", DbType.Int32, System.DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@ipAddress", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@fromDate", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@toDate", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    objSpPara.AddSQL("@ParentHistory", SqlDbType.Structured, dtParentHistory, ParameterDirection.Input);
                }
                else if (objBdSMS.ActionResult.ToLower() == "upcoming")
                {
                    objSpPara.Add("@createBy", DbType.Int32, System.DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@ipAddress", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@fromDate", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@toDate", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    objSpPara.AddSQL("@ParentHistory", SqlDbType.Structured, dtParentHistory, ParameterDirection.Input);
                }
                else if (objBdSMS.ActionResult.ToLower() == "post")
                {
                    // The order is fixed: build the send table from the caller's list, send, then
                    // copy the send results into the history table for the procedure.
                    dtSentExecution = this.returnParentAnniversaryPostRecord(objBdSMS);
                    ds = this.sendSMSandNotification(dtSentExecution, objBdSMS.ComposeSMSOption, objBdSMS.PageName, objBdSMS.SentType,objBdSMS.BranchId);
                    // If sending threw, ds is null, so ds.Tables[0] throws. The catch then returns
                    // "0", and the procedure is not run, so no history is saved.
                    dtParentHistory = this.returnDatabaseStructureType(ds.Tables[0], dtParentHistory);
                   
                    // Only "post" records the creating user and the caller's IP; every other
                    // action sends DBNull for both.
                    objSpPara.Add("@createBy", DbType.Int32,objBdSMS.CreatedBy, ParameterDirection.Input);
                    objSpPara.Add("@ipAddress", DbType.String,CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    objSpPara.Add("@fromDate", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@toDate", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    objSpPara.AddSQL("@ParentHistory", SqlDbType.Structured, dtParentHistory, ParameterDirection.Input);
                }
                else if (objBdSMS.ActionResult.ToLower() == "betweendate")
                {
                    objSpPara.Add("@createBy", DbType.Int32, System.DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@ipAddress", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    // Both dates must be day-month-year with dashes. Any other shape, or a null,
                    // makes ParseExact throw, and the catch returns the message.
                    DateTime dtfromDate = DateTime.ParseExact(objBdSMS.fromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    DateTime dttoDate = DateTime.ParseExact(objBdSMS.toDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    // The dates are re-sent as year-month-day strings, so the procedure receives
                    // them in one fixed order whatever the caller's culture.
                    objSpPara.Add("@fromDate", DbType.String, dtfromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    objSpPara.Add("@toDate", DbType.String, dttoDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    objSpPara.AddSQL("@ParentHistory", SqlDbType.Structured, dtParentHistory, ParameterDirection.Input);
                }
                else if (objBdSMS.ActionResult.ToLower() == "parentanniversaryreport")
                {
                    objSpPara.Add("@createBy", DbType.Int32, System.DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@ipAddress", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@fromDate", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@toDate", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    objSpPara.AddSQL("@ParentHistory", SqlDbType.Structured, dtParentHistory, ParameterDirection.Input);
                }
                objSpPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The output parameters are added after all the inputs, and their values are read
                // only once this call returns.
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.AddParentAnniversaryHistory", dstResult, strTbl, objSpPara);
                string responseCode = Convert.ToString(objSpPara.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpPara.GetOutputParamValue("@Rmessage"));

                responseBD.responseCode = responseCode;
                responseBD.responseMessage = responseMessage;

                List<ParentAnniversaryRecord> AnniversaryParentList = new List<ParentAnniversaryRecord>();
                if (dstResult != null)
                {
                    // Rows are mapped only when exactly one table comes back. With none or
                    // several, RecordCount is 0, but the code and message from the procedure are
                    // kept.
                    if (dstResult.Tables.Count == 1)
                    {
                        // Convert.ToInt32 throws on DBNull, so a null parentId, StudentId or
                        // totalStudent sends the whole call to the catch. The string fields turn
                        // DBNull into empty strings.
                        foreach (DataRow objDr in dstResult.Tables[0].Rows)
                        {
                            AnniversaryParentList.Add(new ParentAnniversaryRecord
                            {
                                parentId = Convert.ToInt32(objDr["parentId"]),
                                StudentId = Convert.ToInt32(objDr["StudentId"]),
                                totalStudent = Convert.ToInt32(objDr["totalStudent"]),
                                FatherName = Convert.ToString(objDr["FatherName"]),
                                anniversaryDate = Convert.ToString(objDr["anniversaryDate"]),
                                MobileNo1 = Convert.ToString(objDr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(objDr["MobileNo2"]),
                                Message = Convert.ToString(objDr["Message"]),
                                SentMessageTemplate = Convert.ToString(objDr["SentMessageTemplate"]),
                                SMSResponce = Convert.ToString(objDr["SMSResponce"]),
                                SentSMS = Convert.ToString(objDr["SentSMS"]),
                                SentNotification = Convert.ToString(objDr["SentNotification"]),
                                NotificationResponse = Convert.ToString(objDr["NotificationResponse"]),
                                uploadDate = Convert.ToString(objDr["uploadDate"]),
                                Title = Convert.ToString(objDr["Title"]),
                                UsedApp = Convert.ToString(objDr["usedApp"]),
                                UsedSMS = Convert.ToString(objDr["UsedSMS"]),
                                PTCSMS = Convert.ToString(objDr["PTCSMS"]),
                                Status = Convert.ToString(objDr["Status"])

                            });
                        }
                        // The whole list is wrapped in a single ParentAnniversaryBO, so
                        // responseObject always has one element here, even when there are no rows.
                        List<ParentAnniversaryBO> objAnniversaryParent;
                        objAnniversaryParent = new List<ParentAnniversaryBO>();
                        objAnniversaryParent.Add(new ParentAnniversaryBO()
                        {
                            AnniversaryParentList = AnniversaryParentList
                        });


                        // With no rows this still sets responseObject and gives a RecordCount of
                        // 0.
                        responseBD.RecordCount = dstResult.Tables[0].Rows.Count;
                        responseBD.responseMessage = responseMessage;
                        responseBD.responseCode = responseCode;
                        responseBD.responseObject = objAnniversaryParent;
                    }
                    else
                    {
                        responseBD.RecordCount = 0;
                    }
                }
                else
                {
                    responseBD.RecordCount = 0;
                }


            }
            catch (Exception ex)
            {
                // The code and message set earlier from the procedure are overwritten, so the
                // caller sees only the exception.
                responseBD.RecordCount = 0;
                responseBD.responseMessage = ex.Message;
                responseBD.responseCode = "0";
            }
            return responseBD;
        }

        /// <summary>
        /// Builds the fifteen-column table that the sending step reads, one row per entry in
        /// AnniversaryParentList. A null list throws, which ends in the caller's catch.
        /// </summary>
        public DataTable returnParentAnniversaryPostRecord(ParentAnniversaryBO objBR)
        {
            DataTable dtStudent = new DataTable();
            dtStudent.Columns.Add("StudentId");
            dtStudent.Columns.Add("ParentId");
            dtStudent.Columns.Add("fatherName");
            dtStudent.Columns.Add("MobileNo1");
            dtStudent.Columns.Add("MobileNo2");
            dtStudent.Columns.Add("UsedApp");
            dtStudent.Columns.Add("UsedSMS");
            dtStudent.Columns.Add("PTCSMS");
            dtStudent.Columns.Add("SentSMS");
            dtStudent.Columns.Add("SMSResponse");
            dtStudent.Columns.Add("SentNotification");
            dtStudent.Columns.Add("NotificationResponse");
            dtStudent.Columns.Add("message");
            dtStudent.Columns.Add("SentMessageTemplate");
            dtStudent.Columns.Add("Title");
            foreach (ParentAnniversaryRecord objSR in objBR.AnniversaryParentList)
            {
                // Values are placed by position, so they must follow the column order above.
                // SentSMS, SMSResponse, SentNotification and NotificationResponse start as empty
                // strings for every row.
                dtStudent.Rows.Add(objSR.StudentId, objSR.parentId, objSR.FatherName, objSR.MobileNo1, objSR.MobileNo2, objSR.UsedApp, objSR.UsedSMS, objSR.PTCSMS, "", "", "", "", objSR.Message, objSR.SentMessageTemplate, objSR.Title);
            }

            return dtStudent;
        }
        
        /// <summary>
        /// Passes the built table, the options and the branch to CommonSMSFunction and returns its
        /// DataSet, whose first table the caller reads as the send results.
        /// </summary>
        private DataSet sendSMSandNotification(DataTable studentRecord, string composeSMSOption, string pageName, string SentType,int BranchId)
        {
            DataSet smsSendResult = new DataSet();
            DataTable dtResult = new DataTable();
            var newStud = studentRecord.Clone();
            try
            {

                CommonSMSFunction commonSMSFunction = new CommonSMSFunction();
                // The last two arguments are the same literal, which sets the message kind for
                // this page.
                smsSendResult = commonSMSFunction.SendSMSAndNotification(studentRecord, composeSMSOption, pageName, SentType,BranchId, "Anniversary","Anniversary");
            }
            catch (Exception ex)
            {
                // The exception is dropped and null is returned, so the caller must handle a null
                // DataSet; SaveGetParentAnniversaryMessage does so only through its own catch.
                smsSendResult = null;
            }
            return smsSendResult;
        }
        
        /// <summary>
        /// Appends one row to structureDt for each send-result row and returns that same table, so
        /// the passed table is changed, not copied.
        /// </summary>
        public DataTable returnDatabaseStructureType(DataTable AnniversaryHistory, DataTable structureDt)
        {

            foreach (DataRow dr in AnniversaryHistory.Rows)
            {
                // Columns are read by name from the send results and written by position in the
                // history table's order. A missing column name throws ArgumentException, and
                // DBNull values become empty strings.
                structureDt.Rows.Add(dr["ParentId"].ToString(), dr["Title"].ToString(), dr["message"].ToString(), dr["SentMessageTemplate"].ToString(), dr["SMSResponse"].ToString(), dr["SentSMS"].ToString(), dr["SentNotification"].ToString(), dr["NotificationResponse"].ToString());

            }
            return structureDt;
        }

    }


}
