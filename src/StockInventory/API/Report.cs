/*
 * Builds a per-branch stock report. It runs the StockInventory.GetItemStockList stored procedure,
 * maps each returned row to a StockList, and wraps the list in a single ReportBO inside a
 * ResponseReportBO. The connection string comes from the "Setting" hashtable in HttpContext
 * application state, so a live web request is needed. Callers reach the class through the lazily
 * created shared _getInstance, and every failure becomes a response with code "0" and the
 * exception message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using BusinessLayer.StockInventory.BO;
using dal;

namespace BusinessLayer.StockInventory.API
{
    public class Report
    {
        private static Report objectReport;

        public static Report _getInstance
        {
            get
            {
                // The instance is created on the first read and reused on every later read.
                if (objectReport == null)
                {
                    objectReport = new Report();
                }
                return objectReport;
            }
        }

        public List<StockList> objStockList { get; set; }

        public ResponseReportBO GetItemStockList(ReportBO objReportBO)
        {
            ResponseReportBO resReportBO = null;

            try
            {
                // Outside a web request HttpContext.Current is null, so this throws and ends in
                // the catch block.
                CommandExecutor objCommandexecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDataSet = new DataSet();
                // Rows are read back through Tables[0], not through this table name.
                string[] tablenames = new string[] { "StockList" };
                SpParameters objpara = new SpParameters(RdbmsType.SqlServer);

                objpara.Add("@BranchId", DbType.Int32, objReportBO.BranchId, ParameterDirection.Input);
                objpara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objpara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommandexecutor.ExecuteDataSet(CommandType.StoredProcedure, "StockInventory.GetItemStockList", objDataSet, tablenames, objpara);

                // The output parameters are read only after ExecuteDataSet has run the procedure.
                string rcode = Convert.ToString(objpara.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(objpara.GetOutputParamValue("@Rmessage"));
                List<StockList> objStockList = new List<StockList>();

                if (objDataSet != null)
                {
                    // If the procedure returns no result set, indexing Tables[0] throws and the
                    // catch block builds the error response.
                    if (objDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in objDataSet.Tables[0].Rows)
                        {
                            // A DBNull in either id column makes Convert.ToInt32 throw, which
                            // fails the whole report. DBNull in a string column becomes an empty
                            // string.
                            objStockList.Add(new StockList
                            {
                                ItemBrandMasterId = Convert.ToInt32(dr["ItemBrandMasterId"]),
                                ItemMasterId = Convert.ToInt32(dr["ItemMasterId"]),
                                ItemName = Convert.ToString(dr["ItemName"]),
                                Brand = Convert.ToString(dr["Brand"]),
                                Size=Convert.ToString(dr["Size"]),
                                Color=Convert.ToString(dr["Color"]),
                                Weight=Convert.ToString(dr["Weight"]),
                                TotalItem=Convert.ToString(dr["TotalItem"]),
                                TotalSaleItem=Convert.ToString(dr["TotalSaleItem"]),
                                CurrentStock=Convert.ToString(dr["CurrentStock"])
                            });
                        }
                    }
                }

                List<ReportBO> objBO = new List<ReportBO>();

                // Even with no rows, the response holds exactly one ReportBO with an empty list.
                objBO.Add(new ReportBO
                {
                    StockList = objStockList
                });

                resReportBO = new ResponseReportBO();

                resReportBO.responseObject = objBO;
                // For example, 12 rows give code "1" and RecordCount 12. Zero rows give code "0"
                // and RecordCount 0.
                if (objDataSet.Tables[0].Rows.Count > 0)
                {
                    resReportBO.responseCode = "1";
                    resReportBO.responseMessage = "Show Record";
                    resReportBO.RecordCount = objDataSet.Tables[0].Rows.Count;
                }
                else
                {
                    resReportBO.responseCode = "0";
                    resReportBO.responseMessage = "Record not found";
                    resReportBO.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                // On failure responseObject is null and RecordCount keeps its default.
                resReportBO = new ResponseReportBO();
                resReportBO.responseCode = "0";
                resReportBO.responseMessage = ex.Message;
                resReportBO.responseObject = null;
                return resReportBO;
            }
            return resReportBO;
        }

    }
}
