/*
 * Sends a group-member request to one stored procedure and turns the result into a response
 * object. The request's member list becomes a table-valued parameter, and its scalar fields become
 * input parameters. The procedure's @Rcode and @Rmessage outputs become the response code and
 * message. Rows of the first returned table map column by column into member records, wrapped in a
 * single request-shaped object. Any exception, such as a missing HTTP context, a null member list
 * or a DBNull in a numeric column, becomes a response with code "0" and the exception text.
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
    /// The instance is created lazily on the first read of _getInstance and then reused for every
    /// later call in the process.
    /// </summary>
    public class AddGroupMember
    {
        private static AddGroupMember addgroupmember;
        public static AddGroupMember _getInstance
        {
            get
            {

                if (addgroupmember == null)
                {
                    addgroupmember = new AddGroupMember();
                }
                return addgroupmember;
            }
        }
        public List<AddGroupMemberList> objGroupMember { get; set; }
        public ResponseAddGroupMemberBO SaveGetAddGroupMember(AddGroupMemberBO objAddGroupMember)
        {
            ResponseAddGroupMemberBO objResponse = new ResponseAddGroupMemberBO();
            try
            {
                DataSet objData = new DataSet();
                // The connection string comes from a Hashtable stored under
                // Application["Setting"], so the call needs a live HTTP context; without one the
                // lookup throws and the catch block answers with code "0".
                String myConnectionString = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                // Columns added by name default to string type, so each MemberId is stored as text
                // in the table-valued parameter sent as @tvp.
                DataTable tb_AddGroupMembers = new DataTable();
                tb_AddGroupMembers.Columns.Add("MemberId");
                tb_AddGroupMembers.Columns.Add("MemberType");
                
                // A null AddGroupMemberList throws here, before any database work, and an empty
                // list sends an empty table.
                foreach (AddGroupMemberList list in objAddGroupMember.AddGroupMemberList)
                {

                    tb_AddGroupMembers.Rows.Add(list.MemberId,
                                            list.MemberType                                           
                                    );
                }



                CommandExecutor CommandExecutor = new CommandExecutor(myConnectionString, true);
                String[] Tablename = { "Group Member" };

                SpParameters ObjSP = new SpParameters(RdbmsType.SqlServer);
                ObjSP.Add("@Action", DbType.String, objAddGroupMember.Action, ParameterDirection.Input);
                ObjSP.AddSQL("@tvp", SqlDbType.Structured, tb_AddGroupMembers, ParameterDirection.Input);
                ObjSP.Add("@GroupId", DbType.Int32, objAddGroupMember.GroupId, ParameterDirection.Input);
                ObjSP.Add("@BranchId", DbType.Int32, objAddGroupMember.BranchId, ParameterDirection.Input);               
                ObjSP.Add("@CreatedBy", DbType.Int32, objAddGroupMember.CreatedBy, ParameterDirection.Input);               
                ObjSP.Add("@IsActive", DbType.Int32, objAddGroupMember.IsActive, ParameterDirection.Input);              
                ObjSP.Add("@UpdatedBy", DbType.Int32, objAddGroupMember.UpdatedBy, ParameterDirection.Input);
                ObjSP.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);             
                // These output parameters are only read after the procedure runs; their seeded
                // values 0 and "" are placeholders for the direction.
                ObjSP.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                ObjSP.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);


                CommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[ChattingApp].[AddGroupMember]", objData, Tablename, ObjSP);
                // Convert.ToString yields an empty string for null or DBNull, so a procedure that
                // leaves @Rcode unset gives responseCode "".
                String rcode = Convert.ToString(ObjSP.GetOutputParamValue("@Rcode"));
                String rmessage = Convert.ToString(ObjSP.GetOutputParamValue("@Rmessage"));
                List<AddGroupMemberList> objGroupMember = new List<AddGroupMemberList>();


                if (objData != null)
                {
                    if (objData.Tables.Count > 0)
                    {
                        // Only the first result table is read. Every listed column must exist, and
                        // a DBNull in any Convert.ToInt32 field throws and discards the rows
                        // already built.
                        foreach (DataRow row in objData.Tables[0].Rows)
                        {
                           
                            objGroupMember.Add(new AddGroupMemberList
                            {
                                 GroupMemberId = Convert.ToInt32(row["GroupMemberId"]),
                                 GroupId = Convert.ToInt32(row["GroupId"]),
                                 MemberId = Convert.ToInt32(row["MemberId"]),
                                 MemberType = Convert.ToString(row["MemberType"]),
                                 BranchId = Convert.ToInt32(row["BranchId"]),
                                 CreatedBy = Convert.ToInt32(row["CreatedBy"]),
                                 CreatedOn = Convert.ToString(row["CreatedOn"]),
                                 UpdatedBy = Convert.ToInt32(row["UpdatedBy"]),
                                 UpdatedOn = Convert.ToString(row["UpdatedOn"]),
                                 IPAddress = Convert.ToString(row["IPAddress"]),
                                 IsActive = Convert.ToInt32(row["IsActive"]),
                                 MemberName = Convert.ToString(row["MemberName"]),
                            });
                            

                        }
                    }
                    // For example, a first table with 3 rows gives RecordCount 3, and no tables at
                    // all gives 0.
                    objResponse.RecordCount = objData.Tables.Count > 0 ? objData.Tables[0].Rows.Count : 0;
                }
                else
                {
                    objResponse.RecordCount = 0;

                }
                // On success responseObject always holds exactly one wrapper, whose
                // AddGroupMemberList may be empty.
                List<AddGroupMemberBO> objResponseObj = new List<AddGroupMemberBO>();
                objResponseObj.Add(new AddGroupMemberBO { AddGroupMemberList = objGroupMember });

                objResponse.responseCode = rcode;
                objResponse.responseMessage = rmessage;
                objResponse.responseObject = objResponseObj;

                return objResponse;
            }
            catch (Exception e)
            {
                // On failure responseObject stays null and the code is the string "0", which
                // callers must tell apart from whatever codes the procedure returns.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = e.Message;

            }
            // This return is reached only when the catch block has run.
            return objResponse;

        }
    }
}
