/*
 * Sends appraisal-form requests to SQL Server stored procedures and turns their first result table
 * into AppraisalFormBO objects. Every public method follows the same path. It reads the connection
 * string from the application's "Setting" hashtable and binds the request's fields as named
 * parameters, plus two output parameters. It then runs one procedure and copies each row of
 * Tables[0] into a new list inside a ResponseAppraisalFormBO, along with the output code and
 * message. The four methods differ only in the procedure, the parameter set and the columns read:
 * the 2023 variant carries integer ratings, while the others mostly carry text. No method lets an
 * exception reach its caller; any failure becomes responseCode "0" with the exception text as the
 * message.
 */
#region "References"
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using BusinessLayer.VALRIVEX.BO;
using dal;
#endregion "References"

namespace BusinessLayer.VALRIVEX.API
{
    public class AppraisalForm
    {
        #region Instance
        private  static AppraisalForm appraisalForm;
        /// <summary>
        /// The instance is created on the first read of this property and returned on every later
        /// read. The methods below keep all their working data in locals, so callers share this one
        /// object.
        /// </summary>
        public static AppraisalForm _getInstance
        {
            get
            {
                if (appraisalForm == null)
                {
                    appraisalForm = new AppraisalForm();
                }

                return appraisalForm;
            }
        }

        #endregion Instance

        #region "Object Declaration"
        /// <summary>
        /// Not filled by the methods below, which build and return their own list on each call.
        /// </summary>
        public List<AppraisalFormBO> objAppraisalFormBOList { get; set; }
        #endregion "Object Declaration"

        /// <summary>
        /// Runs dbo.AppraisalForm for the action named in objAppraisalFormBO.Action. "save" and
        /// "update" send the whole form. Any other action sends branch, staff and month, with every
        /// other field set to DBNull. Either way, the rows the procedure returns are mapped into
        /// the response.
        /// </summary>
        public ResponseAppraisalFormBO AddUpdateGetAppraisalForm(AppraisalFormBO objAppraisalFormBO)
        {
            ResponseAppraisalFormBO objResponseAppraisalForm = new ResponseAppraisalFormBO();

            try
            {
                // The connection string lives in Application state under "Setting". Outside a web
                // request HttpContext.Current is null, and a missing "Setting" entry leaves
                // htDatabase null. Either case throws on the next lines and ends in the catch with
                // responseCode "0".
                Hashtable htDatabase = new Hashtable();
                htDatabase = (Hashtable)HttpContext.Current.Application["Setting"];
                String dbConnectionString = (string)htDatabase["ConnectionString"];

                // A new executor is built for each call from the connection string just read;
                // nothing is kept between calls.
                CommandExecutor oCmdExecutor = new CommandExecutor(dbConnectionString, true);
                DataSet oDs = new DataSet();
                // This names the result table for ExecuteDataSet, but the mapping below reads the
                // result by position, Tables[0], not by this name.
                String[] TableNames = new String[] { "Appraisal Form" };

                // Each name added here must match a parameter declared by the stored procedure, or
                // SQL Server rejects the call.
                SpParameters p = new SpParameters(RdbmsType.SqlServer);
                p.Add("@BranchId", DbType.Int32, objAppraisalFormBO.BranchId, ParameterDirection.Input);
                p.Add("@Action", DbType.String, objAppraisalFormBO.Action, ParameterDirection.Input);
                // ToLower makes the match case-insensitive, so "Save" and "UPDATE" both take this
                // branch. A null Action throws here and is reported through the catch. Example:
                // Action "Get" becomes "get", matches neither word and goes to the else branch.
                if (objAppraisalFormBO.Action.ToLower()=="save" || objAppraisalFormBO.Action.ToLower() == "update")
                {
                    // StaffId is bound the same way on save and on update, so both paths send the
                    // caller's value.
                    if (objAppraisalFormBO.Action.ToLower() == "save")
                    {
                        p.Add("@StaffId", DbType.Int32, objAppraisalFormBO.StaffId, ParameterDirection.Input);
                    }
                    else
                    {
                        p.Add("@StaffId", DbType.Int32, objAppraisalFormBO.StaffId, ParameterDirection.Input);

                    }
                    // Every form field from Session through CreatedBy is passed as the caller set
                    // it. No field is checked for presence or format here, so empty answers reach
                    // the procedure unchanged.
                    p.Add("@Session", DbType.String, objAppraisalFormBO.Session, ParameterDirection.Input);
                    p.Add("@ClassSubTaught", DbType.String, objAppraisalFormBO.ClassSubTaught, ParameterDirection.Input);
                    p.Add("@Punctuality", DbType.String, objAppraisalFormBO.Punctuality, ParameterDirection.Input);
                    p.Add("@Planning", DbType.String, objAppraisalFormBO.Planning, ParameterDirection.Input);
                    p.Add("@Effectiveness", DbType.String, objAppraisalFormBO.Effectiveness, ParameterDirection.Input);
                    p.Add("@Interest", DbType.String, objAppraisalFormBO.Interest, ParameterDirection.Input);
                    p.Add("@HomeWork", DbType.String, objAppraisalFormBO.HomeWork, ParameterDirection.Input);
                    p.Add("@ClassControl", DbType.String, objAppraisalFormBO.ClassControl, ParameterDirection.Input);
                    p.Add("@RelationWithStudent", DbType.String, objAppraisalFormBO.RelationWithStudent, ParameterDirection.Input);
                    p.Add("@RelationWithStaff", DbType.String, objAppraisalFormBO.RelationWithStaff, ParameterDirection.Input);
                    p.Add("@RelationWithHead", DbType.String, objAppraisalFormBO.RelationWithHead, ParameterDirection.Input);
                    p.Add("@Learning", DbType.String, objAppraisalFormBO.Learning, ParameterDirection.Input);
                    p.Add("@AnyAdditionalDuty", DbType.String, objAppraisalFormBO.AnyAdditionalDuty, ParameterDirection.Input);
                    p.Add("@IfYes", DbType.String, objAppraisalFormBO.IfYes, ParameterDirection.Input);
                    p.Add("@Webinar", DbType.String, objAppraisalFormBO.Webinar, ParameterDirection.Input);
                    p.Add("@Frequently", DbType.String, objAppraisalFormBO.Frequently, ParameterDirection.Input);
                    p.Add("@AnyOtherInfo", DbType.String, objAppraisalFormBO.AnyOtherInfo, ParameterDirection.Input);
                    p.Add("@FromMonth", DbType.String, objAppraisalFormBO.FromMonth, ParameterDirection.Input);
                    p.Add("@IpAddress", DbType.String, objAppraisalFormBO.IpAddress, ParameterDirection.Input);
                    p.Add("@CreatedBy", DbType.Int32, objAppraisalFormBO.CreatedBy, ParameterDirection.Input);
                }
                else
                {
                    // For any other action the procedure still receives every parameter name used
                    // on save and update. StaffId and FromMonth carry the caller's values and all
                    // other form fields are DBNull.
                    p.Add("@StaffId", DbType.Int32, objAppraisalFormBO.StaffId, ParameterDirection.Input);
                    p.Add("@Session", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@ClassSubTaught", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@Punctuality", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@Planning", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@Effectiveness", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@Interest", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@HomeWork", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@ClassControl", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@RelationWithStudent", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@RelationWithStaff", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@RelationWithHead", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@Learning", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@AnyAdditionalDuty", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@IfYes", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@Webinar", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@Frequently", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@AnyOtherInfo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    // FromMonth is the one form field kept on this path, alongside BranchId and
                    // StaffId.
                    p.Add("@FromMonth", DbType.String, objAppraisalFormBO.FromMonth, ParameterDirection.Input);
                }

                // Output parameters: @Rcode starts as 0 and @Rmessage as an empty string. Both are
                // read back only after the procedure has run.
                p.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                p.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The procedure runs once with the parameters built above. Only its first result
                // table is read by the mapping below.
                oCmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "dbo.AppraisalForm", oDs, TableNames, p);
                // Convert.ToString turns a null or DBNull output into an empty string, so rcode
                // and rmessage are never null. A numeric code such as 1 comes back as the text
                // "1".
                string rcode = Convert.ToString(p.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(p.GetOutputParamValue("@Rmessage"));

                // A new local list is built on each call; it shares its name with the property
                // declared above but is a separate object.
                List<AppraisalFormBO> objAppraisalFormBOList = new List<AppraisalFormBO>();
                if (oDs != null)
                {
                    // Indexing Tables[0] assumes at least one result table. If there is none, the
                    // indexer throws and the catch reports failure instead of an empty result.
                    if (oDs.Tables[0].Rows.Count > 0)
                    {

                        // Each row becomes one AppraisalFormBO, in the order the procedure
                        // returned them.
                        foreach (DataRow dr in oDs.Tables[0].Rows)
                        {
                            // Convert.ToInt32 throws on a DBNull StaffId or BranchId, which fails
                            // the whole call. Convert.ToString turns a DBNull text column into an
                            // empty string. A column name missing from the result also throws.
                            // Session is sent on save and update but is not copied back from the
                            // row.
                            objAppraisalFormBOList.Add(new AppraisalFormBO()
                            {
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                ClassSubTaught = Convert.ToString(dr["ClassSubTaught"]),
                                Punctuality = Convert.ToString(dr["Punctuality"]),
                                Planning = Convert.ToString(dr["Planning"]),
                                Effectiveness = Convert.ToString(dr["Effectiveness"]),
                                Interest = Convert.ToString(dr["Interest"]),
                                HomeWork = Convert.ToString(dr["HomeWork"]),
                                ClassControl = Convert.ToString(dr["ClassControl"]),
                                RelationWithStudent = Convert.ToString(dr["RelationWithStudent"]),
                                RelationWithStaff = Convert.ToString(dr["RelationWithStaff"]),
                                RelationWithHead = Convert.ToString(dr["RelationWithHead"]),
                                Learning = Convert.ToString(dr["Learning"]),
                                AnyAdditionalDuty = Convert.ToString(dr["AnyAdditionalDuty"]),
                                IfYes = Convert.ToString(dr["IfYes"]),
                                Webinar = Convert.ToString(dr["Webinar"]),
                                Frequently = Convert.ToString(dr["Frequently"]),
                                AnyOtherInfo = Convert.ToString(dr["AnyOtherInfo"]),
                                JoiningDate = Convert.ToString(dr["JoiningDate"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                EmergencyMobileNo = Convert.ToString(dr["EmergencyMobileNo"]),
                                DesignationName = Convert.ToString(dr["DesignationName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                FromMonth = Convert.ToString(dr["FromMonth"]),
                            });
                        }

                        objResponseAppraisalForm.responseObject = objAppraisalFormBOList;
                        objResponseAppraisalForm.responseCode = rcode;
                        // RecordCount equals the number of items in responseObject, because each
                        // row adds exactly one item.
                        objResponseAppraisalForm.RecordCount = oDs.Tables[0].Rows.Count;
                        objResponseAppraisalForm.responseMessage = rmessage;
                    }
                    else
                    {
                        // On an empty result the code and message are kept, but responseObject is
                        // not assigned here.
                        objResponseAppraisalForm.responseCode = rcode;
                        objResponseAppraisalForm.responseMessage = rmessage;
                        objResponseAppraisalForm.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure ends here: configuration, parameter binding, the procedure itself or
                // row conversion. The code becomes "0" and the count 0, and responseObject is not
                // set, so a partly built list is dropped.
                objResponseAppraisalForm.responseCode = "0";
                objResponseAppraisalForm.RecordCount = 0;
                objResponseAppraisalForm.responseMessage = ex.Message;
            }
            // The response object is returned on every path: rows found, empty result or
            // exception.
            return objResponseAppraisalForm;
        }

        /// <summary>
        /// Runs dbo.GetAppraisalForm for many staff members at once. It sends their ids as a
        /// table-valued parameter together with branch and month, and maps the rows the same way as
        /// AddUpdateGetAppraisalForm.
        /// </summary>
        public ResponseAppraisalFormBO GetAppraisalForm(AppraisalFormBO objAppraisalFormBO)
        {
            ResponseAppraisalFormBO objResponseAppraisalForm = new ResponseAppraisalFormBO();

            try
            {
                DataSet oDs = new DataSet();
                // A column added by name only gets the string type, so the ids in this one-column
                // table are stored as text.
                DataTable dt = new DataTable();
                dt.Columns.Add("StaffId");
                // A null StaffIdListForAppraisal throws here, before any database work, and ends
                // in the catch. An empty list sends a table with zero rows. Example: items with
                // StaffId 12 and 15 give two rows, "12" and "15".
                foreach (var item in objAppraisalFormBO.StaffIdListForAppraisal)
                {
                    dt.Rows.Add(item.StaffId);
                }
                // The connection lookup is the same as in AddUpdateGetAppraisalForm and fails the
                // same way when Application state or "Setting" is missing.
                Hashtable htDatabase = new Hashtable();
                htDatabase = (Hashtable)HttpContext.Current.Application["Setting"];
                String dbConnectionString = (string)htDatabase["ConnectionString"];

                CommandExecutor oCmdExecutor = new CommandExecutor(dbConnectionString, true);
                String[] TableNames = new String[] { "Appraisal Form" };

                SpParameters p = new SpParameters(RdbmsType.SqlServer);
                // Only branch, month and the id table are sent. There is no @Action parameter,
                // unlike the other three procedures.
                p.Add("@BranchId", DbType.Int32, objAppraisalFormBO.BranchId, ParameterDirection.Input);
                p.Add("@FromMonth", DbType.String, objAppraisalFormBO.FromMonth, ParameterDirection.Input);
                // SqlDbType.Structured passes dt as a SQL Server table-valued parameter. Its
                // column layout has to fit the table type the procedure declares for @StaffId.
                p.AddSQL("@StaffId", SqlDbType.Structured, dt, ParameterDirection.Input);
                p.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                p.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // One call covers every id in dt; the procedure's first result table holds the
                // rows for all of them together.
                oCmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetAppraisalForm", oDs, TableNames, p);
                string rcode = Convert.ToString(p.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(p.GetOutputParamValue("@Rmessage"));

                List<AppraisalFormBO> objAppraisalFormBOList = new List<AppraisalFormBO>();

                if (oDs != null)
                {
                    // As above, Tables[0] must exist or the indexer throws into the catch.
                    if (oDs.Tables[0].Rows.Count > 0)
                    {

                        foreach (DataRow dr in oDs.Tables[0].Rows)
                        {

                            // The columns and DBNull rules are the same as in
                            // AddUpdateGetAppraisalForm. StaffId and BranchId must be non-null,
                            // and text columns become empty strings when null.
                            objAppraisalFormBOList.Add(new AppraisalFormBO()
                            {
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                ClassSubTaught = Convert.ToString(dr["ClassSubTaught"]),
                                Punctuality = Convert.ToString(dr["Punctuality"]),
                                Planning = Convert.ToString(dr["Planning"]),
                                Effectiveness = Convert.ToString(dr["Effectiveness"]),
                                Interest = Convert.ToString(dr["Interest"]),
                                HomeWork = Convert.ToString(dr["HomeWork"]),
                                ClassControl = Convert.ToString(dr["ClassControl"]),
                                RelationWithStudent = Convert.ToString(dr["RelationWithStudent"]),
                                RelationWithStaff = Convert.ToString(dr["RelationWithStaff"]),
                                RelationWithHead = Convert.ToString(dr["RelationWithHead"]),
                                Learning = Convert.ToString(dr["Learning"]),
                                AnyAdditionalDuty = Convert.ToString(dr["AnyAdditionalDuty"]),
                                IfYes = Convert.ToString(dr["IfYes"]),
                                Webinar = Convert.ToString(dr["Webinar"]),
                                Frequently = Convert.ToString(dr["Frequently"]),
                                AnyOtherInfo = Convert.ToString(dr["AnyOtherInfo"]),
                                JoiningDate = Convert.ToString(dr["JoiningDate"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                EmergencyMobileNo = Convert.ToString(dr["EmergencyMobileNo"]),
                                DesignationName = Convert.ToString(dr["DesignationName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                FromMonth= Convert.ToString(dr["FromMonth"]),
                            });
                        }

                        // responseObject, code, count and message are all filled only when at
                        // least one row came back.
                        objResponseAppraisalForm.responseObject = objAppraisalFormBOList;
                        objResponseAppraisalForm.responseCode = rcode;
                        objResponseAppraisalForm.RecordCount = oDs.Tables[0].Rows.Count;
                        objResponseAppraisalForm.responseMessage = rmessage;
                    }
                    else
                    {
                        // Unlike AddUpdateGetAppraisalForm, an empty result here leaves
                        // responseCode at the value a new ResponseAppraisalFormBO starts with.
                        // Only the message and a zero count are set, and responseObject stays
                        // unset.
                        objResponseAppraisalForm.responseMessage = rmessage;
                        objResponseAppraisalForm.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Same failure shape as the other methods: code "0", count 0, the exception text
                // as message, and no list.
                objResponseAppraisalForm.responseCode = "0";
                objResponseAppraisalForm.RecordCount = 0;
                objResponseAppraisalForm.responseMessage = ex.Message;
            }
            return objResponseAppraisalForm;
        }

        /// <summary>
        /// Runs examptc.AppraisalForm2023 with the 2023 form for one staff member and the caller's
        /// Action, then maps the returned rows into the integer-rated fields. Every parameter
        /// carries the caller's value whatever the Action is; nothing is swapped for DBNull.
        /// </summary>
        public ResponseAppraisalFormBO GetAppraisalForm2023(AppraisalFormBO objAppraisalFormBO) 
        {
            ResponseAppraisalFormBO objResponseAppraisalForm = new ResponseAppraisalFormBO();

            try
            {
                DataSet oDs = new DataSet();
                Hashtable htDatabase = new Hashtable();
                htDatabase = (Hashtable)HttpContext.Current.Application["Setting"];
                String dbConnectionString = (string)htDatabase["ConnectionString"];

                CommandExecutor oCmdExecutor = new CommandExecutor(dbConnectionString, true);
                String[] TableNames = new String[] { "Appraisal Form" };

                SpParameters p = new SpParameters(RdbmsType.SqlServer);
                // Action is passed on without being inspected here, so its meaning is decided
                // entirely inside the procedure.
                p.Add("@Action", DbType.String, objAppraisalFormBO.Action, ParameterDirection.Input);
                p.Add("@BranchId", DbType.Int32, objAppraisalFormBO.BranchId, ParameterDirection.Input);
                p.Add("@FromMonth", DbType.String, objAppraisalFormBO.FromMonth, ParameterDirection.Input);
                p.Add("@StaffId", DbType.Int32, objAppraisalFormBO.StaffId, ParameterDirection.Input);
                // Punctuality is bound as Int32 here, yet the row mapping reads it back with
                // Convert.ToString. For this form it is expected to hold numeric text such as "4".
                p.Add("@Punctuality", DbType.Int32, objAppraisalFormBO.Punctuality, ParameterDirection.Input);
                p.Add("@Confidence", DbType.Int32, objAppraisalFormBO.Confidence, ParameterDirection.Input);
                p.Add("@BodyLanguage", DbType.Int32, objAppraisalFormBO.BodyLanguage, ParameterDirection.Input);
                p.Add("@AcademicResponsibility", DbType.Int32, objAppraisalFormBO.AcademicResponsibility, ParameterDirection.Input);
                p.Add("@ExecutionofDuty", DbType.Int32, objAppraisalFormBO.ExecutionofDuty, ParameterDirection.Input);
                // Several parameter names differ from the property they carry: @CommunicationSkill
                // from CommunicationSkills, @Prepration from Preparationand, @intrectionStudents
                // from WithStudents. The column names read below use the parameter spelling, so
                // renaming either side must be matched on the other.
                p.Add("@CommunicationSkill", DbType.Int32, objAppraisalFormBO.CommunicationSkills, ParameterDirection.Input);
                p.Add("@Prepration", DbType.Int32, objAppraisalFormBO.Preparationand, ParameterDirection.Input);
                p.Add("@ImplementationofLesson", DbType.Int32, objAppraisalFormBO.Implementation, ParameterDirection.Input);
                p.Add("@ClassRoomManagement", DbType.Int32, objAppraisalFormBO.ClassroomManagement, ParameterDirection.Input);
                p.Add("@StudentFeedback", DbType.Int32, objAppraisalFormBO.StudentFeedback, ParameterDirection.Input);
                p.Add("@intrectionStudents", DbType.Int32, objAppraisalFormBO.WithStudents, ParameterDirection.Input);
                p.Add("@interactionStaffMember", DbType.Int32, objAppraisalFormBO.WithStaffmember, ParameterDirection.Input);
                p.Add("@InvolvementinSchool", DbType.Int32, objAppraisalFormBO.Involvementinschool, ParameterDirection.Input);
                p.Add("@EvaluationWork", DbType.Int32, objAppraisalFormBO.Evaluationwork, ParameterDirection.Input);
                p.Add("@AssigmentPrepration", DbType.Int32, objAppraisalFormBO.AssigmentPreparation, ParameterDirection.Input);
                p.Add("@LibraryVist", DbType.Int32, objAppraisalFormBO.LibraryVist, ParameterDirection.Input);
                p.Add("@CreatedBy", DbType.Int32, objAppraisalFormBO.CreatedBy, ParameterDirection.Input);
                // The fields from AdditionalDuty to ClassSubjectTaught are bound as strings; every
                // rating above them is bound as Int32.
                p.Add("@AdditionalDuty", DbType.String, objAppraisalFormBO.AdditionalDuty, ParameterDirection.Input);
                p.Add("@SeminarAttended", DbType.String, objAppraisalFormBO.SeminarAttended, ParameterDirection.Input);
                p.Add("@ContributioninProject", DbType.String, objAppraisalFormBO.ContributioninProject, ParameterDirection.Input);
                p.Add("@OtherInfo", DbType.String, objAppraisalFormBO.OtherInfo, ParameterDirection.Input);
                p.Add("@ClassSubjectTaught", DbType.String, objAppraisalFormBO.ClassSubjectTaught, ParameterDirection.Input);
                p.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                p.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // This procedure is called in the examptc schema, not dbo.
                oCmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "examptc.AppraisalForm2023", oDs, TableNames, p);
                string rcode = Convert.ToString(p.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(p.GetOutputParamValue("@Rmessage"));

                List<AppraisalFormBO> objAppraisalFormBOList = new List<AppraisalFormBO>();
                if (oDs != null)
                {
                    // The same Tables[0] rule applies: with no result table, the indexer throws
                    // into the catch.
                    if (oDs.Tables[0].Rows.Count > 0)
                    {

                        foreach (DataRow dr in oDs.Tables[0].Rows)
                        {
                            // Every rating column is read with Convert.ToInt32, so a DBNull in any
                            // of them throws and fails the whole call rather than skipping the
                            // row. Punctuality and the free-text columns are read as strings, with
                            // DBNull turned into empty text. Staff name, designation and joining
                            // date are not read for this form.
                            objAppraisalFormBOList.Add(new AppraisalFormBO()
                            {
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                Punctuality = Convert.ToString(dr["Punctuality"]),
                                Confidence = Convert.ToInt32(dr["Confidence"]),
                                BodyLanguage = Convert.ToInt32(dr["BodyLanguage"]),
                                AcademicResponsibility = Convert.ToInt32(dr["AcademicResponsibility"]),
                                ExecutionofDuty = Convert.ToInt32(dr["ExecutionofDuty"]),
                                CommunicationSkills = Convert.ToInt32(dr["CommunicationSkill"]),
                                Preparationand = Convert.ToInt32(dr["Prepration"]),
                                Implementation = Convert.ToInt32(dr["ImplementationofLesson"]),
                                ClassroomManagement = Convert.ToInt32(dr["ClassRoomManagement"]),
                                StudentFeedback = Convert.ToInt32(dr["StudentFeedback"]),
                                WithStudents = Convert.ToInt32(dr["intrectionStudents"]),
                                WithStaffmember = Convert.ToInt32(dr["interactionStaffMember"]),
                                Involvementinschool = Convert.ToInt32(dr["InvolvementinSchool"]),
                                Evaluationwork = Convert.ToInt32(dr["EvaluationWork"]),
                                AssigmentPreparation = Convert.ToInt32(dr["AssigmentPrepration"]),
                                LibraryVist = Convert.ToInt32(dr["LibraryVist"]),
                                AdditionalDuty = Convert.ToString(dr["AdditionalDuty"]),
                                SeminarAttended = Convert.ToString(dr["SeminarAttended"]),
                                ContributioninProject = Convert.ToString(dr["ContributioninProject"]),
                                OtherInfo = Convert.ToString(dr["OtherInfo"]),
                                ClassSubjectTaught = Convert.ToString(dr["ClassSubjectTaught"]),
                                FromMonth=Convert.ToString(dr["FromMonth"])
                            });
                        }

                        // RecordCount again equals the list length, one item per row.
                        objResponseAppraisalForm.responseObject = objAppraisalFormBOList;
                        objResponseAppraisalForm.responseCode = rcode;
                        objResponseAppraisalForm.RecordCount = oDs.Tables[0].Rows.Count;
                        objResponseAppraisalForm.responseMessage = rmessage;
                    }
                    else
                    {
                        // As in GetAppraisalForm, an empty result sets only the message and a zero
                        // count; responseCode and responseObject are left untouched.
                        objResponseAppraisalForm.responseMessage = rmessage;
                        objResponseAppraisalForm.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failure is reported as code "0", count 0 and the exception text, with no list.
                objResponseAppraisalForm.responseCode = "0";
                objResponseAppraisalForm.RecordCount = 0;
                objResponseAppraisalForm.responseMessage = ex.Message;
            }
            return objResponseAppraisalForm;
        }

        /// <summary>
        /// Runs examptc.AppraisalForm2024Model with the 2024 form for one staff member, all ratings
        /// as text. It returns the rows with staff, designation, class and subject names alongside
        /// the answers.
        /// </summary>
        public ResponseAppraisalFormBO GetAppraisalForm2024(AppraisalFormBO objAppraisalFormBO)
        {
            ResponseAppraisalFormBO objResponseAppraisalForm = new ResponseAppraisalFormBO();

            try
            {
                DataSet oDs = new DataSet();
                Hashtable htDatabase = new Hashtable();
                htDatabase = (Hashtable)HttpContext.Current.Application["Setting"];
                String dbConnectionString = (string)htDatabase["ConnectionString"];

                CommandExecutor oCmdExecutor = new CommandExecutor(dbConnectionString, true);
                String[] TableNames = new String[] { "Appraisal Form" };

                SpParameters p = new SpParameters(RdbmsType.SqlServer);
                // As in GetAppraisalForm2023, Action is forwarded unchanged and every field is
                // sent with the caller's value whatever the action.
                p.Add("@Action", DbType.String, objAppraisalFormBO.Action, ParameterDirection.Input);
                p.Add("@BranchId", DbType.Int32, objAppraisalFormBO.BranchId, ParameterDirection.Input);
                p.Add("@StaffId", DbType.Int32, objAppraisalFormBO.StaffId, ParameterDirection.Input);
                p.Add("@CreatedBy", DbType.Int32, objAppraisalFormBO.CreatedBy, ParameterDirection.Input);
                // In this form every rating, Punctuality included, is bound as a string, and each
                // parameter name matches the property it comes from.
                p.Add("@Punctuality", DbType.String, objAppraisalFormBO.Punctuality, ParameterDirection.Input);
                p.Add("@PlanningAndPreparation", DbType.String, objAppraisalFormBO.PlanningAndPreparation, ParameterDirection.Input);
                p.Add("@Effectiveness", DbType.String, objAppraisalFormBO.Effectiveness, ParameterDirection.Input);
                p.Add("@WorkInterest", DbType.String, objAppraisalFormBO.WorkInterest, ParameterDirection.Input);
                p.Add("@HomeworkChecking", DbType.String, objAppraisalFormBO.HomeworkChecking, ParameterDirection.Input);
                p.Add("@AnySpecialTask", DbType.String, objAppraisalFormBO.AnySpecialTask, ParameterDirection.Input);
                p.Add("@SpecialAchievements", DbType.String, objAppraisalFormBO.SpecialAchievements, ParameterDirection.Input);
                p.Add("@CoCurricularActivities", DbType.String, objAppraisalFormBO.CoCurricularActivities, ParameterDirection.Input);
                p.Add("@AdviceFromPrincipal", DbType.String, objAppraisalFormBO.AdviceFromPrincipal, ParameterDirection.Input);
                p.Add("@CheckedByPrincipal", DbType.String, objAppraisalFormBO.CheckedByPrincipal, ParameterDirection.Input);
                p.Add("@ParentsComplaint", DbType.String, objAppraisalFormBO.ParentsComplaint, ParameterDirection.Input);
                p.Add("@WorkshopsAndWebinars", DbType.String, objAppraisalFormBO.WorkshopsAndWebinars, ParameterDirection.Input);
                p.Add("@ClassDiscipline", DbType.String, objAppraisalFormBO.ClassDiscipline, ParameterDirection.Input);
                p.Add("@RelationWithStudents", DbType.String, objAppraisalFormBO.RelationWithStudents, ParameterDirection.Input);
                p.Add("@RelationWithColleagues", DbType.String, objAppraisalFormBO.RelationWithColleagues, ParameterDirection.Input);
                p.Add("@LearningHabit", DbType.String, objAppraisalFormBO.LearningHabit, ParameterDirection.Input);
                p.Add("@SpecifiedDutyAssigned", DbType.String, objAppraisalFormBO.SpecifiedDutyAssigned, ParameterDirection.Input);
                p.Add("@Results", DbType.String, objAppraisalFormBO.Results, ParameterDirection.Input);
                p.Add("@FromMonth", DbType.String, objAppraisalFormBO.FromMonth, ParameterDirection.Input);

                p.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                p.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The procedure runs once; its first result table feeds the mapping below.
                oCmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "examptc.AppraisalForm2024Model", oDs, TableNames, p);
                string rcode = Convert.ToString(p.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(p.GetOutputParamValue("@Rmessage"));

                List<AppraisalFormBO> objAppraisalFormBOList = new List<AppraisalFormBO>();
                if (oDs != null)
                {
                    // Tables[0] must exist here too, or the indexer throws and the catch reports
                    // failure.
                    if (oDs.Tables[0].Rows.Count > 0)
                    {

                        foreach (DataRow dr in oDs.Tables[0].Rows)
                        {
                            // Only StaffId and BranchId are converted to integers, and a DBNull in
                            // either fails the call. Every other column, including ClassMasterName
                            // and SubjectName, comes back as text, with DBNull mapped to an empty
                            // string. A column name missing from the result table makes the row
                            // indexer throw.
                            objAppraisalFormBOList.Add(new AppraisalFormBO()
                            {
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                DesignationName = Convert.ToString(dr["DesignationName"]),
                                Punctuality = Convert.ToString(dr["Punctuality"]),
                                PlanningAndPreparation = Convert.ToString(dr["PlanningAndPreparation"]),
                                Effectiveness = Convert.ToString(dr["Effectiveness"]),
                                WorkInterest = Convert.ToString(dr["WorkInterest"]),
                                HomeworkChecking = Convert.ToString(dr["HomeworkChecking"]),
                                AnySpecialTask = Convert.ToString(dr["AnySpecialTask"]),
                                SpecialAchievements = Convert.ToString(dr["SpecialAchievements"]),
                                CoCurricularActivities = Convert.ToString(dr["CoCurricularActivities"]),
                                AdviceFromPrincipal = Convert.ToString(dr["AdviceFromPrincipal"]),
                                CheckedByPrincipal = Convert.ToString(dr["CheckedByPrincipal"]),
                                ParentsComplaint = Convert.ToString(dr["ParentsComplaint"]),
                                WorkshopsAndWebinars = Convert.ToString(dr["WorkshopsAndWebinars"]),
                                ClassDiscipline = Convert.ToString(dr["ClassDiscipline"]),
                                RelationWithStudents = Convert.ToString(dr["RelationWithStudents"]),
                                RelationWithColleagues = Convert.ToString(dr["RelationWithColleagues"]),
                                LearningHabit = Convert.ToString(dr["LearningHabit"]),
                                SpecifiedDutyAssigned = Convert.ToString(dr["SpecifiedDutyAssigned"]),
                                Results = Convert.ToString(dr["Results"]),
                                FromMonth = Convert.ToString(dr["FromMonth"]),
                                ClassMasterName = Convert.ToString(dr["ClassMasterName"]),
                                SubjectName = Convert.ToString(dr["SubjectName"]),
                            });
                        }

                        // responseObject, code, count and message are filled together only when
                        // rows came back.
                        objResponseAppraisalForm.responseObject = objAppraisalFormBOList;
                        objResponseAppraisalForm.responseCode = rcode;
                        objResponseAppraisalForm.RecordCount = oDs.Tables[0].Rows.Count;
                        objResponseAppraisalForm.responseMessage = rmessage;
                    }
                    else
                    {
                        // An empty result sets only the message and a zero count, leaving
                        // responseCode and responseObject as a new ResponseAppraisalFormBO has
                        // them.
                        objResponseAppraisalForm.responseMessage = rmessage;
                        objResponseAppraisalForm.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failure gives code "0", count 0 and the exception text, with any partly built
                // list dropped.
                objResponseAppraisalForm.responseCode = "0";
                objResponseAppraisalForm.RecordCount = 0;
                objResponseAppraisalForm.responseMessage = ex.Message;
            }
            // The response is returned on every path, so callers always check responseCode and
            // RecordCount rather than catching exceptions.
            return objResponseAppraisalForm;
        }

    }
}
