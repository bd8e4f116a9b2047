/*
 * Data shapes for chat groups. GroupMasterBO holds one group's name, image, description, creator,
 * branch and member fields plus a list of GroupMasterList rows, and ResponseGroupMasterBO returns
 * a list of headers with a code, a message and a count. The row type adds CreatedOn and Message,
 * which the header lacks.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.ChattingApp.BO
{
    public class GroupMasterBO
    {
        public string Action { get; set; }
        public int GroupId { get; set; }
        public string GroupName { get; set; }
        public string GroupImage { get; set; }
        public string GroupDiscription { get; set; }
        public int CreatedBy { get; set; }
        public int updatedBy { get; set; }
        public int BranchId { get; set; }
        /// <summary>
        /// A bool here, while GroupMasterList.IsActive and the other chat types store the flag as
        /// an int, so code that moves values between them must convert.
        /// </summary>
        public bool IsActive { get; set; }
        public string IPAddress { get; set; }
        public string MemberType { get; set; }
        public int MemberId { get; set; }
        public List<GroupMasterList> GroupMasterList { get; set; }


    }
    public class GroupMasterList
    {
        public int GroupId { get; set; }
        public int BranchId { get; set; }
        public string GroupName { get; set; }
        public string GroupImage { get; set; }
        public string GroupDiscription { get; set; }
        public int CreatedBy { get; set; }
        public string CreatedOn { get; set; }
        public string IPAddress { get; set; }
        public int IsActive { get; set; }
        public string Message { get; set; }

    }
    public class ResponseGroupMasterBO
    {
        public List<GroupMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
