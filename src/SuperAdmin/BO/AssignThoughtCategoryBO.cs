/*
 * Data shapes for assigning thought categories to a branch in a given order, plus a response
 * wrapper. FestivalImageBO is declared in this file and is also used by FestivalBO and
 * ResponseFestivalImageBO. A change to it therefore affects festival data as well as category
 * data. All members are plain auto-properties with no validation.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class AssignThoughtCategoryBO
    {
        public string Action { get; set; }
        /// <summary>
        /// Each ThoughtCategoryList entry pairs an int CategoryId with an OrderNo, while the single
        /// CategoryId on this class is a string. Nothing here keeps the list and the single fields
        /// in step.
        /// </summary>
        public List<ThoughtCategoryList> ThoughtCategoryList { get; set; }
        public int AssignCategoryId { get; set; }
        public string BranchId { get; set; }
        public string CreatedBy { get; set; }
        public string CategoryId { get; set; }
        public string CategoryName { get; set; }
        /// <summary>
        /// The list is null until it is assigned, so callers that loop over it must handle null.
        /// </summary>
        public List<FestivalImageBO> FestivalImagesList { get; set; }
        public string CategoryLogo { get; set; }
        public int OrderNo { get; set; }
        public int IsActive { get; set; }
        public string IpAddress { get; set; }
        public string CreatedOn { get; set; }
        public string IsShow { get; set; }
        /// <summary>
        /// AssignTrendingCategoryId is a separate int id from AssignCategoryId, and neither one is
        /// derived from the other.
        /// </summary>
        public int AssignTrendingCategoryId { get; set; }
    }
    /// <summary>
    /// A wide shape that holds image fields next to festival, category and other fields. A given
    /// use may fill only some of them, and the rest stay null or 0.
    /// </summary>
    public class FestivalImageBO
    {
        public int Id { get; set; }
        public string ImgLanguage { get; set; }
        public string CategoryId { get; set; }
        public string FestivalImage { get; set; }
        public string FileType { get; set; }
        public int IsActive { get; set; }
        public int CreatedBy { get; set; }
        public int FestivalId { get; set; }
        public int ProfileId { get; set; }
        public string AppAccessId { get; set; }
        public string Name { get; set; }
        public string Designation { get; set; }
        public string Institution { get; set; }
        public string PhotoPath { get; set; }
        /// <summary>
        /// filePathList and IdList are single strings despite their names, and this type does not
        /// split them.
        /// </summary>
        public string filePathList { get; set; }
        public string Action { get; set; }
        public string UploadType { get; set; }
        public string IdList { get; set; }
        public string FestivalName { get; set; }
        public string FestivalDate { get; set; }
        public string CategoryName { get; set; }
        public string UploadDate { get; set; }
    }
    /// <summary>
    /// One ordered entry for bulk assignment: for example, CategoryId 5 with OrderNo 1 and
    /// CategoryId 9 with OrderNo 2 describe two categories and their order.
    /// </summary>
    public class ThoughtCategoryList
    {
        public int CategoryId { get; set; }
        public int OrderNo { get; set; }
    }
    public class ResponseAssignThoughtCategoryBO
    {
        public List<AssignThoughtCategoryBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
