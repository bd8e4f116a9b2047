/*
 * Runs one stored procedure per call and turns its result sets into a greeting-app dashboard
 * response. Each of the five public methods sends the caller's action, creator id and app-access
 * id, plus the caller's IP, to its own procedure. It then reads the returned tables by position
 * into thought images, thought categories, festivals with their images and, in some methods,
 * sub-category, RamRamJi and trending image lists, and wraps them in one GreetingDashboardBO
 * inside a ResponseGreetingDashboardBO. Callers reach the methods through one lazily created
 * shared instance. The connection string comes from the application-wide "Setting" hashtable, so a
 * call needs a live HTTP request, and any exception inside the work becomes response code "0" with
 * the exception text as its message.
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
    /// Each method creates its own executor, parameter set, DataSet and result lists on every call.
    /// Apart from one property that AddUpdateGetGreetingDashboardV5 overwrites, the methods leave
    /// the instance's state untouched, so calls made through the shared instance do not read each
    /// other's rows.
    /// </summary>
    public class GreetingDashboard
    {
        /// <summary>
        /// Backing field for _getInstance. It is null until the first read of that property and
        /// afterwards holds the single object that every later read returns.
        /// </summary>
        private static GreetingDashboard greetingDashboard = null;

        /// <summary>
        /// Lazily builds the shared instance on first access and hands the same object to every
        /// caller after that. Nothing in this class resets the field, so the instance lives as long
        /// as the static field does, which is the lifetime of the AppDomain.
        /// </summary>
        public static GreetingDashboard _getInstance
        {
            get
            {
                // Only the first access finds null here and creates the object. Every later access
                // skips this block and returns the cached one.
                if (greetingDashboard == null)
                {
                    greetingDashboard = new GreetingDashboard();
                }

                // Returns the cached instance. The class also has an implicit public constructor,
                // so code can still create separate instances with new; none of the methods depend
                // on which instance is used.
                return greetingDashboard;
            }
        }

        /// <summary>
        /// These lists live on the instance, but every method below builds its own lists locally at
        /// its start, so callers that go through _getInstance share one object but not these
        /// lists, which hold no call's rows. Read the lists from the returned response rather than
        /// from these properties.
        /// </summary>
        public List<GreetingDashboardBO> objGreetingDashboardBOList { get; set; }
        /// <summary>
        /// No method fills this property. For each call, thought-image rows from result set 0 end
        /// up in ThoughtImageList of the single GreetingDashboardBO returned in responseObject.
        /// </summary>
        public List<ThoughtImageBO> objThoughtImageBOList { get; set; }
        /// <summary>
        /// Not filled either. Category rows from result set 1 are returned through
        /// ThoughtCategoryList of the returned dashboard object instead.
        /// </summary>
        public List<ThoughtCategoryBO> objThoughtCategoryBOList { get; set; }
        /// <summary>
        /// Not filled. Festival rows from result set 2, each carrying its own image list from set
        /// 3, are returned through FestivalList of the dashboard object.
        /// </summary>
        public List<FestivalBO> objFestivalBOList { get; set; }
        /// <summary>
        /// Not filled: each festival row gets its own local image list while the festival table
        /// is read. Each FestivalBO keeps its own reference from the moment it was built.
        /// </summary>
        public List<FestivalImageBO> objFestivalImagesList { get; set; }
        /// <summary>
        /// Not filled. Sub-category rows from result set 4 are returned through
        /// SubCategoryImageList, and only by the first method and by V3, V4 and V5.
        /// </summary>
        public List<SubCategoryMasterBO> objSubCategoryMasterBOList { get; set; }
        /// <summary>
        /// Not filled. Rows from result set 5 reach callers through RamRamJiCategoryImageList,
        /// which only AddUpdateGetGreetingDashboard and AddUpdateGetGreetingDashboardV5 set.
        /// </summary>
        public List<SubCategoryMasterBO> objRamRamJiCategoryImageBoList { get; set; }
        /// <summary>
        /// AddUpdateGetGreetingDashboardV5 is the one method that writes this property, replacing
        /// it with a new empty list on every call. AddUpdateGetGreetingDashboard fills a local of
        /// the same name from result set 6 and returns it as TrendingThoughtCategoryList.
        /// </summary>
        public List<SubCategoryMasterBO> objTrendngCategoryImageBoList { get; set; }
        /// <summary>
        /// Calls [dbo].[AddUpdateGetGreetingAppDashBoard] and reads seven result sets: 0 thought
        /// images, 1 categories, 2 festivals, 3 festival images, 4 sub-category images, 5 RamRamJi
        /// images and 6 trending images. It is the only method that reads a seventh set. If the
        /// procedure returns fewer tables, the Tables[n] indexer throws, and the catch returns code
        /// "0" without a responseObject.
        /// </summary>
        public ResponseGreetingDashboardBO AddUpdateGetGreetingDashboard(GreetingDashboardBO objGreetingDashboardBO)
        {
            // The response is created outside the try so the catch can fill this same object. Any
            // exception thrown inside the try therefore still yields a returned response instead
            // of propagating to the caller.
            ResponseGreetingDashboardBO objresponse = new ResponseGreetingDashboardBO();
            try
            {
                // The connection string is looked up in the application-state "Setting" Hashtable
                // on every call. Outside a request, HttpContext.Current is null, and the resulting
                // NullReferenceException lands in the catch. A missing "Setting" entry or key ends
                // there too.
                CommandExecutor cmdEx = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsresult = new DataSet();
                // The names go to ExecuteDataSet along with the DataSet, but this method reads
                // tables only by index. The order in which the procedure returns its result sets
                // is what counts: the code reads index 2 as festival rows and index 3 as festival
                // images, whatever the labels at those positions say.
                string[] dsTableNames = { "Random Thought", "Category", "FestivalImageList", "FestivalList", "SubCategoryImage", "RamRamJiCategory", "TrendingCategoryImage" };
                SpParameters CmdParams = new SpParameters(RdbmsType.SqlServer);
                // Only @Action, @CreatedBy and @AppAccessId come from the caller's object;
                // @IpAddress comes from CommonMethods.GetIPAddress(). The same four inputs are
                // sent by all five methods, so the procedure, not this code, decides what the
                // action value does.
                CmdParams.Add("@Action", DbType.String, objGreetingDashboardBO.Action, ParameterDirection.Input);
                CmdParams.Add("@CreatedBy", DbType.Int32, objGreetingDashboardBO.CreatedBy, ParameterDirection.Input);
                CmdParams.Add("@AppAccessId", DbType.String, objGreetingDashboardBO.AppAccessId, ParameterDirection.Input);
                CmdParams.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // These two parameters are declared as outputs. Their values are read back once
                // ExecuteDataSet has returned and become the final responseCode and
                // responseMessage.
                CmdParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                CmdParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdEx.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[AddUpdateGetGreetingAppDashBoard]", dsresult, dsTableNames, CmdParams);
                // The short @Rcode becomes text because responseCode is a string; for example, a
                // returned 1 arrives as "1".
                string outrcode = Convert.ToString(CmdParams.GetOutputParamValue("@Rcode"));
                string outrmsg = Convert.ToString(CmdParams.GetOutputParamValue("@Rmessage"));
                // Fresh locals for this call, shadowing the instance properties of the same names,
                // so the lists filled below belong only to this call's response.
                List<GreetingDashboardBO> objGreetingDashboardBOList = new List<GreetingDashboardBO>();
                List<ThoughtImageBO> objThoughtImageBOList = new List<ThoughtImageBO>();
                List<ThoughtCategoryBO> objThoughtCategoryBOList = new List<ThoughtCategoryBO>();
                List<FestivalBO> objFestivalBOList = new List<FestivalBO>();
                List<SubCategoryMasterBO> objSubCategoryMasterBOList = new List<SubCategoryMasterBO>();
                List<SubCategoryMasterBO> objRamRamJiCategoryImageBoList = new List<SubCategoryMasterBO>();
                List<SubCategoryMasterBO> objTrendngCategoryImageBoList = new List<SubCategoryMasterBO>();
                if (dsresult != null)
                {
                    // Result set 0 gives one ThoughtImageBO per row, in row order. Integer columns
                    // go through Convert.ToInt32, which throws on DBNull, so a NULL ThoughtId,
                    // IsActive, CreatedBy or ProfileId fails the whole call. Text columns go
                    // through Convert.ToString, which turns DBNull into an empty string.
                    if (dsresult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsresult.Tables[0].Rows)
                        {
                            objThoughtImageBOList.Add(new ThoughtImageBO()
                            {
                                ThoughtId = Convert.ToInt32(dr["ThoughtId"]),
                                ThoughtImage = Convert.ToString(dr["ThoughtImage"]),
                                FileType = Convert.ToString(dr["FileType"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                CreatedBy = Convert.ToInt32(dr["CreatedBy"]),
                                ProfileId = Convert.ToInt32(dr["ProfileId"]),
                                AppAccessId = Convert.ToString(dr["AppAccessId"]),
                                Name = Convert.ToString(dr["Name"]),
                                Designation = Convert.ToString(dr["Designation"]),
                                Institution = Convert.ToString(dr["Institution"]),
                                PhotoPath = Convert.ToString(dr["Photo"]),
                                ImgLanguage = Convert.ToString(dr["ImgLanguage"])
                            });
                        }
                    }
                    else
                    {
                        objresponse.responseCode = "0"; objresponse.responseMessage = outrmsg; objresponse.RecordCount = 0;
                    }

                    // Result set 1 gives thought categories, including SubCategoryCount. An empty
                    // set leaves ThoughtCategoryList as an empty list, not null, and the remaining
                    // sets are still read.
                    if (dsresult.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsresult.Tables[1].Rows)
                        {
                            objThoughtCategoryBOList.Add(new ThoughtCategoryBO()
                            {
                                CategoryId = Convert.ToInt32(dr["CategoryId"]),
                                CategoryName = Convert.ToString(dr["CategoryName"]),
                                CategoryLogo = Convert.ToString(dr["CategoryLogo"]),
                                AppAccessId = Convert.ToString(dr["AppAccessId"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                CreatedBy = Convert.ToInt32(dr["CreatedBy"]),
                                IpAddress = Convert.ToString(dr["IpAddress"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"]),
                                SubCategoryCount = Convert.ToInt32(dr["SubCategoryCount"])
                            });
                        }
                    }
                    else
                    {
                        objresponse.responseMessage = outrmsg; objresponse.RecordCount = 0;
                    }

                    // Result set 2 holds the festival rows, read for FestivalId, FestivalName,
                    // FestivalDate, IsActive and MName. If it is empty, set 3 is never touched and
                    // FestivalList stays empty, even when set 3 has image rows.
                    if (dsresult.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsresult.Tables[2].Rows)
                        {
                            // A fresh list is made for every festival row so that one festival's
                            // images are never added to another's. It has to be assigned before
                            // the FestivalBO below is built, because the initializer reads this
                            // local at that moment and keeps that reference.
                            List<FestivalImageBO> objFestivalImagesList = new List<FestivalImageBO>();
                            // For every festival row, every row of set 3 is compared, so the work
                            // grows as festivals times images. For example, 4 festivals and 25
                            // image rows mean 100 comparisons. Image rows whose FestivalId matches
                            // no festival are dropped, and if two festival rows share an id, each
                            // gets its own copy of the matching images.
                            if (dsresult.Tables[3].Rows.Count > 0)
                            {
                                foreach (DataRow dr1 in dsresult.Tables[3].Rows)
                                {
                                    // Both ids go through Convert.ToInt32, so they compare by
                                    // numeric value even if the two columns have different integer
                                    // types. A DBNull id on either side throws and sends the call
                                    // to the catch.
                                    if (Convert.ToInt32(dr["FestivalId"]) == Convert.ToInt32(dr1["FestivalId"]))
                                    {

                                        // The images of one festival keep the order in which set 3
                                        // lists them. Photo is copied into PhotoPath, and these
                                        // rows carry no ImgLanguage, unlike thought images.
                                        objFestivalImagesList.Add(new FestivalImageBO()
                                        {
                                            Id = Convert.ToInt32(dr1["Id"]),
                                            FestivalId = Convert.ToInt32(dr1["FestivalId"]),
                                            FestivalImage = Convert.ToString(dr1["FestivalImage"]),
                                            FileType = Convert.ToString(dr1["FileType"]),
                                            CreatedBy = Convert.ToInt32(dr1["CreatedBy"]),
                                            ProfileId = Convert.ToInt32(dr1["ProfileId"]),
                                            AppAccessId = Convert.ToString(dr1["AppAccessId"]),
                                            Name = Convert.ToString(dr1["Name"]),
                                            Designation = Convert.ToString(dr1["Designation"]),
                                            Institution = Convert.ToString(dr1["Institution"]),
                                            PhotoPath = Convert.ToString(dr1["Photo"])
                                        });

                                    }

                                }

                            }
                            // MName is stored as MonthName. FestivalDate is kept as the text
                            // Convert.ToString produces and is not parsed, so callers receive
                            // whatever string form the column yields.
                            objFestivalBOList.Add(new FestivalBO()
                            {
                                FestivalId = Convert.ToInt32(dr["FestivalId"]),
                                FestivalName = Convert.ToString(dr["FestivalName"]),
                                FestivalDate = Convert.ToString(dr["FestivalDate"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                MonthName = Convert.ToString(dr["MName"]),
                                FestivalImagesList = objFestivalImagesList
                            });
                        }
                    }
                    // Result set 4 gives sub-category images. CategoryId is read as a string here,
                    // while ThoughtCategoryBO holds an int CategoryId. SubCategoryId and Id go
                    // through Convert.ToInt32 and must not be NULL.
                    if (dsresult.Tables[4].Rows.Count > 0)
                    {

                        foreach (DataRow dr in dsresult.Tables[4].Rows)
                        {

                            objSubCategoryMasterBOList.Add(new SubCategoryMasterBO()
                            {
                                CategoryId = Convert.ToString(dr["CategoryId"]),
                                CategoryName = Convert.ToString(dr["CategoryName"]),
                                CategoryLogo = Convert.ToString(dr["CategoryLogo"]),
                                SubCategoryId = Convert.ToInt32(dr["SubCategoryId"]),
                                SubCategoryName = Convert.ToString(dr["SubCategoryName"]),
                                Id = Convert.ToInt32(dr["Id"]),
                                FestivalImage = Convert.ToString(dr["FestivalImage"]),
                                FileType = Convert.ToString(dr["FileType"]),
                                ImgLanguage = Convert.ToString(dr["ImgLanguage"]),
                                UploadType = Convert.ToString(dr["UploadType"]),

                            });
                        }
                        objresponse.responseCode = "0"; objresponse.responseMessage = outrmsg; objresponse.RecordCount = 0;
                    }
                    // Result set 5 has the same shape as set 4 without SubCategoryId and
                    // SubCategoryName. Those two members keep whatever defaults
                    // SubCategoryMasterBO gives them.
                    if (dsresult.Tables[5].Rows.Count > 0)
                    {

                        foreach (DataRow dr in dsresult.Tables[5].Rows)
                        {

                            objRamRamJiCategoryImageBoList.Add(new SubCategoryMasterBO()
                            {
                                CategoryId = Convert.ToString(dr["CategoryId"]),
                                CategoryName = Convert.ToString(dr["CategoryName"]),
                                CategoryLogo = Convert.ToString(dr["CategoryLogo"]),
                                Id = Convert.ToInt32(dr["Id"]),
                                FestivalImage = Convert.ToString(dr["FestivalImage"]),
                                FileType = Convert.ToString(dr["FileType"]),
                                ImgLanguage = Convert.ToString(dr["ImgLanguage"]),
                                UploadType = Convert.ToString(dr["UploadType"]),

                            });
                        }
                        objresponse.responseCode = "0"; objresponse.responseMessage = outrmsg; objresponse.RecordCount = 0;
                    }
                    // Result set 6 is read like set 5, except that UploadType is not read either.
                    // Each row therefore needs only the eight columns listed here.
                    if (dsresult.Tables[6].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsresult.Tables[6].Rows)
                        {

                            objTrendngCategoryImageBoList.Add(new SubCategoryMasterBO()
                            {
                                CategoryId = Convert.ToString(dr["CategoryId"]),
                                CategoryName = Convert.ToString(dr["CategoryName"]),
                                CategoryLogo = Convert.ToString(dr["CategoryLogo"]),
                                Id = Convert.ToInt32(dr["Id"]),
                                FestivalImage = Convert.ToString(dr["FestivalImage"]),
                                FileType = Convert.ToString(dr["FileType"]),
                                ImgLanguage = Convert.ToString(dr["ImgLanguage"]),
                            });
                        }
                        objresponse.responseCode = "0"; objresponse.responseMessage = outrmsg; objresponse.RecordCount = 0;
                    }
                    // Exactly one dashboard object is built per successful call, and it wraps all
                    // six lists. Each list is empty rather than null when its result set had no
                    // rows.
                    objGreetingDashboardBOList.Add(new GreetingDashboardBO
                    {
                        ThoughtImageList = objThoughtImageBOList,
                        ThoughtCategoryList = objThoughtCategoryBOList,
                        FestivalList = objFestivalBOList,
                        SubCategoryImageList = objSubCategoryMasterBOList,
                        RamRamJiCategoryImageList = objRamRamJiCategoryImageBoList,
                        TrendingThoughtCategoryList = objTrendngCategoryImageBoList,

                    });
                    // responseObject is a list that always holds that single GreetingDashboardBO
                    // on this path, so callers read element 0.
                    objresponse.responseObject = objGreetingDashboardBOList;
                    // These assignments run last on every pass that reaches here, so they override
                    // anything the branches above set. The returned code and message are always
                    // the procedure's @Rcode and @Rmessage. RecordCount counts only result-set-0
                    // rows: for example, 5 thought rows and 12 festivals give RecordCount 5.
                    objresponse.responseCode = outrcode; objresponse.RecordCount = dsresult.Tables[0].Rows.Count; objresponse.responseMessage = outrmsg;
                }
            }
            catch (Exception ex)
            {
                // Any exception in the try ends here: missing settings, a database error, fewer
                // tables than indexed, a missing column or a NULL integer. The result is code "0",
                // count 0 and the exception text as the message, and responseObject is not
                // assigned on this path.
                objresponse.responseCode = "0"; objresponse.RecordCount = 0; objresponse.responseMessage = ex.Message;
            }
            return objresponse;
        }

        /// <summary>
        /// Calls [dbo].[AddUpdateGetGreetingAppDashBoard_V3] and reads four result sets: 0 thought
        /// images, 1 categories, 2 festivals and 3 festival images. The returned dashboard object
        /// carries only those three lists; sub-category, RamRamJi and trending lists are not set by
        /// this method.
        /// </summary>
        public ResponseGreetingDashboardBO AddUpdateGetGreetingDashboard_v2(GreetingDashboardBO objGreetingDashboardBO)
        {
            ResponseGreetingDashboardBO objresponse = new ResponseGreetingDashboardBO();
            try
            {
                // Same settings lookup as the other methods. The connection string is fetched on
                // every call and not cached on the instance.
                CommandExecutor cmdEx = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsresult = new DataSet();
                // As in the first method, positions matter, not labels. Index 1 is read as
                // categories, 2 as festivals and 3 as festival images, and only indexes 0 to 3 are
                // read.
                string[] dsTableNames = { "GreetingDashboard Master", "GreetingDashboard Image", "ThoughtCategory", "FestivalImage", "Festival" };
                SpParameters CmdParams = new SpParameters(RdbmsType.SqlServer);
                CmdParams.Add("@Action", DbType.String, objGreetingDashboardBO.Action, ParameterDirection.Input);
                CmdParams.Add("@CreatedBy", DbType.Int32, objGreetingDashboardBO.CreatedBy, ParameterDirection.Input);
                CmdParams.Add("@AppAccessId", DbType.String, objGreetingDashboardBO.AppAccessId, ParameterDirection.Input);
                CmdParams.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                CmdParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                CmdParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // A stored-procedure call with the same parameter set the other methods build; the
                // four returned tables must arrive in the order the reads below expect.
                cmdEx.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[AddUpdateGetGreetingAppDashBoard_V3]", dsresult, dsTableNames, CmdParams);
                string outrcode = Convert.ToString(CmdParams.GetOutputParamValue("@Rcode"));
                string outrmsg = Convert.ToString(CmdParams.GetOutputParamValue("@Rmessage"));
                List<GreetingDashboardBO> objGreetingDashboardBOList = new List<GreetingDashboardBO>();
                List<ThoughtImageBO> objThoughtImageBOList = new List<ThoughtImageBO>();
                List<ThoughtCategoryBO> objThoughtCategoryBOList = new List<ThoughtCategoryBO>();
                List<FestivalBO> objFestivalBOList = new List<FestivalBO>();

                if (dsresult != null)
                {
                    // Same twelve-column mapping as in AddUpdateGetGreetingDashboard. Every row
                    // needs all twelve columns, ThoughtId through ImgLanguage, or the DataRow
                    // indexer throws ArgumentException and the call ends in the catch.
                    if (dsresult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsresult.Tables[0].Rows)
                        {
                            objThoughtImageBOList.Add(new ThoughtImageBO()
                            {
                                ThoughtId = Convert.ToInt32(dr["ThoughtId"]),
                                ThoughtImage = Convert.ToString(dr["ThoughtImage"]),
                                FileType = Convert.ToString(dr["FileType"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                CreatedBy = Convert.ToInt32(dr["CreatedBy"]),
                                ProfileId = Convert.ToInt32(dr["ProfileId"]),
                                AppAccessId = Convert.ToString(dr["AppAccessId"]),
                                Name = Convert.ToString(dr["Name"]),
                                Designation = Convert.ToString(dr["Designation"]),
                                Institution = Convert.ToString(dr["Institution"]),
                                PhotoPath = Convert.ToString(dr["Photo"]),
                                ImgLanguage = Convert.ToString(dr["ImgLanguage"])
                            });
                        }
                    }
                    else
                    {
                        objresponse.responseCode = "0"; objresponse.responseMessage = outrmsg; objresponse.RecordCount = 0;
                    }

                    // Category rows need all nine columns, ThoughtId excluded and SubCategoryCount
                    // included. A missing or NULL SubCategoryCount fails the whole call, not just
                    // this list.
                    if (dsresult.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsresult.Tables[1].Rows)
                        {
                            objThoughtCategoryBOList.Add(new ThoughtCategoryBO()
                            {
                                CategoryId = Convert.ToInt32(dr["CategoryId"]),
                                CategoryName = Convert.ToString(dr["CategoryName"]),
                                CategoryLogo = Convert.ToString(dr["CategoryLogo"]),
                                AppAccessId = Convert.ToString(dr["AppAccessId"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                CreatedBy = Convert.ToInt32(dr["CreatedBy"]),
                                IpAddress = Convert.ToString(dr["IpAddress"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"]),
                                SubCategoryCount = Convert.ToInt32(dr["SubCategoryCount"])
                            });
                        }
                    }
                    else
                    {
                        objresponse.responseMessage = outrmsg; objresponse.RecordCount = 0;
                    }

                    // Festivals are grouped with their images exactly as in the first method: a
                    // new image list per festival row, filled by scanning every row of set 3.
                    if (dsresult.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsresult.Tables[2].Rows)
                        {
                            List<FestivalImageBO> objFestivalImagesList = new List<FestivalImageBO>();
                            if (dsresult.Tables[3].Rows.Count > 0)
                            {
                                foreach (DataRow dr1 in dsresult.Tables[3].Rows)
                                {
                                    // Matching is by integer FestivalId. An image row must carry
                                    // all eleven columns read below, from Id through Photo, even
                                    // when it belongs to no listed festival, because the columns
                                    // are read only after a match.
                                    if (Convert.ToInt32(dr["FestivalId"]) == Convert.ToInt32(dr1["FestivalId"]))
                                    {

                                        objFestivalImagesList.Add(new FestivalImageBO()
                                        {
                                            Id = Convert.ToInt32(dr1["Id"]),
                                            FestivalId = Convert.ToInt32(dr1["FestivalId"]),
                                            FestivalImage = Convert.ToString(dr1["FestivalImage"]),
                                            FileType = Convert.ToString(dr1["FileType"]),
                                            CreatedBy = Convert.ToInt32(dr1["CreatedBy"]),
                                            ProfileId = Convert.ToInt32(dr1["ProfileId"]),
                                            AppAccessId = Convert.ToString(dr1["AppAccessId"]),
                                            Name = Convert.ToString(dr1["Name"]),
                                            Designation = Convert.ToString(dr1["Designation"]),
                                            Institution = Convert.ToString(dr1["Institution"]),
                                            PhotoPath = Convert.ToString(dr1["Photo"])
                                        });

                                    }

                                }

                            }
                            objFestivalBOList.Add(new FestivalBO()
                            {
                                FestivalId = Convert.ToInt32(dr["FestivalId"]),
                                FestivalName = Convert.ToString(dr["FestivalName"]),
                                FestivalDate = Convert.ToString(dr["FestivalDate"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                MonthName = Convert.ToString(dr["MName"]),
                                FestivalImagesList = objFestivalImagesList
                            });
                        }
                    }
                    else
                    {
                        objresponse.responseMessage = outrmsg; objresponse.responseCode = outrcode; objresponse.RecordCount = 0;
                    }
                    // Only three lists are set here. SubCategoryImageList,
                    // RamRamJiCategoryImageList and TrendingThoughtCategoryList keep whatever
                    // GreetingDashboardBO gives them by default.
                    objGreetingDashboardBOList.Add(new GreetingDashboardBO
                    {
                        ThoughtImageList = objThoughtImageBOList,
                        ThoughtCategoryList = objThoughtCategoryBOList,
                        FestivalList = objFestivalBOList,

                    });
                    objresponse.responseObject = objGreetingDashboardBOList;
                    // Last writes on a successful pass: code and message from the procedure's
                    // outputs, and RecordCount equal to the number of thought-image rows in set 0.
                    objresponse.responseCode = outrcode; objresponse.RecordCount = dsresult.Tables[0].Rows.Count; objresponse.responseMessage = outrmsg;
                }
            }
            catch (Exception ex)
            {
                // Any failure in the try returns code "0", count 0 and the exception's message,
                // and responseObject is left unassigned.
                objresponse.responseCode = "0"; objresponse.RecordCount = 0; objresponse.responseMessage = ex.Message;
            }
            return objresponse;
        }

        /// <summary>
        /// Calls [dbo].[AddUpdateGetGreetingAppDashBoard_V4] and reads five result sets: thought
        /// images, categories, festivals, festival images and, from index 4, sub-category images.
        /// Apart from the procedure name, it matches AddUpdateGetGreetingDashboardV4 line for line,
        /// so a mapping change made in one is not seen by the other.
        /// </summary>
        public ResponseGreetingDashboardBO AddUpdateGetGreetingDashboardV3(GreetingDashboardBO objGreetingDashboardBO)
        {
            ResponseGreetingDashboardBO objresponse = new ResponseGreetingDashboardBO();
            try
            {
                CommandExecutor cmdEx = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsresult = new DataSet();
                // Six labels are passed, but indexes 0 to 4 are read. Index 4 is read as
                // sub-category image rows, whatever its label says.
                string[] dsTableNames = { "GreetingDashboard Master", "GreetingDashboard Image", "ThoughtCategory", "FestivalImage", "Festival", "SubCategoryImage" };
                SpParameters CmdParams = new SpParameters(RdbmsType.SqlServer);
                CmdParams.Add("@Action", DbType.String, objGreetingDashboardBO.Action, ParameterDirection.Input);
                CmdParams.Add("@CreatedBy", DbType.Int32, objGreetingDashboardBO.CreatedBy, ParameterDirection.Input);
                CmdParams.Add("@AppAccessId", DbType.String, objGreetingDashboardBO.AppAccessId, ParameterDirection.Input);
                CmdParams.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                CmdParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                CmdParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure must return the five tables in the order read below; a shorter
                // result makes Tables[4] throw, which ends the call in the catch.
                cmdEx.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[AddUpdateGetGreetingAppDashBoard_V4]", dsresult, dsTableNames, CmdParams);
                string outrcode = Convert.ToString(CmdParams.GetOutputParamValue("@Rcode"));
                string outrmsg = Convert.ToString(CmdParams.GetOutputParamValue("@Rmessage"));
                List<GreetingDashboardBO> objGreetingDashboardBOList = new List<GreetingDashboardBO>();
                List<ThoughtImageBO> objThoughtImageBOList = new List<ThoughtImageBO>();
                List<ThoughtCategoryBO> objThoughtCategoryBOList = new List<ThoughtCategoryBO>();
                List<FestivalBO> objFestivalBOList = new List<FestivalBO>();
                List<SubCategoryMasterBO> objSubCategoryMasterBOList = new List<SubCategoryMasterBO>();

                if (dsresult != null)
                {
                    // Thought-image rows: one ThoughtImageBO per row with the same twelve columns
                    // as the other methods, in the order the procedure returns them.
                    if (dsresult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsresult.Tables[0].Rows)
                        {
                            objThoughtImageBOList.Add(new ThoughtImageBO()
                            {
                                ThoughtId = Convert.ToInt32(dr["ThoughtId"]),
                                ThoughtImage = Convert.ToString(dr["ThoughtImage"]),
                                FileType = Convert.ToString(dr["FileType"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                CreatedBy = Convert.ToInt32(dr["CreatedBy"]),
                                ProfileId = Convert.ToInt32(dr["ProfileId"]),
                                AppAccessId = Convert.ToString(dr["AppAccessId"]),
                                Name = Convert.ToString(dr["Name"]),
                                Designation = Convert.ToString(dr["Designation"]),
                                Institution = Convert.ToString(dr["Institution"]),
                                PhotoPath = Convert.ToString(dr["Photo"]),
                                ImgLanguage = Convert.ToString(dr["ImgLanguage"])
                            });
                        }
                    }
                    else
                    {
                        objresponse.responseCode = "0"; objresponse.responseMessage = outrmsg; objresponse.RecordCount = 0;
                    }

                    // Category rows. An empty set 1 does not stop the reading of the festival and
                    // sub-category sets that follow.
                    if (dsresult.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsresult.Tables[1].Rows)
                        {
                            objThoughtCategoryBOList.Add(new ThoughtCategoryBO()
                            {
                                CategoryId = Convert.ToInt32(dr["CategoryId"]),
                                CategoryName = Convert.ToString(dr["CategoryName"]),
                                CategoryLogo = Convert.ToString(dr["CategoryLogo"]),
                                AppAccessId = Convert.ToString(dr["AppAccessId"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                CreatedBy = Convert.ToInt32(dr["CreatedBy"]),
                                IpAddress = Convert.ToString(dr["IpAddress"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"]),
                                SubCategoryCount = Convert.ToInt32(dr["SubCategoryCount"])
                            });
                        }
                    }
                    else
                    {
                        objresponse.responseMessage = outrmsg; objresponse.RecordCount = 0;
                    }

                    // Each festival row gets its own image list, filled by a full scan of set 3.
                    // For example, 2 festivals and 6 image rows mean 12 id comparisons.
                    if (dsresult.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsresult.Tables[2].Rows)
                        {
                            List<FestivalImageBO> objFestivalImagesList = new List<FestivalImageBO>();
                            if (dsresult.Tables[3].Rows.Count > 0)
                            {
                                foreach (DataRow dr1 in dsresult.Tables[3].Rows)
                                {
                                    // Integer comparison of the festival's id with each image
                                    // row's id. Image rows with unmatched ids are skipped
                                    // silently.
                                    if (Convert.ToInt32(dr["FestivalId"]) == Convert.ToInt32(dr1["FestivalId"]))
                                    {

                                        objFestivalImagesList.Add(new FestivalImageBO()
                                        {
                                            Id = Convert.ToInt32(dr1["Id"]),
                                            FestivalId = Convert.ToInt32(dr1["FestivalId"]),
                                            FestivalImage = Convert.ToString(dr1["FestivalImage"]),
                                            FileType = Convert.ToString(dr1["FileType"]),
                                            CreatedBy = Convert.ToInt32(dr1["CreatedBy"]),
                                            ProfileId = Convert.ToInt32(dr1["ProfileId"]),
                                            AppAccessId = Convert.ToString(dr1["AppAccessId"]),
                                            Name = Convert.ToString(dr1["Name"]),
                                            Designation = Convert.ToString(dr1["Designation"]),
                                            Institution = Convert.ToString(dr1["Institution"]),
                                            PhotoPath = Convert.ToString(dr1["Photo"])
                                        });

                                    }

                                }

                            }
                            objFestivalBOList.Add(new FestivalBO()
                            {
                                FestivalId = Convert.ToInt32(dr["FestivalId"]),
                                FestivalName = Convert.ToString(dr["FestivalName"]),
                                FestivalDate = Convert.ToString(dr["FestivalDate"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                MonthName = Convert.ToString(dr["MName"]),
                                FestivalImagesList = objFestivalImagesList
                            });
                        }
                    }
                    // Result set 4 uses the same ten-column sub-category mapping as the first
                    // method, CategoryId through UploadType, with CategoryId kept as a string.
                    if (dsresult.Tables[4].Rows.Count > 0)
                    {

                        foreach (DataRow dr in dsresult.Tables[4].Rows)
                        {

                            objSubCategoryMasterBOList.Add(new SubCategoryMasterBO()
                            {
                                CategoryId = Convert.ToString(dr["CategoryId"]),
                                CategoryName = Convert.ToString(dr["CategoryName"]),
                                CategoryLogo = Convert.ToString(dr["CategoryLogo"]),
                                SubCategoryId = Convert.ToInt32(dr["SubCategoryId"]),
                                SubCategoryName = Convert.ToString(dr["SubCategoryName"]),
                                Id = Convert.ToInt32(dr["Id"]),
                                FestivalImage = Convert.ToString(dr["FestivalImage"]),
                                FileType = Convert.ToString(dr["FileType"]),
                                ImgLanguage = Convert.ToString(dr["ImgLanguage"]),
                                UploadType = Convert.ToString(dr["UploadType"]),

                            });
                        }
                        objresponse.responseCode = "0"; objresponse.responseMessage = outrmsg; objresponse.RecordCount = 0;
                    }
                    else
                    {
                        objresponse.responseMessage = outrmsg; objresponse.responseCode = outrcode; objresponse.RecordCount = 0;
                    }
                    // Four lists are set. The RamRamJi and trending lists are not set by this
                    // method.
                    objGreetingDashboardBOList.Add(new GreetingDashboardBO
                    {
                        ThoughtImageList = objThoughtImageBOList,
                        ThoughtCategoryList = objThoughtCategoryBOList,
                        FestivalList = objFestivalBOList,
                        SubCategoryImageList = objSubCategoryMasterBOList,

                    });
                    objresponse.responseObject = objGreetingDashboardBOList;
                    // These final writes decide the returned code, message and count on every
                    // successful pass. RecordCount reflects set 0 only, not festivals or
                    // sub-category rows.
                    objresponse.responseCode = outrcode; objresponse.RecordCount = dsresult.Tables[0].Rows.Count; objresponse.responseMessage = outrmsg;
                }
            }
            catch (Exception ex)
            {
                // Catch-all: code "0", count 0 and the exception message; the caller has to check
                // responseCode because nothing is thrown.
                objresponse.responseCode = "0"; objresponse.RecordCount = 0; objresponse.responseMessage = ex.Message;
            }
            return objresponse;
        }
        /// <summary>
        /// Calls [dbo].[AddUpdateGetGreetingAppDashBoard_V5] with the same inputs, and reads the
        /// same five result sets in the same way as AddUpdateGetGreetingDashboardV3. The returned
        /// shape is identical, so only the procedure decides which rows come back.
        /// </summary>
        public ResponseGreetingDashboardBO AddUpdateGetGreetingDashboardV4(GreetingDashboardBO objGreetingDashboardBO)
        {
            ResponseGreetingDashboardBO objresponse = new ResponseGreetingDashboardBO();
            try
            {
                // Connection string taken from application state per call. This requires
                // HttpContext.Current, so calling it from a background thread with no request ends
                // in the catch.
                CommandExecutor cmdEx = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsresult = new DataSet();
                // The labels are passed along but never used for lookup here. Indexes 0 to 4 are
                // read by position.
                string[] dsTableNames = { "GreetingDashboard Master", "GreetingDashboard Image", "ThoughtCategory", "FestivalImage", "Festival", "SubCategoryImage" };
                SpParameters CmdParams = new SpParameters(RdbmsType.SqlServer);
                CmdParams.Add("@Action", DbType.String, objGreetingDashboardBO.Action, ParameterDirection.Input);
                CmdParams.Add("@CreatedBy", DbType.Int32, objGreetingDashboardBO.CreatedBy, ParameterDirection.Input);
                CmdParams.Add("@AppAccessId", DbType.String, objGreetingDashboardBO.AppAccessId, ParameterDirection.Input);
                CmdParams.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                CmdParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                CmdParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Executes the procedure into dsresult. The output parameters are read only after
                // this call returns, so @Rcode and @Rmessage reflect the completed call.
                cmdEx.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[AddUpdateGetGreetingAppDashBoard_V5]", dsresult, dsTableNames, CmdParams);
                string outrcode = Convert.ToString(CmdParams.GetOutputParamValue("@Rcode"));
                string outrmsg = Convert.ToString(CmdParams.GetOutputParamValue("@Rmessage"));
                List<GreetingDashboardBO> objGreetingDashboardBOList = new List<GreetingDashboardBO>();
                List<ThoughtImageBO> objThoughtImageBOList = new List<ThoughtImageBO>();
                List<ThoughtCategoryBO> objThoughtCategoryBOList = new List<ThoughtCategoryBO>();
                List<FestivalBO> objFestivalBOList = new List<FestivalBO>();
                List<SubCategoryMasterBO> objSubCategoryMasterBOList = new List<SubCategoryMasterBO>();

                if (dsresult != null)
                {
                    // Thought-image rows map one to one onto ThoughtImageBO. A NULL in any of the
                    // four integer columns aborts the call.
                    if (dsresult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsresult.Tables[0].Rows)
                        {
                            objThoughtImageBOList.Add(new ThoughtImageBO()
                            {
                                ThoughtId = Convert.ToInt32(dr["ThoughtId"]),
                                ThoughtImage = Convert.ToString(dr["ThoughtImage"]),
                                FileType = Convert.ToString(dr["FileType"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                CreatedBy = Convert.ToInt32(dr["CreatedBy"]),
                                ProfileId = Convert.ToInt32(dr["ProfileId"]),
                                AppAccessId = Convert.ToString(dr["AppAccessId"]),
                                Name = Convert.ToString(dr["Name"]),
                                Designation = Convert.ToString(dr["Designation"]),
                                Institution = Convert.ToString(dr["Institution"]),
                                PhotoPath = Convert.ToString(dr["Photo"]),
                                ImgLanguage = Convert.ToString(dr["ImgLanguage"])
                            });
                        }
                    }
                    else
                    {
                        objresponse.responseCode = "0"; objresponse.responseMessage = outrmsg; objresponse.RecordCount = 0;
                    }

                    // Category rows; SubCategoryCount is read as an integer for each row.
                    if (dsresult.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsresult.Tables[1].Rows)
                        {
                            objThoughtCategoryBOList.Add(new ThoughtCategoryBO()
                            {
                                CategoryId = Convert.ToInt32(dr["CategoryId"]),
                                CategoryName = Convert.ToString(dr["CategoryName"]),
                                CategoryLogo = Convert.ToString(dr["CategoryLogo"]),
                                AppAccessId = Convert.ToString(dr["AppAccessId"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                CreatedBy = Convert.ToInt32(dr["CreatedBy"]),
                                IpAddress = Convert.ToString(dr["IpAddress"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"]),
                                SubCategoryCount = Convert.ToInt32(dr["SubCategoryCount"])
                            });
                        }
                    }
                    else
                    {
                        objresponse.responseMessage = outrmsg; objresponse.RecordCount = 0;
                    }

                    // Festivals from set 2, each with the images from set 3 whose FestivalId
                    // matches. An empty set 2 leaves FestivalList empty without reading set 3.
                    if (dsresult.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsresult.Tables[2].Rows)
                        {
                            List<FestivalImageBO> objFestivalImagesList = new List<FestivalImageBO>();
                            if (dsresult.Tables[3].Rows.Count > 0)
                            {
                                foreach (DataRow dr1 in dsresult.Tables[3].Rows)
                                {
                                    // A DBNull FestivalId on either row throws from
                                    // Convert.ToInt32 and sends the call to the catch.
                                    if (Convert.ToInt32(dr["FestivalId"]) == Convert.ToInt32(dr1["FestivalId"]))
                                    {

                                        objFestivalImagesList.Add(new FestivalImageBO()
                                        {
                                            Id = Convert.ToInt32(dr1["Id"]),
                                            FestivalId = Convert.ToInt32(dr1["FestivalId"]),
                                            FestivalImage = Convert.ToString(dr1["FestivalImage"]),
                                            FileType = Convert.ToString(dr1["FileType"]),
                                            CreatedBy = Convert.ToInt32(dr1["CreatedBy"]),
                                            ProfileId = Convert.ToInt32(dr1["ProfileId"]),
                                            AppAccessId = Convert.ToString(dr1["AppAccessId"]),
                                            Name = Convert.ToString(dr1["Name"]),
                                            Designation = Convert.ToString(dr1["Designation"]),
                                            Institution = Convert.ToString(dr1["Institution"]),
                                            PhotoPath = Convert.ToString(dr1["Photo"])
                                        });

                                    }

                                }

                            }
                            objFestivalBOList.Add(new FestivalBO()
                            {
                                FestivalId = Convert.ToInt32(dr["FestivalId"]),
                                FestivalName = Convert.ToString(dr["FestivalName"]),
                                FestivalDate = Convert.ToString(dr["FestivalDate"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                MonthName = Convert.ToString(dr["MName"]),
                                FestivalImagesList = objFestivalImagesList
                            });
                        }
                    }
                    // Sub-category images from set 4. Both SubCategoryId and Id must be non-null
                    // integers.
                    if (dsresult.Tables[4].Rows.Count > 0)
                    {

                        foreach (DataRow dr in dsresult.Tables[4].Rows)
                        {

                            objSubCategoryMasterBOList.Add(new SubCategoryMasterBO()
                            {
                                CategoryId = Convert.ToString(dr["CategoryId"]),
                                CategoryName = Convert.ToString(dr["CategoryName"]),
                                CategoryLogo = Convert.ToString(dr["CategoryLogo"]),
                                SubCategoryId = Convert.ToInt32(dr["SubCategoryId"]),
                                SubCategoryName = Convert.ToString(dr["SubCategoryName"]),
                                Id = Convert.ToInt32(dr["Id"]),
                                FestivalImage = Convert.ToString(dr["FestivalImage"]),
                                FileType = Convert.ToString(dr["FileType"]),
                                ImgLanguage = Convert.ToString(dr["ImgLanguage"]),
                                UploadType = Convert.ToString(dr["UploadType"]),

                            });
                        }
                        objresponse.responseCode = "0"; objresponse.responseMessage = outrmsg; objresponse.RecordCount = 0;
                    }
                    else
                    {
                        objresponse.responseMessage = outrmsg; objresponse.responseCode = outrcode; objresponse.RecordCount = 0;
                    }
                    // Wraps the four lists in one dashboard object. RamRamJiCategoryImageList and
                    // TrendingThoughtCategoryList are left as GreetingDashboardBO sets them.
                    objGreetingDashboardBOList.Add(new GreetingDashboardBO
                    {
                        ThoughtImageList = objThoughtImageBOList,
                        ThoughtCategoryList = objThoughtCategoryBOList,
                        FestivalList = objFestivalBOList,
                        SubCategoryImageList = objSubCategoryMasterBOList,

                    });
                    objresponse.responseObject = objGreetingDashboardBOList;
                    // The procedure's outputs become the final code and message, and RecordCount
                    // is the set-0 row count.
                    objresponse.responseCode = outrcode; objresponse.RecordCount = dsresult.Tables[0].Rows.Count; objresponse.responseMessage = outrmsg;
                }
            }
            catch (Exception ex)
            {
                // Failure path: code "0", count 0 and the exception text, with no responseObject.
                objresponse.responseCode = "0"; objresponse.RecordCount = 0; objresponse.responseMessage = ex.Message;
            }
            return objresponse;
        }

        /// <summary>
        /// Calls [dbo].[AddUpdateGetGreetingAppDashBoard_V6] and reads six result sets, the same as
        /// the first method without the trending set: thought images, categories, festivals,
        /// festival images, sub-category images and RamRamJi images.
        /// </summary>
        public ResponseGreetingDashboardBO AddUpdateGetGreetingDashboardV5(GreetingDashboardBO objGreetingDashboardBO)
        {
            ResponseGreetingDashboardBO objresponse = new ResponseGreetingDashboardBO();
            try
            {
                // Same per-call lookup of the connection string from the "Setting" hashtable in
                // application state.
                CommandExecutor cmdEx = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsresult = new DataSet();
                // Six labels for six tables. The reads below go by index, 0 to 5, and index 2 is
                // read as festivals while index 3 is read as their images.
                string[] dsTableNames = { "Random Thought", "Category", "FestivalImageList", "FestivalList", "SubCategoryImage", "RamRamJiCategory" };
                SpParameters CmdParams = new SpParameters(RdbmsType.SqlServer);
                CmdParams.Add("@Action", DbType.String, objGreetingDashboardBO.Action, ParameterDirection.Input);
                CmdParams.Add("@CreatedBy", DbType.Int32, objGreetingDashboardBO.CreatedBy, ParameterDirection.Input);
                CmdParams.Add("@AppAccessId", DbType.String, objGreetingDashboardBO.AppAccessId, ParameterDirection.Input);
                CmdParams.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                CmdParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                CmdParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // A procedure returning fewer than six tables makes the Tables[5] read throw, and
                // the call ends in the catch.
                cmdEx.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[AddUpdateGetGreetingAppDashBoard_V6]", dsresult, dsTableNames, CmdParams);
                string outrcode = Convert.ToString(CmdParams.GetOutputParamValue("@Rcode"));
                string outrmsg = Convert.ToString(CmdParams.GetOutputParamValue("@Rmessage"));
                List<GreetingDashboardBO> objGreetingDashboardBOList = new List<GreetingDashboardBO>();
                List<ThoughtImageBO> objThoughtImageBOList = new List<ThoughtImageBO>();
                List<ThoughtCategoryBO> objThoughtCategoryBOList = new List<ThoughtCategoryBO>();
                List<FestivalBO> objFestivalBOList = new List<FestivalBO>();
                List<SubCategoryMasterBO> objSubCategoryMasterBOList = new List<SubCategoryMasterBO>();
                List<SubCategoryMasterBO> objRamRamJiCategoryImageBoList = new List<SubCategoryMasterBO>();
                // This line assigns the instance property of the shared object, not a new local.
                // Each call replaces it with an empty list, and nothing in this method adds to it
                // or puts it into the response, so TrendingThoughtCategoryList is not set here.
                objTrendngCategoryImageBoList = new List<SubCategoryMasterBO>();
                if (dsresult != null)
                {
                    // Thought images from set 0, with all twelve columns required on each row.
                    if (dsresult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsresult.Tables[0].Rows)
                        {
                            objThoughtImageBOList.Add(new ThoughtImageBO()
                            {
                                ThoughtId = Convert.ToInt32(dr["ThoughtId"]),
                                ThoughtImage = Convert.ToString(dr["ThoughtImage"]),
                                FileType = Convert.ToString(dr["FileType"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                CreatedBy = Convert.ToInt32(dr["CreatedBy"]),
                                ProfileId = Convert.ToInt32(dr["ProfileId"]),
                                AppAccessId = Convert.ToString(dr["AppAccessId"]),
                                Name = Convert.ToString(dr["Name"]),
                                Designation = Convert.ToString(dr["Designation"]),
                                Institution = Convert.ToString(dr["Institution"]),
                                PhotoPath = Convert.ToString(dr["Photo"]),
                                ImgLanguage = Convert.ToString(dr["ImgLanguage"])
                            });
                        }
                    }
                    else
                    {
                        objresponse.responseCode = "0"; objresponse.responseMessage = outrmsg; objresponse.RecordCount = 0;
                    }

                    // Category rows from set 1; an empty set still lets the remaining sets be
                    // read.
                    if (dsresult.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsresult.Tables[1].Rows)
                        {
                            objThoughtCategoryBOList.Add(new ThoughtCategoryBO()
                            {
                                CategoryId = Convert.ToInt32(dr["CategoryId"]),
                                CategoryName = Convert.ToString(dr["CategoryName"]),
                                CategoryLogo = Convert.ToString(dr["CategoryLogo"]),
                                AppAccessId = Convert.ToString(dr["AppAccessId"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                CreatedBy = Convert.ToInt32(dr["CreatedBy"]),
                                IpAddress = Convert.ToString(dr["IpAddress"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"]),
                                SubCategoryCount = Convert.ToInt32(dr["SubCategoryCount"])
                            });
                        }
                    }
                    else
                    {
                        objresponse.responseMessage = outrmsg; objresponse.RecordCount = 0;
                    }

                    // Festival grouping: a new image list per festival, filled by scanning every
                    // image row in set 3.
                    if (dsresult.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsresult.Tables[2].Rows)
                        {
                            List<FestivalImageBO> objFestivalImagesList = new List<FestivalImageBO>();
                            if (dsresult.Tables[3].Rows.Count > 0)
                            {
                                foreach (DataRow dr1 in dsresult.Tables[3].Rows)
                                {
                                    // Ids are compared as integers. Images whose FestivalId
                                    // matches no festival row are left out of the response.
                                    if (Convert.ToInt32(dr["FestivalId"]) == Convert.ToInt32(dr1["FestivalId"]))
                                    {

                                        objFestivalImagesList.Add(new FestivalImageBO()
                                        {
                                            Id = Convert.ToInt32(dr1["Id"]),
                                            FestivalId = Convert.ToInt32(dr1["FestivalId"]),
                                            FestivalImage = Convert.ToString(dr1["FestivalImage"]),
                                            FileType = Convert.ToString(dr1["FileType"]),
                                            CreatedBy = Convert.ToInt32(dr1["CreatedBy"]),
                                            ProfileId = Convert.ToInt32(dr1["ProfileId"]),
                                            AppAccessId = Convert.ToString(dr1["AppAccessId"]),
                                            Name = Convert.ToString(dr1["Name"]),
                                            Designation = Convert.ToString(dr1["Designation"]),
                                            Institution = Convert.ToString(dr1["Institution"]),
                                            PhotoPath = Convert.ToString(dr1["Photo"])
                                        });

                                    }

                                }

                            }
                            objFestivalBOList.Add(new FestivalBO()
                            {
                                FestivalId = Convert.ToInt32(dr["FestivalId"]),
                                FestivalName = Convert.ToString(dr["FestivalName"]),
                                FestivalDate = Convert.ToString(dr["FestivalDate"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                MonthName = Convert.ToString(dr["MName"]),
                                FestivalImagesList = objFestivalImagesList
                            });
                        }
                    }
                    // Sub-category images from set 4, with the ten columns CategoryId through
                    // UploadType.
                    if (dsresult.Tables[4].Rows.Count > 0)
                    {

                        foreach (DataRow dr in dsresult.Tables[4].Rows)
                        {

                            objSubCategoryMasterBOList.Add(new SubCategoryMasterBO()
                            {
                                CategoryId = Convert.ToString(dr["CategoryId"]),
                                CategoryName = Convert.ToString(dr["CategoryName"]),
                                CategoryLogo = Convert.ToString(dr["CategoryLogo"]),
                                SubCategoryId = Convert.ToInt32(dr["SubCategoryId"]),
                                SubCategoryName = Convert.ToString(dr["SubCategoryName"]),
                                Id = Convert.ToInt32(dr["Id"]),
                                FestivalImage = Convert.ToString(dr["FestivalImage"]),
                                FileType = Convert.ToString(dr["FileType"]),
                                ImgLanguage = Convert.ToString(dr["ImgLanguage"]),
                                UploadType = Convert.ToString(dr["UploadType"]),

                            });
                        }
                        objresponse.responseCode = "0"; objresponse.responseMessage = outrmsg; objresponse.RecordCount = 0;
                    }
                    // RamRamJi images from set 5 use the same eight columns as the first method's
                    // set 5. SubCategoryId and SubCategoryName are not read for these rows.
                    if (dsresult.Tables[5].Rows.Count > 0)
                    {

                        foreach (DataRow dr in dsresult.Tables[5].Rows)
                        {

                            objRamRamJiCategoryImageBoList.Add(new SubCategoryMasterBO()
                            {
                                CategoryId = Convert.ToString(dr["CategoryId"]),
                                CategoryName = Convert.ToString(dr["CategoryName"]),
                                CategoryLogo = Convert.ToString(dr["CategoryLogo"]),
                                Id = Convert.ToInt32(dr["Id"]),
                                FestivalImage = Convert.ToString(dr["FestivalImage"]),
                                FileType = Convert.ToString(dr["FileType"]),
                                ImgLanguage = Convert.ToString(dr["ImgLanguage"]),
                                UploadType = Convert.ToString(dr["UploadType"]),

                            });
                        }
                        objresponse.responseCode = "0"; objresponse.responseMessage = outrmsg; objresponse.RecordCount = 0;
                    }
                    // Five lists go into the single dashboard object; trending images are not
                    // among them.
                    objGreetingDashboardBOList.Add(new GreetingDashboardBO
                    {
                        ThoughtImageList = objThoughtImageBOList,
                        ThoughtCategoryList = objThoughtCategoryBOList,
                        FestivalList = objFestivalBOList,
                        SubCategoryImageList = objSubCategoryMasterBOList,
                        RamRamJiCategoryImageList = objRamRamJiCategoryImageBoList,

                    });
                    objresponse.responseObject = objGreetingDashboardBOList;
                    // These final writes set the returned code and message from the procedure, and
                    // RecordCount to the number of set-0 rows.
                    objresponse.responseCode = outrcode; objresponse.RecordCount = dsresult.Tables[0].Rows.Count; objresponse.responseMessage = outrmsg;
                }
            }
            catch (Exception ex)
            {
                // Any exception returns code "0", count 0 and its message; responseObject is not
                // assigned on this path.
                objresponse.responseCode = "0"; objresponse.RecordCount = 0; objresponse.responseMessage = ex.Message;
            }
            return objresponse;
        }
    }
}
