/*
 * Defines data-only types with no behaviour. BizzMasterBO is one wide set of ids, strings and
 * lists that callers fill in as needed. ResponseBizzMasterBO wraps a list of those sets with a
 * code, a message and a count. PopUpAdvertisement is a flat record of a single pop-up entry.
 * Nothing here validates or converts values: dates stay as plain strings, and every list property
 * stays null until a caller assigns it.
 */
using System;
using System.Collections.Generic;
using BusinessLayer.CommonClass;
using System.Web;
using System.Transactions;
using dal;


namespace BusinessLayer.Bizz.BO
{
    /// <summary>
    /// Nothing links the properties to each other, so a caller can fill any subset, and unset ints
    /// read as 0 and unset strings as null.
    /// </summary>
    public class BizzMasterBO
    {
       
        /// <summary>
        /// This is a string property that sits beside the int BranchId property below; the class
        /// keeps the two separate, so setting one leaves the other untouched.
        /// </summary>
        public string BrnchId { get; set; }

        public int SchoolId { get; set; }

        /// <summary>
        /// This is a string kept apart from the int AssignId property further down; no code here
        /// splits or parses it into ids.
        /// </summary>
        public string AssignIds { get; set; }

        /// <summary>
        /// All date-like members are strings, so their format is whatever the caller supplies, and
        /// no parsing or range check happens in this class.
        /// </summary>
        public string Date { get; set; }

        public string FromDate { get; set; }

        public string ToDate { get; set; }

        public int AssignAdvId { get; set; }

        public string Action { get; set; } 

        public int CategoryId { get; set; }
        public int AppAccessId { get; set; }

        public int AppId { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public string Image { get; set; }

        public string OfferLink { get; set; }

        public int CityId { get; set; }

        public string StartDate { get; set; }

        public string EndDate { get; set; }

        public int Rank { get; set; }

        public int OfferId { get; set; }

        public int CreatedBy { get; set; }

        /// <summary>
        /// List properties have no initializer, so code that iterates them without assigning first
        /// gets a NullReferenceException.
        /// </summary>
        public List<OfferList> OfferList { get; set; }

        public List<CategoryList> CategoryList { get; set; }

        public List<ShopList> ShopList { get; set; }

        public string CategoryName { get; set; }

        public int ShopId { get; set; }

        public string ShopName { get; set; }

        public string ShopImage { get; set; }

        public string Address { get; set; }

        public string Website { get; set; }

        public string MobileNo1 { get; set; }

        public string MobileNo2 { get; set; }

        public string Email { get; set; }

        public string LocationLink { get; set; }

        public List<Advertisement> AdvertisementList { get; set; }

        public int AssignId { get; set; }

        public int AdvId { get; set; }

        public string PageName { get; set; }

        public int BranchId { get; set; }

        public string Link { get; set; }

        public List<AdvAssignList> AdvAssignList { get; set; }

        public int Position { get; set; }

        public List<PopUpAdvertisement> PopUpAdvertisementList { get; set; }

        public int AfterQuestionCount { get; set; }

        public List<OfferWise> OfferWiseList { get; set; }

        public List<DateWise> DateWiseList { get; set; }
        public List<SelectedDate> SelectedDateList { get; set; }

        public List<AdvWise> AdvWiseList { get; set; }

        public List<AppaccessidWise> AppaccessidWiseList { get; set; }

        public List<DateWiseAdv> DateWiseAdvList { get; set; }
        public List<QuizMenuAssign> QuizMenuAssign { get; set; }
        public List<QuizMenuList> QuizMenuList { get; set; }
        public int Id { get; set; }
        public string Name  { get; set; }
        public string ContactNo { get; set; }
        public string ContactPerson { get; set; }
        public string Location { get; set; }
        public List<PrizeDistributor> PrizeDistributor { get; set; }
        public List<AssignPrizesToStudent> AssignPrizesToStudent { get; set; }
        public string DistributionDate  { get; set; }
        public int DistributionId { get; set; }
        public string Remarks  { get; set; }
    }

    /// <summary>
    /// A response carries a list of BizzMasterBO plus a string code and message, and RecordCount is
    /// a separate int that the class does not tie to the list's length.
    /// </summary>
    public class ResponseBizzMasterBO
    {
        public List<BizzMasterBO> responseObject { get; set; }

        public string responseCode { get; set; }

        public string responseMessage { get; set; }

        public int RecordCount { get; set; }


    }



    /// <summary>
    /// This record holds file name, extension and image as separate strings, and it has no
    /// constructor or defaults, so unset dates and links stay null.
    /// </summary>
    public class PopUpAdvertisement
    {
        public int ShopId { get; set; }
        public int AssignId { get; set; }
        public int AdvId { get; set; }
        public string PageName { get; set; }
        public string AdvertisementStartDate { get; set; }
        public string AdvertisementEndDate { get; set; }
        public int BranchId { get; set; }
        public string FileName { get; set; }
        public string FileExtension { get; set; }
        public string Image { get; set; }
        public string Link { get; set; }
        public int Position { get; set; }
        public int AfterQuestionCount { get; set; }
    }
}
