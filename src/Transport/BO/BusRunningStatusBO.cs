/*
 * Holds the data for an admin view of bus running status. BusRunningStatusBO carries the company
 * and branch plus the vehicle list, ResponseBusRunningStatusBO wraps a list of those with a code,
 * a message and a count, and TransportListForAdmin is one vehicle row. These types only hold
 * values; nothing here fills or checks them.
 */
using System.Collections.Generic;
using System.Web;

namespace BusinessLayer.Transport.BO
{
    public class BusRunningStatusBO
    {
        public int CompanyMasterId { get; set; }
        public int BranchId { get; set; }
        public List<TransportListForAdmin> transportListForAdmin { get; set; }
    }

    public class ResponseBusRunningStatusBO
    {
        public List<BusRunningStatusBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// One row per vehicle, combining registration and ownership details with its assigned driver,
    /// route, terminal and current status; every date here is a string, so its format depends on
    /// whatever fills it.
    /// </summary>
    public class TransportListForAdmin
    {
        public int RouteMasterId { get; set; }
        public int TerminalId { get; set; }
        public string TerminalName { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public int CompanyMasterId { get; set; }
        public string CompanyName { get; set; }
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
        public string IsActive { get; set; }
        public string UploadDate { get; set; }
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
        /// <summary>
        /// SeatingCapacity and MeterReading are strings rather than numbers, so any arithmetic on
        /// them needs parsing first.
        /// </summary>
        public string SeatingCapacity { get; set; }
        public string AssignedDriver { get; set; }
        public string AssignedRoute { get; set; }
        public string CurrentStatus { get; set; }

    }
}
