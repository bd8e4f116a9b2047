using System;
using System.Collections.Generic;
using System.Web;

namespace BusinessLayer.Transport.BO
{
    /// <summary>
    /// Request record for vehicle documents (get, save, update, changestatus, notificationstatus),
    /// for the vehicle names of a branch, and for the months in which classes do not use transport.
    /// DocumentDate and ExpiryDate come in as dd-MM-yyyy text.
    /// </summary>
    public class TransportDocumentBO
    {
        public string Action { get; set; }
        public int Id { get; set; }
        public int BranchId { get; set; }
        public int TransportId { get; set; }
        public int CommonMasterId { get; set; }
        public string FilePath { get; set; }
        public string DocumentNo { get; set; }
        public string DocumentDate { get; set; }
        public string ExpiryDate { get; set; }
        public string DocumentAmount { get; set; }
        public string PartyName { get; set; }
        public string Remarks { get; set; }
        public int IsActive { get; set; }
        public int CreatedBy { get; set; }
        public int NotificationDay { get; set; }
        public int NotificationStatus { get; set; }
        public List<ClassIdList> ClassIdList { get; set; }
        public List<TransportNameIdList> transportNameIdList { get; set; }
        public List<TransportDocumnetList> transportDocumnetList { get; set; }
    }

    public class ResponseTransportDocumentBO
    {
        public List<TransportDocumentBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// One class chosen for the months without transport.
    /// </summary>
    public class ClassIdList
    {
        public int ClassId { get; set; }
    }

    /// <summary>
    /// A vehicle's id and name, or one class and month without transport.
    /// </summary>
    public class TransportNameIdList
    {
        public int TransportId { get; set; }
        public string TransportName { get; set; }
        public string MonthName { get; set; }
        public string className { get; set; }
        public int BranchId { get; set; }
        public int MonthValue { get; set; }
        public int ClassId { get; set; }
    }

    /// <summary>
    /// One vehicle document. Dates are dd-MM-yyyy text; NotificationDay is a day count.
    /// </summary>
    public class TransportDocumnetList
    {
        public int Id { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public string DocumentName { get; set; }
        public int CommonMasterId { get; set; }
        public string FilePath { get; set; }
        public int TransportId { get; set; }
        public string TransportName { get; set; }
        public string DocumentNo { get; set; }
        public string ExpiryDate { get; set; }
        public string DocumentDate { get; set; }
        public string DocumentAmount { get; set; }
        public string PartyName { get; set; }
        public string Remarks { get; set; }
        public string IsActive { get; set; }
        public string UploadDate { get; set; }
        public int NotificationDay { get; set; }
        public string NotificationStatus { get; set; }
    }
}
