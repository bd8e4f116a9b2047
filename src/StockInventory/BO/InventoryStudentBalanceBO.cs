/*
 * Holds a branch, class and section id plus the string dtasstring.
 * ResponseInventoryStudentBalanceBO returns a list of these objects with a response code, a
 * message and a record count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.StockInventory.BO
{
    public class InventoryStudentBalanceBO
    {
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public string dtasstring { get; set; }
    }

    public class ResponseInventoryStudentBalanceBO
    {
        public List<InventoryStudentBalanceBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
