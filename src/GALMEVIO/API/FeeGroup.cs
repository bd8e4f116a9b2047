/*
 * Runs fee-group stored procedures and turns their results into response objects.
 * SaveUpdateGetFeeGroup maps the request's Action to one parameter set for a single procedure that
 * saves, updates, lists or deletes groups, then copies the returned rows into typed FeeGroupList
 * items. The three distribution methods each send a branch id to their own procedure and return
 * the first result table as one JSON string. Every method reads @Rcode and @Rmessage after
 * execution and turns any exception into code "0" with the exception message. Callers go through
 * the shared _getInstance object, and each call replaces its objFeeGroupList property.
 */
using BusinessLayer.GALMEVIO.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    /// <summary>
    /// API FOR FEE GROUP
    /// </summary>
    public class FeeGroup
    {
        // create a singletone object
        static FeeGroup feeGroup = null;
        /// <summary>
        /// Lazily creates the one shared instance on first read, and every later read returns that
        /// same object, so objFeeGroupList is seen by every caller that goes through it.
        /// </summary>
        public static FeeGroup _getInstance
        {
            get
            {
                if (feeGroup == null)
                {
                    feeGroup = new FeeGroup();
                }
                return feeGroup;
            }
        }
        /// <summary>
        /// Holds the rows of the latest call made on the shared instance: SaveUpdateGetFeeGroup
        /// points it at the list it fills, and each distribution method resets it to a new empty
        /// list.
        /// </summary>
        public List<FeeGroupList> objFeeGroupList { set; get; }

        /// <summary>
        /// SAVE AND UPDATE FEE GROUP
        /// </summary>
        public ResponseFeeGroupBO SaveUpdateGetFeeGroup(FeeGroupBO objFeeGroupBO)
        {
            // Builds one parameter set for Fee.AddUpdateGetFeeGroup from Action, runs it and
            // returns the rows it yields. Action is lower-cased before matching, so "Save" and
            // "SAVE" both take the save branch. A null Action or a null feeGroupList throws inside
            // the try and comes back as code "0" with the exception message.
            ResponseFeeGroupBO objResponseFeeGroupBO = new ResponseFeeGroupBO();
            try
            {
                DataSet ds = new DataSet();
                DataTable dt = new DataTable();
                Hashtable hshTabel = new Hashtable();
                // The connection string is read from the Hashtable stored under "Setting" in the
                // web application state. Outside an HTTP request HttpContext.Current is null, so
                // this line throws and the catch below reports the error.
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsTable = new DataSet();
                string[] tableName = { "Fee Group" };
                SpParameters objSpParameters = new SpParameters(App.DBType);
                // @Action is sent as given. An Action that matches none of the four branches below
                // gets no other input parameters, only the two output parameters added after them.
                objSpParameters.Add("@Action", System.Data.DbType.String, objFeeGroupBO.Action, ParameterDirection.Input);
                string FeeGroup_ = "";
                string Isactive = "";
                // These defaults are what the procedure receives when feeGroupList is empty: ids
                // of 0 and empty strings. An empty IsActive maps to @IsActive 0 further down.
                int BranchId = 0;
                int FeeGroupId = 0;
                int CreatedBy = 0;
                if((objFeeGroupBO.Action).ToLower()=="save")
                {
                    // Each pass overwrites the locals, so only the last item in feeGroupList is
                    // sent. For a list holding items with FeeGroupId 4 and 9, the procedure
                    // receives the values of item 9 alone.
                    foreach (var feeGroup in objFeeGroupBO.feeGroupList)
                    {
                        BranchId = feeGroup.BranchId;
                        FeeGroupId = feeGroup.FeeGroupId;
                        FeeGroup_ = feeGroup.FeeGroup;
                        Isactive = feeGroup.IsActive;
                        CreatedBy = feeGroup.CreatedBy;
                    }
                    // Save sends DBNull for @FeeGroupId and ignores the item's id, while update
                    // and delete send the id read from the item.
                    objSpParameters.Add("@FeeGroupId", System.Data.DbType.Int32, System.DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", System.Data.DbType.Int32, BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@FeeGroup", System.Data.DbType.String, FeeGroup_, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", System.Data.DbType.Int32, CreatedBy, ParameterDirection.Input);
                    // Only the text "active", in any letter case, becomes 1; any other value, such
                    // as "Inactive" or an empty string, becomes 0. A null IsActive makes ToLower
                    // throw, which ends in the catch.
                    if (Isactive.ToLower() == "active")
                    {
                        objSpParameters.Add("@IsActive", System.Data.DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", System.Data.DbType.Int32, 0, ParameterDirection.Input);
                    }
                    // The caller's IP address from the shared helper is sent in every one of the
                    // four action branches.
                    objSpParameters.Add("@ipAddress", System.Data.DbType.String, CommonClass.CommonMethods.GetIPAddress() , ParameterDirection.Input);
                }
                else if ((objFeeGroupBO.Action).ToLower() == "update")
                {
                    // As in save, the last item in the list wins. Unlike save, update sends that
                    // item's FeeGroupId instead of DBNull.
                    foreach (var feeGroup in objFeeGroupBO.feeGroupList)
                    {
                        FeeGroup_ = feeGroup.FeeGroup;
                        BranchId = feeGroup.BranchId;
                        Isactive = feeGroup.IsActive;
                        CreatedBy = feeGroup.CreatedBy;
                        FeeGroupId = feeGroup.FeeGroupId;
                    }
                    objSpParameters.Add("@FeeGroupId", System.Data.DbType.Int32, FeeGroupId, ParameterDirection.Input);
                    objSpParameters.Add("@FeeGroup", System.Data.DbType.String, FeeGroup_, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", System.Data.DbType.String, BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", System.Data.DbType.Int32, CreatedBy, ParameterDirection.Input);
                    if (Isactive.ToLower() == "active")
                    {
                        objSpParameters.Add("@IsActive", System.Data.DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", System.Data.DbType.Int32, 0, ParameterDirection.Input);
                    }
                    objSpParameters.Add("@ipAddress", System.Data.DbType.String, CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if ((objFeeGroupBO.Action).ToLower() == "get")
                {
                    // Listing reads only BranchId from the last item, and every other input goes
                    // as DBNull.
                    foreach (var feeGroup in objFeeGroupBO.feeGroupList)
                    {
                        BranchId = feeGroup.BranchId;
                    }
                    objSpParameters.Add("@FeeGroupId", System.Data.DbType.Int32, System.DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@FeeGroup", System.Data.DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", System.Data.DbType.Int32, BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", System.Data.DbType.Int32, System.DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", System.Data.DbType.Int32, System.DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ipAddress", System.Data.DbType.String, CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if ((objFeeGroupBO.Action).ToLower() == "delete")
                {
                    // Delete takes only FeeGroupId and BranchId from the last item, and the
                    // remaining inputs go as DBNull.
                    foreach (var feeGroup in objFeeGroupBO.feeGroupList)
                    {
                        BranchId = feeGroup.BranchId;
                        FeeGroupId = feeGroup.FeeGroupId;
                    }
                    objSpParameters.Add("@FeeGroupId", System.Data.DbType.Int32, FeeGroupId, ParameterDirection.Input);
                    objSpParameters.Add("@FeeGroup", System.Data.DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", System.Data.DbType.Int32, BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", System.Data.DbType.Int32, System.DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", System.Data.DbType.Int32, System.DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ipAddress", System.Data.DbType.String, CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                // The two output parameters are registered for every action and read back only
                // after the procedure has run.
                objSpParameters.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);

                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.AddUpdateGetFeeGroup", dsTable, tableName, objSpParameters);
                // Convert.ToString turns the output values into text, so an Rcode of 1 reaches the
                // response as "1", and a null or DBNull value becomes an empty string.
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                // The rows are built in a list local to this call; the shared instance keeps a
                // reference to it, so its property holds only the most recent result.
                List<FeeGroupList> feeGroupRows = new List<FeeGroupList>();
                objFeeGroupList = feeGroupRows;
                if (dsTable != null)
                {
                    // If dsTable holds no table at all, Tables[0] throws and the catch reports the
                    // error with code "0".
                    if (dsTable.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsTable.Tables[0].Rows)
                        {
                            // Columns are read by name. A missing column, or a DBNull in an
                            // integer column, throws and aborts the whole call instead of skipping
                            // that row. A DBNull in a text column becomes an empty string.
                            feeGroupRows.Add(new FeeGroupList
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                FeeGroupId = Convert.ToInt32(dr["FeeGroupId"]),
                                FeeGroup = Convert.ToString(dr["FeeGroup"]),
                                CreatedBy = Convert.ToInt32(dr["CreatedBy"]),
                                IsActive = Convert.ToString(dr["IsActive"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"]),

                            });
                        }
                        // The rows are wrapped in one FeeGroupBO inside a one-item list, so
                        // callers find them in the feeGroupList of the first element of
                        // responseObject.
                        List<FeeGroupBO> objects = new List<FeeGroupBO>();
                        objects.Add(new FeeGroupBO()
                        {
                            feeGroupList = feeGroupRows
                        });
                        objResponseFeeGroupBO.responseCode = Rcode;
                        objResponseFeeGroupBO.responseMessage = Rmessage;
                        // RecordCount is the number of returned rows, e.g. 3 for three fee groups,
                        // and it matches the length of the wrapped list.
                        objResponseFeeGroupBO.RecordCount = dsTable.Tables[0].Rows.Count;
                        objResponseFeeGroupBO.responseObject = objects;
                      
                      

                    }
                    else
                    {
                        // For any action, getting no rows back produces this fixed message with
                        // code "0". The procedure's own @Rcode and @Rmessage are dropped, and
                        // responseObject is left unset.
                        objResponseFeeGroupBO.responseMessage = "Record not exist in database";
                        objResponseFeeGroupBO.RecordCount = 0;
                        objResponseFeeGroupBO.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                var st = new StackTrace();
                // Failures report code "0", the same code as an empty result, so only the message
                // tells the two apart. RecordCount and responseObject keep their defaults.
                objResponseFeeGroupBO.responseCode = "0";
               
                objResponseFeeGroupBO.responseMessage = ex.Message;
            }
            return objResponseFeeGroupBO;
        }
        /*
         DESCRIPTION - GET STUDENT DISTRIBUTION FOR FEE GROUPWISE
         */
        public ResponseFeeGroupBO GetStudentDistributionFeeGroupWise(FeeGroupBO objFeeGroupBO)
        {
            // Sends BranchId to [Fee].[StudentDistributionFeeGroupWise] and returns its first
            // result table as one JSON string. The columns are not mapped, so whatever columns the
            // procedure returns pass to the caller unchanged.
            ResponseFeeGroupBO objResponseFeeGroupBO = new ResponseFeeGroupBO();
            try
            {
                DataSet ds = new DataSet();
                DataTable dt = new DataTable();
                string dtString = string.Empty;
                Hashtable hshTabel = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsTable = new DataSet();
                string[] tableName = { "Fee Group" };
                SpParameters objSpParameters = new SpParameters(App.DBType);
                objSpParameters.Add("@BranchId", System.Data.DbType.String, objFeeGroupBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[Fee].[StudentDistributionFeeGroupWise]", dsTable, tableName, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                // Clears any list left in the shared property by an earlier SaveUpdateGetFeeGroup
                // call; this method never fills it.
                objFeeGroupList = new List<FeeGroupList>();
                if (dsTable != null)
                {
                    if (dsTable.Tables[0].Rows.Count > 0)
                    {
                        // Json.NET writes a DataTable as an array of row objects keyed by column
                        // name, e.g. two rows become [{...},{...}]. With no rows this line is
                        // skipped and dtString stays empty.
                        dtString = JsonConvert.SerializeObject(dsTable.Tables[0]);
                    }
                       
                        // Unlike SaveUpdateGetFeeGroup, an empty table still produces a response
                        // that carries the procedure's Rcode and Rmessage, with RecordCount 0 and
                        // an empty dtasstring.
                        List<FeeGroupBO> objects = new List<FeeGroupBO>();
                        // model property only assign only single value for resolved the JSON error so i not return as list
                        objects.Add(new FeeGroupBO()
                        {
                            dtasstring = dtString,
                           
                        });
                        objResponseFeeGroupBO.responseCode = Rcode;
                        // RecordCount counts table rows, not the characters of the JSON string.
                        objResponseFeeGroupBO.RecordCount = dsTable.Tables[0].Rows.Count;
                        objResponseFeeGroupBO.responseObject = objects;
                        objResponseFeeGroupBO.responseMessage = Rmessage;
                }
                else
                {
                    objResponseFeeGroupBO.responseMessage = "Record not exist in database";
                    objResponseFeeGroupBO.RecordCount = 0;
                    objResponseFeeGroupBO.responseCode = "0";
                }
            }
            catch (Exception ex)
            {
                var st = new StackTrace();
                // An exception leaves RecordCount and responseObject at their defaults, with code
                // "0" and the exception message.
                objResponseFeeGroupBO.responseCode = "0";
                objResponseFeeGroupBO.responseMessage = ex.Message;
            }
            return objResponseFeeGroupBO;
        }
        /*
        DESCRIPTION --- GET STUDENT DISTRIBUTION FOR FEE GROUP GENDER WISE
        */
        public ResponseFeeGroupBO GetStudentDistributionFeeGroupGenderWise(FeeGroupBO objFeeGroupBO)
        {
            // Follows the same flow as GetStudentDistributionFeeGroupWise but calls
            // [Fee].[StudentDistributionFeeGroupGenderWise], so the JSON layout is whatever
            // columns that procedure returns.
            ResponseFeeGroupBO objResponseFeeGroupBO = new ResponseFeeGroupBO();
            try
            {
                DataSet ds = new DataSet();
                DataTable dt = new DataTable();
                string dtString = string.Empty;
                Hashtable hshTabel = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsTable = new DataSet();
                string[] tableName = { "Fee Group" };
                SpParameters objSpParameters = new SpParameters(App.DBType);
                objSpParameters.Add("@BranchId", System.Data.DbType.String, objFeeGroupBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[Fee].[StudentDistributionFeeGroupGenderWise]", dsTable, tableName, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                // Resets the shared objFeeGroupList to an empty list, as the other distribution
                // methods do.
                objFeeGroupList = new List<FeeGroupList>();
                if (dsTable != null)
                {
                    // Only a non-empty table is serialized, so zero rows leave dtasstring as an
                    // empty string rather than "[]".
                    if (dsTable.Tables[0].Rows.Count > 0)
                    {
                        dtString = JsonConvert.SerializeObject(dsTable.Tables[0]);
                    }

                    List<FeeGroupBO> objects = new List<FeeGroupBO>();
                    // model property only assign only single value for resolved the JSON error so i not return as list
                    objects.Add(new FeeGroupBO()
                    {
                        dtasstring = dtString,

                    });
                    objResponseFeeGroupBO.responseCode = Rcode;
                    // With zero rows RecordCount is 0, but responseCode and responseMessage still
                    // come from the procedure.
                    objResponseFeeGroupBO.RecordCount = dsTable.Tables[0].Rows.Count;
                    objResponseFeeGroupBO.responseObject = objects;
                    objResponseFeeGroupBO.responseMessage = Rmessage;
                }
                else
                {
                    objResponseFeeGroupBO.responseMessage = "Record not exist in database";
                    objResponseFeeGroupBO.RecordCount = 0;
                    objResponseFeeGroupBO.responseCode = "0";
                }
            }
            catch (Exception ex)
            {
                var st = new StackTrace();
                objResponseFeeGroupBO.responseCode = "0";
                objResponseFeeGroupBO.responseMessage = ex.Message;
            }
            return objResponseFeeGroupBO;
        }
        /*
        DESCRIPTION --- Student Distribution Category Wise
        */
        public ResponseFeeGroupBO GetStudentDistributiontype(FeeGroupBO objFeeGroupBO)
        {
            // Follows the same flow again with [Fee].[TypeWiseStdDistribution]; only the procedure
            // name differs from the gender-wise method.
            ResponseFeeGroupBO objResponseFeeGroupBO = new ResponseFeeGroupBO();
            try
            {
                DataSet ds = new DataSet();
                DataTable dt = new DataTable();
                string dtString = string.Empty;
                Hashtable hshTabel = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsTable = new DataSet();
                string[] tableName = { "Fee Group" };
                SpParameters objSpParameters = new SpParameters(App.DBType);
                objSpParameters.Add("@BranchId", System.Data.DbType.String, objFeeGroupBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[Fee].[TypeWiseStdDistribution]", dsTable, tableName, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                objFeeGroupList = new List<FeeGroupList>();
                if (dsTable != null)
                {
                    if (dsTable.Tables[0].Rows.Count > 0)
                    {
                        // The serialized table becomes the dtasstring of the single FeeGroupBO
                        // returned below.
                        dtString = JsonConvert.SerializeObject(dsTable.Tables[0]);
                    }

                    List<FeeGroupBO> objects = new List<FeeGroupBO>();
                    // model property only assign only single value for resolved the JSON error so i not return as list
                    objects.Add(new FeeGroupBO()
                    {
                        dtasstring = dtString,

                    });
                    objResponseFeeGroupBO.responseCode = Rcode;
                    objResponseFeeGroupBO.RecordCount = dsTable.Tables[0].Rows.Count;
                    objResponseFeeGroupBO.responseObject = objects;
                    objResponseFeeGroupBO.responseMessage = Rmessage;
                }
                else
                {
                    objResponseFeeGroupBO.responseMessage = "Record not exist in database";
                    objResponseFeeGroupBO.RecordCount = 0;
                    objResponseFeeGroupBO.responseCode = "0";
                }
            }
            catch (Exception ex)
            {
                var st = new StackTrace();
                // As in the other methods, an exception produces code "0" with its message, and no
                // rows or JSON are returned.
                objResponseFeeGroupBO.responseCode = "0";
                objResponseFeeGroupBO.responseMessage = ex.Message;
            }
            return objResponseFeeGroupBO;
        }
    }
}
