/*
 * Runs the SaveUpdateGetWhatsappMessageStudent stored procedure with a branch, class, admission
 * type and date range taken from the first request item. It then maps the returned student enquiry
 * rows into a ResponseWhatsappMessageStudentBO. Callers use the shared instance from _getInstance,
 * and the method keeps its working data in locals. The connection string is read from the
 * "Setting" hashtable in ASP.NET application state, so a live request is needed. Every exception
 * comes back as responseCode "0" with its message instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data;
using BusinessLayer;
using BusinessLayer.VALRIVEX.BO;
using System.Collections;
using dal;

namespace BusinessLayer.VALRIVEX.API
{
    public class WhatsappMessageStudent
    {
        private static WhatsappMessageStudent objectWhatsappMessageStudent;
        /// <summary>
        /// Builds the instance on the first read and returns that same object on every later read.
        /// </summary>
        public static WhatsappMessageStudent _getInstance
        {
            get
            {
                if (objectWhatsappMessageStudent == null)
                {
                    objectWhatsappMessageStudent = new WhatsappMessageStudent();
                }
                return objectWhatsappMessageStudent;
            }
        }
        

        /// <summary>
        /// Unlike the bulk and template methods, this one sends every input on every call and never
        /// inspects Action, so FromDate and ToDate are always required. Only element 0 of
        /// ObjectWhatsappStudentList is read; a null or empty list throws into the catch.
        /// </summary>
        public ResponseWhatsappMessageStudentBO SaveUpdateGetWhatsappMessageStudent(WhatsappMessageStudentBO objWhatsappMessageStudentBO)
        {
            ResponseWhatsappMessageStudentBO objResponseWhatsappMessageStudentBO = null;
            try
            {
                Hashtable htApplication = (HttpContext.Current.Application["Setting"] as Hashtable);
                CommandExecutor cmd = new CommandExecutor(htApplication["ConnectionString"].ToString(), true);
                DataSet objDs = new DataSet();
                string[] objStrArrtable = { "StudentEnquiryMaster" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objWhatsappMessageStudentBO.Action, ParameterDirection.Input);
                objSpParameters.Add("@StudentEnquiryMasterId", DbType.Int32, objWhatsappMessageStudentBO.ObjectWhatsappStudentList[0].StudentEnquiryMasterId, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objWhatsappMessageStudentBO.ObjectWhatsappStudentList[0].BranchId, ParameterDirection.Input);
                // The request's ClassIdEnquiryFor value is sent under the parameter name @ClassId.
                objSpParameters.Add("@ClassId", DbType.Int32, objWhatsappMessageStudentBO.ObjectWhatsappStudentList[0].ClassIdEnquiryFor, ParameterDirection.Input);
                objSpParameters.Add("@AdmissionType", DbType.String, objWhatsappMessageStudentBO.ObjectWhatsappStudentList[0].AdmissionType, ParameterDirection.Input);

                string fromdate = objWhatsappMessageStudentBO.ObjectWhatsappStudentList[0].FromDate;
                // Both dates must be exact dd-MM-yyyy text under the invariant culture and are
                // rewritten as yyyy-MM-dd. A null or differently shaped value throws
                // FormatException or ArgumentNullException, which the catch turns into code "0".
                DateTime dtfromdate = DateTime.ParseExact(fromdate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                string dtformatfromdate = dtfromdate.ToString("yyyy-MM-dd");

                string todate = objWhatsappMessageStudentBO.ObjectWhatsappStudentList[0].ToDate;
                DateTime dttodate = DateTime.ParseExact(todate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                string dtformattodate = dttodate.ToString("yyyy-MM-dd");

                objSpParameters.Add("@FromDate", DbType.String, dtformatfromdate, ParameterDirection.Input);
                objSpParameters.Add("@ToDate", DbType.String, dtformattodate, ParameterDirection.Input);
                // The outputs are declared before execution so GetOutputParamValue can read them
                // once the procedure has run.
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmd.ExecuteDataSet(CommandType.StoredProcedure, "SaveUpdateGetWhatsappMessageStudent", objDs, objStrArrtable, objSpParameters);

                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<WhatsappStudent> objWhatsappStudentList = new List<WhatsappStudent>();
                if (objDs != null)
                {
                    // Rows are mapped only when exactly one table returns. An empty table still
                    // gives an empty list with RecordCount 0, while any other table count gives a
                    // null responseObject.
                    if (objDs.Tables.Count == 1)
                    {

                        foreach (DataRow dr in objDs.Tables[0].Rows)
                        {
                            // Only ClassIdEnquiryFor and ClassEnquiryFor handle nulls explicitly,
                            // mapping them to 0 and empty text. A null BranchId or
                            // StudentEnquiryMasterId still makes Convert.ToInt32 throw and fails
                            // the whole call. Null string columns become empty text through
                            // Convert.ToString.
                            objWhatsappStudentList.Add(new WhatsappStudent()
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                StudentEnquiryMasterId = Convert.ToInt32(dr["StudentEnquiryMasterId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                ClassIdEnquiryFor = Convert.ToInt32(dr["ClassIdEnquiryFor"] is DBNull ? 0 : dr["ClassIdEnquiryFor"]),
                                ClassEnquiryFor = Convert.ToString(dr["ClassEnquiryFor"] is DBNull ? "" : dr["ClassEnquiryFor"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"]),
                                RegistrationStatus = Convert.ToString(dr["RegistrationStatus"]),
                                AdmissionStatus = Convert.ToString(dr["AdmissionStatus"])
                            });

                        }

                        objResponseWhatsappMessageStudentBO = new ResponseWhatsappMessageStudentBO();
                        objResponseWhatsappMessageStudentBO.responseCode = responseCode;
                        objResponseWhatsappMessageStudentBO.responseMessage = responseMessage;
                        // RecordCount is the row count of the single table, so it equals the
                        // number of items in the nested list.
                        objResponseWhatsappMessageStudentBO.RecordCount = objDs.Tables[0].Rows.Count;
                        List<WhatsappMessageStudentBO> objWhatsappMessageStudentBOList = new List<WhatsappMessageStudentBO>();
                        // The results sit inside a one-element list of WhatsappMessageStudentBO,
                        // with only ObjectWhatsappStudentList set, at responseObject[0].
                        objWhatsappMessageStudentBOList.Add(new WhatsappMessageStudentBO()
                        {
                            ObjectWhatsappStudentList = objWhatsappStudentList
                        });
                        objResponseWhatsappMessageStudentBO.responseObject = objWhatsappMessageStudentBOList;
                    }
                    else
                    {
                        objResponseWhatsappMessageStudentBO = new ResponseWhatsappMessageStudentBO();
                        objResponseWhatsappMessageStudentBO.responseCode = responseCode;
                        objResponseWhatsappMessageStudentBO.responseMessage = responseMessage;
                        objResponseWhatsappMessageStudentBO.RecordCount = 0;
                        objResponseWhatsappMessageStudentBO.responseObject = null;
                    }
                }
                return objResponseWhatsappMessageStudentBO;
            }
            catch (Exception ex)
            {
                // Because the catch also leaves responseObject null, callers need responseCode to
                // tell an error apart from a non-single-table result.
                objResponseWhatsappMessageStudentBO = new ResponseWhatsappMessageStudentBO();
                objResponseWhatsappMessageStudentBO.responseCode = "0";
                objResponseWhatsappMessageStudentBO.responseMessage = ex.Message;
                objResponseWhatsappMessageStudentBO.responseObject = null;
                return objResponseWhatsappMessageStudentBO;
            }
        }
        public List<WhatsappStudent> objWhatsappStudentList = new List<WhatsappStudent>();
    }
}
