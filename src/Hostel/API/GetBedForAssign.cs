/*
 * Asks dbo.GetBedForAssign2 for the beds of one branch and returns each bed with its room, floor,
 * building, block and category, inside a ResponseGetBedForAssignBO. One GetBedForAssign, made
 * lazily by _getInstance, serves all callers. Only Action and BranchId are sent, and the
 * procedure's output code and message are passed on. The mapped list also goes into
 * objGetBedForAssignBOList, but only when rows come back; exceptions are reported as code "0".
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
    public class GetBedForAssign
    {
        static GetBedForAssign getBedForAssign;
        /// <summary>
        /// Creates the instance on first read and returns the same object afterwards.
        /// </summary>
        public static GetBedForAssign _getInstance
        {
            get
            {
                if (getBedForAssign == null)
                {
                    getBedForAssign = new GetBedForAssign();
                }
                return getBedForAssign;
            }
        }

        /// <summary>
        /// Assigned only when the result has rows, so an empty or failed call leaves the previous
        /// call's list in place.
        /// </summary>
        public List<GetBedForAssignBO> objGetBedForAssignBOList { get; set; }

        public ResponseGetBedForAssignBO AddUpdateGetBedForAssign(GetBedForAssignBO objGetBedForAssignBO)
        {
            ResponseGetBedForAssignBO objResponse = new ResponseGetBedForAssignBO();
            try
            {
                Hashtable settings = new Hashtable();
                // GET Connection settings    
                String connectionString = (string)(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]);
                CommandExecutor ce = new CommandExecutor(connectionString, true);
                DataSet ds = new DataSet();
                string[] tablNames = new string[] { "GetBedForAssign" };

                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                // Action is passed through as given, without lowercasing, so its case reaches the
                // procedure unchanged.
                spParams.Add("@Action", DbType.String, objGetBedForAssignBO.Action, ParameterDirection.Input);
                spParams.Add("@BranchId", DbType.Int32, objGetBedForAssignBO.BranchId, ParameterDirection.Input);
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                int val = ce.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "dbo.GetBedForAssign2", ds, tablNames, spParams);
                // Outputs are read after the call; the Int16 code becomes text, e.g. 1 gives "1".
                string rCode = System.Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string rMessage = System.Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));
                List<GetBedForAssignBO> objBedList = new List<GetBedForAssignBO>();

                if (ds != null)
                {
                    // The rows come from Tables[0]; if no table was filled, the indexer throws and
                    // the catch reports it.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // RoomNo is read as text but BedNo as an integer. A DBNull in any
                            // integer column makes Convert.ToInt32 throw, and that exception
                            // discards the whole list.
                            objBedList.Add(new GetBedForAssignBO
                            {
                                BedId = Convert.ToInt32(dr["BedId"]),
                                BlockName = Convert.ToString(dr["BlockName"]),
                                CategoryName = Convert.ToString(dr["CategoryName"]),
                                BlockId = Convert.ToInt32(dr["BlockId"]),
                                BuildingName = Convert.ToString(dr["BuildingName"]),
                                BuildingId = Convert.ToInt32(dr["BuildingId"]),
                                FloorName = Convert.ToString(dr["FloorName"]),
                                FloorId = Convert.ToInt32(dr["FloorId"]),
                                RoomNo = Convert.ToString(dr["RoomNo"]),
                                RoomId = Convert.ToInt32(dr["RoomId"]),
                                BedNo = Convert.ToInt32(dr["BedNo"]),
                            });
                        }
                        objGetBedForAssignBOList = objBedList;
                        objResponse.responseObject = objBedList;
                        objResponse.responseCode = rCode;
                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseMessage = rMessage;
                    }
                    else
                    {
                        // With no rows, neither responseObject nor the shared property is changed.
                        objResponse.responseCode = rCode;
                        objResponse.responseMessage = rMessage;
                        objResponse.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // The catch reports code "0", zero records and the exception message.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
    }
}
