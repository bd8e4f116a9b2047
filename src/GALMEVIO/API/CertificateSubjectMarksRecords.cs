/*
 * Runs the stored procedure dbo.SaveGetCertificatesSubjectsMarksRecords for one subject-marks
 * certificate request and maps its first result table into a response. The request carries six
 * fixed subject slots, each made of a serial number, subject name and marks value, and all of them
 * are passed and read back as strings. One shared instance serves every caller. Its method takes
 * the connection string from application state, binds the request plus the caller's IP address,
 * executes, and copies each row into a CertificateSubjectMarksRecordsList entry. The procedure's
 * output code and message reach the response only when rows are returned, while an empty result or
 * any caught exception gives responseCode "0".
 */
using BusinessLayer.CommonClass;
using BusinessLayer.GALMEVIO.BO;
using dal;
using Razorpay.Api;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    public class CertificateSubjectMarksRecords
    {

        private static CertificateSubjectMarksRecords certificateSubjectMarksRecords = null;
        /// <summary>
        /// Builds the instance the first time it is read and hands back that same object
        /// afterwards; the list property on it is therefore common to every request.
        /// </summary>
        public static CertificateSubjectMarksRecords _getInstance
        {
            get
            {
                if (certificateSubjectMarksRecords == null)
                {
                    certificateSubjectMarksRecords = new CertificateSubjectMarksRecords();
                }
                return certificateSubjectMarksRecords;
            }
        }
        /// <summary>
        /// Holds the list built by the latest call on the shared instance. The list inside the
        /// returned response belongs to that call, while this property may already point at another
        /// request's list by the time it is read.
        /// </summary>
        public List<CertificateSubjectMarksRecordsList> objCertificateSubjectMarksRecordsList { get; set; }
        public ResponseCertificateSubjectMarksRecordsBO SaveGetCertificateSubjectMarksRecords(CertificateSubjectMarksRecordsBO objCertificateSubjectMarksRecordsBO)
        {
            ResponseCertificateSubjectMarksRecordsBO objResponseBO = new ResponseCertificateSubjectMarksRecordsBO();
            try
            {
                DataSet dsResult = new DataSet();
                DataTable dt = new DataTable();
                // Reading HttpContext.Current requires an active web request; without one it is
                // null, the next access throws, and the catch returns code "0" with the exception
                // text. A missing "Setting" entry fails the same way, since ConnList is then null.
                Hashtable ConnList = (Hashtable)HttpContext.Current.Application["Setting"];
                string connectionstring = (string)ConnList["ConnectionString"];
                CommandExecutor cmdExecutor = new CommandExecutor(connectionstring, true);
                DataSet _dsResult = new DataSet();
                string[] DatSetTable = new string[1];
                // Only labels the first result table; the code below finds it by index 0, not by
                // this name.
                DatSetTable[0] = "BranchMaster";
                SpParameters objParams = new SpParameters(RdbmsType.SqlServer);
                objParams.Add("@Action", DbType.String, objCertificateSubjectMarksRecordsBO.Action, ParameterDirection.Input);
                objParams.Add("@BranchId", DbType.Int32, objCertificateSubjectMarksRecordsBO.BranchId, ParameterDirection.Input);
                objParams.Add("@ClassId", DbType.Int32, objCertificateSubjectMarksRecordsBO.ClassId, ParameterDirection.Input);
                objParams.Add("@SectionId", DbType.Int32, objCertificateSubjectMarksRecordsBO.SectionId, ParameterDirection.Input);
                objParams.Add("@StudentId", DbType.Int32, objCertificateSubjectMarksRecordsBO.StudentId, ParameterDirection.Input);
                objParams.Add("@RefNo", DbType.String, objCertificateSubjectMarksRecordsBO.RefNo, ParameterDirection.Input);
                // Term and Session are sent as plain strings, and no format is checked here.
                objParams.Add("@Term", DbType.String, objCertificateSubjectMarksRecordsBO.Term, ParameterDirection.Input);
                objParams.Add("@Session", DbType.String, objCertificateSubjectMarksRecordsBO.Session, ParameterDirection.Input);
                
                // These are six fixed slots, not a list, so a certificate with fewer subjects
                // leaves the later slots holding whatever the request carries, and a seventh
                // subject has nowhere to go. Marks travel as strings, so a value such as "78"
                // passes through unchanged and unparsed.
                objParams.Add("@SrNo1", DbType.String, objCertificateSubjectMarksRecordsBO.SrNo1, ParameterDirection.Input);
                objParams.Add("@Subject1", DbType.String, objCertificateSubjectMarksRecordsBO.Subject1, ParameterDirection.Input);
                objParams.Add("@Marks1", DbType.String, objCertificateSubjectMarksRecordsBO.Marks1, ParameterDirection.Input);
                objParams.Add("@SrNo2", DbType.String, objCertificateSubjectMarksRecordsBO.SrNo2, ParameterDirection.Input);
                objParams.Add("@Subject2", DbType.String, objCertificateSubjectMarksRecordsBO.Subject2, ParameterDirection.Input);
                objParams.Add("@Marks2", DbType.String, objCertificateSubjectMarksRecordsBO.Marks2, ParameterDirection.Input);
                objParams.Add("@SrNo3", DbType.String, objCertificateSubjectMarksRecordsBO.SrNo3, ParameterDirection.Input);
                objParams.Add("@Subject3", DbType.String, objCertificateSubjectMarksRecordsBO.Subject3, ParameterDirection.Input);
                objParams.Add("@Marks3", DbType.String, objCertificateSubjectMarksRecordsBO.Marks3, ParameterDirection.Input);
                objParams.Add("@SrNo4", DbType.String, objCertificateSubjectMarksRecordsBO.SrNo4, ParameterDirection.Input);
                objParams.Add("@Subject4", DbType.String, objCertificateSubjectMarksRecordsBO.Subject4, ParameterDirection.Input);
                objParams.Add("@Marks4", DbType.String, objCertificateSubjectMarksRecordsBO.Marks4, ParameterDirection.Input);
                objParams.Add("@SrNo5", DbType.String, objCertificateSubjectMarksRecordsBO.SrNo5, ParameterDirection.Input);
                objParams.Add("@Subject5", DbType.String, objCertificateSubjectMarksRecordsBO.Subject5, ParameterDirection.Input);
                objParams.Add("@Marks5", DbType.String, objCertificateSubjectMarksRecordsBO.Marks5, ParameterDirection.Input);
                objParams.Add("@SrNo6", DbType.String, objCertificateSubjectMarksRecordsBO.SrNo6, ParameterDirection.Input);
                objParams.Add("@Subject6", DbType.String, objCertificateSubjectMarksRecordsBO.Subject6, ParameterDirection.Input);
                objParams.Add("@Marks6", DbType.String, objCertificateSubjectMarksRecordsBO.Marks6, ParameterDirection.Input);


                objParams.Add("@CertificateType", DbType.String, objCertificateSubjectMarksRecordsBO.CertificateType, ParameterDirection.Input);
                objParams.Add("@DateofIssue", DbType.String, objCertificateSubjectMarksRecordsBO.DateofIssue, ParameterDirection.Input);
                objParams.Add("@CreatedBy", DbType.Int32, objCertificateSubjectMarksRecordsBO.CreatedBy, ParameterDirection.Input);
                // The address comes from the current request through CommonMethods, not from the
                // incoming object.
                objParams.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // @Rcode is bound as Int16, so the procedure's code must fit in -32768 to 32767;
                // both outputs are read back after the call.
                objParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "dbo.SaveGetCertificatesSubjectsMarksRecords", dsResult, DatSetTable, objParams);
                // Convert.ToString turns the numeric code into text, so a code of 1 is reported as
                // "1"; a null output value becomes an empty string.
                string Resposecode = Convert.ToString(objParams.GetOutputParamValue("@Rcode"));
                string Responsemessage = Convert.ToString(objParams.GetOutputParamValue("@Rmessage"));
                List<CertificateSubjectMarksRecordsList> objCertificateSubjectMarksRecordsList = new List<CertificateSubjectMarksRecordsList>();
                // The property and this local point at one list, so rows appended in the loop
                // appear through the property as well; if a row throws midway, the property is
                // left with the rows mapped before it.
                this.objCertificateSubjectMarksRecordsList = objCertificateSubjectMarksRecordsList;
                if (dsResult != null)
                {
                    // A procedure that returns no result set leaves Tables empty, so Tables[0]
                    // throws and the catch reports it; dsResult itself is not null here because it
                    // is created above.
                    if (dsResult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsResult.Tables[0].Rows)
                        {
                            // Columns are read by name, so a missing column raises an exception
                            // that ends in the catch. Int32 columns holding DBNull also throw,
                            // while string columns come back empty.
                            objCertificateSubjectMarksRecordsList.Add(new CertificateSubjectMarksRecordsList
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                RefNo = Convert.ToString(dr["RefNo"]),
                                Term = Convert.ToString(dr["Term"]),
                                Session = Convert.ToString(dr["Session"]),
                                SrNo1 = Convert.ToString(dr["SrNo1"]),
                                Subject1 = Convert.ToString(dr["Subject1"]),
                                Marks1 = Convert.ToString(dr["Marks1"]),
                                SrNo2 = Convert.ToString(dr["SrNo2"]),
                                Subject2 = Convert.ToString(dr["Subject2"]),
                                Marks2 = Convert.ToString(dr["Marks2"]),
                                SrNo3 = Convert.ToString(dr["SrNo3"]),
                                Subject3 = Convert.ToString(dr["Subject3"]),
                                Marks3 = Convert.ToString(dr["Marks3"]),
                                SrNo4 = Convert.ToString(dr["SrNo4"]),
                                Subject4 = Convert.ToString(dr["Subject4"]),
                                Marks4 = Convert.ToString(dr["Marks4"]),
                                SrNo5 = Convert.ToString(dr["SrNo5"]),
                                Subject5 = Convert.ToString(dr["Subject5"]),
                                Marks5 = Convert.ToString(dr["Marks5"]),
                                SrNo6 = Convert.ToString(dr["SrNo6"]),
                                Subject6 = Convert.ToString(dr["Subject6"]),
                                Marks6 = Convert.ToString(dr["Marks6"]),

                                CertificateType = Convert.ToString(dr["CertificateType"]),
                                DateofIssue = Convert.ToString(dr["DateofIssue"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"]),
                                CreatedBy = Convert.ToInt32(dr["CreatedBy"]),
                                IpAddress = Convert.ToString(dr["IpAddress"]),

                            });
                        }
                        // All mapped rows go into one wrapper element tagged with the request's
                        // BranchId; with 4 rows, RecordCount is 4 and responseObject has one item
                        // whose list holds 4 entries.
                        List<CertificateSubjectMarksRecordsBO> ResponseObject = new List<CertificateSubjectMarksRecordsBO>();
                        ResponseObject.Add(new CertificateSubjectMarksRecordsBO
                        {
                            BranchId = objCertificateSubjectMarksRecordsBO.BranchId,
                            certificateSubjectMarksRecordsList = objCertificateSubjectMarksRecordsList
                        });

                        // The procedure's own code and message are passed through only on this
                        // branch, where at least one row came back.
                        objResponseBO.responseCode = Resposecode;
                        objResponseBO.responseMessage = Responsemessage;
                        objResponseBO.RecordCount = dsResult.Tables[0].Rows.Count;
                        objResponseBO.responseObject = ResponseObject;

                    }
                    else
                    {
                        // Here @Rcode and @Rmessage are discarded, so any call that yields no rows
                        // reports this fixed text with code "0", whatever the procedure set.
                        // responseObject is not assigned on this path.
                        objResponseBO.responseMessage = "Record not exist in database";
                        objResponseBO.RecordCount = 0;
                        objResponseBO.responseCode = "0";
                    }

                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Code "0" also marks the empty-result case, so the message, here the exception
                // text, is what distinguishes a failure; RecordCount and responseObject are left
                // unset.
                objResponseBO.responseCode = "0";
                objResponseBO.responseMessage = ex.Message;
            }
            // Both the normal path and the catch path end here, so the caller gets a response
            // object in either case.
            return objResponseBO;
        }
    }
}
