/*
 * Saves, updates, deletes or lists a branch's social-media entries through one stored procedure,
 * choosing from the caller's Action which parameters carry values.
 * AddUpdateGetSchoolSocialMediaDetail builds the parameter set and appends the caller's IP address
 * and the output code and message. It then runs the procedure and maps every returned row to a
 * SchoolSocialMediaDetailBO. The class is used through a lazily created shared instance, and
 * errors are returned as a code "0" response instead of being thrown.
 */
using BusinessLayer.EnquiryBot.BO;
using System;
using System.Collections.Generic;
using dal;
using System.Data;
using System.Collections;
using System.Web;
using BusinessLayer.CommonClass;

namespace BusinessLayer.EnquiryBot.API
{
    public class  SchoolSocialMediaDetail
    {
        private static SchoolSocialMediaDetail schoolSocialMediaDetail;

        /// <summary>
        /// First read creates the instance and later reads return the same one, so
        /// objSchoolSocialMediaDetailBOList is shared by all callers.
        /// </summary>
        public static SchoolSocialMediaDetail _getInstance
        {
            get
            {
                if (schoolSocialMediaDetail == null)
                {
                    schoolSocialMediaDetail = new SchoolSocialMediaDetail();

                }

                return schoolSocialMediaDetail;
            }
        }

        public List<SchoolSocialMediaDetailBO> objSchoolSocialMediaDetailBOList { get; set; }

        public ResponseSchoolSocialMediaDetailBO AddUpdateGetSchoolSocialMediaDetail(SchoolSocialMediaDetailBO objSchoolSocialMediaDetailBO)
        {
            ResponseSchoolSocialMediaDetailBO objResponseSchoolSocialMediaDetailBO = new ResponseSchoolSocialMediaDetailBO();
            try
            {
                Hashtable obj_Hashtable = new Hashtable();

                CommandExecutor ce = new CommandExecutor((string)(((((Hashtable)HttpContext.Current.Application["Setting"])))["ConnectionString"]), true);
                DataSet ds = new DataSet();
                // The label only names the table inside the data set; the rows are read back by
                // index 0.
                string[] TableNames = new string[]
                {
                 "Question Master",
                };

                SpParameters param = new SpParameters(RdbmsType.SqlServer);
                param.Add("@Action", DbType.String, objSchoolSocialMediaDetailBO.Action, ParameterDirection.Input);
                // Action is compared after ToLower, so "Save", "SAVE" and "save" all take this
                // branch. A null Action throws here and the call ends in the catch with code "0".
                if (objSchoolSocialMediaDetailBO.Action.ToLower() == "save" || objSchoolSocialMediaDetailBO.Action.ToLower() == "update")
                {

                    // A save sends DetailId as DBNull whatever the caller set, while an update
                    // passes the caller's value, e.g. Action "Update" with DetailId 7 sends 7.
                    if (objSchoolSocialMediaDetailBO.Action.ToLower() == "save")
                        param.Add("@DetailId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    else
                        param.Add("@DetailId", DbType.Int32, objSchoolSocialMediaDetailBO.DetailId, ParameterDirection.Input);
                    param.Add("@BranchId", DbType.Int32, objSchoolSocialMediaDetailBO.BranchId, ParameterDirection.Input);
                    param.Add("@Name", DbType.String, objSchoolSocialMediaDetailBO.Name, ParameterDirection.Input);
                    param.Add("@MediaIcon", DbType.String, objSchoolSocialMediaDetailBO.MediaIcon, ParameterDirection.Input);
                    // On save and update, IsActive, CreatedOn and UpdatedOn go as DBNull, so the
                    // caller's values for those fields are not sent.
                    param.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@CreatedBy", DbType.String, objSchoolSocialMediaDetailBO.CreatedBy, ParameterDirection.Input);
                    param.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@UpdatedBy", DbType.String, objSchoolSocialMediaDetailBO.UpdatedBy, ParameterDirection.Input);
                    param.Add("@UpdatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objSchoolSocialMediaDetailBO.Action.ToLower() == "Delete".ToLower())
                {
                    // Delete sends the caller's DetailId, BranchId and IsActive, and adds no
                    // UpdatedBy or UpdatedOn parameters at all.
                    param.Add("@DetailId", DbType.Int32, objSchoolSocialMediaDetailBO.DetailId, ParameterDirection.Input);
                    param.Add("@Name", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@BranchId", DbType.Int32, objSchoolSocialMediaDetailBO.BranchId, ParameterDirection.Input);
                    param.Add("@MediaIcon", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@IsActive", DbType.Int32, objSchoolSocialMediaDetailBO.IsActive, ParameterDirection.Input);
                    param.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);

                }
                else
                {
                    // Any other Action, such as a read, sends only Action and BranchId with
                    // values, besides the IP address added below; every other input is DBNull.
                    param.Add("@DetailId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@BranchId", DbType.Int32, objSchoolSocialMediaDetailBO.BranchId, ParameterDirection.Input);
                    param.Add("@Name", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@MediaIcon", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);

                }

                // The IP address comes from CommonMethods and is sent for every Action, after the
                // branch-specific parameters.
                param.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ce.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[SaveUpdateGetSocialMediaDetail]", ds, TableNames, param);


                string rCode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));



                List<SchoolSocialMediaDetailBO> localDetailList = new List<SchoolSocialMediaDetailBO>();
                // The shared property is pointed at this call's list before it is filled, so it
                // ends up holding the rows of the most recent call.
                objSchoolSocialMediaDetailBOList = localDetailList;
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // DetailId, BranchId and IsActive must not be DBNull, since
                            // Convert.ToInt32 throws on it and the whole response falls to the
                            // catch. Null text columns become empty strings. Every listed column
                            // must exist in the result, or the indexer throws too.
                            localDetailList.Add(new SchoolSocialMediaDetailBO()
                            {
                                DetailId = Convert.ToInt32(dr["DetailId"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                Name = Convert.ToString(dr["Name"]),
                                MediaIcon = Convert.ToString(dr["MediaIcon"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                CreatedBy = Convert.ToString(dr["CreatedBy"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"]),
                                UpdatedBy = Convert.ToString(dr["UpdatedBy"]),
                                UpdatedOn = Convert.ToString(dr["UpdatedOn"]),
                                IpAddress = Convert.ToString(dr["IpAddress"])
                            });
                        }

                        objResponseSchoolSocialMediaDetailBO.responseObject = localDetailList;
                        objResponseSchoolSocialMediaDetailBO.responseCode = rCode;
                        // RecordCount equals the rows in the first table, so a result of three
                        // entries gives RecordCount 3 and a three-item responseObject.
                        objResponseSchoolSocialMediaDetailBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseSchoolSocialMediaDetailBO.responseMessage = rMessage;
                    }
                    else
                    {
                      
                        // With no rows the procedure's code is still passed back but its message
                        // is replaced. A save that returns nothing therefore reports "Data Not
                        // Available" alongside whatever Rcode the procedure set.
                        objResponseSchoolSocialMediaDetailBO.responseCode = rCode;
                        objResponseSchoolSocialMediaDetailBO.responseMessage = "Data Not Available";
                        objResponseSchoolSocialMediaDetailBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {

                // Any exception ends here, including a missing settings entry, a null Action or a
                // bad column. The caller gets code "0", zero records and no responseObject.
                objResponseSchoolSocialMediaDetailBO.responseCode = "0";
                objResponseSchoolSocialMediaDetailBO.RecordCount = 0;
                objResponseSchoolSocialMediaDetailBO.responseMessage = "Data Not Available";
            }
            return objResponseSchoolSocialMediaDetailBO;
        }
    }
}
