/*
 * Saves, updates or lists menu categories through the stored procedure
 * SuperAdmin.SaveUpdateGetMenuCategoryMaster. Separately, it fetches menu descriptions by menu
 * name through dbo.GettblMenuDescription. Both methods read the connection string from the
 * "Setting" hashtable in application state, bind their inputs and the @Rcode/@Rmessage outputs,
 * and fill a DataSet. Rows of its first table are mapped into a list, which is wrapped in a single
 * MenuMasterCategoryBO inside a ResponseMenuMasterCategoryBO. Neither method reads or writes the
 * public list properties. Failures come back in the response as code "0" with a message instead of
 * being thrown.
 */
using BusinessLayer.SuperAdmin.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;

namespace BusinessLayer.SuperAdmin.API
{
    public class MenuMasterCategory
    {
        /// <summary>
        /// Backing field for _getInstance; stays null until the property is first read.
        /// </summary>
        private static MenuMasterCategory menuMasterCategory = null;
        public static MenuMasterCategory _getInstance
        {
            get
            {
                // The instance is created on the first read, and every later read returns that
                // same object.
                if (menuMasterCategory == null)
                {
                    menuMasterCategory = new MenuMasterCategory();
                }
                return menuMasterCategory;
            }
        }
        /// <summary>
        /// Not filled by SaveUpdateGetMenuMasterCategory, which builds its own list on each call.
        /// </summary>
        public List<MenuMasterCategoryList> objMenuMasterCategoryList { get; set; }
        /// <summary>
        /// Action, compared without case, selects "save", "update" or "get". Save and update take
        /// their values from menuMasterCategoryList rather than from fields on the request object
        /// itself.
        /// </summary>
        public ResponseMenuMasterCategoryBO SaveUpdateGetMenuMasterCategory(MenuMasterCategoryBO objMenuMasterCategoryBO)
        {
            ResponseMenuMasterCategoryBO objResponseMenuMasterCategoryBO = new ResponseMenuMasterCategoryBO();
            try
            {
                DataSet dsMessage = new DataSet();
                Hashtable htApplicationSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmd = new CommandExecutor(Convert.ToString(htApplicationSetting["ConnectionString"]), true);

                DataSet ds = new DataSet();
                // Only labels the first result table; the rows are read by index through
                // Tables[0].
                string[] tables = { "Student Master" };
                SpParameters p = new SpParameters(RdbmsType.SqlServer);
                p.Add("@Action", DbType.String, objMenuMasterCategoryBO.Action, ParameterDirection.Input);
                // These defaults apply when the list is empty. An empty list on save therefore
                // sends an empty name and icon, and IsActive 0. A null list makes the foreach
                // throw, which ends in the catch with code "0".
                var MenuCategoryName = "";
                var Icon = "";
                var IsActive = "";
                var MenuCategoryMasterId = 0;
                if (objMenuMasterCategoryBO.Action.ToLower() == "save")
                {
                    // Each pass overwrites the locals, so only the last item is sent. With three
                    // items in the list, only the third one's name, icon and status reach the
                    // procedure.
                    foreach (MenuMasterCategoryList obj in objMenuMasterCategoryBO.menuMasterCategoryList)
                    {
                        MenuCategoryName = obj.MenuCategoryName;
                        Icon = obj.Icon;
                        IsActive = obj.IsActive;
                    }
                    // Save sends no id; @MenuCategoryMasterId is DBNull.
                    p.Add("@MenuCategoryMasterId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    p.Add("@MenuCategoryName", DbType.String, MenuCategoryName, ParameterDirection.Input);
                    p.Add("@Icon", DbType.String, Icon, ParameterDirection.Input);
                    // Only the text "active", in any case, maps to 1. Any other value, such as
                    // "Inactive" or "yes", maps to 0. A null IsActive on the item makes ToLower
                    // throw.
                    if (IsActive.ToLower() == "active")
                    {
                        p.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        p.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }
                else if (objMenuMasterCategoryBO.Action.ToLower() == "update")
                {
                    foreach (MenuMasterCategoryList obj in objMenuMasterCategoryBO.menuMasterCategoryList)
                    {
                        MenuCategoryName = obj.MenuCategoryName;
                        Icon = obj.Icon;
                        IsActive = obj.IsActive;
                        MenuCategoryMasterId = obj.MenuCategoryMasterId;
                    }
                    // Update sends the last item's MenuCategoryMasterId. With an empty list this
                    // is the default 0.
                    p.Add("@MenuCategoryMasterId", DbType.Int32, MenuCategoryMasterId, ParameterDirection.Input);
                    p.Add("@MenuCategoryName", DbType.String, MenuCategoryName, ParameterDirection.Input);
                    p.Add("@Icon", DbType.String, Icon, ParameterDirection.Input);
                    if (IsActive.ToLower() == "active")
                    {
                        p.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        p.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }
                else if (objMenuMasterCategoryBO.Action.ToLower() == "get")
                {
                    // "get" sends every input as DBNull, so no filter is applied from this side.
                    p.Add("@MenuCategoryMasterId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    p.Add("@MenuCategoryName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@Icon", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                // For any other action, only @Action and these outputs are bound.
                p.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                p.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmd.ExecuteDataSet(CommandType.StoredProcedure, "SuperAdmin.SaveUpdateGetMenuCategoryMaster", ds, tables, p);
                var Code = Convert.ToString(p.GetOutputParamValue("@Rcode"));
                var Message = Convert.ToString(p.GetOutputParamValue("@Rmessage"));
                List<MenuMasterCategoryList> objMenuMasterCategoryList = new List<MenuMasterCategoryList>();
                // ds cannot be null here because it is a local created above. A missing result
                // table makes Tables[0] throw and ends in the catch.
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow drLetterId in ds.Tables[0].Rows)
                        {
                            // A DBNull MenuCategoryMasterId throws on Convert.ToInt32. The text
                            // columns become "" when null, and IsActive is returned as the
                            // column's text form.
                            objMenuMasterCategoryList.Add(new MenuMasterCategoryList()
                            {
                                MenuCategoryName = Convert.ToString(drLetterId["MenuCategoryName"]),
                                MenuCategoryMasterId = Convert.ToInt32(drLetterId["MenuCategoryMasterId"]),
                                Icon = Convert.ToString(drLetterId["Icon"]),
                                IsActive = Convert.ToString(drLetterId["IsActive"]),
                            });
                        }
                        // All rows go into one MenuMasterCategoryBO, so responseObject is a
                        // one-element list whose menuMasterCategoryList holds every row.
                        List<MenuMasterCategoryBO> lstMenuMasterCategoryBO = new List<MenuMasterCategoryBO>();
                        lstMenuMasterCategoryBO.Add(new MenuMasterCategoryBO()
                        {
                            menuMasterCategoryList = objMenuMasterCategoryList
                        });
                        objResponseMenuMasterCategoryBO.responseCode = Code;
                        objResponseMenuMasterCategoryBO.responseMessage = Message;
                        objResponseMenuMasterCategoryBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseMenuMasterCategoryBO.responseObject = lstMenuMasterCategoryBO;
                        
                    }
                    else
                    {
                        // With no rows, the procedure's @Rcode and @Rmessage are replaced by a
                        // fixed message and code "0", and responseObject stays unset. This also
                        // applies to a save or update that returns no rows.
                        objResponseMenuMasterCategoryBO.responseMessage = "Recorc not exist in database";
                        objResponseMenuMasterCategoryBO.RecordCount = 0;
                        objResponseMenuMasterCategoryBO.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Any exception yields code "0" with its message. RecordCount and responseObject
                // keep whatever values they had before the throw.
                objResponseMenuMasterCategoryBO.responseCode = "0";
                objResponseMenuMasterCategoryBO.responseMessage = ex.Message;
            }
            return objResponseMenuMasterCategoryBO;
        }

        /// <summary>
        /// Not filled by GetGetMenuDescriptionList, which builds its own local list.
        /// </summary>
        public List<MenuDescription> objMenuDescription { get; set; }
        /// <summary>
        /// Looks up descriptions by MenuName alone. Here the response code is chosen by this method
        /// itself: "1" when rows exist, "0" when none.
        /// </summary>
        public ResponseMenuMasterCategoryBO GetGetMenuDescriptionList(MenuMasterCategoryBO objMenuMasterCategoryBO)
        {
            // Starts null, but every path below assigns a new response before returning, so the
            // caller always receives an object.
            ResponseMenuMasterCategoryBO objResponseMenuMasterCategoryBO = null;
            try
            {
                Hashtable htApplicationSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmd = new CommandExecutor(Convert.ToString(htApplicationSetting["ConnectionString"]), true);

                DataSet ds = new DataSet();
                string[] tables = { "MenuDescriptionList" };
                SpParameters p = new SpParameters(RdbmsType.SqlServer);
                // MenuName is the only input sent to the procedure.
                p.Add("@MenuName", DbType.String, objMenuMasterCategoryBO.MenuName, ParameterDirection.Input);
                p.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                p.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmd.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GettblMenuDescription", ds, tables, p);
                var Code = Convert.ToString(p.GetOutputParamValue("@Rcode"));
                var Message = Convert.ToString(p.GetOutputParamValue("@Rmessage"));
                List<MenuDescription> objMenuDescription = new List<MenuDescription>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow drLetterId in ds.Tables[0].Rows)
                        {
                            // A DBNull Id throws on Convert.ToInt32 and ends in the catch;
                            // MenuName and Description become "" when null.
                            objMenuDescription.Add(new MenuDescription()
                            {
                                Id = Convert.ToInt32(drLetterId["Id"]),
                                MenuName = Convert.ToString(drLetterId["MenuName"]),
                                Description = Convert.ToString(drLetterId["Description"]),
                            });
                        }
                    }
                    // The wrapper is built even when there are no rows. On zero rows,
                    // responseObject is therefore a one-element list with an empty
                    // menuDescription, not null.
                    List<MenuMasterCategoryBO> lstGetMenuDescriptionList = new List<MenuMasterCategoryBO>();
                    lstGetMenuDescriptionList.Add(new MenuMasterCategoryBO()
                    {
                        menuDescription = objMenuDescription
                    });
                    objResponseMenuMasterCategoryBO = new ResponseMenuMasterCategoryBO();
                    objResponseMenuMasterCategoryBO.responseObject = lstGetMenuDescriptionList;
                    // Code "1" and "Show Record" are fixed texts set here; the procedure's output
                    // message is not used.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        objResponseMenuMasterCategoryBO.responseCode = "1";
                        objResponseMenuMasterCategoryBO.responseMessage = "Show Record";
                        objResponseMenuMasterCategoryBO.RecordCount = ds.Tables[0].Rows.Count;

                    }
                    else
                    {
                        // No rows: code "0", "Record not found" and RecordCount 0, while
                        // responseObject still holds the empty wrapper built above.
                        objResponseMenuMasterCategoryBO.responseCode = "0";
                        objResponseMenuMasterCategoryBO.responseMessage = "Record not found";
                        objResponseMenuMasterCategoryBO.RecordCount = 0;
                    }
                }
                else
                {
                    objResponseMenuMasterCategoryBO = new ResponseMenuMasterCategoryBO();
                    objResponseMenuMasterCategoryBO.responseCode = "0";
                    objResponseMenuMasterCategoryBO.responseMessage = "Returning value is null";
                    objResponseMenuMasterCategoryBO.responseObject = null;
                    return objResponseMenuMasterCategoryBO;
                }
            }
            catch (Exception ex)
            {
                // Replaces any partly filled response with a fresh one, so a failure always
                // returns code "0", the exception text and a null responseObject.
                objResponseMenuMasterCategoryBO = new ResponseMenuMasterCategoryBO();
                objResponseMenuMasterCategoryBO.responseCode = "0";
                objResponseMenuMasterCategoryBO.responseMessage = ex.Message;
                objResponseMenuMasterCategoryBO.responseObject = null;
                return objResponseMenuMasterCategoryBO;
            }
            return objResponseMenuMasterCategoryBO;
        }
    }
}
