/*
 * Runs the stored procedure examptc.ManageNewMenu for one menu action and wraps the result in a
 * ResponseNewMenuBO. ManageNewMenuPage picks the action ("new", "update" or "get") from
 * ManageNewMenuBO.Action, ignoring case. It reads the connection string from the "Setting"
 * hashtable in ASP.NET application state and binds a parameter set that depends on the action.
 * After the procedure runs, it copies the @Rcode and @Rmessage outputs and any returned rows into
 * the response. Exceptions are caught and returned as code "0" with the exception message.
 */
namespace BusinessLayer.SuperAdmin.API
{
    using dal;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Web;
    using System.Diagnostics;
    using BusinessLayer.SuperAdmin.BO;

    public class ManageNewMenu
    {
        /// <summary>
        /// Backing field for _getInstance; stays null until the property is first read.
        /// </summary>
        private static ManageNewMenu createNewMenu = null;
        public static ManageNewMenu _getInstance
        {
            get
            {
                // The instance is created on the first read, and every later read returns that
                // same object.
                if (createNewMenu == null)
                {
                    createNewMenu = new ManageNewMenu();
                }
                return createNewMenu;
            }
        }
        /// <summary>
        /// Not filled by ManageNewMenuPage, which builds its own list on every call.
        /// </summary>
        public List<WorkNewMenu> objNewMenulist { get; set; }
        /// <summary>
        ///Manage New Menu Management Data Save Get Update Delete In Database Business Layer Class 
        /// </summary>
        public ResponseNewMenuBO ManageNewMenuPage(ManageNewMenuBO objNewMenu)
        {
            ResponseNewMenuBO obj = new ResponseNewMenuBO();
            try
            {
                // Needs a live HTTP request with a "Setting" hashtable in application state. If
                // HttpContext.Current or the entry is missing, the dereference throws and the
                // catch returns code "0".
                Hashtable htApplicationSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmd = new CommandExecutor(Convert.ToString(htApplicationSetting["ConnectionString"]), true);


                DataSet ds = new DataSet();
                // Only labels the first result table when the data set is filled; the rows are
                // later read through Tables[0] by index.
                string[] tables = { "tblMenuMaster" };
                SpParameters p = new SpParameters(RdbmsType.SqlServer);
                // @Action is passed exactly as the caller sent it; ToLower is used only to choose
                // the branch. A null Action makes ToLower throw, which ends in the catch with code
                // "0".
                p.Add("@Action", DbType.String, objNewMenu.Action, ParameterDirection.Input);
                if (objNewMenu.Action.ToLower() == "new")
                {
                    // For "new", both @MenuID and @MenuAppIconNew are sent as DBNull, so the
                    // caller's values for those fields are ignored.
                    p.Add("@MenuName", DbType.String, objNewMenu.MenuName, ParameterDirection.Input);
                    p.Add("@URL", DbType.String, objNewMenu.URL, ParameterDirection.Input);
                    p.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    p.Add("@MenuID", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    p.Add("@CategoryId", DbType.String, objNewMenu.CategoryId, ParameterDirection.Input);
                    p.Add("@MenuIcon", DbType.String, objNewMenu.MenuIcon, ParameterDirection.Input);
                    p.Add("@Priority", DbType.Int32, objNewMenu.Priority, ParameterDirection.Input);
                    p.Add("@AppURL", DbType.String, objNewMenu.AppURL, ParameterDirection.Input);
                    p.Add("@MenuAppIcon", DbType.String, objNewMenu.MenuAppIcon, ParameterDirection.Input);
                    p.Add("@MenuAppIconNew", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objNewMenu.Action.ToLower() == "update")
                {
                    // "update" is the only branch that sends the caller's MenuID and
                    // MenuAppIconNew.
                    p.Add("@MenuName", DbType.String, objNewMenu.MenuName, ParameterDirection.Input);
                    p.Add("@URL", DbType.String, objNewMenu.URL, ParameterDirection.Input);
                    p.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    p.Add("@CategoryId", DbType.String, objNewMenu.CategoryId, ParameterDirection.Input);
                    p.Add("@MenuIcon", DbType.String, objNewMenu.MenuIcon, ParameterDirection.Input);
                    p.Add("@Priority", DbType.Int32, objNewMenu.Priority, ParameterDirection.Input);
                    p.Add("@AppURL", DbType.String, objNewMenu.AppURL, ParameterDirection.Input);
                    p.Add("@MenuAppIcon", DbType.String, objNewMenu.MenuAppIcon, ParameterDirection.Input);
                    p.Add("@MenuAppIconNew", DbType.String, objNewMenu.MenuAppIconNew, ParameterDirection.Input);
                    p.Add("@MenuID", DbType.Int32, objNewMenu.MenuID, ParameterDirection.Input);
                }
                else if (objNewMenu.Action.ToLower() == "get")
                {
                    // "get" filters only by CategoryId; every other input is sent as DBNull.
                    p.Add("@MenuName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@URL", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    p.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    p.Add("@MenuIcon", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    p.Add("@CategoryId", DbType.String, objNewMenu.CategoryId, ParameterDirection.Input);
                    p.Add("@Priority", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    p.Add("@AppURL", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@MenuAppIcon", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@MenuAppIconNew", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@MenuID", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // For an action other than the three above, only @Action and these two outputs are
                // bound. The outputs are added after the branches so they exist on every path.
                p.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                p.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmd.ExecuteDataSet(CommandType.StoredProcedure, "examptc.ManageNewMenu", ds, tables, p);

                // Convert.ToString turns a null or DBNull output into an empty string, so Code and
                // Message are never null.
                var Code = Convert.ToString(p.GetOutputParamValue("@Rcode"));
                var Message = Convert.ToString(p.GetOutputParamValue("@Rmessage"));
                obj.responseMessage = Message;
                obj.responseCode = Code;
                List<WorkNewMenu> objNewMenulist = new List<WorkNewMenu>();
                // ds is created above and passed by value, so it cannot be null here. If the
                // procedure returns no table, Tables[0] throws and the catch path reports code
                // "0".
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Priority, CreatedBy and MenuID map null or DBNull to 0. CategoryId
                            // has no such guard, so a DBNull there throws and turns the whole call
                            // into code "0". Text columns become "" when null.
                            objNewMenulist.Add(new WorkNewMenu() { Priority = ((dr["Priority"] == DBNull.Value || dr["Priority"] == null) == true ? 0 : Convert.ToInt32(dr["Priority"].ToString())), MenuName = Convert.ToString(dr["MenuName"]), URL = Convert.ToString(dr["URL"]), CreatedBy = ((dr["CreatedBy"] == DBNull.Value || dr["CreatedBy"] == null) == true ? 0 : Convert.ToInt32(dr["CreatedBy"].ToString())), MenuID = ((dr["MenuID"] == DBNull.Value || dr["MenuID"] == null) == true ? 0 : Convert.ToInt32(dr["MenuID"].ToString())), MenuIcon = Convert.ToString(dr["MenuIcon"]), AppURL = Convert.ToString(dr["AppURL"]), MenuAppIcon = Convert.ToString(dr["MenuAppIcon"]), MenuAppIconNew = Convert.ToString(dr["MenuAppIconNew"]), CategoryId = Convert.ToInt32(dr["CategoryId"]) });
                        }
                        // All rows go into one ManageNewMenuBO, so responseObject is a one-element
                        // list. For example, 5 rows give RecordCount 5 and a single wrapper whose
                        // NewMenulist holds all 5.
                        List<ManageNewMenuBO> lstManageNewMenuBO = new List<ManageNewMenuBO>();
                        lstManageNewMenuBO.Add(new ManageNewMenuBO() { NewMenulist = objNewMenulist });
                        obj.responseCode = Code;
                        obj.RecordCount = ds.Tables[0].Rows.Count;
                        obj.responseObject = lstManageNewMenuBO;
                    }
                    else
                    {
                        // With no rows, responseObject is null and RecordCount is 0. The
                        // procedure's own code and message still pass through.
                        obj.responseObject = null;
                        obj.responseCode = Code;
                        obj.RecordCount = 0;
                        obj.responseMessage = Message;
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Fields set before the exception, such as the code and message from the outputs,
                // are overwritten here; responseObject keeps whatever it held at that point.
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
            }
            return obj;
        }
    }
}
