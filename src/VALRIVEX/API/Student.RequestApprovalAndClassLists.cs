/*
 * Wraps SQL Server stored procedures for student requests, subject remarks, class and section
 * lists and bulk student updates. Each method takes a BO.Student that carries its inputs. Every
 * method reads the connection string from the Hashtable kept in application state under "Setting",
 * binds its inputs plus the @Rcode and @Rmessage output parameters, runs one procedure and copies
 * the two outputs into the response. Result rows either become BO objects field by field or are
 * serialized whole to a JSON string on a single BO.Student. Failures are caught and returned as
 * code "0" with the exception message, except the configuration read in GetClassListSchoolWise4,
 * which happens before its try block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using dal;
using System.Diagnostics;
using BusinessLayer.VALRIVEX.BO;
using System.Data.SqlClient;
using Newtonsoft.Json;
using System.Net.Http;
using Newtonsoft.Json.Linq;

using System.Web.UI;
using BusinessLayer.CommonClass;


namespace BusinessLayer.VALRIVEX.API
{
    public partial class Student : Common
    {
        public BO.ResponseStudent UpdateStudentRequest(BO.Student objStudent)
        {
            try
            {
                var hashtableinfo = new Hashtable();
                // The connection string needs a live HttpContext. If the "Setting" entry is
                // missing or is not a Hashtable, the cast yields null, the indexer throws, and the
                // catch answers with code "0".
                CommandExecutor cmdExecutor = new CommandExecutor((string)((HttpContext.Current.Application["Setting"]) as System.Collections.Hashtable)["ConnectionString"], true);
                DataSet dsResult = new DataSet();
                string[] TableNames = new string[] { "StudentRequest" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);
                objSpParameters.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                objSpParameters.Add("@Request", DbType.String, objStudent.Request, ParameterDirection.Input);
                objSpParameters.Add("@MonthValue", DbType.String, objStudent.MonthValue, ParameterDirection.Input);
                // @Rcode and @Rmessage are registered as outputs and read back by name after the
                // call, so these names must match the GetOutputParamValue calls below.
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[Fee].[UpdateStudentRequest]", dsResult, TableNames, objSpParameters);

                // Convert.ToString turns a null or DBNull output into an empty string, so the
                // caller sees "" rather than null when the procedure sets no code.
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                var objResponseStudent = new BO.ResponseStudent() { responseCode = responseCode, responseMessage = responseMessage, responseObject = null };

                return objResponseStudent;

            }
            catch (Exception ex)
            {
                var st = new StackTrace();
                // Any failure, from the configuration read to the procedure call, becomes code "0"
                // with the exception text instead of an exception. Callers must therefore check
                // responseCode to tell success from failure.
                var objResponseStudent = new BO.ResponseStudent() { responseCode = "0", responseMessage = ex.Message, responseObject = null };

                return objResponseStudent;
            }

        }


        /// <summary>
        /// Lists student requests for one branch, filtered by an action value, and maps each row of
        /// the returned table into a BO.Student.
        /// </summary>
        public BO.ResponseStudent getRequestActionwise(BO.Student objStudent)
        {
            try
            {
                var hashtableinfo = new Hashtable();
                CommandExecutor cmdExecutor = new CommandExecutor((string)((HttpContext.Current.Application["Setting"]) as System.Collections.Hashtable)["ConnectionString"], true);
                DataSet dsResult = new DataSet();
                string[] TableNames = new string[] { "StudentRequestList" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[getRequestActionwise]", dsResult, TableNames, objSpParameters);

                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<BO.Student> objStudentList = new List<BO.Student>();
                // Rows are mapped only when exactly one table comes back. With zero tables or
                // several, the list stays empty, but the procedure's code and message are still
                // returned.
                if (dsResult != null && dsResult.Tables.Count == 1)
                {

                    foreach (DataRow dr in dsResult.Tables[0].Rows)
                    {
                        // Convert.ToString maps DBNull to an empty string, but Convert.ToInt32 on
                        // a DBNull StudentId throws. That sends the whole call to the catch and
                        // drops every row already mapped. The ClassMasterName column feeds
                        // ClassName, and Date and ActionDate arrive as text.
                        objStudentList.Add(new BO.Student
                        {
                            Request = Convert.ToString(dr["Request"]),
                            StudentId = Convert.ToInt32(dr["StudentId"]),
                            StudentName = Convert.ToString(dr["StudentName"]),
                            ClassName = Convert.ToString(dr["ClassMasterName"]),
                            SectionName = Convert.ToString(dr["SectionName"]),
                            StaffName = Convert.ToString(dr["StaffName"]),
                            Status = Convert.ToString(dr["Status"]),
                            Monthvalue = Convert.ToString(dr["Monthvalue"]),
                            Date = Convert.ToString(dr["Date"]),
                            Remarks = Convert.ToString(dr["Remarks"]),
                            RouteName = Convert.ToString(dr["RouteName"]),
                            Attachment = Convert.ToString(dr["Attachment"]),
                            RequestFor = Convert.ToString(dr["RequestFor"]),
                            ActionDate = Convert.ToString(dr["ActionDate"]),
                        });
                    }

                }

                // On success the list is returned even when empty, so callers get an empty
                // collection rather than null.
                return new BO.ResponseStudent()
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objStudentList,
                };
            }
            catch (Exception ex)
            {
                var st = new StackTrace();

                return new BO.ResponseStudent() { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }


        /// <summary>
        /// Fetches students of one branch, class and section for a given month, with their
        /// compulsory, optional and additional subjects and remarks, through
        /// dbo.GetStudentSubjectListwithRemarks.
        /// </summary>
        public BO.ResponseStudent GetStudentSubjectListwithRemarks(BO.Student objStudent)
        {
            try
            {
                var hashtableinfo = new Hashtable();
                CommandExecutor cmdExecutor = new CommandExecutor((string)((HttpContext.Current.Application["Setting"]) as System.Collections.Hashtable)["ConnectionString"], true);
                DataSet dsResult = new DataSet();
                string[] TableNames = new string[] { "StudentMaster" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                objSpParameters.Add("@MonthId", DbType.Int32, objStudent.MonthId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetStudentSubjectListwithRemarks", dsResult, TableNames, objSpParameters);

                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<BO.Student> objStudentList = new List<BO.Student>();
                if (dsResult != null && dsResult.Tables.Count == 1)
                {

                    foreach (DataRow dr in dsResult.Tables[0].Rows)
                    {
                        // Here the SectionName column goes into Section, not SectionName as in
                        // getRequestActionwise, and AdmissionNumber goes into AdmissionNo. Callers
                        // reading the other property get its default.
                        objStudentList.Add(new BO.Student
                        {

                            StudentId = Convert.ToInt32(dr["StudentId"]),
                            StudentName = Convert.ToString(dr["StudentName"]),
                            FatherName = Convert.ToString(dr["FatherName"]),
                            MotherName = Convert.ToString(dr["MotherName"]),
                            ClassName = Convert.ToString(dr["ClassMasterName"]),
                            Section = Convert.ToString(dr["SectionName"]),
                            RollNo = Convert.ToString(dr["RollNo"]),
                            AdmissionNo = Convert.ToString(dr["AdmissionNumber"]),
                            Remarks = Convert.ToString(dr["Remarks"]),
                            CompulsorySubject = Convert.ToString(dr["CompulsorySubject"]),
                            OptionalSubject = Convert.ToString(dr["OptionalSubject"]),
                            AdditionalSubject = Convert.ToString(dr["AdditionalSubject"]),
                        });
                    }

                }

                // RecordCount reads Tables[0] outside the single-table check. If no table comes
                // back, the index throws and the call ends in the catch with code "0". With two or
                // more tables it counts the first table while the list stays empty.
                return new BO.ResponseStudent()
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objStudentList,
                    RecordCount = dsResult.Tables[0].Rows.Count
                };
            }
            catch (Exception ex)
            {
                var st = new StackTrace();

                return new BO.ResponseStudent() { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }

        /// <summary>
        /// Sends a set of class ids as a table-valued parameter and returns the procedure's first
        /// result table as one JSON string on a single BO.Student.
        /// </summary>
        public BO.ResponseStudent GetStudentDetailsJalriTorByClassId(BO.Student objStudent)
        {
            string json = string.Empty;
            var responseobj = new BO.ResponseStudent();
            try
            {
                var hashtableinfo = new Hashtable();
                CommandExecutor cmdExecutor = new CommandExecutor((string)((HttpContext.Current.Application["Setting"]) as System.Collections.Hashtable)["ConnectionString"], true);
                // This one-column table is the shape of the table-valued parameter. Its column has
                // no declared type, so each ClassId is stored as a string before being sent.
                DataTable dtclassids = new DataTable();
                dtclassids.Columns.Add("ClassId");

                // A null ClassIdList throws here and is answered by the catch, and an empty list
                // sends an empty table. Ids are added in list order, and duplicates are kept.
                foreach (BO.ClassIdList item in objStudent.ClassIdList)
                {
                    dtclassids.Rows.Add(item.ClassId);
                }

                DataSet dsResult = new DataSet();
                string[] TableNames = new string[] { "StudentMaster" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // SqlDbType.Structured passes the DataTable as a table-valued parameter, so its
                // columns must line up with the table type the procedure declares.
                objSpParameters.AddSQL("@ClassIdList", SqlDbType.Structured, dtclassids, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetStudentDetailsJalriTorByClassId ", dsResult, TableNames, objSpParameters);

                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<BO.Student> objStudentList = new List<BO.Student>();
                // JsonConvert turns the DataTable into a JSON array with one object per row, keyed
                // by column name. With no rows, json stays empty, so an empty result gives
                // AdmissionDetailJSON "" rather than "[]".
                if (dsResult != null && dsResult.Tables[0].Rows.Count > 0)
                {
                    json = JsonConvert.SerializeObject(dsResult.Tables[0]);
                }

                var studentList = new List<BO.Student>();
                // On success the list always holds exactly one element, so callers read the first
                // item's AdmissionDetailJSON whatever the row count.
                studentList.Add(new BO.Student { AdmissionDetailJSON = json });

                responseobj.responseCode = responseCode;
                responseobj.responseMessage = responseMessage;
                responseobj.responseObject = studentList;
                // RecordCount carries the row count, which the JSON string alone does not expose.
                // For example, three returned rows give RecordCount 3 and a three-element JSON
                // array.
                responseobj.RecordCount = dsResult.Tables[0].Rows.Count;

                return responseobj;
            }
            catch (Exception ex)
            {
                var st = new StackTrace();
                responseobj = new BO.ResponseStudent();
                responseobj.responseCode = "0";
                responseobj.responseMessage = ex.Message;
                responseobj.responseObject = null;

                return responseobj;
            }
        }
       /// <summary>
       /// Not filled by the class-list calls, which build and return their own list on each call.
       /// </summary>
       private List<BO.ClassSectionList> objClassSectionList { get; set; }
        /// <summary>
        /// Lists the classes and sections of one school from [RALVINEX].[GetAllClassSchoolWise] and
        /// returns them as a ClassSectionList on a single BO.Student.
        /// </summary>
        public BO.ResponseStudent GetClassListSchoolWise2(BO.Student objStudent)
        {
            string json = string.Empty;

            BO.ResponseStudent responseobj = new BO.ResponseStudent();
            try
            {
                var hashtableinfo = new Hashtable();
                CommandExecutor cmdExecutor = new CommandExecutor((string)((HttpContext.Current.Application["Setting"]) as System.Collections.Hashtable)["ConnectionString"], true);

                DataSet dsResult = new DataSet();
                string[] TableNames = new string[] { "StudentMaster" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@SchoolId", DbType.Int32, objStudent.SchoolId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[RALVINEX].[GetAllClassSchoolWise]", dsResult, TableNames, objSpParameters);

                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                // Inside this method the name objClassSectionList refers to this local variable,
                // not to the property declared above.
                List<BO.ClassSectionList> objClassSectionList = new List<BO.ClassSectionList>();
                if (dsResult != null && dsResult.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in dsResult.Tables[0].Rows)
                    {
                        // ClassId and SectionId must be non-null in every row. A DBNull in either
                        // throws, and the catch returns code "0" with a null responseObject.
                        objClassSectionList.Add(new BO.ClassSectionList()
                        {
                            ClassId = Convert.ToInt32(dr["ClassId"]),
                            SectionId = Convert.ToInt32(dr["SectionId"]),
                            ClassName = Convert.ToString(dr["ClassName"]),
                            SectionName = Convert.ToString(dr["SectionName"]),
                        });
                    }
                }

            

                var objStudentList = new List<BO.Student>();
                // Even with no rows, the response carries one BO.Student whose ClassSectionList is
                // empty, not null.
                objStudentList.Add(new BO.Student { ClassSectionList = objClassSectionList });

                responseobj.responseCode = responseCode;
                responseobj.responseMessage = responseMessage;
                responseobj.responseObject = objStudentList;
                responseobj.RecordCount = dsResult.Tables[0].Rows.Count;

                return responseobj;
            }
            catch (Exception ex)
            {
                var st = new StackTrace();
                responseobj = new BO.ResponseStudent();
                responseobj.responseCode = "0";
                responseobj.responseMessage = ex.Message;
                responseobj.responseObject = null;

                return responseobj;
            }
        }

        /// <summary>
        /// Returns the school's class list like GetClassListSchoolWise2, also filtered by branch,
        /// through [RALVINEX].[GetAllClassSchoolWise3]. The result is a ResponseClass whose
        /// constructor takes message, code, count and list in that order.
        /// </summary>
        public CommonClass.ResponseClass<BO.ClassSectionList> GetClassListSchoolWise3(BO.Student objStudent)
        {
            string json = string.Empty;

            BO.ResponseStudent responseobj = new BO.ResponseStudent();
            try
            {
                var hashtableinfo = new Hashtable();
                CommandExecutor cmdExecutor = new CommandExecutor((string)((HttpContext.Current.Application["Setting"]) as System.Collections.Hashtable)["ConnectionString"], true);

                DataSet dsResult = new DataSet();
                string[] TableNames = new string[] { "StudentMaster" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@SchoolId", DbType.Int32, objStudent.SchoolId, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[RALVINEX].[GetAllClassSchoolWise3]", dsResult, TableNames, objSpParameters);

                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<BO.ClassSectionList> objClassSectionList = new List<BO.ClassSectionList>();
                if (dsResult != null)
                {
                    // This unbraced if governs only the foreach loop. The choice of response below
                    // is a separate check on the same row count.
                    if(dsResult.Tables[0].Rows.Count > 0) 
                    foreach (DataRow dr in dsResult.Tables[0].Rows)
                    {
                        objClassSectionList.Add(new BO.ClassSectionList()
                        {
                            ClassId = Convert.ToInt32(dr["ClassId"]),
                            SectionId = Convert.ToInt32(dr["SectionId"]),
                            ClassName = Convert.ToString(dr["ClassName"]),
                            SectionName = Convert.ToString(dr["SectionName"]),
                        });
                    }

                    // There are three outcomes. Rows found gives the procedure's message and code
                    // with the row count and list. No rows gives "Record not found" with the
                    // procedure's code, count 0 and a null list. A null DataSet gives "Returning
                    // value is null" with code "0". Callers must handle the null list in the last
                    // two cases.
                    if (dsResult.Tables[0].Rows.Count > 0)
                        return new CommonClass.ResponseClass<BO.ClassSectionList>(responseMessage, responseCode, dsResult.Tables[0].Rows.Count, objClassSectionList);
                    else
                        return new CommonClass.ResponseClass<BO.ClassSectionList>("Record not found", responseCode, 0, null);

                }
                else
                    return new CommonClass.ResponseClass<BO.ClassSectionList>("Returning value is null", "0", 0, null);

              
            }
            catch (Exception ex)
            {
                var st = new StackTrace();

                // An exception maps to its message, code "0", count 0 and a null list, the same
                // failure shape the other methods use.
                return new CommonClass.ResponseClass<BO.ClassSectionList>(ex.Message, "0", 0, null);
            }
        }

        /// <summary>
        /// Calls the same [RALVINEX].[GetAllClassSchoolWise3] procedure as GetClassListSchoolWise3,
        /// but through ADO.NET directly, and returns the same kinds of result.
        /// </summary>
        public CommonClass.ResponseClass<BO.ClassSectionList> GetClassListSchoolWise4(BO.Student objStudent)
        {
            var hashtableinfo = new Hashtable();
            // The connection string is read before the try block. A missing setting or absent
            // HttpContext therefore throws to the caller instead of becoming a code "0" response.
            string connStr = (string)((HttpContext.Current.Application["Setting"]) as System.Collections.Hashtable)["ConnectionString"];

            CommonClass.ResponseClass<BO.ClassSectionList> objResult = null;
            List<BO.ClassSectionList> objClassSectionList = new List<BO.ClassSectionList>();

            try
            {
                // The using blocks dispose the command and the connection on every path, including
                // when Fill throws.
                using (SqlConnection sqlConnection = new SqlConnection(connStr))
                {
                    using (SqlCommand sqlCmd = new SqlCommand("[RALVINEX].[GetAllClassSchoolWise3]", sqlConnection))
                    {
                        sqlCmd.CommandType = CommandType.StoredProcedure;
                        sqlCmd.Parameters.Add(new SqlParameter("@SchoolId", SqlDbType.Int)).Value = objStudent.SchoolId;
                        sqlCmd.Parameters.Add(new SqlParameter("@BranchId", SqlDbType.Int)).Value = objStudent.BranchId;
                        // @Rcode is declared as Int here, and its value is read back as text once
                        // Fill has returned.
                        SqlParameter outputRcode = new SqlParameter("@Rcode", SqlDbType.Int);
                        outputRcode.Direction = ParameterDirection.Output;
                        sqlCmd.Parameters.Add(outputRcode);

                        // ADO.NET rejects a variable-length output parameter with no size, so 500
                        // characters is given as the space for the message.
                        SqlParameter outputMessage = new SqlParameter("@Rmessage", SqlDbType.NVarChar, 500);
                        outputMessage.Direction = ParameterDirection.Output;
                        sqlCmd.Parameters.Add(outputMessage);

                        SqlDataAdapter sqlAdptr = new SqlDataAdapter(sqlCmd);
                        DataSet dsResult = new DataSet();
                        // Fill opens the closed connection itself and closes it afterwards. Output
                        // parameter values are read only after Fill returns, once the result set
                        // has been consumed.
                        sqlAdptr.Fill(dsResult);
                        // ToString on a DBNull output value gives an empty string, so an unset
                        // code or message arrives as "".
                        string responseCode = outputRcode.Value.ToString();
                        string responseMessage = outputMessage.Value.ToString();
                        // Unlike GetClassListSchoolWise3, this checks Tables.Count before
                        // indexing. A procedure that returns no table therefore yields "Record not
                        // found" rather than an exception.
                        if (dsResult != null && dsResult.Tables.Count > 0 && dsResult.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in dsResult.Tables[0].Rows)
                            {
                                objClassSectionList.Add(new BO.ClassSectionList()
                                {
                                    ClassId = Convert.ToInt32(dr["ClassId"]),
                                    SectionId = Convert.ToInt32(dr["SectionId"]),
                                    ClassName = Convert.ToString(dr["ClassName"]),
                                    SectionName = Convert.ToString(dr["SectionName"]),
                                });
                            }

                            objResult = new CommonClass.ResponseClass<BO.ClassSectionList>(responseMessage, responseCode, dsResult.Tables[0].Rows.Count, objClassSectionList);
                        }
                        else
                        {
                            objResult = new CommonClass.ResponseClass<BO.ClassSectionList>("Record not found", responseCode, 0, null);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objResult = new CommonClass.ResponseClass<BO.ClassSectionList>(ex.Message, "0", 0, null);
            }

            // objResult is set in both branches and in the catch, so a value that reaches this
            // return is never null.
            return objResult;
        


        }

        /// <summary>
        /// Works like GetStudentDetailsJalriTorByClassId but is keyed by class-section pairs and
        /// adds active and admission status filters and a column selection. Rows still come back as
        /// one JSON string.
        /// </summary>
        public BO.ResponseStudent GetStudentDetailsJalriTorByClassId2(BO.Student objStudent)
        {
            string json = string.Empty;
            var responseobj = new BO.ResponseStudent();
            try
            {
                var hashtableinfo = new Hashtable();
                CommandExecutor cmdExecutor = new CommandExecutor((string)((HttpContext.Current.Application["Setting"]) as System.Collections.Hashtable)["ConnectionString"], true);
                DataTable dtclassids = new DataTable();
                dtclassids.Columns.Add("ClassId");
                dtclassids.Columns.Add("SectionId");
                dtclassids.Columns.Add("Row");
                // n numbers the pairs from 1 in list order and fills the Row column, which passes
                // the caller's order to the procedure. For example, [(5,2),(5,3),(7,1)] becomes
                // rows (5,2,1), (5,3,2) and (7,1,3). A null ClassSectionList throws and ends in
                // the catch.
                int n = 1;
                foreach (BO.ClassSectionList item in objStudent.ClassSectionList)
                {
                    dtclassids.Rows.Add(item.ClassId, item.SectionId, n);
                    ++n;
                }

                DataSet dsResult = new DataSet();
                string[] TableNames = new string[] { "StudentMaster" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.AddSQL("@Class_SectionIdList", SqlDbType.Structured, dtclassids, ParameterDirection.Input);
                // IsActive is sent as Int32. SelectedvaluesSelected is passed as @ColNames, the
                // same value GETStudentListWithSelectedValue sends as @SelectedvaluesSelected.
                objSpParameters.Add("@Active", DbType.Int32, objStudent.IsActive, ParameterDirection.Input);
                objSpParameters.Add("@AdmStatus", DbType.String, objStudent.AdmissionStatus, ParameterDirection.Input);
                objSpParameters.Add("@ColNames", DbType.String, objStudent.SelectedvaluesSelected, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetStudentDetailsJalriTorByClassId2", dsResult, TableNames, objSpParameters);

                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<BO.Student> objStudentList = new List<BO.Student>();
                if (dsResult != null && dsResult.Tables[0].Rows.Count > 0)
                {
                    // Serialization follows the same rule as GetStudentDetailsJalriTorByClassId:
                    // no rows leave AdmissionDetailJSON as an empty string and RecordCount as 0.
                    json = JsonConvert.SerializeObject(dsResult.Tables[0]);
                }

                var studentList = new List<BO.Student>();
                studentList.Add(new BO.Student { AdmissionDetailJSON = json });

                responseobj.responseCode = responseCode;
                responseobj.responseMessage = responseMessage;
                responseobj.responseObject = studentList;
                responseobj.RecordCount = dsResult.Tables[0].Rows.Count;

                return responseobj;
            }
            catch (Exception ex)
            {
                var st = new StackTrace();
                responseobj = new BO.ResponseStudent();
                responseobj.responseCode = "0";
                responseobj.responseMessage = ex.Message;
                responseobj.responseObject = null;

                return responseobj;
            }
        }


        /// <summary>
        /// Updates many students in one procedure call by sending their names, father names,
        /// sections and admission numbers as a table-valued parameter. It returns only the
        /// procedure's code and message.
        /// </summary>
        public BO.ResponseStudent UpdateStudentInBulk2(BO.Student objStudent)
        {
            BO.ResponseStudent objResponseStudent = null;
            try
            {
                var hashtableinfo = new Hashtable();
                CommandExecutor cmdExecutor = new CommandExecutor((string)((HttpContext.Current.Application["Setting"]) as System.Collections.Hashtable)["ConnectionString"], true);
                DataSet dsResult = new DataSet();
                string[] TableNames = new string[] { "Question" };
                // Columns are untyped, so every value travels as a string. Their order must match
                // both the positional Rows.Add below and the procedure's table type.
                DataTable dt = new DataTable();
                dt.Columns.Add("InsertedUserID");
                dt.Columns.Add("StudentId");
                dt.Columns.Add("StudentName");
                dt.Columns.Add("FatherName");
                dt.Columns.Add("SectionId");
                dt.Columns.Add("AdmissionNo");
                foreach (BO.StudentBulkUpdation2 obj in objStudent.StudentBulkUpdation2)
                {
                    // AdmissionNumber from the input fills the AdmissionNo column. A null
                    // StudentBulkUpdation2 list throws before the procedure runs and is answered
                    // by the catch.
                    dt.Rows.Add(obj.InsertedUserID, obj.StudentId, obj.StudentName, obj.FatherName, obj.SectionId, obj.AdmissionNumber);
                }

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.AddSQL("@StudentList", SqlDbType.Structured, dt, ParameterDirection.Input);

                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDBQuery runs the procedure without filling a DataSet, so only the output
                // parameters carry results back.
                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "UpdateStudentInBulk2", objSpParameters);

                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));


                List<BO.Student> objStudentList = new List<BO.Student>();
                // The response code is parsed back to an int and exposed as StudentId. For
                // example, @Rcode 12 gives "12" and StudentId 12. An empty code makes
                // Convert.ToInt32 throw a FormatException, and the call then returns code "0".
                objStudentList.Add(new BO.Student { StudentId = Convert.ToInt32(responseCode) });

                objResponseStudent = new BO.ResponseStudent();
                objResponseStudent.responseCode = responseCode;
                objResponseStudent.responseMessage = responseMessage;
                objResponseStudent.responseObject = objStudentList;
            }
            catch (Exception ex)
            {
                objResponseStudent = new BO.ResponseStudent();
                objResponseStudent.responseCode = "0";
                objResponseStudent.responseMessage = ex.Message;
                objResponseStudent.responseObject = null;

                return objResponseStudent;
            }

            return objResponseStudent;
        }

        /// <summary>
        /// Runs SP_GETStudentListWithSelectedValue with seven selection strings and returns its
        /// first result table as JSON in dtasstring on a single BO.Student.
        /// </summary>
        public BO.ResponseStudent GETStudentListWithSelectedValue(BO.Student objStudent)
        {
            string json = string.Empty;
            try
            {
                var hashtableinfo = new Hashtable();
                CommandExecutor cmdExecutor = new CommandExecutor((string)((HttpContext.Current.Application["Setting"]) as System.Collections.Hashtable)["ConnectionString"], true);

                DataSet dsResult = new DataSet();
                string[] TableNames = new string[] { "StudentMaster" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                // Each filter, ids included, is passed as a string with no parsing here, so the
                // procedure alone interprets the text.
                objSpParameters.Add("@SchoolIdSelected", DbType.String, objStudent.SchoolIdSelected, ParameterDirection.Input);
                objSpParameters.Add("@ClassIdSelected", DbType.String, objStudent.ClassIdSelected, ParameterDirection.Input);
                objSpParameters.Add("@SectionIdSelected", DbType.String, objStudent.SectionIdSelected, ParameterDirection.Input);
                objSpParameters.Add("@BranchIdSelected", DbType.String, objStudent.BranchIdSelected, ParameterDirection.Input);
                objSpParameters.Add("@ActiveStatusSelected", DbType.String, objStudent.ActiveStatusSelected, ParameterDirection.Input);
                objSpParameters.Add("@AdmissionStatusSelected", DbType.String, objStudent.AdmissionStatusSelected, ParameterDirection.Input);
                objSpParameters.Add("@SelectedvaluesSelected", DbType.String, objStudent.SelectedvaluesSelected, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentListWithSelectedValue", dsResult, TableNames, objSpParameters);

                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<BO.Student> objStudentList = new List<BO.Student>();
                // With no rows, dtasstring stays empty rather than "[]". Unlike the other JSON
                // methods, no RecordCount is set, so callers must parse the JSON to count rows.
                if (dsResult != null && dsResult.Tables[0].Rows.Count > 0)
                {
                    json = JsonConvert.SerializeObject(dsResult.Tables[0]);
                }

               
                objStudentList.Add(new BO.Student { dtasstring = json });

                return new BO.ResponseStudent()
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objStudentList,
                };
            }
            catch (Exception ex)
            {
                var st = new StackTrace();

                return new BO.ResponseStudent() { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }

    }
}
