/*
 * Makes one stored procedure call that saves, updates or reads festivals. It then turns the two
 * result tables into festival objects, and each festival holds the image rows that share its
 * FestivalId. The connection string comes from the application-wide "Setting" table, and Action
 * decides which parameters are sent. The output parameters Rcode and Rmessage are read only after
 * the call returns. Every exception, including a missing web context or a bad column value, is
 * caught and returned as responseCode "0" with the exception message, so callers must check the
 * code.
 */
using System;
using System.Collections.Generic;
using dal;
using System.Data;
using System.Collections;
using BusinessLayer.SuperAdmin.BO;

namespace BusinessLayer.SuperAdmin.API
{
    public class Festival
    {
        /// <summary>
        /// Backing field for _getInstance; it stays null until that property is first read.
        /// </summary>
        private static Festival festival;
        /// <summary>
        /// Lazily created shared instance with no locking, so two first calls at once may each
        /// build one. Each call builds its own lists locally, so the list properties below are not
        /// filled by it.
        /// </summary>
        public static Festival _getInstance
        {
            get
            {
                if (festival == null)
                {
                    festival = new Festival();
                }
                return festival;
            }
        }
        public List<FestivalBO> objFestivalBOList { get; set; }
        public List<FestivalImageBO> objFestivalImagesList { get; set; }
        public ResponseFestivalBO AddUpdateGetFestival(FestivalBO objFestivalBO)
        {
            ResponseFestivalBO objResponse = new ResponseFestivalBO();
            try
            {
                Hashtable htSetting = new Hashtable();
                // The new Hashtable is replaced at once by the application's settings. Outside a
                // web request HttpContext.Current is null, so this line throws and the catch
                // returns code "0".
                htSetting = ((Hashtable)System.Web.HttpContext.Current.Application["Setting"]);
                CommandExecutor cmdExecutor = new CommandExecutor(htSetting["ConnectionString"].ToString(), true);
                DataSet dtSet = new DataSet();
                // Names are given to the result sets by position: the procedure's first table is
                // read below as festivals and its second as images.
                string[] tableNames = { "Festival Master", "Festival Image" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@Action", DbType.String, objFestivalBO.Action, ParameterDirection.Input);
                if (objFestivalBO.Action.ToLower() == "save" || objFestivalBO.Action.ToLower() == "update")
                {
                    if (objFestivalBO.Action.ToLower() == "save")
                    {
                        // Save sends a null FestivalId, while update sends the caller's id to pick
                        // the row.
                        parameters.Add("@FestivalId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        parameters.Add("@FestivalId", DbType.Int32, objFestivalBO.FestivalId, ParameterDirection.Input);
                    }
                    parameters.Add("@FestivalName", DbType.String, objFestivalBO.FestivalName, ParameterDirection.Input);
                    parameters.Add("@FestivalDate", DbType.String, objFestivalBO.FestivalDate, ParameterDirection.Input);
                    parameters.Add("@IsActive", DbType.String, objFestivalBO.IsActive, ParameterDirection.Input);
                    parameters.Add("@CreatedBy", DbType.Int32, objFestivalBO.CreatedBy, ParameterDirection.Input);
                }
                else
                {
                    parameters.Add("@MonthName", DbType.String, objFestivalBO.MonthName, ParameterDirection.Input);
                    parameters.Add("@AppAccessId", DbType.String, objFestivalBO.AppAccessId, ParameterDirection.Input);
                    parameters.Add("@FestivalId", DbType.Int32, objFestivalBO.FestivalId, ParameterDirection.Input);
                    parameters.Add("@FestivalName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@FestivalDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@IsActive", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // Both are outputs; after the call Rcode is read as text, so a returned 1 becomes
                // "1".
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "[dbo].[AddUpdateGetFestivaMaster]", dtSet, tableNames, parameters);
                string sReturnCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string sReturnMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                List<FestivalBO> objFestivalBOList = new List<FestivalBO>();
                if (dtSet != null)
                {
                    // With no festival rows the procedure's code and message are still returned,
                    // RecordCount is 0 and responseObject is not assigned.
                    if (dtSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dtSet.Tables[0].Rows)
                        {
                            // A new list is made for each festival, so a festival with no images
                            // gets an empty list rather than null or another festival's images.
                            List<FestivalImageBO> objFestivalImagesList = new List<FestivalImageBO>();
                            if (dtSet.Tables[1].Rows.Count>0)
                            {
                                // Every image row is checked against every festival row, so 3
                                // festivals and 10 images make 30 comparisons. If the procedure
                                // returns only one table, Tables[1] throws and the whole call
                                // fails into the catch.
                                foreach (DataRow drLoop in dtSet.Tables[1].Rows)
                                {
                                    if (Convert.ToInt32(dr["FestivalId"]) == Convert.ToInt32(drLoop["FestivalId"]))
                                    {
                                        // Integer columns here must not be null, since
                                        // Convert.ToInt32 throws on DBNull and the catch then
                                        // discards the whole result. String columns read DBNull as
                                        // empty text. The Photo column goes to PhotoPath.
                                        objFestivalImagesList.Add(new FestivalImageBO
                                        {
                                            Id = Convert.ToInt32(drLoop["Id"]),
                                            FestivalId = Convert.ToInt32(drLoop["FestivalId"]),
                                            FestivalImage = Convert.ToString(drLoop["FestivalImage"]),
                                            FileType = Convert.ToString(drLoop["FileType"]),
                                            CreatedBy = Convert.ToInt32(drLoop["CreatedBy"]),
                                            ProfileId = Convert.ToInt32(drLoop["ProfileId"]),
                                            AppAccessId = Convert.ToString(drLoop["AppAccessId"]),
                                            Name = Convert.ToString(drLoop["Name"]),
                                            Designation = Convert.ToString(drLoop["Designation"]),
                                            Institution = Convert.ToString(drLoop["Institution"]),
                                            PhotoPath = Convert.ToString(drLoop["Photo"])
                                        });
                                    }
                                }
                            }
                            
                            // IsActive is sent as a string but read back here as an integer, and
                            // MonthName comes from the MName column.
                            objFestivalBOList.Add(new FestivalBO
                            {
                                FestivalId = Convert.ToInt32(dr["FestivalId"]),
                                FestivalName = Convert.ToString(dr["FestivalName"]),
                                FestivalDate = Convert.ToString(dr["FestivalDate"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                MonthName = Convert.ToString(dr["MName"]),
                                FestivalImagesList = objFestivalImagesList
                            });
                        }
                        objResponse.responseObject = objFestivalBOList;
                        objResponse.responseCode = sReturnCode;
                        // The count covers festival rows only; images are not counted.
                        objResponse.RecordCount = dtSet.Tables[0].Rows.Count;
                        objResponse.responseMessage = sReturnMessage;
                    }
                    else
                    {
                        objResponse.responseCode = sReturnCode;
                        objResponse.responseMessage = sReturnMessage;
                        objResponse.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure sets code "0", a count of 0 and the exception text, and rows mapped
                // before the failure are dropped.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;

        }
    }
}
