/*
 * Picks recipients for a homework message based on a send option. For "sms" it copies the rows
 * whose RALVINEX flag is true into a table with the same columns. For "notification" it collects
 * the sid of rows whose usedApp flag is true and passes those ids as a table-valued parameter to a
 * stored procedure. In both branches it then creates a CommonSMSFunction when there are
 * recipients. The method returns the DataSet it created at the start, and the class exposes only
 * the shared accessor besides this private method.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.RALVINEX.BO;
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Web;

namespace BusinessLayer.RALVINEX.API
{
    public class ManageHomework
    {
        private static ManageHomework managehomeworkobj;
        /// <summary>
        /// Created on the first read, when the field is null; every later call gets the same
        /// object.
        /// </summary>
        public static ManageHomework _getInstance
        {
            get
            {
                if (managehomeworkobj == null)
                {
                    managehomeworkobj = new ManageHomework();
                }
                return managehomeworkobj;
            }
        }

        private DataSet sendSMSandNotification(DataTable studentDt, string composeSMSOPtion, string sendOption)
        {
            DataSet dsResult = new DataSet();
            DataTable dtValue = new DataTable();
            DataTable dtValuestd = studentDt.Clone();
            DataTable dataTable = studentDt.Clone();
            DataTable notificationDt = new DataTable();
           notificationDt.Columns.Add("sid");
            // The two options are checked independently and case-insensitively; any other value
            // skips both branches.
            if (sendOption.ToLower() == "sms")
            {
                foreach(DataRow row in studentDt.Rows)
                {
                    // The empty check skips null flags, because DBNull converts to "".
                    // Convert.ToBoolean accepts "True" or "False" in any casing and throws on
                    // other text.
                    if (row["RALVINEX"].ToString() != "" && Convert.ToBoolean(row["RALVINEX"].ToString()))
                    {
                        dtValuestd.ImportRow(row);
                    }
                }
                if (dtValuestd.Rows.Count > 0) {
                    CommonSMSFunction obj = new CommonSMSFunction();
                   
                }
            }
            if (sendOption.ToLower() == "notification")
            {
                foreach (DataRow row in studentDt.Rows)
                {
                    // "UsedApp" and "usedApp" reach the same column, since DataRow name lookup
                    // ignores case.
                    if (row["UsedApp"].ToString() != "" && Convert.ToBoolean(row["usedApp"].ToString()))
                    {
                        // Only the sid goes into the one-column table, which is the shape passed
                        // as @studentDT.
                        notificationDt.Rows.Add(row["sid"].ToString());
                    }
                }
                if (notificationDt.Rows.Count > 0) {
                    Hashtable setting = (Hashtable)HttpContext.Current.Application["Setting"];
                    dal.CommandExecutor helpers = new dal.CommandExecutor(setting["ConnectionString"].ToString(), true);
                    dal.SpParameters spt = new dal.SpParameters(dal.RdbmsType.SqlServer);
                    DataSet dts = new DataSet();
                    DataTable dtc = new DataTable();
                    spt.AddSQL("@studentDT", SqlDbType.Structured, notificationDt, ParameterDirection.Input);
                    // ExecuteDataTable returns a table that is read right away, so a null return
                    // would throw at the Rows.Count check.
                    dtc = helpers.ExecuteDataTable(CommandType.StoredProcedure, "RALVINEX.getStudentForSendNotification", spt);
                    if (dtc.Rows.Count > 0)
                    {
                        CommonSMSFunction obj = new CommonSMSFunction();
                       
                    }
                }
            }
          
            return dsResult;
        }
    }
}
