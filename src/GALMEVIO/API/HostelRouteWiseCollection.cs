/*
 * Runs three report procedures and returns each result as a JSON string rather than as typed rows.
 * Every method follows the same steps. It reads the connection string from the current HTTP
 * application's "Setting" hashtable, binds filter values from HostelRouteWiseCollectionBO plus the
 * @Rmessage and @Rcode outputs, and fills a DataSet. It then serializes the first table with
 * Json.NET into dtasstring on a single HostelRouteWiseCollectionBO. The methods differ only in the
 * procedure called and the filters sent. The shared instance holds no data, and any exception
 * comes back as responseCode "0" with the exception message.
 */
using BusinessLayer.GALMEVIO.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    public class HostelRouteWiseCollection
    {
        private static HostelRouteWiseCollection objectHostelRouteWiseCollection = null;
        /// <summary>
        /// The instance is created on the first read and reused afterwards; it carries no fields
        /// that the methods depend on.
        /// </summary>
        public static HostelRouteWiseCollection _getInstance
        {
            get
            {
                if (objectHostelRouteWiseCollection == null)
                {
                    objectHostelRouteWiseCollection = new HostelRouteWiseCollection();
                }
                return objectHostelRouteWiseCollection;
            }
        }

        /// <summary>
        /// Sends branch, class, section, building, block and month to
        /// PTCSMS.HostelAttendanceReport. The JSON keeps whatever columns the procedure returns, so
        /// callers must know that layout.
        /// </summary>
        public ResponseHostelRouteWiseCollectionBO GetAttendanceDayHostelReport(HostelRouteWiseCollectionBO objHostelRouteWiseCollectionBO)
        {
            ResponseHostelRouteWiseCollectionBO responseHostelRouteWiseCollectionBO = new ResponseHostelRouteWiseCollectionBO();
            string resultString = string.Empty;
            try
            {
                DataSet dsTerm = new DataSet();

                Hashtable hashtable = new Hashtable();
                CommandExecutor ceUtil = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);


                String[] strTableNamesTerm = new String[1];
                // The result is read back by index as Tables[0], not by this name.
                strTableNamesTerm[0] = "RouteWiseCollection";
                SpParameters spParametersTerm = new SpParameters(RdbmsType.SqlServer);
                spParametersTerm.Add("@BranchId", System.Data.DbType.Int32, objHostelRouteWiseCollectionBO.BranchId, ParameterDirection.Input);

                spParametersTerm.Add("@ClassId", System.Data.DbType.Int32, objHostelRouteWiseCollectionBO.ClassId, ParameterDirection.Input);
                // The input object's SectionId is sent under the parameter name @SecId.
                spParametersTerm.Add("@SecId", System.Data.DbType.Int32, objHostelRouteWiseCollectionBO.SectionId, ParameterDirection.Input);
                spParametersTerm.Add("@BuildingId", System.Data.DbType.Int32, objHostelRouteWiseCollectionBO.BuildingId, ParameterDirection.Input);

                spParametersTerm.Add("@BlockId", System.Data.DbType.Int32, objHostelRouteWiseCollectionBO.BlockId, ParameterDirection.Input);
                spParametersTerm.Add("@Month", System.Data.DbType.Int32, objHostelRouteWiseCollectionBO.Month, ParameterDirection.Input);
                spParametersTerm.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);
                spParametersTerm.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                ceUtil.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "PTCSMS.HostelAttendanceReport", dsTerm, strTableNamesTerm, spParametersTerm);
                // The outputs are read only after ExecuteDataSet has run. The Int16 code becomes
                // text, so 0 becomes "0", which is the same string the catch block uses.
                string ResultCode = Convert.ToString(spParametersTerm.GetOutputParamValue("@Rcode"));
                string ResultMesage = Convert.ToString(spParametersTerm.GetOutputParamValue("@Rmessage"));
                if (dsTerm != null)
                {
                    // With zero rows resultString stays string.Empty, not "[]", so callers must
                    // treat an empty string as no data.
                    if (dsTerm.Tables[0].Rows.Count > 0)
                    {
                        // Json.NET writes a DataTable as an array of objects keyed by column name,
                        // so two rows become a two-element JSON array.
                        resultString = JsonConvert.SerializeObject(dsTerm.Tables[0]);
                    }
                    List<HostelRouteWiseCollectionBO> responseObject = new List<HostelRouteWiseCollectionBO>();
                    responseObject.Add(new HostelRouteWiseCollectionBO()
                    {
                        dtasstring = resultString
                    });
                    responseHostelRouteWiseCollectionBO.responseCode = ResultCode;
                    // Counts the rows in the first table, which equals the number of elements in
                    // the JSON array.
                    responseHostelRouteWiseCollectionBO.RecordCount = dsTerm.Tables[0].Rows.Count;
                    responseHostelRouteWiseCollectionBO.responseObject = responseObject;
                    responseHostelRouteWiseCollectionBO.responseMessage = ResultMesage;

                }

            }
            catch (Exception ex)
            {
                // Reached on any failure, including a missing HTTP context, a procedure error, or
                // a DataSet with no tables, where Tables[0] throws.
                responseHostelRouteWiseCollectionBO.responseCode = "0";
                responseHostelRouteWiseCollectionBO.RecordCount = 0;
                responseHostelRouteWiseCollectionBO.responseMessage = ex.Message;
            }
            return responseHostelRouteWiseCollectionBO;
        }
        /// <summary>
        /// The staff variant sends only BranchId and Month, to PTCSMS.HostelStaffAttendanceReport.
        /// The class, section, building and block values on the input object are ignored.
        /// </summary>
        public ResponseHostelRouteWiseCollectionBO GetAttendanceDayHostelStaffReport(HostelRouteWiseCollectionBO objHostelRouteWiseCollectionBO)
        {
            ResponseHostelRouteWiseCollectionBO responseHostelRouteWiseCollectionBO = new ResponseHostelRouteWiseCollectionBO();
            string resultString = string.Empty;
            try
            {
                DataSet dsTerm = new DataSet();

                Hashtable hashtable = new Hashtable();
                CommandExecutor ceUtil = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);


                String[] strTableNamesTerm = new String[1];
                strTableNamesTerm[0] = "RouteWiseCollection";
                SpParameters spParametersTerm = new SpParameters(RdbmsType.SqlServer);
                spParametersTerm.Add("@BranchId", System.Data.DbType.Int32, objHostelRouteWiseCollectionBO.BranchId, ParameterDirection.Input);

                spParametersTerm.Add("@Month", System.Data.DbType.Int32, objHostelRouteWiseCollectionBO.Month, ParameterDirection.Input);
                spParametersTerm.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);
                spParametersTerm.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                ceUtil.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "PTCSMS.HostelStaffAttendanceReport", dsTerm, strTableNamesTerm, spParametersTerm);
                string ResultCode = Convert.ToString(spParametersTerm.GetOutputParamValue("@Rcode"));
                string ResultMesage = Convert.ToString(spParametersTerm.GetOutputParamValue("@Rmessage"));
                if (dsTerm != null)
                {
                    // An empty result again leaves dtasstring as string.Empty rather than an empty
                    // JSON array.
                    if (dsTerm.Tables[0].Rows.Count > 0)
                    {
                        resultString = JsonConvert.SerializeObject(dsTerm.Tables[0]);
                    }
                    List<HostelRouteWiseCollectionBO> responseObject = new List<HostelRouteWiseCollectionBO>();
                    responseObject.Add(new HostelRouteWiseCollectionBO()
                    {
                        dtasstring = resultString
                    });
                    responseHostelRouteWiseCollectionBO.responseCode = ResultCode;
                    responseHostelRouteWiseCollectionBO.RecordCount = dsTerm.Tables[0].Rows.Count;
                    responseHostelRouteWiseCollectionBO.responseObject = responseObject;
                    responseHostelRouteWiseCollectionBO.responseMessage = ResultMesage;

                }

            }
            catch (Exception ex)
            {
                responseHostelRouteWiseCollectionBO.responseCode = "0";
                responseHostelRouteWiseCollectionBO.RecordCount = 0;
                responseHostelRouteWiseCollectionBO.responseMessage = ex.Message;
            }
            return responseHostelRouteWiseCollectionBO;
        }

        public ResponseHostelRouteWiseCollectionBO GetInventoryStudentBalance(HostelRouteWiseCollectionBO objHostelRouteWiseCollectionBO)
        {
            ResponseHostelRouteWiseCollectionBO responseHostelRouteWiseCollectionBO = new ResponseHostelRouteWiseCollectionBO();
            string resultString = string.Empty;
            try
            {
                DataSet dsTerm = new DataSet();

                Hashtable hashtable = new Hashtable();
                CommandExecutor ceUtil = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);


                String[] strTableNamesTerm = new String[1];
                strTableNamesTerm[0] = "RouteWiseCollection";
                SpParameters spParametersTerm = new SpParameters(RdbmsType.SqlServer);
                spParametersTerm.Add("@BranchId", System.Data.DbType.Int32, objHostelRouteWiseCollectionBO.BranchId, ParameterDirection.Input);

                spParametersTerm.Add("@ClassId", System.Data.DbType.Int32, objHostelRouteWiseCollectionBO.ClassId, ParameterDirection.Input);
                spParametersTerm.Add("@SecId", System.Data.DbType.Int32, objHostelRouteWiseCollectionBO.SectionId, ParameterDirection.Input);
                spParametersTerm.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);
                spParametersTerm.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                ceUtil.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "InventoryStudentBalance", dsTerm, strTableNamesTerm, spParametersTerm);
                string ResultCode = Convert.ToString(spParametersTerm.GetOutputParamValue("@Rcode"));
                string ResultMesage = Convert.ToString(spParametersTerm.GetOutputParamValue("@Rmessage"));
                if (dsTerm != null)
                {
                    // With no rows the wrapper still exists, but its dtasstring is empty and
                    // RecordCount is 0.
                    if (dsTerm.Tables[0].Rows.Count > 0)
                    {
                        resultString = JsonConvert.SerializeObject(dsTerm.Tables[0]);
                    }
                    List<HostelRouteWiseCollectionBO> responseObject = new List<HostelRouteWiseCollectionBO>();
                    responseObject.Add(new HostelRouteWiseCollectionBO()
                    {
                        dtasstring = resultString
                    });
                    responseHostelRouteWiseCollectionBO.responseCode = ResultCode;
                    responseHostelRouteWiseCollectionBO.RecordCount = dsTerm.Tables[0].Rows.Count;
                    responseHostelRouteWiseCollectionBO.responseObject = responseObject;
                    responseHostelRouteWiseCollectionBO.responseMessage = ResultMesage;

                }

            }
            catch (Exception ex)
            {
                responseHostelRouteWiseCollectionBO.responseCode = "0";
                responseHostelRouteWiseCollectionBO.RecordCount = 0;
                responseHostelRouteWiseCollectionBO.responseMessage = ex.Message;
            }
            return responseHostelRouteWiseCollectionBO;
        }

    }
}
