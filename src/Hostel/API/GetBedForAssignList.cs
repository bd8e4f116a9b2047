/*
 * Sends the same two inputs to the same dbo.GetBedForAssign2 procedure as
 * GetBedForAssign.AddUpdateGetBedForAssign. It reads each row far more fully, mapping student,
 * class, guardian, contact, image and bed-location columns into GetBedForAssignListBO objects. A
 * single GetBedForAssignList, created on first use of _getInstance, serves all callers. The mapped
 * list goes both into the response and into objGetBedForAssignListBOList, along with the
 * procedure's output code and message and the row count. Exceptions become a response with code
 * "0".
 */
using System;
using System.Collections.Generic;
using System.Collections;
using dal;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using BusinessLayer.CommonClass;
using System.Linq.Expressions;
using BusinessLayer.Hostel.BO;


namespace BusinessLayer.Hostel.API
{
    public class GetBedForAssignList
    {
        static GetBedForAssignList getBedForAssignList;
        /// <summary>
        /// Lazily creates the shared instance on first read; later reads return that same object.
        /// </summary>
        public static GetBedForAssignList _getInstance
        {
            get
            {
                if (getBedForAssignList == null)
                {
                    getBedForAssignList = new GetBedForAssignList();
                }
                return getBedForAssignList;
            }
        }

        /// <summary>
        /// Replaced at the start of every call that gets past the procedure call, and shared across
        /// callers through the single instance.
        /// </summary>
        public List<GetBedForAssignListBO> objGetBedForAssignListBOList { get; set; }

        public ResponseGetBedForAssignListBO AddUpdateGetBedForAssignList(GetBedForAssignListBO objGetBedForAssignListBO)
        {
            ResponseGetBedForAssignListBO objResponse = new ResponseGetBedForAssignListBO();
            try
            {
                Hashtable settings = new Hashtable();
                // GET Connection settings    
                String connectionString = (string)(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]);
                CommandExecutor ce = new CommandExecutor(connectionString, true);
                DataSet ds = new DataSet();
                string[] tablNames = new string[] { "GetBedForAssign" };

                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                // Action is sent unchanged; unlike the master-data methods, nothing here branches
                // on it.
                spParams.Add("@Action", DbType.String, objGetBedForAssignListBO.Action, ParameterDirection.Input);
                spParams.Add("@BranchId", DbType.Int32, objGetBedForAssignListBO.BranchId, ParameterDirection.Input);
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure and inputs match GetBedForAssign, so the result set must also
                // contain every student and guardian column read below.
                int val = ce.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "dbo.GetBedForAssign2", ds, tablNames, spParams);
                // The Int16 code is read after the call and converted to text, e.g. 3 becomes "3".
                string rCode = System.Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string rMessage = System.Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));
                // The local shares the property's name; this. on the next line assigns the
                // property.
                List<GetBedForAssignListBO> objGetBedForAssignListBOList = new List<GetBedForAssignListBO>();
                // Both names refer to one list, so the property shows the rows added below, and an
                // empty list when there are none.
                this.objGetBedForAssignListBOList = objGetBedForAssignListBOList;

                if (ds != null)
                {
                    // Rows come from Tables[0], by index; if no table was filled, this throws and
                    // the catch reports it.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // A missing column throws ArgumentException, and a DBNull in an
                            // integer column such as StudentId or GenderId makes Convert.ToInt32
                            // throw; either loses the whole list. DBNull text, such as an absent
                            // image path, becomes an empty string.
                            objGetBedForAssignListBOList.Add(new GetBedForAssignListBO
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
                                MotherName = Convert.ToString(dr["MotherName"]),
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
                                RollNo = Convert.ToString(dr["RollNo"]),
                                StudentImage = Convert.ToString(dr["StudentImage"]),
                                GuardianImage1 = Convert.ToString(dr["GuardianImage1"]),
                                FatherImage = Convert.ToString(dr["FatherImage"]),
                                MotherImage = Convert.ToString(dr["MotherImage"]),
                                Guardian1Name = Convert.ToString(dr["Guardian1Name"]),
                                Guardian2Name = Convert.ToString(dr["Guardian2Name"]),
                                Guardian1Mobile = Convert.ToString(dr["Guardian1Mobile"]),
                                Guardian2Mobile = Convert.ToString(dr["Guardian2Mobile"]),
                                GuardianImage2 = Convert.ToString(dr["GuardianImage2"]),
                            });
                        }
                        objResponse.responseObject = objGetBedForAssignListBOList;
                        objResponse.responseCode = rCode;
                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseMessage = rMessage;
                    }
                    else
                    {
                        // No rows: the code and message pass through, RecordCount is 0, and
                        // responseObject is left unassigned.
                        objResponse.responseCode = rCode;
                        objResponse.responseMessage = rMessage;
                        objResponse.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception yields code "0", zero records and its message.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
    }
}
