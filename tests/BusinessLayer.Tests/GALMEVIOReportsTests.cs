/*
 * Builds one branch's fee data per test and checks each report API against totals that follow from
 * it. xUnit creates a new instance for every test, so the constructor inserts a fresh branch each
 * time. Every later query is scoped by branchId, which keeps rows from other runs out of the
 * counts. Many APIs return their rows as a JSON string. Rows parses that string and BalanceOf
 * picks one student's row from it. The rest read typed lists on responseObject[0] and compare
 * responseCode "1" for rows found with "0" for none.
 */
using System.Collections.Generic;
using System.Linq;
using BusinessLayer.GALMEVIO.API;
using BusinessLayer.GALMEVIO.BO;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BusinessLayer.Tests
{
    /// <summary>
    /// Fee reports over one branch: class V-A with Asha (paid April's tuition in cash on
    /// 10-04-2024, receipt 1) and Ravi (paid nothing, on route 'North', concession 'Staff ward'
    /// of 50% tuition); tuition is 1000 a month for April and May.
    /// </summary>
    public class GALMEVIOReportsTests : HostContext
    {
        /// <summary>
        /// These ids are the values Insert returns for the rows the constructor creates. Each test
        /// uses them to scope its queries and to pick out a student's row.
        /// </summary>
        private readonly int branchId, schoolId, classId, sectionId, asha, ravi, tuitionId, routeId, userId;

        public GALMEVIOReportsTests()
        {
            branchId = Insert("INSERT INTO dbo.BranchMaster (BranchName, BranchCode) VALUES ('Report branch', 'RB')");
            // The school id is taken from the new branch id so that it differs on every run; the
            // UPDATE below links the two.
            schoolId = 600000 + branchId;
            Insert("UPDATE dbo.BranchMaster SET SchoolId = @0 WHERE BranchId = @1", schoolId, branchId);
            userId = Insert("INSERT INTO dbo.UserMaster (BranchId, UserName) VALUES (@0, 'cashier')", branchId);
            classId = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'V')", branchId);
            sectionId = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'A')", classId);
            routeId = Insert("INSERT INTO transport.RouteMaster (BranchId, RouteName) VALUES (@0, 'North')", branchId);
            // Only Ravi gets a RouteId and BusNo, so he is the only rider in the transport and
            // route reports.
            asha = Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, AdmissionNumber, RollNo, FatherName) VALUES (@0, @1, @2, 'Asha', '101', '1', 'Mohan')", branchId, classId, sectionId);
            ravi = Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, AdmissionNumber, RollNo, RouteId, BusNo) VALUES (@0, @1, @2, 'Ravi', '102', '2', @3, 'B7')", branchId, classId, sectionId, routeId);
            tuitionId = Insert("INSERT INTO fee.FeeMaster (BranchId, FeeName) VALUES (@0, 'Tuition Fee')", branchId);
            Insert("INSERT INTO fee.FeeMonthMaster (BranchId, MonthOrder, Months, MonthValue) VALUES (@0, 1, 'April', 4), (@0, 2, 'May', 5)", branchId);
            // Two months at 1000 each give every student 2000 payable before concession.
            Insert("INSERT INTO fee.AssignFeeStructure (BranchId, FeeId, MonthValue, ClassId, FeeAmount) VALUES (@0, @1, 4, @2, 1000), (@0, @1, 5, @2, 1000)", branchId, tuitionId, classId);
            int cid = Insert("INSERT INTO fee.ConcessionMaster (BranchId, ConcessionName) VALUES (@0, 'Staff ward')", branchId);
            // At 50% of tuition, Ravi's concession is 500 a month, 1000 over both months.
            Insert("INSERT INTO fee.ConcessionDetail (Cid, FeeId, Percentage) VALUES (@0, @1, 50)", cid, tuitionId);
            Insert("INSERT INTO fee.StudentConcession (BranchId, StudentId, Cid) VALUES (@0, @1, @2)", branchId, ravi, cid);
            // Asha's single receipt covers April's tuition in full: gross, net and paid are all
            // 1000, and it is created by the cashier.
            int receipt = Insert("INSERT INTO fee.FeeReceipt (BranchId, StudentId, Amount, ReceiptDate, ReceiptNo, PaymentMode, PaidStatus, GrossPayable, NetPayable, CreatedBy, CreatedOn) VALUES (@0, @1, 1000, '2024-04-10', 1, 'Cash', 'Paid', 1000, 1000, @2, '2024-04-10 10:00')", branchId, asha, userId);
            Insert("INSERT INTO fee.FeeReceiptDetail (ReceiptId, BranchId, StudentId, MonthId, FeeId, GrossPayable, NetPayable, Paid) VALUES (@0, @1, @2, 4, @3, 1000, 1000, 1000)", receipt, branchId, asha, tuitionId);
        }

        /// <summary>
        /// Some APIs give a null or empty string when nothing matches. JArray.Parse would throw on
        /// that, so an empty array is returned instead.
        /// </summary>
        private static JArray Rows(string json) => string.IsNullOrEmpty(json) ? new JArray() : JArray.Parse(json);

        /// <summary>
        /// Single throws if the student has no row or several, so a missing or doubled balance row
        /// fails the test here.
        /// </summary>
        private JToken BalanceOf(JArray rows, int studentId) => rows.Single(r => (int)r["StudentId"] == studentId);

        [Fact]
        public void CashSummaryListsTheReceiptsOfTheDatesSplitByMode()
        {
            var april = new CashSummary().GetCashSummary(new CashSummaryBO { BranchId = branchId, FromDate = "01-04-2024", ToDate = "30-04-2024" });
            var may = new CashSummary().GetCashSummary(new CashSummaryBO { BranchId = branchId, FromDate = "01-05-2024", ToDate = "31-05-2024" });
            // userId + 1000 is a different user from the cashier who created receipt 1, so no
            // April receipts are expected for it.
            var byUser = new CashSummary().GetUserWiseCashSummary(new CashSummaryBO { BranchId = branchId, CreatedBy = userId + 1000, FromDate = "01-04-2024", ToDate = "30-04-2024" });

            var row = april.responseObject[0].cashSummaryList.Single();
            Assert.Equal("1", april.responseCode);
            // Receipt 1 is expected with 1000 in the cash column and 1000 paid, tagged with month
            // April and the creating user's name.
            Assert.Equal(new object[] { 1, 1000, 1000, "April", "cashier" }, new object[] { row.Receiptno, row.Cash, row.Paid, row.Months, row.UserName });
            // No receipts are dated in May, so the May query is expected to answer "0".
            Assert.Equal("0", may.responseCode);
            Assert.Equal(0, byUser.RecordCount);
        }

        [Fact]
        public void CancelledReceiptsShowOnlyInTheCancelReportAndUnpaidChallansInTheSlipReport()
        {
            // The cancelled receipt is inactive with PaidStatus 'Cancel'. It may add to the cancel
            // report's count but not to the plain summary.
            Insert("INSERT INTO fee.FeeReceipt (BranchId, StudentId, Amount, ReceiptDate, ReceiptNo, PaymentMode, PaidStatus, IsActive) VALUES (@0, @1, 500, '2024-04-11', 2, 'Cash', 'Cancel', 0)", branchId, ravi);
            // An unpaid challan: nothing received and 500 net payable, which the unpaid-slip
            // report is expected to list by ChallanNo.
            Insert("INSERT INTO fee.FeeReceipt (BranchId, StudentId, Amount, ReceiptDate, ReceiptNo, ReceiptType, ChallanNo, PaidStatus, NetPayable, IsActive) VALUES (@0, @1, 0, '2024-04-12', 3, 'Challan', 'C-9', 'Unpaid', 500, 0)", branchId, ravi);
            var dates = new CashSummaryBO { BranchId = branchId, FromDate = "01-04-2024", ToDate = "30-04-2024" };

            // The count stays at Asha's one receipt, although two more rows now fall in April.
            Assert.Equal(1, new CashSummary().GetCashSummary(dates).RecordCount);
            // The count is 2: receipt 1 plus the cancelled receipt 2. The unpaid challan is not
            // counted.
            Assert.Equal(2, new CashSummary().GetCashSummarywithCancelReceipt(dates).RecordCount);
            Assert.Equal("C-9", (string)Rows(new CashSummary().UnPaidSlipReport(dates).responseObject[0].dtasstring).Single()["ChallanNo"]);
        }

        [Fact]
        public void FeeBalanceOwesWhatIsLeftAfterConcessionAndReceipts()
        {
            var result = FeeBalance._getInstance.GetFeeBalance(new FeeBalanceBO { BranchId = branchId, Action = "get" });
            var rows = Rows(result.responseObject[0].dtasstring);

            // Worked example: Asha owes 2000, less the 1000 paid for April, so 1000 is left, all
            // of it for May.
            Assert.Equal(1000, (int)BalanceOf(rows, asha)["BalanceAmt"]);
            Assert.Equal("May", (string)BalanceOf(rows, asha)["BalanceMonths"]);
            // Ravi owes 2000 less the 50% concession, 1000 in all. He has paid nothing, so 1000 is
            // left.
            Assert.Equal(1000, (int)BalanceOf(rows, ravi)["BalanceAmt"]);

            // With MonthOrderTo = 1 only April counts. Asha has paid April, so she is expected to
            // drop out of the rows.
            var aprilOnly = FeeBalance._getInstance.GetFeeBalance(new FeeBalanceBO { BranchId = branchId, Action = "get", MonthOrderTo = 1 });
            Assert.DoesNotContain(Rows(aprilOnly.responseObject[0].dtasstring), r => (int)r["StudentId"] == asha);
            // Both students owe exactly 1000, and with Amount = 1000 the test expects no rows,
            // answered as "0".
            var overAmount = FeeBalance._getInstance.GetFeeBalance(new FeeBalanceBO { BranchId = branchId, Action = "get", Amount = 1000 });
            Assert.Equal("0", overAmount.responseCode);
        }

        [Fact]
        public void StudentStatementGivesLinesAndReceipts()
        {
            var result = FeeBalance._getInstance.GetStudentFeeStatement(new FeeBalanceBO { BranchId = branchId, StudentId = asha });

            Assert.Equal("1", result.responseCode);
            // dtasstring1 holds the charge lines, one for April and one for May. dtasstring2 holds
            // receipts, here the single payment of 1000.
            Assert.Equal(2, Rows(result.responseObject[0].dtasstring1).Count);
            Assert.Equal(1000, (int)Rows(result.responseObject[0].dtasstring2).Single()["Paid"]);

            // several students: those of an admission-number range
            var ranged = FeeBalance._getInstance.GetStudentFeeStatementMulti(new FeeBalanceBO { BranchId = branchId, FromAdm = 102, ToAdm = 102 });
            // The range 102 to 102 takes only admission number 102, so Ravi is the single student
            // in it.
            Assert.Equal("Ravi", (string)Rows(ranged.responseObject[0].dtasstring).Single()["StudentName"]);
        }

        [Fact]
        public void FeeBalanceSmsAndPendingListTheDebtors()
        {
            var sms = FeeBalanceSMS._getInstance.GetFeeBalanceSMS(new FeeBalanceSMSBO { BranchId = branchId, Action = "get" });
            var pending = FeePending._getInstance.GetFeePending(new FeePendingBO { BranchId = branchId });

            // Both students still owe money, so both are expected in the SMS list.
            Assert.Equal(2, sms.RecordCount);
            var ravisRow = pending.responseObject[0].feePendingList.Single(p => p.StudentId == ravi);
            // Ravi's pending run starts in April and ends in May, since he has paid neither month.
            // His concession name comes along with it.
            Assert.Equal(new[] { "April", "May", "Staff ward" }, new[] { ravisRow.StartMonth, ravisRow.TillMonth, ravisRow.ConcessionName });
        }

        [Fact]
        public void ReconciliationMarksAMatchingChallanPaidAndReportsTheRest()
        {
            // Challan C-10 is unpaid with 500 net payable. The reconciliation rows below are
            // matched against it by ChallanNo.
            Insert("INSERT INTO fee.FeeReceipt (BranchId, StudentId, Amount, ReceiptDate, ReceiptNo, ReceiptType, ChallanNo, PaidStatus, NetPayable, IsActive) VALUES (@0, @1, 0, '2024-05-01', 4, 'Challan', 'C-10', 'Unpaid', 500, 0)", branchId, ravi);
            var bo = new FeeConsolidateBO
            {
                BranchId = branchId, CreatedBy = "1",
                FeeTVP = new List<FeeTVP>
                {
                    new FeeTVP { ChallanNo = "C-10", PaidAmount = 400, PaidDate = "2024-05-03", ClearDate = "2024-05-04" },
                    new FeeTVP { ChallanNo = "X-1", PaidAmount = 10, PaidDate = "2024-05-03", ClearDate = "" }
                }
            };

            bo.Action = "check";
            // In "check" mode C-10 matches but its 400 differs from the 500 payable, and X-1
            // matches no challan.
            var check = FeeConsolidate._getInstance.SaveFeeReconciliation(bo);
            // The code puts the not-found set in FeeReconciliationList and the amount mismatches in FeeReconciliationList2.
            Assert.Equal("X-1", check.responseObject[0].FeeReconciliationList.Single().ChallanNo);
            Assert.Equal("500", check.responseObject[0].FeeReconciliationList2.Single().ChallanPaidAmt);

            bo.Action = "save";
            // For "save" the amount now equals the 500 payable. The dates are sent as dd-MM-yyyy,
            // the same form the consolidate list returns.
            bo.FeeTVP[0].PaidAmount = 500;
            bo.FeeTVP[0].PaidDate = "03-05-2024"; bo.FeeTVP[0].ClearDate = "04-05-2024";
            FeeConsolidate._getInstance.SaveFeeReconciliation(bo);
            var consolidate = FeeConsolidate._getInstance.GetFeeConsolidate(new FeeConsolidateBO { BranchId = branchId });
            var challan = consolidate.responseObject[0].feeConsolidateList.Single(c => c.Challan == "C-10");
            // After saving, C-10 is expected to carry the bank dates and a total of 500.
            Assert.Equal(new[] { "03-05-2024", "04-05-2024", "500" }, new[] { challan.PaidDate, challan.ClearDate, challan.Total });
        }

        [Fact]
        public void CounterReportSumsTheDaysAndTheTransportStudents()
        {
            var fee = FeeCounterReport._getInstance.GetFeeCounterReport(new FeeCounterReportBO { Action = "fee", BranchId = branchId, FromDate = "01-04-2024", ToDate = "30-04-2024" });
            var transport = FeeCounterReport._getInstance.CounterReport(new FeeCounterReportBO { Action = "transport", BranchId = branchId });
            var none = FeeCounterReport._getInstance.GetFeeCounterReport(new FeeCounterReportBO { Action = "", BranchId = branchId });

            // Receipt 1 is April's only cash collection, so the April counter row shows 1000 cash.
            Assert.Equal(1000, fee.responseObject[0].feeCounterReportList.Single().Cash);
            Assert.Equal("Ravi", transport.responseObject[0].TotalStudentList.Single().StudentName);
            // One class has riders (V), with one rider in it, Ravi.
            Assert.Equal(1, transport.responseObject[0].ClassWiseList.Single().Count);
            // An empty Action is answered with this message rather than with a report.
            Assert.Equal("Action is required", none.responseMessage);
        }

        [Fact]
        public void PriorityNumbersAreSavedUpdatedAndListed()
        {
            var saved = PriorityNumber._getInstance.SaveUpdateGetPriorityNumber(new PriorityNumberBO
            {
                Action = "save", priorityNumberList = new List<PriorityNumberList> { new PriorityNumberList { BranchId = branchId, FeeId = tuitionId, PriorityNumber = 2, IsActive = 1 } }
            });
            var row = saved.responseObject[0].priorityNumberList.Single();
            PriorityNumber._getInstance.SaveUpdateGetPriorityNumber(new PriorityNumberBO
            {
                Action = "update", priorityNumberList = new List<PriorityNumberList> { new PriorityNumberList { BranchId = branchId, FeeId = tuitionId, PriorityId = row.PriorityId, PriorityNumber = 5, IsActive = 1 } }
            });
            var listed = PriorityNumber._getInstance.SaveUpdateGetPriorityNumber(new PriorityNumberBO
            {
                Action = "get", priorityNumberList = new List<PriorityNumberList> { new PriorityNumberList { BranchId = branchId } }
            });

            Assert.Equal("Tuition Fee", row.FeeName);
            // A single row with 5 shows that the update replaced the saved row rather than adding
            // a second one.
            Assert.Equal(5, listed.responseObject[0].priorityNumberList.Single().PriorityNumber);
        }

        [Fact]
        public void ReceiptCancelCheckFindsTheReceiptOrAnswersZero()
        {
            // Local helper that wraps a receipt number in the one-item list the API reads.
            ReceiptCancelDetailsBO Ask(int no) => new ReceiptCancelDetailsBO
            {
                Action = "get", recieptcanceldetailsList = new List<ReceiptCancelDetailsList> { new ReceiptCancelDetailsList { BranchId = branchId, Receiptno = no } }
            };

            var found = ReceiptCancelDetails._getInstance.SaveUpdateGetReceiptCancelDetails(Ask(1));
            // No receipt 99 exists in this branch, so the lookup is expected to answer "0".
            var missing = ReceiptCancelDetails._getInstance.SaveUpdateGetReceiptCancelDetails(Ask(99));

            Assert.Equal(asha, found.responseObject[0].recieptcanceldetailsList.Single().StudentId);
            Assert.Equal("0", missing.responseCode);
        }

        [Fact]
        public void AdmitCardsCarryTheExamAndItsDateSheet()
        {
            int examId = Insert("INSERT INTO dbo.AdmitCardExamMaster (BranchId, ExamName, ExamTime, ExaminationCenter) VALUES (@0, 'Half yearly', '9 AM', 'Hall 1')", branchId);
            int subjectId = Insert("INSERT INTO dbo.SubjectMaster (BranchId, SubjectName) VALUES (@0, 'Maths')", branchId);
            Insert("INSERT INTO dbo.AdmitCardDateSheet (ExamId, ClassId, SubjectId, ExamDate) VALUES (@0, @1, @2, '2024-09-16')", examId, classId, subjectId);

            // StudentId is passed as a string, here a single id. Only Ravi's card is expected
            // back.
            var cards = PrintAdmit._getInstance.GetPrintAdmitCardNew(new PrintAdmitBO { BranchId = branchId, ClassId = classId, ExamId = examId, StudentId = ravi.ToString() });

            Assert.Equal("Ravi", cards.responseObject[0].StudentDetailsList.Single().StudentName);
            // The stored date 2024-09-16 comes back as dd-MM-yyyy, with its weekday, Monday.
            Assert.Equal(new[] { "Maths", "16-09-2024", "Monday" }, cards.responseObject[0].SubjectDateList.Select(s => new[] { s.Subject, s.date, s.DayName }).Single());
        }

        [Fact]
        public void RevisedTransportPutsTheRouteOnTheRestOfTheSession()
        {
            // Ravi has a route, so putting its amount on the months from MonthId 5 onward is
            // expected to succeed.
            var revised = RevisedTransportAmt._getInstance.RevisedTransportAmts(new RevisedTransportAmtBO { BranchId = branchId, StudentId = ravi, MonthId = 5 });
            // Asha has no route, so nothing can be revised for months 4 and 5, and the answer is
            // "0".
            var noRoute = RevisedTransportAmt._getInstance.RevisedTransportAmtsMulti(new RevisedTransportAmtBO { BranchId = branchId, StudentId = asha, MonthIdList = "4,5" });

            Assert.Equal("1", revised.responseCode);
            Assert.Equal("0", noRoute.responseCode);
        }

        [Fact]
        public void RouteSummariesCountTheRiders()
        {
            var summary = AnySummary._getInstance.GetAnySummary(new AnySummaryBO { BranchId = branchId, Action = "summary" });
            // Ravi's bus is B7, so asking for B9 finds nobody.
            var onBus = AnySummary._getInstance.GetAnySummaryWithBusNo(new AnySummaryBO { BranchId = branchId, Action = "details", BusNo = "B9" });

            Assert.Equal(1, (int)Rows(summary.responseObject[0].dtasstring).Single()["Students"]);
            Assert.Equal("0", onBus.responseCode);
        }

        [Fact]
        public void HeadWiseReportsSplitByFeeHead()
        {
            var pending = HeadWisePending._getInstance.GetHeadWisePending(new HeadWisePendingBO { BranchId = branchId });
            var paid = HeadWiseSummary._getInstance.GetHeadWiseSummary(new HeadWiseSummaryBO { BranchId = branchId, FromDate = "01-04-2024", ToDate = "30-04-2024" });
            var concession = HeadWisePending._getInstance.GetHeadWiseConcession(new HeadWisePendingBO { BranchId = branchId });

            // Ravi's tuition head leaves 1000 pending: 2000 less the 1000 concession.
            Assert.Equal(1000, (int)BalanceOf(Rows(pending.responseObject[0].dtasstring), ravi)["Balance"]);
            Assert.Equal(1000, (int)Rows(paid.responseObject[0].dtasstring).Single()["Paid"]);
            // The concession head sums Ravi's 500 for each of the two months.
            Assert.Equal(1000, (int)BalanceOf(Rows(concession.responseObject[0].dtasstring), ravi)["Concession"]);
        }

        [Fact]
        public void PayableLedgerExcelAndTotalsAgree()
        {
            var payable = PayablePaidBalance._getInstance.GetPayablePaidBalance(new PayablePaidBalanceBO { BranchId = branchId });
            var ledger = StudentMonthlyLedger._getInstance.GetStudentMonthlyLedger(new StudentMonthlyLedgerBO { BranchId = branchId, ClassId = classId });
            var excel = GenerateExcel._getInstance.GetGenerateExcel(new GenerateExcelBO { BranchId = branchId, QuaterId = 1 });
            var total = TotalSummary._getInstance.GetTotalSummary(new TotalSummaryBO { BranchId = branchId, FromDate = "01-04-2024", ToDate = "30-04-2024" });

            var cls = Rows(payable.responseObject[0].dtasstring).Single();
            // Worked example for the class: payable 2 students × 2 months × 1000 = 4000,
            // concession 1000 (Ravi), paid 1000 (Asha), balance 4000 − 1000 − 1000 = 2000.
            Assert.Equal(new[] { 4000, 1000, 1000, 2000 }, new[] { (int)cls["Payable"], (int)cls["Concession"], (int)cls["Paid"], (int)cls["Balance"] });
            // Four ledger rows: two students, each with April and May.
            Assert.Equal(4, Rows(ledger.responseObject[0].dtasstring).Count);
            Assert.Equal(1000, (int)BalanceOf(Rows(excel.responseObject[0].dtasstring), asha)["Balance"]);
            // Only the "Total" row is checked. It equals receipt 1's cash.
            Assert.Equal(1000, total.responseObject[0].totalSummaryCounterList.Single(t => t.Particulars == "Total").Cash);
        }

        [Fact]
        public void AttendanceReportsCountTheMarkedDays()
        {
            // A day attendance mark for Asha in April, for her class and section, which the day
            // report should count as one present.
            Insert("INSERT INTO ralvinex.StudentAttendance (AttendanceType, BranchId, StudentId, ClassId, SectionId, AttendanceDate, Persent) VALUES ('Day', @0, @1, @2, @3, '2024-04-02', 1)", branchId, asha, classId, sectionId);
            int buildingId = Insert("INSERT INTO hostel.BuildingMaster (BranchId, BuildingName) VALUES (@0, 'Tagore')", branchId);
            int roomId = Insert("INSERT INTO hostel.RoomMaster (BranchId, BuildingId, BlockId, FloorId, RoomNo) VALUES (@0, @1, 0, 0, 'H1')", branchId, buildingId);
            int bedId = Insert("INSERT INTO hostel.BedMaster (BranchId, RoomId, BedNo) VALUES (@0, @1, 1)", branchId, roomId);
            // Ravi gets a bed in a room. The hostel attendance report is expected to list him, and
            // only him.
            Insert("INSERT INTO hostel.AssignBed (BranchId, BedId, StudentId) VALUES (@0, @1, @2)", branchId, bedId, ravi);
            // A hostel mark has no class or section; it is keyed by branch, student and date, with
            // Absent set.
            Insert("INSERT INTO ralvinex.StudentAttendance (AttendanceType, BranchId, StudentId, AttendanceDate, Absent) VALUES ('Hostel', @0, @1, '2024-04-02', 1)", branchId, ravi);

            var day = RouteWiseCollection._getInstance.GetAttendanceDayReport(new RouteWiseCollectionBO { BranchId = branchId, ClassId = classId, Month = 4 });
            var hostel = HostelRouteWiseCollection._getInstance.GetAttendanceDayHostelReport(new HostelRouteWiseCollectionBO { BranchId = branchId, Month = "4" });

            Assert.Equal(1, (int)BalanceOf(Rows(day.responseObject[0].dtasstring), asha)["Present"]);
            // Only Ravi has a bed and a hostel mark, so the hostel report holds a single row, with
            // one absence.
            Assert.Equal(1, (int)Rows(hostel.responseObject[0].dtasstring).Single()["Absent"]);
        }
    }
}
