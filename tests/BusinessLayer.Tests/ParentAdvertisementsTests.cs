/*
 * Exercises the parent-app and advertisement APIs against seeded data, one scenario per test.
 * Every test gets a fresh branch, class, section, one staff member and two students in the same
 * section, so a student's results can be checked against the classmate's. The students' birth
 * dates are placed relative to today, which lets the birthday test work whenever it runs. Tests
 * write rows directly with Insert, call the API singletons, and assert on responseCode and the
 * first element of responseObject. Most of the singletons wrap their lists inside that first
 * element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BusinessLayer.Advertisements.API;
using BusinessLayer.Advertisements.BO;
using BusinessLayer.Parent.API;
using BusinessLayer.Parent.BO;
using Xunit;

namespace BusinessLayer.Tests
{
    public class ParentAdvertisementsTests : HostContext
    {
        /// <summary>
        /// Keys of the seeded rows for the current test instance. studentId and classmateId share
        /// the class and section.
        /// </summary>
        private readonly int branchId, classId, sectionId, staffId, studentId, classmateId;

        public ParentAdvertisementsTests()
        {
            branchId = Insert("INSERT INTO dbo.BranchMaster (BranchName) VALUES ('Parent branch')");
            classId = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'V')", branchId);
            sectionId = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'A')", classId);
            staffId = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName) VALUES (@0, 'Asha Rao')", branchId);
            // The birth date is ten years back plus three days, so this student's birthday is
            // three days ahead. The classmate's, below, is sixty days ahead.
            studentId = Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, RollNo, IsActive, DOB) VALUES (@0, @1, @2, 'Ravi Kumar', 1, 1, CURDATE() - INTERVAL 10 YEAR + INTERVAL 3 DAY)", branchId, classId, sectionId);
            classmateId = Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, RollNo, IsActive, DOB) VALUES (@0, @1, @2, 'Meena Das', 2, 1, CURDATE() - INTERVAL 10 YEAR + INTERVAL 60 DAY)", branchId, classId, sectionId);
        }

        /// <summary>
        /// Writes one class attendance row. Absent is 1 minus present, so each row marks exactly
        /// one of Persent or Absent.
        /// </summary>
        private void Attendance(int student, string date, int present)
        {
            Insert("INSERT INTO ralvinex.StudentAttendance (AttendanceType, BranchId, StudentId, ClassId, SectionId, AttendanceDate, Persent, Absent) VALUES ('Class', @0, @1, @2, @3, @4, @5, @6)",
                branchId, student, classId, sectionId, date, present, 1 - present);
        }

        [Fact]
        public void StudentAssignmentIsListedAndCheckedCopyReplacesIt()
        {
            // This file row is the assignment handed to the section. The student's upload is saved
            // against its id.
            int fileId = Insert("INSERT INTO ralvinex.FileMaster (BranchId, ClassId, SectionId, FileTitle, FilePath, UploadDate) VALUES (@0, @1, @2, 'Maths sheet', 'hw/m.pdf', NOW())", branchId, classId, sectionId);
            // The two comma-separated paths make this upload count as two files. FileId 0 in the
            // next call matches no assignment and is refused.
            var saved = Assignment._getInstance.SaveStudentAssignment(new AssignmentBO { StudentId = studentId, FileId = fileId, filePathList = "a/1.jpg,a/2.jpg", FileTitle = "Done" });
            var unknown = Assignment._getInstance.SaveStudentAssignment(new AssignmentBO { StudentId = studentId, FileId = 0, filePathList = "a/3.jpg" });
            var mine = Assignment._getInstance.GetStudentSendAssignmentList(new AssignmentBO { Action = "pageload", StudentId = studentId });
            // Only the student replied, so the classmate alone is listed as not having replied.
            var notReplied = Assignment._getInstance.GetAssignmentNotReplyStudentList(new AssignmentBO { FileId = fileId });
            var groups = Assignment._getInstance.GetAssignmentGroupListByFileId(new AssignmentBO { FileId = fileId });

            Assert.Equal("1", saved.responseCode);
            Assert.Equal("0", unknown.responseCode);
            // Both entries of the student's list are expected to report a FileCount of 2.
            var files = mine.responseObject[0].StudentAssignmentList;
            Assert.Equal(new[] { 2, 2 }, files.Select(f => f.FileCount));
            Assert.Equal(new[] { classmateId }, notReplied.responseObject[0].assignmetNotReplyStudentList.Select(s => s.StudentId));
            Assert.Equal(2, groups.responseObject[0].assignmentGroupList.Single().totalFile);
            // The group list takes dates as dd-MM-yyyy. SubjectId "-1" matches no subject, so
            // today's groups come back empty.
            string today = DateTime.Today.ToString("dd-MM-yyyy");
            var otherSubject = Assignment._getInstance.GetAssignmentGroupList(new AssignmentBO { Action = "subject", BranchId = branchId, ClassId = classId, SectionId = sectionId, SubjectId = "-1", FromDate = today, ToDate = today });
            Assert.Empty(otherSubject.responseObject[0].assignmentGroupList);

            // The checked copy is saved against the uploaded entry's own Id, taken from the
            // student's list, not against the assignment's file id.
            var check = Assignment._getInstance.SaveUpdatedCheckedAssignment(new AssignmentBO { FileId = files[0].Id, filePathList = "a/1-checked.jpg" });
            Assert.Equal("1", check.responseCode);
            // Reading the upload back shows the checked path among the student's files.
            var after = Assignment._getInstance.getStudentUploadedAssignmentByFileIdandStudentId(new AssignmentBO { StudentId = studentId, FileId = fileId });
            Assert.Contains(after.responseObject[0].StudentAssignmentList, f => f.FilePath == "a/1-checked.jpg");
        }

        [Fact]
        public void AttendanceRankCountsTheStudentsDays()
        {
            // The student is present on both days and the classmate on one of the two. This gives
            // the classmate 1 of 2 days, or 50 percent, and second place in the section.
            Attendance(studentId, "2024-04-01", 1); Attendance(studentId, "2024-04-02", 1);
            Attendance(classmateId, "2024-04-01", 1); Attendance(classmateId, "2024-04-02", 0);

            // This call takes dd-MM-yyyy dates while the next takes yyyy-MM-dd, so each format
            // must match the method it is passed to.
            var rank = AttendanceMessage._getInstance.GetAttendanceRankByStudentId(new AttendanceBO { Action = "get", StudentId = classmateId, BranchId = branchId, FromDate = "01-04-2024", ToDate = "30-04-2024" });
            var days = AttendanceMessage._getInstance.GetAttendanceByStudentId(new AttendanceBO { Action = "date", StudentId = classmateId, FromDate = "2024-04-02", ToDate = "2024-04-02" });

            var r = rank.responseObject[0];
            Assert.Equal(50, r.Ranklist.Single().AttendancePercentage);
            Assert.Equal(2, r.Ranklist.Single().StudentRankSectionWise);
            Assert.Equal(1, r.attendanceData.Single().TotalAbsent);
            // On the second day the classmate's row reads "Absent".
            Assert.Equal("Absent", days.responseObject[0].attendancelist.Single().AttendanceStatus);
        }

        [Fact]
        public void CircularSentToTheStudentIsListed()
        {
            int circular = Insert("INSERT INTO ptcsms.Circular (BranchId, ClassId, SectionId, Title, Message, UploadDate) VALUES (@0, @1, @2, 'Holiday', 'School closed on Friday', NOW())", branchId, classId, sectionId);
            // The history row links the circular to the student only, so the classmate's list
            // stays empty.
            Insert("INSERT INTO ptcsms.CircularStudentHistory (CircularId, StudentId, MobileNo1) VALUES (@0, @1, '9000000000')", circular, studentId);

            var mine = CircularMessage._getInstance.GetCircularbyStudentId(new CircularBO { Action = "pageload", StudentId = studentId });
            var theirs = CircularMessage._getInstance.GetCircularbyStudentId(new CircularBO { Action = "pageload", StudentId = classmateId });

            Assert.Equal("School closed on Friday", mine.responseObject[0].circularlist.Single().Message);
            Assert.Empty(theirs.responseObject[0].circularlist);
        }

        [Fact]
        public void LeaveIsAppliedListedApprovedAndOverlapRefused()
        {
            // Builds a single-leave request for the student, addressed to the seeded staff member,
            // over the given dd-MM-yyyy range.
            StudentLeaveBO Apply(string from, string to) => new StudentLeaveBO
            {
                CreatedBy = studentId,
                StudentLeaveList = new List<StudentLeaveList> { new StudentLeaveList { StudentId = studentId, BranchId = branchId, FromDate = from, Todate = to, Daytype = "Full", LeaveDuration = "2", Remarks = "Fever", StaffId = staffId.ToString() } }
            };
            Assert.Equal("1", StudentLeave._getInstance.SaveStudentLeave(Apply("10-06-2024", "11-06-2024")).responseCode);
            // This range shares a day with the accepted leave, so it is refused as an overlap.
            Assert.Equal("0", StudentLeave._getInstance.SaveStudentLeave(Apply("11-06-2024", "12-06-2024")).responseCode);

            var mine = StudentLeave._getInstance.getStudentLeaveByStudentId(new StudentLeaveBO { StudentId = studentId, BranchId = branchId });
            var leave = mine.responseObject[0].StudentLeaveList.Single();
            // A newly applied leave is listed as "Pending".
            Assert.Equal("Pending", leave.LeaveStatus);

            // The approval refers to the listed LeaveId and is made by the staff member. Sending
            // the same approval again is refused.
            var approve = new StudentLeaveBO { CreatedBy = staffId, StudentLeaveList = new List<StudentLeaveList> { new StudentLeaveList { LeaveId = leave.LeaveId, LeaveStatus = "Approved", ApprovedRemarks = "ok" } } };
            Assert.Equal("1", StudentLeave._getInstance.ApproveStudentLeave(approve).responseCode);
            Assert.Equal("0", StudentLeave._getInstance.ApproveStudentLeave(approve).responseCode);
            // Cancelling a leave that has already been approved is refused.
            var cancel = StudentLeave._getInstance.CancelStudentLeave(new StudentLeaveBO { Action = "CANCEL", StudentId = studentId, LeaveId = leave.LeaveId, BranchId = branchId });
            Assert.Equal("0", cancel.responseCode);
            // The admin list is filtered by the status given in the first list entry, here
            // "Approved".
            var admin = StudentLeave._getInstance.getStudentLeaveListForAdmin(new StudentLeaveBO { BranchId = branchId, StudentLeaveList = new List<StudentLeaveList> { new StudentLeaveList { LeaveStatus = "Approved" } } });
            Assert.Equal("Ravi Kumar", admin.responseObject[0].StudentLeaveList.Single().StudentName);
        }

        [Fact]
        public void TestMarksShownOnTheAppAreFilteredAndSummed()
        {
            // Three subjects are stored, but English has IsDisplayOnApp 0 and must not reach the
            // app lists.
            foreach (var (subject, marks, shown) in new[] { ("Maths", "40", 1), ("Science", "35", 1), ("English", "20", 0) })
                Insert("INSERT INTO ptcsms.TestMarks (BranchId, StudentId, ClassId, SectionId, TestType, Subject, Title, TestDate, MaxMarks, MarksObtain, IsDisplayOnApp) VALUES (@0, @1, @2, @3, 'Unit', @4, 'UT1', '2024-05-02', 50, @5, @6)",
                    branchId, studentId, classId, sectionId, subject, marks, shown);

            var all = ViewTestMarks._getInstance.GetTestMarksList(new TestMarksBO { Action = "pageload", StudentId = studentId });
            // Filtering by subject within the month returns only the Maths row.
            var maths = ViewTestMarks._getInstance.GetTestMarksList(new TestMarksBO { Action = "subject", StudentId = studentId, Subject = "Maths", FromDate = "01-05-2024", ToDate = "31-05-2024" });
            var nested = ViewTestMarks._getInstance.GetTestMarksNestedList(new TestMarksBO { Action = "pageload", StudentId = studentId });

            Assert.Equal(2, all.responseObject[0].testMarksList.Count);
            Assert.Equal("40", maths.responseObject[0].testMarksList.Single().MarksObtain);
            var test = nested.responseObject[0].testMarksList.Single();
            // The nested view totals the shown marks, 40 + 35 = 75, as a string and keeps the two
            // subjects beneath it.
            Assert.Equal("75", test.TotalMarksObtain);
            Assert.Equal(2, test.TestMarksListNested.Count);
        }

        [Fact]
        public void BirthdaysOfTheNextMonthAreListed()
        {
            // Queried for the classmate, the list holds only the student whose birthday is three
            // days out. The classmate's own, sixty days out, falls outside.
            var list = BusinessLayer.Parent.API.BirthDayList._getInstance.GetUpcomingBirthDayList(new BirthDayBO { StudentId = classmateId });
            Assert.Equal(new[] { "Ravi Kumar" }, list.responseObject[0].birthDayList.Select(b => b.StudentName));
        }

        [Fact]
        public void AdvertisementIsSavedAssignedClickedAndCounted()
        {
            // SAVE answers with the ad list, which is not limited to the branch. The branchId in
            // the title lets Single pick out this run's ad.
            var saved = AdMaster._getInstance.AddGetUpdateAdForApp(new AdMasterBO { Action = "SAVE", Title = "Summer camp " + branchId, Image = "ads/c.png", Url = "http://camp", CreatedBy = 1 });
            int adId = saved.responseObject.Single(a => a.Title == "Summer camp " + branchId).Id;
            // The assignment window runs from well before today to far in the future, so the
            // assigned ad's status is "Running".
            var assigned = AdMaster._getInstance.GetAssignedOrUnassignedAd(new AdMasterBO { Action = "SAVE", AdvId = adId, BranchId = branchId.ToString(), FromDate = "01-01-2024", ToDate = "31-12-2099", CreatedBy = 1 });
            int assignId = assigned.responseObject.Single().Id;

            // Two ad clicks by access id 7 and one URL click by 8 add up to counts of (2, 1).
            // CreatedBy comes back as each detail's AppAccessId.
            AdMaster._getInstance.SaveUrlAndAdClicks(new AdMasterBO { Action = "AD", Id = assignId, CreatedBy = 7 });
            AdMaster._getInstance.SaveUrlAndAdClicks(new AdMasterBO { Action = "AD", Id = assignId, CreatedBy = 7 });
            AdMaster._getInstance.SaveUrlAndAdClicks(new AdMasterBO { Action = "URL", Id = assignId, CreatedBy = 8 });
            // Id 0 matches no assignment and is refused.
            var unknown = AdMaster._getInstance.SaveUrlAndAdClicks(new AdMasterBO { Action = "AD", Id = 0 });
            var counts = AdMaster._getInstance.GetClickCountOfAdForApp(new ClickCountOfAdDTO { Action = "GET", BranchId = branchId });

            Assert.Equal("Running", assigned.responseObject.Single().Status);
            Assert.Equal("0", unknown.responseCode);
            var row = counts.responseObject.Single();
            Assert.Equal((2, 1), (row.AdClickCount, row.UrlClickCount));
            Assert.Equal(new[] { 7, 8 }, row.ClickCountdetails.Select(d => d.AppAccessId));

            AdMaster._getInstance.AddGetUpdateAdForApp(new AdMasterBO { Action = "DEACTIVATE", Id = adId, CreatedBy = 1 });
            var listed = AdMaster._getInstance.AddGetUpdateAdForApp(new AdMasterBO { Action = "GET" });
            // After DEACTIVATE the GET may answer with no list at all. The ?? fallback lets the
            // check pass on either a null or a list without the ad.
            Assert.DoesNotContain(listed.responseObject ?? new List<AdMasterBO>(), a => a.Id == adId);
        }

        [Fact]
        public void ReferralCodeIsMadeUsedOnceAndListed()
        {
            // GET creates or returns the referral code of the student's user.
            var code = AdMaster._getInstance.GetReferalCodeMaster(new ReferalCodeMaster { Action = "GET", BranchId = branchId, UserId = studentId, UserType = "Student" });
            string referalCode = code.responseObject.Single().ReferalCode;

            // The classmate's first use is accepted. A second use by the classmate is refused, and
            // so is the owner using their own code.
            var used = AdMaster._getInstance.SaveUserUsedReferalCode(new ReferalCodeUsedUser { BranchId = branchId, ReferalCode = referalCode, UserId = classmateId });
            var again = AdMaster._getInstance.SaveUserUsedReferalCode(new ReferalCodeUsedUser { BranchId = branchId, ReferalCode = referalCode, UserId = classmateId });
            var own = AdMaster._getInstance.SaveUserUsedReferalCode(new ReferalCodeUsedUser { BranchId = branchId, ReferalCode = referalCode, UserId = studentId });
            // Listing by the code owner shows the one classmate who used it.
            var users = AdMaster._getInstance.GetUserByReferalCode(new ReferalCodeUsedUser { BranchId = branchId, UserId = studentId });

            Assert.Equal(("1", "0", "0"), (used.responseCode, again.responseCode, own.responseCode));
            Assert.Equal("Meena Das", users.responseObject.Single().UserName);
        }

        [Fact]
        public void HashtagsAreSavedRenamedAndDeleted()
        {
            // Builds a hashtag request for this branch. tagId and tag are needed only by the
            // actions that use them.
            HashTagDTO Tag(string action, int tagId = 0, string tag = null) => new HashTagDTO { Action = action, Id = tagId, BranchId = branchId, AppName = "Parent", Tag = tag };
            AdMaster._getInstance.GetHashTagBranchWise(Tag("SAVE", tag: "#sports"));
            // Saving the same tag again is refused, yet the response still lists the one stored
            // tag. Its Id drives the rename and delete below.
            var duplicate = AdMaster._getInstance.GetHashTagBranchWise(Tag("SAVE", tag: "#sports"));
            int id = duplicate.responseObject.Single().Id;
            var renamed = AdMaster._getInstance.GetHashTagBranchWise(Tag("UPDATE", id, "#games"));
            var deleted = AdMaster._getInstance.GetHashTagBranchWise(Tag("DELETE", id));

            Assert.Equal("0", duplicate.responseCode);
            Assert.Equal("#games", renamed.responseObject.Single().Tag);
            // After the delete the branch has no tags left.
            Assert.Empty(deleted.responseObject);
        }

        [Fact]
        public void GalleryImagesAndVideosSentToTheStudentAreListedByType()
        {
            // Inserts a gallery item and returns its id. ThumbPath is built in SQL by prefixing
            // the path.
            int Gallery(string type, string path, string on) => Insert("INSERT INTO ralvinex.Gallery (GalleryType, Path, ThumbPath, Title, CreatedOn) VALUES (@0, @1, CONCAT('t/', @1), 'Sports day', @2)", type, path, on);
            // All three items are linked to the student only, so the classmate's list stays empty.
            foreach (var g in new[] { Gallery("Image", "g/1.jpg", "2024-05-02 10:00"), Gallery("Image", "g/2.jpg", "2024-06-02 10:00"), Gallery("Video", "g/3.mp4", "2024-05-02 11:00") })
                Insert("INSERT INTO ralvinex.GalleryStudent (GalleryId, StudentId) VALUES (@0, @1)", g, studentId);

            var images = GalleryMessage._getInstance.GetGalleryImageByStudentId(new GalleryBO { Action = "pageload", StudentId = studentId });
            var may = GalleryMessage._getInstance.GetGalleryImageByStudentId(new GalleryBO { Action = "date", StudentId = studentId, FromDate = "2024-05-01", ToDate = "2024-05-31" });
            var videos = GalleryMessage._getInstance.GetGalleryVideoByStudentId(new GalleryBO { Action = "pageload", StudentId = studentId });
            var theirs = GalleryMessage._getInstance.GetGalleryImageByStudentId(new GalleryBO { Action = "pageload", StudentId = classmateId });

            // Images are listed newest first, and the video is left out of the image list.
            Assert.Equal(new[] { "g/2.jpg", "g/1.jpg" }, images.responseObject[0].gallerylist.Select(g => g.GalleryImagePath));
            // The date range keeps only the image created inside it.
            Assert.Equal("g/1.jpg", may.responseObject[0].gallerylist.Single().GalleryImagePath);
            Assert.Equal("g/3.mp4", videos.responseObject[0].gallerylist.Single().VideoPath);
            Assert.Empty(theirs.responseObject[0].gallerylist);
        }

        [Fact]
        public void IndisciplineMessagesOfTheStudentAreListedAndFilteredByDate()
        {
            // Two messages are stored a month apart, so the date filter can keep one and drop the
            // other.
            foreach (var (message, on) in new[] { ("Late to class", "2024-07-01 09:00"), ("No uniform", "2024-08-01 09:00") })
                Insert("INSERT INTO ralvinex.IndisciplineHistory (BranchId, ClassId, SectionId, StudentId, Message, UploadDate) VALUES (@0, @1, @2, @3, @4, @5)", branchId, classId, sectionId, studentId, message, on);

            var all = IndisciplineMessage._getInstance.GetIndisciplineMessage(new IndisciplineBO { Action = "pageload", StudentId = studentId });
            var july = IndisciplineMessage._getInstance.GetIndisciplineMessage(new IndisciplineBO { Action = "date", StudentId = studentId, FromDate = "2024-07-01", ToDate = "2024-07-31" });

            // Messages are listed newest first.
            Assert.Equal(new[] { "No uniform", "Late to class" }, all.responseObject[0].indisciplineList.Select(i => i.Message));
            Assert.Equal("Ravi Kumar", july.responseObject[0].indisciplineList.Single(i => i.Message == "Late to class").StudentName);
            Assert.Single(july.responseObject[0].indisciplineList);
        }

        [Fact]
        public void TeachersOfTheClassAreListedWithTheClassTeacherMarked()
        {
            int other = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName) VALUES (@0, 'Vikram Sen')", branchId);
            // For each teacher, the inner Insert creates the subject and passes its new id
            // straight into the assignment row.
            foreach (var (staff, subject) in new[] { (staffId, "Maths"), (other, "Science") })
                Insert("INSERT INTO dbo.StaffClassSubjectAssignment (StaffId, ClassId, SubjectId) VALUES (@0, @1, @2)", staff, classId,
                    Insert("INSERT INTO dbo.SubjectMaster (BranchId, SubjectName) VALUES (@0, @1)", branchId, subject));
            // Only the first teacher is made class teacher, so the list marks them "Yes" and the
            // other teacher "No".
            Insert("INSERT INTO dbo.ClassTeacherAssign (BranchId, ClassId, SectionId, StaffId) VALUES (@0, @1, @2, @3)", branchId, classId, sectionId, staffId);

            var list = Reports._getInstance.GetClassSubjectStaffList(new ReportsBO { BranchId = branchId, ClassId = classId, SectionId = sectionId });
            // ClassId 0 matches nothing and gives "0" with a null responseObject.
            var none = Reports._getInstance.GetClassSubjectStaffList(new ReportsBO { BranchId = branchId, ClassId = 0, SectionId = sectionId });

            Assert.Equal(new[] { ("Asha Rao", "Maths", "Yes"), ("Vikram Sen", "Science", "No") },
                list.responseObject[0].ClassSubjectInchargeStaffList.Select(t => (t.StaffName, t.SubjectName, t.IsClassIncharge)));
            Assert.Equal(("0", null), (none.responseCode, none.responseObject));
        }

        [Fact]
        public void StudentsBusRoundAndItsLatestLocationAreShown()
        {
            int bus = Insert("INSERT INTO transport.TransportMaster (BranchId, TransportName) VALUES (@0, 'Bus 7')", branchId);
            int shift = Insert("INSERT INTO transport.ShiftMaster (BranchId, ShiftName) VALUES (@0, 'Morning')", branchId);
            int route = Insert("INSERT INTO transport.RouteMaster (BranchId, RouteName) VALUES (@0, 'North loop')", branchId);
            // This round ties bus, route and shift together with round number 2. The student and
            // the live locations hang off its id.
            int round = Insert("INSERT INTO transport.TransportRouteShiftRelation (BranchId, TransportId, RouteId, ShiftId, RoundNo) VALUES (@0, @1, @2, @3, 2)", branchId, bus, route, shift);
            Insert("INSERT INTO transport.TransportShiftRouteStudentRelation (BranchId, TransportShiftRouteRelationId, StudentId) VALUES (@0, @1, @2)", branchId, round, studentId);
            // Two locations are stored for the round. Both lookups must return only the later one,
            // 12.95 / 77.55.
            Insert("INSERT INTO transport.TransportLiveLocation (TRSRoundId, Latitude, LongLatitude) VALUES (@0, '12.90', '77.50')", round);
            Insert("INSERT INTO transport.TransportLiveLocation (TRSRoundId, Latitude, LongLatitude) VALUES (@0, '12.95', '77.55')", round);

            var rounds = StudentTransport._getInstance.GetTransportShiftRouteAndRoundNoByStudentId(new StudentTransportBO { StudentId = studentId });
            var live = StudentTransport._getInstance.GetTransportLiveLocationByStudentId(new StudentTransportBO { StudentId = studentId });
            var byRound = StudentTransport._getInstance.GetTransportLiveLocationByRoundId(new StudentTransportBO { TRSRoundId = round });
            // The classmate rides no round, so the lookup gives "0" with a not-started message.
            var walker = StudentTransport._getInstance.GetTransportLiveLocationByStudentId(new StudentTransportBO { StudentId = classmateId });

            var r = rounds.responseObject[0].StudentTransportRecordList.Single();
            Assert.Equal(("Bus 7", "Morning", "North loop", 2, round), (r.TransportName, r.ShiftName, r.RouteName, r.RoundNo, r.TransportShiftRouteRelationId));
            Assert.Equal("12.95", live.responseObject[0].TransportLiveLocation.Single().Latitude);
            Assert.Equal("77.55", byRound.responseObject[0].TransportLiveLocation.Single().LongLatitude);
            Assert.Equal(("0", "Transport currently not started from source"), (walker.responseCode, walker.responseMessage));
        }
    }
}
