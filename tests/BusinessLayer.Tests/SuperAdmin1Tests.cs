/*
 * Integration tests drive the super-admin business layer against a live database through each API
 * class's `_getInstance` singleton. Each test seeds rows with raw SQL through `Insert`, then calls
 * an API method with a BO whose `Action` string picks the operation (save, update, get,
 * changestatus, delete and others). It then asserts on the reply's `responseCode`,
 * `responseMessage` and `responseObject`. The constructor seeds a school, branch, class, section,
 * student, staff member and app login, and most tests build on those ids. A random tag is appended
 * to codes, names and mobile numbers so that `Single` filters and uniqueness checks only see this
 * instance's rows. Steps inside a test are ordered: later calls use ids read back from earlier
 * replies, so one failed save stops the chain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BusinessLayer.CommonClass;
using BusinessLayer.SuperAdmin.BO;
using Xunit;
using SA = BusinessLayer.SuperAdmin.API;

namespace BusinessLayer.Tests
{
    public class SuperAdmin1Tests : HostContext
    {
        /// <summary>
        /// Ids of the rows seeded by the constructor. They are readonly and set once per instance,
        /// so each test works on its own school, branch and login and cannot see another test's
        /// branch-scoped rows.
        /// </summary>
        private readonly int schoolId, branchId, classId, sectionId, studentId, staffId, appAccessId;
        /// <summary>
        /// The first eight hex digits of a GUID in "N" format, which has 32 digits and no hyphens.
        /// Eight hex digits give 16^8, about 4.3 billion, values, so tagged names and codes from
        /// different runs almost never clash in tables that are not scoped by branch.
        /// </summary>
        private readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// The inserts run in foreign-key order. The branch needs `schoolId`, the class needs
        /// `branchId`, the section needs `classId`, and the student needs all three. Reordering
        /// them would pass ids that are still zero.
        /// </summary>
        public SuperAdmin1Tests()
        {
            schoolId = Insert("INSERT INTO dbo.SchoolMaster (SchoolName) VALUES ('Greenfield Trust')");
            branchId = Insert("INSERT INTO dbo.BranchMaster (BranchName, SchoolId, DisplayBranchName) VALUES ('SuperAdmin branch', @0, 'Greenfield North')", schoolId);
            classId = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'VI')", branchId);
            sectionId = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'A')", classId);
            studentId = Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, FatherName, MobileNo1) VALUES (@0, @1, @2, 'Riya Sen', 'Amit Sen', '9000000001')", branchId, classId, sectionId);
            // The staff mobile is "98" plus the eight-character tag, giving a ten-character number
            // that is unique to this instance. The app-setting test later finds the greeting app
            // user by this exact number.
            staffId = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName, MobileNo1) VALUES (@0, 'Neha Rao', @1)", branchId, "98" + tag);
            // The login row ties a user name to the seeded branch and staff member. Its id is
            // reused by the app-setting rename, the app promotion lookup, the festival image
            // profile and the greeting dashboard, which reaches the branch through it.
            appAccessId = Insert("INSERT INTO dbo.AppAccess (AppAccessDisplayName, UserName, Password, BrId, StaffId) VALUES ('Neha Rao', @0, 'pw', @1, @2)", "neha" + tag, branchId, staffId);
        }

        /// <summary>
        /// Inserts a thought category and returns its id. The name gets a space and the tag, so
        /// "Birthday" becomes "Birthday " plus the tag, and category-name asserts elsewhere compare
        /// against that full string.
        /// </summary>
        private int CategoryId(string name)
        {
            return Insert("INSERT INTO dbo.ThoughtCategory (CategoryName, CategoryLogo) VALUES (@0, 'logo.png')", name + " " + tag);
        }

        // ===== One test a job =====

        [Fact]
        public void FileCategorySavedIsListedUpdatedAndDeactivated()
        {
            // A save reply carries the category list rather than only the new row. The test
            // therefore picks its row out by the tagged code.
            var saved = SA.AddFileCategory._getInstance.SaveUpdateGetFileCategory(new AddFileCategoryBO
            {
                Action = "save", CreateBy = staffId,
                fileCategoryList = new List<FileCategoryList> { new FileCategoryList { CategoryName = "Marksheets", FileCategoryCode = "MS" + tag, IsActive = "Active" } }
            });
            var row = saved.responseObject[0].fileCategoryList.Single(f => f.FileCategoryCode == "MS" + tag);
            Assert.Equal("1", saved.responseCode);
            // The reply's `CreateOn` must equal the stored column after `Convert.ToString`. This
            // pins the API to returning the date in that default string form, not a custom format.
            Assert.Equal(new[] { "Active", Convert.ToString(Scalar("SELECT CreateOn FROM superadmin.FileCategory WHERE Id = @0", row.Id)) }, new[] { row.IsActive, row.CreateOn });

            // The update reply is discarded. The rename is checked through the later changestatus
            // reply, which also lists the categories.
            SA.AddFileCategory._getInstance.SaveUpdateGetFileCategory(new AddFileCategoryBO
            {
                Action = "update", fileCategoryList = new List<FileCategoryList> { new FileCategoryList { Id = row.Id, CategoryName = "Mark sheets", FileCategoryCode = "MS" + tag, IsActive = "Active" } }
            });
            // The changestatus request sends only `Id` and `IsActive`. If the renamed
            // `CategoryName` still reads back afterwards, a status change leaves the other columns
            // alone.
            var changed = SA.AddFileCategory._getInstance.SaveUpdateGetFileCategory(new AddFileCategoryBO
            {
                Action = "changestatus", fileCategoryList = new List<FileCategoryList> { new FileCategoryList { Id = row.Id, IsActive = "Inactive" } }
            });
            var after = changed.responseObject[0].fileCategoryList.Single(f => f.Id == row.Id);
            Assert.Equal("Mark sheets", after.CategoryName);
            Assert.Equal("Inactive", after.IsActive);
        }

        [Fact]
        public void FileCategoriesAssignedToABranchMoveOutOfTheUnassignedList()
        {
            // Two categories are seeded but only one is assigned. The other must then show up in
            // the unassigned list, and the assigned one must not.
            Insert("INSERT INTO superadmin.FileCategory (CategoryName, FileCategoryCode) VALUES ('Photos', @0)", "PH" + tag);
            Insert("INSERT INTO superadmin.FileCategory (CategoryName, FileCategoryCode) VALUES ('Letters', @0)", "LT" + tag);

            // The status is sent in lower case ("active"). The later unassign expects "Inactive"
            // back, so the reply shows the API's own status text rather than echoing the input.
            var saved = SA.FileCategoryBranchAssignment._getInstance.AssignUnAssignFileCategoryToBranch(new FileCategoryBranchAssignmentBO
            {
                Action = "save", BranchId = branchId, FileCategoryCode = "PH" + tag, IsActive = "active", CreatedBy = staffId
            });
            // The branch is new for this test, so exactly one assignment exists and `Single`
            // holds.
            var assigned = saved.responseObject[0].branchAssignFilecategory.Single();
            Assert.Equal("PH" + tag, assigned.FileCategoryCode);
            Assert.Contains(saved.responseObject[0].branchUnAssignFilecategory, f => f.FileCategoryCode == "LT" + tag);
            Assert.DoesNotContain(saved.responseObject[0].branchUnAssignFilecategory, f => f.FileCategoryCode == "PH" + tag);

            // Unassigning goes by the assignment's row id (sent as a string), not by the category
            // code used to assign it.
            var off = SA.FileCategoryBranchAssignment._getInstance.AssignUnAssignFileCategoryToBranch(new FileCategoryBranchAssignmentBO
            {
                Action = "assignunassign", BranchId = branchId, Id = assigned.Id.ToString(), IsActive = "inactive", CreatedBy = staffId
            });
            Assert.Equal("Inactive", off.responseObject[0].branchAssignFilecategory.Single().IsActive);
        }

        [Fact]
        public void AppAccessTypeSavedIsListedWithItsDashboardAndNamesStayUnique()
        {
            // The same request object is sent twice. The second send is an exact duplicate of the
            // tagged name.
            var request = new AppAccessTypeBO { Action = "save", appAccessTypeList = new List<AppAccessTypeList> { new AppAccessTypeList { AppAccess = "Warden" + tag, DashboardURL = "/warden" } } };
            var saved = SA.AppAccessType._getInstance.SaveUpdateGetAppaccessType(request);
            var row = saved.responseObject[0].appAccessTypeList.Single(t => t.AppAccess == "Warden" + tag);
            Assert.Equal("/warden", row.DashboardURL);

            // A second save with a name that already exists is refused with response code "0".
            Assert.Equal("0", SA.AppAccessType._getInstance.SaveUpdateGetAppaccessType(request).responseCode);

            // The update keeps the type id but changes both name and URL. The reply is therefore
            // searched by id, because the old name no longer matches.
            var updated = SA.AppAccessType._getInstance.SaveUpdateGetAppaccessType(new AppAccessTypeBO
            {
                Action = "update", appAccessTypeList = new List<AppAccessTypeList> { new AppAccessTypeList { AppAccessTypeId = row.AppAccessTypeId, AppAccess = "Hostel warden" + tag, DashboardURL = "/hostel" } }
            });
            Assert.Equal("/hostel", updated.responseObject[0].appAccessTypeList.Single(t => t.AppAccessTypeId == row.AppAccessTypeId).DashboardURL);
        }

        [Fact]
        public void AppSettingOfABranchIsListedVersionedPerBranchAndLoginsRenamed()
        {
            // Tagging the app name lets the lookups by name further down find only this test's
            // setting.
            string app = "Parent app " + tag;
            var saved = SA.AppSetting._getInstance.SaveUpdateGetAppSetting(new AppsettingBO
            {
                Action = "save", CreateBy = staffId,
                appSettingList = new List<AppSettingList> { new AppSettingList { AppName = app, AppVersion = "1.0", AppSenderId = "S1", AppSenderAuthKey = "K1", BranchId = branchId, schoolId = schoolId, IsActive = "Active" } }
            });
            // The assert needs the save reply to hold exactly one setting.
            var row = saved.responseObject[0].appSettingList.Single();
            Assert.Equal(app, row.AppName);
            // The setting is saved with `schoolId`, and the reply's `SchoolName` is the seeded
            // school's name, so the listing joins the setting to its school.
            Assert.Equal("Greenfield Trust", row.SchoolName);

            // The admin version is looked up by app name alone and must return the version from
            // the save.
            Assert.Equal("1.0", SA.AppSetting._getInstance.GetAdminAppVersion(new AppsettingBO { appSettingList = new List<AppSettingList> { new AppSettingList { AppName = app } } })
                .responseObject[0].appSettingList.Single().AppVersion);

            // `BranchIdList` names the branches that the per-branch update applies to, and
            // `appSettingList` picks the setting by `Id`. The new version is "2.0", with
            // `NormalUpdate` "0" and `DashboardUpdate` "1".
            var branchwise = SA.AppSetting._getInstance.UpdateAppSettingBranchwise(new AppsettingBO
            {
                Action = "update", BranchIdList = new List<BranchIdList> { new BranchIdList { BranchId = branchId } },
                appSettingList = new List<AppSettingList> { new AppSettingList { Id = row.Id, AppVersion = "2.0", NormalUpdate = "0", DashboardUpdate = "1" } }
            });
            Assert.Equal("1", branchwise.responseCode);
            // The per-branch lookup takes both app name and branch. It must return the three
            // values just written, in the order version, normal flag, dashboard flag.
            var version = SA.AppSetting._getInstance.GetAdminAppVersionBranchwise(new AppsettingBO { appSettingList = new List<AppSettingList> { new AppSettingList { AppName = app, BranchId = branchId } } })
                .responseObject[0].appSettingList.Single();
            Assert.Equal(new[] { "2.0", "0", "1" }, new[] { version.AppVersion, version.NormalUpdate, version.DashboardUpdate });
            // `AppId` is the setting's `Id` as a string. The test expects the branch just given
            // `DashboardUpdate` "1" to be the only urgent branch for that setting.
            var urgent = SA.BranchMaster._getInstance.GetAssignedAsUrgentBranchesforAppUpdate(new BranchMaster { Action = "GET", AppId = row.Id.ToString() });
            Assert.Equal(branchId, urgent.responseObject.Single().BranchId);

            // The new user name and school code are applied to the seeded login by its
            // `AppAccessId`.
            var renamed = SA.AppSetting._getInstance.UpdateUserNameandSchoolCode(new AppsettingBO
            {
                UserNameandSchoolCodeList = new List<UserNameandSchoolCodeList> { new UserNameandSchoolCodeList { AppAccessId = appAccessId, UserName = "rao" + tag, SchoolCode = "GF" + tag } }
            });
            Assert.Equal("1", renamed.responseCode);
            // The greeting app user is found by the staff mobile seeded in the constructor. Its
            // `CompanyCode` must be the new school code, and `AppAccessId` comes back as a string,
            // hence the `ToString` in the expected array.
            var user = SA.GreetingAppUser._getInstance.GetGreetingAppUserRecord(new GreetingAppUserBO { Action = "get", MobileNo = "98" + tag }).responseObject.Single();
            Assert.Equal(new[] { "Neha Rao", "GF" + tag, appAccessId.ToString() }, new[] { user.StaffName, user.CompanyCode, user.AppAccessId });
        }

        [Fact]
        public void BranchSavedIsListedBySchoolAndSessionThenUpdatedAndDeleted()
        {
            // A second school is inserted so that listing branches by `SchoolId` returns only the
            // branch created here, not the constructor's branch.
            int school = Insert("INSERT INTO dbo.SchoolMaster (SchoolName) VALUES ('Hill Trust')");
            // With `BranchId` left at its default the call creates a branch. The later call that
            // sets `BranchId` updates the same row instead. Dates go in as dd-MM-yyyy.
            var saved = SA.BranchMaster._getInstance.SaveUpdateBranch(new BranchMaster
            {
                SchoolId = school, BranchName = "Hill West", BranchCode = "HW" + tag, EmailId = "hw@example.org", ProjectStartdate = "01-04-2024",
                MobileAppStartDate = "15-04-2024", MobileAppStatus = true, PrincipalName = "K. Das"
            });
            Assert.Equal("1", saved.responseCode);
            var list = SA.BranchMaster._getInstance.GetDeleteBranchMasterList(new BranchMaster { Action = "GET", SchoolId = school });
            var branch = list.responseObject.Single();
            // `ProjectStartdate` must come back in the same dd-MM-yyyy text that was sent, so the
            // listing formats it back to that form.
            Assert.Equal(new[] { "Hill West", "hw@example.org", "01-04-2024", "K. Das" }, new[] { branch.BranchName, branch.EmailId, branch.ProjectStartdate, branch.PrincipalName });
            Assert.True(branch.MobileAppStatus);

            // A session row is added for the new branch, because both session-wise lookups below
            // depend on it.
            Insert("INSERT INTO dbo.SessionMaster (BranchId, SessionName) VALUES (@0, @1)", branch.BranchId, "S" + tag);
            // Action "session" lists the school's sessions, and Action "getbranch" lists the
            // school's branches that hold the named session.
            var sessions = SA.BranchMaster._getInstance.GETBranchListSessionWise(new BranchMaster { Action = "session", SchoolId = school });
            Assert.Equal("S" + tag, sessions.responseObject[0].SessionList.Single().Session);
            var bySession = SA.BranchMaster._getInstance.GETBranchListSessionWise(new BranchMaster { Action = "getbranch", SchoolId = school, Session = "S" + tag });
            Assert.Equal(branch.BranchId, bySession.responseObject[0].BranchList.Single().BranchId);
            // The all-branches lookup takes only the session name, with no school filter. `Single`
            // holds because the tagged session name exists nowhere else.
            Assert.Equal(branch.BranchId, SA.BranchMaster._getInstance.GETAllBranchListSessionWise(new BranchMaster { Session = "S" + tag }).responseObject.Single().BranchId);

            // Passing the existing `BranchId` makes this an update. `BranchCode` is resent
            // unchanged along with the new name.
            SA.BranchMaster._getInstance.SaveUpdateBranch(new BranchMaster { SchoolId = school, BranchId = branch.BranchId, BranchName = "Hill West Campus", BranchCode = "HW" + tag });
            Assert.Equal("Hill West Campus", SA.BranchMaster._getInstance.GetDeleteBranchMasterList(new BranchMaster { Action = "GET", SchoolId = school }).responseObject.Single().BranchName);
            // DELETE is a soft delete. The row stays in the list, and the reply shows it with
            // `IsActive` 0.
            var deleted = SA.BranchMaster._getInstance.GetDeleteBranchMasterList(new BranchMaster { Action = "DELETE", SchoolId = school, BranchId = branch.BranchId });
            Assert.Equal(0, deleted.responseObject.Single().IsActive);
        }

        [Fact]
        public void HomeworkOfAClassIsListedByDayAndBlocked()
        {
            // Two homeworks on consecutive days; only the first one's id is kept. The second
            // exists so the list by date has a row it must leave out.
            int hw = Insert("INSERT INTO ralvinex.Homework (BranchId, ClassId, SectionId, CreatedOn, Message) VALUES (@0, @1, @2, '2024-07-10 09:00', 'Read chapter 4')", branchId, classId, sectionId);
            Insert("INSERT INTO ralvinex.Homework (BranchId, ClassId, SectionId, CreatedOn, Message) VALUES (@0, @1, @2, '2024-07-11 09:00', 'Other day')", branchId, classId, sectionId);

            // The list call takes the date as dd-MM-yyyy and must return only the 10 July row. A
            // homework nobody has blocked reads "Unblock".
            var listed = SA.ChangeHomeworkStatus._getInstance.GetHomeworkListByClassId(new ChangeHomeworkStatusBO { ClassId = classId, HomeworkDate = "10-07-2024" });
            var row = listed.responseObject[0].homeworkList.Single();
            Assert.Equal(new[] { "Read chapter 4", "Unblock" }, new[] { row.HomeworkMessage, row.Status });

            // The block call sends the same day as yyyy-MM-dd, a different format from the list
            // call. The test expects both forms to select the 10 July homework.
            var blocked = SA.ChangeHomeworkStatus._getInstance.BlockOrUnblockHomeworkStatus(new ChangeHomeworkStatusBO
            {
                ClassId = classId, HomeworkDate = "2024-07-10", homeworkStatusList = new List<HomeworkStatusList> { new HomeworkStatusList { HomeworkId = hw, status = "Block" } }
            });
            Assert.Equal("Block", blocked.responseObject[0].homeworkList.Single().Status);
        }

        [Fact]
        public void CommonMastersAndTheirValuesAreSavedListedAndChanged()
        {
            // `Random.Next` excludes its upper bound, so the code falls in 100000 to 899999. The
            // code is an int, so the string tag cannot be used to keep it apart from other runs.
            int code = new Random().Next(100000, 900000);
            // The save reply is narrowed straight to this master by its code. Its `CommonMasterId`
            // is needed for the rename further down.
            var master = SA.CommonMaster._getInstance.SaveUpdateGetCommonMaster(new CommonMasterBO
            {
                Action = "save", commonMasterList = new List<CommonMasterList> { new CommonMasterList { CommonMasterCode = code, CommonMasterName = "Blood group", IsActive = "Active" } }
            }).responseObject[0].commonMasterList.Single(m => m.CommonMasterCode == code);

            // The value is saved under the master's code for the seeded branch. The reply joins in
            // the master's name and the branch's name.
            var value = SA.CommonMaster._getInstance.SaveUpdateGetCommonMasterValue(new CommonMasterBO
            {
                Action = "save", commonMasterValueList = new List<CommonMasterValueList> { new CommonMasterValueList { CommonMasterCode = code, CommonMasterValueName = "O+", CommonMasterValueCode = 1, PriorityNo = 2, BranchId = branchId, IsActive = "Active" } }
            }).responseObject[0].commonMasterValueList.Single();
            Assert.Equal(new[] { "Blood group", "SuperAdmin branch", "Active" }, new[] { value.CommonMasterName, value.BranchName, value.IsActive });

            // Changestatus is given the value id together with its master code and branch, and
            // must flip only the status.
            var changed = SA.CommonMaster._getInstance.SaveUpdateGetCommonMasterValue(new CommonMasterBO
            {
                Action = "changestatus", commonMasterValueList = new List<CommonMasterValueList> { new CommonMasterValueList { CommonMasterValueId = value.CommonMasterValueId, CommonMasterCode = code, BranchId = branchId, IsActive = "Inactive" } }
            });
            Assert.Equal("Inactive", changed.responseObject[0].commonMasterValueList.Single().IsActive);

            SA.CommonMaster._getInstance.SaveUpdateGetCommonMaster(new CommonMasterBO
            {
                Action = "update", commonMasterList = new List<CommonMasterList> { new CommonMasterList { CommonMasterId = master.CommonMasterId, CommonMasterCode = code, CommonMasterName = "Blood groups" } }
            });
            // Action "get" lists every master, so the renamed one is found by id.
            var listed = SA.CommonMaster._getInstance.SaveUpdateGetCommonMaster(new CommonMasterBO { Action = "get" });
            Assert.Equal("Blood groups", listed.responseObject[0].commonMasterList.Single(m => m.CommonMasterId == master.CommonMasterId).CommonMasterName);

            // The inventory master uses the fixed code 7 but is scoped to branch and school. The
            // `Single` asserts rely on the fresh branch holding only this test's inventory rows.
            var inventory = SA.CommonMaster._getInstance.SaveUpdateGetInventoryCommonMaster(new CommonMasterBO
            {
                Action = "save", BranchId = branchId, SchoolId = schoolId,
                commonMasterList = new List<CommonMasterList> { new CommonMasterList { CommonMasterCode = 7, CommonMasterName = "Unit", IsActive = "Active" } }
            });
            Assert.Equal("SuperAdmin branch", inventory.responseObject[0].commonMasterList.Single().BranchName);
            var unit = SA.CommonMaster._getInstance.SaveUpdateGetInventoryCommonMasterValue(new CommonMasterBO
            {
                Action = "save", commonMasterValueList = new List<CommonMasterValueList> { new CommonMasterValueList { CommonMasterCode = 7, CommonMasterValueName = "Box", CommonMasterValueCode = 3, BranchId = branchId, IsActive = "Active" } }
            });
            // The value saved under code 7 must come back with the inventory master's name "Unit"
            // joined in.
            Assert.Equal(new[] { "Box", "Unit" }, new[] { unit.responseObject[0].commonMasterValueList.Single().CommonMasterValueName, unit.responseObject[0].commonMasterValueList.Single().CommonMasterName });
        }

        [Fact]
        public void CompulsoryFieldsOfATypeAreAssignedToABranchAndMarkedRequired()
        {
            string type = "Wish" + tag;
            // Two compulsory fields share a tagged column type, so the get by type must count
            // exactly these two.
            int name = Insert("INSERT INTO greeting.CompulsoryField (CompulsoryColumnName, ColumnType) VALUES ('Name', @0)", type);
            int photo = Insert("INSERT INTO greeting.CompulsoryField (CompulsoryColumnName, ColumnType) VALUES ('Photo', @0)", type);
            Assert.Equal(2, SA.CompulsoryField._getInstance.GetCompulsoryField(new CompulsoryFieldBO { Action = "get", ColumnType = type }).responseObject.Count);

            // `Ids` is a comma-separated list of field ids. `Assert.Equal` on sequences checks
            // order, so the reply must list Name before Photo.
            var assigned = SA.AssignCompulsoryField._getInstance.AddUpateGetAssignCompulsoryField(new AssignCompulsoryFieldBO
            {
                Action = "save", BranchId = branchId, SchoolId = schoolId, ColumnType = type, Ids = name + "," + photo, CreatedBy = "1"
            });
            Assert.Equal(new[] { "Name", "Photo" }, assigned.responseObject.Select(a => a.CompulsoryColumnName));
            Assert.Equal("Greenfield Trust", assigned.responseObject[0].CompanyName);

            // Only Photo is marked required. The reply still lists both assigned fields, with "0"
            // for Name and "1" for Photo, in the same order.
            var required = SA.AssignRequiredCompulsoryField._getInstance.AddUpateGetAssignRequiredCompulsoryField(new AssignRequiredCompulsoryFieldBO
            {
                Action = "save", BranchId = branchId, SchoolId = schoolId, ColumnType = type, CreatedBy = "1",
                CompulsoryList = new List<CompulsoryList> { new CompulsoryList { Id = photo, IsRequired = "1" } }
            });
            Assert.Equal(new[] { "0", "1" }, required.responseObject.Select(a => a.IsRequired));

            // Updating with only the Photo id leaves a single assigned field. An update replaces
            // the branch's assignment list rather than adding to it.
            var narrowed = SA.AssignCompulsoryField._getInstance.AddUpateGetAssignCompulsoryField(new AssignCompulsoryFieldBO
            {
                Action = "update", BranchId = branchId, ColumnType = type, Ids = photo.ToString(), CreatedBy = "1"
            });
            Assert.Equal(photo, narrowed.responseObject.Single().Id);
        }

        [Fact]
        public void ModuleCreatedIsListedUpdatedAndDeactivated()
        {
            // Action "new" creates the module. The reply lists modules, so it is narrowed by the
            // tagged name.
            var created = SA.CreateNewModule._getInstance.AddUpdateDeactivateNewModule(new CreateNewModuleBO { Action = "new", MenuCategoryName = "Library" + tag, BranchId = branchId, Icon = "book", Priority = 3 });
            var module = created.responseObject[0].NewModulelist.Single(m => m.MenuCategoryName == "Library" + tag);
            Assert.Equal(new[] { branchId, 3 }, new[] { module.BranchId, module.Priority });

            SA.CreateNewModule._getInstance.AddUpdateDeactivateNewModule(new CreateNewModuleBO { Action = "update", MenuCategoryMasterId = module.MenuCategoryMasterId, MenuCategoryName = "Library" + tag, BranchId = branchId, Icon = "books", Priority = 1 });
            // A get with `MenuCategoryMasterId` returns just that module, showing the updated
            // icon.
            var one = SA.CreateNewModule._getInstance.AddUpdateDeactivateNewModule(new CreateNewModuleBO { Action = "get", MenuCategoryMasterId = module.MenuCategoryMasterId });
            Assert.Equal("books", one.responseObject[0].NewModulelist.Single().Icon);

            // After deactivation a get by the same id yields a null `responseObject`, not an empty
            // list. The trending-category deactivate further down returns an empty list instead.
            var off = SA.CreateNewModule._getInstance.AddUpdateDeactivateNewModule(new CreateNewModuleBO { Action = "deactivate", MenuCategoryMasterId = module.MenuCategoryMasterId });
            Assert.Equal("1", off.responseCode);
            Assert.Null(SA.CreateNewModule._getInstance.AddUpdateDeactivateNewModule(new CreateNewModuleBO { Action = "get", MenuCategoryMasterId = module.MenuCategoryMasterId }).responseObject);
        }

        [Fact]
        public void DashboardMenusAreTheActiveTopMenusInOrder()
        {
            // The top menu is given priority 2 and the other menu is not a top menu. The dashboard
            // must report the top menu's `OrderNo` as 2 and leave the other one out.
            int top = Insert("INSERT INTO dbo.MenuMaster (MenuName, MenuUrl, IsTopMenu, Priority) VALUES (@0, '/fees', 1, 2)", "Fees" + tag);
            int other = Insert("INSERT INTO dbo.MenuMaster (MenuName, MenuUrl, IsTopMenu, Priority) VALUES (@0, '/misc', 0, 1)", "Misc" + tag);
            var menus = SA.DashBoardMenu._getInstance.AddUpdateGetDashBoardMenu(new DashBoardMenuBO { Action = "get" }).responseObject;
            Assert.Equal(2, menus.Single(m => m.MenuId == top).OrderNo);
            Assert.DoesNotContain(menus, m => m.MenuId == other);
        }

        [Fact]
        public void AppPromotionOfABranchCarriesTheUsersLogin()
        {
            Insert("INSERT INTO dbo.BranchMaster (BranchName) VALUES ('Other')");
            // The promotion row belongs to the seeded school and branch. The get adds the login's
            // user name and display name, found through `AppAccessId`.
            Insert("INSERT INTO examptc.AppPromote (SchoolId, BranchId, Title, Message, ToApp, AppId) VALUES (@0, @1, 'New app', 'Move now', 'Greeting', 'com.g')", schoolId, branchId);
            var promoted = SA.AppPromote._getInstance.GetAppPromoteStatusBySchool(new AppPromoteBO { Action = "get", SchoolId = schoolId, BranchId = branchId, AppAccessId = appAccessId });
            var row = promoted.responseObject[0].AppPromoteList.Single();
            Assert.Equal(new[] { "New app", "neha" + tag, "Neha Rao" }, new[] { row.Title, row.UserName, row.Name });
        }

        [Fact]
        public void AdvertisementIsSavedClickedAssignedToSchoolsAndDeleted()
        {
            // For advertisements `AppAccessId` is a string key, tagged here, not the seeded login
            // id. Every ad call below passes the same key to stay within this test's rows.
            string app = "A" + tag;
            var ad = SA.AdvertisementMaster._getInstance.AddUpdateGetAdvertisementMaster(new AdvertisementMasterBO { Action = "save", AppAccessId = app, AdvImage = "ad.png", AdvWebUrl = "http://ad", CreatedBy = 1, IsActive = 1 }).responseObject.Single();
            // The update changes only the image. The get that follows must show the new image.
            SA.AdvertisementMaster._getInstance.AddUpdateGetAdvertisementMaster(new AdvertisementMasterBO { Action = "update", AdvId = ad.AdvId, AppAccessId = app, AdvImage = "ad2.png", IsActive = 1, UpdatedBy = "2" });
            Assert.Equal("ad2.png", SA.AdvertisementMaster._getInstance.AddUpdateGetAdvertisementMaster(new AdvertisementMasterBO { Action = "get", AppAccessId = app }).responseObject.Single().AdvImage);

            // Ids go in as strings here. The click listing by key and branch returns the ad's
            // current image.
            SA.AdvClick._getInstance.AddUpdateGetAdvClick(new AdvClickBO { Action = "save", AdvId = ad.AdvId.ToString(), AppAccessId = app, BranchId = branchId.ToString(), IsActive = 1, CreatedBy = 1 });
            var clicks = SA.AdvClick._getInstance.AddUpdateGetAdvClick(new AdvClickBO { Action = "get", AppAccessId = app, BranchId = branchId.ToString() });
            Assert.Equal("ad2.png", clicks.responseObject.Single().AdvImage);

            // `SchoolIds` is a string of school ids, with one id here. The reply carries the
            // school's name as `CompanyName`.
            var assigned = SA.AdvertisementAssign._getInstance.AddUpdateGetAdvertisementAssign(new AdvertisementAssignBO { Action = "save", AdvId = ad.AdvId.ToString(), SchoolIds = schoolId.ToString(), IsActive = "1", CreatedBy = 1 });
            Assert.Equal("Greenfield Trust", assigned.responseObject.Single().CompanyName);
            // Action "getassigned" lists schools with an `IsAssigned` flag, and the seeded school
            // must read 1.
            var schools = SA.AdvertisementAssign._getInstance.AddUpdateSchoolAssign(new AdvertisementAssignBO { Action = "getassigned", AdvId = ad.AdvId.ToString() });
            Assert.Equal(1, schools.responseObject[0].schoolMasterList.Single(s => s.CompanyMasterId == schoolId).IsAssigned);

            // Delete takes ids as a string in `IdList`. Once the ad is gone, the get returns a
            // null `responseObject`.
            SA.AdvertisementMaster._getInstance.AddUpdateGetAdvertisementMaster(new AdvertisementMasterBO { Action = "delete", AppAccessId = app, IdList = ad.AdvId.ToString() });
            Assert.Null(SA.AdvertisementMaster._getInstance.AddUpdateGetAdvertisementMaster(new AdvertisementMasterBO { Action = "get", AppAccessId = app }).responseObject);
        }

        [Fact]
        public void FestivalWithImagesIsListedWithTheUsersProfile()
        {
            // A profile for the seeded login, so festival image replies can carry its name and
            // designation.
            Insert("INSERT INTO examptc.ProfileTable (BranchId, AppAccessId, Name, Designation) VALUES (@0, @1, 'Neha Rao', 'Teacher')", branchId, appAccessId);
            // The date is five days from today, as dd-MM-yyyy. The get must return it in that same
            // form.
            string date = DateTime.Today.AddDays(5).ToString("dd-MM-yyyy");
            SA.Festival._getInstance.AddUpdateGetFestival(new FestivalBO { Action = "save", FestivalName = "Diwali " + tag, FestivalDate = date, IsActive = 1, CreatedBy = 1 });
            var festival = SA.Festival._getInstance.AddUpdateGetFestival(new FestivalBO { Action = "get" }).responseObject.Single(f => f.FestivalName == "Diwali " + tag);
            Assert.Equal(date, festival.FestivalDate);

            // `filePathList` is split on commas into one image row per file, returned in the order
            // given.
            var images = SA.FestivalImage._getInstance.AddUpdateGetFestivalImage(new FestivalImageBO
            {
                Action = "save", FestivalId = festival.FestivalId, filePathList = "d1.png,d2.png", FileType = "image", ImgLanguage = "Hindi", IsActive = 1, CreatedBy = 1, AppAccessId = appAccessId.ToString()
            }).responseObject;
            Assert.Equal(new[] { "d1.png", "d2.png" }, images.Select(i => i.FestivalImage));
            Assert.Equal("Teacher", images[0].Designation);

            // Deactivating by `IdList` hides the first image. A festival get with the login's
            // `AppAccessId` then lists only the second one, carrying the profile name.
            SA.FestivalImage._getInstance.AddUpdateGetFestivalImage(new FestivalImageBO { Action = "deactive", FestivalId = festival.FestivalId, IdList = images[0].Id.ToString() });
            var listed = SA.Festival._getInstance.AddUpdateGetFestival(new FestivalBO { Action = "get", FestivalId = festival.FestivalId, AppAccessId = appAccessId.ToString() }).responseObject.Single();
            Assert.Equal("Neha Rao", listed.FestivalImagesList.Single().Name);
            Assert.Equal("d2.png", listed.FestivalImagesList.Single().FestivalImage);
        }

        [Fact]
        public void FramesOfACategoryAreSavedListedAsCustomAndRemoved()
        {
            int category = CategoryId("Birthday");
            // The list "f1.png, f2.png" has a space after the comma, yet the reply expects
            // "f2.png" with no leading space. The file names are trimmed after the split.
            var saved = SA.FrameMaster._getInstance.AddUpdateGetFrameMaster(new FrameMasterBO { Action = "save", CategoryId = category, FrameImages = "f1.png, f2.png", ImageSpace = "top", IsActive = "1", CreatedBy = "9" });
            Assert.Equal(new[] { "f1.png", "f2.png" }, saved.responseObject.Select(f => f.FrameImage));
            // Frames saved with `CreatedBy` "9" are counted back by the custom-frame get for the
            // same category and creator.
            Assert.Equal(2, SA.FrameMaster._getInstance.AddUpdateGetFrameMaster(new FrameMasterBO { Action = "getcustomframe", CategoryId = category, CreatedBy = "9" }).responseObject.Count);

            // The custom frame is tagged through `UploadType`, so the custom image lookup by that
            // type finds only it and reports its category's full tagged name.
            SA.CustomFrameMaster._getInstance.AddUpdateGetCustomFrameMaster(new CustomFrameMasterBO { Action = "custom", CategoryId = category, FrameImages = "c1.png", UploadType = "U" + tag, IsActive = "1", CreatedBy = "9" });
            var custom = SA.CustomImageMaster._getInstance.GetCustomImage(new CustomImageMasterBO { Action = "customframe", UploadType = "U" + tag, IsActive = 1 }).responseObject.Single();
            Assert.Equal("Birthday " + tag, custom.CategoryName);

            // Removing the first frame leaves f2 and then the custom frame. Frames saved through
            // the custom-frame API also appear in the category's frame list, after the regular
            // ones.
            SA.FrameMaster._getInstance.AddUpdateGetFrameMaster(new FrameMasterBO { Action = "remove", FrameId = saved.responseObject[0].FrameId, CategoryId = category });
            var left = SA.FrameMaster._getInstance.AddUpdateGetFrameMaster(new FrameMasterBO { Action = "get", CategoryId = category }).responseObject;
            Assert.Equal(new[] { "f2.png", "c1.png" }, left.Select(f => f.FrameImage));
        }

        [Fact]
        public void FrameAssignedToABranchKeepsTheImagesFramedWithIt()
        {
            int category = CategoryId("Thanks");
            // The frame is inserted directly so that only assigning is exercised.
            int frame = Insert("INSERT INTO dbo.CategoryFrame (CategoryId, FrameImage) VALUES (@0, 'fr.png')", category);
            // Both `CategoryId` and `ThanksCategoryId` point at the same category, so both name
            // fields resolve to "Thanks " plus the tag.
            var assigned = SA.AssignFrameMaster._getInstance.AddUpdateGetAssignFrameMaster(new AssignFrameMasterBO
            {
                Action = "save", FrameId = frame, SchoolId = schoolId.ToString(), BranchId = branchId.ToString(), Title = "Annual day", CategoryId = category.ToString(), ThanksCategoryId = category.ToString(), IsActive = "1", CreatedBy = "1"
            }).responseObject.Single();
            Assert.Equal(new[] { "Thanks " + tag, "Thanks " + tag, "Greenfield Trust" }, new[] { assigned.CategoryName, assigned.ThanksCategoryName, assigned.CompanyName });

            // The framed image is recorded against the assignment. The history get by branch,
            // creator 5 and category returns the assignment's title with the stored image path.
            SA.FramedImageHistory._getInstance.AddUpdateGetFramedImageHistory(new FramedImageHistoryBO { Action = "save", AssignFrameId = assigned.AssignFrameId, ImagePath = "me.png", IsActive = 1, CreatedBy = 5, SchoolId = schoolId, BranchId = branchId });
            var history = SA.FramedImageHistory._getInstance.AddUpdateGetFramedImageHistory(new FramedImageHistoryBO { Action = "get", BranchId = branchId, CreatedBy = 5, CategoryId = category }).responseObject.Single();
            Assert.Equal(new[] { "Annual day", "me.png" }, new[] { history.Title, history.ImagePath });

            // Hiding the only history row with `IsActive` 0 leaves the reply's list null.
            var hidden = SA.FramedImageHistory._getInstance.AddUpdateGetFramedImageHistory(new FramedImageHistoryBO { Action = "changestatus", Id = history.Id, BranchId = branchId, IsActive = 0 });
            Assert.Null(hidden.responseObject);
            Assert.Equal("1", SA.AssignFrameMaster._getInstance.AddUpdateGetAssignFrameMaster(new AssignFrameMasterBO { Action = "remove", AssignFrameId = assigned.AssignFrameId }).responseCode);
        }

        [Fact]
        public void TrendingCategoriesOfABranchComeWithTheirImages()
        {
            // Two categories; only the first one gets an image, which the assignment reply must
            // attach to it.
            int first = CategoryId("Morning"), second = CategoryId("Night");
            Insert("INSERT INTO dbo.FestivalImage (CategoryId, FestivalImage) VALUES (@0, 'sun.png')", first);
            // The list is given out of order, with the second category at `OrderNo` 2 before the
            // first at 1. The reply must come back sorted by `OrderNo`, first category first.
            var saved = SA.AssignThoughtCategory._getInstance.AddUpdateGetAssignThoughtCategory(new AssignThoughtCategoryBO
            {
                Action = "save", BranchId = branchId.ToString(), CreatedBy = "1",
                ThoughtCategoryList = new List<ThoughtCategoryList> { new ThoughtCategoryList { CategoryId = second, OrderNo = 2 }, new ThoughtCategoryList { CategoryId = first, OrderNo = 1 } }
            }).responseObject;
            // `CategoryId` comes back as a string, so it is parsed before comparing with the int
            // ids.
            Assert.Equal(new[] { first, second }, saved.Select(c => int.Parse(c.CategoryId)));
            Assert.Equal("sun.png", saved[0].FestivalImagesList.Single().FestivalImage);

            var dashboard = SA.AssignThoughtCategory._getInstance.AddUpdateGetAssignTrendingThoughtCategory(new AssignThoughtCategoryBO
            {
                Action = "save", BranchId = branchId.ToString(), IsShow = "1", CreatedBy = "1", ThoughtCategoryList = new List<ThoughtCategoryList> { new ThoughtCategoryList { CategoryId = first, OrderNo = 1 } }
            }).responseObject.Single();
            // Deactivating the single trending assignment returns code "1" and an empty, non-null
            // list.
            var off = SA.AssignThoughtCategory._getInstance.AddUpdateGetAssignTrendingThoughtCategory(new AssignThoughtCategoryBO { Action = "deactivate", BranchId = branchId.ToString(), AssignTrendingCategoryId = dashboard.AssignTrendingCategoryId });
            Assert.Equal("1", off.responseCode);
            Assert.Empty(off.responseObject);
        }

        [Fact]
        public void CustomCardWithDesignsMakesCondolenceCards()
        {
            // The save reply lists cards, so the new card is picked by its tagged name.
            var card = SA.GreetingsCustomCard._getInstance.AddUpdateGetGreetingsCustomCard(new GreetingsCustomCardBO { Action = "save", CustomCardName = "Condolence " + tag, CustomCardImage = "c.png", BranchId = branchId, IsActive = 1, CreatedBy = "1" })
                .responseObject.Single(c => c.CustomCardName == "Condolence " + tag);
            // `DesignImages` is split on commas into one design per file, in order, all with the
            // given language.
            var designs = SA.CustomCardImage._getInstance.AddUpdateGetCustomCardImage(new CustomCardImageBO { Action = "save", CustomCardId = card.CustomCardId, DesignImages = "d1.png,d2.png", CardDesignLanguge = "English", CreatedBy = "1" }).responseObject;
            Assert.Equal(new[] { "d1.png", "d2.png" }, designs.Select(d => d.DesignImage));
            // The card's get reports `DesignCount` 2, one per design saved above.
            Assert.Equal(2, SA.GreetingsCustomCard._getInstance.AddUpdateGetGreetingsCustomCard(new GreetingsCustomCardBO { Action = "get", CustomCardId = card.CustomCardId }).responseObject.Single().DesignCount);

            // The condolence uses the second design. The reply carries that design's image and
            // language through the design id.
            var condolence = SA.CondolenceCategory._getInstance.AddCondolenceCategory(new CondolenceCategoryBO
            {
                Action = "save", CustomCardId = card.CustomCardId, DesignId = designs[1].DesignId, PersonName = "S. Gupta", Place = "Town hall", CreatedBy = "u" + tag
            }).responseObject.Single();
            Assert.Equal(new[] { "S. Gupta", "d2.png", "English" }, new[] { condolence.PersonName, condolence.DesignImage, condolence.CardDesignLanguge });

            // A design id with no matching row is refused with code "0".
            var wrongDesign = SA.CondolenceCategory._getInstance.AddCondolenceCategory(new CondolenceCategoryBO { Action = "save", CustomCardId = card.CustomCardId, DesignId = -1, PersonName = "X", CreatedBy = "u" + tag });
            Assert.Equal("0", wrongDesign.responseCode);
            // The condolence is deleted by id. A get by the tagged creator then has nothing left
            // and returns null.
            SA.CondolenceCategory._getInstance.AddCondolenceCategory(new CondolenceCategoryBO { Action = "delete", CondolenceId = condolence.CondolenceId, CreatedBy = "u" + tag });
            Assert.Null(SA.CondolenceCategory._getInstance.AddCondolenceCategory(new CondolenceCategoryBO { Action = "get", CreatedBy = "u" + tag }).responseObject);
        }

        [Fact]
        public void WishesGroupCountsTheMembersAddedToIt()
        {
            var group = SA.GroupMaster._getInstance.AddUpdateGetGroupMaster(new GroupMasterBO { Action = "save", BranchId = branchId, SchoolId = schoolId, GroupName = "Staff birthdays", IsActive = 1, CreatedBy = 1 }).responseObject.Single();
            // Two members are added under category 4, with dates as dd-MM strings.
            var added = SA.AddUpdateGetWishesMemberMulti._getInstance.AddUpdateGetWishesMembersMultiple(new WishesMembersBO
            {
                Action = "add", BranchId = branchId, SchoolId = schoolId, GroupId = group.GroupId, CategoryId = 4, IsActive = 1, CreatedBy = 1,
                WishesMemberList = new List<WishesMemberList> { new WishesMemberList { MemberName = "Asha", MemberDate = "01-02" }, new WishesMemberList { MemberName = "Vik", MemberDate = "03-04" } }
            });
            Assert.Equal("1", added.responseCode);
            // The update sends only the first member, and the group then reports one member. An
            // update replaces the member list, so the second member drops out.
            SA.AddUpdateGetWishesMemberMulti._getInstance.AddUpdateGetWishesMembersMultiple(new WishesMembersBO
            {
                Action = "update", BranchId = branchId, GroupId = group.GroupId, CategoryId = 4, IsActive = 1, WishesMemberList = new List<WishesMemberList> { new WishesMemberList { MemberName = "Asha" } }
            });
            var listed = SA.GroupMaster._getInstance.AddUpdateGetGroupMaster(new GroupMasterBO { Action = "get", BranchId = branchId }).responseObject.Single();
            // Both counts come back as strings. `TotalCategory` is 1 because every member used
            // category 4.
            Assert.Equal(new[] { "1", "1" }, new[] { listed.TotalMember, listed.TotalCategory });

            // A second group with the same name in the same branch is refused with code "0".
            var duplicate = SA.GroupMaster._getInstance.AddUpdateGetGroupMaster(new GroupMasterBO { Action = "save", BranchId = branchId, GroupName = "Staff birthdays", IsActive = 1 });
            Assert.Equal("0", duplicate.responseCode);
        }

        [Fact]
        public void ReferralCodesOfABranchAreSavedFoundByCodeAndDeleted()
        {
            var saved = SA.GreetingReferralCode._getInstance.GetGreetingReferralCode_V1(new GreetingReferralCodeBO { Action = "save", RefferBranchId = branchId, SchoolId = schoolId, RefferCode = "R" + tag, HashTag = "#hi", IsActive = 1, CreatedBy = "7" }).responseObject.Single();
            Assert.Equal("SuperAdmin branch", saved.BranchName);
            // Saving the same referral code again for the branch is refused with code "0".
            Assert.Equal("0", SA.GreetingReferralCode._getInstance.GetGreetingReferralCode_V1(new GreetingReferralCodeBO { Action = "save", RefferBranchId = branchId, RefferCode = "R" + tag, IsActive = 1 }).responseCode);

            // The non-V1 get looks the code up without a branch and must return the branch it was
            // saved for.
            var byCode = SA.GreetingReferralCode._getInstance.GetGreetingReferralCode(new GreetingReferralCodeBO { Action = "get", RefferCode = "R" + tag }).responseObject.Single();
            Assert.Equal(branchId, byCode.RefferBranchId);
            // "getbyuser" narrows the branch's codes to those created by user "7", which is
            // exactly one.
            Assert.Single(SA.GreetingReferralCode._getInstance.GetGreetingReferralCode_V1(new GreetingReferralCodeBO { Action = "getbyuser", RefferBranchId = branchId, CreatedBy = "7" }).responseObject);

            // After deleting by `RefferId`, the branch has no codes and the get returns null.
            SA.GreetingReferralCode._getInstance.GetGreetingReferralCode_V1(new GreetingReferralCodeBO { Action = "delete", RefferId = saved.RefferId, RefferBranchId = branchId });
            Assert.Null(SA.GreetingReferralCode._getInstance.GetGreetingReferralCode_V1(new GreetingReferralCodeBO { Action = "get", RefferBranchId = branchId }).responseObject);
        }

        [Fact]
        public void GreetingDashboardShowsThoughtsCategoriesFestivalsAndTheBranchsTrendingImages()
        {
            // The category name begins with the same words as the dashboard's
            // `RamRamJiCategoryImageList`, and the test expects this category's sub-category image
            // in that list.
            int category = CategoryId("Ram Ram Ji");
            int sub = Insert("INSERT INTO dbo.SubCategoryMaster (CategoryId, SubCategoryName) VALUES (@0, 'Morning')", category);
            int thought = Insert("INSERT INTO dbo.ThoughtImage (CategoryId, ThoughtImage) VALUES (@0, 'th.png')", category);
            // The festival date is three days ahead, so the festival counts as upcoming for the
            // dashboard.
            int festival = Insert("INSERT INTO dbo.FestivalMaster (FestivalName, FestivalDate) VALUES (@0, CURDATE() + INTERVAL 3 DAY)", "Holi " + tag);
            int festivalImage = Insert("INSERT INTO dbo.FestivalImage (FestivalId, FestivalImage) VALUES (@0, 'holi.png')", festival);
            // An image that has both a category and a sub-category. The test expects it in the
            // sub-category list with the sub-category's name, in the Ram Ram Ji list, and as the
            // branch's trending entry.
            int subImage = Insert("INSERT INTO dbo.FestivalImage (CategoryId, SubCategoryId, FestivalImage) VALUES (@0, @1, 'rr.png')", category, sub);
            // The trending link goes from branch to category. The dashboard reaches the branch
            // only through the login's `AppAccessId`.
            Insert("INSERT INTO dbo.AssignDashboardTrendingCategory (BranchId, CategoryId) VALUES (@0, @1)", branchId, category);

            // One request is reused for all five dashboard versions, so they can be compared on
            // the same data.
            var request = new GreetingDashboardBO { Action = "get", AppAccessId = appAccessId.ToString() };
            var full = SA.GreetingDashboard._getInstance.AddUpdateGetGreetingDashboard(request).responseObject.Single();
            Assert.Contains(full.ThoughtImageList, t => t.ThoughtId == thought);
            Assert.Equal(1, full.ThoughtCategoryList.Single(c => c.CategoryId == category).SubCategoryCount);
            Assert.Equal(festivalImage, full.FestivalList.Single(f => f.FestivalId == festival).FestivalImagesList.Single().Id);
            Assert.Contains(full.SubCategoryImageList, i => i.Id == subImage && i.SubCategoryName == "Morning");
            Assert.Contains(full.RamRamJiCategoryImageList, i => i.Id == subImage);
            // The trending list holds image rows, not category rows: its single entry's `Id` is
            // the sub-category image's id.
            Assert.Equal(subImage, full.TrendingThoughtCategoryList.Single().Id);

            // Each later dashboard version is checked on only one of its lists.
            Assert.Contains(SA.GreetingDashboard._getInstance.AddUpdateGetGreetingDashboard_v2(request).responseObject.Single().FestivalList, f => f.FestivalId == festival);
            Assert.Contains(SA.GreetingDashboard._getInstance.AddUpdateGetGreetingDashboardV3(request).responseObject.Single().SubCategoryImageList, i => i.Id == subImage);
            Assert.Contains(SA.GreetingDashboard._getInstance.AddUpdateGetGreetingDashboardV4(request).responseObject.Single().SubCategoryImageList, i => i.Id == subImage);
            Assert.Contains(SA.GreetingDashboard._getInstance.AddUpdateGetGreetingDashboardV5(request).responseObject.Single().RamRamJiCategoryImageList, i => i.Id == subImage);
        }

        [Fact]
        public void PrizesAreSavedGroupedByTypeUpdatedAndDeactivated()
        {
            string type = "Weekly " + tag;
            // `PrizeDate` goes in with slashes and must come back as the same text.
            var saved = SA.GetPriceTblDetails._getInstance.GetPriceTblDetail(new GetPriceTblDetailsBO { Action = "save", PrizeName = "Cycle", PrizeType = type, PrizeDate = "05/08/2024", PrizePosition = "1" });
            Assert.Equal("1", saved.responseCode);
            // The get groups prizes of a type by position, then lists the prizes at each position.
            var listed = SA.GetPriceTblDetails._getInstance.GetPriceTblDetail(new GetPriceTblDetailsBO { Action = "get", PrizeType = type }).responseObject.Single();
            var prize = listed.PositionList.Single().PositionListNested.Single();
            Assert.Equal(new[] { "Cycle", "05/08/2024" }, new[] { prize.PrizeName, prize.PrizeDate });
            // `PrizeNote` is the count of prizes and the type. With one prize of type "Weekly "
            // plus tag, it reads "1 prize(s): Weekly " plus tag.
            Assert.Equal("1 prize(s): " + type, listed.PrizeNote);

            int item = Insert("INSERT INTO quiz.PrizeItem (ItemName) VALUES ('Bicycle')");
            // The V2 update links the prize to a `PrizeItem`, and the V2 get returns the item's
            // name.
            SA.GetPriceTblDetails._getInstance.GetPriceTblDetail_V2(new GetPriceTblDetailsBO { Action = "update", PrizeId = prize.PrizeId, ItemId = item, PrizeName = "Cycle", PrizeType = type });
            Assert.Equal("Bicycle", SA.GetPriceTblDetails._getInstance.GetPriceTblDetail_V2(new GetPriceTblDetailsBO { Action = "get", PrizeType = type }).responseObject.Single().PositionList.Single().PositionListNested.Single().ItemName);
            SA.GetPriceTblDetails._getInstance.GetPriceTblDetail(new GetPriceTblDetailsBO { Action = "deactivate", PrizeId = prize.PrizeId });
            // After deactivation the only prize of the type is gone, so the get returns null.
            Assert.Null(SA.GetPriceTblDetails._getInstance.GetPriceTblDetail(new GetPriceTblDetailsBO { Action = "get", PrizeType = type }).responseObject);
            // The direct insert stores the type with a trailing space. The get by the type without
            // the space must still find it.
            Insert("INSERT INTO examptc.PriceTbl (PrizeName, PrizeType) VALUES ('Medal', @0)", type + " ");
            Assert.Equal("Medal", SA.GetPriceTblDetails._getInstance.GetPriceTblDetail(new GetPriceTblDetailsBO { Action = "get", PrizeType = type }).responseObject.Single().PositionList.Single().PositionListNested.Single().PrizeName);

            // A refer prize saved with `ReferCount` 10 must read back through the V1 refer get
            // under the same type.
            SA.GetPriceTblDetails._getInstance.GetReferPriceTblDetail_V2(new GetPriceTblDetailsBO { Action = "save", PrizeName = "Watch", PrizeType = type, ReferCount = 10, ItemId = item });
            Assert.Equal(10, SA.GetPriceTblDetails._getInstance.GetReferPriceTblDetail_V1(new GetPriceTblDetailsBO { Action = "get", PrizeType = type }).responseObject.Single().PositionList.Single().PositionListNested.Single().ReferCount);
        }

        [Fact]
        public void QuizPrizeIsHandedOverAgainstTheStudentsOtp()
        {
            // The distributor has its own login, so the distributor-side calls below use a
            // different `AppAccessId` from the seeded one.
            int distributorUser = Insert("INSERT INTO dbo.AppAccess (AppAccessDisplayName) VALUES ('Shop')");
            int distributor = Insert("INSERT INTO quiz.PrizeDistributor (BranchId, AppAccessId, Name, ContactNo) VALUES (@0, @1, 'Book shop', '999')", branchId, distributorUser);
            int exam = Insert("INSERT INTO dbo.ExamMaster (BranchId, ExamName, ExamType, ExamStartDate) VALUES (@0, 'GK quiz', 'Daily', '2024-06-01')", branchId);
            int item = Insert("INSERT INTO quiz.PrizeItem (ItemName) VALUES ('Book set')");
            int result = Insert("INSERT INTO quiz.QuizResult (ExamId, StudentId, Position, ItemId) VALUES (@0, @1, '1', @2)", exam, studentId, item);
            // This distribution row links the result, student, item and distributor, and is what
            // the student, OTP and handover calls work on.
            int assign = Insert("INSERT INTO quiz.PrizeDistribution (ResultId, StudentId, PrizeId, ItemId, DistributorId, DistributionDate) VALUES (@0, @1, 0, @2, @3, '2024-06-10')", result, studentId, item, distributor);

            var mine = SA.GetPriceTblDetails._getInstance.GetPrizeDetailsForPrizeforStudent(new PrizeBO { StudentId = studentId }).responseObject.Single();
            Assert.Equal(new[] { "Book set", "GK quiz", "Book shop" }, new[] { mine.prizeName, mine.examName, mine.name });
            // `Assert.InRange` is inclusive, so the OTP must be a six-digit number from 100000 to
            // 999999.
            Assert.InRange(mine.prizeOTP, 100000, 999999);

            // The pending list for this distributor and June dates must hold exactly the seeded
            // distribution.
            var pending = SA.GetPriceTblDetails._getInstance.GetListForPrizeDistribution(new PrizeBO { BranchId = branchId, AppAccessId = distributorUser, FromDate = "01-06-2024", ToDate = "30-06-2024" });
            Assert.Equal(assign, pending.responseObject.Single().assignId);
            // An OTP one higher than the real one is refused with "Invalid OTP". The right OTP
            // returns the seeded student's name.
            Assert.Equal("Invalid OTP", SA.GetPriceTblDetails._getInstance.GetDetailsAfterResultOTPVerify(new OTP { VerifyOTP = mine.prizeOTP + 1, BranchId = branchId, AppAccessId = distributorUser }).responseMessage);
            Assert.Equal("Riya Sen", SA.GetPriceTblDetails._getInstance.GetDetailsAfterResultOTPVerify(new OTP { VerifyOTP = mine.prizeOTP, BranchId = branchId, AppAccessId = distributorUser }).responseObject.Single().studentName);

            // Handing over with a photo marks the prize "Taken". The repeat call then fails with
            // "Prize not found or already taken", so a prize can be taken once.
            var taken = SA.GetPriceTblDetails._getInstance.FinalPrizeDistributionStatus(new PrizeBO { AssignId = assign, Photo = "p.png", AppAccessId = distributorUser });
            Assert.Equal("Taken", taken.responseObject.Single().prizeTakenStatus);
            Assert.Equal("Prize not found or already taken", SA.GetPriceTblDetails._getInstance.FinalPrizeDistributionStatus(new PrizeBO { AssignId = assign, AppAccessId = distributorUser }).responseMessage);
            // History is filtered by today's date, not the seeded June distribution date, so the
            // history filter uses the handover date.
            var history = SA.GetPriceTblDetails._getInstance.PrizeDistributionHistory(new PrizeBO { BranchId = branchId, AppAccessId = distributorUser, FromDate = DateTime.Today.ToString("dd-MM-yyyy"), ToDate = DateTime.Today.ToString("dd-MM-yyyy") });
            Assert.Equal("p.png", history.responseObject.Single().prizeTakenPhoto);
            // Once the prize is taken, the pending list without dates is null.
            Assert.Null(SA.GetPriceTblDetails._getInstance.GetListForPrizeDistribution(new PrizeBO { BranchId = branchId, AppAccessId = distributorUser }).responseObject);
        }

        [Fact]
        public void ReferPrizeIsHandedOverOnce()
        {
            int distributorUser = Insert("INSERT INTO dbo.AppAccess (AppAccessDisplayName) VALUES ('Gift shop')");
            int distributor = Insert("INSERT INTO refer.ReferPrizeDistributor (BranchId, AppAccessId, Name) VALUES (@0, @1, 'Gift shop')", branchId, distributorUser);
            // The refer winner row holds the exam, position and prize name as text.
            int winner = Insert("INSERT INTO refer.ReferWinner (BranchId, StudentId, ExamName, ExamType, ExamDate, Position, PrizeName) VALUES (@0, @1, 'Refer week', 'Weekly', '2024-05-01', '2', 'Pen')", branchId, studentId);
            int assign = Insert("INSERT INTO refer.ReferPrizeDistribution (ResultId, StudentId, DistributorId, DistributionDate) VALUES (@0, @1, @2, '2024-05-05')", winner, studentId, distributor);

            var mine = SA.GetPriceTblDetails._getInstance.GetReferPrizeDetailsForPrizeforStudent(new PrizeBO { StudentId = studentId }).responseObject.Single();
            // The student's refer prize reports the prize name, the position "2" as text, and the
            // distributor's name.
            Assert.Equal(new[] { "Pen", "2", "Gift shop" }, new[] { mine.prizeName, mine.position, mine.name });
            Assert.Equal(assign, SA.GetPriceTblDetails._getInstance.GetListForReferPrizeDistribution(new PrizeBO { BranchId = branchId, AppAccessId = distributorUser }).responseObject.Single().assignId);

            // The refer handover takes both a handover photo and a winner image and returns "1".
            // After that the assignment shows in history, and a second handover is refused.
            var taken = SA.GetPriceTblDetails._getInstance.FinalReferPrizeDistributionStatus(new PrizeBO { AssignId = assign, Photo = "r.png", WinnerImage = "w.png", AppAccessId = distributorUser });
            Assert.Equal("1", taken.responseCode);
            Assert.Equal(assign, SA.GetPriceTblDetails._getInstance.ReferPrizeDistributionHistory(new PrizeBO { BranchId = branchId, AppAccessId = distributorUser }).responseObject.Single().assignId);
            Assert.Equal("Prize not found or already taken", SA.GetPriceTblDetails._getInstance.FinalReferPrizeDistributionStatus(new PrizeBO { AssignId = assign, AppAccessId = distributorUser }).responseMessage);
        }

        // ===== Rules and error paths =====

        [Fact]
        public void RequiredInputsAndUnknownRowsReachTheErrorBranches()
        {
            // An update for id -1, which no row has, returns "0".
            Assert.Equal("0", SA.AddFileCategory._getInstance.SaveUpdateGetFileCategory(new AddFileCategoryBO
            {
                Action = "update", fileCategoryList = new List<FileCategoryList> { new FileCategoryList { Id = -1, CategoryName = "X", FileCategoryCode = "X" + tag, IsActive = "Active" } }
            }).responseCode);
            // A name of one space fails the required-name check, so the check ignores whitespace.
            Assert.Equal("Branch name is required", SA.BranchMaster._getInstance.SaveUpdateBranch(new BranchMaster { SchoolId = schoolId, BranchName = " " }).responseMessage);
            // An empty `BranchIdList` with an id that matches no setting returns "0".
            Assert.Equal("0", SA.AppSetting._getInstance.UpdateAppSettingBranchwise(new AppsettingBO
            {
                Action = "update", BranchIdList = new List<BranchIdList>(), appSettingList = new List<AppSettingList> { new AppSettingList { Id = 32000 } }
            }).responseCode);
            // A festival save without a date is refused with a message naming both fields.
            Assert.Equal("Festival name and date are required", SA.Festival._getInstance.AddUpdateGetFestival(new FestivalBO { Action = "save", FestivalName = "No date" }).responseMessage);
            // An empty prize name is refused even though a type is given.
            Assert.Equal("Prize name and type are required", SA.GetPriceTblDetails._getInstance.GetPriceTblDetail(new GetPriceTblDetailsBO { Action = "save", PrizeName = "", PrizeType = "T" }).responseMessage);
            // Adding no members to a group id that does not exist returns "0".
            Assert.Equal("0", SA.AddUpdateGetWishesMemberMulti._getInstance.AddUpdateGetWishesMembersMultiple(new WishesMembersBO { Action = "add", GroupId = -1, WishesMemberList = new List<WishesMemberList>() }).responseCode);
            // An empty mobile number finds no user and yields a null `responseObject`.
            Assert.Null(SA.GreetingAppUser._getInstance.GetGreetingAppUserRecord(new GreetingAppUserBO { Action = "get", MobileNo = "" }).responseObject);
        }

        [Fact]
        public void ACommonMasterValueNameIsUniqueWithinItsMasterAndBranch()
        {
            // The master is inserted directly, so only the value save is under test.
            int code = new Random().Next(100000, 900000);
            Insert("INSERT INTO dbo.CommonMaster (CommonMasterCode, CommonMasterName) VALUES (@0, 'House')", code);
            // The same request is sent twice. The second save hits an existing value name under
            // the same master code and branch.
            var request = new CommonMasterBO { Action = "save", commonMasterValueList = new List<CommonMasterValueList> { new CommonMasterValueList { CommonMasterCode = code, CommonMasterValueName = "Red", BranchId = branchId, IsActive = "Active" } } };
            SA.CommonMaster._getInstance.SaveUpdateGetCommonMasterValue(request);
            var again = SA.CommonMaster._getInstance.SaveUpdateGetCommonMasterValue(request);
            Assert.Equal("0", again.responseCode);
            // The refused save still returns the list, holding exactly one value for the branch,
            // so the duplicate was not stored.
            Assert.Single(again.responseObject[0].commonMasterValueList, v => v.BranchId == branchId);
        }
    }
}
