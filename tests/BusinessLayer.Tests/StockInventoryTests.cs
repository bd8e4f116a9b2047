/*
 * Drives the stock inventory business layer against a database through its API singletons, and
 * checks both what each call answers and what later list, report and balance calls show. The
 * constructor creates a fresh branch for each test, with one class and section, two students, a
 * staff member and one category, brand and color master. The helpers wrap the API calls so a test
 * can make an item, a priced variant, a firm, a purchase, a sale or a wallet in one line. Most
 * helpers assert the "1" response code and return the new id, found by name or key in the response
 * lists. Order matters inside a test: a variant needs an item, stock needs a purchase, and a
 * wallet sale needs an assigned, funded wallet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BusinessLayer.StockInventory.API;
using BusinessLayer.StockInventory.BO;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BusinessLayer.Tests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so the constructor's rows are inserted again every
    /// time and the ids below belong to that test's branch alone. Queries filtered by branchId
    /// therefore see only what the test itself made, which is why so many assertions can use
    /// Single().
    /// </summary>
    public class StockInventoryTests : HostContext
    {
        /// <summary>
        /// Ids of the fixture rows. The second student lets tests check that students are kept
        /// apart, for example in unassigned wallet lists, classwise balances and reports filtered
        /// by admission number.
        /// </summary>
        private readonly int branchId, classId, sectionId, studentId, student2Id, staffId, categoryId, brandId, colorId;

        public StockInventoryTests()
        {
            // The branch goes first because every later row refers to it. Class comes before
            // section, and section before the students, since each student row needs all three
            // ids. The value Insert returns serves as the id of the new row.
            branchId = Insert("INSERT INTO dbo.BranchMaster (BranchName) VALUES ('Stock branch')");
            classId = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'IV')", branchId);
            sectionId = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'A')", classId);
            // Both students share class and section and differ only in admission number, "101" and
            // "102". The upload and report tests match rows by these numbers.
            studentId = Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, AdmissionNumber) VALUES (@0, @1, @2, 'Asha Rao', '101')", branchId, classId, sectionId);
            student2Id = Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, AdmissionNumber) VALUES (@0, @1, @2, 'Ravi Das', '102')", branchId, classId, sectionId);
            staffId = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName) VALUES (@0, 'Mohan Lal')", branchId);
            // Category, brand and color values share one common master table and differ only by
            // the code column. Every item and variant made by the helpers reuses this category id.
            categoryId = Insert("INSERT INTO stockinventory.InventoryCommonMaster (BranchId, CommonMasterCode, CommonMasterValueName) VALUES (@0, 'CATEGORY', 'Uniform')", branchId);
            brandId = Insert("INSERT INTO stockinventory.InventoryCommonMaster (BranchId, CommonMasterCode, CommonMasterValueName) VALUES (@0, 'BRAND', 'Acme')", branchId);
            colorId = Insert("INSERT INTO stockinventory.InventoryCommonMaster (BranchId, CommonMasterCode, CommonMasterValueName) VALUES (@0, 'COLOR', 'Blue')", branchId);
        }

        /// <summary>
        /// Sends a one-row item list with the fixture staff as creator. The action string picks the
        /// operation; the tests below use SAVE, UPDATE, CHANGESTATUS, GET and ACTIVEITEM.
        /// </summary>
        private ResponseItemMasterBO Items(string action, ItemMasterList item)
        {
            return ItemMaster._getInstance.AddSaveGetItemMaster(new ItemMasterBO { Action = action, CreatedBy = staffId, ItemMasterList = new List<ItemMasterList> { item } });
        }

        private int NewItem(string name)
        {
            var saved = Items("SAVE", new ItemMasterList { BranchId = branchId, CategoryId = categoryId, ItemName = name, IsActive = "1" });
            Assert.Equal("1", saved.responseCode);
            // The SAVE response carries the branch's item list, so the new id is looked up by
            // name. Single throws if the name is missing or repeated, which fails the test at
            // once.
            return saved.responseObject[0].ItemMasterList.Single(i => i.ItemName == name).ItemMasterId;
        }

        /// <summary>
        /// Branch, category and creator are fixed here. Callers supply only the item, brand, color,
        /// price or list filters.
        /// </summary>
        private ResponseItemBrandandPriceMasterBO Variants(string action, ItemBrandandPriceMasterList row)
        {
            return ItemBrandandPriceMaster._getInstance.AddSaveGetItemBrandPriceMaster(new ItemBrandandPriceMasterBO
            {
                Action = action, BranchId = branchId, CategoryId = categoryId, CreatedBy = staffId,
                ItemBrandandPriceMasterList = new List<ItemBrandandPriceMasterList> { row }
            });
        }

        /// <summary>
        /// A variant is one item paired with a brand and color at a price. The item has to be saved
        /// first because the variant row points to it. Each call makes a new item, so two calls in
        /// one test give two separate items.
        /// </summary>
        private int NewVariant(string itemName, double price)
        {
            int itemId = NewItem(itemName);
            var saved = Variants("SAVE", new ItemBrandandPriceMasterList { ItemMasterId = itemId, BrandId = brandId, ColorId = colorId, Price = price, IsActive = "1" });
            Assert.Equal("1", saved.responseCode);
            // The new variant is picked out by the item id just created, not by brand or color,
            // because every variant here shares the same brand and color.
            return saved.responseObject[0].ItemBrandandPriceMasterList.Single(v => v.ItemMasterId == itemId).ItemBrandMasterId;
        }

        /// <summary>
        /// Saves an active firm in the fixture branch and reads its id back from the SAVE response
        /// by name.
        /// </summary>
        private int NewFirm(string name)
        {
            var saved = FirmMaster._getInstance.AddSaveGetFirmMaster(new FirmMasterBO
            {
                Action = "SAVE", CreatedBy = staffId, FirmList = new List<FirmList> { new FirmList { BranchId = branchId, FirmName = name, City = "Pune", IsActive = "1" } }
            });
            Assert.Equal("1", saved.responseCode);
            return saved.responseObject[0].FirmList.Single(f => f.FirmName == name).Id;
        }

        /// <summary>
        /// Saves a one-line sale bill for a single variant. A student of 0 means the first fixture
        /// student. Mode and wallet default to cash with no wallet.
        /// </summary>
        private ResponseSaleBillMasterBO Sell(int variantId, int quantity, decimal price, decimal received, string mode = "Cash", int walletId = 0, int student = 0)
        {
            // Total and balance are worked out here instead of being passed in. For example, 1 at
            // 900 with 600 received gives a total of 900 and a balance of 300, which is the figure
            // the sale bill test later reads back.
            decimal total = quantity * price;
            return SaleBillMaster._getInstance.SaveGetSaleBillMaster(new SaleBillMasterBO
            {
                Action = "SAVE", BranchId = branchId, CreatedBy = staffId, StudentId = student == 0 ? studentId : student,
                TotalItem = quantity, TotalAmount = total, TotalPaidAmount = total, RecievedAmount = received, Balance = total - received,
                PaymentMode = mode, walletId = walletId, BillDate = DateTime.Today.ToString("dd-MM-yyyy"),
                SaleItemList = new List<SaleItemList> { new SaleItemList { ItemBrandId = variantId, Quantity = quantity, SalePrice = price, TotalAmount = total } }
            });
        }

        /// <summary>
        /// Sends a bill request with no lines for the first student. With "GET" and a bill number
        /// it reads that bill. With "BALANCE" it reads what the student still owes. The tests take
        /// a "0" code from "BALANCE" to mean the student has nothing outstanding.
        /// </summary>
        private ResponseSaleBillMasterBO SaleBills(string action, int billNo = 0)
        {
            return SaleBillMaster._getInstance.SaveGetSaleBillMaster(new SaleBillMasterBO
            {
                Action = action, BranchId = branchId, StudentId = studentId, BillNo = billNo, SaleItemList = new List<SaleItemList>()
            });
        }

        /// <summary>
        /// Saves a purchase bill with one line whose quantity is given as sets, pieces per set and
        /// loose pieces. For example, 3 sets of 4 plus 2 loose make 14 pieces. Bill number, date,
        /// amount 1000, paid 600 and balance 400 are fixed, so GET results can be checked against
        /// them.
        /// </summary>
        private void Purchase(int firmId, int variantId, int sets, int piecesInSet, int loose)
        {
            var saved = StockMaster._getInstance.AddSaveGetStockOrder(new StockMasterBO
            {
                Action = "SAVE", BranchId = branchId, CreatedBy = staffId,
                ItemPurchaseOrderDetail = new List<ItemPurchaseOrderDetail> { new ItemPurchaseOrderDetail { FirmId = firmId, BillNo = "P-1", BillDate = "01-04-2026", TotalPaidAmount = 1000, PaidAmount = 600, Balance = 400, PaidMode = "Cash" } },
                PurchageItemList = new List<PurchageItemList> { new PurchageItemList { ItemBrandMasterId = variantId, PurchasePrice = 80, noofSet = sets, PieceInSet = piecesInSet, OpenSet = loose, price = 80, TotalAmount = 1000 } }
            });
            Assert.Equal("1", saved.responseCode);
        }

        /// <summary>
        /// Creates one wallet with the given number, then finds its id by that number in the
        /// branch's list of unassigned wallets. Callers build the number from the branch id, so
        /// each test uses different numbers.
        /// </summary>
        private int NewWallet(string number)
        {
            var created = WalletMaster._getInstance.CreateNewwallet(new WalletMasterBO { BranchId = branchId, CreatedBy = staffId, WalletNo = new List<WalletNoList> { new WalletNoList { IndexNo = 1, walletNo = number } } });
            Assert.Equal("1", created.responseCode);
            return WalletMaster._getInstance.GetwalletList(new WalletMasterBO { BranchId = branchId }).responseObject[0].WalletUnAssignList.Single(w => w.walletNo == number).Id;
        }

        /// <summary>
        /// Assigns a wallet to a student with an opening amount. A student of 0 means the first
        /// fixture student; class and section are always the fixture's.
        /// </summary>
        private ResponseWalletMasterBO AssignToStudent(int walletId, decimal opening, int student = 0)
        {
            return WalletMaster._getInstance.AssignWallettoUser(new WalletMasterBO
            {
                Action = "ASSIGN", AccountType = "student", BranchId = branchId, CreatedBy = staffId, WalletId = walletId, Amount = opening,
                StudentId = student == 0 ? studentId : student, ClassId = classId, SectionId = sectionId
            });
        }

        // ------------------------------------------------------------------ one test a job

        [Fact]
        public void ItemMasterSavesListsUpdatesAndDeactivatesItems()
        {
            // The item is saved, renamed and then made inactive. GET still lists inactive items
            // while ACTIVEITEM leaves them out, so the test expects the new name with IsActive "0"
            // and an empty active list.
            int itemId = NewItem("Shirt");
            var updated = Items("UPDATE", new ItemMasterList { ItemMasterId = itemId, BranchId = branchId, CategoryId = categoryId, ItemName = "School shirt", IsActive = "1" });
            Items("CHANGESTATUS", new ItemMasterList { ItemMasterId = itemId, BranchId = branchId, IsActive = "0" });
            var listed = Items("GET", new ItemMasterList { BranchId = branchId });
            var active = Items("ACTIVEITEM", new ItemMasterList { BranchId = branchId, CategoryId = categoryId });
            var categories = ItemMaster._getInstance.GetInventoryCommonMasterList(new ItemMasterBO { CommonBranchId = branchId, CommonMasterCode = "CATEGORY" });

            Assert.Equal("1", updated.responseCode);
            ItemMasterList item = listed.responseObject[0].ItemMasterList.Single();
            Assert.Equal(new[] { "School shirt", "Uniform", "0" }, new[] { item.ItemName, item.CategoryName, item.IsActive });
            Assert.Empty(active.responseObject[0].ItemMasterList);
            // The category list gives each value's id as its code string, so the id is compared as
            // text.
            Assert.Contains(categories.responseObject, c => c.CommonMasterValueName == "Uniform" && c.CommonMasterValueCode == categoryId.ToString());
        }

        [Fact]
        public void ItemBrandAndPriceMasterSavesAndUpdatesVariants()
        {
            int variantId = NewVariant("Trousers", 300);
            // The update must name the item again. The branch holds only this one item, so Single
            // on the GET list supplies its id.
            var updated = Variants("UPDATE", new ItemBrandandPriceMasterList { ItemBrandMasterId = variantId, ItemMasterId = Items("GET", new ItemMasterList { BranchId = branchId }).responseObject[0].ItemMasterList.Single().ItemMasterId, BrandId = brandId, ColorId = colorId, Price = 320, IsActive = "1" });
            // The purchase-order lookup takes category ids as a string and returns variants with
            // brand and color names filled in from the common master.
            var forOrder = Variants("FORPURCHASEORDERWITHCODE", new ItemBrandandPriceMasterList { BranchId = branchId, CategoryIdList = categoryId.ToString() });

            Assert.Equal("1", updated.responseCode);
            ItemBrandandPriceMasterList variant = forOrder.responseObject[0].ItemBrandandPriceMasterList.Single();
            Assert.Equal(320, variant.Price);
            Assert.Equal("Acme", variant.BrandName);
            Assert.Equal("Blue", variant.ColorName);
            // Only the prefix is checked, because the item name comes back with a code appended in
            // parentheses.
            Assert.StartsWith("Trousers (ITM", variant.ItemName);
        }

        [Fact]
        public void ItemGroupMasterSavesAGroupWithItsItems()
        {
            int variantId = NewVariant("Tie", 50);
            // The group bundles variant lines, each with its own quantity and price; here 2 at 50
            // make the group total of 100.
            var saved = ItemGroupMaster._getInstance.SaveGetUpdateItemGroupMaster(new ItemGroupMasterBO
            {
                Action = "SAVE", BranchId = branchId, CreatedBy = staffId,
                GroupMasterList = new List<GroupMasterList> { new GroupMasterList { GroupName = "Uniform kit", TotalItem = 2, TotalAmount = 100 } },
                GroupItemList = new List<GroupItemList> { new GroupItemList { ItemBrandId = variantId, Quantity = 2, SalePrice = 50, TotalAmount = 100 } }
            });
            int groupId = saved.responseObject[0].GroupMasterList.Single().Id;
            // The group id from the SAVE response is sent back as a string, since GETBYGROUPIDLIST
            // takes a list of ids in text form.
            var listed = ItemGroupMaster._getInstance.SaveGetUpdateItemGroupMaster(new ItemGroupMasterBO
            {
                Action = "GETBYGROUPIDLIST", BranchId = branchId, GroupMasterList = new List<GroupMasterList> { new GroupMasterList { GroupIdList = groupId.ToString() } }
            });

            Assert.Equal("Uniform kit", listed.responseObject[0].GroupMasterList.Single().GroupName);
            GroupItemList item = listed.responseObject[0].GroupItemList.Single();
            // The group line comes back with the item's name and the variant's color, joined in
            // from the masters.
            Assert.Equal(new object[] { "Tie", 2, "Blue" }, new object[] { item.ItemName, item.Quantity, item.ColorName });
        }

        [Fact]
        public void FirmMasterSavesUpdatesAndDeactivatesFirms()
        {
            int firmId = NewFirm("Sharma Traders");
            // The update changes both name and city. The CHANGESTATUS response then returns the
            // firm, so one read checks the update and the deactivation together.
            FirmMaster._getInstance.AddSaveGetFirmMaster(new FirmMasterBO
            {
                Action = "UPDATE", CreatedBy = staffId, FirmList = new List<FirmList> { new FirmList { Id = firmId, BranchId = branchId, FirmName = "Sharma & Sons", City = "Nagpur", IsActive = "1" } }
            });
            var changed = FirmMaster._getInstance.AddSaveGetFirmMaster(new FirmMasterBO
            {
                Action = "CHANGESTATUS", FirmList = new List<FirmList> { new FirmList { Id = firmId, BranchId = branchId, IsActive = "0" } }
            });

            FirmList firm = changed.responseObject[0].FirmList.Single();
            Assert.Equal(new[] { "Sharma & Sons", "Nagpur", "0" }, new[] { firm.FirmName, firm.City, firm.IsActive });
        }

        [Fact]
        public void PurchaseOrderIsPlacedRemarkedAndCancelled()
        {
            int firmId = NewFirm("Book House");
            int variantId = NewVariant("Atlas", 120);
            // Places an order for 10 of the variant at 100 each, a total of 1000, from a firm of
            // the same branch.
            var placed = PurchaseOrder._getInstance.AddSaveGetItemPurchaseOrder(new PurchaseOrderBO
            {
                Action = "SAVE", BranchId = branchId, CreatedBy = staffId, FirmId = firmId, OrderDate = "01-04-2026", OrderRecieveDate = "10-04-2026",
                TotalItem = 10, TotalAmount = 1000, IsActive = "1",
                OrderItemList = new List<OrderItemList> { new OrderItemList { ItemBrandId = variantId, Quantity = 10, Price = 100, TotalAmount = 1000 } }
            });
            int orderId = placed.responseObject[0].OrderList.Single().Id;
            // Adds a remark to the order's history. The test expects the first remark on an order
            // to get order number 1.
            var history = PurchaseOrder._getInstance.AddPurchageOrderHisory(new PurchaseOrderBO
            {
                Action = "SAVE", PurchageOrderHisory = new List<PurchageOrderHisory> { new PurchageOrderHisory { PurchaseOrderId = orderId, Remarks = "Firm called" } }
            });
            // ORDERSTATUS with IsActive "0" and a reason cancels the order. GET then shows the
            // status as "Cancelled" on both the order and its line.
            PurchaseOrder._getInstance.AddSaveGetItemPurchaseOrder(new PurchaseOrderBO
            {
                Action = "ORDERSTATUS", BranchId = branchId, IsActive = "0", OrderItemList = new List<OrderItemList> { new OrderItemList { Id = orderId, CancelReason = "Late" } }
            });
            var listed = PurchaseOrder._getInstance.AddSaveGetItemPurchaseOrder(new PurchaseOrderBO { Action = "GET", BranchId = branchId });

            Assert.Equal(1, history.responseObject[0].PurchageOrderHisory.Single().OrderNo);
            OrderList order = listed.responseObject[0].OrderList.Single();
            Assert.Equal(new[] { "Book House", "Firm called", "Cancelled", "01-04-2026" }, new[] { order.FirmName, order.Remarks, order.OrderStatus, order.OrderDate });
            OrderItemList line = listed.responseObject[0].OrderItemList.Single();
            // The line keeps the ordered price of 100, while SalePrice carries the variant's own
            // price of 120. Both come back as doubles, which is why the expected values are
            // written as 100.0 and 120.0.
            Assert.Equal(new object[] { 100.0, 120.0, "Cancelled" }, new object[] { line.Price, line.SalePrice, line.OrderItemStatus });
        }

        [Fact]
        public void StockMasterSavesAPurchaseBillWithItsItems()
        {
            int firmId = NewFirm("Kids Wear");
            int variantId = NewVariant("Socks", 40);
            // Buys 3 sets of 4 plus 2 loose. GET must return sets, pieces per set and loose pieces
            // as entered, along with the firm name and the fixed balance of 400.
            Purchase(firmId, variantId, 3, 4, 2);

            var listed = StockMaster._getInstance.AddSaveGetStockOrder(new StockMasterBO { Action = "GET", BranchId = branchId });

            ItemPurchaseOrderDetail bill = listed.responseObject[0].ItemPurchaseOrderDetail.Single();
            Assert.Equal(new object[] { "Kids Wear", "P-1", "01-04-2026", 400.0 }, new object[] { bill.FirmName, bill.BillNo, bill.BillDate, bill.Balance });
            PurchageItemList line = listed.responseObject[0].PurchageItemList.Single();
            Assert.Equal(new object[] { "Socks", 3, 4, 2 }, new object[] { line.ItemName, line.noofSet, line.PieceInSet, line.OpenSet });
        }

        [Fact]
        public void ReportCountsStockBoughtLessStockSoldDirectlyOrInGroups()
        {
            int variantId = NewVariant("Belt", 60);
            Purchase(NewFirm("Leather Co"), variantId, 2, 10, 5);
            // Sells 3 pieces directly to the first student.
            Sell(variantId, 3, 60, 180);
            // The group holds 2 pieces of the variant. Selling it with quantity 2 to the second
            // student therefore takes 2 × 2 = 4 pieces, priced per group at 120.
            int groupId = ItemGroupMaster._getInstance.SaveGetUpdateItemGroupMaster(new ItemGroupMasterBO
            {
                Action = "SAVE", BranchId = branchId, GroupMasterList = new List<GroupMasterList> { new GroupMasterList { GroupName = "Belt pair", TotalItem = 2, TotalAmount = 120 } },
                GroupItemList = new List<GroupItemList> { new GroupItemList { ItemBrandId = variantId, Quantity = 2, SalePrice = 60, TotalAmount = 120 } }
            }).responseObject[0].GroupMasterList.Single().Id;
            SaleBillMaster._getInstance.SaveGetSaleBillMaster(new SaleBillMasterBO
            {
                Action = "SAVE", BranchId = branchId, StudentId = student2Id, TotalItem = 1, TotalAmount = 240, TotalPaidAmount = 240, PaymentMode = "Cash",
                BillDate = DateTime.Today.ToString("dd-MM-yyyy"), SaleItemList = new List<SaleItemList> { new SaleItemList { GroupId = groupId, Quantity = 2, SalePrice = 120, TotalAmount = 240 } }
            });

            // Worked count for the report: bought 2 sets of 10 plus 5 loose = 25; sold 3 directly
            // plus 4 through the group = 7; so current stock is 25 − 7 = 18. The report returns
            // these figures as strings.
            StockList stock = Report._getInstance.GetItemStockList(new ReportBO { BranchId = branchId }).responseObject[0].StockList.Single();

            Assert.Equal(new[] { "25", "7", "18" }, new[] { stock.TotalItem, stock.TotalSaleItem, stock.CurrentStock });
        }

        [Fact]
        public void SaleBillIsSavedListedCarriedAsBalanceAndDeleted()
        {
            int variantId = NewVariant("Blazer", 900);
            // A 900 bill with 600 received leaves 300 owed.
            var saved = Sell(variantId, 1, 900, 600);
            BillMasterList bill = saved.responseObject[0].BillMasterList.Single();

            // BillNo and ItemSaleMasterId are nullable in the response, hence the .Value calls.
            var byNumber = SaleBills("GET", bill.BillNo.Value);
            var balance = SaleBills("BALANCE");
            var deleted = SaleBillMaster._getInstance.DeleteSaleBillMaster(new SaleBillMasterBO { SaleId = bill.ItemSaleMasterId.Value, BranchId = branchId });
            // The same bill is deleted twice. The first call returns "1"; the second returns "0"
            // because the bill is already gone.
            var again = SaleBillMaster._getInstance.DeleteSaleBillMaster(new SaleBillMasterBO { SaleId = bill.ItemSaleMasterId.Value, BranchId = branchId });

            Assert.Equal("Asha Rao", bill.StudentName);
            Assert.Equal("Blazer", byNumber.responseObject[0].BillSaleItemList.Single().ItemName);
            Assert.Equal("300.00", balance.responseObject[0].BillMasterList.Single().Balance);
            Assert.Equal(new[] { "1", "0" }, new[] { deleted.responseCode, again.responseCode });
            // Once the bill is deleted, the first student has no balance left to list.
            Assert.Equal("0", SaleBills("BALANCE").responseCode);
        }

        [Fact]
        public void InventoryStudentBalanceListsWhatEachStudentOwes()
        {
            int variantId = NewVariant("Cap", 100);
            // Two caps at 100 with 50 received leave 150 owed by the first student. The second
            // student bought nothing and is expected to appear with 0.
            Sell(variantId, 2, 100, 50);

            var result = InventoryStudentBalance._getInstance.GetInventoryStudentBalance2(new InventoryStudentBalanceBO { BranchId = branchId, ClassId = classId, SectionId = sectionId });

            // This call returns its rows as JSON text in dtasstring, so the test parses it and
            // reads each student's Balance.
            var rows = JArray.Parse(result.responseObject[0].dtasstring);
            Assert.Equal(150m, rows.Single(r => (string)r["StudentName"] == "Asha Rao")["Balance"].Value<decimal>());
            Assert.Equal(0m, rows.Single(r => (string)r["StudentName"] == "Ravi Das")["Balance"].Value<decimal>());
        }

        [Fact]
        public void WalletIsCreatedAssignedCreditedAndSpentOn()
        {
            int walletId = NewWallet("W-" + branchId + "-1");
            // Opening amount 500. The top-up of 200 raises it to 700, and the 650 wallet sale then
            // leaves 50.
            var assigned = AssignToStudent(walletId, 500);
            WalletMaster._getInstance.CreditWallet(new WalletMasterBO { WalletId = walletId, Amount = 200, Remarks = "Top up", CreatedBy = staffId });
            // The sale passes "wallet" as the mode along with the wallet id, so the amount is
            // taken from the wallet instead of being recorded as cash.
            var paid = Sell(NewVariant("Shoes", 650), 1, 650, 650, "wallet", walletId);
            var history = WalletMaster._getInstance.GetWalletTransaction(new WalletMasterBO { Action = "BYSTUDENTID", StudentId = studentId });
            var byStudent = WalletMaster._getInstance.GetWalletIdByStaffIdStudentId(new WalletMasterBO { Action = "STUDENT", StudentId = studentId });

            Assert.Equal("Asha Rao", assigned.responseObject[0].WalletUserList.Single().Name);
            // The assign response lists the wallet's users and also the branch's students and
            // staff who still have no wallet; here that is only the second student.
            Assert.Equal("Ravi Das", assigned.responseObject[0].StudentAndStaffListNotAssignWallet.Single().Name);
            Assert.Equal("1", paid.responseCode);
            // History is expected in this order: the opening amount and the top-up as credits,
            // then the sale as a debit.
            Assert.Equal(new[] { "Credit", "Credit", "Debit" }, history.responseObject[0].WalletTransactionList.Select(t => t.TransactionType));
            // The remaining 50 is read through three different calls, each giving it as the string
            // "50.00".
            Assert.Equal("50.00", history.responseObject[0].WalletBalance.Single().AccountBalance);
            Assert.Equal("50.00", byStudent.responseObject[0].WalletTransactionList.Single().WalletBalance);
            Assert.Equal("50.00", WalletMaster._getInstance.GetWalletUserDetails(new WalletMasterBO { WalletId = walletId }).responseObject[0].WalletUserList.Single().Amount);
        }

        [Fact]
        public void AssetsAreTypedNamedBoughtAndAssignedToStaff()
        {
            // The asset category is inserted directly, with the branch id as the school id. The
            // asset calls below all filter by that school id.
            int assetCategoryId = Insert("INSERT INTO dbo.AssetCategory (SchoolId, CategoryName) VALUES (@0, 'Furniture')", branchId);
            var api = AssetMasterAPI._getInstance;
            // Type, subtype and name are built as a chain. Each id is read back through its own
            // list call, using Single because the category is new.
            api.SaveUpdateAssetType(new AssetMasterBO { Action = "SAVE", SchoolId = branchId, CategoryId = assetCategoryId, AssetTypeName = "Chairs" });
            int typeId = api.GetAssetType(new AssetMasterBO { SchoolId = branchId, CategoryId = assetCategoryId }).responseObject.Single().AssetTypeId;
            api.SaveUpdateAssetSubType(new AssetMasterBO { Action = "SAVE", AssetTypeId = typeId, AssetSubTypeName = "Plastic" });
            int subTypeId = api.GetAssetSubType(new AssetMasterBO { AssetTypeId = typeId }).responseObject[0].AssetTypeDetail.Single().AssetSubTypeId;
            api.SaveUpdateAssetName(new AssetMasterBO { Action = "SAVE", AssetSubTypeId = subTypeId, AssetName = "Red chair", Price = 450, Brand = "Nilkamal" });
            int nameId = api.GetAssetName(new AssetMasterBO { AssetSubTypeId = subTypeId }).responseObject[0].AssetTypeDetail.Single().AssetNameId;
            // Buys 10 with an expiry date. Assigning 4 to the staff member then leaves a current
            // stock of 6.
            var bought = api.SaveUpdateAssetWithExpiry(new AssetMasterBO { Action = "SAVE", AssetNameId = nameId, AssetQuantity = 10, AssetAddedDate = "01-04-2026", ExpiryDate = "01-04-2031", TotalAmount = 4500 });
            var assigned = api.AssignUnAssignAssetToStaff(new AssetMasterBO { Action = "ASSIGN", StaffId = staffId, AssetNameId = nameId, AssetQuantity = 4 });

            Assert.Equal(new[] { "1", "1" }, new[] { bought.responseCode, assigned.responseCode });
            AssetTypeDetail purchase = api.GetAssetDetailNew(new AssetMasterBO { SchoolId = branchId, Action = "GET" }).responseObject[0].AssetTypeDetail.Single();
            Assert.Equal(new object[] { "Furniture", "Chairs", "Plastic", "Red chair", 10, "01-04-2031" },
                new object[] { purchase.CategoryName, purchase.AssetTypeName, purchase.AssetSubTypeName, purchase.AssetName, purchase.AssetQuantity, purchase.ExpiryDate });
            Assert.Equal(6, api.GetCurrentAssetStock(new AssetMasterBO { AssetNameId = nameId }).responseObject[0].AssetTypeDetail.Single().CurrentAssetStock);
            AssetTypeDetail assignment = api.GetAssignAssetDetail(new AssetMasterBO { SchoolId = branchId, StaffId = staffId }).responseObject[0].AssetTypeDetail.Single();
            Assert.Equal(new object[] { "Mohan Lal", 4, "Assigned" }, new object[] { assignment.StaffName, assignment.AssetQuantity, assignment.AssetStatus });
        }

        // ------------------------------------------------------------------ rules and branches

        [Fact]
        public void DuplicateMastersAreRefused()
        {
            NewItem("Jersey");
            // Only one item exists in the branch, so Single on the GET list yields the item just
            // made.
            int variantItem = Items("GET", new ItemMasterList { BranchId = branchId }).responseObject[0].ItemMasterList.Single().ItemMasterId;
            // The first variant for this item and brand, saved without a color.
            Variants("SAVE", new ItemBrandandPriceMasterList { ItemMasterId = variantItem, BrandId = brandId, Price = 10 });
            NewFirm("Dup Firm");

            // Saving an existing item name again is refused.
            Assert.Equal("0", Items("SAVE", new ItemMasterList { BranchId = branchId, CategoryId = categoryId, ItemName = "Jersey" }).responseCode);
            // The "for others" save also refuses an existing name but accepts a new one.
            Assert.Equal("0", ItemMaster._getInstance.AddItemMasterForOthers(new ItemMasterBO { ItemMasterList = new List<ItemMasterList> { new ItemMasterList { BranchId = branchId, ItemName = "Jersey" } } }).responseCode);
            Assert.Equal("1", ItemMaster._getInstance.AddItemMasterForOthers(new ItemMasterBO { ItemMasterList = new List<ItemMasterList> { new ItemMasterList { BranchId = branchId, ItemName = "Ribbon" } } }).responseCode);
            // The same item and brand are refused a second time even at a different price.
            Assert.Equal("0", Variants("SAVE", new ItemBrandandPriceMasterList { ItemMasterId = variantItem, BrandId = brandId, Price = 12 }).responseCode);
            // A firm name already used in the branch is refused.
            Assert.Equal("0", FirmMaster._getInstance.AddSaveGetFirmMaster(new FirmMasterBO { Action = "SAVE", FirmList = new List<FirmList> { new FirmList { BranchId = branchId, FirmName = "Dup Firm" } } }).responseCode);
        }

        [Fact]
        public void PurchaseOrderNeedsAFirmOfTheBranchAndAPendingOrder()
        {
            // FirmId 0 names no firm of the branch, so the order is refused.
            var noFirm = PurchaseOrder._getInstance.AddSaveGetItemPurchaseOrder(new PurchaseOrderBO
            {
                Action = "SAVE", BranchId = branchId, FirmId = 0, OrderDate = "01-04-2026", OrderRecieveDate = "02-04-2026",
                OrderItemList = new List<OrderItemList> { new OrderItemList { ItemBrandId = 1, Quantity = 1 } }
            });
            // ORDERSTATUS on order id 0 finds no order to change and is refused.
            var noOrder = PurchaseOrder._getInstance.AddSaveGetItemPurchaseOrder(new PurchaseOrderBO
            {
                Action = "ORDERSTATUS", BranchId = branchId, IsActive = "1", OrderItemList = new List<OrderItemList> { new OrderItemList { Id = 0 } }
            });

            Assert.Equal(new[] { "0", "0" }, new[] { noFirm.responseCode, noOrder.responseCode });
        }

        [Fact]
        public void WalletRulesRefuseDuplicatesLockedWalletsAndOverspending()
        {
            string number = "W-" + branchId + "-2";
            int walletId = NewWallet(number);
            // The wallet holds 100 after being assigned to the first student.
            AssignToStudent(walletId, 100);
            int variantId = NewVariant("Bag", 500);

            // A wallet number already used is refused.
            var duplicate = WalletMaster._getInstance.CreateNewwallet(new WalletMasterBO { BranchId = branchId, WalletNo = new List<WalletNoList> { new WalletNoList { walletNo = number } } });
            // A wallet that already has a user cannot be given to the second student.
            var takenWallet = AssignToStudent(walletId, 0, student2Id);
            // A 500 sale against 100 in the wallet is refused with the message checked below. No
            // bill is kept, as the later BALANCE call shows.
            var overspent = Sell(variantId, 1, 500, 500, "wallet", walletId);
            // Once the wallet is locked, a credit to it is refused.
            WalletMaster._getInstance.LockUnlockWallet(new WalletMasterBO { WalletId = walletId, IsLocked = 1 });
            var lockedCredit = WalletMaster._getInstance.CreditWallet(new WalletMasterBO { WalletId = walletId, Amount = 50 });

            Assert.Equal(new[] { "0", "0", "0", "0" }, new[] { duplicate.responseCode, takenWallet.responseCode, overspent.responseCode, lockedCredit.responseCode });
            Assert.Equal("Insufficient wallet balance", overspent.responseMessage);
            Assert.Equal("0", SaleBills("BALANCE").responseCode);
        }

        [Fact]
        public void SaleBillListShowsCashOnlineAndATotalRow()
        {
            int variantId = NewVariant("Scarf", 100);
            // A cash sale of 100 with 100 received, then an online sale of 2 × 100 = 200 with 150
            // received by the second student.
            Sell(variantId, 1, 100, 100);
            Sell(variantId, 2, 100, 150, "Online", 0, student2Id);

            string today = DateTime.Today.ToString("dd-MM-yyyy");
            var list = SaleBillMaster._getInstance.GetSaleBillMaster(new SaleBillMasterBO { BranchId = branchId, FromDate = today, ToDate = today }).responseObject[0].BillMasterList;

            // The last row is a total row with no bill id: total 300, cash 100, online 150 and
            // balance 50, all as strings with two decimals.
            BillMasterList total = list.Last();
            Assert.Null(total.ItemSaleMasterId);
            Assert.Equal(new[] { "300.00", "100.00", "150.00", "50.00" }, new[] { total.TotalAmount, total.Cash, total.Online, total.Balance });
        }

        [Fact]
        public void MultiClassSaleBillsEachStudentOnceAndCarriesTheirBalance()
        {
            // A pen sold with nothing received leaves 20 owed by the first student.
            Sell(NewVariant("Pen", 20), 1, 20, 0);
            // The multi-class request names the item, price and quantity directly rather than a
            // variant. It gives the class and section as one "class-section" string.
            var request = new SaleBillMasterBO
            {
                Action = "SAVE", BranchId = branchId, ItemName = "Diary", SalePrice = 50, Quantity = 2,
                ClassSectionIds = classId + "-" + sectionId, BillDate = DateTime.Today.ToString("dd-MM-yyyy")
            };

            var first = SaleBillMaster._getInstance.SaveGetSaleBillMasterMultiClass(request);
            // The identical request is refused the second time, since the students in that class
            // and section are already billed.
            var second = SaleBillMaster._getInstance.SaveGetSaleBillMasterMultiClass(request);
            var balances = SaleBillMaster._getInstance.GetClasswiseBalance(new SaleBillMasterBO { BranchId = branchId, ClassId = classId, SectionId = sectionId });

            Assert.Equal(new[] { "1", "0" }, new[] { first.responseCode, second.responseCode });
            // The first student owes 20 + 2 × 50 = 120, and the second owes only the 100 from the
            // multi-class bill.
            Assert.Equal("120.00", balances.responseObject[0].BillMasterList.Single(b => b.StudentName == "Asha Rao").Balance);
            Assert.Equal("100.00", balances.responseObject[0].BillMasterList.Single(b => b.StudentName == "Ravi Das").Balance);
        }

        [Fact]
        public void MultiWithDateBillIsDatedByItsLatestLine()
        {
            // The bill date is left blank and each line carries its own date. The test expects the
            // bill to take the later line's date and to keep the lines in the order sent.
            var saved = SaleBillMaster._getInstance.SaveGetSaleBillMasterMultiWithDate(new SaleBillMasterBO
            {
                Action = "SAVE", BranchId = branchId, StudentId = studentId, TotalItem = 2, TotalAmount = 30, TotalPaidAmount = 30, PaymentMode = "Cash", BillDate = "",
                SaleItemList = new List<SaleItemList>
                {
                    new SaleItemList { ItemName = "Eraser", Quantity = 1, SalePrice = 10, TotalAmount = 10, BillDate = "02-04-2026" },
                    new SaleItemList { ItemName = "Ruler", Quantity = 1, SalePrice = 20, TotalAmount = 20, BillDate = "05-04-2026" }
                }
            });

            Assert.Equal("05-04-2026", saved.responseObject[0].BillMasterList.Single().BillDate);
            Assert.Equal(new[] { "Eraser", "Ruler" }, saved.responseObject[0].BillSaleItemList.Select(i => i.ItemName));
        }

        [Fact]
        public void UploadIsRefusedWholeForAnUnknownAdmissionNumber()
        {
            // Builds a two-row upload. The first row always uses admission "101"; the second uses
            // the number passed in. Dates here use slashes.
            Func<string, ResponseSaleBillMasterBO> upload = admNo => SaleBillMaster._getInstance.SaveUploadExcelEntry(new SaleBillMasterBO
            {
                BranchId = branchId,
                SaleItemList = new List<SaleItemList>
                {
                    new SaleItemList { AdmNo = "101", ItemName = "Badge", Quantity = 1, SalePrice = 30, TotalAmount = 30, BillDate = "03/04/2026" },
                    new SaleItemList { AdmNo = admNo, ItemName = "Badge", Quantity = 1, SalePrice = 30, TotalAmount = 30, BillDate = "03/04/2026" }
                }
            });

            // Row 2 has an unknown admission number, so the whole upload is refused, with the row
            // named in the message.
            var refused = upload("999");
            // Nothing was saved for the first student either, even though that student's row was
            // valid.
            Assert.Equal("0", SaleBills("BALANCE").responseCode);
            var saved = upload("102");

            Assert.Equal(new[] { "0", "1" }, new[] { refused.responseCode, saved.responseCode });
            Assert.Equal("Row 2: admission number or item not found", refused.responseMessage);
            // The first student is expected to owe the full 30 for the badge from the upload.
            Assert.Equal("30.00", SaleBills("BALANCE").responseObject[0].BillMasterList.Single().Balance);
        }

        [Fact]
        public void DeletingLinesSetsTheBillTotalsFromWhatIsLeft()
        {
            int capId = NewVariant("Sun cap", 100), sashId = NewVariant("Sash", 40);
            // A bill of 100 + 40 = 140 with 40 received leaves a balance of 100.
            var saved = SaleBillMaster._getInstance.SaveGetSaleBillMaster(new SaleBillMasterBO
            {
                Action = "SAVE", BranchId = branchId, StudentId = studentId, TotalItem = 2, TotalAmount = 140, TotalPaidAmount = 140, RecievedAmount = 40, Balance = 100,
                PaymentMode = "Cash", BillDate = DateTime.Today.ToString("dd-MM-yyyy"),
                SaleItemList = new List<SaleItemList>
                {
                    new SaleItemList { ItemBrandId = capId, Quantity = 1, SalePrice = 100, TotalAmount = 100 },
                    new SaleItemList { ItemBrandId = sashId, Quantity = 1, SalePrice = 40, TotalAmount = 40 }
                }
            });
            int billId = saved.responseObject[0].BillMasterList.Single().ItemSaleMasterId.Value;

            // Deleting the cap line by item name leaves a total of 40 against the 40 received, so
            // the balance becomes 0.00.
            var studentwise = SaleBillMaster._getInstance.DeleteSaleBillMasterStudentwise(new SaleBillMasterBO { Action = "DELETE", SaleId = billId, BranchId = branchId, ItemName = "Sun cap", BillDate = "" });
            Assert.Equal("0.00", SaleBills("BALANCE").responseObject[0].BillMasterList.Single().Balance);
            // Removes the sash lines by variant id across bills. A second call finds none left and
            // answers "0".
            var everywhere = SaleBillMaster._getInstance.deleteMultipleItems(new SaleBillMasterBO { Action = "DELETE", ItemBrandId = sashId });
            var nothingLeft = SaleBillMaster._getInstance.deleteMultipleItems(new SaleBillMasterBO { Action = "DELETE", ItemBrandId = sashId });

            Assert.Equal(new[] { "1", "1", "0" }, new[] { studentwise.responseCode, everywhere.responseCode, nothingLeft.responseCode });
            // With both lines gone, the student has no balance left to list.
            Assert.Equal("0", SaleBills("BALANCE").responseCode);
        }

        [Fact]
        public void SaleReportsSumTheLinesTheyCover()
        {
            int variantId = NewVariant("Sweater", 400);
            // The first student buys 1 at 400, and the second buys 2 at 400, a total of 800.
            Sell(variantId, 1, 400, 400);
            Sell(variantId, 2, 400, 800, "Cash", 0, student2Id);

            // The admission range 102 to 102 picks out only the second student; its second JSON
            // set gives that student's total of 800.
            var report = SaleBillMaster._getInstance.GetStudentSaleListReport(new SaleBillMasterBO { BranchId = branchId, FromDate = "", ToDate = "", FromAdm = "102", ToAdm = "102" });
            // The item transaction report sums both sales: 400 + 800 = 1200.
            var items = SaleBillMaster._getInstance.GetMultiItemTransReport(new SaleBillMasterBO { BranchId = branchId });
            var mine = SaleBillMaster._getInstance.GetParticularStudentItemsDetails(new SaleBillMasterBO { BranchId = branchId, StudentId = studentId });
            // The second student's lines come back as JSON in the ClassSectionIds field, with a
            // quantity of 2.
            var lines = SaleBillMaster._getInstance.GetStudentWiseSaleList(new SaleBillMasterBO { BranchId = branchId, StudentId = student2Id, FromDate = "", ToDate = "" });
            // The item-wise details give one row per sale of the item, so quantities 1 and 2.
            var sold = ItemMaster._getInstance.GetItemDetailsItemWise(new ItemMasterBO
            {
                CommonBranchId = branchId, ItemId = Items("GET", new ItemMasterList { BranchId = branchId }).responseObject[0].ItemMasterList.Single().ItemMasterId
            });

            Assert.Equal("Ravi Das", (string)JArray.Parse(report.responseObject[0].JsonData).Single()["StudentName"]);
            Assert.Equal(800m, JArray.Parse(report.responseObject[0].JsonData2).Single()["TotalAmount"].Value<decimal>());
            Assert.Equal(1200m, JArray.Parse(items.responseObject[0].JsonData).Single()["TotalAmount"].Value<decimal>());
            Assert.Equal(1m, JArray.Parse(mine.responseObject[0].JsonData).Single()["Quantity"].Value<decimal>());
            Assert.Equal(2, JArray.Parse(lines.responseObject[0].ClassSectionIds).Single()["Quantity"].Value<int>());
            Assert.Equal(new[] { 1, 2 }, sold.responseObject.Select(r => r.Quantity).OrderBy(q => q));
        }

        [Fact]
        public void AssetRulesGuardStockAndNames()
        {
            int assetCategoryId = Insert("INSERT INTO dbo.AssetCategory (SchoolId, CategoryName) VALUES (@0, 'Sports')", branchId);
            var api = AssetMasterAPI._getInstance;
            api.SaveUpdateAssetType(new AssetMasterBO { Action = "SAVE", SchoolId = branchId, CategoryId = assetCategoryId, AssetTypeName = "Balls" });
            int typeId = api.GetAssetType(new AssetMasterBO { SchoolId = branchId, CategoryId = assetCategoryId }).responseObject.Single().AssetTypeId;
            api.SaveUpdateAssetSubType(new AssetMasterBO { Action = "SAVE", AssetTypeId = typeId, AssetSubTypeName = "Football" });
            int subTypeId = api.GetAssetSubType(new AssetMasterBO { AssetTypeId = typeId }).responseObject[0].AssetTypeDetail.Single().AssetSubTypeId;
            api.SaveUpdateAssetName(new AssetMasterBO { Action = "SAVE", AssetSubTypeId = subTypeId, AssetName = "Size 5" });
            int nameId = api.GetAssetName(new AssetMasterBO { AssetSubTypeId = subTypeId }).responseObject[0].AssetTypeDetail.Single().AssetNameId;
            // Adds 3 of the asset without an expiry date. The asset id is then read from the list
            // of all assets.
            api.SaveUpdateAsset(new AssetMasterBO { Action = "SAVE", AssetNameId = nameId, AssetQuantity = 3, AssetAddedDate = "01-04-2026" });
            int assetId = api.GetAllAssetDetail(new AssetMasterBO { SchoolId = branchId }).responseObject[0].AssetTypeDetail.Single().AssetId;

            // An asset type name already in the category is refused.
            var duplicate = api.SaveUpdateAssetType(new AssetMasterBO { Action = "SAVE", SchoolId = branchId, CategoryId = assetCategoryId, AssetTypeName = "Balls" });
            // Assigning 4 when only 3 are in stock is refused. Assigning all 3 then succeeds.
            var tooMany = api.AssignUnAssignAssetToStaff(new AssetMasterBO { Action = "ASSIGN", StaffId = staffId, AssetNameId = nameId, AssetQuantity = 4 });
            api.AssignUnAssignAssetToStaff(new AssetMasterBO { Action = "ASSIGN", StaffId = staffId, AssetNameId = nameId, AssetQuantity = 3 });
            // The test expects deleting the added asset to be refused once all of it is assigned.
            var deleteOut = api.SaveUpdateAsset(new AssetMasterBO { Action = "DELETE", AssetId = assetId });
            int assignId = api.GetAssignAssetDetail(new AssetMasterBO { SchoolId = branchId }).responseObject[0].AssetTypeDetail.Single().AssignAssetId;
            // Returning the assignment puts the stock back to 3 and marks the assignment
            // "Returned".
            var returned = api.AssignUnAssignAssetToStaff(new AssetMasterBO { Action = "UNASSIGN", AssignAssetId = assignId });

            Assert.Equal(new[] { "0", "0", "0", "1" }, new[] { duplicate.responseCode, tooMany.responseCode, deleteOut.responseCode, returned.responseCode });
            Assert.Equal(3, api.GetCurrentAssetStock(new AssetMasterBO { AssetNameId = nameId }).responseObject[0].AssetTypeDetail.Single().CurrentAssetStock);
            Assert.Equal("Returned", api.GetAssignAssetDetail(new AssetMasterBO { SchoolId = branchId }).responseObject[0].AssetTypeDetail.Single().AssetStatus);
        }
    }
}
