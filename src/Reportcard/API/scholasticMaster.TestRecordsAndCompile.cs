/*
 * Runs stored procedures for report-card test records and wraps each result in a
 * ResponsescholasticMasterBO. Each method reads the connection string from the "Setting" Hashtable
 * in HttpContext.Current.Application, so it only works inside a request. It builds SpParameters
 * with the inputs plus @Rcode/@Rmessage outputs and fills a DataSet through CommandExecutor.
 * GetTestRecordDatewise and GetAttributesMarksEntry return their tables as JSON strings, while
 * AllCompileRecord maps rows into typed lists. Any exception becomes a response with code "0" and
 * the exception message, so callers get a response object instead of an exception.
 */
using BusinessLayer.Reportcard.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Collections;
using System.Globalization;


namespace BusinessLayer.Reportcard.API
{
    public partial class scholasticMaster
    {
        /// <summary>
        /// Runs examptc.TestRecordDatewise for one branch, class, section, test type and date. It
        /// returns the first result table as a JSON string, inside a one-element list of
        /// scholasticMasterBO in responseObject.
        /// </summary>
        public ResponsescholasticMasterBO GetTestRecordDatewise(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO responsescholasticMasterBO = null;
            try
            {
                // The cast and the lookup depend on the application having stored a Hashtable
                // under "Setting". If it is absent, a null or invalid cast throws here, and the
                // catch below turns that into a code "0" response.
                Hashtable settings = (Hashtable)HttpContext.Current.Application["Setting"];
                string connectionString = (string)settings["ConnectionString"];
                CommandExecutor commandExecutor = new CommandExecutor(connectionString, true);
                DataSet set = new DataSet();
                // Names the tables filled into the DataSet in result-set order. This method reads
                // only the first one.
                string[] tableNames = { "StudentList" };
                SpParameters param = new SpParameters(RdbmsType.SqlServer);
                // BranchId and ClassId are passed as strings here, while the other two methods
                // pass them as Int32.
                param.Add("@BranchId", DbType.String, Convert.ToString(objscholasticMasterBO.BranchId), ParameterDirection.Input);
                param.Add("@ClassId", DbType.String, Convert.ToString(objscholasticMasterBO.ClassId), ParameterDirection.Input);
                param.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                param.Add("@TestType", DbType.String, objscholasticMasterBO.TestType, ParameterDirection.Input);
                // Date must match dd-MM-yyyy exactly, with two-digit day and month and dashes. It
                // is reordered to yyyy-MM-dd before sending, so 05-03 becomes month 03, day 05.
                // Any other layout throws FormatException, which reaches the catch block and comes
                // back as the response message.
                DateTime Tdate = DateTime.ParseExact(objscholasticMasterBO.Date, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                param.Add("@Testdate", DbType.String, Tdate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                // Output parameters are registered with placeholder values and read back after
                // execution through GetOutputParamValue.
                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure name is built from a bracketed schema and name, so it resolves as
                // examptc.TestRecordDatewise.
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[examptc]" + ".[TestRecordDatewise]", set, tableNames, param);
                string outputCode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string outputMessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));
                // Stays an empty string when the first table has no rows, so DTScholasticMarksList
                // is "" rather than an empty JSON array.
                string dt = "";
                if (set != null)
                {
                    // If the procedure returns no result set at all, Tables[0] throws, and the
                    // catch block reports that message with code "0".
                    if (set.Tables[0].Rows.Count > 0)
                    {
                        // Json.NET writes a DataTable as an array of objects, one per row, keyed
                        // by column name.
                        dt = JsonConvert.SerializeObject(set.Tables[0]);
                    }
                    List<scholasticMasterBO> detail = new List<scholasticMasterBO>();
                    // A single wrapper object is added even when no rows came back, so
                    // responseObject is never null on this path.
                    detail.Add(new scholasticMasterBO
                    {
                        DTScholasticMarksList = dt

                    });
                    responsescholasticMasterBO = new ResponsescholasticMasterBO();
                    responsescholasticMasterBO.responseObject = detail;
                    // The first table's row count alone decides the code. Rows present give "1"
                    // and their count, and none give "0" with RecordCount 0.
                    if (set.Tables[0].Rows.Count > 0)
                    {
                        responsescholasticMasterBO.responseCode = "1";
                        responsescholasticMasterBO.responseMessage = "Show Record";
                        responsescholasticMasterBO.RecordCount = set.Tables[0].Rows.Count;
                    }
                    else
                    {
                        responsescholasticMasterBO.responseCode = "0";
                        responsescholasticMasterBO.responseMessage = "Record not found";
                        responsescholasticMasterBO.RecordCount = 0;
                    }
                }
                else
                {
                    responsescholasticMasterBO = new ResponsescholasticMasterBO();
                    responsescholasticMasterBO.responseCode = "0";
                    responsescholasticMasterBO.responseMessage = "Returning value is null";
                    responsescholasticMasterBO.responseObject = null;
                    return responsescholasticMasterBO;
                }
            }
            catch (Exception ex)
            {
                responsescholasticMasterBO = new ResponsescholasticMasterBO();
                responsescholasticMasterBO.responseCode = "0";
                responsescholasticMasterBO.responseMessage = ex.Message;
                responsescholasticMasterBO.responseObject = null;
                return responsescholasticMasterBO;
            }
            // Reached only after the success path has filled the response.
            return responsescholasticMasterBO;
        }

        /// <summary>
        /// Runs examptc.AllCompileRecord for one action, branch, class, section and exam, and maps
        /// the rows into typed lists. When Action is not "eval6", it also maps a second table of
        /// exam tools. When Action is "eval6", only the student list is returned.
        /// </summary>
        public ResponsescholasticMasterBO AllCompileRecord(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO responsescholasticMasterBO = null;
            try
            {
                Hashtable settings = (Hashtable)HttpContext.Current.Application["Setting"];
                string connectionString = (string)settings["ConnectionString"];
                CommandExecutor commandExecutor = new CommandExecutor(connectionString, true);
                DataSet set = new DataSet();
                // The first table holds per-student marks rows and the second the exam/tool
                // columns. Names follow the result-set order.
                string[] tableNames = { "objAllCompilelist", "objAllCompileToollist" };
                SpParameters param = new SpParameters(RdbmsType.SqlServer);
                param.Add("@Action", DbType.String, objscholasticMasterBO.Action, ParameterDirection.Input);
                param.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                param.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                param.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                // ExamId is sent as Int64, unlike the Int32 ids above it.
                param.Add("@ExamId", DbType.Int64, objscholasticMasterBO.ExamId, ParameterDirection.Input);
                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "examptc" + ".AllCompileRecord", set, tableNames, param);
                string outputCode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string outputMessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));
                List<AllCompileList> objAllCompilelist = new List<AllCompileList>();
                List<AllCompileToollist> objAllCompileToollist = new List<AllCompileToollist>();
                // The comparison is ordinal and case-sensitive, so "EVAL6" takes this first path.
                if (objscholasticMasterBO.Action != "eval6")
                {
                    if (set.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow ds in set.Tables[0].Rows)
                        {
                            // Each value goes through Convert.ToString, so DBNull columns become
                            // "". A column missing from the result throws ArgumentException, which
                            // the catch reports. On this path Action is never "eval6", so
                            // AssignExamToolId is always read from the row.
                            objAllCompilelist.Add(new AllCompileList
                            {
                                BranchId = Convert.ToString(ds["BranchId"]),
                                StudentId = Convert.ToString(ds["StudentMasterId"]),
                                StudentName = Convert.ToString(ds["StudentName"]),
                                AdmissionNumber = Convert.ToString(ds["AdmissionNumber"]),
                                FatherName = Convert.ToString(ds["FatherName"]),
                                MotherName = Convert.ToString(ds["MotherName"]),
                                RollNo = Convert.ToString(ds["RollNo"]),
                                ClassId = Convert.ToString(ds["ClassId"]),
                                ClassName = Convert.ToString(ds["ClassName"]),
                                SectionId = Convert.ToString(ds["SectionId"]),
                                SectionName = Convert.ToString(ds["SectionName"]),
                                ExamId = Convert.ToString(ds["ExamId"]),
                                ExamName = Convert.ToString(ds["ExamName"]),
                                ExamCategory = Convert.ToString(ds["ExamCategory"]),
                                ExamToolId = Convert.ToString(ds["ExamToolId"]),
                                ExamToolName = Convert.ToString(ds["ExamToolName"]),
                                MarksObtain = Convert.ToString(ds["Marks"]),
                                AssignExamToolId = (objscholasticMasterBO.Action == "eval6" ? "" : Convert.ToString(ds["AssignExamToolId"]))
                            });
                        }  
                        // Nested inside the first-table check, so tools are mapped only when at
                        // least one student row came back.
                        if (set.Tables[1].Rows.Count > 0)
                        {
                            foreach (DataRow ds in set.Tables[1].Rows)
                            {
                                objAllCompileToollist.Add(new AllCompileToollist
                                {
                                    ClassId = Convert.ToString(ds["ClassId"]),
                                    ExamName = Convert.ToString(ds["ExamName"]),
                                    ExamId = Convert.ToString(ds["ExamId"]),
                                    ExamToolName = Convert.ToString(ds["ExamToolName"]),
                                    ExamToolId = Convert.ToString(ds["ExamToolId"])
                                });
                            }
                        }
                       
                        // Both lists go into one wrapper object. AllCompileToollist is empty, not
                        // null, when the second table has no rows.
                        List<scholasticMasterBO> detail = new List<scholasticMasterBO>();
                        detail.Add(new scholasticMasterBO
                        {
                            AllCompileList = objAllCompilelist,
                            AllCompileToollist = objAllCompileToollist
                        });
                        responsescholasticMasterBO = new ResponsescholasticMasterBO();
                        responsescholasticMasterBO.responseObject = detail;
                        // Tables[0] has already been read at this point, so the count is at least
                        // one and this branch sets code "1".
                        if (set.Tables.Count > 0)
                        {
                            responsescholasticMasterBO.responseCode = "1";
                            responsescholasticMasterBO.responseMessage = "Show Record";
                            // RecordCount sums both tables. For example, 30 student rows plus 4
                            // tool rows gives 34.
                            responsescholasticMasterBO.RecordCount = set.Tables[0].Rows.Count + set.Tables[1].Rows.Count;
                        }
                        else
                        {
                            responsescholasticMasterBO.responseCode = "0";
                            responsescholasticMasterBO.responseMessage = "Record not found";
                            responsescholasticMasterBO.RecordCount = 0;
                        }

                    }
                    else
                    {
                        // An empty first table ends the call with code "0", whatever the second
                        // table holds.
                        responsescholasticMasterBO = new ResponsescholasticMasterBO();
                        responsescholasticMasterBO.responseCode = "0";
                        responsescholasticMasterBO.responseMessage = "Returning value is null";
                        responsescholasticMasterBO.responseObject = null;
                        return responsescholasticMasterBO;
                    }
                }
                else
                {
                    // On the "eval6" path the second table's rows are not mapped into any list.
                    if (set.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow ds in set.Tables[0].Rows)
                        {
                            // Here Action is always "eval6", so the ternary yields "" and the
                            // AssignExamToolId column is never read, even if the procedure omits
                            // it.
                            objAllCompilelist.Add(new AllCompileList
                            {
                                BranchId = Convert.ToString(ds["BranchId"]),
                                StudentId = Convert.ToString(ds["StudentMasterId"]),
                                StudentName = Convert.ToString(ds["StudentName"]),
                                AdmissionNumber = Convert.ToString(ds["AdmissionNumber"]),
                                FatherName = Convert.ToString(ds["FatherName"]),
                                MotherName = Convert.ToString(ds["MotherName"]),
                                RollNo = Convert.ToString(ds["RollNo"]),
                                ClassId = Convert.ToString(ds["ClassId"]),
                                ClassName = Convert.ToString(ds["ClassName"]),
                                SectionId = Convert.ToString(ds["SectionId"]),
                                SectionName = Convert.ToString(ds["SectionName"]),
                                ExamId = Convert.ToString(ds["ExamId"]),
                                ExamName = Convert.ToString(ds["ExamName"]),
                                ExamCategory = Convert.ToString(ds["ExamCategory"]),
                                ExamToolId = Convert.ToString(ds["ExamToolId"]),
                                ExamToolName = Convert.ToString(ds["ExamToolName"]),
                                MarksObtain = Convert.ToString(ds["Marks"]),
                                AssignExamToolId = (objscholasticMasterBO.Action == "eval6" ? "" : Convert.ToString(ds["AssignExamToolId"]))
                            });
                        }
                        // The wrapper carries only AllCompileList, and AllCompileToollist is left
                        // unset on this path.
                        List<scholasticMasterBO> detail = new List<scholasticMasterBO>();
                        detail.Add(new scholasticMasterBO
                        {
                            AllCompileList = objAllCompilelist
                        });
                        responsescholasticMasterBO = new ResponsescholasticMasterBO();
                        responsescholasticMasterBO.responseObject = detail;
                        if (set.Tables.Count > 0)
                        {
                            responsescholasticMasterBO.responseCode = "1";
                            responsescholasticMasterBO.responseMessage = "Show Record";
                            // The sum still reads Tables[1], so the second result set is touched
                            // here even though its rows are not mapped.
                            responsescholasticMasterBO.RecordCount = set.Tables[0].Rows.Count + set.Tables[1].Rows.Count;
                        }
                        else
                        {
                            responsescholasticMasterBO.responseCode = "0";
                            responsescholasticMasterBO.responseMessage = "Record not found";
                            responsescholasticMasterBO.RecordCount = 0;
                        }
                    }
                    else
                    {
                        // Same early return as the other path when the first table is empty.
                        responsescholasticMasterBO = new ResponsescholasticMasterBO();
                        responsescholasticMasterBO.responseCode = "0";
                        responsescholasticMasterBO.responseMessage = "Returning value is null";
                        responsescholasticMasterBO.responseObject = null;
                        return responsescholasticMasterBO;
                    }

                }
               
            }
            catch (Exception ex)
            {
                responsescholasticMasterBO = new ResponsescholasticMasterBO();
                responsescholasticMasterBO.responseCode = "0";
                responsescholasticMasterBO.responseMessage = ex.Message;
                responsescholasticMasterBO.responseObject = null;
                return responsescholasticMasterBO;
            }
            // Returned after either path has set a code "1" response.
            return responsescholasticMasterBO;
        }

        
        /// <summary>
        /// Runs ReportCard.GetAttributesMarksEntry for one school, branch, class, section and exam.
        /// It returns the student table and the assigned-tools table as two JSON strings on a
        /// single scholasticMasterBO.
        /// </summary>
        public ResponsescholasticMasterBO GetAttributesMarksEntry(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO responsescholasticMasterBO = null;
            try
            {
                // Both strings start empty and stay empty when their table has no rows, so an
                // empty table reads as "" rather than "[]".
                string dt = string.Empty, dt1 = string.Empty;
                Hashtable settings = (Hashtable)HttpContext.Current.Application["Setting"];
                string connectionString = (string)settings["ConnectionString"];
                CommandExecutor commandExecutor = new CommandExecutor(connectionString, true);
                DataSet set = new DataSet();
                // The first table is the student list and the second the assigned tools. The names
                // follow the result-set order.
                string[] tableNames = { "StudentList", "AssignedToolsList" };
                SpParameters param = new SpParameters(RdbmsType.SqlServer);
               
                param.Add("@SchoolId", DbType.Int32, objscholasticMasterBO.SchoolId, ParameterDirection.Input);
                param.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                param.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                param.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                param.Add("@ExamId", DbType.Int64, objscholasticMasterBO.ExamId, ParameterDirection.Input);
                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // This procedure lives in the ReportCard schema, not examptc like the other two.
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard" + ".GetAttributesMarksEntry", set, tableNames, param);
                string outputCode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string outputMessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));
                // This method returns its data as JSON strings and never fills these lists.
                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList = new List<ScholasticStudentsMarksList>();
                List<ScholasticAssignedToolsList> objScholasticAssignedToolsList = new List<ScholasticAssignedToolsList>();
                if (set != null)
                {
                    if (set.Tables[0].Rows.Count > 0)
                    {
                        dt = JsonConvert.SerializeObject(set.Tables[0]);
                    }
                    // The second table is serialized independently of the first, so tool data is
                    // kept even when no students came back.
                    if (set.Tables[1].Rows.Count > 0)
                    {
                        dt1 = JsonConvert.SerializeObject(set.Tables[1]);
                    }
                    List<scholasticMasterBO> detail = new List<scholasticMasterBO>();
                    // dtasstring carries the student rows and dtasstring1 the tool rows.
                    detail.Add(new scholasticMasterBO
                    {
                        dtasstring = dt, dtasstring1 = dt1

                    });
                    responsescholasticMasterBO = new ResponsescholasticMasterBO();
                    responsescholasticMasterBO.responseObject = detail;
                    // Only the student table decides the code. With no students but some tools,
                    // the code is "0" and RecordCount is 0, yet dtasstring1 still holds the tool
                    // JSON.
                    if (set.Tables[0].Rows.Count > 0)
                    {
                        responsescholasticMasterBO.responseCode = "1";
                        responsescholasticMasterBO.responseMessage = "Show Record";
                        // Counts rows from both tables. For example, 25 students and 6 tools gives
                        // 31.
                        responsescholasticMasterBO.RecordCount = set.Tables[0].Rows.Count + set.Tables[1].Rows.Count;
                    }
                    else
                    {
                        responsescholasticMasterBO.responseCode = "0";
                        responsescholasticMasterBO.responseMessage = "Record not found";
                        responsescholasticMasterBO.RecordCount = 0;
                    }

                }
                else
                {
                    responsescholasticMasterBO = new ResponsescholasticMasterBO();
                    responsescholasticMasterBO.responseCode = "0";
                    responsescholasticMasterBO.responseMessage = "Returning value is null";
                    responsescholasticMasterBO.responseObject = null;
                    return responsescholasticMasterBO;
                }
            }
            catch (Exception ex)
            {
                responsescholasticMasterBO = new ResponsescholasticMasterBO();
                responsescholasticMasterBO.responseCode = "0";
                responsescholasticMasterBO.responseMessage = ex.Message;
                responsescholasticMasterBO.responseObject = null;
                return responsescholasticMasterBO;
            }

            // Reached after the success path has built the response.
            return responsescholasticMasterBO;
        }
    }
}
