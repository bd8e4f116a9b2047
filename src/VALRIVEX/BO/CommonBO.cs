/*
 * Puts lookup data of several kinds in one shape: country, city, pincode, stage, common master
 * values and a list of SuperAdmin branch records sit side by side on Common, and ResponseCommon
 * returns a list of them with a code and message.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class Common
    {
        public string Action { get; set; }
        public int InsertedUserID { get; set; }
        public int CountryID { get; set; }
        public string CountryName { get; set; }
        public int StageId { get; set; }
        public string StatusName { get; set; }
        public int CityId { get; set; }
        public string CityName { get; set; }
        /// <summary>
        /// Held as a string, so leading zeros are kept as given.
        /// </summary>
        public string Pincode { get; set; }
        public string Path { get; set; }
        public int CommonId { get; set; }
        public int CommonBranchId { get; set; }
        public string CommonMasterCode { get; set; }
        public string CommonMasterValueCode { get; set; }
        public string CommonMasterValueName { get; set; }
        /// <summary>
        /// Typed from the BusinessLayer.SuperAdmin.BO namespace, so this file depends on that
        /// namespace's BranchMaster.
        /// </summary>
        public List<BusinessLayer.SuperAdmin.BO.BranchMaster> CommonBranchMasterList { get; set; }
        public int PageSize { get; set; }
    }

    public class ResponseCommon
    {
        public List<Common> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
    }
}
