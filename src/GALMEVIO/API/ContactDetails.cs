/*
 * Saves, lists or updates contact entries (designation, phone number, email) for a company record
 * by calling one stored procedure, with the request's Action picking the parameters. The company
 * id and the action are sent on every call, the matched branch adds @Id, @Designation, @PhoneNo
 * and @EmailId, and the @Rcode and @Rmessage outputs are read after execution. Rows from the first
 * result table become ContactDetailsList items wrapped in a ResponseSaveGetContactDetailsBO. A
 * result with no rows and any exception both report code "0".
 */
using BusinessLayer.GALMEVIO.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    public class ContactDetails
    {
        /// <summary>
        /// Backing field for the shared instance; null until _getInstance is first read.
        /// </summary>
        static ContactDetails objectSaveGetContactDetails;
        /// <summary>
        /// The single instance is created lazily without a lock. SaveGetContactNo builds its list
        /// locally and does not set objContactDetailsList on that shared instance. Use the response
        /// object instead.
        /// </summary>
        public static ContactDetails _getInstance
        {
            get
            {
                if (objectSaveGetContactDetails == null)
                {
                    objectSaveGetContactDetails = new ContactDetails();
                }
                return objectSaveGetContactDetails;
            }
        }
        public List<ContactDetailsList> objContactDetailsList { get; set; }

        #region ContactNoDetails
        /// <summary>
        /// The procedure's own code and message are returned only when rows come back; with no rows
        /// the code is forced to "0" and the message replaced, so a save or update that returns
        /// nothing reads as a failure to the caller.
        /// </summary>
        public ResponseSaveGetContactDetailsBO SaveGetContactNo(SaveGetContactDetailsBO objSaveGetContactDetailsBO)
        {
            ResponseSaveGetContactDetailsBO objResSaveGetContactDetailsBO = new ResponseSaveGetContactDetailsBO();
            try
            {
                System.Data.DataSet objDataSet = new System.Data.DataSet();
                Hashtable hashTable = new Hashtable();
                CommandExecutor objAdoExt = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])
                    ["ConnectionString"], true);

                //SP Table name
                string[] tableName = { "ContactNoDetails" };

                /******start to  Bulk data Submission ***/
                SpParameters objSpParametersTableCustomized = new SpParameters(RdbmsType.SqlServer);
                // Added before the branch, so @CompanyMasterId is sent for every action, including
                // one that matches no branch.
                objSpParametersTableCustomized.Add("@CompanyMasterId", DbType.Int32, objSaveGetContactDetailsBO.CompanyMasterId, ParameterDirection.Input);
                objSpParametersTableCustomized.Add("@Action", DbType.String, objSaveGetContactDetailsBO.Action, ParameterDirection.Input);

                // Action is lower-cased for comparison; a null Action throws here and the catch
                // returns code "0". Any other text, such as "delete", sends no @Id, @Designation,
                // @PhoneNo or @EmailId.
                if (objSaveGetContactDetailsBO.Action.ToLower() == "save")
                {
                    // Save sends @Id as null, so it names no existing row.
                    objSpParametersTableCustomized.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParametersTableCustomized.Add("@Designation", DbType.String, objSaveGetContactDetailsBO.Designation, ParameterDirection.Input);
                    objSpParametersTableCustomized.Add("@PhoneNo", DbType.String, objSaveGetContactDetailsBO.PhoneNo, ParameterDirection.Input);
                    objSpParametersTableCustomized.Add("@EmailId", DbType.String, objSaveGetContactDetailsBO.EmailId, ParameterDirection.Input);


                }
                else if (objSaveGetContactDetailsBO.Action.ToLower() == "get")
                {
                    // Get sends all four field parameters as null; the only input values are the
                    // company id and the action.
                    objSpParametersTableCustomized.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParametersTableCustomized.Add("@Designation", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParametersTableCustomized.Add("@PhoneNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParametersTableCustomized.Add("@EmailId", DbType.String, DBNull.Value, ParameterDirection.Input);

                }
                else if (objSaveGetContactDetailsBO.Action.ToLower() == "update")
                {
                    // Update is the only action that passes a caller-supplied Id, and here it is
                    // typed as a string.
                    objSpParametersTableCustomized.Add("@Id", DbType.String, objSaveGetContactDetailsBO.Id, ParameterDirection.Input);
                    objSpParametersTableCustomized.Add("@Designation", DbType.String, objSaveGetContactDetailsBO.Designation, ParameterDirection.Input);
                    objSpParametersTableCustomized.Add("@PhoneNo", DbType.String, objSaveGetContactDetailsBO.PhoneNo, ParameterDirection.Input);
                    objSpParametersTableCustomized.Add("@EmailId", DbType.String, objSaveGetContactDetailsBO.EmailId, ParameterDirection.Input);
                }


                // The outputs are read back only after ExecuteDataSet returns; Convert.ToString
                // turns a null or DBNull value into an empty string.
                objSpParametersTableCustomized.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);
                objSpParametersTableCustomized.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objAdoExt.ExecuteDataSet(CommandType.StoredProcedure, "examptc.SaveGetContactNo", objDataSet, tableName,
                    objSpParametersTableCustomized);
                /******end to  Bulk data Submission ***/

                string ResponseCode = Convert.ToString(objSpParametersTableCustomized.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(objSpParametersTableCustomized.GetOutputParamValue("@Rmessage"));

                objResSaveGetContactDetailsBO.responseCode = ResponseCode;
                // Tables[0] is read before the row check, so a call that returns no result set
                // throws here and ends in the catch.
                objResSaveGetContactDetailsBO.RecordCount = objDataSet.Tables[0].Rows.Count;
                objResSaveGetContactDetailsBO.responseMessage = ResponseMessage;

                List<ContactDetailsList> objContactDetailsList = new List<ContactDetailsList>();
                if (objDataSet != null)
                {
                    if (objDataSet.Tables[0].Rows.Count > 0)
                    {
                        // Id and SchoolId go through Convert.ToInt32, so DBNull in either one
                        // fails the whole call; DBNull in Designation, PhoneNo or EmailId becomes
                        // an empty string.
                        foreach (DataRow Row in objDataSet.Tables[0].Rows)
                        {
                            objContactDetailsList.Add(new ContactDetailsList
                            {
                                Id = Convert.ToInt32(Row["Id"]),
                                SchoolId = Convert.ToInt32(Row["SchoolId"]),
                                Designation = Convert.ToString(Row["Designation"]),
                                PhoneNo = Convert.ToString(Row["PhoneNo"]),
                                EmailId = Convert.ToString(Row["EmailId"])
                            });
                        }
                        // Two rows give RecordCount 2 and a responseObject holding one
                        // SaveGetContactDetailsBO whose ContactDetailsList has two items.
                        List<SaveGetContactDetailsBO> saveGetContactDetailsBORecord = new List<SaveGetContactDetailsBO>();
                        saveGetContactDetailsBORecord.Add(new SaveGetContactDetailsBO
                        {
                            ContactDetailsList = objContactDetailsList

                        });
                        objResSaveGetContactDetailsBO.responseCode = ResponseCode;
                        objResSaveGetContactDetailsBO.responseMessage = ResponseMessage;
                        objResSaveGetContactDetailsBO.RecordCount = objDataSet.Tables[0].Rows.Count;
                        objResSaveGetContactDetailsBO.responseObject = saveGetContactDetailsBORecord;
                    }
                    else
                    {
                        // Unlike the row case, the procedure's @Rcode and @Rmessage are
                        // overwritten here with "0" and a fixed text.
                        objResSaveGetContactDetailsBO.responseMessage = "Record not exist in database";
                        objResSaveGetContactDetailsBO.RecordCount = 0;
                        objResSaveGetContactDetailsBO.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures leave responseObject unset and report the exception message.
                objResSaveGetContactDetailsBO.responseCode = "0";
                objResSaveGetContactDetailsBO.RecordCount = 0;
                objResSaveGetContactDetailsBO.responseMessage = ex.Message;
            }
            return objResSaveGetContactDetailsBO;
        }
        #endregion ContactNoDetails
    }
}
