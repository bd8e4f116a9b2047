/*
 * Integration tests that call the notification, SMS, OTP and settings services against a database
 * through the inherited Insert and Scalar helpers. They check both the service responses and the
 * rows the services write. The constructor builds a new branch with one class, one section, one
 * student whose birthday is today and one staff member, and makes sure an active app-setting row
 * exists for four app names. Most tests work inside that branch, so its ids keep one run's data
 * apart from rows left by others. LoginWithDevice and SmsCredential are the shared setup steps,
 * and results are read from responseCode ("1" for a handled request, "0" when nothing is found or
 * done) and from the list inside responseObject[0].
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BusinessLayer.RALVINEX.API;
using BusinessLayer.RALVINEX.BO;
using Xunit;

namespace BusinessLayer.Tests
{
    /// <summary>
    /// xUnit creates a new instance for each Fact, so the constructor's fixture rows are made again
    /// for every test.
    /// </summary>
    public class RALVINEXNotificationsTests : HostContext
    {
        /// <summary>
        /// Ids of the fixture rows created in the constructor; NewStudent reads branchId, classId
        /// and sectionId, so those three must be assigned before it is first called.
        /// </summary>
        private readonly int branchId, classId, sectionId, studentId, staffId;

        public RALVINEXNotificationsTests()
        {
            // CompanyCode is built from a random number so each fixture branch gets its own code;
            // the OTP test reads it back to address this branch by school code.
            branchId = Insert("INSERT INTO dbo.BranchMaster (BranchName, CompanyCode) VALUES ('Notify branch', CONCAT('NB', FLOOR(RAND() * 1000000000)))");
            classId = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'IV')", branchId);
            sectionId = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'A')", classId);
            // DOB is passed as a SQL expression; nine years before today puts this student's
            // birthday on the current date, which the birthday, greeting and quiz tests depend on.
            studentId = NewStudent("Asha Rao", "DATE_SUB(CURDATE(), INTERVAL 9 YEAR)");
            // This staff member is the login target in the staff, greeting and OTP tests and the
            // CreatedBy in several posts.
            staffId = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName, MobileNo1) VALUES (@0, 'Ravi Menon', '9800000001')", branchId);
            // The insert-select with NOT EXISTS adds a setting row for an app name only when no
            // active row for it exists, so repeated construction does not pile up duplicate rows.
            foreach (string app in new[] { "ParentApp", "GreetingApp", "SchoolAppPro", "ParentAppPro" })
                Insert("INSERT INTO dbo.AppSetting (AppName, AppSenderId, AppSenderAuthKey) SELECT @0, 'sender', 'key' FROM DUAL " +
                       "WHERE NOT EXISTS (SELECT 1 FROM dbo.AppSetting a WHERE a.AppName = @0 AND a.IsActive = 1)", app);
        }

        /// <summary>
        /// Inserts a student into the fixture branch, class and section and returns its id. dobSql
        /// is spliced into the statement as raw SQL, so callers pass an expression such as a date
        /// function or NULL; name is also spliced into the father-name text. A parentId of 0
        /// becomes NULL through NULLIF, so a student made without a parent has no ParentId.
        /// </summary>
        private int NewStudent(string name, string dobSql, int parentId = 0)
        {
            return Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, FatherName, MobileNo1, RollNo, DOB, ParentId) " +
                          "VALUES (@0, @1, @2, @3, 'Father of " + name + "', '9900000001', '7', " + dobSql + ", NULLIF(@4, 0))",
                          branchId, classId, sectionId, name, parentId);
        }


        // A login of the parents' app for the student (or a staff member) with a registered device.
        private int LoginWithDevice(string column, int id, string key)
        {
            // column is concatenated into the statement, so it must be an AppAccess id column such
            // as StudentId, StaffId or ParentId; the login is active, tied to the fixture branch
            // and named "user" plus key.
            int appAccessId = Insert("INSERT INTO dbo.AppAccess (UserName, Password, BrId, " + column + ", MobileNo, IsActive) VALUES (@0, 'pw', @1, @2, '9811111111', 1)",
                                     "user" + key, branchId, id);
            // Registers a device for that login. The notification key is key itself and the device
            // key is "device-" plus key, which DeviceKeyIsSavedMarkedOldAndDeleted reuses to
            // address the same device.
            var saved = NotificationSetting._getInstance.SaveNotificationSetting(new NotificationBO
            {
                userId = appAccessId, NotificationKey = key, DeviceKey = "device-" + key, DeviceType = "Android"
            });
            // Stops the calling test at once if the device could not be saved, instead of letting
            // a later send assertion fail for an unclear reason.
            Assert.Equal("1", saved.responseCode);
            return appAccessId;
        }

        /// <summary>
        /// Gives a branch SMS gateway credentials with sender id SCHOOL; without such a row the SMS
        /// tests expect "SMS API Not Found" responses or a "0" sender lookup.
        /// </summary>
        private void SmsCredential(int branch)
        {
            Insert("INSERT INTO superadmin.SMSAPICredential (BranchId, TokenKey, SenderId, UserName, Password) VALUES (@0, 'tok', 'SCHOOL', 'smsuser', 'smspw')", branch);
        }

        // ---------------------------------------------------------------- one test a job

        [Fact]
        public void AppAndSmsSettingsAreSavedAndListedBack()
        {
            // Sends one student's app and SMS flags through update and get, then looks up a
            // login's user name inside and outside its branch.
            var setting = AppandSMSSetting._getInstance;
            // The flags arrive as "Yes", "no", "YES" and empty, and the Action differs in case
            // between calls ("update", "GET"), so the test expects the service to read both
            // without regard to case.
            var updated = setting.GetandUpdateAppSMSSetting(new AppAndSMSSettingBO
            {
                Action = "update", BranchId = branchId, ClassId = classId, SectionId = sectionId,
                studentSettingList = new List<StudentSettingList> { new StudentSettingList { StudentId = studentId, UsedApp = "Yes", UsedSMS = "no", PTCSMS = "YES", TransportSMS = "" } }
            });
            var listed = setting.GetandUpdateAppSMSSetting(new AppAndSMSSettingBO { Action = "GET", BranchId = branchId, ClassId = classId, SectionId = sectionId });

            Assert.Equal("1", updated.responseCode);
            StudentSettingList row = listed.responseObject[0].studentSettingList.Single();
            // Worked trace: "Yes" stays Yes, "no" becomes No, "YES" becomes Yes, and the empty
            // TransportSMS is listed back as No.
            Assert.Equal(new[] { "Yes", "No", "Yes", "No" }, new[] { row.UsedApp, row.UsedSMS, row.PTCSMS, row.TransportSMS });
            Assert.Equal("Asha Rao", row.StudentName);

            // A bare active login for the student, with no password or device, is enough for the
            // user-name lookup.
            int login = Insert("INSERT INTO dbo.AppAccess (UserName, BrId, StudentId, IsActive) VALUES ('asha.rao', @0, @1, 1)", branchId, studentId);
            var name = setting.GetUserNameByAppAccessid(new AppAndSMSSettingBO { AppaccessId = login.ToString(), BranchId = branchId });
            // The same login is queried with a branch id 100000 above the fixture's, which does
            // not match the login's branch, so the lookup is expected to answer "0"; it is scoped
            // by branch as well as by login id.
            var otherBranch = setting.GetUserNameandBranchIdModelOnly(new AppAndSMSSettingBO { AppaccessId = login.ToString(), BranchId = branchId + 100000 });
            Assert.Equal("asha.rao", name.responseObject[0].UserNameList.Single().UserName);
            Assert.Equal(branchId.ToString(), name.responseObject[0].UserNameList.Single().BranchId);
            Assert.Equal("0", otherBranch.responseCode);
        }

        /// <summary>
        /// Only a student assigned a bed appears in the hostel list, and hostel updates leave the
        /// school-level settings as they were.
        /// </summary>
        [Fact]
        public void HostelSettingsCoverOnlyStudentsWithABed()
        {
            // A second student in the same section with no bed is sent in the update with every
            // flag yes, to show it is still left out.
            int other = NewStudent("Day Scholar", "NULL");
            // Assigning a bed is what makes the fixture student a hostel student for these
            // queries.
            Insert("INSERT INTO hostel.AssignBed (BranchId, BedId, StudentId) VALUES (@0, 1, @1)", branchId, studentId);
            var hostel = AppAndSMSSettingHostel._getInstance;

            hostel.GetandUpdateAppSMSHostelSetting(new AppAndSMSSettingHostelBO
            {
                Action = "update", BranchId = branchId, ClassId = classId, SectionId = sectionId,
                StudentSettingHostelList = new List<StudentSettingHostelList>
                {
                    new StudentSettingHostelList { StudentId = studentId, UsedApp = "yes", UsedSMS = "yes", PTCSMS = "no", TransportSMS = "no" },
                    new StudentSettingHostelList { StudentId = other, UsedApp = "yes", UsedSMS = "yes", PTCSMS = "yes", TransportSMS = "yes" }
                }
            });
            var listed = hostel.GetandUpdateAppSMSHostelSetting(new AppAndSMSSettingHostelBO { Action = "get", BranchId = branchId, ClassId = classId, SectionId = sectionId });
            var school = AppandSMSSetting._getInstance.GetandUpdateAppSMSSetting(new AppAndSMSSettingBO { Action = "get", BranchId = branchId, ClassId = classId, SectionId = sectionId });

            // Single() fails if the student without a bed was listed too, and the StudentId check
            // confirms the one row belongs to the student with the bed.
            StudentSettingHostelList row = listed.responseObject[0].StudentSettingHostelList.Single();
            Assert.Equal(studentId, row.StudentId);
            // Lower-case "yes" and "no" read back as Yes and No.
            Assert.Equal(new[] { "Yes", "Yes", "No" }, new[] { row.UsedApp, row.UsedSMS, row.PTCSMS });
            // The school list was never updated in this test, so both students still show UsedApp
            // No even though the hostel update set it to yes.
            Assert.All(school.responseObject[0].studentSettingList, s => Assert.Equal("No", s.UsedApp));

            int login = Insert("INSERT INTO dbo.AppAccess (UserName, BrId, StudentId, IsActive) VALUES ('hostel.user', @0, @1, 1)", branchId, studentId);
            int dayLogin = Insert("INSERT INTO dbo.AppAccess (UserName, BrId, StudentId, IsActive) VALUES ('day.user', @0, @1, 1)", branchId, other);
            Assert.Equal("hostel.user", hostel.GetUserNameByAppAccessidHostel(new AppAndSMSSettingHostelBO { AppaccessId = login.ToString(), BranchId = branchId })
                .responseObject[0].UserNameHostelList.Single().UserName);
            // The login of the student without a bed gets "0" from the hostel branch lookup even
            // with the right branch id.
            Assert.Equal("0", hostel.GetUserHostelNameandBranchIdModel(new AppAndSMSSettingHostelBO { AppaccessId = dayLogin.ToString(), BranchId = branchId }).responseCode);
        }

        /// <summary>
        /// Checks the shared lookups for branches, classes and sections, including the order in
        /// which classes come back.
        /// </summary>
        [Fact]
        public void CommonLookUpsListTheBranchClassesAndSections()
        {
            // Random.Next excludes its upper bound, so the SchoolId falls between 100000 and
            // 999998; it groups the two new branches so the school-wide lookup finds only this
            // run's classes.
            int school = new Random().Next(100000, 999999);
            int schoolBranch = Insert("INSERT INTO dbo.BranchMaster (BranchName, SchoolId) VALUES ('School A main', @0)", school);
            int sister = Insert("INSERT INTO dbo.BranchMaster (BranchName, SchoolId) VALUES ('School A east', @0)", school);
            int mainClass = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'I')", schoolBranch);
            int sisterClass = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'II')", sister);
            int emptyClass = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'Empty')", branchId);
            var common = CommonBO._getInstance;

            // Contains rather than Equal, because the branch list spans every branch in the
            // database.
            Assert.Contains(common.GetBranchList().responseObject, b => b.branchId == branchId && b.branchName == "Notify branch");
            // Both classes of the fixture branch come back in insertion order, including the one
            // with no section or student.
            Assert.Equal(new[] { classId, emptyClass }, common.GetClassListBranchWise(new ClassEntities { BranchId = branchId }).responseObject.Select(c => c.ClassId));
            // The Holy variant returns only the class that has a section and a student and leaves
            // out the empty class.
            Assert.Equal(new[] { classId }, common.GetClassListBranchWiseHoly(new ClassEntities { BranchId = branchId }).responseObject.Select(c => c.ClassId));
            // Asked with the east branch's id, the school-wise lookup returns the classes of both
            // branches sharing its SchoolId, the main branch's class first.
            Assert.Equal(new[] { mainClass, sisterClass }, common.GetClassListSchoolWise(new ClassEntities { BranchId = sister }).responseObject.Select(c => c.ClassId));
            Assert.Equal("A", common.GetSectionList(new SectionMaster { ClassId = classId }).responseObject.Single().SectionName);
            // A class without sections gives RecordCount 0 rather than an error.
            Assert.Equal(0, common.GetSectionList(new SectionMaster { ClassId = emptyClass }).RecordCount);
        }

        /// <summary>
        /// Follows one device through a second save, the old/new login status and deletion.
        /// </summary>
        [Fact]
        public void DeviceKeyIsSavedMarkedOldAndDeleted()
        {
            int login = LoginWithDevice("StudentId", studentId, "fcm-1");
            var settings = NotificationSetting._getInstance;

            // Same login and device key with a new notification key: the result holds a single
            // entry carrying fcm-2, so a second save replaces the key for that device instead of
            // adding another row.
            var again = settings.SaveNotificationSetting(new NotificationBO { userId = login, NotificationKey = "fcm-2", DeviceKey = "device-fcm-1", DeviceType = "Android" });
            NotificationList device = again.responseObject[0].notificationlist.Single();
            Assert.Equal("fcm-2", device.NotificationKey);
            // UserNo comes back as the student id the login was created for, not the login id.
            Assert.Equal(studentId, device.UserNo);

            // A new device reads N; after the update, the greeting-app lookup for the same device
            // reads O, so the test expects it to see the change made through the other method.
            Assert.Equal("N", settings.GetLoginuserOldorNewStatus(new NotificationBO { userId = login, DeviceKey = "device-fcm-1" }).responseObject.Single().UserStatus);
            Assert.Equal("1", settings.UpdateLoginuserOldorNewStatus(new NotificationBO { userId = login, DeviceKey = "device-fcm-1" }).responseCode);
            Assert.Equal("O", settings.GetLoginuserOldorNewStatusForGreetingApp(new NotificationBO { userId = login, DeviceKey = "device-fcm-1" }).responseObject.Single().UserStatus);

            Assert.Equal("1", settings.DeleteNotificationDetails(new NotificationBO { userId = login, DeviceKey = "device-fcm-1" }).responseCode);
            // A second delete finds nothing and returns "0", and once the device row is gone the
            // status lookup also returns "0".
            Assert.Equal("0", settings.DeleteNotificationDetails(new NotificationBO { userId = login, DeviceKey = "device-fcm-1" }).responseCode);
            Assert.Equal("0", settings.GetLoginuserOldorNewStatus(new NotificationBO { userId = login, DeviceKey = "device-fcm-1" }).responseCode);
            // userId -1 matches no login, so the save reports "User not found".
            Assert.Equal("User not found", settings.SaveNotificationSetting(new NotificationBO { userId = -1, NotificationKey = "x", DeviceKey = "d" }).responseMessage);
        }

        [Fact]
        public void BirthdayWishIsSentRecordedAndReported()
        {
            // The key includes the student id, so each run registers a distinct notification key.
            LoginWithDevice("StudentId", studentId, "bday-" + studentId);
            // The branch template's {name} placeholder is filled with the student's name when the
            // messages are built.
            Insert("INSERT INTO ptcsms.BirthdayTemplate (BranchId, Template) VALUES (@0, 'Happy birthday {name}!')", branchId);
            // Eight years back plus one day falls on tomorrow's date, so this student is an
            // upcoming birthday and not one of today's.
            int tomorrow = NewStudent("Kiran Das", "DATE_ADD(DATE_SUB(CURDATE(), INTERVAL 8 YEAR), INTERVAL 1 DAY)");
            var birthday = BirthDaySMS._getInstance;

            Assert.Equal("Happy birthday {name}!", birthday.GetBirthDayMessageTemplate(new BirthDaySMSBO { BranchId = branchId }).responseObject[0].BirthDaytemplate.Single().Template);
            // Only the fixture student has a birthday today in this branch, and Single() fails if
            // anyone else is listed; before any post the message has {name} filled and the status
            // is Pending.
            BirthDayRecord today = birthday.SaveGetBirthDayMessage(new BirthDaySMSBO { ActionResult = "get", BranchId = branchId }).responseObject[0].BirthDayStudentList.Single();
            Assert.Equal(new[] { "Happy birthday Asha Rao!", "Pending" }, new[] { today.Message, today.Status });
            Assert.Equal(tomorrow, birthday.SaveGetBirthDayMessage(new BirthDaySMSBO { ActionResult = "upcoming", BranchId = branchId }).responseObject[0].BirthDayStudentList.Single().StudentId);

            // The record returned by get is posted back unchanged with SentType app; the student's
            // registered device is what lets SentNotification become 1.
            var posted = birthday.SaveGetBirthDayMessage(new BirthDaySMSBO
            {
                ActionResult = "post", BranchId = branchId, SentType = "app", ComposeSMSOption = "primary", PageName = "Birthday", CreatedBy = staffId,
                BirthDayStudentList = new List<BirthDayRecord> { today }
            });
            BirthDayRecord sent = posted.responseObject[0].BirthDayStudentList.Single();
            Assert.Equal("1", posted.responseCode);
            Assert.Equal(new[] { "Sent", "1" }, new[] { sent.Status, sent.SentNotification });

            // The report actions take dates as dd-MM-yyyy strings.
            string day = DateTime.Today.ToString("dd-MM-yyyy");
            Assert.Equal(studentId, birthday.SaveGetBirthDayMessage(new BirthDaySMSBO { ActionResult = "birthdayreport", BranchId = branchId, fromDate = day, toDate = day })
                .responseObject[0].BirthDayStudentList.Single().StudentId);
            // From today to tomorrow the range lists both students, today's first.
            Assert.Equal(new[] { studentId, tomorrow }, birthday.SaveGetBirthDayMessage(new BirthDaySMSBO
            {
                ActionResult = "betweendate", BranchId = branchId, fromDate = day, toDate = DateTime.Today.AddDays(1).ToString("dd-MM-yyyy")
            }).responseObject[0].BirthDayStudentList.Select(s => s.StudentId));
            // Who was wished today is not wished again by the automatic run.
            Assert.Equal("0", birthday.SaveGetTodayBirthDayMessageAutomatically(new BirthDaySMSBO { BranchId = branchId, SentType = "app", ComposeSMSOption = "primary", PageName = "Birthday" }).responseCode);
        }

        /// <summary>
        /// The SMS path needs branch credentials and reaches only students whose PTCSMS flag is
        /// Yes.
        /// </summary>
        [Fact]
        public void BirthdaySmsGoesOnlyWithGatewayCredentialsAndToStudentsWhoTookSms()
        {
            // A second student whose birthday is also today (ten years back), with PTCSMS left
            // unset.
            int noSms = NewStudent("Meena Paul", "DATE_SUB(CURDATE(), INTERVAL 10 YEAR)");
            // Opts only the fixture student in to birthday SMS.
            Scalar("UPDATE dbo.StudentMaster SET PTCSMS = 'Yes' WHERE StudentMasterId = @0", studentId);
            var birthday = BirthDaySMS._getInstance;
            // Each call fetches today's list again, posts it as SMS and reduces the result to
            // "SentSMS:SMSResponce" pairs ordered by student id; the expected strings assume the
            // fixture student has the lower id.
            Func<string> post = () =>
            {
                var list = birthday.SaveGetBirthDayMessage(new BirthDaySMSBO { ActionResult = "get", BranchId = branchId }).responseObject[0].BirthDayStudentList;
                var result = birthday.SaveGetBirthDayMessage(new BirthDaySMSBO
                {
                    ActionResult = "post", BranchId = branchId, SentType = "sms", ComposeSMSOption = "primary", PageName = "Birthday" + branchId, BirthDayStudentList = list
                });
                return string.Join(",", result.responseObject[0].BirthDayStudentList.OrderBy(s => s.StudentId).Select(s => s.SentSMS + ":" + s.SMSResponce));
            };

            // Without credentials both students get SentSMS 0 and the not-found message, whatever
            // their flags.
            Assert.Equal("0:SMS API Not Found. Please Check SMS API First,0:SMS API Not Found. Please Check SMS API First", post());
            SmsCredential(branchId);
            // Removes the history the first post wrote for this branch before posting again.
            Scalar("DELETE FROM ptcsms.BirthdayHistory WHERE BranchId = @0", branchId);
            // With credentials the opted-in student gets 1:success while the other keeps empty
            // fields, which produces ":" after the comma.
            Assert.Equal("1:success,:", post());
            // No history row marks the student who did not opt in as sent by SMS.
            Assert.Equal("0", Convert.ToString(Scalar("SELECT COUNT(*) FROM ptcsms.BirthdayHistory WHERE StudentId = @0 AND SentSMS = '1'", noSms)));
        }

        [Fact]
        public void ParentAnniversaryWishIsSentAndReported()
        {
            int parentId = Insert("INSERT INTO dbo.ParentMaster (BranchId, FatherName, MobileNo1) VALUES (@0, 'Mohan Rao', '9700000001')", branchId);
            // Two children of one parent; their shared anniversary is set by ParentId on the next
            // line, after both exist.
            int first = NewStudent("Child One", "NULL", parentId);
            NewStudent("Child Two", "NULL", parentId);
            // Twelve years before today puts the anniversary on the current date.
            Scalar("UPDATE dbo.StudentMaster SET AnniversaryDate = DATE_SUB(CURDATE(), INTERVAL 12 YEAR) WHERE ParentId = @0", parentId);
            // The device is registered on a parent login, not a student one.
            LoginWithDevice("ParentId", parentId, "parent-" + parentId);
            var anniversary = ParentAnniversary._getInstance;

            ParentAnniversaryRecord today = anniversary.SaveGetParentAnniversaryMessage(new ParentAnniversaryBO { ActionResult = "get", BranchId = branchId })
                .responseObject[0].AnniversaryParentList.Single();
            // Both children collapse into one parent row: the parent id, the first child's id,
            // totalStudent 2, the father name and Pending.
            Assert.Equal(new object[] { parentId, first, 2, "Mohan Rao", "Pending" }, new object[] { today.parentId, today.StudentId, today.totalStudent, today.FatherName, today.Status });

            var posted = anniversary.SaveGetParentAnniversaryMessage(new ParentAnniversaryBO
            {
                ActionResult = "post", BranchId = branchId, SentType = "app", ComposeSMSOption = "primary", PageName = "Anniversary",
                AnniversaryParentList = new List<ParentAnniversaryRecord> { today }
            });
            Assert.Equal("1", posted.responseCode);
            Assert.Equal(new[] { "Sent", "1" }, new[] { posted.responseObject[0].AnniversaryParentList.Single().Status, posted.responseObject[0].AnniversaryParentList.Single().SentNotification });
            Assert.Equal(parentId, anniversary.SaveGetParentAnniversaryMessage(new ParentAnniversaryBO { ActionResult = "parentanniversaryreport", BranchId = branchId })
                .responseObject[0].AnniversaryParentList.Single().parentId);
            // The only anniversary is today, so the upcoming list is empty.
            Assert.Empty(anniversary.SaveGetParentAnniversaryMessage(new ParentAnniversaryBO { ActionResult = "upcoming", BranchId = branchId }).responseObject[0].AnniversaryParentList);
        }

        [Fact]
        public void AppCredentialSmsIsSentToParentsAndReported()
        {
            int parentId = Insert("INSERT INTO dbo.ParentMaster (BranchId, FatherName, MobileNo1) VALUES (@0, 'Suresh Nair', '9600000001')", branchId);
            int child = NewStudent("Anu Nair", "NULL", parentId);
            Insert("INSERT INTO dbo.AppAccess (UserName, Password, BrId, ParentId, IsActive) VALUES ('suresh', 'secret', @0, @1, 1)", branchId, parentId);
            SmsCredential(branchId);
            var credential = SendAppCredential._getInstance;

            // The class-level lookup returns the parent with the login's user name and password
            // and the one linked child; StudentId is a string here, hence int.Parse.
            ParentList parent = credential.GetParentAppCredentialRecord(new SendAppCredentialBO { Action = "class", BranchId = branchId, ClassId = classId })
                .responseObject[0].parentList.Single();
            Assert.Equal(new object[] { child, "suresh", "secret", 1 }, new object[] { int.Parse(parent.StudentId), parent.UserName, parent.Password, parent.TotalStudent });
            // A section id 100000 past the fixture one matches no section, so the section filter
            // yields an empty list.
            Assert.Empty(credential.GetParentAppCredentialRecord(new SendAppCredentialBO { Action = "section", BranchId = branchId, ClassId = classId, SectionId = sectionId + 100000 }).responseObject[0].parentList);

            // The template set on the record is what the report later shows as
            // SentMessageTemplate.
            parent.SMSTemplate = "Your login is suresh / secret";
            var sent = credential.SendAppCredentialSMS(new SendAppCredentialBO
            {
                Action = "save", BranchId = branchId, SentType = "sms", ComposeSMSOption = "primary", PageName = "AppCredential", CreatedBy = staffId,
                parentList = new List<ParentList> { parent }
            });
            // Credentials exist from SmsCredential above, so the SMS send can succeed.
            Assert.Equal("1", sent.responseCode);

            string day = DateTime.Today.ToString("dd-MM-yyyy");
            // The date report returns the sent row with parent id, child name, template and
            // gateway response.
            ParentList reported = credential.GetAppCredentialReport(new SendAppCredentialBO { Action = "date", BranchId = branchId, FromDate = day, ToDate = day }).responseObject[0].parentList.Single();
            Assert.Equal(new object[] { parentId, "Anu Nair", "Your login is suresh / secret", "success" }, new object[] { reported.ParentId, reported.StudentName, reported.SentMessageTemplate, reported.SMSResponse });
            // Resend with an empty parent list returns "0".
            Assert.Equal("0", credential.SendAppCredentialSMS(new SendAppCredentialBO { Action = "resend", BranchId = branchId, parentList = new List<ParentList>() }).responseCode);
        }

        [Fact]
        public void FeeBalanceNotificationGoesToStudentsWhoOweAndIsRecorded()
        {
            int paidUp = NewStudent("Paid Up", "NULL");
            // Two fee months, April with order 1 and May with order 2, both inside the
            // MonthOrderFrom 1 to MonthOrderTo 2 range used below.
            Insert("INSERT INTO fee.FeeMonthMaster (BranchId, MonthOrder, Months, MonthValue) VALUES (@0, 1, 'April', 4), (@0, 2, 'May', 5)", branchId);
            int feeId = Insert("INSERT INTO fee.FeeMaster (BranchId, FeeName) VALUES (@0, 'Tuition')", branchId);
            // Tuition of 1000 for each of the two months for the class, so each student owes 2000
            // in total.
            Insert("INSERT INTO fee.AssignFeeStructure (BranchId, FeeId, MonthValue, ClassId, FeeAmount) VALUES (@0, @1, 4, @2, 1000), (@0, @1, 5, @2, 1000)", branchId, feeId, classId);
            // The fixture student has paid 300 and the other student the full 2000.
            Insert("INSERT INTO fee.FeeReceipt (BranchId, StudentId, Amount, ReceiptDate) VALUES (@0, @1, 300, CURDATE()), (@0, @2, 2000, CURDATE())", branchId, studentId, paidUp);
            LoginWithDevice("StudentId", studentId, "fee-" + studentId);

            var result = NotificationMessage._getInstance.SaveGetFeeNotificationMessageAutomatically(new NotificationMessageBO
            {
                Action = "auto", BranchId = branchId, MonthOrderFrom = 1, MonthOrderTo = 2, SentType = "app", ComposeSMSOption = "primary", PageName = "Fee", CreatedBy = staffId
            });

            Assert.Equal("1", result.responseCode);
            // Worked trace: 2000 due minus 300 paid leaves 1700, which appears in the recorded
            // message; the row is tagged Balance with SentNotification 1.
            Assert.Equal("Dear parent, the fee balance of Asha Rao is Rs. 1700. Kindly pay it at the earliest.",
                Scalar("SELECT Message FROM examptc.FeeSMSReport WHERE StudentId = @0 AND ReportType = 'Balance' AND SentNotification = '1'", studentId));
            // 2000 due minus 2000 paid leaves 0, and no report row at all is written for that
            // student.
            Assert.Equal(0L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM examptc.FeeSMSReport WHERE StudentId = @0", paidUp)));
        }

        [Fact]
        public void ManualAndStaffNotificationsReachTheDevices()
        {
            LoginWithDevice("StudentId", studentId, "manual-" + studentId);
            LoginWithDevice("StaffId", staffId, "staff-" + staffId);
            var message = NotificationMessage._getInstance;

            // The message text carries the student id so it can be told apart in the outbox from
            // other runs.
            var toStudent = message.SendMannualNotification(new NotificationMessageBO
            {
                BranchId = branchId, StudentNotificationDetails = new List<StudentNotificationDetails> { new StudentNotificationDetails { StudentId = studentId, Title = "Notice", Message = "School closed" + studentId } }
            });
            var toStaff = message.SendStaffNotification(new NotificationMessageBO
            {
                BranchId = branchId, PageUrl = "Staff", StudentNotificationDetails = new List<StudentNotificationDetails> { new StudentNotificationDetails { StudentId = staffId, Title = "Meeting", Message = "Staff meeting" + staffId } }
            });

            Assert.Equal(new[] { "1", "1" }, new[] { toStudent.responseCode, toStaff.responseCode });
            // The outbox table holds what was sent; the test expects each Recipient to be the
            // student or staff id as a string.
            DataTable outbox = dal.SendSMS.Outbox;
            Assert.Contains(outbox.Rows.Cast<DataRow>(), r => (string)r["Text"] == "School closed" + studentId && (string)r["Recipient"] == studentId.ToString());
            Assert.Contains(outbox.Rows.Cast<DataRow>(), r => (string)r["Text"] == "Staff meeting" + staffId && (string)r["Recipient"] == staffId.ToString());
            // An empty detail list returns "0".
            Assert.Equal("0", message.SendMannualNotification(new NotificationMessageBO { BranchId = branchId, StudentNotificationDetails = new List<StudentNotificationDetails>() }).responseCode);
        }

        [Fact]
        public void OtpIsSentToTheLoginAndAcceptedOnce()
        {
            // The random CompanyCode from the constructor serves as the school code here.
            string code = (string)Scalar("SELECT CompanyCode FROM dbo.BranchMaster WHERE BranchId = @0", branchId);
            string user = "otp" + branchId;
            int login = Insert("INSERT INTO dbo.AppAccess (UserName, BrId, StaffId, MobileNo, IsActive) VALUES (@0, @1, @2, '9822222222', 1)", user, branchId, staffId);
            // Credentials are seeded for two fixed branch ids and none for the fixture branch; the
            // test expects the OTP sends to succeed with them.
            SmsCredential(166);
            SmsCredential(1377);
            var message = NotificationMessage._getInstance;

            var sent = message.SendOTP(new NotificationMessageBO { Username = user, SchoolCode = code });
            Assert.Equal("1", sent.responseCode);
            // MobileNO, AppAccessId and BRID all come back as strings.
            Assert.Equal(new[] { "9822222222", login.ToString(), branchId.ToString() }, new[] { sent.responseObject[0].MobileNO, sent.responseObject[0].AppAccessId, sent.responseObject[0].BRID });
            // Reads the latest OTP stored for this user name.
            string otp = (string)Scalar("SELECT OTP FROM dbo.OTPHistory WHERE UserName = @0 ORDER BY Id DESC LIMIT 1", user);

            // Picks 1000, or 1001 when the stored OTP is 1000, so the guess always differs from
            // the real code.
            Assert.Equal("0", message.IsOTPValid(new NotificationMessageBO { Username = user, SchoolCode = code, OTP = otp == "1000" ? "1001" : "1000" }).responseCode);
            var valid = message.IsOTPValid(new NotificationMessageBO { Username = user, SchoolCode = code, OTP = otp });
            Assert.Equal("1", valid.responseCode);
            Assert.Equal(login.ToString(), valid.responseObject.Single().AppAccessId);
            // The right code is accepted once and rejected when used a second time.
            Assert.Equal("0", message.IsOTPValid(new NotificationMessageBO { Username = user, SchoolCode = code, OTP = otp }).responseCode);

            // An unknown school code gives "User not found" even though the user name exists.
            Assert.Equal("User not found", message.SendOTP(new NotificationMessageBO { Username = user, SchoolCode = "NOPE" }).responseMessage);
            Assert.Equal("1", message.SendOTPByGreetingApp(new NotificationMessageBO { Username = user, SchoolCode = code }).responseCode);

            // The branch-wise send is keyed by mobile number and school code rather than a login,
            // and the gate-pass check accepts the code it stored.
            Assert.Equal("1", message.SendOTPBranchWise(new NotificationMessageBO { MobileNo1 = "9833333333", SchoolCode = code }).responseCode);
            string gateOtp = (string)Scalar("SELECT OTP FROM dbo.OTPHistory WHERE MobileNo = '9833333333' AND SchoolCode = @0 ORDER BY Id DESC LIMIT 1", code);
            Assert.Equal("1", message.IsOTPValidGatePass(new NotificationMessageBO { MobileNo1 = "9833333333", SchoolCode = code, OTP = gateOtp }).responseCode);
        }

        [Fact]
        public void GreetingAppNotificationsAreSentToStaffAndRecorded()
        {
            LoginWithDevice("StaffId", staffId, "greet-" + staffId);
            // A member date seventy years back falls on today, which makes this member due for the
            // "today" action.
            Insert("INSERT INTO examptc.WishesMember (GroupId, BranchId, MemberName, MemberDate, CreatedBy) VALUES (0, @0, 'Grandma', DATE_SUB(CURDATE(), INTERVAL 70 YEAR), @1)", branchId, staffId);
            var greeting = SendGreetingNotification._getInstance;

            // ALL reaches every staff login with a device in the branch, here only the one
            // registered above, hence "1 Notification".
            var all = greeting.SendGreetingAppNotification(new SendGreetingNotificationBO { Action = "ALL", BranchId = branchId, Title = "Hello", Message = "Good morning {user}", PageUrl = "Home" });
            var members = greeting.SendGreetingAppGroupMemberNotification(new SendGreetingNotificationBO { Action = "today", BranchId = branchId, Title = "Wish", Message = "{user}, wish {member}", PageUrl = "Wish" });

            Assert.Equal(new[] { "1 Notification sent successfully", "1 Notification sent successfully" }, new[] { all.responseMessage, members.responseMessage });
            // {user} becomes the staff name and {member} the member name; the stored row is found
            // by staff id, GreetingApp and PageUrl Wish.
            Assert.Equal("Ravi Menon, wish Grandma", Scalar("SELECT Message FROM dbo.StaffNotification WHERE StaffId = @0 AND AppName = 'GreetingApp' AND PageUrl = 'Wish'", staffId));
            // The broadcast is stored as a separate row under PageUrl Home with {user} filled in.
            Assert.Equal("Good morning Ravi Menon", Scalar("SELECT Message FROM dbo.StaffNotification WHERE StaffId = @0 AND AppName = 'GreetingApp' AND PageUrl = 'Home'", staffId));
        }

        [Fact]
        public void ParentsAppAndQuizNotificationsReachStudentsWithDevices()
        {
            LoginWithDevice("StudentId", studentId, "quiz-" + studentId);
            // A student whose birthday is also today (eleven years back) but who has no login or
            // device.
            int noDevice = NewStudent("No Phone", "DATE_SUB(CURDATE(), INTERVAL 11 YEAR)");
            int examId = Insert("INSERT INTO dbo.ExamMaster (BranchId, ExamName, ExamType) VALUES (@0, 'GK', 'Daily')", branchId);
            // The fixture student has position '1' and the other student an empty position.
            Insert("INSERT INTO quiz.QuizResult (ExamId, StudentId, Position) VALUES (@0, @1, '1'), (@0, @2, '')", examId, studentId, noDevice);
            var greeting = SendGreetingNotification._getInstance;

            // Both students have a birthday today but only one has a device, so one notification
            // is sent while two rows are logged for action today, and only the device holder's row
            // has SentNotification 1.
            var birthday = greeting.SendStudentBirthdayNotification(new SendGreetingNotificationBO { Action = "today", BranchId = branchId, Title = "Birthday", Message = "Happy birthday {user}", PageUrl = "Wishes" });
            Assert.Equal("1 Notification sent successfully", birthday.responseMessage);
            Assert.Equal(2L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM ptcsms.ParentAppNotification WHERE BranchId = @0 AND Action = 'today'", branchId)));
            Assert.Equal("1", Scalar("SELECT SentNotification FROM ptcsms.ParentAppNotification WHERE StudentId = @0", studentId));

            // The call is asynchronous; .Result blocks until it finishes.
            var app = greeting.SendStudentAppNotification(new SendGreetingNotificationBO
            {
                Action = "notice", BranchId = branchId, AppName = "ParentApp", PageUrl = "Notice",
                StudentAppNotificationList = new List<StudentAppNotificationList> { new StudentAppNotificationList { studentId = studentId, Message = "PTM tomorrow", Branchid = branchId } }
            }).Result;
            Assert.Equal("1 Notification sent successfully", app.responseMessage);

            // Only the student who holds a position and a device is notified.
            var winners = greeting.SendQuizResultNotification(new SendGreetingNotificationBO { Action = "winners", ExamId = examId, Title = "Quiz", Message = "Results out" });
            Assert.Equal(new[] { "1", "1 Notification Sent Successfully" }, new[] { winners.responseCode, winners.responseMessage });
            // An exam id 100000 past the real one has no results, giving "0".
            Assert.Equal("0", greeting.SendQuizResultNotification(new SendGreetingNotificationBO { Action = "winners", ExamId = examId + 100000 }).responseCode);
            Assert.Equal("1", greeting.SendQuizNotificationToStudents(new SendGreetingNotificationBO { Action = "all", Title = "Quiz", Message = "New quiz" }).responseCode);
            // The exam id in the title makes it unique, so the log count below finds only this
            // run's row.
            Assert.Equal("1", greeting.SendAutoQuizNotificationToStudents(new SendGreetingNotificationBO { Action = "all", Title = "Auto quiz " + examId, Message = "New quiz" }).Result.responseCode);
            Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM quiz.AutomaticNotificationLog WHERE Title = @0 AND RecordCount > 0", "Auto quiz " + examId)));
        }

        [Fact]
        public void SmsSenderIdIsTheBranchCredential()
        {
            var missing = SmsSender._getInstance.GetSmsSender(new SmsSenderBO { BranchId = branchId });
            SmsCredential(branchId);
            var found = SmsSender._getInstance.GetSmsSender(new SmsSenderBO { BranchId = branchId });

            Assert.Equal(new[] { "0", "" }, new[] { missing.responseCode, missing.responseObject[0].SenderId });
            Assert.Equal(new[] { "1", "SCHOOL" }, new[] { found.responseCode, found.responseObject[0].SenderId });
        }

        [Fact]
        public void BusAtATerminalNotifiesItsStudentsOnceADay()
        {
            LoginWithDevice("StudentId", studentId, "bus-" + studentId);
            // Transport, route and shift rows feed the relation row whose id, roundId, identifies
            // one bus round.
            int transportId = Insert("INSERT INTO transport.TransportMaster (BranchId, TransportName) VALUES (@0, 'Bus 1')", branchId);
            int routeId = Insert("INSERT INTO transport.RouteMaster (BranchId, RouteName) VALUES (@0, 'North')", branchId);
            int shiftId = Insert("INSERT INTO transport.ShiftMaster (BranchId, ShiftName) VALUES (@0, 'Morning')", branchId);
            int roundId = Insert("INSERT INTO transport.TransportRouteShiftRelation (BranchId, TransportId, RouteId, ShiftId) VALUES (@0, @1, @2, @3)", branchId, transportId, routeId, shiftId);
            // Terminals store coordinates as strings, latitude in Latitude and longitude in
            // LongLatitude.
            int near = Insert("INSERT INTO transport.TerminalMaster (BranchId, TerminalName, Latitude, LongLatitude) VALUES (@0, 'Clock Tower', '28.6139', '77.2090')", branchId);
            int far = Insert("INSERT INTO transport.TerminalMaster (BranchId, TerminalName, Latitude, LongLatitude) VALUES (@0, 'Lake Gate', '28.7000', '77.3000')", branchId);
            int other = NewStudent("Far Rider", "NULL");
            // The fixture student boards at the near terminal and the other student at the far
            // one, both on the same round.
            Insert("INSERT INTO transport.TransportShiftRouteStudentRelation (BranchId, TransportShiftRouteRelationId, StudentId, TerminalId) VALUES (@0, @1, @2, @3), (@0, @1, @4, @5)",
                   branchId, roundId, studentId, near, other, far);
            var transport = TransportSMS._getInstance;

            // Worked trace: this position is 0.0002 in latitude and 0.0001 in longitude from the
            // near terminal, a few tens of metres, but about 0.086 and 0.091 from the far one, so
            // only the near terminal's student is notified and RecordCount is 1.
            var reached = transport.GetRecordForTransportSMS(roundId, "28.6141", "77.2091");
            Assert.Equal(new object[] { "1", 1 }, new object[] { reached.responseCode, reached.RecordCount });
            // The log row takes the terminal name as its title and records the terminal id.
            Assert.Equal(new object[] { "Clock Tower", "1", near }, new object[] {
                Scalar("SELECT Title FROM dbo.TransportNotificationLog WHERE StudentId = @0", studentId),
                Scalar("SELECT CAST(SentNotification AS CHAR) FROM dbo.TransportNotificationLog WHERE StudentId = @0", studentId),
                Scalar("SELECT TerminalId FROM dbo.TransportNotificationLog WHERE StudentId = @0", studentId) });

            // The same position again on the same day notifies nobody.
            Assert.Equal(0, transport.GetRecordForTransportSMS(roundId, "28.6141", "77.2091").RecordCount);
            // At 28.65, 77.25 the bus is about 0.036 and 0.041 from the near terminal and 0.05 and
            // 0.05 from the far one; the test expects neither to count as reached, so the code is
            // "0".
            Assert.Equal("0", transport.GetRecordForTransportSMS(roundId, "28.6500", "77.2500").responseCode);
        }

        [Fact]
        public void SchoolAppAndVisitorNotificationsGoToRegisteredDevicesOnly()
        {
            int parentId = Insert("INSERT INTO dbo.ParentMaster (BranchId, FatherName) VALUES (@0, 'Visitor Parent')", branchId);
            LoginWithDevice("StaffId", staffId, "pro-" + staffId);
            LoginWithDevice("ParentId", parentId, "visit-" + parentId);
            // A staff member with no login or device.
            int noDevice = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName) VALUES (@0, 'No Device')", branchId);
            var common = new CommonSMSFunction();

            var staff = new DataTable();
            // The input tables use string columns, and each row starts as unsent with "Not Sent".
            foreach (string column in new[] { "StaffId", "Title", "Message", "SentNotification", "NotificationResponse" }) staff.Columns.Add(column);
            staff.Rows.Add(staffId, "Pro", "Hello", "0", "Not Sent");
            staff.Rows.Add(noDevice, "Pro", "Hello", "0", "Not Sent");
            var parents = new DataTable();
            foreach (string column in new[] { "ParentId", "Title", "Message", "SentNotification", "NotificationResponse" }) parents.Columns.Add(column);
            parents.Rows.Add(parentId, "Visitor", "At the gate", "0", "Not Sent");

            // The result keeps only the row of the staff member who has a device.
            Assert.Equal(new[] { staffId.ToString() }, common.SendStaffNotificationOnSchoolAppPro(staff, "School App", "app", branchId, "Home").Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["StaffId"]));
            Assert.Equal(1, common.SendVisitorNotification(parents, "Parents App", "app", branchId, "Visitor").Tables[0].Rows.Count);

            var toStaff = new DataTable();
            // These rows start with empty SentNotification and NotificationResponse values.
            foreach (string column in new[] { "StudentId", "Title", "SentMessageTemplate", "SentNotification", "NotificationResponse" }) toStaff.Columns.Add(column);
            toStaff.Rows.Add(staffId, "Meeting", "Staff meeting", "", "");
            toStaff.Rows.Add(noDevice, "Meeting", "Staff meeting", "", "");
            // The copy is taken before the first call, so the "both" run starts from unmarked rows
            // even if the first call writes into toStaff.
            var toStaffBoth = toStaff.Copy();
            var marked = common.SendStaffSMSAndNotification(toStaff, "primary", "Mannual_Notification", "app", branchId, "Mannual_Notification", "Staff").Tables[0];
            // The device holder's row is marked 1:success and the other row keeps its empty
            // values.
            Assert.Equal(new[] { "1:success", ":" }, marked.Rows.Cast<DataRow>().Select(r => r["SentNotification"] + ":" + r["NotificationResponse"]));
            // With "both" the notification marking is the same; SMS results are not checked here.
            var both = common.SendStaffSMSAndNotification(toStaffBoth, "primary", "Mannual_Notification", "both", branchId, "Mannual_Notification", "Staff").Tables[0];
            Assert.Equal(new[] { "1:success", ":" }, both.Rows.Cast<DataRow>().Select(r => r["SentNotification"] + ":" + r["NotificationResponse"]));
        }
    }
}
