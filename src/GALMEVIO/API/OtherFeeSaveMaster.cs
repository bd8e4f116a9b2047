/*
 * Runs the examptc.StaffOtherFee stored procedure for one other-fee request and turns its first
 * result table into a response object. OtherFeeSave reads the connection string from the
 * application-wide "Setting" hashtable and builds the parameter list from the request's Action. It
 * then executes the procedure and copies the @Rcode and @Rmessage outputs and the mapped rows into
 * a ResponseOtherFeeSaveBO. Callers reach the method through the shared instance that _getInstance
 * creates on first use. Any exception is turned into a response with code "0" and the exception
 * message instead of being thrown.
 */
using BusinessLayer.GALMEVIO.BO;
using dal;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    public class OtherFeeSaveMaster
    {
        /// <summary>
        /// Holds the one instance handed out by _getInstance; it stays null until the first access.
        /// </summary>
        private static OtherFeeSaveMaster objectOtherFeeSaveMaster;
        /// <summary>
        /// Creates the instance on first read and returns that same object on every later read, so
        /// all callers share it.
        /// </summary>
        public static OtherFeeSaveMaster _getInstance
        {
            get
            {
                if (objectOtherFeeSaveMaster == null)
                {
                    objectOtherFeeSaveMaster = new OtherFeeSaveMaster();
                }
                return objectOtherFeeSaveMaster;
            }
        }
        public List<OtherFeeList> objOtherFeeList { get; set; }
        /// <summary>
        /// Returns a response in every case: the result rows when the first table has any, a
        /// "Record not exist in database" message with code "0" when it is empty, or code "0" with
        /// the exception text when anything throws.
        /// </summary>
        public ResponseOtherFeeSaveBO OtherFeeSave(OtherFeeSaveBO objOtherFeeSaveBO)
        {
            ResponseOtherFeeSaveBO response = new ResponseOtherFeeSaveBO();
            try
            {
                // The connection string comes from the "Setting" hashtable in application state,
                // so this call needs a current HTTP context with that entry; without it the lookup
                // throws and the catch below reports the error.
                var settings = (System.Collections.Hashtable)HttpContext.Current.Application["Setting"];
                DataSet ds = new DataSet();
                System.Collections.Hashtable ht = new System.Collections.Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)settings["ConnectionString"], true);

                // Names the single result table the procedure fills; rows are later read by
                // position from ds.Tables[0].
                string[] tablenames = { "SaveStaffOtherFee" };
                SpParameters sparam = new SpParameters(RdbmsType.SqlServer);
                // @Action is always sent; the branches below add the record fields only for the
                // four known actions, compared through ToLower so "SAVE" and "save" behave alike.
                // A null Action throws here and ends in the catch.
                sparam.Add("@Action", DbType.String, objOtherFeeSaveBO.Action, ParameterDirection.Input);
                if (objOtherFeeSaveBO.Action.ToLower() == "save")
                {
                    sparam.Add("@Id", DbType.Int32, objOtherFeeSaveBO.Id, ParameterDirection.Input);
                    sparam.Add("@BranchId", DbType.Int32, objOtherFeeSaveBO.BranchId, ParameterDirection.Input);
                    sparam.Add("@StudentId", DbType.String, objOtherFeeSaveBO.StudentId, ParameterDirection.Input);
                    sparam.Add("@Month", DbType.String, objOtherFeeSaveBO.Month, ParameterDirection.Input);
                    sparam.Add("@OtherFeeId", DbType.String, objOtherFeeSaveBO.OtherFeeId, ParameterDirection.Input);
                    sparam.Add("@Amount", DbType.String, objOtherFeeSaveBO.Amount, ParameterDirection.Input);
                    sparam.Add("@Remarks", DbType.String, objOtherFeeSaveBO.Remarks, ParameterDirection.Input);
                }
                else if (objOtherFeeSaveBO.Action.ToLower() == "update")
                {
                    sparam.Add("@Id", DbType.Int32, objOtherFeeSaveBO.Id, ParameterDirection.Input);
                    sparam.Add("@BranchId", DbType.Int32, objOtherFeeSaveBO.BranchId, ParameterDirection.Input);
                    sparam.Add("@StudentId", DbType.String, objOtherFeeSaveBO.StudentId, ParameterDirection.Input);
                    sparam.Add("@Month", DbType.String, objOtherFeeSaveBO.Month, ParameterDirection.Input);
                    sparam.Add("@OtherFeeId", DbType.String, objOtherFeeSaveBO.OtherFeeId, ParameterDirection.Input);
                    sparam.Add("@Amount", DbType.String, objOtherFeeSaveBO.Amount, ParameterDirection.Input);
                    sparam.Add("@Remarks", DbType.String, objOtherFeeSaveBO.Remarks, ParameterDirection.Input);
                }
                else if (objOtherFeeSaveBO.Action.ToLower() == "get")
                {
                    sparam.Add("@Id", DbType.Int32, objOtherFeeSaveBO.Id, ParameterDirection.Input);
                    sparam.Add("@BranchId", DbType.Int32, objOtherFeeSaveBO.BranchId, ParameterDirection.Input);
                    sparam.Add("@StudentId", DbType.String, objOtherFeeSaveBO.StudentId, ParameterDirection.Input);
                    sparam.Add("@Month", DbType.String, objOtherFeeSaveBO.Month, ParameterDirection.Input);
                    sparam.Add("@OtherFeeId", DbType.String, objOtherFeeSaveBO.OtherFeeId, ParameterDirection.Input);
                    sparam.Add("@Amount", DbType.String, objOtherFeeSaveBO.Amount, ParameterDirection.Input);
                    sparam.Add("@Remarks", DbType.String, objOtherFeeSaveBO.Remarks, ParameterDirection.Input);
                }
                else if (objOtherFeeSaveBO.Action.ToLower() == "orderstatus")
                {
                    sparam.Add("@Id", DbType.Int32, objOtherFeeSaveBO.Id, ParameterDirection.Input);
                    sparam.Add("@BranchId", DbType.Int32, objOtherFeeSaveBO.BranchId, ParameterDirection.Input);
                    sparam.Add("@StudentId", DbType.String, objOtherFeeSaveBO.StudentId, ParameterDirection.Input);
                    sparam.Add("@Month", DbType.String, objOtherFeeSaveBO.Month, ParameterDirection.Input);
                    sparam.Add("@OtherFeeId", DbType.String, objOtherFeeSaveBO.OtherFeeId, ParameterDirection.Input);
                    sparam.Add("@Amount", DbType.String, objOtherFeeSaveBO.Amount, ParameterDirection.Input);
                    sparam.Add("@Remarks", DbType.String, objOtherFeeSaveBO.Remarks, ParameterDirection.Input);
                }
                // These outputs carry the procedure's own status back; they are read only after
                // ExecuteDataSet returns.
                sparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "examptc.StaffOtherFee", ds, tablenames, sparam);
                string Rcode = Convert.ToString(sparam.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(sparam.GetOutputParamValue("@Rmessage"));
                response.responseCode = Rcode;
                // Set before the empty check so the count reflects the procedure's first table;
                // the empty branch below then forces it back to 0 and replaces the procedure's
                // code and message.
                response.RecordCount = ds.Tables[0].Rows.Count;
                response.responseMessage = Rmessage;

                List<OtherFeeList> objOtherFeeList = new List<OtherFeeList>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Each row maps one to one into an OtherFeeList; a missing column, or a
                        // null in Id, BranchId or CreatedBy, makes the conversion throw and the
                        // whole call falls to the catch.
                        foreach (System.Data.DataRow rows in ds.Tables[0].Rows)
                        {
                            objOtherFeeList.Add(new OtherFeeList
                            {
                                Id = Convert.ToInt32(rows["Id"]),
                                BranchId = Convert.ToInt32(rows["BranchId"]),
                                StudentId = Convert.ToString(rows["StudentId"]),
                                StudentName = Convert.ToString(rows["StudentName"]),
                                Month = Convert.ToString(rows["Month"]),
                                OtherFeeId = Convert.ToString(rows["OtherFeeId"]),
                                FeeName = Convert.ToString(rows["FeeName"]),
                                Amount = Convert.ToString(rows["Amount"]),
                                Remarks = Convert.ToString(rows["Remarks"]),
                                CreatedBy = Convert.ToInt32(rows["CreatedBy"]),
                                CreatedOn = Convert.ToString(rows["CreatedOn"]),
                                FeeStatus = Convert.ToString(rows["FeeStatus"]),
                            });
                        }
                        // The rows are wrapped in a single OtherFeeSaveBO inside a one-item list;
                        // for three rows, responseObject holds one element whose OtherFeeList has
                        // three entries, and RecordCount is 3.
                        List<OtherFeeSaveBO> lstresult = new List<OtherFeeSaveBO>();
                        lstresult.Add(new OtherFeeSaveBO()
                        {
                            OtherFeeList = objOtherFeeList,
                        });
                        response.responseCode = Rcode;
                        response.responseMessage = Rmessage;
                        response.RecordCount = ds.Tables[0].Rows.Count;
                        response.responseObject = lstresult;
                    }
                    else
                    {
                        // An empty result overrides whatever @Rcode and @Rmessage the procedure
                        // returned, so a caller sees code "0" even when the action itself ran.
                        response.responseMessage = "Record not exist in database";
                        response.RecordCount = 0;
                        response.responseCode = "0";
                    }

                }
            }
            catch (Exception ex)
            {
                // On failure responseObject is not assigned, and the code "0" matches the
                // empty-result case, so the message is the only way to tell the two apart.
                response.responseCode = "0";
                response.RecordCount = 0;
                response.responseMessage = ex.Message;
            }

            return response;
        }
    }
}
