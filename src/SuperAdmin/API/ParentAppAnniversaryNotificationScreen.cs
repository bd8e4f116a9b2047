/*
 * Fetches the data for a parent-app anniversary notification screen through
 * dbo.OpenAnniversaryNotificationScreen, given an action, notification date, branch and parent id.
 * GetParentAppAnniversaryNotificationScreenImage reads the connection string from application
 * state and runs the procedure. It maps rows only when @Rcode is not "0". Each row becomes a
 * ParentAppAnniversaryNotificationScreenBO carrying the student and parent names, the parent
 * images and the frame image. The public list property is not filled by the method. Exceptions
 * become code "0" with the exception message.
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
    public class ParentAppAnniversaryNotificationScreen
    {
        /// <summary>
        /// Backing field for _getInstance; stays null until the property is first read.
        /// </summary>
        private static ParentAppAnniversaryNotificationScreen parentAppAnniversaryNotificationScreen = null;
        public static ParentAppAnniversaryNotificationScreen _getInstance
        {
            get
            {
                if (parentAppAnniversaryNotificationScreen == null)
                {
                    parentAppAnniversaryNotificationScreen = new ParentAppAnniversaryNotificationScreen();
                }
                return parentAppAnniversaryNotificationScreen;
            }
        }
        /// <summary>
        /// Not filled by the method below, which builds its own local list.
        /// </summary>
        public List<ParentAppAnniversaryNotificationScreenBO> objParentAppAnniversaryNotificationList { get; set; }

        public ResponseParentAppAnniversaryNotificationScreenBO GetParentAppAnniversaryNotificationScreenImage(ParentAppAnniversaryNotificationScreenBO objParentAppAnniversaryNotificationScreenBO)
        {
            ResponseParentAppAnniversaryNotificationScreenBO objResponseParentAppAnniversaryNotificationScreenBO = new ResponseParentAppAnniversaryNotificationScreenBO();
            try
            {
                Hashtable htApplicationSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmd = new CommandExecutor(Convert.ToString(htApplicationSetting["ConnectionString"]), true);

                DataSet ds = new DataSet();
                // Only labels the first result table; rows are read through Tables[0].
                string[] tables = { "Anniversary Screen" };
                SpParameters p = new SpParameters(RdbmsType.SqlServer);
                // All four inputs are passed as strings exactly as given, with no checks on this
                // side.
                p.Add("@Action", DbType.String, objParentAppAnniversaryNotificationScreenBO.Action, ParameterDirection.Input);
                p.Add("@NotificationDate", DbType.String, objParentAppAnniversaryNotificationScreenBO.NotificationDate, ParameterDirection.Input);
                p.Add("@BranchId", DbType.String, objParentAppAnniversaryNotificationScreenBO.BranchId, ParameterDirection.Input);
                p.Add("@ParentId", DbType.String, objParentAppAnniversaryNotificationScreenBO.ParentId, ParameterDirection.Input);
                p.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                p.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[OpenAnniversaryNotificationScreen]", ds, tables, p);
                // A numeric output such as 1 becomes "1", and a null or DBNull output becomes "".
                var Code = Convert.ToString(p.GetOutputParamValue("@Rcode"));
                var Message = Convert.ToString(p.GetOutputParamValue("@Rmessage"));
                List<ParentAppAnniversaryNotificationScreenBO> objParentAppAnniversaryNotificationList = new List<ParentAppAnniversaryNotificationScreenBO>();
                // Rows are read only when the code is not "0". An empty code, from a null output,
                // counts as non-zero and still reads rows.
                if (Code != "0")
                {
                    if (ds != null)
                    {
                        // ds is a local, so it is never null; a missing result table throws and
                        // ends in the catch.
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                // StudentMasterId is mapped to StudentId and FrameImage to
                                // AnniversaryFrame. MergedImage is always set to "" here.
                                objParentAppAnniversaryNotificationList.Add(new ParentAppAnniversaryNotificationScreenBO()
                                {
                                    StudentId = Convert.ToString(dr["StudentMasterId"]),
                                    StudentName = Convert.ToString(dr["StudentName"]),
                                    FatherName = Convert.ToString(dr["FatherName"]),
                                    MotherName = Convert.ToString(dr["MotherName"]),
                                    FatherImage = Convert.ToString(dr["FatherImage"]),
                                    MotherImage = Convert.ToString(dr["MotherImage"]),
                                    AnniversaryFrame = Convert.ToString(dr["FrameImage"]),
                                    MergedImage = "",
                                });
                            }
                            objResponseParentAppAnniversaryNotificationScreenBO.responseCode = Code;
                            objResponseParentAppAnniversaryNotificationScreenBO.RecordCount = ds.Tables[0].Rows.Count;
                            objResponseParentAppAnniversaryNotificationScreenBO.responseObject = objParentAppAnniversaryNotificationList;
                            objResponseParentAppAnniversaryNotificationScreenBO.responseMessage = Message;
                        }
                        else
                        {
                            // Non-zero code but no rows: code and message pass through, while
                            // RecordCount and responseObject keep their defaults.
                            objResponseParentAppAnniversaryNotificationScreenBO.responseCode = Code;
                            objResponseParentAppAnniversaryNotificationScreenBO.responseMessage = Message;
                        }
                    }
                }
                else
                {
                    // Code "0": a fixed message replaces @Rmessage, and any returned rows are
                    // ignored.
                    objResponseParentAppAnniversaryNotificationScreenBO.responseMessage = "Record not exist in database";
                    objResponseParentAppAnniversaryNotificationScreenBO.RecordCount = 0;
                    objResponseParentAppAnniversaryNotificationScreenBO.responseCode = "0";
                }
            }
            catch (Exception ex)
            {
                // Any exception yields code "0", RecordCount 0 and its message.
                objResponseParentAppAnniversaryNotificationScreenBO.responseCode = "0";
                objResponseParentAppAnniversaryNotificationScreenBO.RecordCount = 0;
                objResponseParentAppAnniversaryNotificationScreenBO.responseMessage = ex.Message;
            }
            return objResponseParentAppAnniversaryNotificationScreenBO;
        }
        //ends here Get method
    }
}
