/*
 * Describes a book's placement on a rack row and floor, with book name, ISBN, subject, class, bind
 * type, and placed versus total counts. It inherits Common's action and record fields. The
 * response wraps a list of these with a code, message and record count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.LMSAPP.BO
{
    public class BookRackMaster : Common
    {
        #region Public Properties
        public long Idnum { get; set; }
        public long RackID { get; set; }
        public string RackNo { get; set; }
        public int RowNo { get; set; }
        public int FloorID { get; set; }
        public string FloorName { get; set; }
        public int BookID { get; set; }
        /// <summary>
        /// BookIDs holds several book ids as one string, beside the single int BookID.
        /// </summary>
        public string BookIDs { get; set; }
        public string BookName { get; set; }
        public string ISBN { get; set; }
        public string Subject { get; set; }
        public string Class { get; set; }
        /// <summary>
        /// PlacedBooks and NoofBooks are separate counts, and nothing here keeps PlacedBooks at or
        /// below NoofBooks.
        /// </summary>
        public int PlacedBooks { get; set; }
        public int NoofBooks { get; set; }
        public string BindType { get; set; }
        public bool? IsActive { get; set; }
        public DateTime? CreatedOn { get; set; }
        public long? CreatedBy { get; set; }
        #endregion Public Properties
    }
    public class ResponseBookRackMaster
    {
        public List<BookRackMaster> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
