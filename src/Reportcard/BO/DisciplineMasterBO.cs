/*
 * Describes the request and response shapes for discipline entries, reusing ClassIdList,
 * CoscholasticValueList and StudentsMarksList from the co-scholastic objects in the same
 * namespace. ResponseDisciplineMasterBO wraps a list of these with a code, a message and a count.
 */
namespace BusinessLayer.Reportcard.BO
{
    using System.Collections.Generic;
    public class DisciplineMasterBO
    {
        public int BranchId { get; set; }
        public int CreatedBy { get; set; }
        public int CommonMasterCode { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int CommonMasterValueCode { get; set; }
        public string TermName { get; set; }
        public List<ClassIdList> ClassIdList { get; set; }
        public List<CoscholasticValueList> CoscholasticValueList { get; set; }
        public List<DisciplineList> DisciplineList { get; set; }
        public List<StudentsMarksList> StudentsMarksList { get; set; }
    }
    public class ResponseDisciplineMasterBO
    {
        public List<DisciplineMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
    /// <summary>
    /// Has CoscholasticList's fields without the subject ones; UploadDate and IsActive stay
    /// strings.
    /// </summary>
    public class DisciplineList
    {
        public int Id { get; set; }
        public int CommonMasterCode { get; set; }
        public int CommonMasterValueCode { get; set; }
        public int ClassId { get; set; }
        public string CommonMasterValueName { get; set; }
        public string ClassName { get; set; }
        public string TermName { get; set; }
        public string UploadDate { get; set; }
        public string IsActive { get; set; }
    }
}
