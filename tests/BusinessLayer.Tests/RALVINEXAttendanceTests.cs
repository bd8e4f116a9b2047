/*
 * Builds one school, branch, class V section A, staff member and two students, then drives the
 * Attendance, AttendanceHostel, AttendanceMess, AttendanceNotMarked, PTMAttendance,
 * StudentLeaveReport and TempratureMaster singletons through `_getInstance`, checking both their
 * responses and the rows they leave in the database. xUnit makes a new instance for each test, so
 * the constructor inserts fresh rows with new ids before every test. The HostContext base
 * constructor runs first, so the connection string and service hosts are in place before any
 * insert. Every call below passes ids made here, which ties the assertions to this instance's
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BusinessLayer.RALVINEX.API;
using BusinessLayer.RALVINEX.BO;
using Xunit;

namespace BusinessLayer.Tests
{
    // School codes other than "sisr" and "demo", so SaveUpdateAttendance* posts no WhatsApp message.
    public class RALVINEXAttendanceTests : HostContext
    {
        /// <summary>
        /// Ids come back from `LastInsertedId`, so each is a new AUTO_INCREMENT key. asha and ravi
        /// are student ids, not names or roll numbers.
        /// </summary>
        private readonly int branchId, classId, sectionId, staffId, asha, ravi;
        /// <summary>
        /// Day-first, zero-padded text, the form every date field of the BOs below is given in. It
        /// is fixed once per instance, so all dates in one test agree.
        /// </summary>
        private readonly string today = DateTime.Today.ToString("dd-MM-yyyy");

        /// <summary>
        /// Order matters: the branch needs the school id, the class needs the branch, the section
        /// needs the class, and students need all three.
        /// </summary>
        public RALVINEXAttendanceTests()
        {
            // The inner Insert runs first, and its new school id becomes @0 of the branch insert.
            branchId = Insert("INSERT INTO dbo.BranchMaster (BranchName, SchoolId) VALUES ('Attendance branch', @0)", Insert("INSERT INTO dbo.SchoolMaster (SchoolName) VALUES ('Attendance school')"));
            classId = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'V')", branchId);
            sectionId = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'A')", classId);
            staffId = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName) VALUES (@0, 'Meera Iyer')", branchId);
            // Asha is inserted first, so she gets the smaller id and roll number 1. The ordered
            // list assertion in the first test expects her ahead of Ravi.
            asha = Student("Asha Rao", 1);
            ravi = Student("Ravi Das", 2);
        }

        /// <summary>
        /// Every student gets the same primary mobile number. The SMS tests override it per record
        /// so their sends can be told apart.
        /// </summary>
        private int Student(string name, int rollNo)
        {
            return Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, RollNo, MobileNo1) VALUES (@0, @1, @2, @3, @4, '9000000000')",
                branchId, classId, sectionId, name, rollNo);
        }

        /// <summary>
        /// Adds an SMS credential row for this branch. The SMS-sending tests call this after their
        /// setup rows and before sending.
        /// </summary>
        private void SmsCredential()
        {
            Insert("INSERT INTO superadmin.SMSAPICredential (BranchId, TokenKey, SenderId, UserName, Password) VALUES (@0, 'tok', 'SCHOOL', 'smsuser', 'smspw')", branchId);
        }

        /// <summary>
        /// Outbox is read through a static member, so it can still hold sends from earlier tests.
        /// That is why the texts checked with this helper end in the branch id. A match needs
        /// Channel, Recipient and Text all equal.
        /// </summary>
        private static bool SmsSent(string mobileNo, string text)
        {
            return dal.SendSMS.Outbox.Rows.Cast<System.Data.DataRow>().Any(r => (string)r["Channel"] == "SMS" && (string)r["Recipient"] == mobileNo && (string)r["Text"] == text);
        }

        /// <summary>
        /// Fills every date field with today and sets both `SectionId` and `sectionId`, plus a
        /// one-item SectionList, so whichever field a called method reads points at this section.
        /// Action picks the behaviour, such as "save", "get" or "date". SchoolCode "test" keeps the
        /// save methods from posting WhatsApp messages.
        /// </summary>
        private AttendanceBo Marks(string action, params StudentAttendanceRecord[] marks)
        {
            return new AttendanceBo
            {
                Action = action, BranchId = branchId, ClassId = classId, SectionId = sectionId, sectionId = sectionId,
                SchoolCode = "test", CreatedBy = staffId, FromDate = today, ToDate = today, TodayDate = today, date = today,
                SectionList = new List<SectionMaster> { new SectionMaster { SectionId = sectionId } },
                StudentAttendanceList = marks.ToList()
            };
        }

        /// <summary>
        /// Absent records also carry a name and mobile number, for the methods that build a message
        /// from the record itself.
        /// </summary>
        private static StudentAttendanceRecord Present(int id) { return new StudentAttendanceRecord { StudentId = id, Persent = 1 }; }
        private static StudentAttendanceRecord Absent(int id) { return new StudentAttendanceRecord { StudentId = id, Absent = 1, StudentName = "x", MobileNo1 = "9000000000" }; }

        /// <summary>
        /// Blocks on `Result`, so the save has finished before the test's next read.
        /// </summary>
        private ResponseAttendance SaveClass(params StudentAttendanceRecord[] marks)
        {
            return Attendance._getInstance.SaveUpdateAttendanceNew(Marks("save", marks)).Result;
        }

        // Attendance.cs
        [Fact]
        public void ClassListShowsTodaysMarksAndPendingListOnlyTheUnmarked()
        {
            // Only Ravi gets a mark; Asha stays unmarked for today.
            SaveClass(Absent(ravi));

            // Both reads send no marks; Marks("get") only names the class, section and date.
            var list = Attendance._getInstance.GetStudentForAttendance(Marks("get")).responseObject[0].StudentAttendanceList;
            var pending = Attendance._getInstance.GetStudentForPendingAttendance(Marks("get")).responseObject[0].StudentAttendanceList;

            // The class list holds every student of the section, marked or not. The pending list
            // leaves out Ravi because he already has a mark.
            Assert.Equal(new[] { asha, ravi }, list.Select(s => s.StudentId));
            Assert.Equal(1, list.Single(s => s.StudentId == ravi).Absent);
            Assert.Equal(new[] { asha }, pending.Select(s => s.StudentId));
        }

        // Attendance.SaveUpdate.cs
        [Fact]
        public void SavedClassAttendanceIsListedAndASecondSaveReplacesIt()
        {
            // The first save goes through SaveUpdateAttendance; the second goes through
            // SaveUpdateAttendanceNew with only Ravi marked present. The "date" action then lists
            // the day's marks for the class.
            var saved = Attendance._getInstance.SaveUpdateAttendance(Marks("save", Present(asha), Absent(ravi))).Result;
            SaveClass(Present(ravi));
            var byDate = SaveClassAction("date");

            Assert.Equal("1", saved.responseCode);
            Assert.Equal(1, saved.responseObject[0].StudentAttendanceList.Single(s => s.StudentId == ravi).Absent);
            // `Single()` fails if the first save's absent row were still there beside the new one.
            // So exactly one present mark for Ravi shows that the second save replaced the first.
            var ravisMarks = byDate.responseObject[0].StudentAttendanceList.Where(s => s.StudentId == ravi).ToList();
            Assert.Equal(1, ravisMarks.Single().Persent);
            Assert.Equal(today, ravisMarks.Single().UploadDate);
        }

        /// <summary>
        /// Sends no marks, only the action, for listing calls that reuse the class's BO.
        /// </summary>
        private ResponseAttendance SaveClassAction(string action)
        {
            return Attendance._getInstance.SaveUpdateAttendanceNew(Marks(action)).Result;
        }

        [Fact]
        public void StudentsOfAnotherBranchAreNotMarked()
        {
            // This branch has no school and no classes. The BO below still names the first
            // branch's class and section, so Asha belongs to a different branch than the one
            // given.
            int otherBranch = Insert("INSERT INTO dbo.BranchMaster (BranchName) VALUES ('Other')");
            var bo = Marks("save", Present(asha));
            bo.BranchId = otherBranch;

            var saved = Attendance._getInstance.SaveUpdateAttendanceNew(bo).Result;

            // The save answers "0", and a later "get" for the real branch still shows Asha's
            // Persent as 0, so nothing was written for her.
            Assert.Equal("0", saved.responseCode);
            Assert.Equal("0", SaveClassAction("get").responseObject[0].StudentAttendanceList.Single(s => s.StudentId == asha).Persent.ToString());
        }

        [Fact]
        public void SaveWithoutSchoolCodeAnswersWithTheSavedClass()
        {
            // Without a school code the save still answers "1". The rest of the BO is unchanged,
            // so only the missing code is being tested.
            var bo = Marks("save", Absent(ravi));
            bo.SchoolCode = null;

            Assert.Equal("1", Attendance._getInstance.SaveUpdateAttendanceNew(bo).Result.responseCode);
        }

        // Attendance.BusAndNotifications.cs
        [Fact]
        public void BusRoundMarksAndNotificationsAreWrittenBack()
        {
            // Builds one bus round for the branch, with zero transport, route and shift ids, and
            // puts only Asha on it at the "Gate 2" terminal.
            int terminal = Insert("INSERT INTO transport.TerminalMaster (BranchId, TerminalName) VALUES (@0, 'Gate 2')", branchId);
            int round = Insert("INSERT INTO transport.TransportRouteShiftRelation (BranchId, TransportId, RouteId, ShiftId) VALUES (@0, 0, 0, 0)", branchId);
            Insert("INSERT INTO transport.TransportShiftRouteStudentRelation (BranchId, TransportShiftRouteRelationId, StudentId, TerminalId) VALUES (@0, @1, @2, @3)", branchId, round, asha, terminal);
            var bus = Marks("save", Present(asha));
            bus.RoundId = round;

            // The bus save and the bus listing return their responses directly, with no Task to
            // wait on.
            var saved = Attendance._getInstance.SaveUpdateAttendanceNewForBus(bus);
            var onRound = Attendance._getInstance.GetStudentForBusAttendance(bus).responseObject[0].StudentAttendanceList.Single();
            // Ravi's absence is saved first so the notification call has a mark to report.
            SaveClass(Absent(ravi));
            // StudentIds is a text list of ids, here just Ravi's. No MessageTemplates is given, so
            // the stored message checked below is the method's own wording.
            var sent = Attendance._getInstance.SendAttendanceNotificationByStudentId(new AttendanceBo { BranchId = branchId, StudentIds = ravi.ToString(), NotificationforStatus = "Absent" });

            Assert.Equal("1", saved.responseCode);
            // The bus listing returns only the students on the round, Asha here, with her
            // terminal's name and her present mark.
            Assert.Equal("Gate 2", onRound.TerminalName);
            Assert.Equal(1, onRound.Persent);
            // RecordCount 1 shows that one notification went out for the one id given.
            Assert.Equal(1, sent.RecordCount);
            Assert.Equal("1", sent.responseCode);
            var notices = Attendance._getInstance.GetAllNotificationReport(new AttendanceBo { Action = "GET", BranchId = branchId, StudentId = ravi });
            Assert.Contains("Ravi Das is absent", notices.responseObject[0].StudentAttendanceList.Single().Message);
        }

        [Fact]
        public void NotificationsByStatusSkipOtherMarksAndNoStudentsSendNothing()
        {
            // Marks one student present and one absent, so a status filter has something to skip.
            SaveClass(Present(asha), Absent(ravi));

            // ClassIds is text, as with StudentIds. The template's placeholders are filled per
            // student. The assertion below shows {Status} becomes lowercase "absent" even though
            // the filter is given as "Absent".
            var absentOnly = Attendance._getInstance.SendAttendanceNotificationClassSectionWise(new AttendanceBo
            { BranchId = branchId, ClassIds = classId.ToString(), NotificationforStatus = "Absent", MessageTemplates = "{StudentName} was {Status}" });
            // An empty StudentIds list leaves responseCode null, meaning the method returned
            // without setting a result.
            var none = Attendance._getInstance.SendAttendanceNotificationByStudentId(new AttendanceBo { BranchId = branchId, StudentIds = "" });

            // RecordCount 1 means Asha, marked present, was skipped by the "Absent" filter.
            Assert.Equal(1, absentOnly.RecordCount);
            Assert.Null(none.responseCode);
            var notices = Attendance._getInstance.GetAllNotificationReport(new AttendanceBo { Action = "GET", BranchId = branchId, StudentId = ravi });
            Assert.Equal("Ravi Das was absent", notices.responseObject[0].StudentAttendanceList.Single().Message);
        }

        [Fact]
        public void AttendanceSmsIsRecordedOnlyForStudentsWhoTookSms()
        {
            // The class rows must exist first, since the SMS outcome is written back onto each
            // student's 'Class' attendance row. Both students are absent; only Asha's record says
            // PTCSMS "Y".
            SaveClass(Absent(asha), Absent(ravi));
            SmsCredential();
            var bo = Marks("save",
                new StudentAttendanceRecord { StudentId = asha, MobileNo1 = "9822222222", PTCSMS = "Y", Absent = 1, SentMessageTemplate = "Asha absent", Title = "Attendance" },
                new StudentAttendanceRecord { StudentId = ravi, MobileNo1 = "9833333333", PTCSMS = "N", Absent = 1, SentMessageTemplate = "Ravi absent", Title = "Attendance" });
            bo.ComposeSMSOption = "Primary";
            bo.PageName = "Attendance" + branchId;
            bo.SentType = "SMS";

            // SendAttendanceSms returns synchronously; its result is written onto the attendance
            // rows checked below.
            var sent = Attendance._getInstance.SendAttendanceSms(bo);

            Assert.Equal("1", sent.responseCode);
            // IFNULL turns a NULL column into an empty string. So "1:success" means SentSMS 1 and
            // SMSResponse "success", while ":" means neither column was set or both are empty.
            Func<int, string> sms = id => Convert.ToString(Scalar("SELECT CONCAT(IFNULL(SentSMS, ''), ':', IFNULL(SMSResponse, '')) FROM ralvinex.StudentAttendance WHERE StudentId = @0 AND AttendanceType = 'Class'", id));
            Assert.Equal("1:success", sms(asha));
            Assert.Equal(":", sms(ravi));
        }

        // Attendance.SubjectAndPeriod.cs and Attendance.SubjectAndPeriodNew.cs (period attendance, absence report)
        [Fact]
        public void PeriodMarksAreKeptPerPeriodAndAbsencesAreReported()
        {
            // Two periods of the branch, so marks for the same student on the same day can differ
            // by period.
            int first = Insert("INSERT INTO dbo.PeriodMaster (BranchId, PeriodName) VALUES (@0, 'First')", branchId);
            int second = Insert("INSERT INTO dbo.PeriodMaster (BranchId, PeriodName) VALUES (@0, 'Second')", branchId);
            var p1 = Marks("save", Absent(asha));
            p1.PeriodId = first;
            var p2 = Marks("save", Present(asha));
            p2.PeriodId = second;

            // The first period goes through the older save method and the second through the _New
            // one. Each list is then read with the same method family that saved it.
            Attendance._getInstance.SaveStudentAttendanceWithSubjectIdandPeriodId(p1);
            Attendance._getInstance.SaveStudentAttendanceWithSubjectIdandPeriodId_New(p2);
            var firstList = Attendance._getInstance.getstudentforAttendanceWithSubjectIdandPeriodId(p1).responseObject[0].StudentAttendanceList;
            var secondList = Attendance._getInstance.getstudentforAttendanceWithSubjectIdandPeriodId_New(p2).responseObject[0].StudentAttendanceList;
            // A class-level absence for Ravi, to compare with Asha's period-level absence.
            SaveClass(Absent(ravi));
            // The absence report lists only Ravi, and its StudentId is text, as the assertion's
            // `ToString()` shows. Asha's absence in the first period does not appear there.
            var absent = Attendance._getInstance.GetStudentAbsendRecord(Marks("get")).responseObject[0].absentStudentList;

            Assert.Equal(1, firstList.Single(s => s.StudentId == asha).Absent);
            Assert.Equal("First", firstList.Single(s => s.StudentId == asha).PeriodName);
            Assert.Equal(1, secondList.Single(s => s.StudentId == asha).Persent);
            Assert.Equal(ravi.ToString(), absent.Single().StudentId);
        }

        // Attendance.SubjectAndPeriodNew.cs (fee balance SMS) and Attendance.FeeSmsAndNotificationReports.cs
        [Fact]
        public void FeeSmsSentAreListedInTheFeeSmsReport()
        {
            // An SMS fee balance notice for Asha. The fee report read below must return exactly
            // this message, amount and mobile number.
            Attendance._getInstance.SendFeeBalanceSms(new AttendanceBo
            {
                BranchId = branchId, SentType = "SMS",
                StudentAttendanceList = new List<StudentAttendanceRecord> { new StudentAttendanceRecord { StudentId = asha, BranchId = branchId, Message = "Fee due 500", MobileNo1 = "9000000000", Amount = 500 } }
            });
            // A factory rather than one shared BO, so each call below gets its own object. Every
            // record says SentSMS "0" with response "not sent", and the report keeps those values.
            Func<AttendanceBo> appOnly = () => new AttendanceBo
            {
                BranchId = branchId, SentType = "App", ComposeSMSOption = "Primary", PageName = "Fee",
                StudentAttendanceList = new List<StudentAttendanceRecord> { new StudentAttendanceRecord { StudentId = ravi, BranchId = branchId, Message = "Fee", SentSMS = "0", SMSResponse = "not sent", Amount = 500 } }
            };
            // Four calls for Ravi (fee paid, balance, hostel balance, mess balance) should each
            // add one row to examptc.FeeSMSReport.
            Attendance._getInstance.SendFeePaidSms(appOnly());
            Attendance._getInstance.SendFeeBalanceSms(appOnly());
            AttendanceHostel._getInstance.SendFeeBalanceSms(new AttendanceHostelBo { BranchId = branchId, SentType = "App", ComposeSMSOption = "Primary", PageName = "Fee",
                StudentAttendanceHostelList = new List<StudentAttendanceHostelRecord> { new StudentAttendanceHostelRecord { StudentId = ravi, Message = "Fee", SentSMS = "0", SMSResponse = "not sent", Amount = 500 } } });
            AttendanceMess._getInstance.SendFeeBalanceSms(new AttendanceMessBo { BranchId = branchId, SentType = "App", ComposeSMSOption = "Primary", PageName = "Fee",
                StudentAttendanceMessList = new List<StudentAttendanceMessRecord> { new StudentAttendanceMessRecord { StudentId = ravi, Message = "Fee", SentSMS = "0", SMSResponse = "not sent", Amount = 500 } } });
            // A staff greeting row, inserted directly, for the two staff notification reports
            // below.
            Insert("INSERT INTO dbo.StaffNotification (BranchId, StaffId, AppName, Title, Message, CreateDate) VALUES (@0, @1, 'GreetingApp', 'Hi', 'Happy Diwali', NOW())", branchId, staffId);

            var fees = Attendance._getInstance.GetFeeSmsReport(new AttendanceBo { Action = "GET", BranchId = branchId, StudentId = asha });
            var staff = Attendance._getInstance.GetAllNotificationReportForGreetingApp(new AttendanceBo { Action = "GET", BranchId = branchId, StaffId = staffId });
            // Unlike the greeting-app report, this one is given today as its date range. It must
            // still find the one row inserted with NOW().
            var ofStaff = Attendance._getInstance.GetAllNotificationReportOfStaff(new AttendanceBo { BranchId = branchId, StaffId = staffId, FromDate = today, ToDate = today });

            Assert.Equal("Fee due 500", fees.responseObject[0].StudentAttendanceList.Single().Message);
            Assert.Equal(500, fees.responseObject[0].StudentAttendanceList.Single().Amount);
            Assert.Equal("9000000000", fees.responseObject[0].StudentAttendanceList.Single().MobileNo1);
            Assert.Equal("Happy Diwali", staff.responseObject[0].StaffNotificationRecord.Single().Message);
            Assert.Single(ofStaff.responseObject[0].StaffNotificationRecord);
            // GROUP_CONCAT sorts by ReportType, and "Balance" comes before "Paid", so the string
            // is the three balance rows followed by the paid row. Any lost or extra row changes
            // the count of parts.
            Assert.Equal("0 / not sent:Balance,0 / not sent:Balance,0 / not sent:Balance,0 / not sent:Paid", Scalar("SELECT GROUP_CONCAT(CONCAT(SentSMS, ' / ', SMSResponse, ':', ReportType) ORDER BY ReportType) FROM examptc.FeeSMSReport WHERE StudentId = @0", ravi));
        }

        [Fact]
        public void FeeNotificationIsRecordedOnlyForStudentsWithADevice()
        {
            // The SELECT ... WHERE NOT EXISTS form adds a ParentApp setting only when no active
            // one exists for that app name. The returned id is not used.
            Insert("INSERT INTO dbo.AppSetting (AppName, AppSenderId, AppSenderAuthKey) SELECT 'ParentApp', 'sender', 'key' FROM DUAL " +
                   "WHERE NOT EXISTS (SELECT 1 FROM dbo.AppSetting a WHERE a.AppName = 'ParentApp' AND a.IsActive = 1)");
            // A login for Asha, and a device key tied to it through userId and UserNo. Ravi gets
            // neither, so only Asha has a device.
            int login = Insert("INSERT INTO dbo.AppAccess (UserName, BrId, StudentId, IsActive) VALUES ('asha', @0, @1, 1)", branchId, asha);
            Insert("INSERT INTO ralvinex.NotificationDeviceKey (userId, UserNo, NotificationKey, DeviceKey) VALUES (@0, @1, 'fcm-asha', 'device-asha')", login, asha);
            // Builds the same due-fee record for either student, amount 700.
            Func<int, StudentAttendanceRecord> due = id => new StudentAttendanceRecord { BranchId = branchId, StudentId = id, MobileNo1 = "9000000000", Message = "Fee due", SentMessageTemplate = "Fee due", Title = "Fee", Amount = 700 };

            var sent = Attendance._getInstance.SendFeeNotification(new AttendanceBo
            { BranchId = branchId, SentType = "App", ComposeSMSOption = "Primary", PageName = "Fee", StudentAttendanceList = new List<StudentAttendanceRecord> { due(asha), due(ravi) } });

            Assert.Equal("1", sent.responseCode);
            // The method writes its outcome into 'Paid' rows of the fee report. ":" means both
            // notification columns are empty or NULL, as in the class SMS test.
            Func<int, string> notified = id => Convert.ToString(Scalar("SELECT CONCAT(IFNULL(SentNotification, ''), ':', IFNULL(NotificationResponse, '')) FROM examptc.FeeSMSReport WHERE StudentId = @0 AND ReportType = 'Paid'", id));
            Assert.Equal("1:success", notified(asha));
            Assert.Equal(":", notified(ravi));
        }

        // Attendance.AllPeriods.cs
        [Fact]
        public void AllPeriodMarksAndAutomaticAbsence()
        {
            // One period for the branch. The record itself carries PeriodId and Time, because this
            // save takes its period per record rather than from the BO.
            int first = Insert("INSERT INTO dbo.PeriodMaster (BranchId, PeriodName) VALUES (@0, 'First')", branchId);
            var bo = Marks("save", new StudentAttendanceRecord { StudentId = asha, Persent = 1, PeriodId = first, Time = "09:00" });

            var saved = Attendance._getInstance.SaveStudentAttendanceWithAllPeriodId(bo);
            // This listing has one entry per student and period, matched below by PeriodMasterId.
            var periods = Attendance._getInstance.getstudentAttendanceWithAllPeriodId(Marks("get")).responseObject[0].StudentAttendanceList;
            // Only the branch and a "SAVE" action are given, so the method works from the branch's
            // own students. Both students are counted, so Asha's period mark does not count as a
            // class mark for today.
            var auto = Attendance._getInstance.AutomaticallySendAbsent(new AttendanceBo { Action = "SAVE", BranchId = branchId });
            var backdate = Attendance._getInstance.getstudentAttendanceWithBackdate(Marks("get")).responseObject[0].StudentAttendanceList;

            Assert.Equal("1", saved.responseCode);
            Assert.Equal(1, periods.Single(p => p.StudentId == asha && p.PeriodMasterId == first).Persent);
            Assert.Equal("2 students marked absent", auto.responseMessage);
            // Checks that after the automatic run every student in the backdate list reads absent.
            Assert.All(backdate, s => Assert.Equal(1, s.Absent));
        }

        [Fact]
        public void StaffSeesTheSectionsWhoseClassTeacherTheyAre()
        {
            // Insert also runs UPDATE statements; its returned id is simply ignored. This makes
            // the staff member the section's class teacher.
            Insert("UPDATE dbo.SectionMaster SET ClassTeacherId = @0 WHERE SectionId = @1", staffId, sectionId);
            int otherStaff = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName) VALUES (@0, 'Other')", branchId);

            var mine = Attendance._getInstance.GetStudentForAttendanceByStaffId(new AttendanceBo { BranchId = branchId, StaffId = staffId });
            var others = Attendance._getInstance.GetStudentForAttendanceByStaffId(new AttendanceBo { BranchId = branchId, StaffId = otherStaff });

            // recordCount 2 is the section's two students. Staff who teach no section get 0, not
            // an error.
            Assert.Equal(2, mine.recordCount);
            Assert.Equal(0, others.recordCount);
        }

        // AttendanceHostel.cs
        [Fact]
        public void HostelMarksAreListedForTheBuildingAndItsWarden()
        {
            // Builds the chain building, block, floor, room, bed, puts Ravi in the bed and assigns
            // the staff member to the room. Both hostel readings below rest on this chain.
            int building = Insert("INSERT INTO hostel.BuildingMaster (BranchId, BuildingName) VALUES (@0, 'Tagore')", branchId);
            int block = Insert("INSERT INTO hostel.BlockMaster (BranchId, BlockName) VALUES (@0, 'Boys')", branchId);
            int floor = Insert("INSERT INTO hostel.FloorMaster (BranchId, BuildingId, BlockId, FloorName) VALUES (@0, @1, @2, 'Ground')", branchId, building, block);
            int room = Insert("INSERT INTO hostel.RoomMaster (BranchId, BuildingId, BlockId, FloorId, RoomNo) VALUES (@0, @1, @2, @3, '12')", branchId, building, block, floor);
            int bed = Insert("INSERT INTO hostel.BedMaster (BranchId, RoomId, BedNo) VALUES (@0, @1, 1)", branchId, room);
            Insert("INSERT INTO hostel.AssignBed (BranchId, BedId, StudentId) VALUES (@0, @1, @2)", branchId, bed, ravi);
            Insert("INSERT INTO hostel.StaffRoomAssignment (BranchId, StaffId, RoomId) VALUES (@0, @1, @2)", branchId, staffId, room);
            Insert("UPDATE dbo.StudentMaster SET HostelNo = 'T-12' WHERE StudentMasterId = @0", ravi);
            // SectionList is given empty, since hostel marks are chosen by building rather than by
            // section.
            var bo = new AttendanceHostelBo
            {
                Action = "save", BranchId = branchId, BuildingId = building, CreatedBy = staffId, SchoolCode = "test", SectionList = new List<SectionMaster>(),
                StudentAttendanceHostelList = new List<StudentAttendanceHostelRecord> { new StudentAttendanceHostelRecord { StudentId = ravi, Absent = 1 } }
            };

            var saved = AttendanceHostel._getInstance.SaveUpdateAttendanceHostelNew(bo);
            var listed = AttendanceHostel._getInstance.GetStudentForAttendanceHostel(bo).responseObject[0].StudentAttendanceHostelList;
            // Here only the staff id is given, so Ravi is found through the staff member's room
            // assignment, not the building id.
            var warden = AttendanceHostel._getInstance.GetStudentForAttendanceHostelForGalbelia(new AttendanceHostelBo { BranchId = branchId, StaffId = staffId });

            Assert.Equal("1", saved.responseCode);
            // Only Ravi is in a hostel bed, so the building's list has one entry, carrying his
            // HostelNo and his absence.
            Assert.Equal("T-12", listed.Single().HostelNo);
            Assert.Equal(1, listed.Single().Absent);
            Assert.Equal(ravi, warden.responseObject.Single().StudentId);
        }

        // AttendanceMess.cs
        [Fact]
        public void MessMarksAreListedPerSlotAndReported()
        {
            // One mess with a lunch slot, and only Asha in the mess.
            int mess = Insert("INSERT INTO mess.MessMaster (BranchId, MessName) VALUES (@0, 'Main mess')", branchId);
            int lunch = Insert("INSERT INTO mess.MessSlot (MessId, BranchId, MessSlotName) VALUES (@0, @1, 'Lunch')", mess, branchId);
            Insert("INSERT INTO mess.StudentMess (BranchId, StudentId, MessId) VALUES (@0, @1, @2)", branchId, asha, mess);
            var bo = new AttendanceMessBo
            {
                Action = "save", BranchId = branchId, MessId = mess, MessSlotId = lunch, CreatedBy = staffId, FromDate = today, ToDate = today, TodayDate = today,
                StudentAttendanceMessList = new List<StudentAttendanceMessRecord> { new StudentAttendanceMessRecord { StudentId = asha, Present = 1 } }
            };

            var saved = AttendanceMess._getInstance.SaveUpdateAttendanceMessNew(bo);
            var listed = AttendanceMess._getInstance.GetStudentForAttendanceMess(bo).responseObject[0].StudentAttendanceMessList;
            // The same BO is reused for the report, with only its action changed.
            bo.Action = "getreport";
            var report = AttendanceMess._getInstance.GetStudentAttendanceReportMess(bo).responseObject[0].StudentAttendanceMessList;

            Assert.Equal("1", saved.responseCode);
            Assert.Equal("Lunch", listed.Single().MessSlotName);
            Assert.Equal(1, listed.Single().Present);
            // The report spells the mark out as text ("Present"), whereas the listing gives the
            // number 1.
            Assert.Equal("Present", report.Single().Attendance);
        }

        [Fact]
        public void MessNotificationAndSmsGoOnlyToStudentsWhoTookSms()
        {
            int mess = Insert("INSERT INTO mess.MessMaster (BranchId, MessName) VALUES (@0, 'Main mess')", branchId);
            // Both absence rows come from one multi-row INSERT, with @0 and @2 used twice. They
            // are dated CURDATE() so the send methods find today's mess absences.
            Insert("INSERT INTO ralvinex.StudentAttendance (AttendanceType, BranchId, StudentId, AttendanceDate, MessId, Absent) VALUES ('Mess', @0, @1, CURDATE(), @2, 1), ('Mess', @0, @3, CURDATE(), @2, 1)", branchId, asha, mess, ravi);
            SmsCredential();
            // Each call gets a fresh BO. The texts end in the branch id so SmsSent matches only
            // this test's sends.
            Func<string, AttendanceMessBo> absent = text => new AttendanceMessBo
            {
                BranchId = branchId, MessId = mess, SentType = "SMS", ComposeSMSOption = "Primary", PageName = "Mess" + branchId, SectionList = new List<SectionMaster>(),
                StudentAttendanceMessList = new List<StudentAttendanceMessRecord>
                {
                    new StudentAttendanceMessRecord { StudentId = asha, MobileNo1 = "9822222222", PTCSMS = "Y", Absent = 1, Message = "Asha " + text + branchId, SentMessageTemplate = "Asha " + text + branchId, Title = "Mess" },
                    new StudentAttendanceMessRecord { StudentId = ravi, MobileNo1 = "9833333333", PTCSMS = "N", Absent = 1, Message = "Ravi " + text + branchId, SentMessageTemplate = "Ravi " + text + branchId, Title = "Mess" }
                }
            };

            var notified = AttendanceMess._getInstance.SendAttendanceMessNotification(absent("missed lunch"));
            var texted = AttendanceMess._getInstance.SendAttendanceMessSms(absent("missed dinner"));

            Assert.Equal(new[] { "1", "1" }, new[] { notified.responseCode, texted.responseCode });
            // Asha has PTCSMS "Y", and her texts appear in the outbox for both the notification
            // call and the SMS call. So the notification call sends an SMS too.
            Assert.True(SmsSent("9822222222", "Asha missed lunch" + branchId) && SmsSent("9822222222", "Asha missed dinner" + branchId));
            Assert.False(SmsSent("9833333333", "Ravi missed lunch" + branchId) || SmsSent("9833333333", "Ravi missed dinner" + branchId));
            // Ravi's mess row still takes the latest message, from the second call, though no SMS
            // went out to him.
            Assert.Equal("Ravi missed dinner" + branchId, Scalar("SELECT Message FROM ralvinex.StudentAttendance WHERE StudentId = @0 AND AttendanceType = 'Mess'", ravi));
        }

        // AttendanceNotMarked.cs
        [Fact]
        public void NotMarkedListsOnlyStudentsWithoutAMark()
        {
            // Only Asha gets a mark today, so Ravi is the one left unmarked.
            SaveClass(Present(asha));

            var notMarked = AttendanceNotMarked._getInstance.GetAttendanceNotMarked(new AttendanceNotMarkedBO
            { Action = "notmark", BranchId = branchId, ClassId = classId, SectionId = sectionId, FromDate = today, ToDate = today });

            // The result lists students directly in responseObject, not under a nested list.
            Assert.Equal(new[] { ravi }, notMarked.responseObject.Select(s => s.StudentId));
        }

        // PTMAttendance.cs
        [Fact]
        public void PtmAttendanceIsSavedListedAndNeedsADate()
        {
            // PTM ids are given as text, with one entry for Asha only.
            var bo = new PTMAttendanceBO
            {
                BranchId = branchId, ClassId = classId, SectionId = sectionId, AttendanceDate = today, CreatedBy = staffId,
                PTMList = new List<PTMList> { new PTMList { StudentId = asha.ToString(), AttendanceStatus = "P", Remarks = "Father came" } }
            };

            var saved = PTMAttendance._getInstance.SaveUpdatePTMAttendance(bo);
            var listed = PTMAttendance._getInstance.GetPTMStudentAttendance(bo).responseObject[0].PTMList;
            // The same BO, saved again with an empty date, must be refused with "0".
            bo.AttendanceDate = "";
            var undated = PTMAttendance._getInstance.SaveUpdatePTMAttendance(bo);

            Assert.Equal("1", saved.responseCode);
            Assert.Equal("Father came", listed.Single(s => s.StudentId == asha.ToString()).Remarks);
            // An unmarked student is still listed, with an empty status rather than being left
            // out.
            Assert.Equal("", listed.Single(s => s.StudentId == ravi.ToString()).AttendanceStatus);
            Assert.Equal("0", undated.responseCode);
        }

        // StudentLeaveReport.cs
        [Fact]
        public void LeaveReportListsLeavesAndCountsThemPerStudent()
        {
            // An approved leave from today to two days on, which is 3 days counting both ends, and
            // a pending one-day leave. Both fall inside the range below.
            Insert("INSERT INTO dbo.StudentLeaveApplication (BranchId, StudentId, StaffId, FromDate, ToDate, LeaveStatus) VALUES (@0, @1, @2, CURDATE(), CURDATE() + INTERVAL 2 DAY, 'Approved')", branchId, asha, staffId);
            Insert("INSERT INTO dbo.StudentLeaveApplication (BranchId, StudentId, StaffId, FromDate, ToDate, LeaveStatus) VALUES (@0, @1, @2, CURDATE(), CURDATE(), 'Pending')", branchId, asha, staffId);
            var bo = new StudentLeaveReportBO { BranchId = branchId, StaffId = staffId, FromDate = today, ToDate = DateTime.Today.AddDays(5).ToString("dd-MM-yyyy") };

            bo.Action = "admin";
            var all = StudentLeaveReport._getInstance.GetStudentLeaveReport(bo).responseObject[0].stdLeaveReportRecord;
            bo.Action = "studentwise";
            var studentwise = StudentLeaveReport._getInstance.GetStudentLeaveReport(bo).responseObject[0];
            var perStudent = studentwise.stdLeaveReportRecordStudentWise.Single();

            // Durations count both the first and last day, so the leaves come out as 3 and 1.
            // Pending leaves are listed alongside approved ones.
            Assert.Equal(new[] { 3, 1 }, all.Select(l => l.leaveDuration).OrderByDescending(d => d));
            // The student-wise view merges Asha's two leaves into one entry: times 2, and 3 + 1 =
            // 4 days. It leaves the per-leave list null.
            Assert.Equal(2, perStudent.times);
            Assert.Equal(4, perStudent.leaveDuration);
            Assert.Null(studentwise.stdLeaveReportRecord);
        }

        [Fact]
        public void LeaveReportWithoutDatesOrStatusListsEveryLeave()
        {
            // One pending leave, then a report call with no staff, dates or status, which still
            // succeeds and lists it.
            Insert("INSERT INTO dbo.StudentLeaveApplication (BranchId, StudentId, StaffId, FromDate, ToDate, LeaveStatus) VALUES (@0, @1, @2, CURDATE(), CURDATE(), 'Pending')", branchId, asha, staffId);

            var report = StudentLeaveReport._getInstance.GetStudentLeaveReport(new StudentLeaveReportBO { Action = "admin", BranchId = branchId });

            Assert.Equal("1", report.responseCode);
            Assert.Equal(new[] { asha }, report.responseObject[0].stdLeaveReportRecord.Select(l => l.StudentId));
        }

        // TempratureMaster.cs
        [Fact]
        public void TemperaturesAreFilteredGroupedAndTheNormalValueIsSaved()
        {
            // Only Asha gets an in-time reading, 99.5, today. Ravi has none.
            Insert("INSERT INTO dbo.StudentTemprature (BranchId, StudentId, InTimeTemprature, UploadDate) VALUES (@0, @1, 99.5, CURDATE())", branchId, asha);
            // InTimeTemprature 99 is the threshold for the filter, and Action "AccessInTime" picks
            // in-time readings.
            var bo = new TempratureMasterBO { BranchId = branchId, ClassId = classId, SectionId = sectionId, TempratureAddDate = today, TempratureTimeZone = "InTime", InTimeTemprature = 99, Action = "AccessInTime" };

            // Asha is above 99, so she is the only high reading. Ravi, with no reading, is the
            // only one pending.
            var high = TempratureMaster._getInstance.GetTempratureByTemrature(bo).responseObject[0].StudentTempratureList;
            var pending = TempratureMaster._getInstance.GetStudentTempreturePendingList(bo).responseObject[0].StudentTempratureList2;
            var both = TempratureMaster._getInstance.GetBothTempratureInGroup(bo).responseObject[0];
            // The setting is saved twice, first as 99 and then as 98.4.
            bo.Action = "SAVE";
            TempratureMaster._getInstance.GetSaveTemparetureSettingByBranchId(bo);
            bo.InTimeTemprature = 98.4;
            var setting = TempratureMaster._getInstance.GetSaveTemparetureSettingByBranchId(bo).responseObject[0].NormalTemparetureSettingList.Single();

            Assert.Equal(asha, high.Single().StudentId);
            Assert.Equal(ravi, pending.Single().StudentId);
            Assert.Equal(1, both.TempratureInGroupList.Single().TemratureTaken);
            Assert.Equal("1", both.TempratureInGroupListBranchWise.Single().AccessIntimeTemprature);
            // A single setting row shows the second save replaced the first. The value comes back
            // as text with two decimals, so 98.4 reads "98.40".
            Assert.Equal("98.40", setting.NormalTempareture);
        }
    }
}
