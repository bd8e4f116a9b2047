/*
 * Data shapes for assigning a frame to a school branch under frame, thanks and general categories,
 * plus a response wrapper. Each row carries both the ids and the display fields, such as names and
 * logos, so one type serves both input and listing.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class AssignFrameMasterBO
    {
        public string Action { get; set; }
        public int AssignFrameId { get; set; }
        public int FrameId { get; set; }
        /// <summary>
        /// SchoolId, BranchId and every category id are strings here, while AssignCompulsoryFieldBO
        /// uses ints for its ids. Any numeric conversion or check must happen outside this type.
        /// </summary>
        public string SchoolId { get; set; }
        public string BranchId { get; set; }
        public string Title { get; set; }
        public string SectionImage { get; set; }
        public string ThanksCategoryId { get; set; }
        public string FrameCategoryId { get; set; }
        public string CategoryId { get; set; }
        /// <summary>
        /// IsActive is a string in this type, so nothing limits it to a two-state flag.
        /// </summary>
        public string IsActive { get; set; }
        public string CreatedBy { get; set; }
        public string CompanyName { get; set; }
        public string BranchName { get; set; }
        public string FrameCategoryName { get; set; }
        public string CategoryName { get; set; }
        public string CategoryLogo { get; set; }
        public string ThanksCategoryName { get; set; }
        public string ThanksCategoryLogo { get; set; }
        public string CreatedOn { get; set; }
        public string IpAddress { get; set; }
    }
    /// <summary>
    /// The wrapper uses the same four-part shape as the other response types in this namespace, and
    /// its count is not derived from the list.
    /// </summary>
    public class ResponseAssignFrameMasterBO
    {
        public List<AssignFrameMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
