/*
 * Carries a request for sending app credentials: SendAppCredentialBO holds the class, section,
 * admission status, branch and date filters plus a list of ParentList rows, each with student
 * details, contact numbers, login fields and message text. The response wrapper returns
 * SendAppCredentialBO objects with a code, message and count.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    public class ParentList
    {
        public int AppAccessId { get; set; }
        public int ParentId { get; set; }
        /// <summary>
        /// StudentId is a string here while ParentId and AppAccessId are ints, so comparing it with
        /// integer ids needs a conversion.
        /// </summary>
        public string StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public int TotalStudent { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string usedApp { get; set; }
        public string UsedSMS { get; set; }
        public string PTCSMS { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string CompanyCode { get; set; }
        public string AdmissionNo { get; set; }
        public int ACID { get; set; }
        public string SMSTemplate { get; set; }
        public int RollNo { get; set; }
        public string SentMessageTemplate { get; set; }
        public string SMSResponse { get; set; }
        public string uploadDate { get; set; }
    }

    public class SendAppCredentialBO
    {
        public string Action { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public string AdmissionStatus { get; set; }
        public int BranchId { get; set; }
        /// <summary>
        /// Null until assigned; no constructor creates the list.
        /// </summary>
        public List<ParentList> parentList { get; set; }
        public string ComposeSMSOption { get; set; }
        public string PageName { get; set; }
        public string SentType { get; set; }
        public int CreatedBy { get; set; }
        /// <summary>
        /// FromDate and ToDate are kept as strings; no format is checked here.
        /// </summary>
        public string FromDate { get; set; }
        public string ToDate { get; set; }
    }

    public class ResponseSendAppCredentialBO
    {
        public List<SendAppCredentialBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
