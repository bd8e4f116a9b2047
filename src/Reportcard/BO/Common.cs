/*
 * Carries general request and lookup values as plain properties: paging, search text, user and
 * company details, locations, date ranges and common-master codes. InsertedDateTime, FromDate and
 * ToDate are strings, so their format is set by whoever fills them. ResponseCommon wraps a list of
 * these with a code, a message and a record count.
 */
namespace BusinessLayer.Reportcard.BO
{
    using System;
    using System.Collections.Generic;

    public class Common
    {
        public int CompanyID { get; set; }
        public int InsertedUserID { get; set; }
        public string InsertedDateTime { get; set; }
        public string Key { get; set; }
        public int CountryID { get; set; }

        public string CountryName { get; set; }

        public string HaveStudy { get; set; }
        /// <summary>
        /// PageIndex and PageSize have no defaults other than zero, so a caller that leaves them
        /// unset sends zero for both.
        /// </summary>
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public string SearchText { get; set; }

        public int StatusID { get; set; }
        public string Pincode { get; set; }

        public string StatusName { get; set; }
        public string RemarkCommon { get; set; }
        public string Action { get; set; }
        public string Path { get; set; }
        public int DataCount { get; set; }

        public string ShortDateFormat { get; set; }
        public string LongDateFormat { get; set; }

        public int AppAccessID { get; set; }

        public string UserName { get; set; }

        public string Email { get; set; }

        public string UserType { get; set; }

        public int UserTypeID { get; set; }

        public string FromDate { get; set; }
        public string ToDate { get; set; }

        public int StageId { get; set; }

        public string AppAccessDisplayName { get; set; }

        public int DocID { get; set; }
        public int BRID { get; set; }

        public string CompanyCode { get; set; }

        public int CityId { get; set; }

        public string CityName { get; set; }

        public string MobileNo { get; set; }

        public int CommonMasterId { get; set; }
        public string CommonMasterCode { get; set; }

        public int CommonMasterValueId { get; set; }

        public string CommonMasterValueCode { get; set; }

        public string CommonMasterValueName { get; set; }
    }

    /// <summary>
    /// Has the same envelope shape as the other response types in this namespace: a string code and
    /// message next to the list. RecordCount is a separate settable total and is not computed from
    /// the list.
    /// </summary>
    public class ResponseCommon
    {
        public List<Common> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
