/*
 * Models purchase orders placed with a firm. PurchaseOrderBO carries an Action string, the
 * creating user, a branch, a firm, order and receive dates, totals and three lists: OrderList
 * headers, OrderItemList lines and PurchageOrderHisory entries. Both the lines and the history
 * entries point to their order through PurchaseOrderId. ResponsePurchaseOrderBO returns a list of
 * PurchaseOrderBO objects with a code, a message and a record count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.StockInventory.BO
{
    public class PurchaseOrderBO
    {
        public string Action { get; set; }
        public int CreatedBy { get; set; }
        public int BranchId { get; set; }
        public int FirmId { get; set; }
        /// <summary>
        /// The dates here are strings, so their format is set wherever they are written or parsed,
        /// not by this type.
        /// </summary>
        public string OrderDate { get; set; }
        public string OrderRecieveDate { get; set; }
        public int TotalItem { get; set; }
        public double TotalAmount { get; set; }
        public string IsActive { get; set; }
        public List<OrderList> OrderList { get; set; }
        public List<OrderItemList> OrderItemList { get; set; }
        public List<PurchageOrderHisory> PurchageOrderHisory { get; set; }
    }

    /// <summary>
    /// OrderList puts one order header together with the firm's contact fields and the branch's
    /// name, logo and address, so a single row holds both the order and the text describing the
    /// firm and branch.
    /// </summary>
    public class OrderList
    {
        public int Id { get; set; }
        public int FirmId { get; set; }
        public string FirmName { get; set; }
        public string OwnerName { get; set; }
        public string MobileNo { get; set; }
        public string OtherContactNo { get; set; }
        public string Address { get; set; }
        public string MailId { get; set; }
        public string RegistrationNo { get; set; }
        public string State { get; set; }
        public string City { get; set; }
        public string OrderDate { get; set; }
        public string OrderRecieveDate { get; set; }
        public double TotalAmount { get; set; }
        public int TotalItem { get; set; }
        public string Remarks { get; set; }
        public string BranchName { get; set; }
        public string BranchLogo { get; set; }
        public string BranchAddress { get; set; }
        public string AddressLine2 { get; set; }
        public string OrderStatus { get; set; }
        public string OrderCompleteStatus { get; set; }
    }

    /// <summary>
    /// OrderItemList keeps both Price and SalePrice for a line, with a status and a cancel reason
    /// as free text. TotalAmount is stored and is not computed here from Quantity and Price.
    /// </summary>
    public class OrderItemList
    {
        public int Id { get; set; }
        public int PurchaseOrderId { get; set; }
        public int ItemBrandId { get; set; }
        public int Quantity { get; set; }
        public double Price { get; set; }
        public double SalePrice { get; set; }
        public double TotalAmount { get; set; }
        public string OrderItemStatus { get; set; }
        public string CancelReason { get; set; }
        public string ItemName { get; set; }
        public string ColorName { get; set; }
        public string SIzeName { get; set; }
        public string WeightName { get; set; }
    }

    public class PurchageOrderHisory
    {
        public int Id { get; set; }
        public int PurchaseOrderId { get; set; }
        public int OrderNo { get; set; }
        public string Createdate { get; set; }
        public string Remarks { get; set; }
    }

    public class ResponsePurchaseOrderBO
    {
        public List<PurchaseOrderBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
