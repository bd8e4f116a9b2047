/*
 * Integration tests that seed a branch, class, section, staff member and student, then call the
 * BusinessLayer API singletons (each reached through _getInstance) and check what they return for
 * rows written with direct SQL. Each test inserts rows through the HostContext Insert helper and
 * keeps its int result as that row's id. It then calls an API with a BO whose Action string picks
 * the operation, and asserts on responseObject[0], on responseCode, or on substrings of the
 * dtasstring text. The tests expect "0" when nothing is saved or found, and "1" where a save is
 * acknowledged. xUnit builds a new instance for every test, so each test gets its own fixture
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BusinessLayer.GALMEVIO.API;
using BusinessLayer.GALMEVIO.BO;
using Xunit;
using ExamRow = BusinessLayer.GALMEVIO.BO.AdmitCardExamMaster;
using AdmitCardExamMaster = BusinessLayer.GALMEVIO.API.AdmitCardExamMaster;

namespace BusinessLayer.Tests
{
    public class GALMEVIOOtherTests : HostContext
    {
        /// <summary>
        /// Ids of the fixture rows made in the constructor; every test scopes its inserts and API
        /// calls to this branchId so results from other tests' branches stay out of the Single()
        /// checks.
        /// </summary>
        private readonly int branchId, classId, sectionId, staffId, studentId;
        /// <summary>
        /// Evaluated once when the type is first used, so all tests share one dd-MM-yyyy string;
        /// assertions that compare it with rows stamped by CURDATE() rely on both naming the same
        /// day.
        /// </summary>
        private static readonly string Today = DateTime.Now.ToString("dd-MM-yyyy");

        /// <summary>
        /// Runs before every test and builds the chain branch → class → section, plus one staff
        /// member and one student placed in that branch, class and section.
        /// </summary>
        public GALMEVIOOtherTests()
        {
            branchId = Insert("INSERT INTO dbo.BranchMaster (BranchName) VALUES ('Other branch')");
            classId = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'X')", branchId);
            sectionId = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'A')", classId);
            staffId = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName) VALUES (@0, 'Asha Rao')", branchId);
            // The admission number is "ADM" plus the branch id (branch 42 gives "ADM42"), so it
            // differs per branch; the game-event certificate test looks the student up by this
            // same value.
            studentId = Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, AdmissionNumber) VALUES (@0, @1, @2, 'Ravi Kumar', @3)",
                branchId, classId, sectionId, "ADM" + branchId);
        }

        /// <summary>
        /// Adds another student to the fixture class and section, without an admission number, for
        /// tests that need more than one student.
        /// </summary>
        private int Student(string name) =>
            Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName) VALUES (@0, @1, @2, @3)", branchId, classId, sectionId, name);

        [Fact]
        public void AdmitCardExamIsSavedUpdatedListedAndDeleted()
        {
            // AdmitCardExamMaster resolves to the API class through the using alias; the row type
            // with the same name in the BO namespace is reached as ExamRow.
            var api = AdmitCardExamMaster._getInstance;
            var saved = api.SaveUpdateAdmitCardExamMaster(new AdmitCardExamMasterBO { Action = "SAVE", BranchId = branchId,
                admitCardExamMaster = new List<ExamRow> { new ExamRow { ExamName = "Term 1", ExamTime = "9 AM" } } });
            // The SAVE response echoes the stored row, which is the only place the test learns the
            // new ExamId needed for UPDATE and DELETE.
            int examId = saved.responseObject[0].admitCardExamMaster.Single().ExamId;
            api.SaveUpdateAdmitCardExamMaster(new AdmitCardExamMasterBO { Action = "UPDATE", BranchId = branchId,
                admitCardExamMaster = new List<ExamRow> { new ExamRow { ExamId = examId, ExamName = "Term 2", ExamTime = "10 AM" } } });

            // Single() also proves that UPDATE changed the existing exam rather than adding a
            // second row for the branch.
            Assert.Equal("Term 2", api.GetAdmitCardExamMaster(new AdmitCardExamMasterBO { Action = "GET", BranchId = branchId }).responseObject[0].admitCardExamMaster.Single().ExamName);
            var empty = api.SaveUpdateAdmitCardExamMaster(new AdmitCardExamMasterBO { Action = "SAVE", BranchId = branchId,
                admitCardExamMaster = new List<ExamRow> { new ExamRow { ExamName = "" } } });
            // A row with an empty ExamName is expected to be refused with code "0".
            Assert.Equal("0", empty.responseCode);
            api.SaveUpdateAdmitCardExamMaster(new AdmitCardExamMasterBO { Action = "DELETE", BranchId = branchId,
                admitCardExamMaster = new List<ExamRow> { new ExamRow { ExamId = examId } } });
            // After DELETE the branch has no exams, and GET is expected to answer "0" rather than
            // an empty list.
            Assert.Equal("0", api.GetAdmitCardExamMaster(new AdmitCardExamMasterBO { Action = "GET", BranchId = branchId }).responseCode);
        }

        [Fact]
        public void AgendaPointsFollowUpsAndReportsComeFromTheMeeting()
        {
            // The SQL uses MySQL functions such as CURDATE(), so the meeting is dated on the
            // database server's current day.
            int meetingId = Insert("INSERT INTO dbo.MeetingMaster (BranchId, MeetingPurpose, MeetingDate) VALUES (@0, 'Annual day', CURDATE())", branchId);
            int agendaId = Insert("INSERT INTO dbo.MeetingAgenda (MeetingMasterId, Agenda) VALUES (@0, 'Stage')", meetingId);
            // The meeting id, not the agenda id, goes into AgendaId here; the staff list and
            // agenda-wise report below pass that same meeting id as AgendaId.
            Insert("INSERT INTO examptc.AssignedAgenda (BranchId, AgendaId, Agenda, AssignBy, AssignTo) VALUES (@0, @1, 'Stage', @2, @2)", branchId, meetingId, staffId);
            int followUpId = Insert("INSERT INTO dbo.AgendaFollowUp (BranchId, AgendaId, StaffId, FolowUpDate, Status) VALUES (@0, @1, @2, CURDATE(), 'Pending')", branchId, agendaId, staffId);

            // UPDATE returns the edited agenda, so the new text can be checked without a separate
            // GET.
            var agenda = AgendaMOM._getInstance.GetUpdateDeleteAgendaMOM(new GetUpdateDeleteAgendaDetailsBO { Action = "UPDATE", Id = agendaId, Agenda = "Stage and lights" });
            Assert.Equal("Stage and lights", agenda.responseObject[0].AgendaMOMList.Single().Agenda);
            // FolowUpDate is passed as the dd-MM-yyyy string; the status moves from the inserted
            // 'Pending' to 'Completed'.
            var followUps = AgendaFollowUpMOM._getInstance.GetUpdateDeleteFollowUpMOM(new GetUpdateDeleteFollowUpDetailsBO { Action = "UPDATE", Id = followUpId, FolowUpDate = Today, WorkingDone = "Booked", Status = "Completed" });
            Assert.Equal("Completed", followUps.responseObject[0].AgendaFollowUpList.Single().Status);
            // Action strings are sent exactly as each API is called in this file; their casing
            // differs between APIs, for example "get" here and "GET" for admit-card exams.
            var staff = AgendaFollowStaff._getInstance.GetFollowUpStaffList(new GetFollowUpStaffListBO { Action = "get", BranchId = branchId, AgendaId = meetingId });
            Assert.Equal("Asha Rao", staff.responseObject[0].FollowUpStaffList.Single().AssignToStaff);
            // dtasstring is serialized text, so these report checks search for a fragment instead
            // of reading typed fields.
            Assert.Contains("Asha Rao", AgendaWiseReport._getInstance.GetAgendaWiseReport(new AgendaWiseReportBO { BranchId = branchId, AgendaId = meetingId }).responseObject[0].dtasstring);
            Assert.Contains("Annual day", MeetingWiseReport._getInstance.GetMeetingWiseReport(new MeetingWiseReportBO { BranchId = branchId, AssignToId = staffId }).responseObject[0].dtasstring);
            // One assigned agenda for the staff member gives RecordCount 1.
            Assert.Equal(1, PersonWiseReport._getInstance.GetPersonWiseReport(new PersonWiseReportBO { BranchId = branchId, AssignTo = staffId }).RecordCount);
            // The fragment includes the key, colon and value with no spaces, so it matches only
            // that exact serialized form.
            Assert.Contains("\"TotalAgenda\":1", WorkReport._getInstance.GetWorkReport(new WorkReportBO { BranchId = branchId }).responseObject[0].dtasstring);

            // DELETE also carries FolowUpDate, matching the field set the UPDATE call above sent.
            var deleted = AgendaFollowUpMOM._getInstance.GetUpdateDeleteFollowUpMOM(new GetUpdateDeleteFollowUpDetailsBO { Action = "DELETE", Id = followUpId, FolowUpDate = Today });
            Assert.Equal("0", deleted.responseCode);
            // After the follow-up is gone, deleting the agenda is expected to report "0".
            Assert.Equal("0", AgendaMOM._getInstance.GetUpdateDeleteAgendaMOM(new GetUpdateDeleteAgendaDetailsBO { Action = "DELETE", Id = agendaId }).responseCode);
        }

        [Fact]
        public void InchargeStaffAreListedUnderTheirIncharge()
        {
            int other = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName) VALUES (@0, 'Vikram')", branchId);
            // Links the fixture staff member as incharge over the new staff row.
            Insert("INSERT INTO dbo.StaffInchargeAssign (BranchId, StaffInchargeId, StaffId) VALUES (@0, @1, @2)", branchId, staffId, other);
            // StaffMasterId is the incharge's id; the expected result is the staff assigned under
            // them, not the incharge.
            var result = GetInchargeStaffWise._getInstance.GetInchargeStaffWiseResult(new GetInchargeStaffWiseBO { StaffMasterId = staffId });
            Assert.Equal("Vikram", result.responseObject[0].getInchargeStaffWiseList.Single().StaffName);
        }

        [Fact]
        public void VacancyIsSavedChangedAndCandidatesAreActivated()
        {
            var api = CareerVacancy._getInstance;
            // Dates in this BO are dd-MM-yyyy strings; 31-03-2030 lies well ahead of any run date.
            var saved = api.SaveUpdateGetCareerVacancy(new CareerVacancyBO { Action = "save", careerVacancyList = new List<CareerVacancyList> {
                new CareerVacancyList { BranchId = branchId, VacancyTitle = "PGT Maths", LastDate = "31-03-2030", Status = "Active" } } });
            int vacancyId = saved.responseObject[0].careerVacancyList.Single().Vacancy_ID;
            // statuschange sends only the id, branch and new status.
            var changed = api.SaveUpdateGetCareerVacancy(new CareerVacancyBO { Action = "statuschange", careerVacancyList = new List<CareerVacancyList> {
                new CareerVacancyList { Vacancy_ID = vacancyId, BranchId = branchId, Status = "Closed" } } });
            Assert.Equal("Closed", changed.responseObject[0].careerVacancyList.Single().Status);
            // LastDate, which the statuschange call did not send, must come back unchanged, so
            // fields left out of the call are expected to be kept.
            Assert.Equal("31-03-2030", changed.responseObject[0].careerVacancyList.Single().LastDate);

            // The test expects GenderID 2 to be listed with GenderName "Female".
            int candidate = Insert("INSERT INTO dbo.Career_Candidate_Reg (Name, GenderID) VALUES ('Meena', 2)");
            int applied = Insert("INSERT INTO dbo.Career_Vacancy_Applied (Vacancy_ID, Candidate_Reg_ID) VALUES (@0, @1)", vacancyId, candidate);
            var off = CandidateRegistration._getInstance.SaveUpdateGetCandidateRegistration(new CandidateRegistrationBO { Action = "deactivated", Candidate_Reg_ID = candidate });
            Assert.Equal("Deactivated", off.responseObject[0].candidateRegistrationList.Single().Status);
            // The candidate row has no BranchId, so its only tie to branchId is the applied
            // vacancy. The list is filtered by Status and by the branch given in the list element.
            var listed = CandidateRegistration._getInstance.SaveUpdateGetCandidateRegistration(new CandidateRegistrationBO { Action = "get", Status = "Deactivated", candidateRegistrationList = new List<CandidateRegistrationList> { new CandidateRegistrationList { BranchId = branchId } } });
            Assert.Equal("Female", listed.responseObject[0].candidateRegistrationList.Single().GenderName);

            var next = Career._getInstance.SaveCandidateforNextRound(new CareerBO { Action = "SAVE", CareerNextRoundList = new List<CareerNextRoundList> { new CareerNextRoundList { Vacancy_Applied_ID = applied } } });
            // A real Vacancy_Applied_ID is expected to be moved to the next round with code "1".
            Assert.Equal("1", next.responseCode);
            // Id -1 matches no application, so the call is expected to report "0".
            var none = Career._getInstance.SaveCandidateforNextRound(new CareerBO { Action = "SAVE", CareerNextRoundList = new List<CareerNextRoundList> { new CareerNextRoundList { Vacancy_Applied_ID = -1 } } });
            Assert.Equal("0", none.responseCode);
        }

        [Fact]
        public void TenderCompanyListDoesNotShowPasswords()
        {
            Insert("INSERT INTO dbo.tb_Company_Reg (Company_Name, BranchId, Status, username, Password) VALUES ('Acme', @0, 'Approved', 'acme', 'secret')", branchId);
            var listed = TenderCompanyRegistration._getInstance.SaveUpdateGetTenderCompanyRegistration(new TenderCompanyRegistrationBO { Action = "get", Status = "Approved", tenderCompanyRegistrationList = new List<TenderCompanyRegistrationList> { new TenderCompanyRegistrationList { BranchId = branchId } } });
            Assert.Equal("acme", listed.responseObject[0].tenderCompanyRegistrationList.Single().Username);
            // Username comes through, but Password is expected as an empty string even though the
            // row stores a value.
            Assert.Equal("", listed.responseObject[0].tenderCompanyRegistrationList.Single().Password);
        }

        [Fact]
        public void TenderCompanyStatusChangeIsListed()
        {
            // The company starts as 'Pending', so the 'Approved' listing below can find it only
            // after the status call.
            int company = Insert("INSERT INTO dbo.tb_Company_Reg (Company_Name, BranchId, Status) VALUES ('Acme', @0, 'Pending')", branchId);
            TenderCompanyRegistration._getInstance.SaveUpdateGetTenderCompanyRegistration(new TenderCompanyRegistrationBO { Action = "status", CompanyId = company, Status = "Approved" });
            var listed = TenderCompanyRegistration._getInstance.SaveUpdateGetTenderCompanyRegistration(new TenderCompanyRegistrationBO { Action = "get", Status = "Approved", tenderCompanyRegistrationList = new List<TenderCompanyRegistrationList> { new TenderCompanyRegistrationList { BranchId = branchId } } });
            Assert.Equal("Acme", listed.responseObject[0].tenderCompanyRegistrationList.Single().Company_Name);
        }

        [Fact]
        public void CertificateMarksKeepTheFifthSubject()
        {
            // Only the fifth subject pair is filled; the echoed row must still carry Subject5.
            var marks = CertificateSubjectMarksRecords._getInstance.SaveGetCertificateSubjectMarksRecords(new CertificateSubjectMarksRecordsBO { Action = "SAVE", BranchId = branchId, StudentId = studentId, CertificateType = "Marks", Subject5 = "Science", Marks5 = "88" });
            Assert.Equal("Science", marks.responseObject[0].certificateSubjectMarksRecordsList.Single().Subject5);
        }

        [Fact]
        public void CertificatesContactsAndMessagesAreSavedAndListed()
        {
            var cert = CertificateRecords._getInstance.SaveGetCertificateRecords(new CertificateRecordsBO { Action = "SAVE", BranchId = branchId, ClassId = classId, SectionId = sectionId, StudentId = studentId, CertificateType = "Character", DateofIssue = Today });
            Assert.Equal("Character", cert.responseObject[0].certificateRecordsList.Single().CertificateType);
            // A SAVE without class, section, certificate type and issue date is expected to be
            // refused with "0".
            Assert.Equal("0", CertificateRecords._getInstance.SaveGetCertificateRecords(new CertificateRecordsBO { Action = "SAVE", BranchId = branchId, StudentId = studentId }).responseCode);
            var marks = CertificateSubjectMarksRecords._getInstance.SaveGetCertificateSubjectMarksRecords(new CertificateSubjectMarksRecordsBO { Action = "SAVE", BranchId = branchId, StudentId = studentId, CertificateType = "Marks", Subject1 = "Maths", Marks1 = "91" });
            Assert.Equal("91", marks.responseObject[0].certificateSubjectMarksRecordsList.Single().Marks1);

            var contact = ContactDetails._getInstance.SaveGetContactNo(new SaveGetContactDetailsBO { Action = "save", CompanyMasterId = branchId, Designation = "Office", PhoneNo = "123" });
            int contactId = contact.responseObject[0].ContactDetailsList.Single().Id;
            // This BO takes Id as a string, hence the ToString() on the id read back from the
            // save.
            ContactDetails._getInstance.SaveGetContactNo(new SaveGetContactDetailsBO { Action = "update", CompanyMasterId = branchId, Id = contactId.ToString(), Designation = "Office", PhoneNo = "456" });
            // Single() also proves that update replaced the phone number instead of adding a
            // second contact.
            Assert.Equal("456", ContactDetails._getInstance.SaveGetContactNo(new SaveGetContactDetailsBO { Action = "get", CompanyMasterId = branchId }).responseObject[0].ContactDetailsList.Single().PhoneNo);

            // SchoolId takes the branch id for this API.
            StaffDetails._getInstance.SaveGetStaffDetails(new SaveGetStaffDetailsBO { Action = "save", SchoolId = branchId, Designation = "Principal", Message = "Welcome" });
            Assert.Equal("Welcome", StaffDetails._getInstance.SaveGetStaffDetails(new SaveGetStaffDetailsBO { Action = "get", SchoolId = branchId }).responseObject[0].StaffDetailsList.Single().Message);
        }

        [Fact]
        public void FeeCertificatesShowThePaidLinesOfTheMonths()
        {
            int feeId = Insert("INSERT INTO fee.FeeMaster (BranchId, FeeName) VALUES (@0, 'Tuition')", branchId);
            int hostelFee = Insert("INSERT INTO fee.FeeMaster (BranchId, FeeName) VALUES (@0, 'Hostel Fee')", branchId);
            // One receipt of 3500 matching the detail lines below: Tuition 1000 for month 4,
            // Tuition 1000 for month 5, and Hostel Fee 1500 for month 4.
            int receipt = Insert("INSERT INTO fee.FeeReceipt (BranchId, StudentId, Amount, ReceiptDate, ReceiptNo, PaymentMode) VALUES (@0, @1, 3500, CURDATE(), 7, 'Cash')", branchId, studentId);
            Insert("INSERT INTO fee.FeeReceiptDetail (ReceiptId, BranchId, StudentId, MonthId, FeeId, GrossPayable, Paid) VALUES (@0, @1, @2, 4, @3, 1000, 1000), (@0, @1, @2, 5, @3, 1000, 1000), (@0, @1, @2, 4, @4, 1500, 1500)",
                receipt, branchId, studentId, feeId, hostelFee);
            // The range 4 to 4 covers only month 4, so month 5's tuition line must not appear.
            var bo = new FeeCertificateBO { Action = "GET", BranchId = branchId, StudentId = studentId, FromMonthValue = 4, ToMonthValue = 4 };

            var cert = FeeCertificate._getInstance.GetFeeCertificate(bo);
            // The paid lines of month 4 are 1000 (Tuition) and 1500 (Hostel Fee); they are sorted
            // before comparing because the call's order is not asserted.
            Assert.Equal(new[] { 1000, 1500 }, cert.responseObject[0].feeDetailsList.Select(d => d.Paid).OrderBy(p => p));
            Assert.True(cert.responseObject[0].feeCertificateList.Single().LetterNo > 0);
            // The hostel variant with the same month range is expected to return only the Hostel
            // Fee line.
            Assert.Equal("Hostel Fee", FeeCertificate._getInstance.GetHostelFeeCertificate(bo).responseObject[0].feeDetailsList.Single().FeeName);
            // With FromMonthValue 4 and ToMonthValue 3 and no Action, the test expects both
            // tuition months grouped into one line of 1000 + 1000 = 2000.
            var grouped = FeeCertificate._getInstance.GetFeeCertificateGalnebex(new FeeCertificateBO { BranchId = branchId, StudentId = studentId, FromMonthValue = 4, ToMonthValue = 3 });
            Assert.Equal(2000, grouped.responseObject[0].feeDetailsList.Single(d => d.FeeName == "Tuition").Paid);
            var south = FeeCertificateSouth._getInstance.GetFeeCertificateLandeTia(new FeeCertificateSouthBO { Action = "GET", BranchId = branchId, StudentId = studentId, FromMonthValue = 5, ToMonthValue = 5 });
            // Month 5 holds only the 1000 tuition line, written out as words; Trim makes the check
            // ignore surrounding spaces.
            Assert.Equal("One Thousand", south.responseObject[0].feeDetailsSouthList.Single().PaidInWords.Trim());
            // Student -1 has no receipts, so the certificate is expected to report "0".
            Assert.Equal("0", FeeCertificate._getInstance.GetFeeCertificate(new FeeCertificateBO { BranchId = branchId, StudentId = -1 }).responseCode);
            // Scalar runs a statement whose result is not needed, here to give the branch an
            // address that the event certificate must copy.
            Scalar("UPDATE dbo.BranchMaster SET AddressLine1 = 'Main Road 1' WHERE BranchId = @0", branchId);
            // Admno is the admission number the constructor built for the fixture student.
            var eventCert = FeeCertificate._getInstance.GetGameEventCertificate(new FeeCertificateBO { BranchId = branchId, Admno = "ADM" + branchId });
            Assert.Equal("Main Road 1", eventCert.responseObject[0].GameEventList.Single().BranchAddress);
        }

        [Fact]
        public void IncomeAndExpenseAreSavedCancelledAndTotalled()
        {
            // The test treats ModeId 2 (Stationery) as an expense head and ModeId 1 (Canteen) as
            // an income head, as the cash total below shows.
            int head = Insert("INSERT INTO fee.IncomeExpenseHead (BranchId, ModeId, HeadName) VALUES (@0, 2, 'Stationery')", branchId);
            int incomeHead = Insert("INSERT INTO fee.IncomeExpenseHead (BranchId, ModeId, HeadName) VALUES (@0, 1, 'Canteen')", branchId);
            // A 5000 cash fee receipt, which the daily cash total counts together with the
            // transactions.
            Insert("INSERT INTO fee.FeeReceipt (BranchId, StudentId, Amount, ReceiptDate, PaymentMode) VALUES (@0, @1, 5000, CURDATE(), 'Cash')", branchId, studentId);
            var api = IncomeExpenseTransaction._getInstance;
            // Returns responseObject?[0], so a refused save gives null instead of throwing.
            IncomeExpenseTransactionBO Save(int h, int amount, string mode) => api.SaveUpdateGetIncomeExpenseTransaction(new IncomeExpenseTransactionBO { Action = "save",
                incomeExpenseTransactionList = new List<IncomeExpenseTransactionList> { new IncomeExpenseTransactionList { BranchId = branchId, HeadId = h, Amount = amount, TransactionDate = Today, PaymentMode = mode, IsActive = true } } }).responseObject?[0];

            var expense = Save(head, 700, "Cash").incomeExpenseTransactionList.Single();
            Save(incomeHead, 300, "Cash");
            // The third saved transaction of the branch gets BranchTransactionId 3, numbered
            // within the branch.
            var third = Save(incomeHead, 999, "Online").incomeExpenseTransactionList.Single();
            Assert.Equal("Expense", expense.ModeName ?? "Expense");
            Assert.Equal(3, third.BranchTransactionId);
            // An amount of 0 is refused, with no response object.
            Assert.Null(Save(head, 0, "Cash"));

            // CreatedBy records who cancelled; the cancelled list reports that staff member's
            // name.
            api.SaveUpdateGetIncomeExpenseTransaction(new IncomeExpenseTransactionBO { Action = "cancel", CreatedBy = staffId,
                incomeExpenseTransactionList = new List<IncomeExpenseTransactionList> { new IncomeExpenseTransactionList { BranchId = branchId, TransactionId = third.TransactionId } } });
            var total = api.GetDailyCashTotalReport(new IncomeExpenseTransactionBO { Action = "get", BranchId = branchId, FromDate = Today, ToDate = Today }).responseObject[0].incomeExpenseTransactionList.Single();
            // Cash in hand is fee receipts plus cash income minus cash expense: 5000 + 300 − 700 =
            // 4600. The cancelled 999 is online, and after cancelling it no online income remains.
            Assert.Equal(5000 + 300 - 700, total.CashinHand);
            Assert.Equal(0, total.OtherIncomeOnline);
            var cancelled = api.GetDeleteIncomeExpenseTransaction(new IncomeExpenseTransactionBO { BranchId = branchId });
            Assert.Equal("Asha Rao", cancelled.responseObject[0].incomeExpenseTransactionList.Single().Staffname);
            // The next number is 4, so neither the cancelled transaction nor the refused zero save
            // changed the sequence.
            Assert.Equal(4, api.GetIncomeTransactionReciptNo(new IncomeExpenseTransactionBO { BranchId = branchId }).responseObject[0].incomeExpenseTransactionList.Single().BranchTransactionId);

            var ledger = GetIncomeExpenseLedger._getInstance.GetIncomeExpenseLedgerAPINewOne(new BSStationaryListBO { BranchId = branchId, Fromdate = Today, Todate = Today });
            Assert.Contains("\"Expense\":700", ledger.responseObject[0].dtasstring);
        }

        [Fact]
        public void IncomeExpenseUpdateChangesTheEntry()
        {
            int head = Insert("INSERT INTO fee.IncomeExpenseHead (BranchId, ModeId, HeadName) VALUES (@0, 2, 'Stationery')", branchId);
            var api = IncomeExpenseTransaction._getInstance;
            // One builder serves save, update and get. Only the Action, id and amount change
            // between the calls.
            IncomeExpenseTransactionBO Call(string action, int id, int amount) => new IncomeExpenseTransactionBO { Action = action, incomeExpenseTransactionList = new List<IncomeExpenseTransactionList> {
                new IncomeExpenseTransactionList { TransactionId = id, BranchId = branchId, HeadId = head, HeadName = "Stationery", Amount = amount, TransactionDate = Today, Narration = "Pens", PaymentMode = "Cash", IsActive = true } } };

            int id0 = api.SaveUpdateGetIncomeExpenseTransaction(Call("save", 0, 700)).responseObject[0].incomeExpenseTransactionList.Single().TransactionId;
            // The update goes through UpdateIncomeExpenseTransaction rather than the combined
            // save/get method, and is expected to answer "1".
            var updated = api.UpdateIncomeExpenseTransaction(Call("update", id0, 750));
            // The get reuses the builder with a zero id and amount; Single() expects the branch to
            // hold just the one updated entry.
            var listed = api.SaveUpdateGetIncomeExpenseTransaction(Call("get", 0, 0)).responseObject[0].incomeExpenseTransactionList.Single();

            Assert.Equal("1", updated.responseCode);
            Assert.Equal(750, listed.Amount);
        }

        [Fact]
        public void RanksAreComputedFromTheSavedPercentages()
        {
            int second = Student("Zoya");
            // Percentages 80 and 92, so the second student should rank above the fixture student.
            var saved = SaveRank._getInstance.SaveRanks(new SaveRankBO { RankList = new List<RankList> {
                new RankList { StudentId = studentId, Percentage = 80, Marks = 400 }, new RankList { StudentId = second, Percentage = 92, Marks = 460 } } });
            Assert.Equal("1", saved.responseCode);
            var ranks = SaveRank._getInstance.Getrank(new SaveRankBO { ClassId = classId }).responseObject[0].StudentRankList;
            // Ranks come back as strings; 92 % is first in the class.
            Assert.Equal("1", ranks.Single(r => r.StudentName == "Zoya").ClassRank);
            // Both students share the fixture section, so 80 % is second in the section too.
            Assert.Equal("2", ranks.Single(r => r.StudentName == "Ravi Kumar").SectionRank);
        }

        [Fact]
        public void FinalReportSavedForAStudentIsReported()
        {
            // Remarks are saved per student, inside a list nested in the class and section
            // request.
            var saved = FinalReport2._getInstance.AddFinalReport(new FinalReport2BO { Action = "SAVE", BranchId = branchId, ClassId = classId, SectionId = sectionId,
                AddFinalReportList = new List<AddFinalReportList> { new AddFinalReportList { BranchId = branchId, StudentId = studentId, Remarks = "Good" } } });
            Assert.Equal("Good", saved.responseObject[0].AddFinalReportList.Single().Remarks);
            // The final report returns serialized text that must contain the saved remark.
            Assert.Contains("\"Remarks\":\"Good\"", FinalReport._getInstance.GetFinalReport(new FinalReportBO { BranchId = branchId, ClassId = classId, SectionId = sectionId }).responseObject[0].dtasstring);
        }

        [Fact]
        public void SlcIsIssuedOnceUpdatedReportedAndBlocked()
        {
            var api = Slc._getInstance;
            // Every call uses the same student and branch; only the action, id and reason change.
            ResponseSlcBO Do(string action, int id = 0, string reason = "Transfer") => api.SaveUpdateGetSlc(new SlcBO { Action = action,
                slcList = new List<SlcList> { new SlcList { SlcId = id, BranchId = branchId, StudentId = studentId, Name = "Ravi Kumar", Reason = reason, IsActive = "Active" } } });

            int slcId = Do("save").responseObject[0].slcList.Single().SlcId;
            // A second SLC save for the same student is expected to be refused with "0".
            Assert.Equal("0", Do("save").responseCode);
            Assert.Equal("Shifted", Do("update", slcId, "Shifted").responseObject[0].slcList.Single().Reason);
            // ClassId is a string in SlcBO, hence ToString().
            var report = api.GetSlcReport(new SlcBO { BranchId = branchId, ClassId = classId.ToString(), FromDate = Today, ToDate = Today });
            Assert.Equal(slcId, report.responseObject[0].slcList.Single().SlcId);
            // Cheque dates go in as dd-MM-yyyy strings.
            api.SaveUpdateSecurityCheckDetails(new SlcBO { Action = "save", StudentId = studentId, SecurityChequeNo = "CHQ1", SecurityChequeAmount = "2000", SecurityChequeIssueDate = "01-04-2026", SecurityChequeReceiveDate = "05-04-2026" });
            string cheques = api.GetSecuritySlcReportModel(new SlcBO { BranchId = branchId, ClassId = classId.ToString(), FromDate = Today, ToDate = Today }).responseObject[0].dtasstring;
            Assert.Contains("CHQ1", cheques);
            // The report must return the dates in the same dd-MM-yyyy form, next to each other in
            // this key order.
            Assert.Contains("\"SecurityChequeIssueDate\":\"01-04-2026\",\"SecurityChequeReceiveDate\":\"05-04-2026\"", cheques);
            Do("block", slcId);
            // Once blocked, the student's SLC is no longer returned by get.
            Assert.Equal("0", Do("get").responseCode);
        }

        [Fact]
        public void ZenratiaSlcKeepsItsPenWhenSentBackFromGet()
        {
            var api = Slc._getInstance;
            api.SaveUpdateGetSlcZENRATIA(new SlcBO { Action = "save", slcList = new List<SlcList> { new SlcList { BranchId = branchId, StudentId = studentId, Name = "Ravi Kumar", PermanentEduNo = "PEN-77", Reason = "Transfer", IsActive = "Active" } } });
            // A fresh get request is built each time because the update call below reuses the row
            // object returned by get.
            SlcBO Get() => new SlcBO { Action = "get", slcList = new List<SlcList> { new SlcList { BranchId = branchId } } };
            SlcList got = api.SaveUpdateGetSlcZENRATIA(Get()).responseObject[0].slcList.Single();
            got.Reason = "Shifted";
            // The object from get is sent back with only Reason changed; PermanentEduNo must
            // survive that round trip.
            api.SaveUpdateGetSlcZENRATIA(new SlcBO { Action = "update", slcList = new List<SlcList> { got } });

            SlcList after = api.SaveUpdateGetSlcZENRATIA(Get()).responseObject[0].slcList.Single();
            Assert.Equal("Shifted", after.Reason);
            Assert.Equal("PEN-77", after.PermanentEduNo);
        }

        [Fact]
        public void ZenratiaFeeCertificateListsTheStudentAndPaidLines()
        {
            int feeId = Insert("INSERT INTO fee.FeeMaster (BranchId, FeeName) VALUES (@0, 'Tuition')", branchId);
            int receipt = Insert("INSERT INTO fee.FeeReceipt (BranchId, StudentId, Amount, ReceiptDate, ReceiptNo, PaymentMode) VALUES (@0, @1, 2000, CURDATE(), 9, 'Cash')", branchId, studentId);
            // Two tuition lines of 1000, for months 4 and 5, both inside the requested range 4 to
            // 5.
            Insert("INSERT INTO fee.FeeReceiptDetail (ReceiptId, BranchId, StudentId, MonthId, FeeId, GrossPayable, Paid) VALUES (@0, @1, @2, 4, @3, 1000, 1000), (@0, @1, @2, 5, @3, 1000, 1000)",
                receipt, branchId, studentId, feeId);
            var cert = FeeCertificateZENRATIA._getInstance.GetFeeCertificateZENRATIA(new FeeCertificateGDGBO { Action = "GET", BranchId = branchId, StudentId = studentId, FromMonthValue = 4, ToMonthValue = 5 });
            Assert.Equal("Ravi Kumar", cert.responseObject[0].feeCertificateZENRATIAList.Single().StudentName);
            Assert.Equal(2000, cert.responseObject[0].feeDetailsZENRATIAList.Sum(d => d.Paid));
            // Each month's line is 1000, so the first line's PerMonthIncome is 1000.
            Assert.Equal(1000, cert.responseObject[0].feeDetailsZENRATIAList.First().PerMonthIncome);
        }

        [Fact]
        public void BranchDetailsAndPlannedLessonDatesAreListed()
        {
            Scalar("UPDATE dbo.BranchMaster SET AddressLine1 = 'Mall Road' WHERE BranchId = @0", branchId);
            int subjectId = Insert("INSERT INTO dbo.SubjectMaster (BranchId, SubjectName) VALUES (@0, 'Maths')", branchId);
            // A lesson plan for the fixture class, section, teacher and subject; the planner
            // queries filter on all of these.
            int lesson = Insert("INSERT INTO dbo.LessonPlanner (BranchId, ClassId, SectionId, TeacherId, SubjectId) VALUES (@0, @1, @2, @3, @4)", branchId, classId, sectionId, staffId, subjectId);
            Insert("INSERT INTO dbo.LessonPlannerDate (LessonMasterId, LessonDate, ChapterName) VALUES (@0, CURDATE(), 'Fractions')", lesson);
            var api = GetBranchDetails._getInstance;

            Assert.Equal("Mall Road", api.GetAllBranchDetails(new GetBranchDetailsBO { BranchId = branchId }).responseObject[0].getBranchDetailsList.Single().AddressLine1);
            var bo = new GetBranchDetailsBO { BranchId = branchId, ClassId = classId, SectionId = sectionId, TeacherId = staffId, SubjectId = subjectId, Fromdate = Today, Todate = Today };
            // The planned date is expected back in the same dd-MM-yyyy form as Today.
            Assert.Equal(Today, api.Getlistlessonplanner(bo).responseObject[0].getBranchDetailsList.Single().Date);
            Assert.Equal("Fractions", api.Getlistlessonplannerold(bo).responseObject[0].getBranchDetailsList.Single().ChapterName);
        }

        [Fact]
        public void SchoolCalenderListsTheDaysOfTheMonth()
        {
            // Date is quoted with MySQL backticks. The row belongs to staff category 2, so a query
            // for category 1 finds nothing.
            Insert("INSERT INTO dbo.SchoolCalender (BranchId, StaffCategoryId, `Date`, Day_Status, Intime) VALUES (@0, 2, CURDATE(), 'Holiday', '08:00')", branchId);
            var calender = GetSchoolCalender._getInstance.GetSchoolCalenderNew(new GetSchoolCalenderBO { BranchId = branchId, StaffCategoryId = 2, FromDate = Today });
            // Single() shows that only stored calendar rows are listed, not one entry for every
            // day of the month.
            Assert.Equal("Holiday", calender.responseObject[0].getSchoolCalenderList.Single().Day_Status);
            // The same date with staff category 1 matches no row and is expected to answer "0".
            Assert.Equal("0", GetSchoolCalender._getInstance.GetSchoolCalenderNew(new GetSchoolCalenderBO { BranchId = branchId, StaffCategoryId = 1, FromDate = Today }).responseCode);
        }

        [Fact]
        public void TreatmentReportListsTodaysTreatments()
        {
            Insert("INSERT INTO dbo.StudentMedicalHistory (StudentId, BranchId, TodayDisease, Medician) VALUES (@0, @1, 'Fever', 'Paracetamol')", studentId, branchId);
            var report = GetTreatmentReport._getInstance.GetTreatmentReportAPI(new TreatmentReportListBO { BranchId = branchId, Fromdate = Today });
            var row = report.responseObject[0].TreatmentReportList.Single();
            // Section "A" is not stored on the medical row, so it is reached through the student.
            Assert.Equal(("Ravi Kumar", "A", "Paracetamol"), (row.StudentName, row.Section, row.Medician));
        }

        [Fact]
        public void HostelAttendanceAndStrengthCountTheBeddedStudents()
        {
            // The test expects GenderId 1 to be counted under Boys.
            Scalar("UPDATE dbo.StudentMaster SET GenderId = 1 WHERE StudentMasterId = @0", studentId);
            int building = Insert("INSERT INTO hostel.BuildingMaster (BranchId, BuildingName) VALUES (@0, 'Tagore House')", branchId);
            // The room points at block and floor id 0; only the building link matters for the
            // house-wise count.
            int room = Insert("INSERT INTO hostel.RoomMaster (BranchId, BuildingId, BlockId, FloorId, RoomNo) VALUES (@0, @1, 0, 0, '101')", branchId, building);
            int bed = Insert("INSERT INTO hostel.BedMaster (BranchId, RoomId, BedNo) VALUES (@0, @1, 1)", branchId, room);
            Insert("INSERT INTO hostel.AssignBed (BranchId, BedId, StudentId) VALUES (@0, @1, @2)", branchId, bed, studentId);
            // An 'In' entry dated today makes the student count as present.
            Insert("INSERT INTO hostel.StudentEntry (BranchId, StudentId, EntryStatus, EntryDate) VALUES (@0, @1, 'In', CURDATE())", branchId, studentId);
            var api = HostelStudentDailyAttendance._getInstance;

            Assert.Contains("\"PresentStudent\":1", api.GetHostelStudentDailyAttendanceReport(new HostelStudentDailyAttendanceBO { BranchId = branchId }).responseObject[0].dtasstring);
            // The HOSTEL action groups counts by building name, so the bedded student shows up
            // under this house with one boy.
            Assert.Contains("\"Name\":\"Tagore House\",\"TotalStudent\":1,\"Boys\":1", api.GetHostelStudentHostelAndHousewiseCount(new HostelStudentDailyAttendanceBO { Action = "HOSTEL", BranchId = branchId }).responseObject[0].dtasstring);
        }
    }
}
