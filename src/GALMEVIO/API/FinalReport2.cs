/*
 * Saves or fetches final report entries for a class section in one call to examptc.sp_FinalReport.
 * AddFinalReport copies the request's AddFinalReportList items into an in-memory DataTable. It
 * passes that table as a table-valued parameter alongside Action, BranchId, ClassId, SectionId and
 * CreatedBy. It then maps the first returned table back into AddFinalReportList items, which also
 * carry student, father, class and section names. The procedure's output code and message go onto
 * the response, and any exception yields code "0" with its message.
 */
using BusinessLayer.GALMEVIO.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    /// <summary>
    /// Used through _getInstance; request data lives in locals of AddFinalReport.
    /// </summary>
    public class FinalReport2
    {
        static FinalReport2 objectFinalReport2;
        /// <summary>
        /// Created on first read and reused for every later call.
        /// </summary>
        public static FinalReport2 _getInstance
        {
            get
            {
                if (objectFinalReport2 == null)
                {
                    objectFinalReport2 = new FinalReport2();
                }
                return objectFinalReport2;
            }
        }
        /// <summary>
        /// Held on the shared instance. AddFinalReport builds its result list in a local variable
        /// instead, so each request keeps its own rows.
        /// </summary>
        private List<AddFinalReportList> objFinalReport { get; set; }
        /// <summary>
        /// Returns one FinalReport2BO whose AddFinalReportList holds the rows the procedure
        /// returns, which may differ from the rows sent in.
        /// </summary>
        public ResponseFinalReport2BO AddFinalReport(FinalReport2BO objFinalReport2BO)
        {
            ResponseFinalReport2BO responseret = new ResponseFinalReport2BO();
            string resString = string.Empty;
            try
            {
                DataSet ds = new DataSet();
                Hashtable paraMeter = new Hashtable();
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                var tblFinalReport = new DataTable();
                // The columns are added without a type, so each is a string column, and SQL Server
                // matches them to the table type's columns by position: reordering or inserting a
                // column here shifts every value after it.
                tblFinalReport.Columns.Add("BranchId");
                tblFinalReport.Columns.Add("StudentId");
                tblFinalReport.Columns.Add("Ptm1");
                tblFinalReport.Columns.Add("Ptm2");
                tblFinalReport.Columns.Add("Ptm3");
                tblFinalReport.Columns.Add("FeeProblem");
                tblFinalReport.Columns.Add("Transport");
                tblFinalReport.Columns.Add("Descriptions");
                tblFinalReport.Columns.Add("Academic");
                tblFinalReport.Columns.Add("Attendance");
                tblFinalReport.Columns.Add("Remarks");
                // One DataTable row per input item in list order; a null AddFinalReportList throws
                // here, and an empty one sends an empty table.
                foreach (AddFinalReportList objaddFinalReport in objFinalReport2BO.AddFinalReportList)
                {
                    // Values must follow the column order above, e.g. Ptm1 to Ptm3 go third to
                    // fifth.
                    tblFinalReport.Rows.Add(objaddFinalReport.BranchId, objaddFinalReport.StudentId, objaddFinalReport.Ptm1, objaddFinalReport.Ptm2,
                        objaddFinalReport.Ptm3, objaddFinalReport.FeeProblem, objaddFinalReport.Transport, objaddFinalReport.Descriptions, objaddFinalReport.Academic,
                        objaddFinalReport.Attendance, objaddFinalReport.Remarks);
                }
                CommandExecutor objCmdExecutor = new CommandExecutor(connectionString, true);
                string[] arrTableNames = { "FinalReport2" };
                SpParameters collPrms = new SpParameters(RdbmsType.SqlServer);
                // AddSQL with SqlDbType.Structured sends the DataTable as a table-valued
                // parameter, which the DbType-based Add cannot express.
                collPrms.AddSQL("@FinalReport", SqlDbType.Structured, tblFinalReport, ParameterDirection.Input);
                collPrms.Add("@Action", DbType.String, objFinalReport2BO.Action, ParameterDirection.Input);
                collPrms.Add("@BranchId", DbType.Int32, objFinalReport2BO.BranchId, ParameterDirection.Input);
                collPrms.Add("@ClassId", DbType.Int32, objFinalReport2BO.ClassId, ParameterDirection.Input);
                collPrms.Add("@SectionId", DbType.Int32, objFinalReport2BO.SectionId, ParameterDirection.Input);
                collPrms.Add("@CreatedBy", DbType.Int32, objFinalReport2BO.CreatedBy, ParameterDirection.Input);
                collPrms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                collPrms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                objCmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "examptc.sp_FinalReport", ds, arrTableNames, collPrms);

                var responseCode = Convert.ToString(collPrms.GetOutputParamValue("@Rcode"));
                var responseMessage = Convert.ToString(collPrms.GetOutputParamValue("@Rmessage"));

                List<AddFinalReportList> objFinalReport = new List<AddFinalReportList>();
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        // Every row of the first table is mapped; StudentId uses Convert.ToInt32,
                        // so a DBNull there fails the call, while DBNull in any text column
                        // becomes an empty string.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objFinalReport.Add(new AddFinalReportList
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                Ptm1 = Convert.ToString(dr["Ptm1"]),
                                Ptm2 = Convert.ToString(dr["Ptm2"]),
                                Ptm3 = Convert.ToString(dr["Ptm3"]),
                                FeeProblem = Convert.ToString(dr["FeeProblem"]),
                                Transport = Convert.ToString(dr["Transport"]),
                                Descriptions = Convert.ToString(dr["Descriptions"]),
                                Academic = Convert.ToString(dr["Academic"]),
                                Attendance = Convert.ToString(dr["Attendance"]),
                                Remarks = Convert.ToString(dr["Remarks"])

                            });
                        }
                    }
                    // RecordCount is the number of rows returned, not the number sent in.
                    responseret.RecordCount = ds.Tables[0].Rows.Count;
                }
                else
                {
                    responseret.RecordCount = 0;
                }
                // The response list is built even when no rows came back, holding one BO with an
                // empty list.
                var objFormFinalReport = new List<FinalReport2BO>();
                objFormFinalReport.Add(new BO.FinalReport2BO
                {
                    AddFinalReportList = objFinalReport

                });
                responseret.responseCode = responseCode;
                responseret.responseMessage = responseMessage;
                responseret.responseObject = objFormFinalReport;
                // Success returns from inside the try; the final return below is reached only
                // after the catch.
                return responseret;
            }
            catch (Exception ex)
            {
                responseret.responseCode = "0";
                responseret.RecordCount = 0;
                responseret.responseMessage = ex.Message;
            }
            return responseret;
        }
    }
}
