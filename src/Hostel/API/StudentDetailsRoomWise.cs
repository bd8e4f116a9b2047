/*
 * Returns the students placed in a room, with their bed, location, class, family and contact
 * details, from the GetStudentDetailsRoomWise stored procedure. The method sends Action, BranchId,
 * BlockId and RoomId and reads the @Rcode and @Rmessage outputs. It maps each row of the first
 * result table into a StudentDetailsRoomWiseBO and wraps the list with the code, message and row
 * count. The lazily created instance also keeps the latest list in a property, and exceptions
 * become code "0".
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
    public class StudentDetailsRoomWise
    {
        #region this class is used to create instance
        /// <summary>
        /// Created on the first read of _getInstance and reused, so every caller shares
        /// objStudentDetailsRoomWiseBOList.
        /// </summary>
        private static StudentDetailsRoomWise studentDetailsRoomWise;
        public static StudentDetailsRoomWise _getInstance
        {
            get
            {
                if (studentDetailsRoomWise == null)
                {
                    studentDetailsRoomWise = new StudentDetailsRoomWise();
                }
                return studentDetailsRoomWise;
            }
        }
        #endregion this class is use to CreateInstance

        /// <summary>
        /// Assigned the list before it is filled, so once a call returns it holds that call's rows.
        /// A call that throws before that step leaves the previous list.
        /// </summary>
        public List<StudentDetailsRoomWiseBO> objStudentDetailsRoomWiseBOList { get; set; }
        /// Gets Student Details Room Wise
        public ResponseStudentDetailsRoomWiseBO GetStudentDetailsRoomWise(StudentDetailsRoomWiseBO objStudentDetailsRoomWiseBO)
        {
            ResponseStudentDetailsRoomWiseBO _objResponseStudentDetailsRoomWiseBO = new ResponseStudentDetailsRoomWiseBO();
            try
            {   
                Hashtable htPersonalInfo = new Hashtable();
                // Missing Setting or ConnectionString entries throw here and are reported by the
                // catch with code "0".
                dal.CommandExecutor CmdExecutor = new dal.CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                DataSet ds = new DataSet();
                string[] strtableNames = { "GetStudentDetailsRoomWise" };
                SpParameters pr = new SpParameters(dal.RdbmsType.SqlServer);
                pr.Add("@Action", DbType.String, objStudentDetailsRoomWiseBO.Action, ParameterDirection.Input);
                pr.Add("@BranchId", DbType.Int32, objStudentDetailsRoomWiseBO.BranchId, ParameterDirection.Input);
                // BlockId and RoomId are sent on every call, with no branch on Action, whatever
                // values the request holds.
                pr.Add("@BlockId", DbType.Int32, objStudentDetailsRoomWiseBO.BlockId, ParameterDirection.Input);
                pr.Add("@RoomId", DbType.Int32, objStudentDetailsRoomWiseBO.RoomId, ParameterDirection.Input);

                pr.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                pr.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                CmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetStudentDetailsRoomWise", ds, strtableNames, pr);
                // Outputs are read only after the procedure finishes and are returned as strings,
                // so an @Rcode of 1 becomes "1".
                string strResponseCode = Convert.ToString(pr.GetOutputParamValue("@Rcode"));
                string strResponseMessage = Convert.ToString(pr.GetOutputParamValue("@Rmessage"));

                List<StudentDetailsRoomWiseBO> studentList = new List<StudentDetailsRoomWiseBO>();
                objStudentDetailsRoomWiseBOList = studentList;
                if (ds != null)
                {
                    // Tables[0] must exist; a DataSet with no tables throws here and is reported
                    // through the catch.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                                // StudentId is read from the StudentId column and MobileNo from
                                // MobileNo2. Integer columns such as BedId or GenderId throw on a
                                // database null through Convert.ToInt32 and fail the whole call,
                                // while null text columns such as ImagePath become empty strings.
                                studentList.Add(new StudentDetailsRoomWiseBO()
                                {
                                    BedId = Convert.ToInt32(dr["BedId"]),
                                    StudentId = Convert.ToInt32(dr["StudentId"]),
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
                                    MobileNo = Convert.ToString(dr["MobileNo2"]),
                                    ImagePath = Convert.ToString(dr["ImagePath"])
                                });
                        }

                        _objResponseStudentDetailsRoomWiseBO.responseObject = studentList;
                        _objResponseStudentDetailsRoomWiseBO.responseCode = strResponseCode;
                        // One object is added per row, so RecordCount equals the list length.
                        _objResponseStudentDetailsRoomWiseBO.RecordCount = ds.Tables[0].Rows.Count;
                        _objResponseStudentDetailsRoomWiseBO.responseMessage = strResponseMessage;

                    }
                    else
                    {
                        // An empty room returns RecordCount 0 with no list, which callers should
                        // treat as no residents rather than as an error.
                        _objResponseStudentDetailsRoomWiseBO.responseCode = strResponseCode;
                        _objResponseStudentDetailsRoomWiseBO.responseMessage = strResponseMessage;
                        _objResponseStudentDetailsRoomWiseBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Code "0" is set for every caught exception, with the exception text in
                // responseMessage in place of @Rmessage.
                _objResponseStudentDetailsRoomWiseBO.responseCode = "0";
                _objResponseStudentDetailsRoomWiseBO.RecordCount = 0;
                _objResponseStudentDetailsRoomWiseBO.responseMessage = ex.Message;
            }
            return _objResponseStudentDetailsRoomWiseBO;
        }

    }
}
