/*
 * Describes a batch with a student id list and a target class id. ResponseBatchManagement wraps a
 * list of batches with a code and message but, unlike most replies here, no record count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class BatchManagement
    {
        public int BatchMasterId { get; set; }
        public string BatchNo { get; set; }
        public int IsActive { get; set; }
        public string InsertedUserID { get; set; }
        /// <summary>
        /// StudentIdList is a single string here, while the transport records use a StudentIdList
        /// class whose entries hold an integer StudentId.
        /// </summary>
        public string StudentIdList { get; set; }
        public int ToClassId { get; set; }
    }

    public class ResponseBatchManagement
    {
        public List<BatchManagement> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
    }
}
