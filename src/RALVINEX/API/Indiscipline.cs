/*
 * Backs the indiscipline feature: it maintains the inbuilt message templates, lists the students
 * of a branch, class or section, and sends indiscipline messages or reads back their history. Each
 * public method reads the connection string from the application "Setting" Hashtable and calls a
 * RALVINEX stored procedure. The parameter list always ends with the @Rcode and @Rmessage outputs,
 * and the resulting rows are wrapped in one IndesciplineBO inside a ResponseIndescipline. To send,
 * saveGetIndesciplineMessage runs a fixed sequence of steps. It flattens the caller's student list
 * with returnStudentList, hands that to CommonSMSFunction through sendSMSandNotification, and
 * reshapes the delivery results with returnDataBaseTableTypeData into the nine-column table passed
 * to the save procedure. One instance is shared through the _getInstance accessor.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.RALVINEX.BO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Web;

namespace BusinessLayer.RALVINEX.API
{
    public class Indiscipline
    {
        private static Indiscipline indiscipline;
        /// <summary>
        /// Created on the first read, when the field is null; every later call gets the same
        /// object.
        /// </summary>
        public static Indiscipline _getInstance
        {
            get
            {
                if (indiscipline == null)
                {
                    indiscipline = new Indiscipline();
                }
                return indiscipline;
            }
        }

        public List<IndisciplineInbuiltTemplate> objectIndisciplineInbuiltTemplate { get; set; }
        /// <summary>
        /// Action decides which values reach the procedure, compared case-insensitively through
        /// ToLower. "save" sends the template texts with null Id and isActive. "update" also sends
        /// Id and IsActive. "bind" and any other value send nulls for every field. A null Action
        /// throws on ToLower and ends in the catch's generic reply.
        /// </summary>
        public ResponseIndescipline GetIndisciplineInbuiltTemplateLIst(IndesciplineBO objIndescipline)
        {
            ResponseIndescipline objresponse = new ResponseIndescipline();
            try
            {
                DataSet ds = new DataSet();
                string[] tblName = { "Student Master" };
                DataTable table = new DataTable();
                Hashtable setting = (Hashtable)HttpContext.Current.Application["Setting"];
                dal.CommandExecutor helper = new dal.CommandExecutor(setting["ConnectionString"].ToString(), true);

                #region storeprocedure declartion


                dal.SpParameters param = new dal.SpParameters(dal.RdbmsType.SqlServer);
                if (objIndescipline.Action.ToLower() == "save")
                {
                    param.Add("@EnglishTemplate", DbType.String, objIndescipline.EnglishTemplate, ParameterDirection.Input);
                    param.Add("@HindiTemplate", DbType.String, objIndescipline.HindiTemplate, ParameterDirection.Input);
                    // A new template has no Id or active flag yet, so both go as SQL NULL for the
                    // procedure to handle.
                    param.Add("@isActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@CreatedBy", DbType.Int32, objIndescipline.CreatedBy, ParameterDirection.Input);
                    // The caller's IP address is recorded together with CreatedBy for both save
                    // and update.
                    param.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objIndescipline.Action.ToLower() == "update")
                {
                    param.Add("@EnglishTemplate", DbType.String, objIndescipline.EnglishTemplate, ParameterDirection.Input);
                    param.Add("@HindiTemplate", DbType.String, objIndescipline.HindiTemplate, ParameterDirection.Input);
                    param.Add("@isActive", DbType.Int32, objIndescipline.IsActive, ParameterDirection.Input);
                    param.Add("@Id", DbType.Int32, objIndescipline.Id, ParameterDirection.Input);
                    param.Add("@CreatedBy", DbType.Int32, objIndescipline.CreatedBy, ParameterDirection.Input);
                    param.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objIndescipline.Action.ToLower() == "bind")
                {
                    param.Add("@EnglishTemplate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@HindiTemplate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@isActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@ipAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    param.Add("@EnglishTemplate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@HindiTemplate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@isActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@ipAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                #endregion

                // @Action is passed as the caller sent it, not lowered, so the procedure sees the
                // original casing.
                param.Add("@Action", DbType.String, objIndescipline.Action, ParameterDirection.Input);
                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                helper.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.SaveUpdateIndisciplineInbuiltTemplate", ds, tblName, param);

                // Output parameter values can only be read after ExecuteDataSet has run.
                string strCode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string strMessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));

                // Expects the procedure to return a result set even for save and update. With
                // none, Tables[0] throws and the caller receives "Database Exception".
                table = ds.Tables[0];

                // The outcome is judged only by the returned rows. A save or update that returns
                // no rows is reported as code "0" "Record Not Exist", whatever @Rcode held.
                if (table.Rows.Count > 0)
                {
                    objresponse.responseCode = strCode;
                    objresponse.responseMessage = strMessage;
                    objresponse.RecordCount = table.Rows.Count;
                    List<IndisciplineInbuiltTemplate> objectIndisciplineInbuiltTemplate = new List<IndisciplineInbuiltTemplate>();
                    foreach (DataRow row in table.Rows)
                    {
                        objectIndisciplineInbuiltTemplate.Add(new IndisciplineInbuiltTemplate()
                        {
                            Id = Convert.ToInt32(row["Id"]),
                            EnglishTemplate = Convert.ToString(row["EnglishTemplate"]),
                            HindiTemplate = Convert.ToString(row["HindiTemplate"]),
                            IsActive = Convert.ToString(row["isActive"]),
                            UploadDate = Convert.ToString(row["UploadDate"])
                        });
                    }

                    List<IndesciplineBO> objl = new List<IndesciplineBO>();
                    objl.Add(new IndesciplineBO()
                    {
                        IndisciplineInbuiltTemplate = objectIndisciplineInbuiltTemplate
                    });

                    // These fixed success values replace the @Rcode and @Rmessage values set just
                    // above, so the procedure's own message never reaches the caller when rows
                    // exist.
                    objresponse.responseCode = "1";
                    objresponse.responseMessage = "Show indiscipline Template record";
                    objresponse.RecordCount = table.Rows.Count;
                    objresponse.responseObject = objl;
                }
                else
                {
                    objresponse.responseCode = "0";
                    objresponse.responseMessage = "Record Not Exist";
                    objresponse.RecordCount = 0;
                }
            }
            catch (Exception)
            {
                // Exception details are dropped here, and the caller sees only the generic message
                // with a null responseObject.
                objresponse.responseCode = "0";
                objresponse.responseMessage = "Database Exception";
                objresponse.RecordCount = 0;
                objresponse.responseObject = null;
            }
            return objresponse;
        }

        public List<StudentList> studentRecord { get; set; }
        /// <summary>
        /// Lists students for the message screens, filtered by branch and optionally by class and
        /// section. The result is one IndesciplineBO whose studentListView holds the rows; that
        /// same list is what saveGetIndesciplineMessage later expects back.
        /// </summary>
        public ResponseIndescipline GetStudentCommonList(IndesciplineBO objIndescipline)
        {
            ResponseIndescipline obreponse = new ResponseIndescipline();
            try
            {
                Hashtable setting = (Hashtable)HttpContext.Current.Application["Setting"];
                dal.CommandExecutor helper = new dal.CommandExecutor(setting["ConnectionString"].ToString(), true);
                DataSet ds = new DataSet();
                string[] tblname = { "Student Master" };
                dal.SpParameters param = new dal.SpParameters(dal.RdbmsType.SqlServer);
                // Ids of zero or less mean "no filter" and go as SQL NULL. For example, ClassId 0
                // with SectionId 5 sends NULL and 5, while BranchId is always sent exactly as
                // given.
                if (objIndescipline.ClassId > 0)
                {
                    param.Add("@ClassId", DbType.Int32, objIndescipline.ClassId, ParameterDirection.Input);
                }
                else
                {
                    param.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                if (objIndescipline.SectionId > 0)
                {
                    param.Add("@SectionId", DbType.Int32, objIndescipline.SectionId, ParameterDirection.Input);
                }
                else
                {
                    param.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                param.Add("@BranchId", DbType.Int32, objIndescipline.BranchId, ParameterDirection.Input);
                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                helper.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.SPGetStudentForSendMessageCommon", ds, tblname, param);
                // The response code comes from the procedure's @Rcode. The procedure's message is
                // read but not placed in the response.
                string stcode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string strMessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));
                List<StudentList> studentRecord = new List<StudentList>();
                if (ds != null)
                {
                    // Indexing Tables[0] throws when no result set came back, which sends control
                    // to the catch.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // Columns are read by name, and the "RALVINEX" column fills PTCSMS.
                            // Convert.ToInt32 throws on DBNull, so a null StudentId, classId,
                            // sectionId or rollNo fails the whole call.
                            studentRecord.Add(new StudentList()
                            {
                                studentId = Convert.ToInt32(row["StudentId"]),
                                StudentName = Convert.ToString(row["StudentName"]),
                                ImagePath = Convert.ToString(row["ImagePath"]),
                                fatherName = Convert.ToString(row["FatherName"]),
                                ClassName = Convert.ToString(row["ClassName"]),
                                classId = Convert.ToInt32(row["classId"]),
                                SectionName = Convert.ToString(row["SectionName"]),
                                sectionId = Convert.ToInt32(row["sectionId"]),
                                MobileNo1 = Convert.ToString(row["MobileNo1"]),
                                MobileNo2 = Convert.ToString(row["MobileNo2"]),
                                usedApp = Convert.ToString(row["usedApp"]),
                                UsedSMS = Convert.ToString(row["UsedSMS"]),
                                PTCSMS = Convert.ToString(row["RALVINEX"]),
                                rollNo = Convert.ToInt32(row["rollNo"]),
                                EnrollmentNo = Convert.ToString(row["EnrollmentNo"])
                            });
                        }
                    }
                    else
                    {
                        // Only the message is set when there are no rows. The code still comes
                        // from @Rcode, and the BO below still carries an empty list. RecordCount
                        // is not set by this method in any branch.
                        obreponse.responseMessage = "Student record not exist in database";
                    }
                }
                List<IndesciplineBO> objs = new List<IndesciplineBO>();
                objs.Add(new IndesciplineBO()
                {
                    studentListView = studentRecord
                });
                obreponse.responseCode = stcode;
                obreponse.responseObject = objs;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Any failure leaves responseObject unset and returns code "0" with the exception
                // message.
                obreponse.responseCode = "0";
                obreponse.responseMessage = ex.Message;
            }
            return obreponse;
        }
        public List<MessageStudentList> objMessageResponseStudentList { get; set; }
        /// <summary>
        /// An Action of "get" (case-insensitive) reads message history for a branch and optional
        /// date range, sending an empty structured table. Any other Action sends messages to
        /// objectIndescipline.studentListView and saves the delivery results together with class,
        /// section, branch and creator. Both paths call the same procedure and map its rows the
        /// same way.
        /// </summary>
        public ResponseIndescipline saveGetIndesciplineMessage(IndesciplineBO objectIndescipline)
        {
            DataTable stDT = new DataTable(), dtValue = new DataTable();
            DataTable dttable = new DataTable();
            DataSet ds = new DataSet();
            ResponseIndescipline obreponse = new ResponseIndescipline();
            try
            {
                Hashtable setting = (Hashtable)HttpContext.Current.Application["Setting"];
                dal.CommandExecutor helper = new dal.CommandExecutor(setting["ConnectionString"].ToString(), true);
                string[] tblName = { "Student Master" };
                dal.SpParameters param = new dal.SpParameters(dal.RdbmsType.SqlServer);
                param.Add("@Action", DbType.String, objectIndescipline.Action, ParameterDirection.Input);
                if (objectIndescipline.Action.ToLower() == "get")
                {
                    // The structured parameter needs a table with the same nine-column shape as
                    // returnDataBaseTableTypeData builds, even when it holds no rows.
                    dtValue.Columns.Add("studentId");
                    dtValue.Columns.Add("title");
                    dtValue.Columns.Add("message");
                    dtValue.Columns.Add("SentMessageTemplate");
                    dtValue.Columns.Add("smsResponse");
                    dtValue.Columns.Add("sentSMS");
                    dtValue.Columns.Add("NotificationResponse");
                    dtValue.Columns.Add("sentNotification");
                    dtValue.Columns.Add("MobileNo");
                    // NULL dates are sent only when both strings are empty. If just one is empty,
                    // or either is null, ParseExact throws and the catch returns code "0". Input
                    // must be exactly dd-MM-yyyy and is reordered to yyyy-MM-dd before it is sent.
                    if (objectIndescipline.fromDate == "" && objectIndescipline.toDate == "")
                    {
                        param.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        param.Add("@toDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        DateTime incomingFromDate = DateTime.ParseExact(objectIndescipline.fromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        string insertFromDate = incomingFromDate.ToString("yyyy-MM-dd");

                        DateTime incomingToDate = DateTime.ParseExact(objectIndescipline.toDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        string insertToDate = incomingToDate.ToString("yyyy-MM-dd");

                        param.Add("@FromDate", DbType.String, insertFromDate, ParameterDirection.Input);
                        param.Add("@toDate", DbType.String, insertToDate, ParameterDirection.Input);
                    }
                    // In this branch BranchId is bound as a string and class, section, creator and
                    // IP are NULL; the send branch binds @branchId as Int32.
                    param.Add("@BranchId", DbType.String, objectIndescipline.BranchId, ParameterDirection.Input);
                    param.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@createdBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@ipAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // AddSQL with SqlDbType.Structured passes the DataTable as a table-valued
                    // parameter.
                    param.AddSQL("@SutudentHistory", SqlDbType.Structured, dtValue, ParameterDirection.Input);
                }
                else
                {
                    // The order is required: the student list is flattened first, then sent, and
                    // then reshaped from the send results, so the saved rows carry each delivery
                    // outcome. A null studentListView makes returnStudentList throw before
                    // anything is sent.
                    stDT = returnStudentList(objectIndescipline);
                    int? branchId = 0;
                    int? classId = 0;
                    int? sectionId = 0;
                    branchId = objectIndescipline.BranchId;
                    classId = objectIndescipline.ClassId;
                    sectionId = objectIndescipline.SectionId;
                    // sendSMSandNotification returns null when sending throws. Reading .Tables[0]
                    // then throws too, the catch returns code "0", and nothing is saved.
                    stDT = sendSMSandNotification(stDT, objectIndescipline.ComposeSMSOption, objectIndescipline.PageName, objectIndescipline.SentType, objectIndescipline.BranchId).Tables[0];
                    dttable = returnDataBaseTableTypeData(stDT);
                    // Same date handling as the "get" branch: both empty means NULL, otherwise
                    // both must parse as dd-MM-yyyy.
                    if (objectIndescipline.fromDate == "" && objectIndescipline.toDate == "")
                    {
                        param.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        param.Add("@toDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        DateTime incomingFromDate = DateTime.ParseExact(objectIndescipline.fromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        string insertFromDate = incomingFromDate.ToString("yyyy-MM-dd");

                        DateTime incomingToDate = DateTime.ParseExact(objectIndescipline.toDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        string insertToDate = incomingToDate.ToString("yyyy-MM-dd");

                        param.Add("@FromDate", DbType.String, insertFromDate, ParameterDirection.Input);
                        param.Add("@toDate", DbType.String, insertToDate, ParameterDirection.Input);
                    }
                    param.Add("@ClassId", DbType.Int32, classId, ParameterDirection.Input);
                    param.Add("@SectionId", DbType.Int32, sectionId, ParameterDirection.Input);
                    param.Add("@branchId", DbType.Int32, branchId, ParameterDirection.Input);
                    param.Add("@createdBy", DbType.Int32, objectIndescipline.CreatedBy, ParameterDirection.Input);
                    // The creator id and the caller's IP address are stored with the sent
                    // messages.
                    param.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    param.AddSQL("@SutudentHistory", SqlDbType.Structured, dttable, ParameterDirection.Input);
                }
                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Both actions end in this procedure, which tells them apart by @Action.
                helper.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.prAddIndiscipline", ds, tblName, param);
                string stCode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string strMessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));
                List<MessageStudentList> objMessageResponseStudentList = new List<MessageStudentList>();
                if (ds != null)
                {
                    // Rows are mapped only when exactly one result set comes back. With more than
                    // one, the list stays empty, but RecordCount below still counts the first
                    // table's rows.
                    if (ds.Tables.Count == 1)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // Convert.ToInt32 throws on a null StudentId or RollNo, which fails
                            // the whole call through the catch.
                            objMessageResponseStudentList.Add(new MessageStudentList()
                            {
                                StudentId = Convert.ToInt32(row["StudentId"]),
                                StudentName = Convert.ToString(row["StudentName"]),
                                ImagePath = Convert.ToString(row["ImagePath"]),
                                fatherName = Convert.ToString(row["FatherName"]),
                                ClassName = Convert.ToString(row["ClassName"]),
                                SectionName = Convert.ToString(row["SectionName"]),
                                RollNo = Convert.ToInt32(row["RollNo"]),
                                EnrollmentNo = Convert.ToString(row["EnrollmentNo"]),
                                MobileNo1 = Convert.ToString(row["MobileNo1"]),
                                MobileNo2 = Convert.ToString(row["MobileNo2"]),
                                message = Convert.ToString(row["Message"]),
                                SentMessageTemplate = Convert.ToString(row["SentMessageTemplate"]),
                                SMSResponce = Convert.ToString(row["SMSResponse"]),
                                SentSMS = Convert.ToString(row["SentSMS"]),
                                SentNotification = Convert.ToString(row["SentNotification"]),
                                NotificationResponse = Convert.ToString(row["NotificationResponse"]),
                                uploadDate = Convert.ToString(row["uploadDate"])
                            });
                        }
                    }
                }
                List<IndesciplineBO> objss = new List<IndesciplineBO>();
                objss.Add(new IndesciplineBO()
                {
                    MessageStudentList = objMessageResponseStudentList,
                });
                // Unlike the template method, code and message here come straight from the
                // procedure's output parameters.
                obreponse.responseCode = stCode;
                obreponse.responseMessage = strMessage;
                // Throws if the procedure returned no result set, which sends control to the
                // catch.
                obreponse.RecordCount = ds.Tables[0].Rows.Count;
                obreponse.responseObject = objss;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // On any failure, including date parsing or a failed send, the exception message
                // is returned with a null responseObject.
                obreponse.responseCode = "0";
                obreponse.responseMessage = ex.Message;
                obreponse.responseObject = null;
                return obreponse;
            }
            return obreponse;
        }

        /// <summary>
        /// Flattens studentListView into a 23-column untyped table. The values in Rows.Add are
        /// positional and must stay in the same order as the columns above. For example, rollNo
        /// lands in the column named "RoleNo". NotificationKey, DeviceType and the four response
        /// columns are filled with empty strings. An empty list gives a table with columns but no
        /// rows.
        /// </summary>
        private DataTable returnStudentList(IndesciplineBO objIE)
        {
            DataTable data = new DataTable();
            data.Columns.Add("studentId");
            data.Columns.Add("StudentName");
            data.Columns.Add("FatherName");
            data.Columns.Add("RoleNo");
            data.Columns.Add("EnrollmentNo");
            data.Columns.Add("ClassName");
            data.Columns.Add("classId");
            data.Columns.Add("sectionName");
            data.Columns.Add("sectionId");
            data.Columns.Add("MobileNo1");
            data.Columns.Add("MobileNo2");
            data.Columns.Add("usedApp");
            data.Columns.Add("UsedSMS");
            data.Columns.Add("PTCSMS");
            data.Columns.Add("Message");
            data.Columns.Add("SentMessageTemplate");
            data.Columns.Add("NotificationKey");
            data.Columns.Add("DeviceType");
            data.Columns.Add("SMSResponse");
            data.Columns.Add("SentSMS");
            data.Columns.Add("NotificationResponse");
            data.Columns.Add("sentNotification");
            data.Columns.Add("Title");
            foreach (StudentList studentDT in objIE.studentListView)
            {
                data.Rows.Add(studentDT.studentId, studentDT.StudentName, studentDT.fatherName, studentDT.rollNo, studentDT.EnrollmentNo, studentDT.ClassName, studentDT.classId, studentDT.SectionName, studentDT.sectionId, studentDT.MobileNo1, studentDT.MobileNo2, studentDT.usedApp, studentDT.UsedSMS, studentDT.PTCSMS, studentDT.message, studentDT.sentMessageTemplate, "", "", "", "", "", "", studentDT.Title);
            }
            return data;
        }

        /// <summary>
        /// Hands the student table to CommonSMSFunction.SendSMSAndNotification along with the fixed
        /// labels "Indiscipline" and "Indicipline_List" and the caller's options. Any exception
        /// during sending is swallowed and null is returned instead of a DataSet, so the caller has
        /// to cope with null.
        /// </summary>
        private DataSet sendSMSandNotification(DataTable studentRecord, string composeSMSOption, string pageName, string SentType, int BranchId)
        {
            DataSet dsResult = new DataSet();
            DataTable dtValue = new DataTable();
            DataTable dtValuestd = studentRecord.Clone();
            try
            {
                CommonSMSFunction objSMSResponse = new CommonSMSFunction();
                dsResult = objSMSResponse.SendSMSAndNotification(studentRecord, composeSMSOption, pageName, SentType, BranchId, "Indiscipline", "Indicipline_List");
            }
            catch (Exception)
            {
                dsResult = null;
            }
            return dsResult;
        }

        /// <summary>
        /// Reshapes the send result into the nine-column table the save procedure receives, with
        /// the same column set as the "get" branch builds. Values are stored via ToString, so
        /// DBNull becomes an empty string. MobileNo1 is saved as MobileNo. DataRow name lookup
        /// ignores case when it is unambiguous. If any named column is missing from the send
        /// result, an ArgumentException is thrown.
        /// </summary>
        private DataTable returnDataBaseTableTypeData(DataTable studentDt)
        {
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("studentId");
            dataTable.Columns.Add("title");
            dataTable.Columns.Add("message");
            dataTable.Columns.Add("SentMessageTemplate");
            dataTable.Columns.Add("smsResponse");
            dataTable.Columns.Add("sentSMS");
            dataTable.Columns.Add("NotificationResponse");
            dataTable.Columns.Add("sentNotification");
            dataTable.Columns.Add("MobileNo");
            foreach (DataRow item in studentDt.Rows)
            {
                dataTable.Rows.Add(item["StudentId"].ToString(), item["title"].ToString(), item["message"].ToString(), item["SentMessageTemplate"].ToString(), item["smsResponse"].ToString(), item["sentSMS"].ToString(), item["NotificationResponse"].ToString(), item["sentNotification"].ToString(), item["MobileNo1"].ToString());
            }
            return dataTable;
        }
    }
}
