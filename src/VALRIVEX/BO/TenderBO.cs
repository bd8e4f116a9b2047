/*
 * Models branch tenders and the companies that apply to them. TenderBO carries one tender's
 * fields, an Action string and three result lists: tenders joined with applied-company details, a
 * second joined list without price and completion time, and tender news items. ResponseTenderBO
 * returns a list of TenderBO with a code, message and count. Prices, dates and statuses are
 * strings, so nothing here checks or parses them.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class TenderBO
    {
        public string Action { get; set; }
        public string TenderName { get; set; }
        public int BranchId { get; set; }
        public string AdvNo { get; set; }
        public string TenderDes { get; set; }
        public string ItemNo { get; set; }
        public string ItemPrice { get; set; }
        public string OtherInfo { get; set; }
        public string Attachment { get; set; }
        public string Status { get; set; }
        public string LastDate { get; set; }
        /// <summary>
        /// Tender_Id is the only int key on the tender; in the joined rows, Tender_Applied_Id and
        /// Company_Reg_Id are strings.
        /// </summary>
        public int Tender_Id { get; set; }
        public string BranchName { get; set; }
        public string CreateOn { get; set; }
        /// <summary>
        /// Each list is null until assigned. The two joined row types share most fields but are
        /// separate classes, so a row of one cannot go into the other list.
        /// </summary>
        public List<TenderListWithAppliedandCompanyDetails> TenderListWithAppliedandCompanyDetails { get; set; }
        public List<TenderListanother> TenderListanother { get; set; }
        public List<TenderNews> TenderNews { get; set; }
    }

    /// <summary>
    /// Has the same columns as TenderListWithAppliedandCompanyDetails, minus TenderPrice and
    /// EstCompleteTime.
    /// </summary>
    public class TenderListanother
    {
        public int Tender_Id { get; set; }
        public string TenderName { get; set; }
        public string TenderDes { get; set; }
        public string AdvNo { get; set; }
        public string ItemNo { get; set; }
        public string ItemPrice { get; set; }
        public string OtherInfo { get; set; }
        public string Attachment { get; set; }
        /// <summary>
        /// tenderStatus, AppliedCompanyStatus and CompanyStatus are three separate strings with no
        /// fixed set of values here.
        /// </summary>
        public string tenderStatus { get; set; }
        public string CreateOn { get; set; }
        public string LastDate { get; set; }
        public string Tender_Applied_Id { get; set; }
        public string AppliedCompanyStatus { get; set; }
        public string Company_Reg_Id { get; set; }
        public string Company_Name { get; set; }
        public string Company_Type { get; set; }
        public string Owner_Name { get; set; }
        public string GST { get; set; }
        public string PAN { get; set; }
        public string TAN { get; set; }
        public string MobilleNo { get; set; }
        public string Email { get; set; }
        public string Address { get; set; }
        public string HeadOffice { get; set; }
        public string username { get; set; }
        public string CompanyStatus { get; set; }
    }

    public class TenderListWithAppliedandCompanyDetails
    {
        public int Tender_Id { get; set; }
        public string TenderName { get; set; }
        public string TenderDes { get; set; }
        public string AdvNo { get; set; }
        public string ItemNo { get; set; }
        public string ItemPrice { get; set; }
        public string OtherInfo { get; set; }
        public string Attachment { get; set; }
        public string tenderStatus { get; set; }
        public string CreateOn { get; set; }
        public string LastDate { get; set; }
        public string Tender_Applied_Id { get; set; }
        /// <summary>
        /// TenderPrice and EstCompleteTime are the only fields this type adds over
        /// TenderListanother, and both are text.
        /// </summary>
        public string TenderPrice { get; set; }
        public string EstCompleteTime { get; set; }
        public string AppliedCompanyStatus { get; set; }
        public string Company_Reg_Id { get; set; }
        public string Company_Name { get; set; }
        public string Company_Type { get; set; }
        public string Owner_Name { get; set; }
        public string GST { get; set; }
        public string PAN { get; set; }
        public string TAN { get; set; }
        public string MobilleNo { get; set; }
        public string Email { get; set; }
        public string Address { get; set; }
        public string HeadOffice { get; set; }
        public string username { get; set; }
        public string CompanyStatus { get; set; }
    }

    /// <summary>
    /// A news item tied to a branch by BranchId. Date is text, and CategoryCode is an int that
    /// defaults to 0.
    /// </summary>
    public class TenderNews
    {
        public int Tender_News_ID { get; set; }
        public int BranchId { get; set; }
        public string Title { get; set; }
        public string BranchName { get; set; }
        public string Des { get; set; }
        public string Date { get; set; }
        public string Status { get; set; }
        public int CategoryCode { get; set; }
    }

    /// <summary>
    /// RecordCount is independent of responseObject's count.
    /// </summary>
    public class ResponseTenderBO
    {
        public List<TenderBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
