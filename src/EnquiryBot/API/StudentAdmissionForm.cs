/*
 * Sends one student's admission-form fields, with the chosen batch timings as a string, to a
 * stored procedure, and returns the rows it yields with the procedure's code and message.
 * GetStudentAdmissionForm reads the connection string from application settings and converts the
 * birth date from day-month-year to year-month-day text. It adds the caller's IP address and the
 * output parameters, then maps each returned row to a short StudentAdmissionFormBO. The class is
 * reached through a lazily created shared instance, and any failure returns a code "0" response
 * carrying the exception's message.
 */
using BusinessLayer.EnquiryBot.BO;
using dal;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Web;

namespace BusinessLayer.EnquiryBot.API
{
    public class StudentAdmissionForm
    {
        private static StudentAdmissionForm studentAdmissionForm;

        /// <summary>
        /// First read creates the instance and every later read returns it, so all requests go
        /// through the same object.
        /// </summary>
        public static StudentAdmissionForm _getInstance
        {
            get
            {
                if (studentAdmissionForm == null)
                {
                    studentAdmissionForm = new StudentAdmissionForm();

                }

                return studentAdmissionForm;
            }
        }

        /// <summary>
        /// Never filled in this class; each response carries the rows of its own call.
        /// </summary>
        public List<StudentAdmissionFormBO> objStudentAdmissionFormBOList { get; set; }

        public ResponseStudentAdmissionFormBO GetStudentAdmissionForm(StudentAdmissionFormBO objStudentAdmissionFormBO)
        {
            // The response stays null until the procedure has run and its rows are mapped, so a
            // normal response is only built once every step has passed.
            ResponseStudentAdmissionFormBO objResponseStudentAdmissionFormBO = null;
            try
            {
                Hashtable obj_Hashtable = new Hashtable();

                CommandExecutor ce = new CommandExecutor((string)(((((Hashtable)HttpContext.Current.Application["Setting"])))["ConnectionString"]), true);
                DataSet ds = new DataSet();
                // Names the table the procedure's result set is loaded into.
                string[] TableNames = new string[]
                {
                 "Admission from ",
                };

                SpParameters param = new SpParameters(RdbmsType.SqlServer);
                // BatchTimingIds is sent as one string exactly as given; no splitting or checking
                // of the individual ids happens here.
                param.Add("@BatchTimingIds", DbType.String, objStudentAdmissionFormBO.BatchTimingIds, ParameterDirection.Input);
                param.Add("@StudentId", DbType.Int32, objStudentAdmissionFormBO.StudentId, ParameterDirection.Input);
                param.Add("@BranchId", DbType.Int32, objStudentAdmissionFormBO.BranchId, ParameterDirection.Input);
                param.Add("@StudentName", DbType.String, objStudentAdmissionFormBO.StudentName, ParameterDirection.Input);
                param.Add("@FatherName", DbType.String, objStudentAdmissionFormBO.FatherName, ParameterDirection.Input);
                param.Add("@MotherName", DbType.String, objStudentAdmissionFormBO.MotherName, ParameterDirection.Input);
                param.Add("@CurrentSchool", DbType.String, objStudentAdmissionFormBO.CurrentSchool, ParameterDirection.Input);
                param.Add("@GenderId", DbType.Int32, objStudentAdmissionFormBO.GenderId, ParameterDirection.Input);
                param.Add("@MobileNo1", DbType.String, objStudentAdmissionFormBO.MobileNo1, ParameterDirection.Input);
                param.Add("@MobileNo2", DbType.String, objStudentAdmissionFormBO.MobileNo2, ParameterDirection.Input);
                param.Add("@EducationalBackground", DbType.String, objStudentAdmissionFormBO.EducationalBackground, ParameterDirection.Input);
                param.Add("@LandlineNo", DbType.String, objStudentAdmissionFormBO.LandlineNo, ParameterDirection.Input);
                param.Add("@AddressLine1", DbType.String, objStudentAdmissionFormBO.AddressLine1, ParameterDirection.Input);
                param.Add("@AddressLine2", DbType.String, objStudentAdmissionFormBO.AddressLine2, ParameterDirection.Input);
                // DOB must be exactly dd-MM-yyyy, e.g. "05-03-2010" becomes "2010-03-05". A null
                // DOB or another layout such as "5/3/2010" throws before the procedure runs, and
                // the catch returns that exception's message.
                param.Add("@DOB", DbType.String, DateTime.ParseExact(objStudentAdmissionFormBO.DOB, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture).ToString("yyyy-MM-dd"), ParameterDirection.Input);
                param.Add("@Guardian1Name", DbType.String, objStudentAdmissionFormBO.Guardian1Name, ParameterDirection.Input);
                param.Add("@InsertedUserID", DbType.Int32, objStudentAdmissionFormBO.InsertedUserID, ParameterDirection.Input);
                param.Add("@EmailId", DbType.String, objStudentAdmissionFormBO.EmailId, ParameterDirection.Input);
                param.Add("@IsActive", DbType.Int32, objStudentAdmissionFormBO.IsActive, ParameterDirection.Input);
                param.Add("@CreatedBy", DbType.String, objStudentAdmissionFormBO.CreatedBy, ParameterDirection.Input);
                // CreatedOn goes as DBNull on every call, and the IP address that follows is taken
                // from CommonMethods, not from the form object.
                param.Add("@CreatedOn", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                param.Add("@IPAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ce.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[AddUpdateGetBhatiaclassesAdmissionForm]", ds, TableNames, param);


                string rCode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));
                // This local list shares its name with the property, so the mapped rows go only
                // into the response. ds.Tables[0] is read with no check that a table came back;
                // with none, the indexer throws and the catch reports its message.
                List<StudentAdmissionFormBO> objStudentAdmissionFormBOList = new List<StudentAdmissionFormBO>();
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Each row must hold non-null StudentId and BranchId for Convert.ToInt32. Only
                    // these five columns are copied, so the other form fields stay at their
                    // defaults.
                    objStudentAdmissionFormBOList.Add(new StudentAdmissionFormBO
                    {
                        StudentId = Convert.ToInt32(dr["StudentId"]),
                        BranchId = Convert.ToInt32(dr["BranchId"]),
                        StudentName = Convert.ToString(dr["StudentName"]),
                        MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                        BatchTimingIds = Convert.ToString(dr["BatchTimingIds"])
                    });
                }


                // No RecordCount is set here. An empty result still gives a response with the
                // procedure's code and message and an empty list.
                objResponseStudentAdmissionFormBO = new ResponseStudentAdmissionFormBO();
                objResponseStudentAdmissionFormBO.responseCode = rCode;
                objResponseStudentAdmissionFormBO.responseMessage = rMessage;
                objResponseStudentAdmissionFormBO.responseObject = objStudentAdmissionFormBOList;




            }
            catch (Exception ex)
            {
                // The catch builds its own response and returns at once with code "0", the
                // exception's message and a null responseObject. The other classes here report
                // "Data Not Available" instead.
                objResponseStudentAdmissionFormBO = new ResponseStudentAdmissionFormBO();
                objResponseStudentAdmissionFormBO.responseCode = "0";
                objResponseStudentAdmissionFormBO.responseMessage = ex.Message;
                objResponseStudentAdmissionFormBO.responseObject = null;
                return objResponseStudentAdmissionFormBO;
            }

            return objResponseStudentAdmissionFormBO;

        }

    }
}
