/*
 * Sends mail records to and reads them back from SQL Server stored procedures, turning the
 * procedure's output codes and result tables into ResponseMailMaster objects. SaveMailMaster
 * pushes one mail through AddUpdateGetMailMaster, and GetMailList runs GetMailMaster with
 * parameters chosen by an action string, then joins two result tables into mails with their
 * attachments. Both methods read the connection string from the web application's "Setting" table,
 * so they need a live HTTP context. Neither throws to the caller: any exception becomes a response
 * with code "0" and the exception text.
 */
using BusinessLayer.RALVINEX.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.RALVINEX.API
{
    public class MailMaster
    {
        /// <summary>
        /// Backing field for the lazily created shared instance; it stays null until _getInstance
        /// is first read.
        /// </summary>
        private static MailMaster objectMailMaster;
        /// <summary>
        /// On the first read this creates a MailMaster, and every later read returns that same
        /// object, so the two list properties below are shared by all callers of this accessor.
        /// </summary>
        public static MailMaster _getInstance
        {
            get
            {
                if (objectMailMaster == null)
                {
                    objectMailMaster = new MailMaster();
                }
                return objectMailMaster;
            }
        }
        /// <summary>
        /// Public settable list; GetMailList fills its own local list of the same name, not this
        /// property.
        /// </summary>
        public List<AttachMentFile> objAttachMentFileBoList { get; set; }
        /// <summary>
        /// SaveMailMaster hands back whatever this property holds at call time as its
        /// responseObject.
        /// </summary>
        public List<BusinessLayer.RALVINEX.BO.MailMaster> objMailMasterList { get; set; }


        public BusinessLayer.RALVINEX.BO.ResponseMailMaster SaveMailMaster(BusinessLayer.RALVINEX.BO.MailMaster objMailMaster)
        {
            ResponseMailMaster objRes = null;
            try
            {
               
                // HttpContext.Current is null outside a request, so calling this from a background
                // thread fails here and lands in the catch block.
                Hashtable setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor obj = new CommandExecutor((string)setting["ConnectionString"], true);

                DataSet ds = new DataSet();
                string[] tableNames = { "Mail Master", "Mail Attachment", "MailSender" };

                SpParameters objSpPara = new SpParameters(RdbmsType.SqlServer);

                // The id parameters go in as DBNull, so the procedure gets no existing mail, file
                // or sender id from this call.
                objSpPara.Add("@MailId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                objSpPara.Add("@FileId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                objSpPara.Add("@SenderId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                objSpPara.Add("@BranchId", DbType.Int32, objMailMaster.BranchId, ParameterDirection.Input);
                objSpPara.Add("@Title", DbType.String, objMailMaster.Title, ParameterDirection.Input);
                objSpPara.Add("@AppAccessId", DbType.String, objMailMaster.AppAccessId, ParameterDirection.Input);
                objSpPara.Add("@Description", DbType.String, objMailMaster.Description, ParameterDirection.Input);
                objSpPara.Add("@FilePath", DbType.String, DBNull.Value, ParameterDirection.Input);
                // Several attachments travel as the single @FilePaths string, while @FilePath is
                // left null.
                objSpPara.Add("@FilePaths", DbType.String, objMailMaster.FilePaths, ParameterDirection.Input);
                objSpPara.Add("@FileType", DbType.String, objMailMaster.FileType, ParameterDirection.Input);
                objSpPara.Add("@MailFrom", DbType.Int32, objMailMaster.MailFrom, ParameterDirection.Input);
                objSpPara.Add("@MailTo", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                // Recipients are passed as the @MailToIds string instead of the single-int
                // @MailTo, which is set to DBNull above.
                objSpPara.Add("@MailToIds", DbType.String, objMailMaster.MailToIds, ParameterDirection.Input);
                objSpPara.Add("@SendBy", DbType.String, objMailMaster.SendBy, ParameterDirection.Input);
                objSpPara.Add("@IsActive", DbType.Int32, objMailMaster.IsActive, ParameterDirection.Input);
                objSpPara.Add("@CreatedBy", DbType.String, objMailMaster.CreatedBy, ParameterDirection.Input);
                // Output parameters need an initial value for their type; the procedure overwrites
                // them with its result code and message.
                objSpPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);


                obj.ExecuteDBQuery(CommandType.StoredProcedure, "[dbo].[AddUpdateGetMailMaster]", objSpPara);

                // Convert.ToString turns a null output into an empty string, so the response code
                // can be "" instead of a number.
                string rcode = Convert.ToString(objSpPara.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(objSpPara.GetOutputParamValue("@Rmessage"));

                objRes = new ResponseMailMaster();
                objRes.responseCode = rcode;
                objRes.responseMessage = rmessage; ;
                objRes.responseObject = objMailMasterList;
            }
            catch (Exception ex)
            {
                // Failures are reported in-band with code "0", the same code GetMailList uses for
                // empty results, so callers must read responseMessage to tell them apart.
                objRes = new ResponseMailMaster();
                objRes.responseCode = "0";
                objRes.responseMessage = ex.Message;
                objRes.responseObject = null;
                return objRes;
            }
            return objRes;
        }
        /// <summary>
        /// Builds the GetMailMaster call for the action in objMailMaster.Action and returns mails
        /// with their attachment lists, plus a RecordCount equal to the number of mail rows.
        /// </summary>
        public BusinessLayer.RALVINEX.BO.ResponseMailMaster GetMailList(BusinessLayer.RALVINEX.BO.MailMaster objMailMaster)
        {
            ResponseMailMaster objRes = new ResponseMailMaster();
            try
            {
                Hashtable setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor obj = new CommandExecutor((string)setting["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "Mail Master", "AttachMentFile" };
                SpParameters objSpPara = new SpParameters(RdbmsType.SqlServer);
                // A null Action throws a NullReferenceException at the ToLower call below; the
                // catch block turns it into code "0".
                objSpPara.Add("@Action", DbType.String, objMailMaster.Action, ParameterDirection.Input);
                // Actions match case-insensitively, so "InboxTeacher" and "inboxteacher" take the
                // same branch; an action matching no branch sends only @Action and the two
                // outputs.
                if (objMailMaster.Action.ToLower() == "getmaildeatilbybranchid")
                {
                    objSpPara.Add("@BranchId", DbType.Int32, objMailMaster.BranchId, ParameterDirection.Input);
                    objSpPara.Add("@MailTo", DbType.Int32, objMailMaster.MailTo, ParameterDirection.Input);
                    objSpPara.Add("@MailFrom", DbType.Int32, objMailMaster.MailFrom, ParameterDirection.Input);
                }
                // Inbox actions filter on the recipient, so @MailFrom goes in as DBNull; the
                // student branch below is identical.
                if (objMailMaster.Action.ToLower() == "inboxteacher")
                {
                    objSpPara.Add("@MailTo", DbType.Int32, objMailMaster.MailTo, ParameterDirection.Input);
                    objSpPara.Add("@BranchId", DbType.Int32, objMailMaster.BranchId, ParameterDirection.Input);
                    objSpPara.Add("@MailFrom", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                if (objMailMaster.Action.ToLower() == "inboxstudent")
                {
                    objSpPara.Add("@MailTo", DbType.Int32, objMailMaster.MailTo, ParameterDirection.Input);
                    objSpPara.Add("@BranchId", DbType.Int32, objMailMaster.BranchId, ParameterDirection.Input);
                    objSpPara.Add("@MailFrom", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                // Sent-box actions filter on the sender instead, with @MailTo sent as DBNull; the
                // teacher branch below is identical.
                if (objMailMaster.Action.ToLower() == "sentboxstudent")
                {
                    objSpPara.Add("@MailFrom", DbType.Int32, objMailMaster.MailFrom, ParameterDirection.Input);
                    objSpPara.Add("@MailTo", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@BranchId", DbType.Int32, objMailMaster.BranchId, ParameterDirection.Input);
                }
                if (objMailMaster.Action.ToLower() == "sentboxteacher")
                {
                    objSpPara.Add("@MailFrom", DbType.Int32, objMailMaster.MailFrom, ParameterDirection.Input);
                    objSpPara.Add("@MailTo", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@BranchId", DbType.Int32, objMailMaster.BranchId, ParameterDirection.Input);
                }

                objSpPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The first result table must hold the mail rows and the second the attachment
                // rows with a MailId column, because the loop below reads them by index.
                obj.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GetMailMaster]", ds, tableNames, objSpPara);
                string rcode = Convert.ToString(objSpPara.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(objSpPara.GetOutputParamValue("@Rmessage"));
                // These locals shadow the class properties of the same names, so the response
                // carries a fresh list on each call.
                List<AttachMentFile> objAttachMentFileBoList = new List<AttachMentFile>();
                List<BusinessLayer.RALVINEX.BO.MailMaster> objMailMasterList = new List<BusinessLayer.RALVINEX.BO.MailMaster>();
                if (ds != null)
                {
                    // With zero mail rows the procedure's own code and message are ignored, and
                    // the else branch reports its own.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // A new list is created for each mail so attachments are not carried
                            // over from one mail to the next.
                            objAttachMentFileBoList = new List<AttachMentFile>();
                            if (ds.Tables[1].Rows.Count > 0)
                            {
                                // Builds a DataTable filter expression; for a mail with MailId 7
                                // this is "MailId = 7", which selects only that mail's
                                // attachments.
                                foreach (DataRow dr1 in ds.Tables[1].Select("MailId = " + Convert.ToInt32(dr["MailId"])))
                                {
                                    objAttachMentFileBoList.Add(new AttachMentFile()
                                    {
                                        FileId = Convert.ToInt32(dr1["FileId"]),
                                        FilePath = Convert.ToString(dr1["FilePath"]),
                                        FileType = Convert.ToString(dr1["FileType"])

                                    });
                                }
                            }
                            // Convert.ToString maps DBNull columns to "", but the Convert.ToInt32
                            // fields throw on DBNull, which drops the whole list and returns the
                            // exception message.
                            objMailMasterList.Add(new BusinessLayer.RALVINEX.BO.MailMaster()
                            {
                                MailId = Convert.ToInt32(dr["MailId"]),
                                Title = Convert.ToString(dr["Title"]),
                                AppAccessId = Convert.ToString(dr["AppAccessId"]),
                                Description = Convert.ToString(dr["Description"]),
                                MailSentTime = Convert.ToString(dr["MailSentTime"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                CreatedBy = Convert.ToString(dr["CreatedBy"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"]),
                                SenderId = Convert.ToInt32(dr["SenderId"]),
                                MailFrom = Convert.ToInt32(dr["MailFrom"]),
                                MailTo = Convert.ToInt32(dr["MailTo"]),
                                SendBy = Convert.ToString(dr["SendBy"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                CurrentClassId = Convert.ToString(dr["CurrentClassId"]),
                                ClassMasterName = Convert.ToString(dr["ClassMasterName"]),
                                SectionId = Convert.ToString(dr["SectionId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                AttachMentFileList = objAttachMentFileBoList,
                            });
                        }
                        objRes.responseObject = objMailMasterList;
                        objRes.responseCode = rcode;
                        // RecordCount counts mail rows only; attachment rows do not add to it.
                        objRes.RecordCount = ds.Tables[0].Rows.Count;
                        objRes.responseMessage = rmessage;
                    }
                    else
                    {
                        // The empty case reports code "0" and leaves responseObject unset.
                        objRes.responseMessage = "Record not exist in database";
                        objRes.RecordCount = 0;
                        objRes.responseCode = "0";
                    }

                }
            }
            catch (Exception ex)
            {
                // responseObject is not touched here, but it is assigned only after the row loop
                // finishes, so a failure inside that loop still returns no list.
                objRes.responseCode = "0";
                objRes.RecordCount = 0;
                objRes.responseMessage = ex.Message;
            }
            return objRes;
        }

    }
}
