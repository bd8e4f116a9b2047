/*
 * Plain data holders for saving and reading contact records, with no logic or checks of their own.
 * A request object carries one contact's fields plus an optional list of contact rows. The
 * response type returns a list of those same request objects together with a code, a message and a
 * count. Any list left unset stays null.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class SaveGetContactDetailsBO
    {
        public int CompanyMasterId { get; set; }
        public string Action { get; set; }
        public string Designation { get; set; }
        public string PhoneNo { get; set; }
        public string EmailId { get; set; }
        /// <summary>
        /// This Id is a string, but the Id on each ContactDetailsList row is an int, so copying a
        /// value between them needs an explicit conversion.
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// Stays null unless a caller assigns it, so readers must check for null before iterating.
        /// </summary>
        public List<ContactDetailsList> ContactDetailsList { get; set; }
    }

    public class ResponseSaveGetContactDetailsBO
    {
        public List<SaveGetContactDetailsBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class ContactDetailsList
    {
        public int Id { get; set; }
        public int SchoolId { get; set; }
        public string Designation { get; set; }
        public string PhoneNo { get; set; }
        public string EmailId { get; set; }
    }
}
