/*
 * Runs the doubt, complaint, event, file category, gallery, online class link and multi-type file
 * upload business calls against a database that each test seeds for itself. The constructor
 * creates one branch whose class has two sections: two students in section A and one in section B.
 * The B student has no roll number and shares a house with the first A student, so each test can
 * check who is reached and who is left out. Tests call the singleton `_getInstance` API objects
 * with request BOs and check the "1"/"0" responseCode and the lists in responseObject. Some tests
 * read the SMS outbox table in dal.SendSMS, and one changes a notification host in the application
 * settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using BusinessLayer.RALVINEX.API;
using BusinessLayer.RALVINEX.BO;
using Xunit;

namespace BusinessLayer.Tests
{
    public class RALVINEXOtherTests : HostContext
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test has its own branch, class and
        /// students.
        /// </summary>
        private readonly int branchId, classId, sectionId, otherSectionId, staffId, studentId, secondStudentId, otherStudentId;

        public RALVINEXOtherTests()
        {
            branchId = Insert("INSERT INTO dbo.BranchMaster (BranchName) VALUES ('Other branch')");
            classId = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'VIII')", branchId);
            sectionId = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'A')", classId);
            otherSectionId = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'B')", classId);
            // This single staff row acts as teacher, uploader, event creator and link sender, so
            // its name is what SentBy, SentTo and StaffName assertions expect.
            staffId = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName) VALUES (@0, 'Ravi Kumar')", branchId);
            studentId = Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, RollNo, HouseName) VALUES (@0, @1, @2, 'Asha Rao', '7', 'Red')", branchId, classId, sectionId);
            secondStudentId = Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, RollNo, HouseName) VALUES (@0, @1, @2, 'Bala Nair', '8', 'Blue')", branchId, classId, sectionId);
            // This student sits in section B and is used as the student who should be excluded
            // from section-wide results.
            otherStudentId = Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, HouseName) VALUES (@0, @1, @2, 'Chitra Das', 'Red')", branchId, classId, otherSectionId);
        }

        /// <summary>
        /// Tests pass dd-MM-yyyy for the API date filters and yyyy-MM-dd where an upload or detail
        /// date is compared.
        /// </summary>
        private static string Today(string format) => DateTime.Today.ToString(format);

        // ------------------------------------------------------------------ doubts

        private DoutesMasterBO Doubt(string title) => new DoutesMasterBO
        {
            Title = title, Description = "Chapter 3", StudentId = studentId, TeacherId = staffId, BranchId = branchId, CreateBy = studentId
        };

        /// <summary>
        /// SaveDoutes does not return the new id, so it is found again by title. This requires
        /// titles to be unique within the branch.
        /// </summary>
        private int SavedDoubtId(string title)
        {
            DoutesMaster._getInstance.SaveDoutes(Doubt(title));
            return DoutesMaster._getInstance.GetDoutesMasterList(new DoutesMasterBO { BranchId = branchId })
                .responseObject[0].DoutesMasterList.Single(d => d.Title == title).DoutesMasterId;
        }

        [Fact]
        public void SavedDoubtIsListedRepliedToAndShared()
        {
            int doubtId = SavedDoubtId("Fractions");

            // Action "teacher" lists the doubts sent to that teacher. SentBy is the student's name
            // and SentTo is the teacher's name.
            var forTeacher = DoutesMaster._getInstance.GetDoutesMasterList_New(new DoutesMasterBO { Action = "teacher", TeacherId = staffId });
            DoutesMasterList listed = forTeacher.responseObject[0].DoutesMasterList.Single(d => d.DoutesMasterId == doubtId);
            Assert.Equal("Asha Rao", listed.SentBy);
            Assert.Equal("Ravi Kumar", listed.SentTo);

            // The reply carries one attached file. The listed reply shows that file's Description,
            // not the reply text, along with the teacher's name and the "Reply" marker.
            var reply = DoutesMaster._getInstance.SaveDoutesReply(new DoutesMasterBO
            {
                DoutesMasterId = doubtId, TeacherId = staffId, Description = "See page 40", BranchId = branchId,
                DouteReplyFileList = new List<DoutesReplyList> { new DoutesReplyList { Description = "Worked example", FilePath = "ex.pdf", FileType = "pdf" } }
            });
            Assert.Equal("1", reply.responseCode);
            DoutesReplyList replied = DoutesMaster._getInstance.GetDoutesReplyList(new DoutesMasterBO { DoutesMasterId = doubtId }).responseObject[0].DoutesReplyList.Single();
            Assert.Equal(("Worked example", "ex.pdf", "Ravi Kumar", "Reply"), (replied.Description, replied.FilePath, replied.ReplyBy, replied.AskOrReply));

            // "save" shares the doubt with the students in StudentTeacherIdList, and the response
            // lists the people it is shared with.
            var shared = DoutesMaster._getInstance.SaveGetShareDoutes(new DoutesMasterBO
            {
                Action = "save", DoutesMasterId = doubtId, BranchId = branchId, CreateBy = staffId,
                StudentTeacherIdList = new List<StudentTeacherIdList> { new StudentTeacherIdList { StudentId = secondStudentId } }
            });
            Assert.Equal(new[] { "Bala Nair" }, shared.responseObject[0].DouteShareList.Select(s => s.SharedPersonName));
            // The notification request has no SentType, and the call answers "0".
            Assert.Equal("0", DoutesMaster._getInstance.SendDoutesNotificationToStudent(new DoutesMasterBO
            {
                BranchId = branchId, studentNotificationList1 = new List<StudentNotificationList> { new StudentNotificationList { StudentId = studentId, Title = "Fractions" } }
            }).responseCode);
        }

        [Fact]
        public void DoubtRulesAndTeacherLists()
        {
            // a doubt of an unknown student is not saved
            DoutesMasterBO unknown = Doubt("Orphan");
            unknown.StudentId = -1;
            // The save is not checked directly. The next line shows that nothing was stored for
            // the branch.
            DoutesMaster._getInstance.SaveDoutes(unknown);
            Assert.Equal("0", DoutesMaster._getInstance.GetDoutesMasterList(new DoutesMasterBO { BranchId = branchId }).responseCode);

            // a reply to an unknown doubt reaches the error code
            var reply = DoutesMaster._getInstance.SaveDoutesReply(new DoutesMasterBO { DoutesMasterId = -1, TeacherId = staffId, DouteReplyFileList = new List<DoutesReplyList>() });
            Assert.Equal("0", reply.responseCode);

            // the student's teachers come from the section assignment and the class teacher list
            Insert("INSERT INTO dbo.StaffSectionAssign (StaffId, ClassId, SectionId) VALUES (@0, @1, @2)", staffId, classId, sectionId);
            int classTeacher = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName) VALUES (@0, 'Meena Iyer')", branchId);
            Insert("INSERT INTO dbo.ClassTeacherAssign (BranchId, ClassId, SectionId, StaffId) VALUES (@0, @1, @2, @3)", branchId, classId, sectionId, classTeacher);
            // The teacher list comes from the section assignment plus the class teacher, and the
            // asserted order puts the class teacher first.
            var teachers = DoutesMaster._getInstance.GetTeacherList_StudentIdWise(new DoutesMasterBO { StudentId = studentId }).responseObject[0].DoutesMasterList;
            var classTeachers = DoutesMaster._getInstance.GetClassTeacherList_StudentIdWise(new DoutesMasterBO { StudentId = studentId }).responseObject[0].DoutesMasterList;
            Assert.Equal(new[] { "Meena Iyer", "Ravi Kumar" }, teachers.Select(t => t.StaffName));
            Assert.Equal(new[] { "Meena Iyer" }, classTeachers.Select(t => t.StaffName));
            // The section B student has no class teacher assigned, so the lookup answers "0".
            Assert.Equal("0", DoutesMaster._getInstance.GetClassTeacherList_StudentIdWise(new DoutesMasterBO { StudentId = otherStudentId }).responseCode);

            // only teachers who were asked are listed as doubt teachers
            SavedDoubtId("Decimals");
            // Only staff members who have received a doubt in the branch are listed. The class
            // teacher added above is not one of them.
            var asked = DoutesMaster._getInstance.GetTeacherList_InDoutewithBranchIdWise(new DoutesMasterBO { BranchId = branchId }).responseObject[0].DoutesMasterList;
            Assert.Equal(new[] { staffId }, asked.Select(t => t.StaffId));
        }

        [Fact]
        public void DoubtAndReplySavedWhileTheNotificationHostIsDownAreReportedSaved()
        {
            ((Hashtable)HttpContext.Current.Application["Setting"])["NotificationApiHost"] = "http://127.0.0.1:1";

            Assert.Equal("1", DoutesMaster._getInstance.SaveDoutes(Doubt("Ratios")).responseCode);
            int doubtId = DoutesMaster._getInstance.GetDoutesMasterList(new DoutesMasterBO { BranchId = branchId })
                .responseObject[0].DoutesMasterList.Single(d => d.Title == "Ratios").DoutesMasterId;
            // StudentId is set, so this reply comes from the student's side of the thread.
            var reply = DoutesMaster._getInstance.SaveDoutesReply(new DoutesMasterBO
            {
                DoutesMasterId = doubtId, StudentId = studentId, TeacherId = staffId, Description = "Still unclear", BranchId = branchId, DouteReplyFileList = new List<DoutesReplyList>()
            });
            Assert.Equal("1", reply.responseCode);
        }

        [Fact]
        public void ComplaintIsListedAndAnswered()
        {
            // Complaints use the same doubt BO and are listed by branch and today's date range.
            var saved = DoutesMaster._getInstance.SaveComplaints(Doubt("Broken bench"));
            Assert.Equal("1", saved.responseCode);
            DoutesMasterList complaint = DoutesMaster._getInstance.GetComplaintsList(new DoutesMasterBO { BranchId = branchId, FromDate = Today("dd-MM-yyyy"), ToDate = Today("dd-MM-yyyy") })
                .responseObject[0].DoutesMasterList.Single();
            Assert.Equal("Broken bench", complaint.Title);

            // A reply with TeacherId set is marked "Reply", and one with StudentId set is marked
            // "Ask". The list keeps them in the order they were saved.
            DoutesMaster._getInstance.SaveComplaintsReply(new DoutesMasterBO { DoutesMasterId = complaint.DoutesMasterId, TeacherId = staffId, Description = "Fixed", DouteReplyFileList = new List<DoutesReplyList>() });
            DoutesMaster._getInstance.SaveComplaintsReply(new DoutesMasterBO { DoutesMasterId = complaint.DoutesMasterId, StudentId = studentId, Description = "Thanks", DouteReplyFileList = new List<DoutesReplyList>() });
            var replies = DoutesMaster._getInstance.GetComplaintsReplyList(new DoutesMasterBO { DoutesMasterId = complaint.DoutesMasterId }).responseObject[0].DoutesReplyList;
            Assert.Equal(new[] { "Fixed:Reply", "Thanks:Ask" }, replies.Select(r => r.Description + ":" + r.AskOrReply));

            // The staff member is returned for the student without any section assignment in this
            // test.
            var staff = DoutesMaster._getInstance.GetStaffListForComplaint(new DoutesMasterBO { StudentId = studentId }).responseObject[0].DoutesMasterList;
            Assert.Equal(new[] { "Ravi Kumar" }, staff.Select(s => s.StaffName));
        }

        // ------------------------------------------------------------------ events

        [Fact]
        public void EventCategoryIsSavedRenamedAndUniqueInItsBranch()
        {
            Assert.Equal("1", EventCategory._getInstance.SaveEventCategory(new EventCategoryBO { BranchId = branchId, CategoryName = "Sports" }).responseCode);
            // A second category with the same name in the same branch is refused.
            Assert.Equal("0", EventCategory._getInstance.SaveEventCategory(new EventCategoryBO { BranchId = branchId, CategoryName = "Sports" }).responseCode);
            int id = EventCategory._getInstance.GetEventCategory(new EventCategoryBO { BranchId = branchId }).responseObject[0].EventCategoryList.Single().Id;

            // Passing the Id turns the save into a rename, so the branch still has a single
            // category.
            EventCategory._getInstance.SaveEventCategory(new EventCategoryBO { BranchId = branchId, Id = id, CategoryName = "Athletics" });

            Assert.Equal(new[] { "Athletics" }, EventCategory._getInstance.GetEventCategory(new EventCategoryBO { BranchId = branchId }).responseObject[0].EventCategoryList.Select(c => c.CategoryName));
        }

        /// <summary>
        /// The returned EventId is taken from the first student notification, so every call must
        /// reach at least one student or First() throws.
        /// </summary>
        private int SaveEvent(List<ClassIdList1> classes, List<HouseNameList> houses, List<StudentIdList> students)
        {
            var saved = EventMaster._getInstance.SaveUpdateDeleteEventMaster(new EventMasterBO
            {
                Action = "save", BranchId = branchId, CreatedBy = staffId, EventName = "Sports day", Description = "Annual meet",
                FromDate = Today("dd-MM-yyyy"), ToDate = Today("dd-MM-yyyy"), StartTime = "09:00", EndTime = "13:00", Location = "Ground",
                EventFilePathList = new List<EventFilePathList> { new EventFilePathList { FilePath = "poster.jpg", FileType = "image" } },
                ClassIdList = classes, HouseNameList = houses, StudentIdList = students
            });
            Assert.Equal("1", saved.responseCode);
            return saved.responseObject[0].StudentEventNotificationList.First().EventId;
        }

        [Fact]
        public void EventIsSavedForItsHouseListedUpdatedAndDeleted()
        {
            // Targeting house "Red" reaches the two Red students, one in each section, so
            // StudentCount is "2".
            int eventId = SaveEvent(new List<ClassIdList1>(), new List<HouseNameList> { new HouseNameList { HouseName = "Red" } }, new List<StudentIdList>());

            EventMasterBO listed = EventMaster._getInstance.GetEventMaster(new EventMasterBO { Action = "get", BranchId = branchId }).responseObject.Single();
            // FileCount counts the single poster. The event starts and ends today, so EventType is
            // "Ongoing".
            Assert.Equal(("Sports day", "1", "2", "Ongoing"), (listed.EventName, listed.FileCount, listed.StudentCount, listed.EventType));
            Assert.Equal("poster.jpg", EventMaster._getInstance.GetEventFileByEventId(new EventMasterBO { Id = eventId }).responseObject[0].EventFilePathList.Single().FilePath);

            EventMaster._getInstance.UpdateEventMaster(new EventMasterBO { Action = "update", Id = eventId, EventName = "Sports week", BranchId = branchId });
            Assert.Equal("Sports week", EventMaster._getInstance.GetEventMaster(new EventMasterBO { BranchId = branchId }).responseObject.Single().EventName);

            // A delete still takes empty lists for files, classes, houses and students rather than
            // nulls. Afterwards the branch listing answers "0".
            EventMaster._getInstance.SaveUpdateDeleteEventMaster(new EventMasterBO
            {
                Action = "delete", Id = eventId, EventFilePathList = new List<EventFilePathList>(), ClassIdList = new List<ClassIdList1>(),
                HouseNameList = new List<HouseNameList>(), StudentIdList = new List<StudentIdList>()
            });
            Assert.Equal("0", EventMaster._getInstance.GetEventMaster(new EventMasterBO { BranchId = branchId }).responseCode);
        }

        [Fact]
        public void EventResultsAndSendMarksReachItsStudents()
        {
            int eventId = SaveEvent(new List<ClassIdList1>(), new List<HouseNameList>(), new List<StudentIdList> { new StudentIdList { StudentId = studentId } });

            // StaffIdListEvent carries student ids here. A result for a student who is part of the
            // event is saved.
            Assert.Equal("1", EventCategory._getInstance.SaveEventResult(new EventCategoryBO { EventId = eventId, Results = "First", OverAllResult = "Gold", StaffIdListEvent = new List<StaffIdListEvent> { new StaffIdListEvent { StaffId = studentId } } }).responseCode);
            // The section B student was not sent this event, so saving a result for them answers
            // "0".
            Assert.Equal("0", EventCategory._getInstance.SaveEventResult(new EventCategoryBO { EventId = eventId, Results = "First", StaffIdListEvent = new List<StaffIdListEvent> { new StaffIdListEvent { StaffId = otherStudentId } } }).responseCode);
            // SentType "none" records the notification without sending an SMS.
            EventMaster._getInstance.SaveEventSentToStudentNotification(new EventMasterBO
            {
                BranchId = branchId, SentType = "none",
                StudentEventNotificationList = new List<StudentEventNotificationList> { new StudentEventNotificationList { EventId = eventId, StudentId = studentId } }
            });

            EventStudentList student = EventMaster._getInstance.GetStudentRecordSentEvent(new EventMasterBO { Id = eventId }).responseObject[0].EventStudentList.Single();
            // The recipient listing joins the results saved above onto the student row.
            Assert.Equal(("Asha Rao", "First", "Gold"), (student.StudentName, student.StudentResult, student.OverAllResult));
            EventStudentList seen = EventMaster._getInstance.ViewEventsforStudentId(new EventMasterBO { BranchId = branchId, StudentId = studentId }).responseObject[0].EventStudentList.Single();
            Assert.Equal("Sports day", seen.EventName);
            Assert.Equal("0", EventMaster._getInstance.ViewEventsforStudentId(new EventMasterBO { BranchId = branchId, StudentId = otherStudentId }).responseCode);
        }

        // ------------------------------------------------------------------ file categories

        [Fact]
        public void FileCategoryScheduleIsSavedListedAndDeleted()
        {
            // Prefixing the branch id keeps the category code distinct for each test's branch, for
            // example branch 42 gives "942".
            string code = "9" + branchId;
            Insert("INSERT INTO superadmin.FileCategory (FileCategoryCode, CategoryName) VALUES (@0, 'Homework')", code);
            // A category appears in the branch list only once it is linked to the branch here.
            Insert("INSERT INTO ptcsms.FileCategoryBranch (BranchId, FileCategoryCode) VALUES (@0, @1)", branchId, code);

            Assert.Equal(new[] { "Homework" }, FileCategory._getInstance.GetFileCategoryList(new FileCategoryBO { BranchId = branchId }).responseObject.Select(c => c.CategoryName));
            var saved = FileCategory._getInstance.SaveFileCategorySchedule(new FileCategoryBO
            {
                BranchId = branchId, CreatedBy = staffId,
                scheduleTimeLists = new List<ScheduleTimeList> { new ScheduleTimeList { FileCategoryCode = code, CategoryScheduleTime = "16:30" } }
            });
            Assert.Equal("16:30", saved.responseObject[0].scheduleTimeLists.Single().CategoryScheduleTime);
            Assert.Equal("Homework", FileCategory._getInstance.GetFileCategorySchedule(new FileCategoryBO { BranchId = branchId, FileCategoryCode = code }).responseObject[0].scheduleTimeLists.Single().CategoryName);

            // This update removes the schedule. After that the listing answers "0", and a second
            // update has nothing to remove and answers "0" too.
            FileCategory._getInstance.UpdateFileCategorySchedule(new FileCategoryBO { BranchId = branchId, FileCategoryCode = code });
            Assert.Equal("0", FileCategory._getInstance.GetFileCategorySchedule(new FileCategoryBO { BranchId = branchId }).responseCode);
            Assert.Equal("0", FileCategory._getInstance.UpdateFileCategorySchedule(new FileCategoryBO { BranchId = branchId, FileCategoryCode = code }).responseCode);
        }

        // ------------------------------------------------------------------ gallery

        [Fact]
        public void GalleryImageGoesToTheBranchAndVideoToChosenStudents()
        {
            // "branch" sends the image to every student of the branch, all three across both
            // sections, each row carrying the image path.
            var image = Gallery._getInstance.SaveGetGalleryImage(new GalleryBO
            {
                ActionResult = "branch", BranchId = branchId, Title = "Annual day", Message = "Photos", ImagePath = "a.jpg", ImageThumbPath = "a_t.jpg",
                CreatedBy = staffId, SentType = "none"
            });
            Assert.Equal("1", image.responseCode);
            Assert.Equal(new[] { "Asha Rao", "Bala Nair", "Chitra Das" }, image.responseObject[0].galleryStudentList.Select(g => g.StudentName));
            Assert.All(image.responseObject[0].galleryStudentList, g => Assert.Equal("a.jpg", g.GalleryImagePath));
            // The same request without SentType or Message is answered with "0".
            Assert.Equal("0", Gallery._getInstance.SaveGetGalleryImage(new GalleryBO { ActionResult = "branch", BranchId = branchId, Title = "Sports day", ImagePath = "b.jpg", CreatedBy = staffId }).responseCode);

            // "student" sends only to the students in galleryStudentList. The response returns the
            // stored roll number as the int 8.
            var video = Gallery._getInstance.SaveGetGalleryVideo(new GalleryBO
            {
                ActionResult = "student", BranchId = branchId, Title = "Dance", VideoPath = "d.mp4", CreatedBy = staffId, SentType = "none",
                galleryStudentList = new List<GalleryList> { new GalleryList { StudentId = secondStudentId } }
            });
            GalleryList sent = video.responseObject[0].galleryStudentList.Single();
            Assert.Equal(("Bala Nair", "d.mp4", 8), (sent.StudentName, sent.VideoPath, sent.RollNo));
        }

        [Fact]
        public void GalleryImageSentToAChosenStudentBySmsCarriesTheMessage()
        {
            // SMS sending needs a credential row for the branch.
            Insert("INSERT INTO superadmin.SMSAPICredential (BranchId, TokenKey, SenderId, UserName, Password) VALUES (@0, 'tok', 'SCHOOL', 'smsuser', 'smspw')", branchId);
            // The number is "98" followed by the branch id padded to eight digits, so branch 42
            // gives "9800000042", a ten-digit number unique to this branch.
            string mobileNo = "98" + branchId.ToString("D8");

            var image = Gallery._getInstance.SaveGetGalleryImage(new GalleryBO
            {
                ActionResult = "student", BranchId = branchId, Title = "Annual day", Message = "Photos of the annual day", ImagePath = "a.jpg",
                CreatedBy = staffId, SentType = "sms",
                galleryStudentList = new List<GalleryList> { new GalleryList { StudentId = studentId, MobileNo1 = mobileNo, RALVINEX = "Y" } }
            });

            Assert.Equal("1", image.responseObject[0].galleryStudentList.Single().SentSMS);
            // The outbox holds the recipient and text of each message, so the test can check the
            // Message went to this number.
            Assert.Contains(dal.SendSMS.Outbox.Rows.Cast<System.Data.DataRow>(), r => (string)r["Recipient"] == mobileNo && (string)r["Text"] == "Photos of the annual day");
        }

        // ------------------------------------------------------------------ online class links

        private ResponseOnlineClassLinkBO Links(string action, int id = 0, string studentIds = "") =>
            OnlineClassLink._getInstance.SaveGetDeleteOnlineClassLink(new OnlineClassLinkBO
            {
                Action = action, Id = id, BranchId = branchId, ClassId = classId, SectionId = sectionId, CreatedBy = staffId,
                Link = "https://meet.example/abc", OnlineDate = Today("dd-MM-yyyy"), OnlineTime = "10:00", EndTime = "11:00",
                Details = "Algebra", StudentIdList = studentIds, StudentId = studentId
            });

        [Fact]
        public void OnlineClassLinkReachesItsStudentsWhoMarkItRead()
        {
            OnlineClassLinkList link = Links("save").responseObject[0].OnlineClassLinkList.Single();
            Assert.Equal(("Algebra", "Today", "Ravi Kumar"), (link.Details, link.LinkStatus, link.SentBy));

            var students = OnlineClassLink._getInstance.GetStudentListOnlineClassLink(new OnlineClassLinkBO { Action = "studentdetail", Id = link.Id });
            // Only the two section A students are recipients.
            Assert.Equal(new[] { "Asha Rao", "Bala Nair" }, students.responseObject[0].StudentListOnlineClass.Select(s => s.StudentName));

            Assert.Equal("1", OnlineClassLink._getInstance.UpdateOnlineClassReadStatus(new OnlineClassLinkBO { Id = link.Id, StudentId = studentId, ReadStatus = "1" }).responseCode);
            // The section B student is not a recipient, so marking the link read for them answers
            // "0".
            Assert.Equal("0", OnlineClassLink._getInstance.UpdateOnlineClassReadStatus(new OnlineClassLinkBO { Id = link.Id, StudentId = otherStudentId, ReadStatus = "1" }).responseCode);
            var report = OnlineClassLink._getInstance.GetOnlineClassLinkbyFilter(new OnlineClassLinkBO { ClassId = classId, SectionId = sectionId, FromDate = Today("dd-MM-yyyy"), ToDate = Today("dd-MM-yyyy") });
            // Each row is name:total:present:absent. The student who marked the link read counts
            // as present and the other as absent, one class each.
            Assert.Equal(new[] { "Asha Rao:1:1:0", "Bala Nair:1:0:1" }, report.responseObject[0].StudentFilterList.Select(s => $"{s.StudentName}:{s.TotalClass}:{s.Persent}:{s.Absent}"));

            Assert.Single(OnlineClassLink._getInstance.GetOnlineClassLinkbyStudentId(new OnlineClassLinkBO { StudentId = studentId }).responseObject[0].OnlineClassLinkList);
            Assert.Equal("0", OnlineClassLink._getInstance.GetOnlineClassLinkbyStudentId(new OnlineClassLinkBO { StudentId = otherStudentId }).responseCode);
            Assert.Equal("Ravi Kumar", OnlineClassLink._getInstance.GetOnlineClassLinkSenderlistByBranchid(new OnlineClassLinkBO { BranchId = branchId }).responseObject[0].OnlineClassSenderllist.Single().StaffName);

            // After a delete the response may carry no responseObject, so a missing list is
            // treated as empty.
            Assert.Empty(Links("delete", link.Id).responseObject?[0].OnlineClassLinkList ?? new List<OnlineClassLinkList>());
            Assert.Equal("0", OnlineClassLink._getInstance.GetOnlineClassLinkbyClassandSectionId(new OnlineClassLinkBO { ClassId = classId, SectionId = sectionId }).responseCode);
        }

        [Fact]
        public void OnlineClassNotificationWithNoSendTypeIsNotReportedSent()
        {
            // With no SentType set, nothing counts as sent and the answer is "0".
            var sent = OnlineClassLink._getInstance.SendNotificationToStudent(new OnlineClassLinkBO
            {
                BranchId = branchId, StudentNotificationList = new List<StudentNotificationList> { new StudentNotificationList { StudentId = studentId, Title = "Algebra", SentMessageTemplate = "Join at 10", UsedApp = "Y" } }
            });
            Assert.Equal("0", sent.responseCode);
        }

        [Fact]
        public void OnlineClassLinkForChosenStudentsAndStaffMeeting()
        {
            // Naming only the second student keeps the first student, though in the same section,
            // from receiving the link.
            int linkId = Links("save", 0, secondStudentId.ToString()).responseObject[0].OnlineClassLinkList.Single().Id;
            Assert.Equal("0", OnlineClassLink._getInstance.GetOnlineClassLinkbyStudentId(new OnlineClassLinkBO { StudentId = studentId }).responseCode);
            Assert.Equal(linkId, OnlineClassLink._getInstance.GetOnlineClassLinkbyStudentId(new OnlineClassLinkBO { StudentId = secondStudentId }).responseObject[0].OnlineClassLinkList.Single().Id);

            int guest = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName) VALUES (@0, 'Guest Teacher')", branchId);
            var meeting = OnlineClassLink._getInstance.SaveGetStaffMeetingMaster(new OnlineClassLinkBO
            {
                Action = "save", BranchId = branchId, Subject = "Staff meet", Link = "https://meet.example/staff", OnlineDate = Today("dd-MM-yyyy"),
                CreatedBy = staffId, StaffIdList = guest.ToString()
            });
            Assert.Equal("Staff meet", meeting.responseObject[0].OnlineClassLinkList.Single().Subject);
            // "adminapp" lists meetings for the staff member given in StaffId. The creator was not
            // in StaffIdList, so their list is empty.
            var invited = OnlineClassLink._getInstance.SaveGetStaffMeetingMaster(new OnlineClassLinkBO { Action = "adminapp", BranchId = branchId, StaffId = guest });
            Assert.Single(invited.responseObject[0].OnlineClassLinkList);
            var notInvited = OnlineClassLink._getInstance.SaveGetStaffMeetingMaster(new OnlineClassLinkBO { Action = "adminapp", BranchId = branchId, StaffId = staffId });
            Assert.Empty(notInvited.responseObject[0].OnlineClassLinkList);
        }

        // ------------------------------------------------------------------ multi-type files

        private MultiTypeFileBO Upload(string action, string title, string category = "101") => new MultiTypeFileBO
        {
            ActionResult = action, BranchId = branchId, ClassId = classId, SectionId = sectionId, CreatedBy = staffId, CategoryCode = category,
            FileCategoryName = "Homework", FileTitle = title, FileType = "pdf", FileDescription = "Do exercise 2", UploadDate = Today("yyyy-MM-dd") + " 10:00:00",
            filePathList = "hw1.pdf,hw2.pdf", ClassListId = "", StudentIdList = "", SentType = "none", SubjectId = "0", ScheduleTime = "", SentTo = "Student"
        };

        /// <summary>
        /// Listings are filtered by today's dd-MM-yyyy range and by category "101", unless a test
        /// changes these.
        /// </summary>
        private MultiTypeFileBO Listing(string action) => new MultiTypeFileBO
        {
            ActionResult = action, BranchId = branchId, ClassId = classId, SectionId = sectionId, CategoryCode = "101", CreatedBy = staffId,
            FromDate = Today("dd-MM-yyyy"), ToDate = Today("dd-MM-yyyy"), SubjectId = "0"
        };

        [Fact]
        public void SectionUploadIsSentToItsStudentsAndListedAsOneGroup()
        {
            var saved = MultipleTypeFile._getInstance.SaveMultipleTypeFile(Upload("section", "Maths homework"));
            Assert.Equal("1", saved.responseCode);
            Assert.Equal(4, saved.responseObject[0].studentList.Count); // two files, two students of section A

            FileGroupList group = MultipleTypeFile._getInstance.GetFileinGroup(Listing("section")).responseObject[0].filegrouplist.Single();
            Assert.Equal(("Maths homework", "2", "2", "Ravi Kumar"), (group.FileTitle, group.FileCount, group.totlaStudent, group.SentBy));
            // Section B received nothing, so its listing answers "0".
            Assert.Equal("0", MultipleTypeFile._getInstance.GetFileinGroup(new MultiTypeFileBO { ActionResult = "section", BranchId = branchId, ClassId = classId, SectionId = otherSectionId, CategoryCode = "101", FromDate = Today("dd-MM-yyyy"), ToDate = Today("dd-MM-yyyy") }).responseCode);
        }

        [Fact]
        public void UploadSentBySmsReachesTheStudentsNumber()
        {
            Insert("INSERT INTO superadmin.SMSAPICredential (BranchId, TokenKey, SenderId, UserName, Password) VALUES (@0, 'tok', 'SCHOOL', 'smsuser', 'smspw')", branchId);
            string mobileNo = "97" + branchId.ToString("D8");
            // Insert runs any SQL, here an UPDATE. The SMS is sent to the mobile number stored on
            // the student row.
            Insert("UPDATE dbo.StudentMaster SET MobileNo1 = @0 WHERE StudentMasterId = @1", mobileNo, studentId);
            MultiTypeFileBO upload = Upload("section", "Maths homework");
            upload.SentType = "sms";
            // The page name is made unique per branch, and a matching PageWiseSMSSetting row is
            // added for it before saving.
            upload.pageName = "Homework " + branchId;
            Insert("INSERT INTO ptcsms.PageWiseSMSSetting (PageName) VALUES (@0)", upload.pageName);

            Assert.Equal("1", MultipleTypeFile._getInstance.SaveMultipleTypeFile(upload).responseCode);
            Assert.Contains(dal.SendSMS.Outbox.Rows.Cast<System.Data.DataRow>(), r => (string)r["Recipient"] == mobileNo);
        }

        [Fact]
        public void UploadWhoseSendFailsIsStillAnsweredWithItsStudents()
        {
            MultiTypeFileBO upload = Upload("section", "Unsent homework");
            upload.SentType = null; // the send step throws
            // A null SentType makes the send step throw. The save still answers "1" with all 4
            // student file rows, and so does SaveMultipleTypeFile.
            var saved = MultipleTypeFile._getInstance.SaveMultipleTypeFile2(upload);
            Assert.Equal(("1", 4), (saved.responseCode, saved.RecordCount)); // two files, two students
            Assert.Equal("1", MultipleTypeFile._getInstance.SaveMultipleTypeFile(upload).responseCode);
        }

        [Fact]
        public void UploadToNobodyIsNotSaved()
        {
            MultiTypeFileBO upload = Upload("student", "Lost homework");
            // "student" with an empty id list reaches no one. Nothing is saved, so the branch
            // listing is empty as well.
            upload.StudentIdList = "";
            Assert.Equal("0", MultipleTypeFile._getInstance.SaveMultipleTypeFile(upload).responseCode);
            Assert.Equal("0", MultipleTypeFile._getInstance.GetFileinGroup(Listing("branch")).responseCode);
        }

        [Fact]
        public void ScheduledUploadWaitsUntilItsTimeThenIsSent()
        {
            MultiTypeFileBO upload = Upload("class", "Scheduled notice", "102");
            upload.IsScheduleWise = true;
            // The schedule time is a minute in the past, so it is already due. The save stores it
            // but does not publish it, which is why the listing below is empty.
            upload.ScheduleTime = DateTime.Now.AddMinutes(-1).ToString("yyyy-MM-ddTHH:mm:ss");
            Assert.Equal("1", MultipleTypeFile._getInstance.SaveScheduleWiseMultipleTypeFile(upload).responseCode);
            Assert.Equal("0", MultipleTypeFile._getInstance.GetFileinGroup(Listing("branch")).responseCode);

            // This sends due scheduled uploads, and afterwards the class-wide upload is listed.
            MultipleTypeFile._getInstance.CheckAndSendScheduledMessage(new MultiTypeFileBO { SentType = "none" });

            var listed = MultipleTypeFile._getInstance.GetFileinGroup(new MultiTypeFileBO { ActionResult = "branch", BranchId = branchId, CategoryCode = "102", FromDate = Today("dd-MM-yyyy"), ToDate = Today("dd-MM-yyyy") });
            // "class" reaches all three students of the class across both sections.
            Assert.Equal("3", listed.responseObject[0].filegrouplist.Single().totlaStudent);
        }

        [Fact]
        public void UploadVariantsSaveForTheirStudents()
        {
            MultiTypeFileBO three = Upload("classlist", "Class list notice");
            three.ClassListId = classId.ToString();
            // Listing the class id reaches its three students, and two files each gives 6 rows.
            Assert.Equal(6, MultipleTypeFile._getInstance.SaveMultipleTypeFile3(three).responseObject[0].studentList.Count);

            MultiTypeFileBO dated = Upload("student", "Quiz");
            // The trailing comma is accepted. One student with two files yields two rows, both for
            // that student.
            dated.StudentIdList = studentId + ",";
            dated.StartDate = Today("yyyy-MM-dd");
            Assert.Equal(new[] { "Asha Rao", "Asha Rao" }, MultipleTypeFile._getInstance.SaveMultipleTypeFileNew(dated).responseObject[0].studentList.Select(s => s.StudentName));

            Assert.Equal(4, MultipleTypeFile._getInstance.SaveMultipleTypeFile2(Upload("section", "Second")).responseObject[0].studentList.Count);

            var one = MultipleTypeFile._getInstance.SaveMultipleTypeFile1(Upload("section", "First"));
            Assert.Equal(4, one.RecordCount);
            MultipleTypeFile._getInstance.SaveMultipleTypeFileNew1(Upload("section", "Working"));
            MultipleTypeFile._getInstance.SaveMultipleTypeFileold31may2023(Upload("section", "Old"));

            var groups = MultipleTypeFile._getInstance.GetFileinGroup1(Listing("branch")).responseObject[0].filegrouplist;
            // Each variant groups under its own title, and the branch listing shows all six. They
            // are sorted here because the listing order is not asserted.
            Assert.Equal(new[] { "Class list notice", "First", "Old", "Quiz", "Second", "Working" }, groups.Select(g => g.FileTitle).OrderBy(t => t));
        }

        [Fact]
        public void GroupFilesAndStudentsCanBeSwitchedOff()
        {
            MultipleTypeFile._getInstance.SaveMultipleTypeFile(Upload("section", "Science homework"));
            FileGroupList group = MultipleTypeFile._getInstance.GetFileinGroup1(Listing("branch")).responseObject[0].filegrouplist.Single();
            // Group details are looked up by title, category and upload date, and they list the
            // two files.
            var details = new MultiTypeFileBO { FileTitle = group.FileTitle, CategoryCode = "101", UploadDate = Today("yyyy-MM-dd"), BranchId = branchId };
            List<FileGroupList> files = MultipleTypeFile._getInstance.GetFileinGroupDetails(details).responseObject[0].filegrouplist;
            Assert.Equal(new[] { "hw1.pdf", "hw2.pdf" }, files.Select(f => f.FilePath));
            Assert.Equal(2, MultipleTypeFile._getInstance.GetFileinGroupDetails1(details).responseObject[0].filegrouplist.Count);

            // FileIdList names the second file. Switching it off changes the group's FileCount
            // from "2" to "1".
            var off = MultipleTypeFile._getInstance.UpdateFileActiveStatus(new MultiTypeFileBO { FileTitle = group.FileTitle, CategoryCode = "101", IsActive = "0", FileIdList = files[1].FileId.ToString() });
            Assert.Equal(new[] { "Active", "Inactive" }, off.responseObject[0].filegrouplist.Select(f => f.FileStatus));
            Assert.Equal("1", MultipleTypeFile._getInstance.GetFileinGroup1(Listing("branch")).responseObject[0].filegrouplist.Single().FileCount);
            details.FileId = files[0].FileId.ToString();
            Assert.Single(MultipleTypeFile._getInstance.GetAllGroupFileDetailsNew1(details).responseObject[0].filegrouplist);

            var history = MultipleTypeFile._getInstance.GetFileStudentHistory(new MultiTypeFileBO { FileId = files[0].FileId.ToString() }).responseObject[0].studentList;
            Assert.Equal(new[] { "Asha Rao", "Bala Nair" }, history.Select(h => h.StudentName));
            // This deactivates one student's history row for the first file. The listing keeps
            // both rows and marks the second "Inactive".
            var updated = MultipleTypeFile._getInstance.UpdateFileStudentHistoryActiveStatus(new MultiTypeFileBO { FileId = files[0].FileId.ToString(), IsActive = "0", studentFileHistoryIdList = history[1].studentFileHistoryId.ToString() });
            Assert.Equal(new[] { "Active", "Inactive" }, updated.responseObject[0].studentList.Select(h => h.StudentFileStatus));
        }

        [Fact]
        public void ListingsFilterByUserSubjectAndMedia()
        {
            int subjectId = Insert("INSERT INTO dbo.SubjectMaster (BranchId, SubjectName) VALUES (@0, 'Maths')", branchId);
            MultiTypeFileBO upload = Upload("student", "Subject homework");
            upload.StudentIdList = studentId.ToString();
            upload.SubjectId = subjectId.ToString();
            MultipleTypeFile._getInstance.SaveMultipleTypeFile(upload);
            // The edit-time setting for the branch is added before the "byuser" listing reads it.
            Insert("INSERT INTO ptcsms.HomeworkEditableTime (BranchId, EditTime) VALUES (@0, 30)", branchId);

            FileGroupList mine = MultipleTypeFile._getInstance.GetFileinGroup2New(Listing("byuser")).responseObject[0].filegrouplist.Single();
            // The single recipient has not replied yet, so StudentReply is "0" and StudentNotReply
            // is "1".
            Assert.Equal(("Subject homework", "0", "1"), (mine.FileTitle, mine.StudentReply, mine.StudentNotReply));
            Assert.Single(MultipleTypeFile._getInstance.GetFileinGroup2(Listing("byuser")).responseObject[0].filegrouplist);

            MultiTypeFileBO bySubject = Listing("subject");
            bySubject.SubjectId = subjectId.ToString();
            Assert.Equal("Maths", MultipleTypeFile._getInstance.GetFileinGroup2SubjectWise(bySubject).responseObject[0].filegrouplist.Single().SubjectName);
            Assert.Single(MultipleTypeFile._getInstance.GetFileinGroupAssignmentSubjectWise(bySubject).responseObject[0].filegrouplist);
            Assert.Single(MultipleTypeFile._getInstance.GetFileinGroupSubjectWise(bySubject).responseObject[0].filegrouplist);
            // An unknown subject id makes the subject-wise listing answer "0".
            bySubject.SubjectId = "-1";
            Assert.Equal("0", MultipleTypeFile._getInstance.GetFileinGroup2SubjectWise(bySubject).responseCode);
            MultiTypeFileBO otherSection = Listing("sectionwithsubject");
            // Nothing was sent to section B, so the assignment listing answers "0".
            otherSection.SectionId = otherSectionId;
            Assert.Equal("0", MultipleTypeFile._getInstance.GetFileinGroupAssignmentSubjectWise(otherSection).responseCode);

            Assert.Single(MultipleTypeFile._getInstance.GetMultimediaFileInGroup(Listing("teacherdatewise")).responseObject[0].filegrouplist);
            MultiTypeFileBO otherTeacher = Listing("teacherget");
            // A CreatedBy of -1 matches no uploader, so "teacherget" answers "0".
            otherTeacher.CreatedBy = -1;
            Assert.Equal("0", MultipleTypeFile._getInstance.GetMultimediaFileInGroup(otherTeacher).responseCode);
        }

        [Fact]
        public void StaffHomeworkStatusCountsTheHomeworkSent()
        {
            MultipleTypeFile._getInstance.SaveMultipleTypeFile(Upload("section", "Monday homework"));
            MultipleTypeFile._getInstance.SaveMultipleTypeFile(Upload("section", "Tuesday homework"));
            // Category "102" is not counted as homework, so only the two category-101 uploads make
            // up HomeworkSent 2.
            MultipleTypeFile._getInstance.SaveMultipleTypeFile(Upload("section", "Notice", "102"));

            var status = MultipleTypeFile._getInstance.GetStaffHomeworksent(new MultiTypeFileBO { BranchId = branchId, ClassId = classId, SectionId = sectionId, FromDate = Today("dd-MM-yyyy"), ToDate = Today("dd-MM-yyyy") });

            // The result is a JSON string, so the test checks for a fragment of it.
            Assert.Contains("\"StaffName\":\"Ravi Kumar\",\"HomeworkSent\":2", status.responseObject[0].dtasstring);
        }

        [Fact]
        public void SentResultsAreRecordedForTheChosenRows()
        {
            MultiTypeFileBO upload = Upload("student", "Result");
            upload.StudentIdList = studentId.ToString();
            // With no files, the single named student still gets one history row, whose id the
            // notification below uses.
            upload.filePathList = "";
            int historyId = MultipleTypeFile._getInstance.SaveMultipleTypeFile(upload).responseObject[0].studentList.Single().studentFileHistoryId;

            // SentType "none" with category "109" records the result for the chosen history row,
            // and the response names its student.
            var sent = MultipleTypeFile._getInstance.SendMultiFileNotification(new MultiTypeFileBO
            {
                BranchId = branchId, SentType = "none", FileCategoryName = "", CategoryCode = "109",
                StudentNotificationRecord = new List<StudentNotificationRecord> { new StudentNotificationRecord { studentFileHistoryId = historyId.ToString(), StudentId = studentId.ToString(), Title = "Result" } }
            });

            Assert.Equal("1", sent.responseCode);
            Assert.Equal("Asha Rao", sent.responseObject[0].studentList.Single().StudentName);
        }
    }
}
