/*
 * Creates or queries chat groups through one stored procedure and maps the first returned table
 * into group records. Group, member, name, image, description, branch and active flag go in as
 * input parameters, together with the caller's IP address. @Rcode and @Rmessage come back as the
 * response code and message. The mapped list is wrapped in a single request-shaped object. Any
 * exception becomes a response with code "0" and the exception text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.ChattingApp.BO;
using BusinessLayer.CommonClass;
using System.Collections;
using System.Web;
using System.Transactions;
using System.Configuration;
using dal;

namespace BusinessLayer.ChattingApp.API
{
    /// <summary>
    /// The lazily created shared instance is returned by _getInstance; this method never writes to
    /// objGroupMember.
    /// </summary>
    public class GroupMaster
    {
        private static GroupMaster groupmaster;
        public static GroupMaster _getInstance
        {
            get
            {

                if (groupmaster == null)
                {
                    groupmaster = new GroupMaster();
                }
                return groupmaster;
            }
        }
        public List<GroupMasterList> objGroupMember { get; set; }
        public ResponseGroupMasterBO CreateNewGroup(GroupMasterBO objGroupMaster)
        {
            ResponseGroupMasterBO objResponse = new ResponseGroupMasterBO();
            try
            {
                // The method depends on an HTTP request context for the connection string; without
                // one it fails into the catch block.
                String myConnectionString = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor objSql = new CommandExecutor(myConnectionString, true);

                DataSet objData = new DataSet();
                // This label only names the result table inside objData; the procedure called is
                // CreateChattingGroup.
                String[] Tablename = { "Category Master" };

                SpParameters casp = new SpParameters(RdbmsType.SqlServer);
                casp.Add("@Action", DbType.String, objGroupMaster.Action, ParameterDirection.Input);
                casp.Add("@GroupId", DbType.Int32, objGroupMaster.GroupId, ParameterDirection.Input);
                casp.Add("@MemberType", DbType.String, objGroupMaster.MemberType, ParameterDirection.Input);
                casp.Add("@MemberId", DbType.Int32, objGroupMaster.MemberId, ParameterDirection.Input);
                casp.Add("@GroupName", DbType.String, objGroupMaster.GroupName, ParameterDirection.Input);
                casp.Add("@CreatedBy", DbType.Int32, objGroupMaster.CreatedBy, ParameterDirection.Input);
                casp.Add("@updatedBy", DbType.Int32, objGroupMaster.updatedBy, ParameterDirection.Input);
                casp.Add("@GroupImage", DbType.String, objGroupMaster.GroupImage, ParameterDirection.Input);
                casp.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                casp.Add("@GroupDiscription", DbType.String, objGroupMaster.GroupDiscription, ParameterDirection.Input);
                casp.Add("@BranchId", DbType.Int32, objGroupMaster.BranchId, ParameterDirection.Input);
                casp.Add("@IsActive", DbType.Int32, objGroupMaster.IsActive, ParameterDirection.Input);
                casp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                casp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);


                // The method does no check of Action here; what the call does with the inputs is
                // left entirely to the procedure.
                objSql.ExecuteDataSet(CommandType.StoredProcedure, "[ChattingApp].[CreateChattingGroup]", objData, Tablename, casp);
                String rcode = Convert.ToString(casp.GetOutputParamValue("@Rcode"));
                String rmessage = Convert.ToString(casp.GetOutputParamValue("@Rmessage"));
                List<GroupMasterList> groupMembers = new List<GroupMasterList>();


                if (objData != null)
                {
                    if (objData.Tables.Count > 0)
                    {
                        // Only table 0 is mapped. The Message column is read per group row, and a
                        // DBNull in GroupId, BranchId, CreatedBy or IsActive makes Convert.ToInt32
                        // throw.
                        foreach (DataRow row in objData.Tables[0].Rows)
                        {
                           
                            groupMembers.Add(new GroupMasterList
                            {
                                GroupId = Convert.ToInt32(row["GroupId"]),
                                BranchId = Convert.ToInt32(row["BranchId"]),
                                GroupName = Convert.ToString(row["GroupName"]),
                                GroupImage = Convert.ToString(row["GroupImage"]),
                               
                                GroupDiscription = Convert.ToString(row["GroupDiscription"]),
                                CreatedBy = Convert.ToInt32(row["CreatedBy"]),
                                CreatedOn = Convert.ToString(row["CreatedOn"]),
                                IPAddress = Convert.ToString(row["IPAddress"]),
                                IsActive = Convert.ToInt32(row["IsActive"]),
                                Message = Convert.ToString(row["Message"]),
                            });
                            

                        }
                    }
                    // For example, two group rows give RecordCount 2, and a DataSet with no tables
                    // gives 0.
                    objResponse.RecordCount = objData.Tables.Count > 0 ? objData.Tables[0].Rows.Count : 0;
                }
                else
                {
                    objResponse.RecordCount = 0;

                }
                List<GroupMasterBO> objResponseObj = new List<GroupMasterBO>();
                // On success there is always one wrapper in responseObject, even when no rows came
                // back.
                objResponseObj.Add(new GroupMasterBO { GroupMasterList = groupMembers });

                objResponse.responseCode = rcode;
                objResponse.responseMessage = rmessage;
                objResponse.responseObject = objResponseObj;

                return objResponse;
            }
            catch (Exception e)
            {
                // responseObject stays null on failure, and the message carries the exception
                // text.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = e.Message;

            }
            return objResponse;

        }
    }
}
