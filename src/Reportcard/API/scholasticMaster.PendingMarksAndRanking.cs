/*
 * Reads and saves report-card marks, rank totals and related lookups through SQL Server stored
 * procedures, and wraps each outcome in a ResponsescholasticMasterBO envelope. Each method opens a
 * CommandExecutor on the connection string held in the application-level "Setting" Hashtable, so
 * calls work only while HttpContext.Current is set. Save-style methods copy the caller's lists
 * into untyped DataTables and send them as table-valued parameters. Read-style methods turn each
 * returned result table, row by row, into list objects and attach them to one scholasticMasterBO
 * inside a one-element list. Nothing is kept between calls, and any exception, including a missing
 * column or result table, comes back as responseCode "0" with the exception text.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.Reportcard.BO;
using dal;
using Newtonsoft.Json;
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
        /// Fetches the pending marks-entry data for one branch, session, class, section and exam.
        /// The first result table becomes per-student mark rows and the second becomes the exam
        /// tools assigned to the class. Both lists go back together on a single scholasticMasterBO.
        /// </summary>
        public ResponsescholasticMasterBO ViewPendingMarksEntry(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO objResponsebo = null;
            try
            {
                Hashtable htParams = new Hashtable();
                // The cast assumes Application["Setting"] is a Hashtable with a "ConnectionString"
                // entry. If either is missing, a cast or null exception is thrown here and the
                // catch block turns it into a "0" response.
                CommandExecutor executorOutput = new CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                DataSet dsResult = new DataSet();
                // The order of these names must match the order in which the procedure returns its
                // result sets. The code below reads the tables by index, 0 for students and 1 for
                // tools, not by these names.
                string[] tableNames = new string[] { "StudentList", "AssignedToolsList" };
                SpParameters parms = new SpParameters(RdbmsType.SqlServer);
                parms.Add("@Action", DbType.String, objscholasticMasterBO.Action, ParameterDirection.Input);
				parms.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                parms.Add("@Session", DbType.String, objscholasticMasterBO.Session, ParameterDirection.Input);
                parms.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                parms.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                // The exam id is sent as Int64, but each returned row's ExamId is read back with
                // Convert.ToInt32. A stored id above Int32.MaxValue would therefore throw during
                // mapping and end up in the catch block.
                parms.Add("@ExamId", DbType.Int64, objscholasticMasterBO.ExamId, ParameterDirection.Input);
                // The return code and message are output parameters, so they can only be read from
                // parms after the procedure has run.
                parms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                executorOutput.ExecuteDataSet(CommandType.StoredProcedure, "Reportcard.ViewPendingMarksEntry", dsResult, tableNames, parms);
                var rCode = Convert.ToString(parms.GetOutputParamValue("@Rcode"));
                var rMsg = Convert.ToString(parms.GetOutputParamValue("@Rmessage"));
                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList = new List<ScholasticStudentsMarksList>();
                List<ScholasticAssignedToolsList> objScholasticAssignedToolsList = new List<ScholasticAssignedToolsList>();
                if (dsResult != null)
                {
                    // Convert.ToInt32 throws on a DBNull column while Convert.ToString gives an
                    // empty string for it. A student row with a null id column therefore aborts
                    // the whole call, whereas a null mark simply shows as "".
                    if (dsResult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsResult.Tables[0].Rows)
                        {
                            // SubjectId is taken from the "SubjectMasterID" column and
                            // AssignedMaximumMarks from "AssignedMaxMarks", so these column names
                            // must stay in step with the procedure's output.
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
                                SubjectName = Convert.ToString(dr["SubjectName"]),
                                SubjectId = Convert.ToInt32(dr["SubjectMasterID"]),
                                ExamName = Convert.ToString(dr["ExamName"]),
                                ExamId = Convert.ToInt32(dr["ExamId"]),
                                ExamToolName = Convert.ToString(dr["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(dr["ExamToolId"]),
                                AssignExamToolId = Convert.ToInt32(dr["AssignExamToolId"]),
                                MarksObtain = Convert.ToString(dr["MarksObtain"]),
                                AssignedMaximumMarks = Convert.ToString(dr["AssignedMaxMarks"])
                            });
                        }
                    }
                    // Indexing Tables[1] needs the procedure to return at least two result sets.
                    // If it returns only one, an IndexOutOfRangeException is raised and reported
                    // through the catch block.
                    if (dsResult.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsResult.Tables[1].Rows)
                        {
                            objScholasticAssignedToolsList.Add(new ScholasticAssignedToolsList
                            {
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SubjectName = Convert.ToString(dr["SubjectName"]),
                                SubjectId = Convert.ToInt32(dr["SubjectId"]),
                                ExamName = Convert.ToString(dr["ExamName"]),
                                ExamId = Convert.ToInt32(dr["ExamId"]),
                                ExamToolName = Convert.ToString(dr["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(dr["ExamToolId"]),
                                AssignExamToolId = Convert.ToInt32(dr["AssignExamToolId"]),
                                AssignedMaximumMarks = Convert.ToString(dr["AssignedMaxMarks"])
                            });
                        }
                    }
                    // Callers expect a list even though it always holds exactly one object, and
                    // that object carries both lists side by side.
                    List<scholasticMasterBO> objList = new List<scholasticMasterBO>();
                    objList.Add(new scholasticMasterBO
                    {
                        ScholasticStudentsMarksList = objScholasticStudentsMarksList,
                        ScholasticAssignedToolsList = objScholasticAssignedToolsList
                    });
                    objResponsebo = new ResponsescholasticMasterBO();
                    objResponsebo.responseObject = objList;
                    // Success depends only on the student table. For example, 30 mark rows and 4
                    // tool rows give code "1" and RecordCount 34. With 0 mark rows and 4 tool rows
                    // the code is "0" and RecordCount is 0, yet responseObject still carries the 4
                    // tools.
                    if (dsResult.Tables[0].Rows.Count > 0)
                    {
                        objResponsebo.responseCode = "1";
                        objResponsebo.responseMessage = "Show Record";
                        objResponsebo.RecordCount = (dsResult.Tables[0].Rows.Count) + (dsResult.Tables[1].Rows.Count);
                    }
                    else
                    {
                        objResponsebo.responseCode = "0";
                        objResponsebo.responseMessage = "Record not found";
                        objResponsebo.RecordCount = 0;
                    }
                }
                else
                {
                    objResponsebo = new ResponsescholasticMasterBO();
                    objResponsebo.responseCode = "0";
                    objResponsebo.responseMessage = "Returning value is null";
                    objResponsebo.responseObject = null;
                    return objResponsebo;
                }
            }
            catch (Exception ex)
            {
                // The exception message is passed through to the caller as responseMessage, and no
                // data object is attached.
                objResponsebo = new ResponsescholasticMasterBO();
                objResponsebo.responseCode = "0";
                objResponsebo.responseMessage = ex.Message;
                objResponsebo.responseObject = null;
                return objResponsebo;
            }

            return objResponsebo;
        }
        /// <summary>
        /// Saves entered marks in one round trip by sending every item of ScholasticMarksList as a
        /// row of a table-valued parameter. The procedure's own return code and message become the
        /// response.
        /// </summary>
        public ResponsescholasticMasterBO SaveScholasticMarksDetails2(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO objResponsebo = null;

            try
            {
                // A table-valued parameter is matched to the server table type by column position,
                // so this column order must follow that type. The columns are added without a
                // type, which makes them string columns, and each value is converted to text when
                // the row is added.
                DataTable dtScholasticMarksList = new DataTable();
                dtScholasticMarksList.Columns.Add("RowNo");
                dtScholasticMarksList.Columns.Add("StudentId");
                dtScholasticMarksList.Columns.Add("ClassId");
                dtScholasticMarksList.Columns.Add("SubjectId");
                dtScholasticMarksList.Columns.Add("ExamId");
                dtScholasticMarksList.Columns.Add("ExamToolId");
                dtScholasticMarksList.Columns.Add("AssignExamToolId");
                dtScholasticMarksList.Columns.Add("Session");
                dtScholasticMarksList.Columns.Add("BranchId");
                dtScholasticMarksList.Columns.Add("CreatedBy");
                dtScholasticMarksList.Columns.Add("MarksObtain");
               
                // RowNo numbers the rows from 1 in list order. For a list of three marks, the rows
                // get 1, 2 and 3.
                int cnt = 1;
                // If ScholasticMarksList is null, the foreach throws a NullReferenceException and
                // the call returns code "0". An empty list still runs the procedure, with a table
                // that has no rows.
                foreach (ScholasticMarksList obj in objscholasticMasterBO.ScholasticMarksList)
                {
                    dtScholasticMarksList.Rows.Add(cnt,
                                                   obj.StudentId,
                                                   obj.ClassId,
                                                   obj.SubjectId,
                                                   obj.ExamId,
                                                   obj.ExamToolId,
                                                   obj.AssignExamToolId,
                                                   obj.Session,
                                                   obj.BranchId,
                                                   obj.CreatedBy,
                                                   obj.MarksObtain
                                                   );
                    cnt++;
                }

                Hashtable htParams = new Hashtable();
                CommandExecutor executorOutput = new CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                DataSet dsResult = new DataSet();
                SpParameters parms = new SpParameters(RdbmsType.SqlServer);
                // AddSQL with SqlDbType.Structured is used because a table-valued parameter needs
                // the SQL Server-specific type, which the generic DbType overload of Add does not
                // offer.
                parms.AddSQL("@ScholasticMarksList", System.Data.SqlDbType.Structured, dtScholasticMarksList, ParameterDirection.Input);
                // The request's client address comes from CommonMethods.GetIPAddress and is sent
                // along with the marks.
                parms.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                parms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDBQuery runs the procedure without reading result sets, so only the
                // output parameters carry the outcome.
                executorOutput.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.SaveScholasticMarksDetails", parms);
                
                var rCode = Convert.ToString(parms.GetOutputParamValue("@Rcode"));
                var rMsg = Convert.ToString(parms.GetOutputParamValue("@Rmessage"));
                objResponsebo = new ResponsescholasticMasterBO();
                // Unlike the read methods, the code and message here are whatever the procedure
                // set, converted to strings. A null output value becomes an empty string through
                // Convert.ToString.
                objResponsebo.responseCode = rCode;
                objResponsebo.responseMessage = rMsg;
                objResponsebo.responseObject = null;
            }
            catch (Exception ex)
            {
                objResponsebo = new ResponsescholasticMasterBO();
                objResponsebo.responseCode = "0";
                objResponsebo.responseMessage = ex.Message;
                objResponsebo.responseObject = null;
                return objResponsebo;
            }

            return objResponsebo;
        }
        /// <summary>
        /// Sends each student's total and percentage for a term as a table-valued parameter to the
        /// ranking procedure. The first result table is returned to the caller as a JSON string
        /// rather than as typed objects.
        /// </summary>
        public ResponsescholasticMasterBO SaveStudentMarksforRank(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO objResponsebo = null;

            try
            {
                // This table type has no row-number column. Values are positional and untyped, as
                // in the marks save, so the column order must match the server type.
                DataTable dtScholasticMarksList = new DataTable();
                dtScholasticMarksList.Columns.Add("StudentId");
                dtScholasticMarksList.Columns.Add("ClassId");
                dtScholasticMarksList.Columns.Add("SectionId");
                dtScholasticMarksList.Columns.Add("Term");            
                dtScholasticMarksList.Columns.Add("BranchId");
                dtScholasticMarksList.Columns.Add("Total");
                dtScholasticMarksList.Columns.Add("Percentage");
              
                int cnt = 1;
                foreach (ScholasticMarksList obj in objscholasticMasterBO.ScholasticMarksList)
                {
                    dtScholasticMarksList.Rows.Add(
                                                   obj.StudentId,
                                                   obj.ClassId,
                                                   obj.SectionId,
                                                   obj.Term,                                                  
                                                   obj.BranchId,
                                                   obj.Total,
                                                   obj.Percentage
                                                   );
                    cnt++;
                }

                Hashtable htParams = new Hashtable();
                CommandExecutor executorOutput = new CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                DataSet dsResult = new DataSet();
                string[] tableNames = new string[] { "StudentList" };
                SpParameters parms = new SpParameters(RdbmsType.SqlServer);
				parms.Add("@Action", DbType.String, objscholasticMasterBO.Action, ParameterDirection.Input);
                // BranchId, ClassId and SectionId are declared as Int16 here, while the other
                // methods in this class send them as Int32.
                parms.Add("@BranchId", DbType.Int16, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                parms.Add("@ClassId", DbType.Int16, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                parms.Add("@SectionId", DbType.Int16, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                parms.Add("@Term", DbType.String, objscholasticMasterBO.Term, ParameterDirection.Input);
                
                // @RankList carries the student rows built above, while the scalar parameters
                // select the class, section, term and action for the procedure.
                parms.AddSQL("@RankList", System.Data.SqlDbType.Structured, dtScholasticMarksList, ParameterDirection.Input);
                parms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				
                executorOutput.ExecuteDataSet(CommandType.StoredProcedure, "Reportcard.StudentRankForReportcardproc", dsResult, tableNames, parms);
                
                var rCode = Convert.ToString(parms.GetOutputParamValue("@Rcode"));
                var rMsg = Convert.ToString(parms.GetOutputParamValue("@Rmessage"));
                objResponsebo = new ResponsescholasticMasterBO();
                List<scholasticMasterBO> lobjscholasticMasterBO = new List<scholasticMasterBO>();
                // Json.NET writes a DataTable as an array of objects keyed by column name. The
                // caller therefore gets the rank rows without a matching C# type, and if no result
                // set comes back, Tables[0] throws and the catch block responds.
                lobjscholasticMasterBO.Add(new scholasticMasterBO
                {
                    dtaScholasticString = JsonConvert.SerializeObject(dsResult.Tables[0])
                });
                // The code and message come straight from the procedure's output parameters, even
                // when the serialized table is empty.
                objResponsebo.responseCode = rCode;
                objResponsebo.responseMessage = rMsg;
                objResponsebo.responseObject = lobjscholasticMasterBO;
            }
            catch (Exception ex)
            {
                objResponsebo = new ResponsescholasticMasterBO();
                objResponsebo.responseCode = "0";
                objResponsebo.responseMessage = ex.Message;
                objResponsebo.responseObject = null;
                return objResponsebo;
            }

            return objResponsebo;
        }
        /// <summary>
        /// ConsolidateReportLastPage below declares local lists named
        /// objScholasticStudentsMarksList2 and objScholasticStudentsMarksList3, which hide these
        /// properties inside it, so that method does not assign them.
        /// </summary>
        public List<ScholasticStudentsMarksList> objScholasticStudentsMarksList1 { get; set; }
        public List<ScholasticStudentsMarksList> objScholasticStudentsMarksList2 { get; set; }
        public List<ScholasticStudentsMarksList> objScholasticStudentsMarksList3 { get; set; }
        /// <summary>
        /// Loads the three result sets that feed the consolidated report's last page: top students,
        /// bottom students and the full class list, for one branch, class, section and term. All
        /// three are mapped to the same row shape.
        /// </summary>
        public ResponsescholasticMasterBO ConsolidateReportLastPage(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO objResponsebo = null;
            try
            {
                Hashtable htParams = new Hashtable();
                CommandExecutor executorOutput = new CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                DataSet dsResult = new DataSet();
                // The tables are read by index in this order: 0 becomes Top5, 1 becomes Last5 and
                // 2 becomes ScholasticStudentsMarksList. The procedure must return all three, or
                // the Tables[1] or Tables[2] access throws.
                string[] tableNames = new string[] { "Top5", "Last5", "AllStudent" };
                SpParameters parms = new SpParameters(RdbmsType.SqlServer);
                parms.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                parms.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                parms.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                // Term is sent as Int32 here, while SaveStudentMarksforRank sends it as a string.
                parms.Add("@Term", DbType.Int32, objscholasticMasterBO.Term, ParameterDirection.Input);
                parms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                executorOutput.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.ConsolidateReportLastPage", dsResult, tableNames, parms);
                var rCode = Convert.ToString(parms.GetOutputParamValue("@Rcode"));
                var rMsg = Convert.ToString(parms.GetOutputParamValue("@Rmessage"));
                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList = new List<ScholasticStudentsMarksList>();
                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList2 = new List<ScholasticStudentsMarksList>();
                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList3 = new List<ScholasticStudentsMarksList>();
                if (dsResult != null)
                {
                    // Column names differ from the pending-marks query. StudentMasterId fills
                    // StudentId, ClassMasterId fills ClassId, Section fills SectionId, and the
                    // student's Total is stored in MarksObtain as text.
                    if (dsResult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsResult.Tables[0].Rows)
                        {
                            objScholasticStudentsMarksList.Add(new ScholasticStudentsMarksList
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                StudentId = Convert.ToInt32(dr["StudentMasterId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ClassId = Convert.ToInt32(dr["ClassMasterId"]),
                                ClassName = Convert.ToString(dr["ClassMasterName"]),
                                SectionId = Convert.ToInt32(dr["Section"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                MarksObtain = Convert.ToString(dr["Total"]),
                                Percentage = Convert.ToString(dr["Percentage"])
                            });
                        }
                    }
                    if (dsResult.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsResult.Tables[1].Rows)
                        {
                            objScholasticStudentsMarksList2.Add(new ScholasticStudentsMarksList
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                StudentId = Convert.ToInt32(dr["StudentMasterId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ClassId = Convert.ToInt32(dr["ClassMasterId"]),
                                ClassName = Convert.ToString(dr["ClassMasterName"]),
                                SectionId = Convert.ToInt32(dr["Section"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                MarksObtain = Convert.ToString(dr["Total"]),
                                Percentage = Convert.ToString(dr["Percentage"])
                            });
                        }
                    }
                    if (dsResult.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsResult.Tables[2].Rows)
                        {
                            objScholasticStudentsMarksList3.Add(new ScholasticStudentsMarksList
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                StudentId = Convert.ToInt32(dr["StudentMasterId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ClassId = Convert.ToInt32(dr["ClassMasterId"]),
                                ClassName = Convert.ToString(dr["ClassMasterName"]),
                                SectionId = Convert.ToInt32(dr["Section"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                MarksObtain = Convert.ToString(dr["Total"]),
                                Percentage = Convert.ToString(dr["Percentage"])
                            });
                        }
                    }
                    List<scholasticMasterBO> objList = new List<scholasticMasterBO>();
                    objList.Add(new scholasticMasterBO
                    {
                        Top5 = objScholasticStudentsMarksList,
                        Last5=objScholasticStudentsMarksList2,
                        ScholasticStudentsMarksList=objScholasticStudentsMarksList3
                    });
                    objResponsebo = new ResponsescholasticMasterBO();
                    objResponsebo.responseObject = objList;
                    // Success is decided by whether any table came back, not by row counts, so
                    // three empty tables still give code "1" with RecordCount 0. For example, 5
                    // top rows, 5 bottom rows and 40 class rows give RecordCount 50.
                    if (dsResult.Tables.Count > 0)
                    {
                        objResponsebo.responseCode = "1";
                        objResponsebo.responseMessage = "Show Record";
                        objResponsebo.RecordCount = (dsResult.Tables[0].Rows.Count)+(dsResult.Tables[1].Rows.Count)+(dsResult.Tables[2].Rows.Count);
                    }
                    else
                    {
                        objResponsebo.responseCode = "0";
                        objResponsebo.responseMessage = "Record not found";
                        objResponsebo.RecordCount = 0;
                    }
                }
                else
                {
                    objResponsebo = new ResponsescholasticMasterBO();
                    objResponsebo.responseCode = "0";
                    objResponsebo.responseMessage = "Returning value is null";
                    objResponsebo.responseObject = null;
                    return objResponsebo;
                }
            }
            catch (Exception ex)
            {
                objResponsebo = new ResponsescholasticMasterBO();
                objResponsebo.responseCode = "0";
                objResponsebo.responseMessage = ex.Message;
                objResponsebo.responseObject = null;
                return objResponsebo;
            }

            return objResponsebo;
        }  
        /// <summary>
        /// Sends a list of exam tool names to the transfer procedure together with branch, session
        /// and school. It then returns the tools the procedure reports back, each with branch and
        /// tool id.
        /// </summary>
        public ResponsescholasticMasterBO TransferTooltoCurrentBranch(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO objResponsebo = null;
            try
            {
                // The table-valued parameter has a single string column, filled from ExamToolName
                // in the order the items appear in StudentIdList. If that list is null, the
                // foreach throws and the call returns code "0".
                DataTable dtExamtool = new DataTable();
                dtExamtool.Columns.Add("ExamToolName");
             
                int cnt = 1;
                foreach (StudentIdList obj in objscholasticMasterBO.StudentIdList)
                {
                    dtExamtool.Rows.Add(
                                                             obj.ExamToolName
                                                             );
                    cnt++;
                }

                Hashtable htParams = new Hashtable();
                CommandExecutor executorOutput = new CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                DataSet dsResult = new DataSet();
                string[] tableNames = new string[] { "StudentList" };
                SpParameters parms = new SpParameters(RdbmsType.SqlServer);
                // BranchId, Session and SchoolId are all sent as strings here, whatever their
                // types on the business object.
                parms.Add("@BranchId", DbType.String, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                parms.Add("@Session", DbType.String, objscholasticMasterBO.Session, ParameterDirection.Input);
                parms.Add("@SchoolId", DbType.String, objscholasticMasterBO.SchoolId, ParameterDirection.Input);
                parms.AddSQL("@Transfer", SqlDbType.Structured, dtExamtool, ParameterDirection.Input);
                parms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                executorOutput.ExecuteDataSet(CommandType.StoredProcedure, "[ReportCard].[TransferTooltoCurrentBranch]", dsResult, tableNames, parms);
                var rCode = Convert.ToString(parms.GetOutputParamValue("@Rcode"));
                var rMsg = Convert.ToString(parms.GetOutputParamValue("@Rmessage"));
                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList = new List<ScholasticStudentsMarksList>();
            
                if (dsResult != null)
                {
                    if (dsResult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsResult.Tables[0].Rows)
                        {
                            // Only BranchId, ExamToolName and ExamToolId are set on each object,
                            // and all other fields keep their defaults. The branch is read from a
                            // column spelled "Branchid", which matches on name in a DataRow
                            // regardless of case.
                            objScholasticStudentsMarksList.Add(new ScholasticStudentsMarksList
                            {
                                BranchId = Convert.ToInt32(dr["Branchid"]),
                                ExamToolName = Convert.ToString(dr["ExamToolName"]),
                                ExamToolId = Convert.ToInt32(dr["ExamToolId"])
                            });
                        }
                    }
                    List<scholasticMasterBO> objList = new List<scholasticMasterBO>();
                    objList.Add(new scholasticMasterBO
                    {
                        ScholasticStudentsMarksList = objScholasticStudentsMarksList
                    });
                    objResponsebo = new ResponsescholasticMasterBO();
                    objResponsebo.responseObject = objList;
                    // Code "1" needs at least one returned tool row. For example, 3 rows give
                    // RecordCount 3, and an empty table gives code "0" with an empty list still
                    // attached.
                    if (dsResult.Tables[0].Rows.Count > 0)
                    {
                        objResponsebo.responseCode = "1";
                        objResponsebo.responseMessage = "Show Record";
                        objResponsebo.RecordCount = (dsResult.Tables[0].Rows.Count);
                    }
                    else
                    {
                        objResponsebo.responseCode = "0";
                        objResponsebo.responseMessage = "Record not found";
                        objResponsebo.RecordCount = 0;
                    }
                }
                else
                {
                    objResponsebo = new ResponsescholasticMasterBO();
                    objResponsebo.responseCode = "0";
                    objResponsebo.responseMessage = "Returning value is null";
                    objResponsebo.responseObject = null;
                    return objResponsebo;
                }
            }
            catch (Exception ex)
            {
                objResponsebo = new ResponsescholasticMasterBO();
                objResponsebo.responseCode = "0";
                objResponsebo.responseMessage = ex.Message;
                objResponsebo.responseObject = null;
                return objResponsebo;
            }

            return objResponsebo;
        }
        /// <summary>
        /// GetStudentDetails below declares a local list with this same name, which hides the
        /// property inside it, so that method does not assign it.
        /// </summary>
        public List<GetStudentDetails> objGetStudentDetails { get; set; }
        /// <summary>
        /// Looks up the branch, session, class and section records for one student id. The rows are
        /// returned as GetStudentDetails objects on GetStudentDetailsList.
        /// </summary>
        public ResponsescholasticMasterBO GetStudentDetails(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO objResponsebo = null;
            try
            {
                Hashtable htParams = new Hashtable();
                CommandExecutor executorOutput = new CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                DataSet dsResult = new DataSet();
                string[] tableNames = new string[] { "StudentList" };
                SpParameters parms = new SpParameters(RdbmsType.SqlServer);
                // The student id is passed as a string, so the conversion to the procedure's own
                // parameter type happens at the database.
                parms.Add("@StudentId", DbType.String, objscholasticMasterBO.StudentId, ParameterDirection.Input);
                parms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                executorOutput.ExecuteDataSet(CommandType.StoredProcedure, "[ReportCard].[GetStudentDetails]", dsResult, tableNames, parms);
                var rCode = Convert.ToString(parms.GetOutputParamValue("@Rcode"));
                var rMsg = Convert.ToString(parms.GetOutputParamValue("@Rmessage"));
                List<GetStudentDetails> objGetStudentDetails = new List<GetStudentDetails>();

                if (dsResult != null)
                {
                    if (dsResult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsResult.Tables[0].Rows)
                        {
                            // Each returned row becomes one GetStudentDetails object, and a
                            // student can have several rows, for example one per session. Any of
                            // the four integer columns being DBNull throws and ends the call
                            // through the catch block.
                            objGetStudentDetails.Add(new GetStudentDetails
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                Session = Convert.ToString(dr["Session"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"])
                                
                            });
                        }
                    }
                  
                    List<scholasticMasterBO> objList = new List<scholasticMasterBO>();
                    objList.Add(new scholasticMasterBO
                    {
                        GetStudentDetailsList = objGetStudentDetails,
                    });
                    objResponsebo = new ResponsescholasticMasterBO();
                    objResponsebo.responseObject = objList;
                    // As in the other read methods, code "1" and a non-zero RecordCount appear
                    // only when the first table has rows. The empty case returns code "0" with an
                    // empty list attached.
                    if (dsResult.Tables[0].Rows.Count > 0)
                    {
                        objResponsebo.responseCode = "1";
                        objResponsebo.responseMessage = "Show Record";
                        objResponsebo.RecordCount = (dsResult.Tables[0].Rows.Count);
                    }
                    else
                    {
                        objResponsebo.responseCode = "0";
                        objResponsebo.responseMessage = "Record not found";
                        objResponsebo.RecordCount = 0;
                    }
                }
                else
                {
                    objResponsebo = new ResponsescholasticMasterBO();
                    objResponsebo.responseCode = "0";
                    objResponsebo.responseMessage = "Returning value is null";
                    objResponsebo.responseObject = null;
                    return objResponsebo;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the executor or the row mapping end here, and their message is
                // reported with code "0" and no data.
                objResponsebo = new ResponsescholasticMasterBO();
                objResponsebo.responseCode = "0";
                objResponsebo.responseMessage = ex.Message;
                objResponsebo.responseObject = null;
                return objResponsebo;
            }

            return objResponsebo;
        }
    }
}
