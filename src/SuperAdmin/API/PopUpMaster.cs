/*
 * Wraps three SQL Server stored procedures that save, update, count, delete or fetch pop-up
 * records. Each public method takes a PopUpMasterBO whose Action string picks which inputs are
 * sent and which are DBNull. Each method follows the same path: it reads the connection string
 * from application-level settings, builds the parameter list, runs the procedure, and reads back
 * @Rcode and @Rmessage. It then maps the first result table's rows into new PopUpMasterBO objects
 * inside a ResponsePopUpMasterBO. The three methods differ in procedure name, in extra inputs
 * (AppId, UrlTarget, PopUpImage, PopUpScreen) and in date handling, and they keep all call data in
 * locals. Exceptions inside each method are caught and turned into a fixed response with code "0".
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
    public class PopUpMaster
    {
        /// <summary>
        /// Backing field for _getInstance. It is null until the first get, and nothing shown resets
        /// it afterwards.
        /// </summary>
        private static PopUpMaster popUpMaster;

        /// <summary>
        /// Lazily creates the one instance on first access. Every caller then shares that instance;
        /// each call builds its own result list.
        /// </summary>
        public static PopUpMaster _getInstance
        {
            get
            {
                if (popUpMaster == null)
                {
                    popUpMaster = new PopUpMaster();
                }
                return popUpMaster;
            }
        }
        #region Backend

        /// <summary>
        /// Not filled; each call builds its own list at the start of its result handling, so the
        /// shared instance holds no call's rows.
        /// </summary>
        public List<PopUpMasterBO> objPopUpMasterBOList { get; set; }

        /// <summary>
        /// Calls [dbo].[AddupdateGetPopUp]. Only save, update and count get their own parameter
        /// sets, matched case-insensitively; any other Action, delete included, takes the final
        /// branch, which sends only BranchId. Everything after creating the response runs inside
        /// try, so failures come back as code "0" rather than as exceptions.
        /// </summary>
        public ResponsePopUpMasterBO AddUpdateGetPopUpMaster(PopUpMasterBO objPopUpMasterBO)
        {
            // Created before the try so that the catch block can fill and return this same object.
            ResponsePopUpMasterBO objResponsePopUpMasterBO = new ResponsePopUpMasterBO();
            try
            {
                // Settings live in application state. Outside an HTTP request HttpContext.Current
                // is null, and a missing "Setting" entry leaves htblSetting null; either way the
                // next access throws and the call returns the catch response.
                Hashtable htblSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                string connectionString = (string)htblSetting["ConnectionString"];
                CommandExecutor cmdExecutor = new CommandExecutor(connectionString, true);
                DataSet ds = new DataSet();
                // This is the only table name supplied, and only ds.Tables[0] is read after
                // execution.
                string[] tablesName = { "PopUpMaster" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // Action is sent with the caller's original casing, while the C# branches below
                // compare a lowercased copy.
                objSpParameters.Add("@Action", DbType.String, objPopUpMasterBO.Action, ParameterDirection.Input);
                // A null Action throws at this first ToLower and ends in the catch response before
                // any database call. Save and update send the same full set of pop-up fields and
                // differ only in @PopUpId.
                if (objPopUpMasterBO.Action.ToLower() == "save" || objPopUpMasterBO.Action.ToLower() == "update")
                 {
                    if (objPopUpMasterBO.Action.ToLower() == "save")
                    {
                        // Save always sends a null id, even when the caller has set PopUpId.
                        objSpParameters.Add("@PopUpId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        // Update passes the caller's PopUpId, so the id chosen for update must be
                        // set on the input object.
                        objSpParameters.Add("@PopUpId", DbType.Int32, objPopUpMasterBO.PopUpId, ParameterDirection.Input);
                    }

                    objSpParameters.Add("@SchoolId", DbType.Int32, objPopUpMasterBO.SchoolId, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, objPopUpMasterBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@Popuptype", DbType.String, objPopUpMasterBO.Popuptype, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpTypeUrl", DbType.String, objPopUpMasterBO.PopUpTypeUrl, ParameterDirection.Input);
                    objSpParameters.Add("@Message", DbType.String, objPopUpMasterBO.Message, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpTitle", DbType.String, objPopUpMasterBO.PopUpTitle, ParameterDirection.Input);
                    // In this method the date strings are passed exactly as the caller supplied
                    // them, with no parsing or reformatting.
                    objSpParameters.Add("@DateFrom", DbType.String, objPopUpMasterBO.DateFrom, ParameterDirection.Input);
                    objSpParameters.Add("@DateTo", DbType.String, objPopUpMasterBO.DateTo, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpClose", DbType.String, objPopUpMasterBO.PopUpClose, ParameterDirection.Input);
                    // PopUpRemindCount, IsActive and CreatedBy are sent as Int32, alongside the
                    // string fields above.
                    objSpParameters.Add("@PopUpRemindCount", DbType.Int32, objPopUpMasterBO.PopUpRemindCount, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, objPopUpMasterBO.IsActive, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, objPopUpMasterBO.CreatedBy, ParameterDirection.Input);
                }
                else if (objPopUpMasterBO.Action.ToLower() == "count")
                {
                    // Count sends PopUpId, AppAccessId and BranchId from the caller and DBNull for
                    // every content field. It is the only branch in this method that adds
                    // @AppAccessId; the save, update and default branches leave that parameter out
                    // entirely.
                    objSpParameters.Add("@PopUpId", DbType.Int32, objPopUpMasterBO.PopUpId, ParameterDirection.Input);
                    objSpParameters.Add("@SchoolId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Popuptype", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpTypeUrl", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Message", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpTitle", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@AppAccessId", DbType.Int32, objPopUpMasterBO.AppAccessId, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, objPopUpMasterBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@DateFrom", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@DateTo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpClose", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpRemindCount", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    
                }
                else
                {
                    // Every Action other than save, update or count lands here, including
                    // "delete". Only @BranchId carries a caller value; @PopUpId and all content
                    // fields are DBNull.
                    objSpParameters.Add("@PopUpId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SchoolId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, objPopUpMasterBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@Popuptype", DbType.String,DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpTypeUrl", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Message", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpTitle", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@DateFrom", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@DateTo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpClose", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpRemindCount", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                }
                // Added after the branch, so every action carries the address from
                // CommonMethods.GetIPAddress. @Rcode and @Rmessage are output parameters; their
                // initial 0 and "" are overwritten only by what the procedure returns.
                objSpParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Fills ds from the procedure. The output parameters are read only after this call
                // returns, which is why the next lines come after it.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[AddupdateGetPopUp]", ds, tablesName, objSpParameters);

                // Convert.ToString turns the Int16 output into text; a returned 1 becomes "1". The
                // catch path puts "0" into the same field.
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                // This is a local list, not the property of the same name. Each call therefore
                // builds and returns its own rows, even through the shared instance.
                List<PopUpMasterBO> objPopUpMasterBOList = new List<PopUpMasterBO>();
                if (ds != null)
                {
                    // Tables[0] is indexed directly. If the procedure returns no result set, this
                    // throws IndexOutOfRangeException and the caller receives the catch response.
                    if(ds.Tables[0].Rows.Count > 0)
                    {
                        // Each row adds exactly one PopUpMasterBO, so the list length always
                        // equals the RecordCount set after the loop.
                        foreach (DataRow dataRow in ds.Tables[0].Rows)
                        {
                            
                            // Action is checked again for every row. Count rows take PopUpImage
                            // and no SchoolId, while all other actions take SchoolId and no
                            // PopUpImage, so the procedure must return the matching columns for
                            // each action. A missing column throws ArgumentException, and the
                            // whole list is then dropped through the catch.
                            if (objPopUpMasterBO.Action.ToLower() == "count")
                            {
                                // Convert.ToString maps DBNull to "", but Convert.ToInt32 throws
                                // on DBNull. A null in PopUpId, BranchId, PopUpRemindCount,
                                // IsActive or CreatedBy therefore fails the entire call, not just
                                // that row.
                                objPopUpMasterBOList.Add(new PopUpMasterBO
                                {
                                    PopUpId = Convert.ToInt32(dataRow["PopUpId"]),
                                    CompanyName = Convert.ToString(dataRow["CompanyName"]),
                                    BranchName = Convert.ToString(dataRow["BranchName"]),
                                    BranchId = Convert.ToInt32(dataRow["BranchId"]),
                                    Popuptype = Convert.ToString(dataRow["Popuptype"]),
                                    PopUpTypeUrl = Convert.ToString(dataRow["PopUpTypeUrl"]),
                                    Message = Convert.ToString(dataRow["Message"]),
                                    PopUpTitle = Convert.ToString(dataRow["PopUpTitle"]),
                                    PopUpRemindCount = Convert.ToInt32(dataRow["PopUpRemindCount"]),
                                    DateFrom = Convert.ToString(dataRow["DateFrom"]),
                                    DateTo = Convert.ToString(dataRow["DateTo"]),
                                    PopUpClose = Convert.ToString(dataRow["PopUpClose"]),
                                    IsActive = Convert.ToInt32(dataRow["IsActive"]),
                                    CreatedBy = Convert.ToInt32(dataRow["CreatedBy"]),
                                    IpAddress = Convert.ToString(dataRow["IpAddress"]),
                                    CreatedOn = Convert.ToString(dataRow["CreatedOn"]),
                                    PopUpImage= Convert.ToString(dataRow["PopUpImage"])
                                   
                                });
                            }
                            else
                            {
                                // This is the row shape for save, update and the default branch.
                                // SchoolId is read as an Int32 here, so a null SchoolId column
                                // fails the call the same way a null PopUpId does.
                                objPopUpMasterBOList.Add(new PopUpMasterBO
                                {
                                    PopUpId = Convert.ToInt32(dataRow["PopUpId"]),
                                    CompanyName = Convert.ToString(dataRow["CompanyName"]),
                                    SchoolId = Convert.ToInt32(dataRow["SchoolId"]),
                                    BranchName = Convert.ToString(dataRow["BranchName"]),
                                    BranchId = Convert.ToInt32(dataRow["BranchId"]),
                                    Popuptype = Convert.ToString(dataRow["Popuptype"]),
                                    PopUpTypeUrl = Convert.ToString(dataRow["PopUpTypeUrl"]),
                                    Message = Convert.ToString(dataRow["Message"]),
                                    PopUpTitle = Convert.ToString(dataRow["PopUpTitle"]),
                                    PopUpRemindCount = Convert.ToInt32(dataRow["PopUpRemindCount"]),
                                    DateFrom = Convert.ToString(dataRow["DateFrom"]),
                                    DateTo = Convert.ToString(dataRow["DateTo"]),
                                    PopUpClose = Convert.ToString(dataRow["PopUpClose"]),
                                    IsActive = Convert.ToInt32(dataRow["IsActive"]),
                                    CreatedBy = Convert.ToInt32(dataRow["CreatedBy"]),
                                    IpAddress = Convert.ToString(dataRow["IpAddress"]),
                                    CreatedOn = Convert.ToString(dataRow["CreatedOn"])

                                });
                            }
                        }
                        // On success, responseMessage below is the procedure's own @Rmessage,
                        // unlike the empty-result branch.
                        objResponsePopUpMasterBO.responseObject = objPopUpMasterBOList;
                        objResponsePopUpMasterBO.responseCode = responseCode;
                        // Counted from the table rather than from the list; both give the same
                        // number because each row adds one item.
                        objResponsePopUpMasterBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponsePopUpMasterBO.responseMessage = responseMessage;
                    }
                    else
                    {
                        // When no rows come back, responseObject is not assigned here, and the
                        // procedure's @Rmessage is replaced by this fixed text.
                        objResponsePopUpMasterBO.responseCode = responseCode;
                        objResponsePopUpMasterBO.responseMessage = "Message Not Available";
                        objResponsePopUpMasterBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception)
            {
                // Any exception ends here, from the settings lookup, a null Action, the database
                // call or row mapping. It is neither logged nor rethrown; the caller sees code
                // "0", a zero count, this fixed text and no responseObject.
                objResponsePopUpMasterBO.responseCode = "0";
                objResponsePopUpMasterBO.RecordCount = 0;
                objResponsePopUpMasterBO.responseMessage = "Message Not Available";
            }
            // Returned on every path that gets past creating the response: success, empty result
            // or caught failure.
            return objResponsePopUpMasterBO;
        }


        #endregion
        #region Frontend

        public List<PopUpMasterBO> objPopUpMasterImagesList { get; set; }
     
        #endregion

        public ResponsePopUpMasterBO AddUpdateGetPopUpMaster_V2(PopUpMasterBO objPopUpMasterBO)
        {
            ResponsePopUpMasterBO objResponsePopUpMasterBO = new ResponsePopUpMasterBO();
            try
            {
                // Same settings lookup as the first method. A missing request context or settings
                // entry throws and becomes the code "0" response.
                Hashtable htblSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                string connectionString = (string)htblSetting["ConnectionString"];
                CommandExecutor cmdExecutor = new CommandExecutor(connectionString, true);
                DataSet ds = new DataSet();
                string[] tablesName = { "PopUpMaster" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objPopUpMasterBO.Action, ParameterDirection.Input);
                // As before, a null Action throws here before any parameter other than @Action is
                // added.
                if (objPopUpMasterBO.Action.ToLower() == "save" || objPopUpMasterBO.Action.ToLower() == "update")
                {
                    if (objPopUpMasterBO.Action.ToLower() == "save")
                    {
                        // Save sends no id; the caller's PopUpId is ignored for this action.
                        objSpParameters.Add("@PopUpId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@PopUpId", DbType.Int32, objPopUpMasterBO.PopUpId, ParameterDirection.Input);
                    }

                    // Beyond the first method's fields, save and update also send AppId, UrlTarget
                    // and PopUpImage from the caller.
                    objSpParameters.Add("@AppId", DbType.Int32, objPopUpMasterBO.AppId, ParameterDirection.Input);
                    objSpParameters.Add("@SchoolId", DbType.Int32, objPopUpMasterBO.SchoolId, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, objPopUpMasterBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@UrlTarget", DbType.String, objPopUpMasterBO.UrlTarget, ParameterDirection.Input);
                    objSpParameters.Add("@Popuptype", DbType.String, objPopUpMasterBO.Popuptype, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpImage", DbType.String, objPopUpMasterBO.PopUpImage, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpTypeUrl", DbType.String, objPopUpMasterBO.PopUpTypeUrl, ParameterDirection.Input);
                    objSpParameters.Add("@Message", DbType.String, objPopUpMasterBO.Message, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpTitle", DbType.String, objPopUpMasterBO.PopUpTitle, ParameterDirection.Input);
                    // Dates are passed through unchanged here too; only the screen-wise method
                    // reformats them.
                    objSpParameters.Add("@DateFrom", DbType.String, objPopUpMasterBO.DateFrom, ParameterDirection.Input);
                    objSpParameters.Add("@DateTo", DbType.String, objPopUpMasterBO.DateTo, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpClose", DbType.String, objPopUpMasterBO.PopUpClose, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpRemindCount", DbType.Int32, objPopUpMasterBO.PopUpRemindCount, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, objPopUpMasterBO.IsActive, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, objPopUpMasterBO.CreatedBy, ParameterDirection.Input);
                }
                else if (objPopUpMasterBO.Action.ToLower() == "count")
                {
                    // Count filters on PopUpId, AppId, AppAccessId and BranchId; image, target,
                    // text and date fields are DBNull.
                    objSpParameters.Add("@PopUpId", DbType.Int32, objPopUpMasterBO.PopUpId, ParameterDirection.Input);
                    objSpParameters.Add("@SchoolId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@UrlTarget", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@AppId", DbType.Int32, objPopUpMasterBO.AppId, ParameterDirection.Input);
                    objSpParameters.Add("@Popuptype", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpTypeUrl", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Message", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpTitle", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@AppAccessId", DbType.Int32, objPopUpMasterBO.AppAccessId, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, objPopUpMasterBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@DateFrom", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@DateTo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpClose", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpRemindCount", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                }
                else if (objPopUpMasterBO.Action.ToLower() == "delete")
                {
                    // Delete sends PopUpId, BranchId and IsActive from the caller and DBNull for
                    // everything else, AppId and AppAccessId included.
                    objSpParameters.Add("@PopUpId", DbType.Int32, objPopUpMasterBO.PopUpId, ParameterDirection.Input);
                    objSpParameters.Add("@SchoolId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@UrlTarget", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@AppId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Popuptype", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpTypeUrl", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Message", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpTitle", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@AppAccessId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, objPopUpMasterBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@DateFrom", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@DateTo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpClose", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpRemindCount", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    // IsActive is the caller's value even for delete, so it must be set on the
                    // input object when deleting.
                    objSpParameters.Add("@IsActive", DbType.Int32, objPopUpMasterBO.IsActive, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                }
                else
                {
                    // The default branch sends AppId and BranchId and nulls everything else,
                    // including PopUpId. Any Action other than save, update, count or delete
                    // arrives here.
                    objSpParameters.Add("@PopUpId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@AppId", DbType.Int32, objPopUpMasterBO.AppId, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@UrlTarget", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SchoolId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, objPopUpMasterBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@Popuptype", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpTypeUrl", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Message", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpTitle", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@DateFrom", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@DateTo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpClose", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpRemindCount", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                }
                // Common trailing parameters, added for every action exactly as in the first
                // method.
                objSpParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Executes the v2 procedure. The output parameters below are valid only after this
                // returns.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[AddupdateGetPopUp_v2]", ds, tablesName, objSpParameters);

                // The text of the procedure's Int16 return code; "0" is also what the catch block
                // reports.
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                // Local per-call list; the shared instance's properties are not touched.
                List<PopUpMasterBO> objPopUpMasterBOList = new List<PopUpMasterBO>();
                if (ds != null)
                {
                    // Indexing Tables[0] throws when no result set comes back, which again yields
                    // the catch response.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in ds.Tables[0].Rows)
                        {

                           
                            // Count rows here omit SchoolId but include AppId and PopUpImage. A
                            // missing column or a DBNull in any Int32 field, such as AppId, fails
                            // the whole call.
                            if (objPopUpMasterBO.Action.ToLower() == "count")
                            {
                                objPopUpMasterBOList.Add(new PopUpMasterBO
                                {
                                    PopUpId = Convert.ToInt32(dataRow["PopUpId"]),
                                    CompanyName = Convert.ToString(dataRow["CompanyName"]),
                                    UrlTarget = Convert.ToString(dataRow["UrlTarget"]),
                                    AppId = Convert.ToInt32(dataRow["AppId"]),
                                    BranchName = Convert.ToString(dataRow["BranchName"]),
                                    BranchId = Convert.ToInt32(dataRow["BranchId"]),
                                    Popuptype = Convert.ToString(dataRow["Popuptype"]),
                                    PopUpTypeUrl = Convert.ToString(dataRow["PopUpTypeUrl"]),
                                    Message = Convert.ToString(dataRow["Message"]),
                                    PopUpTitle = Convert.ToString(dataRow["PopUpTitle"]),
                                    PopUpRemindCount = Convert.ToInt32(dataRow["PopUpRemindCount"]),
                                    DateFrom = Convert.ToString(dataRow["DateFrom"]),
                                    DateTo = Convert.ToString(dataRow["DateTo"]),
                                    PopUpClose = Convert.ToString(dataRow["PopUpClose"]),
                                    IsActive = Convert.ToInt32(dataRow["IsActive"]),
                                    CreatedBy = Convert.ToInt32(dataRow["CreatedBy"]),
                                    IpAddress = Convert.ToString(dataRow["IpAddress"]),
                                    CreatedOn = Convert.ToString(dataRow["CreatedOn"]),
                                    PopUpImage = Convert.ToString(dataRow["PopUpImage"])

                                });
                            }
                            else
                            {
                                // Non-count rows add SchoolId, which must be non-null because of
                                // Convert.ToInt32.
                                objPopUpMasterBOList.Add(new PopUpMasterBO
                                {
                                    PopUpId = Convert.ToInt32(dataRow["PopUpId"]),
                                    CompanyName = Convert.ToString(dataRow["CompanyName"]),
                                    SchoolId = Convert.ToInt32(dataRow["SchoolId"]),
                                    UrlTarget = Convert.ToString(dataRow["UrlTarget"]),
                                    AppId = Convert.ToInt32(dataRow["AppId"]),
                                    BranchName = Convert.ToString(dataRow["BranchName"]),
                                    BranchId = Convert.ToInt32(dataRow["BranchId"]),
                                    Popuptype = Convert.ToString(dataRow["Popuptype"]),
                                    PopUpImage = Convert.ToString(dataRow["PopUpImage"]),
                                    PopUpTypeUrl = Convert.ToString(dataRow["PopUpTypeUrl"]),
                                    Message = Convert.ToString(dataRow["Message"]),
                                    PopUpTitle = Convert.ToString(dataRow["PopUpTitle"]),
                                    PopUpRemindCount = Convert.ToInt32(dataRow["PopUpRemindCount"]),
                                    DateFrom = Convert.ToString(dataRow["DateFrom"]),
                                    DateTo = Convert.ToString(dataRow["DateTo"]),
                                    PopUpClose = Convert.ToString(dataRow["PopUpClose"]),
                                    IsActive = Convert.ToInt32(dataRow["IsActive"]),
                                    CreatedBy = Convert.ToInt32(dataRow["CreatedBy"]),
                                    IpAddress = Convert.ToString(dataRow["IpAddress"]),
                                    CreatedOn = Convert.ToString(dataRow["CreatedOn"])
                                });
                            }
                        }
                        // Set only when rows exist. Otherwise responseObject is left unassigned, as
                        // in the first variant.
                        objResponsePopUpMasterBO.responseObject = objPopUpMasterBOList;
                        objResponsePopUpMasterBO.responseCode = responseCode;
                        // RecordCount equals the number of items placed in responseObject.
                        objResponsePopUpMasterBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponsePopUpMasterBO.responseMessage = responseMessage;
                    }
                    else
                    {
                        // With an empty table the procedure's @Rmessage is discarded and replaced
                        // by the fixed text, while its @Rcode is kept.
                        objResponsePopUpMasterBO.responseCode = responseCode;
                        objResponsePopUpMasterBO.responseMessage = "Message Not Available";
                        objResponsePopUpMasterBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception)
            {
                // The same fixed failure response as the other methods; the exception is dropped.
                objResponsePopUpMasterBO.responseCode = "0";
                objResponsePopUpMasterBO.RecordCount = 0;
                objResponsePopUpMasterBO.responseMessage = "Message Not Available";
            }
            // Single exit for success, empty and failure paths.
            return objResponsePopUpMasterBO;
        }


        public ResponsePopUpMasterBO AddUpdateGetPopUpMasterScreenWise(PopUpMasterBO objPopUpMasterBO)
        {
            ResponsePopUpMasterBO objResponsePopUpMasterBO = new ResponsePopUpMasterBO();
            try
            {
                Hashtable htblSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                string connectionString = (string)htblSetting["ConnectionString"];
                CommandExecutor cmdExecutor = new CommandExecutor(connectionString, true);
                DataSet ds = new DataSet();
                string[] tablesName = { "PopUpMaster" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objPopUpMasterBO.Action, ParameterDirection.Input);
                // Case-insensitive match, as in the other methods; a null Action throws here and
                // becomes the code "0" response.
                if (objPopUpMasterBO.Action.ToLower() == "save" || objPopUpMasterBO.Action.ToLower() == "update")
                {
                    if (objPopUpMasterBO.Action.ToLower() == "save")
                    {
                        objSpParameters.Add("@PopUpId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@PopUpId", DbType.Int32, objPopUpMasterBO.PopUpId, ParameterDirection.Input);
                    }

                    objSpParameters.Add("@AppId", DbType.Int32, objPopUpMasterBO.AppId, ParameterDirection.Input);
                    objSpParameters.Add("@SchoolId", DbType.Int32, objPopUpMasterBO.SchoolId, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, objPopUpMasterBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@UrlTarget", DbType.String, objPopUpMasterBO.UrlTarget, ParameterDirection.Input);
                    // PopUpScreen goes with the full record on save and update. Count and the
                    // default branch also send it as a filter, and only delete sends it as DBNull.
                    objSpParameters.Add("@PopUpScreen", DbType.String, objPopUpMasterBO.PopUpScreen, ParameterDirection.Input);
                    objSpParameters.Add("@Popuptype", DbType.String, objPopUpMasterBO.Popuptype, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpImage", DbType.String, objPopUpMasterBO.PopUpImage, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpTypeUrl", DbType.String, objPopUpMasterBO.PopUpTypeUrl, ParameterDirection.Input);
                    objSpParameters.Add("@Message", DbType.String, objPopUpMasterBO.Message, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpTitle", DbType.String, objPopUpMasterBO.PopUpTitle, ParameterDirection.Input);
                    // DateFrom must match "dd-MM-yyyy" exactly, with two-digit day and month,
                    // hyphens and a four-digit year. Any other form throws FormatException and a
                    // null throws ArgumentNullException. Both happen before ExecuteDataSet, so
                    // such a save or update reaches the catch and writes nothing.
                    DateTime convertDate = DateTime.ParseExact(objPopUpMasterBO.DateFrom, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    // DateTo follows the same rule. If DateFrom parses but DateTo does not, the
                    // call still fails before the procedure runs.
                    DateTime convertDateTo = DateTime.ParseExact(objPopUpMasterBO.DateTo, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    // Both dates are re-emitted as "yyyy-MM-dd" text, so the procedure receives
                    // year-month-day order. Count, delete and the default branch send DBNull dates
                    // and never parse.
                    objSpParameters.Add("@DateFrom", DbType.String, convertDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    objSpParameters.Add("@DateTo", DbType.String, convertDateTo.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    objSpParameters.Add("@PopUpClose", DbType.String, objPopUpMasterBO.PopUpClose, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpRemindCount", DbType.Int32, objPopUpMasterBO.PopUpRemindCount, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, objPopUpMasterBO.IsActive, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, objPopUpMasterBO.CreatedBy, ParameterDirection.Input);
                }
                else if (objPopUpMasterBO.Action.ToLower() == "count")
                {
                    // Count filters on PopUpId, AppId, PopUpScreen, AppAccessId and BranchId; all
                    // content fields are DBNull.
                    objSpParameters.Add("@PopUpId", DbType.Int32, objPopUpMasterBO.PopUpId, ParameterDirection.Input);
                    objSpParameters.Add("@SchoolId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@UrlTarget", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@AppId", DbType.Int32, objPopUpMasterBO.AppId, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpScreen", DbType.String, objPopUpMasterBO.PopUpScreen, ParameterDirection.Input);
                    objSpParameters.Add("@Popuptype", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpTypeUrl", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Message", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpTitle", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@AppAccessId", DbType.Int32, objPopUpMasterBO.AppAccessId, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, objPopUpMasterBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@DateFrom", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@DateTo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpClose", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpRemindCount", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                }
                else if (objPopUpMasterBO.Action.ToLower() == "delete")
                {
                    // Delete sends PopUpId, BranchId and IsActive. PopUpScreen and AppId are
                    // DBNull here, unlike in the count and default branches.
                    objSpParameters.Add("@PopUpId", DbType.Int32, objPopUpMasterBO.PopUpId, ParameterDirection.Input);
                    objSpParameters.Add("@SchoolId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@UrlTarget", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpScreen", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@AppId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Popuptype", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpTypeUrl", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Message", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpTitle", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@AppAccessId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, objPopUpMasterBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@DateFrom", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@DateTo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpClose", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpRemindCount", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, objPopUpMasterBO.IsActive, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                }
                else
                {
                    // The default branch filters by AppId, PopUpScreen and BranchId with PopUpId
                    // DBNull. Any Action other than save, update, count or delete is handled here.
                    objSpParameters.Add("@PopUpId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@AppId", DbType.Int32, objPopUpMasterBO.AppId, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpScreen", DbType.String, objPopUpMasterBO.PopUpScreen, ParameterDirection.Input);
                    objSpParameters.Add("@UrlTarget", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SchoolId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, objPopUpMasterBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@Popuptype", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpTypeUrl", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Message", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpTitle", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@DateFrom", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@DateTo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpClose", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PopUpRemindCount", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                }
                // Trailing parameters shared by every action. Outputs are read back after
                // execution.
                objSpParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Runs the screen-wise procedure; ds and the output parameters are filled by this
                // call.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[AddupdateGetPopUpScreenWise]", ds, tablesName, objSpParameters);

                // Read only after ExecuteDataSet; a returned code of 1 becomes "1".
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                // Fresh local list per call, so results never carry over between calls on the
                // shared instance.
                List<PopUpMasterBO> objPopUpMasterBOList = new List<PopUpMasterBO>();
                if (ds != null)
                {
                    // An absent result set makes Tables[0] throw, which ends in the catch
                    // response.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in ds.Tables[0].Rows)
                        {

                           
                            // The count shape maps PopUpScreen and PopUpImage but no SchoolId. The
                            // columns must exist in the result for this action, or the
                            // ArgumentException discards every row.
                            if (objPopUpMasterBO.Action.ToLower() == "count")
                            {
                                objPopUpMasterBOList.Add(new PopUpMasterBO
                                {
                                    PopUpId = Convert.ToInt32(dataRow["PopUpId"]),
                                    CompanyName = Convert.ToString(dataRow["CompanyName"]),
                                    UrlTarget = Convert.ToString(dataRow["UrlTarget"]),
                                    AppId = Convert.ToInt32(dataRow["AppId"]),
                                    BranchName = Convert.ToString(dataRow["BranchName"]),
                                    BranchId = Convert.ToInt32(dataRow["BranchId"]),
                                    Popuptype = Convert.ToString(dataRow["Popuptype"]),
                                    PopUpScreen = Convert.ToString(dataRow["PopUpScreen"]),
                                    PopUpTypeUrl = Convert.ToString(dataRow["PopUpTypeUrl"]),
                                    Message = Convert.ToString(dataRow["Message"]),
                                    PopUpTitle = Convert.ToString(dataRow["PopUpTitle"]),
                                    PopUpRemindCount = Convert.ToInt32(dataRow["PopUpRemindCount"]),
                                    DateFrom = Convert.ToString(dataRow["DateFrom"]),
                                    DateTo = Convert.ToString(dataRow["DateTo"]),
                                    PopUpClose = Convert.ToString(dataRow["PopUpClose"]),
                                    IsActive = Convert.ToInt32(dataRow["IsActive"]),
                                    CreatedBy = Convert.ToInt32(dataRow["CreatedBy"]),
                                    IpAddress = Convert.ToString(dataRow["IpAddress"]),
                                    CreatedOn = Convert.ToString(dataRow["CreatedOn"]),
                                    PopUpImage = Convert.ToString(dataRow["PopUpImage"])

                                });
                            }
                            else
                            {
                                // The non-count shape adds SchoolId. A DBNull in SchoolId or any
                                // other Int32 column fails the call through the catch.
                                objPopUpMasterBOList.Add(new PopUpMasterBO
                                {
                                    PopUpId = Convert.ToInt32(dataRow["PopUpId"]),
                                    CompanyName = Convert.ToString(dataRow["CompanyName"]),
                                    SchoolId = Convert.ToInt32(dataRow["SchoolId"]),
                                    UrlTarget = Convert.ToString(dataRow["UrlTarget"]),
                                    AppId = Convert.ToInt32(dataRow["AppId"]),
                                    BranchName = Convert.ToString(dataRow["BranchName"]),
                                    BranchId = Convert.ToInt32(dataRow["BranchId"]),
                                    PopUpScreen = Convert.ToString(dataRow["PopUpScreen"]),
                                    Popuptype = Convert.ToString(dataRow["Popuptype"]),
                                    PopUpImage = Convert.ToString(dataRow["PopUpImage"]),
                                    PopUpTypeUrl = Convert.ToString(dataRow["PopUpTypeUrl"]),
                                    Message = Convert.ToString(dataRow["Message"]),
                                    PopUpTitle = Convert.ToString(dataRow["PopUpTitle"]),
                                    PopUpRemindCount = Convert.ToInt32(dataRow["PopUpRemindCount"]),
                                    DateFrom = Convert.ToString(dataRow["DateFrom"]),
                                    DateTo = Convert.ToString(dataRow["DateTo"]),
                                    PopUpClose = Convert.ToString(dataRow["PopUpClose"]),
                                    IsActive = Convert.ToInt32(dataRow["IsActive"]),
                                    CreatedBy = Convert.ToInt32(dataRow["CreatedBy"]),
                                    IpAddress = Convert.ToString(dataRow["IpAddress"]),
                                    CreatedOn = Convert.ToString(dataRow["CreatedOn"])
                                });
                            }
                        }
                        // responseObject is assigned only on this non-empty path, together with
                        // the procedure's own code and message.
                        objResponsePopUpMasterBO.responseObject = objPopUpMasterBOList;
                        objResponsePopUpMasterBO.responseCode = responseCode;
                        // The number of rows in the first table, equal to the list length because
                        // each row adds one entry.
                        objResponsePopUpMasterBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponsePopUpMasterBO.responseMessage = responseMessage;
                    }
                    else
                    {
                        // With no rows, only the code, this message and a zero count are set.
                        objResponsePopUpMasterBO.responseCode = responseCode;
                        objResponsePopUpMasterBO.responseMessage = "Message Not Available";
                        objResponsePopUpMasterBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception)
            {
                // Every exception in this method ends here, including the date-parse errors from
                // save and update. The caller cannot tell them apart from database failures.
                objResponsePopUpMasterBO.responseCode = "0";
                objResponsePopUpMasterBO.RecordCount = 0;
                objResponsePopUpMasterBO.responseMessage = "Message Not Available";
            }
            // Returned on every path, with responseObject left unset unless rows were mapped.
            return objResponsePopUpMasterBO;
        }

    }
}
