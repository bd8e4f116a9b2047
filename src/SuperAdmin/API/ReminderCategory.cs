/*
 * Runs one stored procedure that saves, updates, deactivates or lists reminders and turns its
 * first result table into a response object. The request's Action decides which named inputs carry
 * values. Every branch sends the same inputs, with DBNull in the slots an action does not use. The
 * @Rcode and @Rmessage outputs follow, and they are read back only after the procedure has run.
 * The connection string comes from the application-wide Setting table on the current HTTP context,
 * so the method needs a live web request with that entry loaded. Any exception becomes a response
 * with code "0" and the exception message instead of propagating.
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
    /// Keeps no data between calls: AddUpdateThoughtsReminder works only with locals, so the one
    /// shared instance from _getInstance carries nothing from one request into the next.
    /// </summary>
    public class ReminderCategory
    {
        /// <summary>
        /// Backing field for _getInstance; it stays null until that property is first read.
        /// </summary>
        private static ReminderCategory reminderCategory;
        /// <summary>
        /// Lazy singleton without locking, so two requests arriving at once on first use can each
        /// build an instance. Each call keeps its result list in a local, not in
        /// objReminderDetailCategoryWiseBOList.
        /// </summary>
        public static ReminderCategory _getInstance
        {
            get
            {
                if (reminderCategory == null)
                {
                    reminderCategory = new ReminderCategory();
                }
                return reminderCategory;
            }
        }
        
        /// <summary>
        /// Not filled; each call builds its own list after the procedure runs.
        /// </summary>
        public List<ReminderDetailCategoryWiseBO> objReminderDetailCategoryWiseBOList { get; set; }

        public ResponseReminderCategoryBO AddUpdateThoughtsReminder(ReminderCategoryBO objReminderCategoryBO)
        {
            ResponseReminderCategoryBO objResponseReminderCategoryBO = new ResponseReminderCategoryBO();
            
            try
            {
                
                Hashtable Setting = new Hashtable();
                

                // Outside a request HttpContext.Current is null, and if Application["Setting"] is
                // absent the indexer runs on null; either way a NullReferenceException reaches the
                // catch, which returns code "0".
                var coonection = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor ComExecuter = new CommandExecutor((string)coonection["ConnectionString"], true);

                DataSet DsData = new DataSet();
              
                // Name handed to ExecuteDataSet together with DsData; only Tables[0] is read
                // afterwards.
                String[] TableNames = { "tbl_ThoughtCategory" };
                
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                // @Action is added before any check; a null Action passes here but makes the first
                // ToLower below throw, ending in the catch with code "0".
                parameters.Add("@Action", System.Data.DbType.String, objReminderCategoryBO.Action, ParameterDirection.Input);

                // Save sends @Id as DBNull, so the new reminder's key comes from the procedure,
                // while every reminder field comes from the request.
                if (objReminderCategoryBO.Action.ToLower() == "save")
                {
                    parameters.Add("@Id", System.Data.DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@CategoryId", System.Data.DbType.Int32, objReminderCategoryBO.CategoryId, ParameterDirection.Input);
                    parameters.Add("@AppAccessId", System.Data.DbType.Int32, objReminderCategoryBO.AppAccessId, ParameterDirection.Input);
                    parameters.Add("@PhotoId", System.Data.DbType.Int32, objReminderCategoryBO.PhotoId, ParameterDirection.Input);
                    parameters.Add("@Date", System.Data.DbType.String, objReminderCategoryBO.Date, ParameterDirection.Input);
                    parameters.Add("@TimeChoosen", System.Data.DbType.String, objReminderCategoryBO.TimeChoosen, ParameterDirection.Input);
                    parameters.Add("@Title", System.Data.DbType.String, objReminderCategoryBO.Title, ParameterDirection.Input);
                    parameters.Add("@BeforeDaysNotification", System.Data.DbType.Int32, objReminderCategoryBO.BeforeDaysNotification, ParameterDirection.Input);
                    
                    // CommonMethods.GetIPAddress() is sent as @IpAddress in each of the four
                    // branches.
                    parameters.Add("@IpAddress", System.Data.DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objReminderCategoryBO.Action.ToLower() == "update")
                {
                    // Update sends the same fields as save, except that @Id carries the request's
                    // Id to name the reminder being changed.
                    parameters.Add("@Id", System.Data.DbType.Int32, objReminderCategoryBO.Id, ParameterDirection.Input);
                    parameters.Add("@CategoryId", System.Data.DbType.Int32, objReminderCategoryBO.CategoryId, ParameterDirection.Input);
                    parameters.Add("@AppAccessId", System.Data.DbType.Int32, objReminderCategoryBO.AppAccessId, ParameterDirection.Input);
                    parameters.Add("@PhotoId", System.Data.DbType.Int32, objReminderCategoryBO.PhotoId, ParameterDirection.Input);
                    parameters.Add("@Date", System.Data.DbType.String, objReminderCategoryBO.Date, ParameterDirection.Input);
                    parameters.Add("@TimeChoosen", System.Data.DbType.String, objReminderCategoryBO.TimeChoosen, ParameterDirection.Input);
                    parameters.Add("@Title", System.Data.DbType.String, objReminderCategoryBO.Title, ParameterDirection.Input);
                    parameters.Add("@BeforeDaysNotification", System.Data.DbType.Int32, objReminderCategoryBO.BeforeDaysNotification, ParameterDirection.Input);

                    parameters.Add("@IpAddress", System.Data.DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objReminderCategoryBO.Action.ToLower() == "deactivate")
                {
                    // Deactivate sends only Id, AppAccessId and the IP address; every content
                    // field goes as DBNull.
                    parameters.Add("@Id", System.Data.DbType.Int32, objReminderCategoryBO.Id, ParameterDirection.Input);
                    parameters.Add("@CategoryId", System.Data.DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@AppAccessId", System.Data.DbType.Int32, objReminderCategoryBO.AppAccessId, ParameterDirection.Input);
                    parameters.Add("@PhotoId", System.Data.DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@Date", System.Data.DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@TimeChoosen", System.Data.DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@Title", System.Data.DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@BeforeDaysNotification", System.Data.DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@IpAddress", System.Data.DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if(objReminderCategoryBO.Action.ToLower() == "get" || objReminderCategoryBO.Action.ToLower() == "getupcoming")
                {
                    // Get and getupcoming share one parameter set that filters only by
                    // AppAccessId, so the procedure can tell them apart only through @Action.
                    parameters.Add("@Id", System.Data.DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@CategoryId", System.Data.DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@AppAccessId", System.Data.DbType.Int32, objReminderCategoryBO.AppAccessId, ParameterDirection.Input);
                    parameters.Add("@PhotoId", System.Data.DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@Date", System.Data.DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@TimeChoosen", System.Data.DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@Title", System.Data.DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@BeforeDaysNotification", System.Data.DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@IpAddress", System.Data.DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }

                // The outputs are added after the branches. An Action matching none of the four
                // branches therefore still sends @Action, @Rcode and @Rmessage, but no other
                // input.
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                                
                // The call fills DsData with the rows and, through the SpParameters object, the
                // two output values; that is why the outputs are read only after it returns.
                ComExecuter.ExecuteDataSet(CommandType.StoredProcedure, "[examptc].[AddUpdateThoughtsReminder]", DsData, TableNames, parameters);

                // Convert.ToString turns the Int16 output into text, so an @Rcode of 1 reaches the
                // caller as "1" on both the rows and no-rows paths.
                String Rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                String Rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));

                List<ReminderDetailCategoryWiseBO> objReminderDetailCategoryWiseBOList = new List<ReminderDetailCategoryWiseBO>();

                if (DsData != null)
                {
                    // Indexing Tables[0] expects at least one result table. If DsData has none,
                    // the DataSet throws IndexOutOfRangeException, and the catch returns that
                    // message with code "0".
                    if (DsData.Tables[0].Rows.Count > 0)
                    {
                        
                        // Rows map column by column. A DBNull in an integer column makes
                        // Convert.ToInt32 throw InvalidCastException, and because responseObject
                        // is assigned only after the loop, the caller then gets code "0" and no
                        // partial list.
                        foreach (DataRow row in DsData.Tables[0].Rows)
                        {
                            objReminderDetailCategoryWiseBOList.Add(new ReminderDetailCategoryWiseBO()
                            {
                                Id = Convert.ToInt32(row["Id"]),
                                CategoryId = Convert.ToInt32(row["CategoryId"]),
                                AppAccessId = Convert.ToInt32(row["AppAccessId"]),
                                Date = Convert.ToString(row["Date"]),
                                TimeChoosen = Convert.ToString(row["TimeChoosen"]),
                                Title = Convert.ToString(row["Title"]),
                                BeforeDaysNotification = Convert.ToInt32(row["BeforeDaysNotification"]),
                                PhotoId = Convert.ToInt32(row["PhotoId"]),
                                CreatedOn = Convert.ToString(row["CreatedOn"]),

                            });
                        }

                        // The rows are wrapped in a single ReminderCategoryBO, so callers find
                        // them at responseObject[0].ReminderDetailCategoryWiseBO; three rows give
                        // one outer element holding three details and a RecordCount of 3.
                        List<ReminderCategoryBO> ReminderCategoryBO = new List<ReminderCategoryBO>();
                        ReminderCategoryBO.Add(new ReminderCategoryBO()
                        {
                            ReminderDetailCategoryWiseBO = objReminderDetailCategoryWiseBOList
                        });

                        objResponseReminderCategoryBO.responseObject = ReminderCategoryBO;
                        objResponseReminderCategoryBO.responseCode = Rcode;
                        objResponseReminderCategoryBO.RecordCount = DsData.Tables[0].Rows.Count;
                        objResponseReminderCategoryBO.responseMessage = Rmessage;

                    }
                    else
                    {
                        
                        // With no rows, responseObject stays unset, and responseCode carries the
                        // procedure's @Rcode.
                        objResponseReminderCategoryBO.responseCode = Rcode;
                        objResponseReminderCategoryBO.responseMessage = Rmessage;
                        objResponseReminderCategoryBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from the settings lookup, the database call or the row mapping all land
                // here. The response then holds code "0", a zero count and the exception's
                // message, with responseObject left unset.
                objResponseReminderCategoryBO.responseCode = "0";
                objResponseReminderCategoryBO.RecordCount = 0;
                objResponseReminderCategoryBO.responseMessage = ex.Message;
            }

            return objResponseReminderCategoryBO;
        }
    }
}
