/*
 * Prize data shapes for several uses. GetPriceTblDetailsBO describes a prize and can group prizes
 * by position through PositionList and PositionListNested. OTPVerifyBO is a flat record of a
 * student's prize, distributor and pickup details. PrizeBO and OTP are small request shapes keyed
 * by branch and app access id. ResponsePriceTblBO wraps only GetPriceTblDetailsBO, while the other
 * types here have no wrapper of their own.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    /// <summary>
    /// The flat prize fields and PositionList sit side by side, so one object can be either one
    /// prize or a grouped list.
    /// </summary>
    public class GetPriceTblDetailsBO
    {
        public string Action { get; set; }
        public string PrizeName { get; set; }
        public string PrizeType { get; set; }
        public string PrizePhoto { get; set; }
        public string PrizeDate { get; set; }
        public string PrizePosition { get; set; }
        public string PrizeDescription { get; set; }
        public int PrizeId { get; set; }
        public string PrizeNote { get; set; }
        /// <summary>
        /// PositionList groups prizes in two levels: each entry has a PrizePosition and a list of
        /// prizes. PrizePosition also appears on each nested prize, and nothing keeps the two in
        /// step.
        /// </summary>
        public List<PositionList> PositionList { get; set; }
        public int ItemId { get; set; }
        public int ReferCount { get; set; }
    }
    public class OTPVerifyBO
    {
        /// <summary>
        /// OTPVerifyBO uses camelCase names, unlike the PascalCase used elsewhere in this
        /// namespace.
        /// </summary>
        public int assignId { get; set; }
        public int distributorId { get; set; }
        public string studentName { get; set; }
        public int studentId { get; set; }
        public string mobile { get; set; }
        public string fatherName { get; set; }
        public string motherName { get; set; }
        public string className { get; set; }
        public int classId { get; set; }
        public string sectioName { get; set; }
        public int sectionId { get; set; }
        public string position { get; set; }
        /// <summary>
        /// prizeOTP is an int.
        /// </summary>
        public int prizeOTP { get; set; }
        public string examName { get; set; }
        public string examDate { get; set; }
        public string prizeName { get; set; }
        public string prizePhoto { get; set; }
        public string name { get; set; }
        public string contactPerson { get; set; }
        public string contactNo { get; set; }
        public string pickupAddress { get; set; }
        public string location { get; set; }
        public string prizeDistributionDate { get; set; }
        /// <summary>
        /// prizeTakenStatus, prizeTakenTime and prizeTakenPhoto are strings and are null until set.
        /// </summary>
        public string prizeTakenStatus { get; set; }
        public string school { get; set; }
        public string remarks { get; set; }
        public string prizeTakenTime { get; set; }
        public string prizeTakenPhoto { get; set; }
    }
    public class PrizeBO
    {
        public int AssignId { get; set; }
        public string Photo { get; set; }
        /// <summary>
        /// AppAccessId is an int here and in OTP, but a string in FestivalBO and GreetingAppUserBO.
        /// </summary>
        public int AppAccessId { get; set; }
        public int StudentId { get; set; }
        public int BranchId { get; set; }
        /// <summary>
        /// FromDate and ToDate are strings, with no range check between them.
        /// </summary>
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string WinnerImage { get; set; }
    }
    /// <summary>
    /// OTP carries the code to verify together with the school, branch and app access ids, all as
    /// ints that default to 0.
    /// </summary>
    public class OTP
    {
        public int VerifyOTP { get; set; }
        public int SchoolId { get; set; }
        public int BranchId { get; set; }
        public int AppAccessId { get; set; }
    }
    public class PositionList
    {
        public string PrizePosition { get; set; }
        public List<PositionListNested> PositionListNested { get; set; }
    }
    /// <summary>
    /// Each nested prize repeats the prize fields and adds ItemName, which the outer type does not
    /// have.
    /// </summary>
    public class PositionListNested
    {
        public int PrizeId { get; set; }
        public string PrizeName { get; set; }
        public string PrizeType { get; set; }
        public string PrizePhoto { get; set; }
        public string PrizeDate { get; set; }
        public string PrizePosition { get; set; }
        public string PrizeDescription { get; set; }
        public int ItemId { get; set; }
        public string ItemName { get; set; }
        public int ReferCount { get; set; }
    }
    /// <summary>
    /// The wrapper lists GetPriceTblDetailsBO only.
    /// </summary>
    public class ResponsePriceTblBO
    {
        public List<GetPriceTblDetailsBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
