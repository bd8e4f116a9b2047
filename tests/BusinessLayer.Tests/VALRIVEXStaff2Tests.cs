/*
 * Runs the staff-side business APIs against rows seeded by the constructor and checks what each
 * API saves and returns. The APIs under test are AssignClassTeacherTwo, DesignationMaster,
 * MeetingMaster, MeetingMasterFollow, Staff and StaffSharing. Most calls pass a BO whose Action
 * string picks the save, update, get or status path, and the test then reads the result back
 * through a get call. Success is responseCode "1". A refusal shows as "0", a null or empty
 * responseObject, or a specific responseMessage. Dates go to the APIs as dd-MM-yyyy strings and
 * into raw SQL as yyyy-MM-dd.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BusinessLayer.SuperAdmin.BO;
using BusinessLayer.VALRIVEX.API;
using BusinessLayer.VALRIVEX.BO;
using Xunit;
using StaffApi = BusinessLayer.VALRIVEX.API.Staff;
using StaffBo = BusinessLayer.VALRIVEX.BO.Staff;

namespace BusinessLayer.Tests
{
    // The tests of the parts that share the Staff singleton (a list field it resets on every call)
    // run one after another.
    [Collection("Staff API")]
    public class VALRIVEXStaff2Tests : HostContext
    {
        /// <summary>
        /// Ids of the rows the constructor seeds, which later serve as foreign keys and expected
        /// values; staffId is "Meena Das" and otherStaffId is "Arun Pal".
        /// </summary>
        private readonly int schoolId, branchId, categoryId, designationId, classId, sectionId, subjectId, staffId, otherStaffId;
        /// <summary>
        /// Date in the day-month-year form the BOs take and return, so 5 March 2024 becomes
        /// "05-03-2024"; being static, it is computed once and keeps that day for the whole run.
        /// </summary>
        private static readonly string Today = DateTime.Today.ToString("dd-MM-yyyy");
        /// <summary>
        /// The same day as "2024-03-05"-style text, used only in direct inserts where the column
        /// takes ISO dates.
        /// </summary>
        private static readonly string TodayIso = DateTime.Today.ToString("yyyy-MM-dd");

        /// <summary>
        /// xUnit builds a new instance for each Fact, so this seeding runs before every test; the
        /// order matters because each insert passes an earlier id as its parent key (school, then
        /// branch, then designation, and so on).
        /// </summary>
        public VALRIVEXStaff2Tests()
        {
            schoolId = Insert("INSERT INTO dbo.SchoolMaster (SchoolName) VALUES ('Staff2 school')");
            branchId = Insert("INSERT INTO dbo.BranchMaster (BranchName, SchoolId) VALUES ('Staff2 branch', @0)", schoolId);
            categoryId = Insert("INSERT INTO dbo.StaffCategoryMaster (StaffCategory) VALUES ('Teaching')");
            designationId = Insert("INSERT INTO dbo.DesignationMaster (BranchId, StaffCategoryId, DesignationName) VALUES (@0, @1, 'TGT')", branchId, categoryId);
            classId = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'VII')", branchId);
            sectionId = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'B')", classId);
            subjectId = Insert("INSERT INTO dbo.SubjectMaster (BranchId, SubjectName) VALUES (@0, 'Maths')", branchId);
            // Both staff share the branch, category and designation, and several tests count on
            // exactly these two, such as the count of 2 by category and type and the Pending row
            // for the second staff.
            staffId = NewStaff("Meena Das");
            otherStaffId = NewStaff("Arun Pal");
        }

        private int NewStaff(string name) =>
            Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName, StaffCode, StaffCategoryId, DesignationId, MobileNo1, JoiningDate, StaffType, PanNo) " +
                   "VALUES (@0, @1, @1, @2, @3, '9000000001', '2021-06-01', 'Teaching', 'PAN01')", branchId, name, categoryId, designationId);

        /// <summary>
        /// Adds an app login row for the given staff in the fixture branch with SchoolCode 'SC';
        /// the returned id is what profile calls pass as AppAccessID or AppAccessId.
        /// </summary>
        private int NewLogin(int staff) =>
            Insert("INSERT INTO dbo.StaffAppAccess (StaffMasterId, BrId, AppAccessTypeId, SchoolCode, UserName, Password) VALUES (@0, @1, 2, 'SC', 'u', 'p')", staff, branchId);

        // AssignClassTeacherTwo.cs
        [Fact]
        public void AssignedClassTeacherIsListedAndUpdated()
        {
            // _getInstance hands back the shared API object, so every call in the test goes
            // through one instance.
            var api = AssignClassTeacherTwo._getInstance;
            var row = new AssignClassTwo { BranchId = branchId, ClassId = classId, SectionId = sectionId, StaffId = staffId, StaffType = "Class Teacher" };
            // The save response carries the stored rows back with StaffName and SectionName filled
            // in, so the test can read the new ClassTeacherAssignId without a separate get.
            var saved = api.SaveUpdateGetAssignClassTeacherTwo(new AssignClassTeacherTwoBO { Action = "save", ObjectAssignClassTwoList = new List<AssignClassTwo> { row } });
            Assert.Equal("1", saved.responseCode);
            AssignClassTwo listed = saved.responseObject.Single().ObjectAssignClassTwoList.Single();
            Assert.Equal("Meena Das", listed.StaffName);
            Assert.Equal("B", listed.SectionName);

            // The update is keyed by the ClassTeacherAssignId from the save; the same row object
            // is reused with only StaffId changed to the other staff.
            row.ClassTeacherAssignId = listed.ClassTeacherAssignId;
            row.StaffId = otherStaffId;
            api.SaveUpdateGetAssignClassTeacherTwo(new AssignClassTeacherTwoBO { Action = "update", ObjectAssignClassTwoList = new List<AssignClassTwo> { row } });
            // The get filters by BranchId alone, and Single needs exactly one assignment in the
            // branch, so the update must have replaced the row and not added one.
            var got = api.SaveUpdateGetAssignClassTeacherTwo(new AssignClassTeacherTwoBO { Action = "get", ObjectAssignClassTwoList = new List<AssignClassTwo> { new AssignClassTwo { BranchId = branchId } } });
            Assert.Equal("Arun Pal", got.responseObject.Single().ObjectAssignClassTwoList.Single().StaffName);
        }

        [Fact]
        public void ASectionTakesOneClassTeacherOfAType()
        {
            var api = AssignClassTeacherTwo._getInstance;
            // Builds save requests that differ only in the staff, all for the same class, section
            // and "Class Teacher" type.
            Func<int, AssignClassTeacherTwoBO> save = id => new AssignClassTeacherTwoBO { Action = "save", ObjectAssignClassTwoList = new List<AssignClassTwo>
                { new AssignClassTwo { BranchId = branchId, ClassId = classId, SectionId = sectionId, StaffId = id, StaffType = "Class Teacher" } } };
            Assert.Equal("1", api.SaveUpdateGetAssignClassTeacherTwo(save(staffId)).responseCode);
            // A second class teacher of the same type for the same section is refused with "0" and
            // a null responseObject, even though the staff differs.
            var second = api.SaveUpdateGetAssignClassTeacherTwo(save(otherStaffId));
            Assert.Equal("0", second.responseCode);
            Assert.Null(second.responseObject);
            // With StaffId 0 the test expects the missing-staff message, although the section
            // already has a teacher, so that check's message is the one returned.
            Assert.Equal("Staff not found", api.SaveUpdateGetAssignClassTeacherTwo(save(0)).responseMessage);
        }

        // DesignationMaster.cs
        [Fact]
        public void SavedDesignationIsListedByCategoryAndChangesStatus()
        {
            var api = DesignationMaster._getInstance;
            // Wraps a single DesignationMasterList item in a BO with the given action, so each
            // call below acts on one designation.
            Func<string, DesignationMasterList, ResponseDesignationMasterBO> call = (action, item) =>
                api.SaveUpdateGetDesignationMaster(new DesignationMasterBO { Action = action, designationMasterList = new List<DesignationMasterList> { item } });
            Assert.Equal("1", call("save", new DesignationMasterList { BranchId = branchId, CategoryId = categoryId, DesignationCode = 7, DesignationName = "PRT", IsActive = "active" }).responseCode);
            // A second "PRT" in the branch is refused although no CategoryId is sent, so the
            // duplicate test rests on the name within the branch.
            Assert.Equal("Designation already exists", call("save", new DesignationMasterList { BranchId = branchId, DesignationName = "PRT", IsActive = "active" }).responseMessage);

            // "getbycategory" also returns the fixture's TGT from the same category, so the row is
            // picked by name rather than with a bare Single.
            DesignationMasterList prt = call("getbycategory", new DesignationMasterList { BranchId = branchId, CategoryId = categoryId })
                .responseObject.Single().designationMasterList.Single(d => d.DesignationName == "PRT");
            Assert.Equal(7, prt.DesignationCode);
            Assert.Equal("Teaching", prt.CategoryName);
            // Status goes in as "deactive" but comes back from "get" as "Inactive"; input and
            // listed values use different words.
            Assert.Equal("1", call("changestatus", new DesignationMasterList { DesignationId = prt.DesignationId, IsActive = "deactive" }).responseCode);
            Assert.Equal("Inactive", call("get", new DesignationMasterList { BranchId = branchId }).responseObject.Single()
                .designationMasterList.Single(d => d.DesignationId == prt.DesignationId).IsActive);
        }

        // MeetingMaster.cs
        [Fact]
        public void SavedMeetingIsListedWithItsStaffAndAgenda()
        {
            var api = MeetingMaster._getInstance;
            // Attendees are sent as one comma-separated id string, such as "12,13" for the two
            // fixture staff, next to the meeting and agenda lists.
            var saved = api.SaveGetMeetingMaster(new MeetingMasterBO
            {
                BranchId = branchId, CreatedBy = 1, MeetingStaffIdList = staffId + "," + otherStaffId,
                MeetingMasterList = new List<MeetingMasterList> { new MeetingMasterList { MeetingPurpose = "Exams", MeetingDate = Today, MeetingStartTime = "10:00", MeetingIncharge = staffId } },
                MeetingAgendaList = new List<MeetingAgendaList> { new MeetingAgendaList { Agenda = "Papers", Status = "Open" } }
            });
            Assert.Equal("1", saved.responseCode);
            // "meetingdate" with MeetingStartDate set to today lists that day's meetings; the
            // result holds the meeting, its attendees and its agenda in one BO.
            MeetingMasterBO meeting = api.GetMeetingMaster(new MeetingMasterBO { Action = "meetingdate", BranchId = branchId, MeetingStartDate = Today }).responseObject.Single();
            Assert.Equal("Exams", meeting.MeetingMasterList.Single().MeetingPurpose);
            // Two attendees, one for each id in the comma list sent at save.
            Assert.Equal(2, meeting.MeetingStaffList.Count);

            var agenda = meeting.MeetingAgendaList.Single();
            agenda.Status = "Closed";
            // The agenda object read back still holds its id, so sending it with only Status
            // changed updates that agenda in place.
            Assert.Equal("1", api.UpdateMeetingAgenda(new MeetingMasterBO { MeetingAgendaList = new List<MeetingAgendaList> { agenda } }).responseCode);
            // Take(1) sends just the first attendee row, so exactly one of the two is removed.
            Assert.Equal("1", api.RemoveStaffFromMeetingMaster(new MeetingMasterBO { MeetingStaffList = meeting.MeetingStaffList.Take(1).ToList() }).responseCode);
            // "all" lists the branch's meetings with no date filter, showing the closed agenda and
            // the one remaining attendee.
            meeting = api.GetMeetingMaster(new MeetingMasterBO { Action = "all", BranchId = branchId }).responseObject.Single();
            Assert.Equal("Closed", meeting.MeetingAgendaList.Single().Status);
            Assert.Single(meeting.MeetingStaffList);
        }

        [Fact]
        public void AMeetingNeedsAPurposeAndListsOnlyItsDates()
        {
            var api = MeetingMaster._getInstance;
            // An empty purpose is refused even with empty staff and agenda lists, so the purpose
            // check decides the response.
            var refused = api.SaveGetMeetingMaster(new MeetingMasterBO { BranchId = branchId, MeetingStaffIdList = "", MeetingAgendaList = new List<MeetingAgendaList>(),
                MeetingMasterList = new List<MeetingMasterList> { new MeetingMasterList { MeetingPurpose = "", MeetingDate = Today } } });
            Assert.Equal("Meeting purpose is required", refused.responseMessage);
            // A meeting on 1 January 2020 is saved without its result being checked; it exists
            // only to fall outside the range below.
            api.SaveGetMeetingMaster(new MeetingMasterBO { BranchId = branchId, MeetingStaffIdList = "", MeetingAgendaList = new List<MeetingAgendaList>(),
                MeetingMasterList = new List<MeetingMasterList> { new MeetingMasterList { MeetingPurpose = "Old", MeetingDate = "01-01-2020" } } });
            // The range runs from 1 February 2020 to today, so the January meeting is left out;
            // here "0" means nothing found, since responseObject still holds one BO with an empty
            // list.
            var between = api.GetMeetingMaster(new MeetingMasterBO { Action = "betweendate", BranchId = branchId, MeetingStartDate = "01-02-2020", MeetingEndDate = Today });
            Assert.Equal("0", between.responseCode);
            Assert.Empty(between.responseObject.Single().MeetingMasterList);
        }

        // MeetingMasterFollow.cs
        [Fact]
        public void AgendaFollowUpIsSavedUpdatedAndListed()
        {
            // The meeting and agenda are inserted directly, bypassing MeetingMaster, with the date
            // in ISO form; the agenda's id is what the follow-up calls key on.
            int meetingId = Insert("INSERT INTO dbo.MeetingMaster (BranchId, MeetingPurpose, MeetingDate) VALUES (@0, 'Review', @1)", branchId, TodayIso);
            int agendaId = Insert("INSERT INTO dbo.MeetingAgenda (MeetingMasterId, Agenda) VALUES (@0, 'Syllabus')", meetingId);
            var api = MeetingMasterFollow._getInstance;
            var saved = api.AddUpdateGetMeetingMasterFollow(new MeetingMasterFollowBO { BranchId = branchId, Action = "save", AgendaId = agendaId, StaffId = staffId,
                FolowUpDate = "05-03-2024", WorkingDone = "Half done", Status = "Open" });
            Assert.Equal("1", saved.responseCode);
            // The update sends only AgendaId, dates and text, with no StaffId; the later get still
            // shows "Meena Das", so the update keeps the staff set at save.
            api.AddUpdateGetMeetingMasterFollow(new MeetingMasterFollowBO { BranchId = branchId, Action = "update", AgendaId = agendaId, FolowUpDate = "06-03-2024", WorkingDone = "Done", Status = "Closed" });
            // "get" by AgendaId returns the follow-up with the staff name joined and the date back
            // in dd-MM-yyyy form.
            MeetingMasterFollowBO listed = api.AddUpdateGetMeetingMasterFollow(new MeetingMasterFollowBO { BranchId = branchId, Action = "get", AgendaId = agendaId }).responseObject.Single();
            Assert.Equal("06-03-2024", listed.FolowUpDate);
            Assert.Equal("Closed", listed.Status);
            Assert.Equal("Meena Das", listed.StaffName);
            // AgendaId 0 is refused with a not-found message, even though the staff and date are
            // valid.
            Assert.Equal("Agenda not found", api.AddUpdateGetMeetingMasterFollow(new MeetingMasterFollowBO { BranchId = branchId, Action = "save", AgendaId = 0, StaffId = staffId, FolowUpDate = Today }).responseMessage);
        }

        // Staff.CategoryListsAndClassTeacher.cs
        [Fact]
        public void ClassTeacherAssignedIsViewedAndStaffInfoIsUpdated()
        {
            var api = StaffApi._getInstance;
            // The assign response echoes the stored row, so its StaffId can be compared with the
            // one sent.
            var assigned = api.AssignClassTeacher(new StaffBo { BranchId = branchId, ClassId = classId, SectionId = sectionId, StaffId = staffId, Session = "2024-25" });
            Assert.Equal("1", assigned.responseCode);
            Assert.Equal(staffId, assigned.responseObject.Single().StaffId);
            // The class teacher is read back by branch, class and section, with the name joined
            // from the staff row.
            StaffBo teacher = api.GetClassTeacher(new StaffBo { BranchId = branchId, ClassId = classId, SectionId = sectionId }).responseObject.Single();
            Assert.Equal("Meena Das", teacher.StaffName);
            // StaffId 0 is refused with "0".
            Assert.Equal("0", api.AssignClassTeacher(new StaffBo { BranchId = branchId, ClassId = classId, SectionId = sectionId, StaffId = 0 }).responseCode);

            // Mobile, address and blood group update through one call keyed by StaffId alone.
            Assert.Equal("1", api.UpdateStaffMobileAndAddress(new StaffBo { StaffId = staffId, MobileNo = "9888888888", Address = "Main road", BloodGroup = "O+" }).responseCode);
            // The image path stored here is what the profile call below returns.
            Assert.Equal("1", api.UpdateStaffImageByApp(new StaffBo { StaffId = staffId, ImagePath = "img/m.png" }).responseCode);
            int login = NewLogin(staffId);
            // The app profile needs a login row, so one is created first and its id is passed as
            // AppAccessID together with the staff and branch.
            StaffBo profile = api.GetStaffloginProfileOnAPPNew(new StaffBo { AppAccessID = login, StaffId = staffId, BranchId = branchId }).responseObject.Single();
            Assert.Equal("img/m.png", profile.ImagePath);
            Assert.Equal("TGT", profile.DesignationName);
            // The count of 2 is both fixture staff, who share the category and the "Teaching"
            // type.
            Assert.Equal(2, api.GetStaffOnCategoryandType(new StaffBo { BranchId = branchId, CategoryId = categoryId, StaffType = "Teaching" }).responseObject.Count);
            // Each row carries the category name, here "Teaching" from the seeded category.
            Assert.Equal("Teaching", api.GetAllStaffbyBranchidandStaffcategoryId(new StaffBo { BranchId = branchId, StaffCategoryId = categoryId }).responseObject.First().StaffCategory);
        }

        // Staff.StudentAttendanceAndBusComplaints.cs
        [Fact]
        public void BusComplaintIsSavedViewedActionedAndCounted()
        {
            var api = StaffApi._getInstance;
            // Action is "Save" with a capital S here; the new complaint's Id comes back in
            // BusComplaintInAPPobj.
            var saved = api.SaveUpdateBusComplaintInAPP(new StaffBo { Action = "Save", BranchId = branchId, Type = "Complaint", Details = "Bus late", ComplaintBy = "Parent" });
            int id = saved.responseObject.Single().BusComplaintInAPPobj.Single().Id;
            // "View" and then "Action" move the complaint through its states, and the remarks are
            // stored with the action.
            api.SaveUpdateBusComplaintInAPP(new StaffBo { Action = "View", BranchId = branchId, Id = id });
            api.SaveUpdateBusComplaintInAPP(new StaffBo { Action = "Action", BranchId = branchId, Id = id, Action_Remarks = "Driver warned" });
            // The admin "Get" filtered to "Actioned" returns the complaint list together with a
            // count summary for the branch.
            var admin = api.SaveUpdateBusComplaintInAPPForAdmin(new StaffBo { Action = "Get", BranchId = branchId, ComplaintStatus = "Actioned" }).responseObject.Single();
            Assert.Equal("Driver warned", admin.BusComplaintInAPPobj.Single().Action_Remarks);
            var count = admin.BusComplaintInAPPCountobj.Single();
            // One complaint in total, actioned today, and none left unviewed because of the
            // earlier "View" call.
            Assert.Equal(1, count.TotalComplained);
            Assert.Equal(1, count.TodayActioned);
            Assert.Equal(0, count.TotalNotViewed);
            // Empty Details are refused with "0".
            Assert.Equal("0", api.SaveUpdateBusComplaintInAPP(new StaffBo { Action = "Save", BranchId = branchId, Details = "" }).responseCode);
        }

        [Fact]
        public void StaffPermissionsAndWebProfileAndStudentAttendanceReports()
        {
            var api = StaffApi._getInstance;
            int menuId = Insert("INSERT INTO dbo.MenuMaster (MenuName, MenuUrl) VALUES ('Fees', '/fees')");
            // Permission rows travel in StaffAttendanceList, carrying MenuId and AuthAdd, and the
            // save response returns them.
            var saved = api.SaveUpdateStaffAuthorities(new StaffBo { Action = "save", StaffId = staffId,
                StaffAttendanceList = new List<StaffAttendanceRecord> { new StaffAttendanceRecord { MenuId = menuId, AuthAdd = 1 } } });
            Assert.Equal(1, saved.responseObject.Single().StaffAttendanceList.Single().AuthAdd);
            // "get" filtered by MenuUrl "/fees" returns the one permission row for that menu.
            Assert.Single(api.SaveUpdateStaffAuthorities(new StaffBo { Action = "get", StaffId = staffId, MenuUrl = "/fees" }).responseObject.Single().StaffAttendanceList);

            // The web detail view includes PanNo, which the seeded staff row sets to 'PAN01'.
            StaffBo web = api.GetStaffDetailsForWeb(new StaffBo { StaffId = staffId, BranchId = branchId }).responseObject.Single();
            Assert.Equal("PAN01", web.PanNo);

            int student = Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName) VALUES (@0, @1, @2, 'Kiran')", branchId, classId, sectionId);
            int student2 = Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName) VALUES (@0, @1, @2, 'Lata')", branchId, classId, sectionId);
            // One student is marked present and the other absent for today, so the day report
            // below sees 2 rows with 1 absent.
            Insert("INSERT INTO ralvinex.StudentAttendance (AttendanceType, BranchId, StudentId, AttendanceDate, Persent) VALUES ('Class', @0, @1, @2, 1)", branchId, student, TodayIso);
            Insert("INSERT INTO ralvinex.StudentAttendance (AttendanceType, BranchId, StudentId, AttendanceDate, Absent) VALUES ('Class', @0, @1, @2, 1)", branchId, student2, TodayIso);
            // The report gives one row for the single day in range; its TotalStaff field holds the
            // count of both students.
            StaffAttendanceRecord day = api.GetStudentAttendanceTotalCountreport(new StaffBo { BranchId = branchId, FromDate = Today, ToDate = Today }).responseObject.Single().StaffAttendanceList.Single();
            Assert.Equal(2, day.TotalStaff);
            Assert.Equal(1, day.Absent);
            // Action "Absent" lists only the absent students for the day, here "Lata".
            Assert.Equal("Lata", api.GetStudentAttendanceByAttendanceStatus(new StaffBo { BranchId = branchId, FromDate = Today, Action = "Absent" }).responseObject.Single().StaffAttendanceList.Single().StudentName);
        }

        // Staff.AppProfilesAndAttendanceRecord.cs
        [Fact]
        public void ProfileCardsAreAddedMadeDefaultAndDeactivated()
        {
            var api = StaffApi._getInstance;
            int login = NewLogin(staffId);
            // The first profile for a login comes back with ByDefault 1 without being asked for.
            var first = api.AddUpdateGetProfileTable(new Profile { Action = "new", BranchId = branchId, AppAccessId = login, Name = "Meena", Designation = "TGT" });
            Assert.Equal(1, first.responseObject.Single().ProfileTableList.Single().ByDefault);
            // The second save returns every profile of the login, so the new one is picked by name
            // to get its ProfileId.
            var both = api.AddUpdateGetProfileTable(new Profile { Action = "new", BranchId = branchId, AppAccessId = login, Name = "Meena D", PhotoPath = "p.png" }).responseObject.Single().ProfileTableList;
            int second = both.Single(p => p.Name == "Meena D").ProfileId;
            // "ByDefault" moves the default to the second profile; "Getdefault" then returns a
            // single profile, the one with "p.png".
            api.AddUpdateGetProfileTable(new Profile { Action = "ByDefault", BranchId = branchId, AppAccessId = login, ProfileId = second });
            ProfileTableList def = api.AddUpdateGetProfileTable(new Profile { Action = "Getdefault", AppAccessId = login }).responseObject.Single().ProfileTableList.Single();
            Assert.Equal("p.png", def.PhotoPath);
            // "Deactive" takes the second profile out of "Getall", leaving only the first.
            api.AddUpdateGetProfileTable(new Profile { Action = "Deactive", BranchId = branchId, AppAccessId = login, ProfileId = second });
            Assert.Single(api.AddUpdateGetProfileTable(new Profile { Action = "Getall", BranchId = branchId, AppAccessId = login }).responseObject.Single().ProfileTableList);
            // An empty Name is refused with a message.
            Assert.Equal("Name is required", api.AddUpdateGetProfileTable(new Profile { Action = "new", BranchId = branchId, AppAccessId = login, Name = "" }).responseMessage);
        }

        [Fact]
        public void AttendanceRecordBetweenDatesGivesDaysAndTotals()
        {
            // Attendance on 4, 5 and 9 March 2024; the query covers 4 to 6 March, so only the
            // first two days count and RecordCount is 2.
            Insert("INSERT INTO dbo.StaffAttendance (BranchId, StaffId, AttendanceDate, Present) VALUES (@0, @1, '2024-03-04', 1)", branchId, staffId);
            Insert("INSERT INTO dbo.StaffAttendance (BranchId, StaffId, AttendanceDate, Absent) VALUES (@0, @1, '2024-03-05', 1)", branchId, staffId);
            Insert("INSERT INTO dbo.StaffAttendance (BranchId, StaffId, AttendanceDate, Present) VALUES (@0, @1, '2024-03-09', 1)", branchId, staffId);
            var result = StaffApi._getInstance.GetStaffAttendanceRecordforDateBetween(new StaffBo { BranchId = branchId, FromDate = "04-03-2024", ToDate = "06-03-2024", Type = "", staffId = staffId });
            Assert.Equal(2, result.RecordCount);
        }

        // Staff.AppProfilesAndMessAttendance.cs
        [Fact]
        public void MessStaffMealsAreMarkedAndListedByDate()
        {
            // The mess, its slot and both staff memberships are inserted directly, so the
            // attendance calls have a roster of two.
            int messId = Insert("INSERT INTO mess.MessMaster (BranchId, MessName) VALUES (@0, 'Main mess')", branchId);
            int slotId = Insert("INSERT INTO mess.MessSlot (MessId, BranchId, MessSlotName) VALUES (@0, @1, 'Lunch')", messId, branchId);
            Insert("INSERT INTO mess.StaffMess (BranchId, MessId, StaffId) VALUES (@0, @1, @2)", branchId, messId, staffId);
            Insert("INSERT INTO mess.StaffMess (BranchId, MessId, StaffId) VALUES (@0, @1, @2)", branchId, messId, otherStaffId);
            var api = StaffApi._getInstance;
            // The save carries no date, yet the list below finds the marks under today's date.
            var saved = api.SaveUpdateMessStaffAttendance(new StaffBo { Action = "save", BranchId = branchId, MessId = messId, MessSlotId = slotId,
                StaffAttendanceList = new List<StaffAttendanceRecord> { new StaffAttendanceRecord { StaffId = staffId, Present = 1 }, new StaffAttendanceRecord { StaffId = otherStaffId, Absent = 1 } } });
            Assert.Equal("1", saved.responseCode);
            var rows = api.GetStaffAttendanceListForMessNew(new StaffBo { BranchId = branchId, MessId = messId, MessSlotId = slotId, ActionDate = Today }).responseObject.Single().StaffAttendanceList;
            Assert.Equal(1, rows.Single(r => r.StaffId == staffId).Present);
            Assert.Equal(1, rows.Single(r => r.StaffId == otherStaffId).Absent);
            // MessSlotId 0 with an empty list is refused with the staff-record message.
            Assert.Equal("Staff record not exist in database", api.SaveUpdateMessStaffAttendance(new StaffBo { Action = "save", BranchId = branchId, MessId = messId, MessSlotId = 0,
                StaffAttendanceList = new List<StaffAttendanceRecord>() }).responseMessage);

            // Staff.MessReportsAndClassTeacherList.cs: the mess report of the day, and the staff not in any mess
            var report = api.GetStaffAttendanceReportMess(new StaffBo { Action = "getreport", BranchId = branchId, MessId = messId, MessSlotId = slotId, FromDate = Today, ToDate = Today });
            // The day report gives each staff's mark as text, so the second staff shows "Absent".
            Assert.Equal("Absent", report.responseObject.Single().StaffAttendanceList.Single(r => r.StaffId == otherStaffId).Attendance);
            // A third staff in no mess is added, and "GET" is expected to list only that one.
            int free = NewStaff("No Mess");
            Assert.Equal(free, api.GetStaffListForMess(new StaffBo { Action = "GET", BranchId = branchId }).responseObject.Single().StaffId);
        }

        // Staff.MessReportsAndClassTeacherList.cs
        [Fact]
        public void AssignedClassTeachersAreListedAndDeletedAndPastAttendanceIsListed()
        {
            var api = StaffApi._getInstance;
            // Assigned without a Session, unlike the assignment in the class-teacher test.
            api.AssignClassTeacher(new StaffBo { BranchId = branchId, ClassId = classId, SectionId = sectionId, StaffId = staffId });
            StaffBo assigned = api.GetAssignedClassTeacherList(new StaffBo { BranchId = branchId }).responseObject.Single();
            // The delete takes the id as a string on Teacherassignment, so the int from the list
            // is converted.
            Assert.Equal("1", api.DeleteAssignedClassTeacher(new Teacherassignment { ClassTeacherAssignId = assigned.ClassTeacherAssignId.ToString() }).responseCode);
            Assert.Empty(api.GetAssignedClassTeacherList(new StaffBo { BranchId = branchId }).responseObject);
            // Deleting the same id again gives "0", since the row is already gone.
            Assert.Equal("0", api.DeleteAssignedClassTeacher(new Teacherassignment { ClassTeacherAssignId = assigned.ClassTeacherAssignId.ToString() }).responseCode);

            // On 1 February 2024 only staffId has a row, with half-day and short leave set;
            // otherStaffId has none and is expected to show Pending 1.
            Insert("INSERT INTO dbo.StaffAttendance (BranchId, StaffId, AttendanceDate, HalfDay, ShortLeave) VALUES (@0, @1, '2024-02-01', 1, 1)", branchId, staffId);
            var day = api.GetStaffAttendanceListByDate(new StaffBo { BranchId = branchId, Date = "01-02-2024" }).responseObject.Single().StaffAttendanceList;
            Assert.Equal(1, day.Single(r => r.StaffId == staffId).ShortLeave);
            Assert.Equal(1, day.Single(r => r.StaffId == otherStaffId).Pending);
        }

        // Staff.PastAttendanceAndSubjectAssignment.cs
        [Fact]
        public void PastAttendanceIsSavedAndClassSectionSubjectsAreAssigned()
        {
            var api = StaffApi._getInstance;
            // Past attendance for 2 January 2024 records on-duty and short leave for one staff.
            var saved = api.SaveUpdateStaffAttendanceByDate(new StaffBo { Action = "save", BranchId = branchId, Date = "02-01-2024",
                StaffAttendanceList = new List<StaffAttendanceRecord> { new StaffAttendanceRecord { StaffId = staffId, OnDuty = 1, ShortLeave = 1 } } });
            Assert.Equal("1", saved.responseCode);
            // "date" with the January range returns that one row, with UploadDate back in
            // dd-MM-yyyy form.
            var range = api.SaveUpdateStaffAttendanceByDate(new StaffBo { Action = "date", BranchId = branchId, FromDate = "01-01-2024", ToDate = "31-01-2024",
                StaffAttendanceList = new List<StaffAttendanceRecord>() }).responseObject.Single().StaffAttendanceList.Single();
            Assert.Equal(1, range.OnDuty);
            Assert.Equal(1, range.ShortLeave);
            Assert.Equal("02-01-2024", range.UploadDate);
            // With no Date the save is refused with the same message the mess save uses.
            Assert.Equal("Staff record not exist in database", api.SaveUpdateStaffAttendanceByDate(new StaffBo { Action = "save", BranchId = branchId,
                StaffAttendanceList = new List<StaffAttendanceRecord> { new StaffAttendanceRecord { StaffId = staffId } } }).responseMessage);

            // Subjects and sections go in as id text, here one id each, under one class entry.
            var assign = api.AssignClassSectionSubjectToStaff(new StaffBo { Action = "save", BranchId = branchId, StaffId = staffId,
                ClassSecSubArray = new List<ClassSecSubArray> { new ClassSecSubArray { ClassId = classId, SubjectArray = subjectId.ToString(), SectionIdList = sectionId.ToString() } } });
            // The save response lists the assignments with subject names, so "Maths" appears in
            // ClassIDListArray.
            Assert.Contains("Maths", assign.responseObject.Single().ClassIDListArray);
            StaffBo got = api.GetAssignClassSectionSubjectToStaff(new StaffBo { StaffId = staffId }).responseObject.Single();
            // The get returns its data as serialized text, so the tests look for substrings;
            // dtasstring2 carries the section as "SectionName":"B".
            Assert.Contains("Maths", got.dtasstring);
            Assert.Contains("\"SectionName\":\"B\"", got.dtasstring2);
            Assert.Contains("Maths", api.GetAssignDetailClassSectionSubjectToStaff(new StaffBo { BranchId = branchId, StaffId = staffId }).responseObject.Single().dtasstring);
        }

        [Fact]
        public void InsertUpdateStaffNewKeepsTheRelievingDate()
        {
            // A new staff is saved with a relieving date, one branch and an empty login list; the
            // response gives the new StaffId.
            var result = StaffApi._getInstance.InsertUpdateStaffNew(new StaffBo { StaffName = "New Joiner", MobileNo1 = "9", RelieveDate = "31-03-2025", StaffCategoryId = categoryId,
                BranchMasterList = new List<BranchMaster> { new BranchMaster { BranchId = branchId } }, LoginTypeList = new List<LoginType>() });
            Assert.Equal("1", result.responseCode);
            int id = result.responseObject.Single().StaffId;
            // The listing returns RelieveDate in the same dd-MM-yyyy form it was saved with.
            StaffBo listed = StaffApi._getInstance.GetStaffdeleteListWithCategory(new StaffBo { Action = "GET", BranchId = branchId, CategoryId = categoryId, StaffId = id }).responseObject.Single();
            Assert.Equal("31-03-2025", listed.RelieveDate);
        }

        // Staff.BranchAssignment.cs
        [Fact]
        public void StaffBranchesAreAssignedAndListed()
        {
            var api = StaffApi._getInstance;
            int branch2 = Insert("INSERT INTO dbo.BranchMaster (BranchName, SchoolId) VALUES ('Staff2 second', @0)", schoolId);
            // staffId is given two branches in one call.
            var assigned = api.StaffBranchAssignment(new StaffBo { StaffId = staffId, BranchMasterList = new List<BranchMaster> { new BranchMaster { BranchId = branchId }, new BranchMaster { BranchId = branch2 } } });
            Assert.Equal("1", assigned.responseCode);
            // Assigning otherStaffId to the second branch succeeds once; the same pair again is
            // refused with "0".
            Assert.Equal("1", api.AssignUnassignedBranchToStaff(new StaffBo { AssignStaffBranch = new List<AssignStaffBranch> { new AssignStaffBranch { StaffId = otherStaffId, BranchId = branch2 } } }).responseCode);
            Assert.Equal("0", api.AssignUnassignedBranchToStaff(new StaffBo { AssignStaffBranch = new List<AssignStaffBranch> { new AssignStaffBranch { StaffId = otherStaffId, BranchId = branch2 } } }).responseCode);
            StaffBo sets = api.getStaffBranchOrStaffBranchAssignment(new StaffBo { SchoolId = schoolId }).responseObject.Single();
            Assert.Contains("Staff2 second", sets.dtasstring);
            // Counts occurrences of "StaffBranchId" in dtasstring3: n occurrences split the text
            // into n+1 pieces, so 4 pieces give 3, which is two branches for staffId plus one for
            // otherStaffId.
            Assert.Equal(3, sets.dtasstring3.Split(new[] { "StaffBranchId" }, StringSplitOptions.None).Length - 1);
            // The detail text joins a staff's branch names with ", " in the order the branches
            // were created.
            Assert.Contains("Staff2 branch, Staff2 second", api.GetAssignDetailBranchToStaff(new StaffBo { SchoolId = schoolId }).responseObject.Single().dtasstring);

            NewLogin(staffId);
            // A login is added only for staffId, and the branch list is expected to hold a single
            // row, with the seeded mobile number.
            StaffListNew login = api.GetStaffListByBranchId(new StaffBo { BranchId = branchId }).responseObject.Single();
            Assert.Equal("9000000001", login.MobileNo1);
            // The login detail for active logins carries the 'SC' school code written by NewLogin.
            Assert.Equal("SC", api.GetStaffLoginDetail(new StaffBo { BranchId = branchId, IsActive1 = "1" }).responseObject.Single().SchoolCode);
        }

        // StaffSharing.cs
        [Fact]
        public void SharedFileIsReceivedReadForwardedAndDeleted()
        {
            var api = StaffSharing._getInstance;
            // staffId shares one file with otherStaffId; the sender's name is what the recipient
            // sees as SentBy.
            var saved = api.SaveStaffSharingFile(new StaffSharingBO { BranchId = branchId, StaffId = staffId, CreatedBy = "1", FileTitle = "Timetable",
                FileList = new List<FileList> { new FileList { FilePath = "f/t.pdf", FileType = "pdf" } }, StaffList = new List<StaffList> { new StaffList { StaffId = otherStaffId } } });
            Assert.Equal("1", saved.responseCode);
            RecievedFileList received = api.GetStaffSharingFile(new StaffSharingBO { StaffId = otherStaffId }).responseObject.Single().RecievedFileList.Single();
            Assert.Equal("Meena Das", received.SentBy);
            // The received item's Id also fetches its attached files.
            Assert.Equal("f/t.pdf", api.GetImageFileList(new StaffSharingBO { Id = received.Id }).responseObject.Single().FileList.Single().FilePath);

            // The object read back is sent with IsRead set to 1, which marks that receipt read.
            received.IsRead = 1;
            Assert.Equal("1", api.SaveStaffSharingIsreadStatus(new StaffSharingBO { RecievedFileList = new List<RecievedFileList> { received } }).responseCode);
            int third = NewStaff("Third");
            // Forwarding the same share Id to a third staff adds a recipient to the original
            // share.
            Assert.Equal("1", api.FarwordStaffSharingFile(new StaffSharingBO { Id = received.Id, StaffList = new List<StaffList> { new StaffList { StaffId = third } } }).responseCode);
            SentFileList sent = api.GetStaffSharingFile(new StaffSharingBO { StaffId = staffId }).responseObject.Single().SentFileList.Single();
            // The sender now sees two recipients, with the one read receipt, both as strings.
            Assert.Equal("2", sent.SentToCount);
            Assert.Equal("1", sent.ReadCount);
            // The recipient list for the share holds the original and the forwarded staff.
            Assert.Equal(2, api.GetStaffListByStaffShareId(new StaffSharingBO { Id = received.Id }).RecordCount);

            // Deleting by the share Id empties the recipient's received list.
            Assert.Equal("1", api.DeleteStaffSharingReord(new StaffSharingBO { Id = received.Id }).responseCode);
            Assert.Empty(api.GetStaffSharingFile(new StaffSharingBO { StaffId = otherStaffId }).responseObject.Single().RecievedFileList);
            // A share with no recipients is refused with a message.
            Assert.Equal("Select the staff to share with", api.SaveStaffSharingFile(new StaffSharingBO { BranchId = branchId, StaffId = staffId, FileTitle = "x",
                FileList = new List<FileList>(), StaffList = new List<StaffList>() }).responseMessage);
        }
    }
}
