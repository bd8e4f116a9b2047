/*
 * Turns timetable requests into stored-procedure calls and maps what comes back into response
 * objects. Each method reads the connection string from the application's "Setting" hashtable and
 * sets its input parameters, most of them chosen by the request's Action compared in lower case.
 * It adds the @Rcode and @Rmessage output parameters, runs one procedure into a DataSet, and
 * copies the output values and the rows of Tables[0] into the response. Rows are wrapped in a
 * one-element list of the business object under responseObject, with RecordCount set to the row
 * count; an empty first table gives a null responseObject and a RecordCount of 0. Any exception,
 * such as a badly formatted date or a DBNull in an integer column, is caught and reported as
 * response code "0" with the exception text. Two methods return the first table as one JSON string
 * instead of typed rows.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.TimeTable.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;

namespace BusinessLayer.TimeTable.API
{
    /// <summary>
    /// One shared instance serves every caller through _getInstance; each call builds its own
    /// result lists, so the list properties below hold no call's rows.
    /// </summary>
    public class TimeTable
    {
        /// <summary>
        /// Static, so every caller of _getInstance gets the one object stored here once it has been
        /// created.
        /// </summary>
        static TimeTable timetable;

        /// <summary>
        /// Creates the instance lazily on the first read and returns that same object on every
        /// later read. Each method builds its executor, parameters and dataset as locals; the only
        /// instance data are the list properties.
        /// </summary>
        public static TimeTable _getInstance
        {
            get
            {
                if (timetable == null)
                {
                    timetable = new TimeTable();
                }
                return timetable;
            }
        }

        /// <summary>
        /// Not filled: each AddUpdateLecture call builds its own list. Readers should use the list
        /// inside responseObject rather than this property.
        /// </summary>
        public List<LectureList> objlectureList { get; set; } = null;

        /// <summary>
        /// Not assigned by ClassNotAvail, which builds a local list of the same name; the rows are
        /// found on the TimeTableBO inside responseObject.
        /// </summary>
        public List<ClassNotAvailList> objClassNotAvailList { get; set; } = null;
        public ResponseTimeTableBO AddUpdateLecture(TimeTableBO objTimetableBO)
        {
            // Created outside the try so the catch can still fill it and the method can return it;
            // on failure it carries code "0" and the exception message.
            ResponseTimeTableBO objResponse = new ResponseTimeTableBO();
            // Everything that can fail, from reading the settings to mapping rows, sits inside
            // this try, so errors reach the caller only through responseCode and responseMessage.
            try
            {
                Hashtable htDataSetColumsName = new Hashtable();
                // Reads the connection string from the Hashtable stored under
                // Application["Setting"]. This needs a live HttpContext; outside a web request
                // HttpContext.Current is null, and the resulting exception is caught below, giving
                // code "0".
                CommandExecutor _mObj_CE = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dataset = new DataSet();
                // Names handed to ExecuteDataSet for the result tables; the mapping below reads
                // only Tables[0].
                string[] datasetTable = { "Student Master", "Subject Master" };
                SpParameters collPara = new SpParameters(RdbmsType.SqlServer);

                // The Action string is sent unchanged while the branches compare a lower-cased
                // copy, so "New" and "new" choose the same parameters but reach the procedure with
                // their own casing. A null Action throws at ToLower and ends in the catch.
                collPara.Add("@Action", DbType.String, objTimetableBO.Action, ParameterDirection.Input);
                if (objTimetableBO.Action.ToLower() == "new")
                {
                    collPara.Add("@BranchId", DbType.Int32, objTimetableBO.BranchId, ParameterDirection.Input);
                    collPara.Add("@lectureNo", DbType.Int32, objTimetableBO.lectureNo, ParameterDirection.Input);
                    collPara.Add("@lectureTime", DbType.String, objTimetableBO.lectureTime, ParameterDirection.Input);
                    collPara.Add("@CreatedBy", DbType.Int32, objTimetableBO.CreatedBy, ParameterDirection.Input);
                    collPara.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    // UpdatedBy is null on insert; the creator goes in CreatedBy, and the IP
                    // address comes from CommonMethods.GetIPAddress.
                    collPara.Add("@UpdatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objTimetableBO.Action.ToLower() == "get")
                {
                    // For a listing only the branch carries a value; the other inputs go as
                    // DBNull, so the procedure receives the same six parameter names as for "new".
                    collPara.Add("@lectureNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    collPara.Add("@BranchId", DbType.Int32, objTimetableBO.BranchId, ParameterDirection.Input);
                    collPara.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    collPara.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    collPara.Add("@lectureTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    collPara.Add("@UpdatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }

                // Output parameters for the procedure's status: @Rcode as a 16-bit integer and
                // @Rmessage as text. They are read back after execution and stored as strings in
                // responseCode and responseMessage.
                collPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                collPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Runs the procedure and fills dataset; the output values are read only after this
                // call returns.
                _mObj_CE.ExecuteDataSet(CommandType.StoredProcedure, "Timetable.AddUpdateLecture", dataset, datasetTable, collPara);

                // returning response code, response message inserted after execution of sp

                string strresponseCode = Convert.ToString(collPara.GetOutputParamValue("@Rcode"));
                string strresponseMessage = Convert.ToString(collPara.GetOutputParamValue("@Rmessage"));

                // assigning method return values into response Bo
                objResponse.responseMessage = strresponseMessage;
                // The status is copied before the rows are examined, so it reaches the caller even
                // when no rows come back.
                objResponse.responseCode = strresponseCode;

                //List is created for fetching records.
                List<LectureList> objlectureList = new List<LectureList>();

                // If the procedure returns no result set and Tables[0] is absent, indexing it
                // throws and the catch reports code "0".
                if (dataset != null)
                {
                    //Add Records In objlectureList List. 
                    if (dataset.Tables[0].Rows.Count > 0)
                    {
                        // Each row becomes one LectureList and needs the columns Branchid, lectNo
                        // and lectureTime. A DBNull in either integer column makes Convert.ToInt32
                        // throw, which ends in the catch and returns no partial list.
                        foreach (DataRow values in dataset.Tables[0].Rows)
                        {
                            objlectureList.Add(new LectureList()
                            {
                                BranchId = Convert.ToInt32(values["Branchid"]),
                                lectureNo = Convert.ToInt32(values["lectNo"]),
                                lectureTime = Convert.ToString(values["lectureTime"]),

                            });
                        }
                        // The list is wrapped in a single TimeTableBO inside a one-element list,
                        // so callers find the rows at responseObject[0].lectureList. For example,
                        // three returned rows give RecordCount 3 and a lectureList of three items.
                        List<TimeTableBO> objTimeTable = new List<TimeTableBO>();
                        objTimeTable.Add(new TimeTableBO()
                        {
                            lectureList = objlectureList
                        });
                        objResponse.responseCode = strresponseCode;
                        objResponse.RecordCount = dataset.Tables[0].Rows.Count;
                        objResponse.responseObject = objTimeTable;
                    }
                    else
                    {
                        // No rows: responseObject is null rather than an empty list and
                        // RecordCount is 0, while the procedure's code and message are still
                        // passed on.
                        objResponse.responseObject = null;
                        objResponse.responseCode = strresponseCode;
                        objResponse.RecordCount = 0;
                        objResponse.responseMessage = strresponseMessage;
                    }
                }
            }
            catch (Exception ex)
            {
                // The code is overwritten with "0" and the message with the exception text;
                // responseObject and RecordCount are not touched here.
                StackTrace objStackTrace = new StackTrace();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }
            // No exception leaves this method; the caller must check responseCode and
            // responseMessage.
            return objResponse;
        }
        /// <summary>
        /// GetClasswiseTimeTable and GetTeacherwiseTimeTable assign a fresh empty list here on
        /// every call and never add to it. Because the instance is shared, that assignment is
        /// visible to every caller. The other methods declare locals with this name that hide it.
        /// </summary>
        public List<ManageAllocationWork> objManageAllocationWorkList { get; set; } = null;
        /// <summary>
        /// Not set by lectNotAvail, whose local list of the same name hides it; the rows are under
        /// responseObject[0].LectNotAvailList.
        /// </summary>
        public List<LectNotAvailList> objLectNotAvailList { get; set; } = null;
        /// <summary>
        /// Lists, deletes, updates or adds allocation records through
        /// [Timetable].[Sp_manageallocation]. Every handled Action sends the same eleven input
        /// names: "get" and "delete" fill branch, class, subject and section and leave the rest
        /// null. "update" and "new" also send teacher, Counting, IsSaturday, isClassTeacher,
        /// creator and IP address; "update" passes AutoId, while "new" passes null.
        /// </summary>
        public ResponseManageAllocation GetUpdateManageAllocation(ManageAllocationBO objManageAllocation)
        {
            ResponseManageAllocation objResponse = new ResponseManageAllocation();
            try
            {
                Hashtable htDataSetColumsName = new Hashtable();
                CommandExecutor _mObj_CE = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dataset = new DataSet();
                string[] datasetTable = { "Student Master", "Subject Master" };
                SpParameters collPara = new SpParameters(RdbmsType.SqlServer);

                collPara.Add("@Action", DbType.String, objManageAllocation.Action, ParameterDirection.Input);
                // Lower-casing both comparisons lets "GET" or "Delete" reach this shared block.
                if (objManageAllocation.Action.ToLower() == "get" || objManageAllocation.Action.ToLower() == "delete")
                {
                    collPara.Add("@BranchId", DbType.Int32, objManageAllocation.BranchId, ParameterDirection.Input);
                    collPara.Add("@ClassId", DbType.Int32, objManageAllocation.ClassId, ParameterDirection.Input);
                    collPara.Add("@SubjectId", DbType.Int32, objManageAllocation.SubjectId, ParameterDirection.Input);
                    collPara.Add("@SectionId", DbType.Int32, objManageAllocation.SectionId, ParameterDirection.Input);
                    // A listing sends AutoId as null, while a delete passes the AutoId of the
                    // record it targets.
                    if (objManageAllocation.Action.ToLower() == "get")
                    {
                        collPara.Add("@AutoId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        collPara.Add("@AutoId", DbType.Int32, objManageAllocation.AutoId, ParameterDirection.Input);
                    }
                    // The allocation details are not needed to list or delete, so they go as
                    // DBNull.
                    collPara.Add("@TeacherId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    collPara.Add("@Counting", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    collPara.Add("@IsSaturday", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    collPara.Add("@isClassTeacher", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    collPara.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    collPara.Add("@IpAddress", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objManageAllocation.Action.ToLower() == "update")
                {
                    // Update passes the AutoId of the record together with every new value; the IP
                    // address again comes from CommonMethods.GetIPAddress.
                    collPara.Add("@AutoId", DbType.Int32, objManageAllocation.AutoId, ParameterDirection.Input);
                    collPara.Add("@BranchId", DbType.Int32, objManageAllocation.BranchId, ParameterDirection.Input);
                    collPara.Add("@ClassId", DbType.Int32, objManageAllocation.ClassId, ParameterDirection.Input);
                    collPara.Add("@SubjectId", DbType.Int32, objManageAllocation.SubjectId, ParameterDirection.Input);
                    collPara.Add("@SectionId", DbType.Int32, objManageAllocation.SectionId, ParameterDirection.Input);
                    collPara.Add("@TeacherId", DbType.Int32, objManageAllocation.TeacherId, ParameterDirection.Input);
                    collPara.Add("@Counting", DbType.Int32, objManageAllocation.Counting, ParameterDirection.Input);
                    collPara.Add("@IsSaturday", DbType.Int32, objManageAllocation.IsSaturday, ParameterDirection.Input);
                    collPara.Add("@isClassTeacher", DbType.Int32, objManageAllocation.isClassTeacher, ParameterDirection.Input);
                    collPara.Add("@CreatedBy", DbType.Int32, objManageAllocation.CreatedBy, ParameterDirection.Input);
                    collPara.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objManageAllocation.Action.ToLower() == "new")
                {
                    collPara.Add("@BranchId", DbType.Int32, objManageAllocation.BranchId, ParameterDirection.Input);
                    collPara.Add("@ClassId", DbType.Int32, objManageAllocation.ClassId, ParameterDirection.Input);
                    collPara.Add("@SubjectId", DbType.Int32, objManageAllocation.SubjectId, ParameterDirection.Input);
                    collPara.Add("@SectionId", DbType.Int32, objManageAllocation.SectionId, ParameterDirection.Input);
                    // A new record has no AutoId yet, so it is sent as null.
                    collPara.Add("@AutoId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    collPara.Add("@TeacherId", DbType.Int32, objManageAllocation.TeacherId, ParameterDirection.Input);
                    collPara.Add("@Counting", DbType.Int32, objManageAllocation.Counting, ParameterDirection.Input);
                    collPara.Add("@IsSaturday", DbType.Int32, objManageAllocation.IsSaturday, ParameterDirection.Input);
                    collPara.Add("@isClassTeacher", DbType.Int32, objManageAllocation.isClassTeacher, ParameterDirection.Input);
                    collPara.Add("@CreatedBy", DbType.Int32, objManageAllocation.CreatedBy, ParameterDirection.Input);
                    collPara.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                // Added whatever the Action, so the response always gets the procedure's status
                // fields read back.
                collPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                collPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // For every handled Action the rows come back in one shape and are mapped the same
                // way below.
                _mObj_CE.ExecuteDataSet(CommandType.StoredProcedure, "[Timetable].[Sp_manageallocation]", dataset, datasetTable, collPara);

                // returning response code, response message inserted after execution of sp

                string strresponseCode = Convert.ToString(collPara.GetOutputParamValue("@Rcode"));
                string strresponseMessage = Convert.ToString(collPara.GetOutputParamValue("@Rmessage"));

                // assigning method return values into response Bo
                objResponse.responseMessage = strresponseMessage;
                objResponse.responseCode = strresponseCode;

                //List is created for fetching records.
                List<ManageAllocationWork> objManageAllocationWorkList = new List<ManageAllocationWork>();

                if (dataset != null)
                {
                    //Add Records In objManageAllocationWorkList List. 
                    if (dataset.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow values in dataset.Tables[0].Rows)
                        {
                            // Each row becomes a ManageAllocationWork built from fifteen columns.
                            // The five name columns go through Convert.ToString, while the ten id
                            // and flag columns go through Convert.ToInt32, which throws on DBNull.
                            // ClassName is read from the ClassMasterName column here, while the
                            // other mappings in this class read a ClassName column.
                            objManageAllocationWorkList.Add(new ManageAllocationWork()
                            {
                                AutoId = Convert.ToInt32(values["AutoId"]),
                                BranchId = Convert.ToInt32(values["BranchId"]),
                                ClassId = Convert.ToInt32(values["ClassId"]),
                                SubjectId = Convert.ToInt32(values["SubjectId"]),
                                SectionId = Convert.ToInt32(values["SectionId"]),
                                Counting = Convert.ToInt32(values["Counting"]),
                                IsSaturday = Convert.ToInt32(values["IsSaturday"]),
                                isClassTeacher = Convert.ToInt32(values["isClassTeacher"]),
                                BranchName = Convert.ToString(values["BranchName"]),
                                ClassName = Convert.ToString(values["ClassMasterName"]),
                                SectionName = Convert.ToString(values["SectionName"]),
                                SubjectName = Convert.ToString(values["SubjectName"]),
                                StaffName = Convert.ToString(values["StaffName"]),
                                StaffId = Convert.ToInt32(values["StaffId"]),
                                StaffCategoryId = Convert.ToInt32(values["StaffCategoryId"]),

                            });
                        }
                        // Rows go under responseObject[0].ManageAllocationWorkList, and
                        // RecordCount equals the number of rows read.
                        List<ManageAllocationBO> objManageAllocationBO = new List<ManageAllocationBO>();
                        objManageAllocationBO.Add(new ManageAllocationBO()
                        {
                            ManageAllocationWorkList = objManageAllocationWorkList
                        });
                        objResponse.responseCode = strresponseCode;
                        objResponse.RecordCount = dataset.Tables[0].Rows.Count;
                        objResponse.responseObject = objManageAllocationBO;
                    }
                    else
                    {
                        // An empty first table gives a null responseObject and RecordCount 0, with
                        // the procedure's own code and message.
                        objResponse.responseObject = null;
                        objResponse.responseCode = strresponseCode;
                        objResponse.RecordCount = 0;
                        objResponse.responseMessage = strresponseMessage;
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }

        public ResponseManageAllocation ManageTimeTableMaster(ManageAllocationBO objManageTimeTableMaster)
        {
            ResponseManageAllocation objResponse = new ResponseManageAllocation();
            try
            {
                Hashtable htDataSetColumsName = new Hashtable();
                CommandExecutor _mObj_CE = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dataset = new DataSet();
                string[] datasetTable = { "Student Master", "Subject Master" };
                SpParameters collPara = new SpParameters(RdbmsType.SqlServer);

                collPara.Add("@Action", DbType.String, objManageTimeTableMaster.Action, ParameterDirection.Input);
                // Every branch below adds the same ten named inputs and differs only in which of
                // them are DBNull.
                if (objManageTimeTableMaster.Action.ToLower() == "get")
                {
                    collPara.Add("@BranchId", DbType.Int32, objManageTimeTableMaster.BranchId, ParameterDirection.Input);
                    collPara.Add("@ClassId", DbType.Int32, objManageTimeTableMaster.ClassId, ParameterDirection.Input);
                    collPara.Add("@SubjectId", DbType.Int32, objManageTimeTableMaster.SubjectId, ParameterDirection.Input);
                    collPara.Add("@SectionId", DbType.Int32, objManageTimeTableMaster.SectionId, ParameterDirection.Input);
                    // A listing sends branch, class, subject, section, staff category, teacher,
                    // lecture and Lstatus, with AutoId and Tday null.
                    collPara.Add("@AutoId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    collPara.Add("@StaffCategoryId", DbType.Int32, objManageTimeTableMaster.StaffCategoryId, ParameterDirection.Input);
                    collPara.Add("@Tday", DbType.String, DBNull.Value, ParameterDirection.Input);
                    collPara.Add("@TeacherId", DbType.Int32, objManageTimeTableMaster.TeacherId, ParameterDirection.Input);
                    collPara.Add("@Lecture", DbType.Int32, objManageTimeTableMaster.Lecture, ParameterDirection.Input);
                    collPara.Add("@Lstatus", DbType.String, objManageTimeTableMaster.Lstatus, ParameterDirection.Input);
                }
                else if (objManageTimeTableMaster.Action.ToLower() == "update")
                {
                    // Update sends every value except StaffCategoryId, which goes as DBNull, and
                    // passes the entry's AutoId.
                    collPara.Add("@BranchId", DbType.Int32, objManageTimeTableMaster.BranchId, ParameterDirection.Input);
                    collPara.Add("@ClassId", DbType.Int32, objManageTimeTableMaster.ClassId, ParameterDirection.Input);
                    collPara.Add("@SubjectId", DbType.Int32, objManageTimeTableMaster.SubjectId, ParameterDirection.Input);
                    collPara.Add("@SectionId", DbType.Int32, objManageTimeTableMaster.SectionId, ParameterDirection.Input);
                    collPara.Add("@AutoId", DbType.Int32, objManageTimeTableMaster.AutoId, ParameterDirection.Input);
                    collPara.Add("@StaffCategoryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    collPara.Add("@Tday", DbType.String, objManageTimeTableMaster.Tday, ParameterDirection.Input);
                    collPara.Add("@TeacherId", DbType.Int32, objManageTimeTableMaster.TeacherId, ParameterDirection.Input);
                    collPara.Add("@Lecture", DbType.Int32, objManageTimeTableMaster.Lecture, ParameterDirection.Input);
                    collPara.Add("@Lstatus", DbType.String, objManageTimeTableMaster.Lstatus, ParameterDirection.Input);
                }
                else if (objManageTimeTableMaster.Action.ToLower() == "delete")
                {
                    // Delete leaves class, subject, section, day, lecture and status null; only
                    // branch, AutoId, staff category and teacher carry values.
                    collPara.Add("@BranchId", DbType.Int32, objManageTimeTableMaster.BranchId, ParameterDirection.Input);
                    collPara.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    collPara.Add("@SubjectId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    collPara.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    collPara.Add("@AutoId", DbType.Int32, objManageTimeTableMaster.AutoId, ParameterDirection.Input);
                    collPara.Add("@StaffCategoryId", DbType.Int32, objManageTimeTableMaster.StaffCategoryId, ParameterDirection.Input);
                    collPara.Add("@Tday", DbType.String, DBNull.Value, ParameterDirection.Input);
                    collPara.Add("@TeacherId", DbType.Int32, objManageTimeTableMaster.TeacherId, ParameterDirection.Input);
                    collPara.Add("@Lecture", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    collPara.Add("@Lstatus", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objManageTimeTableMaster.Action.ToLower() == "new")
                {
                    collPara.Add("@BranchId", DbType.Int32, objManageTimeTableMaster.BranchId, ParameterDirection.Input);
                    collPara.Add("@ClassId", DbType.Int32, objManageTimeTableMaster.ClassId, ParameterDirection.Input);
                    collPara.Add("@SubjectId", DbType.Int32, objManageTimeTableMaster.SubjectId, ParameterDirection.Input);
                    collPara.Add("@SectionId", DbType.Int32, objManageTimeTableMaster.SectionId, ParameterDirection.Input);
                    // A new entry has no AutoId yet and StaffCategoryId is not sent, so both are
                    // DBNull.
                    collPara.Add("@AutoId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    collPara.Add("@StaffCategoryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    collPara.Add("@Tday", DbType.String, objManageTimeTableMaster.Tday, ParameterDirection.Input);
                    collPara.Add("@TeacherId", DbType.Int32, objManageTimeTableMaster.TeacherId, ParameterDirection.Input);
                    collPara.Add("@Lecture", DbType.Int32, objManageTimeTableMaster.Lecture, ParameterDirection.Input);
                    collPara.Add("@Lstatus", DbType.String, objManageTimeTableMaster.Lstatus, ParameterDirection.Input);
                }
                collPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                collPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                _mObj_CE.ExecuteDataSet(CommandType.StoredProcedure, "[Timetable].[Sp_ManageTimeTableMaster]", dataset, datasetTable, collPara);

                // returning response code, response message inserted after execution of sp

                string strresponseCode = Convert.ToString(collPara.GetOutputParamValue("@Rcode"));
                string strresponseMessage = Convert.ToString(collPara.GetOutputParamValue("@Rmessage"));

                // assigning method return values into response Bo
                objResponse.responseMessage = strresponseMessage;
                objResponse.responseCode = strresponseCode;

                //List is created for fetching records.
                List<ManageAllocationWork> objManageAllocationWorkList = new List<ManageAllocationWork>();

                if (dataset != null)
                {
                    //Add Records In objManageAllocationWorkList List. 
                    if (dataset.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow values in dataset.Tables[0].Rows)
                        {
                            // This mapping reads Tday, TeacherId, Lecture and Lstatus, reads
                            // ClassName from a column of that name, and does not assign Counting,
                            // IsSaturday, isClassTeacher or StaffId. The eight integer columns go
                            // through Convert.ToInt32, so a DBNull in any of them throws and ends
                            // in the catch.
                            objManageAllocationWorkList.Add(new ManageAllocationWork()
                            {
                                BranchId = Convert.ToInt32(values["BranchId"]),
                                BranchName = Convert.ToString(values["BranchName"]),
                                ClassId = Convert.ToInt32(values["ClassId"]),
                                ClassName = Convert.ToString(values["ClassName"]),
                                SubjectId = Convert.ToInt32(values["SubjectId"]),
                                SubjectName = Convert.ToString(values["SubjectName"]),
                                SectionId = Convert.ToInt32(values["SectionId"]),
                                SectionName = Convert.ToString(values["SectionName"]),
                                AutoId = Convert.ToInt32(values["AutoId"]),
                                Tday = Convert.ToString(values["Tday"]),
                                TeacherId = Convert.ToInt32(values["TeacherId"]),
                                StaffName = Convert.ToString(values["StaffName"]),
                                Lecture = Convert.ToInt32(values["Lecture"]),
                                Lstatus = Convert.ToString(values["Lstatus"]),
                                StaffCategoryId = Convert.ToInt32(values["StaffCategoryId"]),
                            });
                        }
                        // Same wrapping as the allocation call: rows go under
                        // responseObject[0].ManageAllocationWorkList, with RecordCount set to the
                        // row count.
                        List<ManageAllocationBO> objManageAllocationBO = new List<ManageAllocationBO>();
                        objManageAllocationBO.Add(new ManageAllocationBO()
                        {
                            ManageAllocationWorkList = objManageAllocationWorkList
                        });
                        objResponse.responseCode = strresponseCode;
                        objResponse.RecordCount = dataset.Tables[0].Rows.Count;
                        objResponse.responseObject = objManageAllocationBO;
                    }
                    else
                    {
                        objResponse.responseObject = null;
                        objResponse.responseCode = strresponseCode;
                        objResponse.RecordCount = 0;
                        objResponse.responseMessage = strresponseMessage;
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }

        public ResponseManageAllocation lectNotAvail(ManageAllocationBO objManageTimeTableMaster)
        {
            ResponseManageAllocation objResponse = new ResponseManageAllocation();
            try
            {
                // Both columns are added by name only, so they are string columns. A table-valued
                // parameter is matched by column position, so RowId must stay first and LectNo
                // second.
                var table = new DataTable();
                table.Columns.Add("RowId");
                table.Columns.Add("LectNo");
                int i = 1;

                // RowId numbers the items from 1 in list order: items with LectNo 4, 6 and 7 give
                // the rows (1,4), (2,6) and (3,7). A null LectNotAvailList throws here before the
                // procedure runs; an empty list sends an empty table.
                foreach (var item in objManageTimeTableMaster.LectNotAvailList)
                {
                    table.Rows.Add(i, item.LectNo);
                    i++;
                }
                // The table is finished before the executor and parameters are set up, so a bad
                // list fails before any procedure call.
                Hashtable htDataSetColumsName = new Hashtable();
                CommandExecutor _mObj_CE = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dataset = new DataSet();
                string[] datasetTable = { "Teacher's Lecture List" };
                SpParameters collPara = new SpParameters(RdbmsType.SqlServer);

                collPara.Add("@Action", DbType.String, objManageTimeTableMaster.Action, ParameterDirection.Input);
                if (objManageTimeTableMaster.Action.ToLower() == "get")
                {
                    collPara.Add("@BranchId", DbType.Int32, objManageTimeTableMaster.BranchId, ParameterDirection.Input);
                    // The staff member's id is read from StaffId but sent under the name
                    // @TeacherId, in every branch.
                    collPara.Add("@TeacherId", DbType.Int32, objManageTimeTableMaster.StaffId, ParameterDirection.Input);
                    collPara.Add("@Date", DbType.String, DBNull.Value, ParameterDirection.Input);
                    collPara.Add("@FromDate", DbType.Date, DBNull.Value, ParameterDirection.Input);
                    collPara.Add("@ToDate", DbType.Date, DBNull.Value, ParameterDirection.Input);

                    // AddSQL takes a SqlDbType, and Structured marks the DataTable as a
                    // table-valued parameter, which the DbType overload used for the other inputs
                    // does not offer. The same table is passed in all three branches.
                    collPara.AddSQL("@tvp", SqlDbType.Structured, table, ParameterDirection.Input);
                }
                else if (objManageTimeTableMaster.Action.ToLower() == "delete")
                {
                    collPara.Add("@BranchId", DbType.Int32, objManageTimeTableMaster.BranchId, ParameterDirection.Input);
                    collPara.Add("@TeacherId", DbType.Int32, objManageTimeTableMaster.StaffId, ParameterDirection.Input);
                    // Delete sends Date as the unparsed string from the request and no range; the
                    // other actions send Date as null.
                    collPara.Add("@Date", DbType.String, objManageTimeTableMaster.Date, ParameterDirection.Input);
                    collPara.Add("@FromDate", DbType.Date, DBNull.Value, ParameterDirection.Input);
                    collPara.Add("@ToDate", DbType.Date, DBNull.Value, ParameterDirection.Input);

                    collPara.AddSQL("@tvp", SqlDbType.Structured, table, ParameterDirection.Input);
                }
                else if (objManageTimeTableMaster.Action.ToLower() == "insert")
                {
                    // Insert sends a date range instead of a single Date, with both ends parsed
                    // first.
                    collPara.Add("@BranchId", DbType.Int32, objManageTimeTableMaster.BranchId, ParameterDirection.Input);
                    collPara.Add("@TeacherId", DbType.Int32, objManageTimeTableMaster.StaffId, ParameterDirection.Input);
                    collPara.Add("@Date", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // Both range ends must be written as a two-digit month, a two-digit day and a
                    // four-digit year separated by slashes. A one-digit month without a leading
                    // zero, or a null value, makes ParseExact throw before the procedure runs, and
                    // the catch returns code "0".
                    DateTime fromdate = DateTime.ParseExact(objManageTimeTableMaster.Fromdate, "MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime todate = DateTime.ParseExact(objManageTimeTableMaster.Todate, "MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    // DbType.Date carries only the date part of each parsed value.
                    collPara.Add("@FromDate", DbType.Date, fromdate, ParameterDirection.Input);
                    collPara.Add("@ToDate", DbType.Date, todate, ParameterDirection.Input);

                    collPara.AddSQL("@tvp", SqlDbType.Structured, table, ParameterDirection.Input);
                }
                
                collPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                collPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                _mObj_CE.ExecuteDataSet(CommandType.StoredProcedure, "timetable.Sp_insertUpdateTbNotAvail", dataset, datasetTable, collPara);

                // returning response code, response message inserted after execution of sp

                string strresponseCode = Convert.ToString(collPara.GetOutputParamValue("@Rcode"));
                string strresponseMessage = Convert.ToString(collPara.GetOutputParamValue("@Rmessage"));

                // assigning method return values into response Bo
                objResponse.responseMessage = strresponseMessage;
                objResponse.responseCode = strresponseCode;

                //List is created for fetching records.
                List<LectNotAvailList> objLectNotAvailList = new List<LectNotAvailList>();

                if (dataset != null)
                {
                    //Add Records In objLectNotAvailList List. 
                    if (dataset.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow values in dataset.Tables[0].Rows)
                        {
                            // Each row becomes a LectNotAvailList. Date and LectureNo are kept as
                            // the strings returned, and BranchId, StaffId and StaffCategoryId must
                            // not be DBNull.
                            objLectNotAvailList.Add(new LectNotAvailList()
                            {
                                BranchId = Convert.ToInt32(values["BranchId"]),
                                StaffName = Convert.ToString(values["StaffName"]),
                                StaffId = Convert.ToInt32(values["StaffId"]),
                                StaffCategoryId = Convert.ToInt32(values["StaffCategoryId"]),
                                Date = Convert.ToString(values["Date"]),
                                LectureNo = Convert.ToString(values["LectureNo"]),
                                DesignationName= Convert.ToString(values["DesignationName"])
                            });
                        }
                        // Rows are placed on responseObject[0].LectNotAvailList of a single
                        // ManageAllocationBO.
                        List<ManageAllocationBO> objManageAllocationBO = new List<ManageAllocationBO>();
                        objManageAllocationBO.Add(new ManageAllocationBO()
                        {
                            LectNotAvailList = objLectNotAvailList
                        });
                        objResponse.responseCode = strresponseCode;
                        objResponse.RecordCount = dataset.Tables[0].Rows.Count;
                        objResponse.responseObject = objManageAllocationBO;
                    }
                    else
                    {
                        objResponse.responseObject = null;
                        objResponse.responseCode = strresponseCode;
                        objResponse.RecordCount = 0;
                        objResponse.responseMessage = strresponseMessage;
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
        public ResponseTimeTableBO ClassNotAvail(TimeTableBO objTimetableBO)
        {
            ResponseTimeTableBO objResponse = new ResponseTimeTableBO();
            try
            {
                // The Columns = { ... } initializer calls Columns.Add once per name, giving two
                // string columns in the order LectNo then SectionId, and that order must match the
                // procedure's table type. Unlike lectNotAvail, there is no row-number column.
                var table = new DataTable
                {
                    Columns = { "LectNo", "SectionId" }
                };
                // An item with LectNo 3 and SectionId 12 becomes the row (3, 12). A null
                // ClassNotAvailList throws before the procedure runs; an empty one sends an empty
                // table.
                foreach (var item in objTimetableBO.ClassNotAvailList)
                {
                    table.Rows.Add(item.LectNo, item.SectionId);
                }
                Hashtable htDataSetColumsName = new Hashtable();
                CommandExecutor _mObj_CE = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dataset = new DataSet();
                string[] datasetTable = { "Teacher's Lecture List" };
                SpParameters collPara = new SpParameters(RdbmsType.SqlServer);

                collPara.Add("@Action", DbType.String, objTimetableBO.Action, ParameterDirection.Input);
                if (objTimetableBO.Action.ToLower() == "insert")
                {
                    collPara.Add("@BranchId", DbType.Int32, objTimetableBO.BranchId, ParameterDirection.Input);
                    collPara.Add("@ClassId", DbType.Int32, objTimetableBO.ClassId, ParameterDirection.Input);
                    // On insert the single @SectionId is null, and each table row carries its own
                    // SectionId.
                    collPara.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    // Date must match MM/dd/yyyy exactly; the delete branch repeats the same
                    // parse, and a mismatch throws before the procedure runs.
                    DateTime ndate = DateTime.ParseExact(objTimetableBO.Date, "MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    collPara.Add("@Date", DbType.Date, ndate, ParameterDirection.Input);
                    collPara.Add("@CreatedBy", DbType.Int32, objTimetableBO.CreatedBy, ParameterDirection.Input);
                    collPara.AddSQL("@tvp", SqlDbType.Structured, table, ParameterDirection.Input);
                }
                else if (objTimetableBO.Action.ToLower() == "delete")
                {
                    collPara.Add("@BranchId", DbType.Int32, objTimetableBO.BranchId, ParameterDirection.Input);
                    collPara.Add("@ClassId", DbType.Int32, objTimetableBO.ClassId, ParameterDirection.Input);
                    // Delete passes one SectionId directly and still sends the table built from
                    // the list.
                    collPara.Add("@SectionId", DbType.Int32, objTimetableBO.SectionId, ParameterDirection.Input);
                    DateTime ndate = DateTime.ParseExact(objTimetableBO.Date, "MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    collPara.Add("@Date", DbType.Date, ndate, ParameterDirection.Input);
                    collPara.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    collPara.AddSQL("@tvp", SqlDbType.Structured, table, ParameterDirection.Input);
                }
                else if (objTimetableBO.Action.ToLower() == "get")
                {
                    // A listing sends no date, section or creator; the table is passed here too,
                    // empty if the list was empty.
                    collPara.Add("@BranchId", DbType.Int32, objTimetableBO.BranchId, ParameterDirection.Input);
                    collPara.Add("@ClassId", DbType.Int32, objTimetableBO.ClassId, ParameterDirection.Input);
                    collPara.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    collPara.Add("@Date", DbType.Date, DBNull.Value, ParameterDirection.Input);
                    collPara.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    collPara.AddSQL("@tvp", SqlDbType.Structured, table, ParameterDirection.Input);
                }

                collPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                collPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                _mObj_CE.ExecuteDataSet(CommandType.StoredProcedure, "TimeTable.sp_insertUpdateTbClassNotAvail", dataset, datasetTable, collPara);

                // returning response code, response message inserted after execution of sp

                string strresponseCode = Convert.ToString(collPara.GetOutputParamValue("@Rcode"));
                string strresponseMessage = Convert.ToString(collPara.GetOutputParamValue("@Rmessage"));

                // assigning method return values into response Bo
                objResponse.responseMessage = strresponseMessage;
                objResponse.responseCode = strresponseCode;

                //List is created for fetching records.
                List<ClassNotAvailList> objClassNotAvailList = new List<ClassNotAvailList>();

                if (dataset != null)
                {
                    //Add Records In objClassNotAvailList List. 
                    if (dataset.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow values in dataset.Tables[0].Rows)
                        {
                            // Each row becomes a ClassNotAvailList. Date and LectureNo stay
                            // strings as returned, while BranchId, ClassId and SectionId go
                            // through Convert.ToInt32, which throws on DBNull.
                            objClassNotAvailList.Add(new ClassNotAvailList()
                            {
                                Date = Convert.ToString(values["Date"]),
                                BranchId = Convert.ToInt32(values["BranchId"]),
                                ClassName = Convert.ToString(values["ClassName"]),
                                ClassId = Convert.ToInt32(values["ClassId"]),
                                SectionName = Convert.ToString(values["SectionName"]),
                                SectionId = Convert.ToInt32(values["SectionId"]),
                                LectureNo = Convert.ToString(values["LectureNo"])
                            });
                        }
                        // Rows are placed on responseObject[0].ClassNotAvailList of a single
                        // TimeTableBO.
                        List<TimeTableBO> objTimeTable = new List<TimeTableBO>();
                        objTimeTable.Add(new TimeTableBO()
                        {
                            ClassNotAvailList = objClassNotAvailList
                        });
                        objResponse.responseCode = strresponseCode;
                        objResponse.RecordCount = dataset.Tables[0].Rows.Count;
                        objResponse.responseObject = objTimeTable;
                    }
                    else
                    {
                        objResponse.responseObject = null;
                        objResponse.responseCode = strresponseCode;
                        objResponse.RecordCount = 0;
                        objResponse.responseMessage = strresponseMessage;
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
        public ResponseManageAllocation ManageLectureDetails(ManageAllocationBO objManageLectureDetails)
        {
            ResponseManageAllocation objResponse = new ResponseManageAllocation();
            try
            {
                Hashtable htDataSetColumsName = new Hashtable();
                CommandExecutor _mObj_CE = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dataset = new DataSet();
                string[] datasetTable = { "[Timetable].[LectureMaster]" };
                SpParameters collPara = new SpParameters(RdbmsType.SqlServer);

                collPara.Add("@Action", DbType.String, objManageLectureDetails.Action, ParameterDirection.Input);
                if (objManageLectureDetails.Action.ToLower() == "get")
                {
                    collPara.Add("@BranchId", DbType.Int32, objManageLectureDetails.BranchId, ParameterDirection.Input);
                }

                // Added whatever the Action, so the procedure's code and message are always read
                // back.
                collPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                collPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                _mObj_CE.ExecuteDataSet(CommandType.StoredProcedure, "[Timetable].[LectureDetails]", dataset, datasetTable, collPara);

                // returning response code, response message inserted after execution of sp

                string strresponseCode = Convert.ToString(collPara.GetOutputParamValue("@Rcode"));
                string strresponseMessage = Convert.ToString(collPara.GetOutputParamValue("@Rmessage"));

                // assigning method return values into response Bo
                objResponse.responseMessage = strresponseMessage;
                objResponse.responseCode = strresponseCode;

                //List is created for fetching records.
                List<ManageAllocationWork> objManageAllocationWorkList = new List<ManageAllocationWork>();

                if (dataset != null)
                {
                    //Add Records In objManageAllocationWorkList List. 
                    if (dataset.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow values in dataset.Tables[0].Rows)
                        {
                            // The other ManageAllocationWork members are not assigned here; a
                            // DBNull in BranchId, LectureId or lectNo throws through
                            // Convert.ToInt32.
                            objManageAllocationWorkList.Add(new ManageAllocationWork()
                            {
                                BranchId = Convert.ToInt32(values["BranchId"]),
                                LectureId = Convert.ToInt32(values["LectureId"]),
                                LectureTime = Convert.ToString(values["LectureTime"]),
                                lectNo = Convert.ToInt32(values["lectNo"])
                            });
                        }
                        List<ManageAllocationBO> objManageAllocationBO = new List<ManageAllocationBO>();
                        objManageAllocationBO.Add(new ManageAllocationBO()
                        {
                            ManageAllocationWorkList = objManageAllocationWorkList
                        });
                        objResponse.responseCode = strresponseCode;
                        objResponse.RecordCount = dataset.Tables[0].Rows.Count;
                        objResponse.responseObject = objManageAllocationBO;
                    }
                    else
                    {
                        objResponse.responseObject = null;
                        objResponse.responseCode = strresponseCode;
                        objResponse.RecordCount = 0;
                        objResponse.responseMessage = strresponseMessage;
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }

        /// <summary>
        /// Fetches one class section's timetable for a day from [TimeTable].[ClasswiseTimeTable]
        /// and returns the whole first result table as a single JSON string. Instead of a local, it
        /// assigns a new empty list to the shared objManageAllocationWorkList property and never
        /// adds to it.
        /// </summary>
        public ResponseManageAllocation GetClasswiseTimeTable(ManageAllocationBO objManageAllocation)
        {
            ResponseManageAllocation objResponse = new ResponseManageAllocation();
            // Starts empty and is replaced only when rows exist; it reaches the caller only
            // through ClassWiseTimetable.
            string jsonString = string.Empty;
            try
            {
                Hashtable htDataSetColumsName = new Hashtable();
                CommandExecutor _mObj_CE = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dataset = new DataSet();
                string[] datasetTable = { "Student Master" };
                SpParameters collPara = new SpParameters(RdbmsType.SqlServer);
                // There is no Action switch: branch, class, section and day come straight from the
                // request on every call.
                collPara.Add("@BranchId", DbType.Int32, objManageAllocation.BranchId, ParameterDirection.Input);
                collPara.Add("@ClassId", DbType.Int32, objManageAllocation.ClassId, ParameterDirection.Input);
                collPara.Add("@SectionId", DbType.Int32, objManageAllocation.SectionId, ParameterDirection.Input);
                // Day is sent as given, as a string, with no parsing.
                collPara.Add("@Day", DbType.String, objManageAllocation.Day, ParameterDirection.Input);

                collPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                collPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                _mObj_CE.ExecuteDataSet(CommandType.StoredProcedure, "[TimeTable].[ClasswiseTimeTable]", dataset, datasetTable, collPara);

                // returning response code, response message inserted after execution of sp

                string strresponseCode = Convert.ToString(collPara.GetOutputParamValue("@Rcode"));
                string strresponseMessage = Convert.ToString(collPara.GetOutputParamValue("@Rmessage"));

                // assigning method return values into response Bo
                objResponse.responseMessage = strresponseMessage;
                objResponse.responseCode = strresponseCode;

                //List is created for fetching records.
                objManageAllocationWorkList = new List<ManageAllocationWork>();

                // A non-empty first table is serialized whole; an empty one gives a null
                // responseObject and RecordCount 0.
                if (dataset != null)
                {
                    if (dataset.Tables[0].Rows.Count > 0)
                    {
                        // Json.NET writes a DataTable as an array of objects, one per row, keyed
                        // by column name, so whatever columns the procedure returns reach the
                        // caller without any mapping here. For example, two rows of three columns
                        // become an array of two objects with three properties each.
                        jsonString = Convert.ToString(Newtonsoft.Json.JsonConvert.SerializeObject(dataset.Tables[0]));
                        // The string goes into ClassWiseTimetable on a single ManageAllocationBO,
                        // and RecordCount still counts rows, not characters.
                        List<ManageAllocationBO> objManageAllocationBO = new List<ManageAllocationBO>();
                        objManageAllocationBO.Add(new ManageAllocationBO()
                        {
                           ClassWiseTimetable =jsonString
                        });
                        objResponse.responseCode = strresponseCode;
                        objResponse.RecordCount = dataset.Tables[0].Rows.Count;
                        objResponse.responseObject = objManageAllocationBO;
                    }
                    else
                    {
                        objResponse.responseObject = null;
                        objResponse.responseCode = strresponseCode;
                        objResponse.RecordCount = 0;
                        objResponse.responseMessage = strresponseMessage;
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }

        /// <summary>
        /// Fetches a staff member's timetable for a day from [Timetable].[TeacherwiseTimeTable] and
        /// returns the first result table as JSON in TeacherwiseTimeTable. It follows the same path
        /// as GetClasswiseTimeTable, including the write of an empty list to the shared
        /// objManageAllocationWorkList property.
        /// </summary>
        public ResponseManageAllocation GetTeacherwiseTimeTable(ManageAllocationBO objManageAllocation)
        {
            ResponseManageAllocation objResponse = new ResponseManageAllocation();
            string jsonString = string.Empty;
            try
            {
                Hashtable htDataSetColumsName = new Hashtable();
                CommandExecutor _mObj_CE = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dataset = new DataSet();
                string[] datasetTable = { "Student Master" };
                SpParameters collPara = new SpParameters(RdbmsType.SqlServer);
                collPara.Add("@BranchId", DbType.Int32, objManageAllocation.BranchId, ParameterDirection.Input);
                // The request's ClassId is sent as @StaffCategoryId and its SectionId as @StaffId,
                // so callers must put the staff category in ClassId and the staff member's id in
                // SectionId.
                collPara.Add("@StaffCategoryId", DbType.Int32, objManageAllocation.ClassId, ParameterDirection.Input);
                collPara.Add("@StaffId", DbType.Int32, objManageAllocation.SectionId, ParameterDirection.Input);
                collPara.Add("@Day", DbType.String, objManageAllocation.Day, ParameterDirection.Input);

                collPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                collPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                _mObj_CE.ExecuteDataSet(CommandType.StoredProcedure, "[Timetable].[TeacherwiseTimeTable]", dataset, datasetTable, collPara);

                // returning response code, response message inserted after execution of sp

                string strresponseCode = Convert.ToString(collPara.GetOutputParamValue("@Rcode"));
                string strresponseMessage = Convert.ToString(collPara.GetOutputParamValue("@Rmessage"));

                // assigning method return values into response Bo
                objResponse.responseMessage = strresponseMessage;
                objResponse.responseCode = strresponseCode;

                //List is created for fetching records.
                objManageAllocationWorkList = new List<ManageAllocationWork>();

                if (dataset != null)
                {
                    if (dataset.Tables[0].Rows.Count > 0)
                    {
                        // Same Json.NET conversion as the class-wise call: one object per row,
                        // keyed by column name.
                        jsonString = Convert.ToString(Newtonsoft.Json.JsonConvert.SerializeObject(dataset.Tables[0]));
                        List<ManageAllocationBO> objManageAllocationBO = new List<ManageAllocationBO>();
                        objManageAllocationBO.Add(new ManageAllocationBO()
                        {
                            TeacherwiseTimeTable = jsonString
                        });
                        objResponse.responseCode = strresponseCode;
                        objResponse.RecordCount = dataset.Tables[0].Rows.Count;
                        objResponse.responseObject = objManageAllocationBO;
                    }
                    else
                    {
                        objResponse.responseObject = null;
                        objResponse.responseCode = strresponseCode;
                        objResponse.RecordCount = 0;
                        objResponse.responseMessage = strresponseMessage;
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }
            // The caller reads the JSON from responseObject[0].TeacherwiseTimeTable when
            // RecordCount is above 0; otherwise responseObject is null, and code "0" with the
            // exception text marks a caught failure.
            return objResponse;
        }
    }
}
