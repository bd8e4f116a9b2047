/*
 * Data shapes for sub-category requests and replies. SubCategoryMasterBO carries the fields sent
 * in or read back, and ResponseSubCategoryMasterBO wraps a list of them with a code, message and
 * count. FilePathList and ImageList hold the nested lists.
 */
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class SubCategoryMasterBO
    {
        public string Action { get; set; }
        public int FestivalId { get; set; }
        public int SubCategoryId { get; set; }
        /// <summary>
        /// CategoryId is text while SubCategoryId and Id are integers, so callers must supply the
        /// category as a string.
        /// </summary>
        public string CategoryId { get; set; }
        public string SubCategoryName { get; set; }
        public int BranchId { get; set; }
        public int AppAccessId { get; set; }
        /// <summary>
        /// IsActive is a number here, unlike the text IsActive that AddFileCategory reads from
        /// file-category items.
        /// </summary>
        public int IsActive { get; set; }
        public int CreatedBy { get; set; }
        public string CreatedOn { get; set; }
        public int UpdatedBy { get; set; }
        public string UpdatedOn { get; set; }
        public string IpAddress { get; set; }

        public string ImgLanguage { get; set; }
        public string UploadType { get; set; }
        public int Id { get; set; }
        public string FestivalImage { get; set; }
        public string FileType { get; set; }
        public string CategoryName { get; set; }
        public string CategoryLogo { get; set; }
        /// <summary>
        /// Each entry pairs one file path with its own file type, so several files of mixed types
        /// can travel in one request.
        /// </summary>
        public List<FilePathList> filePathList { get; set; }

        public List<ImageList> ImageList { get; set; }
    }
    public class ResponseSubCategoryMasterBO
    {
        public List<SubCategoryMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
    public class FilePathList
    {
        public string FilePath { get; set; }
        public string FileType { get; set; }
    }
    /// <summary>
    /// Repeats the category, sub-category and image fields of SubCategoryMasterBO as one flat row
    /// per image.
    /// </summary>
    public class ImageList
    {
        public string CategoryId { get; set; }
        public string CategoryName { get; set; }
        public string CategoryLogo { get; set; }
        public int SubCategoryId { get; set; }
        public string SubCategoryName { get; set; }
        public int Id { get; set; }
        public string FestivalImage { get; set; }
        public string FileType { get; set; }
        public string ImgLanguage { get; set; }
        public string UploadType { get; set; }

    }
}
