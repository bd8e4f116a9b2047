/*
 * Saves and reads student weekly reports through two SQL Server stored procedures, using the
 * connection string held in the "Setting" hashtable in ASP.NET application state.
 * SaveStudentWeeklyReport binds each field of the incoming business object to a named input
 * parameter, runs the save procedure, and copies the @Rcode and @Rmessage output parameters into a
 * response object. getWeeklyReportLastRecordByStudentId sends only the student id, turns each row
 * of the first returned table into a StudentWeeklyReportList item, and wraps that list in a
 * one-element StudentWeeklyReportBO list inside the response. Both methods catch any exception and
 * return a response with code "0" and the exception message instead of throwing. Both read
 * HttpContext.Current, so a call made outside a web request ends in that catch path.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.RALVINEX.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Net.Http;
using System.Web;
using System.Web.SessionState;

namespace BusinessLayer.RALVINEX.API
{
    /// <summary>
    /// Stateless apart from one list property. Callers reach it through the static _getInstance
    /// accessor, so one object serves every request in the application.
    /// </summary>
    public class StudentWeeklyReport
    {
        /// <summary>
        /// The instance is built on the first read of _getInstance and kept in this static field,
        /// so each later read returns that same object.
        /// </summary>
        static StudentWeeklyReport objectStudentWeeklyReport; public static StudentWeeklyReport _getInstance
        {
            get
            {
                // The instance is created only when the field is still null, so the constructor
                // runs once in the usual case.
                if (objectStudentWeeklyReport == null)
                {
                    objectStudentWeeklyReport = new StudentWeeklyReport();
                }
                return objectStudentWeeklyReport;
            }
        }

        /// <summary>
        /// Returns the stored procedure's own result code and message unchanged, with
        /// responseObject left null, so callers must read responseCode to tell whether the save
        /// worked.
        /// </summary>
        public ResponseStudentWeeklyReportBO SaveStudentWeeklyReport(StudentWeeklyReportBO objStudentWeeklyReportBO)
        {
            ResponseStudentWeeklyReportBO objStudentSchoolTemratureLogResponse = null;

            try
            {
                // A missing "Setting" entry or "ConnectionString" key makes this line or the next
                // throw, which produces the code "0" response from the catch block.
                Hashtable _setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExecutor = new CommandExecutor(_setting["ConnectionString"].ToString(), true);

                DataSet ds = new DataSet();
                SpParameters objParameter = new SpParameters(RdbmsType.SqlServer);
                // The five ids, including CreatedBy, are sent as 32-bit integers. The report
                // fields that follow are all sent as strings.
                objParameter.Add("@BranchId", DbType.Int32, objStudentWeeklyReportBO.BranchId, ParameterDirection.Input);
                objParameter.Add("@ClassId", DbType.Int32, objStudentWeeklyReportBO.ClassId, ParameterDirection.Input);
                objParameter.Add("@SectionId", DbType.Int32, objStudentWeeklyReportBO.SectionId, ParameterDirection.Input);
                objParameter.Add("@StudentId", DbType.Int32, objStudentWeeklyReportBO.StudentId, ParameterDirection.Input);
                objParameter.Add("@CreatedBy", DbType.Int32, objStudentWeeklyReportBO.CreatedBy, ParameterDirection.Input);


                // Parameter names must match the procedure's parameter names exactly, because the
                // binding is by name. A rename on either side breaks the save.
                objParameter.Add("@behavior_Hobby_specialties", DbType.String, objStudentWeeklyReportBO.behavior_Hobby_specialties, ParameterDirection.Input);
                objParameter.Add("@Handwriting_Presentation", DbType.String, objStudentWeeklyReportBO.Handwriting_Presentation, ParameterDirection.Input);
                objParameter.Add("@Present_Absent_Days", DbType.String, objStudentWeeklyReportBO.Present_Absent_Days, ParameterDirection.Input);
                objParameter.Add("@Pending_Work_Subject", DbType.String, objStudentWeeklyReportBO.Pending_Work_Subject, ParameterDirection.Input);
                objParameter.Add("@Student_uniform_smartness_report", DbType.String, objStudentWeeklyReportBO.Student_uniform_smartness_report, ParameterDirection.Input);
                objParameter.Add("@Health_Issue", DbType.String, objStudentWeeklyReportBO.Health_Issue, ParameterDirection.Input);
                objParameter.Add("@complaint_parent_student", DbType.String, objStudentWeeklyReportBO.complaint_parent_student, ParameterDirection.Input);
                objParameter.Add("@complaint_teacher", DbType.String, objStudentWeeklyReportBO.complaint_teacher, ParameterDirection.Input);
                objParameter.Add("@Favourite_subject", DbType.String, objStudentWeeklyReportBO.Favourite_subject, ParameterDirection.Input);
                objParameter.Add("@Improvement_subject_area", DbType.String, objStudentWeeklyReportBO.Improvement_subject_area, ParameterDirection.Input);
                objParameter.Add("@Extra_assignments", DbType.String, objStudentWeeklyReportBO.Extra_assignments, ParameterDirection.Input);
                objParameter.Add("@Performance_PA_Term_exam", DbType.String, objStudentWeeklyReportBO.Performance_PA_Term_exam, ParameterDirection.Input);
                objParameter.Add("@Discipline_In_class", DbType.String, objStudentWeeklyReportBO.Discipline_In_class, ParameterDirection.Input);
                objParameter.Add("@Activities_In_class", DbType.String, objStudentWeeklyReportBO.Activities_In_class, ParameterDirection.Input);
                objParameter.Add("@Food_hygiene", DbType.String, objStudentWeeklyReportBO.Food_hygiene, ParameterDirection.Input);
                objParameter.Add("@Parents_care", DbType.String, objStudentWeeklyReportBO.Parents_care, ParameterDirection.Input);
                objParameter.Add("@Parents_Diary_Note", DbType.String, objStudentWeeklyReportBO.Parents_Diary_Note, ParameterDirection.Input);
                objParameter.Add("@Participate_assemblies_and_activities", DbType.String, objStudentWeeklyReportBO.Participate_assemblies_and_activities, ParameterDirection.Input);
                objParameter.Add("@apologies_received", DbType.String, objStudentWeeklyReportBO.apologies_received, ParameterDirection.Input);
                objParameter.Add("@Apologies_signed_by_parents_not", DbType.String, objStudentWeeklyReportBO.Apologies_signed_by_parents_not, ParameterDirection.Input);
                objParameter.Add("@Warning_given_Student", DbType.String, objStudentWeeklyReportBO.Warning_given_Student, ParameterDirection.Input);
                objParameter.Add("@Books_or_notebooks_tools_record", DbType.String, objStudentWeeklyReportBO.Books_or_notebooks_tools_record, ParameterDirection.Input);
                objParameter.Add("@English_speaking", DbType.String, objStudentWeeklyReportBO.English_speaking, ParameterDirection.Input);
                objParameter.Add("@FeesStatus", DbType.String, objStudentWeeklyReportBO.FeesStatus, ParameterDirection.Input);
                objParameter.Add("@Class_incharge", DbType.String, objStudentWeeklyReportBO.Class_incharge, ParameterDirection.Input);
                objParameter.Add("@School_diary_notes", DbType.String, objStudentWeeklyReportBO.School_diary_notes, ParameterDirection.Input);
                objParameter.Add("@PTM_record", DbType.String, objStudentWeeklyReportBO.PTM_record, ParameterDirection.Input);
                // The visit count and the upload date below travel as strings, so the procedure
                // decides how to read their format.
                objParameter.Add("@parents_visit_Count", DbType.String, objStudentWeeklyReportBO.parents_visit_Count, ParameterDirection.Input);
                objParameter.Add("@School_property_Damage_Report", DbType.String, objStudentWeeklyReportBO.School_property_Damage_Report, ParameterDirection.Input);
                objParameter.Add("@Bus_report", DbType.String, objStudentWeeklyReportBO.Bus_report, ParameterDirection.Input);
                objParameter.Add("@TeacherReportInBus", DbType.String, objStudentWeeklyReportBO.TeacherReportInBus, ParameterDirection.Input);
                objParameter.Add("@PhoneCallToParents", DbType.String, objStudentWeeklyReportBO.PhoneCallToParents, ParameterDirection.Input);
                objParameter.Add("@StudentFeedbackFromParents", DbType.String, objStudentWeeklyReportBO.StudentFeedbackFromParents, ParameterDirection.Input);
                objParameter.Add("@ReportUploadDate", DbType.String, objStudentWeeklyReportBO.ReportUploadDate, ParameterDirection.Input);

                // The client IP comes from CommonMethods at save time, not from the business
                // object, so callers cannot supply it.
                objParameter.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // Output parameters are seeded with 0 and an empty string; the procedure is
                // expected to overwrite them.
                objParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Runs as a non-query, so the save reads any result only through the output
                // parameters, never from a result set.
                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SaveStudentWeeklyReport", objParameter);

                // Convert.ToString turns a null or DBNull output into an empty string, so
                // responseCode and responseMessage are never null here.
                String Rcode = Convert.ToString(objParameter.GetOutputParamValue("@Rcode"));
                String Rmessage = Convert.ToString(objParameter.GetOutputParamValue("@Rmessage"));


                objStudentSchoolTemratureLogResponse = new ResponseStudentWeeklyReportBO();
                objStudentSchoolTemratureLogResponse.responseCode = Rcode;
                objStudentSchoolTemratureLogResponse.responseMessage = Rmessage;
                objStudentSchoolTemratureLogResponse.responseObject = null;
            }
            catch (Exception ex)
            {
                // Any failure in the try block, from the settings lookup through the database
                // call, lands here. Code "0" is also the code the read method uses for "Record not
                // found".
                objStudentSchoolTemratureLogResponse = new ResponseStudentWeeklyReportBO();
                objStudentSchoolTemratureLogResponse.responseCode = "0";
                objStudentSchoolTemratureLogResponse.responseMessage = ex.Message;
                objStudentSchoolTemratureLogResponse.responseObject = null;
                return objStudentSchoolTemratureLogResponse;
            }
            return objStudentSchoolTemratureLogResponse;
        }


        /// <summary>
        /// The read method declares a local list with this same name, which hides the property
        /// inside that method.
        /// </summary>
        public List<StudentWeeklyReportList> objStudentWeeklyReportList
        {
            get;
            set;
        }
        /// <summary>
        /// Fetches the report rows the "last record" procedure returns for one student. The
        /// response code is set from the row count alone: "1" when the first table has rows and "0"
        /// when it is empty.
        /// </summary>
        public ResponseStudentWeeklyReportBO getWeeklyReportLastRecordByStudentId(StudentWeeklyReportBO objStudentWeeklyReportBO)
        {
            ResponseStudentWeeklyReportBO objStudentWeeklyReportResponseBO = null;

            try
            {
                Hashtable _setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExecutor = new CommandExecutor(_setting["ConnectionString"].ToString(), true);
                DataSet ds = new DataSet();
                // Gives the first result table the alias "StudentTemratureList". The code below
                // still reads it by index 0, not by this name.
                string[] tableAlias = {
                    "StudentTemratureList"
                };                

                SpParameters objParameter = new SpParameters(RdbmsType.SqlServer);
                // Only StudentId is sent. The other fields of the incoming object are ignored by
                // this method.
                objParameter.Add("@StudentId", DbType.Int32, objStudentWeeklyReportBO.StudentId, ParameterDirection.Input);
               
                objParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Fills ds with the procedure's result sets under the aliases above. The output
                // parameters are read after this call returns.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "getWeeklyReportLastRecord", ds, tableAlias, objParameter);

                String Rcode = Convert.ToString(objParameter.GetOutputParamValue("@Rcode"));
                String Rmessage = Convert.ToString(objParameter.GetOutputParamValue("@Rmessage"));

                List<StudentWeeklyReportList> objStudentWeeklyReportList = new List<StudentWeeklyReportList>();
                // ds is always non-null here because it was created above. If the procedure
                // returns no result set, Tables[0] throws and the catch block's code "0" response
                // is returned.
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Each id column uses Convert.ToInt32, which throws on DBNull, so a row
                        // with a null id fails the whole call. Text columns use Convert.ToString,
                        // which gives an empty string for DBNull. A missing column name throws an
                        // ArgumentException, which ends in the catch block.
                        objStudentWeeklyReportList.Add(new StudentWeeklyReportList
                        {
                            Id = Convert.ToInt32(dr["Id"]),
                            BranchId = Convert.ToInt32(dr["BranchId"]),
                            ClassId = Convert.ToInt32(dr["ClassId"]),
                            SectionId = Convert.ToInt32(dr["SectionId"]),
                            StudentId = Convert.ToInt32(dr["StudentId"]),
                            behavior_Hobby_specialties = Convert.ToString(dr["behavior_Hobby_specialties"]),
                            Handwriting_Presentation = Convert.ToString(dr["Handwriting_Presentation"]),
                            Present_Absent_Days = Convert.ToString(dr["Present_Absent_Days"]),
                            Pending_Work_Subject = Convert.ToString(dr["Pending_Work_Subject"]),
                            Student_uniform_smartness_report = Convert.ToString(dr["Student_uniform_smartness_report"]),
                            Health_Issue = Convert.ToString(dr["Health_Issue"]),
                            complaint_parent_student = Convert.ToString(dr["complaint_parent_student"]),
                            complaint_teacher = Convert.ToString(dr["complaint_teacher"]),
                            Favourite_subject = Convert.ToString(dr["Favourite_subject"]),
                            Improvement_subject_area = Convert.ToString(dr["Improvement_subject_area"]),
                            Extra_assignments = Convert.ToString(dr["Extra_assignments"]),
                            Performance_PA_Term_exam = Convert.ToString(dr["Performance_PA_Term_exam"]),
                            Discipline_In_class = Convert.ToString(dr["Discipline_In_class"]),
                            Activities_In_class = Convert.ToString(dr["Activities_In_class"]),
                            Food_hygiene = Convert.ToString(dr["Food_hygiene"]),
                            Parents_care = Convert.ToString(dr["Parents_care"]),
                            Parents_Diary_Note = Convert.ToString(dr["Parents_Diary_Note"]),
                            Participate_assemblies_and_activities = Convert.ToString(dr["Participate_assemblies_and_activities"]),
                            apologies_received = Convert.ToString(dr["apologies_received"]),
                            Apologies_signed_by_parents_not = Convert.ToString(dr["Apologies_signed_by_parents_not"]),
                            Warning_given_Student = Convert.ToString(dr["Warning_given_Student"]),
                            Books_or_notebooks_tools_record = Convert.ToString(dr["Books_or_notebooks_tools_record"]),
                            FeesStatus = Convert.ToString(dr["FeesStatus"]),
                            Class_incharge = Convert.ToString(dr["Class_incharge"]),
                            School_diary_notes = Convert.ToString(dr["School_diary_notes"]),
                            PTM_record = Convert.ToString(dr["PTM_record"]),
                            parents_visit_Count = Convert.ToString(dr["parents_visit_Count"]),
                            School_property_Damage_Report = Convert.ToString(dr["School_property_Damage_Report"]),
                            Bus_report = Convert.ToString(dr["Bus_report"]),
                            TeacherReportInBus = Convert.ToString(dr["TeacherReportInBus"]),
                            PhoneCallToParents = Convert.ToString(dr["PhoneCallToParents"]),
                            StudentFeedbackFromParents = Convert.ToString(dr["StudentFeedbackFromParents"]),
                            ReportUploadDate = Convert.ToString(dr["ReportUploadDate"]),
                            English_speaking = Convert.ToString(dr["English_speaking"]),
                            CreateOn = Convert.ToString(dr["CreateOn"]),

                        });
                    }
                }

                // The rows are always wrapped in exactly one StudentWeeklyReportBO, even when the
                // list is empty. Callers therefore always find responseObject holding one element
                // on the non-error path.
                List<StudentWeeklyReportBO> studentWeeklyReportBOs = new List<StudentWeeklyReportBO>();
                studentWeeklyReportBOs.Add(new StudentWeeklyReportBO
                {
                    StudentWeeklyReportList = objStudentWeeklyReportList,

                });

                objStudentWeeklyReportResponseBO = new ResponseStudentWeeklyReportBO();
                objStudentWeeklyReportResponseBO.responseObject = studentWeeklyReportBOs;

                // Example: two rows returned gives responseCode "1", "Show Record" and RecordCount
                // 2. No rows gives "0", "Record not found" and RecordCount 0, while responseObject
                // still holds the wrapper with an empty list.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    objStudentWeeklyReportResponseBO.responseCode = "1";
                    objStudentWeeklyReportResponseBO.responseMessage = "Show Record";
                    objStudentWeeklyReportResponseBO.RecordCount = ds.Tables[0].Rows.Count;
                }
                else
                {
                    objStudentWeeklyReportResponseBO.responseCode = "0";
                    objStudentWeeklyReportResponseBO.responseMessage = "Record not found";
                    objStudentWeeklyReportResponseBO.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                // On error responseObject is null and RecordCount is not assigned here, unlike the
                // not-found case above, where responseObject still holds the empty wrapper.
                objStudentWeeklyReportResponseBO = new ResponseStudentWeeklyReportBO();
                objStudentWeeklyReportResponseBO.responseCode = "0";
                objStudentWeeklyReportResponseBO.responseMessage = ex.Message;
                objStudentWeeklyReportResponseBO.responseObject = null;
                return objStudentWeeklyReportResponseBO;
            }
            return objStudentWeeklyReportResponseBO;
        }
    }
}
