/*
 * Wraps a set of SQL Server stored procedures behind one class. Each public method takes a
 * BizzMasterBO request and turns its Action string and fields into an SpParameters list. It then
 * runs one procedure through CommandExecutor into a DataSet and maps the rows of the returned
 * tables into typed lists. Every method reads the connection string from the ASP.NET application
 * state entry "Setting", adds the @Rcode and @Rmessage output parameters last, and copies both
 * into the response. Most methods return a ResponseBizzMasterBO that wraps the mapped list in a
 * one-element List<BizzMasterBO>; the prize and later click-count methods return
 * CommonClass.ResponseClass<T> carrying the list directly. Any exception raised inside a method,
 * from a null Action to a missing column, is caught there and reported as responseCode "0" with
 * the exception message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Web;
using BusinessLayer.Bizz.BO;
using Newtonsoft.Json;
using dal;
using BusinessLayer.CommonClass;

namespace BusinessLayer.Bizz.API
{
    /// <summary>
    /// Keeps no connection between calls: each method builds a fresh CommandExecutor, DataSet and
    /// parameter list, so the methods can be called in any order and none depends on another having
    /// run first. The only state any method writes on the instance is offerList, set by
    /// AddGetUpdateOffers; the other list properties are declared but not assigned anywhere in this
    /// class.
    /// </summary>
    public class BizzMaster
    {
        /// <summary>
        /// Backing field for _getInstance. It stays null until the getter is first read, then holds
        /// the instance that the getter hands out on every later read.
        /// </summary>
        private static BizzMaster bizzmaster;
        /// <summary>
        /// Creates the instance on first access and returns that same object on each later access.
        /// The class declares no constructor, so the default public one still lets other code
        /// create separate instances. Each such instance keeps its own offerList and does not see
        /// the value set through this shared one.
        /// </summary>
        public static BizzMaster _getInstance
        {
            get
            {
                if (bizzmaster == null)
                {
                    bizzmaster = new BizzMaster();
                }

                return bizzmaster;
            }
        }
        /// <summary>
        /// Every list property from here on except offerList is never assigned by this class.
        /// Several methods declare locals with exactly these names, and those locals hide the
        /// properties inside the method. Assignments there therefore go to the locals, and the
        /// properties keep their default null.
        /// </summary>
        private List<QuizMenuList> QuizMenuList { get; set; }
        /// <summary>
        /// Set by AddGetUpdateOffers to the very list it then fills, so after a call this property
        /// holds the offer rows from the latest call on that instance. GetOfferClickCountReport
        /// declares its own local offerList and leaves this property untouched.
        /// </summary>
        public List<OfferList> offerList { get; set; }
        public List<CategoryList> CategoryList { get; set; }
        public List<ShopList> ShopList { get; set; }
        private List<Advertisement> AdvertisementList { get; set; }
        private List<PopUpAdvertisement> PopUpAdvertisementList { get; set; }
        public List<OfferWise> offerWiseList { get; set; }
        public List<DateWise> dateWiseList { get; set; }
        public List<SelectedDate> selectedDateList { get; set; }
        private List<AssignPrizesToStudent> assignPrizesToStudent { get; set; }
        private List<PrizeDistributor> prizeDistributor { get; set; }
        private List<AdvWise> advWiseList { get; set; }
        private List<AppaccessidWise> appaccessidWiseList { get; set; }
        private List<DateWiseAdv> dateWiseAdvList { get; set; }

        public ResponseBizzMasterBO AddGetUpdateOffers(BizzMasterBO objBizzMasterBO)
        {
            ResponseBizzMasterBO responseBizzMasterBO = new ResponseBizzMasterBO();
            try
            {
                Hashtable _hashtable = new Hashtable();
                // The connection string comes from the Hashtable stored under "Setting" in ASP.NET
                // application state. Outside an HTTP request HttpContext.Current is null, and
                // without a "Setting" entry the Hashtable index runs on null. Either way a
                // NullReferenceException is raised, and the catch below answers with responseCode
                // "0" before any database work.
                CommandExecutor _objCommandExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet LabelDataSet = new DataSet();
                // This array is handed to ExecuteDataSet together with the DataSet. The rows are
                // read afterwards by table index, Tables[0] and so on, not through these strings.
                string[] LabelviewMode = { "Student Master" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@Action", DbType.String, objBizzMasterBO.Action, ParameterDirection.Input);
                // ToLower runs on Action before any branch, so a null Action throws a
                // NullReferenceException at this point. The caller then gets responseCode "0" and
                // that exception's message, and the procedure is never called.
                if ((objBizzMasterBO.Action.ToLower() == "get") || (objBizzMasterBO.Action.ToLower() == "deactivate"))
                {
                    parameters.Add("@Title", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@Description", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@Image", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@OfferLink", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // get and deactivate send the two date parameters as database nulls typed
                    // DbType.Date. save and update further down send them as yyyy-MM-dd text typed
                    // DbType.String, so the procedure receives either a null or a text date for
                    // the same parameter.
                    parameters.Add("@StartDate", DbType.Date, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@EndDate", DbType.Date, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@ShopId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    // CategoryId is sent on both get and deactivate. Only get adds AppId;
                    // deactivate sends a null AppId and instead supplies OfferId and CreatedBy
                    // from the request.
                    parameters.Add("@CategoryId", DbType.Int32, objBizzMasterBO.CategoryId, ParameterDirection.Input);
                    if (objBizzMasterBO.Action.ToLower() == "get")
                    {
                        parameters.Add("@OfferId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                        parameters.Add("@CreatedBy", DbType.Int64, DBNull.Value, ParameterDirection.Input);
                        parameters.Add("AppId", DbType.Int32, objBizzMasterBO.AppId, ParameterDirection.Input);
                    }
                    else
                    {
                        parameters.Add("AppId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                        parameters.Add("@OfferId", DbType.Int32, objBizzMasterBO.OfferId, ParameterDirection.Input);
                        parameters.Add("@CreatedBy", DbType.Int64, objBizzMasterBO.CreatedBy, ParameterDirection.Input);
                    }
                }
                else if ((objBizzMasterBO.Action.ToLower() == "save") || (objBizzMasterBO.Action.ToLower() == "update"))
                {
                    // save sends a null OfferId and update sends the caller's OfferId. Every
                    // descriptive field, ShopId and CreatedBy come from the request in both cases,
                    // while AppId is always null on this path.
                    if (objBizzMasterBO.Action.ToLower() == "save")
                    {
                        parameters.Add("@OfferId", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                    }
                    else
                    {
                        parameters.Add("@OfferId", DbType.Int32, objBizzMasterBO.OfferId, ParameterDirection.Input);

                    }

                    parameters.Add("AppId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@CategoryId", DbType.Int32, objBizzMasterBO.CategoryId, ParameterDirection.Input);
                    parameters.Add("@Title", DbType.String, objBizzMasterBO.Title, ParameterDirection.Input);
                    parameters.Add("@Description", DbType.String, objBizzMasterBO.Description, ParameterDirection.Input);
                    parameters.Add("@Image", DbType.String, objBizzMasterBO.Image, ParameterDirection.Input);
                    parameters.Add("@OfferLink", DbType.String, objBizzMasterBO.OfferLink, ParameterDirection.Input);
                    parameters.Add("@ShopId", DbType.Int32, objBizzMasterBO.ShopId, ParameterDirection.Input);
                    // StartDate must be two-digit day, two-digit month and four-digit year
                    // separated by hyphens. ParseExact with the invariant culture rejects any
                    // other shape, such as slashes or a one-digit day, with a FormatException. The
                    // catch turns that into responseCode "0" before the procedure runs. A null or
                    // empty StartDate sends a database null instead. A parsed value is written
                    // back as year-month-day text, so the day and year swap ends.
                    if (!string.IsNullOrEmpty(objBizzMasterBO.StartDate))
                    {
                        var startDate = DateTime.ParseExact(objBizzMasterBO.StartDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        parameters.Add("@StartDate", DbType.String, startDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        parameters.Add("@StartDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    // EndDate is handled exactly like StartDate and independently of it. An empty
                    // EndDate with a filled StartDate is accepted, and nothing here checks that
                    // EndDate falls on or after StartDate.
                    if (!string.IsNullOrEmpty(objBizzMasterBO.EndDate))
                    {
                        var endDate = DateTime.ParseExact(objBizzMasterBO.EndDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);

                        parameters.Add("@EndDate", DbType.String, endDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        parameters.Add("@EndDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    parameters.Add("@CreatedBy", DbType.Int64, objBizzMasterBO.CreatedBy, ParameterDirection.Input);
                }
                // These two output parameters are added after all inputs in every method of this
                // class. Their starting values are 0 and the empty string. The values the
                // procedure sets are read back with GetOutputParamValue once ExecuteDataSet has
                // finished.
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _objCommandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "Bizz.AddGetUpdateOffers", LabelDataSet, LabelviewMode, parameters);
                // @Rcode is declared Int16 but reaches the response as a string through
                // Convert.ToString. A code of 1 arrives as "1", and a null or DBNull output
                // arrives as the empty string. Callers that compare codes must therefore compare
                // text.
                string Rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                responseBizzMasterBO.responseMessage = Rmessage;
                responseBizzMasterBO.responseCode = Rcode;
                // offers is created fresh and stored into the offerList property before any row is
                // added, so the property and the response share one list object. If the procedure
                // returns no rows, the property is left holding an empty list rather than the
                // previous call's offers.
                var offers = new List<OfferList>();
                offerList = offers;
                // Guards the case where the procedure returns no result set at all. The response
                // then keeps the code and message already copied above, and this method does not
                // assign responseObject or RecordCount.
                if (LabelDataSet.Tables.Count > 0)
                {
                    if (LabelDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in LabelDataSet.Tables[0].Rows)
                        {
                            // Each integer column (CategoryId, OfferId, Rank, ShopId, CityId and
                            // StateId) goes through Convert.ToInt32, which throws on a database
                            // null. A single null in any of them therefore discards the whole
                            // result and returns responseCode "0". String columns turn a database
                            // null into the empty string instead. A column name missing from the
                            // result raises an ArgumentException from the DataRow indexer, which
                            // ends in the same catch.
                            offers.Add(new OfferList()
                            {
                                CategoryId = Convert.ToInt32(dr["CategoryId"]),
                                CategoryName = Convert.ToString(dr["Category"]),
                                OfferId = Convert.ToInt32(dr["OfferId"]),
                                Title = Convert.ToString(dr["Title"]),
                                Description = Convert.ToString(dr["Description"]),
                                OfferImage = Convert.ToString(dr["Image"]),
                                OfferLink = Convert.ToString(dr["OfferLink"]),
                                StartDate = Convert.ToString(dr["StartDate"]),
                                EndDate = Convert.ToString(dr["EndDate"]),
                                Rank = Convert.ToInt32(dr["Rank"]),
                                ShopId = Convert.ToInt32(dr["ShopId"]),

                                ShopName = Convert.ToString(dr["ShopName"]),
                                ShopImage = Convert.ToString(dr["ShopImage"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                Email = Convert.ToString(dr["Email"]),
                                LocationLink = Convert.ToString(dr["LocationLink"]),
                                Address = Convert.ToString(dr["Address"]),
                                CityId = Convert.ToInt32(dr["CityId"]),
                                City = Convert.ToString(dr["City"]),
                                StateId = Convert.ToInt32(dr["StateId"]),
                                StateName = Convert.ToString(dr["StateName"]),
                                Website = Convert.ToString(dr["Website"])
                            });

                        }
                        // The offers go into a one-element List<BizzMasterBO> whose OfferList
                        // holds every row. For example, three offer rows give RecordCount 3 and a
                        // responseObject of one element carrying those three offers.
                        List<BizzMasterBO> _lstBizzMasterBO = new List<BizzMasterBO>();
                        _lstBizzMasterBO.Add(new BizzMasterBO { OfferList = offers });
                        responseBizzMasterBO.responseCode = Rcode;
                        responseBizzMasterBO.RecordCount = LabelDataSet.Tables[0].Rows.Count;
                        responseBizzMasterBO.responseObject = _lstBizzMasterBO;
                    }
                    else
                    {
                        // With a result table but no rows, responseObject is explicitly null and
                        // RecordCount is 0. Callers must test for null here rather than expect an
                        // empty list.
                        responseBizzMasterBO.responseObject = null;
                        responseBizzMasterBO.responseCode = Rcode;
                        responseBizzMasterBO.RecordCount = 0;
                        responseBizzMasterBO.responseMessage = Rmessage;
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception from parameter building, date parsing, execution or row mapping
                // lands here. Code "0" and ex.Message replace whatever code and message were
                // already read from the procedure. This block does not touch responseObject or
                // RecordCount, so a failure during row mapping leaves them as they were before
                // mapping began.
                StackTrace st = new StackTrace();
                responseBizzMasterBO.responseCode = "0";
                responseBizzMasterBO.responseMessage = ex.Message;
            }
            return responseBizzMasterBO;
        }
        public ResponseBizzMasterBO AddGetUpdateCategory(BizzMasterBO objBizzMasterBO)
        {
            ResponseBizzMasterBO responseBizzMasterBO = new ResponseBizzMasterBO();
            try
            {
                Hashtable _hashtable = new Hashtable();
                CommandExecutor _objCommandExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet LabelDataSet = new DataSet();
                string[] LabelviewMode = { "Student Master" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@Action", DbType.String, objBizzMasterBO.Action, ParameterDirection.Input);
                if ((objBizzMasterBO.Action.ToLower() == "get") || (objBizzMasterBO.Action.ToLower() == "deactivate"))
                {
                    if (objBizzMasterBO.Action.ToLower() == "get")
                    {
                        parameters.Add("@CategoryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                        parameters.Add("@CreatedBy", DbType.Int64, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        parameters.Add("@CategoryId", DbType.Int32, objBizzMasterBO.CategoryId, ParameterDirection.Input);
                        parameters.Add("@CreatedBy", DbType.Int64, objBizzMasterBO.CreatedBy, ParameterDirection.Input);
                    }

                    // On get and deactivate the name and image are always null, so only the id and
                    // CreatedBy can steer the procedure on those two Actions.
                    parameters.Add("@CategoryName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@Image", DbType.String, DBNull.Value, ParameterDirection.Input);
                  
                }
                else if ((objBizzMasterBO.Action.ToLower() == "save") || (objBizzMasterBO.Action.ToLower() == "update"))
                {
                    if (objBizzMasterBO.Action.ToLower() == "save")
                    {
                        parameters.Add("@CategoryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                    }
                    else
                    {
                        parameters.Add("@CategoryId", DbType.Int32, objBizzMasterBO.CategoryId, ParameterDirection.Input);

                    }
                   
                    parameters.Add("@CategoryName", DbType.String, objBizzMasterBO.Title, ParameterDirection.Input);
                    parameters.Add("@Image", DbType.String, objBizzMasterBO.Image, ParameterDirection.Input);
                    parameters.Add("@CreatedBy", DbType.Int64, objBizzMasterBO.CreatedBy, ParameterDirection.Input);
                }
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _objCommandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "Bizz.AddGetUpdateBizzCategory ", LabelDataSet, LabelviewMode, parameters);
                string Rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                responseBizzMasterBO.responseMessage = Rmessage;
                responseBizzMasterBO.responseCode = Rcode;
                // This local hides the CategoryList property for the rest of the method. The
                // property is never updated here, unlike offerList in AddGetUpdateOffers.
                List<CategoryList> CategoryList = new List<CategoryList>();
                if (LabelDataSet.Tables.Count > 0)
                {
                    if (LabelDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in LabelDataSet.Tables[0].Rows)
                        {
                            // Rank is the only column tested for a database null: a null Rank
                            // becomes CategoryRank 0. A null CategoryId or OfferCount still makes
                            // Convert.ToInt32 throw and ends the call in the catch. The category
                            // image is read from the CategoryImage column.
                            CategoryList.Add(new CategoryList()
                            {
                                CategoryId = Convert.ToInt32(dr["CategoryId"]),
                                CategoryName = Convert.ToString(dr["CategoryName"]),
                                CategoryImage = Convert.ToString(dr["CategoryImage"]),
                                CategoryRank = Convert.ToInt32(dr["Rank"] == DBNull.Value? 0: dr["Rank"]),
                                OfferCount= Convert.ToInt32(dr["OfferCount"])
                            });

                        }
                        List<BizzMasterBO> _lstBizzMasterBO = new List<BizzMasterBO>();
                        _lstBizzMasterBO.Add(new BizzMasterBO { CategoryList = CategoryList });
                        responseBizzMasterBO.responseCode = Rcode;
                        responseBizzMasterBO.RecordCount = LabelDataSet.Tables[0].Rows.Count;
                        responseBizzMasterBO.responseObject = _lstBizzMasterBO;
                    }
                    else
                    {
                        responseBizzMasterBO.responseObject = null;
                        responseBizzMasterBO.responseCode = Rcode;
                        responseBizzMasterBO.RecordCount = 0;
                        responseBizzMasterBO.responseMessage = Rmessage;
                    }
                }

            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                responseBizzMasterBO.responseCode = "0";
                responseBizzMasterBO.responseMessage = ex.Message;
            }
            return responseBizzMasterBO;
        }
        public ResponseBizzMasterBO AddOfferClickCount(BizzMasterBO objBizzMasterBO)
        {
            ResponseBizzMasterBO responseBizzMasterBO = new ResponseBizzMasterBO();
            try
            {
                Hashtable _hashtable = new Hashtable();
                CommandExecutor _objCommandExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet LabelDataSet = new DataSet();
                string[] LabelviewMode = { "Student Master" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@Action", DbType.String, objBizzMasterBO.Action, ParameterDirection.Input);
                if (objBizzMasterBO.Action.ToLower() == "save")
                {
                    parameters.Add("@OfferId", DbType.Int32, objBizzMasterBO.OfferId, ParameterDirection.Input);
                    parameters.Add("@AppAccessId", DbType.Int32, objBizzMasterBO.AppAccessId, ParameterDirection.Input);
                    parameters.Add("@AppId", DbType.Int32, objBizzMasterBO.AppId, ParameterDirection.Input);
                    // The address is not taken from the request object. It is whatever
                    // CommonMethods.GetIPAddress() returns at the moment of the call.
                    parameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
              
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _objCommandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "Bizz.AddOfferClickCount", LabelDataSet, LabelviewMode, parameters);
                string Rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                // Result tables, if any, are ignored on this method. Success or failure is visible
                // to callers only through responseCode and responseMessage.
                responseBizzMasterBO.responseObject = null;
                responseBizzMasterBO.responseCode = Rcode;
                responseBizzMasterBO.RecordCount = 0;
                responseBizzMasterBO.responseMessage = Rmessage;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                responseBizzMasterBO.responseCode = "0";
                responseBizzMasterBO.responseMessage = ex.Message;
            }
            return responseBizzMasterBO;
        }
        public ResponseBizzMasterBO AddGetUpdateShops(BizzMasterBO objBizzMasterBO)
        {
            ResponseBizzMasterBO responseBizzMasterBO = new ResponseBizzMasterBO();
            try
            {
                Hashtable _hashtable = new Hashtable();
                CommandExecutor _objCommandExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet LabelDataSet = new DataSet();
                string[] LabelviewMode = { "Student Master" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@Action", DbType.String, objBizzMasterBO.Action, ParameterDirection.Input);
                if ((objBizzMasterBO.Action.ToLower() == "get") || (objBizzMasterBO.Action.ToLower() == "deactivate"))
                {
                    if (objBizzMasterBO.Action.ToLower() == "get")
                    {
                        parameters.Add("@ShopId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                        parameters.Add("@CreatedBy", DbType.Int64, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        parameters.Add("@ShopId", DbType.Int32, objBizzMasterBO.ShopId, ParameterDirection.Input);
                        parameters.Add("@CreatedBy", DbType.Int64, objBizzMasterBO.CreatedBy, ParameterDirection.Input);
                    }

                    parameters.Add("@ShopName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@ShopImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@Address", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // CityId is sent as DbType.Int64 here. The row mapping below reads CityId back
                    // with Convert.ToInt32, so a returned value beyond the Int32 range would raise
                    // an OverflowException and end in the catch.
                    parameters.Add("@CityId", DbType.Int64, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@Website", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@MobileNo1", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@MobileNo2", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@Email", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@LocationLink", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if ((objBizzMasterBO.Action.ToLower() == "save") || (objBizzMasterBO.Action.ToLower() == "update"))
                {
                    if (objBizzMasterBO.Action.ToLower() == "save")
                    {
                        parameters.Add("@ShopId", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                    }
                    else
                    {
                        parameters.Add("@ShopId", DbType.Int32, objBizzMasterBO.ShopId, ParameterDirection.Input);

                    }

                    parameters.Add("@ShopName", DbType.String, objBizzMasterBO.ShopName, ParameterDirection.Input);
                    parameters.Add("@ShopImage", DbType.String, objBizzMasterBO.ShopImage, ParameterDirection.Input);
                    parameters.Add("@Address", DbType.String, objBizzMasterBO.Address, ParameterDirection.Input);
                    parameters.Add("@CityId", DbType.Int64, objBizzMasterBO.CityId, ParameterDirection.Input);
                    parameters.Add("@Website", DbType.String, objBizzMasterBO.Website, ParameterDirection.Input);
                    parameters.Add("@MobileNo1", DbType.String, objBizzMasterBO.MobileNo1, ParameterDirection.Input);
                    parameters.Add("@MobileNo2", DbType.String, objBizzMasterBO.MobileNo2, ParameterDirection.Input);
                    parameters.Add("@Email", DbType.String, objBizzMasterBO.Email, ParameterDirection.Input);
                    parameters.Add("@LocationLink", DbType.String, objBizzMasterBO.LocationLink, ParameterDirection.Input);
                    
                    parameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    parameters.Add("@CreatedBy", DbType.Int64, objBizzMasterBO.CreatedBy, ParameterDirection.Input);
                }
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _objCommandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "Bizz.AddGetUpdateShops", LabelDataSet, LabelviewMode, parameters);
                string Rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                responseBizzMasterBO.responseMessage = Rmessage;
                responseBizzMasterBO.responseCode = Rcode;
                // This local hides the ShopList property, so the shop rows reach callers only
                // through responseObject.
                List<ShopList> ShopList = new List<ShopList>();
                if (LabelDataSet.Tables.Count > 0)
                {
                    if (LabelDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in LabelDataSet.Tables[0].Rows)
                        {
                            // The e-mail column is indexed as "email" in lower case. DataRow
                            // lookup by name ignores case when no two columns differ only by case,
                            // so a column named Email still matches. ShopId, CityId, StateId and
                            // OfferCount must be non-null, or the conversion throws.
                            ShopList.Add(new ShopList()
                            {
                                ShopId = Convert.ToInt32(dr["ShopId"]),
                                ShopName = Convert.ToString(dr["ShopName"]),
                                ShopImage = Convert.ToString(dr["ShopImage"]),
                                Address = Convert.ToString(dr["Address"]),
                                Website = Convert.ToString(dr["Website"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                CityId = Convert.ToInt32(dr["CityId"]),
                                City = Convert.ToString(dr["City"]),
                                StateId = Convert.ToInt32(dr["StateId"]),
                                StateName = Convert.ToString(dr["StateName"]),
                                Email= Convert.ToString(dr["email"]),
                                LocationLink = Convert.ToString(dr["LocationLink"]),
                                OfferCount = Convert.ToInt32(dr["OfferCount"])
                            });

                        }
                        List<BizzMasterBO> _lstBizzMasterBO = new List<BizzMasterBO>();
                        _lstBizzMasterBO.Add(new BizzMasterBO { ShopList = ShopList });
                        responseBizzMasterBO.responseCode = Rcode;
                        responseBizzMasterBO.RecordCount = LabelDataSet.Tables[0].Rows.Count;
                        responseBizzMasterBO.responseObject = _lstBizzMasterBO;
                    }
                    else
                    {
                        responseBizzMasterBO.responseObject = null;
                        responseBizzMasterBO.responseCode = Rcode;
                        responseBizzMasterBO.RecordCount = 0;
                        responseBizzMasterBO.responseMessage = Rmessage;
                    }
                }
               
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                responseBizzMasterBO.responseCode = "0";
                responseBizzMasterBO.responseMessage = ex.Message;
            }
            return responseBizzMasterBO;
        }

        /// <summary>
        /// Sends a list of advertisement assignments for a page and branch to
        /// Bizz.AddGetUpdateAssignedAdvertisement. It returns two lists: the first result table
        /// mapped as Advertisement and the second as PopUpAdvertisement, plus a response-level
        /// AfterQuestionCount. The request's AdvAssignList is packed into a table-valued parameter.
        /// That parameter is attached on every recognised Action, including get and deactivate.
        /// </summary>
        public ResponseBizzMasterBO AddGetUpdateAssignedAdvertisement(BizzMasterBO objBizzMasterBO)
        {
            ResponseBizzMasterBO responseBizzMasterBO = new ResponseBizzMasterBO();
            try
            {
                // Columns added by name alone are string-typed, so AdvId and Position are stored
                // as text and converted to the server table type's column types. Table-valued
                // parameters match columns by position, so AdvId must stay first and Position
                // second. The table is built before Action is checked, and a null AdvAssignList
                // throws in the loop before anything is sent.
                DataTable tvp = new DataTable();
                tvp.Columns.Add("AdvId");
                tvp.Columns.Add("Position");

                foreach (var advRow in objBizzMasterBO.AdvAssignList)
                {
                    tvp.Rows.Add(advRow.AdvId, advRow.Position);
                }
                Hashtable _hashtable = new Hashtable();
                CommandExecutor _objCommandExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet LabelDataSet = new DataSet();
                string[] LabelviewMode = { "For Corner Advertisement","For FullScreen Advertisement" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@Action", DbType.String, objBizzMasterBO.Action, ParameterDirection.Input);
                // get sends a null AssignId together with the request's AppId, and deactivate
                // sends AssignId with a null AppId. Both send BranchId and PageName from the
                // request, and null Position, dates and CreatedBy.
                if ((objBizzMasterBO.Action.ToLower() == "get") || (objBizzMasterBO.Action.ToLower() == "deactivate"))
                {
                    if (objBizzMasterBO.Action.ToLower() == "get")
                    {
                        parameters.Add("@AssignId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                        parameters.Add("AppId", DbType.Int32, objBizzMasterBO.AppId, ParameterDirection.Input);
                    }
                    else
                    {
                        parameters.Add("@AssignId", DbType.Int32, objBizzMasterBO.AssignId, ParameterDirection.Input);
                        parameters.Add("AppId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    parameters.Add("BranchId", DbType.Int32, objBizzMasterBO.BranchId, ParameterDirection.Input);
                    parameters.Add("@Position", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@PageName", DbType.String, objBizzMasterBO.PageName, ParameterDirection.Input);
                    parameters.Add("@StartDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@EndDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@CreatedBy", DbType.Int64, DBNull.Value, ParameterDirection.Input);
                    // AddSQL is used for this parameter because it takes an SqlDbType, and
                    // Structured has no DbType equivalent.
                    parameters.AddSQL("@tvp",SqlDbType.Structured, tvp, ParameterDirection.Input);
                }
                else if ((objBizzMasterBO.Action.ToLower() == "update") || (objBizzMasterBO.Action.ToLower() == "save"))
                {
                    if (objBizzMasterBO.Action.ToLower() == "update")
                    {
                        parameters.Add("@AssignId", DbType.Int32, objBizzMasterBO.AssignId, ParameterDirection.Input);

                    }
                    else
                    {
                        parameters.Add("@AssignId", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                    }
                   
                    parameters.Add("AppId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("BranchId", DbType.Int32, objBizzMasterBO.BranchId, ParameterDirection.Input);
                    parameters.Add("@PageName", DbType.String, objBizzMasterBO.PageName, ParameterDirection.Input);
                    // On save and update @Position is a DbType.String carrying the request's
                    // Position. On get and deactivate the same name is a null typed DbType.Int32.
                    // The tvp list is sent in both cases as well.
                    parameters.Add("@Position", DbType.String, objBizzMasterBO.Position, ParameterDirection.Input);
                    parameters.AddSQL("@tvp", SqlDbType.Structured, tvp, ParameterDirection.Input);
                    parameters.Add("@CreatedBy", DbType.Int64, objBizzMasterBO.CreatedBy, ParameterDirection.Input);
                    // Same dd-MM-yyyy input rule as the offer dates: a badly shaped date throws
                    // before execution, and an empty one is sent as a database null.
                    if (!string.IsNullOrEmpty(objBizzMasterBO.StartDate))
                    {
                        var startDate = DateTime.ParseExact(objBizzMasterBO.StartDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        parameters.Add("@StartDate", DbType.String, startDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        parameters.Add("@StartDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    if (!string.IsNullOrEmpty(objBizzMasterBO.EndDate))
                    {
                        var endDate = DateTime.ParseExact(objBizzMasterBO.EndDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);

                        parameters.Add("@EndDate", DbType.String, endDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        parameters.Add("@EndDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                }
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _objCommandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "Bizz.AddGetUpdateAssignedAdvertisement", LabelDataSet, LabelviewMode, parameters);
                string Rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                responseBizzMasterBO.responseMessage = Rmessage;
                responseBizzMasterBO.responseCode = Rcode;
                List<Advertisement> AdvertisementList = new List<Advertisement>();
                List<PopUpAdvertisement> PopUpAdvertisementList = new List<PopUpAdvertisement>();
                // Only Tables.Count > 0 is checked, yet Tables[1] is read below, so the procedure
                // must return at least two result sets on this path. With a single table the
                // indexer throws and the catch sets responseCode "0". Any rows already mapped from
                // the first table are then lost.
                if (LabelDataSet.Tables.Count > 0)
                {

                    if (LabelDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in LabelDataSet.Tables[0].Rows)
                        {
                            // AssignId, AdvId, BranchId, Position and ShopId are converted with
                            // Convert.ToInt32 and must be non-null. The StartDate and EndDate
                            // columns are copied as plain text into AdvertisementStartDate and
                            // AdvertisementEndDate without re-formatting.
                            AdvertisementList.Add(new Advertisement()
                            {
                                AssignId = Convert.ToInt32(dr["AssignId"]),
                                AdvId = Convert.ToInt32(dr["AdvId"]),
                                PageName = Convert.ToString(dr["PageName"]),
                                AdvertisementStartDate = Convert.ToString(dr["StartDate"]),
                                AdvertisementEndDate = Convert.ToString(dr["EndDate"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                FileName = Convert.ToString(dr["FileName"]),
                                FileExtension = Convert.ToString(dr["FileExtension"]),
                                Link = Convert.ToString(dr["Link"]),
                                Image = Convert.ToString(dr["ImagePath"]),
                                Position = Convert.ToInt32(dr["Position"]),
                                ShopId = Convert.ToInt32(dr["ShopId"])
                            });
                        }
                    }
                    // The second table carries the same columns as the first plus
                    // AfterQuestionCount. Like the other integer columns it must be non-null in
                    // every row.
                    if (LabelDataSet.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in LabelDataSet.Tables[1].Rows)
                        {
                            PopUpAdvertisementList.Add(new PopUpAdvertisement()
                            {
                                AssignId = Convert.ToInt32(dr["AssignId"]),
                                AdvId = Convert.ToInt32(dr["AdvId"]),
                                PageName = Convert.ToString(dr["PageName"]),
                                AdvertisementStartDate = Convert.ToString(dr["StartDate"]),
                                AdvertisementEndDate = Convert.ToString(dr["EndDate"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                FileName = Convert.ToString(dr["FileName"]),
                                FileExtension = Convert.ToString(dr["FileExtension"]),
                                Link = Convert.ToString(dr["Link"]),
                                Image = Convert.ToString(dr["ImagePath"]),
                                Position = Convert.ToInt32(dr["Position"]),
                                ShopId = Convert.ToInt32(dr["ShopId"]),
                                AfterQuestionCount = Convert.ToInt32(dr["AfterQuestionCount"])
                            });
                        }
                    }
                    // Uses the AfterQuestionCount of the first pop-up row as the response-level
                    // value. The inner catch yields 0 in three cases. The first is when the second
                    // table has no rows, so Rows[0] throws. The second is when the value is a
                    // database null, which arrives as DBNull rather than null, passes the null
                    // test and fails the cast. The third is when the column is not exactly Int32,
                    // since a direct unbox accepts only that type: a smallint column holding 5
                    // still yields 0.
                    var count = 0;

                    try {
                        count = LabelDataSet.Tables[1].Rows[0]["AfterQuestionCount"] == null ? 0 : (int)LabelDataSet.Tables[1].Rows[0]["AfterQuestionCount"];
                    }catch (Exception) {
                        count = 0;
                    }
                    // Unlike the offer, category and shop methods, this path returns a one-element
                    // list even when both tables are empty, with two empty lists and
                    // AfterQuestionCount 0. RecordCount counts only the first table's rows, so
                    // pop-up rows never add to it.
                    List<BizzMasterBO> _lstBizzMasterBO = new List<BizzMasterBO>();
                    _lstBizzMasterBO.Add(new BizzMasterBO
                    {
                        AdvertisementList = AdvertisementList,
                        PopUpAdvertisementList = PopUpAdvertisementList,
                        AfterQuestionCount = count,
                    });
                    responseBizzMasterBO.responseCode = Rcode;
                    responseBizzMasterBO.RecordCount = LabelDataSet.Tables[0].Rows.Count;
                    responseBizzMasterBO.responseObject = _lstBizzMasterBO;
                }
                else
                {
                    // Reached only when the procedure returns no result set at all. responseObject
                    // is then null and RecordCount 0.
                    responseBizzMasterBO.responseObject = null;
                    responseBizzMasterBO.responseCode = Rcode;
                    responseBizzMasterBO.RecordCount = 0;
                    responseBizzMasterBO.responseMessage = Rmessage;
                }

            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                responseBizzMasterBO.responseCode = "0";
                responseBizzMasterBO.responseMessage = ex.Message;
            }
            return responseBizzMasterBO;
        }
        public ResponseBizzMasterBO AddAdvertiseClickCount(BizzMasterBO objBizzMasterBO)
        {
            ResponseBizzMasterBO responseBizzMasterBO = new ResponseBizzMasterBO();
            try
            {
                Hashtable _hashtable = new Hashtable();
                CommandExecutor _objCommandExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet LabelDataSet = new DataSet();
                string[] LabelviewMode = { "Bizz.AdvertiseClickCount" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@Action", DbType.String, objBizzMasterBO.Action, ParameterDirection.Input);
                if (objBizzMasterBO.Action.ToLower() == "save")
                {
                    parameters.Add("@AssignAdvId", DbType.Int32, objBizzMasterBO.AssignAdvId, ParameterDirection.Input);
                    parameters.Add("@AppAccessId", DbType.Int32, objBizzMasterBO.AppAccessId, ParameterDirection.Input);
                    parameters.Add("@AppId", DbType.Int32, objBizzMasterBO.AppId, ParameterDirection.Input);
                    parameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _objCommandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "[Bizz].[AddAdvertiseClickCount]", LabelDataSet, LabelviewMode, parameters);
                string Rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                responseBizzMasterBO.responseObject = null;
                responseBizzMasterBO.responseCode = Rcode;
                responseBizzMasterBO.RecordCount = 0;
                responseBizzMasterBO.responseMessage = Rmessage;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                responseBizzMasterBO.responseCode = "0";
                responseBizzMasterBO.responseMessage = ex.Message;
            }
            return responseBizzMasterBO;
        }
        /// <summary>
        /// Builds one of three offer click reports from [Bizz].[GetOfferClicksCountReport], chosen
        /// by lowercased Action. "all" filters by ShopId and returns OfferId and ClickCount rows
        /// with offer and shop details. "datewise" filters by OfferId and returns Date and
        /// ClickCount rows plus full offer rows from a second table. "selecteddate" filters by
        /// OfferId and one Date and returns rows keyed by AppAccessId. FromDate and ToDate are
        /// optional for every Action.
        /// </summary>
        public ResponseBizzMasterBO GetOfferClickCountReport(BizzMasterBO objBizzMasterBO)
        {
            ResponseBizzMasterBO responseBizzMasterBO = new ResponseBizzMasterBO();
            try
            {
                Hashtable _hashtable = new Hashtable();
                CommandExecutor _objCommandExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet LabelDataSet = new DataSet();
                string[] LabelviewMode = {"ClickCount", "DateWise" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@Action", DbType.String, objBizzMasterBO.Action, ParameterDirection.Input);
                // An absent FromDate goes out as a null typed DbType.Date, and a present one as
                // yyyy-MM-dd text typed DbType.String. The input must be in dd-MM-yyyy form, or
                // ParseExact throws and the catch reports code "0".
                if (!string.IsNullOrEmpty(objBizzMasterBO.FromDate))
                {
                    parameters.Add("@FromDate", DbType.String, DateTime.ParseExact(objBizzMasterBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    parameters.Add("@FromDate", DbType.Date, DBNull.Value, ParameterDirection.Input);
                }
                if (!string.IsNullOrEmpty(objBizzMasterBO.ToDate))
                {
                    parameters.Add("@ToDate", DbType.String, DateTime.ParseExact(objBizzMasterBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    parameters.Add("@ToDate", DbType.Date, DBNull.Value, ParameterDirection.Input);
                }
                // An Action other than the three handled below sends only @Action, the two dates
                // and the outputs, with no @OfferId, @ShopId or @Date. No mapping branch matches
                // either, so a successful call returns an empty responseObject list.
                if (objBizzMasterBO.Action.ToLower() == "all")
                {
                    parameters.Add("@OfferId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@ShopId", DbType.Int32, objBizzMasterBO.ShopId, ParameterDirection.Input);
                    parameters.Add("@Date", DbType.Date, DBNull.Value, ParameterDirection.Input);
                }
                else if(objBizzMasterBO.Action.ToLower() == "datewise")
                {
                    parameters.Add("@OfferId", DbType.Int32, objBizzMasterBO.OfferId, ParameterDirection.Input);
                    parameters.Add("@ShopId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@Date", DbType.Date, DBNull.Value, ParameterDirection.Input);
                }
                else if (objBizzMasterBO.Action.ToLower() == "selecteddate")
                {
                    parameters.Add("@OfferId", DbType.Int32, objBizzMasterBO.OfferId, ParameterDirection.Input);
                    parameters.Add("@ShopId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    // @Date is filled only when the request's Date is non-empty. It is parsed with
                    // the same dd-MM-yyyy rule and throws on any other shape.
                    if (!string.IsNullOrEmpty(objBizzMasterBO.Date))
                    {
                        parameters.Add("@Date", DbType.String, DateTime.ParseExact(objBizzMasterBO.Date, "dd-MM-yyyy", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        parameters.Add("@Date", DbType.Date, DBNull.Value, ParameterDirection.Input);
                    }
                }
                
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _objCommandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "[Bizz].[GetOfferClicksCountReport]", LabelDataSet, LabelviewMode, parameters);
                string Rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                responseBizzMasterBO.responseMessage = Rmessage;
                responseBizzMasterBO.responseCode = Rcode;
                // These locals hide the public list properties of the same names, so the report
                // rows reach callers only through responseObject.
                List<OfferWise> offerWiseList = new List<OfferWise>();
                List<DateWise> dateWiseList = new List<DateWise>();
                List<OfferList> offerList = new List<OfferList>();
                List<SelectedDate> selectedDateList = new List<SelectedDate>();
                List<BizzMasterBO> _lstBizzMasterBO = new List<BizzMasterBO>();
                // There is no Tables.Count check on this path: if the procedure returns no result
                // set, Tables[0] throws and the catch reports responseCode "0". Each branch reads
                // only the tables it expects. Each branch also adds exactly one BizzMasterBO even
                // when those tables are empty.
                if (objBizzMasterBO.Action.ToLower() == "all")
                {
                    if (LabelDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in LabelDataSet.Tables[0].Rows)
                        {
                            offerWiseList.Add(new OfferWise()
                            {
                                OfferId = Convert.ToInt32(dr["OfferId"]),
                                ClickCount = Convert.ToInt32(dr["ClickCount"]),
                                OfferTitle = Convert.ToString(dr["OfferTitle"]),
                                OfferDescription = Convert.ToString(dr["OfferDescription"]),
                                OfferImage = Convert.ToString(dr["OfferImage"]),
                                OfferLink = Convert.ToString(dr["OfferLink"]),
                                ShopId = Convert.ToInt32(dr["ShopId"]),
                                ShopName = Convert.ToString(dr["ShopName"]),
                                ShopImage = Convert.ToString(dr["ShopImage"])
                            });

                        }
                    }
                    _lstBizzMasterBO.Add(new BizzMasterBO { OfferWiseList = offerWiseList });
                }
                else if (objBizzMasterBO.Action.ToLower() == "datewise")
                {
                    if (LabelDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in LabelDataSet.Tables[0].Rows)
                        {
                            dateWiseList.Add(new DateWise()
                            {
                                OfferId = Convert.ToInt32(dr["OfferId"]),
                                Date = Convert.ToString(dr["Date"]),
                                ClickCount = Convert.ToInt32(dr["ClickCount"])
                            });

                        }
                    }
                    // datewise also needs a second result table holding the offer's full row. That
                    // row is mapped with the same columns and null rules as AddGetUpdateOffers,
                    // and a result with only one table throws here.
                    if (LabelDataSet.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in LabelDataSet.Tables[1].Rows)
                        {
                            offerList.Add(new OfferList()
                            {
                                CategoryId = Convert.ToInt32(dr["CategoryId"]),
                                CategoryName = Convert.ToString(dr["Category"]),
                                OfferId = Convert.ToInt32(dr["OfferId"]),
                                Title = Convert.ToString(dr["Title"]),
                                Description = Convert.ToString(dr["Description"]),
                                OfferImage = Convert.ToString(dr["Image"]),
                                OfferLink = Convert.ToString(dr["OfferLink"]),
                                StartDate = Convert.ToString(dr["StartDate"]),
                                EndDate = Convert.ToString(dr["EndDate"]),
                                Rank = Convert.ToInt32(dr["Rank"]),
                                ShopId = Convert.ToInt32(dr["ShopId"]),

                                ShopName = Convert.ToString(dr["ShopName"]),
                                ShopImage = Convert.ToString(dr["ShopImage"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                Email = Convert.ToString(dr["Email"]),
                                LocationLink = Convert.ToString(dr["LocationLink"]),
                                Address = Convert.ToString(dr["Address"]),
                                CityId = Convert.ToInt32(dr["CityId"]),
                                City = Convert.ToString(dr["City"]),
                                StateId = Convert.ToInt32(dr["StateId"]),
                                StateName = Convert.ToString(dr["StateName"]),
                                Website = Convert.ToString(dr["Website"])
                            });

                        }
                    }
                    _lstBizzMasterBO.Add(new BizzMasterBO { DateWiseList = dateWiseList,OfferList= offerList });
                }
                else if (objBizzMasterBO.Action.ToLower() == "selecteddate")
                {
                    if (LabelDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in LabelDataSet.Tables[0].Rows)
                        {
                            // AppAccessId, ClickCount, ParentId and Children are converted with
                            // Convert.ToInt32 and must be non-null. The Date column is copied as
                            // text without re-formatting.
                            selectedDateList.Add(new SelectedDate()
                            {
                                Date = Convert.ToString(dr["Date"]),
                                AppAccessDisplayName = Convert.ToString(dr["AppAccessDisplayName"]),
                                AppAccessId = Convert.ToInt32(dr["AppAccessId"]),
                                ClickCount = Convert.ToInt32(dr["ClickCount"]),
                                ParentId = Convert.ToInt32(dr["ParentId"]),
                                Children = Convert.ToInt32(dr["Children"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"])
                            });

                        }
                    }
                    _lstBizzMasterBO.Add(new BizzMasterBO { SelectedDateList = selectedDateList });
                }
                responseBizzMasterBO.responseObject = _lstBizzMasterBO;
                responseBizzMasterBO.responseCode = Rcode;
                // RecordCount reflects only the first table, so for datewise it is the number of
                // date rows, not the offer rows read from the second table. This line also reads
                // Tables[0], so a call that returned no table throws here even for an unrecognised
                // Action.
                responseBizzMasterBO.RecordCount = LabelDataSet.Tables[0].Rows.Count;
                responseBizzMasterBO.responseMessage = Rmessage;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                responseBizzMasterBO.responseCode = "0";
                responseBizzMasterBO.responseMessage = ex.Message;
            }
            return responseBizzMasterBO;
        }
        /// <summary>
        /// Advertisement counterpart of the offer click report, against
        /// [Bizz].[GetAdvertisementsClickCountReport]. Its Actions are "adv_wise" (filter by
        /// ShopId), "appaccessid_wise" (filter by AdvId) and "datewise" (filter by AdvId and
        /// AppAccessId). Every branch reads only the first table, and there is no Tables.Count
        /// guard, so an empty DataSet ends in the catch. The optional FromDate and ToDate follow
        /// the same dd-MM-yyyy rule.
        /// </summary>
        public ResponseBizzMasterBO GetAdvertisementClickCountReport(BizzMasterBO objBizzMasterBO)
        {
            ResponseBizzMasterBO responseBizzMasterBO = new ResponseBizzMasterBO();
            try
            {
                Hashtable _hashtable = new Hashtable();
                CommandExecutor _objCommandExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet LabelDataSet = new DataSet();
                string[] LabelviewMode = { "ClickCount", "DateWise" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@Action", DbType.String, objBizzMasterBO.Action, ParameterDirection.Input);
                if (!string.IsNullOrEmpty(objBizzMasterBO.FromDate))
                {
                    parameters.Add("@FromDate", DbType.String, DateTime.ParseExact(objBizzMasterBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    parameters.Add("@FromDate", DbType.Date, DBNull.Value, ParameterDirection.Input);
                }
                if (!string.IsNullOrEmpty(objBizzMasterBO.ToDate))
                {
                    parameters.Add("@ToDate", DbType.String, DateTime.ParseExact(objBizzMasterBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    parameters.Add("@ToDate", DbType.Date, DBNull.Value, ParameterDirection.Input);
                }
                if (objBizzMasterBO.Action.ToLower() == "adv_wise")
                {
                    parameters.Add("@AdvId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@ShopId", DbType.Int32, objBizzMasterBO.ShopId, ParameterDirection.Input);
                    parameters.Add("@AppaccessId", DbType.Int64, DBNull.Value, ParameterDirection.Input);
                }
                else if (objBizzMasterBO.Action.ToLower() == "appaccessid_wise")
                {
                    parameters.Add("@AdvId", DbType.Int32, objBizzMasterBO.AdvId, ParameterDirection.Input);
                    parameters.Add("@ShopId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@AppaccessId", DbType.Int64, DBNull.Value, ParameterDirection.Input);
                }
                else if (objBizzMasterBO.Action.ToLower() == "datewise")
                {
                    parameters.Add("@AdvId", DbType.Int32, objBizzMasterBO.AdvId, ParameterDirection.Input);
                    parameters.Add("@ShopId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    // @AppaccessId is sent as DbType.Int64. The datewise mapping below reads
                    // AppAccessId back with Convert.ToInt32, while the appaccessid_wise mapping
                    // reads AppaccessId and ParentId with Convert.ToInt64. A value above the Int32
                    // range therefore survives one branch but throws in the other.
                    parameters.Add("@AppaccessId", DbType.Int64, objBizzMasterBO.AppAccessId, ParameterDirection.Input);
                }

                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _objCommandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "[Bizz].[GetAdvertisementsClickCountReport]", LabelDataSet, LabelviewMode, parameters);
                string Rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                responseBizzMasterBO.responseMessage = Rmessage;
                responseBizzMasterBO.responseCode = Rcode;
                List<AdvWise> advWiseList = new List<AdvWise>();
                List<AppaccessidWise> appaccessidWiseList = new List<AppaccessidWise>();
                List<DateWiseAdv> dateWiseAdvList = new List<DateWiseAdv>();
                List<BizzMasterBO> _lstBizzMasterBO = new List<BizzMasterBO>();
                if (objBizzMasterBO.Action.ToLower() == "adv_wise")
                {
                    if (LabelDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in LabelDataSet.Tables[0].Rows)
                        {
                            // BranchId, ClickCount, AdvId and ShopId must be non-null. The
                            // advertisement image is read from the AdvImage column, not ImagePath
                            // as in the assignment methods.
                            advWiseList.Add(new AdvWise()
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                ClickCount = Convert.ToInt32(dr["ClickCount"]),
                                AdvId = Convert.ToInt32(dr["AdvId"]),
                                AdvImage = Convert.ToString(dr["AdvImage"]),
                                Link = Convert.ToString(dr["Link"]),
                                ShopId = Convert.ToInt32(dr["ShopId"]),
                                ShopName = Convert.ToString(dr["ShopName"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                Email = Convert.ToString(dr["Email"]),
                                Website = Convert.ToString(dr["Website"]),
                            });
                        }
                    }
                    _lstBizzMasterBO.Add(new BizzMasterBO { AdvWiseList = advWiseList });
                }
                else if (objBizzMasterBO.Action.ToLower() == "appaccessid_wise")
                {
                    if (LabelDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in LabelDataSet.Tables[0].Rows)
                        {
                            // Maps one row per AppaccessId with parent names, children count,
                            // address lines, mobile numbers, city and state. ShopId, AdvId,
                            // ClickCount, Children, CityId and StateId go through Convert.ToInt32
                            // and must be non-null.
                            appaccessidWiseList.Add(new AppaccessidWise()
                            {
                                ShopId = Convert.ToInt32(dr["ShopId"]),
                                AdvId = Convert.ToInt32(dr["AdvId"]),
                                AppaccessId = Convert.ToInt64(dr["AppaccessId"]),
                                ParentId = Convert.ToInt64(dr["ParentId"]),
                                ClickCount = Convert.ToInt32(dr["ClickCount"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                
                                Children = Convert.ToInt32(dr["Children"]),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                AddressLine2 = Convert.ToString(dr["AddressLine2"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                CityId = Convert.ToInt32(dr["CityId"]),
                                City = Convert.ToString(dr["City"]),
                                StateId = Convert.ToInt32(dr["StateId"]),
                                State = Convert.ToString(dr["State"])
                            });
                        }
                    }
                    _lstBizzMasterBO.Add(new BizzMasterBO { AppaccessidWiseList = appaccessidWiseList });
                }
                else if (objBizzMasterBO.Action.ToLower() == "datewise")
                {
                    if (LabelDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in LabelDataSet.Tables[0].Rows)
                        {
                            dateWiseAdvList.Add(new DateWiseAdv()
                            {
                                Date = Convert.ToString(dr["Date"]),
                                AppAccessId = Convert.ToInt32(dr["AppAccessId"]),
                                ClickCount = Convert.ToInt32(dr["ClickCount"]),
                                ParentId = Convert.ToInt32(dr["ParentId"]),
                                AdvId = Convert.ToInt32(dr["AdvId"]),
                            });
                        }
                    }
                    _lstBizzMasterBO.Add(new BizzMasterBO { DateWiseAdvList = dateWiseAdvList });
                }
                // As in the offer report, responseObject holds one BizzMasterBO for a recognised
                // Action and is an empty list otherwise. RecordCount is the first table's row
                // count.
                responseBizzMasterBO.responseObject = _lstBizzMasterBO;
                responseBizzMasterBO.responseCode = Rcode;
                responseBizzMasterBO.RecordCount = LabelDataSet.Tables[0].Rows.Count;
                responseBizzMasterBO.responseMessage = Rmessage;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                responseBizzMasterBO.responseCode = "0";
                responseBizzMasterBO.responseMessage = ex.Message;
            }
            return responseBizzMasterBO;
        }

        public ResponseBizzMasterBO AddGetUpdateAdvertisementForQuizApp(BizzMasterBO objBizzMasterBO)
        {
            ResponseBizzMasterBO responseBizzMasterBO = new ResponseBizzMasterBO();
            try
            {
                Hashtable _hashtable = new Hashtable();
                CommandExecutor _objCommandExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet LabelDataSet = new DataSet();
                string[] LabelviewMode = { "Student Master" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@Action", DbType.String, objBizzMasterBO.Action, ParameterDirection.Input);
                parameters.Add("@ShopId", DbType.Int32, objBizzMasterBO.ShopId, ParameterDirection.Input);
                if ((objBizzMasterBO.Action.ToLower() == "get") || (objBizzMasterBO.Action.ToLower() == "deactivate"))
                {
                    parameters.Add("@ImagePath", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@Link", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@AdvTitle", DbType.String, DBNull.Value, ParameterDirection.Input);
                    if (objBizzMasterBO.Action.ToLower() == "get")
                    {
                        parameters.Add("@CreatedBy", DbType.Int64, DBNull.Value, ParameterDirection.Input);
                        parameters.Add("@AdvId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        parameters.Add("@AdvId", DbType.Int32, objBizzMasterBO.AdvId, ParameterDirection.Input);
                        parameters.Add("@CreatedBy", DbType.Int64, objBizzMasterBO.CreatedBy, ParameterDirection.Input);
                    }
                }
                else if ((objBizzMasterBO.Action.ToLower() == "save") || (objBizzMasterBO.Action.ToLower() == "update"))
                {
                    // Unlike get and deactivate, which send @AdvId, save and update name the
                    // parameter AdvId without the leading @. On both paths the value comes from
                    // the request's AdvId, or is null for save.
                    if (objBizzMasterBO.Action.ToLower() == "save")
                    {
                        parameters.Add("AdvId", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                    }
                    else
                    {
                        parameters.Add("AdvId", DbType.Int32, objBizzMasterBO.AdvId, ParameterDirection.Input);
                        
                    }
                    parameters.Add("@AdvTitle", DbType.String, objBizzMasterBO.Title, ParameterDirection.Input);
                    parameters.Add("@Link", DbType.String, objBizzMasterBO.Link, ParameterDirection.Input);
                    parameters.Add("@ImagePath", DbType.String, objBizzMasterBO.Image, ParameterDirection.Input);
                  
                    parameters.Add("@CreatedBy", DbType.Int64, objBizzMasterBO.CreatedBy, ParameterDirection.Input);
                }
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _objCommandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "[Bizz].[AddGetUpdateAdvertisement]", LabelDataSet, LabelviewMode, parameters);
                string Rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                responseBizzMasterBO.responseMessage = Rmessage;
                responseBizzMasterBO.responseCode = Rcode;
                List<Advertisement> AdvertisementList = new List<Advertisement>();
                if (LabelDataSet.Tables.Count > 0)
                {
                    if (LabelDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in LabelDataSet.Tables[0].Rows)
                        {
                            // The columns are read as "imagepath" and "link" in lower case. They
                            // still find ImagePath and Link because DataRow lookup ignores case
                            // when the match is unambiguous. ShopId and AdvId must be non-null.
                            AdvertisementList.Add(new Advertisement()
                            {
                                Title = Convert.ToString(dr["AdvTitle"]),
                                ShopId = Convert.ToInt32(dr["ShopId"]),
                                ShopName = Convert.ToString(dr["ShopName"]),
                                ShopImage = Convert.ToString(dr["ShopImage"]),
                                AdvId = Convert.ToInt32(dr["AdvId"]),
                                Image = Convert.ToString(dr["imagepath"]),
                                Link = Convert.ToString(dr["link"])
                            });

                        }
                        List<BizzMasterBO> _lstBizzMasterBO = new List<BizzMasterBO>();
                        _lstBizzMasterBO.Add(new BizzMasterBO { AdvertisementList = AdvertisementList });
                        responseBizzMasterBO.responseCode = Rcode;
                        responseBizzMasterBO.RecordCount = LabelDataSet.Tables[0].Rows.Count;
                        responseBizzMasterBO.responseObject = _lstBizzMasterBO;
                    }
                    else
                    {
                        responseBizzMasterBO.responseObject = null;
                        responseBizzMasterBO.responseCode = Rcode;
                        responseBizzMasterBO.RecordCount = 0;
                        responseBizzMasterBO.responseMessage = Rmessage;
                    }
                }

            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                responseBizzMasterBO.responseCode = "0";
                responseBizzMasterBO.responseMessage = ex.Message;
            }
            return responseBizzMasterBO;
        }
        public ResponseBizzMasterBO AddGetDeactivateQuizMenu(BizzMasterBO objBizzMasterBO)
        {
            ResponseBizzMasterBO responseBizzMasterBO = new ResponseBizzMasterBO();
            try
            {
                // The two string-typed columns must stay in MenuId, SchoolId order to line up with
                // the server table type by position. An empty QuizMenuAssign sends an empty table,
                // while a null one throws in the loop before the connection string is even read.
                DataTable tvp = new DataTable();
                tvp.Columns.Add("MenuId");
                tvp.Columns.Add("SchoolId");
                foreach (var QuizMenuAssignRow in objBizzMasterBO.QuizMenuAssign)
                {
                    tvp.Rows.Add(QuizMenuAssignRow.MenuId, QuizMenuAssignRow.SchoolId);
                }
                Hashtable _hashtable = new Hashtable();
                CommandExecutor _objCommandExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet LabelDataSet = new DataSet();
                string[] LabelviewMode = { "For Corner Advertisement", "For FullScreen Advertisement" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@Action", DbType.String, objBizzMasterBO.Action, ParameterDirection.Input);
                    // get sends CreatedBy as DbType.Int32, whereas save and deactivate send it as
                    // Int64. The value is the same request field in all three.
                    if (objBizzMasterBO.Action.ToLower() == "get")
                    {
                        parameters.Add("@AssignIds", DbType.String, DBNull.Value, ParameterDirection.Input);
                        parameters.Add("@SchoolId", DbType.Int32, objBizzMasterBO.SchoolId, ParameterDirection.Input);
                        parameters.AddSQL("@MenuTvp", SqlDbType.Structured, tvp, ParameterDirection.Input);
                        parameters.Add("@CreatedBy", DbType.Int32, objBizzMasterBO.CreatedBy, ParameterDirection.Input);
                }
                else if (objBizzMasterBO.Action.ToLower() == "save")
                {
                    parameters.AddSQL("@MenuTvp", SqlDbType.Structured, tvp, ParameterDirection.Input);
                    parameters.Add("@CreatedBy", DbType.Int64, objBizzMasterBO.CreatedBy, ParameterDirection.Input);
                    parameters.Add("@SchoolId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@AssignIds", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objBizzMasterBO.Action.ToLower() == "deactivate")
                {
                    parameters.AddSQL("@MenuTvp", SqlDbType.Structured, tvp, ParameterDirection.Input);
                    parameters.Add("@CreatedBy", DbType.Int64, objBizzMasterBO.CreatedBy, ParameterDirection.Input);
                    parameters.Add("@SchoolId", DbType.Int32, objBizzMasterBO.SchoolId, ParameterDirection.Input);
                    parameters.Add("@AssignIds", DbType.String, objBizzMasterBO.AssignIds, ParameterDirection.Input);
                }

                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _objCommandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "Quiz.sp_AssignQuizMenus", LabelDataSet, LabelviewMode, parameters);
                string Rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                responseBizzMasterBO.responseMessage = Rmessage;
                responseBizzMasterBO.responseCode = Rcode;
                List<QuizMenuList> QuizMenuList = new List<QuizMenuList>();
                // Here a result table with no rows still produces a one-element list holding an
                // empty QuizMenuList, with RecordCount 0. AddGetUpdateOffers returns a null
                // responseObject in that case instead.
                if (LabelDataSet.Tables.Count > 0)
                {
                    if (LabelDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in LabelDataSet.Tables[0].Rows)
                        {
                            // AssignId and MenuId must be non-null. School is read as text, so the
                            // assigned school arrives by the School column rather than by
                            // SchoolId.
                            QuizMenuList.Add(new QuizMenuList()
                            {
                                AssignId = Convert.ToInt32(dr["AssignId"]),
                                MenuId = Convert.ToInt32(dr["MenuId"]),
                                MenuName = Convert.ToString(dr["MenuName"]),
                                MenuIcon = Convert.ToString(dr["MenuIcon"]),
                                MenuUrl = Convert.ToString(dr["MenuUrl"]),
                                School = Convert.ToString(dr["School"])
                            });
                        }
                    }
                    List<BizzMasterBO> _lstBizzMasterBO = new List<BizzMasterBO>();
                    _lstBizzMasterBO.Add(new BizzMasterBO { QuizMenuList = QuizMenuList });
                    responseBizzMasterBO.responseCode = Rcode;
                    responseBizzMasterBO.RecordCount = LabelDataSet.Tables[0].Rows.Count;
                    responseBizzMasterBO.responseObject = _lstBizzMasterBO;
                }
                else
                {
                    responseBizzMasterBO.responseObject = null;
                    responseBizzMasterBO.responseCode = Rcode;
                    responseBizzMasterBO.RecordCount = 0;
                    responseBizzMasterBO.responseMessage = Rmessage;
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                responseBizzMasterBO.responseCode = "0";
                responseBizzMasterBO.responseMessage = ex.Message;
            }
            return responseBizzMasterBO;
        }
        public ResponseBizzMasterBO GetQuizMenu(BizzMasterBO objBizzMasterBO)
        {
            ResponseBizzMasterBO responseBizzMasterBO = new ResponseBizzMasterBO();
            try
            {
                Hashtable _hashtable = new Hashtable();
                CommandExecutor _objCommandExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet LabelDataSet = new DataSet();
                string[] LabelviewMode = { "For Corner Advertisement", "For FullScreen Advertisement" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@Action", DbType.String, objBizzMasterBO.Action, ParameterDirection.Input);
              
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _objCommandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "[Quiz].[sp_GetQuizMenus]", LabelDataSet, LabelviewMode, parameters);
                string Rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                responseBizzMasterBO.responseMessage = Rmessage;
                responseBizzMasterBO.responseCode = Rcode;
                List<QuizMenuList> QuizMenuList = new List<QuizMenuList>();
                if (LabelDataSet.Tables.Count > 0)
                {
                    if (LabelDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in LabelDataSet.Tables[0].Rows)
                        {
                            QuizMenuList.Add(new QuizMenuList()
                            {
                                MenuId = Convert.ToInt32(dr["Id"]),
                                MenuName = Convert.ToString(dr["MenuName"]),
                                MenuIcon = Convert.ToString(dr["MenuIcon"]),
                                MenuUrl = Convert.ToString(dr["MenuUrl"]),
                            });
                        }
                    }
                    List<BizzMasterBO> _lstBizzMasterBO = new List<BizzMasterBO>();
                    _lstBizzMasterBO.Add(new BizzMasterBO { QuizMenuList = QuizMenuList });
                    responseBizzMasterBO.responseCode = Rcode;
                    responseBizzMasterBO.RecordCount = LabelDataSet.Tables[0].Rows.Count;
                    responseBizzMasterBO.responseObject = _lstBizzMasterBO;
                }
                else
                {
                    responseBizzMasterBO.responseObject = null;
                    responseBizzMasterBO.responseCode = Rcode;
                    responseBizzMasterBO.RecordCount = 0;
                    responseBizzMasterBO.responseMessage = Rmessage;
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                responseBizzMasterBO.responseCode = "0";
                responseBizzMasterBO.responseMessage = ex.Message;
            }
            return responseBizzMasterBO;
        }

        public ResponseBizzMasterBO AddGetUpdateAllAssignedAdvertisement(BizzMasterBO objBizzMasterBO)
        {
            ResponseBizzMasterBO responseBizzMasterBO = new ResponseBizzMasterBO();
            try
            {
                Hashtable _hashtable = new Hashtable();
                CommandExecutor _objCommandExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet LabelDataSet = new DataSet();
                string[] LabelviewMode = { "Assign Advertisement" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@Action", DbType.String, objBizzMasterBO.Action, ParameterDirection.Input);
                if ((objBizzMasterBO.Action.ToLower() == "get") || (objBizzMasterBO.Action.ToLower() == "deactivate"))
                {
                    if (objBizzMasterBO.Action.ToLower() == "get")
                    {
                        parameters.Add("@AssignId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        parameters.Add("@AssignId", DbType.Int32, objBizzMasterBO.AssignId, ParameterDirection.Input);
                    }
                    // BranchId is a DbType.String here, filled from BrnchId rather than the
                    // integer BranchId field that AddGetUpdateAssignedAdvertisement sends.
                    parameters.Add("BranchId", DbType.String, objBizzMasterBO.BrnchId, ParameterDirection.Input);
                    parameters.Add("AdvId", DbType.Int32, objBizzMasterBO.AdvId, ParameterDirection.Input);
                    parameters.Add("@Position", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@PageName", DbType.String, objBizzMasterBO.PageName, ParameterDirection.Input);
                    parameters.Add("@StartDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@EndDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@CreatedBy", DbType.Int64, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@AfterQuestion", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if ((objBizzMasterBO.Action.ToLower() == "update") || (objBizzMasterBO.Action.ToLower() == "save"))
                {
                    if (objBizzMasterBO.Action.ToLower() == "update")
                    {
                        parameters.Add("@AssignId", DbType.Int32, objBizzMasterBO.AssignId, ParameterDirection.Input);

                    }
                    else
                    {
                        parameters.Add("@AssignId", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                    }
                    parameters.Add("BranchId", DbType.String, objBizzMasterBO.BrnchId, ParameterDirection.Input);
                    parameters.Add("AdvId", DbType.Int32, objBizzMasterBO.AdvId, ParameterDirection.Input);
                    parameters.Add("AfterQuestion", DbType.Int32, objBizzMasterBO.AfterQuestionCount, ParameterDirection.Input);
                    parameters.Add("@PageName", DbType.String, objBizzMasterBO.PageName, ParameterDirection.Input);
                    parameters.Add("@Position", DbType.String, objBizzMasterBO.Position, ParameterDirection.Input);
                    parameters.Add("@CreatedBy", DbType.Int64, objBizzMasterBO.CreatedBy, ParameterDirection.Input);
                    // Same dd-MM-yyyy rule as the other assignment dates: an empty value becomes a
                    // database null, and a badly shaped one throws before execution.
                    if (!string.IsNullOrEmpty(objBizzMasterBO.StartDate))
                    {
                        var startDate = DateTime.ParseExact(objBizzMasterBO.StartDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        parameters.Add("@StartDate", DbType.String, startDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        parameters.Add("@StartDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    if (!string.IsNullOrEmpty(objBizzMasterBO.EndDate))
                    {
                        var endDate = DateTime.ParseExact(objBizzMasterBO.EndDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);

                        parameters.Add("@EndDate", DbType.String, endDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        parameters.Add("@EndDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                }
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _objCommandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "Bizz.[AllAssignAdvertisement]", LabelDataSet, LabelviewMode, parameters);
                string Rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                responseBizzMasterBO.responseMessage = Rmessage;
                responseBizzMasterBO.responseCode = Rcode;
                List<Advertisement> AdvertisementList = new List<Advertisement>();
                List<PopUpAdvertisement> PopUpAdvertisementList = new List<PopUpAdvertisement>();
                // Only the first result table is read, and its rows are mapped as pop-ups with
                // AfterQuestionCount. AdvertisementList is returned empty on every path. Unlike
                // the other assignment method, no response-level AfterQuestionCount is set.
                if (LabelDataSet.Tables.Count > 0)
                {
                    if (LabelDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in LabelDataSet.Tables[0].Rows)
                        {
                            PopUpAdvertisementList.Add(new PopUpAdvertisement()
                            {
                                AssignId = Convert.ToInt32(dr["AssignId"]),
                                AdvId = Convert.ToInt32(dr["AdvId"]),
                                PageName = Convert.ToString(dr["PageName"]),
                                AdvertisementStartDate = Convert.ToString(dr["StartDate"]),
                                AdvertisementEndDate = Convert.ToString(dr["EndDate"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                FileName = Convert.ToString(dr["FileName"]),
                                FileExtension = Convert.ToString(dr["FileExtension"]),
                                Link = Convert.ToString(dr["Link"]),
                                Image = Convert.ToString(dr["ImagePath"]),
                                Position = Convert.ToInt32(dr["Position"]),
                                ShopId = Convert.ToInt32(dr["ShopId"]),
                                AfterQuestionCount = Convert.ToInt32(dr["AfterQuestionCount"])
                            });
                        }
                    }
                    List<BizzMasterBO> _lstBizzMasterBO = new List<BizzMasterBO>();
                    _lstBizzMasterBO.Add(new BizzMasterBO
                    {
                        AdvertisementList = AdvertisementList,
                        PopUpAdvertisementList= PopUpAdvertisementList,
                    });
                    responseBizzMasterBO.responseCode = Rcode;
                    // RecordCount is the pop-up row count. A table with no rows still yields a
                    // one-element list with both lists empty.
                    responseBizzMasterBO.RecordCount = LabelDataSet.Tables[0].Rows.Count;
                    responseBizzMasterBO.responseObject = _lstBizzMasterBO;
                }
                else
                {
                    responseBizzMasterBO.responseObject = null;
                    responseBizzMasterBO.responseCode = Rcode;
                    responseBizzMasterBO.RecordCount = 0;
                    responseBizzMasterBO.responseMessage = Rmessage;
                }

            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                responseBizzMasterBO.responseCode = "0";
                responseBizzMasterBO.responseMessage = ex.Message;
            }
            return responseBizzMasterBO;
        }


        /// <summary>
        /// Manages prize distributor records through Quiz.[Sp_PrizeDistributor] and returns
        /// CommonClass.ResponseClass&lt;PrizeDistributor&gt;. Its responseObject is the list
        /// itself, with no BizzMasterBO wrapper, and its count field is recordCount in lower case.
        /// get nulls Id and deactivate sends it. Both send the request's BranchId and null every
        /// contact field and AppaccessId.
        /// </summary>
        public CommonClass.ResponseClass<PrizeDistributor> AddGetUpdatePrizeDistributor(BizzMasterBO objBizzMasterBO)
        {
            var responseBizzMasterBO = new CommonClass.ResponseClass< PrizeDistributor>();
            try
            {
                Hashtable _hashtable = new Hashtable();
                CommandExecutor _objCommandExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet LabelDataSet = new DataSet();
                string[] LabelviewMode = { "Assign Advertisement" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@Action", DbType.String, objBizzMasterBO.Action, ParameterDirection.Input);
                if ((objBizzMasterBO.Action.ToLower() == "get") || (objBizzMasterBO.Action.ToLower() == "deactivate"))
                {
                    if (objBizzMasterBO.Action.ToLower() == "deactivate")
                    {
                        parameters.Add("@Id", DbType.Int32, objBizzMasterBO.Id, ParameterDirection.Input);
                    }
                    else
                    {
                        parameters.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    parameters.Add("@AppaccessId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@BranchId", DbType.Int32, objBizzMasterBO.BranchId, ParameterDirection.Input);
                    parameters.Add("@Name", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@ContactNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@ContactPerson", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@Address", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@Location", DbType.String, DBNull.Value, ParameterDirection.Input);
                    
                }
                else if ((objBizzMasterBO.Action.ToLower() == "update") || (objBizzMasterBO.Action.ToLower() == "save"))
                {
                    // update sends Id with a null BranchId, and save sends BranchId with a null
                    // Id. Both send AppAccessId, Name, ContactNo, ContactPerson, Address and
                    // Location from the request.
                    if (objBizzMasterBO.Action.ToLower() == "update")
                    {
                        parameters.Add("@Id", DbType.Int32, objBizzMasterBO.Id, ParameterDirection.Input);
                        parameters.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        parameters.Add("@BranchId", DbType.Int32, objBizzMasterBO.BranchId, ParameterDirection.Input);
                        parameters.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                    }
                  
                    parameters.Add("@AppaccessId", DbType.Int32, objBizzMasterBO.AppAccessId, ParameterDirection.Input);
                    parameters.Add("@Name", DbType.String, objBizzMasterBO.Name, ParameterDirection.Input);
                    parameters.Add("@ContactNo", DbType.String, objBizzMasterBO.ContactNo, ParameterDirection.Input);
                    parameters.Add("@ContactPerson", DbType.String, objBizzMasterBO.ContactPerson, ParameterDirection.Input);
                    parameters.Add("@Address", DbType.String, objBizzMasterBO.Address, ParameterDirection.Input);
                    parameters.Add("@Location", DbType.String, objBizzMasterBO.Location, ParameterDirection.Input);
                }
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _objCommandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "Quiz.[Sp_PrizeDistributor]", LabelDataSet, LabelviewMode, parameters);
                string Rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                responseBizzMasterBO.responseMessage = Rmessage;
                responseBizzMasterBO.responseCode = Rcode;
                List<PrizeDistributor> prizeDistributor = new List<PrizeDistributor>();
                if (LabelDataSet.Tables.Count > 0)
                {
                    if (LabelDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in LabelDataSet.Tables[0].Rows)
                        {
                            // AppAccessId is the one column mapped with a null guard: a database
                            // null becomes 0. Id, IsActive and BranchId still go through
                            // Convert.ToInt32 and throw on null.
                            prizeDistributor.Add(new PrizeDistributor()
                            {
                                Id= Convert.ToInt32(dr["Id"]),
                                Name = Convert.ToString(dr["Name"]),
                                ContactNo = Convert.ToString(dr["ContactNo"]),
                                ContactPerson = Convert.ToString(dr["ContactPerson"]),
                                Address = Convert.ToString(dr["Address"]),
                                Location = Convert.ToString(dr["Location"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                AppAccessId = dr["AppAccessId"] == DBNull.Value ||  dr["AppAccessId"] == null? 0: Convert.ToInt32(dr["AppAccessId"]),
                            });
                        }
                    }


                    // A result table with no rows yields an empty list and recordCount 0, not a
                    // null responseObject. Null appears only when no table comes back.
                    responseBizzMasterBO.responseCode = Rcode;
                    responseBizzMasterBO.recordCount = LabelDataSet.Tables[0].Rows.Count;
                    responseBizzMasterBO.responseObject = prizeDistributor;
                }
                else
                {
                    responseBizzMasterBO.responseObject = null;
                    responseBizzMasterBO.responseCode = Rcode;
                    responseBizzMasterBO.recordCount = 0;
                    responseBizzMasterBO.responseMessage = Rmessage;
                }

            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                responseBizzMasterBO.responseCode = "0";
                responseBizzMasterBO.responseMessage = ex.Message;
            }
            return responseBizzMasterBO;
        }


        /// <summary>
        /// Same parameters, branches and row mapping as AddGetUpdatePrizeDistributor, but against
        /// Refer.[Sp_ReferPrizeDistributor]. A change to the distributor columns or parameters has
        /// to be made in both methods for their responses to stay alike.
        /// </summary>
        public CommonClass.ResponseClass<PrizeDistributor> AddGetUpdateReferPrizeDistributor(BizzMasterBO objBizzMasterBO)
        {
            var responseBizzMasterBO = new CommonClass.ResponseClass<PrizeDistributor>();
            try
            {
                Hashtable _hashtable = new Hashtable();
                CommandExecutor _objCommandExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet LabelDataSet = new DataSet();
                string[] LabelviewMode = { "Distributor List" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@Action", DbType.String, objBizzMasterBO.Action, ParameterDirection.Input);
                if ((objBizzMasterBO.Action.ToLower() == "get") || (objBizzMasterBO.Action.ToLower() == "deactivate"))
                {
                    if (objBizzMasterBO.Action.ToLower() == "deactivate")
                    {
                        parameters.Add("@Id", DbType.Int32, objBizzMasterBO.Id, ParameterDirection.Input);
                    }
                    else
                    {
                        parameters.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    // As in the other distributor method, get and deactivate null AppaccessId and
                    // all contact fields and differ only in whether @Id carries the request's Id.
                    parameters.Add("@AppaccessId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@BranchId", DbType.Int32, objBizzMasterBO.BranchId, ParameterDirection.Input);
                    parameters.Add("@Name", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@ContactNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@ContactPerson", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@Address", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@Location", DbType.String, DBNull.Value, ParameterDirection.Input);

                }
                else if ((objBizzMasterBO.Action.ToLower() == "update") || (objBizzMasterBO.Action.ToLower() == "save"))
                {
                    if (objBizzMasterBO.Action.ToLower() == "update")
                    {
                        parameters.Add("@Id", DbType.Int32, objBizzMasterBO.Id, ParameterDirection.Input);
                        parameters.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        parameters.Add("@BranchId", DbType.Int32, objBizzMasterBO.BranchId, ParameterDirection.Input);
                        parameters.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                    }

                    parameters.Add("@AppaccessId", DbType.Int32, objBizzMasterBO.AppAccessId, ParameterDirection.Input);
                    parameters.Add("@Name", DbType.String, objBizzMasterBO.Name, ParameterDirection.Input);
                    parameters.Add("@ContactNo", DbType.String, objBizzMasterBO.ContactNo, ParameterDirection.Input);
                    parameters.Add("@ContactPerson", DbType.String, objBizzMasterBO.ContactPerson, ParameterDirection.Input);
                    parameters.Add("@Address", DbType.String, objBizzMasterBO.Address, ParameterDirection.Input);
                    parameters.Add("@Location", DbType.String, objBizzMasterBO.Location, ParameterDirection.Input);
                }
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _objCommandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "Refer.[Sp_ReferPrizeDistributor]", LabelDataSet, LabelviewMode, parameters);
                string Rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                responseBizzMasterBO.responseMessage = Rmessage;
                responseBizzMasterBO.responseCode = Rcode;
                List<PrizeDistributor> prizeDistributor = new List<PrizeDistributor>();
                if (LabelDataSet.Tables.Count > 0)
                {
                    if (LabelDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in LabelDataSet.Tables[0].Rows)
                        {
                            prizeDistributor.Add(new PrizeDistributor()
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                Name = Convert.ToString(dr["Name"]),
                                ContactNo = Convert.ToString(dr["ContactNo"]),
                                ContactPerson = Convert.ToString(dr["ContactPerson"]),
                                Address = Convert.ToString(dr["Address"]),
                                Location = Convert.ToString(dr["Location"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                AppAccessId = dr["AppAccessId"] == DBNull.Value || dr["AppAccessId"] == null ? 0 : Convert.ToInt32(dr["AppAccessId"]),
                            });
                        }
                    }


                    responseBizzMasterBO.responseCode = Rcode;
                    responseBizzMasterBO.recordCount = LabelDataSet.Tables[0].Rows.Count;
                    responseBizzMasterBO.responseObject = prizeDistributor;
                }
                else
                {
                    responseBizzMasterBO.responseObject = null;
                    responseBizzMasterBO.responseCode = Rcode;
                    responseBizzMasterBO.recordCount = 0;
                    responseBizzMasterBO.responseMessage = Rmessage;
                }

            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                responseBizzMasterBO.responseCode = "0";
                responseBizzMasterBO.responseMessage = ex.Message;
            }
            return responseBizzMasterBO;
        }

        /// <summary>
        /// Private property hidden by the local of the same name in both prize-student methods
        /// below, so it is never assigned.
        /// </summary>
        private List<prizeDistributionStd> prizeDistributionStds { get; set; }
        public CommonClass.ResponseClass<prizeDistributionStd> GetStudentForPrizeDistribution(BizzMasterBO objBizzMasterBO)
        {
            var responseBizzMasterBO = new CommonClass.ResponseClass<prizeDistributionStd>();
            try
            {
                Hashtable _hashtable = new Hashtable();
                CommandExecutor _objCommandExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet LabelDataSet = new DataSet();
                string[] LabelviewMode = { "Assign Advertisement" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@Action", DbType.String, objBizzMasterBO.Action, ParameterDirection.Input);
              
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _objCommandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "Quiz.GetStudentForPrizeDistribution", LabelDataSet, LabelviewMode, parameters);
                string Rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                responseBizzMasterBO.responseMessage = Rmessage;
                responseBizzMasterBO.responseCode = Rcode;
                List<prizeDistributionStd> prizeDistributionStds = new List<prizeDistributionStd>();
                if (LabelDataSet.Tables.Count > 0)
                {
                    if (LabelDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in LabelDataSet.Tables[0].Rows)
                        {
                            // resultDate and examDate are reformatted rather than copied. A
                            // non-null value is turned to text, parsed with DateTime.TryParse
                            // under the current culture, and written back as dd-MMM-yyyy: a
                            // two-digit day, the current culture's abbreviated month name and a
                            // four-digit year. Text that does not parse gives null instead of
                            // throwing. The integer columns, including passPercentage, still throw
                            // on a database null.
                            prizeDistributionStds.Add(new prizeDistributionStd()
                            {
                                resultId = Convert.ToInt32(dr["resultId"]),
                                examId = Convert.ToInt32(dr["examId"]),
                                position = Convert.ToString(dr["position"]),
                                studentId = Convert.ToInt32(dr["studentId"]),
                                prizeId = Convert.ToInt32(dr["prizeId"]),
                                itemId = Convert.ToInt32(dr["itemId"]),
                                examName = Convert.ToString(dr["examName"]),
                                resultDate = dr["resultDate"] != DBNull.Value && DateTime.TryParse(Convert.ToString(dr["resultDate"]), out var rDate)? rDate.ToString("dd-MMM-yyyy"):null,
                                examDate = dr["examStartDate"] != DBNull.Value && DateTime.TryParse(Convert.ToString(dr["examStartDate"]), out var examDate) ? examDate.ToString("dd-MMM-yyyy") : null,
                                passPercentage = Convert.ToInt32(dr["passPercentage"]),
                                studentName = Convert.ToString(dr["studentName"]),
                                className = Convert.ToString(dr["className"]),
                                sectionName = Convert.ToString(dr["sectionName"]),
                                BranchName = Convert.ToString(dr["branchName"]),
                                itemName = Convert.ToString(dr["itemName"]),
                                prizePhoto = Convert.ToString(dr["prizePhoto"]),
                                contact = Convert.ToString(dr["Contact"])
                            });
                        }
                    }
                    responseBizzMasterBO.responseCode = Rcode;
                    responseBizzMasterBO.responseMessage = Rmessage;
                    // A result table with no rows gives an empty list and recordCount 0. Only a
                    // call with no result set sets responseObject to null.
                    responseBizzMasterBO.recordCount = LabelDataSet.Tables[0].Rows.Count;
                    responseBizzMasterBO.responseObject = prizeDistributionStds;
                }
                else
                {
                    responseBizzMasterBO.responseObject = null;
                    responseBizzMasterBO.responseCode = Rcode;
                    responseBizzMasterBO.recordCount = 0;
                    responseBizzMasterBO.responseMessage = Rmessage;
                }

            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                responseBizzMasterBO.responseCode = "0";
                responseBizzMasterBO.responseMessage = ex.Message;
            }
            return responseBizzMasterBO;
        }
        public CommonClass.ResponseClass<prizeDistributionStd> AssignPrizeDistributortoStudent(BizzMasterBO objBizzMasterBO)
        {
            var responseBizzMasterBO = new CommonClass.ResponseClass<prizeDistributionStd>();
            try
            {
                DataTable tvp = new DataTable();
                tvp.Columns.Add("PrizeId");
                tvp.Columns.Add("ResultId");
                tvp.Columns.Add("StudentId");
                tvp.Columns.Add("ItemId");
                foreach (var row in objBizzMasterBO.AssignPrizesToStudent)
                {
                    tvp.Rows.Add(row.PrizeId, row.ResultId, row.StudentId, row.ItemId);
                }
                Hashtable _hashtable = new Hashtable();
                CommandExecutor _objCommandExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet LabelDataSet = new DataSet();
                string[] LabelviewMode = { "Assign Advertisement" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@Action", DbType.String, objBizzMasterBO.Action, ParameterDirection.Input);
                // DistributionDate follows the dd-MM-yyyy input rule and is sent on every Action,
                // including getassigned. An empty value sends a database null.
                if (!string.IsNullOrEmpty(objBizzMasterBO.DistributionDate))
                {
                    var startDate = DateTime.ParseExact(objBizzMasterBO.DistributionDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    parameters.Add("@DistributionDate", DbType.String, startDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    parameters.Add("@DistributionDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                // Action is compared exactly here, not lowercased as in most other methods. Only
                // the literal "getassigned" nulls DistributorId and Remarks; "GetAssigned" falls
                // to the else branch and sends the request's DistributionId and Remarks. A null
                // Action also takes the else branch here instead of throwing.
                if (objBizzMasterBO.Action == "getassigned") {
                    parameters.Add("@DistributorId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@Remarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.AddSQL("@tvp", SqlDbType.Structured, tvp, ParameterDirection.Input);
                }
                else
                {
                    // @DistributorId is declared DbType.String even though it carries the
                    // DistributionId field from the request.
                    parameters.Add("@DistributorId", DbType.String, objBizzMasterBO.DistributionId, ParameterDirection.Input);
                    parameters.Add("@Remarks", DbType.String, objBizzMasterBO.Remarks, ParameterDirection.Input);
                    parameters.AddSQL("@tvp", SqlDbType.Structured, tvp, ParameterDirection.Input);
                }
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _objCommandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "Quiz.AssignPrizeDistributortoStudent", LabelDataSet, LabelviewMode, parameters);
                string Rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                responseBizzMasterBO.responseMessage = Rmessage;
                responseBizzMasterBO.responseCode = Rcode;
                List<prizeDistributionStd> prizeDistributionStds = new List<prizeDistributionStd>();
                if (LabelDataSet.Tables.Count > 0)
                {
                    if (LabelDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in LabelDataSet.Tables[0].Rows)
                        {
                            // Each row combines distributor details, the assignment and the
                            // student, exam and prize fields that GetStudentForPrizeDistribution
                            // also reads. The assignment part is AssignId, stored in assigned,
                            // plus Remarks and DistributionDate, copied as text. The address is
                            // taken from the pd_Address column. resultDate and examDate get the
                            // same TryParse reformatting. AssignId and BranchId must be non-null
                            // as well.
                            prizeDistributionStds.Add(new prizeDistributionStd()
                            {
                                DistributionDate = Convert.ToString(dr["DistributionDate"]),
                                ContactPerson = Convert.ToString(dr["ContactPerson"]),
                                Name = Convert.ToString(dr["Name"]),
                                ContactNo = Convert.ToString(dr["ContactNo"]),
                                Location = Convert.ToString(dr["Location"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                remarks = Convert.ToString(dr["Remarks"]),
                                assigned = Convert.ToInt32(dr["AssignId"]),
                                resultId = Convert.ToInt32(dr["resultId"]),
                                examId = Convert.ToInt32(dr["examId"]),
                                position = Convert.ToString(dr["position"]),
                                studentId = Convert.ToInt32(dr["studentId"]),
                                prizeId = Convert.ToInt32(dr["prizeId"]),
                                itemId = Convert.ToInt32(dr["itemId"]),
                                examName = Convert.ToString(dr["examName"]),
                                resultDate = dr["resultDate"] != DBNull.Value && DateTime.TryParse(Convert.ToString(dr["resultDate"]), out var rDate) ? rDate.ToString("dd-MMM-yyyy") : null,
                                examDate = dr["examStartDate"] != DBNull.Value && DateTime.TryParse(Convert.ToString(dr["examStartDate"]), out var examDate) ? examDate.ToString("dd-MMM-yyyy") : null,
                                passPercentage = Convert.ToInt32(dr["passPercentage"]),
                                studentName = Convert.ToString(dr["studentName"]),
                                className = Convert.ToString(dr["className"]),
                                sectionName = Convert.ToString(dr["sectionName"]),
                                address = Convert.ToString(dr["pd_Address"]),
                                itemName = Convert.ToString(dr["itemName"]),
                                prizePhoto = Convert.ToString(dr["prizePhoto"]),
                                contact = Convert.ToString(dr["contact"]),
                            });
                        }
                    }
                    responseBizzMasterBO.responseCode = Rcode;
                    responseBizzMasterBO.responseMessage = Rmessage;
                    responseBizzMasterBO.recordCount = LabelDataSet.Tables[0].Rows.Count;
                    responseBizzMasterBO.responseObject = prizeDistributionStds;
                }
                else
                {
                    responseBizzMasterBO.responseObject = null;
                    responseBizzMasterBO.responseCode = Rcode;
                    responseBizzMasterBO.recordCount = 0;
                    responseBizzMasterBO.responseMessage = Rmessage;
                }

            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                responseBizzMasterBO.responseCode = "0";
                responseBizzMasterBO.responseMessage = ex.Message;
            }
            return responseBizzMasterBO;
        }
        /// <summary>
        /// Returns click counts per advertisement for one shop from
        /// bizz.GetAdvertisementClickCount. FromDate and ToDate are optional, in dd-MM-yyyy form,
        /// and ShopId is always sent; Action is passed through but not branched on. The list holds
        /// title, image, link, shop details and ClickCount for each row.
        /// </summary>
        public CommonClass.ResponseClass<Advertisement> GetAdvertisementClickCount(BizzMasterBO objBizzMasterBO)
        {
            var responseBizzMasterBO = new CommonClass.ResponseClass<Advertisement>();
            try
            {
                
                Hashtable _hashtable = new Hashtable();
                CommandExecutor _objCommandExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet LabelDataSet = new DataSet();
                string[] LabelviewMode = { "ClickCount", "DateWise" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@Action", DbType.String, objBizzMasterBO.Action, ParameterDirection.Input);
                if (!string.IsNullOrEmpty(objBizzMasterBO.FromDate))
                {
                    parameters.Add("@FromDate", DbType.String, DateTime.ParseExact(objBizzMasterBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    parameters.Add("@FromDate", DbType.Date, DBNull.Value, ParameterDirection.Input);
                }
                if (!string.IsNullOrEmpty(objBizzMasterBO.ToDate))
                {
                    parameters.Add("@ToDate", DbType.String, DateTime.ParseExact(objBizzMasterBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    parameters.Add("@ToDate", DbType.Date, DBNull.Value, ParameterDirection.Input);
                }
                parameters.Add("@ShopId", DbType.Int32, objBizzMasterBO.ShopId, ParameterDirection.Input);
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _objCommandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "bizz.GetAdvertisementClickCount", LabelDataSet, LabelviewMode, parameters);
                string Rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                responseBizzMasterBO.responseMessage = Rmessage;
                responseBizzMasterBO.responseCode = Rcode;
                List<Advertisement> AdvertisementList = new List<Advertisement>();
                // Tables[0] is read without checking Tables.Count, so a procedure that returns no
                // result set ends in the catch. With a table but no rows, responseObject is null
                // and recordCount 0.
                if (LabelDataSet.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in LabelDataSet.Tables[0].Rows)
                    {
                        AdvertisementList.Add(new Advertisement()
                        {
                            AdvId = Convert.ToInt32(dr["AdvId"]),
                            Title = Convert.ToString(dr["AdvTitle"]),
                            Image = Convert.ToString(dr["ImagePath"]),
                            Link = Convert.ToString(dr["Link"]),
                            ShopId = Convert.ToInt32(dr["ShopId"]),
                            ShopName = Convert.ToString(dr["ShopName"]),
                            ShopImage = Convert.ToString(dr["ShopImage"]),
                            ClickCount = Convert.ToInt32(dr["ClickCount"]),
                        });
                    }
                    responseBizzMasterBO.responseCode = Rcode;
                    responseBizzMasterBO.recordCount = LabelDataSet.Tables[0].Rows.Count;
                    responseBizzMasterBO.responseObject = AdvertisementList;                    
                    responseBizzMasterBO.responseMessage = Rmessage;
                }
                else
                {
                    responseBizzMasterBO.responseObject = null;
                    responseBizzMasterBO.responseCode = Rcode;
                    responseBizzMasterBO.recordCount = 0;
                    responseBizzMasterBO.responseMessage = Rmessage;
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                responseBizzMasterBO.responseCode = "0";
                responseBizzMasterBO.responseMessage = ex.Message;
            }
            return responseBizzMasterBO;
        }

        public CommonClass.ResponseClass<Advertisement> DeleteAssignedDistributorToStudents(BizzMasterBO objBizzMasterBO)
        {
            var responseBizzMasterBO = new CommonClass.ResponseClass<Advertisement>();
            try
            {

                Hashtable _hashtable = new Hashtable();
                CommandExecutor _objCommandExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet LabelDataSet = new DataSet();
                string[] LabelviewMode = { "ClickCount", "DateWise" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@Action", DbType.String, objBizzMasterBO.Action, ParameterDirection.Input);
                parameters.Add("@Id", DbType.Int32, objBizzMasterBO.AssignId, ParameterDirection.Input);
                
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _objCommandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "Quiz.DeleteAssignedDistributorToStudents", LabelDataSet, LabelviewMode, parameters);
                string Rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                responseBizzMasterBO.responseMessage = Rmessage;
                responseBizzMasterBO.responseCode = Rcode;
                List<Advertisement> AdvertisementList = new List<Advertisement>();
                // The outcome is visible to callers only through responseCode and responseMessage.
                // A failed call reports "0" from the catch, and otherwise the code is whatever
                // @Rcode the procedure set.
                responseBizzMasterBO.responseObject = null;
                responseBizzMasterBO.responseCode = Rcode;
                responseBizzMasterBO.recordCount = 0;
                responseBizzMasterBO.responseMessage = Rmessage;

            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                responseBizzMasterBO.responseCode = "0";
                responseBizzMasterBO.responseMessage = ex.Message;
            }
            return responseBizzMasterBO;
        }
    }
}
