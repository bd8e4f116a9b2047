/*
 * Runs the student and staff medical stored procedures and turns their first result table into
 * typed response objects. Each method reads the connection string from the application's "Setting"
 * hashtable and builds parameters that depend on the Action text. It then runs one named
 * procedure, reads the @Rcode and @Rmessage outputs and maps the rows of Tables[0] into list
 * items. That list is wrapped in a single StudentMedicalDetailsBO inside
 * ResponseStudentMedicalDetailsBO. Callers use the lazily created _getInstance, so the list
 * properties the methods write are shared by all of them. Zero rows and any exception both return
 * responseCode "0".
 */
using BusinessLayer.VALRIVEX.BO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using BusinessLayer.CommonClass;
using dal;
namespace BusinessLayer.VALRIVEX.API
{
    /// <summary>
    /// Holds no connection or command objects between calls, since every method builds its own
    /// CommandExecutor. The only state kept on an instance is the last result list each method
    /// wrote.
    /// </summary>
    public class StudentMedicalDetails
    {
        /// <summary>
        /// Backing field for _getInstance. It stays null until the getter is first read, then holds
        /// the one instance handed to every later caller.
        /// </summary>
        private static StudentMedicalDetails studentMedicalDetails;
        /// <summary>
        /// Returns the shared instance, creating it on the first read. The result list properties
        /// below live on this instance, so a call by one caller replaces the list another caller
        /// may still be reading.
        /// </summary>
        public static StudentMedicalDetails _getInstance
        {
            get
            {
                
                // Only the first read finds null; from then on the getter returns the same object.
                if (studentMedicalDetails == null)
                {
                    studentMedicalDetails = new StudentMedicalDetails();
                }
                return studentMedicalDetails;
            }
        }
        /// <summary>
        /// Last list built by SaveUpdateGetStudentMedicalDetail. Every call that gets past the
        /// procedure replaces it with a fresh empty list, so after a zero-row result it is empty
        /// rather than holding earlier rows. If a call fails before that point, the earlier list
        /// stays.
        /// </summary>
        public List<StudentMedicalDetailList> objstudentMedicalDetailList { get; set; }
        public ResponseStudentMedicalDetailsBO SaveUpdateGetStudentMedicalDetail(StudentMedicalDetailsBO objStudentMedicalDetailsBO)
        {
            // Stays null until one of the three exits assigns it; each exit that returns builds a
            // new response object first.
            ResponseStudentMedicalDetailsBO objResponseStudentMedicalDetailsBO = null;
            try
            {
                Hashtable ht=new Hashtable();
                // The connection string is looked up in the application-level "Setting" hashtable
                // on every call, so this needs a live HttpContext. With no current context, or no
                // "Setting" entry, this line throws and the caller gets responseCode "0" from the
                // catch.
                CommandExecutor cmd = new CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"] as string, true);
                DataSet ds = new DataSet();
                // Passed to ExecuteDataSet along with ds. The mapping code below reads Tables[0]
                // by position, not by this name.
                string[] tables = new string[] {"MedicalMaster"};
                SpParameters para = new SpParameters(dal.RdbmsType.SqlServer);
                // @Action is sent first and unchanged, so the procedure receives the caller's
                // letter case even though the branch test below lower-cases it.
                para.Add("@Action", DbType.String, objStudentMedicalDetailsBO.Action, ParameterDirection.Input);
                // For example, "GET" or "Get" takes this branch, while "save", "update" or any
                // other text takes the else branch.
                if (objStudentMedicalDetailsBO.Action.ToLower() == "get")
                {
                    para.Add("@StudentId", DbType.Int32, objStudentMedicalDetailsBO.StudentId, ParameterDirection.Input);
                    // The remaining parameters are still declared, with DBNull.Value, so the
                    // procedure gets the same parameter list in both branches. For a read only
                    // @StudentId carries a value.
                    para.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    para.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    para.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    para.Add("@BloodGroup", DbType.String, DBNull.Value, ParameterDirection.Input);
                    para.Add("@Weight", DbType.String, DBNull.Value, ParameterDirection.Input);
                    para.Add("@SufferingAnyDisease", DbType.String, DBNull.Value, ParameterDirection.Input);
                    para.Add("@eyedisease", DbType.String, DBNull.Value, ParameterDirection.Input);
                    para.Add("@AnyTypeAllergy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    para.Add("@Height", DbType.String, DBNull.Value, ParameterDirection.Input);
                    para.Add("@AnyDisability", DbType.String, DBNull.Value, ParameterDirection.Input);
                    para.Add("@AnyRemarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    // Values are taken from the BO with no checks in this method, so any rule
                    // about Id, BranchId or the text fields has to be kept by the procedure.
                    para.Add("@StudentId", DbType.Int32, objStudentMedicalDetailsBO.StudentId, ParameterDirection.Input);
                    para.Add("@Id", DbType.Int32, objStudentMedicalDetailsBO.Id, ParameterDirection.Input);
                    para.Add("@BranchId", DbType.Int32, objStudentMedicalDetailsBO.BranchId, ParameterDirection.Input);
                    para.Add("@CreatedBy", DbType.String, objStudentMedicalDetailsBO.CreatedBy, ParameterDirection.Input);
                    para.Add("@BloodGroup", DbType.String, objStudentMedicalDetailsBO.BloodGroup, ParameterDirection.Input);
                    para.Add("@Weight", DbType.String, objStudentMedicalDetailsBO.Weight, ParameterDirection.Input);
                    para.Add("@SufferingAnyDisease", DbType.String, objStudentMedicalDetailsBO.SufferingAnyDisease, ParameterDirection.Input);
                    para.Add("@eyedisease", DbType.String, objStudentMedicalDetailsBO.eyedisease, ParameterDirection.Input);
                    para.Add("@AnyTypeAllergy", DbType.String, objStudentMedicalDetailsBO.AnyTypeAllergy, ParameterDirection.Input);
                    para.Add("@Height", DbType.String, objStudentMedicalDetailsBO.Height, ParameterDirection.Input);
                    para.Add("@AnyDisability", DbType.String, objStudentMedicalDetailsBO.AnyDisability, ParameterDirection.Input);
                    para.Add("@AnyRemarks", DbType.String, objStudentMedicalDetailsBO.AnyRemarks, ParameterDirection.Input);
                }
                // The client IP is fetched through CommonMethods on every call and sent for reads
                // and writes alike.
                para.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // @Rcode and @Rmessage are output parameters. The procedure overwrites their
                // seeded values, 0 and empty text, and they are read back after execution.
                para.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                para.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Runs the procedure and fills ds. The output parameters on para can be read only
                // after this call returns.
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "SaveGetStudentMedicalDetails", ds, tables, para);
                // Convert.ToString turns a null or DBNull output into empty text, so responseCode
                // is never null. A code of 1 from the procedure becomes "1".
                string responseCode = Convert.ToString(para.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(para.GetOutputParamValue("@Rmessage"));
                // A new list is made for each call and published to the property before rows are
                // added, so the property and the response share one list instance.
                List<StudentMedicalDetailList> objstudentMedicalDetailList = new List<StudentMedicalDetailList>();
                this.objstudentMedicalDetailList = objstudentMedicalDetailList;
                if (ds != null)
                {
                    // Tables[0] is indexed directly. If ds holds no table, this throws and the
                    // catch reports responseCode "0" with that exception's message.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in ds.Tables[0].Rows)
                        {
                            StudentMedicalDetailList objStudentMedicalDetailList = new StudentMedicalDetailList();
                            // Id, StudentId and BranchId go through Convert.ToInt32, which throws
                            // on a DBNull cell. One such row fails the whole call through the
                            // catch, and no partial list reaches the response.
                            objStudentMedicalDetailList.Id = Convert.ToInt32(item["Id"]);
                            objStudentMedicalDetailList.StudentId = Convert.ToInt32(item["StudentId"]);
                            objStudentMedicalDetailList.BranchId = Convert.ToInt32(item["BranchId"]);
                            // Text columns use Convert.ToString, so a DBNull cell becomes empty
                            // text instead of failing.
                            objStudentMedicalDetailList.BloodGroup = Convert.ToString(item["BloodGroup"]);
                            objStudentMedicalDetailList.Weight = Convert.ToString(item["Weight"]);
                            objStudentMedicalDetailList.SufferingAnyDisease = Convert.ToString(item["SufferingAnyDisease"]);
                            objStudentMedicalDetailList.eyedisease = Convert.ToString(item["eyedisease"]);
                            objStudentMedicalDetailList.AnyTypeAllergy = Convert.ToString(item["AnyTypeAllergy"]);
                            objStudentMedicalDetailList.Height = Convert.ToString(item["Height"]);
                            objStudentMedicalDetailList.AnyDisability = Convert.ToString(item["AnyDisability"]);
                            objStudentMedicalDetailList.AnyRemarks = Convert.ToString(item["AnyRemarks"]);
                            // UploadDate is kept as text, formatted by Convert.ToString under the
                            // current culture; no date parsing is done here.
                            objStudentMedicalDetailList.UploadDate = Convert.ToString(item["UploadDate"]);
                            objstudentMedicalDetailList.Add(objStudentMedicalDetailList);
                        }
                    }
                    else
                    {
                        // Zero rows ends here with responseCode "0" and a fixed message, and
                        // responseObject is never assigned. The procedure's @Rcode and @Rmessage
                        // are dropped. This holds for every action, so a save or update whose
                        // procedure returns no rows is reported like an empty read.
                        objResponseStudentMedicalDetailsBO = new ResponseStudentMedicalDetailsBO();
                        objResponseStudentMedicalDetailsBO.responseCode = "0";
                        objResponseStudentMedicalDetailsBO.responseMessage = "Record not exist in database";
                        return objResponseStudentMedicalDetailsBO;
                    }
                }
                // Reached only when at least one row was mapped. Here the procedure's own code and
                // message are passed through.
                objResponseStudentMedicalDetailsBO = new ResponseStudentMedicalDetailsBO();
                List<StudentMedicalDetailsBO> lststudentMedicalObjectBO = new List<StudentMedicalDetailsBO>();
                StudentMedicalDetailsBO objstudentMedicalObjectBO = new StudentMedicalDetailsBO();
                // The list is wrapped in one new StudentMedicalDetailsBO inside a one-element
                // list, so callers read responseObject[0].studentMedicalDetailList. The other
                // fields of that wrapper are left as constructed.
                objstudentMedicalObjectBO.studentMedicalDetailList = objstudentMedicalDetailList;
                lststudentMedicalObjectBO.Add(objstudentMedicalObjectBO);
                objResponseStudentMedicalDetailsBO.responseCode = responseCode;
                objResponseStudentMedicalDetailsBO.responseMessage = responseMessage;
                // A procedure code of 0 passed through here looks the same as the code this method
                // sets for no rows or an exception. Only the message and responseObject differ.
                objResponseStudentMedicalDetailsBO.responseObject = lststudentMedicalObjectBO;
            }
            catch (Exception ex)
            {  
                // Every failure lands here: connection setup, a null Action, a missing table or a
                // bad cell. responseObject is set to null and ex.Message goes back to the caller
                // as responseMessage.
                objResponseStudentMedicalDetailsBO = new ResponseStudentMedicalDetailsBO();
                objResponseStudentMedicalDetailsBO.responseCode = "0";
                objResponseStudentMedicalDetailsBO.responseMessage = ex.Message;
                objResponseStudentMedicalDetailsBO.responseObject = null;
                return objResponseStudentMedicalDetailsBO;
            }
            return objResponseStudentMedicalDetailsBO;
        }
      



        /// <summary>
        /// Shared by SaveGetStudentHistory and SaveGetStudentHistoryNew: whichever of the two ran
        /// last on this instance owns its contents.
        /// </summary>
        public List<StudentMedicalHistoryList> objStudentMedicalHistoryList { get; set; }
        public ResponseStudentMedicalDetailsBO SaveGetStudentHistory(StudentMedicalDetailsBO objStudentMedicalDetailsBO)
        {
            ResponseStudentMedicalDetailsBO objResponseStudentMedicalDetailsBO = null;
            try
            {
                Hashtable ht = new Hashtable();
                CommandExecutor cmd = new CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"] as string, true);
                DataSet ds = new DataSet();
                string[] tables = new string[] { "MedicalMaster" };
                SpParameters para = new SpParameters(dal.RdbmsType.SqlServer);
                para.Add("@Action", DbType.String, objStudentMedicalDetailsBO.Action, ParameterDirection.Input);
                if (objStudentMedicalDetailsBO.Action.ToLower() == "get")
                {
                    para.Add("@StudentId", DbType.Int32, objStudentMedicalDetailsBO.StudentId, ParameterDirection.Input);                   
                    // As in the detail method, a read still declares the write parameters with
                    // DBNull, so the parameter list has the same shape for every action.
                    para.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    para.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    para.Add("@TodayDisease", DbType.String, DBNull.Value, ParameterDirection.Input);                    
                    para.Add("@Medician", DbType.String, DBNull.Value, ParameterDirection.Input);
                    
                }
                else
                {
                    // For any action other than get, @TodayDisease and @Medician take the BO's
                    // text as given.
                    para.Add("@StudentId", DbType.Int32, objStudentMedicalDetailsBO.StudentId, ParameterDirection.Input);                   
                    para.Add("@BranchId", DbType.Int32, objStudentMedicalDetailsBO.BranchId, ParameterDirection.Input);
                    para.Add("@CreatedBy", DbType.String, objStudentMedicalDetailsBO.CreatedBy, ParameterDirection.Input);
                    para.Add("@TodayDisease", DbType.String, objStudentMedicalDetailsBO.TodayDisease, ParameterDirection.Input);
                    para.Add("@Medician", DbType.String, objStudentMedicalDetailsBO.Medician, ParameterDirection.Input);

                }
                para.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                para.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                para.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Only the procedure name differs from the detail method; the output handling that
                // follows is the same.
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "SaveGetStudentMedicalHistory", ds, tables, para);
                string responseCode = Convert.ToString(para.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(para.GetOutputParamValue("@Rmessage"));
                List<StudentMedicalHistoryList> objStudentMedicalHistoryList = new List<StudentMedicalHistoryList>();
                // Writes the property shared with SaveGetStudentHistoryNew, replacing any list
                // that method left there.
                this.objStudentMedicalHistoryList = objStudentMedicalHistoryList;
                if (ds != null)
                {
                    // Zero rows, whether from a read or a write, returns the fixed not-exist
                    // response below instead of the procedure's output code.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in ds.Tables[0].Rows)
                        {
                            StudentMedicalHistoryList objStudentMedicalDetailList = new StudentMedicalHistoryList();
                            objStudentMedicalDetailList.Id = Convert.ToInt32(item["Id"]);                           
                            // Only Id, TodayDisease, Medician and UploadDate are copied, and other
                            // columns in the result are ignored. Id is the only one of these that
                            // throws on DBNull.
                            objStudentMedicalDetailList.TodayDisease = Convert.ToString(item["TodayDisease"]);
                            objStudentMedicalDetailList.Medician = Convert.ToString(item["Medician"]);
                            objStudentMedicalDetailList.UploadDate = Convert.ToString(item["UploadDate"]);
                            objStudentMedicalHistoryList.Add(objStudentMedicalDetailList);
                        }
                    }
                    else
                    {
                        // Same empty-result response as the detail method, with responseObject
                        // left unassigned.
                        objResponseStudentMedicalDetailsBO = new ResponseStudentMedicalDetailsBO();
                        objResponseStudentMedicalDetailsBO.responseCode = "0";
                        objResponseStudentMedicalDetailsBO.responseMessage = "Record not exist in database";
                        return objResponseStudentMedicalDetailsBO;
                    }
                }
             
                
                objResponseStudentMedicalDetailsBO = new ResponseStudentMedicalDetailsBO();
                List<StudentMedicalDetailsBO> lststudentMedicalObjectBO = new List<StudentMedicalDetailsBO>();
                StudentMedicalDetailsBO objstudentMedicalObjectBO = new StudentMedicalDetailsBO();
                // History rows go on the wrapper's studentMedicalHistoryList, while its
                // studentMedicalDetailList stays as the BO constructs it.
                objstudentMedicalObjectBO.studentMedicalHistoryList = objStudentMedicalHistoryList;
                lststudentMedicalObjectBO.Add(objstudentMedicalObjectBO);
                objResponseStudentMedicalDetailsBO.responseCode = responseCode;
                objResponseStudentMedicalDetailsBO.responseMessage = responseMessage;
                objResponseStudentMedicalDetailsBO.responseObject = lststudentMedicalObjectBO;
            }
            catch (Exception ex)
            {
                objResponseStudentMedicalDetailsBO = new ResponseStudentMedicalDetailsBO();
                objResponseStudentMedicalDetailsBO.responseCode = "0";
                objResponseStudentMedicalDetailsBO.responseMessage = ex.Message;
                objResponseStudentMedicalDetailsBO.responseObject = null;
                return objResponseStudentMedicalDetailsBO;
            }
            return objResponseStudentMedicalDetailsBO;
        }

        /// <summary>
        /// Sends a student's history, with its item lines as a table-valued parameter, to
        /// SaveGetStudentMedicalHistoryNew. It then maps the returned rows the same way
        /// SaveGetStudentHistory does. The item table is built before the action is checked, so it
        /// is sent for every action, whether empty or not.
        /// </summary>
        public ResponseStudentMedicalDetailsBO SaveGetStudentHistoryNew(StudentMedicalDetailsBO objStudentMedicalDetailsBO)
        {
            
            ResponseStudentMedicalDetailsBO objResponseStudentMedicalDetailsBO = null;
            try
            {                
                DataSet ds = new DataSet();
                Hashtable ht = new Hashtable();
                // The executor is built only after the item table. A null StudentMedicalHistoryNew
                // collection therefore fails in the loop before any database object exists, and
                // the catch reports it as responseCode "0".
                string constr = ((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"] as string;
                DataTable dtstudentMedicalHistoryNew = new DataTable();
                // Columns added without a type are string columns, so Studentid, ItemId and Qty
                // are sent as text. SQL Server maps table-valued parameter columns by position, so
                // this order must match the table type's column order.
                dtstudentMedicalHistoryNew.Columns.Add("Studentid");
                dtstudentMedicalHistoryNew.Columns.Add("ItemId");
                dtstudentMedicalHistoryNew.Columns.Add("Qty");
                // Adds one row per item. An empty collection yields an empty table, which is still
                // sent, and duplicate items are not merged here.
                foreach (StudentMedicalHistoryNew item in objStudentMedicalDetailsBO.StudentMedicalHistoryNew)
                {
                    dtstudentMedicalHistoryNew.Rows.Add(item.Studentid, item.ItemId, item.Qty);
                }
                CommandExecutor cmd = new CommandExecutor(constr, true);
                string[] tables = new string[] { "MedicalMaster" };                
                SpParameters para = new SpParameters(dal.RdbmsType.SqlServer);
                // DbType has no table-valued member, so the table goes through AddSQL with
                // SqlDbType.Structured instead of the Add used for the other parameters.
                para.AddSQL("@StudentMedicalHistoryNew", SqlDbType.Structured, dtstudentMedicalHistoryNew, ParameterDirection.Input);
                para.Add("@Action", DbType.String, objStudentMedicalDetailsBO.Action, ParameterDirection.Input);
                // @Id is sent for every action, before the branch, whereas SaveGetStudentHistory
                // sends no @Id at all.
                para.Add("@Id", DbType.Int32, objStudentMedicalDetailsBO.Id, ParameterDirection.Input);
                // Only "save" and "update", in any letter case, add these five parameters, and
                // both branches add the same ones. Any other action sends just the table, @Action,
                // @Id and the common parameters below.
                if (objStudentMedicalDetailsBO.Action.ToLower() == "save")
                {
                    para.Add("@StudentId", DbType.Int32, objStudentMedicalDetailsBO.StudentId, ParameterDirection.Input);
                    para.Add("@BranchId", DbType.Int32, objStudentMedicalDetailsBO.BranchId, ParameterDirection.Input);
                    para.Add("@CreatedBy", DbType.String, objStudentMedicalDetailsBO.CreatedBy, ParameterDirection.Input);
                    para.Add("@TodayDisease", DbType.String, objStudentMedicalDetailsBO.TodayDisease, ParameterDirection.Input);
                    para.Add("@Medician", DbType.String, objStudentMedicalDetailsBO.Medician, ParameterDirection.Input);
                }
                else if (objStudentMedicalDetailsBO.Action.ToLower() == "update")
                {
                    para.Add("@StudentId", DbType.Int32, objStudentMedicalDetailsBO.StudentId, ParameterDirection.Input);
                    para.Add("@BranchId", DbType.Int32, objStudentMedicalDetailsBO.BranchId, ParameterDirection.Input);
                    para.Add("@CreatedBy", DbType.String, objStudentMedicalDetailsBO.CreatedBy, ParameterDirection.Input);
                    para.Add("@TodayDisease", DbType.String, objStudentMedicalDetailsBO.TodayDisease, ParameterDirection.Input);
                    para.Add("@Medician", DbType.String, objStudentMedicalDetailsBO.Medician, ParameterDirection.Input);
                }
                // These common parameters are added for every action, after the branch.
                para.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                para.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                para.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "SaveGetStudentMedicalHistoryNew", ds, tables, para);
                string responseCode = Convert.ToString(para.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(para.GetOutputParamValue("@Rmessage"));
                List<StudentMedicalHistoryList> objStudentMedicalHistoryList = new List<StudentMedicalHistoryList>();
                // Writes the same property as SaveGetStudentHistory, so the two methods overwrite
                // each other's last list on the shared instance.
                this.objStudentMedicalHistoryList = objStudentMedicalHistoryList;
                if (ds != null)
                {
                    // As elsewhere, zero rows returns the fixed not-exist response. For a save or
                    // update this replaces the procedure's own code and message.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in ds.Tables[0].Rows)
                        {
                            StudentMedicalHistoryList objStudentMedicalDetailList = new StudentMedicalHistoryList();
                            // Only the history columns are read back; no item column from the sent
                            // table is mapped here.
                            objStudentMedicalDetailList.Id = Convert.ToInt32(item["Id"]);
                            objStudentMedicalDetailList.TodayDisease = Convert.ToString(item["TodayDisease"]);
                            objStudentMedicalDetailList.Medician = Convert.ToString(item["Medician"]);
                            objStudentMedicalDetailList.UploadDate = Convert.ToString(item["UploadDate"]);
                            objStudentMedicalHistoryList.Add(objStudentMedicalDetailList);
                        }
                    }
                    else
                    {
                        objResponseStudentMedicalDetailsBO = new ResponseStudentMedicalDetailsBO();
                        objResponseStudentMedicalDetailsBO.responseCode = "0";
                        objResponseStudentMedicalDetailsBO.responseMessage = "Record not exist in database";
                        return objResponseStudentMedicalDetailsBO;
                    }
                }
                objResponseStudentMedicalDetailsBO = new ResponseStudentMedicalDetailsBO();
                List<StudentMedicalDetailsBO> lststudentMedicalObjectBO = new List<StudentMedicalDetailsBO>();
                StudentMedicalDetailsBO objstudentMedicalObjectBO = new StudentMedicalDetailsBO();
                // The result goes on studentMedicalHistoryList, the same field
                // SaveGetStudentHistory fills, so callers read either method's response the same
                // way.
                objstudentMedicalObjectBO.studentMedicalHistoryList = objStudentMedicalHistoryList;
                lststudentMedicalObjectBO.Add(objstudentMedicalObjectBO);
                objResponseStudentMedicalDetailsBO.responseCode = responseCode;
                objResponseStudentMedicalDetailsBO.responseMessage = responseMessage;
                objResponseStudentMedicalDetailsBO.responseObject = lststudentMedicalObjectBO;
            }
            catch (Exception ex)
            {
                objResponseStudentMedicalDetailsBO = new ResponseStudentMedicalDetailsBO();
                objResponseStudentMedicalDetailsBO.responseCode = "0";
                objResponseStudentMedicalDetailsBO.responseMessage = ex.Message;
                objResponseStudentMedicalDetailsBO.responseObject = null;
                return objResponseStudentMedicalDetailsBO;
            }
            return objResponseStudentMedicalDetailsBO;
        }

        /// <summary>
        /// Last list built by GetStudentHistoryNew2, kept apart from the lists of the other history
        /// methods.
        /// </summary>
        public List<StudentMedicalHistoryListNew2> objStudentMedicalHistoryListNew { get; set; }
        /// <summary>
        /// Calls dbo.GetStudentMedicalHistoryNew2 with the same parameters whatever the Action.
        /// There is no read-or-write branch, and Action is only passed through. Each returned row
        /// is copied as it comes into one flat item, with no grouping by Id.
        /// </summary>
        public ResponseStudentMedicalDetailsBO GetStudentHistoryNew2(StudentMedicalDetailsBO objStudentMedicalDetailsBO)
        {
            ResponseStudentMedicalDetailsBO objResponseStudentMedicalDetailsBO = null;
            try
            {
                Hashtable ht = new Hashtable();
                CommandExecutor cmd = new CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"] as string, true);
                DataSet ds = new DataSet();
                string[] tables = new string[] { "MedicalMaster" };
                SpParameters para = new SpParameters(dal.RdbmsType.SqlServer);
                para.Add("@Action", DbType.String, objStudentMedicalDetailsBO.Action, ParameterDirection.Input);
                // @Id, @StudentId, @BranchId and @CreatedBy are always taken from the BO, never
                // replaced with DBNull as the get branches of the other methods do.
                para.Add("@Id", DbType.Int32, objStudentMedicalDetailsBO.Id, ParameterDirection.Input);
                para.Add("@StudentId", DbType.Int32, objStudentMedicalDetailsBO.StudentId, ParameterDirection.Input);
                para.Add("@BranchId", DbType.Int32, objStudentMedicalDetailsBO.BranchId, ParameterDirection.Input);
                para.Add("@CreatedBy", DbType.String, objStudentMedicalDetailsBO.CreatedBy, ParameterDirection.Input);             
                para.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                para.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                para.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Unlike the other procedure names here, this one carries the dbo schema prefix.
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetStudentMedicalHistoryNew2", ds, tables, para);
                string responseCode = Convert.ToString(para.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(para.GetOutputParamValue("@Rmessage"));
                List<StudentMedicalHistoryListNew2> objStudentMedicalHistoryListNew = new List<StudentMedicalHistoryListNew2>();
                // Published before rows are added, as in the other methods, so the property holds
                // an empty list after a zero-row result.
                this.objStudentMedicalHistoryListNew = objStudentMedicalHistoryListNew;
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in ds.Tables[0].Rows)
                        {
                            StudentMedicalHistoryListNew2 objStaffMedicalDetailList = new StudentMedicalHistoryListNew2();
                            objStaffMedicalDetailList.Id = Convert.ToInt32(item["Id"]);
                            // Id, Studentid, Id2, MedHisId, Studentid2 and ItemId2 all use
                            // Convert.ToInt32. A DBNull in any of them throws, and the whole call
                            // then returns responseCode "0".
                            objStaffMedicalDetailList.Studentid = Convert.ToInt32(item["Studentid"]);
                            objStaffMedicalDetailList.TodayDisease = Convert.ToString(item["TodayDisease"]);
                            objStaffMedicalDetailList.StudentName = Convert.ToString(item["StudentName"]);
                            objStaffMedicalDetailList.BranchName = Convert.ToString(item["BranchName"]);
                            // CreateOn is taken as text, like UploadDate in the other methods.
                            objStaffMedicalDetailList.CreateOn = Convert.ToString(item["CreateOn"]);
                            objStaffMedicalDetailList.Medician = Convert.ToString(item["Medician"]);
                            objStaffMedicalDetailList.Id2 = Convert.ToInt32(item["Id2"]);
                            objStaffMedicalDetailList.MedHisId = Convert.ToInt32(item["MedHisId"]);
                            objStaffMedicalDetailList.Studentid2 = Convert.ToInt32(item["Studentid2"]);
                            objStaffMedicalDetailList.ItemId2 = Convert.ToInt32(item["ItemId2"]);
                            objStaffMedicalDetailList.Qty2 = Convert.ToDouble(item["Qty2"]);
                            objStaffMedicalDetailList.AssetName = Convert.ToString(item["AssetName"]);

                            objStudentMedicalHistoryListNew.Add(objStaffMedicalDetailList);
                        }
                    }
                    else
                    {
                        objResponseStudentMedicalDetailsBO = new ResponseStudentMedicalDetailsBO();
                        objResponseStudentMedicalDetailsBO.responseCode = "0";
                        objResponseStudentMedicalDetailsBO.responseMessage = "Record not exist in database";
                        return objResponseStudentMedicalDetailsBO;
                    }
                }
                objResponseStudentMedicalDetailsBO = new ResponseStudentMedicalDetailsBO();
                List<StudentMedicalDetailsBO> lststudentMedicalObjectBO = new List<StudentMedicalDetailsBO>();
                StudentMedicalDetailsBO objstudentMedicalObjectBO = new StudentMedicalDetailsBO();
                // Rows go on the wrapper's StudentMedicalHistoryListNew2, a different field from
                // the one the other history methods fill.
                objstudentMedicalObjectBO.StudentMedicalHistoryListNew2 = objStudentMedicalHistoryListNew;
                lststudentMedicalObjectBO.Add(objstudentMedicalObjectBO);
                objResponseStudentMedicalDetailsBO.responseCode = responseCode;
                objResponseStudentMedicalDetailsBO.responseMessage = responseMessage;
                objResponseStudentMedicalDetailsBO.responseObject = lststudentMedicalObjectBO;
            }
            catch (Exception ex)
            {
                objResponseStudentMedicalDetailsBO = new ResponseStudentMedicalDetailsBO();
                objResponseStudentMedicalDetailsBO.responseCode = "0";
                objResponseStudentMedicalDetailsBO.responseMessage = ex.Message;
                objResponseStudentMedicalDetailsBO.responseObject = null;
                return objResponseStudentMedicalDetailsBO;
            }
            return objResponseStudentMedicalDetailsBO;
        }

        //Staff
        public List<StaffMedicalDetailList> objstaffMedicalDetailList { get; set; }
        public ResponseStudentMedicalDetailsBO SaveUpdateGetStaffMedicalDetail(StudentMedicalDetailsBO objStudentMedicalDetailsBO)
        {
            ResponseStudentMedicalDetailsBO objResponseStudentMedicalDetailsBO = null;
            try
            {
                Hashtable ht = new Hashtable();
                CommandExecutor cmd = new CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"] as string, true);
                DataSet ds = new DataSet();
                string[] tables = new string[] { "MedicalMaster" };
                SpParameters para = new SpParameters(dal.RdbmsType.SqlServer);
                para.Add("@Action", DbType.String, objStudentMedicalDetailsBO.Action, ParameterDirection.Input);
                if (objStudentMedicalDetailsBO.Action.ToLower() == "get")
                {
                    // For a read only @StaffId carries a value; the others are declared with
                    // DBNull, as in the student version.
                    para.Add("@StaffId", DbType.Int32, objStudentMedicalDetailsBO.StaffId, ParameterDirection.Input);
                    para.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    para.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    para.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    para.Add("@BloodGroup", DbType.String, DBNull.Value, ParameterDirection.Input);
                    para.Add("@Weight", DbType.String, DBNull.Value, ParameterDirection.Input);
                    para.Add("@SufferingAnyDisease", DbType.String, DBNull.Value, ParameterDirection.Input);
                    para.Add("@eyedisease", DbType.String, DBNull.Value, ParameterDirection.Input);
                    para.Add("@AnyTypeAllergy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    para.Add("@Height", DbType.String, DBNull.Value, ParameterDirection.Input);
                    para.Add("@AnyDisability", DbType.String, DBNull.Value, ParameterDirection.Input);
                    para.Add("@AnyRemarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    // StaffId is read from the same StudentMedicalDetailsBO type the student
                    // methods take, so one input shape serves both.
                    para.Add("@StaffId", DbType.Int32, objStudentMedicalDetailsBO.StaffId, ParameterDirection.Input);
                    para.Add("@Id", DbType.Int32, objStudentMedicalDetailsBO.Id, ParameterDirection.Input);
                    para.Add("@BranchId", DbType.Int32, objStudentMedicalDetailsBO.BranchId, ParameterDirection.Input);
                    para.Add("@CreatedBy", DbType.String, objStudentMedicalDetailsBO.CreatedBy, ParameterDirection.Input);
                    para.Add("@BloodGroup", DbType.String, objStudentMedicalDetailsBO.BloodGroup, ParameterDirection.Input);
                    para.Add("@Weight", DbType.String, objStudentMedicalDetailsBO.Weight, ParameterDirection.Input);
                    para.Add("@SufferingAnyDisease", DbType.String, objStudentMedicalDetailsBO.SufferingAnyDisease, ParameterDirection.Input);
                    para.Add("@eyedisease", DbType.String, objStudentMedicalDetailsBO.eyedisease, ParameterDirection.Input);
                    para.Add("@AnyTypeAllergy", DbType.String, objStudentMedicalDetailsBO.AnyTypeAllergy, ParameterDirection.Input);
                    para.Add("@Height", DbType.String, objStudentMedicalDetailsBO.Height, ParameterDirection.Input);
                    para.Add("@AnyDisability", DbType.String, objStudentMedicalDetailsBO.AnyDisability, ParameterDirection.Input);
                    para.Add("@AnyRemarks", DbType.String, objStudentMedicalDetailsBO.AnyRemarks, ParameterDirection.Input);
                }
                para.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                para.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                para.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "SaveGetStaffMedicalDetails", ds, tables, para);
                string responseCode = Convert.ToString(para.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(para.GetOutputParamValue("@Rmessage"));
                List<StaffMedicalDetailList> objstaffMedicalDetailList = new List<StaffMedicalDetailList>();
                // Staff results go to their own property, so staff calls never overwrite the
                // student lists.
                this.objstaffMedicalDetailList = objstaffMedicalDetailList;
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in ds.Tables[0].Rows)
                        {
                            StaffMedicalDetailList objStaffMedicalDetailList = new StaffMedicalDetailList();
                            objStaffMedicalDetailList.Id = Convert.ToInt32(item["Id"]);
                            // StaffId is mapped with Convert.ToInt32 and, like Id and BranchId,
                            // throws on DBNull.
                            objStaffMedicalDetailList.StaffId = Convert.ToInt32(item["StaffId"]);
                            objStaffMedicalDetailList.BranchId = Convert.ToInt32(item["BranchId"]);
                            objStaffMedicalDetailList.BloodGroup = Convert.ToString(item["BloodGroup"]);
                            objStaffMedicalDetailList.Weight = Convert.ToString(item["Weight"]);
                            objStaffMedicalDetailList.SufferingAnyDisease = Convert.ToString(item["SufferingAnyDisease"]);
                            objStaffMedicalDetailList.eyedisease = Convert.ToString(item["eyedisease"]);
                            objStaffMedicalDetailList.AnyTypeAllergy = Convert.ToString(item["AnyTypeAllergy"]);
                            objStaffMedicalDetailList.Height = Convert.ToString(item["Height"]);
                            objStaffMedicalDetailList.AnyDisability = Convert.ToString(item["AnyDisability"]);
                            objStaffMedicalDetailList.AnyRemarks = Convert.ToString(item["AnyRemarks"]);
                            objStaffMedicalDetailList.UploadDate = Convert.ToString(item["UploadDate"]);
                            objstaffMedicalDetailList.Add(objStaffMedicalDetailList);
                        }
                    }
                    else
                    {
                        objResponseStudentMedicalDetailsBO = new ResponseStudentMedicalDetailsBO();
                        objResponseStudentMedicalDetailsBO.responseCode = "0";
                        objResponseStudentMedicalDetailsBO.responseMessage = "Record not exist in database";
                        return objResponseStudentMedicalDetailsBO;
                    }
                }
                objResponseStudentMedicalDetailsBO = new ResponseStudentMedicalDetailsBO();
                List<StudentMedicalDetailsBO> lststudentMedicalObjectBO = new List<StudentMedicalDetailsBO>();
                StudentMedicalDetailsBO objstudentMedicalObjectBO = new StudentMedicalDetailsBO();
                // Rows go on staffMedicalDetailList, while the student list fields of the wrapper
                // stay as constructed.
                objstudentMedicalObjectBO.staffMedicalDetailList = objstaffMedicalDetailList;
                lststudentMedicalObjectBO.Add(objstudentMedicalObjectBO);
                objResponseStudentMedicalDetailsBO.responseCode = responseCode;
                objResponseStudentMedicalDetailsBO.responseMessage = responseMessage;
                objResponseStudentMedicalDetailsBO.responseObject = lststudentMedicalObjectBO;
            }
            catch (Exception ex)
            {
                objResponseStudentMedicalDetailsBO = new ResponseStudentMedicalDetailsBO();
                objResponseStudentMedicalDetailsBO.responseCode = "0";
                objResponseStudentMedicalDetailsBO.responseMessage = ex.Message;
                objResponseStudentMedicalDetailsBO.responseObject = null;
                return objResponseStudentMedicalDetailsBO;
            }
            return objResponseStudentMedicalDetailsBO;
        }



        /// <summary>
        /// Last list built by SaveGetStaffHistory.
        /// </summary>
        public List<StaffMedicalHistoryList> objStaffMedicalHistoryList { get; set; }
        public ResponseStudentMedicalDetailsBO SaveGetStaffHistory(StudentMedicalDetailsBO objStudentMedicalDetailsBO)
        {
            ResponseStudentMedicalDetailsBO objResponseStudentMedicalDetailsBO = null;
            try
            {
                Hashtable ht = new Hashtable();
                CommandExecutor cmd = new CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"] as string, true);
                DataSet ds = new DataSet();
                string[] tables = new string[] { "MedicalMaster" };
                SpParameters para = new SpParameters(dal.RdbmsType.SqlServer);
                para.Add("@Action", DbType.String, objStudentMedicalDetailsBO.Action, ParameterDirection.Input);
                if (objStudentMedicalDetailsBO.Action.ToLower() == "get")
                {
                    para.Add("@StaffId", DbType.Int32, objStudentMedicalDetailsBO.StaffId, ParameterDirection.Input);
                    para.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    para.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    para.Add("@TodayDisease", DbType.String, DBNull.Value, ParameterDirection.Input);
                    para.Add("@Medician", DbType.String, DBNull.Value, ParameterDirection.Input);

                }
                else
                {
                    para.Add("@StaffId", DbType.Int32, objStudentMedicalDetailsBO.StaffId, ParameterDirection.Input);
                    para.Add("@BranchId", DbType.Int32, objStudentMedicalDetailsBO.BranchId, ParameterDirection.Input);
                    para.Add("@CreatedBy", DbType.String, objStudentMedicalDetailsBO.CreatedBy, ParameterDirection.Input);
                    para.Add("@TodayDisease", DbType.String, objStudentMedicalDetailsBO.TodayDisease, ParameterDirection.Input);
                    para.Add("@Medician", DbType.String, objStudentMedicalDetailsBO.Medician, ParameterDirection.Input);

                }
                para.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                para.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                para.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "SaveGetStaffMedicalHistory", ds, tables, para);
                string responseCode = Convert.ToString(para.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(para.GetOutputParamValue("@Rmessage"));
                List<StaffMedicalHistoryList> objStaffMedicalHistoryList = new List<StaffMedicalHistoryList>();
                // Replaced on every call that reaches this point, which leaves an empty list after
                // a zero-row result.
                this.objStaffMedicalHistoryList = objStaffMedicalHistoryList;
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in ds.Tables[0].Rows)
                        {
                            StaffMedicalHistoryList objStaffMedicalDetailList = new StaffMedicalHistoryList();
                            // Same four columns as the student history; only Id can throw on
                            // DBNull.
                            objStaffMedicalDetailList.Id = Convert.ToInt32(item["Id"]);
                            objStaffMedicalDetailList.TodayDisease = Convert.ToString(item["TodayDisease"]);
                            objStaffMedicalDetailList.Medician = Convert.ToString(item["Medician"]);
                            objStaffMedicalDetailList.UploadDate = Convert.ToString(item["UploadDate"]);
                            objStaffMedicalHistoryList.Add(objStaffMedicalDetailList);
                        }
                    }
                    else
                    {
                        objResponseStudentMedicalDetailsBO = new ResponseStudentMedicalDetailsBO();
                        objResponseStudentMedicalDetailsBO.responseCode = "0";
                        objResponseStudentMedicalDetailsBO.responseMessage = "Record not exist in database";
                        return objResponseStudentMedicalDetailsBO;
                    }
                }
                objResponseStudentMedicalDetailsBO = new ResponseStudentMedicalDetailsBO();
                List<StudentMedicalDetailsBO> lststudentMedicalObjectBO = new List<StudentMedicalDetailsBO>();
                StudentMedicalDetailsBO objstudentMedicalObjectBO = new StudentMedicalDetailsBO();
                // Rows go on staffMedicalHistoryList of the single wrapper object.
                objstudentMedicalObjectBO.staffMedicalHistoryList = objStaffMedicalHistoryList;
                lststudentMedicalObjectBO.Add(objstudentMedicalObjectBO);
                objResponseStudentMedicalDetailsBO.responseCode = responseCode;
                objResponseStudentMedicalDetailsBO.responseMessage = responseMessage;
                objResponseStudentMedicalDetailsBO.responseObject = lststudentMedicalObjectBO;
            }
            catch (Exception ex)
            {
                // As in every method here, an exception yields responseCode "0", the exception
                // message and a null responseObject.
                objResponseStudentMedicalDetailsBO = new ResponseStudentMedicalDetailsBO();
                objResponseStudentMedicalDetailsBO.responseCode = "0";
                objResponseStudentMedicalDetailsBO.responseMessage = ex.Message;
                objResponseStudentMedicalDetailsBO.responseObject = null;
                return objResponseStudentMedicalDetailsBO;
            }
            return objResponseStudentMedicalDetailsBO;
        }
    }
}
