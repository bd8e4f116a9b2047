/*
 * Integration tests that drive the super-admin business classes against a live database, each one
 * seeding rows through HostContext's Insert and Scalar helpers and then checking what the API
 * calls save, list and reject. Every test reaches an API class through its _getInstance member and
 * passes a BO whose Action string picks save, get, update, status change or a special query. The
 * constructor seeds a branch, class, section, staff member and student, and most tests filter by
 * that branch so each sees only its own rows. Responses are read through responseObject,
 * RecordCount, responseCode and responseMessage, and the tests expect "1" on success and "0" on a
 * rejected call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BusinessLayer.SuperAdmin.API;
using BusinessLayer.SuperAdmin.BO;
using Xunit;

namespace BusinessLayer.Tests
{
    public class SuperAdmin2Tests : HostContext
    {
        /// <summary>
        /// Ids of the rows seeded by the constructor. xUnit builds a new instance for each test, so
        /// every test gets its own branch and can assert exact counts with Single without seeing
        /// rows from other tests.
        /// </summary>
        private readonly int branchId, classId, sectionId, staffId, studentId;

        /// <summary>
        /// Seeds a chain of rows in dependency order: the class needs the branch id, the section
        /// needs the class id, and the student needs all three. The seeded student has app access
        /// on and DND off, which the strength and query tests rely on.
        /// </summary>
        public SuperAdmin2Tests()
        {
            branchId = Insert("INSERT INTO dbo.BranchMaster (BranchName) VALUES ('SA2 branch')");
            classId = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'V')", branchId);
            sectionId = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'A')", classId);
            staffId = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName) VALUES (@0, 'Asha Rao')", branchId);
            studentId = Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, HaveAppacces, IsDND) VALUES (@0, @1, @2, 'Ravi Kumar', 1, 0)", branchId, classId, sectionId);
        }

        /// <summary>
        /// Adds a bare menu row with a fixed URL and returns its id. The caller puts a test prefix
        /// in the name so later assertions can pick the menu out by name.
        /// </summary>
        private int Menu(string name) => Insert("INSERT INTO dbo.MenuMaster (MenuName, MenuUrl) VALUES (@0, '/m')", name);

        [Fact]
        public void TemplateSavedIsListedRenamedAndSwitchedOff()
        {
            // Walks one template through save, get, update and changestatus. The id comes from a
            // get, not from the save, and Single works because the fresh branch holds exactly this
            // one template.
            var t = TemplateMaster._getInstance;
            t.SaveUpdateGetTemplateMaster(new TemplateMasterBO { Action = "save", templateMasterList = new List<TemplateMasterList> { new TemplateMasterList { TemplateName = "Fee", BranchId = branchId, IsActive = "Active" } } });
            var id = t.SaveUpdateGetTemplateMaster(new TemplateMasterBO { Action = "get", templateMasterList = new List<TemplateMasterList> { new TemplateMasterList { BranchId = branchId } } })
                .responseObject[0].templateMasterList.Single().TemplateMasterId;
            t.SaveUpdateGetTemplateMaster(new TemplateMasterBO { Action = "update", templateMasterList = new List<TemplateMasterList> { new TemplateMasterList { TemplateMasterId = id, TemplateName = "Fee due", BranchId = branchId, IsActive = "Active" } } });
            // The status change sends only the id, the branch and the new state. The final get
            // expects the renamed name, the Inactive state and the branch name joined from
            // BranchMaster.
            t.SaveUpdateGetTemplateMaster(new TemplateMasterBO { Action = "changestatus", templateMasterList = new List<TemplateMasterList> { new TemplateMasterList { TemplateMasterId = id, BranchId = branchId, IsActive = "Inactive" } } });

            var row = t.SaveUpdateGetTemplateMaster(new TemplateMasterBO { Action = "get", templateMasterList = new List<TemplateMasterList> { new TemplateMasterList { BranchId = branchId } } }).responseObject[0].templateMasterList.Single();
            Assert.Equal(new[] { "Fee due", "Inactive", "SA2 branch" }, new[] { row.TemplateName, row.IsActive, row.BranchName });
        }

        [Fact]
        public void SchoolIsShownWithoutItsPasswordWhichAnUpdateWithoutOneKeeps()
        {
            // The school code takes branchId as a suffix, so each run saves a new code and the
            // Scalar lookup by code finds exactly one row.
            string code = "SA2" + branchId;
            // Wraps every school call in a one-item list, so the tests can write just the action
            // and the row.
            Func<string, SchoolMasterList, ResponseSchoolMasterBO> call = (action, school) =>
                SchoolMaster._getInstance.SaveUpdateGetSchool(new SchoolMasterBO { Action = action, schoolMasterList = new List<SchoolMasterList> { school } });
            call("save", new SchoolMasterList { CompanyCode = code, CompanyName = "Lake Trust", UserName = "lake", Password = "secret", IsActive = "Active", LoginStatus = "Active" });
            // The save response is not used. The id is read straight from the table, where the
            // CompanyCode sent on save is matched against the SchoolCode column.
            int id = Convert.ToInt32(Scalar("SELECT SchoolId FROM dbo.SchoolMaster WHERE SchoolCode = @0", code));
            // This update sends no Password. The test expects the stored value to stay as it was,
            // so leaving the password out is not the same as clearing it.
            call("update", new SchoolMasterList { CompanyMasterId = id, CompanyCode = code, CompanyName = "Lake School", UserName = "lake", IsActive = "Active", LoginStatus = "Active" });

            SchoolMasterList shown = call("getbyschoolid", new SchoolMasterList { CompanyMasterId = id }).responseObject[0].schoolMasterList.Single();
            // A tuple comparison: the shown row must have the new name and the user name, and its
            // Password must be null even though the table still holds one.
            Assert.Equal(("Lake School", "lake", null), (shown.CompanyName, shown.UserName, shown.Password));
            // Reads the password column directly to prove the update kept it. The value returned
            // by getbyschoolid cannot show this, because that call hides it.
            Assert.Equal("secret", Scalar("SELECT Password FROM dbo.SchoolMaster WHERE SchoolId = @0", id));
        }

        [Fact]
        public void SectionNameIsUsedOnceABranch()
        {
            var s = SectionMaster._getInstance;
            // Builds a section row for the test's branch with SchoolId 7. The same name goes into
            // SectionName and SectionCode, and one(null) is used below as a get filter with no
            // name.
            Func<string, SectionMasterList> one = name => new SectionMasterList { SectionName = name, SectionCode = name, BranchId = branchId, SchoolId = 7, IsActive = "Active" };
            var first = s.SaveUpdateGetSectionMaster(new SectionMasterBO { Action = "save", sectionMasterList = new List<SectionMasterList> { one("B") } });
            // A second save with the same name in the same branch. The test expects it to be
            // refused with a message and not saved a second time.
            var again = s.SaveUpdateGetSectionMaster(new SectionMasterBO { Action = "save", sectionMasterList = new List<SectionMasterList> { one("B") } });

            Assert.Equal("1", first.responseCode);
            Assert.Equal("Section already exists", again.responseMessage);
            // The get filtered by branch holds one section, so Single also proves the duplicate
            // was not stored, and SchoolId 7 proves the value is kept.
            Assert.Equal(7, s.SaveUpdateGetSectionMaster(new SectionMasterBO { Action = "get", sectionMasterList = new List<SectionMasterList> { one(null) } }).responseObject[0].sectionMasterList.Single().SchoolId);
        }

        [Fact]
        public void DashboardMenusOfAStaffMemberAreFlaggedAsAssigned()
        {
            // Two menus are made and then sent in reverse order, fees with OrderNo 2 first and
            // home with OrderNo 1 second.
            int home = Menu("SA2 home"), fees = Menu("SA2 fees");
            var saved = MenuAssignToStaff._getInstance.AddUpdateGetMenuAssignToStaff(new MenuAssignToStaffBO
            {
                Action = "save", BranchId = branchId, StaffId = staffId, CreatedBy = 1,
                DashBoardmenuList = new List<DashBoardmenuList> { new DashBoardmenuList { MenuId = fees, OrderNo = 2 }, new DashBoardmenuList { MenuId = home, OrderNo = 1 } }
            });
            // The "getall" listing takes StaffId as a string and returns menus with an IsAssigned
            // flag, which the test expects to be 1 for a menu just assigned.
            var all = StaffAssignedMenus._getInstance.GetStaffAssignedMenus(new StaffAssignedMenusBO { Action = "getall", BranchId = branchId, StaffId = staffId.ToString() });

            // The save response lists home before fees even though fees was sent first, so the
            // result follows OrderNo rather than the order of the input list.
            Assert.Equal(new[] { "SA2 home", "SA2 fees" }, saved.responseObject.Select(m => m.MenuName));
            Assert.Equal(1, all.responseObject.Single(m => m.MenuId == fees).IsAssigned);

            // A second staff member in the same branch is the target of the reassignment below.
            int other = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName) VALUES (@0, 'Mala Iyer')", branchId);
            // An "update" with the MenuAssignId of the fees row and the other staff id moves that
            // single assignment. The response lists the new owner's menus.
            var moved = MenuAssignToStaff._getInstance.AddUpdateGetMenuAssignToStaff(new MenuAssignToStaffBO { Action = "update",
                MenuAssignId = saved.responseObject.Single(m => m.MenuId == fees).MenuAssignId, BranchId = branchId, StaffId = other, CreatedBy = 1 });
            var kept = MenuAssignToStaff._getInstance.AddUpdateGetMenuAssignToStaff(new MenuAssignToStaffBO { Action = "get", BranchId = branchId, StaffId = staffId });
            Assert.Equal(new[] { "SA2 fees" }, moved.responseObject.Select(m => m.MenuName));
            // After the move, the first staff member keeps only home, so the update changed one
            // assignment row and left the other alone.
            Assert.Equal(new[] { "SA2 home" }, kept.responseObject.Select(m => m.MenuName));
        }

        [Fact]
        public void StaffListedForMenusMovesToAnotherBranch()
        {
            // A second branch is the target of the move; before the move the seeded staff member
            // must be listed for menu assignment in the original branch.
            int other = Insert("INSERT INTO dbo.BranchMaster (BranchName) VALUES ('SA2 other')");
            Assert.Contains(StaffListForMenuAssign._getInstance.AddUpdateGetStaffListForMenuAssign(new StaffListForMenuAssignBO { Action = "get", BranchId = branchId }).responseObject, s => s.StaffId == staffId);

            // StaffIdList is a comma-separated string. Its second id is not one the constructor
            // inserts, and RecordCount 1 shows that only the real staff row was moved.
            var moved = StaffPromoted._getInstance.AddStaffPromoted(new StaffPromotedBO { Action = "add", OldBranchId = branchId, NewBranchId = other, StaffIdList = staffId + ",999999" });
            // Lists the staff of the new branch; Single expects the moved member to be the only
            // one there.
            var listed = StaffPromoted._getInstance.AddUpdateGetStaffPromoted(new StaffPromotedBO { BranchId = other });

            Assert.Equal(1, moved.RecordCount);
            Assert.Equal(other, listed.responseObject.Single().BranchId);
            // A move whose old and new branch are the same is expected to be refused with "0".
            Assert.Equal("0", StaffPromoted._getInstance.AddStaffPromoted(new StaffPromotedBO { Action = "add", OldBranchId = other, NewBranchId = other, StaffIdList = staffId.ToString() }).responseCode);
        }

        [Fact]
        public void SliderImagesAreShownInTheirDatesAndClicksCounted()
        {
            // One slider is saved for the fresh branch, so the following Get with Single yields
            // its id.
            SliderMaster._getInstance.AddUpdateGetSliderMaster(new SliderMasterBO { Action = "Save", BranchId = branchId, SliderName = "Home", IsActive = 1 });
            int sliderId = SliderMaster._getInstance.AddUpdateGetSliderMaster(new SliderMasterBO { Action = "Get", BranchId = branchId }).responseObject.Single().SliderId;
            var images = SliderImagesMaster._getInstance;
            // Both dates use the yyyy-MM-dd format here. The first image runs only today and the
            // second ran only nine days ago.
            string today = DateTime.Today.ToString("yyyy-MM-dd"), past = DateTime.Today.AddDays(-9).ToString("yyyy-MM-dd");
            images.AddUpdateGetSliderImagesMaster(new SliderImagesMasterBO { Action = "Save", SliderId = sliderId, ImagePath = "now.png", FromDate = today, ToDate = today, IsActive = 1, CreatedBy = "1" });
            images.AddUpdateGetSliderImagesMaster(new SliderImagesMasterBO { Action = "Save", SliderId = sliderId, ImagePath = "old.png", FromDate = past, ToDate = past, IsActive = 1, CreatedBy = "1" });

            // "GetWithDate" is expected to return only images whose date range covers today, so
            // Single picks the today image and leaves out the past one.
            var shown = images.AddUpdateGetSliderImagesMaster(new SliderImagesMasterBO { Action = "GetWithDate", BranchId = branchId, SliderId = sliderId });
            int imageId = shown.responseObject.Single().ImageAssignmentId;
            // Two clicks with different CreatedBy values on the same image. The click report is
            // expected to return TotalClicks as the string "2".
            SliderImagesClick._getInstance.AddSliderImagesClick(new SliderImagesClickBO { Action = "save", SliderId = sliderId, ImageId = imageId, CreatedBy = "5" });
            SliderImagesClick._getInstance.AddSliderImagesClick(new SliderImagesClickBO { Action = "save", SliderId = sliderId, ImageId = imageId, CreatedBy = "6" });

            Assert.Equal("now.png", shown.responseObject.Single().ImagePath);
            // A plain "Get" is not date-filtered, so both saved images count and RecordCount is 2.
            Assert.Equal(2, images.AddUpdateGetSliderImagesMaster(new SliderImagesMasterBO { Action = "Get", BranchId = branchId, SliderId = sliderId }).RecordCount);
            Assert.Equal("2", SliderImagesClick._getInstance.GetSliderImagesClick(new SliderImagesClickBO { Action = "get", SliderId = sliderId }).responseObject.Single().TotalClicks);
        }

        [Fact]
        public void WishesMembersOfTodayCarryTheirCategoryFrameAndShares()
        {
            // The category save returns the saved row, so its id comes from the save response
            // itself.
            var cat = WishesCategoryMaster._getInstance.AddUpdateGetWishesCategoryMaster(new WishesCategoryMasterBO { Action = "save", BranchId = branchId, CategoryName = "Birthday", IsActive = 1 });
            int categoryId = cat.responseObject.Single().CategoryId;
            SchoolFrame._getInstance.AddUpdateGetSchoolFrame(new SchoolFrameBO { Action = "save", BranchId = branchId, CategoryId = categoryId, FrameImage = "cake.png", IsActive = 1 });
            var members = WishesMembers._getInstance;
            // Member dates are sent as dd-MM-yyyy. The first date is exactly ten years before
            // today, so its day and month match today; the second is 40 days back, so they do not.
            members.AddUpdateGetWishesMembers(new WishesMembersBO { Action = "save", BranchId = branchId, CategoryId = categoryId, MemberName = "Today", MemberDate = DateTime.Today.AddYears(-10).ToString("dd-MM-yyyy"), IsActive = 1 });
            members.AddUpdateGetWishesMembers(new WishesMembersBO { Action = "save", BranchId = branchId, CategoryId = categoryId, MemberName = "Other", MemberDate = DateTime.Today.AddDays(-40).ToString("dd-MM-yyyy"), IsActive = 1 });

            // "today" is expected to return just the member whose day and month match the current
            // day, with MemberStatus "Today" and the category name joined in.
            var today = members.AddUpdateGetWishesMembers(new WishesMembersBO { Action = "today", BranchId = branchId }).responseObject.Single();
            ShareWishesHistory._getInstance.AddUpdateGetShareWishesHistory(new ShareWishesHistoryBO { Action = "save", BranchId = branchId, MemberId = today.MemberId });
            // The category get carries the frame saved for it and TotalMember as a string. The
            // count includes both members, not only today's.
            var category = WishesCategoryMaster._getInstance.AddUpdateGetWishesCategoryMaster(new WishesCategoryMasterBO { Action = "get", BranchId = branchId }).responseObject.Single();

            Assert.Equal(new[] { "Today", "Today", "Birthday" }, new[] { today.MemberName, today.MemberStatus, today.CategoryName });
            Assert.Equal(new[] { "cake.png", "2" }, new[] { category.FrameImage, category.TotalMember });
            Assert.Equal("1", ShareWishesHistory._getInstance.AddUpdateGetShareWishesHistory(new ShareWishesHistoryBO { Action = "get", BranchId = branchId }).responseObject.Single().TotalCount);
            // Sharing for a member id that was never saved is expected to fail with "0".
            Assert.Equal("0", ShareWishesHistory._getInstance.AddUpdateGetShareWishesHistory(new ShareWishesHistoryBO { Action = "save", BranchId = branchId, MemberId = 999999 }).responseCode);
        }

        [Fact]
        public void PopUpIsShownUntilSeenAsOftenAsItReminds()
        {
            var p = PopUpMaster._getInstance;
            // The pop-up is saved with PopUpRemindCount 2. Later calls must repeat the same branch
            // and AppId for the get and count actions to find it.
            p.AddUpdateGetPopUpMaster_V2(new PopUpMasterBO { Action = "save", BranchId = branchId, AppId = 2, PopUpTitle = "Fees due", PopUpRemindCount = 2, IsActive = 1 });
            int id = p.AddUpdateGetPopUpMaster_V2(new PopUpMasterBO { Action = "get", BranchId = branchId, AppId = 2 }).responseObject.Single().PopUpId;

            // Two identical "count" calls for one login, AppAccessId 7. The test expects
            // RecordCount 1 from the first call and 0 from the second.
            var first = p.AddUpdateGetPopUpMaster_V2(new PopUpMasterBO { Action = "count", BranchId = branchId, AppId = 2, PopUpId = id, AppAccessId = 7 });
            var second = p.AddUpdateGetPopUpMaster_V2(new PopUpMasterBO { Action = "count", BranchId = branchId, AppId = 2, PopUpId = id, AppAccessId = 7 });

            Assert.Equal(1, first.RecordCount);
            Assert.Equal(0, second.RecordCount);
        }

        [Fact]
        public void QueryIsAskedRepliedAndLeavesTheUnrepliedList()
        {
            var q = QueryMaster._getInstance;
            // A saved query returns its own row, so the id comes from the save response.
            // AppAccessIdFrom and CreatedBy point to the same login.
            var asked = q.AddUpdateGetQueryMaster(new QueryMasterBO { Action = "save", BranchId = branchId, StudentId = studentId, Query = "Bus timing?", AppAccessIdFrom = 3, CreatedBy = "3" });
            int id = asked.responseObject.Single().QueryId;
            // A fresh query runs each time the Func is called, so the value reflects the state at
            // the moment of the call: 1 before the reply and 0 after it.
            Func<int> unreplied = () => q.AddUpdateGetQueryMasterNew(new QueryMasterBO { Action = "getunrepliedqueryfilter", BranchId = branchId }).RecordCount;
            Assert.Equal(1, unreplied());

            // The common reply puts the reply text in Query and applies it to every QueryId in
            // QueryList; here the list holds a single query.
            var replied = q.SaveCommonReplyOfQuery(new QueryMasterBO { Query = "8 am", CreatedBy = "1", QueryList = new List<QueryList> { new QueryList { QueryId = id } } });
            // The dashboard is filtered by class and is expected to join the reply with the
            // student's name and class name.
            var board = q.AddUpdateGetQueryMasterNew(new QueryMasterBO { Action = "getdashboard", BranchId = branchId, ClassId = classId }).responseObject.Single();

            Assert.Equal("1", replied.responseCode);
            Assert.Equal(new[] { "8 am", "Ravi Kumar", "V" }, new[] { board.Reply, board.StudentName, board.Class });
            Assert.Equal(0, unreplied());
            // A save with an empty query and no student is expected to be refused with "0".
            Assert.Equal("0", q.AddUpdateGetQueryMaster(new QueryMasterBO { Action = "save", BranchId = branchId, Query = "" }).responseCode);
        }

        [Fact]
        public void StudentStrengthCountsAppUsersOfEachSection()
        {
            // Adds a second student who has no app and has DND set. Together with the seeded
            // student, who has the app and no DND, each count can be told apart.
            Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, HaveAppacces, IsDND) VALUES (@0, @1, @2, 'No app', 0, 1)", branchId, classId, sectionId);
            var row = StudentStrength._getInstance.GetStudentStrength(new StudentStrengthBO { Action = "branch", BranchId = branchId }).responseObject[0].studentStrengthList.Single();
            // Counts come back as strings: 2 students in the section, 1 app user, and 1 SMS
            // receiver, which is the student without DND.
            Assert.Equal(new[] { "2", "1", "1" }, new[] { row.TotalStudent, row.AppUsedStrength, row.SMSReceivingStrength });
        }

        [Fact]
        public void StaffAttendanceOfTheMonthIsSummed()
        {
            // A fixed day in month 3 of the current year, with one present row on that day and one
            // absent row on the next day, so the Month = 3 report sums to one of each.
            var day = new DateTime(DateTime.Today.Year, 3, 4);
            Insert("INSERT INTO dbo.StaffAttendance (BranchId, StaffId, AttendanceDate, Present) VALUES (@0, @1, @2, 1)", branchId, staffId, day);
            Insert("INSERT INTO dbo.StaffAttendance (BranchId, StaffId, AttendanceDate, Absent) VALUES (@0, @1, @2, 1)", branchId, staffId, day.AddDays(1));
            var report = StaffAttendReport._getInstance.GetStaffAttendReport(new StaffAttendBO { BranchId = branchId, Month = 3 }).responseObject.Single().dtasstring;
            // dtasstring is JSON text. Removing ".0" lets the check pass whether the count is
            // written as 1 or 1.0.
            Assert.Contains("\"Present\":1", report.Replace(".0", ""));
            Assert.Contains("\"Absent\":1", report.Replace(".0", ""));
        }

        [Fact]
        public void SubCategoriesAreCountedOnTheirThoughtCategory()
        {
            var t = ThoughtCategory._getInstance;
            // The category name includes branchId because the "get" below is not filtered by
            // branch, and Single(c => c.CategoryName == name) needs a name that only this run
            // uses.
            string name = "Morning " + branchId;
            t.AddUpdateGetThoughtCategory(new ThoughtCategoryBO { Action = "save", CategoryName = name, AppAccessId = "1" });
            int categoryId = t.AddUpdateGetThoughtCategory(new ThoughtCategoryBO { Action = "get" }).responseObject.Single(c => c.CategoryName == name).CategoryId;
            // CategoryId is sent as a string here, while the thought category returns it as an
            // int. The save returns the new sub-category with its id.
            int sun = SubCategoryMaster._getInstance.AddUpdateGetSubCategoryMaster(new SubCategoryMasterBO { Action = "save", BranchId = branchId, CategoryId = categoryId.ToString(), SubCategoryName = "Sun" }).responseObject.Single().SubCategoryId;
            // Saving an image with a one-item file list returns a row that joins the file path
            // with the sub-category and category names.
            var image = SubCategoryMaster._getInstance.AddUpdateGetSubCategoryImage(new SubCategoryMasterBO { Action = "save", SubCategoryId = sun, IsActive = 1,
                filePathList = new List<FilePathList> { new FilePathList { FilePath = "sun.png", FileType = "Image" } } }).responseObject.Single();
            // The V1 get is called with an empty filePathList. The test expects it to return the
            // same image row, with CategoryId as a string.
            var listed = SubCategoryMaster._getInstance.AddUpdateGetSubCategoryImageV1(new SubCategoryMasterBO { Action = "get", SubCategoryId = sun, filePathList = new List<FilePathList>() }).responseObject.Single();

            Assert.Equal(new[] { "sun.png", "Sun", name }, new[] { image.FestivalImage, image.SubCategoryName, image.CategoryName });
            // Compared as object arrays, so each pair must match in runtime type as well as value.
            // categoryId is turned into a string to match listed.CategoryId.
            Assert.Equal(new object[] { image.Id, categoryId.ToString() }, new object[] { listed.Id, listed.CategoryId });
            // SubCategoryCount on the category counts the one sub-category just saved.
            Assert.Equal(1, t.AddUpdateGetThoughtCategory(new ThoughtCategoryBO { Action = "get" }).responseObject.Single(c => c.CategoryId == categoryId).SubCategoryCount);
            // A save that repeats the name is refused with a message, even without AppAccessId.
            Assert.Equal("Category already exists", t.AddUpdateGetThoughtCategory(new ThoughtCategoryBO { Action = "save", CategoryName = name }).responseMessage);
        }

        [Fact]
        public void InstructionsOfAMenuCarryTheirVideosAndState()
        {
            // The category and an active menu inside it are seeded directly, and InstructionsMenu
            // is expected to list that menu for the category.
            int category = Insert("INSERT INTO dbo.MenuCategory (CategoryName) VALUES ('SA2 help')");
            int menu = Insert("INSERT INTO dbo.MenuMaster (MenuName, MenuUrl, CategoryId, IsActive) VALUES ('SA2 fees', '/f', @0, 1)", category);
            Assert.Equal("SA2 fees", InstructionsMenu._getInstance.GetInstructionsMenu(new InstructionsMenuBO { Action = "get", CategoryId = category }).responseObject.Single().MenuName);

            var master = InstructionsMaster._getInstance;
            // A text instruction is saved and then switched to Inactive through
            // InstructionsMaster's changestatus.
            int plain = master.SaveUpdateGetInstructionsMaster(new InstructionsMasterBO { Action = "save", CategoryId = category, MenuId = menu, Instructions = "Pick a class", InstructionType = "Text", IsActive = "Active", CreatedBy = "1" }).responseObject.Single().InstructionsMasterId;
            master.SaveUpdateGetInstructionsMaster(new InstructionsMasterBO { Action = "changestatus", InstructionsMasterId = plain, IsActive = "Inactive" });
            var i = Instructions._getInstance;
            // A video instruction is saved through the Instructions API with one video. The
            // response holds the video list, so the video's Id can be taken from it.
            var saved = i.SaveUpdateGetInstructions(new InstructionsBO { Action = "save", CategoryId = category, MenuId = menu, Instructions = "Watch this", InstructionType = "Video", IsActive = "Active", CreatedBy = "1",
                VideoList = new List<VideoList> { new VideoList { VideoFilePath = "fees.mp4", Title = "Fees" } } }).responseObject.Single();
            // changevideostatus turns off a single video by its VideoId and leaves its instruction
            // active.
            i.SaveUpdateGetInstructions(new InstructionsBO { Action = "changevideostatus", VideoId = saved.VideoList.Single().Id, IsActive = "Inactive", CreatedBy = "1" });

            var listed = master.SaveUpdateGetInstructionsMaster(new InstructionsMasterBO { Action = "get", CategoryId = category, MenuId = menu }).responseObject;
            var video = i.SaveUpdateGetInstructions(new InstructionsBO { Action = "get", CategoryId = category, MenuId = menu }).responseObject.Single(x => x.InstructionsMasterId == saved.InstructionsMasterId).VideoList.Single();
            // The master get lists both instructions in save order, each with its own state and
            // the menu name joined. Only the video was turned off, so the second instruction is
            // still Active.
            Assert.Equal(new[] { "Pick a class:Inactive:SA2 fees", "Watch this:Active:SA2 fees" }, listed.Select(x => x.Instructions + ":" + x.IsActive + ":" + x.MenuName));
            // The video's IsActive is compared with the int 0, so the API is expected to return it
            // as a number, not as the "Active"/"Inactive" strings used for instructions.
            Assert.Equal(new object[] { "fees.mp4", 0 }, new object[] { video.VideoFilePath, video.IsActive });
        }

        [Fact]
        public void MenuMadeInANewCategoryIsListedWithItsNewIcon()
        {
            var categories = MenuMasterCategory._getInstance;
            // Builds a one-item category request. The name includes branchId so the unfiltered get
            // below can pick this row, and state gives the IsActive value for each call.
            Func<string, int, string, MenuMasterCategoryBO> cat = (action, id, state) => new MenuMasterCategoryBO { Action = action, menuMasterCategoryList = new List<MenuMasterCategoryList> { new MenuMasterCategoryList { MenuCategoryMasterId = id, MenuCategoryName = "SA2 money " + branchId, Icon = "m.png", IsActive = state } } };
            int category = categories.SaveUpdateGetMenuMasterCategory(cat("save", 0, "Active")).responseObject[0].menuMasterCategoryList.Single().MenuCategoryMasterId;
            categories.SaveUpdateGetMenuMasterCategory(cat("update", category, "Inactive"));
            var menus = ManageNewMenu._getInstance;
            // The new menu refers to the category by its id as a string. The "new" response
            // returns the created menu with its MenuID.
            int menu = menus.ManageNewMenuPage(new ManageNewMenuBO { Action = "new", MenuName = "Slips", URL = "/slips", CategoryId = category.ToString(), Priority = 2, MenuAppIcon = "a.png" }).responseObject[0].NewMenulist.Single().MenuID;
            // The update sends both MenuAppIcon and MenuAppIconNew. The later get expects
            // MenuAppIcon to come back as the new value, so MenuAppIconNew replaces the stored
            // icon.
            menus.ManageNewMenuPage(new ManageNewMenuBO { Action = "update", MenuID = menu, MenuName = "Fee slips", URL = "/slips", CategoryId = category.ToString(), Priority = 2, MenuAppIcon = "a.png", MenuAppIconNew = "b.png" });
            // The description row is keyed by a menu name that includes branchId, not by an id,
            // and GetGetMenuDescriptionList looks it up by that name.
            Insert("INSERT INTO dbo.tblMenuDescription (MenuName, Description) VALUES (@0, 'Prints slips')", "SA2 slips " + branchId);

            var listed = menus.ManageNewMenuPage(new ManageNewMenuBO { Action = "get", CategoryId = category.ToString() }).responseObject[0].NewMenulist.Single();
            Assert.Equal(new[] { "Fee slips", "b.png" }, new[] { listed.MenuName, listed.MenuAppIcon });
            // The earlier "update" with "Inactive" is expected to show up on the category in the
            // full list.
            Assert.Equal("Inactive", categories.SaveUpdateGetMenuMasterCategory(new MenuMasterCategoryBO { Action = "get" }).responseObject[0].menuMasterCategoryList.Single(c => c.MenuCategoryMasterId == category).IsActive);
            Assert.Equal("Prints slips", categories.GetGetMenuDescriptionList(new MenuMasterCategoryBO { MenuName = "SA2 slips " + branchId }).responseObject[0].menuDescription.Single().Description);
        }

        [Fact]
        public void AppAccessTypeOfOneStaffLoginIsChanged()
        {
            // The branch is seeded with a SchoolCode, which the logins listed below report as
            // CompanyCode.
            int branch = Insert("INSERT INTO dbo.BranchMaster (BranchName, SchoolCode) VALUES ('SA2 app', 'SC7')");
            // Two logins in the same branch and of the same type, told apart only by StaffId 5 and
            // 6.
            Insert("INSERT INTO dbo.AppAccess (AppAccessDisplayName, AppAccessTypeId, BrId, StaffId) VALUES ('Asha', 1, @0, 5), ('Ravi', 1, @0, 6)", branch);
            var a = ManageAppAccess._getInstance;
            // The update picks a login by branch and StaffId, given as a string. Only the login
            // with StaffId 5 is expected to change to type 3.
            Assert.Equal("1", a.ManageAppAccessType(new ManageAppAccessBO { Action = "update", BranchId = branch, StaffId = "5", AppAccessType = 3, UpdatedBy = 1 }).responseCode);
            var logins = a.ManageAppAccessType(new ManageAppAccessBO { Action = "get", BranchId = branch }).responseObject.Single().NewAppAccessList;
            // The expected list shows the updated login changed and the other still on type 1, so
            // the update matched a single staff id.
            Assert.Equal(new[] { "Asha:3:SC7", "Ravi:1:SC7" }, logins.Select(l => l.AppAccessDisplayName + ":" + l.AppAccessType + ":" + l.CompanyCode));
        }

        [Fact]
        public void ThoughtOfADayIsShownAndTheLatestStandsForLaterDays()
        {
            // A day far in the future, moved forward by branchId % 3000 days so each run uses its
            // own day. For example, branchId 4500 gives a day 1500 days after the base.
            var day = new DateTime(2040, 1, 1).AddDays(branchId % 3000);
            string image = "SA2 thought " + branchId;
            Insert("INSERT INTO dbo.ThoughtImage (ThoughtImage, ThoughtDateUser, ImgLanguage, IsActive) VALUES (@0, @1, 'Hindi', 1)", image, day);
            var t = NotificationThought._getInstance;
            // Builds a get for a given day, sent as dd-MM-yyyy with the branch id as a string.
            Func<DateTime, NotificationThoughtBO> on = d => new NotificationThoughtBO { Action = "get", ThoughtDate = d.ToString("dd-MM-yyyy"), BranchId = branchId.ToString() };

            Assert.Equal("Hindi", t.GetNotificationThoughtImage(on(day)).responseObject.Single(x => x.ThoughtImage == image).ImgLanguage);
            // On the day after the image's day, the first version returns nothing, so it only
            // shows images dated on the exact day.
            Assert.Equal(0, t.GetNotificationThoughtImage(on(day.AddDays(1))).RecordCount);
            // V2 still returns the image on the day after, so it falls back to an earlier image
            // when the requested day has none.
            Assert.Contains(t.GetNotificationThoughtImageV2(on(day.AddDays(1))).responseObject, x => x.ThoughtImage == image);
        }

        [Fact]
        public void ThoughtImageSavedIsShownToALoginWithNoProfile()
        {
            string image = "SA2 saying " + branchId;
            // A login with no profile row. Its id is sent as AppAccessId for getrandom.
            int login = Insert("INSERT INTO dbo.AppAccess (AppAccessDisplayName, AppAccessTypeId, BrId) VALUES ('Thinker', 1, @0)", branchId);
            var t = ThoughtImage._getInstance;
            // filePathList is a single string on this BO, and here it holds the image text that
            // the random list is searched for below.
            Assert.Equal("1", t.AddUpdateGetThoughtImage(new ThoughtImageBO { Action = "save", filePathList = image, FileType = "Image", CreatedBy = 1 }).responseCode);

            var shown = t.AddUpdateGetThoughtImage(new ThoughtImageBO { Action = "getrandom", AppAccessId = login.ToString() });
            // The saved image must be in the random list, and with no profile for this login its
            // ProfileId is expected to be 0.
            Assert.Equal(0, shown.responseObject.Single(x => x.ThoughtImage == image).ProfileId);
        }

        [Fact]
        public void ParentSeesBirthdayAndAnniversaryScreensOfTheDay()
        {
            // Categories and frames are seeded in the examptc schema, and each frame links to a
            // category by its id.
            int birthday = Insert("INSERT INTO examptc.WishesCategory (BranchId, CategoryName, IsActive) VALUES (@0, 'Birthday', 1)", branchId);
            int anniversary = Insert("INSERT INTO examptc.WishesCategory (BranchId, CategoryName, IsActive) VALUES (@0, 'Anniversary', 1)", branchId);
            Insert("INSERT INTO examptc.SchoolFrame (BranchId, CategoryId, FrameImage, IsActive) VALUES (@0, @1, 'cake.png', 1), (@0, @2, 'rings.png', 1)", branchId, birthday, anniversary);
            // Both students use branchId as their ParentId. The first has no anniversary, and its
            // birth day and month match the requested day. The second's anniversary has the same
            // day and month, while its birth date differs.
            Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, ParentId, DOB, AnniversaryDate) VALUES (@0, @1, @2, 'Mina', @0, '2015-03-04', NULL), (@0, @1, @2, 'Tara', @0, '2016-07-08', '2005-03-04')", branchId, classId, sectionId);
            // NotificationDate is dd-MM-yyyy in the current year. Parent and branch are both
            // branchId as a string, matching the ParentId seeded above.
            string day = "04-03-" + DateTime.Today.Year, parent = branchId.ToString(), branch = branchId.ToString();

            var born = ParentAppBirthdayNotificationScreen._getInstance.GetParentAppBirthdayNotificationScreenImage(new ParentAppBirthdayNotificationScreenBO { Action = "get", NotificationDate = day, BranchId = branch, ParentId = parent }).responseObject.Single();
            var wed = ParentAppAnniversaryNotificationScreen._getInstance.GetParentAppAnniversaryNotificationScreenImage(new ParentAppAnniversaryNotificationScreenBO { Action = "get", NotificationDate = day, BranchId = branch, ParentId = parent }).responseObject.Single();
            // The combined screen returns both wishes in one wishScreenList, each tagged with its
            // WishType.
            var both = ParentAppNotificationScreen._getInstance.GetParentAppNotificationScreenImage(new ParentAppNotificationScreenBO { Action = "get", NotificationDate = day, BranchId = branch, ParentId = parent }).responseObject.Single().wishScreenList;

            Assert.Equal(new[] { "Mina", "cake.png", "Tara", "rings.png" }, new[] { born.StudentName, born.BirthdayFrame, wed.StudentName, wed.AnniversaryFrame });
            Assert.Equal(new[] { "Mina:Birthday", "Tara:Anniversary" }, both.Select(w => w.StudentName + ":" + w.WishType));
        }

        [Fact]
        public void RemindersOfALoginAreListedAndUpcomingOnesFiltered()
        {
            var r = ReminderCategory._getInstance;
            // Reminders are saved with AppAccessId set to branchId. One is five days ahead and one
            // five days back, both as dd-MM-yyyy.
            r.AddUpdateThoughtsReminder(new ReminderCategoryBO { Action = "save", AppAccessId = branchId, CategoryId = 1, Date = DateTime.Today.AddDays(5).ToString("dd-MM-yyyy"), TimeChoosen = "09:00", Title = "Trip" });
            r.AddUpdateThoughtsReminder(new ReminderCategoryBO { Action = "save", AppAccessId = branchId, CategoryId = 1, Date = DateTime.Today.AddDays(-5).ToString("dd-MM-yyyy"), TimeChoosen = "09:00", Title = "Gone" });
            // "getupcoming" is expected to return only the future reminder, grouped under one
            // category.
            var upcoming = r.AddUpdateThoughtsReminder(new ReminderCategoryBO { Action = "getupcoming", AppAccessId = branchId }).responseObject.Single().ReminderDetailCategoryWiseBO.Single();
            // Deactivating the upcoming reminder by its Id leaves only the past one for the plain
            // "get" below.
            r.AddUpdateThoughtsReminder(new ReminderCategoryBO { Action = "deactivate", AppAccessId = branchId, Id = upcoming.Id });

            Assert.Equal("Trip", upcoming.Title);
            Assert.Equal("Gone", r.AddUpdateThoughtsReminder(new ReminderCategoryBO { Action = "get", AppAccessId = branchId }).responseObject.Single().ReminderDetailCategoryWiseBO.Single().Title);
            // A date that does not parse is refused with a message, and nothing is saved.
            Assert.Equal("A valid date is required", r.AddUpdateThoughtsReminder(new ReminderCategoryBO { Action = "save", AppAccessId = branchId, Date = "soon" }).responseMessage);
        }

        [Fact]
        public void SmsCredentialOfABranchIsSavedListedAndSwitchedOff()
        {
            var s = SMSCredentialSetting._getInstance;
            // IsActive follows the key: id 0 means a new Active row, and any other id sends
            // "Inactive". The changestatus call with the saved id therefore turns the credential
            // off.
            Func<string, int, SMSCredentialSettingBO> one = (action, key) => new SMSCredentialSettingBO { Action = action, createdBy = 1, sMSCredentialSettingList = new List<SMSCredentialSettingList> { new SMSCredentialSettingList { Id = key, tokenKey = "tok", senderId = "SCHOOL", userName = "sa2", Password = "pw", BranchId = branchId, IsActive = key == 0 ? "Active" : "Inactive" } } };
            // The get inside the save response lists all branches, so the row is picked by
            // BranchId.
            int id = s.SaveUpdateGetSMSSetting(one("save", 0)).responseObject[0].sMSCredentialSettingList.Single(c => c.BranchId == branchId).Id;
            s.SaveUpdateGetSMSSetting(one("changestatus", id));

            var row = s.SaveUpdateGetSMSSetting(new SMSCredentialSettingBO { Action = "get" }).responseObject[0].sMSCredentialSettingList.Single(c => c.BranchId == branchId);
            Assert.Equal(new[] { "SCHOOL", "Inactive", "SA2 branch" }, new[] { row.senderId, row.IsActive, row.BranchName });
            // A second save for a branch that already has a credential is refused, even though the
            // first one is now Inactive.
            Assert.Equal("SMS credential of this branch already exists", s.SaveUpdateGetSMSSetting(one("save", 0)).responseMessage);
        }

        [Fact]
        public void SharedThoughtsFramesAndCardsAreListedWithTheirProfile()
        {
            // The profile's AppAccessId is branchId, and the same value as a string is the login
            // id used for every share below.
            int profileId = Insert("INSERT INTO examptc.ProfileTable (BranchId, AppAccessId, Name) VALUES (@0, @0, 'Asha')", branchId);
            int thoughtId = Insert("INSERT INTO dbo.ThoughtImage (ThoughtImage) VALUES ('sun.png')");
            int categoryId = Insert("INSERT INTO dbo.ThoughtCategory (CategoryName) VALUES ('Thanks')");
            int frameId = Insert("INSERT INTO dbo.CategoryFrame (CategoryId, FrameImage) VALUES (@0, 'frame.png')", categoryId);
            // A frame is shared by the id of its branch assignment, not by the frame id itself.
            int assignId = Insert("INSERT INTO dbo.AssignCategoryFrame (FrameId, BranchId) VALUES (@0, @1)", frameId, branchId);
            int cardId = Insert("INSERT INTO greeting.CustomCard (BranchId, CustomCardName) VALUES (@0, 'Thanks')", branchId);
            int designId = Insert("INSERT INTO greeting.CustomCardImage (CustomCardId, BranchId, DesignImage) VALUES (@0, @1, 'card.png')", cardId, branchId);
            string login = branchId.ToString();

            ShareThoughtHistoy._getInstance.AddUpdateGetShareThoughtHistoy(new ShareThoughtHistoyBO { Action = "save", ThoughtId = thoughtId.ToString(), ProfileId = profileId.ToString(), AppAccessId = login, IsActive = 1 });
            var frame = ShareFrameImageHistory._getInstance;
            frame.AddUpdateGetShareFrameImageHistory(new ShareFrameImageHistoryBO { Action = "save", Id = assignId.ToString(), ProfileId = profileId.ToString(), AppAccessId = login });
            // A custom card share returns its row at once, including the design image and the
            // profile name.
            var card = ShareCustomCardDesignHistoy._getInstance.AddUpdateGetShareCustomCardDesignHistoy(new ShareCustomCardDesignHistoyBO { Action = "share", DesignId = designId, MergedImage = "merged.png", ProfileId = profileId, AppAccessId = branchId, ImageType = "png" }).responseObject.Single();
            var thought = ShareThoughtHistoy._getInstance.AddUpdateGetShareThoughtHistoy(new ShareThoughtHistoyBO { Action = "get", AppAccessId = login }).responseObject.Single();
            var shared = frame.AddUpdateGetShareFrameImageHistory(new ShareFrameImageHistoryBO { Action = "get", AppAccessId = login }).responseObject.Single();

            // Each history joins back to its source image: the thought image, the assigned frame's
            // image and the card design.
            Assert.Equal(new[] { "sun.png", "frame.png", "card.png" }, new[] { thought.ThoughtImage, shared.ImagePath, card.DesignImage });
            // All three histories resolve the profile seeded above to its name.
            Assert.Equal(new[] { "Asha", "Asha", "Asha" }, new[] { thought.Name, shared.Name, card.Name });
            // "remove" deletes the frame share by AssignFrameShareId, and afterwards the get for
            // that login is empty.
            frame.AddUpdateGetShareFrameImageHistory(new ShareFrameImageHistoryBO { Action = "remove", AssignFrameShareId = shared.AssignFrameShareId, AppAccessId = login });
            Assert.Equal(0, frame.AddUpdateGetShareFrameImageHistory(new ShareFrameImageHistoryBO { Action = "get", AppAccessId = login }).RecordCount);
        }

        [Fact]
        public void OfferImagesOfASliderAreListedAndTheirClicksCounted()
        {
            SliderMaster._getInstance.AddUpdateGetSliderMaster(new SliderMasterBO { Action = "Save", BranchId = branchId, SliderName = "Offers", IsActive = 1 });
            int sliderId = SliderMaster._getInstance.AddUpdateGetSliderMaster(new SliderMasterBO { Action = "Get", BranchId = branchId }).responseObject.Single().SliderId;
            var offers = SliderImageOffers._getInstance;
            // Offer dates are dd-MM-yyyy strings. The "get" below does not depend on today's date.
            offers.AddUpdateGetSliderImageOffers(new SliderImageOffersBO { Action = "save", SliderId = sliderId, ImagePath = "sale.png", Link = "/sale", FromDate = "01-04-2024", ToDate = "30-04-2024", IsActive = 1, CreatedBy = 1 });
            int offerId = offers.AddUpdateGetSliderImageOffers(new SliderImageOffersBO { Action = "get", SliderId = sliderId }).responseObject.Single().OfferImageId;
            // The update sends only the path and the link; the get expects both to change and the
            // slider name to be joined in.
            offers.AddUpdateGetSliderImageOffers(new SliderImageOffersBO { Action = "update", OfferImageId = offerId, SliderId = sliderId, ImagePath = "sale2.png", Link = "/sale2", CreatedBy = 1 });
            var clicks = SliderOfferImagesClick._getInstance;
            clicks.AddSliderOfferImagesClick(new SliderOfferImagesClickBO { Action = "save", SliderId = sliderId, OfferImageId = offerId, CreatedBy = "5" });
            clicks.AddSliderOfferImagesClick(new SliderOfferImagesClickBO { Action = "save", SliderId = sliderId, OfferImageId = offerId, CreatedBy = "6" });

            var offer = offers.AddUpdateGetSliderImageOffers(new SliderImageOffersBO { Action = "get", SliderId = sliderId }).responseObject.Single();
            Assert.Equal(new[] { "sale2.png", "/sale2", "Offers" }, new[] { offer.ImagePath, offer.Link, offer.SliderName });
            // Two clicks from different users on one offer are expected to total "2", returned as
            // a string.
            Assert.Equal("2", clicks.GetSliderOfferImagesClick(new SliderOfferImagesClickBO { Action = "get", SliderId = sliderId }).responseObject.Single().TotalClicks);
        }

        [Fact]
        public void StaffWithBirthdayOrAnniversaryTodayAreListed()
        {
            // Insert runs an UPDATE here and its result is ignored. The seeded staff member's
            // birth date becomes thirty years before today.
            Insert("UPDATE dbo.StaffMaster SET DOB = @0 WHERE StaffMasterId = @1", DateTime.Today.AddYears(-30), staffId);
            // A second staff member whose birth date is three days off today's day and month, but
            // whose anniversary falls exactly on today's day and month.
            Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName, DOB, AnniversaryDate) VALUES (@0, 'Mohan Das', @1, @2)", branchId, DateTime.Today.AddDays(-3).AddYears(-40), DateTime.Today.AddYears(-5));
            var today = StaffBirthday._getInstance.GetStaffBirthday(new StaffBirthdayBO { Action = "get", BranchId = branchId });

            Assert.Equal("Asha Rao", today.responseObject[0].StaffBirthdayList.Single().StaffName);
            Assert.Equal("Mohan Das", today.responseObject[0].StaffAnniversary.Single().StaffName);
            // RecordCount is 2, counting one entry on the birthday list and one on the anniversary
            // list.
            Assert.Equal(2, today.RecordCount);
        }

        [Fact]
        public void MenusHiddenFromAStudentAreListedAndRemoved()
        {
            var u = StudentUnassignMenu._getInstance;
            int menu = Menu("SA2 exams");
            // The save takes a list of student and menu pairs and hides one menu from the seeded
            // student; BranchId is a string here.
            var saved = u.SaveUnassignMenuStudentwise(new StudentUnassignMenuBO { BranchId = branchId.ToString(), CreatedBy = 1, MenuIdslist = new List<MenuIdsList> { new MenuIdsList { StudentId = studentId, MenuId = menu } } });
            // The listing joins the student's name, class, section and menu name, and its Id is
            // used for the delete.
            var row = u.GetUnassignMenuStudentwise(new StudentUnassignMenuBO { Action = "get", BranchId = branchId.ToString() }).responseObject.Single();
            u.GetUnassignMenuStudentwise(new StudentUnassignMenuBO { Action = "delete", Id = row.Id, BranchId = branchId.ToString(), CreatedBy = 1 });

            Assert.Equal("1", saved.responseCode);
            Assert.Equal(new[] { "Ravi Kumar", "V", "A", "SA2 exams" }, new[] { row.StudentName, row.Class, row.Section, row.Menu });
            // After the delete, the branch lists no hidden menus. This response names its count
            // recordCount, in lower case.
            Assert.Equal(0, u.GetUnassignMenuStudentwise(new StudentUnassignMenuBO { Action = "get", BranchId = branchId.ToString() }).recordCount);
        }
    }
}
