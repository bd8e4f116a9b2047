/*
 * Carries the caller's branch, user, action and date range together with country, city, pincode,
 * stage status and common-master code and value fields. This lets one type serve both as the
 * lookup request and as a row of the returned lookup lists. The response wraps a list of rows with
 * a code, message and record count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.GATEPASS.BO
{
    /// <summary>
    /// Caller context (branch, user, action, date range) and the location and common-master rows
    /// of the lookups.
    /// </summary>
    public class Common
    {
        public int BranchId { get; set; }
        public int InsertedUserID { get; set; }
        public string Action { get; set; }
        public string Path { get; set; }
        /// <summary>
        /// FromDate and ToDate are plain strings, so their format is settled between whoever fills
        /// and whoever reads them.
        /// </summary>
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public int CountryID { get; set; }
        public string CountryName { get; set; }
        public int StageId { get; set; }
        public string StatusName { get; set; }
        public int CityId { get; set; }
        public string CityName { get; set; }
        public string Pincode { get; set; }
        public string CommonMasterCode { get; set; }
        public string CommonMasterValueCode { get; set; }
        public string CommonMasterValueName { get; set; }
    }

    public class ResponseCommon
    {
        public List<Common> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
