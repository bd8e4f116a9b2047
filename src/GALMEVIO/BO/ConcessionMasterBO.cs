/*
 * Carries concession definitions for a branch and their per-fee details: ConcessionMasterBO holds
 * one concession's ids, name, percentage and fixed amount plus three lists, namely
 * ConcessionMasterList rows naming concessions, ConcessionDetailsList rows giving each fee's
 * percentage and fixed amount, and ConcessionMasterListWithMonth rows giving a value per calendar
 * month. ResponseConcessionMasterBO wraps a list of these with a code, message and count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class ConcessionMasterBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int Cid { get; set; }
        public List<ConcessionDetailsList> concessionDetailsList { get; set; }
        public string ConcessionName { get; set; }
        public int CreatedBy { get; set; }
        public int Cdid { get; set; }
        /// <summary>
        /// Percentage and FixAmount are both ints and both may be set; this class does not choose
        /// between them, and a percentage such as 12.5 cannot be held.
        /// </summary>
        public int Percentage { get; set; }
        public int FixAmount { get; set; }
        public List<ConcessionMasterList> concessionMasterList { get; set; }
        public int Studentid { get; set; }
        public List<ConcessionMasterListWithMonth> ConcessionMasterListWithMonth { get; set; }
        public string dtasstring { get; set; }
        public string AdmissionNumber { get; set; }
        public int cidOther { get; set; }
    }

    public class ResponseConcessionMasterBO
    {
        public List<ConcessionMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class ConcessionMasterList
    {
        public int BranchId { get; set; }
        public int Cid { get; set; }
        public string ConcessionName { get; set; }
        public string CreatedOn { get; set; }
    }

    public class ConcessionDetailsList
    {
        public int Cdid { get; set; }
        public int Cid { get; set; }
        public int FeeId { get; set; }
        public string FeeName { get; set; }
        public int Percentage { get; set; }
        public int FixAmount { get; set; }
        /// <summary>
        /// A second percentage beside Percentage, with no link between the two enforced here; Month
        /// is a string here although the monthly class uses one int field per month.
        /// </summary>
        public int Percentage2 { get; set; }
        public string Month { get; set; }
    }

    public class ConcessionMasterListWithMonth
    {
        public int FeeId { get; set; }
        public int Percentage { get; set; }
        public string FeeName { get; set; }
        /// <summary>
        /// Adm is followed by twelve int fields, one for each calendar month, so a month is picked
        /// by property name rather than index, and a month with no value reads 0.
        /// </summary>
        public int Adm { get; set; }
        public int January { get; set; }
        public int February { get; set; }
        public int March { get; set; }
        public int April { get; set; }
        public int May { get; set; }
        public int June { get; set; }
        public int July { get; set; }
        public int August { get; set; }
        public int September { get; set; }
        public int October { get; set; }
        public int November { get; set; }
        public int December { get; set; }
        public int cidOther { get; set; }
    }
}
