/*
 * Calls ReportCard stored procedures on SQL Server to save and read grade-subject assignments to
 * classes, and the marks students hold for them. Each of the four methods follows the same path:
 * read the connection string from the application-level "Setting" hashtable, build an SpParameters
 * set, run the procedure through CommandExecutor, then wrap the outcome in a
 * ResponseGradeSubjectMasterBO. The two save methods pack the caller's lists into DataTables sent
 * as structured parameters, and pass back the procedure's @Rcode and @Rmessage. The two get
 * methods turn the rows of the first result table into item lists. No method reads or writes
 * instance fields, and any exception ends as responseCode "0" carrying the exception message.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.Reportcard.BO;
using dal;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Web;
using System.Configuration;
using System.Data.SqlClient;

namespace BusinessLayer.Reportcard.API
{
    /// <summary>
    /// Entry point for the grade-subject procedures, normally reached through _getInstance. Because
    /// the methods keep nothing between calls, the shared instance holds no per-request data.
    /// </summary>
    public class GradeSubjectMaster
    {
        /// <summary>
        /// Shared by every request through _getInstance.
        /// </summary>
        private static GradeSubjectMaster objectGradeSubjectMaster;

        /// <summary>
        /// Creates the instance on first read and hands back that same object on every later read,
        /// for as long as the static field holds it.
        /// </summary>
        public static GradeSubjectMaster _getInstance
        {
            get
            {
                if (objectGradeSubjectMaster == null)
                {
                    objectGradeSubjectMaster = new GradeSubjectMaster();
                }
                return objectGradeSubjectMaster;
            }
        }

        public ResponseGradeSubjectMasterBO SaveGradeSubjectClassAssignment(GradeSubjectMasterBO objGradeSubjectMasterBO)
        {
            ResponseGradeSubjectMasterBO objResponseGradeSubjectMasterBO = null;

            try
            {                
                // Columns are added without a type, so the DataTable stores their values as
                // strings and SQL Server converts them to the table type's columns. Structured
                // values are matched by position, so this column order must follow the type's
                // order.
                DataTable dtCoscholasticClassList = new DataTable();
                dtCoscholasticClassList.Columns.Add("RowNo");
                dtCoscholasticClassList.Columns.Add("ClassId");

                DataTable dtCoscholasticValueList = new DataTable();
                dtCoscholasticValueList.Columns.Add("RowNo");
                dtCoscholasticValueList.Columns.Add("CommonMasterValueCode");

                // RowNo numbers the items from 1 in list order; ClassIdList entries with ClassId 5
                // and 7 become rows (1, 5) and (2, 7). An empty list sends an empty table, while a
                // null list throws in the foreach and ends in the catch.
                int index = 1;
                foreach (ClassIdList value in objGradeSubjectMasterBO.ClassIdList)
                {
                    dtCoscholasticClassList.Rows.Add(index, value.ClassId);
                    index++;
                }

                // The counter is reset so the second table also starts at RowNo 1, however many
                // classes came before.
                index = 1;
                foreach (CoscholasticValueList value in objGradeSubjectMasterBO.CoscholasticValueList)
                {
                    dtCoscholasticValueList.Rows.Add(index, value.CommonMasterValueCode);
                    index++;
                }

                Hashtable hashSetting = new Hashtable();
                // The settings hashtable comes from the application state of the current request.
                // Outside a request HttpContext.Current is null, so this access throws and the
                // catch returns code "0".
                hashSetting = (Hashtable)HttpContext.Current.Application["Setting"];

                CommandExecutor cmdExe = new CommandExecutor(hashSetting["ConnectionString"].ToString(), true);
                DataSet ds = new DataSet();

                SpParameters sqlp = new SpParameters(RdbmsType.SqlServer);
                sqlp.Add("@BranchId", DbType.Int32, objGradeSubjectMasterBO.BranchId, ParameterDirection.Input);
                sqlp.Add("@CreatedBy", DbType.Int32, objGradeSubjectMasterBO.CreatedBy, ParameterDirection.Input);
                sqlp.Add("@CommonMasterCode", DbType.Int32, objGradeSubjectMasterBO.CommonMasterCode, ParameterDirection.Input);
                sqlp.Add("@TermName", DbType.String, objGradeSubjectMasterBO.TermName, ParameterDirection.Input);
                // AddSQL is used for the two DataTables because a table-valued argument needs
                // SqlDbType.Structured, which the DbType-based Add does not offer.
                sqlp.AddSQL("@CoscholasticClassList", SqlDbType.Structured, dtCoscholasticClassList, ParameterDirection.Input);
                sqlp.AddSQL("@CoscholasticValueList", SqlDbType.Structured, dtCoscholasticValueList, ParameterDirection.Input);
                sqlp.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // The output parameters are registered with placeholder values so the procedure
                // has somewhere to write its result code and message.
                sqlp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sqlp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExe.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.SaveGradeSubjectClassAssignment", sqlp);

                // The output values are read only after ExecuteDBQuery has run; before that the
                // placeholders still hold 0 and an empty string.
                string msgCode = Convert.ToString(sqlp.GetOutputParamValue("@Rcode"));
                string msgStatus = Convert.ToString(sqlp.GetOutputParamValue("@Rmessage"));

                objResponseGradeSubjectMasterBO = new ResponseGradeSubjectMasterBO();
                objResponseGradeSubjectMasterBO.responseCode = msgCode;
                objResponseGradeSubjectMasterBO.responseMessage = msgStatus;
                objResponseGradeSubjectMasterBO.responseObject = null;
            }
            catch (Exception ex)
            {
                // Any failure here is reported as code "0" with the exception text rather than
                // rethrown. This covers building the tables, reaching the settings and running the
                // procedure.
                objResponseGradeSubjectMasterBO = new ResponseGradeSubjectMasterBO();
                objResponseGradeSubjectMasterBO.responseCode = "0";
                objResponseGradeSubjectMasterBO.responseMessage = ex.Message;
                objResponseGradeSubjectMasterBO.responseObject = null;
                return objResponseGradeSubjectMasterBO;
            }

            return objResponseGradeSubjectMasterBO;
        }

        public List<GradeSubjectList> objGradeSubjectList
        {
            get;
            set;
        }

        /// <summary>
        /// Reads the class assignments for a branch, class, master code and term from
        /// ReportCard.GetGradeSubjectClassAssignment. It returns them as the GradeSubjectList of a
        /// single GradeSubjectMasterBO inside responseObject.
        /// </summary>
        public ResponseGradeSubjectMasterBO GetGradeSubjectClassAssignment(GradeSubjectMasterBO objGradeSubjectMasterBO)
        {
            ResponseGradeSubjectMasterBO objResponseGradeSubjectMasterBO = null;

            try
            {
                Hashtable hashSetting = new Hashtable();
                hashSetting = (Hashtable)HttpContext.Current.Application["Setting"];

                CommandExecutor cmdExe = new CommandExecutor(hashSetting["ConnectionString"].ToString(), true);
                DataSet ds = new DataSet();
                // The name is given to the first table the procedure returns, and everything below
                // reads only ds.Tables[0].
                string[] strTables = new string[] { "CategoryList" };

                SpParameters sqlp = new SpParameters(RdbmsType.SqlServer);
                sqlp.Add("@BranchId", DbType.Int32, objGradeSubjectMasterBO.BranchId, ParameterDirection.Input);
                sqlp.Add("@ClassId", DbType.Int32, objGradeSubjectMasterBO.ClassId, ParameterDirection.Input);
                sqlp.Add("@CommonMasterCode", DbType.Int32, objGradeSubjectMasterBO.CommonMasterCode, ParameterDirection.Input);
                sqlp.Add("@TermName", DbType.String, objGradeSubjectMasterBO.TermName, ParameterDirection.Input);
                sqlp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sqlp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExe.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetGradeSubjectClassAssignment", ds, strTables, sqlp);

                string msgCode = Convert.ToString(sqlp.GetOutputParamValue("@Rcode"));
                string msgStatus = Convert.ToString(sqlp.GetOutputParamValue("@Rmessage"));

                // Local list that collects the mapped rows for this call; it is what ends up
                // inside the response.
                List<GradeSubjectList> objGradeSubjectList = new List<GradeSubjectList>();
                if (ds != null)
                {

                    // If the data set holds no table at all, indexing Tables[0] throws and the
                    // catch reports code "0".
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // Each row must carry all nine columns named here. Convert.ToInt32 on
                            // a DBNull value throws InvalidCastException, turning the whole call
                            // into an error, whereas Convert.ToString on DBNull gives an empty
                            // string.
                            objGradeSubjectList.Add(new GradeSubjectList
                            {
                                Id = Convert.ToInt32(row["Id"]),
                                CommonMasterCode = Convert.ToInt32(row["CommonMasterCode"]),
                                CommonMasterValueCode = Convert.ToInt32(row["CommonMasterValueCode"]),
                                ClassId = Convert.ToInt32(row["ClassId"]),
                                CommonMasterValueName = Convert.ToString(row["CommonMasterValueName"]),
                                ClassName = Convert.ToString(row["ClassName"]),
                                TermName = Convert.ToString(row["TermName"]),
                                UploadDate = Convert.ToString(row["UploadDate"]),
                                IsActive = Convert.ToString(row["IsActive"]),
                            });
                        }
                    }
                    // The wrapper list is built even when no rows came back. Callers then get one
                    // GradeSubjectMasterBO holding an empty GradeSubjectList rather than a null
                    // responseObject.
                    List<GradeSubjectMasterBO> objGradeSubjectMasterBOList = new List<GradeSubjectMasterBO>();
                    objGradeSubjectMasterBOList.Add(new GradeSubjectMasterBO { GradeSubjectList = objGradeSubjectList });

                    objResponseGradeSubjectMasterBO = new ResponseGradeSubjectMasterBO();
                    objResponseGradeSubjectMasterBO.responseObject = objGradeSubjectMasterBOList;
                    // The response code is derived from the row count, not from @Rcode. Three rows
                    // give code "1", "Show Record" and RecordCount 3; zero rows give code "0" and
                    // "Record not found".
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        objResponseGradeSubjectMasterBO.responseCode = "1";
                        objResponseGradeSubjectMasterBO.responseMessage = "Show Record";
                        objResponseGradeSubjectMasterBO.RecordCount = ds.Tables[0].Rows.Count;
                    }
                    else
                    {
                        objResponseGradeSubjectMasterBO.responseCode = "0";
                        objResponseGradeSubjectMasterBO.responseMessage = "Record not found";
                        objResponseGradeSubjectMasterBO.RecordCount = 0;
                    }
                }
                else
                {
                    objResponseGradeSubjectMasterBO = new ResponseGradeSubjectMasterBO();
                    objResponseGradeSubjectMasterBO.responseCode = "0";
                    objResponseGradeSubjectMasterBO.responseMessage = "Returning value is null";
                    objResponseGradeSubjectMasterBO.responseObject = null;
                    return objResponseGradeSubjectMasterBO;
                }
            }
            catch (Exception ex)
            {
                // Errors get code "0" and a null responseObject, the same code an empty result
                // gets. Callers tell the two apart by responseObject or by the message.
                objResponseGradeSubjectMasterBO = new ResponseGradeSubjectMasterBO();
                objResponseGradeSubjectMasterBO.responseCode = "0";
                objResponseGradeSubjectMasterBO.responseMessage = ex.Message;
                objResponseGradeSubjectMasterBO.responseObject = null;
                return objResponseGradeSubjectMasterBO;
            }

            return objResponseGradeSubjectMasterBO;
        }

        public List<StudentsMarksList> objStudentsMarksList
        {
            get;
            set;
        }

        /// <summary>
        /// Reads the students and their marks for one class, section, master value code and term
        /// from ReportCard.GetGradeSubjectStudentMarks. It returns them as the StudentsMarksList of
        /// a single GradeSubjectMasterBO, with the same row-count rules as
        /// GetGradeSubjectClassAssignment.
        /// </summary>
        public ResponseGradeSubjectMasterBO GetGradeSubjectStudentMarks(GradeSubjectMasterBO objGradeSubjectMasterBO)
        {
            ResponseGradeSubjectMasterBO objResponseGradeSubjectMasterBO = null;

            try
            {
                Hashtable hashSetting = new Hashtable();
                hashSetting = (Hashtable)HttpContext.Current.Application["Setting"];

                CommandExecutor cmdExe = new CommandExecutor(hashSetting["ConnectionString"].ToString(), true);
                DataSet ds = new DataSet();
                string[] strTables = new string[] { "CategoryList" };

                SpParameters sqlp = new SpParameters(RdbmsType.SqlServer);
                // Unlike the assignment read, this call sends no branch id; the class and section
                // ids, together with the value code and term, choose the rows.
                sqlp.Add("@ClassId", DbType.Int32, objGradeSubjectMasterBO.ClassId, ParameterDirection.Input);
                sqlp.Add("@SectionId", DbType.Int32, objGradeSubjectMasterBO.SectionId, ParameterDirection.Input);
                sqlp.Add("@CommonMasterValueCode", DbType.Int32, objGradeSubjectMasterBO.CommonMasterValueCode, ParameterDirection.Input);
                sqlp.Add("@TermName", DbType.String, objGradeSubjectMasterBO.TermName, ParameterDirection.Input);
                sqlp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sqlp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExe.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetGradeSubjectStudentMarks", ds, strTables, sqlp);

                string msgCode = Convert.ToString(sqlp.GetOutputParamValue("@Rcode"));
                string msgStatus = Convert.ToString(sqlp.GetOutputParamValue("@Rmessage"));

                List<StudentsMarksList> objStudentsMarksList = new List<StudentsMarksList>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // StudentId, ClassId, SectionId, CommonMasterCode and
                            // CommonMasterValueCode must be non-null in every row. A DBNull in any
                            // of them throws and discards the rows already mapped, while Marks is
                            // read as text.
                            objStudentsMarksList.Add(new StudentsMarksList
                            {
                                StudentId = Convert.ToInt32(row["StudentId"]),
                                ClassId = Convert.ToInt32(row["ClassId"]),
                                SectionId = Convert.ToInt32(row["SectionId"]),
                                CommonMasterCode = Convert.ToInt32(row["CommonMasterCode"]),
                                CommonMasterValueCode = Convert.ToInt32(row["CommonMasterValueCode"]),
                                StudentName = Convert.ToString(row["StudentName"]),
                                FatherName = Convert.ToString(row["FatherName"]),
                                AdmissionNumber = Convert.ToString(row["AdmissionNumber"]),
                                RollNo = Convert.ToString(row["RollNo"]),
                                MobileNo1 = Convert.ToString(row["MobileNo1"]),
                                ImagePath = Convert.ToString(row["ImagePath"]),
                                SectionName = Convert.ToString(row["SectionName"]),
                                CommonMasterValueName = Convert.ToString(row["CommonMasterValueName"]),
                                ClassName = Convert.ToString(row["ClassName"]),
                                TermName = Convert.ToString(row["TermName"]),
                                Marks = Convert.ToString(row["Marks"]),
                                UploadDate = Convert.ToString(row["UploadDate"]),
                            });
                        }
                    }

                    // As in the assignment read, the single wrapper is built whether or not rows
                    // came back.
                    List<GradeSubjectMasterBO> objGradeSubjectMasterBOList = new List<GradeSubjectMasterBO>();
                    objGradeSubjectMasterBOList.Add(new GradeSubjectMasterBO { StudentsMarksList = objStudentsMarksList });

                    objResponseGradeSubjectMasterBO = new ResponseGradeSubjectMasterBO();
                    objResponseGradeSubjectMasterBO.responseObject = objGradeSubjectMasterBOList;
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        objResponseGradeSubjectMasterBO.responseCode = "1";
                        objResponseGradeSubjectMasterBO.responseMessage = "Show Record";
                        objResponseGradeSubjectMasterBO.RecordCount = ds.Tables[0].Rows.Count;
                    }
                    else
                    {
                        objResponseGradeSubjectMasterBO.responseCode = "0";
                        objResponseGradeSubjectMasterBO.responseMessage = "Record not found";
                        objResponseGradeSubjectMasterBO.RecordCount = 0;
                    }
                }
                else
                {
                    objResponseGradeSubjectMasterBO = new ResponseGradeSubjectMasterBO();
                    objResponseGradeSubjectMasterBO.responseCode = "0";
                    objResponseGradeSubjectMasterBO.responseMessage = "Returning value is null";
                    objResponseGradeSubjectMasterBO.responseObject = null;
                    return objResponseGradeSubjectMasterBO;
                }
            }
            catch (Exception ex)
            {
                objResponseGradeSubjectMasterBO = new ResponseGradeSubjectMasterBO();
                objResponseGradeSubjectMasterBO.responseCode = "0";
                objResponseGradeSubjectMasterBO.responseMessage = ex.Message;
                objResponseGradeSubjectMasterBO.responseObject = null;
                return objResponseGradeSubjectMasterBO;
            }

            return objResponseGradeSubjectMasterBO;
        }

        public ResponseGradeSubjectMasterBO SaveGradeSubjectStudentMarks(GradeSubjectMasterBO objGradeSubjectMasterBO)
        {
            ResponseGradeSubjectMasterBO objResponseGradeSubjectMasterBO = null;

            try
            {
                // The five untyped columns hold strings. They must match the procedure's table
                // type column for column in this order, since structured values are mapped by
                // position.
                DataTable dtCoscholasticStudentMarksList = new DataTable();
                dtCoscholasticStudentMarksList.Columns.Add("RowNo");
                dtCoscholasticStudentMarksList.Columns.Add("StudentId");
                dtCoscholasticStudentMarksList.Columns.Add("CommonMasterValueCode");
                dtCoscholasticStudentMarksList.Columns.Add("CommonMasterValueName");
                dtCoscholasticStudentMarksList.Columns.Add("Marks");

                // RowNo counts the lines from 1, so two entries become rows 1 and 2, each with the
                // student's id, value code, value name and marks. A null StudentsMarksList throws
                // here and is returned through the catch as code "0".
                int index = 1;
                foreach (StudentsMarksList value in objGradeSubjectMasterBO.StudentsMarksList)
                {
                    dtCoscholasticStudentMarksList.Rows.Add(index, value.StudentId, value.CommonMasterValueCode, value.CommonMasterValueName, value.Marks);
                    index++;
                }

                Hashtable hashSetting = new Hashtable();
                hashSetting = (Hashtable)HttpContext.Current.Application["Setting"];

                CommandExecutor cmdExe = new CommandExecutor(hashSetting["ConnectionString"].ToString(), true);
                DataSet ds = new DataSet();

                SpParameters sqlp = new SpParameters(RdbmsType.SqlServer);
                sqlp.Add("@BranchId", DbType.Int32, objGradeSubjectMasterBO.BranchId, ParameterDirection.Input);
                sqlp.Add("@CreatedBy", DbType.Int32, objGradeSubjectMasterBO.CreatedBy, ParameterDirection.Input);
                sqlp.Add("@ClassId", DbType.Int32, objGradeSubjectMasterBO.ClassId, ParameterDirection.Input);
                sqlp.Add("@TermName", DbType.String, objGradeSubjectMasterBO.TermName, ParameterDirection.Input);
                // The whole marks table goes in one call, so every line reaches the procedure with
                // the same branch, creator, class and term.
                sqlp.AddSQL("@CoscholasticStudentMarksList", SqlDbType.Structured, dtCoscholasticStudentMarksList, ParameterDirection.Input);
                sqlp.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                sqlp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sqlp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // No DataSet is filled here; the outcome is taken only from the two output
                // parameters read next.
                cmdExe.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.SaveGradeSubjectStudentMarks", sqlp);

                string msgCode = Convert.ToString(sqlp.GetOutputParamValue("@Rcode"));
                string msgStatus = Convert.ToString(sqlp.GetOutputParamValue("@Rmessage"));

                objResponseGradeSubjectMasterBO = new ResponseGradeSubjectMasterBO();
                objResponseGradeSubjectMasterBO.responseCode = msgCode;
                objResponseGradeSubjectMasterBO.responseMessage = msgStatus;
                objResponseGradeSubjectMasterBO.responseObject = null;
            }
            catch (Exception ex)
            {
                // Same failure shape as the other methods: code "0", the exception text and a null
                // responseObject.
                objResponseGradeSubjectMasterBO = new ResponseGradeSubjectMasterBO();
                objResponseGradeSubjectMasterBO.responseCode = "0";
                objResponseGradeSubjectMasterBO.responseMessage = ex.Message;
                objResponseGradeSubjectMasterBO.responseObject = null;
                return objResponseGradeSubjectMasterBO;
            }

            return objResponseGradeSubjectMasterBO;
        }
    }
}
