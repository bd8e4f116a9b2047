/*
 * Holds student temperature readings and their summaries: StudentTempratureList,
 * StudentTempratureList2 and StudentTemparetureList are per-student or per-reading rows,
 * TempratureInGroup and TempratureInGroupList hold grouped student counts, and
 * NormalTemparetureSettingList holds normal-temperature settings. TempratureMasterBO carries the
 * request keys, date range and day count together with any of these lists, and the response
 * wrapper returns such objects with a code, message and count. Readings in the row types are
 * strings, while the request's InTimeTemprature is a double.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    public class StudentTempratureList
    {
        public int Id { get; set; }
        public string StudentName { get; set; }
        public string ImagePath { get; set; }
        public int StudentId { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        /// <summary>
        /// Temrature is spelled as shown and sits beside separate in-time and out-time readings;
        /// code reading this row must pick the property by this exact name.
        /// </summary>
        public string Temrature { get; set; }
        public string UploadDate { get; set; }
        public string AdmissionNumber { get; set; }
        public string RollNo { get; set; }
        public string FatherName { get; set; }
        public string InTimeTemprature { get; set; }
        public string InTime { get; set; }
        public string OutTimeTemprature { get; set; }
        public string OutTime { get; set; }
    }

    public class TempratureMasterBO
    {
        public string TempratureTimeZone { get; set; }
        public string TempratureAddDate { get; set; }
        /// <summary>
        /// A double here, while every reading in the row types is a string, so copying between them
        /// needs conversion and parsing.
        /// </summary>
        public double InTimeTemprature { get; set; }
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public List<StudentTempratureList> StudentTempratureList { get; set; }
        public List<TempratureInGroup> TempratureInGroup { get; set; }
        public string Action { get; set; }
        public int StudentId { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        /// <summary>
        /// This and TempratureInGroupListBranchWise share one element type, so a row holds the same
        /// fields in either list; only the property name tells them apart.
        /// </summary>
        public List<TempratureInGroupList> TempratureInGroupList { get; set; }
        public List<TempratureInGroupList> TempratureInGroupListBranchWise { get; set; }
        public List<StudentTempratureList2> StudentTempratureList2 { get; set; }
        /// <summary>
        /// An int here, while Days in StudentTempratureList2 and NormalTemparetureSettingList is a
        /// string.
        /// </summary>
        public int Days { get; set; }
        public List<StudentTemparetureList> StudentTemparetureList { get; set; }
        public List<NormalTemparetureSettingList> NormalTemparetureSettingList { get; set; }
    }

    public class ResponseTempratureMasterBO
    {
        public List<TempratureMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class TempratureInGroup
    {
        public int TotalStudent { get; set; }
        public string Temprature { get; set; }
        public string UploadDate { get; set; }
    }

    public class TempratureInGroupList
    {
        public int TotalStudent { get; set; }
        /// <summary>
        /// TemratureTaken is an int count beside TotalStudent; nothing here keeps it at or below
        /// TotalStudent.
        /// </summary>
        public int TemratureTaken { get; set; }
        public string AccessIntimeTemprature { get; set; }
        public string NormalIntimeTemprature { get; set; }
        public string NormalOutTimeTemprature { get; set; }
        public string AccessOutTimeTemprature { get; set; }
        public string ClassName { get; set; }
        public int ClassId { get; set; }
        public string UploadDate { get; set; }
        public string SectionName { get; set; }
        public int SectionId { get; set; }
        public string InputTempareture { get; set; }
    }

    public class StudentTempratureList2
    {
        public int StudentId { get; set; }
        public int Id { get; set; }
        public string InTimeTemprature { get; set; }
        public string OutTimeTemprature { get; set; }
        public string OutTime { get; set; }
        public string InTime { get; set; }
        public string ClassName { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string RollNo { get; set; }
        public string AdmissionNumber { get; set; }
        public string MobileNo1 { get; set; }
        public string ImagePath { get; set; }
        public string SectionName { get; set; }
        public string InputTempareture { get; set; }
        public string UploadDate { get; set; }
        /// <summary>
        /// TemparetureCount and Days are strings, so they must be parsed before any comparison as
        /// numbers.
        /// </summary>
        public string TemparetureCount { get; set; }
        public string Days { get; set; }
    }

    public class StudentTemparetureList
    {
        public int Id { get; set; }
        public string InTimeTemprature { get; set; }
        public string OutTimeTemprature { get; set; }
        public string OutTime { get; set; }
        public string InTime { get; set; }
        public string UploadDate { get; set; }
        public string InputTempareture { get; set; }
    }

    public class NormalTemparetureSettingList
    {
        public int Id { get; set; }
        /// <summary>
        /// The normal value is text, so comparing a reading against it needs both parsed first.
        /// </summary>
        public string NormalTempareture { get; set; }
        public string Days { get; set; }
    }
}
