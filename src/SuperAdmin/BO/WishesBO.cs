/*
 * Shapes for wishes data, each with a response wrapper that returns a list plus a code, message
 * and record count. WishesCategoryMasterBO carries a category or group with its frame image.
 * WishesMembersBO carries single-member fields and can also hold several members in
 * WishesMemberList.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class WishesCategoryMasterBO
    {
        public int BranchId { get; set; }
        public int SchoolId { get; set; }

        public int CreatedBy { get; set; }
        public int IsActive { get; set; }
        public string Action { get; set; }
        public int GroupId { get; set; }
        public string GroupName { get; set; }
        public int CategoryId { get; set; }
        public string CategoryName { get; set; }
        public string FrameImage { get; set; }
        /// <summary>
        /// TotalMember is a string, not a numeric type, so callers must parse it before doing
        /// arithmetic.
        /// </summary>
        public string TotalMember { get; set; }
        public string CreatedOn { get; set; }
    }
    public class ResponseWishesCategoryMasterBO
    {
        public List<WishesCategoryMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
    public class WishesMembersBO
    {
        public int BranchId { get; set; }
        public int FrameId { get; set; }
        public string FrameImage { get; set; }

        public int SchoolId { get; set; }

        public int CreatedBy { get; set; }
        public int IsActive { get; set; }
        public string Action { get; set; }
        public int GroupId { get; set; }
        public string GroupName { get; set; }
        public int CategoryId { get; set; }
        public string CategoryName { get; set; }
        public int MemberId { get; set; }
        public string MemberName { get; set; }
        public string MemberDate { get; set; }
        public string MemberImage { get; set; }
        public string FramedImage { get; set; }
        public string MemberStatus { get; set; }
        /// <summary>
        /// FromDate and ToDate are plain strings, and nothing in these types parses or checks their
        /// format.
        /// </summary>
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string CreatedOn { get; set; }
        /// <summary>
        /// Lets one object carry several members, each with only a name, a date and the two image
        /// fields; the single-member fields above sit alongside this list.
        /// </summary>
        public List<WishesMemberList> WishesMemberList { get; set; }
    }
    /// <summary>
    /// A trimmed member row that holds just the four fields a list entry needs.
    /// </summary>
    public class WishesMemberList
    {
        public string MemberName { get; set; }
        public string MemberDate { get; set; }
        public string MemberImage { get; set; }
        public string FramedImage { get; set; }
    }
    /// <summary>
    /// Same wrapper pattern as ResponseWishesCategoryMasterBO, but its list holds WishesMembersBO
    /// items.
    /// </summary>
    public class ResponseWishesMembersBO
    {
        public List<WishesMembersBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
