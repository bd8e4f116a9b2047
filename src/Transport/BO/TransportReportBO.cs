using System;
using System.Collections.Generic;
using System.Web;

namespace BusinessLayer.Transport.BO
{
    /// <summary>
    /// Request record for the transport reports, filtered by branch, class, month, route and
    /// terminal. A report's rows come back in its own list, or as the JSON text dtasstring; the
    /// driver listing for the driver app fills the staff fields of one record per driver.
    /// </summary>
    public class TransportReportBO
    {
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public int MonthId { get; set; }
        public int RouteId { get; set; }
        public int TerminalId { get; set; }
        public string dtasstring { get; set; }
        public List<StudentTransportNotUseInMonthList> StudentTransportNotUseInMonthList { get; set; }
        public List<StudentRouteTerminalWiseWithPickupandDroptimeList> StudentRouteTerminalWiseWithPickupandDroptimeList { get; set; }
        public List<TotalTransportreportList> TotalTransportreportList { get; set; }

        public int StaffMasterId { get; set; }
        public string StaffCode { get; set; }
        public string JoiningDate { get; set; }
        public string StaffName { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AadharNo { get; set; }
        public string PanNo { get; set; }
        public string AadharCard { get; set; }
        public string PanCard { get; set; }
        public string OtherDocument { get; set; }
        public string OtherDocId { get; set; }
        public string OtherDocumentPic { get; set; }
        public string Gender { get; set; }
        public string StaffCategory { get; set; }
        public string DesignationName { get; set; }
        public string EmergencyMobileNo { get; set; }
        public string DOB { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        public string FamilyId { get; set; }
        public string OtherDetails { get; set; }
        public string Qualification { get; set; }
        public string EmailId { get; set; }
        public string StaffType { get; set; }
        public string AssignedBus { get; set; }
        public string AssignedRoute { get; set; }
    }

    public class ResponseTransportReportBO
    {
        public List<TransportReportBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// A student of a class who does not use transport in the month.
    /// </summary>
    public class StudentTransportNotUseInMonthList
    {
        public string StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string AdmissionNumber { get; set; }
        public string RollNo { get; set; }
        public string ImagePath { get; set; }
        public string SectionName { get; set; }
        public string ClassName { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string MobileNo { get; set; }
    }

    /// <summary>
    /// A student with route, terminal, fees and pickup and drop times, all as text. The mobile
    /// numbers are spelled MoibileNo1 and MoibileNo2.
    /// </summary>
    public class StudentRouteTerminalWiseWithPickupandDroptimeList
    {
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string AdmissionNumber { get; set; }
        public string RollNo { get; set; }
        public string RouteName { get; set; }
        public string SectionName { get; set; }
        public string ClassName { get; set; }
        public string RouteFeeAmount { get; set; }
        public string TerminalName { get; set; }
        public string TerminalFeeAmount { get; set; }
        public string PickUpTime { get; set; }
        public string DropTime { get; set; }
        public string MoibileNo1 { get; set; }
        public string MoibileNo2 { get; set; }
        public string Address { get; set; }
    }

    /// <summary>
    /// Counts of all, active, inactive and no-data vehicles of a branch, as text.
    /// </summary>
    public class TotalTransportreportList
    {
        public string TotalTransport { get; set; }
        public string ActiveTransport { get; set; }
        public string DeActiveTransport { get; set; }
        public string NoData { get; set; }
    }
}
