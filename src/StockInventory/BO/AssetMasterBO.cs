/*
 * Data holders for stock and asset inventory. AssetMasterBO carries one request's action, creator
 * and school, and an asset's full category, type, subtype and name hierarchy with its pricing,
 * dates and assignment to staff, plus a list of AssetTypeDetail rows. ResponseAssetMaster wraps a
 * list of AssetMasterBO with a response code, a message and a record count. AssetTypeDetail adds
 * stock, status, assignment history and audit fields, several of them typed differently from the
 * matching AssetMasterBO fields. None of the classes computes or validates anything.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.StockInventory.BO
{
    public class AssetMasterBO
    {
        /// <summary>
        /// Action is an unconstrained string, and the class defines no list of accepted values.
        /// </summary>
        public string Action { get; set; }
        public int CreatedBy { get; set; }
        public int SchoolId { get; set; }
        public int CategoryId { get; set; }
        public string CategoryName { get; set; }
        public int AssetTypeId { get; set; }
        public string AssetTypeName { get; set; }
        public int AssetSubTypeId { get; set; }
        public string AssetSubTypeName { get; set; }
        public int AssetNameId { get; set; }
        public string AssetName { get; set; }
        public double Price { get; set; }
        public string Brand { get; set; }
        public string Size { get; set; }
        public string Weight { get; set; }
        public string Color { get; set; }
        public int AssetId { get; set; }
        public string AssetBill { get; set; }
        public int AssetQuantity { get; set; }
        public string AssetAddedDate { get; set; }
        public string MfgDate { get; set; }
        public string ExpiryDate { get; set; }
        /// <summary>
        /// AssetAmountUnit, GST and TotalAmount are independent doubles. TotalAmount is not
        /// computed here from the unit amount, GST or AssetQuantity, so whoever fills it decides
        /// the figure.
        /// </summary>
        public double AssetAmountUnit { get; set; }
        public double GST { get; set; }
        public double TotalAmount { get; set; }
        public string Description { get; set; }
        public int AssignAssetId { get; set; }
        public int StaffId { get; set; }
        public List<AssetTypeDetail> AssetTypeDetail { get; set; }
    }

    public class AssetTypeDetail
    {
        public int CategoryId { get; set; }
        public string CategoryName { get; set; }
        public int AssetTypeId { get; set; }
        public string AssetTypeName { get; set; }
        public int AssetSubTypeId { get; set; }
        public string AssetSubTypeName { get; set; }
        public int AssetNameId { get; set; }
        public string AssetName { get; set; }
        /// <summary>
        /// Price is a string here but a double in AssetMasterBO, so copying between the two needs
        /// conversion, which can fail on text that is not numeric.
        /// </summary>
        public string Price { get; set; }
        public string Brand { get; set; }
        public string Size { get; set; }
        public string Weight { get; set; }
        public string Color { get; set; }
        public int AssetId { get; set; }
        public string AssetBill { get; set; }
        public int AssetQuantity { get; set; }
        public int CurrentAssetStock { get; set; }
        public string AssetStatus { get; set; }
        public double AssetAmountUnit { get; set; }
        public double GST { get; set; }
        public double TotalAmount { get; set; }
        public string Description { get; set; }
        public string MfgDate { get; set; }
        public string ExpiryDate { get; set; }
        /// <summary>
        /// Edit_AssetAddedDate and View_AssetAddedDate are two independent strings, and nothing
        /// here keeps them in step.
        /// </summary>
        public string Edit_AssetAddedDate { get; set; }
        public string View_AssetAddedDate { get; set; }
        public int AssignAssetId { get; set; }
        public string StaffName { get; set; }
        public string StaffType { get; set; }
        public string MobileNo1 { get; set; }
        public string AssignOn { get; set; }
        public string AssignBy { get; set; }
        public string UnAssignOn { get; set; }
        public string UnAssignBy { get; set; }
        public int IsActive { get; set; }
        public string UploadDate { get; set; }
        /// <summary>
        /// CreatedBy is a string here, whereas AssetMasterBO holds it as an int.
        /// </summary>
        public string CreatedBy { get; set; }
        public string CreatedOn { get; set; }
        public string UpDatedBy { get; set; }
        public string ModifiedBy { get; set; }
        public string LastUpdatedOn { get; set; }
    }

    public class ResponseAssetMaster
    {
        public List<AssetMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
