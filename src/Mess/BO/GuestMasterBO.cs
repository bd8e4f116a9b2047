/*
 * Describes a guest eating at a mess, with name, referrer, cost, mess and branch names, and a
 * FromDate and ToDate range. The dates and IsActive are text. The response wraps a list with a
 * code, message and record count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Mess.BO
{
    public class GuestMasterBO
    {
        public string Action { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public int GuestId { get; set; }
        public int MessId { get; set; }
        public string MessName { get; set; }
        public string GuestName { get; set; }
        public string ReferenceBy { get; set; }
        /// <summary>
        /// Cost is decimal, the same type as MealCost and PerHeadCost in DietCostBO.
        /// </summary>
        public decimal Cost { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public string IsActive { get; set; }
        public int CreatedBy { get; set; }
        public string UploadDate { get; set; }
    }
    public class ResponseGuestMasterBO
    {
        public List<GuestMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
