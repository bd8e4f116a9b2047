/*
 * Sends member "wishes" requests to a SQL Server stored procedure and turns the reply into a
 * response object. A caller takes the one shared instance from _getInstance and calls either
 * method with a WishesMembersBO whose Action decides which of its fields become procedure inputs.
 * AddUpdateGetWishesMembersV1 follows the same path as AddUpdateGetWishesMembers but also sends
 * @FrameId, calls the V1 procedure and reads FrameId and FrameImage back. Each call reads the
 * connection string from application state, runs the procedure, copies its @Rcode and @Rmessage
 * outputs and maps the rows of the first result table to WishesMembersBO items. Exceptions raised
 * inside the method bodies are caught and returned as code "0" with the exception message.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.SuperAdmin.BO;
using System;
using System.Collections;
using System.Collections.Generic;
using dal;
using System.Data;
using System.Web;
using System.Data.SqlClient;

namespace BusinessLayer.SuperAdmin.API
{
    /// <summary>
    /// Each method keeps its parameters, executor, dataset and result list in locals, so calls made
    /// through the shared instance do not pass results to one another.
    /// </summary>
    public class WishesMembers
    {
        #region Singleton Design Pattern

        /// <summary>
        /// Backing field for the shared instance; it stays null until _getInstance is read for the
        /// first time.
        /// </summary>
        private static WishesMembers wishesMembers;
        /// <summary>
        /// The first read constructs the instance and every later read returns that same object, so
        /// both methods are normally reached through this property.
        /// </summary>
        public static WishesMembers _getInstance
        {
            get
            {
                // The null check is what makes creation happen once; after the first assignment
                // this branch is skipped.
                if (wishesMembers == null)
                    wishesMembers = new WishesMembers();

                return wishesMembers;
            }
        }

        #endregion

        #region Child Class Object

        /// <summary>
        /// Not filled; each call of either method builds its own list and hands it back as the
        /// response object when rows were returned.
        /// </summary>
        public List<WishesMembersBO> objWishesMembersBOList { get; set; }

        #endregion

        #region Public Methods

        public ResponseWishesMembersBO AddUpdateGetWishesMembers(WishesMembersBO objWishesMembersBO)
        {
            // Created before the try, so the catch and the final return both have an object to
            // fill even when the first step inside the try fails.
            ResponseWishesMembersBO objResponseWishesMembersBO = new ResponseWishesMembersBO();
            try
            {
                Hashtable hashtable = new Hashtable();
                // The connection string is read from the Hashtable stored in application state
                // under "Setting", key "ConnectionString". HttpContext.Current is null outside a
                // web request, and then this line throws; the catch turns that into code "0" with
                // the exception message.
                CommandExecutor cmdExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dataSet = new DataSet();
                // This name is handed with the dataset to ExecuteDataSet, but the rows below are
                // still read by position through Tables[0], not by this name.
                string tablename = "Members";
                string[] tablenames = { tablename };

                // @Action is sent exactly as the caller wrote it, not lower-cased, so the
                // procedure receives "Save" if that is what was passed, even though the branch
                // test below ignores case.
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@Action", DbType.String, objWishesMembersBO.Action, ParameterDirection.Input);

                // If Action is null, ToLower throws a NullReferenceException here, and the caller
                // gets code "0" with that message instead of a procedure call. The save branch
                // takes group, category, member name, date, images and IsActive from the argument.
                if (objWishesMembersBO.Action.ToLower() == "save")
                {
                    spParameters.Add("@BranchId", DbType.Int32, objWishesMembersBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@SchoolId", DbType.Int32, objWishesMembersBO.SchoolId, ParameterDirection.Input);
                    spParameters.Add("@GroupId", DbType.Int32, objWishesMembersBO.GroupId, ParameterDirection.Input);
                    spParameters.Add("@CategoryId", DbType.Int32, objWishesMembersBO.CategoryId, ParameterDirection.Input);
                    // MemberId is DBNull on save; only the update and changestatus branches send
                    // the argument's MemberId.
                    spParameters.Add("@MemberId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MemberName", DbType.String, objWishesMembersBO.MemberName, ParameterDirection.Input);
                    spParameters.Add("@MemberDate", DbType.String, objWishesMembersBO.MemberDate, ParameterDirection.Input);
                    spParameters.Add("@MemberImage", DbType.String, objWishesMembersBO.MemberImage, ParameterDirection.Input);
                    spParameters.Add("@FramedImage", DbType.String, objWishesMembersBO.FramedImage, ParameterDirection.Input);
                    // The date range is not used by save, so both ends go as DBNull.
                    spParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@IsActive", DbType.Int32, objWishesMembersBO.IsActive, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int32, objWishesMembersBO.CreatedBy, ParameterDirection.Input);
                    // Every branch ends with CreatedBy from the argument and the value returned by
                    // CommonMethods.GetIPAddress() at the moment of the call.
                    spParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objWishesMembersBO.Action.ToLower() == "get")
                {
                    // The get branch sends the four filter ids and is the only branch that passes
                    // both FromDate and ToDate from the argument; all member fields go as DBNull.
                    spParameters.Add("@BranchId", DbType.Int32, objWishesMembersBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@SchoolId", DbType.Int32, objWishesMembersBO.SchoolId, ParameterDirection.Input);
                    spParameters.Add("@GroupId", DbType.Int32, objWishesMembersBO.GroupId, ParameterDirection.Input);
                    spParameters.Add("@CategoryId", DbType.Int32, objWishesMembersBO.CategoryId, ParameterDirection.Input);
                    spParameters.Add("@MemberId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MemberName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MemberDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MemberImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@FramedImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@FromDate", DbType.String, objWishesMembersBO.FromDate, ParameterDirection.Input);
                    spParameters.Add("@ToDate", DbType.String, objWishesMembersBO.ToDate, ParameterDirection.Input);
                    spParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int32, objWishesMembersBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objWishesMembersBO.Action.ToLower() == "passed" || objWishesMembersBO.Action.ToLower() == "today" || objWishesMembersBO.Action.ToLower() == "upcoming" || objWishesMembersBO.Action.ToLower() == "getwisheshistory")
                {
                    // For passed, today, upcoming and getwisheshistory only the four filter ids,
                    // CreatedBy and the IP address carry values; both dates and all member fields
                    // are DBNull.
                    spParameters.Add("@BranchId", DbType.Int32, objWishesMembersBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@SchoolId", DbType.Int32, objWishesMembersBO.SchoolId, ParameterDirection.Input);
                    spParameters.Add("@GroupId", DbType.Int32, objWishesMembersBO.GroupId, ParameterDirection.Input);
                    spParameters.Add("@CategoryId", DbType.Int32, objWishesMembersBO.CategoryId, ParameterDirection.Input);
                    spParameters.Add("@MemberId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MemberName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MemberDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MemberImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@FramedImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int32, objWishesMembersBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objWishesMembersBO.Action.ToLower() == "todaywishes" || objWishesMembersBO.Action.ToLower() == "futurewishes")
                {
                    // todaywishes and futurewishes build exactly the same parameter values as the
                    // branch above; only the @Action text tells the procedure which of these
                    // actions was asked for.
                    spParameters.Add("@BranchId", DbType.Int32, objWishesMembersBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@SchoolId", DbType.Int32, objWishesMembersBO.SchoolId, ParameterDirection.Input);
                    spParameters.Add("@GroupId", DbType.Int32, objWishesMembersBO.GroupId, ParameterDirection.Input);
                    spParameters.Add("@CategoryId", DbType.Int32, objWishesMembersBO.CategoryId, ParameterDirection.Input);
                    spParameters.Add("@MemberId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MemberName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MemberDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MemberImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@FramedImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int32, objWishesMembersBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objWishesMembersBO.Action.ToLower() == "birthdaybydate" || objWishesMembersBO.Action.ToLower() == "anniversarybydate")
                {
                    // birthdaybydate and anniversarybydate send FromDate from the argument as a
                    // single date, while ToDate stays DBNull.
                    spParameters.Add("@BranchId", DbType.Int32, objWishesMembersBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@SchoolId", DbType.Int32, objWishesMembersBO.SchoolId, ParameterDirection.Input);
                    spParameters.Add("@GroupId", DbType.Int32, objWishesMembersBO.GroupId, ParameterDirection.Input);
                    spParameters.Add("@CategoryId", DbType.Int32, objWishesMembersBO.CategoryId, ParameterDirection.Input);
                    spParameters.Add("@MemberId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MemberName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MemberDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MemberImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@FramedImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // FromDate is declared as DbType.String, so the argument's value is passed as
                    // text rather than as a typed date.
                    spParameters.Add("@FromDate", DbType.String, objWishesMembersBO.FromDate, ParameterDirection.Input);
                    spParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int32, objWishesMembersBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objWishesMembersBO.Action.ToLower() == "update")
                {
                    // The update branch sends MemberId together with all member fields from the
                    // argument.
                    spParameters.Add("@BranchId", DbType.Int32, objWishesMembersBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@SchoolId", DbType.Int32, objWishesMembersBO.SchoolId, ParameterDirection.Input);
                    spParameters.Add("@GroupId", DbType.Int32, objWishesMembersBO.GroupId, ParameterDirection.Input);
                    spParameters.Add("@CategoryId", DbType.Int32, objWishesMembersBO.CategoryId, ParameterDirection.Input);
                    spParameters.Add("@MemberId", DbType.Int32, objWishesMembersBO.MemberId, ParameterDirection.Input);
                    spParameters.Add("@MemberName", DbType.String, objWishesMembersBO.MemberName, ParameterDirection.Input);
                    spParameters.Add("@MemberDate", DbType.String, objWishesMembersBO.MemberDate, ParameterDirection.Input);
                    spParameters.Add("@MemberImage", DbType.String, objWishesMembersBO.MemberImage, ParameterDirection.Input);
                    spParameters.Add("@FramedImage", DbType.String, objWishesMembersBO.FramedImage, ParameterDirection.Input);
                    spParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // IsActive goes as DBNull on update; only save and changestatus send the
                    // argument's IsActive.
                    spParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int32, objWishesMembersBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objWishesMembersBO.Action.ToLower() == "changestatus")
                {
                    // The changestatus branch sends the filter ids, MemberId and IsActive; name,
                    // date, image and date-range fields all go as DBNull.
                    spParameters.Add("@BranchId", DbType.Int32, objWishesMembersBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@SchoolId", DbType.Int32, objWishesMembersBO.SchoolId, ParameterDirection.Input);
                    spParameters.Add("@GroupId", DbType.Int32, objWishesMembersBO.GroupId, ParameterDirection.Input);
                    spParameters.Add("@CategoryId", DbType.Int32, objWishesMembersBO.CategoryId, ParameterDirection.Input);
                    spParameters.Add("@MemberId", DbType.Int32, objWishesMembersBO.MemberId, ParameterDirection.Input);
                    spParameters.Add("@MemberName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MemberDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MemberImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@FramedImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@IsActive", DbType.Int32, objWishesMembersBO.IsActive, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int32, objWishesMembersBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }

                // The outputs are declared after the branches, so they are present for every
                // Action, including one that matched no branch; @Rcode starts at 0 and @Rmessage
                // at empty text until the procedure sets them.
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Runs the procedure and fills dataSet; the output values can only be read once
                // this call has returned.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[examptc].[AddUpdateGetWishesMembers]", dataSet, tablenames, spParameters);

                // Convert.ToString turns the short code into text, so an @Rcode of 1 becomes "1";
                // a null output becomes an empty string.
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));

                // This local list has the same name as the public property and hides it; it
                // reaches the caller only through responseObject and only when rows came back.
                List<WishesMembersBO> objWishesMembersBOList = new List<WishesMembersBO>();
                if (dataSet != null)
                {
                    // Only the first table is read. If the dataset holds no table at all, indexing
                    // Tables[0] throws and the catch reports it with code "0".
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        // Each row becomes one WishesMembersBO in row order. Convert.ToInt32
                        // throws on a DBNull value, so BranchId, SchoolId, GroupId, CategoryId,
                        // MemberId, IsActive and CreatedBy must be non-null in every row; text
                        // columns turn DBNull into an empty string. A column missing from the
                        // result also throws.
                        foreach (DataRow dataRow in dataSet.Tables[0].Rows)
                        {
                            objWishesMembersBOList.Add(new WishesMembersBO
                            {
                                BranchId = Convert.ToInt32(dataRow["BranchId"]),
                                SchoolId = Convert.ToInt32(dataRow["SchoolId"]),
                                GroupId = Convert.ToInt32(dataRow["GroupId"]),
                                GroupName = Convert.ToString(dataRow["GroupName"]),
                                CategoryId = Convert.ToInt32(dataRow["CategoryId"]),
                                CategoryName = Convert.ToString(dataRow["CategoryName"]),
                                MemberId = Convert.ToInt32(dataRow["MemberId"]),
                                MemberName = Convert.ToString(dataRow["MemberName"]),
                                MemberDate = Convert.ToString(dataRow["MemberDate"]),
                                MemberImage = Convert.ToString(dataRow["MemberImage"]),
                                FramedImage = Convert.ToString(dataRow["FramedImage"]),
                                MemberStatus = Convert.ToString(dataRow["MemberStatus"]),
                                IsActive = Convert.ToInt32(dataRow["IsActive"]),
                                CreatedOn = Convert.ToString(dataRow["CreatedOn"]),
                                CreatedBy = Convert.ToInt32(dataRow["CreatedBy"]),
                            });
                        }
                        // The list is attached only after every row has been mapped, so a row that
                        // fails to convert leaves responseObject unset and the catch replaces
                        // code, count and message.
                        objResponseWishesMembersBO.responseObject = objWishesMembersBOList;
                        objResponseWishesMembersBO.responseCode = Rcode;
                        // RecordCount is the number of rows returned, so three rows give a list of
                        // three items and RecordCount 3.
                        objResponseWishesMembersBO.RecordCount = dataSet.Tables[0].Rows.Count;
                        objResponseWishesMembersBO.responseMessage = Rmessage;
                    }
                    else
                    {
                        // When the procedure returns no rows, for example after a save or update,
                        // the code and message are copied. responseObject keeps the default of a
                        // new ResponseWishesMembersBO.
                        objResponseWishesMembersBO.responseCode = Rcode;
                        objResponseWishesMembersBO.responseMessage = Rmessage;
                        // RecordCount is 0 both here and in the catch, so a caller tells an empty
                        // result from a failure only through responseCode and responseMessage.
                        objResponseWishesMembersBO.RecordCount = 0;
                    }
                    
                }
            }
            catch (Exception ex)
            {
                // "0" is the code used for any exception; it is also the text a zero @Rcode
                // converts to, so responseMessage is what tells the two apart.
                objResponseWishesMembersBO.responseCode = "0";
                objResponseWishesMembersBO.RecordCount = 0;
                // Only the exception message is kept; the exception type and stack trace are not
                // passed on.
                objResponseWishesMembersBO.responseMessage = ex.Message;
            }
            return objResponseWishesMembersBO;
        }

        #endregion



        #region Public Methods V1

        public ResponseWishesMembersBO AddUpdateGetWishesMembersV1(WishesMembersBO objWishesMembersBO)
        {
            ResponseWishesMembersBO objResponseWishesMembersBO = new ResponseWishesMembersBO();
            try
            {
                Hashtable hashtable = new Hashtable();
                // Same connection-string lookup as the first method; a new executor is created on
                // each call, and a missing HTTP context throws here and ends in the catch.
                CommandExecutor cmdExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dataSet = new DataSet();
                string tablename = "Members";
                string[] tablenames = { tablename };

                // As in the first method, @Action carries the caller's original text while the
                // branch tests below compare it in lower case.
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@Action", DbType.String, objWishesMembersBO.Action, ParameterDirection.Input);

                // A null Action throws at this ToLower call and is returned as code "0". The save
                // branch sends FrameId along with the member fields, IsActive and filters from the
                // argument.
                if (objWishesMembersBO.Action.ToLower() == "save")
                {
                    spParameters.Add("@BranchId", DbType.Int32, objWishesMembersBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@SchoolId", DbType.Int32, objWishesMembersBO.SchoolId, ParameterDirection.Input);
                    spParameters.Add("@GroupId", DbType.Int32, objWishesMembersBO.GroupId, ParameterDirection.Input);
                    // FrameId is added right after GroupId here, after CategoryId in most other
                    // branches and after MemberId in changestatus; each branch still adds it
                    // exactly once.
                    spParameters.Add("@FrameId", DbType.Int32, objWishesMembersBO.FrameId, ParameterDirection.Input);
                    spParameters.Add("@CategoryId", DbType.Int32, objWishesMembersBO.CategoryId, ParameterDirection.Input);
                    // MemberId goes as DBNull on save, as in the first method.
                    spParameters.Add("@MemberId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MemberName", DbType.String, objWishesMembersBO.MemberName, ParameterDirection.Input);
                    spParameters.Add("@MemberDate", DbType.String, objWishesMembersBO.MemberDate, ParameterDirection.Input);
                    spParameters.Add("@MemberImage", DbType.String, objWishesMembersBO.MemberImage, ParameterDirection.Input);
                    spParameters.Add("@FramedImage", DbType.String, objWishesMembersBO.FramedImage, ParameterDirection.Input);
                    spParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@IsActive", DbType.Int32, objWishesMembersBO.IsActive, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int32, objWishesMembersBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objWishesMembersBO.Action.ToLower() == "get")
                {
                    spParameters.Add("@BranchId", DbType.Int32, objWishesMembersBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@SchoolId", DbType.Int32, objWishesMembersBO.SchoolId, ParameterDirection.Input);
                    spParameters.Add("@GroupId", DbType.Int32, objWishesMembersBO.GroupId, ParameterDirection.Input);
                    spParameters.Add("@CategoryId", DbType.Int32, objWishesMembersBO.CategoryId, ParameterDirection.Input);
                    // The get branch sends FrameId as DBNull and is again the only branch that
                    // passes both FromDate and ToDate from the argument.
                    spParameters.Add("@FrameId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MemberId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MemberName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MemberDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MemberImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@FramedImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@FromDate", DbType.String, objWishesMembersBO.FromDate, ParameterDirection.Input);
                    spParameters.Add("@ToDate", DbType.String, objWishesMembersBO.ToDate, ParameterDirection.Input);
                    spParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int32, objWishesMembersBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objWishesMembersBO.Action.ToLower() == "passed" || objWishesMembersBO.Action.ToLower() == "today" || objWishesMembersBO.Action.ToLower() == "upcoming" || objWishesMembersBO.Action.ToLower() == "getwisheshistory")
                {
                    // The four filter ids, CreatedBy and the IP address are the only values sent
                    // for passed, today, upcoming and getwisheshistory; FrameId, both dates and
                    // all member fields are DBNull.
                    spParameters.Add("@BranchId", DbType.Int32, objWishesMembersBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@SchoolId", DbType.Int32, objWishesMembersBO.SchoolId, ParameterDirection.Input);
                    spParameters.Add("@GroupId", DbType.Int32, objWishesMembersBO.GroupId, ParameterDirection.Input);
                    spParameters.Add("@CategoryId", DbType.Int32, objWishesMembersBO.CategoryId, ParameterDirection.Input);
                    spParameters.Add("@FrameId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MemberId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MemberName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MemberDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MemberImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@FramedImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int32, objWishesMembersBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objWishesMembersBO.Action.ToLower() == "todaywishes" || objWishesMembersBO.Action.ToLower() == "futurewishes")
                {
                    // todaywishes and futurewishes send the same values as the branch above;
                    // @Action alone tells them apart.
                    spParameters.Add("@BranchId", DbType.Int32, objWishesMembersBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@SchoolId", DbType.Int32, objWishesMembersBO.SchoolId, ParameterDirection.Input);
                    spParameters.Add("@GroupId", DbType.Int32, objWishesMembersBO.GroupId, ParameterDirection.Input);
                    spParameters.Add("@CategoryId", DbType.Int32, objWishesMembersBO.CategoryId, ParameterDirection.Input);
                    spParameters.Add("@FrameId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MemberId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MemberName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MemberDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MemberImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@FramedImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int32, objWishesMembersBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objWishesMembersBO.Action.ToLower() == "birthdaybydate" || objWishesMembersBO.Action.ToLower() == "anniversarybydate")
                {
                    // birthdaybydate and anniversarybydate send FromDate from the argument and
                    // leave ToDate and FrameId as DBNull.
                    spParameters.Add("@BranchId", DbType.Int32, objWishesMembersBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@SchoolId", DbType.Int32, objWishesMembersBO.SchoolId, ParameterDirection.Input);
                    spParameters.Add("@GroupId", DbType.Int32, objWishesMembersBO.GroupId, ParameterDirection.Input);
                    spParameters.Add("@CategoryId", DbType.Int32, objWishesMembersBO.CategoryId, ParameterDirection.Input);
                    spParameters.Add("@FrameId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MemberId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MemberName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MemberDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MemberImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@FramedImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@FromDate", DbType.String, objWishesMembersBO.FromDate, ParameterDirection.Input);
                    spParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int32, objWishesMembersBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objWishesMembersBO.Action.ToLower() == "update")
                {
                    // The update branch sends MemberId, FrameId and the member fields from the
                    // argument, while IsActive goes as DBNull.
                    spParameters.Add("@BranchId", DbType.Int32, objWishesMembersBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@SchoolId", DbType.Int32, objWishesMembersBO.SchoolId, ParameterDirection.Input);
                    spParameters.Add("@GroupId", DbType.Int32, objWishesMembersBO.GroupId, ParameterDirection.Input);
                    spParameters.Add("@CategoryId", DbType.Int32, objWishesMembersBO.CategoryId, ParameterDirection.Input);
                    spParameters.Add("@FrameId", DbType.Int32, objWishesMembersBO.FrameId, ParameterDirection.Input);
                    spParameters.Add("@MemberId", DbType.Int32, objWishesMembersBO.MemberId, ParameterDirection.Input);
                    spParameters.Add("@MemberName", DbType.String, objWishesMembersBO.MemberName, ParameterDirection.Input);
                    spParameters.Add("@MemberDate", DbType.String, objWishesMembersBO.MemberDate, ParameterDirection.Input);
                    spParameters.Add("@MemberImage", DbType.String, objWishesMembersBO.MemberImage, ParameterDirection.Input);
                    spParameters.Add("@FramedImage", DbType.String, objWishesMembersBO.FramedImage, ParameterDirection.Input);
                    spParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int32, objWishesMembersBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objWishesMembersBO.Action.ToLower() == "changestatus")
                {
                    // The changestatus branch sends MemberId and IsActive besides the filter ids;
                    // FrameId and every member and date field go as DBNull.
                    spParameters.Add("@BranchId", DbType.Int32, objWishesMembersBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@SchoolId", DbType.Int32, objWishesMembersBO.SchoolId, ParameterDirection.Input);
                    spParameters.Add("@GroupId", DbType.Int32, objWishesMembersBO.GroupId, ParameterDirection.Input);
                    spParameters.Add("@CategoryId", DbType.Int32, objWishesMembersBO.CategoryId, ParameterDirection.Input);
                    spParameters.Add("@MemberId", DbType.Int32, objWishesMembersBO.MemberId, ParameterDirection.Input);
                    spParameters.Add("@FrameId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MemberName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MemberDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MemberImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@FramedImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@IsActive", DbType.Int32, objWishesMembersBO.IsActive, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int32, objWishesMembersBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }

                // Declared after the branches so that every Action gets both outputs, starting
                // from 0 and empty text.
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Runs the V1 procedure; its outputs and rows are read only after this returns.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[examptc].[AddUpdateGetWishesMembersV1]", dataSet, tablenames, spParameters);

                // The numeric code becomes text here, for example 2 becomes "2", and a null output
                // becomes an empty string.
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));

                // A fresh local list for this call, hiding the property of the same name and
                // attached to the response only when rows are returned.
                List<WishesMembersBO> objWishesMembersBOList = new List<WishesMembersBO>();
                if (dataSet != null)
                {
                    // Only the first table is read, and a dataset with no tables makes this index
                    // throw into the catch.
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        // Rows map as in the first method, and in addition FrameId must be a
                        // non-null integer column, while a DBNull FrameImage becomes an empty
                        // string; any failing row aborts the whole mapping.
                        foreach (DataRow dataRow in dataSet.Tables[0].Rows)
                        {
                            objWishesMembersBOList.Add(new WishesMembersBO
                            {
                                BranchId = Convert.ToInt32(dataRow["BranchId"]),
                                SchoolId = Convert.ToInt32(dataRow["SchoolId"]),
                                GroupId = Convert.ToInt32(dataRow["GroupId"]),
                                FrameId = Convert.ToInt32(dataRow["FrameId"]),
                                FrameImage = Convert.ToString(dataRow["FrameImage"]),
                                GroupName = Convert.ToString(dataRow["GroupName"]),
                                CategoryId = Convert.ToInt32(dataRow["CategoryId"]),
                                CategoryName = Convert.ToString(dataRow["CategoryName"]),
                                MemberId = Convert.ToInt32(dataRow["MemberId"]),
                                MemberName = Convert.ToString(dataRow["MemberName"]),
                                MemberDate = Convert.ToString(dataRow["MemberDate"]),
                                MemberImage = Convert.ToString(dataRow["MemberImage"]),
                                FramedImage = Convert.ToString(dataRow["FramedImage"]),
                                MemberStatus = Convert.ToString(dataRow["MemberStatus"]),
                                IsActive = Convert.ToInt32(dataRow["IsActive"]),
                                CreatedOn = Convert.ToString(dataRow["CreatedOn"]),
                                CreatedBy = Convert.ToInt32(dataRow["CreatedBy"]),
                            });
                        }
                        // Assigned after the loop, so a partial list is never returned.
                        objResponseWishesMembersBO.responseObject = objWishesMembersBOList;
                        objResponseWishesMembersBO.responseCode = Rcode;
                        // RecordCount matches the number of rows, for example five rows give
                        // RecordCount 5 and a five-item list.
                        objResponseWishesMembersBO.RecordCount = dataSet.Tables[0].Rows.Count;
                        objResponseWishesMembersBO.responseMessage = Rmessage;
                    }
                    else
                    {
                        // With no rows, only the procedure's code and message are passed on and
                        // RecordCount is 0, as in the first method.
                        objResponseWishesMembersBO.responseCode = Rcode;
                        objResponseWishesMembersBO.responseMessage = Rmessage;
                        objResponseWishesMembersBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception here gives code "0", a count of 0 and the exception message.
                objResponseWishesMembersBO.responseCode = "0";
                objResponseWishesMembersBO.RecordCount = 0;
                objResponseWishesMembersBO.responseMessage = ex.Message;
            }
            // The same response object is returned on every path, whether it was filled from rows,
            // from the outputs alone or by the catch.
            return objResponseWishesMembersBO;
        }

        #endregion
    }
}
