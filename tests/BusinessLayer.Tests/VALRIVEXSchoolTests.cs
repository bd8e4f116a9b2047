/*
 * Integration tests that drive the school API singletons and check their responses against rows
 * seeded directly with SQL. xUnit makes a new instance for each test, so the constructor gives
 * every test its own branch, class VIII and section A, tagged with a random company code. Helpers
 * add subjects, class-subject links, students, exams and logins on top of that branch, either
 * through the API or through Insert. Each test makes its API calls first and asserts afterwards,
 * comparing responseCode strings ("1" for success, "0" for rejection) and the rows in
 * responseObject, responseObject2 or the dtasstring text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using Api = BusinessLayer.VALRIVEX.API;
using Bo = BusinessLayer.VALRIVEX.BO;

namespace BusinessLayer.Tests
{
    /// <summary>
    /// Inherits Insert from HostContext, and the tests treat its return value as the id of the
    /// inserted row.
    /// </summary>
    public class VALRIVEXSchoolTests : HostContext
    {
        /// <summary>
        /// Set once per test instance; every seeded row hangs off branchId, so branch-scoped lists
        /// return only this test's rows.
        /// </summary>
        private readonly int branchId, classId, sectionId;
        /// <summary>
        /// Nine characters, "S" plus the first 8 hex digits of a new Guid; used as CompanyCode and
        /// as a suffix on names that must not clash between tests, such as user names, package
        /// names and app names.
        /// </summary>
        private readonly string code;

        public VALRIVEXSchoolTests()
        {
            code = "S" + Guid.NewGuid().ToString("N").Substring(0, 8);
            branchId = Insert("INSERT INTO dbo.BranchMaster (BranchName, CompanyCode) VALUES ('School branch', @0)", code);
            classId = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'VIII')", branchId);
            // Section A is the only section seeded for class VIII, and several assertions expect
            // exactly "A" in the class's section lists.
            sectionId = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'A')", classId);
        }

        /// <summary>
        /// SubjectCode is the first three letters of the name, so a name shorter than three
        /// characters makes Substring throw; Single() requires the save to return exactly one row.
        /// </summary>
        private int Subject(string name) =>
            Api.Subject._getInstance.SaveUpdateSubject(new Bo.Subject { BranchId = branchId, SubjectName = name, SubjectCode = name.Substring(0, 3) }).responseObject.Single().SubjectId;

        /// <summary>
        /// Returns the ClassSubjectAssignmentId, not the SubjectId, because chapters hang on the
        /// class-subject link rather than on the subject itself.
        /// </summary>
        private int ClassSubject(string name)
        {
            int subjectId = Subject(name);
            // SubjectIdList is a comma-separated string of ids; here it holds just the one id.
            Api.Subject._getInstance.AssignUnAssignSubjectToClass(new Bo.Subject { Action = "ASSIGN", ClassId = classId, SubjectIdList = subjectId.ToString() });
            // The new link is found in the ASSIGNED list by its SubjectId, so the helper can run
            // more than once for the same class.
            return Api.Subject._getInstance.GetClasswiseSubjectList(new Bo.Subject { Action = "ASSIGNED", ClassId = classId, BranchId = branchId })
                .responseObject.Single(s => s.SubjectId == subjectId).ClassSubjectAssignmentId;
        }

        /// <summary>
        /// enrollmentNo and dob are bound as parameters even when left null; only the birthday and
        /// sign-up tests set them.
        /// </summary>
        private int Student(string name, string enrollmentNo = null, string dob = null) =>
            Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, EnrollmentNo, DOB, FatherName) VALUES (@0, @1, @2, @3, @4, @5, 'Ravi')",
                branchId, classId, sectionId, name, enrollmentNo, dob);

        /// <summary>
        /// By default the exam is Finalized and ends in 2099, so the dashboard counts it as neither
        /// pending nor expired; the dashboard test overrides both values.
        /// </summary>
        private int Exam(string name, string status = "Finalized", string endDate = "2099-01-01") =>
            Insert("INSERT INTO dbo.ExamMaster (BranchId, ExamName, ExamStatus, ExamStartDate, ExamEndDate) VALUES (@0, @1, @2, '2020-01-01', @3)",
                branchId, name, status, endDate);

        private int Login(string userName, string password, int is2FA = 0) =>
            Insert("INSERT INTO dbo.AppAccess (AppAccessDisplayName, UserName, Password, AppAccessTypeId, BrId, Is2FA) VALUES (@0, @0, @1, 1, @2, @3)",
                userName, password, branchId, is2FA);

        // ---- one test a job ----

        [Fact]
        public void ClassSavedIsListedUpdatedAndImported()
        {
            var saved = Api.ClassMaster._getInstance.SaveUpdateClass(new Bo.ClassMaster { ClassName = "IX", ClassCode = "9", BranchId = branchId });
            int id = saved.responseObject.Single().ClassId;
            // Passing the ClassId of the saved row makes this an update, so the list later shows
            // "IX-New" and no "IX".
            Api.ClassMaster._getInstance.SaveUpdateClass(new Bo.ClassMaster { ClassId = id, ClassName = "IX-New", ClassCode = "9", BranchId = branchId });
            // The import brings in "X" and a second "VIII"; the expected list holds VIII only
            // once, so the import must not add another class beside the constructor's VIII.
            Api.ClassMaster._getInstance.ImportClass(new Bo.ClassMaster { BranchId = branchId, lstExcel = new List<Bo.ExcelClassMaster>
                { new Bo.ExcelClassMaster { ClassMasterCode = "10", ClassMasterName = "X" }, new Bo.ExcelClassMaster { ClassMasterCode = "8", ClassMasterName = "VIII" } } });

            var listed = Api.ClassMaster._getInstance.GetDeleteClassMasterList(new Bo.ClassMaster { Action = "GET", BranchId = branchId });

            Assert.Equal("1", saved.responseCode);
            // The assertion pins the order of the names as well as the names themselves.
            Assert.Equal(new[] { "VIII", "IX-New", "X" }, listed.responseObject.Select(c => c.ClassName));
        }

        [Fact]
        public void SectionsAssignedToAClassAreListedAndTheRestAreOffered()
        {
            // Section B belongs to another class, so at first it can only appear among the
            // sections offered to class VIII.
            int otherClass = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'IX')", branchId);
            int b = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'B')", otherClass);

            var offered = Api.SectionMaster._getInstance.GetClasswiseSectionList(new Bo.SectionMaster { ClassId = classId, BranchId = branchId });
            Api.SectionMaster._getInstance.AssignUnAssignSectionToClass(new Bo.SectionMaster { Action = "ASSIGN", ClassId = classId, SectionIdList = b.ToString() });
            var active = Api.SectionMaster._getInstance.GetClasswiseActiveSectionList(new Bo.SectionMaster { Action = "GET", ClassId = classId, BranchId = branchId });
            // Unassigning A makes the two lists swap, so afterwards B is assigned and A is
            // offered.
            Api.SectionMaster._getInstance.AssignUnAssignSectionToClass(new Bo.SectionMaster { Action = "UNASSIGN", ClassId = classId, SectionIdList = sectionId.ToString() });
            var after = Api.SectionMaster._getInstance.GetClasswiseSectionList(new Bo.SectionMaster { ClassId = classId, BranchId = branchId });
            // The assignment list comes back as JSON text in dtasstring, so the check looks for
            // the serialized property pair.
            var assignments = Api.SectionMaster._getInstance.GetClassSectionAssigmentList(new Bo.SectionMaster { BranchId = branchId });

            Assert.Equal(new[] { "A" }, offered.responseObject.Select(s => s.SectionName));
            Assert.Equal(new[] { "B" }, offered.responseObject2.Select(s => s.SectionName));
            Assert.Equal(new[] { "A", "B" }, active.responseObject.Select(s => s.SectionName));
            Assert.Equal(new[] { "B" }, after.responseObject.Select(s => s.SectionName));
            Assert.Equal(new[] { "A" }, after.responseObject2.Select(s => s.SectionName));
            Assert.Contains("\"SectionName\":\"B\"", assignments.responseObject.Single().dtasstring);
        }

        [Fact]
        public void SubjectsAreSavedAssignedToTheClassAndUnassigned()
        {
            int maths = Subject("Maths");
            int hindi = Subject("Hindi");
            // Both subjects are assigned in one call, but only Maths appears in the mandatory
            // list, so IsMandatory becomes 1 for Maths alone.
            Api.Subject._getInstance.AssignUnAssignSubjectToClass(new Bo.Subject { Action = "ASSIGN", ClassId = classId, SubjectIdList = maths + "," + hindi, IsmandatorySubjectIdList = maths.ToString() });

            var assigned = Api.Subject._getInstance.GetClasswiseSubjectList(new Bo.Subject { Action = "ASSIGNED", ClassId = classId, BranchId = branchId });
            // The section-wise list shows both class subjects for section A without any
            // section-level assignment.
            var bySection = Api.Subject._getInstance.GetSectionwiseSubjectList(new Bo.Subject { Action = "ASSIGNED", ClassId = classId, SectionId = sectionId, BranchId = branchId });
            // UNASSIGN is keyed by ClassSubjectAssignmentId alone, which is why it is taken from
            // the ASSIGNED list.
            Api.Subject._getInstance.AssignUnAssignSubjectToClass(new Bo.Subject { Action = "UNASSIGN", ClassSubjectAssignmentId = assigned.responseObject.Single(s => s.SubjectId == hindi).ClassSubjectAssignmentId });
            var unassigned = Api.Subject._getInstance.GetClasswiseSubjectList(new Bo.Subject { Action = "UNASSIGNED", ClassId = classId, BranchId = branchId });
            var all = Api.Subject._getInstance.GetDelSubjectList(new Bo.Subject { Action = "GET", BranchId = branchId });

            Assert.Equal(new[] { "Hindi", "Maths" }, assigned.responseObject.Select(s => s.SubjectName));
            Assert.Equal(1, assigned.responseObject.Single(s => s.SubjectId == maths).IsMandatory);
            Assert.Equal(2, bySection.responseObject.Count);
            // After the unassign, only Hindi appears in the UNASSIGNED list; Maths is still
            // assigned.
            Assert.Equal(new[] { "Hindi" }, unassigned.responseObject.Select(s => s.SubjectName));
            Assert.Equal(new[] { "Maths", "Hindi" }, all.responseObject.Select(s => s.SubjectName));
        }

        [Fact]
        public void ChapterOfAClassSubjectIsSavedListedAndDeleted()
        {
            int classSubjectId = ClassSubject("Science");
            var saved = Api.Chapter._getInstance.SaveUpdateChapter(new Bo.Chapter { ClassSubjectId = classSubjectId, ChapterName = "Cells", ChapterCode = 1 });
            int chapterId = saved.responseObject.Single().ChapterId;
            // Sending the existing ChapterId renames the chapter in place, so the GET list still
            // holds one row.
            Api.Chapter._getInstance.SaveUpdateChapter(new Bo.Chapter { ChapterId = chapterId, ClassSubjectId = classSubjectId, ChapterName = "Cell", ChapterCode = 1 });

            var listed = Api.Chapter._getInstance.GetDelChapterList(new Bo.Chapter { Action = "GET", ClassSubjectId = classSubjectId });
            Api.Chapter._getInstance.GetDelChapterList(new Bo.Chapter { Action = "DELETE", ChapterId = chapterId });
            var after = Api.Chapter._getInstance.GetDelChapterList(new Bo.Chapter { Action = "GET", ClassSubjectId = classSubjectId });

            Bo.Chapter chapter = listed.responseObject.Single();
            // The chapter row carries the class name (VIII, from the constructor) and the subject
            // name resolved through the class-subject link.
            Assert.Equal(new object[] { "Cell", "VIII", "Science", 1 }, new object[] { chapter.ChapterName, chapter.ClassName, chapter.SubjectName, chapter.IsActive });
            Assert.Equal(0, after.responseObject.Single().IsActive);
        }

        [Fact]
        public void TopicOfAChapterIsSavedAndListed()
        {
            // No ChapterCode is set here, unlike the chapter test.
            int chapterId = Api.Chapter._getInstance.SaveUpdateChapter(new Bo.Chapter { ClassSubjectId = ClassSubject("Physics"), ChapterName = "Motion" }).responseObject.Single().ChapterId;
            var saved = Api.Topic._getInstance.SaveUpdateTopic(new Bo.Topic { ChapterId = chapterId, TopicName = "Speed", TopicCode = 1 });
            // The same TopicId turns the second save into an update, so the list has a single
            // topic named "Velocity".
            Api.Topic._getInstance.SaveUpdateTopic(new Bo.Topic { TopicId = saved.responseObject.Single().TopicId, ChapterId = chapterId, TopicName = "Velocity", TopicCode = 1 });

            var listed = Api.Topic._getInstance.GetDelTopicList(new Bo.Topic { Action = "GET", ChapterId = chapterId });

            Bo.Topic topic = listed.responseObject.Single();
            Assert.Equal(new object[] { "Velocity", "Motion", "Physics", "VIII" }, new object[] { topic.TopicName, topic.ChapterName, topic.SubjectName, topic.ClassName });
        }

        [Fact]
        public void PlacesCommonValuesAndImagesComeFromTheirTables()
        {
            // Country, state and city are chained by the ids that Insert returns.
            int country = Insert("INSERT INTO dbo.CountryMaster (CountryName) VALUES ('India')");
            int state = Insert("INSERT INTO dbo.StateMaster (CountryMasterId, StateName) VALUES (@0, 'Punjab')", country);
            Insert("INSERT INTO dbo.CityMaster (StateMasterId, CityName) VALUES (@0, 'Ludhiana')", state);
            Insert("INSERT INTO dbo.CommonMasterValue (BranchId, CommonMasterCode, CommonMasterValueCode, CommonMasterValueName) VALUES (@0, 'BLOODGROUP', 'AP', 'A+')", branchId);
            int studentId = Student("Kiran");

            // The state name comes back in the StatusName property.
            var states = Api.Common._getInstance.GetStateList(new Bo.Common { CountryID = country });
            // The state id is passed in the StageId property.
            var cities = Api.Common._getInstance.GetCityList(new Bo.Common { StageId = state });
            // The branch filter is a list of SuperAdmin BranchMaster objects; here it holds only
            // this test's branch.
            var values = Api.Common._getInstance.GetCommonMasterListByBranch(new Bo.Common { CommonMasterCode = "BLOODGROUP",
                CommonBranchMasterList = new List<BusinessLayer.SuperAdmin.BO.BranchMaster> { new BusinessLayer.SuperAdmin.BO.BranchMaster { BranchId = branchId } } });
            // Action STUDENT with CommonId points the update at the student row; the I-card read
            // that follows confirms the stored path.
            var image = Api.Common._getInstance.UpdateImage(new Bo.Common { Action = "STUDENT", CommonId = studentId, Path = "img/kiran.png" });
            var icard = Api.ICardRecord._getInstance.GETSingleStudentListForIcard(new Bo.IcardRecordBO { BranchId = branchId, studentId = studentId });

            Assert.Equal("Punjab", states.responseObject.Single().StatusName);
            Assert.Equal("Ludhiana", cities.responseObject.Single().CityName);
            Assert.Equal("A+", values.responseObject.Single().CommonMasterValueName);
            Assert.Equal("1", image.responseCode);
            Assert.Equal("img/kiran.png", icard.responseObject.Single().StudentRecordList.Single().ImagePath);
        }

        [Fact]
        public void BranchDetailAndSuperAdminReportReadTheBranch()
        {
            // Insert also runs plain UPDATE statements; its return value is ignored here.
            Insert("UPDATE dbo.BranchMaster SET BranchCode = 'SB', EmailId = 'office@school.in' WHERE BranchId = @0", branchId);
            // One student in the branch is why the report's Strength is expected to be "1".
            Student("Asha");

            var detail = Api.BranchDetail._getInstance.GetBranchDetail(new Bo.BranchDetailBO { BranchId = branchId });
            // With an empty BO the report covers every branch, so the row for this branch is
            // picked by BranchMasterId, which is compared as a string.
            var report = Api.BranchDetail._getInstance.BranchReportForSuperAdmin(new Bo.BranchDetailBO());

            Assert.Equal("office@school.in", detail.responseObject.Single().BranchRecordNewList.Single().EmailId);
            Assert.Equal("1", report.responseObject.Single().BranchRecordNewList.Single(b => b.BranchMasterId == branchId.ToString()).Strength);
        }

        [Fact]
        public void AppSettingAndItsReleaseNotesAreSavedAndListed()
        {
            string app = "App " + code;
            // The same app name is saved with version 1.0 and then 1.1; the GET later finds a
            // single row for the name, holding 1.1. The id is taken from the first save.
            var saved = Api.AppSetting._getInstance.SaveGetAppSetting(new Bo.AppSettingBO { Action = "SAVE", AppName = app, AppVersion = "1.0" });
            Api.AppSetting._getInstance.SaveGetAppSetting(new Bo.AppSettingBO { Action = "SAVE", AppName = app, AppVersion = "1.1" });
            int appId = saved.responseObject.Single(a => a.AppName == app).Id;
            var note = Api.AppSetting._getInstance.SaveGetNewAppUpdateDescription(new Bo.AppSettingBO { Action = "SAVE", AppSettingId = appId, AppVersion = "1.1", AppUpdateDescription = "Bug fixes", ReleaseDate = "2024-05-01" });
            // UPDATE is keyed by the note's own Id and replaces its description, so one note
            // remains.
            Api.AppSetting._getInstance.SaveGetNewAppUpdateDescription(new Bo.AppSettingBO { Action = "UPDATE", Id = note.responseObject.Single().Id, AppSettingId = appId, AppVersion = "1.1", AppUpdateDescription = "Faster login" });
            // The GET for notes takes the app's id in Id, not in AppSettingId.
            var notes = Api.AppSetting._getInstance.SaveGetNewAppUpdateDescription(new Bo.AppSettingBO { Action = "GET", Id = appId });
            var apps = Api.AppSetting._getInstance.SaveGetAppSetting(new Bo.AppSettingBO { Action = "GET" });

            Assert.Equal("1.1", apps.responseObject.Single(a => a.AppName == app).AppVersion);
            Assert.Equal("Faster login", notes.responseObject.Single().AppUpdateDescription);
        }

        [Fact]
        public void LoginValidatesChangesPasswordAndIsFoundAgainOnItsDevice()
        {
            int id = Login("admin" + code, "pw1");

            var ok = Api.Login._getInstance.ValidateUser_2FA(new Bo.AppAccessSession { CompanyCode = code, AppAccessUID = "admin" + code, AppAccessPWD = "pw1", DeviceDetails = "dev-" + code });
            // The password change takes the AppAccess id as a string and needs the old password.
            var changed = Api.Login._getInstance.ChangePassword(new Bo.AppAccessSession { AppAccessID = id.ToString(), OldPassword = "pw1", NewPassword = "pw2" });
            var oldFails = Api.Login._getInstance.ValidateUser(new Bo.AppAccessSession { CompanyCode = code, AppAccessUID = "admin" + code, AppAccessPWD = "pw1" });
            var newWorks = Api.Login._getInstance.ValidateUser(new Bo.AppAccessSession { CompanyCode = code, AppAccessUID = "admin" + code, AppAccessPWD = "pw2" });
            // Runs after the password change and is expected to return "pw2", so the device record
            // reflects the current password.
            var auto = Api.AutoLogin._getInstance.GetAutoLoginDetailsByDeviceId(new Bo.AutoLoginBO { DeviceId = "dev-" + code });

            // Expected in the same order as the calls: 2FA login, change, old password and new
            // password.
            Assert.Equal(new[] { "1", "1", "0", "1" }, new[] { ok.responseCode, changed.responseCode, oldFails.responseCode, newWorks.responseCode });
            Bo.AppAccessSession session = newWorks.responseObject.Single();
            Assert.Equal(branchId, session.BranchId);
            // BranchIdList is expected to hold just the login's branch.
            Assert.Equal(new[] { branchId }, session.BranchIdList.Select(b => b.BranchId));
            // A rejected login is expected to return an empty list, not a null one.
            Assert.Empty(oldFails.responseObject);
            Assert.Equal(new[] { code, "pw2" }, new[] { auto.responseObject.Single().CompanyCode, auto.responseObject.Single().Password });
        }

        [Fact]
        public void ModulesOfAnExamAreSavedListedAndDeleted()
        {
            int examId = Exam("Unit test 1");
            // TimeTypeId 2 with QuestionWiseTime 30; the list shows type 2 as "Question Wise
            // Time".
            Api.Module._getInstance.SaveUpdateModule(new Bo.Module { ExamID = examId, ModuleTitle = "Part A", NoOfQuestion = 10, QuestionMark = 2, TimeTypeId = 2, QuestionWiseTime = 30 });
            var listed = Api.Module._getInstance.GetDelModuleList(new Bo.Module { Action = "GET", ExamID = examId });
            Bo.Module module = listed.responseObject.Single();
            Api.Module._getInstance.GetDelModuleList(new Bo.Module { Action = "DELETE", ModuleId = module.ModuleId });

            Assert.Equal(new object[] { "Part A", "Question Wise Time", 10, "Unit test 1" }, new object[] { module.ModuleTitle, module.TimeType, module.NoOfQuestion, module.ExamName });
            Assert.Empty(Api.Module._getInstance.GetDelModuleList(new Bo.Module { Action = "GET", ExamID = examId }).responseObject);
        }

        [Fact]
        public void PackageWithClassesAndExamsIsBoughtAndDroppedByAUser()
        {
            int examId = Exam("Mock " + code);
            // One Common object with Action GET is shared by the save and the detail read.
            var common = new Bo.Common { Action = "GET" };
            var saved = Api.Package._getInstance.SaveUpdatePackage(new Bo.Package { PackageName = "Gold " + code, ValidityInDays = 30, PackageCost = 499, NoOfClass = 1, NoOfExam = 2 }, common);
            int packageId = saved.responseObject.Single().PackageId;
            Api.Package._getInstance.AssignUnAssignPackageDetail(new Bo.Package { PackageId = packageId, DetailTypeId = 1, ClassOrExamIdList = classId.ToString() }, new Bo.Common { Action = "ASSIGN" });
            Api.Package._getInstance.AssignUnAssignPackageDetail(new Bo.Package { PackageId = packageId, DetailTypeId = 2, ClassOrExamIdList = examId.ToString() }, new Bo.Common { Action = "ASSIGN" });
            var details = Api.Package._getInstance.GetDelPackageDetail(new Bo.Package { PackageId = packageId }, common);
            Api.Package._getInstance.GetDelPackageList(new Bo.Package { PackageId = packageId }, new Bo.Common { Action = "FINALIZE" });
            // A user id derived from the branch so it differs per test; branch 42 gives 100042. No
            // user row is inserted for it.
            int userId = 100000 + branchId;

            var offered = Api.Package._getInstance.GetAssignDelPackageListForUser(new Bo.Package { Action = "GET", UserId = userId, PackageId = packageId });
            var bought = Api.Package._getInstance.PurchaseDropPackageByUser(new Bo.Package { Action = "PURCHASE", PackageId = packageId, UserId = userId });
            var held = Api.Package._getInstance.GETAssignedPackageListForUser(new Bo.Package { Action = "GET", UserId = userId });
            Api.Package._getInstance.PurchaseDropPackageByUser(new Bo.Package { Action = "DROP", PackageId = packageId, UserId = userId });

            Assert.Equal(new[] { "Class", "Exam" }, details.responseObject.Select(d => d.DetailType));
            Assert.Equal("Mock " + code, offered.responseObject.Single().ExamListName);
            Assert.Equal("1", bought.responseCode);
            // The expiry is today plus the package's 30-day validity, formatted as day-month-year
            // text.
            Assert.Equal(DateTime.Today.AddDays(30).ToString("dd-MM-yyyy"), held.responseObject.Single().ExpireDate);
            // After DROP the user's assigned packages are expected to be empty.
            Assert.Empty(Api.Package._getInstance.GETAssignedPackageListForUser(new Bo.Package { Action = "GET", UserId = userId }).responseObject);
        }

        [Fact]
        public void DashboardsCountTheBranchsRows()
        {
            // The date of birth is exactly ten years before today, so the child appears in today's
            // birthday list.
            Student("Today child", dob: DateTime.Today.AddYears(-10).ToString("yyyy-MM-dd"));
            // One pending exam and one whose end date has passed; both count in ExamCount, and
            // each fills one of the approval and expired lists.
            Exam("Waiting", "Pending");
            Exam("Old", "Finalized", "2021-01-01");
            // INSERT ... SELECT adds one receipt of 1500, dated today, for each student in the
            // branch; with one student this gives one receipt.
            Insert("INSERT INTO fee.FeeReceipt (BranchId, StudentId, Amount, ReceiptDate) SELECT @0, s.StudentMasterId, 1500, CURDATE() FROM dbo.StudentMaster s WHERE s.BranchId = @0", branchId);

            var admin = Api.Dashboard._getInstance.BindBranchAdminDashboard(new Bo.Dashboard { BranchId = branchId });
            var counter = Api.Dashboard._getInstance.GetDashBoardCounterRecord(new Bo.Dashboard { BranchId = branchId });
            var operatorDay = Api.Dashboard._getInstance.GetOperatorDashBoardRecord(new Bo.OperatorDashBoard { BranchId = branchId });
            var chart = Api.Dashboard._getInstance.FeeCollectionChart2(new Bo.Dashboard { BranchId = branchId });
            // The message row has no branch, so other rows may share the circular list, and the
            // check uses Contains instead of Single.
            Insert("INSERT INTO dbo.DashboardMessage (Message) VALUES (@0)", "Notice " + code);
            var director = Api.Dashboard._getInstance.BindDirectorDashboard(new Bo.Dashboard { BranchId = branchId });

            Bo.Dashboard exams = admin.responseObject.Single();
            Assert.Equal(new[] { 2, 1 }, new[] { exams.ExamCount, exams.StudentCount });
            Assert.Equal("Waiting", exams.ExamApprovalList.Single().ExamName);
            Assert.Equal("Old", exams.ExamExpiredList.Single().ExamName);
            Bo.DashBoardCountRecord counts = counter.responseObject.Single();
            // TotalClass is 1 because only the constructor's class exists in this branch.
            Assert.Equal(new object[] { 1, 1, 1500.0 }, new object[] { counts.TotalStudent, counts.TotalClass, counts.TotalFee });
            Assert.Equal("Today child", operatorDay.responseObject.Single().TodayStudentBirthdayList.Single().StudentName);
            // No attendance is recorded, so today's status is expected as "Not Marked".
            Assert.Equal("Not Marked", operatorDay.responseObject.Single().TodayAttendanceStatus.Single().Status);
            Assert.Equal(1500, chart.responseObject.Single().FeeChart.Single().Fee);
            Assert.Equal(1500, director.responseObject.Single().FeeChart.Single().Fee);
            Assert.Contains("Notice " + code, director.responseObject.Single().CircularList.Select(c => c.Message));
        }

        [Fact]
        public void StudentAndStaffIcardsCarryTheBranchAndTheirPeople()
        {
            int route = Insert("INSERT INTO transport.RouteMaster (BranchId, RouteName) VALUES (@0, 'Route 7')", branchId);
            int a = Student("Aman");
            int b = Student("Bela");
            // Only Bela gets the route, so the lookup by her id is expected to show "Route 7".
            Insert("UPDATE dbo.StudentMaster SET RouteId = @0 WHERE StudentMasterId = @1", route, b);
            // Two staff in categories 3 and 4; the category read below asks for 4.
            int staff = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName, StaffCategoryId) VALUES (@0, 'Mr Gill', 3)", branchId);
            Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName, StaffCategoryId) VALUES (@0, 'Ms Kaur', 4)", branchId);

            var section = Api.ICardRecord._getInstance.GETStudentListForIcard(new Bo.IcardRecordBO { BranchId = branchId, ClassId = classId, SectionId = sectionId });
            var chosen = Api.ICardRecord._getInstance.GETStudentListForIcardByStudentId(new Bo.IcardRecordBO { BranchId = branchId,
                StudentRecordList = new List<Bo.StudentRecord> { new Bo.StudentRecord { StudentId = b } } });
            var oneStaff = Api.ICardRecord._getInstance.GETStaffListForIcard(new Bo.IcardRecordBO { BranchId = branchId, StaffId = staff });
            // The category result is split across two text fields, so the checks join them before
            // searching for the names.
            var category = Api.ICardRecord._getInstance.GETStaffListForIcard_Gardatix2024(new Bo.IcardRecordBO { BranchId = branchId, StaffCategoryId = 4 });

            Assert.Equal("School branch", section.responseObject.Single().BranchRecordList.Single().BranchName);
            // Both students of class VIII, section A are expected, in name order.
            Assert.Equal(new[] { "Aman", "Bela" }, section.responseObject.Single().StudentRecordList.Select(s => s.StudentName));
            Assert.Equal("Route 7", chosen.responseObject.Single().StudentRecordList.Single().Route);
            Assert.Equal("Mr Gill", oneStaff.responseObject.Single().StudentRecordList.Single().StaffName);
            Assert.Contains("Ms Kaur", category.responseObject.Single().dtasstring2 + category.responseObject.Single().dtasstring);
            Assert.DoesNotContain("Mr Gill", category.responseObject.Single().dtasstring2 + category.responseObject.Single().dtasstring);
        }

        // ---- rules and branches of the procedures ----

        [Fact]
        public void ClassNeedsANameIsUniqueInItsBranchAndCanBeDeletedAndRestored()
        {
            // An empty class name is rejected with "0".
            var noName = Api.ClassMaster._getInstance.SaveUpdateClass(new Bo.ClassMaster { ClassName = "", BranchId = branchId });
            // "VIII" already exists in this branch from the constructor, so this save is rejected.
            var twice = Api.ClassMaster._getInstance.SaveUpdateClass(new Bo.ClassMaster { ClassName = "VIII", BranchId = branchId });
            Api.ClassMaster._getInstance.GetDeleteClassMasterList(new Bo.ClassMaster { Action = "DELETE", ClassId = classId });
            int deleted = Api.ClassMaster._getInstance.GetDeleteClassMasterList(new Bo.ClassMaster { Action = "GET", ClassId = classId, BranchId = branchId }).responseObject.Single().IsActive;
            Api.ClassMaster._getInstance.GetDeleteClassMasterList(new Bo.ClassMaster { Action = "RESTORE", ClassId = classId });
            // An id that matches no class is rejected with "0".
            var missing = Api.ClassMaster._getInstance.GetDeleteClassMasterList(new Bo.ClassMaster { Action = "DELETE", ClassId = -1 });

            Assert.Equal(new[] { "0", "0", "0" }, new[] { noName.responseCode, twice.responseCode, missing.responseCode });
            Assert.Equal(0, deleted);
            Assert.Equal(1, Api.ClassMaster._getInstance.GetDeleteClassMasterList(new Bo.ClassMaster { Action = "GET", ClassId = classId, BranchId = branchId }).responseObject.Single().IsActive);
        }

        [Fact]
        public void ChapterAndTopicNeedTheirParent()
        {
            // An id of -1 matches no class-subject link or chapter, so both saves are expected to
            // be rejected.
            var chapter = Api.Chapter._getInstance.SaveUpdateChapter(new Bo.Chapter { ClassSubjectId = -1, ChapterName = "Lost" });
            var topic = Api.Topic._getInstance.SaveUpdateTopic(new Bo.Topic { ChapterId = -1, TopicName = "Lost" });

            Assert.Equal(new[] { "0", "0" }, new[] { chapter.responseCode, topic.responseCode });
        }

        [Fact]
        public void PackageTakesNoMoreClassesThanItsLimitAndOnlyAFinalOneIsBought()
        {
            // A second class, so two ids go over the package's NoOfClass limit of 1.
            int other = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'IX')", branchId);
            int packageId = Api.Package._getInstance.SaveUpdatePackage(new Bo.Package { PackageName = "Silver " + code, ValidityInDays = 10, NoOfClass = 1 }, new Bo.Common())
                .responseObject.Single().PackageId;

            var tooMany = Api.Package._getInstance.AssignUnAssignPackageDetail(new Bo.Package { PackageId = packageId, DetailTypeId = 1, ClassOrExamIdList = classId + "," + other }, new Bo.Common { Action = "ASSIGN" });
            // The package was never finalized, so the purchase is rejected.
            var notFinal = Api.Package._getInstance.PurchaseDropPackageByUser(new Bo.Package { Action = "PURCHASE", PackageId = packageId, UserId = branchId });
            // Reusing the name of the package saved above is rejected.
            var duplicate = Api.Package._getInstance.SaveUpdatePackage(new Bo.Package { PackageName = "Silver " + code }, new Bo.Common());

            Assert.Equal(new[] { "0", "0", "0" }, new[] { tooMany.responseCode, notFinal.responseCode, duplicate.responseCode });
        }

        [Fact]
        public void TwoFactorLoginGivesAnOtpThatVerifiesOnce()
        {
            int id = Login("staff" + code, "pw", is2FA: 1);
            // The branch gets a SchoolId so the OTP can be looked up by school; the staff row is
            // then linked to the login.
            int schoolId = 900000 + branchId;
            Insert("UPDATE dbo.BranchMaster SET SchoolId = @0 WHERE BranchId = @1", schoolId, branchId);
            int staffId = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName) VALUES (@0, 'Mrs Bedi')", branchId);
            Insert("UPDATE dbo.AppAccess SET StaffId = @0 WHERE AppAccessId = @1", staffId, id);

            var login = Api.Login._getInstance.ValidateUser_2FA(new Bo.AppAccessSession { CompanyCode = code, AppAccessUID = "staff" + code, AppAccessPWD = "pw" });
            // The OTP is read as an int and sent as six padded digits, so 4821 becomes "004821";
            // adding 1 gives a code that cannot match.
            int otp = Api.Login._getInstance.GetLoginOTPforStaff(new Bo.OTP { Action = "GET", SchoolId = schoolId }).responseObject.Single().LoginOTP;
            var wrong = Api.Login._getInstance.OTP_Verify(new Bo.AppAccessSession { AppAccessID = id.ToString(), LoginOTP = (otp + 1).ToString("D6") });
            var right = Api.Login._getInstance.OTP_Verify(new Bo.AppAccessSession { AppAccessID = id.ToString(), LoginOTP = otp.ToString("D6") });
            // The code that just verified is expected to fail when used again.
            var again = Api.Login._getInstance.OTP_Verify(new Bo.AppAccessSession { AppAccessID = id.ToString(), LoginOTP = otp.ToString("D6") });

            Assert.Equal(1, login.responseObject.Single().Is2FA);
            Assert.Equal(new[] { "0", "1", "0" }, new[] { wrong.responseCode, right.responseCode, again.responseCode });
        }

        [Fact]
        public void StudentAndUserSignUpOnceAndThenLogIn()
        {
            Student("Neha", enrollmentNo: "EN" + code);
            // The first sign-up sets the password for the enrollment number; a repeat and an
            // unknown number return "0".
            var first = Api.Login._getInstance.SignUpStudent(new Bo.AppAccessSession { EnrollmentNo = "EN" + code, NewPassword = "np" });
            var second = Api.Login._getInstance.SignUpStudent(new Bo.AppAccessSession { EnrollmentNo = "EN" + code, NewPassword = "np" });
            var unknown = Api.Login._getInstance.SignUpStudent(new Bo.AppAccessSession { EnrollmentNo = "none" + code, NewPassword = "np" });
            // The student then logs in with the enrollment number as the user id and gets their
            // name as the display name.
            var student = Api.Login._getInstance.ValidateUser(new Bo.AppAccessSession { CompanyCode = code, AppAccessUID = "EN" + code, AppAccessPWD = "np" });

            var user = Api.Login._getInstance.SignUpUser(new Bo.User { Name = "Guest", MobileNo1 = "M" + code, Password = "gp", Email = code + "@mail.in" });
            // A second sign-up with the same mobile number is rejected.
            var sameMobile = Api.Login._getInstance.SignUpUser(new Bo.User { Name = "Other", MobileNo1 = "M" + code, Password = "x" });
            // The mobile number works as the user name, and the lookup returns it in MobileNo.
            var name = Api.Login._getInstance.IsValidUserName(new Bo.AppAccessSession { AppAccessUID = "M" + code });
            var email = Api.Login._getInstance.IsValidEmail(new Bo.AppAccessSession { Email = code + "@mail.in" });

            Assert.Equal(new[] { "1", "0", "0", "1" }, new[] { first.responseCode, second.responseCode, unknown.responseCode, student.responseCode });
            Assert.Equal("Neha", student.responseObject.Single().AppAccessDisplayName);
            Assert.Equal(new[] { "1", "0", "1", "1" }, new[] { user.responseCode, sameMobile.responseCode, name.responseCode, email.responseCode });
            Assert.Equal("Guest", user.responseObject.Single().AppAccessDisplayName);
            Assert.Equal("M" + code, name.responseObject.Single().MobileNo);
        }

        [Fact]
        public void MenusOfAnAccessTypeAndNewsOfABranchAreListed()
        {
            // The same offset as the 2FA test, but here it is not written to the branch; the menu
            // assignment uses it directly.
            int schoolId = 900000 + branchId;
            int category = Insert("INSERT INTO dbo.MenuCategory (CategoryName) VALUES ('Fees')");
            int menu = Insert("INSERT INTO dbo.MenuMaster (CategoryId, MenuName, MenuUrl, IsTopMenu) VALUES (@0, 'Collect fee', '/fee', 1)", category);
            Insert("INSERT INTO dbo.MenuMaster (CategoryId, MenuName, MenuUrl) VALUES (@0, 'Not given', '/no')", category);
            Insert("INSERT INTO dbo.MenuAssign (MenuId, SchoolId, AppAccessTypeID) VALUES (@0, @1, 2)", menu, schoolId);

            var menus = Api.Dashboard._getInstance.BindMenuUserWise(new Bo.Menu { AppaccessTypeId = 2, SchoolId = schoolId });
            // The news entry carries its branch id as a string and is returned in the response's
            // NewsMsgList.
            var news = Api.Dashboard._getInstance.SaveUpdateGetNewsDashboard(new Bo.Dashboard { CreatedBy = 1,
                NewsMsgList = new List<Bo.NewsMsgList> { new Bo.NewsMsgList { BranchId = branchId.ToString(), Message = "Holiday on Friday" } } });

            Bo.Menu result = menus.responseObject.Single();
            Assert.Equal(new[] { "Collect fee" }, result.MenuList.Select(m => m.MenuName));
            Assert.Equal(new[] { "Fees" }, result.CategoryList.Select(c => c.CategoryName));
            // The assigned menu has IsTopMenu 1, so it is expected in the top menu list as well.
            Assert.Equal(new[] { "Collect fee" }, result.TopMenuList.Select(m => m.MenuName));
            Assert.Equal("Holiday on Friday", news.responseObject.Single().NewsMsgList.Single().Message);
        }
    }
}
