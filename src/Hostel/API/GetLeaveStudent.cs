/*
 * Passes a student, branch, action and creator to the LeaveStudentFromHostel stored procedure and
 * returns the rows it sends back as GetLeaveStudentBO records with bed, room and student details.
 * One lazily created instance is reached through _getInstance. AddUpdateGetLeaveStudent builds the
 * parameters from the request object and runs the procedure into a DataSet. It then reads the
 * @Rcode and @Rmessage outputs, maps each row of the first table and copies the list, code,
 * message and row count into the response. Any exception becomes responseCode "0" with the
 * exception text as the message.
 */
using BusinessLayer.Hostel.BO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Collections;
using dal;

namespace BusinessLayer.Hostel.API
{
    public class GetLeaveStudent
    {
        #region this class is used to create instance
        /// <summary>
        /// Holds the instance handed out by _getInstance; it is null until the first access.
        /// </summary>
        private static GetLeaveStudent getLeaveStudent;
        /// <summary>
        /// Creates the instance on the first read and returns that same object on later reads, so
        /// objGetLeaveStudentBOList is shared by all callers of the instance.
        /// </summary>
        public static GetLeaveStudent _getInstance
        {
            get
            {
                if (getLeaveStudent == null)
                {
                    getLeaveStudent = new GetLeaveStudent();
                }
                return getLeaveStudent;
            }
        }
        #endregion this class is use to CreateInstance

        /// <summary>
        /// Set to the list being filled on each call that gets past the procedure run, so after a
        /// call it holds that call's rows. A call that throws before then leaves the previous list
        /// in place.
        /// </summary>
        public List<GetLeaveStudentBO> objGetLeaveStudentBOList { get; set; }
        /// Marks a student as leaving the hostel and returns the leave records
        public ResponseGetLeaveStudentBO AddUpdateGetLeaveStudent(GetLeaveStudentBO objGetLeaveStudentBO)
        {
            ResponseGetLeaveStudentBO _objResponseGetLeaveStudentBO = new ResponseGetLeaveStudentBO();
            try
            {
                Hashtable htPersonalInfo = new Hashtable();
                // The connection string comes from the application-level Setting hashtable. If
                // that entry or its ConnectionString key is missing, the resulting exception goes
                // to the catch below and the caller gets code "0".
                dal.CommandExecutor CmdExecutor = new dal.CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                DataSet ds = new DataSet();
                string[] strtableNames = { "GetBedForAssign" };
                SpParameters pr = new SpParameters(dal.RdbmsType.SqlServer);
                pr.Add("@Action", DbType.String, objGetLeaveStudentBO.Action, ParameterDirection.Input);
                pr.Add("@StudentId", DbType.Int32, objGetLeaveStudentBO.StudentId, ParameterDirection.Input);               
                pr.Add("@BranchId", DbType.Int32, objGetLeaveStudentBO.BranchId, ParameterDirection.Input);              
                pr.Add("@CreatedBy", DbType.Int32, objGetLeaveStudentBO.CreatedBy, ParameterDirection.Input);
                // The address comes from the shared helper at the time of the call, not from the
                // request object.
                pr.Add("@ipAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                
                // Both outputs are declared before execution so the procedure can fill them; they
                // are read back only after ExecuteDataSet returns.
                pr.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                pr.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                CmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "dbo.[LeaveStudentFromHostel]", ds, strtableNames, pr);
                // Outputs are turned into strings, so a numeric @Rcode of 1 reaches the caller as
                // "1".
                string strResponseCode = Convert.ToString(pr.GetOutputParamValue("@Rcode"));
                string strResponseMessage = Convert.ToString(pr.GetOutputParamValue("@Rmessage"));

                List<GetLeaveStudentBO> lstGetLeaveStudentBO = new List<GetLeaveStudentBO>();
                objGetLeaveStudentBOList = lstGetLeaveStudentBO;
                if (ds != null)
                {
                    // Reading Tables[0] needs at least one result table in the DataSet; with none,
                    // this index throws and the catch reports code "0".
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                                // Integer columns go through Convert.ToInt32, which throws on a
                                // database null, so one null id in any row fails the whole call;
                                // null text columns become empty strings instead. LeftDate is kept
                                // as text in whatever form Convert.ToString gives its column's
                                // value.
                                lstGetLeaveStudentBO.Add(new GetLeaveStudentBO()
                                {           
                                    BedId = Convert.ToInt32(dr["BedId"]),
                                    StudentId = Convert.ToInt32(dr["StudentMasterId"]),
                                    StudentName = Convert.ToString(dr["StudentName"]),
                                    Gender = Convert.ToString(dr["Gender"]),
                                    GenderId = Convert.ToInt32(dr["GenderId"]),
                                    ClassMasterName = Convert.ToString(dr["ClassMasterName"]),
                                    SectionName = Convert.ToString(dr["SectionName"]),
                                    AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                    HostelNo = Convert.ToString(dr["HostelNo"]),
                                    FatherName = Convert.ToString(dr["FatherName"]),
                                    BlockName = Convert.ToString(dr["BlockName"]),
                                    BlockId = Convert.ToInt32(dr["BlockId"]),
                                    BuildingName = Convert.ToString(dr["BuildingName"]),
                                    BuildingId = Convert.ToInt32(dr["BuildingId"]),
                                    FloorName = Convert.ToString(dr["FloorName"]),
                                    FloorId = Convert.ToInt32(dr["FloorId"]),
                                    RoomNo = Convert.ToString(dr["RoomNo"]),
                                    RoomId = Convert.ToInt32(dr["RoomId"]),
                                    BedNo = Convert.ToInt32(dr["BedNo"]),
                                    LeftDate = Convert.ToString(dr["LeftDate"]),
                                    IpAddress = Convert.ToString(dr["IpAddress"]),
                                    CreatedBy = Convert.ToInt32(dr["CreatedBy"]),
                            });
                        }

                        _objResponseGetLeaveStudentBO.responseObject = lstGetLeaveStudentBO;
                        _objResponseGetLeaveStudentBO.responseCode = strResponseCode;
                        // One object is added per row, so RecordCount equals the length of the
                        // returned list.
                        _objResponseGetLeaveStudentBO.RecordCount = ds.Tables[0].Rows.Count;
                        _objResponseGetLeaveStudentBO.responseMessage = strResponseMessage;

                    }
                    else
                    {
                        _objResponseGetLeaveStudentBO.responseCode = strResponseCode;
                        _objResponseGetLeaveStudentBO.responseMessage = strResponseMessage;
                        _objResponseGetLeaveStudentBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Code "0" is used for any exception, and responseMessage then carries the
                // exception text instead of @Rmessage.
                _objResponseGetLeaveStudentBO.responseCode = "0";
                _objResponseGetLeaveStudentBO.RecordCount = 0;
                _objResponseGetLeaveStudentBO.responseMessage = ex.Message;
            }
            return _objResponseGetLeaveStudentBO;
        }

    }
}
