/*
 * Plain data holders for adding members to a chat group. AddGroupMemberBO carries group-level
 * values and a list of AddGroupMemberList rows, one per member. ResponseAddGroupMemberBO wraps a
 * list of the request shape with a code, a message and a record count. No logic runs here, so
 * every value is exactly what the caller or a data reader set.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.ChattingApp.BO
{
    public class AddGroupMemberBO
    {
        public string Action { get; set; }
        public int GroupId { get; set; }
        public int BranchId{ get; set;}
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        /// <summary>
        /// The active flag is an int here, while GroupMasterBO uses a bool for the same name.
        /// </summary>
        public int IsActive { get; set; }
        public string UpdatedOn { get; set; }
        public string IpAddress { get; set; }
        public List<AddGroupMemberList> AddGroupMemberList { get; set; }
    }
    
    public class AddGroupMemberList
    {
        public int GroupMemberId{ get; set; }
        public int GroupId { get; set; }
        public int MemberId { get; set; }
        public string MemberType { get; set; }
        public int BranchId { get; set; }
        public int CreatedBy { get; set; }
        public string CreatedOn { get; set; }
        public int UpdatedBy { get; set; }
        public string UpdatedOn { get; set; }
       public string IPAddress { get; set; }    
        public int IsActive { get; set; }
        public string MemberName { get; set; }
    }
    public class ResponseAddGroupMemberBO
    {
        public List<AddGroupMemberBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
