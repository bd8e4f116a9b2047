/*
 * Reads tender company registration records through one stored procedure, with the request's
 * Action choosing which filter values are sent: a branch and status for "get", or a company and
 * status for "status". A shared instance, created on first access, exposes
 * SaveUpdateGetTenderCompanyRegistration. That method builds the parameter set and runs
 * Fee.GetTender_Company_Registration. It copies each row of the first result table into a list and
 * returns that list inside a one-element response list, together with the procedure's output code
 * and message. Exceptions are not rethrown; they come back as a response with code "0" and the
 * exception text.
 */
using BusinessLayer.GALMEVIO.BO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Net.Http;
using System.Runtime.Remoting;
using System.Web;
using System.Web.UI.WebControls;
using System.Xml.Serialization;

namespace BusinessLayer.GALMEVIO.API
{
    public class TenderCompanyRegistration
    {
        static TenderCompanyRegistration tenderCompanyRegistration;
        /// <summary>
        /// The instance is created on the first read and returned unchanged on every later read.
        /// </summary>
        public static TenderCompanyRegistration _getInstance
        {
            get
            {
                if (tenderCompanyRegistration == null)
                {
                    tenderCompanyRegistration = new TenderCompanyRegistration();
                }
                return tenderCompanyRegistration;
            }
        }
        public List<BO.TenderCompanyRegistrationList> objTenderCompanyRegistrationList { get; set; }

        public BO.ResponseTenderCompanyRegistrationBO SaveUpdateGetTenderCompanyRegistration(TenderCompanyRegistrationBO objTenderCompanyRegistrationBO)
        {
            BO.ResponseTenderCompanyRegistrationBO objResponseTenderCompanyRegistrationBO = new BO.ResponseTenderCompanyRegistrationBO();
            try
            {
                DataSet ds = new DataSet();
                DataTable objDataTable = new DataTable();
                Hashtable htParamList = new Hashtable();
                // The connection string is read from the application-wide Setting hashtable, so
                // this only works while HttpContext.Current is set; outside a request the
                // dereference throws and the catch returns code "0".
                string connectionString = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                dal.CommandExecutor _cmdExe = new dal.CommandExecutor(connectionString, true);
                DataSet dsStatus = new DataSet();
                string[] tablename = { "Fee Group" };
                dal.SpParameters _param = new dal.SpParameters(dal.RdbmsType.SqlServer);
                _param.Add("@Action", System.Data.DbType.String, objTenderCompanyRegistrationBO.Action, System.Data.ParameterDirection.Input);
                int fetchBranchId = 0;
                // Action is lowered before comparing, so "GET" and "Get" both match. A value other
                // than get or status sends only @Action and the two outputs. A null Action throws
                // here and ends in the catch.
                if (objTenderCompanyRegistrationBO.Action.ToLower() == "get")
                {

                    // Only the last item's BranchId survives the loop. For items with BranchId 3
                    // then 7, the procedure receives 7. An empty list leaves 0.
                    foreach (BO.TenderCompanyRegistrationList list in objTenderCompanyRegistrationBO.tenderCompanyRegistrationList)
                    {
                        fetchBranchId = list.BranchId;
                    }
                    _param.Add("@Status", System.Data.DbType.String, objTenderCompanyRegistrationBO.Status, System.Data.ParameterDirection.Input);
                    _param.Add("@BranchId", System.Data.DbType.Int32, fetchBranchId, System.Data.ParameterDirection.Input);
                    // The get case sends CompanyId as NULL, while the status case sends BranchId
                    // as NULL instead.
                    _param.Add("@CompanyId", System.Data.DbType.Int32, DBNull.Value, System.Data.ParameterDirection.Input);
                }
                else if (objTenderCompanyRegistrationBO.Action.ToLower() == "status")
                {
                    _param.Add("@BranchId", System.Data.DbType.Int32, DBNull.Value, System.Data.ParameterDirection.Input);
                    _param.Add("@Status", System.Data.DbType.String, objTenderCompanyRegistrationBO.Status, System.Data.ParameterDirection.Input);
                    _param.Add("@CompanyId", System.Data.DbType.Int32, objTenderCompanyRegistrationBO.CompanyId, System.Data.ParameterDirection.Input);
                }
                // Both outputs are read back only after ExecuteDataSet has returned, and are
                // turned into strings; an Int16 code of 1 becomes "1".
                _param.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                _param.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                _cmdExe.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "Fee.GetTender_Company_Registration", ds, tablename, _param);
                string cd = System.Convert.ToString(_param.GetOutputParamValue("@Rcode"));
                string cm = System.Convert.ToString(_param.GetOutputParamValue("@Rmessage"));
                List<BO.TenderCompanyRegistrationList> objTenderCompanyRegistrationList = new List<BO.TenderCompanyRegistrationList>();

                if (ds != null)
                {
                    // Rows are read from the first result table by position.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow rdr in ds.Tables[0].Rows)
                        {
                            // Each text column goes through Convert.ToString, so a DBNull becomes
                            // an empty string. Company_Reg_ID and BranchId must be non-null,
                            // because Convert.ToInt32 on DBNull throws. Password is not copied
                            // from the row; every entry carries an empty string for it.
                            objTenderCompanyRegistrationList.Add(new BO.TenderCompanyRegistrationList
                            {
                                Company_Reg_ID = Convert.ToInt32(rdr["Company_Reg_ID"]),
                                BranchId = Convert.ToInt32(rdr["BranchId"]),
                                Company_Name = Convert.ToString(rdr["Company_Name"]),
                                Company_Type = Convert.ToString(rdr["Company_Type"]),
                                Owner_Name = Convert.ToString(rdr["Owner_Name"]),
                                GST = Convert.ToString(rdr["GST"]),
                                PAN = Convert.ToString(rdr["PAN"]),
                                TAN = Convert.ToString(rdr["TAN"]),
                                MobilleNo = Convert.ToString(rdr["MobilleNo"]),
                                Email = Convert.ToString(rdr["Email"]),
                                Address = Convert.ToString(rdr["Address"]),
                                HeadOffice = Convert.ToString(rdr["HeadOffice"]),
                                Username = Convert.ToString(rdr["Username"]),
                                Password = string.Empty,
                                Status = Convert.ToString(rdr["Status"])

                            });
                        }
                        // The rows are wrapped in one TenderCompanyRegistrationBO inside a
                        // one-element list, which is the shape assigned to responseObject.
                        List<BO.TenderCompanyRegistrationBO> listTenderCompanyRegistrationBOs = new List<BO.TenderCompanyRegistrationBO>();
                        listTenderCompanyRegistrationBOs.Add(new BO.TenderCompanyRegistrationBO { tenderCompanyRegistrationList = objTenderCompanyRegistrationList });

                        objResponseTenderCompanyRegistrationBO.responseCode = cd;
                        objResponseTenderCompanyRegistrationBO.responseMessage = cm;
                        objResponseTenderCompanyRegistrationBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseTenderCompanyRegistrationBO.responseObject = listTenderCompanyRegistrationBOs;
                    }
                    else
                    {
                        // With no rows, the procedure's own code and message are replaced by code
                        // "0" and a fixed message, and responseObject stays unset.
                        objResponseTenderCompanyRegistrationBO.responseMessage = "Record not exist in database";
                        objResponseTenderCompanyRegistrationBO.RecordCount = 0;
                        objResponseTenderCompanyRegistrationBO.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {

                StackTrace stackTrace = new StackTrace();
                // Failures are reported in the response: code "0" with the exception message,
                // while RecordCount and responseObject keep their defaults.
                objResponseTenderCompanyRegistrationBO.responseCode = "0";
                objResponseTenderCompanyRegistrationBO.responseMessage = ex.Message;
            }
            return objResponseTenderCompanyRegistrationBO;
        }

    }
}
