/*
 * Business-layer operations for online class links and staff meeting links. Each public method
 * fills a dal.SpParameters set from an OnlineClassLinkBO, runs one SQL Server stored procedure
 * through dal.CommandExecutor using the connection string kept in the application's "Setting"
 * table, and maps the first result table into a ResponseOnlineClassLinkBO. The Save/Get methods
 * test a lower-cased Action string to decide which inputs carry real values and which go as
 * DBNull. Every branch sends the same parameter names, so the procedure always sees one fixed
 * signature. Every public method turns an exception into response code "0" with the exception
 * message. Notification sending is handed on to CommonSMSFunction, and callers reach the methods
 * through a lazily created shared instance.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.RALVINEX.BO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Web;

namespace BusinessLayer.RALVINEX.API
{
    /// <summary>
    /// Groups the online-class and staff-meeting link operations. Each method builds its own
    /// DataSet, parameter set and command executor, so calls share nothing through the instance
    /// except the object itself.
    /// </summary>
    public class OnlineClassLink
    {
        /// <summary>
        /// Backing field for _getInstance; it stays null until that property is first read.
        /// </summary>
        static OnlineClassLink objectOnlineClassLink = null;
        public static OnlineClassLink _getInstance
        {
            get
            {
                // Creates the instance on the first access and returns that same object on every
                // later access; nothing in the class resets the field.
                if (objectOnlineClassLink == null)
                {
                    objectOnlineClassLink = new OnlineClassLink();
                }
                return objectOnlineClassLink;
            }
        }

        //MasterList
        public List<OnlineClassLinkList> objOnlineClassLinkList { get; set; }

        /// <summary>
        /// Runs Sp_SaveGetOnlineClassLinkMaster2 for the action named in Action (save, get,
        /// pageload, studentdetail, searchbyclasssection, delete or parentapp) and returns the
        /// procedure's output code, message and first result table. Every branch supplies the same
        /// twelve scalar parameters, filling only the ones that action uses and sending DBNull for
        /// the rest. The student id table, the action, the caller IP and two output parameters are
        /// then added for all actions. Rows from studentdetail are mapped as student records; rows
        /// from every other action are mapped as link records.
        /// </summary>
        public ResponseOnlineClassLinkBO SaveGetDeleteOnlineClassLink(OnlineClassLinkBO objOnlineClassLinkBO)
        {
            // ExecuteDataSet fills this DataSet; the method only ever reads its first table.
            DataSet ds = new DataSet();
            // These stay empty unless the procedure call returns and its output parameters are
            // read back.
            string responseCode = "";
            string responseMessage = "";

            #region DataTable student list

            // Table-valued input for @StudentIdList with a single StudentId column, which has no
            // type set and so defaults to string. The table is built before the try block and sent
            // for every action. When StudentIdList is null or empty, it reaches the procedure with
            // zero rows.
            DataTable dtStudentIdList = new DataTable();
            dtStudentIdList.Columns.Add("StudentId");
            if (objOnlineClassLinkBO.StudentIdList != null && objOnlineClassLinkBO.StudentIdList != string.Empty)
            {
                // Splits on commas with no trimming or filtering. For example, "12,15,20" yields
                // three rows (12, 15 and 20), "12,,15" yields three rows with an empty string in
                // the middle, and " 15" keeps its leading space.
                string[] ids = objOnlineClassLinkBO.StudentIdList.Split(',');
                for (int i = 0; i < ids.Length; i++)
                {
                    dtStudentIdList.Rows.Add(ids[i]);
                }
            }
            #endregion

            // Created outside the try so that the success path and the catch block both write to
            // the same object that is returned.
            ResponseOnlineClassLinkBO responseOnlineClassLinkBO = new ResponseOnlineClassLinkBO();
            try
            {
                Hashtable hashtable = new Hashtable();
                // The connection string comes from the Hashtable stored under the application key
                // "Setting", so this line needs HttpContext.Current during the call. A missing
                // context or a missing "Setting" entry raises a NullReferenceException here, and
                // the catch turns it into code "0".
                dal.CommandExecutor cmdExecutor = new dal.CommandExecutor((string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // Name given to the result table passed to ExecuteDataSet; the mapping code below
                // reads the table by index 0, not by this name.
                string[] TableName = new string[] { "LinkMaster" };
                // This object both carries the inputs and later supplies the output values, so it
                // must be the same instance that is passed to ExecuteDataSet.
                dal.SpParameters spParam = new dal.SpParameters(dal.RdbmsType.SqlServer);
                // Action is lower-cased before each comparison, so "Save" and "SAVE" both take
                // this branch. A null Action throws NullReferenceException, which ends in the
                // catch. An Action that matches none of the branches still runs the procedure,
                // with only the parameters added after the chain.
                if (objOnlineClassLinkBO.Action.ToLower() == "save")
                {
                    // For save, @Id and @StudentId go as DBNull. The class, section, subject,
                    // link, schedule, details, creator and branch all come from the request.
                    spParam.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@ClassId", DbType.Int32, objOnlineClassLinkBO.ClassId, ParameterDirection.Input);
                    spParam.Add("@SectionId", DbType.Int32, objOnlineClassLinkBO.SectionId, ParameterDirection.Input);
                    spParam.Add("@SubjectId", DbType.Int32, objOnlineClassLinkBO.SubjectId, ParameterDirection.Input);
                    spParam.Add("@Link", DbType.String, objOnlineClassLinkBO.Link, ParameterDirection.Input);
                    // OnlineDate arrives as day-month-year text and is rewritten before sending,
                    // so parts DD-MM-YYYY are sent as YYYY-MM-DD. Text in any other pattern, such
                    // as one with slashes or a two-digit year, makes ParseExact throw
                    // FormatException, and the whole save ends in the catch with code "0". A null
                    // or empty value sends DBNull instead.
                    if (!string.IsNullOrEmpty(objOnlineClassLinkBO.OnlineDate))
                    {
                        DateTime date = DateTime.ParseExact(objOnlineClassLinkBO.OnlineDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        spParam.Add("@OnlineDate", DbType.String, date.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        spParam.Add("@OnlineDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    // OnlineTime, EndTime and Details are passed through as the caller's strings;
                    // no time format is enforced here.
                    spParam.Add("@OnlineTime", DbType.String, objOnlineClassLinkBO.OnlineTime, ParameterDirection.Input);
                    spParam.Add("@EndTime", DbType.String, objOnlineClassLinkBO.EndTime, ParameterDirection.Input);
                    spParam.Add("@Details", DbType.String, objOnlineClassLinkBO.Details, ParameterDirection.Input);
                    spParam.Add("@CreatedBy", DbType.Int32, objOnlineClassLinkBO.CreatedBy, ParameterDirection.Input);
                    spParam.Add("@BranchId", DbType.Int32, objOnlineClassLinkBO.BranchId, ParameterDirection.Input);
                }
                else if (objOnlineClassLinkBO.Action.ToLower() == "get")
                {
                    // The get action filters by class and section, and also passes the creator and
                    // branch; all link fields go as DBNull.
                    spParam.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@ClassId", DbType.Int32, objOnlineClassLinkBO.ClassId, ParameterDirection.Input);
                    spParam.Add("@SectionId", DbType.Int32, objOnlineClassLinkBO.SectionId, ParameterDirection.Input);
                    spParam.Add("@SubjectId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Link", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@OnlineDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@OnlineTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@EndTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Details", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@CreatedBy", DbType.Int32, objOnlineClassLinkBO.CreatedBy, ParameterDirection.Input);
                    spParam.Add("@BranchId", DbType.Int32, objOnlineClassLinkBO.BranchId, ParameterDirection.Input);
                }
                else if (objOnlineClassLinkBO.Action.ToLower() == "pageload")
                {
                    // The pageload action sends only CreatedBy and BranchId as real values; class,
                    // section and every link field are DBNull.
                    spParam.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@SubjectId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Link", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@OnlineDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@OnlineTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@EndTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Details", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@CreatedBy", DbType.Int32, objOnlineClassLinkBO.CreatedBy, ParameterDirection.Input);
                    spParam.Add("@BranchId", DbType.Int32, objOnlineClassLinkBO.BranchId, ParameterDirection.Input);
                }
                else if (objOnlineClassLinkBO.Action.ToLower() == "studentdetail")
                {
                    // The studentdetail action identifies one link by Id and sends nothing else.
                    // Its result rows are student records, and the second mapping block below
                    // handles them, not the link mapping.
                    spParam.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Id", DbType.Int32, objOnlineClassLinkBO.Id, ParameterDirection.Input);
                    spParam.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@SubjectId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Link", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@OnlineDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@OnlineTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@EndTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Details", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objOnlineClassLinkBO.Action.ToLower() == "searchbyclasssection")
                {
                    // The searchbyclasssection action sends only ClassId and SectionId. Unlike
                    // get, it sends DBNull for CreatedBy and BranchId as well.
                    spParam.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@ClassId", DbType.Int32, objOnlineClassLinkBO.ClassId, ParameterDirection.Input);
                    spParam.Add("@SectionId", DbType.Int32, objOnlineClassLinkBO.SectionId, ParameterDirection.Input);
                    spParam.Add("@SubjectId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Link", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@OnlineDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@OnlineTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@EndTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Details", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objOnlineClassLinkBO.Action.ToLower() == "delete")
                {
                    // The delete action identifies the link by Id and also sends its class,
                    // section and branch.
                    spParam.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Id", DbType.Int32, objOnlineClassLinkBO.Id, ParameterDirection.Input);
                    spParam.Add("@ClassId", DbType.Int32, objOnlineClassLinkBO.ClassId, ParameterDirection.Input);
                    spParam.Add("@SectionId", DbType.Int32, objOnlineClassLinkBO.SectionId, ParameterDirection.Input);
                    spParam.Add("@SubjectId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Link", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@OnlineDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@OnlineTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@EndTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Details", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@BranchId", DbType.Int32, objOnlineClassLinkBO.BranchId, ParameterDirection.Input);
                }
                else if (objOnlineClassLinkBO.Action.ToLower() == "parentapp")
                {
                    // The parentapp action is the only one that sends a real @StudentId. It takes
                    // the single StudentId value, not anything from StudentIdList.
                    spParam.Add("@StudentId", DbType.Int32, objOnlineClassLinkBO.StudentId, ParameterDirection.Input);
                    spParam.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@SubjectId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Link", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@OnlineDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@OnlineTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@EndTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Details", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                // Added after the branch chain, so every action receives the table-valued
                // parameter, even when the table has no rows. AddSQL is used here because
                // Structured exists in SqlDbType and has no DbType counterpart.
                spParam.AddSQL("@StudentIdList", System.Data.SqlDbType.Structured, dtStudentIdList, ParameterDirection.Input);
                // The procedure receives the Action text exactly as the caller sent it, not the
                // lower-cased copy used for the branch tests above.
                spParam.Add("@Action", DbType.String, objOnlineClassLinkBO.Action, ParameterDirection.Input);
                // The caller's IP address from CommonMethods.GetIPAddress is sent with every
                // action.
                spParam.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // Output parameters for the procedure's message and its Int16 status code. The
                // starting values here only set their type and direction; the real values are read
                // back after execution.
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // Executes the procedure and fills ds; the output parameter values are read only
                // after this call returns.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Sp_SaveGetOnlineClassLinkMaster2", ds, TableName, spParam);
                // This local list, not the class property of the same name, is what ends up inside
                // the response.
                List<OnlineClassLinkList> objOnlineClassLinkList = new List<OnlineClassLinkList> { };
                // Both output values are converted to strings, so an Int16 code of 1 becomes "1".
                // Convert.ToString gives an empty string if the value comes back as DBNull.
                responseCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode"));
                responseMessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage"));
                // Every action except studentdetail returns link rows. Each column read below must
                // exist in the first table, or the DataRow indexer throws ArgumentException and
                // the call ends in the catch.
                if (objOnlineClassLinkBO.Action.ToLower() != "studentdetail")
                {
                    if (ds != null)
                    {
                        // With zero rows the loop is skipped, but the response is still built. It
                        // carries the procedure's code, an empty inner list and RecordCount 0.
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow data in ds.Tables[0].Rows)
                            {
                                // Id, BranchId, ClassId, SectionId and SubjectId go through
                                // Convert.ToInt32, which throws on DBNull, so those columns must
                                // be non-null. The text columns use Convert.ToString, which gives
                                // an empty string for DBNull. OnlineDate is handled separately:
                                // DBNull becomes a null string, and any other value is read as a
                                // DateTime and formatted as dd-MM-yyyy. That is the same pattern
                                // save accepts, so a date returned here can be sent back
                                // unchanged.
                                objOnlineClassLinkList.Add(new OnlineClassLinkList
                                {
                                    Id = Convert.ToInt32(data["Id"]),
                                    BranchId = Convert.ToInt32(data["BranchId"]),
                                    ClassId = Convert.ToInt32(data["ClassId"]),
                                    SectionId = Convert.ToInt32(data["SectionId"]),
                                    SubjectId = Convert.ToInt32(data["SubjectId"]),
                                    ClassName = Convert.ToString(data["ClassName"]),
                                    SectionName = Convert.ToString(data["SectionName"]),
                                    SubjectName = Convert.ToString(data["SubjectName"]),
                                    Link = Convert.ToString(data["Link"]),
                                    OnlineDate = data["OnlineDate"] == DBNull.Value || data["OnlineDate"] == null ? (string)null : Convert.ToDateTime(data["OnlineDate"]).ToString("dd-MM-yyyy"),
                                    OnlineTime = Convert.ToString(data["OnlineTime"]),
                                    EndTime = Convert.ToString(data["EndTime"]),
                                    Details = Convert.ToString(data["Details"]),
                                    LinkStatus = Convert.ToString(data["LinkStatus"]),
                                    SentBy = Convert.ToString(data["SentBy"])
                                });
                            }
                        }
                        // The rows are wrapped in one OnlineClassLinkBO inside a one-element list,
                        // so callers find them at responseObject[0].OnlineClassLinkList.
                        List<OnlineClassLinkBO> objList = new List<OnlineClassLinkBO>();
                        objList.Add(new OnlineClassLinkBO
                        {
                            OnlineClassLinkList = objOnlineClassLinkList
                        });
                        responseOnlineClassLinkBO.responseCode = responseCode;
                        // RecordCount is the row count of the first table; for example, three
                        // returned links give 3, which matches the length of the inner list.
                        responseOnlineClassLinkBO.RecordCount = ds.Tables[0].Rows.Count;
                        responseOnlineClassLinkBO.responseObject = objList;
                        responseOnlineClassLinkBO.responseMessage = responseMessage;

                    }
                }
                else
                {
                    if (ds != null)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow data in ds.Tables[0].Rows)
                            {
                                // Maps a student row. StudentMasterId is filled from the StudentId
                                // column through Convert.ToInt32, so that column must be non-null.
                                // IsRead is kept as whatever text Convert.ToString produces for
                                // the column value.
                                objOnlineClassLinkList.Add(new OnlineClassLinkList
                                {
                                    StudentMasterId = Convert.ToInt32(data["StudentId"]),
                                    StudentName = Convert.ToString(data["StudentName"]),
                                    FatherName = Convert.ToString(data["FatherName"]),
                                    Class = Convert.ToString(data["Class"]),
                                    Section = Convert.ToString(data["Section"]),
                                    RollNo = Convert.ToString(data["RollNo"]),
                                    MobileNo1 = Convert.ToString(data["MobileNo1"]),
                                    IsRead = Convert.ToString(data["IsRead"])
                                });
                            }
                        }
                        // Same one-element wrapper as the link branch, so callers also read
                        // students from responseObject[0].OnlineClassLinkList.
                        List<OnlineClassLinkBO> objList = new List<OnlineClassLinkBO>();
                        objList.Add(new OnlineClassLinkBO
                        {
                            OnlineClassLinkList = objOnlineClassLinkList
                        });
                        responseOnlineClassLinkBO.responseCode = responseCode;
                        responseOnlineClassLinkBO.RecordCount = ds.Tables[0].Rows.Count;
                        responseOnlineClassLinkBO.responseObject = objList;
                        responseOnlineClassLinkBO.responseMessage = responseMessage;
                    }
                }
            }
            catch (Exception ex)
            {
                // A null Action, a malformed date, a missing column or a database error all end
                // here. Each is reported as code "0" with the exception message, and this path
                // leaves responseObject unassigned.
                responseOnlineClassLinkBO.responseCode = "0";
                responseOnlineClassLinkBO.responseMessage = ex.Message;
                responseOnlineClassLinkBO.RecordCount = 0;
            }
            return responseOnlineClassLinkBO;
        }
        /// <summary>
        /// Web counterpart of SaveGetDeleteOnlineClassLink: it calls the same procedure with the
        /// same actions and parameter sets. It differs in two ways. Save sends OnlineDate exactly
        /// as received instead of converting it from dd-MM-yyyy, and link rows are mapped without
        /// SentBy. Both methods call Sp_SaveGetOnlineClassLinkMaster2, so a change to that
        /// procedure's parameters affects both.
        /// </summary>
        public ResponseOnlineClassLinkBO SaveGetDeleteOnlineClassLink_Web(OnlineClassLinkBO objOnlineClassLinkBO)
        {
            DataSet ds = new DataSet();
            string responseCode = "";
            string responseMessage = "";

            #region DataTable student list

            // Same comma split as the other variant: nothing is trimmed, and empty segments become
            // rows.
            DataTable dtStudentIdList = new DataTable();
            dtStudentIdList.Columns.Add("StudentId");
            if (objOnlineClassLinkBO.StudentIdList != null && objOnlineClassLinkBO.StudentIdList != string.Empty)
            {
                string[] ids = objOnlineClassLinkBO.StudentIdList.Split(',');
                for (int i = 0; i < ids.Length; i++)
                {
                    dtStudentIdList.Rows.Add(ids[i]);
                }
            }
            #endregion

            ResponseOnlineClassLinkBO responseOnlineClassLinkBO = new ResponseOnlineClassLinkBO();
            try
            {
                Hashtable hashtable = new Hashtable();
                // Same settings lookup as the other variant; it needs HttpContext.Current during
                // the call.
                dal.CommandExecutor cmdExecutor = new dal.CommandExecutor((string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] TableName = new string[] { "LinkMaster" };
                dal.SpParameters spParam = new dal.SpParameters(dal.RdbmsType.SqlServer);
                // These branches match those of SaveGetDeleteOnlineClassLink one for one, with the
                // same values in DBNull and non-DBNull positions.
                if (objOnlineClassLinkBO.Action.ToLower() == "save")
                {
                    spParam.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@ClassId", DbType.Int32, objOnlineClassLinkBO.ClassId, ParameterDirection.Input);
                    spParam.Add("@SectionId", DbType.Int32, objOnlineClassLinkBO.SectionId, ParameterDirection.Input);
                    spParam.Add("@SubjectId", DbType.Int32, objOnlineClassLinkBO.SubjectId, ParameterDirection.Input);
                    spParam.Add("@Link", DbType.String, objOnlineClassLinkBO.Link, ParameterDirection.Input);
                    // There is no ParseExact here: the caller's OnlineDate text goes to the
                    // procedure as it is. An empty string is sent as an empty string rather than
                    // DBNull.
                    spParam.Add("@OnlineDate", DbType.String, objOnlineClassLinkBO.OnlineDate, ParameterDirection.Input);
                    spParam.Add("@OnlineTime", DbType.String, objOnlineClassLinkBO.OnlineTime, ParameterDirection.Input);
                    spParam.Add("@EndTime", DbType.String, objOnlineClassLinkBO.EndTime, ParameterDirection.Input);
                    spParam.Add("@Details", DbType.String, objOnlineClassLinkBO.Details, ParameterDirection.Input);
                    spParam.Add("@CreatedBy", DbType.Int32, objOnlineClassLinkBO.CreatedBy, ParameterDirection.Input);
                    spParam.Add("@BranchId", DbType.Int32, objOnlineClassLinkBO.BranchId, ParameterDirection.Input);
                }
                else if (objOnlineClassLinkBO.Action.ToLower() == "get")
                {
                    spParam.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@ClassId", DbType.Int32, objOnlineClassLinkBO.ClassId, ParameterDirection.Input);
                    spParam.Add("@SectionId", DbType.Int32, objOnlineClassLinkBO.SectionId, ParameterDirection.Input);
                    spParam.Add("@SubjectId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Link", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@OnlineDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@OnlineTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@EndTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Details", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@CreatedBy", DbType.Int32, objOnlineClassLinkBO.CreatedBy, ParameterDirection.Input);
                    spParam.Add("@BranchId", DbType.Int32, objOnlineClassLinkBO.BranchId, ParameterDirection.Input);
                }
                else if (objOnlineClassLinkBO.Action.ToLower() == "pageload")
                {
                    spParam.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@SubjectId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Link", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@OnlineDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@OnlineTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@EndTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Details", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@CreatedBy", DbType.Int32, objOnlineClassLinkBO.CreatedBy, ParameterDirection.Input);
                    spParam.Add("@BranchId", DbType.Int32, objOnlineClassLinkBO.BranchId, ParameterDirection.Input);
                }
                else if (objOnlineClassLinkBO.Action.ToLower() == "studentdetail")
                {
                    spParam.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    // As in the other variant, studentdetail sends only the link Id, and its rows
                    // are read by the student mapping below.
                    spParam.Add("@Id", DbType.Int32, objOnlineClassLinkBO.Id, ParameterDirection.Input);
                    spParam.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@SubjectId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Link", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@OnlineDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@OnlineTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@EndTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Details", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objOnlineClassLinkBO.Action.ToLower() == "searchbyclasssection")
                {
                    spParam.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@ClassId", DbType.Int32, objOnlineClassLinkBO.ClassId, ParameterDirection.Input);
                    spParam.Add("@SectionId", DbType.Int32, objOnlineClassLinkBO.SectionId, ParameterDirection.Input);
                    spParam.Add("@SubjectId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Link", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@OnlineDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@OnlineTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@EndTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Details", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objOnlineClassLinkBO.Action.ToLower() == "delete")
                {
                    spParam.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Id", DbType.Int32, objOnlineClassLinkBO.Id, ParameterDirection.Input);
                    spParam.Add("@ClassId", DbType.Int32, objOnlineClassLinkBO.ClassId, ParameterDirection.Input);
                    spParam.Add("@SectionId", DbType.Int32, objOnlineClassLinkBO.SectionId, ParameterDirection.Input);
                    spParam.Add("@SubjectId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Link", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@OnlineDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@OnlineTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@EndTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Details", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@BranchId", DbType.Int32, objOnlineClassLinkBO.BranchId, ParameterDirection.Input);
                }
                else if (objOnlineClassLinkBO.Action.ToLower() == "parentapp")
                {
                    // parentapp is again the only action that sends a real @StudentId.
                    spParam.Add("@StudentId", DbType.Int32, objOnlineClassLinkBO.StudentId, ParameterDirection.Input);
                    spParam.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@SubjectId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Link", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@OnlineDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@OnlineTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@EndTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Details", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                // The structured student table and the trailing action, IP and output parameters
                // are the same as in the non-web method.
                spParam.AddSQL("@StudentIdList", System.Data.SqlDbType.Structured, dtStudentIdList, ParameterDirection.Input);
                spParam.Add("@Action", DbType.String, objOnlineClassLinkBO.Action, ParameterDirection.Input);
                spParam.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Sp_SaveGetOnlineClassLinkMaster2", ds, TableName, spParam);
                List<OnlineClassLinkList> objOnlineClassLinkList = new List<OnlineClassLinkList> { };
                responseCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode"));
                responseMessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage"));
                // The link mapping below leaves out SentBy, so web responses keep that field at
                // its default.
                if (objOnlineClassLinkBO.Action.ToLower() != "studentdetail")
                {
                    if (ds != null)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow data in ds.Tables[0].Rows)
                            {
                                // Same conversions as the other method: the integer ids must be
                                // non-null, and OnlineDate is reformatted to dd-MM-yyyy or becomes
                                // null.
                                objOnlineClassLinkList.Add(new OnlineClassLinkList
                                {
                                    Id = Convert.ToInt32(data["Id"]),
                                    BranchId = Convert.ToInt32(data["BranchId"]),
                                    ClassId = Convert.ToInt32(data["ClassId"]),
                                    SectionId = Convert.ToInt32(data["SectionId"]),
                                    SubjectId = Convert.ToInt32(data["SubjectId"]),
                                    ClassName = Convert.ToString(data["ClassName"]),
                                    SectionName = Convert.ToString(data["SectionName"]),
                                    SubjectName = Convert.ToString(data["SubjectName"]),
                                    Link = Convert.ToString(data["Link"]),
                                    OnlineDate = data["OnlineDate"] == DBNull.Value || data["OnlineDate"] == null ? (string)null : Convert.ToDateTime(data["OnlineDate"]).ToString("dd-MM-yyyy"),
                                    OnlineTime = Convert.ToString(data["OnlineTime"]),
                                    EndTime = Convert.ToString(data["EndTime"]),
                                    Details = Convert.ToString(data["Details"]),
                                    LinkStatus = Convert.ToString(data["LinkStatus"])
                                });
                            }
                        }
                        List<OnlineClassLinkBO> objList = new List<OnlineClassLinkBO>();
                        objList.Add(new OnlineClassLinkBO
                        {
                            OnlineClassLinkList = objOnlineClassLinkList
                        });
                        responseOnlineClassLinkBO.responseCode = responseCode;
                        responseOnlineClassLinkBO.RecordCount = ds.Tables[0].Rows.Count;
                        responseOnlineClassLinkBO.responseObject = objList;
                        responseOnlineClassLinkBO.responseMessage = responseMessage;

                    }
                }
                else
                {
                    if (ds != null)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow data in ds.Tables[0].Rows)
                            {
                                // The student mapping is the same as in
                                // SaveGetDeleteOnlineClassLink, with StudentMasterId taken from
                                // the StudentId column.
                                objOnlineClassLinkList.Add(new OnlineClassLinkList
                                {
                                    StudentMasterId = Convert.ToInt32(data["StudentId"]),
                                    StudentName = Convert.ToString(data["StudentName"]),
                                    FatherName = Convert.ToString(data["FatherName"]),
                                    Class = Convert.ToString(data["Class"]),
                                    Section = Convert.ToString(data["Section"]),
                                    RollNo = Convert.ToString(data["RollNo"]),
                                    MobileNo1 = Convert.ToString(data["MobileNo1"]),
                                    IsRead = Convert.ToString(data["IsRead"])
                                });
                            }
                        }
                        List<OnlineClassLinkBO> objList = new List<OnlineClassLinkBO>();
                        objList.Add(new OnlineClassLinkBO
                        {
                            OnlineClassLinkList = objOnlineClassLinkList
                        });
                        responseOnlineClassLinkBO.responseCode = responseCode;
                        responseOnlineClassLinkBO.RecordCount = ds.Tables[0].Rows.Count;
                        responseOnlineClassLinkBO.responseObject = objList;
                        responseOnlineClassLinkBO.responseMessage = responseMessage;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are reported the same way as in the other variant: code "0", the
                // exception message, and RecordCount 0.
                responseOnlineClassLinkBO.responseCode = "0";
                responseOnlineClassLinkBO.responseMessage = ex.Message;
                responseOnlineClassLinkBO.RecordCount = 0;
            }
            return responseOnlineClassLinkBO;
        }
        /// <summary>
        /// Forwards a batch of per-student messages to CommonSMSFunction. Each
        /// StudentNotificationList item becomes one row of an eleven-column table. The BO's
        /// ComposeSMSOption, PageName, SentType and BranchId are passed along unchanged. The
        /// response carries code "1", a fixed message and no records whenever the send call returns
        /// without throwing.
        /// </summary>
        public ResponseOnlineClassLinkBO SendNotificationToStudent(OnlineClassLinkBO objOnlineClassLinkBO)
        {
            ResponseOnlineClassLinkBO responseOnlineClassLinkBO = new ResponseOnlineClassLinkBO();
            // Declared outside the try, but its columns and rows are added inside it, so any
            // failure while building the table is caught.
            DataTable dtStudentIdList = new DataTable();
            try
            {
                // Column order matters: Rows.Add below fills values by position, so the order of
                // these eleven Add calls must match the order of its arguments.
                dtStudentIdList.Columns.Add("StudentId");
                dtStudentIdList.Columns.Add("MobileNo1");
                dtStudentIdList.Columns.Add("SentMessageTemplate");
                dtStudentIdList.Columns.Add("Title");
                dtStudentIdList.Columns.Add("UsedApp");
                dtStudentIdList.Columns.Add("UsedSMS");
                dtStudentIdList.Columns.Add("PTCSMS");
                dtStudentIdList.Columns.Add("SentSMS");
                dtStudentIdList.Columns.Add("SMSResponse");
                dtStudentIdList.Columns.Add("SentNotification");
                dtStudentIdList.Columns.Add("NotificationResponse");
                // A null StudentNotificationList makes foreach throw NullReferenceException, which
                // is reported as code "0". An empty list passes a table with zero rows.
                foreach (StudentNotificationList item in objOnlineClassLinkBO.StudentNotificationList)
                {
                    // The first seven values come from the item, with item.RALVINEX going into the
                    // PTCSMS column. The last four columns (SentSMS, SMSResponse,
                    // SentNotification, NotificationResponse) start as empty strings. For example,
                    // two items give two rows, each ending in four empty values.
                    dtStudentIdList.Rows.Add(item.StudentId, item.MobileNo1, item.SentMessageTemplate, item.Title, item.UsedApp, item.UsedSMS, item.RALVINEX, "", "", "", "");
                }
                // The call runs synchronously; the success values below are set only after it
                // returns without throwing.
                sendSMSandNotification(dtStudentIdList, objOnlineClassLinkBO.ComposeSMSOption, objOnlineClassLinkBO.PageName, objOnlineClassLinkBO.SentType, objOnlineClassLinkBO.BranchId);

                // Fixed success values; RecordCount stays 0 however many rows were passed on.
                responseOnlineClassLinkBO.responseCode = "1";
                responseOnlineClassLinkBO.RecordCount = 0;
                responseOnlineClassLinkBO.responseObject = null;
                responseOnlineClassLinkBO.responseMessage = "Notification Sent Successfully";
            }
            catch (Exception ex)
            {
                responseOnlineClassLinkBO.responseCode = "0";
                responseOnlineClassLinkBO.responseMessage = ex.Message;
                responseOnlineClassLinkBO.RecordCount = 0;
            }
            return responseOnlineClassLinkBO;
        }
        /// <summary>
        /// Hands the prepared table to CommonSMSFunction.SendSMSAndNotification, adding two fixed
        /// trailing arguments, "Online Classes" and "Online_Class", and returns that helper's
        /// DataSet. The catch rethrows, so exceptions reach SendNotificationToStudent, which turns
        /// them into the error response.
        /// </summary>
        private DataSet sendSMSandNotification(DataTable studentRecord, string composeSMSOption, string pageName, string SentType, int BranchId)
        {
            DataSet responseSMSList = new DataSet();
            DataTable studentRecordDt = new DataTable();
            studentRecordDt = studentRecord.Clone();
            try
            {
                CommonSMSFunction commonSMSFunction = new CommonSMSFunction();
                responseSMSList = commonSMSFunction.SendSMSAndNotification(studentRecord, composeSMSOption, pageName, SentType, BranchId, "Online Classes", "Online_Class");
            }
            catch (Exception)
            {
                throw;
            }
            return responseSMSList;
        }

        /// <summary>
        /// Fetches links for one class and section through
        /// SP_GetOnlineClassLinkbyClassandSectionId. The procedure takes only those two ids plus
        /// the two output parameters, with no Action, IP or student table. Rows are mapped like the
        /// link rows of SaveGetDeleteOnlineClassLink, but without LinkStatus and SentBy.
        /// </summary>
        public ResponseOnlineClassLinkBO GetOnlineClassLinkbyClassandSectionId(OnlineClassLinkBO objOnlineClassLinkBO)
        {
            DataSet ds = new DataSet();
            string responseCode = "";
            string responseMessage = "";
            ResponseOnlineClassLinkBO responseOnlineClassLinkBO = new ResponseOnlineClassLinkBO();
            try
            {
                Hashtable hashtable = new Hashtable();
                dal.CommandExecutor cmdExecutor = new dal.CommandExecutor((string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] TableName = new string[] { "LinkMaster" };
                dal.SpParameters spParam = new dal.SpParameters(dal.RdbmsType.SqlServer);
                // ClassId and SectionId are sent as given, with no range check in this method.
                spParam.Add("@ClassId", DbType.Int32, objOnlineClassLinkBO.ClassId, ParameterDirection.Input);
                spParam.Add("@SectionId", DbType.Int32, objOnlineClassLinkBO.SectionId, ParameterDirection.Input);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetOnlineClassLinkbyClassandSectionId", ds, TableName, spParam);
                List<OnlineClassLinkList> objOnlineClassLinkList = new List<OnlineClassLinkList> { };
                responseCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode"));
                responseMessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    // Zero rows still produce a response carrying the procedure's code, an empty
                    // inner list and RecordCount 0. GetOnlineClassLinkbyFilter and
                    // GetOnlineClassLinkSenderlistByBranchid handle an empty result differently.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow data in ds.Tables[0].Rows)
                        {
                            // Details is included; LinkStatus and SentBy are not. OnlineDate gets
                            // the same treatment as elsewhere: DBNull becomes null, and other
                            // values are formatted as dd-MM-yyyy.
                            objOnlineClassLinkList.Add(new OnlineClassLinkList
                            {
                                Id = Convert.ToInt32(data["Id"]),
                                BranchId = Convert.ToInt32(data["BranchId"]),
                                ClassId = Convert.ToInt32(data["ClassId"]),
                                SectionId = Convert.ToInt32(data["SectionId"]),
                                SubjectId = Convert.ToInt32(data["SubjectId"]),
                                ClassName = Convert.ToString(data["ClassName"]),
                                SectionName = Convert.ToString(data["SectionName"]),
                                SubjectName = Convert.ToString(data["SubjectName"]),
                                Link = Convert.ToString(data["Link"]),
                                Details = Convert.ToString(data["Details"]),
                                OnlineDate = data["OnlineDate"] == DBNull.Value || data["OnlineDate"] == null ? (string)null : Convert.ToDateTime(data["OnlineDate"]).ToString("dd-MM-yyyy"),
                                OnlineTime = Convert.ToString(data["OnlineTime"]),
                                EndTime = Convert.ToString(data["EndTime"])
                            });
                        }
                    }
                    List<OnlineClassLinkBO> objList = new List<OnlineClassLinkBO>();
                    objList.Add(new OnlineClassLinkBO
                    {
                        OnlineClassLinkList = objOnlineClassLinkList
                    });
                    responseOnlineClassLinkBO.responseCode = responseCode;
                    responseOnlineClassLinkBO.RecordCount = ds.Tables[0].Rows.Count;
                    responseOnlineClassLinkBO.responseObject = objList;
                    responseOnlineClassLinkBO.responseMessage = responseMessage;
                }
            }
            catch (Exception ex)
            {
                // Code "0" with the exception message covers a missing HTTP context, a database
                // error, and a result column that is missing or null where an integer is expected.
                responseOnlineClassLinkBO.responseCode = "0";
                responseOnlineClassLinkBO.responseMessage = ex.Message;
                responseOnlineClassLinkBO.RecordCount = 0;
            }
            return responseOnlineClassLinkBO;
        }

        /// <summary>
        /// Records whether one student has read one link by calling
        /// SP_UpdateOnlineClassLinkStudentReadStatus with the link Id, the StudentId and a 0/1
        /// flag. It uses ExecuteDBQuery because no result table is read. It returns only the
        /// procedure's code and message, with responseObject set to null.
        /// </summary>
        public ResponseOnlineClassLinkBO UpdateOnlineClassReadStatus(OnlineClassLinkBO objOnlineClassLinkBO)
        {
            string responseCode = "";
            string responseMessage = "";
            ResponseOnlineClassLinkBO responseOnlineClassLinkBO = new ResponseOnlineClassLinkBO();
            try
            {
                Hashtable hashtable = new Hashtable();
                dal.CommandExecutor cmdExecutor = new dal.CommandExecutor((string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                dal.SpParameters spParam = new dal.SpParameters(dal.RdbmsType.SqlServer);
                // The BO's Id is the link id, sent under the procedure's @OnlineClassLinkId name.
                spParam.Add("@OnlineClassLinkId", DbType.Int32, objOnlineClassLinkBO.Id, ParameterDirection.Input);
                spParam.Add("@StudentId", DbType.Int32, objOnlineClassLinkBO.StudentId, ParameterDirection.Input);
                // Only the exact string "1" counts as read; "0", null, "true", " 1" or any other
                // text sends 0.
                if (objOnlineClassLinkBO.ReadStatus == "1")
                {
                    spParam.Add("@IsRead", DbType.Int32, 1, ParameterDirection.Input);
                }
                else
                {
                    spParam.Add("@IsRead", DbType.Int32, 0, ParameterDirection.Input);
                }
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // The output parameters are read after this call returns, just as in the
                // DataSet-based methods.
                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SP_UpdateOnlineClassLinkStudentReadStatus", spParam);
                List<OnlineClassLinkList> objOnlineClassLinkList = new List<OnlineClassLinkList> { };
                responseCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode"));
                responseMessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage"));
                // RecordCount is not set on success, so it keeps its default value.
                responseOnlineClassLinkBO.responseCode = responseCode;
                responseOnlineClassLinkBO.responseObject = null;
                responseOnlineClassLinkBO.responseMessage = responseMessage;

            }
            catch (Exception ex)
            {
                responseOnlineClassLinkBO.responseCode = "0";
                responseOnlineClassLinkBO.responseMessage = ex.Message;
                responseOnlineClassLinkBO.RecordCount = 0;
            }
            return responseOnlineClassLinkBO;
        }
        public List<OnlineClassLinkStudentList> objOnlineClassLinkStudentList { get; set; }

        public ResponseOnlineClassLinkBO GetStudentListOnlineClassLink(OnlineClassLinkBO objOnlineClassLinkBO)
        {
            DataSet ds = new DataSet();
            string responseCode = "";
            string responseMessage = "";
            ResponseOnlineClassLinkBO responseOnlineClassLinkBO = new ResponseOnlineClassLinkBO();
            try
            {
                Hashtable hashtable = new Hashtable();
                dal.CommandExecutor cmdExecutor = new dal.CommandExecutor((string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] TableName = new string[] { "LinkMaster" };
                dal.SpParameters spParam = new dal.SpParameters(dal.RdbmsType.SqlServer);
                // Only studentdetail fills the twelve scalar parameters. For any other Action,
                // only @Action, @IpAddress and the two outputs are sent.
                if (objOnlineClassLinkBO.Action.ToLower() == "studentdetail")
                {
                    spParam.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Id", DbType.Int32, objOnlineClassLinkBO.Id, ParameterDirection.Input);
                    spParam.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@SubjectId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Link", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@OnlineDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@OnlineTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@EndTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Details", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                spParam.Add("@Action", DbType.String, objOnlineClassLinkBO.Action, ParameterDirection.Input);
                spParam.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Sp_SaveGetOnlineClassLinkMaster1", ds, TableName, spParam);
                List<OnlineClassLinkStudentList> objOnlineClassLinkStudentList = new List<OnlineClassLinkStudentList> { };
                responseCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode"));
                responseMessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow data in ds.Tables[0].Rows)
                        {
                            // Same student fields as the studentdetail branch of
                            // SaveGetDeleteOnlineClassLink, but built as
                            // OnlineClassLinkStudentList objects. StudentMasterId is read from the
                            // StudentId column and must be non-null.
                            objOnlineClassLinkStudentList.Add(new OnlineClassLinkStudentList
                            {
                                StudentMasterId = Convert.ToInt32(data["StudentId"]),
                                StudentName = Convert.ToString(data["StudentName"]),
                                FatherName = Convert.ToString(data["FatherName"]),
                                Class = Convert.ToString(data["Class"]),
                                Section = Convert.ToString(data["Section"]),
                                RollNo = Convert.ToString(data["RollNo"]),
                                MobileNo1 = Convert.ToString(data["MobileNo1"]),
                                IsRead = Convert.ToString(data["IsRead"])
                            });
                        }
                    }
                    List<OnlineClassLinkBO> objList = new List<OnlineClassLinkBO>();
                    // The results sit at responseObject[0].StudentListOnlineClass, not in
                    // OnlineClassLinkList.
                    objList.Add(new OnlineClassLinkBO
                    {
                        StudentListOnlineClass = objOnlineClassLinkStudentList
                    });
                    responseOnlineClassLinkBO.responseCode = responseCode;
                    responseOnlineClassLinkBO.RecordCount = ds.Tables[0].Rows.Count;
                    responseOnlineClassLinkBO.responseObject = objList;
                    responseOnlineClassLinkBO.responseMessage = responseMessage;
                }
            }
            catch (Exception ex)
            {
                responseOnlineClassLinkBO.responseCode = "0";
                responseOnlineClassLinkBO.responseMessage = ex.Message;
                responseOnlineClassLinkBO.RecordCount = 0;
            }
            return responseOnlineClassLinkBO;
        }


        /// <summary>
        /// Fetches links for one StudentId through SP_GetOnlineClassLinkbyStudentId. The mapping,
        /// the zero-row handling and the one-element wrapper match
        /// GetOnlineClassLinkbyClassandSectionId.
        /// </summary>
        public ResponseOnlineClassLinkBO GetOnlineClassLinkbyStudentId(OnlineClassLinkBO objOnlineClassLinkBO)
        {
            DataSet ds = new DataSet();
            string responseCode = "";
            string responseMessage = "";
            ResponseOnlineClassLinkBO responseOnlineClassLinkBO = new ResponseOnlineClassLinkBO();
            try
            {
                Hashtable hashtable = new Hashtable();
                dal.CommandExecutor cmdExecutor = new dal.CommandExecutor((string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] TableName = new string[] { "LinkMaster" };
                dal.SpParameters spParam = new dal.SpParameters(dal.RdbmsType.SqlServer);
                // StudentId is the only input, and it is not checked in this method.
                spParam.Add("@StudentId", DbType.Int32, objOnlineClassLinkBO.StudentId, ParameterDirection.Input);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetOnlineClassLinkbyStudentId", ds, TableName, spParam);
                List<OnlineClassLinkList> objOnlineClassLinkList = new List<OnlineClassLinkList> { };
                responseCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode"));
                responseMessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow data in ds.Tables[0].Rows)
                        {
                            // Link fields are mapped as in the class-and-section query: the
                            // integer ids must be non-null, and OnlineDate is formatted as
                            // dd-MM-yyyy or left null.
                            objOnlineClassLinkList.Add(new OnlineClassLinkList
                            {
                                Id = Convert.ToInt32(data["Id"]),
                                BranchId = Convert.ToInt32(data["BranchId"]),
                                ClassId = Convert.ToInt32(data["ClassId"]),
                                SectionId = Convert.ToInt32(data["SectionId"]),
                                SubjectId = Convert.ToInt32(data["SubjectId"]),
                                ClassName = Convert.ToString(data["ClassName"]),
                                SectionName = Convert.ToString(data["SectionName"]),
                                SubjectName = Convert.ToString(data["SubjectName"]),
                                Link = Convert.ToString(data["Link"]),
                                Details = Convert.ToString(data["Details"]),
                                OnlineDate = data["OnlineDate"] == DBNull.Value || data["OnlineDate"] == null ? (string)null : Convert.ToDateTime(data["OnlineDate"]).ToString("dd-MM-yyyy"),
                                OnlineTime = Convert.ToString(data["OnlineTime"]),
                                EndTime = Convert.ToString(data["EndTime"])
                            });
                        }
                    }
                    List<OnlineClassLinkBO> objList = new List<OnlineClassLinkBO>();
                    objList.Add(new OnlineClassLinkBO
                    {
                        OnlineClassLinkList = objOnlineClassLinkList
                    });
                    responseOnlineClassLinkBO.responseCode = responseCode;
                    responseOnlineClassLinkBO.RecordCount = ds.Tables[0].Rows.Count;
                    responseOnlineClassLinkBO.responseObject = objList;
                    responseOnlineClassLinkBO.responseMessage = responseMessage;
                }
            }
            catch (Exception ex)
            {
                responseOnlineClassLinkBO.responseCode = "0";
                responseOnlineClassLinkBO.responseMessage = ex.Message;
                responseOnlineClassLinkBO.RecordCount = 0;
            }
            return responseOnlineClassLinkBO;
        }

        public List<StudentFilterList> objStudentFilterList { get; set; }
        /// <summary>
        /// Returns one row per student for a class, section and date range from
        /// SP_GetOnlineLinkByFilter. Each row holds the student's identity fields plus TotalClass,
        /// Persent and Absent as text. Unlike most of the other queries, an empty result is
        /// reported as code "0" with "Record not exist in database" and a null responseObject.
        /// </summary>
        public ResponseOnlineClassLinkBO GetOnlineClassLinkbyFilter(OnlineClassLinkBO objOnlineClassLinkBO)
        {
            DataSet ds = new DataSet();
            string responseCode = "";
            string responseMessage = "";
            ResponseOnlineClassLinkBO responseOnlineClassLinkBO = new ResponseOnlineClassLinkBO();
            try
            {
                Hashtable hashtable = new Hashtable();
                dal.CommandExecutor cmdExecutor = new dal.CommandExecutor((string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] TableName = new string[] { "LinkMaster" };
                dal.SpParameters spParam = new dal.SpParameters(dal.RdbmsType.SqlServer);
                spParam.Add("@ClassId", DbType.Int32, objOnlineClassLinkBO.ClassId, ParameterDirection.Input);
                spParam.Add("@SectionId", DbType.Int32, objOnlineClassLinkBO.SectionId, ParameterDirection.Input);
                // FromDate and ToDate are both required. A null value makes ParseExact throw
                // ArgumentNullException, and text not in dd-MM-yyyy throws FormatException; either
                // way the call ends in the catch with code "0". Valid values are sent on as
                // yyyy-MM-dd, and the order of the two dates is not checked here.
                DateTime fromdate = DateTime.ParseExact(objOnlineClassLinkBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                DateTime todate = DateTime.ParseExact(objOnlineClassLinkBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                spParam.Add("@FromDate", DbType.String, fromdate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                spParam.Add("@ToDate", DbType.String, todate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetOnlineLinkByFilter", ds, TableName, spParam);
                // This local list, not the objStudentFilterList property, is what goes into the
                // response.
                List<StudentFilterList> objStudentFilterList = new List<StudentFilterList> { };
                responseCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode"));
                responseMessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow data in ds.Tables[0].Rows)
                        {
                            // StudentId goes through Convert.ToInt32 and must be non-null.
                            // TotalClass, Persent and Absent are kept as text, so a count of 12
                            // arrives as "12".
                            objStudentFilterList.Add(new StudentFilterList
                            {
                                StudentId = Convert.ToInt32(data["StudentId"]),
                                StudentName = Convert.ToString(data["StudentName"]),
                                FatherName = Convert.ToString(data["FatherName"]),
                                RollNo = Convert.ToString(data["RollNo"]),
                                AdmissionNumber = Convert.ToString(data["AdmissionNumber"]),
                                MobileNo1 = Convert.ToString(data["MobileNo1"]),
                                TotalClass = Convert.ToString(data["TotalClass"]),
                                Persent = Convert.ToString(data["Persent"]),
                                Absent = Convert.ToString(data["Absent"])
                            });
                        }
                        // The wrapper is built only in the non-empty branch, so responseObject is
                        // assigned only when at least one row came back.
                        List<OnlineClassLinkBO> objList = new List<OnlineClassLinkBO>();
                        objList.Add(new OnlineClassLinkBO
                        {
                            StudentFilterList = objStudentFilterList
                        });
                        responseOnlineClassLinkBO.responseCode = responseCode;
                        responseOnlineClassLinkBO.RecordCount = ds.Tables[0].Rows.Count;
                        responseOnlineClassLinkBO.responseObject = objList;
                        responseOnlineClassLinkBO.responseMessage = responseMessage;
                    }
                    else
                    {
                        // For an empty result, a fixed code "0" and message are used, whatever
                        // @Rcode and @Rmessage held.
                        responseOnlineClassLinkBO.responseCode = "0";
                        responseOnlineClassLinkBO.RecordCount = 0;
                        responseOnlineClassLinkBO.responseObject = null;
                        responseOnlineClassLinkBO.responseMessage = "Record not exist in database";
                    }
                }
                else
                {
                    responseOnlineClassLinkBO.responseCode = "0";
                    responseOnlineClassLinkBO.RecordCount = 0;
                    responseOnlineClassLinkBO.responseObject = null;
                    responseOnlineClassLinkBO.responseMessage = "Database exception";
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including date parsing failures, give code "0" with the exception
                // message.
                responseOnlineClassLinkBO.responseCode = "0";
                responseOnlineClassLinkBO.responseMessage = ex.Message;
                responseOnlineClassLinkBO.RecordCount = 0;

            }
            return responseOnlineClassLinkBO;
        }

        public ResponseOnlineClassLinkBO SaveGetStaffMeetingMaster(OnlineClassLinkBO objOnlineClassLinkBO)
        {
            DataSet ds = new DataSet();
            string responseCode = "";
            string responseMessage = "";

            #region DataTable staff list

            // A single StaffId column that defaults to string. For example, "4,9" gives two rows,
            // and a null or empty StaffIdList gives none, but the table is still sent.
            DataTable dtStaffIdList = new DataTable();
            dtStaffIdList.Columns.Add("StaffId");
            if (objOnlineClassLinkBO.StaffIdList != null && objOnlineClassLinkBO.StaffIdList != string.Empty)
            {
                string[] ids = objOnlineClassLinkBO.StaffIdList.Split(',');
                for (int i = 0; i < ids.Length; i++)
                {
                    dtStaffIdList.Rows.Add(ids[i]);
                }
            }
            #endregion

            ResponseOnlineClassLinkBO responseOnlineClassLinkBO = new ResponseOnlineClassLinkBO();
            try
            {
                Hashtable hashtable = new Hashtable();
                dal.CommandExecutor cmdExecutor = new dal.CommandExecutor((string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] TableName = new string[] { "LinkMaster" };
                dal.SpParameters spParam = new dal.SpParameters(dal.RdbmsType.SqlServer);
                // Uses the same lower-cased comparison as the class-link method; an Action
                // matching no branch sends only the trailing parameters.
                if (objOnlineClassLinkBO.Action.ToLower() == "save")
                {
                    // save sends Id and StaffId as DBNull; BranchId, Subject, Link, the schedule,
                    // Details and CreatedBy come from the request.
                    spParam.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@StaffId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@BranchId", DbType.Int32, objOnlineClassLinkBO.BranchId, ParameterDirection.Input);
                    spParam.Add("@Subject", DbType.String, objOnlineClassLinkBO.Subject, ParameterDirection.Input);
                    spParam.Add("@Link", DbType.String, objOnlineClassLinkBO.Link, ParameterDirection.Input);
                    // Same conversion from dd-MM-yyyy to yyyy-MM-dd as the class-link save, with
                    // DBNull for a null or empty value. A malformed date stops the save and
                    // returns code "0".
                    if (!string.IsNullOrEmpty(objOnlineClassLinkBO.OnlineDate))
                    {
                        DateTime date = DateTime.ParseExact(objOnlineClassLinkBO.OnlineDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        spParam.Add("@OnlineDate", DbType.String, date.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        spParam.Add("@OnlineDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    spParam.Add("@OnlineTime", DbType.String, objOnlineClassLinkBO.OnlineTime, ParameterDirection.Input);
                    spParam.Add("@EndTime", DbType.String, objOnlineClassLinkBO.EndTime, ParameterDirection.Input);
                    spParam.Add("@Details", DbType.String, objOnlineClassLinkBO.Details, ParameterDirection.Input);
                    spParam.Add("@CreatedBy", DbType.Int32, objOnlineClassLinkBO.CreatedBy, ParameterDirection.Input);
                }
                else if (objOnlineClassLinkBO.Action.ToLower() == "get")
                {
                    // get sends only CreatedBy and BranchId as real values.
                    spParam.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@StaffId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Subject", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Link", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@OnlineDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@OnlineTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@EndTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Details", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@CreatedBy", DbType.Int32, objOnlineClassLinkBO.CreatedBy, ParameterDirection.Input);
                    spParam.Add("@BranchId", DbType.Int32, objOnlineClassLinkBO.BranchId, ParameterDirection.Input);
                }
                else if (objOnlineClassLinkBO.Action.ToLower() == "pageload")
                {
                    // pageload sends exactly the same values as get, so the procedure can tell
                    // them apart only through @Action.
                    spParam.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@StaffId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Subject", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Link", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@OnlineDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@OnlineTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@EndTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Details", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@CreatedBy", DbType.Int32, objOnlineClassLinkBO.CreatedBy, ParameterDirection.Input);
                    spParam.Add("@BranchId", DbType.Int32, objOnlineClassLinkBO.BranchId, ParameterDirection.Input);
                }
                else if (objOnlineClassLinkBO.Action.ToLower() == "staffdetail")
                {
                    // staffdetail identifies a meeting by Id only. Its rows go through the same
                    // meeting mapping below, so the procedure must return those columns for it
                    // too, or the column lookups throw.
                    spParam.Add("@Id", DbType.Int32, objOnlineClassLinkBO.Id, ParameterDirection.Input);
                    spParam.Add("@StaffId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Subject", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Link", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@OnlineDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@OnlineTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@EndTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Details", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objOnlineClassLinkBO.Action.ToLower() == "adminapp")
                {
                    // adminapp is the only action that sends a real @StaffId, taken from StaffId,
                    // together with BranchId.
                    spParam.Add("@StaffId", DbType.Int32, objOnlineClassLinkBO.StaffId, ParameterDirection.Input);
                    spParam.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Subject", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Link", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@OnlineDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@OnlineTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@EndTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Details", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@BranchId", DbType.Int32, objOnlineClassLinkBO.BranchId, ParameterDirection.Input);
                }
                else if (objOnlineClassLinkBO.Action.ToLower() == "delete")
                {
                    // delete identifies the meeting by Id and sends BranchId.
                    spParam.Add("@StaffId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Id", DbType.Int32, objOnlineClassLinkBO.Id, ParameterDirection.Input);
                    spParam.Add("@Subject", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Link", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@OnlineDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@OnlineTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@EndTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Details", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@BranchId", DbType.Int32, objOnlineClassLinkBO.BranchId, ParameterDirection.Input);
                }
                // Sent for every action, like @StudentIdList in the class-link methods.
                spParam.AddSQL("@StaffIdList", System.Data.SqlDbType.Structured, dtStaffIdList, ParameterDirection.Input);
                spParam.Add("@Action", DbType.String, objOnlineClassLinkBO.Action, ParameterDirection.Input);
                spParam.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Sp_SaveGetStaffMeetingMaster", ds, TableName, spParam);
                List<OnlineClassLinkList> objOnlineClassLinkList = new List<OnlineClassLinkList> { };
                responseCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode"));
                responseMessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow data in ds.Tables[0].Rows)
                        {
                            // Id and BranchId go through Convert.ToInt32 and must be non-null.
                            // OnlineDate is formatted as dd-MM-yyyy or left null, and the class,
                            // section and subject columns are not read for meetings.
                            objOnlineClassLinkList.Add(new OnlineClassLinkList
                            {
                                Id = Convert.ToInt32(data["Id"]),
                                BranchId = Convert.ToInt32(data["BranchId"]),
                                Subject = Convert.ToString(data["Subject"]),
                                Link = Convert.ToString(data["Link"]),
                                Details = Convert.ToString(data["Details"]),
                                StaffName = Convert.ToString(data["StaffName"]),
                                OnlineDate = data["OnlineDate"] == DBNull.Value || data["OnlineDate"] == null ? (string)null : Convert.ToDateTime(data["OnlineDate"]).ToString("dd-MM-yyyy"),
                                OnlineTime = Convert.ToString(data["OnlineTime"]),
                                EndTime = Convert.ToString(data["EndTime"])
                            });
                        }
                    }
                    // Zero rows still return a response with the procedure's code and an empty
                    // inner list at responseObject[0].OnlineClassLinkList.
                    List<OnlineClassLinkBO> objList = new List<OnlineClassLinkBO>();
                    objList.Add(new OnlineClassLinkBO
                    {
                        OnlineClassLinkList = objOnlineClassLinkList
                    });
                    responseOnlineClassLinkBO.responseCode = responseCode;
                    responseOnlineClassLinkBO.RecordCount = ds.Tables[0].Rows.Count;
                    responseOnlineClassLinkBO.responseObject = objList;
                    responseOnlineClassLinkBO.responseMessage = responseMessage;

                }
            }
            catch (Exception ex)
            {
                responseOnlineClassLinkBO.responseCode = "0";
                responseOnlineClassLinkBO.responseMessage = ex.Message;
                responseOnlineClassLinkBO.RecordCount = 0;
            }
            return responseOnlineClassLinkBO;
        }

        public List<OnlineClassSenderllist> objOnlineClassSenderllist { get; set; }

        /// <summary>
        /// Lists the staff rows returned for one branch by getStaffinOnlineClassLinkbyBranchId,
        /// with CreatedBy, StaffId, StaffName and DesignationName as strings in
        /// OnlineClassSenderllist. Like GetOnlineClassLinkbyFilter, it reports an empty result as
        /// code "0" with a fixed message and a null responseObject.
        /// </summary>
        public ResponseOnlineClassLinkBO GetOnlineClassLinkSenderlistByBranchid(OnlineClassLinkBO objOnlineClassLinkBO)
        {
            DataSet ds = new DataSet();
            string responseCode = "";
            string responseMessage = "";
            ResponseOnlineClassLinkBO responseOnlineClassLinkBO = new ResponseOnlineClassLinkBO();
            try
            {
                Hashtable hashtable = new Hashtable();
                dal.CommandExecutor cmdExecutor = new dal.CommandExecutor((string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] TableName = new string[] { "LinkMaster" };
                dal.SpParameters spParam = new dal.SpParameters(dal.RdbmsType.SqlServer);
                // BranchId is the only input and is sent without any check.
                spParam.Add("@BranchId", DbType.Int32, objOnlineClassLinkBO.BranchId, ParameterDirection.Input);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "getStaffinOnlineClassLinkbyBranchId", ds, TableName, spParam);
                List<OnlineClassSenderllist> objOnlineClassSenderllist = new List<OnlineClassSenderllist> { };
                responseCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode"));
                responseMessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow data in ds.Tables[0].Rows)
                        {
                            // Every column goes through Convert.ToString, so a DBNull id becomes
                            // an empty string instead of throwing. StaffId and CreatedBy reach the
                            // caller as text; for example, 42 arrives as "42".
                            objOnlineClassSenderllist.Add(new OnlineClassSenderllist
                            {
                                CreatedBy = Convert.ToString(data["CreatedBy"]),
                                StaffId = Convert.ToString(data["StaffId"]),
                                StaffName = Convert.ToString(data["StaffName"]),
                                DesignationName = Convert.ToString(data["DesignationName"])
                            });
                        }
                        List<OnlineClassLinkBO> objList = new List<OnlineClassLinkBO>();
                        objList.Add(new OnlineClassLinkBO
                        {
                            OnlineClassSenderllist = objOnlineClassSenderllist
                        });
                        responseOnlineClassLinkBO.responseCode = responseCode;
                        responseOnlineClassLinkBO.RecordCount = ds.Tables[0].Rows.Count;
                        responseOnlineClassLinkBO.responseObject = objList;
                        responseOnlineClassLinkBO.responseMessage = responseMessage;
                    }
                    else
                    {
                        // For an empty result, the fixed code and message replace whatever the
                        // procedure returned.
                        responseOnlineClassLinkBO.responseCode = "0";
                        responseOnlineClassLinkBO.RecordCount = 0;
                        responseOnlineClassLinkBO.responseObject = null;
                        responseOnlineClassLinkBO.responseMessage = "Record not exist in database";
                    }
                }
                else
                {
                    responseOnlineClassLinkBO.responseCode = "0";
                    responseOnlineClassLinkBO.RecordCount = 0;
                    responseOnlineClassLinkBO.responseObject = null;
                    responseOnlineClassLinkBO.responseMessage = "Database exception";
                }
            }
            catch (Exception ex)
            {
                // Exceptions give code "0" with the exception message and RecordCount 0.
                responseOnlineClassLinkBO.responseCode = "0";
                responseOnlineClassLinkBO.responseMessage = ex.Message;
                responseOnlineClassLinkBO.RecordCount = 0;

            }
            return responseOnlineClassLinkBO;
        }
    }
}
