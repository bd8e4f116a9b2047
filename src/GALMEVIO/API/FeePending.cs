/*
 * Fetches students with pending fees by calling Fee.ScholarsPending with branch, school, class,
 * section and a from/to month-order pair, and maps each returned row into a FeePendingList. One
 * instance is shared through _getInstance. GetFeePending collects rows in a local list and also
 * points objFeePendingList at that list. The procedure's output code and message go into the
 * response with the rows. An exception yields code "0", RecordCount 0 and the exception message.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.GALMEVIO.BO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    public class FeePending
    {
        public List<FeePendingList> objFeePendingList { get; set; }
        private static FeePending objectFeePending;
        public static FeePending _getInstance
        {
            get
            {
                if (objectFeePending == null)
                {
                    objectFeePending = new FeePending();
                }
                return objectFeePending;
            }
        }
        /// <summary>
        /// The six filter values are sent unchanged with no checks in this method; what zero or
        /// reversed month orders mean is decided by the procedure.
        /// </summary>
        public ResponseFeePendingBO GetFeePending(FeePendingBO objFeePendingBO)
        {
            ResponseFeePendingBO objResponseFeePendingBO = new ResponseFeePendingBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable setting = new Hashtable();
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable dt = new DataTable();
                dal.CommandExecutor cmde = new dal.CommandExecutor(connectionString, true);
                string[] TableNames = { "Pending" };
                dal.SpParameters sps = new dal.SpParameters(dal.RdbmsType.SqlServer);
                sps.Add("@BranchId", DbType.Int32, objFeePendingBO.BranchId, ParameterDirection.Input);
                sps.Add("@SchoolId", DbType.Int32, objFeePendingBO.SchoolId, ParameterDirection.Input);
                sps.Add("@ClassId", DbType.Int32, objFeePendingBO.ClassId, ParameterDirection.Input);
                sps.Add("@SecId", DbType.Int32, objFeePendingBO.SecId, ParameterDirection.Input);
                sps.Add("@MonthOrderFrom", DbType.Int32, objFeePendingBO.MonthOrderFrom, ParameterDirection.Input);
                sps.Add("@MonthOrderTo", DbType.Int32, objFeePendingBO.MonthOrderTo, ParameterDirection.Input); 
                sps.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sps.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmde.ExecuteDataSet(CommandType.StoredProcedure, "Fee.ScholarsPending", ds, TableNames, sps);
                // Rows are gathered in a list local to this call; the shared property only
                // receives a reference to it.
                var pendingList = new List<FeePendingList>();
                // The assignment happens before any rows are added, so objFeePendingList ends up
                // holding the same rows as the response. On the shared instance it reflects
                // whichever call assigned it last.
                objFeePendingList = pendingList;
                var responseCode = Convert.ToString(sps.GetOutputParamValue("@Rcode"));
                var responseMessage = Convert.ToString(sps.GetOutputParamValue("@Rmessage"));
             
                if (ds != null)
                {
                  
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Columns are read by name, and a missing column throws ArgumentException
                        // into the catch. StudentId becomes null for DBNull, while the text
                        // columns turn DBNull into empty strings through Convert.ToString.
                        foreach (DataRow dataRowFees in ds.Tables[0].Rows)
                        {
                            pendingList.Add(new FeePendingList()
                            {
                                StudentId = dataRowFees["StudentId"] != DBNull.Value && dataRowFees["StudentId"] != null ? Convert.ToInt32(dataRowFees["StudentId"]) : (int?)null,
                                StudentName = Convert.ToString(dataRowFees["StudentName"]),
                                FatherName = Convert.ToString(dataRowFees["FatherName"]),
                                MotherName = Convert.ToString(dataRowFees["MotherName"]),
                                ClassName = Convert.ToString(dataRowFees["ClassName"]),
                                SectionName = Convert.ToString(dataRowFees["SectionName"]),
                                ConcessionName = Convert.ToString(dataRowFees["ConcessionName"]),
                                AdmissionStatus = Convert.ToString(dataRowFees["AdmissionStatus"]),
                                BranchCode = Convert.ToString(dataRowFees["BranchCode"]),
                                StartMonth = Convert.ToString(dataRowFees["StartMonth"]),
                                TillMonth = Convert.ToString(dataRowFees["TillMonth"])
                            });
                        }
                    }
                    // An empty result still builds a response: the list is empty, RecordCount is
                    // 0, and the procedure's own code and message are kept.
                    var Responsebject = new List<FeePendingBO>()
                    {
                        new FeePendingBO() { feePendingList = pendingList }
                    };
                    objResponseFeePendingBO.responseCode = responseCode;
                    objResponseFeePendingBO.RecordCount = ds.Tables[0].Rows.Count;
                    objResponseFeePendingBO.responseObject = Responsebject;
                    objResponseFeePendingBO.responseMessage = responseMessage;
                }


            }
            catch (Exception ex)
            {
                // The catch resets RecordCount to 0 explicitly, but responseObject stays unset.
                objResponseFeePendingBO.responseCode = "0";
                objResponseFeePendingBO.RecordCount = 0;
                objResponseFeePendingBO.responseMessage = ex.Message;
            }
            return objResponseFeePendingBO;
        }

    }
}
