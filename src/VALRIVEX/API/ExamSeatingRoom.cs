/*
 * Wraps three SQL Server stored procedures for exam seating rooms behind one shared instance. The
 * first saves, updates or lists rooms depending on an action word. The second records a
 * roll-number range of a class section against a room, and the third lists those allocations. Each
 * method reads the connection string from the current HTTP application's "Setting" hashtable,
 * builds a parameter set, runs its procedure and copies the @Rcode and @Rmessage output values
 * into a ResponseExamSeatingRoomBO. Result rows are read only when exactly one table comes back.
 * Any exception becomes a response with code "0" and the exception message instead of propagating.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using BusinessLayer.VALRIVEX.BO;
using BusinessLayer.CommonClass;
using dal;

namespace BusinessLayer.VALRIVEX.API
{
    /// <summary>
    /// Callers reach this class through _getInstance; each method builds its own executor,
    /// parameters and lists per call, so the shared object carries no per-request data between
    /// calls.
    /// </summary>
    public class ExamSeatingRoom
    {
        #region Get Instance Current Data
        /// <summary>
        /// Holds the instance created on the first read of _getInstance; it stays for the life of
        /// the application domain.
        /// </summary>
        private static ExamSeatingRoom objectExamSeatingRoom;
        /// <summary>
        /// Return Object For Get Instance Current Table details.
        /// </summary>
        public static ExamSeatingRoom _getInstance
        {
            get
            {
                // Creates the object only on the first read; every later read returns that same
                // instance.
                if (objectExamSeatingRoom == null)
                {
                    objectExamSeatingRoom = new ExamSeatingRoom();
                }
                return objectExamSeatingRoom;
            }
        }
        #endregion

        /// <summary>
        /// Not filled by SaveUpdategetExamSeatingRoom, which builds and returns its own list on
        /// each call.
        /// </summary>
        public List<ExamSeatingRoomBO> objExamSeatingRoomBOList = new List<ExamSeatingRoomBO>();

        /// <summary>
        /// Not filled by GetExamSeatingRoomAllocation, which builds and returns its own list on
        /// each call.
        /// </summary>
        public List<ExamSeatingRoomAllocationList> objExamSeatingRoomAllocationList = new List<ExamSeatingRoomAllocationList>();
        /// <summary>
        /// Use Save and Update ExamSeatingRoom details API
        /// </summary>
        /// <param name="objExamSeatingRoomBO"></param>
        /// <returns></returns>
        public ResponseExamSeatingRoomBO SaveUpdategetExamSeatingRoom(ExamSeatingRoomBO objExamSeatingRoomBO)
        {
            ResponseExamSeatingRoomBO objResponseExamSeatingRoomBO = null;
            try
            {
                Hashtable ht = new Hashtable();
                // Application["Setting"] must hold a Hashtable with a "ConnectionString" entry; if
                // HttpContext.Current, the setting or the entry is missing, this line throws and
                // the catch returns code "0" with the exception text.
                string strConn = ((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString();
                CommandExecutor cmdExecuter = new CommandExecutor(strConn, true);
                DataSet ds = new DataSet();
                // Rows are read below through ds.Tables[0] by index, not through this name.
                String[] TableNames = new String[1];
                TableNames[0] = "StudentMaster";
                SpParameters oParaCol = new SpParameters(RdbmsType.SqlServer);
                // The procedure receives Action in its original casing, while the branch test
                // lowercases it, so "Save", "SAVE" and "save" all take the save path; a null
                // Action throws at ToLower and ends in the catch.
                oParaCol.Add("@Action", System.Data.DbType.String, objExamSeatingRoomBO.Action, ParameterDirection.Input);
                // Save sends every room field from the caller but forces @Id to DBNull, so a save
                // never carries a room id even if the caller set one.
                if (objExamSeatingRoomBO.Action.ToLower() == "save")
                {
                    oParaCol.Add("@RoomName", System.Data.DbType.String, objExamSeatingRoomBO.RoomName, System.Data.ParameterDirection.Input);
                    oParaCol.Add("@Id", System.Data.DbType.Int32, DBNull.Value, System.Data.ParameterDirection.Input);
                    oParaCol.Add("@BranchId", System.Data.DbType.Int32, objExamSeatingRoomBO.BranchId, System.Data.ParameterDirection.Input);
                    oParaCol.Add("@RoomNo", System.Data.DbType.Int32, objExamSeatingRoomBO.RoomNo, System.Data.ParameterDirection.Input);
                    oParaCol.Add("@SeatingCapacity", System.Data.DbType.Int32, objExamSeatingRoomBO.SeatingCapacity, System.Data.ParameterDirection.Input);
                    oParaCol.Add("@CreatedBy", System.Data.DbType.String, objExamSeatingRoomBO.CreatedBy, System.Data.ParameterDirection.Input);
                    oParaCol.Add("@IsActive", System.Data.DbType.String, objExamSeatingRoomBO.IsActive, System.Data.ParameterDirection.Input);

                }
                else if (objExamSeatingRoomBO.Action.ToLower() == "update")
                {
                    oParaCol.Add("@RoomName", System.Data.DbType.String, objExamSeatingRoomBO.RoomName, System.Data.ParameterDirection.Input);
                    oParaCol.Add("@Id", System.Data.DbType.Int32, objExamSeatingRoomBO.Id, System.Data.ParameterDirection.Input);
                    oParaCol.Add("@BranchId", System.Data.DbType.Int32, objExamSeatingRoomBO.BranchId, System.Data.ParameterDirection.Input);
                    oParaCol.Add("@RoomNo", System.Data.DbType.Int32, objExamSeatingRoomBO.RoomNo, System.Data.ParameterDirection.Input);
                    oParaCol.Add("@SeatingCapacity", System.Data.DbType.Int32, objExamSeatingRoomBO.SeatingCapacity, System.Data.ParameterDirection.Input);
                    oParaCol.Add("@CreatedBy", System.Data.DbType.String, objExamSeatingRoomBO.CreatedBy, System.Data.ParameterDirection.Input);
                    oParaCol.Add("@IsActive", System.Data.DbType.String, objExamSeatingRoomBO.IsActive, System.Data.ParameterDirection.Input);
                }
                else
                {
                    oParaCol.Add("@RoomName", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    oParaCol.Add("@Id", System.Data.DbType.Int32, DBNull.Value, System.Data.ParameterDirection.Input);
                    oParaCol.Add("@BranchId", System.Data.DbType.Int32, objExamSeatingRoomBO.BranchId, System.Data.ParameterDirection.Input);
                    oParaCol.Add("@RoomNo", System.Data.DbType.Int32, DBNull.Value, System.Data.ParameterDirection.Input);
                    oParaCol.Add("@SeatingCapacity", System.Data.DbType.Int32, DBNull.Value, System.Data.ParameterDirection.Input);
                    oParaCol.Add("@CreatedBy", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    oParaCol.Add("@IsActive", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                }
                // These three parameters are added for every action, after the branch-specific
                // ones.
                oParaCol.Add("@IpAddress", System.Data.DbType.String, CommonMethods.GetIPAddress(), System.Data.ParameterDirection.Input);
                // The procedure sets @Rcode and @Rmessage; their values are read back only after
                // ExecuteDataSet returns.
                oParaCol.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                oParaCol.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "SaveUpdategetExamSeatingRoom", ds, TableNames, oParaCol);
                // Convert.ToString gives an empty string when the output value is null, so
                // responseCode and responsemsg are strings even if the procedure never assigns
                // them.
                string responseCode = Convert.ToString(oParaCol.GetOutputParamValue("@Rcode"));
                string responsemsg = Convert.ToString(oParaCol.GetOutputParamValue("@Rmessage"));
                List<ExamSeatingRoomBO> objExamSeatingRoomBOList = new List<ExamSeatingRoomBO>();
                if (ds != null)
                {
                    // Exactly one result table is required; zero tables or two or more give
                    // RecordCount 0 and a null responseObject, while the procedure's code and
                    // message are still passed through.
                    if (ds.Tables.Count == 1)
                    {
                        // Every listed column must exist in the table and the Int32 ones must be
                        // non-null: Convert.ToInt32 throws on DBNull, and the catch then replaces
                        // the whole response, including the procedure's code, with "0" and the
                        // cast message.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objExamSeatingRoomBOList.Add(new ExamSeatingRoomBO()
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                RoomNo = Convert.ToInt32(dr["RoomNo"]),
                                RoomName = Convert.ToString(dr["RoomName"]),
                                SeatingCapacity = Convert.ToInt32(dr["SeatingCapacity"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                UploadDate = Convert.ToString(dr["UploadDate"])



                            });
                        }
                        objResponseExamSeatingRoomBO = new ResponseExamSeatingRoomBO();
                        objResponseExamSeatingRoomBO.responseCode = responseCode;
                        objResponseExamSeatingRoomBO.responseMessage = responsemsg;
                        // RecordCount matches the list length, e.g. three returned rows give three
                        // ExamSeatingRoomBO items and RecordCount 3.
                        objResponseExamSeatingRoomBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseExamSeatingRoomBO.responseObject = objExamSeatingRoomBOList;
                    }
                    else
                    {
                        objResponseExamSeatingRoomBO = new ResponseExamSeatingRoomBO();
                        objResponseExamSeatingRoomBO.responseCode = responseCode;
                        objResponseExamSeatingRoomBO.responseMessage = responsemsg;
                        objResponseExamSeatingRoomBO.RecordCount = 0;
                        objResponseExamSeatingRoomBO.responseObject = null;
                    }
                }
                return objResponseExamSeatingRoomBO;
            }
            catch (Exception ex)
            {
                // On this path RecordCount is not set, so it keeps the default of the new response
                // object.
                objResponseExamSeatingRoomBO = new ResponseExamSeatingRoomBO();
                objResponseExamSeatingRoomBO.responseCode = "0";
                objResponseExamSeatingRoomBO.responseMessage = ex.Message;
                objResponseExamSeatingRoomBO.responseObject = null;
                return objResponseExamSeatingRoomBO;
            }
        }

        /// <summary>
        /// Runs SaveExamSeatingRoomAllocation through ExecuteDBQuery, so no result rows are read;
        /// the response carries only the procedure's code and message, and responseObject and
        /// RecordCount keep their defaults.
        /// </summary>
        public ResponseExamSeatingRoomBO SaveExamSeatingRoomAllocation(ExamSeatingRoomBO objExamSeatingRoomBO)
        {
            try
            {
                Hashtable ht = new Hashtable();
                // Same connection lookup as the other methods; a missing setting throws and the
                // catch returns code "0".
                string strConn = ((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString();
                CommandExecutor cmdExecuter = new CommandExecutor(strConn, true);
                DataSet ds = new DataSet();
                String[] TableNames = new String[1];
                TableNames[0] = "StudentMaster";
                SpParameters oParaCol = new SpParameters(RdbmsType.SqlServer);

                // The BO's Id is sent as the room id here, not as an id of an allocation row.
                oParaCol.Add("@ExamSeatingRoomId", System.Data.DbType.Int32, objExamSeatingRoomBO.Id, System.Data.ParameterDirection.Input);
                oParaCol.Add("@BranchId", System.Data.DbType.Int32, objExamSeatingRoomBO.BranchId, System.Data.ParameterDirection.Input);
                oParaCol.Add("@ClassId", System.Data.DbType.Int32, objExamSeatingRoomBO.ClassId, System.Data.ParameterDirection.Input);
                oParaCol.Add("@SectionId", System.Data.DbType.Int32, objExamSeatingRoomBO.SectionId, System.Data.ParameterDirection.Input);
                // RollNoFrom and RollNoTo go to the procedure as given; this method does not check
                // their order or compare the range with the room's SeatingCapacity.
                oParaCol.Add("@RollNoFrom", System.Data.DbType.Int32, objExamSeatingRoomBO.RollNoFrom, System.Data.ParameterDirection.Input);
                oParaCol.Add("@RollNoTo", System.Data.DbType.Int32, objExamSeatingRoomBO.RollNoTo, System.Data.ParameterDirection.Input);
                oParaCol.Add("@CreatedBy", System.Data.DbType.String, objExamSeatingRoomBO.CreatedBy, System.Data.ParameterDirection.Input);
                oParaCol.Add("@IsActive", System.Data.DbType.String, objExamSeatingRoomBO.IsActive, System.Data.ParameterDirection.Input);
                oParaCol.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                oParaCol.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecuter.ExecuteDBQuery(CommandType.StoredProcedure, "SaveExamSeatingRoomAllocation", oParaCol);
                string responseCode = Convert.ToString(oParaCol.GetOutputParamValue("@Rcode"));
                string responsemsg = Convert.ToString(oParaCol.GetOutputParamValue("@Rmessage"));

                ResponseExamSeatingRoomBO objResponseRoomBO = new ResponseExamSeatingRoomBO();
                objResponseRoomBO.responseCode = responseCode;
                objResponseRoomBO.responseMessage = responsemsg;
                return objResponseRoomBO;
            }
            catch (Exception ex)
            {
                ResponseExamSeatingRoomBO objResponseExamRoomBO = new ResponseExamSeatingRoomBO();
                objResponseExamRoomBO.responseCode = "0";
                objResponseExamRoomBO.responseMessage = ex.Message;
                objResponseExamRoomBO.responseObject = null;
                return objResponseExamRoomBO;
            }
        }


        /// <summary>
        /// Lists allocations filtered by room id, branch, class and section, and returns them
        /// nested inside a single ExamSeatingRoomBO.
        /// </summary>
        public ResponseExamSeatingRoomBO GetExamSeatingRoomAllocation(ExamSeatingRoomBO objExamSeatingRoomBO)
        {
            ResponseExamSeatingRoomBO objResponseExamSeatingRoomBO = null;
            try
            {
                Hashtable ht = new Hashtable();
                string strConn = ((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString();
                CommandExecutor cmdExecuter = new CommandExecutor(strConn, true);
                DataSet ds = new DataSet();
                String[] TableNames = new String[1];
                TableNames[0] = "StudentMaster";
                SpParameters oParaCol = new SpParameters(RdbmsType.SqlServer);
                // As in the save method, the BO's Id is passed as the room id filter.
                oParaCol.Add("@ExamSeatingRoomId", System.Data.DbType.Int32, objExamSeatingRoomBO.Id, System.Data.ParameterDirection.Input);
                oParaCol.Add("@BranchId", System.Data.DbType.Int32, objExamSeatingRoomBO.BranchId, System.Data.ParameterDirection.Input);
                oParaCol.Add("@classId", System.Data.DbType.Int32, objExamSeatingRoomBO.ClassId, System.Data.ParameterDirection.Input);
                oParaCol.Add("@SectionId", System.Data.DbType.Int32, objExamSeatingRoomBO.SectionId, System.Data.ParameterDirection.Input);
                oParaCol.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                oParaCol.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Unlike SaveExamSeatingRoomAllocation, this call uses ExecuteDataSet so the
                // procedure's rows land in ds.
                cmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "GetExamSeatingRoomAllocation", ds, TableNames, oParaCol);
                string responseCode = Convert.ToString(oParaCol.GetOutputParamValue("@Rcode"));
                string responsemsg = Convert.ToString(oParaCol.GetOutputParamValue("@Rmessage"));
                List<ExamSeatingRoomAllocationList> objExamSeatingRoomAllocationList = new List<ExamSeatingRoomAllocationList>();
                if (ds != null)
                {
                    // Same one-table rule as SaveUpdategetExamSeatingRoom: any other table count
                    // gives RecordCount 0 and a null responseObject.
                    if (ds.Tables.Count == 1)
                    {
                        // Each row must supply all eleven columns, with non-null values in the
                        // eight integer ones, or Convert.ToInt32 throws and the catch returns code
                        // "0".
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objExamSeatingRoomAllocationList.Add(new ExamSeatingRoomAllocationList()
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                ExamSeatingRoomId = Convert.ToInt32(dr["ExamSeatingRoomId"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                RoomNo = Convert.ToInt32(dr["RoomNo"]),
                                RoomName = Convert.ToString(dr["RoomName"]),
                                SeatingCapacity =Convert.ToInt32(dr["SeatingCapacity"]),
                                TotalStudent=Convert.ToInt32(dr["TotalStudent"]),
                                RollNoFrom=Convert.ToInt32(dr["RollNoFrom"]),
                                RollNoto= Convert.ToInt32(dr["RollNoto"]),
                                ClassName= Convert.ToString(dr["ClassName"]),
                                SectionName= Convert.ToString(dr["SectionName"])

                            });
                        }
                        // All allocation rows are wrapped in one ExamSeatingRoomBO whose only set
                        // property is ExamSeatingRoomAllocationList; for four rows, responseObject
                        // holds one item containing four allocations while RecordCount is 4.
                        List<ExamSeatingRoomBO> objExamSeatingRoomBOLis = new List<ExamSeatingRoomBO>();
                        objExamSeatingRoomBOLis.Add(new ExamSeatingRoomBO()
                        {
                            ExamSeatingRoomAllocationList = objExamSeatingRoomAllocationList
                        });

                        objResponseExamSeatingRoomBO = new ResponseExamSeatingRoomBO();
                        objResponseExamSeatingRoomBO.responseCode = responseCode;
                        objResponseExamSeatingRoomBO.responseMessage = responsemsg;
                        objResponseExamSeatingRoomBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseExamSeatingRoomBO.responseObject = objExamSeatingRoomBOLis;
                    }
                    else
                    {
                        objResponseExamSeatingRoomBO = new ResponseExamSeatingRoomBO();
                        objResponseExamSeatingRoomBO.responseCode = responseCode;
                        objResponseExamSeatingRoomBO.responseMessage = responsemsg;
                        objResponseExamSeatingRoomBO.RecordCount = 0;
                        objResponseExamSeatingRoomBO.responseObject = null;
                    }
                }
                return objResponseExamSeatingRoomBO;
            }
            catch (Exception ex)
            {
                // The catch builds a fresh response, so any partly filled list from before the
                // exception is dropped.
                objResponseExamSeatingRoomBO = new ResponseExamSeatingRoomBO();
                objResponseExamSeatingRoomBO.responseCode = "0";
                objResponseExamSeatingRoomBO.responseMessage = ex.Message;
                objResponseExamSeatingRoomBO.responseObject = null;
                return objResponseExamSeatingRoomBO;
            }
        }
    }
}
