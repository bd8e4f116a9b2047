/*
 * Plain data-carrier classes with no logic of their own. Most come as a pair: a request type
 * holding filter or save fields, and a Response type that wraps a list of that request type
 * together with a string responseCode, a responseMessage and a RecordCount. Several request types
 * also nest a list of row types (AcidWiseSibblingList, AddFinalReportList, AdmitCardExamMaster,
 * AdmNoWiseChallanDetailList), so a result travels as response, then request object, then rows.
 * Dates and many codes are kept as plain strings, so these types do no parsing or validation.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    /// <summary>
    /// Filter fields for a collection query; every property is independent and optional at this
    /// level, since nothing here checks ranges or requires any of them.
    /// </summary>
    public class HostelRouteWiseCollectionBO
    {
        public int BranchId { get; set; }
        public int FromMonthId { get; set; }
        public int ToMonthId { get; set; }
        public int RouteId { get; set; }
        public string dtasstring { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        /// <summary>
        /// Month is free text alongside the numeric FromMonthId/ToMonthId, and this type does
        /// nothing to keep them consistent.
        /// </summary>
        public string Month { get; set; }
        public int StudentId { get; set; }
        public int BuildingId { get; set; }
        public int BlockId { get; set; }
        public string BuildingName { get; set; }
        public string BlockName { get; set; }
    }


    /// <summary>
    /// Same envelope shape as the other Response types here: results go in responseObject, and the
    /// outcome is reported through the string code and message rather than through exceptions.
    /// </summary>
    public class ResponseHostelRouteWiseCollectionBO
    {
        public List<HostelRouteWiseCollectionBO> responseObject { get; set; }
        /// <summary>
        /// A string rather than a number, so callers compare text values and not numeric ones.
        /// </summary>
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        /// <summary>
        /// Kept separately from responseObject.Count; nothing in this type keeps the two equal.
        /// </summary>
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// Only three fields; the payload beyond Action and BranchId sits in a single string property.
    /// </summary>
    public class HostelStudentDailyAttendanceBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public string dtasstring { get; set; }
    }
    public class ResponseHostelStudentDailyAttendanceBO
    {
        public List<HostelStudentDailyAttendanceBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }


    /// <summary>
    /// Pairs the lookup keys (SchoolId, StudentId) with the nested list of matched rows, so one
    /// response object can carry every row for one lookup.
    /// </summary>
    public class AcidWiseSibblingBO
    {
        public int SchoolId { get; set; }
        public int StudentId { get; set; }
        /// <summary>
        /// Null until something assigns it; this type does not create an empty list by default.
        /// </summary>
        public List<AcidWiseSibblingList> acidWiseSibblingList { get; set; }
    }

    public class ResponseAcidWiseSibblingBO
    {
        public List<AcidWiseSibblingBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class AcidWiseSibblingList
    {
        public string BranchCode { get; set; }
        public int ACID { get; set; }
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        public string ClassMasterName { get; set; }
        public string SectionName { get; set; }
        public string Admissionnumber { get; set; }
        public string ConcessionName { get; set; }
        public int ParentId { get; set; }
        public int Cid { get; set; }
    }

    /// <summary>
    /// Header fields for a whole class or section, plus one AddFinalReportList entry per student
    /// row.
    /// </summary>
    public class FinalReport2BO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int CreatedBy { get; set; }
        /// <summary>
        /// Each row repeats BranchId, so a row's branch can differ from the header's BranchId
        /// unless the caller keeps them aligned.
        /// </summary>
        public List<AddFinalReportList> AddFinalReportList { get; set; }
    }

    public class AddFinalReportList
    {
        public int BranchId { get; set; }
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        /// <summary>
        /// The three Ptm fields are free strings, so any value the source supplies is kept
        /// unchanged.
        /// </summary>
        public string Ptm1 { get; set; }
        public string Ptm2 { get; set; }
        public string Ptm3 { get; set; }
        public string FeeProblem { get; set; }
        public string Transport { get; set; }
        public string Descriptions { get; set; }
        public string Academic { get; set; }
        public string Attendance { get; set; }
        public string Remarks { get; set; }
    }

    public class ResponseFinalReport2BO
    {
        public List<FinalReport2BO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// Groups exam rows under a single Action and BranchId.
    /// </summary>
    public class AdmitCardExamMasterBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public List<AdmitCardExamMaster> admitCardExamMaster { get; set; }
    }

    public class ResponseAdmitCardExamMasterBO
    {
        public List<AdmitCardExamMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class AdmitCardExamMaster
    {
        public int BranchId { get; set; }
        public int ExamId { get; set; }
        public string ExamName { get; set; }
        /// <summary>
        /// Exam time is held as text, so its format is whatever the producer supplies.
        /// </summary>
        public string ExamTime { get; set; }
        public string ExaminationCenter { get; set; }
    }


    /// <summary>
    /// The lookup key is the AdmissionNo string together with BranchId, and the matching challan
    /// rows go in the nested list.
    /// </summary>
    public class AdmNoWiseChallanDetailBO
    {
        public int BranchId { get; set; }
        public string AdmissionNo { get; set; }
        public List<AdmNoWiseChallanDetailList> admNoWiseChallanDetailList { get; set; }
    }

    public class ResponseAdmNoWiseChallanDetailBO
    {
        public List<AdmNoWiseChallanDetailBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class AdmNoWiseChallanDetailList
    {
        public int Id { get; set; }
        public string ChequeDDCardNo { get; set; }
        public int BranchId { get; set; }
        public string ChallanDisplayNo { get; set; }
        /// <summary>
        /// PaidDate is kept as a string, so no date parsing happens in this type.
        /// </summary>
        public string PaidDate { get; set; }
        /// <summary>
        /// An int, so only whole amounts fit; any fractional part would have to be dropped before
        /// it is stored here.
        /// </summary>
        public int Amount { get; set; }
        public string PaidStatus { get; set; }
        public string Quarter { get; set; }
        public int StudentId { get; set; }
        public int Receiptno { get; set; }
    }


    /// <summary>
    /// Query shape with a branch, an agenda identifier and one string payload.
    /// </summary>
    public class AgendaWiseReportBO
    {
        public int BranchId { get; set; }
        public string dtasstring { get; set; }
        public int AgendaId { get; set; }
    }

    public class ResponseAgendaWiseReportBO
    {
        public List<AgendaWiseReportBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }


    /// <summary>
    /// Action together with several optional filters; which of them matter depends on the consumer
    /// of Action.
    /// </summary>
    public class AnySummaryBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public string BusNo { get; set; }
        public int CurrentClassId { get; set; }
        public int TransportId { get; set; }
        public string dtasstring { get; set; }
    }

    public class ResponseAnySummaryBO
    {
        public List<AnySummaryBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }


    /// <summary>
    /// Carries both a raw JsonData string and individual scalar fields; this type parses neither
    /// and does not check that they agree.
    /// </summary>
    public class ArrearSaveMasterBO
    {
        public string JsonData { get; set; }
        public string Action { get; set; }
        public int Acid { get; set; }
        public int BranchId { get; set; }
        public string ChallanNo { get; set; }
        public int StudentId { get; set; }
        public string ImportantRemarks { get; set; }
        public int MonthId { get; set; }
        public int FeeId { get; set; }
        /// <summary>
        /// Paid is an int, so amounts are whole numbers only.
        /// </summary>
        public int Paid { get; set; }
        public string Remarks { get; set; }
        public int CreatedBy { get; set; }
    }

    public class ResponseArrearSaveMasterBO
    {
        public List<ArrearSaveMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
