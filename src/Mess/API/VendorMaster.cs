/*
 * Saves, updates, changes the status of and lists mess vendors. It passes one vendor's fields to
 * stored procedures and maps their output codes and result tables into a ResponseVendorMasterBO.
 * Both methods read the connection string from the application Setting hashtable in the current
 * HTTP context, pick which vendor fields to send from the lower-cased Action, and run a procedure
 * with @Rcode and @Rmessage outputs. AddSaveGetVendorMaster reads back two result tables, vendors
 * and then their documents. SaveVendorMaster also sends the vendor's documents as a table-valued
 * parameter and returns only a status. Exceptions become response code "0" with the exception
 * message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Net.Http.Headers;
using System.Web;
using BusinessLayer.CommonClass;
using BusinessLayer.Mess.BO;
using dal;
using Newtonsoft.Json.Linq;
using static System.Net.Mime.MediaTypeNames;
using CommandExecutor = dal.CommandExecutor;
namespace BusinessLayer.Mess.API
{
    public class VendorMaster
    {
        /// <summary>
        /// The single instance, kept in a static field once the first read of _getInstance creates
        /// it.
        /// </summary>
        private static VendorMaster objectVendorMaster;
        /// <summary>
        /// Lazy creation: the first caller builds the object and later callers get the same one.
        /// The methods keep their working data in locals, not in fields of the instance.
        /// </summary>
        public static VendorMaster _getInstance
        {
            get
            {
                if (objectVendorMaster == null)
                {
                    objectVendorMaster = new VendorMaster();
                }
                return objectVendorMaster;
            }
        }
        /// <summary>
        /// Instance properties. The methods below declare locals with these same names, build their
        /// lists in those locals, and do not assign these properties.
        /// </summary>
        public List<VendorList> objVendorList { get; set; }
        public List<MessDocumentList> objMessDocumentList { get; set; }
        #region Save Vendor
        /// <summary>
        /// Handles the actions "save", "update", "changestatus" and "get" in a single procedure
        /// call. The action decides which VendorList fields are copied into locals, and the others
        /// keep their defaults of 0 or an empty string. The procedure's vendor and document tables
        /// come back together. Action is compared after ToLower, so "Save" and "SAVE" both match,
        /// but a null Action throws and ends in the catch.
        /// </summary>
        public ResponseVendorMasterBO AddSaveGetVendorMaster(VendorMasterBO objVendorMasterBO)
        {
            DataSet ds = new DataSet();
            string StatusId = "";
            string Message = "";
            ResponseVendorMasterBO responseClassVendor = new ResponseVendorMasterBO();
            try
            {
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                string ConnectionString = (string)Setting["ConnectionString"];
                // These defaults are sent for any field the action does not copy. They are also
                // sent for every field when VendorList is empty or Action matches none of the four
                // values.
                int branchId = 0;
                int Id = 0;
                string VendorName = "";
                string OwnerName = "";
                string MobileNo = "";
                string ProfilePic = "";
                string OtherContactNo = "";
                string State = "";
                string City = "";
                string Address = "";
                string GSTNo = "";
                string PanNo = "";
                string RegistrationNo = "";
                string WebSite = "";
                string MailId = "";
                string OtherDetails = "";
                string IsActive = "";
                if (objVendorMasterBO.Action.ToLower() == "save")
                {
                    // Each pass overwrites the same locals, so with several entries only the last
                    // one reaches the procedure; for example, entries for branches 3 and 5 send
                    // BranchId 5. A null VendorList throws here.
                    foreach (VendorList list in objVendorMasterBO.VendorList)
                    {
                        // A save always sends Id 0, whatever Id the entry carries.
                        Id = 0;
                        branchId = list.BranchId;
                        VendorName = list.VendorName;
                        OwnerName = list.OwnerName;
                        MobileNo = list.MobileNo;
                        ProfilePic = list.ProfilePic;
                        OtherContactNo = list.OtherContactNo;
                        State = list.State;
                        City = list.City;
                        Address = list.Address;
                        GSTNo = list.GSTNo;
                        PanNo = list.PanNo;
                        RegistrationNo = list.RegistrationNo;
                        WebSite = list.WebSite;
                        MailId = list.MailId;
                        OtherDetails = list.OtherDetails;
                        IsActive = list.IsActive;
                    }
                }
                else if (objVendorMasterBO.Action.ToLower() == "update")
                {
                    foreach (VendorList list in objVendorMasterBO.VendorList)
                    {
                        Id = list.Id;
                        branchId = list.BranchId;
                        VendorName = list.VendorName;
                        OwnerName = list.OwnerName;
                        MobileNo = list.MobileNo;
                        ProfilePic = list.ProfilePic;
                        OtherContactNo = list.OtherContactNo;
                        State = list.State;
                        City = list.City;
                        Address = list.Address;
                        GSTNo = list.GSTNo;
                        PanNo = list.PanNo;
                        RegistrationNo = list.RegistrationNo;
                        WebSite = list.WebSite;
                        MailId = list.MailId;
                        OtherDetails = list.OtherDetails;
                        IsActive = list.IsActive;
                    }
                }
                else if (objVendorMasterBO.Action.ToLower() == "changestatus")
                {
                    // A status change copies only Id, BranchId and IsActive; the other fields are
                    // sent as empty strings.
                    foreach (VendorList list in objVendorMasterBO.VendorList)
                    {
                        Id = list.Id;
                        branchId = list.BranchId;
                        IsActive = list.IsActive;
                    }
                }
                else if (objVendorMasterBO.Action.ToLower() == "get")
                {
                    // A get copies only BranchId. IsActive stays empty and is therefore sent as
                    // false.
                    foreach (VendorList list in objVendorMasterBO.VendorList)
                    {
                        branchId = list.BranchId;
                    }
                }
                CommandExecutor cmdb = new CommandExecutor(ConnectionString, true);
                // Names for the two result sets the procedure is expected to return, in order:
                // vendors first, then their documents.
                string[] tables = { "VendorMaster", "VendorDocuments" };
                SpParameters pList = new SpParameters(RdbmsType.SqlServer);
                pList.Add("@Action", DbType.String, objVendorMasterBO.Action, ParameterDirection.Input);
                pList.Add("@CreatedBy", DbType.Int32, objVendorMasterBO.CreatedBy, ParameterDirection.Input);
                pList.Add("@Id", DbType.Int32, Id, ParameterDirection.Input);
                pList.Add("@BranchId", DbType.Int32, branchId, ParameterDirection.Input);
                pList.Add("@VendorName", DbType.String, VendorName, ParameterDirection.Input);
                pList.Add("@OwnerName", DbType.String, OwnerName, ParameterDirection.Input);
                pList.Add("@MobileNo", DbType.String, MobileNo, ParameterDirection.Input);
                pList.Add("@ProfilePic", DbType.String, ProfilePic, ParameterDirection.Input);
                pList.Add("@OtherContactNo", DbType.String, OtherContactNo, ParameterDirection.Input);
                pList.Add("@State", DbType.String, State, ParameterDirection.Input);
                pList.Add("@City", DbType.String, City, ParameterDirection.Input);
                pList.Add("@Address", DbType.String, Address, ParameterDirection.Input);
                pList.Add("@GSTNo", DbType.String, GSTNo, ParameterDirection.Input);
                pList.Add("@PanNo", DbType.String, PanNo, ParameterDirection.Input);
                pList.Add("@RegistrationNo", DbType.String, RegistrationNo, ParameterDirection.Input);
                pList.Add("@WebSite", DbType.String, WebSite, ParameterDirection.Input);
                pList.Add("@MailId", DbType.String, MailId, ParameterDirection.Input);
                pList.Add("@OtherDetails", DbType.String, OtherDetails, ParameterDirection.Input);
                // Only the exact string "1" means active; "0", "true", an empty string and null
                // all send false.
                if (IsActive == "1")
                {
                    pList.Add("@IsActive", DbType.String, true, ParameterDirection.Input);
                }
                else
                {
                    pList.Add("@IsActive", DbType.String, false, ParameterDirection.Input);
                }
                pList.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                pList.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                pList.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // The Action string is sent as received, not lower-cased, so the procedure sees
                // the caller's original casing.
                cmdb.ExecuteDataSet(CommandType.StoredProcedure, "Mess.AddUpdateGetVendorMaster", ds, tables, pList);
                List<VendorList> objVendorList = new List<VendorList>();
                List<MessDocumentList> objMessDocumentList = new List<MessDocumentList>();
                // Rcode is an Int16 output, so Convert.ToString gives text such as "1". It is
                // copied into the response without being checked.
                StatusId = Convert.ToString(pList.GetOutputParamValue("@Rcode"));
                Message = Convert.ToString(pList.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    // Documents are read from the second table only when the first has rows, so a
                    // result with no vendors also returns an empty document list.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dtrow in ds.Tables[0].Rows)
                        {
                            // Convert.ToInt32 on Id or BranchId throws for DBNull, which ends in
                            // the catch; string columns that hold DBNull become empty strings.
                            objVendorList.Add(new VendorList
                            {
                                Id = Convert.ToInt32(dtrow["Id"]),
                                BranchId = Convert.ToInt32(dtrow["BranchId"]),
                                BranchName = Convert.ToString(dtrow["BranchName"]),
                                VendorName = Convert.ToString(dtrow["VendorName"]),
                                OwnerName = Convert.ToString(dtrow["OwnerName"]),
                                MobileNo = Convert.ToString(dtrow["MobileNo"]),
                                ProfilePic = Convert.ToString(dtrow["ProfilePic"]),
                                OtherContactNo = Convert.ToString(dtrow["OtherContactNo"]),
                                State = Convert.ToString(dtrow["State"]),
                                StateName = Convert.ToString(dtrow["StateName"]),
                                City = Convert.ToString(dtrow["City"]),
                                CityName = Convert.ToString(dtrow["CityName"]),
                                Address = Convert.ToString(dtrow["Address"]),
                                GSTNo = Convert.ToString(dtrow["GSTNo"]),
                                PanNo = Convert.ToString(dtrow["PanNo"]),
                                RegistrationNo = Convert.ToString(dtrow["RegistrationNo"]),
                                WebSite = Convert.ToString(dtrow["WebSite"]),
                                MailId = Convert.ToString(dtrow["MailId"]),
                                OtherDetails = Convert.ToString(dtrow["OtherDetails"]),
                                IsActive = Convert.ToString(dtrow["IsActive"]),
                            });
                        }


                        foreach (DataRow dtrow in ds.Tables[1].Rows)
                        {
                            // Each document keeps its VendorId, which is what lets a caller match
                            // documents to the vendors in the vendor list.
                            objMessDocumentList.Add(new MessDocumentList
                            {
                                VendorId = Convert.ToInt32(dtrow["VendorId"]),
                                DocId = Convert.ToInt32(dtrow["DocId"]),
                                DocName = Convert.ToString(dtrow["DocName"]),
                                DocPath = Convert.ToString(dtrow["DocPath"]),
                            });
                        }
                    }
                   
                    // The response always holds exactly one VendorMasterBO wrapping both lists,
                    // even when both are empty.
                    List<VendorMasterBO> List = new List<VendorMasterBO>();
                    List.Add(new VendorMasterBO
                    {
                        VendorList = objVendorList,
                        MessDocumentList = objMessDocumentList,
                    });
                    responseClassVendor.responseCode = StatusId;
                    // RecordCount counts vendor rows only, not document rows.
                    responseClassVendor.RecordCount = ds.Tables[0].Rows.Count;
                    responseClassVendor.responseObject = List;
                    responseClassVendor.responseMessage = Message;
                }
            }
            catch (Exception ex)
            {
                // On failure, responseObject is left unset.
                responseClassVendor.responseCode = "0";
                responseClassVendor.responseMessage = ex.Message;
                responseClassVendor.RecordCount = 0;
            }
            return responseClassVendor;
        }
        #endregion

        /// <summary>
        /// Saves or updates one vendor and its documents through a separate procedure, and returns
        /// a status without the stored record. Only "save" and "update" copy input. Any other
        /// Action sends the defaults and an empty document table. The response carries a code and a
        /// message but no responseObject.
        /// </summary>
        public ResponseVendorMasterBO SaveVendorMaster(VendorMasterBO objSaveVendorMasterBO)
        {
            DataSet ds = new DataSet();
            // Document rows collect here and go out as the structured @List parameter. Columns
            // added by name alone default to string, and values are added in column order: DocId,
            // DocName, DocPath.
            DataTable table = new DataTable();
            table.Columns.Add("DocId");
            table.Columns.Add("DocName");
            table.Columns.Add("DocPath");
            string StatusId = "";
            string Message = "";
            ResponseVendorMasterBO responseClassVendor = new ResponseVendorMasterBO();
            try
            {
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                string ConnectionString = (string)Setting["ConnectionString"];
                int branchId = 0;
                int Id = 0;
                string VendorName = "";
                string OwnerName = "";
                string MobileNo = "";
                string ProfilePic = "";
                string OtherContactNo = "";
                string State = "";
                string City = "";
                string Address = "";
                string GSTNo = "";
                string PanNo = "";
                string RegistrationNo = "";
                string WebSite = "";
                string MailId = "";
                string OtherDetails = "";
                string IsActive = "";
                if (objSaveVendorMasterBO.Action.ToLower() == "save")
                {
                    // As in AddSaveGetVendorMaster, the vendor fields come from the last entry
                    // only, and save forces Id to 0.
                    foreach(VendorList list in objSaveVendorMasterBO.VendorList)
                    {
                        Id = 0;
                        branchId = list.BranchId;
                        VendorName = list.VendorName;
                        OwnerName = list.OwnerName;
                        MobileNo = list.MobileNo;
                        ProfilePic = list.ProfilePic;
                        OtherContactNo = list.OtherContactNo;
                        State = list.State;
                        City = list.City;
                        Address = list.Address;
                        GSTNo = list.GSTNo;
                        PanNo = list.PanNo;
                        RegistrationNo = list.RegistrationNo;
                        WebSite = list.WebSite;
                        MailId = list.MailId;
                        OtherDetails = list.OtherDetails;
                        IsActive = list.IsActive;
                        
                        
                    }
                    // Unlike the vendor fields, each document entry becomes its own row, so three
                    // documents give three rows in @List. A null MessDocumentList throws here and
                    // goes to the catch.
                    foreach (MessDocumentList list in objSaveVendorMasterBO.MessDocumentList)
                    {
                        table.Rows.Add(list.DocId, list.DocName, list.DocPath);
                    }
                }
                else if (objSaveVendorMasterBO.Action.ToLower() == "update")
                {
                    foreach (VendorList list in objSaveVendorMasterBO.VendorList)
                    {
                        Id = list.Id;
                        branchId = list.BranchId;
                        VendorName = list.VendorName;
                        OwnerName = list.OwnerName;
                        MobileNo = list.MobileNo;
                        ProfilePic = list.ProfilePic;
                        OtherContactNo = list.OtherContactNo;
                        State = list.State;
                        City = list.City;
                        Address = list.Address;
                        GSTNo = list.GSTNo;
                        PanNo = list.PanNo;
                        RegistrationNo = list.RegistrationNo;
                        WebSite = list.WebSite;
                        MailId = list.MailId;
                        OtherDetails = list.OtherDetails;
                        IsActive = list.IsActive;
                    }
                    foreach (MessDocumentList list in objSaveVendorMasterBO.MessDocumentList)
                    {
                        table.Rows.Add(list.DocId, list.DocName, list.DocPath);
                    }
                }
                CommandExecutor cmdb = new CommandExecutor(ConnectionString, true);
                string[] tables = { "VendorsMaster", "VendorsDocuments" };
                SpParameters pList = new SpParameters(RdbmsType.SqlServer);
                pList.Add("@Action", DbType.String, objSaveVendorMasterBO.Action, ParameterDirection.Input);
                pList.Add("@CreatedBy", DbType.Int32, objSaveVendorMasterBO.CreatedBy, ParameterDirection.Input);
                // The document table is always sent. It is empty when no documents were given or
                // when the action is neither save nor update.
                pList.AddSQL("@List", SqlDbType.Structured, table, ParameterDirection.Input);
                pList.Add("@Id", DbType.Int32, Id, ParameterDirection.Input);
                pList.Add("@BranchId", DbType.Int32, branchId, ParameterDirection.Input);
                pList.Add("@VendorName", DbType.String, VendorName, ParameterDirection.Input);
                pList.Add("@OwnerName", DbType.String, OwnerName, ParameterDirection.Input);
                pList.Add("@MobileNo", DbType.String, MobileNo, ParameterDirection.Input);
                pList.Add("@ProfilePic", DbType.String, ProfilePic, ParameterDirection.Input);
                pList.Add("@OtherContactNo", DbType.String, OtherContactNo, ParameterDirection.Input);
                pList.Add("@State", DbType.String, State, ParameterDirection.Input);
                pList.Add("@City", DbType.String, City, ParameterDirection.Input);
                pList.Add("@Address", DbType.String, Address, ParameterDirection.Input);
                pList.Add("@GSTNo", DbType.String, GSTNo, ParameterDirection.Input);
                pList.Add("@PanNo", DbType.String, PanNo, ParameterDirection.Input);
                pList.Add("@RegistrationNo", DbType.String, RegistrationNo, ParameterDirection.Input);
                pList.Add("@WebSite", DbType.String, WebSite, ParameterDirection.Input);
                pList.Add("@MailId", DbType.String, MailId, ParameterDirection.Input);
                pList.Add("@OtherDetails", DbType.String, OtherDetails, ParameterDirection.Input);
                if (IsActive == "1")
                {
                    pList.Add("@IsActive", DbType.String, true, ParameterDirection.Input);
                }
                else
                {
                    pList.Add("@IsActive", DbType.String, false, ParameterDirection.Input);
                }
                pList.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                pList.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                pList.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // Calls a different procedure from AddSaveGetVendorMaster, so a change to one
                // procedure's parameters does not carry over to the other.
                cmdb.ExecuteDataSet(CommandType.StoredProcedure, "Mess.AddVendor", ds, tables, pList);
                List<VendorList> objVendorList = new List<VendorList>();
                List<MessDocumentList> objMessDocumentList = new List<MessDocumentList>();
                StatusId = Convert.ToString(pList.GetOutputParamValue("@Rcode"));
                Message = Convert.ToString(pList.GetOutputParamValue("@Rmessage"));
                // Rcode "1" returns code "1" with the procedure's own message; RecordCount is not
                // set on this path.
                if (StatusId == "1")
                {
                    responseClassVendor.responseCode = StatusId;
                    responseClassVendor.responseMessage = Message;
                }
                else if (StatusId == "2627")
                {
                    // An Rcode of 2627 becomes a fixed duplicate-record message with code "0",
                    // replacing the procedure's message.
                    responseClassVendor.responseMessage = "Record already exist in the database";
                    responseClassVendor.responseCode = "0";
                }
                else
                {
                    // Any other Rcode, including 0, gives a fixed not-saved message and code "0",
                    // and the procedure's message is dropped.
                    responseClassVendor.responseMessage = "Record not save in database";
                    responseClassVendor.RecordCount = 0;
                    responseClassVendor.responseCode = "0";
                }
            }
            catch (Exception ex)
            {
                // Failure returns code "0" with the exception message, RecordCount 0 and no
                // responseObject.
                responseClassVendor.responseCode = "0";
                responseClassVendor.responseMessage = ex.Message;
                responseClassVendor.RecordCount = 0;
            }
            return responseClassVendor;
        }
    }
}
