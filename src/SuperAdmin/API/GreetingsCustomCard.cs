/*
 * Adds, updates, deletes and reads greeting custom cards through the
 * [Greeting].[GreetingsCustomCard] stored procedure and returns the result as a
 * ResponseGreetingsCustomCardBO. Callers use the shared instance from _getInstance and call
 * AddUpdateGetGreetingsCustomCard with an Action and the card fields. The Action decides which
 * fields carry values and which go as DBNull. Every call also sends the caller's IP address and
 * reads back the @Rcode and @Rmessage outputs. Rows of the first result table become
 * GreetingsCustomCardBO items. Failures and empty results both carry a fixed message rather than
 * text from the procedure.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.API
{
    public class GreetingsCustomCard
    {
        private static GreetingsCustomCard greetingsCustomCard;
        /// <summary>
        /// Created on the first read and reused afterwards. The method keeps its data in locals, so
        /// no per-call state sits on the shared object.
        /// </summary>
        public static GreetingsCustomCard _getInstance
        {
            get
            {
                if (greetingsCustomCard == null)
                {
                    greetingsCustomCard = new GreetingsCustomCard();
                }
                return greetingsCustomCard;
            }
        }

        public List<BO.GreetingsCustomCardBO> objGreetingsCustomCardBOList { get; set; }

        /// <summary>
        /// Every branch adds the same ten named input parameters. Only their values differ, so the
        /// procedure always receives one parameter list. A null Action throws at the first ToLower,
        /// and the catch turns that into code "0".
        /// </summary>
        public BO.ResponseGreetingsCustomCardBO AddUpdateGetGreetingsCustomCard(BO.GreetingsCustomCardBO objGreetingsCustomCardBO)
        {
            BO.ResponseGreetingsCustomCardBO objResponseGreetingsCustomCardBO = new BO.ResponseGreetingsCustomCardBO();
            try
            {
                System.Collections.Hashtable hshOutput = new System.Collections.Hashtable();
                dal.CommandExecutor cmdExecuter = new dal.CommandExecutor(((System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                System.Data.DataSet dsTemp = new System.Data.DataSet();

                // This name labels the first result table. Rows are read by index 0, so the text
                // does not affect the mapping.
                string[] tableNames = { "Greetings Custom Card" };
                dal.SpParameters sp = new dal.SpParameters(dal.RdbmsType.SqlServer);
                sp.Add("@Action", System.Data.DbType.String, objGreetingsCustomCardBO.Action, System.Data.ParameterDirection.Input);

                if (objGreetingsCustomCardBO.Action.ToLower() == "save" || objGreetingsCustomCardBO.Action.ToLower() == "update")
                {
                    // A save sends CustomCardId as DBNull, while an update sends the caller's id.
                    // Both actions send the same remaining fields.
                    if (objGreetingsCustomCardBO.Action.ToLower() == "save")
                    {
                        sp.Add("@CustomCardId", System.Data.DbType.Int32, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    }
                    else
                    {
                        sp.Add("@CustomCardId", System.Data.DbType.Int32, objGreetingsCustomCardBO.CustomCardId, System.Data.ParameterDirection.Input);
                    }

                    sp.Add("@BranchId", System.Data.DbType.Int32, objGreetingsCustomCardBO.BranchId, System.Data.ParameterDirection.Input);
                    sp.Add("@SchoolId", System.Data.DbType.Int32, objGreetingsCustomCardBO.SchoolId, System.Data.ParameterDirection.Input);
                    sp.Add("@CustomCardName", System.Data.DbType.String, objGreetingsCustomCardBO.CustomCardName, System.Data.ParameterDirection.Input);
                    sp.Add("@CustomCardImage", System.Data.DbType.String, objGreetingsCustomCardBO.CustomCardImage, System.Data.ParameterDirection.Input);
                    sp.Add("@IsActive", System.Data.DbType.Int32, objGreetingsCustomCardBO.IsActive, System.Data.ParameterDirection.Input);
                    // CreatedOn and UpdatedOn are always DBNull. CreatedBy and UpdatedBy are both
                    // taken from the caller on save as well as on update.
                    sp.Add("@CreatedOn", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@CreatedBy", System.Data.DbType.String, objGreetingsCustomCardBO.CreatedBy, System.Data.ParameterDirection.Input);
                    sp.Add("@UpdatedOn", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@UpdatedBy", System.Data.DbType.String, objGreetingsCustomCardBO.UpdatedBy, System.Data.ParameterDirection.Input);
                }
                else if (objGreetingsCustomCardBO.Action.ToLower() == "delete")
                {
                    // A delete identifies the card by CustomCardId alone and sends every other
                    // field as DBNull.
                    sp.Add("@CustomCardId", System.Data.DbType.Int32, objGreetingsCustomCardBO.CustomCardId, System.Data.ParameterDirection.Input);
                    sp.Add("@BranchId", System.Data.DbType.Int32, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@SchoolId", System.Data.DbType.Int32, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@CustomCardName", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@CustomCardImage", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@IsActive", System.Data.DbType.Int32, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@CreatedOn", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@CreatedBy", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@UpdatedOn", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@UpdatedBy", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                }
                else
                {
                    // Any Action other than save, update or delete lands here, including a read.
                    // It keeps the caller's CustomCardId and sends everything else as DBNull.
                    sp.Add("@CustomCardId", System.Data.DbType.Int32, objGreetingsCustomCardBO.CustomCardId, System.Data.ParameterDirection.Input);
                    sp.Add("@BranchId", System.Data.DbType.Int32, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@SchoolId", System.Data.DbType.Int32, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@CustomCardName", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@CustomCardImage", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@IsActive", System.Data.DbType.Int32, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@CreatedOn", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@CreatedBy", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@UpdatedOn", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    sp.Add("@UpdatedBy", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                }
                // The IP address is added after the branch, so every Action sends it.
                sp.Add("@IpAddress", System.Data.DbType.String, CommonClass.CommonMethods.GetIPAddress(), System.Data.ParameterDirection.Input);
                sp.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                sp.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);

                cmdExecuter.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "[Greeting].[GreetingsCustomCard]", dsTemp, tableNames, sp);

                string rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                #region datatable to model convert
                List<BO.GreetingsCustomCardBO> objGreetingsCustomCardBOList = new List<BO.GreetingsCustomCardBO>();
                if (dsTemp != null)
                {
                    if (dsTemp.Tables[0].Rows.Count > 0)
                    {
                        foreach (System.Data.DataRow dr in dsTemp.Tables[0].Rows)
                        {
                            // Each row must carry all twelve columns, including IpAddress and
                            // DesignCount. A missing column, or DBNull in any of the five
                            // Convert.ToInt32 fields, throws and ends in code "0". String columns
                            // that are DBNull become "".
                            objGreetingsCustomCardBOList.Add(new BO.GreetingsCustomCardBO
                            {
                                CustomCardId = Convert.ToInt32(dr["CustomCardId"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                SchoolId = Convert.ToInt32(dr["SchoolId"]),
                                CustomCardName = Convert.ToString(dr["CustomCardName"]),
                                CustomCardImage = Convert.ToString(dr["CustomCardImage"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"]),
                                CreatedBy = Convert.ToString(dr["CreatedBy"]),
                                UpdatedOn = Convert.ToString(dr["UpdatedOn"]),
                                UpdatedBy = Convert.ToString(dr["UpdatedBy"]),
                                IpAddress = Convert.ToString(dr["IpAddress"]),
                                DesignCount= Convert.ToInt32(dr["DesignCount"]),
                            });
                        }
                        objResponseGreetingsCustomCardBO.responseObject = objGreetingsCustomCardBOList;
                        objResponseGreetingsCustomCardBO.responseCode = rcode;
                        // RecordCount equals the number of rows mapped. For example, five rows
                        // give five items and RecordCount 5.
                        objResponseGreetingsCustomCardBO.RecordCount = dsTemp.Tables[0].Rows.Count;
                        objResponseGreetingsCustomCardBO.responseMessage = rmessage;

                    }
                    else
                    {
                        // Unlike the other methods, an empty result drops the procedure's rmessage,
                        // and the message is fixed text.
                        objResponseGreetingsCustomCardBO.responseCode = rcode;
                        objResponseGreetingsCustomCardBO.responseMessage = "Message Not Available";
                        objResponseGreetingsCustomCardBO.RecordCount = 0;
                    }
                }
                #endregion
            }
            catch (Exception)
            {
                // The exception is discarded. The caller gets code "0" and the same fixed message
                // used for an empty result, so only responseCode tells a failure apart from a
                // successful empty read.
                objResponseGreetingsCustomCardBO.responseCode = "0";
                objResponseGreetingsCustomCardBO.RecordCount = 0;
                objResponseGreetingsCustomCardBO.responseMessage = "Message Not Available";
            }
            return objResponseGreetingsCustomCardBO;
        }
    }
}
