/*
 * Serves the marks-entry screens for the other scholastic tools and the subject-total compile
 * list. Each method runs one stored procedure with class, exam and related ids taken from a
 * scholasticMasterBO. GetOtherDetailsForMarksEntryToolWise returns students with their marks for
 * one exam tool, together with the tools assigned to the class. GetOtherDetailsToolsForDropDown
 * returns only the tool list, and GetCompileListforSubjectTotal hands back four result tables as
 * JSON strings. Each method takes its connection string from the current request's "Setting"
 * hashtable, and any exception becomes a response with code "0" and the exception message.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.Reportcard.BO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using dal;
using Newtonsoft.Json;

namespace BusinessLayer.Reportcard.API
{
    public partial class scholasticMaster
    {
        /// <summary>
        /// Runs ReportCard.GetOtherMarksEntryDetailsToolWise with branch, session, class, section,
        /// exam and exam tool. It expects two result tables: students with marks first, assigned
        /// tools second.
        /// </summary>
        public ResponsescholasticMasterBO GetOtherDetailsForMarksEntryToolWise(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO objResponse = null;
            try
            {
                var _settings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor _exeCom = new CommandExecutor((string)_settings["ConnectionString"], true);
                DataSet objDataSet = new DataSet();
                // These names go to ExecuteDataSet, but the results are read below only by index,
                // 0 for students and 1 for tools.
                string[] TableName = new string[] { "StudentList", "AssignedToolsList" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objscholasticMasterBO.Action, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@Session", DbType.String, objscholasticMasterBO.Session, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                // ExamId and ExamToolId go out as Int64, while the rows are read back with
                // Convert.ToInt32. That call throws OverflowException for an id above
                // Int32.MaxValue, and the catch then returns code "0".
                objSpParameters.Add("@ExamId", DbType.Int64, objscholasticMasterBO.ExamId, ParameterDirection.Input);
                objSpParameters.Add("@ExamToolId", DbType.Int64, objscholasticMasterBO.ExamToolId, ParameterDirection.Input);

                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                _exeCom.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetOtherMarksEntryDetailsToolWise", objDataSet, TableName, objSpParameters);
                var code = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                var message = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList = new List<ScholasticStudentsMarksList>();
                List<ScholasticAssignedToolsList> objScholasticAssignedToolsList = new List<ScholasticAssignedToolsList>();

                if (objDataSet != null)
                {


                    if (objDataSet.Tables[0].Rows.Count > 0)
                    {

                        // Each student row carries its class, section, exam and tool along with
                        // MarksObtain, the entering staff and UpdatedOn as text. A DBNull in any
                        // Convert.ToInt32 column, such as CreatedBy, fails the whole call, while
                        // DBNull text columns become empty strings.
                        foreach (DataRow dr in objDataSet.Tables[0].Rows)
                        {

                            objScholasticStudentsMarksList.Add(new ScholasticStudentsMarksList
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                ExamName = Convert.ToString(dr["ExamName"]),
                                ExamId = Convert.ToInt32(dr["ExamId"]),
                                ExamToolName = Convert.ToString(dr["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(dr["ExamToolId"]),
                                AssignExamToolId = Convert.ToInt32(dr["AssignExamToolId"]),
                                MarksObtain = Convert.ToString(dr["MarksObtain"]),
                                CreatedBy = Convert.ToInt32(dr["CreatedBy"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                UpdatedOn = Convert.ToString(dr["UpdatedOn"]),



                            });
                        }
                    }

                    // Tables[1] is read even when the student table is empty, so the procedure
                    // must return the second result set every time or this line throws into the
                    // catch.
                    if (objDataSet.Tables[1].Rows.Count > 0)
                    {

                        foreach (DataRow dr in objDataSet.Tables[1].Rows)
                        {

                            objScholasticAssignedToolsList.Add(new ScholasticAssignedToolsList
                            {
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                ExamName = Convert.ToString(dr["ExamName"]),
                                ExamId = Convert.ToInt32(dr["ExamId"]),
                                ExamToolName = Convert.ToString(dr["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(dr["ExamToolId"]),
                                AssignExamToolId = Convert.ToInt32(dr["AssignExamToolId"]),

                            });
                        }

                    }






                    List<scholasticMasterBO> objResposeEvent = new List<scholasticMasterBO>();
                    // The caller gets a one-item list whose single scholasticMasterBO carries both
                    // the student list and the tool list.
                    objResposeEvent.Add(new scholasticMasterBO
                    {
                        ScholasticStudentsMarksList = objScholasticStudentsMarksList,
                        ScholasticAssignedToolsList = objScholasticAssignedToolsList
                    });

                    objResponse = new ResponsescholasticMasterBO();
                    objResponse.responseObject = objResposeEvent;

                    // The result depends only on the student table. With student rows the code is
                    // "1" and RecordCount adds both tables, e.g. 40 students and 3 tools give 43.
                    // With no student rows the code is "0" and RecordCount is 0, even though the
                    // tools list is still attached.
                    if (objDataSet.Tables[0].Rows.Count > 0)
                    {
                        objResponse.responseCode = "1";
                        objResponse.responseMessage = "Show Record";
                        objResponse.RecordCount = objDataSet.Tables[0].Rows.Count + objDataSet.Tables[1].Rows.Count;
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
                    // This branch and the catch return responseObject as null, unlike the
                    // empty-result case above, which still returns both lists.
                    objResponse = new ResponsescholasticMasterBO();
                    objResponse.responseCode = "0";
                    objResponse.responseMessage = "Returning value is null";
                    objResponse.responseObject = null;
                    return objResponse;
                }
            }
            catch (Exception ex)
            {
                objResponse = new ResponsescholasticMasterBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }

            return objResponse;
        }
        /// <summary>
        /// Runs ReportCard.GetOtherMarksEntryToolsForDropDown for a branch, class and exam and
        /// returns the tools as a ResponseClass. Only ExamToolId, ExamId and their names are
        /// mapped; AssignExamToolId and ClassId stay at their defaults.
        /// </summary>
        public ResponseClass<ScholasticAssignedToolsList> GetOtherDetailsToolsForDropDown(scholasticMasterBO objscholasticMasterBO)
        {
            try
            {
                var _settings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor _exeCom = new CommandExecutor((string)_settings["ConnectionString"], true);
                DataSet objDataSet = new DataSet();
                string[] TableName = new string[] { "AssignedToolsList" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objscholasticMasterBO.Action, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@ExamId", DbType.Int64, objscholasticMasterBO.ExamId, ParameterDirection.Input);

                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                _exeCom.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetOtherMarksEntryToolsForDropDown", objDataSet, TableName, objSpParameters);
                var Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                var Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<ScholasticAssignedToolsList> objscholasticMasterBOList = new List<ScholasticAssignedToolsList>();


                if (objDataSet != null)
                {

                    if (objDataSet.Tables[0].Rows.Count > 0)
                    {

                        foreach (DataRow dr in objDataSet.Tables[0].Rows)
                        {

                            objscholasticMasterBOList.Add(new ScholasticAssignedToolsList
                            {
                                ExamToolId = Convert.ToInt32(dr["ExamToolId"]),
                                ExamId = Convert.ToInt32(dr["ExamId"]),
                                ExamToolName = Convert.ToString(dr["ExamToolName"]),
                                ExamName = Convert.ToString(dr["ExamName"]),

                            });
                        }

                    }
                    // With rows, the count and list go back with the procedure's own message and
                    // code. With none, the list is null rather than empty, so callers have to
                    // check for null.
                    if (objDataSet.Tables[0].Rows.Count > 0)
                    {
                        return new ResponseClass<ScholasticAssignedToolsList>(Rmessage, Rcode, objDataSet.Tables[0].Rows.Count, objscholasticMasterBOList);

                    }
                    else
                    {

                        return new ResponseClass<ScholasticAssignedToolsList>(Rmessage, Rcode, 0, null);
                    }

                }
                else
                {
                    // This branch and the catch both return code "0" with a null list, and the
                    // message names the cause.
                    return new ResponseClass<ScholasticAssignedToolsList>("No Data Found", "0", 0, null);

                }
            }
            catch (Exception Ex)
            {
                return new ResponseClass<ScholasticAssignedToolsList>(Ex.Message, "0", 0, null);
            }

        }
        /// <summary>
        /// Runs ReportCard.GetCompileListforSubjectTotal for a branch, class, section and exam. It
        /// returns the four result tables listed in TableName as JSON text for the caller to parse.
        /// </summary>
        public ResponseClass<scholasticMasterBO> GetCompileListforSubjectTotal(scholasticMasterBO objscholasticMasterBO)
        {
            // These hold the JSON of tables 0 to 3 and stay empty strings unless table 0 has rows.
            string dt = string.Empty;
            string dt1 = string.Empty;
            string dt2 = string.Empty;
            string dt3 = string.Empty;
            try
            {
                var _settings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor _exeCom = new CommandExecutor((string)_settings["ConnectionString"], true);
                DataSet objDataSet = new DataSet();
                string[] TableName = new string[] { "ListData", "Students", "Subjects", "Tools" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objscholasticMasterBO.Action, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                objSpParameters.Add("@ExamId", DbType.Int64, objscholasticMasterBO.ExamId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                _exeCom.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetCompileListforSubjectTotal", objDataSet, TableName, objSpParameters);
                var Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                var Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<scholasticMasterBO> objscholasticMasterBOList = new List<scholasticMasterBO>();
                if (objDataSet != null)
                {
                    // Tables 1 to 3 are touched only when table 0 has rows, and then all four
                    // result sets must be present or the index throws into the catch. Json.NET
                    // writes each DataTable as an array of objects keyed by column name, e.g. a
                    // two-row table becomes [{...},{...}].
                    if (objDataSet.Tables[0].Rows.Count > 0)
                    {
                        dt = JsonConvert.SerializeObject(objDataSet.Tables[0]);
                        dt1 = JsonConvert.SerializeObject(objDataSet.Tables[1]);
                        dt2 = JsonConvert.SerializeObject(objDataSet.Tables[2]);
                        dt3 = JsonConvert.SerializeObject(objDataSet.Tables[3]);



                        // The list gets one scholasticMasterBO whose dtasstring through
                        // dtasstring3 carry tables 0 to 3 in that order.
                        objscholasticMasterBOList.Add(new scholasticMasterBO { dtasstring = dt, dtasstring1 = dt1, dtasstring2 = dt2, dtasstring3 = dt3 });
                    }
                }

                // RecordCount is always 0 here. Callers can tell data from no data by whether the
                // list has an item, since it is empty but not null when table 0 had no rows.
                return new ResponseClass<scholasticMasterBO>(Rmessage, Rcode, 0, objscholasticMasterBOList);
            }
            catch (Exception ex)
            {
                // The initializer runs after the constructor and sets responseCode,
                // responseMessage and responseObject itself, so the caller sees the exception
                // message.
                return new ResponseClass<scholasticMasterBO>("", "0", 0, null)
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null,
                };
            }
        }

    }
}
