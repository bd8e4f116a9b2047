/*
 * Looks up a student's siblings through two stored procedures. Each returned row becomes an
 * AcidWiseSibblingList item, and the items are wrapped in one AcidWiseSibblingBO inside a
 * ResponseAcidWiseSibblingBO. Callers reach the methods through the lazily created shared instance
 * in _getInstance. Each call builds its own DataSet, parameters and list, and reads the connection
 * string from the current HTTP application's "Setting" hashtable, so no data is carried from one
 * call to the next. Failures do not throw: any exception becomes responseCode "0", RecordCount 0
 * and the exception text as responseMessage.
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
    public class AcidWiseSibbling
    {
        private static AcidWiseSibbling objectAcidWiseSibbling = null;
        /// <summary>
        /// The instance is created on the first read and the same one is returned afterwards; the
        /// field stays null until some caller reads this property.
        /// </summary>
        public static AcidWiseSibbling _getInstance
        {
            get
            {
                if (objectAcidWiseSibbling == null)
                {
                    objectAcidWiseSibbling = new AcidWiseSibbling();
                }
                return objectAcidWiseSibbling;
            }
        }
        /// <summary>
        /// Result list property on the shared instance; each lookup builds its own local list.
        /// </summary>
        public List<AcidWiseSibblingList> objAcidWiseSibblingList { get; set; }

        public ResponseAcidWiseSibblingBO GetAcidWiseSibbling(AcidWiseSibblingBO objAcidWiseSibblingBO)
        {
            ResponseAcidWiseSibblingBO responseAcidWiseSibblingBO = new ResponseAcidWiseSibblingBO();
            try
            {
                DataSet dsTerm = new DataSet();
                Hashtable hashtable = new Hashtable();
                // Needs HttpContext.Current and an Application["Setting"] Hashtable with a
                // ConnectionString entry. Outside a request this line throws inside the try, so
                // the caller gets the catch-block response instead.
                string connectionstr = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable dt = new DataTable();
                CommandExecutor ceUtil = new CommandExecutor(connectionstr, true);

                string[] tableNames = new string[1];
                tableNames[0] = "AcidWiseSibbling";
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@SchoolId", DbType.Int32, objAcidWiseSibblingBO.SchoolId, ParameterDirection.Input);
                spParameters.Add("@StudentId", DbType.Int32, objAcidWiseSibblingBO.StudentId, ParameterDirection.Input);
                // Both output parameters must be registered before ExecuteDataSet runs, because
                // their values are read back from this same SpParameters object afterwards.
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                ceUtil.ExecuteDataSet(CommandType.StoredProcedure, "Fee.GetFeeSibblingAcidWise", dsTerm, tableNames, spParameters);

                List<AcidWiseSibblingList> objAcidWiseSibblingList = new List<AcidWiseSibblingList>();
                // The outputs are read only after execution. @Rcode is an Int16 and is turned into
                // text, so a returned 1 becomes "1".
                string ResultCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string ResultMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                if (dsTerm != null)
                {

                    // With zero rows the list stays empty, but the response below is still filled,
                    // with RecordCount 0 and one wrapper holding an empty list.
                    if (dsTerm.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow nRow in dsTerm.Tables[0].Rows)
                        {
                            // Convert.ToString turns a DBNull column into an empty string, but
                            // Convert.ToInt32 throws on DBNull. A null ACID or StudentId in any
                            // row therefore drops the whole result and returns the catch-block
                            // response.
                            objAcidWiseSibblingList.Add(new AcidWiseSibblingList()
                            {

                                BranchCode = Convert.ToString(nRow["BranchCode"]),
                                ACID = Convert.ToInt32(nRow["ACID"]),
                                StudentId = Convert.ToInt32(nRow["StudentId"]),
                                StudentName = Convert.ToString(nRow["StudentName"]),
                                FatherName = Convert.ToString(nRow["FatherName"]),
                                MotherName = Convert.ToString(nRow["MotherName"]),
                                ClassMasterName = Convert.ToString(nRow["ClassMasterName"]),
                                SectionName = Convert.ToString(nRow["SectionName"]),
                                Admissionnumber = Convert.ToString(nRow["Admissionnumber"])
                            });
                        }
                    }
                    // There is always exactly one wrapper, and its list holds every row, so
                    // callers read responseObject[0].acidWiseSibblingList.
                    List<AcidWiseSibblingBO> responseObject = new List<AcidWiseSibblingBO>();
                    responseObject.Add(new AcidWiseSibblingBO()
                    {
                        acidWiseSibblingList = objAcidWiseSibblingList
                    });
                    responseAcidWiseSibblingBO.responseCode = ResultCode;
                    // This matches the number of list items, so three sibling rows give
                    // RecordCount 3.
                    responseAcidWiseSibblingBO.RecordCount = dsTerm.Tables[0].Rows.Count;
                    responseAcidWiseSibblingBO.responseObject = responseObject;
                    responseAcidWiseSibblingBO.responseMessage = ResultMessage;
                }

            }
            catch (Exception ex)
            {
                // On failure responseObject is not assigned here, and the code string "0" is the
                // only signal that distinguishes this path from a procedure-reported code.
                responseAcidWiseSibblingBO.responseCode = "0";
                responseAcidWiseSibblingBO.RecordCount = 0;
                responseAcidWiseSibblingBO.responseMessage = ex.Message;
            }
            return responseAcidWiseSibblingBO;
        }

        /// <summary>
        /// Follows the same flow as GetAcidWiseSibbling but sends only StudentId, to
        /// Fee.GetSibblingwithConCessionName. It maps a different column set: BranchCode and ACID
        /// are left out, and ParentId, ConcessionName and Cid are added.
        /// </summary>
        public ResponseAcidWiseSibblingBO GetSibblingWithConcessionName(AcidWiseSibblingBO objAcidWiseSibblingBO)
        {
            ResponseAcidWiseSibblingBO responseAcidWiseSibblingBO = new ResponseAcidWiseSibblingBO();
            try
            {
                DataSet dsTerm = new DataSet();
                Hashtable hashtable = new Hashtable();
                string connectionstr = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable dt = new DataTable();
                CommandExecutor ceUtil = new CommandExecutor(connectionstr, true);

                string[] tableNames = new string[1];
                tableNames[0] = "AcidWiseSibbling";
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@StudentId", DbType.Int32, objAcidWiseSibblingBO.StudentId, ParameterDirection.Input);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                ceUtil.ExecuteDataSet(CommandType.StoredProcedure, "Fee.GetSibblingwithConCessionName", dsTerm, tableNames, spParameters);

                List<AcidWiseSibblingList> objAcidWiseSibblingList = new List<AcidWiseSibblingList>();
                string ResultCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string ResultMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                if (dsTerm != null)
                {

                    if (dsTerm.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow nRow in dsTerm.Tables[0].Rows)
                        {
                            // ParentId and Cid also go through Convert.ToInt32, so a DBNull in
                            // either column replaces the whole result with the catch-block
                            // response.
                            objAcidWiseSibblingList.Add(new AcidWiseSibblingList()
                            {

                                StudentId = Convert.ToInt32(nRow["StudentId"]),
                                StudentName = Convert.ToString(nRow["StudentName"]),
                                FatherName = Convert.ToString(nRow["FatherName"]),
                                MotherName = Convert.ToString(nRow["MotherName"]),
                                ClassMasterName = Convert.ToString(nRow["ClassMasterName"]),
                                SectionName = Convert.ToString(nRow["SectionName"]),
                                Admissionnumber = Convert.ToString(nRow["Admissionnumber"]),
                                ParentId = Convert.ToInt32(nRow["ParentId"]),
                                ConcessionName = Convert.ToString(nRow["ConcessionName"]),
                                Cid = Convert.ToInt32(nRow["Cid"])
                            });
                        }
                    }
                    List<AcidWiseSibblingBO> responseObject = new List<AcidWiseSibblingBO>();
                    responseObject.Add(new AcidWiseSibblingBO()
                    {
                        acidWiseSibblingList = objAcidWiseSibblingList
                    });
                    responseAcidWiseSibblingBO.responseCode = ResultCode;
                    responseAcidWiseSibblingBO.RecordCount = dsTerm.Tables[0].Rows.Count;
                    responseAcidWiseSibblingBO.responseObject = responseObject;
                    responseAcidWiseSibblingBO.responseMessage = ResultMessage;
                }

            }
            catch (Exception ex)
            {
                responseAcidWiseSibblingBO.responseCode = "0";
                responseAcidWiseSibblingBO.RecordCount = 0;
                responseAcidWiseSibblingBO.responseMessage = ex.Message;
            }
            return responseAcidWiseSibblingBO;
        }
    }

}
