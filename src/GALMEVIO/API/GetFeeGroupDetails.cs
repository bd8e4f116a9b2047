/*
 * Fetches fee-group assignments for one branch. The method runs a stored procedure with the branch
 * id and maps each row of its first result table into a GetFeeGroupDetailsList item holding the
 * fee group, student and branch values. The response carries the procedure's output code and
 * message with the row count, or code "0" with a fixed message when nothing comes back. Exceptions
 * inside the method are caught and returned as code "0" with their message. The single shared
 * instance also exposes the list built by the latest call through objGetFeeGroupDetailsList.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using dal;
using System.Web;
using BusinessLayer.GALMEVIO.BO;

namespace BusinessLayer.GALMEVIO.API
{
    public class GetFeeGroupDetails
    {
        private static GetFeeGroupDetails getFeeGroupDetails;
        /// <summary>
        /// The instance is created on first use and returned on every later access, so all callers
        /// share its list property.
        /// </summary>
        public static GetFeeGroupDetails _getInstance
        {
            get
            {
                if (getFeeGroupDetails == null)
                {
                    getFeeGroupDetails = new GetFeeGroupDetails();

                }
                return getFeeGroupDetails;
            }
        }
        public List<GetFeeGroupDetailsList> objGetFeeGroupDetailsList { get; set; }

        /// <summary>
        /// Flow: connection string from the application "Setting" table, BranchId input, execute,
        /// read outputs, then map rows. Any throw along the way, including a missing HTTP context,
        /// ends in the catch.
        /// </summary>
        public ResponseGetFeeGroupDetailsBO GetFeeGroupDetailsNew(GetFeeGroupDetailsBO objGetFeeGroupDetailsBO)
        {
            ResponseGetFeeGroupDetailsBO objResponseGetFeeGroupDetailsBO = new ResponseGetFeeGroupDetailsBO();
            try
            {
                DataSet ds = new DataSet(); DataTable dt = new DataTable(); Hashtable htParam = new Hashtable();
                CommandExecutor dBUtility = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);

                ds = new DataSet();
                String[] tables = new string[] { "FeeMaster" };
                SpParameters oParams = new SpParameters(RdbmsType.SqlServer);
                // BranchId is converted with Convert.ToInt32 and is the procedure's only input.
                oParams.Add("@BranchId", System.Data.DbType.Int32, Convert.ToInt32(objGetFeeGroupDetailsBO.BranchId), ParameterDirection.Input);
                oParams.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                oParams.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);
                dBUtility.ExecuteDataSet(CommandType.StoredProcedure, "Fee.GetFeeGroupDetailsNew", ds, tables, oParams);
                string Rcode = Convert.ToString(oParams.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(oParams.GetOutputParamValue("@Rmessage"));
                List<GetFeeGroupDetailsList> rows = new List<GetFeeGroupDetailsList>();
                // This is set before filling, so the shared property sees the same list object,
                // partly filled if mapping stops on an error.
                objGetFeeGroupDetailsList = rows;
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // BranchId, StudentMasterId and FeeGroupId are converted to int, and a
                            // DBNull in any of them throws. FeeGroup and StudentName become empty
                            // strings when null.
                            rows.Add(new GetFeeGroupDetailsList
                            {
                                FeeGroup = Convert.ToString(dr["FeeGroup"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                StudentMasterId = Convert.ToInt32(dr["StudentMasterId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FeeGroupId = Convert.ToInt32(dr["FeeGroupId"])
                            });

                        }
                        // One wrapper object echoes the request's BranchId and holds all rows.
                        // That single-element list is what responseObject carries.
                        List<GetFeeGroupDetailsBO> p = new List<GetFeeGroupDetailsBO>(); p.Add(new GetFeeGroupDetailsBO { BranchId = objGetFeeGroupDetailsBO.BranchId, getFeeGroupDetailsList = rows });

                        objResponseGetFeeGroupDetailsBO.responseCode = Rcode;
                        objResponseGetFeeGroupDetailsBO.responseMessage = Rmessage;
                        objResponseGetFeeGroupDetailsBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseGetFeeGroupDetailsBO.responseObject = p;
                    }
                    else
                    {
                        // When no rows come back, the procedure's outputs are replaced by code "0"
                        // and the fixed message.
                        objResponseGetFeeGroupDetailsBO.responseMessage = "Record not exist in database";
                        objResponseGetFeeGroupDetailsBO.RecordCount = 0;
                        objResponseGetFeeGroupDetailsBO.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                // Only code and message are set; RecordCount is not reset here.
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
                objResponseGetFeeGroupDetailsBO.responseCode = "0";
                objResponseGetFeeGroupDetailsBO.responseMessage = ex.Message;

            }
            return objResponseGetFeeGroupDetailsBO;
        }
    }
}
