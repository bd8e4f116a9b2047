/*
 * Saves or reads item groups through the StockInventory.SaveGetUpdateItemGroupMaster stored
 * procedure. On "save", the group header fields come from GroupMasterList and each GroupItemList
 * entry becomes a row of a DataTable passed as the structured @ItemList parameter. On
 * "getbygroupidlist", only a group-id list string is sent. The first result table becomes
 * GroupMasterList rows and the second becomes GroupItemList rows, both returned inside a single
 * ItemGroupMasterBO together with the procedure's @Rcode and @Rmessage. Any exception gives code
 * "0", its message and a record count of 0.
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
    /// Reached through _getInstance, which creates one shared instance on first access; the method
    /// keeps its working data in locals.
    /// </summary>
    public class ItemGroupMaster
    {

        private static ItemGroupMaster objectItemGroupMaster;

        public static ItemGroupMaster _getInstance
        {
            get
            {
                if (objectItemGroupMaster == null)
                {
                    objectItemGroupMaster = new ItemGroupMaster();
                }
                return objectItemGroupMaster;
            }
        }

        public List<GroupMasterList> objGroupMasterList { get; set; }

        public List<GroupItemList> objGroupItemList { get; set; }


        /// <summary>
        /// Action must not be null. Values other than save and getbygroupidlist still call the
        /// procedure, with an empty item table and default header values. BranchId and CreatedBy
        /// always come from the request object itself.
        /// </summary>
        public ResponseItemGroupMasterBO SaveGetUpdateItemGroupMaster(ItemGroupMasterBO objItemGroupMasterBO)
        {
            DataSet dsItemGroup = new DataSet();
            string sReturnCode = "";
            string sReturnMessage = "";

            // Table-valued data for @ItemList. The columns are added in this order because rows
            // are filled positionally below, and SqlClient maps structured columns by position, so
            // the order must match the table type the procedure expects.
            DataTable returntable = new DataTable();

            returntable.Columns.Add("ItemBrandId");
            returntable.Columns.Add("Quantity");
            returntable.Columns.Add("SalePrice");
            returntable.Columns.Add("TotalAmount");


            // Header defaults that are sent when Action is not save: 0 for the numbers and empty
            // strings for the text.
            int totalitem = 0;
            string groupname = "";
            string groupidlist = "";
            string remarks = "";
            double totalamount = 0;
            double discount = 0;
            ResponseItemGroupMasterBO objResponse = new ResponseItemGroupMasterBO();
            try
            {
                Hashtable hashTable1 = new Hashtable();
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];


                if (objItemGroupMasterBO.Action.ToLower() == "save")
                {
                    // The header fields are overwritten for each entry, so only the last
                    // GroupMasterList entry's name, totals, discount and remarks are sent.
                    foreach (GroupMasterList objGroupMasterListBO1 in objItemGroupMasterBO.GroupMasterList)
                    {
                        totalitem = objGroupMasterListBO1.TotalItem;
                        string isactive = objGroupMasterListBO1.IsActive;
                        groupname = objGroupMasterListBO1.GroupName;
                        discount = objGroupMasterListBO1.Discount;
                        totalamount = objGroupMasterListBO1.TotalAmount;
                        remarks = objGroupMasterListBO1.Remarks;
                    }
                    // Each GroupItemList entry adds one row, so three items give a three-row
                    // @ItemList. The quantities, prices and totals are taken as supplied and not
                    // recomputed here.
                    foreach (GroupItemList objGroupItemList1 in objItemGroupMasterBO.GroupItemList)
                    {
                        returntable.Rows.Add(objGroupItemList1.ItemBrandId, objGroupItemList1.Quantity, objGroupItemList1.SalePrice, objGroupItemList1.TotalAmount);

                    }

                }
                // This is a separate if rather than an else, but the two action strings cannot
                // both match; the last entry's GroupIdList is the one sent.
                if (objItemGroupMasterBO.Action.ToLower() == "getbygroupidlist")
                {
                    foreach (GroupMasterList objGroupMasterListBO1 in objItemGroupMasterBO.GroupMasterList)
                    {
                        groupidlist = objGroupMasterListBO1.GroupIdList;
                
                    }
                }


                CommandExecutor cmd = new CommandExecutor(connectionString, true);
                string[] sDependtables = new string[] { "GroupMaster", "GroupItemList" };
                SpParameters objSpParams = new SpParameters(RdbmsType.SqlServer);

                objSpParams.Add("@GroupName", DbType.String, groupname, ParameterDirection.Input);
                objSpParams.Add("@Remarks", DbType.String, remarks, ParameterDirection.Input);
                objSpParams.Add("@TotalItem", DbType.String, totalitem, ParameterDirection.Input);
                objSpParams.Add("@TotalAmount", DbType.String, totalamount, ParameterDirection.Input);
                objSpParams.Add("@Discount", DbType.String, discount, ParameterDirection.Input);
                // AddSQL lets the DataTable go out as SqlDbType.Structured; the table is sent even
                // when it has no rows.
                objSpParams.AddSQL("@ItemList", SqlDbType.Structured, returntable, ParameterDirection.Input);
                objSpParams.Add("@GroupIdList", DbType.String, groupidlist, ParameterDirection.Input);
                // @CreateBy is the procedure's parameter name, and it is fed from the request's
                // CreatedBy.
                objSpParams.Add("@Action", DbType.String, objItemGroupMasterBO.Action, ParameterDirection.Input);
                objSpParams.Add("@CreateBy", DbType.Int32, objItemGroupMasterBO.CreatedBy, ParameterDirection.Input);
                objSpParams.Add("@BranchId", DbType.Int32, objItemGroupMasterBO.BranchId, ParameterDirection.Input);
                objSpParams.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);

                objSpParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "StockInventory.SaveGetUpdateItemGroupMaster", dsItemGroup, sDependtables, objSpParams);

                List<GroupMasterList> objGroupMasterList = new List<GroupMasterList>();
                List<GroupItemList> objGroupItemList = new List<GroupItemList>();


                // The outputs are read only after ExecuteDataSet returns, and the Int16 code
                // becomes text, so 1 becomes "1".
                sReturnCode = Convert.ToString(objSpParams.GetOutputParamValue("@Rcode"));

                sReturnMessage = Convert.ToString(objSpParams.GetOutputParamValue("@Rmessage"));
                if (dsItemGroup != null)
                {
                    // Group items from the second table are read only when the first table has
                    // rows; with no groups, both lists stay empty.
                    if (dsItemGroup.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsItemGroup.Tables[0].Rows)
                        {

                            objGroupMasterList.Add(new GroupMasterList
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                GroupName = Convert.ToString(dr["GroupName"]),
                                TotalItem = Convert.ToInt32(dr["TotalItem"]),
                                TotalAmount = Convert.ToDouble(dr["TotalAmount"]),
                                Discount = Convert.ToDouble(dr["Discount"]),
                                IsActive = Convert.ToString(dr["IsActive"]),
                                Remarks = Convert.ToString(dr["Remarks"]),

                            });
                        }
                        if (dsItemGroup.Tables[1] != null)
                        {
                            foreach (DataRow dr in dsItemGroup.Tables[1].Rows)
                            {
                                // Each item row also carries display names for item, color, size
                                // and weight, which only the procedure's result provides.
                                objGroupItemList.Add(new GroupItemList
                                {
                                    Id = Convert.ToInt32(dr["Id"]),
                                    ItemBrandId = Convert.ToInt32(dr["ItemBrandId"]),
                                    ItemGroupId = Convert.ToInt32(dr["ItemGroupId"]),
                                    SalePrice = Convert.ToDouble(dr["SalePrice"]),
                                    Quantity = Convert.ToInt32(dr["Quantity"]),
                                    TotalAmount = Convert.ToDouble(dr["TotalAmount"]),

                                    ItemName = Convert.ToString(dr["ItemName"]),
                                    ColorName = Convert.ToString(dr["ColorName"]),
                                    SIzeName = Convert.ToString(dr["SIzeName"]),
                                    WeightName = Convert.ToString(dr["WeightName"]),
                                });
                            }
                        }
                    }

                    // Both lists are returned together in one wrapper, and each item keeps its
                    // ItemGroupId alongside its own Id.
                    List<ItemGroupMasterBO> lstitemgroupmasterBO = new List<ItemGroupMasterBO>();
                    lstitemgroupmasterBO.Add(new ItemGroupMasterBO
                    {
                        GroupMasterList = objGroupMasterList,
                        GroupItemList = objGroupItemList,

                    });

                    objResponse.responseCode = sReturnCode;
                    // RecordCount counts only the group rows of the first table, not the item
                    // rows.
                    objResponse.RecordCount = dsItemGroup.Tables[0].Rows.Count;
                    objResponse.responseObject = lstitemgroupmasterBO;
                    objResponse.responseMessage = sReturnMessage;
                }


            }
            catch (Exception ex)
            {
                // On failure responseObject is not assigned, and the response carries only code
                // "0", the exception message and a zero count.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.RecordCount = 0;
            }


            return objResponse;
        }
    }
}
