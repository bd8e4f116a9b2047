/*
 * Carries a mess cost request for a branch, mess and date range, and holds three result lists.
 * These are items consumed with quantity, price and total; head counts with a per-head cost; and
 * each user's meal count and cost. The response wraps a list of these with a code, message and
 * record count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Mess.BO
{
    public class DietCostBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int MessId { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public List<MessFoodConsumeList> messFoodConsumeLists { get; set; }
        public List<TotalCountList> totalCountLists { get; set; }
        public List<UserCostList> userCostLists { get; set; }
    }
    public class MessFoodConsumeList
    {
        public int ItemId { get; set; }
        public string ItemName { get; set; }
        public string UnitName { get; set; }
        public decimal Quantity { get; set; }
        public decimal Price { get; set; }
        /// <summary>
        /// Total is stored beside Quantity and Price rather than computed, so it holds whatever the
        /// source supplies.
        /// </summary>
        public decimal Total { get; set; }
    }
    public class TotalCountList
    {
        public int TotalStudent { get; set; }
        public int TotalStaff { get; set; }
        public int TotalGuest { get; set; }
        public int TotalDays { get; set; }
        /// <summary>
        /// PerHeadCost is carried as a value; nothing in this type derives it from the consumed
        /// totals or the head counts.
        /// </summary>
        public decimal PerHeadCost { get; set; }
    }
    public class UserCostList
    {
        public string UserType { get; set; }
        public int UserId { get; set; }
        public string Name { get; set; }
        public string FatherName { get; set; }
        public int MealCount { get; set; }
        public decimal MealCost { get; set; }
    }
    public class ResponseDietCostBO
    {
        public List<DietCostBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
