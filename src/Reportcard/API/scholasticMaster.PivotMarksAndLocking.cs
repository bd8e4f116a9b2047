/*
 * Reads and writes report-card data through SQL Server stored procedures and wraps each result in
 * a ResponsescholasticMasterBO. Every method follows the same path: build a CommandExecutor from
 * the connection string held in application state, add input parameters plus the @Rcode and
 * @Rmessage outputs, run the procedure into a DataSet, then map the returned tables either to a
 * JSON string or to typed lists placed inside a single scholasticMasterBO. Two methods also send a
 * caller-supplied list of class, section and lock flags to the database as a table-valued
 * parameter. Exceptions raised inside each try block come back as code "0" with the exception
 * text, so callers learn of failures only through the response object.
 */
using BusinessLayer.Reportcard.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using BusinessLayer.CommonClass;

namespace BusinessLayer.Reportcard.API
{
    public partial class scholasticMaster
    {
        /// <summary>
        /// Returns one student row set for a class, section, subject and term as JSON text rather
        /// than typed objects. Whatever columns the procedure produces, such as one column per
        /// pivoted mark, reach the caller without needing a matching class. When the procedure has
        /// run, the response holds a one-item list even if there are no rows.
        /// </summary>
        public ResponsescholasticMasterBO GetScholasticStudentWithPivotMarks(scholasticMasterBO objscholasticMasterBO)
        {
            // Stays null until a branch assigns it, and every path below assigns it before
            // returning.
            ResponsescholasticMasterBO objRes = null;

            try
            {
                Hashtable myHashtable = new Hashtable();

                // The connection string is looked up in the "Setting" Hashtable stored in
                // application state, so this must run inside an ASP.NET request where
                // HttpContext.Current is set. Outside a request the lookup throws, and the catch
                // returns that message.
                CommandExecutor cmdExee = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet iDataSet = new DataSet();

                // Names the returned result sets in order. Only the first one is read below.
                string[] TableNames = { "StudentList" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                objSpParameters.Add("@SubjectId", DbType.Int32, objscholasticMasterBO.SubjectId, ParameterDirection.Input);
                objSpParameters.Add("@TermName", DbType.String, objscholasticMasterBO.TermName, ParameterDirection.Input);

                // Output parameters are declared with placeholder values. The procedure's real
                // values are only available after it has finished.
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmdExee.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetScholasticStudentWithPivotMarks", iDataSet, TableNames, objSpParameters);

                // Read after ExecuteDataSet, because output parameter values are filled in only
                // once the procedure call completes.
                string ResponseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                var json = "";
                if (iDataSet != null)
                {
                    // If the procedure returns no result set at all, Tables[0] throws here and the
                    // catch turns that into a code "0" response. Newtonsoft serializes a DataTable
                    // as a JSON array with one object per row and one property per column. For
                    // example, two rows with columns StudentId and Test1 become
                    // [{"StudentId":..,"Test1":..},{...}].
                    if (iDataSet.Tables[0].Rows.Count > 0)
                    {
                        json = JsonConvert.SerializeObject(iDataSet.Tables[0]);
                    }

                    // With zero rows, json stays an empty string rather than "[]", so callers
                    // reading DTScholasticMarksList must handle both forms. Wrapping the JSON in a
                    // scholasticMasterBO gives this method the same response shape as the
                    // typed-list methods.
                    List<scholasticMasterBO> objlist = new List<scholasticMasterBO>();
                    objlist.Add(new scholasticMasterBO
                    {
                        DTScholasticMarksList = json
                    });

                    objRes = new ResponsescholasticMasterBO();
                    objRes.responseObject = objlist;
                    // Code "1" means at least one row was returned. RecordCount is the row count
                    // of the first table, so 30 students give RecordCount 30.
                    if (iDataSet.Tables[0].Rows.Count > 0)
                    {
                        objRes.responseCode = "1";
                        objRes.responseMessage = "Show Record";
                        objRes.RecordCount = iDataSet.Tables[0].Rows.Count;
                    }
                    else if (iDataSet.Tables[0].Rows.Count == 0)
                    {
                        objRes.responseCode = "0";
                        objRes.responseMessage = "Record not found";
                        objRes.RecordCount = 0;
                    }
                }
                else
                {
                    objRes = new ResponsescholasticMasterBO();
                    objRes.responseCode = "0";
                    objRes.responseMessage = "Returning value is null";
                    objRes.responseObject = null;
                    return objRes;
                }
            }
            catch (Exception ex)
            {
                // Any failure ends here: a missing connection setting, a database error or a
                // missing result table. The response then has code "0", the exception text as its
                // message and no response object.
                objRes = new ResponsescholasticMasterBO();
                objRes.responseCode = "0";
                objRes.responseMessage = ex.Message;
                objRes.responseObject = null;
                return objRes;
            }
            return objRes;
        }




        /// <summary>
        /// Inside the locking methods below, a local variable of the same name hides this property,
        /// so the lists built there are returned in the response and not stored here.
        /// </summary>
        public List<ScholasticEvaluationLockingList> objScholasticEvaluationLockingList { get; set; }
        /// <summary>
        /// Saves or lists evaluation lock states for a branch, class, section, term and sub-term,
        /// depending on Action. The lock flags travel as a table-valued parameter. In either mode,
        /// the rows the procedure returns are mapped to ScholasticEvaluationLockingList items.
        /// </summary>
        public ResponsescholasticMasterBO SaveGetScholasticEvaluationLockingRecord(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO objRes = null;

            try
            {
                Hashtable myHashtable = new Hashtable();

                CommandExecutor cmdExee = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet iDataSet = new DataSet();
                string[] TableNames = { "SchoolMaster" };

                // In-memory table sent as @ClassIdSectionIdLockStatus. SQL Server matches
                // DataTable columns to the user-defined table type by position, so the order
                // RowNo, ClassId, SectionId, IsLockecd must match the type's column order. No
                // DataType is set, so each column defaults to string and values are held in their
                // string form.
                DataTable dt = new DataTable();

                dt.Columns.Add("RowNo");
                dt.Columns.Add("ClassId");
                dt.Columns.Add("SectionId");
                dt.Columns.Add("IsLockecd");
                // RowNo numbers the entries from 1 in the order received, so three entries get 1,
                // 2 and 3.
                int count = 1;
                // An empty list sends an empty table. A null list throws here, before the
                // procedure is called, and comes back through the catch as code "0".
                foreach (var item in objscholasticMasterBO.ClassIdSectionIdLockStatus)
                {
                    dt.Rows.Add(count, item.ClassId, item.SectionId, item.IsLockecd);
                    count++;
                }

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                objSpParameters.Add("@Branchd", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                objSpParameters.Add("@SubTermName", DbType.String, objscholasticMasterBO.SubTermName, ParameterDirection.Input);
                objSpParameters.Add("@TermName", DbType.String, objscholasticMasterBO.TermName, ParameterDirection.Input);
                objSpParameters.Add("@Action", DbType.String, objscholasticMasterBO.Action, ParameterDirection.Input);
                // AddSQL with SqlDbType.Structured passes the DataTable as a table-valued
                // parameter, which the DbType overload used for the other parameters cannot
                // express.
                objSpParameters.AddSQL("@ClassIdSectionIdLockStatus", SqlDbType.Structured, dt, ParameterDirection.Input);
                objSpParameters.Add("@CreatedBy", DbType.Int32, objscholasticMasterBO.CreatedBy, ParameterDirection.Input);
                objSpParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // @Rcode and @Rmessage carry the procedure's own status. They reach the caller
                // only when Action is "save".
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExee.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.SaveGetScholasticEvaluationLockingRecord", iDataSet, TableNames, objSpParameters);

                string ResponseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<ScholasticEvaluationLockingList> objScholasticEvaluationLockingList = new List<ScholasticEvaluationLockingList>();
                List<SchoolMasterList> objSchoolMasterList = new List<SchoolMasterList>();

                if (iDataSet != null)
                {
                    // Each returned row becomes a ScholasticEvaluationLockingList with every field
                    // converted to text. Convert.ToString turns a database NULL into an empty
                    // string, so a missing name or upload date arrives as "" instead of failing.
                    if (iDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in iDataSet.Tables[0].Rows)
                        {
                            objScholasticEvaluationLockingList.Add(new ScholasticEvaluationLockingList
                            {
                                ClassId = Convert.ToString(dr["ClassId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SectionId = Convert.ToString(dr["SectionId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                TermName = Convert.ToString(dr["TermName"]),
                                SubTermName = Convert.ToString(dr["SubTermName"]),
                                IsLockecd = Convert.ToString(dr["IsLockecd"]),
                                UploadDate = Convert.ToString(dr["UploadDate"])
                            });

                        }
                    }
                    // The mapped list is wrapped in one scholasticMasterBO, matching the response
                    // shape used by the other methods.
                    List<scholasticMasterBO> objlist = new List<scholasticMasterBO>();
                    objlist.Add(new scholasticMasterBO
                    {
                        ScholasticEvaluationLockingList = objScholasticEvaluationLockingList
                    });




                    objRes = new ResponsescholasticMasterBO();
                    objRes.responseObject = objlist;

                    // When at least one result set exists, Action decides the status. "save" in
                    // any letter case, such as "Save", passes through the procedure's @Rcode and
                    // @Rmessage. Any other value reports "1" and "Show Record", even when the
                    // table is empty. Action is lowered only after the procedure has run, so a
                    // null Action raises its exception after the database call.
                    if (iDataSet.Tables.Count > 0)
                    {
                        if (objscholasticMasterBO.Action.ToLower() == "save")
                        {
                            objRes.responseCode = ResponseCode;
                            objRes.responseMessage = ResponseMessage;
                        }
                        else
                        {
                            objRes.responseCode = "1";
                            objRes.responseMessage = "Show Record";
                        }
                        // RecordCount is the number of locking rows returned, in both save and
                        // list mode.
                        objRes.RecordCount = iDataSet.Tables[0].Rows.Count;
                    }
                    else if (iDataSet.Tables[0].Rows.Count == 0)
                    {
                        objRes.responseCode = "0";
                        objRes.responseMessage = "Record not found";
                        objRes.RecordCount = 0;
                    }
                }
                else
                {
                    objRes = new ResponsescholasticMasterBO();
                    objRes.responseCode = "0";
                    objRes.responseMessage = "Returning value is null";
                    objRes.responseObject = null;
                    return objRes;
                }
            }
            catch (Exception ex)
            {
                objRes = new ResponsescholasticMasterBO();
                objRes.responseCode = "0";
                objRes.responseMessage = ex.Message;
                objRes.responseObject = null;
                return objRes;
            }
            return objRes;
        }


        public ResponsescholasticMasterBO SaveGetScholasticEvaluationLockingRecordCommon(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO objRes = null;

            try
            {
                Hashtable myHashtable = new Hashtable();

                CommandExecutor cmdExee = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet iDataSet = new DataSet();
                string[] TableNames = { "SchoolMaster" };

                // Uses the same four columns in the same order as the other locking method. That
                // order must match the table type the Common procedure expects.
                DataTable dt = new DataTable();

                dt.Columns.Add("RowNo");
                dt.Columns.Add("ClassId");
                dt.Columns.Add("SectionId");
                dt.Columns.Add("IsLockecd");
                // Numbering starts at 1 and follows the list order. A null list throws here and is
                // reported through the catch before any database call.
                int count = 1;
                foreach (var item in objscholasticMasterBO.ClassIdSectionIdLockStatus)
                {
                    dt.Rows.Add(count, item.ClassId, item.SectionId, item.IsLockecd);
                    count++;
                }

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                objSpParameters.Add("@Branchd", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                objSpParameters.Add("@SubTermName", DbType.String, objscholasticMasterBO.SubTermName, ParameterDirection.Input);

                // This is the one input not present in the other locking method: the test type
                // code, taken from CommonMasterValueCode.
                objSpParameters.Add("@TestTypeCode", DbType.String, objscholasticMasterBO.CommonMasterValueCode, ParameterDirection.Input);
                objSpParameters.Add("@TermName", DbType.String, objscholasticMasterBO.TermName, ParameterDirection.Input);
                objSpParameters.Add("@Action", DbType.String, objscholasticMasterBO.Action, ParameterDirection.Input);
                objSpParameters.AddSQL("@ClassIdSectionIdLockStatus", SqlDbType.Structured, dt, ParameterDirection.Input);
                objSpParameters.Add("@CreatedBy", DbType.Int32, objscholasticMasterBO.CreatedBy, ParameterDirection.Input);
                objSpParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Output parameters are read after this call for the save-mode response below.
                cmdExee.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.SaveGetScholasticEvaluationLockingRecordCommon", iDataSet, TableNames, objSpParameters);

                string ResponseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<ScholasticEvaluationLockingList> objScholasticEvaluationLockingList = new List<ScholasticEvaluationLockingList>();
                List<SchoolMasterList> objSchoolMasterList = new List<SchoolMasterList>();

                if (iDataSet != null)
                {
                    // Rows are mapped exactly as in the other locking method, with NULL text
                    // columns becoming empty strings.
                    if (iDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in iDataSet.Tables[0].Rows)
                        {
                            objScholasticEvaluationLockingList.Add(new ScholasticEvaluationLockingList
                            {
                                ClassId = Convert.ToString(dr["ClassId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SectionId = Convert.ToString(dr["SectionId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                TermName = Convert.ToString(dr["TermName"]),
                                SubTermName = Convert.ToString(dr["SubTermName"]),
                                IsLockecd = Convert.ToString(dr["IsLockecd"]),
                                UploadDate = Convert.ToString(dr["UploadDate"])
                            });

                        }
                    }
                    List<scholasticMasterBO> objlist = new List<scholasticMasterBO>();
                    objlist.Add(new scholasticMasterBO
                    {
                        ScholasticEvaluationLockingList = objScholasticEvaluationLockingList
                    });




                    objRes = new ResponsescholasticMasterBO();
                    objRes.responseObject = objlist;

                    // Only "save" exposes the procedure's own code and message. Any other Action
                    // reports "1" and "Show Record", and RecordCount always counts the first
                    // table's rows.
                    if (iDataSet.Tables.Count > 0)
                    {
                        if (objscholasticMasterBO.Action.ToLower() == "save")
                        {
                            objRes.responseCode = ResponseCode;
                            objRes.responseMessage = ResponseMessage;
                        }
                        else
                        {
                            objRes.responseCode = "1";
                            objRes.responseMessage = "Show Record";
                        }
                        objRes.RecordCount = iDataSet.Tables[0].Rows.Count;
                    }
                    else if (iDataSet.Tables[0].Rows.Count == 0)
                    {
                        objRes.responseCode = "0";
                        objRes.responseMessage = "Record not found";
                        objRes.RecordCount = 0;
                    }
                }
                else
                {
                    objRes = new ResponsescholasticMasterBO();
                    objRes.responseCode = "0";
                    objRes.responseMessage = "Returning value is null";
                    objRes.responseObject = null;
                    return objRes;
                }
            }
            catch (Exception ex)
            {
                objRes = new ResponsescholasticMasterBO();
                objRes.responseCode = "0";
                objRes.responseMessage = ex.Message;
                objRes.responseObject = null;
                return objRes;
            }
            return objRes;
        }


        /// <summary>
        /// Loads everything needed for one student's final report card for a term: school details,
        /// scholastic marks, co-scholastic marks and discipline marks. These are returned as four
        /// typed lists in one scholasticMasterBO.
        /// </summary>
        public ResponsescholasticMasterBO GetFinalReportCardReportModelSector4(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO objRes = null;

            try
            {
                Hashtable myHashtable = new Hashtable();

                CommandExecutor cmdExee = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet iDataSet = new DataSet();

                // The four names label the result sets in the order the procedure returns them,
                // and the code below reads them by index 0 to 3. The procedure must therefore
                // return all four, even if empty; otherwise the index access throws and the catch
                // returns code "0".
                string[] TableNames = { "SchoolMaster","ScholasticStudentList", "CoscholasticStudentList", "DisciplineStudentList" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objscholasticMasterBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objscholasticMasterBO.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@SectionId", DbType.Int32, objscholasticMasterBO.SectionId, ParameterDirection.Input);
                objSpParameters.Add("@StudentId", DbType.Int32, objscholasticMasterBO.StudentId, ParameterDirection.Input);
                objSpParameters.Add("@TermName", DbType.String, objscholasticMasterBO.TermName, ParameterDirection.Input);

                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmdExee.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetFinalReportCardReportModelSector4", iDataSet, TableNames, objSpParameters);

                string ResponseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<ScholasticStudentsMarksList> objScholasticStudentsMarksList = new List<ScholasticStudentsMarksList>();
                List<StudentsMarksList> objStudentsMarksList = new List<StudentsMarksList>();
                List<DisciplineMarksList> objDisciplineMarksList = new List<DisciplineMarksList>();
                List<SchoolMasterList> objSchoolMasterList = new List<SchoolMasterList>();

                if (iDataSet != null)
                {
                    // Table 0 holds school and branch details. Every column is copied as text, so
                    // NULL values become empty strings and never fail the mapping.
                    if (iDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in iDataSet.Tables[0].Rows)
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
                                TeacherSignaturePath = Convert.ToString(dr["TeacherSignaturePath"])
                            });

                        }
                    }

                    // Table 1 holds scholastic marks. Ids and codes go through Convert.ToInt32, so
                    // a NULL in StudentId, ClassId, SectionId, SubjectMasterID, CommonMasterCode
                    // or CommonMasterValueCode throws and fails the whole response, while text
                    // columns tolerate NULL. SubjectMasterID fills SubjectId and
                    // CommonMasterValueName fills TestType.
                    if (iDataSet.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in iDataSet.Tables[1].Rows)
                        {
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
                                Additional = Convert.ToString(dr["Additional"])
                            });

                        }
                    }


                    // Table 2, named CoscholasticStudentList above, is mapped into
                    // StudentsMarksList. Each row carries a single Marks value instead of MaxMarks
                    // and MarksObtain, and its integer columns have the same NULL rule as table 1.
                    if (iDataSet.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow dr in iDataSet.Tables[2].Rows)
                        {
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

                    // Table 3 has the same columns as table 2 and is mapped into
                    // DisciplineMarksList. The same NULL rule applies to its integer columns.
                    if (iDataSet.Tables[3].Rows.Count > 0)
                    {
                        foreach (DataRow dr in iDataSet.Tables[3].Rows)
                        {
                            objDisciplineMarksList.Add(new DisciplineMarksList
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
                    // All four lists go into one object. A list stays empty when its table has no
                    // rows, so callers can check each report section separately.
                    List<scholasticMasterBO> objlist = new List<scholasticMasterBO>();
                    objlist.Add(new scholasticMasterBO
                    {
                        ScholasticStudentsMarksList = objScholasticStudentsMarksList,
                        SchoolMasterList = objSchoolMasterList,
                        StudentsMarksList = objStudentsMarksList,
                        DisciplineMarksList = objDisciplineMarksList
                    });

                    objRes = new ResponsescholasticMasterBO();
                    objRes.responseObject = objlist;
                    // With four tables present, the status is "1" even if every table is empty.
                    // RecordCount sums the rows of all four: 1 school row, 12 scholastic, 5
                    // co-scholastic and 3 discipline rows give 21.
                    if (iDataSet.Tables.Count > 0)
                    {
                        objRes.responseCode = "1";
                        objRes.responseMessage = "Show Record";
                        objRes.RecordCount = (iDataSet.Tables[0].Rows.Count + iDataSet.Tables[1].Rows.Count + iDataSet.Tables[2].Rows.Count + iDataSet.Tables[3].Rows.Count);
                    }
                    else if ((iDataSet.Tables[0].Rows.Count + iDataSet.Tables[1].Rows.Count + iDataSet.Tables[2].Rows.Count + iDataSet.Tables[3].Rows.Count) == 0)
                    {
                        objRes.responseCode = "0";
                        objRes.responseMessage = "Record not found";
                        objRes.RecordCount = 0;
                    }
                }
                else
                {
                    objRes = new ResponsescholasticMasterBO();
                    objRes.responseCode = "0";
                    objRes.responseMessage = "Returning value is null";
                    objRes.responseObject = null;
                    return objRes;
                }
            }
            catch (Exception ex)
            {
                // Errors from missing tables, NULL integer columns or the database all end here as
                // code "0" with the exception text.
                objRes = new ResponsescholasticMasterBO();
                objRes.responseCode = "0";
                objRes.responseMessage = ex.Message;
                objRes.responseObject = null;
                return objRes;
            }
            return objRes;
        }




        /// <summary>
        /// Returns a test-marks report for a class and section as JSON. It works like
        /// GetScholasticStudentWithPivotMarks but filters by test type instead of subject and term.
        /// </summary>
        public ResponsescholasticMasterBO GetTestmarksreportWithPivot(scholasticMasterBO objscholasticMasterBO)
        {
            ResponsescholasticMasterBO objRes = null;

            try
            {
                Hashtable myHashtable = new Hashtable();

                CommandExecutor cmdExee = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet iDataSet = new DataSet();

                string[] TableNames = { "StudentList" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // ClassId is converted to text and sent as a string parameter, unlike the Int32
                // ClassId in the other methods. SectionId stays Int32.
                objSpParameters.Add("@ClassId", DbType.String, Convert.ToString(objscholasticMasterBO.ClassId), ParameterDirection.Input);
                objSpParameters.Add("@SectionId", DbType.Int32,  objscholasticMasterBO.SectionId, ParameterDirection.Input);
                objSpParameters.Add("@TestType", DbType.String, objscholasticMasterBO.TestType, ParameterDirection.Input);
                

                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The procedure name has no schema prefix, so SQL Server resolves it against the
                // connecting user's default schema first, then dbo.
                cmdExee.ExecuteDataSet(CommandType.StoredProcedure, "GetTestmarksreportWithPivot", iDataSet, TableNames, objSpParameters);

                string ResponseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                var json = "";
                if (iDataSet != null)
                {
                    // Same JSON rule as the pivot-marks method: rows become an array of objects,
                    // and zero rows leave json as an empty string inside the one-item list.
                    if (iDataSet.Tables[0].Rows.Count > 0)
                    {
                        json = JsonConvert.SerializeObject(iDataSet.Tables[0]);
                    }

                    List<scholasticMasterBO> objlist = new List<scholasticMasterBO>();
                    objlist.Add(new scholasticMasterBO
                    {
                        DTScholasticMarksList = json
                    });

                    objRes = new ResponsescholasticMasterBO();
                    objRes.responseObject = objlist;
                    // Code "1" with the row count when the first table has rows. Otherwise code
                    // "0", "Record not found" and RecordCount 0.
                    if (iDataSet.Tables[0].Rows.Count > 0)
                    {
                        objRes.responseCode = "1";
                        objRes.responseMessage = "Show Record";
                        objRes.RecordCount = iDataSet.Tables[0].Rows.Count;
                    }
                    else if (iDataSet.Tables[0].Rows.Count == 0)
                    {
                        objRes.responseCode = "0";
                        objRes.responseMessage = "Record not found";
                        objRes.RecordCount = 0;
                    }
                }
                else
                {
                    objRes = new ResponsescholasticMasterBO();
                    objRes.responseCode = "0";
                    objRes.responseMessage = "Returning value is null";
                    objRes.responseObject = null;
                    return objRes;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a missing first result set, returns code "0" with the
                // exception text and a null response object.
                objRes = new ResponsescholasticMasterBO();
                objRes.responseCode = "0";
                objRes.responseMessage = ex.Message;
                objRes.responseObject = null;
                return objRes;
            }
            return objRes;
        }
    }

}
