/*
 * Saves or fetches co-scholastic marks for a class and section through one stored procedure call,
 * and returns the student rows that the procedure sends back. UploadGetReportCardCoScholastics
 * does all the work. It packs the incoming marks into a table-valued parameter and runs
 * ReportCard.SaveGetTermSubbjectMarksDetails. It then reads the @Rcode and @Rmessage outputs and
 * maps the first result table into StudentCoScholasticMarksList items. Any exception, including a
 * missing application setting or a missing result table, is caught and returned as responseCode
 * "0" with the exception text.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.Reportcard.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;


namespace BusinessLayer.Reportcard.API
{
    public class UploadCoScholasticMarks
    {

        /// <summary>
        /// The lazy instance is not locked, so two requests arriving together can each create one.
        /// </summary>
        private static UploadCoScholasticMarks objectUploadCoScholasticMarks;

        /// <summary>
        /// Returns the shared instance, creating it on the first read while the static field is
        /// still null.
        /// </summary>
        public static UploadCoScholasticMarks _getInstance
        {
            get
            {
                if (objectUploadCoScholasticMarks == null)
                {
                    objectUploadCoScholasticMarks = new UploadCoScholasticMarks();
                }
                return objectUploadCoScholasticMarks;
            }
        }
        /// <summary>
        /// UploadGetReportCardCoScholastics builds a local list with this same name and never
        /// assigns this property, so calling it does not fill the property.
        /// </summary>
        public List<StudentCoScholasticMarksList> objStudentCoScholasticMarksList { get; set; }
        /// <summary>
        /// Sends Action, ClassId, SectionId, the marks table, CreatedBy and the caller's IP to the
        /// procedure. The result is a ResponseUploadCoScholasticMarksBO whose responseObject is a
        /// one-item list carrying the student rows. ClassId and SectionId go out as strings here,
        /// unlike the Int32 used in UploadStudentMarks.
        /// </summary>
        public ResponseUploadCoScholasticMarksBO UploadGetReportCardCoScholastics(UploadCoScholasticMarksBO objUploadCoScholasticMarksBO)
        {
            DataSet _objDataSet = new DataSet(); var code = "";
            string message = "";

            DataTable dtStudentAttendanceDetails = new DataTable();

            ResponseUploadCoScholasticMarksBO objres = new ResponseUploadCoScholasticMarksBO();
            try
            {

                // HttpContext.Current is null outside an ASP.NET request, and a missing "Setting"
                // entry also yields null; either way a read here or on the next line throws and
                // the catch returns code "0".
                var _settings = (Hashtable)HttpContext.Current.Application["Setting"];


                var _ConnectionString = (string)_settings["ConnectionString"];
                // Columns added without a type are string columns, so Marks and StudentId are sent
                // as text. The order Subject, Marks, StudentId has to match the table type behind
                // @Marks, because table-valued parameter columns are matched by position.
                DataTable dtStuLeave = new DataTable();
                dtStuLeave.Columns.Add("Subject");
                dtStuLeave.Columns.Add("Marks");
                dtStuLeave.Columns.Add("StudentId");
                // Only the action "save", in any letter case, copies marksList into the table; any
                // other action sends the table with no rows. A null Action throws on ToLower and
                // ends in the catch.
                if (objUploadCoScholasticMarksBO.Action.ToLower() == "save")
                {
                    foreach (var item in objUploadCoScholasticMarksBO.marksList)
                    {
                        dtStuLeave.Rows.Add(item.Subject, item.Marks, item.StudentId);
                    }
                }
                CommandExecutor _exeCom = new CommandExecutor(_ConnectionString, true);
                string[] TableName = new string[] { "LoanMaster" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                objSpParameters.Add("@Action", DbType.String, objUploadCoScholasticMarksBO.Action, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.String, objUploadCoScholasticMarksBO.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@SectionId", DbType.String, objUploadCoScholasticMarksBO.SectionId, ParameterDirection.Input);
                objSpParameters.AddSQL("@Marks", SqlDbType.Structured, dtStuLeave, ParameterDirection.Input);
                objSpParameters.Add("@CreatedBy", DbType.Int32, objUploadCoScholasticMarksBO.CreatedBy, ParameterDirection.Input);
                objSpParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                _exeCom.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.SaveGetTermSubbjectMarksDetails", _objDataSet, TableName, objSpParameters);

                List<StudentCoScholasticMarksList> objStudentCoScholasticMarksList = new List<StudentCoScholasticMarksList>();
                // @Rcode is read back only after the call and turned into text, so a returned 1
                // becomes "1", while a DBNull output becomes an empty string.
                code = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                message = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                if (_objDataSet != null)
                {

                    // Tables[0] throws when the procedure returns no result set, which the catch
                    // reports as code "0" with RecordCount 0.
                    if (_objDataSet.Tables[0].Rows.Count > 0)
                    {

                        foreach (DataRow dr in _objDataSet.Tables[0].Rows)
                        {
                            // Convert.ToInt32 throws on a DBNull StudentId, so one such row fails
                            // the whole call, while DBNull text columns convert to empty strings.
                            objStudentCoScholasticMarksList.Add(new StudentCoScholasticMarksList
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                Subject = Convert.ToString(dr["Subject"]),
                                Marks = Convert.ToString(dr["Marks"]),


                            });
                        }
                    }



                    List<UploadCoScholasticMarksBO> objRespose = new List<UploadCoScholasticMarksBO>();
                    objRespose.Add(new UploadCoScholasticMarksBO
                    {
                        studentCoScholasticMarksList = objStudentCoScholasticMarksList,

                    });

                    objres.responseCode = code;
                    // RecordCount is the row count of the first result table, e.g. 32 returned
                    // rows gives 32, whatever @Rcode says.
                    objres.RecordCount = _objDataSet.Tables[0].Rows.Count;
                    objres.responseObject = objRespose;
                    objres.responseMessage = message;
                }


            }
            catch (Exception ex)
            {

                // On failure responseObject stays unset and the message is the exception's own
                // text.
                objres.responseCode = "0";
                objres.RecordCount = 0;
                objres.responseMessage = ex.Message;
            }




            return objres;

        }
    }
}
