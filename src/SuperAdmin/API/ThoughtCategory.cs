#region NameSpaces
using BusinessLayer.SuperAdmin.BO;
using dal;
using BusinessLayer.CommonClass;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Data;
#endregion

namespace BusinessLayer.SuperAdmin.API
{
    /// <summary>
    /// Service for daily-thought categories, routed through dbo.AddUpdateGetThoughtCategory.
    /// </summary>
    public class ThoughtCategory
    {
        #region CommonCollectionAndObjects
        private static ThoughtCategory thoughtCategory;

        /// <summary>
        /// Same unlocked lazy singleton as the other services; each call builds its own list rather
        /// than filling its public list properties.
        /// </summary>
        public static ThoughtCategory _getInstance
        {
            get
            {
                if (thoughtCategory == null)
                {
                    thoughtCategory = new ThoughtCategory();
                }
                return thoughtCategory;
            }
        }
        public List<ThoughtCategoryBO>objThoughtCategoryBOList { get; set; }
        public List<ThoughtCategoryBO> objThoughtCategoryImagesList { get; set; }
        #endregion

        #region AddUpdateGetThoughtCategory
        /// <summary>
        /// Save and update send the full record, and save sends a null CategoryId so the procedure
        /// assigns the key. Every other action sends only AppAccessId as a filter. A null Action
        /// throws and ends up as responseCode "0".
        /// </summary>
        public ResponseThoughtCategoryBO AddUpdateGetThoughtCategory(ThoughtCategoryBO objThoughtCategoryBO)
        {
            ResponseThoughtCategoryBO objResponseThoughtCategoryBO = new ResponseThoughtCategoryBO();
            try
            {
                Hashtable hashtable = (Hashtable)HttpContext.Current.Application["Setting"];
                string key = "ConnectionString";
                CommandExecutor commandExecutor = new CommandExecutor((string)hashtable[key]);
                DataSet dataSet = new DataSet();
                string[] array = new string[1]
                {
                "tbl_ThoughtCategory"
                };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@Action", DbType.String, objThoughtCategoryBO.Action);
                if (objThoughtCategoryBO.Action.ToLower() == "save" || objThoughtCategoryBO.Action.ToLower() == "update")
                {
                    if (objThoughtCategoryBO.Action.ToLower() == "save")
                    {
                        spParameters.Add("@CategoryId", DbType.Int32, DBNull.Value);
                    }
                    else
                    {
                        spParameters.Add("@CategoryId", DbType.Int32, objThoughtCategoryBO.CategoryId);
                    }
                    spParameters.Add("@CategoryName", DbType.String, objThoughtCategoryBO.CategoryName);
                    spParameters.Add("@CategoryLogo", DbType.String, objThoughtCategoryBO.CategoryLogo);
                    spParameters.Add("@AppAccessId", DbType.String, objThoughtCategoryBO.AppAccessId);
                    spParameters.Add("@IsActive", DbType.String, objThoughtCategoryBO.IsActive);
                    spParameters.Add("@CreatedBy", DbType.Int32, objThoughtCategoryBO.CreatedBy);
                }
                else
                {
                    spParameters.Add("@CategoryId", DbType.Int32, DBNull.Value);
                    spParameters.Add("@CategoryName", DbType.String, DBNull.Value);
                    spParameters.Add("@CategoryLogo", DbType.String, DBNull.Value);
                    spParameters.Add("@AppAccessId", DbType.String, objThoughtCategoryBO.AppAccessId);
                    spParameters.Add("@IsActive", DbType.String, DBNull.Value);
                    spParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value);
                }               
                // The caller's IP is sent with every action, including reads.
                spParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress());
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[AddUpdateGetThoughtCategory]", dataSet, array, spParameters);
                string text = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string text2 = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                // Rows are read after every action, not only after get, so save and update also
                // return whatever rows the procedure selects.
                List<ThoughtCategoryBO> objThoughtCategoryBOList = new List<ThoughtCategoryBO>();
              
                if (dataSet != null)
                {
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        // Convert.ToInt32 on a DBNull throws InvalidCastException, so a null in an
                        // integer column fails the whole call.
                        foreach (DataRow row in dataSet.Tables[0].Rows)
                        {
                            objThoughtCategoryBOList.Add(new ThoughtCategoryBO
                            {
                                CategoryId = Convert.ToInt32(row["CategoryId"]),
                                CategoryName = Convert.ToString(row["CategoryName"]),
                                CategoryLogo = Convert.ToString(row["CategoryLogo"]),
                                AppAccessId = Convert.ToString(row["AppAccessId"]),
                                IsActive = Convert.ToInt32(row["IsActive"]),
                                CreatedBy = Convert.ToInt32(row["CreatedBy"]),
                                IpAddress = Convert.ToString(row["IpAddress"]),
                                CreatedOn = Convert.ToString(row["CreatedOn"]),
                                SubCategoryCount = Convert.ToInt32(row["SubCategoryCount"])

                            });
                        }
                        objResponseThoughtCategoryBO.responseObject = objThoughtCategoryBOList;
                        objResponseThoughtCategoryBO.responseCode = text;
                        objResponseThoughtCategoryBO.RecordCount = dataSet.Tables[0].Rows.Count;
                        objResponseThoughtCategoryBO.responseMessage = text2;
                    }                  
                    else
                    {
                        objResponseThoughtCategoryBO.responseCode = text;
                        objResponseThoughtCategoryBO.responseMessage = text2;
                        objResponseThoughtCategoryBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                objResponseThoughtCategoryBO.responseCode = "0";
                objResponseThoughtCategoryBO.RecordCount = 0;
                objResponseThoughtCategoryBO.responseMessage = ex.Message;
            }
            return objResponseThoughtCategoryBO;
        }
        #endregion
    }
}
