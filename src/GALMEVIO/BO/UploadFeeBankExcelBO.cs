/*
 * Defines the shapes for importing fee payments from a bank spreadsheet. UploadFeeBankExcelBO
 * carries the action, the uploader and the branch, plus FeeBankExcel, a list of
 * ExcelFeeDetailsImport rows. Those rows repeat the per-payment fields: student, date, term,
 * amounts, status, bank and branch. ResponseUploadFeeBankExcelBO wraps the results in the usual
 * code, message and count envelope.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
  public class UploadFeeBankExcelBO
  {
        public string Action { get; set; }
        public int CreatedBy { get; set; }
        public int BranchId { get; set; }
        public string CourseTerm { get; set; }
        public int StudentID { get; set; }
        public string BankName { get; set; }
        /// <summary>
        /// PaymentDate and LateFeePaid are held as text, not DateTime or a number.
        /// </summary>
        public string PaymentDate { get; set; } 
        public string LateFeePaid { get; set; } 
        /// <summary>
        /// The amounts are whole ints, so fractional values cannot be held; an unset amount reads
        /// as 0.
        /// </summary>
        public int TotalAmount { get; set; }
        public int SCHOOLFEE { get; set; }
        public int SCHOOLFEEPREVIOUSBALANCE { get; set; } 
        public int SCHOOLFEETUITIONFEE { get; set; }  
        public string Status { get; set; }
        /// <summary>
        /// Each row in this list carries its own BranchId and BankName in addition to those on this
        /// object.
        /// </summary>
        public List<ExcelFeeDetailsImport> FeeBankExcel { get; set; }
  }

  public class ResponseUploadFeeBankExcelBO
  {
    public List<UploadFeeBankExcelBO> responseObject { get; set; }
    public string responseCode { get; set; }
    public string responseMessage { get; set; }
    public int RecordCount { get; set; }
  }

    public class ExcelFeeDetailsImport
    {
        public int StudentID { get; set; }
        public string PaymentDate { get; set; }
        public string CourseTerm { get; set; }
        public string LateFeePaid { get; set; }
        public int TotalAmount { get; set; }
        public int SCHOOLFEE { get; set; }
        public int SCHOOLFEEPREVIOUSBALANCE { get; set; }
        public int SCHOOLFEETUITIONFEE { get; set; }
        public string Status { get; set; }
        public string BankName { get; set; }
    public int BranchId { get; set; }
  }
}
