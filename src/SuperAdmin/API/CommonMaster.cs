/*
 * Sends save, update, get and changestatus requests for common masters and their values to SQL
 * Server stored procedures, and turns the first result table back into a response object. Each
 * public method reads the connection string from the application's "Setting" table. Where the
 * action needs them, it builds procedure parameters from the request's Action and from the last
 * item of the request list. It then runs the procedure through CommandExecutor and reads the
 * @Rcode and @Rmessage output values. Rows come back as list items wrapped in a single
 * CommonMasterBO, and exceptions are caught and reported through responseCode "0" rather than
 * thrown.
 */
using BusinessLayer.SuperAdmin.BO;
using dal;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.UI;
using System.Collections;
namespace BusinessLayer.SuperAdmin.API
{
    /// <summary>
    /// The methods read none of the class's properties; each call builds its own executor,
    /// parameters and dataset, so a result depends only on the request passed in and the database.
    /// </summary>
    public class CommonMaster
    {
        /// <summary>
        /// Backing field for _getInstance; stays null until the getter is first read.
        /// </summary>
        static CommonMaster commonMaster;
        /// <summary>
        /// Returns one shared instance, created on first read and handed back on every later read;
        /// the class has no declared constructor, so the public default one still lets callers make
        /// other instances with new.
        /// </summary>
        public static CommonMaster _getInstance
        {
            get
            {
                // The null test makes creation happen on the first read only; later reads go
                // straight to the return.
                if (commonMaster == null)
                {
                    commonMaster = new CommonMaster();
                }
                return commonMaster;
            }
        }
        /// <summary>
        /// Not filled by SaveUpdateGetCommonMaster or SaveUpdateGetInventoryCommonMaster, which
        /// build their own list on each call that reaches the stored procedure.
        /// </summary>
        public List<CommonMasterList> objCommonMasterList { get; set; }
        public ResponseCommonMasterBO SaveUpdateGetCommonMaster(CommonMasterBO objCommonMasterBO)
        {
            ResponseCommonMasterBO objResponseCommonMasterBO = new ResponseCommonMasterBO();
            // Reading the connection string is inside the try, so a null HttpContext.Current or a
            // missing "Setting" entry ends in the catch with a NullReferenceException message, as
            // a database error does.
            try
            {
                Hashtable hashtable = new Hashtable();

                /*create command executer object*/
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"], true);
                /*dataset to get data from database*/
                DataSet objDataSet = new DataSet();
                //table name for response 
                string[] objTableIDs = { "Student Master" };
                //create object for sp prameter
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                //add action paramter
                objSpParameters.Add("@Action", DbType.String, objCommonMasterBO.Action, ParameterDirection.Input);
                //commonmaster  parameter
                string IsActive = ""; string commonMasterName = ""; int BranchId = 0; int commonmasterCode = 0; int CommonmasterId = 0;
                // A null Action throws on ToLower here and is reported through the catch. An
                // Action matching none of the four branches adds no master parameters, so the
                // procedure receives only @Action and the two outputs.
                if (objCommonMasterBO.Action.ToLower() == "save")
                {
                    // Only the last list item counts, because each pass overwrites the locals. For
                    // items with codes 3 and 8, the procedure gets code 8. An empty list leaves
                    // code 0 and name "", and a null list throws and goes to the catch.
                    foreach (var commonMasterList in objCommonMasterBO.commonMasterList)
                    {
                        commonmasterCode = commonMasterList.CommonMasterCode;
                        commonMasterName = commonMasterList.CommonMasterName;
                        IsActive = commonMasterList.IsActive;
                      

                    }
                    // Save passes DBNull as the id; only update and changestatus take an id from
                    // the request.
                    objSpParameters.Add("@CommonMasterId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterCode", DbType.Int32, commonmasterCode, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterName", DbType.String, commonMasterName, ParameterDirection.Input);

                    // The check lowercases IsActive, so "Active", "ACTIVE" and "active" all give
                    // 1, and any other text, including "" from an empty list, gives 0. A null
                    // IsActive on the last item throws here and ends in the catch.
                    if (IsActive.ToLower() == "active")
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }
                else if (objCommonMasterBO.Action.ToLower() == "update")
                {
                    // Update takes code, name and id from the last item of the list, overwriting
                    // on each pass as in save.
                    foreach (var commonMasterList in objCommonMasterBO.commonMasterList)
                    {
                        commonmasterCode = commonMasterList.CommonMasterCode;
                        commonMasterName = commonMasterList.CommonMasterName;
                        CommonmasterId = commonMasterList.CommonMasterId;
                      
                    }
                    // Here the last item's id goes into @CommonMasterId, where save sends DBNull.
                    objSpParameters.Add("@CommonMasterId", DbType.Int32, CommonmasterId, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterCode", DbType.Int32, commonmasterCode, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterName", DbType.String, commonMasterName, ParameterDirection.Input);
                    if (IsActive.ToLower() == "active")
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }
                else if (objCommonMasterBO.Action.ToLower() == "get")
                {
                   
                    // Get sends DBNull for id, code and name and never reads commonMasterList, so
                    // a null list causes no error for this action.
                    objSpParameters.Add("@CommonMasterId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterCode", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    if (IsActive.ToLower() == "active")
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }
                else if (objCommonMasterBO.Action.ToLower() == "changestatus")
                {
                    // Changestatus reads only the status and id, again from the last item; code
                    // and name go to the procedure as DBNull.
                    foreach (var studCatlist in objCommonMasterBO.commonMasterList)
                    {
                      
                        IsActive = studCatlist.IsActive;
                        CommonmasterId = studCatlist.CommonMasterId;
                    }
                    objSpParameters.Add("@CommonMasterId", DbType.Int32, CommonmasterId, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterCode", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // isActive starts at 0 and becomes 1 only when the lowercased status is
                    // "active", so both branches pass the same local.
                    int isActive = 0;
                    if (IsActive.ToLower() == "active")
                    {
                        isActive = 1;
                        objSpParameters.Add("@IsActive", DbType.Int32, isActive, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, isActive, ParameterDirection.Input);
                    }
                }
                //add output prameter
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // Both outputs are registered before execution so GetOutputParamValue can read
                // them once the call returns; their starting values are 0 and "".
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Runs the procedure in the SuperAdmin schema and fills objDataSet; the output
                // parameters hold the procedure's values only after this returns.
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SuperAdmin.SaveUpdategetCommonMaster", objDataSet, objTableIDs, objSpParameters);

                //get output prameter 
                string rCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                // Convert.ToString turns a null or DBNull output into "", so rCode and rMessage
                // are never null. @Rcode is an Int16, so a code of 1 arrives as the string "1".
                string rMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<CommonMasterList> objCommonMasterList = new List<CommonMasterList>();
                // If the procedure returns no result set, Tables[0] below throws
                // IndexOutOfRangeException and the call ends in the catch with that message.
                if (objDataSet != null)
                {
                    //check dataset have rows
                    if (objDataSet.Tables[0].Rows.Count > 0)
                    {
                        // Each row of the first table becomes one CommonMasterList. A DBNull id or
                        // code makes Convert.ToInt32 throw, which drops every row and sends the
                        // call to the catch. A DBNull name or status becomes "", and a missing
                        // column throws ArgumentException.
                        foreach (DataRow dataRow in objDataSet.Tables[0].Rows)
                        {
                            objCommonMasterList.Add(new CommonMasterList()
                            {
                                CommonMasterId = Convert.ToInt32(dataRow["CommonMasterId"]),
                                CommonMasterCode = Convert.ToInt32(dataRow["CommonMasterCode"]),
                                CommonMasterName = Convert.ToString(dataRow["CommonMasterName"]),
                                IsActive = Convert.ToString(dataRow["IsActive"]),

                            });
                        }

                        // The rows are wrapped in one CommonMasterBO inside a one-element list, so
                        // callers find them in the commonMasterList of that single element of
                        // responseObject.
                        List<CommonMasterBO> objCommonMasterListBO = new List<CommonMasterBO>();
                        objCommonMasterListBO.Add(new CommonMasterBO() { commonMasterList = objCommonMasterList });
                        // The procedure's code and message reach the response only on this path,
                        // when at least one row came back.
                        objResponseCommonMasterBO.responseCode = rCode;
                        objResponseCommonMasterBO.responseMessage = rMessage;
                        // RecordCount equals the number of rows mapped: four rows give RecordCount
                        // 4 and four list items.
                        objResponseCommonMasterBO.RecordCount = objDataSet.Tables[0].Rows.Count;
                        objResponseCommonMasterBO.responseObject = objCommonMasterListBO;
                    }
                    else
                    {
                        // With zero rows, rCode and rMessage from the procedure are dropped. The
                        // response gets responseCode "0", this fixed message and RecordCount 0,
                        // and responseObject is not assigned. A call whose procedure returns no
                        // rows is therefore reported like a missing record, whatever the action
                        // was.
                        objResponseCommonMasterBO.responseMessage = "Recorc not exist in database";
                        objResponseCommonMasterBO.RecordCount = 0;
                        objResponseCommonMasterBO.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // On any exception, responseCode becomes "0" and the message carries ex.Message.
                // RecordCount and responseObject are not assigned on this path, and the exception
                // is not rethrown.
                objResponseCommonMasterBO.responseCode = "0";
                objResponseCommonMasterBO.responseMessage = ex.Message;
            }
            //return response
            return objResponseCommonMasterBO;
        }

        /// <summary>
        /// Follows the same flow as SaveUpdateGetCommonMaster against
        /// SaveUpdategetInventoryCommonMaster. It also sends the request's BranchId and SchoolId
        /// for every action, and reads branch id and branch name back for each row.
        /// </summary>
        public ResponseCommonMasterBO SaveUpdateGetInventoryCommonMaster(CommonMasterBO objCommonMasterBO)
        {
            ResponseCommonMasterBO objResponseCommonMasterBO = new ResponseCommonMasterBO();
            try
            {
                Hashtable hashtable = new Hashtable();

                /*create command executer object*/
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"], true);
                /*dataset to get data from database*/
                DataSet objDataSet = new DataSet();
                //table name for response 
                string[] objTableIDs = { "Student Master" };
                //create object for sp prameter
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                //add action paramter
                objSpParameters.Add("@Action", DbType.String, objCommonMasterBO.Action, ParameterDirection.Input);
                //commonmaster  parameter
                string IsActive = ""; string commonMasterName = ""; int BranchId = 0; int commonmasterCode = 0; int CommonmasterId = 0;
                // BranchId and SchoolId come from the top-level request, not from list items. They
                // are added before the action test, so they are sent even when Action matches no
                // branch.
                objSpParameters.Add("@BranchId", DbType.Int32, objCommonMasterBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@SchoolId", DbType.Int32, objCommonMasterBO.SchoolId, ParameterDirection.Input);

                // As in SaveUpdateGetCommonMaster, a null Action throws here and is reported
                // through the catch with responseCode "0".
                if (objCommonMasterBO.Action.ToLower() == "save")
                {
                    // The last list item supplies code, name and status; for an empty list the
                    // procedure receives code 0, name "" and status 0.
                    foreach (var commonMasterList in objCommonMasterBO.commonMasterList)
                    {
                        commonmasterCode = commonMasterList.CommonMasterCode;
                        commonMasterName = commonMasterList.CommonMasterName;
                        IsActive = commonMasterList.IsActive;
                        


                    }
                    // DBNull id on save; the branch and school ids added earlier travel with it.
                    objSpParameters.Add("@CommonMasterId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterCode", DbType.Int32, commonmasterCode, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterName", DbType.String, commonMasterName, ParameterDirection.Input);
                  
                    // Lowercased comparison: any casing of "active" gives 1, anything else gives
                    // 0, and a null status throws into the catch.
                    if (IsActive.ToLower() == "active")
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }
                else if (objCommonMasterBO.Action.ToLower() == "update")
                {
                    // Update overwrites code, name and id from each item in turn, keeping the last
                    // item's values.
                    foreach (var commonMasterList in objCommonMasterBO.commonMasterList)
                    {
                        commonmasterCode = commonMasterList.CommonMasterCode;
                        commonMasterName = commonMasterList.CommonMasterName;
                        CommonmasterId = commonMasterList.CommonMasterId;
                       
                    }
                    // The last item's id identifies the record here, while the branch and school
                    // ids still come from the request object.
                    objSpParameters.Add("@CommonMasterId", DbType.Int32, CommonmasterId, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterCode", DbType.Int32, commonmasterCode, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterName", DbType.String, commonMasterName, ParameterDirection.Input);
                    if (IsActive.ToLower() == "active")
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }
                else if (objCommonMasterBO.Action.ToLower() == "get")
                {
                  
                    // Get sends DBNull for id, code and name and does not touch commonMasterList;
                    // the rows returned are narrowed only by @BranchId, @SchoolId and @IsActive.
                    objSpParameters.Add("@CommonMasterId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterCode", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    if (IsActive.ToLower() == "active")
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }

                }
                else if (objCommonMasterBO.Action.ToLower() == "changestatus")
                {
                    // Status and id come from the last item, so sending several items still
                    // changes just one id.
                    foreach (var studCatlist in objCommonMasterBO.commonMasterList)
                    {
                     
                        IsActive = studCatlist.IsActive;
                        CommonmasterId = studCatlist.CommonMasterId;
                    }
                    objSpParameters.Add("@CommonMasterId", DbType.Int32, CommonmasterId, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterCode", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // 0 unless the lowercased status is "active", in which case 1; both branches
                    // pass the same local.
                    int isActive = 0;
                    if (IsActive.ToLower() == "active")
                    {
                        isActive = 1;
                        objSpParameters.Add("@IsActive", DbType.Int32, isActive, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, isActive, ParameterDirection.Input);
                    }
                }
                //add output prameter
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // Registered before the call so their values can be read back after it; a failing
                // procedure still leaves them readable only if execution itself did not throw.
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure name has no schema prefix, so SQL Server resolves it through the
                // default schema of the connection's user and then dbo.
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SaveUpdategetInventoryCommonMaster", objDataSet, objTableIDs, objSpParameters);

                //get output prameter 
                string rCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                // Null or DBNull outputs become "" through Convert.ToString, so neither string is
                // null.
                string rMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<CommonMasterList> objCommonMasterList = new List<CommonMasterList>();
                // A result with no tables makes Tables[0] throw IndexOutOfRangeException, which
                // the catch turns into responseCode "0".
                if (objDataSet != null)
                {
                    //check dataset have rows
                    if (objDataSet.Tables[0].Rows.Count > 0)
                    {
                        // BranchId, CommonMasterId and CommonMasterCode must be non-null in every
                        // row, or Convert.ToInt32 throws and no rows are returned. BranchName,
                        // CommonMasterName and IsActive map DBNull to "".
                        foreach (DataRow dataRow in objDataSet.Tables[0].Rows)
                        {
                            objCommonMasterList.Add(new CommonMasterList()
                            {
                                BranchId = Convert.ToInt32(dataRow["BranchId"]),
                                BranchName = Convert.ToString(dataRow["BranchName"]),
                                CommonMasterId = Convert.ToInt32(dataRow["CommonMasterId"]),
                                CommonMasterCode = Convert.ToInt32(dataRow["CommonMasterCode"]),
                                CommonMasterName = Convert.ToString(dataRow["CommonMasterName"]),
                                IsActive = Convert.ToString(dataRow["IsActive"]),

                            });
                        }

                        // Same wrapping as the non-inventory method: a single CommonMasterBO
                        // carrying every mapped row.
                        List<CommonMasterBO> objCommonMasterListBO = new List<CommonMasterBO>();
                        objCommonMasterListBO.Add(new CommonMasterBO() { commonMasterList = objCommonMasterList });
                        // Procedure code and message are passed through unchanged only when rows
                        // exist.
                        objResponseCommonMasterBO.responseCode = rCode;
                        objResponseCommonMasterBO.responseMessage = rMessage;
                        // For example, three returned rows give RecordCount 3.
                        objResponseCommonMasterBO.RecordCount = objDataSet.Tables[0].Rows.Count;
                        objResponseCommonMasterBO.responseObject = objCommonMasterListBO;
                    }
                    else
                    {
                        // Zero rows replace the procedure's code and message with "0" and this
                        // fixed text, regardless of action.
                        objResponseCommonMasterBO.responseMessage = "Recorc not exist in database";
                        objResponseCommonMasterBO.RecordCount = 0;
                        objResponseCommonMasterBO.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Exceptions set responseCode "0" and ex.Message; the remaining response fields
                // are left as the new object had them.
                objResponseCommonMasterBO.responseCode = "0";
                objResponseCommonMasterBO.responseMessage = ex.Message;
            }
            //return response
            return objResponseCommonMasterBO;
        }
        /* commonmastervalues */
        public List<CommonMasterValueList> objCommonMasterValueList { get; set; }
        public ResponseCommonMasterBO SaveUpdateGetCommonMasterValue(CommonMasterBO objCommonMasterBO)
        {
            ResponseCommonMasterBO objResponseCommonMasterBO = new ResponseCommonMasterBO();
            try
            {
                Hashtable hashtable = new Hashtable();

                /*create command executer object*/
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"], true);
                /*dataset to get data from database*/
                DataSet objDataSet = new DataSet();
                //table name for response 
                string[] objTableIDs = { "Student Master" };
                //create object for sp prameter
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                //add action paramter
                objSpParameters.Add("@Action", DbType.String, objCommonMasterBO.Action, ParameterDirection.Input);
                //commonmaster  parameter
                string IsActive = ""; string commonMasterValueName = ""; int commonmasterCode = 0, CommonMasterValueId = 0,
                    commonMasterValueCode = 0, priorityno = 0, branchid = 0;
                // A null Action throws on ToLower and ends in the catch; an unknown Action sends
                // only @Action and the outputs.
                if (objCommonMasterBO.Action.ToLower() == "save")
                {
                    // Each pass overwrites the locals, so code, value code, priority, branch, name
                    // and status all come from the last item. An empty list sends zeros, name ""
                    // and status 0.
                    foreach (var commonMasterValuelist in objCommonMasterBO.commonMasterValueList)
                    {
                        commonmasterCode = commonMasterValuelist.CommonMasterCode;
                        commonMasterValueCode = commonMasterValuelist.CommonMasterValueCode;
                        priorityno = commonMasterValuelist.PriorityNo;
                        branchid = commonMasterValuelist.BranchId;
                        commonMasterValueName = commonMasterValuelist.CommonMasterValueName;
                        IsActive = commonMasterValuelist.IsActive;
                    }
                    // Save passes DBNull as the value id; update and changestatus pass the id from
                    // the request.
                    objSpParameters.Add("@CommonMasterValueId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterCode", DbType.Int32, commonmasterCode, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterValueName", DbType.String, commonMasterValueName, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterValueCode", DbType.Int32, commonMasterValueCode, ParameterDirection.Input);
                    objSpParameters.Add("@PriorityNo", DbType.Int32, priorityno, ParameterDirection.Input);
                    // The branch id comes from the list item here, not from the request's own
                    // BranchId.
                    objSpParameters.Add("@BranchId", DbType.Int32, branchid, ParameterDirection.Input);

                    // This is an exact, case-sensitive comparison: only "Active" gives 1, while
                    // "active" or "ACTIVE" give 0. A null status gives 0 without throwing, unlike
                    // the lowercased checks in the common master methods.
                    if (IsActive == "Active")
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }
                else if (objCommonMasterBO.Action.ToLower() == "update")
                {
                    // Update reads the full set of fields, including the value id, from the last
                    // item.
                    foreach (var commonMasterValuelist in objCommonMasterBO.commonMasterValueList)
                    {
                        commonmasterCode = commonMasterValuelist.CommonMasterCode;
                        CommonMasterValueId = commonMasterValuelist.CommonMasterValueId;
                        commonMasterValueCode = commonMasterValuelist.CommonMasterValueCode;
                        priorityno = commonMasterValuelist.PriorityNo;
                        branchid = commonMasterValuelist.BranchId;
                        commonMasterValueName = commonMasterValuelist.CommonMasterValueName;
                        IsActive = commonMasterValuelist.IsActive;
                    }
                    // The value id from the last item identifies the row being updated; the other
                    // six inputs carry its new values.
                    objSpParameters.Add("@CommonMasterValueId", DbType.Int32, CommonMasterValueId, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterCode", DbType.Int32, commonmasterCode, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterValueName", DbType.String, commonMasterValueName, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterValueCode", DbType.Int32, commonMasterValueCode, ParameterDirection.Input);
                    objSpParameters.Add("@PriorityNo", DbType.Int32, priorityno, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, branchid, ParameterDirection.Input);
                    if (IsActive == "Active")
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }
                else if (objCommonMasterBO.Action.ToLower() == "get")
                {
                    // Get needs a non-null list here, unlike the common master get. It filters by
                    // the last item's code and branch, so an empty list sends code 0 and branch 0.
                    foreach (var commonMasterValuelist in objCommonMasterBO.commonMasterValueList)
                    {
                        commonmasterCode = commonMasterValuelist.CommonMasterCode;
                       
                        branchid = commonMasterValuelist.BranchId;
                    
                    }
                    objSpParameters.Add("@CommonMasterValueId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterCode", DbType.Int32, commonmasterCode, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterValueName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterValueCode", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PriorityNo", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, branchid, ParameterDirection.Input);
                    // Get sends DBNull for status, while save, update and changestatus send 0 or
                    // 1.
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                }
                else if (objCommonMasterBO.Action.ToLower() == "changestatus")
                {
                    // Changestatus reads code, value id, branch and status from the last item and
                    // leaves the name, value code and priority unread.
                    foreach (var commonMasterValuelist in objCommonMasterBO.commonMasterValueList)
                    {
                        commonmasterCode = commonMasterValuelist.CommonMasterCode;
                        CommonMasterValueId = commonMasterValuelist.CommonMasterValueId;
                        branchid = commonMasterValuelist.BranchId;
                        IsActive = commonMasterValuelist.IsActive;
                    }
                    // The name, value code and priority go as DBNull, so only id, code, branch and
                    // status reach the procedure with values.
                    objSpParameters.Add("@CommonMasterValueId", DbType.Int32, CommonMasterValueId, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterCode", DbType.Int32, commonmasterCode, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterValueName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterValueCode", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PriorityNo", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, branchid, ParameterDirection.Input);
                    // Same exact-match rule as save: only "Active" becomes 1.
                    if (IsActive == "Active")
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }

                //add output prameter
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // Output parameters are registered before execution so their values can be read
                // once it returns.
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Runs the value procedure in the SuperAdmin schema and loads its results into
                // objDataSet.
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SuperAdmin.SaveUpdateGetCommonMasterValue", objDataSet, objTableIDs, objSpParameters);

                //get output prameter 
                string rCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                // Convert.ToString maps a null or DBNull output to "", so rMessage is never null.
                string rMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                // This local list hides the objCommonMasterValueList property, which this method
                // leaves unchanged.
                List<CommonMasterValueList> objCommonMasterValueList = new List<CommonMasterValueList>();
                if (objDataSet != null)
                {
                    //check dataset have rows
                    if (objDataSet.Tables[0].Rows.Count > 0)
                    {
                        // Every row needs non-null CommonMasterValueId, CommonMasterCode,
                        // CommonMasterValueCode, PriorityNo and BranchId. A DBNull in any of them
                        // throws in Convert.ToInt32 and fails the whole call through the catch.
                        // The three text columns map DBNull to "".
                        foreach (DataRow dataRow in objDataSet.Tables[0].Rows)
                        {
                            objCommonMasterValueList.Add(new CommonMasterValueList()
                            {
                                CommonMasterValueId = Convert.ToInt32(dataRow["CommonMasterValueId"]),
                                CommonMasterCode = Convert.ToInt32(dataRow["CommonMasterCode"]),
                                CommonMasterValueCode = Convert.ToInt32(dataRow["CommonMasterValueCode"]),
                                CommonMasterValueName = Convert.ToString(dataRow["CommonMasterValueName"]),
                                BranchName = Convert.ToString(dataRow["BranchName"]),
                                CommonMasterName = Convert.ToString(dataRow["CommonMasterName"]),
                                PriorityNo = Convert.ToInt32(dataRow["PriorityNo"]),
                                BranchId = Convert.ToInt32(dataRow["BranchId"]),
                                IsActive = Convert.ToString(dataRow["IsActive"])
                            });
                        }

                        // The rows go into commonMasterValueList of a single CommonMasterBO, not
                        // into commonMasterList.
                        List<CommonMasterBO> objCommonMasterListBO = new List<CommonMasterBO>();
                        objCommonMasterListBO.Add(new CommonMasterBO() { commonMasterValueList = objCommonMasterValueList });
                        objResponseCommonMasterBO.responseCode = rCode;
                        objResponseCommonMasterBO.responseMessage = rMessage;
                        // RecordCount is the row count of the first table; for example, six rows
                        // give 6.
                        objResponseCommonMasterBO.RecordCount = objDataSet.Tables[0].Rows.Count;
                        objResponseCommonMasterBO.responseObject = objCommonMasterListBO;
                    }
                    else
                    {
                        // With no rows, the procedure's own code and message are replaced by "0"
                        // and this fixed text.
                        objResponseCommonMasterBO.responseMessage = "Recorc not exist in database";
                        objResponseCommonMasterBO.RecordCount = 0;
                        objResponseCommonMasterBO.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Exceptions surface only as responseCode "0" with ex.Message; nothing is rethrown
                // to the caller.
                objResponseCommonMasterBO.responseCode = "0";
                objResponseCommonMasterBO.responseMessage = ex.Message;
            }
            //return response
            return objResponseCommonMasterBO;
        }



        /// <summary>
        /// Follows the same flow as SaveUpdateGetCommonMasterValue against
        /// SaveUpdateGetInventoryCommonMasterValue. Unlike SaveUpdateGetInventoryCommonMaster, it
        /// sends no request-level BranchId or SchoolId; the branch comes from the last list item.
        /// </summary>
        public ResponseCommonMasterBO SaveUpdateGetInventoryCommonMasterValue(CommonMasterBO objCommonMasterBO)
        {
            ResponseCommonMasterBO objResponseCommonMasterBO = new ResponseCommonMasterBO();
            try
            {
                Hashtable hashtable = new Hashtable();

                /*create command executer object*/
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"], true);
                /*dataset to get data from database*/
                DataSet objDataSet = new DataSet();
                //table name for response 
                string[] objTableIDs = { "Student Master" };
                //create object for sp prameter
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                //add action paramter
                objSpParameters.Add("@Action", DbType.String, objCommonMasterBO.Action, ParameterDirection.Input);
                //commonmaster  parameter
                string IsActive = ""; string commonMasterValueName = ""; int commonmasterCode = 0, CommonMasterValueId = 0,
                    commonMasterValueCode = 0, priorityno = 0, branchid = 0;
                // Action is lowercased only for this test; the original text still goes to
                // @Action.
                if (objCommonMasterBO.Action.ToLower() == "save")
                {
                    // The last item wins for every field; two items with priorities 1 and 5 send
                    // priority 5.
                    foreach (var commonMasterValuelist in objCommonMasterBO.commonMasterValueList)
                    {
                        commonmasterCode = commonMasterValuelist.CommonMasterCode;
                        commonMasterValueCode = commonMasterValuelist.CommonMasterValueCode;
                        priorityno = commonMasterValuelist.PriorityNo;
                        branchid = commonMasterValuelist.BranchId;
                        commonMasterValueName = commonMasterValuelist.CommonMasterValueName;
                        IsActive = commonMasterValuelist.IsActive;
                    }
                    // Save sends DBNull for the value id and takes the other six inputs from the
                    // last item.
                    objSpParameters.Add("@CommonMasterValueId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterCode", DbType.Int32, commonmasterCode, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterValueName", DbType.String, commonMasterValueName, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterValueCode", DbType.Int32, commonMasterValueCode, ParameterDirection.Input);
                    objSpParameters.Add("@PriorityNo", DbType.Int32, priorityno, ParameterDirection.Input);
                    // @BranchId here is the list item's branch id, so a caller must set it on the
                    // item rather than on the request.
                    objSpParameters.Add("@BranchId", DbType.Int32, branchid, ParameterDirection.Input);

                    // Case-sensitive: only "Active" maps to 1, and a null or differently cased
                    // status maps to 0.
                    if (IsActive == "Active")
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }
                else if (objCommonMasterBO.Action.ToLower() == "update")
                {
                    // Update copies every field of the last item, including its value id.
                    foreach (var commonMasterValuelist in objCommonMasterBO.commonMasterValueList)
                    {
                        commonmasterCode = commonMasterValuelist.CommonMasterCode;
                        CommonMasterValueId = commonMasterValuelist.CommonMasterValueId;
                        commonMasterValueCode = commonMasterValuelist.CommonMasterValueCode;
                        priorityno = commonMasterValuelist.PriorityNo;
                        branchid = commonMasterValuelist.BranchId;
                        commonMasterValueName = commonMasterValuelist.CommonMasterValueName;
                        IsActive = commonMasterValuelist.IsActive;
                    }
                    // The last item's value id identifies the record to change.
                    objSpParameters.Add("@CommonMasterValueId", DbType.Int32, CommonMasterValueId, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterCode", DbType.Int32, commonmasterCode, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterValueName", DbType.String, commonMasterValueName, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterValueCode", DbType.Int32, commonMasterValueCode, ParameterDirection.Input);
                    objSpParameters.Add("@PriorityNo", DbType.Int32, priorityno, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, branchid, ParameterDirection.Input);
                    if (IsActive == "Active")
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }
                else if (objCommonMasterBO.Action.ToLower() == "get")
                {
                    // A null list throws here and ends in the catch; an empty list sends code 0
                    // and branch 0 as the filter.
                    foreach (var commonMasterValuelist in objCommonMasterBO.commonMasterValueList)
                    {
                        commonmasterCode = commonMasterValuelist.CommonMasterCode;

                        branchid = commonMasterValuelist.BranchId;

                    }
                    objSpParameters.Add("@CommonMasterValueId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterCode", DbType.Int32, commonmasterCode, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterValueName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterValueCode", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PriorityNo", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, branchid, ParameterDirection.Input);
                    // Status is DBNull for get, so the status value is not part of this request.
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                }
                else if (objCommonMasterBO.Action.ToLower() == "changestatus")
                {
                    // Changestatus takes id, code, branch and status from the last item only.
                    foreach (var commonMasterValuelist in objCommonMasterBO.commonMasterValueList)
                    {
                        commonmasterCode = commonMasterValuelist.CommonMasterCode;
                        CommonMasterValueId = commonMasterValuelist.CommonMasterValueId;
                        branchid = commonMasterValuelist.BranchId;
                        IsActive = commonMasterValuelist.IsActive;
                    }
                    objSpParameters.Add("@CommonMasterValueId", DbType.Int32, CommonMasterValueId, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterCode", DbType.Int32, commonmasterCode, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterValueName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CommonMasterValueCode", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PriorityNo", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, branchid, ParameterDirection.Input);
                    // Exact match again: "Active" gives 1, everything else, including null, gives
                    // 0.
                    if (IsActive == "Active")
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }

                //add output prameter
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // Registered before execution; their values are read right after the call below
                // returns.
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Called without a schema prefix, so SQL Server resolves the name through the
                // user's default schema and then dbo.
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SaveUpdateGetInventoryCommonMasterValue", objDataSet, objTableIDs, objSpParameters);

                //get output prameter 
                string rCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                // A local list that hides the objCommonMasterValueList property, so repeated calls
                // never share results through the instance.
                List<CommonMasterValueList> objCommonMasterValueList = new List<CommonMasterValueList>();
                if (objDataSet != null)
                {
                    //check dataset have rows
                    if (objDataSet.Tables[0].Rows.Count > 0)
                    {
                        // A DBNull in any of the five integer columns throws and fails the call; a
                        // missing column name throws ArgumentException with the same result.
                        foreach (DataRow dataRow in objDataSet.Tables[0].Rows)
                        {
                            objCommonMasterValueList.Add(new CommonMasterValueList()
                            {
                                CommonMasterValueId = Convert.ToInt32(dataRow["CommonMasterValueId"]),
                                CommonMasterCode = Convert.ToInt32(dataRow["CommonMasterCode"]),
                                CommonMasterValueCode = Convert.ToInt32(dataRow["CommonMasterValueCode"]),
                                CommonMasterValueName = Convert.ToString(dataRow["CommonMasterValueName"]),
                                BranchName = Convert.ToString(dataRow["BranchName"]),
                                CommonMasterName = Convert.ToString(dataRow["CommonMasterName"]),
                                PriorityNo = Convert.ToInt32(dataRow["PriorityNo"]),
                                BranchId = Convert.ToInt32(dataRow["BranchId"]),
                                IsActive = Convert.ToString(dataRow["IsActive"])
                            });
                        }

                        // Rows are wrapped in a single CommonMasterBO through its
                        // commonMasterValueList, matching the shape returned by
                        // SaveUpdateGetCommonMasterValue.
                        List<CommonMasterBO> objCommonMasterListBO = new List<CommonMasterBO>();
                        objCommonMasterListBO.Add(new CommonMasterBO() { commonMasterValueList = objCommonMasterValueList });
                        objResponseCommonMasterBO.responseCode = rCode;
                        objResponseCommonMasterBO.responseMessage = rMessage;
                        objResponseCommonMasterBO.RecordCount = objDataSet.Tables[0].Rows.Count;
                        objResponseCommonMasterBO.responseObject = objCommonMasterListBO;
                    }
                    else
                    {
                        // Zero rows give responseCode "0", RecordCount 0 and this fixed message,
                        // and the procedure's outputs are dropped.
                        objResponseCommonMasterBO.responseMessage = "Recorc not exist in database";
                        objResponseCommonMasterBO.RecordCount = 0;
                        objResponseCommonMasterBO.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Any exception gives responseCode "0" and the exception's message; RecordCount
                // and responseObject are not set on this path.
                objResponseCommonMasterBO.responseCode = "0";
                objResponseCommonMasterBO.responseMessage = ex.Message;
            }
            //return response
            return objResponseCommonMasterBO;
        }
    }
}
