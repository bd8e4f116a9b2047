/*
 * Defines the data shapes for tender company registration. A request or result object carries
 * Action, Status, CompanyId and a list of company rows. A response envelope carries
 * responseObject, responseCode, responseMessage and RecordCount, the same fields used by the other
 * response classes in this namespace.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class TenderCompanyRegistrationBO
    {
        public string Action { get; set; }
        public List<TenderCompanyRegistrationList> tenderCompanyRegistrationList { get; set; }
        public string Status { get; set; }
        public int CompanyId { get; set; }
    }

    public class ResponseTenderCompanyRegistrationBO
    {
        /// <summary>
        /// A list of result objects, following the same envelope pattern as the other response
        /// classes.
        /// </summary>
        public List<TenderCompanyRegistrationBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class TenderCompanyRegistrationList
    {
        public int BranchId { get; set; }
        /// <summary>
        /// Company_Reg_ID is a plain int, so an unset value reads as 0.
        /// </summary>
        public int Company_Reg_ID { get; set; }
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
        public string Username { get; set; }
        public string Password { get; set; }
        public string Status { get; set; }
    }
}
