/*
 * Moves discipline (co-scholastic) report-card data between business objects and stored procedures
 * in the ReportCard schema on SQL Server. The two save methods flatten lists from a
 * DisciplineMasterBO into table-valued parameters, run a procedure with ExecuteDBQuery and return
 * the procedure's @Rcode and @Rmessage as the response. The two get methods run a procedure with
 * ExecuteDataSet, map the first result table row by row into list items, and wrap them in a single
 * DisciplineMasterBO inside the response. Every method reads its connection string from the
 * application-level "Setting" hashtable and turns any exception into a response with code "0" and
 * the exception text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;


using BusinessLayer;
using BusinessLayer.Reportcard.BO;
using dal;
using BusinessLayer.CommonClass;

namespace BusinessLayer.Reportcard.API
{
    /// <summary>
    /// Each call builds its own executor, parameter collection and tables, so results never pass
    /// from one call to the next through the shared instance.
    /// </summary>
    public class DisciplineMaster
    {
        /// <summary>
        /// Backing field for _getInstance; null until that property is first read.
        /// </summary>
        private static DisciplineMaster objectDisciplineMaster = null;
        /// <summary>
        /// Creates the instance on the first read and returns that same object on every later read.
        /// </summary>
        public static DisciplineMaster _getInstance
        {
            get
            {
                if (objectDisciplineMaster == null)
                {
                    objectDisciplineMaster = new DisciplineMaster();
                }

                return objectDisciplineMaster;
            }
        }


        //Save Coscholastic Class Assignment
        #region

        public ResponseDisciplineMasterBO SaveDisciplineClassAssignment(DisciplineMasterBO objDisciplineMasterBO)
        {
            // Sends the chosen classes and discipline values for one branch, master code and term
            // to ReportCard.SaveDisciplineClassAssignment. The response code and message come
            // straight from the procedure's output parameters; only the catch block sets a code of
            // its own ("0").
            ResponseDisciplineMasterBO objResponseDisciplineMasterBO = null;
            try
            {

                // Two table-valued parameters are built here. Their column order must match the
                // SQL table types, because SQL Server maps structured parameter columns by
                // position.
                DataTable dtblClassList = new DataTable();
                dtblClassList.Columns.Add("RowNo", typeof(string));
                dtblClassList.Columns.Add("ClassId", typeof(string));

                DataTable dtblCoscholasticValueList = new DataTable();
                dtblCoscholasticValueList.Columns.Add("RowNo", typeof(string));
                dtblCoscholasticValueList.Columns.Add("CommonMasterValueCode", typeof(string));

                // RowNo is a 1-based sequence stored as text. Example: a ClassIdList holding
                // classes 7 and 9 gives rows ("1","7") and ("2","9"). A null ClassIdList makes the
                // foreach throw, and the catch turns that into a code "0" response.
                int i = 1;
                foreach (ClassIdList categoryClassList in objDisciplineMasterBO.ClassIdList)
                {
                    dtblClassList.Rows.Add(
                        i,
                        categoryClassList.ClassId
                    );
                    i++;
                }

                // Numbering restarts at 1, so each table carries its own sequence.
                i = 1;
                foreach (CoscholasticValueList categoryValueList in objDisciplineMasterBO.CoscholasticValueList)
                {
                    dtblCoscholasticValueList.Rows.Add(
                        i,
                        categoryValueList.CommonMasterValueCode
                    );
                    i++;
                }

                Hashtable htblabc = new Hashtable();
                CommandExecutor cmdExecutor;
                // HttpContext.Current is null outside a web request, so the lookup needs a live
                // request. A missing "Setting" entry also yields null; either case throws here and
                // ends in the catch.
                Hashtable htbl = (Hashtable)HttpContext.Current.Application["Setting"];

                cmdExecutor = new CommandExecutor((string)htbl["ConnectionString"], true);

                DataSet dsDataSet = new DataSet();

                SpParameters spCollection = new SpParameters(dal.RdbmsType.SqlServer);

                spCollection.Add("@BranchId", DbType.Int32, objDisciplineMasterBO.BranchId, ParameterDirection.Input);
                spCollection.Add("@CreatedBy", DbType.Int32, objDisciplineMasterBO.CreatedBy, ParameterDirection.Input);
                spCollection.Add("@CommonMasterCode", DbType.Int32, objDisciplineMasterBO.CommonMasterCode, ParameterDirection.Input);
                spCollection.Add("@TermName", DbType.String, objDisciplineMasterBO.TermName, ParameterDirection.Input);
                // Structured passes the whole DataTable as one table-valued parameter, so all
                // classes and values reach the procedure in a single call.
                spCollection.AddSQL("@CoscholasticClassList", SqlDbType.Structured, dtblClassList, ParameterDirection.Input);
                spCollection.AddSQL("@CoscholasticValueList", SqlDbType.Structured, dtblCoscholasticValueList, ParameterDirection.Input);
                spCollection.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // The procedure writes its status code and message into these two output
                // parameters; they are read back once execution returns.
                spCollection.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spCollection.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Runs the procedure without reading a result set; output values are available
                // from spCollection only after this call returns.
                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.SaveDisciplineClassAssignment", spCollection);

                string Rcode = Convert.ToString(spCollection.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spCollection.GetOutputParamValue("@Rmessage"));

                // The response is built only after the procedure has run without throwing.
                // responseObject stays null because a save returns no data.
                objResponseDisciplineMasterBO = new ResponseDisciplineMasterBO();
                objResponseDisciplineMasterBO.responseCode = Rcode;
                objResponseDisciplineMasterBO.responseMessage = Rmessage;
                objResponseDisciplineMasterBO.responseObject = null;

            }
            catch (Exception exc)
            {
                // Any failure, from the configuration lookup to the database call, gets the same
                // reply: code "0", the exception's message and no object.
                objResponseDisciplineMasterBO = new ResponseDisciplineMasterBO();
                objResponseDisciplineMasterBO.responseCode = "0";
                objResponseDisciplineMasterBO.responseMessage = exc.Message;
                objResponseDisciplineMasterBO.responseObject = null;
                return objResponseDisciplineMasterBO;
            }

            return objResponseDisciplineMasterBO;
        }
        #endregion


        // Get Coscholastic Class Assignment
        #region
        public List<DisciplineList> objDisciplineList { get; set; }
        public ResponseDisciplineMasterBO GetDisciplineClassAssignment(DisciplineMasterBO objDisciplineMasterBO)
        {
            ResponseDisciplineMasterBO objResponseDisciplineMasterBO = null;
            try
            {
                Hashtable htbl = (Hashtable)HttpContext.Current.Application["Setting"];
                string connectionString = (string)htbl["ConnectionString"];
                CommandExecutor cmdExecutor = new CommandExecutor(connectionString, true);

                DataSet dsData = new DataSet();
                // Names the first returned table; only Tables[0] is read below.
                string[] tblNames = { "CategoryList" };

                SpParameters spCollection = new SpParameters(dal.RdbmsType.SqlServer);
                spCollection.Add("@BranchId", DbType.Int32, objDisciplineMasterBO.BranchId, ParameterDirection.Input);
                spCollection.Add("@ClassId", DbType.Int32, objDisciplineMasterBO.ClassId, ParameterDirection.Input);
                spCollection.Add("@CommonMasterCode", DbType.Int32, objDisciplineMasterBO.CommonMasterCode, ParameterDirection.Input);
                spCollection.Add("@TermName", DbType.String, objDisciplineMasterBO.TermName, ParameterDirection.Input);
                spCollection.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spCollection.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Fills dsData with the procedure's result sets; the output parameters are read
                // after this call.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetDisciplineClassAssignment", dsData, tblNames, spCollection);

                string Rcode = Convert.ToString(spCollection.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spCollection.GetOutputParamValue("@Rmessage"));

                // This local list collects the mapped rows. It is separate from the
                // objDisciplineList property of the same name.
                List<DisciplineList> objDisciplineList = new List<DisciplineList>();

                if (dsData != null)
                {
                    // Convert.ToInt32 throws on a DBNull in any of the four integer columns, which
                    // sends the whole call to the catch. Convert.ToString turns DBNull into an
                    // empty string. A column missing from the result also throws.
                    if (dsData.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsData.Tables[0].Rows)
                        {
                            objDisciplineList.Add(new DisciplineList()
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                CommonMasterCode = Convert.ToInt32(dr["CommonMasterCode"]),
                                CommonMasterValueCode = Convert.ToInt32(dr["CommonMasterValueCode"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),

                                CommonMasterValueName = Convert.ToString(dr["CommonMasterValueName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                TermName = Convert.ToString(dr["TermName"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                IsActive = Convert.ToString(dr["IsActive"]),

                            });
                        }
                    }

                    // The list is wrapped in one DisciplineMasterBO inside a one-element list, so
                    // callers read responseObject[0].DisciplineList. The wrapping happens even
                    // when no rows came back.
                    List<DisciplineMasterBO> rptBOs = new List<DisciplineMasterBO>();
                    rptBOs.Add(new DisciplineMasterBO()
                    {
                        DisciplineList = objDisciplineList

                    });
                    objResponseDisciplineMasterBO = new ResponseDisciplineMasterBO();
                    objResponseDisciplineMasterBO.responseObject = rptBOs;

                    // Example: 3 rows give code "1", "Show Record" and RecordCount 3. Zero rows
                    // give code "0", "Record not found" and RecordCount 0, and an empty
                    // DisciplineList is still present in responseObject.
                    if (dsData.Tables[0].Rows.Count > 0)
                    {
                        objResponseDisciplineMasterBO.responseCode = "1";
                        objResponseDisciplineMasterBO.responseMessage = "Show Record";
                        objResponseDisciplineMasterBO.RecordCount = dsData.Tables[0].Rows.Count;
                    }
                    else
                    {
                        objResponseDisciplineMasterBO.responseCode = "0";
                        objResponseDisciplineMasterBO.responseMessage = "Record not found";
                        objResponseDisciplineMasterBO.RecordCount = 0;
                    }
                }
                else
                {
                    // Error-shaped reply for a null data set, with no object attached.
                    objResponseDisciplineMasterBO = new ResponseDisciplineMasterBO();
                    objResponseDisciplineMasterBO.responseCode = "0";
                    objResponseDisciplineMasterBO.responseMessage = "Returning value is null";
                    objResponseDisciplineMasterBO.responseObject = null;
                    return objResponseDisciplineMasterBO;
                }
            }
            catch (Exception exc)
            {
                objResponseDisciplineMasterBO = new ResponseDisciplineMasterBO();
                objResponseDisciplineMasterBO.responseCode = "0";
                objResponseDisciplineMasterBO.responseMessage = exc.Message;
                objResponseDisciplineMasterBO.responseObject = null;
                return objResponseDisciplineMasterBO;
            }
            return objResponseDisciplineMasterBO;
        }
        #endregion



        // Get Student Marks
        #region
        public List<StudentsMarksList> objStudentsMarksList { get; set; }
        public ResponseDisciplineMasterBO GetDisciplineStudentMarks(DisciplineMasterBO objDisciplineMasterBO)
        {
            ResponseDisciplineMasterBO objResponseDisciplineMasterBO = null;
            try
            {
                Hashtable htbl = (Hashtable)HttpContext.Current.Application["Setting"];
                string connectionString = (string)htbl["ConnectionString"];
                CommandExecutor cmdExecutor = new CommandExecutor(connectionString, true);

                DataSet dsData = new DataSet();
                // Only the first returned table is read, under the same name used by
                // GetDisciplineClassAssignment.
                string[] tblNames = { "CategoryList" };

                SpParameters spCollection = new SpParameters(dal.RdbmsType.SqlServer);
                spCollection.Add("@ClassId", DbType.Int32, objDisciplineMasterBO.ClassId, ParameterDirection.Input);
                spCollection.Add("@SectionId", DbType.Int32, objDisciplineMasterBO.SectionId, ParameterDirection.Input);
                spCollection.Add("@CommonMasterValueCode", DbType.Int32, objDisciplineMasterBO.CommonMasterValueCode, ParameterDirection.Input);
                spCollection.Add("@TermName", DbType.String, objDisciplineMasterBO.TermName, ParameterDirection.Input);
                spCollection.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spCollection.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetDisciplineStudentMarks", dsData, tblNames, spCollection);

                string Rcode = Convert.ToString(spCollection.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spCollection.GetOutputParamValue("@Rmessage"));

                List<StudentsMarksList> objStudentsMarksList = new List<StudentsMarksList>();

                if (dsData != null)
                {
                    if (dsData.Tables[0].Rows.Count > 0)
                    {
                        // The five integer columns must be non-null, or Convert.ToInt32 throws and
                        // the catch answers. Marks and UploadDate are kept as text, so a null mark
                        // becomes an empty string.
                        foreach (DataRow dr in dsData.Tables[0].Rows)
                        {
                            objStudentsMarksList.Add(new StudentsMarksList()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                CommonMasterCode = Convert.ToInt32(dr["CommonMasterCode"]),
                                CommonMasterValueCode = Convert.ToInt32(dr["CommonMasterValueCode"]),

                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),

                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                CommonMasterValueName = Convert.ToString(dr["CommonMasterValueName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                TermName = Convert.ToString(dr["TermName"]),

                                Marks = Convert.ToString(dr["Marks"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                            });
                        }
                    }

                    // Callers read responseObject[0].StudentsMarksList. The wrapper is present,
                    // holding an empty list, even when no rows match.
                    List<DisciplineMasterBO> rptBOs = new List<DisciplineMasterBO>();
                    rptBOs.Add(new DisciplineMasterBO()
                    {
                        StudentsMarksList = objStudentsMarksList

                    });
                    objResponseDisciplineMasterBO = new ResponseDisciplineMasterBO();
                    objResponseDisciplineMasterBO.responseObject = rptBOs;

                    // Same row-count rule as the class-assignment read: rows give "1" and their
                    // count, no rows give "0" with RecordCount 0.
                    if (dsData.Tables[0].Rows.Count > 0)
                    {
                        objResponseDisciplineMasterBO.responseCode = "1";
                        objResponseDisciplineMasterBO.responseMessage = "Show Record";
                        objResponseDisciplineMasterBO.RecordCount = dsData.Tables[0].Rows.Count;
                    }
                    else
                    {
                        objResponseDisciplineMasterBO.responseCode = "0";
                        objResponseDisciplineMasterBO.responseMessage = "Record not found";
                        objResponseDisciplineMasterBO.RecordCount = 0;
                    }
                }
                else
                {
                    objResponseDisciplineMasterBO = new ResponseDisciplineMasterBO();
                    objResponseDisciplineMasterBO.responseCode = "0";
                    objResponseDisciplineMasterBO.responseMessage = "Returning value is null";
                    objResponseDisciplineMasterBO.responseObject = null;
                    return objResponseDisciplineMasterBO;
                }
            }
            catch (Exception exc)
            {
                objResponseDisciplineMasterBO = new ResponseDisciplineMasterBO();
                objResponseDisciplineMasterBO.responseCode = "0";
                objResponseDisciplineMasterBO.responseMessage = exc.Message;
                objResponseDisciplineMasterBO.responseObject = null;
                return objResponseDisciplineMasterBO;
            }
            return objResponseDisciplineMasterBO;
        }
        #endregion


        //Save Student Marks
        #region

        public ResponseDisciplineMasterBO SaveDisciplineStudentMarks(DisciplineMasterBO objDisciplineMasterBO)
        {
            // Saves marks for many students in one call. The StudentsMarksList entries become rows
            // of one table-valued parameter, sent with branch, creator, class and term to
            // ReportCard.SaveDisciplineStudentMarks. The procedure's output code and message
            // become the response.
            ResponseDisciplineMasterBO objResponseDisciplineMasterBO = null;
            try
            {
                DataTable dtblStudentsMarksList = new DataTable();

                // The column order RowNo, StudentId, CommonMasterValueCode, CommonMasterValueName,
                // Marks must match the SQL table type, because structured parameters are mapped by
                // position. Every column is text, so numeric values are stored in their string
                // form.
                dtblStudentsMarksList.Columns.Add("RowNo", typeof(string));
                dtblStudentsMarksList.Columns.Add("StudentId", typeof(string));
                dtblStudentsMarksList.Columns.Add("CommonMasterValueCode", typeof(string));
                dtblStudentsMarksList.Columns.Add("CommonMasterValueName", typeof(string));
                dtblStudentsMarksList.Columns.Add("Marks", typeof(string));

                // Example: entries for students 101 and 102 give rows numbered "1" and "2". An
                // empty list sends an empty table, while a null list throws and reaches the catch.
                int i = 1;
                foreach (StudentsMarksList categoryStudentsMarksList in objDisciplineMasterBO.StudentsMarksList)
                {
                    dtblStudentsMarksList.Rows.Add(
                         i,
                         categoryStudentsMarksList.StudentId,
                         categoryStudentsMarksList.CommonMasterValueCode,
                         categoryStudentsMarksList.CommonMasterValueName,
                         categoryStudentsMarksList.Marks

                    );
                    i++;
                }
                Hashtable htblabc = new Hashtable();
                CommandExecutor cmdExecutor;
                Hashtable htbl = (Hashtable)HttpContext.Current.Application["Setting"];

                cmdExecutor = new CommandExecutor((string)htbl["ConnectionString"], true);

                DataSet dsDataSet = new DataSet();

                SpParameters spCollection = new SpParameters(dal.RdbmsType.SqlServer);

                spCollection.Add("@BranchId", DbType.Int32, objDisciplineMasterBO.BranchId, ParameterDirection.Input);
                spCollection.Add("@CreatedBy", DbType.Int32, objDisciplineMasterBO.CreatedBy, ParameterDirection.Input);
                spCollection.Add("@ClassId", DbType.Int32, objDisciplineMasterBO.ClassId, ParameterDirection.Input);
                spCollection.Add("@TermName", DbType.String, objDisciplineMasterBO.TermName, ParameterDirection.Input);
                spCollection.AddSQL("@CoscholasticStudentMarksList", SqlDbType.Structured, dtblStudentsMarksList, ParameterDirection.Input);
                spCollection.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                spCollection.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spCollection.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // No result set is read; only the output parameters report the outcome.
                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.SaveDisciplineStudentMarks", spCollection);

                string Rcode = Convert.ToString(spCollection.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spCollection.GetOutputParamValue("@Rmessage"));

                objResponseDisciplineMasterBO = new ResponseDisciplineMasterBO();
                objResponseDisciplineMasterBO.responseCode = Rcode;
                objResponseDisciplineMasterBO.responseMessage = Rmessage;
                objResponseDisciplineMasterBO.responseObject = null;

            }
            catch (Exception exc)
            {
                // Same failure shape as the other methods: code "0", the exception message and a
                // null object.
                objResponseDisciplineMasterBO = new ResponseDisciplineMasterBO();
                objResponseDisciplineMasterBO.responseCode = "0";
                objResponseDisciplineMasterBO.responseMessage = exc.Message;
                objResponseDisciplineMasterBO.responseObject = null;
                return objResponseDisciplineMasterBO;
            }

            return objResponseDisciplineMasterBO;
        }
        #endregion

    }
}
