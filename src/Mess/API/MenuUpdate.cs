/*
 * Loads the recipe list alongside the weekly menu rows for one branch, mess and menu through the
 * stored procedure Mess.GetRecipeAndMenuList. The caller passes a MenuUpdateBO: its recipe list
 * supplies the branch and mess ids and its menu list supplies the menu id. The procedure's first
 * result set becomes recipes and the second becomes menu items. Both lists come back inside one
 * MenuUpdateBO in the response, with the procedure's output code and message or, on an exception,
 * code "0" and the exception text.
 */
using BusinessLayer.Mess.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Collections;

namespace BusinessLayer.Mess.API
{
    public class MenuUpdate
    {
        private static MenuUpdate menuUpdate;
        public static MenuUpdate _getInstance
        {
            get
            {
                if (menuUpdate == null)
                {
                    menuUpdate = new MenuUpdate();
                }
                return menuUpdate;
            }
        }
        public List<MenuItemLists> objMenuLists { get; set; }
        public List<RecipeList> objRecipeList { get; set; }
        /// <summary>
        /// Ids are taken from the request only when Action, lower-cased, equals get. For any other
        /// action they stay 0, but the three id parameters are still sent. A null Action throws on
        /// ToLower and is reported through the catch.
        /// </summary>
        public ResponseMenuUpdateBO GetRecipeAndMenuListMaster(MenuUpdateBO objMenuUpdateBO)
        {
            DataSet ds = new DataSet();
        int iBranchId = 0;
            int iMessId = 0;
            int iMenuId = 0; 
            ResponseMenuUpdateBO responseMenuUpdateBO = new ResponseMenuUpdateBO();
            try
            {
                Hashtable htspGetValuesStrings = new Hashtable();
                CommandExecutor objSQLControl1 = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // Names the result tables by position: recipes first, menu items second.
                string[] StrTableName = { "Recipe List", "Menu List" };                   
                
                SpParameters objSpPara = new SpParameters(RdbmsType.SqlServer);
                objSpPara.Add("@Action", DbType.String, objMenuUpdateBO.Action, ParameterDirection.Input);
                if (objMenuUpdateBO.Action.ToLower() == "get")
                {
                    // Each pass overwrites, so the last recipe entry supplies the branch and mess;
                    // an empty list leaves both at 0.
                    foreach (RecipeList objRL in objMenuUpdateBO.RecipeList)
                    {
                        iBranchId = objRL.BranchId;
                        iMessId = objRL.MessId;
                    }
                    // Likewise, the last menu entry supplies the menu id, and an empty menu list
                    // sends 0.
                    foreach (MenuItemLists objML in objMenuUpdateBO.MenuLists)
                    {
                        iMenuId = objML.MenuId;
                    }
                }
                objSpPara.Add("@BranchId", DbType.Int32, iBranchId, ParameterDirection.Input);
                objSpPara.Add("@MessId", DbType.Int32, iMessId, ParameterDirection.Input);
                objSpPara.Add("@MenuId", DbType.Int32, iMenuId, ParameterDirection.Input);
                objSpPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);


                objSQLControl1.ExecuteDataSet(CommandType.StoredProcedure, "Mess.GetRecipeAndMenuList", ds, StrTableName, objSpPara);
                // The output code and message are read after execution, when the procedure has set
                // them.
                string responsecode = Convert.ToString(objSpPara.GetOutputParamValue("@Rcode"));
                string responsemessage = Convert.ToString(objSpPara.GetOutputParamValue("@Rmessage"));
               

                List<RecipeList> objRecipeList = new List<RecipeList>();
                List<MenuItemLists> objMenuLists = new List<MenuItemLists>();
                if (ds != null)
                {
                    // Menu items are read only if at least one recipe row came back; otherwise
                    // both lists are returned empty.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objRecipeList.Add(new RecipeList()
                            {                                
                                MessId = Convert.ToInt32(dr["MessId"]), 
                                MessName = Convert.ToString(dr["MessName"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                RecipeId = Convert.ToInt32(dr["RecipeId"]),
                                RecipeName  = Convert.ToString(dr["RecipeName"]),
                                IsActive = Convert.ToString(dr["IsActive"])                                
                            });
                        }
                        if (ds.Tables[1] != null)
                        {
                            foreach (DataRow dr in ds.Tables[1].Rows)
                            {
                                // The weekday columns are converted to integers, so a null or
                                // non-numeric value throws and is reported through the catch
                                // below.
                                objMenuLists.Add(new MenuItemLists()
                                {
                                    MenuId = Convert.ToInt32(dr["MenuId"]),                                    
                                    RecipeId = Convert.ToInt32(dr["RecipeId"]),
                                    RecipeName = Convert.ToString(dr["RecipeName"]),
                                    Sunday = Convert.ToInt32(dr["Sunday"]),
                                    Monday = Convert.ToInt32(dr["Monday"]),
                                    Tuesday = Convert.ToInt32(dr["Tuesday"]),
                                    Wednesday = Convert.ToInt32(dr["Wednesday"]),
                                    Thursday = Convert.ToInt32(dr["Thursday"]),
                                    Friday = Convert.ToInt32(dr["Friday"]),
                                    Saturday = Convert.ToInt32(dr["Saturday"])                                    
                                });
                            }
                        }
                        
                    }
                    List<MenuUpdateBO> listMenuUpdate = new List<MenuUpdateBO>();
                    listMenuUpdate.Add(new MenuUpdateBO() { MenuLists = objMenuLists, RecipeList = objRecipeList });
                    responseMenuUpdateBO.responseObject = listMenuUpdate;
                    responseMenuUpdateBO.responseCode = responsecode;
                    // The sum of both tables' rows: 12 recipes and 4 menu rows give 16.
                    responseMenuUpdateBO.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count;
                    responseMenuUpdateBO.responseMessage = responsemessage;
                }
                else
                {
                    responseMenuUpdateBO.responseMessage = "Record not exist in database";
                    responseMenuUpdateBO.RecordCount = 0;
                    responseMenuUpdateBO.responseCode = "0";
                }
            }
            catch (Exception ex)
            {
                // Code "0" with the exception message marks failure, and no lists are attached.
                responseMenuUpdateBO.responseCode = "0";
                responseMenuUpdateBO.responseMessage = ex.Message;
                responseMenuUpdateBO.RecordCount = 0;
            }
            return responseMenuUpdateBO;
        }
    }
}
