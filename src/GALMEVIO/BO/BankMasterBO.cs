/*
 * Carries bank records, each with a bank name and a display name; BankMasterBO holds one record
 * plus a list of them, and ResponseBankMasterBO returns a list of those objects with a code and
 * message.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class BankMasterBO
    {
        public string Action { get; set; }
        public List<BankMasterList> BankMasterList { get; set; }
        public string BankName { get; set; }
        public string DisplayBankName { get; set; }
        /// <summary>
        /// Spelled ID here and Id on BankMasterList; the two are separate properties and nothing
        /// copies one to the other.
        /// </summary>
        public int ID { get; set; }
    }

    public class ResponseBankMasterBO
    {
        public List<BankMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class BankMasterList
    {
        public string DisplayBankName { get; set; }
        public string BankName { get; set; }
        public int Id { get; set; }
    }
}
