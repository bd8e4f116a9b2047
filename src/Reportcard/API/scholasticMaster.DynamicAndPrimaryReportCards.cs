/*
 * Three report-card queries follow the same path: each builds SQL Server parameters from a
 * scholasticMasterBO and runs one ReportCard stored procedure through CommandExecutor. The
 * connection string comes from the application's "Setting" table, and the returned DataSet is read
 * by table position. The two final report card methods copy each result set row by row into typed
 * lists, while the award list turns its student rows into a JSON string. Every method wraps its
 * output in a single scholasticMasterBO inside a ResponsescholasticMasterBO, sets responseCode "1"
 * on success, and turns any exception into code "0" with the exception text. The methods use no
 * class fields, so they can be called in any order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using BusinessLayer.Reportcard.BO;
using dal;
using Newtonsoft.Json;

namespace BusinessLayer.Reportcard.API
{
    public partial class scholasticMaster
    {
        /// <summary>
        /// Loads one student's final report card for a term from
        /// ReportCard.GetFinalReportCardReportDynamic. It returns one scholasticMasterBO holding
        /// the school details, subject marks, co-scholastic grades, grade-subject grades and
        /// discipline grades. Any exception becomes responseCode "0" with the exception message and
        /// a null responseObject, so callers must check responseCode before reading the lists.
        /// </summary>
        public ResponsescholasticMasterBO GetFinalReportCardReportDynamic(scholasticMasterBO objscholasticMasterBO)
        {
            // Every exit assigns a new response before returning: the success path, the else
            // branch and the catch. Callers therefore never receive null from this method.
            ResponsescholasticMasterBO objresponseobj = null;
            try
            {
                Hashtable hshIn = new Hashtable();

                // The connection string is read from the application-wide "Setting" table, so this
                // only works inside an ASP.NET request. Without HttpContext.Current or that entry,
                // a NullReferenceException is raised and lands in the catch below.
                CommandExecutor cmdExec = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // ExecuteDataSet fills this below, and every later read goes through
                // dsCMS.Tables[n] with a fixed index.
                DataSet dsCMS = new DataSet();
                // The procedure's result sets are read by position, not by these names. They must
                // come back in this order: school, scholastic, co-scholastic, grade subject,
                // discipline. A missing result set makes Tables[n] throw, and the whole call then
                // returns code "0".
                string[] strTableNames_2 = new string[] { "SchoolMaster", "ScholasticStudentList", "CoscholasticStudentList", "GradeSubjectMarksList", "DisciplineStudentList" };
                // Parameter names must match those declared by
                // ReportCard.GetFinalReportCardReportDynamic. Values are taken from the request
                // object unchanged, with no range check in this method.
                SpParameters spCMS2 = new SpParameters(RdbmsType.SqlServer);
                // BranchId, ClassId, SectionId and StudentId are all sent as Int32, and together
                // they narrow the report to one student of one section.
                spCMS2.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                spCMS2.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                spCMS2.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                spCMS2.Add("@StudentId", DbType.Int32, objscholasticMasterBO.StudentId, ParameterDirection.Input);
                // TermName is sent as a string and must match the term text the procedure filters
                // on.
                spCMS2.Add("@TermName", DbType.String, objscholasticMasterBO.TermName, ParameterDirection.Input);
                // The output parameters must be declared even though the response code below is
                // set by this method, because the procedure expects them.
                spCMS2.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spCMS2.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Runs the procedure once with dsCMS, the table names and spCMS2. Everything below
                // reads only what this call left in dsCMS.
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetFinalReportCardReportDynamic", dsCMS, strTableNames_2, spCMS2);
                string strDBRcode2 = Convert.ToString(spCMS2.GetOutputParamValue("@Rcode"));
                string strDBRmsg2 = Convert.ToString(spCMS2.GetOutputParamValue("@Rmessage"));

                // One list per result set: school from Tables[0], scholastic marks from Tables[1],
                // co-scholastic from Tables[2] into StudentsMarksList, grade subjects from
                // Tables[3] and discipline from Tables[4].
                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList = new List<ScholasticStudentsMarksList>();
                List<StudentsMarksList> objStudentsMarksList = new List<StudentsMarksList>();
                List<DisciplineMarksList> objDisciplineMarksList = new List<DisciplineMarksList>();
                List<GradeSubjectMarksList> objGradeSubjectMarksList = new List<GradeSubjectMarksList>();
                List<SchoolMasterList> objSchoolMasterList = new List<SchoolMasterList>();
                if (dsCMS != null)
                {

                    // Only the first school row is usually expected, but every row returned is
                    // added.
                    if (dsCMS.Tables[0].Rows.Count > 0)
                    {
                        // Each school row becomes one SchoolMasterList entry with every field as
                        // text, so a BranchId value of 12 arrives as the string "12".
                        foreach (DataRow dr in dsCMS.Tables[0].Rows)
                        {
                            // Releasingdate goes through Convert.ToString, so a date column is
                            // formatted in the server's current culture rather than a fixed
                            // pattern. Palace, Releasingdate and TeacherSignaturePath are read
                            // here, so the procedure must return them.
                            objSchoolMasterList.Add(new SchoolMasterList
                            {
                                BranchId = Convert.ToString(dr["BranchId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                BranchCode = Convert.ToString(dr["BranchCode"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                LandlineNo = Convert.ToString(dr["LandlineNo"]),
                                Pincode = Convert.ToString(dr["Pincode"]),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                AddressLine2 = Convert.ToString(dr["AddressLine2"]),
                                AddressLine3 = Convert.ToString(dr["AddressLine3"]),
                                AddressLine4 = Convert.ToString(dr["AddressLine4"]),
                                SocityName = Convert.ToString(dr["SocityName"]),
                                AffilatedBy = Convert.ToString(dr["AffilatedBy"]),
                                AffiliationNo = Convert.ToString(dr["AffiliationNo"]),
                                SchoolCode = Convert.ToString(dr["SchoolCode"]),
                                EmailId = Convert.ToString(dr["EmailId"]),
                                WebsiteUrl = Convert.ToString(dr["WebsiteUrl"]),
                                BranchLogo = Convert.ToString(dr["BranchLogo"]),
                                Palace = Convert.ToString(dr["Palace"]),
                                Releasingdate = Convert.ToString(dr["Releasingdate"]),
                                TeacherSignaturePath = Convert.ToString(dr["TeacherSignaturePath"]),
                            });
                        }
                    }

                    // Integer columns go through Convert.ToInt32, which throws on DBNull. A null
                    // StudentId, SubjectMasterID, IsOptional and so on therefore fails the whole
                    // call. String columns go through Convert.ToString, which turns DBNull into an
                    // empty string.
                    if (dsCMS.Tables[1].Rows.Count > 0)
                    {
                        // Rows are copied one to one in the order the procedure returns them. No
                        // grouping, sorting or de-duplication happens here, so repeated subject
                        // rows stay repeated.
                        foreach (DataRow dr in dsCMS.Tables[1].Rows)
                        {
                            // Several names differ between column and property: SubjectMasterID
                            // feeds SubjectId, and CommonMasterValueName feeds TestType. Renaming
                            // a column in the procedure makes dr[...] throw ArgumentException.
                            objScholasticStudentsMarksList.Add(new ScholasticStudentsMarksList
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                SubjectId = Convert.ToInt32(dr["SubjectMasterID"]),
                                CommonMasterCode = Convert.ToInt32(dr["CommonMasterCode"]),

                                CommonMasterValueCode = Convert.ToInt32(dr["CommonMasterValueCode"]),
                                SubjectName = Convert.ToString(dr["SubjectName"]),

                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                TestType = Convert.ToString(dr["CommonMasterValueName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                TermName = Convert.ToString(dr["TermName"]),
                                MaxMarks = Convert.ToString(dr["MaxMarks"]),
                                MarksObtain = Convert.ToString(dr["MarksObtain"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                AadharNumber = Convert.ToString(dr["AadharNumber"]),
                                DOB = Convert.ToString(dr["DOB"]),
                                BloodGroup = Convert.ToString(dr["BloodGroup"]),
                                Height = Convert.ToString(dr["Height"]),
                                Weight = Convert.ToString(dr["Weight"]),
                                RemarksTerm1 = Convert.ToString(dr["RemarksTerm1"]),
                                CBSESubjectCode = Convert.ToString(dr["CBSESubjectCode"]),
                                Additional = Convert.ToString(dr["Additional"]),
                                IsOptional = Convert.ToInt32(dr["IsOptional"]),
                                IsAdditional = Convert.ToInt32(dr["IsAdditional"]),
                                IsCompulsory = Convert.ToInt32(dr["IsCompulsory"]),
                            });
                        }
                    }

                    // The co-scholastic result set is stored in StudentsMarksList, with term-wise
                    // grades in GradeTerm1 and GradeTerm2.
                    if (dsCMS.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsCMS.Tables[2].Rows)
                        {
                            // Only nine columns are read for each co-scholastic row, so every
                            // other StudentsMarksList property stays at its default in this
                            // report.
                            objStudentsMarksList.Add(new StudentsMarksList
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                CommonMasterValueCode = Convert.ToInt32(dr["CommonMasterValueCode"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                CommonMasterValueName = Convert.ToString(dr["CommonMasterValueName"]),
                                GradeTerm1 = Convert.ToString(dr["GradeTerm1"]),
                                GradeTerm2 = Convert.ToString(dr["GradeTerm2"])

                            });
                        }
                    }

                    // The fourth result set has the same shape as the co-scholastic one but is
                    // kept in a separate list.
                    if (dsCMS.Tables[3].Rows.Count > 0)
                    {
                        // Both GradeTerm1 and GradeTerm2 must exist in this result set even for a
                        // single-term report, because dr["GradeTerm2"] throws when the column is
                        // absent.
                        foreach (DataRow dr in dsCMS.Tables[3].Rows)
                        {
                            // GradeSubjectMarksList receives the same nine columns as the
                            // co-scholastic mapping, so the procedure must use identical column
                            // names in both sets.
                            objGradeSubjectMarksList.Add(new GradeSubjectMarksList
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                CommonMasterValueCode = Convert.ToInt32(dr["CommonMasterValueCode"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                CommonMasterValueName = Convert.ToString(dr["CommonMasterValueName"]),
                                GradeTerm1 = Convert.ToString(dr["GradeTerm1"]),
                                GradeTerm2 = Convert.ToString(dr["GradeTerm2"])
                            });
                        }
                    }

                    // The discipline set carries a single Marks value per row instead of per-term
                    // grades.
                    if (dsCMS.Tables[4].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsCMS.Tables[4].Rows)
                        {
                            // Marks goes through Convert.ToString, so a decimal such as 4.5 is
                            // formatted in the server's current culture; a culture with a comma
                            // separator gives "4,5".
                            objDisciplineMarksList.Add(new DisciplineMarksList
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                CommonMasterValueCode = Convert.ToInt32(dr["CommonMasterValueCode"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                CommonMasterValueName = Convert.ToString(dr["CommonMasterValueName"]),
                                Marks = Convert.ToString(dr["Marks"])
                            });
                        }
                    }

                    // The response always wraps exactly one scholasticMasterBO. Empty result sets
                    // give empty lists, not null.
                    List<scholasticMasterBO> objresponse = new List<scholasticMasterBO>();
                    // Only the five lists are set on this entry. Request fields such as BranchId
                    // or TermName are not copied into the returned object.
                    objresponse.Add(new scholasticMasterBO
                    {
                        ScholasticStudentsMarksList = objScholasticStudentsMarksList,
                        SchoolMasterList = objSchoolMasterList,
                        StudentsMarksList = objStudentsMarksList,
                        DisciplineMarksList=objDisciplineMarksList,
                        GradeSubjectMarksList = objGradeSubjectMarksList,

                    });

                    // The response is created only after all five mappings finish. A conversion
                    // failure in any row discards every list, and the catch then returns a null
                    // responseObject instead of partial data.
                    objresponseobj = new ResponsescholasticMasterBO();
                    objresponseobj.responseObject = objresponse;

                    // This branch runs only after all five tables were indexed above, so it is
                    // reached only when the procedure returned at least five result sets.
                    if (dsCMS.Tables.Count > 0)
                    {
                        // Code "1" does not depend on row counts. A student with no marks at all
                        // still gets "1", "Show Record" and RecordCount 0, as long as the five
                        // result sets exist.
                        objresponseobj.responseCode = "1";
                        objresponseobj.responseMessage = "Show Record";
                        // RecordCount is the row total across all five sets. For example, 1 school
                        // row, 40 scholastic, 12 co-scholastic, 6 grade-subject and 4 discipline
                        // rows give 63.
                        objresponseobj.RecordCount = dsCMS.Tables[0].Rows.Count + dsCMS.Tables[1].Rows.Count + dsCMS.Tables[2].Rows.Count+ dsCMS.Tables[3].Rows.Count+ dsCMS.Tables[4].Rows.Count;
                    }
                    else
                    {
                        objresponseobj.responseCode = "0";
                        objresponseobj.responseMessage = "Record not found";
                        objresponseobj.RecordCount = 0;
                    }
                }
                else
                {
                    objresponseobj = new ResponsescholasticMasterBO();
                    objresponseobj.responseCode = "0";
                    objresponseobj.responseMessage = "Returning value is null";
                    objresponseobj.responseObject = null;
                    return objresponseobj;
                }
            }
            catch (Exception ex)
            {
                // The exception text goes to the caller as responseMessage, for example the
                // ArgumentException that names a missing column. RecordCount is not assigned on
                // this path.
                objresponseobj = new ResponsescholasticMasterBO();
                objresponseobj.responseCode = "0";
                objresponseobj.responseMessage = ex.Message;
                objresponseobj.responseObject = null;
                return objresponseobj;
            }
            // Reached only from the success path, where responseObject holds the single-entry
            // list.
            return objresponseobj;
        }


        /// <summary>
        /// Builds an award list for one subject of a class and section in a term, from
        /// ReportCard.GetAwardListCommon. It returns the school details as a typed list and the
        /// student rows as a JSON string.
        /// </summary>
        public ResponsescholasticMasterBO GetAwardListCommon(scholasticMasterBO objscholasticMasterBO)
        {
            // As in the report-card method, each exit assigns a fresh response, so the return
            // value is never null.
            ResponsescholasticMasterBO objresponseobj = null;
            try
            {
                string jsonStr = string.Empty;
                Hashtable hshIn = new Hashtable();

                // Each call builds its own executor from the application-level connection string,
                // so nothing carries over between calls.
                CommandExecutor cmdExec = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // Receives the two result sets; only Tables[0] and Tables[1] are read below.
                DataSet dsCMS = new DataSet();
                // Two result sets are expected, in this order: school first, then the award rows.
                // Fewer than two throws on Tables[1], and the call returns code "0".
                string[] strTableNames_2 = new string[] { "SchoolMaster", "ScholasticStudentList" };
                // Parameter names must match those declared by ReportCard.GetAwardListCommon.
                SpParameters spCMS2 = new SpParameters(RdbmsType.SqlServer);
                // Branch, class and section select the group of students. All three are sent as
                // Int32, with no range check in this method.
                spCMS2.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                spCMS2.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                spCMS2.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                // SubjectId is sent here instead of StudentId, so the list covers every student in
                // the section for that subject.
                spCMS2.Add("@SubjectId", DbType.Int32, objscholasticMasterBO.SubjectId, ParameterDirection.Input);
                spCMS2.Add("@TermName", DbType.String, objscholasticMasterBO.TermName, ParameterDirection.Input);
                spCMS2.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spCMS2.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Runs ReportCard.GetAwardListCommon once; the rest of the method only reads
                // dsCMS.
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetAwardListCommon", dsCMS, strTableNames_2, spCMS2);
                string strDBRcode2 = Convert.ToString(spCMS2.GetOutputParamValue("@Rcode"));
                string strDBRmsg2 = Convert.ToString(spCMS2.GetOutputParamValue("@Rmessage"));

                // Only the school list is part of this response.
                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList = new List<ScholasticStudentsMarksList>();
                List<SchoolMasterList> objSchoolMasterList = new List<SchoolMasterList>();
                if (dsCMS != null)
                {

                    // School rows are mapped before the award rows, so a missing school column
                    // throws here and no award data is returned.
                    if (dsCMS.Tables[0].Rows.Count > 0)
                    {
                        // Each school row maps 18 columns as strings. If the procedure returns
                        // more than one school row, every one of them is added.
                        foreach (DataRow dr in dsCMS.Tables[0].Rows)
                        {
                            // This school mapping omits Palace, Releasingdate and
                            // TeacherSignaturePath, so those stay unset in award-list responses.
                            objSchoolMasterList.Add(new SchoolMasterList
                            {
                                BranchId = Convert.ToString(dr["BranchId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                BranchCode = Convert.ToString(dr["BranchCode"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                LandlineNo = Convert.ToString(dr["LandlineNo"]),
                                Pincode = Convert.ToString(dr["Pincode"]),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                AddressLine2 = Convert.ToString(dr["AddressLine2"]),
                                AddressLine3 = Convert.ToString(dr["AddressLine3"]),
                                AddressLine4 = Convert.ToString(dr["AddressLine4"]),
                                SocityName = Convert.ToString(dr["SocityName"]),
                                AffilatedBy = Convert.ToString(dr["AffilatedBy"]),
                                AffiliationNo = Convert.ToString(dr["AffiliationNo"]),
                                SchoolCode = Convert.ToString(dr["SchoolCode"]),
                                EmailId = Convert.ToString(dr["EmailId"]),
                                WebsiteUrl = Convert.ToString(dr["WebsiteUrl"]),
                                BranchLogo = Convert.ToString(dr["BranchLogo"]),
                            });
                        }
                    }

                    // The award rows are passed through untyped. Json.NET serializes a DataTable
                    // as an array of objects keyed by column name, so columns added to the
                    // procedure reach the client without code changes. With no rows,
                    // dtaScholasticString stays an empty string rather than "[]".
                    if (dsCMS.Tables[1].Rows.Count > 0)
                    {
                        // Cell values keep their JSON types: numbers stay numbers, null cells
                        // become null, and dates use Json.NET's ISO 8601 form. For example, two
                        // rows with columns RollNo and Marks give an array of two objects, each
                        // with those two keys.
                        jsonStr = JsonConvert.SerializeObject(dsCMS.Tables[1]);
                    }

                    // The response entry carries only the JSON string and the school list. The
                    // typed mark lists of scholasticMasterBO are left unset.
                    List<scholasticMasterBO> objresponse = new List<scholasticMasterBO>();
                    objresponse.Add(new scholasticMasterBO
                    {
                        dtaScholasticString = jsonStr,
                        SchoolMasterList = objSchoolMasterList,
                    });

                    // Built only after both result sets are processed, so a failure in the school
                    // mapping returns no award JSON at all.
                    objresponseobj = new ResponsescholasticMasterBO();
                    objresponseobj.responseObject = objresponse;

                    if (dsCMS.Tables.Count > 0)
                    {
                        // Code "1" is set even when the award set has no rows. In that case
                        // RecordCount counts only the school rows, for example 1.
                        objresponseobj.responseCode = "1";
                        objresponseobj.responseMessage = "Show Record";
                        // Counts school rows plus award rows. For example, 1 + 35 gives 36.
                        objresponseobj.RecordCount = dsCMS.Tables[0].Rows.Count + dsCMS.Tables[1].Rows.Count;
                    }
                    else
                    {
                        objresponseobj.responseCode = "0";
                        objresponseobj.responseMessage = "Record not found";
                        objresponseobj.RecordCount = 0;
                    }
                }
                else
                {
                    objresponseobj = new ResponsescholasticMasterBO();
                    objresponseobj.responseCode = "0";
                    objresponseobj.responseMessage = "Returning value is null";
                    objresponseobj.responseObject = null;
                    return objresponseobj;
                }
            }
            catch (Exception ex)
            {
                // RecordCount is not assigned on this path; the caller gets only code "0" and the
                // exception text.
                objresponseobj = new ResponsescholasticMasterBO();
                objresponseobj.responseCode = "0";
                objresponseobj.responseMessage = ex.Message;
                objresponseobj.responseObject = null;
                return objresponseobj;
            }
            // Success exit: responseObject holds one entry with the JSON string and the school
            // list.
            return objresponseobj;
        }


        /// <summary>
        /// Loads a primary-class final report card from ReportCard.GetFinalReportCardPrimary. It
        /// has the same inputs and error handling as the dynamic version, but expects four result
        /// sets and no grade-subject set.
        /// </summary>
        public ResponsescholasticMasterBO GetFinalReportCardReportPrimaryZENRATIA(scholasticMasterBO objscholasticMasterBO)
        {
            // Same contract as the other two methods: every exit assigns a new response, so null
            // is never returned.
            ResponsescholasticMasterBO objresponseobj = null;
            try
            {
                Hashtable hshIn = new Hashtable();

                CommandExecutor cmdExec = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // Receives four result sets, which are read below by index 0 to 3.
                DataSet dsCMS = new DataSet();
                // The expected order is school, scholastic, co-scholastic, discipline. Index 2
                // here is co-scholastic and index 3 is discipline, which differs from the dynamic
                // report, so mappings cannot be copied across unchanged.
                string[] strTableNames_2 = new string[] { "SchoolMaster", "ScholasticStudentList", "CoscholasticStudentList", "DisciplineStudentList" };
                // The inputs match the dynamic report call one for one; only the procedure name
                // and the result shape differ.
                SpParameters spCMS2 = new SpParameters(RdbmsType.SqlServer);
                spCMS2.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                spCMS2.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                spCMS2.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                // StudentId narrows all four result sets to one student.
                spCMS2.Add("@StudentId", DbType.Int32, objscholasticMasterBO.StudentId, ParameterDirection.Input);
                spCMS2.Add("@TermName", DbType.String, objscholasticMasterBO.TermName, ParameterDirection.Input);
                spCMS2.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spCMS2.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ReportCard.GetFinalReportCardPrimary runs once, and nothing after this line
                // queries the database again.
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetFinalReportCardPrimary", dsCMS, strTableNames_2, spCMS2);
                string strDBRcode2 = Convert.ToString(spCMS2.GetOutputParamValue("@Rcode"));
                string strDBRmsg2 = Convert.ToString(spCMS2.GetOutputParamValue("@Rmessage"));

                // Lists by source: school from Tables[0], scholastic from Tables[1],
                // StudentsMarksList from Tables[2] and DisciplineMarksList from Tables[3].
                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList = new List<ScholasticStudentsMarksList>();
                List<StudentsMarksList> objStudentsMarksList = new List<StudentsMarksList>();
                List<DisciplineMarksList> objDisciplineMarksList = new List<DisciplineMarksList>();
                // This list is never filled or returned by this method.
                List<GradeSubjectMarksList> objGradeSubjectMarksList = new List<GradeSubjectMarksList>();
                List<SchoolMasterList> objSchoolMasterList = new List<SchoolMasterList>();
                if (dsCMS != null)
                {

                    // This school mapping reads the same 21 columns as the dynamic report,
                    // including Palace, Releasingdate and TeacherSignaturePath.
                    if (dsCMS.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsCMS.Tables[0].Rows)
                        {
                            objSchoolMasterList.Add(new SchoolMasterList
                            {
                                BranchId = Convert.ToString(dr["BranchId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                BranchCode = Convert.ToString(dr["BranchCode"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                LandlineNo = Convert.ToString(dr["LandlineNo"]),
                                Pincode = Convert.ToString(dr["Pincode"]),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                AddressLine2 = Convert.ToString(dr["AddressLine2"]),
                                AddressLine3 = Convert.ToString(dr["AddressLine3"]),
                                AddressLine4 = Convert.ToString(dr["AddressLine4"]),
                                SocityName = Convert.ToString(dr["SocityName"]),
                                AffilatedBy = Convert.ToString(dr["AffilatedBy"]),
                                AffiliationNo = Convert.ToString(dr["AffiliationNo"]),
                                SchoolCode = Convert.ToString(dr["SchoolCode"]),
                                EmailId = Convert.ToString(dr["EmailId"]),
                                WebsiteUrl = Convert.ToString(dr["WebsiteUrl"]),
                                BranchLogo = Convert.ToString(dr["BranchLogo"]),
                                Palace = Convert.ToString(dr["Palace"]),
                                Releasingdate = Convert.ToString(dr["Releasingdate"]),
                                TeacherSignaturePath = Convert.ToString(dr["TeacherSignaturePath"]),
                            });
                        }
                    }

                    // Primary rows are per sub-subject. SubjectID, Subject, SubSubjectId and
                    // SubSubject must all be present. MarksGrade fills MarksObtain, so it may hold
                    // a grade rather than a number.
                    if (dsCMS.Tables[1].Rows.Count > 0)
                    {
                        // The integer columns here are StudentId, ClassId, SectionId, SubjectID,
                        // SubSubjectId and CommonMasterValueCode. A null in any of them throws,
                        // and the whole report returns code "0".
                        foreach (DataRow dr in dsCMS.Tables[1].Rows)
                        {
                            // MaxMarks, CommonMasterCode, IsOptional, RemarksTerm1 and
                            // CBSESubjectCode are not read here and stay at their defaults. A
                            // caller that handles both reports must not rely on them for primary
                            // classes.
                            objScholasticStudentsMarksList.Add(new ScholasticStudentsMarksList
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                TermName = Convert.ToString(dr["TermName"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                AadharNumber = Convert.ToString(dr["AadharNumber"]),
                                DOB = Convert.ToString(dr["DOB"]),
                                BloodGroup = Convert.ToString(dr["BloodGroup"]),
                                Height = Convert.ToString(dr["Height"]),
                                Weight = Convert.ToString(dr["Weight"]),
                                SubjectId = Convert.ToInt32(dr["SubjectID"]),
                                SubjectName = Convert.ToString(dr["Subject"]),
                                SubSubjectId = Convert.ToInt32(dr["SubSubjectId"]),
                                SubSubject = Convert.ToString(dr["SubSubject"]),
                                TestType = Convert.ToString(dr["CommonMasterValueName"]),
                                CommonMasterValueCode = Convert.ToInt32(dr["CommonMasterValueCode"]),
                                MarksObtain = Convert.ToString(dr["MarksGrade"])

                            });
                        }
                    }

                    // Here co-scholastic rows carry one Marks value and student details such as
                    // FatherName and ImagePath, not GradeTerm1 and GradeTerm2.
                    if (dsCMS.Tables[2].Rows.Count > 0)
                    {
                        // Rows are copied in the procedure's order, with no grouping by student or
                        // activity.
                        foreach (DataRow dr in dsCMS.Tables[2].Rows)
                        {
                            // CommonMasterCode is read as an integer here, so this set must
                            // include that column; the dynamic co-scholastic mapping does not read
                            // it.
                            objStudentsMarksList.Add(new StudentsMarksList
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
                                UploadDate = Convert.ToString(dr["UploadDate"])


                            });
                        }
                    }

                    // Discipline sits at index 3 here, while its mapping reads the same eight
                    // columns as the dynamic report's index 4.
                    if (dsCMS.Tables[3].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsCMS.Tables[3].Rows)
                        {
                            // Each row becomes one DisciplineMarksList entry, with Marks kept as
                            // text formatted by the current culture.
                            objDisciplineMarksList.Add(new DisciplineMarksList
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                CommonMasterValueCode = Convert.ToInt32(dr["CommonMasterValueCode"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                CommonMasterValueName = Convert.ToString(dr["CommonMasterValueName"]),
                                Marks = Convert.ToString(dr["Marks"])
                            });
                        }
                    }

                    // GradeSubjectMarksList is not set, so that property is left at its default in
                    // this response.
                    List<scholasticMasterBO> objresponse = new List<scholasticMasterBO>();
                    objresponse.Add(new scholasticMasterBO
                    {
                        ScholasticStudentsMarksList = objScholasticStudentsMarksList,
                        SchoolMasterList = objSchoolMasterList,
                        StudentsMarksList = objStudentsMarksList,
                        DisciplineMarksList = objDisciplineMarksList,

                    });

                    // Created only after all four mappings succeed, so no partial report is ever
                    // returned.
                    objresponseobj = new ResponsescholasticMasterBO();
                    objresponseobj.responseObject = objresponse;

                    if (dsCMS.Tables.Count > 0)
                    {
                        // Code "1" follows from the tables existing, not from their rows. A
                        // student with no primary marks still gets "Show Record" and a count that
                        // includes only the rows present.
                        objresponseobj.responseCode = "1";
                        objresponseobj.responseMessage = "Show Record";
                        // The total is over the four sets. For example, 1 + 60 + 15 + 5 gives 81.
                        objresponseobj.RecordCount = dsCMS.Tables[0].Rows.Count + dsCMS.Tables[1].Rows.Count + dsCMS.Tables[2].Rows.Count + dsCMS.Tables[3].Rows.Count;
                    }
                    else
                    {
                        objresponseobj.responseCode = "0";
                        objresponseobj.responseMessage = "Record not found";
                        objresponseobj.RecordCount = 0;
                    }
                }
                else
                {
                    objresponseobj = new ResponsescholasticMasterBO();
                    objresponseobj.responseCode = "0";
                    objresponseobj.responseMessage = "Returning value is null";
                    objresponseobj.responseObject = null;
                    return objresponseobj;
                }
            }
            catch (Exception ex)
            {
                // RecordCount is left unassigned on this path; code "0" and the exception message
                // are all the caller receives.
                objresponseobj = new ResponsescholasticMasterBO();
                objresponseobj.responseCode = "0";
                objresponseobj.responseMessage = ex.Message;
                objresponseobj.responseObject = null;
                return objresponseobj;
            }
            // Success exit, returning one scholasticMasterBO that holds the four lists.
            return objresponseobj;
        }
    }
}
