/*
 * Tests the staff APIs against rows seeded per test: staff records and logins, period and subject
 * assignment, attendance entry and reports, appraisal and confidential reports, biometric timing
 * and hostel attendance. The constructor inserts a branch, staff category, designation, class,
 * section, subject and one staff member. NewStaff adds further staff rows directly, and NewStaffBo
 * builds the request body for the save APIs. Each test seeds rows, calls an API singleton, and
 * checks response codes, messages and the rows read back. API dates are dd-MM-yyyy strings, while
 * direct SQL inserts use yyyy-MM-dd.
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
using HostelBo = BusinessLayer.VALRIVEX.BO.HostelStaff;
using HostelApi = BusinessLayer.VALRIVEX.API.HostelStaff;

namespace BusinessLayer.Tests
{
    // The tests of the parts that share the Staff singleton (a list field it resets on every call)
    // run one after another.
    [Collection("Staff API")]
    public class VALRIVEXStaff1Tests : HostContext
    {
        /// <summary>
        /// Ids of the seeded rows; staffId is the staff member that most tests work with.
        /// </summary>
        private readonly int branchId, categoryId, designationId, classId, sectionId, subjectId, staffId;
        /// <summary>
        /// dd-MM-yyyy, matching the date strings the API takes and returns.
        /// </summary>
        private static readonly string Today = DateTime.Today.ToString("dd-MM-yyyy");

        public VALRIVEXStaff1Tests()
        {
            // The inserts follow their dependencies: the designation needs the branch and
            // category, the class needs the branch, and the section needs the class.
            branchId = Insert("INSERT INTO dbo.BranchMaster (BranchName) VALUES ('Staff branch')");
            categoryId = Insert("INSERT INTO dbo.StaffCategoryMaster (StaffCategory) VALUES ('Teaching')");
            designationId = Insert("INSERT INTO dbo.DesignationMaster (BranchId, StaffCategoryId, DesignationName) VALUES (@0, @1, 'PGT')", branchId, categoryId);
            classId = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'IX')", branchId);
            sectionId = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'A')", classId);
            subjectId = Insert("INSERT INTO dbo.SubjectMaster (BranchId, SubjectName) VALUES (@0, 'Physics')", branchId);
            // Created through NewStaff, so the default staff member has the same category,
            // designation, mobile, joining date and type as any staff a test adds.
            staffId = NewStaff("Ravi Kumar");
        }

        /// <summary>
        /// Inserts a staff row directly with a fixed mobile, joining date and type, and returns the
        /// new id. The code may be null; tests pass one to set up a clash with a later save or
        /// import.
        /// </summary>
        private int NewStaff(string name, string code = null) =>
            Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName, StaffCode, StaffCategoryId, DesignationId, MobileNo1, JoiningDate, StaffType) " +
                   "VALUES (@0, @1, @2, @3, @4, '9000000000', '2020-07-01', 'Teaching')", branchId, name, code, categoryId, designationId);

        /// <summary>
        /// Builds the body for SaveUpdateStaff. The single BranchMasterList entry ties the staff to
        /// the seeded branch, and LoginTypeList is empty; the greeting-app test fills it to get a
        /// login.
        /// </summary>
        private StaffBo NewStaffBo(string name, string code) => new StaffBo
        {
            StaffName = name, StaffCode = code, MobileNo1 = "9111111111", JoiningDate = "01-04-2024", DOB = "05-06-1990",
            StaffCategoryId = categoryId, DesignationId = designationId, StaffType = "Teaching",
            BranchMasterList = new List<BranchMaster> { new BranchMaster { BranchId = branchId } },
            LoginTypeList = new List<LoginType>()
        };

        /// <summary>
        /// Inserts one attendance row with the named column set to 1. The column name is spliced
        /// into the SQL text, so a name that needs quoting must be passed already quoted, as the
        /// backticked Leave column is.
        /// </summary>
        private void MarkStaff(int id, string date, string column) =>
            Insert("INSERT INTO dbo.StaffAttendance (BranchId, StaffId, AttendanceDate, " + column + ") VALUES (@0, @1, @2, 1)", branchId, id, date);

        // Staff.cs
        [Fact]
        public void SavedStaffIsListedAndDeletedStaffIsNot()
        {
            // No StaffId is set, so the save inserts, and the response object carries the new id.
            var saved = StaffApi._getInstance.SaveUpdateStaff(NewStaffBo("Anita Rao", "T01"));
            Assert.Equal("1", saved.responseCode);
            int id = saved.responseObject.Single().StaffId;

            StaffBo listed = StaffApi._getInstance.GetDeleteStaffList(new StaffBo { Action = "GET", BranchId = branchId, StaffId = id }).responseObject.Single();
            Assert.Equal("Anita Rao", listed.StaffName);
            // A joining date sent as dd-MM-yyyy comes back in the same form.
            Assert.Equal("01-04-2024", listed.JoiningDate);
            Assert.Equal("PGT", listed.DesignationName);
            // BranchNames reflects the one branch in BranchMasterList.
            Assert.Equal("Staff branch", listed.BranchNames);

            Assert.Equal("1", StaffApi._getInstance.GetDeleteStaffList(new StaffBo { Action = "DELETE", BranchId = branchId, StaffId = id }).responseCode);
            // IsActive1 "1" asks for active staff only, and the deleted staff member is not among
            // them.
            var active = StaffApi._getInstance.GetDeleteStaffList(new StaffBo { Action = "GET", BranchId = branchId, IsActive1 = "1" });
            Assert.DoesNotContain(active.responseObject, s => s.StaffId == id);
        }

        [Fact]
        public void StaffSaveRefusesAnEmptyNameAndATakenCodeAndUpdatesInPlace()
        {
            NewStaff("Old Hand", "T02");
            // An empty name is refused with "0".
            Assert.Equal("0", StaffApi._getInstance.SaveUpdateStaff(NewStaffBo("", "T03")).responseCode);
            Assert.Equal("Staff code already exists", StaffApi._getInstance.SaveUpdateStaff(NewStaffBo("New Hand", "T02")).responseMessage);

            // With StaffId set, the save updates the constructor's staff member. The code T09 is
            // free, so there is no clash.
            var update = NewStaffBo("Ravi K. Kumar", "T09");
            update.StaffId = staffId;
            Assert.Equal("1", StaffApi._getInstance.SaveUpdateStaff(update).responseCode);
            Assert.Equal("Ravi K. Kumar", StaffApi._getInstance.GetDeleteStaffList(new StaffBo { Action = "GET", BranchId = branchId, StaffId = staffId }).responseObject.Single().StaffName);
        }

        /// <summary>
        /// A save for the greeting app with one login type creates an app access row. Its user name
        /// is the school code followed by the staff code, "SC" + "G01" = "SCG01". Deleting the
        /// account needs the matching password.
        /// </summary>
        [Fact]
        public void GreetingAppStaffGetsALoginThatItsPasswordDeletes()
        {
            // The access type's id is passed to the login as a string.
            int typeId = Insert("INSERT INTO dbo.AppAccessTypeMaster (UserType) VALUES ('Teacher')");
            var bo = NewStaffBo("Greeting User", "G01");
            bo.Password = "secret";
            bo.LoginTypeList = new List<LoginType> { new LoginType { BrId = branchId, AppAccessType = typeId.ToString(), StaffCode = "G01", SchoolCode = "SC" } };
            StaffBo saved = StaffApi._getInstance.SaveUpdateStaffForGreetingApp(bo).responseObject.Single();
            Assert.True(saved.AppAccessID > 0);

            StaffBo login = StaffApi._getInstance.GetStaffAppAccessType(new StaffBo { StaffId = saved.StaffId }).responseObject.Single();
            Assert.Equal("SCG01", login.UserName);
            Assert.Equal("Teacher", login.AppAccessName);

            // A wrong password is refused with a message, and the login is kept, as the next
            // delete still succeeds.
            Assert.Equal("Wrong password", StaffApi._getInstance.DeleteStaffForGreetingApp(new StaffBo { Action = "delete_account", StaffId = saved.StaffId, Password = "guess" }).responseMessage);
            Assert.Equal("1", StaffApi._getInstance.DeleteStaffForGreetingApp(new StaffBo { Action = "delete_account", StaffId = saved.StaffId, Password = "secret" }).responseCode);
            // After deletion the access listing is empty.
            Assert.Empty(StaffApi._getInstance.GetStaffAppAccessType(new StaffBo { StaffId = saved.StaffId }).responseObject);
        }

        // Staff.PeriodAssignment.cs
        [Fact]
        public void AssignedPeriodIsListedForTheStaffAndTheClass()
        {
            // The period row supplies the from and to times that the staff listing joins as "08:00
            // - 08:40".
            int periodId = Insert("INSERT INTO dbo.PeriodMaster (BranchId, PeriodName, FromTime, ToTime) VALUES (@0, 'I', '08:00', '08:40')", branchId);
            int classSubjectId = Insert("INSERT INTO dbo.ClassSubjectMaster (ClassId, SubjectId) VALUES (@0, @1)", classId, subjectId);
            // Once the class-subject link exists, the seeded subject is offered for this staff
            // member and class.
            Assert.Equal("Physics", StaffApi._getInstance.GetSubjectForAssignPeriod(new StaffBo { StaffId = staffId, ClassId = classId, BranchId = branchId }).responseObject.Single().SubjectName);

            // One period on one section for day codes 1 and 3, which the listing below names as
            // Monday and Wednesday.
            var assign = new StaffBo
            {
                StaffId = staffId,
                AssignPeriodStaffList = new List<AssignPeriodStaff> { new AssignPeriodStaff { PeriodId = periodId, ClassSubjectId = classSubjectId, ClassSectionId = sectionId, PeriodName = "I" } },
                DayIdList = new List<StaffPeriodDayIdList> { new StaffPeriodDayIdList { DayCode = 1 }, new StaffPeriodDayIdList { DayCode = 3 } }
            };
            Assert.Equal("1", StaffApi._getInstance.AssignPeriodToStaff(assign).responseCode);

            StaffBo period = StaffApi._getInstance.GetStaffwisePeriodList(new StaffBo { StaffId = staffId }).responseObject.Single();
            Assert.Equal("IX", period.ClassName);
            Assert.Equal("08:00 - 08:40", period.StaffPeriodTime);
            StaffBo forAssign = StaffApi._getInstance.GetPeriodListForAssign(new StaffBo { StaffId = staffId }).responseObject.Single();
            Assert.Equal(new[] { "Monday", "Wednesday" }, forAssign.DayIdList.Select(d => d.DayName));
            Assert.Equal("Ravi Kumar", StaffApi._getInstance.GetClasswisePeriodList(new StaffBo { BranchId = branchId, ClassId = classId }).responseObject.Single().StaffName);

            // Reuses the same body for a new staff member. The same period, section and days are
            // refused with "0" and a message that ends with the period name.
            assign.StaffId = NewStaff("Second Teacher");
            var clash = StaffApi._getInstance.AssignPeriodToStaff(assign);
            Assert.Equal("0", clash.responseCode);
            Assert.EndsWith("in I", clash.responseMessage);
        }

        [Fact]
        public void ClassSubjectIsAssignedOnceAndUnassigned()
        {
            // ClassSubjectAssignIdList is a comma-separated list, here holding one id.
            var assign = new StaffBo { Action = "ASSIGN", StaffId = staffId, ClassId = classId, ClassSubjectAssignIdList = subjectId.ToString() };
            StaffApi._getInstance.AssignUnAsignClassSubjectToStaff(assign);
            // Assigning twice still leaves one row, which is why Single below succeeds.
            StaffApi._getInstance.AssignUnAsignClassSubjectToStaff(assign);
            StaffBo listed = StaffApi._getInstance.GetStaffwiseClassSubjectList(new StaffBo { Action = "GET", StaffId = staffId, BranchId = branchId }).responseObject.Single();
            Assert.Equal("Physics", listed.ClassSubjectName);

            // Unassigns by the assignment id taken from the listing.
            StaffApi._getInstance.AssignUnAsignClassSubjectToStaff(new StaffBo { Action = "UNASSIGN", StaffClassSubjectAssignmentId = listed.StaffClassSubjectAssignmentId });
            Assert.Empty(StaffApi._getInstance.GetStaffwiseClassSubjectList(new StaffBo { Action = "GET", StaffId = staffId, BranchId = branchId }).responseObject);
        }

        // Staff.AttendanceReports.cs
        [Fact]
        public void AttendanceReportsCountTheMarkedDays()
        {
            // On the first day the default staff member is present and the other absent; on the
            // second day the default staff member is on leave.
            int other = NewStaff("Meena Das");
            MarkStaff(staffId, "2024-05-02", "Present");
            MarkStaff(other, "2024-05-02", "Absent");
            MarkStaff(staffId, "2024-05-03", "`Leave`");

            // FromDate and ToDate are given as dd-MM-yyyy and span the whole month.
            var totals = StaffApi._getInstance.GetStaffAttendanceTotalCountreport(new StaffBo { BranchId = branchId, FromDate = "01-05-2024", ToDate = "31-05-2024" });
            StaffAttendanceRecord first = totals.responseObject.Single().StaffAttendanceList.First();
            // There is one entry per marked day, in date order, with dates returned as dd-MM-yyyy.
            Assert.Equal(new[] { "02-05-2024", "03-05-2024" }, totals.responseObject.Single().StaffAttendanceList.Select(d => d.UploadDate));
            // On the first day both staff are counted, and one of them is absent.
            Assert.Equal(2, first.TotalStaff);
            Assert.Equal(1, first.Absent);

            // Only staff marked Absent on the given day are listed.
            var absent = StaffApi._getInstance.GetStaffAttendanceByAttendanceStatus(new StaffBo { BranchId = branchId, FromDate = "02-05-2024", Action = "Absent" });
            Assert.Equal("Meena Das", absent.responseObject.Single().StaffAttendanceList.Single().StaffName);

            // This call filters on the lowercase staffId property. Its Present values are 1 on the
            // first day and 0 on the leave day.
            var sheet = StaffApi._getInstance.GetAttendanceListbyStaffIdandBetweendate(new StaffBo { BranchId = branchId, staffId = staffId, FromDate = "01-05-2024", ToDate = "31-05-2024" });
            Assert.Equal(new[] { 1, 0 }, sheet.responseObject.Single().StaffAttendanceList.Select(d => d.Present));
        }

        [Fact]
        public void ResetPasswordChangesTheLoginAndAnUnknownLoginIsRefused()
        {
            // The login is inserted directly with a known old password.
            int loginId = Insert("INSERT INTO dbo.StaffAppAccess (StaffMasterId, BrId, UserName, Password) VALUES (@0, @1, 'ravi', 'old')", staffId, branchId);
            Assert.Equal("1", StaffApi._getInstance.Resetpassword(new StaffBo { AppAccessID = loginId, Password = "new" }).responseCode);
            // Scalar reads the stored password to show that the reset changed it.
            Assert.Equal("new", Scalar("SELECT Password FROM dbo.StaffAppAccess WHERE AppAccessID = @0", loginId));
            // The access listing is expected not to return the password.
            Assert.Null(StaffApi._getInstance.GetStaffAppAccessType(new StaffBo { StaffId = staffId }).responseObject.Single().Password);
            // An unknown id of -1 is refused with "0".
            Assert.Equal("0", StaffApi._getInstance.Resetpassword(new StaffBo { AppAccessID = -1, Password = "x" }).responseCode);
        }

        // Staff.AttendanceEntry.cs
        [Fact]
        public void SavedAttendanceIsListedForTodayAndTotalled()
        {
            // One present row for the default staff member; the get call below reads today's
            // register.
            var save = new StaffBo
            {
                Action = "save", BranchId = branchId, CreatedBy = 1,
                StaffAttendanceList = new List<StaffAttendanceRecord> { new StaffAttendanceRecord { StaffId = staffId, Present = 1 } }
            };
            Assert.Equal("1", StaffApi._getInstance.SaveUpdateStaffAttendance(save).responseCode);
            // Action "get" with an empty list reads the register back.
            StaffAttendanceRecord today = StaffApi._getInstance.SaveUpdateStaffAttendance(new StaffBo { Action = "get", BranchId = branchId, StaffAttendanceList = new List<StaffAttendanceRecord>() })
                .responseObject.Single().StaffAttendanceList.Single();
            Assert.Equal(1, today.Present);
            // Pending is 0 once the staff member's attendance is marked.
            Assert.Equal(0, today.Pending);

            StaffAttendanceRecord total = StaffApi._getInstance.GetStaffWiseTotalCount(new StaffBo { BranchId = branchId, FromDate = Today, ToDate = Today }).responseObject.Single().StaffAttendanceList.Single();
            // Totalday comes back as a string. The range is today only, so one day is counted.
            Assert.Equal("1", total.Totalday);
            Assert.Equal(1, total.Present);
        }

        [Fact]
        public void QRCodeAttendanceNeedsTodaysCode()
        {
            // The code is valid only for the current database date through CURDATE, so the API is
            // expected to accept it only today.
            Insert("INSERT INTO dbo.StaffAttendanceQRCode (BranchId, QRCode, ValidDate) VALUES (@0, 'QR-1', CURDATE())", branchId);
            var bo = new StaffBo { Action = "save", BranchId = branchId, QRCode = "QR-0", StaffAttendanceList = new List<StaffAttendanceRecord> { new StaffAttendanceRecord { StaffId = staffId, Present = 1 } } };
            // A code that does not match is refused with a message and no row.
            Assert.Equal("Invalid QR code", StaffApi._getInstance.SaveUpdateStaffAttendanceByQRCode(bo).responseMessage);
            bo.QRCode = "QR-1";
            // The right code saves the row and returns it with Present 1.
            Assert.Equal(1, StaffApi._getInstance.SaveUpdateStaffAttendanceByQRCode(bo).responseObject.Single().StaffAttendanceList.Single().Present);
        }

        // Staff.AttendanceCountsImportAndLogins.cs
        [Fact]
        public void ImportedStaffGetLoginsAndLeaveTheWithoutLoginList()
        {
            // Takes I01, so the second import row clashes.
            NewStaff("Taken", "I01");
            var imported = StaffApi._getInstance.ImportStaffExcel(new StaffBo
            {
                BranchId = branchId,
                ImportStaffExcell = new List<ImportStaffExcell>
                {
                    new ImportStaffExcell { StaffCode = "I02", StaffName = "Imran Ali", JoiningDate = "10-01-2023", Designation = "PGT" },
                    new ImportStaffExcell { StaffCode = "I01", StaffName = "Duplicate" }
                }
            });
            // There is one message per import row, in row order: the new code imports and the
            // taken one is reported.
            Assert.Equal(new[] { "Imported", "Staff code already exists" }, imported.responseObject.Single().ImportStaffExcell.Select(s => s.Message));

            // The imported staff member has no login yet, and its designation was resolved from
            // the name PGT.
            StaffBo without = StaffApi._getInstance.GetStaffWithOutLogin(new StaffBo { BranchId = branchId }).responseObject.Single(s => s.StaffCode == "I02");
            Assert.Equal("PGT", without.DesignationName);
            // The login is built from the staff code and school code; the user name below is "SC"
            // + "I02".
            StaffApi._getInstance.CreateStaffLogin(new StaffBo
            {
                StaffLoginList = new List<StaffCreateLoginList> { new StaffCreateLoginList { StaffId = without.StaffId, StaffCode = "I02", SchoolCode = "SC", AppAccessType = "1" } }
            });
            Assert.DoesNotContain(StaffApi._getInstance.GetStaffWithOutLogin(new StaffBo { BranchId = branchId }).responseObject, s => s.StaffId == without.StaffId);
            // Single shows that this login is the only one listed for the branch and school code.
            Assert.Equal("SCI02", StaffApi._getInstance.GetStaffLoginDetailList(new StaffBo { BranchId = branchId, SchoolCode = "SC" }).responseObject.Single().UserName);
        }

        // Staff.TeacherProfileAndAppointmentLetters.cs
        [Fact]
        public void AssignedSectionAndAppointmentLetterAreListed()
        {
            StaffApi._getInstance.SaveStaffSectionAssignList(new StaffBo
            {
                StaffId = staffId,
                StaffSectionList = new List<StaffSectionAssignList> { new StaffSectionAssignList { StaffId = staffId, ClassId = classId, SectionId = sectionId } }
            });
            StaffBo section = StaffApi._getInstance.GetSataffSectionAssignList(new StaffBo { StaffId = staffId, BranchId = branchId }).responseObject.Single();
            // The saved section assignment is listed as active.
            Assert.Equal(1, section.IsActive);

            // A salary of 25500 should be written out in words when the letter is read.
            StaffApi._getInstance.SaveUpdateGetAppointmentLtr(new StaffBo { Action = "save", StaffId = staffId, StaffName = "Ravi Kumar", BranchId = branchId, Salary = 25500, CurrentDate = "01-06-2024", FromDate = "01-07-2024", ToDate = "30-06-2025", ReportDate = "01-07-2024" });
            StaffBo letter = StaffApi._getInstance.SaveUpdateGetAppointmentLtr(new StaffBo { Action = "get", BranchId = branchId }).responseObject.Single();
            Assert.Equal("Twenty Five Thousand Five Hundred", letter.SalaryWord);
            // FromDate is returned as DisplayFromDate in the same dd-MM-yyyy form.
            Assert.Equal("01-07-2024", letter.DisplayFromDate);
        }

        // Staff.TaxDeductionAndStaffLists.cs
        [Fact]
        public void SavedTdsDeclarationIsReadWithTheBranch()
        {
            // C80 and Radiobtn are stored and read back unchanged, and the branch name is joined
            // in on read.
            var save = new StaffBo { StaffId = staffId, BranchId = branchId, StaffName = "Ravi Kumar", Designation = "PGT", C80 = "150000", DateOfJoining = "01-07-2020", Date = "01-04-2024", Radiobtn = 2 };
            Assert.Equal("1", StaffApi._getInstance.SaveStaffTDSDetails(save).responseCode);
            StaffBo read = StaffApi._getInstance.GetStaffDetailWithBranchDetail(new StaffBo { StaffId = staffId, BranchId = branchId }).responseObject.Single();
            Assert.Equal("150000", read.C80);
            Assert.Equal("Staff branch", read.BranchName);
            Assert.Equal(2, read.Radiobtn);

            // An unknown staff id of -1 makes the same save return "0".
            save.StaffId = -1;
            Assert.Equal("0", StaffApi._getInstance.SaveStaffTDSDetails(save).responseCode);
        }

        [Fact]
        public void StaffOfATypeAndCategoryAreListedWithTheirFathersName()
        {
            Insert("UPDATE dbo.StaffMaster SET FatherName = 'Mohan Kumar' WHERE StaffMasterId = @0", staffId);
            // A Transport staff member in the same branch is left out by the StaffType filter,
            // which is why Single below succeeds.
            Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName, StaffType) VALUES (@0, 'Driver', 'Transport')", branchId);
            StaffBo listed = StaffApi._getInstance.GetStaffByBranchSessionStaffTypeandCategory(new StaffBo { BranchId = branchId, StaffType = "Teaching", StaffCategoryId = categoryId, IsActive = 1 }).responseObject.Single();
            Assert.Equal("Ravi Kumar", listed.StaffName);
            Assert.Equal("Mohan Kumar", listed.FatherName);
        }

        // ACRReport.cs
        [Fact]
        public void SavedConfidentialReportIsReadBackAndCountsAsSubmitted()
        {
            // A staff member without a report, expected in the NOTSUBMITTED list.
            int other = NewStaff("Not Submitted");
            // Sections that are not filled in are sent as empty lists, while sections 6 and 33 and
            // one teaching row are filled in.
            var save = new ACRReportBO
            {
                Action = "SAVE", StaffId = staffId, Branchid = branchId, Session = "2023-24", noticerecieved = "No",
                annualConfidentialReport = new List<AnnualConfidentialReport> { new AnnualConfidentialReport { _6 = "Good", _33 = "Fit" } },
                annualConfidentialReport13 = new List<AnnualConfidentialReport13> { new AnnualConfidentialReport13 { Class = "IX", Subject = "Physics", Periods_Per_Week = "6" } },
                annualConfidentialReport22 = new List<AnnualConfidentialReport22>(),
                ACRQuestion_14_a = new List<ACRQuestion_14_a>()
            };
            Assert.Equal("1", ACRReport._getInstance.SaveUpdateGetAnnualConfidentialReport(save).responseCode);

            // The report is read through a list of staff ids, and the nested sections come back
            // filled in.
            ACRReportBO read = ACRReport._getInstance.GetAnnualConfidentialStaffReport(new ACRReportBO { Branchid = branchId, StaffIdList = new List<StaffIdList> { new StaffIdList { StaffId = staffId } } }).responseObject.Single();
            Assert.Equal("Good", read.annualConfidentialReport.Single()._6);
            Assert.Equal("Physics", read.annualConfidentialReport13.Single().Subject);

            // The session string picks which year's reports count as submitted.
            var submitted = ACRReport._getInstance.GetStaffRecordWithACRSubmitted(new ACRReportBO { Action = "SUBMITTED", Branchid = branchId, SessionNew = "2023-24", EmployeeStatus = 1 });
            Assert.Equal(new[] { staffId }, submitted.responseObject.Single().StaffACRSubmittedorNotSubmitRecord.Select(s => s.StaffId));
            var pending = ACRReport._getInstance.GetStaffRecordWithACRSubmitted(new ACRReportBO { Action = "NOTSUBMITTED", Branchid = branchId, SessionNew = "2023-24", EmployeeStatus = 1 });
            Assert.Equal(new[] { other }, pending.responseObject.Single().StaffACRSubmittedorNotSubmitRecord.Select(s => s.StaffId));

            // Reuses the body with GET for the staff member who has no report, which gives the
            // not-exists message.
            save.Action = "GET";
            save.StaffId = other;
            Assert.Equal("record not exist in database", ACRReport._getInstance.SaveUpdateGetAnnualConfidentialReport(save).responseMessage);
        }

        // AppraisalForm.cs
        [Fact]
        public void AppraisalIsSavedOnceAMonthAndUpdated()
        {
            // One appraisal per staff member and month: the second identical SAVE returns "0".
            var form = new AppraisalFormBO { Action = "SAVE", BranchId = branchId, StaffId = staffId, FromMonth = "April", Punctuality = "Good" };
            Assert.Equal("1", AppraisalForm._getInstance.AddUpdateGetAppraisalForm(form).responseCode);
            Assert.Equal("0", AppraisalForm._getInstance.AddUpdateGetAppraisalForm(form).responseCode);

            // UPDATE changes the existing April row instead of adding one.
            form.Action = "UPDATE";
            form.Punctuality = "Excellent";
            AppraisalForm._getInstance.AddUpdateGetAppraisalForm(form);
            var read = AppraisalForm._getInstance.GetAppraisalForm(new AppraisalFormBO { BranchId = branchId, FromMonth = "April", StaffIdListForAppraisal = new List<StaffIdList> { new StaffIdList { StaffId = staffId } } });
            Assert.Equal("Excellent", read.responseObject.Single().Punctuality);
            Assert.Equal("Ravi Kumar", read.responseObject.Single().StaffName);

            // ACRReport also reports appraisal submissions, filtered by month instead of session.
            var submitted = ACRReport._getInstance.GetStaffRecordWithAppraisalSubmitted(new ACRReportBO { Action = "SUBMITTED", Branchid = branchId, FromMonth = "April", EmployeeStatus = 1 });
            Assert.Equal(staffId, submitted.responseObject.Single().StaffACRSubmittedorNotSubmitRecord.Single().StaffId);
        }

        // BioMetricAttendance.cs
        [Fact]
        public void InTimeAfterTheSeasonsGraceIsLate()
        {
            // The season spans a wide range of years, so today falls inside it. School starts at
            // 08:00 and ends at 14:00, with 10 minutes of grace for arriving.
            var season = new BioMetricAttendanceBO
            {
                BranchId = branchId,
                SeasonMaster = new List<SeasonMaster> { new SeasonMaster { StaffcategoryId = categoryId, SeasonName = "Summer", StartDate = "01-01-2000", EndDate = "31-12-2099", SchoolInTime = "08:00", SchoolOutTime = "14:00", LateIntime = 10 } }
            };
            Assert.Equal("1", BioMetricAttendance._getInstance.SaveUpdateGetSeasonMaster(season).responseCode);
            // The same season saved again is refused with "0".
            Assert.Equal("0", BioMetricAttendance._getInstance.SaveUpdateGetSeasonMaster(season).responseCode);

            // An in-time of 08:25 is past 08:00 + 10 = 08:10, so it is late, and an out-time of
            // 14:00 equals the school out time, so it is on time.
            var mark = new BioMetricAttendanceBO
            {
                BranchId = branchId,
                AttendanceItemList = new List<AttendanceItemList> { new AttendanceItemList { StaffId = staffId, Present = "1", AttendanceDate = Today, InTime = "08:25", OutTime = "14:00" } }
            };
            Assert.Equal("1", BioMetricAttendance._getInstance.SaveUpdateStaffBioMetricInOutAttendance(mark).responseCode);
            StaffInOutAttendanceRecord row = BioMetricAttendance._getInstance.GetStaffInOutAttendanceList(new BioMetricAttendanceBO { BranchId = branchId, AttendanceDate = Today })
                .responseObject.Single().StaffInOutAttendanceRecord.Single();
            Assert.Equal("Late", row.InTimeStatus);
            // The difference is measured from 08:00, not from the end of the grace period: 08:25 -
            // 08:00 = 25 minutes.
            Assert.Equal("25", row.InTimeDiff);
            Assert.Equal("On Time", row.OutTimeStatus);
        }

        // HostelStaff.cs
        [Fact]
        public void HostelAttendanceIsKeptApartFromTheSchoolRegister()
        {
            // Hostel attendance is saved through its own API for the same staff member and day.
            var save = new HostelBo
            {
                Action = "save", BranchId = branchId, CreatedBy = 1,
                HostelStaffAttendanceList = new List<HostelStaffAttendanceRecord> { new HostelStaffAttendanceRecord { StaffId = staffId, OnDuty = 1 } }
            };
            Assert.Equal("1", HostelApi._getInstance.SaveUpdateHostelStaffAttendance(save).responseCode);
            HostelStaffAttendanceRecord hostel = HostelApi._getInstance.GetHostelStaffAttendanceList(new HostelBo { BranchId = branchId })
                .responseObject.Single().HostelStaffAttendanceList.Single();
            Assert.Equal(1, hostel.OnDuty);

            // The school register for the same branch and day still shows the staff member as
            // pending, so the hostel save did not mark school attendance.
            var school = StaffApi._getInstance.GetStaffAttendanceList(new StaffBo { BranchId = branchId });
            Assert.Equal(1, school.responseObject.Single().StaffAttendanceList.Single().Pending);
        }
    }
}
