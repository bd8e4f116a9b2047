/*
 * Saves, updates, removes or fetches frame assignments through one stored procedure, and maps its
 * result rows into a response object. A caller reaches the shared instance through _getInstance
 * and passes an AssignFrameMasterBO whose Action decides which parameters carry real values and
 * which are sent as database nulls. The connection string is read from the application-wide
 * "Setting" hashtable on each call, so the method needs a live HttpContext. Every failure, from a
 * null Action to a bad column value, ends in the catch, which reports code "0" with the exception
 * text instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using BusinessLayer.CommonClass;
using BusinessLayer.SuperAdmin.BO;

using dal;

namespace BusinessLayer.SuperAdmin.API
{
    public class AssignFrameMaster
    {
        private static AssignFrameMaster assignFrameMaster;
        /// <summary>
        /// Lazily created shared instance. There is no lock, so two first calls on different
        /// threads can each build one; each call keeps its result list in a local.
        /// </summary>
        public static AssignFrameMaster _getInstance
        {
            get
            {
                if (assignFrameMaster == null)
                {
                    assignFrameMaster = new AssignFrameMaster();
                }
                return assignFrameMaster;
            }
        }

        public ResponseAssignFrameMasterBO AddUpdateGetAssignFrameMaster(AssignFrameMasterBO objAssignFrameMasterBO)
        {
            ResponseAssignFrameMasterBO objResponseBO = new ResponseAssignFrameMasterBO();
            try
            {
                Hashtable iHtPara = new Hashtable();
                // The casts expect Application["Setting"] to be a Hashtable holding a string under
                // "ConnectionString". If the entry is absent, the outer indexing throws, and a
                // non-string value throws on the cast, both ending in the catch.
                string connstr = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor objCmdExec = new CommandExecutor(connstr, true);
                DataSet ds = new DataSet();
                string[] strTableNames = { "AssignFrameMaster" };
                SpParameters objSpPara = new SpParameters(RdbmsType.SqlServer);
                objSpPara.Add("@Action", DbType.String, objAssignFrameMasterBO.Action, ParameterDirection.Input);
                
                // For Action "Update", ToLower yields "update", so this branch runs and the
                // caller's AssignFrameId is sent. A null Action throws here at the latest, and the
                // catch reports it.
                if (objAssignFrameMasterBO.Action.ToLower() == "save" || objAssignFrameMasterBO.Action.ToLower() == "update")
                {
                    if (objAssignFrameMasterBO.Action.ToLower() == "save")
                    {
                        objSpPara.Add("@AssignFrameId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpPara.Add("@AssignFrameId", DbType.Int32, objAssignFrameMasterBO.AssignFrameId, ParameterDirection.Input); 
                    }
                    // @FrameId is added only on save and update; the remove and fetch branch does
                    // not add it at all.
                    objSpPara.Add("@FrameId", DbType.Int32, objAssignFrameMasterBO.FrameId, ParameterDirection.Input);
                    objSpPara.Add("@SchoolId", DbType.String, objAssignFrameMasterBO.SchoolId, ParameterDirection.Input);
                    objSpPara.Add("@BranchId", DbType.String, objAssignFrameMasterBO.BranchId, ParameterDirection.Input);
                    objSpPara.Add("@Title", DbType.String, objAssignFrameMasterBO.Title, ParameterDirection.Input);
                    objSpPara.Add("@SectionImage", DbType.String, objAssignFrameMasterBO.SectionImage, ParameterDirection.Input);
                    objSpPara.Add("@ThanksCategoryId", DbType.Int32, objAssignFrameMasterBO.ThanksCategoryId, ParameterDirection.Input);
                    objSpPara.Add("@FrameCategoryId", DbType.String, objAssignFrameMasterBO.FrameCategoryId, ParameterDirection.Input);
                    objSpPara.Add("@CategoryId", DbType.String, objAssignFrameMasterBO.CategoryId, ParameterDirection.Input);
                    objSpPara.Add("@IsActive", DbType.String, objAssignFrameMasterBO.IsActive, ParameterDirection.Input);
                    objSpPara.Add("@CreatedBy", DbType.String, objAssignFrameMasterBO.CreatedBy, ParameterDirection.Input);
                    // @CreatedOn is sent as null even on save, so no timestamp goes from this
                    // layer.
                    objSpPara.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);

                }
                else
                {
                    // Any Action other than save, update or remove, such as a fetch, falls to the
                    // inner else and sends @AssignFrameId as null along with every other field.
                    if (objAssignFrameMasterBO.Action.ToLower() == "remove")
                    {
                        objSpPara.Add("@AssignFrameId", DbType.Int32, objAssignFrameMasterBO.AssignFrameId, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpPara.Add("@AssignFrameId", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                    }
                    objSpPara.Add("@ThanksCategoryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@FrameCategoryId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@CategoryId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@SchoolId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@BranchId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@Title", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@SectionImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@IsActive", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // These three are added after the branch for every action, so each call passes the
                // caller's IP address and receives the two output values.
                objSpPara.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // The output parameters are read only after ExecuteDataSet returns. The
                // procedure's status code and message come back through them, not through the
                // result rows.
                objSpPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCmdExec.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[AddUpdategetAssignCategoryFrame]", ds, strTableNames, objSpPara);
                // Convert.ToString turns null or DBNull into an empty string, so rescode may be ""
                // rather than null.
                string rescode = Convert.ToString(objSpPara.GetOutputParamValue("@Rcode"));
                string resmessage = Convert.ToString(objSpPara.GetOutputParamValue("@Rmessage"));
                // The list is rebuilt on every call, local to the call, so concurrent requests on
                // the shared instance keep their own rows.
                List<AssignFrameMasterBO> objAssignFrameMasterBOList = new List<AssignFrameMasterBO>();   
                // If the DataSet holds no table, Tables[0] throws and the catch reports code "0".
                if (ds != null)
                {

                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Every column named here must exist in the result, or the indexer
                            // throws ArgumentException. A DBNull AssignFrameId also throws in
                            // Convert.ToInt32. Either case discards all rows built so far and
                            // yields code "0". The string fields go through Convert.ToString,
                            // which turns DBNull into an empty string.
                            objAssignFrameMasterBOList.Add(new AssignFrameMasterBO
                            {
                                AssignFrameId = Convert.ToInt32(dr["AssignFrameId"]),
                                FrameCategoryId = Convert.ToString(dr["FrameCategoryId"]),
                                SchoolId = Convert.ToString(dr["SchoolId"]),
                                CompanyName = Convert.ToString(dr["CompanyName"]),
                                BranchId = Convert.ToString(dr["BranchId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                FrameCategoryName = Convert.ToString(dr["FrameCategoryName"]),
                                CategoryName = Convert.ToString(dr["CategoryName"]),
                                CategoryLogo = Convert.ToString(dr["CategoryLogo"]),
                                Title = Convert.ToString(dr["Title"]),
                                SectionImage = Convert.ToString(dr["SectionImage"]),
                                ThanksCategoryId = Convert.ToString(dr["ThanksCategoryId"]),
                                ThanksCategoryName= Convert.ToString(dr["ThanksCategoryName"]),
                                ThanksCategoryLogo= Convert.ToString(dr["ThanksCategoryLogo"]),
                                CategoryId = Convert.ToString(dr["CategoryId"]),
                                IsActive = Convert.ToString(dr["IsActive"]),
                                CreatedBy = Convert.ToString(dr["CreatedBy"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"]),
                                IpAddress = Convert.ToString(dr["IpAddress"])
                            });
                        }
                        objResponseBO.responseObject = objAssignFrameMasterBOList;
                        objResponseBO.responseCode = rescode;
                        // RecordCount equals the number of rows mapped. For example, three result
                        // rows give a list of three and RecordCount 3.
                        objResponseBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseBO.responseMessage = resmessage;
                    }
                    else
                    {
                        // When there are no rows, responseObject is not assigned, and only the
                        // code, the message and a zero count are set.
                        objResponseBO.responseCode = rescode;
                        objResponseBO.responseMessage = resmessage;
                        objResponseBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Code "0" marks a failure caught here. The message is the exception text, and any
                // code the procedure had returned is replaced.
                objResponseBO.responseCode = "0";
                objResponseBO.RecordCount = 0;
                objResponseBO.responseMessage = ex.Message;

            }
            return objResponseBO;
        }

        public List<AssignFrameMasterBO> objAssignFrameMasterBOList { get; set; }
    }
}
