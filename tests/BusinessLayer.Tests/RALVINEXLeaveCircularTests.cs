/*
 * Runs the leave, circular, transport lookup, class incharge, mail, mailbox, reminder and staff
 * complaint business calls against a database that each test seeds for itself. Each test adds rows
 * through Insert, calls the singleton `_getInstance` API objects, and checks the responseCode ("1"
 * when a call succeeds, "0" when it is refused or finds nothing), the responseMessage, and the
 * lists inside responseObject. The constructor seeds one branch with a class, a section, two staff
 * rows, one student and one leave type. That type allows four days in total, two in each half, and
 * at most three at once, and the leave tests depend on those limits.
 */
using System.Collections.Generic;
using System.Linq;
using BusinessLayer.RALVINEX.API;
using BusinessLayer.RALVINEX.BO;
using Xunit;

namespace BusinessLayer.Tests
{
    public class RALVINEXLeaveCircularTests : HostContext
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so each test seeds its own branch and
        /// cannot see the leaves, circulars or mails of another test.
        /// </summary>
        private readonly int branchId, classId, sectionId, staffId, principalId, studentId, leaveTypeId;

        public RALVINEXLeaveCircularTests()
        {
            branchId = Insert("INSERT INTO dbo.BranchMaster (BranchName) VALUES ('Leave circular branch')");
            classId = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'VI')", branchId);
            sectionId = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'A')", classId);
            staffId = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName) VALUES (@0, 'Asha Rao')", branchId);
            // The second staff row is the one that approves, cancels, assigns balance and receives
            // complaints, so its name is what later assertions read back as ApprovedBy, SentTo and
            // the incharge name.
            principalId = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName) VALUES (@0, 'Vikram Sen')", branchId);
            // The roll number is stored as text here, but the circular report returns it as the
            // int 7.
            studentId = Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, MobileNo1, RollNo) VALUES (@0, @1, @2, 'Ravi Kumar', '9000000001', '7')",
                branchId, classId, sectionId);
            leaveTypeId = Insert("INSERT INTO quaretia.LeaveType (BranchId, LeaveTypeName, ShortLeaveName) VALUES (@0, 'Casual Leave', 'CL')", branchId);
            // The values read in column order: TotalLeave 4, FirstHalf 2, SecondHalf 2,
            // IsDevidedInHalfSetting 1, TakeMaxLeaveOnetime 3. Every balance and refusal asserted
            // below follows from these numbers.
            Insert("INSERT INTO dbo.LeaveSetting (BranchId, LeaveTypeId, TotalLeave, FirstHalf, SecondHalf, IsDevidedInHalfSetting, TakeMaxLeaveOnetime) VALUES (@0, @1, 4, 2, 2, 1, 3)",
                branchId, leaveTypeId);
        }

        /// <summary>
        /// Dates go in as dd-MM-yyyy. The staff member, branch and leave type are fixed, and
        /// LeaveDayType defaults to "Full Day" unless a test passes "Half Day".
        /// </summary>
        private ResponseLeaveMasterBO Apply(string from, string to, string dayType = "Full Day")
        {
            return LeaveMaster._getInstance.SaveApplyLeave(new LeaveMasterBO
            {
                BranchId = branchId, CreatedBy = staffId, StaffId = staffId, LeaveTypeId = leaveTypeId, LeaveDayType = dayType,
                FromDate = from, ToDate = to, Remarks = "Family function", LeaveAddress = "Pune"
            });
        }

        /// <summary>
        /// This takes responseObject[0] without a check, so it throws unless the lookup returns at
        /// least one entry.
        /// </summary>
        private List<ApplyLeaveList> MyLeaves()
        {
            return LeaveMaster._getInstance.GetApplyLeaveByStaffId(new LeaveMasterBO { StaffId = staffId }).responseObject[0].ApplyLeaveList;
        }

        [Fact]
        public void AppliedLeaveIsListedAndApprovedByTheAdmin()
        {
            // The leave was stored as dd-MM-yyyy, but the listing returns FromDate as yyyy-MM-dd.
            Assert.Equal("1", Apply("10-05-2024", "11-05-2024").responseCode);
            ApplyLeaveList leave = MyLeaves().Single();
            Assert.Equal("2024-05-10", leave.FromDate);
            Assert.Equal("Pune", leave.LeaveAddress);

            // The approver is passed as CreatedBy, and the staff leave list later shows that staff
            // member's name as ApprovedBy.
            var approved = LeaveMaster._getInstance.UpdateLeaveStatusByAdmin(new LeaveMasterBO { Id = leave.Id, LeaveStatus = "Approved", Remarks = "OK", CreatedBy = principalId });
            var list = LeaveMaster._getInstance.GetStaffLeaveList(new LeaveMasterBO { Action = "all", LeaveStatus = "Approved", BranchId = branchId });

            Assert.Equal("1", approved.responseCode);
            StaffLeaveList row = list.responseObject[0].StaffLeaveList.Single();
            Assert.Equal("Vikram Sen", row.ApprovedBy);
            Assert.Equal("OK", row.LeaveStatusRemarks);
            // LeaveStatus is empty here, and the test only needs the row for this staff member.
            var report = LeaveMaster._getInstance.GetStaffLeaveReport_AdminUserPanel(new LeaveMasterBO { Action = "bystaff", StaffId = staffId, BranchId = branchId, LeaveStatus = "" });
            // TotalLeave is the four days from the leave setting, not the two days that were
            // applied for.
            Assert.Equal(4, report.responseObject[0].StaffLeaveList.Single().TotalLeave);
        }

        [Fact]
        public void LeaveSettingOfATypeShowsItsTotalAndHalves()
        {
            var setting = LeaveMaster._getInstance.GetLeaveSetting(new LeaveMasterBO { LeaveTypeId = leaveTypeId });

            Assert.Equal("1", setting.responseCode);
            LeaveSettingList row = setting.responseObject[0].LeaveSettingList.Single();
            // The setting values come back as strings with one decimal place, so 4 is read as
            // "4.0".
            Assert.Equal(new[] { "4.0", "2.0", "2.0" }, new[] { row.TotalLeave, row.FirstHalf, row.SecondHalf });
        }

        [Fact]
        public void LeaveIsRefusedWhenItOverlapsExceedsTheMaximumOrTheBalance()
        {
            // This first leave takes three full days, which is the largest span the setting allows
            // at once, and leaves one day of the four.
            Apply("10-05-2024", "12-05-2024");

            // The new range shares its first day with the last day of the stored leave.
            Assert.Equal("Leave already applied between these dates", Apply("12-05-2024", "13-05-2024").responseMessage);
            // A four-day range is refused because the limit is three days at one time.
            Assert.Equal("0", Apply("01-06-2024", "04-06-2024").responseCode);          // four days, three at most at one time
            // Two days are asked for but only one remains, since three of the four days are taken.
            Assert.Equal("Leave balance is not enough", Apply("01-07-2024", "02-07-2024").responseMessage); // 3 of 4 taken
            // Half a day still fits into the remaining single day.
            Assert.Equal("1", Apply("01-08-2024", "01-08-2024", "Half Day").responseCode);
            // The end date is before the start date, so the request is refused.
            Assert.Equal("0", Apply("05-08-2024", "03-08-2024").responseCode);
            // This check takes yyyy-MM-dd dates, unlike Apply, and its range overlaps the stored
            // three-day leave, so it answers "0" along with the clashing entry.
            var check = LeaveMaster._getInstance.IsLeaveAlreadyApplyBetweenDate(new LeaveMasterBO { BranchId = branchId, StaffId = staffId, FromDate = "2024-05-11", ToDate = "2024-05-20" });
            Assert.Equal("0", check.responseCode);
            Assert.Equal("1", check.responseObject[0].LeaveDiffrence.Single().HowTakenLeave);
        }

        [Fact]
        public void TakenLeaveIsCountedByHalfOfTheSessionAndRunsTheBalanceDown()
        {
            // Two full days are taken in one half of the year and half a day in the other. This
            // gives FirstHalfTaken 2 and SecontHalfTakenHalfDay 0.5 below.
            Apply("10-05-2024", "11-05-2024");
            Apply("02-12-2024", "02-12-2024", "Half Day");

            var available = LeaveMaster._getInstance.GetCheckLeaveIsAvailableOrNot(new LeaveMasterBO { BranchId = branchId, StaffId = staffId });
            var casual = LeaveMaster._getInstance.GetCasualLeaveEarnedLeaveStaffIdWise(new LeaveMasterBO { BranchId = branchId, StaffId = staffId });
            var record = LeaveMaster._getInstance.GetStaffLeaveRecord(new LeaveMasterBO { BranchId = branchId, StaffId = staffId });

            StafftakenLeave taken = available.responseObject[0].StafftakenLeave.Single();
            Assert.Equal(2m, decimal.Parse(taken.FirstHalfTaken));
            Assert.Equal(0.5m, decimal.Parse(taken.SecontHalfTakenHalfDay));
            StafftakenLeave cl = casual.responseObject[0].StafftakenLeave.Single();
            // Each half allows 2 days. The first half's balance is 2 − 2 = 0 and the second half's
            // is 2 − 0.5 = 1.5.
            Assert.Equal(0m, decimal.Parse(cl.TotalCasualLeaveTaken_First_Balance));
            Assert.Equal(1.5m, decimal.Parse(cl.TotalCasualLeaveTaken_Second_Balance));
            // The staff leave record reports one RemaingLeave value per row, in the order "2" then
            // "1.5".
            Assert.Equal(new[] { "2", "1.5" }, record.responseObject[0].leaveReport.Select(r => r.RemaingLeave));
        }

        [Fact]
        public void BulkCancelAndAssignedBalanceChangeWhatTheStaffMayTake()
        {
            Apply("10-05-2024", "12-05-2024");
            int leaveId = MyLeaves().Single().Id;
            // Cancellation takes a list of leave ids, so several leaves could be cancelled in one
            // call. Here the list holds only the three-day leave.
            var cancelled = LeaveMaster._getInstance.ApproveorCancelStaffLeave(new LeaveMasterBO
            {
                LeaveTypeList = new List<LeaveTypeList> { new LeaveTypeList { Id = leaveId } }, LeaveStatus = "Cancelled", CreatedBy = principalId
            });
            // With Action "save", this assigns a balance of one day to the staff member for this
            // leave type.
            var assigned = LeaveMaster._getInstance.GetUpdateSaveAssignLeave(new LeaveMasterBO
            {
                Action = "save", StaffId = staffId, BranchId = branchId, LeaveTypeId = leaveTypeId, LeaveBalance = 1, CreatedBy = principalId
            });
            // A second "save" for the same staff member and leave type is refused, so the balance
            // of 1 stays.
            var again = LeaveMaster._getInstance.GetUpdateSaveAssignLeave(new LeaveMasterBO
            {
                Action = "save", StaffId = staffId, BranchId = branchId, LeaveTypeId = leaveTypeId, LeaveBalance = 9, CreatedBy = principalId
            });

            Assert.Equal("1", cancelled.responseCode);
            Assert.Equal("Cancelled", MyLeaves().Single().LeaveStatus);
            Assert.Equal(1, assigned.responseObject[0].StaffLeaveList.Single().LeaveBalance);
            Assert.Equal("0", again.responseCode);
            // The cancelled leave no longer counts, yet two days are still refused because the
            // assigned balance is 1.
            Assert.Equal("Leave balance is not enough", Apply("01-06-2024", "02-06-2024").responseMessage);
        }

        [Fact]
        public void CircularToAClassIsSavedWithItsRecipientsAndReported()
        {
            // With only a ClassId, the lookup lists the students of that class.
            var students = Circular._getInstance.GetCirculareList(new CircularBO { BranchId = branchId, ClassId = classId });
            Assert.Equal("Ravi Kumar", students.responseObject[0].NewCircularList.Single().StudentName);

            var sent = Circular._getInstance.SaveCircular(new CircularBO
            {
                BranchId = branchId, ClassId = classId, ActionResult = "classid", ClassIdList = classId.ToString(), Title = "Holiday",
                Message = "School closed on Monday", SentType = "sms", PageName = "Circular", CreatedBy = staffId
            });
            // Action "all" reports every circular of the branch, one row per recipient student.
            var report = Circular._getInstance.GetCircularReport(new CircularBO { Action = "all", BranchId = branchId });

            Assert.Equal("1", sent.responseCode);
            CircularList row = report.responseObject[0].NewCircularList.Single();
            Assert.Equal("Ravi Kumar", row.StudentName);
            Assert.Equal("School closed on Monday", row.Message);
            // The report joins the student row, so RollNo comes back as a number.
            Assert.Equal(7, row.RollNo);
        }

        [Fact]
        public void CircularWithNoSendTypeReportsTheFailure()
        {
            // The same circular without a SentType is answered with "0".
            var sent = Circular._getInstance.SaveCircular(new CircularBO
            {
                BranchId = branchId, ClassId = classId, ActionResult = "classid", ClassIdList = classId.ToString(), Title = "Holiday",
                Message = "School closed on Monday", PageName = "Circular", CreatedBy = staffId
            });

            Assert.Equal("0", sent.responseCode);
        }

        [Fact]
        public void RouteStudentsAreFoundByRouteBusAndRound()
        {
            int routeId = Insert("INSERT INTO transport.RouteMaster (BranchId, RouteName) VALUES (@0, 'North')", branchId);
            int busId = Insert("INSERT INTO transport.TransportMaster (BranchId, TransportName, TransportNo) VALUES (@0, 'Bus One', 'KA01')", branchId);
            // The relation row is the "round", meaning a bus on a route in shift 1. Students are
            // attached to the round, not directly to the route or the bus.
            int roundId = Insert("INSERT INTO transport.TransportRouteShiftRelation (BranchId, TransportId, RouteId, ShiftId) VALUES (@0, @1, @2, 1)", branchId, busId, routeId);
            Insert("INSERT INTO transport.TransportShiftRouteStudentRelation (BranchId, TransportShiftRouteRelationId, StudentId) VALUES (@0, @1, @2)", branchId, roundId, studentId);

            // The student can be reached three ways: through the route, through the round, or
            // through the bus number.
            Assert.Single(Circular._getInstance.GetStudentListByRouteId(new CircularBO { BranchId = branchId, RouteId = routeId }).responseObject[0].NewCircularList);
            Assert.Single(Circular._getInstance.GetStudentListByRoundId(new CircularBO { BranchId = branchId, TransportShiftRouteRelationId = roundId }).responseObject[0].NewCircularList);
            Assert.Single(Circular._getInstance.GetStudentRecordByBusNo(new CircularBO { BranchId = branchId, BusNo = "KA01" }).responseObject[0].NewCircularList);
            Assert.Equal("Bus One", Circular._getInstance.GetBusListNameByBranchId(new CircularBO { BranchId = branchId }).responseObject[0].BusList.Single().BusName);
            // An unknown bus number gives a RecordCount of 0.
            Assert.Equal("0", Circular._getInstance.GetStudentRecordByBusNo(new CircularBO { BranchId = branchId, BusNo = "XX99" }).RecordCount.ToString());
        }

        [Fact]
        public void ClassInchargeIsSavedThenReplaced()
        {
            // ClassInchargeBO takes a short StaffId, so this test relies on the inserted staff ids
            // fitting in that range.
            var saved = ClassIncharge._getInstance.SaveUpdateClassIncharge(new ClassInchargeBO { BranchId = branchId, ClassId = classId, SectionId = sectionId, StaffId = (short)staffId });
            // A second save for the same class and section replaces the incharge instead of adding
            // one, which is why the listing below has a single row.
            ClassIncharge._getInstance.SaveUpdateClassIncharge(new ClassInchargeBO { BranchId = branchId, ClassId = classId, SectionId = sectionId, StaffId = (short)principalId });
            // Section 0 is refused with "0".
            var wrong = ClassIncharge._getInstance.SaveUpdateClassIncharge(new ClassInchargeBO { BranchId = branchId, ClassId = classId, SectionId = 0, StaffId = (short)staffId });
            var listed = ClassIncharge._getInstance.GetClassIncharge(new ClassInchargeBO { BranchId = branchId });

            Assert.Equal("1", saved.responseCode);
            Assert.Equal("0", wrong.responseCode);
            Assert.Equal("Vikram Sen", listed.responseObject.Single().StaffName);
        }

        [Fact]
        public void MailFromTeacherReachesTheStudentsInbox()
        {
            // Both the API and BO namespaces are imported and each contains a MailMaster type, so
            // the names must be fully qualified to avoid ambiguity.
            var sent = BusinessLayer.RALVINEX.API.MailMaster._getInstance.SaveMailMaster(new BusinessLayer.RALVINEX.BO.MailMaster
            {
                BranchId = branchId, Title = "Homework", Description = "Finish chapter 2", MailFrom = staffId, MailToIds = studentId.ToString(),
                SendBy = "Teacher", IsActive = 1, FilePaths = "files/ch2.pdf", FileType = "pdf"
            });
            BusinessLayer.RALVINEX.API.MailMaster._getInstance.SaveMailMaster(new BusinessLayer.RALVINEX.BO.MailMaster
            {
                BranchId = branchId, Title = "Test", Description = "Revise", MailFrom = staffId, MailToIds = studentId.ToString(), SendBy = "Teacher", IsActive = 1, FilePaths = "files/test.pdf", FileType = "pdf"
            });
            // "inboxstudent" lists the mails sent to the student given in MailTo. Each mail
            // carries the sender's staff name and its own attachments.
            var inbox = BusinessLayer.RALVINEX.API.MailMaster._getInstance.GetMailList(new BusinessLayer.RALVINEX.BO.MailMaster { Action = "inboxstudent", BranchId = branchId, MailTo = studentId });
            // Nothing was sent to the staff member, so the teacher inbox answers "0".
            var teacherInbox = BusinessLayer.RALVINEX.API.MailMaster._getInstance.GetMailList(new BusinessLayer.RALVINEX.BO.MailMaster { Action = "inboxteacher", BranchId = branchId, MailTo = staffId });
            // A mail with no MailToIds is refused.
            var noRecipient = BusinessLayer.RALVINEX.API.MailMaster._getInstance.SaveMailMaster(new BusinessLayer.RALVINEX.BO.MailMaster { BranchId = branchId, Title = "x", MailFrom = staffId, SendBy = "Teacher" });

            Assert.Equal("1", sent.responseCode);
            var mail = inbox.responseObject.Single(m => m.Title == "Homework");
            Assert.Equal("Asha Rao", mail.StaffName);
            Assert.Equal("files/ch2.pdf", mail.AttachMentFileList.Single().FilePath);
            Assert.Equal("files/test.pdf", inbox.responseObject.Single(m => m.Title == "Test").AttachMentFileList.Single().FilePath);
            Assert.Equal("0", teacherInbox.responseCode);
            Assert.Equal("0", noRecipient.responseCode);
        }

        [Fact]
        public void MailBoxMessageIsSentAndReceivedAndTeachersAreListed()
        {
            // Assigning the staff member to the student's section is what makes them appear in
            // GetTeacherListNew.
            Insert("INSERT INTO dbo.StaffSectionAssign (StaffId, ClassId, SectionId) VALUES (@0, @1, @2)", staffId, classId, sectionId);
            // A student's mail names its receiving users in MailSentUserIdList. An empty
            // attachment list is passed rather than null.
            var sent = BusinessLayer.RALVINEX.API.MailBox._getInstance.SaveMailBox(new BusinessLayer.RALVINEX.BO.MailBox
            {
                Title = "Leave", StudentId = studentId, MailBoxDetail = "I will be absent", MailType = "Student",
                MailSentUserIdList = new List<MailSentUserId> { new MailSentUserId { UserId = staffId } },
                MailBoxAttachmentFileList = new List<MailBoxAttachmentFile>()
            });
            // Passing StudentId returns that student's sent box, and passing UserId returns that
            // staff member's inbox. The same message appears once in each.
            var studentBox = BusinessLayer.RALVINEX.API.MailBox._getInstance.GetSentMailInboxMail(new BusinessLayer.RALVINEX.BO.MailBox { StudentId = studentId });
            var teacherBox = BusinessLayer.RALVINEX.API.MailBox._getInstance.GetSentMailInboxMail(new BusinessLayer.RALVINEX.BO.MailBox { UserId = staffId });
            var teachers = BusinessLayer.RALVINEX.API.MailBox._getInstance.GetTeacherListNew(new BusinessLayer.RALVINEX.BO.MailBox { StudentId = studentId });

            Assert.Equal("1", sent.responseCode);
            Assert.Equal("Asha Rao", studentBox.responseObject[0].SentMailList.Single().MailSentTo);
            Assert.Equal("Ravi Kumar", teacherBox.responseObject[0].InboxMailList.Single().SendBy);
            Assert.Equal(staffId, teachers.responseObject[0].TeacherDetailList.Single().StaffId);
        }

        [Fact]
        public void ReminderIsSavedUpdatedAndFilteredByItsAlertWindow()
        {
            // Despite its name, this holds the date two days from today, in dd-MM-yyyy.
            string today = System.DateTime.Today.AddDays(2).ToString("dd-MM-yyyy");
            // The reminder is due in two days and alerts three days before, so it is already
            // inside its alert window.
            Reminder._getInstance.SaveUpdateReminder(new ReminderBO { BranchId = branchId, ReminderMessage = "Fee due", ReminderDate = today, AlretBeforeday = 3, IsActive = 1 });
            // This reminder's date is far away and it alerts one day before, so the "alert"
            // listing must leave it out.
            Reminder._getInstance.SaveUpdateReminder(new ReminderBO { BranchId = branchId, ReminderMessage = "Annual day", ReminderDate = "01-01-2099", AlretBeforeday = 1, IsActive = 1 });
            // The "all" listing is queried with IsActive 2 and returns both reminders, so the id
            // can be found by message.
            var all = Reminder._getInstance.GetReminder(new ReminderBO { Action = "all", BranchId = branchId, IsActive = 2 });
            int id = all.responseObject.Single(r => r.ReminderMessage == "Fee due").Id;

            // A save with an existing Id updates that reminder.
            var updated = Reminder._getInstance.SaveUpdateReminder(new ReminderBO { Id = id, ReminderMessage = "Fee due today", ReminderDate = today, AlretBeforeday = 3, IsActive = 1 });
            // A save with an Id that does not exist is refused with "0".
            var unknown = Reminder._getInstance.SaveUpdateReminder(new ReminderBO { Id = -1, ReminderMessage = "x", ReminderDate = today });
            var alerts = Reminder._getInstance.GetReminder(new ReminderBO { Action = "alert", BranchId = branchId, IsActive = 1 });

            Assert.Equal("1", updated.responseCode);
            Assert.Equal("0", unknown.responseCode);
            // Only the updated reminder is inside its window, so the alert list holds exactly that
            // one.
            Assert.Equal("Fee due today", alerts.responseObject.Single().ReminderMessage);
        }

        [Fact]
        public void ComplaintGoesToAnAuthorizedUserAndCarriesItsReplies()
        {
            // Only staff listed as authorized users for the branch may receive complaints.
            Insert("INSERT INTO dbo.StaffComplaintAuthorizeUser (BranchId, StaffId) VALUES (@0, @1)", branchId, principalId);
            var authorized = StaffComplaints._getInstance.GetAuthorizeUserListForComplaintBranchWise(new StaffComplaintsBO { BranchId = branchId });
            // The complaint is addressed to a staff member who is not authorized, so it is
            // refused.
            var refused = StaffComplaints._getInstance.SaveStaffComplaints(new StaffComplaintsBO { BranchId = branchId, StaffId = staffId, AuthorizeUserId = staffId, Title = "Fan" });
            var saved = StaffComplaints._getInstance.SaveStaffComplaints(new StaffComplaintsBO
            {
                BranchId = branchId, StaffId = staffId, AuthorizeUserId = principalId, Title = "Fan", Description = "Fan in room 4 is broken", CreateBy = staffId
            });
            var complaint = StaffComplaints._getInstance.GetComplaintsListByStaff(new StaffComplaintsBO { BranchId = branchId, AuthorizeUserId = principalId })
                .responseObject[0].StaffComplaintsList.Single();
            // An empty reply file list is passed rather than null.
            StaffComplaints._getInstance.SaveStaffComplaintsReply(new StaffComplaintsBO
            {
                ComplaintId = complaint.ComplaintId, AuthorizeUserId = principalId, StaffId = staffId, BranchId = branchId, Description = "Fixed",
                ComplaintsReplyFileList = new List<ComplaintsReplyList>()
            });
            var replies = StaffComplaints._getInstance.GetComplaintsReplyListById(new StaffComplaintsBO { ComplaintId = complaint.ComplaintId });

            Assert.Equal("Vikram Sen", authorized.responseObject[0].StaffComplaintsList.Single().AuthorizeUserName);
            Assert.Equal("0", refused.responseCode);
            Assert.Equal("1", saved.responseCode);
            Assert.Equal("Vikram Sen", complaint.SentTo);
            // The complaint itself is listed first as "Ask", followed by the authorized user's
            // answer as "Reply".
            Assert.Equal(new[] { "Ask", "Reply" }, replies.responseObject[0].ComplaintsReplyList.Select(r => r.AskOrReply));
        }
    }
}
