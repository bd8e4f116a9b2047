/*
 * Describes the classes of a school branch: ClassMaster carries one class with its branch and
 * school ids and names, plus lists of spreadsheet rows and subjects, and ResponseClassMaster
 * returns a list of ClassMaster with a code and message.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class ClassMaster
    {
        public string Action { get; set; }
        public int ClassId { get; set; }
        public int BranchId { get; set; }
        public int SchoolId { get; set; }
        /// <summary>
        /// An int here, while Chapter and Exam hold InsertedUserID as a string.
        /// </summary>
        public int InsertedUserID { get; set; }
        public string ClassName { get; set; }
        public string ClassCode { get; set; }
        public string BranchName { get; set; }
        public string SchoolName { get; set; }
        public int IsActive { get; set; }
        /// <summary>
        /// Each entry is only a code and name pair; this type does no checking on them.
        /// </summary>
        public List<ExcelClassMaster> lstExcel { get; set; }
        public List<Subject> SubjectList { get; set; }
    }

    public class ExcelClassMaster
    {
        public string ClassMasterCode { get; set; }
        public string ClassMasterName { get; set; }
    }

    public class ResponseClassMaster
    {
        public List<ClassMaster> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
    }
}
