/*
 * Plain property bags for an ad record and its click statistics, holding values only with no
 * validation or behavior. ClickCountOfAdDTO carries totals for one ad and a ClickCountdetails list
 * of ClickCountDetail rows, so one ad summary can hold many rows, each adding AppAccessId and
 * UserName to the repeated ad fields.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Advertisements.BO
{
    public class AdMasterBO
    {
        public string Action { get; set; }
        public int Id { get; set; }
        public int AdvId { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
        public string Image { get; set; }
        public long CreatedBy { get; set; }
        /// <summary>
        /// BranchId is a string here but an int in ClickCountOfAdDTO, so values moving between the
        /// two need conversion.
        /// </summary>
        public string BranchId { get; set; }
        public string BranchName { get; set; }
        /// <summary>
        /// FromDate and ToDate are strings, so no date format or ordering is enforced.
        /// </summary>
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string Status { get; set; }
        public int AppId { get; set; }
    }
    public class ClickCountOfAdDTO
    {
        public string Action { get; set; }
        public int Id { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public int AdId { get; set; }
        public string Title { get; set; }
        public string ImagePath { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public int AdClickCount { get; set; }
        public int UrlClickCount { get; set; }
        /// <summary>
        /// The list is not initialized, so it is null until it is assigned or deserialized.
        /// </summary>
        public List<ClickCountDetail> ClickCountdetails { get; set; }
    }
    public class ClickCountDetail
    {
        public int Id { get; set; }
        public int AdId { get; set; }
        public string Title { get; set; }
        public string ImagePath { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public int AdClickCount { get; set; }
        public int UrlClickCount { get; set; }
        public int AppAccessId { get; set; }
        public string UserName { get; set; }
    }
}
