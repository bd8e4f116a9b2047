/*
 * Describes a class-incharge assignment that links a staff member to a class and section within a
 * branch. It also carries display fields such as the staff member's name, code and image.
 * ResponseClassInchargeBO wraps a list of these with a response code, message and record count.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    public class ClassInchargeBO
    {
        public int BranchId { get; set; }
        /// <summary>
        /// ClassInchargeId and StaffId are short, capped at 32767, while the other ids are int.
        /// Assigning a larger int needs an explicit cast, which in an unchecked context wraps:
        /// 40000 becomes -25536.
        /// </summary>
        public short ClassInchargeId { get; set; }
        public short StaffId { get; set; }
        public string StaffName { get; set; }
        public string FatherName { get; set; }
        public string StaffCode { get; set; }
        public string ImagePath { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int CreatedBy { get; set; }
    }

    public class ResponseClassInchargeBO
    {
        public List<ClassInchargeBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
