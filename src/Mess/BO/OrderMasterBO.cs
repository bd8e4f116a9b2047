/*
 * Orders placed for a branch. OrderMasterBO carries the branch, the creator and two lists.
 * OrderDetail holds order headers with the firm, contact, addresses, dates and total, and
 * OrderItemList holds the lines. The two lists are linked only by OrderNo, which each type
 * carries. ResponseOrderMasterBO wraps a list of these with a code, a message and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Mess.BO
{
    public class OrderMasterBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int CreatedBy { get; set; }
        public List<OrderDetail> OrderDetail { get; set; }
        public List<OrderItemList> OrderItemList { get; set; }
    }
    public class OrderDetail
    {
        public int Id { get; set; }
        public int FirmId { get; set; }
        public string FirmName { get; set; }
        public string OwnerName { get; set; }
        public string MobileNo { get; set; }
        /// <summary>
        /// State and City hold codes as text, each beside its display name in StateName and
        /// CityName.
        /// </summary>
        public string State { get; set; }
        public string StateName { get; set; }
        public string City { get; set; }
        public string CityName { get; set; }
        public string RegistrationNo { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public string IsActive { get; set; }
        public string MailId { get; set; }
        public string FromAddress { get; set; }
        public string ToAddress { get; set; }
        /// <summary>
        /// All the order dates are strings, and nothing here checks their format or their order.
        /// </summary>
        public string OrderRecieveDate { get; set; }
        public string EstimateRecieveDate { get; set; }
        public string OrderDate { get; set; }
        public int OrderNo { get; set; }
        /// <summary>
        /// The header TotalAmount is a stored value; nothing here sums the item TotalAmounts into
        /// it.
        /// </summary>
        public double TotalAmount { get; set; }
        public int OrderCompleteStatus { get; set; }
    }
    public class OrderItemList
    {
        public int OrderNo { get; set; }
        public int ItemId { get; set; }
        public string ItemName { get; set; }
        public int UnitId { get; set; }
        public string UnitName { get; set; }
        public double Quantity { get; set; }
        public double Price { get; set; }
        /// <summary>
        /// TotalAmount is stored beside Quantity and Price and is not computed from them, so a row
        /// with Quantity 2 and Price 5 need not hold 10 unless the code that fills it sets that.
        /// </summary>
        public double TotalAmount { get; set; }
    }
    public class ResponseOrderMasterBO
    {
        public List<OrderMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
