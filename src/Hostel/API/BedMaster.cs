/*
 * Creates, updates and lists hostel beds through two stored procedures, and both methods follow
 * the same steps. Each one chooses parameter values from the lower-cased Action and runs its
 * procedure. It then reads back @Rcode and @Rmessage and maps the first result table into
 * BedMasterBO rows. Both methods share the lazily created instance and overwrite its
 * objBedMasterBOList, so that property holds the rows of whichever method ran last. Exceptions
 * never leave either method; they become a response with code "0" and the exception message.
 */
using BusinessLayer.Hostel.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.Hostel.API
{
    /// <summary>
    /// Bed management backed by two stored procedures: SaveUpdateGetBedMaster for general bed
    /// operations, and CreateNewBedForGalbeliaSchool for creating a bed against a room and student.
    /// </summary>
    public class BedMaster
    {
        /// <summary>
        /// Backing field for _getInstance; null until first access.
        /// </summary>
        private static BedMaster bedMaster;
        /// <summary>
        /// Written by both methods, each time before rows are read.
        /// </summary>
        public List<BedMasterBO> objBedMasterBOList { get; set; }

        public static BedMaster _getInstance
        {
            get
            {
                if (bedMaster == null)
                {
                    bedMaster = new BedMaster();
                }
                return bedMaster;
            }
        }


        /// <summary>
        /// Sends location filters and Action on every call, then adds bed number, room and,
        /// depending on Action, category and active flag. The rows it maps carry building, block,
        /// floor and room names, bed, category and creation date. The procedure must return all
        /// fifteen mapped columns for the mapping to succeed.
        /// </summary>
        public ResponseBedMasterBO AddUpdateGetBedMaster(BedMasterBO objBedMasterBO)
        {
           
            ResponseBedMasterBO objDataResponse = new ResponseBedMasterBO();
            try
            {
                Hashtable Settings = new Hashtable();
               
                // Needs a live HTTP request and the "Setting" entry in application state; any
                // failure here is caught below.
                CommandExecutor cmd = new CommandExecutor((String)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                String[] tableNames = { "Bed Master" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                // These eight parameters are sent for every Action, whatever branch follows.
                parameters.Add("@BedId", DbType.Int32, objBedMasterBO.BedId, ParameterDirection.Input);
                parameters.Add("@BuildingId", DbType.Int32,objBedMasterBO.BuildingId, ParameterDirection.Input);
                parameters.Add("@BlockId", DbType.Int32, objBedMasterBO.BlockId, ParameterDirection.Input);
                parameters.Add("@FloorId", DbType.Int32,objBedMasterBO.FloorId, ParameterDirection.Input);
                parameters.Add("@BranchId", DbType.Int32, objBedMasterBO.BranchId, ParameterDirection.Input);
                parameters.Add("@SchoolId", DbType.Int32,objBedMasterBO.SchoolId, ParameterDirection.Input);
                parameters.Add("@Action", DbType.String, objBedMasterBO.Action, ParameterDirection.Input);
                parameters.Add("@CreatedBy", DbType.Int32, objBedMasterBO.CreatedBy, ParameterDirection.Input);

                // Save and update pass the caller's active flag together with category and room;
                // the flag is typed DbType.String although the property is an int.
                if (objBedMasterBO.Action.ToLower() == "save" || objBedMasterBO.Action.ToLower() == "update")
                {
                    parameters.Add("@BedNo", DbType.Int32, objBedMasterBO.BedNo, ParameterDirection.Input);
                    // CategoryId is sent as DbType.String here and in the fallback branch, while
                    // rows read it back with Convert.ToInt32.
                    parameters.Add("@CategoryId", DbType.String, objBedMasterBO.CategoryId, ParameterDirection.Input);
                    parameters.Add("@RoomId", DbType.Int32, objBedMasterBO.RoomId, ParameterDirection.Input);
                    parameters.Add("@IsActive", DbType.String, objBedMasterBO.IsActive, ParameterDirection.Input);


                }
                else if (objBedMasterBO.Action.ToLower() == "notassignedbed")
                {
                    // For "notassignedbed" no @CategoryId parameter is added at all and the active
                    // flag goes as NULL; otherwise it matches the fallback branch.
                    parameters.Add("@BedNo", DbType.Int32, objBedMasterBO.BedNo, ParameterDirection.Input);
                    parameters.Add("@RoomId", DbType.Int32, objBedMasterBO.RoomId, ParameterDirection.Input);
                    parameters.Add("@IsActive",DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    // Example: Action "Get" lower-cases to "get", matches neither earlier test and
                    // lands here, sending bed number, category and room with a NULL active flag.
                    parameters.Add("@BedNo", DbType.Int32, objBedMasterBO.BedNo, ParameterDirection.Input);
                    parameters.Add("@CategoryId", DbType.String, objBedMasterBO.CategoryId, ParameterDirection.Input);
                    parameters.Add("@RoomId", DbType.Int32, objBedMasterBO.RoomId, ParameterDirection.Input);
                    parameters.Add("@IsActive", DbType.String, DBNull.Value, ParameterDirection.Input);
                   

                }
                // Output parameters the procedure fills with a result code and message.
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmd.ExecuteDataSet(CommandType.StoredProcedure, "SaveUpdateGetBedMaster", ds, tableNames, parameters);

                // The outputs are read only after ExecuteDataSet returns, so they hold what the
                // procedure set.
                string Rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));


                // Published before any row is read, so a call returning no rows leaves the shared
                // property as an empty list.
                List<BedMasterBO> bedList = new List<BedMasterBO>();
                objBedMasterBOList = bedList;
                if (ds != null)
                {
                    // Only the first result table is used; a procedure that returns none makes
                    // Tables[0] throw into the catch.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // A missing column makes the DataRow indexer throw, and a NULL in an
                            // integer column makes Convert.ToInt32 throw; either failure discards
                            // all rows and yields code "0". The string columns pass through
                            // Convert.ToString, which does not throw on NULL.
                            bedList.Add(new BedMasterBO
                            {
                                FloorId = Convert.ToInt32(dr["FloorId"]),
                                FloorName = Convert.ToString(dr["FloorName"]),
                                BuildingId = Convert.ToInt32(dr["BuildingId"]),
                                BuildingName = Convert.ToString(dr["BuildingName"]),
                                BlockId = Convert.ToInt32(dr["BlockId"]),
                                BlockName = Convert.ToString(dr["BlockName"]),
                                RoomId = Convert.ToInt32(dr["RoomId"]),
                                RoomNo = Convert.ToString(dr["RoomNo"]),
                                BedId = Convert.ToInt32(dr["BedId"]),
                                BedNo = Convert.ToInt32(dr["BedNo"]),
                                CategoryId = Convert.ToInt32(dr["CategoryId"]),
                                CategoryName= Convert.ToString(dr["CategoryName"]),
                                SchoolId = Convert.ToInt32(dr["SchoolId"]),
                                IsActive = Convert.ToInt32( dr["IsActive"]),
                                CreatedDate = Convert.ToString(dr["CreatedDate"])
                            });
                        }

                        // RecordCount equals the first table's row count; for example, four beds
                        // returned give RecordCount 4.
                        objDataResponse.responseObject = bedList;
                        objDataResponse.responseCode = Rcode;
                        objDataResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objDataResponse.responseMessage = Rmessage;
                    }
                    else
                    {

                        // No rows: the procedure's code and message are kept and responseObject
                        // stays null.
                        objDataResponse.responseCode = Rcode;
                        objDataResponse.responseMessage = Rmessage;
                        objDataResponse.RecordCount = 0;

                    }
                }
            }
            catch (Exception ex)
            {
                // Failures inside this method report the fixed code "0" with the exception's
                // message and no rows.
                objDataResponse.responseCode = "0";
                objDataResponse.RecordCount = 0;
                objDataResponse.responseMessage = ex.Message;
            }
            return objDataResponse;

        }

        /// <summary>
        /// Creates or reads a bed tied to a room and a student through the second procedure. Only
        /// "save", in any casing, sends the student, active flag and creator; every other action
        /// sends just branch and room. Both branches add the same eight inputs in the same order,
        /// and only their values change.
        /// </summary>
        public ResponseBedMasterBO AddNewBedForGalbeliaSchool(BedMasterBO objBedMasterBO)
        {

            ResponseBedMasterBO objDataResponse = new ResponseBedMasterBO();
            try
            {
                Hashtable Settings = new Hashtable();

                CommandExecutor cmd = new CommandExecutor((String)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                String[] tableNames = { "Bed Master" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);

                parameters.Add("@Action", DbType.String, objBedMasterBO.Action, ParameterDirection.Input);

                if (objBedMasterBO.Action.ToLower() == "save")
                {
                    // BedId is NULL even for save, so the new bed's id comes from the procedure.
                    parameters.Add("@BedId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@BranchId", DbType.Int32, objBedMasterBO.BranchId, ParameterDirection.Input);
                    parameters.Add("@RoomId", DbType.Int32, objBedMasterBO.RoomId, ParameterDirection.Input);
                    parameters.Add("@StudentId", DbType.Int32, objBedMasterBO.StudentId, ParameterDirection.Input);
                    parameters.Add("@IsActive",DbType.Int32, objBedMasterBO.IsActive, ParameterDirection.Input);
                    parameters.Add("@CreatedBy", DbType.Int32, objBedMasterBO.CreatedBy, ParameterDirection.Input);
                    // CreatedOn is sent as NULL in both branches.
                    parameters.Add("@CreatedOn", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                }
                else
                {
                    // Non-save actions filter by branch and room only; the remaining inputs are
                    // NULL.
                    parameters.Add("@BedId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@BranchId", DbType.Int32, objBedMasterBO.BranchId, ParameterDirection.Input);
                    parameters.Add("@RoomId", DbType.Int32, objBedMasterBO.RoomId, ParameterDirection.Input);
                    parameters.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@CreatedOn", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[CreateNewBedForGalbeliaSchool]", ds, tableNames, parameters);

                string Rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));


                // As in the method above, the shared list is swapped in before rows are read.
                List<BedMasterBO> bedList = new List<BedMasterBO>();
                objBedMasterBOList = bedList;
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Rows here add the assignment id, student id and an integer CreatedBy
                            // to the bed and room fields. All twelve mapped columns must be
                            // present, and the integer ones non-NULL, or the catch takes over.
                            bedList.Add(new BedMasterBO
                            {
                               
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                FloorId = Convert.ToInt32(dr["FloorId"]),
                                FloorName = Convert.ToString(dr["FloorName"]),  
                                RoomId = Convert.ToInt32(dr["RoomId"]),
                                RoomNo = Convert.ToString(dr["RoomNo"]),
                                BedId = Convert.ToInt32(dr["BedId"]),
                                BedNo = Convert.ToInt32(dr["BedNo"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                CreatedBy = Convert.ToInt32(dr["CreatedBy"]),
                                CreatedDate= Convert.ToString(dr["CreatedDate"]),
                                AssignedId= Convert.ToInt32(dr["AssignedId"]),
                                StudentId=  Convert.ToInt32(dr["StudentId"])
                            });
                        }

                        // Example: one created bed returned as one row gives responseObject with
                        // one item and RecordCount 1.
                        objDataResponse.responseObject = bedList;
                        objDataResponse.responseCode = Rcode;
                        objDataResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objDataResponse.responseMessage = Rmessage;
                    }
                    else
                    {

                        objDataResponse.responseCode = Rcode;
                        objDataResponse.responseMessage = Rmessage;
                        objDataResponse.RecordCount = 0;

                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a failed row conversion, ends here with code "0".
                objDataResponse.responseCode = "0";
                objDataResponse.RecordCount = 0;
                objDataResponse.responseMessage = ex.Message;
            }
            return objDataResponse;

        }

    }
}
