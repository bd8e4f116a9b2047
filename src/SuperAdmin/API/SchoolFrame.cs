/*
 * Adds, updates, lists and changes the status of frame records scoped by branch, school, group and
 * category through two stored procedures, mapping the first result table into a flat list of
 * SchoolFrameBO. Both methods take the same path. They read the connection string from the
 * application's Setting table and add inputs by Action, with DBNull in unused slots. Then they add
 * @Rcode and @Rmessage as outputs, run the procedure, and read the outputs before the rows.
 * AddUpdateGetSchoolFrames differs only in sending MaxView as @CountLimit and reading the
 * CountLimit column back into MaxView. In both, any exception becomes a response with code "0" and
 * the exception message.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.SuperAdmin.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.SuperAdmin.API
{
    /// <summary>
    /// Holds no data between calls: both methods build their lists, parameters and DataSet as
    /// locals, so the single shared instance carries nothing across requests.
    /// </summary>
    public class SchoolFrame
    {
        /// <summary>
        /// Backing field for _getInstance; null until that property is first read.
        /// </summary>
        private static SchoolFrame schoolFrame;
        /// <summary>
        /// Lazy singleton without locking. Each call builds its own list, so objSchoolFrameBOList on
        /// it is not filled.
        /// </summary>
        public static SchoolFrame _getInstance
        {
            get
            {
                if (schoolFrame == null)
                {
                    schoolFrame = new SchoolFrame();
                }
                return schoolFrame;
            }
        }
        public List<SchoolFrameBO> objSchoolFrameBOList { get; set; }

        public ResponseSchoolFrameBO AddUpdateGetSchoolFrame(SchoolFrameBO objSchoolFrameBO)
        {
            ResponseSchoolFrameBO objResponseSchoolFrameBO = new ResponseSchoolFrameBO();
            
            try
            {
                Hashtable Setting = new Hashtable();
                // With no current HTTP context or no Setting entry, the indexer runs on null; the
                // NullReferenceException reaches the catch, which returns code "0".
                var coonection = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor ComExecuter = new CommandExecutor((string)coonection["ConnectionString"], true);
                DataSet DsData = new DataSet();
                // Name handed to ExecuteDataSet along with DsData; only Tables[0] is read back.
                String[] TableNames = { "Frame List" };

                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                // @Action is added before any check; a null Action gets this far but throws at the
                // first ToLower, so the caller sees code "0" and the exception message.
                parameters.Add("@Action", System.Data.DbType.String, objSchoolFrameBO.Action, ParameterDirection.Input);

                // Save sends @FrameId as DBNull, so the new frame's key comes from the procedure;
                // image, active flag and creator come from the request.
                if (objSchoolFrameBO.Action.ToLower() == "save")
                {
                    parameters.Add("@BranchId", System.Data.DbType.Int32, objSchoolFrameBO.BranchId, ParameterDirection.Input);
                    parameters.Add("@SchoolId", System.Data.DbType.Int32, objSchoolFrameBO.SchoolId, ParameterDirection.Input);
                    parameters.Add("@GroupId", System.Data.DbType.Int32, objSchoolFrameBO.GroupId, ParameterDirection.Input);
                    parameters.Add("@CategoryId", System.Data.DbType.Int32, objSchoolFrameBO.CategoryId, ParameterDirection.Input);
                    parameters.Add("@FrameId", System.Data.DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@FrameImage", System.Data.DbType.String, objSchoolFrameBO.FrameImage, ParameterDirection.Input);
                    parameters.Add("@IsActive", System.Data.DbType.Int32, objSchoolFrameBO.IsActive, ParameterDirection.Input);
                    parameters.Add("@CreatedBy", System.Data.DbType.Int32, objSchoolFrameBO.CreatedBy, ParameterDirection.Input);
                    parameters.Add("@IPAddress", System.Data.DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objSchoolFrameBO.Action.ToLower() == "get")
                {
                    // Get fills only the four scope ids (branch, school, group, category); image,
                    // status and creator go as DBNull.
                    parameters.Add("@BranchId", System.Data.DbType.Int32, objSchoolFrameBO.BranchId, ParameterDirection.Input);
                    parameters.Add("@SchoolId", System.Data.DbType.Int32, objSchoolFrameBO.SchoolId, ParameterDirection.Input);
                    parameters.Add("@GroupId", System.Data.DbType.Int32, objSchoolFrameBO.GroupId, ParameterDirection.Input);
                    parameters.Add("@CategoryId", System.Data.DbType.Int32, objSchoolFrameBO.CategoryId, ParameterDirection.Input);
                    parameters.Add("@FrameId", System.Data.DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@FrameImage", System.Data.DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@IsActive", System.Data.DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@CreatedBy", System.Data.DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@IPAddress", System.Data.DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objSchoolFrameBO.Action.ToLower() == "update")
                {
                    // Update names the frame by FrameId and sends its image and creator. @IsActive
                    // goes as DBNull, because status values travel only in the save and
                    // changestatus branches.
                    parameters.Add("@BranchId", System.Data.DbType.Int32, objSchoolFrameBO.BranchId, ParameterDirection.Input);
                    parameters.Add("@SchoolId", System.Data.DbType.Int32, objSchoolFrameBO.SchoolId, ParameterDirection.Input);
                    parameters.Add("@GroupId", System.Data.DbType.Int32, objSchoolFrameBO.GroupId, ParameterDirection.Input);
                    parameters.Add("@CategoryId", System.Data.DbType.Int32, objSchoolFrameBO.CategoryId, ParameterDirection.Input);
                    parameters.Add("@FrameId", System.Data.DbType.Int32, objSchoolFrameBO.FrameId, ParameterDirection.Input);
                    parameters.Add("@FrameImage", System.Data.DbType.String, objSchoolFrameBO.FrameImage, ParameterDirection.Input);
                    parameters.Add("@IsActive", System.Data.DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@CreatedBy", System.Data.DbType.Int32, objSchoolFrameBO.CreatedBy, ParameterDirection.Input);
                    parameters.Add("@IPAddress", System.Data.DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objSchoolFrameBO.Action.ToLower() == "changestatus")
                {
                    // Changestatus sends FrameId and the new IsActive along with the four scope
                    // ids, with image and creator as DBNull.
                    parameters.Add("@BranchId", System.Data.DbType.Int32, objSchoolFrameBO.BranchId, ParameterDirection.Input);
                    parameters.Add("@SchoolId", System.Data.DbType.Int32, objSchoolFrameBO.SchoolId, ParameterDirection.Input);
                    parameters.Add("@GroupId", System.Data.DbType.Int32, objSchoolFrameBO.GroupId, ParameterDirection.Input);
                    parameters.Add("@CategoryId", System.Data.DbType.Int32, objSchoolFrameBO.CategoryId, ParameterDirection.Input);
                    parameters.Add("@FrameId", System.Data.DbType.Int32, objSchoolFrameBO.FrameId, ParameterDirection.Input);
                    parameters.Add("@FrameImage", System.Data.DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@IsActive", System.Data.DbType.Int32, objSchoolFrameBO.IsActive, ParameterDirection.Input);
                    parameters.Add("@CreatedBy", System.Data.DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@IPAddress", System.Data.DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);

                }

                // The outputs follow the branches, so an Action outside the four known values
                // still sends @Action and both outputs but none of the scope or frame inputs.
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                                
                // The call fills DsData and writes the output values into the SpParameters object,
                // which is why they are read only afterwards.
                ComExecuter.ExecuteDataSet(CommandType.StoredProcedure, "[examptc].[AddUpdateGetSchoolFrame]", DsData, TableNames, parameters);

                // The Int16 code becomes text through Convert.ToString; a returned 1 reaches
                // responseCode as "1".
                String Rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                String Rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));

                List<SchoolFrameBO> objSchoolFrameBOList = new List<SchoolFrameBO>();

                if (DsData != null)
                {
                    // Tables[0] expects at least one result table; if DsData has none,
                    // IndexOutOfRangeException is caught and reported as code "0".
                    if (DsData.Tables[0].Rows.Count > 0)
                    {
                        // Each row maps by column name. A missing column makes the DataRow indexer
                        // throw ArgumentException, and a DBNull in an integer column makes
                        // Convert.ToInt32 throw InvalidCastException; both end in the catch.
                        foreach (DataRow row in DsData.Tables[0].Rows)
                        {
                            objSchoolFrameBOList.Add(new SchoolFrameBO()
                            {
                                FrameId = Convert.ToInt32(row["FrameId"]),
                                BranchId = Convert.ToInt32(row["BranchId"]),
                                SchoolId = Convert.ToInt32(row["SchoolId"]),
                                GroupId = Convert.ToInt32(row["GroupId"]),
                                GroupName = Convert.ToString(row["GroupName"]),
                                CategoryId = Convert.ToInt32(row["CategoryId"]),
                                CategoryName = Convert.ToString(row["CategoryName"]),
                                FrameImage = Convert.ToString(row["FrameImage"]),
                                IsActive = Convert.ToInt32(row["IsActive"]),
                                CreatedOn = Convert.ToString(row["CreatedOn"])
                            });
                        }

                        // The list itself becomes responseObject, assigned only after every row
                        // has mapped; two rows give two frames and a RecordCount of 2.
                        objResponseSchoolFrameBO.responseObject = objSchoolFrameBOList;
                        objResponseSchoolFrameBO.responseCode = Rcode;
                        objResponseSchoolFrameBO.RecordCount = DsData.Tables[0].Rows.Count;
                        objResponseSchoolFrameBO.responseMessage = Rmessage;

                    }
                    else
                    {

                        // An empty result sets only the code, the message and a count of 0.
                        // responseObject keeps its default.
                        objResponseSchoolFrameBO.responseCode = Rcode;
                        objResponseSchoolFrameBO.responseMessage = Rmessage;
                        objResponseSchoolFrameBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure above lands here: code "0", a zero count, the exception's message,
                // and responseObject left at its default.
                objResponseSchoolFrameBO.responseCode = "0";
                objResponseSchoolFrameBO.RecordCount = 0;
                objResponseSchoolFrameBO.responseMessage = ex.Message;
            }

            return objResponseSchoolFrameBO;
        }

        public ResponseSchoolFrameBO AddUpdateGetSchoolFrames(SchoolFrameBO objSchoolFrameBO)
        {
            ResponseSchoolFrameBO objResponseSchoolFrameBO = new ResponseSchoolFrameBO();
            
            try
            {
                Hashtable Setting = new Hashtable();
                // A missing HTTP context or Setting entry throws NullReferenceException here,
                // which the catch reports as code "0".
                var coonection = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor ComExecuter = new CommandExecutor((string)coonection["ConnectionString"], true);
                DataSet DsData = new DataSet();
                String[] TableNames = { "Frame List" };

                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                // A null Action passes this Add but throws at the ToLower that follows, so the
                // request ends in the catch.
                parameters.Add("@Action", System.Data.DbType.String, objSchoolFrameBO.Action, ParameterDirection.Input);

                if (objSchoolFrameBO.Action.ToLower() == "save")
                {
                    parameters.Add("@BranchId", System.Data.DbType.Int32, objSchoolFrameBO.BranchId, ParameterDirection.Input);
                    parameters.Add("@SchoolId", System.Data.DbType.Int32, objSchoolFrameBO.SchoolId, ParameterDirection.Input);
                    parameters.Add("@GroupId", System.Data.DbType.Int32, objSchoolFrameBO.GroupId, ParameterDirection.Input);
                    parameters.Add("@CategoryId", System.Data.DbType.Int32, objSchoolFrameBO.CategoryId, ParameterDirection.Input);
                    // Save and update send MaxView as @CountLimit; get and changestatus send
                    // DBNull in that slot.
                    parameters.Add("@CountLimit", System.Data.DbType.Int32, objSchoolFrameBO.MaxView, ParameterDirection.Input);
                    parameters.Add("@FrameId", System.Data.DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@FrameImage", System.Data.DbType.String, objSchoolFrameBO.FrameImage, ParameterDirection.Input);
                    parameters.Add("@IsActive", System.Data.DbType.Int32, objSchoolFrameBO.IsActive, ParameterDirection.Input);
                    parameters.Add("@CreatedBy", System.Data.DbType.Int32, objSchoolFrameBO.CreatedBy, ParameterDirection.Input);
                    parameters.Add("@IPAddress", System.Data.DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objSchoolFrameBO.Action.ToLower() == "get")
                {
                    // Get filters only by the four scope ids; @CountLimit, @FrameId, image, status
                    // and creator all go as DBNull.
                    parameters.Add("@BranchId", System.Data.DbType.Int32, objSchoolFrameBO.BranchId, ParameterDirection.Input);
                    parameters.Add("@SchoolId", System.Data.DbType.Int32, objSchoolFrameBO.SchoolId, ParameterDirection.Input);
                    parameters.Add("@GroupId", System.Data.DbType.Int32, objSchoolFrameBO.GroupId, ParameterDirection.Input);
                    parameters.Add("@CategoryId", System.Data.DbType.Int32, objSchoolFrameBO.CategoryId, ParameterDirection.Input);
                    parameters.Add("@CountLimit", System.Data.DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@FrameId", System.Data.DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@FrameImage", System.Data.DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@IsActive", System.Data.DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@CreatedBy", System.Data.DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@IPAddress", System.Data.DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objSchoolFrameBO.Action.ToLower() == "update")
                {
                    // Update identifies the frame by FrameId and sends its image, limit and
                    // creator, with @IsActive as DBNull.
                    parameters.Add("@BranchId", System.Data.DbType.Int32, objSchoolFrameBO.BranchId, ParameterDirection.Input);
                    parameters.Add("@SchoolId", System.Data.DbType.Int32, objSchoolFrameBO.SchoolId, ParameterDirection.Input);
                    parameters.Add("@GroupId", System.Data.DbType.Int32, objSchoolFrameBO.GroupId, ParameterDirection.Input);
                    parameters.Add("@CategoryId", System.Data.DbType.Int32, objSchoolFrameBO.CategoryId, ParameterDirection.Input);
                    parameters.Add("@CountLimit", System.Data.DbType.Int32, objSchoolFrameBO.MaxView, ParameterDirection.Input);
                    parameters.Add("@FrameId", System.Data.DbType.Int32, objSchoolFrameBO.FrameId, ParameterDirection.Input);
                    parameters.Add("@FrameImage", System.Data.DbType.String, objSchoolFrameBO.FrameImage, ParameterDirection.Input);
                    parameters.Add("@IsActive", System.Data.DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@CreatedBy", System.Data.DbType.Int32, objSchoolFrameBO.CreatedBy, ParameterDirection.Input);
                    parameters.Add("@IPAddress", System.Data.DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objSchoolFrameBO.Action.ToLower() == "changestatus")
                {
                    // Changestatus carries FrameId and the new IsActive; @CountLimit, image and
                    // creator go as DBNull.
                    parameters.Add("@BranchId", System.Data.DbType.Int32, objSchoolFrameBO.BranchId, ParameterDirection.Input);
                    parameters.Add("@SchoolId", System.Data.DbType.Int32, objSchoolFrameBO.SchoolId, ParameterDirection.Input);
                    parameters.Add("@GroupId", System.Data.DbType.Int32, objSchoolFrameBO.GroupId, ParameterDirection.Input);
                    parameters.Add("@CategoryId", System.Data.DbType.Int32, objSchoolFrameBO.CategoryId, ParameterDirection.Input);
                    parameters.Add("@CountLimit", System.Data.DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@FrameId", System.Data.DbType.Int32, objSchoolFrameBO.FrameId, ParameterDirection.Input);
                    parameters.Add("@FrameImage", System.Data.DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@IsActive", System.Data.DbType.Int32, objSchoolFrameBO.IsActive, ParameterDirection.Input);
                    parameters.Add("@CreatedBy", System.Data.DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@IPAddress", System.Data.DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);

                }

                // Added after the branches, so an unknown Action sends only @Action and these two
                // outputs.
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Fills DsData and the output values; the reads below depend on this call having
                // returned.
                ComExecuter.ExecuteDataSet(CommandType.StoredProcedure, "[examptc].[AddUpdateGetSchoolFrames]", DsData, TableNames, parameters);

                // As in the other method, the Int16 output is read as text, so 1 becomes "1".
                String Rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                String Rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));

                List<SchoolFrameBO> objSchoolFrameBOList = new List<SchoolFrameBO>();

                if (DsData != null)
                {
                    // Reading Tables[0] expects a result table; with none, the DataSet throws
                    // IndexOutOfRangeException and the catch returns code "0".
                    if (DsData.Tables[0].Rows.Count > 0)
                    {
                        // The result set must include a CountLimit column, since MaxView is read
                        // from it. Without that column, row["CountLimit"] throws ArgumentException
                        // and the whole call returns code "0" with no list.
                        foreach (DataRow row in DsData.Tables[0].Rows)
                        {
                            objSchoolFrameBOList.Add(new SchoolFrameBO()
                            {
                                FrameId = Convert.ToInt32(row["FrameId"]),
                                BranchId = Convert.ToInt32(row["BranchId"]),
                                SchoolId = Convert.ToInt32(row["SchoolId"]),
                                GroupId = Convert.ToInt32(row["GroupId"]),
                                GroupName = Convert.ToString(row["GroupName"]),
                                CategoryId = Convert.ToInt32(row["CategoryId"]),
                                CategoryName = Convert.ToString(row["CategoryName"]),
                                MaxView = Convert.ToInt32(row["CountLimit"]),
                                FrameImage = Convert.ToString(row["FrameImage"]),
                                IsActive = Convert.ToInt32(row["IsActive"]),
                                CreatedOn = Convert.ToString(row["CreatedOn"])
                            });
                        }

                        // The flat list is assigned only after all rows map, so a failure partway
                        // through never exposes a partial list.
                        objResponseSchoolFrameBO.responseObject = objSchoolFrameBOList;
                        objResponseSchoolFrameBO.responseCode = Rcode;
                        objResponseSchoolFrameBO.RecordCount = DsData.Tables[0].Rows.Count;
                        objResponseSchoolFrameBO.responseMessage = Rmessage;

                    }
                    else
                    {

                        // With no rows, the response carries only the procedure code, message and a
                        // count of 0.
                        objResponseSchoolFrameBO.responseCode = Rcode;
                        objResponseSchoolFrameBO.responseMessage = Rmessage;
                        objResponseSchoolFrameBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception above ends here with code "0", a zero count and the exception's
                // message; responseObject keeps its default.
                objResponseSchoolFrameBO.responseCode = "0";
                objResponseSchoolFrameBO.RecordCount = 0;
                objResponseSchoolFrameBO.responseMessage = ex.Message;
            }

            return objResponseSchoolFrameBO;
        }
    }
}
