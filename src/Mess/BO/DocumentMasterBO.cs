/*
 * Describes a mess document type by id and name for a branch, with text IsActive and UploadDate
 * and an int creator. The response holds a list, code, message and record count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Mess.BO
{
    public class DocumentMasterBO
    {
        public string Action { get; set; }
        public int DocId { get; set; }
        public string DocName { get; set; }
        public int BranchId { get; set; }
        public string IsActive { get; set; }
        public int CreatedBy { get; set; }
        public string UploadDate { get; set; }
    }
    public class ResponseDocumentMasterBO
    {
        public List<DocumentMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
