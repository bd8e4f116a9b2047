/*
 * Saves, updates or reads the staff messages of a school through a single stored procedure,
 * examptc.SaveGetMessageBySchool, picking the parameter values from the request's Action. The save
 * and update branches pass the request's fields. The get branch passes only SchoolId and sends
 * DBNull for every other field. Rows in the first result table become StaffDetailsList items,
 * which go back inside a one-element list. They are also stored on objStaffDetailsList of the
 * shared instance from _getInstance. Any exception gives responseCode "0" with the exception text.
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
    public class StaffDetails
    {
        private static StaffDetails objectSaveGetStaffDetails = null;
        /// <summary>
        /// Created lazily on first access; each later access returns the same object, so
        /// objStaffDetailsList is shared by every caller.
        /// </summary>
        public static StaffDetails _getInstance
        {
            get
            {
                if (objectSaveGetStaffDetails == null)
                {
                    objectSaveGetStaffDetails = new StaffDetails();
                }
                return objectSaveGetStaffDetails;

            }
        }
        public List<StaffDetailsList> objStaffDetailsList { get; set; }
        public ResponseSaveGetStaffDetailsBO SaveGetStaffDetails(SaveGetStaffDetailsBO objSaveGetStaffDetailsBO)
        {
                ResponseSaveGetStaffDetailsBO objResponseSaveGetStaffDetailsBO = new ResponseSaveGetStaffDetailsBO();

                try
                {
                    DataSet ds = new DataSet();
                    Hashtable ht = new Hashtable();                    

                    ht.Clear();
                    CommandExecutor ce = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                    string[] aryTableName = { "MessageBySchool" };

                    SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                    sp.Add("@Action", DbType.String, objSaveGetStaffDetailsBO.Action, ParameterDirection.Input);
                // Action is compared in lower case, so "Save", "SAVE" and "save" all match. A null
                // Action throws here and is reported through the catch.
                if (objSaveGetStaffDetailsBO.Action.ToLower() == "save")
                {
                    // A save sends DBNull for @Id and the request's values for every other field.
                    sp.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@CompanyCode", DbType.String, objSaveGetStaffDetailsBO.CompanyCode, ParameterDirection.Input);
                    sp.Add("@SchoolId", DbType.Int32, objSaveGetStaffDetailsBO.SchoolId, ParameterDirection.Input);
                    sp.Add("@Designation", DbType.String, objSaveGetStaffDetailsBO.Designation, ParameterDirection.Input);
                    sp.Add("@Message", DbType.String, objSaveGetStaffDetailsBO.Message, ParameterDirection.Input);
                    sp.Add("@Name", DbType.String, objSaveGetStaffDetailsBO.Name, ParameterDirection.Input);
                    sp.Add("@DesignationPhoto", DbType.String, objSaveGetStaffDetailsBO.DesignationPhoto, ParameterDirection.Input);
                    sp.Add("@MessagePhoto", DbType.String, objSaveGetStaffDetailsBO.MessagePhoto, ParameterDirection.Input);
                }
                else if (objSaveGetStaffDetailsBO.Action.ToLower() == "get")
                {
                    // A get sends DBNull for everything except SchoolId, so the procedure receives
                    // only the school to read.
                    sp.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@CompanyCode", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@SchoolId", DbType.Int32, objSaveGetStaffDetailsBO.SchoolId, ParameterDirection.Input);
                    sp.Add("@Designation", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Message", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Name", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@DesignationPhoto", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@MessagePhoto", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objSaveGetStaffDetailsBO.Action.ToLower() == "update")
                {
                    // Update is the only branch that passes the request's Id, and here it is sent
                    // with DbType.String.
                    sp.Add("@Id", DbType.String, objSaveGetStaffDetailsBO.Id, ParameterDirection.Input);
                    sp.Add("@CompanyCode", DbType.String, objSaveGetStaffDetailsBO.CompanyCode, ParameterDirection.Input);
                    sp.Add("@SchoolId", DbType.Int32, objSaveGetStaffDetailsBO.SchoolId, ParameterDirection.Input);
                    sp.Add("@Designation", DbType.String, objSaveGetStaffDetailsBO.Designation, ParameterDirection.Input);
                    sp.Add("@Message", DbType.String, objSaveGetStaffDetailsBO.Message, ParameterDirection.Input);
                    sp.Add("@Name", DbType.String, objSaveGetStaffDetailsBO.Name, ParameterDirection.Input);
                    sp.Add("@DesignationPhoto", DbType.String, objSaveGetStaffDetailsBO.DesignationPhoto, ParameterDirection.Input);
                    sp.Add("@MessagePhoto", DbType.String, objSaveGetStaffDetailsBO.MessagePhoto, ParameterDirection.Input);
                }

                    // When Action matches none of the three words, only @Action and these two
                    // output parameters reach the procedure.
                    sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                    sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                    ce.ExecuteDataSet(CommandType.StoredProcedure, "examptc.SaveGetMessageBySchool", ds, aryTableName, sp);
                    string retCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                    string retMsg = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                    objResponseSaveGetStaffDetailsBO.responseCode = retCode;
                    // This count is replaced in both branches below; it only remains if the
                    // DataSet were null.
                    objResponseSaveGetStaffDetailsBO.RecordCount = ds.Tables[0].Rows.Count;
                    objResponseSaveGetStaffDetailsBO.responseMessage = retMsg;

                List<StaffDetailsList> staffDetailsList = new List<StaffDetailsList>();
                // The property gets the list before it is filled, so it ends up holding the same
                // items as the response.
                objStaffDetailsList = staffDetailsList;
                if (ds != null)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            // Convert.ToInt32 throws on a DBNull Id or SchoolId, which sends the
                            // whole call to the catch with code "0".
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                staffDetailsList.Add(new StaffDetailsList()
                                {
                                    Id = Convert.ToInt32(dr["Id"]),
                                    SchoolId = Convert.ToInt32(dr["SchoolId"]),
                                    Designation = Convert.ToString(dr["Designation"]),
                                    Message = Convert.ToString(dr["Message"]),
                                    Name = Convert.ToString(dr["Name"]),
                                    DesignationPhoto = Convert.ToString(dr["DesignationPhoto"]),
                                    MessagePhoto= Convert.ToString(dr["MessagePhoto"])
                                });
                            }

                            // The staff list is wrapped in one SaveGetStaffDetailsBO, so the
                            // caller always receives a single-element list here.
                            List<SaveGetStaffDetailsBO> lstStaffDetails = new List<SaveGetStaffDetailsBO>();
                            lstStaffDetails.Add(new SaveGetStaffDetailsBO()
                            {
                                StaffDetailsList = staffDetailsList
                            });

                            objResponseSaveGetStaffDetailsBO.responseCode = retCode;
                            objResponseSaveGetStaffDetailsBO.responseMessage = retMsg;
                            objResponseSaveGetStaffDetailsBO.RecordCount = ds.Tables[0].Rows.Count;
                            objResponseSaveGetStaffDetailsBO.responseObject = lstStaffDetails;
                        }
                        else
                        {
                            objResponseSaveGetStaffDetailsBO.responseMessage = "Record not exist in database";
                            objResponseSaveGetStaffDetailsBO.RecordCount = 0;
                            objResponseSaveGetStaffDetailsBO.responseCode = "0";
                        }
                    }
            }
                catch (Exception ex)
                {
                    // Only code, message and RecordCount are set on failure; responseObject is
                    // left as the new response had it.
                    objResponseSaveGetStaffDetailsBO.responseCode = "0";
                    objResponseSaveGetStaffDetailsBO.RecordCount = 0;
                    objResponseSaveGetStaffDetailsBO.responseMessage = ex.Message;
                }

                return objResponseSaveGetStaffDetailsBO;
            }
        }
    
}
