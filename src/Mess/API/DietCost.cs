/*
 * Fetches a mess diet-cost report for a branch, mess and date range by running the
 * [Mess].[GetDietCost] stored procedure and reshaping its three result tables into one response.
 * AddUpdateGetMessDietCost reads the connection string from the application-wide Setting hashtable
 * and builds the procedure parameters. It executes the procedure into a DataSet, then maps table 0
 * to consumed items, table 1 to head counts and per-head cost, and table 2 to per-user meal costs.
 * The three lists go into a single DietCostBO inside the response, together with the procedure's
 * output code and message. Any exception becomes a response with code "0" and the exception text.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.Mess.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.Mess.API
{
    public class DietCost
    {
        private static DietCost dietCost;
        /// <summary>
        /// Creates the instance lazily on the first read and hands back that same object on every
        /// later read.
        /// </summary>
        public static DietCost _getInstance
        {
            get
            {
                if (dietCost == null)
                {
                    dietCost = new DietCost();
                }
                return dietCost;
            }
        }

        public List<DietCostBO> objDietCostBOList { get; set; }

        public List<MessFoodConsumeList> objMessFoodConsumeList { get; set; }

        public List<TotalCountList> objTotalCountList { get; set; }

        public List<UserCostList> objUserCostList { get; set; }
        /// <summary>
        /// Returns a response rather than throwing. A failure inside the try block, such as a null
        /// Action or an unparsable date, ends in the catch with code "0".
        /// </summary>
        public ResponseDietCostBO AddUpdateGetMessDietCost(DietCostBO objDietCostBO)
        {
            ResponseDietCostBO response = new ResponseDietCostBO();

            try
            {
                // Needs a live HTTP request, because the connection string comes from the Setting
                // hashtable kept in application state.
                Hashtable htSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                var conStr = (String)htSetting["ConnectionString"];
                CommandExecutor objCmdExecutor = new CommandExecutor(conStr, true);

                #region Declaration
                DataSet dsMessFoodConsume = new DataSet();
                // These names label the result sets in the order the procedure returns them, but
                // the mapping below reads them by position as Tables[0], [1] and [2].
                string[] tableNames = { "Consume List", "Total List","User List" };
                #endregion

                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                spParams.Add("@Action", DbType.String, objDietCostBO.Action, ParameterDirection.Input);
                // Branch, mess and date filters are sent only for the "get" action, compared
                // case-insensitively. Any other action sends just @Action and the two outputs.
                if(objDietCostBO.Action.ToLower() == "get")
                {
                    spParams.Add("@BranchId", DbType.Int32, objDietCostBO.BranchId, ParameterDirection.Input);
                    spParams.Add("@MessId", DbType.Int32, objDietCostBO.MessId, ParameterDirection.Input);

                    // Dates arrive as dd-MM-yyyy and are sent on as yyyy-MM-dd strings, so day 31
                    // of month 01 reaches the procedure with the year first, then 01, then 31.
                    // Input in any other layout throws FormatException and lands in the catch.
                    DateTime fromDate = DateTime.ParseExact(objDietCostBO.FromDate, "dd-MM-yyyy",
                                                    System.Globalization.CultureInfo.InvariantCulture);
                    DateTime toDate = DateTime.ParseExact(objDietCostBO.ToDate, "dd-MM-yyyy",
                                            System.Globalization.CultureInfo.InvariantCulture);
                    spParams.Add("@FromDate", DbType.String, fromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    spParams.Add("@ToDate", DbType.String, toDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }

                // The output parameters are read back only after ExecuteDataSet has returned.
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[Mess].[GetDietCost]", dsMessFoodConsume, tableNames, spParams);


                var errorCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));//Error Code
                var errorMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));//Error Message
                List<DietCostBO> objDietCostBOList = new List<DietCostBO>();
                List<MessFoodConsumeList> objMessFoodConsumeList = new List<MessFoodConsumeList>();
                List<TotalCountList> objTotalCountList = new List<TotalCountList>();
                List<UserCostList> objUserCostList = new List<UserCostList>();
                if (dsMessFoodConsume != null)
                {
                    // Table 2, the per-user costs, decides whether the report counts as found. If
                    // it has no rows, the method reports "Record not exist in database" even when
                    // tables 0 and 1 hold data. If fewer than three tables come back, this
                    // indexing throws and the catch reports the exception message.
                    if (dsMessFoodConsume.Tables[2].Rows.Count > 0)
                    {

                        if (dsMessFoodConsume.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in dsMessFoodConsume.Tables[0].Rows)
                            {
                                // Each row of table 0 becomes one consumed item, with StockOut as
                                // the quantity, PurchasePrice as the unit price and Cost as the
                                // line total, all as computed by the procedure.
                                objMessFoodConsumeList.Add(new MessFoodConsumeList
                                {
                                    ItemId = Convert.ToInt32(dr["Id"]),
                                    ItemName = Convert.ToString(dr["ItemName"]),
                                    UnitName = Convert.ToString(dr["Unit"]),
                                    Quantity = Convert.ToDecimal(dr["StockOut"]),
                                    Price = Convert.ToDecimal(dr["PurchasePrice"]),
                                    Total = Convert.ToDecimal(dr["Cost"])
                                });
                            }

                        }

                        if (dsMessFoodConsume.Tables[1].Rows.Count > 0)
                        {
                            foreach (DataRow dr in dsMessFoodConsume.Tables[1].Rows)
                            {
                                // Table 1 gives student, staff and guest counts, the number of
                                // days and the per-head cost. Every row is added, so several rows
                                // give several entries.
                                objTotalCountList.Add(new TotalCountList
                                {
                                    TotalStudent = Convert.ToInt32(dr["Student"]),
                                    TotalStaff = Convert.ToInt32(dr["Staff"]),
                                    TotalGuest = Convert.ToInt32(dr["Guest"]),
                                    TotalDays = Convert.ToInt32(dr["TotalDays"]),
                                    PerHeadCost = Convert.ToDecimal(dr["Cost"])
                                });
                            }

                        }
                        if (dsMessFoodConsume.Tables[2].Rows.Count > 0)
                        {
                            foreach (DataRow dr in dsMessFoodConsume.Tables[2].Rows)
                            {
                                // For each user row, Slot becomes MealCount and Cost becomes
                                // MealCost.
                                objUserCostList.Add(new UserCostList
                                {
                                    UserType = Convert.ToString(dr["UserType"]),
                                    UserId = Convert.ToInt32(dr["Id"]),
                                    Name = Convert.ToString(dr["UserName"]),
                                    FatherName = Convert.ToString(dr["FatherName"]),
                                    MealCount = Convert.ToInt32(dr["Slot"]),
                                    MealCost = Convert.ToDecimal(dr["Cost"])
                                });
                            }

                        }
                        // The response carries a one-element list that wraps all three lists, even
                        // when table 0 or table 1 was empty.
                        objDietCostBOList.Add(new DietCostBO
                        {
                            messFoodConsumeLists = objMessFoodConsumeList,
                            totalCountLists = objTotalCountList,
                            userCostLists=objUserCostList
                        });

                        
                        response.responseObject = objDietCostBOList;
                        response.responseCode = errorCode;
                        // RecordCount holds the number of tables in the DataSet, not a row count,
                        // so three result sets give 3.
                        response.RecordCount = dsMessFoodConsume.Tables.Count;
                        response.responseMessage = errorMessage;
                    }
                    else
                    {
                        response.responseObject = null;
                        response.responseMessage = "Record not exist in database";
                        response.RecordCount = 0;
                        response.responseCode = "0";
                    }
                }
                else
                {
                    response.responseMessage = "Record not exist in database";
                    response.RecordCount = 0;
                    response.responseCode = "0";
                }


            }
            catch (Exception ex)
            {
                // Code "0" marks failure here just as in the empty branches, so only the message
                // separates an exception from an empty report.
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.RecordCount = 0;
            }
            return response;
        }
    }
}
