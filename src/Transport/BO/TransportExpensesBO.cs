using System;
using System.Collections.Generic;
using System.Web;

namespace BusinessLayer.Transport.BO
{
    /// <summary>
    /// Request record for vehicle expenses (get, save, update, changestatus, getbetweendate,
    /// getbetweendatewithtransport). FromDate and ToDate are dd-MM-yyyy text.
    /// </summary>
    public class TransportExpensesBO
    {
        public string Action { get; set; }
        public int CreatedBy { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public List<ExpensesList> expensesList { get; set; }
    }

    public class ResponseTransportExpensesBO
    {
        public List<TransportExpensesBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// One expense of a vehicle. Amount, reading, quantity and bill date (dd-MM-yyyy) are strings.
    /// </summary>
    public class ExpensesList
    {
        public int Id { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public string ExpensesType { get; set; }
        public string ExpensesTypeName { get; set; }
        public string ExpensesAmount { get; set; }
        public string DriverName { get; set; }
        public int TransportId { get; set; }
        public string TransportName { get; set; }
        public string ConductorName { get; set; }
        public string MeterReading { get; set; }
        public string BillCopyFile { get; set; }
        public string Billdate { get; set; }
        public string RepairCompanyName { get; set; }
        public string VerifyBy { get; set; }
        public string Quantity { get; set; }
        public string Remarks { get; set; }
        public string IsActive { get; set; }
    }
}
