/*
 * Three lookups, each running one stored procedure with values taken from a GetBranchDetailsBO and
 * mapping the first result table into GetBranchDetailsList items. GetAllBranchDetails fetches
 * branch records for one branch id. Getlistlessonplanner sends a branch id and a date range and
 * keeps only a Date column per row. Getlistlessonplannerold also sends teacher, subject, section
 * and class ids and keeps lesson fields such as chapter, description and remarks. All three read
 * the connection string from application settings, add inputs plus the @Rcode and @Rmessage
 * outputs, and execute. Each then fills a response whose responseObject holds one
 * GetBranchDetailsBO carrying the request's BranchId and the row list.
 */
using BusinessLayer.GALMEVIO.BO;
using dal;
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    public class GetBranchDetails
    {
        private static GetBranchDetails getBranchDetails;
        /// <summary>
        /// The instance is created on first access and reused afterwards. Because the three methods
        /// write objGetBranchDetailsList on it, that property reflects whichever call ran last
        /// through this shared object.
        /// </summary>
        public static GetBranchDetails _getInstance 
        { 
            get 
            {
                if (getBranchDetails == null) 
                {
                    getBranchDetails = new GetBranchDetails();
                }

                return getBranchDetails;
            }
        }

        /// <summary>
        /// Each of the three methods sets this to the list it builds, before filling it. After a
        /// call, it holds that call's items, or only the rows mapped before a failure.
        /// </summary>
        public List<GetBranchDetailsList> objGetBranchDetailsList { get;set; }

        /// <summary>
        /// This method returns branch records for the requested BranchId. Code and message come
        /// from the procedure's outputs when rows exist, and become "0" with a fixed message when
        /// none do.
        /// </summary>
        public ResponseGetBranchDetailsBO GetAllBranchDetails(GetBranchDetailsBO objGetBranchDetailsBO)
        {
            ResponseGetBranchDetailsBO objResponseGetBranchDetailsBO = new ResponseGetBranchDetailsBO();
            try
            {
                DataSet ds = new DataSet(); DataTable dt = new DataTable(); Hashtable htParam = new Hashtable();
                // The connection string is read from the application-level "Setting" Hashtable.
                // Without a current HTTP request or that entry, this throws and the catch reports
                // code "0".
                CommandExecutor dBUtility = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);

                ds = new DataSet();
                // This names the result table for the data layer; the code below reads it only by
                // index 0.
                String[] tables = new string[] { "BranchMaster" };
                SpParameters oParams = new SpParameters(RdbmsType.SqlServer);
                // Convert.ToInt32 on BranchId is the one input. A value it cannot convert throws
                // before the database is reached.
                oParams.Add("@BranchId", System.Data.DbType.Int32, Convert.ToInt32(objGetBranchDetailsBO.BranchId), ParameterDirection.Input);
                // Both outputs are seeded, 0 and an empty string, and are read back by name after
                // ExecuteDataSet.
                oParams.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                oParams.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);
                dBUtility.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetAllBranchDetails", ds, tables, oParams);
                // Convert.ToString gives an empty string for a null or DBNull output, so neither
                // value is null.
                string Rcode = Convert.ToString(oParams.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(oParams.GetOutputParamValue("@Rmessage"));
                List<GetBranchDetailsList> objGetBranchDetailsList = new List<GetBranchDetailsList>();
                // The property and the local name the same list object, so rows added below also
                // appear on the shared instance.
                this.objGetBranchDetailsList = objGetBranchDetailsList;
                if (ds != null)
                {
                    // If the procedure returns no result set, Tables[0] throws and the catch takes
                    // over.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // BranchMasterId must be present and convertible for every row. A
                            // DBNull there throws and abandons the mapping, while null text
                            // columns become empty strings.
                            objGetBranchDetailsList.Add(new GetBranchDetailsList
                            {
                                BranchMasterId = Convert.ToInt32(dr["BranchMasterId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                AddressLine2 = Convert.ToString(dr["AddressLine2"]),
                                BranchLogo = Convert.ToString(dr["BranchLogo"]),
                                AffiliationNo = Convert.ToString(dr["AffiliationNo"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                DisplayBranchName = Convert.ToString(dr["DisplayBranchName"]),
                                Session=Convert.ToString(dr["Session"])
                                
                            });

                        }
                        // The response wraps the rows in a one-element list whose object echoes
                        // the request's BranchId, so callers can tell which branch the rows belong
                        // to.
                        List<GetBranchDetailsBO> p = new List<GetBranchDetailsBO>(); p.Add(new GetBranchDetailsBO { BranchId = objGetBranchDetailsBO.BranchId,getBranchDetailsList = objGetBranchDetailsList});

                        objResponseGetBranchDetailsBO.responseCode = Rcode;
                        objResponseGetBranchDetailsBO.responseMessage = Rmessage;
                        // RecordCount equals the number of rows in the first table, which matches
                        // the number of items just added.
                        objResponseGetBranchDetailsBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseGetBranchDetailsBO.responseObject = p;
                    }
                    else
                    {
                        // An empty first table overrides the procedure's outputs with code "0" and
                        // a fixed message, and leaves responseObject unset.
                        objResponseGetBranchDetailsBO.responseMessage = "Record not exist in database";
                        objResponseGetBranchDetailsBO.RecordCount = 0;
                        objResponseGetBranchDetailsBO.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                // Only code and message are set on failure. RecordCount and responseObject keep
                // whatever the response already held.
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
                objResponseGetBranchDetailsBO.responseCode = "0";
                objResponseGetBranchDetailsBO.responseMessage = ex.Message;

            }
            return objResponseGetBranchDetailsBO;
        }
        /// <summary>
        /// This method sends a branch id and a date range and returns one item per row, holding
        /// only its Date column. The rest of the flow matches GetAllBranchDetails.
        /// </summary>
        public ResponseGetBranchDetailsBO Getlistlessonplanner(GetBranchDetailsBO objGetBranchDetailsBO)
        {
            ResponseGetBranchDetailsBO objResponseGetBranchDetailsBO = new ResponseGetBranchDetailsBO();
            try
            {
                DataSet ds = new DataSet(); DataTable dt = new DataTable(); Hashtable htParam = new Hashtable();
                CommandExecutor dBUtility = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);

                ds = new DataSet();
                String[] tables = new string[] { "BranchMaster" };
                SpParameters oParams = new SpParameters(RdbmsType.SqlServer);
				
				oParams.Add("@BranchId", System.Data.DbType.Int32, Convert.ToInt32(objGetBranchDetailsBO.BranchId), ParameterDirection.Input);
				// Fromdate and Todate are passed as text without parsing, so their format is
				// whatever the caller supplied; no date check happens in this method.
				oParams.Add("@Fromdate", System.Data.DbType.String, Convert.ToString(objGetBranchDetailsBO.Fromdate), ParameterDirection.Input);
				oParams.Add("@Todate", System.Data.DbType.String, Convert.ToString(objGetBranchDetailsBO.Todate), ParameterDirection.Input);
                oParams.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                oParams.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);
                // Any result table must contain a Date column. A missing column makes the row
                // indexer throw, and the catch reports it.
                dBUtility.ExecuteDataSet(CommandType.StoredProcedure, "[examptc].[Getstudentlist13june2023]", ds, tables, oParams);
                string Rcode = Convert.ToString(oParams.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(oParams.GetOutputParamValue("@Rmessage"));
                List<GetBranchDetailsList> objGetBranchDetailsList = new List<GetBranchDetailsList>();
                this.objGetBranchDetailsList = objGetBranchDetailsList;
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Only Date is filled, so every other member of each item keeps its
                            // default value.
                            objGetBranchDetailsList.Add(new GetBranchDetailsList
                            {
                                Date = Convert.ToString(dr["Date"]),
								
                                
                            });

                        }
                        // The response carries the request's BranchId alongside the date items, in
                        // the same wrapper shape as the other two methods.
                        List<GetBranchDetailsBO> p = new List<GetBranchDetailsBO>(); p.Add(new GetBranchDetailsBO { BranchId = objGetBranchDetailsBO.BranchId,getBranchDetailsList = objGetBranchDetailsList});

                        objResponseGetBranchDetailsBO.responseCode = Rcode;
                        objResponseGetBranchDetailsBO.responseMessage = Rmessage;
                        objResponseGetBranchDetailsBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseGetBranchDetailsBO.responseObject = p;
                    }
                    else
                    {
                        // No rows means code "0" and the fixed message, replacing whatever the
                        // procedure returned in its outputs.
                        objResponseGetBranchDetailsBO.responseMessage = "Record not exist in database";
                        objResponseGetBranchDetailsBO.RecordCount = 0;
                        objResponseGetBranchDetailsBO.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                // Failure sets only code and message from the exception.
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
                objResponseGetBranchDetailsBO.responseCode = "0";
                objResponseGetBranchDetailsBO.responseMessage = ex.Message;

            }
            return objResponseGetBranchDetailsBO;
        }
        /// <summary>
        /// This method narrows by teacher, subject, section, class and branch ids plus a date
        /// range. It maps lesson rows with their ids, date, teacher, description, remarks and
        /// chapter name.
        /// </summary>
        public ResponseGetBranchDetailsBO Getlistlessonplannerold(GetBranchDetailsBO objGetBranchDetailsBO)
        {
            ResponseGetBranchDetailsBO objResponseGetBranchDetailsBO = new ResponseGetBranchDetailsBO();
            try
            {
                DataSet ds = new DataSet(); DataTable dt = new DataTable(); Hashtable htParam = new Hashtable();
                CommandExecutor dBUtility = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);

                ds = new DataSet();
                String[] tables = new string[] { "BranchMaster" };
                SpParameters oParams = new SpParameters(RdbmsType.SqlServer);
				// All five ids go through Convert.ToInt32. A value it cannot convert throws before
				// any database work; the two dates stay unparsed text.
				oParams.Add("@TeacherId", System.Data.DbType.Int32, Convert.ToInt32(objGetBranchDetailsBO.TeacherId), ParameterDirection.Input);
				oParams.Add("@SubjectId", System.Data.DbType.Int32, Convert.ToInt32(objGetBranchDetailsBO.SubjectId), ParameterDirection.Input);
				oParams.Add("@SectionId", System.Data.DbType.Int32, Convert.ToInt32(objGetBranchDetailsBO.SectionId), ParameterDirection.Input);
				oParams.Add("@ClassId", System.Data.DbType.Int32, Convert.ToInt32(objGetBranchDetailsBO.ClassId), ParameterDirection.Input);
				oParams.Add("@BranchId", System.Data.DbType.Int32, Convert.ToInt32(objGetBranchDetailsBO.BranchId), ParameterDirection.Input);
				oParams.Add("@Fromdate", System.Data.DbType.String, Convert.ToString(objGetBranchDetailsBO.Fromdate), ParameterDirection.Input);
				oParams.Add("@Todate", System.Data.DbType.String, Convert.ToString(objGetBranchDetailsBO.Todate), ParameterDirection.Input);
                oParams.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                oParams.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);
                // The result must expose LessonMasterId, Id, Date, TeacherId, Description, Remarks
                // and ChapterName for the mapping below to succeed.
                dBUtility.ExecuteDataSet(CommandType.StoredProcedure, "[examptc].[Getstudentlist13june2023new]", ds, tables, oParams);
				string Rcode = Convert.ToString(oParams.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(oParams.GetOutputParamValue("@Rmessage"));
                List<GetBranchDetailsList> objGetBranchDetailsList = new List<GetBranchDetailsList>();
                this.objGetBranchDetailsList = objGetBranchDetailsList;
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // The three integer columns, LessonMasterId, Id and TeacherId, throw
                            // on DBNull and end the mapping through the catch. Text columns turn
                            // null into empty strings.
                            objGetBranchDetailsList.Add(new GetBranchDetailsList
                            {
                                LessonMasterId = Convert.ToInt32(dr["LessonMasterId"]),
                                Id = Convert.ToInt32(dr["Id"]),
                                Date = Convert.ToString(dr["Date"]),
                                TeacherId = Convert.ToInt32(dr["TeacherId"]),
                                Description = Convert.ToString(dr["Description"]),
                                Remarks = Convert.ToString(dr["Remarks"]),
                                ChapterName = Convert.ToString(dr["ChapterName"]),
								
                            });

                        }
                        // The wrapper echoes only BranchId from the request, not the teacher,
                        // subject, section or class ids used for the query.
                        List<GetBranchDetailsBO> p = new List<GetBranchDetailsBO>(); p.Add(new GetBranchDetailsBO { BranchId = objGetBranchDetailsBO.BranchId,getBranchDetailsList = objGetBranchDetailsList});

                        objResponseGetBranchDetailsBO.responseCode = Rcode;
                        objResponseGetBranchDetailsBO.responseMessage = Rmessage;
                        objResponseGetBranchDetailsBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseGetBranchDetailsBO.responseObject = p;
                    }
                    else
                    {
                        // An empty result is reported as code "0" with the fixed message, and
                        // responseObject stays unset.
                        objResponseGetBranchDetailsBO.responseMessage = "Record not exist in database";
                        objResponseGetBranchDetailsBO.RecordCount = 0;
                        objResponseGetBranchDetailsBO.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception's message becomes the response message, and the code is forced to
                // "0".
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
                objResponseGetBranchDetailsBO.responseCode = "0";
                objResponseGetBranchDetailsBO.responseMessage = ex.Message;

            }
            return objResponseGetBranchDetailsBO;
        }
    }
}
