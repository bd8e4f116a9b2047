/*
 * Reads and writes shift records through one stored procedure, Transport.SaveUpdateGetShiftMaster.
 * Callers reach it through a shared instance. The BO's Action ("get", "save", "update" or
 * "changestatus", matched case-insensitively) decides which values from shiftMasterList are sent
 * and which are sent as database null. The returned rows are mapped into ShiftMasterList items,
 * wrapped in one ShiftMasterBO and placed in the response. Failures and empty results come back as
 * code "0" with a message rather than as exceptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using BusinessLayer.CommonClass;
using BusinessLayer.HR.BO;
using BusinessLayer.Transport.BO;
using dal;

namespace BusinessLayer.Transport.API
{
    public class ShiftMaster
    {
        #region Propertires
        static ShiftMaster objectShiftMaster;
        /// <summary>
        /// Creates the instance on first access and returns that same object on every later access.
        /// </summary>
        public static ShiftMaster _getInstance
        {
            get
            {
                if (objectShiftMaster == null)
                {
                    objectShiftMaster = new ShiftMaster();
                }
                return objectShiftMaster;
            }
        }

        /// <summary>
        /// SaveUpdateGetShiftMaster builds its own local list of the same name and leaves this
        /// property unchanged.
        /// </summary>
        public List<ShiftMasterList> objShiftMasterList { get; set; }

        #endregion

        #region AddUpdatseShiftMaster
        /// <summary>
        /// Builds the parameters for the requested action, runs the procedure, and maps the first
        /// result table into the response. If Action is null, ToLower throws and the catch returns
        /// code "0".
        /// </summary>
        public ResponseShiftMasterBO SaveUpdateGetShiftMaster( ShiftMasterBO objShiftMasterBO)
        {
            ResponseShiftMasterBO objResponseShiftMasterBO = new ResponseShiftMasterBO();
            try
            {


                DataSet ObjDataSet = new DataSet();
                Hashtable objHashTable = new Hashtable();
                CommandExecutor ObjCommandExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] ArrayTable = { "Transport Master" };
                SpParameters ObjSpParameters1 = new SpParameters(RdbmsType.SqlServer);
                string ShiftName = "";
                string IsActive = "";
                int ShiftMasterId = 0;
                int BranchId = 0;




                #region Action

                // The action text is passed as given, so the procedure receives the caller's
                // original casing.
                ObjSpParameters1.Add("@Action", DbType.String, objShiftMasterBO.Action, ParameterDirection.Input);

                // An action outside these four adds no shift parameters, only @Action and the
                // outputs.
                if (objShiftMasterBO.Action.ToLower() == "get")
                {

                    // Only the last list item's BranchId survives the loop; an empty list leaves
                    // BranchId at 0.
                    foreach (var z in objShiftMasterBO.shiftMasterList)
                    {

                        BranchId = z.BranchId;

                    }
                    // For "get", everything except branch is sent as database null, including the
                    // IP address.
                    ObjSpParameters1.Add("@ShiftMasterId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    ObjSpParameters1.Add("@BranchId", DbType.String, BranchId, ParameterDirection.Input);
                    ObjSpParameters1.Add("@ShiftName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    ObjSpParameters1.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    ObjSpParameters1.Add("@IsActive", DbType.String, DBNull.Value, ParameterDirection.Input);
                    ObjSpParameters1.Add("@ipAddress", DbType.String, DBNull.Value, ParameterDirection.Input);



                }


                else if (objShiftMasterBO.Action.ToLower() == "update")
                {

                    // Each iteration overwrites the values, so a multi-item list updates only the
                    // last item's values.
                    foreach (var z in objShiftMasterBO.shiftMasterList)
                    {

                        ShiftMasterId = z.ShiftMasterId;
                        BranchId = z.BranchId;
                        ShiftName = z.ShiftName;
                        IsActive = z.IsActive;

                    }
                    ObjSpParameters1.Add("@ShiftMasterId", DbType.Int32, ShiftMasterId, ParameterDirection.Input);
                    ObjSpParameters1.Add("@BranchId", DbType.String, BranchId, ParameterDirection.Input);
                    ObjSpParameters1.Add("@ShiftName", DbType.String, ShiftName, ParameterDirection.Input);
                    ObjSpParameters1.Add("@CreatedBy", DbType.String, objShiftMasterBO.CreatedBy, ParameterDirection.Input);
                    ObjSpParameters1.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    // Only "active", in any case, maps to 1; any other text, including the empty
                    // default, maps to 0. A null IsActive throws into the catch.
                    if (IsActive.ToLower() == "active")
                    {
                        ObjSpParameters1.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        ObjSpParameters1.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }


                else if (objShiftMasterBO.Action.ToLower() == "save")
                {

                    // Same last-item-wins rule; the shift id is not read, because @ShiftMasterId
                    // is sent as null for a new record.
                    foreach (var z in objShiftMasterBO.shiftMasterList)
                    {


                        BranchId = z.BranchId;
                        ShiftName = z.ShiftName;
                        IsActive = z.IsActive;

                    }

                    ObjSpParameters1.Add("@ShiftMasterId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    ObjSpParameters1.Add("@BranchId", DbType.String, BranchId, ParameterDirection.Input);
                    ObjSpParameters1.Add("@ShiftName", DbType.String, ShiftName, ParameterDirection.Input);
                    ObjSpParameters1.Add("@CreatedBy", DbType.String, objShiftMasterBO.CreatedBy, ParameterDirection.Input);
                    ObjSpParameters1.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    if (IsActive.ToLower() == "active")
                    {
                        ObjSpParameters1.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        ObjSpParameters1.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }

                }
                else if (objShiftMasterBO.Action.ToLower() == "changestatus")
                {

                    // Status change uses the id, branch and status from the last item, and sends
                    // the shift name as null.
                    foreach (var z in objShiftMasterBO.shiftMasterList)
                    {

                        ShiftMasterId = z.ShiftMasterId;
                        BranchId = z.BranchId;
                        IsActive = z.IsActive;

                    }

                    ObjSpParameters1.Add("@ShiftMasterId", DbType.Int32, ShiftMasterId, ParameterDirection.Input);
                    ObjSpParameters1.Add("@BranchId", DbType.String, BranchId, ParameterDirection.Input);
                    ObjSpParameters1.Add("@ShiftName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    ObjSpParameters1.Add("@CreatedBy", DbType.String, objShiftMasterBO.CreatedBy, ParameterDirection.Input);
                    ObjSpParameters1.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    if (IsActive.ToLower() == "active")
                    {
                        ObjSpParameters1.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        ObjSpParameters1.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }


                }


                #endregion

                // The output parameters are added for every action, including unrecognised ones.
                ObjSpParameters1.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ObjSpParameters1.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);


                // Rows land in the first table of ObjDataSet; the output codes are readable only
                // after this call returns.
                ObjCommandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "Transport.SaveUpdateGetShiftMaster"
                    , ObjDataSet, ArrayTable, ObjSpParameters1);
                // This local list hides the public property of the same name.
                List<ShiftMasterList> objShiftMasterList = new List<ShiftMasterList>();

                string StrProcReResult1 = Convert.ToString(ObjSpParameters1.GetOutputParamValue("@Rcode"));
                string StrProcReMsg = Convert.ToString(ObjSpParameters1.GetOutputParamValue("@Rmessage"));


                if (ObjDataSet != null)
                {
                    // Reading Tables[0] throws if the procedure returned no result set; the catch
                    // then reports code "0".
                    if (ObjDataSet.Tables[0].Rows.Count > 0)
                    {


                        foreach (DataRow objrow in ObjDataSet.Tables[0].Rows)
                        {


                            // Column names must match the procedure's result. A database null in
                            // ShiftMasterId or BranchId makes Convert.ToInt32 throw, while null
                            // text columns become "".
                            objShiftMasterList.Add(new ShiftMasterList()
                            {

                                ShiftMasterId = Convert.ToInt32(objrow["ShiftMasterId"]),
                                BranchId = Convert.ToInt32(objrow["BranchId"]),
                                ShiftName = Convert.ToString(objrow["ShiftName"]),
                                BranchName = Convert.ToString(objrow["BranchName"]),
                                IsActive = Convert.ToString(objrow["IsActive"])
                              
                            });
                        }
                        // All mapped rows are wrapped in a single ShiftMasterBO, so responseObject
                        // always holds exactly one element here.
                        List<ShiftMasterBO> objList = new List<ShiftMasterBO>();
                        objList.Add(new ShiftMasterBO()
                        {

                            shiftMasterList = objShiftMasterList

                        });




                        // On success, the code and message come from the procedure, and
                        // RecordCount equals the number of rows mapped.
                        objResponseShiftMasterBO.responseCode = StrProcReResult1;
                        objResponseShiftMasterBO.RecordCount = ObjDataSet.Tables[0].Rows.Count;
                        objResponseShiftMasterBO.responseObject = objList;
                        objResponseShiftMasterBO.responseMessage = StrProcReMsg;
                    }
                    else
                    {
                        // With zero rows, this branch returns code "0" even if the procedure's own
                        // @Rcode reported success, for example after a save that returns nothing.
                        objResponseShiftMasterBO.responseMessage = "No Record exist";
                        objResponseShiftMasterBO.RecordCount = 0;
                        objResponseShiftMasterBO.responseCode = "0";
                    }


                }


            }
            catch (Exception ex)
            {
                // Any exception yields code "0", a zero count and the exception text, with
                // responseObject left unset.
                objResponseShiftMasterBO.responseCode = "0";
                objResponseShiftMasterBO.RecordCount = 0;
                objResponseShiftMasterBO.responseMessage = ex.Message;
                
            }
            return objResponseShiftMasterBO;
        }
        #endregion


    }
}
