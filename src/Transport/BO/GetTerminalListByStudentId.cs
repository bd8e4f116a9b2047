/*
 * Data types for looking up a student's transport stops. GetTerminalListByStudentIdBO carries the
 * student and shift name, ResponseGetTerminalListBO returns a list of rows with a code, a message
 * and a count, and each ResponseGetTerminalListByStudentId row joins route, shift, terminal
 * timing, driver contact and bus status.
 */
using System.Collections.Generic;
using System.Web;

namespace BusinessLayer.Transport.BO
{
    public class ResponseGetTerminalListByStudentId
    {
        public int Id { get; set; }
        public int TransportShiftRouteRelationId { get; set; }
        public int StudentId { get; set; }
        public int RouteId { get; set; }
        public int ShiftId { get; set; }
        public int TerminalMasterId { get; set; }

        public string ShiftName { get; set; }
        public string RouteName { get; set; }
        public string TerminalName { get; set; }
        /// <summary>
        /// Times, delay and Distance are kept as strings, so any computation on them must parse
        /// them first.
        /// </summary>
        public string RegularTime { get; set; }
        public string ArrivalTime { get; set; }
        public string DelayMinTime { get; set; }

        public int DriverId { get; set; }
        public string DriverName { get; set; }
        public string DriverNo { get; set; }
        public string DriverNo2 { get; set; }

        public string CurrentTerminal { get; set; }
        public string Distance { get; set; }
        public string StudentTerminalName { get; set; }

        public string BusStatus { get; set; }
    }

    public class ResponseGetTerminalListBO
    {
        public List<ResponseGetTerminalListByStudentId> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class GetTerminalListByStudentIdBO
    {
        public int StudentId { get; set; }
        public string ShiftName { get; set; }
    }
}
