/*
 * Sends one instruction request to the SuperAdmin.SaveUpdateGetInstructionsNew stored procedure
 * and turns its result sets into a ResponseInstructionsBO. The Action string decides which values
 * are sent. save and update pass the instruction fields plus a table of videos. get, changestatus
 * and changevideostatus send nulls for the inputs they do not use. After the call, the first
 * result table becomes the instruction list and the second supplies the videos attached to each
 * entry. The procedure's @Rcode and @Rmessage outputs are copied into the response, and callers
 * reach the method through the shared _getInstance object.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.SuperAdmin.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;


namespace BusinessLayer.SuperAdmin.API
{
    /// <summary>
    /// The method reads no fields of this class, so one shared instance can serve every caller.
    /// </summary>
    public class Instructions
    {
        private static Instructions instructions;

        /// <summary>
        /// Creates the instance on the first read and returns that same object on every later read.
        /// </summary>
        public static Instructions _getInstance
        {
            get
            {
                if (instructions == null)
                {
                    instructions = new Instructions();
                }
                return instructions;
            }
        }
        /// <summary>
        /// Not filled by SaveUpdateGetInstructions, which builds its own lists on each call, so
        /// concurrent requests keep their own.
        /// </summary>
        public List<InstructionsBO> objInstructionsBOList { get; set; }
        /// <summary>
        /// Not filled either; the method builds a local list of the same name for each instruction
        /// row.
        /// </summary>
        public List<VideoList> objVideoList { get; set; }
        public ResponseInstructionsBO SaveUpdateGetInstructions(InstructionsBO objInstructionsBO)
        {
            DataSet Ds = new DataSet();
            // Built for every call because each of the four known branches sends it as @VideoList,
            // empty unless the action is save or update. Its columns are untyped, so DataTable
            // stores every value as a string. SQL Server matches table-valued parameter columns by
            // position, so this column order has to follow the server table type.
            DataTable VideoTable = new DataTable();
            VideoTable.Columns.Add("Id");
            VideoTable.Columns.Add("FilePath");
            VideoTable.Columns.Add("Title");
            VideoTable.Columns.Add("Description");

            ResponseInstructionsBO objResponse = new ResponseInstructionsBO();
            try
            {
                // Reads the connection string from the application-level Setting hashtable.
                // Outside an HTTP request HttpContext.Current is null, and the resulting exception
                // is handled by the catch below.
                CommandExecutor objCmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // using SQL Server  
                string[] SpTblName = new string[] { "Instruction Master", "Video List" };

                SpParameters objSPParameterCollection = new SpParameters(RdbmsType.SqlServer);

                // @Action is sent with the caller's own casing; only the branch choice uses the
                // lower-cased copy.
                objSPParameterCollection.Add("@Action", DbType.String, objInstructionsBO.Action, ParameterDirection.Input);
                // save and update share one branch and differ only in the @InstructionsMasterId
                // value.
                if (objInstructionsBO.Action.ToLower() == "save" || objInstructionsBO.Action.ToLower() == "update")
                {
                    // Copies each video into the table in Id, FilePath, Title, Description order.
                    // A null VideoList throws here and ends in the catch, while an empty list
                    // sends an empty table.
                    foreach (var objVideoListBO in objInstructionsBO.VideoList)
                    {
                        VideoTable.Rows.Add(objVideoListBO.Id, objVideoListBO.VideoFilePath, objVideoListBO.Title, objVideoListBO.Description);
                    }
                    if (objInstructionsBO.Action.ToLower() == "save")
                    {
                        // save sends a null instruction id; update sends InstructionsMasterId from
                        // the request.
                        objSPParameterCollection.Add("@InstructionsMasterId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        objSPParameterCollection.Add("@InstructionsMasterId", DbType.Int32, objInstructionsBO.InstructionsMasterId, ParameterDirection.Input);
                    }

                    objSPParameterCollection.AddSQL("@VideoList", SqlDbType.Structured, VideoTable, ParameterDirection.Input);
                    // Always null in this branch; only changevideostatus sends a video id.
                    objSPParameterCollection.Add("@VideoId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSPParameterCollection.Add("@Instructions", DbType.String, objInstructionsBO.Instructions, ParameterDirection.Input);
                    objSPParameterCollection.Add("@FilePath", DbType.String, objInstructionsBO.FilePath, ParameterDirection.Input);
                    objSPParameterCollection.Add("@InstructionType", DbType.String, objInstructionsBO.InstructionType, ParameterDirection.Input);
                    objSPParameterCollection.Add("@CategoryId", DbType.Int32, objInstructionsBO.CategoryId, ParameterDirection.Input);
                    objSPParameterCollection.Add("@MenuId", DbType.Int32, objInstructionsBO.MenuId, ParameterDirection.Input);
                    // Compared case-insensitively: "Active" or "ACTIVE" gives 1, and any other
                    // text gives 0. A null IsActive throws and is caught.
                    if (objInstructionsBO.IsActive.ToLower() == "active")
                    {
                        objSPParameterCollection.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSPParameterCollection.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    objSPParameterCollection.Add("@CreatedBy", DbType.String, objInstructionsBO.CreatedBy, ParameterDirection.Input);
                    objSPParameterCollection.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objInstructionsBO.Action.ToLower() == "get")
                {
                    // get sends only CategoryId and MenuId as real values; every other input is
                    // null and the video table is empty.
                    objSPParameterCollection.Add("@InstructionsMasterId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSPParameterCollection.Add("@VideoId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSPParameterCollection.Add("@Instructions", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSPParameterCollection.Add("@FilePath", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSPParameterCollection.AddSQL("@VideoList", SqlDbType.Structured, VideoTable, ParameterDirection.Input);
                    objSPParameterCollection.Add("@InstructionType", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSPParameterCollection.Add("@CategoryId", DbType.Int32, objInstructionsBO.CategoryId, ParameterDirection.Input);
                    objSPParameterCollection.Add("@MenuId", DbType.Int32, objInstructionsBO.MenuId, ParameterDirection.Input);
                    objSPParameterCollection.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSPParameterCollection.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSPParameterCollection.Add("@IPAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objInstructionsBO.Action.ToLower() == "changestatus")
                {
                    // Targets one instruction by InstructionsMasterId and sends no CreatedBy or IP
                    // address.
                    objSPParameterCollection.Add("@InstructionsMasterId", DbType.Int32, objInstructionsBO.InstructionsMasterId, ParameterDirection.Input);
                    objSPParameterCollection.Add("@VideoId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSPParameterCollection.Add("@Instructions", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSPParameterCollection.Add("@FilePath", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSPParameterCollection.AddSQL("@VideoList", SqlDbType.Structured, VideoTable, ParameterDirection.Input);
                    objSPParameterCollection.Add("@InstructionType", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSPParameterCollection.Add("@CategoryId", DbType.Int32, objInstructionsBO.CategoryId, ParameterDirection.Input);
                    objSPParameterCollection.Add("@MenuId", DbType.Int32, objInstructionsBO.MenuId, ParameterDirection.Input);
                    // This branch uses an exact, case-sensitive match: only "Active" gives 1, so
                    // "active" gives 0. A null IsActive also gives 0 instead of throwing.
                    if (objInstructionsBO.IsActive == "Active")
                    {
                        objSPParameterCollection.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSPParameterCollection.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    objSPParameterCollection.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSPParameterCollection.Add("@IPAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objInstructionsBO.Action.ToLower() == "changevideostatus")
                {
                    // Targets one video by VideoId with the instruction id null, and records
                    // CreatedBy and the IP address.
                    objSPParameterCollection.Add("@InstructionsMasterId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSPParameterCollection.Add("@VideoId", DbType.Int32, objInstructionsBO.VideoId, ParameterDirection.Input);
                    objSPParameterCollection.Add("@Instructions", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSPParameterCollection.Add("@FilePath", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSPParameterCollection.AddSQL("@VideoList", SqlDbType.Structured, VideoTable, ParameterDirection.Input);
                    objSPParameterCollection.Add("@InstructionType", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSPParameterCollection.Add("@CategoryId", DbType.Int32, objInstructionsBO.CategoryId, ParameterDirection.Input);
                    objSPParameterCollection.Add("@MenuId", DbType.Int32, objInstructionsBO.MenuId, ParameterDirection.Input);
                    // Same exact-match rule as changestatus: only the text "Active" maps to 1.
                    if (objInstructionsBO.IsActive == "Active")
                    {
                        objSPParameterCollection.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSPParameterCollection.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    objSPParameterCollection.Add("@CreatedBy", DbType.String, objInstructionsBO.CreatedBy, ParameterDirection.Input);
                    objSPParameterCollection.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                // Added after the action-specific inputs in every case; both are read back once
                // the procedure has run.
                objSPParameterCollection.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSPParameterCollection.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Fills Ds with the procedure's result sets. The code below reads them by index,
                // Tables[0] for instructions and Tables[1] for videos, rather than by the names in
                // SpTblName.
                objCmd.ExecuteDataSet(CommandType.StoredProcedure, "SuperAdmin.SaveUpdateGetInstructionsNew", Ds, SpTblName, objSPParameterCollection);
                // Convert.ToString turns a null output value into an empty string instead of
                // throwing.
                string responseCode = Convert.ToString(objSPParameterCollection.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSPParameterCollection.GetOutputParamValue("@Rmessage"));
                List<InstructionsBO> objInstructionsBOList = new List<InstructionsBO>();
                if (Ds != null)
                {
                    // With no instruction rows, the procedure's own code and message are dropped
                    // and replaced by "0" and a fixed text, whatever the action was.
                    if (Ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow objdr in Ds.Tables[0].Rows)
                        {
                            // Each instruction row gets a new list filled from every row of
                            // Tables[1], with no matching by instruction. So 3 instructions and 2
                            // video rows give each instruction the same 2 videos. If only one
                            // table comes back, Tables[1] throws and the whole call reports code
                            // "0".
                            List<VideoList> objVideoList = new List<VideoList>();
                            if (Ds.Tables[1].Rows.Count > 0)
                            {
                                foreach (DataRow objVdr in Ds.Tables[1].Rows)
                                {
                                    // A DBNull in Id or IsActive makes Convert.ToInt32 throw
                                    // InvalidCastException, which ends the call in the catch.
                                    // DBNull in a text column becomes an empty string.
                                    objVideoList.Add(new VideoList()
                                    {
                                        Id = Convert.ToInt32(objVdr["Id"]),
                                        VideoFilePath = Convert.ToString(objVdr["FilePath"]),
                                        Title = Convert.ToString(objVdr["Title"]),
                                        Description = Convert.ToString(objVdr["Description"]),
                                        IsActive = Convert.ToInt32(objVdr["IsActive"]),

                                    });
                                }
                            }

                            // IsActive keeps the text form of the stored value rather than being
                            // mapped back to "Active".
                            objInstructionsBOList.Add(new InstructionsBO()
                            {
                                InstructionsMasterId = Convert.ToInt32(objdr["InstructionsMasterId"]),
                                CategoryId = Convert.ToInt32(objdr["CategoryId"]),
                                MenuId = Convert.ToInt32(objdr["MenuId"]),
                                MenuName = Convert.ToString(objdr["MenuName"]),
                                InstructionType = Convert.ToString(objdr["InstructionType"]),
                                Instructions = Convert.ToString(objdr["Instructions"]),
                                FilePath = Convert.ToString(objdr["FilePath"]),
                                IsActive = Convert.ToString(objdr["IsActive"]),
                                UploadDate = Convert.ToString(objdr["UploadDate"]),
                                VideoList = objVideoList

                            });
                        }
                        objResponse.responseObject = objInstructionsBOList;
                        objResponse.responseCode = responseCode;
                        // Counts instruction rows only; videos are not included.
                        objResponse.RecordCount = Ds.Tables[0].Rows.Count;
                        objResponse.responseMessage = responseMessage;
                    }
                    else
                    {
                        objResponse.responseMessage = "Record not exist in database";
                        objResponse.RecordCount = 0;
                        objResponse.responseCode = "0";
                    }
                }
                else
                {
                    objResponse.responseMessage = responseMessage;
                    objResponse.RecordCount = 0;
                    objResponse.responseCode = "0";
                }
            }
            catch (Exception ex)
            {
                // Any list built before the failure is not returned; only the code, message and a
                // zero count are set.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.RecordCount = 0;
            }

            return objResponse;
        }
    }
}
