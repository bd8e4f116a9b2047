/*
 * Loads and saves co-scholastic, discipline and other marks for the report card by calling SQL
 * Server stored procedures in the ReportCard schema through CommandExecutor and SpParameters. The
 * three Get methods send the school, branch, session, class, section, exam and student filters and
 * read two result sets: student mark rows first, then the tools assigned to the exam. They wrap
 * both lists in a single scholasticMasterBO inside the reply. The three Save methods turn the
 * posted ScholasticMarksList into a numbered DataTable, send it as one structured parameter, and
 * pass the procedure's @Rcode and @Rmessage back as the reply's code and message.
 * GetDisciplineToolsForDropDown reads only the tool list for a class and exam. The methods share
 * no state, and each one catches any exception in its body and returns it as a reply with code "0"
 * and the exception message instead of throwing.
 */
using BusinessLayer.Reportcard.BO;
using BusinessLayer.CommonClass;
using System.Collections;
using System.Data;
using Newtonsoft.Json.Linq;
using System.Linq;
using System;
using System.Collections.Generic;
using dal;
using System.Net.Http;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using System.Web;
using System.ComponentModel.Design;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using BusinessLayer.Reportcard.API;

namespace BusinessLayer.Reportcard.API
{
    public partial class scholasticMaster
    {
        /// <summary>
        /// Fetches the co-scholastic mark-entry grid for the filters in objscholasticMasterBO. It
        /// pairs the student rows with the tool list, so the caller gets the existing marks and the
        /// tools that form the columns in one reply. Only the filter properties listed below are
        /// read from the argument.
        /// </summary>
        public ResponsescholasticMasterBO GetCoScholasticDetailsForMarksEntry(scholasticMasterBO objscholasticMasterBO)
        {
            // Each path below assigns a new reply before it returns, so callers never receive null
            // from this method.
            ResponsescholasticMasterBO vObj_ResponseBO = null;

            try
            {

                Hashtable htprocparam = new Hashtable();
                // The connection string comes from the "Setting" hashtable kept in application
                // state. HttpContext.Current is null outside an ASP.NET request, so calling this
                // method from a background thread fails here; the catch then returns code "0".
                CommandExecutor vObj_cmd = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);

                DataSet vObj_Ds = new DataSet();
                // These names label the result sets in the order the procedure returns them. The
                // code below reads them by position, Tables[0] for students and Tables[1] for
                // tools, so both orders must match.
                string[] tableNames = new string[] { "StudentList", "AssignedToolsList" };
                var @params = new SpParameters(RdbmsType.SqlServer);
                // Action is forwarded unchanged, so which variant of the query runs is decided by
                // the procedure and not by this method.
                @params.Add("@Action", DbType.String, objscholasticMasterBO.Action, ParameterDirection.Input);
                @params.Add("@SchoolId", DbType.Int32, objscholasticMasterBO.SchoolId, ParameterDirection.Input);
                @params.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                @params.Add("@Session", DbType.String, objscholasticMasterBO.Session, ParameterDirection.Input);
                @params.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                @params.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                // ExamId and StudentId are sent as Int64. The rows read back are converted with
                // Convert.ToInt32, which throws OverflowException for any id above Int32.MaxValue.
                @params.Add("@ExamId", DbType.Int64, objscholasticMasterBO.ExamId, ParameterDirection.Input);
                @params.Add("@StudentId", DbType.Int64, objscholasticMasterBO.StudentId, ParameterDirection.Input);

                // The output parameters get placeholder values of 0 and an empty string; the
                // procedure fills them during execution.
                @params.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                @params.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                vObj_cmd.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetCoScholasticDetailsForMarksEntry", vObj_Ds, tableNames, @params);

                string Rcode = Convert.ToString(@params.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(@params.GetOutputParamValue("@Rmessage"));


                // Both lists are created before the result sets are read, so a query that matches
                // nothing still returns empty lists rather than null ones.
                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList = new List<ScholasticStudentsMarksList>();
                List<ScholasticAssignedToolsList> objScholasticAssignedToolsList = new List<ScholasticAssignedToolsList>();

                if (vObj_Ds != null)
                {

                    // DataTableCollection throws IndexOutOfRangeException if the procedure returns
                    // fewer result sets than expected; the catch turns that into a code "0" reply.
                    if (vObj_Ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow DR in vObj_Ds.Tables[0].Rows)
                        {
                            // A NULL in an integer column makes Convert.ToInt32(DBNull.Value)
                            // throw InvalidCastException, which aborts the whole load. A NULL in a
                            // string column becomes an empty string, for example MarksObtain for a
                            // student with no mark yet.
                            objScholasticStudentsMarksList.Add(new ScholasticStudentsMarksList
                            {
                                StudentId = Convert.ToInt32(DR["StudentId"]),
                                StudentName = Convert.ToString(DR["StudentName"]),
                                AdmissionNumber = Convert.ToString(DR["AdmissionNumber"]),
                                FatherName = Convert.ToString(DR["FatherName"]),
                                RollNo = Convert.ToString(DR["RollNo"]),
                                ClassId = Convert.ToInt32(DR["ClassId"]),
                                ClassName = Convert.ToString(DR["ClassName"]),
                                SectionId = Convert.ToInt32(DR["SectionId"]),
                                SectionName = Convert.ToString(DR["SectionName"]),
                                ExamName = Convert.ToString(DR["ExamName"]),
                                ExamId = Convert.ToInt32(DR["ExamId"]),
                                ExamToolName = Convert.ToString(DR["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(DR["ExamToolId"]),
                                AssignExamToolId = Convert.ToInt32(DR["AssignExamToolId"]),
                                MarksObtain = Convert.ToString(DR["MarksObtain"]),
                                CreatedBy = Convert.ToInt32(DR["CreatedBy"]),
                                StaffName = Convert.ToString(DR["StaffName"]),
                                UpdatedOn = Convert.ToString(DR["UpdatedOn"]),
                            });
                        }
                    }
                    // The tool list is read even when there are no student rows, so it can reach
                    // the caller on its own.
                    if (vObj_Ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow DR in vObj_Ds.Tables[1].Rows)
                        {
                            // Only the identifying columns are mapped for each tool; the
                            // student-specific properties keep their defaults.
                            objScholasticAssignedToolsList.Add(new ScholasticAssignedToolsList
                            {

                                ClassId = Convert.ToInt32(DR["ClassId"]),
                                ExamName = Convert.ToString(DR["ExamName"]),
                                ExamId = Convert.ToInt32(DR["ExamId"]),
                                ExamToolName = Convert.ToString(DR["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(DR["ExamToolId"]),
                                AssignExamToolId = Convert.ToInt32(DR["AssignExamToolId"]),
                            });
                        }
                    }
                    // The reply carries a list with exactly one scholasticMasterBO that holds both
                    // collections, so callers read element zero.
                    var objScholasticMasterBOList = new List<scholasticMasterBO>();
                    objScholasticMasterBOList.Add(new scholasticMasterBO()
                    {
                        ScholasticStudentsMarksList = objScholasticStudentsMarksList,
                        ScholasticAssignedToolsList = objScholasticAssignedToolsList,

                    });
                    vObj_ResponseBO = new ResponsescholasticMasterBO();
                    vObj_ResponseBO.responseObject = objScholasticMasterBOList;
                    // The reply code depends only on the student rows. With no students the code
                    // is "0" even if tools were found.
                    if (vObj_Ds.Tables[0].Rows.Count > 0)
                    {
                        vObj_ResponseBO.responseCode = "1";
                        vObj_ResponseBO.responseMessage = "Show Record";
                        // RecordCount adds the rows of both result sets. For example, 30 student
                        // mark rows and 4 tool rows give 34, not the number of students.
                        vObj_ResponseBO.RecordCount = (vObj_Ds.Tables[0].Rows.Count + vObj_Ds.Tables[1].Rows.Count);
                    }
                    else
                    {
                        // responseObject set above is kept, so a "not found" reply still carries
                        // the wrapper with an empty student list and whatever tools were returned.
                        vObj_ResponseBO.responseCode = "0";
                        vObj_ResponseBO.responseMessage = "Record not found";
                        vObj_ResponseBO.RecordCount = 0;
                    }

                }
                else
                {
                    vObj_ResponseBO = new ResponsescholasticMasterBO();
                    vObj_ResponseBO.responseCode = "0";
                    vObj_ResponseBO.responseMessage = "Returning value is null";
                    vObj_ResponseBO.responseObject = null;
                    return vObj_ResponseBO;
                }
            }
            catch (Exception Ex)
            {
                // Any failure, including a bad cast while mapping rows, discards the partly built
                // lists and returns the exception text as the message.
                vObj_ResponseBO = new ResponsescholasticMasterBO();
                vObj_ResponseBO.responseCode = "0";
                vObj_ResponseBO.responseMessage = Ex.Message;
                vObj_ResponseBO.responseObject = null;
                return vObj_ResponseBO;
            }

            return vObj_ResponseBO;
        }

        /// <summary>
        /// Saves a batch of co-scholastic marks in one procedure call. Each entry of
        /// ScholasticMarksList becomes one row of a table-valued parameter.
        /// </summary>
        public ResponsescholasticMasterBO SaveCoScholasticMarksDetails(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO vObj_ResponseBO = null;

            try
            {
                // Columns added by name only have the default string type, so every value below is
                // stored as its string form before it is sent. The column order here must match
                // both the value order in Rows.Add and the SQL table type, because a structured
                // parameter matches columns by position.
                DataTable dtMarks = new DataTable();
                dtMarks.Columns.Add("RowNo");
                dtMarks.Columns.Add("StudentId");
                dtMarks.Columns.Add("ClassId");
                dtMarks.Columns.Add("ExamId");                
                dtMarks.Columns.Add("ExamToolId");
                dtMarks.Columns.Add("AssignExamToolId");
                dtMarks.Columns.Add("Session");
                dtMarks.Columns.Add("BranchId");
                dtMarks.Columns.Add("CreatedBy");
                dtMarks.Columns.Add("MarksObtain");

                // RowNo numbers the rows from 1 in list order. Three entries give RowNo 1, 2 and
                // 3.
                int Srno = 1;
                // A null ScholasticMarksList throws NullReferenceException here, and the catch
                // reports it with code "0". An empty list sends an empty table.
                foreach (ScholasticMarksList lst in objscholasticMasterBO.ScholasticMarksList)
                {
                    // Values are positional and must follow the column order defined above;
                    // swapping two arguments stores each value under the other column.
                    dtMarks.Rows.Add
                    (
                        Srno,
                        lst.StudentId,
                        lst.ClassId,
                        lst.ExamId,
                        lst.ExamToolId,
                        lst.AssignExamToolId,
                        lst.Session,
                        lst.BranchId,
                        lst.CreatedBy,
                        lst.MarksObtain
                    );
                    Srno = Srno + 1;
                }

                Hashtable htprocparam = new Hashtable();
                CommandExecutor vObj_cmd = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);

                DataSet vObj_Ds = new DataSet();
                var @params = new SpParameters(RdbmsType.SqlServer);
                // The whole table goes as a single SqlDbType.Structured argument, so all rows are
                // sent in one round trip.
                @params.AddSQL("@CoScholasticMarksList", SqlDbType.Structured, dtMarks, ParameterDirection.Input);
                // The client address from CommonMethods.GetIPAddress is sent with the batch as a
                // separate parameter, not stored per row.
                @params.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                @params.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                @params.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDBQuery is used because the save returns no result set; the outcome is
                // read only from the output parameters.
                vObj_cmd.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.SaveCoScholasticMarksDetails", @params);
                string Rcode = Convert.ToString(@params.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(@params.GetOutputParamValue("@Rmessage"));

                vObj_ResponseBO = new ResponsescholasticMasterBO();
                // The reply code and message are whatever the procedure wrote to @Rcode and
                // @Rmessage, converted to strings, so the caller sees the procedure's own success
                // or failure text.
                vObj_ResponseBO.responseCode = Rcode;
                vObj_ResponseBO.responseMessage = Rmessage;
                vObj_ResponseBO.responseObject = null;
            }
            catch (Exception ex)
            {
                // Any exception, whether from building the table or from the database call,
                // becomes a code "0" reply with the exception text.
                vObj_ResponseBO = new ResponsescholasticMasterBO();
                vObj_ResponseBO.responseCode = "0";
                vObj_ResponseBO.responseMessage = ex.Message;
                vObj_ResponseBO.responseObject = null;
                return vObj_ResponseBO;
            }

            return vObj_ResponseBO;
        }
        /// <summary>
        /// Fetches the discipline mark-entry grid. Parameters, result-set order and reply shape are
        /// the same as for the co-scholastic grid; only the procedure and the mapped student
        /// columns differ.
        /// </summary>
        public ResponsescholasticMasterBO GetDisciplineDetailsForMarksEntry(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO vObj_ResponseBO = null;

            try
            {

                Hashtable htprocparam = new Hashtable();
                CommandExecutor vObj_cmd = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);

                DataSet vObj_Ds = new DataSet();
                string[] tableNames = new string[] { "StudentList", "AssignedToolsList" };
                var @params = new SpParameters(RdbmsType.SqlServer);
                @params.Add("@Action", DbType.String, objscholasticMasterBO.Action, ParameterDirection.Input);
                @params.Add("@SchoolId", DbType.Int32, objscholasticMasterBO.SchoolId, ParameterDirection.Input);
                @params.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                @params.Add("@Session", DbType.String, objscholasticMasterBO.Session, ParameterDirection.Input);
                @params.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                @params.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                @params.Add("@ExamId", DbType.Int64, objscholasticMasterBO.ExamId, ParameterDirection.Input);
                @params.Add("@StudentId", DbType.Int64, objscholasticMasterBO.StudentId, ParameterDirection.Input);

                @params.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                @params.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // GetDisciplineMarksEntryDetails must return its student rows first and its tool
                // rows second, because the code below reads them by position.
                vObj_cmd.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetDisciplineMarksEntryDetails", vObj_Ds, tableNames, @params);

                string Rcode = Convert.ToString(@params.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(@params.GetOutputParamValue("@Rmessage"));


                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList = new List<ScholasticStudentsMarksList>();
                List<ScholasticAssignedToolsList> objScholasticAssignedToolsList = new List<ScholasticAssignedToolsList>();

                if (vObj_Ds != null)
                {

                    if (vObj_Ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow DR in vObj_Ds.Tables[0].Rows)
                        {
                            // CreatedBy, StaffName and UpdatedOn are not read for discipline rows,
                            // so these properties keep their default values in the reply.
                            objScholasticStudentsMarksList.Add(new ScholasticStudentsMarksList
                            {
                                StudentId = Convert.ToInt32(DR["StudentId"]),
                                StudentName = Convert.ToString(DR["StudentName"]),
                                AdmissionNumber = Convert.ToString(DR["AdmissionNumber"]),
                                FatherName = Convert.ToString(DR["FatherName"]),
                                RollNo = Convert.ToString(DR["RollNo"]),
                                ClassId = Convert.ToInt32(DR["ClassId"]),
                                ClassName = Convert.ToString(DR["ClassName"]),
                                SectionId = Convert.ToInt32(DR["SectionId"]),
                                SectionName = Convert.ToString(DR["SectionName"]),
                                ExamName = Convert.ToString(DR["ExamName"]),
                                ExamId = Convert.ToInt32(DR["ExamId"]),
                                ExamToolName = Convert.ToString(DR["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(DR["ExamToolId"]),
                                AssignExamToolId = Convert.ToInt32(DR["AssignExamToolId"]),
                                MarksObtain = Convert.ToString(DR["MarksObtain"]),
                            });
                        }
                    }
                    // As in the co-scholastic load, the tool list is filled even when no student
                    // rows came back.
                    if (vObj_Ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow DR in vObj_Ds.Tables[1].Rows)
                        {
                            objScholasticAssignedToolsList.Add(new ScholasticAssignedToolsList
                            {

                                ClassId = Convert.ToInt32(DR["ClassId"]),
                                ExamName = Convert.ToString(DR["ExamName"]),
                                ExamId = Convert.ToInt32(DR["ExamId"]),
                                ExamToolName = Convert.ToString(DR["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(DR["ExamToolId"]),
                                AssignExamToolId = Convert.ToInt32(DR["AssignExamToolId"]),
                            });
                        }
                    }
                    var objScholasticMasterBOList = new List<scholasticMasterBO>();
                    objScholasticMasterBOList.Add(new scholasticMasterBO()
                    {
                        ScholasticStudentsMarksList = objScholasticStudentsMarksList,
                        ScholasticAssignedToolsList = objScholasticAssignedToolsList,

                    });
                    vObj_ResponseBO = new ResponsescholasticMasterBO();
                    vObj_ResponseBO.responseObject = objScholasticMasterBOList;
                    // The code is "1" only when student rows exist; tool rows alone leave it at
                    // "0".
                    if (vObj_Ds.Tables[0].Rows.Count > 0)
                    {
                        vObj_ResponseBO.responseCode = "1";
                        vObj_ResponseBO.responseMessage = "Show Record";
                        // RecordCount is the sum of student and tool rows. For example, 25
                        // students and 3 tools give 28.
                        vObj_ResponseBO.RecordCount = (vObj_Ds.Tables[0].Rows.Count + vObj_Ds.Tables[1].Rows.Count);
                    }
                    else
                    {
                        // The wrapper with the empty student list and any tools stays attached to
                        // the "not found" reply.
                        vObj_ResponseBO.responseCode = "0";
                        vObj_ResponseBO.responseMessage = "Record not found";
                        vObj_ResponseBO.RecordCount = 0;
                    }

                }
                else
                {
                    vObj_ResponseBO = new ResponsescholasticMasterBO();
                    vObj_ResponseBO.responseCode = "0";
                    vObj_ResponseBO.responseMessage = "Returning value is null";
                    vObj_ResponseBO.responseObject = null;
                    return vObj_ResponseBO;
                }
            }
            catch (Exception Ex)
            {
                // A mapping error on any row, such as a NULL ExamToolId, discards the whole result
                // and returns the exception message with code "0".
                vObj_ResponseBO = new ResponsescholasticMasterBO();
                vObj_ResponseBO.responseCode = "0";
                vObj_ResponseBO.responseMessage = Ex.Message;
                vObj_ResponseBO.responseObject = null;
                return vObj_ResponseBO;
            }

            return vObj_ResponseBO;
        }
        public ResponseClass<ScholasticAssignedToolsList> GetDisciplineToolsForDropDown(scholasticMasterBO objscholasticMasterBO)
        {
            try
            {
                Hashtable htprocparam = new Hashtable();
                CommandExecutor vObj_cmd = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);

                DataSet vObj_Ds = new DataSet();

                // One result set is expected, read below as Tables[0].
                string[] tableNames = new string[] { "AssignedToolsList" };
                var @params = new SpParameters(RdbmsType.SqlServer);
                // Only action, branch, class and exam are sent; school, session, section and
                // student are not used by this query.
                @params.Add("@Action", DbType.String, objscholasticMasterBO.Action, ParameterDirection.Input);
                @params.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                @params.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                @params.Add("@ExamId", DbType.Int64, objscholasticMasterBO.ExamId, ParameterDirection.Input);
                @params.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                @params.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                vObj_cmd.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetDisciplaneToolsForDropDown", vObj_Ds, tableNames, @params);

                string Rcode = Convert.ToString(@params.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(@params.GetOutputParamValue("@Rmessage"));

                List<ScholasticAssignedToolsList> objscholasticAssignedToolsList = new List<ScholasticAssignedToolsList>();
                if (vObj_Ds != null)
                {
                    if (vObj_Ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow DR in vObj_Ds.Tables[0].Rows)
                        {
                            // Only the tool and exam ids and names are filled; ClassId and
                            // AssignExamToolId keep their defaults in the drop-down items.
                            objscholasticAssignedToolsList.Add(new ScholasticAssignedToolsList
                            {
                                ExamToolId = Convert.ToInt32(DR["ExamToolId"]),
                                ExamId = Convert.ToInt32(DR["ExamId"]),
                                ExamToolName = Convert.ToString(DR["ExamToolName"]),
                                ExamName = Convert.ToString(DR["ExamName"]),
                            });
                        }
                    }

                    if (vObj_Ds.Tables[0].Rows.Count > 0)
                    {
                        // The count passed is the number of tool rows. For example, four rows give
                        // a count of 4 together with the four items.
                        return new ResponseClass<ScholasticAssignedToolsList>(Rmessage, Rcode, vObj_Ds.Tables[0].Rows.Count, objscholasticAssignedToolsList);
                    }
                    else
                    {
                        // When no tools match, the list is replaced by null, so callers must check
                        // for null before binding rather than expecting an empty list.
                        return new ResponseClass<ScholasticAssignedToolsList>(Rmessage, Rcode, 0, null);
                    }
                }
                else
                {
                    return new ResponseClass<ScholasticAssignedToolsList>("No Data Found", "0", 0, null);
                }
            }
            catch (Exception Ex)
            {
                // Exceptions become a reply with the exception message, code "0", count 0 and no
                // list.
                return new ResponseClass<ScholasticAssignedToolsList>(Ex.Message, "0", 0, null);
            }
        }
        /// <summary>
        /// Saves a batch of discipline marks, using the same row layout as the co-scholastic save
        /// but a different procedure.
        /// </summary>
        public ResponsescholasticMasterBO SaveDisciplineMarksDetails(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO vObj_ResponseBO = null;

            try
            {
                // The column names, their order and the string typing match the co-scholastic
                // table, so the same SQL table type layout applies.
                DataTable dtMarks = new DataTable();
                dtMarks.Columns.Add("RowNo");
                dtMarks.Columns.Add("StudentId");
                dtMarks.Columns.Add("ClassId");
                dtMarks.Columns.Add("ExamId");
                dtMarks.Columns.Add("ExamToolId");
                dtMarks.Columns.Add("AssignExamToolId");
                dtMarks.Columns.Add("Session");
                dtMarks.Columns.Add("BranchId");
                dtMarks.Columns.Add("CreatedBy");
                dtMarks.Columns.Add("MarksObtain");

                // Rows are numbered from 1 in the order the caller listed them.
                int Srno = 1;
                // A null mark list throws here and is reported through the catch with code "0".
                foreach (ScholasticMarksList lst in objscholasticMasterBO.ScholasticMarksList)
                {
                    // The value order must follow the column order defined above.
                    dtMarks.Rows.Add
                    (
                        Srno,
                        lst.StudentId,
                        lst.ClassId,
                        lst.ExamId,
                        lst.ExamToolId,
                        lst.AssignExamToolId,
                        lst.Session,
                        lst.BranchId,
                        lst.CreatedBy,
                        lst.MarksObtain
                    );
                    Srno = Srno + 1;
                }

                Hashtable htprocparam = new Hashtable();
                CommandExecutor vObj_cmd = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);

                DataSet vObj_Ds = new DataSet();
                var @params = new SpParameters(RdbmsType.SqlServer);
                // The parameter keeps the name @CoScholasticMarksList. No @IpAddress parameter is
                // sent in this save, so only the table and the two output parameters reach the
                // procedure.
                @params.AddSQL("@CoScholasticMarksList", SqlDbType.Structured, dtMarks, ParameterDirection.Input);                
                @params.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                @params.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // No result set is read; the outcome comes only from the output parameters.
                vObj_cmd.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.SaveDisciplineMarksDetails", @params);
                string Rcode = Convert.ToString(@params.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(@params.GetOutputParamValue("@Rmessage"));

                vObj_ResponseBO = new ResponsescholasticMasterBO();
                // The procedure's own code and message are passed through as strings.
                vObj_ResponseBO.responseCode = Rcode;
                vObj_ResponseBO.responseMessage = Rmessage;
                vObj_ResponseBO.responseObject = null;
            }
            catch (Exception ex)
            {
                // Failures before or during the database call give a code "0" reply carrying the
                // exception text.
                vObj_ResponseBO = new ResponsescholasticMasterBO();
                vObj_ResponseBO.responseCode = "0";
                vObj_ResponseBO.responseMessage = ex.Message;
                vObj_ResponseBO.responseObject = null;
                return vObj_ResponseBO;
            }

            return vObj_ResponseBO;
        }
        /// <summary>
        /// Fetches the "other" mark-entry grid. It maps the same student columns as the
        /// co-scholastic load, including CreatedBy, StaffName and UpdatedOn, and returns the same
        /// wrapper shape.
        /// </summary>
        public ResponsescholasticMasterBO GetOtherDetailsForMarksEntry(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO vObj_ResponseBO = null;

            try
            {

                Hashtable htprocparam = new Hashtable();
                CommandExecutor vObj_cmd = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);

                DataSet vObj_Ds = new DataSet();
                string[] tableNames = new string[] { "StudentList", "AssignedToolsList" };
                var @params = new SpParameters(RdbmsType.SqlServer);
                @params.Add("@Action", DbType.String, objscholasticMasterBO.Action, ParameterDirection.Input);
                @params.Add("@SchoolId", DbType.Int32, objscholasticMasterBO.SchoolId, ParameterDirection.Input);
                @params.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                @params.Add("@Session", DbType.String, objscholasticMasterBO.Session, ParameterDirection.Input);
                @params.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                @params.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                @params.Add("@ExamId", DbType.Int64, objscholasticMasterBO.ExamId, ParameterDirection.Input);
                @params.Add("@StudentId", DbType.Int64, objscholasticMasterBO.StudentId, ParameterDirection.Input);

                @params.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                @params.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // GetOtherMarksEntryDetails must return students first and tools second to match
                // the positional reads below.
                vObj_cmd.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetOtherMarksEntryDetails", vObj_Ds, tableNames, @params);

                string Rcode = Convert.ToString(@params.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(@params.GetOutputParamValue("@Rmessage"));


                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList = new List<ScholasticStudentsMarksList>();
                List<ScholasticAssignedToolsList> objScholasticAssignedToolsList = new List<ScholasticAssignedToolsList>();

                if (vObj_Ds != null)
                {

                    if (vObj_Ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow DR in vObj_Ds.Tables[0].Rows)
                        {
                            // A NULL in CreatedBy or in any other integer column makes
                            // Convert.ToInt32 throw InvalidCastException, which ends the load with
                            // code "0". NULL text columns such as UpdatedOn become empty strings.
                            objScholasticStudentsMarksList.Add(new ScholasticStudentsMarksList
                            {
                                StudentId = Convert.ToInt32(DR["StudentId"]),
                                StudentName = Convert.ToString(DR["StudentName"]),
                                AdmissionNumber = Convert.ToString(DR["AdmissionNumber"]),
                                FatherName = Convert.ToString(DR["FatherName"]),
                                RollNo = Convert.ToString(DR["RollNo"]),
                                ClassId = Convert.ToInt32(DR["ClassId"]),
                                ClassName = Convert.ToString(DR["ClassName"]),
                                SectionId = Convert.ToInt32(DR["SectionId"]),
                                SectionName = Convert.ToString(DR["SectionName"]),
                                ExamName = Convert.ToString(DR["ExamName"]),
                                ExamId = Convert.ToInt32(DR["ExamId"]),
                                ExamToolName = Convert.ToString(DR["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(DR["ExamToolId"]),
                                AssignExamToolId = Convert.ToInt32(DR["AssignExamToolId"]),
                                MarksObtain = Convert.ToString(DR["MarksObtain"]),
                                CreatedBy = Convert.ToInt32(DR["CreatedBy"]),
                                StaffName = Convert.ToString(DR["StaffName"]),
                                UpdatedOn = Convert.ToString(DR["UpdatedOn"]),
                            });
                        }
                    }
                    // The tool list is read even when the student list is empty.
                    if (vObj_Ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow DR in vObj_Ds.Tables[1].Rows)
                        {
                            objScholasticAssignedToolsList.Add(new ScholasticAssignedToolsList
                            {

                                ClassId = Convert.ToInt32(DR["ClassId"]),
                                ExamName = Convert.ToString(DR["ExamName"]),
                                ExamId = Convert.ToInt32(DR["ExamId"]),
                                ExamToolName = Convert.ToString(DR["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(DR["ExamToolId"]),
                                AssignExamToolId = Convert.ToInt32(DR["AssignExamToolId"]),
                            });
                        }
                    }
                    var objScholasticMasterBOList = new List<scholasticMasterBO>();
                    objScholasticMasterBOList.Add(new scholasticMasterBO()
                    {
                        ScholasticStudentsMarksList = objScholasticStudentsMarksList,
                        ScholasticAssignedToolsList = objScholasticAssignedToolsList,

                    });
                    vObj_ResponseBO = new ResponsescholasticMasterBO();
                    vObj_ResponseBO.responseObject = objScholasticMasterBOList;
                    // As in the other loads, only the student rows decide between "Show Record"
                    // and "Record not found".
                    if (vObj_Ds.Tables[0].Rows.Count > 0)
                    {
                        vObj_ResponseBO.responseCode = "1";
                        vObj_ResponseBO.responseMessage = "Show Record";
                        // For example, 40 student rows and 5 tool rows give a RecordCount of 45.
                        vObj_ResponseBO.RecordCount = (vObj_Ds.Tables[0].Rows.Count + vObj_Ds.Tables[1].Rows.Count);
                    }
                    else
                    {
                        // The "not found" reply still carries the wrapper with an empty student
                        // list and any tools.
                        vObj_ResponseBO.responseCode = "0";
                        vObj_ResponseBO.responseMessage = "Record not found";
                        vObj_ResponseBO.RecordCount = 0;
                    }

                }
                else
                {
                    vObj_ResponseBO = new ResponsescholasticMasterBO();
                    vObj_ResponseBO.responseCode = "0";
                    vObj_ResponseBO.responseMessage = "Returning value is null";
                    vObj_ResponseBO.responseObject = null;
                    return vObj_ResponseBO;
                }
            }
            catch (Exception Ex)
            {
                // Any exception during the query or the mapping returns code "0" with the
                // exception message and no data.
                vObj_ResponseBO = new ResponsescholasticMasterBO();
                vObj_ResponseBO.responseCode = "0";
                vObj_ResponseBO.responseMessage = Ex.Message;
                vObj_ResponseBO.responseObject = null;
                return vObj_ResponseBO;
            }

            return vObj_ResponseBO;
        }
        /// <summary>
        /// Saves a batch of "other" marks. The table layout and parameters match the co-scholastic
        /// save, including the client address, but a different procedure is called.
        /// </summary>
        public ResponsescholasticMasterBO SaveOtherMarksDetails(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO vObj_ResponseBO = null;
            try
            {
                // The columns are string-typed and must keep this order to line up with the SQL
                // table type by position.
                DataTable dtMarks = new DataTable();
                dtMarks.Columns.Add("RowNo");
                dtMarks.Columns.Add("StudentId");
                dtMarks.Columns.Add("ClassId");
                dtMarks.Columns.Add("ExamId");
                dtMarks.Columns.Add("ExamToolId");
                dtMarks.Columns.Add("AssignExamToolId");
                dtMarks.Columns.Add("Session");
                dtMarks.Columns.Add("BranchId");
                dtMarks.Columns.Add("CreatedBy");
                dtMarks.Columns.Add("MarksObtain");

                // RowNo starts at 1 and rises by one for each entry, so for two entries RowNo is 1
                // and 2.
                int Srno = 1;
                // A null list throws NullReferenceException and is reported with code "0"; an
                // empty list sends a table with no rows.
                foreach (ScholasticMarksList lst in objscholasticMasterBO.ScholasticMarksList)
                {
                    // Values are placed by position and must match the column order above.
                    dtMarks.Rows.Add
                    (
                        Srno,
                        lst.StudentId,
                        lst.ClassId,
                        lst.ExamId,
                        lst.ExamToolId,
                        lst.AssignExamToolId,
                        lst.Session,
                        lst.BranchId,
                        lst.CreatedBy,
                        lst.MarksObtain
                    );
                    Srno = Srno + 1;
                }

                Hashtable htprocparam = new Hashtable();
                CommandExecutor vObj_cmd = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);

                DataSet vObj_Ds = new DataSet();
                var @params = new SpParameters(RdbmsType.SqlServer);
                // The batch is sent under the same parameter name as the other two saves, as one
                // structured argument.
                @params.AddSQL("@CoScholasticMarksList", SqlDbType.Structured, dtMarks, ParameterDirection.Input);
                // The client address is attached once for the whole batch.
                @params.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                @params.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                @params.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure returns no rows; success or failure is read from @Rcode and
                // @Rmessage.
                vObj_cmd.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.SaveOtherMarksDetails", @params);
                string Rcode = Convert.ToString(@params.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(@params.GetOutputParamValue("@Rmessage"));

                vObj_ResponseBO = new ResponsescholasticMasterBO();
                // The procedure's code and message are returned unchanged, so the caller must
                // interpret them.
                vObj_ResponseBO.responseCode = Rcode;
                vObj_ResponseBO.responseMessage = Rmessage;
                vObj_ResponseBO.responseObject = null;
            }
            catch (Exception ex)
            {
                // Any exception is returned as code "0" with its message.
                vObj_ResponseBO = new ResponsescholasticMasterBO();
                vObj_ResponseBO.responseCode = "0";
                vObj_ResponseBO.responseMessage = ex.Message;
                vObj_ResponseBO.responseObject = null;
                return vObj_ResponseBO;
            }

            return vObj_ResponseBO;
        }
    }
}
