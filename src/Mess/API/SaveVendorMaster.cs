/*
 * Saves, updates, changes the status of, or lists mess vendors through the single stored procedure
 * Mess.AddUpdateGetSaveVendorMaster, choosing what to send from the Action value.
 * AddSaveGetSaveVendorMaster copies fields from the request's VendorsList into local variables. It
 * always sends the full parameter set, using defaults for any field the chosen action does not
 * fill, then executes the procedure. The rows of the first result table are mapped back to
 * VendorList objects and wrapped in one SaveVendorMasterBO inside the response, along with the
 * procedure's output code and message. Exceptions become code "0" with the exception message.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.Mess.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.Mess.API
{
    public class SaveVendorMaster
    {
        private static SaveVendorMaster objectSaveVendorMaster;
        /// <summary>
        /// Creates the instance on first access and returns the same object every time after that.
        /// </summary>
        public static SaveVendorMaster _getInstance
        {
            get
            {
                if (objectSaveVendorMaster == null)
                {
                    objectSaveVendorMaster = new SaveVendorMaster();
                }
                return objectSaveVendorMaster;
            }
        }

        public List<VendorList> objVendorsList { get; set; }
        public List<MessDocumentList> objDocumentList { get; set; }

        ////To save data into database
        public ResponseSaveVendorMasterBO AddSaveGetSaveVendorMaster(SaveVendorMasterBO objSaveVendorMasterBO)
        {
            // errorCode and errorMessage stay empty unless the procedure runs. The locals declared
            // below start at 0 or empty text and are sent as they are for any field the chosen
            // action leaves untouched.
            DataSet dsVendorMaster = new DataSet();
            String errorCode = "";
            String errorMessage = "";
            ResponseSaveVendorMasterBO response = new ResponseSaveVendorMasterBO();
            try
            {
                Hashtable htSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                var conStr = (String)htSetting["ConnectionString"];
                int branchId = 0;
                int Id = 0;
                String VendorName = "";
                String OwnerName = "";
                String MobileNo = "";
                String OtherContactNo = "";
                String State = "";
                String City = "";
                String Address = "";
                String GSTNo = "";
                String PanNo = "";
                String RegistrationNo = "";
                String WebSite = "";
                String MailId = "";
                String OtherDetails = "";
                String IsActive = "";

                // Action is compared case-insensitively. A null Action throws here and is reported
                // by the catch.
                if (objSaveVendorMasterBO.Action.ToLower() == "save" || objSaveVendorMasterBO.Action.ToLower() == "update")
                {
                    // Each item overwrites the same locals, so when several vendors are listed
                    // only the last one's values reach the procedure. With two vendors in the
                    // list, only the second one's fields are sent.
                    foreach (var item in objSaveVendorMasterBO.VendorsList)
                    {
                        // Save sends Id 0; update sends the vendor's Id.
                        if (objSaveVendorMasterBO.Action.ToLower() == "save")
                            Id = 0;
                        else
                            Id = item.Id;
                        branchId = item.BranchId;
                        VendorName = item.VendorName;
                        OwnerName = item.OwnerName;
                        MobileNo = item.MobileNo;
                        OtherContactNo = item.OtherContactNo;
                        State = item.State;
                        City = item.City;
                        Address = item.Address;
                        GSTNo = item.GSTNo;
                        PanNo = item.PanNo;
                        RegistrationNo = item.RegistrationNo;
                        WebSite = item.WebSite;
                        MailId = item.MailId;
                        OtherDetails = item.OtherDetails;
                        IsActive = item.IsActive;

                    }
                }
                else if (objSaveVendorMasterBO.Action.ToLower() == "changestatus")
                {
                    // A status change fills only Id, branch and IsActive, and the name, contact
                    // and registration fields go as empty strings.
                    foreach (var item in objSaveVendorMasterBO.VendorsList)
                    {
                        Id = item.Id;
                        branchId = item.BranchId;
                        IsActive = item.IsActive;
                    }
                }
                else if (objSaveVendorMasterBO.Action.ToLower() == "get")
                {
                    // A get sends only the last item's branch, with Id 0 and every text field
                    // empty. An empty VendorsList leaves the branch at 0.
                    foreach (var item in objSaveVendorMasterBO.VendorsList)
                    {
                        branchId = item.BranchId;
                    }
                }

                // An action that matches none of the three branches still runs the procedure, with
                // Id and branch both 0 and every text field empty.
                CommandExecutor objCmdExecutor = new CommandExecutor(conStr, true);
                string[] tableNames = { "SaveVendorMaster" };
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                spParams.Add("@Action", DbType.String, objSaveVendorMasterBO.Action, ParameterDirection.Input);
                // Every action sends this same parameter list, so the procedure receives all
                // fields whatever the Action is.
                spParams.Add("@CreatedBy", DbType.Int32, objSaveVendorMasterBO.CreatedBy, ParameterDirection.Input);
                spParams.Add("@Id", DbType.Int32, Id, ParameterDirection.Input);
                spParams.Add("@BranchId", DbType.Int32, branchId, ParameterDirection.Input);
                spParams.Add("@VendorName", DbType.String, VendorName, ParameterDirection.Input);
                spParams.Add("@OwnerName", DbType.String, OwnerName, ParameterDirection.Input);
                spParams.Add("@MobileNo", DbType.String, MobileNo, ParameterDirection.Input);
                spParams.Add("@OtherContactNo", DbType.String, OtherContactNo, ParameterDirection.Input);
                spParams.Add("@State", DbType.String, State, ParameterDirection.Input);
                spParams.Add("@City", DbType.String, City, ParameterDirection.Input);
                spParams.Add("@Address", DbType.String, Address, ParameterDirection.Input);
                spParams.Add("@GSTNo", DbType.String, GSTNo, ParameterDirection.Input);
                spParams.Add("@PanNo", DbType.String, PanNo, ParameterDirection.Input);
                spParams.Add("@RegistrationNo", DbType.String, RegistrationNo, ParameterDirection.Input);
                spParams.Add("@WebSite", DbType.String, WebSite, ParameterDirection.Input);
                spParams.Add("@MailId", DbType.String, MailId, ParameterDirection.Input);
                spParams.Add("@OtherDetails", DbType.String, OtherDetails, ParameterDirection.Input);
                // IsActive "1" maps to true. Any other text, including the empty default, maps to
                // false.
                if (IsActive == "1")
                    spParams.Add("@IsActive", DbType.String, true, ParameterDirection.Input);
                else
                    spParams.Add("@IsActive", DbType.String, false, ParameterDirection.Input);
                spParams.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                spParams.Add("@Rmessage",   DbType.String, "", ParameterDirection.Output);
                spParams.Add("@Rcode",      DbType.Int16, 0, ParameterDirection.Output);
                
                objCmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Mess.AddUpdateGetSaveVendorMaster", dsVendorMaster, tableNames, spParams);


                // The result list is built from table 0 for every action, not just for get, so
                // save, update and status change also return the rows the procedure selects.
                List<VendorList> objVendorsList = new List<VendorList>();
                errorCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));//Error Code
                errorMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));//Error Message

                if (dsVendorMaster != null)
                {
                    // If the procedure returns no tables, indexing Tables[0] throws and the catch
                    // reports it. An empty table leaves the list empty and RecordCount at 0.
                    if (dsVendorMaster.Tables[0].Rows.Count > 0)

                    {
                        foreach (DataRow dr in dsVendorMaster.Tables[0].Rows)
                        {
                            // State and City are read from the StateName and CityName columns, and
                            // IsActive comes back as text, not as the boolean that was sent.
                            objVendorsList.Add(new VendorList
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                VendorName = Convert.ToString(dr["VendorName"]),
                                OwnerName = Convert.ToString(dr["OwnerName"]),
                                MobileNo = Convert.ToString(dr["MobileNo"]),
                                OtherContactNo = Convert.ToString(dr["OtherContactNo"]),
                                State = Convert.ToString(dr["StateName"]),
                                City = Convert.ToString(dr["CityName"]),
                                Address = Convert.ToString(dr["Address"]),
                                GSTNo = Convert.ToString(dr["GSTNo"]),
                                PanNo = Convert.ToString(dr["PanNo"]),
                                RegistrationNo = Convert.ToString(dr["RegistrationNo"]),
                                WebSite = Convert.ToString(dr["WebSite"]),
                                MailId = Convert.ToString(dr["MailId"]),
                                OtherDetails = Convert.ToString(dr["OtherDetails"]),
                                IsActive = Convert.ToString(dr["IsActive"])
                               
                            });
                        }
                    }
                    // The vendor list is wrapped in a one-element list of SaveVendorMasterBO to
                    // fit the response shape.
                    List<SaveVendorMasterBO> objSaveVendorMasterBOLIst = new List<SaveVendorMasterBO>();
                    objSaveVendorMasterBOLIst.Add(new SaveVendorMasterBO
                    {
                        VendorsList = objVendorsList
                    });
                    response.responseCode = errorCode;
                    // RecordCount is the row count of table 0, so three vendor rows give 3.
                    response.RecordCount = dsVendorMaster.Tables[0].Rows.Count;
                    response.responseObject = objSaveVendorMasterBOLIst;
                    response.responseMessage = errorMessage;
                }

            }
            catch (Exception ex)
            {
                // Any exception raised before or during the call is returned as code "0" with its
                // message, and RecordCount is reset to 0.
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.RecordCount = 0;
            }
            return response;
        }


    }
}
