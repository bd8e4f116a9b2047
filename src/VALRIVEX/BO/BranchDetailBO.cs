/*
 * Carries a branch id and a list of branch records. ResponseBranchDetailBO returns a list of such
 * holders with a response code, message and count. Each BranchRecordNew holds contact and address
 * details plus usage figures, every one as text.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class BranchDetailBO
    {
        public int BranchId { get; set; }
        public List<BranchRecordNew> BranchRecordNewList { get; set; }
    }

    /// <summary>
    /// BranchMasterId is text in this record, while the holder's BranchId is an int, so matching a
    /// record to its holder needs a conversion.
    /// </summary>
    public class BranchRecordNew
    {
        public string BranchName { get; set; }
        public string BranchCode { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string CityName { get; set; }
        public string Pincode { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        /// <summary>
        /// SocityName and AffilatedBy keep their spelling, as do LibraryBoks, UniqueDonload and
        /// MultiLatUse below, and any serialized names follow it.
        /// </summary>
        public string SocityName { get; set; }
        public string AffilatedBy { get; set; }
        public string EmailId { get; set; }
        /// <summary>
        /// WebsiteUrl and WebURL are separate fields, and the type does not say how they differ.
        /// </summary>
        public string WebsiteUrl { get; set; }
        public string RegistrationNumber { get; set; }
        public string WebURL { get; set; }
        public string BranchLogo { get; set; }
        public string LandlineNo { get; set; }
        public string SchoolImg { get; set; }
        public string Description { get; set; }
        public string Strength { get; set; }
        public string UseReportCard { get; set; }
        public string LibraryBoks { get; set; }
        public string InventoryStock { get; set; }
        public string IncomeExpense { get; set; }
        public string Downloads { get; set; }
        public string UniqueDonload { get; set; }
        /// <summary>
        /// From here on, count fields such as OnlineClassCount, CircularCount and HomeworkCount sit
        /// next to a matching Last or LastUse field, all held as text.
        /// </summary>
        public string OnlineClassCount { get; set; }
        public string OnlineLastUse { get; set; }
        public string MultiMediaCount { get; set; }
        public string MultiLatUse { get; set; }
        public string CircularCount { get; set; }
        public string CircularLast { get; set; }
        public string HomeworkCount { get; set; }
        public string HomeworkLast { get; set; }
        public string FeeReceipt { get; set; }
        public string FeeLastUse { get; set; }
        public string BranchMasterId { get; set; }
    }

    public class ResponseBranchDetailBO
    {
        public List<BranchDetailBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
