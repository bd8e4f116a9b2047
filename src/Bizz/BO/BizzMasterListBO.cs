/*
 * Property bags for offers, shops, categories and advertisements and their click statistics, plus
 * quiz menu assignment and prize distribution. OfferList repeats the shop and location fields next
 * to each offer, so one row carries the offer together with its shop's details. The click types
 * split counts several ways: by offer (OfferWise), by date (DateWise, DateWiseAdv, SelectedDate),
 * by ad (AdvWise) and by app access user (AppaccessidWise). None holds behavior, and dates are
 * kept as strings.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Bizz.BO
{
    public class OfferList
    {
        public int CategoryId { get; set; }
        public string CategoryName { get; set; }
        public int OfferId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string OfferImage { get; set; }
        public string OfferLink { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        /// <summary>
        /// Rank is a plain int with no range enforced.
        /// </summary>
        public int Rank { get; set; }
        public int ShopId { get; set; }
        public string ShopName { get; set; }
        public string ShopImage { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string Email { get; set; }
        public string LocationLink { get; set; }
        public string Address { get; set; }
        public int CityId { get; set; }
        public string City { get; set; }
        public int StateId { get; set; }
        public string StateName { get; set; }
        public string Website { get; set; }
    }

    public class CategoryList
    {
        public int CategoryId { get; set; }
        public string CategoryName { get; set; }
        public string CategoryImage { get; set; }
        public int CategoryRank { get; set; }
        /// <summary>
        /// OfferCount is a stored number, not computed from any list here, so it holds whatever was
        /// assigned; the same applies in ShopList.
        /// </summary>
        public int OfferCount { get; set; }
    }

    public class ShopList
    {
        public int ShopId { get; set; }
        public string ShopName { get; set; }
        public string ShopImage { get; set; }
        public string Address { get; set; }
        public string Website { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public int CityId { get; set; }
        public string City { get; set; }
        public int StateId { get; set; }
        public string StateName { get; set; }
        public string Email { get; set; }
        public string LocationLink { get; set; }
        public int OfferCount { get; set; }
    }

    public class Advertisement
    {
        public int AssignId { get; set; }
        public int AdvId { get; set; }
        public string PageName { get; set; }
        /// <summary>
        /// The advertisement dates are strings, so nothing here requires the start to come before
        /// the end.
        /// </summary>
        public string AdvertisementStartDate { get; set; }
        public string AdvertisementEndDate { get; set; }
        public int BranchId { get; set; }
        public string FileName { get; set; }
        public string FileExtension { get; set; }
        public string Link { get; set; }
        public string Image { get; set; }
        public int Position { get; set; }
        public int ShopId { get; set; }
        public string Title { get; set; }
        public string ShopName { get; set; }
        public string ShopImage { get; set; }
        public int ClickCount { get; set; }
    }

    /// <summary>
    /// Keeps only the AdvId and Position fields out of those on Advertisement.
    /// </summary>
    public class AdvAssignList
    {
        public int AdvId { get; set; }
        public int Position { get; set; }
    }

    public class OfferWise
    {
        public int OfferId { get; set; }
        public int ClickCount { get; set; }
        public string OfferTitle { get; set; }
        public string OfferDescription { get; set; }
        public string OfferImage { get; set; }
        public string OfferLink { get; set; }
        public int ShopId { get; set; }
        public string ShopName { get; set; }
        public string ShopImage { get; set; }
    }

    public class DateWise
    {
        public int OfferId { get; set; }
        /// <summary>
        /// Date is a string, so any grouping by day depends on the text exactly as given.
        /// </summary>
        public string Date { get; set; }
        public int ClickCount { get; set; }
    }

    public class SelectedDate
    {
        public string Date { get; set; }
        public string AppAccessDisplayName { get; set; }
        public int AppAccessId { get; set; }
        public int ClickCount { get; set; }
        public int ParentId { get; set; }
        /// <summary>
        /// Children is an int count kept next to the parents' names.
        /// </summary>
        public int Children { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
    }

    public class AdvWise
    {
        public int BranchId { get; set; }
        public int ClickCount { get; set; }
        public int AdvId { get; set; }
        public string AdvImage { get; set; }
        public string Link { get; set; }
        public int ShopId { get; set; }
        public string ShopName { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string Email { get; set; }
        public string Website { get; set; }
    }

    public class AppaccessidWise
    {
        public int ShopId { get; set; }
        public int AdvId { get; set; }
        /// <summary>
        /// AppaccessId and ParentId are longs here, while SelectedDate and DateWiseAdv use ints for
        /// the same-named values, so large values do not fit there.
        /// </summary>
        public long AppaccessId { get; set; }
        public long ParentId { get; set; }
        public int ClickCount { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        public int Children { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public int CityId { get; set; }
        public string City { get; set; }
        public int StateId { get; set; }
        public string State { get; set; }
    }

    public class DateWiseAdv
    {
        public string Date { get; set; }
        public int AppAccessId { get; set; }
        public int ClickCount { get; set; }
        public int ParentId { get; set; }
        public int AdvId { get; set; }
    }

    /// <summary>
    /// Pairs a MenuId with a SchoolId; QuizMenuList adds AssignId and display fields and names the
    /// school as a string.
    /// </summary>
    public class QuizMenuAssign
    {
        public int MenuId { get; set; }
        public int SchoolId { get; set; }
    }

    public class QuizMenuList
    {
        public int AssignId { get; set; }
        public int MenuId { get; set; }
        public string MenuName { get; set; }
        public string MenuIcon { get; set; }
        public string MenuUrl { get; set; }
        public string School { get; set; }
    }

    public class PrizeDistributor
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string ContactNo { get; set; }
        public string ContactPerson { get; set; }
        public string Address { get; set; }
        public string Location { get; set; }
        /// <summary>
        /// IsActive is an int flag, not a bool.
        /// </summary>
        public int IsActive { get; set; }
        public string BranchName { get; set; }
        public int BranchId { get; set; }
        public int AppAccessId { get; set; }
    }

    /// <summary>
    /// Has the same shape as AssignReferPrizesToUser in the Advertisements BOs, with StudentId in
    /// place of UserId.
    /// </summary>
    public class AssignPrizesToStudent
    {
        public int PrizeId { get; set; }
        public int ResultId { get; set; }
        public int StudentId { get; set; }
        public int ItemId { get; set; }
    }

    /// <summary>
    /// The class name starts in lower case and most property names are camelCase; default Json.NET
    /// output writes them as declared.
    /// </summary>
    public class prizeDistributionStd
    {
        public int resultId { get; set; }
        public int examId { get; set; }
        public string position { get; set; }
        public int studentId { get; set; }
        public int prizeId { get; set; }
        public int itemId { get; set; }
        public string examName { get; set; }
        public string resultDate { get; set; }
        public string examDate { get; set; }
        /// <summary>
        /// passPercentage is an int, so a fractional percentage cannot be held.
        /// </summary>
        public int passPercentage { get; set; }
        public string studentName { get; set; }
        public string className { get; set; }
        public string sectionName { get; set; }
        public string BranchName { get; set; }
        public string itemName { get; set; }
        public string prizePhoto { get; set; }
        public string contact { get; set; }
        public string DistributionDate { get; set; }
        public string ContactPerson { get; set; }
        public string Name { get; set; }
        public string ContactNo { get; set; }
        public string Location { get; set; }
        public int BranchId { get; set; }
        public string remarks { get; set; }
        /// <summary>
        /// assigned is an int flag, not a bool.
        /// </summary>
        public int assigned { get; set; }
        public string address { get; set; }
    }
}
