/*
 * Builds the final report card data for one class and section of a branch by running
 * ReportCard.GetFinalReportCard, which returns school details, scholastic marks and, when present,
 * co-scholastic marks. The marks tables are combined into one and serialized to a JSON string,
 * while the school rows are mapped to SchoolDetails objects. Both go into a single
 * GenrateReportCardBO in the response. The connection string comes from the application-level
 * "Setting" hashtable, and any exception becomes code "0" with the exception message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

using BusinessLayer.Reportcard.BO;
using BusinessLayer.CommonClass;
using Newtonsoft.Json;
using dal;

namespace BusinessLayer.Reportcard.API
{
    public class GenrateReportCard
    {
        /// <summary>
        /// Lazily created single shared instance.
        /// </summary>
        private static GenrateReportCard objectGenrateReportCard = null;
        /// <summary>
        /// Creates the instance on the first read and returns that same object on every later read.
        /// </summary>
        public static GenrateReportCard _getInstance
        {
            get
            {
                if (objectGenrateReportCard == null)
                {
                    objectGenrateReportCard = new GenrateReportCard();
                }

                return objectGenrateReportCard;
            }
        }

        public List<SchoolDetails> objSchoolDetails { get; set; }
        /// <summary>
        /// The response object is created up front, so the catch fills in that same object and the
        /// method never returns null. When the school table is empty, responseObject is not
        /// assigned.
        /// </summary>
        public ResponseGenrateReportCardBO GetStudentReportCardList(GenrateReportCardBO objGenrateReportCardBO)
        {
            ResponseGenrateReportCardBO objResponseGenrateReportCardBO = new ResponseGenrateReportCardBO();
            try
            {
                DataSet dsData = new DataSet();
                DataTable dtTable = new DataTable();
                Hashtable htbl = (Hashtable)HttpContext.Current.Application["Setting"];
                string connectionString = (string)htbl["ConnectionString"];
                CommandExecutor cmdExecutor = new CommandExecutor(connectionString, true);

                // Names for the expected result sets, in order: school details, scholastic marks,
                // co-scholastic marks.
                string[] tblNames = { "SchoolMaster", "ScholesticMarks", "CoScholesticMarks" };

                SpParameters spCollection = new SpParameters(dal.RdbmsType.SqlServer);
                spCollection.Add("@ClassId", DbType.Int32, objGenrateReportCardBO.ClassId, ParameterDirection.Input);
                spCollection.Add("@SectionId", DbType.Int32, objGenrateReportCardBO.SectionId, ParameterDirection.Input);
                spCollection.Add("@BranchId", DbType.Int32, objGenrateReportCardBO.BranchId, ParameterDirection.Input);
                spCollection.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spCollection.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetFinalReportCard", dsData, tblNames, spCollection);

                List<SchoolDetails> objSchoolDetails = new List<SchoolDetails>();

                string Rcode = Convert.ToString(spCollection.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spCollection.GetOutputParamValue("@Rmessage"));

                if (dsData != null)
                {
                    string data = "";
                    // When a third table exists, Merge appends its rows to Tables[1] and adds any
                    // columns Tables[1] lacks, so both kinds of marks serialize as one JSON array
                    // of row objects. With exactly two tables, the scholastic marks are serialized
                    // alone. With fewer, the index throws and the catch reports it.
                    if (dsData.Tables.Count > 2)
                    {
                        dsData.Tables[1].Merge(dsData.Tables[2]);
                        data = JsonConvert.SerializeObject(dsData.Tables[1]);
                    }
                    else
                    {
                        data = JsonConvert.SerializeObject(dsData.Tables[1]);
                    }


                    if (dsData.Tables[0].Rows.Count > 0)
                    {
                        // Each school row is appended to objSchoolDetails and the response is
                        // rebuilt on every pass. After the loop, responseObject holds one
                        // GenrateReportCardBO whose schoolDetails contains all school rows, and
                        // the code and message come from the final pass.
                        foreach (DataRow dr in dsData.Tables[0].Rows)
                        {
                            objSchoolDetails.Add(new SchoolDetails()
                            {
                                BranchName = Convert.ToString(dr["BranchName"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                Pincode = Convert.ToString(dr["Pincode"]),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                AddressLine2 = Convert.ToString(dr["AddressLine2"]),

                                SocityName = Convert.ToString(dr["SocityName"]),
                                AffilatedBy = Convert.ToString(dr["AffilatedBy"]),
                                EmailId = Convert.ToString(dr["EmailId"]),
                                WebsiteUrl = Convert.ToString(dr["WebsiteUrl"]),
                                WebURL = Convert.ToString(dr["WebURL"]),

                                RegistrationNumber = Convert.ToString(dr["RegistrationNumber"]),
                                BranchLogo = Convert.ToString(dr["BranchLogo"]),
                            });

                            List<GenrateReportCardBO> rptBOs = new List<GenrateReportCardBO>();
                            rptBOs.Add(new GenrateReportCardBO()
                            {
                                MarksDetails = data,
                                schoolDetails = objSchoolDetails
                            });

                            // Example: a school that is found but has zero mark rows gives code
                            // "0" and "Scholestic marks record not exist", while responseObject
                            // still carries the school data. When marks exist, the code and
                            // message come from the procedure and RecordCount counts the merged
                            // mark rows.
                            if (dsData.Tables[1].Rows.Count == 0 || dsData.Tables[1] == null)
                            {
                                objResponseGenrateReportCardBO.responseCode = "0";
                                objResponseGenrateReportCardBO.responseMessage = "Scholestic marks record not exist";
                            }
                            else
                            {
                                objResponseGenrateReportCardBO.responseCode = Rcode;
                                objResponseGenrateReportCardBO.RecordCount = dsData.Tables[1].Rows.Count;
                                objResponseGenrateReportCardBO.responseMessage = Rmessage;
                            }
                            objResponseGenrateReportCardBO.responseObject = rptBOs;
                        }
                    }
                    else
                    {
                        // With no school row, no responseObject is set, whatever marks came back.
                        objResponseGenrateReportCardBO.responseCode = "0";
                        objResponseGenrateReportCardBO.RecordCount = 0;
                        objResponseGenrateReportCardBO.responseMessage = "School detail not exist or school is blocked";
                    }
                }
            }
            catch (Exception exc)
            {
                objResponseGenrateReportCardBO.responseCode = "0";
                objResponseGenrateReportCardBO.RecordCount = 0;
                objResponseGenrateReportCardBO.responseMessage = exc.Message;
            }
            return objResponseGenrateReportCardBO;
        }
    }
}
