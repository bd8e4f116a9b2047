/*
 * Describes a student for bed assignment, along with a response envelope listing such students. It
 * covers identity, class and section, admission and hostel numbers, and the names, phones and
 * images of the parents and two guardians. It also gives the building, block, floor, room and bed
 * where the student is placed.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Hostel.BO
{
    public class GetBedForAssignListBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public string RollNo { get; set; }
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string StudentImage { get; set; }
        public int GenderId { get; set; }
        public string Gender { get; set; }
        public string ClassMasterName { get; set; }
        public string SectionName { get; set; }
        public string AdmissionNumber { get; set; }
        /// <summary>
        /// HostelNo and AdmissionNumber are strings, so leading zeros or letters are kept as given.
        /// </summary>
        public string HostelNo { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        public string BlockName { get; set; }
        public int BlockId { get; set; }
        public string BuildingName { get; set; }
        public int BuildingId { get; set; }
        public string FloorName { get; set; }
        public int FloorId { get; set; }
        public string RoomNo { get; set; }
        public int RoomId { get; set; }
        /// <summary>
        /// Each location level pairs an int id with a text name, except the bed, whose BedNo is
        /// numeric like BedId.
        /// </summary>
        public int BedNo { get; set; }
        public int BedId { get; set; }
        public string MobileNo { get; set; }
        /// <summary>
        /// Image fields are plain strings, and this class does not fix whether they hold paths or
        /// encoded data.
        /// </summary>
        public string GuardianImage1 { get; set; }
        public string FatherImage { get; set; }
        public string MotherImage { get; set; }
        /// <summary>
        /// Guardian details come in numbered pairs, 1 and 2, each with a name, a mobile number and
        /// an image.
        /// </summary>
        public string Guardian1Name { get; set; }
        public string Guardian2Name { get; set; }
        public string Guardian1Mobile { get; set; }
        public string Guardian2Mobile { get; set; }
        public string GuardianImage2 { get; set; }
    }
    public class ResponseGetBedForAssignListBO
    {
        public List<GetBedForAssignListBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
