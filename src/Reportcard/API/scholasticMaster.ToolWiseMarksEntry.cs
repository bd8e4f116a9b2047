/*
 * Loads data for tool-wise marks entry screens in the report card module by calling SQL Server
 * stored procedures and mapping their result sets into business objects. Each method builds its
 * own command executor from the connection string in the application-wide "Setting" hashtable. It
 * sends filter values from the incoming scholasticMasterBO as input parameters, along with @Rcode
 * and @Rmessage as output parameters, and fills a DataSet. Rows of the first result set become
 * student mark rows or tool rows, and a second result set, where read, becomes the list of tools
 * assigned to the exam. Every method catches all exceptions and reports them as response code "0"
 * with the exception message instead of throwing. The methods share no state and can be called in
 * any order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

namespace BusinessLayer.Reportcard.API
{
    public partial class scholasticMaster
    {
        /// <summary>
        /// Returns one scholasticMasterBO that holds the students' marks for one exam tool of a
        /// class section and the tools assigned to that exam, read from two result sets of one
        /// procedure call. Success depends only on the student set. With 30 student rows and 4 tool
        /// rows the count is 30. With no student rows the caller gets "Record not found" and a null
        /// list, even if tools came back.
        /// </summary>
        public CommonClass.ResponseClass<BO.scholasticMasterBO> GetCoScholasticDetailsForMarksEntryToolWise(BO.scholasticMasterBO objscholasticMasterBO)
        {
            try
            {
                // The settings hashtable lives in application state, so this needs an active HTTP
                // request; outside one HttpContext.Current is null and the resulting exception is
                // caught below.
                Hashtable ht = (Hashtable)HttpContext.Current.Application["Setting"];
                // A new executor is built on every call from the configured connection string; no
                // executor is shared between the methods here.
                dal.CommandExecutor cs = new dal.CommandExecutor((string)ht["ConnectionString"], true);
                DataSet GetObjectDS = new DataSet();
                string[] tableNames = new string[] { "StudentList", "AssignedToolsList" };
                dal.SpParameters spParam = new dal.SpParameters(dal.RdbmsType.SqlServer);
                // Every filter value is taken from the incoming object as is; nothing is validated
                // here, so zero or default IDs reach the procedure unchanged.
                spParam.Add("@Action", DbType.String, objscholasticMasterBO.Action, ParameterDirection.Input);
                spParam.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                spParam.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                spParam.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                spParam.Add("@ExamId", DbType.Int64, objscholasticMasterBO.ExamId, ParameterDirection.Input);
                // ExamId and ExamToolId are sent as Int64, but the mapping below reads them back
                // with Convert.ToInt32, so IDs above Int32.MaxValue raise an OverflowException
                // that ends in the catch block.
                spParam.Add("@ExamToolId", DbType.Int64, objscholasticMasterBO.ExamToolId, ParameterDirection.Input);
                // The two output parameters start as 0 and an empty string and are read back only
                // after the procedure has run; @Rcode is Int16 but is handled as a string from
                // then on.
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Result sets are read back by position, Tables[0] for students and Tables[1] for
                // tools, so the procedure must return them in that order.
                cs.ExecuteDataSet(CommandType.StoredProcedure, "[ReportCard].[GetCoScholasticDetailsForMarksEntryToolWise]", GetObjectDS, tableNames, spParam);
                // Convert.ToString turns a null or DBNull output value into an empty string rather
                // than throwing.
                string responseCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage"));

                List<BO.ScholasticStudentsMarksList> objScholasticStudentsMarksList = new List<BO.ScholasticStudentsMarksList>();
                List<BO.ScholasticAssignedToolsList> objScholasticAssignedToolsList = new List<BO.ScholasticAssignedToolsList>();
                if (GetObjectDS != null)
                {
                    // An empty student set leaves the list empty; the list is still built because
                    // the later count check decides which response is returned.
                    if (GetObjectDS.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in GetObjectDS.Tables[0].Rows)
                        {
                            // Each column is converted on its own. Convert.ToInt32 throws on
                            // DBNull, so a NULL in any ID column, including CreatedBy, fails the
                            // whole call. NULL text columns such as MarksObtain or UpdatedOn
                            // become empty strings.
                            objScholasticStudentsMarksList.Add(new BO.ScholasticStudentsMarksList
                            {
                                StudentId = Convert.ToInt32(row["StudentId"]),
                                StudentName = Convert.ToString(row["StudentName"]),
                                AdmissionNumber = Convert.ToString(row["AdmissionNumber"]),
                                FatherName = Convert.ToString(row["FatherName"]),
                                RollNo = Convert.ToString(row["RollNo"]),
                                ClassId = Convert.ToInt32(row["ClassId"]),
                                ClassName = Convert.ToString(row["ClassName"]),
                                SectionId = Convert.ToInt32(row["SectionId"]),
                                SectionName = Convert.ToString(row["SectionName"]),
                                ExamName = Convert.ToString(row["ExamName"]),
                                ExamId = Convert.ToInt32(row["ExamId"]),
                                ExamToolName = Convert.ToString(row["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(row["ExamToolId"]),
                                AssignExamToolId = Convert.ToInt32(row["AssignExamToolId"]),
                                MarksObtain = Convert.ToString(row["MarksObtain"]),
                                CreatedBy = Convert.ToInt32(row["CreatedBy"]),
                                StaffName = Convert.ToString(row["StaffName"]),
                                UpdatedOn = Convert.ToString(row["UpdatedOn"])


                            });
                        }
                    }
                    // Indexing Tables[1] requires a second result set; if the procedure returns
                    // only one, the indexer throws and the catch reports the exception message.
                    if (GetObjectDS.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow row in GetObjectDS.Tables[1].Rows)
                        {
                            // Tool rows carry only class, exam and tool identity, with no marks.
                            objScholasticAssignedToolsList.Add(new BO.ScholasticAssignedToolsList
                            {
                                ClassId = Convert.ToInt32(row["ClassId"]),
                                ExamName = Convert.ToString(row["ExamName"]),
                                ExamId = Convert.ToInt32(row["ExamId"]),
                                ExamToolName = Convert.ToString(row["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(row["ExamToolId"]),
                                AssignExamToolId = Convert.ToInt32(row["AssignExamToolId"])
                            });
                        }
                    }

                    // Both lists go into a single wrapper object, so callers read element 0 of the
                    // response list to get students and tools together.
                    List<BO.scholasticMasterBO> list = new List<BO.scholasticMasterBO>();
                    list.Add(new BO.scholasticMasterBO
                    {

                        ScholasticStudentsMarksList = objScholasticStudentsMarksList,
                        ScholasticAssignedToolsList = objScholasticAssignedToolsList
                    });

                    // The reported count is the student row count only; tool rows do not add to
                    // it.
                    if (GetObjectDS.Tables[0].Rows.Count > 0)
                    {
                        return new CommonClass.ResponseClass<BO.scholasticMasterBO>(responseMessage, responseCode, GetObjectDS.Tables[0].Rows.Count, list);
                    }
                    else
                    {
                        // This branch keeps the procedure's @Rcode but replaces its message, and
                        // it returns neither the tools list nor the empty student list.
                        return new CommonClass.ResponseClass<BO.scholasticMasterBO>("Record not found", responseCode, 0, null);
                    }


                }
                else
                {
                    // Code "0" with a fixed message marks the case where no DataSet is available.
                    return new CommonClass.ResponseClass<BO.scholasticMasterBO>("Returning value is null", "0", 0, null);
                }
            }
            catch (Exception ex)
            {
                // Any exception becomes code "0" with the exception text and no data, whether it
                // comes from the settings lookup, the database call, a missing column or a failed
                // conversion. Callers must therefore check the code rather than catch exceptions.
                return new CommonClass.ResponseClass<BO.scholasticMasterBO>(ex.Message, "0", 0, null);
            }

        }

        /// <summary>
        /// Lists the scholastic tools assigned to one exam and subject in a class, including each
        /// tool's assigned maximum marks. The tools come from a single result set and are returned
        /// wrapped in one scholasticMasterBO.
        /// </summary>
        public CommonClass.ResponseClass<BO.scholasticMasterBO> GetExamAndSubjectWiseScholasticTools(BO.scholasticMasterBO objscholasticMasterBO)
        {
            try
            {
                Hashtable ht = (Hashtable)HttpContext.Current.Application["Setting"];
                dal.CommandExecutor cs = new dal.CommandExecutor((string)ht["ConnectionString"], true);
                DataSet GetObjectDS = new DataSet();
                string[] tableNames = new string[] { "AssignedToolsList" };
                dal.SpParameters spParam = new dal.SpParameters(dal.RdbmsType.SqlServer);
                spParam.Add("@Action", DbType.String, objscholasticMasterBO.Action, ParameterDirection.Input);
                spParam.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                spParam.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                // Unlike the marks-entry methods, this one filters by SubjectId and sends no
                // section or tool, so the result is the tool setup rather than student marks.
                spParam.Add("@SubjectId", DbType.Int32, objscholasticMasterBO.SubjectId, ParameterDirection.Input);
                spParam.Add("@ExamId", DbType.Int64, objscholasticMasterBO.ExamId, ParameterDirection.Input);
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Only Tables[0] is read, matching the single name passed in tableNames.
                cs.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetExamAndSubjectWiseScholasticTools", GetObjectDS, tableNames, spParam);
                string responseCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage"));

                
                List<BO.ScholasticAssignedToolsList> objScholasticAssignedToolsList = new List<BO.ScholasticAssignedToolsList>();
                if (GetObjectDS != null)
                {
                    if (GetObjectDS.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in GetObjectDS.Tables[0].Rows)
                        {
                            // The AssignedMaxMarks column is stored in AssignedMaximumMarks as a
                            // string, so a NULL becomes an empty string, while a NULL in any ID
                            // column throws and is caught below.
                            objScholasticAssignedToolsList.Add(new BO.ScholasticAssignedToolsList
                            {
                                ClassId = Convert.ToInt32(row["ClassId"]),
                                SubjectName = Convert.ToString(row["SubjectName"]),
                                SubjectId = Convert.ToInt32(row["SubjectId"]),
                                ExamName = Convert.ToString(row["ExamName"]),
                                ExamId = Convert.ToInt32(row["ExamId"]),
                                ExamToolName = Convert.ToString(row["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(row["ExamToolId"]),
                                AssignExamToolId = Convert.ToInt32(row["AssignExamToolId"]),
                                AssignedMaximumMarks = Convert.ToString(row["AssignedMaxMarks"])
                            });
                        }
                    }
                    // The tool list is wrapped in one scholasticMasterBO even when empty, but the
                    // wrapper is returned only when rows exist.
                    List<BO.scholasticMasterBO> list = new List<BO.scholasticMasterBO>();
                    list.Add(new BO.scholasticMasterBO
                    {

                        ScholasticAssignedToolsList = objScholasticAssignedToolsList
                    });

                    // With 5 tool rows the response carries the procedure's message and code,
                    // count 5 and the one-element wrapper list. With none it reports "Record not
                    // found" and a null list.
                    if (GetObjectDS.Tables[0].Rows.Count > 0)
                    {
                        return new CommonClass.ResponseClass<BO.scholasticMasterBO>(responseMessage, responseCode, GetObjectDS.Tables[0].Rows.Count, list);
                    }
                    else
                    {
                        return new CommonClass.ResponseClass<BO.scholasticMasterBO>("Record not found", responseCode, 0, null);
                    }


                }
                else
                {
                    return new CommonClass.ResponseClass<BO.scholasticMasterBO>("Returning value is null", "0", 0, null);
                }
            }
            catch (Exception ex)
            {
                return new CommonClass.ResponseClass<BO.scholasticMasterBO>(ex.Message, "0", 0, null);
            }

        }

        /// <summary>
        /// Loads the students and assigned tools for discipline marks entry of one exam tool, also
        /// filtered by Session, and returns them as a ResponsescholasticMasterBO whose fields are
        /// set one by one. The response code and message are set here as fixed strings chosen from
        /// the student row count.
        /// </summary>
        public BO.ResponsescholasticMasterBO GetDisciplineDetailsForMarksEntryToolWise(BO.scholasticMasterBO objscholasticMasterBO)
        {
            // Stays null until one of the branches below builds the response; every path that
            // reaches the final return has assigned it.
            BO.ResponsescholasticMasterBO objscholastic = null;
            try
            {
                Hashtable ht = (Hashtable)HttpContext.Current.Application["Setting"];
                dal.CommandExecutor cs = new dal.CommandExecutor((string)ht["ConnectionString"], true);
                DataSet GetObjectDS = new DataSet();
                string[] tableNames = new string[] { "StudentList", "AssignedToolsList" };
                dal.SpParameters spParam = new dal.SpParameters(dal.RdbmsType.SqlServer);
                spParam.Add("@Action", DbType.String, objscholasticMasterBO.Action, ParameterDirection.Input);
                spParam.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                // Session is sent by this method and the grade-subjects method; the coscholastic
                // method does not send it.
                spParam.Add("@Session", DbType.String, objscholasticMasterBO.Session, ParameterDirection.Input);
                spParam.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                spParam.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                spParam.Add("@ExamId", DbType.Int64, objscholasticMasterBO.ExamId, ParameterDirection.Input);
                // ExamToolId is declared as Int32 here, whereas the other methods declare it as
                // Int64.
                spParam.Add("@ExamToolId", DbType.Int32, objscholasticMasterBO.ExamToolId, ParameterDirection.Input);
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Tables[0] and Tables[1] are again read by position, so the procedure's
                // result-set order must be students first, then tools.
                cs.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetDisciplineMarksEntryDetailsToolWise", GetObjectDS, tableNames, spParam);
                string responseCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage"));

                List<BO.ScholasticStudentsMarksList> objScholasticStudentsMarksList = new List<BO.ScholasticStudentsMarksList>();
                List<BO.ScholasticAssignedToolsList> objScholasticAssignedToolsList = new List<BO.ScholasticAssignedToolsList>();
                if (GetObjectDS != null)
                {
                    if (GetObjectDS.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in GetObjectDS.Tables[0].Rows)
                        {
                            // Same mapping as the coscholastic method but without CreatedBy,
                            // StaffName and UpdatedOn, so those columns are not read from this
                            // result set.
                            objScholasticStudentsMarksList.Add(new BO.ScholasticStudentsMarksList
                            {
                                StudentId = Convert.ToInt32(row["StudentId"]),
                                StudentName = Convert.ToString(row["StudentName"]),
                                AdmissionNumber = Convert.ToString(row["AdmissionNumber"]),
                                FatherName = Convert.ToString(row["FatherName"]),
                                RollNo = Convert.ToString(row["RollNo"]),
                                ClassId = Convert.ToInt32(row["ClassId"]),
                                ClassName = Convert.ToString(row["ClassName"]),
                                SectionId = Convert.ToInt32(row["SectionId"]),
                                SectionName = Convert.ToString(row["SectionName"]),
                                ExamName = Convert.ToString(row["ExamName"]),
                                ExamId = Convert.ToInt32(row["ExamId"]),
                                ExamToolName = Convert.ToString(row["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(row["ExamToolId"]),
                                AssignExamToolId = Convert.ToInt32(row["AssignExamToolId"]),
                                MarksObtain = Convert.ToString(row["MarksObtain"])


                            });
                        }
                    }
                    if (GetObjectDS.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow row in GetObjectDS.Tables[1].Rows)
                        {
                            objScholasticAssignedToolsList.Add(new BO.ScholasticAssignedToolsList
                            {
                                ClassId = Convert.ToInt32(row["ClassId"]),
                                ExamName = Convert.ToString(row["ExamName"]),
                                ExamId = Convert.ToInt32(row["ExamId"]),
                                ExamToolName = Convert.ToString(row["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(row["ExamToolId"]),
                                AssignExamToolId = Convert.ToInt32(row["AssignExamToolId"])
                            });
                        }
                    }

                    List<BO.scholasticMasterBO> list = new List<BO.scholasticMasterBO>();
                    list.Add(new BO.scholasticMasterBO
                    {

                        ScholasticStudentsMarksList = objScholasticStudentsMarksList,
                        ScholasticAssignedToolsList = objScholasticAssignedToolsList
                    });

                    // The wrapper list is attached before the count check, so even the "Record not
                    // found" response carries it, with an empty student list and whatever tool
                    // rows came back.
                    objscholastic = new BO.ResponsescholasticMasterBO();
                    objscholastic.responseObject = list;

                    if (GetObjectDS.Tables[0].Rows.Count > 0)
                    {
                        // Code "1" and "Show Record" mark success whenever at least one student
                        // row exists.
                        objscholastic.responseCode = "1";
                        objscholastic.responseMessage = "Show Record";
                        // RecordCount here adds both result sets: 30 students and 4 tools give 34,
                        // where the coscholastic method would report 30.
                        objscholastic.RecordCount = GetObjectDS.Tables[0].Rows.Count + GetObjectDS.Tables[1].Rows.Count;
                    }
                    else
                    {
                        // With no students the code is "0" and RecordCount is 0, even when tool
                        // rows exist.
                        objscholastic.responseCode = "0";
                        objscholastic.responseMessage = "Record not found";
                        objscholastic.RecordCount = 0;
                    }
                }
                else
                {
                    objscholastic = new BO.ResponsescholasticMasterBO();
                    objscholastic.responseCode = "0";
                    objscholastic.responseMessage = "Returning value is null";
                    objscholastic.responseObject = null;
                    return objscholastic;
                }
            }
            catch (Exception ex)
            {
                objscholastic = new BO.ResponsescholasticMasterBO();
                objscholastic.responseCode = "0";
                objscholastic.responseMessage = ex.Message;
                objscholastic.responseObject = null;
                // Errors come back as code "0" with the exception message and a null
                // responseObject; RecordCount is not assigned on this path.
                return objscholastic;
            }

            // Reached only from the non-null DataSet branch, which has already filled
            // objscholastic.
            return objscholastic;
        }

        /// <summary>
        /// Returns students and assigned tools for grade-subject marks entry of one exam tool. It
        /// uses the same parameters as the discipline method, except that ExamToolId is declared as
        /// Int64, and the same response shape and counting rules.
        /// </summary>
        public BO.ResponsescholasticMasterBO GetGradeSubjectsForMarksEntryToolWise(BO.scholasticMasterBO objscholasticMasterBO)
        {
            BO.ResponsescholasticMasterBO objscholastic = null;
            try
            {
                Hashtable ht = (Hashtable)HttpContext.Current.Application["Setting"];
                dal.CommandExecutor cs = new dal.CommandExecutor((string)ht["ConnectionString"], true);
                DataSet GetObjectDS = new DataSet();
                string[] tableNames = new string[] { "StudentList", "AssignedToolsList" };
                dal.SpParameters spParam = new dal.SpParameters(dal.RdbmsType.SqlServer);
                spParam.Add("@Action", DbType.String, objscholasticMasterBO.Action, ParameterDirection.Input);
                spParam.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                spParam.Add("@Session", DbType.String, objscholasticMasterBO.Session, ParameterDirection.Input);
                spParam.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                spParam.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                spParam.Add("@ExamId", DbType.Int64, objscholasticMasterBO.ExamId, ParameterDirection.Input);
                spParam.Add("@ExamToolId", DbType.Int64, objscholasticMasterBO.ExamToolId, ParameterDirection.Input);
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Tables[0] becomes student mark rows and Tables[1] tool rows; if the second
                // result set is missing, the indexer throws and the error is reported through the
                // catch.
                cs.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetGradeSubjectsForMarksEntryToolWise", GetObjectDS, tableNames, spParam);
                string responseCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage"));

                List<BO.ScholasticStudentsMarksList> objScholasticStudentsMarksList = new List<BO.ScholasticStudentsMarksList>();
                List<BO.ScholasticAssignedToolsList> objScholasticAssignedToolsList = new List<BO.ScholasticAssignedToolsList>();
                if (GetObjectDS != null)
                {
                    if (GetObjectDS.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in GetObjectDS.Tables[0].Rows)
                        {
                            // MarksObtain is kept as a string, so a NULL mark arrives as an empty
                            // string and a non-numeric grade passes through unchanged.
                            objScholasticStudentsMarksList.Add(new BO.ScholasticStudentsMarksList
                            {
                                StudentId = Convert.ToInt32(row["StudentId"]),
                                StudentName = Convert.ToString(row["StudentName"]),
                                AdmissionNumber = Convert.ToString(row["AdmissionNumber"]),
                                FatherName = Convert.ToString(row["FatherName"]),
                                RollNo = Convert.ToString(row["RollNo"]),
                                ClassId = Convert.ToInt32(row["ClassId"]),
                                ClassName = Convert.ToString(row["ClassName"]),
                                SectionId = Convert.ToInt32(row["SectionId"]),
                                SectionName = Convert.ToString(row["SectionName"]),
                                ExamName = Convert.ToString(row["ExamName"]),
                                ExamId = Convert.ToInt32(row["ExamId"]),
                                ExamToolName = Convert.ToString(row["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(row["ExamToolId"]),
                                AssignExamToolId = Convert.ToInt32(row["AssignExamToolId"]),
                                MarksObtain = Convert.ToString(row["MarksObtain"])


                            });
                        }
                    }
                    if (GetObjectDS.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow row in GetObjectDS.Tables[1].Rows)
                        {
                            objScholasticAssignedToolsList.Add(new BO.ScholasticAssignedToolsList
                            {
                                ClassId = Convert.ToInt32(row["ClassId"]),
                                ExamName = Convert.ToString(row["ExamName"]),
                                ExamId = Convert.ToInt32(row["ExamId"]),
                                ExamToolName = Convert.ToString(row["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(row["ExamToolId"]),
                                AssignExamToolId = Convert.ToInt32(row["AssignExamToolId"])
                            });
                        }
                    }

                    List<BO.scholasticMasterBO> list = new List<BO.scholasticMasterBO>();
                    list.Add(new BO.scholasticMasterBO
                    {

                        ScholasticStudentsMarksList = objScholasticStudentsMarksList,
                        ScholasticAssignedToolsList = objScholasticAssignedToolsList
                    });

                    // As in the discipline method, the response object is attached before success
                    // is decided, so an empty student set still returns the tools.
                    objscholastic = new BO.ResponsescholasticMasterBO();
                    objscholastic.responseObject = list;

                    if (GetObjectDS.Tables[0].Rows.Count > 0)
                    {
                        objscholastic.responseCode = "1";
                        objscholastic.responseMessage = "Show Record";
                        // The record count sums students and tools; for example, 25 student rows
                        // plus 3 tool rows give 28.
                        objscholastic.RecordCount = GetObjectDS.Tables[0].Rows.Count + GetObjectDS.Tables[1].Rows.Count;
                    }
                    else
                    {
                        objscholastic.responseCode = "0";
                        objscholastic.responseMessage = "Record not found";
                        objscholastic.RecordCount = 0;
                    }
                }
                else
                {
                    objscholastic = new BO.ResponsescholasticMasterBO();
                    objscholastic.responseCode = "0";
                    objscholastic.responseMessage = "Returning value is null";
                    objscholastic.responseObject = null;
                    return objscholastic;
                }
            }
            catch (Exception ex)
            {
                objscholastic = new BO.ResponsescholasticMasterBO();
                objscholastic.responseCode = "0";
                objscholastic.responseMessage = ex.Message;
                objscholastic.responseObject = null;
                return objscholastic;
            }

            return objscholastic;
        }

        /// <summary>
        /// Returns a flat list of tools for one class and exam, holding only tool and exam IDs and
        /// names, as a ResponseClass of ScholasticAssignedToolsList rather than a wrapped
        /// scholasticMasterBO.
        /// </summary>
        public CommonClass.ResponseClass<BO.ScholasticAssignedToolsList> GetGradeSubjectsToolsForDropDown(BO.scholasticMasterBO objscholasticMasterBO)
        {
            try
            {
                Hashtable ht = (Hashtable)HttpContext.Current.Application["Setting"];
                dal.CommandExecutor cs = new dal.CommandExecutor((string)ht["ConnectionString"], true);
                DataSet GetObjectDS = new DataSet();
                string[] tableNames = new string[] { "AssignedToolsList" };
                dal.SpParameters spParam = new dal.SpParameters(dal.RdbmsType.SqlServer);
                spParam.Add("@Action", DbType.String, objscholasticMasterBO.Action, ParameterDirection.Input);
                spParam.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                spParam.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                // No section, subject or tool filter is sent, so the tools come back for the whole
                // class and exam.
                spParam.Add("@ExamId", DbType.Int64, objscholasticMasterBO.ExamId, ParameterDirection.Input);
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cs.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetGradeSubjectsToolsForDropDown", GetObjectDS, tableNames, spParam);
                string responseCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage"));

                // Collects one entry per row of the single result set.
                List<BO.ScholasticAssignedToolsList> Isbnlist = new List<BO.ScholasticAssignedToolsList>();
                if (GetObjectDS != null)
                {
                    if (GetObjectDS.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in GetObjectDS.Tables[0].Rows)
                        {
                            
                                // Only four columns are mapped, and other fields of each entry
                                // keep their defaults. ExamId and ExamToolId go through
                                // Convert.ToInt32, so NULLs throw and are caught below.
                                Isbnlist.Add(new BO.ScholasticAssignedToolsList
                                {
                                    ExamToolId = Convert.ToInt32(row["ExamToolId"]),
                                    ExamId = Convert.ToInt32(row["ExamId"]),
                                    ExamToolName = Convert.ToString(row["ExamToolName"]),
                                    ExamName = Convert.ToString(row["ExamName"])
                                });
                            
                        }
                    }

                    if (GetObjectDS.Tables[0].Rows.Count > 0)
                    {
                        // With 6 rows the caller gets the procedure's own message and code, count
                        // 6 and the list.
                        return new CommonClass.ResponseClass<BO.ScholasticAssignedToolsList>(responseMessage, responseCode, GetObjectDS.Tables[0].Rows.Count, Isbnlist);
                    }
                    else {
                        // Unlike the other methods, the empty case passes the procedure's message
                        // through instead of "Record not found", still with a null list.
                        return new CommonClass.ResponseClass<BO.ScholasticAssignedToolsList>(responseMessage, responseCode, 0, null);
                    }
                }
                else
                {
                    // This branch reports the text "No Data Found" with code "0".
                    return new CommonClass.ResponseClass<BO.ScholasticAssignedToolsList>("No Data Found", "0",0, null);
                }

            }
            catch (Exception ex)
            {
                // Exceptions are reported as code "0" with their message and a null list.
                return new CommonClass.ResponseClass<BO.ScholasticAssignedToolsList>(ex.Message, "0", 0, null);
            }
        }

    }
}
