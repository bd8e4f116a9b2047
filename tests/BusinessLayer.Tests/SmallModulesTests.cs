/*
 * Integration tests that run the enquiry bot, HR, leave, school staff leave, notification
 * permission, sitting planner, timetable and to-do services against a database. Each test seeds
 * rows with raw SQL through Insert, calls the service singletons through `_getInstance`, and
 * asserts on the `responseCode`, `responseMessage` and `responseObject` they return, often parsing
 * JSON payloads with JArray. Every service takes one BO whose `Action` string picks the operation,
 * so a test's sequence of calls (save, update, get, delete) is itself the behaviour under test.
 * Because the fixture builds a fresh branch for each test, assertions that use Single rely on that
 * branch holding only the rows the test created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BusinessLayer.EnquiryBot.API;
using BusinessLayer.EnquiryBot.BO;
using BusinessLayer.HR.API;
using BusinessLayer.HR.BO;
using BusinessLayer.Leave.API;
using BusinessLayer.Leave.BO;
using BusinessLayer.School.API;
using BusinessLayer.School.BO;
using BusinessLayer.SittingPlanner.API;
using BusinessLayer.SittingPlanner.BO;
using BusinessLayer.TimeTable.BO;
using BusinessLayer.Todo.BO;
using Newtonsoft.Json.Linq;
using Xunit;
using TimeTableApi = BusinessLayer.TimeTable.API.TimeTable;
using TodoApi = BusinessLayer.Todo.API.Todo;
using static BusinessLayer.Todo.BO.TodoBO;

namespace BusinessLayer.Tests
{
    /// <summary>
    /// Integration tests whose calls all run in the scope of one branch built in the constructor;
    /// Insert and Scalar are called unqualified and return the value the tests use as a row's key.
    /// </summary>
    public class SmallModulesTests : HostContext
    {
        /// <summary>
        /// Keys of the seed rows. They are readonly and set once per instance; xUnit builds a new
        /// instance for each test, so every test gets its own branch and people.
        /// </summary>
        private readonly int branchId, classId, sectionId, staffId, adminId, studentId, student2Id, subjectId;

        /// <summary>
        /// Seeds one branch with a class, a section, two staff, two students and a subject. Later
        /// inserts take the earlier keys, so the order of these statements matters.
        /// </summary>
        public SmallModulesTests()
        {
            // Every other seed row and every service call is scoped by this key, which keeps each
            // test's listings apart from other tests' data.
            branchId = Insert("INSERT INTO dbo.BranchMaster (BranchName) VALUES ('Small modules branch')");
            classId = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'IX')", branchId);
            sectionId = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'A')", classId);
            // The designation is linked only to the first staff member, so the leave listing test
            // can expect a designation name for that person.
            int pgt = Insert("INSERT INTO dbo.DesignationMaster (BranchId, DesignationName) VALUES (@0, 'PGT')", branchId);
            staffId = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName, DesignationId) VALUES (@0, 'Asha Rao', @1)", branchId, pgt);
            // A second staff member with no designation; the leave tests use this one as the
            // approving admin and the to-do test as the assigner.
            adminId = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName) VALUES (@0, 'Vikram Sen')", branchId);
            // Roll numbers 1 and 2 for the two students later produce the "1-2" roll range in the
            // class seating report.
            studentId = Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, RollNo) VALUES (@0, @1, @2, 'Anil', 1)", branchId, classId, sectionId);
            student2Id = Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, RollNo) VALUES (@0, @1, @2, 'Bina', 2)", branchId, classId, sectionId);
            subjectId = Insert("INSERT INTO dbo.SubjectMaster (BranchId, SubjectName) VALUES (@0, 'Physics')", branchId);
        }

        // ---- EnquiryBot ----

        private int SaveCategory(string name)
        {
            // Saves a category and returns its new id, read from the single row the save returns
            // in responseObject.
            return SchoolCategory._getInstance.AddUpdateGetSchoolCategory(new SchoolCategoryBO { Action = "save", BranchId = branchId, CategoryName = name, CreatedBy = "1" })
                .responseObject.Single().CategoryId;
        }

        [Fact]
        public void SchoolCategoryIsListedWithItsSubCategoryCount()
        {
            int categoryId = SaveCategory("Labs");
            // One active sub-category under the new category, so the listed count should be
            // exactly 1.
            SchoolSubCategory._getInstance.AddUpdateGetSchoolSubCategory(new SchoolSubCategoryBO { Action = "save", CategoryId = categoryId, BranchId = branchId, SubCategoryName = "Physics lab", IsActive = 1 });

            // A "get" by branch only; Single works because the fresh branch holds just this
            // category.
            var listed = SchoolCategory._getInstance.AddUpdateGetSchoolCategory(new SchoolCategoryBO { Action = "get", BranchId = branchId }).responseObject.Single();

            Assert.Equal("Labs", listed.CategoryName);
            Assert.Equal(1, listed.SubCategoryCount);
        }

        [Fact]
        public void SchoolSubCategoryUpdatedThenDeletedLeavesTheList()
        {
            int categoryId = SaveCategory("Sports");
            // The misspelled name is saved on purpose so the later "update" can be checked by the
            // corrected value.
            int id = SchoolSubCategory._getInstance.AddUpdateGetSchoolSubCategory(new SchoolSubCategoryBO { Action = "save", CategoryId = categoryId, BranchId = branchId, SubCategoryName = "Tenis", IsActive = 1 })
                .responseObject.Single().SubCategoryId;
            SchoolSubCategory._getInstance.AddUpdateGetSchoolSubCategory(new SchoolSubCategoryBO { Action = "update", SubCategoryId = id, CategoryId = categoryId, BranchId = branchId, SubCategoryName = "Tennis", IsActive = 1 });
            var listed = SchoolSubCategory._getInstance.AddUpdateGetSchoolSubCategory(new SchoolSubCategoryBO { Action = "get", CategoryId = categoryId, BranchId = branchId });

            // The "delete" response still returns the row, now marked inactive, which the IsActive
            // assertion reads.
            var deleted = SchoolSubCategory._getInstance.AddUpdateGetSchoolSubCategory(new SchoolSubCategoryBO { Action = "delete", SubCategoryId = id, CategoryId = categoryId, BranchId = branchId });
            var after = SchoolSubCategory._getInstance.AddUpdateGetSchoolSubCategory(new SchoolSubCategoryBO { Action = "get", CategoryId = categoryId, BranchId = branchId });

            Assert.Equal("Tennis", listed.responseObject.Single().SubCategoryName);
            Assert.Equal("Sports", listed.responseObject.Single().CategoryName);
            Assert.Equal(0, deleted.responseObject.Single().IsActive);
            // After the delete a "get" returns a null responseObject rather than an empty list, so
            // callers have to test for null.
            Assert.Null(after.responseObject);
        }

        [Fact]
        public void FacilityImagesAreListedByCategory()
        {
            // Two categories each get one image, so the filtered listing shows whether CategoryId
            // really narrows the result.
            int labs = SaveCategory("Labs"), sports = SaveCategory("Sports");
            SchoolFacilityImage._getInstance.AddUpdateGetSchoolFacilityImage(new SchoolFacilityImageBO { Action = "save", BranchId = branchId, Image = "lab.jpg", Tittle = "Lab", CategoryId = labs, FileType = "image" });
            SchoolFacilityImage._getInstance.AddUpdateGetSchoolFacilityImage(new SchoolFacilityImageBO { Action = "save", BranchId = branchId, Image = "pool.jpg", Tittle = "Pool", CategoryId = sports, FileType = "image" });

            var listed = SchoolFacilityImage._getInstance.AddUpdateGetSchoolFacilityImage(new SchoolFacilityImageBO { Action = "get", BranchId = branchId, CategoryId = sports });

            // Only the image saved under the sports category is expected, in a one-element
            // sequence.
            Assert.Equal(new[] { "pool.jpg" }, listed.responseObject.Select(i => i.Image));
            Assert.Equal("Sports", listed.responseObject[0].CategoryName);
        }

        [Fact]
        public void QuestionsAreListedUnderTheirParentQuestion()
        {
            // A ParentQuestionId of 0 makes this a top-level question; its returned id becomes the
            // parent of the next one.
            int parent = QuestionMaster._getInstance.AddUpdateGetQuestionMaster(new QuestionMasterBO { Action = "save", BranchId = branchId, Question = "Admissions?", Answer = "Open", ParentQuestionId = 0 })
                .responseObject.Single().QuestionId;
            QuestionMaster._getInstance.AddUpdateGetQuestionMaster(new QuestionMasterBO { Action = "save", BranchId = branchId, Question = "Which classes?", Answer = "I to XII", ParentQuestionId = parent });

            // The lookup takes only ParentQuestionId, with no branch, and each returned child
            // carries its parent's question text in ParentQuestion.
            var children = QuestionMaster._getInstance.AddUpdateGetQuestionMaster(new QuestionMasterBO { Action = "GetByParentQuestionId", ParentQuestionId = parent });

            var child = children.responseObject.Single();
            Assert.Equal("Which classes?", child.Question);
            Assert.Equal("Admissions?", child.ParentQuestion);
        }

        [Fact]
        public void ReferOurSchoolPageIsUpdatedAndDeleted()
        {
            // Saves a page and takes its id from the single returned row, for use by the update
            // and delete below.
            int id = ReferOurSchool._getInstance.AddUpdateGetReferOurSchool(new ReferOurSchoolBO { Action = "save", BranchId = branchId, Tittle = "Refer", Description = "Refer a friend" })
                .responseObject.Single().SchoolReferId;
            // The update sends only the title; the listing afterwards still shows the original
            // description, so fields left empty here are not expected to be overwritten.
            ReferOurSchool._getInstance.AddUpdateGetReferOurSchool(new ReferOurSchoolBO { Action = "update", SchoolReferId = id, BranchId = branchId, Tittle = "Refer us" });
            var listed = ReferOurSchool._getInstance.AddUpdateGetReferOurSchool(new ReferOurSchoolBO { Action = "get", BranchId = branchId });

            // After this delete the branch "get" yields a null responseObject, which the last
            // assertion checks.
            ReferOurSchool._getInstance.AddUpdateGetReferOurSchool(new ReferOurSchoolBO { Action = "delete", SchoolReferId = id, BranchId = branchId });

            Assert.Equal("Refer us", listed.responseObject.Single().Tittle);
            Assert.Equal("Refer a friend", listed.responseObject.Single().Description);
            Assert.Null(ReferOurSchool._getInstance.AddUpdateGetReferOurSchool(new ReferOurSchoolBO { Action = "get", BranchId = branchId }).responseObject);
        }

        [Fact]
        public void ReferralIsListedForItsBranchAndAdmittedOnUpdate()
        {
            // A new referral starts with the status "Pending", which the first assertion reads
            // straight from the save response.
            var saved = SchoolReferance._getInstance.AddUpdateGetSchoolReferance(new SchoolReferanceBO { Action = "save", BranchId = branchId, Name = "Neha", MobileNo = "98", AppAccessId = 7 });
            int id = saved.responseObject.Single().ReferId;

            // Setting ReferStatus to "Admitted" is expected to fill AdmissionDate, checked only as
            // not being an empty string.
            var updated = SchoolReferance._getInstance.AddUpdateGetSchoolReferance(new SchoolReferanceBO { Action = "update", ReferId = id, BranchId = branchId, ReferStatus = "Admitted" });
            var byBranch = SchoolReferance._getInstance.AddUpdateGetSchoolReferance(new SchoolReferanceBO { Action = "getbybranchid", BranchId = branchId });

            // The save response is checked here, after the update, so it still shows the status
            // the referral was saved with.
            Assert.Equal("Pending", saved.responseObject[0].ReferStatus);
            Assert.NotEqual("", updated.responseObject.Single().AdmissionDate);
            Assert.Equal("Admitted", byBranch.responseObject.Single().ReferStatus);
        }

        private int SaveSocialMedia(string name)
        {
            // Saves a media detail whose icon name is built from its name and returns the new
            // DetailId.
            return SchoolSocialMediaDetail._getInstance.AddUpdateGetSchoolSocialMediaDetail(new SchoolSocialMediaDetailBO { Action = "save", BranchId = branchId, Name = name, MediaIcon = name + ".png" })
                .responseObject.Single().DetailId;
        }

        [Fact]
        public void SocialMediaDetailIsSavedAndListed()
        {
            int id = SaveSocialMedia("Facebook");
            // The update sends only the new name for an existing DetailId; the listing should show
            // one row with that name, not a second row.
            SchoolSocialMediaDetail._getInstance.AddUpdateGetSchoolSocialMediaDetail(new SchoolSocialMediaDetailBO { Action = "update", DetailId = id, BranchId = branchId, Name = "Instagram" });

            var listed = SchoolSocialMediaDetail._getInstance.AddUpdateGetSchoolSocialMediaDetail(new SchoolSocialMediaDetailBO { Action = "get", BranchId = branchId });

            Assert.Equal("Instagram", listed.responseObject.Single().Name);
        }

        [Fact]
        public void SocialMediaPageLinksAreListedForTheirMedia()
        {
            // Two media details are created so the per-detail page listing can prove it filters by
            // DetailId.
            int facebook = SaveSocialMedia("Facebook"), youtube = SaveSocialMedia("YouTube");
            SchoolSocialMediaPage._getInstance.AddUpdateGetSchoolSocialMediaPage(new SchoolSocialMediaPageBO { Action = "save", DetailId = facebook, BranchId = branchId, PageUrl = "fb/school" });
            SchoolSocialMediaPage._getInstance.AddUpdateGetSchoolSocialMediaPage(new SchoolSocialMediaPageBO { Action = "save", DetailId = youtube, BranchId = branchId, PageUrl = "yt/school" });

            // The "getbydetailid" action returns only the links of the given detail, each joined
            // with its media name.
            var links = SchoolSocialMediaPage._getInstance.AddUpdateGetSchoolSocialMediaPage(new SchoolSocialMediaPageBO { Action = "getbydetailid", DetailId = youtube, BranchId = branchId });

            Assert.Equal("yt/school", links.responseObject.Single().PageUrl);
            Assert.Equal("YouTube", links.responseObject[0].Name);
        }

        [Fact]
        public void AdmissionFormSavesItsBatchesWhichTheBatchTimingMarksSelected()
        {
            // The first batch's id is kept so it can be chosen on the form; the second batch stays
            // unchosen.
            int morning = Insert("INSERT INTO dbo.BatchTiming (BranchId, SubjectName, BatchTime) VALUES (@0, 'Maths', '7-8')", branchId);
            Insert("INSERT INTO dbo.BatchTiming (BranchId, SubjectName, BatchTime) VALUES (@0, 'Science', '8-9')", branchId);

            // The admission form takes the chosen batch ids as a string; here it holds one id, and
            // on success responseCode is "1".
            var saved = StudentAdmissionForm._getInstance.GetStudentAdmissionForm(new StudentAdmissionFormBO
            {
                BranchId = branchId, StudentName = "Kiran", MobileNo1 = "90", DOB = "05-06-2012", BatchTimingIds = morning.ToString(), IsActive = 1
            });
            // The batch listing is asked for one student's form; FormId looks up that form's key
            // by branch and student name.
            var batches = BatchTiming._getInstance.GetBatchTiming(new BatchTimingBO { Action = "GET", BranchId = branchId, StudentId = FormId("Kiran").ToString() });

            Assert.Equal("1", saved.responseCode);
            Assert.Equal(("Kiran", morning.ToString()), (saved.responseObject.Single().StudentName, saved.responseObject[0].BatchTimingIds));
            // In insertion order, the chosen batch is flagged 1 and the other 0, so isSelected
            // shows which batches the form saved.
            Assert.Equal(new[] { 1, 0 }, batches.responseObject.Select(b => b.isSelected));
        }

        [Fact]
        public void BatchTimingListsTheBranchBatches()
        {
            Insert("INSERT INTO dbo.BatchTiming (BranchId, SubjectName, BatchTime) VALUES (@0, 'English', '9-10')", branchId);

            // A StudentId of "0" names no saved form, so every branch batch is expected to come
            // back unselected.
            var batches = BatchTiming._getInstance.GetBatchTiming(new BatchTimingBO { Action = "GET", BranchId = branchId, StudentId = "0" });

            Assert.Equal("English", batches.responseObject.Single().SubjectName);
            Assert.Equal(0, batches.responseObject[0].isSelected);
        }

        private int FormId(string name)
        {
            // Reads the admission form row's key by branch and student name; it assumes one such
            // row, as each test makes at most one.
            return Convert.ToInt32(Scalar("SELECT StudentId FROM dbo.BhatiaClassesAdmissionForm WHERE BranchId = @0 AND StudentName = @1", branchId, name));
        }

        [Fact]
        public void EnquiryBotRequiredNamesAndUnknownIdsReachTheErrorBranch()
        {
            // An empty category name is expected to come back with the message "Data Not
            // Available".
            var noName = SchoolCategory._getInstance.AddUpdateGetSchoolCategory(new SchoolCategoryBO { Action = "save", BranchId = branchId, CategoryName = "" });
            // A DetailId of -1 matches no row, so the update is expected to return the same "Data
            // Not Available" message.
            var unknown = SchoolSocialMediaDetail._getInstance.AddUpdateGetSchoolSocialMediaDetail(new SchoolSocialMediaDetailBO { Action = "update", DetailId = -1, BranchId = branchId, Name = "X" });
            // No mobile number is given, and the form save is expected to fail with responseCode
            // "0".
            var noMobile = StudentAdmissionForm._getInstance.GetStudentAdmissionForm(new StudentAdmissionFormBO { BranchId = branchId, StudentName = "Lata", DOB = "01-01-2012" });

            Assert.Equal("Data Not Available", noName.responseMessage);
            Assert.Equal("Data Not Available", unknown.responseMessage);
            Assert.Equal("0", noMobile.responseCode);
        }

        // ---- HR ----

        private int SaveJob(string title)
        {
            // Saves a job with two vacancies, then finds its id by title in the branch's job list,
            // because the save result is not used.
            NewJob._getInstance.SaveUpdateNewJob(new NewJobBO { Action = "save", BranchId = branchId, JobTitle = title, NoOfvacancies = 2, Salary = 30000, JobValidDate = "31-12-2030", IsActive = "1" });
            // Single throws if two jobs in the branch share the title, so each caller uses a
            // distinct title.
            return NewJob._getInstance.GetNewJob(new NewJobBO { Action = "get", BranchId = branchId }).responseObject[0].NewJobList.Single(j => j.JobTitle == title).Id;
        }

        [Fact]
        public void NewJobIsListedAndShortlistedSeekersAreCounted()
        {
            int jobId = SaveJob("PGT Maths");
            NewJob._getInstance.SaveUpdateNewJob(new NewJobBO { Action = "update", Id = jobId, BranchId = branchId, JobTitle = "PGT Mathematics", NoOfvacancies = 3, IsActive = "1" });
            // Two seekers apply to the same job, which gives an applicant total of 2 later.
            JobSeeker._getInstance.SaveJobSeekerProfileandApplyForJob(new JobSeekerBO { Name = "Ravi", MobileNo = "911", JobListId = new List<JobListId> { new JobListId { JobId = jobId, BranchId = branchId } } });
            JobSeeker._getInstance.SaveJobSeekerProfileandApplyForJob(new JobSeekerBO { Name = "Sita", MobileNo = "912", JobListId = new List<JobListId> { new JobListId { JobId = jobId, BranchId = branchId } } });
            // The "APPLY" listing returns every applicant for the job; the first seeker's
            // JobSeekerId is taken from it for shortlisting.
            int raviId = NewJob._getInstance.GetApplyForJobUserandShortListUserDetails(new NewJobBO { JobId = jobId, Action = "APPLY" })
                .responseObject[0].ShortedUnShortedJobSeekerList.Single(s => s.Name == "Ravi").JobSeekerId;

            // Shortlisting and the mail history both take a list of job and seeker pairs; here
            // each list holds one pair.
            var shortlisted = NewJob._getInstance.SaveShortListJobSeekerForJob(new NewJobBO { ShortListUser = new List<ShortListUser> { new ShortListUser { JobId = jobId, JobSeekerId = raviId } } });
            // Records an interview mail for the shortlisted seeker; it is expected to succeed with
            // responseCode "1" like the shortlist.
            var mailed = NewJob._getInstance.SaveMailHistoryOfJobSeeker(new NewJobBO { ShortListUser = new List<ShortListUser> { new ShortListUser { JobId = jobId, JobSeekerId = raviId, Title = "Interview", MailMessage = "Monday 10am" } } });
            var job = NewJob._getInstance.GetJobListWithTotalJobSeekerandShortList(new NewJobBO { BranchId = branchId }).responseObject[0].NewJobList.Single();
            var list = NewJob._getInstance.GetApplyForJobUserandShortListUserDetails(new NewJobBO { JobId = jobId, Action = "SHORTLIST" });

            Assert.Equal(new[] { "1", "1" }, new[] { shortlisted.responseCode, mailed.responseCode });
            Assert.Equal("PGT Mathematics", job.JobTitle);
            // Totals come back as strings: two applicants and one shortlisted.
            Assert.Equal(new[] { "2", "1" }, new[] { job.TotalAppler, job.TotalShortList });
            // The "SHORTLIST" listing holds only the shortlisted seeker, not the second applicant.
            Assert.Equal("Ravi", list.responseObject[0].ShortedUnShortedJobSeekerList.Single().Name);
        }

        [Fact]
        public void JobSeekerApplyingAgainIsOneApplicant()
        {
            int jobId = SaveJob("TGT English");
            // The same BO instance is sent twice so the second call repeats the exact name, mobile
            // and job.
            var seeker = new JobSeekerBO { Name = "Mohan", MobileNo = "913", JobListId = new List<JobListId> { new JobListId { JobId = jobId, BranchId = branchId } } };

            var first = JobSeeker._getInstance.SaveJobSeekerProfileandApplyForJob(seeker);
            // The repeated application is not counted again: the job's applicant total stays at 1.
            JobSeeker._getInstance.SaveJobSeekerProfileandApplyForJob(seeker);
            // An empty name is refused with responseCode "0", even though the job list is empty
            // too.
            var noName = JobSeeker._getInstance.SaveJobSeekerProfileandApplyForJob(new JobSeekerBO { Name = "", MobileNo = "1", JobListId = new List<JobListId>() });

            Assert.Equal("1", first.responseCode);
            Assert.Equal("0", noName.responseCode);
            Assert.Equal("1", NewJob._getInstance.GetJobListWithTotalJobSeekerandShortList(new NewJobBO { BranchId = branchId }).responseObject[0].NewJobList.Single().TotalAppler);
        }

        // ---- Leave ----

        [Fact]
        public void CommonLeaveIsCountedThenBlocksTheSameDays()
        {
            // A leave type is seeded directly so the type listing has exactly one row to return.
            int typeId = Insert("INSERT INTO quaretia.LeaveType (BranchId, LeaveTypeName) VALUES (@0, 'Casual')", branchId);
            var types = LeaveMasterCommon._getInstance.GetLeaveTypeNew(new LeaveMasterCommonBO { BranchId = branchId });
            // The same check request is sent before and after the save, so the two results show
            // what the save changed.
            var check = new LeaveMasterCommonBO { BranchId = branchId, StaffId = staffId, LeaveTypeId = typeId, FromDate = "10-03-2030", FromDateStatus = "Second Half", ToDate = "11-03-2030", ToDateStatus = "Full" };

            // The expected count is 1.5: the second half of the first day counts 0.5 and the full
            // second day counts 1.
            var count = LeaveMasterCommon._getInstance.GetCheckLeaveStatusForAppliedDate(check);
            var saved = LeaveMasterCommon._getInstance.SaveCommonLeave(new StaffCommonLeaveBO { LeaveTypeId = typeId, BranchId = branchId, StaffId = staffId, FromDate = "10-03-2030", FromDateStatus = "Second Half", ToDate = "11-03-2030", ToDateStatus = "Full", Reason = "Family" });
            var again = LeaveMasterCommon._getInstance.GetCheckLeaveStatusForAppliedDate(check);
            // A to-date earlier than the from-date is refused with responseCode "0"; this check is
            // for the admin staff, who has no leave, so the refusal comes from the range.
            var backwards = LeaveMasterCommon._getInstance.GetCheckLeaveStatusForAppliedDate(new LeaveMasterCommonBO { BranchId = branchId, StaffId = adminId, FromDate = "12-03-2030", ToDate = "11-03-2030" });

            Assert.Equal("Casual", types.responseObject.Single().LeaveTypeName);
            // A decimal literal, because LeaveCount can hold half days.
            Assert.Equal(1.5m, count.responseObject.Single().LeaveCount);
            Assert.Equal("1", saved.responseCode);
            // The same days are already taken by the saved leave, so the repeated check returns
            // "0".
            Assert.Equal("0", again.responseCode);
            Assert.Equal("0", backwards.responseCode);
        }

        [Fact]
        public void LeaveSheetCountsTheApprovedDaysOfTheMonth()
        {
            // The first day of the current month anchors the seeded leaves, so the test passes
            // whenever it runs.
            DateTime first = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            // An approved leave runs from the last day of the previous month to the second day of
            // this month; only days 1 and 2 fall in the month, which gives 2 leave days.
            Insert("INSERT INTO schoolapp.StaffLeave (StaffId, BranchId, FromDate, Todate, LeaveStatus) VALUES (@0, @1, @2, @3, 'Approved')", staffId, branchId, first.AddDays(-1), first.AddDays(1));
            // A rejected leave inside the month is expected to add nothing to the count.
            Insert("INSERT INTO schoolapp.StaffLeave (StaffId, BranchId, FromDate, Todate, LeaveStatus) VALUES (@0, @1, @2, @3, 'Rejected')", staffId, branchId, first.AddDays(5), first.AddDays(6));

            var sheet = StaffLeaveSheet._getInstance.GetAttendanceDayStaffLeaveReport(new StaffLeaveSheetBO { BranchId = branchId, Month = DateTime.Today.Month.ToString() });

            // The report comes back as one row whose dtasstring holds a JSON array with one entry
            // per staff member.
            var rows = JArray.Parse(sheet.responseObject.Single().dtasstring);
            Assert.Equal(2, (int)rows.Single(r => (string)r["StaffName"] == "Asha Rao")["LeaveDays"]);
            // Staff with no leave are still listed, with 0 days, not left out.
            Assert.Equal(0, (int)rows.Single(r => (string)r["StaffName"] == "Vikram Sen")["LeaveDays"]);
        }

        // ---- School ----

        private StaffLeaveList LeaveOf(int staff, string from, string to)
        {
            // Builds one full-day leave item for a staff member in the test branch, addressed to
            // the admin staff by id.
            return new StaffLeaveList { StaffId = staff, BranchId = branchId, FromDate = from, Todate = to, Daytype = "Full", Remarks = "Fever", AdminId = adminId.ToString() };
        }

        [Fact]
        public void StaffLeaveIsSentToTheAdminWhoApprovesIt()
        {
            // The leave runs over two days, which later shows as a LeaveDuration of "2.0" in the
            // admin listing.
            var applied = StaffLeave._getInstance.SaveStaffLeave(new StaffLeaveBO { CreatedBy = staffId, StaffLeaveList = new List<StaffLeaveList> { LeaveOf(staffId, "01-04-2030", "02-04-2030") } });
            var mine = StaffLeave._getInstance.getStaffLeaveByStaffId(new StaffLeaveBO { StaffId = staffId, BranchId = branchId });
            // The staff member's own listing gives the new LeaveId, needed for the approval below.
            int leaveId = mine.responseObject[0].StaffLeaveList.Single().LeaveId;

            // The admin approves by LeaveId with a remark; the call succeeds with "1".
            var approved = StaffLeave._getInstance.ApproveStaffLeaveByLeaveAdmin(new StaffLeaveBO { CreatedBy = adminId, BranchId = branchId, StaffLeaveList = new List<StaffLeaveList> { new StaffLeaveList { LeaveId = leaveId, LeaveStatus = "Approved", ApprovedRemarks = "ok" } } });
            // Deciding the same leave again, here rejecting it, is refused with "0" once it is
            // already approved.
            var again = StaffLeave._getInstance.ApproveStaffLeaveByLeaveAdmin(new StaffLeaveBO { CreatedBy = adminId, BranchId = branchId, StaffLeaveList = new List<StaffLeaveList> { new StaffLeaveList { LeaveId = leaveId, LeaveStatus = "Rejected" } } });
            // Empty date strings with the status "Approved" ask for the admin's approved leaves,
            // which here is just the one leave.
            var forAdmin = StaffLeave._getInstance.GetStaffLeaveListForSchoolAdmin(new StaffLeaveBO { AdminId = adminId, BranchId = branchId, StaffLeaveList = new List<StaffLeaveList> { new StaffLeaveList { FromDate = "", Todate = "", LeaveStatus = "Approved" } } });

            Assert.Equal("1", applied.responseCode);
            Assert.Equal(new[] { "1", "0" }, new[] { approved.responseCode, again.responseCode });
            var listed = forAdmin.responseObject[0].StaffLeaveList.Single();
            // The listing joins the applicant's name and designation, the admin's name, and the
            // leave duration as text.
            Assert.Equal(new[] { "Asha Rao", "PGT", "Vikram Sen", "2.0" }, new[] { listed.StaffName, listed.DesignationName, listed.AdminName, listed.LeaveDuration });
        }

        [Fact]
        public void StaffLeaveCanBeCancelledWhilePendingAndOverlapsAreRefused()
        {
            // A one-day leave is saved first so the next, longer request overlaps it.
            StaffLeave._getInstance.SaveStaffLeave(new StaffLeaveBO { CreatedBy = staffId, StaffLeaveList = new List<StaffLeaveList> { LeaveOf(staffId, "01-05-2030", "01-05-2030") } });
            // The range includes the already saved day, so the save is refused with "0".
            var overlap = StaffLeave._getInstance.SaveStaffLeave(new StaffLeaveBO { CreatedBy = staffId, StaffLeaveList = new List<StaffLeaveList> { LeaveOf(staffId, "01-05-2030", "03-05-2030") } });
            StaffLeave._getInstance.SaveStaffLeave(new StaffLeaveBO { CreatedBy = staffId, StaffLeaveList = new List<StaffLeaveList> { LeaveOf(staffId, "10-05-2030", "10-05-2030") } });
            // Collects the ids of the two saved leaves in the order the staff listing returns
            // them.
            int[] ids = StaffLeave._getInstance.getStaffLeaveByStaffId(new StaffLeaveBO { StaffId = staffId, BranchId = branchId }).responseObject[0].StaffLeaveList.Select(l => l.LeaveId).ToArray();

            // The staff cancels the first listed leave while it is still pending.
            var cancelled = StaffLeave._getInstance.CancelStaffLeaveByStaff(new StaffLeaveBO { Action = "CANCEL", LeaveId = ids[0], StaffId = staffId, BranchId = branchId, CancelBy = staffId });
            // The admin then rejects both ids in one call, which still succeeds; the final listing
            // shows the cancelled leave kept as "Cancelled".
            var byAdmin = StaffLeave._getInstance.ApproveOrCancelLeaveOfStaffByAdmin(new StaffLeaveBO { CreatedBy = adminId, BranchId = branchId, Status = "Rejected", StaffLeaveList = ids.Select(i => new StaffLeaveList { LeaveId = i }).ToList() });
            // By now no leave is pending, since one is rejected and one cancelled, so this
            // approval of both is refused with "0".
            var pendingOnly = StaffLeave._getInstance.ApproveOrCancelLeaveOfStaff(new StaffLeaveBO { CreatedBy = adminId, BranchId = branchId, Status = "Approved", StaffLeaveList = ids.Select(i => new StaffLeaveList { LeaveId = i }).ToList() });
            var web = StaffLeave._getInstance.GetStaffLeaveListForSchoolAdminForWeb(new StaffLeaveBO { BranchId = branchId, StaffLeaveList = new List<StaffLeaveList> { new StaffLeaveList { FromDate = "01-05-2030", Todate = "31-05-2030", LeaveStatus = "All" } } });

            Assert.Equal(new[] { "0", "1", "1", "0" }, new[] { overlap.responseCode, cancelled.responseCode, byAdmin.responseCode, pendingOnly.responseCode });
            // Ordering by LeaveId makes the check independent of listing order: the older leave
            // ends up "Rejected" and the newer one "Cancelled".
            Assert.Equal(new[] { "Rejected", "Cancelled" }, web.responseObject[0].StaffLeaveList.OrderBy(l => l.LeaveId).Select(l => l.LeaveStatus));
        }

        [Fact]
        public void SavedNotificationPermissionIsReadBackForTheStaff()
        {
            // Two notification menus are seeded; only the first is given a permission, so the
            // second shows the default status.
            int homework = Insert("INSERT INTO dbo.NotificationMenu (MenuName, CategoryId) VALUES ('Homework', @0)", branchId);
            int fees = Insert("INSERT INTO dbo.NotificationMenu (MenuName, CategoryId) VALUES ('Fees', @0)", branchId);

            // Applies the permission list to every staff member in staffList; here one menu is
            // enabled for one staff member.
            var saved = SaveNotificationSetting._getInstance.SaveStaffNotificationPermission(new SaveNotificationSettingBO
            {
                BranchId = branchId, CreatedBy = adminId,
                staffNotificationPermissionList = new List<StaffNotificationPermissionList> { new StaffNotificationPermissionList { MenuId = homework, NotificationStatus = 1 } },
                staffList = new List<StaffList> { new StaffList { StaffId = staffId } }
            });
            // Reads back the staff member's settings for every menu in the category, including
            // menus never saved.
            var read = NotificationSetting._getInstance.GetNotificationSettingByStaffId(new NotificationSettingBO { BranchId = branchId, StaffId = staffId, CategoryId = branchId });

            Assert.Equal("1", saved.responseCode);
            // Results are compared as "menu:status" strings in seeding order; the menu with no
            // saved permission reads 0.
            Assert.Equal(new[] { "Homework:1", "Fees:0" }, read.responseObject.Select(m => m.MenuName + ":" + m.NotificationStatus));
        }

        [Fact]
        public void NotificationPermissionNeedsStaffAndMenus()
        {
            // An empty permission list makes the save fail even though a staff member is given.
            var saved = SaveNotificationSetting._getInstance.SaveStaffNotificationPermission(new SaveNotificationSettingBO
            {
                BranchId = branchId, staffNotificationPermissionList = new List<StaffNotificationPermissionList>(), staffList = new List<StaffList> { new StaffList { StaffId = staffId } }
            });

            Assert.Equal("0", saved.responseCode);
        }

        // ---- SittingPlanner ----

        private int BuildingFloorRoom(out int buildingId, out int floorId)
        {
            // Each master service answers an "Add" with the branch's full list as a JSON string,
            // so the single new row's id is read from that array.
            JArray buildings = JArray.Parse(BuildingMaster._getInstance.AddDeleteUpdateGetBuilding(new BuildingMasterBO { Action = "Add", BranchId = branchId, BulidingName = "Main" }).responseObject[0].BuildingJSONData);
            buildingId = (int)buildings.Single()["BuildingMasterId"];
            // The floor is created under the new building, and its id is read back the same way.
            JArray floors = JArray.Parse(FloorMaster._getInstance.AddDeleteUpdateGetFloor(new FloorMasterBO { Action = "Add", BranchId = branchId, BuildingMasterId = buildingId, FloorName = "Ground" }).responseObject[0].FloorJSONData);
            floorId = (int)floors.Single()["FloorMasterId"];
            // Returns the room id; the building and floor ids come back through the out
            // parameters.
            JArray rooms = JArray.Parse(RoomMaster._getInstance.AddDeleteUpdateGetRoom(new RoomMasterBO { Action = "Add", BranchId = branchId, FloorMasterId = floorId, RoomName = "R1" }).responseObject[0].RoomJSONData);
            return (int)rooms.Single()["RoomMasterId"];
        }

        [Fact]
        public void BuildingWithFloorsIsNotDeletedUntilItsFloorIs()
        {
            BuildingFloorRoom(out int buildingId, out int floorId);
            BuildingMaster._getInstance.AddDeleteUpdateGetBuilding(new BuildingMasterBO { Action = "Update", BuildingMasterId = buildingId, BranchId = branchId, BulidingName = "Main block" });

            // The building still has a floor, so the delete is refused with "0".
            var refused = BuildingMaster._getInstance.AddDeleteUpdateGetBuilding(new BuildingMasterBO { Action = "Delete", BuildingMasterId = buildingId, BranchId = branchId });
            // The floor still has a room, so its delete is refused too.
            var floorRefused = FloorMaster._getInstance.AddDeleteUpdateGetFloor(new FloorMasterBO { Action = "Delete", FloorMasterId = floorId, BranchId = branchId });

            Assert.Equal("0", refused.responseCode);
            Assert.Equal("0", floorRefused.responseCode);
            // A refused delete still returns the building list, which also shows that the earlier
            // update renamed the building.
            Assert.Equal("Main block", (string)JArray.Parse(refused.responseObject[0].BuildingJSONData).Single()["BulidingName"]);
        }

        [Fact]
        public void FloorAndRoomAreUpdatedAndDeleted()
        {
            int roomId = BuildingFloorRoom(out int buildingId, out int floorId);
            FloorMaster._getInstance.AddDeleteUpdateGetFloor(new FloorMasterBO { Action = "Update", FloorMasterId = floorId, BranchId = branchId, FloorName = "First" });
            RoomMaster._getInstance.AddDeleteUpdateGetRoom(new RoomMasterBO { Action = "Update", RoomMasterId = roomId, BranchId = branchId, RoomName = "Lab" });
            // The "Get" action filters rooms by floor, and each room row carries its floor's name.
            var rooms = RoomMaster._getInstance.AddDeleteUpdateGetRoom(new RoomMasterBO { Action = "Get", BranchId = branchId, FloorMasterId = floorId });

            // The room is deleted before the floor, since a floor with rooms cannot be deleted.
            var roomGone = RoomMaster._getInstance.AddDeleteUpdateGetRoom(new RoomMasterBO { Action = "Delete", RoomMasterId = roomId, BranchId = branchId });
            var floorGone = FloorMaster._getInstance.AddDeleteUpdateGetFloor(new FloorMasterBO { Action = "Delete", FloorMasterId = floorId, BranchId = branchId });

            Assert.Equal("Lab", (string)JArray.Parse(rooms.responseObject[0].RoomJSONData).Single()["RoomName"]);
            Assert.Equal("First", (string)JArray.Parse(rooms.responseObject[0].RoomJSONData).Single()["FloorName"]);
            // No rooms remain after the delete, so RecordCount is 0.
            Assert.Equal(0, roomGone.RecordCount);
            // With its room gone the floor can be deleted, leaving an empty JSON array.
            Assert.Equal("[]", floorGone.responseObject[0].FloorJSONData);
        }

        [Fact]
        public void StudentsSeatedOnBenchesAreShownByRoomAndClass()
        {
            int roomId = BuildingFloorRoom(out int buildingId, out int floorId);
            // Sets up the room's benches for one date and shift: 10 benches with 2 students per
            // desk, which the plan reports as a capacity of 20.
            var benches = BenchMaster._getInstance.AddDeleteUpdateGetBench(new BenchMasterBO
            {
                Action = "Save", BranchId = branchId, Date = "15-03-2030", Shift = 1,
                BenchMasterList = new List<BenchMasterList> { new BenchMasterList { RoomMasterId = roomId, Bench = "10", StudentPerDesk = 2, Rows = 5 } }
            });
            var seats = new List<AssignBenchToStudentList>
            {
                new AssignBenchToStudentList { StudentId = studentId, RoomId = roomId, StudentPerDesk = 2 },
                new AssignBenchToStudentList { StudentId = student2Id, RoomId = roomId, StudentPerDesk = 2 }
            };
            // Both students are seated in the same room for the same date and shift.
            var assigned = BenchMaster._getInstance.AssignBenchToStudent(new BenchMasterBO { BranchId = branchId, BuildingMasterId = buildingId, Date = "15-03-2030", Shift = 1, AssignBenchToStudentList = seats });
            // Assigning the same students again for that date and shift is refused with "0".
            var twice = BenchMaster._getInstance.AssignBenchToStudent(new BenchMasterBO { BranchId = branchId, BuildingMasterId = buildingId, Date = "15-03-2030", Shift = 1, AssignBenchToStudentList = seats });

            var structure = RoomMaster._getInstance.GetStudentSittingStructure(new RoomMasterBO { BranchId = branchId, FromDate = "15-03-2030", ToDate = "15-03-2030" });
            var byClass = RoomMaster._getInstance.GetSittingRecordForClass(new RoomMasterBO { BranchId = branchId, Shift = 1 });
            var plan = RequiredData._getInstance.StudentPlanRecord(new RequiredDataBO { BranchId = branchId, BuildingMasterId = buildingId, Date = "15-03-2030", Shift = 1 });
            var bench = JArray.Parse(BenchMaster._getInstance.AddDeleteUpdateGetBench(new BenchMasterBO { Action = "Get", BranchId = branchId, Date = "15-03-2030", Shift = 1 }).responseObject[0].RoomFilledJSONData);

            Assert.Equal("1", benches.responseCode);
            Assert.Equal(new[] { "1", "0" }, new[] { assigned.responseCode, twice.responseCode });
            var room = structure.responseObject[0].SittingPlanner.Single();
            Assert.Equal("R1", room.RoomName);
            Assert.Equal(new[] { "Anil", "Bina" }, room.SittingPlannerList.Select(s => s.StudentName));
            // With two students per desk, both students land on bench 1.
            Assert.Equal(new[] { 1, 1 }, room.SittingPlannerList.Select(s => s.Bench));
            // The class report gives the seated roll numbers as a range, here 1 and 2 joined as
            // "1-2".
            Assert.Equal("1-2", byClass.responseObject[0].SittingPlanner.Single().SittingPlannerList.Single().ToFromRollNo);
            // The plan reports the room's capacity of 20 (10 benches times 2 per desk) and the 2
            // students seated.
            Assert.Equal(new[] { 20, 2 }, new[] { (int)JArray.Parse(plan.responseObject[0].RequiredJSONData).Single()["Capacity"], (int)JArray.Parse(plan.responseObject[0].RequiredJSONData).Single()["Filled"] });
            Assert.Equal(2, (int)bench.Single()["Filled"]);

            // Renames made after seating show up in the seating reports, so the reports take names
            // from the masters at read time.
            RoomMaster._getInstance.AddDeleteUpdateGetRoom(new RoomMasterBO { Action = "Update", RoomMasterId = roomId, BranchId = branchId, RoomName = "Lab_1" });
            BuildingMaster._getInstance.AddDeleteUpdateGetBuilding(new BuildingMasterBO { Action = "Update", BuildingMasterId = buildingId, BranchId = branchId, BulidingName = "Main_block" });
            Assert.Equal("Lab_1", RoomMaster._getInstance.GetStudentSittingStructure(new RoomMasterBO { BranchId = branchId, FromDate = "15-03-2030", ToDate = "15-03-2030" }).responseObject[0].SittingPlanner.Single().RoomName);
            Assert.Equal("Main_block", RoomMaster._getInstance.GetSittingRecordForClass(new RoomMasterBO { BranchId = branchId, Shift = 1 }).responseObject[0].SittingPlanner.Single().BuildingName);
        }

        [Fact]
        public void ClassSeatsAreRemovedAndUnseatedStudentsListed()
        {
            int roomId = BuildingFloorRoom(out int buildingId, out int floorId);
            // Only the first student is seated for this date and shift, leaving the second
            // unseated.
            BenchMaster._getInstance.AssignBenchToStudent(new BenchMasterBO
            {
                BranchId = branchId, BuildingMasterId = buildingId, Date = "16-03-2030", Shift = 2,
                AssignBenchToStudentList = new List<AssignBenchToStudentList> { new AssignBenchToStudentList { StudentId = studentId, RoomId = roomId, StudentPerDesk = 1 } }
            });
            // The section summary gives the enrolled and seated counts, and StudentJSONData lists
            // the students not yet seated.
            var before = RequiredData._getInstance.GetClassandSection(new RequiredDataBO { BranchId = branchId, Date = "16-03-2030", Shift = 2 });
            // Lists all students of the given class and section, here both seed students.
            var students = RequiredData._getInstance.GetStudentRecordClassandSectionwise(new RequiredDataBO { Action = "GET", ClassandSectionList = new List<ClassandSectionList> { new ClassandSectionList { ClassId = classId, SectionId = sectionId } } });

            // The "DELETE" action takes the seats away from the whole class and section for that
            // date and shift.
            var removed = RoomMaster._getInstance.UpdateBenchAssignToStudentProc(new RoomMasterBO { Action = "DELETE", BranchId = branchId, ClassId = classId, SectionId = sectionId, Date = "16-03-2030", Shift = 2 });

            var sections = JArray.Parse(before.responseObject[0].RequiredJSONData);
            // Two students are enrolled in the section and one is seated.
            Assert.Equal(new[] { 2, 1 }, new[] { (int)sections.Single()["Students"], (int)sections.Single()["Seated"] });
            Assert.Equal("Bina", (string)JArray.Parse(before.responseObject[0].StudentJSONData).Single()["StudentName"]);
            Assert.Equal(2, students.RecordCount);
            Assert.Equal("1", removed.responseCode);
            // After the removal no room has anyone seated, so the JSON array is empty.
            Assert.Equal("[]", removed.responseObject.Single().RoomJSONData);
        }

        // ---- TimeTable ----

        [Fact]
        public void TimeTableKeepsLecturesAllocationsAndTeachersApart()
        {
            // Creates lecture 1 with its time slot; the response lists the branch's lectures.
            var lectures = TimeTableApi._getInstance.AddUpdateLecture(new TimeTableBO { Action = "new", BranchId = branchId, lectureNo = 1, lectureTime = "8:00-8:40" });
            var details = TimeTableApi._getInstance.ManageLectureDetails(new ManageAllocationBO { Action = "get", BranchId = branchId });
            // This BO is sent twice unchanged so the second allocation is a duplicate.
            var allocation = new ManageAllocationBO { Action = "new", BranchId = branchId, ClassId = classId, SectionId = sectionId, SubjectId = subjectId, TeacherId = staffId, Counting = 6 };
            var allocated = TimeTableApi._getInstance.GetUpdateManageAllocation(allocation);
            // The same class, section, subject and teacher allocation again is refused with "0".
            var duplicate = TimeTableApi._getInstance.GetUpdateManageAllocation(allocation);
            // Places the teacher's subject in lecture 1 on one day; this object is reused and
            // changed below.
            var lecture = new ManageAllocationBO { Action = "new", BranchId = branchId, ClassId = classId, SectionId = sectionId, SubjectId = subjectId, TeacherId = staffId, Tday = "Monday", Lecture = 1 };
            var placed = TimeTableApi._getInstance.ManageTimeTableMaster(lecture);
            int otherSection = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'B')", classId);
            // Changing only the section makes the second placement ask for the same teacher, day
            // and lecture in another section.
            lecture.SectionId = otherSection;
            // The teacher is already busy in that slot, so the placement is refused with "0".
            var teacherBusy = TimeTableApi._getInstance.ManageTimeTableMaster(lecture);
            var classwise = TimeTableApi._getInstance.GetClasswiseTimeTable(new ManageAllocationBO { BranchId = branchId, ClassId = classId, SectionId = sectionId, Day = "Monday" });
            var teacherwise = TimeTableApi._getInstance.GetTeacherwiseTimeTable(new ManageAllocationBO { BranchId = branchId, SectionId = staffId, Day = "Monday" });

            Assert.Equal("8:00-8:40", lectures.responseObject[0].lectureList.Single().lectureTime);
            Assert.Equal(1, details.responseObject[0].ManageAllocationWorkList.Single().lectNo);
            // The first allocation succeeds and the duplicate is refused.
            Assert.Equal(new[] { "1", "0" }, new[] { allocated.responseCode, duplicate.responseCode });
            Assert.Equal("Physics", allocated.responseObject[0].ManageAllocationWorkList.Single().SubjectName);
            // The first placement succeeds and the clashing one is refused.
            Assert.Equal(new[] { "1", "0" }, new[] { placed.responseCode, teacherBusy.responseCode });
            Assert.Equal("8:00-8:40", (string)JArray.Parse(classwise.responseObject[0].ClassWiseTimetable).Single()["LectureTime"]);
            Assert.Equal("Physics", (string)JArray.Parse(teacherwise.responseObject[0].TeacherwiseTimeTable).Single()["SubjectName"]);
        }

        [Fact]
        public void TeacherAndClassNotAvailableLecturesAreListedByDay()
        {
            // Marks lectures 2 and 5 as unavailable for the staff member on each day from Fromdate
            // to Todate, here two days.
            var teacher = TimeTableApi._getInstance.lectNotAvail(new ManageAllocationBO
            {
                Action = "insert", BranchId = branchId, StaffId = staffId, Fromdate = "03/04/2030", Todate = "03/05/2030",
                LectNotAvailList = new List<LectNotAvailList> { new LectNotAvailList { LectNo = 2 }, new LectNotAvailList { LectNo = 5 } }
            });
            // The "delete" action clears one date and returns what remains.
            var cleared = TimeTableApi._getInstance.lectNotAvail(new ManageAllocationBO { Action = "delete", BranchId = branchId, StaffId = staffId, Date = "03/04/2030", LectNotAvailList = new List<LectNotAvailList>() });
            // Marks lecture 3 unavailable for one section of the class on one date.
            var classMarked = TimeTableApi._getInstance.ClassNotAvail(new TimeTableBO
            {
                Action = "insert", BranchId = branchId, ClassId = classId, Date = "03/06/2030",
                ClassNotAvailList = new List<ClassNotAvailList> { new ClassNotAvailList { LectNo = 3, SectionId = sectionId } }
            });

            // Each day is listed once, with its lecture numbers joined by commas.
            Assert.Equal(new[] { "03/04/2030:2,5", "03/05/2030:2,5" }, teacher.responseObject[0].LectNotAvailList.Select(l => l.Date + ":" + l.LectureNo));
            // Only the second of the two days is left after the delete.
            Assert.Equal(new[] { "03/05/2030" }, cleared.responseObject[0].LectNotAvailList.Select(l => l.Date));
            // The class entry carries the section's name together with the lecture number.
            Assert.Equal("A:3", classMarked.responseObject[0].ClassNotAvailList.Select(c => c.SectionName + ":" + c.LectureNo).Single());
        }

        // ---- Todo ----

        [Fact]
        public void TodoWorkIsAssignedEnteredAndReported()
        {
            // The "new" response lists the branch's works, so right after the first save it holds
            // only that work.
            var works = TodoApi._getInstance.AddUpdateDeactivateWork(new TodoBO { Action = "new", BranchId = branchId, Work = "Check copies", CreatedBy = adminId });
            TodoApi._getInstance.AddUpdateDeactivateWork(new TodoBO { Action = "new", BranchId = branchId, Work = "Fill register", CreatedBy = adminId });
            // The "get" action returns both works, and their ids are then assigned to the staff
            // member.
            int[] workIds = TodoApi._getInstance.AddUpdateDeactivateWork(new TodoBO { Action = "get", BranchId = branchId }).responseObject[0].Todoworklist.Select(w => w.WorkId).ToArray();
            // Both works are assigned in one "insertupdate" call, and the response names the
            // assigner.
            var assigned = TodoApi._getInstance.AddUpdateAssignWork(new TodoBO
            {
                Action = "insertupdate", BranchId = branchId, StaffId = staffId,
                AssignTodoList = workIds.Select(w => new AssignTodoList { BranchId = branchId, StaffId = staffId, WorkId = w, AssignStatus = 1, CreatedBy = adminId }).ToList()
            });
            // An entry is recorded for the first work only, with a day-level remark in Remark and
            // a per-work remark in Remarks.
            var entered = TodoApi._getInstance.AddUpdateAssignedWorkEntry(new TodoBO
            {
                Action = "insertupdate", BranchId = branchId, StaffId = staffId, Date = "20-03-2030", Remark = "Busy day",
                AssignedWorkEntryList = new List<AssignworkEntry> { new AssignworkEntry { BranchId = branchId, StaffId = staffId, WorkId = workIds[0], Status = 1, Remarks = "All done" } }
            });
            // The day's report holds one row for the staff member, whose WorkStatusId opens the
            // single-staff detail.
            var report = TodoApi._getInstance.GetToDoReport(new TodoBO { BranchId = branchId, Date = "20-03-2030" }).responseObject[0].ToDoReportDetail.Single();
            var single = TodoApi._getInstance.ToDoReportSingleStaff(new TodoBO { BranchId = branchId, WorkStatusId = report.WorkStatusId });
            var dateWise = TodoApi._getInstance.GetToDoReportDateWise(new TodoBO { Action = "GET", StaffId = staffId, FromDate = "01-03-2030", ToDate = "31-03-2030" });

            Assert.Equal("Check copies", works.responseObject[0].Todoworklist.Single().Work);
            Assert.Equal("Vikram Sen", assigned.responseObject[0].StaffAssignedTodoList[0].AssignedBy);
            // The entry list includes both assigned works: the entered one with status 1, the
            // other with 0.
            Assert.Equal(new[] { 1, 0 }, entered.responseObject[0].AssignedWorkEntryList.Select(e => e.Status));
            Assert.Equal("Busy day", entered.responseObject[0].AssignedWorkEntry.Single().MasterRemarks);
            // Two works are assigned, one is done, none is marked not done, and the work with no
            // entry counts as pending.
            Assert.Equal(new[] { 2, 1, 0, 1 }, new[] { report.TotalWorkAssigned, report.Done, report.NotDone, report.Pending });
            Assert.Equal("All done", single.responseObject[0].ToDoReportSingleStaff.Single().Remarks);
            // The detail also carries the branch's display name, taken from the branch seeded in
            // the constructor.
            Assert.Equal("Small modules branch", single.responseObject[0].SchoolMasterList.Single().DisplayBranchName);
            Assert.Equal("Check copies", dateWise.responseObject.Single().Work);
        }

        [Fact]
        public void DeactivatedWorkLeavesTheListAndEmptyWorkIsRefused()
        {
            // A fresh branch has no works yet, so the "new" response lists only this work and its
            // id can be taken with Single.
            int workId = TodoApi._getInstance.AddUpdateDeactivateWork(new TodoBO { Action = "new", BranchId = branchId, Work = "Old work" }).responseObject[0].Todoworklist.Single().WorkId;

            // A work text of only whitespace is refused with "0".
            var empty = TodoApi._getInstance.AddUpdateDeactivateWork(new TodoBO { Action = "new", BranchId = branchId, Work = " " });
            // WorkId is passed as a string for "deactivate".
            var deactivated = TodoApi._getInstance.AddUpdateDeactivateWork(new TodoBO { Action = "deactivate", BranchId = branchId, WorkId = workId.ToString() });

            Assert.Equal("0", empty.responseCode);
            Assert.Equal("1", deactivated.responseCode);
            // After deactivating the only work, responseObject is null rather than an empty list.
            Assert.Null(deactivated.responseObject);
        }
    }
}
