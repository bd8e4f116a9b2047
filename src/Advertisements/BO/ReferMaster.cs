/*
 * Property bags for a referral scheme: ReferMaster and ReferalCodeMaster describe a referral offer
 * and a user's code, ReferalCodeUsedUser lists who used a code, and the prize types cover exams,
 * prize lists, winners and distribution. Nested lists group rows under one request:
 * ReferPrizeWinnerUser holds ReferWinnerUserList rows under one ExamId and CreatedBy, and
 * ReferMasterBO holds AssignReferPrizesToUser rows under one distribution. No class validates or
 * computes anything, and dates are strings throughout, so their format and ordering depend on
 * whoever fills them.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Advertisements.BO
{
    public class ReferMaster
    {
        public int Id { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public string Title { get; set; }
        public string Descriptions { get; set; }
        public string Terms { get; set; }
        public string CreatedOn { get; set; }
        public bool IsActive { get; set; }
        public int AppAccessId { get; set; }
    }
    public class ReferalCodeMaster
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int UserId { get; set; }
        public string UserType { get; set; }
        public int AppAccessId { get; set; }
        /// <summary>
        /// IsAgree is an int, unlike the bool IsActive on ReferMaster.
        /// </summary>
        public int IsAgree { get; set; }
        public string ReferalCode { get; set; }
        public string Title { get; set; }
        public string Descriptions { get; set; }
        public string Terms { get; set; }
        public string CreatedOn { get; set; }
    }
    public class ReferalCodeUsedUser
    {
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public string ReferalCode { get; set; }
        public int UserId { get; set; }
        public string UserName { get; set; }
        public int AppAccessId { get; set; }
        public string CreatedOn { get; set; }
    }
    public class ReferPrizeMasterDTO
    {
        public string Action { get; set; }
        public int PrizeId { get; set; }
        public string PrizeName { get; set; }
        public string PrizeType { get; set; }
        public string PrizePhoto { get; set; }
        public string PrizeDate { get; set; }
        public string PrizePosition { get; set; }
        public string PrizeDescription { get; set; }
    }
    public class StudentListForShareCode
    {
        public int StudentId { get; set; }
        /// <summary>
        /// StudentIds is a string kept alongside the int StudentId; its format is not defined here.
        /// </summary>
        public string StudentIds { get; set; }
        /// <summary>
        /// AppAccessId is a long here but an int on ReferMaster and ReferalCodeUsedUser.
        /// </summary>
        public long AppAccessId { get; set; }
        public string StudentName { get; set; }
        public string StudentImage { get; set; }
        public string FatherName { get; set; }
        public string Class { get; set; }
        public string Section { get; set; }
        /// <summary>
        /// IsUsed is an int flag, not a bool.
        /// </summary>
        public int IsUsed { get; set; }
    }
    public class ReferExamListMaster
    {
        /// <summary>
        /// Year is an int, while ReferPrizeDistributionStd keeps ExamYear as a string.
        /// </summary>
        public int Year { get; set; }
        public string PrizeType { get; set; }
        public int Id { get; set; }
        public bool IsResultDeclared { get; set; }
        public string ExamName { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
    }
    public class ReferPrizeUserListMaster
    {
        public int ExamId { get; set; }
        public int UserId { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public string ReferalCode { get; set; }
        public string UserName { get; set; }
        public string UserType { get; set; }
        public string Class { get; set; }
        public string Section { get; set; }
        public string FatherName { get; set; }
        public string FatherJob { get; set; }
        public string MotherName { get; set; }
        public string MotherJob { get; set; }
        public string PrizeType { get; set; }
        /// <summary>
        /// ReferUsed holds a count; IsWinner and IsPreviousWinner are independent bools, so both
        /// may be true at once.
        /// </summary>
        public int ReferUsed { get; set; }
        public bool IsResultDeclared { get; set; }
        public bool IsWinner { get; set; }
        public bool IsPreviousWinner { get; set; }
    }
    public class ReferPrizeWinnerUser
    {
        public int ExamId { get; set; }
        public int CreatedBy { get; set; }
        /// <summary>
        /// The list is not initialized, so it is null until it is assigned or deserialized.
        /// </summary>
        public List<ReferWinnerUserList> referWinnerUserLists { get; set; }
    }
    public class ReferWinnerUserList
    {
        public int UserId { get; set; }
        /// <summary>
        /// Position is a string while ReferCount is an int.
        /// </summary>
        public string Position { get; set; }
        public int ReferCount { get; set; }
    }
    /// <summary>
    /// Mixes PascalCase and camelCase property names; with default Json.NET settings, as used in
    /// Program.Main, they are written exactly as declared.
    /// </summary>
    public class ReferPrizeDistributionStd
    {
        public string Action { get; set; }
        public string DistributionDate { get; set; }
        public string ContactPerson { get; set; }
        public string Name { get; set; }
        public string ContactNo { get; set; }
        public string Location { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public string remarks { get; set; }
        /// <summary>
        /// assigned is an int and IsDistributorAssign a separate bool; nothing here keeps the two
        /// consistent.
        /// </summary>
        public int assigned { get; set; }
        public int resultId { get; set; }
        public int examId { get; set; }
        public string position { get; set; }
        public int userId { get; set; }
        public int prizeId { get; set; }
        public int itemId { get; set; }
        public string examName { get; set; }
        public string ExamType { get; set; }
        public string ExamYear { get; set; }
        public string resultDate { get; set; }
        public string examstartDate { get; set; }
        public string examendDate { get; set; }
        public int ReferCount { get; set; }
        public string studentName { get; set; }
        public string className { get; set; }
        public string sectionName { get; set; }
        public string address { get; set; }
        public string itemName { get; set; }
        public string prizePhoto { get; set; }
        public string contact { get; set; }
        public bool IsDistributorAssign { get; set; }
    }
    public class ReferMasterBO
    {
        public string Action { get; set; }
        public string DistributionDate { get; set; }
        /// <summary>
        /// DistributionId is a string, although the other ids in this file are ints.
        /// </summary>
        public string DistributionId { get; set; }
        public string Remarks { get; set; }
        /// <summary>
        /// Null until it is assigned or deserialized, like referWinnerUserLists.
        /// </summary>
        public List<AssignReferPrizesToUser> AssignReferPrizesToUser { get; set; }
    }
    public class AssignReferPrizesToUser
    {
        public int PrizeId { get; set; }
        public int ResultId { get; set; }
        public int UserId { get; set; }
        public int ItemId { get; set; }
    }
}
