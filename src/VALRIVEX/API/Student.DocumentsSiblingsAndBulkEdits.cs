/*
 * Wraps a set of student stored procedures behind methods that each return a ResponseStudent.
 * Every method reads the connection string from the "Setting" hashtable in
 * HttpContext.Current.Application. It then builds an SpParameters list for SQL Server, runs one
 * procedure through CommandExecutor, and copies the @Rcode and @Rmessage output values into the
 * response. Read methods map the first result table row by row into BO.Student or
 * StudentDocumentList objects, while most write methods return an empty list. Any exception is
 * caught and becomes a response with code "0", the exception message and a null responseObject, so
 * callers must check the code rather than expect a throw.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.VALRIVEX.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Web;

namespace BusinessLayer.VALRIVEX.API
{
    public partial class Student : Common
    {
        /// <summary>
        /// Sends the students in objStudent.StudentIdList and the target objStudent.SectionId to
        /// SP_AssignSection, together with the inserting user from objCommon. The id list goes to
        /// the procedure as one string and is not split here, unlike in DeleteStudentInBulk. The
        /// result carries only the procedure's code and message, with an empty responseObject list.
        /// </summary>
        public ResponseStudent AssignSection(BO.Student objStudent, BO.Common objCommon)
        {
            ResponseStudent responseStudent = null;
            try
            {
                Hashtable objSetting = new Hashtable();
                objSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                // If the "Setting" entry is missing, the cast yields null and indexing it throws.
                // That failure is reported through the catch block as code "0" before any database
                // work starts.
                CommandExecutor ce = new CommandExecutor((string)objSetting["ConnectionString"], true);
                DataSet ds = new DataSet();


                String[] tableName = new string[] { "StudentMaster" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@StudentIdList", DbType.String, objStudent.StudentIdList, ParameterDirection.Input);
                sp.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                sp.Add("@InsertedUserID", DbType.Int32, objCommon.InsertedUserID, ParameterDirection.Input);
                // The caller's IP address is sent with the section change so the procedure
                // receives it alongside the user id.
                sp.Add("@IPAddess", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // @Rcode is declared as an Int16 output with 0 as its initial value. The procedure
                // fills it, and it is read back as text after the call.
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ce.ExecuteDBQuery(CommandType.StoredProcedure, "SP_AssignSection", sp);
                // Output values are only read after ExecuteDBQuery returns. Convert.ToString turns
                // DBNull or null into an empty string rather than throwing, so rcode and rmessage
                // are never null.
                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                List<BO.Student> objStudentList = new List<BO.Student>();
                responseStudent = new ResponseStudent();
                // The procedure's code and message are stored verbatim, so success or failure on
                // this path is signalled only by what the procedure returns.
                responseStudent.responseCode = rcode.ToString();
                responseStudent.responseMessage = rmessage.ToString();
                responseStudent.responseObject = objStudentList;
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing setting, a null input or a database error, ends
                // here. The caller gets code "0" with the exception text instead of an exception.
                responseStudent = new ResponseStudent();
                responseStudent.responseCode = "0";
                responseStudent.responseMessage = ex.Message;
                responseStudent.responseObject = null;
                return responseStudent;
            }

            return responseStudent;
        }


        public List<StudentDocumentList> objStudentDocumentList { get; set; }
        /// <summary>
        /// Gets, saves or deletes a student's documents with one call to
        /// PrGetSaveDeleteStudentDocument. The branch is chosen by the lowercased objStudent.Action
        /// matched against "get", "save" and "delete". All three branches send the same seven
        /// inputs, with DBNull for those a branch does not use. For every action, the first result
        /// table is mapped into StudentDocumentList items, which are wrapped in a single BO.Student
        /// so the response has the same shape as the other methods.
        /// </summary>
        public ResponseStudent GetSaveDeleteStudentDocument(BO.Student objStudent)
        {
            ResponseStudent responseStudent = null;
            DataSet ds = new DataSet();
            string rmessage = "";
            string rcode = "";
            String[] TableName = new string[] { "StudentMaster" };
            try
            {

                Hashtable objSetting = new Hashtable();
                objSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor _ceLogin = new CommandExecutor((string)objSetting["ConnectionString"], true);
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                // These defaults reach the procedure when StudentDocumentList is empty. With no
                // items, save sends 0 for type and creator plus an empty path, and delete sends Id
                // 0.
                int Id = 0, DocumentTypeId = 0, CreatedBy = 0, AcId = 0;
                string DocumentPath = "";

                // ToLower makes "Get", "GET" and "get" equivalent. A null Action throws here and
                // is reported through the catch block as code "0".
                if (objStudent.Action.ToLower() == "get")
                {
                    sp.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                    sp.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);
                    // Get filters only by StudentId, so every other input is sent as DBNull,
                    // keeping the same parameter set as the other two branches.
                    sp.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@DocumentTypeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@DocumentPath", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objStudent.Action.ToLower() == "save")
                {
                    // Each iteration overwrites the same locals, so only the last item's values
                    // reach the procedure. For a list of three documents, the third one's type,
                    // creator and path are sent. A null StudentDocumentList throws and goes to the
                    // catch block.
                    foreach (var item in objStudent.StudentDocumentList)
                    {
                        Id = item.Id;
                        DocumentTypeId = item.DocumentTypeId;
                        CreatedBy = item.CreatedBy;
                        DocumentPath = item.DocumentPath;
                    }
                    sp.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                    sp.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);
                    // Save sends @Id as DBNull even though Id was copied from the item above, so
                    // the procedure gets no document id for this action.
                    sp.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@DocumentTypeId", DbType.Int32, DocumentTypeId, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.Int32, CreatedBy, ParameterDirection.Input);
                    sp.Add("@DocumentPath", DbType.String, DocumentPath, ParameterDirection.Input);
                    // Only the save branch sends the client IP; get and delete pass DBNull for
                    // @IpAddress.
                    sp.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objStudent.Action.ToLower() == "delete")
                {
                    // As with save, Id ends up holding the last item's Id, and that single
                    // document id is the one sent with the delete action.
                    foreach (var item in objStudent.StudentDocumentList)
                    {
                        Id = item.Id;
                    }
                    sp.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                    sp.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);
                    sp.Add("@Id", DbType.Int32, Id, ParameterDirection.Input);
                    sp.Add("@DocumentTypeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@DocumentPath", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                // The output parameters are added after the branch so that every action has them.
                // An Action outside the three known values reaches this point with only these two
                // parameters.
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);


                // All three actions go through ExecuteDataSet because each one is mapped from a
                // result table afterwards. ds.Tables[0] is then read with no count check, so a
                // call that returns no table throws and yields code "0".
                _ceLogin.ExecuteDataSet(CommandType.StoredProcedure, "PrGetSaveDeleteStudentDocument", ds, TableName, sp);
                rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                List<StudentDocumentList> objStudentDocumentList = new List<StudentDocumentList>();


                // Each row becomes one StudentDocumentList. Convert.ToInt32 throws on a DBNull
                // StudentId, Id or DocumentTypeId, while string columns turn DBNull into an empty
                // string. UploadDate keeps the value's default string form and is not reformatted.
                foreach (DataRow drow in ds.Tables[0].Rows)
                {
                    objStudentDocumentList.Add(new StudentDocumentList()
                    {
                        StudentId = Convert.ToInt32(drow["StudentId"]),
                        Id = Convert.ToInt32(drow["Id"]),
                        DocumentTypeId = Convert.ToInt32(drow["DocumentTypeId"]),
                        UploadDate = Convert.ToString(drow["UploadDate"]),
                        DocumentPath = Convert.ToString(drow["DocumentPath"]),
                        DocumentName = Convert.ToString(drow["DocumentName"]),
                    });
                }
                responseStudent = new ResponseStudent();
                List<BO.Student> ObjList = new List<BO.Student>();
                ObjList.Add(new BO.Student() { StudentDocumentList = objStudentDocumentList });
                // RecordCount is the row count of the first table, which equals the number of
                // items placed in the wrapped document list.
                responseStudent.RecordCount = ds.Tables[0].Rows.Count;
                responseStudent.responseObject = ObjList;
                responseStudent.responseCode = rcode.ToString();
                responseStudent.responseMessage = rmessage.ToString();

            }
            catch (Exception ex)
            {
                responseStudent = new ResponseStudent();
                responseStudent.responseCode = "0";
                responseStudent.responseMessage = ex.Message;
                responseStudent.responseObject = null;
                return responseStudent;

            }
            return responseStudent;
        }


        /// <summary>
        /// Runs GetMaxACIDFromStudentMaster for objStudent.SchoolId and returns BO.Student objects
        /// that carry only ACID. Whenever the call does not throw, responseObject holds at least
        /// one student, so responseObject[0].ACID can be read. A row with ACID 57 gives ACID 57,
        /// while a NULL value or an empty table gives ACID 0.
        /// </summary>
        public ResponseStudent ReturnMaxACID(BO.Student objStudent)
        {
            try
            {
                Hashtable objSetting = new Hashtable();
                objSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor _ceLogin = new CommandExecutor((string)objSetting["ConnectionString"], true);

                DataSet ds = new DataSet();

                String[] tableName = new string[] { "StudentMaster" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);

                sp.Add("@SchoolId", DbType.Int32, objStudent.SchoolId, ParameterDirection.Input);

                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);


                _ceLogin.ExecuteDataSet(CommandType.StoredProcedure, "usdormeno1.GetMaxACIDFromStudentMaster", ds, tableName, sp);
                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                List<BO.Student> objStudentList = new List<BO.Student>();
                // ds was created above, so the effective test is the row count. A result with no
                // table at all throws on Tables[0] and goes to the catch block rather than the
                // else branch.
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow drow in ds.Tables[0].Rows)
                    {
                        // A NULL ACID becomes 0. Any other value is converted through its string
                        // form, so text that is not an integer, such as "12.5", throws
                        // FormatException.
                        objStudentList.Add(new BO.Student()
                        {
                            ACID = (drow["ACID"] == DBNull.Value || drow["ACID"] == null) ? 0 : Convert.ToInt32(drow["ACID"].ToString())
                        }); ;
                    }
                }
                else
                {
                    // With an empty first table, the fallback is one student with ACID 0, which
                    // looks the same to the caller as a row whose ACID is NULL.
                    objStudentList.Add(new BO.Student()
                    {
                        ACID = 0
                    });
                }



                return new ResponseStudent() { responseCode = rcode.ToString(), responseMessage = rmessage.ToString(), responseObject = objStudentList };

            }
            catch (Exception ex)
            {
                var st = new System.Diagnostics.StackTrace();
                // Same failure shape as the other methods: code "0", the exception message and a
                // null responseObject.
                return new ResponseStudent() { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }

        /// <summary>
        /// Splits objStudent.StudentIdList on commas into a one-column DataTable and passes it,
        /// with BranchId, to prDeleteStudentParmanentally. For "12,15,20" the table gets three
        /// rows: 12, 15 and 20. Because no type is given, the column holds strings. Split keeps
        /// blanks and spaces, so an empty list gives one empty row, "12,15," adds an empty third
        /// row, and "12, 15" keeps the leading space on the second id.
        /// </summary>
        public ResponseStudent DeleteStudentInBulk(BO.Student objStudent)
        {
            ResponseStudent responseStudent = null;
            try
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("StudentId");

                // A null StudentIdList throws here, before the settings are read or the database
                // is touched, and the catch block returns code "0".
                string[] studentIds = objStudent.StudentIdList.Split(',');
                for (int i = 0; i < studentIds.Length; i++)
                {
                    dt.Rows.Add(studentIds[i]);
                }

                Hashtable objSetting = new Hashtable();
                objSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor ce = new CommandExecutor((string)objSetting["ConnectionString"], true);
                DataSet ds = new DataSet();


                String[] tableName = new string[] { "StudentMaster" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                // SqlDbType.Structured sends the whole DataTable as a table-valued parameter, so
                // every id in the list travels in a single procedure call.
                sp.AddSQL("@StudentIdList", SqlDbType.Structured, dt, ParameterDirection.Input);
                sp.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                // Here @Rcode is a string output, unlike the Int16 used in AssignSection. Either
                // way it is read back through Convert.ToString.
                sp.Add("@Rcode", DbType.String, "", ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ce.ExecuteDBQuery(CommandType.StoredProcedure, "prDeleteStudentParmanentally", sp);
                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                List<BO.Student> objStudentList = new List<BO.Student>();
                responseStudent = new ResponseStudent();
                responseStudent.responseCode = rcode.ToString();
                responseStudent.responseMessage = rmessage.ToString();
                responseStudent.responseObject = objStudentList;
            }
            catch (Exception ex)
            {
                responseStudent = new ResponseStudent();
                responseStudent.responseCode = "0";
                responseStudent.responseMessage = ex.Message;
                responseStudent.responseObject = null;
                return responseStudent;
            }

            return responseStudent;
        }

        /// <summary>
        /// Copies each StudentBulkUpdation entry that has a DOB into one row of a DataTable, then
        /// sends the whole table to the UpdateStudentInBulk procedure as a table-valued parameter.
        /// The DOB arrives as dd-MM-yyyy text and is rewritten as yyyy-MM-dd text before it is
        /// stored in the row. The single BO.Student in the response carries the procedure's return
        /// code parsed as its StudentId.
        /// </summary>
        public ResponseStudent UpdateStudentInBulk(BO.Student objStudent)
        {
            ResponseStudent responseStudent = null;
            try
            {
                Hashtable objSetting = new Hashtable();
                objSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor ce = new CommandExecutor((string)objSetting["ConnectionString"], true);
                DataSet ds = new DataSet();


                String[] tableName = new string[] { "Question" };

                DataTable dt = new DataTable();
                // Values are added to rows by position below, and a table-valued parameter maps
                // DataTable columns by ordinal. Inserting, removing or reordering a column here
                // therefore needs the same change in the Rows.Add call. All columns are
                // string-typed because no type is given.
                dt.Columns.Add("InsertedUserID");
                dt.Columns.Add("HostelNo");
                dt.Columns.Add("MobileNo1");
                dt.Columns.Add("MobileNo2");
                dt.Columns.Add("StudentId");
                dt.Columns.Add("StudentName");
                dt.Columns.Add("EnrollmentNo");
                dt.Columns.Add("FatherName");
                dt.Columns.Add("MotherName");
                dt.Columns.Add("GenderId");
                dt.Columns.Add("AddressLine1");
                dt.Columns.Add("AddressLine2");
                dt.Columns.Add("DOB");
                dt.Columns.Add("SectionId");
                dt.Columns.Add("RollNo");
                dt.Columns.Add("AdmissionNo");
                dt.Columns.Add("CategoryId");
                dt.Columns.Add("AadharNumber");
                dt.Columns.Add("StudentType");
                dt.Columns.Add("FamilyIdNo");
                dt.Columns.Add("FatherAadharNo");
                dt.Columns.Add("MotherAadharNo");
                dt.Columns.Add("HouseName");
                dt.Columns.Add("UseTransport");
                dt.Columns.Add("UseCafeteria");
                dt.Columns.Add("BusNo");
                dt.Columns.Add("SRNNo");
                dt.Columns.Add("SiblingName");
                dt.Columns.Add("BloodGroup");
                dt.Columns.Add("SiblingClass");
                dt.Columns.Add("RegistrationNoix");
                dt.Columns.Add("RegistrationNox");
                dt.Columns.Add("BranchId");
                dt.Columns.Add("PermanentEducationNum");
                dt.Columns.Add("CBSERollNoX");
                dt.Columns.Add("CBSERollNoXII");
                dt.Columns.Add("ApaarId");

                
                // A null StudentBulkUpdation list throws here and is reported through the catch
                // block, before the procedure runs.
                foreach (BO.StudentBulkUpdation drow in objStudent.StudentBulkUpdation)
                {
                    // Entries with a null or empty DOB are skipped entirely rather than sent with
                    // a blank date, so they take no part in the update.
                    if (!string.IsNullOrEmpty(drow.DOB))
                    {
                        // ParseExact accepts only two-digit day and month separated by dashes with
                        // a four-digit year. Any other form throws FormatException and aborts the
                        // whole batch before the procedure is called.
                        DateTime dob = DateTime.ParseExact(drow.DOB, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        // Arguments follow the column order declared above. The AdmissionNo column
                        // is filled from the entry's AdmissionNumber property.
                        dt.Rows.Add(drow.InsertedUserID, drow.HostelNo, drow.MobileNo1, drow.MobileNo2, drow.StudentId, drow.StudentName, drow.EnrollmentNo,
                                        drow.FatherName, drow.MotherName, drow.GenderId,
                                        drow.AddressLine1, drow.AddressLine2, dob.ToString("yyyy-MM-dd"), drow.SectionId, drow.RollNo, drow.AdmissionNumber,
                                        drow.CategoryId, drow.AadharNumber, drow.StudentType, drow.FamilyIdNo, drow.FatherAadharNo, drow.MotherAadharNo,
                                        drow.HouseName, drow.UseTransport, drow.UseCafeteria, drow.BusNo, drow.SRNNo, drow.SiblingName, drow.BloodGroup, drow.SiblingClass, drow.RegistrationNoix, drow.RegistrationNox,drow.BranchId, drow.PermanentEducationNum, drow.CBSERollNoX, drow.CBSERollNoXII, drow.ApaarId);
                        
                    }
                }
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.AddSQL("@StudentList", SqlDbType.Structured, dt, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ce.ExecuteDBQuery(CommandType.StoredProcedure, "UpdateStudentInBulk", sp);
                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                List<BO.Student> objStudentList = new List<BO.Student>();
                // StudentId is set from the return code, so the code must be numeric. An empty or
                // non-integer rcode throws FormatException after the procedure has already
                // executed, and the caller then receives code "0".
                objStudentList.Add(new BO.Student()
                {
                    StudentId = Convert.ToInt32(rcode)
                });

                responseStudent = new ResponseStudent();
                responseStudent.responseCode = rcode.ToString();
                responseStudent.responseMessage = rmessage.ToString();
                responseStudent.responseObject = objStudentList;
            }
            catch (Exception ex)
            {
                responseStudent = new ResponseStudent();
                responseStudent.responseCode = "0";
                responseStudent.responseMessage = ex.Message;
                responseStudent.responseObject = null;
                return responseStudent;
            }

            return responseStudent;
        }

        /// <summary>
        /// Passes StudentId, PartnerId, BranchId and Action unchanged to SP_CreateRemoveSibling,
        /// which works out from Action what to do. Action is neither lowercased nor checked here,
        /// unlike in GetSaveDeleteStudentDocument. The inserting user id is taken from objStudent
        /// itself rather than from a separate BO.Common as in AssignSection.
        /// </summary>
        public ResponseStudent CreateRemoveSibling(BO.Student objStudent)
        {
            ResponseStudent responseStudent = null;
            try
            {
                Hashtable objSetting = new Hashtable();
                objSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor ce = new CommandExecutor((string)objSetting["ConnectionString"], true);
                DataSet ds = new DataSet();
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);
                sp.Add("@PartnerId", DbType.Int32, objStudent.PartnerId, ParameterDirection.Input);
                sp.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                sp.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                sp.Add("@InsertedUserID", DbType.Int32, objStudent.InsertedUserID, ParameterDirection.Input);
                sp.Add("@IPAddess", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                sp.Add("@Rcode", DbType.String, "", ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ce.ExecuteDBQuery(CommandType.StoredProcedure, "SP_CreateRemoveSibling", sp);
                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                List<BO.Student> objStudentList = new List<BO.Student>();
                responseStudent = new ResponseStudent();
                responseStudent.responseCode = rcode.ToString();
                responseStudent.responseMessage = rmessage.ToString();
                responseStudent.responseObject = objStudentList;
            }
            catch (Exception ex)
            {
                responseStudent = new ResponseStudent();
                responseStudent.responseCode = "0";
                responseStudent.responseMessage = ex.Message;
                responseStudent.responseObject = null;
                return responseStudent;
            }
            return responseStudent;

        }
        /// <summary>
        /// Reads students from SP_GetDeActiveStudentList, filtered by action, class, section,
        /// branch, student and an optional date range, and maps each row into a fully populated
        /// BO.Student. Dates pass through dd-MM-yyyy in both directions. Filters are parsed from
        /// that form and sent as yyyy-MM-dd text, and the DOB, anniversary and admission dates in
        /// the rows are formatted back into it.
        /// </summary>
        public ResponseStudent GetDeActiveStudentList(BO.Student objStudent)
        {
            try
            {
                Hashtable objSetting = new Hashtable();
                objSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor _ceLogin = new CommandExecutor((string)objSetting["ConnectionString"], true);

                DataSet ds = new DataSet();

                String[] tableName = new string[] { "StudentMaster" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                sp.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                sp.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                sp.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                sp.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);
                // An empty FromDate sends DBNull instead of a date. A non-empty value in any form
                // other than dd-MM-yyyy throws, so the call returns code "0".
                if (!string.IsNullOrEmpty(objStudent.FromDate))
                {
                    DateTime fromDate = DateTime.ParseExact(objStudent.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    sp.Add("@FromDate", DbType.String, fromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    sp.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // ToDate follows the same rules as FromDate but is handled independently, so
                // either end of the range may be given alone.
                if (!string.IsNullOrEmpty(objStudent.ToDate))
                {
                    DateTime toDate = DateTime.ParseExact(objStudent.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    sp.Add("@ToDate", DbType.String, toDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    sp.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);


                _ceLogin.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetDeActiveStudentList", ds, tableName, sp);
                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                List<BO.Student> objStudentList = new List<BO.Student>();
                // Rows are mapped only when exactly one result table comes back. Zero or several
                // tables give an empty list that still carries the procedure's code and message.
                if (ds != null && ds.Tables.Count == 1)
                {

                    foreach (DataRow drow in ds.Tables[0].Rows)
                    {
                        // Integer columns such as GenderId, CityId, TransportId or TerminalId are
                        // converted directly and throw on NULL. FeeGroupId and ACID fall back to
                        // 0, and the three date columns become null. Some column names differ from
                        // property names: StudentMasterId feeds StudentId and DeActiveRemarks
                        // feeds DeActivateRemarks. DeactivatedDateTime keeps the value's default
                        // string form instead of being reformatted.
                        objStudentList.Add(new BO.Student()
                        {
                            StudentId = Convert.ToInt32(drow["StudentMasterId"]),
                            StudentName = Convert.ToString(drow["StudentName"]),
                            EnrollmentNo = Convert.ToString(drow["EnrollmentNo"]),
                            Gender = Convert.ToString(drow["Gender"]),
                            GenderId = Convert.ToInt32(drow["GenderId"]),
                            CityName = Convert.ToString(drow["CityName"]),
                            CityId = Convert.ToInt32(drow["CityId"]),
                            State = Convert.ToString(drow["StateName"]),
                            StateId = Convert.ToInt32(drow["StateMasterId"]),
                            CountryName = Convert.ToString(drow["CountryName"]),
                            CountryId = Convert.ToInt32(drow["CountryMasterId"]),
                            Pincode = Convert.ToString(drow["Pincode"]),
                            DOB = (drow["DOB"] == DBNull.Value || drow["DOB"] == null) ? (string)null : Convert.ToDateTime(drow["DOB"]).ToString("dd-MM-yyyy"),
                            AddressLine1 = Convert.ToString(drow["AddressLine1"]),
                            AddressLine2 = Convert.ToString(drow["AddressLine2"]),
                            MobileNo1 = Convert.ToString(drow["MobileNo1"]),
                            MobileNo2 = Convert.ToString(drow["MobileNo2"]),
                            LandlineNo = Convert.ToString(drow["LandlineNo"]),
                            FatherName = Convert.ToString(drow["FatherName"]),
                            MotherName = Convert.ToString(drow["MotherName"]),
                            SubjectList = Convert.ToString(drow["ClassSubjectList"]),
                            ClassName = Convert.ToString(drow["ClassMasterName"]),
                            ClassId = Convert.ToInt32(drow["ClassMasterId"]),
                            IsActive = Convert.ToInt32(drow["IsActive"]),
                            HaveAppacces = Convert.ToInt32(drow["HaveAppacces"]),
                            BranchId = Convert.ToInt32(drow["BranchId"]),
                            BranchName = Convert.ToString(drow["BranchName"]),
                            Section = Convert.ToString(drow["SectionName"]),
                            SectionId = Convert.ToInt32(drow["SectionId"]),
                            RollNo = Convert.ToString(drow["RollNo"]),
                            AdmissionNo = Convert.ToString(drow["AdmissionNumber"]),
                            AadharNumber = Convert.ToString(drow["AadharNumber"]),
                            BankAccountNo = Convert.ToString(drow["ParentsAccountNumber"]),
                            AnniversaryDate = (drow["anniversaryDate"] == DBNull.Value || drow["anniversaryDate"] == null) ? (string)null : Convert.ToDateTime(drow["anniversaryDate"]).ToString("dd-MM-yyyy"),
                            AdmissionDate = (drow["AdmissionDate"] == DBNull.Value || drow["AdmissionDate"] == null) ? (string)null : Convert.ToDateTime(drow["AdmissionDate"]).ToString("dd-MM-yyyy"),
                            CategoryId = Convert.ToInt32(drow["CategoryId"]),
                            CategoryName = Convert.ToString(drow["CategoryName"]),
                            TransportId = Convert.ToInt32(drow["TransportId"]),
                            TransportName = Convert.ToString(drow["TransportName"]),
                            TerminalId = Convert.ToInt32(drow["TerminalId"]),
                            TerminalName = Convert.ToString(drow["TerminalName"]),
                            FatherJobName = Convert.ToString(drow["FatherJobName"]),
                            FatherMaxQualificationName = Convert.ToString(drow["FatherMaxQualificationName"]),
                            MotherJobName = Convert.ToString(drow["MotherJobName"]),
                            MotherMaxQualificationName = Convert.ToString(drow["MotherMaxQualificationName"]),
                            AdmissionStatus = Convert.ToString(drow["AdmissionStatus"]),
                            FeeGroupId = (drow["FeeGroupId"] == DBNull.Value || drow["FeeGroupId"] == null) ? 0 : Convert.ToInt32(drow["FeeGroupId"].ToString()),
                            FeeGroupName = Convert.ToString(drow["FeeGroup"]),
                            FatherAadharNo = Convert.ToString(drow["FatherAadharNo"]),
                            MotherAadharNo = Convert.ToString(drow["MotherAadharNo"]),
                            FamilyIdNo = Convert.ToString(drow["FamilyIdNo"]),
                            ACID = (drow["ACID"] == DBNull.Value || drow["ACID"] == null) ? 0 : Convert.ToInt32(drow["ACID"].ToString()),
                            HouseName = Convert.ToString(drow["HouseName"]),
                            ImagePath = Convert.ToString(drow["ImagePath"]),
                            StudentType = Convert.ToString(drow["StudentType"]),
                            SRNNo = Convert.ToString(drow["SRNNo"]),
                            SubCategory = Convert.ToString(drow["SubCategory"]),
                            AppDownload = Convert.ToString(drow["AppDownload"]),
                            DeActiveStatus = Convert.ToString(drow["DeActiveStatus"]),
                            DeActivateRemarks = Convert.ToString(drow["DeActiveRemarks"]),
                            DeactivatedBy = Convert.ToString(drow["DeactivatedBy"]),
                            DeactivatedDateTime = Convert.ToString(drow["DeactivatedDateTime"])
                        });
                    }
                }

                return new ResponseStudent() { responseCode = rcode.ToString(), responseMessage = rmessage.ToString(), responseObject = objStudentList };
            }
            catch (Exception ex)
            {
                var st = new System.Diagnostics.StackTrace();
                return new ResponseStudent() { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }


        /// <summary>
        /// Returns a short student list for a branch, class and section from GetStudentIdandName,
        /// holding only the id, student and father names, admission and roll numbers, class and
        /// section. As in GetDeActiveStudentList, rows are mapped only when exactly one table is
        /// returned.
        /// </summary>
        public ResponseStudent GetStudentIdandName(BO.Student objStudent)
        {
            try
            {
                Hashtable objSetting = new Hashtable();
                objSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor _ceLogin = new CommandExecutor((string)objSetting["ConnectionString"], true);

                DataSet ds = new DataSet();

                String[] tableName = new string[] { "StudentMaster" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                sp.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                sp.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);


                _ceLogin.ExecuteDataSet(CommandType.StoredProcedure, "valbefen.GetStudentIdandName", ds, tableName, sp);
                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                List<BO.Student> objStudentList = new List<BO.Student>();
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow drow in ds.Tables[0].Rows)
                    {
                        // Here the id column is StudentId rather than StudentMasterId, and the
                        // class column is ClassName rather than ClassMasterName. A NULL StudentId
                        // throws and yields code "0".
                        objStudentList.Add(new BO.Student()
                        {
                            StudentId = Convert.ToInt32(drow["StudentId"]),
                            StudentName = Convert.ToString(drow["StudentName"]),
                            FatherName = Convert.ToString(drow["FatherName"]),
                            AdmissionNo = Convert.ToString(drow["AdmissionNumber"]),
                            RollNo = Convert.ToString(drow["RollNo"]),
                            ClassName = Convert.ToString(drow["ClassName"]),
                            Section = Convert.ToString(drow["SectionName"]),
                        });
                    }
                }

                return new ResponseStudent() { responseCode = rcode.ToString(), responseMessage = rmessage.ToString(), responseObject = objStudentList };
            }
            catch (Exception ex)
            {
                var st = new System.Diagnostics.StackTrace();
                return new ResponseStudent() { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }
    }
}
