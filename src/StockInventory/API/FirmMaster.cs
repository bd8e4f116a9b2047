/*
 * Sends one firm-master request to the StockInventory.AddUpdateGetFirmMaster stored procedure and
 * turns its first result table into a response object. The request's Action decides which fields
 * of its FirmList entries are copied into locals. Every parameter is then sent on each call, and
 * any field the Action did not fill stays at 0 or an empty string. The procedure's @Rcode and
 * @Rmessage outputs become the response code and message, and each returned row becomes a FirmList
 * wrapped in a single FirmMasterBO. Any exception, whether from setup, the database call or row
 * conversion, gives a response with code "0", the exception message and a record count of 0.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.StockInventory.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.StockInventory.API
{
    /// <summary>
    /// Callers reach this class through _getInstance, and AddSaveGetFirmMaster keeps all of its
    /// working data in locals rather than in fields.
    /// </summary>
    public class FirmMaster
    {
        /// <summary>
        /// Backing field for _getInstance; it stays null until the first access creates the
        /// instance.
        /// </summary>
        private static FirmMaster objectFirmMaster;
        public static FirmMaster _getInstance
        {
            get
            {
                // The object is created on first access and then reused, so every caller of
                // _getInstance gets the same object.
                if (objectFirmMaster == null)
                {
                    objectFirmMaster = new FirmMaster();
                }
                return objectFirmMaster;
            }
        }
        public List<FirmList> objFirmList { get; set; }
        public ResponseFirmMasterBO AddSaveGetFirmMaster(FirmMasterBO objFirmMasterBO)
        {
            DataSet dsFirmMaster = new DataSet();
            string sReturnCode = "";
            string sReturnMessage = "";
            ResponseFirmMasterBO objResponse = new ResponseFirmMasterBO();
            try
            {
                Hashtable hashTable1 = new Hashtable();
                // Reads the connection string from the Hashtable stored under
                // Application["Setting"]. This needs a live HttpContext: outside a web request
                // HttpContext.Current is null, and the resulting exception ends in the catch.
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];

                // Defaults for whatever the chosen Action does not fill in: 0 for the ids and an
                // empty string for the text fields. For "get", every field except BranchId goes
                // out as 0 or "".
                int branchid = 0;
                int id = 0;
                string firmname = "";
                string ownername = "";
                string mobileno = "";
                string othercontactno = "";
                string state = "";
                string city = "";
                string address = "";
                string GSTNo = "";
                string pancard = "";
                string registrationno = "";
                string website = "";
                string mailid = "";
                string otherdetails = "";
                string isactive = "";

                // For save and update the loop copies every field. If FirmList holds several
                // entries, each one overwrites the one before and only the final entry reaches the
                // procedure; an empty FirmList leaves all the defaults.
                if ((objFirmMasterBO.Action.ToLower() == "save") || (objFirmMasterBO.Action.ToLower() == "update"))
                {
                    foreach (FirmList objFirmMasterBO1 in objFirmMasterBO.FirmList)
                    {
                        // Save forces Id to 0 whatever the caller sent, so an entry with Id 7 and
                        // Action "save" still sends @Id 0. Update sends the entry's own Id.
                        if (objFirmMasterBO.Action.ToLower() == "save")
                        {
                            id = 0;
                        }
                        else
                        {
                            id = objFirmMasterBO1.Id;
                        }
                        branchid = objFirmMasterBO1.BranchId;
                        firmname = objFirmMasterBO1.FirmName;
                        ownername = objFirmMasterBO1.OwnerName;
                        mobileno = objFirmMasterBO1.MobileNo;
                        othercontactno = objFirmMasterBO1.OtherContactNo;
                        state = objFirmMasterBO1.State;
                        city = objFirmMasterBO1.City;
                        address = objFirmMasterBO1.Address;
                        GSTNo = objFirmMasterBO1.GSTNo;
                        pancard = objFirmMasterBO1.PanNo;
                        registrationno = objFirmMasterBO1.RegistrationNo;
                        website = objFirmMasterBO1.WebSite;
                        mailid = objFirmMasterBO1.MailId;
                        otherdetails = objFirmMasterBO1.OtherDetails;
                        isactive = objFirmMasterBO1.IsActive;

                    }
                }
                else if (objFirmMasterBO.Action.ToLower() == "changestatus")
                {
                    foreach (FirmList objFirmMasterBO1 in objFirmMasterBO.FirmList)
                    {
                        id = objFirmMasterBO1.Id;
                        branchid = objFirmMasterBO1.BranchId;
                        isactive = objFirmMasterBO1.IsActive;
                    }
                }
                else if (objFirmMasterBO.Action.ToLower() == "get")
                {
                    foreach (FirmList objFirmMasterBO1 in objFirmMasterBO.FirmList)
                    {
                        branchid = objFirmMasterBO1.BranchId;
                    }
                }

                // The parameter names below must match the procedure's declared parameters, and
                // all of them are added whatever the Action.
                CommandExecutor cmd = new CommandExecutor(connectionString, true);
                string[] sDependtables = new string[] { "LoanMaster" };
                SpParameters objSpParams = new SpParameters(RdbmsType.SqlServer);

                objSpParams.Add("@Action", DbType.String, objFirmMasterBO.Action, ParameterDirection.Input);
                objSpParams.Add("@CreatedBy", DbType.Int32, objFirmMasterBO.CreatedBy, ParameterDirection.Input);
                objSpParams.Add("@Id", DbType.Int32, id, ParameterDirection.Input);
                objSpParams.Add("@BranchId", DbType.Int32, branchid, ParameterDirection.Input);
                objSpParams.Add("@FirmName", DbType.String, firmname, ParameterDirection.Input);
                objSpParams.Add("@OwnerName", DbType.String, ownername, ParameterDirection.Input);
                objSpParams.Add("@MobileNo", DbType.String, mobileno, ParameterDirection.Input);
                objSpParams.Add("@OtherContactNo", DbType.String, othercontactno, ParameterDirection.Input);
                objSpParams.Add("@State", DbType.String, state, ParameterDirection.Input);
                objSpParams.Add("@City", DbType.String, city, ParameterDirection.Input);
                objSpParams.Add("@Address", DbType.String, address, ParameterDirection.Input);
                objSpParams.Add("@GSTNo", DbType.String, GSTNo, ParameterDirection.Input);
                objSpParams.Add("@PanNo", DbType.String, pancard, ParameterDirection.Input);
                objSpParams.Add("@RegistrationNo", DbType.String, registrationno, ParameterDirection.Input);
                objSpParams.Add("@WebSite", DbType.String, website, ParameterDirection.Input);
                objSpParams.Add("@MailId", DbType.String, mailid, ParameterDirection.Input);
                objSpParams.Add("@OtherDetails", DbType.String, otherdetails, ParameterDirection.Input);
                // IsActive arrives as text, and only the exact string "1" becomes true; "0", "",
                // "true" and null all become false.
                if (isactive == "1")
                {
                    objSpParams.Add("@IsActive", DbType.String, true, ParameterDirection.Input);
                }
                else
                {
                    objSpParams.Add("@IsActive", DbType.String, false, ParameterDirection.Input);
                }
                objSpParams.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);

                // The procedure fills the @Rmessage and @Rcode outputs, which are read back after
                // ExecuteDataSet returns.
                objSpParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "StockInventory.AddUpdateGetFirmMaster", dsFirmMaster, sDependtables, objSpParams);

                List<FirmList> objFirmList = new List<FirmList>();


                // Rcode is an Int16 output converted to text, so a returned 1 becomes "1", and a
                // null output becomes an empty string.
                sReturnCode = Convert.ToString(objSpParams.GetOutputParamValue("@Rcode"));

                sReturnMessage = Convert.ToString(objSpParams.GetOutputParamValue("@Rmessage"));
                if (dsFirmMaster != null)
                {
                    // Only the first result table is read. If the procedure returns no table, the
                    // Tables[0] indexer throws and the response falls to code "0".
                    if (dsFirmMaster.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsFirmMaster.Tables[0].Rows)
                        {
                            // Every column named here must be present in the result, and Id and
                            // BranchId must convert to Int32, or the whole call fails. BranchName
                            // comes only from the procedure's result, not from the request.
                            objFirmList.Add(new FirmList
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                FirmName = Convert.ToString(dr["FirmName"]),
                                OwnerName = Convert.ToString(dr["OwnerName"]),
                                MobileNo = Convert.ToString(dr["MobileNo"]),
                                OtherContactNo = Convert.ToString(dr["OtherContactNo"]),
                                State = Convert.ToString(dr["State"]),
                                City = Convert.ToString(dr["City"]),
                                Address = Convert.ToString(dr["Address"]),
                                GSTNo = Convert.ToString(dr["GSTNo"]),
                                PanNo = Convert.ToString(dr["PanNo"]),
                                RegistrationNo = Convert.ToString(dr["RegistrationNo"]),
                                WebSite = Convert.ToString(dr["WebSite"]),
                                MailId = Convert.ToString(dr["MailId"]),
                                OtherDetails = Convert.ToString(dr["OtherDetails"]),
                                IsActive = Convert.ToString(dr["IsActive"]),
                            });
                        }
                    }

                    // The list is wrapped in a single FirmMasterBO so responseObject has the same
                    // shape as the request. With no rows, FirmList is empty but still present.
                    List<FirmMasterBO> lstFirmMasterBO = new List<FirmMasterBO>();
                    lstFirmMasterBO.Add(new FirmMasterBO
                    {
                        FirmList = objFirmList
                    });

                    objResponse.responseCode = sReturnCode;
                    // RecordCount is the number of rows in the first table, which equals the
                    // number of FirmList entries built above.
                    objResponse.RecordCount = dsFirmMaster.Tables[0].Rows.Count;
                    objResponse.responseObject = lstFirmMasterBO;
                    objResponse.responseMessage = sReturnMessage;
                }


            }
            catch (Exception ex)
            {
                // On this failure path responseObject is not assigned, so only the code, the
                // message and the zero count describe the outcome.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.RecordCount = 0;
            }


            return objResponse;
        }

    }

}
