/*
 * Maps one item brand-and-price request onto the
 * StockInventory.AddUpdateGetItemBrandandPriceMaster stored procedure and converts its first
 * result table into ItemBrandandPriceMasterList rows. A single loop over the request list checks
 * Action on each entry and copies the fields that Action needs into locals. All parameters then go
 * to the procedure, and unfilled ones stay at 0 or an empty string. The procedure's @Rcode and
 * @Rmessage become the response code and message, and the rows are returned inside one
 * ItemBrandandPriceMasterBO. Any exception is reported as code "0" with its message and a record
 * count of 0.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.StockInventory.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.StockInventory.API
{
    /// <summary>
    /// Used through _getInstance, which lazily creates one shared instance;
    /// AddSaveGetItemBrandPriceMaster works only on locals.
    /// </summary>
    public class ItemBrandandPriceMaster
    {
        private static ItemBrandandPriceMaster objectIItemBrandandPriceMaster;
        /// <summary>
        /// The first access creates the instance and every later access returns that same object.
        /// </summary>
        public static ItemBrandandPriceMaster _getInstance
        {
            get
            {
                if (objectIItemBrandandPriceMaster == null)
                {
                    objectIItemBrandandPriceMaster = new ItemBrandandPriceMaster();
                }
                return objectIItemBrandandPriceMaster;
            }
        }
        public List<ItemBrandandPriceMasterList> objItemBrandandPriceMasterList { get; set; }
        /// <summary>
        /// Action is lowercased inside the loop, so a null Action throws only when the list has at
        /// least one entry. With an empty list no ToLower call happens and Action is passed on as
        /// it is.
        /// </summary>
        public ResponseItemBrandandPriceMasterBO AddSaveGetItemBrandPriceMaster(ItemBrandandPriceMasterBO objItemBrandandPriceMasterBO)
        {
            DataSet dsItemBrandPrice = new DataSet();
            string sReturnCode = "";
            string sReturnMessage = "";
            ResponseItemBrandandPriceMasterBO objResponse = new ResponseItemBrandandPriceMasterBO();
            try
            {
                Hashtable hashTable1 = new Hashtable();
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];

                // Defaults for the parameters the chosen Action leaves alone. An unknown Action or
                // an empty list sends all of them as 0 or "", and sends IsActive as false.
                int branchid = 0;
                int item_master_id = 0;
                int item_brand_master_id = 0;
                int sizeid = 0;
                int colorid = 0;
                int weightId = 0;
                int brandId = 0;
                int categoryid = 0;
                double itemprice = 0;
                string isactive = "";
                string categoryidlist = "";

                // Each entry overwrites the same locals, so with several entries only the last
                // entry's values reach the procedure.
                foreach (ItemBrandandPriceMasterList objItemBrandandPriceMasterBO1 in objItemBrandandPriceMasterBO.ItemBrandandPriceMasterList)
                {
                    if ((objItemBrandandPriceMasterBO.Action.ToLower() == "save") || (objItemBrandandPriceMasterBO.Action.ToLower() == "update"))
                    {
                        // Save sends ItemBrandMasterId 0 whatever the input holds; update sends
                        // the entry's ItemBrandMasterId to identify the row.
                        if (objItemBrandandPriceMasterBO.Action.ToLower() == "save")
                        {
                            item_brand_master_id = 0;
                        }
                        else
                        {
                            item_brand_master_id = objItemBrandandPriceMasterBO1.ItemBrandMasterId;
                        }
                        item_master_id = objItemBrandandPriceMasterBO1.ItemMasterId;
                        sizeid = objItemBrandandPriceMasterBO1.SizeId;
                        colorid = objItemBrandandPriceMasterBO1.ColorId;
                        itemprice = objItemBrandandPriceMasterBO1.Price;
                        isactive = objItemBrandandPriceMasterBO1.IsActive;
                        weightId = objItemBrandandPriceMasterBO1.WeightId;
                        brandId = objItemBrandandPriceMasterBO1.BrandId;
                        // For save and update, BranchId and CategoryId come from the outer request
                        // object, not from the list entry, unlike the get and changestatus
                        // branches below.
                        branchid = objItemBrandandPriceMasterBO.BranchId;
                        categoryid = objItemBrandandPriceMasterBO.CategoryId;
                    }
                    else if (objItemBrandandPriceMasterBO.Action.ToLower() == "get")
                    {
                        branchid = objItemBrandandPriceMasterBO1.BranchId;
                        categoryid = objItemBrandandPriceMasterBO1.CategoryId;
                    }
                    else if (objItemBrandandPriceMasterBO.Action.ToLower() == "changestatus")
                    {
                        item_brand_master_id = objItemBrandandPriceMasterBO1.ItemBrandMasterId;
                        branchid = objItemBrandandPriceMasterBO1.BranchId;
                        categoryid = objItemBrandandPriceMasterBO1.CategoryId;
                        isactive = objItemBrandandPriceMasterBO1.IsActive;
                    }
                    else if (objItemBrandandPriceMasterBO.Action.ToLower() == "forpurchaseorder")
                    {
                        branchid = objItemBrandandPriceMasterBO1.BranchId;
                        categoryidlist = objItemBrandandPriceMasterBO1.CategoryIdList;
                    }
                    else if (objItemBrandandPriceMasterBO.Action.ToLower() == "forpurchaseorderwithcode")
                    {
                        branchid = objItemBrandandPriceMasterBO1.BranchId;
                        categoryidlist = objItemBrandandPriceMasterBO1.CategoryIdList;
                    }
                }
                CommandExecutor cmd = new CommandExecutor(connectionString, true);
                string[] sDependtables = new string[] { "ItemPriceMaster" };
                SpParameters objSpParams = new SpParameters(RdbmsType.SqlServer);

                // Every parameter is sent on each call, and @Action keeps the caller's original
                // casing even though the matching above ignores case.
                objSpParams.Add("@Action", DbType.String, objItemBrandandPriceMasterBO.Action, ParameterDirection.Input);
                objSpParams.Add("@CreatedBy", DbType.Int32, objItemBrandandPriceMasterBO.CreatedBy, ParameterDirection.Input);
                objSpParams.Add("@SizeId", DbType.Int32, sizeid, ParameterDirection.Input);
                objSpParams.Add("@ColorId", DbType.Int32, colorid, ParameterDirection.Input);
                objSpParams.Add("@Price", DbType.Int32, itemprice, ParameterDirection.Input);
                objSpParams.Add("@WeightId", DbType.Int32, weightId, ParameterDirection.Input);
                objSpParams.Add("@ItemMasterId", DbType.Int32, item_master_id, ParameterDirection.Input);
                objSpParams.Add("@BrandId", DbType.Int32, brandId, ParameterDirection.Input);
                objSpParams.Add("@BranchId", DbType.Int32, branchid, ParameterDirection.Input);
                objSpParams.Add("@CategoryId", DbType.Int32, categoryid, ParameterDirection.Input);
                objSpParams.Add("@CategoryIdList", DbType.String, categoryidlist, ParameterDirection.Input);

                objSpParams.Add("@ItemBrandMasterId", DbType.Int32, item_brand_master_id, ParameterDirection.Input);
                // Only the exact text "1" counts as active. Anything else sends false, including
                // the "" left by actions that never set it.
                if (isactive == "1")
                {
                    objSpParams.Add("@IsActive", DbType.String, true, ParameterDirection.Input);
                }
                else
                {
                    objSpParams.Add("@IsActive", DbType.String, false, ParameterDirection.Input);
                }
                objSpParams.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);

                objSpParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure fills the @Rmessage and @Rcode outputs, and they are read once the
                // call has completed.
                objSpParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "StockInventory.AddUpdateGetItemBrandandPriceMaster", dsItemBrandPrice, sDependtables, objSpParams);

                List<ItemBrandandPriceMasterList> objItemBrandandPriceMasterList = new List<ItemBrandandPriceMasterList>();


                // The Int16 code is converted to text, so 1 becomes "1".
                sReturnCode = Convert.ToString(objSpParams.GetOutputParamValue("@Rcode"));

                sReturnMessage = Convert.ToString(objSpParams.GetOutputParamValue("@Rmessage"));
                if (dsItemBrandPrice != null)
                {
                    // Only the first result table is read, and if the procedure returns no table
                    // the indexer throws and the catch reports code "0". Every listed column must
                    // exist, the id columns must convert to Int32 and Price to Double, or the
                    // whole call fails rather than skipping one row.
                    if (dsItemBrandPrice.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsItemBrandPrice.Tables[0].Rows)
                        {

                            // The column SIzeName is read with exactly that spelling, so the
                            // result set's column must carry the same name.
                            objItemBrandandPriceMasterList.Add(new ItemBrandandPriceMasterList
                            {
                                ItemBrandMasterId = Convert.ToInt32(dr["ItemBrandMasterId"]),
                                BrandId = Convert.ToInt32(dr["BrandId"]),
                                BrandName = Convert.ToString(dr["BrandName"]),
                                WeightId = Convert.ToInt32(dr["WeightId"]),
                                WeightName = Convert.ToString(dr["WeightName"]),
                                ColorId = Convert.ToInt32(dr["ColorId"]),
                                ColorName = Convert.ToString(dr["ColorName"]),
                                SizeId = Convert.ToInt32(dr["SizeId"]),
                                SIzeName = Convert.ToString(dr["SIzeName"]),
                                ItemMasterId = Convert.ToInt32(dr["ItemMasterId"]),
                                ItemName = Convert.ToString(dr["ItemName"]),
                                CategoryId = Convert.ToInt32(dr["CategoryId"]),
                                CategoryName = Convert.ToString(dr["CategoryName"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                Price = Convert.ToDouble(dr["Price"]),
                                IsActive = Convert.ToString(dr["IsActive"]),
                            });
                        }
                    }

                    // The rows are wrapped in one ItemBrandandPriceMasterBO. With no rows the list
                    // is empty but is still returned with the procedure's code and message.
                    List<ItemBrandandPriceMasterBO> lstitemsmasterBO = new List<ItemBrandandPriceMasterBO>();
                    lstitemsmasterBO.Add(new ItemBrandandPriceMasterBO
                    {
                        ItemBrandandPriceMasterList = objItemBrandandPriceMasterList
                    });

                    objResponse.responseCode = sReturnCode;
                    // RecordCount equals the number of list entries built above, one per row of
                    // the first table.
                    objResponse.RecordCount = dsItemBrandPrice.Tables[0].Rows.Count;
                    objResponse.responseObject = lstitemsmasterBO;
                    objResponse.responseMessage = sReturnMessage;
                }


            }
            catch (Exception ex)
            {
                // On failure responseObject is not assigned, so only the code, the message and the
                // zero count describe the outcome.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.RecordCount = 0;
            }


            return objResponse;
        }

    }

}
