/*
 * Defines plain data holders for gate-pass appointments, visitor listings, dashboard counts and
 * student or hostel guardian records. None of the classes has logic, so every rule lives in
 * whatever code fills or reads them. Appointment is the central shape: it carries one visitor's
 * flat fields and also nested lists of the other types, so one object can hold detail rows, counts
 * and listings together. Each Response class wraps a list of one type with a string responseCode
 * and responseMessage, and only the two appointment wrappers add a RecordCount. Dates and times
 * are strings throughout, with no format fixed here.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.GATEPASS.BO
{
    /// <summary>
    /// Appointment holds both single-visit fields and collection fields, and nothing here links
    /// them. A caller may fill only the part it needs and leave the rest at their defaults: null
    /// lists, zero ints and false bools. Several values appear twice under different names, such as
    /// Email and EmailID, Name and ContactPerson, and Address and AddressLine. The class does not
    /// keep these pairs in step, so code that sets one must also set the other if both are read.
    /// </summary>
    public class Appointment
    {
        public string Email { get; set; }
        public string Name { get; set; }
        public int VIPID { get; set; }
        public int BlackListID { get; set; }
        public int SchoolId { get; set; }
        public int PurposeId { get; set; }
        public string Purpose { get; set; }
        public string Classname { get; set; }
        public string SectionName { get; set; }
        public string AddressLine { get; set; }
        /// <summary>
        /// isVip and isBlackListed are ints, not bools, so readers and writers must agree on which
        /// numbers mean yes; the class sets no range. VIPID and BlackListID are separate fields and
        /// are not derived from these flags.
        /// </summary>
        public int isVip { get; set; }
        public int AppointmentWithId { get; set; }
        public string AppointmentWith { get; set; }
        public string VisitorType { get; set; }
        public string Relation { get; set; }
        public int isBlackListed { get; set; }
        

        public int BranchId { get; set; }
        public int Second { get; set; }
        public int AppointmentID { get; set; }
        public string AppointmentFor { get; set; }
        public string ContactPerson { get; set; }
        /// <summary>
        /// AppointmentDate and the other date and time members below are strings, so no parsing or
        /// format check happens when they are set. A value is only as valid as the code that
        /// produced it.
        /// </summary>
        public string AppointmentDate { get; set; }
        public bool IsAdvanceAppointment { get; set; }
        public string AppointmentStatus { get; set; }
        public string AppointmentBy { get; set; }
        public string ContactNo { get; set; }
        public string EmailID { get; set; }
        public bool IsGatePassGenerated { get; set; }
        public string GatePassGenerationDate { get; set; }
        public string InTime { get; set; }
        public string OutTime { get; set; }
        public string StudentID { get; set; }
        public bool IsActive { get; set; }
        public long UpdatedBy { get; set; }
        public string UpdatedOn { get; set; }
        public string StudentName { get; set; }
        public string Profession { get; set; }
        public string Address { get; set; }
        public string Country { get; set; }
        public string State { get; set; }
        public string City { get; set; }
        public string PinCode { get; set; }
        public string Companion { get; set; }
        public string Remarks { get; set; }
        public string Image { get; set; }
        public string ID1Image { get; set; }

        public string ID2Image { get; set; }
        public string ID1Text { get; set; }
        public string ID2Text { get; set; }

        public string ID1Type { get; set; }
        public string ID2Type { get; set; }

        public string UserName { get; set; }
        public string Branch { get; set; }
        public string CompanyName { get; set; }
        public string ExpectedTime { get; set; }
        public string OutTimeImagePath { get; set; }
        public string MeetingOutTime { get; set; }
        /// <summary>
        /// OTP is a string here but an int in StaffAppointment, so moving a value between the two
        /// needs an explicit conversion. Leading zeros survive only in this string form.
        /// </summary>
        public string OTP { get; set; }
        public int CreatedBy { get; set; }

        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string IsRead { get; set; }
        public string Action { get; set; }

        public string Status { get; set; }
        /// <summary>
        /// The collection members let one Appointment act as a container for result sets of other
        /// shapes. Each starts as null, so readers must null-check before enumerating.
        /// </summary>
        public List<StaffAppointment> StaffAppointment { get; set; }
        public List<GatePass> GatePassAppointment { get; set; }
        /// <summary>
        /// ObjAppointment2 nests Appointment2, which has no list of its own kind, so nesting stops
        /// at one level.
        /// </summary>
        public List<Appointment2> ObjAppointment2 { get; set; }

        public List<VIPListing> VIPListing { get; set; }
        public List<BlackListing> BlackListing { get; set; }
        public List<DashboardVisitorCount> DashboardVisitorCount { get; set; }
        public List<VisitorCount> VisitorCount { get; set; }
        public List<DetailedVisitor> DetailedVisitorList { get; set; }
        /// <summary>
        /// DetailedVisitorList and AppointmentList share the DetailedVisitor element type. The
        /// class does not say which rows go in which, so the two are told apart only by the
        /// property used.
        /// </summary>
        public List<DetailedVisitor> AppointmentList { get; set; }

        public List<NotificationTable> NotificationTable { get; set; }

        public string Reason { get; set; }
    }

    /// <summary>
    /// ResponseAppointment is the envelope for appointment results: responseObject carries the
    /// rows, and responseCode and responseMessage carry the outcome as strings. RecordCount is an
    /// int set independently, so it need not equal responseObject.Count.
    /// </summary>
    public class ResponseAppointment
    {
        
        public List<Appointment> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// StudentGuardian flattens up to five guardians into fixed numbered name and image pairs
    /// instead of a list. A sixth guardian has no slot, and unused slots stay null. ClassID and
    /// SectionID are strings here, not ints.
    /// </summary>
    public class StudentGuardian
    {
        public long StudentGuardianID { get; set; }
        public long StudentMasterId { get; set; }
        public string ClassID { get; set; }
        public string SectionID { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }

        public string MobileNo { get; set; }
        public string ClassName { get; set; }
        public string Address { get; set; }
        public string ImagePath { get; set; }
        public string Guardian1Name { get; set; }
        public string Guardian1Image { get; set; }
        public string Guardian2Name { get; set; }
        public string Guardian2Image { get; set; }
        public string Guardian3Name { get; set; }
        public string Guardian3Image { get; set; }
        public string Guardian4Name { get; set; }
        public string Guardian4Image { get; set; }
        public string Guardian5Name { get; set; }
        public string Guardian5Image { get; set; }
        public string Address1 { get; set; }
        public string SectionName { get; set; }
        public string BranchMobile { get; set; }
        public string DisplayBranchName { get; set; }
        public string AdmissionNumber { get; set; }
    }
    public class ResponseStudentGuardian
    {
        public List<StudentGuardian> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
    }

    /// <summary>
    /// AppointmentDashboard holds precomputed counts only. Nothing here derives TodaysCount or
    /// TotalCount from the split counts, so they stay consistent only if the filling code makes
    /// them so. Today's counts split VIP and non-VIP across completed, active and pending. The
    /// totals have no active pair and add missed and faulty counts without a VIP split.
    /// </summary>
    public class AppointmentDashboard
    {
        public int TodaysCount { get; set; }
        public int TodaysNonVIPCompletedCount { get; set; }
        public int TodaysVIPCompletedCount { get; set; }
        public int TodaysNonVIPActiveCount { get; set; }
        public int TodaysVIPActiveCount { get; set; }
        public int TodaysNonVIPPendingCount { get; set; }
        public int TodaysVIPPendingCount { get; set; }
        public int TotalCount { get; set; }
        public int TotalNonVIPCompletedCount { get; set; }
        /// <summary>
        /// TotalVIPCompleted lacks the Count suffix its siblings carry, so name-based serializers
        /// and mappers must use this exact spelling.
        /// </summary>
        public int TotalVIPCompleted { get; set; }
        public int TotalMissedCount { get; set; }
        public int TotalFaultyCount { get; set; }
        public int TotalNonVIPPendingCount { get; set; }
        public int TotalVIPPendingCount { get; set; }
    }

    public class ResponseAppointmentDashboard
    {

        public List<AppointmentDashboard> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
    }

    /// <summary>
    /// VIPListing and BlackListing have the same contact fields and differ only in which id they
    /// carry. They are separate types, so an entry of one cannot be passed where the other is
    /// expected.
    /// </summary>
    public class VIPListing
    {
        public int VIPID { get; set; }
        public int BranchID { get; set; }
        public string ContactNo { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Image { get; set; }
    }
    public class ResponseVIPListing
    {

        public List<VIPListing> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
    }

    public class BlackListing
    {
        public int BranchID { get; set; }
        public int BlackListID { get; set; }
        public string ContactNo { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Image { get; set; }
    }
    public class ResponseBlackListing
    {

        public List<BlackListing> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
    }

    /// <summary>
    /// StaffAppointment puts the visit fields and the staff and branch details in one row, so the
    /// row can be read without further lookups. Its OTP and CreatedBy are ints.
    /// </summary>
    public class StaffAppointment
    {
        public int Id { get; set; }
        public int BranchId { get; set; }
        public int OTP { get; set; }
        public int StaffId { get; set; }
        public int CreatedBy { get; set; }
        public string AppointmentDate { get; set; }
        public string Remarks { get; set; }
        public string OutTime { get; set; }
        public string InTime { get; set; }
        public string Uploaddate { get; set; }
        public string StaffName { get; set; }
        public string MobileNo1 { get; set; }
        public string StaffCode { get; set; }
        public string FatherName { get; set; }
        public string ImagePath { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string BranchLogo { get; set; }
        public string BranchName { get; set; }
        public string BranchAddressLine1 { get; set; }
        public string BranchAddressLine2 { get; set; }
        public string AffiliationNo { get; set; }
        public string BranchMobileNo { get; set; }
        public string AppointmentCreatedBy { get; set; }
        public string AppointmentStatus { get; set; }
    }

    /// <summary>
    /// GatePass keeps BranchId as a string and StudentID as an int, the reverse of Appointment, so
    /// copying between them needs conversions in both directions. The proposed times, the parent
    /// approval fields and the rejection fields are all strings. Nothing links an approval status
    /// to its dates.
    /// </summary>
    public class GatePass
    {
        public string BranchId { get; set; }
        public int StudentID { get; set; }
        public string StudentName { get; set; }
        public string ClassID { get; set; }
        public string SectionID { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public string StudentAppointmentID { get; set; }
        public string AppointmentID { get; set; }
        public string AppointmentFor { get; set; }
        public string ProposedOutTime { get; set; }
        public string ProposedIntime { get; set; }
        public string AppointmentBy { get; set; }
        public string GatePassGenerationDate { get; set; }
        public string ParentApprovalStatus { get; set; }
        public string ParentApprovalDate { get; set; }
        public string RejectReason { get; set; }
        public string Approval_RejectionDate { get; set; }
        public string ImagePath { get; set; }
    }
    /// <summary>
    /// Appointment2 repeats most of Appointment's visit fields but lacks Email, Name, VIPID,
    /// BlackListID, PurposeId and the related text fields. It also lacks the dashboard,
    /// visitor-count, detailed and notification lists. The two types are unrelated by inheritance,
    /// so values must be copied member by member.
    /// </summary>
    public class Appointment2
    {
        public int isVip { get; set; }
        public int isBlackListed { get; set; }

        public int BranchId { get; set; }
        public int Second { get; set; }
        public int AppointmentID { get; set; }
        public string AppointmentFor { get; set; }
        public string ContactPerson { get; set; }
        public string AppointmentDate { get; set; }
        public bool IsAdvanceAppointment { get; set; }
        public string AppointmentStatus { get; set; }
        public string AppointmentBy { get; set; }
        public string ContactNo { get; set; }
        public string EmailID { get; set; }
        public bool IsGatePassGenerated { get; set; }
        public string GatePassGenerationDate { get; set; }
        public string InTime { get; set; }
        public string OutTime { get; set; }
        public string StudentID { get; set; }
        public bool IsActive { get; set; }
        public long UpdatedBy { get; set; }
        public string UpdatedOn { get; set; }
        public string StudentName { get; set; }
        public string Profession { get; set; }
        public string Address { get; set; }
        public string Country { get; set; }
        public string State { get; set; }
        public string City { get; set; }
        public string PinCode { get; set; }
        public string Companion { get; set; }
        public string Remarks { get; set; }
        public string Image { get; set; }
        public string ID1Image { get; set; }

        public string ID2Image { get; set; }
        public string ID1Text { get; set; }
        public string ID2Text { get; set; }

        public string ID1Type { get; set; }
        public string ID2Type { get; set; }

        public string UserName { get; set; }
        public string Branch { get; set; }
        public string CompanyName { get; set; }
        public string ExpectedTime { get; set; }
        public string OutTimeImagePath { get; set; }
        public string MeetingOutTime { get; set; }
        public string OTP { get; set; }
        public int CreatedBy { get; set; }

        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string IsRead { get; set; }
        public string Action { get; set; }
        public List<StaffAppointment> StaffAppointment { get; set; }
        public List<GatePass> GatePassAppointment { get; set; }

        public List<VIPListing> VIPListing { get; set; }
        public List<BlackListing> BlackListing { get; set; }
        public string Reason { get; set; }

    }

    /// <summary>
    /// DashboardVisitorCount gives one branch's Total with its InComplete and Complete parts. The
    /// class does not enforce that the parts add up to Total.
    /// </summary>
    public class DashboardVisitorCount
    {
        public int BranchID { get; set; }
        public int Total { get; set; }
        public int InComplete { get; set; }
        public int Complete { get; set; }
    }

    public class VisitorCount
    {
        public int BranchID { get; set; }
        public string Date { get; set; }
        public string ContactPerson { get; set; }
        public string Contact { get; set; }
        public int Count { get; set; }
        public string Image { get; set; }
    }

    /// <summary>
    /// DetailedVisitor carries both Date and AppointmentDate, and both InTime/OutTime and
    /// ProposedInTime/ProposedOutTime, so planned and recorded values can sit side by side as
    /// strings. PurposeId with Purpose, and AppointmentWithId with AppointmentWith, are id and text
    /// pairs that nothing here keeps matched.
    /// </summary>
    public class DetailedVisitor
    {
        public string BranchName { get; set; }

        public int PurposeId { get; set; }
        public string Purpose { get; set; }
        public int BranchID { get; set; }
        public string Date { get; set; }
        public string AppointmentDate { get; set; }
        public string ContactPerson { get; set; }
        public string Contact { get; set; }
        public string InTime { get; set; }
        public string OutTime { get; set; }
        public string Image { get; set; }
        public int AppointmentWithId { get; set; }
        public string AppointmentWith { get; set; }
        public string Remarks { get; set; }
        public string ID1Image { get; set; }
        public string ID1Type { get; set; }
        public string OTP { get; set; }
        public string VisitorType { get; set; }
        public string Relation { get; set; }
        public string ExpectedTime { get; set; }
        public string CompanyName { get; set; }
        public string AppointmentFor { get; set; }
        public int AppointmentID { get; set; }

        public string AppointmentStatus { get; set; }
        public string AppointmentBy { get; set; }
        public string Email { get; set; }
        public string Companion { get; set; }
        public string Address { get; set; }
        public string ProposedInTime { get; set; }
        public string ProposedOutTime { get; set; }
    }

    /// <summary>
    /// NotificationTable stores every field as a string, ids included, so ParentId and AppAccessID
    /// need parsing before numeric use. Its message member is lowercase while Title is not, which
    /// matters to any name-based serializer.
    /// </summary>
    public class NotificationTable
    {
        public string ParentId { get; set; }
        public string AppAccessID { get; set; }
        public string FatherName { get; set; }
        public string UsedApp { get; set; }
        public string SentNotification { get; set; }
        public string NotificationResponse { get; set; }
        public string message { get; set; }
        public string Title { get; set; }
    }

    /// <summary>
    /// AppointmentHostel has the visit fields from Second through Action. It has no BranchId, no
    /// VIP or blacklist flags, no nested lists and no Reason, so branch and listing data must
    /// travel separately.
    /// </summary>
    public class AppointmentHostel
    {
        public int Second { get; set; }
        public int AppointmentID { get; set; }
        public string AppointmentFor { get; set; }
        public string ContactPerson { get; set; }
        public string AppointmentDate { get; set; }
        public bool IsAdvanceAppointment { get; set; }
        public string AppointmentStatus { get; set; }
        public string AppointmentBy { get; set; }
        public string ContactNo { get; set; }
        public string EmailID { get; set; }
        public bool IsGatePassGenerated { get; set; }
        public string GatePassGenerationDate { get; set; }
        public string InTime { get; set; }
        public string OutTime { get; set; }
        public string StudentID { get; set; }
        public bool IsActive { get; set; }
        public long UpdatedBy { get; set; }
        public string UpdatedOn { get; set; }
        public string StudentName { get; set; }
        public string Profession { get; set; }
        public string Address { get; set; }
        public string Country { get; set; }
        public string State { get; set; }
        public string City { get; set; }
        public string PinCode { get; set; }
        public string Companion { get; set; }
        public string Remarks { get; set; }
        public string Image { get; set; }
        public string ID1Image { get; set; }

        public string ID2Image { get; set; }
        public string ID1Text { get; set; }
        public string ID2Text { get; set; }

        public string ID1Type { get; set; }
        public string ID2Type { get; set; }

        public string UserName { get; set; }
        public string Branch { get; set; }
        public string CompanyName { get; set; }
        public string ExpectedTime { get; set; }
        public string OutTimeImagePath { get; set; }
        public string MeetingOutTime { get; set; }
        public string OTP { get; set; }
        public int CreatedBy { get; set; }

        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string IsRead { get; set; }
        public string Action { get; set; }

    }

    /// <summary>
    /// ResponseAppointmentHostel mirrors ResponseAppointment, RecordCount included, for hostel
    /// rows.
    /// </summary>
    public class ResponseAppointmentHostel
    {

        public List<AppointmentHostel> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// HostelStudentGuardian repeats StudentGuardian's fields and adds branch, staff, gender and
    /// hostel placement. It does not derive from StudentGuardian, so a change to one class does not
    /// reach the other.
    /// </summary>
    public class HostelStudentGuardian
    {
        public long StudentGuardianID { get; set; }
        public long StudentMasterId { get; set; }
        public string HostelName { get; set; }
        public int BranchID { get; set; }
        public int StaffID { get; set; }

        public string ClassID { get; set; }
        public string SectionID { get; set; }

        /// <summary>
        /// BuildingId and BlockId are strings while RoomId is an int, and each sits beside a
        /// matching name or number field. The ids and display values are set independently.
        /// </summary>
        public string BuildingId { get; set; }
        public string BlockId { get; set; }

        public int RoomId { get; set; }
        public string RoomNo { get; set; }
        public string BuildingName { get; set; }
        public string HostelNo { get; set; }
        public string BlockName { get; set; }
        public string StudentName { get; set; }
        public int GenderId { get; set; }
        public string Gender { get; set; }
        public string FatherName { get; set; }
        public string MobileNo { get; set; }
        public string ClassName { get; set; }
        public string Address { get; set; }
        public string ImagePath { get; set; }
        public string Guardian1Name { get; set; }
        public string Guardian1Image { get; set; }
        public string Guardian2Name { get; set; }
        public string Guardian2Image { get; set; }
        public string Guardian3Name { get; set; }
        public string Guardian3Image { get; set; }
        public string Guardian4Name { get; set; }
        public string Guardian4Image { get; set; }
        public string Guardian5Name { get; set; }
        public string Guardian5Image { get; set; }
        public string Address1 { get; set; }
        public string SectionName { get; set; }
        public string BranchMobile { get; set; }
        public string DisplayBranchName { get; set; }
        public string AdmissionNumber { get; set; }
    }

    public class ResponseHostelStudentGuardian
    {
        public List<HostelStudentGuardian> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
    }



}
