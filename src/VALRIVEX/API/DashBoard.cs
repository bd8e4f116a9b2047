/*
 * Turns stored-procedure results into dashboard, menu, counter, news and fee-chart responses for a
 * school application. Every public method follows one path: read the connection string from the
 * Hashtable kept in application state under "Setting", build SpParameters with its inputs plus the
 * @Rcode and @Rmessage outputs, run one stored procedure through CommandExecutor.ExecuteDataSet
 * into a new DataSet, then copy rows, mostly by column name, into BO objects wrapped with the
 * returned code and message. Each method keeps its results in locals, so calls are independent and
 * need no set order. Any exception inside a method is caught and becomes a response with code "0"
 * and the exception text as its message.
 */
using BusinessLayer.VALRIVEX.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web;

namespace BusinessLayer.VALRIVEX.API
{
    /// <summary>
    /// Stateless gateway between callers and the database: each method takes a BO request object,
    /// reads only the fields its procedure needs, and returns a freshly built response object. The
    /// private list properties declared in the class are shadowed by same-named locals inside the
    /// methods, so nothing a method reads or writes survives between calls.
    /// </summary>
    public class Dashboard
    {
        /// <summary>
        /// Public, but not filled by the save or message calls, which build and return their own
        /// list.
        /// </summary>
        public List<NewsMsgList> objNewsMsgList = new List<NewsMsgList>();
        #region Public Properties  
        /// <summary>
        /// Backing field for the shared instance; it stays null until _getInstance is first read.
        /// </summary>
        private static Dashboard dashboard;
        /// <summary>
        /// Creates the instance on first read and hands back the same object afterwards. Because
        /// the methods work only on locals, sharing one instance across requests carries no data
        /// from one call into the next.
        /// </summary>
        public static Dashboard _getInstance
        {
            get
            {
                // Only the first read reaches the constructor; every later read skips straight to
                // the return.
                if (dashboard == null)
                {
                    dashboard = new Dashboard();
                }
                return dashboard;
            }
        }
        #endregion 
        #region Private Properties
        /// <summary>
        /// Not filled by the dashboard calls, which build and return their own list on each call.
        /// </summary>
        private List<BO.Dashboard> objDashboardList { get; set; }
        /// <summary>
        /// Shadowed by the local objExamList inside each dashboard method, so the lists built there
        /// never reach this property.
        /// </summary>
        private List<BO.Exam> objExamList { get; set; }
        /// <summary>
        /// Shadowed in the same way by the local objExamExpiredList in each dashboard method.
        /// </summary>
        private List<BO.Exam> objExamExpiredList { get; set; }

        #endregion
        /// <summary>
        /// Builds the school-level admin dashboard from SP_BindAdminDashboard, keyed only by
        /// objDashboard.SchoolId. The procedure is expected to return three result sets: counts
        /// (table 0), exams awaiting approval (table 1) and expired exams (table 2). The two exam
        /// lists are filled first and then attached to every counts row, so the result is a list of
        /// BO.Dashboard objects that all point at the same two exam lists.
        /// </summary>
        public ResponseDashboard BindAdminDashboard(BO.Dashboard objDashboard)
        {
            ResponseDashboard response = new ResponseDashboard();
            try
            {
                // The application-state entry "Setting" must hold a Hashtable with a
                // "ConnectionString" string; if the entry is missing, the cast or indexer throws
                // and the catch returns code "0".
                var settings = (Hashtable)HttpContext.Current.Application["Setting"];
                // A new executor per call, bound to the connection string just read; nothing is
                // cached between calls.
                var utility = new CommandExecutor((string)settings["ConnectionString"], true);
                DataSet objDs = new DataSet();
                // Names given to the result tables in order; the code below still reads tables by
                // index, so the procedure's result order is what decides which list each table
                // fills.
                string[] tableNames = { "Dashboard", "Approval", "Expired Exam" };
                var prms = new SpParameters(RdbmsType.SqlServer);
                // The school id is the only filter; a default of 0 goes to the procedure
                // unchanged.
                prms.Add("@SchoolId", DbType.Int32, objDashboard.SchoolId, ParameterDirection.Input);
                // Output slots filled by the procedure: @Rcode as a short status and @Rmessage as
                // text. Their initial values only seed the parameters.
                prms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                prms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Fills objDs in place; the output parameters hold their values only after this
                // call returns.
                utility.ExecuteDataSet(CommandType.StoredProcedure, "SP_BindAdminDashboard", objDs, tableNames, prms);
                // Convert.ToString turns a null or DBNull output into an empty string, so
                // responseCode is never null, just possibly empty.
                String responseCode = Convert.ToString(prms.GetOutputParamValue("@Rcode"));
                String responseMessage = Convert.ToString(prms.GetOutputParamValue("@Rmessage"));
                List<BO.Dashboard> objDashboardList = new List<BO.Dashboard>();
                List<BO.Exam> objExamList = new List<BO.Exam>();
                List<BO.Exam> objExamExpiredList = new List<BO.Exam>();
                // objDs is never null here because it was created above, so the test that matters
                // is whether the procedure returned any table. With zero tables the method returns
                // an empty list and the procedure's code and message.
                if (objDs != null && objDs.Tables.Count > 0)
                {
                    // Tables[2] is indexed without checking Tables.Count, so a result with one or
                    // two tables throws and ends in the catch with code "0". Expired and approval
                    // exams are read before the counts table on purpose: the counts rows below
                    // need both lists already complete.
                    if (objDs.Tables[2] != null)
                    {
                        foreach (DataRow row in objDs.Tables[2].Rows)
                        {
                            // Convert.ToInt32 and Convert.ToDateTime throw on DBNull, so ExamId,
                            // IsActive and both exam dates must be non-null in every row; the
                            // string columns turn DBNull into "". Dates come back as
                            // day-month-year text, so a day of 5 and a month of 3 become "05-03-"
                            // followed by the four-digit year.
                            objExamExpiredList.Add(new BO.Exam
                            {
                                ExamId = Convert.ToInt32(row["ExamId"]),
                                ExamName = Convert.ToString(row["ExamName"]),
                                ExamCode = Convert.ToString(row["ExamCode"]),
                                ExamStatus = Convert.ToString(row["ExamStatus"]),
                                ClassName = Convert.ToString(row["ClassMasterName"]),
                                SubjectName = Convert.ToString(row["SubjectName"]),
                                IsActive = Convert.ToInt32(row["IsActive"]),
                                StartDate = Convert.ToDateTime(row["ExamStartDate"]).ToString("dd-MM-yyyy"),
                                EndDate = Convert.ToDateTime(row["ExamEndDate"]).ToString("dd-MM-yyyy"),
                                StartTime = Convert.ToString(row["ExamStartTime"]),
                                EndTime = Convert.ToString(row["ExamEndTime"]),
                                Description = Convert.ToString(row["Description"])
                            });
                        }
                    }
                    // Table 1 holds exams awaiting approval; these rows carry a FinalizeRemarks
                    // column that the expired-exam rows do not read.
                    if (objDs.Tables[1] != null)
                    {
                        foreach (DataRow row in objDs.Tables[1].Rows)
                        {
                            // Same mapping as the expired list plus FinalizeRemarks, which
                            // Convert.ToString leaves as "" when the column is DBNull.
                            objExamList.Add(new BO.Exam
                            {
                                ExamId = Convert.ToInt32(row["ExamId"]),
                                ExamName = Convert.ToString(row["ExamName"]),
                                ExamCode = Convert.ToString(row["ExamCode"]),
                                ExamStatus = Convert.ToString(row["ExamStatus"]),
                                ClassName = Convert.ToString(row["ClassMasterName"]),
                                SubjectName = Convert.ToString(row["SubjectName"]),
                                IsActive = Convert.ToInt32(row["IsActive"]),
                                StartDate = Convert.ToDateTime(row["ExamStartDate"]).ToString("dd-MM-yyyy"),
                                EndDate = Convert.ToDateTime(row["ExamEndDate"]).ToString("dd-MM-yyyy"),
                                StartTime = Convert.ToString(row["ExamStartTime"]),
                                EndTime = Convert.ToString(row["ExamEndTime"]),
                                Description = Convert.ToString(row["Description"]),
                                FinalizeRemarks = Convert.ToString(row["FinalizeRemarks"])
                            });
                        }
                    }
                    // Table 0 normally carries the summary counts; each of its rows becomes one
                    // BO.Dashboard. If it has no rows, the exam lists read above are not returned
                    // at all.
                    if (objDs.Tables[0] != null)
                    {
                        foreach (DataRow row in objDs.Tables[0].Rows)
                        {
                            // ExamApprovalList and ExamExpiredList are the same list objects for
                            // every row, so changing one dashboard's list changes them all.
                            // ExamCount and StudentCount throw on DBNull.
                            objDashboardList.Add(new BO.Dashboard
                            {
                                ExamCount = Convert.ToInt32(row["ExamCount"]),
                                StudentCount = Convert.ToInt32(row["StudentCount"]),
                                ExamApprovalList = objExamList,
                                ExamExpiredList = objExamExpiredList
                            });
                        }
                    }
                }
                // Carries the procedure's own code and message through unchanged; the list is
                // empty, never null, on this path.
                ResponseDashboard res = new ResponseDashboard();
                {
                    res.responseCode = responseCode;
                    res.responseMessage = responseMessage;
                    res.responseObject = objDashboardList;
                }
                return res;
            }
            catch (Exception ex)
            {
                var errorTrace = new System.Diagnostics.StackTrace();
                ResponseDashboard res = new ResponseDashboard();
                {
                    // "0" marks the catch path; responseObject is null here, unlike the success
                    // path, which always returns a list.
                    res.responseCode = "0";
                    res.responseMessage = ex.Message;
                    res.responseObject = null;
                }
                return res;
            }
        }

        /// <summary>
        /// Branch-level copy of BindAdminDashboard: the same three result sets and the same
        /// mapping, but keyed by objDashboard.BranchId and run against SP_BindBranchAdminDashboard.
        /// A change to the row mapping has to be made in both methods, and in BindHODDashboard, to
        /// keep the three responses in the same shape.
        /// </summary>
        public ResponseDashboard BindBranchAdminDashboard(BO.Dashboard objDashboard)
        {
            ResponseDashboard response = new ResponseDashboard();
            try
            {
                var settings = (Hashtable)HttpContext.Current.Application["Setting"];
                var utility = new CommandExecutor((string)settings["ConnectionString"], true);
                DataSet objDs = new DataSet();
                string[] tableNames = { "Dashboard", "Approval", "Expired Exam" };
                var prms = new SpParameters(RdbmsType.SqlServer);
                // Only the branch id is sent; SchoolId on the request object is ignored by this
                // method.
                prms.Add("@BranchId", DbType.Int32, objDashboard.BranchId, ParameterDirection.Input);
                prms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                prms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Expects the same three tables in the same order as the admin procedure: counts,
                // approvals, expired exams.
                utility.ExecuteDataSet(CommandType.StoredProcedure, "SP_BindBranchAdminDashboard", objDs, tableNames, prms);
                String responseCode = Convert.ToString(prms.GetOutputParamValue("@Rcode"));
                String responseMessage = Convert.ToString(prms.GetOutputParamValue("@Rmessage"));
                List<BO.Dashboard> objDashboardList = new List<BO.Dashboard>();
                List<BO.Exam> objExamList = new List<BO.Exam>();
                List<BO.Exam> objExamExpiredList = new List<BO.Exam>();
                if (objDs != null && objDs.Tables.Count > 0)
                {
                    // Indexed without a count check, so fewer than three tables throws into the
                    // catch.
                    if (objDs.Tables[2] != null)
                    {
                        foreach (DataRow row in objDs.Tables[2].Rows)
                        {
                            objExamExpiredList.Add(new BO.Exam
                            {
                                ExamId = Convert.ToInt32(row["ExamId"]),
                                ExamName = Convert.ToString(row["ExamName"]),
                                ExamCode = Convert.ToString(row["ExamCode"]),
                                ExamStatus = Convert.ToString(row["ExamStatus"]),
                                ClassName = Convert.ToString(row["ClassMasterName"]),
                                SubjectName = Convert.ToString(row["SubjectName"]),
                                IsActive = Convert.ToInt32(row["IsActive"]),
                                StartDate = Convert.ToDateTime(row["ExamStartDate"]).ToString("dd-MM-yyyy"),
                                EndDate = Convert.ToDateTime(row["ExamEndDate"]).ToString("dd-MM-yyyy"),
                                StartTime = Convert.ToString(row["ExamStartTime"]),
                                EndTime = Convert.ToString(row["ExamEndTime"]),
                                Description = Convert.ToString(row["Description"])
                            });
                        }
                    }
                    if (objDs.Tables[1] != null)
                    {
                        foreach (DataRow row in objDs.Tables[1].Rows)
                        {
                            objExamList.Add(new BO.Exam
                            {
                                ExamId = Convert.ToInt32(row["ExamId"]),
                                ExamName = Convert.ToString(row["ExamName"]),
                                ExamCode = Convert.ToString(row["ExamCode"]),
                                ExamStatus = Convert.ToString(row["ExamStatus"]),
                                ClassName = Convert.ToString(row["ClassMasterName"]),
                                SubjectName = Convert.ToString(row["SubjectName"]),
                                IsActive = Convert.ToInt32(row["IsActive"]),
                                StartDate = Convert.ToDateTime(row["ExamStartDate"]).ToString("dd-MM-yyyy"),
                                EndDate = Convert.ToDateTime(row["ExamEndDate"]).ToString("dd-MM-yyyy"),
                                StartTime = Convert.ToString(row["ExamStartTime"]),
                                EndTime = Convert.ToString(row["ExamEndTime"]),
                                Description = Convert.ToString(row["Description"]),
                                FinalizeRemarks = Convert.ToString(row["FinalizeRemarks"])
                            });
                        }
                    }
                    if (objDs.Tables[0] != null)
                    {
                        foreach (DataRow row in objDs.Tables[0].Rows)
                        {
                            // Every dashboard row again shares the same two exam lists built
                            // above.
                            objDashboardList.Add(new BO.Dashboard
                            {
                                ExamCount = Convert.ToInt32(row["ExamCount"]),
                                StudentCount = Convert.ToInt32(row["StudentCount"]),
                                ExamApprovalList = objExamList,
                                ExamExpiredList = objExamExpiredList
                            });
                        }
                    }
                }
                ResponseDashboard res = new ResponseDashboard();
                {
                    res.responseCode = responseCode;
                    res.responseMessage = responseMessage;
                    res.responseObject = objDashboardList;
                }
                return res;
            }
            catch (Exception ex)
            {
                var errorTrace = new System.Diagnostics.StackTrace();
                ResponseDashboard res = new ResponseDashboard();
                {
                    res.responseCode = "0";
                    // On failure the caller sees the exception text as the message and a null
                    // list.
                    res.responseMessage = ex.Message;
                    res.responseObject = null;
                }
                return res;
            }
        }
        /// <summary>
        /// Loads the menu structure for one access type in one school from usp_BindMenu and packs
        /// it into a single container Menu. The procedure must return three tables in order: menu
        /// items, categories and top-menu items. The caller receives a list with one Menu whose
        /// MenuList, CategoryList and TopMenuList hold the rows; the items are not grouped under
        /// their categories here, they only carry CategoryId to link them.
        /// </summary>
        public ResponseMenu BindMenuUserWise(BO.Menu objDashboard)
        {
            ResponseMenu response = new ResponseMenu();
            try
            {
                var settings = (Hashtable)HttpContext.Current.Application["Setting"];
                var utility = new CommandExecutor((string)settings["ConnectionString"], true);
                DataSet objDs = new DataSet();
                // Three table names for menu, category and top menu, read below by index 0, 1 and
                // 2.
                string[] tableNames = { "Menu", "Category", "TopMenu" };
                var prms = new SpParameters(RdbmsType.SqlServer);
                // Both the access type id and the school id filter the menu; the other ids on the
                // request object are not sent.
                prms.Add("@AppAccessTypeID", DbType.Int32, objDashboard.AppaccessTypeId, ParameterDirection.Input);
                prms.Add("@SchoolId", DbType.Int32, objDashboard.SchoolId, ParameterDirection.Input);
                prms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                prms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                utility.ExecuteDataSet(CommandType.StoredProcedure, "usp_BindMenu", objDs, tableNames, prms);
                String responseCode = Convert.ToString(prms.GetOutputParamValue("@Rcode"));
                String responseMessage = Convert.ToString(prms.GetOutputParamValue("@Rmessage"));
                List<Menu> menu = new List<Menu>();
                List<Menu> menuLst = new List<Menu>();
                List<Category> categoryLst = new List<Category>();
                List<Menu> TopMenuLst = new List<Menu>();
                // These exam lists are created but not filled by the menu query.
                List<BO.Exam> objExamList = new List<BO.Exam>();
                List<BO.Exam> objExamExpiredList = new List<BO.Exam>();
                // If the procedure returns no tables, the response holds an empty list rather than
                // a container with empty lists.
                if (objDs != null && objDs.Tables.Count > 0)
                {
                    // Tables 0 to 2 are indexed without checking Tables.Count, so a result with
                    // fewer than three tables throws into the catch.
                    if (objDs.Tables[0] != null)
                    {
                        foreach (DataRow row in objDs.Tables[0].Rows)
                        {
                            // CategoryId throws on DBNull; the URL and icon columns become "" when
                            // null. MenuId is not read from this procedure.
                            menuLst.Add(new Menu
                            {
                                MenuURL = Convert.ToString(row["URL"]),
                                MenuName = Convert.ToString(row["MenuName"]),
                                CategoryId = Convert.ToInt32(row["CategoryId"]),
                                MenuIcon = Convert.ToString(row["MenuIcon"]),
                                MenuAppURL = Convert.ToString(row["AppURL"]),
                                MenuAppIcon = Convert.ToString(row["MenuAppIcon"])
                            });
                        }
                    }
                    // Category rows give the ids that menu items point to through CategoryId.
                    if (objDs.Tables[1] != null)
                    {
                        foreach (DataRow row in objDs.Tables[1].Rows)
                        {
                            categoryLst.Add(new Category
                            {
                                CategoryId = Convert.ToInt32(row["CategoryId"]),
                                CategoryName = Convert.ToString(row["CategoryName"]),
                                CategoryIcon = Convert.ToString(row["CategoryIcon"])
                            });
                        }
                    }
                    // Top-menu rows use exactly the same columns as the main menu rows.
                    if (objDs.Tables[2] != null)
                    {
                        foreach (DataRow row in objDs.Tables[2].Rows)
                        {
                            TopMenuLst.Add(new Menu
                            {
                                MenuURL = Convert.ToString(row["URL"]),
                                MenuName = Convert.ToString(row["MenuName"]),
                                CategoryId = Convert.ToInt32(row["CategoryId"]),
                                MenuIcon = Convert.ToString(row["MenuIcon"]),
                                MenuAppURL = Convert.ToString(row["AppURL"]),
                                MenuAppIcon = Convert.ToString(row["MenuAppIcon"])
                            });
                        }
                    }
                    // One container object wraps the three lists; the response list therefore has
                    // exactly one element whenever any table came back.
                    menu.Add(new Menu
                    {
                        MenuList = menuLst,
                        CategoryList = categoryLst,
                        TopMenuList = TopMenuLst
                    });
                }
                // responseObject is the one-element list built above, or an empty list when no
                // tables came back.
                ResponseMenu res = new ResponseMenu();
                {
                    res.responseCode = responseCode;
                    res.responseMessage = responseMessage;
                    res.responseObject = menu;
                }
                return res;
            }
            catch (Exception ex)
            {
                var errorTrace = new System.Diagnostics.StackTrace();
                ResponseMenu res = new ResponseMenu();
                {
                    // "0" with the exception text; a null responseObject tells the caller no menu
                    // was built.
                    res.responseCode = "0";
                    res.responseMessage = ex.Message;
                    res.responseObject = null;
                }
                return res;
            }
        }

        /// <summary>
        /// Menu loader for the parents app: sends six ids to BindMenuUserWiseOfParentsApp and
        /// expects five result sets, namely menu, category, top menu, advertisements and a
        /// permission table. It returns one container Menu holding the four lists plus
        /// permissionStudentImage, which is read from the first cell of the fifth table.
        /// </summary>
        public ResponseMenu BindMenuUserWiseOfParentsApp(BO.Menu objDashboard)
        {
            ResponseMenu response = new ResponseMenu();
            try
            {
                var settings = (Hashtable)HttpContext.Current.Application["Setting"];
                var utility = new CommandExecutor((string)settings["ConnectionString"], true);
                DataSet objDs = new DataSet();
                // Five names matching table indexes 0 to 4 read below.
                string[] tableNames = { "Menu", "Category", "TopMenu", "Ads List", "Permission List" };
                var prms = new SpParameters(RdbmsType.SqlServer);
                // All six ids are passed as Int32; unset fields go to the procedure as 0.
                prms.Add("@AppAccessTypeID", DbType.Int32, objDashboard.AppaccessTypeId, ParameterDirection.Input);
                prms.Add("@SchoolId", DbType.Int32, objDashboard.SchoolId, ParameterDirection.Input);
                prms.Add("@BranchId", DbType.Int32, objDashboard.BranchId, ParameterDirection.Input);
                prms.Add("@AppAccessId", DbType.Int32, objDashboard.AppaccessId, ParameterDirection.Input);
                prms.Add("@ParentId", DbType.Int32, objDashboard.ParentId, ParameterDirection.Input);
                prms.Add("@StudentId", DbType.Int32, objDashboard.StudentId, ParameterDirection.Input);
                prms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                prms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The bracketed, schema-qualified name is passed as the command text for the
                // stored procedure call.
                utility.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[BindMenuUserWiseOfParentsApp]", objDs, tableNames, prms);
                String responseCode = Convert.ToString(prms.GetOutputParamValue("@Rcode"));
                String responseMessage = Convert.ToString(prms.GetOutputParamValue("@Rmessage"));
                List<Menu> menu = new List<Menu>();
                List<Menu> menuLst = new List<Menu>();
                List<Category> categoryLst = new List<Category>();
                List<Menu> TopMenuLst = new List<Menu>();
                List<AdvertisementList> TopAdsLst = new List<AdvertisementList>();
                List<BO.Exam> objExamList = new List<BO.Exam>();
                List<BO.Exam> objExamExpiredList = new List<BO.Exam>();
                if (objDs != null && objDs.Tables.Count > 0)
                {
                    if (objDs.Tables[0] != null)
                    {
                        foreach (DataRow row in objDs.Tables[0].Rows)
                        {
                            menuLst.Add(new Menu
                            {
                                MenuURL = Convert.ToString(row["URL"]),
                                MenuName = Convert.ToString(row["MenuName"]),
                                CategoryId = Convert.ToInt32(row["CategoryId"]),
                                MenuIcon = Convert.ToString(row["MenuIcon"]),
                                MenuAppURL = Convert.ToString(row["AppURL"]),
                                MenuAppIcon = Convert.ToString(row["MenuAppIcon"])
                            });
                        }
                    }
                    if (objDs.Tables[1] != null)
                    {
                        foreach (DataRow row in objDs.Tables[1].Rows)
                        {
                            categoryLst.Add(new Category
                            {
                                CategoryId = Convert.ToInt32(row["CategoryId"]),
                                CategoryName = Convert.ToString(row["CategoryName"]),
                                CategoryIcon = Convert.ToString(row["CategoryIcon"])
                            });
                        }
                    }
                    if (objDs.Tables[2] != null)
                    {
                        foreach (DataRow row in objDs.Tables[2].Rows)
                        {
                            TopMenuLst.Add(new Menu
                            {
                                MenuURL = Convert.ToString(row["URL"]),
                                MenuName = Convert.ToString(row["MenuName"]),
                                CategoryId = Convert.ToInt32(row["CategoryId"]),
                                MenuIcon = Convert.ToString(row["MenuIcon"]),
                                MenuAppURL = Convert.ToString(row["AppURL"]),
                                MenuAppIcon = Convert.ToString(row["MenuAppIcon"])
                            });
                        }
                    }
                    // Table 3 holds the advertisements; Id and BranchId throw on DBNull, ImagePath
                    // and Url become "".
                    if (objDs.Tables[3] != null)
                    {
                        foreach (DataRow row in objDs.Tables[3].Rows)
                        {
                            // Each advertisement keeps its own BranchId as read from the row,
                            // without a check against the requested branch.
                            TopAdsLst.Add(new AdvertisementList
                            {
                                Id = Convert.ToInt32(row["Id"]),
                                ImagePath = Convert.ToString(row["ImagePath"]),
                                Url = Convert.ToString(row["Url"]),
                                BranchId = Convert.ToInt32(row["BranchId"])
                            });
                        }
                    }
                    // permissionStudentImage comes from Tables[4].Rows[0][0], so the fifth table
                    // must exist and hold at least one row with a non-null first cell; otherwise
                    // the exception ends in the catch and no menu is returned at all.
                    menu.Add(new Menu
                    {
                        permissionStudentImage = Convert.ToInt32(objDs.Tables[4].Rows[0][0]),
                        MenuList = menuLst,
                        CategoryList = categoryLst,
                        TopMenuList = TopMenuLst,
                        TopAdsList = TopAdsLst
                    });
                }
                ResponseMenu res = new ResponseMenu();
                {
                    res.responseCode = responseCode;
                    res.responseMessage = responseMessage;
                    res.responseObject = menu;
                }
                return res;
            }
            catch (Exception ex)
            {
                var errorTrace = new System.Diagnostics.StackTrace();
                ResponseMenu res = new ResponseMenu();
                {
                    res.responseCode = "0";
                    res.responseMessage = ex.Message;
                    res.responseObject = null;
                }
                return res;
            }
        }

        /// <summary>
        /// Same request fields, same five result sets and same mapping as
        /// BindMenuUserWiseOfParentsApp, but run against BindMenuUserWiseOfCalmelia. The two
        /// methods differ only in the procedure name, so a change to the mapping belongs in both.
        /// </summary>
        public ResponseMenu BindMenuUserWiseOfCalmelia(BO.Menu objDashboard)
        {
            ResponseMenu response = new ResponseMenu();
            try
            {
                var settings = (Hashtable)HttpContext.Current.Application["Setting"];
                var utility = new CommandExecutor((string)settings["ConnectionString"], true);
                DataSet objDs = new DataSet();
                string[] tableNames = { "Menu", "Category", "TopMenu", "Ads List", "Permission List" };
                var prms = new SpParameters(RdbmsType.SqlServer);
                prms.Add("@AppAccessTypeID", DbType.Int32, objDashboard.AppaccessTypeId, ParameterDirection.Input);
                prms.Add("@SchoolId", DbType.Int32, objDashboard.SchoolId, ParameterDirection.Input);
                prms.Add("@BranchId", DbType.Int32, objDashboard.BranchId, ParameterDirection.Input);
                prms.Add("@AppAccessId", DbType.Int32, objDashboard.AppaccessId, ParameterDirection.Input);
                prms.Add("@ParentId", DbType.Int32, objDashboard.ParentId, ParameterDirection.Input);
                prms.Add("@StudentId", DbType.Int32, objDashboard.StudentId, ParameterDirection.Input);
                prms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                prms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Only the procedure name differs from the parents-app method; the parameter list
                // is identical.
                utility.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[BindMenuUserWiseOfCalmelia]", objDs, tableNames, prms);
                String responseCode = Convert.ToString(prms.GetOutputParamValue("@Rcode"));
                String responseMessage = Convert.ToString(prms.GetOutputParamValue("@Rmessage"));
                List<Menu> menu = new List<Menu>();
                List<Menu> menuLst = new List<Menu>();
                List<Category> categoryLst = new List<Category>();
                List<Menu> TopMenuLst = new List<Menu>();
                List<AdvertisementList> TopAdsLst = new List<AdvertisementList>();
                List<BO.Exam> objExamList = new List<BO.Exam>();
                List<BO.Exam> objExamExpiredList = new List<BO.Exam>();
                if (objDs != null && objDs.Tables.Count > 0)
                {
                    if (objDs.Tables[0] != null)
                    {
                        foreach (DataRow row in objDs.Tables[0].Rows)
                        {
                            menuLst.Add(new Menu
                            {
                                MenuURL = Convert.ToString(row["URL"]),
                                MenuName = Convert.ToString(row["MenuName"]),
                                CategoryId = Convert.ToInt32(row["CategoryId"]),
                                MenuIcon = Convert.ToString(row["MenuIcon"]),
                                MenuAppURL = Convert.ToString(row["AppURL"]),
                                MenuAppIcon = Convert.ToString(row["MenuAppIcon"])
                            });
                        }
                    }
                    if (objDs.Tables[1] != null)
                    {
                        foreach (DataRow row in objDs.Tables[1].Rows)
                        {
                            categoryLst.Add(new Category
                            {
                                CategoryId = Convert.ToInt32(row["CategoryId"]),
                                CategoryName = Convert.ToString(row["CategoryName"]),
                                CategoryIcon = Convert.ToString(row["CategoryIcon"])
                            });
                        }
                    }
                    if (objDs.Tables[2] != null)
                    {
                        foreach (DataRow row in objDs.Tables[2].Rows)
                        {
                            TopMenuLst.Add(new Menu
                            {
                                MenuURL = Convert.ToString(row["URL"]),
                                MenuName = Convert.ToString(row["MenuName"]),
                                CategoryId = Convert.ToInt32(row["CategoryId"]),
                                MenuIcon = Convert.ToString(row["MenuIcon"]),
                                MenuAppURL = Convert.ToString(row["AppURL"]),
                                MenuAppIcon = Convert.ToString(row["MenuAppIcon"])
                            });
                        }
                    }
                    if (objDs.Tables[3] != null)
                    {
                        foreach (DataRow row in objDs.Tables[3].Rows)
                        {
                            TopAdsLst.Add(new AdvertisementList
                            {
                                Id = Convert.ToInt32(row["Id"]),
                                ImagePath = Convert.ToString(row["ImagePath"]),
                                Url = Convert.ToString(row["Url"]),
                                BranchId = Convert.ToInt32(row["BranchId"])
                            });
                        }
                    }
                    // The fifth table again must hold at least one row, or the whole call falls
                    // into the catch with code "0".
                    menu.Add(new Menu
                    {
                        permissionStudentImage = Convert.ToInt32(objDs.Tables[4].Rows[0][0]),
                        MenuList = menuLst,
                        CategoryList = categoryLst,
                        TopMenuList = TopMenuLst,
                        TopAdsList = TopAdsLst
                    });
                }
                ResponseMenu res = new ResponseMenu();
                {
                    res.responseCode = responseCode;
                    res.responseMessage = responseMessage;
                    res.responseObject = menu;
                }
                return res;
            }
            catch (Exception ex)
            {
                var errorTrace = new System.Diagnostics.StackTrace();
                ResponseMenu res = new ResponseMenu();
                {
                    res.responseCode = "0";
                    res.responseMessage = ex.Message;
                    res.responseObject = null;
                }
                return res;
            }
        }
        /// <summary>
        /// Returns only the menu items assigned to an access type in a school, from
        /// BindOnlyAssignedMenus, with MenuId included. Unlike the other menu loaders it reads a
        /// single table and fills only MenuList in the container.
        /// </summary>
        public ResponseMenu BindOnlyAssignedMenu(BO.Menu objDashboard)
        {
            ResponseMenu response = new ResponseMenu();
            try
            {
                var settings = (Hashtable)HttpContext.Current.Application["Setting"];
                var utility = new CommandExecutor((string)settings["ConnectionString"], true);
                DataSet objDs = new DataSet();
                // One table name; only Tables[0] is read.
                string[] tableNames = { "Menu" };
                var prms = new SpParameters(RdbmsType.SqlServer);
                prms.Add("@AppAccessTypeID", DbType.Int32, objDashboard.AppaccessTypeId, ParameterDirection.Input);
                prms.Add("@SchoolId", DbType.Int32, objDashboard.SchoolId, ParameterDirection.Input);
                prms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                prms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                utility.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[BindOnlyAssignedMenus]", objDs, tableNames, prms);
                String responseCode = Convert.ToString(prms.GetOutputParamValue("@Rcode"));
                String responseMessage = Convert.ToString(prms.GetOutputParamValue("@Rmessage"));
                List<Menu> menu = new List<Menu>();
                List<Menu> menuLst = new List<Menu>();
                if (objDs != null && objDs.Tables.Count > 0)
                {
                    if (objDs.Tables[0] != null)
                    {
                        foreach (DataRow row in objDs.Tables[0].Rows)
                        {
                            // MenuId is read here so callers can tell assigned items apart; MenuId
                            // and CategoryId throw on DBNull.
                            menuLst.Add(new Menu
                            {
                                MenuId = Convert.ToInt32(row["MenuId"]),
                                MenuURL = Convert.ToString(row["URL"]),
                                MenuName = Convert.ToString(row["MenuName"]),
                                CategoryId = Convert.ToInt32(row["CategoryId"]),
                                MenuIcon = Convert.ToString(row["MenuIcon"]),
                                MenuAppURL = Convert.ToString(row["AppURL"]),
                                MenuAppIcon = Convert.ToString(row["MenuAppIcon"])
                            });
                        }
                    }
                    // The container holds only MenuList; CategoryList and TopMenuList stay at
                    // whatever BO.Menu gives them by default.
                    menu.Add(new Menu
                    {
                        MenuList = menuLst
                    });
                }
                // Fills the response object created at the top of the method instead of a new one.
                response.responseCode = responseCode;
                response.responseMessage = responseMessage;
                response.responseObject = menu;
                return response;
            }
            catch (Exception ex)
            {
                var errorTrace = new System.Diagnostics.StackTrace();
                // Replaces the response with a fresh object so that nothing assigned before the
                // failure leaks into the error result.
                response = new ResponseMenu();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }
        }

        /// <summary>
        /// Loads menu items and categories for one staff member from usp_BindMenuStaffWise, with an
        /// Action string passed through to the procedure. The result is a one-element list holding
        /// a container Menu with MenuList and CategoryList, and each item carries its MenuId.
        /// </summary>
        public ResponseMenu BindMenuStaffWise(BO.Menu objDashboard)
        {
            ResponseMenu response = new ResponseMenu();
            try
            {
                var settings = (Hashtable)HttpContext.Current.Application["Setting"];
                var utility = new CommandExecutor((string)settings["ConnectionString"], true);
                DataSet objDs = new DataSet();
                string[] tableNames = { "Menu", "Category" };
                var prms = new SpParameters(RdbmsType.SqlServer);
                // The staff id, the action text and the school id are the filters; the action
                // string is sent as given, without changing its case.
                prms.Add("@StaffId", DbType.Int32, objDashboard.StaffId, ParameterDirection.Input);
                prms.Add("@Action", DbType.String, objDashboard.Action, ParameterDirection.Input);
                prms.Add("@SchoolId", DbType.Int32, objDashboard.SchoolId, ParameterDirection.Input);
                prms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                prms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Expects two result sets in order: menu items, then categories.
                utility.ExecuteDataSet(CommandType.StoredProcedure, "usp_BindMenuStaffWise", objDs, tableNames, prms);
                String responseCode = Convert.ToString(prms.GetOutputParamValue("@Rcode"));
                String responseMessage = Convert.ToString(prms.GetOutputParamValue("@Rmessage"));
                List<Menu> menu = new List<Menu>();
                List<Menu> menuLst = new List<Menu>();
                List<Category> categoryLst = new List<Category>();
                List<BO.Exam> objExamList = new List<BO.Exam>();
                List<BO.Exam> objExamExpiredList = new List<BO.Exam>();
                if (objDs != null && objDs.Tables.Count > 0)
                {
                    if (objDs.Tables[0] != null)
                    {
                        foreach (DataRow row in objDs.Tables[0].Rows)
                        {
                            // MenuId, MenuName, URL and icons for each item; MenuId and CategoryId
                            // throw on DBNull.
                            menuLst.Add(new Menu
                            {
                                MenuURL = Convert.ToString(row["URL"]),
                                MenuId = Convert.ToInt32(row["MenuId"]),
                                MenuName = Convert.ToString(row["MenuName"]),
                                CategoryId = Convert.ToInt32(row["CategoryId"]),
                                MenuIcon = Convert.ToString(row["MenuIcon"]),
                                MenuAppURL = Convert.ToString(row["AppURL"]),
                                MenuAppIcon = Convert.ToString(row["MenuAppIcon"])
                            });
                        }
                    }
                    if (objDs.Tables[1] != null)
                    {
                        foreach (DataRow row in objDs.Tables[1].Rows)
                        {
                            categoryLst.Add(new Category
                            {
                                CategoryId = Convert.ToInt32(row["CategoryId"]),
                                CategoryName = Convert.ToString(row["CategoryName"]),
                                CategoryIcon = Convert.ToString(row["CategoryIcon"])
                            });
                        }
                    }
                    // No top-menu list here, only items and categories.
                    menu.Add(new Menu
                    {
                        MenuList = menuLst,
                        CategoryList = categoryLst
                    });
                }
                ResponseMenu res = new ResponseMenu();
                {
                    res.responseCode = responseCode;
                    res.responseMessage = responseMessage;
                    res.responseObject = menu;
                }
                return res;
            }
            catch (Exception ex)
            {
                var errorTrace = new System.Diagnostics.StackTrace();
                ResponseMenu res = new ResponseMenu();
                {
                    res.responseCode = "0";
                    res.responseMessage = ex.Message;
                    res.responseObject = null;
                }
                return res;
            }
        }



        /// <summary>
        /// Returns module progress rows for one student from usp_BindModuleStatus, optionally
        /// limited to a date range. Dates arrive as day-month-year text and are reformatted to
        /// year-month-day text before they are sent; an empty date is sent as an empty string,
        /// which leaves it to the procedure to treat as no limit.
        /// </summary>
        public ResponseDashboard BindStudentDashboard(BO.Dashboard dashboard)
        {
            try
            {
                var settings = (Hashtable)HttpContext.Current.Application["Setting"];
                var utility = new CommandExecutor((string)settings["ConnectionString"], true);
                DataSet objDs = new DataSet();
                // One table name; the rows are read only if exactly one table comes back.
                string[] tableNames = { "ExamMaster" };
                var prms = new SpParameters(RdbmsType.SqlServer);
                prms.Add("@StudentID", DbType.Int32, dashboard.StudentId, ParameterDirection.Input);

                // Convert and add @fromdate
                if (!string.IsNullOrEmpty(dashboard.FromDate))
                {
                    // ParseExact with the invariant culture accepts only the exact "dd-MM-yyyy"
                    // shape; any other text throws FormatException, which ends in the catch with
                    // code "0".
                    DateTime fromDate = DateTime.ParseExact(dashboard.FromDate, "dd-MM-yyyy",
                                            System.Globalization.CultureInfo.InvariantCulture);
                    // Sent as a string, not as a date type, so the procedure receives "yyyy-MM-dd"
                    // text; day 05 and month 03 of a year become that year followed by "-03-05".
                    prms.Add("@fromdate", DbType.String, fromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    // A missing from-date is sent as an empty string rather than as DBNull.
                    prms.Add("@fromdate", DbType.String, "", ParameterDirection.Input);
                }

                // Convert and add @todate
                if (!string.IsNullOrEmpty(dashboard.ToDate))
                {
                    // Same strict parsing rule as the from-date.
                    DateTime toDate = DateTime.ParseExact(dashboard.ToDate, "dd-MM-yyyy",
                                          System.Globalization.CultureInfo.InvariantCulture);
                    prms.Add("@todate", DbType.String, toDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    prms.Add("@todate", DbType.String, "", ParameterDirection.Input);
                }

                // Outputs are added after all inputs, after the two date parameters.
                prms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                prms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Runs the procedure that returns the module status rows for the student.
                utility.ExecuteDataSet(CommandType.StoredProcedure, "usp_BindModuleStatus", objDs, tableNames, prms);

                String responseCode = Convert.ToString(prms.GetOutputParamValue("@Rcode"));
                String responseMessage = Convert.ToString(prms.GetOutputParamValue("@Rmessage"));
                List<BO.Dashboard> objDashboardList = new List<BO.Dashboard>();
                // Requires exactly one table; zero tables or more than one leave the list empty,
                // while the procedure's code and message are still returned.
                if (objDs != null && objDs.Tables.Count == 1)
                {
                    foreach (DataRow row in objDs.Tables[0].Rows)
                    {
                        // TotalCount, TotalAttempted and Skipped throw on DBNull; ExamStartDate
                        // and ExamStartTime stay as the text Convert.ToString produces, without
                        // reformatting.
                        objDashboardList.Add(new BO.Dashboard
                        {
                            ExamName = Convert.ToString(row["ExamName"]),
                            ModuleTitle = Convert.ToString(row["ModuleTitle"]),
                            TotalCount = Convert.ToInt32(row["TotalCount"]),
                            TotalAttempted = Convert.ToInt32(row["TotalAttempted"]),
                            Skipped = Convert.ToInt32(row["Skipped"]),
                            ModuleStatus = Convert.ToString(row["ModuleStatus"]),
                            ExamStartDate = Convert.ToString(row["ExamStartDate"]),
                            ExamStartTime = Convert.ToString(row["ExamStartTime"]),
                            SubjectName = Convert.ToString(row["SubjectName"])
                        });
                    }
                }
                ResponseDashboard res = new ResponseDashboard();
                {
                    res.responseCode = responseCode;
                    res.responseMessage = responseMessage;
                    res.responseObject = objDashboardList;
                }
                return res;
            }
            catch (Exception ex)
            {
                var errorTrace = new System.Diagnostics.StackTrace();
                ResponseDashboard res = new ResponseDashboard();
                {
                    res.responseCode = "0";
                    res.responseMessage = ex.Message;
                    res.responseObject = null;
                }
                return res;
            }
        }
        /// <summary>
        /// HOD version of the admin dashboard: sends StaffId to SP_BindHODDashboard and maps the
        /// same three result sets (counts, approvals, expired exams) the same way, with the exam
        /// lists shared by every counts row.
        /// </summary>
        public ResponseDashboard BindHODDashboard(BO.Dashboard dashboard)
        {
            try
            {
                var settings = (Hashtable)HttpContext.Current.Application["Setting"];
                var utility = new CommandExecutor((string)settings["ConnectionString"], true);
                DataSet objDs = new DataSet();
                string[] tableNames = { "Dashboard", "Approval", "Expired Exam" };
                var prms = new SpParameters(RdbmsType.SqlServer);
                // The staff id is the only filter for this dashboard.
                prms.Add("@StaffId", DbType.Int32, dashboard.StaffId, ParameterDirection.Input);
                prms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                prms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                utility.ExecuteDataSet(CommandType.StoredProcedure, "SP_BindHODDashboard", objDs, tableNames, prms);
                String responseCode = Convert.ToString(prms.GetOutputParamValue("@Rcode"));
                String responseMessage = Convert.ToString(prms.GetOutputParamValue("@Rmessage"));
                List<BO.Dashboard> objDashboardList = new List<BO.Dashboard>();
                // Replaces the list created on the previous line with another empty one; the
                // result is the same empty list.
                objDashboardList = new List<BO.Dashboard>();
                List<BO.Exam> objExamList = new List<BO.Exam>();
                List<BO.Exam> objExamExpiredList = new List<BO.Exam>();
                if (objDs != null && objDs.Tables.Count > 0)
                {
                    // As in the admin method, tables 2 and 1 are read before table 0 so the counts
                    // rows can reference complete exam lists.
                    if (objDs.Tables[2] != null)
                    {
                        foreach (DataRow row in objDs.Tables[2].Rows)
                        {
                            objExamExpiredList.Add(new BO.Exam
                            {
                                ExamId = Convert.ToInt32(row["ExamId"]),
                                ExamName = Convert.ToString(row["ExamName"]),
                                ExamCode = Convert.ToString(row["ExamCode"]),
                                ExamStatus = Convert.ToString(row["ExamStatus"]),
                                ClassName = Convert.ToString(row["ClassMasterName"]),
                                SubjectName = Convert.ToString(row["SubjectName"]),
                                IsActive = Convert.ToInt32(row["IsActive"]),
                                StartDate = Convert.ToDateTime(row["ExamStartDate"]).ToString("dd-MM-yyyy"),
                                EndDate = Convert.ToDateTime(row["ExamEndDate"]).ToString("dd-MM-yyyy"),
                                StartTime = Convert.ToString(row["ExamStartTime"]),
                                EndTime = Convert.ToString(row["ExamEndTime"]),
                                Description = Convert.ToString(row["Description"])
                            });
                        }
                    }
                    if (objDs.Tables[1] != null)
                    {
                        foreach (DataRow row in objDs.Tables[1].Rows)
                        {
                            objExamList.Add(new BO.Exam
                            {
                                ExamId = Convert.ToInt32(row["ExamId"]),
                                ExamName = Convert.ToString(row["ExamName"]),
                                ExamCode = Convert.ToString(row["ExamCode"]),
                                ExamStatus = Convert.ToString(row["ExamStatus"]),
                                ClassName = Convert.ToString(row["ClassMasterName"]),
                                SubjectName = Convert.ToString(row["SubjectName"]),
                                IsActive = Convert.ToInt32(row["IsActive"]),
                                StartDate = Convert.ToDateTime(row["ExamStartDate"]).ToString("dd-MM-yyyy"),
                                EndDate = Convert.ToDateTime(row["ExamEndDate"]).ToString("dd-MM-yyyy"),
                                StartTime = Convert.ToString(row["ExamStartTime"]),
                                EndTime = Convert.ToString(row["ExamEndTime"]),
                                Description = Convert.ToString(row["Description"]),
                                FinalizeRemarks = Convert.ToString(row["FinalizeRemarks"])
                            });
                        }
                    }
                    if (objDs.Tables[0] != null)
                    {
                        foreach (DataRow row in objDs.Tables[0].Rows)
                        {
                            // Each counts row shares the same approval and expired lists.
                            objDashboardList.Add(new BO.Dashboard
                            {
                                ExamCount = Convert.ToInt32(row["ExamCount"]),
                                StudentCount = Convert.ToInt32(row["StudentCount"]),
                                ExamApprovalList = objExamList,
                                ExamExpiredList = objExamExpiredList
                            });
                        }
                    }
                }
                ResponseDashboard res = new ResponseDashboard();
                {
                    res.responseCode = responseCode;
                    res.responseMessage = responseMessage;
                    res.responseObject = objDashboardList;
                }
                return res;
            }
            catch (Exception ex)
            {
                var errorTrace = new System.Diagnostics.StackTrace();
                ResponseDashboard res = new ResponseDashboard();
                {
                    res.responseCode = "0";
                    res.responseMessage = ex.Message;
                    res.responseObject = null;
                }
                return res;
            }
        }
        /// <summary>
        /// Not filled by the counter methods, which build and return their own list on each call.
        /// </summary>
        private List<DashBoardCountRecord> objDashBoardCountRecord { get; set; }
        /// <summary>
        /// Shadowed by the local of the same name in the counter methods, so it is never assigned.
        /// </summary>
        private List<CircularList> objCircularList { get; set; }
        /// <summary>
        /// Builds the main counter dashboard for a school and branch from DeshboardShowRecord,
        /// which must return four result sets: per-row counters (table 0), circulars (1), a monthly
        /// fee chart (2) and a receipt summary (3). Each table-0 row becomes one
        /// DashBoardCountRecord that merges its own counters with the receipt totals from the first
        /// row of table 3, plus the shared circular and fee-chart lists. Most numeric columns
        /// default to 0 when null.
        /// </summary>
        public ResponseDashBoardCountRecord GetDashBoardCounterRecord(BO.Dashboard dashboard)
        {
            try
            {
                var settings = (Hashtable)HttpContext.Current.Application["Setting"];
                var utility = new CommandExecutor((string)settings["ConnectionString"], true);
                DataSet objDs = new DataSet();
                // The fourth name, "new", labels the receipt-summary table read at index 3.
                string[] tableNames = { "DashboardCounter", "CircularList", "FeeChart", "new" };
                var prms = new SpParameters(RdbmsType.SqlServer);
                // Both the school id and the branch id go to the procedure; neither is checked
                // here.
                prms.Add("@SchoolId", DbType.Int32, dashboard.SchoolId, ParameterDirection.Input);
                prms.Add("@BranchId", DbType.Int32, dashboard.BranchId, ParameterDirection.Input);
                prms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                prms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure name is passed exactly as written; it must match the database name
                // character for character.
                utility.ExecuteDataSet(CommandType.StoredProcedure, "DeshboardShowRecord", objDs, tableNames, prms);
                String responseCode = Convert.ToString(prms.GetOutputParamValue("@Rcode"));
                String responseMessage = Convert.ToString(prms.GetOutputParamValue("@Rmessage"));
                List<DashBoardCountRecord> objDashBoardCountRecord = new List<DashBoardCountRecord>();
                List<CircularList> objCircularList = new List<CircularList>();
                List<FeeChart> objFeeChart = new List<FeeChart>();
                if (objDs != null && objDs.Tables.Count > 0)
                {
                    // Circulars are read first so they can be attached to every counter record; an
                    // empty table 1 leaves the list empty.
                    if (objDs.Tables[1] != null && objDs.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow row in objDs.Tables[1].Rows)
                        {
                            objCircularList.Add(new CircularList
                            {
                                Status = Convert.ToString(row["Status"]),
                                AppAccessDisplayName = Convert.ToString(row["AppAccessDisplayName"]),
                                Message = Convert.ToString(row["Message"]),
                                sendDate = Convert.ToString(row["sendDate"]),
                            });
                        }
                    }
                    // The fee chart is read next for the same reason; Fee throws on DBNull or on a
                    // value that does not fit in Int32.
                    if (objDs.Tables[2] != null && objDs.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow row in objDs.Tables[2].Rows)
                        {
                            // Month is kept as text exactly as the procedure returns it, with no
                            // date parsing.
                            objFeeChart.Add(new FeeChart
                            {
                                Month = Convert.ToString(row["Month"]),
                                Fee = Convert.ToInt32(row["Fee"])
                            });
                        }
                    }
                    // Counter records are built only when table 3 exists and has rows; if it is
                    // empty, the response carries an empty list even when table 0 has rows. Fewer
                    // than four tables throws into the catch.
                    if (objDs.Tables[0] != null && objDs.Tables[3] != null && objDs.Tables[3].Rows.Count > 0)
                    {
                        // One DashBoardCountRecord per table-0 row; a procedure that returns two
                        // counter rows yields two records with the same receipt totals.
                        foreach (DataRow row in objDs.Tables[0].Rows)
                        {
                            // Receipt totals always come from the first row of table 3, are read
                            // again on every pass of the loop, and throw on DBNull because they
                            // have no null guard.
                            int TotalCount = Convert.ToInt32(objDs.Tables[3].Rows[0]["TotalCount"]);
                            int SameDateReceipts = Convert.ToInt32(objDs.Tables[3].Rows[0]["SameDateReceipts"]);
                            int AdvanceDateReceipt = Convert.ToInt32(objDs.Tables[3].Rows[0]["AdvanceDateReceipt"]);
                            int CanceledReceipt = Convert.ToInt32(objDs.Tables[3].Rows[0]["CanceledReceipt"]);
                            int BackDateReceipt = Convert.ToInt32(objDs.Tables[3].Rows[0]["BackDateReceipt"]);
                            int UpdatedReceipt = Convert.ToInt32(objDs.Tables[3].Rows[0]["UpdatedReceipt"]);
                            objDashBoardCountRecord.Add(new DashBoardCountRecord
                            {
                                TotalCount = TotalCount,
                                SameDateReceipts = SameDateReceipts,
                                AdvanceDateReceipt = AdvanceDateReceipt,
                                CanceledReceipt = CanceledReceipt,
                                BackDateReceipt = BackDateReceipt,
                                UpdatedReceipt = UpdatedReceipt,
                                TotalStudent = row["TotalStudent"] == DBNull.Value || row["TotalStudent"] == null ? 0 : Convert.ToInt32(row["TotalStudent"].ToString()),
                                TotalAbsent = row["TotalAbsent"] == DBNull.Value || row["TotalAbsent"] == null ? 0 : Convert.ToInt32(row["TotalAbsent"].ToString()),
                                TotalPresent = row["TotalPresent"] == DBNull.Value || row["TotalPresent"] == null ? 0 : Convert.ToInt32(row["TotalPresent"].ToString()),
                                TotalLeave = row["TotalLeave"] == DBNull.Value || row["TotalLeave"] == null ? 0 : Convert.ToInt32(row["TotalLeave"].ToString()),
                                GameLeave = row["GameLeave"] == DBNull.Value || row["GameLeave"] == null ? 0 : Convert.ToInt32(row["GameLeave"].ToString()),
                                SummerVacation = row["SummerVacation"] == DBNull.Value || row["SummerVacation"] == null ? 0 : Convert.ToInt32(row["SummerVacation"].ToString()),
                                Holiday = row["Holiday"] == DBNull.Value || row["Holiday"] == null ? 0 : Convert.ToInt32(row["Holiday"].ToString()),
                                TotalTeacher = row["TotalTeacher"] == DBNull.Value || row["TotalTeacher"] == null ? 0 : Convert.ToInt32(row["TotalTeacher"].ToString()),
                                StaffTotalAbsent = row["StaffTotalAbsent"] == DBNull.Value || row["StaffTotalAbsent"] == null ? 0 : Convert.ToInt32(row["StaffTotalAbsent"].ToString()),
                                StaffTotalPresent = row["StaffTotalPresent"] == DBNull.Value || row["StaffTotalPresent"] == null ? 0 : Convert.ToInt32(row["StaffTotalPresent"].ToString()),
                                StaffTotalLeave = row["StaffTotalLeave"] == DBNull.Value || row["StaffTotalLeave"] == null ? 0 : Convert.ToInt32(row["StaffTotalLeave"].ToString()),
                                StaffGameLeave = row["StaffGameLeave"] == DBNull.Value || row["StaffGameLeave"] == null ? 0 : Convert.ToInt32(row["StaffGameLeave"].ToString()),
                                StaffSummerVacation = row["StaffSummerVacation"] == DBNull.Value || row["StaffSummerVacation"] == null ? 0 : Convert.ToInt32(row["StaffSummerVacation"].ToString()),
                                StaffHoliday = row["StaffHoliday"] == DBNull.Value || row["StaffHoliday"] == null ? 0 : Convert.ToInt32(row["StaffHoliday"].ToString()),
                                TotalClass = row["TotalClass"] == DBNull.Value || row["TotalClass"] == null ? 0 : Convert.ToInt32(row["TotalClass"].ToString()),
                                TotalTransport = row["TotalTransport"] == DBNull.Value || row["TotalTransport"] == null ? 0 : Convert.ToInt32(row["TotalTransport"].ToString()),
                                TodayEnquiries = row["TodayEnquiries"] == DBNull.Value || row["TodayEnquiries"] == null ? "0" : row["TodayEnquiries"].ToString(),
                                TodayRegistration = row["TodayRegistration"] == DBNull.Value || row["TodayRegistration"] == null ? "0" : row["TodayRegistration"].ToString(),
                                TodayAdmission = row["TodayAdmission"] == DBNull.Value || row["TodayAdmission"] == null ? "0" : row["TodayAdmission"].ToString(),
                                Cheque = row["Cheque"] == DBNull.Value || row["Cheque"] == null ? 0 : Convert.ToDouble(row["Cheque"].ToString()),
                                Cash = row["Cash"] == DBNull.Value || row["Cash"] == null ? 0 : Convert.ToDouble(row["Cash"].ToString()),
                                Online = row["Online"] == DBNull.Value || row["Online"] == null ? 0 : Convert.ToDouble(row["Online"].ToString()),
                                TotalFee = row["TotalFee"] == DBNull.Value || row["TotalFee"] == null ? 0 : Convert.ToDouble(row["TotalFee"].ToString()),
                                Meal = row["Meal"] == DBNull.Value || row["Meal"] == null ? 0 : Convert.ToInt32(row["Meal"].ToString()),
                                Transport = row["Transport"] == DBNull.Value || row["Transport"] == null ? 0 : Convert.ToInt32(row["Transport"].ToString()),
                                Balance = row["Balance"] == DBNull.Value || row["Balance"] == null ? 0 : Convert.ToDouble(row["Balance"].ToString()),
                                Concession = row["Concession"] == DBNull.Value || row["Concession"] == null ? 0 : Convert.ToDouble(row["Concession"].ToString()),
                                ExpenseCheque = row["ExpenseCheque"] == DBNull.Value || row["ExpenseCheque"] == null ? 0 : Convert.ToDouble(row["ExpenseCheque"].ToString()),
                                ExpenseCash = row["ExpenseCash"] == DBNull.Value || row["ExpenseCash"] == null ? 0 : Convert.ToDouble(row["ExpenseCash"].ToString()),
                                ExpenseOnline = row["ExpenseOnline"] == DBNull.Value || row["ExpenseOnline"] == null ? 0 : Convert.ToDouble(row["ExpenseOnline"].ToString()),
                                ExpenseTotal = row["ExpenseTotal"] == DBNull.Value || row["ExpenseTotal"] == null ? 0 : Convert.ToDouble(row["ExpenseTotal"].ToString()),
                                CircularList = objCircularList,
                                FeeChart = objFeeChart,
                                TotalBus = row["TotalBus"] == DBNull.Value || row["TotalBus"] == null ? 0 : Convert.ToInt32(row["TotalBus"].ToString()),
                                TotalDriver = row["TotalDriver"] == DBNull.Value || row["TotalDriver"] == null ? 0 : Convert.ToInt32(row["TotalDriver"].ToString()),
                                TotalComplain = row["TotalComplain"] == DBNull.Value || row["TotalComplain"] == null ? 0 : Convert.ToInt32(row["TotalComplain"].ToString()),
                                TotalBuilding = row["TotalBuilding"] == DBNull.Value || row["TotalBuilding"] == null ? 0 : Convert.ToInt32(row["TotalBuilding"].ToString()),
                                TotalBlock = row["TotalBlock"] == DBNull.Value || row["TotalBlock"] == null ? 0 : Convert.ToInt32(row["TotalBlock"].ToString()),
                                TotalFloor = row["TotalFloor"] == DBNull.Value || row["TotalFloor"] == null ? 0 : Convert.ToInt32(row["TotalFloor"].ToString()),
                                TotalRoom = row["TotalRoom"] == DBNull.Value || row["TotalRoom"] == null ? 0 : Convert.ToInt32(row["TotalRoom"].ToString()),
                                TotalBed = row["TotalBed"] == DBNull.Value || row["TotalBed"] == null ? 0 : Convert.ToInt32(row["TotalBed"].ToString()),
                                TotalUnAssignBed = row["TotalUnAssignBed"] == DBNull.Value || row["TotalUnAssignBed"] == null ? 0 : Convert.ToInt32(row["TotalUnAssignBed"].ToString()),
                                TotalAssignBed = row["TotalAssignBed"] == DBNull.Value || row["TotalAssignBed"] == null ? 0 : Convert.ToInt32(row["TotalAssignBed"].ToString()),
                                TotalHostelStudent = row["TotalHostelStudent"] == DBNull.Value || row["TotalHostelStudent"] == null ? 0 : Convert.ToInt32(row["TotalHostelStudent"].ToString()),
                                NetCheque = row["NetCheque"] == DBNull.Value || row["NetCheque"] == null ? 0 : Convert.ToDouble(row["NetCheque"].ToString()),
                                NetCash = row["NetCash"] == DBNull.Value || row["NetCash"] == null ? 0 : Convert.ToDouble(row["NetCash"].ToString()),
                                NetOnline = row["NetOnline"] == DBNull.Value || row["NetOnline"] == null ? 0 : Convert.ToDouble(row["NetOnline"].ToString()),
                                TotalNetCashOnline = row["TotalNetCashOnline"] == DBNull.Value || row["TotalNetCashOnline"] == null ? 0 : Convert.ToDouble(row["TotalNetCashOnline"].ToString()),
                                OtherIncomeCheque = row["OtherIncomeCheque"] == DBNull.Value || row["OtherIncomeCheque"] == null ? 0 : Convert.ToDouble(row["OtherIncomeCheque"].ToString()),
                                OtherIncomeCash = row["OtherIncomeCash"] == DBNull.Value || row["OtherIncomeCash"] == null ? 0 : Convert.ToDouble(row["OtherIncomeCash"].ToString()),
                                OtherIncomeOnline = row["OtherIncomeOnline"] == DBNull.Value || row["OtherIncomeOnline"] == null ? 0 : Convert.ToDouble(row["OtherIncomeOnline"].ToString()),
                                OtherIncomeTotal = row["OtherIncomeTotal"] == DBNull.Value || row["OtherIncomeTotal"] == null ? 0 : Convert.ToDouble(row["OtherIncomeTotal"].ToString()),
                                DailyVisitorTotal = row["DailyVisitorTotal"] == DBNull.Value || row["DailyVisitorTotal"] == null ? 0 : Convert.ToInt32(row["DailyVisitorTotal"].ToString()),
                                DailyVisitorComplete = row["DailyVisitorComplete"] == DBNull.Value || row["DailyVisitorComplete"] == null ? 0 : Convert.ToInt32(row["DailyVisitorComplete"].ToString()),
                                DailyVisitorIncomplete = row["DailyVisitorIncomplete"] == DBNull.Value || row["DailyVisitorIncomplete"] == null ? 0 : Convert.ToInt32(row["DailyVisitorIncomplete"].ToString()),

                                TodayConcession = row["TodayConcession"] == DBNull.Value || row["TodayConcession"] == null ? 0 : Convert.ToDouble(row["TodayConcession"].ToString()),
                                YesterdayCheque = row["YesterdayCheque"] == DBNull.Value || row["YesterdayCheque"] == null ? 0 : Convert.ToDouble(row["YesterdayCheque"].ToString()),
                                YesterdayCash = row["YesterdayCash"] == DBNull.Value || row["YesterdayCash"] == null ? 0 : Convert.ToDouble(row["YesterdayCash"].ToString()),
                                YesterdayOnline = row["YesterdayOnline"] == DBNull.Value || row["YesterdayOnline"] == null ? 0 : Convert.ToDouble(row["YesterdayOnline"].ToString()),
                                TotalYesterdayCashOnline = row["TotalYesterdayCashOnline"] == DBNull.Value || row["TotalYesterdayCashOnline"] == null ? 0 : Convert.ToDouble(row["TotalYesterdayCashOnline"].ToString())
                            });
                        }
                    }

                }
                // RecordCount is the row count of table 0, not the size of responseObject, so the
                // two can differ when table 3 is empty.
                return new ResponseDashBoardCountRecord
                {
                    RecordCount = objDs.Tables[0].Rows.Count,
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objDashBoardCountRecord
                };

            }
            catch (Exception ex)
            {
                var errorTrace = new System.Diagnostics.StackTrace();
                // On failure RecordCount is 0 and responseObject is null.
                return new ResponseDashBoardCountRecord
                {
                    responseCode = "0",
                    RecordCount = 0,
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// Not filled by the operator dashboard calls, which build and return their own lists.
        /// </summary>
        private List<TodayHomeworkStatus> objTodayHomeworkStatus { get; set; }
        /// <summary>
        /// Shadowed by the local lists in the operator dashboard methods, like the homework
        /// property above it.
        /// </summary>
        private List<TodayAttendanceStatus> objTodayAttendanceStatus { get; set; }
        private List<TodayStudentBirthdayList> objTodayStudentBirthdayList { get; set; }
        private List<TodayStaffBirthdayList> objTodayStaffBirthdayList { get; set; }
        private List<FeeChart> objFeeChart { get; set; }
        /// <summary>
        /// Builds the operator dashboard for one branch from SP_GetOperatorDashBord: homework
        /// status, attendance status, and student and staff birthdays for the day. The four lists
        /// go into one OperatorDashBoard inside a one-element list, and RecordCount adds up the
        /// rows of all four tables.
        /// </summary>
        public ResponseOperatorDashBoard GetOperatorDashBoardRecord(OperatorDashBoard dashboard)
        {
            // Starts as null and is assigned on the success path or in the catch.
            ResponseOperatorDashBoard res = null;
            try
            {
                var settings = (Hashtable)HttpContext.Current.Application["Setting"];
                var utility = new CommandExecutor((string)settings["ConnectionString"], true);
                DataSet objDs = new DataSet();
                // The names are listed homework first, but the code below reads table 1 as
                // homework and table 0 as attendance, so the procedure's result order decides the
                // mapping.
                string[] tableNames = { "HomeworkList", "AttendanceList", "StudentBirthdayList", "StaffBirthdayList" };
                var prms = new SpParameters(RdbmsType.SqlServer);
                prms.Add("@BranchId", DbType.Int32, dashboard.BranchId, ParameterDirection.Input);
                prms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                prms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Only the branch id is sent; the procedure must return four tables.
                utility.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetOperatorDashBord", objDs, tableNames, prms);
                String responseCode = Convert.ToString(prms.GetOutputParamValue("@Rcode"));
                String responseMessage = Convert.ToString(prms.GetOutputParamValue("@Rmessage"));
                List<BO.TodayHomeworkStatus> objTodayHomeworkStatus = new List<BO.TodayHomeworkStatus>();
                List<BO.TodayAttendanceStatus> objTodayAttendanceStatus = new List<BO.TodayAttendanceStatus>();
                List<BO.TodayStudentBirthdayList> objTodayStudentBirthdayList = new List<BO.TodayStudentBirthdayList>();
                List<BO.TodayStaffBirthdayList> objTodayStaffBirthdayList = new List<BO.TodayStaffBirthdayList>();
                if (objDs != null)
                {
                    if (objDs.Tables.Count > 0)
                    {
                        // Table 1 fills the homework status list; the Status, ClassName and
                        // Section columns become "" when null.
                        if (objDs.Tables[1] != null && objDs.Tables[1].Rows.Count > 0)
                        {
                            foreach (DataRow row in objDs.Tables[1].Rows)
                            {
                                objTodayHomeworkStatus.Add(new TodayHomeworkStatus
                                {
                                    Status = Convert.ToString(row["Status"]),
                                    ClassName = Convert.ToString(row["ClassName"]),
                                    Section = Convert.ToString(row["Section"])
                                });
                            }
                        }

                        // Table 0 fills the attendance status list, with the same three columns as
                        // homework.
                        if (objDs.Tables[0] != null && objDs.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in objDs.Tables[0].Rows)
                            {
                                objTodayAttendanceStatus.Add(new TodayAttendanceStatus
                                {
                                    Status = Convert.ToString(row["Status"]),
                                    ClassName = Convert.ToString(row["ClassName"]),
                                    Section = Convert.ToString(row["Section"])
                                });
                            }
                        }
                        // Student birthdays: every field is text, so DOB is passed on as whatever
                        // Convert.ToString gives for the column, with no date formatting.
                        if (objDs.Tables[2] != null && objDs.Tables[2].Rows.Count > 0)
                        {
                            foreach (DataRow row in objDs.Tables[2].Rows)
                            {
                                objTodayStudentBirthdayList.Add(new TodayStudentBirthdayList
                                {
                                    StudentName = Convert.ToString(row["StudentName"]),
                                    FatherName = Convert.ToString(row["FatherName"]),
                                    ImagePath = Convert.ToString(row["ImagePath"]),
                                    Class = Convert.ToString(row["Class"]),
                                    SectionName = Convert.ToString(row["SectionName"]),
                                    DOB = Convert.ToString(row["DOB"]),
                                    AddressLine1 = Convert.ToString(row["AddressLine1"]),
                                    MotherJob = Convert.ToString(row["MotherJob"]),
                                    Gender = Convert.ToString(row["Gender"]),
                                    FrameImage = Convert.ToString(row["FrameImage"])
                                });
                            }
                        }

                        // Staff birthdays use their own, smaller set of columns and carry a
                        // FrameImage value like the student rows.
                        if (objDs.Tables[3] != null && objDs.Tables[3].Rows.Count > 0)
                        {
                            foreach (DataRow row in objDs.Tables[3].Rows)
                            {
                                objTodayStaffBirthdayList.Add(new TodayStaffBirthdayList
                                {
                                    StaffName = Convert.ToString(row["StaffName"]),
                                    DesignationName = Convert.ToString(row["DesignationName"]),
                                    ImagePath = Convert.ToString(row["ImagePath"]),
                                    DOB = Convert.ToString(row["DOB"]),
                                    FrameImage = Convert.ToString(row["FrameImage"])
                                });
                            }
                        }

                    }
                    // Built whenever objDs exists, even when no tables came back; in that case the
                    // four lists are simply empty.
                    List<OperatorDashBoard> Dash = new List<OperatorDashBoard>();
                    Dash.Add(new OperatorDashBoard
                    {
                        TodayHomeworkStatus = objTodayHomeworkStatus,
                        TodayAttendanceStatus = objTodayAttendanceStatus,
                        TodayStudentBirthdayList = objTodayStudentBirthdayList,
                        TodayStaffBirthdayList = objTodayStaffBirthdayList
                    });
                    res = new ResponseOperatorDashBoard();
                    // Reads all four tables by index, so fewer than four throws into the catch.
                    // For example, 3 attendance rows, 5 homework rows, 1 student birthday and 0
                    // staff birthdays give RecordCount 9.
                    int RecordCount = objDs.Tables[0].Rows.Count + objDs.Tables[1].Rows.Count + objDs.Tables[2].Rows.Count + objDs.Tables[3].Rows.Count;
                    res.RecordCount = RecordCount;
                    res.responseCode = responseCode;
                    res.responseMessage = responseMessage;
                    res.responseObject = Dash;
                }
                else
                {
                    res.RecordCount = 0;
                    res.responseCode = responseCode;
                    res.responseMessage = responseMessage;
                    res.responseObject = null;
                }
                return res;
            }
            catch (Exception ex)
            {
                var errorTrace = new System.Diagnostics.StackTrace();
                // A new response is built on failure, with code "0", a zero count and no data.
                res = new ResponseOperatorDashBoard();
                res.responseCode = "0";
                res.RecordCount = 0;
                res.responseMessage = ex.Message;
                res.responseObject = null;
                return res;
            }
        }


        /// <summary>
        /// Same inputs, same four result sets and same mapping as GetOperatorDashBoardRecord, but
        /// run against SP_GetOperatorDashBordV2. The table-index mapping (table 1 to homework,
        /// table 0 to attendance) is repeated here and must change in both methods together.
        /// </summary>
        public ResponseOperatorDashBoard GetOperatorDashBoardRecordV2(OperatorDashBoard dashboard)
        {
            ResponseOperatorDashBoard res = null;
            try
            {
                var settings = (Hashtable)HttpContext.Current.Application["Setting"];
                var utility = new CommandExecutor((string)settings["ConnectionString"], true);
                DataSet objDs = new DataSet();
                string[] tableNames = { "HomeworkList", "AttendanceList", "StudentBirthdayList", "StaffBirthdayList" };
                var prms = new SpParameters(RdbmsType.SqlServer);
                prms.Add("@BranchId", DbType.Int32, dashboard.BranchId, ParameterDirection.Input);
                prms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                prms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Only the procedure name differs from the first operator method.
                utility.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetOperatorDashBordV2", objDs, tableNames, prms);
                String responseCode = Convert.ToString(prms.GetOutputParamValue("@Rcode"));
                String responseMessage = Convert.ToString(prms.GetOutputParamValue("@Rmessage"));
                List<BO.TodayHomeworkStatus> objTodayHomeworkStatus = new List<BO.TodayHomeworkStatus>();
                List<BO.TodayAttendanceStatus> objTodayAttendanceStatus = new List<BO.TodayAttendanceStatus>();
                List<BO.TodayStudentBirthdayList> objTodayStudentBirthdayList = new List<BO.TodayStudentBirthdayList>();
                List<BO.TodayStaffBirthdayList> objTodayStaffBirthdayList = new List<BO.TodayStaffBirthdayList>();
                if (objDs != null)
                {
                    if (objDs.Tables.Count > 0)
                    {
                        if (objDs.Tables[1] != null && objDs.Tables[1].Rows.Count > 0)
                        {
                            foreach (DataRow row in objDs.Tables[1].Rows)
                            {
                                objTodayHomeworkStatus.Add(new TodayHomeworkStatus
                                {
                                    Status = Convert.ToString(row["Status"]),
                                    ClassName = Convert.ToString(row["ClassName"]),
                                    Section = Convert.ToString(row["Section"])
                                });
                            }
                        }

                        if (objDs.Tables[0] != null && objDs.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in objDs.Tables[0].Rows)
                            {
                                objTodayAttendanceStatus.Add(new TodayAttendanceStatus
                                {
                                    Status = Convert.ToString(row["Status"]),
                                    ClassName = Convert.ToString(row["ClassName"]),
                                    Section = Convert.ToString(row["Section"])
                                });
                            }
                        }
                        if (objDs.Tables[2] != null && objDs.Tables[2].Rows.Count > 0)
                        {
                            foreach (DataRow row in objDs.Tables[2].Rows)
                            {
                                objTodayStudentBirthdayList.Add(new TodayStudentBirthdayList
                                {
                                    StudentName = Convert.ToString(row["StudentName"]),
                                    FatherName = Convert.ToString(row["FatherName"]),
                                    ImagePath = Convert.ToString(row["ImagePath"]),
                                    Class = Convert.ToString(row["Class"]),
                                    SectionName = Convert.ToString(row["SectionName"]),
                                    DOB = Convert.ToString(row["DOB"]),
                                    AddressLine1 = Convert.ToString(row["AddressLine1"]),
                                    MotherJob = Convert.ToString(row["MotherJob"]),
                                    Gender = Convert.ToString(row["Gender"]),
                                    FrameImage = Convert.ToString(row["FrameImage"])
                                });
                            }
                        }

                        if (objDs.Tables[3] != null && objDs.Tables[3].Rows.Count > 0)
                        {
                            foreach (DataRow row in objDs.Tables[3].Rows)
                            {
                                objTodayStaffBirthdayList.Add(new TodayStaffBirthdayList
                                {
                                    StaffName = Convert.ToString(row["StaffName"]),
                                    DesignationName = Convert.ToString(row["DesignationName"]),
                                    ImagePath = Convert.ToString(row["ImagePath"]),
                                    DOB = Convert.ToString(row["DOB"]),
                                    FrameImage = Convert.ToString(row["FrameImage"])
                                });
                            }
                        }

                    }
                    List<OperatorDashBoard> Dash = new List<OperatorDashBoard>();
                    Dash.Add(new OperatorDashBoard
                    {
                        TodayHomeworkStatus = objTodayHomeworkStatus,
                        TodayAttendanceStatus = objTodayAttendanceStatus,
                        TodayStudentBirthdayList = objTodayStudentBirthdayList,
                        TodayStaffBirthdayList = objTodayStaffBirthdayList
                    });
                    res = new ResponseOperatorDashBoard();
                    // As before, requires all four tables, and the count is the sum of their rows.
                    int RecordCount = objDs.Tables[0].Rows.Count + objDs.Tables[1].Rows.Count + objDs.Tables[2].Rows.Count + objDs.Tables[3].Rows.Count;
                    res.RecordCount = RecordCount;
                    res.responseCode = responseCode;
                    res.responseMessage = responseMessage;
                    res.responseObject = Dash;
                }
                else
                {
                    res.RecordCount = 0;
                    res.responseCode = responseCode;
                    res.responseMessage = responseMessage;
                    res.responseObject = null;
                }
                return res;
            }
            catch (Exception ex)
            {
                var errorTrace = new System.Diagnostics.StackTrace();
                res = new ResponseOperatorDashBoard();
                res.responseCode = "0";
                res.RecordCount = 0;
                res.responseMessage = ex.Message;
                res.responseObject = null;
                return res;
            }
        }
        /// <summary>
        /// Builds the director's counter dashboard for a school and branch from
        /// BindDirectorDeshboardRecord, which returns three result sets: counters (0), fee chart
        /// (1) and circulars (2). Unlike GetDashBoardCounterRecord it needs no receipt-summary
        /// table and reads extra active, inactive and leaving-student and staff counts, while
        /// leaving the transport, hostel and expense fields unset.
        /// </summary>
        public ResponseDashBoardCountRecord BindDirectorDashboard(BO.Dashboard dashboard)
        {
            try
            {
                var settings = (Hashtable)HttpContext.Current.Application["Setting"];
                var utility = new CommandExecutor((string)settings["ConnectionString"], true);
                DataSet objDs = new DataSet();
                // The table order differs from the main counter method: here the fee chart is
                // index 1 and the circulars index 2.
                string[] tableNames = { "DashboardCounter", "FeeChart", "CircularReport" };
                var prms = new SpParameters(RdbmsType.SqlServer);
                prms.Add("@SchoolId", DbType.Int32, dashboard.SchoolId, ParameterDirection.Input);
                prms.Add("@BranchId", DbType.Int32, dashboard.BranchId, ParameterDirection.Input);
                prms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                prms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Both the school id and the branch id are passed; the procedure decides the
                // scope.
                utility.ExecuteDataSet(CommandType.StoredProcedure, "BindDirectorDeshboardRecord", objDs, tableNames, prms);
                String responseCode = Convert.ToString(prms.GetOutputParamValue("@Rcode"));
                String responseMessage = Convert.ToString(prms.GetOutputParamValue("@Rmessage"));
                List<DashBoardCountRecord> objDashBoardCountRecord = new List<DashBoardCountRecord>();
                List<CircularList> objCircularList = new List<CircularList>();
                List<FeeChart> objFeeChart = new List<FeeChart>();
                if (objDs != null && objDs.Tables.Count > 0)
                {
                    // Fee chart from table 1; Fee throws on DBNull.
                    if (objDs.Tables[1] != null && objDs.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow row in objDs.Tables[1].Rows)
                        {
                            objFeeChart.Add(new FeeChart
                            {
                                Month = Convert.ToString(row["Month"]),
                                Fee = Convert.ToInt32(row["Fee"])
                            });
                        }
                    }
                    // Circulars from table 2, with the same mapping as the main counter dashboard.
                    if (objDs.Tables[2] != null && objDs.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow row in objDs.Tables[2].Rows)
                        {
                            objCircularList.Add(new CircularList
                            {
                                Status = Convert.ToString(row["Status"]),
                                AppAccessDisplayName = Convert.ToString(row["AppAccessDisplayName"]),
                                Message = Convert.ToString(row["Message"]),
                                sendDate = Convert.ToString(row["sendDate"]),
                            });
                        }
                    }
                    // Only checks table 0 against null, so every counters row is mapped; fewer
                    // than three tables throws earlier at the table-1 or table-2 check.
                    if (objDs.Tables[0] != null)
                    {
                        foreach (DataRow row in objDs.Tables[0].Rows)
                        {
                            // Several fields read columns under different names, such as
                            // ActiveStudent into TotalActiveStudent, SLC into TotalSLCStudent and
                            // TotalStaffActive into TotalActiveTeacher. Null columns become 0, or
                            // "0" for the Today text fields; every row shares the same fee-chart
                            // and circular lists.
                            objDashBoardCountRecord.Add(new DashBoardCountRecord
                            {
                                TotalStudent = row["TotalStudent"] == DBNull.Value || row["TotalStudent"] == null ? 0 : Convert.ToInt32(row["TotalStudent"].ToString()),
                                TotalActiveStudent = row["ActiveStudent"] == DBNull.Value || row["ActiveStudent"] == null ? 0 : Convert.ToInt32(row["ActiveStudent"].ToString()),
                                TotalDeActiveStudent = row["DeActiveStudent"] == DBNull.Value || row["DeActiveStudent"] == null ? 0 : Convert.ToInt32(row["DeActiveStudent"].ToString()),
                                TotalSLCStudent = row["SLC"] == DBNull.Value || row["SLC"] == null ? 0 : Convert.ToInt32(row["SLC"].ToString()),
                                TotalDropOutStudent = row["DropOut"] == DBNull.Value || row["DropOut"] == null ? 0 : Convert.ToInt32(row["DropOut"].ToString()),
                                TotalDeRegistredStudent = row["DeRegistred"] == DBNull.Value || row["DeRegistred"] == null ? 0 : Convert.ToInt32(row["DeRegistred"].ToString()),
                                TotalAbsent = row["TotalAbsent"] == DBNull.Value || row["TotalAbsent"] == null ? 0 : Convert.ToInt32(row["TotalAbsent"].ToString()),
                                TotalPresent = row["TotalPresent"] == DBNull.Value || row["TotalPresent"] == null ? 0 : Convert.ToInt32(row["TotalPresent"].ToString()),
                                TotalLeave = row["TotalLeave"] == DBNull.Value || row["TotalLeave"] == null ? 0 : Convert.ToInt32(row["TotalLeave"].ToString()),
                                GameLeave = row["GameLeave"] == DBNull.Value || row["GameLeave"] == null ? 0 : Convert.ToInt32(row["GameLeave"].ToString()),
                                SummerVacation = row["SummerVacation"] == DBNull.Value || row["SummerVacation"] == null ? 0 : Convert.ToInt32(row["SummerVacation"].ToString()),
                                TotalTeacher = row["TotalTeacher"] == DBNull.Value || row["TotalTeacher"] == null ? 0 : Convert.ToInt32(row["TotalTeacher"].ToString()),
                                TotalActiveTeacher = row["TotalStaffActive"] == DBNull.Value || row["TotalStaffActive"] == null ? 0 : Convert.ToInt32(row["TotalStaffActive"].ToString()),
                                TotalDeActiveTeacher = row["TotalStaffDeActive"] == DBNull.Value || row["TotalStaffDeActive"] == null ? 0 : Convert.ToInt32(row["TotalStaffDeActive"].ToString()),
                                StaffTotalAbsent = row["StaffTotalAbsent"] == DBNull.Value || row["StaffTotalAbsent"] == null ? 0 : Convert.ToInt32(row["StaffTotalAbsent"].ToString()),
                                StaffTotalPresent = row["StaffTotalPresent"] == DBNull.Value || row["StaffTotalPresent"] == null ? 0 : Convert.ToInt32(row["StaffTotalPresent"].ToString()),
                                StaffTotalLeave = row["StaffTotalLeave"] == DBNull.Value || row["StaffTotalLeave"] == null ? 0 : Convert.ToInt32(row["StaffTotalLeave"].ToString()),
                                StaffGameLeave = row["StaffGameLeave"] == DBNull.Value || row["StaffGameLeave"] == null ? 0 : Convert.ToInt32(row["StaffGameLeave"].ToString()),
                                StaffSummerVacation = row["StaffSummerVacation"] == DBNull.Value || row["StaffSummerVacation"] == null ? 0 : Convert.ToInt32(row["StaffSummerVacation"].ToString()),
                                TodayEnquiries = row["TodayEnquiries"] == DBNull.Value || row["TodayEnquiries"] == null ? "0" : row["TodayEnquiries"].ToString(),
                                TodayRegistration = row["TodayRegistration"] == DBNull.Value || row["TodayRegistration"] == null ? "0" : row["TodayRegistration"].ToString(),
                                TodayAdmission = row["TodayAdmission"] == DBNull.Value || row["TodayAdmission"] == null ? "0" : row["TodayAdmission"].ToString(),
                                Cheque = row["Cheque"] == DBNull.Value || row["Cheque"] == null ? 0 : Convert.ToDouble(row["Cheque"].ToString()),
                                Cash = row["Cash"] == DBNull.Value || row["Cash"] == null ? 0 : Convert.ToDouble(row["Cash"].ToString()),
                                Online = row["Online"] == DBNull.Value || row["Online"] == null ? 0 : Convert.ToDouble(row["Online"].ToString()),
                                TotalFee = row["TotalFee"] == DBNull.Value || row["TotalFee"] == null ? 0 : Convert.ToDouble(row["TotalFee"].ToString()),
                                Meal = row["Meal"] == DBNull.Value || row["Meal"] == null ? 0 : Convert.ToInt32(row["Meal"].ToString()),
                                Transport = row["Transport"] == DBNull.Value || row["Transport"] == null ? 0 : Convert.ToInt32(row["Transport"].ToString()),
                                Balance = row["Balance"] == DBNull.Value || row["Balance"] == null ? 0 : Convert.ToDouble(row["Balance"].ToString()),
                                Concession = row["Concession"] == DBNull.Value || row["Concession"] == null ? 0 : Convert.ToDouble(row["Concession"].ToString()),
                                FeeChart = objFeeChart,
                                CircularList = objCircularList
                            });
                        }
                    }
                }
                // RecordCount again counts table-0 rows, which here equals the number of records
                // built.
                return new ResponseDashBoardCountRecord
                {
                    RecordCount = objDs.Tables[0].Rows.Count,
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objDashBoardCountRecord
                };

            }
            catch (Exception ex)
            {
                var errorTrace = new System.Diagnostics.StackTrace();
                return new ResponseDashBoardCountRecord
                {
                    responseCode = "0",
                    RecordCount = 0,
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

        public ResponseDashboard SaveUpdateGetNewsDashboard(BO.Dashboard dashboard)
        {
            ResponseDashboard res = null;
            try
            {
                // Column shape of the table-valued parameter: one untyped column named BranchId,
                // filled below.
                DataTable tbl = new DataTable();
                tbl.Columns.Add("BranchId");
                string Message = "";
                // A null NewsMsgList throws here and ends in the catch; an empty list sends an
                // empty table and a null message.
                foreach (NewsMsgList s in dashboard.NewsMsgList)
                {
                    tbl.Rows.Add(s.BranchId);
                    // Overwritten on each pass, so only the last entry's message is sent; with
                    // entries whose messages say "A" then "B", the procedure receives "B".
                    Message = s.Message;
                }

                var settings = (Hashtable)HttpContext.Current.Application["Setting"];
                var utility = new CommandExecutor((string)settings["ConnectionString"], true);
                DataSet objDs = new DataSet();
                string[] tableNames = { "NewsList" };
                var prms = new SpParameters(RdbmsType.SqlServer);
                prms.Add("@CreatedBy", DbType.Int32, dashboard.CreatedBy, ParameterDirection.Input);
                // Sent as a structured (table-valued) parameter, so the table's column layout must
                // match the table type the procedure declares.
                prms.AddSQL("@tpSchoolNews", SqlDbType.Structured, tbl, ParameterDirection.Input);
                // An empty or missing message is sent as DBNull rather than as an empty string.
                if (String.IsNullOrEmpty(Message))
                {
                    prms.Add("@Message", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    prms.Add("@Message", DbType.String, Message, ParameterDirection.Input);
                }
                prms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                prms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Expects one result table, the news list, after the save.
                utility.ExecuteDataSet(CommandType.StoredProcedure, "SaveUpdateNewsDashboard", objDs, tableNames, prms);
                String responseCode = Convert.ToString(prms.GetOutputParamValue("@Rcode"));
                String responseMessage = Convert.ToString(prms.GetOutputParamValue("@Rmessage"));
                // Shadows the public objNewsMsgList field, which stays untouched.
                List<BO.NewsMsgList> objNewsMsgList = new List<BO.NewsMsgList>();
                if (objDs != null)
                {
                    // Tables[0] is read without a count check; a result with no tables throws into
                    // the catch.
                    if (objDs.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in objDs.Tables[0].Rows)
                        {
                            objNewsMsgList.Add(new BO.NewsMsgList
                            {
                                NewsId = Convert.ToInt32(row["NewsId"]),
                                Message = Convert.ToString(row["Message"]),
                                BranchId = Convert.ToString(row["BranchId"]),
                                UploadDate = Convert.ToString(row["UploadDate"]),
                                UpdateDate = Convert.ToString(row["UpdateDate"]),
                            });
                        }
                        // Wraps the news rows in a single BO.Dashboard so the response shape
                        // matches the other dashboard calls.
                        res = new ResponseDashboard();
                        List<BO.Dashboard> NewsList = new List<BO.Dashboard>();
                        NewsList.Add(new BO.Dashboard
                        {
                            NewsMsgList = objNewsMsgList
                        });
                        // RecordCount equals the number of news rows mapped above.
                        res.RecordCount = objDs.Tables[0].Rows.Count;
                        res.responseCode = responseCode;
                        res.responseMessage = responseMessage;
                        res.responseObject = NewsList;
                    }
                    else
                    {
                        // Overrides the procedure's code with "0" and a fixed message, and leaves
                        // responseObject unset.
                        res = new ResponseDashboard();
                        res.RecordCount = 0;
                        res.responseCode = "0";
                        res.responseMessage = "record not exists";
                    }
                }
                return res;
            }
            catch (Exception ex)
            {
                var errorTrace = new System.Diagnostics.StackTrace();
                res = new ResponseDashboard();
                res.responseCode = "0";
                res.RecordCount = 0;
                res.responseMessage = ex.Message;
                res.responseObject = null;
                return res;
            }
        }

        /// <summary>
        /// Gets or saves dashboard messages through dbo.DashboardMessage, selected by
        /// dashboard.Action compared without regard to case. The rows returned become NewsMsgList
        /// entries (Id, Message, isActive, CreatedOn) inside one BO.Dashboard; no rows give code
        /// "0" and "record not exists". A null Action throws and ends in the catch.
        /// </summary>
        public ResponseDashboard SaveUpdateDashboardMessage(BO.Dashboard dashboard)
        {
            ResponseDashboard res = null;
            try
            {
                DataTable tbl = new DataTable();
                tbl.Columns.Add("BranchId");

                var settings = (Hashtable)HttpContext.Current.Application["Setting"];
                var utility = new CommandExecutor((string)settings["ConnectionString"], true);
                DataSet objDs = new DataSet();
                string[] tableNames = { "NewsList" };
                var prms = new SpParameters(RdbmsType.SqlServer);
                // The action is sent lower-cased, so "GET" and "get" reach the procedure the same
                // way.
                prms.Add("@Action", DbType.String, dashboard.Action.ToLower(), ParameterDirection.Input);
                // Both "get" and "save" send @Id and @isActive as DBNull with the request's
                // message; any other action sends only @Action and the outputs.
                if (dashboard.Action.ToLower() == "get")
                {
                    prms.Add("@Id", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@isActive", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@Message", DbType.String, dashboard.Message, ParameterDirection.Input);
                }
                else if (dashboard.Action.ToLower() == "save")
                {
                    // Same three inputs as "get", added in a different order; the parameter order
                    // does not change which value each name carries.
                    prms.Add("@isActive", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@Id", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@Message", DbType.String, dashboard.Message, ParameterDirection.Input);
                }
                // The outputs are added for every action.
                prms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                prms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The schema-qualified name is passed as the stored procedure text.
                utility.ExecuteDataSet(CommandType.StoredProcedure, "dbo.DashboardMessage", objDs, tableNames, prms);
                String responseCode = Convert.ToString(prms.GetOutputParamValue("@Rcode"));
                String responseMessage = Convert.ToString(prms.GetOutputParamValue("@Rmessage"));
                List<BO.NewsMsgList> objNewsMsgList = new List<BO.NewsMsgList>();
                if (objDs != null)
                {
                    if (objDs.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in objDs.Tables[0].Rows)
                        {
                            // All four fields are kept as text, so isActive and CreatedOn come
                            // through in whatever form Convert.ToString produces.
                            objNewsMsgList.Add(new BO.NewsMsgList
                            {
                                Id = Convert.ToString(row["Id"]),
                                Message = Convert.ToString(row["Message"]),
                                isActive = Convert.ToString(row["isActive"]),
                                CreatedOn = Convert.ToString(row["CreatedOn"])
                            });
                        }
                        // One BO.Dashboard wraps the message list, and RecordCount is set to its
                        // row count.
                        res = new ResponseDashboard();
                        List<BO.Dashboard> NewsList = new List<BO.Dashboard>();
                        NewsList.Add(new BO.Dashboard
                        {
                            NewsMsgList = objNewsMsgList
                        });
                        res.RecordCount = objDs.Tables[0].Rows.Count;
                        res.responseCode = responseCode;
                        res.responseMessage = responseMessage;
                        res.responseObject = NewsList;
                    }
                    else
                    {
                        // With no rows, the procedure's own code and message are replaced and
                        // responseObject stays unset.
                        res = new ResponseDashboard();
                        res.RecordCount = 0;
                        res.responseCode = "0";
                        res.responseMessage = "record not exists";
                    }
                }
                return res;
            }
            catch (Exception ex)
            {
                var errorTrace = new System.Diagnostics.StackTrace();
                res = new ResponseDashboard();
                res.responseCode = "0";
                res.RecordCount = 0;
                res.responseMessage = ex.Message;
                res.responseObject = null;
                return res;
            }
        }

        /// <summary>
        /// Returns the monthly fee chart for a school, branch and class from FeeCollectionChart2.
        /// The rows become FeeChart entries wrapped in a single BO.Dashboard, which is returned
        /// even when the chart is empty, and RecordCount reports the row count of the first table.
        /// </summary>
        public ResponseDashBoardCountRecord2 FeeCollectionChart2(BO.Dashboard dashboard)
        {
            try
            {
                var settings = (Hashtable)HttpContext.Current.Application["Setting"];
                var utility = new CommandExecutor((string)settings["ConnectionString"], true);
                DataSet objDs = new DataSet();
                string[] tableNames = { "FeeChart" };
                var prms = new SpParameters(RdbmsType.SqlServer);
                prms.Add("@SchoolId", DbType.Int32, dashboard.SchoolId, ParameterDirection.Input);
                prms.Add("@BranchId", DbType.Int32, dashboard.BranchId, ParameterDirection.Input);
                // The class id narrows the chart; all three ids are sent as Int32.
                prms.Add("@ClassId", DbType.Int32, dashboard.ClassId, ParameterDirection.Input);
                prms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                prms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Expects one result table with Month and Fee columns.
                utility.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[FeeCollectionChart2]", objDs, tableNames, prms);
                String responseCode = Convert.ToString(prms.GetOutputParamValue("@Rcode"));
                String responseMessage = Convert.ToString(prms.GetOutputParamValue("@Rmessage"));
                List<BO.FeeChart> objFeeChart = new List<BO.FeeChart>();
                // Every condition must hold before rows are read; otherwise the chart list stays
                // empty.
                if (objDs != null && objDs.Tables.Count > 0 && objDs.Tables[0] != null && objDs.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in objDs.Tables[0].Rows)
                    {
                        // Fee throws on DBNull or on a value that does not fit in Int32; Month
                        // stays text.
                        objFeeChart.Add(new BO.FeeChart
                        {
                            Month = Convert.ToString(row["Month"]),
                            Fee = Convert.ToInt32(row["Fee"])
                        });
                    }
                }
                // Built even when no rows were read, so callers always get one wrapper whose
                // FeeChart may be empty.
                List<BO.Dashboard> FeeChart = new List<BO.Dashboard>();
                FeeChart.Add(new BO.Dashboard
                {
                    FeeChart = objFeeChart
                });
                // Tables[0] is read here without a guard, so a result with no tables throws into
                // the catch, while an empty table gives RecordCount 0.
                return new ResponseDashBoardCountRecord2
                {
                    RecordCount = objDs.Tables[0].Rows.Count,
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = FeeChart
                };

            }
            catch (Exception ex)
            {
                var errorTrace = new System.Diagnostics.StackTrace();
                return new ResponseDashBoardCountRecord2
                {
                    responseCode = "0",
                    RecordCount = 0,
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }
        /// <summary>
        /// Newer menu loader: sends access type, school, branch, staff and access ids to
        /// usp_BindMenuV2 and reads two tables, menu items and categories. Each item also carries
        /// MenuId and a Count column, and RecordCount reports the number of menu rows.
        /// </summary>
        public ResponseMenu BindMenuUserWiseV2(BO.Menu objDashboard)
        {
            ResponseMenu response = new ResponseMenu();
            try
            {
                var settings = (Hashtable)HttpContext.Current.Application["Setting"];
                var utility = new CommandExecutor((string)settings["ConnectionString"], true);
                DataSet objDs = new DataSet();
                // Two result sets, read by index 0 and 1.
                string[] tableNames = { "Menu", "Category" };
                var prms = new SpParameters(RdbmsType.SqlServer);
                // Five ids are sent, more than the other menu loaders; unset fields go to the
                // procedure as 0.
                prms.Add("@AppAccessTypeID", DbType.Int32, objDashboard.AppaccessTypeId, ParameterDirection.Input);
                prms.Add("@SchoolId", DbType.Int32, objDashboard.SchoolId, ParameterDirection.Input);
                prms.Add("@BranchId", DbType.Int32, objDashboard.BranchId, ParameterDirection.Input);
                prms.Add("@StaffId", DbType.Int32, objDashboard.StaffId, ParameterDirection.Input);
                prms.Add("@AppAccessId", DbType.Int32, objDashboard.AppaccessId, ParameterDirection.Input);
                prms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                prms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Expects the procedure to return the item rows including a Count column.
                utility.ExecuteDataSet(CommandType.StoredProcedure, "usp_BindMenuV2", objDs, tableNames, prms);
                String responseCode = Convert.ToString(prms.GetOutputParamValue("@Rcode"));
                String responseMessage = Convert.ToString(prms.GetOutputParamValue("@Rmessage"));
                List<Menu> menu = new List<Menu>();
                List<Menu> menuLst = new List<Menu>();
                List<Category> categoryLst = new List<Category>();
                List<BO.Exam> objExamList = new List<BO.Exam>();
                List<BO.Exam> objExamExpiredList = new List<BO.Exam>();
                if (objDs != null && objDs.Tables.Count > 0)
                {
                    if (objDs.Tables[0] != null)
                    {
                        foreach (DataRow row in objDs.Tables[0].Rows)
                        {
                            // Count throws on DBNull like MenuId and CategoryId, so the procedure
                            // must supply a number for every item.
                            menuLst.Add(new Menu
                            {
                                MenuId = Convert.ToInt32(row["MenuId"]),
                                MenuURL = Convert.ToString(row["URL"]),
                                MenuName = Convert.ToString(row["MenuName"]),
                                CategoryId = Convert.ToInt32(row["CategoryId"]),
                                MenuIcon = Convert.ToString(row["MenuIcon"]),
                                MenuAppURL = Convert.ToString(row["AppURL"]),
                                MenuAppIcon = Convert.ToString(row["MenuAppIcon"]),
                                Count = Convert.ToInt32(row["Count"])
                            });
                        }
                    }
                    if (objDs.Tables[1] != null)
                    {
                        foreach (DataRow row in objDs.Tables[1].Rows)
                        {
                            categoryLst.Add(new Category
                            {
                                CategoryId = Convert.ToInt32(row["CategoryId"]),
                                CategoryName = Convert.ToString(row["CategoryName"]),
                                CategoryIcon = Convert.ToString(row["CategoryIcon"])
                            });
                        }
                    }
                    // One container holds both lists, as in the other menu loaders.
                    menu.Add(new Menu
                    {
                        MenuList = menuLst,
                        CategoryList = categoryLst
                    });
                }
                ResponseMenu res = new ResponseMenu();
                {
                    // Reads Tables[0] outside the table-count guard, so a result with no tables
                    // throws into the catch; otherwise RecordCount is the number of menu items.
                    res.RecordCount = objDs.Tables[0].Rows.Count;
                    res.responseCode = responseCode;
                    res.responseMessage = responseMessage;
                    res.responseObject = menu;
                }
                return res;
            }
            catch (Exception ex)
            {
                var errorTrace = new System.Diagnostics.StackTrace();
                ResponseMenu res = new ResponseMenu();
                {
                    res.responseCode = "0";
                    res.responseMessage = ex.Message;
                    res.responseObject = null;
                }
                return res;
            }
        }
    }
}
