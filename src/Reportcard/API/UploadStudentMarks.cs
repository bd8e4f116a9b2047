/*
 * Fetches and saves exam-wise student marks for a class and section through two stored procedures,
 * and returns both results in the same shape. GetStudentMarksListForReportCard sends only Action,
 * ClassId and SectionId to ReportCard.GetStudentListForUploadReportCardMarks.
 * UploadReportCardTestMarks also packs testMarksList into a table-valued parameter for
 * ReportCard.UploadReportCardTestMarksDetails. Both read the @Rcode and @Rmessage outputs and map
 * the first result table into StudentMarksList rows, one column per test. Both wrap that list in a
 * single UploadStudentMarksBO and report any exception as responseCode "0".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using BusinessLayer.CommonClass;
using BusinessLayer.Reportcard.BO;
using dal;

namespace BusinessLayer.Reportcard.API
{
    public class UploadStudentMarks
    {
        /// <summary>
        /// The lazy instance is not locked.
        /// </summary>
        private static UploadStudentMarks objectUploadStudentMarks;

        /// <summary>
        /// Creates the instance on the first read and hands back that same object on every later
        /// read.
        /// </summary>
        public static UploadStudentMarks _getInstance
        {
            get
            {
                if (objectUploadStudentMarks == null)
                {
                    objectUploadStudentMarks = new UploadStudentMarks();
                }
                return objectUploadStudentMarks;
            }
        }

        /// <summary>
        /// Neither method below assigns this property; each builds its own local list of the same
        /// name.
        /// </summary>
        public List<StudentMarksList> objStudentMarksList { get; set; }
        /// <summary>
        /// Returns one row per student and subject as read from the procedure. The test marks PT1,
        /// SE1, NB1, Half_Yearly, Yearly, PT2, SE2 and NB2 are kept as strings.
        /// </summary>
        public ResponseUploadStudentMarksBO GetStudentMarksListForReportCard(UploadStudentMarksBO objUploadStudentMarksBO)
        {
            ResponseUploadStudentMarksBO objres = new ResponseUploadStudentMarksBO();
            try
            {
                DataSet _objDataSet = new DataSet();
                // Needs a live ASP.NET request with the "Setting" hashtable in application state;
                // otherwise this or the next line throws and the catch returns code "0".
                var _settings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor _exeCom = new CommandExecutor((string)_settings["ConnectionString"], true);
                string[] TableName = new string[] { "LoanMaster" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                objSpParameters.Add("@Action", DbType.String, objUploadStudentMarksBO.Action, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objUploadStudentMarksBO.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@SectionId", DbType.Int32, objUploadStudentMarksBO.SectionId, ParameterDirection.Input);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // The result sets are read back from _objDataSet.Tables by index below; the single
                // name in TableName is not used to look them up.
                _exeCom.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetStudentListForUploadReportCardMarks", _objDataSet, TableName, objSpParameters);

                List<StudentMarksList> objStudentMarksList = new List<StudentMarksList>();
                // Output parameters are read only after ExecuteDataSet returns. @Rcode becomes
                // text, e.g. 1 becomes "1", and a DBNull output becomes an empty string.
                var code = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                var message = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                if (_objDataSet != null)
                {

                    // Tables[0] throws when no result set came back, which ends in the catch with
                    // RecordCount 0.
                    if (_objDataSet.Tables[0].Rows.Count > 0)
                    {

                        foreach (DataRow dr in _objDataSet.Tables[0].Rows)
                        {
                            // StudentId and SubjectMasterID go through Convert.ToInt32, which
                            // throws on DBNull, so a row lacking either value fails the whole
                            // call. A missing mark converts to an empty string instead, and a
                            // column absent from the result makes dr[...] throw.
                            objStudentMarksList.Add(new StudentMarksList
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                SubjectName = Convert.ToString(dr["SubjectName"]),
                                SubjectMasterID = Convert.ToInt32(dr["SubjectMasterID"]),
                                PT1 = Convert.ToString(dr["PT1"]),
                                SE1 = Convert.ToString(dr["SE1"]),
                                NB1 = Convert.ToString(dr["NB1"]),
                                Half_Yearly = Convert.ToString(dr["Half_Yearly"]),
                                Yearly = Convert.ToString(dr["Yearly"]),
                                PT2 = Convert.ToString(dr["PT2"]),
                                SE2 = Convert.ToString(dr["SE2"]),
                                NB2 = Convert.ToString(dr["NB2"]),


                            });
                        }
                    }

                    // The student list is always wrapped in a one-item list, and the inner list is
                    // empty when no rows came back.
                    List<UploadStudentMarksBO> objRespose = new List<UploadStudentMarksBO>();
                    objRespose.Add(new UploadStudentMarksBO
                    {
                        studentMarksList = objStudentMarksList,

                    });
                    objres.responseCode = code;
                    // RecordCount counts rows of the first result table, e.g. 5 students with 6
                    // subjects each gives 30.
                    objres.RecordCount = _objDataSet.Tables[0].Rows.Count;
                    objres.responseObject = objRespose;
                    objres.responseMessage = message;

                }
            }
            catch (Exception ex)
            {

                // responseObject stays unset on failure and the exception text becomes the
                // message.
                objres.responseCode = "0";
                objres.RecordCount = 0;
                objres.responseMessage = ex.Message;
            }




            return objres;

        }
        public ResponseUploadStudentMarksBO UploadReportCardTestMarks(UploadStudentMarksBO objUploadStudentMarksBO)
        {
            ResponseUploadStudentMarksBO objres = new ResponseUploadStudentMarksBO();
            try
            {
                DataSet _objDataSet = new DataSet();
                var _settings = (Hashtable)HttpContext.Current.Application["Setting"];
                var _ConnectionString = (string)_settings["ConnectionString"];
                // All four columns are untyped, so they hold strings. Their order StudentId,
                // TestType, Subject, MarksObtain must match the table type behind @MarksDetals,
                // since table-valued parameter columns are matched by position. The Subject column
                // is filled from SubjectName.
                DataTable dtetails = new DataTable();
                dtetails.Columns.Add("StudentId");
                dtetails.Columns.Add("TestType");
                dtetails.Columns.Add("Subject");
                dtetails.Columns.Add("MarksObtain");
                // Rows are added whatever the Action is. A null testMarksList throws here and is
                // reported through the catch, while an empty one sends a table with no rows.
                foreach (var item in objUploadStudentMarksBO.testMarksList)
                {
                    dtetails.Rows.Add(item.StudentId, item.TestType, item.SubjectName, item.MarksObtain);
                }
                CommandExecutor _exeCom = new CommandExecutor(_ConnectionString, true);
                string[] TableName = new string[] { "LoanMaster" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                objSpParameters.Add("@Action", DbType.String, objUploadStudentMarksBO.Action, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objUploadStudentMarksBO.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@SectionId", DbType.Int32, objUploadStudentMarksBO.SectionId, ParameterDirection.Input);
                objSpParameters.AddSQL("@MarksDetals", SqlDbType.Structured, dtetails, ParameterDirection.Input);
                objSpParameters.Add("@CreatedBy", DbType.Int32, objUploadStudentMarksBO.CreatedBy, ParameterDirection.Input);
                // CreatedBy and the IP from CommonMethods.GetIPAddress travel with the marks so
                // the procedure receives who sent them and from where.
                objSpParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                _exeCom.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.UploadReportCardTestMarksDetails", _objDataSet, TableName, objSpParameters);

                List<StudentMarksList> objStudentMarksList = new List<StudentMarksList>();
                var code = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                var message = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                if (_objDataSet != null)
                {

                    // This uses the same row mapping as GetStudentMarksListForReportCard, so this
                    // procedure's first result set must carry the same columns, PT1 through NB2
                    // included, or dr[...] throws.
                    if (_objDataSet.Tables[0].Rows.Count > 0)
                    {

                        foreach (DataRow dr in _objDataSet.Tables[0].Rows)
                        {
                            objStudentMarksList.Add(new StudentMarksList
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                SubjectName = Convert.ToString(dr["SubjectName"]),
                                SubjectMasterID = Convert.ToInt32(dr["SubjectMasterID"]),
                                PT1 = Convert.ToString(dr["PT1"]),
                                SE1 = Convert.ToString(dr["SE1"]),
                                NB1 = Convert.ToString(dr["NB1"]),
                                Half_Yearly = Convert.ToString(dr["Half_Yearly"]),
                                Yearly = Convert.ToString(dr["Yearly"]),
                                PT2 = Convert.ToString(dr["PT2"]),
                                SE2 = Convert.ToString(dr["SE2"]),
                                NB2 = Convert.ToString(dr["NB2"]),


                            });
                        }
                    }

                    List<UploadStudentMarksBO> objRespose = new List<UploadStudentMarksBO>();
                    objRespose.Add(new UploadStudentMarksBO
                    {
                        studentMarksList = objStudentMarksList,

                    });
                    // The code and message come from the procedure's output parameters, and
                    // RecordCount from the first table's row count.
                    objres.responseCode = code;
                    objres.RecordCount = _objDataSet.Tables[0].Rows.Count;
                    objres.responseObject = objRespose;
                    objres.responseMessage = message;

                }
            }
            catch (Exception ex)
            {

                objres.responseCode = "0";
                objres.RecordCount = 0;
                objres.responseMessage = ex.Message;
            }




            return objres;

        }

    }
}
