/*
 * Fetches "thought" image records for a given date, creator, branch and school through two stored
 * procedures, dbo.GetNotificationThoughtImage and dbo.GetNotificationThoughtImageV2. The two
 * methods bind the same parameters and map rows the same way; only the procedure name differs.
 * Each reads the connection string from the "Setting" hashtable in application state and passes
 * the request fields through as string inputs. It then fills a DataSet and maps the first table's
 * rows into NotificationThoughtBO objects, returned directly as responseObject. Errors are caught
 * and reported as code "0", RecordCount 0 and the exception message.
 */
using BusinessLayer.SuperAdmin.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.SuperAdmin.API
{
    public class NotificationThought
    {
        /// <summary>
        /// Backing field for _getInstance; stays null until the property is first read.
        /// </summary>
        private static NotificationThought notificationThought = null;
        public static NotificationThought _getInstance
        {
            get
            {
                // The instance is created on the first read, and every later read returns that
                // same object.
                if (notificationThought == null)
                {
                    notificationThought = new NotificationThought();
                }
                return notificationThought;
            }
        }
        /// <summary>
        /// Not filled by the methods below; each call builds its own list and hands it out as
        /// responseObject. A later call does not change a list already returned.
        /// </summary>
        public List<NotificationThoughtBO> objNotificationThoughtBOList { get; set; }
        /// <summary>
        /// Calls dbo.GetNotificationThoughtImage and returns each matching row as a
        /// NotificationThoughtBO.
        /// </summary>
        public ResponseNotificationThoughtBO GetNotificationThoughtImage(NotificationThoughtBO objNotificationThoughtBO)
        {
            ResponseNotificationThoughtBO objResponseNotificationThoughtBO = new ResponseNotificationThoughtBO();
            try
            {
                // Needs a live HTTP request with a "Setting" hashtable in application state.
                // Otherwise the dereference throws and the catch reports code "0".
                Hashtable htApplicationSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmd = new CommandExecutor(Convert.ToString(htApplicationSetting["ConnectionString"]), true);

                DataSet ds = new DataSet();
                // Only labels the first result table; rows are read through Tables[0] by index.
                string[] tables = { "TodayThoughts" };
                SpParameters p = new SpParameters(RdbmsType.SqlServer);
                // All five inputs are bound as strings exactly as given. This method does not
                // branch on or lower-case Action.
                p.Add("@Action", DbType.String, objNotificationThoughtBO.Action, ParameterDirection.Input);
                p.Add("@ThoughtDate", DbType.String, objNotificationThoughtBO.ThoughtDate, ParameterDirection.Input);
                p.Add("@CreatedBy", DbType.String, objNotificationThoughtBO.CreatedBy, ParameterDirection.Input);
                p.Add("@BranchId", DbType.String, objNotificationThoughtBO.BranchId, ParameterDirection.Input);
                p.Add("@SchoolId", DbType.String, objNotificationThoughtBO.SchoolId, ParameterDirection.Input);

                p.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                p.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GetNotificationThoughtImage]", ds, tables, p);
                var Code = Convert.ToString(p.GetOutputParamValue("@Rcode"));
                var Message = Convert.ToString(p.GetOutputParamValue("@Rmessage"));
                List<NotificationThoughtBO> objNotificationThoughtBOList = new List<NotificationThoughtBO>();
                // ds is a local created above, so it is never null here. A missing result table
                // makes Tables[0] throw and ends in the catch.
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // A DBNull ThoughtId throws on Convert.ToInt32 and fails the whole
                            // call. The other columns become "" when null.
                            objNotificationThoughtBOList.Add(new NotificationThoughtBO()
                            {
                                ThoughtId = Convert.ToInt32(dr["ThoughtId"]),
                                ThoughtImage = Convert.ToString(dr["ThoughtImage"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                ImgLanguage = Convert.ToString(dr["ImgLanguage"]),
                                FileType = Convert.ToString(dr["FileType"]),
                                CreatedBy = Convert.ToString(dr["CreatedBy"]),
                                ThoughtDate = Convert.ToString(dr["ThoughtDate"]),
                            });
                        }
                        // The row list itself is the responseObject; unlike the menu classes, it
                        // is not wrapped in a one-element list.
                        objResponseNotificationThoughtBO.responseObject = objNotificationThoughtBOList;

                        objResponseNotificationThoughtBO.responseCode = Code;
                        objResponseNotificationThoughtBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseNotificationThoughtBO.responseMessage = Message;
                    }
                    else
                    {
                        // With no rows, the message names the requested ThoughtDate in place of
                        // @Rmessage, while @Rcode passes through and responseObject stays null. A
                        // null ThoughtDate leaves the message ending after "of ".
                        objResponseNotificationThoughtBO.responseMessage = "You don't have thought of " + objNotificationThoughtBO.ThoughtDate;
                        objResponseNotificationThoughtBO.responseCode = Code;
                        objResponseNotificationThoughtBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                {
                    // Any exception yields code "0", RecordCount 0 and its message; responseObject
                    // keeps whatever it held before the throw.
                    objResponseNotificationThoughtBO.responseCode = "0";
                    objResponseNotificationThoughtBO.RecordCount = 0;
                    objResponseNotificationThoughtBO.responseMessage = ex.Message;
                }
            }
            return objResponseNotificationThoughtBO;
        }
        //ends here Get method

        public ResponseNotificationThoughtBO GetNotificationThoughtImageV2(NotificationThoughtBO objNotificationThoughtBO)
        {
            // Follows the same flow as GetNotificationThoughtImage, differing only in the
            // procedure it calls. A change to the parameters or column mapping in one method does
            // not carry over to the other.
            ResponseNotificationThoughtBO objResponseNotificationThoughtBO = new ResponseNotificationThoughtBO();
            try
            {
                Hashtable htApplicationSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmd = new CommandExecutor(Convert.ToString(htApplicationSetting["ConnectionString"]), true);

                DataSet ds = new DataSet();
                string[] tables = { "TodayThoughts" };
                SpParameters p = new SpParameters(RdbmsType.SqlServer);
                p.Add("@Action", DbType.String, objNotificationThoughtBO.Action, ParameterDirection.Input);
                p.Add("@ThoughtDate", DbType.String, objNotificationThoughtBO.ThoughtDate, ParameterDirection.Input);
                p.Add("@CreatedBy", DbType.String, objNotificationThoughtBO.CreatedBy, ParameterDirection.Input);
                p.Add("@BranchId", DbType.String, objNotificationThoughtBO.BranchId, ParameterDirection.Input);
                p.Add("@SchoolId", DbType.String, objNotificationThoughtBO.SchoolId, ParameterDirection.Input);

                p.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                p.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // This procedure name is the only difference from the first method.
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GetNotificationThoughtImageV2]", ds, tables, p);
                var Code = Convert.ToString(p.GetOutputParamValue("@Rcode"));
                var Message = Convert.ToString(p.GetOutputParamValue("@Rmessage"));
                List<NotificationThoughtBO> objNotificationThoughtBOList = new List<NotificationThoughtBO>();
                // ds is never null; a missing result table throws and ends in the catch.
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Uses the same column mapping as the first method; a DBNull ThoughtId
                            // throws here too.
                            objNotificationThoughtBOList.Add(new NotificationThoughtBO()
                            {
                                ThoughtId = Convert.ToInt32(dr["ThoughtId"]),
                                ThoughtImage = Convert.ToString(dr["ThoughtImage"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                ImgLanguage = Convert.ToString(dr["ImgLanguage"]),
                                FileType = Convert.ToString(dr["FileType"]),
                                CreatedBy = Convert.ToString(dr["CreatedBy"]),
                                ThoughtDate = Convert.ToString(dr["ThoughtDate"]),
                            });
                        }
                        objResponseNotificationThoughtBO.responseObject = objNotificationThoughtBOList;

                        objResponseNotificationThoughtBO.responseCode = Code;
                        objResponseNotificationThoughtBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseNotificationThoughtBO.responseMessage = Message;
                    }
                    else
                    {
                        // No rows: the requested ThoughtDate is echoed in the message, and @Rcode
                        // passes through.
                        objResponseNotificationThoughtBO.responseMessage = "You don't have thought of " + objNotificationThoughtBO.ThoughtDate;
                        objResponseNotificationThoughtBO.responseCode = Code;
                        objResponseNotificationThoughtBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                {
                    // Any exception yields code "0", RecordCount 0 and its message.
                    objResponseNotificationThoughtBO.responseCode = "0";
                    objResponseNotificationThoughtBO.RecordCount = 0;
                    objResponseNotificationThoughtBO.responseMessage = ex.Message;
                }
            }
            return objResponseNotificationThoughtBO;
        }
        //ends here Get method
    }
}
