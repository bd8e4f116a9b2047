/*
 * A package and its detail rows kept in one flat class: package fields (cost, validity, counts,
 * flags), detail fields (class or exam, detail type), display names and dates, plus an Action
 * string. ResponsePackage wraps a list with a code and message.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class Package
    {
        public int PackageId { get; set; }
        public string PackageName { get; set; }
        public string PackageCode { get; set; }
        public int ValidityInDays { get; set; }
        /// <summary>
        /// A decimal, so fractional costs such as 499.50 are kept exactly.
        /// </summary>
        public decimal PackageCost { get; set; }
        public int NoOfExam { get; set; }
        public int NoOfClass { get; set; }
        public string Description { get; set; }
        public int IsActive { get; set; }
        public int IsFinalize { get; set; }
        public int DetailTypeId { get; set; }
        /// <summary>
        /// A single string rather than a list; nothing here splits or checks it.
        /// </summary>
        public string ClassOrExamIdList { get; set; }
        public int ExamId { get; set; }
        public string ExamName { get; set; }
        public int PackageDetailId { get; set; }
        public string DetailType { get; set; }
        public string ClassName { get; set; }
        public int ClassId { get; set; }
        public string Action { get; set; }
        public int UserId { get; set; }
        public string ClassListName { get; set; }
        public string ExamListName { get; set; }
        public string StartDate { get; set; }
        public string ExpireDate { get; set; }
        public int InsertedUserID { get; set; }
    }

    public class ResponsePackage
    {
        public List<Package> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
    }
}
