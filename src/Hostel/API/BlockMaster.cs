/*
 * Runs the Hostel.AddBlockMaster stored procedure for one block request and turns its first result
 * table into a ResponseBlockMasterBO. Callers reach one lazily created BlockMaster through
 * _getInstance and call AddUpdateGetBlockMaster. The request's Action decides which block
 * parameters carry values. The procedure's @Rcode and @Rmessage output values, the mapped rows and
 * the row count go back in the response, and the same list is left in objBlockMasterBOList.
 * Exceptions are caught and reported in the response rather than thrown.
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
    public class BlockMaster
    {
        static BlockMaster blockMaster;
        /// <summary>
        /// Builds the instance on first read and returns that same object afterwards, so every
        /// caller shares it, together with objBlockMasterBOList.
        /// </summary>
        public static BlockMaster _getInstance
        {
            get
            {
                if (blockMaster == null)
                {
                    blockMaster = new BlockMaster();
                }
                return blockMaster;
            }
        }

        /// <summary>
        /// Replaced on each call; since the instance is shared, it holds the rows of whichever call
        /// ran last.
        /// </summary>
        public List<BlockMasterBO> objBlockMasterBOList { get; set; }

        public ResponseBlockMasterBO AddUpdateGetBlockMaster(BlockMasterBO objBlockMasterBO)
        {
            ResponseBlockMasterBO objResponse = new ResponseBlockMasterBO();
            try
            {
                Hashtable settings = new Hashtable();
                // GET Connection settings    
                String connectionString = (string)(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]);
                CommandExecutor ce = new CommandExecutor(connectionString, true);
                DataSet ds = new DataSet();
                string[] tablNames = new string[] { "Block Master" };

                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                spParams.Add("@SchoolId", DbType.Int32, objBlockMasterBO.SchoolId, ParameterDirection.Input);
                spParams.Add("@BranchId", DbType.Int32, objBlockMasterBO.BranchId, ParameterDirection.Input);
                spParams.Add("@Action", DbType.String, objBlockMasterBO.Action, ParameterDirection.Input);
                // The match ignores case, so "Save" and "UPDATE" both enter here, while a null
                // Action throws and ends in the catch. Any other action sends only school, branch
                // and action, with every block field as a database null.
                if (objBlockMasterBO.Action.ToLower() == "save" || objBlockMasterBO.Action.ToLower() == "update")
                {
                    if (objBlockMasterBO.Action.ToLower() == "save")
                    {
                        // A save sends no id; an update passes the caller's BlockId.
                        spParams.Add("@BlockId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        spParams.Add("@BlockId", DbType.Int32, objBlockMasterBO.BlockId, ParameterDirection.Input);
                    }
                    spParams.Add("@BlockName", DbType.String, objBlockMasterBO.BlockName, ParameterDirection.Input);
                    spParams.Add("@IsActive", DbType.String, objBlockMasterBO.IsActive, ParameterDirection.Input);
                    spParams.Add("@CreatedBy", DbType.Int32, objBlockMasterBO.CreatedBy, ParameterDirection.Input);
                }
                else
                {
                    spParams.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@BlockId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@BlockName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@IsActive", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                int val = ce.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "Hostel.AddBlockMaster", ds, tablNames, spParams);
                // Output values are read once ExecuteDataSet has returned; the Int16 code turns
                // into its string form, e.g. 1 becomes "1".
                string rCode = System.Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string rMessage = System.Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));
                List<BlockMasterBO> blockList = new List<BlockMasterBO>();
                // The property takes the list before it is filled, so afterwards it holds the same
                // rows as the response.
                objBlockMasterBOList = blockList;

                if (ds != null)
                {
                    // The rows come from Tables[0], by index. If no table was filled, this throws
                    // and the catch reports it.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // A DBNull in SchoolId, BlockId or IsActive makes Convert.ToInt32
                            // throw, losing the whole result; a DBNull text column becomes an
                            // empty string.
                            blockList.Add(new BlockMasterBO
                            {
                                SchoolId = Convert.ToInt32(dr["SchoolId"]),
                                BlockId = Convert.ToInt32(dr["BlockId"]),
                                BlockName = Convert.ToString(dr["BlockName"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                            });
                        }
                        objResponse.responseObject = blockList;
                        objResponse.responseCode = rCode;
                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseMessage = rMessage;
                    }
                    else
                    {
                        // With no rows, the code and message still pass through, but
                        // responseObject is left unassigned.
                        objResponse.responseCode = rCode;
                        objResponse.responseMessage = rMessage;
                        objResponse.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // On any failure the response carries "0" and the exception text.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
    }
}
