/*
 * Runs student reads and saves against SQL Server stored procedures through CommandExecutor and
 * wraps each outcome in a ResponseStudent. Each method builds its executor from the connection
 * string kept in the application's "Setting" table. It binds its inputs plus the @Rcode and
 * @Rmessage outputs, runs one procedure, and copies those two outputs into responseCode and
 * responseMessage. The read methods turn each returned DataTable into a JSON string on a
 * dtasstring-style property of one Student placed in the response list, so callers get raw table
 * JSON rather than typed rows. SaveUpdateStudentNewWeb sends a whole student record and returns
 * only the StudentId the procedure leaves in its in-out parameter. Any exception becomes a
 * response with code "0", the exception message and a null list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Globalization;
using System.Net.Http;
using System.Net.Http.Headers;
using BusinessLayer.CommonClass;
using System.Resources;
using System.Diagnostics;
using Newtonsoft.Json;
using System.Security.Cryptography;
using System.Transactions;

using BusinessLayer.VALRIVEX.BO;

using dal;
using System.Data.Common;


namespace BusinessLayer.VALRIVEX.API
{
    public partial class Student : Common
    {

        /// <summary>
        /// Fetches one result set for the branch value in BranchIdSelected and returns it as JSON.
        /// Unlike the other methods here, the branch is bound as a string rather than Int32, so the
        /// caller's text reaches the procedure unchanged and this code does not parse or check it.
        /// </summary>
        public ResponseStudent GetStudentClassWiseStrength(VALRIVEX.BO.Student objStudent)
        {
            // Starts empty so that a table with no rows yields "" rather than "[]". Callers can
            // then treat an empty string as "nothing found".
            var dtasstring = string.Empty;
            try
            {
                Hashtable DBParams = new Hashtable();
                HttpContext objHttpContext = HttpContext.Current;
                // Application["Setting"] must be a Hashtable holding a "ConnectionString" string.
                // If no request context exists, or the entry is missing or of another type, the
                // dereference or cast throws and the catch returns code "0".
                CommandExecutor obj_CmntExec = new CommandExecutor((string)((Hashtable)objHttpContext.Application["Setting"])["ConnectionString"], true);
                DataSet DSObj = new DataSet();
                // Label for the first result set. The code below reads tables by index, not by
                // this name.
                string[] DT_NAME = { "StudentMaster" };
                SpParameters oSpParameters = new SpParameters(RdbmsType.SqlServer);
                oSpParameters.Add("@BranchIdSelected", System.Data.DbType.String, objStudent.BranchIdSelected, System.Data.ParameterDirection.Input);
                // @Rcode and @Rmessage are filled by the procedure and are only meaningful after
                // the execute call below.
                oSpParameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                oSpParameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                obj_CmntExec.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "[Fee].[StudentClassWiseStrength]", DSObj, DT_NAME, oSpParameters);
                // Convert.ToString maps a null or DBNull output to "", so responseCode and
                // responseMessage are never null on the success path, even when the procedure
                // leaves them unset.
                var ResponseCode = Convert.ToString(oSpParameters.GetOutputParamValue("@Rcode"));
                var ResponseMessage = Convert.ToString(oSpParameters.GetOutputParamValue("@Rmessage"));

                List<VALRIVEX.BO.Student> objStudentList = new List<VALRIVEX.BO.Student>();

                if (DSObj != null)
                {
                    // The Tables[0] indexer throws if no result set came back. The catch then
                    // turns that into a code "0" response. The row-count test keeps an empty table
                    // from being serialized as "[]".
                    if (DSObj.Tables[0].Rows.Count > 0)
                    {
                        // Json.NET writes a DataTable as an array of row objects keyed by column
                        // name. For example, a two-row table with columns ClassName and Strength
                        // becomes an array of two objects, each with those two keys.
                        dtasstring = JsonConvert.SerializeObject(DSObj.Tables[0]);
                    }
                }

                    // The list always holds exactly one Student, with or without rows. Callers
                    // must test dtasstring for emptiness rather than the list's length.
                    objStudentList.Add(new VALRIVEX.BO.Student { 
                        dtasstring = dtasstring});
                return new ResponseStudent { responseCode = ResponseCode, responseMessage = ResponseMessage, responseObject = objStudentList };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Error shape shared by the methods here: code "0", the exception text, and no
                // list at all. A caller can tell it apart from an empty success, which returns a
                // one-item list.
                return new ResponseStudent { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }

        /// <summary>
        /// Reads two result sets for an Int32 branch id. The first goes into dtasstring and the
        /// second into dtasstring2, skipping dtasstring1.
        /// </summary>
        public ResponseStudent ProAppNotDownloadedList(VALRIVEX.BO.Student objStudent)
        {
            var dtasstring = string.Empty;
            var dtasstring2 = string.Empty;
            try
            {
                Hashtable DBParams = new Hashtable();
                HttpContext objHttpContext = HttpContext.Current;
                CommandExecutor obj_CmntExec = new CommandExecutor((string)((Hashtable)objHttpContext.Application["Setting"])["ConnectionString"], true);
                DataSet DSObj = new DataSet();
                // Index order matters: position 0 ("CountList") maps to dtasstring and position 1
                // ("NotDownloadList") maps to dtasstring2 below.
                string[] DT_NAME = { "CountList", "NotDownloadList" };
                SpParameters oSpParameters = new SpParameters(RdbmsType.SqlServer);
                oSpParameters.Add("@BranchId", System.Data.DbType.Int32, objStudent.BranchId, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                oSpParameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                obj_CmntExec.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "[dbo].[ProAppNotDownloadedList]", DSObj, DT_NAME, oSpParameters);
                var ResponseCode = Convert.ToString(oSpParameters.GetOutputParamValue("@Rcode"));
                var ResponseMessage = Convert.ToString(oSpParameters.GetOutputParamValue("@Rmessage"));

                List<VALRIVEX.BO.Student> objStudentList = new List<VALRIVEX.BO.Student>();

                if (DSObj != null)
                {
                    // Each table is tested on its own, so an empty first table still lets the
                    // second one be serialized.
                    if (DSObj.Tables[0].Rows.Count > 0)
                    {
                        dtasstring = JsonConvert.SerializeObject(DSObj.Tables[0]);
                    }
                    // Tables[1] is read even when the first table was already handled. If the
                    // procedure returns only one result set, this indexer throws and the whole
                    // call returns code "0", discarding the first table's JSON.
                    if (DSObj.Tables[1].Rows.Count > 0)
                    {
                        dtasstring2 = JsonConvert.SerializeObject(DSObj.Tables[1]);
                    }
                }

                // Exactly one Student is returned, carrying both JSON strings; either may be ""
                // when its table had no rows.
                objStudentList.Add(new VALRIVEX.BO.Student
                {
                    dtasstring = dtasstring,
                    dtasstring2 = dtasstring2
                });
                return new ResponseStudent { responseCode = ResponseCode, responseMessage = ResponseMessage, responseObject = objStudentList };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Same error response as the other read methods: code "0", exception message, null
                // list.
                return new ResponseStudent { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }

        /// <summary>
        /// Reads label data for one branch and a caller-supplied set of student ids. It differs
        /// from the index-based readers above: it serializes only when exactly one table arrives
        /// and maps an empty table to "".
        /// </summary>
        public ResponseStudent GetDataForLables(VALRIVEX.BO.Student objStudent)
        {
            // Starts null and is assigned either in the data branch or in the catch before being
            // returned.
            ResponseStudent responseObj = null;
            try
            {
                string dtasstring = string.Empty;
                Hashtable DBParams = new Hashtable();
                HttpContext objHttpContext = HttpContext.Current;
                CommandExecutor obj_CmntExec = new CommandExecutor((string)((Hashtable)objHttpContext.Application["Setting"])["ConnectionString"], true);
                DataSet DSObj = new DataSet();
                string[] DT_NAME = { "StudentMaster" };

                SpParameters oSpParameters = new SpParameters(RdbmsType.SqlServer);
                oSpParameters.Add("@BranchId", System.Data.DbType.Int32, objStudent.BranchId, System.Data.ParameterDirection.Input);
                // MultipleStudentId is bound to @StudentId as a single string. Whatever list
                // format the caller built is passed through untouched; this method neither splits
                // nor validates it.
                oSpParameters.Add("@StudentId", System.Data.DbType.String, objStudent.MultipleStudentId, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                oSpParameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                // The procedure name is written without brackets here. It is still
                // schema-qualified, so it resolves to dbo regardless of the connection's default
                // schema.
                obj_CmntExec.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "dbo.GetDataForLables", DSObj, DT_NAME, oSpParameters);

                var ResponseCode = Convert.ToString(oSpParameters.GetOutputParamValue("@Rcode"));
                var ResponseMessage = Convert.ToString(oSpParameters.GetOutputParamValue("@Rmessage"));

                if (DSObj != null)
                {
                    // Serializes only when exactly one table came back. Zero or several result
                    // sets leave dtasstring empty without raising an error, unlike the readers
                    // that index Tables[0] directly and throw.
                    if (DSObj.Tables.Count == 1)
                    {
                        dtasstring = JsonConvert.SerializeObject(DSObj.Tables[0]);
                    }

                    List<VALRIVEX.BO.Student> objLst = new List<VALRIVEX.BO.Student>();
                    objLst.Add(new VALRIVEX.BO.Student()
                    {
                        dtasstring = dtasstring == "[]" ? "" : dtasstring

                    });
                    // responseCode and responseMessage carry the procedure's outputs whatever
                    // dtasstring ended up holding.
                    responseObj = new ResponseStudent();
                    responseObj.responseCode = ResponseCode;
                    responseObj.responseMessage = ResponseMessage;
                    responseObj.responseObject = objLst;

                }

                // Returns the response built above. The same pattern is used by
                // GetDataForRegLables and GetStudentDocumentList.
                return responseObj;

            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // The catch builds a fresh response rather than reusing responseObj, so no partly
                // filled data from the try block leaks into the error result.
                responseObj = new ResponseStudent();
                responseObj.responseCode = "0";
                responseObj.responseMessage = ex.Message;
                responseObj.responseObject = null;
                return responseObj;
            }
        }


        /// <summary>
        /// Same flow as GetDataForLables, but it calls GetDataForRegLables. The two stay
        /// interchangeable for callers only as long as their parameter lists and response shapes
        /// are changed together.
        /// </summary>
        public ResponseStudent GetDataForRegLables(VALRIVEX.BO.Student objStudent)
        {
            ResponseStudent responseObj = null;
            try
            {
                string dtasstring = string.Empty;
                Hashtable DBParams = new Hashtable();
                HttpContext objHttpContext = HttpContext.Current;
                CommandExecutor obj_CmntExec = new CommandExecutor((string)((Hashtable)objHttpContext.Application["Setting"])["ConnectionString"], true);
                DataSet DSObj = new DataSet();
                string[] DT_NAME = { "StudentMaster" };

                SpParameters oSpParameters = new SpParameters(RdbmsType.SqlServer);
                oSpParameters.Add("@BranchId", System.Data.DbType.Int32, objStudent.BranchId, System.Data.ParameterDirection.Input);
                // As in GetDataForLables, MultipleStudentId is sent as one string under
                // @StudentId, with no parsing on this side.
                oSpParameters.Add("@StudentId", System.Data.DbType.String, objStudent.MultipleStudentId, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                oSpParameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                obj_CmntExec.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "dbo.GetDataForRegLables", DSObj, DT_NAME, oSpParameters);

                var ResponseCode = Convert.ToString(oSpParameters.GetOutputParamValue("@Rcode"));
                var ResponseMessage = Convert.ToString(oSpParameters.GetOutputParamValue("@Rmessage"));

                if (DSObj != null)
                {
                    // Exactly one table is required. Any other count leaves dtasstring as
                    // string.Empty.
                    if (DSObj.Tables.Count == 1)
                    {
                        dtasstring = JsonConvert.SerializeObject(DSObj.Tables[0]);
                    }

                    List<VALRIVEX.BO.Student> objLst = new List<VALRIVEX.BO.Student>();
                    objLst.Add(new VALRIVEX.BO.Student()
                    {
                        dtasstring = dtasstring == "[]" ? "" : dtasstring

                    });
                    responseObj = new ResponseStudent();
                    responseObj.responseCode = ResponseCode;
                    responseObj.responseMessage = ResponseMessage;
                    responseObj.responseObject = objLst;

                }

                // The result's responseObject is a one-item list whenever the data branch runs.
                return responseObj;

            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // On any exception, including a failed connection-string lookup, the caller gets
                // code "0" and the message text with no list.
                responseObj = new ResponseStudent();
                responseObj.responseCode = "0";
                responseObj.responseMessage = ex.Message;
                responseObj.responseObject = null;
                return responseObj;
            }
        }

        /// <summary>
        /// Reads seven result sets for one branch and returns each as JSON on the single returned
        /// Student. Positions 0 to 6 map to dtasstring, dtasstring1 … dtasstring6 in that order.
        /// </summary>
        public ResponseStudent AppDownloadedOrNotDownloadStudentList(VALRIVEX.BO.Student objStudent)
        {
            // All seven start empty so that any table without rows comes back as "" instead of
            // "[]".
            var dtasstring = string.Empty;
            var dtasstring1 = string.Empty;
            var dtasstring2 = string.Empty;
            var dtasstring3 = string.Empty;
            var dtasstring4 = string.Empty;
            var dtasstring5 = string.Empty;
            var dtasstring6 = string.Empty;

            try
            {
                Hashtable DBParams = new Hashtable();
                HttpContext objHttpContext = HttpContext.Current;
                CommandExecutor obj_CmntExec = new CommandExecutor((string)((Hashtable)objHttpContext.Application["Setting"])["ConnectionString"], true);
                DataSet DSObj = new DataSet();
                // The order of these names matches the index mapping below. For example, position
                // 3, "ProNotDownloadStudentList", lands in dtasstring3, and position 6,
                // "AllStudentList", lands in dtasstring6. Reordering the procedure's SELECTs
                // without reordering these would silently swap the properties.
                string[] DT_NAME = { "CountList", "ProDownloadStudentList", "NonProDownloadStudentList", "ProNotDownloadStudentList", "NonProNotDownloadStudentList", "NotDownloadAppStudentList", "AllStudentList" };
                SpParameters oSpParameters = new SpParameters(RdbmsType.SqlServer);
                oSpParameters.Add("@BranchId", System.Data.DbType.Int32, objStudent.BranchId, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                oSpParameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                obj_CmntExec.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "[dbo].[AppDownloadORnotDownloadList]", DSObj, DT_NAME, oSpParameters);
                var ResponseCode = Convert.ToString(oSpParameters.GetOutputParamValue("@Rcode"));
                var ResponseMessage = Convert.ToString(oSpParameters.GetOutputParamValue("@Rmessage"));

                List<VALRIVEX.BO.Student> objStudentList = new List<VALRIVEX.BO.Student>();

                // Every table is indexed directly. If the procedure returns fewer than seven
                // result sets, the first missing index throws and the whole response becomes code
                // "0", losing the tables already serialized.
                if (DSObj != null)
                {
                    // Each check is independent, so an empty table at one position does not affect
                    // serialization of the others.
                    if (DSObj.Tables[0].Rows.Count > 0)
                    {
                        dtasstring = JsonConvert.SerializeObject(DSObj.Tables[0]);
                    }
                    if (DSObj.Tables[1].Rows.Count > 0)
                    {
                        dtasstring1 = JsonConvert.SerializeObject(DSObj.Tables[1]);
                    }
                    if (DSObj.Tables[2].Rows.Count > 0)
                    {
                        dtasstring2 = JsonConvert.SerializeObject(DSObj.Tables[2]);
                    }
                    if (DSObj.Tables[3].Rows.Count > 0)
                    {
                        dtasstring3 = JsonConvert.SerializeObject(DSObj.Tables[3]);
                    }
                    if (DSObj.Tables[4].Rows.Count > 0)
                    {
                        dtasstring4 = JsonConvert.SerializeObject(DSObj.Tables[4]);
                    }
                    if (DSObj.Tables[5].Rows.Count > 0)
                    {
                        dtasstring5 = JsonConvert.SerializeObject(DSObj.Tables[5]);
                    }
                    if (DSObj.Tables[6].Rows.Count > 0)
                    {
                        // Position 6 is the last one read. Any extra result sets beyond seven are
                        // ignored.
                        dtasstring6 = JsonConvert.SerializeObject(DSObj.Tables[6]);
                    }
                }

                // A single Student carries all seven JSON strings; the other properties keep their
                // defaults.
                objStudentList.Add(new VALRIVEX.BO.Student {
                    dtasstring = dtasstring,
                    dtasstring1 = dtasstring1,
                    dtasstring2 = dtasstring2,
                    dtasstring3 = dtasstring3,
                    dtasstring4 = dtasstring4,
                    dtasstring5 = dtasstring5,
                    dtasstring6 = dtasstring6
                });
                // The procedure's @Rcode and @Rmessage go back unchanged as strings alongside the
                // seven-table payload.
                return new ResponseStudent { responseCode = ResponseCode, responseMessage = ResponseMessage, responseObject = objStudentList };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                return new ResponseStudent { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }

        /// <summary>
        /// Fetches document records filtered by branch, class, section, admission number and a
        /// document-id string. It uses the single-table pattern: the table is serialized only when
        /// exactly one result set arrives, and "[]" is mapped to "".
        /// </summary>
        public ResponseStudent GetStudentDocumentList(VALRIVEX.BO.Student objStudent)
        {
            ResponseStudent responseObj = null;
            try
            {
                string dtasstring = string.Empty;
                Hashtable DBParams = new Hashtable();
                HttpContext objHttpContext = HttpContext.Current;
                CommandExecutor obj_CmntExec = new CommandExecutor((string)((Hashtable)objHttpContext.Application["Setting"])["ConnectionString"], true);
                DataSet DSObj = new DataSet();
                string[] DT_NAME = { "StudentMaster" };

                SpParameters oSpParameters = new SpParameters(RdbmsType.SqlServer);
                oSpParameters.Add("@BranchId", System.Data.DbType.Int32, objStudent.BranchId, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@ClassId", System.Data.DbType.Int32, objStudent.ClassId, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@SectionId", System.Data.DbType.Int32, objStudent.SectionId, System.Data.ParameterDirection.Input);
                // AdmissionNo is bound as a string under the procedure's @AdmissionNum name. The
                // C# property and the SQL parameter names differ, so match on the parameter string
                // when editing.
                oSpParameters.Add("@AdmissionNum", System.Data.DbType.String, objStudent.AdmissionNo, System.Data.ParameterDirection.Input);
                // DocsIds is passed through as one string. Its format is whatever the procedure
                // expects; nothing here splits or checks it.
                oSpParameters.Add("@DocsIds", System.Data.DbType.String, objStudent.DocsIds, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                oSpParameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                obj_CmntExec.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "dbo.GetStudentDocumentList", DSObj, DT_NAME, oSpParameters);

                var ResponseCode = Convert.ToString(oSpParameters.GetOutputParamValue("@Rcode"));
                var ResponseMessage = Convert.ToString(oSpParameters.GetOutputParamValue("@Rmessage"));

                if (DSObj != null)
                {
                    // Zero or multiple result sets leave dtasstring empty instead of throwing, so
                    // a procedure change that adds a second SELECT would make this method return
                    // "" silently.
                    if (DSObj.Tables.Count == 1)
                    {
                        dtasstring = JsonConvert.SerializeObject(DSObj.Tables[0]);
                    }

                    List<VALRIVEX.BO.Student> objLst = new List<VALRIVEX.BO.Student>();
                    objLst.Add(new VALRIVEX.BO.Student()
                    {
                        dtasstring = dtasstring == "[]" ? "" : dtasstring

                    });
                    responseObj = new ResponseStudent();
                    responseObj.responseCode = ResponseCode;
                    responseObj.responseMessage = ResponseMessage;
                    responseObj.responseObject = objLst;

                }

                // Returns the assembled response with the procedure's code and message.
                return responseObj;

            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Error response: code "0", exception message, null list.
                responseObj = new ResponseStudent();
                responseObj.responseCode = "0";
                responseObj.responseMessage = ex.Message;
                responseObj.responseObject = null;
                return responseObj;
            }
        }

        /// <summary>
        /// Sends a full student record to one procedure and returns the StudentId that procedure
        /// leaves in its in-out parameter. It uses ExecuteDBQuery, so no result set is read; only
        /// output parameters come back.
        /// </summary>
        public ResponseStudent SaveUpdateStudentNewWeb(VALRIVEX.BO.Student objStudent)
        {
            ResponseStudent responseObj = null;
            try
            {
                Hashtable DBParams = new Hashtable();
                HttpContext objHttpContext = HttpContext.Current;
                CommandExecutor obj_CmntExec = new CommandExecutor((string)((Hashtable)objHttpContext.Application["Setting"])["ConnectionString"], true);

            // Parameters are bound by name, so the order of these Add calls does not need to
            // follow the procedure's declaration order, provided SpParameters names each
            // parameter.
            SpParameters oSpParameters = new SpParameters(RdbmsType.SqlServer);
                oSpParameters.Add("@ShiftRemarks", System.Data.DbType.String, objStudent.ShiftRemarks, System.Data.ParameterDirection.Input);
                // InputOutput: the caller's StudentId goes in, and the procedure's value for it is
                // read back at the end and returned to the caller.
                oSpParameters.Add("@StudentId", System.Data.DbType.Int32, objStudent.StudentId, System.Data.ParameterDirection.InputOutput);
                oSpParameters.Add("@StudentName", System.Data.DbType.String, objStudent.StudentName, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@EnrollmentNo", System.Data.DbType.String, objStudent.EnrollmentNo, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@FatherName", System.Data.DbType.String, objStudent.FatherName, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@MotherName", System.Data.DbType.String, objStudent.MotherName, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@GenderId", System.Data.DbType.Int32, objStudent.GenderId, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@CityId", System.Data.DbType.Int32, objStudent.CityId, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@AddressLine1", System.Data.DbType.String, objStudent.AddressLine1, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@AddressLine2", System.Data.DbType.String, objStudent.AddressLine2, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@Pincode", System.Data.DbType.String, objStudent.Pincode, System.Data.ParameterDirection.Input);
                // SubjectList and SubjectIdList are the only strings defaulted here: null becomes
                // "". Every other string property is passed as the caller set it.
                oSpParameters.Add("@SubjectList", System.Data.DbType.String, objStudent.SubjectList == null ? "" : objStudent.SubjectList, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@SubjectIdList", System.Data.DbType.String, objStudent.SubjectIdList == null ? "" : objStudent.SubjectIdList, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@ClassId", System.Data.DbType.Int32, objStudent.ClassId, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@SectionId", System.Data.DbType.Int32, objStudent.SectionId, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@RollNo", System.Data.DbType.String, objStudent.RollNo, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@MobileNo1", System.Data.DbType.String, objStudent.MobileNo1, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@MobileNo2", System.Data.DbType.String, objStudent.MobileNo2, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@LandlineNo", System.Data.DbType.String, objStudent.LandlineNo, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@AdmissionNo", System.Data.DbType.String, objStudent.AdmissionNo, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@CategoryId", System.Data.DbType.Int32, objStudent.CategoryId, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@BankAccountNo", System.Data.DbType.String, objStudent.BankAccountNo, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@TransportId", System.Data.DbType.Int32, objStudent.TransportId, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@TerminalId", System.Data.DbType.Int32, objStudent.TerminalId, System.Data.ParameterDirection.Input);
                // The Job and MaxQualification parameters take the ...Name properties, so the
                // procedure receives text values rather than ids.
                oSpParameters.Add("@FatherJob", System.Data.DbType.String, objStudent.FatherJobName, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@FatherMaxQualification", System.Data.DbType.String, objStudent.FatherMaxQualificationName, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@MotherJob", System.Data.DbType.String, objStudent.MotherJobName, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@MotherMaxQualification", System.Data.DbType.String, objStudent.MotherMaxQualificationName, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@AadharNumber", System.Data.DbType.String, objStudent.AadharNumber, System.Data.ParameterDirection.Input);
                // These four parameters are always sent as DBNull from this method, whatever
                // objStudent holds.
                oSpParameters.Add("@RegistrationType", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@StudentType", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@InsertedType", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@StudentStatus", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                // Dates arrive as "dd-MM-yyyy" and are sent as "yyyy-MM-dd" strings. For example,
                // "05-03-2021" becomes "2021-03-05". The invariant culture keeps parsing and
                // output independent of the server's locale. Input in any other layout, such as
                // "2021-03-05", throws FormatException before the procedure runs, so nothing is
                // executed and code "0" comes back.
                if (!string.IsNullOrEmpty(objStudent.AdmissionDate))
                {
                    oSpParameters.Add("@AdmissionDate", System.Data.DbType.String, DateTime.ParseExact(objStudent.AdmissionDate, "dd-MM-yyyy", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd"), System.Data.ParameterDirection.Input);
                }
                else
                {
                    // A null or empty date is sent as DBNull, so the procedure sees SQL NULL
                    // rather than an empty string.
                    oSpParameters.Add("@AdmissionDate", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                }
                // Same conversion and failure rule as AdmissionDate.
                if (!string.IsNullOrEmpty(objStudent.AnniversaryDate))
                {
                    oSpParameters.Add("@AnniversaryDate", System.Data.DbType.String, DateTime.ParseExact(objStudent.AnniversaryDate, "dd-MM-yyyy", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd"), System.Data.ParameterDirection.Input);
                }
                else
                {
                    oSpParameters.Add("@AnniversaryDate", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                }
                // Same dd-MM-yyyy to yyyy-MM-dd rule. A malformed DOB aborts the save before
                // execution.
                if (!string.IsNullOrEmpty(objStudent.DOB))
                {
                    oSpParameters.Add("@DOB", System.Data.DbType.String, DateTime.ParseExact(objStudent.DOB, "dd-MM-yyyy", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd"), System.Data.ParameterDirection.Input);
                }
                else
                {
                    oSpParameters.Add("@DOB", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                }

                oSpParameters.Add("@BranchId", System.Data.DbType.Int32, objStudent.BranchId, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@SchoolId", System.Data.DbType.Int32, objStudent.SchoolId, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@HaveStudy", System.Data.DbType.Int32, objStudent.HaveStudy, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@InsertedUserID", System.Data.DbType.Int32, objStudent.InsertedUserID, System.Data.ParameterDirection.Input);
                // The value comes from CommonMethods.GetIPAddress. The parameter name must stay
                // exactly as the procedure declares it, because renaming it only here would break
                // the binding.
                oSpParameters.Add("@IPAddess", System.Data.DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), System.Data.ParameterDirection.Input);
                oSpParameters.Add("@AdmissionStatus", System.Data.DbType.String, objStudent.AdmissionStatus, System.Data.ParameterDirection.Input);
                // FeeGroupId is bound as a string, not an integer.
                oSpParameters.Add("@FeeGroupId", System.Data.DbType.String, objStudent.FeeGroupId, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@FatherAadharNo", System.Data.DbType.String, objStudent.FatherAadharNo, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@MotherAadharNo", System.Data.DbType.String, objStudent.MotherAadharNo, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@FamilyIdNo", System.Data.DbType.String, objStudent.FamilyIdNo, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@ACID", System.Data.DbType.Int32, objStudent.ACID, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@HouseName", System.Data.DbType.String, objStudent.HouseName, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@SubCategory", System.Data.DbType.String, objStudent.SubCategory, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@SRNNo", System.Data.DbType.String, objStudent.SRNNo, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@ImagePath", System.Data.DbType.String, objStudent.ImagePath, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@UseTransport", System.Data.DbType.String, objStudent.UseTransport, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@UseCafeteria", System.Data.DbType.String, objStudent.UseCafeteria, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@BusNo", System.Data.DbType.String, objStudent.BusNo, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@SiblingName", System.Data.DbType.String, objStudent.SiblingName, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@SiblingClass", System.Data.DbType.String, objStudent.SiblingClass, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@FatherImage", System.Data.DbType.String, objStudent.FatherImage, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@MotherImage", System.Data.DbType.String, objStudent.MotherImage, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@GuardianImage1", System.Data.DbType.String, objStudent.GuardianImage1, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@GuardianImage2", System.Data.DbType.String, objStudent.GuardianImage2, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@EmailId", System.Data.DbType.String, objStudent.EmailId, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@AnnualIncome", System.Data.DbType.String, objStudent.AnnualIncome, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@HostelNo", System.Data.DbType.String, objStudent.HostelNo, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@RegistrationNoix", System.Data.DbType.String, objStudent.RegistrationNoix, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@RegistrationNox", System.Data.DbType.String, objStudent.RegistrationNox, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@Remarks", System.Data.DbType.String, objStudent.Remarks, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@CBSERollNoX", System.Data.DbType.String, objStudent.CBSERollNoX, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@CBSERollNoXII", System.Data.DbType.String, objStudent.CBSERollNoXII, System.Data.ParameterDirection.Input);
                // PermanentEducationNum is bound as Int64, so values beyond the Int32 range pass
                // through.
                oSpParameters.Add("@PermanentEducationNum", System.Data.DbType.Int64, objStudent.PermanentEducationNum, System.Data.ParameterDirection.Input);
                // The document-check flags go as Boolean parameters, which map to SQL bit.
                oSpParameters.Add("@CheckBirthCertificate", System.Data.DbType.Boolean, objStudent.CheckBirthCertificate, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@CheckFamilyId", System.Data.DbType.Boolean, objStudent.CheckFamilyId, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@CheckTC", System.Data.DbType.Boolean, objStudent.CheckTC, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@CheckStudentImage", System.Data.DbType.Boolean, objStudent.CheckStudentImage, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@CheckResult", System.Data.DbType.Boolean, objStudent.CheckResult, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@CheckAadharCard", System.Data.DbType.Boolean, objStudent.CheckAadharCard, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@CheckPENNo", System.Data.DbType.Boolean, objStudent.CheckPENNo, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@CheckSRNNo", System.Data.DbType.Boolean, objStudent.CheckSRNNo, System.Data.ParameterDirection.Input);
                // FeeId and Amount are bound as Int32.
                oSpParameters.Add("@FeeId", System.Data.DbType.Int32, objStudent.FeeId, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@Amount", System.Data.DbType.Int32, objStudent.Amount, System.Data.ParameterDirection.Input);
                oSpParameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                oSpParameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                // ExecuteDBQuery runs the procedure without filling a DataSet. Everything returned
                // to the caller comes from the three output parameters read next.
                obj_CmntExec.ExecuteDBQuery(System.Data.CommandType.StoredProcedure, "SP_AddUpdateStudentNewWeb", oSpParameters);

                string ResponseCode = Convert.ToString(oSpParameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(oSpParameters.GetOutputParamValue("@Rmessage"));
                // If the procedure leaves @StudentId null, Convert.ToString yields "" and
                // Convert.ToInt32("") below throws FormatException. The catch then reports code
                // "0", even though the procedure has already run.
                string StudentId = Convert.ToString(oSpParameters.GetOutputParamValue("@StudentId"));
                List<VALRIVEX.BO.Student> objStudentList = new List<VALRIVEX.BO.Student>();
                // The list holds one Student that carries only StudentId; all other properties
                // stay at their defaults.
                objStudentList.Add(new VALRIVEX.BO.Student
                {
                    StudentId = Convert.ToInt32(StudentId)
                });
                // responseCode and responseMessage are whatever the procedure set; this method
                // does not interpret them.
                responseObj = new ResponseStudent();
                responseObj.responseCode = ResponseCode;
                responseObj.responseMessage = ResponseMessage;
                responseObj.responseObject = objStudentList;
                return responseObj;
            }
            catch (Exception ex)
            {
                // No StackTrace is taken here, but the error response has the same shape as in the
                // read methods: code "0", exception message, null list.
                responseObj = new ResponseStudent();
                responseObj.responseCode = "0";
                responseObj.responseMessage = ex.Message;
                responseObj.responseObject = null;
                return responseObj;
            }
        }

    }
}
