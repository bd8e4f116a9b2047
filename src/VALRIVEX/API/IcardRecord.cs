/*
 * Reads identity-card data for students and staff of a branch from SQL Server stored procedures
 * and packs it into a ResponseIcardRecordBO. Every public method follows the same path. It takes
 * the connection string from the application-wide "Setting" hashtable, adds input ids plus the
 * @Rcode and @Rmessage output parameters, and runs one procedure into a DataSet. It then turns the
 * first result table into branch data and the second into person data, either as BranchRecord and
 * StudentRecord objects or, in one method, as JSON text. Callers reach the methods through the
 * lazily built shared instance, and each call builds its own lists, so no data carries over
 * between calls. Any exception becomes a response with code "0" and the exception message instead
 * of being thrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.VALRIVEX.BO;
using System.Diagnostics;
using dal;
using System.Web;

namespace BusinessLayer.VALRIVEX.API
{
    /// <summary>
    /// Every method takes an IcardRecordBO as its filter and reads only the ids its procedure needs
    /// from it. For example, the single-staff lookup reads BranchId and StaffId and ignores
    /// SectionId and ClassId, so unused ids on the input object have no effect.
    /// </summary>
    public class ICardRecord
    {
        /// <summary>
        /// Backing field for _getInstance. It is null until the first read of that property, and
        /// after that it holds the one instance for the lifetime of the AppDomain.
        /// </summary>
        private static ICardRecord objectICardRecord;
        /// <summary>
        /// Creates the shared instance on first access and hands the same one back afterwards.
        /// </summary>
        public static ICardRecord _getInstance
        {
            get
            {
                // The null check makes creation lazy: the first read constructs the instance, and
                // later reads skip this block and return the stored object.
                if (objectICardRecord == null)
                {
                    objectICardRecord = new ICardRecord();
                }
                return objectICardRecord;
            }
        }

        /// <summary>
        /// Not filled by the methods, which build and return their own list on each call.
        /// </summary>
        List<BranchRecord> objBranchRecord { get; set; }
        /// <summary>
        /// Like objBranchRecord, this property is not read or written by the methods below; each
        /// method declares a local list with the same name, and that local list goes into the
        /// response.
        /// </summary>
        List<StudentRecord> objStudentRecord { get; set; }


        /// <summary>
        /// Returns the branch details and the student list for one class and section of a branch,
        /// using GetStudentIcardRecordCommon. The caller gets one IcardRecordBO holding both lists
        /// inside responseObject, and RecordCount equal to the number of student rows.
        /// </summary>
        public ResponseIcardRecordBO GETStudentListForIcard(IcardRecordBO objIcardRecordBO)
        {
            ResponseIcardRecordBO objResponseIcardRecordBO = new ResponseIcardRecordBO();
            string l_ErrorCode = string.Empty;
            string l_ErrorMessage = string.Empty;
            try
            {
                // Settings come from ASP.NET application state, so this call only works inside a
                // web request. With no current HttpContext, no "Setting" entry or no
                // "ConnectionString" key, a NullReferenceException is raised here or on the next
                // line and handled by the catch block.
                Hashtable htSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                // A fresh executor is built from the stored connection string on every call; no
                // connection object is kept on the shared instance.
                CommandExecutor objCommandExecutor = new CommandExecutor(htSettings["ConnectionString"].ToString(), true);
                DataSet objDataSet = new DataSet();
                // These names go to ExecuteDataSet together with the dataset, but the mapping
                // below reaches the tables by position: Tables[0] for branch rows and Tables[1]
                // for student rows. The procedure must therefore return the branch result first
                // and the student result second.
                string[] tableNamesView = { "BranchMaster", "StudentMaster" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // All three ids are sent as 32-bit integers exactly as they sit on the input
                // object; nothing here checks that they are set or positive, and how they narrow
                // the rows is decided inside the procedure.
                objSpParameters.Add("@SectionId", DbType.Int32, objIcardRecordBO.SectionId, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objIcardRecordBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objIcardRecordBO.ClassId, ParameterDirection.Input);
                // @Rcode is declared as a 16-bit output and @Rmessage as a string output. The
                // initial values 0 and empty string are what is sent; whatever the procedure
                // assigns is read back after execution.
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Fills objDataSet in place. Output parameter values are only available once this
                // call has returned, which is why they are read on the following lines and not
                // earlier.
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "usdormeno1.GetStudentIcardRecordCommon", objDataSet, tableNamesView, objSpParameters);

                // The procedure's status passes into the response as text, e.g. an @Rcode of 1
                // becomes "1". A DBNull output becomes an empty string under Convert.ToString
                // instead of throwing.
                l_ErrorCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                l_ErrorMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                // These local lists shadow the class properties of the same names. They start
                // empty, so the response carries empty lists, not null, when no rows match.
                List<BranchRecord> objBranchRecord = new List<BranchRecord>();
                List<StudentRecord> objStudentRecord = new List<StudentRecord>();

                if (objDataSet != null)
                {
                    // Branch rows are mapped when at least two tables came back, while student
                    // rows below need exactly two. With three tables, for example, the branch list
                    // is filled, the student list stays empty and RecordCount still counts the
                    // rows of the second table.
                    if (objDataSet.Tables.Count > 1)
                    {
                        foreach (DataRow objDataRow in objDataSet.Tables[0].Rows)
                        {
                            // Each column is read by name, so a missing column throws
                            // ArgumentException and sends the whole call to the catch block. A
                            // DBNull value becomes an empty string through Convert.ToString, so a
                            // branch with no logo gets BranchLogo set to "".
                            objBranchRecord.Add(new BranchRecord()
                            {
                                BranchName = Convert.ToString(objDataRow["BranchName"])
                                ,
                                BranchCode = Convert.ToString(objDataRow["BranchCode"])
                                ,
                                MobileNo1 = Convert.ToString(objDataRow["MobileNo1"])
                                ,
                                MobileNo2 = Convert.ToString(objDataRow["MobileNo2"]),
                                Pincode = Convert.ToString(objDataRow["Pincode"]),
                                AddressLine1 = Convert.ToString(objDataRow["AddressLine1"]),
                                AddressLine2 = Convert.ToString(objDataRow["AddressLine2"]),
                                SocityName = Convert.ToString(objDataRow["SocityName"]),
                                AffilatedBy = Convert.ToString(objDataRow["AffilatedBy"]),
                                EmailId = Convert.ToString(objDataRow["EmailId"]),
                                WebsiteUrl = Convert.ToString(objDataRow["WebsiteUrl"]),
                                RegistrationNumber = Convert.ToString(objDataRow["RegistrationNumber"]),
                                WebURL = Convert.ToString(objDataRow["WebURL"]),
                                BranchLogo = Convert.ToString(objDataRow["BranchLogo"]),
                                LandlineNo = Convert.ToString(objDataRow["LandlineNo"]),
                                TeacherSignaturePath = Convert.ToString(objDataRow["TeacherSignaturePath"]),
                                AffiliationNo = Convert.ToString(objDataRow["AffiliationNo"]),
                                Session= Convert.ToString(objDataRow["Session"])
                            });
                        }
                    }

                    // Each row of the second table becomes one StudentRecord, kept in the order
                    // the procedure returned them, so any ordering of cards comes from the
                    // procedure.
                    if (objDataSet.Tables.Count == 2)
                    {
                        foreach (DataRow objDataRow in objDataSet.Tables[1].Rows)
                        {
                            // StudentId and TransportId go through Convert.ToInt32, unlike the
                            // text fields, so a DBNull in either column throws
                            // InvalidCastException and the caller gets the catch response with no
                            // records at all. DOB is kept as the text Convert.ToString produces
                            // from the column value, so its format depends on the column type.
                            objStudentRecord.Add(new StudentRecord()
                            {
                                StudentName = Convert.ToString(objDataRow["StudentName"]),
                                FatherName = Convert.ToString(objDataRow["FatherName"]),
                                MobileNo1 = Convert.ToString(objDataRow["MobileNo1"])
                                ,
                                MobileNo2 = Convert.ToString(objDataRow["MobileNo2"])
                                 ,
                                MotherName = Convert.ToString(objDataRow["MotherName"])
                                 ,
                                AddressLine1 = Convert.ToString(objDataRow["AddressLine1"])
                                ,
                                AddressLine2 = Convert.ToString(objDataRow["AddressLine2"])
                                ,
                                AdmissionNumber = Convert.ToString(objDataRow["AdmissionNumber"])
                                 ,
                                ImagePath = Convert.ToString(objDataRow["ImagePath"])
                                                                 ,
                                RollNo = Convert.ToString(objDataRow["RollNo"])
                                 ,
                                DOB = Convert.ToString(objDataRow["DOB"])
                                  ,
                                ClassName = Convert.ToString(objDataRow["ClassName"])
                                  ,
                                SectionName = Convert.ToString(objDataRow["SectionName"])
                                ,
                                AadharNumber = Convert.ToString(objDataRow["AadharNumber"])
                                ,
                                BloodGroup = Convert.ToString(objDataRow["BloodGroup"])
                                ,
                                StudentId = Convert.ToInt32(objDataRow["StudentId"])
                                , FatherImage = Convert.ToString(objDataRow["FatherImage"])
                                , MotherImage = Convert.ToString(objDataRow["MotherImage"])
                                , GuardianImage1 = Convert.ToString(objDataRow["GuardianImage1"])
                                , GuardianImage2 = Convert.ToString(objDataRow["GuardianImage2"])
                                , Guardian1Name = Convert.ToString(objDataRow["Guardian1Name"])
                                , Guardian1Mobile = Convert.ToString(objDataRow["Guardian1Mobile"])
                                , Guardian1Relation = Convert.ToString(objDataRow["Guardian1Relation"])
                                , Guardian2Name = Convert.ToString(objDataRow["Guardian2Name"])
                                , Guardian2Mobile = Convert.ToString(objDataRow["Guardian2Mobile"])
                                , Guardian2Relation = Convert.ToString(objDataRow["Guardian2Relation"])
                                , Gender = Convert.ToString(objDataRow["Gender"])
                                ,
                                Village = Convert.ToString(objDataRow["Village"])
                                ,
                                Route = Convert.ToString(objDataRow["Route"])
                                ,
                                TransportId = Convert.ToInt32(objDataRow["TransportId"])
                            });
                        }
                    }
                    // RecordCount is the plain row count of the second table, e.g. 35 student rows
                    // give 35. This read needs at least two tables; with fewer, the indexer throws
                    // and the method returns the catch response.
                    objResponseIcardRecordBO.RecordCount = objDataSet.Tables[1].Rows.Count;
                }
                else
                {
                    objResponseIcardRecordBO.RecordCount = 0;
                }

                // Both lists are wrapped in one IcardRecordBO inside a one-element list, so
                // callers find BranchRecordList and StudentRecordList on the first and only
                // element of responseObject.
                List<IcardRecordBO> lst = new List<IcardRecordBO>();
                lst.Add(new IcardRecordBO
                {
                    BranchRecordList = objBranchRecord,
                    StudentRecordList = objStudentRecord
                });
                // On this path the procedure's own code and message are returned with whatever was
                // mapped. A non-success code from the procedure still gives a normal return with
                // lists attached, so callers must check responseCode as well as the lists.
                objResponseIcardRecordBO.responseCode = l_ErrorCode;
                objResponseIcardRecordBO.responseMessage = l_ErrorMessage;
                objResponseIcardRecordBO.responseObject = lst;
                return objResponseIcardRecordBO;
            }
            catch (Exception ex)
            {
                new StackTrace();
                // Every failure, from a missing setting to a bad column or a database error, gives
                // responseCode "0", the exception's message and a null responseObject. Callers can
                // recognise this path by the null responseObject before they try to read the
                // lists.
                objResponseIcardRecordBO.responseCode = "0";
                objResponseIcardRecordBO.responseMessage = ex.Message;
                objResponseIcardRecordBO.responseObject = null;
                return objResponseIcardRecordBO;
            }
        }



         
        /// <summary>
        /// Same flow as GETStudentListForIcard, but it runs GetStudentIcardRecordCommonDBC. Its
        /// student mapping stops at Gender: Village, Route and TransportId are not read, so those
        /// StudentRecord properties keep their defaults, and a result without those columns still
        /// maps without error.
        /// </summary>
        public ResponseIcardRecordBO GETStudentListForIcardDBC(IcardRecordBO objIcardRecordBO)
        {
            ResponseIcardRecordBO objResponseIcardRecordBO = new ResponseIcardRecordBO();
            string l_ErrorCode = string.Empty;
            string l_ErrorMessage = string.Empty;
            try
            {
                // Needs a live HttpContext and the application "Setting" hashtable, just like the
                // other methods; a call from a background thread with no request context ends in
                // the catch response.
                Hashtable htSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor(htSettings["ConnectionString"].ToString(), true);
                DataSet objDataSet = new DataSet();
                string[] tableNamesView = { "BranchMaster", "StudentMaster" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // Same three filters as the non-DBC student query, in the same order and with the
                // same types, so both procedures can be driven from one IcardRecordBO.
                objSpParameters.Add("@SectionId", DbType.Int32, objIcardRecordBO.SectionId, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objIcardRecordBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objIcardRecordBO.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Only the procedure name differs from GETStudentListForIcard; the parameter set
                // and the order in which tables are expected are identical.
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "usdormeno1.GetStudentIcardRecordCommonDBC", objDataSet, tableNamesView, objSpParameters);

                // Read after ExecuteDataSet has filled the dataset, since output values are not
                // set before the procedure runs.
                l_ErrorCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                l_ErrorMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<BranchRecord> objBranchRecord = new List<BranchRecord>();
                List<StudentRecord> objStudentRecord = new List<StudentRecord>();

                if (objDataSet != null)
                {
                    // Branch mapping needs two or more tables, and the student mapping below needs
                    // exactly two; the branch fields read here include Session, the same as in the
                    // non-DBC query.
                    if (objDataSet.Tables.Count > 1)
                    {
                        foreach (DataRow objDataRow in objDataSet.Tables[0].Rows)
                        {
                            objBranchRecord.Add(new BranchRecord()
                            {
                                BranchName = Convert.ToString(objDataRow["BranchName"])
                                ,
                                BranchCode = Convert.ToString(objDataRow["BranchCode"])
                                ,
                                MobileNo1 = Convert.ToString(objDataRow["MobileNo1"])
                                ,
                                MobileNo2 = Convert.ToString(objDataRow["MobileNo2"]),
                                Pincode = Convert.ToString(objDataRow["Pincode"]),
                                AddressLine1 = Convert.ToString(objDataRow["AddressLine1"]),
                                AddressLine2 = Convert.ToString(objDataRow["AddressLine2"]),
                                SocityName = Convert.ToString(objDataRow["SocityName"]),
                                AffilatedBy = Convert.ToString(objDataRow["AffilatedBy"]),
                                EmailId = Convert.ToString(objDataRow["EmailId"]),
                                WebsiteUrl = Convert.ToString(objDataRow["WebsiteUrl"]),
                                RegistrationNumber = Convert.ToString(objDataRow["RegistrationNumber"]),
                                WebURL = Convert.ToString(objDataRow["WebURL"]),
                                BranchLogo = Convert.ToString(objDataRow["BranchLogo"]),
                                LandlineNo = Convert.ToString(objDataRow["LandlineNo"]),
                                TeacherSignaturePath = Convert.ToString(objDataRow["TeacherSignaturePath"]),
                                AffiliationNo = Convert.ToString(objDataRow["AffiliationNo"]),
                                Session = Convert.ToString(objDataRow["Session"])
                            });
                        }
                    }

                    // With exactly two tables, each row of the second one becomes a StudentRecord;
                    // any other count leaves the student list empty.
                    if (objDataSet.Tables.Count == 2)
                    {
                        foreach (DataRow objDataRow in objDataSet.Tables[1].Rows)
                        {
                            // StudentId is the only integer conversion in this mapping, so a
                            // DBNull there is the one value that makes the row throw. Every other
                            // column tolerates DBNull and yields an empty string.
                            objStudentRecord.Add(new StudentRecord()
                            {                               
                                StudentName = Convert.ToString(objDataRow["StudentName"]),
                                FatherName = Convert.ToString(objDataRow["FatherName"]),
                                MobileNo1 = Convert.ToString(objDataRow["MobileNo1"])
                                ,
                                MobileNo2 = Convert.ToString(objDataRow["MobileNo2"])
                                 ,
                                MotherName = Convert.ToString(objDataRow["MotherName"])
                                 ,
                                AddressLine1 = Convert.ToString(objDataRow["AddressLine1"])
                                ,
                                AddressLine2 = Convert.ToString(objDataRow["AddressLine2"])
                                ,
                                AdmissionNumber = Convert.ToString(objDataRow["AdmissionNumber"])
                                 ,
                                ImagePath = Convert.ToString(objDataRow["ImagePath"])
                                                                 ,
                                RollNo = Convert.ToString(objDataRow["RollNo"])
                                 ,
                                DOB = Convert.ToString(objDataRow["DOB"])
                                  ,
                                ClassName = Convert.ToString(objDataRow["ClassName"])
                                  ,
                                SectionName = Convert.ToString(objDataRow["SectionName"])
                                ,
                                AadharNumber = Convert.ToString(objDataRow["AadharNumber"])
                                ,
                                BloodGroup = Convert.ToString(objDataRow["BloodGroup"])
                                ,
                                StudentId = Convert.ToInt32(objDataRow["StudentId"])
                                , FatherImage = Convert.ToString(objDataRow["FatherImage"])
                                , MotherImage = Convert.ToString(objDataRow["MotherImage"])
                                , GuardianImage1 = Convert.ToString(objDataRow["GuardianImage1"])
                                , GuardianImage2 = Convert.ToString(objDataRow["GuardianImage2"])
                                , Guardian1Name = Convert.ToString(objDataRow["Guardian1Name"])
                                , Guardian1Mobile = Convert.ToString(objDataRow["Guardian1Mobile"])
                                , Guardian1Relation = Convert.ToString(objDataRow["Guardian1Relation"])
                                , Guardian2Name = Convert.ToString(objDataRow["Guardian2Name"])
                                , Guardian2Mobile = Convert.ToString(objDataRow["Guardian2Mobile"])
                                , Guardian2Relation = Convert.ToString(objDataRow["Guardian2Relation"])
                                , Gender = Convert.ToString(objDataRow["Gender"])
                            });
                        }
                    }
                    // Counts the rows of the second table whatever the branch was; fewer than two
                    // tables make this line throw and the catch response is returned.
                    objResponseIcardRecordBO.RecordCount = objDataSet.Tables[1].Rows.Count;
                }
                else
                {
                    objResponseIcardRecordBO.RecordCount = 0;
                }

                List<IcardRecordBO> lst = new List<IcardRecordBO>();
                // Same response shape as the other list methods: one IcardRecordBO carrying both
                // lists, both empty rather than null when nothing matched.
                lst.Add(new IcardRecordBO
                {
                    BranchRecordList = objBranchRecord,
                    StudentRecordList = objStudentRecord
                });
                objResponseIcardRecordBO.responseCode = l_ErrorCode;
                objResponseIcardRecordBO.responseMessage = l_ErrorMessage;
                objResponseIcardRecordBO.responseObject = lst;
                return objResponseIcardRecordBO;
            }
            catch (Exception ex)
            {
                new StackTrace();
                // The catch response here is the same as in every other method: code "0", the
                // exception message and no records.
                objResponseIcardRecordBO.responseCode = "0";
                objResponseIcardRecordBO.responseMessage = ex.Message;
                objResponseIcardRecordBO.responseObject = null;
                return objResponseIcardRecordBO;
            }
        }



        /// <summary>
        /// Returns branch details and staff rows for a branch. Staff rows are carried in
        /// StudentRecord objects and use staff properties such as StaffId, StaffName,
        /// DesignationName and JoiningDate, so callers read staff from StudentRecordList.
        /// </summary>
        public ResponseIcardRecordBO GETStaffListForIcard(IcardRecordBO objIcardRecordBO)
        {
            ResponseIcardRecordBO objResponseIcardRecordBO = new ResponseIcardRecordBO();
            string l_ErrorCode = string.Empty;
            string l_ErrorMessage = string.Empty;
            try
            {
                Hashtable htSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor(htSettings["ConnectionString"].ToString(), true);
                DataSet objDataSet = new DataSet();
                // The same table names as the student queries are passed even though the second
                // table holds staff; the rows are still reached by position, not by name.
                string[] tableNamesView = { "BranchMaster", "StudentMaster" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // Only the branch id and the outputs are always sent; the staff id is added
                // further down only when a single staff member is requested.
                objSpParameters.Add("@BranchId", DbType.Int32, objIcardRecordBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // StaffId 0 means all staff of the branch: @StaffId is left out and
                // GetStaffIcardRecordCommon runs. Any other value, say 17, adds @StaffId = 17 and
                // runs GetParticularStaffIcardRecordCommon instead; negative values also take that
                // second path.
                if (objIcardRecordBO.StaffId == 0)
                {
                    objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Icard.GetStaffIcardRecordCommon", objDataSet, tableNamesView, objSpParameters);
                }
                else
                {
                    // Added after the output parameters and only on this branch, so the all-staff
                    // procedure never receives a @StaffId parameter.
                    objSpParameters.Add("@StaffId", DbType.Int32, objIcardRecordBO.StaffId, ParameterDirection.Input);
                    objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Icard.GetParticularStaffIcardRecordCommon", objDataSet, tableNamesView, objSpParameters);
                }

                // Read after whichever procedure ran; both branches declare the same @Rcode and
                // @Rmessage outputs, so this code serves both.
                l_ErrorCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                l_ErrorMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<BranchRecord> objBranchRecord = new List<BranchRecord>();
                List<StudentRecord> objStudentRecord = new List<StudentRecord>();

                if (objDataSet != null)
                {
                    if (objDataSet.Tables.Count > 1)
                    {
                        foreach (DataRow objDataRow in objDataSet.Tables[0].Rows)
                        {
                            // Unlike the student methods, this branch mapping does not read a
                            // Session column, so BranchRecord.Session keeps its default and the
                            // procedures do not need to return that column.
                            objBranchRecord.Add(new BranchRecord()
                            {
                                BranchName = Convert.ToString(objDataRow["BranchName"])
                                ,
                                BranchCode = Convert.ToString(objDataRow["BranchCode"])
                                ,
                                MobileNo1 = Convert.ToString(objDataRow["MobileNo1"])
                                ,
                                MobileNo2 = Convert.ToString(objDataRow["MobileNo2"]),
                                Pincode = Convert.ToString(objDataRow["Pincode"]),
                                AddressLine1 = Convert.ToString(objDataRow["AddressLine1"]),
                                AddressLine2 = Convert.ToString(objDataRow["AddressLine2"]),
                                SocityName = Convert.ToString(objDataRow["SocityName"]),
                                AffilatedBy = Convert.ToString(objDataRow["AffilatedBy"]),
                                EmailId = Convert.ToString(objDataRow["EmailId"]),
                                WebsiteUrl = Convert.ToString(objDataRow["WebsiteUrl"]),
                                RegistrationNumber = Convert.ToString(objDataRow["RegistrationNumber"]),
                                WebURL = Convert.ToString(objDataRow["WebURL"]),
                                BranchLogo = Convert.ToString(objDataRow["BranchLogo"]),
                                LandlineNo = Convert.ToString(objDataRow["LandlineNo"]),
                                TeacherSignaturePath = Convert.ToString(objDataRow["TeacherSignaturePath"]),
                                AffiliationNo = Convert.ToString(objDataRow["AffiliationNo"])
                            });
                        }
                    }

                    if (objDataSet.Tables.Count == 2)
                    {
                        foreach (DataRow objDataRow in objDataSet.Tables[1].Rows)
                        {
                            // The AadharNo column is copied into AadharNumber, so staff and
                            // students share one property although the column names differ.
                            // StaffId is the only integer conversion here and throws on DBNull;
                            // HusbandName and JoiningDate are copied as text, so empty values
                            // become "".
                            objStudentRecord.Add(new StudentRecord()
                            {
                                StaffId = Convert.ToInt32(objDataRow["StaffId"]),
                                StaffName = Convert.ToString(objDataRow["StaffName"]),
                                DesignationName = Convert.ToString(objDataRow["DesignationName"]),
                                HusbandName = Convert.ToString(objDataRow["HusbandName"]),
                                JoiningDate = Convert.ToString(objDataRow["JoiningDate"]),
                                FatherName = Convert.ToString(objDataRow["FatherName"]),
                                MobileNo1 = Convert.ToString(objDataRow["MobileNo1"])
                                ,
                                MobileNo2 = Convert.ToString(objDataRow["MobileNo2"])
                                 ,
                                MotherName = Convert.ToString(objDataRow["MotherName"])
                                 ,
                                AddressLine1 = Convert.ToString(objDataRow["AddressLine1"])
                                ,
                                AddressLine2 = Convert.ToString(objDataRow["AddressLine2"])
                                 ,
                                DOB = Convert.ToString(objDataRow["DOB"])
                                 ,
                                ImagePath = Convert.ToString(objDataRow["ImagePath"])
                                ,
                                AadharNumber = Convert.ToString(objDataRow["AadharNo"])
                            });
                        }
                    }
                    // For staff queries RecordCount is the number of staff rows, e.g. a branch
                    // with 12 staff returned gives 12; a single-staff request normally gives the
                    // number of rows that procedure returns for that id.
                    objResponseIcardRecordBO.RecordCount = objDataSet.Tables[1].Rows.Count;
                }
                else
                {
                    objResponseIcardRecordBO.RecordCount = 0;
                }

                List<IcardRecordBO> lst = new List<IcardRecordBO>();
                // Staff rows travel in StudentRecordList of the single IcardRecordBO, the same
                // slot the student queries use.
                lst.Add(new IcardRecordBO
                {
                    BranchRecordList = objBranchRecord,
                    StudentRecordList = objStudentRecord
                });
                objResponseIcardRecordBO.responseCode = l_ErrorCode;
                objResponseIcardRecordBO.responseMessage = l_ErrorMessage;
                objResponseIcardRecordBO.responseObject = lst;
                return objResponseIcardRecordBO;
            }
            catch (Exception ex)
            {
                new StackTrace();
                objResponseIcardRecordBO.responseCode = "0";
                objResponseIcardRecordBO.responseMessage = ex.Message;
                objResponseIcardRecordBO.responseObject = null;
                return objResponseIcardRecordBO;
            }
        }

        /// <summary>
        /// Variant of the class and section query that also sends a student id to
        /// GetSingleStudentIcardRecordCommon. The mapping and response shape match
        /// GETStudentListForIcard, including Village, Route and TransportId, so RecordCount is
        /// however many student rows the procedure returns.
        /// </summary>
        public ResponseIcardRecordBO GETSingleStudentListForIcard(IcardRecordBO objIcardRecordBO)
        {
            ResponseIcardRecordBO objResponseIcardRecordBO = new ResponseIcardRecordBO();
            string l_ErrorCode = string.Empty;
            string l_ErrorMessage = string.Empty;
            try
            {
                Hashtable htSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor(htSettings["ConnectionString"].ToString(), true);
                DataSet objDataSet = new DataSet();
                string[] tableNamesView = { "BranchMaster", "StudentMaster" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@SectionId", DbType.Int32, objIcardRecordBO.SectionId, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objIcardRecordBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objIcardRecordBO.ClassId, ParameterDirection.Input);
                // All four ids go to the procedure, and which of them narrows the rows is decided
                // there. The parameter is spelled @studentId and the property studentId, both
                // lower case at the start, unlike StudentId on StudentRecord.
                objSpParameters.Add("@studentId", DbType.Int32, objIcardRecordBO.studentId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Runs under the same schema prefix as the other student procedures and must
                // return branch rows first and student rows second.
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "usdormeno1.GetSingleStudentIcardRecordCommon", objDataSet, tableNamesView, objSpParameters);

                l_ErrorCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                l_ErrorMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<BranchRecord> objBranchRecord = new List<BranchRecord>();
                List<StudentRecord> objStudentRecord = new List<StudentRecord>();

                if (objDataSet != null)
                {
                    // Same table-count rules as the list query: two or more tables for branch
                    // rows, exactly two for student rows.
                    if (objDataSet.Tables.Count > 1)
                    {
                        foreach (DataRow objDataRow in objDataSet.Tables[0].Rows)
                        {
                            objBranchRecord.Add(new BranchRecord()
                            {
                                BranchName = Convert.ToString(objDataRow["BranchName"])
                                ,
                                BranchCode = Convert.ToString(objDataRow["BranchCode"])
                                ,
                                MobileNo1 = Convert.ToString(objDataRow["MobileNo1"])
                                ,
                                MobileNo2 = Convert.ToString(objDataRow["MobileNo2"]),
                                Pincode = Convert.ToString(objDataRow["Pincode"]),
                                AddressLine1 = Convert.ToString(objDataRow["AddressLine1"]),
                                AddressLine2 = Convert.ToString(objDataRow["AddressLine2"]),
                                SocityName = Convert.ToString(objDataRow["SocityName"]),
                                AffilatedBy = Convert.ToString(objDataRow["AffilatedBy"]),
                                EmailId = Convert.ToString(objDataRow["EmailId"]),
                                WebsiteUrl = Convert.ToString(objDataRow["WebsiteUrl"]),
                                RegistrationNumber = Convert.ToString(objDataRow["RegistrationNumber"]),
                                WebURL = Convert.ToString(objDataRow["WebURL"]),
                                BranchLogo = Convert.ToString(objDataRow["BranchLogo"]),
                                LandlineNo = Convert.ToString(objDataRow["LandlineNo"]),
                                TeacherSignaturePath = Convert.ToString(objDataRow["TeacherSignaturePath"]),
                                AffiliationNo = Convert.ToString(objDataRow["AffiliationNo"]),
                                Session = Convert.ToString(objDataRow["Session"])
                            });
                        }
                    }

                    if (objDataSet.Tables.Count == 2)
                    {
                        foreach (DataRow objDataRow in objDataSet.Tables[1].Rows)
                        {
                            // TransportId and StudentId are converted to integers here, so a
                            // student with no transport row must still come back with a non-null
                            // TransportId, or the whole call ends in the catch response.
                            objStudentRecord.Add(new StudentRecord()
                            {
                                StudentName = Convert.ToString(objDataRow["StudentName"]),
                                FatherName = Convert.ToString(objDataRow["FatherName"]),
                                MobileNo1 = Convert.ToString(objDataRow["MobileNo1"])
                                ,
                                MobileNo2 = Convert.ToString(objDataRow["MobileNo2"])
                                 ,
                                MotherName = Convert.ToString(objDataRow["MotherName"])
                                 ,
                                AddressLine1 = Convert.ToString(objDataRow["AddressLine1"])
                                ,
                                AddressLine2 = Convert.ToString(objDataRow["AddressLine2"])
                                ,
                                AdmissionNumber = Convert.ToString(objDataRow["AdmissionNumber"])
                                 ,
                                ImagePath = Convert.ToString(objDataRow["ImagePath"])
                                                                 ,
                                RollNo = Convert.ToString(objDataRow["RollNo"])
                                 ,
                                DOB = Convert.ToString(objDataRow["DOB"])
                                  ,
                                ClassName = Convert.ToString(objDataRow["ClassName"])
                                  ,
                                SectionName = Convert.ToString(objDataRow["SectionName"])
                                ,
                                AadharNumber = Convert.ToString(objDataRow["AadharNumber"])
                                ,
                                BloodGroup = Convert.ToString(objDataRow["BloodGroup"])
                                ,
                                StudentId = Convert.ToInt32(objDataRow["StudentId"])
                                , FatherImage = Convert.ToString(objDataRow["FatherImage"])
                                , MotherImage = Convert.ToString(objDataRow["MotherImage"])
                                , GuardianImage1 = Convert.ToString(objDataRow["GuardianImage1"])
                                , GuardianImage2 = Convert.ToString(objDataRow["GuardianImage2"])
                                , Guardian1Name = Convert.ToString(objDataRow["Guardian1Name"])
                                , Guardian1Mobile = Convert.ToString(objDataRow["Guardian1Mobile"])
                                , Guardian1Relation = Convert.ToString(objDataRow["Guardian1Relation"])
                                , Guardian2Name = Convert.ToString(objDataRow["Guardian2Name"])
                                , Guardian2Mobile = Convert.ToString(objDataRow["Guardian2Mobile"])
                                , Guardian2Relation = Convert.ToString(objDataRow["Guardian2Relation"])
                                , Gender = Convert.ToString(objDataRow["Gender"])
                                ,
                                Village = Convert.ToString(objDataRow["Village"])
                                ,
                                Route = Convert.ToString(objDataRow["Route"])
                                ,
                                TransportId = Convert.ToInt32(objDataRow["TransportId"])
                            });
                        }
                    }
                    // Reads the second table's row count directly; a single matching student gives
                    // 1, and no match gives 0 as long as the procedure still returns the second
                    // table.
                    objResponseIcardRecordBO.RecordCount = objDataSet.Tables[1].Rows.Count;
                }
                else
                {
                    objResponseIcardRecordBO.RecordCount = 0;
                }

                List<IcardRecordBO> lst = new List<IcardRecordBO>();
                lst.Add(new IcardRecordBO
                {
                    BranchRecordList = objBranchRecord,
                    StudentRecordList = objStudentRecord
                });
                objResponseIcardRecordBO.responseCode = l_ErrorCode;
                objResponseIcardRecordBO.responseMessage = l_ErrorMessage;
                objResponseIcardRecordBO.responseObject = lst;
                return objResponseIcardRecordBO;
            }
            catch (Exception ex)
            {
                new StackTrace();
                objResponseIcardRecordBO.responseCode = "0";
                objResponseIcardRecordBO.responseMessage = ex.Message;
                objResponseIcardRecordBO.responseObject = null;
                return objResponseIcardRecordBO;
            }
        }

        public ResponseIcardRecordBO GETSingleStaffListForIcard(IcardRecordBO objIcardRecordBO)
        {
            ResponseIcardRecordBO objResponseIcardRecordBO = new ResponseIcardRecordBO();
            string l_ErrorCode = string.Empty;
            string l_ErrorMessage = string.Empty;
            try
            {
                Hashtable htSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor(htSettings["ConnectionString"].ToString(), true);
                DataSet objDataSet = new DataSet();
                string[] tableNamesView = { "BranchMaster", "StudentMaster" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objIcardRecordBO.BranchId, ParameterDirection.Input);
                // StaffId is sent as given, with no zero check, so an id of 0 goes to the
                // procedure as the value 0 and the procedure decides what that returns.
                objSpParameters.Add("@StaffId", DbType.Int32, objIcardRecordBO.StaffId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Uses the same two table names as every other call; the mapping again depends
                // only on the order of the result tables.
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Icard.GetStaffIcardRecordWithStaffID", objDataSet, tableNamesView, objSpParameters);

                l_ErrorCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                l_ErrorMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<BranchRecord> objBranchRecord = new List<BranchRecord>();
                List<StudentRecord> objStudentRecord = new List<StudentRecord>();

                if (objDataSet != null)
                {
                    if (objDataSet.Tables.Count > 1)
                    {
                        foreach (DataRow objDataRow in objDataSet.Tables[0].Rows)
                        {
                            // Like the other staff queries, the branch mapping here omits Session,
                            // so the procedure may leave that column out.
                            objBranchRecord.Add(new BranchRecord()
                            {
                                BranchName = Convert.ToString(objDataRow["BranchName"])
                                ,
                                BranchCode = Convert.ToString(objDataRow["BranchCode"])
                                ,
                                MobileNo1 = Convert.ToString(objDataRow["MobileNo1"])
                                ,
                                MobileNo2 = Convert.ToString(objDataRow["MobileNo2"]),
                                Pincode = Convert.ToString(objDataRow["Pincode"]),
                                AddressLine1 = Convert.ToString(objDataRow["AddressLine1"]),
                                AddressLine2 = Convert.ToString(objDataRow["AddressLine2"]),
                                SocityName = Convert.ToString(objDataRow["SocityName"]),
                                AffilatedBy = Convert.ToString(objDataRow["AffilatedBy"]),
                                EmailId = Convert.ToString(objDataRow["EmailId"]),
                                WebsiteUrl = Convert.ToString(objDataRow["WebsiteUrl"]),
                                RegistrationNumber = Convert.ToString(objDataRow["RegistrationNumber"]),
                                WebURL = Convert.ToString(objDataRow["WebURL"]),
                                BranchLogo = Convert.ToString(objDataRow["BranchLogo"]),
                                LandlineNo = Convert.ToString(objDataRow["LandlineNo"]),
                                TeacherSignaturePath = Convert.ToString(objDataRow["TeacherSignaturePath"]),
                                AffiliationNo = Convert.ToString(objDataRow["AffiliationNo"])
                            });
                        }
                    }

                    if (objDataSet.Tables.Count == 2)
                    {
                        foreach (DataRow objDataRow in objDataSet.Tables[1].Rows)
                        {
                            // Same staff fields as the list query except DOB, which is not read,
                            // so StudentRecord.DOB keeps its default here. AadharNumber again
                            // comes from the AadharNo column.
                            objStudentRecord.Add(new StudentRecord()
                            {
                                StaffId = Convert.ToInt32(objDataRow["StaffId"]),
                                StaffName = Convert.ToString(objDataRow["StaffName"]),
                                DesignationName = Convert.ToString(objDataRow["DesignationName"]),
                                HusbandName = Convert.ToString(objDataRow["HusbandName"]),
                                JoiningDate = Convert.ToString(objDataRow["JoiningDate"]),
                                FatherName = Convert.ToString(objDataRow["FatherName"]),
                                MobileNo1 = Convert.ToString(objDataRow["MobileNo1"])
                                ,
                                MobileNo2 = Convert.ToString(objDataRow["MobileNo2"])
                                 ,
                                MotherName = Convert.ToString(objDataRow["MotherName"])
                                 ,
                                AddressLine1 = Convert.ToString(objDataRow["AddressLine1"])
                                ,
                                AddressLine2 = Convert.ToString(objDataRow["AddressLine2"])
                                 ,
                                ImagePath = Convert.ToString(objDataRow["ImagePath"])
                                ,
                                AadharNumber = Convert.ToString(objDataRow["AadharNo"])
                            });
                        }
                    }
                    // RecordCount is the number of staff rows returned for this id; it reads
                    // Tables[1] and so needs at least two tables.
                    objResponseIcardRecordBO.RecordCount = objDataSet.Tables[1].Rows.Count;
                }
                else
                {
                    objResponseIcardRecordBO.RecordCount = 0;
                }

                List<IcardRecordBO> lst = new List<IcardRecordBO>();
                lst.Add(new IcardRecordBO
                {
                    BranchRecordList = objBranchRecord,
                    StudentRecordList = objStudentRecord
                });
                objResponseIcardRecordBO.responseCode = l_ErrorCode;
                objResponseIcardRecordBO.responseMessage = l_ErrorMessage;
                objResponseIcardRecordBO.responseObject = lst;
                return objResponseIcardRecordBO;
            }
            catch (Exception ex)
            {
                new StackTrace();
                objResponseIcardRecordBO.responseCode = "0";
                objResponseIcardRecordBO.responseMessage = ex.Message;
                objResponseIcardRecordBO.responseObject = null;
                return objResponseIcardRecordBO;
            }
        }

        /// <summary>
        /// Fetches card data for an explicit set of students. The ids from
        /// objIcardRecordBO.StudentRecordList are packed into a table-valued parameter and sent
        /// together with the branch, class and section ids to
        /// GetStudentIcardRecordCommonByStudentId.
        /// </summary>
        public ResponseIcardRecordBO GETStudentListForIcardByStudentId(IcardRecordBO objIcardRecordBO)
        {
            ResponseIcardRecordBO objResponseIcardRecordBO = new ResponseIcardRecordBO();
            string l_ErrorCode = string.Empty;
            string l_ErrorMessage = string.Empty;
            try
            {
                // The columns are added without a type, so both default to string in the
                // DataTable. The integers placed in them are stored as text and reach the
                // structured parameter in that form.
                DataTable tblStudentId = new DataTable();
                tblStudentId.Columns.Add("RowNo");
                tblStudentId.Columns.Add("StudentId");
                // RowNo counts from 1 in list order, e.g. ids 12, 45 and 7 give rows (1, 12), (2,
                // 45) and (3, 7). Duplicate ids stay as separate rows. A null StudentRecordList
                // throws here, before any database call, and an empty list sends an empty table.
                int i = 1;
                foreach (StudentRecord objStudentId in objIcardRecordBO.StudentRecordList)
                {
                    tblStudentId.Rows.Add(new Object[] { i, objStudentId.StudentId });
                    i++;
                }

                // The settings lookup comes after the id table is built, so a bad input list fails
                // before any database work is attempted.
                Hashtable htSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor(htSettings["ConnectionString"].ToString(), true);
                DataSet objDataSet = new DataSet();
                string[] tableNamesView = { "BranchMaster", "StudentMaster" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@SectionId", DbType.Int32, objIcardRecordBO.SectionId, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objIcardRecordBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objIcardRecordBO.ClassId, ParameterDirection.Input);
                // AddSQL with SqlDbType.Structured is used instead of Add because DbType has no
                // member for a table-valued parameter; the DataTable itself is passed as the
                // value.
                objSpParameters.AddSQL("@studentId", SqlDbType.Structured, tblStudentId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Returns the branch table first and the student table second, the same layout the
                // other student procedures use, so the same mapping code follows.
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "usdormeno1.GetStudentIcardRecordCommonByStudentId", objDataSet, tableNamesView, objSpParameters);

                l_ErrorCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                l_ErrorMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<BranchRecord> objBranchRecord = new List<BranchRecord>();
                List<StudentRecord> objStudentRecord = new List<StudentRecord>();

                if (objDataSet != null)
                {
                    if (objDataSet.Tables.Count > 1)
                    {
                        foreach (DataRow objDataRow in objDataSet.Tables[0].Rows)
                        {
                            objBranchRecord.Add(new BranchRecord()
                            {
                                BranchName = Convert.ToString(objDataRow["BranchName"])
                                ,
                                BranchCode = Convert.ToString(objDataRow["BranchCode"])
                                ,
                                MobileNo1 = Convert.ToString(objDataRow["MobileNo1"])
                                ,
                                MobileNo2 = Convert.ToString(objDataRow["MobileNo2"]),
                                Pincode = Convert.ToString(objDataRow["Pincode"]),
                                AddressLine1 = Convert.ToString(objDataRow["AddressLine1"]),
                                AddressLine2 = Convert.ToString(objDataRow["AddressLine2"]),
                                SocityName = Convert.ToString(objDataRow["SocityName"]),
                                AffilatedBy = Convert.ToString(objDataRow["AffilatedBy"]),
                                EmailId = Convert.ToString(objDataRow["EmailId"]),
                                WebsiteUrl = Convert.ToString(objDataRow["WebsiteUrl"]),
                                RegistrationNumber = Convert.ToString(objDataRow["RegistrationNumber"]),
                                WebURL = Convert.ToString(objDataRow["WebURL"]),
                                BranchLogo = Convert.ToString(objDataRow["BranchLogo"]),
                                LandlineNo = Convert.ToString(objDataRow["LandlineNo"]),
                                TeacherSignaturePath = Convert.ToString(objDataRow["TeacherSignaturePath"]),
                                AffiliationNo = Convert.ToString(objDataRow["AffiliationNo"]),
                                Session = Convert.ToString(objDataRow["Session"])
                            });
                        }
                    }

                    if (objDataSet.Tables.Count == 2)
                    {
                        foreach (DataRow objDataRow in objDataSet.Tables[1].Rows)
                        {
                            // The mapping matches GETStudentListForIcard field for field,
                            // including the integer conversions of StudentId and TransportId that
                            // throw on DBNull.
                            objStudentRecord.Add(new StudentRecord()
                            {
                                StudentName = Convert.ToString(objDataRow["StudentName"]),
                                FatherName = Convert.ToString(objDataRow["FatherName"]),
                                MobileNo1 = Convert.ToString(objDataRow["MobileNo1"])
                                ,
                                MobileNo2 = Convert.ToString(objDataRow["MobileNo2"])
                                 ,
                                MotherName = Convert.ToString(objDataRow["MotherName"])
                                 ,
                                AddressLine1 = Convert.ToString(objDataRow["AddressLine1"])
                                ,
                                AddressLine2 = Convert.ToString(objDataRow["AddressLine2"])
                                ,
                                AdmissionNumber = Convert.ToString(objDataRow["AdmissionNumber"])
                                 ,
                                ImagePath = Convert.ToString(objDataRow["ImagePath"])
                                                                 ,
                                RollNo = Convert.ToString(objDataRow["RollNo"])
                                 ,
                                DOB = Convert.ToString(objDataRow["DOB"])
                                  ,
                                ClassName = Convert.ToString(objDataRow["ClassName"])
                                  ,
                                SectionName = Convert.ToString(objDataRow["SectionName"])
                                ,
                                AadharNumber = Convert.ToString(objDataRow["AadharNumber"])
                                ,
                                BloodGroup = Convert.ToString(objDataRow["BloodGroup"])
                                ,
                                StudentId = Convert.ToInt32(objDataRow["StudentId"])
                                , FatherImage = Convert.ToString(objDataRow["FatherImage"])
                                , MotherImage = Convert.ToString(objDataRow["MotherImage"])
                                , GuardianImage1 = Convert.ToString(objDataRow["GuardianImage1"])
                                , GuardianImage2 = Convert.ToString(objDataRow["GuardianImage2"])
                                , Guardian1Name = Convert.ToString(objDataRow["Guardian1Name"])
                                , Guardian1Mobile = Convert.ToString(objDataRow["Guardian1Mobile"])
                                , Guardian1Relation = Convert.ToString(objDataRow["Guardian1Relation"])
                                , Guardian2Name = Convert.ToString(objDataRow["Guardian2Name"])
                                , Guardian2Mobile = Convert.ToString(objDataRow["Guardian2Mobile"])
                                , Guardian2Relation = Convert.ToString(objDataRow["Guardian2Relation"])
                                , Gender = Convert.ToString(objDataRow["Gender"])
                            ,
                                Village = Convert.ToString(objDataRow["Village"])
                                ,
                                Route = Convert.ToString(objDataRow["Route"])
                                ,
                                TransportId = Convert.ToInt32(objDataRow["TransportId"])
                            });
                        }
                    }
                    // RecordCount is the number of rows the procedure returns, which need not
                    // equal the number of ids sent: ids the procedure does not match add no rows.
                    objResponseIcardRecordBO.RecordCount = objDataSet.Tables[1].Rows.Count;
                }
                else
                {
                    objResponseIcardRecordBO.RecordCount = 0;
                }

                List<IcardRecordBO> lst = new List<IcardRecordBO>();
                lst.Add(new IcardRecordBO
                {
                    BranchRecordList = objBranchRecord,
                    StudentRecordList = objStudentRecord
                });
                objResponseIcardRecordBO.responseCode = l_ErrorCode;
                objResponseIcardRecordBO.responseMessage = l_ErrorMessage;
                objResponseIcardRecordBO.responseObject = lst;
                return objResponseIcardRecordBO;
            }
            catch (Exception ex)
            {
                new StackTrace();
                objResponseIcardRecordBO.responseCode = "0";
                objResponseIcardRecordBO.responseMessage = ex.Message;
                objResponseIcardRecordBO.responseObject = null;
                return objResponseIcardRecordBO;
            }
        }
        
        
        /// <summary>
        /// Returns the branch and staff tables as JSON text instead of mapped objects, filtered by
        /// branch and staff category. Each table is serialized whole with Newtonsoft.Json, so every
        /// column the procedure returns reaches the caller; a two-row staff table, for example,
        /// becomes a JSON array of two objects keyed by column name.
        /// </summary>
        public ResponseIcardRecordBO GETStaffListForIcard_Gardatix2024(IcardRecordBO objIcardRecordBO)
        {
            ResponseIcardRecordBO objResponseIcardRecordBO = new ResponseIcardRecordBO();
            string l_ErrorCode = string.Empty;
            string l_ErrorMessage = string.Empty;
            // Both JSON strings start empty and stay empty when their table has no rows, so
            // callers see an empty string rather than an empty JSON array for a table with no
            // rows.
            string branchRecordJsonData = string.Empty;
            string staffRecordJsonData = string.Empty;
            try
            {
                
                Hashtable htSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor(htSettings["ConnectionString"].ToString(), true);
                DataSet objDataSet = new DataSet();
                string[] tableNamesView = { "BranchMaster", "StudentMaster" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objIcardRecordBO.BranchId, ParameterDirection.Input);
                // StaffCategoryId is the only filter beside the branch; no staff id is sent, so
                // this call always returns the whole category for the branch.
                objSpParameters.Add("@StaffCategoryId", DbType.Int32, objIcardRecordBO.StaffCategoryId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Icard.GetStaffIcardRecordCommon_Gardatix2024", objDataSet, tableNamesView, objSpParameters);

                l_ErrorCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                l_ErrorMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<BranchRecord> objBranchRecord = new List<BranchRecord>();
                List<StudentRecord> objStudentRecord = new List<StudentRecord>();
                
                if (objDataSet != null)
                {
                    // Tables are read by index without checking Tables.Count, so the procedure
                    // must return at least two tables; with fewer, the indexer throws and the
                    // catch response is returned.
                    if (objDataSet.Tables[0].Rows.Count > 0)
                    {
                        // Serializing the DataTable directly keeps the database column names as
                        // JSON property names, so renaming a column in the procedure changes the
                        // JSON that callers receive.
                        branchRecordJsonData = Newtonsoft.Json.JsonConvert.SerializeObject(objDataSet.Tables[0]);
                    }
                                        
                    if (objDataSet.Tables[1].Rows.Count > 0)
                    {
                        // The staff table is serialized the same way; its columns are not required
                        // to match the StudentRecord properties, since nothing here maps them.
                        staffRecordJsonData = Newtonsoft.Json.JsonConvert.SerializeObject(objDataSet.Tables[1]);
                    }

                }
                List<IcardRecordBO> lst = new List<IcardRecordBO>();
                // The JSON strings go into dtasstring and dtasstring2 of the single IcardRecordBO.
                // BranchRecordList and StudentRecordList are not set, and RecordCount is not
                // assigned anywhere in this method.
                lst.Add(new IcardRecordBO
                {
                    dtasstring = branchRecordJsonData,
                    dtasstring2 = staffRecordJsonData
                });
                objResponseIcardRecordBO.responseCode = l_ErrorCode;
                objResponseIcardRecordBO.responseMessage = l_ErrorMessage;
                objResponseIcardRecordBO.responseObject = lst;
                return objResponseIcardRecordBO;
            }
            catch (Exception ex)
            {
                new StackTrace();
                // Failures are reported in the same way as in the mapped methods: code "0", the
                // exception message and a null responseObject, so the two JSON strings are not
                // returned at all.
                objResponseIcardRecordBO.responseCode = "0";
                objResponseIcardRecordBO.responseMessage = ex.Message;
                objResponseIcardRecordBO.responseObject = null;
                return objResponseIcardRecordBO;
            }
        }

        }
}
