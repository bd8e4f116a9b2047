/*
 * Saves, updates, changes the status of, or loads a weekly mess menu through the single stored
 * procedure Mess.AddUpdateGetMenu1. The action text decides which parameters are filled and which
 * are sent as database nulls. Callers reach the one shared MenuMaster through _getInstance and
 * pass a MenuMasterBO whose head list carries the menu's ids and status and whose item list
 * carries one row per recipe with a value for each weekday. The procedure's first result set is
 * read back as menu heads and the second as menu items, and both are returned inside a single
 * MenuMasterBO wrapped in the response. The procedure's output code and message, or the message of
 * any exception, are reported in the response rather than thrown.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.Mess.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Collections;

namespace BusinessLayer.Mess.API
{
    public class MenuMaster
    {
        private static MenuMaster menuMaster;
        /// <summary>
        /// Lazily creates one shared instance, with no lock, so two first callers at the same
        /// moment can each build their own.
        /// </summary>
        public static MenuMaster _getInstance
        {
            get
            {
                if (menuMaster == null)
                {
                    menuMaster = new MenuMaster();
                }
                return menuMaster;
            }
        }       

        public List<MenuItemLists> objMenuItemLists { get; set; }
        public List<MenuHeadList> objMenuHeadList { get; set; }
        public ResponseMenuMasterBO AddUpdateGetMessMenuMaster(MenuMasterBO objMenuMasterBO)
        {
            DataSet ds = new DataSet();
            // Mirrors the table-valued parameter @ListItems: a recipe id, then seven weekday
            // columns from Sunday to Saturday. Columns added with a name only are string columns,
            // so the weekday values travel as text. The column order must match both the Rows.Add
            // call below and the table type the procedure expects.
            DataTable dtMenuItemList = new DataTable();
            dtMenuItemList.Columns.Add("RecipeId");
            dtMenuItemList.Columns.Add("Sunday");
            dtMenuItemList.Columns.Add("Monday");
            dtMenuItemList.Columns.Add("Tuesday");
            dtMenuItemList.Columns.Add("Wednesday");
            dtMenuItemList.Columns.Add("Thursday");
            dtMenuItemList.Columns.Add("Friday");
            dtMenuItemList.Columns.Add("Saturday");  

            // These are filled from the head list below; if that list is empty they stay 0 and an
            // empty status, which the status check turns into inactive.
            int iBranchId = 0;
            int iMessId = 0;
            int iMenuId = 0;
            int iSlotId = 0;
            string Isactive = "";
            
            ResponseMenuMasterBO responseMenuMasterBO = new ResponseMenuMasterBO();
            try
            {
                Hashtable htspGetValuesStrings = new Hashtable();                
                // Reads the connection string from the application-level Setting hashtable, so
                // this works only while HttpContext.Current is available, that is, inside a web
                // request.
                CommandExecutor objSQLControl1 = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // Names the returned tables by position: the first result set is the menu heads
                // and the second the menu items, matching Tables[0] and Tables[1] below.
                string[] StrTableName = { "Menu Master",  "Menu List" };
                SpParameters objSpPara = new SpParameters(RdbmsType.SqlServer);
                objSpPara.Add("@Action", DbType.String, objMenuMasterBO.Action, ParameterDirection.Input);
                if (objMenuMasterBO.Action.ToLower() == "save" || objMenuMasterBO.Action.ToLower() == "update")
                {
                    // Each pass overwrites the ids, so only the last head entry is used; with
                    // three heads, the third one's MenuId, BranchId, MessId, SlotId and status are
                    // sent.
                    foreach (MenuHeadList objMHL in objMenuMasterBO.MenuHeadList)
                    {
                        
                        iMenuId = objMHL.MenuId;
                        iBranchId = objMHL.BranchId;
                        iMessId = objMHL.MessId;
                        iSlotId = objMHL.SlotId;
                        Isactive = objMHL.IsActive;
                    }
                    // This second check picks the MenuId value after the shared head loop above
                    // has run for both save and update.
                    if (objMenuMasterBO.Action.ToLower() == "save")
                    {
                        // Save passes a null MenuId so the procedure creates a new menu;
                        // update passes the existing id.
                        objSpPara.Add("@MenuId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpPara.Add("@MenuId", DbType.String, iMenuId, ParameterDirection.Input);
                    }
                    // One table row per recipe, with values in the same order as the columns
                    // declared above.
                    foreach (MenuItemLists objML in objMenuMasterBO.MenuItemLists)
                    {
                        dtMenuItemList.Rows.Add(objML.RecipeId, objML.Sunday, objML.Monday, objML.Tuesday, objML.Wednesday, objML.Thursday, objML.Friday, objML.Saturday);
                    }

                    objSpPara.Add("@MessId", DbType.Int32, iMessId, ParameterDirection.Input);
                    objSpPara.Add("@SlotId", DbType.Int32, iSlotId, ParameterDirection.Input);
                    objSpPara.Add("@BranchId", DbType.Int32, iBranchId, ParameterDirection.Input);
                    objSpPara.AddSQL("@ListItems", SqlDbType.Structured, dtMenuItemList, ParameterDirection.Input);
                    // The comparison is case-insensitive: Active, active or ACTIVE become 1, and
                    // anything else, including an empty status, becomes 0.
                    if (Isactive.ToLower() == "active")
                    {
                        objSpPara.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpPara.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    objSpPara.Add("@CreatedBy", DbType.Int32, objMenuMasterBO.CreatedBy, ParameterDirection.Input);
                    // Only save and update send the acting user and the value of
                    // CommonMethods.GetIPAddress; changestatus and get send both as null.
                    objSpPara.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objMenuMasterBO.Action.ToLower() == "changestatus")
                {
                    // As in the save branch, the last head entry wins; SlotId is not read here and
                    // is sent as null below.
                    foreach (MenuHeadList objMHL in objMenuMasterBO.MenuHeadList)
                    {
                        iMenuId = objMHL.MenuId;
                        iBranchId = objMHL.BranchId;
                        iMessId = objMHL.MessId;
                        Isactive = objMHL.IsActive;
                    }
                    objSpPara.Add("@MenuId", DbType.Int32, iMenuId, ParameterDirection.Input);
                    objSpPara.Add("@BranchId", DbType.Int32, iBranchId, ParameterDirection.Input);
                    if (Isactive.ToLower() == "active")
                    {
                        objSpPara.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpPara.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    objSpPara.Add("@MessId", DbType.Int32, iMessId, ParameterDirection.Input);
                    objSpPara.Add("@SlotId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@CreatedBy", DbType.Int16, DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@IPAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objMenuMasterBO.Action.ToLower() == "get")
                {
                    // Only branch and mess are taken from the request; menu, slot, status and
                    // audit fields go as nulls.
                    foreach (MenuHeadList objMHL in objMenuMasterBO.MenuHeadList)
                    {
                        iBranchId = objMHL.BranchId;
                        iMessId = objMHL.MessId;
                    }
                    objSpPara.Add("@BranchId", DbType.Int32, iBranchId, ParameterDirection.Input);
                    objSpPara.Add("@MessId", DbType.Int32, iMessId, ParameterDirection.Input);
                    objSpPara.Add("@MenuId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@SlotId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@CreatedBy", DbType.Int16, DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@IPAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // The output parameters are added for every action; their initial 0 and empty
                // values only reserve the parameters until the procedure fills them.
                objSpPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);


                objSQLControl1.ExecuteDataSet(CommandType.StoredProcedure, "Mess.AddUpdateGetMenu1", ds, StrTableName, objSpPara);
                    // These are read only after ExecuteDataSet has run, because output values are
                    // filled when the procedure completes.
                    string responsecode = Convert.ToString(objSpPara.GetOutputParamValue("@Rcode"));
                    string responsemessage = Convert.ToString(objSpPara.GetOutputParamValue("@Rmessage"));                   

                List<MenuHeadList> objMenuHeadList = new List<MenuHeadList>();
                List<MenuItemLists> objMenuItemLists = new List<MenuItemLists>();

                if (ds != null)
                {
                    // Items are mapped only when at least one head row came back; otherwise both
                    // lists stay empty but are still returned.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objMenuHeadList.Add(new MenuHeadList()
                            {
                                MenuId = Convert.ToInt32(dr["MenuId"]),
                                MessId = Convert.ToInt32(dr["MessId"]),
                                MessName =Convert.ToString(dr["MessName"]),
                                SlotId = Convert.ToInt32(dr["SlotId"]),
                                SlotName = Convert.ToString(dr["MessSlotName"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                BranchName =Convert.ToString(dr["BranchName"]),
                                IsActive = Convert.ToString(dr["IsActive"]),
                                UploadDate = Convert.ToString(dr["UploadDate"])
                            });
                        }                           
                        
                        if (ds.Tables[1] != null) 
                        {
                            foreach (DataRow dr in ds.Tables[1].Rows)
                            {
                                // Every weekday column goes through Convert.ToInt32, so each must
                                // hold a number; a database null there throws, and the catch below
                                // turns that into code "0".
                                objMenuItemLists.Add(new MenuItemLists()
                                {
                                    MenuId = Convert.ToInt32(dr["MenuId"]),
                                    RecipeId = Convert.ToInt32(dr["RecipeId"]),
                                    RecipeName = Convert.ToString(dr["RecipeName"]),
                                    Sunday = Convert.ToInt32(dr["Sunday"]),
                                    Monday = Convert.ToInt32(dr["Monday"]),
                                    Tuesday =Convert.ToInt32(dr["Tuesday"]),
                                    Wednesday =Convert.ToInt32(dr["Wednesday"]),
                                    Thursday = Convert.ToInt32(dr["Thursday"]),
                                    Friday =Convert.ToInt32(dr["Friday"]),
                                    Saturday =Convert.ToInt32(dr["Saturday"])
                                });
                            }
                        }                        
                    }
                    List<MenuMasterBO> listMenuMaster = new List<MenuMasterBO>();
                    listMenuMaster.Add(new MenuMasterBO() { MenuItemLists = objMenuItemLists, MenuHeadList = objMenuHeadList });
                    responseMenuMasterBO.responseObject = listMenuMaster;
                    responseMenuMasterBO.responseCode = responsecode;
                    // Counts head rows plus item rows: one menu with five recipes gives 1 + 5 = 6.
                    responseMenuMasterBO.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count;
                    responseMenuMasterBO.responseMessage = responsemessage;
                }
                else
                {
                    responseMenuMasterBO.responseMessage = "Record not exist in database";
                    responseMenuMasterBO.RecordCount = 0;
                    responseMenuMasterBO.responseCode = "0";
                }
            }
            catch (Exception ex)
            {
                // Any failure ends here with code "0" and the exception text, including a missing
                // Setting entry, an unknown column or a conversion error.
                responseMenuMasterBO.responseCode = "0";
                responseMenuMasterBO.responseMessage = ex.Message;
                responseMenuMasterBO.RecordCount = 0;
            }
            return responseMenuMasterBO;
        }
    }
}
