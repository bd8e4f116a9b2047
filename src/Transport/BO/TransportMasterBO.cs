using System;
using System.Collections.Generic;
using System.Web;

namespace BusinessLayer.Transport.BO
{
    /// <summary>
    /// Request record for vehicles (get, save, update, changestatus), for the terminals of a round
    /// and for assigning a terminal to students. The dates come in as dd-MM-yyyy text; the rows
    /// come back in Transportmasterlist.
    /// </summary>
    public class TransportMasterBO
    {
        public string Action { get; set; }
        public int TransportId { get; set; }
        public string TransportName { get; set; }
        public string TransportNo { get; set; }
        public string TransportType { get; set; }
        public string TransportCompany { get; set; }
        public string Fueltype { get; set; }
        public int FueltypeId { get; set; }
        public string ChesyNo { get; set; }
        public string EngineNo { get; set; }
        public string TierNo { get; set; }
        public string PurchagingDate { get; set; }
        public string Remarks { get; set; }
        public int CompanyMasterId { get; set; }
        public int BranchId { get; set; }
        public int IsActive { get; set; }
        public int CreatedBy { get; set; }
        public string ManufacturingDate { get; set; }
        public string FirstregistrationDate { get; set; }
        public int ClassOfvehicleId { get; set; }
        public string ClassOfvehicle { get; set; }
        public string Model { get; set; }
        public string MeterReading { get; set; }
        public string LastOwnerName { get; set; }
        public string LastOwnerAddress { get; set; }
        public string OwnerAadharNo { get; set; }
        public string VehicalNeworOld { get; set; }
        public int TransportTypeId { get; set; }
        public string SeatingCapacity { get; set; }
        public int RouteRoundRelationId { get; set; }
        public int TerminalId { get; set; }
        public int TRSRoundId { get; set; }
        public int TransportFeeType { get; set; }
        public int RouteMasterId { get; set; }
        public List<StudentIdListnew> StudentIdListnew { get; set; }
        public List<TransportListForAdmin> Transportmasterlist { get; set; }
    }

    public class ResponseTransportMasterBO
    {
        public List<TransportMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// One student and the month from which the terminal's transport fee applies.
    /// </summary>
    public class StudentIdListnew
    {
        public int StudentId { get; set; }
        public int MonthId { get; set; }
    }
}
