/*
 * Integration tests that drive the shop-offer, advertisement, quiz-menu and prize features and the
 * salary, allowance and tax-form features end to end, with each call going through a
 * business-layer singleton and its result checked in the returned response object. Each test
 * builds on the branch, class, section, staff member, parent and student rows that the constructor
 * inserts, and adds its own rows with Insert. Private helpers save a category and shop, an offer,
 * an advertisement, an allowance or a salary sheet, so the tests share one request shape. Most
 * tests check that a valid call returns responseCode "1", that an invalid or repeated one returns
 * "0", and that a later read shows the change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BusinessLayer.Bizz.API;
using BusinessLayer.Bizz.BO;
using BusinessLayer.Salary.API;
using BusinessLayer.Salary.BO;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BusinessLayer.Tests
{
    /// <summary>
    /// Insert comes from HostContext; the int it returns is used here as the id of the new row and
    /// passed on as a foreign key to later inserts and requests.
    /// </summary>
    public class BizzSalaryTests : HostContext
    {
        /// <summary>
        /// Set once per test by the constructor, since xUnit builds a new instance of the class for
        /// each test method.
        /// </summary>
        private readonly int branchId, classId, sectionId, staffId, studentId;
        /// <summary>
        /// The first 8 hex characters of a new Guid; the shop name "Shop " + tag lets a test find
        /// its own shop among rows from other tests.
        /// </summary>
        private readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// Both properties reach the shared instances through _getInstance, so every test calls the
        /// same objects.
        /// </summary>
        private static BizzMaster Bizz => BizzMaster._getInstance;
        private static Allowances Salary => Allowances._getInstance;

        /// <summary>
        /// Builds the chain each test needs: branch, class in the branch, section in the class,
        /// designation and staff member in the branch, then a parent and a student who points to
        /// the class, section and parent.
        /// </summary>
        public BizzSalaryTests()
        {
            branchId = Insert("INSERT INTO dbo.BranchMaster (BranchName) VALUES ('Bizz branch')");
            classId = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'V')", branchId);
            sectionId = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'A')", classId);
            int pgt = Insert("INSERT INTO dbo.DesignationMaster (BranchId, DesignationName) VALUES (@0, 'PGT')", branchId);
            // StaffType 'Teaching' and FatherName 'Ravi Rao' are read back later, by the Teaching
            // filter of the monthly salary report and by the contract listing.
            staffId = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName, DesignationId, StaffType, FatherName) VALUES (@0, 'Asha Rao', @1, 'Teaching', 'Ravi Rao')", branchId, pgt);
            // MobileNo1 is the number the prize test expects as the contact of the student given a
            // prize.
            int parentId = Insert("INSERT INTO dbo.ParentMaster (FatherName, MobileNo1) VALUES ('Vikram Sen', '9800000001')");
            studentId = Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, ParentId) VALUES (@0, @1, @2, 'Mira Sen', @3)", branchId, classId, sectionId, parentId);
        }

        // ---- Bizz ----

        private int SaveCategoryAndShop(out int shopId)
        {
            // The title takes a whole Guid, so no two calls save the same category name; the offer
            // test expects a repeated name to be refused.
            var category = Bizz.AddGetUpdateCategory(new BizzMasterBO { Action = "save", Title = "Food " + Guid.NewGuid().ToString("N"), CreatedBy = 1 });
            var shop = Bizz.AddGetUpdateShops(new BizzMasterBO { Action = "save", ShopName = "Shop " + tag, MobileNo1 = "99", CreatedBy = 1 });
            // Single() also checks that the save returns exactly one shop and one category in its
            // lists.
            shopId = shop.responseObject[0].ShopList.Single().ShopId;
            return category.responseObject[0].CategoryList.Single().CategoryId;
        }

        /// <summary>
        /// Saves a fresh category and shop, then an offer that starts on 01-01-2020; endDate stays
        /// null unless given, which gives an offer with no end date.
        /// </summary>
        private OfferList SaveOffer(string title, string endDate = null)
        {
            int categoryId = SaveCategoryAndShop(out int shopId);
            var saved = Bizz.AddGetUpdateOffers(new BizzMasterBO
            {
                Action = "save", CategoryId = categoryId, ShopId = shopId, Title = title, StartDate = "01-01-2020", EndDate = endDate, CreatedBy = 1
            });
            // Fails the calling test at once if the offer save is refused.
            Assert.Equal("1", saved.responseCode);
            return saved.responseObject[0].OfferList.Single();
        }

        /// <summary>
        /// Only the shop id is kept; the category is saved just because SaveCategoryAndShop makes
        /// one.
        /// </summary>
        private int SaveAdvertisement(out int shopId)
        {
            SaveCategoryAndShop(out shopId);
            // Image holds a path; the listing test expects only its last part, "sale.png", back as
            // FileName.
            var adv = Bizz.AddGetUpdateAdvertisementForQuizApp(new BizzMasterBO { Action = "save", ShopId = shopId, Title = "Sale", Image = "ads/sale.png", Link = "l", CreatedBy = 1 });
            return adv.responseObject[0].AdvertisementList.Single().AdvId;
        }

        [Fact]
        public void OfferIsSavedListedUnderItsCategoryUpdatedAndDeactivated()
        {
            OfferList offer = SaveOffer("Two for one");
            // The getter returns an empty list when responseObject is null, so a category with no
            // offers left can be checked with Assert.Empty instead of throwing.
            Func<List<OfferList>> listed = () => Bizz.AddGetUpdateOffers(new BizzMasterBO { Action = "get", CategoryId = offer.CategoryId, AppId = 0 }).responseObject?[0].OfferList ?? new List<OfferList>();

            Assert.Equal("Shop " + tag, listed().Single().ShopName);
            // The update sends the ids of the saved offer and a new title; the next listing must
            // show one offer, not a second one.
            Bizz.AddGetUpdateOffers(new BizzMasterBO { Action = "update", OfferId = offer.OfferId, CategoryId = offer.CategoryId, ShopId = offer.ShopId, Title = "Three for one", CreatedBy = 1 });
            Assert.Equal("Three for one", listed().Single().Title);
            var category = Bizz.AddGetUpdateCategory(new BizzMasterBO { Action = "get" }).responseObject[0].CategoryList.Single(c => c.CategoryId == offer.CategoryId);
            // OfferCount counts the offers under the category: the one offer, still active before
            // the deactivation below.
            Assert.Equal(1, category.OfferCount);

            Assert.Equal("1", Bizz.AddGetUpdateOffers(new BizzMasterBO { Action = "deactivate", OfferId = offer.OfferId, CreatedBy = 1 }).responseCode);
            // After deactivation the listing for the category is empty, so deactivated offers are
            // left out of it.
            Assert.Empty(listed());
        }

        [Fact]
        public void OfferNeedsAnActiveShopAndTheAppSeesOnlyRunningOffers()
        {
            int categoryId = SaveCategoryAndShop(out int shopId);
            // With the shop deactivated first, the offer save that follows is expected to fail
            // with responseCode "0".
            Bizz.AddGetUpdateShops(new BizzMasterBO { Action = "deactivate", ShopId = shopId, CreatedBy = 1 });
            var refused = Bizz.AddGetUpdateOffers(new BizzMasterBO { Action = "save", CategoryId = categoryId, ShopId = shopId, Title = "X", CreatedBy = 1 });
            Assert.Equal("0", refused.responseCode);

            // The offer ended on 31-01-2020, before today, so it is no longer running.
            OfferList ended = SaveOffer("Old offer", "31-01-2020");
            var admin = Bizz.AddGetUpdateOffers(new BizzMasterBO { Action = "get", CategoryId = ended.CategoryId });
            var app = Bizz.AddGetUpdateOffers(new BizzMasterBO { Action = "get", CategoryId = ended.CategoryId, AppId = 1 });
            // The admin call (AppId left at its default) still lists the ended offer, while the
            // app call with AppId 1 gets a null responseObject because no running offer is left.
            Assert.Single(admin.responseObject[0].OfferList);
            Assert.Null(app.responseObject);
            string taken = Bizz.AddGetUpdateCategory(new BizzMasterBO { Action = "get" }).responseObject[0].CategoryList.Single(c => c.CategoryId == categoryId).CategoryName;
            // Saving a category under a name that is already taken is refused.
            Assert.Equal("0", Bizz.AddGetUpdateCategory(new BizzMasterBO { Action = "save", Title = taken }).responseCode);
        }

        [Fact]
        public void OfferClicksAreCountedPerOfferDayAndUser()
        {
            OfferList offer = SaveOffer("Free dessert");
            int appAccessId = Insert("INSERT INTO dbo.AppAccess (AppAccessDisplayName) VALUES ('Parent app')");
            // Two clicks by the same app user on the same day are both accepted and add up, as the
            // reports below expect a ClickCount of 2.
            for (int i = 0; i < 2; i++)
                Assert.Equal("1", Bizz.AddOfferClickCount(new BizzMasterBO { Action = "save", OfferId = offer.OfferId, AppAccessId = appAccessId, AppId = 1 }).responseCode);
            // An OfferId of -1 matches no offer, so the click is refused.
            Assert.Equal("0", Bizz.AddOfferClickCount(new BizzMasterBO { Action = "save", OfferId = -1 }).responseCode);

            // The three actions give totals per offer for a shop, per day for one offer, and per
            // user for one date; the date goes in dd-MM-yyyy form.
            var all = Bizz.GetOfferClickCountReport(new BizzMasterBO { Action = "all", ShopId = offer.ShopId });
            var datewise = Bizz.GetOfferClickCountReport(new BizzMasterBO { Action = "datewise", OfferId = offer.OfferId });
            var users = Bizz.GetOfferClickCountReport(new BizzMasterBO { Action = "selecteddate", OfferId = offer.OfferId, Date = DateTime.Today.ToString("dd-MM-yyyy") });

            Assert.Equal(2, all.responseObject[0].OfferWiseList.Single().ClickCount);
            Assert.Equal(2, datewise.responseObject[0].DateWiseList.Single().ClickCount);
            Assert.Equal("Free dessert", datewise.responseObject[0].OfferList.Single().Title);
            // The per-user report names the app through AppAccessDisplayName of the AppAccess row
            // inserted above.
            Assert.Equal("Parent app", users.responseObject[0].SelectedDateList.Single().AppAccessDisplayName);
        }

        [Fact]
        public void AssignedAdvertisementsAreListedByKindAndTheirClicksCounted()
        {
            int advId = SaveAdvertisement(out int shopId);
            // The request carries Position 1, but the item in AdvAssignList carries Position 2;
            // the listing below expects 2, the item's value.
            var corner = Bizz.AddGetUpdateAssignedAdvertisement(new BizzMasterBO
            {
                Action = "save", BranchId = branchId, PageName = "Home", Position = 1, CreatedBy = 1,
                AdvAssignList = new List<AdvAssignList> { new AdvAssignList { AdvId = advId, Position = 2 } }
            });
            Assert.Equal("1", corner.responseCode);
            // The popup assignment is tied to the branch through BrnchId, the branch id as a
            // string, and shows after 5 questions.
            Bizz.AddGetUpdateAllAssignedAdvertisement(new BizzMasterBO { Action = "save", BrnchId = branchId.ToString(), AdvId = advId, PageName = "Quiz", AfterQuestionCount = 5, CreatedBy = 1 });
            // An AfterQuestionCount of 0 is refused.
            Assert.Equal("0", Bizz.AddGetUpdateAllAssignedAdvertisement(new BizzMasterBO { Action = "save", BrnchId = branchId.ToString(), AdvId = advId, AfterQuestionCount = 0 }).responseCode);

            // One get returns both the corner adverts and the popup adverts of the branch, plus
            // the popup's AfterQuestionCount at the top level.
            var listed = Bizz.AddGetUpdateAssignedAdvertisement(new BizzMasterBO { Action = "get", BranchId = branchId, AppId = 1, AdvAssignList = new List<AdvAssignList>() }).responseObject[0];
            Advertisement ad = listed.AdvertisementList.Single();
            Assert.Equal(2, ad.Position);
            Assert.Equal("sale.png", ad.FileName);
            Assert.Equal(5, listed.PopUpAdvertisementList.Single().AfterQuestionCount);
            Assert.Equal(5, listed.AfterQuestionCount);

            int appAccessId = Insert("INSERT INTO dbo.AppAccess (AppAccessDisplayName) VALUES ('Parent app')");
            // One click on the corner assignment and one on the popup assignment, both from the
            // same advert, so the total for the shop is 2.
            Bizz.AddAdvertiseClickCount(new BizzMasterBO { Action = "save", AssignAdvId = ad.AssignId, AppAccessId = appAccessId, AppId = 1 });
            Bizz.AddAdvertiseClickCount(new BizzMasterBO { Action = "save", AssignAdvId = listed.PopUpAdvertisementList[0].AssignId, AppAccessId = appAccessId, AppId = 1 });
            Assert.Equal(2, Bizz.GetAdvertisementClickCount(new BizzMasterBO { ShopId = shopId }).responseObject.Single().ClickCount);
            var byBranch = Bizz.GetAdvertisementClickCountReport(new BizzMasterBO { Action = "adv_wise", ShopId = shopId });
            var byDay = Bizz.GetAdvertisementClickCountReport(new BizzMasterBO { Action = "datewise", AdvId = advId, AppAccessId = appAccessId });
            // The advert-wise report gives the count together with the shop name, so both are
            // compared in one tuple.
            Assert.Equal((2, "Shop " + tag), (byBranch.responseObject[0].AdvWiseList.Single().ClickCount, byBranch.responseObject[0].AdvWiseList[0].ShopName));
            Assert.Equal(2, byDay.responseObject[0].DateWiseAdvList.Single().ClickCount);

            // Deactivating by AssignId takes the corner advert out of the branch listing that
            // follows.
            Bizz.AddGetUpdateAssignedAdvertisement(new BizzMasterBO { Action = "deactivate", AssignId = ad.AssignId, BranchId = branchId, AdvAssignList = new List<AdvAssignList>() });
            var after = Bizz.AddGetUpdateAssignedAdvertisement(new BizzMasterBO { Action = "get", BranchId = branchId, AdvAssignList = new List<AdvAssignList>() }).responseObject[0];
            Assert.Empty(after.AdvertisementList);
        }

        [Fact]
        public void QuizMenusAreAssignedToASchoolOnceAndDeactivated()
        {
            int menuId = Insert("INSERT INTO quiz.QuizMenu (MenuName) VALUES ('Daily quiz')");
            // The same request object is sent twice, so the second call repeats the same menu and
            // school.
            var request = new BizzMasterBO { Action = "save", CreatedBy = 1, QuizMenuAssign = new List<QuizMenuAssign> { new QuizMenuAssign { MenuId = menuId, SchoolId = branchId } } };
            Assert.Equal("1", Bizz.AddGetDeactivateQuizMenu(request).responseCode);
            // Assigning a menu already assigned to the school is refused.
            Assert.Equal("0", Bizz.AddGetDeactivateQuizMenu(request).responseCode);
            Func<List<QuizMenuList>> assigned = () => Bizz.AddGetDeactivateQuizMenu(new BizzMasterBO { Action = "get", SchoolId = branchId, QuizMenuAssign = new List<QuizMenuAssign>() }).responseObject[0].QuizMenuList;

            QuizMenuList menu = assigned().Single();
            // School is filled from the branch name, as SchoolId takes the branch id here.
            Assert.Equal("Bizz branch", menu.School);
            Assert.Contains(Bizz.GetQuizMenu(new BizzMasterBO { Action = "get" }).responseObject[0].QuizMenuList, m => m.MenuId == menuId);
            // AssignIds takes the assignment ids as a string; with the only assignment deactivated
            // the school's list is empty.
            Bizz.AddGetDeactivateQuizMenu(new BizzMasterBO { Action = "deactivate", SchoolId = branchId, AssignIds = menu.AssignId.ToString(), QuizMenuAssign = new List<QuizMenuAssign>() });
            Assert.Empty(assigned());
        }

        [Fact]
        public void PrizesAreGivenToADistributorAndTakenBack()
        {
            // Saving a distributor returns it with the branch name filled in.
            var distributor = Bizz.AddGetUpdatePrizeDistributor(new BizzMasterBO { Action = "save", BranchId = branchId, Name = "Book Stall", ContactPerson = "Om" }).responseObject.Single();
            // A save with no name or contact person is refused.
            Assert.Equal("0", Bizz.AddGetUpdatePrizeDistributor(new BizzMasterBO { Action = "save", BranchId = branchId }).responseCode);
            Assert.Equal("Bizz branch", distributor.BranchName);
            int examId = Insert("INSERT INTO dbo.ExamMaster (BranchId, ExamName, ExamType, PassPercentage) VALUES (@0, 'GK', 'Daily', 40)", branchId);
            int itemId = Insert("INSERT INTO quiz.PrizeItem (ItemName) VALUES ('Pen')");
            // A result with PrizeId 1 and an item is what makes the student wait for a prize; the
            // position goes in as text.
            int resultId = Insert("INSERT INTO quiz.QuizResult (ExamId, StudentId, Position, PrizeId, ItemId) VALUES (@0, @1, '1', 1, @2)", examId, studentId, itemId);
            // Checks whether this result is still listed among the students waiting for their
            // prize.
            Func<bool> pending = () => Bizz.GetStudentForPrizeDistribution(new BizzMasterBO { Action = "get" }).responseObject.Any(p => p.resultId == resultId);
            Assert.True(pending());

            var assigned = Bizz.AssignPrizeDistributortoStudent(new BizzMasterBO
            {
                Action = "save", DistributionId = distributor.Id, DistributionDate = "10-02-2024", Remarks = "Stage",
                AssignPrizesToStudent = new List<AssignPrizesToStudent> { new AssignPrizesToStudent { PrizeId = 1, ResultId = resultId, StudentId = studentId, ItemId = itemId } }
            });
            // The assignment returns the item name and the parent's mobile number as the contact,
            // and moves the result out of the pending list.
            prizeDistributionStd given = assigned.responseObject.Single();
            Assert.Equal("Pen", given.itemName);
            Assert.Equal("9800000001", given.contact);
            Assert.False(pending());
            Assert.Contains(Bizz.AssignPrizeDistributortoStudent(new BizzMasterBO { Action = "getassigned", AssignPrizesToStudent = new List<AssignPrizesToStudent>() }).responseObject, p => p.resultId == resultId);

            // Deleting the assignment by its id puts the result back in the pending list.
            Assert.Equal("1", Bizz.DeleteAssignedDistributorToStudents(new BizzMasterBO { Action = "delete", AssignId = given.assigned }).responseCode);
            Assert.True(pending());
            Bizz.AddGetUpdatePrizeDistributor(new BizzMasterBO { Action = "deactivate", Id = distributor.Id });
            // After deactivation the branch's distributor get returns no records.
            Assert.Equal(0, Bizz.AddGetUpdatePrizeDistributor(new BizzMasterBO { Action = "get", BranchId = branchId }).recordCount);
            Assert.Equal("Om", Bizz.AddGetUpdateReferPrizeDistributor(new BizzMasterBO { Action = "save", BranchId = branchId, Name = "Refer stall", ContactPerson = "Om" }).responseObject.Single().ContactPerson);
        }

        // ---- Salary ----

        private ResponseAllowancesBO AllowanceCall(string action, string name = null, int id = 0, int isActive = 1)
        {
            // Every allowance call goes to the test's branch with CreatedBy 1; name, id and
            // IsActive are set only when a test needs them.
            return Salary.SaveUpdateDeleteGetEarningDeductionAllowances(new AllowancesBO { Action = action, BranchId = branchId, CreatedBy = 1, AllowancesName = name, Id = id, IsActive = isActive });
        }

        /// <summary>
        /// Builds one sheet row from numbers: total deduction is pf + tax and net is gross minus
        /// both, so Row(staffId, 20000, 5000, 1800, 500, 30000) gives 2300 and 27700; all amounts
        /// go in as strings.
        /// </summary>
        private static SalaryStaffList Row(int staff, decimal basic, decimal da, decimal pf, decimal tax, decimal gross)
        {
            return new SalaryStaffList
            {
                StaffId = staff, PFNo = "PF1", PAN = "ABCDE1234F", UAN = "U1", BasicPay = basic.ToString(), DA = da.ToString(), HRA = "0",
                GrossSalary = gross.ToString(), ProvidentFund = pf.ToString(), IncomeTax = tax.ToString(), TotalDeduction = (pf + tax).ToString(),
                NetSalary = (gross - pf - tax).ToString(), Rate = "", Period = "30"
            };
        }

        /// <summary>
        /// Saves one sheet row for each staff member for every listed month of the session; the
        /// tests read the result back through the Allowances reports.
        /// </summary>
        private ResponseModelSalaryBO SaveSheet(string session, int[] months, params SalaryStaffList[] rows)
        {
            return ModelSalary._getInstance.SaveModelStaffSalary(new ModelSalaryBO
            {
                BranchId = branchId, CreatedBy = 1, Session = session,
                MonthIdList = months.Select(m => new MonthIdList { MonthId = m }).ToList(), SalaryStaffList = rows.ToList()
            });
        }

        [Fact]
        public void AllowancesAreSavedListedByKindUpdatedAndDeleted()
        {
            // The id of the saved earning allowance is kept for the update and delete calls below.
            int hra = AllowanceCall("saveearning", "HRA").responseObject[0].AllowancesList.Single().Id;
            AllowanceCall("savededuction", "PF");
            // A second earning named HRA is refused, and so is a name of only a space.
            Assert.Equal("0", AllowanceCall("saveearning", "HRA").responseCode);
            Assert.Equal("0", AllowanceCall("saveearning", " ").responseCode);

            // One get returns earnings and deductions in two lists.
            var both = AllowanceCall("getbothallowance").responseObject[0];
            Assert.Equal("HRA", both.EarningAllowancesList1.Single().EarningAllowanceName);
            Assert.Equal("PF", both.DeductionAllowancesList1.Single().DeductionAllowanceName);

            AllowanceCall("updateearning", "House rent", hra, 0);
            AllowancesList updated = AllowanceCall("getearningallowance").responseObject[0].AllowancesList.Single();
            // The plain earning get still lists an allowance set to IsActive 0, with its new name.
            Assert.Equal(new[] { "House rent", "0" }, new[] { updated.AllowancesName, updated.IsActive });
            // The combined get leaves out the inactive earning.
            Assert.Empty(AllowanceCall("getbothallowance").responseObject[0].EarningAllowancesList1);
            Assert.Equal("1", AllowanceCall("deleteearning", id: hra).responseCode);
            // Deleting the same id a second time is refused, as the row is already gone.
            Assert.Equal("0", AllowanceCall("deleteearning", id: hra).responseCode);
        }

        [Fact]
        public void MonthlyAllowancesOfAStaffMemberAreReplacedAndListedAndThePaidSalaryShowsThem()
        {
            int hra = AllowanceCall("saveearning", "HRA").responseObject[0].AllowancesList.Single().Id;
            int pf = AllowanceCall("savededuction", "PF").responseObject[0].AllowancesList.Single().Id;
            // Assigns April (MonthId 4) to a staff member: HRA as a fixed 2000 and PF as 12
            // percent.
            Func<int, ResponseStaffMonthlyAllowanaceBO> assign = staff => StaffMonthlyAllowanace._getInstance.AssignMonthlySalaryToStaff(new StaffMonthlyAllowanaceBO
            {
                BranchId = branchId, StaffId = staff, MonthId = 4, MonthName = "April", CreatedBy = 1,
                EarningAllowancesList = new List<StaffEarningAllowancesList> { new StaffEarningAllowancesList { EarningAllowancesId = hra, EarningAllowancesFixAmount = 2000 } },
                DeductionAllowancesList = new List<StaffDeductionAllowancesList> { new StaffDeductionAllowancesList { DeductionAllowancesId = pf, DeductionAllowancesPercentage = 12 } }
            });
            Assert.Equal("1", assign(staffId).responseCode);
            // Assigning the same month again also succeeds; the listing below holds one earning
            // and one deduction, so the second call replaced the first.
            Assert.Equal("1", assign(staffId).responseCode);
            // A staff id of -1 is refused.
            Assert.Equal("0", assign(-1).responseCode);

            var listed = StaffMonthlyAllowanace._getInstance.GetStaffSalaryAllownanceByMonthId(new StaffMonthlyAllowanaceBO { BranchId = branchId, StaffId = staffId, MonthId = 4 }).responseObject[0];
            Assert.Equal(2000, listed.StaffEarningAllowancesList.Single().EarningAllowancesFixAmount);
            Assert.Equal(12, listed.StaffDeductionAllowancesList.Single().DeductionAllowancesPercentage);

            // 18000 paid of 20000, leaving a balance of 2000.
            var pay = new SalaryPaidMasterBO { BranchId = branchId, StaffId = staffId, MonthId = 4, MonthName = "April", PaidAmount = 18000, TotalPaidSalaryAmount = 20000, Balance = 2000, PaidType = "Cash", PaidDate = "30-04-2024", CreatedBy = 1 };
            Assert.Equal("1", SalaryPaidMaster._getInstance.CreateStaffSalary(pay).responseCode);
            // A second payment for the same staff member and month is refused.
            Assert.Equal("0", SalaryPaidMaster._getInstance.CreateStaffSalary(pay).responseCode);
            var paid = SalaryPaidMaster._getInstance.GetStaffSalary(new SalaryPaidMasterBO { BranchId = branchId, StaffId = staffId, MonthId = 4 }).responseObject[0];
            // The paid date comes back in the same dd-MM-yyyy form it was sent in.
            Assert.Equal("30-04-2024", paid.SalaryReport.Single().PaidDate);
            // The paid salary lists the allowances assigned for the month by their names.
            Assert.Equal("HRA", paid.EarningCpmponent.Single().EarningAllowance);
            Assert.Equal("PF", paid.DeductionCpmponent.Single().DeductionAllowance);
        }

        [Fact]
        public void ModelSalarySheetFeedsTheMonthYearAndSlipReports()
        {
            // A second staff member of type 'Support', so the Teaching filter below leaves them
            // out.
            int other = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName, StaffType) VALUES (@0, 'Dev Lal', 'Support')", branchId);
            Assert.Equal("1", SaveSheet("2024-25", new[] { 4, 5 }, Row(staffId, 20000, 5000, 1800, 500, 30000), Row(other, 10000, 0, 0, 0, 10000)).responseCode);
            // May is saved again with gross 31000; the yearly total below expects 30000 for April
            // plus 31000 for May, 61000, so the new May row replaced the old one.
            Assert.Equal("1", SaveSheet("2024-25", new[] { 5 }, Row(staffId, 20000, 6000, 1800, 700, 31000)).responseCode);
            // A sheet row for staff id -1 is refused.
            Assert.Equal("0", SaveSheet("2024-25", new[] { 6 }, Row(-1, 1, 1, 1, 1, 1)).responseCode);

            // Only the Teaching staff member matches, so Single() holds.
            var month = Salary.GetsalaryStaffRecord(new AllowancesBO { BranchId = branchId, EmployeeStatus = 1, EmployeeType = "Teaching", Year = "2024-25", MonthId = 5 }).responseObject[0].StaffSalaryDetail.Single();
            Assert.Equal(31000m, decimal.Parse(month.GrossSalary));
            var year = Salary.GetStaffRecordbyYearly(new AllowancesBO { BranchId = branchId, EmployeeStatus = 1, EmployeeType = "", SessionId = "2024-25" }).responseObject[0].StaffSalaryDetail;
            Assert.Equal(61000m, decimal.Parse(year.Single(s => s.StaffId == staffId).GrossSalary));
            // Two staff members have rows in the session, and an empty EmployeeType takes both.
            Assert.Equal(2, year.Count);

            var ids = new List<StaffSalaryDetails> { new StaffSalaryDetails { StaffId = staffId } };
            // Months 4 to 5 give one slip row per month, named April and May.
            var slips = Salary.GetsalaryslipRecordbyMonthly(new AllowancesBO { BranchId = branchId, SessionId = "2024-25", FromDate = "4", ToDate = "5", StaffSalaryDetail = ids }).responseObject[0];
            Assert.Equal(new[] { "April", "May" }, slips.StaffSalaryDetail.Select(s => s.Months));
            Assert.Equal("PF1", slips.AllDetails.Single().PFNo);
            // The slip without a session or months returns the latest gross, the 31000 saved for
            // May.
            Assert.Equal(31000m, decimal.Parse(Salary.GetsalaryslipRecord(new AllowancesBO { BranchId = branchId, StaffSalaryDetail = ids }).responseObject[0].StaffSalaryDetail.Single().GrossSalary));

            var sheet = Salary.ModelSalaryReport(new AllowancesBO { BranchId = branchId, MonthId = 5, SessionId = "2024-25" }).responseObject[0].StaffSalaryDetail.Single(s => s.StaffId == staffId);
            // The old DA and PF are the values before May was saved again: DA 5000, not 6000.
            Assert.Equal(5000m, decimal.Parse(sheet.OLDDA));
            Assert.Equal(1800, sheet.OldPF);

            var common = Salary.GetStaffSalaryReportCommon(new AllowancesBO { BranchId = branchId, MonthId = 5, EmployeeStatus = 1, StaffType = "" });
            // The common report returns its rows as a JSON string, parsed here; staff come back in
            // this order.
            Assert.Equal(new[] { "Asha Rao", "Dev Lal" }, JArray.Parse(common.responseObject[0].dtasstring).Select(r => (string)r["StaffName"]));
        }

        [Fact]
        public void TaxFormsComputePensionSlabsAndInvestments()
        {
            int noPf = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName) VALUES (@0, 'Dev Lal')", branchId);
            // Twelve months at 60000 gross, so the yearly gross is 720000; the second staff member
            // has no PF.
            SaveSheet("2024-25", Enumerable.Range(1, 12).ToArray(), Row(staffId, 40000, 10000, 1800, 1000, 60000), Row(noPf, 12000, 0, 0, 0, 12000));
            var staff = new List<StaffIdList> { new StaffIdList { StaffId = staffId } };

            StaffForm16Report form16 = Salary.GetForm16Record(new AllowancesBO { BranchId = branchId, SessionId = "2024-25", StaffIdList = staff }).responseObject[0].StaffForm16Report.Single();
            Assert.Equal(720000m, decimal.Parse(form16.Gross_Salary));
            // Balance is 720000 less 50000, 670000.
            Assert.Equal(670000m, decimal.Parse(form16.Balance));
            // The expected tax is the sum of two amounts, 12500 and 34000.
            Assert.Equal(12500m + 34000m, decimal.Parse(form16.Total_Payable_Tax));

            var form3A = Salary.GetForm3ARecord(new AllowancesBO { BranchId = branchId, Year1 = 2024, StaffIdList = staff.Append(new StaffIdList { StaffId = noPf }).ToList() }).responseObject[0];
            // Two staff members with twelve months each give 24 month rows.
            Assert.Equal(24, form3A.MonthWiseList.Count);
            Assert.Equal(1250m, decimal.Parse(form3A.MonthWiseList[0].PensionFund));
            // Per month the PF of 1800 less the pension fund of 1250 leaves 550, so the year
            // totals 550 x 12.
            Assert.Equal(550m * 12, decimal.Parse(form3A.StaffDetailList.Single(d => d.StaffId == staffId.ToString()).TotalEpfDifference));
            // Row 12 is the first month of the staff member with no PF, where both pension fund
            // and EPF difference are 0.
            Assert.Equal(new[] { 0m, 0m }, new[] { form3A.MonthWiseList[12].PensionFund, form3A.StaffDetailList.Single(d => d.StaffId == noPf.ToString()).TotalEpfDifference }.Select(decimal.Parse));
            // For 2023, a year with no sheet rows, both lists come back null.
            var noRows = Salary.GetForm3ARecord(new AllowancesBO { BranchId = branchId, Year1 = 2023, StaffIdList = staff }).responseObject[0];
            Assert.Null(noRows.MonthWiseList);
            Assert.Null(noRows.StaffDetailList);
            var form6A = Salary.GetForm6ARecord(new AllowancesBO { BranchId = branchId, Year1 = 2024 }).responseObject[0].MonthWiseList.Single(m => m.StaffId == noPf.ToString());
            Assert.Equal(new[] { 0m, 0m }, new[] { form6A.PensionFund, form6A.EpfDifference }.Select(decimal.Parse));

            Salary.SaveUpdateSection80C(new AllowancesBO
            {
                Action = "saveupdate", BranchId = branchId, StaffId = staffId, Year = "2024-25", CreatedBy = 1,
                DeclarationList = new List<DeclarationList> { new DeclarationList { Declaration1 = "50000", Declaration2 = "30000" } },
                ProofList = new List<ProofList> { new ProofList { Proof1 = "50000" } },
                UploadList = new List<UploadList> { new UploadList { UploadFile80C1 = "lic.pdf" } }
            });
            // The saved declaration and the name of the uploaded file are read back for the same
            // staff member and year.
            Section80C saved = Salary.GetSection80C(new AllowancesBO { BranchId = branchId, StaffId = staffId, Year = "2024-25" }).responseObject[0].Section80C.Single();
            Assert.Equal(new[] { "30000", "lic.pdf" }, new[] { saved.Declaration2, saved.UploadFile80C1 });

            // 12 x 1800 provident fund + 80000 declared; 720000 - 50000 - 101600 taxed by the slabs.
            MonthWiseList tax = Salary.GetTaxComputationRecord(new AllowancesBO { BranchId = branchId, StaffId = staffId }).responseObject[0].MonthWiseList.Single();
            // A staff id of -1 gives responseCode "0" on the next line, while this one expects
            // investment 101600, taxable salary 568400 and liability 26180.
            Assert.Equal(new[] { 101600m, 568400m, 26180m }, new[] { tax.TotalInvestment, tax.TotalSalary, tax.IncomeTaxLiability }.Select(decimal.Parse));
            Assert.Equal("0", Salary.GetTaxComputationRecord(new AllowancesBO { BranchId = branchId, StaffId = -1 }).responseCode);
        }

        [Fact]
        public void TaxDeclarationsAreSavedOnceAYearAndChanged()
        {
            // Saves HRA details for one staff member, with the year and monthly rent as arguments.
            Func<string, string, ResponseAllowancesBO> hra = (year, rent) => Salary.SaveUpdateGetHRAdetails(new AllowancesBO
            {
                Action = "saveupdate", BranchId = branchId, StaffId = staffId, Year = year, MonthlyRent = rent, OwnerPan = "PAN9", FromDate = "01-04-2024", CreatedBy = 1
            });
            // The second call for 2024-25 replaces the first, so the listing holds 9000 for that
            // year and 9500 for 2025-26.
            hra("2024-25", "8000");
            hra("2024-25", "9000");
            hra("2025-26", "9500");
            var listed = Salary.SaveUpdateGetHRAdetails(new AllowancesBO { Action = "get", BranchId = branchId, StaffId = staffId }).responseObject[0].HRAList;
            Assert.Equal(new[] { "9000", "9500" }, listed.Select(h => h.MonthlyRent));
            // The from date sent as 01-04-2024 comes back as 2024-04-01.
            Assert.Equal(new[] { "PAN9", "2024-04-01" }, new[] { listed[0].OwnerPan, listed[0].FromDate });

            // An 80E save for staff id -1 is refused.
            var refused = Salary.SaveUpdateSection80E(new AllowancesBO { Action = "saveupdate", BranchId = branchId, StaffId = -1, Year = "2024-25" });
            Assert.Equal("0", refused.responseCode);
            Salary.SaveUpdateChildrenLTA(new AllowancesBO { Action = "saveupdate", BranchId = branchId, StaffId = staffId, Year = "2024-25", NoOfSchool = 2 });
            // The saved number of schools is read back for the same year.
            Assert.Equal(2, Salary.SaveUpdateChildrenLTA(new AllowancesBO { Action = "get", BranchId = branchId, StaffId = staffId, Year = "2024-25" }).responseObject[0].ChildrenLTA.Single().NoOfSchool);
        }

        [Fact]
        public void ContractRenewalIsListedWithTheSalaryInWords()
        {
            // Saves a contract renewal from 01-04-2024 to the given end date at a salary of
            // 125050.
            Func<string, ResponseModelSalaryBO> renew = to => ModelSalary._getInstance.GetUpdateSaveContractRenewalAPI(new ModelSalaryBO
            {
                Action = "save", BranchId = branchId, StaffId = staffId, Session = "2024-25", Salary = "125050", Post = "PGT",
                FromDate = "01-04-2024", ToDate = to, ReportDate = "01-04-2024", CreatedBy = 1
            });
            Assert.Equal("1", renew("31-03-2025").responseCode);
            // An end date before the start date is refused.
            Assert.Equal("0", renew("01-01-2024").responseCode);

            StaffContractList listed = ModelSalary._getInstance.GetUpdateSaveContractRenewalAPI(new ModelSalaryBO { Action = "get", BranchId = branchId, StaffId = staffId, Session = "2024-25" })
                .responseObject[0].StaffContractList.Single();
            // 125050 is written in the lakh form, 1,25,050, as One Lakh Twenty Five Thousand
            // Fifty.
            Assert.Equal("One Lakh Twenty Five Thousand Fifty", listed.salaryinword);
            // FatherName comes from the staff row inserted in the constructor.
            Assert.Equal("Ravi Rao", listed.FatherName);
        }
    }
}
