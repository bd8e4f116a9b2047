/*
 * Runs integration tests of the fee workflows (collection, challans, slips, cancellation, online
 * and bank payments, other fees, refunds and gateway orders) against a live database that the
 * shared test base reaches through Insert and ConnectionString. Each test gets a fresh branch from
 * the constructor: one class and section, two fee heads, four fee months with a tuition amount per
 * month, and three students. Two of the students share one family id and the third has none. The
 * helpers turn months into saved receipts or challans and read back the due list and ledger. The
 * tests then assert on response codes, messages and the month lists those reads return.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BusinessLayer.GALMEVIO.API;
using BusinessLayer.GALMEVIO.BO;
using Xunit;

namespace BusinessLayer.Tests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so the constructor's setup runs once per test
    /// and no test sees another's rows.
    /// </summary>
    public class GALMEVIOCollectionTests : HostContext
    {
        /// <summary>
        /// Every id here is the value Insert returned for the row, except schoolId and family,
        /// which are derived from branchId in the constructor.
        /// </summary>
        private readonly int branchId, schoolId, classId, sectionId, tuitionId, fineId, asha, dev, kiran, family;

        public GALMEVIOCollectionTests()
        {
            // The branch row is inserted first because every later row and every derived id hangs
            // off its id.
            branchId = Insert("INSERT INTO dbo.BranchMaster (BranchName) VALUES ('Fee collection branch')");
            // The school id is offset from the branch id so each run gets its own value. With
            // branch 12, this gives 500012, which the pending-remark tests pass as Schoolid.
            schoolId = 500000 + branchId;
            // The family id uses a different offset so it cannot equal the school id for the same
            // branch. Branch 12 gives 700012, which is stored as the ACID of two students and
            // passed as Acid or family.ToString() in the family-wise calls.
            family = 700000 + branchId;
            // The school id is written back onto the branch so lookups that start from Schoolid
            // can reach this branch.
            Insert("UPDATE dbo.BranchMaster SET SchoolId = @0 WHERE BranchId = @1", schoolId, branchId);
            classId = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'V')", branchId);
            sectionId = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'A')", classId);
            // Two heads are created. Tuition is the one with monthly amounts; the fine head is
            // used only as the fee id for late fines, other fees and the other-amount save.
            tuitionId = Insert("INSERT INTO fee.FeeMaster (BranchId, FeeName) VALUES (@0, 'Tuition')", branchId);
            fineId = Insert("INSERT INTO fee.FeeMaster (BranchId, FeeName) VALUES (@0, 'Late fine')", branchId);
            // The loop index gives MonthOrder 1 to 4 and MonthValue 4 to 7. April is order 1 and
            // value 4, and July is order 4 and value 7. Tests pass month values (4, 5, 6) as
            // MonthId and month orders as MonthOrderTo or FirstMonthOrder.
            string[] months = { "April", "May", "June", "July" };
            for (int i = 0; i < months.Length; i++)
            {
                // MonthOrder sets the sequence the due lists follow. MonthValue is the key that
                // the fee structure rows and the save lines refer to.
                Insert("INSERT INTO fee.FeeMonthMaster (BranchId, MonthOrder, Months, MonthValue) VALUES (@0, @1, @2, @3)", branchId, i + 1, months[i], i + 4);
                // Tuition is 1000 for each of the four month values in this class, so a student
                // owes 4000 before any payment.
                Insert("INSERT INTO fee.AssignFeeStructure (BranchId, FeeId, MonthValue, ClassId, FeeAmount) VALUES (@0, @1, @2, @3, 1000)", branchId, tuitionId, i + 4, classId);
            }
            // Admission numbers embed the branch id, as in A-12-1, so tests can look a student up
            // by admission number without clashing with other runs.
            asha = Student("Asha Rao", "A-" + branchId + "-1", family);
            dev = Student("Dev Rao", "A-" + branchId + "-2", family);
            // ACID 0 leaves this student outside the family, so family-wise reads list only the
            // first two students.
            kiran = Student("Kiran Das", "A-" + branchId + "-3", 0);
        }

        /// <summary>
        /// Inserts a student into the test branch's only class and section and returns the id that
        /// Insert gives back.
        /// </summary>
        private int Student(string name, string admissionNo, int acid)
        {
            return Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, AdmissionNumber, FatherName, ACID) VALUES (@0, @1, @2, @3, @4, 'Ravi', @5)",
                branchId, classId, sectionId, name, admissionNo, acid);
        }

        /// <summary>
        /// Builds one save line per month value, each for 1000 gross, net and paid. Months 4 and 5
        /// give two lines, which together match a 2000 header amount.
        /// </summary>
        private static List<FeeSaveDetailsList> Lines(int branch, int student, int fee, params int[] months)
        {
            return months.Select(m => new FeeSaveDetailsList { BranchId = branch, StudentId = student, MonthId = m, FeeId = fee, GrossPayable = 1000, NetPayable = 1000, Paid = 1000 }).ToList();
        }

        /// <summary>
        /// Saves a receipt for the given month values in the tuition head and returns the raw
        /// response without checking it. Header amounts scale with the month count, so months 4 and
        /// 5 give Paid 2000.
        /// </summary>
        private ResponseFeeSaveMasterBO Pay(int student, string mode = "Cash", params int[] months)
        {
            // Only cheque mode sets PaidStatus to Cheque and a cheque number of C- plus the branch
            // id. The cheque-detail tests read that number and status back by admission number.
            return FeeSaveMaster._getInstance.FeeSave(new FeeSaveMasterBO
            {
                Action = "save", BranchId = branchId, StudentId = student, PaidDate = "05-04-2026", GrossPayable = 1000 * months.Length,
                NetPayable = 1000 * months.Length, Paid = 1000 * months.Length, PaymentMode = mode, PaidStatus = mode == "Cheque" ? "Cheque" : null,
                ChequeDDCardNo = mode == "Cheque" ? "C-" + branchId : null, feeSaveDetailsList = Lines(branchId, student, tuitionId, months)
            });
        }

        /// <summary>
        /// Saves a cash receipt and returns its number. The save reports the receipt number as the
        /// text of responseMessage.
        /// </summary>
        private int PaidReceipt(int student, params int[] months)
        {
            var saved = Pay(student, "Cash", months);
            // A failed save fails the test here rather than letting int.Parse throw on a
            // non-numeric message.
            Assert.Equal("1", saved.responseCode);
            return int.Parse(saved.responseMessage);
        }

        /// <summary>
        /// Saves a challan (a bill to be paid later) for the given month values and returns its
        /// number. Tests that cancel it or pay it online refer to it as CH, the branch id, a hyphen
        /// and this number.
        /// </summary>
        private int Challan(int student, params int[] months)
        {
            // Passes a header with an issue date and a due date but no payment mode. Paid and
            // NetPayable are 1000 per month, so months 4 and 5 give 2000.
            var saved = FeeSaveMaster._getInstance.ChallanSave(new FeeSaveMasterBO
            {
                Action = "save", BranchId = branchId, StudentId = student, IssueDate = "01-05-2026", PaidDate = "15-05-2026",
                Paid = 1000 * months.Length, NetPayable = 1000 * months.Length, feeSaveDetailsList = Lines(branchId, student, tuitionId, months)
            });
            Assert.Equal("1", saved.responseCode);
            return int.Parse(saved.responseMessage);
        }

        /// <summary>
        /// Reads a student's fee for the given action. MonthOrderTo limits the due months to those
        /// with order up to that value, and the default 0 is passed through unchanged. The helper
        /// checks the code and returns the first response object.
        /// </summary>
        private StudentFeeBO Fee(string action, int student, int monthOrderTo = 0)
        {
            // The same entry point takes other actions. The tests here pass only the read action,
            // "get student fee".
            var got = StudentFee._getInstance.AddUpdateGetStudentFee(new StudentFeeBO { Action = action, BranchId = branchId, StudentId = student, MonthOrderTo = monthOrderTo });
            Assert.Equal("1", got.responseCode);
            return got.responseObject[0];
        }

        /// <summary>
        /// Reads the student's full record (details, ledger of receipts, fee months and payable
        /// summary) and returns the first response object after checking the code.
        /// </summary>
        private StudentFeeBO Record(int student)
        {
            var got = StudentFee._getInstance.GetParticularStudentRecord(new StudentFeeBO { Action = "get student record", BranchId = branchId, StudentId = student });
            Assert.Equal("1", got.responseCode);
            return got.responseObject[0];
        }

        // ---------------- one test a job ----------------

        [Fact]
        public void StudentFee_DueMonthsShrinkOnceAMonthIsPaid()
        {
            // Month orders 1 and 2 are April and May, at 1000 each, so the payable summary is
            // 2000.
            StudentFeeBO before = Fee("get student fee", asha, 2);
            Assert.Equal(new[] { "April", "May" }, before.studentFeeList.Select(l => l.Months));
            Assert.Equal(2000, before.payableList.Single().NetPayable);

            // Pays month value 4, which is April.
            int receiptNo = PaidReceipt(asha, 4);

            // With April settled, the same window up to order 2 leaves only May.
            Assert.Equal(new[] { "May" }, Fee("get student fee", asha, 2).studentFeeList.Select(l => l.Months));
            StudentFeeBO record = Record(asha);
            Assert.Equal("Asha Rao", record.particularStudentRecordList.Single().StudentName);
            Assert.Equal(receiptNo, record.particularStudentLedgerList.Single().Receiptno);
            // The fee-month list still holds all four months after a payment, unlike the due list.
            Assert.Equal(4, record.particularStudentFeeMonthsList.Count);
            Assert.Equal("May", record.payableList.Single().FirstMonthName);
            // The record's payable covers every month still due, May to July at 1000 each, so
            // 3000, and the first of them is May.
            Assert.Equal(3000, record.payableList.Single().NetPayable);
            var detail = StudentFee._getInstance.GetParticularStudentDetail(new StudentFeeBO { BranchId = branchId, StudentId = asha });
            // The detail read shows the same single receipt, with no direct discount because none
            // was given.
            Assert.Equal(0, detail.responseObject[0].particularStudentLedgerList.Single().DirectDiscount);
        }

        [Fact]
        public void FeeSaveMaster_MultiModeAndFamilyReceiptsAreSaved()
        {
            // A multi-mode save splits the 1000 paid into 600 cash and 400 by cheque. The two
            // parts add up to the paid amount, which the rejection test shows is required.
            var holy = FeeSaveMaster._getInstance.FeeSaveHOly(new FeeSaveMasterBO
            {
                Action = "save", BranchId = branchId, StudentId = asha, Paid = 1000, NetPayable = 1000, PaymentMode = "Multi",
                feeSaveDetailsList = Lines(branchId, asha, tuitionId, 4),
                MultifeeSaveDetailsList = new List<MultifeeSaveDetailsList>
                {
                    new MultifeeSaveDetailsList { BranchId = branchId, StudentId = asha, PaymentMode = "Cash", Amount = 600 },
                    new MultifeeSaveDetailsList { BranchId = branchId, StudentId = asha, PaymentMode = "Cheque", BankName = "SBI", ReffNo = "77", Amount = 400, Chequedate = "01-04-2026" }
                }
            });
            // A family save carries one header per student and one pooled list of lines. The first
            // student pays month 5 and the second month 4, each for 1000, under one returned
            // receipt number.
            var together = FeeSaveMaster._getInstance.FeeSaveFamilyWise(new FeeSaveMasterBO
            {
                Action = "save",
                StudentFeeSaveList = new List<StudentFeeSaveList>
                {
                    new StudentFeeSaveList { BranchId = branchId, StudentId = asha, PaidDate = "01-05-2026", Paid = 1000 },
                    new StudentFeeSaveList { BranchId = branchId, StudentId = dev, PaidDate = "01-05-2026", Paid = 1000 }
                },
                feeSaveDetailsList = Lines(branchId, asha, tuitionId, 5).Concat(Lines(branchId, dev, tuitionId, 4)).ToList()
            });

            Assert.Equal("1", holy.responseCode);
            Assert.Equal("1", together.responseCode);
            var modes = FeeSlip._getInstance.GetFeeSlipMultiMode(new FeeSlipBO { Action = "getfeeslip", BranchId = branchId, Receiptno = int.Parse(holy.responseMessage), StudentId = asha });
            // The mode breakdown of the multi-mode receipt comes back in the order the modes were
            // saved.
            Assert.Equal(new[] { 600, 400 }, modes.responseObject[0].FeeMultiMode.Select(m => m.Amount));
            // The family slip is read by receipt number and family id, and it lists both students
            // on that receipt.
            var slips = FeeSlip._getInstance.FeeSlipFamilywise(new FeeSlipBO { Action = "getfeeslip", BranchId = branchId, Receiptno = int.Parse(together.responseMessage), Acid = family });
            Assert.Equal(new[] { "Asha Rao", "Dev Rao" }, slips.responseObject[0].feeSlipList.Select(s => s.StudentName));
        }

        [Fact]
        public void FeeSlip_PrintsTheReceiptWithItsLinesAndTotals()
        {
            // Months 4 and 5 give a 2000 receipt, which the slip reports as one line naming both
            // months and two detail lines.
            int receiptNo = PaidReceipt(asha, 4, 5);

            var slip = FeeSlip._getInstance.GetFeeSlip(new FeeSlipBO { Action = "getfeeslip", BranchId = branchId, Receiptno = receiptNo, StudentId = asha });
            // Bulk printing takes a list of branch, receipt and student triples. One entry gives
            // back one slip with the same receipt number.
            var bulk = FeeSlip._getInstance.BulkPrintChallan(new FeeSlipBO { Action = "getfeeslip", bulkPrintChallan = new List<BulkPrintChallan> { new BulkPrintChallan { BranchId = branchId, Receiptno = receiptNo, StudentId = asha } } });
            // Order 3 is June, and the family id selects both family students for the preview.
            var preview = FeeSlip._getInstance.ViewFeeSlipTotal(new FeeSlipBO { Action = "getfeeslip", BranchId = branchId, FirstMonthOrder = 3, Acid = family });

            Assert.Equal("1", slip.responseCode);
            Assert.Equal("April, May", slip.responseObject[0].feeSlipList.Single().Months);
            Assert.Equal(new[] { 4, 5 }, slip.responseObject[0].feeDetailsList.Select(d => (int)d.MonthId));
            Assert.Equal(2000, slip.responseObject[0].feeTotalList.Single().Paid);
            Assert.Equal(receiptNo, bulk.responseObject[0].feeSlipList.Single().Receiptno);
            // Asha still owes June; Dev April to June.
            Assert.Equal(4, preview.responseObject[0].StudentFeeList2.Count);
        }

        [Fact]
        public void FeeSlipMulti_ListsTheQuarterBillsThatVerificationMade()
        {
            // Verification makes quarter bills for the listed students of the class. Two students
            // give the message reporting 2 challans.
            var made = VerifiedChallanSaveMaster._getInstance.VerifiedChallanSave(new VerifiedChallanSaveMasterBO
            {
                Action = "save", BranchId = branchId, ClassId = classId, QuarterId = 1, CreatedBy = 1,
                StudentIdList = new List<StudentIdList> { new StudentIdList { StudentId = asha }, new StudentIdList { StudentId = kiran } }
            });
            // The class and quarter read lists every bill made for that quarter.
            var bills = FeeSlipMulti._getInstance.GetFeeSlipMulti2(new FeeSlipMultiBO { BranchId = branchId, ClassId = classId, Quarter = 1 });
            // StudentIdList is a string here, the student id as text, unlike the list of objects
            // the verification call takes.
            var one = FeeSlipMulti._getInstance.GetFeeSlipMulti2ParticularStudent(new FeeSlipMultiBO { Action = "get", BranchId = branchId, ClassId = classId, Quarter = 1, StudentIdList = kiran.ToString() });

            Assert.Equal("2 challan(s) generated", made.responseMessage);
            Assert.Equal(new[] { "Asha Rao", "Kiran Das" }, bills.responseObject[0].feeSlipList.Select(b => b.StudentName).OrderBy(n => n));
            // Six detail lines across two bills is three per student. Quarter 1 therefore spans
            // three monthly lines here.
            Assert.Equal(6, bills.responseObject[0].feeDetailsList.Count);
            Assert.Equal("Kiran Das", one.responseObject[0].feeSlipList.Single().StudentName);
            // That student's three lines at 1000 each total 3000, which the slip also gives in
            // words.
            Assert.Equal("Three Thousand", one.responseObject[0].feeTotalList.Single().InWord);
        }

        [Fact]
        public void VerifiedChallanSaveMaster_SkipsStudentsWithALiveChallanAndDeactivates()
        {
            // The same request object is sent twice, so the second call asks again for a student
            // who already has a live challan for quarter 2.
            var request = new VerifiedChallanSaveMasterBO { Action = "save", BranchId = branchId, ClassId = classId, QuarterId = 2, StudentIdList = new List<StudentIdList> { new StudentIdList { StudentId = dev } } };
            // The first call makes the challan, the repeat is refused, quarter 9 is refused, and
            // deactivating a student succeeds once and then is refused. The codes are compared in
            // that order on the last line.
            var first = VerifiedChallanSaveMaster._getInstance.VerifiedChallanSaveAmerican(request);
            var again = VerifiedChallanSaveMaster._getInstance.VerifiedChallanSaveAmerican(request);
            var badQuarter = VerifiedChallanSaveMaster._getInstance.VerifiedChallanSave(new VerifiedChallanSaveMasterBO { Action = "save", BranchId = branchId, ClassId = classId, QuarterId = 9, StudentIdList = request.StudentIdList });
            // Deactivation works per student and does not need a quarter.
            var left = VerifiedChallanSaveMaster._getInstance.DeactiveStudentFromSLC(new VerifiedChallanSaveMasterBO { BranchId = branchId, StudentId = kiran });
            var leftAgain = VerifiedChallanSaveMaster._getInstance.DeactiveStudentFromSLC(new VerifiedChallanSaveMasterBO { BranchId = branchId, StudentId = kiran });

            Assert.Equal(new[] { "1", "0", "0", "1", "0" }, new[] { first, again, badQuarter, left, leftAgain }.Select(r => r.responseCode));
        }

        [Fact]
        public void CancelReceipt_CancelledReceiptNoLongerSettlesTheMonth()
        {
            // A receipt settles April. A separate challan for May checks that challan cancellation
            // works beside receipt cancellation.
            int receiptNo = PaidReceipt(asha, 4);
            int challanNo = Challan(asha, 5);

            // A cancel without remarks is refused. The cancel with remarks succeeds, and a repeat
            // on the already cancelled receipt is refused.
            var noRemarks = CancelReceipt._getInstance.AssignCancelReceipt(new CancelReceiptBO { BranchId = branchId, ReceiptNo = receiptNo, CreatedBy = 1 });
            var cancelled = CancelReceipt._getInstance.AssignCancelReceipt(new CancelReceiptBO { BranchId = branchId, ReceiptNo = receiptNo, CancelRemarks = "Wrong month", CreatedBy = 1 });
            var twice = CancelReceipt._getInstance.AssignCancelReceipt(new CancelReceiptBO { BranchId = branchId, ReceiptNo = receiptNo, CancelRemarks = "Again", CreatedBy = 1 });
            // Challans are cancelled by their display number, built from CH, the branch id and the
            // challan number.
            var challan = CancelReceipt._getInstance.AssignCancelChallan(new CancelReceiptBO { BranchId = branchId, ChallanNo = "CH" + branchId + "-" + challanNo, CancelRemarks = "Left", CreatedBy = 1 });
            // Deleting the receipt fails because the student id given is not the one the receipt
            // belongs to.
            var deleted = CancelReceipt._getInstance.deleteStudentFeeWithReceiptNo(new CancelReceiptBO { BranchId = branchId, ReceiptNo = receiptNo, StudentId = dev, DeletedBy = 1 });

            Assert.Equal(new[] { "0", "1", "0", "1", "0" }, new[] { noRemarks, cancelled, twice, challan, deleted }.Select(r => r.responseCode));
            // Once the receipt is cancelled, April is due again for that student.
            Assert.Contains("April", Fee("get student fee", asha).studentFeeList.Select(l => l.Months));
            Assert.Equal("Challan cancelled successfully", challan.responseMessage);
        }

        [Fact]
        public void AdmNoWiseChallanDetail_ListsChallansAndChequesOfTheAdmissionNumber()
        {
            // A challan for month 4 and a cheque receipt for month 5 go to the same student, so
            // each lookup below returns exactly one row.
            int challanNo = Challan(dev, 4);
            Pay(dev, "Cheque", 5);

            // Both reads select by branch and admission number A-branch-2, not by student id.
            var challans = AdmNoWiseChallanDetail._getInstance.GetAdmNoWiseChallanDetail(new AdmNoWiseChallanDetailBO { BranchId = branchId, AdmissionNo = "A-" + branchId + "-2" });
            var cheques = AdmNoWiseChallanDetail._getInstance.GetAdmNoWiseChequeDetail(new AdmNoWiseChallanDetailBO { BranchId = branchId, AdmissionNo = "A-" + branchId + "-2" });

            var row = challans.responseObject[0].admNoWiseChallanDetailList.Single();
            // An unreceived challan shows status Unpaid and its 1000 amount under its display
            // number.
            Assert.Equal(("CH" + branchId + "-" + challanNo, "Unpaid", 1000), (row.ChallanDisplayNo, row.PaidStatus, row.Amount));
            Assert.Equal(("C-" + branchId, "Cheque"), (cheques.responseObject[0].admNoWiseChallanDetailList.Single().ChequeDDCardNo, cheques.responseObject[0].admNoWiseChallanDetailList.Single().PaidStatus));
        }

        [Fact]
        public void OnlineTransaction_SuccessfulPaymentReceivesTheChallan()
        {
            int challanNo = Challan(kiran, 4);

            // A failed gateway notice is still recorded with code 1, but it leaves April due.
            var failed = OnlineTransaction._getInstance.SaveOnlineTransaction(new OnlineTransactionBO { Action = "save", StudentId = kiran.ToString(), Amount = 1000, ChalanNo = "CH" + branchId + "-" + challanNo, tracking_id = "T1", order_status = "Failure" });
            Assert.Contains("April", Fee("get student fee", kiran).studentFeeList.Select(l => l.Months));
            // A second notice with status Success and a new tracking id settles the challan, so
            // April leaves the due list.
            var paid = OnlineTransaction._getInstance.SaveOnlineTransaction(new OnlineTransactionBO { Action = "save", StudentId = kiran.ToString(), Amount = 1000, ChalanNo = "CH" + branchId + "-" + challanNo, tracking_id = "T2", order_status = "Success" });
            // Student id 0 with no challan is refused with code 0.
            var unknown = OnlineTransaction._getInstance.SaveOnlineTransaction(new OnlineTransactionBO { Action = "save", StudentId = "0", order_status = "Success" });

            Assert.Equal(new[] { "1", "1", "0" }, new[] { failed, paid, unknown }.Select(r => r.responseCode));
            Assert.DoesNotContain("April", Fee("get student fee", kiran).studentFeeList.Select(l => l.Months));
        }

        [Fact]
        public void OtherFeeSaveMaster_SavedOtherFeeIsListedAndUpdated()
        {
            // The save request carries its numbers as strings. The response returns the saved row,
            // whose Id the update then targets.
            var saved = OtherFeeSaveMaster._getInstance.OtherFeeSave(new OtherFeeSaveBO { Action = "save", BranchId = branchId, StudentId = asha.ToString(), Month = "July", OtherFeeId = fineId.ToString(), Amount = "250", Remarks = "Trip" });
            int id = saved.responseObject[0].OtherFeeList.Single().Id;
            // The update sends the month as the number 8. The listing shows it as August, so the
            // stored month is turned into its name on reading.
            var updated = OtherFeeSaveMaster._getInstance.OtherFeeSave(new OtherFeeSaveBO { Action = "update", Id = id, BranchId = branchId, StudentId = asha.ToString(), Month = "8", OtherFeeId = fineId.ToString(), Amount = "300", Remarks = "Trip" });
            // A non-numeric amount is refused with code 0 and adds no row. The listing then holds
            // only the updated row.
            var bad = OtherFeeSaveMaster._getInstance.OtherFeeSave(new OtherFeeSaveBO { Action = "save", BranchId = branchId, StudentId = asha.ToString(), Month = "July", OtherFeeId = fineId.ToString(), Amount = "abc" });
            var listed = OtherFeeSaveMaster._getInstance.OtherFeeSave(new OtherFeeSaveBO { Action = "get", BranchId = branchId });
            // A new other fee has no payment yet, so its status reads Unpaid.
            var status = OtherFeeSaveMaster._getInstance.OtherFeeSave(new OtherFeeSaveBO { Action = "orderstatus", BranchId = branchId, StudentId = asha.ToString() });

            Assert.Equal("1", updated.responseCode);
            Assert.Equal("0", bad.responseCode);
            OtherFeeList row = listed.responseObject[0].OtherFeeList.Single();
            // The list joins the fee head name, here the fine head created in the constructor.
            Assert.Equal(("August", "300", "Late fine"), (row.Month, row.Amount, row.FeeName));
            Assert.Equal("Unpaid", status.responseObject[0].OtherFeeList.Single().FeeStatus);
        }

        [Fact]
        public void SecurityRefund_SaveUpdateStatusAndListByDate()
        {
            // The type name is written in full because SecurityRefund names both the API class and
            // the business object.
            var saved = BusinessLayer.GALMEVIO.API.SecurityRefund._getInstance.SaveUpdateGetSecurityRefund(new SecurityRefundBO
            {
                Action = "save", ObjectSecurityRefundList = new List<BusinessLayer.GALMEVIO.BO.SecurityRefund> { new BusinessLayer.GALMEVIO.BO.SecurityRefund { BranchId = branchId, StudentId = kiran, Status = "Refund", SecurityStatus = "Pending", Amount = "5000", DeactiveStudent = "Yes", InsertedUserID = 1 } }
            });
            int id = saved.responseObject[0].ObjectSecurityRefundList.Single().SecurityRefundId;
            // A second save for the same student while a refund exists is refused with code 0.
            var twice = BusinessLayer.GALMEVIO.API.SecurityRefund._getInstance.SaveUpdateGetSecurityRefund(new SecurityRefundBO
            {
                Action = "save", ObjectSecurityRefundList = new List<BusinessLayer.GALMEVIO.BO.SecurityRefund> { new BusinessLayer.GALMEVIO.BO.SecurityRefund { BranchId = branchId, StudentId = kiran, Amount = "1" } }
            });
            // The update changes the amount from 5000 to 4500 on the row found by its id.
            BusinessLayer.GALMEVIO.API.SecurityRefund._getInstance.SaveUpdateGetSecurityRefund(new SecurityRefundBO
            {
                Action = "update", ObjectSecurityRefundList = new List<BusinessLayer.GALMEVIO.BO.SecurityRefund> { new BusinessLayer.GALMEVIO.BO.SecurityRefund { SecurityRefundId = id, BranchId = branchId, StudentId = kiran, Status = "Refund", Amount = "4500" } }
            });
            // The status update sets only SecurityStatus on that id.
            BusinessLayer.GALMEVIO.API.SecurityRefund._getInstance.SaveUpdateGetSecurityRefund(new SecurityRefundBO
            {
                Action = "statusupdate", ObjectSecurityRefundList = new List<BusinessLayer.GALMEVIO.BO.SecurityRefund> { new BusinessLayer.GALMEVIO.BO.SecurityRefund { SecurityRefundId = id, StudentId = kiran, SecurityStatus = "Refunded" } }
            });
            // The listing filters by date in day-month-year form. Today as both ends selects the
            // rows saved in this test.
            string today = DateTime.Today.ToString("dd-MM-yyyy");
            var listed = BusinessLayer.GALMEVIO.API.SecurityRefund._getInstance.SaveUpdateGetSecurityRefund(new SecurityRefundBO
            {
                Action = "get", ObjectSecurityRefundList = new List<BusinessLayer.GALMEVIO.BO.SecurityRefund> { new BusinessLayer.GALMEVIO.BO.SecurityRefund { BranchId = branchId, FromDate = today, ToDate = today } }
            });

            Assert.Equal("0", twice.responseCode);
            var row = listed.responseObject[0].ObjectSecurityRefundList.Single();
            Assert.Equal(("4500", "Refunded", "Kiran Das"), (row.Amount, row.SecurityStatus, row.StudentName));
            // The first save asked for the student to be deactivated.
            var inactive = StudentFee._getInstance.GetParticularStudentRecordForApp(new StudentFeeBO { Action = "get student record", BranchId = branchId, StudentId = kiran });
            Assert.Equal("1", inactive.responseCode); // the record stays readable; the student is out of the family/class lists
        }

        [Fact]
        public void StaffFee_OtherChallanIsReceivedAndMadeUnpaid()
        {
            // An outside challan is inserted directly as Unpaid. Its id serves as the receipt
            // number in every call below.
            int id = Insert("INSERT INTO dbo.OtherChallan (BranchId, Name, Amount, PaidStatus) VALUES (@0, 'Bus pass', '500', 'Unpaid')", branchId);
            // Builds the request for each action. Only Action changes between calls, so paid, get
            // and unpaid all address the same challan.
            StaffFeeBO Call(string action) => new StaffFeeBO { Action = action, BranchId = branchId, ReceiptNo = id.ToString(), PaidDate = "02-06-2026", PaymentMode = "Cash", CreatedBy = 1 };

            var paid = StaffFee._getInstance.StaffChallanFee(Call("paid"));
            // Receiving an already paid challan is refused with code 0.
            var twice = StaffFee._getInstance.StaffChallanFee(Call("paid"));
            var got = StaffFee._getInstance.StaffChallanFee(Call("get"));
            Assert.Equal(("Paid", "02-06-2026"), (got.responseObject[0].FeeCancelReport.Single().PaidStatus, got.responseObject[0].FeeCancelReport.Single().PaidDate));
            // Marking it unpaid takes no output check; the read that follows shows the status
            // returned to Unpaid.
            StaffFee._getInstance.StaffChallanFee(Call("unpaid"));
            var after = StaffFee._getInstance.StaffChallanFee(Call("get"));

            Assert.Equal(new[] { "1", "0" }, new[] { paid.responseCode, twice.responseCode });
            Assert.Equal("Unpaid", after.responseObject[0].FeeCancelReport.Single().PaidStatus);
        }

        [Fact]
        public void UploadFeeBankExcel_BankPaymentBecomesAReceipt()
        {
            // One bank row for 2500 becomes one receipt. The ledger then shows that amount and the
            // bank's payment date.
            var uploaded = UploadFeeBankExcel._getInstance.ImportFeeByExcel(new UploadFeeBankExcelBO
            {
                FeeBankExcel = new List<ExcelFeeDetailsImport> { new ExcelFeeDetailsImport { StudentID = dev, PaymentDate = "03-06-2026", CourseTerm = "Term 1", BankName = "HDFC", LateFeePaid = "0", TotalAmount = 2500, SCHOOLFEE = 2500 } }
            });

            Assert.Equal("1", uploaded.responseCode);
            ParticularStudentLedgerList ledger = Record(dev).particularStudentLedgerList.Single();
            Assert.Equal((2500, "03-06-2026"), (ledger.Paid, ledger.PaidDate));
            // The first row names student -1, which does not exist. The upload reports Student not
            // found with code 0, even though the second row names a real student.
            var unknownFirst = UploadFeeBankExcel._getInstance.ImportFeeByExcel(new UploadFeeBankExcelBO
            {
                FeeBankExcel = new List<ExcelFeeDetailsImport> { new ExcelFeeDetailsImport { StudentID = -1, TotalAmount = 100 }, new ExcelFeeDetailsImport { StudentID = dev, PaymentDate = "04-06-2026", TotalAmount = 100 } }
            });
            Assert.Equal(("0", "Student not found"), (unknownFirst.responseCode, unknownFirst.responseMessage));
        }

        [Fact]
        public void StudentFee2_WithoutHeadRecordCancelListAndModifySlip()
        {
            // A lump receipt has no fee lines. Paid 700 is recorded on the ledger, and the 200
            // other fee with its remark is passed alongside.
            var lump = FeeSaveMaster._getInstance.FeeSaveWithoutHead(new FeeSaveMasterBO { Action = "save", BranchId = branchId, StudentId = dev, Paid = 700, OtherFee = 200, OtherFeeRemarks = "Books", feeSaveDetailsList = new List<FeeSaveDetailsList>() });
            int receiptNo = int.Parse(lump.responseMessage);
            var record = StudentFee._getInstance.GetParticularStudentRecordWithoutHead(new StudentFeeBO { Action = "get student record", BranchId = branchId, StudentId = dev });
            Assert.Equal(700, record.responseObject[0].particularStudentLedgerList.Single().Paid);

            // The update changes payment mode, date and remarks on the existing receipt number.
            // The get call reads back the changed values.
            StudentFee._getInstance.ModifySlip(new StudentFeeBO { Action = "update", BranchId = branchId, ReceiptNo = receiptNo.ToString(), PaidDate = "09-04-2026", PaymentMode = "UPI", Remarks = "fixed", CreatedBy = 1 });
            var modified = StudentFee._getInstance.ModifySlip(new StudentFeeBO { Action = "get", BranchId = branchId, ReceiptNo = receiptNo.ToString() });
            Assert.Equal(("UPI", "09-04-2026"), (modified.responseObject[0].FeeCancelReport.Single().PaymentMode, modified.responseObject[0].FeeCancelReport.Single().PaidDate));

            // The cancel gives remarks, which a cancel needs to succeed. The cancel report then
            // lists the receipt with those remarks.
            CancelReceipt._getInstance.AssignCancelReceipt(new CancelReceiptBO { BranchId = branchId, ReceiptNo = receiptNo, CancelRemarks = "Duplicate", CreatedBy = 1 });
            var cancelled = StudentFee._getInstance.GetFeeCancelReceipt(new StudentFeeBO { BranchId = branchId });
            Assert.Equal(("Duplicate", receiptNo), (cancelled.responseObject[0].FeeCancelReport.Single().CancelRemarks, cancelled.responseObject[0].FeeCancelReport.Single().Receiptno));
        }

        [Fact]
        public void StudentFee3_ChallanIsReceivedWithLateFineAndMadeUnpaid()
        {
            // The challan covers months 4 and 5 for 2000. Call builds each request, with a late
            // fine under the fine head.
            int challanNo = Challan(asha, 4, 5);
            StudentFeeBO Call(string action, int fine = 0) => new StudentFeeBO { Action = action, BranchId = branchId, ReceiptNo = challanNo.ToString(), PaidDate = "20-05-2026", PaymentMode = "Cash", FeeId = fineId, LateFine = fine, CreatedBy = 1 };

            // Receiving with a 50 fine makes the paid amount 2050. A second receive is refused.
            var received = StudentFee._getInstance.ModifyChallanFee(Call("paid", 50));
            var twice = StudentFee._getInstance.ModifyChallanFee(Call("paid"));
            var got = StudentFee._getInstance.ModifyChallanFee(Call("get"));
            // The invoice list for month value 5 shows the same challan at 2050.
            var invoices = StudentFee._getInstance.GetAllInvoiceAmerican(new StudentFeeBO { Action = "get", BranchId = branchId, ClassId = classId, MonthId = 5 });
            Assert.Equal(new[] { "1", "0" }, new[] { received.responseCode, twice.responseCode });
            Assert.Equal((2050, "Paid"), (got.responseObject[0].FeeCancelReport.Single().Paid, got.responseObject[0].FeeCancelReport.Single().PaidStatus));
            Assert.Equal(2050, invoices.responseObject[0].allChallanList.Single().Paid);
            // The received challan settles April.
            Assert.DoesNotContain("April", Fee("get student fee", asha).studentFeeList.Select(l => l.Months));

            // Making the challan unpaid drops the fine, so the ledger shows 2000 again, and puts
            // April back on the due list.
            StudentFee._getInstance.ModifyChallanFee(Call("unpaid"));
            var record = StudentFee._getInstance.GetParticularStudentChallanRecord(new StudentFeeBO { Action = "get student record", BranchId = branchId, StudentId = asha });
            ParticularStudentLedgerList challan = record.responseObject[0].particularStudentLedgerList.Single();
            Assert.Equal(("Unpaid", 2000), (challan.PaidStatus, challan.Paid));
            Assert.Contains("April", Fee("get student fee", asha).studentFeeList.Select(l => l.Months));
        }

        [Fact]
        public void StudentFee3_ChequeIsClearedOnce()
        {
            // The cheque receipt's number comes back as text and is passed on as text.
            string receiptNo = Pay(asha, "Cheque", 4).responseMessage;
            // The cheque row's Id, read by admission number, is what ModifyChequeFee needs
            // alongside the receipt number.
            int id = AdmNoWiseChallanDetail._getInstance.GetAdmNoWiseChequeDetail(new AdmNoWiseChallanDetailBO { BranchId = branchId, AdmissionNo = "A-" + branchId + "-1" }).responseObject[0].admNoWiseChallanDetailList.Single().Id;
            // Clearing succeeds once. A second clear of the same cheque is refused, and the status
            // then reads Paid.
            var cleared = StudentFee._getInstance.ModifyChequeFee(new StudentFeeBO { Id = id, BranchId = branchId, ReceiptNo = receiptNo, CreatedBy = 1 });
            var again = StudentFee._getInstance.ModifyChequeFee(new StudentFeeBO { Id = id, BranchId = branchId, ReceiptNo = receiptNo, CreatedBy = 1 });

            Assert.Equal(new[] { "1", "0" }, new[] { cleared.responseCode, again.responseCode });
            Assert.Equal("Paid", AdmNoWiseChallanDetail._getInstance.GetAdmNoWiseChequeDetail(new AdmNoWiseChallanDetailBO { BranchId = branchId, AdmissionNo = "A-" + branchId + "-1" }).responseObject[0].admNoWiseChallanDetailList.Single().PaidStatus);
        }

        [Fact]
        public void StudentFee4_ChallanListChequeBounceScholarAndPendingRemarks()
        {
            // Month value 6 is June. Only that challan exists for June, so the challan list for
            // month 6 holds one row.
            int challanNo = Challan(dev, 6);
            int receiptNo = PaidReceipt(asha, 4);
            var challans = StudentFee._getInstance.GetAllChallanModel(new StudentFeeBO { Action = "get", BranchId = branchId, ClassId = classId, MonthId = 6 });
            Assert.Equal(("Dev Rao", challanNo), (challans.responseObject[0].allChallanList.Single().StudentName, challans.responseObject[0].allChallanList.Single().Receiptno));

            // Cheque details are attached to the paid receipt by number and are then found by
            // cheque number alone.
            StudentFee._getInstance.DisplayChequeDetails(new StudentFeeBO { Action = "update", BranchId = branchId, ReceiptNo = receiptNo.ToString(), chequeNo = "Q" + branchId, BankName = "PNB", PaymentMode = "Cheque" });
            var byCheque = StudentFee._getInstance.DisplayChequeDetails(new StudentFeeBO { Action = "get", BranchId = branchId, chequeNo = "Q" + branchId });
            // dtasstring holds the rows as JSON text, so the test searches it for the field and
            // value.
            Assert.Contains("\"BankName\":\"PNB\"", byCheque.responseObject[0].dtasstring);
            // A bounce with a 200 fine undoes the payment, and April becomes due again.
            var bounced = StudentFee._getInstance.SearchByReceiptNo(new StudentFeeBO { Action = "ChequeBounce", BranchId = branchId, ReceiptNo = receiptNo.ToString(), FineAmount = 200, CreatedBy = 1 });
            Assert.Equal("1", bounced.responseCode);
            Assert.Contains("April", Fee("get student fee", asha).studentFeeList.Select(l => l.Months));

            // Remarks are keyed by school id and admission number. An unknown admission number is
            // refused with code 0.
            var remark = StudentFee._getInstance.SavePendingFeeRemarks(new StudentFeeBO { Schoolid = schoolId, AdmissionNo = "A-" + branchId + "-1", Remarks = "Pays on the 10th" });
            var unknown = StudentFee._getInstance.SavePendingFeeRemarks(new StudentFeeBO { Schoolid = schoolId, AdmissionNo = "nobody", Remarks = "x" });
            var scholar = StudentFee._getInstance.GetParticularStudentRecordScholar(new StudentFeeBO { Action = "get student record with admno", BranchId = branchId, Admno = "A-" + branchId + "-1" });
            Assert.Equal(new[] { "1", "0" }, new[] { remark.responseCode, unknown.responseCode });
            ParticularStudentRecordList student = scholar.responseObject[0].particularStudentRecordList.Single();
            // After a remark is saved, the lookup by admission number returns 1 in
            // BalancePopupFlagAdmno and the saved text in PendingRemarks.
            Assert.Equal(("Asha Rao", 1, "Pays on the 10th"), (student.StudentName, student.BalancePopupFlagAdmno, student.PendingRemarks));
        }

        [Fact]
        public void StudentFee5_AdmissionAppPaidMonthsMultiModeAndRemarks()
        {
            // April and May are paid, so the app record's due list holds only June and July.
            int receiptNo = PaidReceipt(dev, 4, 5);
            var byAdmNo = StudentFee._getInstance.GetParticularStudentRecordWithAdmission(new StudentFeeBO { Action = "get student record", BranchId = branchId, Admno = "A-" + branchId + "-2" });
            var app = StudentFee._getInstance.GetParticularStudentRecordForApp(new StudentFeeBO { Action = "get student record", BranchId = branchId, StudentId = dev });
            var months = StudentFee._getInstance.GetPaidMonthStudentwise(new StudentFeeBO { BranchId = branchId, StudentId = dev });
            // The multi-mode slip for a single cash receipt still reports the full 2000 paid, in
            // JSON text.
            var slip = StudentFee._getInstance.ModifySlipMultiMode(new StudentFeeBO { Action = "get", BranchId = branchId, ReceiptNo = receiptNo.ToString() });
            StudentFee._getInstance.SavePendingFeeRemarks(new StudentFeeBO { Schoolid = schoolId, AdmissionNo = "A-" + branchId + "-2", Remarks = "Call father" });
            var remarks = StudentFee._getInstance.GetPendingFeeRemarks(new StudentFeeBO { Action = "Get", Schoolid = schoolId });
            // Delete removes the only remark of this school, and its reply says no record is left.
            var removed = StudentFee._getInstance.GetPendingFeeRemarks(new StudentFeeBO { Action = "Delete", Schoolid = schoolId, AdmissionNo = "A-" + branchId + "-2" });

            Assert.Equal("Dev Rao", byAdmNo.responseObject[0].particularStudentRecordList.Single().StudentName);
            Assert.Equal(new[] { "June", "July" }, app.responseObject[0].studentFeeList.Select(l => l.Months));
            Assert.Contains("\"Months\":\"May\"", months.responseObject[0].dtasstring);
            Assert.Contains("\"Paid\":2000", slip.responseObject[0].dtasstring);
            Assert.Equal("Call father", remarks.responseObject[0].PendingRemarks.Single().Remarks);
            Assert.Equal("No Record Found !", removed.responseMessage); // the school has no remark left
        }

        [Fact]
        public async System.Threading.Tasks.Task StudentFee6_DeletedReceiptsDetailsFamilyFeeAndNoGatewayOrders()
        {
            // The receipt's details list its head by name in the JSON text before the receipt is
            // deleted.
            int receiptNo = PaidReceipt(asha, 4);
            var details = StudentFee._getInstance.GetReceiptDetails(new StudentFeeBO { BranchId = branchId, ReceiptNo = receiptNo.ToString() });
            Assert.Contains("\"FeeName\":\"Tuition\"", details.responseObject[0].dtasstring);
            // This delete names the receipt's own student. The deleted-receipt report then lists
            // it.
            CancelReceipt._getInstance.deleteStudentFeeWithReceiptNo(new CancelReceiptBO { BranchId = branchId, ReceiptNo = receiptNo, StudentId = asha, DeletedBy = 1 });
            var deleted = StudentFee._getInstance.GetFeedeleteReceipt(new StudentFeeBO { BranchId = branchId });
            Assert.Equal(receiptNo, deleted.responseObject[0].FeeCancelReport.Single().Receiptno);

            // With the receipt deleted, both family students owe April at order 1, so the family
            // payable is 2 × 1000 = 2000.
            var familyFee = StudentFee._getInstance.AddUpdateGetStudentFeeFamilyWise(new StudentFeeBO { Action = "get student fee", BranchId = branchId, Acid = family.ToString(), MonthOrderTo = 1 });
            Assert.Equal(2000, familyFee.responseObject[0].payableList.Single().NetPayable);

            // No receipt of the branch waits on a gateway order, so no gateway is asked.
            var orders = await StudentFee._getInstance.UnPaidOrCancelReceiptsByBranchId(new StudentFeeBO { BranchId = branchId });
            Assert.Empty(orders);
        }

        [Fact]
        public void StudentFee7_FamilyRecordPreviousReceiptsAndCheckingButton()
        {
            // Only April is paid, for the first student.
            PaidReceipt(asha, 4);
            var record = StudentFee._getInstance.GetParticularStudentRecordFamilyWise(new StudentFeeBO { Action = "get student record", BranchId = branchId, Acid = family.ToString() });
            var previous = StudentFee._getInstance.PreviousStudentreceiptFamilyWise(new StudentFeeBO { BranchId = branchId, Acid = family.ToString() });
            var all = StudentFee._getInstance.AddUpdateGetStudentFeeWithcheckingbutton(new StudentFeeBO { Action = "get student fee", BranchId = branchId, StudentId = asha, Check = 1 });
            var due = StudentFee._getInstance.GetParticularStudentRecordWithcheckingbutton(new StudentFeeBO { Action = "get student record", BranchId = branchId, StudentId = asha, Check = 0 });

            Assert.Equal(new[] { "Asha Rao", "Dev Rao" }, record.responseObject[0].particularStudentRecordList.Select(s => s.StudentName));
            // The family record lists due months of both students. Three for the first (May to
            // July) plus four for the second gives 7.
            Assert.Equal(7, record.responseObject[0].studentFeeList.Count);
            // The previous-receipt read finds the single family receipt.
            Assert.Single(previous.responseObject[0].particularStudentLedgerList);
            Assert.Equal(0, all.responseObject[0].studentFeeList.Single(l => l.Months == "April").NetPayable);
            Assert.DoesNotContain("April", due.responseObject[0].studentFeeList.Select(l => l.Months));
        }

        [Fact]
        public void StudentFee8_RecordByAdmissionNumberWithCheckingButton()
        {
            // April is paid, yet Check = 1 still lists all four months.
            PaidReceipt(kiran, 4);
            var all = StudentFee._getInstance.GetParticularStudentRecordWithAdmissionandcheckingbutton(new StudentFeeBO { Action = "get student record", BranchId = branchId, Admno = "A-" + branchId + "-3", Check = 1 });
            // An admission number that matches no student gives code 0.
            var unknown = StudentFee._getInstance.GetParticularStudentRecordWithAdmissionandcheckingbutton(new StudentFeeBO { Action = "get student record", BranchId = branchId, Admno = "nobody" });

            Assert.Equal(4, all.responseObject[0].studentFeeList.Count);
            Assert.Equal("0", unknown.responseCode);
        }

        // ---------------- rules ----------------

        [Fact]
        public void Dues_ApplyConcessionAndOptionalHeadsAssignedToTheStudent()
        {
            // The concession gives 10 percent off tuition, linked to the second student only.
            int cid = Insert("INSERT INTO fee.ConcessionMaster (BranchId, ConcessionName) VALUES (@0, 'Staff ward')", branchId);
            Insert("INSERT INTO fee.ConcessionDetail (Cid, FeeId, Percentage) VALUES (@0, @1, 10)", cid, tuitionId);
            Insert("INSERT INTO fee.StudentConcession (BranchId, StudentId, Cid) VALUES (@0, @1, @2)", branchId, dev, cid);
            // Lab is an optional head with 300 for month value 4, and only the second student is
            // assigned to it.
            int labId = Insert("INSERT INTO fee.FeeMaster (BranchId, FeeName, Optional) VALUES (@0, 'Lab', 'Yes')", branchId);
            Insert("INSERT INTO fee.AssignFeeStructure (BranchId, FeeId, MonthValue, ClassId, FeeAmount) VALUES (@0, @1, 4, @2, 300)", branchId, labId, classId);
            Insert("INSERT INTO fee.StudentOptionalFee (BranchId, StudentId, FeeId, MonthValue) VALUES (@0, @1, @2, 4)", branchId, dev, labId);

            // Month order 1 limits both reads to April.
            StudentFeeBO devFee = Fee("get student fee", dev, 1);
            StudentFeeBO ashaFee = Fee("get student fee", asha, 1);

            // Tuition 1000 less 10 percent gives a concession of 100 and a net of 900.
            Assert.Equal((1000, 100, 900), (devFee.studentFeeList.Single(l => l.FeeId == tuitionId).GrossPayable, devFee.studentFeeList.Single(l => l.FeeId == tuitionId).Concession, devFee.studentFeeList.Single(l => l.FeeId == tuitionId).NetPayable));
            // The April payable is 900 tuition plus 300 lab, which is 1200.
            Assert.Equal(1200, devFee.payableList.Single().NetPayable);
            // The first student is not assigned the optional head, so Lab is absent from that
            // student's fee lines.
            Assert.DoesNotContain(ashaFee.studentFeeList, l => l.FeeId == labId);
        }

        [Fact]
        public void Save_RejectsUnknownStudentMissingLinesNegativeAmountsAndBadModes()
        {
            // Each save variant is fed one bad input: student 0, no lines, a negative paid amount,
            // and modes summing to 100 against 1000 paid.
            var unknown = FeeSaveMaster._getInstance.FeeSave(new FeeSaveMasterBO { Action = "save", BranchId = branchId, StudentId = 0, Paid = 1000, feeSaveDetailsList = Lines(branchId, 0, tuitionId, 4) });
            var noLines = FeeSaveMaster._getInstance.FeeSaveAmerican(new FeeSaveMasterBO { Action = "save", BranchId = branchId, StudentId = asha, Paid = 1000, feeSaveDetailsList = new List<FeeSaveDetailsList>() });
            var negative = FeeSaveMaster._getInstance.ChallanSaveAmerican(new FeeSaveMasterBO { Action = "save", BranchId = branchId, StudentId = asha, Paid = -5, feeSaveDetailsList = Lines(branchId, asha, tuitionId, 4) });
            var modes = FeeSaveMaster._getInstance.FeeSaveHOlyWithoutdate(new FeeSaveMasterBO
            {
                Action = "save", BranchId = branchId, StudentId = asha, Paid = 1000, feeSaveDetailsList = Lines(branchId, asha, tuitionId, 4),
                MultifeeSaveDetailsList = new List<MultifeeSaveDetailsList> { new MultifeeSaveDetailsList { BranchId = branchId, StudentId = asha, PaymentMode = "Cash", Amount = 100 } }
            });
            // Only the save with a manual receipt number is valid input. It succeeds, and the due
            // list up to order 1 is then empty, so April is settled.
            var dps = FeeSaveMaster._getInstance.FeeSaveDps(new FeeSaveMasterBO { Action = "save", BranchId = branchId, StudentId = asha, Paid = 1000, ManualReceiptNo = "M-1", feeSaveDetailsList = Lines(branchId, asha, tuitionId, 4) });

            Assert.Equal(("Student not found", "No fee details given", "Amount cannot be negative"), (unknown.responseMessage, noLines.responseMessage, negative.responseMessage));
            Assert.Equal("The payment modes do not add up to the paid amount", modes.responseMessage);
            Assert.Equal("1", dps.responseCode);
            Assert.Empty(Fee("get student fee", asha, 1).studentFeeList);
        }

        [Fact]
        public void FamilySave_IsAllOrNone()
        {
            // Both students have headers, but lines exist only for the first. The family save is
            // refused as a whole.
            var failed = FeeSaveMaster._getInstance.FeeSaveFamilyWise(new FeeSaveMasterBO
            {
                Action = "save",
                StudentFeeSaveList = new List<StudentFeeSaveList> { new StudentFeeSaveList { BranchId = branchId, StudentId = asha, Paid = 1000 }, new StudentFeeSaveList { BranchId = branchId, StudentId = dev, Paid = 1000 } },
                feeSaveDetailsList = Lines(branchId, asha, tuitionId, 4)
            });

            Assert.Equal(("0", "No fee details given"), (failed.responseCode, failed.responseMessage));
            // The first student's ledger stays empty, so the part with lines was not kept either.
            Assert.Empty(Record(asha).particularStudentLedgerList);
        }

        [Fact]
        public void Challan_PaidOneCannotBeCancelledAndOtherAmountsNeedKnownStudents()
        {
            int challanNo = Challan(dev, 4);
            // The challan is received before the cancel and late-fee calls.
            StudentFee._getInstance.ModifyChallanFee(new StudentFeeBO { Action = "paid", BranchId = branchId, ReceiptNo = challanNo.ToString(), PaidDate = "10-05-2026", PaymentMode = "Cash" });
            // The cancel passes the bare challan number, and the reply shows that the challan was
            // found and refused because it is paid.
            var cancel = CancelReceipt._getInstance.AssignCancelChallan(new CancelReceiptBO { BranchId = branchId, ChallanNo = challanNo.ToString(), CancelRemarks = "x" });
            // Changing the late fee is allowed only while a challan is unpaid.
            var lateFee = StudentFee._getInstance.ModifyChallanFee(new StudentFeeBO { Action = "modifylatefee", BranchId = branchId, ReceiptNo = challanNo.ToString(), LateFine = 20 });
            // Other amounts are saved per student, and student 0 is refused.
            var other = FeeSaveMaster._getInstance.SaveStudentOtherAmount(new FeeSaveMasterBO { BranchId = branchId, CreatedBy = 1, SaveFee = new List<SaveFee> { new SaveFee { Amount = 100, StudentId = 0, Feeid = fineId, Monthid = 4 } } });

            Assert.Equal("Challan is Paid and cannot be cancelled", cancel.responseMessage);
            Assert.Equal("Late fee can be changed only on an unpaid challan", lateFee.responseMessage);
            Assert.Equal("Student not found", other.responseMessage);
        }

        [Fact]
        public void Gateway_ListsOrdersWaitingWithTheBranchKeysAndMarksOnePaidOnce()
        {
            // The branch gets gateway keys, and the challan gets an order id. Together these make
            // it a receipt waiting on a gateway order.
            Insert("INSERT INTO fee.PaymentGatewaySetting (BranchId, keyValue, secretkey) VALUES (@0, 'key', 'secret')", branchId);
            int challanNo = Challan(kiran, 4);
            Insert("UPDATE fee.FeeReceipt SET OrderId = 'order_ABC' WHERE BranchId = @0 AND ReceiptNo = @1", branchId, challanNo);

            // The stored procedures are called directly to see the rows and codes the gateway path
            // gets, without asking any gateway.
            var executor = new dal.CommandExecutor(ConnectionString, true);
            DataSet ds = new DataSet();
            var list = new dal.SpParameters(dal.RdbmsType.SqlServer);
            list.Add("@BranchId", DbType.Int32, branchId, ParameterDirection.Input);
            // The procedure reports its outcome through these two output parameters.
            list.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
            list.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
            // The result table is named StudentMaster in the data set, and only the first table is
            // read.
            executor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.UnPaidOrCancelReceiptsByBranchId", ds, new[] { "StudentMaster" }, list);
            // Exactly one waiting receipt is expected, carrying the branch keys, the order id, the
            // challan number and its student.
            DataRow row = ds.Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal(("key", "secret", "order_ABC", challanNo, kiran), ((string)row["keyValue"], (string)row["secretkey"], (string)row["orderid"], Convert.ToInt32(row["receiptno"]), Convert.ToInt32(row["StudentId"])));

            // Marks the waiting receipt as paid for that student and returns the procedure's
            // output code as text.
            string Mark()
            {
                var mark = new dal.SpParameters(dal.RdbmsType.SqlServer);
                mark.Add("@BranchId", DbType.Int32, branchId, ParameterDirection.Input);
                mark.Add("@StudentId", DbType.Int32, kiran, ParameterDirection.Input);
                mark.Add("@Receiptno", DbType.Int32, challanNo, ParameterDirection.Input);
                mark.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                mark.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                executor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.UpdateUnpaidOrCancelReceiptFromPaymentGateway", new DataSet(), new[] { "StudentMaster" }, mark);
                return Convert.ToString(mark.GetOutputParamValue("@Rcode"));
            }
            // Marking succeeds the first time and is refused the second, once the receipt no
            // longer waits.
            Assert.Equal(new[] { "1", "0" }, new[] { Mark(), Mark() });
            // After marking, April is no longer due for that student.
            Assert.DoesNotContain("April", Fee("get student fee", kiran).studentFeeList.Select(l => l.Months));
        }
    }
}
