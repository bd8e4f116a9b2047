/*
 * Carries file categories. AddFileCategoryBO holds an Action string, the creating user and a list
 * of FileCategoryList entries, each with a name, a code, an active flag, an id and a creation time
 * as text. ResponseAddFileCategoryBO returns a list of those objects with a code, a message and a
 * count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class AddFileCategoryBO
    {
        public string Action { get; set; }
        public List<FileCategoryList> fileCategoryList { get; set; }
        public int CreateBy { get; set; }
    }
    public class FileCategoryList
    {
        public string CategoryName { get; set; }
        public string FileCategoryCode { get; set; }
        public string IsActive { get; set; }
        public int Id { get; set; }
        public string CreateOn { get; set; }
    }
    public class ResponseAddFileCategoryBO
    {
        public List<AddFileCategoryBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
