/*
 * Sends an action, branch and hostel number to the SaveUpdateGetHostelNo stored procedure and
 * returns the student rows it produces. GetHostlNo runs the procedure and reads its @Rcode and
 * @Rmessage outputs. It then maps each row of the first result table to a HostelNoBO holding
 * student id, name and hostel number, and wraps the list with the code, message and count.
 * Exceptions become code "0" with the exception text.
 */
using BusinessLayer.Hostel.BO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Collections;
using dal;

namespace BusinessLayer.Hostel.API
{
    public class HostelNo
    {

        #region this class is used to create instance
        /// <summary>
        /// Created on the first read of _getInstance and reused afterwards, so objHostlNoBOList is
        /// shared by every caller of the instance.
        /// </summary>
        private static HostelNo hostlNo;
        public static HostelNo _getInstance
        {
            get
            {
                if (hostlNo == null)
                {
                    hostlNo = new HostelNo();
                }
                return hostlNo;
            }
        }
        #endregion this class is use to CreateInstance

        /// <summary>
        /// Points at the list built by the most recent call that reached the mapping step.
        /// </summary>
        public List<HostelNoBO> objHostlNoBOList { get; set; }
        /// Gets Hostel No
        public ResponseHostelNoBO GetHostlNo(HostelNoBO objHostelNoBO)
        {
            ResponseHostelNoBO _objResponseHostelNoBO = new ResponseHostelNoBO();
            try
            {
                Hashtable htPersonalInfo = new Hashtable();
                // A missing Setting entry or ConnectionString key throws here and is reported
                // through the catch with code "0".
                dal.CommandExecutor CmdExecutor = new dal.CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                DataSet ds = new DataSet();
                string[] strtableNames = { "Student Master" };
                SpParameters pr = new SpParameters(dal.RdbmsType.SqlServer);               
                pr.Add("@Action", DbType.String, objHostelNoBO.Action, ParameterDirection.Input);                
                pr.Add("@BranchId", DbType.Int32, objHostelNoBO.BranchId, ParameterDirection.Input);
                // All three inputs are sent on every call, whatever the Action value.
                pr.Add("@HostelNo", DbType.String, objHostelNoBO.HostelNo, ParameterDirection.Input);               
                pr.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                pr.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                CmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "dbo.SaveUpdateGetHostelNo", ds, strtableNames, pr);
                string strResponseCode = Convert.ToString(pr.GetOutputParamValue("@Rcode"));
                string strResponseMessage = Convert.ToString(pr.GetOutputParamValue("@Rmessage"));

                List<HostelNoBO> lstHostelNo = new List<HostelNoBO>();
                objHostlNoBOList = lstHostelNo;
                if (ds != null)
                {
                    // Tables[0] must exist; a DataSet with no tables throws here and ends in the
                    // catch.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // StudentMasterId goes through Convert.ToInt32, so a database null in
                            // that column fails the call, while null names or hostel numbers
                            // become empty strings.
                            lstHostelNo.Add(new HostelNoBO()
                            {
                                StudentMasterId = Convert.ToInt32(dr["StudentMasterId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                HostelNo = Convert.ToString(dr["HostelNo"])
                            });
                        }

                        _objResponseHostelNoBO.responseObject = lstHostelNo;
                        _objResponseHostelNoBO.responseCode = strResponseCode;
                        _objResponseHostelNoBO.RecordCount = ds.Tables[0].Rows.Count;
                        _objResponseHostelNoBO.responseMessage = strResponseMessage;

                    }
                    else
                    {
                        // No rows still passes on the procedure's response code, for example
                        // after a save that returns nothing.
                        _objResponseHostelNoBO.responseCode = strResponseCode;
                        _objResponseHostelNoBO.responseMessage = strResponseMessage;
                        _objResponseHostelNoBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Code "0" marks an exception, and the message carries the exception text instead
                // of @Rmessage.
                _objResponseHostelNoBO.responseCode = "0";
                _objResponseHostelNoBO.RecordCount = 0;
                _objResponseHostelNoBO.responseMessage = ex.Message;
            }
            return _objResponseHostelNoBO;
        }

    }
}
