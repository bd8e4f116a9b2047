using BusinessLayer.RALVINEX.API;
using BusinessLayer.RALVINEX.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using System.Web;
using System.Web.Configuration;
using BusinessLayer.CommonClass;
namespace BusinessLayer.RALVINEX.API
{
    /// <summary>
    /// Every public method takes one ReportCardTestTypeBO and reads only the members its procedure
    /// needs, ignoring the rest, so the same BO type carries the inputs for all operations. Each
    /// method creates its own executor, parameter set, tables and result lists as locals, so
    /// nothing one call does is seen by the next. That is why one shared instance obtained through
    /// _getInstance is enough for all callers.
    /// </summary>
    public class ReportCardTestType
    {
        /// <summary>
        /// All callers share one instance, created on the first read of _getInstance and reused
        /// after that.
        /// </summary>
        private static ReportCardTestType objectReportCardTestType;
        /// <summary>
        /// Lazy accessor for the shared instance. The first read finds the static field null and
        /// stores a new object there, and every later read returns that same object. The class
        /// declares no constructor and no initialised instance state, so creating the instance has
        /// no side effects.
        /// </summary>
        public static ReportCardTestType _getInstance
        {
            get
            {
                if (objectReportCardTestType == null)
                {
                    objectReportCardTestType = new ReportCardTestType();
                }
                return objectReportCardTestType;
            }
        }

        public ResponseReportCardTestTypeBO SaveReportCardTestType(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                // HttpContext.Current is null outside a request, and the cast fails if "Setting"
                // holds something other than a Hashtable. Either problem throws here and ends in
                // the catch below as code "0" with the exception text.
                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                // A missing "ConnectionString" key makes the Hashtable indexer return null, so
                // ToString throws NullReferenceException, which the catch turns into code "0".
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();

                // Calling Columns.Add with only a name creates string columns, so each value added
                // below is stored in its string form. A DataTable sent as a table-valued parameter
                // is matched to the SQL table type by column position, so the order RowNo,
                // CommonMasterValueCode, TestType must stay aligned with that type.
                DataTable dt = new DataTable();
                dt.Columns.Add("RowNo");
                dt.Columns.Add("CommonMasterValueCode");
                dt.Columns.Add("TestType");
                // This second table holds the classes and is the one passed as
                // @CoscholasticClassList. It has two columns, RowNo then ClassId, in that
                // positional order.
                DataTable dt1 = new DataTable();
                dt1.Columns.Add("RowNo");
                dt1.Columns.Add("ClassId");



                // RowNo counts from 1 in list order. For example, a ClassIdList with class ids 12
                // and 15 gives rows (1, 12) and (2, 15). An empty list sends an empty table. A
                // null list makes foreach throw, and the method returns code "0" without calling
                // the database.
                int srNo = 1;
                foreach (ClassIdList cList in objReportCardTestTypeBO.ClassIdList)
                {
                    dt1.Rows.Add
                    (
                        srNo,
                        cList.ClassId
                        );
                    srNo++;
                }
                // The counter restarts so that test-type rows are numbered from 1 independently of
                // the class rows. With two classes and three test types, the RowNo values are 1–2
                // in the class table and 1–3 in the test-type table, not 3–5.
                srNo = 1;
                foreach (TestTypeList cList in objReportCardTestTypeBO.TestTypeList)
                {
                    dt.Rows.Add
                    (srNo,
                       cList.CommonMasterValueCode,
                        cList.TestType
                        );
                    srNo++;
                }

                // Output parameters are registered with starting values of 0 and an empty string,
                // and they are read back only after the procedure has run. The input names must
                // match the procedure's parameter names exactly.
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.AddSQL("@CoscholasticClassList", SqlDbType.Structured, dt1, ParameterDirection.Input);
                objSpParameter.Add("@TermName", DbType.String, objReportCardTestTypeBO.TermName, ParameterDirection.Input);
                objSpParameter.Add("@CreatedBy", DbType.Int32, objReportCardTestTypeBO.CreatedBy, ParameterDirection.Input);
                objSpParameter.AddSQL("@tpReportCardTestType", SqlDbType.Structured, dt, ParameterDirection.Input);
                // The IP address comes from CommonMethods.GetIPAddress at the moment of saving,
                // not from the BO, so callers cannot supply it.
                objSpParameter.Add("@IpAddress", DbType.String, CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Only the two output parameters are read after this call; any rows the procedure
                // might return are not looked at.
                objAcademics.ExecuteDBQuery(CommandType.StoredProcedure, "SaveReportCardTestType", objSpParameter);

                string strReturnCode, strReturnMessage;
                // Convert.ToString turns a null or DBNull output into an empty string, so the code
                // and message are never null, although either may be empty.
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));

                // Code and message pass through unchanged, so what counts as success is decided by
                // the procedure. Callers should know that the catch below also reports failures
                // with code "0".
                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = strReturnCode;
                objResponse.responseMessage = strReturnMessage;
                objResponse.responseObject = null;

            }
            catch (Exception ex)
            {

                // Every failure in the try block ends here: missing settings, a null list, or a
                // database error. The exception message becomes responseMessage, the code is "0",
                // and responseObject is null.
                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Deletes by Id alone. No branch, user or IP address is passed, so the procedure receives
        /// the Id and nothing else to decide what to remove.
        /// </summary>
        public ResponseReportCardTestTypeBO DeleteReportCardTestType(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                // Whatever value Id holds is sent without any check here; handling zero or unknown
                // ids is left to DeleteReportCardTestType.
                objSpParameter.Add("@Id", DbType.Int32, objReportCardTestTypeBO.Id, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDBQuery(CommandType.StoredProcedure, "DeleteReportCardTestType", objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = strReturnCode;
                objResponse.responseMessage = strReturnMessage;
                objResponse.responseObject = null;

            }
            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Not filled by the reader methods, which build their own lists on each call.
        /// </summary>
        public List<ReportCardTestTypeList> objReportCardTestTypeList { get; set; }
        /// <summary>
        /// Lists test types for one branch and class. ExecuteDataSet fills dsCommon, and each row
        /// of the first table becomes a ReportCardTestTypeList. The response code and message
        /// depend on whether any rows came back, not on the procedure's outputs.
        /// </summary>
        public ResponseReportCardTestTypeBO GetReportCardTestType(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                // This is the table-name list handed to ExecuteDataSet. The code below reaches the
                // result only by index 0, never by this name.
                String[] strtableArray = new String[] { "TestList" };
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.Add("@ClassId", DbType.Int32, objReportCardTestTypeBO.ClassId, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDataSet(CommandType.StoredProcedure, "GetReportCardTestType", dsCommon, strtableArray, objSpParameter);

                string strReturnCode, strReturnMessage;
                // The response built below takes its code and message from the row count rather
                // than from these two values.
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));


                // This local list shadows the property of the same name inside this method, so the
                // property is left as it was.
                List<ReportCardTestTypeList> objReportCardTestTypeList = new List<ReportCardTestTypeList>();

                // Tables[0] assumes the procedure produced at least one result set. If dsCommon
                // has no tables, the indexer throws and the catch reports code "0" with that
                // exception's message.
                if (dsCommon != null && dsCommon.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow drData in dsCommon.Tables[0].Rows)
                    {
                        // Columns are read by name. A missing column throws ArgumentException, and
                        // a DBNull in Id, BranchId, ClassId or CommonMasterValueCode makes
                        // Convert.ToInt32 throw InvalidCastException; either one discards the
                        // whole list. Text columns such as TermName, TestType, UploadDate and
                        // ClassName turn DBNull into an empty string instead.
                        objReportCardTestTypeList.Add(new ReportCardTestTypeList()
                        {
                            Id = Convert.ToInt32(drData["Id"]),
                            BranchId = Convert.ToInt32(drData["BranchId"]),
                            ClassId = Convert.ToInt32(drData["ClassId"]),
                            CommonMasterValueCode = Convert.ToInt32(drData["CommonMasterValueCode"]),
                            TermName = Convert.ToString(drData["TermName"]),
                            TestType = Convert.ToString(drData["TestType"]),
                            UploadDate = Convert.ToString(drData["UploadDate"]),
                            ClassName = Convert.ToString(drData["ClassName"]),
                        });
                    }
                }
                // The rows are wrapped in one ReportCardTestTypeBO inside a one-element list, so
                // callers find them in the ReportCardTestTypeList of that single element. With no
                // rows the inner list is empty, not null.
                List<ReportCardTestTypeBO> objlist = new List<ReportCardTestTypeBO>();
                objlist.Add(new ReportCardTestTypeBO()
                {
                    ReportCardTestTypeList = objReportCardTestTypeList
                });
                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseObject = objlist;

                // For example, four rows give code "1", "Show Record" and RecordCount 4. Zero rows
                // give "0", "Record not found" and RecordCount 0, and responseObject still holds
                // the wrapper with its empty list.
                if (dsCommon.Tables[0].Rows.Count > 0)
                {
                    objResponse.responseCode = "1";
                    objResponse.responseMessage = "Show Record";
                    objResponse.RecordCount = dsCommon.Tables[0].Rows.Count;
                }
                else
                {
                    objResponse.responseCode = "0";
                    objResponse.responseMessage = "Record not found";
                    objResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {

                // On an exception responseObject is null, unlike the empty-result case, but the
                // code is the same "0". The message is what tells an exception apart from an empty
                // result.
                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Has the same query shape as GetReportCardTestType with TermName added as a filter. Each
        /// row also carries AssignedMaximumMarks, so callers can show the marks already stored for
        /// every test type of that term.
        /// </summary>
        public ResponseReportCardTestTypeBO GetReportCardTestTypeWithMaxMarks(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                String[] strtableArray = new String[] { "TestList" };
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.Add("@ClassId", DbType.Int32, objReportCardTestTypeBO.ClassId, ParameterDirection.Input);
                // TermName is passed exactly as the BO holds it, with no trimming or null check
                // before it reaches the procedure.
                objSpParameter.Add("@TermName", DbType.String, objReportCardTestTypeBO.TermName, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDataSet(CommandType.StoredProcedure, "GetReportCardTestTypeWithMaxMarks", dsCommon, strtableArray, objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));


                List<ReportCardTestTypeList> objReportCardTestTypeList = new List<ReportCardTestTypeList>();

                if (dsCommon != null && dsCommon.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow drData in dsCommon.Tables[0].Rows)
                    {
                        // AssignedMaximumMarks is kept as text through Convert.ToString, so a
                        // DBNull arrives as an empty string rather than zero. The eight other
                        // members are filled exactly as in GetReportCardTestType.
                        objReportCardTestTypeList.Add(new ReportCardTestTypeList()
                        {
                            Id = Convert.ToInt32(drData["Id"]),
                            BranchId = Convert.ToInt32(drData["BranchId"]),
                            ClassId = Convert.ToInt32(drData["ClassId"]),
                            CommonMasterValueCode = Convert.ToInt32(drData["CommonMasterValueCode"]),
                            TermName = Convert.ToString(drData["TermName"]),
                            TestType = Convert.ToString(drData["TestType"]),
                            UploadDate = Convert.ToString(drData["UploadDate"]),
                            ClassName = Convert.ToString(drData["ClassName"]),
                            AssignedMaximumMarks = Convert.ToString(drData["AssignedMaximumMarks"]),
                        });
                    }
                }
                List<ReportCardTestTypeBO> objlist = new List<ReportCardTestTypeBO>();
                objlist.Add(new ReportCardTestTypeBO()
                {
                    ReportCardTestTypeList = objReportCardTestTypeList
                });
                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseObject = objlist;

                // As in the other readers, RecordCount is the number of rows in the first table,
                // and it is set only when responseObject has already been filled.
                if (dsCommon.Tables[0].Rows.Count > 0)
                {
                    objResponse.responseCode = "1";
                    objResponse.responseMessage = "Show Record";
                    objResponse.RecordCount = dsCommon.Tables[0].Rows.Count;
                }
                else
                {
                    objResponse.responseCode = "0";
                    objResponse.responseMessage = "Record not found";
                    objResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        public ResponseReportCardTestTypeBO AssignReportCardTestTypeMaxMarks(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                // This table has no RowNo column. Its six columns go to the table type by
                // position, so the order Id, ClassId, TermName, CommonMasterValueCode, TestType,
                // AssignedMaximumMarks must match that type.
                DataTable dt = new DataTable();
                dt.Columns.Add("Id");
                dt.Columns.Add("ClassId");
                dt.Columns.Add("TermName");
                dt.Columns.Add("CommonMasterValueCode");
                dt.Columns.Add("TestType");
                dt.Columns.Add("AssignedMaximumMarks");

                // Items are copied in list order without checks. A null ReportCardTestTypeList
                // throws here, before the settings are read, and returns code "0". For example,
                // two items give two rows, each with its own Id and mark value.
                foreach (ReportCardTestTypeList cList in objReportCardTestTypeBO.ReportCardTestTypeList)
                {
                    dt.Rows.Add
                    (
                        cList.Id, cList.ClassId, cList.TermName, cList.CommonMasterValueCode, cList.TestType, cList.AssignedMaximumMarks
                        );
                }

                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                String[] strtableArray = new String[] { "TestList" };
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.AddSQL("@AssignedMaxMarksList", SqlDbType.Structured, dt, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // From this method on, procedures are called with the ReportCard schema prefix,
                // while the three earlier ones are called by bare name. A rename on the database
                // side has to keep this exact text.
                objAcademics.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.AssignMaxMarks", objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = strReturnCode;
                objResponse.responseMessage = strReturnMessage;
            }

            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Filters by branch, class and term like GetReportCardTestTypeWithMaxMarks, but calls
        /// GetReportCardTestTypeCommon and maps only the eight base columns, without
        /// AssignedMaximumMarks.
        /// </summary>
        public ResponseReportCardTestTypeBO GetReportCardTestTypeCommon(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                String[] strtableArray = new String[] { "TestList" };
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.Add("@ClassId", DbType.Int32, objReportCardTestTypeBO.ClassId, ParameterDirection.Input);
                objSpParameter.Add("@TermName", DbType.String, objReportCardTestTypeBO.TermName, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The result table is loaded under the name "TestList" but, as elsewhere, is read
                // only as Tables[0].
                objAcademics.ExecuteDataSet(CommandType.StoredProcedure, "GetReportCardTestTypeCommon", dsCommon, strtableArray, objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));


                List<ReportCardTestTypeList> objReportCardTestTypeList = new List<ReportCardTestTypeList>();

                if (dsCommon != null && dsCommon.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow drData in dsCommon.Tables[0].Rows)
                    {
                        // The column mapping is identical to GetReportCardTestType. Extra columns
                        // in the procedure's output are ignored, while a missing one throws and
                        // turns the whole call into code "0".
                        objReportCardTestTypeList.Add(new ReportCardTestTypeList()
                        {
                            Id = Convert.ToInt32(drData["Id"]),
                            BranchId = Convert.ToInt32(drData["BranchId"]),
                            ClassId = Convert.ToInt32(drData["ClassId"]),
                            CommonMasterValueCode = Convert.ToInt32(drData["CommonMasterValueCode"]),
                            TermName = Convert.ToString(drData["TermName"]),
                            TestType = Convert.ToString(drData["TestType"]),
                            UploadDate = Convert.ToString(drData["UploadDate"]),
                            ClassName = Convert.ToString(drData["ClassName"]),
                        });
                    }
                }
                List<ReportCardTestTypeBO> objlist = new List<ReportCardTestTypeBO>();
                objlist.Add(new ReportCardTestTypeBO()
                {
                    ReportCardTestTypeList = objReportCardTestTypeList
                });
                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseObject = objlist;

                if (dsCommon.Tables[0].Rows.Count > 0)
                {
                    objResponse.responseCode = "1";
                    objResponse.responseMessage = "Show Record";
                    objResponse.RecordCount = dsCommon.Tables[0].Rows.Count;
                }
                else
                {
                    objResponse.responseCode = "0";
                    objResponse.responseMessage = "Record not found";
                    objResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        public ResponseReportCardTestTypeBO CreateExamination(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();

                // The table has two columns, RowNo then ClassId, matched to the table type by
                // position. RowNo counts from 1, so classes 3, 4 and 9 give rows (1, 3), (2, 4)
                // and (3, 9).
                DataTable dt = new DataTable();
                dt.Columns.Add("RowNo");
                dt.Columns.Add("ClassId");

                int srNo = 1;
                foreach (ClassIdList cList in objReportCardTestTypeBO.ClassIdList)
                {
                    dt.Rows.Add(srNo, cList.ClassId);
                    srNo++;
                }

                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                // Action is lowered before sending, so "Insert" and "insert" reach the procedure
                // alike. A null Action throws NullReferenceException here and comes back as code
                // "0" without touching the database.
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.Add("@ExamName", DbType.String, objReportCardTestTypeBO.ExamName, ParameterDirection.Input);
                objSpParameter.Add("@ExamCode", DbType.String, objReportCardTestTypeBO.ExamCode, ParameterDirection.Input);
                objSpParameter.Add("@ExamCategory", DbType.String, objReportCardTestTypeBO.ExamCategory, ParameterDirection.Input);
                objSpParameter.Add("@ExamMonth", DbType.String, objReportCardTestTypeBO.ExamMonth, ParameterDirection.Input);
                objSpParameter.Add("@Session", DbType.String, objReportCardTestTypeBO.Session, ParameterDirection.Input);
                objSpParameter.Add("@ExamStatus", DbType.String, objReportCardTestTypeBO.ExamStatus, ParameterDirection.Input);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                // BranchId and SchoolId go as single scalars, so every class in the list is sent
                // under the same branch and school. CreateExaminationTesting instead carries them
                // on each class row.
                objSpParameter.Add("@SchoolId", DbType.Int32, objReportCardTestTypeBO.SchoolId, ParameterDirection.Input);
                objSpParameter.AddSQL("@ClassList", SqlDbType.Structured, dt, ParameterDirection.Input);
                objSpParameter.Add("@CreatedBy", DbType.Int32, objReportCardTestTypeBO.CreatedBy, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.CreateExamination", objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = strReturnCode;
                objResponse.responseMessage = strReturnMessage;
                objResponse.responseObject = null;
            }

            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Passes the BO's exam id, class, name, category, month, code, session, branch and school,
        /// all as given, to ReportCard.ShowExamination. Each returned row is then mapped to a
        /// ReportCardTestTypeList with exam, class and creator details. Action is lowered as in the
        /// write methods.
        /// </summary>
        public ResponseReportCardTestTypeBO GetExamination(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                String[] strtableArray = new String[] { "TestList" };
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.Add("@ExamId", DbType.Int32, objReportCardTestTypeBO.ExamId, ParameterDirection.Input);
                objSpParameter.Add("@ClassId", DbType.Int32, objReportCardTestTypeBO.ClassId, ParameterDirection.Input);
                objSpParameter.Add("@ExamName", DbType.String, objReportCardTestTypeBO.ExamName, ParameterDirection.Input);
                objSpParameter.Add("@ExamCategory", DbType.String, objReportCardTestTypeBO.ExamCategory, ParameterDirection.Input);
                objSpParameter.Add("@ExamMonth", DbType.String, objReportCardTestTypeBO.ExamMonth, ParameterDirection.Input);
                objSpParameter.Add("@ExamCode", DbType.String, objReportCardTestTypeBO.ExamCode, ParameterDirection.Input);
                objSpParameter.Add("@Session", DbType.String, objReportCardTestTypeBO.Session, ParameterDirection.Input);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.Add("@SchoolId", DbType.Int32, objReportCardTestTypeBO.SchoolId, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDataSet is used here, where the write methods use ExecuteDBQuery, because
                // this method needs the rows the procedure returns.
                objAcademics.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.ShowExamination", dsCommon, strtableArray, objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));


                List<ReportCardTestTypeList> objReportCardTestTypeList = new List<ReportCardTestTypeList>();

                if (dsCommon != null && dsCommon.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow drData in dsCommon.Tables[0].Rows)
                    {
                        // Thirteen columns are read. ExamId, BranchId, ClassId and CreatedBy go
                        // through Convert.ToInt32, so a DBNull in any of them fails the whole
                        // call. CreatedOn is kept as text; if that column is a date,
                        // Convert.ToString formats it with the current culture.
                        objReportCardTestTypeList.Add(new ReportCardTestTypeList()
                        {
                            ExamId = Convert.ToInt32(drData["ExamId"]),
                            BranchId = Convert.ToInt32(drData["BranchId"]),
                            ExamName = Convert.ToString(drData["ExamName"]),
                            ExamCode = Convert.ToString(drData["ExamCode"]),
                            Session = Convert.ToString(drData["Session"]),
                            ClassId = Convert.ToInt32(drData["ClassId"]),
                            ClassName = Convert.ToString(drData["ClassName"]),
                            ExamStatus = Convert.ToString(drData["ExamStatus"]),
                            ExamCategory = Convert.ToString(drData["ExamCategory"]),
                            ExamMonth = Convert.ToString(drData["ExamMonth"]),
                            CreatedOn = Convert.ToString(drData["CreatedOn"]),
                            CreatedBy = Convert.ToInt32(drData["CreatedBy"]),
                            UserName = Convert.ToString(drData["UserName"])
                        });
                    }
                }

                List<ReportCardTestTypeBO> objlist = new List<ReportCardTestTypeBO>();
                objlist.Add(new ReportCardTestTypeBO()
                {
                    ReportCardTestTypeList = objReportCardTestTypeList
                });
                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseObject = objlist;

                // The code is "1" whenever at least one row exists, even if the procedure set
                // @Rcode to something else.
                if (dsCommon.Tables[0].Rows.Count > 0)
                {
                    objResponse.responseCode = "1";
                    objResponse.responseMessage = "Show Record";
                    objResponse.RecordCount = dsCommon.Tables[0].Rows.Count;
                }
                else
                {
                    objResponse.responseCode = "0";
                    objResponse.responseMessage = "Record not found";
                    objResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Lists the examinations of one class for a session, branch and school through
        /// ReportCard.ShowExaminationClassWise. Exam name, id and code filters are not sent, and
        /// the rows carry exam fields and BranchId but no class fields.
        /// </summary>
        public ResponseReportCardTestTypeBO GetExaminationClasswise(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                String[] strtableArray = new String[] { "TestList" };
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.Add("@ClassId", DbType.Int32, objReportCardTestTypeBO.ClassId, ParameterDirection.Input);
                objSpParameter.Add("@Session", DbType.String, objReportCardTestTypeBO.Session, ParameterDirection.Input);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.Add("@SchoolId", DbType.Int32, objReportCardTestTypeBO.SchoolId, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.ShowExaminationClassWise", dsCommon, strtableArray, objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));


                List<ReportCardTestTypeList> objReportCardTestTypeList = new List<ReportCardTestTypeList>();

                if (dsCommon != null && dsCommon.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow drData in dsCommon.Tables[0].Rows)
                    {
                        // Only ExamId and BranchId are converted to integers here, so a DBNull in
                        // either aborts the call. The six text columns accept DBNull as an empty
                        // string.
                        objReportCardTestTypeList.Add(new ReportCardTestTypeList()
                        {
                            ExamId = Convert.ToInt32(drData["ExamId"]),
                            ExamName = Convert.ToString(drData["ExamName"]),
                            ExamCode = Convert.ToString(drData["ExamCode"]),
                            ExamStatus = Convert.ToString(drData["ExamStatus"]),
                            Session = Convert.ToString(drData["Session"]),
                            ExamCategory = Convert.ToString(drData["ExamCategory"]),
                            ExamMonth = Convert.ToString(drData["ExamMonth"]),
                            BranchId = Convert.ToInt32(drData["BranchId"])
                        });
                    }
                }

                List<ReportCardTestTypeBO> objlist = new List<ReportCardTestTypeBO>();
                objlist.Add(new ReportCardTestTypeBO()
                {
                    ReportCardTestTypeList = objReportCardTestTypeList
                });
                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseObject = objlist;

                if (dsCommon.Tables[0].Rows.Count > 0)
                {
                    objResponse.responseCode = "1";
                    objResponse.responseMessage = "Show Record";
                    objResponse.RecordCount = dsCommon.Tables[0].Rows.Count;
                }
                else
                {
                    objResponse.responseCode = "0";
                    objResponse.responseMessage = "Record not found";
                    objResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Adds a named examination tool for a session, branch and school. ExamToolName and
        /// CreatedBy are the only tool-specific inputs, and the result is the procedure's code and
        /// message with no object.
        /// </summary>
        public ResponseReportCardTestTypeBO AddExamTool(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                // Action is lowered here too. This method and its counterparts for the other tool
                // families send the same six inputs and differ only in the procedure they call.
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.Add("@Session", DbType.String, objReportCardTestTypeBO.Session, ParameterDirection.Input);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.Add("@SchoolId", DbType.Int32, objReportCardTestTypeBO.SchoolId, ParameterDirection.Input);
                objSpParameter.Add("@ExamToolName", DbType.String, objReportCardTestTypeBO.ExamToolName, ParameterDirection.Input);
                objSpParameter.Add("@CreatedBy", DbType.Int32, objReportCardTestTypeBO.CreatedBy, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.AddExamTool", objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));


                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = strReturnCode;
                objResponse.responseMessage = strReturnMessage;
                objResponse.responseObject = null;
            }

            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Lists examination tools through ReportCard.ShowExaminationTools. ExamId, ExamToolId,
        /// ExamToolName and ClassId are sent together with session, branch and school. Each row
        /// yields the tool id, name, status, session, branch and user name.
        /// </summary>
        public ResponseReportCardTestTypeBO GetExaminationTool(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                String[] strtableArray = new String[] { "TestList" };
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.Add("@ExamId", DbType.Int32, objReportCardTestTypeBO.ExamId, ParameterDirection.Input);
                objSpParameter.Add("@ExamToolId", DbType.Int32, objReportCardTestTypeBO.ExamToolId, ParameterDirection.Input);
                objSpParameter.Add("@ExamToolName", DbType.String, objReportCardTestTypeBO.ExamToolName, ParameterDirection.Input);
                objSpParameter.Add("@ClassId", DbType.Int32, objReportCardTestTypeBO.ClassId, ParameterDirection.Input);
                objSpParameter.Add("@Session", DbType.String, objReportCardTestTypeBO.Session, ParameterDirection.Input);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.Add("@SchoolId", DbType.Int32, objReportCardTestTypeBO.SchoolId, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.ShowExaminationTools", dsCommon, strtableArray, objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));

                List<ReportCardTestTypeList> objReportCardTestTypeList = new List<ReportCardTestTypeList>();

                if (dsCommon != null && dsCommon.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow drData in dsCommon.Tables[0].Rows)
                    {
                        // ExamToolStatus is read as text, so whatever type that column has arrives
                        // in its string form. ExamToolId and BranchId must be non-null integers,
                        // or the call returns code "0".
                        objReportCardTestTypeList.Add(new ReportCardTestTypeList()
                        {
                            ExamToolId = Convert.ToInt32(drData["ExamToolId"]),
                            ExamToolName = Convert.ToString(drData["ExamToolName"]),
                            ExamToolStatus = Convert.ToString(drData["ExamToolStatus"]),
                            Session = Convert.ToString(drData["Session"]),
                            BranchId = Convert.ToInt32(drData["BranchId"]),
                           UserName = Convert.ToString(drData["UserName"])
                        });
                    }
                }

                List<ReportCardTestTypeBO> objlist = new List<ReportCardTestTypeBO>();
                objlist.Add(new ReportCardTestTypeBO()
                {
                    ReportCardTestTypeList = objReportCardTestTypeList
                });
                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseObject = objlist;

                if (dsCommon.Tables[0].Rows.Count > 0)
                {
                    objResponse.responseCode = "1";
                    objResponse.responseMessage = "Show Record";
                    objResponse.RecordCount = dsCommon.Tables[0].Rows.Count;
                }
                else
                {
                    objResponse.responseCode = "0";
                    objResponse.responseMessage = "Record not found";
                    objResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Assigns tools to subjects in bulk. Each ExamSubjectToolList item becomes one row naming
        /// its school, branch, session, class, exam, subject and tool, so one call can cover
        /// several classes or exams. Action and CreatedBy are the only scalar inputs.
        /// </summary>
        public ResponseReportCardTestTypeBO AssignToolsSubjectWise(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();

                // The eight columns are in fixed order, with SubjectId before ExamToolId. The
                // co-scholastic, discipline, other-details and grade-subject assign methods build
                // the same table without SubjectId, and the semi-tool assign method adds
                // ExamSemiToolId at the end.
                DataTable dt = new DataTable();
                dt.Columns.Add("RowNo");
                dt.Columns.Add("SchoolId");
                dt.Columns.Add("BranchId");
                dt.Columns.Add("Session");
                dt.Columns.Add("ClassId");
                dt.Columns.Add("ExamId");
                dt.Columns.Add("SubjectId");
                dt.Columns.Add("ExamToolId");

                // For example, three items become rows with RowNo 1, 2 and 3 in list order. Every
                // identifier comes from the item itself, not from the BO's own BranchId or
                // SchoolId, which this method does not send.
                int srNo = 1;
                foreach (ExamSubjectToolList cList in objReportCardTestTypeBO.ExamSubjectToolList)
                {
                    dt.Rows.Add(srNo, cList.SchoolId, cList.BranchId, cList.Session, cList.ClassId, cList.ExamId, cList.SubjectId,
                        cList.ExamToolId);
                    srNo++;
                }

                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.AddSQL("@ExamSubjectToolList", SqlDbType.Structured, dt, ParameterDirection.Input);
                objSpParameter.Add("@CreatedBy", DbType.Int32, objReportCardTestTypeBO.CreatedBy, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // A null ExamSubjectToolList would already have failed in the loop above, so this
                // call runs only once the whole table is built.
                objAcademics.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.AssignExamToolsSubjectwise", objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));


                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = strReturnCode;
                objResponse.responseMessage = strReturnMessage;
                objResponse.responseObject = null;
            }

            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Lists per-subject tool assignments for an exam and class. Each row carries exam, subject
        /// and class names and ids, plus ToolsList kept as one string exactly as the procedure
        /// returns it.
        /// </summary>
        public ResponseReportCardTestTypeBO GetAssignedTools(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                String[] strtableArray = new String[] { "TestList" };
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.Add("@ExamId", DbType.Int32, objReportCardTestTypeBO.ExamId, ParameterDirection.Input);
                objSpParameter.Add("@ClassId", DbType.Int32, objReportCardTestTypeBO.ClassId, ParameterDirection.Input);
                objSpParameter.Add("@Session", DbType.String, objReportCardTestTypeBO.Session, ParameterDirection.Input);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.Add("@SchoolId", DbType.Int32, objReportCardTestTypeBO.SchoolId, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetAssignedTools", dsCommon, strtableArray, objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));


                List<ReportCardTestTypeList> objReportCardTestTypeList = new List<ReportCardTestTypeList>();

                if (dsCommon != null && dsCommon.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow drData in dsCommon.Tables[0].Rows)
                    {
                        // SubjectId and ClassId are integer conversions, so a row with either one
                        // NULL fails the call. ToolsList is copied as text and is not split or
                        // parsed here.
                        objReportCardTestTypeList.Add(new ReportCardTestTypeList()
                        {
                            ExamId = Convert.ToInt32(drData["ExamId"]),
                            ExamName = Convert.ToString(drData["ExamName"]),
                            SubjectName = Convert.ToString(drData["SubjectName"]),
                            SubjectId = Convert.ToInt32(drData["SubjectId"]),
                            Session = Convert.ToString(drData["Session"]),
                            ClassId = Convert.ToInt32(drData["ClassId"]),
                            ClassName = Convert.ToString(drData["ClassName"]),
                            ToolsList = Convert.ToString(drData["ToolsList"]),
                        });
                    }
                }

                List<ReportCardTestTypeBO> objlist = new List<ReportCardTestTypeBO>();
                objlist.Add(new ReportCardTestTypeBO()
                {
                    ReportCardTestTypeList = objReportCardTestTypeList
                });
                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseObject = objlist;

                if (dsCommon.Tables[0].Rows.Count > 0)
                {
                    objResponse.responseCode = "1";
                    objResponse.responseMessage = "Show Record";
                    objResponse.RecordCount = dsCommon.Tables[0].Rows.Count;
                }
                else
                {
                    objResponse.responseCode = "0";
                    objResponse.responseMessage = "Record not found";
                    objResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }
        /// <summary>
        /// Sends school, branch, session, exam, class and subject to ReportCard.UnAssginTool. It is
        /// the only unassign method that also passes SubjectId; the co-scholastic, discipline,
        /// other-details and grade-subject versions stop at the class.
        /// </summary>
        public ResponseReportCardTestTypeBO UnAssignTools(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                String[] strtableArray = new String[] { "TestList" };
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                // Action is lowered before sending, like everywhere else in these tool methods. A
                // null Action is caught and returned as code "0".
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.Add("@SchoolId", DbType.Int32, objReportCardTestTypeBO.SchoolId, ParameterDirection.Input);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.Add("@Session", DbType.String, objReportCardTestTypeBO.Session, ParameterDirection.Input);
                objSpParameter.Add("@ExamId", DbType.Int32, objReportCardTestTypeBO.ExamId, ParameterDirection.Input);
                objSpParameter.Add("@ClassId", DbType.Int32, objReportCardTestTypeBO.ClassId, ParameterDirection.Input);
                objSpParameter.Add("@SubjectId", DbType.Int32, objReportCardTestTypeBO.SubjectId, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDBQuery is used here, so the procedure's answer comes only through @Rcode
                // and @Rmessage.
                objAcademics.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.UnAssginTool", objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = strReturnCode;
                objResponse.responseMessage = strReturnMessage;
                objResponse.responseObject = null;
            }

            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        public ResponseReportCardTestTypeBO GetAssignedToolsWithMaxMarks(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                String[] strtableArray = new String[] { "TestList" };
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.Add("@ExamId", DbType.Int32, objReportCardTestTypeBO.ExamId, ParameterDirection.Input);
                objSpParameter.Add("@ClassId", DbType.Int32, objReportCardTestTypeBO.ClassId, ParameterDirection.Input);
                objSpParameter.Add("@Session", DbType.String, objReportCardTestTypeBO.Session, ParameterDirection.Input);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.Add("@SchoolId", DbType.Int32, objReportCardTestTypeBO.SchoolId, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetAssignedToolsWithMaxMarks", dsCommon, strtableArray, objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));


                List<ReportCardTestTypeList> objReportCardTestTypeList = new List<ReportCardTestTypeList>();

                if (dsCommon != null && dsCommon.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow drData in dsCommon.Tables[0].Rows)
                    {
                        // Several columns land in members with different names: ExamToolId goes to
                        // ToolId, ExamToolName to ToolName, AssignExamToolId to
                        // AssignedExamToolId, and AssignedMaxMarks to AssignedMaximumMarks.
                        // Renaming either side means changing both. ConvertNoInto and the marks
                        // stay text, so a DBNull becomes an empty string.
                        objReportCardTestTypeList.Add(new ReportCardTestTypeList()
                        {
                            Session = Convert.ToString(drData["Session"]),
                            ClassId = Convert.ToInt32(drData["ClassId"]),
                            ClassName = Convert.ToString(drData["ClassName"]),
                            SubjectName = Convert.ToString(drData["SubjectName"]),
                            SubjectId = Convert.ToInt32(drData["SubjectId"]),
                            ExamId = Convert.ToInt32(drData["ExamId"]),
                            ExamName = Convert.ToString(drData["ExamName"]),
                            ToolId = Convert.ToInt32(drData["ExamToolId"]),
                            ToolName = Convert.ToString(drData["ExamToolName"]),
                            AssignedExamToolId = Convert.ToInt32(drData["AssignExamToolId"]),
                            AssignedMaximumMarks = Convert.ToString(drData["AssignedMaxMarks"]),
                            ConvertNoInto = Convert.ToString(drData["ConvertNoInto"]),
                            UserName = Convert.ToString(drData["UserName"])
                        });
                    }
                }
                List<ReportCardTestTypeBO> objlist = new List<ReportCardTestTypeBO>();
                objlist.Add(new ReportCardTestTypeBO()
                {
                    ReportCardTestTypeList = objReportCardTestTypeList
                });
                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseObject = objlist;

                if (dsCommon.Tables[0].Rows.Count > 0)
                {
                    objResponse.responseCode = "1";
                    objResponse.responseMessage = "Show Record";
                    objResponse.RecordCount = dsCommon.Tables[0].Rows.Count;
                }
                else
                {
                    objResponse.responseCode = "0";
                    objResponse.responseMessage = "Record not found";
                    objResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Writes maximum marks for existing assignments in one call. Each MaxMarksList item gives
        /// an AssignExamToolId with its AssignedMaximumMarks and ConvertNoInto, and BranchId goes
        /// as a scalar. The procedure's code and message are returned.
        /// </summary>
        public ResponseReportCardTestTypeBO UpdateAssignedMaxMarks(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                // The table has three string columns in the order AssignExamToolId,
                // AssignedMaximumMarks, ConvertNoInto, with no RowNo. A null MaxMarksList throws
                // in the loop below, before the settings are read.
                DataTable dt = new DataTable();
                dt.Columns.Add("AssignExamToolId");
                dt.Columns.Add("AssignedMaximumMarks");
                dt.Columns.Add("ConvertNoInto");

                // Each item adds one row in list order. For example, items (40, "100", "50") and
                // (41, "80", "40") become two rows with those values as text.
                foreach (MaxMarksList cList in objReportCardTestTypeBO.MaxMarksList)
                {
                    dt.Rows.Add
                    (
                        cList.AssignExamToolId, cList.AssignedMaximumMarks, cList.ConvertNoInto
                        );
                }

                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                String[] strtableArray = new String[] { "TestList" };
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.AddSQL("@MaxMarksList", SqlDbType.Structured, dt, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.UpdateAssignedMaxMarks", objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = strReturnCode;
                objResponse.responseMessage = strReturnMessage;
            }

            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        //---------co-scholastic methods start

        public ResponseReportCardTestTypeBO GetCoScholasticExaminationTool(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            // Co-scholastic version of GetExaminationTool. It sends the same eight inputs to
            // ReportCard.ShowCoScholasticExaminationTools and maps the same six columns into each
            // ReportCardTestTypeList.
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                String[] strtableArray = new String[] { "TestList" };
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.Add("@ExamId", DbType.Int32, objReportCardTestTypeBO.ExamId, ParameterDirection.Input);
                objSpParameter.Add("@ExamToolId", DbType.Int32, objReportCardTestTypeBO.ExamToolId, ParameterDirection.Input);
                objSpParameter.Add("@ExamToolName", DbType.String, objReportCardTestTypeBO.ExamToolName, ParameterDirection.Input);
                objSpParameter.Add("@ClassId", DbType.Int32, objReportCardTestTypeBO.ClassId, ParameterDirection.Input);
                objSpParameter.Add("@Session", DbType.String, objReportCardTestTypeBO.Session, ParameterDirection.Input);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.Add("@SchoolId", DbType.Int32, objReportCardTestTypeBO.SchoolId, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.ShowCoScholasticExaminationTools", dsCommon, strtableArray, objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));

                List<ReportCardTestTypeList> objReportCardTestTypeList = new List<ReportCardTestTypeList>();

                if (dsCommon != null && dsCommon.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow drData in dsCommon.Tables[0].Rows)
                    {
                        // ExamToolId and BranchId must be non-null integers. The other four
                        // members accept DBNull as an empty string.
                        objReportCardTestTypeList.Add(new ReportCardTestTypeList()
                        {
                            ExamToolId = Convert.ToInt32(drData["ExamToolId"]),
                            ExamToolName = Convert.ToString(drData["ExamToolName"]),
                            ExamToolStatus = Convert.ToString(drData["ExamToolStatus"]),
                            Session = Convert.ToString(drData["Session"]),
                            BranchId = Convert.ToInt32(drData["BranchId"]),
                            UserName = Convert.ToString(drData["UserName"])
                        });
                    }
                }

                List<ReportCardTestTypeBO> objlist = new List<ReportCardTestTypeBO>();
                objlist.Add(new ReportCardTestTypeBO()
                {
                    ReportCardTestTypeList = objReportCardTestTypeList
                });
                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseObject = objlist;

                // This follows the same rule as the other tool readers: code "1" with the row
                // count when rows exist, otherwise "0" with "Record not found".
                if (dsCommon.Tables[0].Rows.Count > 0)
                {
                    objResponse.responseCode = "1";
                    objResponse.responseMessage = "Show Record";
                    objResponse.RecordCount = dsCommon.Tables[0].Rows.Count;
                }
                else
                {
                    objResponse.responseCode = "0";
                    objResponse.responseMessage = "Record not found";
                    objResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Mirrors AddExamTool for co-scholastic tools, with the same six inputs sent to
        /// ReportCard.AddCoScholasticExamTool. It returns the procedure's code and message with no
        /// object.
        /// </summary>
        public ResponseReportCardTestTypeBO AddCoScholasticExamTool(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.Add("@Session", DbType.String, objReportCardTestTypeBO.Session, ParameterDirection.Input);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.Add("@SchoolId", DbType.Int32, objReportCardTestTypeBO.SchoolId, ParameterDirection.Input);
                objSpParameter.Add("@ExamToolName", DbType.String, objReportCardTestTypeBO.ExamToolName, ParameterDirection.Input);
                objSpParameter.Add("@CreatedBy", DbType.Int32, objReportCardTestTypeBO.CreatedBy, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.AddCoScholasticExamTool", objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = strReturnCode;
                objResponse.responseMessage = strReturnMessage;
                objResponse.responseObject = null;
            }

            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Bulk-assigns co-scholastic tools to the classes of an exam. The rows carry no subject,
        /// so any SubjectId on the ExamSubjectToolList items is dropped.
        /// </summary>
        public ResponseReportCardTestTypeBO AssignCoScholasticTools(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();

                // Seven columns in positional order: RowNo, SchoolId, BranchId, Session, ClassId,
                // ExamId, ExamToolId. The parameter keeps the name @ExamSubjectToolList even
                // though this table has no subject column.
                DataTable dt = new DataTable();
                dt.Columns.Add("RowNo");
                dt.Columns.Add("SchoolId");
                dt.Columns.Add("BranchId");
                dt.Columns.Add("Session");
                dt.Columns.Add("ClassId");
                dt.Columns.Add("ExamId");
                dt.Columns.Add("ExamToolId");

                // RowNo counts from 1 in list order, and each row takes school, branch and session
                // from its own item.
                int srNo = 1;
                foreach (ExamSubjectToolList cList in objReportCardTestTypeBO.ExamSubjectToolList)
                {
                    dt.Rows.Add(srNo, cList.SchoolId, cList.BranchId, cList.Session, cList.ClassId, cList.ExamId,
                        cList.ExamToolId);
                    srNo++;
                }

                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.AddSQL("@ExamSubjectToolList", SqlDbType.Structured, dt, ParameterDirection.Input);
                objSpParameter.Add("@CreatedBy", DbType.Int32, objReportCardTestTypeBO.CreatedBy, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.AssignCoScholasticTools", objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));


                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = strReturnCode;
                objResponse.responseMessage = strReturnMessage;
                objResponse.responseObject = null;
            }

            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Lists co-scholastic assignments per exam and class. The rows have no subject fields,
        /// only the exam, the class and the ToolsList string.
        /// </summary>
        public ResponseReportCardTestTypeBO GetCoScholasticAssignedTools(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                String[] strtableArray = new String[] { "TestList" };
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.Add("@ExamId", DbType.Int32, objReportCardTestTypeBO.ExamId, ParameterDirection.Input);
                objSpParameter.Add("@ClassId", DbType.Int32, objReportCardTestTypeBO.ClassId, ParameterDirection.Input);
                objSpParameter.Add("@Session", DbType.String, objReportCardTestTypeBO.Session, ParameterDirection.Input);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.Add("@SchoolId", DbType.Int32, objReportCardTestTypeBO.SchoolId, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetCoScholasticAssignedTools", dsCommon, strtableArray, objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));


                List<ReportCardTestTypeList> objReportCardTestTypeList = new List<ReportCardTestTypeList>();

                if (dsCommon != null && dsCommon.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow drData in dsCommon.Tables[0].Rows)
                    {
                        // ExamId and ClassId go through Convert.ToInt32, so a NULL in either fails
                        // the call. The names and ToolsList accept DBNull as an empty string.
                        objReportCardTestTypeList.Add(new ReportCardTestTypeList()
                        {
                            ExamId = Convert.ToInt32(drData["ExamId"]),
                            ExamName = Convert.ToString(drData["ExamName"]),
                            Session = Convert.ToString(drData["Session"]),
                            ClassId = Convert.ToInt32(drData["ClassId"]),
                            ClassName = Convert.ToString(drData["ClassName"]),
                            ToolsList = Convert.ToString(drData["ToolsList"]),
                        });
                    }
                }

                List<ReportCardTestTypeBO> objlist = new List<ReportCardTestTypeBO>();
                objlist.Add(new ReportCardTestTypeBO()
                {
                    ReportCardTestTypeList = objReportCardTestTypeList
                });
                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseObject = objlist;

                if (dsCommon.Tables[0].Rows.Count > 0)
                {
                    objResponse.responseCode = "1";
                    objResponse.responseMessage = "Show Record";
                    objResponse.RecordCount = dsCommon.Tables[0].Rows.Count;
                }
                else
                {
                    objResponse.responseCode = "0";
                    objResponse.responseMessage = "Record not found";
                    objResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }
        /// <summary>
        /// Sends school, branch, session, exam and class to ReportCard.UnAssginCoScholasticTool. No
        /// SubjectId is passed, unlike UnAssignTools.
        /// </summary>
        public ResponseReportCardTestTypeBO UnAssignCoScholasticTools(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                String[] strtableArray = new String[] { "TestList" };
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.Add("@SchoolId", DbType.Int32, objReportCardTestTypeBO.SchoolId, ParameterDirection.Input);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.Add("@Session", DbType.String, objReportCardTestTypeBO.Session, ParameterDirection.Input);
                objSpParameter.Add("@ExamId", DbType.Int32, objReportCardTestTypeBO.ExamId, ParameterDirection.Input);
                objSpParameter.Add("@ClassId", DbType.Int32, objReportCardTestTypeBO.ClassId, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure name is used exactly as written here, including its spelling.
                objAcademics.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.UnAssginCoScholasticTool", objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = strReturnCode;
                objResponse.responseMessage = strReturnMessage;
                objResponse.responseObject = null;
            }

            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        //-----------discipline method start
        public ResponseReportCardTestTypeBO GetDisciplineTool(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            // Discipline version of GetExaminationTool, sent to
            // ReportCard.ShowDisciplineExaminationTools with the same inputs. It maps the same six
            // columns into each row item.
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                String[] strtableArray = new String[] { "TestList" };
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                // Action goes through ToLower, so a null Action fails here before the procedure
                // runs and is returned as code "0".
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.Add("@ExamId", DbType.Int32, objReportCardTestTypeBO.ExamId, ParameterDirection.Input);
                objSpParameter.Add("@ExamToolId", DbType.Int32, objReportCardTestTypeBO.ExamToolId, ParameterDirection.Input);
                objSpParameter.Add("@ExamToolName", DbType.String, objReportCardTestTypeBO.ExamToolName, ParameterDirection.Input);
                objSpParameter.Add("@ClassId", DbType.Int32, objReportCardTestTypeBO.ClassId, ParameterDirection.Input);
                objSpParameter.Add("@Session", DbType.String, objReportCardTestTypeBO.Session, ParameterDirection.Input);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.Add("@SchoolId", DbType.Int32, objReportCardTestTypeBO.SchoolId, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.ShowDisciplineExaminationTools", dsCommon, strtableArray, objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));

                List<ReportCardTestTypeList> objReportCardTestTypeList = new List<ReportCardTestTypeList>();

                if (dsCommon != null && dsCommon.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow drData in dsCommon.Tables[0].Rows)
                    {
                        objReportCardTestTypeList.Add(new ReportCardTestTypeList()
                        {
                            ExamToolId = Convert.ToInt32(drData["ExamToolId"]),
                            ExamToolName = Convert.ToString(drData["ExamToolName"]),
                            ExamToolStatus = Convert.ToString(drData["ExamToolStatus"]),
                            Session = Convert.ToString(drData["Session"]),
                            BranchId = Convert.ToInt32(drData["BranchId"]),
                            UserName = Convert.ToString(drData["UserName"])
                        });
                    }
                }

                List<ReportCardTestTypeBO> objlist = new List<ReportCardTestTypeBO>();
                objlist.Add(new ReportCardTestTypeBO()
                {
                    ReportCardTestTypeList = objReportCardTestTypeList
                });
                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseObject = objlist;

                // An empty result and a failed conversion both end with code "0". Only the message
                // and the null or non-null responseObject tell them apart.
                if (dsCommon.Tables[0].Rows.Count > 0)
                {
                    objResponse.responseCode = "1";
                    objResponse.responseMessage = "Show Record";
                    objResponse.RecordCount = dsCommon.Tables[0].Rows.Count;
                }
                else
                {
                    objResponse.responseCode = "0";
                    objResponse.responseMessage = "Record not found";
                    objResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Adds a discipline tool by name for a session, branch and school through
        /// ReportCard.AddDisciplineTool. It returns the procedure's code and message.
        /// </summary>
        public ResponseReportCardTestTypeBO AddDisciplineTool(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.Add("@Session", DbType.String, objReportCardTestTypeBO.Session, ParameterDirection.Input);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.Add("@SchoolId", DbType.Int32, objReportCardTestTypeBO.SchoolId, ParameterDirection.Input);
                objSpParameter.Add("@ExamToolName", DbType.String, objReportCardTestTypeBO.ExamToolName, ParameterDirection.Input);
                objSpParameter.Add("@CreatedBy", DbType.Int32, objReportCardTestTypeBO.CreatedBy, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.AddDisciplineTool", objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = strReturnCode;
                objResponse.responseMessage = strReturnMessage;
                objResponse.responseObject = null;
            }

            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Lists discipline assignments per exam and class through
        /// ReportCard.GetDisciplineAssignedTools. Each row maps into ExamId, ExamName, Session,
        /// ClassId, ClassName and ToolsList.
        /// </summary>
        public ResponseReportCardTestTypeBO GetDisciplineAssignedTools(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                String[] strtableArray = new String[] { "TestList" };
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.Add("@ExamId", DbType.Int32, objReportCardTestTypeBO.ExamId, ParameterDirection.Input);
                objSpParameter.Add("@ClassId", DbType.Int32, objReportCardTestTypeBO.ClassId, ParameterDirection.Input);
                objSpParameter.Add("@Session", DbType.String, objReportCardTestTypeBO.Session, ParameterDirection.Input);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.Add("@SchoolId", DbType.Int32, objReportCardTestTypeBO.SchoolId, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetDisciplineAssignedTools", dsCommon, strtableArray, objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));


                List<ReportCardTestTypeList> objReportCardTestTypeList = new List<ReportCardTestTypeList>();

                if (dsCommon != null && dsCommon.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow drData in dsCommon.Tables[0].Rows)
                    {
                        // Same six-column mapping as GetCoScholasticAssignedTools; a missing
                        // column or a NULL integer turns the whole response into code "0".
                        objReportCardTestTypeList.Add(new ReportCardTestTypeList()
                        {
                            ExamId = Convert.ToInt32(drData["ExamId"]),
                            ExamName = Convert.ToString(drData["ExamName"]),
                            Session = Convert.ToString(drData["Session"]),
                            ClassId = Convert.ToInt32(drData["ClassId"]),
                            ClassName = Convert.ToString(drData["ClassName"]),
                            ToolsList = Convert.ToString(drData["ToolsList"]),
                        });
                    }
                }
                List<ReportCardTestTypeBO> objlist = new List<ReportCardTestTypeBO>();
                objlist.Add(new ReportCardTestTypeBO()
                {
                    ReportCardTestTypeList = objReportCardTestTypeList
                });
                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseObject = objlist;

                if (dsCommon.Tables[0].Rows.Count > 0)
                {
                    objResponse.responseCode = "1";
                    objResponse.responseMessage = "Show Record";
                    objResponse.RecordCount = dsCommon.Tables[0].Rows.Count;
                }
                else
                {
                    objResponse.responseCode = "0";
                    objResponse.responseMessage = "Record not found";
                    objResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }
        /// <summary>
        /// Sends school, branch, session, exam and class to ReportCard.UnAssginDisciplineTool, with
        /// no subject, like the co-scholastic version.
        /// </summary>
        public ResponseReportCardTestTypeBO UnAssignDisciplineTools(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                String[] strtableArray = new String[] { "TestList" };
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.Add("@SchoolId", DbType.Int32, objReportCardTestTypeBO.SchoolId, ParameterDirection.Input);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.Add("@Session", DbType.String, objReportCardTestTypeBO.Session, ParameterDirection.Input);
                objSpParameter.Add("@ExamId", DbType.Int32, objReportCardTestTypeBO.ExamId, ParameterDirection.Input);
                objSpParameter.Add("@ClassId", DbType.Int32, objReportCardTestTypeBO.ClassId, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.UnAssginDisciplineTool", objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = strReturnCode;
                objResponse.responseMessage = strReturnMessage;
                objResponse.responseObject = null;
            }

            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Bulk-assigns discipline tools. It builds the same seven-column table as
        /// AssignCoScholasticTools and sends it to ReportCard.AssignDisciplineTools.
        /// </summary>
        public ResponseReportCardTestTypeBO AssignDisciplineTools(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();

                // Columns stay in the positional order RowNo, SchoolId, BranchId, Session,
                // ClassId, ExamId, ExamToolId. Reordering them here without changing the table
                // type would put values into the wrong columns.
                DataTable dt = new DataTable();
                dt.Columns.Add("RowNo");
                dt.Columns.Add("SchoolId");
                dt.Columns.Add("BranchId");
                dt.Columns.Add("Session");
                dt.Columns.Add("ClassId");
                dt.Columns.Add("ExamId");
                dt.Columns.Add("ExamToolId");

                // For example, two items for classes 6 and 7 of exam 3 give rows numbered 1 and 2,
                // each with its own ids; an empty list sends an empty table.
                int srNo = 1;
                foreach (ExamSubjectToolList cList in objReportCardTestTypeBO.ExamSubjectToolList)
                {
                    dt.Rows.Add(srNo, cList.SchoolId, cList.BranchId, cList.Session, cList.ClassId, cList.ExamId,
                        cList.ExamToolId);
                    srNo++;
                }

                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.AddSQL("@ExamSubjectToolList", SqlDbType.Structured, dt, ParameterDirection.Input);
                objSpParameter.Add("@CreatedBy", DbType.Int32, objReportCardTestTypeBO.CreatedBy, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.AssignDisciplineTools", objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));


                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = strReturnCode;
                objResponse.responseMessage = strReturnMessage;
                objResponse.responseObject = null;
            }

            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }
        //----other tools

        public ResponseReportCardTestTypeBO GetOtherDetailsTool(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            // Lists the "other details" tools through ReportCard.ShowOtherDetailsTools. It uses
            // the same inputs and six-column mapping as GetExaminationTool.
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                String[] strtableArray = new String[] { "TestList" };
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.Add("@ExamId", DbType.Int32, objReportCardTestTypeBO.ExamId, ParameterDirection.Input);
                objSpParameter.Add("@ExamToolId", DbType.Int32, objReportCardTestTypeBO.ExamToolId, ParameterDirection.Input);
                objSpParameter.Add("@ExamToolName", DbType.String, objReportCardTestTypeBO.ExamToolName, ParameterDirection.Input);
                objSpParameter.Add("@ClassId", DbType.Int32, objReportCardTestTypeBO.ClassId, ParameterDirection.Input);
                objSpParameter.Add("@Session", DbType.String, objReportCardTestTypeBO.Session, ParameterDirection.Input);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.Add("@SchoolId", DbType.Int32, objReportCardTestTypeBO.SchoolId, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.ShowOtherDetailsTools", dsCommon, strtableArray, objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));

                List<ReportCardTestTypeList> objReportCardTestTypeList = new List<ReportCardTestTypeList>();

                if (dsCommon != null && dsCommon.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow drData in dsCommon.Tables[0].Rows)
                    {
                        // ExamToolId and BranchId are the only integer conversions, so they are
                        // the only columns whose NULL aborts the call.
                        objReportCardTestTypeList.Add(new ReportCardTestTypeList()
                        {
                            ExamToolId = Convert.ToInt32(drData["ExamToolId"]),
                            ExamToolName = Convert.ToString(drData["ExamToolName"]),
                            ExamToolStatus = Convert.ToString(drData["ExamToolStatus"]),
                            Session = Convert.ToString(drData["Session"]),
                            BranchId = Convert.ToInt32(drData["BranchId"]),
                            UserName = Convert.ToString(drData["UserName"])
                        });
                    }
                }

                List<ReportCardTestTypeBO> objlist = new List<ReportCardTestTypeBO>();
                objlist.Add(new ReportCardTestTypeBO()
                {
                    ReportCardTestTypeList = objReportCardTestTypeList
                });
                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseObject = objlist;

                if (dsCommon.Tables[0].Rows.Count > 0)
                {
                    objResponse.responseCode = "1";
                    objResponse.responseMessage = "Show Record";
                    objResponse.RecordCount = dsCommon.Tables[0].Rows.Count;
                }
                else
                {
                    objResponse.responseCode = "0";
                    objResponse.responseMessage = "Record not found";
                    objResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Adds an other-details tool by name for a session, branch and school through
        /// ReportCard.AddOtherDetailsTool. It returns the procedure's code and message.
        /// </summary>
        public ResponseReportCardTestTypeBO AddOtherDetailsTool(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.Add("@Session", DbType.String, objReportCardTestTypeBO.Session, ParameterDirection.Input);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.Add("@SchoolId", DbType.Int32, objReportCardTestTypeBO.SchoolId, ParameterDirection.Input);
                objSpParameter.Add("@ExamToolName", DbType.String, objReportCardTestTypeBO.ExamToolName, ParameterDirection.Input);
                objSpParameter.Add("@CreatedBy", DbType.Int32, objReportCardTestTypeBO.CreatedBy, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.AddOtherDetailsTool", objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = strReturnCode;
                objResponse.responseMessage = strReturnMessage;
                objResponse.responseObject = null;
            }

            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Bulk-assigns other-details tools with the seven-column, subject-free table used by the
        /// co-scholastic and discipline assign methods.
        /// </summary>
        public ResponseReportCardTestTypeBO AssignOtherDetailsTools(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();

                // The seven columns are string-typed and positional, in the same order as in
                // AssignCoScholasticTools.
                DataTable dt = new DataTable();
                dt.Columns.Add("RowNo");
                dt.Columns.Add("SchoolId");
                dt.Columns.Add("BranchId");
                dt.Columns.Add("Session");
                dt.Columns.Add("ClassId");
                dt.Columns.Add("ExamId");
                dt.Columns.Add("ExamToolId");

                int srNo = 1;
                foreach (ExamSubjectToolList cList in objReportCardTestTypeBO.ExamSubjectToolList)
                {
                    dt.Rows.Add(srNo, cList.SchoolId, cList.BranchId, cList.Session, cList.ClassId, cList.ExamId,
                        cList.ExamToolId);
                    srNo++;
                }

                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.AddSQL("@ExamSubjectToolList", SqlDbType.Structured, dt, ParameterDirection.Input);
                objSpParameter.Add("@CreatedBy", DbType.Int32, objReportCardTestTypeBO.CreatedBy, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Only the outputs are read after this call, and the responseObject set below is
                // always null.
                objAcademics.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.AssignOtherDetailsTools", objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));


                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = strReturnCode;
                objResponse.responseMessage = strReturnMessage;
                objResponse.responseObject = null;
            }

            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Lists other-details assignments per exam and class through
        /// ReportCard.GetOtherDetailsAssignedTools, with the six-column mapping shared by the other
        /// assigned-tools readers.
        /// </summary>
        public ResponseReportCardTestTypeBO GetOtherDetailsAssignedTools(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                String[] strtableArray = new String[] { "TestList" };
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.Add("@ExamId", DbType.Int32, objReportCardTestTypeBO.ExamId, ParameterDirection.Input);
                objSpParameter.Add("@ClassId", DbType.Int32, objReportCardTestTypeBO.ClassId, ParameterDirection.Input);
                objSpParameter.Add("@Session", DbType.String, objReportCardTestTypeBO.Session, ParameterDirection.Input);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.Add("@SchoolId", DbType.Int32, objReportCardTestTypeBO.SchoolId, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetOtherDetailsAssignedTools", dsCommon, strtableArray, objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));


                List<ReportCardTestTypeList> objReportCardTestTypeList = new List<ReportCardTestTypeList>();

                if (dsCommon != null && dsCommon.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow drData in dsCommon.Tables[0].Rows)
                    {
                        // ExamId and ClassId are integer conversions here; ToolsList is copied as
                        // one string.
                        objReportCardTestTypeList.Add(new ReportCardTestTypeList()
                        {
                            ExamId = Convert.ToInt32(drData["ExamId"]),
                            ExamName = Convert.ToString(drData["ExamName"]),
                            Session = Convert.ToString(drData["Session"]),
                            ClassId = Convert.ToInt32(drData["ClassId"]),
                            ClassName = Convert.ToString(drData["ClassName"]),
                            ToolsList = Convert.ToString(drData["ToolsList"]),
                        });
                    }
                }

                List<ReportCardTestTypeBO> objlist = new List<ReportCardTestTypeBO>();
                objlist.Add(new ReportCardTestTypeBO()
                {
                    ReportCardTestTypeList = objReportCardTestTypeList
                });
                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseObject = objlist;

                if (dsCommon.Tables[0].Rows.Count > 0)
                {
                    objResponse.responseCode = "1";
                    objResponse.responseMessage = "Show Record";
                    objResponse.RecordCount = dsCommon.Tables[0].Rows.Count;
                }
                else
                {
                    objResponse.responseCode = "0";
                    objResponse.responseMessage = "Record not found";
                    objResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }
        /// <summary>
        /// Sends school, branch, session, exam and class to ReportCard.UnAssginOtherDetailsTool.
        /// Like the other family-specific unassign methods, it passes no SubjectId.
        /// </summary>
        public ResponseReportCardTestTypeBO UnAssignOtherDetailsTools(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                String[] strtableArray = new String[] { "TestList" };
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.Add("@SchoolId", DbType.Int32, objReportCardTestTypeBO.SchoolId, ParameterDirection.Input);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.Add("@Session", DbType.String, objReportCardTestTypeBO.Session, ParameterDirection.Input);
                objSpParameter.Add("@ExamId", DbType.Int32, objReportCardTestTypeBO.ExamId, ParameterDirection.Input);
                objSpParameter.Add("@ClassId", DbType.Int32, objReportCardTestTypeBO.ClassId, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.UnAssginOtherDetailsTool", objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = strReturnCode;
                objResponse.responseMessage = strReturnMessage;
                objResponse.responseObject = null;
            }

            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }


        // --------------grade subject tools

        public ResponseReportCardTestTypeBO GetGradeSubjectTool(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            // Lists grade-subject tools through ReportCard.ShowGradeSubjectTools. It uses the same
            // eight inputs and six mapped columns as GetExaminationTool.
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                String[] strtableArray = new String[] { "TestList" };
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.Add("@ExamId", DbType.Int32, objReportCardTestTypeBO.ExamId, ParameterDirection.Input);
                objSpParameter.Add("@ExamToolId", DbType.Int32, objReportCardTestTypeBO.ExamToolId, ParameterDirection.Input);
                objSpParameter.Add("@ExamToolName", DbType.String, objReportCardTestTypeBO.ExamToolName, ParameterDirection.Input);
                objSpParameter.Add("@ClassId", DbType.Int32, objReportCardTestTypeBO.ClassId, ParameterDirection.Input);
                objSpParameter.Add("@Session", DbType.String, objReportCardTestTypeBO.Session, ParameterDirection.Input);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.Add("@SchoolId", DbType.Int32, objReportCardTestTypeBO.SchoolId, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.ShowGradeSubjectTools", dsCommon, strtableArray, objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));

                List<ReportCardTestTypeList> objReportCardTestTypeList = new List<ReportCardTestTypeList>();

                if (dsCommon != null && dsCommon.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow drData in dsCommon.Tables[0].Rows)
                    {
                        // If the procedure returns any of ExamToolId or BranchId as NULL,
                        // Convert.ToInt32 throws and no rows are returned at all.
                        objReportCardTestTypeList.Add(new ReportCardTestTypeList()
                        {
                            ExamToolId = Convert.ToInt32(drData["ExamToolId"]),
                            ExamToolName = Convert.ToString(drData["ExamToolName"]),
                            ExamToolStatus = Convert.ToString(drData["ExamToolStatus"]),
                            Session = Convert.ToString(drData["Session"]),
                            BranchId = Convert.ToInt32(drData["BranchId"]),
                            UserName = Convert.ToString(drData["UserName"])
                        });
                    }
                }

                List<ReportCardTestTypeBO> objlist = new List<ReportCardTestTypeBO>();
                objlist.Add(new ReportCardTestTypeBO()
                {
                    ReportCardTestTypeList = objReportCardTestTypeList
                });
                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseObject = objlist;

                if (dsCommon.Tables[0].Rows.Count > 0)
                {
                    objResponse.responseCode = "1";
                    objResponse.responseMessage = "Show Record";
                    objResponse.RecordCount = dsCommon.Tables[0].Rows.Count;
                }
                else
                {
                    objResponse.responseCode = "0";
                    objResponse.responseMessage = "Record not found";
                    objResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Adds a grade-subject tool by name through ReportCard.AddGradeSubjectTool. It returns the
        /// procedure's code and message.
        /// </summary>
        public ResponseReportCardTestTypeBO AddGradeSubjectTool(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.Add("@Session", DbType.String, objReportCardTestTypeBO.Session, ParameterDirection.Input);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.Add("@SchoolId", DbType.Int32, objReportCardTestTypeBO.SchoolId, ParameterDirection.Input);
                objSpParameter.Add("@ExamToolName", DbType.String, objReportCardTestTypeBO.ExamToolName, ParameterDirection.Input);
                objSpParameter.Add("@CreatedBy", DbType.Int32, objReportCardTestTypeBO.CreatedBy, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.AddGradeSubjectTool", objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = strReturnCode;
                objResponse.responseMessage = strReturnMessage;
                objResponse.responseObject = null;
            }

            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Bulk-assigns grade-subject tools with the same seven-column table, sent to
        /// ReportCard.AssignGradeSubjectTools. Despite the name, the rows carry no SubjectId.
        /// </summary>
        public ResponseReportCardTestTypeBO AssignGradeSubjectTools(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();

                DataTable dt = new DataTable();
                dt.Columns.Add("RowNo");
                dt.Columns.Add("SchoolId");
                dt.Columns.Add("BranchId");
                dt.Columns.Add("Session");
                dt.Columns.Add("ClassId");
                dt.Columns.Add("ExamId");
                dt.Columns.Add("ExamToolId");

                // RowNo counts from 1, and each row takes its identifiers from its own
                // ExamSubjectToolList item.
                int srNo = 1;
                foreach (ExamSubjectToolList cList in objReportCardTestTypeBO.ExamSubjectToolList)
                {
                    dt.Rows.Add(srNo, cList.SchoolId, cList.BranchId, cList.Session, cList.ClassId, cList.ExamId,
                        cList.ExamToolId);
                    srNo++;
                }

                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.AddSQL("@ExamSubjectToolList", SqlDbType.Structured, dt, ParameterDirection.Input);
                objSpParameter.Add("@CreatedBy", DbType.Int32, objReportCardTestTypeBO.CreatedBy, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.AssignGradeSubjectTools", objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));


                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = strReturnCode;
                objResponse.responseMessage = strReturnMessage;
                objResponse.responseObject = null;
            }

            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Lists grade-subject assignments per exam and class through
        /// ReportCard.GetGradeSubjectAssignedTools, mapping exam, class and ToolsList.
        /// </summary>
        public ResponseReportCardTestTypeBO GetGradeSubjectAssignedTools(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                String[] strtableArray = new String[] { "TestList" };
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.Add("@ExamId", DbType.Int32, objReportCardTestTypeBO.ExamId, ParameterDirection.Input);
                objSpParameter.Add("@ClassId", DbType.Int32, objReportCardTestTypeBO.ClassId, ParameterDirection.Input);
                objSpParameter.Add("@Session", DbType.String, objReportCardTestTypeBO.Session, ParameterDirection.Input);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.Add("@SchoolId", DbType.Int32, objReportCardTestTypeBO.SchoolId, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetGradeSubjectAssignedTools", dsCommon, strtableArray, objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));


                List<ReportCardTestTypeList> objReportCardTestTypeList = new List<ReportCardTestTypeList>();

                if (dsCommon != null && dsCommon.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow drData in dsCommon.Tables[0].Rows)
                    {
                        objReportCardTestTypeList.Add(new ReportCardTestTypeList()
                        {
                            ExamId = Convert.ToInt32(drData["ExamId"]),
                            ExamName = Convert.ToString(drData["ExamName"]),
                            Session = Convert.ToString(drData["Session"]),
                            ClassId = Convert.ToInt32(drData["ClassId"]),
                            ClassName = Convert.ToString(drData["ClassName"]),
                            ToolsList = Convert.ToString(drData["ToolsList"]),
                        });
                    }
                }
                List<ReportCardTestTypeBO> objlist = new List<ReportCardTestTypeBO>();
                objlist.Add(new ReportCardTestTypeBO()
                {
                    ReportCardTestTypeList = objReportCardTestTypeList
                });
                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseObject = objlist;

                // The code "1" and RecordCount are derived from the rows, whatever @Rcode held.
                if (dsCommon.Tables[0].Rows.Count > 0)
                {
                    objResponse.responseCode = "1";
                    objResponse.responseMessage = "Show Record";
                    objResponse.RecordCount = dsCommon.Tables[0].Rows.Count;
                }
                else
                {
                    objResponse.responseCode = "0";
                    objResponse.responseMessage = "Record not found";
                    objResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }
        /// <summary>
        /// Sends school, branch, session, exam and class to ReportCard.UnAssginGradeSubjectTool,
        /// without a subject.
        /// </summary>
        public ResponseReportCardTestTypeBO UnAssignGradeSubjectTools(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                String[] strtableArray = new String[] { "TestList" };
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.Add("@SchoolId", DbType.Int32, objReportCardTestTypeBO.SchoolId, ParameterDirection.Input);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.Add("@Session", DbType.String, objReportCardTestTypeBO.Session, ParameterDirection.Input);
                objSpParameter.Add("@ExamId", DbType.Int32, objReportCardTestTypeBO.ExamId, ParameterDirection.Input);
                objSpParameter.Add("@ClassId", DbType.Int32, objReportCardTestTypeBO.ClassId, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.UnAssginGradeSubjectTool", objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = strReturnCode;
                objResponse.responseMessage = strReturnMessage;
                objResponse.responseObject = null;
            }

            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        //------------exam semi tool
        public ResponseReportCardTestTypeBO AddExamSemiTool(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            // Adds a semi tool by name. It has the same shape as AddExamTool, but the name goes as
            // @ExamSemiToolName to ReportCard.AddExamSemiTool.
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.Add("@Session", DbType.String, objReportCardTestTypeBO.Session, ParameterDirection.Input);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.Add("@SchoolId", DbType.Int32, objReportCardTestTypeBO.SchoolId, ParameterDirection.Input);
                // ExamSemiToolName is a separate BO member from ExamToolName, so setting the tool
                // name has no effect here.
                objSpParameter.Add("@ExamSemiToolName", DbType.String, objReportCardTestTypeBO.ExamSemiToolName, ParameterDirection.Input);
                objSpParameter.Add("@CreatedBy", DbType.Int32, objReportCardTestTypeBO.CreatedBy, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.AddExamSemiTool", objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = strReturnCode;
                objResponse.responseMessage = strReturnMessage;
                objResponse.responseObject = null;
            }

            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Lists semi tools through ReportCard.ShowExaminationSemiTools. Action decides whether the
        /// semi-tool and class filters are sent or replaced by NULL.
        /// </summary>
        public ResponseReportCardTestTypeBO GetExaminationSemiTool(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                String[] strtableArray = new String[] { "TestList" };
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                // When the lowered Action is "getexamtools", the semi-tool id, semi-tool name and
                // class are sent as DBNull, so only exam, session, branch and school carry values.
                // Any other action sends the BO's values for all seven inputs. Both branches add
                // the same parameters in the same order.
                if (objReportCardTestTypeBO.Action.ToLower() == "getexamtools")
                {
                    objSpParameter.Add("@ExamId", DbType.Int32, objReportCardTestTypeBO.ExamId, ParameterDirection.Input);
                    // DBNull.Value gives SQL NULL whatever ExamSemiToolId holds in the BO.
                    objSpParameter.Add("@ExamSemiToolId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@ExamSemiToolName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.Add("@Session", DbType.String, objReportCardTestTypeBO.Session, ParameterDirection.Input);
                    objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                    objSpParameter.Add("@SchoolId", DbType.Int32, objReportCardTestTypeBO.SchoolId, ParameterDirection.Input);
                }
                else
                {
                    objSpParameter.Add("@ExamId", DbType.Int32, objReportCardTestTypeBO.ExamId, ParameterDirection.Input);
                    objSpParameter.Add("@ExamSemiToolId", DbType.Int32, objReportCardTestTypeBO.ExamSemiToolId, ParameterDirection.Input);
                    objSpParameter.Add("@ExamSemiToolName", DbType.String, objReportCardTestTypeBO.ExamSemiToolName, ParameterDirection.Input);
                    objSpParameter.Add("@ClassId", DbType.Int32, objReportCardTestTypeBO.ClassId, ParameterDirection.Input);
                    objSpParameter.Add("@Session", DbType.String, objReportCardTestTypeBO.Session, ParameterDirection.Input);
                    objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                    objSpParameter.Add("@SchoolId", DbType.Int32, objReportCardTestTypeBO.SchoolId, ParameterDirection.Input);
                }
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.ShowExaminationSemiTools", dsCommon, strtableArray, objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));

                List<ReportCardTestTypeList> objReportCardTestTypeList = new List<ReportCardTestTypeList>();

                if (dsCommon != null && dsCommon.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow drData in dsCommon.Tables[0].Rows)
                    {
                        // Rows fill the ExamSemiToolId, ExamSemiToolName and ExamSemiToolStatus
                        // members, not the ExamTool ones used by GetExaminationTool.
                        // ExamSemiToolId and BranchId must not be NULL.
                        objReportCardTestTypeList.Add(new ReportCardTestTypeList()
                        {
                            ExamSemiToolId = Convert.ToInt32(drData["ExamSemiToolId"]),
                            ExamSemiToolName = Convert.ToString(drData["ExamSemiToolName"]),
                            ExamSemiToolStatus = Convert.ToString(drData["ExamSemiToolStatus"]),
                            Session = Convert.ToString(drData["Session"]),
                            BranchId = Convert.ToInt32(drData["BranchId"]),
                            UserName = Convert.ToString(drData["UserName"])
                        });
                    }
                }

                List<ReportCardTestTypeBO> objlist = new List<ReportCardTestTypeBO>();
                objlist.Add(new ReportCardTestTypeBO()
                {
                    ReportCardTestTypeList = objReportCardTestTypeList
                });
                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseObject = objlist;

                if (dsCommon.Tables[0].Rows.Count > 0)
                {
                    objResponse.responseCode = "1";
                    objResponse.responseMessage = "Show Record";
                    objResponse.RecordCount = dsCommon.Tables[0].Rows.Count;
                }
                else
                {
                    objResponse.responseCode = "0";
                    objResponse.responseMessage = "Record not found";
                    objResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        //--------assign semi tool

        public ResponseReportCardTestTypeBO GetAssignedSemiTools(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            // Reads assignments through ReportCard.GetAssignedToolsTesting with SubjectId always
            // sent. Each row's SemiToolsList column is stored in ToolsList, next to ExamToolName.
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                String[] strtableArray = new String[] { "TestList" };
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.Add("@ExamId", DbType.Int32, objReportCardTestTypeBO.ExamId, ParameterDirection.Input);
                objSpParameter.Add("@ClassId", DbType.Int32, objReportCardTestTypeBO.ClassId, ParameterDirection.Input);
                objSpParameter.Add("@Session", DbType.String, objReportCardTestTypeBO.Session, ParameterDirection.Input);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.Add("@SchoolId", DbType.Int32, objReportCardTestTypeBO.SchoolId, ParameterDirection.Input);
                // SubjectId is sent as the BO holds it for every action;
                // GetAssignedToolsforsemitool sends it only for two actions.
                objSpParameter.Add("@SubjectId", DbType.Int32, objReportCardTestTypeBO.SubjectId, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetAssignedToolsTesting", dsCommon, strtableArray, objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));


                List<ReportCardTestTypeList> objReportCardTestTypeList = new List<ReportCardTestTypeList>();

                if (dsCommon != null && dsCommon.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow drData in dsCommon.Tables[0].Rows)
                    {
                        // SemiToolsList is the column read here, while GetAssignedToolsforsemitool
                        // reads ToolsList from the same procedure. If the output for the given
                        // Action lacks SemiToolsList, the DataRow indexer throws and the call
                        // returns code "0".
                        objReportCardTestTypeList.Add(new ReportCardTestTypeList()
                        {
                            ExamId = Convert.ToInt32(drData["ExamId"]),
                            ExamName = Convert.ToString(drData["ExamName"]),
                            SubjectName = Convert.ToString(drData["SubjectName"]),
                            SubjectId = Convert.ToInt32(drData["SubjectId"]),
                            Session = Convert.ToString(drData["Session"]),
                            ClassId = Convert.ToInt32(drData["ClassId"]),
                            ClassName = Convert.ToString(drData["ClassName"]),
                            ToolsList = Convert.ToString(drData["SemiToolsList"]),
                            ExamToolName = Convert.ToString(drData["ExamToolName"]),
                        });
                    }
                }

                List<ReportCardTestTypeBO> objlist = new List<ReportCardTestTypeBO>();
                objlist.Add(new ReportCardTestTypeBO()
                {
                    ReportCardTestTypeList = objReportCardTestTypeList
                });
                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseObject = objlist;

                if (dsCommon.Tables[0].Rows.Count > 0)
                {
                    objResponse.responseCode = "1";
                    objResponse.responseMessage = "Show Record";
                    objResponse.RecordCount = dsCommon.Tables[0].Rows.Count;
                }
                else
                {
                    objResponse.responseCode = "0";
                    objResponse.responseMessage = "Record not found";
                    objResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }
        /// <summary>
        /// Works like AssignToolsSubjectWise with one more column, ExamSemiToolId, at the end of
        /// each row. The table is sent to ReportCard.AssignExamSemiToolsSubjectwise.
        /// </summary>
        public ResponseReportCardTestTypeBO AssignSemiToolsSubjectWise(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();

                // The nine columns are matched by position, so adding or reordering one needs the
                // same change in the SQL table type.
                DataTable dt = new DataTable();
                dt.Columns.Add("RowNo");
                dt.Columns.Add("SchoolId");
                dt.Columns.Add("BranchId");
                dt.Columns.Add("Session");
                dt.Columns.Add("ClassId");
                dt.Columns.Add("ExamId");
                dt.Columns.Add("SubjectId");
                dt.Columns.Add("ExamToolId");
                dt.Columns.Add("ExamSemiToolId");

                // For example, two items for subject 8 with semi tools 21 and 22 become rows 1 and
                // 2, differing only in RowNo and ExamSemiToolId.
                int srNo = 1;
                foreach (ExamSubjectToolList cList in objReportCardTestTypeBO.ExamSubjectToolList)
                {
                    dt.Rows.Add(srNo, cList.SchoolId, cList.BranchId, cList.Session, cList.ClassId, cList.ExamId, cList.SubjectId,
                        cList.ExamToolId, cList.ExamSemiToolId);
                    srNo++;
                }

                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.AddSQL("@ExamSubjectToolList", SqlDbType.Structured, dt, ParameterDirection.Input);
                objSpParameter.Add("@CreatedBy", DbType.Int32, objReportCardTestTypeBO.CreatedBy, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.AssignExamSemiToolsSubjectwise", objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));


                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = strReturnCode;
                objResponse.responseMessage = strReturnMessage;
                objResponse.responseObject = null;
            }

            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Shares ReportCard.GetAssignedToolsTesting with GetAssignedSemiTools, but sends SubjectId
        /// only for two action values and maps the rows differently for each action.
        /// </summary>
        public ResponseReportCardTestTypeBO GetAssignedToolsforsemitool(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                String[] strtableArray = new String[] { "TestList" };
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.Add("@ExamId", DbType.Int32, objReportCardTestTypeBO.ExamId, ParameterDirection.Input);
                objSpParameter.Add("@ClassId", DbType.Int32, objReportCardTestTypeBO.ClassId, ParameterDirection.Input);
                objSpParameter.Add("@Session", DbType.String, objReportCardTestTypeBO.Session, ParameterDirection.Input);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.Add("@SchoolId", DbType.Int32, objReportCardTestTypeBO.SchoolId, ParameterDirection.Input);
                // Action is lowered before each comparison. For "getsubjectwise" and
                // "getsssignedsubjectwise" the BO's SubjectId is sent, and for any other text
                // SubjectId goes as SQL NULL. The comparison is exact after lowering.
                if (objReportCardTestTypeBO.Action.ToLower() == "getsubjectwise")
                {
                    objSpParameter.Add("@SubjectId", DbType.Int32, objReportCardTestTypeBO.SubjectId, ParameterDirection.Input);
                }
                else if (objReportCardTestTypeBO.Action.ToLower() == "getsssignedsubjectwise")
                {
                    objSpParameter.Add("@SubjectId", DbType.Int32, objReportCardTestTypeBO.SubjectId, ParameterDirection.Input);
                }
                else
                {
                    objSpParameter.Add("@SubjectId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetAssignedToolsTesting", dsCommon, strtableArray, objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));


                List<ReportCardTestTypeList> objReportCardTestTypeList = new List<ReportCardTestTypeList>();
                // Only "getsubjectwise" also reads ExamToolName and ExamToolId. Every other
                // action, including "getsssignedsubjectwise", maps the eight shared columns only
                // and leaves those two members unset.
                if (objReportCardTestTypeBO.Action.ToLower() == "getsubjectwise")
                {
                    if (dsCommon != null && dsCommon.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow drData in dsCommon.Tables[0].Rows)
                        {
                            // ExamToolId goes through Convert.ToInt32 here, so for this action a
                            // NULL tool id fails the whole call.
                            objReportCardTestTypeList.Add(new ReportCardTestTypeList()
                            {
                                ExamId = Convert.ToInt32(drData["ExamId"]),
                                ExamName = Convert.ToString(drData["ExamName"]),
                                SubjectName = Convert.ToString(drData["SubjectName"]),
                                SubjectId = Convert.ToInt32(drData["SubjectId"]),
                                Session = Convert.ToString(drData["Session"]),
                                ClassId = Convert.ToInt32(drData["ClassId"]),
                                ClassName = Convert.ToString(drData["ClassName"]),
                                ToolsList = Convert.ToString(drData["ToolsList"]),
                                ExamToolName = Convert.ToString(drData["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(drData["ExamToolId"])
                            });
                        }
                    }
                }
                else
                {
                    // Both branches read ToolsList; neither reads SemiToolsList.
                    if (dsCommon != null && dsCommon.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow drData in dsCommon.Tables[0].Rows)
                        {
                            objReportCardTestTypeList.Add(new ReportCardTestTypeList()
                            {
                                ExamId = Convert.ToInt32(drData["ExamId"]),
                                ExamName = Convert.ToString(drData["ExamName"]),
                                SubjectName = Convert.ToString(drData["SubjectName"]),
                                SubjectId = Convert.ToInt32(drData["SubjectId"]),
                                Session = Convert.ToString(drData["Session"]),
                                ClassId = Convert.ToInt32(drData["ClassId"]),
                                ClassName = Convert.ToString(drData["ClassName"]),
                                ToolsList = Convert.ToString(drData["ToolsList"]),
                            });
                        }
                    }
                }
                List<ReportCardTestTypeBO> objlist = new List<ReportCardTestTypeBO>();
                objlist.Add(new ReportCardTestTypeBO()
                {
                    ReportCardTestTypeList = objReportCardTestTypeList
                });
                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseObject = objlist;

                if (dsCommon.Tables[0].Rows.Count > 0)
                {
                    objResponse.responseCode = "1";
                    objResponse.responseMessage = "Show Record";
                    objResponse.RecordCount = dsCommon.Tables[0].Rows.Count;
                }
                else
                {
                    objResponse.responseCode = "0";
                    objResponse.responseMessage = "Record not found";
                    objResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        public ResponseReportCardTestTypeBO AddExamToolTesting(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                String[] strtableArray = new String[] { "TestList" };
                // Both tables start without columns and get them only inside the action branches;
                // for other actions they are never sent.
                DataTable dt = new DataTable();
                DataTable dt1 = new DataTable();
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                if (objReportCardTestTypeBO.Action.ToLower() == "insert")
                {
                    // Class names go as a one-column table without RowNo, in list order and
                    // without removing duplicates. A null ClassNameList throws and returns code
                    // "0".
                    dt.Columns.Add("ClassName");
                    foreach (ClassNameList cList in objReportCardTestTypeBO.ClassNameList)
                    {
                        dt.Rows.Add
                        (
                            cList.ClassName
                        );
                    }
                    // The column order here is ClassId, BranchId, SchoolId, RowNo, with RowNo
                    // last, unlike the assign tables above. The table type behind @BranchList must
                    // follow this order.
                    dt1.Columns.Add("ClassId");
                    dt1.Columns.Add("BranchId");
                    dt1.Columns.Add("SchoolId");
                    dt1.Columns.Add("RowNo");

                    // For example, ClassIdList items (class 4, branch 2, school 1) and (class 5,
                    // branch 2, school 1) give rows (4, 2, 1, 1) and (5, 2, 1, 2).
                    int srNo = 1;

                    foreach (ClassIdList cList in objReportCardTestTypeBO.ClassIdList)
                    {
                        dt1.Rows.Add(cList.ClassId,
                            cList.BranchId,
                            cList.SchoolId,
                            srNo);
                        srNo++;
                    }

                    objSpParameter.Add("@Session", DbType.String, objReportCardTestTypeBO.Session, ParameterDirection.Input);
                    objSpParameter.Add("@ExamToolName", DbType.String, objReportCardTestTypeBO.ExamToolName, ParameterDirection.Input);
                    objSpParameter.AddSQL("@ClassList", SqlDbType.Structured, dt, ParameterDirection.Input);
                    objSpParameter.Add("@CreatedBy", DbType.Int32, objReportCardTestTypeBO.CreatedBy, ParameterDirection.Input);
                    objSpParameter.AddSQL("@BranchList", SqlDbType.Structured, dt1, ParameterDirection.Input);
                }
                else if (objReportCardTestTypeBO.Action.ToLower() == "getmodelclasses")
                {
                    // The "getmodelclasses" branch builds both tables exactly as the "insert"
                    // branch does, so the two lists must be filled for this action too.
                    dt.Columns.Add("ClassName");
                    foreach (ClassNameList cList in objReportCardTestTypeBO.ClassNameList)
                    {
                        dt.Rows.Add
                        (
                            cList.ClassName
                        );
                    }

                    dt1.Columns.Add("ClassId");
                    dt1.Columns.Add("BranchId");
                    dt1.Columns.Add("SchoolId");
                    dt1.Columns.Add("RowNo");

                    int srNo = 1;

                    foreach (ClassIdList cList in objReportCardTestTypeBO.ClassIdList)
                    {
                        dt1.Rows.Add(cList.ClassId,
                            cList.BranchId,
                            cList.SchoolId,
                            srNo);
                        srNo++;
                    }


                    objSpParameter.Add("@Session", DbType.String, objReportCardTestTypeBO.Session, ParameterDirection.Input);
                    // Tool name and creator are sent as SQL NULL for this action, so whatever the
                    // BO holds for them is ignored.
                    objSpParameter.Add("@ExamToolName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameter.AddSQL("@ClassList", SqlDbType.Structured, dt, ParameterDirection.Input);
                    objSpParameter.AddSQL("@BranchList", SqlDbType.Structured, dt1, ParameterDirection.Input);
                    objSpParameter.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // ExecuteDataSet runs for every action, including "insert", whose result tables
                // are not read.
                objAcademics.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.AddExamToolTesting", dsCommon, strtableArray, objSpParameter);
                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));



                List<ReportCardTestTypeList> objReportCardTestTypeList = new List<ReportCardTestTypeList>();
                // Only "getmodelclasses" builds a list. Its ClassMasterId column is stored in
                // ClassId, and a NULL in any of the three integer columns fails the call.
                if (objReportCardTestTypeBO.Action.ToLower() == "getmodelclasses")
                {

                    if (dsCommon != null && dsCommon.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow drData in dsCommon.Tables[0].Rows)
                        {
                            objReportCardTestTypeList.Add(new ReportCardTestTypeList()
                            {
                                BranchId = Convert.ToInt32(drData["BranchId"]),
                                ClassId = Convert.ToInt32(drData["ClassMasterId"]),
                                SchoolId = Convert.ToInt32(drData["SchoolId"])
                            });
                        }
                    }


                    List<ReportCardTestTypeBO> objlist = new List<ReportCardTestTypeBO>();
                    objlist.Add(new ReportCardTestTypeBO()
                    {
                        ReportCardTestTypeList = objReportCardTestTypeList
                    });
                    objResponse = new ResponseReportCardTestTypeBO();
                    objResponse.responseObject = objlist;

                    if (dsCommon.Tables[0].Rows.Count > 0)
                    {
                        objResponse.responseCode = "1";
                        objResponse.responseMessage = "Show Record";
                        objResponse.RecordCount = dsCommon.Tables[0].Rows.Count;
                    }
                    else
                    {
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "Record not found";
                        objResponse.RecordCount = 0;
                    }
                }
                else
                {
                    // Every other action, including "insert", returns the procedure's own code and
                    // message with no object and RecordCount 0.
                    objResponse = new ResponseReportCardTestTypeBO();
                    objResponse.responseObject = null;
                    objResponse.responseCode = strReturnCode;
                    objResponse.responseMessage = strReturnMessage;
                    objResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Variant of CreateExamination with no BranchId or SchoolId scalars. Each class row
        /// carries its own branch and school, so the class list itself states where every class
        /// belongs.
        /// </summary>
        public ResponseReportCardTestTypeBO CreateExaminationTesting(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();

                DataTable dt = new DataTable();
                DataTable dt1 = new DataTable();

                // The column order ClassId, BranchId, SchoolId, RowNo matches the @BranchList
                // table of AddExamToolTesting, not the two-column @ClassList of CreateExamination.
                dt.Columns.Add("ClassId");
                dt.Columns.Add("BranchId");
                dt.Columns.Add("SchoolId");
                dt.Columns.Add("RowNo");

                int srNo = 1;

                // RowNo counts from 1 and is written last in each row; a null ClassIdList returns
                // code "0" before the procedure runs.
                foreach (ClassIdList cList in objReportCardTestTypeBO.ClassIdList)
                {
                    dt.Rows.Add(cList.ClassId,
                        cList.BranchId,
                        cList.SchoolId,
                        srNo);
                    srNo++;
                }



                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.Add("@ExamName", DbType.String, objReportCardTestTypeBO.ExamName, ParameterDirection.Input);
                objSpParameter.Add("@ExamCode", DbType.String, objReportCardTestTypeBO.ExamCode, ParameterDirection.Input);
                objSpParameter.Add("@ExamCategory", DbType.String, objReportCardTestTypeBO.ExamCategory, ParameterDirection.Input);
                objSpParameter.Add("@ExamMonth", DbType.String, objReportCardTestTypeBO.ExamMonth, ParameterDirection.Input);
                objSpParameter.Add("@Session", DbType.String, objReportCardTestTypeBO.Session, ParameterDirection.Input);
                objSpParameter.Add("@ExamStatus", DbType.String, objReportCardTestTypeBO.ExamStatus, ParameterDirection.Input);
                objSpParameter.AddSQL("@ClassList", SqlDbType.Structured, dt, ParameterDirection.Input);
                objSpParameter.Add("@CreatedBy", DbType.Int32, objReportCardTestTypeBO.CreatedBy, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.CreateExaminationTesting", objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = strReturnCode;
                objResponse.responseMessage = strReturnMessage;
                objResponse.responseObject = null;
            }

            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        //----remarks tools

        public ResponseReportCardTestTypeBO GetRemarksExaminationTool(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            // Lists remarks entries through ReportCard.ShowRemarksList, using the tool-style
            // inputs and the same six-column mapping as GetExaminationTool.
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                String[] strtableArray = new String[] { "TestList" };
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.Add("@ExamId", DbType.Int32, objReportCardTestTypeBO.ExamId, ParameterDirection.Input);
                objSpParameter.Add("@ExamToolId", DbType.Int32, objReportCardTestTypeBO.ExamToolId, ParameterDirection.Input);
                objSpParameter.Add("@ExamToolName", DbType.String, objReportCardTestTypeBO.ExamToolName, ParameterDirection.Input);
                objSpParameter.Add("@ClassId", DbType.Int32, objReportCardTestTypeBO.ClassId, ParameterDirection.Input);
                objSpParameter.Add("@Session", DbType.String, objReportCardTestTypeBO.Session, ParameterDirection.Input);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.Add("@SchoolId", DbType.Int32, objReportCardTestTypeBO.SchoolId, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.ShowRemarksList", dsCommon, strtableArray, objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));

                List<ReportCardTestTypeList> objReportCardTestTypeList = new List<ReportCardTestTypeList>();

                if (dsCommon != null && dsCommon.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow drData in dsCommon.Tables[0].Rows)
                    {
                        // Entries come back as ExamToolId, ExamToolName and ExamToolStatus
                        // members, so callers read remarks through the tool fields.
                        objReportCardTestTypeList.Add(new ReportCardTestTypeList()
                        {
                            ExamToolId = Convert.ToInt32(drData["ExamToolId"]),
                            ExamToolName = Convert.ToString(drData["ExamToolName"]),
                            ExamToolStatus = Convert.ToString(drData["ExamToolStatus"]),
                            Session = Convert.ToString(drData["Session"]),
                            BranchId = Convert.ToInt32(drData["BranchId"]),
                            UserName = Convert.ToString(drData["UserName"])
                        });
                    }
                }

                List<ReportCardTestTypeBO> objlist = new List<ReportCardTestTypeBO>();
                objlist.Add(new ReportCardTestTypeBO()
                {
                    ReportCardTestTypeList = objReportCardTestTypeList
                });
                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseObject = objlist;

                if (dsCommon.Tables[0].Rows.Count > 0)
                {
                    objResponse.responseCode = "1";
                    objResponse.responseMessage = "Show Record";
                    objResponse.RecordCount = dsCommon.Tables[0].Rows.Count;
                }
                else
                {
                    objResponse.responseCode = "0";
                    objResponse.responseMessage = "Record not found";
                    objResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        public ResponseReportCardTestTypeBO AddRemarks(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            // Adds a remarks entry whose name goes through @ExamToolName, together with session,
            // branch, school and creator. It returns the procedure's code and message.
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.Add("@Session", DbType.String, objReportCardTestTypeBO.Session, ParameterDirection.Input);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.Add("@SchoolId", DbType.Int32, objReportCardTestTypeBO.SchoolId, ParameterDirection.Input);
                objSpParameter.Add("@ExamToolName", DbType.String, objReportCardTestTypeBO.ExamToolName, ParameterDirection.Input);
                objSpParameter.Add("@CreatedBy", DbType.Int32, objReportCardTestTypeBO.CreatedBy, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.AddRemarks", objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = strReturnCode;
                objResponse.responseMessage = strReturnMessage;
                objResponse.responseObject = null;
            }

            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        public ResponseReportCardTestTypeBO GetRemarksAssignedTools(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            // Lists remark assignments per exam and class. The procedure name is written with
            // brackets as [ReportCard].[GetRemarksAssigned], and the mapping matches the other
            // assigned-tools readers.
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                String[] strtableArray = new String[] { "TestList" };
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.Add("@ExamId", DbType.Int32, objReportCardTestTypeBO.ExamId, ParameterDirection.Input);
                objSpParameter.Add("@ClassId", DbType.Int32, objReportCardTestTypeBO.ClassId, ParameterDirection.Input);
                objSpParameter.Add("@Session", DbType.String, objReportCardTestTypeBO.Session, ParameterDirection.Input);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.Add("@SchoolId", DbType.Int32, objReportCardTestTypeBO.SchoolId, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDataSet(CommandType.StoredProcedure, "[ReportCard].[GetRemarksAssigned]", dsCommon, strtableArray, objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));


                List<ReportCardTestTypeList> objReportCardTestTypeList = new List<ReportCardTestTypeList>();

                if (dsCommon != null && dsCommon.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow drData in dsCommon.Tables[0].Rows)
                    {
                        // ToolsList is copied as one string, and ExamId and ClassId must be
                        // non-null integers.
                        objReportCardTestTypeList.Add(new ReportCardTestTypeList()
                        {
                            ExamId = Convert.ToInt32(drData["ExamId"]),
                            ExamName = Convert.ToString(drData["ExamName"]),
                            Session = Convert.ToString(drData["Session"]),
                            ClassId = Convert.ToInt32(drData["ClassId"]),
                            ClassName = Convert.ToString(drData["ClassName"]),
                            ToolsList = Convert.ToString(drData["ToolsList"]),
                        });
                    }
                }
                List<ReportCardTestTypeBO> objlist = new List<ReportCardTestTypeBO>();
                objlist.Add(new ReportCardTestTypeBO()
                {
                    ReportCardTestTypeList = objReportCardTestTypeList
                });
                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseObject = objlist;

                if (dsCommon.Tables[0].Rows.Count > 0)
                {
                    objResponse.responseCode = "1";
                    objResponse.responseMessage = "Show Record";
                    objResponse.RecordCount = dsCommon.Tables[0].Rows.Count;
                }
                else
                {
                    objResponse.responseCode = "0";
                    objResponse.responseMessage = "Record not found";
                    objResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        //----result tools
        public ResponseReportCardTestTypeBO AddResult(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            // Adds a result entry by name through ReportCard.AddResult, with the same six inputs
            // as the other add methods. It returns the procedure's code and message.
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.Add("@Session", DbType.String, objReportCardTestTypeBO.Session, ParameterDirection.Input);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.Add("@SchoolId", DbType.Int32, objReportCardTestTypeBO.SchoolId, ParameterDirection.Input);
                objSpParameter.Add("@ExamToolName", DbType.String, objReportCardTestTypeBO.ExamToolName, ParameterDirection.Input);
                objSpParameter.Add("@CreatedBy", DbType.Int32, objReportCardTestTypeBO.CreatedBy, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.AddResult", objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = strReturnCode;
                objResponse.responseMessage = strReturnMessage;
                objResponse.responseObject = null;
            }

            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }

        public ResponseReportCardTestTypeBO GetResultExaminationTool(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            // Lists result entries through ReportCard.ShowResultList, with the tool-style inputs
            // and the six-column mapping of GetExaminationTool.
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                String[] strtableArray = new String[] { "TestList" };
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action.ToLower(), ParameterDirection.Input);
                objSpParameter.Add("@ExamId", DbType.Int32, objReportCardTestTypeBO.ExamId, ParameterDirection.Input);
                objSpParameter.Add("@ExamToolId", DbType.Int32, objReportCardTestTypeBO.ExamToolId, ParameterDirection.Input);
                objSpParameter.Add("@ExamToolName", DbType.String, objReportCardTestTypeBO.ExamToolName, ParameterDirection.Input);
                objSpParameter.Add("@ClassId", DbType.Int32, objReportCardTestTypeBO.ClassId, ParameterDirection.Input);
                objSpParameter.Add("@Session", DbType.String, objReportCardTestTypeBO.Session, ParameterDirection.Input);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.Add("@SchoolId", DbType.Int32, objReportCardTestTypeBO.SchoolId, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.ShowResultList", dsCommon, strtableArray, objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));

                List<ReportCardTestTypeList> objReportCardTestTypeList = new List<ReportCardTestTypeList>();

                if (dsCommon != null && dsCommon.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow drData in dsCommon.Tables[0].Rows)
                    {
                        // ExamToolId and BranchId must not be NULL; the status and names become
                        // empty strings when NULL.
                        objReportCardTestTypeList.Add(new ReportCardTestTypeList()
                        {
                            ExamToolId = Convert.ToInt32(drData["ExamToolId"]),
                            ExamToolName = Convert.ToString(drData["ExamToolName"]),
                            ExamToolStatus = Convert.ToString(drData["ExamToolStatus"]),
                            Session = Convert.ToString(drData["Session"]),
                            BranchId = Convert.ToInt32(drData["BranchId"]),
                            UserName = Convert.ToString(drData["UserName"])
                        });
                    }
                }

                List<ReportCardTestTypeBO> objlist = new List<ReportCardTestTypeBO>();
                objlist.Add(new ReportCardTestTypeBO()
                {
                    ReportCardTestTypeList = objReportCardTestTypeList
                });
                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseObject = objlist;

                if (dsCommon.Tables[0].Rows.Count > 0)
                {
                    objResponse.responseCode = "1";
                    objResponse.responseMessage = "Show Record";
                    objResponse.RecordCount = dsCommon.Tables[0].Rows.Count;
                }
                else
                {
                    objResponse.responseCode = "0";
                    objResponse.responseMessage = "Record not found";
                    objResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }
        /// <summary>
        /// Returns the rows of ReportCard.GetExaminationSemiToolGD as a JSON string instead of
        /// typed items, so the columns it carries are not fixed by this code.
        /// </summary>
        public ResponseReportCardTestTypeBO GetExaminationSemiToolGD(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseReportCardTestTypeBO objResponse = null;
            try
            {
                // Stays empty when no rows come back, so callers receive an empty string rather
                // than "[]" in that case.
                string jsonString = string.Empty;
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                String[] strtableArray = new String[] { "semiToolList" };
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                // SemiToolId, BranchId and SchoolId are the only inputs; no Action is sent to this
                // procedure.
                objSpParameter.Add("@SemiToolId", DbType.Int32, objReportCardTestTypeBO.SemiToolId, ParameterDirection.Input);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.Add("@SchoolId", DbType.Int32, objReportCardTestTypeBO.SchoolId, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetExaminationSemiToolGD", dsCommon, strtableArray, objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));

                List<ReportCardTestTypeList> objReportCardTestTypeList = new List<ReportCardTestTypeList>();

                if (dsCommon != null && dsCommon.Tables[0].Rows.Count > 0)
                {
                    // JsonConvert serializes a DataTable as a JSON array with one object per row,
                    // keyed by column name. For example, a single row with Id 3 and Name "Oral"
                    // becomes [{"Id":3,"Name":"Oral"}].
                    jsonString = JsonConvert.SerializeObject(dsCommon.Tables[0]);
                }

                List<ReportCardTestTypeBO> objlist = new List<ReportCardTestTypeBO>();
                // The JSON goes into dtasstring of one wrapper BO, and ReportCardTestTypeList is
                // not set on it.
                objlist.Add(new ReportCardTestTypeBO()
                {
                    dtasstring = jsonString
                });
                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseObject = objlist;

                if (dsCommon.Tables[0].Rows.Count > 0)
                {
                    objResponse.responseCode = "1";
                    objResponse.responseMessage = "Show Record";
                    objResponse.RecordCount = dsCommon.Tables[0].Rows.Count;
                }
                else
                {
                    objResponse.responseCode = "0";
                    objResponse.responseMessage = "Record not found";
                    objResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {

                objResponse = new ResponseReportCardTestTypeBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;

                return objResponse;
            }
            return objResponse;
        }
        public ResponseClass<ExamToolList> GetToolNameForDropDown(ReportCardTestTypeBO objReportCardTestTypeBO)
        {
            ResponseClass<ExamToolList> objResponse;
            try
            {
                string jsonString = string.Empty;
                Hashtable objHash;
                CommandExecutor objAcademics;
                DataSet dsCommon;

                objHash = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                objAcademics = new CommandExecutor(objHash["ConnectionString"].ToString(), true);
                dsCommon = new DataSet();
                String[] strtableArray = new String[] { "semiToolList" };
                SpParameters objSpParameter = new SpParameters(RdbmsType.SqlServer);
                // Action is sent exactly as given, without ToLower, so the procedure sees the
                // caller's casing, and a null Action does not fail here.
                objSpParameter.Add("@Action", DbType.String, objReportCardTestTypeBO.Action, ParameterDirection.Input);
                objSpParameter.Add("@BranchId", DbType.Int32, objReportCardTestTypeBO.BranchId, ParameterDirection.Input);
                objSpParameter.Add("@ClassId", DbType.Int32, objReportCardTestTypeBO.ClassId, ParameterDirection.Input);
                objSpParameter.Add("@ExamId", DbType.Int32, objReportCardTestTypeBO.ExamId, ParameterDirection.Input);
                objSpParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objAcademics.ExecuteDataSet(CommandType.StoredProcedure, "reportcard.gettoolnameFordropdown", dsCommon, strtableArray, objSpParameter);

                string strReturnCode, strReturnMessage;
                strReturnCode = Convert.ToString(objSpParameter.GetOutputParamValue("@Rcode"));
                strReturnMessage = Convert.ToString(objSpParameter.GetOutputParamValue("@Rmessage"));
                List<ExamToolList> objList = new List<ExamToolList>();

                if (dsCommon != null && dsCommon.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow drData in dsCommon.Tables[0].Rows)
                    {
                        // Only ExamToolId and ExamToolName are read, and any other columns are
                        // ignored. A NULL ExamToolId makes Convert.ToInt32 throw and the call
                        // falls to the catch.
                        objList.Add(new ExamToolList()
                        {
                            ExamToolId=Convert.ToInt32(drData["ExamToolId"]),
                            ExamToolName=Convert.ToString(drData["ExamToolName"])
                        });
                    }
                }

                // The arguments follow the constructor order message, code, count, list. The list
                // is empty, not null, when no rows come back.
                return new ResponseClass<ExamToolList>(strReturnMessage, strReturnCode, dsCommon.Tables[0].Rows.Count, objList);
            }
            catch (Exception ex)
            {
                // A failure returns the exception text as the message, "0" as the code, a count of
                // 0 and a null list.
                return new ResponseClass<ExamToolList>(ex.Message, "0", 0, null);
            }
        }
    }
}
