/*
 * Looks up the staff placed under one staff member by running a stored procedure with a
 * StaffMasterId. Each row of the first result table becomes a GetInchargeStaffWiseList item with
 * the in-charge id, the subordinate id and a staff name. The response carries the procedure's code
 * and message plus the row count. An empty result instead yields code "0" and a fixed message, and
 * an exception yields code "0" with its text. The list built by the latest call is also kept on
 * the shared instance.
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
    public class GetInchargeStaffWise
    {
        private static GetInchargeStaffWise getInchargeStaffWise;
        /// <summary>
        /// The instance is created lazily on first access and reused afterwards by every caller.
        /// </summary>
        public static GetInchargeStaffWise _getInstance
        {
            get
            {
                if (getInchargeStaffWise == null)
                {
                    getInchargeStaffWise = new GetInchargeStaffWise();

                }
                return getInchargeStaffWise;
            }
        }
        public List<GetInchargeStaffWiseList> objGetInchargeStaffWiseList { get; set; }

        /// <summary>
        /// The steps are settings lookup for the connection string, one integer input, execution,
        /// output reads and row mapping, with any exception ending in the catch.
        /// </summary>
        public ResponseGetInchargeStaffWiseBO GetInchargeStaffWiseResult(GetInchargeStaffWiseBO objGetInchargeStaffWiseBO)
        {
            ResponseGetInchargeStaffWiseBO objResponseGetInchargeStaffWiseBO = new ResponseGetInchargeStaffWiseBO();
            try
            {
                DataSet ds = new DataSet(); DataTable dt = new DataTable(); Hashtable htParam = new Hashtable();
                CommandExecutor dBUtility = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);

                ds = new DataSet();
                String[] tables = new string[] { "BranchMaster" };
                SpParameters oParams = new SpParameters(RdbmsType.SqlServer);
                // StaffMasterId is the only input and is converted with Convert.ToInt32.
                oParams.Add("@StaffMasterId", System.Data.DbType.Int32, Convert.ToInt32(objGetInchargeStaffWiseBO.StaffMasterId), ParameterDirection.Input);
                oParams.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                oParams.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);
                dBUtility.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetInchargeStaffWise", ds, tables, oParams);
                string Rcode = Convert.ToString(oParams.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(oParams.GetOutputParamValue("@Rmessage"));
                List<GetInchargeStaffWiseList> staffList = new List<GetInchargeStaffWiseList>();
                // The shared property points at this same list from here on, so it reflects rows
                // added below, or only those added before an error.
                objGetInchargeStaffWiseList = staffList;
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // InchargeStaffId and UnderStaffId must be non-null integers in every
                            // row; a DBNull throws and aborts mapping. A null StaffName becomes an
                            // empty string.
                            staffList.Add(new GetInchargeStaffWiseList
                            {
                                InchargeStaffId = Convert.ToInt32(dr["InchargeStaffId"]),
                                UnderStaffId = Convert.ToInt32(dr["UnderStaffId"]),
                                StaffName = Convert.ToString(dr["StaffName"])
                            });

                        }
                        // The wrapper echoes the request's StaffMasterId with the full row list,
                        // inside a one-element list.
                        List<GetInchargeStaffWiseBO> p = new List<GetInchargeStaffWiseBO>(); p.Add(new GetInchargeStaffWiseBO { StaffMasterId = objGetInchargeStaffWiseBO.StaffMasterId, getInchargeStaffWiseList = staffList });

                        objResponseGetInchargeStaffWiseBO.responseCode = Rcode;
                        objResponseGetInchargeStaffWiseBO.responseMessage = Rmessage;
                        objResponseGetInchargeStaffWiseBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseGetInchargeStaffWiseBO.responseObject = p;
                    }
                    else
                    {
                        // Zero rows replace the procedure's outputs with code "0" and a fixed
                        // message, leaving responseObject unset.
                        objResponseGetInchargeStaffWiseBO.responseMessage = "Record not exist in database";
                        objResponseGetInchargeStaffWiseBO.RecordCount = 0;
                        objResponseGetInchargeStaffWiseBO.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                // Failure sets code "0" and the exception message and leaves the count untouched.
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
                objResponseGetInchargeStaffWiseBO.responseCode = "0";
                objResponseGetInchargeStaffWiseBO.responseMessage = ex.Message;

            }
            return objResponseGetInchargeStaffWiseBO;
        }
    }
}
